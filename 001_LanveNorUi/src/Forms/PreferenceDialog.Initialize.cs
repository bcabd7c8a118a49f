/*
 * Loads the stored preferences into the preference dialog's controls when it opens.
 * InitializePreferenceDialog runs the steps in a fixed order. It attaches change handlers, then
 * GetPreferenceDialogInformation reads every setting key once into m_ fields, and then each panel
 * initializer copies those fields onto its controls. Stored codes become flags by exact string
 * match: "1" enables a checkbox, and a code such as "0" to "4" picks one radio flag. Any other
 * value leaves every flag of that group false. InitializePreferenceDialogPanelPre also fills and
 * styles the PRI combo and limits the HDD slider by free disk space, which can change the shared
 * CommonPreference values. PaddingInBytes trims and pads text by its Shift_JIS byte length.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Imaging;
using System.IO;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 環境設定ダイアログクラス
    /// </summary>
    public partial class PreferenceDialog : CtmDialog
    {
        #region プロパティ

        // LVFormで文字のフォントサイズを保持
        public string preCharSize { get; set; }
        /// <summary>
        /// Works with preCharSize, which GetPreferenceDialogInformation sets to the icon-size code
        /// exactly as read. This file never assigns afterCharSize, so it stays null until other
        /// code sets it.
        /// </summary>
        public string afterCharSize { get; set; }
        // Raw保持メモリ量を保持
        public string preRichMemory { get; set; }
        /// <summary>
        /// Works with preRichMemory, which holds the stored Raw memory flag exactly as read,
        /// possibly null. This file never assigns afterRichMemory, so it keeps its default null
        /// here.
        /// </summary>
        public string afterRichMemory { get; set; }

        #endregion プロパティ

        /// <summary>
        /// 環境設定ダイアログの初期化処理
        /// </summary>
        private void InitializePreferenceDialog()
        {
            /// イベントハンドラを登録
            SetEventHandler();

            // 情報を取得.
            GetPreferenceDialogInformation();

            // 一般ー>表示設定
            InitializePreferenceDialogPanelBaseDisplaySettings();
            // 一般->アニメーション設定
            InitializePreferenceDialogPanelBaseMovieApplication();
            // 現像->ワーキングカラースペース.
            InitializePreferenceDialogPanelBaseWorkingColorSpace();
            // 現像->デフォルト保存先.
            InitializePreferenceDialogPanelBaseDefaultSaving();
            // LVに適応する調整.
            InitializePreferenceDialogPanelBaseApplicableAdjustment();
            // X3Iに適応する調整.
            InitializePreferenceDialogPanelBaseApplicableAdjustmentX3I();
            // 表示設定->文字アイコンのサイズ.
            InitializePreferenceDialogPanelBaseDisplaySizeCharacterIcon();
            // 表示設定->表示モード.
            InitializePreferenceDialogPanelBaseDisplayMode();
            // 表示設定->MerrillでもFull resoluitonモードを使う
            InitializePreferenceDialogPanelBaseDisplayMerrillFullRes();
            // 表示設定->簡易
            InitializePreferenceDialogPanelBaseDisplayPre();
            // 表示設定->ビューウィンドウの背景色
            InitializePreferenceDialogPanelBaseReviewWindowBackground();
            // 表示設定->リセット時に設定を解除して初期化する
            InitializePreferenceDialogPanelBaseResetMode();
            // Like the steps above, every step here reads fields that
            // GetPreferenceDialogInformation filled, which is why that call comes before all panel
            // initializers. SetEventHandler runs first, so its handlers are already attached when
            // these steps assign Checked values.
            InitializeopenFileDialog();
            // Raw編集
            InitializePreferenceDialogPanelX3IEdit();
            // 画素加算.
            InitializePreferenceDialogPanelBinning();
            // SCP連動利用
            InitializePreferenceDialogPanelSCPLinkage();
            // GPU利用
            InitializePreferenceDialogPanelGPU();
            // 簡易設定
            InitializePreferenceDialogPanelPre();
            // ポップアップヘルプ
            InitializePreferenceDialogPopupHelp();
            //レンズ情報自動取得機能
            InitializePreferenceDialogPanelLensAutoUpdate();
        }

        /// <summary>
        /// イベントハンドラの登録
        /// </summary>
        private void SetEventHandler()
        {
            // システム指定値ラジオボタンのイベント
            this.ctmRadioButtonPreferenceSystemDefault.evtHandlerChangeValue
                += new CtmRadioButton.CtmRadioButtonEventHandler(ctmRadioButtonSystemDefault_evtHandlerChangeValue);

            // アプリケーション指定値ラジオボタンのイベント
            this.ctmRadioButtonPreferenceChooseApplication.evtHandlerChangeValue
                += new CtmRadioButton.CtmRadioButtonEventHandler(ctmRadioButtonChooseApplication_evtHandlerChangeValue);

            // ver2.0
            // Raw保持メモリ量のチェックボックス
            this.ctmCheckBoxRichMemory.CheckedChanged
                += new CtmCheckBox.CheckBoxEventHandler(ctmCheckBoxRichMemory_CheckedChanged);

            // ver3.0
            // GPUのチェックボックス
            this.ctmCheckBoxUseGPU.CheckedChanged
                += new CtmCheckBox.CheckBoxEventHandler(ctmCheckBoxUseGPU_CheckedChanged);
            
            // 簡易設定のチェックボックス
            this.ctmCheckBoxPreferenceDisplayModePre.CheckedChanged
                += new CtmCheckBox.CheckBoxEventHandler(ctmCheckBoxPre_CheckedChanged);
        }

        /// <summary>
        /// 環境設定ダイアログの情報
        /// </summary>
        private void GetPreferenceDialogInformation()
        {
            /* 環境設定(Photopro.xml)から設定値を取得 */

            // 起動画面表示
            string sDisplaySplash = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_Splash);

            // 各種警告表示
            string sDisplayAllWarning = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_AllWarning);

            // アニメーション設定
            string sMovieApplicationEnable = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_AnimationApp);

            // アニメーション設定のアプリケーションパス
            string sMovieApplication = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_SelAppName);

            // 現像->ワーキングカラースペース.
            string sWorkingColorSpace = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3FColorSpace);

            // 現像->デフォルト保存先
            string sDefaultSaving = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_SavePlace);

            // LVに適応する調整
            string sApplicableAdjustment = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_DisplayAdjust);

            // X3Iに適応する調整
            string sApplicableAdjustmentX3I = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_DisplayAdjustX3I);

            // 表示設定->文字アイコンのサイズ
            string sCharacterIcon = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_CharIconSize);

            // 表示設定->表示モード
            string sDisplayModeFullRes = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_FullResolutionMode);

            // 表示設定->MerrillでもFull resolutionモードを使う
            string sMerrillModeFullRes = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_FullResolutionMode2);

            // 表示設定->簡易
            string sDisplayModePre = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_FullResolutionPre);

            //ver 2.0 ビューウィンドウの背景色
            string sBackGround = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_ReviewBackground);

            //ver 2.0 リセット挙動
            string sResetMode = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_ResetMode);

            //ver2.0 生成機能
            string sCopyrightSave = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_CopyrightSave);

            //ver2.0 Raw保持メモリ量
            string sRichMemory = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_RichMemory);

            //ver2.0 RAW編集
            string sX3IEdit = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_X3IEdit);

            //ver3.0 画素加算
            string sBinning = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_Binning);
            //ver 5.1 SCP連動利用
            string sSCP = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_SCPLinkage);

            //ver3.0 GPU
            string sGPU = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_GPU);
            //ver3.0 GPU名
            string sGPUName = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_GPUName);
            //ver3.0 GPUNo
            string sGPUIndex = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_GPUIndex);

            //レンズ情報自動取得機能
            string sLensAutoUpdate = PreferenceManager.getSPhotoproXMLFileStringValue(conststag_LensAutoUpdate);


            // Every checkbox flag below follows one pattern: reset to false, then set true only on
            // an exact "1". So null, "", "0" or any other text all give false. The only exceptions
            // are binning and GPU further down.
            m_bCheckBoxDisplaySplash = false;
            if (sDisplaySplash == "1")
            {
                m_bCheckBoxDisplaySplash = true;
            }

            m_bCheckBoxDisplayAllWarning = false;
            if (sDisplayAllWarning == "1")
            {
                m_bCheckBoxDisplayAllWarning = true;
            }

            // The radio pair always ends exclusive: "1" selects the chosen application, and any
            // other value, including null, falls back to the system default. The stored path is
            // copied either way, so it survives while the option is off.
            m_bRadioButtonChooseApplication = false;
            m_bRadioButtonSystemDefault = true;
            m_stextBoxMovieApplication = sMovieApplication;
            if (sMovieApplicationEnable == "1")
            {
                m_bRadioButtonChooseApplication = true;
                m_bRadioButtonSystemDefault = false;
            }

            // All five colour-space flags start false so that at most one ends true. For example,
            // "3" sets only the Adobe flag. A value outside "0" to "4", such as "" or "7", leaves
            // all five false, and no button is checked later.
            m_bRadioButtonWorkingColorSpaceEXIF = false;
            m_bRadioButtonWorkingColorSpaceSRGB = false;
            m_bRadioButtonWorkingColorSpaceApple = false;
            m_bRadioButtonWorkingColorSpaceAdobe = false;
            m_bRadioButtonWorkingColorSpaceProPhoto = false;
            if (sWorkingColorSpace == "0") { // EXIF
                m_bRadioButtonWorkingColorSpaceEXIF = true;
            }
            else if (sWorkingColorSpace == "1") { // sRGB
                m_bRadioButtonWorkingColorSpaceSRGB = true;
            }
            else if (sWorkingColorSpace == "2") { // Apple
                m_bRadioButtonWorkingColorSpaceApple = true;
            }
            else if (sWorkingColorSpace == "3") { // Adobe
                m_bRadioButtonWorkingColorSpaceAdobe = true;
            }
            else if (sWorkingColorSpace == "4") { // ProPhoto
                m_bRadioButtonWorkingColorSpaceProPhoto = true;
            }

            // Only "0" and "1" are recognised. Any other stored value leaves both save-location
            // buttons unchecked.
            m_bRadioButtonDefaultSavingSame = false;
            m_bRadioButtonRadioButtonDefaultSavingLast = false;
            if (sDefaultSaving == "0") { // ソースと同じ場所
                m_bRadioButtonDefaultSavingSame = true;
            }
            else if (sDefaultSaving == "1") { // 前回のフォルダ
                m_bRadioButtonRadioButtonDefaultSavingLast = true;
            }

            // The codes for this group start at "1", not "0". A stored "0", an empty string or
            // null therefore selects none of the three buttons.
            m_bRadioButtonApplicableAdjustmentDefault = false;
            m_bRadioButtonApplicableAdjustmentAuto = false;
            m_bRadioButtonApplicableAdjustmentPrevious = false;
            if (sApplicableAdjustment == "1") { // デフォルト
                m_bRadioButtonApplicableAdjustmentDefault = true;
            }
            else if (sApplicableAdjustment == "2") { // AUTO
                m_bRadioButtonApplicableAdjustmentAuto = true;
            }
            else if (sApplicableAdjustment == "3") { // 前回の値を反映
                m_bRadioButtonApplicableAdjustmentPrevious = true;
            }

            // Same scheme as the previous group, with only two choices: "1" selects the default
            // button and "2" selects AUTO. Anything else leaves both unchecked.
            m_bRadioButtonApplicableAdjustmentX3I = false;
            m_bRadioButtonApplicableAdjustmentAutoX3I = false;
            if (sApplicableAdjustmentX3I == "1") { // デフォルト
                m_bRadioButtonApplicableAdjustmentX3I = true;
            }
            else if (sApplicableAdjustmentX3I == "2") { // AUTO
                m_bRadioButtonApplicableAdjustmentAutoX3I = true;
            }

            // 表示設定->文字アイコンのサイズ
            m_bRadioButtonDisplaySizeCharacterIconNormal = false;
            // Codes "0", "1" and "2" map to Normal, Medium and Large. The raw code is also kept in
            // preCharSize at the end of this method.
            m_bRadioButtonDisplaySizeCharacterIconMedium = false;
            m_bRadioButtonDisplaySizeCharacterIconLarge = false;
            if (sCharacterIcon == "0") {
                m_bRadioButtonDisplaySizeCharacterIconNormal = true;
            }
            else if (sCharacterIcon == "1") {
                m_bRadioButtonDisplaySizeCharacterIconMedium = true;
            }
            else if (sCharacterIcon == "2") {
                m_bRadioButtonDisplaySizeCharacterIconLarge = true;
            }

            // Full resolution display mode is on only for an exact "1".
            m_bCheckBoxDisplayModeFullRes = false;
            if (sDisplayModeFullRes == "1") {
                m_bCheckBoxDisplayModeFullRes = true;
            }

            m_bCheckBoxMerrillFullRes = false;
            if (sMerrillModeFullRes == "1") {
                m_bCheckBoxMerrillFullRes = true;
            }


            // This flag later decides whether the PRI and HDD preview controls start enabled,
            // through InitializePreferenceDialogPanelBaseDisplayPre and
            // InitializePreferenceDialogPanelPre.
            m_bCheckBoxDisplayModePre = false;
            if (sDisplayModePre == "1") {
                m_bCheckBoxDisplayModePre = true;
            }

            // 表示設定->ビューウィンドウの背景色
            m_stextBoxReviewWindowBackground = "0";
            // Only an empty string falls back to "0". A null result passes the != "" test, so null
            // itself is stored in the field.
            if (sBackGround != "") {
                m_stextBoxReviewWindowBackground = sBackGround;
            }

            // 表示設定->リセット時に設定を解除して初期化する
            m_bRadioButtonResetModeSetting = false;
            // "0" selects the keep-settings button and "1" selects the reset-to-zero button. Other
            // values leave both unchecked.
            m_bRadioButtonResetMode0Reset = false;
            if (sResetMode == "0") {
                m_bRadioButtonResetModeSetting = true;
            }
            else if (sResetMode == "1") {
                m_bRadioButtonResetMode0Reset = true;
            }

            //ver2.0 生成機能
            m_bCheckBoxCopyrightSave = false;
            if (sCopyrightSave == "1") {
                m_bCheckBoxCopyrightSave = true;
            }

            //ver2.0 Raw保持メモリ量
            m_bCheckBoxRichMemory = false;
            // Raw memory retention is read here. Whether its checkbox can be changed is decided
            // separately by PreferenceManager.EnableRichMemory.
            if (sRichMemory == "1") {
                m_bCheckBoxRichMemory = true;
            }

            //ver2.0 RAW編集
            m_bCheckBoxX3IEdit = false;
            // The X3I edit option is on only for an exact "1".
            if (sX3IEdit == "1") {
                m_bCheckBoxX3IEdit = true;
            }

            //ver3.0 画素合算
            m_bCheckBoxBinning = false;
            // Binning is on for "1" and also when the lookup returns null, as checked next. An
            // explicit "0" or "" turns it off.
            if (sBinning == "1") {
                m_bCheckBoxBinning = true;
            }
            // A null value, as opposed to an empty string, is treated as on. The earlier false
            // reset does not hold in this case.
            if (sBinning == null) {
                m_bCheckBoxBinning = true;
            }

            //ver5.1 SCP連動での利用
            m_bCheckBoxSCPLinkage = false;
            // SCP linkage uses the plain exact-"1" rule, so null means off here, unlike binning
            // and GPU.
            if (sSCP == "1") {
                m_bCheckBoxSCPLinkage = true;
            }

            //ver3.0 GPU
            m_bCheckBoxGPU = false;
            // GPU use defaults to on: "1" or null enable it, while "0" or "" disable it. The GPU
            // name and index strings below are copied unchanged, null included.
            if (sGPU == "1" || sGPU == null)
            {
                m_bCheckBoxGPU = true;
            }
            //ver3.0 GPU名
            m_sTextBoxsGPUName = sGPUName;
            //ver3.0 GPU番号
            m_sTextBoxsGPUIndex = sGPUIndex;

            // Lens auto update is on only for an exact "1".
            m_bCheckBoxLensAutoUpdate = false;
            if (sLensAutoUpdate == "1")
            {
                m_bCheckBoxLensAutoUpdate = true;
            }

            // Raw保持メモリ量のプロパティで使うためpreferenceDialogの情報を保存しなければならない
            preCharSize = sCharacterIcon;
            // These raw strings, not the parsed flags, are what preCharSize and preRichMemory
            // keep. Comparing them later therefore compares stored codes exactly as read, possibly
            // null.
            preRichMemory = sRichMemory;
        }

        /// <summary>
        /// 環境設定ダイアログの一般-表示設定
        /// </summary>
        private void InitializePreferenceDialogPanelBaseDisplaySettings()
        {
            // Copies the splash and all-warning flags read earlier. The enabled state of the
            // all-warning checkbox is decided separately below.
            this.ctmCheckBoxPreferenceDisplaySplash.Checked = m_bCheckBoxDisplaySplash;

            this.ctmCheckBoxPreferenceDisplayAllWarning.Checked = m_bCheckBoxDisplayAllWarning;

            // -----------------各種警告の各設定の確認-------------------------
            // 各種警告をすべて利用しないで良いかどうか
            string folderDelete  = "Warning/FolderDeleteAlert";  // フォルダ削除警告
            string fileDelete    = "Warning/FileDeleteAlert";    // ファイル削除警告
            string fileLockDelete  = "Warning/FileDeleteAlertWithLock";    // ファイル削除警告(ロック)
            string fileOverWrite = "Warning/FileOverWriteAlert"; // ファイル上書き警告
            string jpegNonAlert  = "Warning/JPEGAlert";          // JPEGで非表示にする
            string x3fSaveAlert  = "Warning/X3FSaveAlert";       // 画像上書きの警告
            string x3fNonSaveAlert = "Warning/X3FNotSaveAlert";  // 「画像が X3I データと異なるサイズなので、保存できません」の警告
            string richMemAlert = "Warning/RichMemoryAlert"; // Raw保持メモリ量超過の警告
            string composeOverWriteAlert = "Warning/ComposeFlagOverWriteAlert";  // 生成フラグ上書き確認警告
            string updateAlert = "Warning/UpdateAlert";  // アップデート確認警告
            // Each of the ten warning keys is read straight from the settings store, not through
            // the m_ fields.
            string folderDeleteAlert = PreferenceManager.getSPhotoproXMLFileStringValue(folderDelete);
            string fileDeleteAlert = PreferenceManager.getSPhotoproXMLFileStringValue(fileDelete);
            string fileLockDeleteAlert = PreferenceManager.getSPhotoproXMLFileStringValue(fileLockDelete);
            string fileOverWriteAlert = PreferenceManager.getSPhotoproXMLFileStringValue(fileOverWrite);
            string jpegAlert = PreferenceManager.getSPhotoproXMLFileStringValue(jpegNonAlert);
            string x3fAlert = PreferenceManager.getSPhotoproXMLFileStringValue(x3fSaveAlert);
            string x3fNonAlert = PreferenceManager.getSPhotoproXMLFileStringValue(x3fNonSaveAlert);
            string richAlert = PreferenceManager.getSPhotoproXMLFileStringValue(richMemAlert);
            string overWriteAlert = PreferenceManager.getSPhotoproXMLFileStringValue(composeOverWriteAlert);
            string updateAlertvalue = PreferenceManager.getSPhotoproXMLFileStringValue(updateAlert);
            // The all-warning checkbox is disabled only when all ten values are exactly "1". If
            // even one is "0", empty or null, Enabled is left as it is.
            if (folderDeleteAlert == "1" && fileDeleteAlert == "1" && fileLockDeleteAlert == "1" && fileOverWriteAlert == "1" && jpegAlert == "1"
                && x3fAlert == "1" && x3fNonAlert == "1" && richAlert == "1" && updateAlertvalue == "1" && overWriteAlert == "1")
            {
                // すべて警告しない場合は各種警告表示のチェックボックスを無効にする
                ctmCheckBoxPreferenceDisplayAllWarning.Enabled = false;
            }

            // ver 2.0
            // 生成機能は新規.
            this.ctmCheckBoxCopyrightSave.Checked = m_bCheckBoxCopyrightSave;
            // The checked state comes from the stored flag, but whether the box can be changed
            // depends only on PreferenceManager.EnableRichMemory. A checked box can therefore
            // appear disabled.
            this.ctmCheckBoxRichMemory.Checked = m_bCheckBoxRichMemory;
            this.ctmCheckBoxRichMemory.Enabled = PreferenceManager.EnableRichMemory;  // 環境+なら有効

        }

        /// <summary>
        /// 環境設定ダイアログの一般ー>MovieApplication
        /// </summary>
        private void InitializePreferenceDialogPanelBaseMovieApplication()
        {

            // With the system default selected, the browse button and path box are disabled and
            // the box is greyed. Otherwise both are enabled with a white background.
            if (this.m_bRadioButtonSystemDefault)
            {
                // 初期値が「システム指定値」ならボタンを無効にする.
                this.ctmCmnButtonPreferenceMovieApplication.Enabled = false;
                this.textBoxPreferenceMovieApplication.Enabled = false;
                this.textBoxPreferenceMovieApplication.BackColor = System.Drawing.Color.LightGray;

            }
            else
            {
                // 初期値が「アプリケーション指定値」なら設定ボタンを有効にする.
                this.ctmCmnButtonPreferenceMovieApplication.Enabled = true;
                this.textBoxPreferenceMovieApplication.Enabled = true;
                this.textBoxPreferenceMovieApplication.BackColor = System.Drawing.Color.White;

            }

            //　設定から取得した値を反映する
            this.ctmRadioButtonPreferenceSystemDefault.Checked = m_bRadioButtonSystemDefault;
            // The two flags were set as an exclusive pair in GetPreferenceDialogInformation, so
            // exactly one of these radio buttons is assigned true.
            this.ctmRadioButtonPreferenceChooseApplication.Checked = m_bRadioButtonChooseApplication;
            // The stored path is shown even when the box is disabled, so switching to the chosen
            // application later reveals the earlier path.
            this.textBoxPreferenceMovieApplication.Text = m_stextBoxMovieApplication;

        }

        /// <summary>
        /// 環境設定ダイアログの現像->Working color space
        /// </summary>
        private void InitializePreferenceDialogPanelBaseWorkingColorSpace()
        {
            // 設定から取得した値を反映する
            this.ctmRadioButtonPreferenceWorkingColorSpaceEXIF.Checked = m_bRadioButtonWorkingColorSpaceEXIF;
            // If the stored code matched no colour space, all five assignments are false and the
            // dialog opens with no colour space selected.
            this.ctmRadioButtonPreferenceWorkingColorSpaceSRGB.Checked = m_bRadioButtonWorkingColorSpaceSRGB;
            this.ctmRadioButtonPreferenceWorkingColorSpaceApple.Checked = m_bRadioButtonWorkingColorSpaceApple;
            this.ctmRadioButtonPreferenceWorkingColorSpaceAdobe.Checked = m_bRadioButtonWorkingColorSpaceAdobe;
            this.ctmRadioButtonPreferenceWorkingColorSpaceProPhoto.Checked = m_bRadioButtonWorkingColorSpaceProPhoto;
        }

        /// <summary>
        /// 環境設定ダイアログの現像->デフォルト保存先
        /// </summary>
        private void InitializePreferenceDialogPanelBaseDefaultSaving()
        {
            // 設定から取得した値を反映する
            this.ctmRadioButtonPreferenceDefaultSavingSame.Checked = m_bRadioButtonDefaultSavingSame;
            // Both assignments may be false when the stored save-location code was not "0" or "1".
            this.ctmRadioButtonPreferenceDefaultSavingLast.Checked = m_bRadioButtonRadioButtonDefaultSavingLast;
        }

        /// <summary>
        /// 環境設定ダイアログの現像->LVにアプリケーションする調整
        /// </summary>
        private void InitializePreferenceDialogPanelBaseApplicableAdjustment()
        {
            // 設定から取得した値を反映する
            this.ctmRadioButtonPreferenceApplicableAdjustmentDefault.Checked = m_bRadioButtonApplicableAdjustmentDefault;
            // A stored "0" or unknown code leaves all three adjustment buttons unchecked.
            this.ctmRadioButtonPreferenceApplicableAdjustmentAuto.Checked = m_bRadioButtonApplicableAdjustmentAuto;
            this.ctmRadioButtonPreferenceApplicableAdjustmentPrevious.Checked = m_bRadioButtonApplicableAdjustmentPrevious;
        }

        /// <summary>
        /// 環境設定ダイアログの現像->X3Iにアプリケーションする調整
        /// </summary>
        private void InitializePreferenceDialogPanelBaseApplicableAdjustmentX3I()
        {
            // 設定から取得した値を反映する
            this.ctmRadioButtonPreferenceApplicableAdjustmentX3I.Checked = m_bRadioButtonApplicableAdjustmentX3I;
            // Two-button version of the adjustment choice, driven by the "1" and "2" codes.
            this.ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I.Checked = m_bRadioButtonApplicableAdjustmentAutoX3I;
        }

        /// <summary>
        /// 環境設定ダイアログの表示設定-文字アイコンのサイズ.
        /// </summary>
        private void InitializePreferenceDialogPanelBaseDisplaySizeCharacterIcon()
        {
            // 設定から取得した値を反映する
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal.Checked = m_bRadioButtonDisplaySizeCharacterIconNormal;
            // At most one of the three icon-size flags is true, for example only Medium for a
            // stored "1".
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium.Checked = m_bRadioButtonDisplaySizeCharacterIconMedium;
            this.ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge.Checked = m_bRadioButtonDisplaySizeCharacterIconLarge;
        }

        /// <summary>
        /// 環境設定ダイアログの表示設定-表示モード.
        /// </summary>
        private void InitializePreferenceDialogPanelBaseDisplayMode()
        {
            // 設定から取得した値を反映する
            this.ctmCheckBoxPreferenceDisplayModeFullRes.Checked = m_bCheckBoxDisplayModeFullRes;
        }

        /// <summary>
        /// 環境設定ダイアログの表示設定-MerrillでもFullResolutionモードを使う　ver2.0
        /// </summary>
        private void InitializePreferenceDialogPanelBaseDisplayMerrillFullRes()
        {
            // 設定から取得した値を反映する
            this.ctmCheckBoxMerrillFullRes.Checked = m_bCheckBoxMerrillFullRes;
        }

        /// <summary>
        /// 環境設定ダイアログの表示設定　簡易プレビュー
        /// </summary>
        private void InitializePreferenceDialogPanelBaseDisplayPre()
        {
            // The checkbox is set first, and both preview combos then take their enabled state
            // from it. InitializePreferenceDialogPanelPre runs later and reads the same checkbox,
            // so this method must run before it.
            this.ctmCheckBoxPreferenceDisplayModePre.Checked = m_bCheckBoxDisplayModePre;

            this.ctmComboBoxPreliminary_HDD.Enabled = this.ctmCheckBoxPreferenceDisplayModePre.Checked;
            this.ctmComboBoxPreliminary_PRI.Enabled = this.ctmCheckBoxPreferenceDisplayModePre.Checked;
        }

        /// <summary>
        /// 環境設定ダイアログの拡張-X3I編集
        /// </summary>
        private void InitializePreferenceDialogPanelX3IEdit()
        {
            // 設定から取得した値を反映する
            this.ctmCheckBoxX3IEdit.Checked = m_bCheckBoxX3IEdit;
        }

        /// <summary>
        /// 環境設定ダイアログの拡張-画素加算
        /// </summary>
        private void InitializePreferenceDialogPanelBinning()
        {
            // 設定から取得した値を反映する
            this.ctmCheckBoxBinning.Checked = m_bCheckBoxBinning;
        }
        

        /// <summary>
        /// 環境設定ダイアログの拡張-レンズ情報自動取得機能
        /// </summary>
        private void InitializePreferenceDialogPanelLensAutoUpdate()
        {
            // 設定から取得した値を反映する
            this.ctmCheckBoxLensUpdate.Checked = m_bCheckBoxLensAutoUpdate;
        }

        /// <summary>
        /// 環境設定ダイアログの拡張-SCP連動利用
        /// </summary>
        private void InitializePreferenceDialogPanelSCPLinkage()
        {
            // 設定から取得した値を反映する
            this.ctmCheckBoxPreferenceSCPLinkage.Checked = m_bCheckBoxSCPLinkage;
        }

        /// <summary>
        /// Fits a string into byteCount by its Shift_JIS byte length. Text that is too long is cut
        /// to whole characters and ends with "...  ", which is five bytes. The result is then
        /// padded with spaces on the right for Char, and on the left for Number or any other
        /// PadType.
        /// </summary>
        private string PaddingInBytes(string value, PadType type, int byteCount) {
            var encoding = System.Text.Encoding.GetEncoding("Shift_JIS");

            // When the Shift_JIS byte length exceeds byteCount, the text is cut and an ellipsis
            // marker is appended. The cut keeps whole characters within the byte limit, so
            // double-byte text can end up shorter than byteCount.
            if (byteCount < encoding.GetByteCount(value)) {
                // The text before the ellipsis gets byteCount minus five bytes. Example:
                // "ABCDEFGH" (eight bytes) with byteCount 6 leaves one byte, so cut starts at
                // min(8, 1) = 1.
                int cut = Math.Min(value.Length, byteCount - encoding.GetByteCount("...  "));
                // Steps back one character at a time until the prefix fits the byte budget, so a
                // double-byte character is never split. Example: "あいう" with a three-byte budget
                // shrinks from three characters to one (two bytes).
                while (cut > 0 && encoding.GetByteCount(value.Substring(0, cut)) > byteCount - encoding.GetByteCount("...  ")) {
                    cut--;
                }
                value = value.Substring(0, cut);
                value += "...  ";
            }

            // PadRight and PadLeft count characters, not bytes. For example, "12" as Number with
            // byteCount 5 becomes "   12".
            switch (type) {
                case PadType.Char:
                    return value.PadRight(byteCount);
                case PadType.Number:
                    return value.PadLeft(byteCount);
                default:
                    return value.PadLeft(byteCount);
            }
        }

        /// <summary>
        /// 環境設定ダイアログの簡易設定に関する拡張-簡易設定
        /// </summary>
        private void InitializePreferenceDialogPanelPre()
        {
            // PRI選択のコンボボックスを簡易初期表示項目
            // 項目を追加
            int PREFindex = -1;
            // Result holds the looked-up string entry for each key in turn.
            StringTxtData Result;
            // Eleven string keys, one per PRI choice, in display order.
            string[] textlist = { "E_STR_PREFERENCE_PRELIMINARY_POSITION", "E_STR_PREFERENCE_PRELIMINARY_MARK", "E_STR_PREFERENCE_PRELIMINARY_MONOCHROME", "E_STR_PREFERENCE_PRELIMINARY_LOCK", "E_STR_PREFERENCE_PRELIMINARY_RATE",
                                    "E_STR_PREFERENCE_PRELIMINARY_LABEL_RED", "E_STR_PREFERENCE_PRELIMINARY_LABEL_YELLOW", "E_STR_PREFERENCE_PRELIMINARY_LABEL_GREEN", "E_STR_PREFERENCE_PRELIMINARY_LABEL_BLUE",
                                    "E_STR_PREFERENCE_PRELIMINARY_LABEL_PURPLE", "E_STR_PREFERENCE_PRELIMINARY_X3I" };
            int index = 0;
            foreach (string temptext in textlist) {
                // Each key is first turned into its text through StringTextUtility, and then
                // looked up as a full string entry.
                Result = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(temptext));
                // index advances only for entries with text, so the rows added through CtmAdd are
                // numbered without gaps. Items, however, gets one entry for every key.
                if (Result != null && !string.IsNullOrEmpty(Result.Text)) {
                    this.ctmComboBoxPreliminary_PRI.CtmAdd<int>(index, new string[] { Result.Text , "", "" });
                    index++;
                    this.ctmComboBoxPreliminary_PRI.Items.Add(Result.Text);
                }
                else {
                    // An empty placeholder keeps Items positions aligned with textlist even when a
                    // string is missing.
                    this.ctmComboBoxPreliminary_PRI.Items.Add("");
                    if (Result != null) {
                        // When an entry exists but its text is empty, its font and colour are
                        // applied to the whole combo.
                        this.ctmComboBoxPreliminary_PRI.Font = Result.StringFont;
                        this.ctmComboBoxPreliminary_PRI.ForeColor = Result.StringColor;
                    }
                }
            }
            
            // A stored -1 means no PRI choice was saved. The selection below then falls back to
            // index 0.
            PREFindex = LanveNor.Ui.Common.CommonPreference.iPreliminary_PRI;

            // Normal styles for the three parts: text from the movie path box's font, white
            // selection background and black text. The vram part is right-aligned with ten pixels
            // of right padding.
            DataGridViewCellStyle softstyle = new DataGridViewCellStyle();
            softstyle.Font = this.textBoxPreferenceMovieApplication.Font;
            softstyle.Padding = new Padding(9, 0, 0, 3);
            softstyle.SelectionBackColor = Color.White;
            softstyle.SelectionForeColor = Color.Black;
            ctmComboBoxPreliminary_PRI.name.DefaultCellStyle = softstyle;

            DataGridViewCellStyle maststyle = new DataGridViewCellStyle();
            maststyle.Font = this.textBoxPreferenceMovieApplication.Font;
            maststyle.Padding = new Padding(0, 0, 0, 3);
            maststyle.SelectionBackColor = Color.White;
            maststyle.SelectionForeColor = Color.Black;
            ctmComboBoxPreliminary_PRI.ver.DefaultCellStyle = maststyle;

            DataGridViewCellStyle vramstyle = new DataGridViewCellStyle();
            vramstyle.Font = this.textBoxPreferenceMovieApplication.Font;
            vramstyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            vramstyle.Padding = new Padding(0, 0, 10, 3);
            vramstyle.SelectionBackColor = Color.White;
            vramstyle.SelectionForeColor = Color.Black;
            ctmComboBoxPreliminary_PRI.vram.DefaultCellStyle = vramstyle;

            // Stored indexes other than -1 are assigned unchanged.
            if (PREFindex != -1)
            {
                ctmComboBoxPreliminary_PRI.SelectedIndex = PREFindex;
            }
            else
            {
                ctmComboBoxPreliminary_PRI.SelectedIndex = 0;
            }
  
            // 再現確認画像を使った簡易設定
            ctmCheckBoxPreliminary_SELECT.Checked = LanveNor.Ui.Common.CommonPreference.bPreliminary_SELECT;

            // 簡易設定を使わない場合の対応
            if (this.ctmCheckBoxPreferenceDisplayModePre.Checked == false)
            {
                // With simple preview off, the three styles are rebuilt with a light grey
                // selection and dark grey text. The combo and the SELECT checkbox are then
                // disabled.
                DataGridViewCellStyle firststyle = new DataGridViewCellStyle();
                firststyle.Font = this.textBoxPreferenceMovieApplication.Font;
                firststyle.Padding = new Padding(9, 0, 0, 3);
                firststyle.SelectionBackColor = Color.LightGray;
                firststyle.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxPreliminary_PRI.name.DefaultCellStyle = firststyle;

                DataGridViewCellStyle secondstyle = new DataGridViewCellStyle();
                secondstyle.Font = this.textBoxPreferenceMovieApplication.Font;
                secondstyle.Padding = new Padding(0, 0, 0, 3);
                secondstyle.SelectionBackColor = Color.LightGray;
                secondstyle.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxPreliminary_PRI.ver.DefaultCellStyle = secondstyle;

                DataGridViewCellStyle thirdstyle = new DataGridViewCellStyle();
                thirdstyle.Font = this.textBoxPreferenceMovieApplication.Font;
                thirdstyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                thirdstyle.Padding = new Padding(0, 0, 10, 3);
                thirdstyle.SelectionBackColor = Color.LightGray;
                thirdstyle.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxPreliminary_PRI.vram.DefaultCellStyle = thirdstyle;
                ctmComboBoxPreliminary_PRI.Enabled = false;
                ctmCheckBoxPreliminary_SELECT.Enabled = false;
            }

            // AddHandler
            ctmComboBoxPreliminary_HDD.ctmSlider.ValueChanged += new EventHandler(this.ctmMultiSliderPreferenceHDD);

            //ドライブの空きサイズ測定
            DriveInfo c = new DriveInfo(System.Environment.CurrentDirectory);
            // If the drive is not ready, the slider limit, its value and the HDD labels are all
            // left as they are.
            if (c.IsReady)
            {
                // Integer division floors the free space to whole gibibytes. For example, 9.9 GiB
                // becomes 9 and takes the low-space branch.
                long freebyte = c.AvailableFreeSpace / 1024 / 1024 / 1024;
                // Below 10 GiB, the simple preview feature is switched off completely.
                if (freebyte < 10)
                {
                    // 空きサイズが10GB未満
                    // HDD保存する設定に初期値が設定されていたらHDD保存しない設定にする
                    Ui.Common.CommonPreference.bPreliminary = false;
                    // The shared CommonPreference.bPreliminary was cleared on the previous line,
                    // so the preference itself changes at once and not only this checkbox.
                    this.ctmCheckBoxPreferenceDisplayModePre.Checked = false;
                    this.ctmCheckBoxPreferenceDisplayModePre.Enabled = false;

                    // スライダーを実質の簡易メモリー使用量の10でfix
                    ctmComboBoxPreliminary_HDD.SliderValue = 10;
                    // The slider keeps the value 10 and cannot be moved.
                    ctmComboBoxPreliminary_HDD.Enabled = false;

                    // Same grey styling as the simple-preview-off case above, applied again
                    // because this branch can run even when the checkbox was on.
                    DataGridViewCellStyle firststyle = new DataGridViewCellStyle();
                    firststyle.Padding = new Padding(9, 0, 0, 3);
                    DataGridViewCellStyle secondstyle = new DataGridViewCellStyle();
                    secondstyle.Padding = new Padding(0, 0, 0, 3);
                    DataGridViewCellStyle thirdstyle = new DataGridViewCellStyle();
                    thirdstyle.Padding = new Padding(0, 0, 10, 3);
                    firststyle.Font = this.textBoxPreferenceMovieApplication.Font;
                    secondstyle.Font = this.textBoxPreferenceMovieApplication.Font;
                    thirdstyle.Font = this.textBoxPreferenceMovieApplication.Font;
                    thirdstyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    firststyle.SelectionBackColor = Color.LightGray;
                    firststyle.SelectionForeColor = Color.FromArgb(109, 109, 109);
                    ctmComboBoxPreliminary_PRI.name.DefaultCellStyle = firststyle;
                    secondstyle.SelectionBackColor = Color.LightGray;
                    secondstyle.SelectionForeColor = Color.FromArgb(109, 109, 109);
                    ctmComboBoxPreliminary_PRI.ver.DefaultCellStyle = secondstyle;
                    thirdstyle.SelectionBackColor = Color.LightGray;
                    thirdstyle.SelectionForeColor = Color.FromArgb(109, 109, 109);
                    ctmComboBoxPreliminary_PRI.vram.DefaultCellStyle = thirdstyle;
                    ctmComboBoxPreliminary_PRI.Enabled = false;
                    ctmCheckBoxPreliminary_SELECT.Enabled = false;
                    // The labels show zero capacity because the HDD preview cannot be used.
                    ctmShadowLabel_HDD_MAX.Text = "/ 0GB";
                    ctmShadowLabel_HDD_NOW.Text = "0GB";
                }
                else
                {
                    // Between 10 and 99 GiB free, the slider limit equals the free space. For
                    // example, 50 GiB gives limit 50 and the label "/ 50GB".
                    if (freebyte < 100)
                    {
                        // 借りてるサイズの空きがあるならスライダーの最大値を空きと同じに
                        ctmComboBoxPreliminary_HDD.ctmSlider.iLimitValue = (int)freebyte;
                        // The maximum label is updated only in this branch. With 100 GiB or more,
                        // it keeps its designer text.
                        ctmShadowLabel_HDD_MAX.Text = "/ " + freebyte.ToString() + "GB";
                    }
                    else
                    {
                        // 空きは十分にあるのでスライダーの最大値は既定のまま
                        ctmComboBoxPreliminary_HDD.ctmSlider.iLimitValue = 101;
                    }
                    // The stored size is used only if it lies between 10 and 100 inclusive. For
                    // example, 150 or 5 fall back to 10.
                    int usesize = 10;
                    if (LanveNor.Ui.Common.CommonPreference.iPreliminary_HDD <= 100 && LanveNor.Ui.Common.CommonPreference.iPreliminary_HDD >= 10)
                    {
                        usesize = LanveNor.Ui.Common.CommonPreference.iPreliminary_HDD;
                    }
                    // ctmMultiSliderPreferenceHDD was subscribed to ValueChanged earlier in this
                    // method, so this assignment occurs with that handler already attached.
                    ctmComboBoxPreliminary_HDD.ctmSlider.Value = usesize;
                }
            }
        }
    }
}
