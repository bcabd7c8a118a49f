/*
 * Maps a black-and-white custom adjustment entry onto an image's adjustment parameters, and reads
 * default contrast, sharpness and saturation values from image tags. ChangeAdjustParamBw first
 * snapshots the parameters. It then resets every monochrome field to the value held by a freshly
 * constructed parameter set. When both an entry and a capability description are given, it writes
 * each entry value into its field only if that field is reported present, converting or bounding
 * the value with the capability's steps and limits, and finally passes the snapshot and the
 * updated parameters to UpdateFiledPresentsMono. The two private readers fill caller-owned ref
 * floats from string-valued or numerator/denominator tags, and leave a value untouched when its
 * tag cannot be read.
 */
namespace LanveNor.Ui.Common
{
    using System;
    using LanveNor.Common;
    using LanveNor.Main.MainProcess;
    using LanveNor.Manager.FileIOManager;
    using LanveNor.Manager.ImageProcessingManager;

    /// <summary>
    /// ビジネスロジッククラス
    /// </summary>
    public partial class BusinessLogic
    {
        /// <summary>
        /// Mutates the adjustParam object the caller passed in. The steps must run in this order:
        /// clone, reset, apply the entry, update presence. A field that is not present ends at its
        /// default, not at its earlier value. When entry or capability is null, every field ends at
        /// its default.
        /// </summary>
        public static void ChangeAdjustParamBw(
      ClassAdjustmentParameters adjustParam,
      CustomAdjustBWEntry entry,
      ClassDllCapabilityData capability)
        {
            // A new instance supplies the default for each field reset below; its fields are only
            // read, never written.
            ClassAdjustmentParameters defaultParam = new ClassAdjustmentParameters();
            // The clone is taken before the reset so it still holds the values the caller passed
            // in. It is the first argument of the closing UpdateFiledPresentsMono call, so moving
            // this line below the reset would hand that call defaults instead.
            ClassAdjustmentParameters previousParam = adjustParam.clone();
            // Rational fields are reset by copying numerator and denominator separately, so each
            // ends with exactly the default pair. The reset also covers eAspectRatio, which the
            // entry overrides only when the capability supports trimming.
            adjustParam.srExposureMonochrome.slNum = defaultParam.srExposureMonochrome.slNum;
            adjustParam.srExposureMonochrome.slDen = defaultParam.srExposureMonochrome.slDen;
            adjustParam.srContrastMonochrome.slNum = defaultParam.srContrastMonochrome.slNum;
            adjustParam.srContrastMonochrome.slDen = defaultParam.srContrastMonochrome.slDen;
            adjustParam.srShadowMonochrome.slNum = defaultParam.srShadowMonochrome.slNum;
            adjustParam.srShadowMonochrome.slDen = defaultParam.srShadowMonochrome.slDen;
            adjustParam.srHighlightMonochrome.slNum = defaultParam.srHighlightMonochrome.slNum;
            adjustParam.srHighlightMonochrome.slDen = defaultParam.srHighlightMonochrome.slDen;
            adjustParam.srSharpnessMonochrome.slNum = defaultParam.srSharpnessMonochrome.slNum;
            adjustParam.srSharpnessMonochrome.slDen = defaultParam.srSharpnessMonochrome.slDen;
            adjustParam.srX3FillLightMonochrome.slNum = defaultParam.srX3FillLightMonochrome.slNum;
            adjustParam.srX3FillLightMonochrome.slDen = defaultParam.srX3FillLightMonochrome.slDen;
            adjustParam.usColorMixingRed = defaultParam.usColorMixingRed;
            adjustParam.usColorMixingGreen = defaultParam.usColorMixingGreen;
            adjustParam.usColorMixingBlue = defaultParam.usColorMixingBlue;
            adjustParam.bFilmGrainSwitch = defaultParam.bFilmGrainSwitch;
            adjustParam.srFilmGrainSize.slNum = defaultParam.srFilmGrainSize.slNum;
            adjustParam.srFilmGrainSize.slDen = defaultParam.srFilmGrainSize.slDen;
            adjustParam.srFilmGrainRoughness.slNum = defaultParam.srFilmGrainRoughness.slNum;
            adjustParam.srFilmGrainRoughness.slDen = defaultParam.srFilmGrainRoughness.slDen;
            adjustParam.srLumaNoiseMonochrome.slNum = defaultParam.srLumaNoiseMonochrome.slNum;
            adjustParam.srLumaNoiseMonochrome.slDen = defaultParam.srLumaNoiseMonochrome.slDen;
            adjustParam.srBandingNoiseMonochrome.slNum = defaultParam.srBandingNoiseMonochrome.slNum;
            adjustParam.srBandingNoiseMonochrome.slDen = defaultParam.srBandingNoiseMonochrome.slDen;
            adjustParam.srResidualMonochrome.slNum = defaultParam.srResidualMonochrome.slNum;
            adjustParam.srResidualMonochrome.slDen = defaultParam.srResidualMonochrome.slDen;
            adjustParam.bVignettingEffectSwitch = defaultParam.bVignettingEffectSwitch;
            adjustParam.srVignettingEffectMidpoint.slNum = defaultParam.srVignettingEffectMidpoint.slNum;
            adjustParam.srVignettingEffectMidpoint.slDen = defaultParam.srVignettingEffectMidpoint.slDen;
            adjustParam.srVignettingEffectAmount.slNum = defaultParam.srVignettingEffectAmount.slNum;
            adjustParam.srVignettingEffectAmount.slDen = defaultParam.srVignettingEffectAmount.slDen;
            adjustParam.usMonochromeToneRed = defaultParam.usMonochromeToneRed;
            adjustParam.usMonochromeToneGreen = defaultParam.usMonochromeToneGreen;
            adjustParam.usMonochromeToneBlue = defaultParam.usMonochromeToneBlue;
            adjustParam.srMonochromeToneEffectSlider.slNum = defaultParam.srMonochromeToneEffectSlider.slNum;
            adjustParam.srMonochromeToneEffectSlider.slDen = defaultParam.srMonochromeToneEffectSlider.slDen;
            adjustParam.eMonochromeTonePreset = defaultParam.eMonochromeTonePreset;
            adjustParam.eAspectRatio = defaultParam.eAspectRatio;
            adjustParam.bMonochromeHPCorrectionSwitch = defaultParam.bMonochromeHPCorrectionSwitch;
            adjustParam.srToneCurveEditorShadowMonochrome.slNum = defaultParam.srToneCurveEditorShadowMonochrome.slNum;
            adjustParam.srToneCurveEditorShadowMonochrome.slDen = defaultParam.srToneCurveEditorShadowMonochrome.slDen;
            adjustParam.srToneCurveEditorDarkMonochrome.slNum = defaultParam.srToneCurveEditorDarkMonochrome.slNum;
            adjustParam.srToneCurveEditorDarkMonochrome.slDen = defaultParam.srToneCurveEditorDarkMonochrome.slDen;
            adjustParam.srToneCurveEditorLightMonochrome.slNum = defaultParam.srToneCurveEditorLightMonochrome.slNum;
            adjustParam.srToneCurveEditorLightMonochrome.slDen = defaultParam.srToneCurveEditorLightMonochrome.slDen;
            adjustParam.srToneCurveEditorHighlightMonochrome.slNum = defaultParam.srToneCurveEditorHighlightMonochrome.slNum;
            adjustParam.srToneCurveEditorHighlightMonochrome.slDen = defaultParam.srToneCurveEditorHighlightMonochrome.slDen;
            adjustParam.usToneCurveEditorRangeSlider1stMonochrome = defaultParam.usToneCurveEditorRangeSlider1stMonochrome;
            adjustParam.usToneCurveEditorRangeSlider2ndMonochrome = defaultParam.usToneCurveEditorRangeSlider2ndMonochrome;
            adjustParam.usToneCurveEditorRangeSlider3rdMonochrome = defaultParam.usToneCurveEditorRangeSlider3rdMonochrome;
            adjustParam.usToneCurveEditorRangeSlider4thMonochrome = defaultParam.usToneCurveEditorRangeSlider4thMonochrome;
            adjustParam.usToneCurveEditorRangeSlider5thMonochrome = defaultParam.usToneCurveEditorRangeSlider5thMonochrome;
            adjustParam.eToneurveEditorStringMonochrome = defaultParam.eToneurveEditorStringMonochrome;
            adjustParam.bShadingCorrectionSwitchMonochrome = defaultParam.bShadingCorrectionSwitchMonochrome;
            adjustParam.srShadingCorrectionRedMonochrome.slNum = defaultParam.srShadingCorrectionRedMonochrome.slNum;
            adjustParam.srShadingCorrectionRedMonochrome.slDen = defaultParam.srShadingCorrectionRedMonochrome.slDen;
            adjustParam.srShadingCorrectionBlueMonochrome.slNum = defaultParam.srShadingCorrectionBlueMonochrome.slNum;
            adjustParam.srShadingCorrectionBlueMonochrome.slDen = defaultParam.srShadingCorrectionBlueMonochrome.slDen;
            adjustParam.bVignettingProfileSwitchMonochrome = defaultParam.bVignettingProfileSwitchMonochrome;
            adjustParam.srVignettingManualRadiusMonochrome.slNum = defaultParam.srVignettingManualRadiusMonochrome.slNum;
            adjustParam.srVignettingManualRadiusMonochrome.slDen = defaultParam.srVignettingManualRadiusMonochrome.slDen;
            adjustParam.srVignettingManualAmountMonochrome.slNum = defaultParam.srVignettingManualAmountMonochrome.slNum;
            adjustParam.srVignettingManualAmountMonochrome.slDen = defaultParam.srVignettingManualAmountMonochrome.slDen;
            adjustParam.bDistortionProfileSwitchMonochrome = defaultParam.bDistortionProfileSwitchMonochrome;
            adjustParam.srDistortionProfileControlMonochrome.slNum = defaultParam.srDistortionProfileControlMonochrome.slNum;
            adjustParam.srDistortionProfileControlMonochrome.slDen = defaultParam.srDistortionProfileControlMonochrome.slDen;
            adjustParam.bDiffractionSwitchMonochrome = defaultParam.bDiffractionSwitchMonochrome;
            // With either argument null the reset above is the whole result, apart from the
            // closing presence update.
            if (entry != null && capability != null)
            {
                // Each field is taken from the entry only when IsFieldPresentsOrg reports it
                // present on adjustParam; otherwise it keeps the default just set. Float entry
                // values become rationals through FLOATtoSRATIONAL with the matching capability
                // step.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srExposureMonochrome))
                    adjustParam.srExposureMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Exposure, capability.srExposureMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srContrastMonochrome))
                    adjustParam.srContrastMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Contrast, capability.srContrastMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srShadowMonochrome))
                    adjustParam.srShadowMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Blackness, capability.srShadowMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srHighlightMonochrome))
                    adjustParam.srHighlightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Highlight, capability.srHighlightMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srSharpnessMonochrome))
                    adjustParam.srSharpnessMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Sharpness, capability.srSharpnessMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srX3FillLightMonochrome))
                {
                    adjustParam.srX3FillLightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.FillLight, capability.srX3FillLightMonochromeStep);
                    // Fill light is then bounded to the capability range by numerator alone, first
                    // against the maximum and then against the minimum. The comparison is
                    // meaningful when the converted value and both limits share a denominator.
                    // Example: a numerator of 250 with a maximum of 200 and a minimum of -200
                    // becomes 200, and -300 becomes -200.
                    adjustParam.srX3FillLightMonochrome.slNum = adjustParam.srX3FillLightMonochrome.slNum > capability.srX3FillLightMonochromeMax.slNum ? capability.srX3FillLightMonochromeMax.slNum : adjustParam.srX3FillLightMonochrome.slNum;
                    adjustParam.srX3FillLightMonochrome.slNum = adjustParam.srX3FillLightMonochrome.slNum < capability.srX3FillLightMonochromeMin.slNum ? capability.srX3FillLightMonochromeMin.slNum : adjustParam.srX3FillLightMonochrome.slNum;
                }
                // The three mixing channels are written together or not at all: if any one of them
                // is not present, all three keep their defaults.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usColorMixingRed) && SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usColorMixingGreen) && SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usColorMixingBlue))
                {
                    // Each channel is the entry's float form (mix / 32768) turned back the way 005
                    // does it, kept within the channel maximum. The cast truncates toward zero.
                    adjustParam.usColorMixingRed = (ushort)Math.Min((double)entry.ColorAdjustR * 32768.0, (double)capability.usColorMixingRedMax);
                    adjustParam.usColorMixingGreen = (ushort)Math.Min((double)entry.ColorAdjustG * 32768.0, (double)capability.usColorMixingGreenMax);
                    adjustParam.usColorMixingBlue = (ushort)Math.Min((double)entry.ColorAdjustB * 32768.0, (double)capability.usColorMixingBlueMax);
                }
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bFilmGrainSwitch))
                    adjustParam.bFilmGrainSwitch = entry.State;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srFilmGrainSize))
                    adjustParam.srFilmGrainSize = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Size, capability.srFilmGrainSizeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srFilmGrainRoughness))
                    adjustParam.srFilmGrainRoughness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Roughness, capability.srFilmGrainRoughnessStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srLumaNoiseMonochrome))
                    adjustParam.srLumaNoiseMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.LumaNoiseBW, capability.srLumaNoiseMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srBandingNoiseMonochrome))
                    adjustParam.srBandingNoiseMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.BandingNoiseBW, capability.srBandingNoiseMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srResidualMonochrome))
                    adjustParam.srResidualMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ResidualNoiseBW, capability.srResidualMonochromeStep);
                // The switch is on only when the entry value equals 1; 0, 2 or any other value
                // turns it off. The shading, vignetting profile, distortion profile and
                // diffraction switches below follow the same rule.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bVignettingEffectSwitch))
                    adjustParam.bVignettingEffectSwitch = entry.VignettingSwitch == (short)1;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srVignettingEffectMidpoint))
                    adjustParam.srVignettingEffectMidpoint = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.VignettingMidPoint, capability.srVignettingEffectMidpointStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srVignettingEffectAmount))
                    adjustParam.srVignettingEffectAmount = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.VignettingAmount, capability.srVignettingEffectAmountStep);
                // Tone colour is written only when all three channels are present. Each channel is
                // the entry fraction times the channel maximum, truncated by the cast with no
                // clamp; for example, 0.5 with a maximum of 255 gives 127.5 and stores 127. The
                // preset block below can replace these values.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usMonochromeToneRed) && SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usMonochromeToneGreen) && SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usMonochromeToneBlue))
                {
                    adjustParam.usMonochromeToneRed = (ushort)((double)entry.ToneR * (double)capability.usMonochromeToneRedMax);
                    adjustParam.usMonochromeToneGreen = (ushort)((double)entry.ToneG * (double)capability.usMonochromeToneGreenMax);
                    adjustParam.usMonochromeToneBlue = (ushort)((double)entry.ToneB * (double)capability.usMonochromeToneBlueMax);
                }
                // After conversion, the slider numerator is forced to 0 whenever the capability
                // step's numerator is zero or negative. A slider without a positive step therefore
                // always stores a zero numerator, while the denominator is left as converted.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srMonochromeToneEffectSlider))
                {
                    adjustParam.srMonochromeToneEffectSlider = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ToneEffectSlider, capability.srMonochromeToneEffectSliderStep);
                    adjustParam.srMonochromeToneEffectSlider.slNum = capability.srMonochromeToneEffectSliderStep.slNum > 0 ? adjustParam.srMonochromeToneEffectSlider.slNum : 0;
                }
                // This block must stay after the tone colour block: a matched preset overwrites
                // the RGB values written there.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eMonochromeTonePreset))
                {
                    ClassAdjustmentParameters adjustmentParameters = adjustParam;
                    int tonePreset;
                    // A NONE preset from the entry is replaced by BLACKWHITE, so this field never
                    // ends as NONE when it is present; any other preset is kept as given.
                    if ((int)(ushort)entry.TonePreset != (int)(ushort)enMonochromeTorningPreset.eMONOCHROME_TONE_PRESET_NONE)
                        tonePreset = (int)(ushort)entry.TonePreset;
                    else
                        tonePreset = (int)(ushort)enMonochromeTorningPreset.eMONOCHROME_TONE_PRESET_BLACKWHITE;
                    adjustmentParameters.eMonochromeTonePreset = (enMonochromeTorningPreset)tonePreset;
                    // When the slider step numerator is below 1 and the preset is not the value
                    // 11, the tone RGB comes from the preset table instead of the entry. With a
                    // step numerator of 1 or more, or with preset 11, the entry-derived RGB stays.
                    if (capability.srMonochromeToneEffectSliderStep.slNum < 1 && adjustParam.eMonochromeTonePreset != (enMonochromeTorningPreset)11)
                    {
                        Const.MonoTornCalcData monoTornCalcData = Const.MONOTONE_CALC_DATAS.Find((Predicate<Const.MonoTornCalcData>)(data => data.preset.Equals((object)adjustParam.eMonochromeTonePreset)));
                        // A preset with no row in MONOTONE_CALC_DATAS leaves the RGB derived from
                        // the entry in place.
                        if (monoTornCalcData != null)
                        {
                            adjustParam.usMonochromeToneRed = monoTornCalcData.R;
                            adjustParam.usMonochromeToneGreen = monoTornCalcData.G;
                            adjustParam.usMonochromeToneBlue = monoTornCalcData.B;
                        }
                    }
                }
                // Aspect ratio is gated by the capability's trimming mode rather than by field
                // presence; with a mode of 0 it stays at the default from the reset.
                if (0 < (int)capability.usTrimmingMode)
                    adjustParam.eAspectRatio = (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch))
                {
                    // Any nonzero HP correction value, positive or negative, turns the switch on;
                    // only exactly 0 turns it off.
                    if (0.0 != (double)entry.HP_CorrectionBW)
                        adjustParam.bMonochromeHPCorrectionSwitch = true;
                    else
                        adjustParam.bMonochromeHPCorrectionSwitch = false;
                }
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srToneCurveEditorShadowMonochrome))
                    adjustParam.srToneCurveEditorShadowMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoShadowCurve, capability.srToneCurveEditorShadowMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srToneCurveEditorDarkMonochrome))
                    adjustParam.srToneCurveEditorDarkMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoDarkCurve, capability.srToneCurveEditorDarkMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srToneCurveEditorLightMonochrome))
                    adjustParam.srToneCurveEditorLightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoLightCurve, capability.srToneCurveEditorLightMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srToneCurveEditorHighlightMonochrome))
                    adjustParam.srToneCurveEditorHighlightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoHighlightCurve, capability.srToneCurveEditorHighlightMonochromeStep);
                // The five range slider values are cast straight to ushort, with no bounding
                // against capability limits.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1stMonochrome))
                    adjustParam.usToneCurveEditorRangeSlider1stMonochrome = (ushort)entry.MonoRange1;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2ndMonochrome))
                    adjustParam.usToneCurveEditorRangeSlider2ndMonochrome = (ushort)entry.MonoRange2;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rdMonochrome))
                    adjustParam.usToneCurveEditorRangeSlider3rdMonochrome = (ushort)entry.MonoRange3;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4thMonochrome))
                    adjustParam.usToneCurveEditorRangeSlider4thMonochrome = (ushort)entry.MonoRange4;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5thMonochrome))
                    adjustParam.usToneCurveEditorRangeSlider5thMonochrome = (ushort)entry.MonoRange5;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eToneurveEditorStringMonochrome))
                {
                    ClassAdjustmentParameters adjustmentParameters = adjustParam;
                    // The entry preset is used unless it is 0 while the capability value is
                    // positive; in that one case the curve preset becomes 1. Example: entry 0 with
                    // capability 2 gives 1, entry 0 with capability 0 keeps 0, and entry 3 gives 3
                    // either way.
                    int curvePreset = entry.MonoTornCurvPreset != (ushort)0 || 0 >= capability.usToneurveEditorStringMonochrome ? (int)(ushort)entry.MonoTornCurvPreset : 1;
                    adjustmentParameters.eToneurveEditorStringMonochrome = (enTornCurveEditorPreset)curvePreset;
                }
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bShadingCorrectionSwitchMonochrome))
                    adjustParam.bShadingCorrectionSwitchMonochrome = entry.MonoShadingCorrectSW == (short)1;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srShadingCorrectionRedMonochrome))
                    adjustParam.srShadingCorrectionRedMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoShadingCorrectRed, capability.srShadingCorrectionRedMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srShadingCorrectionBlueMonochrome))
                    adjustParam.srShadingCorrectionBlueMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoShadingCorrectBlue, capability.srShadingCorrectionBlueMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bVignettingProfileSwitchMonochrome))
                    adjustParam.bVignettingProfileSwitchMonochrome = entry.MonoVignettingProfileSW == (short)1;
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srVignettingManualRadiusMonochrome))
                    adjustParam.srVignettingManualRadiusMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoVignettingRadius, capability.srVignettingManualRadiusMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srVignettingManualAmountMonochrome))
                    adjustParam.srVignettingManualAmountMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoVignettingAmount, capability.srVignettingManualAmountMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bDistortionProfileSwitchMonochrome))
                {
                    // The entry decides the distortion switch when bDistortionAllowedOFF is set,
                    // or when the masked process version matches neither of the two listed values.
                    // When off is not allowed and the version matches one of them, the switch is
                    // forced on whatever the entry says.
                    if (adjustParam.bDistortionAllowedOFF || (long)LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion, 18446462598732840960UL) != 1688849860263936L && (long)LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion, 18446462598732840960UL) != 1970324836974592L)
                        adjustParam.bDistortionProfileSwitchMonochrome = entry.MonoDistortionProfileSW == (short)1;
                    else
                        adjustParam.bDistortionProfileSwitchMonochrome = true;
                }
                // Uses the same condition as the switch above. When the switch is forced on, the
                // control keeps its reset default instead of taking the entry value.
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srDistortionProfileControlMonochrome) && (adjustParam.bDistortionAllowedOFF || (long)LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion, 18446462598732840960UL) != 1688849860263936L && (long)LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion, 18446462598732840960UL) != 1970324836974592L))
                    adjustParam.srDistortionProfileControlMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.MonoDistortionProfileControl, capability.srDistortionProfileControlMonochromeStep);
                if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bDiffractionSwitchMonochrome))
                    adjustParam.bDiffractionSwitchMonochrome = entry.MonoDiffractionSW == (short)1;
            }
            // Receives the clone taken before the reset, plus the updated parameters by ref; the
            // boolean passed with the clone is false and the one passed with adjustParam is true.
            UpdateFiledPresentsMono(previousParam, false, ref adjustParam, true);
            previousParam = (ClassAdjustmentParameters)null;
        }

        /// <summary>
        /// Customデフォルト調整項目
        /// </summary>
        private static void setCustomDefaultProperty(
          ImageFileInfo imageFileInfo,
          ref float contDesc,
          ref float sharpDesc,
          ref float satuDesc)
        {
            // Reads contrast, sharpness and saturation from string tags and parses each into the
            // matching ref float. A tag that cannot be read leaves the caller's value unchanged;
            // for a tag that reads OK, the value written by floatParse replaces it. One tagValue
            // variable is reused by all three reads, each passing it by ref.
            string tagValue = null;
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.eTagID_PPProcessTagProperty_Contrast, ref tagValue) == EmReturn.OK)
            {
                contDesc = 0.0f;
                LanveNorUtility.floatParse(tagValue, out contDesc);
            }
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.eTagID_PPProcessTagProperty_Sharpness, ref tagValue) == EmReturn.OK)
            {
                sharpDesc = 0.0f;
                LanveNorUtility.floatParse(tagValue, out sharpDesc);
            }
            // The early return on a failed saturation read ends the method just as skipping the
            // block would, because contrast and sharpness have already been handled.
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.eTagID_PPProcessTagProperty_Saturation, ref tagValue) != EmReturn.OK)
                return;
            satuDesc = 0.0f;
            LanveNorUtility.floatParse(tagValue, out satuDesc);
        }

        /// <summary>
        /// Customデフォルト調整項目
        /// </summary>
        private static void setCustomDefaultExif(
          ImageFileInfo imageFileInfo,
          ref float contDesc,
          ref float sharpDesc,
          ref float satuDesc)
        {
            // Reads the same three values from rational tags: pVal receives a numerator and a
            // denominator, and their quotient becomes the float. Example: a pair of 3 and 2 gives
            // 1.5. The one two-element array is reused by all three reads, and a value whose tag
            // cannot be read is left as the caller passed it.
            int[] pVal = new int[2];
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.eTagID_UCProcessTagProperty_Contrast, ref pVal) == EmReturn.OK)
                contDesc = (float)pVal[0] / (float)pVal[1];
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.eTagID_UCProcessTagProperty_Sharpness, ref pVal) == EmReturn.OK)
                sharpDesc = (float)pVal[0] / (float)pVal[1];
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.eTagID_UCProcessTagProperty_Saturation, ref pVal) != EmReturn.OK)
                return;
            satuDesc = (float)pVal[0] / (float)pVal[1];
        }
    }
}
