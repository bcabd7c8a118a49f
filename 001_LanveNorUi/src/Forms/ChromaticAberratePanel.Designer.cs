using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Ui.Utilities;
using LanveNor.Common;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
    public partial class ChromaticAberratePanel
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChromaticAberratePanel));
            this.ctmAdjSliderColorAberrationProfile = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ctmAdjSliderAberrationRed = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ctmAdjSliderAberrationBlue = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ctmAdjSliderAberrationBalance = new LanveNor.Ui.UiParts.CtmAdjustSlider();
            this.ckbManual = new LanveNor.Ui.Control.CtmCheckBox();
            this.ckbLensProfile = new LanveNor.Ui.Control.CtmCheckBox();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.BtnPaletteOpen.TabIndex = 0;
            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 1;
            this.LblPaletteTilete.TabStop = false;
            this.LblPaletteTilete.Text = "E_STR_ADJ_CA_TITLE";
            // 
            // ctmAdjSliderColorAberrationProfile
            // 
            this.ctmAdjSliderColorAberrationProfile.AutoSize = true;
            this.ctmAdjSliderColorAberrationProfile.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjSliderColorAberrationProfile.CbPaletteParam = null;
            this.ctmAdjSliderColorAberrationProfile.CbPaletteParamBatch = null;
            this.ctmAdjSliderColorAberrationProfile.Den = 0;
            this.ctmAdjSliderColorAberrationProfile.Id = default(LanveNor.Common.EAdjustmentParameters);
            this.ctmAdjSliderColorAberrationProfile.Location = new System.Drawing.Point(17, 34);
            this.ctmAdjSliderColorAberrationProfile.Name = "ctmAdjSliderColorAberrationProfile";
            this.ctmAdjSliderColorAberrationProfile.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderColorAberrationProfile.TabIndex = 3;
            // 
            // ctmAdjSliderAberrationBalance
            // 
            this.ctmAdjSliderAberrationBalance.AutoSize = true;
            this.ctmAdjSliderAberrationBalance.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjSliderAberrationBalance.CbPaletteParam = null;
            this.ctmAdjSliderAberrationBalance.CbPaletteParamBatch = null;
            this.ctmAdjSliderAberrationBalance.Den = 0;
            this.ctmAdjSliderAberrationBalance.Id = LanveNor.Common.EAdjustmentParameters.E_FID_srColorAberrationControl;
            this.ctmAdjSliderAberrationBalance.Location = new System.Drawing.Point(17, 69);
            this.ctmAdjSliderAberrationBalance.Name = "ctmAdjSliderAberrationBalance";
            this.ctmAdjSliderAberrationBalance.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderAberrationBalance.TabIndex = 4;
            this.ctmAdjSliderAberrationBalance.Text = "E_STR_ADJ_CA_BALANCE";
            // 
            // ctmAdjSliderAberrationRed
            // 
            this.ctmAdjSliderAberrationRed.AutoSize = true;
            this.ctmAdjSliderAberrationRed.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjSliderAberrationRed.CbPaletteParam = null;
            this.ctmAdjSliderAberrationRed.CbPaletteParamBatch = null;
            this.ctmAdjSliderAberrationRed.Den = 0;
            this.ctmAdjSliderAberrationRed.Id = default(LanveNor.Common.EAdjustmentParameters);
            this.ctmAdjSliderAberrationRed.Location = new System.Drawing.Point(17, 122);
            this.ctmAdjSliderAberrationRed.Name = "ctmAdjSliderAberrationRed";
            this.ctmAdjSliderAberrationRed.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderAberrationRed.TabIndex = 6;
            this.ctmAdjSliderAberrationRed.Text = "E_STR_ADJ_CA_RED_CHANNEL_TITLE";
            // 
            // ctmAdjSliderAberrationBlue
            // 
            this.ctmAdjSliderAberrationBlue.AutoSize = true;
            this.ctmAdjSliderAberrationBlue.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjSliderAberrationBlue.CbPaletteParam = null;
            this.ctmAdjSliderAberrationBlue.CbPaletteParamBatch = null;
            this.ctmAdjSliderAberrationBlue.Den = 0;
            this.ctmAdjSliderAberrationBlue.Id = default(LanveNor.Common.EAdjustmentParameters);
            this.ctmAdjSliderAberrationBlue.Location = new System.Drawing.Point(17, 157);
            this.ctmAdjSliderAberrationBlue.Name = "ctmAdjSliderAberrationBlue";
            this.ctmAdjSliderAberrationBlue.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjSliderAberrationBlue.TabIndex = 7;
            this.ctmAdjSliderAberrationBlue.Text = "E_STR_ADJ_CA_BLUE_CHANNEL_TITLE";
            // 
            // ckbManual
            // 
            this.ckbManual.AutoSize = true;
            this.ckbManual.BackColor = System.Drawing.Color.Transparent;
            this.ckbManual.Checked = false;
            this.ckbManual.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ckbManual.Image = ((System.Drawing.Image)(resources.GetObject("ckbManual.Image")));
            this.ckbManual.Location = new System.Drawing.Point(21, 109);
            this.ckbManual.Name = "ckbManual";
            this.ckbManual.Size = new System.Drawing.Size(167, 19);
            this.ckbManual.TabIndex = 5;
            this.ckbManual.Text = "E_STR_ADJ_CA_MANUAL";
            // 
            // ckbLensProfile
            // 
            this.ckbLensProfile.AutoSize = true;
            this.ckbLensProfile.BackColor = System.Drawing.Color.Transparent;
            this.ckbLensProfile.Checked = false;
            this.ckbLensProfile.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ckbLensProfile.Image = ((System.Drawing.Image)(resources.GetObject("ckbLensProfile.Image")));
            this.ckbLensProfile.Location = new System.Drawing.Point(21, 29);
            this.ckbLensProfile.Name = "ckbLensProfile";
            this.ckbLensProfile.Size = new System.Drawing.Size(167, 16);
            this.ckbLensProfile.TabIndex = 2;
            this.ckbLensProfile.Text = "E_STR_ADJ_CA_PROFILE";
            // 
            // ChromaticAberratePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ctmAdjSliderAberrationRed);
            this.Controls.Add(this.ctmAdjSliderAberrationBlue);
            this.Controls.Add(this.ckbManual);
            this.Controls.Add(this.ckbLensProfile);
            this.Controls.Add(this.ctmAdjSliderColorAberrationProfile);
            this.Controls.Add(this.ctmAdjSliderAberrationBalance);
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Name = "ChromaticAberratePanel";
            this.Size = new System.Drawing.Size(236, 207);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderColorAberrationProfile, 0);
            this.Controls.SetChildIndex(this.ckbLensProfile, 0);
            this.Controls.SetChildIndex(this.ckbManual, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderAberrationBlue, 0);
            this.Controls.SetChildIndex(this.ctmAdjSliderAberrationRed, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        CtmAdjustSlider ctmAdjSliderColorAberrationProfile;
        CtmAdjustSlider ctmAdjSliderAberrationRed;
        CtmAdjustSlider ctmAdjSliderAberrationBlue;
        CtmAdjustSlider ctmAdjSliderAberrationBalance;
        CtmCheckBox ckbManual;
        CtmCheckBox ckbLensProfile;
    }
}
