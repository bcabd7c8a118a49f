namespace LanveNor.Ui.Forms
{
    partial class HistogramPanel
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。false の場合は、アンマネージ リソースを破棄します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistogramPanel));
            global::LanveNor.Ui.Guide.HistgramImage histgramImageEx1 = new global::LanveNor.Ui.Guide.HistgramImage();
            this.ctmHistgram = new LanveNor.Ui.Forms.CtmHistgram();
            this.ctmTextStepperBlue = new LanveNor.Ui.Control.CtmTextStepper();
            this.ctmTextStepperRed = new LanveNor.Ui.Control.CtmTextStepper();
            this.ctmCheckBoxWarning = new LanveNor.Ui.Control.CtmCheckBox();
            this.ctmComboBoxViewColor = new LanveNor.Ui.Control.CtmComboBox();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.BtnPaletteOpen.TabIndex = 0;
            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 5;
            this.LblPaletteTilete.TabStop = false;
            // 
            // ctmHistgram
            // 
            this.ctmHistgram.BackColor = System.Drawing.Color.Silver;
            histgramImageEx1.pciColorCounts = new LanveNor.Common.FColorInt[256];
            histgramImageEx1.piLumaCounts = new int[256];
            this.ctmHistgram.HistCreater = histgramImageEx1;
            this.ctmHistgram.Location = new System.Drawing.Point(27, 31);
            this.ctmHistgram.Name = "ctmHistgram";
            this.ctmHistgram.Size = new System.Drawing.Size(184, 66);
            this.ctmHistgram.TabIndex = 6;
            this.ctmHistgram.TabStop = false;
            // 
            // ctmTextStepperBlue
            // 
            this.ctmTextStepperBlue.bClickLoop = true;
            this.ctmTextStepperBlue.bMwStepMode = false;
            this.ctmTextStepperBlue.bStepPointMode = false;
            this.ctmTextStepperBlue.ButtonSize = LanveNor.Common.EmButtonSize.X150;
            this.ctmTextStepperBlue.ctmEnabled = true;
            this.ctmTextStepperBlue.ctmViewStatus = true;
            this.ctmTextStepperBlue.fMagnification = 0F;
            this.ctmTextStepperBlue.ForeColorBase = System.Drawing.Color.White;
            this.ctmTextStepperBlue.ForeColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(71)))), ((int)(((byte)(71)))));
            this.ctmTextStepperBlue.ForeColorEnabled = System.Drawing.Color.White;
            this.ctmTextStepperBlue.IntValue = 50;
            this.ctmTextStepperBlue.Location = new System.Drawing.Point(27, 103);
            this.ctmTextStepperBlue.MaxValue = 100;
            this.ctmTextStepperBlue.MinValue = 1;
            this.ctmTextStepperBlue.Name = "ctmTextStepperBlue";
            this.ctmTextStepperBlue.Size = new System.Drawing.Size(64, 18);
            this.ctmTextStepperBlue.TabIndex = 1;
            this.ctmTextStepperBlue.TextName = new System.Drawing.Font("MS UI Gothic", 9.0F);
            this.ctmTextStepperBlue.TextSize = 9F;
            this.ctmTextStepperBlue.TickMarksCount = 1;
            this.ctmTextStepperBlue.lblWidth = 100;
            this.ctmTextStepperBlue.ClickBtnEvt += new LanveNor.Ui.Control.CtmTextStepper.ClickBtnHandler(this.ctmTextStepperBlue_ClickBtnEvt);
            // 
            // ctmTextStepperRed
            // 
            this.ctmTextStepperRed.bClickLoop = true;
            this.ctmTextStepperRed.bMwStepMode = false;
            this.ctmTextStepperRed.bStepPointMode = false;
            this.ctmTextStepperRed.ButtonSize = LanveNor.Common.EmButtonSize.X150;
            this.ctmTextStepperRed.ctmEnabled = true;
            this.ctmTextStepperRed.ctmViewStatus = true;
            this.ctmTextStepperRed.fMagnification = 0F;
            this.ctmTextStepperRed.ForeColorBase = System.Drawing.Color.White;
            this.ctmTextStepperRed.ForeColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(71)))), ((int)(((byte)(71)))), ((int)(((byte)(71)))));
            this.ctmTextStepperRed.ForeColorEnabled = System.Drawing.Color.White;
            this.ctmTextStepperRed.IntValue = 50;
            this.ctmTextStepperRed.Location = new System.Drawing.Point(142, 103);
            this.ctmTextStepperRed.MaxValue = 100;
            this.ctmTextStepperRed.MinValue = 1;
            this.ctmTextStepperRed.Name = "ctmTextStepperRed";
            this.ctmTextStepperRed.Size = new System.Drawing.Size(69, 18);
            this.ctmTextStepperRed.TabIndex = 2;
            this.ctmTextStepperRed.TextName = new System.Drawing.Font("MS UI Gothic", 9.0F);
            this.ctmTextStepperRed.TextSize = 9F;
            this.ctmTextStepperRed.TickMarksCount = 1;
            this.ctmTextStepperRed.lblWidth = 100;
            this.ctmTextStepperRed.ClickBtnEvt += new LanveNor.Ui.Control.CtmTextStepper.ClickBtnHandler(this.ctmTextStepperRed_ClickBtnEvt);
            // 
            // ctmCheckBoxWarning
            // 
            this.ctmCheckBoxWarning.BackColor = System.Drawing.Color.Transparent;
            this.ctmCheckBoxWarning.Checked = false;
            this.ctmCheckBoxWarning.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ctmCheckBoxWarning.Image = ((System.Drawing.Image)(resources.GetObject("ctmCheckBoxWarning.Image")));
            this.ctmCheckBoxWarning.Location = new System.Drawing.Point(27, 127);
            this.ctmCheckBoxWarning.Name = "ctmCheckBoxWarning";
            this.ctmCheckBoxWarning.Size = new System.Drawing.Size(150, 18);
            this.ctmCheckBoxWarning.TabIndex = 3;
            this.ctmCheckBoxWarning.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(this.ctmCheckBoxWarning_CheckedChanged);
            // 
            // ctmComboBoxViewColor
            // 
            this.ctmComboBoxViewColor.AllLineDisp = true;
            this.ctmComboBoxViewColor.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxViewColor.CbPaletteParam = null;
            this.ctmComboBoxViewColor.CbPaletteParamBatch = null;
            this.ctmComboBoxViewColor.DropDownLines = 1;
            this.ctmComboBoxViewColor.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxViewColor.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxViewColor.IconSizeFix = true;
            this.ctmComboBoxViewColor.Location = new System.Drawing.Point(9, 146);
            this.ctmComboBoxViewColor.Name = "ctmComboBoxViewColor";
            this.ctmComboBoxViewColor.SelectedIndex = -1;
            this.ctmComboBoxViewColor.SelectedItem = null;
            this.ctmComboBoxViewColor.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxViewColor.Size = new System.Drawing.Size(218, 21);
            this.ctmComboBoxViewColor.TabIndex = 4;
            // 
            // HistogramPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ctmComboBoxViewColor);
            this.Controls.Add(this.ctmCheckBoxWarning);
            this.Controls.Add(this.ctmTextStepperRed);
            this.Controls.Add(this.ctmTextStepperBlue);
            this.Controls.Add(this.ctmHistgram);
            this.Name = "HistogramPanel";
            this.Size = new System.Drawing.Size(236, 188);
            this.Controls.SetChildIndex(this.ctmHistgram, 0);
            this.Controls.SetChildIndex(this.ctmTextStepperBlue, 0);
            this.Controls.SetChildIndex(this.ctmTextStepperRed, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.ctmCheckBoxWarning, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxViewColor, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LanveNor.Ui.Forms.CtmHistgram ctmHistgram;
        private LanveNor.Ui.Control.CtmTextStepper ctmTextStepperBlue;
        private LanveNor.Ui.Control.CtmTextStepper ctmTextStepperRed;
        private LanveNor.Ui.Control.CtmCheckBox ctmCheckBoxWarning;
        private LanveNor.Ui.Control.CtmComboBox ctmComboBoxViewColor;
    }
}
