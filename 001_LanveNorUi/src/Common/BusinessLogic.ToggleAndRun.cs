/*
 * Static helpers in the partial BusinessLogic class for image files and review windows. The
 * rating, color label and mark toggles read a packed mark word through FileIOUtility, change its
 * bits and write it back. When the write reports a tag id, they also push a matching header entry
 * to the MainProcess singleton. Review-window planning scans the singleton's window slot array
 * through getRevWindowRunCount and checkRevWindowOverlapping. When the chosen file is already
 * shown in another window, it copies the file into a temp folder with createCopyImageToTemp, and
 * deleteTempImage removes such copies later. The remaining methods size images by rotation and
 * test file types, bit depth and whether a file can be read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main.MainProcess;
using MainProcess = LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Common
{

    public partial class BusinessLogic
    {
        /// <summary>
        /// Fills colorEntry's black-and-white settings from the capture-reset parameters in two
        /// steps: first the class data goes into a float structure, then that structure goes into
        /// the settings entry.
        /// </summary>
        public static void setCustomAdjustBWEntryDefault(ImageFileInfo imageFileInfo,
            ClassAdjustmentParameters clsAdjustParamForCaptReset,
            MainProcess.CustomAdjustBWEntry colorEntry)
        {
            StructAdjustmentParametersFloat clsAdjustParam = new StructAdjustmentParametersFloat();

            // clsAdjustParam is filled through ref here, and it must be complete before the
            // settings write below reads it.
            MainProcess.SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(
                clsAdjustParamForCaptReset, ref clsAdjustParam);


            if (imageFileInfo.version < 0x40000 && EmFileType.FOVi != imageFileInfo.FileType)
            {
                MainProcess.SetAdjustmentParametersXml.AdjustmentParametersStructDataToSettingXmlBWData(
                        clsAdjustParam, ref colorEntry);

            }
            else
            {
                MainProcess.SetAdjustmentParametersXml.AdjustmentParametersStructDataToSettingXmlBWData(
                        clsAdjustParam, ref colorEntry);
            }
        }

        /// <summary>
        /// Truncates the size to whole pixels and reuses the Size overload. For example, 1200.9 x
        /// 800.4 becomes 1200 x 800, and then 800 x 1200 when the header calls for a swap.
        /// </summary>
        public static SizeF getImageBaseSizeRotaition(
            SizeF baseSize,
            ImageFileInfo imageFileInfo)
        {
            Size eSize = getImageBaseSizeRotaition(new Size((int)baseSize.Width, (int)baseSize.Height), imageFileInfo);
            return new SizeF((float)eSize.Width, (float)eSize.Height);
        }

        /// <summary>
        /// Returns the size after rotation: width and height swap when the header says the image is
        /// turned a quarter turn, and otherwise baseSize comes back unchanged.
        /// </summary>
        public static Size getImageBaseSizeRotaition(
            Size baseSize,
            ImageFileInfo imageFileInfo)
        {
            UInt32 uRotation = 0;
            UInt16 uOrientation = 0;
            // The read result is ignored. On failure uOrientation stays 0, which the JPEG/TIFF
            // test below treats as no swap. Only that branch uses this value.
            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref uOrientation);

            if (imageFileInfo.FileType == EmFileType.DNG || imageFileInfo.FileType == EmFileType.FOVb || imageFileInfo.FileType == EmFileType.FOVi)
            {
                // For DNG, X3F and X3I files the rotation comes from the header's rotation (which the
                // rotate writes) as a degree value, not from the orientation tag. Only 90 and 270
                // swap width and height. Any other value, or a failed read, keeps the base size.
                if (EmReturn.OK == imageFileInfo.getTagValue(EmTagID.TAGID_CHROMAACTIVEDIAMETER, ref uRotation))
                {
                    switch (uRotation)
                    {
                        case 90:
                        case 270:
                            // Example: 6000 x 4000 with a rotation of 90 returns 4000 x 6000.
                            baseSize = new Size(baseSize.Height, baseSize.Width);
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (EmFileType.JPEG == imageFileInfo.FileType ||
                     EmFileType.TIFF == imageFileInfo.FileType ||
                     EmFileType.TIFF == imageFileInfo.FileType ||
                     EmFileType.TIFF == imageFileInfo.FileType ||
                     EmFileType.TIFF == imageFileInfo.FileType)
            {
                // Taken together, the three tests pass only orientation values 5 through 8, the
                // orientations that transpose the image. Example: 6 on 4000 x 3000 gives 3000 x
                // 4000, while 1 or 3 keep the size.
                if ((0 != uOrientation) && (1 > uOrientation || 4 < uOrientation) && (5 <= uOrientation && 8 >= uOrientation))
                {
                    baseSize = new Size(baseSize.Height, baseSize.Width);
                }
            }
            return baseSize;
        }



        /// <summary>
        /// Sets a rating from 1 to 5 in the packed mark word by clearing all five rating bits and
        /// then setting the one for rate. FOVi files keep the rating in bits 17 to 21, and other
        /// types keep it in bits 3 to 7. It returns true whenever it finishes.
        /// </summary>
        public static bool ToggleRate(ImageFileInfo _imageFileInfo, int rate)
        {
            bool bRtn = false;
            uint uMarkValue = 0;
            ImageFileInfo getMarkFileData = _imageFileInfo;
            if (FileIOUtility.getFileTagMarkValue(getMarkFileData, ref uMarkValue) == true)
            {
                if (EmFileType.FOVi == getMarkFileData.FileType)
                {
                    // Clearing all five bits first leaves exactly one rating bit set afterwards. A
                    // rate outside 1 to 5 leaves none set.
                    if ((uMarkValue & 0x00020000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFDFFFF;
                    }
                    if ((uMarkValue & 0x00040000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFBFFFF;
                    }
                    if ((uMarkValue & 0x00080000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFF7FFFF;
                    }
                    if ((uMarkValue & 0x00100000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFEFFFFF;
                    }
                    if ((uMarkValue & 0x00200000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFDFFFFF;
                    }

                    // Example for FOVi with rate 3: 0x00040001 is cleared to 0x00000001 and then
                    // becomes 0x00080001, so only the rating bits change.
                    if (1 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00020000;
                    }
                    if (2 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00040000;
                    }
                    if (3 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00080000;
                    }
                    if (4 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00100000;
                    }
                    if (5 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00200000;
                    }
                }
                else
                {
                    // The same scheme uses the low bits: 0x08 stands for rate 1 up to 0x80 for
                    // rate 5. Example: word 0x19 (bit 0 plus the rate 1 and rate 2 bits) with rate
                    // 3 clears to 0x01 and then sets 0x20, giving 0x21.
                    if ((uMarkValue & 0x00000008) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFFF7;
                    }
                    if ((uMarkValue & 0x00000010) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFFEF;
                    }
                    if ((uMarkValue & 0x00000020) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFFDF;
                    }
                    if ((uMarkValue & 0x00000040) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFFBF;
                    }
                    if ((uMarkValue & 0x00000080) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFF7F;
                    }
                    if (1 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00000008;
                    }
                    if (2 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00000010;
                    }
                    if (3 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00000020;
                    }
                    if (4 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00000040;
                    }
                    if (5 == rate)
                    {
                        uMarkValue = uMarkValue | 0x00000080;
                    }
                }
            }

            // setFileTagMarkValue stores the word and returns the tag it used. Zero means no
            // header update. A nonzero tag is wrapped in an Ifd and handed to MainProcess, so the
            // header it holds matches the new word.
            EmTagID eValTagID = FileIOUtility.setFileTagMarkValue(getMarkFileData, uMarkValue);
            if (0 != eValTagID)
            {
                Ifd hdrIfd = SetIfdTagHead((uint)eValTagID, uMarkValue);
                MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
                a_Process.setImageHeaderInfo(getMarkFileData, hdrIfd);
                a_Process = null;
            }

            bRtn = true;
            return bRtn;
        }

        /// <summary>
        /// Uses the same clear-then-set scheme as ToggleRate, for a color label. FOVi files use
        /// bits 22 to 26 (0x00400000 to 0x04000000), and other types use bits 8 to 12 (0x100 to
        /// 0x1000).
        /// </summary>
        public static bool ToggleColor(ImageFileInfo _imageFileInfo, int color)
        {
            bool bRtn = false;
            UInt32 uMarkValue = 0;
            ImageFileInfo getMarkFileData = _imageFileInfo;
            if (FileIOUtility.getFileTagMarkValue(getMarkFileData, ref uMarkValue) == true)
            {
                if (EmFileType.FOVi == getMarkFileData.FileType)
                {
                    if ((uMarkValue & 0x00400000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFBFFFFF;
                    }
                    if ((uMarkValue & 0x00800000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFF7FFFFF;
                    }
                    if ((uMarkValue & 0x01000000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFEFFFFFF;
                    }
                    if ((uMarkValue & 0x02000000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFDFFFFFF;
                    }
                    if ((uMarkValue & 0x04000000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFBFFFFFF;
                    }
                    // Example for FOVi with color 2 when 0x00400000 is set: that bit is cleared
                    // and 0x00800000 is set instead.
                    if (1 == color)
                    {
                        uMarkValue = uMarkValue | 0x00400000;
                    }
                    if (2 == color)
                    {
                        uMarkValue = uMarkValue | 0x00800000;
                    }
                    if (3 == color)
                    {
                        uMarkValue = uMarkValue | 0x01000000;
                    }
                    if (4 == color)
                    {
                        uMarkValue = uMarkValue | 0x02000000;
                    }
                    if (5 == color)
                    {
                        uMarkValue = uMarkValue | 0x04000000;
                    }
                }
                else
                {
                    // Example for a non-FOVi word 0x109 (bit 0, rate 1, color 1) with color 5:
                    // clearing gives 0x009 and setting gives 0x1009, so the mark and rating bits
                    // stay as they were.
                    if ((uMarkValue & 0x00000100) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFEFF;
                    }
                    if ((uMarkValue & 0x00000200) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFDFF;
                    }
                    if ((uMarkValue & 0x00000400) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFFBFF;
                    }
                    if ((uMarkValue & 0x00000800) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFF7FF;
                    }
                    if ((uMarkValue & 0x00001000) != 0)
                    {
                        uMarkValue = uMarkValue & 0xFFFFEFFF;
                    }
                    if (1 == color)
                    {
                        uMarkValue = uMarkValue | 0x00000100;
                    }
                    if (2 == color)
                    {
                        uMarkValue = uMarkValue | 0x00000200;
                    }
                    if (3 == color)
                    {
                        uMarkValue = uMarkValue | 0x00000400;
                    }
                    if (4 == color)
                    {
                        uMarkValue = uMarkValue | 0x00000800;
                    }
                    if (5 == color)
                    {
                        uMarkValue = uMarkValue | 0x00001000;
                    }
                }
            }

            EmTagID eValTagID = FileIOUtility.setFileTagMarkValue(getMarkFileData, uMarkValue);
            if (0 != eValTagID)
            {
                Ifd hdrIfd = SetIfdTagHead((uint)eValTagID, uMarkValue);
                MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
                a_Process.setImageHeaderInfo(getMarkFileData, hdrIfd);
                a_Process = null;
            }

            bRtn = true;
            return bRtn;
        }



        /// <summary>
        /// Flips bit 0 of the mark word and reports the new state through bRefMark. The write, the
        /// header update and the true result happen only when the read succeeds. On a failed read,
        /// bRefMark is left alone and false is returned.
        /// </summary>
        public static bool ToggleMark(CtmListViewItem item, ref bool bRefMark)
        {
            bool bRtn = false;
            UInt32 uMarkValue = 0;
            ImageFileInfo getMarkFileData = item.imageFileInfoItem.imageFileInfo;
            if (FileIOUtility.getFileTagMarkValue(getMarkFileData, ref uMarkValue) == true)
            {
                // Example: 0x21 becomes 0x20 with bRefMark false, and 0x20 becomes 0x21 with
                // bRefMark true.
                if ((uMarkValue & 0x00000001) != 0)
                {
                    uMarkValue = uMarkValue & 0xFFFFFFFE;
                    bRefMark = false;
                }
                else
                {
                    uMarkValue = uMarkValue | 0x00000001;
                    bRefMark = true;
                }

                EmTagID eValTagID = FileIOUtility.setFileTagMarkValue(getMarkFileData, uMarkValue);
                if (0 != eValTagID)
                {
                    Ifd hdrIfd = SetIfdTagHead((uint)eValTagID, uMarkValue);
                    MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
                    a_Process.setImageHeaderInfo(getMarkFileData, hdrIfd);
                    a_Process = null;
                }
                bRtn = true;
            }
            return bRtn;
        }

        /// <summary>
        /// Appends one ASCII entry holding strVal to ifd. A null strVal throws at the Length read
        /// below.
        /// </summary>
        public static void AddIfdEntryAscii(Ifd ifd, EmTagID setTag, string strVal)
        {
            var entry = new IfdEntry();
            entry.count = strVal.Length + 1;
            // The count takes the closing NUL in, as TIFF counts text. A value of three characters
            // or fewer (four bytes with the NUL) gets valueSize 0, so it fits in the entry itself.
            // "ABC" gives 0, while "ABCDEF" gives 7.
            entry.valueSize = (entry.count <= 4) ? 0 : entry.count;
            entry.fieldType = EmFieldType.ASCII;
            entry.tagId = (uint)setTag;
            // Value gets the string as given, so the NUL counted above is not part of it.
            entry.Value.Add(strVal);
            ifd.addEntry(entry);
        }

        /// <summary>
        /// Decides which review window should show clsItem and whether a new one must open. The
        /// results come back through the ref parameters, and clsItem itself may be swapped for a
        /// temp-copy item.
        /// </summary>
        public static void getRevWindowRunInfoNew(
            ref CtmListViewItem clsItem,
            ref int iWindowId,
            ref E_REVWINDOW_RUN_KIND eRunKind,
            CtmListView tempListView)
        {
            // FileNameBase is used when it is set, because a temp copy records its source path
            // there (see below). A copy is therefore matched by its source file's name.
            string strSelItemName = "";
            if (clsItem.imageFileInfoItem.imageFileInfo.FileNameBase == null)
            {
                strSelItemName = clsItem.FileName;
            }
            else
            {
                strSelItemName = clsItem.imageFileInfoItem.imageFileInfo.FileNameBase;
            }

            MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
            List<ClassRevWindowsInfo> revInfos = new List<ClassRevWindowsInfo>();

            // getRevWindowRunCount fills revInfos with one entry per open window, and the count
            // picks the case: none open, one or two open, or more.
            int iRunCount = 0;
            if (0 >= (iRunCount = getRevWindowRunCount(revInfos)))
            {
                // With no window open, slot 1 is used.
                iWindowId = 1;
                eRunKind = E_REVWINDOW_RUN_KIND.E_NEW_WINDOW;
            }
            else if (2 >= iRunCount)
            {
                // iRunCount is reused to hold the window id of the first open window that already
                // shows the same name, or -1 if no window does.
                if (0 >= (iRunCount = checkRevWindowOverlapping(revInfos, strSelItemName)))
                {
                    // Gets the first free slot number, or -1 when every slot is taken.
                    iWindowId = getEnptyReviewWindowNumber();
                    eRunKind = E_REVWINDOW_RUN_KIND.E_NEW_WINDOW;
                }
                else
                {
                    string strCopy = "";
                    // The same file is already on screen, so a copy is made in the temp folder and
                    // the second window gets its own file.
                    createCopyImageToTemp(ref strCopy, strSelItemName);

                    tempListView.Items.Add(strCopy);
                    tempListView.SelectFileName(strCopy);
                    // This relies on SelectFileName selecting the item just added, so that
                    // SelectedItems[0] is that item. The caller's clsItem is replaced by it
                    // through ref.
                    clsItem = tempListView.SelectedItems[0];

                    clsItem.imageFileInfoItem.imageFileInfo.FileNameBase = strSelItemName;
                    // These two fields let later calls match the copy to its source, and they let
                    // deleteTempImage know it may remove the file.
                    clsItem.imageFileInfoItem.imageFileInfo.DuplicateImage = true;

                    iWindowId = getEnptyReviewWindowNumber();
                    eRunKind = E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW;

                }
            }
            else
            {
                // error
                iWindowId = -1;
                // With more than two windows open, no window is chosen.
                eRunKind = E_REVWINDOW_RUN_KIND.E_UNNECESSARY;

            }
        }

        /// <summary>
        /// Window numbers are slot indexes plus one. Example: slots [open, empty, open] give 2, and
        /// all slots open give -1.
        /// </summary>
        private static int getEnptyReviewWindowNumber()
        {
            // 未使用ウインドウ番号を取得する
            MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
            ReviewWindowInfoItem[] Items = a_Process.reviewWindowInfoManagement.reviewWindowInfoItemArray;

            for (int i = 0; i < Items.Length; i++)
            {
                if (Items[i].ReviewWindowForm == null)
                {
                    // 空きウインドウのため リターン
                    return (i + 1);
                }
            }

            return -1;
        }

        public static void getRevWindowRunInfo(
            ref CtmListViewItem clsItem,
            ref int iWindowId,
            ref E_REVWINDOW_RUN_KIND eRunKind,
            CtmListView tempListView,
            bool bSameFileReload)
        {
            string strSelItemName = clsItem.FileName;

            // For a reload of the same file, only eRunKind is set, so iWindowId and clsItem keep
            // the caller's values.
            if (bSameFileReload)
            {
                eRunKind = E_REVWINDOW_RUN_KIND.E_NEW_WINDOW;
                return;
            }

            MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
            List<ClassRevWindowsInfo> revInfos = new List<ClassRevWindowsInfo>();

            // 使用ウインドウ数取得
            int iRunCount = 0;
            if (0 >= (iRunCount = getRevWindowRunCount(revInfos)))
            {
                iWindowId = 1;
                eRunKind = E_REVWINDOW_RUN_KIND.E_NEW_WINDOW;
            }
            else if (2 > iRunCount)
            {
                // With exactly one window open, that window is reused. The check compares
                // imageFileInfo.FileName, not strSelItemName. If the window already shows that
                // file, nothing needs to run.
                iWindowId = revInfos[0].iWindowId;
                if (0 == revInfos[0].strFileName.CompareTo(clsItem.imageFileInfoItem.imageFileInfo.FileName))
                {
                    eRunKind = E_REVWINDOW_RUN_KIND.E_UNNECESSARY;
                }
                else
                {
                    eRunKind = E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW;
                }
            }
            else
            {
                // 重複ウインドウ番号取得
                if (0 >= (iRunCount = checkRevWindowOverlapping(revInfos, strSelItemName)))
                {
                    // 非重複ウィンドウで新規への置き換え
                    iWindowId = a_Process.reviewWindowInfoManagement.lastActiveWindowNo;
                    // Two or more windows are open and none shows the file, so the content of the
                    // last active window is replaced.
                    eRunKind = E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW;
                }
                else
                {
                    // 重複ウィンドウの置き換え処理
                    if (iRunCount != a_Process.reviewWindowInfoManagement.lastActiveWindowNo)
                    {
                        string strCopy = "";
                        createCopyImageToTemp(ref strCopy, strSelItemName);

                        tempListView.Items.Add(strCopy);
                        tempListView.SelectFileName(strCopy);
                        clsItem = tempListView.SelectedItems[0];

                        clsItem.imageFileInfoItem.imageFileInfo.FileNameBase = strSelItemName;
                        clsItem.imageFileInfoItem.imageFileInfo.DuplicateImage = true;

                        iWindowId = a_Process.reviewWindowInfoManagement.lastActiveWindowNo;
                        eRunKind = E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW_TEMP;
                    }
                    else
                    {
                        // error
                        iWindowId = -1;
                        eRunKind = E_REVWINDOW_RUN_KIND.E_UNNECESSARY;
                    }
                }


            }
        }

        /// <summary>
        /// Create copy image to temp directory
        /// </summary>
        /// <param name="dstPath"></param>
        /// <param name="srcPath"></param>
        /// <returns></returns>
        public static EmReturn createCopyImageToTemp(ref string dstPath, string srcPath)
        {
            // strTempPath is static. It is built on the first call from the local app data folder,
            // the Const directory and the process name, then reused. Outside the Path.Combine, the
            // parts are joined by plain string concatenation.
            if (strTempPath == null || strTempPath == "")
            {
                string strLocalApp = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string strAssemblyFolder = strLocalApp + Path.Combine(LanveNor.Common.Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);
                strTempPath = strAssemblyFolder + LanveNor.Common.Const.TMP_DIRECTORY;
            }

            FileInfo srcFileInfo = new FileInfo(srcPath);
            string filename = System.IO.Path.GetFileName(srcPath);
            dstPath = strTempPath + LanveNor.Common.Const.TMP_MULTIPREVIEW;
            if (!Directory.Exists(dstPath))
            {
                Directory.CreateDirectory(dstPath);
            }

            // The copy name is a timestamp to the second (yyyyMMddHHmmss), then "_", then the
            // source name, so copies of one file made at different times differ.
            dstPath = dstPath + DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + filename;
            // CopyTo does not overwrite. It throws IOException if dstPath exists, for example for
            // a second copy of one file within the same second, and it throws if the source is
            // missing. OK is returned only after success, because errors leave as exceptions.
            srcFileInfo.CopyTo(dstPath);

            // 属性に「書き込み不可」がある時は、コピーされないので修正する。
            FileInfo destFileInfo = new FileInfo(dstPath);
            if ((destFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // The copy carries the source's attributes. Setting Normal drops read-only so the
                // file can be deleted later, and it drops any other attributes too.
                destFileInfo.Attributes = FileAttributes.Normal;
            }

            return (EmReturn.OK);
        }

        /// <summary>
        /// Removes a temp copy made for a review window. Items that are not marked DuplicateImage
        /// are ignored.
        /// </summary>
        public static void deleteTempImage(CtmListViewItem tempListViewItem)
        {
            if (!tempListViewItem.imageFileInfoItem.imageFileInfo.DuplicateImage)
                return;

            // 取込用リストビューからアイテムを削除
            LanveNor.MainWindow form = LanveNor.MainWindow.GetInstance(null);
            // The item leaves the main window's temp list before the in-use check, so it is gone
            // from the list even when the file stays on disk below.
            form.ctmListViewTemp.Items.Remove(tempListViewItem);

            // 再編集用レビュー起動時の計算用テンポラリファイル名を作成
            FileInfo deleteFileInfo = new FileInfo(tempListViewItem.FileName);

            // メインプロセスが管理するいずれかのウィンドウで使用中の場合、削除しない
            MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
            // Only slots 0 to 2 are checked, so the slot array needs at least three entries. If
            // any of those windows still shows this exact FileName, the file is left on disk.
            for (int i = 0; i < 3; i++)
            {
                if (a_Process.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].imageFileInfo != null
                    && a_Process.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].imageFileInfo.FileName == tempListViewItem.FileName)
                {
                    return;
                }
            }


            //// 削除処理実行
            if (deleteFileInfo.Exists == true)
            {
                //☆属性を初期化してから削除する
                if ((deleteFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // FileInfo.Delete throws on a read-only file, so the attribute is reset first.
                    deleteFileInfo.Attributes = FileAttributes.Normal;
                }
                deleteFileInfo.Delete();
            }
        }

        /// <summary>
        /// Returns the window id of the first entry whose name compares equal to strTarget, or -1
        /// if there is none. string.CompareTo compares by culture, and a null strFileName throws.
        /// </summary>
        private static int checkRevWindowOverlapping(List<ClassRevWindowsInfo> revInfos, string strTarget)
        {
            int iWindowId = -1;

            // 表示中に同一画像ファイルがあるかチェック
            for (int i = 0; i < revInfos.Count; i++)
            {
                if (0 == revInfos[i].strFileName.CompareTo(strTarget))
                {
                    // 一致したらウィンドウ番号を取得
                    iWindowId = revInfos[i].iWindowId;
                    break;
                }
            }
            return iWindowId;
        }

        /// <summary>
        /// Counts the open review windows and appends each one's window number and displayed file
        /// name to revInfos. The list is appended to and never cleared, so callers pass a fresh
        /// one. Each non-null form is cast to ReviewWindow.
        /// </summary>
        public static int getRevWindowRunCount(List<ClassRevWindowsInfo> revInfos)
        {
            MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
            ReviewWindowInfoItem[] Items = a_Process.reviewWindowInfoManagement.reviewWindowInfoItemArray;

            int iRunCount = 0;

            for (int i = 0; i < Items.Length; i++)
            {
                if (Items[i].ReviewWindowForm != null)
                {
                    iRunCount++;

                    CtmListViewItem clsItem = null;
                    ClassRevWindowsInfo revInfo = new ClassRevWindowsInfo();

                    clsItem = ((LanveNor.ReviewWindow)Items[i].ReviewWindowForm).Item;
                    revInfo.iWindowId = ((LanveNor.ReviewWindow)Items[i].ReviewWindowForm).reviewWindowNo;
                    revInfo.strFileName = clsItem.imageFileInfoItem.imageFileInfo.FileName;
                    revInfos.Add(revInfo);



                }
            }
            return iRunCount;
        }

        /// <summary>
        /// *IsTiff16bitOrX3Iのコピー
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public static bool IsTiff16bitOrX3I(ImageFileInfo fileInfo)
        {
            // Returns true for a TIFF whose BitsPerSample reads as exactly 16, or for any FOVi
            // file. A failed read or an 8-bit TIFF gives false.
            bool b16Bit = false;

            if (EmFileType.TIFF == fileInfo.FileType)
            {
                UInt16 val = 0;

                if (EmReturn.OK == fileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref val))
                {
                    if (16 == val)
                    {
                        b16Bit = true;
                    }
                }
            }

            if (EmFileType.FOVi == fileInfo.FileType)
            {
                b16Bit = true;
            }

            return b16Bit;
        }

        /// <summary>
        /// IsAllTiff16bitOrX3Iのコピー
        /// </summary>
        /// <param name="itemList"></param>
        /// <returns></returns>
        public static bool IsAllTiffOrX3I(List<CtmListViewItem> itemList)
        {
            // Returns true unless some item fails IsTiff16bitOrX3I. A null or empty list gives
            // true.
            bool blAll16bit = true;
            // 条件未達成を除いたリストを作成、
            if (null != itemList)
            {
                var subList = (from ex in itemList
                               where false == IsTiff16bitOrX3I(ex.imageFileInfoItem.imageFileInfo)
                               select ex).ToList();

                if (null != subList)
                {
                    if (0 < subList.Count)
                    {
                        blAll16bit = false;
                    }
                }
            }
            return blAll16bit;
        }

        /// <summary>
        /// *IsTiff16bitのコピー
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public static bool IsTiff16bit(ImageFileInfo fileInfo)
        {
            // Works like IsTiff16bitOrX3I without the FOVi case, so FOVi files give false here.
            bool b16Bit = false;
            if (EmFileType.TIFF == fileInfo.FileType)
            {
                UInt16 val = 0;

                if (EmReturn.OK == fileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref val))
                {
                    if (16 == val)
                    {
                        b16Bit = true;
                    }
                }
            }
            return b16Bit;
        }

        /// <summary>
        /// IsAllTiff16bitのコピー
        /// </summary>
        /// <param name="itemList"></param>
        /// <returns></returns>
        public static bool IsAllTiff16bit(List<CtmListViewItem> itemList)
        {
            // Returns true unless some item is not a 16-bit TIFF. A null or empty list gives true.
            bool blAll16bit = true;
            // 条件未達成を除いたリストを作成、
            if (null != itemList)
            {
                var subList = (from ex in itemList
                               where false == IsTiff16bit(ex.imageFileInfoItem.imageFileInfo)
                               select ex).ToList();

                if (null != subList)
                {
                    if (0 < subList.Count)
                    {
                        blAll16bit = false;
                    }
                }
            }
            return blAll16bit;
        }

        /// <summary>
        /// Is all x3iのコピー
        /// </summary>
        /// <param name="itemList"></param>
        /// <returns></returns>
        public static bool IsAllX3i(List<CtmListViewItem> itemList)
        {
            // Returns true when isX3I holds for every item. A null or empty list gives true.
            bool blAllX3i = true;
            // 条件未達成を除いたリストを作成、
            if (null != itemList)
            {
                var subList = (from ex in itemList
                               where false == isX3I(ex)
                               select ex).ToList();

                if (null != subList)
                {
                    if (0 < subList.Count)
                    {
                        blAllX3i = false;
                    }
                }
            }
            return blAllX3i;
        }

        /// <summary>
        /// *canReadFileのコピー　□x3i・・・・メソッドはあるが使用していない。更新しない。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool canReadFile(CtmListViewItem item)
        {
            // The file counts as readable only when openRead returns OK and the current size
            // equals the fileSize recorded in imageFileInfo. close runs in finally even if a call
            // throws, and the exception still propagates.
            bool blResult = true;

            //// ファイルサイズの読み取り可コピー □DORTANEX-95
            EmReturn fileRet = EmReturn.OK;
            FileIOReadWrite fileRead = new FileIOReadWrite();
            try
            {
                fileRet = fileRead.openRead(item.imageFileInfoItem.imageFileInfo.FileName);
                LanveNorUtility.Log("***** fileRead.openRead rtn:" + fileRet.ToString() + " fileName:" + item.imageFileInfoItem.imageFileInfo.FileName, false);
                LanveNorUtility.Log("***** fileRead.getFileSize():" + fileRead.getFileSize().ToString() + " imageFileInfo.fileSize:" + item.imageFileInfoItem.imageFileInfo.fileSize.ToString(), false);

                if (EmReturn.OK != fileRet || fileRead.getFileSize() != item.imageFileInfoItem.imageFileInfo.fileSize)
                {
                    LanveNorUtility.Log("***** copy is not completed. skip this file:" + item.imageFileInfoItem.imageFileInfo.FileName, false);
                    blResult = false;// copy is not completed. skip this file.
                }
            }
            finally
            {
                fileRead.close();
            }

            return blResult;
        }

        /// <summary>
        /// 指定ファイルのレビューが実行中か
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static bool IsDispReviewWindow(string FileName)
        {
            // Returns true when an open slot's strFileName equals FileName exactly (ordinal ==).
            // Slots with a null form are skipped even if they still hold a name.
            MainProcess.MainProcess a_Process = MainProcess.MainProcess.getInstance();
            ReviewWindowInfoItem[] Items = a_Process.reviewWindowInfoManagement.reviewWindowInfoItemArray;

            foreach (ReviewWindowInfoItem reviewItem in Items)
            {
                if (reviewItem.ReviewWindowForm != null && FileName == reviewItem.strFileName)
                {
                    return true;
                }
            }

            return false;
        }

        public static void createFileConvClientChannel()
        {
        }



    }
}
