using LanveNor.Ui.Control;
using LanveNor.Common;
namespace LanveNor.Ui.UiParts
{
    partial class CtmSppaSelectorBase
    {
        // Windows Form Designer で必要
        private System.ComponentModel.IContainer components;
    
        // アプリケーション終了時にリソースをクリーンアップするために使用
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.ctmGroupBox1 = new LanveNor.Ui.Control.CtmGroupBox();
            this.iconG3 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconG2 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconG1 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.chkG1 = new LanveNor.Ui.Control.CtmSppaGroupButton();
            this.chkG3 = new LanveNor.Ui.Control.CtmSppaGroupButton();
            this.chkG2 = new LanveNor.Ui.Control.CtmSppaGroupButton();
            this.chkLastSetting = new LanveNor.Ui.Control.CtmSppaGroupButton();
            this.ctmGroupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // ctmGroupBox1
            //
            this.ctmGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBox1.Controls.Add(this.iconG3);
            this.ctmGroupBox1.Controls.Add(this.iconG2);
            this.ctmGroupBox1.Controls.Add(this.iconG1);
            this.ctmGroupBox1.Controls.Add(this.chkG1);
            this.ctmGroupBox1.Controls.Add(this.chkG3);
            this.ctmGroupBox1.Controls.Add(this.chkG2);
            this.ctmGroupBox1.Controls.Add(this.chkLastSetting);
            this.ctmGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctmGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ctmGroupBox1.Name = "ctmGroupBox1";
            this.ctmGroupBox1.Size = new System.Drawing.Size(191, 33);
            this.ctmGroupBox1.TabIndex = 0;
            this.ctmGroupBox1.TabStop = false;
            this.ctmGroupBox1.Text = "ctmGroupBox1";
            //
            // iconG3
            //
            this.iconG3.AutoSize = true;
            this.iconG3.BackgroundImage = LanveNor.Properties.Resources.G3_Str;
            this.iconG3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.iconG3.Location = new System.Drawing.Point(134, 16);
            this.iconG3.Name = "iconG3";
            this.iconG3.Size = new System.Drawing.Size(17, 13);
            this.iconG3.TabIndex = 1;
            //
            // iconG2
            //
            this.iconG2.AutoSize = true;
            this.iconG2.BackgroundImage = LanveNor.Properties.Resources.G2_Str;
            this.iconG2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.iconG2.Location = new System.Drawing.Point(78, 16);
            this.iconG2.Name = "iconG2";
            this.iconG2.Size = new System.Drawing.Size(17, 13);
            this.iconG2.TabIndex = 1;
            //
            // iconG1
            //
            this.iconG1.AutoSize = true;
            this.iconG1.BackgroundImage = LanveNor.Properties.Resources.G1_Str;
            this.iconG1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.iconG1.Location = new System.Drawing.Point(28, 16);
            this.iconG1.Name = "iconG1";
            this.iconG1.Size = new System.Drawing.Size(17, 13);
            this.iconG1.TabIndex = 1;
            //
            // chkG1
            //
            this.chkG1.AutoSize = true;
            this.chkG1.BackColor = System.Drawing.Color.Transparent;
            this.chkG1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.chkG1.Checked = false;
            this.chkG1.CkbBackGroundImage = LanveNor.Properties.Resources.G_Base;
            this.chkG1.Font = new System.Drawing.Font("Verdana", 7F);
            this.chkG1.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chkG1.iUserMarginX = 0;
            this.chkG1.iUserMarginY = 0;
            this.chkG1.Location = new System.Drawing.Point(0, 16);
            this.chkG1.Name = "chkG1";
            this.chkG1.SelectImage = LanveNor.Properties.Resources.G_Active;
            this.chkG1.Shadow = true;
            this.chkG1.Size = new System.Drawing.Size(22, 12);
            this.chkG1.TabIndex = 0;
            this.chkG1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.chkG1.usItemNo = ((ushort)(0));
            //
            // chkG3
            //
            this.chkG3.AutoSize = true;
            this.chkG3.BackColor = System.Drawing.Color.Transparent;
            this.chkG3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.chkG3.Checked = false;
            this.chkG3.CkbBackGroundImage = LanveNor.Properties.Resources.G_Base;
            this.chkG3.Font = new System.Drawing.Font("Verdana", 7F);
            this.chkG3.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chkG3.iUserMarginX = 0;
            this.chkG3.iUserMarginY = 0;
            this.chkG3.Location = new System.Drawing.Point(97, 16);
            this.chkG3.Name = "chkG3";
            this.chkG3.SelectImage = LanveNor.Properties.Resources.G_Active;
            this.chkG3.Shadow = true;
            this.chkG3.Size = new System.Drawing.Size(22, 12);
            this.chkG3.TabIndex = 0;
            this.chkG3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.chkG3.usItemNo = ((ushort)(0));
            //
            // chkG2
            //
            this.chkG2.AutoSize = true;
            this.chkG2.BackColor = System.Drawing.Color.Transparent;
            this.chkG2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.chkG2.Checked = false;
            this.chkG2.CkbBackGroundImage = LanveNor.Properties.Resources.G_Base;
            this.chkG2.Font = new System.Drawing.Font("Verdana", 7F);
            this.chkG2.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chkG2.iUserMarginX = 0;
            this.chkG2.iUserMarginY = 0;
            this.chkG2.Location = new System.Drawing.Point(51, 16);
            this.chkG2.Name = "chkG2";
            this.chkG2.SelectImage = LanveNor.Properties.Resources.G_Active;
            this.chkG2.Shadow = true;
            this.chkG2.Size = new System.Drawing.Size(22, 12);
            this.chkG2.TabIndex = 0;
            this.chkG2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.chkG2.usItemNo = ((ushort)(0));
            //
            // chkLastSetting
            //
            this.chkLastSetting.AutoSize = true;
            this.chkLastSetting.BackColor = System.Drawing.Color.Transparent;
            this.chkLastSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.chkLastSetting.Checked = false;
            this.chkLastSetting.CkbBackGroundImage = LanveNor.Properties.Resources.G_Base;
            this.chkLastSetting.Font = new System.Drawing.Font("Verdana", 7F);
            this.chkLastSetting.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.chkLastSetting.iUserMarginX = 0;
            this.chkLastSetting.iUserMarginY = 0;
            this.chkLastSetting.Location = new System.Drawing.Point(0, 0);
            this.chkLastSetting.Name = "chkLastSetting";
            this.chkLastSetting.SelectImage = LanveNor.Properties.Resources.G_Active;
            this.chkLastSetting.Shadow = true;
            this.chkLastSetting.Size = new System.Drawing.Size(192, 13);
            this.chkLastSetting.TabIndex = 0;
            this.chkLastSetting.Text = "E_STR_SAVEDLG_ADJ_LAST_STG";
            this.chkLastSetting.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.chkLastSetting.usItemNo = ((ushort)(0));
            //
            // CtmSppaSelectorBase
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.ctmGroupBox1);
            this.Name = "CtmSppaSelectorBase";
            this.Size = new System.Drawing.Size(191, 33);
            this.ctmGroupBox1.ResumeLayout(false);
            this.ctmGroupBox1.PerformLayout();
            this.ResumeLayout(false);
    
        }
        
        #endregion
        protected CtmSppaGroupButton chkLastSetting;
        protected CtmSppaGroupButton chkG1;
        protected CtmSppaGroupButton chkG3;
        protected CtmSppaGroupButton chkG2;
        protected GeneralPurposeControl iconG2;
        protected GeneralPurposeControl iconG1;
        protected GeneralPurposeControl iconG3;
        protected CtmGroupBox ctmGroupBox1;
    }
}
