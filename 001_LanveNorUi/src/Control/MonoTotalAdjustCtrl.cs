/*
 * Monochrome variant of the total-adjustment panel. It maps the monochrome fields of capability
 * records and adjustment-parameter records onto the inherited sliders, the HCP checkbox and the
 * picker button. CapabilityData sets each slider's range and tick count. AdjustParams loads the
 * current values, enables only the sliders whose field is present, and reports whether any field
 * was present. While bHandlerChanged is false, both methods only keep a copy of their input. The
 * reset handler writes camera or zero values back through HandleSliderValueChanged, and the picker
 * handlers send the monochrome bright mode to the active review window.
 */
using System;
using CoreGraphics;
using Foundation;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using UIKit;

namespace LanveNor.Ui.Control {
    public class MonoTotalAdjustCtrl : TotalAdjustCtrl {
        public MonoTotalAdjustCtrl() {
            this.Initialize();
        }

        void Initialize() {
        }

        public override void CapabilityData(ClassDllCapabilityData value) {
            // While bHandlerChanged is false the sliders are left alone, and a copy of value is
            // kept in tmpCapaData.
            if (!bHandlerChanged) {
                tmpCapaData = new ClassDllCapabilityData();
                value.Copy(ref tmpCapaData);
                return;
            }

            // A range is applied only if max, min or step is non-zero; an all-zero triple leaves
            // the slider's current range and tick count unchanged.
            if (value.srExposureMonochromeMax.slNum != 0
                || value.srExposureMonochromeMin.slNum != 0
                || value.srExposureMonochromeStep.slNum != 0)
            {
                sliderExposure.MaxValue = value.srExposureMonochromeMax.slNum;
                sliderExposure.MinValue = value.srExposureMonochromeMin.slNum;
                // The tick count uses integer division. Max 20, min -20 and step 5 give 40 / 5 + 1
                // = 9 ticks. Max 10, min -10 and step 3 give 20 / 3 + 1 = 7 ticks.
                sliderExposure.TickMarksCount = (value.srExposureMonochromeMax.slNum - value.srExposureMonochromeMin.slNum) / value.srExposureMonochromeStep.slNum + 1;
            }

            // Contrast, shadow, highlight, sharpness and X3 fill light follow the same
            // any-non-zero rule as exposure; each block differs only in the fields and the slider
            // it uses.
            if (value.srContrastMonochromeMax.slNum != 0
                || value.srContrastMonochromeMin.slNum != 0
                || value.srContrastMonochromeStep.slNum != 0)
            {
                sliderContrast.MaxValue = value.srContrastMonochromeMax.slNum;
                sliderContrast.MinValue = value.srContrastMonochromeMin.slNum;
                sliderContrast.TickMarksCount = (value.srContrastMonochromeMax.slNum - value.srContrastMonochromeMin.slNum) / value.srContrastMonochromeStep.slNum + 1;
            }

            if (value.srShadowMonochromeMax.slNum != 0
                || value.srShadowMonochromeMin.slNum != 0
                || value.srShadowMonochromeStep.slNum != 0)
            {
                sliderShadow.MaxValue = value.srShadowMonochromeMax.slNum;
                sliderShadow.MinValue = value.srShadowMonochromeMin.slNum;
                sliderShadow.TickMarksCount = (value.srShadowMonochromeMax.slNum - value.srShadowMonochromeMin.slNum) / value.srShadowMonochromeStep.slNum + 1;
            }

            if (value.srHighlightMonochromeMax.slNum != 0
                || value.srHighlightMonochromeMin.slNum != 0
                || value.srHighlightMonochromeStep.slNum != 0)
            {
                sliderHighlight.MaxValue = value.srHighlightMonochromeMax.slNum;
                sliderHighlight.MinValue = value.srHighlightMonochromeMin.slNum;
                sliderHighlight.TickMarksCount = (value.srHighlightMonochromeMax.slNum - value.srHighlightMonochromeMin.slNum) / value.srHighlightMonochromeStep.slNum + 1;
            }

            //彩度造影は使用しない
            sliderIntensity.Enabled = false;

            if (value.srSharpnessMonochromeMax.slNum != 0
                || value.srSharpnessMonochromeMin.slNum != 0
                || value.srSharpnessMonochromeStep.slNum != 0)
            {
                sliderSharpness.MaxValue = value.srSharpnessMonochromeMax.slNum;
                sliderSharpness.MinValue = value.srSharpnessMonochromeMin.slNum;
                sliderSharpness.TickMarksCount = (value.srSharpnessMonochromeMax.slNum - value.srSharpnessMonochromeMin.slNum) / value.srSharpnessMonochromeStep.slNum + 1;
            }

            if (value.srX3FillLightMonochromeMax.slNum != 0
                || value.srX3FillLightMonochromeMin.slNum != 0
                || value.srX3FillLightMonochromeStep.slNum != 0)
            {
                sliderX3F.MaxValue = value.srX3FillLightMonochromeMax.slNum;
                sliderX3F.MinValue = value.srX3FillLightMonochromeMin.slNum;
                sliderX3F.TickMarksCount = (value.srX3FillLightMonochromeMax.slNum - value.srX3FillLightMonochromeMin.slNum) / value.srX3FillLightMonochromeStep.slNum + 1;
            }

            // Whether the picker is available comes from the capability record, and
            // updatePickerBtn then refreshes the button to match.
            this.m_bPickerValid = value.IsSpecialUiBwExposure();
            this.updatePickerBtn();
        }

        public override bool AdjustParams(ClassAdjustmentParameters value) {
            // Until bHandlerChanged is set, values are copied into tmpAdjParam and true is
            // returned without touching any control.
            if (!bHandlerChanged) {
                tmpAdjParam = new ClassAdjustmentParameters();
                value.copy(ref tmpAdjParam);
                return true;
            }

            ClassAdjustmentParameters list = value;
            // ret becomes true if at least one monochrome field is present, so a record with none
            // of them makes the method return false.
            bool ret = false;

            // The assignment inside the condition both enables or disables the slider and tests
            // that same result; a slider that ends up disabled keeps its old Den, IntValue and Id.
            if (this.sliderExposure.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(list, EAdjustmentParameters.EXPOSURE_MONOCHROME)) {
                // Den is set from the record's denominator before IntValue is set, and Id records
                // which parameter this slider edits.
                this.sliderExposure.Den = list.srExposureMonochrome.slDen;
                this.sliderExposure.IntValue = list.srExposureMonochrome.slNum;
                this.sliderExposure.Id = EAdjustmentParameters.EXPOSURE_MONOCHROME;
                ret = true;
            }

            if (this.sliderContrast.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(list, EAdjustmentParameters.CONTRAST_MONOCHROME)) {
                this.sliderContrast.Den = list.srContrastMonochrome.slDen;
                this.sliderContrast.IntValue = list.srContrastMonochrome.slNum;
                this.sliderContrast.Id = EAdjustmentParameters.CONTRAST_MONOCHROME;
                ret = true;
            }

            if (this.sliderShadow.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(list, EAdjustmentParameters.SHADOW_MONOCHROME)) {
                this.sliderShadow.Den = list.srShadowMonochrome.slDen;
                this.sliderShadow.IntValue = list.srShadowMonochrome.slNum;
                this.sliderShadow.Id = EAdjustmentParameters.SHADOW_MONOCHROME;
                ret = true;
            }

            if (this.sliderHighlight.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(list, EAdjustmentParameters.HIGHLIGHT_MONOCHROME)) {
                this.sliderHighlight.Den = list.srHighlightMonochrome.slDen;
                this.sliderHighlight.IntValue = list.srHighlightMonochrome.slNum;
                this.sliderHighlight.Id = EAdjustmentParameters.HIGHLIGHT_MONOCHROME;
                ret = true;
            }

            //Intensity is not supported on MONO camera.

            if (this.sliderSharpness.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(list, EAdjustmentParameters.SHARPNESS_MONOCHROME)) {
                this.sliderSharpness.Den = list.srSharpnessMonochrome.slDen;
                this.sliderSharpness.IntValue = list.srSharpnessMonochrome.slNum;
                this.sliderSharpness.Id = EAdjustmentParameters.SHARPNESS_MONOCHROME;
                ret = true;
            }

            if (this.sliderX3F.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(list, EAdjustmentParameters.X3FILL_MONOCHROME)) {
                this.sliderX3F.Den = list.srX3FillLightMonochrome.slDen;
                this.sliderX3F.IntValue = list.srX3FillLightMonochrome.slNum;
                this.sliderX3F.Id = EAdjustmentParameters.X3FILL_MONOCHROME;
                ret = true;
            }

            //初期は属性情報OFFNにしておく
            if (this.isEnable) {
                // The HCP checkbox is considered only when the panel is enabled; otherwise it is
                // disabled and its state is left unchanged.
                if (HCPEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(list, EAdjustmentParameters.HPCORRECTION_MONOCHROMESWITCH)) {
                    HCPState = list.bMonochromeHPCorrectionSwitch;
                    this.m_chkId = EAdjustmentParameters.HPCORRECTION_MONOCHROMESWITCH;
                    ret = true;
                }
            }
            else {
                HCPEnabled = false;
            }

            return ret;
        }

        public override void UpdatedPickerMode(E_SELF_ADJ newMode) {
            // Passes true only for MONOCHROME_BRIGHT; any other picker mode passes false.
            this.UpdateLAESatte(newMode == E_SELF_ADJ.MONOCHROME_BRIGHT);
        }

        protected override void HandlePickerActivated(object sender, EventArgs e) {
            // The active review window handles the picker click; MONOCHROME_BRIGHT is passed to it
            // together with the button's current state.
            ReviewWindow window = ((UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow() as ReviewWindow);
            CtmButton ctmBtn = sender as CtmButton;
            window.HandlePickerClicked(E_SELF_ADJ.MONOCHROME_BRIGHT, ctmBtn.State);
        }

        protected override void HandleResetActivated(object sender, EventArgs e) {
            EPaletteReset resetMode = CommonPreference.eResetMode;
            // In batch display the stored preference is ignored and zero reset is always used.
            if(this.BatchDisplay) {
                //バッチモードは常時オール0Resetとなる
                resetMode = EPaletteReset.E_PALETTE_RESET_0_RESET; 
            }

            // Modes other than camera reset and zero reset fall through to default and change
            // nothing.
            switch (resetMode) {
                case EPaletteReset.E_PALETTE_RESET_CAMERA:
                    // Camera reset takes each value from the window's AdjustParamCaptReset record.
                    ReviewWindow window = ((UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow());
                    // Only enabled sliders are reset. HandleSliderValueChanged is called after
                    // each one, so every new value is handled the same way as a slider change
                    // event. The intensity slider and the HCP checkbox are not touched.
                    if (this.sliderContrast.Enabled) {
                        this.sliderContrast.IntValue = window.AdjustParamCaptReset.srContrastMonochrome.slNum;
                        this.HandleSliderValueChanged(this.sliderContrast, null);
                    }
                    if (this.sliderShadow.Enabled) {
                        this.sliderShadow.IntValue = window.AdjustParamCaptReset.srShadowMonochrome.slNum;
                        this.HandleSliderValueChanged(this.sliderShadow, null);
                    }
                    if (this.sliderHighlight.Enabled) {
                        this.sliderHighlight.IntValue = window.AdjustParamCaptReset.srHighlightMonochrome.slNum;
                        this.HandleSliderValueChanged(this.sliderHighlight, null);
                    }
                    if (this.sliderSharpness.Enabled) {
                        this.sliderSharpness.IntValue = window.AdjustParamCaptReset.srSharpnessMonochrome.slNum;
                        this.HandleSliderValueChanged(this.sliderSharpness, null);
                    }
                    if (this.sliderExposure.Enabled) {
                        this.sliderExposure.IntValue = window.AdjustParamCaptReset.srExposureMonochrome.slNum;
                        this.HandleSliderValueChanged(this.sliderExposure, null);
                    }

                    if (this.sliderX3F.Enabled) {
                        this.sliderX3F.IntValue = window.AdjustParamCaptReset.srX3FillLightMonochrome.slNum;
                        this.HandleSliderValueChanged(this.sliderX3F, null);
                    }
                    break;
                case EPaletteReset.E_PALETTE_RESET_0_RESET:
                    if (this.sliderContrast.Enabled) {
                        // Zero reset sets each enabled slider to 0, so an exposure of 15 becomes
                        // 0, and then reports the change the same way the camera branch does.
                        this.sliderContrast.IntValue = 0;
                        this.HandleSliderValueChanged(this.sliderContrast, null);
                    }
                    if (this.sliderShadow.Enabled) {
                        this.sliderShadow.IntValue = 0;
                        this.HandleSliderValueChanged(this.sliderShadow, null);
                    }
                    if (this.sliderHighlight.Enabled) {
                        this.sliderHighlight.IntValue = 0;
                        this.HandleSliderValueChanged(this.sliderHighlight, null);
                    }
                    if (this.sliderSharpness.Enabled) {
                        this.sliderSharpness.IntValue = 0;
                        this.HandleSliderValueChanged(this.sliderSharpness, null);
                    }
                    if (this.sliderExposure.Enabled) {
                        this.sliderExposure.IntValue = 0;
                        this.HandleSliderValueChanged(this.sliderExposure, null);
                    }

                    if (this.sliderX3F.Enabled) {
                        this.sliderX3F.IntValue = 0;
                        this.HandleSliderValueChanged(this.sliderX3F, null);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
