/*
 * Manages a photo review page's zoom and loupe toolbar state, its save-as flow, the two adjustment
 * palettes and the docking of palettes into left and right split views. Saving runs two modal
 * dialogs in turn: a settings dialog, then a progress dialog fed with the current item, its IFD
 * settings and a copy of the parameters from `adjustParam.clone()`. File watching stays paused
 * from the start of the save until both dialogs close. `ApplyAdjustParametersToAdjPalette` turns
 * file type and data format into which palette features are enabled. `PaletteSave` parks docked
 * palette controls in `m_tmpSplitContents`, and `PaletteRestore` and `PalettesRestore` take them
 * back out, while `AddPaletteCtrl2SplitView` keeps each split view ordered as PALETTE1, PALETTE2,
 * GUIDE.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using CoreGraphics;
using CoreAnimation;
using Foundation;
using ObjCRuntime;
using LanveNor.Ui.Control;
using LanveNor.Common;
using LanveNor.Foundation.Control;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.LoggingManager;
using LanveNor.Ui.View;
using LanveNor.Manager.CommunicationManager;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using System.Diagnostics;
using LanveNor.Manager.EventLogManager;

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        /// <summary>
        /// One flag drives the fit-in button, the 1:1 button, the fit-in step controller and the
        /// zoom rate controller together, so they are always enabled or disabled as a group.
        /// </summary>
        private void setStatusZoomCtl(bool bAllStatus)
        {
            this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FITIN).Enabled = bAllStatus;
            this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_1_1).Enabled = bAllStatus;
            this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).Enabled = bAllStatus;

            //update zoom rate
            this.frmToolStripTop.ImageZoomRController().Enabled(bAllStatus);
        }
        private void setStatusLoupeCtl(bool bAllStatus)
        {
            CtmButton btn = this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_LOUPE);
            btn.Enabled = bAllStatus;
            // The loupe step and loupe rate controls need both the flag and the loupe button's on
            // state, so passing true still leaves them disabled while the loupe button is off.
            this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).Enabled = bAllStatus && btn.State;

            //update loupe rate
            this.frmToolStripTop.ImageLoupeController().Enabled(bAllStatus && btn.State);
        }

        /// <summary>
        /// Assigns a new parameter object to `m_AdjustParamForToneCurve` whose presence words mark
        /// only a fixed set of field indices. The matching `disposeAdjustParamForToneCurve`
        /// releases that object.
        /// </summary>
        private void newAdjustParamForToneCurve()
        {
            m_AdjustParamForToneCurve = new ClassAdjustmentParameters();
            // All six presence words are zeroed first, so after the calls below only the listed
            // indices count as present.
            m_AdjustParamForToneCurve.ulFieldPresents0 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents1 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents2 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents3 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents4 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents5 = 0;

            // Each call flags one field index, passed as it stands, as present in the new object.
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 109);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 118);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 119);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 120);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 121);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 100);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 99);

            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 88);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 87);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 0);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, 1);
        }

        /// <summary>
        /// Calls `Dispose` on the object built by `newAdjustParamForToneCurve`, so it must run
        /// after that method has assigned the field.
        /// </summary>
        private void disposeAdjustParamForToneCurve()
        {
            m_AdjustParamForToneCurve.Dispose();
        }

        /// <summary>
        /// The thumbnail is rebuilt before the review bar and the other windows are refreshed, so
        /// those refreshes already pick up the new thumbnail.
        /// </summary>
        public void UpdateAllReviewItemInfo()
        {
            m_item.RebuildThumbnailImage();

            UpdateReviewBarItemInfo();

            // The app delegate is reached through UIKit's shared application and cast directly, so
            // the cast throws if the delegate is of another type.
            AppDelegate MyApp = (AppDelegate)UIKit.UIApplication.SharedApplication.Delegate;
            MyApp.UpdateAllWindowItemInfo();
            MyApp.UpdatePhotoInfoPanel(true);

        }

        /// <summary>
        /// Refreshes item info in every window first, then hands the rotation of this item and its
        /// action type to the app delegate.
        /// </summary>
        public void UpdateReviewWindowRotate(CtmListViewItem item, enumRotateActionType eRotateActionType)
        {
            AppDelegate MyApp = (AppDelegate)UIKit.UIApplication.SharedApplication.Delegate;
            MyApp.UpdateAllWindowItemInfo();

            MyApp.UpdateReviewWindowRotate(item, eRotateActionType);
        }

        /// <summary>
        /// Save command handler: it forwards the reviewed item, the tool controller's filter mode,
        /// selected name and section, and the live `m_AdjustParam` to `SaveDocumentFunc`.
        /// </summary>
        public void SaveDocument(NSObject sender)
        {
            AppDelegate MyApp = (AppDelegate)UIKit.UIApplication.SharedApplication.Delegate;
            SaveDocumentFunc(MyApp, m_item, rvToolController.FilterMode, rvToolController.SelectedName, rvToolController.eSppaSection, m_AdjustParam);
        }

        /// <summary>
        /// Being async void, callers cannot await this method, and it returns to them at the first
        /// awaited dialog. Results are read from the dialogs' `retCode` values after each modal
        /// run: 0 from the settings dialog starts the save. From the progress dialog, 0 means
        /// success and 2 shows an invalid-name alert; any other code only ends the flow.
        /// </summary>
        public async void SaveDocumentFunc(AppDelegate appDelegate, CtmListViewItem item, EmFilterMode filterMode, string selectedName, E_SPPA_SELECT_GROUP eSection = E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GUI_PARAM, ClassAdjustmentParameters adjustParam = null)
        {
            //Zoom To Fit
            if (true == isZoomMove)
            {
                // This return comes before `PauseFileWatch` is set, so an ignored save request
                // leaves file watching as it was.
                return;
            }

            // Stops file watching while the save runs. The finally block clears the flag on every
            // path after this line, including a cancelled dialog or an exception.
            appDelegate.PauseFileWatch = true;

            ProgressStatusDialogSaveImage pgressController = null;
            SaveImageDialogReview controller = null;


            try
            {
                // The dialog is built from the reviewed item's file info together with the filter
                // mode and selected name passed in.
                controller = new SaveImageDialogReview(m_item.imageFileInfoItem.imageFileInfo, filterMode, selectedName);
                controller.eSppaSection = eSection; //MasterBackup
                CtmModalWnd mw1 = new CtmModalWnd(controller) { ParentWnd = this.Window };
                // The dialog's `retCode` is read only after `RunModal` completes; any value other
                // than 0 skips the whole save.
                await mw1.RunModal();
                if (0 == controller.retCode)
                {
                    // The progress dialog takes a list, so the single reviewed item is wrapped in
                    // one.
                    List<CtmListViewItem> saveList = new List<CtmListViewItem>();	//Save only 1 image
                    saveList.Add(m_item);
                    Ifd ifd = new Ifd();
                    // The dialog's choices are written into the new IFD through the ref argument.
                    controller.GetIfdSetting(ref ifd);
                    if (controller.X3fChecked)
                    {
                        // When the X3F option is checked, one extra entry is appended to the IFD:
                        // type `T_SHORT`, holding the single value 1 under the tag given.
                        IfdEntry entry = new IfdEntry();
                        entry.Value.Add((ushort)1);
                        entry.fieldType = EmFieldType.T_SHORT;
                        entry.tagId = 0x10000004;
                        ifd.addEntry(entry);
                    }
                    // Two empty strings fill the unused name arguments. The parameters are passed
                    // through `adjustParam.clone()` rather than as the object itself.
                    pgressController = new ProgressStatusDialogSaveImage(saveList, controller.Folder, controller.FileNameWithoutExtension, controller.Extension, ifd, filterMode, controller.X3fChecked, "", "", controller.eSppaSection, adjustParam.clone());	//Non Selected
                    // The `Finish` handler is attached before the dialog runs and detached once it
                    // has closed normally.
                    pgressController.Finish += HandleFinishProgressDialog;
                    CtmModalWnd mw2 = new CtmModalWnd(pgressController) { ParentWnd = this.Window };
                    // Hooking `Opened` before `RunModal` makes the progress controller's
                    // `OnOpened` run when this modal window opens.
                    mw2.Opened += pgressController.OnOpened;
                    await mw2.RunModal();
                    if (pgressController.retCode == 0)
                    {
                        // Only a successful save stores the chosen folder as the last directory
                        // for the next save dialog.
                        PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath", controller.Folder, true);
                        // No reload happens during a save triggered by closing the window.
                        if (false == m_bSavingInCloseOperation)
                        {
                            //Reload review window
                            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_JPG ||
                                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_TIF)
                            {
                                // Builds the saved file's full path, for example Folder "/a", name
                                // "b", extension ".jpg" gives "/a/b.jpg". The window reloads only
                                // when this string exactly equals the reviewed item's file name,
                                // i.e. when the save overwrote the file on display.
                                string szSaveFileName = controller.Folder + "/" + controller.FileNameWithoutExtension + controller.Extension;
                                if (m_item.FileName == szSaveFileName)
                                {
                                    appDelegate.ReloadReviewWindowSameFile(m_item.FileName, BusinessLogic.emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF);
                                }
                            }
                        }
                        // After an X3F save the review tools are re-enabled and every window's
                        // item info is rebuilt.
                        if (true == controller.X3fChecked)
                        {
                            updateRvToolsEnable(true);
                            UpdateAllReviewItemInfo();
                        }
                    }
                    else if (pgressController.retCode == 2)
                    {
                        //error message : Dictionary name is duplicatied.
                        string[] NSAlertData ={"E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_INVALIDNAME", "E_STR_MSGDLG_OK" };
                        // String IDs for the title, message and button text are looked up in turn.
                        // An ID that returns null leaves its slot as an empty string, and the
                        // fourth slot is never used.
                        String[] NSAlertStrings = { "", "", "", "" };
                        // `GetLength(0)` is 3 here, so slots 0 to 2 are filled.
                        for ( int wk = 0; wk < NSAlertData.GetLength(0); wk++)
                        {
                            StringTxtData tmpStrData = Utility.GetStringTxt4Control(NSAlertData[wk]);
                            if ( null != tmpStrData )
                            {
                                NSAlertStrings[wk] = tmpStrData.Text;
                            }

                        }
                        // Slots 0, 1 and 2 map to the alert's message, informative text and single
                        // button title.
                        var data = new DATA_FOR_NSAlert
                        {
                            MessageText = NSAlertStrings[0],
                            InformativeText = NSAlertStrings[1],
                            BtnTitle1 = NSAlertStrings[2],
                        };

                        MacOSUtilsMgr.RunModalInformationalAlert(ref data);
                    }
                    // The handler is detached so the dialog object holds no reference back to this
                    // handler after the flow ends.
                    pgressController.Finish -= HandleFinishProgressDialog;
                    saveList.Clear();
                    saveList = null;
                }
            }
            finally
            {
                // File watching is resumed whatever happened inside the try block. The locals
                // below are only set to null; nothing is disposed here.
                appDelegate.PauseFileWatch = false;
                if(null != pgressController )
                {
                    pgressController = null;
                }
                if( null != controller )
                {
                    controller = null;
                }
            }
        }


        /// <summary>
        /// Static `Finish` handler that only writes start and end debug log lines; it touches no
        /// window state.
        /// </summary>
        private static void HandleFinishProgressDialog(object sender, EventArgs e)
        {
            LanveNorUtility.LogDebug("+++Finish Start");
            LanveNorUtility.LogDebug("+++Finish End");
        }

        /// <summary>
        /// Reads `m_AdjustParamCaptReset`, so it needs `saveOriginalValuePalettePanelItem` to have
        /// run for the current item. It pushes the capture values and the live parameters into both
        /// palettes, sets feature enables by file type and data format, sets the process mode, and
        /// finally updates tool enablement.
        /// </summary>
        public void ApplyAdjustParametersToAdjPalette()
        {
            // refrash MonoMode
            if (rvToolController.MonoMode != m_item.Mono)
            {
                // update NameList
                updateRvToolNameList();
            }
            // set original parameter to palette
            // updates parameters when displaying image
            m_AdjustPalette1Controller.SetOriginalValues(m_AdjustParamCaptReset.eColorMode, m_AdjustParamCaptReset.eWhiteBalancePreset);
            // The original slider value is handed over as a numerator and denominator pair.
            m_AdjustPalette1Controller.SetOriginalSliderValue(
                m_AdjustParamCaptReset.srColorModeEffectSlider.slNum,
                m_AdjustParamCaptReset.srColorModeEffectSlider.slDen);

            if (EColorMode.E_FX_DUOTONE == m_AdjustParamCaptReset.eColorMode)
            {
                // A duotone preset is passed only when the captured color mode is duotone;
                // otherwise the palette's preset original is left as it was.
                m_AdjustPalette1Controller.SetOriginalPresetValue = m_AdjustParamCaptReset.eDuoTonePreset;
            }

            // DNG files always get highlight correction and total adjust disabled; only the ghost
            // setting depends on the data format.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_DNG)
            {
                m_AdjustPalette2Controller.setEnableHighlightCorrect(false);
                m_AdjustPalette1Controller.setEnableTotalAdjust(false);

                // Get DataFormat
                if (0 == m_item.imageFileInfoItem.imageFileInfo.DataFormat)
                {
                    // A `DataFormat` of 0 triggers a lookup through MainProcess on the same info
                    // object, and the switch below then reads `DataFormat` from that object.
                    MainProcess.getInstance().getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
                }
                // TRUE and TRUE_PLUS formats enable ghost; the Merrill and Quattro variants
                // disable it. Any other value leaves the ghost setting as it was.
                switch (m_item.imageFileInfoItem.imageFileInfo.DataFormat)
                {
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_TRUE:
                        m_AdjustPalette2Controller.setEnableGhost(true);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_TRUE_PLUS:
                        m_AdjustPalette2Controller.setEnableGhost(true);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_MERRILL:
                        m_AdjustPalette2Controller.setEnableGhost(false);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_MERRILL_PLUS:
                        m_AdjustPalette2Controller.setEnableGhost(false);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO:
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO_PLUS:
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO_H:
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO_H_PLUS:
                        m_AdjustPalette2Controller.setEnableGhost(false);
                        break;
                    default:
                        break;

                }
            }
            else if ((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_JPEG) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_TIFF))
            {
                // JPEG and TIFF files get highlight correction on, total adjust off and ghost off,
                // whatever their data format.
                m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
                m_AdjustPalette1Controller.setEnableTotalAdjust(false);
                m_AdjustPalette2Controller.setEnableGhost(false);
            }
            else
            {
                // Image file DataFormat is unknown
                if (0 == m_item.imageFileInfoItem.imageFileInfo.DataFormat )
                {
                    // Same on-demand format lookup as the DNG branch, for every other file type.
                    LanveNor.Main.MainProcess.MainProcess.getInstance().getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
                }

                // For these files, TRUE and TRUE_PLUS turn all three features on, while Merrill
                // and Quattro variants keep only highlight correction. An unlisted format leaves
                // all three settings unchanged.
                switch (m_item.imageFileInfoItem.imageFileInfo.DataFormat)
                {
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_TRUE:
                        m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
                        m_AdjustPalette1Controller.setEnableTotalAdjust(true);
                        m_AdjustPalette2Controller.setEnableGhost(true);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_TRUE_PLUS:
                        m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
                        m_AdjustPalette1Controller.setEnableTotalAdjust(true);
                        m_AdjustPalette2Controller.setEnableGhost(true);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_MERRILL:
                        m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
                        m_AdjustPalette1Controller.setEnableTotalAdjust(false);
                        m_AdjustPalette2Controller.setEnableGhost(false);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_MERRILL_PLUS:
                        m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
                        m_AdjustPalette1Controller.setEnableTotalAdjust(false);
                        m_AdjustPalette2Controller.setEnableGhost(false);
                        break;
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO:
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO_PLUS:
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO_H:
                    case (UInt32)ActiveDortanexFileInformationInterface.E_SPPA_COPY_DATA_FORMAT_IDX.E_SPPA_DATA_FORMAT_X3F_QUATTRO_H_PLUS:
                        m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
                        m_AdjustPalette1Controller.setEnableTotalAdjust(false);
                        m_AdjustPalette2Controller.setEnableGhost(false);
                        break;
                    default:
                        break;
                }
            }

            // Both palettes receive the same capability object and the same `m_AdjustParam`
            // reference, so edits made through either palette land in one shared parameter object.
            m_AdjustPalette1Controller.CapabilityData = m_capability;
            m_AdjustPalette2Controller.CapabilityData = m_capability;
            m_AdjustPalette1Controller.AdjustParams = m_AdjustParam;
            m_AdjustPalette2Controller.AdjustParams = m_AdjustParam;

            // Shows or hides the second palette according to `m_bShowHideAdjust`.
            m_AdjustPalette2Controller.ConfirmShowHide(m_bShowHideAdjust);

            // The aspect drop-down's original value comes from the capture values, not from the
            // current edits.
            dropDnListAspect.AspectRatioOrgValue = m_AdjustParamCaptReset.eAspectRatio;

            // PNG, DNG, JPEG and TIFF take mono or color from the item's `Mono` flag. Every other
            // type is passed `E_PROCESS_COLOR` here.
            EProcessMode eProcessMode = EProcessMode.E_PROCESS_COLOR;

            if ((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_PNG) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_DNG) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_JPEG) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_TIFF))
            {
                eProcessMode = (m_item.Mono == true) ? EProcessMode.E_PROCESS_MONO : EProcessMode.E_PROCESS_COLOR;
            }
            else
            {
                // X3FFile update Mono flag at Image Loading Process
            }

            // Update Palette parameter form AdjustParam's eProcessMode
            m_AdjustPalette1Controller.UpdateProcessMode(eProcessMode);
            m_AdjustPalette2Controller.UpdateProcessMode(eProcessMode);

            // Review tools are enabled only once the window has finished displaying the image.
            updateRvToolsEnable(m_eRevWindowSts == E_RevWindowStatus.E_REV_DISPLAY_COMPLETE);
        }


        /// <summary>
        /// Assigns the capability and parameters to both palettes, then merges field presence
        /// through the color or mono routine chosen by `eProcessMode`. While info loading has
        /// started, the merge goes into `m_AdjustParamBackup` and false is returned. Once display
        /// is complete it goes into `m_AdjustParam`, and the routine's result is returned; in any
        /// other state nothing is merged.
        /// </summary>
        private bool setPaletteParam(ClassAdjustmentParameters AdjustParam, ClassDllCapabilityData Capability, AdjustParamChangedEventHandler callback, bool isNeedBeforeCallback)
        {
            m_AdjustPalette1Controller.CapabilityData = Capability;
            m_AdjustPalette2Controller.CapabilityData = Capability;
            m_AdjustPalette1Controller.AdjustParams = AdjustParam;
            m_AdjustPalette2Controller.AdjustParams = AdjustParam;
 
            // Starts false, so every state except `E_REV_DISPLAY_COMPLETE` reports that no reload
            // is needed.
            bool bImageReload = false;

            if (m_eRevWindowSts == E_RevWindowStatus.E_REV_GET_INFO_START)
            {
                if (AdjustParam.eProcessMode == EProcessMode.E_PROCESS_COLOR)
                {
                    BusinessLogic.UpdateFiledPresentsColor(AdjustParam, true, ref m_AdjustParamBackup);
                }
                else
                {
                    BusinessLogic.UpdateFiledPresentsMono(AdjustParam, true, ref m_AdjustParamBackup);
                }
            }
            else if (m_eRevWindowSts == E_RevWindowStatus.E_REV_DISPLAY_COMPLETE)
            {
                if (AdjustParam.eProcessMode == EProcessMode.E_PROCESS_COLOR)
                {
                bImageReload =   BusinessLogic.UpdateFiledPresentsColor(AdjustParam, true, ref m_AdjustParam);
                }
                else
                {
                    bImageReload = BusinessLogic.UpdateFiledPresentsMono(AdjustParam, true, ref m_AdjustParam);
                }
            }

            return bImageReload;
        }

        //UI parameter
        private void saveOriginalValuePalettePanelItem(AdjustmentParametersIF IfParam)
        {
            // The previous capture-value object is disposed before being replaced, so each call
            // owns exactly one live instance.
            if (null != m_AdjustParamCaptReset)
            {
                m_AdjustParamCaptReset.Dispose();
                m_AdjustParamCaptReset = null;
            }
            m_AdjustParamCaptReset = new ClassAdjustmentParameters();

            // JPEG and TIFF capture values are read from the file header into a float structure
            // and then converted. Other types take them from the camera adjustment info of the
            // file.
            if ((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_TIFF) ||
               (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_FILE_TYPE_JPEG))
            {
                //for JPEG TIFF
                StructAdjustmentParametersFloat Params;
                Params = new StructAdjustmentParametersFloat();
                // The current process mode is set in the structure before the header read, so that
                // read receives it through the ref argument.
                Params.eProcessMode = (int)m_AdjustParam.eProcessMode;
                m_MP.getAdjustmentParametersFromHeader(IfParam, ref Params);
                SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassData(m_AdjustParamCaptReset, Params, m_capability);
            }
            else
            {
                SetAdjustmentParametersUI.getCameraAdjustInfo(m_item.imageFileInfoItem.imageFileInfo, ref m_AdjustParamCaptReset);
            }
        }

        /// <summary>
        /// Clears all six presence words, so no field counts as present afterwards; the field
        /// values themselves are left unchanged.
        /// </summary>
        private void ResetAdjustParameters()
        {
            m_AdjustParam.ulFieldPresents0 = 0; //clear;
            m_AdjustParam.ulFieldPresents1 = 0;
            m_AdjustParam.ulFieldPresents2 = 0;
            m_AdjustParam.ulFieldPresents3 = 0;
            m_AdjustParam.ulFieldPresents4 = 0;
            m_AdjustParam.ulFieldPresents5 = 0;
        }

        /// <summary>
        /// Update DockinpPalette to show or hide
        /// </summary>
        /// <param name="bResign">
        /// true:update ImageView MaximumSize and DockinpPalette Width
        /// false:update only DockinpPalette Width
        /// </param>
        private void updateDockingPalette(bool bResign,bool bUserExecDockingOperation=false)
        {
            // from loging finished notify
            if ((true == _bIsFirstTime) && ( true == bLoadedPreference))
            {
                // Returns during the first pass after preferences have loaded, leaving the layout
                // untouched.
                return;
            }
            // Layout updates before display completes are skipped unless the user explicitly
            // docked or undocked a palette.
            if (m_eRevWindowSts != E_RevWindowStatus.E_REV_DISPLAY_COMPLETE && !bUserExecDockingOperation )
                return;


            // The loupe state and lock mode are captured before the loupe is switched off for
            // relayout, so both can be restored at the end.
            bool isLoupe = IsDisplayLoupe;
            bool LoupeLockMode = pictureBox.LoupeLockMode;
            if (IsDisplayLoupe)
            {
                pictureBox.LoupeMode = ELoupeMode.E_LOUPE_MODE_OFF;
            }

            // Starts from the picture box bounds, with X reset to 0 and the width taken from the
            // page `Width` when positive, else from `Frame.Width`.
            Rect bounds = AbsLayout.GetLayoutBounds(pictureBox);
            bounds.X = 0;
            bounds.Width = Frame.Width;
            if (0 < this.Width) bounds.Width = this.Width;

            {
                // Both side flags start false, so when `bResign` is false both side columns
                // collapse to width 0 and the picture takes the full width.
                bool bPalette1Size = false, bPalette2Size = false;
                Rect r;
                if (bResign)
                {
                    // A docked first palette occupies the left or right column only while
                    // adjustments are shown.
                    if (m_AdjustPalette1Controller.IsDocking)
                    {
                        if (m_AdjustPalette1Controller.IsDockRight == false)
                        {
                            bPalette1Size = m_bShowHideAdjust;
                        }
                        else
                        {
                            bPalette2Size = m_bShowHideAdjust;
                        }
                    }

                    // `result` is true for every file type except JPG and TIF; the second palette
                    // is laid out only for those.
                    bool result = ((m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.E_FILE_TYPE_JPG)
                       && (m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.E_FILE_TYPE_TIF));

                    if (m_AdjustPalette2Controller.IsDocking && result)
                    {
                        if (m_AdjustPalette2Controller.IsDockRight == false)
                        {
                            bPalette1Size |= m_bShowHideAdjust;
                        }
                        else
                        {
                            bPalette2Size |= m_bShowHideAdjust;
                        }

                        if (m_bShowHideAdjust && result)
                        {
                            // A shown second palette is pulled back from the parking list into its
                            // split view, and a hidden one is parked in it.
                            PaletteRestore(CtmSectionBar.PALETTE_TYPE.PALETTE2, m_AdjustPalette2Controller.IsDockRight);
                        }
                        else
                        {
                            PaletteSave(CtmSectionBar.PALETTE_TYPE.PALETTE2, m_AdjustPalette2Controller.IsDockRight);
                        }
                    }
                    else if ((m_AdjustPalette2Controller.IsDocking) && !result)
                    {
                        // For JPG and TIF files a docked second palette is always parked.
                        PaletteSave(CtmSectionBar.PALETTE_TYPE.PALETTE2, m_AdjustPalette2Controller.IsDockRight);
                    }

                    // The guide palette counts toward a side column only while `m_bShowHideGuide`
                    // is set.
                    if (m_Guide.IsDocking)
                    {
                        if (m_Guide.IsDockRight == false)
                        {
                            bPalette1Size |= m_bShowHideGuide;
                        }
                        else
                        {
                            bPalette2Size |= m_bShowHideGuide;
                        }
                    }
                }	// end if bResign 

                // Each side column is 258 wide when occupied, else 0, and the picture fills the
                // rest. Example: width 1200 with both columns gives left 0–258, right 942–1200,
                // and the picture at X 258 with width 684.
                r = bounds;
                r.Width = bPalette1Size ? 258 : 0;
                (this.splitL.Parent as CtmSplitEnclosingView).rFrame = r;
                AbsLayout.SetLayoutBounds(this.splitL.Parent as CtmSplitEnclosingView, r);

                r.Width = bPalette2Size ? 258 : 0;
                r.X = bounds.Width - r.Width;
                (this.splitR.Parent as CtmSplitEnclosingView).rFrame = r;
                AbsLayout.SetLayoutBounds(this.splitR.Parent as CtmSplitEnclosingView, r);

                r.X = bPalette1Size ? 258 : 0;
                r.Width = bounds.Width;
                if (bPalette1Size)
                {
                    r.Width = r.Width - 258;
                }
                if (bPalette2Size)
                {
                    r.Width = r.Width - 258;
                }
                this.pictureBox.Frame = r;
                AbsLayout.SetLayoutBounds(pictureBox, r);


            }

            // The loupe is turned back on with the lock mode it had before the relayout.
            if (isLoupe)
            {
                pictureBox.LoupeMode = ELoupeMode.E_LOUPE_MODE_ON;
                pictureBox.LoupeLockMode = LoupeLockMode;
            }

        }

        /// <summary>
        /// Add Palette to SplitView
        /// </summary>
        private void PaletteAdd(CtmSplitView to, CtmPaletteDialog from)
        {
            /* if loupe locking.. return */
            if (IsLoupeLocking || m_bPaletteRemoving)
            {
                // Docking is ignored while the loupe is locked or a palette removal is under way.
                return;
            }

            // The palette type is found by comparing the dialog against the three known dialogs by
            // reference; an unmatched dialog defaults to PALETTE1.
            CtmSectionBar.PALETTE_TYPE type = CtmSectionBar.PALETTE_TYPE.PALETTE1;
            if (from == m_AdjustPalette1Controller)
            {
                type = CtmSectionBar.PALETTE_TYPE.PALETTE1;
            }
            else if (from == m_AdjustPalette2Controller)
            {
                type = CtmSectionBar.PALETTE_TYPE.PALETTE2;
            }
            else if (from == m_Guide)
            {
                type = CtmSectionBar.PALETTE_TYPE.GUIDE;
            }
            if (null != from.PaletteCtrl)
            {
                /* control off */
                CtmPaletteCtrl ctm = from.PaletteCtrl;
                // The floating window is ordered out before its control is detached, and the
                // control is then moved into the split view.
                from.Window_OrderOut(this);
                from.RemoveView(ctm);
                /* control on */
                ctm.PaletteType = type;
                AddPaletteCtrl2SplitView(to, ctm);
                from.IsDocking = true;
                // The docking side is recorded as right only when the target is `splitR`;
                // `PalettesRestore` later relies on this flag.
                from.IsDockRight = (to == splitR);
                ctm.PaletteRemove += HandlePaletteRemove;
            }
        }

        /// <summary>
        /// Remove "removeType" Palette to ChildWindow
        /// </summary>
        bool PaletteRemove(CtmSplitView fromSplitView, CtmSectionBar.PALETTE_TYPE removeType, ref CtmPaletteDialog wndController)
        {
            /* if loupe locking.. return */
            if (IsLoupeLocking)
            {
                return false;
            }

            /* Get correct child window pointer */
            bool bReplace = false;
            switch (removeType)
            {
                case CtmSectionBar.PALETTE_TYPE.PALETTE1:
                    // Maps the palette type to the dialog that hosts it when floating.
                    wndController = m_AdjustPalette1Controller;
                    break;
                case CtmSectionBar.PALETTE_TYPE.PALETTE2:
                    wndController = m_AdjustPalette2Controller;
                    break;
                case CtmSectionBar.PALETTE_TYPE.GUIDE:
                    wndController = this.m_Guide;
                    break;
            }

            for (int i = 0; i < fromSplitView.Subviews.Count; i++)
            {
                CtmPaletteCtrl pll = fromSplitView.Subviews[i] as CtmPaletteCtrl;
                // Only the first subview of the requested type is moved.
                if (pll.PaletteType == removeType)
                {
                    /* remove control from palette dialog */
                    pll.PaletteRemove -= this.HandlePaletteRemove;
                    fromSplitView.Remove(pll);
                    // The control is detached from the remove handler and the split view. It then
                    // gets index -1 and the dialog's frame before it is added to the dialog and
                    // shown.
                    pll.Index = -1;
                    pll.Frame = wndController.Frame;
                    wndController.AddView(pll);
                    wndController.Window_OrderFront(this);
                    wndController.IsDocking = false;
                    bReplace = true;
                    break;
                }
            }
            return bReplace;
        }

        /// <summary>
        /// Save All Palette
        /// </summary>
        void PalettesSave()
        {
            CtmPaletteCtrl pll = null;
            int i = this.splitL.Subviews.Count - 1;
            for (int j = 0; j <= i; j++)
            {
                pll = this.splitL.Subviews[0] as CtmPaletteCtrl;
                PaletteSave(pll.PaletteType, false, false);
            }
            i = this.splitR.Subviews.Count - 1;
            for (int j = 0; j <= i; j++)
            {
                pll = this.splitR.Subviews[0] as CtmPaletteCtrl;
                PaletteSave(pll.PaletteType, true, false);
            }
        }

        /// <summary>
        /// Save "removeType" Palette to Container
        /// </summary>
        CtmPaletteCtrl PaletteSave(CtmSectionBar.PALETTE_TYPE removeType, bool bfromRight, bool bSetHidden = true)
        {
            CtmPaletteCtrl pll = null;

            CtmSplitView view = null;
            view = bfromRight ? this.splitR : this.splitL;
            for (int i = view.Subviews.Count - 1; i >= 0; i--)
            {
                pll = view.Subviews[i] as CtmPaletteCtrl;
                if (pll.PaletteType == removeType)
                {
                    if (bSetHidden)
                    {
                        pll.IsVisible = false;
                    }
                    m_tmpSplitContents.Add(pll);
                    pll.PaletteRemove -= this.HandlePaletteRemove;
                    view.Remove(pll);

                }
            }
            return pll;
        }

        /// <summary>
        /// Restore All Palette
        /// </summary>
        void PalettesRestore()
        {
            // from loging finished notify
            if ((true == _bIsFirstTime) && (true == bLoadedPreference))
            {
                // Returns during the first pass after preferences have loaded, as
                // `updateDockingPalette` does.
                return;
            }

            // Walks the parking list backwards so that `RemoveAt(i)` does not shift entries not
            // yet visited.
            int i = m_tmpSplitContents.Count - 1;
            bool bSplitHeightUpdate = false;

            /* restore to_last view result of exchange! */
            for (; i >= 0; i--)
            {
                CtmPaletteCtrl pll = m_tmpSplitContents[i];
                if (pll.IsVisible)
                {
                    CtmSplitView view = null;
                    switch (pll.PaletteType)
                    {
                        case CtmSectionBar.PALETTE_TYPE.PALETTE1:
                            // Each control goes to the side recorded in its owning dialog's
                            // `IsDockRight` flag.
                            view = !m_AdjustPalette1Controller.IsDockRight ? this.splitL : this.splitR;
                            break;
                        case CtmSectionBar.PALETTE_TYPE.PALETTE2:
                            view = !m_AdjustPalette2Controller.IsDockRight ? this.splitL : this.splitR;
                            bSplitHeightUpdate = m_AdjustPalette2Controller.IsValidPanels();
                            break;
                        case CtmSectionBar.PALETTE_TYPE.GUIDE:
                            view = !m_Guide.IsDockRight ? this.splitL : this.splitR;
                            break;
                    }

                    // A second-palette control is restored only when its dialog reports valid
                    // panels; otherwise it stays parked. The other types are always restored when
                    // visible.
                    if ((pll.PaletteType == CtmSectionBar.PALETTE_TYPE.PALETTE2 && bSplitHeightUpdate) ||
                        (pll.PaletteType != CtmSectionBar.PALETTE_TYPE.PALETTE2))
                    {
                        m_tmpSplitContents.RemoveAt(i);
                        /* palette size restore */
                        float WIDTH_MIN = 250;
                        if (WIDTH_MIN > pll.Frame.Width)
                        {
                            Rect rFrame = pll.Frame;
                            rFrame.Width = WIDTH_MIN;
                            pll.SetFrameSize(rFrame.Size);
                        }
                        AddPaletteCtrl2SplitView(view, pll);
                        pll.PaletteRemove += this.HandlePaletteRemove;
                    }
                }
            }
        }

        /// <summary>
        /// Add a Palette To SplitView
        /// </summary>
        int AddPaletteCtrl2SplitView(CtmSplitView splitView, CtmPaletteCtrl paletteCtrl)
        {
            // Keeps the order PALETTE1, PALETTE2, GUIDE. PALETTE1 goes first, PALETTE2 goes after
            // a leading PALETTE1 or else first, and GUIDE goes last. Example: [PALETTE1, GUIDE]
            // plus PALETTE2 gives index 1, i.e. [PALETTE1, PALETTE2, GUIDE].
            int insertIdx = splitView.Subviews.Count;
            switch (paletteCtrl.PaletteType)
            {
                case CtmSectionBar.PALETTE_TYPE.PALETTE1:
                    if (splitView.Subviews.Count > 0)
                    {
                        insertIdx = 0;
                    }
                    break;
                case CtmSectionBar.PALETTE_TYPE.PALETTE2:
                    if (splitView.Subviews.Count > 0)
                    {
                        if ((splitView.Subviews[0] as CtmPaletteCtrl).PaletteType ==
                            CtmSectionBar.PALETTE_TYPE.PALETTE1)
                        {
                            insertIdx = 1;
                        }
                        else
                        {
                            insertIdx = 0;
                        }
                    }
                    break;
                case CtmSectionBar.PALETTE_TYPE.GUIDE:
                    break;
            }
            splitView.Insert(insertIdx, paletteCtrl);

            // The final position is found again by reference after insertion. If the control is
            // not found, the subview count is returned.
            int resultIndex = 0;
            for (; resultIndex < splitView.Subviews.Count; resultIndex++)
            {
                /* "renew" pointer compare! */
                if (splitView.Subviews[resultIndex] == paletteCtrl)
                {
                    break;
                }
            }

            return resultIndex;
        }

        /// <summary>
        /// Restore Type Palette to SplitView
        /// </summary>
        void PaletteRestore(CtmSectionBar.PALETTE_TYPE restoreType, bool btoRight)
        {
            CtmPaletteCtrl pll = null;
            // Takes the first parked control of the requested type out of the list; if none is
            // parked, nothing happens.
            for (int i = 0; i < m_tmpSplitContents.Count; i++)
            {
                if (m_tmpSplitContents[i].PaletteType == restoreType)
                {
                    pll = m_tmpSplitContents[i];
                    m_tmpSplitContents.RemoveAt(i);
                    break;
                }
            }
            if (null == pll)
            {
                return;
            }
            // The control is made visible before docking, because `PaletteSave` may have hidden
            // it, and it is reattached to the remove handler.
            pll.IsVisible = true;
            AddPaletteCtrl2SplitView(btoRight ? this.splitR : this.splitL, pll);
            pll.PaletteRemove += this.HandlePaletteRemove;
        }
    }
}
