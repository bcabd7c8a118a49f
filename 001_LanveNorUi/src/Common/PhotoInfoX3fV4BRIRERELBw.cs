/*
 * Monochrome variant of the X3F photo-information tables and of its adjustment-value loading.
 * Field initializers build the setting labels and display-format callbacks, and the constructor
 * copies them into the inherited _base slots. The constructor then picks the SPPA APD number from
 * the image's last monochrome SPPA section. setAdjustParam reads the current adjustments from the
 * SPPA STANDARD section and the shooting-time values from the file header, both in monochrome
 * process mode, and returns the header values through shootingAdjust.
 */
using Microsoft.VisualBasic;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Main.MainProcess;


namespace LanveNor.Ui.Common
{
    class PhotoInfoX3fV4BRIRERELBw:PhotoInfoX3fV4Bw
    {
        #region 定義部 
        /// <summary>
        /// Holds 22 entries, the same count as m_cbX3FInfoArray. The first nine labels and the last
        /// one name the same setting as the callback at the same position; several other positions
        /// hold StringTextEnums.UNKNOWN.
        /// </summary>
        protected object[] m_eX3fSettingColumn1 = new object[] { StringTextEnums.tPHOTO_INFO_X3F_RESIDUAL_NOISE_MONO, StringTextEnums.tPHOTO_INFO_X3F_EXPOSURE_MONO, StringTextEnums.tPHOTO_INFO_X3F_CONTRAST_MONO, StringTextEnums.tPHOTO_INFO_X3F_SHADOW_MONO, StringTextEnums.tPHOTO_INFO_X3F_HIGHLIGHT_MONO, StringTextEnums.tPHOTO_INFO_X3F_SHARPNESS_MONO, StringTextEnums.tPHOTO_INFO_X3F_FILL_LIGHT_MONO, StringTextEnums.tPHOTO_INFO_X3F_HIGHLIGHT_PIXEL, StringTextEnums.tPHOTO_INFO_X3F_TONE_CURVE_RANGE, StringTextEnums.UNKNOWN, StringTextEnums.UNKNOWN, StringTextEnums.UNKNOWN, StringTextEnums.UNKNOWN, StringTextEnums.tPHOTO_INFO_X3F_COLOR_ANALYSIS_RATIO, StringTextEnums.tPHOTO_INFO_X3F_COLOR_INTENSITY, StringTextEnums.UNKNOWN, StringTextEnums.tPHOTO_INFO_X3F_NOISE_REDUCTION_LUMA, StringTextEnums.UNKNOWN, StringTextEnums.tPHOTO_INFO_X3F_NOISE_REDUCTION_BANDING, StringTextEnums.UNKNOWN, StringTextEnums.tPHOTO_INFO_X3F_DEFRINGE_GREEN, StringTextEnums.tPHOTO_INFO_X3F_ASPECT_RATIO };
        /// <summary>
        /// Every entry is the literal 0xFFFFFFFF, which does not fit in int, so each is boxed as
        /// uint.
        /// </summary>
        protected object[] m_eX3fSettingColumn2 = new object[] { 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFFF };
        /// <summary>
        /// Columns 3 to 7 are zero-length arrays, not null, so the _base slots they are copied into
        /// hold an array.
        /// </summary>
        protected object[] m_eX3fSettingColumn3 = new object[0];
        protected object[] m_eX3fSettingColumn4 = new object[0];
        protected object[] m_eX3fSettingColumn5 = new object[0];
        protected object[] m_eX3fSettingColumn6 = new object[0];
        protected object[] m_eX3fSettingColumn7 = new object[0];
        /// <summary>
        /// m_dispConv can be used in a field initializer only if it is static, so every instance
        /// binds these method groups to that one shared object. Each method group converts
        /// implicitly to cbDisplayFormatX3F.
        /// </summary>
        protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormatX3F[] { m_dispConv.createDisplayValue_ResidualNoiseMono, m_dispConv.createDisplayValue_ExposureMono, m_dispConv.createDisplayValue_ContrastMono, m_dispConv.createDisplayValue_ShadowMono, m_dispConv.createDisplayValue_HighlightMono, m_dispConv.createDisplayValue_SharpnessMono, m_dispConv.createDisplayValue_X3FillLightMono, m_dispConv.createDisplayValue_HighlightPixcelX3F, m_dispConv.createDisplayValue_ToneCurveRange, m_dispConv.createDisplayValue_ToneCurveShadow, m_dispConv.createDisplayValue_ToneCurveDark, m_dispConv.createDisplayValue_ToneCurveLight, m_dispConv.createDisplayValue_ToneCurveHighLight, m_dispConv.createDisplayValue_BWColorMixingMono, m_dispConv.createDisplayValue_BWFilmGrainSizeMono, m_dispConv.createDisplayValue_BWFilmGrainRoughnessMono, m_dispConv.createDisplayValue_NoiseReductionLumaMono, m_dispConv.createDisplayValue_NoiseReductionBandingMono, m_dispConv.createDisplayValue_VignettingPositionMono, m_dispConv.createDisplayValue_VignettingAdjustMono, m_dispConv.createDisplayValue_BWTorningMono, m_dispConv.createDisplayValue_AspectRatioX3F };
        #endregion
        public PhotoInfoX3fV4BRIRERELBw(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
            : base(clsImageFileInfo, eInfoKind)
        {
            // This body runs only after the base constructor returns, so the base constructor
            // still sees its own _base contents. m_ePhotoInfoColumn2 and 3 are not declared in
            // this class, so the inherited tables are reused here.
            m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;
            m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;

            m_eX3fSettingColumn1_base = m_eX3fSettingColumn1;
            m_eX3fSettingColumn2_base = m_eX3fSettingColumn2;
            m_eX3fSettingColumn3_base = m_eX3fSettingColumn3;
            m_eX3fSettingColumn4_base = m_eX3fSettingColumn4;
            m_eX3fSettingColumn5_base = m_eX3fSettingColumn5;
            m_eX3fSettingColumn6_base = m_eX3fSettingColumn6;
            m_eX3fSettingColumn7_base = m_eX3fSettingColumn7;
            m_cbX3FInfoArray_base = m_cbX3FInfoArray;

            var MainClass = LanveNor.Main.MainProcess.MainProcess.getInstance();

            // 「調整結果」[TAB]のCcolumn2に表示する調整項目テーブルの調整項目APDNo.を設定します。
            var eAbdType = MainClass.getSppaLastSection(clsImageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);

            // For example, E_SPPA_GROUP_3 gives 0x230000 and E_SPPA_GROUP_2 gives 0x220000.
            // E_SPPA_GROUP_1 and every other value fall to the default, 0x210000, so
            // m_uiSppaApdNumber is set on every path.
            switch (eAbdType)
            {
                case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2: m_uiSppaApdNumber = 0x220000; break;    // ECOモード用
                case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3: m_uiSppaApdNumber = 0x230000; break;        // GRAINYモード用
                default: m_uiSppaApdNumber = 0x210000; break;     // STANDARDモード用
            }

            // This only clears the local reference; the instance returned by getInstance is
            // unaffected.
            MainClass = null;
        }
        #region ヘルパメソッド 
        /// <summary>
        /// 画像の調整値設定処理を行います。
        /// </summary>
        /// <param name="stAdjust">[IN/OUT] 画像データ</param>
        protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjust)
        {
            // A new AdjustmentParametersIF is created for this image on each call and released
            // with Dispose before the method returns.
            var adjustmentCal = new AdjustmentParametersIF(m_clsImageFileInfo);

            // The section must be chosen before the SPPA read below, which takes adjustmentCal as
            // its source.
            adjustmentCal.setBrirerelSection(E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1); // STANDARDで固定⇒グルーピング先のセクションに貼っていなくても調整値を読む
            var MainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();

            // 画像の調整値(SPPA対応)を取得
            stAdjust.eProcessMode = (float)EProcessMode.E_PROCESS_MODE_MONO;  // STANDARDのセクションを参照しているので、stAdjust.eProcessModeを事前に再設定しないと、literaの補正が入る
            // stAdjust is filled from the STANDARD section selected above.
            MainProcess.getAdjustmentParametersFromSppa(adjustmentCal, ref stAdjust);

            // 撮影時の調整値
            StructAdjustmentParametersFloat stAdjustShooting = new StructAdjustmentParametersFloat();
            // Set to the monochrome mode for the same reason as stAdjust, so the header read uses the same
            // process mode and the two results can be compared.
            stAdjustShooting.eProcessMode = (float)EProcessMode.E_PROCESS_MODE_MONO;
            // The values are read into a fresh struct so that stAdjust, already filled from SPPA,
            // is not overwritten.
            MainProcess.getAdjustmentParametersFromHeader(adjustmentCal, ref stAdjustShooting);
            // Assigning the struct makes shootingAdjust non-null, so after a normal return the
            // caller has shooting-time values to set beside stAdjust.
            shootingAdjust = stAdjustShooting;

            adjustmentCal.Dispose();

            MainProcess = null;
        }
        #endregion
    }
}
