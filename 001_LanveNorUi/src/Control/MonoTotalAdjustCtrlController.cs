/*
 * Monochrome variant of the total-adjust palette. It fills the inherited exposure, contrast,
 * shadow, highlight, sharpness and X3 fill-light sliders from the monochrome fields of the
 * capability and adjustment data. CapabilityData sets each slider's range and tick count, and
 * decides whether the black-and-white exposure picker can be used. AdjustParams then enables and
 * loads each slider whose value is present in the given parameters. The picker and reset buttons
 * go through the active review window, and reset writes either the capture-time values or zeros
 * back through HandleSliderValueChanged.
 */
using System;
using Foundation;
using AppKit;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;

namespace LanveNor.Ui.Control {
	public class MonoTotalAdjustCtrlController : TotalAdjustCtrlController {
		public MonoTotalAdjustCtrlController ()
		{
			Initialize ();
		}

		private void Initialize ()
		{
		}

		/// <summary>
		/// For each slider, the range is replaced only when at least one of max, min and step is
		/// non-zero, so an all-zero entry keeps the slider's current range. There is one tick per
		/// step, counting both ends: max 20, min -20 and step 5 give 40 / 5 + 1 = 9 ticks.
		/// </summary>
		public override void CapabilityData(ClassDllCapabilityData value) {
			if(
				value.srExposureMonochromeMax.slNum != 0 ||
				value.srExposureMonochromeMin.slNum != 0 ||
				value.srExposureMonochromeStep.slNum != 0
			) {
				this.sliderExposureController.MaxValue = value.srExposureMonochromeMax.slNum;
				this.sliderExposureController.MinValue = value.srExposureMonochromeMin.slNum;
				this.sliderExposureController.TickMarksCount = (value.srExposureMonochromeMax.slNum - value.srExposureMonochromeMin.slNum) / value.srExposureMonochromeStep.slNum + 1;
			}
			if(
				value.srContrastMonochromeMax.slNum != 0 ||
				value.srContrastMonochromeMin.slNum != 0 ||
				value.srContrastMonochromeStep.slNum != 0
			) {
				this.sliderContrastController.MaxValue = value.srContrastMonochromeMax.slNum;
				this.sliderContrastController.MinValue = value.srContrastMonochromeMin.slNum;
				this.sliderContrastController.TickMarksCount = (value.srContrastMonochromeMax.slNum - value.srContrastMonochromeMin.slNum) / value.srContrastMonochromeStep.slNum + 1;
			}
			if(
				value.srShadowMonochromeMax.slNum != 0 ||
				value.srShadowMonochromeMin.slNum != 0 ||
				value.srShadowMonochromeStep.slNum != 0
			) {
				this.sliderShadowController.MaxValue = value.srShadowMonochromeMax.slNum;
				this.sliderShadowController.MinValue = value.srShadowMonochromeMin.slNum;
				this.sliderShadowController.TickMarksCount = (value.srShadowMonochromeMax.slNum - value.srShadowMonochromeMin.slNum) / value.srShadowMonochromeStep.slNum + 1;
			}
			if(
				value.srHighlightMonochromeMax.slNum != 0 ||
				value.srHighlightMonochromeMin.slNum != 0 ||
				value.srHighlightMonochromeStep.slNum != 0
			) {
				this.sliderHighlightController.MaxValue = value.srHighlightMonochromeMax.slNum;
				this.sliderHighlightController.MinValue = value.srHighlightMonochromeMin.slNum;
				this.sliderHighlightController.TickMarksCount = (value.srHighlightMonochromeMax.slNum - value.srHighlightMonochromeMin.slNum) / value.srHighlightMonochromeStep.slNum + 1;
			}
			// The intensity slider is disabled unconditionally for monochrome.
			this.sliderIntensityController.Enabled = false;
			if(
				value.srSharpnessMonochromeMax.slNum != 0 ||
				value.srSharpnessMonochromeMin.slNum != 0 ||
				value.srSharpnessMonochromeStep.slNum != 0
			) {
				this.sliderSharpnessController.MaxValue = value.srSharpnessMonochromeMax.slNum;
				this.sliderSharpnessController.MinValue = value.srSharpnessMonochromeMin.slNum;
				this.sliderSharpnessController.TickMarksCount = (value.srSharpnessMonochromeMax.slNum - value.srSharpnessMonochromeMin.slNum) / value.srSharpnessMonochromeStep.slNum + 1;
			}
			if(
				value.srX3FillLightMonochromeMax.slNum != 0 ||
				value.srX3FillLightMonochromeMin.slNum != 0 ||
				value.srX3FillLightMonochromeStep.slNum != 0
			) {
				this.sliderX3FController.MaxValue = value.srX3FillLightMonochromeMax.slNum;
				this.sliderX3FController.MinValue = value.srX3FillLightMonochromeMin.slNum;
				this.sliderX3FController.TickMarksCount = (value.srX3FillLightMonochromeMax.slNum - value.srX3FillLightMonochromeMin.slNum) / value.srX3FillLightMonochromeStep.slNum + 1;
			}

			// Whether the picker button can be used comes from the capability data, so
			// updatePickerBtn must run after m_bPickerValid is set.
			this.m_bPickerValid = value.IsSpecialUiBwExposure(); 
			updatePickerBtn();
		}
		
		/// <summary>
		/// Returns true if at least one monochrome field, including the HP correction switch, is
		/// present in value.
		/// </summary>
		public override bool AdjustParams( ClassAdjustmentParameters value ) {
			bool bRet = false;
			
			
			// The assignment makes Enabled follow field presence in both directions. A missing
			// field disables the slider and leaves its previous Den, value and Id untouched. Den
			// is set before IntValue, and Id records which parameter the slider edits.
			if( (this.sliderExposureController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.NCS_EXPO_MONOCHROME)) == true ) {
				this.sliderExposureController.Den		= value.srExposureMonochrome.slDen;
				this.sliderExposureController.IntValue	= value.srExposureMonochrome.slNum;
				this.sliderExposureController.Id		= EAdjustmentParameters.NCS_EXPO_MONOCHROME;
				bRet = true;
			}
			
			if( (this.sliderContrastController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.NCS_CONTRAST_MONOCHROME)) == true ) {
				this.sliderContrastController.Den		= value.srContrastMonochrome.slDen;
				this.sliderContrastController.IntValue	= value.srContrastMonochrome.slNum;
				this.sliderContrastController.Id		= EAdjustmentParameters.NCS_CONTRAST_MONOCHROME;
				bRet = true;
			}
			
			if( (this.sliderShadowController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.NCS_SHADOW_MONOCHROME)) == true ) {
				this.sliderShadowController.Den			= value.srShadowMonochrome.slDen;
				this.sliderShadowController.IntValue	= value.srShadowMonochrome.slNum;
				this.sliderShadowController.Id			= EAdjustmentParameters.NCS_SHADOW_MONOCHROME;
				bRet = true;
			}
			
			if( (this.sliderHighlightController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.NCS_HIGHLIGHT_MONOCHROME)) == true ) {
				this.sliderHighlightController.Den		= value.srHighlightMonochrome.slDen;
				this.sliderHighlightController.IntValue	= value.srHighlightMonochrome.slNum;
				this.sliderHighlightController.Id		= EAdjustmentParameters.NCS_HIGHLIGHT_MONOCHROME;
				bRet = true;
			}
			
			if( (this.sliderSharpnessController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.NCS_SHARPNESS_MONOCHROME)) == true ) {
				this.sliderSharpnessController.Den			= value.srSharpnessMonochrome.slDen;
				this.sliderSharpnessController.IntValue		= value.srSharpnessMonochrome.slNum;
				this.sliderSharpnessController.Id			= EAdjustmentParameters.NCS_SHARPNESS_MONOCHROME;
				bRet = true;
			}
			
			if( (this.sliderX3FController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.NCS_X3_FILL_LIGHT_MONOCHROME)) == true ) {
				this.sliderX3FController.Den		= value.srX3FillLightMonochrome.slDen;
				this.sliderX3FController.IntValue	= value.srX3FillLightMonochrome.slNum;
				this.sliderX3FController.Id			= EAdjustmentParameters.NCS_X3_FILL_LIGHT_MONOCHROME;
				bRet = true;
			}

			// The HP correction checkbox is considered only when isEnable is set. Otherwise it is
			// disabled whatever the parameters hold, and m_chkId keeps its earlier value.
			if(this.isEnable){
				if ((this.HCPEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.NCS_HP_CORRECTION_MONO_SW)) == true ) {
					this.HCPState  = value.bMonochromeHPCorrectionSwitch? NSCellStateValue.On : NSCellStateValue.Off;
					this.m_chkId = EAdjustmentParameters.NCS_HP_CORRECTION_MONO_SW;
					bRet = true;
				}
			}else {
				this.HCPEnabled = false;
			}

			return bRet;
		}
		
		//----------------------------------------------------------------------
		//	Override V
		//----------------------------------------------------------------------
		public override void UpdatedPickerMode(E_SELF_ADJ newMode) {
			// The LAE button shows On only while the black-and-white exposure picker is the active
			// mode; any other mode turns it Off.
			this.UpdateLAESatte( newMode == E_SELF_ADJ.E_SELF_ADJ_BLACK_AND_WHITE_EXPOSURE ? NSCellStateValue.On : NSCellStateValue.Off);
		}
		/// <summary>
		/// Passes the button's new state, together with the fixed black-and-white exposure picker
		/// mode, to the active review window, leaving the review window to act on it.
		/// </summary>
		protected override void HandlePickerActivated (object sender, EventArgs e) {
			ReviewWindowController ctrl = ((AppDelegate)NSApplication.SharedApplication.Delegate).GetActiveReveiwWindow();
			NSButton btn = sender as NSButton;
			ctrl.HandlePickerClicked(E_SELF_ADJ.E_SELF_ADJ_BLACK_AND_WHITE_EXPOSURE,btn.State);
		}

		protected override void HandleResetActivated (object sender, EventArgs e) {
			// The reset source comes from the user preference, except in batch display, where it
			// is forced to zero reset.
			EPaletteReset resetMode = CommonPreference.eResetMode;
			if(BatchDisplay){
				// アジャストパレットから実行された場合、バッチダイアログからなのでゼロリセット固定
				resetMode = EPaletteReset.E_PALETTE_RESET_0_RESET;
			}
			switch( resetMode ) {
				// Camera reset restores each enabled slider to the capture-time monochrome value
				// held by the active review window, then calls HandleSliderValueChanged for that
				// slider with null args. Disabled sliders are skipped. The order is contrast,
				// shadow, highlight, sharpness, exposure, X3 fill light.
				case EPaletteReset.E_PALETTE_RESET_CAMERA:
					ReviewWindowController ctrl = ((AppDelegate)NSApplication.SharedApplication.Delegate).GetActiveReveiwWindow();

					if( this.sliderContrastController.Enabled == true ) {
						this.sliderContrastController.IntValue	= ctrl.AdjustParamCaptReset.srContrastMonochrome.slNum;
						this.HandleSliderValueChanged(this.sliderContrastController, null);
					}
					
					if( this.sliderShadowController.Enabled == true ) {
						this.sliderShadowController.IntValue	= ctrl.AdjustParamCaptReset.srShadowMonochrome.slNum;
						this.HandleSliderValueChanged(this.sliderShadowController, null);
					}
					
					if( this.sliderHighlightController.Enabled == true ) {
						this.sliderHighlightController.IntValue		= ctrl.AdjustParamCaptReset.srHighlightMonochrome.slNum;
						this.HandleSliderValueChanged(this.sliderHighlightController, null);
					}
					
					if( this.sliderSharpnessController.Enabled == true ) {
						this.sliderSharpnessController.IntValue	= ctrl.AdjustParamCaptReset.srSharpnessMonochrome.slNum;
						this.HandleSliderValueChanged(this.sliderSharpnessController, null);
					}
					
					if( this.sliderExposureController.Enabled == true ) {
						this.sliderExposureController.IntValue	= ctrl.AdjustParamCaptReset.srExposureMonochrome.slNum;
						this.HandleSliderValueChanged(this.sliderExposureController, null);
					}
					
					if( this.sliderX3FController.Enabled == true ) {
						this.sliderX3FController.IntValue	= ctrl.AdjustParamCaptReset.srX3FillLightMonochrome.slNum;
						this.HandleSliderValueChanged(this.sliderX3FController, null);
					}
					break;
				// Zero reset follows the same order and skips the same disabled sliders, writing 0
				// to each enabled one.
				case EPaletteReset.E_PALETTE_RESET_0_RESET:
					if( this.sliderContrastController.Enabled == true ) {
						this.sliderContrastController.IntValue	= 0;
						this.HandleSliderValueChanged(this.sliderContrastController, null);
					}
					
					if( this.sliderShadowController.Enabled == true ) {
						this.sliderShadowController.IntValue	= 0;
						this.HandleSliderValueChanged(this.sliderShadowController, null);
					}
					
					if( this.sliderHighlightController.Enabled == true ) {
						this.sliderHighlightController.IntValue		= 0;
						this.HandleSliderValueChanged(this.sliderHighlightController, null);
					}
					
					if( this.sliderSharpnessController.Enabled == true ) {
						this.sliderSharpnessController.IntValue	= 0;
						this.HandleSliderValueChanged(this.sliderSharpnessController, null);
					}
					
					if( this.sliderExposureController.Enabled == true ) {
						this.sliderExposureController.IntValue	= 0;
						this.HandleSliderValueChanged(this.sliderExposureController, null);
					}
					
					if( this.sliderX3FController.Enabled == true ) {
						this.sliderX3FController.IntValue	= 0;
						this.HandleSliderValueChanged(this.sliderX3FController, null);
					}
					break;
				// Any other reset mode changes nothing.
				default:
					break;
			}
		}
	}
}
