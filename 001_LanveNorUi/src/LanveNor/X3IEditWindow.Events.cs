using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using LanveNor.Ui;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Manager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;

namespace LanveNor
{
    public partial class X3IEditWindow : Form
    {
        #region Button Event
        /// <summary>
        /// [Button Event] Image Information Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnInfo_Click(object sender, EventArgs e)
        {
            MainWindow mainWindow = MainWindow.GetInstance(null);
            mainWindow.showPhotoDialog(this);
            mainWindow.setItemToPhotoDialogFromXE(this, ctmListView);
        }

        /// <summary>
        /// [Button Event] Left Rotate Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnRotate_L_Click(object sender, EventArgs e)
        {
            bool rslt = leftRotateFileFunc();
        }

        /// <summary>
        /// [Button Event] Rightt Rotate Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnRotate_R_Click(object sender, EventArgs e)
        {
            bool rslt = rightRotateFileFunc();
        }

        /// <summary>
        /// [Button Event] Print Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnPrt_Click(object sender, EventArgs e)
        {
            // Printing needs at least three checked frames.
            if (getCheckedCount() < 3)
            {
                MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER");
                dialog.ShowDialog();
                return;
            }

            // Printing is ignored while image processing is still running.
            if (m_mainProcess.checkFuncImage()) // In Progress
            {
                LanveNorUtility.Log("MainWindow.btnPrt_Click() canceled for m_mainProcess.checkFuncImage() == true.", false);
                return;
            }

            // If the preview window already exists, confirm closing
            if (existPreviewWindow())
            {
                showClosingReviewWindowMsgDialog();
            }

            // The print dialog opens after the review-window prompt whatever the user answered
            // there.
            showPrintDialog(false, null, m_item);
        }

        /// <summary>
        /// [Button Event] Compose Flag Save Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnX3I_Click(object sender, EventArgs e)
        {
            saveComposeFlag();
        }

        /// <summary>
        /// [Button Event] Compose Flag ALL ON Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void AllCheck_Click(object sender, EventArgs e)
        {
            // Check all
            mCheckAll_Click(sender, e);
        }

        /// <summary>
        /// [Button Event] Copy Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnX3F_Click(object sender, EventArgs e)
        {
            OnCopy();
        }

        /// <summary>
        /// [Button Event] Open Review Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnReview_Click(object sender, EventArgs e)
        {
            LanveNor.Manager.FileIOManager.ImageFileInfo imgFileInfo;
            try
            {
                // Write data if there has been a change to the Review window Compose Flag
                if (isChangeCheckState() && m_item.Lock != true)
                {
                    // At least three frames must stay checked before changed choices can be
                    // written. Otherwise the review window is not opened.
                    if (getCheckedCount() < 3)
                    {
                        MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER");
                        dialog.ShowDialog();
                        return;
                    }

                    // Does it exist in the save dialog display settings file?
                    string _ELEMENT_NAME_ = "Warning/ComposeFlagOverWriteAlert";
                    // A stored value of "1" shows the overwrite warning. Any other value skips it
                    // and behaves as if Yes were chosen.
                    string str = PreferenceManager.getSPhotoproXMLFileStringValue(_ELEMENT_NAME_);

                    // Display check
                    bool hasFile = str.Equals("1") ? true : false;

                    // Defaults to Yes, so when the warning is turned off the flags are written
                    // without asking.
                    DialogResult result = DialogResult.Yes; // Save response modal result 

                    // Display confirmation message and save
                    if (hasFile) 
                    {
                        MessageBoxDialogWarningSingular dialog = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG");
                        dialog.lblDialogMessageLocation = new Point(0, 43);
                        dialog.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                        // isShowDialog is raised only while the modal warning is open and cleared
                        // right after.
                        MainWindow.GetInstance(null).isShowDialog = true;
                        result = dialog.ShowDialog();
                        MainWindow.GetInstance(null).isShowDialog = false;

                        bool NoDisplayWarning = dialog.ctmCheckBoxNoDisplayWarning.Checked; // Get Response CheckBox Status

                        // Ticking "do not display" turns off both this warning and the global
                        // warning preference.
                        if (NoDisplayWarning == true) // Will the dialog not be displayed next time?
                        {
                            // Update status - "Do not display"
                            PreferenceManager.setSPhotoproXMLFileValue("Warning/ComposeFlagOverWriteAlert", "0", true);

                            string _ELEMENT_NAME_2 = "Preference/AllWarning";
                            PreferenceManager.setSPhotoproXMLFileValue(_ELEMENT_NAME_2, "0", true);
                        }
                    }

                    if (result == DialogResult.Yes)
                    {
                        Manager.FileIOManager.EmReturn rslt = Manager.FileIOManager.EmReturn.OK;
                        UInt32 fieldValue = 0;
                        UInt32 TagValue = 0;

                        // Get TAG_HEAD_MARK_BITS value
                        rslt = m_item.imageFileInfoItem.imageFileInfo.getTagValue(Manager.FileIOManager.EmTagID.TAG_HEAD_MARK_BITS, ref fieldValue);

                        // Only the low two bits of the existing TAG_HEAD_MARK_BITS value are kept;
                        // everything above them is replaced by the frame choices.
                        TagValue = fieldValue & 0x3;
                        // The checked-frame state goes in from bit 2 upward, above the two kept
                        // bits. For example, a tag value of 0x0B keeps 0x3, and a state of 0b101
                        // gives (0b101 << 2) | 0x3 = 0x17.
                        UInt32 compFlagValue = (getCheckedState() << 2) | TagValue;
                        Manager.FileIOManager.Ifd UpdateTag = BusinessLogic.SetIfdTagHead((UInt32)Manager.FileIOManager.EmTagID.TAG_HEAD_MARK_BITS, compFlagValue);

                        Manager.FileIOManager.FileIOX3ifileInfo cls_x3ifileInfo = new Manager.FileIOManager.FileIOX3ifileInfo();
                        rslt = cls_x3ifileInfo.writeX3iInfo(m_item.imageFileInfoItem.imageFileInfo, UpdateTag);
                        if (rslt == Manager.FileIOManager.EmReturn.NG)
                        {
                            LanveNorUtility.LogDebug("writeX3iInfo error:TAG_HEAD_MARK_BITS");
                        }

                        // Temporarily save compose flag
                        m_mainProcess.preliminaryDeleteFile(m_item.imageFileInfoItem.imageFileInfo.FileName);
                    }
                }

                // The quick-check image is released before the review window opens, so both images
                // are not held in memory at once.
                if (m_ImageBaseQuickCheck != null)
                {
                    // Release memory
                    m_ImageBaseQuickCheck.Dispose();
                    m_ImageBaseQuickCheck = null;
                    LanveNorUtility.garbageCollect();
                }

                MainWindow.GetInstance(null).runReviewWindow(true, m_item);

                UpdateToolStripButton();
                // The checkbox handler is detached before the checks are reverted below, so it no
                // longer copies check states into x3fDataList.
                ctmListView.SelectedItems.CtmListView.ItemCheckBoxClick -= new ItemCheckBoxClickEventHandler(CtmListView_ItemCheckBoxClick);

                // Revert to original state
                imgFileInfo = m_item.imageFileInfoItem.imageFileInfo;
                // Restores each row's initial check state before closing. The loop relies on the
                // list having at least as many rows as x3fDataList.
                for (int i = 0; i < imgFileInfo.x3fDataList.Count; i++)
                {
                    ctmListView.Items[i].Checked = ctmListView.Items[i].InitialChecked;
                }
                // Closing raises FormClosing, which runs OnClosed again. There the checks have
                // just been reverted.
                this.Close();
            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception e1)
            {
                LanveNorException.throwDortanexException(e1);
            }
        }
        #endregion

        #region Thumbnail Size Change Event
        /// <summary>
        /// [Button Event] Thumbnail Size Change L
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void changeThumbSizeL(object sender, EventArgs e)
        {
            changeThumbSizeL();
        }

        /// <summary>
        /// [Button Event] Thumbnail Size Change S
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void changeThumbSizeS(object sender, EventArgs e)
        {
            changeThumbSizeS();
        }

        /// <summary>
        /// [Button Event] Thumbnail display mode change
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnBtmList_Click(object sender, EventArgs e)
        {
            listStyleChanged((CtmButtonRepair)sender);
        }

        /// <summary>
        /// [Slider Event] Thumbnail size change
        /// </summary>
        /// <param name="sender">Slider</param>
        /// <param name="e">EventArgs</param>
        private void ctmSlider_ValueChanged(object sender, EventArgs e)
        {
            viewThumb(m_ThumbSlider.ctmSlider.Value);
        }

        /// <summary>
        /// [Slider Event] Set Thumbnail Display Button/Setting
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void ctmBtnDispThumb_Click(object sender, EventArgs e)
        {
            setDispThumbStatus(E_DISP_THUMB_STATUS.E_DISP_THUMB);
        }
        #endregion

        #region Enlarge/Brightness Change Event
        /// <summary>
        /// [Button Event] Scale Fit Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnFitin_Click(object sender, EventArgs e)
        {
            btnFitin_Click_Func();
        }

        /// <summary>
        /// [Button Event] Actual Scale Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnFull_Click(object sender, EventArgs e)
        {
            ZoomPictbox_SelectRatio(1f);
        }

        /// <summary>
        /// [Combo Event] Zoom Value Select Changed
        /// </summary>
        /// <param name="sender">Combo</param>
        /// <param name="e">EventArgs</param>
        private void cmbBtmZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the selection is cleared, and that has no zoom step.
            if (((CtmComboBox)sender).SelectedIndex == -1) return;

            // Combo indexes map directly onto m_fDisplayMagnificationStepMw entries.
            float fZoomRatio = m_fDisplayMagnificationStepMw[((CtmComboBox)sender).SelectedIndex];
            ZoomPictbox_SelectRatio(fZoomRatio);
        }

        /// <summary>
        /// [Button Event] Zoom Up/Down Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        private void ctmBtnLR_Click(Object sender)
        {
            ctmZoomBtn_Click_Func();
        }

        /// <summary>
        /// [Button Event] Exposure Setting On/Off Button Click
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="e">EventArgs</param>
        private void btnBrightness_Click(object sender, EventArgs e)
        {
            Exposure = ((CtmButtonRepair)sender).bSwitchStatus;
            ReloadQuickCheckImage();
        }
        #endregion

        #region ListView Event
        /// <summary>
        /// [ListView Event] List Click
        /// </summary>
        /// <param name="sender">ListView</param>
        /// <param name="e">EventArgs</param>
        private void ctmListView_Click(object sender, EventArgs e)
        {
            contextMenuStripOpeningListView(false);
        }

        /// <summary>
        /// [ListView Event] ListItem Click
        /// </summary>
        /// <param name="sender">ListView</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void ctmListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            contextMenuStripOpeningListView(true);
        }

        /// <summary>
        /// [ListView Event] ListItem Selection Changed
        /// </summary>
        /// <param name="sender">ListView</param>
        /// <param name="e">EventArgs</param>
        private void CtmListView_SelectionChanged(object sender, EventArgs e)
        {
            MainWindowUpdate();
            setItemToPhotoDialogFromMain();
            dispThumbPictBox();
            contextMenuStripOpeningListView(false);

            // Reset LastDiplayPoint
            this.pictBox.VScroll.bOtherInput = false;
            this.pictBox.HScroll.bOtherInput = false;
        }

        /// <summary>
        /// [ListView Event] ListItem CheckBox Click
        /// </summary>
        /// <param name="sender">ListView</param>
        /// <param name="e">ItemEventArgs</param>
        private void CtmListView_ItemCheckBoxClick(object sender, ItemEventArgs e)
        {
            CtmListView ctmListView = (CtmListView)sender;
            for (int i = 0; i < ctmListView.Items.Count(); i++)
            {
                CtmListViewItem item = ctmListView.Items[i];
                // Copies every row's check into Compose, not just the clicked row. Rows and
                // x3fDataList entries are matched by index.
                m_item.imageFileInfoItem.imageFileInfo.x3fDataList[i].Compose = item.Checked;
            }

            UpdateToolStripButton();
        }
        #endregion

        #region Dialog Event
        /// <summary>
        /// Comoser Item Focus
        /// </summary>
        /// <param name="sender">Combo</param>
        /// <param name="e">EventArgs</param>
        private void editSelectedItem_Enter(object sender, EventArgs e)
        {
            // Marks the combo as active and refreshes the edit menu state straight away.
            m_bComboActive = true;
            mEdit_DropDownOpening(this, null);
        }

        /// <summary>
        /// Review Window Item Focus
        /// </summary>
        /// <param name="sender">Combo</param>
        /// <param name="e">EventArgs</param>
        private void editSelectedItem_Leave(object sender, EventArgs e)
        {
            m_bComboActive = false;
        }

        /// <summary>
        /// [FormClosing]
        /// </summary>
        /// <param name="sender">Form</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void X3IEditWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // OnClosed may set e.Cancel when fewer than three frames are checked. The cleanup
                // below runs only if the close went ahead.
                OnClosed(e);

                exitMainWindow();
                if (!e.Cancel) // Check if the exit has been canceled
                {
                    // Clears the stored form reference only when the window really closes.
                    m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
                    MainWindow mainWindow = MainWindow.GetInstance(null);
                    mainWindow.getPreInputImages(false);
                }
            }
            catch (LanveNorException spe)
            {
                spe.oWindow = (System.Object)this;
                throw spe;
            }
            catch (Exception exception)
            {
                LanveNor.Common.LanveNorException.throwDortanexException(exception, null, (System.Object)this);
            }
        }
        #endregion

        #region OnMessage
        /// <summary>
        /// Message Event - Improved visibility for modeless forms
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnActivated(System.EventArgs e)
        {
            // While any modal form is open, activation is passed to it so it stays in front of
            // this modeless window.
            foreach (Form f in Application.OpenForms)
            {
                if (true == f.Modal)
                {
                    f.Activate();
                    return;
                }
            }
            base.OnActivated(e);
        }

        /// <summary>
        /// Message Event - Catching ARB that occurs outside MainWindow
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {

            case (int)WindowsUtility.WM.ACTIVATE:

                // The low word of wParam is the activation state, and zero means the window is
                // being deactivated.
                int wParam0 = m.WParam.ToInt32() & 0xFFFF;

                // Determines whether the editor is being activated or deactivated.
                if (0 != wParam0)
                {
                    // Active
                    this.setItemToPhotoDialogFromMain();
                }
                break;

            case (int)WindowsUtility.WM.SYSCOMMAND:
                // The low four bits of a system command value are reserved by Windows, so they are
                // masked off before comparing with SC_MAXIMIZE (0xF030).
                int wParam = m.WParam.ToInt32() & 0xFFF0;
                if (0xF030 == wParam)
                {
                    // Maximize
                    this.pictBox.m_bScMaxMin = true;
                }
                break;

            default:
                break;
            }

            // Every message still reaches the base handler, including the ones handled here.
            base.WndProc(ref m);
        }
        #endregion

        #region Form Event

        /// <summary>
        /// [FormClosing] OnClosed
        /// </summary>
        /// <param name="e">FormClosingEventArgs</param>
        private void OnClosed(FormClosingEventArgs e)
        {
            LanveNor.Manager.FileIOManager.ImageFileInfo imgFileInfo;

            // Save changes if there has been a change to the Review window Compose Flag
            if (isChangeCheckState() && m_item.Lock != true)
            {
                // Does it exist in the save dialog display settings file?
                string _ELEMENT_NAME_ = "Warning/ComposeFlagOverWriteAlert";
                string str = PreferenceManager.getSPhotoproXMLFileStringValue(_ELEMENT_NAME_);

                // Display check
                bool hasFile = str.Equals("1") ? true : false;

                // Yes is assumed when the warning preference is off, so changes are saved
                // silently.
                DialogResult result = DialogResult.Yes;

                // Display confirmation message and save
                if (hasFile)
                {
                    MessageBoxDialogWarningSingular dialog = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG");
                    dialog.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                    MainWindow.GetInstance(null).isShowDialog = true;
                    result = dialog.ShowDialog();
                    MainWindow.GetInstance(null).isShowDialog = false;

                    bool NoDisplayWarning = dialog.ctmCheckBoxNoDisplayWarning.Checked; // Get Response Status

                    if (NoDisplayWarning == true) // Will the dialog not be displayed next time?
                    {
                        // Update status - "Do not display"
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/ComposeFlagOverWriteAlert", "0", true);

                        string _ELEMENT_NAME_2 = "Preference/AllWarning";
                        PreferenceManager.setSPhotoproXMLFileValue(_ELEMENT_NAME_2, "0", true);
                    }
                }

                // Here the frame count is checked after the user confirms. Fewer than three
                // checked cancels the close and keeps the window open.
                if (result == DialogResult.Yes)
                {
                    if (getCheckedCount() < 3)
                    {
                        MessageBoxDialogOK dialog2 = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER");
                        MainWindow.GetInstance(null).isShowDialog = true;
                        dialog2.ShowDialog();
                        MainWindow.GetInstance(null).isShowDialog = false;

                        e.Cancel = true;

                        return;
                    }

                    Manager.FileIOManager.EmReturn rslt = Manager.FileIOManager.EmReturn.OK;
                    UInt32 fieldValue = 0;
                    UInt32 TagValue = 0;

                    // Get TAG_HEAD_MARK_BITS value
                    rslt = m_item.imageFileInfoItem.imageFileInfo.getTagValue(Manager.FileIOManager.EmTagID.TAG_HEAD_MARK_BITS, ref fieldValue);

                    // Keeps the low two bits of the stored tag, as in the other write paths, so
                    // only the frame choices above them change.
                    TagValue = fieldValue & 0x3;
                    // Same layout as the other two writers: checked-frame state shifted left by 2,
                    // ORed with the kept low bits. Any change to this layout has to be made in all
                    // three places.
                    UInt32 compFlagValue = (getCheckedState() << 2) | TagValue;
                    Manager.FileIOManager.Ifd UpdateTag = BusinessLogic.SetIfdTagHead((UInt32)Manager.FileIOManager.EmTagID.TAG_HEAD_MARK_BITS, compFlagValue);

                    Manager.FileIOManager.FileIOX3ifileInfo cls_x3ifileInfo = new Manager.FileIOManager.FileIOX3ifileInfo();
                    rslt = cls_x3ifileInfo.writeX3iInfo(m_item.imageFileInfoItem.imageFileInfo, UpdateTag);
                    if (rslt == Manager.FileIOManager.EmReturn.NG)
                    {
                        LanveNorUtility.LogDebug("writeX3iInfo error:TAG_HEAD_MARK_BITS");
                    }

                    // Temporarily save compose flag
                    m_mainProcess.preliminaryDeleteFile(m_item.imageFileInfoItem.imageFileInfo.FileName);
                    // After a confirmed save, the checks are not reverted, because the saved state
                    // is now current.
                    return;
                }
            }

            // Revert to original state
            imgFileInfo = m_item.imageFileInfoItem.imageFileInfo;
            // Reached when the user declines or nothing needed saving. It discards unsaved check
            // changes.
            for (int i = 0; i < imgFileInfo.x3fDataList.Count; i++)
            {
                ctmListView.Items[i].Checked = ctmListView.Items[i].InitialChecked;
            }
        }

        /// <summary>
        /// [KeyDown] Copy on Ctrl+C
        /// </summary>
        /// <param name="sender">Form</param>
        /// <param name="e">KeyEventArgs</param>
        private void X3IEditWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyData == (Keys.C |  Keys.Control))
            {
                OnCopy();
            }
        }
        #endregion

        #region Public Function
        #region Copy Function
        /// <summary>
        /// Copy
        /// </summary>
        private void OnCopy()
        {
            // With nothing selected, nothing is extracted and the clipboard is left unchanged.
            if (ctmListView.SelectedItems.Count == 0)
            {
                return;
            }

            Manager.FileIOManager.EmReturn _rslt = Manager.FileIOManager.EmReturn.OK;
            System.Byte[] _byData = null;

            // One path per selected item, filled in selection order. The list index is also used
            // as the x3fDataList index.
            string[] paths = new string[ctmListView.SelectedItems.Count];

            for (int ii = 0; ii < ctmListView.SelectedItems.Count; ii++)
            {
                var img = m_item.imageFileInfoItem.imageFileInfo;
                // The list row index matches the x3fDataList index. OrgIndex gives the frame's
                // position inside the file.
                var fileInx = ctmListView.SelectedItems[ii].Index;

                // Read from image
                var cls_fileio = new Manager.FileIOManager.FileIOReadWrite();
                _rslt = cls_fileio.openRead(img.FileName);
                if (_rslt != Manager.FileIOManager.EmReturn.OK)
                {
                    LanveNorUtility.Log("read image failed.", false);
                }

                string sExecFileFullPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // The folder names are joined to the LocalApplicationData path by plain
                // concatenation, not Path.Combine.
                string sDortanexDirPath = sExecFileFullPath + System.IO.Path.Combine(Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);
                string sTmpDirPath = sDortanexDirPath + Const.TMP_DIRECTORY + Path.DirectorySeparatorChar;
                // \\TMP\fileName_123.X3F
                string fileName = sTmpDirPath + System.IO.Path.GetFileNameWithoutExtension(img.FileName) + "_" + (fileInx + 1).ToString() + ".X3F";

                // A 4-byte IntPtr means a 32-bit process. That path writes the frame straight to
                // the file, while the 64-bit path reads it into memory first and then writes it.
                if (IntPtr.Size == 4)
                {
                    // 32bit Only
                    var cls_FileIOX3ifileInfo = new Manager.FileIOManager.FileIOX3ifileInfo();
                    _rslt = cls_FileIOX3ifileInfo.extractX3FData32(cls_fileio, img, img.x3fDataList[fileInx].OrgIndex, fileName);
                }
                else
                {
                    // 64bit Only
                    var cls_FileIOX3ifileInfo = new Manager.FileIOManager.FileIOX3ifileInfo();
                    _rslt = cls_FileIOX3ifileInfo.extractX3FData(cls_fileio, img, img.x3fDataList[fileInx].OrgIndex, ref _byData);
                    if (_rslt != Manager.FileIOManager.EmReturn.OK)
                    {
                        LanveNorUtility.Log("read image failed.", false);
                    }

                    Manager.FileIOManager.FileIOReadWrite fileIORW64 = new Manager.FileIOManager.FileIOReadWrite();
                    _rslt = cls_fileio.openWrite(fileName);
                    if (_rslt != Manager.FileIOManager.EmReturn.OK)
                    {
                        LanveNorUtility.Log("read image failed.", false);
                    }
                    _rslt = cls_fileio.writeBytes(_byData);
                    if (_rslt != Manager.FileIOManager.EmReturn.OK)
                    {
                        LanveNorUtility.Log("read image failed.", false);
                    }
                    cls_fileio.close();
                }

                paths[ii] = fileName;
            }

            // FileDrop data lets the frames be pasted as files rather than as image data.
            DataObject obj = new DataObject(DataFormats.FileDrop, paths);

            // Under the Windows shell's "Preferred DropEffect" format, a little-endian DWORD of 1
            // means copy. Pasting in Explorer copies the temporary files instead of moving them.
            byte[] moveEffect = new byte[] { 1, 0, 0, 0 };
            MemoryStream dropEffect = new MemoryStream(moveEffect);

            obj.SetData("Preferred DropEffect", dropEffect);
            // Clears earlier clipboard contents so only this file list is offered.
            Clipboard.Clear();
            // Passing true keeps the file list on the clipboard after this process exits.
            Clipboard.SetDataObject(obj, true);
        }
        #endregion

        #region Contextmenustrip Function
        /// <summary>
        /// ContextMenuStripOpening ListView
        /// </summary>
        /// <param name="bMode">bool</param>
        private void contextMenuStripOpeningListView(bool bMode)
        {
            int bFocus = 0;
            bool bRockficaion = MainWindow.GetReviewLoupeLock(ref bFocus);

            // Open Review Window
            mThumbContextDispNew.Enabled = FuncMenuEnable.IsX3IFileOpenNew_SEPARATE(this.ctmListView, bRockficaion, bFocus);

            // Save Data
            mThumbContextSaveImage.Enabled = FuncMenuEnable.IsX3IFileSave(ctmListView, bRockficaion);

            // Save Compose Flag
            mThumbContextSaveComposeFlag.Enabled = !m_item.Lock && isChangeCheckState();

            // Photo Info
            mThumbContextInfo.Enabled = FuncMenuEnable.IsMainFilePhotoInfo(ctmListView, bRockficaion);

            // Check All
            mThumbContextCheckAll.Enabled = FuncMenuEnable.IsX3IFileFlagOn(ctmListView, bRockficaion);

            // RotateCw
            mThumbContextRotateCw.Enabled = !m_item.Lock && FuncMenuEnable.IsX3IEditRotateR(ctmListView, bRockficaion);

            // RotateCcw
            mThumbContextRotateCcw.Enabled = !m_item.Lock && FuncMenuEnable.IsX3IEditRotateL(ctmListView, bRockficaion);

            // Copy
            mThumbContextCopy.Enabled = FuncMenuEnable.IsX3ICopy(ctmListView, bRockficaion);

            // A disabled combo with no selection is set to the first step so it shows a valid
            // value.
            if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex == -1 && m_MultiCtrlRight.ctmCmbZoom.Enabled == false)
            {
                m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
            }

            // 400%
            mPictBoxZoom400.Enabled = FuncMenuEnable.IsX3IContextReviewFitIn_SEPARATE(m_item, bRockficaion, m_fDisplayMagnificationStepMw[7]);

            // 200%
            mPictBoxZoom200.Enabled = FuncMenuEnable.IsX3IContextReview200_SEPARATE(m_item, bRockficaion, m_fDisplayMagnificationStepMw[5]);

            // Fit
            mPictBoxZoomFit.Enabled = FuncMenuEnable.IsX3IContextReview400_SEPARATE(m_item, bRockficaion, m_fDisplayMagnificationStepMw[0]);

            // Actual Scale
            mPictBoxZoomSameSize.Enabled = FuncMenuEnable.IsX3IContextReviewSameSize_SEPARATE(m_item, bRockficaion, m_fDisplayMagnificationStepMw[4]);

            contextMenuStripListView.Refresh();
        }
        #endregion

        #region Menu Event (Display)
        /// <summary>
        /// [MenuStrip Event] Menu Display Dropdown Opening
        /// </summary>
        /// <param name="sender">ToolStripDropDownItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mDisplay_DropDownOpening(object sender, EventArgs e)
        {
            int bFocus = 0;
            bool bRockficaion = MainWindow.GetReviewLoupeLock(ref bFocus);

            // Exposure Setting On/Off
            mBrightness.Enabled = (FuncMenuEnable.IsX3IBrightness(this.ctmListView, bRockficaion));

            // Thumbnail size change
            bool isSizeEdit = FuncMenuEnable.IsMainViewThumbnailSize(ctmListView, bRockficaion);

            // Minimum Thumbmail
            mThumbMinimum.Enabled = isSizeEdit;
            mThumbSmall.Enabled = isSizeEdit;
            mThumbMiddle.Enabled = isSizeEdit;
            mThumbLarge.Enabled = isSizeEdit;

            // Thumbnail or List Setting
            isSizeEdit = FuncMenuEnable.IsMainViewThumbnailMode(ctmListView, bRockficaion);

            // List
            mList.Enabled = isSizeEdit;
        }

        /// <summary>
        /// [MenuStrip Event] Exposure Setting/Unset
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mBrightness_Click(object sender, EventArgs e)
        {
            // Invert Brightness Status
            if (btnBrightness.bSwitchStatus == true)
            {
                Exposure = false;
                btnBrightness.bSwitchStatus = false;
            }
            else
            {
                Exposure = true;
                btnBrightness.bSwitchStatus = true;
            }

            // Refresh button background picture
            btnBrightness.Refresh();

            ReloadQuickCheckImage();
        }

        /// <summary>
        /// [MenuStrip Event] Thumbnail size change
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mThumbMinimum_Click(object sender, EventArgs e)
        {
            // Slider value for the smallest thumbnail. When already at this value in thumbnail
            // mode, nothing changes.
            int iValue = 5;

            // If the current value is the same as the change value
            if (m_ThumbSlider.ctmSlider.Value == iValue && btnBtmList.bSwitchStatus == false)
            {
                // Exit Process
                return;
            }

            // Change Thumbnail Size
            viewThumb(iValue);
        }

        /// <summary>
        /// [MenuStrip Event] Thumbnail Size Change
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mThumbSmall_Click(object sender, EventArgs e)
        {
            // Slider value for small thumbnails.
            int iValue = 9;

            // If the current value is the same as the change value
            if (m_ThumbSlider.ctmSlider.Value == iValue && btnBtmList.bSwitchStatus == false)
            {
                // Exit Process
                return;
            }

            // Change Thumbnail Size
            viewThumb(iValue);
        }

        /// <summary>
        /// [MenuStrip Event] Thumbnail Size Change
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mThumbMiddle_Click(object sender, EventArgs e)
        {
            // Slider value for medium thumbnails.
            int iValue = 13;

            // If the current value is the same as the change value
            if (m_ThumbSlider.ctmSlider.Value == iValue && btnBtmList.bSwitchStatus == false)
            {
                // Exit Process
                return;
            }

            // Change Thumbnail Size
            viewThumb(iValue);
        }

        /// <summary>
        /// [MenuStrip Event] Thumbnail Size Change
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mThumbLarge_Click(object sender, EventArgs e)
        {
            int iValue = imThumbLarge_ClickValue;

            // If the current value is the same as the change value
            if (m_ThumbSlider.ctmSlider.Value == iValue && btnBtmList.bSwitchStatus == false)
            {
                // Exit Process
                return;
            }

            // Change Thumbnail Size
            viewThumb(iValue);
        }

        /// <summary>
        /// [MenuStrip Event] Thumbnail display mode change
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mList_Click(object sender, EventArgs e)
        {
            viewInformationThumb(6);
        }
        #endregion

        #region Menu Event (Adjustment)
        /// <summary>
        /// [MenuStrip Event] Menu Image DropDown Opening
        /// </summary>
        /// <param name="sender">ToolStripDropDownItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mEdit_DropDownOpening(object sender, EventArgs e)
        {
            int bFocus = 0;
            bool bRockficaion = MainWindow.GetReviewLoupeLock(ref bFocus);

            // Check All
            mCheckAll.Enabled = (FuncMenuEnable.IsX3IFileFlagOn(ctmListView, bRockficaion));

            // Rotate Right
            mRotateExec_R.Enabled = !m_item.Lock && (FuncMenuEnable.IsX3IEditRotateR(ctmListView, bRockficaion));

            // Rotate Left
            mRotateExec_L.Enabled = !m_item.Lock && (FuncMenuEnable.IsX3IEditRotateL(ctmListView, bRockficaion));

            // Copy
            mCopy.Enabled = FuncMenuEnable.IsX3ICopy(ctmListView, bRockficaion);
        }

        /// <summary>
        /// [MenuStrip Event] Check All
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mCheckAll_Click(object sender, EventArgs e)
        {
            // Sets every row's check. Compose values are updated only if the checkbox handler
            // fires.
            for (int i = 0; i < ctmListView.Items.Count(); i++)
            {
                ctmListView.Items[i].Checked = true;
            }

            ctmListView.Refresh();
        }

        /// <summary>
        /// [MenuStrip Event] Rotate CW
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mRotateExec_R_Click(object sender, EventArgs e)
        {
            rightRotateFileFunc();
        }

        /// <summary>
        /// [MenuStrip Event] Rotate CCW
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mRotateExec_L_Click(object sender, EventArgs e)
        {
            leftRotateFileFunc();
        }

        /// <summary>
        /// [MenuStrip Event] Copy
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mCopy_Click(object sender, EventArgs e)
        {
            OnCopy();
        }
        #endregion

        #region Menu Event (File)
        /// <summary>
        /// [MenuStrip Event] Menu File DropDown Opening
        /// </summary>
        /// <param name="sender">ToolStripDropDownItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mFile_DropDownOpening(object sender, EventArgs e)
        {
            int bFocus = 0;
            bool bRockficaion = MainWindow.GetReviewLoupeLock(ref bFocus);

            // Open Review Window
            mReviewWindow.Enabled = FuncMenuEnable.IsX3IFileOpenNew_SEPARATE(this.ctmListView, bRockficaion, bFocus);

            // Save Data
            mSaveData.Enabled = FuncMenuEnable.IsX3IFileSave(ctmListView, bRockficaion);

            // Save Compose Flag
            mSaveComposeFlag.Enabled = !m_item.Lock && isChangeCheckState();

            // Photo Info
            mInfo.Enabled = FuncMenuEnable.IsMainFilePhotoInfo(ctmListView, bRockficaion);

            // Printer Setting
            mPrinterSetting.Enabled = FuncMenuEnable.IsMainFilePrinterSetting(ctmListView, bRockficaion);

            // Print
            mPrint.Enabled = FuncMenuEnable.IsMainFilePrint(ctmListView, bRockficaion);

            // Terminate
            mClose.Enabled = FuncMenuEnable.IsMainFileTerminate(ctmListView, bRockficaion);

            // Exit
            mExit.Enabled = FuncMenuEnable.IsMainFileTerminate(ctmListView, bRockficaion);
        }

        /// <summary>
        /// [MenuStrip Event] Image Preview (X3I Editor)
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mReviewWindow_Click(object sender, EventArgs e)
        {
            btnReview_Click(sender, e);
        }

        /// <summary>
        /// [MenuStrip Event] Data Save (Save Image)
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mSaveData_Click(object sender, EventArgs e)
        {
            // Saving image data requires at least three checked frames, as for printing and
            // review.
            if (getCheckedCount() < 3)
            {
                MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER");
                dialog.ShowDialog();
                return;
            }
            // If the preview window already exists, confirm closing
            if (!showCloseReviewWindowMsgDialog())
            {
                return;
            }
            else
            {
                if (showSaveImageDialog())
                {
                    // The main list is refreshed only when the save dialog reports a save.
                    m_MainWindow.updateListView();
                }
            }
        }

        /// <summary>
        /// [MenuStrip Event] Save Image Info (Re-write Compose Flag)
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mSaveComposeFlag_Click(object sender, EventArgs e)
        {
            saveComposeFlag();
        }

        /// <summary>
        /// Image Information
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mInfo_Click(object sender, EventArgs e)
        {
            btnInfo_Click(sender, e);
        }

        /// <summary>
        /// [MenuStrip Event] Printer Setting
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mPrinterSetting_Click(object sender, EventArgs e)
        {
            showPrinterSettig();
        }

        /// <summary>
        /// [MenuStrip Event] Print
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        public void mPrint_Click(object sender, EventArgs e)
        {
            btnPrt_Click(this, null);
        }

        /// <summary>
        /// [MenuStrip Event] Terminate (Close Window)
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mClose_Click(object sender, EventArgs e)
        {
            // OnClosed runs here and again from FormClosing during Close().
            OnClosed(e);
            Close();
        }

        /// <summary>
        /// [MenuStrip Event] Exit BRIREREL
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mExit_Click(object sender, EventArgs e)
        {
            ApplicationExit(e);
        }

        /// <summary>
        /// Exit 
        /// </summary>
        public new void ApplicationExit(System.EventArgs e)
        {
            try
            {
                // OnClosed runs here and then again from FormClosing triggered by Close(). The
                // application exit follows afterwards.
                OnClosed(e);
                Close();
                m_MainWindow.ApplicationExit();
            }
            catch (LanveNorException spe)
            {
                spe.oWindow = (System.Object)this;
                throw spe;
            }
            catch (Exception exception)
            {
                LanveNor.Common.LanveNorException.throwDortanexException(exception, null, (System.Object)this);
            }
        }
        #endregion

        /// <summary>
        /// Save Compose Flag
        /// </summary>
        private void saveComposeFlag()
        {
            // Save changes if the item is not locked
            if (m_item.Lock != true)
            {
                if (getCheckedCount() < 3)
                {
                    MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER");
                    dialog.ShowDialog();
                    return;
                }

                DialogResult result = DialogResult.Yes;
                MessageBoxDialogWarningSingular dialog2 = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARN_X3I_COMP_FLAG");
                dialog2.lblDialogMessageLocation = new Point(0, 43);
                dialog2.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                // Here the warning is always shown, so the "do not display" option is hidden.
                dialog2.ctmCheckBoxNoDisplayWarning.Enabled = false;
                dialog2.ctmCheckBoxNoDisplayWarning.Visible = false;

                MainWindow.GetInstance(null).isShowDialog = true;
                result = dialog2.ShowDialog();
                MainWindow.GetInstance(null).isShowDialog = false;
                if (result == DialogResult.Yes)
                {
                    Manager.FileIOManager.EmReturn rslt = Manager.FileIOManager.EmReturn.OK;
                    UInt32 fieldValue = 0;
                    UInt32 TagValue = 0;

                    // Get TAG_HEAD_MARK_BITS value
                    rslt = m_item.imageFileInfoItem.imageFileInfo.getTagValue(Manager.FileIOManager.EmTagID.TAG_HEAD_MARK_BITS, ref fieldValue);
                    if (rslt == Manager.FileIOManager.EmReturn.NG)
                    {
                        LanveNorUtility.LogDebug("getTagValue error:TAG_HEAD_MARK_BITS");
                        return;
                    }

                    // Unlike the closing and review paths, a failed tag read here stops the save
                    // before anything is written.
                    TagValue = fieldValue & 0x3;
                    // The checked-frame state is placed from bit 2 up and the two original low
                    // bits are kept, e.g. state 0b11 and low bits 0x1 give 0xD.
                    UInt32 compFlagValue = (getCheckedState() << 2) | TagValue;
                    Manager.FileIOManager.Ifd UpdateTag = BusinessLogic.SetIfdTagHead((UInt32)Manager.FileIOManager.EmTagID.TAG_HEAD_MARK_BITS, compFlagValue);

                    Manager.FileIOManager.FileIOX3ifileInfo cls_x3ifileInfo = new Manager.FileIOManager.FileIOX3ifileInfo();
                    rslt = cls_x3ifileInfo.writeX3iInfo(m_item.imageFileInfoItem.imageFileInfo, UpdateTag);
                    if (rslt == Manager.FileIOManager.EmReturn.NG)
                    {
                        LanveNorUtility.LogDebug("writeX3iInfo error:TAG_HEAD_MARK_BITS");
                        return;
                    }

                    // Save compose flag
                    for (int i = 0; i < ctmListView.Items.Count(); i++)
                    {
                        // After a successful write, the current checks become the baseline that
                        // the revert loops on close and review restore to.
                        ctmListView.Items[i].InitialChecked = ctmListView.Items[i].Checked;
                    }

                    // Temporarily save compose flag
                    m_mainProcess.preliminaryDeleteFile(m_item.imageFileInfoItem.imageFileInfo.FileName);
                }
            }
        }

        /// <summary>
        /// [MenuStrip Event] Help Open
        /// </summary>
        /// <param name="sender">ToolStripDropDownItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mHelp_DropDownOpening(object sender, EventArgs e)
        {
            int bFocus = 0;
            bool bRockficaion = MainWindow.GetReviewLoupeLock(ref bFocus);

            // Open Help Menu
            mHelpBRIREREL.Enabled = FuncMenuEnable.IsMainHelpLanveNor(ctmListView, bRockficaion);

            // Open About LanveNor Menu
            mAboutBRIREREL.Enabled = FuncMenuEnable.IsMainHelpAboutBRIREREL(ctmListView, bRockficaion);

            // Open SiGMAWWNet(DP)
            mSWN.Enabled = FuncMenuEnable.IsMainHelpDortanexWWNet(ctmListView, bRockficaion);
        }
        /// <summary>
        /// [MenuStrip Event] Help Open
        /// </summary>
        /// <param name="sender">ToolStripMenuItem</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mHelpBRIREREL_Click(object sender, EventArgs e)
        {
            this.showHelpFile();
        }
        #endregion
    }
}
