namespace LanveNor.Ui.Forms
{
    partial class ResidualNoisePanel
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResidualNoisePanel));
            this.ctmHorizon7RadioButton1 = new LanveNor.Ui.UiParts.CtmHorizon7RadioButton();
            this.lblLeft = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblRight = new LanveNor.Ui.Control.CtmShadowLabel();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));

            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 1;
            // 
            // ctmHorizon7RadioButton1
            // 
            this.ctmHorizon7RadioButton1.AutoSize = true;
            this.ctmHorizon7RadioButton1.BackColor = System.Drawing.Color.Transparent;
            this.ctmHorizon7RadioButton1.CbPaletteParam = null;
            this.ctmHorizon7RadioButton1.CbPaletteParamBatch = null;
            this.ctmHorizon7RadioButton1.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.ctmHorizon7RadioButton1.iSelectItemNo = 0xffff;
            this.ctmHorizon7RadioButton1.Location = new System.Drawing.Point(15, 20);
            this.ctmHorizon7RadioButton1.Name = "ctmHorizon7RadioButton1";
            this.ctmHorizon7RadioButton1.Size = new System.Drawing.Size(222, 36);
            this.ctmHorizon7RadioButton1.TabIndex = 2;
            this.ctmHorizon7RadioButton1.Text = " ";
            // 
            // lblLeft
            // 
            this.lblLeft.BackColor = System.Drawing.Color.Transparent;
            this.lblLeft.Location = new System.Drawing.Point(23, 52);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Shadow = true;
            this.lblLeft.Size = new System.Drawing.Size(101, 15);
            this.lblLeft.TabStop = false;
            this.lblLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblLeft.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblLeft.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblRight
            // 
            this.lblRight.BackColor = System.Drawing.Color.Transparent;
            this.lblRight.Location = new System.Drawing.Point(117, 52);
            this.lblRight.Name = "lblRight";
            this.lblRight.Shadow = true;
            this.lblRight.Size = new System.Drawing.Size(101, 15);
            this.lblRight.TabStop = false;
            this.lblRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblRight.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblRight.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // this
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ctmHorizon7RadioButton1);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.lblRight);
            this.Name = "ResidualNoisePanel";

            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Size = new System.Drawing.Size(239, 92);

            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.ctmHorizon7RadioButton1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.lblLeft.Text = "E_STR_ADJ_DETAIL_SMOOTH";
            this.lblRight.Text = "E_STR_ADJ_DETAIL_CRISPY";
        }
        #endregion
        private LanveNor.Ui.UiParts.CtmHorizon7RadioButton ctmHorizon7RadioButton1;
        private LanveNor.Ui.Control.CtmShadowLabel lblLeft;
        private LanveNor.Ui.Control.CtmShadowLabel lblRight;
    }
}
