/*
 * Runs a review page that shows one image in a zoomable picture box with rulers, a loupe, an info
 * row of status icons and adjustment controls. After component setup it calls the main process's
 * preliminaryStop, wires the picture-box, toolbar, keyboard and adjustment-tool events, and places
 * the info-row icons by the character-icon size preference. It also wraps cancelCallBack in a
 * cancel-manager delegate kept in m_funcCancelCallBack. cancelCallBack records cancel IDs or sends
 * close, next-image, print and save requests to cancelFunc on the main thread. MoveForward and
 * MoveBackward step through the file list using the file-index stepper, and the toggle methods
 * show or hide the adjustment and guide palettes, whether they float or are docked.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;

using LanveNorUtility = LanveNor.Common.LanveNorUtility;
using Rect = Microsoft.Maui.Graphics.Rect;


namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
		/*20250418M10SIteration_A020start*/
		public void AfterInitializeComponent()
        {	
            LanveNor.Main.MainProcess.MainProcess.getInstance().preliminaryStop(true,true,false);           
            CtmSplitEnclosingView splitRView = splitR.Parent as CtmSplitEnclosingView;
            splitRView.IsDockRight = true;




            // OnLoad()
            if(pictureBox != null){
                Rect rect = pictureBox.Frame;
                pictureBox.Frame = rect;
                CtmScrollView scrollView = pictureBox.EnclosingScrollView;
                pictureBox.InitScrollView();

                pictureBox.MagnificationChanged += HandleMagnificationChanged;
                pictureBox.FrameChanged += HandlePictureFrameChanged;
                pictureBox.PictClick += HandlePictureClicked;
                pictureBox.PictDragged += HandlePictureDragged;
                pictureBox.ViewMouseMoved += HandlePictureMouseMoved;
                pictureBox.ViewMouseEntered += HandlePictureMouseEntered;
                pictureBox.ViewMouseExited += HandlePictureMouseExited;
                pictureBox.PictOneClick += HandlePictureBoxOneClicked;
                pictureBox.DispRectUpdated += HandleDispRectChanged;

                #region ruler
                // Ruler初期化部分
                pictureBox.RulersVisible = false;
                eRulerMode = ERulerMode.E_RULER_MODE_OFF;
                pictureBox.pnlRulerLeft.HandleDraw += pnlRulerLeft_Paint;
                pictureBox.pnlRulerUpper.HandleDraw += pnlRulerUpper_Paint;
                pnlRulerLeft = pictureBox.pnlRulerLeft;
                pnlRulerUpper = pictureBox.pnlRulerUpper;
                #endregion
            }
            UIKit.IUIApplicationDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate;

            //icon path set
            m_imgBW = "ico_mono.png";
            m_imgMark = "ico_mark.png";
            m_imgLock = "ico_lock.png";
            m_imgNonBW = "ico_nonmono.png";
            m_imgNonMark = "ico_nonmark.png";
            m_imgNonLock = "ico_nonlock.png";
            m_imgRates = new List<string>();
            foreach (string rate in new string[] { "rate_delete.png", "rate_on.png", "rate_off.png" })
            {
                m_imgRates.Add(rate);
            }
            m_imgColorLabels = new List<string>();
            foreach (string colorLabel in new string[] { "rabel_off.png", "rabel_red.png", "rabel_yellow.png", "rabel_green.png", "rabel_blue.png", "rabel_purple.png" })
            {
                m_imgColorLabels.Add(colorLabel);
            }

            // position
            if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_NONE)
            {
                RvInfoLayout.SetLayoutBounds(lblFileInfo, new Microsoft.Maui.Graphics.Rect(0 + 4, 2, (minWidth - 280) + 4, 16));
                RvInfoLayout.SetLayoutBounds(icoLock, new Microsoft.Maui.Graphics.Rect((minWidth - 280) + 12, 0 + 6.5, icoLock.Width, icoLock.Height));
                RvInfoLayout.SetLayoutBounds(icoMark, new Microsoft.Maui.Graphics.Rect((minWidth - 265) + 12, 0 + 6.5, icoMark.Width, icoMark.Height));
                RvInfoLayout.SetLayoutBounds(icoBW, new Microsoft.Maui.Graphics.Rect((minWidth - 252) + 8, 0 + 8.5, icoBW.Width, icoBW.Height));
                RvInfoLayout.SetLayoutBounds(rate1, new Microsoft.Maui.Graphics.Rect((minWidth - 230) + 6, 0 + 7.5, rate1.Width, rate1.Height));
                RvInfoLayout.SetLayoutBounds(rate2, new Microsoft.Maui.Graphics.Rect((minWidth - 220) + 5, 0 + 7.5, rate2.Width, rate2.Height));
                RvInfoLayout.SetLayoutBounds(rate3, new Microsoft.Maui.Graphics.Rect((minWidth - 210) + 4, 0 + 7.5, rate3.Width, rate3.Height));
                RvInfoLayout.SetLayoutBounds(rate4, new Microsoft.Maui.Graphics.Rect((minWidth - 200) + 3, 0 + 7.5, rate4.Width, rate4.Height));
                RvInfoLayout.SetLayoutBounds(rate5, new Microsoft.Maui.Graphics.Rect((minWidth - 190) + 2, 0 + 7.5, rate5.Width, rate5.Height));
                RvInfoLayout.SetLayoutBounds(colorLabel, new Microsoft.Maui.Graphics.Rect((minWidth - 178), 0 + 5, colorLabel.Width, colorLabel.Height));
                RvInfoLayout.SetLayoutBounds(progRender, new Microsoft.Maui.Graphics.Rect((minWidth - 163) + 1, 0 + 4, progRender.Width, progRender.Height));
            }
            if (LanveNor.Ui.Common.CommonPreference.eCharIconSize == LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID)
            {
                RvInfoLayout.SetLayoutBounds(lblFileInfo, new Microsoft.Maui.Graphics.Rect(0 + 4, 2, (minWidth - 280) + 4, 16));
                RvInfoLayout.SetLayoutBounds(icoLock, new Microsoft.Maui.Graphics.Rect((minWidth - 280) + 12, 0 + 6.5, icoLock.Width, icoLock.Height));
                RvInfoLayout.SetLayoutBounds(icoMark, new Microsoft.Maui.Graphics.Rect((minWidth - 265) + 9, 0 + 6.5, icoMark.Width, icoMark.Height));
                RvInfoLayout.SetLayoutBounds(icoBW, new Microsoft.Maui.Graphics.Rect((minWidth - 252) + 8, 0 + 8.5, icoBW.Width, icoBW.Height));
                RvInfoLayout.SetLayoutBounds(rate1, new Microsoft.Maui.Graphics.Rect((minWidth - 230) + 6, 0 + 8, rate1.Width, rate1.Height));
                RvInfoLayout.SetLayoutBounds(rate2, new Microsoft.Maui.Graphics.Rect((minWidth - 220) + 5, 0 + 8, rate2.Width, rate2.Height));
                RvInfoLayout.SetLayoutBounds(rate3, new Microsoft.Maui.Graphics.Rect((minWidth - 210) + 4, 0 + 8, rate3.Width, rate3.Height));
                RvInfoLayout.SetLayoutBounds(rate4, new Microsoft.Maui.Graphics.Rect((minWidth - 200) + 3, 0 + 8, rate4.Width, rate4.Height));
                RvInfoLayout.SetLayoutBounds(rate5, new Microsoft.Maui.Graphics.Rect((minWidth - 190) + 2, 0 + 8, rate5.Width, rate5.Height));
                RvInfoLayout.SetLayoutBounds(colorLabel, new Microsoft.Maui.Graphics.Rect((minWidth - 178), 0 + 5, colorLabel.Width, colorLabel.Height));
                RvInfoLayout.SetLayoutBounds(progRender, new Microsoft.Maui.Graphics.Rect((minWidth - 163) + 1, 0 + 5, progRender.Width, progRender.Height));
            }
            if (LanveNor.Ui.Common.CommonPreference.eCharIconSize == LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE)
            {
                RvInfoLayout.SetLayoutBounds(lblFileInfo, new Microsoft.Maui.Graphics.Rect(0 + 4, 2, (minWidth - 280) + 4, 16));
                RvInfoLayout.SetLayoutBounds(icoLock, new Microsoft.Maui.Graphics.Rect((minWidth - 280) + 12, 0 + 6.5, icoLock.Width, icoLock.Height));
                RvInfoLayout.SetLayoutBounds(icoMark, new Microsoft.Maui.Graphics.Rect((minWidth - 265) + 9, 0 + 6.5, icoMark.Width, icoMark.Height));
                RvInfoLayout.SetLayoutBounds(icoBW, new Microsoft.Maui.Graphics.Rect((minWidth - 252) + 8, 0 + 8.5, icoBW.Width, icoBW.Height));
                RvInfoLayout.SetLayoutBounds(rate1, new Microsoft.Maui.Graphics.Rect((minWidth - 230) + 6, 0 + 7.5, rate1.Width, rate1.Height));
                RvInfoLayout.SetLayoutBounds(rate2, new Microsoft.Maui.Graphics.Rect((minWidth - 220) + 5, 0 + 7.5, rate2.Width, rate2.Height));
                RvInfoLayout.SetLayoutBounds(rate3, new Microsoft.Maui.Graphics.Rect((minWidth - 210) + 4, 0 + 7.5, rate3.Width, rate3.Height));
                RvInfoLayout.SetLayoutBounds(rate4, new Microsoft.Maui.Graphics.Rect((minWidth - 200) + 3, 0 + 7.5, rate4.Width, rate4.Height));
                RvInfoLayout.SetLayoutBounds(rate5, new Microsoft.Maui.Graphics.Rect((minWidth - 190) + 2, 0 + 7.5, rate5.Width, rate5.Height));
                RvInfoLayout.SetLayoutBounds(colorLabel, new Microsoft.Maui.Graphics.Rect((minWidth - 178), 0 + 5.5, colorLabel.Width, colorLabel.Height));
                RvInfoLayout.SetLayoutBounds(progRender, new Microsoft.Maui.Graphics.Rect((minWidth - 163) + 1, 0 + 4, progRender.Width, progRender.Height));
            }

            // LoupeView
            m_loupeView = new CtmLoupeImageView(this.pictureBox);
            pictureBox.AddSubView(m_loupeView);
            
            openPreference();
            
            // handle events
            frmToolStripTop.ItemClicked += HandleToolbarItemClicked;
            rvToolController.FilterModeChanged += HandleFilterModeChanged;
            rvToolController.BtnClicked += HandleAdjustSaveClicked;
            rvToolController.LstChanged += HandleAdjustLstChanged;
            rvToolController.SectionChanged += HandleAdjustSectionChanged;
            this.m_funcCancelCallBack = new LanveNor.Main.MainProcess.CancelManager.funcCancelPtr(cancelCallBack);
            
            dropDnListAspect.ChangeAspectRatio += ctmCmbAspectSetting1_ChangeAspectRatio;
            dropDnListAspect.PlusEqualAdjustParamChanged(AdjustPaletteParamChanged);
            dropDnListAspect.Id = EAdjustmentParameters.IMAGE_ADJUST_22_CROP_RATIO;
            dropDnListAspect.Enabled = true;
		    
		    this.HandleMoveForward += MoveForward;
            this.HandleMoveBackward += MoveBackward;
            this.HandlerBox.KeyPressed += KeyDown;
            

            // update screen display state variables
            this.m_preDisplayRatio = E_ZOOM_SIZE.E_ZOOM_SIZE_ORIGINAL;

            var ver = new Foundation.NSProcessInfo();
            int minorVersion = (int)ver.OperatingSystemVersion.Minor;
        }
        /*20250418M10SIteration_A020end*/

        private int cancelCallBack(E_AppCtrlID iCtrlID)
        {
            // The returned value stays 0 on every path. A request takes effect through
            // m_cancelValue or through the work done in cancelFunc.
            int result = 0;
            switch (iCtrlID)
            {
                // CANCEL only copies the main process's current cancel ID into m_cancelValue. No
                // UI work happens for it.
                case E_AppCtrlID.APP_CTRL_ID_CANCEL:
                    m_cancelValue = m_MP.iApp2DllCancelID;
                    break;
                case E_AppCtrlID.APP_CTRL_ID_CLOSE:
                case E_AppCtrlID.APP_CTRL_ID_NEXT_IMAGE:
                case E_AppCtrlID.APP_CTRL_ID_PRINT:
                case E_AppCtrlID.APP_CTRL_ID_SAVE:
                    // These four requests close windows, load images, print or save, so they go
                    // through InvokeOnMainThread and cancelFunc runs on the UI thread.
                    UIKit.UIApplication.SharedApplication.InvokeOnMainThread(() =>
                    {
                        cancelFunc(iCtrlID);
                    });
                    break;
                // INIT clears any recorded cancel ID. Other IDs, FULLRES among them, match no case
                // here and are only logged.
                case E_AppCtrlID.APP_CTRL_ID_INIT:
                    m_cancelValue = 0;
                    break;
            }
            LanveNorUtility.Log("cancelCallBack()：iCtrlID[" + iCtrlID.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "]", false);
            return result;
        }

        /// <summary>
        /// True while cancelFunc is working through its switch. It is set just before the switch
        /// and cleared just after it.
        /// </summary>
        public bool IsCancelFuncProcessing
        {
            get { return _bCancelFuncProcessing; }
        }

        private void cancelFunc(E_AppCtrlID iCtrlID)
        {
            LanveNorUtility.Log("iCtrlID[" + iCtrlID.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "]", false);
            try
            {
                _bCancelFuncProcessing = true;
                AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
                switch (iCtrlID)
                {
                    case E_AppCtrlID.APP_CTRL_ID_CLOSE:
                        // If the application is already shutting down, WillTerminate runs first
                        // and then the MAUI application quits. Otherwise only this review window
                        // is closed, by sending closeReviewWindow: to the delegate with the page's
                        // native view as the argument.
                        if (appDelegate.bAppClosing)
                        {
                            appDelegate.WillTerminate(UIKit.UIApplication.SharedApplication);
                            Microsoft.Maui.Controls.Application.Current.Quit();
                        }
                        else
                        {
                            appDelegate.PerformSelector(new ObjCRuntime.Selector("closeReviewWindow:"), Handler?.PlatformView as Foundation.NSObject, 0);
                        }
                        break;
                    case E_AppCtrlID.APP_CTRL_ID_NEXT_IMAGE:
                        CtmTextStepper fileIdxStepper = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
                        // A reserved item takes priority over the file list. It is opened with the
                        // PRE_REVIEW filter mode and -1 as the last argument.
                        if (ReservedItem != null)
                        {
                            LanveNorUtility.Log("***** reload by cancelFunc start", false);
                            if (BusinessLogic.canReadFile(ReservedItem))
                            {
                                appDelegate.OpenDocumentItem(ReservedItem, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW, -1);
                                ReservedItem = null;
                            }
                            else
                            {
                                // Only one retry is made. The sleep blocks the calling thread,
                                // which here is the UI thread, so the window does not respond for
                                // those two seconds.
                                LanveNorUtility.Log("***** reload by cancelFunc still failed. So wait 2sec and retry", false);
                                System.Threading.Thread.Sleep(2000);
                                if (BusinessLogic.canReadFile(ReservedItem))
                                {
                                    LanveNorUtility.Log("***** After 2sec waiting, we can Open this file!!", false);
                                    appDelegate.OpenDocumentItem(ReservedItem, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW, -1);
                                }
                                // ReservedItem is cleared whether or not the second attempt opened
                                // the file, so the same item is never retried a third time.
                                ReservedItem = null;
                            }
                        }
                        else if (fileIdxStepper.MaxValue > 1)
                        {
                            // When there is no reserved item and the list has more than one file,
                            // the stepper's 1-based value minus one is the current zero-based
                            // index. For example, a stepper at 3 requests index 2, which reloads
                            // the item at the current position.
                            closePreference();
                            appDelegate.RequestMoveListViewItem(fileIdxStepper.IntValue - 1);
                        }
                        break;
                    case E_AppCtrlID.APP_CTRL_ID_PRINT:
                        // Print and save requests are passed straight to the main process object.
                        m_MP.PrintImage_Load();
                        break;
                    case E_AppCtrlID.APP_CTRL_ID_SAVE:
                        m_MP.SaveBtnOkEnabledTrue();
                        break;
                    case E_AppCtrlID.APP_CTRL_ID_FULLRES:
                        // FULLRES acts on the dialog only when one exists and did not start as an
                        // interrupt. It resets the dialog's step to 0, finishes it, and then flips
                        // m_bFullResMode. The full-res button ends up enabled in both branches.
                        if (m_dialogFullResCtrl != null && !m_dialogFullResCtrl.isInterruptStart)
                        {
                            m_dialogFullResCtrl.iStep = 0;
                            m_dialogFullResCtrl.FinishCtl();
                            if (m_bFullResMode)
                            {
                                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;
                                m_bFullResMode = false;
                            }
                            else
                            {
                                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;
                                m_bFullResMode = true;
                                // Turning full-res mode back on restores the magnification, review
                                // mode and scroll-view frame from their backups.
                                pictureBox.Magnification = m_fZoomRatioBackup;
                                m_mode = m_bFitinBackup;
                                pictureBox.EnclosingScrollView.Frame = m_BoundsBackup;
                                // Fit-in mode shows the zoom stepper as a rate, and other modes
                                // show it as a scale. The stepper and the zoom control then get
                                // the restored magnification, so the toolbar matches the picture.
                                if (m_mode == EReviewMode.Fitin)
                                {
                                    pictureBox.FitIn = true;
                                    frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).DisplayType = CtmTextStepper.TYPES.RATE;
                                }
                                else
                                {
                                    pictureBox.FitIn = false;
                                    frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).DisplayType = CtmTextStepper.TYPES.SCALE;
                                }
                                frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).FloatValue = pictureBox.Magnification;
                                frmToolStripTop.ImageZoomRController().Zoom(pictureBox.Magnification);
                            }
                        }
                        // This check runs apart from the dialog branch. Outside FULLRES window
                        // status, when the developing designation is 1, the button is forced on
                        // and full-res mode is forced off.
                        if (m_eRevWindowSts != E_RevWindowStatus.FULLRES && m_AdjustParam.uiDevelopingDesignation == 1u)
                        {
                            frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;
                            m_bFullResMode = false;
                        }
                        break;
                }
                _bCancelFuncProcessing = false;
            }
            catch (LanveNorException ex)
            {
                // A LanveNorException keeps its type when it passes out. Any other exception is
                // wrapped with the SYSSIGMASPC_WNDW ID and the SYSSIGMASPC_CANCEL name as its
                // message.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new LanveNorException(E_ErrMsgID.SYSSIGMASPC_WNDW, E_ErrMsgID.SYSSIGMASPC_CANCEL.ToString(), ex);
            }
        }

        /// <summary>
        /// Nothing happens at the first file, or when FuncMenuEnable refuses a page change for the
        /// current item, loupe lock and duplicate state.
        /// </summary>
        public void MoveBackward(object sender)
        {
            CtmTextStepper fileIdxStepper = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
            if (fileIdxStepper.IntValue == fileIdxStepper.MinValue)
            {
                return;
            }
            if (!FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLoupeLocking, duplicateImage == DuplicateImage.Duplicate))
            {
                return;
            }
            // If no page-move request is executing, pending request info is cleared and the
            // delegate selects the previous item. Otherwise only the display and the stepper move,
            // so the stepper can run ahead of the loaded image.
            if (m_MP.getRequestProcessExecute(E_RPEventID.RP_EVENT_MOVE_PAGE, null) != EReturnStatus.EXECUTING)
            {
                m_MP.delRequestProcessExecuteInfo();
                // The stepper is 1-based and the list is 0-based. For example, a stepper at 5
                // gives index 3, which is the fourth item.
                int prevIndex = (fileIdxStepper.IntValue - 1) - 1;
                (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).RequestMoveListViewItem(prevIndex);
            }
            else
            {
                UpdateDisplayChanged();
                fileIdxStepper.IntValue -= 1;
            }
            // closePreference runs on both paths but not after the early returns.
            closePreference();
        }

        /// <summary>
        /// This mirrors MoveBackward, with the stop check at the stepper's maximum.
        /// </summary>
        public void MoveForward(object sender)
        {
            CtmTextStepper fileIdxStepper = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
            if (fileIdxStepper.IntValue == fileIdxStepper.MaxValue)
            {
                return;
            }
            if (!FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, IsLoupeLocking, duplicateImage == DuplicateImage.Duplicate))
            {
                return;
            }
            if (m_MP.getRequestProcessExecute(E_RPEventID.RP_EVENT_MOVE_PAGE, null) != EReturnStatus.EXECUTING)
            {
                m_MP.delRequestProcessExecuteInfo();
                // For example, a stepper at 2 (index 1) gives index 2, which is the third item.
                int nextIndex = (fileIdxStepper.IntValue - 1) + 1;
                (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).RequestMoveListViewItem(nextIndex);
            }
            else
            {
                UpdateDisplayChanged();
                fileIdxStepper.IntValue += 1;
            }
            closePreference();
        }

        public void AdjustmentSetting(Foundation.NSObject sender)
        {
            UIKit.UICommand command = sender as UIKit.UICommand;
            EmFilterMode filterMode = EmFilterMode.NONE;
            E_SPPA_SELECT_GROUP sppaGroup = E_SPPA_SELECT_GROUP.NONE;
            // The menu command's PropertyList carries the tag as an NSNumber. Tags 0 to 2 select a
            // section, 3 selects modified, 4 selects favorite, and any other tag leaves the filter
            // at NONE.
            int tag = (int)(command.PropertyList as Foundation.NSNumber);
            switch (tag)
            {
                case 0:
                case 1:
                case 2:
                    filterMode = EmFilterMode.SECTION;
                    // Section groups start one above the tag, so tag 0 maps to group value 1.
                    sppaGroup = (E_SPPA_SELECT_GROUP)(tag + 1);
                    break;
                case 3:
                    filterMode = EmFilterMode.MODIFIED;
                    break;
                case 4:
                    filterMode = EmFilterMode.FAVORITE;
                    break;
            }
            // The section is applied first, and only for images that allow SPPA selection and only
            // when the group actually changes. The change handler is called directly to apply it.
            if (BusinessLogic.CanSppaSelect(m_item.imageFileInfoItem.imageFileInfo) && sppaGroup != E_SPPA_SELECT_GROUP.NONE && rvToolController.eSppaSection != sppaGroup)
            {
                rvToolController.eSppaSection = sppaGroup;
                HandleAdjustSectionChanged(rvToolController, null);
            }
            // The filter mode is set only when it differs. An unrecognised tag switches the filter
            // to NONE.
            if (rvToolController.FilterMode != filterMode)
            {
                rvToolController.FilterMode = filterMode;
                HandleFilterModeChanged(rvToolController, null);
            }
        }

        public void ToggleDisplayWarning(Foundation.NSObject sender)
        {
            // The flipped flag is stored in the guide's parameter set, which is assigned back to
            // m_Guide before the checkbox is updated to match.
            bool bWarning = !m_GuideCtlParam.bWarning;
            m_GuideCtlParam.bWarning = bWarning;
            m_Guide.GuideParam = m_GuideCtlParam;
            m_Guide.updateWarningCheckBox(bWarning);
        }

        public void ToggleShowHideAdjustPanel(object sender)
        {
            // The flag flips before the null check, so a call made before the palette or
            // capability data exists still changes the state the next call sees.
            m_bShowHideAdjust = !m_bShowHideAdjust;
            if (m_AdjustPalette1Controller == null || m_capability == null)
            {
                return;
            }
            bool bPalette1Floating = false;
            bool bPalette2Floating = false;
            // A floating palette receives the current capability and adjustment parameters before
            // it is brought to the front, and is ordered out when hidden. A docked palette is
            // restored into, or saved out of, its section bar.
            if (!m_AdjustPalette1Controller.IsDocking)
            {
                if (m_bShowHideAdjust)
                {
                    m_AdjustPalette1Controller.CapabilityData = m_capability;
                    m_AdjustPalette1Controller.AdjustParams = m_AdjustParam;
                    m_AdjustPalette1Controller.Window_OrderFront(this);
                }
                else
                {
                    m_AdjustPalette1Controller.Window_OrderOut(this);
                }
                bPalette1Floating = true;
            }
            else if (m_bShowHideAdjust)
            {
                PaletteRestore(CtmSectionBar.PALETTE_TYPE.PALETTE1, m_AdjustPalette1Controller.IsDockRight);
            }
            else
            {
                PaletteSave(CtmSectionBar.PALETTE_TYPE.PALETTE1, m_AdjustPalette1Controller.IsDockRight, true);
            }
            // Palette 2 is restored only when it reports valid panels. If it does not, it takes
            // the save path even when showing is requested.
            if (!m_AdjustPalette2Controller.IsDocking)
            {
                if (m_bShowHideAdjust)
                {
                    m_AdjustPalette2Controller.CapabilityData = m_capability;
                    m_AdjustPalette2Controller.AdjustParams = m_AdjustParam;
                    m_AdjustPalette2Controller.Window_OrderFront(this);
                }
                else
                {
                    m_AdjustPalette2Controller.Window_OrderOut(this);
                }
                bPalette2Floating = true;
            }
            else if (m_bShowHideAdjust && m_AdjustPalette2Controller.IsValidPanels())
            {
                PaletteRestore(CtmSectionBar.PALETTE_TYPE.PALETTE2, m_AdjustPalette2Controller.IsDockRight);
            }
            else
            {
                PaletteSave(CtmSectionBar.PALETTE_TYPE.PALETTE2, m_AdjustPalette2Controller.IsDockRight, true);
            }
            // The docked layout is refreshed when at least one palette is docked. It stays visible
            // while either the adjustment or the guide panel is shown.
            if (!bPalette1Floating || !bPalette2Floating)
            {
                updateDockingPalette(m_bShowHideAdjust || m_bShowHideGuide, true);
            }
        }

        public void ToggleShowHideGuidePanel(object sender)
        {
            // A floating guide is only brought to the front or ordered out, and the method returns
            // without refreshing the docked layout.
            m_bShowHideGuide = !m_bShowHideGuide;
            if (!m_Guide.IsDocking)
            {
                if (m_bShowHideGuide)
                {
                    m_Guide.Window_OrderFront(this);
                    return;
                }
                m_Guide.Window_OrderOut(this);
                return;
            }
            if (m_bShowHideGuide)
            {
                PaletteRestore(CtmSectionBar.PALETTE_TYPE.GUIDE, m_Guide.IsDockRight);
            }
            else
            {
                PaletteSave(CtmSectionBar.PALETTE_TYPE.GUIDE, m_Guide.IsDockRight, true);
            }
            // The docked layout stays visible if either panel is still shown.
            updateDockingPalette(m_bShowHideAdjust || m_bShowHideGuide, true);
        }
	}
}
