/*
 * Read-only license dialog. On load it fills a rich text box from License.txt in the executing
 * assembly's directory, read as UTF-16, and on any read error it shows a message from the string
 * table instead. The OK button and the Enter key both close the dialog through the same handler.
 * The other button copies the whole displayed text to the clipboard.
 */
using LanveNor.Manager;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// ライセンス契約表示画面
    /// </summary>
    public class LicenseAgreementDialog : CtmDialog
    {
        /// <summary>
        /// ライセンス契約文言のファイル名
        /// </summary>
        private const string sLicenseAgreementText = @"License.txt";

        /// <summary>
        /// ライセンス契約ファイルを読み込むStreamReaderのエンコーディング指定コード
        /// </summary>
        private const string sStreamReaderEncodingCode = "utf-16";

        private System.ComponentModel.IContainer components = null;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonOK;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonClipboard;
        private System.Windows.Forms.RichTextBox richTextBoxLicenseAgreement;
        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelCaution;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LicenseAgreementDialog()
        {
            // Runs before initialzeMinMaxControl, which then sees the FixedToolWindow border
            // inherited from CtmDialog, clears both min/max boxes and keeps the taskbar entry
            // hidden.
            InitializeComponent();

            //親クラスの最小化、最大化ボタンの制御を初期化
            initialzeMinMaxControl();

            //RichTextBoxのフォント指定方式の変更
            richTextBoxLicenseAgreement.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

            //Enterキーに対して、ボタンのクリックイベントを取得
            this.EnterKeyDown += ctmCmnButtonOK_Click;

            // すべてのControlに対してTabIndex,TabStopを再設定する。
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                // Replaces the designer tab settings (0, 1, 2), so no control can take focus with
                // the Tab key.
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~LicenseAgreementDialog()
        {
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        /// <param name="sender">ロード元のinstance</param>
        /// <param name="e">ロードイベントの引数</param>
        void LicenseAgreementDialog_Load(object sender, System.EventArgs e)
        {
            //ライセンス契約のテキスト位置取得
            string sLicenseAgreementFullPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The directory string returned above has no trailing separator, so one is appended
            // before the file name.
            sLicenseAgreementFullPath += Path.DirectorySeparatorChar;
            sLicenseAgreementFullPath += sLicenseAgreementText;

            //RichTextBoxの初期化
            richTextBoxLicenseAgreement.Text = "";

            //ライセンス契約ファイルの読み込み
            try
            {
                // Any failure here, such as a missing file or an unreadable path, lands in the
                // catch below.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(sLicenseAgreementFullPath, Encoding.GetEncoding(sStreamReaderEncodingCode)))
                {
                    richTextBoxLicenseAgreement.Text = sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
                // The fallback text comes from the string table through GetStringTxt4Control, the
                // same lookup the captions use.
                LanveNor.Manager.PreferenceManager.StringTxtData strdataLicence = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control("E_STR_LICENCEDLG_CANNOT_READ");
                richTextBoxLicenseAgreement.Text = strdataLicence.Text;
            }
        }

        /// <summary>
        /// OKボタンの実行イベント
        /// </summary>
        /// <param name="sender">実行元のinstance</param>
        /// <param name="e">実行イベントの引数</param>
        void ctmCmnButtonOK_Click(object sender, System.EventArgs e)
        {
            // Also reached from the Enter key with null arguments, which this handler does not
            // read.
            this.Close();
        }

        /// <summary>
        /// クリップボードへコピーの実行イベント
        /// </summary>
        /// <param name="sender">実行元のinstance</param>
        /// <param name="e">実行イベントの引数</param>
        void ctmCmnButtonClipboard_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Clipboard.Clear();     //クリップボードの初期化
            // The whole box text is copied as plain text, not just a selection.
            System.Windows.Forms.Clipboard.SetData(DataFormats.Text, richTextBoxLicenseAgreement.Text); //クリップボードにテキストデータをコピー
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseAgreementDialog));
            this.ctmCmnButtonOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonClipboard = new LanveNor.Ui.Control.CtmCmnButton();
            this.richTextBoxLicenseAgreement = new System.Windows.Forms.RichTextBox();
            this.ctmShadowLabelCaution = new LanveNor.Ui.Control.CtmShadowLabel();
            this.SuspendLayout();
            // 
            // ctmCmnButtonOK
            // 
            this.ctmCmnButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.bSeton = false;
            this.ctmCmnButtonOK.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.clickImage")));
            this.ctmCmnButtonOK.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonOK.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCmnButtonOK.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonOK.Location = new System.Drawing.Point(331, 556);
            this.ctmCmnButtonOK.Name = "ctmCmnButtonOK";
            this.ctmCmnButtonOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.nonactive")));
            this.ctmCmnButtonOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.onrolloverImage")));
            this.ctmCmnButtonOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.onStayImage")));
            this.ctmCmnButtonOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.rolloverImage")));
            this.ctmCmnButtonOK.Size = new System.Drawing.Size(105, 22);
            this.ctmCmnButtonOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.stayImage")));
            this.ctmCmnButtonOK.Tab = false;
            this.ctmCmnButtonOK.TabIndex = 1;
            this.ctmCmnButtonOK.Text = "E_STR_MSGDLG_OK";
            this.ctmCmnButtonOK.ticked = false;
            this.ctmCmnButtonOK.ToneDown = false;
            this.ctmCmnButtonOK.Universal = true;
            this.ctmCmnButtonOK.UseVisualStyleBackColor = false;
            this.ctmCmnButtonOK.Click += new System.EventHandler(this.ctmCmnButtonOK_Click);
            // 
            // ctmCmnButtonClipboard
            // 
            this.ctmCmnButtonClipboard.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonClipboard.bSeton = false;
            this.ctmCmnButtonClipboard.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonClipboard.clickImage")));
            this.ctmCmnButtonClipboard.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonClipboard.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonClipboard.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonClipboard.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonClipboard.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonClipboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonClipboard.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCmnButtonClipboard.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonClipboard.Location = new System.Drawing.Point(61, 556);
            this.ctmCmnButtonClipboard.Name = "ctmCmnButtonClipboard";
            this.ctmCmnButtonClipboard.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonClipboard.nonactive")));
            this.ctmCmnButtonClipboard.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonClipboard.onrolloverImage")));
            this.ctmCmnButtonClipboard.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonClipboard.onStayImage")));
            this.ctmCmnButtonClipboard.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonClipboard.rolloverImage")));
            this.ctmCmnButtonClipboard.Size = new System.Drawing.Size(197, 22);
            this.ctmCmnButtonClipboard.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonClipboard.stayImage")));
            this.ctmCmnButtonClipboard.Tab = false;
            this.ctmCmnButtonClipboard.TabIndex = 0;
            this.ctmCmnButtonClipboard.Text = "E_STR_LICENCEDLG_COPY_CLIPBOARD";
            this.ctmCmnButtonClipboard.ticked = false;
            this.ctmCmnButtonClipboard.ToneDown = false;
            this.ctmCmnButtonClipboard.Universal = true;
            this.ctmCmnButtonClipboard.UseVisualStyleBackColor = false;
            this.ctmCmnButtonClipboard.Click += new System.EventHandler(this.ctmCmnButtonClipboard_Click);
            // 
            // richTextBoxLicenseAgreement
            // 
            this.richTextBoxLicenseAgreement.BackColor = System.Drawing.Color.White;
            this.richTextBoxLicenseAgreement.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxLicenseAgreement.CausesValidation = false;
            this.richTextBoxLicenseAgreement.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.richTextBoxLicenseAgreement.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.richTextBoxLicenseAgreement.Location = new System.Drawing.Point(17, 33);
            this.richTextBoxLicenseAgreement.Name = "richTextBoxLicenseAgreement";
            this.richTextBoxLicenseAgreement.ReadOnly = true;
            this.richTextBoxLicenseAgreement.Size = new System.Drawing.Size(464, 517);
            this.richTextBoxLicenseAgreement.TabIndex = 0;
            this.richTextBoxLicenseAgreement.TabStop = false;
            this.richTextBoxLicenseAgreement.Text = "";
            // 
            // ctmShadowLabelCaution
            // 
            this.ctmShadowLabelCaution.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelCaution.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelCaution.Location = new System.Drawing.Point(17, 11);
            this.ctmShadowLabelCaution.Name = "ctmShadowLabelCaution";
            this.ctmShadowLabelCaution.Shadow = true;
            this.ctmShadowLabelCaution.Size = new System.Drawing.Size(456, 14);
            this.ctmShadowLabelCaution.TabIndex = 2;
            this.ctmShadowLabelCaution.Text = "E_STR_LICENCEDLG_CAUTION";
            this.ctmShadowLabelCaution.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelCaution.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelCaution.TextFont = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // LicenseAgreementDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ClientSize = new System.Drawing.Size(498, 584);
            this.Controls.Add(this.ctmShadowLabelCaution);
            this.Controls.Add(this.richTextBoxLicenseAgreement);
            this.Controls.Add(this.ctmCmnButtonClipboard);
            this.Controls.Add(this.ctmCmnButtonOK);
            this.Name = "LicenseAgreementDialog";
            this.Text = "E_STR_LICENCEDLG_TITLE";
            this.Load += new System.EventHandler(this.LicenseAgreementDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
