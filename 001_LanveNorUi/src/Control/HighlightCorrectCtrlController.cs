/*
 * Hosts a multi-slider for the HIGHLIGHT_CORRECTION adjustment. AwakeFromNib swaps the placeholder
 * slider outlet for a CtmMultiSliderController placed at the same frame. CapabilityData sets the
 * slider's range and tick count, and AdjustParams loads the current value and colors the two
 * labels white or gray to match the enabled state. Slider moves are forwarded as
 * AdjustParamChanged with the slider's id and integer value. setEnableHighlightCorrect stores a
 * flag that the next AdjustParams reads; when it is false outside the PRESET versions, the slider
 * is pinned to 10 and disabled.
 */
using System;
using Foundation;
using AppKit;
using ObjCRuntime;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
    [Register("HighlightCorrectCtrlController")]
    public class HighlightCorrectCtrlController : NSViewController
    {
        #region Outlet Define
        [Outlet]
        NSTextField lblL { get; set; }

        [Outlet]
        NSTextField lblR { get; set; }

        /// <summary>
        /// Placeholder from the nib whose frame positions the real slider; it is disposed and
        /// nulled in AwakeFromNib once its frame is copied.
        /// </summary>
        [Outlet]
        CtmMultiSlider slider { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (slider != null)
            {
                slider.Dispose();
                slider = null;
            }
            if (lblL != null)
            {
                lblL.Dispose();
                lblL = null;
            }
            if (lblR != null)
            {
                lblR.Dispose();
                lblR = null;
            }
        }
        #endregion

        #region Variable

        /// <summary>
        /// Created in AwakeFromNib only when the slider outlet exists. The tooltip setup,
        /// CapabilityData, AdjustParams and Dispose all reach it through this field.
        /// </summary>
        private CtmMultiSliderController sliderController;

        #endregion

        #region Delegate Define
#pragma warning disable 0067
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
#pragma warning restore 0067
        #endregion

        #region Constructors
        public HighlightCorrectCtrlController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public HighlightCorrectCtrlController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        public HighlightCorrectCtrlController() : base("HighlightCorrectCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }

        void Initialize()
        {
        }
        #endregion

        //strongly typed view accessor
        public new HighlightCorrectCtrl View
        {
            get
            {
                return (HighlightCorrectCtrl)base.View;
            }
        }

        #region override public method
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            NSView view = this.View;
            CoreGraphics.CGRect frame;
            // The new slider's view takes the placeholder's frame and is added to this view. The
            // placeholder is then released, leaving only the controller's slider on screen.
            if (slider != null)
            {
                frame = slider.Frame;
                sliderController = new CtmMultiSliderController();
                sliderController.View.Frame = frame;
                sliderController.SliderValueChanged += HandleSliderValueChanged;
                view.AddSubview(sliderController.View);
                sliderController.ButtonType = CtmMultiSliderController.TYPES.ARROW;
                sliderController.Title = "";
                slider.Dispose();
                slider = null;
            }
            LanveNor.Manager.PreferenceManager.StringTxtData resText = Utility.GetStringTxt4Control(StringTextEnums.IDD_ADJUSTAL_HIGHLIGHTCORRECTION.ToString());
            sliderController.View.ToolTip = resText.Text;

            this.View.Subviews.SetupResourceTxt();
        }
        /// <summary>
        /// Unhooks and disposes the slider controller before the view, then releases the outlets.
        /// By this point the slider outlet is already null from AwakeFromNib.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (sliderController != null)
            {
                sliderController.SliderValueChanged -= HandleSliderValueChanged;
                sliderController.Dispose();
                sliderController = null;
            }
            this.View.Dispose();
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }
        #endregion

        #region other public method
        /// <summary>
        /// Defaults to true, so the slider follows the parameters until
        /// setEnableHighlightCorrect(false) is called.
        /// </summary>
        bool isEnabled = true ;
        public void CapabilityData(Manager.ImageProcessingManager.ClassDllCapabilityData value)
        {
            // 最大値・最小値・撮像単位を設定
            if( value.srHighlightCorrectionMax.slNum != 0 || value.srHighlightCorrectionMin.slNum  != 0 || value.srHighlightCorrectionStep.slNum != 0 )
            {
                sliderController.MaxValue = value.srHighlightCorrectionMax.slNum;
                sliderController.MinValue = value.srHighlightCorrectionMin.slNum;
                // The tick count includes both ends: max 100, min -100 and step 10 give (100 -
                // (-100)) / 10 + 1 = 21 ticks.
                sliderController.TickMarksCount = (value.srHighlightCorrectionMax.slNum - value.srHighlightCorrectionMin.slNum) / value.srHighlightCorrectionStep.slNum + 1;
            }
        }

        public Boolean AdjustParams(Manager.ImageProcessingManager.ClassAdjustmentParameters value)
        {
            // Disabled mode applies only outside PRESET and PRESETBAT. The slider takes the
            // incoming denominator and a fixed value of 10, is disabled, its labels are grayed,
            // and true is returned.
            if( isEnabled == false && value.eProcessVersion != (EImageProcessingVersion.PRESET   ) &&
                                      value.eProcessVersion != (EImageProcessingVersion.PRESETBAT) )
            {
                sliderController.Den = value.srHighlightCorrection.slDen;
                sliderController.IntValue = 10;
                sliderController.sliderEnabled( false );
                lblL.TextColor = NSColor.Gray;
                lblR.TextColor = NSColor.Gray;
                return true;
            }

            // 補正値にパラメータがあるかチェック、あればスライダ更新
            if ( sliderController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg ( value, EAdjustmentParameters.HIGHLIGHT_CORRECTION ) ) // Highlight-correction
            {
                sliderController.Den = value.srHighlightCorrection.slDen;
                sliderController.IntValue = value.srHighlightCorrection.slNum;
                sliderController.Id = EAdjustmentParameters.HIGHLIGHT_CORRECTION;	// ID type chk
            }

            // Reads back Enabled as just set, so the label colors and the return value both follow
            // whether the field was present.
            if (sliderController.Enabled)
            {
                lblL.TextColor = NSColor.White;
                lblR.TextColor = NSColor.White;
            }
            else
            {
                lblL.TextColor = NSColor.Gray;
                lblR.TextColor = NSColor.Gray;
            }
            return sliderController.Enabled;
        }
        #endregion

        #region private method
        /// <summary>
        /// Uses the sender's Id and IntValue, so the event carries whatever id AdjustParams last
        /// stored on that slider.
        /// </summary>
        void HandleSliderValueChanged(object sender, EventArgs e)
        {
            if (AdjustParamChanged != null)
            {
                CtmMultiSliderController slider = sender as CtmMultiSliderController;
                AdjustChangeParam param = new AdjustChangeParam();
                param.iValue = slider.IntValue;

                AdjustParamChanged(slider.Id, param);                
            }
        }
        #endregion
        public void setEnableHighlightCorrect( bool enable ){
            isEnabled = enable;
        }
    }
}
