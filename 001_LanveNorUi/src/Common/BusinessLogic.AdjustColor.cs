/*
 * Builds the color-development adjustment parameters for one image from a saved custom color
 * preset and the target camera's capability data, rewriting adjustParam in place.
 * ChangeAdjustParamColor first keeps a clone of the incoming parameters, then copies a long list
 * of fields from a freshly constructed ClassAdjustmentParameters, so any field the preset does not
 * go on to set holds that constructor default. When both entry and capability are supplied, fields
 * are filled from the preset one by one, each only if SetAdjustmentParameters.IsFieldPresentsOrg
 * reports it present. Float values become rationals at the camera's step size, and enumerated
 * choices are taken only if the camera's capability bitmask allows them. Bodies whose masked
 * process version is sd1m or sdq get some corrections forced on or left unset, and the clone and
 * the rewritten parameters are last handed to UpdateFiledPresentsColor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using System.Windows;
using System.Linq.Expressions;

namespace LanveNor.Ui.Common
{
  public partial class BusinessLogic
  {
    // 現像色調補正用の現像範囲＆調整パラメーターを作成する
    // [引数]
    //   adjustParam       タグ情報
    //   entry             現像色調調整用カスタム情報
    //   capability        対象カメラのケーパビリティ情報
    public static void ChangeAdjustParamColor(ClassAdjustmentParameters adjustParam, CustomAdjustColorEntry entry, ClassDllCapabilityData capability)
    {
      // A fresh instance used only as a source of default values; every field copied from it below
      // falls back to whatever its constructor sets.
      ClassAdjustmentParameters adjOrg = new ClassAdjustmentParameters();
      // Snapshot of the parameters as the caller passed them, taken before the reset below changes
      // anything; it is consumed by UpdateFiledPresentsColor at the end.
      ClassAdjustmentParameters adjParamBefore = adjustParam.clone();

      // リストの初期化
      // スコープの外でnewすると初期化が漏れるのでスコープの中で初期化しておく
      // 詳しくはUpdateFiledPresentsOrgColor参照
      adjustParam.srContrastColor.slNum = adjOrg.srContrastColor.slNum;
      adjustParam.srContrastColor.slDen = adjOrg.srContrastColor.slDen;
      adjustParam.srExposureColor.slNum = adjOrg.srExposureColor.slNum;
      adjustParam.srExposureColor.slDen = adjOrg.srExposureColor.slDen;
      adjustParam.srHighlightColor.slNum = adjOrg.srHighlightColor.slNum;
      adjustParam.srHighlightColor.slDen = adjOrg.srHighlightColor.slDen;
      adjustParam.srSaturationColor.slNum = adjOrg.srSaturationColor.slNum;
      adjustParam.srSaturationColor.slDen = adjOrg.srSaturationColor.slDen;
      adjustParam.srSharpnessColor.slNum = adjOrg.srSharpnessColor.slNum;
      adjustParam.srSharpnessColor.slDen = adjOrg.srSharpnessColor.slDen;
      adjustParam.srX3FillLightColor.slNum = adjOrg.srX3FillLightColor.slNum;
      adjustParam.srX3FillLightColor.slDen = adjOrg.srX3FillLightColor.slDen;
      // The three color-adjust gains are reset one by one, like the rationals, because the preset
      // block later sets them only as a group.
      adjustParam.usColorAdjustRed = adjOrg.usColorAdjustRed;
      adjustParam.usColorAdjustGreen = adjOrg.usColorAdjustGreen;
      adjustParam.usColorAdjustBlue = adjOrg.usColorAdjustBlue;
      adjustParam.srHighlightCorrection.slNum = adjOrg.srHighlightCorrection.slNum;
      adjustParam.srHighlightCorrection.slDen = adjOrg.srHighlightCorrection.slDen;
      // Enumerated fields are reset here as well, so that a preset value rejected by a capability
      // bitmask check further down leaves the constructor default, not the value the caller passed
      // in.
      adjustParam.eWhiteBalancePreset = adjOrg.eWhiteBalancePreset;
      adjustParam.srWhiteBalanceTemperature.slNum = adjOrg.srWhiteBalanceTemperature.slNum;
      adjustParam.srWhiteBalanceTemperature.slDen = adjOrg.srWhiteBalanceTemperature.slDen;
      adjustParam.eColorMode = adjOrg.eColorMode;
      adjustParam.srColorModeEffectSlider.slNum = adjOrg.srColorModeEffectSlider.slNum;
      adjustParam.srColorModeEffectSlider.slDen = adjOrg.srColorModeEffectSlider.slDen;
      adjustParam.eDuoTonePreset = adjOrg.eDuoTonePreset;
      adjustParam.srChromaNoiseColor.slNum = adjOrg.srChromaNoiseColor.slNum;
      adjustParam.srChromaNoiseColor.slDen = adjOrg.srChromaNoiseColor.slDen;
      adjustParam.srLumaNoiseColor.slNum = adjOrg.srLumaNoiseColor.slNum;
      adjustParam.srLumaNoiseColor.slDen = adjOrg.srLumaNoiseColor.slDen;
      adjustParam.srBandingNoiseColor.slNum = adjOrg.srBandingNoiseColor.slNum;
      adjustParam.srBandingNoiseColor.slDen = adjOrg.srBandingNoiseColor.slDen;
      adjustParam.srResidualColor.slNum = adjOrg.srResidualColor.slNum;
      adjustParam.srResidualColor.slDen = adjOrg.srResidualColor.slDen;
      adjustParam.eColorAberrationSwitch = adjOrg.eColorAberrationSwitch;
      adjustParam.srColorAberrationProfile.slNum = adjOrg.srColorAberrationProfile.slNum;
      adjustParam.srColorAberrationProfile.slDen = adjOrg.srColorAberrationProfile.slDen;
      adjustParam.srColorAberrationRed.slNum = adjOrg.srColorAberrationRed.slNum;
      adjustParam.srColorAberrationRed.slDen = adjOrg.srColorAberrationRed.slDen;
      adjustParam.srColorAberrationBlue.slNum = adjOrg.srColorAberrationBlue.slNum;
      adjustParam.srColorAberrationBlue.slDen = adjOrg.srColorAberrationBlue.slDen;
      adjustParam.srColorAberrationControl.slNum = adjOrg.srColorAberrationControl.slNum;
      adjustParam.srColorAberrationControl.slDen = adjOrg.srColorAberrationControl.slDen;
      adjustParam.eDefringeSwitch = adjOrg.eDefringeSwitch;
      adjustParam.ssDefringeGreenHue = adjOrg.ssDefringeGreenHue;
      adjustParam.srDefringeGreenRange.slNum = adjOrg.srDefringeGreenRange.slNum;
      adjustParam.srDefringeGreenRange.slDen = adjOrg.srDefringeGreenRange.slDen;
      adjustParam.srDefringeGreenFuzziness.slNum = adjOrg.srDefringeGreenFuzziness.slNum;
      adjustParam.srDefringeGreenFuzziness.slDen = adjOrg.srDefringeGreenFuzziness.slDen;
      adjustParam.ssDefringeMagentaHue = adjOrg.ssDefringeMagentaHue;
      adjustParam.srDefringeMagentaRange.slNum = adjOrg.srDefringeMagentaRange.slNum;
      adjustParam.srDefringeMagentaRange.slDen = adjOrg.srDefringeMagentaRange.slDen;
      adjustParam.srDefringeMagentaFuzziness.slNum = adjOrg.srDefringeMagentaFuzziness.slNum;
      adjustParam.srDefringeMagentaFuzziness.slDen = adjOrg.srDefringeMagentaFuzziness.slDen;
      adjustParam.eAspectRatio = adjOrg.eAspectRatio;
      adjustParam.bColorHPCorrectionSwitch = adjOrg.bColorHPCorrectionSwitch;
      adjustParam.usGCRemovalColor = adjOrg.usGCRemovalColor;
      adjustParam.srShadowCurve.slNum = adjOrg.srShadowCurve.slNum;
      adjustParam.srShadowCurve.slDen = adjOrg.srShadowCurve.slDen;
      adjustParam.srDarkCurve.slNum = adjOrg.srDarkCurve.slNum;
      adjustParam.srDarkCurve.slDen = adjOrg.srDarkCurve.slDen;
      adjustParam.srLightCurve.slNum = adjOrg.srLightCurve.slNum;
      adjustParam.srLightCurve.slDen = adjOrg.srLightCurve.slDen;
      adjustParam.srHighlightCurve.slNum = adjOrg.srHighlightCurve.slNum;
      adjustParam.srHighlightCurve.slDen = adjOrg.srHighlightCurve.slDen;
      adjustParam.usToneCurveEditorRangeSlider1st = adjOrg.usToneCurveEditorRangeSlider1st;
      adjustParam.usToneCurveEditorRangeSlider2nd = adjOrg.usToneCurveEditorRangeSlider2nd;
      adjustParam.usToneCurveEditorRangeSlider3rd = adjOrg.usToneCurveEditorRangeSlider3rd;
      adjustParam.usToneCurveEditorRangeSlider4th = adjOrg.usToneCurveEditorRangeSlider4th;
      adjustParam.usToneCurveEditorRangeSlider5th = adjOrg.usToneCurveEditorRangeSlider5th;
      adjustParam.eToneCurveEditorStringColor = adjOrg.eToneCurveEditorStringColor;
      adjustParam.bShadingCorrectionSwitchColor = adjOrg.bShadingCorrectionSwitchColor;
      adjustParam.srShadingCorrectionRedColor.slNum = adjOrg.srShadingCorrectionRedColor.slNum;
      adjustParam.srShadingCorrectionRedColor.slDen = adjOrg.srShadingCorrectionRedColor.slDen;
      adjustParam.srShadingCorrectionBlueColor.slNum = adjOrg.srShadingCorrectionBlueColor.slNum;
      adjustParam.srShadingCorrectionBlueColor.slDen = adjOrg.srShadingCorrectionBlueColor.slDen;
      adjustParam.bVignettingProfileSwitchColor = adjOrg.bVignettingProfileSwitchColor;
      adjustParam.srVignettingManualRadiusColor.slNum = adjOrg.srVignettingManualRadiusColor.slNum;
      adjustParam.srVignettingManualRadiusColor.slDen = adjOrg.srVignettingManualRadiusColor.slDen;
      adjustParam.srVignettingManualAmountColor.slNum = adjOrg.srVignettingManualAmountColor.slNum;
      adjustParam.srVignettingManualAmountColor.slDen = adjOrg.srVignettingManualAmountColor.slDen;
      adjustParam.bDistortionProfileSwitchColor = adjOrg.bDistortionProfileSwitchColor;
      adjustParam.srDistortionProfileControlColor.slNum = adjOrg.srDistortionProfileControlColor.slNum;
      adjustParam.srDistortionProfileControlColor.slDen = adjOrg.srDistortionProfileControlColor.slDen;
      adjustParam.bDiffractionSwitchColor = adjOrg.bDiffractionSwitchColor;

      // If either argument is null the whole preset block is skipped: adjustParam keeps only the
      // reset defaults, and UpdateFiledPresentsColor still runs afterwards.
      if (entry != null && capability != null)
      {
        // Exposure   
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srExposureColor))
        {
          // FLOATtoSRATIONAL turns the preset's float into a numerator/denominator pair using the
          // camera's step for this field; the same pattern repeats for most rational fields below,
          // and a field whose presence check fails keeps its reset value.
          adjustParam.srExposureColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Exposure, capability.srExposureColorStep);
        }
        // Contrast  
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srContrastColor))
        {
          // Contrast follows the same pattern: converted at the camera's contrast step and not
          // clamped against any camera range.
          adjustParam.srContrastColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Contrast, capability.srContrastColorStep);
        }
        // Blackness
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srShadowColor))
        {
          // Blackness is stored in srShadowColor, using the shadow step from the capability data.
          adjustParam.srShadowColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Blackness, capability.srShadowColorStep);
        }
        // Saturation
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srSaturationColor))
        {
          adjustParam.srSaturationColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Saturation, capability.srSaturationColorStep);
        }
        // Sharpness
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srSharpnessColor))
        {
          adjustParam.srSharpnessColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Sharpness, capability.srSharpnessColorStep);
        }
        // Highlight
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srHighlightColor))
        {
          adjustParam.srHighlightColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.Highlight, capability.srHighlightColorStep);
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srX3FillLightColor))
        {
          // Fill light is the only converted rational here that is then bounded by the camera's
          // minimum and maximum.
          adjustParam.srX3FillLightColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.FillLight, capability.srX3FillLightColorStep);
          // Only the numerator is clamped, against the numerator of the maximum; the denominator
          // from the conversion is kept. For example, a converted numerator of 120 with a maximum
          // numerator of 100 becomes 100.
          adjustParam.srX3FillLightColor.slNum = adjustParam.srX3FillLightColor.slNum > capability.srX3FillLightColorMax.slNum ? capability.srX3FillLightColorMax.slNum : adjustParam.srX3FillLightColor.slNum;
          // Applied after the maximum, so the minimum wins if the two bounds ever cross; a
          // numerator of -50 with a minimum numerator of -20 becomes -20.
          adjustParam.srX3FillLightColor.slNum = adjustParam.srX3FillLightColor.slNum < capability.srX3FillLightColorMin.slNum ? capability.srX3FillLightColorMin.slNum : adjustParam.srX3FillLightColor.slNum;
        }
        // All three gain fields must be present; if any one is missing, none of the three is
        // written and all keep their reset defaults.
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usColorAdjustRed) &&
            SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usColorAdjustGreen) &&
            SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usColorAdjustBlue))
        {
          // The preset holds the float form of StructAdjustmentParametersFloat (gain / 32768, 1.0
          // = unchanged), turned back the way 005 does it and kept within the camera's maximum;
          // the ushort cast truncates.
          adjustParam.usColorAdjustRed = (ushort)Math.Min(entry.ColorAdjustR * 32768f, (float)capability.usColorAdjustRedMax);
          // Green is scaled by the same factor as red, so a preset gain of 1.5 gives 49152 unless
          // the camera's green maximum is lower, in which case that maximum is stored.
          adjustParam.usColorAdjustGreen = (ushort)Math.Min(entry.ColorAdjustG * 32768f, (float)capability.usColorAdjustGreenMax);
          // Blue follows the same rule. Each channel is capped on its own, so one channel hitting
          // its maximum does not change the others.
          adjustParam.usColorAdjustBlue = (ushort)Math.Min(entry.ColorAdjustB * 32768f, (float)capability.usColorAdjustBlueMax);
        }
        // Highlight Correction
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srHighlightCorrection))
        {
          // The preset field spelled HilightCorrection feeds the rational highlight-correction
          // value; the on/off switch for color HP correction is derived separately further down.
          adjustParam.srHighlightCorrection = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.HilightCorrection, capability.srHighlightCorrectionStep);
        }
        // White Balance（White Balanceを有効にするときは色温度を設定した後に行う事！）
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eWhiteBalancePreset))
        {
          // The preset number n is checked against bit n-1 of the camera's supported-preset mask.
          // For example, n = 3 tests 0x0004, and the preset is taken only if that bit is set;
          // otherwise the reset default stays.
          if (entry.WhiteBalance >= (int)EWhiteBalancePreset.E_WB_AUTO && (capability.usWhiteBalancePreset & (0x0001 << (entry.WhiteBalance - 1))) > 0)
          {
            // The int is narrowed through UInt16 before the enum cast, matching how the color mode
            // and duo-tone enums are assigned below.
            adjustParam.eWhiteBalancePreset = (EWhiteBalancePreset)(UInt16)entry.WhiteBalance;
          }
        }
        // White Balance　色温度
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srWhiteBalanceTemperature))
        {
          // The temperature is converted on its own, with no check that the chosen preset uses it.
          adjustParam.srWhiteBalanceTemperature = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorTemp, capability.srWhiteBalanceTemperatureStep);
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eColorMode))
        {
          // ColorMode　カラーモード
          if (entry.ColorMode >= (int)EColorMode.E_COLOR_MODE_MONOCHROME && (capability.usColorMode & (0x01 << (entry.ColorMode - 1))) > 0)
          {
            adjustParam.eColorMode = (EColorMode)(UInt16)entry.ColorMode;
          }
          // 20140219 ProcessVersion が 16bit表示ではなく、16bit編集ならば、OFF と Vibrant も保存する
          if (MainProcess.getInstance().checkColorModeProcessVersion(adjustParam.eProcessVersion))
          {
            // A preset color mode of 0 fails the bitmask test above; when the process version
            // supports it, it is stored as VIVID rather than left at the default.
            if ((UInt16)entry.ColorMode == 0)
            {
              adjustParam.eColorMode = EColorMode.E_COLOR_MODE_VIVID;
            }
          }
          else
          {
            // For process versions that fail checkColorModeProcessVersion this overrides whatever
            // the bitmask branch assigned, so the stored mode is always UNKNOWN there.
            adjustParam.eColorMode = EColorMode.E_COLOR_MODE_UNKNOWN;
          }
        }
        // ColorMode　画質変更度
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srColorModeEffectSlider))
        {
          adjustParam.srColorModeEffectSlider = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorModeEffetSlider, capability.srColorModeEffectSliderStep);
          // If the camera's slider step numerator is zero or negative, the converted numerator is
          // forced to 0 and the denominator from the conversion is kept.
          adjustParam.srColorModeEffectSlider.slNum = (capability.srColorModeEffectSliderStep.slNum > 0) ? adjustParam.srColorModeEffectSlider.slNum : 0;          // 20150120 CQ QA問題対応
        }
        // ColorMode　Duo-Tone Preset
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eDuoTonePreset))
        {
          // Duo-tone presets use the same n-1 bit test against usColorModeDuoTonePreset and are
          // taken only when the value is at least ECDUOTONEPRESET_FERROTYPE.
          if (entry.DuoTonePreset >= (int)EColorModeDuoTone.ECDUOTONEPRESET_FERROTYPE && (capability.usColorModeDuoTonePreset & (0x01 << (entry.DuoTonePreset - 1))) > 0)
          {
            adjustParam.eDuoTonePreset = (EColorModeDuoTone)(UInt16)entry.DuoTonePreset;
          }
        }
        // NoiseReduction
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srChromaNoiseColor))
        {
          // Chroma noise reduction is converted at its own step; luma and banding noise below
          // follow the same pattern with their own steps.
          adjustParam.srChromaNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ChromaNoise, capability.srChromaNoiseColorStep);
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srLumaNoiseColor))
        {
          adjustParam.srLumaNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.LumaNoise, capability.srLumaNoiseColorStep);
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srBandingNoiseColor))
        {
          adjustParam.srBandingNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.BandingNoise, capability.srBandingNoiseColorStep);
        }
        // NoiseReductionResidual
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srResidualColor))
        {
          // Residual noise reduction likewise uses its own capability step and is not clamped.
          adjustParam.srResidualColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ResidualNoise, capability.srResidualColorStep);
        }
        // ColorAberrationSW
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eColorAberrationSwitch))
        {
          // A preset value of 3 is not cast directly; it is replaced by a switch state that
          // getCanSaveAberrationSwitch derives from the camera's aberration-switch mask. Other
          // values are cast straight to the enum with no mask check.
          adjustParam.eColorAberrationSwitch = ((UInt16)entry.ColorAberrationSW == 3) ? LanveNorUtility.getCanSaveAberrationSwitch(capability.usColorAberrationSwitch) : (EColorAberrationSwitch)(UInt16)entry.ColorAberrationSW;
          // The body-specific adjustment applies only when bColorAberrationAllowedOFF is false.
          if (adjustParam.bColorAberrationAllowedOFF == false)
          {
            // The process version is masked down to its body bits and compared with the sd1m and
            // sdq body values; either match sends the switch through
            // getColorAberrationSwitchStatus.
            if ((LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                             (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                             == (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sd1m)
                || (LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                                 (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                                 == (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sdq))
            {
              // Runs after the value-3 substitution above, so it sees the final switch state, not
              // the raw preset number.
              adjustParam.eColorAberrationSwitch = LanveNorUtility.getColorAberrationSwitchStatus(adjustParam.eColorAberrationSwitch);
            }
          }
        }
        // ColorAberrationIntensity
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eColorAberrationSwitch))
        {
          // dp0s/dp1m/dp2m/dp3(Merrill)/dpxQ/dp1qのケースでColorAberrationProfileを設定しない
          // そのため、兄弟機種の場合にデフォルトを送りつけないようにする
          if (adjustParam.bColorAberrationAllowedOFF == true
              || ((LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                                (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                                != (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sd1m)
                && (LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                                 (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                                 != (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sdq)))
          {
            // This is the exact opposite of the body test above: for sd1m and sdq bodies that do
            // not allow OFF, the profile intensity keeps the value copied from the default
            // instance during the reset.
            adjustParam.srColorAberrationProfile = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorAberrationProfile, capability.srColorAberrationProfileStep);
          }
        }
        // ColorAberrationProfileIntensityRed
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srColorAberrationRed))
        {
          // The red and blue aberration intensities and the aberration control are set for every
          // body, with no process-version test.
          adjustParam.srColorAberrationRed = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorAberrationRed, capability.srColorAberrationRedStep);
        }
        // ColorAberrationProfileIntensityBlue
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srColorAberrationBlue))
        {
          adjustParam.srColorAberrationBlue = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorAberrationBlue, capability.srColorAberrationBlueStep);
        }
        // ColorAberrationControl
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srColorAberrationControl))
        {
          adjustParam.srColorAberrationControl = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorAberrationControl, capability.srColorAberrationControlStep);
        }
        // DefringeSW
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eDefringeSwitch))
        {
          // The defringe switch is cast directly from the preset with no capability mask check,
          // unlike white balance or color mode.
          adjustParam.eDefringeSwitch = (EFringeCorrectionSwitch)(UInt16)entry.DefringeSW;
        }
        // DefringeGreenHue
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_ssDefringeGreenHue))
        {
          // Hue values are plain Int16 casts with no step conversion and no range check against
          // the capability data.
          adjustParam.ssDefringeGreenHue = (Int16)entry.DefringeGreenHue;
        }
        // DefringeGreenRange
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srDefringeGreenRange))
        {
          // Green range and fuzziness are converted at their own capability steps; the magenta
          // fields below follow the same layout.
          adjustParam.srDefringeGreenRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.DefringeGreenRange, capability.srDefringeGreenRangeStep);
        }
        // DefringeGreenFuzziness
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srDefringeGreenFuzziness))
        {
          adjustParam.srDefringeGreenFuzziness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.DefringeGreenFuzziness, capability.srDefringeGreenFuzzinessStep);
        }
        // DefringeMagentaHue
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_ssDefringeMagentaHue))
        {
          // The magenta hue is also a direct Int16 cast.
          adjustParam.ssDefringeMagentaHue = (Int16)entry.DefringeMagentaHue;
        }
        // DefringeMagentaRange
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srDefringeMagentaRange))
        {
          adjustParam.srDefringeMagentaRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.DefringeMagentaRange, capability.srDefringeMagentaRangeStep);
        }
        // DefringeMagentaFuzziness
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness))
        {
          adjustParam.srDefringeMagentaFuzziness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.DefringeMagentaFuzziness, capability.srDefringeMagentaFuzzinessStep);
        }
        // Aspect ratio is not gated by a field-presence check; it is taken from the preset
        // whenever the camera reports a nonzero trimming mode, and otherwise keeps its reset
        // default.
        if (0 < capability.usTrimmingMode)
        {
          adjustParam.eAspectRatio = (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum;
        }
        // Color Highlight Correction
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srHighlightCorrection))
        {
          // The switch is derived from the preset's HP_Correction value, so any nonzero value,
          // positive or negative, turns it on and exactly 0.0 turns it off.
          if (0.0 != entry.HP_Correction)
          {
            adjustParam.bColorHPCorrectionSwitch = true;
          }
          else
          {
            adjustParam.bColorHPCorrectionSwitch = false;
          }
        }

        // GCRemoval
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usGCRemovalColor))
        {
          // GC removal is stored as a 1/0 flag: any nonzero preset value gives 1.
          if (0.0 != entry.GCRemovalColor)
          {
            adjustParam.usGCRemovalColor = 1;
          }
          else
          {
            adjustParam.usGCRemovalColor = 0;
          }
        }

        // ShadowCurve
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srShadowCurve))
        {
          // The four tone-curve section values are converted at their own capability steps, one
          // presence check each.
          adjustParam.srShadowCurve = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ShadowCurve, capability.srShadowCurveStep);
        }
        // DarkCurve
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srDarkCurve))
        {
          adjustParam.srDarkCurve = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.DarkCurve, capability.srDarkCurveStep);
        }
        // LightCurve
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srLightCurve))
        {
          adjustParam.srLightCurve = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.LightCurve, capability.srLightCurveStep);
        }
        // HighlightCurve
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srHighlightCurve))
        {
          adjustParam.srHighlightCurve = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.HighlightCurve, capability.srHighlightCurveStep);
        }
        // ToneCurve
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1st))
        {
          // Each range slider is a plain UInt16 cast from the preset and is checked only for field
          // presence, so the sliders can be written independently of one another.
          adjustParam.usToneCurveEditorRangeSlider1st = (UInt16)entry.range1;
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2nd))
        {
          adjustParam.usToneCurveEditorRangeSlider2nd = (UInt16)entry.range2;
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rd))
        {
          adjustParam.usToneCurveEditorRangeSlider3rd = (UInt16)entry.range3;
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4th))
        {
          adjustParam.usToneCurveEditorRangeSlider4th = (UInt16)entry.range4;
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5th))
        {
          adjustParam.usToneCurveEditorRangeSlider5th = (UInt16)entry.range5;
        }
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_eToneCurveEditorStringColor))
        {

          // A preset of 0 on a camera that reports any string-color capability becomes
          // GRAYSCALEPRESET; every other combination casts the preset number directly.
          adjustParam.eToneCurveEditorStringColor = (0 == entry.ColorTornCurvPreset && 0 < capability.usToneCurveEditorStringColor) ? enTornCurveEditorPreset.GRAYSCALEPRESET : (enTornCurveEditorPreset)(UInt16)entry.ColorTornCurvPreset;
        }
        // ColorShadingCorrectionSwitch
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bShadingCorrectionSwitchColor))
        {
          // Only a preset value of exactly 1 turns shading correction on; 0, 2 or any other value
          // turns it off.
          adjustParam.bShadingCorrectionSwitchColor = (1 == entry.ColorShadingCorrectSW) ? true : false;
        }
        // ColorShadingCorrectionRed
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srShadingCorrectionRedColor))
        {
          adjustParam.srShadingCorrectionRedColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorShadingCorrectRed, capability.srShadingCorrectionRedColorStep);
        }
        // ColorShadingCorrectionBlue
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srShadingCorrectionBlueColor))
        {
          adjustParam.srShadingCorrectionBlueColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorShadingCorrectBlue, capability.srShadingCorrectionBlueColorStep);
        }
        // ColorVignettingCorrectionSwitch
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bVignettingProfileSwitchColor))
        {
          // Same rule for the vignetting profile switch: only 1 means on.
          adjustParam.bVignettingProfileSwitchColor = (1 == entry.ColorVignettingProfileSW) ? true : false;
        }
        // ColorVignettingRadius
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srVignettingManualRadiusColor))
        {
          adjustParam.srVignettingManualRadiusColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorVignettingRadius, capability.srVignettingManualRadiusColorStep);
        }
        // ColorVignettingAmount
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srVignettingManualAmountColor))
        {
          adjustParam.srVignettingManualAmountColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorVignettingAmount, capability.srVignettingManualAmountColorStep);
        }
        // ColorDistortionCorrectionSwitch
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bDistortionProfileSwitchColor))
        {
          // dp0s/dp1m/dp2m/dp3/dpxQ/dp1qのケースではDistortionCorrectionSwitchは強制ON
          if (adjustParam.bDistortionAllowedOFF == false
              && ((LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                                (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                                == (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sd1m)
                  || (LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                                   (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                                   == (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sdq)))
          {
            // For sd1m and sdq bodies that do not allow OFF, the distortion switch is forced on
            // whatever the preset holds.
            adjustParam.bDistortionProfileSwitchColor = true;
          }
          else
          {
            // Every other body takes the preset's switch, with only a value of 1 meaning on.
            adjustParam.bDistortionProfileSwitchColor = (1 == entry.ColorDistortionProfileSW) ? true : false;
          }
        }
        // ColorDistortionCorrectionControl
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_srDistortionProfileControlColor))
        {
          // dp0s/dp1m/dp2m/dp3/dpxQ/dp1qのケースではCorrectorの値を設定しない
          if (adjustParam.bDistortionAllowedOFF == true
              || ((LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                                (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                                != (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sd1m)
                  && (LanveNorUtility.GetMaskedProcessVarsion(adjustParam.eProcessVersion,
                                                                   (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_MASK)
                                                                   != (ulong)EProcessVersionMaskValue.EPROCESSVERSION_BODY_sdq)))
          {
            // The control value is written only for bodies where the switch was not forced; for
            // forced bodies it keeps the value copied from the default instance.
            adjustParam.srDistortionProfileControlColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(entry.ColorDistortionProfileControl, capability.srDistortionProfileControlColorStep);
          }
        }
        // Diffraction
        if (SetAdjustmentParameters.IsFieldPresentsOrg(adjustParam, EAdjustmentParameters.E_FID_bDiffractionSwitchColor))
        {
          // The diffraction switch uses the same exactly-1 rule and is the last field taken from
          // the preset.
          adjustParam.bDiffractionSwitchColor = (1 == entry.ColorDiffractionSW) ? true : false;
        }
      }

      // Receives the clone taken before the reset and the rewritten parameters by reference; this
      // call runs even when entry or capability was null.
      UpdateFiledPresentsColor(adjParamBefore, false, ref adjustParam, true);
      // Clearing the local only drops this method's reference to the clone; adjustParam is
      // unaffected.
      adjParamBefore = null;
    }
  }
}
