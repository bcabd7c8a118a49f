/*
 * Static helpers for the main UI. They test file types and convert colour parameters between
 * decimal strings and Color. They list the picture files in a folder, refresh thumbnails after a
 * save, step and map image rotation for degree-based FOVb/FOVi files and Exif orientation codes,
 * and apply that rotation to an Image. They also swap sizes, merge CustomAdjust colour and
 * black-and-white entries under unique names, and count the selected CtmListView items. The
 * counting methods reset all their ref counters and walk SelectedItems. Each IsItemSelectAll*
 * wrapper hands those counts to its matching IsSelectAll* predicate. The only outside state used
 * is the MainProcess singleton, for CinemaDNG folder checks.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LanveNor.Ui.Common
{
    public partial class BusinessLogic
    {
        /// <summary>
        /// X3F形式ファイルかどうかを判定します。
        /// </summary>
        /// <param name="fileinfo"></param>
        /// <returns></returns>
        public static bool isX3F(ImageFileInfo fileinfo)
        {
            // Both conditions must hold: an FOVb file whose IsDortanexImage flag is false is not
            // treated as X3F here.
            if (fileinfo.FileType == EmFileType.FOVb && fileinfo.IsDortanexImage)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Unlike isX3F, the file type alone decides: every FOVi file returns true, whatever
        /// IsDortanexImage says.
        /// </summary>
        public static bool isX3I(ImageFileInfo fileinfo)
        {
            if (fileinfo.FileType == EmFileType.FOVi)
            {
                return true;
            }

            return false;
        }

        public static bool CheckIsoSpeed(ClassAdjustmentParameters param, bool bBatch)
        {
            if (bBatch)
            {
                // バッチ処理はチェックしない＝OK
                return true;
            }

            // Outside batch mode, the result comes entirely from
            // SetAdjustmentParametersUI.CheckIsoSpeed for the given parameters.
            return SetAdjustmentParametersUI.CheckIsoSpeed(param);
        }


        #region カラーパラメータのために追加してる部分


        //----------------------------------------------------------------
        /// <summary>
        /// カラーパラメータを読み込む際の色取得
        /// </summary>
        /// <param name="strColor"></param>
        /// <returns></returns>
        //----------------------------------------------------------------
        public static Color getColorParameter(string strColor)
        {
            // The stored value is a decimal integer whose lowest byte is red, then green, then
            // blue. Text that is not a number makes Convert.ToInt32 throw FormatException, and
            // nothing here catches it.
            int inum = Convert.ToInt32(strColor);

            // "X6" pads to six hex digits, so the three two-digit slices read blue, green and red
            // from high to low. For example, "255" gives "0000FF", which becomes B=0, G=0, R=255,
            // a pure red. The mapping assumes a value from 0 to 0xFFFFFF.
            string strHex = inum.ToString("X6");
            string strBinHex = strHex.Substring(0, 2);
            int nHex_B = Convert.ToByte(strBinHex, 16);
            strBinHex = strHex.Substring(2, 2);
            int nHex_G = Convert.ToByte(strBinHex, 16);
            strBinHex = strHex.Substring(4, 2);
            int nHex_R = Convert.ToByte(strBinHex, 16);

            // Alpha is not stored in the parameter, so the result is always fully opaque.
            return Color.FromArgb(nHex_R, nHex_G, nHex_B);
        }
        //---------------------------------------------------------------
        /// <summary>
        /// カラーパラメータを設定する際の色として保存
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        //---------------------------------------------------------------
        public static string getSaveColorParameter(Color color)
        {
            // This is the inverse of getColorParameter, and the alpha channel is dropped. Red
            // (R=255, G=0, B=0) becomes "00"+"00"+"FF", which parses to 255 and is returned as the
            // string "255". Fed back through getColorParameter, that string gives the same RGB.
            string strColor = "";

            string strBin_B = color.B.ToString("X2");
            string strBin_G = color.G.ToString("X2");
            string strBin_R = color.R.ToString("X2");

            // The hex string is built in B, G, R order so that red ends up in the lowest byte,
            // matching the slice order in getColorParameter.
            int inum = Convert.ToInt32(strBin_B + strBin_G + strBin_R, 16);
            strColor = Convert.ToString(inum);

            return strColor;
        }


        #endregion


        //------------------------------------------------------------------
        /// <summary>
        /// 指定されたフォルダから、指定された形式の画像ファイル一覧を取り出す。
        /// </summary>
        /// <param name="sFileFolderFullPath"></param>
        /// <param name="bRetFullpath">true:フルパス, false:ファイル名のみ</param>
        /// <param name="eType">対象とするファイル形式</param>
        //------------------------------------------------------------------
        public static List<string> GetPictureFileList(string sFileFolderFullPath, bool bRetFullpath = false, uint eType = 0x7f)
        {
            // Callers must handle two empty results: null when the folder does not exist, and an
            // empty list when enumeration throws.
            List<string> FileList = null;

            // フォルダ存在チェック
            if (!System.IO.Directory.Exists(sFileFolderFullPath))
            {
                // A missing folder gives null, not an empty list.
                return null;
            }

            // 拡張子形式取得
            string extParam = MainWindowPreference.getFormatFilterExtensionString(eType);
            // 正規表現でフィルタリングすれば、より精密となる
            Regex regex = new System.Text.RegularExpressions.Regex(extParam);

            try
            {
                // Only top-level files are listed. The regex is tested against the full path
                // before the optional trim to the bare file name, so the pattern sees the
                // directory part as well.
                FileList = System.IO.Directory.GetFiles(sFileFolderFullPath)
                                        .Where(file => regex.IsMatch(file))
                                        .Select(file => bRetFullpath ? file : System.IO.Path.GetFileName(file))
                                        .ToList();

                // DNG 6 フォルダを別途表示するのでここで追加する
                IEnumerable<string> fileList = System.IO.Directory.EnumerateDirectories(sFileFolderFullPath, "*", System.IO.SearchOption.TopDirectoryOnly);
                // Each CinemaDNG subfolder is represented by a path to "BRIREREL_metadata.xmp" inside
                // it. That path is always full, whatever bRetFullpath says, and the file is not
                // checked for existence.
                MainProcess m_mainProcess = MainProcess.getInstance();
                // Every top-level subfolder goes to isCinemaDNGFolder. The matching ones are
                // appended after the regular files, so they always come last in the list.
                foreach (var data in fileList.Where(data => m_mainProcess.isCinemaDNGFolder(data)))
                {
                    // Add "BRIREREL_metadata.xmp"
                    FileList.Add(System.IO.Path.Combine(data, "BRIREREL_metadata.xmp"));
                }
                m_mainProcess = null;
            }
            catch (Exception)
            {
                // Any exception, from GetFiles, EnumerateDirectories or the per-folder check,
                // throws away the entries collected so far and returns an empty list.
                FileList = new List<string>();
                return FileList;
            }
            return FileList;
        }

        //------------------------------------------------------------------
        /// <summary>
        /// 指定パスのファイルが、本アプリで取扱可能かどうかを返す。
        /// 
        /// 引数：  
        /// filename        : ファイルパス名
        /// 戻り値：
        /// bool            : 本アプリで有効ならTrue, 無効ならFalse
        /// 
        /// 備考：
        ///  本アプリでは、ファイル拡張子による判別は、
        ///  大／小判別を出来るだけ回避するようにしている。
        /// なのでStringクラス標準の大小判別を使うのでなく、正規表現を使用しているのがポイント
        /// </summary>
        //------------------------------------------------------------------
        public static bool IsBRIRERELAppFile(string filename)
        {
            // Folder is DNG6(CinemaDNG)
            if (MainProcess.getInstance().isCinemaDNGFolder(System.IO.Path.GetDirectoryName(filename)))
            {
                // A path whose parent directory is a CinemaDNG folder is rejected before the
                // extension test, even if its extension would match.
                return false;
            }
            // This uses the same mask as GetPictureFileList's default, so a file accepted here
            // matches that listing's default filter.
            var extParam = MainWindowPreference.getFormatFilterExtensionString(0x7f);
            LanveNorUtility.Log($"----///////----- filename:{filename}", false);
            LanveNorUtility.InitLog($"Selected file:{filename}", false);
            Regex regex = new System.Text.RegularExpressions.Regex(extParam);
            // The match runs on the whole path, so how the extension is matched, including letter
            // case, depends entirely on the pattern from getFormatFilterExtensionString.
            return regex.IsMatch(filename);
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// MainWindow画面のサムネイル画像更新
        /// </summary>
        /// <param name="mwItems"></param>
        /// <param name="sPathMain"></param>
        /// <returns></returns>
        //--------------------------------------------------------------------------
        public static bool UpdateThumbnailMainWindow(CtmListView.CtmListViewItemCollection mwItems, CtmListViewItem rwItem, string sPathMain, string sPathSave, string sSaveFileName, bool X3FChk)
        {
            // The method returns true only when the main and save folders are the same and no list
            // item has the saved file name. It returns false in every other case.
            bool bFileName = false;
            // The saved file can only appear in mwItems when it was written into the folder the
            // main window is showing.
            if (sPathMain == sPathSave)
            {
                CtmListViewItem mytempItem = null;
                foreach (CtmListViewItem item in mwItems)
                {
                    if (item.FileName == sSaveFileName)
                    {
                        mytempItem = item;
                        break;
                    }
                }

                // An existing item just has its thumbnail redrawn. A missing one is reported
                // through the return value instead.
                if (mytempItem != null)
                {
                    mytempItem.RefreshThumbnailImage();
                }
                else
                {
                    bFileName = true;
                }
            }

            // The second refresh applies only to FOVb, DNG and NON files, and only when X3FChk is
            // set.
            if ((rwItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                rwItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                rwItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON) && X3FChk)
            {
                // In effect, rwItem is refreshed unless its path equals the main path and the
                // saved file was not found in the list.
                if ((sPathMain == rwItem.FilePath && bFileName == false) ||
                    sPathMain != rwItem.FilePath)
                {
                    rwItem.RefreshThumbnailImage();
                }
            }

            return bFileName;
        }

        /// <summary>
        /// グラフィックスの回転指示に対し
        /// 戻り値に、０，９０，１８０，２７０を返す
        /// </summary>
        /// <param name="currentValue">現在の画像の回転指示グラフィック値</param>
        /// <param name="bRightOrLeft">true:右回転, false:左回転</param>
        /// <returns></returns>
        public static uint GetRotateNextValueFOVb(uint currentValue, bool bRightOrLeft)
        {
            // Values other than 0, 90, 180 and 270 fall through both branches and come back
            // unchanged.
            var ret = currentValue;
            // Turning right cycles 0, 90, 180, 270 and then back to 0. For example, 270 wraps to 0
            // instead of becoming 360.
            if (bRightOrLeft) // Right
            {
                if (currentValue == 90 ||
                    currentValue == 180 ||
                    currentValue == 0)
                {
                    ret += 90;
                }
                else if (currentValue == 270)
                {
                    ret = 0;
                }
            }
            else // Left
            {
                // Turning left cycles the other way. The value 0 is handled on its own so that the
                // unsigned subtraction never goes below zero.
                if (currentValue == 90 ||
                    currentValue == 180 ||
                    currentValue == 270)
                {
                    ret -= 90;
                }
                else if (currentValue == 0)
                {
                    // For example, a left turn from 0 gives 270.
                    ret = 270;
                }
            }
            // A right step followed by a left step always brings back the starting value, for each
            // of the four accepted inputs.
            return ret;
        }

        /// <summary>
        /// 回転情報を得る定数から列挙値へ変換する
        /// </summary>
        /// <param name="rotateConstVal"></param>
        /// <returns></returns>
        public static ERotate GetERotateFromConstFOVb(uint rotateConstVal)
        {
            // The initial value and the default branch both give E_ROTATE_0, so any non-standard
            // degree value counts as no rotation.
            var rotate = ERotate.E_ROTATE_0;
            switch (rotateConstVal)
            {
                case 0:
                    rotate = ERotate.E_ROTATE_0;
                    break;
                case 90:
                    // Note the pairing: 90 maps to clockwise and 270 maps to counter-clockwise.
                    rotate = ERotate.E_ROTATE_90CW;
                    break;
                case 180:
                    rotate = ERotate.E_ROTATE_180;
                    break;
                case 270:
                    rotate = ERotate.E_ROTATE_90CCW;
                    break;
                default:
                    rotate = ERotate.E_ROTATE_0;
                    break;
            }
            return rotate;
        }

        /// <summary>
        /// グラフィックスの回転指示に対し
        /// JPEG-Exifの回転指示値を返す
        /// 参照； page.69 of DSC Image Model Specification 1.0
        /// </summary>
        /// <param name="curExifRotate"></param>
        /// <param name="bRightOrLeft">true:右回転, false:左回転</param>
        /// <returns></returns>
        public static ushort GetRotateNextValueJPEG(ushort curExifRotate, bool bRightOrLeft)
        {
            // The value is an Exif orientation code from 1 to 8. Codes 0 and above 8 match no case
            // and come back unchanged.
            var ret = curExifRotate;
            if (bRightOrLeft) // Right
            {
                // Turning right runs two separate four-step cycles: 1→6→3→8→1 for the plain codes
                // and 2→7→4→5→2 for the mirrored codes. A rotation therefore never adds or removes
                // a mirror.
                switch (curExifRotate)
                {
                    case 1:
                        ret = 6;
                        break;
                    case 6:
                        ret = 3;
                        break;
                    case 3:
                        ret = 8;
                        break;
                    case 8:
                        ret = 1;
                        break;
                    case 2:
                        ret = 7;
                        break;
                    case 7:
                        ret = 4;
                        break;
                    case 4:
                        ret = 5;
                        break;
                    case 5:
                        ret = 2;
                        break;
                }
            }
            else // Left
            {
                // Turning left runs the same cycles in reverse, so each left step undoes a right
                // step. For example, right 6→3, then left 3→6.
                switch (curExifRotate)
                {
                    case 1:
                        ret = 8;
                        break;
                    case 8:
                        ret = 3;
                        break;
                    case 3:
                        ret = 6;
                        break;
                    case 6:
                        ret = 1;
                        break;
                    case 2:
                        ret = 5;
                        break;
                    case 5:
                        ret = 4;
                        break;
                    case 4:
                        ret = 7;
                        break;
                    case 7:
                        ret = 2;
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 回転情報を得る定数から列挙値へ変換する
        /// </summary>
        /// <param name="constExifRotate"></param>
        /// <returns></returns>
        public static ERotate GetERotateFromConstJPEG(ushort constExifRotate)
        {
            // Codes outside 1–8, including 0 when no Exif tag is present, keep the initial
            // E_ROTATE_0.
            var rotate = ERotate.E_ROTATE_0;
            switch (constExifRotate)
            {
                case 1:
                    rotate = ERotate.E_ROTATE_0;
                    break;
                case 6:
                    rotate = ERotate.E_ROTATE_90CW;
                    break;
                case 3:
                    rotate = ERotate.E_ROTATE_180;
                    break;
                case 8:
                    rotate = ERotate.E_ROTATE_90CCW;
                    break;
                // Codes 2, 7, 4 and 5 are the mirrored counterparts of 1, 6, 3 and 8, in the same
                // order as the right-turn cycle in GetRotateNextValueJPEG.
                case 2:
                    rotate = ERotate.E_ROTATE_0_MIRROR;
                    break;
                case 7:
                    rotate = ERotate.E_ROTATE_90CW_MIRROR;
                    break;
                case 4:
                    rotate = ERotate.E_ROTATE_180_MIRROR;
                    break;
                case 5:
                    rotate = ERotate.E_ROTATE_90CCW_MIRROR;
                    break;
            }
            return rotate;
        }

        /// <summary>
        /// 指定のImageインスタンスに、Exif情報の回転を適用する
        /// </summary>
        /// <param name="image">イメージインスタンス</param>
        /// <param name="imageFileInfo">ファイル情報インスタンス</param>
        public static void ImageRotate(Image image, ImageFileInfo imageFileInfo)
        {
            // The image is changed in place. A file type outside both branches, such as AVI,
            // leaves it untouched.
            try
            {
                // X3F/X3I store orientation as degrees in the header's rotation, while the other formats use
                // the Exif 1–8 code in Orientationexif. The two paths must not be mixed.
                if (EmFileType.FOVb == imageFileInfo.FileType ||
                    EmFileType.FOVi == imageFileInfo.FileType)
                {
                    uint rotateValue = 0;
                    // The rotation is applied only when the tag read reports OK. The value is
                    // taken as degrees.
                    EmReturn ret = imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref rotateValue);
                    if (ret == EmReturn.OK)
                    {
                        // 回転
                        Dictionary<uint, RotateFlipType> rotateFlipTypeDic = new Dictionary<uint, RotateFlipType>();
                        rotateFlipTypeDic.Add(90, RotateFlipType.Rotate90FlipNone);
                        rotateFlipTypeDic.Add(180, RotateFlipType.Rotate180FlipNone);
                        rotateFlipTypeDic.Add(270, RotateFlipType.Rotate270FlipNone);

                        RotateFlipType target = RotateFlipType.RotateNoneFlipNone;
                        // A value of 0, or any value other than 90, 180 or 270, finds no entry,
                        // and the image is left as it is.
                        if (rotateFlipTypeDic.TryGetValue(rotateValue, out target))
                        {
                            image.RotateFlip(target);
                        }
                    }
                }
                else if (EmFileType.TIFF == imageFileInfo.FileType ||
                    EmFileType.TIFF == imageFileInfo.FileType ||
                    EmFileType.JPEG == imageFileInfo.FileType ||
                    EmFileType.DNG == imageFileInfo.FileType ||
                    EmFileType.NON == imageFileInfo.FileType)
                {
                    ushort rotateValue = 0;
                    // The return code is ignored here. The code relies on rotateValue keeping its
                    // 0 default when the tag is absent, and the check below skips that case.
                    imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);
                    if(rotateValue != 0) 
                    { 
                        // 回転
                        Dictionary<ushort, RotateFlipType> rotateFlipTypeDic = new Dictionary<ushort, RotateFlipType>();
                        // Code 1 has no entry, so an upright image causes no RotateFlip call. Only
                        // codes 2 to 8 change the image.
                        rotateFlipTypeDic.Add(6, RotateFlipType.Rotate90FlipNone);
                        rotateFlipTypeDic.Add(3, RotateFlipType.Rotate180FlipNone);
                        rotateFlipTypeDic.Add(8, RotateFlipType.Rotate270FlipNone);
                        // The mirrored codes 2, 7, 4 and 5 map to the flip-X variants listed here.
                        // These are the same four codes that GetERotateFromConstJPEG turns into
                        // mirrored ERotate values.
                        rotateFlipTypeDic.Add(2, RotateFlipType.Rotate180FlipX);
                        rotateFlipTypeDic.Add(7, RotateFlipType.Rotate270FlipX);
                        rotateFlipTypeDic.Add(4, RotateFlipType.RotateNoneFlipX);
                        rotateFlipTypeDic.Add(5, RotateFlipType.Rotate90FlipX);

                        RotateFlipType target = RotateFlipType.RotateNoneFlipNone;
                        if (rotateFlipTypeDic.TryGetValue(rotateValue, out target))
                        {
                            image.RotateFlip(target);
                        }
                    }
                }
            }
            catch (ExternalException ex)
            {
                // GDI+ failures surface as ExternalException. They are logged, and the image may
                // stay unrotated. Exceptions of any other type still reach the caller.
                LanveNorUtility.Log($"Exception occurred but continue. message:{ex.Message}", false);
                // logging, then no-thing
            }
        }
        /// <summary>
        /// 指定のImageインスタンスに、Exif情報の回転を適用する
        /// </summary>
        /// <param name="image">イメージインスタンス</param>
        /// <param name="imageFileInfo">ファイル情報インスタンス</param>
        public static void ImageRotate(Image image, ImageFileInfo imageFileInfo, int targetIndex)
        {
            // This overload does no file-type check and reads the orientation from the entry at
            // targetIndex in x3fDataList. An index outside the list is not caught here, because
            // only ExternalException is handled.
            try
            {
                    uint rotateValue = 0;
                    // The orientation tag of the selected entry is treated as a value in degrees,
                    // like the header rotation in the other overload.
                    EmReturn ret = imageFileInfo.x3fDataList[targetIndex].getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);
                    if (ret == EmReturn.OK)
                    {
                        // 回転
                        Dictionary<uint, RotateFlipType> rotateFlipTypeDic = new Dictionary<uint, RotateFlipType>();
                        rotateFlipTypeDic.Add(90, RotateFlipType.Rotate90FlipNone);
                        rotateFlipTypeDic.Add(180, RotateFlipType.Rotate180FlipNone);
                        rotateFlipTypeDic.Add(270, RotateFlipType.Rotate270FlipNone);

                        RotateFlipType target = RotateFlipType.RotateNoneFlipNone;
                        // A value other than 90, 180 or 270 leaves the image as it is.
                        if (rotateFlipTypeDic.TryGetValue(rotateValue, out target))
                        {
                            image.RotateFlip(target);
                        }
                    }
            }
            catch (ExternalException ex)
            {
                // As in the other overload, a GDI+ failure is only logged, and the image keeps its
                // current orientation.
                LanveNorUtility.Log($"Exception occurred but continue. message:{ex.Message}", false);
                // logging, then no-thing
            }
        }

        /// <summary>
        /// 指定のJpg/Tifファイルが、Exif回転情報（９０度、２７０度）レベルでイメージが横サイズに
        /// 依存するファイルかどうか、指示された情報で判定する
        /// </summary>
        /// <param name="imageFileInfo">ベースとなるパラメータの情報が格納されたイメージファイル情報</param>
        /// <returns>横サイズに依存するファイルなら、真</returns>
        public static bool IsSizeRotate(ImageFileInfo imageFileInfo)
        {
            bool retBool = false;
            // This is reduced to degrees first, so Exif codes and degree tags are judged the same
            // way. For example, Exif 6 becomes 90, which is true, and Exif 3 becomes 180, which is
            // false.
            uint rotateConstValue = GetRotateConstValue(imageFileInfo);

            // Only quarter turns swap width and height. A 180-degree turn keeps the original
            // proportions.
            if (rotateConstValue == 90 || rotateConstValue == 270)
            {
                retBool = true;
            }
            else
            {
                retBool = false;
            }
            // true/false
            return retBool;
        }

        /// <summary>
        /// This returns 0, 90, 180 or 270 for any input. A missing tag or an unexpected value gives
        /// 0.
        /// </summary>
        public static uint GetRotateConstValue(ImageFileInfo imageFileInfo)
        {
            uint constValue = 0;
            if (EmFileType.FOVb == imageFileInfo.FileType ||
                  EmFileType.FOVi == imageFileInfo.FileType)
            {
                // For FOVb/FOVi files the orientation tag is read as degrees and kept only when it
                // is 90, 180 or 270.
                uint rotateValue = 0;
                EmReturn ret = imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);
                if (ret == EmReturn.OK)
                {
                    switch (rotateValue)
                    {
                        case 90:
                        case 180:
                        case 270:
                            constValue = rotateValue;
                            break;
                    }
                }
            }
            else if (EmFileType.TIFF == imageFileInfo.FileType ||
                     EmFileType.TIFF == imageFileInfo.FileType ||
                     EmFileType.JPEG == imageFileInfo.FileType ||
                     EmFileType.DNG == imageFileInfo.FileType ||
                     EmFileType.NON == imageFileInfo.FileType ||
                     EmFileType.DNG == imageFileInfo.FileType)
            {
                ushort rotateValue = 0;
                // As in ImageRotate, the return code is ignored, and a missing tag leaves 0.
                imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);
                switch (rotateValue)
                {
                    // Code 1 has no case and, like 0, leaves 0 degrees.
                    case 0: // No Exif data
                        break;
                    case 6:
                        constValue = 90;
                        break;
                    case 3:
                        constValue = 180;
                        break;
                    case 8:
                        constValue = 270;
                        break;
                    // Code 2 is a pure mirror, so it adds no rotation.
                    case 2: // 未対応
                        break;
                    // The mirrored codes 7, 4 and 5 report only their rotation part: 90, 180 and
                    // 270, the same as 6, 3 and 8. This keeps IsSizeRotate true for mirrored
                    // quarter turns.
                    case 7: // 未対応
                        constValue = 90;
                        break;
                    case 4: // 未対応
                        constValue = 180;
                        break;
                    case 5: // 未対応
                        constValue = 270;
                        break;
                }
            }
            return constValue;
        }

        //概要：
        //  指定した横と縦のサイズを入れかえる
        public static void ChangeSizeWH(ref SizeF size)
        {
            // SizeF is a struct, so the swap reaches the caller only because the value is passed
            // by ref.
            float temp = size.Width;
            size.Width = size.Height;
            size.Height = temp;
        }

        /// <summary>
        /// PointF is a struct, so the X/Y swap is visible to the caller only through the ref
        /// parameter.
        /// </summary>
        public static void ChangePointXY(ref PointF point)
        {
            float temp = point.X;
            point.X = point.Y;
            point.Y = temp;
        }

        //概要：
        //  指定した横と縦のサイズを入れかえる
        public static void ChangeSizeWH(ref float width, ref float height)
        {
            // This overload swaps two separate float variables by ref, for callers that keep width
            // and height apart.
            float temp = width;
            width = height;
            height = temp;
        }

        /// <summary>
        /// This is the integer version of the same in-place swap.
        /// </summary>
        public static void ChangeSizeWH(ref int width, ref int height)
        {
            int temp = width;
            width = height;
            height = temp;
        }

        /// <summary>
        /// Each colour entry of customAdjust is copied into customAdjustMain. Its name is changed
        /// first when the name is already taken.
        /// </summary>
        public static void addColorSetting(CustomAdjust customAdjustMain, CustomAdjust customAdjust)
        {
            foreach (var item in customAdjust.colorList.Values)
            {
                // The Name change is made on the item object itself, so the source customAdjust's
                // entry shows the new name as well. The same instance is then passed to addColor.
                string sTemp = getColorNewName(customAdjustMain, item.Name);
                if (sTemp != null)
                {
                    item.Name = sTemp;
                    customAdjustMain.addColor(sTemp, item);
                }
            }
        }

        /// <summary>
        /// A free name is returned as it is. Otherwise a number is appended directly, with no
        /// separator. For example, if "Portrait" and "Portrait0" are both taken, the result is
        /// "Portrait1".
        /// </summary>
        private static string getColorNewName(CustomAdjust customAdjustMain, string name)
        {
            if (!customAdjustMain.colorList.ContainsKey(name))
            {
                return name;
            }

            // Candidates are checked against customAdjustMain.colorList only. The number counts up
            // from 0 until a free key is found.
            for (int iNo = 0; iNo < int.MaxValue; iNo++)
            {
                string sTemp = name + iNo.ToString();
                if (!customAdjustMain.colorList.ContainsKey(sTemp))
                {
                    return sTemp;
                }
            }

            // Null is returned only after every numbered candidate is taken. The caller then skips
            // that entry instead of adding it.
            return null;
        }

        /// <summary>
        /// This works the same way as addColorSetting, but for the black-and-white list and addBW.
        /// </summary>
        public static void addBwSetting(CustomAdjust customAdjustMain, CustomAdjust customAdjust)
        {
            foreach (var item in customAdjust.bwList.Values)
            {
                string sTemp = getBwNewName(customAdjustMain, item.Name);
                if (sTemp != null)
                {
                    item.Name = sTemp;
                    customAdjustMain.addBW(sTemp, item);
                }
            }
        }

        /// <summary>
        /// This uses the same naming rule as getColorNewName, checked against bwList. For example,
        /// "Mono" with "Mono" taken becomes "Mono0".
        /// </summary>
        private static string getBwNewName(CustomAdjust customAdjustMain, string name)
        {
            if (!customAdjustMain.bwList.ContainsKey(name))
            {
                return name;
            }

            for (int iNo = 0; iNo < int.MaxValue; iNo++)
            {
                string sTemp = name + iNo.ToString();
                if (!customAdjustMain.bwList.ContainsKey(sTemp))
                {
                    return sTemp;
                }
            }

            return null;
        }


        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件で、選択されているアイテムの情報を取得する
        /// </summary>
        /// <param name="ctmListView">操作対象物件</param>
        /// <param name="iAviCount">AVI形式を取得する参照引数</param>
        /// <param name="iX3fCount">X3F形式を取得する参照引数</param>
        /// <param name="iX3iCount">X3I形式を取得する参照引数</param>
        /// <param name="iJpgTifCount">JPG, TIF形式を取得する参照引数</param>
        /// <param name="iDngProcess6Count">DNG形式を取得する参照引数</param>
        /// <param name="iMarkCount">印つきを取得する参照引数</param>
        /// <param name="iMonoCount">モノクロを取得する参照引数</param>
        /// <param name="iLockCount">ロックを取得する参照引数</param>
        /// <param name="bMode">true:ロック対象を含む false:含まない</param>
        //-------------------------------------------------------------
        public static void GetCountSelectItemStatus(CtmListView ctmListView, ref int iAviCount, ref int iX3fCount, ref int iX3iCount, ref int iJpgTifCount, ref int  iDngProcess6Count, ref int iMarkCount, ref int iMonoCount, ref int iLockCount, bool bMode = false)
        {
            // Every counter is reset before the null check, so a null list view, or one with no
            // SelectedItems, yields all zeros.
            iAviCount = 0;
            iX3fCount = 0;
            iX3iCount = 0;
            iJpgTifCount = 0;
            iDngProcess6Count = 0;
            iMarkCount = 0;
            iMonoCount = 0;
            iLockCount = 0;

            if (ctmListView == null || ctmListView.SelectedItems == null)
            {
                return;
            }

            for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
            {
                CtmListViewItem lvItem = ctmListView.SelectedItems[i];
                // Locked items are skipped unless bMode is set. The same bMode also bypasses the
                // IsDortanexImage filter below.
                if (!lvItem.Lock || bMode)
                {
                    // FOVi items pass even when IsDortanexImage is false. Any other item, AVI
                    // included, needs that flag, unless bMode is set.
                    if (bMode || lvItem.imageFileInfoItem.imageFileInfo.IsDortanexImage || lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                    {
                        // The chain is tested in order, so each counted item goes into exactly one
                        // type counter. Any type not listed, such as JPEG or TIFF, lands in
                        // iJpgTifCount.
                        if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
                        {
                            iAviCount = iAviCount + 1;
                        }
                        else if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                        {
                            iX3fCount = iX3fCount + 1;
                        }
                        else if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                        {
                            iX3iCount = iX3iCount + 1;
                        }
                        else if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG || 
                                lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                        {
                            iDngProcess6Count = iDngProcess6Count + 1;
                        }
                        else
                        {
                            iJpgTifCount = iJpgTifCount + 1;
                        }

                        // Mark is counted for every item that passed the filters, AVI included,
                        // even though IsSelectAllMark leaves AVI out of its total.
                        if (lvItem.Mark)
                        {
                            iMarkCount = iMarkCount + 1;
                        }

                        // Only FOVb, FOVi, DNG and NON items count as monochrome. A Mono flag on
                        // other types is ignored.
                        if (lvItem.Mono)
                        {
                            if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                                lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi ||
                                lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                                lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                            {
                                iMonoCount = iMonoCount + 1;
                            }
                        }

                        // Locked items get this far only when bMode is set, so iLockCount stays 0
                        // whenever bMode is false.
                        if (lvItem.Lock)
                        {
                            iLockCount = iLockCount + 1;
                        }
                    }
                }
            }
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件で、ＭＯＮＯ可能な条件で選択されているアイテムの
        /// 選択状況を取得する
        /// </summary>
        /// <param name="ctmListView">操作対象物件</param>
        /// <param name="iAviCount">AVI形式を取得する参照引数</param>
        /// <param name="iX3fCount">X3F形式を取得する参照引数</param>
        /// <param name="iX3iCount">X3I形式を取得する参照引数</param>
        /// <param name="iJpgTifCount">JPG, TIF形式を取得する参照引数</param>
        /// <param name="iDngProcess6Count">DNGまたはマルチレイヤファイルを取得する参照引数</param>
        /// <param name="iMarkCount">印つきを取得する参照引数</param>
        /// <param name="iMonoCount">モノクロを取得する参照引数</param>
        /// <param name="iLockCount">ロックを取得する参照引数</param>
        /// <param name="bMode">true:ロック対象を含む false:含まない</param>
        //-------------------------------------------------------------
        public static void GetCountSelectItemStatusForMono(CtmListView ctmListView, ref int iAviCount, ref int iX3fCount, ref int iX3iCount, ref int iJpgTifCount, ref int iDngProcess6Count, ref int iMarkCount, ref int iMonoCount, ref int iLockCount, bool bMode = false)
        {
            // Like GetCountSelectItemStatus, all counters are cleared first, and a null list view
            // or a null SelectedItems returns zeros.
            iAviCount = 0;
            iX3fCount = 0;
            iX3iCount = 0;
            iJpgTifCount = 0;
            iDngProcess6Count = 0;
            iMarkCount = 0;
            iMonoCount = 0;
            iLockCount = 0;

            if (ctmListView == null || ctmListView.SelectedItems == null)
            {
                return;
            }

            for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
            {
                CtmListViewItem lvItem = ctmListView.SelectedItems[i];
                if (!lvItem.Lock || bMode)
                {
                    // Unlike GetCountSelectItemStatus, there is no IsDortanexImage filter here.
                    // X3F/X3I are counted only when CanMonochrome holds, but DNG is counted
                    // unconditionally.
                    if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
                    {
                        iAviCount = iAviCount + 1;
                    }
                    else if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                    {
                        // An FOVb or FOVi item that fails CanMonochrome is left out of every type
                        // counter. Its Mark, Mono and Lock flags are still counted below.
                        if (BusinessLogicMenu.CanMonochrome(lvItem))
                        {
                            iX3fCount = iX3fCount + 1;
                        }
                    }
                    else if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                    {
                        if (BusinessLogicMenu.CanMonochrome(lvItem))
                        {
                            iX3iCount = iX3iCount + 1;
                        }
                    }
                    else if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                    {
                        iDngProcess6Count = iDngProcess6Count + 1;
                    }
                    else
                    {
                        iJpgTifCount = iJpgTifCount + 1;
                    }

                    // Mark, Mono and Lock are counted outside the type chain, so they include
                    // items that the CanMonochrome checks left out of the type counts.
                    if (lvItem.Mark)
                    {
                        iMarkCount = iMarkCount + 1;
                    }

                    if (lvItem.Mono)
                    {
                        if (lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                                lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi ||
                                lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                                lvItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                        {
                            iMonoCount = iMonoCount + 1;
                        }
                    }

                    if (lvItem.Lock)
                    {
                        iLockCount = iLockCount + 1;
                    }
                }
            }
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件のマークついた写真が、選択された全部かどうかを取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsItemSelectAllMark(CtmListView ctmListView)
        {
            // This counts with bMode false, so locked selected items take no part in the result.
            bool bRslt = false;

            int iAviCount = 0;
            int iX3fCount = 0;
            int iX3iCount = 0;
            int iJpgTifCount = 0;
            int iDngProcess6Count = 0;
            int iMarkCount = 0;
            int iMonoCount = 0;
            int iLockCount = 0;
            GetCountSelectItemStatus(ctmListView, ref iAviCount, ref iX3fCount, ref iX3iCount, ref iJpgTifCount, ref iDngProcess6Count, ref iMarkCount, ref iMonoCount, ref iLockCount);

            // The counts are passed on unchanged, so the predicate sees exactly the items that
            // survived the lock and IsDortanexImage filters.
            bRslt = IsSelectAllMark(ctmListView, iAviCount, iX3fCount, iX3iCount, iJpgTifCount, iDngProcess6Count, iMarkCount, iMonoCount, iLockCount);

            return bRslt;
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 全部かどうかを取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsSelectAllMark(CtmListView ctmListView, int iAviCount, int iX3fCount, int iX3iCount, int iJpgTifCount, int iDngProcess6Count, int iMarkCount, int iMonoCount, int iLockCount)
        {
            bool bRslt = false;

            // AVI items are left out of the total. For example, two marked JPEGs and one unmarked
            // AVI give a total of 2 and a mark count of 2, so the result is true. If nothing is
            // marked, the result is false.
            if (iMarkCount > 0 && (iX3fCount + iX3iCount + iJpgTifCount + iDngProcess6Count) == iMarkCount)
            {
                bRslt = true;
            }

            return bRslt;
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件のモノクロ写真がMONO可能な条件で選択された全部かどうかを取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsItemSelectAllMono(CtmListView ctmListView)
        {
            // The mono-specific counter is used, so only X3F/X3I items that pass CanMonochrome
            // enter the totals.
            bool bRslt = false;

            int iAviCount = 0;
            int iX3fCount = 0;
            int iX3iCount = 0;
            int iJpgTifCount = 0;
            int iDngProcess6Count = 0;
            int iMarkCount = 0;
            int iMonoCount = 0;
            int iLockCount = 0;
            GetCountSelectItemStatusForMono(ctmListView, ref iAviCount, ref iX3fCount, ref iX3iCount, ref iJpgTifCount, ref iDngProcess6Count, ref iMarkCount, ref iMonoCount, ref iLockCount);

            bRslt = IsSelectAllMono(ctmListView, iAviCount, iX3fCount, iX3iCount, iJpgTifCount, iDngProcess6Count, iMarkCount, iMonoCount, iLockCount);

            return bRslt;
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 全部かどうかを取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsSelectAllMono(CtmListView ctmListView, int iAviCount, int iX3fCount, int iX3iCount, int iJpgTifCount, int iDngProcess6Count, int iMarkCount, int iMonoCount, int iLockCount)
        {
            bool bRslt = false;

            // Only FOVb, FOVi and DNG/NON counts take part. At least one must be present, and all
            // of them must be monochrome. For example, 3 counted items with 3 monochrome gives
            // true, and an empty selection gives false.
            if ((iX3fCount + iX3iCount + iDngProcess6Count) > 0 && (iX3fCount + iX3iCount + iDngProcess6Count) == iMonoCount)
            {
                bRslt = true;
            }

            return bRslt;
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件のロックがすべてかどうかを取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsItemSelectAllLock(CtmListView ctmListView)
        {
            // This counts with bMode true, so every selected item passes both filters. iLockCount
            // then equals the number of locked selected items.
            bool bRslt = false;

            int iAviCount = 0;
            int iX3fCount = 0;
            int iX3iCount = 0;
            int iJpgTifCount = 0;
            int iDngProcess6Count = 0;
            int iMarkCount = 0;
            int iMonoCount = 0;
            int iLockCount = 0;
            // The trailing true is the bMode argument. Without it, locked items would be skipped
            // and the lock count would always be 0.
            GetCountSelectItemStatus(ctmListView, ref iAviCount, ref iX3fCount, ref iX3iCount, ref iJpgTifCount, ref iDngProcess6Count, ref iMarkCount, ref iMonoCount, ref iLockCount, true);

            bRslt = IsSelectAllLock(ctmListView, iAviCount, iX3fCount, iX3iCount, iJpgTifCount, iDngProcess6Count, iMarkCount, iMonoCount, iLockCount);

            return bRslt;
        }

        //-------------------------------------------------------------
        /// <summary>
        /// ロック具合を取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsSelectAllLock(CtmListView ctmListView, int iAviCount, int iX3fCount, int iX3iCount, int iJpgTifCount, int iDngProcess6Count, int iMarkCount, int iMonoCount, int iLockCount)
        {
            bool bRslt = false;

            // This reads SelectedItems directly, so a non-null list view is required here. An
            // empty selection compares 0 with 0 and returns true.
            if (ctmListView.SelectedItems.Count == iLockCount)
            {
                bRslt = true;
            }

            return bRslt;
        }


        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件で、選択されているアイテムのレート状態を取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="iRate0Count"></param>
        /// <param name="iRate1Count"></param>
        /// <param name="iRate2Count"></param>
        /// <param name="iRate3Count"></param>
        /// <param name="iRate4Count"></param>
        /// <param name="iRate5Count"></param>
        /// <param name="bMode"></param>
        //-------------------------------------------------------------
        public static void GetCountSelectItemStatusForRate(CtmListView ctmListView, ref int iRate0Count, ref int iRate1Count, ref int iRate2Count, ref int iRate3Count, ref int iRate4Count, ref int iRate5Count, bool bMode = false)
        {
            // All six counters are reset before the null check, so a missing list view or
            // selection yields zeros.
            iRate0Count = 0;
            iRate1Count = 0;
            iRate2Count = 0;
            iRate3Count = 0;
            iRate4Count = 0;
            iRate5Count = 0;

            if (ctmListView == null || ctmListView.SelectedItems == null)
            {
                return;
            }

            for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
            {
                CtmListViewItem lvItem = ctmListView.SelectedItems[i];
                if (!lvItem.Lock || bMode)
                {
                    // Only ratings 0 to 5 are counted. An item with any other RatingNo is ignored
                    // without error.
                    switch (lvItem.RatingNo)
                    {
                        case 0:
                            iRate0Count = iRate0Count + 1;
                            break;
                        case 1:
                            iRate1Count = iRate1Count + 1;
                            break;
                        case 2:
                            iRate2Count = iRate2Count + 1;
                            break;
                        case 3:
                            iRate3Count = iRate3Count + 1;
                            break;
                        case 4:
                            iRate4Count = iRate4Count + 1;
                            break;
                        case 5:
                            iRate5Count = iRate5Count + 1;
                            break;
                    }
                }
            }
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件の指定カウントがすべてかどうか
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="rateno"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsItemSelectAllRate(CtmListView ctmListView, int rateno)
        {
            bool bRslt = false;

            int iRate0Count = 0;
            int iRate1Count = 0;
            int iRate2Count = 0;
            int iRate3Count = 0;
            int iRate4Count = 0;
            int iRate5Count = 0;
            // bMode keeps its default of false, so locked items do not affect the result.
            GetCountSelectItemStatusForRate(ctmListView, ref iRate0Count, ref iRate1Count, ref iRate2Count, ref iRate3Count, ref iRate4Count, ref iRate5Count);

            // The requested rating must have at least one item, and every other counted rating
            // must have none. For example, two unlocked items rated 3 plus a locked item rated 5
            // gives true for rateno 3. Any rateno outside 0 to 5 returns false.
            if (rateno == 0 && iRate0Count > 0 && (iRate1Count + iRate2Count + iRate3Count + iRate4Count + iRate5Count) == 0)
            {
                bRslt = true;
            }
            else if (rateno == 1 && iRate1Count > 0 && (iRate0Count + iRate2Count + iRate3Count + iRate4Count + iRate5Count) == 0)
            {
                bRslt = true;
            }
            else if (rateno == 2 && iRate2Count > 0 && (iRate0Count + iRate1Count + iRate3Count + iRate4Count + iRate5Count) == 0)
            {
                bRslt = true;
            }
            else if (rateno == 3 && iRate3Count > 0 && (iRate0Count + iRate1Count + iRate2Count + iRate4Count + iRate5Count) == 0)
            {
                bRslt = true;
            }
            else if (rateno == 4 && iRate4Count > 0 && (iRate0Count + iRate1Count + iRate2Count + iRate3Count + iRate5Count) == 0)
            {
                bRslt = true;
            }
            else if (rateno == 5 && iRate5Count > 0 && (iRate0Count + iRate1Count + iRate2Count + iRate3Count + iRate4Count) == 0)
            {
                bRslt = true;
            }

            return bRslt;
        }


        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件で、選択されているアイテムのレベル（色付）の状態を取得する
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="iLabel0Count"></param>
        /// <param name="iLabel1Count"></param>
        /// <param name="iLabel2Count"></param>
        /// <param name="iLabel3Count"></param>
        /// <param name="iLabel4Count"></param>
        /// <param name="iLabel5Count"></param>
        /// <param name="bMode"></param>
        //-------------------------------------------------------------
        public static void GetCountSelectItemStatusForLabel(CtmListView ctmListView, ref int iLabel0Count, ref int iLabel1Count, ref int iLabel2Count, ref int iLabel3Count, ref int iLabel4Count, ref int iLabel5Count, bool bMode = false)
        {
            // All six label counters are cleared before the null check, just as in the rating
            // version.
            iLabel0Count = 0;
            iLabel1Count = 0;
            iLabel2Count = 0;
            iLabel3Count = 0;
            iLabel4Count = 0;
            iLabel5Count = 0;

            if (ctmListView == null || ctmListView.SelectedItems == null)
            {
                return;
            }

            for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
            {
                CtmListViewItem lvItem = ctmListView.SelectedItems[i];
                if (!lvItem.Lock || bMode)
                {
                    // Only label numbers 0 to 5 are counted. Any other LabeleColorNo is skipped.
                    switch (lvItem.LabeleColorNo)
                    {
                        case 0:
                            iLabel0Count = iLabel0Count + 1;
                            break;
                        case 1:
                            iLabel1Count = iLabel1Count + 1;
                            break;
                        case 2:
                            iLabel2Count = iLabel2Count + 1;
                            break;
                        case 3:
                            iLabel3Count = iLabel3Count + 1;
                            break;
                        case 4:
                            iLabel4Count = iLabel4Count + 1;
                            break;
                        case 5:
                            iLabel5Count = iLabel5Count + 1;
                            break;
                    }
                }
            }
        }

        //-------------------------------------------------------------
        /// <summary>
        /// 指定物件の指定カウント（レベル）がすべてかどうか
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="labelno"></param>
        /// <returns></returns>
        //-------------------------------------------------------------
        public static bool IsItemSelectAllLabel(CtmListView ctmListView, int labelno)
        {
            // This uses the same rule as IsItemSelectAllRate, applied to label colours, with
            // locked items ignored because bMode keeps its default of false.
            bool bRslt = false;

            int iLabel0Count = 0;
            int iLabel1Count = 0;
            int iLabel2Count = 0;
            int iLabel3Count = 0;
            int iLabel4Count = 0;
            int iLabel5Count = 0;
            GetCountSelectItemStatusForLabel(ctmListView, ref iLabel0Count, ref iLabel1Count, ref iLabel2Count, ref iLabel3Count, ref iLabel4Count, ref iLabel5Count);

            // The selection counts as all one label only when the requested label has at least one
            // item and the other five buckets are all zero. A labelno outside 0 to 5 gives false.
            if (labelno == 0 && iLabel0Count > 0 && (iLabel1Count + iLabel2Count + iLabel3Count + iLabel4Count + iLabel5Count) == 0)
            {
                bRslt = true;
            }
            else if (labelno == 1 && iLabel1Count > 0 && (iLabel0Count + iLabel2Count + iLabel3Count + iLabel4Count + iLabel5Count) == 0)
            {
                bRslt = true;
            }
            else if (labelno == 2 && iLabel2Count > 0 && (iLabel1Count + iLabel0Count + iLabel3Count + iLabel4Count + iLabel5Count) == 0)
            {
                bRslt = true;
            }
            else if (labelno == 3 && iLabel3Count > 0 && (iLabel1Count + iLabel2Count + iLabel0Count + iLabel4Count + iLabel5Count) == 0)
            {
                bRslt = true;
            }
            else if (labelno == 4 && iLabel4Count > 0 && (iLabel1Count + iLabel2Count + iLabel3Count + iLabel0Count + iLabel5Count) == 0)
            {
                bRslt = true;
            }
            else if (labelno == 5 && iLabel5Count > 0 && (iLabel1Count + iLabel2Count + iLabel3Count + iLabel4Count + iLabel0Count) == 0)
            {
                bRslt = true;
            }

            return bRslt;
        }
    }
}
