namespace LanveNor.Ui.Forms
{
    partial class TotalAdjustPanel
    {
        /// <summary> 
        /// 必須のデザイナー変数です。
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanveNor.Ui.Forms.TotalAdjustPanel));
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.TabIndex = 0;
            this.BtnPaletteOpen.TabStop = true;
            // 
            // mltSliderExposure
            // 
            this.mltSliderExposure.Location = new System.Drawing.Point(15, 25);
            this.mltSliderExposure.Size = new System.Drawing.Size(216, 37);
            this.mltSliderExposure.TabIndex = 1;
            // 
            // mltSliderContrast
            // 
            this.mltSliderContrast.Location = new System.Drawing.Point(15, 61);
            this.mltSliderContrast.Size = new System.Drawing.Size(216, 37);
            this.mltSliderContrast.TabIndex = 2;
            // 
            // mltSliderShadow
            // 
            this.mltSliderShadow.Location = new System.Drawing.Point(15, 96);
            this.mltSliderShadow.Size = new System.Drawing.Size(216, 37);
            this.mltSliderShadow.TabIndex = 3;
            // 
            // mltSliderHighlight
            // 
            this.mltSliderHighlight.Location = new System.Drawing.Point(15, 131);
            this.mltSliderHighlight.Size = new System.Drawing.Size(216, 37);
            this.mltSliderHighlight.TabIndex = 4;
            // 
            // mltSliderSaturation
            // 
            this.mltSliderSaturation.Location = new System.Drawing.Point(15, 166);
            this.mltSliderSaturation.Size = new System.Drawing.Size(216, 37);
            this.mltSliderSaturation.TabIndex = 5;
            // 
            // mltSliderSharpness
            // 
            this.mltSliderSharpness.Location = new System.Drawing.Point(15, 201);
            this.mltSliderSharpness.Size = new System.Drawing.Size(216, 37);
            this.mltSliderSharpness.TabIndex = 6;
            // 
            // mltSliderX3FillLight
            // 
            this.mltSliderX3FillLight.Location = new System.Drawing.Point(15, 236);
            this.mltSliderX3FillLight.Size = new System.Drawing.Size(216, 37);
            this.mltSliderX3FillLight.TabIndex = 7;
            // 
            // btnSpuit
            //             
            this.btnSpuit.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR;
            this.btnSpuit.TabStop = false;
            // 
            // btnTotalAdjustReset
            // 
            this.btnTotalAdjustReset.FlatAppearance.BorderSize = 0;
            this.btnTotalAdjustReset.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTotalAdjustReset.Location = new System.Drawing.Point(122, 277);
            this.btnTotalAdjustReset.TabIndex = 8;
            // 
            // chkHlp
            // 
            this.chkHlp.TabIndex = 9;
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // TotalAdjustPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Name = "TotalAdjustPanel";
            this.Size = new System.Drawing.Size(236, 323);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
