/*
 * Runs the review window's menu commands and keeps its menu items in step with the current image.
 * markFileFunc and lockFileFunc toggle the mark tag or the read-only attribute and mirror the
 * result into m_item, which isNoMark, isNoLock and checkX3fSettingMenuView read later.
 * x3fSettingFuncMsg writes the adjustment parameters into the raw file and records the saved
 * section in m_eColorSection or m_eMonoSection; checkX3fSaveSettingEnabled later reads those
 * fields to decide which group menu items can be enabled. After a save, the file info is read
 * again before checkX3fSettingMenuView runs, because the menu layout depends on the file's version
 * and type. The other members set check marks, labels and palette controls from the filter mode,
 * file type and data format, turn the shown image, and switch the window into X3F filter mode.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using Common = LanveNor.Common;
using Ui = LanveNor.Ui;
using PreferenceManager = LanveNor.Manager.PreferenceManager;
using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using MainProcess = LanveNor.Main.MainProcess;

namespace LanveNor
{
    public partial class ReviewWindow
    {

        /// <summary>
        /// Toggles only the lowest bit of the file's mark tag value and keeps every other bit. For
        /// example, a stored value of 0x05 becomes 0x04 and unmarks the file, while 0x04 becomes
        /// 0x05 and marks it.
        /// </summary>
        public void markFileFunc()
        {
            uint markValue = 0;
 
            // If the tag value cannot be read, nothing changes: not the file, not m_item and not
            // the thumbnails.
            if (FileIOUtility.getFileTagMarkValue (imageFileInfo , ref markValue))
            {
                if ((markValue & 0x00000001) != 0)
                {
                    // The mask clears bit 0 only, so the other bits are written back unchanged.
                    markValue &= 0xfffffffe;
                    // m_item.Mark follows the new bit, so isNoMark can answer without reading the
                    // file again.
                    m_item.Mark = false;
                }
                else
                {
                    markValue |= 0x00000001;
                    m_item.Mark = true;
                }

                // The returned tag id is reused to build the header entry for the cached file
                // info; on NON the header and thumbnails are left as they were.
                EmTagID emTagID = FileIOUtility.setFileTagMarkValue(imageFileInfo, markValue);
                // The cached header and the thumbnail cache are updated only when the write
                // reports a tag id.
                if (emTagID != EmTagID.NON)
                {
                    // The header entry is built from the same tag id and value that were just
                    // written, so the cached image header matches the file.
                    Ifd head = setIfdTagHead((uint)emTagID, markValue);
                    m_mainProcess.setImageHeaderInfo(imageFileInfo, head);

                    //リビューウィンドウ、及びサムネイルウィンドウ更新
                    m_clv.thumbnailCacheRebuild();
                }
            }

        }

        /// <summary>
        /// Toggles the file's read-only attribute and mirrors it into m_item.Lock. Any failure
        /// marks the window for error close and is rethrown as a LanveNorException carrying this
        /// window and the file name.
        /// </summary>
        public void lockFileFunc()
        {
            // Every step, including the main window refresh, runs inside this try, so a failure in
            // any of them goes through the error-close handling below.
            try
            {
                //現在のFileAttributesを取得する
                FileAttributes attributes = System.IO.File.GetAttributes(m_item.FileName);

                // Only the ReadOnly flag is flipped; the masks leave the other attribute bits as
                // they were.
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attributes = attributes & ~FileAttributes.ReadOnly;
                    m_item.Lock = false;
                }
                else
                {
                    attributes = attributes | FileAttributes.ReadOnly;
                    m_item.Lock = true;
                }
                // The full attribute set goes back to the file, so hidden, archive and other flags
                // are kept.
                File.SetAttributes(m_item.FileName, attributes);

                //thumbnaiウィンドウの更新
                m_clv.thumbnailCacheRebuild();

                //readonly属性を元に戻す時にMainWindowが更新されるための処理
                //(更新されないと、readonlyを戻すことができなくなる)
                MainWindow myMainWindow = MainWindow.GetInstance();
                myMainWindow.Refresh();
            }
            catch (LanveNorException ex)
            {
                // A LanveNorException is rethrown with this window and the file name attached,
                // after the window has been flagged for error close.
                m_reviewWindowErrorClose = true;
                ex.oWindow = this;
                ex.strFileName = m_item.FileName;
                throw ex;
            }
            catch (Exception ex1)
            {
                m_reviewWindowErrorClose = true;
                // Any other exception is passed to LanveNorException.throwDortanexException
                // together with the file name and this window, after the same error-close flag has
                // been set.
                LanveNorException.throwDortanexException(ex1, m_item.FileName, this);
            }
        }

        public void x3fSettingFunc()
        {
            // The write-message key sends x3fSettingFuncMsg through the save path that the
            // "Warning/X3FSaveAlert" preference guards.
            x3fSettingFuncMsg("E_STR_MSGDLG_X3F_WRITE");
        }
        public void x3fSettingNotSaveFunc()
        {
            // The not-save key makes x3fSettingFuncMsg use the "Warning/X3FNotSaveAlert"
            // preference instead. When no raw file exists, this key also skips showSaveImageRev.
            x3fSettingFuncMsg("E_STR_MSGDLG_NOT_SAVE_SETTING");
        }
        /// <summary>
        /// Saves the current adjustment parameters into the raw file, asking first unless the
        /// matching warning was turned off. The file watcher is disabled for the whole save so the
        /// app's own write does not trigger a reload, and it is enabled again on every path.
        /// </summary>
        public void x3fSettingFuncMsg(string strMsg)
        {
            // With a raw file present, the parameters are written into it. Without one, only the
            // separate image-save flow is offered.
            if (ReviewIsRawExist())
            {
                // The watcher is turned off before the try block, so the finally block below turns
                // it back on even on an early return.
                LanveNorUtility.DisableWatcher();

                // ret starts as Cancel. It becomes Yes only on the silent save path or when the
                // user answers Yes, and that value alone triggers the thumbnail and item refresh
                // after the finally block.
                DialogResult ret = DialogResult.Cancel;
                try
                {

                // The save alert preference is read on every call. On the not-save path it has no
                // effect, because bWriteWarning is true there.
                string warningkey = "Warning/X3FSaveAlert";
                string check = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(warningkey);

                bool bWriteWarning = false;
                string check2 = null;
                // Only the not-save message reads the second preference and sets bWriteWarning, so
                // check2 stays null on the write path.
                if (strMsg == "E_STR_MSGDLG_NOT_SAVE_SETTING")
                {
                    warningkey = "Warning/X3FNotSaveAlert";
                    check2 = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(warningkey);

                    bWriteWarning = true;
                }


                // 全ての警告非表示チェック
                if (check2 == "0")
                {
                    // When the not-save warning is turned off, the method returns without saving.
                    // The finally block still turns the watcher back on, but the refresh, the
                    // file-info reload and checkX3fSettingMenuView are all skipped.
                    if (bWriteWarning == true)
                    {
                        return;
                    }
                }

                // Silent save: the save alert is turned off and the call came from the write
                // message. For example, with strMsg set to the write key and check equal to "0",
                // no dialog is shown. With the not-save key and check2 equal to "1", the dialog
                // branch is used instead.
                if (check == "0" && bWriteWarning == false)
                {
                    //readonly属性のチェック
                    FileAttributes attributes = System.IO.File.GetAttributes(imageFileInfo.FileName);
                    // A read-only file is refused with a message box. ret is still Cancel at this
                    // point, so no refresh follows.
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        MessageBoxDialogOK msgBox = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_READONLY", imageFileInfo.FileName);
                        msgBox.ShowDialog();
                        msgBox.Dispose();
                        return;
                    }

                    // ret is set to Yes only after the read-only check has passed, so the refresh
                    // after the finally block runs only when a save really happens.
                    ret = DialogResult.Yes;

                    // While the guide warning is on, the normal cached image is loaded into
                    // m_ImageBase first, so the saved thumbnail comes from the normal image. The
                    // warning image is loaded back at the end of this branch.
                    if (m_GuideCtl.bWarning)
                    {
                        Bitmap pBack = (Bitmap)m_ImageBase;
                        FileIOUtility.readCacheBmp(m_GuideCtl.strNormalgCachePath, ref pBack, false);
                    }
                    // checkX3fSettingMenuView reads this disabled save button later and greys out
                    // the group items because of it.
                    m_MultiCtrlMid.btnPltSave.Enabled = false;

                    if (pnlAdjustMode != null)
                    {
                        pnlAdjustMode.setControl(m_MultiCtrlMid);
                    }

                    mX3fSettingClickFilterMode = m_MultiCtrlMid.FilterMode;
                    //SPPAファイルへの保存
                    m_mainProcess.setSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, m_MultiCtrlMid.eSelectedSection, m_AdjustParam.eProcessMode);

                    // The parameters are saved after the last-used section has been recorded,
                    // using the same file info and adjustment parameters.
                    m_mainProcess.saveX3FAdjustmentParametersMain(imageFileInfo,AdjustParam);

                    // The process mode decides which remembered section receives the selected
                    // section. checkX3fSaveSettingEnabled later reads both remembered sections.
                    if (m_AdjustParam.eProcessMode == LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        m_eColorSection = m_MultiCtrlMid.eSelectedSection;
                    }
                    else
                    {
                        m_eMonoSection = m_MultiCtrlMid.eSelectedSection;
                    }
                    // The thumbnail is built from m_ImageBase while it still holds the normal
                    // image, when the guide warning is on.
                    setThumbnailImage(imageFileInfo, AdjustParam, m_ImageBase);

                    if (m_GuideCtl.bWarning)
                    {
                        Bitmap pFore = (Bitmap)m_ImageBase;
                        FileIOUtility.readCacheBmp(m_GuideCtl.strWarningCachePath, ref pFore, false);
                    }
                }
                else
                {
                    // Shown when the matching alert is still enabled. This covers the write
                    // message with check not equal to "0", and the not-save message with check2
                    // not equal to "0".
                    MessageBoxDialogWarningSingular dlg = new MessageBoxDialogWarningSingular(strMsg);
                    
                    // The message label is placed at x 0, y 43 and centred inside the dialog.
                    System.Drawing.Point adjust = new System.Drawing.Point();
                    adjust.X = 0;
					adjust.Y = 43;

                    dlg.lblDialogMessageLocation = adjust;

                    dlg.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                    // isShowDialog is true only while the modal dialog is open.
                    MainWindow.GetInstance().isShowDialog = true;
                    ret = dlg.ShowDialog();
                    MainWindow.GetInstance().isShowDialog = false;

                    // When the no-display box is ticked, "0" is written to the matching alert key
                    // and also to "Preference/AllWarning". The next write call then saves
                    // silently, and the next not-save call returns at once.
                    bool bCheckNoWarning = dlg.ctmCheckBoxNoDisplayWarning.Checked;

                    if (bCheckNoWarning == true)
                    {
                        if (bWriteWarning == true)
                        {
                            PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Warning/X3FNotSaveAlert", "0", true);
                        }
                        else
                        {
                            PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Warning/X3FSaveAlert", "0", true);
                        }
                        string allWarningKey = "Preference/AllWarning";
                        PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(allWarningKey, "0", true);
                    }
                    dlg.Dispose();

                    // A Yes answer repeats the silent-path steps, including the read-only refusal.
                    // The only difference is that a wait cursor is shown.
                    if (ret == DialogResult.Yes)
                    {
                        //readonly属性のチェック
                        FileAttributes attributes = System.IO.File.GetAttributes(imageFileInfo.FileName);
                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            MessageBoxDialogOK msgBox = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_READONLY", imageFileInfo.FileName);
                            msgBox.ShowDialog();
                            msgBox.Dispose();

                            return;
                        }
                        if (m_GuideCtl.bWarning)
                        {
                            // Guide警告オン：ノーマル画像に戻す
                            Bitmap pBack = (Bitmap)m_ImageBase;
                            FileIOUtility.readCacheBmp(m_GuideCtl.strNormalgCachePath, ref pBack, false);
                        }
                        m_MultiCtrlMid.btnPltSave.Enabled = false;

                        if (pnlAdjustMode != null)
                        {
                            pnlAdjustMode.setControl(m_MultiCtrlMid);
                        }

                        mX3fSettingClickFilterMode = m_MultiCtrlMid.FilterMode;
                        // The wait cursor is reset to Default after the branch, but the read-only
                        // return exits before that reset.
                        Cursor.Current = Cursors.WaitCursor;
                        m_mainProcess.setSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, m_MultiCtrlMid.eSelectedSection, m_AdjustParam.eProcessMode);

                        m_mainProcess.saveX3FAdjustmentParametersMain(imageFileInfo, AdjustParam);

                        if (m_AdjustParam.eProcessMode == LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR)
                        {
                            m_eColorSection = m_MultiCtrlMid.eSelectedSection;
                        }
                        else
                        {
                            m_eMonoSection = m_MultiCtrlMid.eSelectedSection;
                        }
                        setThumbnailImage(imageFileInfo, AdjustParam, m_ImageBase);

                        if (m_GuideCtl.bWarning)
                        {
                            Bitmap pFore = (Bitmap)m_ImageBase;
                            FileIOUtility.readCacheBmp(m_GuideCtl.strWarningCachePath, ref pFore, false);
                        }

                    }
                    else
                    {
                        // On any answer other than Yes, nothing is written to the file, and the
                        // current section goes to m_MultiCtrlMid_ChangeSelectedSection. After
                        // either answer, the dialog branch still calls
                        // BusinessLogic.saveAdjustParameters with the custom parameters and the
                        // setting name.
                        m_MultiCtrlMid_ChangeSelectedSection(m_MultiCtrlMid.eSelectedSection);
                    }
                    // レビューウィンドウ毎に保存されている調整パラメータを保存、最後に保存したレビューウィンドウかどうかの判断は行わない。
                    BusinessLogic.saveAdjustParameters(m_AdjustParamCustom,
                        m_item,
                        m_MultiCtrlMid.cmbSetting.SelectedText);
                }
                // Reached only by paths that did not return early.
                Cursor.Current = Cursors.Default;
                }
                finally
                {
                    // Runs on every exit from the try, including the early returns and exceptions.
                    LanveNorUtility.EnableWatcher();
                }

                // The thumbnail and item info are refreshed only when a save took place.
                if (ret == DialogResult.Yes)
                {
                    m_item.RefreshThumbnailImage();
                    UpdateAllItemInfo();
                }

                // 常にファイル情報を取得し直して整合性を保つ
                {
                    // The file info is read again whatever the outcome. It is copied over the
                    // cached info only when the read returns OK; otherwise the cached info stays
                    // as it was.
                    FileIOManager fileio = new FileIOManager();
                    ImageFileInfo imageFileInfo = new ImageFileInfo();
                    EmReturn emReturn = EmReturn.NG;

                    emReturn = fileio.readFileInfo(
                                            m_item.imageFileInfoItem.imageFileInfo.FileName,
                                            imageFileInfo);
                    if (emReturn == EmReturn.OK)
                    {
                        m_item.imageFileInfoItem.imageFileInfo.copyFileInfo(imageFileInfo);
                    }
                }

                // The menu layout is recomputed from the refreshed version and type and from the
                // disabled save button.
                checkX3fSettingMenuView();
            }
            else
            {
                // Without a raw file, the watcher is turned off only around showSaveImageRev. For
                // the not-save message this branch does nothing else.
                LanveNorUtility.DisableWatcher();
                if (strMsg != "E_STR_MSGDLG_NOT_SAVE_SETTING")
                {
                    showSaveImageRev();
                }
                LanveNorUtility.EnableWatcher();
            }
        }
        /// <summary>
        /// Reads this window's undo stack. m_reviewWindowNo starts at 1, so the array index is one
        /// lower; for example, window 1 uses entry 0.
        /// </summary>
        private bool isUndo()
        {
            bool ret = false;
            int undoListCount = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo-1].undoRedo.getUndoStackListCount();
            if (undoListCount > 0)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Same indexing as isUndo, but for the redo stack.
        /// </summary>
        private bool isRedo()
        {
            bool ret = false;
            int redoListCount = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].undoRedo.getRedoStackListCount();
            if (redoListCount > 0)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// A duplicate image always yields false, whatever its lock state. For any other image, the
        /// result is true only while it is unlocked.
        /// </summary>
        private bool isNoLock()
        {
            bool ret = false;

            if (duplicateImage == Common.DuplicateImage.Duplicate)
            {
                ret = false;
            }
            else if(m_item.Lock == false)
            {
                ret = true;
            }
            return ret;

        }
        /// <summary>
        /// Picks one of two menu layouts. If the version is at or above 262144u, or the file type
        /// is NON, the three group items are shown and the single item is hidden. Otherwise the
        /// single item is shown and the group items are hidden.
        /// </summary>
        private bool checkX3fSettingMenuView()
        {
            bool ret = false;

            if (262144u <= m_item.imageFileInfoItem.imageFileInfo.version
                || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON
                || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON
                || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
            {
                // 初代以外
                if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                {
                    // With file type NON the group items use the X3I text keys; any other type in
                    // this branch uses the X3F keys.
                    mX3fSettingG1.Text = "E_STR_REVMENU_EDIT_X3I_TO_G1";
                    mX3fSettingG2.Text = "E_STR_REVMENU_EDIT_X3I_TO_G2";
                    mX3fSettingG3.Text = "E_STR_REVMENU_EDIT_X3I_TO_G3";
                }
                else
                {
                    mX3fSettingG1.Text = "E_STR_REVMENU_EDIT_X3F_TO_G1";
                    mX3fSettingG2.Text = "E_STR_REVMENU_EDIT_X3F_TO_G2";
                    mX3fSettingG3.Text = "E_STR_REVMENU_EDIT_X3F_TO_G3";
                }

                mX3fSettingG1.Visible = true;
                mX3fSettingG2.Visible = true;
                mX3fSettingG3.Visible = true;

                mX3fSetting.Visible = false;

                // 保存ボタン非活性化、または、ページロック中の場合
                // 保存無視、もしくは、コピー見本の場合
                if (m_MultiCtrlMid.btnPltSave.Enabled == false
                    || m_item.Lock == true
                    || duplicateImage == Common.DuplicateImage.Duplicate)
                {
                    // All three group items are greyed out when the save button is disabled, the
                    // item is locked, or the image is a duplicate.
                    mX3fSettingG1.Enabled = false;
                    mX3fSettingG2.Enabled = false;
                    mX3fSettingG3.Enabled = false;
                }
                else
                {
                    // Otherwise, each group item is enabled or disabled on its own by comparing
                    // parameters.
                    checkX3fSaveSettingEnabled();
                }
                
            }
            else
            {
                mX3fSettingG1.Visible = false;
                mX3fSettingG2.Visible = false;
                mX3fSettingG3.Visible = false;

                mX3fSetting.Visible = true;

                // 保存ボタンが使用中の時
                if (m_MultiCtrlMid.btnPltSave.Enabled == true)
                {
                    // X3F設定保存ではG1しか保存しない
                    if (EmFileType.FOVb == m_item.imageFileInfoItem.imageFileInfo.FileType || EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType)
                    {
                        // The single item is enabled only while the save button is enabled and the
                        // file type is FOVb or NON.
                        mX3fSetting.Enabled = true;
                    }
                    else
                    {
                        mX3fSetting.Enabled = false;
                    }
                }
                else
                {
                    mX3fSetting.Enabled = false;
                }
            }

            return ret;
        }
        private void checkX3fSaveSettingEnabled()
        {
            // Takes a copy of the current parameters into a working buffer. Each pass of the loop
            // overwrites that buffer with one group's stored parameters.
            ImageProcessingManager.ClassAdjustmentParameters tempCustomP = new ImageProcessingManager.ClassAdjustmentParameters();
            m_AdjustParam.copy(ref tempCustomP);
            MainProcess.AdjustmentParametersIF adjustParam = new MainProcess.AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);

            if (tempCustomP.eProcessMode == LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR)
            {
                adjustParam.eColorSec = m_MultiCtrlMid.eSelectedSection;
                adjustParam.eMonoSec = m_eMonoSection;
            }
            else
            {
                adjustParam.eColorSec = m_eColorSection;
                adjustParam.eMonoSec = m_MultiCtrlMid.eSelectedSection;
            }

            Ui.Control.CtmToolStripMenuItem menuItem = mX3fSettingG1;
            // Three passes: pass 0 handles group 1 and item G1, pass 1 handles group 2 and G2,
            // pass 2 handles group 3 and G3. Both sections are set to the same group on each pass.
            for (int i = 0; i < 3; ++i)
            {
                if (i == 0)
                {
                    adjustParam.eColorSec = Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
                    adjustParam.eMonoSec = Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
                    menuItem = mX3fSettingG1;

                }
                else if (i == 1)
                {
                    adjustParam.eColorSec = Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2;
                    adjustParam.eMonoSec = Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2;
                    menuItem = mX3fSettingG2;

                }
                else if (i == 2)
                {
                    adjustParam.eColorSec = Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3;
                    adjustParam.eMonoSec = Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3;
                    menuItem = mX3fSettingG3;
                }

                // Loads the stored X3F-mode parameters for this window, the selected setting name
                // and the current group into tempCustomP.
                m_mainProcess.getAdjustmentParameters(Common.EmFilterMode.X3F_MODE, m_reviewWindowNo, m_MultiCtrlMid.cmbSetting.SelectedText, adjustParam, ref tempCustomP);

                bool changed = false;

                // The process mode picks the colour or the mono comparison against the current
                // m_AdjustParam.
                if (m_AdjustParam.eProcessMode == LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    changed = Ui.Common.BusinessLogic.UpdateFiledPresentsColor(m_AdjustParam, false, ref tempCustomP, true);
                }
                else
                {
                    changed = Ui.Common.BusinessLogic.UpdateFiledPresentsMono(m_AdjustParam, false, ref tempCustomP, true);
                }


                // A group item is enabled exactly when the comparison reports a change, so a group
                // whose stored values match the current ones stays greyed out.
                if (changed == true)
                {
                    menuItem.Enabled = true;
                }
                else
                {
                    menuItem.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Same pattern as isNoLock: a duplicate always yields false; otherwise the result is true
        /// only while the item is unmarked.
        /// </summary>
        private bool isNoMark()
        {
            bool ret = false;

            if (duplicateImage == Common.DuplicateImage.Duplicate)
            {
                ret = false;
            }
            else if (m_item.Mark == false)
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// Returns true whenever the mark tag value can be read. The value itself is not used.
        /// </summary>
        private bool CtmIsSFFFileSelectMark()
        {
            ImageFileInfo imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;

            uint markValue = 0;
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref markValue))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 64-bit processes show the bitmap turned. 32-bit processes only swap the base size
        /// and drop the image, with collections before and after to free memory, leaving the redraw
        /// to reload it.
        /// </summary>
        private void pictBoxImageRotate(System.Drawing.RotateFlipType flipType)
        {
            //x64
            if (IntPtr.Size != 4)
            {
                // The shown image has been drawn (picture box, guide), and libgdiplus frees a drawn
                // 24-bit image twice when it turns it: a copy is turned and shown in its place,
                // and stays the base image when the base was shown.
                Image turned = new Bitmap(pictBox.Image);
                // The copy is turned, so the bitmap already drawn is never turned in place.
                turned.RotateFlip(flipType);
                // This is a reference comparison. m_ImageBase follows the copy only if it was the
                // image on show.
                if (pictBox.Image == m_ImageBase)
                {
                    m_ImageBase = turned;
                }
                pictBox.Image = turned;
                // Sizes are taken from ImageBaseSizeRotate, which is not changed in this method.
                CalcuImageSize(ImageBaseSizeRotate.Width, ImageBaseSizeRotate.Height);
            }
            //x86
            else
            {
                // Width and height are swapped; for example, a 6000×4000 image gets a base size of
                // 4000×6000 and is sized accordingly.
                pictBox.ImageBaseSize = new System.Drawing.Size(pictBox.Image.Height, pictBox.Image.Width);
                CalcuImageSize(pictBox.Image.Height, pictBox.Image.Width);

                // Memory is collected both before and after the image is dropped. The picture box
                // then has no image until it is redrawn.
                LanveNorUtility.garbageCollect();
                pictBox.Image = null;
                LanveNorUtility.garbageCollect();
            }

            // Both paths end by recomputing the scroll position and the picture.
            pictBox.setViewScrollAndPict();

            // If either ruler is visible, both rulers are redrawn.
            if (pnlRulerLeft.Visible || pnlRulerUpper.Visible)
            {
                pnlRulerUpper.Refresh();
                pnlRulerLeft.Refresh();
            }
        }

        /// <summary>
        /// Clears all six check marks and then checks exactly one. Auto and Custom modes check
        /// their own items; every other mode goes through checkX3fSettingMenuCheckAdjust.
        /// </summary>
        private void setEnableAdjuctX3FAutoCustom()
        {
            mAdjustX3fG1.Checked = false;
            mAdjustX3fG2.Checked = false;
            mAdjustX3fG3.Checked = false;

            mAdjustX3f.Checked = false;

            mAdjustAuto.Checked = false;
            mAdjustCustom.Checked = false;

            switch (m_MultiCtrlMid.FilterMode)
            {
                case Common.EmFilterMode.AUTO_MODE:
                    mAdjustAuto.Checked = true;
                    break;

                case Common.EmFilterMode.CUSTOM_MODE:
                    mAdjustCustom.Checked = true;
                    break;

                default:
                    checkX3fSettingMenuCheckAdjust();
                    break;
            }
          
            // The label of the single adjust item depends on whether a raw file exists. Without
            // one, JPEG files get the JPEG label and every other type gets the TIFF label.
            if (ReviewIsRawExist())
            {
                string textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_X3F");
                // If no string is found, the item keeps its current text.
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjustX3f.Text = stringTxtData.Text;
                }
            }
            else
            {
                string textName;
                if (imageFileInfo.FileType == EmFileType.JPEG)
                {
                    textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_JPEG");
                }
                else
                {
                    textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_TIFF");
                }
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjustX3f.Text = stringTxtData.Text;
                }
            }
        }

        /// <summary>
        /// Group items are used for FOVb files at or above version 262144u, and for file type NON.
        /// Every other file checks the single item instead.
        /// </summary>
        private void checkX3fSettingMenuCheckAdjust()
        {
            if (
                        (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                            && 262144u <= m_item.imageFileInfoItem.imageFileInfo.version)
                        || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON
                        || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON
                        || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON
                )
            {
                // チェックされているグループ編集モードをリストアップ
                switch (m_MultiCtrlMid.eSelectedSection)
                {
                    case Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
                        mAdjustX3fG2.Checked = true;
                        break;

                    case Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
                        mAdjustX3fG3.Checked = true;
                        break;

                    // Any section other than group 2 or group 3 falls through to group 1, so
                    // exactly one group item ends up checked.
                    default:
                    case Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
                        mAdjustX3fG1.Checked = true;
                        break;
                }
            }
            else
            {
                mAdjustX3f.Checked = true;

            }
        }

        private void setEnableAdjuctDispWarning()
        {
            // While the guide warning is on, the label offers to turn it off, and the other way
            // round.
            if (m_GuideCtl.bWarning == true)
            {
                string textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_WARN_OFF");
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjuctDispWarning.Text = stringTxtData.Text;
                }
            }
            else
            {
                string textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_WARN_ON");
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjuctDispWarning.Text = stringTxtData.Text;
                }
            }
        }

        private void setEnableAdjustDispPalete()
        {
            // If the palette does not exist, the label is left unchanged.
            if (Ui.Forms.PaletteParam.Palette1 == null)
            {
                return;
            }
            // The label offers the opposite of the palette's current visibility.
            if (Ui.Forms.PaletteParam.Palette1.Visible == true)
            {
                string textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_ADJPAL_OFF");
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjustDispPalete.Text = stringTxtData.Text;
                }
            }
            else
            {
                string textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_ADJPAL_ON");
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjustDispPalete.Text = stringTxtData.Text;
                }
            }
        }

        private void setEnableAdjustDispGuide()
        {
            // If the guide does not exist, its label is left unchanged.
            if (Ui.Forms.PaletteParam.Guide == null)
            {
                return;
            }
            if (Ui.Forms.PaletteParam.Guide.Visible == true)
            {
                string textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_DGUIDE_OFF");
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjustDispGuide.Text = stringTxtData.Text;
                }
            }
            else
            {
                string textName = Common.StringTextUtility.GetStringText("E_STR_REVMENU_ADJUST_DGUIDE_ON");
                if (textName != null)
                {
                    PreferenceManager.StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(textName);
                    mAdjustDispGuide.Text = stringTxtData.Text;
                }
            }
        }
        private void setEnableAdjustForDataFormat()
        {
            // Both palettes are required; if either is missing, no control state is changed.
            if (Ui.Forms.PaletteParam.Palette1 == null)
            {
                return;
            }
            if (Ui.Forms.PaletteParam.Palette2 == null)
            {
                return;
            }

            // File type NON always disables highlight correction and total adjust. Only the ghost
            // control depends on the data format.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
            {
                Ui.Forms.PaletteParam.Palette2.setEnableHighlightCorrect(false);
                Ui.Forms.PaletteParam.Palette1.setEnableTotalAdjust(false);
                // A DataFormat of 0 is treated as not yet read, so it is filled in before it is
                // compared.
                if (m_item.imageFileInfoItem.imageFileInfo.DataFormat == 0)
                {
                    MainProcess.MainProcess mainprocess = MainProcess.MainProcess.getInstance();
                    mainprocess.getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
                }


                uint inputDataFormat;
                inputDataFormat = m_item.imageFileInfoItem.imageFileInfo.DataFormat;

                // The 24CF and 24EX formats enable ghost. The six formats listed next disable it.
                // Any other format leaves ghost as it was.
                if (inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_24CF ||
                  inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_24EX)
                {
                    Ui.Forms.PaletteParam.Palette2.setEnableGhost(true);
                }
                else if (inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_42F ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_2H2 ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_HS2 ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_572 ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_42L ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_TF9)
                {
                    Ui.Forms.PaletteParam.Palette2.setEnableGhost(false);
                }
            }
            else if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
            {
                //VP35ではflbは使用しない為、固定で非表示にする。
                Ui.Forms.PaletteParam.Palette2.setEnableHighlightCorrect(true);
                // This branch does not depend on the data format: highlight correction is on,
                // while total adjust and ghost are off.
                Ui.Forms.PaletteParam.Palette1.setEnableTotalAdjust(false);
                Ui.Forms.PaletteParam.Palette2.setEnableGhost(false);

            }
            else
            {
                // The same lazy fill of DataFormat is done for all other file types.
                if (m_item.imageFileInfoItem.imageFileInfo.DataFormat == 0)
                {
                    MainProcess.MainProcess mainprocess = MainProcess.MainProcess.getInstance();
                    mainprocess.getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
                }

                uint inputDataFormat;
                inputDataFormat = m_item.imageFileInfoItem.imageFileInfo.DataFormat;

                // The 24CF and 24EX formats enable all three controls. The six listed formats keep
                // only highlight correction on. Any other format changes nothing.
                if (inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_24CF ||
                  inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_24EX)
                {
                    Ui.Forms.PaletteParam.Palette2.setEnableHighlightCorrect(true);
                    Ui.Forms.PaletteParam.Palette1.setEnableTotalAdjust(true);
                    Ui.Forms.PaletteParam.Palette2.setEnableGhost(true);
                }
                else if (inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_42F ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_2H2 ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_HS2 ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_572 ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_42L ||
                    inputDataFormat == (uint)EmiTDataFormat.ITDATA_RGB_TF9)
                {
                    Ui.Forms.PaletteParam.Palette2.setEnableHighlightCorrect(true);
                    Ui.Forms.PaletteParam.Palette1.setEnableTotalAdjust(false);
                    Ui.Forms.PaletteParam.Palette2.setEnableGhost(false);
                }
            }
        }

        public void buttonAdjustX3f()
        {
            // Does nothing when the window is already in X3F mode.
            if (m_MultiCtrlMid.FilterMode != Common.EmFilterMode.X3F_MODE)
            {
                // The undo and redo history of this window is cleared. Here the index is already
                // zero-based.
                m_mainProcess.clearUndoRedoBuffer(m_reviewWindowNo - 1);
                // クリックしたボタン色の設定
                m_MultiCtrlMid.FilterMode = Common.EmFilterMode.X3F_MODE;

                // X3Fボタンが押されたのでグレーメニューに
                m_MultiCtrlMid.btnPltSave.Enabled = false;
                if (this.pnlAdjustMode != null)
                {
                    // The adjust panel is disabled along with the save button before its controls
                    // are refreshed.
                    this.pnlAdjustMode.Enable = false;
                    this.pnlAdjustMode.setControl(m_MultiCtrlMid);
                }

                // CUと同じカメラデフォルト値
                ImageProcessingManager.ClassAdjustmentParameters tempCustomP = m_AdjustParam.clone();
                // The current sections are passed to the lookup so that the X3F parameters match
                // the remembered colour and mono sections.
                MainProcess.AdjustmentParametersIF adjustParam = new MainProcess.AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
                adjustParam.eColorSec = m_eColorSection;
                adjustParam.eMonoSec = m_eMonoSection;
                // m_AdjustParam is replaced by the X3F parameters. tempCustomP keeps the values
                // from before the switch for the comparison below.
                m_mainProcess.getAdjustmentParameters(Common.EmFilterMode.X3F_MODE, m_reviewWindowNo, m_MultiCtrlMid.cmbSetting.SelectedText, adjustParam, ref m_AdjustParam);
                // A clone is stored as this window's old parameters, so later changes to
                // m_AdjustParam do not alter it.
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();

                // The lookup object is released as soon as the parameters have been loaded.
                adjustParam.Dispose();


                ImageProcessingManager.ClassAdjustmentParameters tempCustom = m_AdjustParam.clone();
                // All six field masks are zeroed, so afterwards only fields flagged by the two
                // comparisons are set.
                tempCustom.ulFieldPresents0 = 0;
                tempCustom.ulFieldPresents1 = 0;
                tempCustom.ulFieldPresents2 = 0;
                tempCustom.ulFieldPresents3 = 0;
                tempCustom.ulFieldPresents4 = 0;
                tempCustom.ulFieldPresents5 = 0;

                bool changed = false;
                // The colour and mono comparisons both mark their differences into the same
                // tempCustom masks.
                changed = Ui.Common.BusinessLogic.UpdateFiledPresentsColor(tempCustomP, false, ref tempCustom, false);
                changed = Ui.Common.BusinessLogic.UpdateFiledPresentsMono(tempCustomP, false, ref tempCustom, false);

                // Only the six masks are copied back. Every other field of m_AdjustParam keeps the
                // loaded X3F values.
                m_AdjustParam.ulFieldPresents0 = tempCustom.ulFieldPresents0;
                m_AdjustParam.ulFieldPresents1 = tempCustom.ulFieldPresents1;
                m_AdjustParam.ulFieldPresents2 = tempCustom.ulFieldPresents2;
                m_AdjustParam.ulFieldPresents3 = tempCustom.ulFieldPresents3;
                m_AdjustParam.ulFieldPresents4 = tempCustom.ulFieldPresents4;
                m_AdjustParam.ulFieldPresents5 = tempCustom.ulFieldPresents5;

                // パラメータに色がある場合（グレースケール撮影で強制出力はない）
                if (ImageProcessingManager.SetAdjustmentParameters.IsFieldPresents(m_AdjustParam, LanveNor.Common.EAdjustmentParameters.E_FID_eAspectRatio) == true)
                {
                    // The aspect combo and display area are updated only when the aspect-ratio
                    // field was flagged.
                    changeAspectComboAndDisplayArea(true);

                }

                // A new edit image is requested only when at least one mask bit is set. When
                // nothing changed, the image is not rendered again.
                if (m_AdjustParam.ulFieldPresents0 != 0 ||
                    m_AdjustParam.ulFieldPresents1 != 0 ||
                    m_AdjustParam.ulFieldPresents2 != 0 ||
                    m_AdjustParam.ulFieldPresents3 != 0 ||
                    m_AdjustParam.ulFieldPresents4 != 0 ||
                    m_AdjustParam.ulFieldPresents5 != 0)
                {
                    // ヒストグラムに色がある
                    m_bHistogramUpdate = isHistogramUpdate(m_AdjustParam);

                    // The histogram flag is computed before the edit image request is made.
                    getEditImageRequest(Common.E_RPEventID.E_RP_EVENT_SETTING, false);
                }
            }
        }
    }
}
