using LanveNor.Common;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;

namespace LanveNor.Ui.Forms
{
    partial class ColorShadingPanel
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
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

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorShadingPanel));
            ctmAdjustSliderShadingRed = new CtmAdjustSlider();
            ctmAdjustSliderShadingBlue = new CtmAdjustSlider();
            ckbColorShading = new CtmCheckBox();
            SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            BtnPaletteOpen.FlatAppearance.CheckedBackColor = Color.Transparent;
            BtnPaletteOpen.FlatAppearance.MouseDownBackColor = Color.Transparent;
            BtnPaletteOpen.FlatAppearance.MouseOverBackColor = Color.Transparent;
            BtnPaletteOpen.Image = (Image)resources.GetObject("BtnPaletteOpen.Image");
            BtnPaletteOpen.TabIndex = 0;
            // 
            // LblPaletteTilete
            // 
            LblPaletteTilete.TabIndex = 1;
            LblPaletteTilete.TabStop = false;
            LblPaletteTilete.Text = "E_STR_ADJ_COLOR_SHADING_TITLE";
            // 
            // ctmAdjustSliderShadingRed
            // 
            ctmAdjustSliderShadingRed.AutoSize = true;
            ctmAdjustSliderShadingRed.BackColor = Color.Transparent;
            ctmAdjustSliderShadingRed.CbPaletteParam = null;
            ctmAdjustSliderShadingRed.CbPaletteParamBatch = null;
            ctmAdjustSliderShadingRed.Den = 0;
            ctmAdjustSliderShadingRed.Id = EAdjustmentParameters.E_FID_usWidth;
            ctmAdjustSliderShadingRed.Location = new Point(17, 45);
            ctmAdjustSliderShadingRed.Name = "ctmAdjustSliderShadingRed";
            ctmAdjustSliderShadingRed.Size = new Size(212, 37);
            ctmAdjustSliderShadingRed.TabIndex = 3;
            ctmAdjustSliderShadingRed.Text = "E_STR_ADJ_COLOR_SHADING_RED";
            // 
            // ctmAdjustSliderShadingBlue
            // 
            ctmAdjustSliderShadingBlue.AutoSize = true;
            ctmAdjustSliderShadingBlue.BackColor = Color.Transparent;
            ctmAdjustSliderShadingBlue.CbPaletteParam = null;
            ctmAdjustSliderShadingBlue.CbPaletteParamBatch = null;
            ctmAdjustSliderShadingBlue.Den = 0;
            ctmAdjustSliderShadingBlue.Id = EAdjustmentParameters.E_FID_usWidth;
            ctmAdjustSliderShadingBlue.Location = new Point(17, 81);
            ctmAdjustSliderShadingBlue.Name = "ctmAdjustSliderShadingBlue";
            ctmAdjustSliderShadingBlue.Size = new Size(212, 37);
            ctmAdjustSliderShadingBlue.TabIndex = 4;
            ctmAdjustSliderShadingBlue.Text = "E_STR_ADJ_COLOR_SHADING_BLUE";
            // 
            // ckbColorShading
            // 
            ckbColorShading.AutoSize = true;
            ckbColorShading.BackColor = Color.Transparent;
            ckbColorShading.Checked = false;
            ckbColorShading.ForeColor = Color.WhiteSmoke;
            ckbColorShading.Location = new Point(21, 29);
            ckbColorShading.Name = "ckbColorShading";
            ckbColorShading.Size = new Size(101, 16);
            ckbColorShading.TabIndex = 2;
            ckbColorShading.Text = "E_STR_ADJ_COLOR_SHADING_ON";
            // 
            // ColorShadingPanel
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            BackColor = Color.Transparent;
            Controls.Add(ckbColorShading);
            Controls.Add(ctmAdjustSliderShadingBlue);
            Controls.Add(ctmAdjustSliderShadingRed);
            eProcessMode = Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_Both;
            Name = "ColorShadingPanel";
            Size = new Size(236, 153);
            Controls.SetChildIndex(BtnPaletteOpen, 0);
            Controls.SetChildIndex(LblPaletteTilete, 0);
            Controls.SetChildIndex(ckbColorShading, 0);
            Controls.SetChildIndex(ctmAdjustSliderShadingRed, 0);
            Controls.SetChildIndex(ctmAdjustSliderShadingBlue, 0);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private CtmAdjustSlider ctmAdjustSliderShadingRed;
        private CtmAdjustSlider ctmAdjustSliderShadingBlue;
        private CtmCheckBox ckbColorShading;
    }
}
