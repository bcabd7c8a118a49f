/*
 * A dialog that edits the text, font, colour and print position of a printed header or footer. The
 * caller sets the four properties before showing it, because Load reads the text and position only
 * once. The Font button writes the font and colour straight into the fields when its own dialog
 * ends with OK. The OK button and the Enter key both copy the text box and the combo index back
 * and close with OK. Cancel closes with the text and position unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// [E_STR_PRINTDLG_PS_HEADPRINT]ダイアログボックス（ヘッダー／フッター印字の文字列・フォント・位置）
    /// </summary>
    public class PrintHeaderFooterDialog : CtmDialog
    {
        /// <summary>ヘッダー／フッター文字列</summary>
        private string m_headerFooterText = "";
        /// <summary>フォント情報</summary>
        private Font m_fontHeaderFooter;
        /// <summary>フォント色情報</summary>
        private Color m_fontColor;
        /// <summary>印字位置（HeaderFooterPosition の値：0 上左 ～ 5 下右）</summary>
        private int m_printPosition;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrintHeaderFooterDialog()
        {
            InitializeComponent();
            initialzeMinMaxControl();

            // Enter runs the same handler as the OK button, so pressing it commits the text and
            // position and closes the dialog with OK.
            this.EnterKeyDown += new EnterKeyEventHandler(ctmCmnButtonOK_Click);
        }

        /// <summary>ヘッダー／フッター文字列</summary>
        public string HeaderFooterText
        {
            get { return m_headerFooterText; }
            set { m_headerFooterText = value; }
        }

        /// <summary>フォント情報</summary>
        public Font FontHeaderFooter
        {
            get { return m_fontHeaderFooter; }
            set { m_fontHeaderFooter = value; }
        }

        /// <summary>フォント色情報</summary>
        public Color FontColor
        {
            get { return m_fontColor; }
            set { m_fontColor = value; }
        }

        /// <summary>印字位置</summary>
        public int PrintPosition
        {
            get { return m_printPosition; }
            set { m_printPosition = value; }
        }

        /// <summary>
        /// 画面情報読込処理
        /// </summary>
        private void PrintHeaderFooterDialog_Load(object sender, EventArgs e)
        {
            // The six entries follow HeaderFooterPosition: upper left, centre, right, then lower
            // left, centre, right, so the list index is the position value.
            string[] strPosition =
                {"E_STR_PODLG_HF_CMB_TL", "E_STR_PODLG_HF_CMB_TC", "E_STR_PODLG_HF_CMB_TR",
                 "E_STR_PODLG_HF_CMB_BL", "E_STR_PODLG_HF_CMB_BC", "E_STR_PODLG_HF_CMB_BR",};
            foreach (string text in strPosition)
            {
                LanveNor.Manager.PreferenceManager.StringTxtData strData = Utility.GetStringTxt4Control(text);
                // A missing or empty string still adds an empty entry, so the six combo indexes
                // stay equal to the position values.
                ctmComboBoxPrintPosition.Items.Add((strData != null && !string.IsNullOrEmpty(strData.Text)) ? strData.Text : "");
            }
            textBoxHeaderFooter.Text = m_headerFooterText;
            // This expects PrintPosition to be 0 to 5. For example, 4 selects the fifth entry,
            // lower centre.
            ctmComboBoxPrintPosition.SelectedIndex = m_printPosition;
        }

        /// <summary>
        /// [E_STR_PODLG_FONT]ボタン：フォントと色を選ぶ
        /// </summary>
        private void ctmCmnButtonFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dlg = new FontDialog())
            {
                // The font dialog opens with the current font and colour already chosen.
                dlg.Font = m_fontHeaderFooter;
                dlg.Color = m_fontColor;
                // Without ShowColor the colour picker is hidden, and dlg.Color would just return
                // the colour passed in.
                dlg.ShowColor = true;

                // If the font dialog is cancelled, the previous font and colour stay as they were.
                if (DialogResult.OK != dlg.ShowDialog()) return;
                // Font and colour are stored here rather than at OK, so they remain changed even
                // if this dialog is closed afterwards with Cancel.
                m_fontHeaderFooter = dlg.Font;
                m_fontColor = dlg.Color;
            }
        }

        /// <summary>
        /// [E_STR_PREFERENCE_OK]ボタン：文字列と位置を確定する
        /// </summary>
        private void ctmCmnButtonOK_Click(object sender, EventArgs e)
        {
            m_headerFooterText = textBoxHeaderFooter.Text;
            // The index is stored as the position value, and it is -1 if no entry is selected.
            m_printPosition = ctmComboBoxPrintPosition.SelectedIndex;

            // Setting DialogResult lets the ShowDialog caller see OK and then read the updated
            // properties.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// [E_STR_PREFERENCE_CANCEL]ボタン
        /// </summary>
        private void ctmCmnButtonCancel_Click(object sender, EventArgs e)
        {
            // Text and position keep the values the caller set, since only OK copies them from the
            // controls.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Windows フォーム デザイナ

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxHeaderFooter = new System.Windows.Forms.TextBox();
            this.ctmComboBoxPrintPosition = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmCmnButtonFont = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmShadowLabelPrintPosition = new LanveNor.Ui.Control.CtmShadowLabel();
            this.SuspendLayout();
            // 
            // textBoxHeaderFooter
            // 
            this.textBoxHeaderFooter.Location = new System.Drawing.Point(30, 30);
            this.textBoxHeaderFooter.Name = "textBoxHeaderFooter";
            this.textBoxHeaderFooter.Size = new System.Drawing.Size(324, 19);
            this.textBoxHeaderFooter.TabIndex = 0;
            // 
            // ctmShadowLabelPrintPosition
            // 
            this.ctmShadowLabelPrintPosition.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPrintPosition.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmShadowLabelPrintPosition.Location = new System.Drawing.Point(6, 75);
            this.ctmShadowLabelPrintPosition.Name = "ctmShadowLabelPrintPosition";
            this.ctmShadowLabelPrintPosition.Shadow = true;
            this.ctmShadowLabelPrintPosition.Size = new System.Drawing.Size(125, 15);
            this.ctmShadowLabelPrintPosition.Text = "E_STR_PODLG_PRINTPLACE";
            this.ctmShadowLabelPrintPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelPrintPosition.TextColor = System.Drawing.Color.White;
            this.ctmShadowLabelPrintPosition.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmComboBoxPrintPosition
            // 
            this.ctmComboBoxPrintPosition.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxPrintPosition.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxPrintPosition.Location = new System.Drawing.Point(132, 75);
            this.ctmComboBoxPrintPosition.Name = "ctmComboBoxPrintPosition";
            this.ctmComboBoxPrintPosition.Size = new System.Drawing.Size(188, 21);
            this.ctmComboBoxPrintPosition.TabIndex = 1;
            // 
            // ctmCmnButtonFont / OK / Cancel
            // 
            setupButton(this.ctmCmnButtonFont, "ctmCmnButtonFont", "E_STR_PODLG_FONT", new System.Drawing.Point(246, 110));
            this.ctmCmnButtonFont.Click += new System.EventHandler(this.ctmCmnButtonFont_Click);
            setupButton(this.ctmCmnButtonOK, "ctmCmnButtonOK", "E_STR_PREFERENCE_OK", new System.Drawing.Point(80, 160));
            this.ctmCmnButtonOK.Click += new System.EventHandler(this.ctmCmnButtonOK_Click);
            setupButton(this.ctmCmnButtonCancel, "ctmCmnButtonCancel", "E_STR_PREFERENCE_CANCEL", new System.Drawing.Point(196, 160));
            this.ctmCmnButtonCancel.Click += new System.EventHandler(this.ctmCmnButtonCancel_Click);
            // 
            // PrintHeaderFooterDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.ClientSize = new System.Drawing.Size(384, 193);
            this.Controls.Add(this.textBoxHeaderFooter);
            this.Controls.Add(this.ctmComboBoxPrintPosition);
            this.Controls.Add(this.ctmCmnButtonFont);
            this.Controls.Add(this.ctmCmnButtonOK);
            this.Controls.Add(this.ctmCmnButtonCancel);
            this.Controls.Add(this.ctmShadowLabelPrintPosition);
            this.Name = "PrintHeaderFooterDialog";
            this.Text = "E_STR_PRINTDLG_PS_HEADPRINT";
            this.Load += new System.EventHandler(this.PrintHeaderFooterDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>共通ボタン（Universal ボタン画像）の設定</summary>
        private static void setupButton(CtmCmnButton button, string name, string text, Point location)
        {
            button.BackColor = System.Drawing.Color.Transparent;
            button.clickImage = global::LanveNor.Properties.Resources.Universal_Btn_click;
            button.stayImage = global::LanveNor.Properties.Resources.Universal_Btn_stay;
            button.rolloverImage = global::LanveNor.Properties.Resources.Universal_Btn_rollover;
            button.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            // With a zero border and the flat style, the button shows only the Universal images
            // set above. All three buttons share this look and differ only in name, text and
            // location.
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button.Font = new System.Drawing.Font("Verdana", 6.75F);
            button.ForeColor = System.Drawing.Color.White;
            button.Location = location;
            button.Name = name;
            button.Size = new System.Drawing.Size(108, 22);
            button.Text = text;
            button.Universal = true;
            button.UseVisualStyleBackColor = false;
        }

        private System.Windows.Forms.TextBox textBoxHeaderFooter;
        private LanveNor.Ui.Control.CtmComboBox ctmComboBoxPrintPosition;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonFont;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonOK;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonCancel;
        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelPrintPosition;

        #endregion
    }
}
