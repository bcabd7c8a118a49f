using System;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// DLLケーパビリティクラス
    /// What one processing library reports about itself through initialize (see
    /// StructDllCapabilityData): its process version and, for every parameter, the range
    /// (Max, Min, Step) that it accepts; plus the handle of the library itself.
    /// </summary>
    public class ClassDllCapabilityData : IDisposable
    {
        /// <summary>DLLハンドラ</summary>
        public UnManagedDll hdlDortanexDll;
        public UInt64 ulProcessVersion;
        public UInt16 usWidth;
        public UInt16 usHeight;
        public UInt16 usRotate;
        public UInt16 usProcessMode;
        public ClassAdjustmentParameters.SRATIONAL srExposureColorMax;
        public ClassAdjustmentParameters.SRATIONAL srExposureColorMin;
        public ClassAdjustmentParameters.SRATIONAL srExposureColorStep;
        public ClassAdjustmentParameters.SRATIONAL srContrastColorMax;
        public ClassAdjustmentParameters.SRATIONAL srContrastColorMin;
        public ClassAdjustmentParameters.SRATIONAL srContrastColorStep;
        public ClassAdjustmentParameters.SRATIONAL srShadowColorMax;
        public ClassAdjustmentParameters.SRATIONAL srShadowColorMin;
        public ClassAdjustmentParameters.SRATIONAL srShadowColorStep;
        public ClassAdjustmentParameters.SRATIONAL srHighlightColorMax;
        public ClassAdjustmentParameters.SRATIONAL srHighlightColorMin;
        public ClassAdjustmentParameters.SRATIONAL srHighlightColorStep;
        public ClassAdjustmentParameters.SRATIONAL srSaturationColorMax;
        public ClassAdjustmentParameters.SRATIONAL srSaturationColorMin;
        public ClassAdjustmentParameters.SRATIONAL srSaturationColorStep;
        public ClassAdjustmentParameters.SRATIONAL srSharpnessColorMax;
        public ClassAdjustmentParameters.SRATIONAL srSharpnessColorMin;
        public ClassAdjustmentParameters.SRATIONAL srSharpnessColorStep;
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightColorMax;
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightColorMin;
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightColorStep;
        public ClassAdjustmentParameters.SRATIONAL srExposureMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srExposureMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srExposureMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srContrastMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srContrastMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srContrastMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srShadowMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srShadowMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srShadowMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srHighlightMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srHighlightMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srHighlightMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srSharpnessMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srSharpnessMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srSharpnessMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srHighlightCorrectionMax;
        public ClassAdjustmentParameters.SRATIONAL srHighlightCorrectionMin;
        public ClassAdjustmentParameters.SRATIONAL srHighlightCorrectionStep;
        public UInt16 usColorAdjustRedMax;
        public UInt16 usColorAdjustRedMin;
        public UInt16 usColorAdjustGreenMax;
        public UInt16 usColorAdjustGreenMin;
        public UInt16 usColorAdjustBlueMax;
        public UInt16 usColorAdjustBlueMin;
        public UInt16 usWhiteBalancePreset;
        public UInt16 usColorMode;
        public ClassAdjustmentParameters.SRATIONAL srChromaNoiseColorMax;
        public ClassAdjustmentParameters.SRATIONAL srChromaNoiseColorMin;
        public ClassAdjustmentParameters.SRATIONAL srChromaNoiseColorStep;
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseColorMax;
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseColorMin;
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseColorStep;
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseColorMax;
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseColorMin;
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseColorStep;
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseMonochromeStep;
        public UInt16 usColorAberrationSwitch;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationProfileMax;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationProfileMin;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationProfileStep;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationRedMax;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationRedMin;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationRedStep;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationBlueMax;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationBlueMin;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationBlueStep;
        public UInt16 usDefringeSwitch;
        public Int16 ssDefringeGreenHueMax;
        public Int16 ssDefringeGreenHueMin;
        public Int16 ssDefringeGreenHueStep;
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenRangeMax;
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenRangeMin;
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenRangeStep;
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenFuzzinessMax;
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenFuzzinessMin;
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenFuzzinessStep;
        public Int16 ssDefringeMagentaHueMax;
        public Int16 ssDefringeMagentaHueMin;
        public Int16 ssDefringeMagentaHueStep;
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaRangeMax;
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaRangeMin;
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaRangeStep;
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaFuzzinessMax;
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaFuzzinessMin;
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaFuzzinessStep;
        public UInt16 usColorMixingRedMax;
        public UInt16 usColorMixingRedMin;
        public UInt16 usColorMixingGreenMax;
        public UInt16 usColorMixingGreenMin;
        public UInt16 usColorMixingBlueMax;
        public UInt16 usColorMixingBlueMin;
        public bool bFilmGrainSwitch;
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainSizeMax;
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainSizeMin;
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainSizeStep;
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainRoughnessMax;
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainRoughnessMin;
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainRoughnessStep;
        public bool bVignettingEffectSwitch;
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectMidpointMax;
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectMidpointMin;
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectMidpointStep;
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectAmountMax;
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectAmountMin;
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectAmountStep;
        public UInt16 usMonochromeToneRedMax;
        public UInt16 usMonochromeToneRedMin;
        public UInt16 usMonochromeToneGreenMax;
        public UInt16 usMonochromeToneGreenMin;
        public UInt16 usMonochromeToneBlueMax;
        public UInt16 usMonochromeToneBlueMin;
        public UInt16 usSpecialUIEnabled;
        public ClassAdjustmentParameters.SRATIONAL srWhiteBalanceTemperatureMax;
        public ClassAdjustmentParameters.SRATIONAL srWhiteBalanceTemperatureMin;
        public ClassAdjustmentParameters.SRATIONAL srWhiteBalanceTemperatureStep;
        public UInt16 usTrimmingMode;
        public bool bColorHPCorrectionSwitch;
        public ClassAdjustmentParameters.SRATIONAL srColorHPCorrectionLevelMax;
        public ClassAdjustmentParameters.SRATIONAL srColorHPCorrectionLevelMin;
        public ClassAdjustmentParameters.SRATIONAL srColorHPCorrectionLevelStep;
        public bool bMonochromeHPCorrectionSwitch;
        public ClassAdjustmentParameters.SRATIONAL srMonochromeHPCorrectionLevelMax;
        public ClassAdjustmentParameters.SRATIONAL srMonochromeHPCorrectionLevelMin;
        public ClassAdjustmentParameters.SRATIONAL srMonochromeHPCorrectionLevelStep;
        public Common.EBinningSettingParameters eBinningSetting;
        public ClassAdjustmentParameters.SRATIONAL srResidualColorMax;
        public ClassAdjustmentParameters.SRATIONAL srResidualColorMin;
        public ClassAdjustmentParameters.SRATIONAL srResidualColorStep;
        public ClassAdjustmentParameters.SRATIONAL srResidualMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srResidualMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srResidualMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srDebug3Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug3Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug3Step;
        public ClassAdjustmentParameters.SRATIONAL srDebug4Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug4Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug4Step;
        public UInt16 usGCRemovalColorMax;
        public UInt16 usGCRemovalColorMin;
        public UInt16 usDCCroppingRawMax;
        public UInt16 usDCCroppingRawMin;
        public UInt16 usDebug7Max;
        public UInt16 usDebug7Min;
        public UInt16 usDebug8Max;
        public UInt16 usDebug8Min;
        public UInt16 usDebug9;
        public UInt16 usDebug10;
        public bool bGPUProcessing;
        public bool bstSavedGPUCard;
        public bool bDebug13;
        public bool bDebug14;
        public ClassAdjustmentParameters.SRATIONAL srDebug15Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug15Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug15Step;
        public ClassAdjustmentParameters.SRATIONAL srDebug16Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug16Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug16Step;
        public ClassAdjustmentParameters.SRATIONAL srDebug17Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug17Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug17Step;
        public ClassAdjustmentParameters.SRATIONAL srDebug18Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug18Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug18Step;
        public ClassAdjustmentParameters.SRATIONAL srDebug19Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug19Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug19Step;
        public ClassAdjustmentParameters.SRATIONAL srDebug20Max;
        public ClassAdjustmentParameters.SRATIONAL srDebug20Min;
        public ClassAdjustmentParameters.SRATIONAL srDebug20Step;
        public UInt16 usDebug21Max;
        public UInt16 usDebug21Min;
        public UInt16 usDebug22Max;
        public UInt16 usDebug22Min;
        public UInt16 usDebug23Max;
        public UInt16 usDebug23Min;
        public UInt16 usDebug24Max;
        public UInt16 usDebug24Min;
        public UInt16 usDebug25Max;
        public UInt16 usDebug25Min;
        public bool bDebug26;
        public bool bDebug27;
        public bool bDebug28;

        //-------------------------------------------------------
        // パレットの調整項目 (initialize は返さない)
        //-------------------------------------------------------
        public bool bDiffractionSwitchColor;
        public bool bDiffractionSwitchMonochrome;
        public bool bDistortionProfileSwitchColor;
        public bool bDistortionProfileSwitchMonochrome;
        public bool bShadingCorrectionSwitchColor;
        public bool bShadingCorrectionSwitchMonochrome;
        public bool bVignettingProfileSwitchColor;
        public bool bVignettingProfileSwitchMonochrome;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationControlMax;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationControlMin;
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationControlStep;
        public ClassAdjustmentParameters.SRATIONAL srColorModeEffectSliderMax;
        public ClassAdjustmentParameters.SRATIONAL srColorModeEffectSliderMin;
        public ClassAdjustmentParameters.SRATIONAL srColorModeEffectSliderStep;
        public ClassAdjustmentParameters.SRATIONAL srDarkCurveMax;
        public ClassAdjustmentParameters.SRATIONAL srDarkCurveMin;
        public ClassAdjustmentParameters.SRATIONAL srDarkCurveStep;
        public ClassAdjustmentParameters.SRATIONAL srDistortionProfileControlColorMax;
        public ClassAdjustmentParameters.SRATIONAL srDistortionProfileControlColorMin;
        public ClassAdjustmentParameters.SRATIONAL srDistortionProfileControlColorStep;
        public ClassAdjustmentParameters.SRATIONAL srDistortionProfileControlMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srDistortionProfileControlMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srDistortionProfileControlMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srHighlightCurveMax;
        public ClassAdjustmentParameters.SRATIONAL srHighlightCurveMin;
        public ClassAdjustmentParameters.SRATIONAL srHighlightCurveStep;
        public ClassAdjustmentParameters.SRATIONAL srLightCurveMax;
        public ClassAdjustmentParameters.SRATIONAL srLightCurveMin;
        public ClassAdjustmentParameters.SRATIONAL srLightCurveStep;
        public ClassAdjustmentParameters.SRATIONAL srMonochromeToneEffectSliderMax;
        public ClassAdjustmentParameters.SRATIONAL srMonochromeToneEffectSliderMin;
        public ClassAdjustmentParameters.SRATIONAL srMonochromeToneEffectSliderStep;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionBlueColorMax;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionBlueColorMin;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionBlueColorStep;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionBlueMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionBlueMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionBlueMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionRedColorMax;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionRedColorMin;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionRedColorStep;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionRedMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionRedMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srShadingCorrectionRedMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srShadowCurveMax;
        public ClassAdjustmentParameters.SRATIONAL srShadowCurveMin;
        public ClassAdjustmentParameters.SRATIONAL srShadowCurveStep;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorDarkMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorDarkMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorDarkMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorHighlightMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorHighlightMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorHighlightMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorLightMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorLightMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorLightMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorShadowMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorShadowMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srToneCurveEditorShadowMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualAmountColorMax;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualAmountColorMin;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualAmountColorStep;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualAmountMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualAmountMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualAmountMonochromeStep;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualRadiusColorMax;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualRadiusColorMin;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualRadiusColorStep;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualRadiusMonochromeMax;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualRadiusMonochromeMin;
        public ClassAdjustmentParameters.SRATIONAL srVignettingManualRadiusMonochromeStep;
        public UInt16 usColorModeDuoTonePreset;
        public UInt16 usMonochromeTonePreset;
        public UInt16 usToneCurveEditorRangeSlider1stMax;
        public UInt16 usToneCurveEditorRangeSlider1stMin;
        public UInt16 usToneCurveEditorRangeSlider1stMonochromeMax;
        public UInt16 usToneCurveEditorRangeSlider1stMonochromeMin;
        public UInt16 usToneCurveEditorRangeSlider2ndMax;
        public UInt16 usToneCurveEditorRangeSlider2ndMin;
        public UInt16 usToneCurveEditorRangeSlider2ndMonochromeMax;
        public UInt16 usToneCurveEditorRangeSlider2ndMonochromeMin;
        public UInt16 usToneCurveEditorRangeSlider3rdMax;
        public UInt16 usToneCurveEditorRangeSlider3rdMin;
        public UInt16 usToneCurveEditorRangeSlider3rdMonochromeMax;
        public UInt16 usToneCurveEditorRangeSlider3rdMonochromeMin;
        public UInt16 usToneCurveEditorRangeSlider4thMax;
        public UInt16 usToneCurveEditorRangeSlider4thMin;
        public UInt16 usToneCurveEditorRangeSlider4thMonochromeMax;
        public UInt16 usToneCurveEditorRangeSlider4thMonochromeMin;
        public UInt16 usToneCurveEditorRangeSlider5thMax;
        public UInt16 usToneCurveEditorRangeSlider5thMin;
        public UInt16 usToneCurveEditorRangeSlider5thMonochromeMax;
        public UInt16 usToneCurveEditorRangeSlider5thMonochromeMin;
        public UInt16 usToneCurveEditorStringColor;
        public UInt16 usToneurveEditorStringMonochrome;

        /// <summary>usSpecialUIEnabled: カラーの露出スポイト</summary>
        public const UInt16 SPECIAL_UI_COLOR_EXPOSURE = 0x0001;
        /// <summary>usSpecialUIEnabled: モノクロームの露出スポイト</summary>
        public const UInt16 SPECIAL_UI_BW_EXPOSURE = 0x0002;
        /// <summary>usSpecialUIEnabled: 色調整スポイト</summary>
        public const UInt16 SPECIAL_UI_COLOR_ADJUST = 0x0004;
        /// <summary>usSpecialUIEnabled: Defringeスポイト</summary>
        public const UInt16 SPECIAL_UI_DEFRINGE = 0x0008;
        /// <summary>usSpecialUIEnabled: フル解像度表示</summary>
        public const UInt16 SPECIAL_UI_FULL_RES = 0x0010;

        /// <summary>カラーの露出スポイトに対応するか</summary>
        public bool IsSpecialUiColorExposure()
        {
            return 0 != (usSpecialUIEnabled & SPECIAL_UI_COLOR_EXPOSURE);
        }

        /// <summary>モノクロームの露出スポイトに対応するか</summary>
        public bool IsSpecialUiBwExposure()
        {
            return 0 != (usSpecialUIEnabled & SPECIAL_UI_BW_EXPOSURE);
        }

        /// <summary>色調整スポイトに対応するか</summary>
        public bool IsSpecialUiColorAdjust()
        {
            return 0 != (usSpecialUIEnabled & SPECIAL_UI_COLOR_ADJUST);
        }

        /// <summary>Defringeスポイトに対応するか</summary>
        public bool IsSpecialUiDefringe()
        {
            return 0 != (usSpecialUIEnabled & SPECIAL_UI_DEFRINGE);
        }

        /// <summary>フル解像度表示に対応するか</summary>
        public bool IsSpecialUiFullRes()
        {
            return 0 != (usSpecialUIEnabled & SPECIAL_UI_FULL_RES);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClassDllCapabilityData()
        {
        }

        /// <summary>
        /// 解放処理
        /// The library handle belongs to the list that loaded it and is released there; callers
        /// dispose the list's own object after a probe, so the handle is kept.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
