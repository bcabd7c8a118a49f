/*
 * Supplies the photo-info tables for V4 monochrome X3F files. These are tag columns 2 and 3,
 * setting label columns 1 to 7, and a per-row formatter array that adds tone curve rows and uses
 * _NODATA formatters for film grain and vignetting. As in the V3 monochrome class, the tables hide
 * base fields through new, and the constructor hands them to the _base fields. Unlike that class,
 * setAdjustParam only reads the header and runs no X3F version check.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Common
{

    /// <summary>
    /// 項目をV4モノクロx3fファイルように上書きしたもの
    /// coutinueAryなどはPhotoInfoDlg1を参照
    /// </summary>
    internal class PhotoInfoX3fV4Bw : PhotoInfoImageBase
    {
        /// <summary>
        /// Column 2 keeps 23 entries like the V3 monochrome table but swaps several tags. It uses
        /// the special color cast pair, shading correction, filter effect, special NR mode, special
        /// mode, picture mode and TUNING01.
        /// </summary>
        protected new object[] m_ePhotoInfoColumn2 =
    {
            EmTagID.TAG_X3F_SPECIAL_COLORCAST,
            EmTagID.TAG_X3F_GRADATIONADJUST,
            EmTagID.TAG_X3F_GRADATIONADJUST_CENTER,
            EmTagID.TAG_X3F_SPECIAL_COLORCAST_VALUE,
            ITEM_NOSUPPORT_ID,
            ITEM_NOSUPPORT_ID,
            EmTagID.TAG_X3F_BW_LIGHTCOLORFILTER,
            EmTagID.TAG_SHARPNESS,
            EmTagID.TAG_X3F_SHARPNESS_CENTER,
            EmTagID.TAG_X3F_SHADING_CORRECT,
            EmTagID.TAG_X3F_FILTER_EFFECT,
            EmTagID.TAG_X3F_SPECIAL_NR_MODE,
            EmTagID.TAG_X3F_SPECIAL_MODE,
            ITEM_NOSUPPORT_ID,
            EmTagID.TAG_X3F_NOISE_REDUCTION_MODE,
            EmTagID.TAG_X3F_NOISE_REDUCTION_LEVEL,
            EmTagID.TAG_X3F_NOISE_REDUCTION_LEVEL_DETAIL,
            EmTagID.TAG_X3F_VIGNETTING_ADJUSTMODE,
            EmTagID.TAG_X3F_MAKERNOTE_OFFSET_1,
            EmTagID.TAG_X3F_MAKERNOTE_OFFSET_2,
            EmTagID.TAG_X3F_MAKERNOTE_TRIMMING_SETTING,
            EmTagID.TAG_X3F_PICTURE_MODE,
            EmTagID.TAG_X3F_TUNING01,
        };

        /// <summary>
        /// Column 3 has 23 entries. All are ITEM_NOADD_ID except zero-based indexes 11, 12 and 20,
        /// which hold the disabled adjustment area, environment settings and TUNING02 tags.
        /// </summary>
        protected new object[] m_ePhotoInfoColumn3 =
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
            EmTagID.TAG_X3F_DISABLEDAREAFORADJUSTMENT,
            EmTagID.TAG_X3F_ENVIRONMENT_SETTINGS ,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            EmTagID.TAG_X3F_TUNING02 ,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID
            };

        /// <summary>
        /// 2列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn1 = new object[]
        {           
            StringTextEnums.STR_ADJUST_RESIDUALNOISE,
            StringTextEnums.STR_ADJUST_EXPOSURE,
            StringTextEnums.STR_ADJUST_CONTRAST,
            StringTextEnums.STR_ADJUST_SHADOW,
            StringTextEnums.STR_ADJUST_HIGHLIGHT,
            StringTextEnums.STR_ADJUST_SHARPNESS,
            StringTextEnums.STR_ADJUST_X3FILLLIGHT,
            StringTextEnums.STR_ADJUST_HIGHLIGHTPIXEL,
            StringTextEnums.STR_ADJUST_TONECURVE,
            ITEM_BLANK_ID,
            ITEM_BLANK_ID,
            ITEM_BLANK_ID,
            ITEM_BLANK_ID,
            StringTextEnums.STR_ADJUST_BWCOLORMIXING,
            StringTextEnums.STR_ADJUST_FILMGRAIN,
            ITEM_BLANK_ID,
            StringTextEnums.STR_ADJUST_NOISEREDUCTION,
            ITEM_BLANK_ID,
            StringTextEnums.STR_ADJUST_VIGNETTING,
            ITEM_BLANK_ID,
            StringTextEnums.STR_ADJUST_TONING,
            StringTextEnums.STR_ADJUST_ASPECTRATIO
        };

        /// <summary>
        /// 3列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn2 = new object[0];
        /// <summary>
        /// 4列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn3 = new object[0];
        /// <summary>
        /// 5列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn4 = new object[0];
        /// <summary>
        /// 6列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn5 = new object[0];
        /// <summary>
        /// 7列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn6 = new object[0];
        /// <summary>
        /// 8列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn7 = new object[0];

        /// <summary>
        /// 表示フォーマット配列
        /// </summary>
        protected new PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray =
        {
            m_dispConv.createDisplayValue_ResidualNoiseMono,
            m_dispConv.createDisplayValue_ExposureMono,
            m_dispConv.createDisplayValue_ContrastMono,
            m_dispConv.createDisplayValue_ShadowMono,
            m_dispConv.createDisplayValue_HighlightMono,
            m_dispConv.createDisplayValue_SharpnessMono,
            m_dispConv.createDisplayValue_X3FillLightMono,
            m_dispConv.createDisplayValue_HighlightPxcelBW,
            m_dispConv.createDisplayValue_ToneCurveRange,
            m_dispConv.createDisplayValue_ToneCurveShadow,
            m_dispConv.createDisplayValue_ToneCurveDark,
            m_dispConv.createDisplayValue_ToneCurveLight,
            m_dispConv.createDisplayValue_ToneCurveHighLight,
            m_dispConv.createDisplayValue_BWColorMixingMono,
            m_dispConv.createDisplayValue_BWFilmGrainSizeMono_NODATA,
            m_dispConv.createDisplayValue_BWFilmGrainRoughnessMono_NODATA,
            m_dispConv.createDisplayValue_NoiseReductionLumaMono,
            m_dispConv.createDisplayValue_NoiseReductionBandingMono,
            m_dispConv.createDisplayValue_VignettingPositionMono_NODATA,
            m_dispConv.createDisplayValue_VignettingAdjustMono_NODATA,
            m_dispConv.createDisplayValue_BWTorningMono,
            m_dispConv.createDisplayValue_AspectRatioX3F,
        };

        /// <summary>
        /// PhotoInfoDlgへ情報を渡すInfoControlのフォームのコンストラクタ
        /// </summary>
        /// <param name="clsImageFileInfo">比較をしたい画像ファイルの情報</param>
        /// <param name="eInfoKind">Info Controlの種別</param>
        public PhotoInfoX3fV4Bw(ImageFileInfo clsImageFileInfo,
            PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
            : base(clsImageFileInfo, eInfoKind)

        {
            // These assignments run after the base constructor. Base code reaches the tables only
            // through the _base fields, since the new fields hide the base ones rather than
            // override them.
            this.m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;
            // No column 4 table is declared or assigned here, so m_ePhotoInfoColumn4_base keeps
            // whatever the base class put there.
            this.m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;
           
            // Column 1 and m_cbX3FInfoArray both have 22 entries and pair by index.
            // STR_ADJUST_TONECURVE at index 8 takes the tone curve range formatter, and the four
            // ITEM_BLANK_ID rows at 9 to 12 take the shadow, dark, light and highlight parts. Film
            // grain (14, 15), noise reduction (16, 17) and vignetting (18, 19) follow the same
            // label-then-blank pattern.
            this.m_eX3fSettingColumn1_base = m_eX3fSettingColumn1;
            // Columns 2 to 7 are zero-length arrays, not null.
            this.m_eX3fSettingColumn2_base = m_eX3fSettingColumn2;
            this.m_eX3fSettingColumn3_base = m_eX3fSettingColumn3;
            this.m_eX3fSettingColumn4_base = m_eX3fSettingColumn4;
            this.m_eX3fSettingColumn5_base = m_eX3fSettingColumn5;
            this.m_eX3fSettingColumn6_base = m_eX3fSettingColumn6;
            this.m_eX3fSettingColumn7_base = m_eX3fSettingColumn7;

            // Unlike the V3 monochrome array, index 7 has its own highlight pixel formatter and
            // index 21 uses createDisplayValue_AspectRatioX3F, while the film grain and vignetting
            // rows use the _NODATA formatters.
            this.m_cbX3FInfoArray_base = m_cbX3FInfoArray;
        }

        /// <summary>
        /// 写真情報でごちょごちょするのでこちらも書き換えておく
        /// </summary>
        /// <param name="stAdjust"></param>
        /// <param name="shootingAdjus"></param>
        protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjus)
        {
            // stAdjust gets only what the header read writes. No version check runs here, so this
            // method itself sets neither uiX3FileVersion nor eProcessVersion.
            AdjustmentParametersIF clsIF = new AdjustmentParametersIF(m_clsImageFileInfo);
            MainProcess clsMain = MainProcess.getInstance();
            clsMain.getAdjustmentParametersFromHeader(clsIF, ref stAdjust);
            clsIF.Dispose();
            clsMain = null;
        }
    }
}
