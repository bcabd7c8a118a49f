/*
 * Builds the row tables that each PhotoInfoImageBase subclass here hands to its base class for a
 * photo-information view: tag-ID columns, label columns and arrays of formatter delegates laid out
 * in the same row order. PhotoInfoJpegTiffColor builds 23 shooting-info rows and 47 settings rows
 * and publishes them through the inherited _base fields. It then swaps single entries in place,
 * depending on the maker-note version and on tags found in the file header. Its setAdjustParam
 * override fills an adjustment-parameter struct from the header through the MainProcess instance
 * and writes the file's X3F and process versions into it. PhotoInfoNoSupport publishes placeholder
 * columns of one repeated constant and formatters that are all createDisplayValue_CommonNOTAG.
 */
using System;
using System.Windows;
using LanveNor.Main.MainProcess;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Common
{
    /////////////
    // JPEGTIFF
    class PhotoInfoJpegTiffColor : PhotoInfoImageBase
    {
        /// <summary>
        /// Tag IDs for the 23 shooting-info rows, in the same order as the 23 formatters in
        /// m_cbPhotoInfoArray. For example, index 14 holds VALRIRO_RESOLUTIONMODE and index 14 of
        /// the formatter array holds createDisplayValue_Resolution. The constructor may replace
        /// entries after building it.
        /// </summary>
        private object[] m_ePhotoInfoColumn2;

        // JPEGの'現像したJPEG'に表示する ID配列 
        private object[] m_ePhotoInfoColumn3;

        // X3Fの設定p.Name
        private object[] m_eX3fSettingColumn1;

        // X3F 設定 ID 配列 
        private object[] m_eX3fSettingColumn2;
        
        // X3F　PE用（ダミー）
        protected object[] m_eX3fSettingColumn3;

        /// <summary>
        /// Columns 4 to 7, like column 3, are set to empty arrays in the constructor and passed to
        /// the base unchanged.
        /// </summary>
        protected object[] m_eX3fSettingColumn4;

        protected object[] m_eX3fSettingColumn5;

        protected object[] m_eX3fSettingColumn6;

        protected object[] m_eX3fSettingColumn7;

        // JPEG, BMP, JEPG+RAW, JPEG+GRW, TIFF
        protected PhotoInfoDisplayFormat.cbDisplayFormat[] m_cbPhotoInfoArray;

        // X3F用の登録
        protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray;

        /// <summary>
        /// Builds every table first, then stores references to them in the inherited _base fields,
        /// and only then patches entries. Each patch finds its slot with Array.IndexOf, which
        /// returns -1 for a missing entry, so a swap whose target is absent is skipped. The base
        /// constructor has already run before the _base fields receive these arrays.
        /// </summary>
        public PhotoInfoJpegTiffColor(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
            : base(clsImageFileInfo, eInfoKind)
        {
            // 23 entries in display row order. The header checks below may replace the
            // TAG_COLORMODE entry at index 5 and the VALRIRO_PICTUREDIMENSION entry at index 13.
            m_ePhotoInfoColumn2 = new object[]
            {
                EmTagID.TAG_DATETIME,
                EmTagID.TAG_EXPOSUREMODE,
                EmTagID.TAG_EXPOSUREBIASVALUE,
                EmTagID.TAG_PROP_ISO,
                EmTagID.TAG_WHITEBALANCE,
                EmTagID.TAG_COLORMODE,
                EmTagID.TAG_FLASH,
                EmTagID.TAG_EXPOSURETIME,
                EmTagID.TAG_FNUMBER,
                EmTagID.TAG_METERINGMODE,
                EmTagID.TAG_FOCUSMODE,
                EmTagID.TAG_FOCALLENGTH,
                EmTagID.VALRIRO_AFLENS,
                EmTagID.VALRIRO_PICTUREDIMENSION,
                EmTagID.VALRIRO_RESOLUTIONMODE,
                EmTagID.TAG_DRIVEMODE,
                EmTagID.VALRIRO_BRACKETVALUE,
                EmTagID.TAG_BRACKETRANGE,
                EmTagID.TAG_ARTIST,
                EmTagID.TAG_COPYRIGHT,
                EmTagID.TAG_MODEL,
                EmTagID.TAG_PROP_FIRMVERS,
                EmTagID.TAG_IMAGEUNIQUEID
            };

            // Also 23 entries, one per row of column 2. Only rows 12, 13 and 21 (counting from 1)
            // carry a tag ID; every other row holds ITEM_NOADD_ID.
            m_ePhotoInfoColumn3 = new object[]
            {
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
                EmTagID.FOVEONX3F_OUTPUTCOLORSPACE,
                EmTagID.VALRIRO_TONESETTINGMODE,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                EmTagID.VALRIRO_PROFILESETTINGSCOLOR,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID
            };

            // Holds 47 label entries, one per settings row, matched by position to
            // m_eX3fSettingColumn2. ITEM_BLANK_ID entries keep their slots, so removing
            // one would shift every later row.
            m_eX3fSettingColumn1 = new object[]
            {
                StringTextEnums.SID_PI_COLOR_RESIDUALNOISE,     // 1.詳細補正の前にフィルムノイズ除去
                StringTextEnums.SID_PI_COLOR_EXPOSURE,          // 2.露出
                StringTextEnums.SID_PI_COLOR_CONTRAST,          // 3.コントラスト
                StringTextEnums.SID_PI_COLOR_SHADOW,            // 4.シャドー
                StringTextEnums.SID_PI_COLOR_HIGHLIGHT,         // 5.ハイライト
                StringTextEnums.SID_PI_COLOR_SATURATION,        // 6.（色の）飽和度
                StringTextEnums.SID_PI_COLOR_SHARPNESS,         // 7.シャープネス
                StringTextEnums.SID_PI_COLOR_FILL_LIGHT,        // 8.フィルライト
                StringTextEnums.SID_PI_COLOR_TONE_PRESENT_NAME, // 9.トーンプリセット名
                StringTextEnums.SID_PI_COLOR_TONE_CURVE_RANGE,  // 10.トーンカーブ レンジ位置
                ITEM_BLANK_ID,                                    // 11.
                ITEM_BLANK_ID,                                    // 12.
                ITEM_BLANK_ID,                                    // 13.
                ITEM_BLANK_ID,                                    // 14.
                ITEM_BLANK_ID,                                    // 15.
                StringTextEnums.SID_PI_COLOR_HIGHLIGHT_BLEND,   // 16.ハイライトブレンドレベル
                StringTextEnums.SID_PI_COLOR_ADJUST_COLOR,      // 17.色調整
                StringTextEnums.SID_PI_COLOR_CHROMA_NR,         // 18.色ノイズ低減
                ITEM_BLANK_ID,                                  // 19.
                ITEM_BLANK_ID,                                  // 20.
                StringTextEnums.SID_PI_COLOR_LUMA_NR,           // 21.輝度ノイズ低減
                ITEM_BLANK_ID,                                  // 22.
                StringTextEnums.SID_PI_COLOR_BANDING_NR,        // 23.色ムラノイズ低減
                ITEM_BLANK_ID,                                  // 24.
                ITEM_BLANK_ID,                                  // 25.
                ITEM_BLANK_ID,                                  // 26.
                ITEM_BLANK_ID,                                  // 27.
                ITEM_BLANK_ID,                                  // 28.
                StringTextEnums.SID_PI_COLOR_ABBE_CORRECT_LENZ, // 29.倍率色収差補正（レンズ情報）
                StringTextEnums.SID_PI_COLOR_ABBE_CORRECT_MAUL, // 30.倍率色収差補正（マニュアル設定）
                ITEM_BLANK_ID,                                  // 31.
                ITEM_BLANK_ID,                                  // 32.
                StringTextEnums.SID_PI_COLOR_DARK_MODE,         // 33.周辺光量補正無効値
                ITEM_BLANK_ID,                                  // 34.
                ITEM_BLANK_ID,                                  // 35.
                StringTextEnums.SID_PI_COLOR_FL_GREEN_DM_DR,    // 36.色にじみ補正 緑
                ITEM_BLANK_ID,                                  // 37.
                ITEM_BLANK_ID,                                  // 38.
                StringTextEnums.SID_PI_COLOR_FL_MAGENTA_DM_DR,  // 39.色にじみ補正 マゼンタ
                ITEM_BLANK_ID,                                  // 40.
                ITEM_BLANK_ID,                                  // 41.
                StringTextEnums.SID_PI_COLOR_HAD_TOOL,          // 42.HAD TOOL
                StringTextEnums.SID_PI_COLOR_HDR_GAIN_MAP,      // 43.Gain Map
                StringTextEnums.SID_PI_COLOR_ASPECT_RATIO,      // 44.アスペクト比
                StringTextEnums.SID_PI_COLOR_COLOR_SPACE,       // 45.カラースペース
                StringTextEnums.SID_PI_COLOR_QUALITY,           // 46.画質(品質)
                StringTextEnums.SID_PI_COLOR_PP_MODE            // 47.PPモード
            };

            // Second settings column, 47 entries like column 1. Tag IDs sit at rows 10–15, 21–22,
            // 25, 29–35 and 44–47 (counting from 1); all other rows hold ITEM_BLANK_ID, which
            // keeps the slot.
            m_eX3fSettingColumn2 = new object[]
            {
                ITEM_BLANK_ID, // 1.
                ITEM_BLANK_ID, // 2.
                ITEM_BLANK_ID, // 3.
                ITEM_BLANK_ID, // 4.
                ITEM_BLANK_ID, // 5.
                ITEM_BLANK_ID, // 6.
                ITEM_BLANK_ID, // 7.
                ITEM_BLANK_ID, // 8.
                ITEM_BLANK_ID, // 9.
                EmTagID.FOVEONX3F_COLOR_TONE_CURVE_RANGEJPEG, // 10.
                EmTagID.FOVEONX3F_COLOR_TONE_CURVE_SHADOWJPEG, // 11.
                EmTagID.FOVEONX3F_COLOR_TONE_CURVE_DARKJPEG, // 12.
                EmTagID.FOVEONX3F_COLOR_TONE_CURVE_LIGHTJPEG, // 13.
                EmTagID.FOVEONX3F_COLOR_TONE_CURVE_HIGHLIGHTJPEG, // 14.
                EmTagID.FOVEONX3F_COLOR_TONE_CURVE_INPUT_RANGEJPEG, // 15.
                ITEM_BLANK_ID, // 16.
                ITEM_BLANK_ID, // 17.
                ITEM_BLANK_ID, // 18.
                ITEM_BLANK_ID, // 19.
                ITEM_BLANK_ID, // 20.
                EmTagID.FOVEONX3F_COLOR_ABBE_PROFERE_VALIDJPEG, // 21.
                EmTagID.FOVEONX3F_COLOR_ABBE_RENSE_VALIDJPEG, // 22.
                ITEM_BLANK_ID, // 23.
                ITEM_BLANK_ID, // 24.
                EmTagID.FOVEONX3F_COLOR_ABBE_BALANCE, // 25.
                ITEM_BLANK_ID, // 26.
                ITEM_BLANK_ID, // 27.
                ITEM_BLANK_ID, // 28.
                EmTagID.FOVEONX3F_DIFRACTION, // 29.
                EmTagID.FOVEONX3F_COLOR_LENZ_BALANCE, // 30.
                EmTagID.FOVEONX3F_COLOR_LENZ_BALANCE_RADIUS, // 31.
                EmTagID.FOVEONX3F_COLOR_LENZ_BALANCE_STRENGTH, // 32.
                EmTagID.FOVEONX3F_COLOR_MURA_NOSET, // 33.
                EmTagID.FOVEONX3F_COLOR_MURA_RED, // 34.
                EmTagID.FOVEONX3F_COLOR_MURA_BLUE, // 35.
                ITEM_BLANK_ID, // 36.
                ITEM_BLANK_ID, // 37.
                ITEM_BLANK_ID, // 38.
                ITEM_BLANK_ID, // 39.
                ITEM_BLANK_ID, // 40.
                ITEM_BLANK_ID, // 41.
                ITEM_BLANK_ID, // 42.
                ITEM_BLANK_ID, // 43.
                EmTagID.FOVEONX3F_CROP_INFO, // 44.アスペクト比
                EmTagID.FOVEONX3F_OUT_PUT_COLOR_SPACE, // 45.カラースペース
                EmTagID.FOVEONX3F_COLOR_QUALITY, // 46.画質(品質)
                EmTagID.FOVEONX3F_COLOR_PP_MODE // 47.PPモード
            };

            // Columns 3 to 7 start empty, so the base receives zero entries for each of them.
            m_eX3fSettingColumn3 = new object[]
            {
            };

            m_eX3fSettingColumn4 = new object[]
            {
            };

            m_eX3fSettingColumn5 = new object[]
            {
            };

            m_eX3fSettingColumn6 = new object[]
            {
            };

            m_eX3fSettingColumn7 = new object[]
            {
            };

            // 23 formatters, one per row of m_ePhotoInfoColumn2 in the same order. Each element is
            // a delegate bound to m_dispConv. A lookup that builds m_dispConv.createDisplayValue_X
            // again compares equal to the stored element, because delegate equality checks both
            // target and method.
            m_cbPhotoInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormat[]
            {
                m_dispConv.createDisplayValue_DateTime,
                m_dispConv.createDisplayValue_ExposureMode,
                m_dispConv.createDisplayValue_ExposureComp,
                m_dispConv.createDisplayValue_Iso,
                m_dispConv.createDisplayValue_WhiteBalance,
                m_dispConv.createDisplayValue_ColorModeShootingColor,
                m_dispConv.createDisplayValue_Flash,
                m_dispConv.createDisplayValue_ShutterSpeed,
                m_dispConv.createDisplayValue_FNumber,
                m_dispConv.createDisplayValue_AEmode,
                m_dispConv.createDisplayValue_FocusMode,
                m_dispConv.createDisplayValue_FLength,
                m_dispConv.createDisplayValue_LensModel,
                m_dispConv.createDisplayValue_Magnification,
                m_dispConv.createDisplayValue_Resolution,
                m_dispConv.createDisplayValue_Drive,
                m_dispConv.createDisplayValue_BracketAmount,
                m_dispConv.createDisplayValue_BracketRange,
                m_dispConv.createDisplayValue_Artist,
                m_dispConv.createDisplayValue_Copyright,
                m_dispConv.createDisplayValue_CamModel,
                m_dispConv.createDisplayValue_FirmwareVersion,
                m_dispConv.createDisplayValue_ImageUniqueId
            };

            // 47 settings formatters, the same count as the two settings columns.
            // createDisplayValue_CommonNOTAG fills rows 9 and 42 (counting from 1). The numbered
            // comments mark positions, so inserting or removing an entry shifts every later row.
            m_cbX3FInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormatX3F[]
            {
                m_dispConv.createDisplayValue_ResidualNoiseColor,
                m_dispConv.createDisplayValue_ExposureColor,
                m_dispConv.createDisplayValue_ContrastColor,
                m_dispConv.createDisplayValue_ShadowColor,
                m_dispConv.createDisplayValue_HighlightColor,
                m_dispConv.createDisplayValue_SaturationColor,
                m_dispConv.createDisplayValue_SharpnessColor,
                m_dispConv.createDisplayValue_X3FillLightColor, // 7.の次

                m_dispConv.createDisplayValue_CommonNOTAG,

                m_dispConv.createDisplayValue_ToneCurvePresetNameTag, // 10.
                m_dispConv.createDisplayValue_ToneCurveRangeJPEG,
                m_dispConv.createDisplayValue_ToneCurveShadowJPEG,
                m_dispConv.createDisplayValue_ToneCurveDarkJPEG,
                m_dispConv.createDisplayValue_ToneCurveLightJPEG,
                m_dispConv.createDisplayValue_ToneCurveHighLightJPEG,
                m_dispConv.createDisplayValue_HighlightBlendLevelColor,
                m_dispConv.createDisplayValue_ColorAdjustColor, // 17.
                m_dispConv.createDisplayValue_NoiseReductionChromaColor,

                // v5.0.1.20301：以下に表示する場合はICON表示が無い事の考慮が必要)
                m_dispConv.createDisplayValue_NoiseReductionLumaColor,

                // v5.0.1.20301：以下に表示する場合はICON表示が無い事の考慮が必要)
                m_dispConv.createDisplayValue_NoiseReductionBandingColor,

                // 21.
                m_dispConv.createDisplayValue_DistortionLensProfileTag,
                m_dispConv.createDisplayValue_DistortionProfileControlTag,
                m_dispConv.createDisplayValue_ColorAbberationCorrectionLensProfileValidJPEG,
                m_dispConv.createDisplayValue_ColorAbberationCorrectionLensProfileValueJPEG,
                m_dispConv.createDisplayValue_ColorAbberationCorrectionLenzBalanceTag,
                m_dispConv.createDisplayValue_ColorAbberationCorrectionLenzProfileManualJPEG,
                m_dispConv.createDisplayValue_ColorAbberationCorrectionRedChannelJPEG,
                m_dispConv.createDisplayValue_ColorAbberationCorrectionBlueChannelJPEG,
                m_dispConv.createDisplayValue_DiffractionTag,
                m_dispConv.createDisplayValue_VignettingLensTag, // 30.
                m_dispConv.createDisplayValue_VignettingRadiusTag,
                m_dispConv.createDisplayValue_VignettingAmountTag,
                m_dispConv.createDisplayValue_ColorShadingValidTag,
                m_dispConv.createDisplayValue_ColorShadingRedTag,
                m_dispConv.createDisplayValue_ColorShadingBlueTag, // 35.
                m_dispConv.createDisplayValue_DefringeGreenHueX3F,
                m_dispConv.createDisplayValue_DefringeGreenRangeX3F,
                m_dispConv.createDisplayValue_DefringeGreenAmountX3F,
                m_dispConv.createDisplayValue_DefringeMagentaHueX3F,
                m_dispConv.createDisplayValue_DefringeMagentaRangeX3F,
                m_dispConv.createDisplayValue_DefringeMagentaAmountX3F, // 41.

                m_dispConv.createDisplayValue_CommonNOTAG,
                m_dispConv.createDisplayValue_HDR_GainMap, // 43.

                m_dispConv.createDisplayValue_AspectRatioJPEG,
                m_dispConv.createDisplayValue_ColorSpaceJPEG,
                m_dispConv.createDisplayValue_QualityJPEG,
                m_dispConv.createDisplayValue_PPSettingModeJPEG // 47.
            };

            // 変数に取得したデータを代入
            m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;
            // These assignments store references, not copies. The in-place replacements below
            // therefore also change m_ePhotoInfoColumn2 and m_cbPhotoInfoArray.
            m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;
            m_eX3fSettingColumn1_base = m_eX3fSettingColumn1;
            m_eX3fSettingColumn2_base = m_eX3fSettingColumn2;
            m_eX3fSettingColumn3_base = m_eX3fSettingColumn3;
            m_eX3fSettingColumn4_base = m_eX3fSettingColumn4;
            m_eX3fSettingColumn5_base = m_eX3fSettingColumn5;
            m_eX3fSettingColumn6_base = m_eX3fSettingColumn6;
            m_eX3fSettingColumn7_base = m_eX3fSettingColumn7;
            m_cbX3FInfoArray_base = m_cbX3FInfoArray;

            m_cbPhotoInfoArray_base = m_cbPhotoInfoArray;


            // Maker-note versions up to 0x200 take the color-mode row from VALRIRO_COLORMODE_OLD.
            // For example, 0x200 gets the swap, while 0x201 keeps TAG_COLORMODE. The formatter for
            // that row, createDisplayValue_ColorModeShootingColor, stays as it is.
            if (clsImageFileInfo.usMakerNoteVer <= 0x200)
            {
                // '写真情報'Colulm2 配列のTAGを置換
                int nIndex = Array.IndexOf(m_ePhotoInfoColumn2_base, EmTagID.TAG_COLORMODE);
                if (0 <= nIndex)
                {
                    m_ePhotoInfoColumn2_base[nIndex] = EmTagID.VALRIRO_COLORMODE_OLD;
                }
            }

            //Version5対応
            bool isFineIfd = ((clsImageFileInfo.fineIfdEntry(EmTagID.VALRIRO_AFTARGETX) != null));
            // Both flags only test whether fineIfdEntry finds the tag; they ignore its value.
            // Either flag opens the block below, and the sensor-class check runs only inside that
            // block.
            bool isRevertIfd = ((clsImageFileInfo.fineIfdEntry(EmTagID.VALRIRO_REVERT_IFD) != null));
            if (isFineIfd || isRevertIfd)
            {
                // A VALRIRO_REVERT_IFD entry changes two slots together. The tag at index 13
                // becomes VALRIRO_DATAQUALITY, and the formatter at index 14 becomes
                // createDisplayValue_ResolutionV7. The tag at index 14 and the formatter at index
                // 13 stay unchanged.
                if (isRevertIfd)
                {
                    int nIndex = Array.IndexOf(m_ePhotoInfoColumn2_base, EmTagID.VALRIRO_PICTUREDIMENSION);
                    if (0 <= nIndex)
                    {
                        m_ePhotoInfoColumn2_base[nIndex] = EmTagID.VALRIRO_DATAQUALITY;
                    }

                    // The lookup finds the stored formatter because the freshly created delegate
                    // equals it (same target, same method).
                    nIndex = Array.IndexOf(m_cbPhotoInfoArray_base, m_dispConv.createDisplayValue_Resolution);
                    if (0 <= nIndex)
                    {
                        m_cbPhotoInfoArray_base[nIndex] = m_dispConv.createDisplayValue_ResolutionV7;
                    }
                }

                // uData starts at 0 and is read only when getTagValue returns EmReturn.OK. A
                // VALRIRO_SENSORCLASS value that is missing or fails to read leaves the resolution
                // formatter unchanged.
                byte uData = 0; // 0値入っている値も問題ないため　2013.05.15
                if (clsImageFileInfo.getTagValue(EmTagID.VALRIRO_SENSORCLASS, ref uData) == EmReturn.OK)
                {
                    // Only bit 0 is tested. A value of 0x00 or 0x02 has it clear and takes the
                    // swap; 0x01 or 0x03 keeps createDisplayValue_Resolution.
                    if ((uData & 0x1) == 0) // 3層CMOSの場合、初期化
                    {
                        // If the revert branch already put createDisplayValue_ResolutionV7 in
                        // place, this lookup returns -1 and nothing changes, so the swap cannot
                        // happen twice.
                        int nIndex = Array.IndexOf(m_cbPhotoInfoArray_base, m_dispConv.createDisplayValue_Resolution);
                        if (0 <= nIndex)
                        {
                            m_cbPhotoInfoArray_base[nIndex] = m_dispConv.createDisplayValue_ResolutionV7;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Fills stAdjust from the file header, then overwrites its X3F file version and process
        /// version with values from checkX3FFileVersion. The order matters: the header fill runs
        /// first, so the two version fields written afterwards replace whatever it put there.
        /// </summary>
        protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjus)
        {
            // A wrapper over this instance's file info is created on each call and disposed at the
            // end of the method.
            AdjustmentParametersIF clsAdjustParams = new AdjustmentParametersIF(m_clsImageFileInfo);
            // getInstance returns the MainProcess object used for both header reads below.
            MainProcess objMainRunCorrect = MainProcess.getInstance();

            // X3FのCORE情報を簡易セットする
            objMainRunCorrect.getAdjustmentParametersFromHeader(clsAdjustParams, ref stAdjust);

	        // X3Fバージョン取得
            String cameraModel = null;
            // Both start at 0 and receive checkX3FFileVersion's results through ref. Whatever they
            // hold after the call, including 0 if the call leaves them untouched, is copied into
            // stAdjust.
            UInt64 uiProcess = 0;
            UInt32 uiX3FVersion = 0;
            objMainRunCorrect.checkX3FFileVersion(
                    m_clsImageFileInfo,
                    ref cameraModel,
                    ref uiProcess,
                    ref uiX3FVersion);
	        // JPEGの場合、調整値のX3Fバージョンはファイルのバージョンと等しくなるはず
	        stAdjust.uiX3FileVersion = uiX3FVersion;   
	        // プロセスのバージョンも初期化
	        stAdjust.eProcessVersion = uiProcess;

            // MainProcessの開放
            clsAdjustParams.Dispose();
            // Clearing the local only drops this method's reference to the object that getInstance
            // returned.
            objMainRunCorrect = null;
        }
    }
}

namespace LanveNor.Ui.Common
{
    /////////////
    // NOT_SUPPORT
    class PhotoInfoNoSupport : PhotoInfoImageBase
    {
        /// <summary>
        /// 23 placeholder entries, all the literal 0xFFFFFFFE, one per row of the JPEG/TIFF
        /// shooting-info table. In C#, a hex literal above int.MaxValue has type uint, so each
        /// element is a boxed uint rather than an EmTagID.
        /// </summary>
        protected object[] m_ePhotoInfoColumn2 =
        {
            0xFFFFFFFE, // 1
            0xFFFFFFFE, 
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE,
            0xFFFFFFFE, // 23.
        };
		
        // JPEGの'現像したJPEG'に表示する ID配列 
        protected object[] m_ePhotoInfoColumn3 =
        {
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD,
            0xFFFFFFFD // 23
        };


        // X3Fでは詸
        protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray =
        {
            m_dispConv.createDisplayValue_CommonNOTAG, // 1
            m_dispConv.createDisplayValue_CommonNOTAG, // 2
            m_dispConv.createDisplayValue_CommonNOTAG, // 3
            m_dispConv.createDisplayValue_CommonNOTAG, // 4
            m_dispConv.createDisplayValue_CommonNOTAG, // 5
            m_dispConv.createDisplayValue_CommonNOTAG, // 6
            m_dispConv.createDisplayValue_CommonNOTAG, // 7
            m_dispConv.createDisplayValue_CommonNOTAG, // 8
            m_dispConv.createDisplayValue_CommonNOTAG, // 9
            m_dispConv.createDisplayValue_CommonNOTAG, // 10
            m_dispConv.createDisplayValue_CommonNOTAG, // 11
            m_dispConv.createDisplayValue_CommonNOTAG, // 12
            m_dispConv.createDisplayValue_CommonNOTAG, // 13
            m_dispConv.createDisplayValue_CommonNOTAG, // 14
            m_dispConv.createDisplayValue_CommonNOTAG, // 15
            m_dispConv.createDisplayValue_CommonNOTAG, // 16
            m_dispConv.createDisplayValue_CommonNOTAG, // 17
            m_dispConv.createDisplayValue_CommonNOTAG, // 18
            m_dispConv.createDisplayValue_CommonNOTAG, // 19
            m_dispConv.createDisplayValue_CommonNOTAG, // 20
            m_dispConv.createDisplayValue_CommonNOTAG, // 21
            m_dispConv.createDisplayValue_CommonNOTAG, // 22
            m_dispConv.createDisplayValue_CommonNOTAG, // 23
            m_dispConv.createDisplayValue_CommonNOTAG // 24
        };


        /// <summary>
        /// Passes the same default info kind to the base as PhotoInfoJpegTiffColor does. It
        /// publishes only column 2, column 3 and the X3F formatter array, which C# has already
        /// built because instance field initializers run before the base constructor. The other
        /// _base fields, such as the label columns and m_cbPhotoInfoArray_base, are not set here.
        /// </summary>
        public PhotoInfoNoSupport(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
        : base(clsImageFileInfo, eInfoKind)
        {
            // 変数に取得したデータを代入
            m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;
            // Column 3 repeats 0xFFFFFFFD 23 times, also as boxed uint values, one per row of
            // column 2.
            m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;

            // 24 entries, all createDisplayValue_CommonNOTAG, so every position formats through
            // the same delegate.
            m_cbX3FInfoArray_base = m_cbX3FInfoArray;

        }
    }
}
