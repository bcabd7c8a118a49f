/*
 * Drives image editing and view control for the review page on the Apple platform. A timer
 * callback takes a snapshot of the pending adjustment parameters, chooses a development mode from
 * the loupe lock state, quick mode and file type, and sends one edit request to the main process.
 * Picker, loupe lock and zoom actions share m_GuideCtlParam and pictureBox state, and picker
 * changes are pushed to both adjustment palettes and the guide. Zoom commands set a toolbar
 * stepper value and pass it through HandleStepValueChanged, and the full-resolution toggle runs a
 * modal progress dialog around an edit request. Adjustment settings are imported and exported as
 * XML through a native panel, and the other members refresh status icons and close the window.
 */
namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindow : Microsoft.Maui.Controls.ContentPage, IWindowDelegate , LanveNor.Ui.Control.IToolbarItemValidation
	{
        #region private
        /// <summary>
        /// Timer callback that sends the accumulated adjustment changes as one edit request. The
        /// timer field is cleared first, so a running timer is never referenced after it fires.
        /// While the main process reports a quick run in progress, the callback schedules itself
        /// again 0.3 seconds later and sends nothing. It repeats this until the quick run ends, so
        /// requests are deferred and never interleaved with it.
        /// </summary>
        private void tickAdjustParamSend(Foundation.NSObject sender)
        {
            LanveNor.Common.LanveNorUtility.Log(".........Timer End", false);
            m_AdjustChangeTimer = null;
            if (m_MP.isRunQuick)
            {
                m_AdjustChangeTimer = Foundation.NSTimer.CreateScheduledTimer(0.3f, a => { tickAdjustParamSend(null); });
                System.Console.WriteLine("やり直し");
                return;
            }

            pictureBox.ScrollPointAfterAspectRatioChanged = Microsoft.Maui.Graphics.Point.Zero;

            // The work is done on a clone, so the presence masks on m_AdjustParam can be cleared
            // further down without losing the flags this request carries.
            LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters param = m_AdjustParam.clone();

            // With no fields at all there is nothing to develop, so the masks are cleared and no
            // request is issued.
            if (param.usNumberOfFieldsInner == 0)
            {
                //何もパラメータが無いときは終了
                m_AdjustParam.ulFieldPresents0 = 0;
                m_AdjustParam.ulFieldPresents1 = 0;
                m_AdjustParam.ulFieldPresents2 = 0;
                m_AdjustParam.ulFieldPresents3 = 0;
                m_AdjustParam.ulFieldPresents4 = 0;
                m_AdjustParam.ulFieldPresents5 = 0;
                return;
            }

            // No field flagged as changed and no forced update pending means a request would
            // change nothing. The masks are reset so the next pass starts from zero.
            if ((param.ulFieldPresents0 == 0) && (param.ulFieldPresents1 == 0) &&
                (param.ulFieldPresents2 == 0) && (param.ulFieldPresents3 == 0) && (param.ulFieldPresents4 == 0) && (param.ulFieldPresents5 == 0)
                && (m_bNeedUpdate == false))
            {
                m_AdjustParam.ulFieldPresents0 = 0;
                m_AdjustParam.ulFieldPresents1 = 0;
                m_AdjustParam.ulFieldPresents2 = 0;
                m_AdjustParam.ulFieldPresents3 = 0;
                m_AdjustParam.ulFieldPresents4 = 0;
                m_AdjustParam.ulFieldPresents5 = 0;
                return;
            }

            // ManageNumber is one-based while the window info slots are zero-based. For example,
            // window 1 uses slot 0, both here and in the getEditImage arguments below.
            m_MP.setAjustmentValue(ManageNumber - 1);

            // From here on, m_AdjustParam collects only changes made after this snapshot, while
            // param still holds the flags being sent.
            m_AdjustParam.ulFieldPresents0 = 0;
            m_AdjustParam.ulFieldPresents1 = 0;
            m_AdjustParam.ulFieldPresents2 = 0;
            m_AdjustParam.ulFieldPresents3 = 0;
            m_AdjustParam.ulFieldPresents4 = 0;
            m_AdjustParam.ulFieldPresents5 = 0;

            m_bHistogramUpdate = isHistogramUpdate(param);
            System.Console.WriteLine("m_bHistogramUpdate:{0}, FieldPresents0:{1}, FieldPresents1:{2}, FieldPresents2:{3}, FieldPresents3:{4}, FieldPresents4:{5}, FieldPresents4:{6}",
                m_bHistogramUpdate, param.ulFieldPresents0, param.ulFieldPresents1, param.ulFieldPresents2, param.ulFieldPresents3, param.ulFieldPresents4, param.ulFieldPresents5);

            // Development mode is chosen in order: a fixed loupe lock first, then a snapshot
            // already marked HandQ, then the standard path.
            if (m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_FIXED)
            {
                param.uiDevelopingDesignation = (uint)LanveNor.Common.Constants.E_ReviewR_DevelopMode.E_ReviewR_DevelopMode_ReviewMode_Loupe;
                // A fixed loupe lock always requests a square frame, with both width and height
                // set to DNG_FRAME_FIX_PREVIEW_WIDTH and both size bits flagged.
                param.ulFieldPresents0 = (uint)(param.ulFieldPresents0 | (uint)LanveNor.Common.EAdjustmentParametersUpper.usWidth_Bit);
                param.ulFieldPresents0 = (uint)(param.ulFieldPresents0 | (uint)LanveNor.Common.EAdjustmentParametersUpper.usHeight_Bit);
                param.usWidth = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;
                param.usHeight = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;
            }
            else if (param.uiDevelopingDesignation == (uint)LanveNor.Common.Constants.E_ReviewR_DevelopMode.E_ReviewR_DevelopMode_HandQ)
            {
                // Only when the 64-width magnification field changed does the main process decide
                // whether this quick request is needed. A HANDQ_NEEDLESS answer ends the tick
                // without sending anything.
                if (LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresents(param, LanveNor.Common.EAdjustmentParameters.SWA_MAGNIFICATION_64_WIDTH) == true)
                {
                    if( (ushort)LanveNor.Common.RV_Error.E_ReviewR_RV_HANDQ_NEEDLESS == callMainProcessDecision(ref param, true))
                        return;
                }

                // The quick parameters are copied before the zoom bits are forced, so
                // m_QuickAdjustParam holds the post-snapshot state.
                m_QuickAdjustParam = m_AdjustParam.clone();
                // In HandQ mode the zoom rectangle, display rectangle and magnification are always
                // sent, whether or not they changed.
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOMRECT_LEFT_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOMRECT_TOP_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOMRECT_RIGHT_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOMRECT_BOTTOM_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOM_DISPLAY_LEFT_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOM_DISPLAY_TOP_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOM_DISPLAY_RIGHT_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_ZOOM_DISPLAY_BOTTOM_BIT;
                param.ulFieldPresents3 |= (uint)LanveNor.Common.EAdjustmentParameters.SWA_MAGNIFICATION_BIT;

                // The zoom values in param, including any that callMainProcessDecision may have
                // written through ref, are copied back to m_AdjustParam so that later snapshots
                // start from the geometry that was sent.
                m_AdjustParam.srDisplayRatio = param.srDisplayRatio;
                m_AdjustParam.usZoomLeft = param.usZoomLeft;
                m_AdjustParam.usZoomTop = param.usZoomTop;
                m_AdjustParam.usZoomRight = param.usZoomRight;
                m_AdjustParam.usZoomBottom = param.usZoomBottom;
                m_AdjustParam.usZoomDisplayLeft = param.usZoomDisplayLeft;
                m_AdjustParam.usZoomDisplayTop = param.usZoomDisplayTop;
                m_AdjustParam.usZoomDisplayRight = param.usZoomDisplayRight;
                m_AdjustParam.usZoomDisplayBottom = param.usZoomDisplayBottom;
            }
            else
            {
                // Outside a fixed loupe lock, every side of the loupe lock rectangle is set to -1.
                param.rcLoupeLockImagePixel.top = -1;
                param.rcLoupeLockImagePixel.left = -1;
                param.rcLoupeLockImagePixel.right = -1;
                param.rcLoupeLockImagePixel.bottom = -1;
                
                // The requested output size is derived from the picture box's pixel size through
                // CalcuImageSize.
                CoreGraphics.CGSize imageEditSize = (CoreGraphics.CGSize)pictureBox.PixelSize;
                imageEditSize = (CoreGraphics.CGSize)CalcuImageSize(imageEditSize.Width, imageEditSize.Height);
                // The size bits are set on m_AdjustParam, whose masks were just cleared, so they
                // stay flagged for the next pass. param itself receives the new width and height
                // unconditionally.
                if (m_AdjustParam.usWidth != (ushort)imageEditSize.Width)
                {
                    m_AdjustParam.ulFieldPresents0 = (uint)(m_AdjustParam.ulFieldPresents0 | (uint)LanveNor.Common.EAdjustmentParametersUpper.usWidth_Bit);
                }
                if (m_AdjustParam.usHeight != (ushort)imageEditSize.Height)
                {
                    m_AdjustParam.ulFieldPresents0 = (uint)(m_AdjustParam.ulFieldPresents0 | (uint)LanveNor.Common.EAdjustmentParametersUpper.usHeight_Bit);
                }
                param.usWidth = (ushort)imageEditSize.Width;
                param.usHeight = (ushort)imageEditSize.Height;

                bool bCallMainProcessDecision = false;
                // The two JPEG file types let the main process decide the mode.
                if ((m_item.imageFileInfoItem.imageFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.DORTANEX_FILETYPE_THUMBNAIL_ONLY_JPEG)
                    || (m_item.imageFileInfoItem.imageFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.DORTANEX_FILETYPE_STANDARD_JPEG))
                {
                    bCallMainProcessDecision = true;
                }

                uint format = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
                // Data formats 35 to 42 inclusive also defer to the main process and keep the
                // designation already in param. Any other format gets Full or Standard review
                // mode, depending on m_bFullResMode. A JPEG whose format is outside that range
                // gets both treatments.
                if ((format >= 35u) && (format <= 42u))
                {
                    bCallMainProcessDecision = true;
                }
                else
                {
                    if (m_bFullResMode)
                    {
                        param.uiDevelopingDesignation = (uint)LanveNor.Common.Constants.E_ReviewR_DevelopMode.E_ReviewR_DevelopMode_ReviewMode_Full;
                    }
                    else
                    {
                        param.uiDevelopingDesignation = (uint)LanveNor.Common.Constants.E_ReviewR_DevelopMode.E_ReviewR_DevelopMode_ReviewMode_Standard;
                    }
                }

                if (bCallMainProcessDecision)
                {
                    // The same NEEDLESS short-circuit applies here. If the main process switched
                    // the request to HandQ, the quick parameters are recorded as in the HandQ
                    // branch.
                    if ((ushort)LanveNor.Common.RV_Error.E_ReviewR_RV_HANDQ_NEEDLESS == callMainProcessDecision(ref param, true))
                        return;
                    if (param.uiDevelopingDesignation == (uint)LanveNor.Common.Constants.E_ReviewR_DevelopMode.E_ReviewR_DevelopMode_HandQ)
                    {
                        m_QuickAdjustParam = m_AdjustParam.clone();
                    }
                }
            }
            // The cancel callback is installed globally before the request, so a cancel during
            // this edit goes to this window.
            LanveNor.Main.MainProcess.CancelManager.funcCancelCallBack = m_funcCancelCallBack;
            // Input image, lens info and input rectangle come from this window's slot.
            // ImageEditEndCallBack receives the result, and _gchSelf is passed as the context
            // pointer.
            m_MP.getEditImage(LanveNor.Common.E_RPEventID.E_ReviewR_EventID_ImageEdit, param, m_item.imageFileInfoItem.imageFileInfo, ReviewWindow.ProgressBarCallBack, (System.IntPtr)_gchSelf, ImageEditEndCallBack,
                            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage,
                            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo,
                            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel,
                            this, FilterMode);
        }

        /// <summary>
        /// The first adjustment palette's active state is reset only while adjustments are shown. A
        /// docked palette is reset against this page, and a floating palette is reset on its own.
        /// </summary>
        private void resetPalleteCtrlActive()
        {
            if (m_bShowHideAdjust)
            {
                if (m_AdjustPalette1Controller.IsDocking)
                {
                    m_AdjustPalette1Controller.ResetActiveDocing(this);
                }
                else
                {
                    m_AdjustPalette1Controller.ResetActiveNonDocing();
                }
            }
        }

        /// <summary>
        /// Switches between mono and color processing when the changed ruler item is the
        /// process-mode entry (m_iRulerInLinePos). Each mode keeps its own tool section and picker
        /// mode. The outgoing mode's picker status is saved, and the incoming mode's section and
        /// picker are restored.
        /// </summary>
        private void checkProcessMode(LanveNor.Common.EAdjustmentParameters id, LanveNor.Ui.AdustPalette.AdjustChangeParam param, LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam)
        {
            // ProcessMode変更
            if (id == (LanveNor.Common.EAdjustmentParameters)m_iRulerInLinePos)
            {
                // usValue 0 means leaving mono, so the current picker mode is stored under
                // monoMode before switching to color. Any other value stores it under colorMode.
                revParam.setPickerStatus(param.usValue == 0 ? LanveNor.Common.EProcessMode.monoMode : LanveNor.Common.EProcessMode.colorMode, pictureBox.ePickerMode);
                if (param.usValue == 0)
                {
                    // The current section is remembered for mono, and the saved color section is
                    // restored.
                    m_eMonoSection = rvToolController.eSppaSection;
                    rvToolController.eSppaSection = m_eColorSection;
                    pictureBox.bColorPalette = true;
                    pictureBox.ePickerMode = revParam.getPickerStatus(LanveNor.Common.EProcessMode.colorMode, m_capability);
                }
                else
                {
                    // The mirror case: the current section is kept as the color section, and the
                    // saved mono section is restored.
                    m_eColorSection = rvToolController.eSppaSection;
                    rvToolController.eSppaSection = m_eMonoSection;
                    pictureBox.bColorPalette = false;
                    pictureBox.ePickerMode = revParam.getPickerStatus(LanveNor.Common.EProcessMode.monoMode, m_capability);
                }
                // The guide is refreshed so that it shows the new picker mode.
                UpdatedPickerMode(true);
            }
        }

        /**
         * ピッカー（ホワイトバランス、分光、色相、色彩）実装（2015.03.25）
         */
        public void HandlePickerClicked( LanveNor.Common.E_SELF_ADJ mode, bool state )
        {
            // Turning a picker off sets PickerMode to -1 cast to E_SELF_ADJ.
            if( !state )
            {
                pictureBox.PickerMode = (LanveNor.Common.E_SELF_ADJ)(-1);
            }
            else
            {
                // モード解除
                if( m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_CURRENT )
                {
                    // A picker cannot run alongside a current loupe lock, so the lock is released
                    // and the loupe image discarded before the picker mode is applied.
                    m_GuideCtlParam.eLoupeLockStatus = LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_RELEASE;
                    eLoupeLockMode = LanveNor.Ui.Common.ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
                    changeLoupeLockMode();
                    m_GuideCtlParam.bLoupeLockMode = false;
                    m_Guide.GuideParam = m_GuideCtlParam;

                    // LoupeLockMode is recomputed from the status as it stands after
                    // changeLoupeLockMode has run.
                    pictureBox.LoupeLockMode = ( 
                                                ( m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_CURRENT ) ||
                                                ( m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_FIXED ) 
                                               );
                    DisposeLoupeImage( false );
                }
                pictureBox.PickerMode = mode;
            }
            // The palettes and the guide are updated on both paths, on and off.
            UpdatedPickerMode(true);

			// Pickerボタンを押下すると、他のWindowがキーWindowになってしまうため、キーWindowの設定を戻しておく（実装漏れ）
			UIKit.UIWindow window = ((Microsoft.Maui.Controls.Element)this.Window).Handler?.PlatformView as UIKit.UIWindow;
			// When the page has no native window handler, nothing is made key.
			window?.MakeKeyAndVisible();
		}

        /** UIにピッカーの状態を反映して再描画*/
        private void UpdatedPickerMode(bool bGuideUpdate = false)
        {
            // Copies the picker mode into the guide parameters. Any valid picker mode releases a
            // current or fixed loupe lock through HandleLoupeLockModeChanged, keeping picker and
            // loupe lock mutually exclusive.
            m_GuideCtlParam.ePickerMode = pictureBox.ePickerMode;
            if( m_GuideCtlParam.ePickerMode != LanveNor.Common.E_SELF_ADJ.SELF_ADJ_MODE_INVALID)
            {
                if (
                     ( m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_CURRENT ) ||
                     ( m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_FIXED ) 
                   )
                {
                    m_GuideCtlParam.bLoupeLockMode = false;
                    m_GuideCtlParam.eLoupeLockStatus = LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_RELEASE;
                    HandleLoupeLockModeChanged(this, null);
                }
            }
            // Every panel in both adjustment palettes receives the new picker mode. The guide is
            // refreshed only when bGuideUpdate is set.
            foreach (LanveNor.Ui.AdustPalette.CtmPalettePanel panel in m_AdjustPalette1Controller.PanelControllers)
            {

                panel.UpdatedPickerMode( pictureBox.ePickerMode );
            }
            foreach (LanveNor.Ui.AdustPalette.CtmPalettePanel panel in m_AdjustPalette2Controller.PanelControllers)
            {

                panel.UpdatedPickerMode( pictureBox.ePickerMode );
            }
            if( bGuideUpdate )
            {
                m_Guide.setGuideNaviUpdate( m_GuideCtlParam );
            }
        }
        #endregion

        #region public

        /// <summary>
        /// Switches to fit-in display. The picture-frame-changed handler is suppressed while the
        /// mode, zoom stepper and redraw request change together, then re-enabled.
        /// </summary>
        public void actionFitIn()
        {
            _bDisableHandlePictureFrameChanged = true;
            m_mouseSts = MouseState.Stay;
            DisposeLoupeImage(false);
            m_mode = EReviewMode.Fitin;
            pictureBox.FitIn = true;
            // The zoom control is driven with the fit-in stepper's current value, and a
            // redraw-resize edit then requests the image at the new size.
            frmToolStripTop.ImageZoomRController().Zoom(frmToolStripTop.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_FITIN).FloatValue);
            getEditImageRequest(LanveNor.Common.E_RPEventID.E_ReviewR_EventID_RedrawResize);
            _bDisableHandlePictureFrameChanged = false;
        }

        /// <summary>
        /// Shows the image at same size by setting the fit-in stepper to 1 and taking the normal
        /// stepper-change path. The origin is set to (-1, -1) first, and the loupe image is
        /// discarded.
        /// </summary>
        public void actionSameSize()
        {
            m_mouseSts = MouseState.Stay;
            OriginXY.X = -1.0;
            OriginXY.Y = -1.0;
            DisposeLoupeImage(false);
            LanveNor.Ui.UiParts.CtmTextStepper sender = frmToolStripTop.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_FITIN);
            sender.IntValue = 1;
            HandleStepValueChanged(sender, null, false);
        }

        /// <summary>
        /// An invalid size is ignored. Otherwise the stepper value is looked up in m_zoomValue by
        /// the enum value. m_preDisplayRatio is recorded only after HandleStepValueChanged returns.
        /// </summary>
        public void actionZoomSize(LanveNor.Common.E_ZOOM_SIZE eSize, bool clickd=false)
        {
            if (eSize == LanveNor.Common.E_ZOOM_SIZE.ZOOM_SIZE_INVALID)
            {
                return;
            }
            m_mouseSts = MouseState.Stay;
            DisposeLoupeImage(false);
            LanveNor.Ui.UiParts.CtmTextStepper sender = frmToolStripTop.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_FITIN);
            sender.IntValue = m_zoomValue[(int)eSize];
            HandleStepValueChanged(sender, null, clickd);
            m_preDisplayRatio = eSize;
        }

        /// <summary>
        /// Sets the loupe stepper to (enum value + 1) × 100 and applies it through
        /// HandleStepValueChanged. For example, enum value 0 gives 100 and enum value 2 gives 300.
        /// The invalid size is ignored.
        /// </summary>
        public void actionLoupeSize(LanveNor.Common.E_LOUPE_SIZE eSize)
        {
            if (eSize == LanveNor.Common.E_LOUPE_SIZE.LOUPE_SIZE_INVALID)
            {
                return;
            }
            LanveNor.Ui.UiParts.CtmTextStepper sender = frmToolStripTop.TextStepController(LanveNor.Ui.Control.CtmToolStrip.ECommands.TEXTSTEPID_LOUPE);
            sender.IntValue = ((int)eSize + 1) * 100;
            HandleStepValueChanged(sender, null, false);
        }

        /// <summary>
        /// Toggles full-resolution mode, then issues an edit and shows a modal progress dialog
        /// until it closes.
        /// </summary>
        public async void actionFullRes()
        {
            if( m_bFullResMode )
            {
                // When the loupe is shown, any current or fixed lock is released first, then the
                // loupe is toggled.
                if( IsDisplayLoupe )
                {
                    if ( ( m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_CURRENT ) ||
                         ( m_GuideCtlParam.eLoupeLockStatus == LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_FIXED ) 
                       )
                    {
                        m_GuideCtlParam.bLoupeLockMode = false;
                        m_GuideCtlParam.eLoupeLockStatus = LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_RELEASE;
                        HandleLoupeLockModeChanged(this, null);
                    }
                    ToggleDisplayLoupe(this);
                }
                m_bFullResMode = false;
                uint format = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
                // For data formats outside 35 to 42, pictureBox.isMerrill follows the
                // bMerrillFullRes preference.
                if ((format < 35u) || (format > 42u))
                {
                    if (LanveNor.Ui.Common.CommonPreference.bMerrillFullRes == false)
                    {
                        pictureBox.isMerrill = false;
                    }
                    else
                    {
                        pictureBox.isMerrill = true;
                    }
                }

                frmToolStripTop.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;
                // Magnification, display mode and the scroll view frame are backed up before
                // fit-in is forced. Zoom and loupe controls are disabled in this branch.
                m_fZoomRatioBackup = pictureBox.Magnification;
                m_bFitinBackup = m_mode;
                Microsoft.Maui.Controls.ScrollView scrollView = pictureBox.EnclosingScrollView;
                m_BoundsBackup = ((Microsoft.Maui.Controls.VisualElement)scrollView).Frame;
                m_mode = EReviewMode.Fitin;
                pictureBox.FitIn = true;
                setStatusZoomCtl(false);
                setStatusLoupeCtl(false);
            }
            else
            {
                // Entering full resolution clears isMerrill and disables the full-resolution
                // button.
                m_bFullResMode = true;
                pictureBox.isMerrill = false;
                frmToolStripTop.Button(LanveNor.Ui.Control.CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = false;
            }

            m_dialogFullResCtrl = new LanveNor.Ui.Forms.ProgressStatusDialogRevWindowFullRes(new ProgressStatusDialogRevWindowFullRes.DelegateProgressBarFunc(ProgressBarCallBack), LanveNor.Main.MainProcess.CancelManager.funcCancelCallBack);
            // When checkFuncImage reports true, the dialog is marked to start interrupted and no
            // edit request is made here. Otherwise an ImageEdit request is issued before the
            // dialog opens.
            if (m_MP.checkFuncImage())
            {
                m_dialogFullResCtrl.isInterruptStart = true;
            }
            else
            {
                getEditImageRequest(LanveNor.Common.E_RPEventID.E_ReviewR_EventID_ImageEdit);
            }
            CtmModalWnd wnd = new CtmModalWnd(m_dialogFullResCtrl);

            wnd.ParentWnd = Window;
            // The dialog reference is cleared only after the modal run completes.
            await wnd.RunModal();
            m_dialogFullResCtrl = null;
        }

        /// <summary>
        /// Reacts to an aspect or crop change. The crop size is width = right − left and height =
        /// bottom − top. For example, left 100, right 700, top 50 and bottom 450 give 600 × 400.
        /// </summary>
        private void ctmCmbAspectSetting1_ChangeAspectRatio(LanveNor.Ui.Control.CtmCmbAspectSetting sender)
        {
            // Nothing happens unless the crop size, the trimming edges or the picture box pixel
            // size differ from what is stored.
            if (m_ImageBaseSizeOffRotateOnAspect.Width != (sender.usCropRight - sender.usCropLeft)
                || m_ImageBaseSizeOffRotateOnAspect.Height != (sender.usCropBottom - sender.usCropTop)
                || m_AdjustParam.usTrimmingLeft != sender.usCropLeft
                || m_AdjustParam.usTrimmingTop != sender.usCropTop
                || m_AdjustParam.usTrimmingRight != sender.usCropRight
                || m_AdjustParam.usTrimmingBottom != sender.usCropBottom
                || pictureBox.PixelSize.Width != m_ImageBaseSizeOffRotateOnAspect.Width
                || pictureBox.PixelSize.Height != m_ImageBaseSizeOffRotateOnAspect.Height
               )
            {
                // The new base size is stored before the status check, so it is kept even when no
                // image is displayed.
                m_ImageBaseSizeOffRotateOnAspect = new Microsoft.Maui.Graphics.Size(sender.usCropRight - sender.usCropLeft, sender.usCropBottom - sender.usCropTop);
                if (m_eRevWindowSts != LanveNor.Common.E_RevWindowStatus.ERevWinSts_DisplayImage)
                {
                    return;
                }

                // For 90° and 270° rotation, width and height are swapped, so 600 × 400 becomes a
                // pixel size of 400 × 600. OldPixelSize is kept equal to the new size.
                if ((m_AdjustParam.eRotate == LanveNor.Common.ERotate.rotate90) || (m_AdjustParam.eRotate == LanveNor.Common.ERotate.rotate270))
                {
                    pictureBox.PixelSize = new Microsoft.Maui.Graphics.Size(m_ImageBaseSizeOffRotateOnAspect.Height, m_ImageBaseSizeOffRotateOnAspect.Width);
                    pictureBox.OldPixelSize = pictureBox.PixelSize;
                }
                else
                {
                    pictureBox.PixelSize = new Microsoft.Maui.Graphics.Size(m_ImageBaseSizeOffRotateOnAspect.Width, m_ImageBaseSizeOffRotateOnAspect.Height);
                    pictureBox.OldPixelSize = pictureBox.PixelSize;
                }
                // At fit magnification, the picture box is told that the size change came from the
                // aspect ratio.
                if (pictureBox.Magnification == pictureBox.FitMagn)
                {
                    pictureBox.IsOldPixelSizeChangedByAspectRatio = true;
                }
                pictureBox.ScrollToCenter();
            }
        }

        public void loupeSizeMenu(Foundation.NSObject obj)
        {
        }

        /// <summary>
        /// Hands printing to the application delegate's preview-print action. The sender is not
        /// used.
        /// </summary>
        public void printReview(Foundation.NSObject obj)
        {
            ((AppDelegate)UIKit.UIApplication.SharedApplication.Delegate).ActionPreviewPrint();
        }

        /// <summary>
        /// Lets the user pick an XML settings file and merges its color and black-and-white
        /// settings into the main process's custom adjustments.
        /// </summary>
        public void Import(Foundation.NSObject sender)
        {
            string title = getImportExportText("E_STR_REVIEW_IMPORT_TITLE");

            Foundation.NSMutableString outputFilePath = new Foundation.NSMutableString();
            // Files are restricted to XML, both by content type and by extension.
            Foundation.NSMutableArray<UniformTypeIdentifiers.UTType> allowedContentTypesArray = new Foundation.NSMutableArray<UniformTypeIdentifiers.UTType>();
            allowedContentTypesArray.Add(UniformTypeIdentifiers.UTTypes.Xml);
            Foundation.NSMutableArray<Foundation.NSString> allowedFileTypesArray = new Foundation.NSMutableArray<Foundation.NSString>();
            allowedFileTypesArray.Add(new Foundation.NSString("xml"));

            // 初期位置Documentsフォルダの絶対パスを指定
            Foundation.NSUrl NSUrlDocument = new Foundation.NSUrl(GetDefaultForderImportExport());

            DATA_NSOpenSavePanel nsOpenPanel = new DATA_NSOpenSavePanel();
            // The panel writes the chosen path into outputFilePath through its native handle.
            nsOpenPanel.hNSMutableStringRetPath = outputFilePath.Handle.Handle;
            nsOpenPanel.hArrayAllowedContentTypes = allowedContentTypesArray.Handle.Handle;
            nsOpenPanel.hArrayAllowedFileTypes = allowedFileTypesArray.Handle.Handle;
            nsOpenPanel.Title = title;
            nsOpenPanel.DirectoryPath = NSUrlDocument.Path;
            // Only files can be chosen; directories cannot be chosen or created.
            nsOpenPanel.CanCreateDirectories = 0;
            nsOpenPanel.CanChooseDirectories = 0;
            nsOpenPanel.CanChooseFiles = 1;

            // ダイアログ表示
            if (MacOSUtilsMgr.RunModalOpenPanel(ref nsOpenPanel) == 0)
            {
                // A panel result of 0 with an empty path is treated as nothing chosen.
                string outputFilePathStr = outputFilePath;
                if (outputFilePathStr.Length == 0)
                {
                    return;
                }
                // The file is read into a fresh CustomAdjust, and its entries are added to the
                // existing set rather than replacing it.
                LanveNor.Main.MainProcess.CustomAdjust srcCustomAdjust = new LanveNor.Main.MainProcess.CustomAdjust();
                m_MP.import(outputFilePathStr, ref srcCustomAdjust);

                LanveNor.Main.MainProcess.CustomAdjust dstCustomAdjust = m_MP.customAdjust;
                LanveNor.Ui.Common.BusinessLogic.addColorSetting(dstCustomAdjust, srcCustomAdjust);
                LanveNor.Ui.Common.BusinessLogic.addBwSetting(dstCustomAdjust, srcCustomAdjust);

                // The tool's name list follows the item's mono flag. Only AdjustModePanel
                // instances in the first palette reload their names.
                System.Collections.Generic.List<string> nameList = m_item.Mono ? m_MP.customAdjust.getBWNameList() : m_MP.customAdjust.getColorNameList();
                rvToolController.NameList = nameList;
                foreach (LanveNor.Ui.AdustPalette.CtmPalettePanel adjPanel in m_AdjustPalette1Controller.PanelControllers)
                {
                    if (adjPanel is AdjustModePanel)
                    {
                        ((AdjustModePanel)adjPanel).UpdateNameList();
                    }
                }
            }
        }

        /// <summary>
        /// Shows a save panel for an XML settings file, with "setting.xml" as the suggested name.
        /// New folders may be created and the extension is shown. The main process writes the
        /// current settings to the chosen path.
        /// </summary>
        public async void Export(Foundation.NSObject sender)
        {
            string title = getImportExportText("E_STR_REVIEW_EMPORT_TITLE");
            Foundation.NSMutableString outputFilePath = new Foundation.NSMutableString();
            Foundation.NSMutableArray<UniformTypeIdentifiers.UTType> allowedContentTypesArray = new Foundation.NSMutableArray<UniformTypeIdentifiers.UTType>();
            allowedContentTypesArray.Add(UniformTypeIdentifiers.UTTypes.Xml);
            Foundation.NSMutableArray<Foundation.NSString> allowedFileTypesArray = new Foundation.NSMutableArray<Foundation.NSString>();
            allowedFileTypesArray.Add(new Foundation.NSString("xml"));

            // 初期位置Documentsフォルダの絶対パスを指定
            Foundation.NSUrl NSUrlDocument = new Foundation.NSUrl(GetDefaultForderImportExport());

            DATA_NSOpenSavePanel nsOpenPanel = new DATA_NSOpenSavePanel();
            // IntPtrだとMarshalされないので、Handleでポインタを取得する
            nsOpenPanel.hNSMutableStringRetPath = outputFilePath.Handle.Handle;
            nsOpenPanel.hArrayAllowedContentTypes = allowedContentTypesArray.Handle.Handle;
            nsOpenPanel.hArrayAllowedFileTypes = allowedFileTypesArray.Handle.Handle;
            nsOpenPanel.Title = title;
            nsOpenPanel.DirectoryPath = NSUrlDocument.Path;
            nsOpenPanel.CanCreateDirectories = 1;
            nsOpenPanel.NameFieldStringValue = "setting.xml";
            nsOpenPanel.ExtensionHidden = 0;
            nsOpenPanel.CanSelectHiddenExtension = 1;
            // ダイアログ表示
            if (MacOSUtilsMgr.RunModalSavePanel(ref nsOpenPanel) == 0)
            {
                // An empty path after a 0 result exits without writing.
                string outputFilePathStr = outputFilePath;
                if (outputFilePathStr.Length == 0)
                {
                    return;
                }
                m_MP.export(outputFilePathStr);
            }
        }

        /// <summary>
        /// Builds a file URL for the Documents folder under /Users, using the current user name
        /// from the environment.
        /// </summary>
        private string GetDefaultForderImportExport()
        {
            string userName = System.Environment.UserName;
            return "file://localhost/Users/" + userName + "/Documents/";
        }

        /// <summary>
        /// Resolves a string ID to its text key and then to preference text data. It returns an
        /// empty string when no entry exists.
        /// </summary>
        private string getImportExportText(string stringId)
        {
            LanveNor.Manager.PreferenceManager.StringTxtData strTxt = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(LanveNor.Common.StringTextUtility.GetStringText(stringId));
            if (strTxt != null)
            {
                return strTxt.Text;
            }
            return "";
        }

        /// <summary>
        /// Saves preferences before tearing down, then stops and disposes the loupe request timer.
        /// </summary>
        public void Close()
        {
            // プレビューの終了
            // set preference
            closePreference();

            m_TimerLoupeRequest?.Invalidate();
            m_TimerLoupeRequest?.Dispose();
            m_TimerLoupeRequest = null;

            // A locking loupe is put into the current status with lock mode off, and the change is
            // applied before the window goes away.
            if (IsLoupeLocking)
            {
                m_GuideCtlParam.eLoupeLockStatus = LanveNor.Common.E_LOUPELOCK_STATUS.E_LOUPE_LOCK_CURRENT;
                eLoupeLockMode = LanveNor.Ui.Common.ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
                changeLoupeLockMode();
            }

            // The native window is ordered out first, then the MAUI window is closed through the
            // application.
            UIKit.UIWindow window = ((Microsoft.Maui.Controls.Element)Window)?.Handler?.PlatformView as UIKit.UIWindow;
            if (window != null)
            {
                MacOSUtilsMgr.OrderOutWindow(window);
            }

            Microsoft.Maui.Controls.Application.Current.CloseWindow((Microsoft.Maui.Controls.Window)Window);
        }

        /// <summary>
        /// Shows the black-and-white icon when the item is mono, otherwise the non-BW icon.
        /// </summary>
        private void updateViewBW()
        {
            if (m_item.Mono)
            {
                icoBW.Source = m_imgBW;
            }
            else
            {
                icoBW.Source = m_imgNonBW;
            }
        }
        private void updateViewMark()
        {
            if (m_item.Mark)
            {
                icoMark.Source = m_imgMark;
            }
            else
            {
                icoMark.Source = m_imgNonMark;
            }
        }
        private void updateViewLock()
        {
            if (m_item.Lock)
            {
                icoLock.Source = m_imgLock;
            }
            else
            {
                icoLock.Source = m_imgNonLock;
            }
        }
        /// <summary>
        /// m_imgRates[1] is the filled star and m_imgRates[2] the empty one. Star n is filled when
        /// RatingNo is greater than n − 1, so a rating of 3 fills stars 1 to 3 and leaves stars 4
        /// and 5 empty.
        /// </summary>
        private void updateViewRate()
        {
            rate1.Source = (m_item.RatingNo > 0) ? m_imgRates[1] : m_imgRates[2];
            rate2.Source = (m_item.RatingNo > 1) ? m_imgRates[1] : m_imgRates[2];
            rate3.Source = (m_item.RatingNo > 2) ? m_imgRates[1] : m_imgRates[2];
            rate4.Source = (m_item.RatingNo > 3) ? m_imgRates[1] : m_imgRates[2];
            rate5.Source = (m_item.RatingNo > 4) ? m_imgRates[1] : m_imgRates[2];
        }
        private void updateViewColorLabel()
        {
            // Label numbers 1 to 5 select their own image. Zero, negative values and anything from
            // 6 up fall back to image 0.
            int idx = m_item.LabeleColorNo;
            if (0 < idx && idx < 6)
            {
                colorLabel.Source = m_imgColorLabels[m_item.LabeleColorNo];
            }
            else
            {
                colorLabel.Source = m_imgColorLabels[0];
            }
        }
        /// <summary>
        /// Fills the tool's setting name list from the mono or color list. The selected name is
        /// read from the matching preference keys.
        /// </summary>
        private void updateRvToolNameList()
        {
            string noTitleName = LanveNor.Ui.Common.BusinessLogic.GetStringInCurrentLanguage("E_STR_COMMON_SETTING_NOTITLE");
            string originalName = LanveNor.Ui.Common.BusinessLogic.GetStringInCurrentLanguage("E_STR_COMMON_SETTING_ORIGINAL");
            System.Collections.Generic.List<string> nameList = new System.Collections.Generic.List<string>();
            string selectedName = "";
            LanveNor.Common.E_CUSTOM_SETTING eSetting = default(LanveNor.Common.E_CUSTOM_SETTING);
            if (m_item.Mono)
            {
                nameList = m_MP.customAdjust.getBWNameList();
                selectedName = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_NameBW");
                eSetting = (LanveNor.Common.E_CUSTOM_SETTING)LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_NameBW_Num");
            }
            else
            {
                nameList = m_MP.customAdjust.getColorNameList();
                selectedName = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_Name");
                eSetting = (LanveNor.Common.E_CUSTOM_SETTING)LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Name_Num");
            }
            // A stored setting number of NOTITLE or ORIGINAL replaces the stored name with its
            // localized label.
            if (eSetting == LanveNor.Common.E_CUSTOM_SETTING.E_CUSTOM_SETTING_NOTITLE)
            {
                selectedName = noTitleName;
            }
            else if (eSetting == LanveNor.Common.E_CUSTOM_SETTING.E_CUSTOM_SETTING_ORIGINAL)
            {
                selectedName = originalName;
            }
            rvToolController.NameList = nameList;
            rvToolController.MonoMode = m_item.Mono;
            rvToolController.SelectedName = selectedName;
        }

        /// <summary>
        /// Refreshes all five item indicators, then the top toolbar's enabled state.
        /// </summary>
        public void UpdateDisplayChanged()
        {
            updateViewBW();
            updateViewMark();
            updateViewLock();
            updateViewRate();
            updateViewColorLabel();
            frmToolStripTop.UpdateEnabled(this);
        }
        #endregion

        /// <summary>
        /// Notifications reach this method through the selector string in the attribute, not the C#
        /// method name. Losing activation shows the cursor again and is treated as the mouse
        /// leaving the picture.
        /// </summary>
        [Foundation.Action("OnWidowActiveLost:")]
        void OnWindowActiveLost(Foundation.NSNotification notification)
        {
            pictureBox.ShowHideCursor(true);

            HandlePictureMouseExited(null, null);
        }
    }
}
