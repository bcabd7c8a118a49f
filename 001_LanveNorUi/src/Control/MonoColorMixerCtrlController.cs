/*
 * Drives a color-mixing pad (CtmColorAdjust) with three channel readouts, shown either as bar
 * images (PROGRESS) or as percentage labels (PERCENT). CapabilityData stores per-channel max and
 * min values. AdjustParams converts the three integer mixing values to fractions by dividing by
 * max minus min and pushes them into the pad. updateRGB then resizes the bars and rewrites the
 * labels from the pad's current RGB. Pad changes raise AdjustParamChanged with float RGB under the
 * P_ColorMixingBlue id, but only after an AdjustParams load has finished. The display type is read
 * from AdjustPreference.bShowGraph and saved back on Dispose.
 */
using System;
using Foundation;
using AppKit;
using ObjCRuntime;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Common;
using LanveNor.Common;
using LanveNor.Ui.Forms;
using LanveNor.Manager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
    [Register("MonoColorMixerCtrlController")]
    public class MonoColorMixerCtrlController : NSViewController
    {
        #region Outlet Define
        [Outlet]
        private CtmButton btnReset { get; set; }

        [Outlet]
        private CtmColorAdjust color { get; set; }

        [Outlet]
        private NSImageView imgB { get; set; }

        [Outlet]
        private NSImageView imgBase { get; set; }

        [Outlet]
        private NSImageView imgG { get; set; }

        [Outlet]
        private NSImageView imgR { get; set; }

        [Outlet]
        private NSTextField lblB { get; set; }

        [Outlet]
        private NSTextField lblG { get; set; }

        [Outlet]
        private NSTextField lblR { get; set; }
        #endregion

        #region Models
        /// <summary>
        /// PROGRESS shows the bar images and hides the labels; PERCENT does the reverse (see
        /// updateShowHide).
        /// </summary>
        public enum TYPES : uint
        {
            PROGRESS,
            PERCENT
        }
        #endregion

        #region Delegate Define
#pragma warning disable 0067
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
#pragma warning restore 0067
        #endregion

        #region Variable
        /// <summary>
        /// False until the first AdjustParams completes, and again while a later load runs, so
        /// notify stays silent for any color change raised in that time.
        /// </summary>
        private Boolean m_bInitialized;
        private TYPES m_displayType;
        /// <summary>
        /// Full width of the red bar as laid out in the nib. All three bars are scaled as fractions
        /// of this width.
        /// </summary>
        private float m_imgWidth;
        private EAdjustmentParameters m_id;

        private void ReleaseDesignerOutlets()
        {
            if (btnReset != null)
            {
                btnReset.Dispose();
                btnReset = null;
            }
            if (color != null)
            {
                color.Dispose();
                color = null;
            }
            if (imgB != null)
            {
                imgB.Dispose();
                imgB = null;
            }
            if (imgBase != null)
            {
                imgBase.Dispose();
                imgBase = null;
            }
            if (imgG != null)
            {
                imgG.Dispose();
                imgG = null;
            }
            if (imgR != null)
            {
                imgR.Dispose();
                imgR = null;
            }
            if (lblB != null)
            {
                lblB.Dispose();
                lblB = null;
            }
            if (lblG != null)
            {
                lblG.Dispose();
                lblG = null;
            }
            if (lblR != null)
            {
                lblR.Dispose();
                lblR = null;
            }
        }

        /// <summary>
        /// Channel ranges from CapabilityData. They stay zero until it is called, and AdjustParams
        /// divides by max minus min, so CapabilityData has to run before the first load.
        /// </summary>
        private UInt16 m_usColorMixingRedMax;
        private UInt16 m_usColorMixingRedMin;
        private UInt16 m_usColorMixingGreenMax;
        private UInt16 m_usColorMixingGreenMin;
        private UInt16 m_usColorMixingBlueMax;
        private UInt16 m_usColorMixingBlueMin;
        private Boolean m_bBatchDisplay;
        #endregion

        #region Constructors
        public MonoColorMixerCtrlController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        [Export("initWithCoder:")]
        public MonoColorMixerCtrlController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        public MonoColorMixerCtrlController() : base("MonoColorMixerCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }

        void Initialize()
        {
            // スライダ形状指定
            if (AdjustPreference.bShowGraph)
            {
                m_displayType = TYPES.PROGRESS;
            }
            else
            {
                m_displayType = TYPES.PERCENT;
            }
            m_imgWidth = 0.0F;

            m_usColorMixingRedMax = 0;
            m_usColorMixingRedMin = 0;
            m_usColorMixingGreenMax = 0;
            m_usColorMixingGreenMin = 0;
            m_usColorMixingBlueMax = 0;
            m_usColorMixingBlueMin = 0;
            m_bBatchDisplay = false;

        }
        #endregion

        #region property
        new public MonoColorMixerCtrl View
        {
            get
            {
                return (MonoColorMixerCtrl)base.View;
            }
        }

        /// <summary>
        /// Setting the display type refreshes visibility at once, so the label and image outlets
        /// have to be connected by then.
        /// </summary>
        public TYPES DisplayType
        {
            get
            {
                return m_displayType;
            }
            set
            {
                m_displayType = value;
                updateShowHide();
            }
        }

        /// <summary>
        /// Set only in AdjustParams, and always to P_ColorMixingBlue; notify sends it as the id for
        /// all three channels together.
        /// </summary>
        public EAdjustmentParameters Id
        {
            get
            {
                return m_id;
            }
            private set
            {
                m_id = value;
            }
        }
        #endregion

        #region override public method
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // ステイ・ロールオーバー・クリックの画像に差し替え
            var appDeg = NSApplication.SharedApplication.Delegate as AppDelegate;
            appDeg.SetupButtonImage(btnReset, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png");

            this.View.ImageClicked += HandleRGBActivated;

            color.EnableColorMixing = true;
            // Captured before updateRGB first shrinks the bars; a later read would return an
            // already scaled width.
            m_imgWidth = (float)imgR.Frame.Width;
            updateShowHide();

            color.ColorValueChange += HandleColorChanged;
            btnReset.Activated += HandleButtonReset;
            this.View.Subviews.SetupResourceTxt();
            this.View.KeyPointChanged += EventKeyDownPointChange;
        }
        /// <summary>
        /// Saving the mode here lets the next instance open in the same display type.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // スライダ形状保存
            if (m_displayType == TYPES.PROGRESS)
            {
                AdjustPreference.bShowGraph = true;
            }
            else
            {
                AdjustPreference.bShowGraph = false;
            }
            this.View.ImageClicked -= HandleRGBActivated;
            color.ColorValueChange -= HandleColorChanged;
            btnReset.Activated -= HandleButtonReset;
            this.View.KeyPointChanged -= EventKeyDownPointChange;

            this.View.Dispose();
            if (btnReset != null)
            {
                btnReset.Dispose();
            }
            if (color != null)
            {
                color.Dispose();
            }
            if (imgB != null)
            {
                imgB.Dispose();
            }
            if (imgBase != null)
            {
                imgBase.Dispose();
            }
            if (imgG != null)
            {
                imgG.Dispose();
            }
            if (imgR != null)
            {
                imgR.Dispose();
            }
            if (lblB != null)
            {
                lblB.Dispose();
            }
            if (lblG != null)
            {
                lblG.Dispose();
            }
            if (lblR != null)
            {
                lblR.Dispose();
            }
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        #endregion

        #region other public method
        /// <summary>
        /// Setting this property, to true or false, also switches the display to PROGRESS.
        /// HandleButtonReset reads it to force the fixed default reset.
        /// </summary>
        public Boolean BatchDisplay
        {
            private get
            {
                return m_bBatchDisplay;
            }
            set
            {
                m_bBatchDisplay = value;
                DisplayType = TYPES.PROGRESS;
            }
        }

        public void CapabilityData(Manager.ImageProcessingManager.ClassDllCapabilityData value)
        {
            m_usColorMixingRedMax = value.usColorMixingRedMax;
            m_usColorMixingRedMin = value.usColorMixingRedMin;
            m_usColorMixingGreenMax = value.usColorMixingGreenMax;
            m_usColorMixingGreenMin = value.usColorMixingGreenMin;
            m_usColorMixingBlueMax = value.usColorMixingBlueMax;
            m_usColorMixingBlueMin = value.usColorMixingBlueMin;
        }
        
        /// <summary>
        /// Returns true only when all three mixing fields are present. Example: max 100, min 0 and
        /// usColorMixingRed 30 give R = 30 / (100 - 0) = 0.3.
        /// </summary>
        public Boolean AdjustParams(Manager.ImageProcessingManager.ClassAdjustmentParameters value)
        {
            Boolean rc = false;
            // Cleared for the whole load; notify checks this flag, so pad changes during the load
            // are not reported.
            m_bInitialized = false;
            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.P_ColorMixingRed) &&
                SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.P_ColorMixingGreen) &&
                SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.P_ColorMixingBlue))
            {
                color.Enabled = true;
                FColorFloat rgb = new FColorFloat();
                // The pad is seeded when it has no color yet, or when an incoming value differs
                // from the pad's fraction times the channel max, truncated to ushort. Otherwise
                // the pad keeps its current fractional value.
                if (color.RGB == null)
                {
                    rgb.R = (double)value.usColorMixingRed / (m_usColorMixingRedMax - m_usColorMixingRedMin);
                    rgb.G = (double)value.usColorMixingGreen / (m_usColorMixingGreenMax - m_usColorMixingGreenMin);
                    rgb.B = (double)value.usColorMixingBlue / (m_usColorMixingBlueMax - m_usColorMixingBlueMin);
                    color.SetGrayBalance(rgb);
                }
                else if (value.usColorMixingRed != (ushort)(color.RGB.R * m_usColorMixingRedMax) ||
                    value.usColorMixingGreen != (ushort)(color.RGB.G * m_usColorMixingGreenMax) ||
                    value.usColorMixingBlue != (ushort)(color.RGB.B * m_usColorMixingBlueMax))
                {
                    rgb.R = (double)value.usColorMixingRed / (m_usColorMixingRedMax - m_usColorMixingRedMin);
                    rgb.G = (double)value.usColorMixingGreen / (m_usColorMixingGreenMax - m_usColorMixingGreenMin);
                    rgb.B = (double)value.usColorMixingBlue / (m_usColorMixingBlueMax - m_usColorMixingBlueMin);
                    color.SetGrayBalance(rgb);
                }

                Id = EAdjustmentParameters.P_ColorMixingBlue;	// ID type chk
                rc = true;
            }
            else
            {
                // Without all three fields the pad is disabled and its color left as it was;
                // updateRGB still redraws from it.
                color.Enabled = false;
                rc = false;
            }
            updateRGB();

            m_bInitialized = true;

            return rc;
        }
        #endregion

        #region private method
        /// <summary>
        /// Sends all three pad fractions as floats in one event under Id. Nothing is sent without
        /// subscribers or while m_bInitialized is false.
        /// </summary>
        void notify()
        {
            if (AdjustParamChanged != null && m_bInitialized)
            {
                AdjustChangeParam param = new AdjustChangeParam();
                param.floatR = (float)color.RGB.R;
                param.floatG = (float)color.RGB.G;
                param.floatB = (float)color.RGB.B;
                AdjustParamChanged(Id, param);
            }
        }

        void HandleColorChanged(object sender, EventArgs e)
        {
            updateRGB();
            // Redraws on every change, but reports only when there are no event args or the key
            // state is not KEYDOWN. Held arrow keys therefore move the pad without notifying,
            // while a KEYUP state does notify.
            if (e == null || (e as CtmColorAdjust.KeyEventArgs).ownKeyState != CtmColorAdjust.OwnKeyState.KEYDOWN)
            {
                notify();
            }
        }
        void HandleButtonReset(object sender, EventArgs e)
        {
            // Fixed default used for the 0-reset mode, for batch display, and for any mode other
            // than CAMERA.
            FColorFloat rgb = new FColorFloat(10813, 10813, 11142);
            EPaletteReset rst = CommonPreference.eResetMode;
            // Batch display always resets to the default, whatever reset mode is preferred.
            if (this.BatchDisplay == true)
            {
                rst = EPaletteReset.E_PALETTE_RESET_0_RESET;
            }
            switch (rst)
            {
                case EPaletteReset.E_PALETTE_RESET_CAMERA:
                    {
                        ReviewWindowController RWController = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();

                        // リセット値が0以外の場合のみ撮影時の値を設定
                        if (RWController.AdjustParamCaptReset.usColorMixingRed != 0 ||
                            RWController.AdjustParamCaptReset.usColorMixingGreen != 0 ||
                            RWController.AdjustParamCaptReset.usColorMixingBlue != 0)
                        {
                            // Capture-time values are taken as raw ushorts cast to float, in the
                            // same form as the default above.
                            rgb = new FColorFloat((float)RWController.AdjustParamCaptReset.usColorMixingRed,
                                (float)RWController.AdjustParamCaptReset.usColorMixingGreen,
                                (float)RWController.AdjustParamCaptReset.usColorMixingBlue);
                        }
                    }
                    break;
                case EPaletteReset.E_PALETTE_RESET_0_RESET:
                    break;
            }
            // Applies the chosen color to the pad and redraws the bars and labels.
            color.SetGrayBalance(rgb);
            updateRGB();
        }
        /// <summary>
        /// Public so DisplayType and HandleRGBActivated share it. Labels and bar images are never
        /// visible at the same time.
        /// </summary>
        public void updateShowHide()
        {
            lblR.Hidden = m_displayType == TYPES.PROGRESS;
            lblG.Hidden = m_displayType == TYPES.PROGRESS;
            lblB.Hidden = m_displayType == TYPES.PROGRESS;

            imgR.Hidden = m_displayType == TYPES.PERCENT;
            imgG.Hidden = m_displayType == TYPES.PERCENT;
            imgB.Hidden = m_displayType == TYPES.PERCENT;
            imgBase.Hidden = m_displayType == TYPES.PERCENT;
        }
        /// <summary>
        /// Bars get widths proportional to each fraction, and labels show truncated percents, with
        /// blue shown as the remainder of 100. Example: R 0.305 and G 0.42 give 30% and 42%, and
        /// blue 100 - (int)(30.5 + 42) = 28%.
        /// </summary>
        void updateRGB()
        {
            FColorFloat rgb = color.RGB;

            // 値がnullなら以下の処理をスルー
            if (rgb == null)
            {
                return;
            }

            CoreGraphics.CGRect frame = imgR.Frame;
            frame.Width = (float)(m_imgWidth * rgb.R);
            imgR.Frame = frame;
            frame = imgG.Frame;
            frame.Width = (float)(m_imgWidth * rgb.G);
            imgG.Frame = frame;
            frame = imgB.Frame;
            frame.Width = (float)(m_imgWidth * rgb.B);
            imgB.Frame = frame;
            lblR.StringValue = string.Format("{0}%", (int)(rgb.R * 100));
            lblG.StringValue = string.Format("{0}%", (int)(rgb.G * 100));
            lblB.StringValue = string.Format("{0}%", 100 - (int)((rgb.R * 100) + (rgb.G * 100)));
        }
        void HandleRGBActivated(object sender, EventArgs e)
        {
            // Clicking an image toggles the mode without going through DisplayType, then refreshes
            // visibility the same way.
            m_displayType = m_displayType == TYPES.PERCENT ? TYPES.PROGRESS : TYPES.PERCENT;
            updateShowHide();
        }
        /// <summary>
        /// Arrow keys nudge the pad one step with KEYDOWN, up as a negative y step and down as a
        /// positive one. Releasing an arrow sends a zero move with KEYUP, and other directions are
        /// ignored.
        /// </summary>
        public void EventKeyDownPointChange(NSUtility.enumKeyDirection keyDirection, Boolean bKeyUp)
        {
            switch (keyDirection)
            {
                // ↑
                case NSUtility.enumKeyDirection.UP:
                    color.UpdateFromKey(0, -1, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                // ↓
                case NSUtility.enumKeyDirection.DOWN:
                    color.UpdateFromKey(0, 1, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                // ←
                case NSUtility.enumKeyDirection.LEFT:
                    color.UpdateFromKey(-1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                // →
                case NSUtility.enumKeyDirection.RIGHT:
                    color.UpdateFromKey(1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                // ↑↓←→のキー押し上げ
                case NSUtility.enumKeyDirection.NON_KEYUP:
                    color.UpdateFromKey(0, 0, CtmColorAdjust.OwnKeyState.KEYUP);
                    break;
            }
        }
        #endregion
    }
}
