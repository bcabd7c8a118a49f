/*
 * Supplies the table data for an image information panel that shows a colour image's shooting Exif
 * values and its saved development settings. Parallel arrays pair each Exif tag or settings label
 * with a formatter delegate from m_dispConv. The constructor hands these arrays to the
 * PhotoInfoImageBase fields ending in _base and picks a settings block number from the section the
 * main process last used for the image. The overridden setAdjustParam fills two adjustment structs
 * through one AdjustmentParametersIF, both read in colour mode: one with the saved settings and
 * one with the values from the file header.
 */
using System;
using System.Windows.Forms;

using PIDF = LanveNor.Ui.Common.PhotoInfoDisplayFormat;
using FIO = LanveNor.Manager.FileIOManager;
using COM = LanveNor.Common;
using FM = LanveNor.Manager;
using MainProcess = LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// カラーShootingSPP情報
    /// </summary>
    class PhotoInfoX3fV4BRIRERELColor
        : PhotoInfoImageBase
    {
        #region プライベートメンバ
        /// <summary>
        /// 撮影時Exif情報:飛付録
        /// </summary>
        protected object[] m_ePhotoInfoColumn2 =
            new object[]
            {
                FIO.EmTagID.TAG_DATETIME,    //撮影日時
                FIO.EmTagID.TAG_EXPOSUREMODE,    //露出モード
                FIO.EmTagID.TAG_EXPOSUREBIASVALUE,           //露出補正
                FIO.EmTagID.TAG_PROP_ISO,             //ISO感度
                FIO.EmTagID.TAG_WHITEBALANCE,    //ホワイトバランス
                FIO.EmTagID.TAG_COLORMODE,       //カラーモード
                FIO.EmTagID.TAG_FLASH,               //フラッシュ
                FIO.EmTagID.TAG_EXPOSURETIME,        //シャッタースピード
                FIO.EmTagID.TAG_FNUMBER,    //F値
                FIO.EmTagID.TAG_AEMODE,          //AEモード
                FIO.EmTagID.TAG_FOCUSMODE,          //フォーカスモード
                FIO.EmTagID.TAG_FOCALLENGTH,         //焦点距離
                FIO.EmTagID.TAG_LENSMODEL,                    //レンズ名
                0xFFFFFFFEu,                                        //撮影倍率
                FIO.EmTagID.TAG_DIGITALZOOMRATIO,                   //デジタルズーム
                FIO.EmTagID.TAG_DRIVEMODE,       //コンティニュアスドライブ
                FIO.EmTagID.BASE_TAG_PHOTOINFO_AUTOBRACKET_SEQ_V5,  //連続ブラケット回数
                FIO.EmTagID.TAG_BRACKETAMOUNT,//連続ブラケット撮影コマ撮りON/OFF
                FIO.EmTagID.TAG_ARTIST,      //撮影者名
                FIO.EmTagID.TAG_COPYRIGHT,   //コピーライト
                FIO.EmTagID.TAG_MODEL,   //カメラ
                FIO.EmTagID.TAG_PROP_FIRMVERS, //ファームウェアバージョン
                FIO.EmTagID.TAG_IMAGEUNIQUEID,                 //イメージユニークID
            };

        /// <summary>
        /// 各設定値:内側 
        /// </summary>
        protected object[] m_ePhotoInfoColumn3 =
            new object[]
            {
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                FIO.EmTagID.BASE_TAG_PHOTOINFO_WHITEBALANCE_SUB,    //ホワイトバランス
                FIO.EmTagID.BASE_TAG_PHOTOINFO_COLORMODE_SUB,       //カラーモード
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                FIO.EmTagID.TAG_FOCALLENGTHIN35MMFILM,    //焦点距離
                FIO.EmTagID.BASE_TAG_PHOTOINFO_LENS_SUB,            //レンズ名
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                FIO.EmTagID.BASE_TAG_PHOTOINFO_MODEL_SUB,           //カメラ
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
            };

        /// <summary>
        /// 各設定値:中身 
        /// </summary>
        protected object[] m_ePhotoInfoColumn4 =
            new object[]
            {
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                ITEM_NOADD_ID,
                FIO.EmTagID.BASE_TAG_PHOTOINFO_WHITEBALANCE_SUB2,   //ホワイトバランス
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
        /// Exif情報:表示文言変換処理配列
        /// </summary>
        protected PIDF.cbDisplayFormat[] m_cbPhotoInfoArray =
            new PIDF.cbDisplayFormat[]
            {
                m_dispConv.createDisplayValue_DateTime,             //撮影日時
                m_dispConv.createDisplayValue_ExposureMode,         //露出モード
                m_dispConv.createDisplayValue_ExposureComp,         //露出補正
                m_dispConv.createDisplayValue_Iso,                  //ISO感度
                m_dispConv.createDisplayValue_WhiteBalance,         //ホワイトバランス
                m_dispConv.createDisplayValue_ColorModeShootingX3F, //カラーモード
                m_dispConv.createDisplayValue_Flash,                //フラッシュ
                m_dispConv.createDisplayValue_ShutterSpeed,         //シャッタースピード
                m_dispConv.createDisplayValue_FNumber,              //F値
                m_dispConv.createDisplayValue_AEmode,               //AEモード
                m_dispConv.createDisplayValue_FocusMode,            //フォーカスモード
                m_dispConv.createDisplayValue_FLength,              //焦点距離
                m_dispConv.createDisplayValue_LensModel,            //レンズ名
                m_dispConv.createDisplayValue_Magnification,        //撮影倍率
                m_dispConv.createDisplayValue_Resolution,           //デジタルズーム
                m_dispConv.createDisplayValue_Drive,                //コンティニュアスドライブ
                m_dispConv.createDisplayValue_BracketAmount,        //連続ブラケット回数
                m_dispConv.createDisplayValue_BracketRange,         //連続ブラケット撮影コマ撮りON/OFF
                m_dispConv.createDisplayValue_Artist,               //撮影者名
                m_dispConv.createDisplayValue_Copyright,            //コピーライト
                m_dispConv.createDisplayValue_CamModel,             //カメラ
                m_dispConv.createDisplayValue_FirmwareVersion,      //ファームウェアバージョン
                m_dispConv.createDisplayValue_ImageUniqueId,        //イメージユニークID
            };

        /// <summary>
        /// X3F情報1列目
        /// </summary>
        protected object[] m_eX3fSettingColumn1 =
            new object[]
            {
                COM.StringTextEnums.BRIREREL_SETTINGS_RESIDUAL_NOISE,    //レジデュアルノイズ
                COM.StringTextEnums.BRIREREL_SETTINGS_EXPOSURE,          //露出
                COM.StringTextEnums.BRIREREL_SETTINGS_CONTRAST,          //コントラスト
                COM.StringTextEnums.BRIREREL_SETTINGS_SHADOW,            //シャドウ
                COM.StringTextEnums.BRIREREL_SETTINGS_HIGHLIGHT,         //ハイライト
                COM.StringTextEnums.BRIREREL_SETTINGS_SATURATION,        //彩度
                COM.StringTextEnums.BRIREREL_SETTINGS_SHARPNESS,         //シャープネス
                COM.StringTextEnums.BRIREREL_SETTINGS_FILL_LIGHT,        //フィルライト
                COM.StringTextEnums.BRIREREL_SETTINGS_HIGHLIGHT_PIXEL,   //ハイライトピクセル
                COM.StringTextEnums.BRIREREL_SETTINGS_TONE_CURVE_,       //トーンカーブ
                COM.StringTextEnums.BRIREREL_SETTINGS_NULL,
                COM.StringTextEnums.BRIREREL_SETTINGS_NULL,
                COM.StringTextEnums.BRIREREL_SETTINGS_NULL,
                COM.StringTextEnums.BRIREREL_SETTINGS_NULL,
                COM.StringTextEnums.BRIREREL_SETTINGS_HIGHLIGHT_BLEND_LEVEL,//ハイライトブレンドレベル
                COM.StringTextEnums.BRIREREL_SETTINGS_COLOR_ADJUST_X3FSHOOTING, //カラー
                COM.StringTextEnums.BRIREREL_SETTINGS_NR_CHROMA,         //ﾉｲｽﾞﾘﾀﾞｸｼｮﾝｸﾛﾏ
                uint.MaxValue,                                      //ﾉｲｽﾞﾘﾀﾞｸｼｮﾝﾙﾏ
                uint.MaxValue,                                      //ﾉｲｽﾞﾘﾀﾞｸｼｮﾝﾊﾞﾝﾃﾞｨﾝｸﾞ
                COM.StringTextEnums.BRIREREL_SETTINGS_CA_CORRECTION,     //色収差補正
                uint.MaxValue,                                      //色収差補正量
                COM.StringTextEnums.BRIREREL_SETTINGS_DEFRINGE,          //色フリンジ補正(グリーン)
                uint.MaxValue,
                uint.MaxValue,
                COM.StringTextEnums.BRIREREL_SETTINGS_DEFRINGE_MAGENTA,  //色フリンジ補正(マゼンタ)
                uint.MaxValue,
                uint.MaxValue,
                COM.StringTextEnums.BRIREREL_SETTINGS_GC_REMOVAL,        //GC除去
                COM.StringTextEnums.BRIREREL_SETTINGS_ASPECT_RATIO,      //アスペクト比
            };

        /// <summary>
        /// X3F情報2列目
        /// </summary>
        protected object[] m_eX3fSettingColumn2 =
            new object[]
            {};

        /// <summary>
        /// X3F情報3列目
        /// </summary>
        protected object[] m_eX3fSettingColumn3 =
            new object[]
            {};

        /// <summary>
        /// X3F情報4列目
        /// </summary>
        protected object[] m_eX3fSettingColumn4 =
            new object[]
            {};

        /// <summary>
        /// X3F情報5列目
        /// </summary>
        protected object[] m_eX3fSettingColumn5 =
            new object[]
            {};

        /// <summary>
        /// X3F情報6列目
        /// </summary>
        protected object[] m_eX3fSettingColumn6 =
            new object[]
            {};

        /// <summary>
        /// X3F情報7列目
        /// </summary>
        protected object[] m_eX3fSettingColumn7 =
            new object[]
            {};

        /// <summary>
        /// SPP撮影時設定：設定ボックスセットコールバックメソッド
        /// </summary>
        protected PIDF.cbDisplayFormatX3F[] m_cbX3FInfoArray =
            new PIDF.cbDisplayFormatX3F[]
            {
                m_dispConv.createDisplayValue_ResidualNoiseColor,               //レジデュアルノイズ
                m_dispConv.createDisplayValue_ExposureColor,                    //露出
                m_dispConv.createDisplayValue_ContrastColor,                    //コントラスト
                m_dispConv.createDisplayValue_ShadowColor,                      //シャドウ
                m_dispConv.createDisplayValue_HighlightColor,                   //ハイライト
                m_dispConv.createDisplayValue_SaturationColor,                  //彩度
                m_dispConv.createDisplayValue_SharpnessColor,                   //シャープネス
                m_dispConv.createDisplayValue_X3FillLightColor,                 //フィルライト
                m_dispConv.createDisplayValue_HighlightPixcelX3F,               //ハイライトピクセル
                m_dispConv.createDisplayValue_ToneCurveRange,                   //トーンカーブ範囲
                m_dispConv.createDisplayValue_ToneCurveShadow,                  //トーンカーブシャドウ
                m_dispConv.createDisplayValue_ToneCurveDark,                    //トーンカーブダーク
                m_dispConv.createDisplayValue_ToneCurveLight,                   //トーンカーブライト
                m_dispConv.createDisplayValue_ToneCurveHighLight,               //トーンカーブハイライト
                m_dispConv.createDisplayValue_HighlightBlendLevelColor,         //ハイライトブレンドレベル
                m_dispConv.createDisplayValue_ColorAdjustColor,                 //カラーアジャスト
                m_dispConv.createDisplayValue_NoiseReductionChromaColor,        //ノイズリダクションクロマ
                m_dispConv.createDisplayValue_NoiseReductionLumaColor,          //ノイズリダクションルマ
                m_dispConv.createDisplayValue_NoiseReductionBandingColor,       //ノイズリダクションバンディング
                m_dispConv.createDisplayValue_ColorAbberationCorrectionLenzColor,//レンズ補正
                m_dispConv.createDisplayValue_ColorAbberationCorrectionManualColor,//色収差補正量
                m_dispConv.createDisplayValue_DefringeGreenHueX3F,              //色グリーンのフリンジ次数
                m_dispConv.createDisplayValue_DefringeGreenRangeX3F,            //色グリーンのフリンジレンジ
                m_dispConv.createDisplayValue_DefringeGreenAmountX3F,           //色グリーンのフリンジ補正
                m_dispConv.createDisplayValue_DefringeMagentaHueX3F,            //色マゼンタのフリンジ次数
                m_dispConv.createDisplayValue_DefringeMagentaRangeX3F,          //色マゼンタのフリンジレンジ
                m_dispConv.createDisplayValue_DefringeMagentaAmountX3F,         //色マゼンタのフリンジ補正
                m_dispConv.createDisplayValue_GCRemovalColor,                   //GC除去
                m_dispConv.createDisplayValue_AspectRatioX3F,                   //アスペクト比
            };

        #endregion /プライベートメンバ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="clsImageFileInfo"></param>
        public PhotoInfoX3fV4BRIRERELColor(FIO.ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
            :base(clsImageFileInfo, eInfoKind)
        {
            //各描画要素を設定 ここで行わないと暗黙のコンストラクタで値が決まってしまう
            m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;         //撮影時Exif情報:飛付録
            // The Exif arrays line up by index. Column 2 and the two inner columns each hold 23
            // entries, matching the 23 formatters in m_cbPhotoInfoArray. ITEM_NOADD_ID marks rows
            // with no extra value in the inner columns. In column 3, only white balance, colour
            // mode, focal length, lens name and camera carry a second tag, and in column 4 only
            // white balance carries a third.
            m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;         //各設定値:内側 
            // Adding or removing an Exif row means changing the same index in column 2, in both
            // inner columns and in m_cbPhotoInfoArray; otherwise the tags and the formatters
            // beside them no longer refer to the same row.
            m_ePhotoInfoColumn4_base = m_ePhotoInfoColumn4;         //各設定値:中身 
            // Column 1 has 29 entries, one per formatter in m_cbX3FInfoArray. Its
            // BRIREREL_SETTINGS_NULL slots (indices 10 to 13) and uint.MaxValue slots sit where a
            // setting is shown as part of the row above, as the four tone curve values under the
            // tone curve heading, so their count and position must track the callbacks.
            m_eX3fSettingColumn1_base = m_eX3fSettingColumn1;       //X3F情報1列目
            // Columns 2 to 7 are empty arrays, so only column 1 and the callback array describe
            // settings rows for this panel, while the base fields still receive non-null arrays
            // rather than being left unset.
            m_eX3fSettingColumn2_base = m_eX3fSettingColumn2;       //X3F情報2列目
            m_eX3fSettingColumn3_base = m_eX3fSettingColumn3;       //X3F情報3列目
            m_eX3fSettingColumn4_base = m_eX3fSettingColumn4;       //X3F情報4列目
            m_eX3fSettingColumn5_base = m_eX3fSettingColumn5;       //X3F情報5列目
            m_eX3fSettingColumn6_base = m_eX3fSettingColumn6;       //X3F情報6列目
            m_eX3fSettingColumn7_base = m_eX3fSettingColumn7;       //X3F情報7列目
            // m_cbX3FInfoArray holds one formatter per column 1 entry, 29 in all. A new setting
            // therefore needs both a column 1 entry, a label or a NULL or uint.MaxValue
            // placeholder, and a formatter at the same position, or every later row pairs a label
            // with the wrong formatter.
            m_cbX3FInfoArray_base = m_cbX3FInfoArray;               //SPP撮影時設定：設定ボックスセットコールバックメソッド
            // These assignments run only after the base constructor has returned. This class's
            // field initializers run before the base constructor, but the _base fields are written
            // only here, so code inside the base constructor still sees the _base fields without
            // these arrays.
            m_cbPhotoInfoArray_base = m_cbPhotoInfoArray;           //Exif情報:表示文言変換処理配列

            //SPPAセクション
            MainProcess.MainProcess clsProc = MainProcess.MainProcess.getInstance();
            // The settings section last used for this image decides which block of adjustment
            // numbers this panel reads. COM.EProcessMode.E_PROCESS_MODE_NONE is passed so the lookup is not tied
            // to a colour or monochrome mode.
            switch (clsProc.getSppaLastSection(clsImageFileInfo, COM.EProcessMode.E_PROCESS_MODE_NONE))
            {
                // Each recognised group stores its own block value, and only the 0x10000 digit
                // differs between them. For example, a last section of E_SPPA_GROUP_2 stores
                // 0x220000 in m_uiSppaApdNumber.
                case COM.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
                    m_uiSppaApdNumber = 0x220000;
                    break;

                // A last section of E_SPPA_GROUP_3 stores 0x230000, one step of 0x10000 above
                // group 2.
                case COM.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
                    m_uiSppaApdNumber = 0x230000;
                    break;

                // Any other result, E_SPPA_GROUP_1 among them, falls back to 0x210000, so
                // m_uiSppaApdNumber holds one of three values whenever the constructor finishes.
                default:
                    m_uiSppaApdNumber = 0x210000;
                    break;
            }
            // Clearing the local only drops this method's reference, and the object returned by
            // getInstance is left as it is for other callers.
            clsProc = null;
        }

        /// <summary>
        /// 各種Adjust値を取得
        /// </summary>
        /// <param name="stAdjust"></param>
        /// <param name="shootingAdjust"></param>
        protected override void setAdjustParam(ref FM.ImageProcessingManager.StructAdjustmentParametersFloat stAdjust, ref Nullable<FM.ImageProcessingManager.StructAdjustmentParametersFloat> shootingAdjust)
        {
            // A new AdjustmentParametersIF is built for the image given to the constructor and
            // serves both reads below, which is why it is disposed only after the header read has
            // finished.
            MainProcess.AdjustmentParametersIF adj = new MainProcess.AdjustmentParametersIF(m_clsImageFileInfo);
            // The section is fixed at E_SPPA_GROUP_1 here, independent of the group the
            // constructor looked up when it chose m_uiSppaApdNumber.
            adj.setBrirerelSection(COM.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1);

            MainProcess.MainProcess clsProc = MainProcess.MainProcess.getInstance();
            // stAdjust is passed by ref, so this write and the read that follows change the
            // caller's struct directly. The mode field is set before the read so that the read
            // sees it.
            stAdjust.eProcessMode = 0.0f;   //カラーで取得
            // The saved development settings go into stAdjust, which the caller owns.
            clsProc.getAdjustmentParametersFromSppa(adj, ref stAdjust);
            // The shooting values go into a fresh local struct that starts with every field at its
            // default, so nothing already in stAdjust carries over into them.
            FM.ImageProcessingManager.StructAdjustmentParametersFloat stShootingAdjust = new FM.ImageProcessingManager.StructAdjustmentParametersFloat();
            stShootingAdjust.eProcessMode = 0.0f;   //カラーで取得
            // This read takes the values recorded in the file header at shooting time, through the
            // same adj object and the same fixed section as the read from the saved settings.
            clsProc.getAdjustmentParametersFromHeader(adj, ref stShootingAdjust);
            // Assigning the struct to the nullable parameter copies it and gives shootingAdjust a
            // value. Whenever this method returns normally, the caller receives HasValue true
            // alongside the settings in stAdjust.
            shootingAdjust = stShootingAdjust;
            adj.Dispose();
            // As in the constructor, only the local reference to the main process object is
            // dropped here.
            clsProc = null;
        }
    }
}
