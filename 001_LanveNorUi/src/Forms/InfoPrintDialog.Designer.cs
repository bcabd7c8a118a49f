namespace LanveNor.Ui.Forms
{
    partial class InfoPrintDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoPrintDialog));
            this.ctmComboBoxPrintPosition = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmCmnButtonCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCmnButtonFont = new LanveNor.Ui.Control.CtmCmnButton();
            this.ctmCheckBoxPhotoInfo = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmCheckBoxBasicInfo = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmShadowLabelPrintPosition = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelPrintInfo = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmShadowLabelBasicInfo = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmDialogPanelBase = new LanveNor.Ui.UiParts.CtmDialogPanelBase();
            this.SuspendLayout();
            // 
            // ctmComboBoxPrintPosition
            // 
            this.ctmComboBoxPrintPosition.AllLineDisp = true;
            this.ctmComboBoxPrintPosition.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxPrintPosition.CbPaletteParam = null;
            this.ctmComboBoxPrintPosition.CbPaletteParamBatch = null;
            this.ctmComboBoxPrintPosition.DropDownLines = 1;
            this.ctmComboBoxPrintPosition.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxPrintPosition.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxPrintPosition.IconSizeFix = true;
            this.ctmComboBoxPrintPosition.Location = new System.Drawing.Point(132, 155);
            this.ctmComboBoxPrintPosition.Name = "ctmComboBoxPrintPosition";
            this.ctmComboBoxPrintPosition.SelectedIndex = -1;
            this.ctmComboBoxPrintPosition.SelectedItem = null;
            this.ctmComboBoxPrintPosition.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxPrintPosition.Size = new System.Drawing.Size(188, 21);
            this.ctmComboBoxPrintPosition.TabIndex = 10;
            // 
            // ctmCmnButtonCancel
            // 
            this.ctmCmnButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.bSeton = false;
            this.ctmCmnButtonCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.clickImage")));
            this.ctmCmnButtonCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonCancel.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonCancel.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCmnButtonCancel.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonCancel.Location = new System.Drawing.Point(212, 210);
            this.ctmCmnButtonCancel.Name = "ctmCmnButtonCancel";
            this.ctmCmnButtonCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.nonactive")));
            this.ctmCmnButtonCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onrolloverImage")));
            this.ctmCmnButtonCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.onStayImage")));
            this.ctmCmnButtonCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.rolloverImage")));
            this.ctmCmnButtonCancel.Size = new System.Drawing.Size(108, 22);
            this.ctmCmnButtonCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonCancel.stayImage")));
            this.ctmCmnButtonCancel.Tab = false;
            this.ctmCmnButtonCancel.TabIndex = 9;
            this.ctmCmnButtonCancel.Text = "E_STR_PREFERENCE_CANCEL";
            this.ctmCmnButtonCancel.ticked = false;
            this.ctmCmnButtonCancel.ToneDown = false;
            this.ctmCmnButtonCancel.Universal = true;
            this.ctmCmnButtonCancel.UseVisualStyleBackColor = false;
            this.ctmCmnButtonCancel.Click += new System.EventHandler(this.ctmCmnButtonCancel_Click);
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
            this.ctmCmnButtonOK.Location = new System.Drawing.Point(80, 210);
            this.ctmCmnButtonOK.Name = "ctmCmnButtonOK";
            this.ctmCmnButtonOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.nonactive")));
            this.ctmCmnButtonOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.onrolloverImage")));
            this.ctmCmnButtonOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.onStayImage")));
            this.ctmCmnButtonOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.rolloverImage")));
            this.ctmCmnButtonOK.Size = new System.Drawing.Size(108, 22);
            this.ctmCmnButtonOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonOK.stayImage")));
            this.ctmCmnButtonOK.Tab = false;
            this.ctmCmnButtonOK.TabIndex = 8;
            this.ctmCmnButtonOK.Text = "E_STR_PREFERENCE_OK";
            this.ctmCmnButtonOK.ticked = false;
            this.ctmCmnButtonOK.ToneDown = false;
            this.ctmCmnButtonOK.Universal = true;
            this.ctmCmnButtonOK.UseVisualStyleBackColor = false;
            this.ctmCmnButtonOK.Click += new System.EventHandler(this.ctmCmnButtonOK_Click);
            // 
            // ctmCmnButtonFont
            // 
            this.ctmCmnButtonFont.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonFont.bSeton = false;
            this.ctmCmnButtonFont.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonFont.clickImage")));
            this.ctmCmnButtonFont.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonFont.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonFont.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonFont.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonFont.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonFont.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCmnButtonFont.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonFont.Location = new System.Drawing.Point(220, 123);
            this.ctmCmnButtonFont.Name = "ctmCmnButtonFont";
            this.ctmCmnButtonFont.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonFont.nonactive")));
            this.ctmCmnButtonFont.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonFont.onrolloverImage")));
            this.ctmCmnButtonFont.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonFont.onStayImage")));
            this.ctmCmnButtonFont.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonFont.rolloverImage")));
            this.ctmCmnButtonFont.Size = new System.Drawing.Size(100, 22);
            this.ctmCmnButtonFont.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonFont.stayImage")));
            this.ctmCmnButtonFont.Tab = false;
            this.ctmCmnButtonFont.TabIndex = 4;
            this.ctmCmnButtonFont.Text = "E_STR_PODLG_FONT";
            this.ctmCmnButtonFont.ticked = false;
            this.ctmCmnButtonFont.ToneDown = false;
            this.ctmCmnButtonFont.Universal = true;
            this.ctmCmnButtonFont.UseVisualStyleBackColor = false;
            this.ctmCmnButtonFont.Click += new System.EventHandler(this.ctmCmnButtonFont_Click);
            // 
            // ctmCheckBoxPhotoInfo
            // 
            this.ctmCheckBoxPhotoInfo.AllowDrop = true;
            this.ctmCheckBoxPhotoInfo.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxPhotoInfo.Checked = false;
            this.ctmCheckBoxPhotoInfo.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCheckBoxPhotoInfo.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxPhotoInfo.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxPhotoInfo.Image")));
            this.ctmCheckBoxPhotoInfo.Location = new System.Drawing.Point(25, 72);
            this.ctmCheckBoxPhotoInfo.Name = "ctmCheckBoxPhotoInfo";
            this.ctmCheckBoxPhotoInfo.Size = new System.Drawing.Size(300, 15);
            this.ctmCheckBoxPhotoInfo.TabIndex = 2;
            // 
            // ctmCheckBoxBasicInfo
            // 
            this.ctmCheckBoxBasicInfo.AllowDrop = true;
            this.ctmCheckBoxBasicInfo.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxBasicInfo.Checked = false;
            this.ctmCheckBoxBasicInfo.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmCheckBoxBasicInfo.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxBasicInfo.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxBasicInfo.Image")));
            this.ctmCheckBoxBasicInfo.Location = new System.Drawing.Point(25, 22);
            this.ctmCheckBoxBasicInfo.Name = "ctmCheckBoxBasicInfo";
            this.ctmCheckBoxBasicInfo.Size = new System.Drawing.Size(300, 15);
            this.ctmCheckBoxBasicInfo.TabIndex = 0;
            // 
            // ctmShadowLabelPrintPosition
            // 
            this.ctmShadowLabelPrintPosition.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPrintPosition.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPrintPosition.Location = new System.Drawing.Point(6, 155);
            this.ctmShadowLabelPrintPosition.Name = "ctmShadowLabelPrintPosition";
            this.ctmShadowLabelPrintPosition.Shadow = true;
            this.ctmShadowLabelPrintPosition.Size = new System.Drawing.Size(125, 15);
            this.ctmShadowLabelPrintPosition.TabIndex = 5;
            this.ctmShadowLabelPrintPosition.Text = "E_STR_PODLG_PRINTPLACE";
            this.ctmShadowLabelPrintPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelPrintPosition.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPrintPosition.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelPrintInfo
            // 
            this.ctmShadowLabelPrintInfo.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelPrintInfo.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelPrintInfo.Location = new System.Drawing.Point(30, 89);
            this.ctmShadowLabelPrintInfo.Name = "ctmShadowLabelPrintInfo";
            this.ctmShadowLabelPrintInfo.Shadow = true;
            this.ctmShadowLabelPrintInfo.Size = new System.Drawing.Size(330, 36);
            this.ctmShadowLabelPrintInfo.TabIndex = 3;
            this.ctmShadowLabelPrintInfo.Text = "E_STR_PODLG_PHOTO_ST";
            this.ctmShadowLabelPrintInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelPrintInfo.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelPrintInfo.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelBasicInfo
            // 
            this.ctmShadowLabelBasicInfo.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelBasicInfo.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelBasicInfo.Location = new System.Drawing.Point(30, 39);
            this.ctmShadowLabelBasicInfo.Name = "ctmShadowLabelBasicInfo";
            this.ctmShadowLabelBasicInfo.Shadow = true;
            this.ctmShadowLabelBasicInfo.Size = new System.Drawing.Size(300, 30);
            this.ctmShadowLabelBasicInfo.TabIndex = 1;
            this.ctmShadowLabelBasicInfo.Text = "E_STR_PODLG_BASIC_ST";
            this.ctmShadowLabelBasicInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ctmShadowLabelBasicInfo.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelBasicInfo.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmDialogPanelBase
            // 
            this.ctmDialogPanelBase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ctmDialogPanelBase.bEndLine = true;
            this.ctmDialogPanelBase.bTab = false;
            this.ctmDialogPanelBase.Location = new System.Drawing.Point(0, 0);
            this.ctmDialogPanelBase.Name = "ctmDialogPanelBase";
            this.ctmDialogPanelBase.Size = new System.Drawing.Size(385, 193);
            this.ctmDialogPanelBase.TabIndex = 11;
            // 
            // InfoPrintDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ClientSize = new System.Drawing.Size(384, 243);
            this.Controls.Add(this.ctmComboBoxPrintPosition);
            this.Controls.Add(this.ctmCmnButtonCancel);
            this.Controls.Add(this.ctmCmnButtonOK);
            this.Controls.Add(this.ctmCmnButtonFont);
            this.Controls.Add(this.ctmCheckBoxPhotoInfo);
            this.Controls.Add(this.ctmCheckBoxBasicInfo);
            this.Controls.Add(this.ctmShadowLabelPrintPosition);
            this.Controls.Add(this.ctmShadowLabelPrintInfo);
            this.Controls.Add(this.ctmShadowLabelBasicInfo);
            this.Controls.Add(this.ctmDialogPanelBase);
            this.Name = "InfoPrintDialog";
            this.Text = "E_STR_PODLG_TITLE";
            this.Load += new System.EventHandler(this.InfoPrintDialog_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelBasicInfo;
        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelPrintInfo;
        private LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelPrintPosition;
        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxBasicInfo;
        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxPhotoInfo;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonFont;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonOK;
        private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonCancel;
        private LanveNor.Ui.Control.CtmComboBox ctmComboBoxPrintPosition;
        private LanveNor.Ui.UiParts.CtmDialogPanelBase ctmDialogPanelBase;
    }
}
