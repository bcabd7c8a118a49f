namespace LanveNor.Ui.Forms
{
    partial class SaveImageDialogReview
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveImageDialogReview));
            this.lblFileName = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblFileNameText = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblAdjustmentModeSetting = new LanveNor.Ui.Control.CtmShadowLabel();
            this.txbFileName = new System.Windows.Forms.TextBox();
            this.lblSpFileName = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmSppaSelectorH1 = new LanveNor.Ui.UiParts.CtmSppaSelectorH();
            this.SuspendLayout();
            // 
            // ctmDialogPanelBaseAdjustmentMode
            // 
            this.ctmDialogPanelBaseAdjustmentMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmDialogPanelBaseAdjustmentMode.BackgroundImage")));
            this.ctmDialogPanelBaseAdjustmentMode.Location = new System.Drawing.Point(0, 81);
            this.ctmDialogPanelBaseAdjustmentMode.Size = new System.Drawing.Size(438, 105);
            this.ctmDialogPanelBaseAdjustmentMode.Title = "E_STR_SAVEDLG_ADJ_TITLE";
            // 
            // ckbX3fSetting
            // 
            this.ckbX3fSetting.Location = new System.Drawing.Point(29, 145);
            this.ckbX3fSetting.Text = "E_STR_SAVEDLG_ADJ_X3FSAVE";
            // 
            // ctmDialogPanelBaseSource
            // 
            this.ctmDialogPanelBaseSource.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmDialogPanelBaseSource.BackgroundImage")));
            this.ctmDialogPanelBaseSource.Size = new System.Drawing.Size(438, 82);
            // 
            // ctmDialogPanelBaseOption
            // 
            this.ctmDialogPanelBaseOption.Location = new System.Drawing.Point(0, 186);
            // 
            // ctmDialogPanelBaseDestination
            // 
            this.ctmDialogPanelBaseDestination.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmDialogPanelBaseDestination.BackgroundImage")));
            this.ctmDialogPanelBaseDestination.Location = new System.Drawing.Point(0, 324);
            this.ctmDialogPanelBaseDestination.Size = new System.Drawing.Size(438, 109);
            // 
            // lblIfSourcesize
            // 
            this.lblIfSourcesize.Location = new System.Drawing.Point(18, 30);
            this.lblIfSourcesize.Size = new System.Drawing.Size(120, 22);
            this.lblIfSourcesize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblIfSourcesizeText
            // 
            this.lblIfSourcesizeText.Location = new System.Drawing.Point(154, 31);
            this.lblIfSourcesizeText.Size = new System.Drawing.Size(271, 32);
            // 
            // lblOutputImageSize
            // 
            this.lblOutputImageSize.Location = new System.Drawing.Point(3, 217);
            // 
            // lblColorSpace
            // 
            this.lblColorSpace.Location = new System.Drawing.Point(3, 241);
            // 
            // lblOutputFileType
            // 
            this.lblOutputFileType.Location = new System.Drawing.Point(3, 265);
            // 
            // lblJpegQuality
            // 
            this.lblJpegQuality.Location = new System.Drawing.Point(3, 292);
            // 
            // ctmMultiSliderJpegQuality
            // 
            this.ctmMultiSliderJpegQuality.Location = new System.Drawing.Point(159, 293);
            // 
            // btnChoose
            // 
            this.btnChoose.FlatAppearance.BorderSize = 0;
            this.btnChoose.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.Location = new System.Drawing.Point(39, 364);
            // 
            // txbChoose
            // 
            this.txbChoose.Location = new System.Drawing.Point(158, 364);
            this.txbChoose.ReadOnly = false;
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.Location = new System.Drawing.Point(93, 449);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Location = new System.Drawing.Point(224, 449);
            // 
            // lblJpegValue
            // 
            this.lblJpegValue.Location = new System.Drawing.Point(343, 293);
            // 
            // ctmComboBoxColorSpace
            // 
            this.ctmComboBoxColorSpace.Location = new System.Drawing.Point(158, 242);
            // 
            // ctmComboBoxOutputImageSize
            // 
            this.ctmComboBoxOutputImageSize.Location = new System.Drawing.Point(158, 218);
            // 
            // ctmComboBoxOutputFileType
            // 
            this.ctmComboBoxOutputFileType.Location = new System.Drawing.Point(158, 266);
            this.ctmComboBoxOutputFileType.SelectedIndexChanged += new System.EventHandler(this.cmbOutputFileType_SelectedIndexChanged);
            // 
            // lblFileName
            // 
            this.lblFileName.BackColor = System.Drawing.Color.Transparent;
            this.lblFileName.fAlignment = 0F;
            this.lblFileName.Location = new System.Drawing.Point(18, 60);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Shadow = true;
            this.lblFileName.Size = new System.Drawing.Size(120, 19);
            this.lblFileName.TabIndex = 26;
            this.lblFileName.TabStop = false;
            this.lblFileName.Text = "E_STR_SAVEDLG_FI_FILENAME";
            this.lblFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblFileName.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblFileName.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblFileNameText
            // 
            this.lblFileNameText.BackColor = System.Drawing.Color.Transparent;
            this.lblFileNameText.fAlignment = 0F;
            this.lblFileNameText.Location = new System.Drawing.Point(154, 60);
            this.lblFileNameText.Name = "lblFileNameText";
            this.lblFileNameText.Shadow = true;
            this.lblFileNameText.Size = new System.Drawing.Size(220, 15);
            this.lblFileNameText.TabIndex = 27;
            this.lblFileNameText.TabStop = false;
            this.lblFileNameText.Text = "E_STR_SAVEDLG_ADJ_SETTING_VAL";
            this.lblFileNameText.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblFileNameText.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblFileNameText.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblAdjustmentModeSetting
            // 
            this.lblAdjustmentModeSetting.BackColor = System.Drawing.Color.Transparent;
            this.lblAdjustmentModeSetting.fAlignment = 0F;
            this.lblAdjustmentModeSetting.Location = new System.Drawing.Point(43, 120);
            this.lblAdjustmentModeSetting.Name = "lblAdjustmentModeSetting";
            this.lblAdjustmentModeSetting.Shadow = true;
            this.lblAdjustmentModeSetting.Size = new System.Drawing.Size(325, 15);
            this.lblAdjustmentModeSetting.TabIndex = 28;
            this.lblAdjustmentModeSetting.TabStop = false;
            this.lblAdjustmentModeSetting.Text = "E_STR_SAVEDLG_ADJ_SETTING";
            this.lblAdjustmentModeSetting.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblAdjustmentModeSetting.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblAdjustmentModeSetting.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // txbFileName
            // 
            this.txbFileName.Location = new System.Drawing.Point(158, 389);
            this.txbFileName.Name = "txbFileName";
            this.txbFileName.Size = new System.Drawing.Size(270, 19);
            this.txbFileName.TabIndex = 29;
            this.txbFileName.TabStop = false;
            // 
            // lblSpFileName
            // 
            this.lblSpFileName.BackColor = System.Drawing.Color.Transparent;
            this.lblSpFileName.fAlignment = 0F;
            this.lblSpFileName.Location = new System.Drawing.Point(18, 389);
            this.lblSpFileName.Name = "lblSpFileName";
            this.lblSpFileName.Shadow = true;
            this.lblSpFileName.Size = new System.Drawing.Size(120, 22);
            this.lblSpFileName.TabIndex = 30;
            this.lblSpFileName.Text = "E_STR_SAVEDLG_SP_FILENAME";
            this.lblSpFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblSpFileName.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblSpFileName.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmSppaSelectorH1
            // 
            this.ctmSppaSelectorH1.AutoSize = true;
            this.ctmSppaSelectorH1.bLastSetting = false;
            this.ctmSppaSelectorH1.eSelectedGroup = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            this.ctmSppaSelectorH1.Location = new System.Drawing.Point(50, 164);
            this.ctmSppaSelectorH1.Name = "ctmSppaSelectorH1";
            this.ctmSppaSelectorH1.Size = new System.Drawing.Size(194, 16);
            this.ctmSppaSelectorH1.TabIndex = 31;
            // 
            // SaveImageDialogReview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(437, 490);
            this.Controls.Add(this.ctmSppaSelectorH1);
            this.Controls.Add(this.lblSpFileName);
            this.Controls.Add(this.txbFileName);
            this.Controls.Add(this.lblAdjustmentModeSetting);
            this.Controls.Add(this.lblFileNameText);
            this.Controls.Add(this.lblFileName);
            this.Name = "SaveImageDialogReview";
            this.Text = "E_STR_SAVEDLG_TITLE";
            this.Load += new System.EventHandler(this.SaveImageDialogReview_Load);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseSource, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseAdjustmentMode, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseOption, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseDestination, 0);
            this.Controls.SetChildIndex(this.lblJpegValue, 0);
            this.Controls.SetChildIndex(this.lblIfSourcesize, 0);
            this.Controls.SetChildIndex(this.lblIfSourcesizeText, 0);
            this.Controls.SetChildIndex(this.ckbX3fSetting, 0);
            this.Controls.SetChildIndex(this.lblOutputImageSize, 0);
            this.Controls.SetChildIndex(this.lblColorSpace, 0);
            this.Controls.SetChildIndex(this.lblOutputFileType, 0);
            this.Controls.SetChildIndex(this.lblJpegQuality, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxOutputImageSize, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxColorSpace, 0);
            this.Controls.SetChildIndex(this.ctmMultiSliderJpegQuality, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxOutputFileType, 0);
            this.Controls.SetChildIndex(this.btnChoose, 0);
            this.Controls.SetChildIndex(this.txbChoose, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblFileName, 0);
            this.Controls.SetChildIndex(this.lblFileNameText, 0);
            this.Controls.SetChildIndex(this.lblAdjustmentModeSetting, 0);
            this.Controls.SetChildIndex(this.txbFileName, 0);
            this.Controls.SetChildIndex(this.lblSpFileName, 0);
            this.Controls.SetChildIndex(this.ctmSppaSelectorH1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LanveNor.Ui.Control.CtmShadowLabel lblFileName;
        private LanveNor.Ui.Control.CtmShadowLabel lblFileNameText;
        private LanveNor.Ui.Control.CtmShadowLabel lblAdjustmentModeSetting;
        private System.Windows.Forms.TextBox txbFileName;
        private LanveNor.Ui.Control.CtmShadowLabel lblSpFileName;
        private LanveNor.Ui.UiParts.CtmSppaSelectorH ctmSppaSelectorH1;
    }
}
