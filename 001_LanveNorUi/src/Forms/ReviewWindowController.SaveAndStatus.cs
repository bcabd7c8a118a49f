/*
 * Saves the reviewed image and keeps the review window's toolbar, status icons and menus in step
 * with the current item and adjustment state. Saving runs two modal sessions in turn: a save
 * dialog that collects folder, name, extension and IFD tags, then a progress dialog whose Finish
 * event ends its modal loop through a static handler. Most other methods read or write shared
 * window state (m_item, m_AdjustParam, m_bFullResMode, m_eRevWindowSts, frmToolStripTop and
 * pictureBoxController). Changes to the item's Mono flag flow through item_valueChanged into a
 * colour-mode parameter change and a redraw of the icons and toolbar. Aspect-ratio, scroll and
 * size helpers turn crop, rotation and magnification into picture-box pixel sizes and scroll
 * offsets.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Preference;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Review window controller
    /// </summary>
    public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
    {
        /// <summary>
        /// Result of a save dialog when it was confirmed.
        /// </summary>
        private const int SaveResultOk = 0;

        /// <summary>
        /// Result of a save dialog when the file name is invalid.
        /// </summary>
        private const int SaveResultInvalidName = 2;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="appDelegate">App delegate.</param>
        /// <param name="item">Item.</param>
        /// <param name="filterMode">Filter mode.</param>
        /// <param name="selectedName">Selected name.</param>
        /// <param name="eSection">E section.</param>
        /// <param name="adjustParam">Adjust parameter.</param>
        public void SaveDocumentFunc(AppDelegate appDelegate, CtmListViewItem item, EmFilterMode filterMode, string selectedName, E_SPPA_SELECT_GROUP eSection = E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_01, ClassAdjustmentParameters adjustParam = null)
        {
            // The file watch stays paused for the whole save, and the finally block clears it
            // again, so it is restored even when a dialog is cancelled or something throws.
            appDelegate.PauseFileWatch = true;
            // Both controllers are declared outside the try so the finally block can dispose
            // whichever of them was actually created.
            ProgressStatusDialogSaveImageController progresswindow = null;
            SaveImageDialogReviewController saveImageFinderController = null;
            try
            {
                // The save dialog is built from the image info of the window's current item.
                saveImageFinderController = new SaveImageDialogReviewController(m_item.imageFileInfoItem.imageFileInfo, filterMode, selectedName);
                NSWindow dialogWindow1 = saveImageFinderController.Window;
                // The section is set on the dialog before its modal session starts, so the dialog
                // has it for the whole session.
                saveImageFinderController.eSppaSection = eSection;
                // RunModalForWindow blocks until the dialog ends the modal session, and its
                // response code decides whether the save goes ahead.
                int res = (int)NSApplication.SharedApplication.RunModalForWindow(dialogWindow1);
                if (res == SaveResultOk)
                {
                    // The progress dialog takes a list of items, so the single current item is
                    // wrapped in a one-element list.
                    List<CtmListViewItem> arrayFiles = new List<CtmListViewItem>();
                    arrayFiles.Add(m_item);
                    Ifd ifdSetting = new Ifd();
                    // Fills ifdSetting with the tag settings chosen in the dialog.
                    saveImageFinderController.GetIfdSetting(ref ifdSetting);
                    // When the X3f option is checked, one extra SHORT entry carrying
                    // IFD_TIFF_BLACK_IS_ZERO under tag 0x10000004u is appended after the dialog's
                    // own entries.
                    if (saveImageFinderController.X3fChecked)
                    {
                        IfdEntry e = new IfdEntry();
                        e.Value.Add((ushort)IFD_TIFF_FIXED_VALS.IFD_TIFF_BLACK_IS_ZERO);
                        e.fieldType = EmFieldType.SHORT;
                        e.tagId = 0x10000004u;
                        ifdSetting.addEntry(e);
                    }
                    // The progress dialog gets the chosen folder, name, extension, IFD entries,
                    // filter mode and section, plus the result of adjustParam.clone().
                    progresswindow = new ProgressStatusDialogSaveImageController(arrayFiles, saveImageFinderController.Folder, saveImageFinderController.FileNameWithoutExtension,
                                                saveImageFinderController.Extension, ifdSetting, filterMode, saveImageFinderController.X3fChecked, "", "", saveImageFinderController.eSppaSection, adjustParam.clone());

                    NSWindow dialogWindow2 = progresswindow.Window;
                    // The handler is attached before the progress modal session starts so that a
                    // Finish event raised during the session can end it. It is detached again
                    // further down.
                    progresswindow.Finish += HandleFinishProgressDialog;
                    // res is reused here, so from this point on only the progress dialog's
                    // response decides which branch runs.
                    res = (int)NSApplication.SharedApplication.RunModalForWindow(dialogWindow2);
                    if (res == SaveResultOk)
                    {
                        // The chosen folder is stored under SaveDlg/LastDirPath only after a
                        // successful save.
                        PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath", saveImageFinderController.Folder, true);

                        // During a save that is part of closing the window, the same-file reload
                        // is skipped.
                        if (false == m_bSavingInCloseOperation)
                        {
                            // Only for the other-TIFF and other-JPEG file types the target path is
                            // rebuilt as Folder + "/" + name + extension. For example "/pics" +
                            // "/" + "img" + ".jpg" gives "/pics/img.jpg".
                            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.F_FILE_TYPE_OTHER_TIFF_FILE ||
                                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.F_FILE_TYPE_OTHER_JPEG_FILE)
                            {
                                // if File overwrite, Recalculate Review Window
                                string savePath = saveImageFinderController.Folder + "/" + saveImageFinderController.FileNameWithoutExtension + saveImageFinderController.Extension;
                                // This is an exact string comparison. When the save overwrote the
                                // file being reviewed, the window reloads that file.
                                if (m_item.FileName == savePath)
                                {
                                    appDelegate.ReloadReviewWindowSameFile(m_item.FileName, Common.BusinessLogic.emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF);
                                }
                            }
                        }
                        // After an X3f save the review tools are enabled again and the item info
                        // is refreshed in this window and in the others.
                        if (saveImageFinderController.X3fChecked)
                        {
                            updateRvToolsEnable(true);	//LanveNor4.5 20130719
                            UpdateAllReviewItemInfo();	//LanveNor4.5 20130719
                        }
                    }
                    else if (res == SaveResultInvalidName)
                    {
                        // 'The file name contains characters that cannot be used.'
                        string[] items = { "E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_INVALIDNAME", "E_STR_MSGDLG_OK" };
                        // Slots stay as empty strings when the lookup for a key returns null, so
                        // the alert still shows, but with blank text.
                        string[] message = { "", "", "", "" };
                        // Each resource key is mapped by index to its text: index 0 becomes the
                        // title, index 1 the message and index 2 the button caption.
                        for (int i = 0; i < items.GetLength(0); i++)
                        {
                            StringTxtData ctrl = Utility.GetStringTxt4Control(items[i]);
                            if (ctrl != null)
                            {
                                message[i] = ctrl.Text;
                            }
                        }
                        NSAlert alert = new NSAlert
                        {
                            MessageText = message[0],	//MsgDlg_Title
                            InformativeText = message[1]	//RenameDlg_InvalidName
                        };
                        alert.AddButton(message[2]);	//MsgDlg_OK
                        // Blocks until the user dismisses the alert.
                        alert.RunModal();
                    }
                    // The handler is detached on the normal path only. If an exception is thrown,
                    // the finally block still disposes the dialog.
                    progresswindow.Finish -= HandleFinishProgressDialog;
                    arrayFiles.Clear();
                    arrayFiles = null;
                }
            }
            finally
            {
                // The finally block runs on every path, including cancel of the first dialog and
                // any exception.
                appDelegate.PauseFileWatch = false;
                // progresswindow is still null when the save dialog was cancelled or the progress
                // dialog was never created, so it is disposed only if it exists.
                if (progresswindow != null)
                {
                    progresswindow.Dispose();
                    progresswindow = null;
                }
                // The save dialog controller is disposed after the progress dialog, once its
                // folder and name values are no longer read.
                if (saveImageFinderController != null)
                {
                    saveImageFinderController.Dispose();
                    saveImageFinderController = null;
                }
            }
        }

        /// <summary>
        /// Handles the finish progress dialog.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        static private void HandleFinishProgressDialog(object sender, EventArgs e)
        {
            LanveNorUtility.LogDebug("+++Finish Start");
            // Ends whatever modal session is running, so RunModalForWindow for the progress window
            // returns. The method is static and touches no window state.
            NSApplication.SharedApplication.AbortModal();
            LanveNorUtility.LogDebug("+++Finish End");
        }

        /// <summary>
        /// Reviews the is x3f exist.
        /// </summary>
        /// <returns><c>true</c>, if is x3f exist was reviewed, <c>false</c> otherwise.</returns>
        public bool ReviewIsX3fExist()
        {
            // The result is true when the current item passes either the X3F check or the X3I
            // check, and false otherwise.
            if (Common.BusinessLogic.isX3F(m_item))
            {
                return true;
            }
            if (Common.BusinessLogic.isX3I(m_item))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inits the full res status.
        /// </summary>
        private void initFullResStatus()
        {
            // With the full-resolution preference on, the mode follows the capability. The special
            // full-resolution UI turns the mode on and disables zoom and loupe, otherwise the mode
            // is off and zoom and loupe are enabled. The full-resolution button is disabled in
            // both cases.
            if (CommonPreference.bFullResolutionMode)
            {
                if (m_capability.IsSpecialUiFullRes())
                {
                    m_bFullResMode = true;
                    setStatusZoomCtl(false);
                    setStatusLoupeCtl(false);
                }
                else
                {
                    m_bFullResMode = false;
                    setStatusZoomCtl(true);
                    setStatusLoupeCtl(true);
                }
                // While the preference forces the mode, the user cannot toggle full resolution
                // from the toolbar.
                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = false;
            }
            else
            {
                // With the preference off the mode always starts off. The capability still decides
                // whether zoom and loupe controls are usable, and the full-resolution button
                // follows ValidateToolbarItem.
                m_bFullResMode = false;
                if (m_capability.IsSpecialUiFullRes())
                {
                    setStatusZoomCtl(false);
                    setStatusLoupeCtl(false);
                }
                else
                {
                    setStatusZoomCtl(true);
                    setStatusLoupeCtl(true);
                }
                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = this.ValidateToolbarItem(CtmToolStrip.ECommands.BUTTONID_FULLRES);
				// Only this branch forces a redraw of the window after the button state changes.
				Window.DisplayIfNeeded();
            }
            // RAWDATA48 files override both branches above: the mode is always on and zoom and
            // loupe are always disabled.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.F_FILE_TYPE_RAWDATA48_FILE)
            {
                m_bFullResMode = true;
                setStatusZoomCtl(false);
                setStatusLoupeCtl(false);
            }
        }
        /// <summary>
        /// Sets the status zoom cTL.
        /// </summary>
        /// <param name="bAllStatus">If set to <c>true</c> b all status.</param>
        private void setStatusZoomCtl(bool bAllStatus)
        {
            // The fit-in button and its text stepper are switched on or off together.
            frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FITIN).Enabled = bAllStatus;
            frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).Enabled = bAllStatus;
        }
        /// <summary>
        /// Sets the status loupe cTL.
        /// </summary>
        /// <param name="bAllStatus">If set to <c>true</c> b all status.</param>
        private void setStatusLoupeCtl(bool bAllStatus)
        {
            NSButton btn = frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE);
            btn.Enabled = bAllStatus;
            // The loupe stepper is enabled only when the loupe button is enabled and currently
            // toggled On. For example, with bAllStatus true but the button Off, the stepper stays
            // disabled.
            frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = bAllStatus && (btn.State == NSCellStateValue.On);
        }
        /// <summary>
        /// Updates the full res status.
        /// </summary>
        public void UpdateFullResStatus()
        {
            // Does nothing until the window has finished displaying.
            if (m_eRevWindowSts == E_RevWindowStatus.DISP_COMP)
            {
                // While the loupe is locked the method returns early, and no control is changed,
                // the full-resolution button included.
                if (IsLoupeLocking)
                {
                    return;
                }
                // In full-resolution mode all fit-in and loupe controls are first enabled. The
                // loupe stepper is then turned off again when the loupe mode is off.
                if (m_bFullResMode)
                {
                    frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FITIN).Enabled = true;
                    frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = true;
                    frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).Enabled = true;
                    frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE).Enabled = true;
                    if (ELoupeMode.E_LOUPE_MODE_OFF == pictureBoxController.LoupeMode)
                    {
                        frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = false;
                    }
                }
                else
                {
                    // This reads the full-resolution button state as it was before it is
                    // revalidated below. When that button is usable, fit-in and the loupe button
                    // are disabled until full resolution is turned on. The loupe stepper is not
                    // touched here.
                    if (frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled)
                    {
                        frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FITIN).Enabled = false;
                        frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).Enabled = false;
                        frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE).Enabled = false;
                    }
                }
                // The full-resolution button is revalidated last, after the other controls have
                // been set.
                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = this.ValidateToolbarItem(CtmToolStrip.ECommands.BUTTONID_FULLRES);
            }
        }
        /// <summary>
        /// Updates the view b.
        /// </summary>
        private void updateViewBW()
        {
            if (m_item.Mono)
            {
                // The icon image follows the item's Mono flag, with one image for each state.
                icoBW.Image = m_imgBW;
            }
            else
            {
                icoBW.Image = m_imgNonBW;
            }
	        // Marks the icon's superview frame for redisplay so the new image is drawn.
	        icoBW.Superview.SetNeedsDisplayInRect(icoBW.Superview.Frame);
        }
        /// <summary>
        /// Updates the view mark.
        /// </summary>
        private void updateViewMark()
        {
            if (m_item.Mark)
            {
                // The icon image follows the item's Mark flag.
                icoMark.Image = m_imgMark;
            }
            else
            {
                icoMark.Image = m_imgNonMark;
            }
        }
        /// <summary>
        /// Updates the view lock.
        /// </summary>
        private void updateViewLock()
        {
            if (m_item.Lock)
            {
                // The icon image follows the item's Lock flag.
                icoLock.Image = m_imgLock;
            }
            else
            {
                icoLock.Image = m_imgNonLock;
            }
        }
        /// <summary>
        /// Updates the status icons and the toolbar.
        /// </summary>
        public void UpdateDisplayChanged()
        {
            // All three icons are refreshed from the item first, then the toolbar re-evaluates its
            // enabled states against this window.
            updateViewBW();
            updateViewMark();
            updateViewLock();

            frmToolStripTop.UpdateEnabled(this);
        }
        /// <summary>
        /// Item_value changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void item_valueChanged(object sender, System.EventArgs e)
        {
            // A pending colour or mono change is applied first, so the icons and toolbar below
            // reflect it. The return value is not used.
            IsChangeProcessMode();
            UpdateDisplayChanged();
        }

        /// <summary>
        /// Determines whether this instance is change process mode.
        /// </summary>
        /// <returns><c>true</c> if this instance is change process mode; otherwise, <c>false</c>.</returns>
        public bool IsChangeProcessMode()
        {
            // This relies on the enum ordering: only states at or past WAIT_REQUEST take part.
            if (m_eRevWindowSts >= E_RevWindowStatus.WAIT_REQUEST)
            {
                // Acts only when the adjustment parameters and the item's Mono flag disagree, for
                // example a colour process mode while the item is marked Mono.
                if (((m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) && (m_item.Mono == true)) ||
                    ((m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO) && (m_item.Mono == false)))
                {
                    // Only the last active review window applies the change.
                    if (this == LastActive)
                    {
                        // Limited to the MN_2010 and RAWDATA48 file types. For other types the
                        // method returns false, even when the modes disagree.
                        if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.F_FILE_TYPE_MN_2010_FILE ||
                            m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.F_FILE_TYPE_RAWDATA48_FILE)
                        {
                            // The item's Mono flag wins: it is sent as a colour-mode parameter
                            // change. For example, Mono true sends E_PROCESS_MODE_MONO, and the
                            // method returns true.
                            AdjustChangeParam param = new AdjustChangeParam();
                            if (m_item.Mono)
                            {
                                param.usValue = (ushort)EProcessMode.E_PROCESS_MODE_MONO;
                            }
                            else
                            {
                                param.usValue = (ushort)EProcessMode.E_PROCESS_MODE_COLOR;
                            }
                            AdjustPaletteParamChanged(EAdjustmentParameters.E_SPPA_PARAM_COLOR_MODE, param);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Validates the menu item.
        /// </summary>
        /// <returns><c>true</c>, if menu item was validated, <c>false</c> otherwise.</returns>
        /// <param name="item">Item.</param>
        [Export("validateMenuItem:")]
        public bool ValidateMenuItem(NSObject item)
        {
            // The application delegate is expected to be AppDelegate. The enable state and title
            // update both go through it.
            AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;

            var menu = item as NSMenuItem;
            System.Console.WriteLine("Revi.ValidateMenuItem() --- in [" + menu.Title + "]");
            bool bEnable = true;
            // The app-wide check runs first. When it disables the item, none of the per-action
            // rules below are consulted.
            if (appDelegate.DisableItemIfNeeded(ref menu) == false)
            {
                bEnable = false;
            }
            else
            {
                // The loupe lock state is read once here and passed to every per-action rule.
                bool IsLocking = pictureBoxController.LoupeLockActive;

                // The action selector picks the rule. Each rule receives the current item and the
                // lock state, and many also receive whether the image is a duplicate.
                if (menu.Action == new Selector("reviewNewDocument:"))
                {
                    bEnable = FuncMenuEnable.IsReviewFileOpenNew_SEPARATE(m_item, IsLocking, appDelegate.ReviewWindowCount);
                }
                else if (menu.Action == new Selector("reviewSaveDocument:"))
                {
                    bEnable = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, IsLocking);
                }
                else if (menu.Action == new Selector("reviewShowInfoPanel:"))
                {
                    bEnable = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                    bEnable = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                }
                else if (menu.Action == new Selector("import:") ||
                    menu.Action == new Selector("export:"))
                {
                    bEnable = FuncMenuEnable.IsReviewFileImportExport_SEPARATE(m_item, IsLocking);
                }
                else if (menu.Action == new Selector("printReview:"))
                {
                    bEnable = FuncMenuEnable.IsReviewFilePrint_SEPARATE(m_item, IsLocking);
                }
                else if (menu.Action == new Selector("close:"))
                {
                    bEnable = FuncMenuEnable.IsReviewFileClose_SEPARATE(m_item, IsLocking);
                }
                //CM_140700_No.5 2015029 start
                else if ((menu.Action == new Selector("undo:")))
                {
                    // Undo and redo are asked of the delegate's active review window, not of this
                    // controller.
                    bEnable = appDelegate.GetActiveReveiwWindow().isUndo();
                }
                else if ((menu.Action == new Selector("redo:")))
                {
                    bEnable = appDelegate.GetActiveReveiwWindow().isRedo();
                }
                else if (menu.Action == new Selector("reviewRotateR:") | (menu.Action == new Selector("reviewRotateL:")))
                {
                    bEnable = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                }
                else if (menu.Action == new Selector("reviewmark:"))
                {
                    bEnable = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                }
                else if (menu.Action == new Selector("reviewDelete:"))
                {
                    bEnable = FuncMenuEnable.IsReviewEditDelete_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                }
                else if (menu.Action == new Selector("reviewLockFiles:"))
                {
                    bEnable = FuncMenuEnable.IsReviewEditLock_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                }
                else if (menu.Action == new Selector("reviewX3fSetting:"))
                {
                    // The menu tag is shifted by one to form the section enum, so tag 0 gives the
                    // enum value 1. The X3f rule is checked only when that section's parameters
                    // are modified.
                    bEnable = isParamsModified((E_SPPA_SELECT_GROUP)((int)menu.Tag + 1));
                    if (bEnable)
                    {
                        bEnable = FuncMenuEnable.IsReviewEditX3f_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                    }
                }
                else if (menu.Action == new Selector("moveBackward:"))
                {
                    // Moving backward needs the page-change rule and also needs the file index
                    // stepper to be above its minimum.
                    CtmTextStepperController txtStep = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
                    bEnable = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                    if (true == bEnable)
                    {
                        bEnable = !(txtStep.IntValue == txtStep.MinValue);
                    }
                }
                else if (menu.Action == new Selector("moveForward:"))
                {
                    // Moving forward is disabled when the file index stepper is at its maximum.
                    CtmTextStepperController txtStep = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
                    bEnable = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLocking, (duplicateImage == DuplicateImage.Duplicate));
                    if (true == bEnable)
                    {
                        bEnable = !(txtStep.IntValue == txtStep.MaxValue);
                    }
                }
                // View -> Loupe
                else if (menu.Action == new Selector("toggleDisplayLoupe:"))  // Image -> Loupe
                {
                    // The loupe toggle also depends on capability, full-resolution mode, and
                    // whether display has completed.
                    bEnable = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, IsLocking, m_capability, m_bFullResMode, (m_eRevWindowSts == E_RevWindowStatus.DISP_COMP));
                }
                else if (menu.Action == new Selector("loupeSize:"))
                {
                    // The loupe size is enabled only while the loupe mode is on. When enabled, the
                    // menu's check marks are refreshed through the ref parameter.
                    bool isEnabled = FuncMenuEnable.IsReviewContextLoupeSize_SEPARATE(m_item, IsLocking, m_bFullResMode, pictureBoxController.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON);
                    if (isEnabled)
                    {
                        updateDispLoupeConTextChecked(ref menu);
                    }
                    bEnable = isEnabled;
                }
                else if (menu.Action == new Selector("toggleDisplayRuler:"))
                {
                    bEnable = FuncMenuEnable.IsReviewViewRuler_SEPARATE(m_item, IsLocking);
                }
                // Image -> Edit Image
                else if (menu.Action == new Selector("adjustmentSetting:"))
                {
                    bEnable = FuncMenuEnable.IsReviewAdjustModeFile_SEPARATE(m_item, IsLocking);
                }
                //Window -> Compress Warning
                else if (menu.Action == new Selector("toggleDisplayWarning:"))
                {
                    bEnable = FuncMenuEnable.IsReviewAdjustWarn_SEPARATE(m_item, IsLocking);
                }
                //Window -> Hide/Show Adjust Panel
                else if (menu.Action == new Selector("toggleShowHideAdjustPanel:"))
                {
                    bEnable = FuncMenuEnable.IsReviewAdjustPalette_SEPARATE(m_item, IsLocking);
                }
                //Window -> Hide/Show Guide Panel
                else if (menu.Action == new Selector("toggleShowHideGuidePanel:"))
                {
                    bEnable = FuncMenuEnable.IsReviewAdjustGuide_SEPARATE(m_item, IsLocking);
                }
                else if (menu.Action == new Selector("loupeSizeMenu:"))
                {
                    // Uses the same rule as loupeSize: but leaves the check marks alone.
                    bEnable = FuncMenuEnable.IsReviewContextLoupeSize_SEPARATE(m_item, IsLocking, m_bFullResMode, pictureBoxController.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON);
                }
                else if (menu.Action == new Selector("reviewFitIn:"))
                {
                    // Fit-in and same-size also depend on display completion. Same-size
                    // additionally takes the current magnification.
                    bEnable = FuncMenuEnable.IsReviewContextReviewFitIn_SEPARATE(m_item, IsLocking, m_capability, m_bFullResMode, (m_eRevWindowSts == E_RevWindowStatus.DISP_COMP));
                }
                else if (menu.Action == new Selector("reviewSameSize:"))
                {
                    bEnable = FuncMenuEnable.IsReviewContextReviewSameSize_SEPARATE(m_item, IsLocking, m_capability, m_bFullResMode, pictureBoxController.Magnification, (m_eRevWindowSts == E_RevWindowStatus.DISP_COMP));
                }

                //CM_140700_No.5 2015029 end

            }
            // On every path, including the app-level rejection, the delegate updates the menu
            // title from the final enable state before it is returned.
            appDelegate.UpdateTitleStringFromState(ref menu, bEnable);
            return (bEnable);
        }

        /// <summary>
        /// Updates the index of the review window initial.
        /// </summary>        
        public void UpdateReviewWindowInitial()
        {
            try
            {
                if (m_AdjustParam != null)
                {
                    if (m_capability != null)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Ctm aspect setting_change aspect ratio.
        /// </summary>
        /// <param name="sender">Sender.</param>
        private void ctmCmbAspectSetting1_ChangeAspectRatio(CtmCmbAspectSetting sender)
        {
            // A resize is needed when any of these differ from the combo's crop: the stored base
            // size, the trimming edges in the adjustment parameters, or the picture box's current
            // pixel size.
            if ((m_ImageBaseSizeOffRotateOnAspect.Width != (sender.usCropRight - sender.usCropLeft)) || 
                (m_ImageBaseSizeOffRotateOnAspect.Height != (sender.usCropBottom - sender.usCropTop)) ||
                (m_AdjustParam.usTrimmingLeft != sender.usCropLeft) ||
                (m_AdjustParam.usTrimmingTop != sender.usCropTop) ||
                (m_AdjustParam.usTrimmingRight != sender.usCropRight) ||
				(m_AdjustParam.usTrimmingBottom != sender.usCropBottom) || 
				(pictureBoxController.PixelSize.Width != m_ImageBaseSizeOffRotateOnAspect.Width || pictureBoxController.PixelSize.Height != m_ImageBaseSizeOffRotateOnAspect.Height)) 
            {
                // Aspect ratio is changed. Update the PixelSize is not changed before executing ChangeAspect function but the PixelSize is changed OS native calculation
                m_ImageBaseSizeOffRotateOnAspect = new CGSize((float)(sender.usCropRight - sender.usCropLeft), (float)(sender.usCropBottom - sender.usCropTop));
                // if Rotated image is 90->CounterClockWise or 270->CW, Swapping value 
                if ((m_AdjustParam.eRotate == ERotate.E_ROTATE_270_CW) || 
                    (m_AdjustParam.eRotate == ERotate.E_ROTATE_90_CW))
                {
                    pictureBoxController.PixelSize = new CGSize(m_ImageBaseSizeOffRotateOnAspect.Height, m_ImageBaseSizeOffRotateOnAspect.Width);
                }
                else
                {
                    pictureBoxController.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
                }
            }
        }

		/// <summary>
		/// Centers the scroll position after the aspect ratio changed.
		/// </summary>
		private void updateScroll_AfterChangeAspectRatio()
		{
			// The visible rectangle of the scroll view's content view is compared with the image
			// size on screen.
			NSScrollView scrollView = pictureBoxController.View.EnclosingScrollView;
			CGRect contentRect = scrollView.ContentView.VisibleRect();
            // On-screen size is pixel size times magnification. For example, 4000 wide at 0.5 is
            // 2000.
            nfloat magImageWidth = (nfloat)(pictureBoxController.PixelSize.Width * pictureBoxController.Magnification);
			nfloat magImageHeight = (nfloat)(pictureBoxController.PixelSize.Height * pictureBoxController.Magnification);

			// Calculation offset between image and ContentView
			nfloat offsetX = 0;
			// Each offset stays 0 along an axis where the image fits.
			nfloat offsetY = 0;

			// When there is not enough space in the contentView
			if ((contentRect.Width < magImageWidth) || (contentRect.Height < magImageHeight))
			{
				// Scrolls to the specified offset point within the content view.
				if (contentRect.Width < magImageWidth) offsetX = (magImageWidth - contentRect.Width) / 2;
				// The offset centres the image along an axis that overflows. For example, an image
				// 2000 wide in a 1200 view gives offsetX = (2000 − 1200) / 2 = 400.
				if (contentRect.Height < magImageHeight) offsetY = (magImageHeight - contentRect.Height) / 2;

				// Scrolls only when at least one axis overflows. The point is in content-view
				// coordinates.
				scrollView.ContentView.ScrollPoint(new CGPoint(offsetX, offsetY));
			}
		}
		/// <summary>
		/// Sets the SPPA sections from the last sections of the file.
		/// </summary>
		/// <param name="eProcMode">E proc mode.</param>
		private void setX3FSection(EProcessMode eProcMode)
        {
            // get the SPPA SECTION0 from the preferences of the selected file
            if (0x00040000u <= m_item.imageFileInfoItem.imageFileInfo.version)
            {
                // Files below the version threshold keep the sections they already have. Otherwise
                // both the colour and the mono last sections are read, so later mode switches have
                // a stored section to go back to.
                m_eColorSection= m_MP.getSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);
                m_eMonoSection = m_MP.getSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);
                if (eProcMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
					// The tool controller shows the section that matches the given process mode.
					rvToolController.eSppaSection = m_eColorSection;
                }
                else
                {
                    rvToolController.eSppaSection = m_eMonoSection;
                }
            }
            return;
        }
        /// <summary>
        /// Switches the SPPA sections and picker when the color mode changes.
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <param name="param">Parameter.</param>
        /// <param name="AdjustParam">Adjust parameter.</param>
        private void checkProcessMode(EAdjustmentParameters id, AdjustChangeParam param, ClassAdjustmentParameters AdjustParam)
        {
            // Only colour-mode parameter changes switch sections and picker. Every other parameter
            // is ignored.
            if (id == EAdjustmentParameters.E_SPPA_PARAM_COLOR_MODE)
            {
                //CM_140700_No.3 20150302 start
                revParam.setPickerStatus((param.usValue == (ushort)EProcessMode.E_PROCESS_MODE_COLOR) ? EProcessMode.E_PROCESS_MODE_MONO : EProcessMode.E_PROCESS_MODE_COLOR, pictureBoxController.PickerMode); //CM_140700_No.3 20150302
                if (param.usValue == (ushort)EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    // Record the current state then switch SPPA sections
                    m_eMonoSection = rvToolController.eSppaSection;
                    rvToolController.eSppaSection = m_eColorSection;
                    pictureBoxController.bColorPalette = true;
                    pictureBoxController.PickerMode = revParam.getPickerStatus(EProcessMode.E_PROCESS_MODE_COLOR, m_capability);
                }
                else
                {
                    // Record the current state then switch SPPA sections
                    m_eColorSection = rvToolController.eSppaSection;
                    rvToolController.eSppaSection = m_eMonoSection;
                    pictureBoxController.bColorPalette = false;
                    pictureBoxController.PickerMode = revParam.getPickerStatus(EProcessMode.E_PROCESS_MODE_MONO, m_capability);

                }
                // The picker update runs once after either branch.
                UpdatedPickerMode(true);
                //CM_140700_No.3 20150302 end
            }
        }

        /// <summary>
        /// Updates all review item info.
        /// </summary>
        public void UpdateAllReviewItemInfo()
        {
            // The thumbnail is rebuilt before the review bar and the app-wide windows and info
            // panel refresh, so they show the new image.
            m_item.RebuildThumbnailImage();
            UpdateReviewBarItemInfo();

            AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.UpdateAllWindowItemInfo();
            appDelegate.UpdatePhotoInfoPanel(true);
        }
        /// <summary>
        /// Updates the review window rotate.
        /// </summary>
        public void UpdateReviewWindowRotate()
        {
            // Item info in all windows is refreshed before the delegate updates review-window
            // rotation.
            AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.UpdateAllWindowItemInfo();
            appDelegate.UpdateReviewWindowRotate();
        }

        /// <summary>
        /// Calcus the size of the image.
        /// </summary>
        /// <returns>The image size.</returns>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        private CGSize CalcuImageSize(nfloat width, nfloat height)
        {
            CGSize size = CGSize.Empty;
            float magnification = 0;

            // Fit-in mode takes the picture box's ratio magnification, and other modes take its
            // current magnification.
            if (m_mode == EReviewMode.Fitin)
            {
                magnification = pictureBoxController.getRatioMagnification();
                if (magnification >= 1)
                {
                    // A magnification of 1 or more leaves the given size unchanged. Below 1 the
                    // size is scaled, so 4000×3000 at 0.25 becomes 1000×750.
                    size = new CGSize(width, height);
                }
                else
                {
                    size = new CGSize(width * (nfloat)magnification, height * (nfloat)magnification);
                }
            }
            else
            {
                magnification = pictureBoxController.Magnification;
                if (magnification >= 1)
                {
                    size = new CGSize(width, height);
                }
                else
                {
                    size = new CGSize(width * (nfloat)magnification, height * (nfloat)magnification);
                }
            }

			// Prevents the enlargement of image
            if ((pictureBoxController.OrgImageSize.Width < size.Width) || (pictureBoxController.OrgImageSize.Height < size.Height))
            {
                size = pictureBoxController.OrgImageSize;
            }

            return (size);
        }

        /// <summary>
        /// Funcs the file watch.
        /// </summary>
        /// <returns><c>true</c>, if file watch was funced, <c>false</c> otherwise.</returns>
        public bool FuncFileWatch()
        {
            // Checks only once display has completed and the item's file no longer exists on disk.
            if (m_eRevWindowSts == E_RevWindowStatus.DISP_COMP)
            {
                if (false == File.Exists(m_item.FileName))
                {
                    // On the first miss the state becomes NeedDelete, the index is updated with
                    // null, and the method returns true. While the state is already NeedDelete,
                    // nothing happens and false is returned.
                    if (m_eDeleted != DeleteState.NeedDelete && m_eDeleted != DeleteState.Deleted)
                    {
                        m_eDeleted = DeleteState.NeedDelete;

                        UpdateIndex(null);  // case of all file deleted
                        return true;
                    }
                    else if (m_eDeleted == DeleteState.Deleted)
                    {
                        // Once the state is Deleted, the window closes itself and the method
                        // returns true.
                        Window.PerformClose(this);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Updates the ctm list view item.
        /// </summary>
        /// <param name="item">Item.</param>
        public void updateCtmListViewItem(CtmListViewItem item)
        {
            // The handler is removed from the previous item before the new one is stored, so only
            // the current item's changes reach item_valueChanged.
            if (m_item != null)
            {
                m_item.valueChanged -= item_valueChanged;
            }

            m_item = item;
            m_item.valueChanged += item_valueChanged;
        }

        /// <summary>
        /// Retries the request process.
        /// </summary>
        public void RetryRequestProcess()
        {
            // Every call records this window as the last active one, by its management number.
            m_MP.reviewWindowInfoManagement.lastActiveWindowNo = ManageNumber;

            // The first edit-image request is issued only while the window is waiting for a
            // request and the first request has not yet been made.
            if ((m_eRevWindowSts != E_RevWindowStatus.DISP_COMP) &&
                (m_eRevWindowSts == E_RevWindowStatus.WAIT_REQUEST) &&
                (m_FirstRequestDone == false))
            {
                getEditImageRequestFirst(rvToolController.FilterMode);
            }
        }
    }
}
