/*
 * A dialog that asks for a name under which to save. On load it lists the names it was given in a
 * read-only grid. Clicking a row copies that name into the text box; the user can also type a
 * name. The OK button is enabled only when the text is non-empty and differs from formerSetting,
 * which the constructor reads from preferences. OK, by button or by the Enter key, copies the text
 * into addName and closes the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 調整モード パレット保存ダイアログクラスです。
    /// </summary>
    public class AdjustModeSaveDialog : CtmDialog
    {
        /// <summary>
        /// Stays empty until OK is accepted, so callers should read addName only after the dialog
        /// returns DialogResult.OK.
        /// </summary>
        private string m_addName = "";
        public string addName
        {
            get
            {
                return m_addName;
            }
        }

        /// <summary>	パレット名リスト	</summary>
        private List<string> nameList;

        /// <summary>
        /// Stays empty if either lookup in the constructor returns null; empty text is already
        /// rejected, so in that case only the length check limits the name.
        /// </summary>
        string formerSetting = "";

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public AdjustModeSaveDialog( List<String> nameListColorBW)
        {
            InitializeComponent();
            initialzeMinMaxControl();
            nameList = nameListColorBW;
            // Enter is routed to the same handler as the OK button, so the Enabled check at the
            // top of that handler is what stops Enter from saving while OK is disabled.
            this.EnterKeyDown += new CtmDialog.EnterKeyEventHandler(this.ctmCmnButtonOK_Click);

            String originalName = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_ORIGINAL");
            if (originalName != null)
            {
                StringTxtData clsSettingName = PreferenceManager.getStringTxtData(originalName);

                if (clsSettingName != null)
                {
                    formerSetting = clsSettingName.Text;
                }
            }
        }

        //////////////////////////////////////////////////
        // フォームイベントハンドラ
        /// <summary>	ロード時処理	</summary>
        private void AdjustModeSaveDialog_Load(object sender, EventArgs e)
        {
            // The text box starts empty at load, so OK starts disabled to match the rule in
            // textBoxSetName_TextChanged.
            ctmCmnButtonOK.Enabled = false;

            // パレット一覧生成
            grdSetting.Rows.Clear();
            for (int i = 0; i < nameList.Count; i++)
            {
                grdSetting.Rows.Add(new object[] {
                    nameList[i]
                });
            }
            // Rows.Add can leave a row selected; clearing it means no row looks chosen until the
            // user clicks.
            grdSetting.ClearSelection();
        }

        /// <summary>	OKボタンクリック時処理	</summary>
        private void ctmCmnButtonOK_Click(object sender, EventArgs e)
        {
            // ボタンが非アクティブ状態ならばここで処理終了
            if (ctmCmnButtonOK.Enabled == false)
            {
                // Needed for the Enter-key path, which calls this handler even when the button is
                // disabled.
                return;
            }

            m_addName = textBoxSetName.Text;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>	パレットテキスト変更時処理	</summary>
        private void textBoxSetName_TextChanged(object sender, EventArgs e)
        {
            // Example: if formerSetting is "A", typing "A" keeps OK disabled, and typing "AB"
            // enables it.
            if (textBoxSetName.Text.Length == 0 || formerSetting == textBoxSetName.Text)
            {
                ctmCmnButtonOK.Enabled = false;
                return;
            }
            ctmCmnButtonOK.Enabled = true;
        }

        /// <summary>	パレット一覧選択時処理	</summary>
        private void grdSetting_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex comes from a header cell; the name is cleared and OK is
            // disabled.
            if (e.RowIndex < 0)
            {
                //ヘッダーをクリック時
                textBoxSetName.Text = "";
                ctmCmnButtonOK.Enabled = false;
                return;
            }

            // Setting Text raises TextChanged, which decides whether OK is enabled, so clicking a
            // row holding formerSetting leaves OK disabled.
            textBoxSetName.Text = grdSetting[0, e.RowIndex].Value.ToString();
        }
        #region ウィンドウデザイン部

        private System.ComponentModel.IContainer components = null;
        private CtmShadowLabel ctmShadowLabel1;
        private CtmShadowLabel ctmShadowLabel2;
        private System.Windows.Forms.TextBox textBoxSetName;
        private CtmCmnButton ctmCmnButtonOK;
        private CtmCmnButton ctmCmnButtonCancel;
        private System.Windows.Forms.DataGridView grdSetting;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロール初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle nameCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustModeSaveDialog));
            this.grdSetting = new System.Windows.Forms.DataGridView();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctmCmnButtonCancel = new CtmCmnButton();
            this.ctmCmnButtonOK = new CtmCmnButton();
            this.textBoxSetName = new System.Windows.Forms.TextBox();
            this.ctmShadowLabel2 = new CtmShadowLabel();
            this.ctmShadowLabel1 = new CtmShadowLabel();
            ((System.ComponentModel.ISupportInitialize)(this.grdSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // grdSetting
            // 
            this.grdSetting.AllowUserToAddRows = false;
            this.grdSetting.AllowUserToDeleteRows = false;
            this.grdSetting.AllowUserToResizeColumns = false;
            this.grdSetting.AllowUserToResizeRows = false;
            this.grdSetting.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grdSetting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdSetting.ColumnHeadersVisible = false;
            this.grdSetting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name});
            this.grdSetting.GridColor = System.Drawing.Color.Gray;
            this.grdSetting.Location = new System.Drawing.Point(12, 36);
            this.grdSetting.MultiSelect = false;
            this.grdSetting.Name = "grdSetting";
            this.grdSetting.ReadOnly = true;
            this.grdSetting.RowHeadersVisible = false;
            this.grdSetting.RowTemplate.Height = 21;
            this.grdSetting.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdSetting.Size = new System.Drawing.Size(292, 154);
            this.grdSetting.TabIndex = 0;
            this.grdSetting.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdSetting_CellClick);
            // 
            // name
            // 
            this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            nameCellStyle.BackColor = System.Drawing.Color.Gray;
            nameCellStyle.ForeColor = System.Drawing.Color.White;
            nameCellStyle.SelectionBackColor = System.Drawing.Color.LightGray;
            nameCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.name.DefaultCellStyle = nameCellStyle;
            this.name.HeaderText = "name";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // ctmCmnButtonCancel
            // 
            this.ctmCmnButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.bSeton = false;
            this.ctmCmnButtonCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.clickImage")));
            this.ctmCmnButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctmCmnButtonCancel.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonCancel.Location = new System.Drawing.Point(166, 245);
            this.ctmCmnButtonCancel.Name = "ctmCmnButtonCancel";
            this.ctmCmnButtonCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.nonactive")));
            this.ctmCmnButtonCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onrolloverImage")));
            this.ctmCmnButtonCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onStayImage")));
            this.ctmCmnButtonCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.rolloverImage")));
            this.ctmCmnButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ctmCmnButtonCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.stayImage")));
            this.ctmCmnButtonCancel.Tab = false;
            this.ctmCmnButtonCancel.TabIndex = 3;
            this.ctmCmnButtonCancel.Text = "E_STR_ADJ_SETDLG_CANCEL";
            this.ctmCmnButtonCancel.ticked = false;
            this.ctmCmnButtonCancel.ToneDown = false;
            this.ctmCmnButtonCancel.Universal = true;
            this.ctmCmnButtonCancel.UseVisualStyleBackColor = false;
            // 
            // ctmCmnButtonOK
            // 
            this.ctmCmnButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.bSeton = false;
            this.ctmCmnButtonOK.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.clickImage")));
            this.ctmCmnButtonOK.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonOK.Location = new System.Drawing.Point(76, 245);
            this.ctmCmnButtonOK.Name = "ctmCmnButtonOK";
            this.ctmCmnButtonOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.nonactive")));
            this.ctmCmnButtonOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.onrolloverImage")));
            this.ctmCmnButtonOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.onStayImage")));
            this.ctmCmnButtonOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.rolloverImage")));
            this.ctmCmnButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ctmCmnButtonOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.stayImage")));
            this.ctmCmnButtonOK.Tab = false;
            this.ctmCmnButtonOK.TabIndex = 2;
            this.ctmCmnButtonOK.Text = "E_STR_ADJ_SETDLG_SAVE";
            this.ctmCmnButtonOK.ticked = false;
            this.ctmCmnButtonOK.ToneDown = false;
            this.ctmCmnButtonOK.Universal = true;
            this.ctmCmnButtonOK.UseVisualStyleBackColor = false;
            this.ctmCmnButtonOK.Click += new System.EventHandler(this.ctmCmnButtonOK_Click);
            // 
            // textBoxSetName
            // 
            this.textBoxSetName.Location = new System.Drawing.Point(12, 220);
            this.textBoxSetName.Name = "textBoxSetName";
            this.textBoxSetName.Size = new System.Drawing.Size(292, 19);
            this.textBoxSetName.TabIndex = 1;
            this.textBoxSetName.TextChanged += new System.EventHandler(this.textBoxSetName_TextChanged);
            // 
            // ctmShadowLabel2
            // 
            this.ctmShadowLabel2.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel2.fAlignment = 0F;
            this.ctmShadowLabel2.Location = new System.Drawing.Point(12, 196);
            this.ctmShadowLabel2.Name = "ctmShadowLabel2";
            this.ctmShadowLabel2.Shadow = true;
            this.ctmShadowLabel2.Size = new System.Drawing.Size(150, 18);
            this.ctmShadowLabel2.TabIndex = 5;
            this.ctmShadowLabel2.TabStop = false;
            this.ctmShadowLabel2.Text = "E_STR_ADJ_SETDLG_NAME";
            this.ctmShadowLabel2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel2.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ctmShadowLabel2.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabel1
            // 
            this.ctmShadowLabel1.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabel1.fAlignment = 0F;
            this.ctmShadowLabel1.Location = new System.Drawing.Point(12, 12);
            this.ctmShadowLabel1.Name = "ctmShadowLabel1";
            this.ctmShadowLabel1.Shadow = true;
            this.ctmShadowLabel1.Size = new System.Drawing.Size(150, 18);
            this.ctmShadowLabel1.TabIndex = 4;
            this.ctmShadowLabel1.TabStop = false;
            this.ctmShadowLabel1.Text = "E_STR_ADJ_SETDLG_SAVED";
            this.ctmShadowLabel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabel1.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ctmShadowLabel1.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // AdjustModeSaveDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(316, 280);
            this.Controls.Add(this.grdSetting);
            this.Controls.Add(this.ctmCmnButtonCancel);
            this.Controls.Add(this.ctmCmnButtonOK);
            this.Controls.Add(this.textBoxSetName);
            this.Controls.Add(this.ctmShadowLabel2);
            this.Controls.Add(this.ctmShadowLabel1);
            this.Name = "AdjustModeSaveDialog";
            this.Text = "E_STR_ADJ_SETDLG_SAVE_TITLE";
            this.Load += new System.EventHandler(this.AdjustModeSaveDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdSetting)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
