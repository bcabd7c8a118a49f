/*
 * Builds the rows that the photo-information and custom-setting panels show for one image.
 * Parallel object arrays describe each row by index: a label enum, tag IDs for up to three more
 * columns, and a matching formatting callback. Each createListData_* method walks those arrays,
 * turns every entry into a PhotoInfoItem through addColumnItem, and fills the row's DisplayItem
 * through the callback or a case-specific override. It then copies colour and font from the first
 * label found and appends the row to m_PhotoInfoList or m_SettingInfoList. The constructor must
 * run first, since it creates the tag reader and loads the shared static converter that every
 * callback reads. The builders here only append, so a second call adds a second copy of every row.
 */
using System;
using System.Collections.Generic;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Subclasses can override the list builders and the setAdjustParam hook. The protected arrays
    /// are not readonly, so a subclass may also replace them, and each builder reads whatever the
    /// arrays hold at call time. For the photo list, the four column arrays and
    /// m_cbPhotoInfoArray_base must stay the same length and in the same row order, because one
    /// index i addresses all five. Rows whose column-3 and column-4 entries are ITEM_NOADD_ID end
    /// up with fewer cells, so code indexing RowItems must check Count first.
    /// </summary>
    internal class PhotoInfoImageBase : System.IDisposable
    {
        /// <summary>写真情報：データ保持リスト</summary>
        protected List<PhotoInfoData> m_PhotoInfoList;
        /// <summary>カメラ設定情報：データ保持リスト</summary>
        protected List<PhotoInfoData> m_SettingInfoList;
        /// <summary>ファイル情報クラスへのポインタ</summary>
        protected ImageFileInfo m_clsImageFileInfo;
        /// <summary>Exif/SPPA/タグ解析</summary>
        protected PhotoInfoTagValueIF m_clsPhotoInfoIf;
        /// <summary>写真情報データ：項目無し データの対象としない</summary>
        public const uint ITEM_BLANK_ID = 0xFFFFFFFF;
        /// <summary>写真情報データ：未対応の項目 データの対象としない</summary>
        public const uint ITEM_NOSUPPORT_ID = 0xFFFFFFFE;
        /// <summary>タグが無く対象としない</summary>
        public const uint ITEM_NOADD_ID = 0xFFFFFFFD;
        /// <summary>写真情報：行の上限</summary>
        public const int m_iPhotoInfoRowMax = 22;
        /// <summary>カスタム設定情報：行の上限</summary>
        public const int m_iSettingInfoRowMax = 46;
        /// <summary>サード製APD判定</summary>
        protected uint m_uiSppaApdNumber;

        /// <summary>BRIRERELJpeg 判定用ソフトウェア名</summary>
        private const string DORTANEX_BRIREREL_FILTER = "DORTANEX Photo Pro";


        /// <summary>写真情報：初期設定リスト、左カラム</summary>
        protected object[] m_ePhotoInfoColumn1_base =
        {
            // [左カラム:文字列、中カラム:文字列、右カラム:文字列、取得先:右カラムに編集した値を表示する場合に利用]
            // --- 1行目　撮影日時, INFO_TAG_ID_DATE_TIME_ORIGINAL, INFO_DATA_DATE_TIME_ORIGINAL　---
            StringTextEnums.INFO_LABEL_UI_DATE_TIME,
            // --- 2行目　撮影モード, シャッタースピード優先, 絞り優先, ---
            StringTextEnums.INFO_LABEL_UI_EXPOSURE_MODE,
            // --- 3行目　露出補正、SPU SPF, ---
            StringTextEnums.INFO_LABEL_UI_EXPOSURE_COMPENSATION,
            // --- 4行目　ISO感度, ---
            StringTextEnums.INFO_LABEL_UI_ISO,
            // --- 5行目　ホワイトバランス, ---
            StringTextEnums.INFO_LABEL_UI_WB,
            // --- 6行目　カラーモード, ---
            StringTextEnums.INFO_LABEL_UI_COLOR_MODE,
            // --- 7行目　フラッシュ, INFO_TAG_ID_FLASH, INFO_DATA_FLASH　---              
            StringTextEnums.INFO_LABEL_UI_FLASH,
            // --- 8行目　シャッタースピード, ---
            StringTextEnums.INFO_LABEL_UI_SHUTTER,
            // --- 9行目　絞り値, INFO_TAG_ID_FNUMBER, INFO_DATA_FNUMBER　---
            StringTextEnums.INFO_LABEL_UI_APERTURE,
            // --- 10行目　オートフォーカス, ---
            StringTextEnums.INFO_LABEL_UI_AP_AUTO_FOCUS,
            // --- 11行目　フォーカスエイド, ---
            StringTextEnums.INFO_LABEL_UI_AP_FOCUS_AID,
            // --- 12行目　焦点距離, INFO_TAG_ID_FOCAL_LENGTH, INFO_DATA_FOCAL_LENGTH　---
            StringTextEnums.INFO_LABEL_UI_FOCAL_LENGTH,
            // --- 13行目　レンズ名, INFO_TAG_ID_LENS_MODEL, INFO_DATA_LENS_MODEL　---
            StringTextEnums.INFO_LABEL_UI_LENS_MODEL,
            // --- 14行目　レンズ倍率, INFO_TAG_ID_MAX_APERTURE_VALUE, INFO_DATA_MAX_APERTURE_VALUE　INFO_DATA_BRIGHT_LENS_MAGNIFIED_APERTURE　---
            StringTextEnums.INFO_LABEL_UI_LENS_MAGNIFICATION,
            // --- 15行目　解像度, INFO_TAG_ID_IMAGE_WIDTH, INFO_DATA_IMAGE_WIDTH, / INFO_TAG_ID_IMAGE_HEIGHT, INFO_DATA_IMAGE_HEIGHT　---
            StringTextEnums.INFO_LABEL_UI_RESOLUTION,
            // --- 16行目　ドライブモード, ---
            StringTextEnums.INFO_LABEL_UI_DRIVE,
            // --- 17行目　露出ブラケット枚数, ---
            StringTextEnums.INFO_LABEL_UI_BRACKET_AMOUNT,
            // --- 18行目　露出ブラケット幅, ---
            StringTextEnums.INFO_LABEL_UI_BRACKET_RANGE,
            // --- 19行目　撮影者名, INFO_TAG_ID_ARTIST, INFO_DATA_ARTIST　---
            StringTextEnums.INFO_LABEL_UI_ARTIST,
            // --- 20行目　著作権者, INFO_TAG_ID_COPY_RIGHT, INFO_DATA_COPY_RIGHT　---
            StringTextEnums.INFO_LABEL_UI_COPY_RIGHT,
            // --- 21行目　カメラモデル, INFO_TAG_ID_MODEL, INFO_DATA_CAM_MODEL　---
            StringTextEnums.INFO_LABEL_UI_CAM_MODEL,
            // --- 22行目　ファームウェアVer ---
            StringTextEnums.INFO_LABEL_UI_CAM_FW_VERSION,
            // --- 23行目　ユニークID, INFO_TAG_ID_UNIQUE_IMAGE_ID, INFO_DATA_UNIQUE_IMAGE_ID ---
            StringTextEnums.INFO_LABEL_UI_UNIQUE_IMAGE_ID
        };

        /// <summary>写真情報：初期設定リスト、中カラム</summary>
        protected object[] m_ePhotoInfoColumn2_base =
        {
            // [左カラム:文字列、中カラム:文字列、右カラム:文字列、取得先:右カラムに編集した値を表示する場合に利用]
            // --- 1行目　撮影日時, INFO_TAG_ID_DATE_TIME_ORIGINAL, INFO_DATA_DATE_TIME_ORIGINAL　---
            EmTagID.TAG_DATETIME,
            // --- 2行目　撮影モード, シャッタースピード優先, 絞り優先, ---
            EmTagID.INFO_TAG_ID_CAM_MODE,
            // --- 3行目　露出補正、SPU SPF, ---
            EmTagID.TAG_EXPOSUREBIASVALUE,
            // --- 4行目　ISO感度, ---
            EmTagID.TAG_PROP_ISO,
            // --- 5行目　ホワイトバランス, ---
            EmTagID.TAG_WHITEBALANCE,
            // --- 6行目　カラーモード, ---
            EmTagID.TAG_COLORMODE,
            // --- 7行目　フラッシュ, INFO_TAG_ID_FLASH, INFO_DATA_FLASH　---              
            EmTagID.TAG_FLASH,
            // --- 8行目　シャッタースピード, ---
            EmTagID.TAG_EXPOSURETIME,
            // --- 9行目　絞り値, INFO_TAG_ID_FNUMBER, INFO_DATA_FNUMBER　---
            EmTagID.TAG_FNUMBER,
            // --- 10行目　オートフォーカス, ---
            EmTagID.TAG_FOCUSMODE,
            // --- 11行目　フォーカスエイド, ---
            EmTagID.INFO_TAG_ID_FOCUS_AID,
            // --- 12行目　焦点距離, INFO_TAG_ID_FOCAL_LENGTH, INFO_DATA_FOCAL_LENGTH　---
            EmTagID.TAG_FOCALLENGTH,
            // --- 13行目　レンズ名, INFO_TAG_ID_LENS_MODEL, INFO_DATA_LENS_MODEL　---
            EmTagID.TAG_LENSMODEL,
            // --- 14行目　レンズ倍率, INFO_TAG_ID_MAX_APERTURE_VALUE, INFO_DATA_MAX_APERTURE_VALUE　INFO_DATA_BRIGHT_LENS_MAGNIFIED_APERTURE　---
            EmTagID.TAG_MAXAPERTUREVALUE,
            // --- 15行目　解像度, INFO_TAG_ID_IMAGE_WIDTH, INFO_DATA_IMAGE_WIDTH, / INFO_TAG_ID_IMAGE_HEIGHT, INFO_DATA_IMAGE_HEIGHT　---
            EmTagID.INFO_TAG_ID_IMAGE_RESOLUTION,
            // --- 16行目　ドライブモード, ---
            EmTagID.TAG_DRIVEMODE,
            // --- 17行目　露出ブラケット枚数, ---
            EmTagID.TAG_BRACKETAMOUNT,
            // --- 18行目　露出ブラケット幅, ---
            EmTagID.TAG_BRACKETRANGE,
            // --- 19行目　撮影者名, INFO_TAG_ID_ARTIST, INFO_DATA_ARTIST　---
            EmTagID.TAG_ARTIST,
            // --- 20行目　著作権者, INFO_TAG_ID_COPY_RIGHT, INFO_DATA_COPY_RIGHT　---
            EmTagID.TAG_COPYRIGHT,
            // --- 21行目　カメラモデル, INFO_TAG_ID_MODEL, INFO_DATA_CAM_MODEL　---
            EmTagID.TAG_MODEL,
            // --- 22行目　ファームウェアVer ---
            EmTagID.TAG_PROP_FIRMVERS,
            // --- 23行目　ユニークID, INFO_TAG_ID_UNIQUE_IMAGE_ID, INFO_DATA_UNIQUE_IMAGE_ID ---
            EmTagID.TAG_IMAGEUNIQUEID
        };

        /// <summary>写真情報：初期設定リスト、右カラム</summary>
        protected object[] m_ePhotoInfoColumn3_base =
        {
            // [左カラム:文字列、中カラム:文字列、右カラム:文字列、取得先:右カラムに編集した値を表示する場合に利用]
            // --- 1行目　撮影日時, INFO_TAG_ID_DATE_TIME_ORIGINAL, INFO_DATA_DATE_TIME_ORIGINAL　---
            ITEM_NOADD_ID,
            // --- 2行目　撮影モード, シャッタースピード優先, 絞り優先, ---
            ITEM_NOADD_ID,
            // --- 3行目　露出補正、SPU SPF, ---
            ITEM_NOADD_ID,
            // --- 4行目　ISO感度, ---
            ITEM_NOADD_ID,
            // --- 5行目　ホワイトバランス, ---
            EmTagID.INFO_TAG_ID_WB_COLOR_TEMP,
            // --- 6行目　カラーモード, ---
            EmTagID.INFO_TAG_ID_CO_INTERNAL_COLOR_MODE,
            // --- 7行目　フラッシュ, INFO_TAG_ID_FLASH, INFO_DATA_FLASH　---              
            ITEM_NOADD_ID,
            // --- 8行目　シャッタースピード, ---
            ITEM_NOADD_ID,
            // --- 9行目　絞り値, INFO_TAG_ID_FNUMBER, INFO_DATA_FNUMBER　---
            ITEM_NOADD_ID,
            // --- 10行目　オートフォーカス, ---
            ITEM_NOADD_ID,
            // --- 11行目　フォーカスエイド, ---
            ITEM_NOADD_ID,
            // --- 12行目　焦点距離, INFO_TAG_ID_FOCAL_LENGTH, INFO_DATA_FOCAL_LENGTH　---
            EmTagID.INFO_TAG_ID_CAM_MANUAL_LENS_MAGNIFICATION,
            // --- 13行目　レンズ名, INFO_TAG_ID_LENS_MODEL, INFO_DATA_LENS_MODEL　---
            EmTagID.INFO_TAG_ID_CAM_LENS_INFO,
            // --- 14行目　レンズ倍率, INFO_TAG_ID_MAX_APERTURE_VALUE, INFO_DATA_MAX_APERTURE_VALUE　INFO_DATA_BRIGHT_LENS_MAGNIFIED_APERTURE　---
            ITEM_NOADD_ID,
            // --- 15行目　解像度, INFO_TAG_ID_IMAGE_WIDTH, INFO_DATA_IMAGE_WIDTH, / INFO_TAG_ID_IMAGE_HEIGHT, INFO_DATA_IMAGE_HEIGHT　---
            ITEM_NOADD_ID,
            // --- 16行目　ドライブモード, ---
            ITEM_NOADD_ID,
            // --- 17行目　露出ブラケット枚数, ---
            ITEM_NOADD_ID,
            // --- 18行目　露出ブラケット幅, ---
            ITEM_NOADD_ID,
            // --- 19行目　撮影者名, INFO_TAG_ID_ARTIST, INFO_DATA_ARTIST　---
            ITEM_NOADD_ID,
            // --- 20行目　著作権者, INFO_TAG_ID_COPY_RIGHT, INFO_DATA_COPY_RIGHT　---
            ITEM_NOADD_ID,
            // --- 21行目　カメラモデル, INFO_TAG_ID_MODEL, INFO_DATA_CAM_MODEL　---
            EmTagID.TAG_MODEL,
            // --- 22行目　ファームウェアVer ---
            ITEM_NOADD_ID,
            // --- 23行目　ユニークID, INFO_TAG_ID_UNIQUE_IMAGE_ID, INFO_DATA_UNIQUE_IMAGE_ID ---
            ITEM_NOADD_ID
        };

        /// <summary>写真情報：初期設定リスト、右カラム編集文字列カラム</summary>
        protected object[] m_ePhotoInfoColumn4_base =
        {
            // [左カラム:文字列、中カラム:文字列、右カラム:文字列、取得先:右カラムに編集した値を表示する場合に利用]
            // --- 1行目　撮影日時, INFO_TAG_ID_DATE_TIME_ORIGINAL, INFO_DATA_DATE_TIME_ORIGINAL　---
            ITEM_NOADD_ID,
            // --- 2行目　撮影モード, シャッタースピード優先, 絞り優先, ---
            ITEM_NOADD_ID,
            // --- 3行目　露出補正、SPU SPF, ---
            ITEM_NOADD_ID,
            // --- 4行目　ISO感度, ---
            ITEM_NOADD_ID,
            // --- 5行目　ホワイトバランス, ---
            ITEM_NOADD_ID,
            // --- 6行目　カラーモード, ---
            ITEM_NOADD_ID,
            // --- 7行目　フラッシュ, INFO_TAG_ID_FLASH, INFO_DATA_FLASH　---              
            ITEM_NOADD_ID,
            // --- 8行目　シャッタースピード, ---
            ITEM_NOADD_ID,
            // --- 9行目　絞り値, INFO_TAG_ID_FNUMBER, INFO_DATA_FNUMBER　---
            ITEM_NOADD_ID,
            // --- 10行目　オートフォーカス, ---
            ITEM_NOADD_ID,
            // --- 11行目　フォーカスエイド, ---
            ITEM_NOADD_ID,
            // --- 12行目　焦点距離, INFO_TAG_ID_FOCAL_LENGTH, INFO_DATA_FOCAL_LENGTH　---
            ITEM_NOADD_ID,
            // --- 13行目　レンズ名, INFO_TAG_ID_LENS_MODEL, INFO_DATA_LENS_MODEL　---
            ITEM_NOADD_ID,
            // --- 14行目　レンズ倍率, INFO_TAG_ID_MAX_APERTURE_VALUE, INFO_DATA_MAX_APERTURE_VALUE　INFO_DATA_BRIGHT_LENS_MAGNIFIED_APERTURE　---
            ITEM_NOADD_ID,
            // --- 15行目　解像度, INFO_TAG_ID_IMAGE_WIDTH, INFO_DATA_IMAGE_WIDTH, / INFO_TAG_ID_IMAGE_HEIGHT, INFO_DATA_IMAGE_HEIGHT　---
            ITEM_NOADD_ID,
            // --- 16行目　ドライブモード, ---
            ITEM_NOADD_ID,
            // --- 17行目　露出ブラケット枚数, ---
            ITEM_NOADD_ID,
            // --- 18行目　露出ブラケット幅, ---
            ITEM_NOADD_ID,
            // --- 19行目　撮影者名, INFO_TAG_ID_ARTIST, INFO_DATA_ARTIST　---
            ITEM_NOADD_ID,
            // --- 20行目　著作権者, INFO_TAG_ID_COPY_RIGHT, INFO_DATA_COPY_RIGHT　---
            ITEM_NOADD_ID,
            // --- 21行目　カメラモデル, INFO_TAG_ID_MODEL, INFO_DATA_CAM_MODEL　---
            ITEM_NOADD_ID,
            // --- 22行目　ファームウェアVer ---
            ITEM_NOADD_ID,
            // --- 23行目　ユニークID, INFO_TAG_ID_UNIQUE_IMAGE_ID, INFO_DATA_UNIQUE_IMAGE_ID ---
            ITEM_NOADD_ID
        };

        /// <summary>写真情報：表示用コールバック関数リスト</summary>
        protected PhotoInfoDisplayFormat.cbDisplayFormat[] m_cbPhotoInfoArray_base =
        {
            // [左カラム:文字列、中カラム:文字列、右カラム:文字列、取得先 中カラムに編集した値を表示する場合に利用]
            // --- 1行目　撮影日時, INFO_TAG_ID_DATE_TIME_ORIGINAL, INFO_DATA_DATE_TIME_ORIGINAL　---
            m_dispConv.createDisplayValue_DateTime,
            // --- 2行目　撮影モード, シャッタースピード優先, 絞り優先, ---
            m_dispConv.createDisplayValue_ExposureMode,
            // --- 3行目　露出補正、SPU SPF, ---
            m_dispConv.createDisplayValue_ExposureComp,
            // --- 4行目　ISO感度, ---
            m_dispConv.createDisplayValue_Iso,
            // --- 5行目　ホワイトバランス, ---
            m_dispConv.createDisplayValue_WhiteBalance,
            // --- 6行目　カラーモード, ---
            m_dispConv.createDisplayValue_ColorMode,
            // --- 7行目　フラッシュ, INFO_TAG_ID_FLASH, INFO_DATA_FLASH　---              
            m_dispConv.createDisplayValue_Flash,
            // --- 8行目　シャッタースピード, ---
            m_dispConv.createDisplayValue_ShutterSpeed,
            // --- 9行目　絞り値, INFO_TAG_ID_FNUMBER, INFO_DATA_FNUMBER　---
            m_dispConv.createDisplayValue_FNumber,
            // --- 10行目　オートフォーカス, ---
            m_dispConv.createDisplayValue_AEmode,
            // --- 11行目　フォーカスエイド, ---
            m_dispConv.createDisplayValue_FocusMode,
            // --- 12行目　焦点距離, INFO_TAG_ID_FOCAL_LENGTH, INFO_DATA_FOCAL_LENGTH　---
            m_dispConv.createDisplayValue_FLength,
            // --- 13行目　レンズ名, INFO_TAG_ID_LENS_MODEL, INFO_DATA_LENS_MODEL　---
            m_dispConv.createDisplayValue_LensModel,
            // --- 14行目　レンズ倍率, INFO_TAG_ID_MAX_APERTURE_VALUE, INFO_DATA_MAX_APERTURE_VALUE　INFO_DATA_BRIGHT_LENS_MAGNIFIED_APERTURE　---
            m_dispConv.createDisplayValue_Magnification,
            // --- 15行目　解像度, INFO_TAG_ID_IMAGE_WIDTH, INFO_DATA_IMAGE_WIDTH, / INFO_TAG_ID_IMAGE_HEIGHT, INFO_DATA_IMAGE_HEIGHT　---
            m_dispConv.createDisplayValue_Resolution,
            // --- 16行目　ドライブモード, ---
            m_dispConv.createDisplayValue_Drive,
            // --- 17行目　露出ブラケット枚数, ---
            m_dispConv.createDisplayValue_BracketAmount,
            // --- 18行目　露出ブラケット幅, ---
            m_dispConv.createDisplayValue_BracketRange,
            // --- 19行目　撮影者名, INFO_TAG_ID_ARTIST, INFO_DATA_ARTIST　---
            m_dispConv.createDisplayValue_Artist,
            // --- 20行目　著作権者, INFO_TAG_ID_COPY_RIGHT, INFO_DATA_COPY_RIGHT　---
            m_dispConv.createDisplayValue_Copyright,
            // --- 21行目　カメラモデル, INFO_TAG_ID_MODEL, INFO_DATA_CAM_MODEL　---
            m_dispConv.createDisplayValue_CamModel,
            // --- 22行目　ファームウェアVer ---
            m_dispConv.createDisplayValue_FirmwareVersion,
            // --- 23行目　ユニークID, INFO_TAG_ID_UNIQUE_IMAGE_ID, INFO_DATA_UNIQUE_IMAGE_ID ---
            m_dispConv.createDisplayValue_ImageUniqueId
        };

        /// <summary>
        /// 写真情報データリスト
        /// </summary>
        public List<PhotoInfoData> PhotoInfoList
        {
            // Returns the live list, not a copy, so a caller holding it sees rows appended by
            // later builder calls and the nulled fields left by Dispose.
            get
            {
                return m_PhotoInfoList;
            }
        }

        /// <summary>
        /// カメラ設定情報データリスト
        /// </summary>
        public List<PhotoInfoData> SettingInfoList
        {
            // Same live-list behaviour as PhotoInfoList, filled only by createListData_X3fInfo and
            // createListData_X3iInfo.
            get
            {
                return m_SettingInfoList;
            }
        }

        /// <summary>X3F：初期設定リスト、左カラム</summary>
        protected object[] m_eX3fSettingColumn1_base =
        {
            // [左カラム:文字列、中カラム:文字列、取得先:素データ、右カラム:文字列、取得先:編集した値を表示する場合に利用]
            // --- 1行目　明るさ ---
            StringTextEnums.INFO_LABEL_X3IX_EXPOSURE_LEVEL,
            // --- 2行目　コントラスト --- 
            StringTextEnums.INFO_LABEL_X3IX_CONTRAST_LEVEL,
            // --- 3行目　シャドー ---              
            StringTextEnums.INFO_LABEL_X3IX_SHADOW_LOW,
            // --- 4行目　ハイライト ---
            StringTextEnums.INFO_LABEL_X3IX_HIGHLIGHT_LOW,
            // --- 5行目　彩度 ---
            StringTextEnums.INFO_LABEL_X3IX_SATURATION_LEVEL,
            // --- 6行目　シャープネス ---
            StringTextEnums.INFO_LABEL_X3IX_SHARPNESS_LEVEL,
            // --- 7行目　Fill Light ---
            StringTextEnums.INFO_LABEL_X3IX_FILL_LIGHT,
            // --- 8行目　SPUAdvancedモード ---
            StringTextEnums.INFO_LABEL_X3IX_SPU_ADVANCED,
            // --- 9行目　ハイライトBlend ---
            StringTextEnums.INFO_LABEL_X3IX_LEENS_BLEND,
            // --- 10行目　色調補正 ---
            StringTextEnums.INFO_LABEL_X3IX_COLOR_ADJUST,
            // --- 11行目　クロマノイズリダクション ---
            StringTextEnums.INFO_LABEL_X3IX_COLOR_NOISE_REDUCTION,
            // --- 12行目　ルミナンスノイズリダクション ---
            ITEM_BLANK_ID,
            // --- 13行目　バンディングリダクション ---
            ITEM_BLANK_ID,
            // --- 14行目　レンズ収差補正 ---
            StringTextEnums.INFO_LABEL_X3IX_COLOR_ABERRATION_CORRECTION,
            // --- 15行目　マニュアル収差補正パラメータ設定 ---
            StringTextEnums.INFO_LABEL_UI_NOT_USE_STR,
            // --- 16行目　DefringeInfo ---
            StringTextEnums.INFO_LABEL_X3IX_DEFRINGE_GREEN_HUE,
            ITEM_BLANK_ID,
            ITEM_BLANK_ID,
            StringTextEnums.INFO_LABEL_X3IX_DEFRINGE_MAGENTA_HUE,
            ITEM_BLANK_ID,
            ITEM_BLANK_ID,
            // --- 17行目　カスタムコントラスト ---
            StringTextEnums.INFO_LABEL_X3IX_CUSTOM_CONTRAST,
            // --- 18行目　ダストオフ設定 ---
            StringTextEnums.INFO_LABEL_X3IX_EXTEND_YUV_MODE
        };

        /// <summary>X3F：初期設定リスト、左カラム</summary>
        protected object[] m_eX3fSettingColumn2_base =
        {            
        };

        /// <summary>X3F：初期設定リスト、第2カラム</summary>
        protected object[] m_eX3fSettingColumn3_base =
        {            
        };

        /// <summary>X3F：初期設定リスト、第3カラム</summary>
        protected object[] m_eX3fSettingColumn4_base =
        {
        };

        /// <summary>X3F：初期設定リスト、第4カラム</summary>
        protected object[] m_eX3fSettingColumn5_base =
        {
        };

        /// <summary>X3F：初期設定リスト、第5カラム</summary>
        protected object[] m_eX3fSettingColumn6_base =
        {
        };

        /// <summary>X3F：初期設定リスト、第6カラム</summary>
        protected object[] m_eX3fSettingColumn7_base =
        {
        };
        /// <summary>X3F：表示用コールバック関数リスト</summary>
        protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray_base =
        {
            // [左カラム:文字列、取得先:編集した値を表示する場合に利用]
            // --- 1行目　明るさ ---
            m_dispConv.createDisplayValue_ExposureColor,
            // --- 2行目　コントラスト --- 
            m_dispConv.createDisplayValue_ContrastColor,
            // --- 3行目　シャドー ---              
            m_dispConv.createDisplayValue_ShadowColor,
            // --- 4行目　ハイライト ---
            m_dispConv.createDisplayValue_HighlightColor,
            // --- 5行目　彩度 ---
            m_dispConv.createDisplayValue_SaturationColor,
            // --- 6行目　シャープネス ---
            m_dispConv.createDisplayValue_SharpnessColor,
            // --- 7行目　Fill Light ---
            m_dispConv.createDisplayValue_X3FillLightColor,
             // --- 8行目　SPUAdvancedモード ---
            m_dispConv.createDisplayValue_CommonNOTAG,
           // --- 9行目　ハイライトBlend ---
            m_dispConv.createDisplayValue_HighlightBlendLevelColor,
           // --- 10行目　色調補正 ---
            m_dispConv.createDisplayValue_ColorAdjustColor,
           // --- 11行目　クロマノイズリダクション ---
            m_dispConv.createDisplayValue_NoiseReductionChromaColor,
            // --- 12行目　ルミナンスノイズリダクション ---
            m_dispConv.createDisplayValue_NoiseReductionLumaColor,
            // --- 13行目　バンディングリダクション ---
            m_dispConv.createDisplayValue_NoiseReductionBandingColor,
            // --- 14行目　レンズ収差補正 ---
            m_dispConv.createDisplayValue_ColorAbberationCorrectionLenzColor,
            // --- 15行目　マニュアル収差補正パラメータ設定 ---    
            m_dispConv.createDisplayValue_ColorAbberationCorrectionManualColor,
            // --- 16行目　DefringeInfo ---
            m_dispConv.createDisplayValue_DefringeGreenHueX3F,
            m_dispConv.createDisplayValue_DefringeGreenRangeX3F,
            m_dispConv.createDisplayValue_DefringeGreenAmountX3F,
            m_dispConv.createDisplayValue_DefringeMagentaHueX3F,
            m_dispConv.createDisplayValue_DefringeMagentaRangeX3F,
            m_dispConv.createDisplayValue_DefringeMagentaAmountX3F,
            // --- 17行目　カスタムコントラスト ---
            m_dispConv.createDisplayValue_CommonNOTAG,
            // --- 18行目　ダストオフ設定 ---
            m_dispConv.createDisplayValue_CommonNOTAG
        };

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected PhotoInfoImageBase(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind)
        {
            // A null file info is accepted. m_clsImageFileInfo and m_clsPhotoInfoIf then stay
            // null, so addColumnItem turns every tag column into an unsupported "-" cell, and
            // createListData_X3fInfo and createListData_X3iInfo return E_RTS_ERROR at once.
            if (clsImageFileInfo != null)
            {
                // SPPA データフォーマットチェック
                if (clsImageFileInfo.DataFormat == 0)
                {
                    // Format detection runs here only when DataFormat is still 0, so a format
                    // detected earlier is kept and the detection is not repeated per instance.
                    MainProcess.getInstance().getInputImageDataformat(clsImageFileInfo);
                }
                // The field is assigned before the tag reader is built and before
                // IsNotBRIRERELJpeg runs, and both of those depend on the file info.
                m_clsImageFileInfo = clsImageFileInfo;

                // SPPA の解析クラス
                m_clsPhotoInfoIf = new PhotoInfoTagValueIF(clsImageFileInfo);
            }

            // Both lists are created even when the file info is null, so the getters and Dispose
            // never meet a null list in this class.
            m_PhotoInfoList = new List<PhotoInfoData>();
            m_SettingInfoList = new List<PhotoInfoData>();
            // addColumnItem also reads this kind to decide whether a label cell in column 1 holds
            // the enum itself or its display text, so it must be set before any builder runs.
            m_dispConv.eInfoKind = eInfoKind;
            // Must run after m_clsImageFileInfo is set above, because IsNotBRIRERELJpeg reads that
            // field.
            m_dispConv.bNotBrirerelJpeg = IsNotBRIRERELJpeg();
            // This stays null when the constructor got a null file info, and the callbacks see
            // that null through the shared converter.
            m_dispConv.m_ImageFileInfo = clsImageFileInfo;
        }

        /// <summary>
        /// JPGファイルが BRIRERELJpeg か判定する
        /// </summary>
        /// <returns>BRIRERELJpeg(false) / BRIRERELJpeg以外(true)</returns>
        private bool IsNotBRIRERELJpeg()
        {
            // Starting at false means a null file info, a non-JPEG type, or a missing or empty
            // software tag all give the same answer as a matching software name.
            bool bRet = false;

            if (m_clsImageFileInfo != null)
            {
                // Only JPEG files are checked. Every other file type leaves the result false.
                if (m_clsImageFileInfo.FileType == EmFileType.JPEG || m_clsImageFileInfo.FileType == EmFileType.JPEG)
                {
                    // If getTagValue cannot read the tag, its result is ignored and this empty
                    // string stays in place, so the check below falls through and the method
                    // returns false.
                    string sTagValue = string.Empty;
                    m_clsImageFileInfo.getTagValue(EmTagID.TAG_SOFTWARE, ref sTagValue);
                    
                    if (string.IsNullOrEmpty(sTagValue) == false)
                    {
                        // The length test keeps Substring from throwing
                        // ArgumentOutOfRangeException on a shorter value. The == comparison is
                        // ordinal and case-sensitive. A value that starts with the filter constant
                        // plus a version suffix gives false, while any other non-empty software
                        // name, or one shorter than the constant, gives true.
                        if (sTagValue.Length >= DORTANEX_BRIREREL_FILTER.Length && sTagValue.Substring(0, DORTANEX_BRIREREL_FILTER.Length) == DORTANEX_BRIREREL_FILTER)
                        {
                            bRet = false;
                        }
                        else
                        {
                            bRet = true;
                        }
                    }
                }
            }

            return bRet;
        }
        
        /// <summary>
        /// 調整パラメータの初期値セット（基底クラスでは何もセットしない）
        /// </summary>
        /// <param name="stAdjust">出力：調整パラメータの初期値</param>
        protected virtual void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, 
            ref StructAdjustmentParametersFloat? shootingAdjus)
        {
        }

        /// <summary>
        /// 写真情報リスト作成
        /// </summary>
        public virtual void createListData_PhotoInfo()
        {
            // Holds the style of the first row whose label cell has a non-null StringTxtData.
            // Every row's DisplayItem then copies that colour and font, so all rows share one
            // look.
            StringTxtData sData = null; // 行の区切り線表示で反映する

            // Filled by the first pass from the bracket-range row. It stays 0 when that row has no
            // int[] data, and 0 makes both bracket rows show "-" in the second pass.
            int nProjectFlag = 0;
            bool projective = false;
            // The first pass builds rows only to find the bracket-range row and read its data; it
            // adds nothing to the list. It stops at that row, but each addColumnItem call still
            // reads tags, so those tags are read again in the second pass.
            for (int i = 0; i < m_ePhotoInfoColumn1_base.Length; i++)
            {
                //条件分岐を含むユーティリティ呼出
                PhotoInfoData RowData = new PhotoInfoData();
                // The number passed is the column position. addColumnItem acts on it only for 1,
                // where a thumbnail-label instance keeps the enum instead of text.
                addColumnItem(m_ePhotoInfoColumn1_base[i], ref RowData, 1);
                addColumnItem(m_ePhotoInfoColumn2_base[i], ref RowData, 2);
                addColumnItem(m_ePhotoInfoColumn3_base[i], ref RowData, 3);
                addColumnItem(m_ePhotoInfoColumn4_base[i], ref RowData, 4);
                // Cell 0 is the label and cell 1 is the first tag value. Fewer than two cells can
                // happen only if the tag entry was ITEM_NOADD_ID, which is then dropped.
                if (RowData.RowItems.Count >= 2)
                {
                    // The cast holds because every entry of m_ePhotoInfoColumn1_base is a
                    // StringTextEnums value.
                    StringTextEnums seId = (StringTextEnums)m_ePhotoInfoColumn1_base[i];
                    if (seId == StringTextEnums.INFO_LABEL_UI_BRACKET_RANGE)
                    {
                        // If the tag value is missing or not an int[], the loop ends with
                        // nProjectFlag still 0.
                        if (RowData.RowItems[1].oData == null || !(RowData.RowItems[1].oData.GetType() == typeof(int[])))
                        {
                            break;
                        }
                        int[] cmArray = (int[])RowData.RowItems[1].oData;
                        // Only the first element of the array is used. For example, {2, 0} sets
                        // the flag to 2, so the second pass runs the real callbacks for both
                        // bracket rows.
                        nProjectFlag = cmArray[0];
                        break;
                    }
                }
            }
            
            //表示
            projective = false;
            // The second pass rebuilds each row from scratch, so nothing the first pass created
            // reaches the list.
            for (int i = 0; i < m_ePhotoInfoColumn1_base.Length; i++)
            {
                //条件分岐を含むユーティリティ呼出
                PhotoInfoData RowData = new PhotoInfoData();
                addColumnItem(m_ePhotoInfoColumn1_base[i], ref RowData, 1);
                addColumnItem(m_ePhotoInfoColumn2_base[i], ref RowData, 2);
                addColumnItem(m_ePhotoInfoColumn3_base[i], ref RowData, 3);
                addColumnItem(m_ePhotoInfoColumn4_base[i], ref RowData, 4);
                if (RowData.RowItems.Count >= 2)
                {
                    // An unsupported tag already holds "-" in cell 1, set by addColumnItem, so no
                    // callback runs for it and its display text is copied from that cell below.
                    if (RowData.RowItems[1].uiId != ITEM_NOSUPPORT_ID)
                    {
                        //表示文字列のデータ
                        StringTextEnums seId = (StringTextEnums)m_ePhotoInfoColumn1_base[i];
                        switch (seId)
                        {
                            case StringTextEnums.INFO_LABEL_UI_BRACKET_AMOUNT:
                                // Set when the amount is forced to "-" below, so that the later
                                // bracket-range row shows "-" as well.
                                projective = nProjectFlag == 0;
                                if (nProjectFlag == 0)
                                {
                                    // Both the column cell and the DisplayItem are set, because
                                    // display text is taken from DisplayItem and the unsupported
                                    // branch reads cell 1.
                                    RowData.RowItems[1].oData = "-";
                                    RowData.DisplayItem.oData = "-";
                                }
                                else
                                {
                                    //コールバック呼出
                                    m_cbPhotoInfoArray_base[i](ref RowData);
                                }
                                break;
                            case StringTextEnums.INFO_LABEL_UI_BRACKET_RANGE:
                                // This works only because the bracket-amount row comes before the
                                // bracket-range row in the arrays (rows 17 and 18). If that order
                                // is swapped, projective is still false when the range row is
                                // formatted.
                                if (projective == true)
                                {
                                    RowData.RowItems[1].oData = "-";
                                    RowData.DisplayItem.oData = "-";
                                }
                                else
                                {
                                    //コールバック呼出
                                    m_cbPhotoInfoArray_base[i](ref RowData);
                                }
                                break;
                            // All other rows get their display value from the callback at the same
                            // index. Its signature takes the row by ref, so it could replace the
                            // row object.
                            default:
                                //コールバック呼出
                                m_cbPhotoInfoArray_base[i](ref RowData);
                                break;
                        }
                    }
                }
                // Row 0 is usually the source of the style. If its label lookup returned null, the
                // next row with a non-null label style is used instead, and earlier rows keep
                // default colour and font.
                if (sData == null)
                {
                    sData = RowData.RowItems[0].sData;
                }
                // Each row gets its own StringTxtData so that setting Text on one row cannot
                // change another.
                RowData.DisplayItem.sData = new StringTxtData();
                if (sData != null)
                {
                    RowData.DisplayItem.sData.StringColor = sData.StringColor;
                    RowData.DisplayItem.sData.StringFont = sData.StringFont;

                }

                // The cast needs DisplayItem.oData to be a string or null at this point; any other
                // type throws InvalidCastException.
                RowData.DisplayItem.sData.Text = (string)RowData.DisplayItem.oData;
                if (RowData.RowItems.Count > 1)
                {
                    // For an unsupported tag, the "-" stored in cell 1 by addColumnItem becomes
                    // the shown text, whatever DisplayItem held.
                    if (RowData.RowItems[1].uiId == ITEM_NOSUPPORT_ID)
                    {
                        RowData.DisplayItem.sData.Text = (string)RowData.RowItems[1].oData;
                    }
                }

                m_PhotoInfoList.Add(RowData);
            }
        }

        /// <summary>
        /// 写真情報リスト作成（X3I/IIQ作成されたX3iファイル用）
        /// </summary>
        public virtual void createListData_PhotoInfoX3iInX3f()
        {
            // Same flow as createListData_PhotoInfo with no bracket pre-pass. ISO and bracket
            // range are forced to "-" and every other supported row uses its callback.
            StringTxtData sData = null; // 行の区切り線表示で反映する

            
            // Single pass: each row is built, formatted and appended in one iteration.
            for (int i = 0; i < m_ePhotoInfoColumn1_base.Length; i++)
            {
                //条件分岐を含むユーティリティ呼出
                PhotoInfoData RowData = new PhotoInfoData();
                addColumnItem(m_ePhotoInfoColumn1_base[i], ref RowData, 1);
                addColumnItem(m_ePhotoInfoColumn2_base[i], ref RowData, 2);
                addColumnItem(m_ePhotoInfoColumn3_base[i], ref RowData, 3);
                addColumnItem(m_ePhotoInfoColumn4_base[i], ref RowData, 4);
                if (RowData.RowItems.Count >= 2)
                {
                    if (RowData.RowItems[1].uiId != ITEM_NOSUPPORT_ID)
                    {
                        //表示文字列のデータ
                        switch ((StringTextEnums)m_ePhotoInfoColumn1_base[i])
                        {
                            // ISO is always shown as "-" here, whatever the tag holds.
                            case StringTextEnums.INFO_LABEL_UI_ISO:
                                RowData.RowItems[1].oData = "-";
                                RowData.DisplayItem.oData = "-";
                                break;
                            // Bracket range is always "-" here, while bracket amount still goes
                            // through its callback.
                            case StringTextEnums.INFO_LABEL_UI_BRACKET_RANGE:
                                RowData.RowItems[1].oData = "-";
                                RowData.DisplayItem.oData = "-";
                                break;
                            default:
                                //コールバック呼出
                                m_cbPhotoInfoArray_base[i](ref RowData);
                                break;
                        }
                    }
                }
                // Style capture, per-row StringTxtData and the unsupported-text override work
                // exactly as in createListData_PhotoInfo.
                if (sData == null)
                {
                    sData = RowData.RowItems[0].sData;
                }
                RowData.DisplayItem.sData = new StringTxtData();
                if (sData != null)
                {
                    RowData.DisplayItem.sData.StringColor = sData.StringColor;
                    RowData.DisplayItem.sData.StringFont = sData.StringFont;

                }
                RowData.DisplayItem.sData.Text = (string)RowData.DisplayItem.oData;
                if (RowData.RowItems.Count > 1)
                {
                    if (RowData.RowItems[1].uiId == ITEM_NOSUPPORT_ID)
                    {
                        RowData.DisplayItem.sData.Text = (string)RowData.RowItems[1].oData;
                    }
                }

                m_PhotoInfoList.Add(RowData);
            }
        }


        /// <summary>
        /// 写真情報リスト作成(X3Iファイル)
        /// </summary>
        public virtual void createListData_PhotoInfoX3I(ImageFileInfo imageFileInfo, PhotoInfoData RowDataWb, PhotoInfoData RowDataCm)
        {
            // The WB and colour-mode rows can be replaced by rows prepared earlier with
            // createListData_PhotoInfoX3IWBCM. Shutter speed and unique ID are rebuilt from
            // imageFileInfo, the parameter, not from m_clsImageFileInfo.
            StringTxtData sData = null; // 行の区切り線表示で反映する

            for (int i = 0; i < m_ePhotoInfoColumn1_base.Length; i++)
            {
                //条件分岐を含むユーティリティ呼出
                PhotoInfoData RowData = new PhotoInfoData();
                addColumnItem(m_ePhotoInfoColumn1_base[i], ref RowData, 1);
                addColumnItem(m_ePhotoInfoColumn2_base[i], ref RowData, 2);
                addColumnItem(m_ePhotoInfoColumn3_base[i], ref RowData, 3);
                addColumnItem(m_ePhotoInfoColumn4_base[i], ref RowData, 4);

                //以下の項目のみデータ未設定で追加の条件
                StringTextEnums seId = (StringTextEnums)m_ePhotoInfoColumn1_base[i];
                // The WB and colour-mode rows pass these checks even when their tag is
                // unsupported, so a prepared replacement row can still take their place.
                if (RowData.RowItems.Count >= 2 || seId == StringTextEnums.INFO_LABEL_UI_WB ||
                    seId == StringTextEnums.INFO_LABEL_UI_COLOR_MODE)
                {
                    if (RowData.RowItems[1].uiId != ITEM_NOSUPPORT_ID ||
                        seId == StringTextEnums.INFO_LABEL_UI_WB ||
                        seId == StringTextEnums.INFO_LABEL_UI_COLOR_MODE)
                    {
                        //表示文字列のデータ
                        switch ((StringTextEnums)m_ePhotoInfoColumn1_base[i])
                        {
                            case StringTextEnums.INFO_LABEL_UI_WB:
                                if (RowDataWb != null)
                                {
                                    // The prepared row object itself goes into this list, not a
                                    // copy. The styling steps below then give it a new
                                    // DisplayItem.sData, which the instance that built it also
                                    // sees in its own list.
                                    RowData = RowDataWb;
                                }
                                else
                                {
                                    //コールバック呼出
                                    m_cbPhotoInfoArray_base[i](ref RowData);
                                }
                                break;
                            case StringTextEnums.INFO_LABEL_UI_COLOR_MODE:
                                if (RowDataCm != null)
                                {
                                    RowData = RowDataCm;
                                }
                                else
                                {
                                    //コールバック呼出
                                    m_cbPhotoInfoArray_base[i](ref RowData);
                                }
                                break;
                            // ISO and bracket amount are always shown as "-" for this file kind.
                            case StringTextEnums.INFO_LABEL_UI_ISO:
                            case StringTextEnums.INFO_LABEL_UI_BRACKET_AMOUNT:
                                RowData.RowItems[1].oData = "-";
                                RowData.DisplayItem.oData = "-";
                                break;

                            // SS表示をX3Fファイルと同様にする為、配列で指定されたを外部処理
                            case StringTextEnums.INFO_LABEL_UI_SHUTTER:
                                {
                                    // Shows the range from the first to the last entry of
                                    // x3fDataList, formatted the same way as a single shutter
                                    // speed. The list must have at least one entry or the index
                                    // throws; with one entry both ends are the same value.
                                    TagValueConversion tvc = new TagValueConversion();
                                    string strValue = "-";
                                    ClassAdjustmentParameters.RATIONAL rnShutterValueFirst = SetAdjustmentParametersFileIO.getShutterValueRational(imageFileInfo.x3fDataList[0]);
                                    ClassAdjustmentParameters.RATIONAL rnShutterValueLast = SetAdjustmentParametersFileIO.getShutterValueRational(imageFileInfo.x3fDataList[imageFileInfo.x3fDataList.Count - 1]);
                                    // The rational is passed as {numerator, denominator}, tagged
                                    // as exposure time, and the seconds label is appended. For
                                    // example {1, 250} and {1, 30} give two formatted strings
                                    // joined as "first - last".
                                    string stext = tvc.getStringFromObject_ShutterSpeed(

                                        new uint[] 
                                        { rnShutterValueFirst.ulNum, rnShutterValueFirst.ulDen },(uint)EmTagID.TAG_EXPOSURETIME) 
                                        + Utility.GetStringTxt4Control(StringTextEnums.INFO_LABEL_UI_SECOND.ToString()).Text;
                                    string etext = tvc.getStringFromObject_ShutterSpeed(
                                        new uint[] 
                                        { rnShutterValueLast.ulNum, rnShutterValueLast.ulDen },(uint)EmTagID.TAG_EXPOSURETIME) 
                                        + Utility.GetStringTxt4Control(StringTextEnums.INFO_LABEL_UI_SECOND.ToString()).Text;

                                    strValue = stext + " - " + etext;

                                    RowData.RowItems[1].oData = strValue;
                                    RowData.DisplayItem.oData = strValue;
                                }
                                break;

                            // 取得場所が移動するための外部処理
                            case StringTextEnums.INFO_LABEL_UI_UNIQUE_IMAGE_ID:
                                {
                                    // Starts as null: += on a null string acts as concatenation
                                    // with an empty string, but an empty identifier leaves
                                    // strValue null, and that null becomes the row text.
                                    string strValue = null;
                                    for (int j = 0; j < imageFileInfo.FileHeader.uniqueIdentifier.Length; j++)
                                    {
                                        // Each byte becomes two uppercase hex digits with a
                                        // leading zero, so bytes 0x0A, 0xFF give "0AFF".
                                        strValue += ((int)imageFileInfo.FileHeader.uniqueIdentifier[j]).ToString("x2").ToUpper();
                                    }
                                    RowData.RowItems[1].oData = strValue;
                                    RowData.DisplayItem.oData = strValue;
                                }
                                break;

                            default:
                                //コールバック呼出
                                m_cbPhotoInfoArray_base[i](ref RowData);
                                break;
                        }
                    }
                }
                // Runs on whichever object is now in RowData, including a replacement WB or
                // colour-mode row.
                if (sData == null)
                {
                    sData = RowData.RowItems[0].sData;
                }
                RowData.DisplayItem.sData = new StringTxtData();
                if (sData != null)
                {
                    RowData.DisplayItem.sData.StringColor = sData.StringColor;
                    RowData.DisplayItem.sData.StringFont = sData.StringFont;

                }
                RowData.DisplayItem.sData.Text = (string)RowData.DisplayItem.oData;
                if (RowData.RowItems.Count > 1)
                {
                    if (RowData.RowItems[1].uiId == ITEM_NOSUPPORT_ID)
                    {
                        RowData.DisplayItem.sData.Text = (string)RowData.RowItems[1].oData;
                    }
                }

                m_PhotoInfoList.Add(RowData);
            }
        }

        /// <summary>
        /// 写真情報リスト作成 WB／Color modeの抽出を行う
        /// </summary>
        public void createListData_PhotoInfoX3IWBCM(ref PhotoInfoData RowDataWb, ref PhotoInfoData RowDataCm)
        {
            // Formats every row like the other builders and appends it to this instance's list. It
            // also hands out the WB and colour-mode rows by ref for use in
            // createListData_PhotoInfoX3I. If either tag is unsupported or has too few cells, the
            // matching ref argument keeps whatever the caller passed in.
            StringTxtData sData = null; // 行の区切り線表示で反映する

            for (int i = 0; i < m_ePhotoInfoColumn1_base.Length; i++)
            {
                //条件分岐を含むユーティリティ呼出
                PhotoInfoData RowData = new PhotoInfoData();
                addColumnItem(m_ePhotoInfoColumn1_base[i], ref RowData, 1);
                addColumnItem(m_ePhotoInfoColumn2_base[i], ref RowData, 2);
                addColumnItem(m_ePhotoInfoColumn3_base[i], ref RowData, 3);
                addColumnItem(m_ePhotoInfoColumn4_base[i], ref RowData, 4);
                if (RowData.RowItems.Count >= 2)
                {
                    if (RowData.RowItems[1].uiId != ITEM_NOSUPPORT_ID)
                    {
                        switch ((StringTextEnums)m_ePhotoInfoColumn1_base[i])
                        {
                            case StringTextEnums.INFO_LABEL_UI_WB: // ホワイトバランス
                                //コールバック呼出
                                m_cbPhotoInfoArray_base[i](ref RowData);
                                // The caller gets the same object that is appended below. The
                                // styling steps after the switch run before the method returns, so
                                // the caller sees the finished row.
                                RowDataWb = RowData;
                                break;
                            case StringTextEnums.INFO_LABEL_UI_COLOR_MODE: // カラーモード
                                //コールバック呼出
                                m_cbPhotoInfoArray_base[i](ref RowData);
                                RowDataCm = RowData;
                                break;
                            default:
                                //コールバック呼出
                                m_cbPhotoInfoArray_base[i](ref RowData);
                                break;
                        }
                    }
                }
                // Style capture, per-row StringTxtData and the unsupported-text override work
                // exactly as in the other photo-list builders.
                if (sData == null)
                {
                    sData = RowData.RowItems[0].sData;
                }
                RowData.DisplayItem.sData = new StringTxtData();
                if (sData != null)
                {
                    RowData.DisplayItem.sData.StringColor = sData.StringColor;
                    RowData.DisplayItem.sData.StringFont = sData.StringFont;

                }
                RowData.DisplayItem.sData.Text = (string)RowData.DisplayItem.oData;
                if (RowData.RowItems.Count > 1)
                {
                    if (RowData.RowItems[1].uiId == ITEM_NOSUPPORT_ID)
                    {
                        RowData.DisplayItem.sData.Text = (string)RowData.RowItems[1].oData;
                    }
                }

                m_PhotoInfoList.Add(RowData);
            }
        }

        /// <summary>
        /// X3Fカスタム設定情報リスト作成
        /// </summary>
        /// <returns>正常終了(0) / 異常終了 (1)</returns>
        public virtual EReturnStatus createListData_X3fInfo()
        {
            // Every early return below leaves this error value, and m_SettingInfoList stays
            // untouched in those cases.
            EReturnStatus nRet = EReturnStatus.E_RTS_ERROR; // 戻り値

            if (m_clsImageFileInfo == null)
            {
                return nRet; // 異常終了
            }

            // SPPA データフォーマットチェック
            MainProcess.getInstance().getInputImageDataformat(m_clsImageFileInfo);

            // カスタム調整を含むファイルでないなら処理終了
            if (m_clsImageFileInfo.IsDortanexImage == false)
            {
                // Files without the IsDortanexImage flag set produce no setting rows.
                return nRet; // 異常終了
            }

            // カスタム調整を含まないファイルは表示しない
            if ((m_clsImageFileInfo.FileType != EmFileType.FOVb) && (m_clsImageFileInfo.FileType != EmFileType.NON))
            {
                // For file types other than FOVb and NON, the file must also carry the
                // custom-setting IFD entry, or no rows are built.
                if (m_clsImageFileInfo.IfdInfo.findIfdEntry(EmTagID.INFO_TAG_ID_X3I_CO_CUSTOM) == null)
                {
                    return nRet;
                }
            }

            // Starts at default values. setAdjustParam may fill it, and the base implementation
            // leaves it unchanged.
            StructAdjustmentParametersFloat stAdjust = new StructAdjustmentParametersFloat();

            // SPUのShootingのパラメータを取得する
            StructAdjustmentParametersFloat? shootingAdjus = null;

            StringTxtData sData = null; // 行の区切り線表示で反映する

            // Label entries and callbacks are paired by index, so their counts must match, and
            // this throws before any row is added if they do not. Both hold 23 entries today: rows
            // 1 to 15, six defringe entries for row 16, then rows 17 and 18.
            if (m_eX3fSettingColumn1_base.Length != m_cbX3FInfoArray_base.Length)
            {
                throw new Exception("define error");
            }
            
            // This is a virtual hook. The base version leaves stAdjust at defaults and
            // shootingAdjus null, and both reach every callback unchanged.
            setAdjustParam(ref stAdjust, ref shootingAdjus);


            // One capability object is looked up once and shared by every row built in the loop.
            ClassDllCapabilityData dllCapability = MainProcess.getInstance().getClsDllCapabilityData(m_clsImageFileInfo);

            for (int i = 0; i < m_eX3fSettingColumn1_base.Length; i++)
            {
                //条件分岐を含むユーティリティ呼出
                PhotoInfoData RowData = new PhotoInfoData();
                // The label is added with column number 0, so the thumbnail enum mode in
                // addColumnItem never applies here and the cell holds text. ITEM_BLANK_ID entries
                // give a label cell with empty text and no style.
                addColumnItem(m_eX3fSettingColumn1_base[i], ref RowData, 0);

                // The base arrays for columns 2 and 3 are empty, so these cells are added only
                // when a subclass supplies arrays of the same length as column 1.
                if (m_eX3fSettingColumn2_base != null && m_eX3fSettingColumn2_base.Length == m_eX3fSettingColumn1_base.Length)
                {
                    addColumnItem(m_eX3fSettingColumn2_base[i], ref RowData, 1);
                }
                if (m_eX3fSettingColumn3_base != null)
                {
                    // CompareTo(i) > 0 means Length > i. Because the lengths match, a column-3
                    // cell is added for every row whenever this array is filled.
                    if (m_eX3fSettingColumn3_base.Length.Equals(m_eX3fSettingColumn1_base.Length) &&
                        m_eX3fSettingColumn3_base.Length.CompareTo(i) > 0)
                    {
                        addColumnItem(m_eX3fSettingColumn3_base[i], ref RowData, 1);
                    }
                }
                RowData.Capability = dllCapability;
                //コールバック呼出
                m_cbX3FInfoArray_base[i](ref RowData, stAdjust, shootingAdjus);
                switch ((StringTextEnums)m_eX3fSettingColumn1_base[i])
                {
                    // カスタム設定情報に追加する「SPUAdvancedモード」を 「ON/OFF」で表示する。
                    //
                    //   表1 　「myApdMode - Info」で取得できるmyApdModeと「SPUAdvancedモード」の関連
                    // 
                    //   myApdMode		     「SPUAdvancedモード」※		
                    //      td1          ON				
                    //      td2          ON				
                    //      td3          ON				
                    //      td4          ON				
                    //      td5          OFF			
                    //      td6          OFF			
                    //      td7          OFF			
                    //      td8          OFF			
                    //      td11          -				
                    //      td12          -				
                    //      td13          -				
                    //      td14          -				
                    //      td15          -				
                    //      td16          -				
                    //      td17          -				
                    //      td18          -				
                    //      tds1          OFF			
                    //      tds2          OFF			
                    //      tds3          OFF			
                    //      tds4          ON				
                    //      tds5          ON				
                    //      tds6          ON				
                    //      tds7          ON				
                    //      tds8          ON				
                    //      tdq18          -				
                    //      tdq17          -				
                    //      tdq16          -				
                    //      tdq15          -				
                    //      tdq14          -				
                    //      tdq13          -				
                    //      tdq12          -				
                    //      tdq11          -
                    case StringTextEnums.INFO_LABEL_X3IX_SPU_ADVANCED:
                        // For JPEG and TIFF, the row shows "ON" only when the mode tag equals
                        // APD_PARAM_ADVANCED_ON. Any other value read shows "OFF", and a failed
                        // read shows "-".
                        if (m_clsImageFileInfo.FileType == EmFileType.JPEG ||
                            m_clsImageFileInfo.FileType == EmFileType.TIFF ||
                            m_clsImageFileInfo.FileType == EmFileType.JPEG)
                        {

                            ushort usValue = 0;
                            EmReturn nApdModeRet = m_clsImageFileInfo.getTagValue(EmTagID.INFO_TAG_ID_APD_MODE, ref usValue);
                            if (nApdModeRet == EmReturn.OK)
                            {
                                if (usValue == (ushort)EmApdMode.APD_PARAM_ADVANCED_ON)
                                {
                                    RowData.DisplayItem.oData = "ON";

                                }
                                else
                                {
                                    RowData.DisplayItem.oData = "OFF";

                                }
                            }
                            else
                            {
                                RowData.DisplayItem.oData = "-";
                            }
                        }
                        else if (m_clsImageFileInfo.FileType == EmFileType.DNG ||
                            m_clsImageFileInfo.FileType == EmFileType.NON ||
                            m_clsImageFileInfo.FileType == EmFileType.FOVi)
                        {
                            RowData.DisplayItem.oData = "-";
                        }
                        else
                        {
                            // For other file types, the X3F-family formats listed below show "-"
                            // and any other format keeps the callback's value.
                            uint dataFormat = m_clsImageFileInfo.DataFormat;
                            switch (dataFormat)
                            {
                                case (uint)EmDataFormat.INDEX_X3F: // X3F
                                case (uint)EmDataFormat.INDEX_X3Q:
                                case (uint)EmDataFormat.INDEX_X3IX_RGB_X3F:
                                case (uint)EmDataFormat.INDEX_X3IX_Y_X3F:
                                case (uint)EmDataFormat.INDEX_X3QX_RGB_X3F:
                                case (uint)EmDataFormat.INDEX_X3QX_Y_X3F:
                                    RowData.DisplayItem.oData = "-";
                                    break;
                                default:
                                    //何もしない
                                    break;
                            }
                        }
                        break;

                    // カスタム設定情報に追加する「カスタムコントラスト」を 「ON/OFF」で表示する。
                    //  表2　 「myApdMode - Info」で取得できるmyApdModeと「カスタムコントラスト」の関連
                    // 
                    //   myApdMode		     「カスタムコントラスト」※		
                    //      td1          -		
                    //      td2          -		
                    //      td3          - 		
                    //      td4          -
                    //      td5          ON
                    //      td6          ON
                    //      td7          OFF
                    //      td8          OFF
                    //      td11          ON		
                    //      td12          ON		
                    //      td13          ON		
                    //      td14          ON		
                    //      td15          OFF		
                    //      td16          OFF		
                    //      td17          OFF		
                    //      td18          OFF		
                    //      tds1          OFF		
                    //      tds2          OFF		
                    //      tds3          OFF		
                    //      tds4          -		
                    //      tds5          -		
                    //      tds6          -		
                    //      tds7          -		
                    //      tds8          -		
                    //      tdq18          OFF		
                    //      tdq17          OFF		
                    //      tdq16          OFF		
                    //      tdq15          OFF		
                    //      tdq14          OFF		
                    //      tdq13          OFF		
                    //      tdq12          OFF		
                    //      tdq11          OFF
                    case StringTextEnums.INFO_LABEL_X3IX_CUSTOM_CONTRAST:
                        // Same three-way decision as the advanced-mode row, using the
                        // custom-contrast tag: "ON" only for EmCustomContrast.ON, "OFF" for any
                        // other value read, and "-" when the read fails.
                        if (m_clsImageFileInfo.FileType == EmFileType.JPEG ||
                            m_clsImageFileInfo.FileType == EmFileType.TIFF ||
                            m_clsImageFileInfo.FileType == EmFileType.JPEG)
                        {

                            ushort usValue = 0;
                            EmReturn nApdModeRet = m_clsImageFileInfo.getTagValue(EmTagID.INFO_TAG_ID_CO_CUSTOM_CONTRAST, ref usValue);
                            if (nApdModeRet == EmReturn.OK)
                            {
                                if (usValue == (ushort)EmCustomContrast.ON)
                                {
                                    RowData.DisplayItem.oData = "ON";
                                }
                                else
                                {
                                    RowData.DisplayItem.oData = "OFF";
                                }
                            }
                            else
                            {
                                RowData.DisplayItem.oData = "-";
                            }
                        }
                        else if (m_clsImageFileInfo.FileType == EmFileType.DNG ||
                            m_clsImageFileInfo.FileType == EmFileType.NON ||
                            m_clsImageFileInfo.FileType == EmFileType.FOVi)
                        {
                            RowData.DisplayItem.oData = "-";
                        }
                        else
                        {
                            // Formats outside the X3F family listed below keep the value the
                            // callback produced.
                            uint dataFormat = m_clsImageFileInfo.DataFormat;
                            switch (dataFormat)
                            {
                                case (uint)EmDataFormat.INDEX_X3F: // X3F
                                case (uint)EmDataFormat.INDEX_X3Q:
                                case (uint)EmDataFormat.INDEX_X3IX_RGB_X3F:
                                case (uint)EmDataFormat.INDEX_X3IX_Y_X3F:
                                case (uint)EmDataFormat.INDEX_X3QX_RGB_X3F:
                                case (uint)EmDataFormat.INDEX_X3QX_Y_X3F:
                                    RowData.DisplayItem.oData = "-";
                                    break;
                                default:
                                    //何もしない
                                    break;
                            }
                        }
                        break;
                }
                // Style copying works as in the photo builders. Unlike those builders, this one
                // has no unsupported-tag override, so the text always comes from DisplayItem.
                if (sData == null)
                {
                    sData = RowData.RowItems[0].sData;
                }
                RowData.DisplayItem.sData = new StringTxtData();
                if (sData != null)
                {
                    RowData.DisplayItem.sData.StringColor = sData.StringColor;
                    RowData.DisplayItem.sData.StringFont = sData.StringFont;

                }
                RowData.DisplayItem.sData.Text = (string)RowData.DisplayItem.oData;
                m_SettingInfoList.Add(RowData);
            }


            // Success is reported only after every row has been appended.
            nRet = EReturnStatus.E_RTS_NORMAL; // 正常終了
            return nRet;
        }

        /// <summary>
        /// X3iカスタム設定情報リスト作成
        /// </summary>
        /// <returns>正常終了(0) / 異常終了 (1)</returns>
        public virtual EReturnStatus createListData_X3iInfo()
        {
            // Unlike createListData_X3fInfo, this builder skips format detection and the
            // custom-IFD check and builds rows for any non-null file info.
            EReturnStatus nRet = EReturnStatus.E_RTS_ERROR; // 戻り値

            if (m_clsImageFileInfo == null)
            {
                return nRet; // 異常終了
            }

            StructAdjustmentParametersFloat stAdjust = new StructAdjustmentParametersFloat();

            // SPUのShootingのパラメータを取得する
            StructAdjustmentParametersFloat? shootingAdjus = null;

            StringTxtData sData = null; // 行の区切り線表示で反映する

            if (m_eX3fSettingColumn1_base.Length != m_cbX3FInfoArray_base.Length)
            {
                throw new Exception("define error");
            }

            setAdjustParam(ref stAdjust, ref shootingAdjus);


            // The capability comes from the first x3fDataList entry rather than from the file
            // itself, so that list must not be empty.
            ClassDllCapabilityData dllCapability =
                MainProcess.getInstance().getClsDllCapabilityData(m_clsImageFileInfo.x3fDataList[0]);

            for (int i = 0; i < m_eX3fSettingColumn1_base.Length; i++)
            {
                //条件分岐を含むユーティリティ呼出
                PhotoInfoData RowData = new PhotoInfoData();
                // Only columns 1 and 2 are read here. A column-3 array is ignored even when it is
                // filled.
                addColumnItem(m_eX3fSettingColumn1_base[i], ref RowData, 0);
                if (m_eX3fSettingColumn2_base != null && m_eX3fSettingColumn2_base.Length == m_eX3fSettingColumn1_base.Length)
                {
                    addColumnItem(m_eX3fSettingColumn2_base[i], ref RowData, 1);
                }
                RowData.Capability = dllCapability;
                //コールバック呼出
                m_cbX3FInfoArray_base[i](ref RowData, stAdjust, shootingAdjus);
                switch ((StringTextEnums)m_eX3fSettingColumn1_base[i])
                {
                    // These three rows keep their callback value only for X3I and X3IQ formats.
                    // Every other format shows "-".
                    case StringTextEnums.INFO_LABEL_X3IX_LEENS_BLEND:

                    case StringTextEnums.INFO_LABEL_X3IX_SPU_ADVANCED:

                    case StringTextEnums.INFO_LABEL_X3IX_CUSTOM_CONTRAST:

                        uint dataFormat = m_clsImageFileInfo.DataFormat;
                        switch (dataFormat)
                        {
                            case (uint)EmDataFormat.INDEX_X3I:
                            case (uint)EmDataFormat.INDEX_X3IQ:
                                //何もしない
                                break;
                            default:
                                RowData.DisplayItem.oData = "-";
                                break;
                        }
                        break;
                }
                // Same style copying as createListData_X3fInfo, and also without an
                // unsupported-tag override.
                if (sData == null)
                {
                    sData = RowData.RowItems[0].sData;
                }
                RowData.DisplayItem.sData = new StringTxtData();
                if (sData != null)
                {
                    RowData.DisplayItem.sData.StringColor = sData.StringColor;
                    RowData.DisplayItem.sData.StringFont = sData.StringFont;

                }
                RowData.DisplayItem.sData.Text = (string)RowData.DisplayItem.oData;
                m_SettingInfoList.Add(RowData);
            }

            
            nRet = EReturnStatus.E_RTS_NORMAL; // 正常終了
            return nRet;
        }

        /// <summary>
        /// 列データ追加
        /// </summary>
        /// <param name="oId">ID</param>
        /// <param name="Row">列データ</param>
        /// <param name="dataNo">列データの挿入No</param>
        protected void addColumnItem(object oId, ref PhotoInfoData Row, int dataNo)
        {
            // Turns one array entry into a cell. Blank entries give "", unsupported entries give
            // "-", tag IDs give the value read from the file, and labels give text. The cell is
            // appended unless the entry is ITEM_NOADD_ID.
            PhotoInfoItem Item = new PhotoInfoItem();
            // oId must be boxed as a value the runtime can unbox to uint, as the uint constants
            // and the enum entries in the arrays are. Any other boxed type makes this cast throw.
            Item.uiId = (uint)oId;
            // A blank entry still adds a cell, so later cells keep their positions, but with empty
            // text and no style.
            if (Item.uiId == ITEM_BLANK_ID)// データ無し
            {
                // データ無し
                Item.sData = null;
                Item.oData = "";

            }
            else if (Item.uiId == ITEM_NOSUPPORT_ID)//表示未対応
            {
                Item.sData = null;
                Item.oData = "-";

            }
            else if (Item.uiId != ITEM_NOADD_ID)
            {

                // A tag ID is read only when a tag reader exists. Without one, neither branch
                // runs, oData stays null, and the cell becomes an unsupported "-" below.
                if (oId.GetType() == typeof(EmTagID) && m_clsPhotoInfoIf != null)
                {
                    // サード製APD対応
                    uint ulTagId = (uint)oId;
                    // Only IDs whose upper 16 bits are zero and that fall in the listed ranges get
                    // m_uiSppaApdNumber ORed in. For example, a value of 0x00010000 turns ID
                    // 0x0110 into 0x00010110 for the lookup. While the field holds 0, the OR
                    // leaves the ID unchanged.
                    if ((ulTagId & 0xFFFF0000) == 0)
                    {
                        if ((EmTagID.NON < (EmTagID)ulTagId && (EmTagID)ulTagId <= EmTagID.TAG_PROP_FIRMVERS) ||
                            (EmTagID.NON < (EmTagID)ulTagId && (EmTagID)ulTagId <= EmTagID.INFO_TAG_ID_CAM_BAYONET_INFO))
                        {
                            ulTagId |= m_uiSppaApdNumber;
                        }
                    }

                    // The style is borrowed from the row's label cell, so the label must already
                    // be cell 0. Every builder adds column 1 first for this reason.
                    Item.sData = Row.RowItems[0].sData;
                    // A null result here is what later marks the cell unsupported.
                    Item.oData = m_clsPhotoInfoIf.getTagValueCustom((EmTagID)ulTagId);

                    //撮影日時のみ特別処理
                    if (oId.Equals(EmTagID.TAG_DATETIME))
                    {
                        try
                        {
                            // Each (ushort) cast unboxes the returned object. A null or any other
                            // boxed type throws, the catch sets null, and the cell becomes "-".
                            ushort year = (ushort)m_clsPhotoInfoIf.getTagValueCustom(EmTagID.INFO_TAG_ID_DATE_YEAR_ORIGINAL);
                            ushort month = (ushort)m_clsPhotoInfoIf.getTagValueCustom(EmTagID.INFO_TAG_ID_DATE_MONTH_ORIGINAL);
                            ushort day = (ushort)m_clsPhotoInfoIf.getTagValueCustom(EmTagID.INFO_TAG_ID_DATE_DAY_ORIGINAL);
                            Item.oData = year.ToString() + "/" + month.ToString() + "/" + day.ToString();
                        }
                        catch
                        {
                            Item.oData = null;
                        }
                    }
                }
                else if (oId.GetType() == typeof(StringTextEnums))
                {
                    // サムネイルへの表示時のみデータ設定
                    if (m_dispConv.eInfoKind == PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel && dataNo == 1)
                    {
                        // The lookup key is the enum's numeric value in decimal digits, because
                        // uiId is a uint.
                        Item.sData = Utility.GetStringTxt4Control(Item.uiId.ToString());
                        StringTextEnums stId = (StringTextEnums)oId;
                        Item.oData = stId;
                    }
                    else
                    {
                        Item.sData = Utility.GetStringTxt4Control(Item.uiId.ToString());
                        // A failed lookup leaves oData null, so the label cell becomes "-" below.
                        if (Item.sData != null)
                        {
                            Item.oData = Item.sData.Text;
                        }
                    }
                }
                // Any entry that produced no value is turned into a "-" cell and still added, so
                // the row keeps its column count.
                if (Item.oData == null)
                {
                    Item.uiId = ITEM_NOSUPPORT_ID;
                    Item.oData = "-";
                }
            }

            // Only ITEM_NOADD_ID is left out. A photo row whose last two columns are ITEM_NOADD_ID
            // ends with two cells, and the WB row, which has a colour-temperature tag in column 3,
            // ends with three.
            if (Item.uiId != ITEM_NOADD_ID)
            {
                Row.RowItems.Add(Item);
            }
        }

        /// <summary>
        /// 列データ追加のX3I版
        /// </summary>
        /// <param name="oId"></param>
        /// <param name="Row"></param>
        /// <param name="dataNo"></param>
        protected void addColumnItemX3I(object oId, ref PhotoInfoData Row, int dataNo)
        {
            // Works like addColumnItem with two differences: the APD OR uses only the range up to
            // TAG_PROP_FIRMVERS, and the date tag has no year/month/day handling.
            PhotoInfoItem Item = new PhotoInfoItem();
            Item.uiId = (uint)oId;
            if (Item.uiId == ITEM_BLANK_ID)// データ無し
            {
                // データ無し
                Item.sData = null;
                Item.oData = "";

            }
            else if (Item.uiId == ITEM_NOSUPPORT_ID)//表示未対応
            {
                Item.sData = null;
                Item.oData = "-";

            }
            else if (Item.uiId != ITEM_NOADD_ID)
            {
                if (oId.GetType() == typeof(EmTagID) && m_clsPhotoInfoIf != null)
                {
                    // サード製APD対応
                    uint ulTagId = (uint)oId;
                    // Only IDs with zero upper 16 bits and within NON to TAG_PROP_FIRMVERS get
                    // m_uiSppaApdNumber ORed in; IDs up to INFO_TAG_ID_CAM_BAYONET_INFO are not
                    // widened here.
                    if ((ulTagId & 0xFFFF0000) == 0)
                    {
                        if (EmTagID.NON < (EmTagID)ulTagId && (EmTagID)ulTagId <= EmTagID.TAG_PROP_FIRMVERS)
                        {
                            ulTagId |= m_uiSppaApdNumber;
                        }
                    }

                    // As in addColumnItem, the style comes from the label cell, so that cell must
                    // be added first.
                    Item.sData = Row.RowItems[0].sData;
                    Item.oData = m_clsPhotoInfoIf.getTagValueCustom((EmTagID)ulTagId);

                }
                else if (oId.GetType() == typeof(StringTextEnums))
                {
                    // サムネイルへの表示時のみデータ設定
                    if (m_dispConv.eInfoKind == PhotoInfoDisplayFormat.enumInfoKind.Kind_ThumnailLabel && dataNo == 1)
                    {
                        Item.sData = Utility.GetStringTxt4Control(Item.uiId.ToString());
                        StringTextEnums stId = (StringTextEnums)oId;
                        Item.oData = stId;
                    }
                    else
                    {
                        Item.sData = Utility.GetStringTxt4Control(Item.uiId.ToString());
                        if (Item.sData != null)
                        {
                            Item.oData = Item.sData.Text;
                        }
                    }
                }
                // Null values become "-" cells with the unsupported ID, and the cell is still
                // added.
                if (Item.oData == null)
                {
                    Item.uiId = ITEM_NOSUPPORT_ID;
                    Item.oData = "-";
                }
            }

            if (Item.uiId != ITEM_NOADD_ID)
            {
                Row.RowItems.Add(Item);
            }
        }

        /// <summary>
        /// Nulls each row's DisplayItem and every cell's data, but leaves both lists and their rows
        /// in place. Rows remain in the lists with a null DisplayItem. A row shared through the WB
        /// or colour-mode replacement is cleared for the other instance's list as well. The tag
        /// reader and the static converter are not touched.
        /// </summary>
        public void Dispose()
        {
            if (m_PhotoInfoList != null)
            {
                foreach (PhotoInfoData row in m_PhotoInfoList)
                {
                    // oData is cleared before the reference is dropped, so any other holder of the
                    // same DisplayItem object also sees it emptied.
                    row.DisplayItem.oData = null;
                    row.DisplayItem = null;

                    foreach (PhotoInfoItem item in row.RowItems)
                    {
                        item.oData = null;
                        item.sData = null;
                    }
                }
            }

            if (m_SettingInfoList != null)
            {
                // The setting rows are cleared the same way as the photo rows, and the list itself
                // stays allocated.
                foreach (PhotoInfoData row in m_SettingInfoList)
                {
                    row.DisplayItem.oData = null;
                    row.DisplayItem = null;

                    foreach (PhotoInfoItem item in row.RowItems)
                    {
                        item.oData = null;
                        item.sData = null;
                    }
                }
            }
        }

        /// <summary>
        /// Static, so every instance shares one converter; the constructor overwrites eInfoKind,
        /// bNotBrirerelJpeg and m_ImageFileInfo on it, and the last instance built decides what the
        /// callbacks in every instance see.
        /// </summary>
        protected static PhotoInfoDisplayFormat m_dispConv = new PhotoInfoDisplayFormat();

    }
}
