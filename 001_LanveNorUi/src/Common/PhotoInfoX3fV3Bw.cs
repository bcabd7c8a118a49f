/*
 * Supplies the photo-info tables for V3 monochrome X3F files: which tag IDs fill display columns 2
 * to 4, which adjustment labels fill setting columns 1 to 7, and which formatter renders each
 * adjustment row. The tables are declared with new, hiding base members of the same name, and the
 * constructor hands each one to the matching _base field after the base constructor has run.
 * setAdjustParam is overridden so that it reads adjustment values from the file header and then
 * writes the X3F file version and process version from checkX3FFileVersion into the same struct.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Common
{

    /// <summary>
    /// 項目をV3モノクロx3fファイルように上書きしたもの
    /// coutinueAryなどはPhotoInfoDlg1を参照
    /// </summary>
    internal class PhotoInfoX3fV3Bw : PhotoInfoImageBase
    {
        /// <summary>
        /// 2列目の配列
        /// </summary>
        protected new object[] m_ePhotoInfoColumn2 =
        {
            EmTagID.TAG_X3F_COLORCAST,
            EmTagID.TAG_X3F_GRADATIONADJUST,
            EmTagID.TAG_X3F_GRADATIONADJUST_CENTER,
            EmTagID.TAG_X3F_COLORCAST2,
            ITEM_NOSUPPORT_ID,
            ITEM_NOSUPPORT_ID,
            EmTagID.TAG_X3F_BW_LIGHTCOLORFILTER,
            EmTagID.TAG_SHARPNESS,
            EmTagID.TAG_X3F_SHARPNESS_CENTER,
            EmTagID.TAG_X3F_SAMPLINGTYPE,
            EmTagID.TAG_X3F_HIGHLIGHTDETECT,
            EmTagID.TAG_X3F_FILLIGHT,
            EmTagID.TAG_X3F_X3FILLLEVEL,
            ITEM_NOSUPPORT_ID,
            EmTagID.TAG_X3F_NOISE_REDUCTION_MODE,
            EmTagID.TAG_X3F_NOISE_REDUCTION_LEVEL,
            EmTagID.TAG_X3F_NOISE_REDUCTION_LEVEL_DETAIL,
            EmTagID.TAG_X3F_VIGNETTING_ADJUSTMODE,
            EmTagID.TAG_X3F_MAKERNOTE_OFFSET_1,
            EmTagID.TAG_X3F_MAKERNOTE_OFFSET_2,
            EmTagID.TAG_X3F_MAKERNOTE_TRIMMING_SETTING,
            EmTagID.TAG_X3F_EFFECTMODE,
            EmTagID.TAG_X3F_TUNINGOVERVIEW_01,
        };

        /// <summary>
        /// 3列目の配列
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
            EmTagID.TAG_X3F_RESTRICTEDIMAGEAREA,
            EmTagID.TAG_X3F_MEDIUM_FORMAT_ASPECT_RATIO,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID,
            EmTagID.TAG_X3F_ENVIRONMENT_SETTINGS_COMBO,
            ITEM_NOADD_ID,
            ITEM_NOADD_ID
        };

        /// <summary>
        /// 4列目の配列
        /// </summary>
        protected new object[] m_ePhotoInfoColumn4 =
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
            ITEM_NOADD_ID,
        };


        /// <summary>
        /// 2列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn1 =
     {
            StringTextEnums.STR_ADJUST_RESIDUALNOISE,
            StringTextEnums.STR_ADJUST_EXPOSURE,
            StringTextEnums.STR_ADJUST_CONTRAST,
            StringTextEnums.STR_ADJUST_SHADOW,
            StringTextEnums.STR_ADJUST_HIGHLIGHT,
            StringTextEnums.STR_ADJUST_SHARPNESS,
            StringTextEnums.STR_ADJUST_X3FILLLIGHT,
            StringTextEnums.STR_ADJUST_HIGHLIGHTPIXEL,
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
        protected new object[] m_eX3fSettingColumn2 =
        {

            ITEM_BLANK_ID,
            ITEM_BLANK_ID,
             ITEM_BLANK_ID,
            ITEM_BLANK_ID,
            ITEM_BLANK_ID,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID ,
            ITEM_BLANK_ID
        };

        /// <summary>
        /// 4列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn3 =
        {
             
        };

        /// <summary>
        /// 5列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn4 =
        {
            
        };

        /// <summary>
        /// 6列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn5 =
        {
          
        };

        /// <summary>
        /// 7列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn6 =
        {
            
        };


        /// <summary>
        /// 8列目設定値配列
        /// </summary>
        protected new object[] m_eX3fSettingColumn7 =
        {
           
        };

      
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
            m_dispConv.createDisplayValue_CommonNOTAG,
            m_dispConv.createDisplayValue_BWColorMixingMono,
            m_dispConv.createDisplayValue_BWFilmGrainSizeMono,
            m_dispConv.createDisplayValue_BWFilmGrainRoughnessMono,
            m_dispConv.createDisplayValue_NoiseReductionLumaMono,
            m_dispConv.createDisplayValue_NoiseReductionBandingMono,
            m_dispConv.createDisplayValue_VignettingPositionMono,
            m_dispConv.createDisplayValue_VignettingAdjustMono,
            m_dispConv.createDisplayValue_BWTorningMono,
            m_dispConv.createDisplayValue_CommonNOTAG,
        };






        /// <summary>
        /// PhotoInfoDlgへ情報を渡すInfoControlのフォームのコンストラクタ
        /// </summary>
        /// <param name="clsImageFileInfo">比較をしたい画像ファイルの情報</param>
        /// <param name="eInfoKind">Info Controlの種別</param>
        public PhotoInfoX3fV3Bw(ImageFileInfo clsImageFileInfo,
            PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
            : base(clsImageFileInfo, eInfoKind)

        {
            // Base-class code that names m_ePhotoInfoColumn2 reaches the base field, not this
            // hiding one, so the table is handed over through m_ePhotoInfoColumn2_base. The field
            // initializers above ran before the base constructor, but this body runs after it, so
            // the base constructor itself never sees these assignments.
            this.m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;
            // Column 3 has 23 entries, as column 2 does. All are ITEM_NOADD_ID except zero-based
            // indexes 11, 12 and 20, which carry the restricted image area, medium format aspect
            // ratio and environment settings combo tags.
            this.m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;
            // Every entry of column 4 is ITEM_NOADD_ID, so it holds no EmTagID at all.
            this.m_ePhotoInfoColumn4_base = m_ePhotoInfoColumn4;

            // Setting column 1 holds 17 labels and lines up index by index with the 17 formatters
            // in m_cbX3FInfoArray. A label followed by ITEM_BLANK_ID rows spans several
            // formatters. For example, STR_ADJUST_FILMGRAIN at index 9 pairs with the grain size
            // formatter, and the blank at index 10 pairs with grain roughness. Noise reduction
            // (11, 12) and vignetting (13, 14) split the same way. Adding or removing a label
            // means changing the formatter array at the same index.
            this.m_eX3fSettingColumn1_base = m_eX3fSettingColumn1;
            // Column 2 is 17 ITEM_BLANK_ID entries, one for each row of column 1.
            this.m_eX3fSettingColumn2_base = m_eX3fSettingColumn2;
            // Columns 3 to 7 are empty arrays rather than null, so they are handed over with
            // length zero.
            this.m_eX3fSettingColumn3_base = m_eX3fSettingColumn3;
            this.m_eX3fSettingColumn4_base = m_eX3fSettingColumn4;
            this.m_eX3fSettingColumn5_base = m_eX3fSettingColumn5;
            this.m_eX3fSettingColumn6_base = m_eX3fSettingColumn6;
            this.m_eX3fSettingColumn7_base = m_eX3fSettingColumn7;

            // The formatter delegates are bound in a field initializer, which can only reach
            // static members, so m_dispConv is static. Indexes 7 (highlight pixel) and 16 (aspect
            // ratio) use createDisplayValue_CommonNOTAG instead of a mono-specific formatter.
            this.m_cbX3FInfoArray_base = m_cbX3FInfoArray;
        }

        /// <summary>
        /// 写真情報でごちょごちょするのでこちらも書き換えておく
        /// </summary>
        /// <param name="stAdjust"></param>
        /// <param name="shootingAdjus"></param>
        protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjus)
        {
            // The header read fills stAdjust in place through a temporary AdjustmentParametersIF
            // built on the same ImageFileInfo. The version fields are written afterwards, so they
            // end up with checkX3FFileVersion's values whatever the header read put there.
            AdjustmentParametersIF clsIF = new AdjustmentParametersIF(m_clsImageFileInfo);
            MainProcess clsMain = MainProcess.getInstance();
            clsMain.getAdjustmentParametersFromHeader(clsIF, ref stAdjust);
            // These locals start at null and zero. If checkX3FFileVersion leaves a version
            // untouched, stAdjust receives zero for it.
            string cameraModel = null;
            ulong processVersion = 0;
            uint x3fVersion = 0;
            // cameraModel is fetched but not used here. Only the process version and the file
            // version are kept.
            clsMain.checkX3FFileVersion(m_clsImageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
            // The file version goes into uiX3FileVersion and the process version into
            // eProcessVersion. Swapping the two out values would mix up the file version and the
            // process version.
            stAdjust.uiX3FileVersion = x3fVersion;
            stAdjust.eProcessVersion = processVersion;
            // clsIF is needed only for the header read, so it is released once stAdjust is filled;
            // the version check works from m_clsImageFileInfo directly.
            clsIF.Dispose();
            clsMain = null;
        }
    }
}
