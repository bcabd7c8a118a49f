using LanveNor.Common;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;

namespace LanveNor.Ui.Forms
{
    partial class DistortionPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistortionPanel));
            ckbLensProfile = new CtmCheckBox();
            ctmAdjSliderDistortionProfile = new CtmAdjustSlider();
            SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            BtnPaletteOpen.FlatAppearance.CheckedBackColor = Color.Transparent;
            BtnPaletteOpen.FlatAppearance.MouseDownBackColor = Color.Transparent;
            BtnPaletteOpen.FlatAppearance.MouseOverBackColor = Color.Transparent;
            BtnPaletteOpen.TabIndex = 0;
            // 
            // LblPaletteTilete
            // 
            LblPaletteTilete.TabIndex = 1;
            LblPaletteTilete.TabStop = false;
            LblPaletteTilete.Text = "E_STR_ADJ_DISTORTION_TITLE";
            // 
            // ckbLensProfile
            // 
            ckbLensProfile.AutoSize = true;
            ckbLensProfile.BackColor = Color.Transparent;
            ckbLensProfile.Checked = false;
            ckbLensProfile.ForeColor = Color.WhiteSmoke;
            ckbLensProfile.Location = new Point(21, 29);
            ckbLensProfile.Name = "ckbLensProfile";
            ckbLensProfile.Size = new Size(167, 19);
            ckbLensProfile.TabIndex = 2;
            ckbLensProfile.Text = "E_STR_ADJ_DISTORTION_PROFILE";
            // 
            // ctmAdjSliderColorDistortionProfile
            // 
            ctmAdjSliderDistortionProfile.AutoSize = true;
            ctmAdjSliderDistortionProfile.BackColor = Color.Transparent;
            ctmAdjSliderDistortionProfile.CbPaletteParam = null;
            ctmAdjSliderDistortionProfile.CbPaletteParamBatch = null;
            ctmAdjSliderDistortionProfile.Den = 0;
            ctmAdjSliderDistortionProfile.Id = EAdjustmentParameters.E_FID_usWidth;
            ctmAdjSliderDistortionProfile.Location = new Point(17, 39);
            ctmAdjSliderDistortionProfile.Name = "ctmAdjSliderColorDistortionProfile";
            ctmAdjSliderDistortionProfile.Size = new Size(212, 37);
            ctmAdjSliderDistortionProfile.TabIndex = 3;
            // 
            // ChromaticAberratePanel
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(ctmAdjSliderDistortionProfile);
            Controls.Add(ckbLensProfile);
            eProcessMode = Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_Both;
            Name = "ChromaticAberratePanel";
            Size = new Size(236, 167);
            Controls.SetChildIndex(BtnPaletteOpen, 0);
            Controls.SetChildIndex(LblPaletteTilete, 0);
            Controls.SetChildIndex(ctmAdjSliderDistortionProfile, 0);
            Controls.SetChildIndex(ckbLensProfile, 0);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private CtmCheckBox ckbLensProfile;
        private CtmAdjustSlider ctmAdjSliderDistortionProfile;
    }
}
