/*
 * Connects a panel with one on/off checkbox and two multi-sliders to the adjustment-parameter
 * flow. AwakeFromNib wraps each slider outlet in a CtmMultiSliderController and then drops the raw
 * outlet, so all later code works through the controllers. CapabilityData sets slider ranges, and
 * AdjustParams loads current values and enables each control by field presence. Those calls need
 * the controllers, so they must come after AwakeFromNib. User input goes out through
 * AdjustParamChanged, keyed by an EAdjustmentParameters id. Moving a slider while the checkbox is
 * off also switches the checkbox on and reports that change.
 */
using System;

using Foundation;
using AppKit;

using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;

using CoreGraphics;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    [Foundation.Register("AmbientLightReductCtrlController")]
    public class AmbientLightReductCtrlController : CtmPaletteControllerCommon
    {
        /// <summary>
        /// Created by setupSlider in AwakeFromNib, and only when the matching outlet was connected.
        /// They stay null until then.
        /// </summary>
        CtmMultiSliderController sliderRangeController;
        CtmMultiSliderController sliderDosageController;
        /// <summary>
        /// Id under which HandleStateChanged reports the checkbox. AdjustParams stores it when the
        /// switch field is present. Before that it holds the enum's default value.
        /// </summary>
        private EAdjustmentParameters m_chkId;

        [Outlet]
        private NSButton chkOnOff { get; set; }

        [Outlet]
        private CtmMultiSlider sliderRange { get; set ; }

        [Outlet]
        private CtmMultiSlider sliderDosage { get; set ; }

        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        void ReleaseDesignerOutlets()
        {
            if (chkOnOff != null)
            {
                chkOnOff.Dispose();
                chkOnOff = null;
            }

            if (sliderRange != null)
            {
                sliderRange.Dispose();
                sliderRange = null;
            }

            if (sliderDosage != null)
            {
                sliderDosage.Dispose();
                sliderDosage = null;
            }
        }
        #region Constructors

        // Called when created from unmanaged code
        public AmbientLightReductCtrlController(IntPtr handle) : base (handle)
        {
            Initialize ();
        }
        
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public AmbientLightReductCtrlController (NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        
        // Call to load from the XIB/NIB file
        public AmbientLightReductCtrlController () : base ("AmbientLightReductCtrl", NSBundle.MainBundle)
        {
            Initialize ();
        }
        
        // Shared initialization code
        void Initialize ()
        {
        }
        
        #endregion
        
        //strongly typed view accessor
        public new AmbientLightReductCtrl View {
            get {
                return (AmbientLightReductCtrl)base.View;
            }
        }

        public EAdjustmentParameters ChkId
        {
            get { return m_chkId; }
            set { m_chkId = value; }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            var view = this.View;

            if (sliderRange != null)
            {
                setupSlider(sliderRange, ref sliderRangeController, "E_STR_ADJ_SHADEFF_AREA");
                // The controller, not the outlet, raises value changes. Both sliders share one
                // handler, which tells them apart by the sender's Id.
                sliderRangeController.SliderValueChanged += HandleSliderValueChanged;
                // The outlet is disposed and nulled once the controller wraps it. The null also
                // makes ReleaseDesignerOutlets skip it later.
                sliderRange.Dispose();
                sliderRange = null;
            }
            
            if (sliderDosage != null)
            {
                setupSlider(sliderDosage, ref sliderDosageController, "E_STR_ADJ_SHADEFF_AMOUNT");
                sliderDosageController.SliderValueChanged += HandleSliderValueChanged;
                sliderDosage.Dispose();
                sliderDosage = null;
            }

            // chkOnOff has no null check, so this outlet must be connected in the nib.
            chkOnOff.Activated += HandleStateChanged;

            NSUtility.SetupResourceTxt(View.Subviews);

        }
        
        /// <summary>
        /// Each handler is detached before its controller is disposed, so a disposed controller
        /// keeps no reference back to this object. Teardown order is slider controllers, then the
        /// view, then the outlets, then the base class.
        /// </summary>
        protected override void Dispose (bool disposing)
        {


            if (sliderRangeController != null)
            {
                sliderRangeController.SliderValueChanged -= HandleSliderValueChanged;
                sliderRangeController.Dispose();
                sliderRangeController = null;
            }

            if (sliderDosageController != null)
            {
                sliderDosageController.SliderValueChanged -= HandleSliderValueChanged;
                sliderDosageController.Dispose();
                sliderDosageController = null;
            }

            chkOnOff.Activated -= HandleStateChanged;
            View.Dispose();

            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        public void CapabilityData(ClassDllCapabilityData value)
        {
            // The range is applied only when at least one of max, min or step is nonzero. When all
            // three are zero, the slider keeps its current range.
            if (value.srVignettingEffectMidpointMax.slNum != 0
                || value.srVignettingEffectMidpointMin.slNum != 0
                || value.srVignettingEffectMidpointStep.slNum != 0)
            {
                sliderRangeController.MaxValue = value.srVignettingEffectMidpointMax.slNum;
                sliderRangeController.MinValue = value.srVignettingEffectMidpointMin.slNum;
                // One tick per step, both ends included, using integer division. For example, max
                // 100, min -100 and step 10 give 200/10+1 = 21 ticks. Max 100, min 0 and step 30
                // give 3+1 = 4 ticks.
                sliderRangeController.TickMarksCount = (value.srVignettingEffectMidpointMax.slNum - value.srVignettingEffectMidpointMin.slNum)/value.srVignettingEffectMidpointStep.slNum + 1;
            }
            
            if (value.srVignettingEffectAmountMax.slNum != 0 
                || value.srVignettingEffectAmountMin.slNum != 0
                || value.srVignettingEffectAmountStep.slNum != 0)
            {
                sliderDosageController.MaxValue = value.srVignettingEffectAmountMax.slNum;
                sliderDosageController.MinValue = value.srVignettingEffectAmountMin.slNum;
                sliderDosageController.TickMarksCount = (value.srVignettingEffectAmountMax.slNum - value.srVignettingEffectAmountMin.slNum)/value.srVignettingEffectAmountStep.slNum + 1;
            }
        }

        public Boolean AdjustParams(ClassAdjustmentParameters value)
        {
            bool changed = false;

            
            // The assignment both enables the checkbox and serves as the test. When the field is
            // absent, the checkbox is disabled and its State is left as it was.
            if ((chkOnOff.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AP_VIGNETTING_EFFECT_SWITCH))) {
                chkOnOff.State = value.bVignettingEffectSwitch ? NSCellStateValue.On : NSCellStateValue.Off;
                ChkId = EAdjustmentParameters.E_AP_VIGNETTING_EFFECT_SWITCH;

                changed = true;
            }

            // Same pattern for each slider. Presence decides Enabled, and only present fields
            // overwrite the value and Id. Id is what HandleSliderValueChanged later reports under.
            if ((sliderRangeController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AP_VIGNETTING_EFFECT_MIDPOINT)))
            {
                sliderRangeController.Den = value.srVignettingEffectMidpoint.slDen;
				sliderRangeController.IntValue = value.srVignettingEffectMidpoint.slNum;
                sliderRangeController.Id = EAdjustmentParameters.E_AP_VIGNETTING_EFFECT_MIDPOINT;
                
                changed = true;
            }

            if ((sliderDosageController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AP_VIGNETTING_EFFECT_AMOUNT)))
            {
                sliderDosageController.Den = value.srVignettingEffectAmount.slDen;
				sliderDosageController.IntValue = value.srVignettingEffectAmount.slNum;
                sliderDosageController.Id = EAdjustmentParameters.E_AP_VIGNETTING_EFFECT_AMOUNT;

                changed = true;
            }

            // True when at least one of the three fields was present.
            if (changed) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns chkOnOff only while it is off, and null otherwise. The sender argument is not
        /// used.
        /// </summary>
        NSButton comfirmCheckState(object sender)
        {
            NSButton button = null;

            if (chkOnOff.State == NSCellStateValue.Off) {
                button = chkOnOff;
            }

            return button;
        }

        /// <summary>
        /// Reports the sender's checked state as bValue under ChkId. Nothing is raised when there
        /// are no subscribers.
        /// </summary>
        private void HandleStateChanged(object sender, EventArgs e)
        {
            if (AdjustParamChanged != null)
            {
                var sendObj = sender as NSButton;
                var param = new AdjustChangeParam();
                param.bValue = (sendObj.State == NSCellStateValue.On) ? true : false;
                AdjustParamChanged(ChkId, param);
            }
        }

        private void HandleSliderValueChanged(object sender, EventArgs e)
        {
            // The checkbox state is read before the slider change is reported, so the switch-on
            // step below reflects the state at the moment of the move.
            NSButton btn = comfirmCheckState(sender);

            if (AdjustParamChanged != null)
            {
                var sendObj = sender as CtmMultiSliderController;
                var param = new AdjustChangeParam();
                param.iValue = sendObj.IntValue;


                // The Id reported is the one AdjustParams assigned to this slider's controller.
                AdjustParamChanged(sendObj.Id, param);
            }

            // Setting State in code does not fire Activated, so HandleStateChanged is called
            // directly. Subscribers receive the slider value first, then the switch as true.
            if (btn != null) {
                btn.State = NSCellStateValue.On;
                HandleStateChanged(btn, null);
            }
        }
    }
}
