/*
 * Converts one set of image adjustment parameters between three forms: the
 * StructAdjustmentParametersFloat structure, text entries under the "Filter/" key paths of the XML
 * store reached through PreferenceManager, and the color and monochrome preset entry objects.
 * Saving to the store and loading from it both choose the key group by file type: X3F keys for
 * FOVb and DNG files, JT keys for every other type. Within the X3F group they also choose by the
 * process mode held in the structure. When loading from the store or applying a preset, the
 * trimming rectangle is not restored directly; it is rebuilt from an aspect-ratio setting and the
 * image rows and columns in the file header. All methods are static and share no state beyond the
 * store and the caller's objects.
 */
using System;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using PreferenceManager = LanveNor.Manager.PreferenceManager;
using LanveNor.Common;


namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// Holds the key paths as public constants so that other code can address the same entries,
    /// plus the static conversion routines. The store is keyed by the string values, not the
    /// constant names. Renaming a constant is harmless, but changing a string means values saved
    /// earlier under the old key are no longer found.
    /// </summary>
    public class SetAdjustmentParametersXml
    {
        /// <summary>
        /// Color-mode X3F keys for exposure and tone. They are written from the Color fields of the
        /// structure when eProcessMode equals E_PROCESS_MODE_COLOR. They are read back into those
        /// fields whenever the mode is anything other than mono.
        /// </summary>
        public const string conststag_X3F_Brightness = "Filter/X3F_Brightness";
        public const string conststag_X3F_Contrast = "Filter/X3F_Contrast";
        public const string conststag_X3F_Shadow = "Filter/X3F_Shadow";
        public const string conststag_X3F_Hilight = "Filter/X3F_Hilight";
        public const string conststag_X3F_Saturation = "Filter/X3F_Saturation";

        /// <summary>
        /// Sharpness and fill light for color mode; fill light exists only in the X3F group and has
        /// no JT counterpart.
        /// </summary>
        public const string conststag_X3F_Sharpness = "Filter/X3F_Sharpness";
        public const string conststag_X3F_FillLight = "Filter/X3F_FillLight";
        /// <summary>
        /// Monochrome counterparts of the tone keys, used only when eProcessMode equals
        /// E_PROCESS_MODE_MONO. For the contrast entry the stored key is X3F_ContrastBW, whatever
        /// the constant is called.
        /// </summary>
        public const string conststag_X3F_BrightnessBW = "Filter/X3F_BrightnessBW";
        public const string conststag_X3F_ContrasBWt = "Filter/X3F_ContrastBW";
        public const string conststag_X3F_ShadowBW = "Filter/X3F_ShadowBW";
        public const string conststag_X3F_HilightBW = "Filter/X3F_HilightBW";
        public const string conststag_X3F_SharpnessBW = "Filter/X3F_SharpnessBW";
        public const string conststag_X3F_FillLightBW = "Filter/X3F_FillLightBW";
        /// <summary>
        /// Per-channel color adjustment keys, filled from usColorAdjustRed, usColorAdjustGreen and
        /// usColorAdjustBlue in color mode and read back into the same three fields.
        /// </summary>
        public const string conststag_X3F_ColorR = "Filter/X3F_ColorR";
        public const string conststag_X3F_ColorG = "Filter/X3F_ColorG";
        public const string conststag_X3F_ColorB = "Filter/X3F_ColorB";

        /// <summary>
        /// Channel mixing weights for the monochrome conversion, filled from usColorMixingRed,
        /// usColorMixingGreen and usColorMixingBlue. They are kept apart from the color-mode RGB
        /// adjustment keys above.
        /// </summary>
        public const string conststag_X3F_ColorBW_R = "Filter/X3F_ColorBW_R";
        public const string conststag_X3F_ColorBW_G = "Filter/X3F_ColorBW_G";
        public const string conststag_X3F_ColorBW_B = "Filter/X3F_ColorBW_B";

        /// <summary>
        /// Film grain keys, written and read only in monochrome mode. The state key holds
        /// usFilmGrainSwitch, which the preset methods treat as 0 for off and any other value for
        /// on.
        /// </summary>
        public const string conststag_X3F_GrainState = "Filter/X3F_GrainState";
        public const string conststag_X3F_GrainSize = "Filter/X3F_GrainSize";
        public const string conststag_X3F_GrainRoughness = "Filter/X3F_GrainRoughness";
        /// <summary>
        /// Stored as X3F_Hilight_Correct. The value written is srHighlightCorrection, in color mode
        /// only.
        /// </summary>
        public const string conststag_X3F_HilightCorrection = "Filter/X3F_Hilight_Correct";
        /// <summary>
        /// White balance preset and temperature, both written in color mode. The preset entry holds
        /// eWhiteBalancePreset printed with ToString, so the stored text is whatever that value
        /// prints as.
        /// </summary>
        public const string conststag_X3F_WhiteBalancePreset = "Filter/X3F_WhiteBalancePreset";
        public const string conststag_X3F_WhiteBalanceTemp = "Filter/X3F_WhiteBalanceTemp";
        /// <summary>
        /// Color mode key, written and read only in the color branch of the X3F group.
        /// </summary>
        public const string conststag_X3F_ColorMode = "Filter/X3F_ColorMode";
        /// <summary>
        /// Noise-reduction keys come in color and monochrome variants, and each variant is written
        /// only in its matching process mode. Chroma noise has only a color key.
        /// </summary>
        public const string conststag_X3F_ChromaNoiseColor = "Filter/X3F_ChromaNoiseColor";
        public const string conststag_X3F_LumaNoiseColor = "Filter/X3F_LumaNoiseColor";
        public const string conststag_X3F_BandingNoiseColor = "Filter/X3F_BandingNoiseColor";
        public const string conststag_X3F_LumaNoiseMonochrome = "Filter/X3F_LumaNoiseMonochrome";
        public const string conststag_X3F_BandingNoiseMonochrome = "Filter/X3F_BandingNoiseMonochrome";
        public const string conststag_X3F_ResidualNoiseColor = "Filter/X3F_ResidualNoiseColor";
        public const string conststag_X3F_ResidualNoiseMonochrome = "Filter/X3F_ResidualNoiseMonochrome";
        /// <summary>
        /// Color aberration and defringe keys exist only for color mode. The switch entries hold
        /// eColorAberrationSwitch and eDefringeSwitch, and the remaining entries hold their
        /// parameters.
        /// </summary>
        public const string conststag_X3F_ColorAberrationSwitch = "Filter/X3F_ColorAberrationSwitch";
        public const string conststag_X3F_ColorAberrationProfile = "Filter/X3F_ColorAberrationProfile";
        public const string conststag_X3F_ColorAberrationRed = "Filter/X3F_ColorAberrationRed";
        public const string conststag_X3F_ColorAberrationBlue = "Filter/X3F_ColorAberrationBlue";
        public const string conststag_X3F_DefringeSwitch = "Filter/X3F_DefringeSwitch";
        public const string conststag_X3F_DefringeGreenHue = "Filter/X3F_DefringeGreenHue";
        public const string conststag_X3F_DefringeGreenRange = "Filter/X3F_DefringeGreenRange";
        public const string conststag_X3F_DefringeGreenFuzziness = "Filter/X3F_DefringeGreenFuzziness";
        public const string conststag_X3F_DefringeMagentaHue = "Filter/X3F_DefringeMagentaHue";
        public const string conststag_X3F_DefringeMagentaRange = "Filter/X3F_DefringeMagentaRange";
        public const string conststag_X3F_DefringeMagentaFuzziness = "Filter/X3F_DefringeMagentaFuzziness";
        /// <summary>
        /// Vignetting and monochrome tone keys exist only for monochrome mode and are never touched
        /// while saving in color mode.
        /// </summary>
        public const string conststag_X3F_VignettingEffectSwitch = "Filter/X3F_VignettingEffectSwitch";
        public const string conststag_X3F_VignettingEffectMidpoint = "Filter/X3F_VignettingEffectMidpoint";
        public const string conststag_X3F_VignettingEffectAmount = "Filter/X3F_VignettingEffectAmount";
        public const string conststag_X3F_MonochromeToneRed = "Filter/X3F_MonochromeToneRed";
        public const string conststag_X3F_MonochromeToneGreen = "Filter/X3F_MonochromeToneGreen";
        public const string conststag_X3F_MonochromeToneBlue = "Filter/X3F_MonochromeToneBlue";
        /// <summary>
        /// The HPC keys hold bColorHPCorrectionSwitch in color mode and
        /// bMonochromeHPCorrectionSwitch in monochrome mode.
        /// </summary>
        public const string conststag_X3F_Hpc = "Filter/X3F_Hpc";
        public const string conststag_X3F_HpcBW = "Filter/X3F_HpcBW";
        /// <summary>
        /// Holds usGCRemovalColor, in color mode only. The key string is
        /// X3F_GhostColorRemovalColor.
        /// </summary>
        public const string conststag_X3F_Ghost = "Filter/X3F_GhostColorRemovalColor";
        /// <summary>
        /// Aspect ratio and raw data format are written for FOVb and DNG files in either mode,
        /// after the mode-specific keys. On load, the stored raw data format decides whether the
        /// stored aspect ratio is used at all.
        /// </summary>
        public const string conststag_X3F_AspectRatio = "Filter/X3F_AspectRatio";
        public const string conststag_X3F_RawDataFormat = "Filter/X3F_RawDataFormat";

        /// <summary>
        /// JT keys are used for every file type other than FOVb and DNG. They carry only exposure,
        /// contrast, shadow, highlight, saturation, sharpness and the RGB adjustment. They have no
        /// mode split, no fill light and no aspect ratio.
        /// </summary>
        public const string conststag_JT_Brightness = "Filter/JT_Brightness";
        public const string conststag_JT_Contrast = "Filter/JT_Contrast";
        public const string conststag_JT_Shadow = "Filter/JT_Shadow";
        public const string conststag_JT_Hilight = "Filter/JT_Hilight";
        public const string conststag_JT_Saturation = "Filter/JT_Saturation";
        public const string conststag_JT_Sharpness = "Filter/JT_Sharpness";
        public const string conststag_JT_ColorR = "Filter/JT_ColorR";
        public const string conststag_JT_ColorG = "Filter/JT_ColorG";
        public const string conststag_JT_ColorB = "Filter/JT_ColorB";

        /// <summary>
        /// Instances carry no state, and callers use the static methods directly.
        /// </summary>
        public SetAdjustmentParametersXml()
        {
        }

        ~SetAdjustmentParametersXml()
        {
        }

        /// <summary>
        /// 調整パラメータ構造体データをspphotopro.xmlデータに変換する
        /// </summary>
        /// <param name="imageFileInfo">入力ファイル情報</param>
        /// <param name="stAdjustment">調整パラメータ構造体データ</param>
        public static void AdjustmentParametersStructDataToBrirerelXmlData(ImageFileInfo imageFileInfo, StructAdjustmentParametersFloat stAdjustment)
        {
            // These locals only stage each value's text before it is passed to the store. Any of
            // them that is used is assigned in its branch before the store call, so the initial
            // values never reach the store.
            string strWork = "0";

            // color
            string strVal1 = "0";
            string strVal2 = "0";
            string strVal3 = "0";
            string strVal4 = "0";
            string strVal5 = "0";
            string strVal6 = "0";
            string strVal7 = "0";

            // monochrome
            string strVal8 = "0";
            string strVal9 = "0";
            string strVal10 = "0";
            string strVal11 = "0";
            string strVal12 = "0";
            string strVal13 = "0";
            string strVal14 = "0";

            // color active reconstruction
            string strVal15 = "1";
            string strVal16 = "1";
            string strVal17 = "1";

            // BW version
            string strVal18 = "0.33";
            string strVal19 = "0.33";
            string strVal20 = "0.34";

            // fine
            string strVal21 = "0";
            string strVal22 = "0";
            string strVal23 = "0";

            // highlight correction
            string strVal24 = "1";

            // color mode, wtemp etc
            string strVal25 = "0";
            string strVal26 = "5000";
            string strVal27 = "0";

            string sRValue = "0";
            string sGValue = "0";
            string sBValue = "0";

            // 現像状態
            string sRValue2 = "0";
            string sGValue2 = "0";
            string sBValue2 = "0";

            // DP0828 以下パラメータをXMLに保存する
            string chromanoisecolor = "0";
            string lumalnoisecolor = "0";
            string bandingnoisecolor = "0";

            string lumanoisecmono = "0";
            string bandingnoisemonochrome = "0";
            string residualnoisec = "0";
            string residualnoisemonochrome = "0";

            string colorAberrationSwitch = "0";
            string colorAberrationProfile = "2";
            string colorAberrationRed = "0";
            string colorAberrationBlue = "0";

            string defringeSwitch = "1";
            string defringeGreenHue = "0";
            string defringeGreenRange = "5";
            string defringeGreenFuzziness = "0";
            string defringeMagentaHue = "0";
            string defringeMagentaRange = "5";
            string defringeMagentaFuzziness = "0";

            string vignettingSwitch = "0";
            string vignettingMidpoint = "50";
            string vignettingAmount = "0";

            string monochromeToneRed = "0";
            string monochromeToneGreen = "0";
            string monochromeToneBlue = "0";

            string colorHPControl = "0";
            string monoHPControl = "0";

            string ghostremoval = "1";

            // トリミング情報
            string aspectRatio = "0";

            // RAWフォーマット
            string rawDataFormat = "0";

            // FOVb and DNG files use the X3F key group with a color or monochrome split; every
            // other file type falls to the JT branch at the bottom. eProcessMode is compared
            // against the enum values cast to float, so it must hold exactly one of those numbers
            // to be matched. A mode equal to neither color nor mono writes no mode-specific keys
            // but still writes the aspect ratio and raw format.
            if ((EmFileType.FOVb == imageFileInfo.FileType)
                || (EmFileType.DNG == imageFileInfo.FileType))
            {
                // カラー
                if ((float)EProcessMode.E_PROCESS_MODE_COLOR == stAdjustment.eProcessMode)
                {
                    // float.ToString without a format provider uses the current culture, so the
                    // decimal separator in the stored text follows the thread's culture at the
                    // time of saving.
                    strWork = stAdjustment.srExposureColor.ToString();
                    // Every store call in this method passes true as the third argument. The key
                    // constant alone selects the entry, so pairing a field with the wrong constant
                    // silently saves it under another setting.
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Brightness, strWork, true);

                    strVal1 = stAdjustment.srContrastColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Contrast, strVal1, true);

                    strVal2 = stAdjustment.srShadowColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Shadow, strVal2, true);

                    strVal3 = stAdjustment.srHighlightColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Hilight, strVal3, true);

                    strVal4 = stAdjustment.srSaturationColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Saturation, strVal4, true);

                    strVal5 = stAdjustment.srSharpnessColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Sharpness, strVal5, true);

                    strVal6 = stAdjustment.srX3FillLightColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_FillLight, strVal6, true);

                    // The RGB adjustment values go to the keys that
                    // AdjustmentParametersBrirerelXmlToStructFloatData reads back into
                    // usColorAdjustRed, usColorAdjustGreen and usColorAdjustBlue, keeping the save
                    // and load pairs matched field for field.
                    sRValue = stAdjustment.usColorAdjustRed.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorR, sRValue, true);

                    sGValue = stAdjustment.usColorAdjustGreen.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorG, sGValue, true);

                    sBValue = stAdjustment.usColorAdjustBlue.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorB, sBValue, true);

                    // DP0905 用追加
                    sRValue2 = stAdjustment.srHighlightCorrection.ToString();
                    // Highlight correction, white balance and color mode are written only in color
                    // mode. On load they are read only when the mode is not mono.
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_HilightCorrection, sRValue2, true);

                    // The preset is saved as the printed text of eWhiteBalancePreset. On load,
                    // floatParse writes it into the same field, so the key and field pairing must
                    // stay the same on both sides.
                    sGValue2 = stAdjustment.eWhiteBalancePreset.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_WhiteBalancePreset, sGValue2, true);

                    sBValue2 = stAdjustment.srWhiteBalanceTemperature.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_WhiteBalanceTemp, sBValue2, true);

                    // DP0828
                    strVal25 = stAdjustment.eColorMode.ToString();
                    // Color mode is saved from eColorMode. The preset methods move the same field
                    // to and from the entry's ColorMode, with an (int) cast on the way out.
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorMode, strVal25, true);

                    chromanoisecolor = stAdjustment.srChromaNoiseColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ChromaNoiseColor, chromanoisecolor, true);

                    lumalnoisecolor = stAdjustment.srLumaNoiseColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_LumaNoiseColor, lumalnoisecolor, true);

                    bandingnoisecolor = stAdjustment.srBandingNoiseColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_BandingNoiseColor, bandingnoisecolor, true);

                    residualnoisec = stAdjustment.srResidualColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ResidualNoiseColor, residualnoisec, true);

                    // Color aberration correction: the switch, the profile and the red and blue
                    // amounts. In color mode the load method fills the same four fields from these
                    // keys.
                    colorAberrationSwitch = stAdjustment.eColorAberrationSwitch.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorAberrationSwitch, colorAberrationSwitch, true);

                    colorAberrationProfile = stAdjustment.srColorAberrationProfile.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorAberrationProfile, colorAberrationProfile, true);

                    colorAberrationRed = stAdjustment.srColorAberrationRed.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorAberrationRed, colorAberrationRed, true);

                    colorAberrationBlue = stAdjustment.srColorAberrationBlue.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorAberrationBlue, colorAberrationBlue, true);

                    // Defringe settings are a switch plus hue, range and fuzziness for both green
                    // and magenta. Hue values come from the ss fields, and range and fuzziness
                    // come from the sr fields.
                    defringeSwitch = stAdjustment.eDefringeSwitch.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_DefringeSwitch, defringeSwitch, true);

                    defringeGreenHue = stAdjustment.ssDefringeGreenHue.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_DefringeGreenHue, defringeGreenHue, true);

                    defringeGreenRange = stAdjustment.srDefringeGreenRange.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_DefringeGreenRange, defringeGreenRange, true);

                    defringeGreenFuzziness = stAdjustment.srDefringeGreenFuzziness.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_DefringeGreenFuzziness, defringeGreenFuzziness, true);

                    defringeMagentaHue = stAdjustment.ssDefringeMagentaHue.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_DefringeMagentaHue, defringeMagentaHue, true);

                    defringeMagentaRange = stAdjustment.srDefringeMagentaRange.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_DefringeMagentaRange, defringeMagentaRange, true);

                    defringeMagentaFuzziness = stAdjustment.srDefringeMagentaFuzziness.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_DefringeMagentaFuzziness, defringeMagentaFuzziness, true);

                    // The color HPC switch and the removal color finish the color group. The
                    // monochrome HPC switch is written in the mono branch below.
                    colorHPControl = stAdjustment.bColorHPCorrectionSwitch.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Hpc, colorHPControl, true);

                    ghostremoval = stAdjustment.usGCRemovalColor.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_Ghost, ghostremoval, true);
                }
                // モノクロ
                else if ((float)EProcessMode.E_PROCESS_MODE_MONO == stAdjustment.eProcessMode)
                {
                    // Monochrome mode writes only the BW keys. Color keys already in the store
                    // keep whatever values they held, so changing mode and saving does not erase
                    // the other mode's saved settings.
                    strVal8 = stAdjustment.srExposureMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_BrightnessBW, strVal8, true);

                    strVal9 = stAdjustment.srContrastMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ContrasBWt, strVal9, true);

                    strVal10 = stAdjustment.srShadowMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ShadowBW, strVal10, true);

                    strVal11 = stAdjustment.srHighlightMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_HilightBW, strVal11, true);

                    strVal12 = stAdjustment.srSharpnessMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_SharpnessBW, strVal12, true);

                    strVal13 = stAdjustment.srX3FillLightMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_FillLightBW, strVal13, true);

                    // Mixing weights are saved under the ColorBW keys, separate from the
                    // color-mode RGB adjustment keys, so the two modes keep independent channel
                    // values.
                    strVal18 = stAdjustment.usColorMixingRed.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorBW_R, strVal18, true);

                    strVal19 = stAdjustment.usColorMixingGreen.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorBW_G, strVal19, true);

                    strVal20 = stAdjustment.usColorMixingBlue.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ColorBW_B, strVal20, true);

                    // The grain switch is saved as the printed value of usFilmGrainSwitch. The
                    // preset methods map this same field to and from a bool.
                    strWork = stAdjustment.usFilmGrainSwitch.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_GrainState, strWork, true);

                    strVal21 = stAdjustment.srFilmGrainSize.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_GrainSize, strVal21, true);

                    strVal22 = stAdjustment.srFilmGrainRoughness.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_GrainRoughness, strVal22, true);

                    lumanoisecmono = stAdjustment.srLumaNoiseMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_LumaNoiseMonochrome, lumanoisecmono, true);

                    bandingnoisemonochrome = stAdjustment.srBandingNoiseMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_BandingNoiseMonochrome, bandingnoisemonochrome, true);

                    residualnoisemonochrome = stAdjustment.srResidualMonochrome.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_ResidualNoiseMonochrome, residualnoisemonochrome, true);

                    // The vignetting switch, amount and midpoint are each saved under their own
                    // key. Like the tone keys that follow, they are written only for monochrome.
                    vignettingSwitch = stAdjustment.usVignettingEffectSwitch.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_VignettingEffectSwitch, vignettingSwitch, true);

                    vignettingAmount = stAdjustment.srVignettingEffectAmount.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_VignettingEffectAmount, vignettingAmount, true);

                    vignettingMidpoint = stAdjustment.srVignettingEffectMidpoint.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_VignettingEffectMidpoint, vignettingMidpoint, true);

                    // Tone red, green and blue come from the usMonochromeTone fields and are
                    // independent of the mixing weights saved above.
                    monochromeToneRed = stAdjustment.usMonochromeToneRed.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_MonochromeToneRed, monochromeToneRed, true);

                    monochromeToneGreen = stAdjustment.usMonochromeToneGreen.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_MonochromeToneGreen, monochromeToneGreen, true);

                    monochromeToneBlue = stAdjustment.usMonochromeToneBlue.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_MonochromeToneBlue, monochromeToneBlue, true);

                    // The monochrome HPC switch closes the mono group and is read back only in the
                    // mono branch of the load method.
                    monoHPControl = stAdjustment.bMonochromeHPCorrectionSwitch.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_HpcBW, monoHPControl, true);
                }

                // A DataFormat of 0 triggers a lookup through the MainProcess singleton before the
                // aspect ratio and raw format are derived, because both steps below read
                // imageFileInfo.DataFormat.
                if (imageFileInfo.DataFormat == 0)
                {
                    // ファイル情報がRawの場合、データフォーマットを取得する。
                    MainProcess.getInstance().getInputImageDataformat(imageFileInfo);
                }
                aspectRatio = ((int)LanveNorUtility.getAspectRateFromCropPos((ushort)Math.Abs(stAdjustment.usTrimmingRight - stAdjustment.usTrimmingLeft), (ushort)Math.Abs(stAdjustment.usTrimmingTop - stAdjustment.usTrimmingBottom), (uint)(ushort)stAdjustment.usDCCroppingRaw, imageFileInfo.DataFormat)).ToString();
                // The stored aspect ratio is the E_ASPECT_RATIO_SETTING that GetAspectRatioSetting
                // derives from the four trimming edges and the data format, cast to int and
                // printed. The edges themselves are not saved, so the load method rebuilds them
                // from this setting.
                aspectRatio = ((int)LanveNorUtility.GetAspectRatioSetting((ushort)stAdjustment.usTrimmingLeft, (ushort)stAdjustment.usTrimmingTop, (ushort)stAdjustment.usTrimmingRight, (ushort)stAdjustment.usTrimmingBottom, imageFileInfo.DataFormat)).ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_AspectRatio, aspectRatio, true);

                // The data format is saved next to the aspect ratio. On load it decides whether
                // the saved ratio is kept or replaced by a ratio chosen from the current file's
                // format.
                rawDataFormat = imageFileInfo.DataFormat.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_X3F_RawDataFormat, rawDataFormat, true);
            }

            else
            {
                // For files other than FOVb and DNG, only the JT color keys are written and
                // eProcessMode is ignored, so the mono fields of the structure are not saved for
                // these files.
                strWork = stAdjustment.srExposureColor.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_Brightness, strWork, true);

                strVal1 = stAdjustment.srContrastColor.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_Contrast, strVal1, true);

                strVal2 = stAdjustment.srShadowColor.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_Shadow, strVal2, true);

                strVal3 = stAdjustment.srHighlightColor.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_Hilight, strVal3, true);

                strVal4 = stAdjustment.srSaturationColor.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_Saturation, strVal4, true);

                strVal5 = stAdjustment.srSharpnessColor.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_Sharpness, strVal5, true);

                // The RGB adjustment for JT files uses the same structure fields as the X3F color
                // path but lands under separate keys, so the two file groups keep separate saved
                // values.
                sRValue = stAdjustment.usColorAdjustRed.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_ColorR, sRValue, true);

                sGValue = stAdjustment.usColorAdjustGreen.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_ColorG, sGValue, true);

                sBValue = stAdjustment.usColorAdjustBlue.ToString();
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(conststag_JT_ColorB, sBValue, true);
            }

        }

        /// <summary>
        /// spphotopro.xmlデータを調整パラメータ構造体データに変換する
        /// </summary>
        /// <param name="imageFileInfo">ファイル情報</param>
        /// <param name="stAdjustment">調整パラメータ構造体データ</param>
        public static void AdjustmentParametersBrirerelXmlToStructFloatData(ImageFileInfo imageFileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            // Loading mirrors saving: FOVb and DNG use the X3F keys, and everything else uses the
            // JT keys. The structure is updated in place through the ref parameter, and the fields
            // of the mode that is not read keep their previous values.
            if ((EmFileType.FOVb == imageFileInfo.FileType)
                || (EmFileType.DNG == imageFileInfo.FileType))
            {
                // Only an exact match with E_PROCESS_MODE_MONO reads the BW keys, and any other
                // mode value reads the color keys. The save method, by contrast, needs an exact
                // color match before it writes them.
                if ((float)EProcessMode.E_PROCESS_MODE_MONO == stAdjustment.eProcessMode)
                {
                    // モノクロ
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_BrightnessBW), out stAdjustment.srExposureMonochrome);
                    // Each out argument targets a field of the caller's structure directly. C#
                    // requires floatParse to assign its out parameter before returning normally,
                    // so each field is overwritten even when the key is missing; it is not left at
                    // its earlier value.
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ContrasBWt), out stAdjustment.srContrastMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ShadowBW), out stAdjustment.srShadowMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_HilightBW), out stAdjustment.srHighlightMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_SharpnessBW), out stAdjustment.srSharpnessMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_FillLightBW), out stAdjustment.srX3FillLightMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorBW_R), out stAdjustment.usColorMixingRed);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorBW_G), out stAdjustment.usColorMixingGreen);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorBW_B), out stAdjustment.usColorMixingBlue);
                    // The grain switch comes back as a float in usFilmGrainSwitch.
                    // AdjustmentParametersStructDataToSettingXmlBWData later treats any non-zero
                    // value there as on.
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_GrainState), out stAdjustment.usFilmGrainSwitch);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_GrainSize), out stAdjustment.srFilmGrainSize);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_GrainRoughness), out stAdjustment.srFilmGrainRoughness);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_LumaNoiseMonochrome), out stAdjustment.srLumaNoiseMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_BandingNoiseMonochrome), out stAdjustment.srBandingNoiseMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ResidualNoiseMonochrome), out stAdjustment.srResidualMonochrome);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_VignettingEffectSwitch), out stAdjustment.usVignettingEffectSwitch);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_VignettingEffectAmount), out stAdjustment.srVignettingEffectAmount);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_VignettingEffectMidpoint), out stAdjustment.srVignettingEffectMidpoint);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_MonochromeToneRed), out stAdjustment.usMonochromeToneRed);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_MonochromeToneGreen), out stAdjustment.usMonochromeToneGreen);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_MonochromeToneBlue), out stAdjustment.usMonochromeToneBlue);
                    // The monochrome HPC switch is the last mono key read. The color HPC switch
                    // and removal color are read only in the color branch.
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_HpcBW), out stAdjustment.bMonochromeHPCorrectionSwitch);
                }
                else
                {

                    // カラー
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Brightness), out stAdjustment.srExposureColor);
                    // The color branch reads tone, RGB adjustment, white balance, color mode,
                    // noise, aberration, defringe, HPC and removal color, the same set the save
                    // method writes in color mode.
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Contrast), out stAdjustment.srContrastColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Shadow), out stAdjustment.srShadowColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Hilight), out stAdjustment.srHighlightColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Saturation), out stAdjustment.srSaturationColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Sharpness), out stAdjustment.srSharpnessColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_FillLight), out stAdjustment.srX3FillLightColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorR), out stAdjustment.usColorAdjustRed);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorG), out stAdjustment.usColorAdjustGreen);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorB), out stAdjustment.usColorAdjustBlue);

                    // DP0905 用追加
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_WhiteBalanceTemp), out stAdjustment.srWhiteBalanceTemperature);
                    // The preset is parsed back into eWhiteBalancePreset, the field the save side
                    // printed.
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_WhiteBalancePreset), out stAdjustment.eWhiteBalancePreset);

                    // DP0828
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorMode), out stAdjustment.eColorMode);
                    // Highlight correction is read here together with the noise settings, although
                    // the save method writes it next to white balance. Each value is fetched by
                    // its own key, so the two orders need not match.
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_HilightCorrection), out stAdjustment.srHighlightCorrection);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ChromaNoiseColor), out stAdjustment.srChromaNoiseColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_LumaNoiseColor), out stAdjustment.srLumaNoiseColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_BandingNoiseColor), out stAdjustment.srBandingNoiseColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ResidualNoiseColor), out stAdjustment.srResidualColor);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorAberrationSwitch), out stAdjustment.eColorAberrationSwitch);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorAberrationProfile), out stAdjustment.srColorAberrationProfile);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorAberrationRed), out stAdjustment.srColorAberrationRed);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_ColorAberrationBlue), out stAdjustment.srColorAberrationBlue);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_DefringeSwitch), out stAdjustment.eDefringeSwitch);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_DefringeGreenHue), out stAdjustment.ssDefringeGreenHue);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_DefringeGreenRange), out stAdjustment.srDefringeGreenRange);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_DefringeGreenFuzziness), out stAdjustment.srDefringeGreenFuzziness);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_DefringeMagentaHue), out stAdjustment.ssDefringeMagentaHue);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_DefringeMagentaRange), out stAdjustment.srDefringeMagentaRange);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_DefringeMagentaFuzziness), out stAdjustment.srDefringeMagentaFuzziness);

                    // The HPC switch and removal color are read last in the color branch.
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Hpc), out stAdjustment.bColorHPCorrectionSwitch);
                    LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_Ghost), out stAdjustment.usGCRemovalColor);
                }

                // The saved aspect ratio is parsed as an int and cast straight to
                // E_ASPECT_RATIO_SETTING, so any stored integer becomes an enum value. It may
                // still be replaced by the switch below.
                string strWork = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_AspectRatio);
                int iWork = 0;
                // int.TryParse sets its out value to 0 when parsing fails, so a missing or
                // malformed entry gives setting 0.
                int.TryParse(strWork, out iWork);
                E_ASPECT_RATIO_SETTING eAspectRatio = (E_ASPECT_RATIO_SETTING)iWork;

               // The raw data format saved alongside the ratio is parsed the same way. A failure
               // again gives 0.
               string strWork1 = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3F_RawDataFormat);
                int iWork1 = 0;
                int.TryParse(strWork1, out iWork1);

                // This switch decides the final ratio from the saved format and the current file's
                // DataFormat. For example, saved DP with current TIFF_1_CROP_ON gives 16:9, and
                // saved DP with current MERRILL gives 3:2. The ratio read from the store survives
                // only when the saved format is neither MERRILL nor DP and the current format is
                // none of MERRILL, DP, TIFF_1_CROP_ON or TIFF_2_CROP_ON.
                switch (iWork1)
                {
                    // When the saved format is MERRILL or DP, every inner case assigns a ratio, so
                    // the ratio parsed from the store is always replaced in this branch.
                    case (int)DataFormat.MERRILL:
                    case (int)DataFormat.DP:
                        {
                            // The current format is compared as uint here, while the outer switch
                            // compares the parsed saved format as int.
                            switch (imageFileInfo.DataFormat)
                            {
                                case (uint)DataFormat.MERRILL:
                                case (uint)DataFormat.DP:
                                    eAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                                    break;

                                // Both cropped TIFF formats map to 16:9, whichever branch of the
                                // outer switch is taken.
                                case (uint)DataFormat.TIFF_1_CROP_ON:
                                case (uint)DataFormat.TIFF_2_CROP_ON:
                                    eAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9;
                                    break;

                                // Any other current format falls back to 3:2 in this branch.
                                default:
                                    eAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                                    break;
                            }
                        }
                        break;
                    // Any other saved value lands here. This includes the 0 left by a failed
                    // parse, whenever 0 is not the value of MERRILL or DP.
                    default:
                        {
                            // This applies the same mapping for the four named current formats but
                            // has no default case, so any other current format keeps eAspectRatio
                            // as parsed from the store.
                            switch (imageFileInfo.DataFormat)
                            {
                                case (uint)DataFormat.MERRILL:
                                case (uint)DataFormat.DP:
                                    eAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                                    break;

                                case (uint)DataFormat.TIFF_1_CROP_ON:
                                case (uint)DataFormat.TIFF_2_CROP_ON:
                                    eAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9;
                                    break;
                            }
                        }
                        break;
                }

                // The edges start at 0 and are filled by getCropPosFromAspectRate from the chosen
                // ratio and the image rows and columns in the file header. Rows are passed before
                // columns.
                ushort usTrimmingLeft = 0;
                ushort usTrimmingTop = 0;
                ushort usTrimmingRight = 0;
                ushort usTrimmingBottom = 0;
                // アスペクト比指定からトリミング範囲決定
                LanveNorUtility.getCropPosFromAspectRate((int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns, eAspectRatio, ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                // The rebuilt edges replace those in the structure. eAspectRatioEnum records the
                // ratio as an int, and the preset methods reuse it when a preset asks to keep the
                // current ratio.
                stAdjustment.usTrimmingLeft = usTrimmingLeft;
                stAdjustment.usTrimmingTop = usTrimmingTop;
                stAdjustment.usTrimmingRight = usTrimmingRight;
                stAdjustment.usTrimmingBottom = usTrimmingBottom;
                stAdjustment.eAspectRatioEnum = (int)eAspectRatio;
            }
            else
            {
                // カラー  
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_Brightness), out stAdjustment.srExposureColor);
                // JT files read only the nine color keys. Trimming, aspect ratio and all mono
                // fields stay as they were in the structure.
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_Contrast), out stAdjustment.srContrastColor);
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_Shadow), out stAdjustment.srShadowColor);
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_Hilight), out stAdjustment.srHighlightColor);
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_Saturation), out stAdjustment.srSaturationColor);
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_Sharpness), out stAdjustment.srSharpnessColor);
                // The JT RGB keys fill the same usColorAdjust fields as the X3F color path.
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_ColorR), out stAdjustment.usColorAdjustRed);
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_ColorG), out stAdjustment.usColorAdjustGreen);
                LanveNorUtility.floatParse(PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(conststag_JT_ColorB), out stAdjustment.usColorAdjustBlue);
            }
        }

        /// <summary>
        /// 調整値設定ファイル、カラー調整情報格納構造体データを調整パラメータ構造体データに変換する
        /// </summary>
        /// <param name="colorEntry">カラー調整情報格納構造体データ</param>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="stAdjustment">調整パラメータ構造体データ</param>
        public static void AdjustmentParametersSettingXmlColorToStructFloatData(CustomAdjustColorEntry colorEntry, ImageFileInfo fileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            // カラー
            stAdjustment.srExposureColor = colorEntry.Exposure;
            // Preset values are copied field by field into the color fields. The mono fields of
            // the structure are untouched, so applying a color preset keeps the current monochrome
            // settings.
            stAdjustment.srContrastColor = colorEntry.Contrast;
            // The preset's Blackness maps to srShadowColor, the field saved under the Shadow key.
            stAdjustment.srShadowColor = colorEntry.Blackness;
            stAdjustment.srHighlightColor = colorEntry.Highlight;
            stAdjustment.srSaturationColor = colorEntry.Saturation;
            stAdjustment.srSharpnessColor = colorEntry.Sharpness;
            stAdjustment.srX3FillLightColor = colorEntry.FillLight;
            stAdjustment.usColorAdjustRed = colorEntry.ColorAdjustR;
            stAdjustment.usColorAdjustGreen = colorEntry.ColorAdjustG;
            stAdjustment.usColorAdjustBlue = colorEntry.ColorAdjustB;
            // WhiteBalance, ColorMode, ColorAberrationSW and DefringeSW are assigned here from the
            // entry. The reverse method writes them back with (int) casts.
            stAdjustment.eWhiteBalancePreset = colorEntry.WhiteBalance;
            stAdjustment.srWhiteBalanceTemperature = colorEntry.ColorTemp;
            stAdjustment.eColorMode = colorEntry.ColorMode;
            stAdjustment.srHighlightCorrection = colorEntry.HilightCorrection;
            stAdjustment.srChromaNoiseColor = colorEntry.ChromaNoise;
            stAdjustment.srLumaNoiseColor = colorEntry.LumaNoise;
            stAdjustment.srBandingNoiseColor = colorEntry.BandingNoise;
            stAdjustment.srResidualColor = colorEntry.ResidualNoise;
            stAdjustment.eColorAberrationSwitch = colorEntry.ColorAberrationSW;
            stAdjustment.srColorAberrationProfile = colorEntry.ColorAberrationProfile;
            stAdjustment.srColorAberrationRed = colorEntry.ColorAberrationRed;
            stAdjustment.srColorAberrationBlue = colorEntry.ColorAberrationBlue;
            stAdjustment.eDefringeSwitch = colorEntry.DefringeSW;
            stAdjustment.ssDefringeGreenHue = colorEntry.DefringeGreenHue;
            stAdjustment.srDefringeGreenRange = colorEntry.DefringeGreenRange;
            stAdjustment.srDefringeGreenFuzziness = colorEntry.DefringeGreenFuzziness;
            stAdjustment.ssDefringeMagentaHue = colorEntry.DefringeMagentaHue;
            stAdjustment.srDefringeMagentaRange = colorEntry.DefringeMagentaRange;
            stAdjustment.srDefringeMagentaFuzziness = colorEntry.DefringeMagentaFuzziness;

            // A preset ratio of E_ASPECT_RATIO_UNKNOWN stands for the previous setting and is
            // handled just below. Any other value is used as given.
            E_ASPECT_RATIO_SETTING eAspectRatio = (E_ASPECT_RATIO_SETTING)colorEntry.AspectRatioEnum;
            // 「前回」設定を選択時は、現行のアスペクト比設定を維持する(これにより、プリセット切替時にアスペクト比が切り替わるのを回避)
            // stAdjustmentに格納されているアスペクト比を使用するようにする。
            if (E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN == eAspectRatio)
            {
                eAspectRatio = (E_ASPECT_RATIO_SETTING)stAdjustment.eAspectRatioEnum;
            }
            // The edges are recomputed from the image size in fileInfo's header, so applying a
            // preset replaces the current trimming with the edges computed for the ratio. For
            // example, an UNKNOWN preset ratio with the structure holding 16:9 rebuilds the edges
            // for 16:9.
            ushort usTrimmingLeft = 0;
            ushort usTrimmingTop = 0;
            ushort usTrimmingRight = 0;
            ushort usTrimmingBottom = 0;
            // アスペクト比指定からトリミング範囲決定
            LanveNorUtility.getCropPosFromAspectRate((int)fileInfo.FileHeader.imageRows, (int)fileInfo.FileHeader.imageColumns, eAspectRatio, ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
            // Writing eAspectRatioEnum back keeps it equal to the ratio the edges were built from,
            // including when that ratio came from the structure itself.
            stAdjustment.usTrimmingLeft = usTrimmingLeft;
            stAdjustment.usTrimmingTop = usTrimmingTop;
            stAdjustment.usTrimmingRight = usTrimmingRight;
            stAdjustment.usTrimmingBottom = usTrimmingBottom;
            stAdjustment.eAspectRatioEnum = (int)eAspectRatio;
            // The HPC switch and removal color are copied after the trimming step and do not
            // depend on it.
            stAdjustment.bColorHPCorrectionSwitch = colorEntry.HP_Correction;
            stAdjustment.usGCRemovalColor = colorEntry.GCRemovalColor;
        }

        /// <summary>
        /// 調整値設定ファイル、モノクロ調整情報格納構造体データを調整パラメータ構造体データに変換する
        /// </summary>
        /// <param name="BWEntry">モノクロ調整情報格納構造体データ</param>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="stAdjustment">調整パラメータ構造体データ</param>
        public static void AdjustmentParametersSettingXmlBWToStructFloatData(CustomAdjustBWEntry BWEntry, ImageFileInfo fileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            // モノクロ
            stAdjustment.srExposureMonochrome = BWEntry.Exposure;
            // BW preset fields go only to the monochrome fields. The color fields and the color
            // HPC switch are left untouched.
            stAdjustment.srContrastMonochrome = BWEntry.Contrast;
            // Blackness maps to the monochrome shadow field, as it does for color.
            stAdjustment.srShadowMonochrome = BWEntry.Blackness;
            stAdjustment.srHighlightMonochrome = BWEntry.Highlight;
            stAdjustment.srSharpnessMonochrome = BWEntry.Sharpness;
            stAdjustment.srX3FillLightMonochrome = BWEntry.FillLight;
            // In a BW entry, ColorAdjustR, ColorAdjustG and ColorAdjustB are the monochrome mixing
            // weights, not the color adjustment fields.
            stAdjustment.usColorMixingRed = BWEntry.ColorAdjustR;
            stAdjustment.usColorMixingGreen = BWEntry.ColorAdjustG;
            stAdjustment.usColorMixingBlue = BWEntry.ColorAdjustB;
            // The bool grain state becomes 0.0f or 1.0f. The reverse method maps 0 to false and
            // anything else to true, so a switch value of 0.5 is saved as true and comes back as
            // 1.0 when the preset is applied again.
            if (false == BWEntry.State)
            {
                stAdjustment.usFilmGrainSwitch = 0.0f;
            }
            else
            {
                stAdjustment.usFilmGrainSwitch = 1.0f;
            }
            stAdjustment.srFilmGrainSize = BWEntry.Size;
            stAdjustment.srFilmGrainRoughness = BWEntry.Roughness;
            stAdjustment.srLumaNoiseMonochrome = BWEntry.LumaNoiseBW;
            stAdjustment.srBandingNoiseMonochrome = BWEntry.BandingNoiseBW;
            stAdjustment.srResidualMonochrome = BWEntry.ResidualNoiseBW;
            // VignettingSwitch is copied without conversion, unlike the grain state above.
            stAdjustment.usVignettingEffectSwitch = BWEntry.VignettingSwitch;
            stAdjustment.srVignettingEffectMidpoint = BWEntry.VignettingMidPoint;
            stAdjustment.srVignettingEffectAmount = BWEntry.VignettingAmount;
            stAdjustment.usMonochromeToneRed = BWEntry.ToneR;
            stAdjustment.usMonochromeToneGreen = BWEntry.ToneG;
            stAdjustment.usMonochromeToneBlue = BWEntry.ToneB;

            // As with the color preset, "previous" keeps the ratio already held in stAdjustment.
            E_ASPECT_RATIO_SETTING eAspectRatio = (E_ASPECT_RATIO_SETTING)BWEntry.AspectRatioEnum;
            if (E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN == eAspectRatio)
            {
                eAspectRatio = (E_ASPECT_RATIO_SETTING)stAdjustment.eAspectRatioEnum;
            }
            // This is the same trimming rebuild as for the color preset, using fileInfo's header
            // rows and columns and the resolved ratio.
            ushort usTrimmingLeft = 0;
            ushort usTrimmingTop = 0;
            ushort usTrimmingRight = 0;
            ushort usTrimmingBottom = 0;
            // アスペクト比指定からトリミング範囲決定
            LanveNorUtility.getCropPosFromAspectRate((int)fileInfo.FileHeader.imageRows, (int)fileInfo.FileHeader.imageColumns, eAspectRatio, ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
            stAdjustment.usTrimmingLeft = usTrimmingLeft;
            stAdjustment.usTrimmingTop = usTrimmingTop;
            stAdjustment.usTrimmingRight = usTrimmingRight;
            stAdjustment.usTrimmingBottom = usTrimmingBottom;
            stAdjustment.eAspectRatioEnum = (int)eAspectRatio;
            // Only the monochrome HPC switch is set, because BW presets carry no removal color.
            stAdjustment.bMonochromeHPCorrectionSwitch = BWEntry.HP_CorrectionBW;
        }

        /// <summary>
        /// 調整パラメータ構造体データを調整値設定ファイル、カラー調整情報格納構造体データに変換する
        /// </summary>
        /// <param name="stAdjustment">調整パラメータ構造体データ</param>
        /// <param name="colorEntry">カラー調整情報格納構造体データ</param>
        public static void AdjustmentParametersStructDataToSettingXmlColorData(StructAdjustmentParametersFloat stAdjustment, ref CustomAdjustColorEntry colorEntry)
        {
            // Copies the color fields of the structure into the preset entry. Each member set here
            // is read back by AdjustmentParametersSettingXmlColorToStructFloatData, so saving and
            // then applying a preset restores them, except that trimming is rebuilt from the
            // ratio.
            colorEntry.Exposure = stAdjustment.srExposureColor;
            colorEntry.Contrast = stAdjustment.srContrastColor;
            // srShadowColor is saved as Blackness, mirroring the apply method.
            colorEntry.Blackness = stAdjustment.srShadowColor;
            colorEntry.Highlight = stAdjustment.srHighlightColor;
            colorEntry.Saturation = stAdjustment.srSaturationColor;
            colorEntry.Sharpness = stAdjustment.srSharpnessColor;
            colorEntry.FillLight = stAdjustment.srX3FillLightColor;
            colorEntry.ColorAdjustR = stAdjustment.usColorAdjustRed;
            colorEntry.ColorAdjustG = stAdjustment.usColorAdjustGreen;
            colorEntry.ColorAdjustB = stAdjustment.usColorAdjustBlue;
            // If these fields hold a fractional float, the (int) cast truncates toward zero, so
            // 2.7 would be saved as 2.
            colorEntry.WhiteBalance = (int)stAdjustment.eWhiteBalancePreset;
            colorEntry.ColorTemp = stAdjustment.srWhiteBalanceTemperature;
            colorEntry.ColorMode = (int)stAdjustment.eColorMode;
            colorEntry.HilightCorrection = stAdjustment.srHighlightCorrection;
            colorEntry.ChromaNoise = stAdjustment.srChromaNoiseColor;
            colorEntry.LumaNoise = stAdjustment.srLumaNoiseColor;
            colorEntry.BandingNoise = stAdjustment.srBandingNoiseColor;
            colorEntry.ResidualNoise = stAdjustment.srResidualColor;
            colorEntry.ColorAberrationSW = (int)stAdjustment.eColorAberrationSwitch;
            colorEntry.ColorAberrationProfile = stAdjustment.srColorAberrationProfile;
            colorEntry.ColorAberrationRed = stAdjustment.srColorAberrationRed;
            colorEntry.ColorAberrationBlue = stAdjustment.srColorAberrationBlue;
            colorEntry.DefringeSW = (int)stAdjustment.eDefringeSwitch;
            colorEntry.DefringeGreenHue = stAdjustment.ssDefringeGreenHue;
            colorEntry.DefringeGreenRange = stAdjustment.srDefringeGreenRange;
            colorEntry.DefringeGreenFuzziness = stAdjustment.srDefringeGreenFuzziness;
            colorEntry.DefringeMagentaHue = stAdjustment.ssDefringeMagentaHue;
            colorEntry.DefringeMagentaRange = stAdjustment.srDefringeMagentaRange;
            colorEntry.DefringeMagentaFuzziness = stAdjustment.srDefringeMagentaFuzziness;
            // Only the ratio is saved, not the trimming edges. Applying the preset rebuilds the
            // edges from it, or keeps the current ratio if it is UNKNOWN.
            colorEntry.AspectRatioEnum = (int)stAdjustment.eAspectRatioEnum;
            colorEntry.HP_Correction = stAdjustment.bColorHPCorrectionSwitch;
            colorEntry.GCRemovalColor = stAdjustment.usGCRemovalColor;
        }

        /// <summary>
        /// 調整パラメータ構造体データを調整値設定ファイル、モノクロ調整情報格納構造体データに変換する
        /// </summary>
        /// <param name="stAdjustment">調整パラメータ構造体データ</param>
        /// <param name="BWEntry">モノクロ調整情報格納構造体データ</param>
        public static void AdjustmentParametersStructDataToSettingXmlBWData(StructAdjustmentParametersFloat stAdjustment, ref CustomAdjustBWEntry BWEntry)
        {
            // Monochrome fields go back into the BW entry, each to the member the apply method
            // reads from.
            BWEntry.Exposure = stAdjustment.srExposureMonochrome;
            BWEntry.Contrast = stAdjustment.srContrastMonochrome;
            BWEntry.Blackness = stAdjustment.srShadowMonochrome;
            BWEntry.Highlight = stAdjustment.srHighlightMonochrome;
            BWEntry.Sharpness = stAdjustment.srSharpnessMonochrome;
            BWEntry.FillLight = stAdjustment.srX3FillLightMonochrome;
            BWEntry.ColorAdjustR = stAdjustment.usColorMixingRed;
            BWEntry.ColorAdjustG = stAdjustment.usColorMixingGreen;
            BWEntry.ColorAdjustB = stAdjustment.usColorMixingBlue;
            // Only exactly 0.0 maps to false. Any other grain switch value, positive or negative,
            // counts as on.
            if (0.0 == stAdjustment.usFilmGrainSwitch)
            {
                BWEntry.State = false;
            }
            else
            {
                BWEntry.State = true;
            }
            BWEntry.Size = stAdjustment.srFilmGrainSize;
            BWEntry.Roughness = stAdjustment.srFilmGrainRoughness;
            BWEntry.LumaNoiseBW = stAdjustment.srLumaNoiseMonochrome;
            BWEntry.BandingNoiseBW = stAdjustment.srBandingNoiseMonochrome;
            BWEntry.ResidualNoiseBW = stAdjustment.srResidualMonochrome;
            // Vignetting switch, midpoint and amount are copied as they are, with no bool
            // conversion.
            BWEntry.VignettingSwitch = stAdjustment.usVignettingEffectSwitch;
            BWEntry.VignettingMidPoint = stAdjustment.srVignettingEffectMidpoint;
            BWEntry.VignettingAmount = stAdjustment.srVignettingEffectAmount;
            BWEntry.ToneR = stAdjustment.usMonochromeToneRed;
            BWEntry.ToneG = stAdjustment.usMonochromeToneGreen;
            BWEntry.ToneB = stAdjustment.usMonochromeToneBlue;
            // The ratio and the monochrome HPC switch close the entry. As with the color entry, no
            // trimming edges are stored.
            BWEntry.AspectRatioEnum = (int)stAdjustment.eAspectRatioEnum;
            BWEntry.HP_CorrectionBW = stAdjustment.bMonochromeHPCorrectionSwitch;
        }

    }
}
