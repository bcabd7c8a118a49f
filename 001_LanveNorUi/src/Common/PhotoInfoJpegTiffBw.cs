/*
 * Builds the info-table layout for black-and-white JPEG or TIFF images, together with their X3F
 * development settings, on top of PhotoInfoImageBase. The constructor fills parallel arrays of tag
 * IDs, label string IDs and display-converter delegates, then hands them to the inherited _base
 * fields. It then edits those fields when the file carries a PPA tag, swapping the resolution tag
 * and converter, and stores the SPPA group number for mono processing. setAdjustParam is
 * independent of the tables: it loads adjustment parameters from the file header and then
 * overwrites their two version fields with values read from the file.
 */
using System;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Main.MainProcess;
using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{

    /// <summary>
    /// Every array is created in the constructor, so each instance owns its own tables, and the
    /// resolution swaps below change only this instance's column 2 through
    /// m_ePhotoInfoColumn2_base.
    /// </summary>
    internal class PhotoInfoJpegTiffBw : PhotoInfoImageBase
    {
        #region "Attributes"

        //General
        protected object[] m_ePhotoInfoColumn2;

        /// <summary>
        /// Second value per general-info row, with the same 23 entries as m_ePhotoInfoColumn2. All
        /// but three rows hold ITEM_NOADD_ID; the three tags sit at the index of a related column 2
        /// tag: 35mm focal length beside focal length, lens range beside lens model, and camera
        /// serial beside model.
        /// </summary>
        protected object[] m_ePhotoInfoColumn3;

        // X3F setting
        protected object[] m_eX3fSettingColumn1;
        /// <summary>
        /// Each X3F settings column filled below has 37 entries, one per row, matching
        /// m_cbX3FInfoArray, so index i of each array describes the same row.
        /// </summary>
        protected object[] m_eX3fSettingColumn2;
        protected object[] m_eX3fSettingColumn3;
        protected object[] m_eX3fSettingColumn4;
        protected object[] m_eX3fSettingColumn5;
        protected object[] m_eX3fSettingColumn6;
        protected object[] m_eX3fSettingColumn7;
        /// <summary>
        /// One converter per X3F row. Index 33, for example, pairs the aspect-ratio label in column
        /// 1, the JPEG aspect-ratio tag in column 2 and createDisplayValue_AspectRatioJPEG.
        /// </summary>
        protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray;

        #endregion

        #region "Constructor/Destructor"

        public PhotoInfoJpegTiffBw(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
            : base(clsImageFileInfo, eInfoKind)
        {
            // Indices 4 and 5 hold ITEM_NOSUPPORT_ID instead of a tag, which keeps the later rows
            // aligned with m_ePhotoInfoColumn3. TAG_PROP_RESOLUTION at index 13 may be replaced
            // further down when an X3F PPA tag is present.
            m_ePhotoInfoColumn2 = new object[] {
                EmTagID.TAG_DATETIME,
                EmTagID.TAG_EXPOSUREMODE,
                EmTagID.TAG_EXPOSUREBIASVALUE,
                EmTagID.TAG_PROP_ISO,
                ITEM_NOSUPPORT_ID,
                ITEM_NOSUPPORT_ID,
                EmTagID.TAG_FLASH,
                EmTagID.TAG_EXPOSURETIME,
                EmTagID.TAG_FNUMBER,
                EmTagID.TAG_METERINGMODE,
                EmTagID.TAG_PROP_AFMODE,
                EmTagID.TAG_FOCALLENGTH,
                EmTagID.TAG_LENSMODEL,
                EmTagID.TAG_PROP_RESOLUTION,
                EmTagID.GENE_EM_TIFF_TAG_RESOLUTION_MODE,
                EmTagID.TAG_DRIVEMODE,
                EmTagID.GENE_EM_TIFF_TAG_SHOOTING_COLORSPACE_FLG,
                EmTagID.GENE_EM_TIFF_TAG_HDR_OUTPUT_SETTING,
                EmTagID.TAG_ARTIST,
                EmTagID.TAG_COPYRIGHT,
                EmTagID.TAG_MODEL,
                EmTagID.TAG_SOFTWARE,
                EmTagID.TAG_IMAGEUNIQUEID
            };

            // Entries here must stay index-aligned with m_ePhotoInfoColumn2, so any row added
            // there needs an entry here as well.
            m_ePhotoInfoColumn3 = new object[] {
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                EmTagID.TAG_FOCALLENGTHIN35MMFILM,
                EmTagID.TAG_LENSFRANGE,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                EmTagID.TAG_PROP_CAMSERIAL,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID
            };

            // Row labels. IDST_NONE and ITEM_BLANK_ID are both used for rows with no label of
            // their own. For example, the five tone-curve tags in column 2 (indices 9 to 13) sit
            // beside IDST_NONE labels.
            m_eX3fSettingColumn1 = new object[] {
                StringTextEnums.IDST_PPP_LABEL_RESIDUAL_NOISE_REDUCTION_NAME,
                StringTextEnums.IDST_PROP_INFO_EXPOSURE,
                StringTextEnums.IDST_ADJUSTTEXT_CONTRAST,
                StringTextEnums.IDST_PROP_SHADOW_TONE_STRING,
                StringTextEnums.IDST_HIGHLIGHT_TONE_STRING,
                StringTextEnums.IDST_PROP_INFO_SHARPNESS_STRING,
                StringTextEnums.IDST_PROP_INFO_FILL_LIGHT,
                StringTextEnums.IDST_PROP_INFO_HIGHLIGHT_BACK,
                StringTextEnums.IDST_PROP_TONE_CURVE_PRESET,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_DIALOG_BW_FILTERED_FILM,
                StringTextEnums.IDST_DIALOG_BW_FILM_GRAIN,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_PROP_NR_LUMINANCE,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_LENS_COMPLIANT,
                ITEM_BLANK_ID,
                StringTextEnums.IDST_PROP_DIFFRACTION_CORRECTION,
                StringTextEnums.IDST_PROP_VIGNETTING_CORRECTION,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                StringTextEnums.IDST_PROP_COLOR_SHADING_CORRECTION,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                StringTextEnums.IDST_PROP_VIGNETTING_CENTER_POSITION,
                StringTextEnums.IDST_NONE,
                StringTextEnums.IDST_PROP_BW_TONING_TINT_HUE,
                ITEM_BLANK_ID,
                StringTextEnums.IDST_PROP_HDR_GAIN_MAP,
                StringTextEnums.IDST_PROP_ASPECT_RATIO,
                StringTextEnums.IDST_PROP_INFO_COLOR_SPACE,
                StringTextEnums.IDST_PROP_INFO_QUALITY,
                StringTextEnums.IDST_PROP_INFO_PP_SETTING_MODE_STRING
            };
            // Tag IDs read for each row. The first eight rows have no tag here, and their values
            // come only from the converter at the same index in m_cbX3FInfoArray.
            m_eX3fSettingColumn2 = new object[] {
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                EmTagID.GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_NR_TYPE_MONO,
                EmTagID.GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_RANGE_TYPE_MONO,
                EmTagID.GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_SHADOW_TYPE_MONO,
                EmTagID.GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_DARK_TYPE_MONO,
                EmTagID.GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_LIGHT_TYPE_MONO,
                EmTagID.GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_HLIGHT_TYPE_MONO,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_DISTORTION_ENABLE_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_DISTORTION_PROFILE_CONTROL_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_DIFFRACTION_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_VIGNETTING_ON_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_VIGNETTING_RADIUS_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_VIGNETTING_AMOUNT_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_SHADING_OK_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_SHADING_RED_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_SHADING_BLUE_NAME,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_BW_TONING_COLOR_NAME,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                EmTagID.GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_ASPECT_RATIO_NR_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_COLOR_SPACE_NR_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_COMPRESSION_RATE_NAME,
                EmTagID.GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_PPSETTING_MODE_NAME
            };
            // Column 3 holds a single tag, the BW toning flag. Every other row is ITEM_BLANK_ID.
            m_eX3fSettingColumn3 = new object[] {
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                EmTagID.GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_BW_TONING_FLAG_NAME,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID,
                ITEM_BLANK_ID
            };
            // Columns 4 to 7 receive empty arrays rather than null, because this layout defines
            // values in the first three X3F columns only.
            m_eX3fSettingColumn4 = new object[0];
            m_eX3fSettingColumn5 = new object[0];
            m_eX3fSettingColumn6 = new object[0];
            m_eX3fSettingColumn7 = new object[0];
            // The order must match the 37 rows of the label and tag columns. Inserting or removing
            // a converter shifts every later row onto the wrong label.
            m_cbX3FInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormatX3F[]
            {
                m_dispConv.createDisplayValue_ResidualNoiseMono,    // 残存ノイズ低減適用
                m_dispConv.createDisplayValue_ExposureMono,         // 露出補正値
                m_dispConv.createDisplayValue_ContrastMono,         // コントラスト補正値
                m_dispConv.createDisplayValue_ShadowMono,           // シャドー補正値
                m_dispConv.createDisplayValue_HighlightMono,        // ハイライト補正値
                m_dispConv.createDisplayValue_SharpnessMono,        // シャープネス補正値
                m_dispConv.createDisplayValue_X3FillLightMono,          // フィルライト高輝度
                m_dispConv.createDisplayValue_HighlightPxcel,       // 高輝度部分画素数
                m_dispConv.createDisplayValue_ToneCurvePresetNameTag,   // トーンカーブプリセット
                m_dispConv.createDisplayValue_ToneCurveRangeJPEGMono,   // トーンカーブダイナミックレンジ補正
                m_dispConv.createDisplayValue_ToneCurveShadowJPEGMono,  // トーンカーブシャドー補正
                m_dispConv.createDisplayValue_ToneCurveDarkJPEGMono,    // トーンカーブ 露出補正
                m_dispConv.createDisplayValue_ToneCurveLightJPEGMono,   // トーンカーブ コントラスト補正
                m_dispConv.createDisplayValue_ToneCurveHighLightJPEGMono,   // トーンカーブ ハイライト補正
                m_dispConv.createDisplayValue_BWColorMixingMono,        // BWフィルタ設定
                m_dispConv.createDisplayValue_BWFilmGrainSizeMono,      // フィルム粒子モード
                m_dispConv.createDisplayValue_BWFilmGrainRoughnessMono,     // フィルム粒子 粒感強度
                m_dispConv.createDisplayValue_NoiseReductionLumaMono,       // 輝度ノイズ低減適用
                m_dispConv.createDisplayValue_NoiseReductionBandingMono,    // バンディング低減適用
                m_dispConv.createDisplayValue_DistortionLensProfileTag,     // レンズプロファイル
                m_dispConv.createDisplayValue_DistortionProfileControlTag,  // プロファイル調整
                m_dispConv.createDisplayValue_DiffractionTag,               // 回折補正
                m_dispConv.createDisplayValue_VignettingLensTag,            // ビネット補正対象レンズ
                m_dispConv.createDisplayValue_VignettingRadiusTag,          // 補正半径
                m_dispConv.createDisplayValue_VignettingAmountTag,          // 補正量
                m_dispConv.createDisplayValue_ColorShadingValidTag,         // カラーシェーディング補正
                m_dispConv.createDisplayValue_ColorShadingRedTag,           // 赤影補正
                m_dispConv.createDisplayValue_ColorShadingBlueTag,          // 青影補正
                m_dispConv.createDisplayValue_VignettingPositionMono,       // 光量中心位置
                m_dispConv.createDisplayValue_VignettingAdjustMono,         // ハイライト値での中心基準調整量
                m_dispConv.createDisplayValue_BWTorningColorNameTag,    // モノトーン色
                m_dispConv.createDisplayValue_BWTorningMono,            // モノトーン濃度
                m_dispConv.createDisplayValue_HDR_GainMap,            // HDR
                m_dispConv.createDisplayValue_AspectRatioJPEG,  // アスペクト比
                m_dispConv.createDisplayValue_ColorSpaceJPEG,   // カラースペース
                m_dispConv.createDisplayValue_QualityJPEG,   // 圧縮率
                m_dispConv.createDisplayValue_PPSettingModeJPEG,
            };

            // The _base assignments must come before the PPA handling below, because that code
            // looks up and replaces entries through the _base fields, not through this class's own
            // fields.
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

            //パワーアップのタグが存在する場合のサイズ表示・解像度表示の切り替え
            bool bPPB = null != clsImageFileInfo.fineIfdEntry(EmTagID.GENE_EM_TIFF_TAG_PPA);
            // fineIfdEntry returns null when the tag is missing, so each flag is true only when
            // its PPA tag exists in the file. With neither flag set, the layout stays as built
            // above.
            bool bPPX3 = null != clsImageFileInfo.fineIfdEntry(EmTagID.GENE_EM_X3F_TAG_PPA);
            if (bPPB || bPPX3)
            {
                // With an X3F PPA tag, both the resolution row's tag and its converter are swapped
                // to the X3F and V7 variants.
                if (bPPX3)
                {
                    // Array.IndexOf compares the boxed enum by value and returns -1 when
                    // TAG_PROP_RESOLUTION is not in the array, so the guard below skips the write
                    // in that case.
                    int nIndex = Array.IndexOf(m_ePhotoInfoColumn2_base, EmTagID.TAG_PROP_RESOLUTION);
                    if(0 <= nIndex)
                    {
                        m_ePhotoInfoColumn2_base[nIndex] = EmTagID.GENE_EM_X3F_TAG_IMAGE_RESOLUTION;
                    }
                    // The lookup matches because two delegates for the same method on the same
                    // m_dispConv instance compare equal, even though each method-group expression
                    // creates a new delegate. The converter array itself is inherited and is not
                    // built in this file.
                    nIndex = Array.IndexOf(m_cbPhotoInfoArray_base, m_dispConv.createDisplayValue_Resolution);
                    if (0 <= nIndex)
                    {
                        m_cbPhotoInfoArray_base[nIndex] = m_dispConv.createDisplayValue_ResolutionV7;
                    }
                }
                // The pixel-size check runs for either PPA flag. If getTagValue does not return
                // OK, bCaptureMode is ignored and nothing changes.
                byte bCaptureMode = 0x00;
                if (EmReturn.OK == clsImageFileInfo.getTagValue(EmTagID.GENE_EM_TIFF_TAG_PIXEL_SIZE, ref bCaptureMode))
                {
                    // The swap happens only when bit 0 is clear. For example, 0x02 & 0x01 gives 0,
                    // so the converter is replaced, while 0x03 & 0x01 gives 1, which keeps
                    // createDisplayValue_Resolution. If the X3F branch already made the swap,
                    // IndexOf returns -1 here and nothing is written.
                    if (0x00 == (bCaptureMode & 0x01))
                    {
                        int nIndex = Array.IndexOf(m_cbPhotoInfoArray_base, m_dispConv.createDisplayValue_Resolution);
                        if (0 <= nIndex)
                        {
                            m_cbPhotoInfoArray_base[nIndex] = m_dispConv.createDisplayValue_ResolutionV7;
                        }
                    }
                }
            }

            //SPPAグループ更新処理
            var kind = MainProcess.getInstance().getSppaLastSection(clsImageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);
            // The SPPA section kind for mono processing mode is mapped to a group value through
            // SPPA_GROUP_TAG_KIND_MAP and stored as an unsigned number.
            m_uiSppaApdNumber = (uint)MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[kind];
        }
        /// <summary>
        /// Fills stAdjust from the file header summary and then stamps the file's X3F and process
        /// versions onto it. shootingAdjus is left untouched by this override.
        /// </summary>
        protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjus)
        {
            // The using block disposes adjustParam once both reads are done, so it is not
            // available after this method returns.
            using (var adjustParam = new AdjustmentParametersIF(m_clsImageFileInfo))
            {
                var self = MainProcess.getInstance();
                //設定値情報をサマリー情報より取得
                self.getAdjustmentParametersFromHeader(adjustParam, ref stAdjust);

                // cameraModel is only a ref output of checkX3FFileVersion and is not used
                // afterwards.
                string cameraModel = null;
                // These zero defaults are what reach stAdjust if checkX3FFileVersion leaves them
                // unchanged.
                ulong processVersion = 0;
                uint x3fVersion = 0;
                //  補正パラメータの補正状態を取得・設定
                self.checkX3FFileVersion(m_clsImageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                // Header values are read first, so these two version assignments overwrite
                // anything getAdjustmentParametersFromHeader wrote to the same fields.
                // uiX3FileVersion takes the file version, not the 64-bit process version.
                stAdjust.uiX3FileVersion = x3fVersion;

                // The 64-bit process version becomes eProcessVersion.
                stAdjust.eProcessVersion = processVersion;
            }
        }

        #endregion

    }
}
