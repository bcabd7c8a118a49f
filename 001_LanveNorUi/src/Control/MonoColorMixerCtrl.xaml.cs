/*
 * Hosts a native colour-wheel view (CtmColorAdjust) inside a MAUI layout for mono colour mixing,
 * and shows the red, green and blue shares either as bar images or as percentage labels.
 * CapabilityData stores each channel's device range, and AdjustParams uses those ranges to turn
 * raw device values into wheel fractions. A user change to the wheel raises ColorValueChange,
 * which HandleColorChanged turns into a display refresh (updateRGB) and an AdjustParamChanged
 * event (notify). Arrow keys arrive through HandlerBox.KeyPressed, are re-raised as
 * KeyPointChanged and become wheel moves in EventKeyDownPointChange. AwakeFromNib must run once
 * the platform handler exists, and Dispose unhooks its handlers and saves the display mode.
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;

using LanveNor.Manager;
using LanveNor.Ui;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.UiParts;

using LanveNor.Common;
using LanveNor;
using System.Diagnostics;
namespace LanveNor.Ui.Control
{
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'MonoColorMixerCtrl' is unsupported on: 'ios' 13.0+, 'tvos' 13.0+, 'maccatalyst' 13.1+

    public partial class MonoColorMixerCtrl : ContentView
    {
        /// <summary>
        /// Cleared while AdjustParams loads values into the wheel, so wheel change events raised by
        /// that load are not reported through notify.
        /// </summary>
        bool m_bInitialized;
        // スライドバー/パーセント表示切替
        public enum TYPES : uint
        {
            PROGRESS = 0,
            PERCENT = 1
        }

        /// <summary>
        /// Starts from AdjustPreference.bShowGraph and is written back to it in Dispose, so the
        /// chosen mode carries over to the next control.
        /// </summary>
        TYPES m_displayType;
        /// <summary>
        /// Full bar width, taken from imgR before updateRGB shrinks it; every bar is drawn as this
        /// width times its channel fraction, e.g. 80 × 0.25 = 20.
        /// </summary>
        double m_imgWidth;

        EAdjustmentParameters m_id;
        public delegate void KeyPointChangeHandler(
                  NSUtility.enumKeyDirection keyDirection
                , bool bMouseUp);
        internal event KeyPointChangeHandler KeyPointChanged;
        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        CtmColorAdjust color = new CtmColorAdjust();

        /// <summary>
        /// Device ranges per channel, zero until CapabilityData runs; AdjustParams divides by Max −
        /// Min, so CapabilityData must be called first.
        /// </summary>
        ushort m_usColorMixingRedMax;
        ushort m_usColorMixingRedMin;
        ushort m_usColorMixingGreenMax;
        ushort m_usColorMixingGreenMin;
        ushort m_usColorMixingBlueMax;
        ushort m_usColorMixingBlueMin;

        /// <summary>
        /// When true, the reset button ignores the reset preference and uses the default values.
        /// </summary>
        bool m_bBatchDisplay;

        public MonoColorMixerCtrl()
        {
            InitializeComponent();
            Initialize();
            // Key presses on HandlerBox are parsed in KeyDown and re-raised as KeyPointChanged.
            HandlerBox.KeyPressed += KeyDown;
        }
        void Initialize()
        {
            if (AdjustPreference.bShowGraph)
            {
                m_displayType = TYPES.PROGRESS;
            }
            else
            {
                m_displayType = TYPES.PERCENT;
            }
            // Read here, before any updateRGB call changes imgR.WidthRequest, so it holds the
            // unscaled width.
            m_imgWidth = imgR.WidthRequest;

            m_usColorMixingRedMax = 0;
            m_usColorMixingRedMin = 0;
            m_usColorMixingGreenMax = 0;
            m_usColorMixingGreenMin = 0;
            m_usColorMixingBlueMax = 0;
            m_usColorMixingBlueMin = 0;
            // Init flag
            m_bBatchDisplay = false;

            lblB.TextColor = Microsoft.Maui.Graphics.Colors.White;
            lblB.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName; ;
            lblB.FontSize = UIFont.SmallSystemFontSize;
            lblG.TextColor = Microsoft.Maui.Graphics.Colors.White;
            lblG.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName; ;
            lblG.FontSize = UIFont.SmallSystemFontSize;
            lblR.TextColor = Microsoft.Maui.Graphics.Colors.White;
            lblR.FontFamily = UIFont.SystemFontOfSize(UIFont.SmallSystemFontSize).FamilyName; ;
            lblR.FontSize = UIFont.SmallSystemFontSize;

        }


        /// <summary>
        /// Records HandlerBox's native view as the app's last touched view; colour changes and
        /// reset call it with nulls so that using the wheel also marks this control as touched.
        /// </summary>
        public void MouseDown(object sender, EventArgs evt)
        {
            (UIApplication.SharedApplication.Delegate as AppDelegate)
                .LastTouchedView = HandlerBox.Handler.PlatformView as UIView;
        }

        public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
        {
            UIKitKeyCode keyCode = evt.KeyCode;

            // 押下されたキーからパースとかをする。
            Debug.Print("KEY DOWN: {0}", keyCode);

            NSUtility.enumKeyDirection keyDirection =
                NSUtility.checkButtonDownDirection(evt.KeyCode, evt.ModifierFlags);
            // A key that is not a direction is dropped here; direction keys are forwarded with
            // bMouseUp false.
            if (keyDirection == NSUtility.enumKeyDirection.NON_KEYUP) return;

            if (KeyPointChanged != null) KeyPointChanged(keyDirection, false);
        }


        /// <summary>
        /// AwakeFromNib needs AbsLayout.Handler.PlatformView, so setup waits until a handler is
        /// attached.
        /// </summary>
        public void OnHandleChanged(object sender, EventArgs evt)
        {
            AwakeFromNib();
        }

        public void AwakeFromNib()
        {
            AppDelegate app = UIApplication.SharedApplication.Delegate as AppDelegate;

            // ボタンのイメージ
            app.SetupButtonImage(btnReset,
                    "universal_btn_stay108.png",
                    "universal_btn_rollover108.png",
                    "universal_btn_click108.png",
                    "");
            
            // Mixing is enabled and the change handler hooked before the wheel is added to the
            // view.
            color.EnableColorMixing = true;
            color.ColorValueChange += this.HandleColorChanged;

            ///////// set color adjuster ball image....
            UIImageView ringView = new UIImageView(app.GetResourceImage("colorwheelring.png"));
            ringView.BackgroundColor = UIColor.Clear;
            color.AddSubview(ringView);

            // イベントハンドラのセットをします。
            btnReset.Activated += HandleButtonReset;

            // The wheel is a UIKit view, so it is added to AbsLayout's native view at a fixed
            // 100×100 frame rather than through the MAUI layout.
            UIView self_ = AbsLayout.Handler.PlatformView as UIView;
            NSUtility.SetupResourceTxt(self_.Subviews);
            
            this.KeyPointChanged += EventKeyDownPointChange;
            
             {
                color.Frame = new CGRect(x: 130, y: 15, width: 100, height: 100);
                self_.AddSubview(color);
            }
            
            // この時点で、Frameが設定されたので UIの表示・非表示を更新する。
            updateShowHide();
        }

        /// <summary>
        /// Saves the display mode and unhooks the three handlers that AwakeFromNib and the wheel
        /// setup attached.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (m_displayType == TYPES.PROGRESS)
            {
                AdjustPreference.bShowGraph = true;
            }
            else
            {
                AdjustPreference.bShowGraph = false;
            }

            color.ColorValueChange -= this.HandleColorChanged;

            btnReset.Activated -= HandleButtonReset;
            this.KeyPointChanged -= EventKeyDownPointChange;
        }

        /// <summary>
        /// Setting it refreshes label and bar visibility; only HandleButtonReset reads it.
        /// </summary>
        public bool BatchDisplay
        {
            private get { return m_bBatchDisplay; }
            set
            {
                m_bBatchDisplay = value;
                updateShowHide();
            }
        }

        public EAdjustmentParameters Id
        {
            get { return m_id; }
            private set { m_id = value; }
        }

        public void CapabilityData( ImageProcessingManager.ClassDllCapabilityData value )
        {
            m_usColorMixingRedMax = value.usColorMixingRedMax;
            m_usColorMixingRedMin = value.usColorMixingRedMin;
            m_usColorMixingGreenMax = value.usColorMixingGreenMax;
            m_usColorMixingGreenMin = value.usColorMixingGreenMin;
            m_usColorMixingBlueMax = value.usColorMixingBlueMax;
            m_usColorMixingBlueMin = value.usColorMixingBlueMin;
        }

        /// <summary>
        /// Loads device values only when all three colour-mixing fields are present, converting
        /// each raw value to a fraction by dividing by Max − Min, e.g. 16384 with range 0..65535
        /// gives about 0.25. Returns true and sets Id in that case; otherwise it disables the wheel
        /// and returns false.
        /// </summary>
        public bool AdjustParams( ImageProcessingManager.ClassAdjustmentParameters value )
        {
            bool ret = false;
            m_bInitialized = false;
            if( ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJ_P_COLOR_MIXING_RED)
                    && ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJ_P_COLOR_MIXING_GREEN)
                    && ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJ_P_COLOR_MIXING_BLUE) )
            {
                color.Enabled = true;
                FColorFloat color_value = new FColorFloat();
                // With no colour on the wheel yet, the values are always loaded.
                if (color.RGB == null)
                {
                    color_value.R = ((double)value.usColorMixingRed / (double)(m_usColorMixingRedMax - m_usColorMixingRedMin));
                    color_value.G = ((double)value.usColorMixingGreen / (double)(m_usColorMixingGreenMax - m_usColorMixingGreenMin));
                    color_value.B = ((double)value.usColorMixingBlue / (double)(m_usColorMixingBlueMax - m_usColorMixingBlueMin));
                    color.SetGrayBalance(color_value);
                }//if
                else
                {
                    // Reloads only if some raw value differs from the wheel's current fraction
                    // times Max, truncated to ushort. Example: R = 0.25, Max = 65535 gives
                    // 16383.75, truncated to 16383, so a raw 16384 counts as changed.
                    if ((value.usColorMixingRed.CompareTo((ushort)(color.RGB.R * (float)m_usColorMixingRedMax)) != 0) ||
                        (value.usColorMixingGreen.CompareTo((ushort)(color.RGB.G * (float)m_usColorMixingGreenMax)) != 0) ||
                        (value.usColorMixingBlue.CompareTo((ushort)(color.RGB.B * (float)m_usColorMixingBlueMax)) != 0))
                    {
                        color_value.R = ((double)value.usColorMixingRed / (double)(m_usColorMixingRedMax - m_usColorMixingRedMin));
                        color_value.G = ((double)value.usColorMixingGreen / (double)(m_usColorMixingGreenMax - m_usColorMixingGreenMin));
                        color_value.B = ((double)value.usColorMixingBlue / (double)(m_usColorMixingBlueMax - m_usColorMixingBlueMin));
                        color.SetGrayBalance(color_value);
                    }//if
                }//else
                              
                // The blue parameter id is the single Id reported for all three channels in
                // notify.
                Id = EAdjustmentParameters.E_ADJ_P_COLOR_MIXING_BLUE;
                ret = true;
            }
            else
            {
                color.Enabled = false;
                ret = false;
            }

            // Runs on both paths so the bars and labels always match the wheel's state after
            // loading.
            updateRGB();
            m_bInitialized = true;
            return ret;
        }

        // change param delegate
        void notify()
        {
            // Sends the wheel's current fractions as floats, only when someone has subscribed and
            // no AdjustParams load is in progress.
            if (AdjustParamChanged != null && m_bInitialized == true)
            {
                AdjustChangeParam changeParam = new AdjustChangeParam();
                changeParam.floatR = (float)color.RGB.R;
                changeParam.floatG = (float)color.RGB.G;
                changeParam.floatB = (float)color.RGB.B;
                AdjustParamChanged(Id, changeParam);
            }
        }

        void HandleColorChanged(object sender, EventArgs e)
        {
            updateRGB();

            // Held arrow-key moves carry KEYDOWN and are not reported; null args or any other key
            // state trigger notify. A non-null e must be a CtmColorAdjust.KeyEventArgs, or the
            // cast throws.
            if ((e == null) || (((CtmColorAdjust.KeyEventArgs)e).ownKeyState != CtmColorAdjust.OwnKeyState.KEYDOWN))
                notify();

            MouseDown(null, null);
        }

        void HandleButtonReset(object sender, EventArgs e)
        {
            // Defaults used for a zero reset, and for a camera reset when the captured values are
            // all zero.
            FColorFloat value_color = new FColorFloat(10813.0f, 10813.0f, 11142.0f);

            EPaletteReset ePaletteReset = CommonPreference.eResetMode;
            // Batch display forces the zero reset whatever CommonPreference.eResetMode holds.
            if (BatchDisplay == true)
                ePaletteReset = EPaletteReset.E_PALETTE_RESET_0_RESET;
            switch (ePaletteReset)
            {
                case EPaletteReset.E_PALETTE_RESET_CAMERA:
                    ReviewWindow w = (UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
                    // Camera reset uses the active review window's capture-time values, but only
                    // when at least one channel is non-zero.
                    if ((w.AdjustParamCaptReset.usColorMixingRed != 0) ||
                        (w.AdjustParamCaptReset.usColorMixingGreen != 0) ||
                        (w.AdjustParamCaptReset.usColorMixingBlue != 0))
                    {
                        value_color = new FColorFloat((float)w.AdjustParamCaptReset.usColorMixingRed, (float)w.AdjustParamCaptReset.usColorMixingGreen, (float)w.AdjustParamCaptReset.usColorMixingBlue);
                    }
                    break;
                case EPaletteReset.E_PALETTE_RESET_0_RESET:
                    break;
                default:
                    break;
            }

            color.SetGrayBalance(value_color);

            updateRGB();
            MouseDown(null, null);
        }

        public void updateShowHide()
        {
            // Labels and bar images are mutually exclusive: PERCENT shows the labels, PROGRESS
            // shows the three bars and their base image.
            lblR.IsVisible = (m_displayType == TYPES.PERCENT);
            lblG.IsVisible = (m_displayType == TYPES.PERCENT);
            lblB.IsVisible = (m_displayType == TYPES.PERCENT);
            imgR.IsVisible = (m_displayType == TYPES.PROGRESS);
            imgG.IsVisible = (m_displayType == TYPES.PROGRESS);
            imgB.IsVisible = (m_displayType == TYPES.PROGRESS);
            imgBase.IsVisible = (m_displayType == TYPES.PROGRESS);
        }

        void updateRGB()
        {
            FColorFloat fcolor = color.RGB;

            // The wheel has no colour until one is set, and the display is left as it is until
            // then.
            if (fcolor == null) return;

            // Each bar sets both WidthRequest and its layout bounds width to the same scaled
            // value, keeping X, Y and height from the current bounds.
            Rect r = AbsLayout.GetLayoutBounds(imgR);
            double f = (m_imgWidth * fcolor.R);
            imgR.WidthRequest = m_imgWidth * fcolor.R;
            r.Width = f;
            AbsLayout.SetLayoutBounds(imgR, r);

            r = AbsLayout.GetLayoutBounds(imgG);
            f = (m_imgWidth * fcolor.G);
            imgG.WidthRequest = (m_imgWidth * fcolor.G);
            r.Width = f;
            AbsLayout.SetLayoutBounds(imgG, r);

            r = AbsLayout.GetLayoutBounds(imgB);
            f = (m_imgWidth * fcolor.B);
            imgB.WidthRequest = m_imgWidth * fcolor.B;
            r.Width = f;
            AbsLayout.SetLayoutBounds(imgB, r);

            lblR.Text = string.Format("{0}%", (int)(fcolor.R * 100));
            lblG.Text = string.Format("{0}%", (int)(fcolor.G * 100));
            // Blue is shown as whatever is left of 100 after the truncated red and green sums, not
            // from B. Example: R = G = 0.333 gives 33%, 33% and 100 − 66 = 34%.
            lblB.Text = string.Format("{0}%", 100 - (int)((fcolor.R * 100) + (fcolor.G * 100)));
        }

        void HandleRGBActivated(object sender, EventArgs e)
        {
            // Switches between bars and percentages, then applies the new visibility.
            m_displayType = (m_displayType == TYPES.PERCENT) ? TYPES.PROGRESS : TYPES.PERCENT;
            updateShowHide();
        }

        public void EventKeyDownPointChange(NSUtility.enumKeyDirection keyDirection, bool bKeyUp)
        {
            // Each arrow key moves the wheel one step, up as y −1 and down as y +1, marked KEYDOWN
            // so no change is reported; NON_KEYUP sends a zero move with KEYUP, which
            // HandleColorChanged does report.
            switch (keyDirection)
            {
                case NSUtility.enumKeyDirection.UP: color.UpdateFromKey(0, -1, CtmColorAdjust.OwnKeyState.KEYDOWN); break;
                case NSUtility.enumKeyDirection.DOWN: color.UpdateFromKey(0, 1, CtmColorAdjust.OwnKeyState.KEYDOWN); break;
                case NSUtility.enumKeyDirection.LEFT: color.UpdateFromKey(-1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN); break;
                case NSUtility.enumKeyDirection.RIGHT: color.UpdateFromKey(1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN); break;
                case NSUtility.enumKeyDirection.NON_KEYUP: color.UpdateFromKey(0, 0, CtmColorAdjust.OwnKeyState.KEYUP); break;
            }
        }
    }
#pragma warning restore CA1416 // Validate platform compatibility
}
