/*
 * Runs the fringe-correction palette: green and magenta check boxes, a hue control and two sliders
 * for each colour, a dropper button and a reset button. AwakeFromNib swaps the XIB placeholder
 * views for controller-owned controls and wires their events. CapabilityData sets the control
 * ranges and whether the picker is available. AdjustParams loads current values and enables only
 * the controls whose fields are present. User edits go through the handlers, which keep the colour
 * bits in m_eDefringeSwitch in step with the check boxes and raise AdjustParamChanged for each
 * change, and reset reuses those handlers so its values are reported like user edits.
 */
using System;

using AppKit;
using Foundation;
using CoreGraphics;
using CoreAnimation;

using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Control
{
	[Register ("FringeCorrectCtrlController")]
	public partial class FringeCorrectCtrlController : CtmPaletteControllerCommon
    {
        // Parameter Controller
        CtmHueDeFringeController hueGreenController;
        /// <summary>
        /// Each controller field is filled in AwakeFromNib from a XIB placeholder and is null
        /// before that; later methods use these fields without null checks, so AwakeFromNib must
        /// run before CapabilityData, AdjustParams or a reset.
        /// </summary>
        CtmHueDeFringeController hueMagentaController;
        CtmMultiSliderController sliderGHueRangeController;
        CtmMultiSliderController sliderGDosageController;
        CtmMultiSliderController sliderMHueRangeController;
        CtmMultiSliderController sliderMDosageController;

        /// <summary>
        /// Id sent with switch changes from HandleStateChanged. Only AdjustParams sets it, and only
        /// when the switch field is present, so until then it holds the enum's default value.
        /// </summary>
        EAdjustmentParameters m_chkId;
        /// <summary>
        /// Colour flags combined bitwise: the green and magenta bits are changed independently with
        /// |, ^ and &amp;, and updataCheckState shows E_GREEN_MAGENTA as both boxes checked.
        /// </summary>
        EFringeCorrectionSwitch m_eDefringeSwitch;

        /// <summary>
        /// Set from capability data; together with the loupe lock it decides whether the dropper is
        /// enabled.
        /// </summary>
        bool m_bPickerValid;
        bool m_bLoupeLockActive;

		/// <summary>
		/// Receivers get the parameter Id and an AdjustChangeParam with one member filled: usValue
		/// for the switch, sValue for a hue, iValue for a slider.
		/// </summary>
		internal event AdjustParamChangedEventHandler AdjustParamChanged;

#region Constructors

        // Called when created from unmanaged code
        public FringeCorrectCtrlController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public FringeCorrectCtrlController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        // Call to load from the XIB/NIB file
        public FringeCorrectCtrlController() : base("FringeCorrectCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
            // Every constructor runs this, so the palette starts with both colours off until
            // AdjustParams supplies a switch value.
            m_eDefringeSwitch = EFringeCorrectionSwitch.E_OFF;
        }

#endregion

		/// <summary>
		/// Hides the base View with the concrete type; the cast throws if the loaded view is not a
		/// FringeCorrectCtrl.
		/// </summary>
		public new FringeCorrectCtrl View 
		{
			get { return (FringeCorrectCtrl)base.View; }
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			chkGreen.Activated += HandleStateChanged;
            chkMagenta.Activated += HandleStateChanged;
            
            NSView parentView = this.View;
            // Each placeholder block gives a new controller view the XIB frame and adds it to this
            // view. It then disposes and nulls the outlet so ReleaseDesignerOutlets later skips
            // it; a missing outlet leaves its controller field null.
            if(null != hueGreen)
            {
                CGRect frame = hueGreen.Frame;
                
                hueGreenController = new CtmHueDeFringeController();
                hueGreenController.View.Frame = frame;
                hueGreenController.ValueChanged += HandleHueValueChanged;
                parentView.AddSubview(hueGreenController.View);
                hueGreenController.BackgroundImage = "Hue_Green.png";

                hueGreen.Dispose();
                hueGreen = null;
            }
            if(null != hueMagenta)
            {
                CGRect frame = hueMagenta.Frame;
                
                hueMagentaController = new CtmHueDeFringeController();
                hueMagentaController.View.Frame = frame;
                hueMagentaController.ValueChanged += HandleHueValueChanged;
                parentView.AddSubview(hueMagentaController.View);
                hueMagentaController.BackgroundImage = "Hue_Magenta.png";

                hueMagenta.Dispose();
                hueMagenta = null;
            }
            if(null != sliderGHueRange)
            {
                // setupSlider fills the controller field through ref, which is why the next line
                // can subscribe to its event.
                setupSlider(sliderGHueRange, ref sliderGHueRangeController, "E_STR_ADJ_FC_GRN_WIDTH");
                sliderGHueRangeController.SliderValueChanged += HandleSliderValueChanged;
                sliderGHueRange.Dispose();
                sliderGHueRange = null;
            }
            if(null != sliderGDosage)
            {
                setupSlider(sliderGDosage, ref sliderGDosageController, "E_STR_ADJ_FC_GRN_AMOUNT");
                sliderGDosageController.SliderValueChanged += HandleSliderValueChanged;
                sliderGDosage.Dispose();
                sliderGDosage = null;
            }
            if(null != sliderMHueRange)
            {
                setupSlider(sliderMHueRange, ref sliderMHueRangeController, "E_STR_ADJ_FC_MGN_WIDTH");
                sliderMHueRangeController.SliderValueChanged += HandleSliderValueChanged;
                sliderMHueRange.Dispose();
                sliderMHueRange = null;
            }
            if(null != sliderMDosage)
            {
                setupSlider(sliderMDosage, ref sliderMDosageController, "E_STR_ADJ_FC_MGN_AMOUNT");
                sliderMDosageController.SliderValueChanged += HandleSliderValueChanged;
                sliderMDosage.Dispose();
                sliderMDosage = null;
            }

            // The dropper gets a second image set through SetupButtonImageOn for its On state; the
            // reset button only gets the plain set.
            AppDelegate appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.SetupButtonImage(btnDropper, "FRG_OffStay.png", "FRG_OffRollOver.png", "FRG_OnStay.png", "GrayBal_Off_Unactive.png");
            appDelegate.SetupButtonImageOn(btnDropper, "FRG_OnStay.png", "FRG_OnRollOver.png", "FRG_OffStay.png");
            appDelegate.SetupButtonImage(btnReset, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");

            btnDropper.Activated += HandlePickerActivated;
            btnReset.Activated += HandleResetActivated;

            // Runs after the replacements, so the controller views added above are part of
            // View.Subviews.
            NSUtility.SetupResourceTxt(View.Subviews);
        }

        protected override void Dispose(bool disposing)
        {
            // Each child's handler is detached before the child is disposed and its field nulled.
            if(null != hueGreenController)
            {
                hueGreenController.ValueChanged -= HandleHueValueChanged;
                hueGreenController.Dispose();
                hueGreenController = null;
            }
            if(null != hueMagentaController)
            {
                hueMagentaController.ValueChanged -= HandleHueValueChanged;
                hueMagentaController.Dispose();
                hueMagentaController = null;
            }
            if(null != sliderGHueRangeController)
            {
                sliderGHueRangeController.SliderValueChanged -= HandleSliderValueChanged;
                sliderGHueRangeController.Dispose();
                sliderGHueRangeController = null;
            }
            if(null != sliderGDosageController)
            {
                sliderGDosageController.SliderValueChanged -= HandleSliderValueChanged;
                sliderGDosageController.Dispose();
                sliderGDosageController = null;
            }
            if(null != sliderMHueRangeController)
            {
                sliderMHueRangeController.SliderValueChanged -= HandleSliderValueChanged;
                sliderMHueRangeController.Dispose();
                sliderMHueRangeController = null;
            }
            if(null != sliderMDosageController)
            {
                sliderMDosageController.SliderValueChanged -= HandleSliderValueChanged;
                sliderMDosageController.Dispose();
                sliderMDosageController = null;
            }

            // These detach the handlers attached in AwakeFromNib, so the outlets must still be set
            // at this point, before ReleaseDesignerOutlets clears them.
            chkGreen.Activated -= HandleStateChanged;
            chkMagenta.Activated -= HandleStateChanged;
            btnDropper.Activated -= HandlePickerActivated;
            btnReset.Activated -= HandleResetActivated;

            // The view is disposed before the outlets are released, and base.Dispose runs last.
            View.Dispose();
            ReleaseDesignerOutlets();

			base.Dispose(disposing);
        }

        public void HidePickerBtn()
        {
            btnDropper.Hidden = true;
        }

        /// <summary>
        /// Backed by the dropper's Hidden flag rather than a field, so HidePickerBtn and this
        /// setter share state; while it is true, reset always uses zero-reset mode.
        /// </summary>
        public bool BatchDisplay
        {
            private get
            {
                return btnDropper.Hidden;
            }
            set
            {
                btnDropper.Hidden = value;
            }
        }

        /// <summary>
        /// Only a real change stores the value and refreshes the dropper's enabled state.
        /// </summary>
        public bool LoupeLockActive
        {
            private get
            {
                return m_bLoupeLockActive;
            }
            set
            {
                if(m_bLoupeLockActive != value)
                {
                    m_bLoupeLockActive = value;
                    updatePickerBtn();
                }
            }
        }

        protected void updatePickerBtn()
        {
            // Enabled only when the capability allows the picker and the loupe lock is off; for
            // example, a valid picker with the lock on stays disabled.
            btnDropper.Enabled = (m_bPickerValid && !LoupeLockActive);
        }

        public void CapabilityData(ClassDllCapabilityData value)
        {
            // A range is applied only when its max, min or step is non-zero; all zeros keep the
            // control's current range. Ticks are (max - min) / step + 1 under integer division, so
            // min 0, max 100, step 10 gives 11 ticks.
            if(   0 != value.ssDefringeGreenHueMax
               || 0 != value.ssDefringeGreenHueMin
               || 0 != value.ssDefringeGreenHueStep)
            {
                hueGreenController.MaxValue           = value.ssDefringeGreenHueMax;
                hueGreenController.MinValue           = value.ssDefringeGreenHueMin;
                hueGreenController.TickMarksCount     = ((value.ssDefringeGreenHueMax - value.ssDefringeGreenHueMin) / value.ssDefringeGreenHueStep) + 1;
            }

            if(   0 != value.ssDefringeMagentaHueMax
               || 0 != value.ssDefringeMagentaHueMin
               || 0 != value.ssDefringeMagentaHueStep)
            {
                hueMagentaController.MaxValue         = value.ssDefringeMagentaHueMax;
                hueMagentaController.MinValue         = value.ssDefringeMagentaHueMin;
                hueMagentaController.TickMarksCount   = ((value.ssDefringeMagentaHueMax - value.ssDefringeMagentaHueMin) / value.ssDefringeMagentaHueStep) + 1;
            }

            // The slider ranges take the numerators (slNum) of the capability rationals; the
            // denominators are not used here.
            if(   0 != value.srDefringeGreenRangeMax.slNum
               || 0 != value.srDefringeGreenRangeMin.slNum
               || 0 != value.srDefringeGreenRangeStep.slNum)
            {
                sliderGHueRangeController.MaxValue          = value.srDefringeGreenRangeMax.slNum;
                sliderGHueRangeController.MinValue          = value.srDefringeGreenRangeMin.slNum;
                sliderGHueRangeController.TickMarksCount    = ((value.srDefringeGreenRangeMax.slNum - value.srDefringeGreenRangeMin.slNum) / value.srDefringeGreenRangeStep.slNum) + 1;
            }

            if(   0 != value.srDefringeGreenFuzzinessMax.slNum
               || 0 != value.srDefringeGreenFuzzinessMin.slNum
               || 0 != value.srDefringeGreenFuzzinessStep.slNum)
            {
                sliderGDosageController.MaxValue          = value.srDefringeGreenFuzzinessMax.slNum;
                sliderGDosageController.MinValue          = value.srDefringeGreenFuzzinessMin.slNum;
                sliderGDosageController.TickMarksCount    = ((value.srDefringeGreenFuzzinessMax.slNum - value.srDefringeGreenFuzzinessMin.slNum) / value.srDefringeGreenFuzzinessStep.slNum) + 1;
            }

            if(   0 != value.srDefringeMagentaRangeMax.slNum
               || 0 != value.srDefringeMagentaRangeMin.slNum
               || 0 != value.srDefringeMagentaRangeStep.slNum)
            {
                sliderMHueRangeController.MaxValue          = value.srDefringeMagentaRangeMax.slNum;
                sliderMHueRangeController.MinValue          = value.srDefringeMagentaRangeMin.slNum;
                sliderMHueRangeController.TickMarksCount    = ((value.srDefringeMagentaRangeMax.slNum - value.srDefringeMagentaRangeMin.slNum) / value.srDefringeMagentaRangeStep.slNum) + 1;
            }

            if(   0 != value.srDefringeMagentaFuzzinessMax.slNum
               || 0 != value.srDefringeMagentaFuzzinessMin.slNum
               || 0 != value.srDefringeMagentaFuzzinessStep.slNum)
            {
                sliderMDosageController.MaxValue          = value.srDefringeMagentaFuzzinessMax.slNum;
                sliderMDosageController.MinValue          = value.srDefringeMagentaFuzzinessMin.slNum;
                sliderMDosageController.TickMarksCount    = ((value.srDefringeMagentaFuzzinessMax.slNum - value.srDefringeMagentaFuzzinessMin.slNum) / value.srDefringeMagentaFuzzinessStep.slNum) + 1;
            }

            // Picker availability is recomputed on every capability update and pushed to the
            // dropper at once.
            m_bPickerValid = value.IsSpecialUiDefringe();
            updatePickerBtn();
        }

        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            // The result becomes true when at least one defringe field is present in value and
            // stays false when none is.
            bool bRet = false;

            // The switch field gates both check boxes; when it is absent, m_eDefringeSwitch and
            // m_chkId keep their earlier values.
            if(SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.PRE_ADJ_DEFRINGE_SWITCH))               // 43
            {
                chkGreen.Enabled = chkMagenta.Enabled = true;

                m_eDefringeSwitch = value.eDefringeSwitch;
                m_chkId = EAdjustmentParameters.PRE_ADJ_DEFRINGE_SWITCH;
                bRet = true;
            }
            else
            {
                chkGreen.Enabled = chkMagenta.Enabled = false;
            }

            // The assignment inside the condition sets Enabled to the presence result and tests it
            // in one step, so an absent field disables the control and leaves its value untouched;
            // the same pattern repeats below.
            if(hueGreenController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.PRE_ADJ_DEFRINGE_GREEN_HUE))
            {
                hueGreenController.IntValue = value.ssDefringeGreenHue;
                hueGreenController.Id = EAdjustmentParameters.PRE_ADJ_DEFRINGE_GREEN_HUE;
                bRet = true;
            }

            if(hueMagentaController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.PRE_ADJ_DEFRINGE_MAGENTA_HUE))
            {
                hueMagentaController.IntValue = value.ssDefringeMagentaHue;
                hueMagentaController.Id = EAdjustmentParameters.PRE_ADJ_DEFRINGE_MAGENTA_HUE;
                bRet = true;
            }

            if(sliderGHueRangeController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.PRE_ADJ_DEFRINGE_GREEN_RANGE))
            {
                // The rational's denominator goes to Den and its numerator to IntValue; Id tags
                // this slider's later change events.
                sliderGHueRangeController.Den = value.srDefringeGreenRange.slDen;
                sliderGHueRangeController.IntValue = value.srDefringeGreenRange.slNum;
                sliderGHueRangeController.Id = EAdjustmentParameters.PRE_ADJ_DEFRINGE_GREEN_RANGE;
                bRet = true;
            }

            if(sliderGDosageController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.PRE_ADJ_DEFRINGE_GREEN_FUZZINESS))
            {
                sliderGDosageController.Den = value.srDefringeGreenFuzziness.slDen;
                sliderGDosageController.IntValue = value.srDefringeGreenFuzziness.slNum;
                sliderGDosageController.Id = EAdjustmentParameters.PRE_ADJ_DEFRINGE_GREEN_FUZZINESS;
                bRet = true;
            }

            if(sliderMHueRangeController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.PRE_ADJ_DEFRINGE_MAGENTA_RANGE))
            {
                sliderMHueRangeController.Den = value.srDefringeMagentaRange.slDen;
                sliderMHueRangeController.IntValue = value.srDefringeMagentaRange.slNum;
                sliderMHueRangeController.Id = EAdjustmentParameters.PRE_ADJ_DEFRINGE_MAGENTA_RANGE;
                bRet = true;
            }

            if(sliderMDosageController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.PRE_ADJ_DEFRINGE_MAGENTA_FUZZINESS))
            {
                sliderMDosageController.Den = value.srDefringeMagentaFuzziness.slDen;
                sliderMDosageController.IntValue = value.srDefringeMagentaFuzziness.slNum;
                sliderMDosageController.Id = EAdjustmentParameters.PRE_ADJ_DEFRINGE_MAGENTA_FUZZINESS;
                bRet = true;
            }

            // Runs whether or not the switch field was present, so after a load the boxes always
            // match m_eDefringeSwitch.
            updataCheckState();
            
            return bRet;
        }

        public void UpdatedPickerMode(E_SELF_ADJ newMode)
        {
            // The dropper shows On only for the defringe picker mode and Off for any other mode.
            btnDropper.State = (E_SELF_ADJ.E_SELF_DEFRINGE == newMode) ? NSCellStateValue.On : NSCellStateValue.Off;
        }
        
        void updataCheckState()
        {
            // Any value other than the four listed falls to the default branch, which shows both
            // boxes unchecked.
            switch(m_eDefringeSwitch)
            {
                default:
                case EFringeCorrectionSwitch.E_OFF:
                    chkGreen.State = NSCellStateValue.Off;
                    chkMagenta.State = NSCellStateValue.Off;
                    break;
                case EFringeCorrectionSwitch.E_GREEN:
                    chkGreen.State = NSCellStateValue.On;
                    chkMagenta.State = NSCellStateValue.Off;
                    break;
                case EFringeCorrectionSwitch.E_MAGENTA:
                    chkGreen.State = NSCellStateValue.Off;
                    chkMagenta.State = NSCellStateValue.On;
                    break;
                case EFringeCorrectionSwitch.E_GREEN_MAGENTA:
                    chkGreen.State = NSCellStateValue.On;
                    chkMagenta.State = NSCellStateValue.On;
                    break;
            }
        }

        void HandleStateChanged(object sender, EventArgs e) 
        {
			// Any sender other than chkGreen is treated as the magenta box.
			NSButton csender = sender as NSButton;
            
            if(csender == chkGreen)
            {
                // Checking sets the bit with |=; unchecking flips it with ^=, so E_GREEN_MAGENTA
                // becomes E_MAGENTA when green is unchecked.
                if(NSCellStateValue.On == csender.State)
                {
                    m_eDefringeSwitch |= EFringeCorrectionSwitch.E_GREEN;
                }
                else
                {
                    m_eDefringeSwitch ^= EFringeCorrectionSwitch.E_GREEN;
                }
            }
            else
            {
                if(NSCellStateValue.On == csender.State)
                {
                    m_eDefringeSwitch |= EFringeCorrectionSwitch.E_MAGENTA;
                }
                else
                {
                    m_eDefringeSwitch ^= EFringeCorrectionSwitch.E_MAGENTA;
                }
            }
            
			// Without subscribers, the switch field still changes but nothing is reported.
			if(null != AdjustParamChanged)
			{
				AdjustChangeParam para = new AdjustChangeParam();
                // The whole switch goes out as one ushort, so a change to one colour reports both
                // colour bits.
                para.usValue = (ushort)m_eDefringeSwitch;
				AdjustParamChanged(m_chkId, para);
			}
		}

        /// <summary>
        /// When a green control changes while the green bit is off, this sets the bit and returns
        /// chkGreen, and likewise for magenta. It returns null when that colour was already on,
        /// which tells callers that no check box needs updating.
        /// </summary>
        NSButton comfirmCheckState(object sender)
        {
            NSButton chkChanged = null;
            
            CtmHueDeFringeController hueControl = sender as CtmHueDeFringeController;
            CtmMultiSliderController sliderControl = sender as CtmMultiSliderController;

            if((hueControl == hueGreenController) ||
                (sliderControl == sliderGHueRangeController) || (sliderControl == sliderGDosageController))
            {
                if(EFringeCorrectionSwitch.E_GREEN != (m_eDefringeSwitch & EFringeCorrectionSwitch.E_GREEN))
                {
                    chkChanged = chkGreen;
                    m_eDefringeSwitch |= EFringeCorrectionSwitch.E_GREEN;
                }
            }

            if((hueControl == hueMagentaController) ||
                (sliderControl == sliderMHueRangeController) || (sliderControl == sliderMDosageController))
            {
                if(EFringeCorrectionSwitch.E_MAGENTA != (m_eDefringeSwitch & EFringeCorrectionSwitch.E_MAGENTA))
                {
                    chkChanged = chkMagenta;
                    m_eDefringeSwitch |= EFringeCorrectionSwitch.E_MAGENTA;
                }
            }

            return chkChanged;
        }

        void HandleHueValueChanged(object sender, EventArgs e)
        {
            // The colour bit is turned on first, but the switch event is raised only after the hue
            // value event.
            NSButton chkChanged = comfirmCheckState(sender);
            if(null != AdjustParamChanged)
			{
                CtmHueDeFringeController hueControl = sender as CtmHueDeFringeController;
				AdjustChangeParam para = new AdjustChangeParam();
                para.sValue = (short)hueControl.IntValue;
				AdjustParamChanged(hueControl.Id, para);
			}

            // Refreshing the boxes first makes the changed box read On, so HandleStateChanged
            // keeps the bit set through |= and reports the new switch under m_chkId.
            if(null != chkChanged)
            {
                updataCheckState();
                HandleStateChanged(chkChanged, null);
            }
        }

        void HandleSliderValueChanged(object sender, EventArgs e)
        {
            NSButton chkChanged = comfirmCheckState(sender);
            
            CtmMultiSliderController cont = sender as CtmMultiSliderController;

            // Range sliders also push their value into the matching hue control's HueRange; the
            // amount sliders only report their value.
            if(EAdjustmentParameters.PRE_ADJ_DEFRINGE_GREEN_RANGE == cont.Id)
            {
                hueGreenController.HueRange = cont.IntValue;
            }

            if(EAdjustmentParameters.PRE_ADJ_DEFRINGE_MAGENTA_RANGE == cont.Id)
            {
                hueMagentaController.HueRange = cont.IntValue;
            }

            if(null != AdjustParamChanged)
			{
				AdjustChangeParam para = new AdjustChangeParam();
                para.iValue = cont.IntValue;
				AdjustParamChanged(cont.Id, para);
			}

            if(null != chkChanged)
            {
                updataCheckState();
                HandleStateChanged(chkChanged, null);
            }
        }

        void HandlePickerActivated(object sender, EventArgs e)
        {
            // Passes the dropper's new On/Off state, together with the defringe mode, to the
            // active review window.
            ReviewWindowController revWinCtrl = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
            NSButton btned = sender as NSButton;
            revWinCtrl.HandlePickerClicked(E_SELF_ADJ.E_SELF_DEFRINGE, btned.State);
        }

        void HandleResetActivated(object sender, EventArgs e)
        {
            // The zero-reset default is the midpoint of the range. For example, min -10 and max 10 give 0,
            // while min 0 and max 10 give 5.
            Int32 slNumGHueRange = sliderGHueRangeController.MinValue + (sliderGHueRangeController.MaxValue - sliderGHueRangeController.MinValue) / 2;
            // Integer division truncates toward zero, so min 0 and max 5 give 2, and min -5 and
            // max 0 give -3.
            Int32 slNumGDosage = sliderGDosageController.MinValue + (sliderGDosageController.MaxValue - sliderGDosageController.MinValue) / 2;
            Int32 slNumMHueRange = sliderMHueRangeController.MinValue + (sliderMHueRangeController.MaxValue - sliderMHueRangeController.MinValue) / 2;
            Int32 slNumMDosage = sliderMDosageController.MinValue + (sliderMDosageController.MaxValue - sliderMDosageController.MinValue) / 2;

            // Hue values used for a zero reset; camera reset overwrites them.
            Int32 ssGHue = 33;
            Int32 ssMHue = 33;
            
            // Both colours default to unchecked; camera mode replaces these with the captured
            // switch.
            NSCellStateValue iGstate = NSCellStateValue.Off;
            NSCellStateValue iMstate = NSCellStateValue.Off;
            
            EPaletteReset rstMode = CommonPreference.eResetMode;

            // When the dropper is hidden (BatchDisplay), the preference is ignored and a zero
            // reset is forced.
            if(BatchDisplay)
            {
                rstMode = EPaletteReset.E_PALETTE_RESET_0_RESET;
            }

            switch(rstMode)
            {
                case EPaletteReset.E_PALETTE_RESET_CAMERA:
                {
                    ReviewWindowController revWinCtrl = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();

                    // The captured switch is written straight to the field and shown on the boxes,
                    // so their states can be read back as targets for the final check-box step.
                    m_eDefringeSwitch = revWinCtrl.AdjustParamCaptReset.eDefringeSwitch;
                    updataCheckState();
                    iGstate = chkGreen.State;
                    iMstate = chkMagenta.State;

                    ssGHue = revWinCtrl.AdjustParamCaptReset.ssDefringeGreenHue;
                    ssMHue = revWinCtrl.AdjustParamCaptReset.ssDefringeMagentaHue;

                    // Den is set directly from the captured value, while the numerators go through
                    // the comparison below.
                    sliderGHueRangeController.Den = revWinCtrl.AdjustParamCaptReset.srDefringeGreenRange.slDen;
                    slNumGHueRange = revWinCtrl.AdjustParamCaptReset.srDefringeGreenRange.slNum;

                    sliderGDosageController.Den = revWinCtrl.AdjustParamCaptReset.srDefringeGreenFuzziness.slDen;
                    slNumGDosage = revWinCtrl.AdjustParamCaptReset.srDefringeGreenFuzziness.slNum;

                    sliderMHueRangeController.Den = revWinCtrl.AdjustParamCaptReset.srDefringeMagentaRange.slDen;
                    slNumMHueRange = revWinCtrl.AdjustParamCaptReset.srDefringeMagentaRange.slNum;

                    sliderMDosageController.Den = revWinCtrl.AdjustParamCaptReset.srDefringeMagentaFuzziness.slDen;
                    slNumMDosage = revWinCtrl.AdjustParamCaptReset.srDefringeMagentaFuzziness.slNum;

                    break;
                }
                case EPaletteReset.E_PALETTE_RESET_0_RESET:
                default:
                    break;
            }
            
            // A control is updated only when it is enabled and its value differs. Its handler then
            // runs as if the user had moved it, raising AdjustParamChanged, and may switch a
            // colour on through comfirmCheckState.
            if(sliderGHueRangeController.Enabled && slNumGHueRange != sliderGHueRangeController.IntValue)
            {
                sliderGHueRangeController.IntValue = slNumGHueRange;
                HandleSliderValueChanged(sliderGHueRangeController, null);
            }
            if(sliderGDosageController.Enabled && slNumGDosage != sliderGDosageController.IntValue)
            {
                sliderGDosageController.IntValue = slNumGDosage;
                HandleSliderValueChanged(sliderGDosageController, null);
            }
            if(sliderMHueRangeController.Enabled && slNumMHueRange != sliderMHueRangeController.IntValue)
            {
                sliderMHueRangeController.IntValue = slNumMHueRange;
                HandleSliderValueChanged(sliderMHueRangeController, null);
            }
            if(sliderMDosageController.Enabled && slNumMDosage != sliderMDosageController.IntValue)
            {
                sliderMDosageController.IntValue = slNumMDosage;
                HandleSliderValueChanged(sliderMDosageController, null);
            }

            // Hues are reset after the sliders, so the range sliders have already pushed their
            // HueRange to the hue controls.
            if(hueGreenController.Enabled && ssGHue != hueGreenController.IntValue)
            {
                hueGreenController.IntValue = ssGHue;
                HandleHueValueChanged(hueGreenController, null);
            }
            if(hueMagentaController.Enabled && ssMHue != hueMagentaController.IntValue)
            {
                hueMagentaController.IntValue = ssMHue;
                HandleHueValueChanged(hueMagentaController, null);
            }

            // Check boxes are settled last to undo colours that the value handlers switched on.
            // For example, in a zero reset with green off, resetting the green hue turns the green
            // bit and box on; this step then sees On against the target Off, sets Off, and
            // HandleStateChanged clears the bit with ^=.
            if(chkGreen.State != iGstate)
            {
                chkGreen.State = iGstate;
                HandleStateChanged(chkGreen, null);
            }
            if(chkMagenta.State != iMstate)
            {
                chkMagenta.State = iMstate;
                HandleStateChanged(chkMagenta, null);
            }
        }
    }
}
