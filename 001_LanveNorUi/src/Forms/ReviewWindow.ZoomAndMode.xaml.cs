/*
 * Loads and saves the review window's stored preferences, reacts to zoom and frame changes of the
 * picture view, handles the toolbar steppers, and switches the adjustment filter mode.
 * openPreference applies stored window geometry, background grey, loupe, ruler and guide settings
 * to the controls, and closePreference writes the same values back, so the two must stay in step
 * field for field. Zoom and resize handlers update the toolbar zoom controls and call
 * getEditImageRequest to redraw only when the displayed size really changed. ChangeAdjustMode
 * rebuilds m_AdjustParam for a new filter mode and uses callMainProcessDecision and
 * updateRvToolsEnable to bring the image and the palette controls in line with it.
 */
namespace LanveNor.Ui.Forms {
    using CoreGraphics;
    using Foundation;
    using ImageWIC;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.PlatformConfiguration;
    using Microsoft.Maui.Controls.Xaml;
    using Microsoft.Maui.Platform;
    using LanveNor.Common;
    using LanveNor.Main.MainProcess;
    using LanveNor.Manager.DownloadManager;
    using LanveNor.Manager.FileIOManager;
    using LanveNor.Manager.FileWatcherManager;
    using LanveNor.Manager.ImageProcessingManager;
    using LanveNor.Manager.MacOSUtilsManager;
    using LanveNor.Ui.AdustPalette;
    using LanveNor.Ui.Common;
    using LanveNor.Ui.Control;
    using LanveNor.Ui.Guide;
    using LanveNor.Ui.UiParts;
    using LanveNor.Ui.View;
    using LanveNor.Ui.Window;
    using SkiaSharp;
    using System;
    using UIKit;

    public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        /// <summary>
        /// Pushes stored preferences into the controls: minimum window width for the icon size, the
        /// frame in prefFrame, toolbar setup, background grey, loupe, ruler and the guide
        /// parameters. Every value read here has a matching write in closePreference.
        /// </summary>
        private void openPreference()
        {
            // Only the LARGE and MID icon sizes raise the minimum width. LARGE sets it outright to
            // 1185, while MID adds 30 to whatever minWidth already holds; any other size leaves
            // the stored width alone.
            if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_LARGE || CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_MID) {
                if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_LARGE) {
                    minWidth = 1185;
                } else if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_MID) {
                    minWidth = minWidth + 30;
                }
                // iWindowRight is used as a width, not a right edge (closePreference stores
                // frame.Width into it). Example: LARGE icons with a stored width of 1000 raise it
                // to 1185, while a stored 1300 is kept.
                if (RevWindowPreference.iWindowRight < (int)minWidth) {
                    RevWindowPreference.iWindowRight = (int)(minWidth);
                }
            }

            // CGRect takes origin plus size, so iWindowRight and iWindowBottom serve as width and
            // height here.
            prefFrame = new CGRect(RevWindowPreference.iWindowLeft, RevWindowPreference.iWindowTop,
                RevWindowPreference.iWindowRight, RevWindowPreference.iWindowBottom);

            frmToolStripTop.UpdateMode = m_update;
            frmToolStripTop.IconSize = CommonPreference.eCharIconSize;
            frmToolStripTop.Type = CtmToolStrip.TYPES.REVIEWTOP;
            UpdateCharIconFrames(CommonPreference.eCharIconSize);

            Console.WriteLine("★★★ ReviewWindowController.openPreference() ");

            //背景色変更機能
            ScrollView pluginScrollView = pictureBox.EnclosingScrollView;
            if (pluginScrollView != null) {
                // The stored setting is an index into bBgColorTable and must lie inside the table.
                // The chosen entry is scaled against the last entry to get a grey level from 0 to
                // 1.
                int color = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/ReviewBackground");
                byte iconColor = LanveNor.Common.Const.bBgColorTable[color];
                int maxColor = LanveNor.Common.Const.bBgColorTable[LanveNor.Common.Const.bBgColorTable.Length - 1];
                // Example: an entry half the size of the last entry gives 0.5, a middle grey, used
                // for red, green and blue alike; the last entry itself gives 1.0.
                float colorCode = (float)iconColor / (float)maxColor;
                var bcolor = Microsoft.Maui.Graphics.Color.FromRgba(colorCode, colorCode, colorCode, 1);
                pluginScrollView.BackgroundColor = bcolor;
            }

            //Loupe
            frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue = RevWindowPreference.iLoupeScale * 100;
            // The loupe stepper shows the scale times 100 and the loupe control is zero based.
            // Example: scale 2 shows 200 and selects 1; closePreference divides the stepper value
            // by 100 with integer division, so 200 reads back as 2.
            frmToolStripTop.ImageLoupeController().IntValue = RevWindowPreference.iLoupeScale - 1;
            pictureBox.LoupeSize = RevWindowPreference.eLoupeArea;

            // The ruler is only toggled when stored as on, which assumes it starts hidden.
            if (LanveNor.Ui.Common.RevWindowPreference.eRulerMode == LanveNor.Ui.Common.ERulerMode.E_RULER_MODE_ON) {
                //Ruler表示の設置はデフォルトで行う
                ToggleDisplayRuler(m_nsobj);
            }

            // Guide settings go into m_GuideCtlParam, which closePreference reads back into the
            // same four preference fields.
            m_GuideCtlParam.bWarning = RevWindowPreference.bDispWarn;
            m_GuideCtlParam.iBlueLevel = RevWindowPreference.iShadow;
            m_GuideCtlParam.iRedLevel = RevWindowPreference.iHighLight;
            m_GuideCtlParam.eHistgramMode = RevWindowPreference.eHistCmbIdx;
        }

        /// <summary>
        /// Stores the window and palette state back into the preference objects, saves the adjust
        /// parameters, and disposes the guide images. It is also called from the file-index stepper
        /// before moving to another list item.
        /// </summary>
        private void closePreference() {
            if (_uiw != null) {
                CGRect frame = MacOSUtilsMgr.GetWindowFrame(_uiw);
                bool wasMiniaturized = false;
                bool wasZoomed = false;

                MacOSUtilsMgr.IsWindowMiniaturized(_uiw, ref wasMiniaturized);
                MacOSUtilsMgr.IsWindowZoomed(_uiw, ref wasZoomed);

                long mask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
                // full screen window mask
                bool wasFullScreen = (mask >= 0 && (mask & 16384L) > 0);

                // Geometry is saved only for a normal window, so a minimized, zoomed or
                // full-screen frame never replaces the last normal size. bMaxSize records the zoom
                // state on its own.
                if (!wasMiniaturized && !wasZoomed && !wasFullScreen) {
                    RevWindowPreference.iWindowLeft = (int)frame.X;
                    RevWindowPreference.iWindowTop = (int)frame.Y;
                    RevWindowPreference.iWindowRight = (int)frame.Width;
                    RevWindowPreference.iWindowBottom = (int)frame.Height;
                    prevActiveFrame = CGRect.Empty;
                }
                RevWindowPreference.bMaxSize = wasZoomed;
            }

            // The filter mode is kept in two slots: one for the X3F, X3I, X3X and THREEFR file
            // types, one for every other type.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3F ||
					m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3I ||
					m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_X3X ||
					m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_THREEFR) {
                LanveNor.Ui.Common.AdjustPreference.eX3F_FilterMode = rvToolController.FilterMode;
            } else {
                LanveNor.Ui.Common.AdjustPreference.eJT_FilterMode = rvToolController.FilterMode;
            }
            // The adjust parameters are saved under the name selected in rvToolController,
            // together with the custom parameter set.
            BusinessLogic.saveAdjustParameters(m_AdjustParamCustom, m_item, rvToolController.SelectedName);
            RevWindowPreference.bOpenAdjustPalette1 = m_bShowHideAdjust;
            RevWindowPreference.bOpenDispGuidePalette = m_bShowHideGuide;
            RevWindowPreference.bDockingAdjustPalette1 = m_AdjustPalette1Controller.IsDocking;
            // A dock side is written only while docked, so an undocked palette keeps its previous
            // side for the next time it docks.
            if (RevWindowPreference.bDockingAdjustPalette1) {
                RevWindowPreference.bDockingAdjustPalette1Pos = m_AdjustPalette1Controller.IsDockRight;
            }
            // Docking for the second palette is saved only when IsValidPanels is true; otherwise
            // its stored values stay untouched.
            if (m_AdjustPalette2Controller.IsValidPanels()) {
                RevWindowPreference.bDockingAdjustPalette2 = m_AdjustPalette2Controller.IsDocking;
                if (RevWindowPreference.bDockingAdjustPalette2) {
                    RevWindowPreference.bDockingAdjustPalette2Pos = m_AdjustPalette2Controller.IsDockRight;
                }
            }
            RevWindowPreference.bDockingGuide = m_Guide.IsDocking;
            if (RevWindowPreference.bDockingGuide) {
                RevWindowPreference.bDockingGuidePos = m_Guide.IsDockRight;
            }
            //Loupe
            RevWindowPreference.iLoupeScale = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue / 100;

            RevWindowPreference.eLoupeArea = pictureBox.LoupeSize;
            RevWindowPreference.eRulerMode = IsDisplayRuler ? ERulerMode.E_RULER_MODE_ON : ERulerMode.E_RULER_MODE_OFF;

            RevWindowPreference.bDispWarn = IsDisplayWarning;
            RevWindowPreference.iShadow = m_GuideCtlParam.iBlueLevel;
            RevWindowPreference.iHighLight = m_GuideCtlParam.iRedLevel;
            RevWindowPreference.eHistCmbIdx = m_GuideCtlParam.eHistgramMode;

            // The picker status is saved together with m_capability and the current picker mode of
            // the picture view.
            revParam.savePickerStatus(m_capability, pictureBox.ePickerMode);

            // Each image is disposed and then set to null, so a later call skips the image instead
            // of disposing it a second time.
            if (m_GuideCtlParam.resImage != null) {
                m_GuideCtlParam.resImage.Dispose();
                m_GuideCtlParam.resImage = null;
            }
            if (m_GuideCtlParam.orgImage != null) {
                m_GuideCtlParam.orgImage.Dispose();
                m_GuideCtlParam.orgImage = null;
            }
        }

        /// <summary>
        /// The getter asks the window for its style mask on every read and tests the same
        /// full-screen bit as closePreference. A negative mask counts as not full screen.
        /// </summary>
        public bool IsFullScreen {
            get {
                long mask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
                // full screen window mask
                return (mask >= 0 && (mask & 16384L) > 0);
            }
            set { m_bFullScreen = value; }
        }

        /**
         * @brief	pictureBoxMagnificationChangedイベントリスナ
		 * @param	sender	...
		 * @param	e		...
		 * @return	...
		 * @note	pictureBox 倍率を再セット
		 * @note	変更後の倍率を表示するようにする
        */
        void HandleMagnificationChanged(object sender, EventArgs e)
        {
            // Switches the fit-in stepper to rate display and shows the new magnification. The
            // zoom control is then moved to the same value so both controls agree.
            frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).DisplayType = CtmTextStepper.TYPES.RATE;
            frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).FloatValue = pictureBox.Magnification;
            frmToolStripTop.ImageZoomRController().Zoom(pictureBox.Magnification);
            return;
        }

        /**
        * @brief	pictureBoxPictureFrameChangedイベントリスナ
        * @param	sender	...
        * @param	e		...
        * @return	...
        * @note	リサイズ時のリスナ
        * @note	ImageZoomの再セット
        */
        void HandlePictureFrameChanged(object sender, EventArgs e)
        {
            // Each early return blocks a redraw: resize or maximize in progress, no fit-in or area
            // zoom to keep, a resize made by this window itself, or the window closing.
            if (_bDisableHandlePictureFrameChanged) {
                return;				/// リサイズ、最大化などのWindow操作で発生するため、処理しない
            }
            // Work continues only in Fitin mode or while an area zoom (ImageZoom) is still held.
            if (m_mode != EReviewMode.Fitin && ImageZoom == null) {
                return;
            }
            if (m_bManualResizing) {
                return;				/// 自分でリサイズしたときは、ゾーン再描画しない
            }
            if (m_bClosingWindow) {
                return;             /// ウィンドウが閉じられているときは、ゾーン再描画しない
            }
            // There are three cases. A changed base display size redraws only for the active
            // window with a non-null status. A leftover ImageZoom always redraws. Otherwise a
            // change in view size redraws, again only for the active window.
            if (!isEqualBaseImageDisplaySize()) {
                if (m_eRevWindowSts != E_RevWindowStatus.STS_NULL && LastActive == this) {
                    getEditImageRequest(E_RPEventID.EVT_REDISP);
                }
            } else if (ImageZoom != null) {
                // ドラッグ中のエリアジームアップとFitinのイメージが同値と実際の表示の調整をする
                // 見本画面のエリアズーム中にリサイズしたいときにImageZoomが残るので条件に加える
                getEditImageRequest(E_RPEventID.EVT_REDISP);

            } else if (pictureBox.PrevImageViewSize != pictureBox.ImageViewSize) {
                // Changes of one pixel or less are ignored. Example: a view going from 800x600 to
                // 801x600 is not redrawn, while 803x600 is.
                if (Math.Abs(pictureBox.PrevImageViewSize.Width - pictureBox.ImageViewSize.Width) <= 1 &&
                    Math.Abs(pictureBox.PrevImageViewSize.Height - pictureBox.ImageViewSize.Height) <= 1) {
                    /// 差分が1以下である場合、画面再描画しない
                } else {
                    /// 画像表示エリアサイズが異なる場合、画面再描画
                    if (m_eRevWindowSts != E_RevWindowStatus.STS_NULL && LastActive == this) {
                        getEditImageRequest(E_RPEventID.EVT_REDISP);
                    }
                }
            }
        }

        /**
        * @brief	StepValueChangedイベントリスナ
        * @param	sender	...
        * @param	e		...
        * @return	...
        * @note	Toolstripの各種ステッパー変更時のシグナル
        * @note	Toolstripの項目によって切り分け
        */
        void HandleStepValueChanged(object sender, EventArgs e, bool clickd = false)
        {
            // The stepper's Tag holds the command id as an int, and the switch below picks the
            // handling from it.
            CtmTextStepper ts = sender as CtmTextStepper;
            var tag = (CtmToolStrip.ECommands)(int)ts.Tag;

            switch (tag) {
                case CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX: {
                        // If the next-request call returns anything other than STATUS_NORMAL_F,
                        // any pending request is dropped, the DNG frame is saved, the list moves
                        // to the chosen item, and preferences are written. The stepper is 1-based
                        // and the list index 0-based, so a shown 5 selects index 4.
                        if (EReturnStatus.STATUS_NORMAL_F != m_MP.getRequestProcessExecute(E_RPEventID.EVT_NEXT_REQUEST, null)) {
                            //ユーザーによる画像イメージ切換中、例外・禁止区切りにより無効にされた場合、移動先(new)が有効になるように設置
                            m_MP.delRequestProcessExecuteInfo();

                            //dng展開の保存実施
                            SaveDNGFrameImageWhenNotExist(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParam, m_baseImage, m_eRevWindowSts);
                            (UIApplication.SharedApplication.Delegate as AppDelegate).RequestMoveListViewItem(ts.IntValue - 1);

                            //xml保存
                            closePreference();
                        } else {
                            UpdateDisplayChanged();
                        }

                        // The flag is set in both branches, whether the window moved to another
                        // file or only refreshed its display.
                        this.bChangeFile = true;
                        break;
                    }

                case CtmToolStrip.ECommands.TEXTSTEPID_FITIN: {
                        // The click point is taken from OriginXY only when the zoom was clicked
                        // while in fit-in mode. Otherwise -1 marks that there is no click point.
                        if (m_mode == EReviewMode.Fitin && clickd) {
                            //OriginXYをLocationToViewして
                            CGPoint originXYloc = pictureBox.ConvertPointFromView(OriginXY);
                            //Originが有効であればclick_X = OriginXYX, click_Y = OriginXYYとする
                            nfloat originX = (float)OriginXY.X;
                            pictureBox.click_X = originX;
                            pictureBox.click_Y = (nfloat)OriginXY.Y;
                        } else {
                            pictureBox.click_X = -1;
                            pictureBox.click_Y = -1;
                        }
                        // The previous magnification is kept so that a redraw is requested only if
                        // the scale really changed. Any stepper change leaves fit-in mode for zoom
                        // mode.
                        float preScale = pictureBox.Magnification;
                        m_mode = EReviewMode.Zoom;
                        pictureBox.FitIn = false;

                        int value = ts.IntValue;
                        float scale = 1.0f;
                        // Positive values are used as the scale directly, and other values give
                        // 1/(2 - value). Example: 3 gives 3.0, 0 gives 0.5, -2 gives 0.25; -6
                        // gives 0.125 explicitly (the formula would give the same), and -15 gives
                        // 0.06 instead of 1/17.
                        switch (value) {
                            case -15: {
                                    scale = 0.06f;
                                    break;
                                }
                            case -6: {
                                    scale = 0.125f;
                                    break;
                                }
                            default: {
                                    scale = value > 0 ? value : 1.0f / (1 - (value) + 1);
                                    break;
                                }
                        }

                        pictureBox.Magnification = scale;
                        ts.DisplayType = CtmTextStepper.TYPES.SCALE;
                        frmToolStripTop.ImageZoomRController().Zoom(scale);
                        // Setting the stepper to the scale already shown skips the display-changed
                        // request.
                        if (preScale != pictureBox.Magnification) {
                            getEditImageRequest(E_RPEventID.EVT_DISPLAY_CHANGED, (int)OriginXY.X, (int)OriginXY.Y);
                        }
                        break;
                    }

                // Loupe stepper changes need no handling here; closePreference reads the value
                // directly.
                case CtmToolStrip.ECommands.TEXTSTEPID_LOUPE:
                    break;

                default:
                    break;
            }
        }

        #region ViewOther modifide
        /// <summary>
        /// Selected adjust mode change.
        /// </summary>
        /// <returns>Status code (allways return 0).</returns>
        /// <param name="mode">New adjust mode.</param>
        private int ChangeAdjustMode(EmFilterMode mode)
        {
            // Loads the parameters for the new filter mode into m_AdjustParam and recomputes which
            // fields differ from the old ones. It then corrects the aspect for trimming and either
            // requests a re-render or only refreshes the tool controls.
            var oldAdjustParam = new ClassAdjustmentParameters();
            m_AdjustParam.copy(ref oldAdjustParam);

            // A custom parameter set is used only in CUSTOM mode with a non-empty previous custom
            // name. CUSTOM with an empty name falls through to getAdjustmentParameters with an
            // empty name.
            var customname = (mode == EmFilterMode.EM_FILTERMODE_CUSTOM) ? m_PrevCustomName : "";
            if (customname != "") {
                getCustomFilterModeAdjustParam(customname, ref m_AdjustParam);
            } else {
                var adj = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
                adj.eColorSec = m_eColorSection;
                adj.eMonoSec = m_eMonoSection;
                m_MP.getAdjustmentParameters(mode, ManageNumber, customname, adj, ref m_AdjustParam);
                adj.Dispose();
            }

            // All field-present masks on the copy are cleared, so the UpdateFiledPresents calls
            // below set only the fields that differ from oldAdjustParam.
            var newcpy = m_AdjustParam.clone();
            newcpy.ulFieldPresents0 = 0;
            newcpy.ulFieldPresents1 = 0;
            newcpy.ulFieldPresents2 = 0;
            newcpy.ulFieldPresents3 = 0;
            newcpy.ulFieldPresents4 = 0;
            newcpy.ulFieldPresents5 = 0;

            // Aspect correction runs only when the capability reports a trimming mode. A 90 or 270
            // orientation, or a portrait pixel size, makes the original ratio be computed with
            // width and height swapped.
            if (m_capability != null && m_capability.usTrimmingMode > 0) {
                uint orient = 0;
                E_ASPECT_RATIO_SETTING orig_ratio = E_ASPECT_RATIO_SETTING.ASPECT_RATIO_SETTING_NOTHING;
                bool rotated = false;
                if (m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.IFD_TAG_ID_ORIENTATION, ref orient) == EmReturn.RETURN_SUCCESS) {
                    rotated = orient == 90 || orient == 270;
                }
                if (rotated || pictureBox.PixelSize.Width < pictureBox.PixelSize.Height) {
                    orig_ratio = LanveNorUtility.getAspectRateFromCropPos((ushort)(pictureBox.PixelSize.Height), (ushort)(pictureBox.PixelSize.Width), 0, 0);
                    E_ASPECT_RATIO_SETTING cur_ratio = LanveNorUtility.getAspectRateFromCropPos((ushort)(newcpy.usTrimmingRight - newcpy.usTrimmingLeft), (ushort)(newcpy.usTrimmingBottom - newcpy.usTrimmingTop), 0, 0);
                    // When the trim rectangle's ratio differs from the image's ratio, and the mode
                    // is not NONE, the trim size becomes the base size. In the rotated branch it
                    // is applied to PixelSize swapped back to portrait order.
                    if (orig_ratio != cur_ratio && mode != EmFilterMode.EM_FILTERMODE_NONE) {
                        m_ImageBaseSizeOffRotateOnAspect = new Microsoft.Maui.Graphics.Size((newcpy.usTrimmingRight - newcpy.usTrimmingLeft), (newcpy.usTrimmingBottom - newcpy.usTrimmingTop));
                        pictureBox.PixelSize = new Microsoft.Maui.Graphics.Size(m_ImageBaseSizeOffRotateOnAspect.Height, m_ImageBaseSizeOffRotateOnAspect.Width);
                    }
                } else {
                    orig_ratio = LanveNorUtility.getAspectRateFromCropPos((ushort)(pictureBox.PixelSize.Width), (ushort)(pictureBox.PixelSize.Height), 0, 0);
                    E_ASPECT_RATIO_SETTING cur_ratio = LanveNorUtility.getAspectRateFromCropPos((ushort)(newcpy.usTrimmingRight - newcpy.usTrimmingLeft), (ushort)(newcpy.usTrimmingBottom - newcpy.usTrimmingTop), 0, 0);
                    if (orig_ratio != cur_ratio && mode != EmFilterMode.EM_FILTERMODE_NONE) {
                        m_ImageBaseSizeOffRotateOnAspect = new Microsoft.Maui.Graphics.Size((newcpy.usTrimmingRight - newcpy.usTrimmingLeft), (newcpy.usTrimmingBottom - newcpy.usTrimmingTop));
                        pictureBox.PixelSize = new Microsoft.Maui.Graphics.Size(m_ImageBaseSizeOffRotateOnAspect.Width, m_ImageBaseSizeOffRotateOnAspect.Height);
                    }
                }
            }

            bool pipMode = false;
            bool Parm1Check = false;
            bool Parm2Check = false;
            // SHARP computes both the colour and the mono field differences and keeps the one that
            // matches the old process mode. Other modes compute only the matching one and pass
            // true as the extra argument.
            if (mode == EmFilterMode.EM_FILTERMODE_SHARP) {
                Parm1Check = BusinessLogic.UpdateFiledPresentsColor(oldAdjustParam, false, ref newcpy);
                Parm2Check = BusinessLogic.UpdateFiledPresentsMono(oldAdjustParam, false, ref newcpy);
                if (oldAdjustParam.eProcessMode == EProcessMode.EM_COLOR_PROCESS) {
                    pipMode = Parm1Check;
                } else {
                    pipMode = Parm2Check;
                }
            } else {
                if (oldAdjustParam.eProcessMode == EProcessMode.EM_COLOR_PROCESS) {
                    pipMode = BusinessLogic.UpdateFiledPresentsColor(oldAdjustParam, false, ref newcpy, true);
                } else {
                    pipMode = BusinessLogic.UpdateFiledPresentsMono(oldAdjustParam, false, ref newcpy, true);
                }
            }

            // Only the recomputed masks are copied back; the parameter values loaded above stay in
            // m_AdjustParam.
            m_AdjustParam.ulFieldPresents0 = newcpy.ulFieldPresents0;
            m_AdjustParam.ulFieldPresents1 = newcpy.ulFieldPresents1;
            m_AdjustParam.ulFieldPresents2 = newcpy.ulFieldPresents2;
            m_AdjustParam.ulFieldPresents3 = newcpy.ulFieldPresents3;
            m_AdjustParam.ulFieldPresents4 = newcpy.ulFieldPresents4;
            m_AdjustParam.ulFieldPresents5 = newcpy.ulFieldPresents5;

            // simple mode から parameter切り替えは切り替え前のパラメータが設定されるので、差し替える。(vision3-3016)
            if (m_AdjustParam.uiDevelopingDesignation == 10) {
                // カスタムパラメータ切り替え時に、WBや補正パラメータ等を別途保存しておく
                if (SetAdjustmentParameters.IsFieldPresents(m_AdjustParam, EAdjustmentParameters.E_ADJUST_OP_REALTIME)) {
                    callMainProcessDecision(ref m_AdjustParam, false);
                }
                // m_QuickAdjustParam is cloned before the extra ulFieldPresents3 bits are set, so
                // the clone keeps the masks without them.
                m_QuickAdjustParam = m_AdjustParam.clone();
                m_AdjustParam.ulFieldPresents3 |= 512u;
                m_AdjustParam.ulFieldPresents3 |= 1024u;
                m_AdjustParam.ulFieldPresents3 |= 2048u;
                m_AdjustParam.ulFieldPresents3 |= 4096u;
                m_AdjustParam.ulFieldPresents3 |= 67108864u;
                m_AdjustParam.ulFieldPresents3 |= 134217728u;
                m_AdjustParam.ulFieldPresents3 |= 268435456u;
                m_AdjustParam.ulFieldPresents3 |= 536870912u;
                m_AdjustParam.ulFieldPresents3 |= 32u;
            }

            // 全パラメーターを反映すればpreviewが出る（同時読み込み＋simple mode）対策
            if (mode == EmFilterMode.EM_FILTERMODE_NONE || pipMode == true) {
                // Reached when the mode is NONE or pipMode is true. The filter mode is stored, the
                // histogram flag is recomputed, and the new parameters are registered for
                // rendering.
                rvToolController.FilterMode = mode;
                m_bHistogramUpdate = isHistogramUpdate(m_AdjustParam);
                getEditImageRequest(E_RPEventID.EVT_REGISTERY_ADJUST_PARAMETERS);
            }
            // 画面表示を再設定する
            else {
                // Otherwise only the tool enable states are refreshed. SHARP passes false, which
                // skips the modified-parameter check.
                updateRvToolsEnable(mode != EmFilterMode.EM_FILTERMODE_SHARP ? true : false);
            }
            oldAdjustParam.Dispose();

            // Always 0; callers get no failure signal from this method.
            int nRet = 0;
            updateRvToolsValue(mode, m_item.Mono ? m_eMonoSection : m_eColorSection, customname);

            return nRet;
        }
		#endregion 
		/// <summary>
		/// 呼出当画像の情報を元に生成したパラメータで正式呼出意思決定機能を呼出し、調整値を含む呼出方法パラメータを得る。
		/// </summary>
		/// <returns>呼出方法</returns>
		/// <param name="paramAdjustmentParam">調整値を至るパラメータ。</param>
		/// <param name="isSavePreValue">`isSavePreValue` flagに対する値。</param>
		private EDevelopingDesignation callMainProcessDecision(ref ClassAdjustmentParameters paramAdjustmentParam, bool isSavePreValue)
        {
            // Runs the decision step for the current image and view, then copies the resulting
            // designation, display ratio and zoom rectangles into m_AdjustParam. When called with
            // m_AdjustParam itself, as from ChangeAdjustMode, decision writes straight into it and
            // the copies leave the values unchanged.
            float fitin_ratio = 1, zoom_ratio = 1;
            var viewerPos = getParamCallDecision(ref paramAdjustmentParam, ref zoom_ratio, ref fitin_ratio);

            // The fit-in ratio must be stored before decision is called.
            m_MP.m_pre_fitin_ratio = fitin_ratio;

            EDevelopingDesignation nRet = m_MP.decision(
                E_RPEventID.EVT_REDISP,
                zoom_ratio,
                viewerPos,
                m_item.imageFileInfoItem.imageFileInfo,
                ref paramAdjustmentParam,
                false,
                isZoomReviewMode(),
                isSavePreValue,
                m_bFullResMode,
                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible,
                m_mode == EReviewMode.Fitin,
				m_GuideCtlParam.eLoupeLockStatus
			);
            // Once full-res mode is on, it stays on. Otherwise it turns on only when the full-res
            // button is visible and m_AdjustParam's designation is DIRECT_FDP, read before the
            // copy below.
            m_bFullResMode = m_bFullResMode ? m_bFullResMode : frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible && m_AdjustParam.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_DESIGNATE_DIRECT_FDP;

            m_AdjustParam.uiDevelopingDesignation = paramAdjustmentParam.uiDevelopingDesignation;
            m_AdjustParam.srDisplayRatio = paramAdjustmentParam.srDisplayRatio;
            m_AdjustParam.usZoomLeft = paramAdjustmentParam.usZoomLeft;
            m_AdjustParam.usZoomTop = paramAdjustmentParam.usZoomTop;
            m_AdjustParam.usZoomRight = paramAdjustmentParam.usZoomRight;
            m_AdjustParam.usZoomBottom = paramAdjustmentParam.usZoomBottom;
            m_AdjustParam.usZoomDisplayLeft = paramAdjustmentParam.usZoomDisplayLeft;
            m_AdjustParam.usZoomDisplayTop = paramAdjustmentParam.usZoomDisplayTop;
            m_AdjustParam.usZoomDisplayRight = paramAdjustmentParam.usZoomDisplayRight;
            m_AdjustParam.usZoomDisplayBottom = paramAdjustmentParam.usZoomDisplayBottom;
            return nRet;
        }
        #region ViewOther modifide
        /// <summary>
        /// Recomputes whether the parameters differ from the default group, then updates the adjust
        /// mode panels, the review tool controls and the save button to match.
        /// </summary>
        private void updateRvToolsEnable(bool bCheckBtnEnable = true)
        {
            bool isModify = false;
            if (bCheckBtnEnable) {
                isModify = isParamsModified(E_SPPA_SELECT_GROUP.Default);
            }
            EPaletteProcessMode mode = m_item.Mono ? EPaletteProcessMode.E_PROCESS_MODE_MONO : EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            // JPEG and TIFF files always use the colour panels, even for mono items.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_JPEG
                || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILETYPE_TIFF) {
                mode = EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            }
            // Only panels whose process mode matches are updated, so panels of the other mode keep
            // their state.
            foreach (var panel in m_AdjustPalette1Controller.PanelControllers) {
                if (panel is AdjustModePanel amp && amp.ProcessMode == mode) {
                    amp.UpdateRvToolEnable(isModify, duplicateImage);
                }
            }
            m_AdjustPalette1Controller.NotifyChangeViewSize();

            rvToolController.UpdateCtrlsEnabled(m_item, isModify, duplicateImage);
            // イベントがおこらない場合があるので個別に更新する。vision3-2720
            if (isModify) {
                // The save button is only ever enabled here, never disabled; an unmodified state
                // leaves it as it was.
                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_SAVE).Enabled = isModify;
            }
        }
        #endregion
    }
}
