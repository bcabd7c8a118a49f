/*
 * Runs the preferences dialog. The constructor builds the designer controls, runs two setup calls,
 * takes every top-level control out of the Tab order, and shrinks the SCP linkage checkbox font
 * when its caption is long. The handlers keep the m_b/m_s fields in step with the radio buttons
 * and the movie-application path. They also restyle the GPU and preliminary grids when their
 * checkboxes change and ask about the rich-memory restart warning. OK calls
 * SetPreferenceDialogInformation, shows a restart notice if the before/after values differ, and
 * closes; Cancel only closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using System.Drawing.Design;
using LanveNor.Manager.FileIOManager;
using static LanveNor.Common.Const;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// PreferenceDialog.cs : 拡張環境への
    /// </summary>
    public partial class PreferenceDialog : CtmDialog
    {
        /// <summary>
        ///  PreferenceDialog.cs : 拡張環境設定ダイアログ
        /// </summary>
        /// <returns></returns>
        public PreferenceDialog()
        {
            //
            // このメソッドは、VSCocdeが生成が保持している部分、
            //  PreferenceDialog.Designer.cs のメソッド
            //  PreferenceDialog.InitializeComponent() で行われます。
            //

            // Windows form コード生成のコンストラクター
            InitializeComponent();

            // Both setup calls come after InitializeComponent, because the controls that the rest
            // of the constructor reads (such as ctmCheckBoxPreferenceSCPLinkage) must already
            // exist.
            initialzeMinMaxControl();

            InitializePreferenceDialog();

            // this.Controls holds only the form's direct children, so controls nested inside group
            // boxes or panels keep their own TabIndex and TabStop; only top-level controls are
            // skipped by the Tab key.
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                // Every top-level control gets TabIndex 0, so no Tab order remains among them;
                // TabStop false on the next line is what stops Tab from landing on them.
                control.TabIndex = 0;
                control.TabStop  = false;
            }

            // Shrinks the caption only when it has 65 or more characters, for example when a
            // translated label is long; a 64-character caption keeps the designer font.
            if
            (
                64 < this.ctmCheckBoxPreferenceSCPLinkage.Text.Length
            )
            {
                //
                // 特殊措置
                //

                var tempFont1 = this.ctmCheckBoxPreferenceSCPLinkage.Font;
                // Size is read in the old font's own unit but the new font is always built in
                // points, one unit smaller (a 9pt font becomes 8pt); the final 0 is the GDI
                // character set argument.
                this.ctmCheckBoxPreferenceSCPLinkage.Font = new Font(
                    tempFont1.Name,
                    tempFont1.Size - 1f,
                    tempFont1.Style,
                    GraphicsUnit.Point,
                    0
                );
            }

        }

        /// <summary>
        ///  PreferenceDialog.cs : デストラクタ
        /// </summary>
        /// <returns></returns>
        ~PreferenceDialog()
        {
        }

        #region [Common Tag]
        // Tag定義
        public const string	conststag_Splash					= "Preference/Splash";
        /// <summary>
        /// Each tag is a slash-separated key under Preference; what matters is the string value,
        /// not the constant name, so a rename must keep the value or stored settings under the old
        /// key stop matching.
        /// </summary>
        public const string	conststag_AllWarning				= "Preference/AllWarning";
        public const string	conststag_AnimationApp				= "Preference/AnimationApp";
        public const string	conststag_SelAppName				= "Preference/SelAppName";
        public const string	conststag_X3FColorSpace				= "Preference/X3FColorSpace";
        public const string	conststag_SavePlace					= "Preference/SavePlace";
        public const string	conststag_DisplayAdjust				= "Preference/DisplayAdjust";
        public const string	conststag_DisplayAdjustX3I			= "Preference/DisplayAdjustX3I";
        public const string	conststag_CharIconSize				= "Preference/CharIconSize";
        public const string	conststag_FullResolutionMode		= "Preference/FullResolutionMode";
        /// <summary>
        /// Note that the value differs from the name: conststag_FullResolutionMode2 maps to
        /// Preference/MerrillFullRes, not to a FullResolutionMode2 key.
        /// </summary>
        public const string conststag_FullResolutionMode2       = "Preference/MerrillFullRes";
        /// <summary>
        /// The three Preliminary tags below pair with the ctmComboBoxPreliminary_HDD slider, the
        /// ctmComboBoxPreliminary_PRI grid and the ctmCheckBoxPreliminary_SELECT checkbox that
        /// ctmCheckBoxPre_CheckedChanged enables together.
        /// </summary>
        public const string conststag_FullResolutionPre         = "Preference/Preliminary";
        public const string conststag__Preliminary_HDD          = "Preference/Preliminary_HDD";
        public const string conststag__Preliminary_PRI          = "Preference/Preliminary_PRI";
        public const string conststag__Preliminary_SEL          = "Preference/Preliminary_SELECT";
        public const string	conststag_ReviewBackground			= "Preference/ReviewBackground";
        public const string conststag_ResetMode                 = "Preference/ResetMode";
        public const string conststag_CopyrightSave             = "Preference/CopyrightSave";
        public const string conststag_RichMemory                = "Preference/RichMemory";
        public const string conststag_X3IEdit                   = "Preference/X3IEdit";
        public const string conststag_Binning                   = "Preference/Binning";
        public const string conststag_SCPLinkage                = "Preference/SCPLinkage";

        /// <summary>
        /// GPU on/off, the chosen GPU's name and its index are kept as three separate keys,
        /// matching m_bCheckBoxGPU, m_sTextBoxsGPUName and m_sTextBoxsGPUIndex.
        /// </summary>
        public const string conststag_GPU                       = "Preference/GPU";
        public const string conststag_GPUName                   = "Preference/GPUName";
        public const string conststag_GPUIndex                  = "Preference/GPUIndex";

        public const string conststag_LensAutoUpdate            = "Preference/LensAutoUpdate";

        #endregion

        #region [Common Constanst]
        // 定数定義
        private const string constsDialogMovieApplicationFileName = "";
        /// <summary>
        /// These pieces follow the OpenFileDialog Filter syntax, where descriptions and patterns
        /// alternate between pipe characters, one pair for executables and one for all files.
        /// </summary>
        private const string constsDialogMovieApplicationFilterExtension1 = "|*.exe|";
        private const string constsDialogMovieApplicationFilterExtension2 = "|*.*";

        #endregion

        #region [Controls]

        /// <summary>
        /// Container for designer components; it is released in Dispose only when disposing is
        /// true.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Shown modally by MovieApplication_Click; its FileName becomes the movie application path
        /// when the user presses OK.
        /// </summary>
        private OpenFileDialog openFileDialogPreferenceMovieApplication;
        protected CtmCmnButton ctmCmnButtonPreferenceCancel;
        protected CtmCmnButton ctmCmnButtonPreferenceOK;
        protected CtmCheckBox ctmCheckBoxPreferenceDisplaySplash;
        protected CtmCmnButton ctmCmnButtonPreferenceMovieApplication;
        protected TextBox textBoxPreferenceMovieApplication;
        private CtmGroupBox ctmGroupBoxMovieApplication;
        private CtmRadioButton ctmRadioButtonPreferenceChooseApplication;
        private CtmRadioButton ctmRadioButtonPreferenceSystemDefault;
        protected CtmShadowLabel ctmShadowLabelPreferenceDisplaySettings;
        private CtmGroupBox ctmGroupBoxDefaultSaving;
        private CtmRadioButton ctmRadioButtonPreferenceDefaultSavingLast;
        private CtmRadioButton ctmRadioButtonPreferenceDefaultSavingSame;
        private CtmGroupBox ctmGroupBoxWorkingColorSpace;
        private CtmRadioButton ctmRadioButtonPreferenceWorkingColorSpaceProPhoto;
        private CtmRadioButton ctmRadioButtonPreferenceWorkingColorSpaceAdobe;
        private CtmRadioButton ctmRadioButtonPreferenceWorkingColorSpaceApple;
        private CtmRadioButton ctmRadioButtonPreferenceWorkingColorSpaceSRGB;
        private CtmRadioButton ctmRadioButtonPreferenceWorkingColorSpaceEXIF;
        private CtmGroupBox ctmGroupBoxApplicableAdjustment;
        private CtmRadioButton ctmRadioButtonPreferenceApplicableAdjustmentPrevious;
        private CtmRadioButton ctmRadioButtonPreferenceApplicableAdjustmentAuto;
        private CtmRadioButton ctmRadioButtonPreferenceApplicableAdjustmentDefault;
        private CtmGroupBox ctmGroupBoxApplicableAdjustmentX3I;
        private CtmRadioButton ctmRadioButtonPreferenceApplicableAdjustmentAutoX3I;
        private CtmRadioButton ctmRadioButtonPreferenceApplicableAdjustmentX3I;
        private CtmGroupBox ctmGroupBoxDisplaySizeCharacterIcon;
        private CtmRadioButton ctmRadioButtonPreferenceDisplaySizeCharacterIconLarge;
        private CtmRadioButton ctmRadioButtonPreferenceDisplaySizeCharacterIconMedium;
        private CtmRadioButton ctmRadioButtonPreferenceDisplaySizeCharacterIconNormal;
        protected CtmShadowLabel ctmShadowLabelPreferenceMovieApplication;
        protected CtmShadowLabel ctmShadowLabelPreferenceX3IEdit;
        private CtmGroupBox ctmGroupBoxResetMode;
        private CtmRadioButton ctmRadioButtonPreferenceResetMode0Reset;
        private CtmRadioButton ctmRadioButtonPreferenceResetModeSetting;
        protected CtmShadowLabel ctmShadowLabelDefaultSaving;
        protected CtmShadowLabel ctmShadowLabelPreferenceApplicableAdjustment;
        protected CtmShadowLabel ctmShadowLabelPreferenceApplicableAdjustmentX3I;
        protected CtmShadowLabel ctmShadowLabelPreferenceDisplaySizeCharacterIcon;
        protected CtmShadowLabel ctmShadowLabelPreferenceResetMode;
        protected CtmShadowLabel ctmShadowLabelPreferenceWorkingColorSpace;
        protected CtmCheckBox ctmCheckBoxPreferenceDisplayAllWarning;
        protected CtmCheckBox ctmCheckBoxPreferenceDisplayModeFullRes;
        protected CtmShadowLabel ctmShadowLabelPreferenceReviewWindowBackground;
        private Panel panelAdjustmentDialogPanel;
        private CtmMultiSlider ctmMultiSliderPreferenceReviewWindowBackground;
        protected CtmShadowLabel ctmShadowLabelPreferenceReviewWindowBackgroundBlack;
        protected CtmShadowLabel ctmShadowLabelPreferenceReviewWindowBackgroundWhite;
        private PictureBox pictureBoxPreferenceReviewWindowBackground;
        protected CtmShadowLabel ctmShadowLabelCopyrightSave;
        protected CtmCheckBox ctmCheckBoxCopyrightSave;
        protected CtmCheckBox ctmCheckBoxRichMemory;
        protected CtmCheckBox ctmCheckBoxX3IEdit;
        protected CtmCheckBox ctmCheckBoxBinning;
        protected CtmShadowLabel ctmShadowLabel1;
        protected CtmShadowLabel ctmShadowLabelBinning;
        protected CtmCheckBox ctmCheckBoxPreferenceSCPLinkage;
        protected CtmShadowLabel ctmShadowLabelPreferenceSCPLinkeage;
        protected CtmCheckBox ctmCheckBoxUseGPU;
        /// <summary>
        /// Despite its name, this is a CtmComboBox2 whose name, ver and vram columns are restyled
        /// by ctmCheckBoxUseGPU_CheckedChanged.
        /// </summary>
        protected CtmComboBox2 ctmComboBoxViewColor;
        protected CtmShadowLabel ctmShadowLabelGPUName;
        protected CtmShadowLabel ctmShadowLabelGPUVer;
        protected CtmShadowLabel ctmShadowLabelGPUVram;
        protected CtmCheckBox ctmCheckBoxLensUpdate;
        protected CtmShadowLabel ctmShadowLabelLensUpdate;
        protected CtmCheckBox ctmCheckBoxMerrillFullRes;
        protected CtmCheckBox ctmCheckBoxPreferenceDisplayModePre;
        /// <summary>
        /// Despite its ComboBox name, this is a CtmMultiSlider; ctmMultiSliderPreferenceHDD reads
        /// its SliderValue to update the "GB" label.
        /// </summary>
        protected CtmMultiSlider ctmComboBoxPreliminary_HDD;
        protected CtmComboBox2 ctmComboBoxPreliminary_PRI;
        protected CtmCheckBox ctmCheckBoxPreliminary_SELECT;
        protected CtmShadowLabel ctmShadowLabelPreliminary_HDD;
        protected CtmShadowLabel ctmShadowLabelPreliminary_PRI;
        protected CtmShadowLabel ctmShadowLabelMerrill;
        protected CtmShadowLabel ctmShadowLabel_HDD_NOW;
        protected CtmShadowLabel ctmShadowLabel_HDD_MAX;

        #endregion

        #region [Common private member]

        // 画面応答フラグ
        private bool m_bCheckBoxDisplaySplash;
        /// <summary>
        /// Each m_b field mirrors one checkbox or radio button, so the dialog's current choices can
        /// be read without touching the controls.
        /// </summary>
        private bool m_bCheckBoxDisplayAllWarning;

        /// <summary>
        /// These two always get written together, read back from the two radio buttons, by both
        /// movie-application radio handlers.
        /// </summary>
        private bool m_bRadioButtonSystemDefault;
        private bool m_bRadioButtonChooseApplication;
        /// <summary>
        /// Set only when the file dialog returns OK;
        /// ctmRadioButtonChooseApplication_evtHandlerChangeValue checks it to decide whether to
        /// open the browser at once.
        /// </summary>
        private string m_stextBoxMovieApplication;
        private bool m_bRadioButtonWorkingColorSpaceEXIF;
        private bool m_bRadioButtonWorkingColorSpaceSRGB;
        private bool m_bRadioButtonWorkingColorSpaceApple;
        private bool m_bRadioButtonWorkingColorSpaceAdobe;
        private bool m_bRadioButtonWorkingColorSpaceProPhoto;
        private bool m_bRadioButtonDefaultSavingSame;
        private bool m_bRadioButtonRadioButtonDefaultSavingLast;
        private bool m_bRadioButtonApplicableAdjustmentDefault;
        private bool m_bRadioButtonApplicableAdjustmentAuto;
        private bool m_bRadioButtonApplicableAdjustmentPrevious;
        private bool m_bRadioButtonApplicableAdjustmentX3I;
        private bool m_bRadioButtonApplicableAdjustmentAutoX3I;
        private bool m_bRadioButtonDisplaySizeCharacterIconNormal;
        private bool m_bRadioButtonDisplaySizeCharacterIconMedium;
        private bool m_bRadioButtonDisplaySizeCharacterIconLarge;
        private bool m_bCheckBoxDisplayModeFullRes;
        private bool m_bCheckBoxMerrillFullRes;
        private bool m_bCheckBoxDisplayModePre;
        private string m_stextBoxReviewWindowBackground;
        private bool m_bRadioButtonResetModeSetting;
        private bool m_bRadioButtonResetMode0Reset;
        private bool m_bCheckBoxCopyrightSave;
        private bool m_bCheckBoxRichMemory;
        private bool m_bCheckBoxX3IEdit;
        private bool m_bCheckBoxBinning;
        private bool m_bCheckBoxSCPLinkage;

        private bool m_bCheckBoxGPU;
        private string  m_sTextBoxsGPUName;
        private string  m_sTextBoxsGPUIndex;

        private bool m_bCheckBoxLensAutoUpdate;

        #endregion

        /// <summary>
        ///  PreferenceDialog.cs : ダイアログをロードする時
        /// </summary>
        /// <returns></returns>
        private void PreferenceDialog_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        ///  PreferenceDialog.cs : キャンセルボタンを押した時
        /// </summary>
        /// <returns></returns>
        private void ctmCmnButtonCancel_Click(object sender, System.EventArgs e)
        {
            //
            // ダイアログを閉じる
            //
            Close();
        }

        /// <summary>
        ///  PreferenceDialog.cs : OKボタンを押した時
        /// </summary>
        /// <returns></returns>
        private void ctmCmnButtonOK_Click(object sender, System.EventArgs e)
        {
            //
            // 設定値の更新
            //
            SetPreferenceDialogInformation();

            // 変更前後の設定が異なった場合はメッセージを出す
            if(preCharSize != afterCharSize || preRichMemory != afterRichMemory)
            {
                // ShowDialog blocks until the notice is closed, so the disposal after it and the
                // Close below happen only once the user has seen the restart message.
                MessageBoxDialogOK cCDPMsgBox = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_REQ_RESTART", null);
                cCDPMsgBox.ShowDialog();
                cCDPMsgBox.Dispose();
                cCDPMsgBox=null;
            }

            //
            // ダイアログを閉じる
            //
            Close();
        }

        /// <summary>
        /// Thin wrapper, so the browse button and the choose-application radio button share one
        /// browse routine.
        /// </summary>
        private void ctmCmnButtonMovieApplication_Click(object sender, System.EventArgs e)
        {
            //
            // 動画の拡張アプリケーションのボタンを実行する
            //
            MovieApplication_Click();
        }

        /// <summary>
        /// On OK, the chosen path goes into both the text box and m_stextBoxMovieApplication. On
        /// cancel with an empty text box, the dialog falls back to the system default, so "choose
        /// application" is never left selected with no path.
        /// </summary>
        private void MovieApplication_Click()
        {
            //
            // ファイルブラウザ表示
            //
            DialogResult Result;
            // ShowDialog is modal; any result other than OK, such as Cancel or closing the window,
            // takes the else branch.
            Result = openFileDialogPreferenceMovieApplication.ShowDialog();
            if (Result == System.Windows.Forms.DialogResult.OK)
            {
                //
                //  [OK]ボタンをクリックした時の処理
                //
                textBoxPreferenceMovieApplication.Text = openFileDialogPreferenceMovieApplication.FileName;
                m_stextBoxMovieApplication= textBoxPreferenceMovieApplication.Text;
            }
            else
            {
                //
                // テキストボックスのパスがない場合は、「システムの規定値を使用する」を選択する
                //
                if (textBoxPreferenceMovieApplication.Text == "")
                {
                    // Passing (true, false) selects system default, clears choose-application and
                    // disables the browse button and text box; Refresh repaints the custom radio
                    // buttons at once.
                    RadioButtonSystemDefault_evtHandlerChangeValue(true, false);
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Maps the checked state to a pair of opposites: checked gives (true, false), unchecked
        /// gives (false, true).
        /// </summary>
        private void ctmRadioButtonSystemDefault_evtHandlerChangeValue(Object sender, LanveNor.Ui.Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            RadioButtonSystemDefault_evtHandlerChangeValue(e.bChecked, !e.bChecked);
        }

        private void RadioButtonSystemDefault_evtHandlerChangeValue(bool bSystemDefault, bool bChooseApplication)
        {
            // These three lines disable and grey the path controls whatever the arguments are;
            // only ctmRadioButtonChooseApplication_evtHandlerChangeValue turns them back on.
            ctmCmnButtonPreferenceMovieApplication.Enabled      = false;
            textBoxPreferenceMovieApplication.Enabled           = false;
            textBoxPreferenceMovieApplication.BackColor         = Color.LightGray;
            ctmRadioButtonPreferenceSystemDefault.Checked       = bSystemDefault;
            ctmRadioButtonPreferenceChooseApplication.Checked   = bChooseApplication;
            // The fields are read back from the controls after the assignments rather than copied
            // from the arguments, so they hold whatever state the radio buttons accepted.
            m_bRadioButtonSystemDefault                         = ctmRadioButtonPreferenceSystemDefault.Checked;
            m_bRadioButtonChooseApplication                     = ctmRadioButtonPreferenceChooseApplication.Checked;
        }

        /// <summary>
        /// Enables the path controls, records both radio states and repaints before possibly
        /// opening the file browser, so the user sees the new state behind the modal dialog.
        /// </summary>
        private void ctmRadioButtonChooseApplication_evtHandlerChangeValue(Object sender, LanveNor.Ui.Control.CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            ctmCmnButtonPreferenceMovieApplication.Enabled  = true;
            textBoxPreferenceMovieApplication.Enabled       = true;
            textBoxPreferenceMovieApplication.BackColor     = Color.White;
            m_bRadioButtonSystemDefault                     = ctmRadioButtonPreferenceSystemDefault.Checked;
            m_bRadioButtonChooseApplication                 = ctmRadioButtonPreferenceChooseApplication.Checked;
            this.Refresh();
            // With no stored path the browser opens straight away; if the user then cancels with
            // an empty text box, MovieApplication_Click switches back to system default.
            if (m_stextBoxMovieApplication == "")
            {
                MovieApplication_Click();
            }
        }

        /// <summary>
        /// Updates the size label only while the preliminary checkbox is enabled (it checks
        /// Enabled, not Checked). For example, a SliderValue of 20 shows "20GB".
        /// </summary>
        private void ctmMultiSliderPreferenceHDD(Object sender, System.EventArgs e)
        {
            if (this.ctmCheckBoxPreferenceDisplayModePre.Enabled == true)
            {
                string sliderStr = ctmComboBoxPreliminary_HDD.SliderValue.ToString();
                sliderStr += "GB";
                this.ctmShadowLabel_HDD_NOW.Text = sliderStr;
                this.ctmShadowLabel_HDD_NOW.Refresh();
                this.ctmComboBoxPreliminary_HDD.ctmSlider.Refresh();
            }
        }

        /// <summary>
        ///  PreferenceDialog.cs : レビュー画面の背景色を変更したとき
        /// </summary>
        /// <returns></returns>
        private void ctmMultiSliderPreferenceReviewWindowBackgroundValueChange(Object sender, System.EventArgs e)
        {
            // The same table entry is used for red, green and blue, so the preview is always a
            // grey; the slider value is the table index and must stay inside the table, and each
            // entry must be 0 to 255 for Color.FromArgb.
            pictureBoxPreferenceReviewWindowBackground.BackColor = Color.FromArgb(
                                                Const.bBgColorTable[this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.Value],
                                                Const.bBgColorTable[this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.Value],
                                                Const.bBgColorTable[this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.Value]
                                                );
            // Repaints the inner slider right after the preview colour changes, so both update
            // together while dragging.
            this.ctmMultiSliderPreferenceReviewWindowBackground.ctmSlider.Refresh();
        }

        /// <summary>
        /// [メモリを拡張する]チェックボックスのチェック状態変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmCheckBoxRichMemory_CheckedChanged(Object sender, LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventArgs e)
        {
            // チェックを入れた場合
            if (e.Checked == true)
            {
                // The stored value under this key decides whether the restart warning is shown
                // when rich memory is switched on.
                string  rkey			= "Warning/RichMemoryAlert";		// Richモードの再起動警告通知状態

                // The warning appears only when the stored string is exactly "1"; any other value,
                // including a missing one, skips it and leaves the checkbox ticked.
                string  sCheck = PreferenceManager.getSPhotoproXMLFileStringValue(rkey);

                // 「警告メッセージを表示しない」かどうか？
                if ("1" == sCheck)
                {
                    // Created per use and disposed at the end of this block after its checkbox has
                    // been read.
                    MessageBoxDialogWarningSingular CPD = new MessageBoxDialogWarningSingular(StringTextEnums.E_STR_MSG_RICHMEMORY_WARN.ToString());
                    // 表示をずらす
                    Point pPoint = new Point();
                    // Moves the message label to X 0, Y 43 inside the warning box; the centring
                    // set just below applies inside the label.
                    pPoint.X = 0;
                    pPoint.Y = 43;
                    CPD.lblDialogMessageLocation = pPoint;
                    //変更
                    CPD.lblDialogMessageTextAlign = System.Windows.Forms.HorizontalAlignment.Center;

                    // Modal; a No result untICKs rich memory again, so declining the warning
                    // undoes the change.
                    System.Windows.Forms.DialogResult result = CPD.ShowDialog();

                    // 「しない」を選択した場合、[メモリを拡張する]のチェックを元に戻す
                    if(DialogResult.No == result)
                    {
                        // If setting Checked raises this handler again, it arrives with Checked
                        // false and skips the whole warning block.
                        this.ctmCheckBoxRichMemory.Checked = false;
                    }

                    // 「警告メッセージを表示しない」にチェックが入った場合
                    bool bChg = CPD.ctmCheckBoxNoDisplayWarning.Checked;
                    // When the user ticks "don't show again", the key is written as "0" so later
                    // ticks skip the warning. The all-warnings checkbox is enabled and unticked to
                    // reflect that at least one warning is now suppressed.
                    if (bChg)
                    {
                        // 警告メッセージを表示しない場合、XMLを書き換え
                        PreferenceManager.setSPhotoproXMLFileValue(rkey, "0", true);
                        this.ctmCheckBoxPreferenceDisplayAllWarning.Enabled = true;
                        this.ctmCheckBoxPreferenceDisplayAllWarning.Checked = false;
                    }
                    // Must come after CPD.ctmCheckBoxNoDisplayWarning has been read above, since
                    // the box's state is needed before it is disposed.
                    CPD.Dispose();
                }
            }
        }

        /// <summary>
        /// 詳細モードの変更をした場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmCheckBoxPre_CheckedChanged(Object sender, LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventArgs e)
        {

            //------------------------------------DataGridView-------------------------
            //コンボボックスの選択中アイテム枠の設定
            ctmComboBoxPreliminary_HDD.Enabled = e.Checked;
            // New styles are built on every call, so each column gets a fresh style object;
            // Padding takes left, top, right, bottom, giving the name column a 9-pixel left inset
            // and vram a 10-pixel right inset.
            DataGridViewCellStyle cellStyle_Name = new DataGridViewCellStyle();
            cellStyle_Name.Padding = new Padding(9, 0, 0, 3);
            DataGridViewCellStyle cellStyle_Ver = new DataGridViewCellStyle();
            cellStyle_Ver.Padding = new Padding(0, 0, 0, 3);
            DataGridViewCellStyle cellStyle_Vram = new DataGridViewCellStyle();
            cellStyle_Vram.Padding = new Padding(0, 0, 10, 3);
            cellStyle_Name.Font = this.textBoxPreferenceMovieApplication.Font;
            cellStyle_Ver.Font = this.textBoxPreferenceMovieApplication.Font;
            cellStyle_Vram.Font = this.textBoxPreferenceMovieApplication.Font;

            // Right-aligns the vram column so its numbers line up.
            cellStyle_Vram.Alignment = DataGridViewContentAlignment.MiddleRight;
            // The selection colours are what change: white on black-text when enabled, so the
            // selected row looks like an ordinary row, and light grey with RGB 109,109,109 text
            // when disabled, so it looks greyed out.
            if (e.Checked == true)
            {
                cellStyle_Name.SelectionBackColor = Color.White;
                cellStyle_Name.SelectionForeColor = Color.Black;
                ctmComboBoxPreliminary_PRI.name.DefaultCellStyle = cellStyle_Name;

                cellStyle_Ver.SelectionBackColor = Color.White;
                cellStyle_Ver.SelectionForeColor = Color.Black;
                ctmComboBoxPreliminary_PRI.ver.DefaultCellStyle = cellStyle_Ver;

                cellStyle_Vram.SelectionBackColor = Color.White;
                cellStyle_Vram.SelectionForeColor = Color.Black;
                ctmComboBoxPreliminary_PRI.vram.DefaultCellStyle = cellStyle_Vram;
            }
            else
            {
                cellStyle_Name.SelectionBackColor = Color.LightGray;
                cellStyle_Name.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxPreliminary_PRI.name.DefaultCellStyle = cellStyle_Name;

                cellStyle_Ver.SelectionBackColor = Color.LightGray;
                cellStyle_Ver.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxPreliminary_PRI.ver.DefaultCellStyle = cellStyle_Ver;

                cellStyle_Vram.SelectionBackColor = Color.LightGray;
                cellStyle_Vram.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxPreliminary_PRI.vram.DefaultCellStyle = cellStyle_Vram;
            }


            // The grid and the select checkbox follow the same checked state as the HDD slider set
            // at the top of the method.
            ctmComboBoxPreliminary_PRI.Enabled = e.Checked;
            ctmCheckBoxPreliminary_SELECT.Enabled = e.Checked;

            // Clearing ActiveControl drops focus, so no focus frame is left on the checkbox or
            // grid after the change.
            this.ActiveControl = null;
        }

        /// <summary>
        /// Same styling as ctmCheckBoxPre_CheckedChanged, applied to the name, ver and vram columns
        /// of ctmComboBoxViewColor; only that grid is enabled or disabled here.
        /// </summary>
        private void ctmCheckBoxUseGPU_CheckedChanged(Object sender, LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventArgs e)
        {
            //------------------------------------DataGridView-------------------------
            DataGridViewCellStyle cellStyle_Name = new DataGridViewCellStyle();
            cellStyle_Name.Padding = new Padding(9, 0, 0, 3);
            DataGridViewCellStyle cellStyle_Ver = new DataGridViewCellStyle();
            cellStyle_Ver.Padding = new Padding(0, 0, 0, 3);
            DataGridViewCellStyle cellStyle_Vram = new DataGridViewCellStyle();
            cellStyle_Vram.Padding = new Padding(0, 0, 10, 3);
            cellStyle_Name.Font = this.textBoxPreferenceMovieApplication.Font;
            cellStyle_Ver.Font = this.textBoxPreferenceMovieApplication.Font;
            cellStyle_Vram.Font = this.textBoxPreferenceMovieApplication.Font;
            cellStyle_Vram.Alignment = DataGridViewContentAlignment.MiddleRight;
            // Checked uses white selection with black text; unchecked uses light grey with RGB
            // 109,109,109 text, so a disabled list's selected row does not stand out.
            if (e.Checked == true)
            {
                cellStyle_Name.SelectionBackColor = Color.White;
                cellStyle_Name.SelectionForeColor = Color.Black;
                ctmComboBoxViewColor.name.DefaultCellStyle = cellStyle_Name;

                cellStyle_Ver.SelectionBackColor = Color.White;
                cellStyle_Ver.SelectionForeColor = Color.Black;
                ctmComboBoxViewColor.ver.DefaultCellStyle = cellStyle_Ver;

                cellStyle_Vram.SelectionBackColor = Color.White;
                cellStyle_Vram.SelectionForeColor = Color.Black;
                ctmComboBoxViewColor.vram.DefaultCellStyle = cellStyle_Vram;
            }
            else
            {
                cellStyle_Name.SelectionBackColor = Color.LightGray;
                cellStyle_Name.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxViewColor.name.DefaultCellStyle = cellStyle_Name;

                cellStyle_Ver.SelectionBackColor = Color.LightGray;
                cellStyle_Ver.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxViewColor.ver.DefaultCellStyle = cellStyle_Ver;

                cellStyle_Vram.SelectionBackColor = Color.LightGray;
                cellStyle_Vram.SelectionForeColor = Color.FromArgb(109, 109, 109);
                ctmComboBoxViewColor.vram.DefaultCellStyle = cellStyle_Vram;
            }

            //表示設定でデフォルト/初期パンでデータグリッドが空の場合おかしくなるので。
            ctmComboBoxViewColor.Enabled = e.Checked;
            //------------------------------------DataGridView-------------------------

            this.ActiveControl = null;
        }

        #region HighSpeed

        private void ctmCmnButtonPreferenceHIGHSPEEDGPU_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// オブジェクト解放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only for an explicit Dispose call, the only time the designer
            // components are released; base.Dispose runs in both cases so the form's own resources
            // are freed.
            if (disposing)
            {
                if (components != null) components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
