/*
 * A large variant of ctmRvToolctrlRightS using the X150 images. It places the inherited zoom and
 * loupe combo boxes and buttons. btnLoupe also gets the images for its on state, unlike the other
 * buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Properties;

namespace LanveNor.Ui.ImagePreview
{
    public class ctmRvToolctrlRightL : ctmRvToolctrlRightS
    {
        private System.ComponentModel.IContainer components = null;

        public ctmRvToolctrlRightL()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctmCmbZoom
            // 
            this.ctmCmbZoom.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE;
            this.ctmCmbZoom.Location = new System.Drawing.Point(132, 13);
            this.ctmCmbZoom.Size = new System.Drawing.Size(120, 25);
            // 
            // ctmCmbLoupe
            // 
            this.ctmCmbLoupe.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE;
            this.ctmCmbLoupe.Location = new System.Drawing.Point(132, 52);
            this.ctmCmbLoupe.Size = new System.Drawing.Size(120, 25);
            // 
            // btnFitin
            // 
            this.btnFitin.BackgroundImage = global::LanveNor.Properties.Resources.X150_Fitin_Stay;
            this.btnFitin.ImageClick = global::LanveNor.Properties.Resources.X150_Fitin_Click;
            this.btnFitin.ImageNonActive = global::LanveNor.Properties.Resources.X150_Fitin_nonActive;
            this.btnFitin.ImageRollover = global::LanveNor.Properties.Resources.X150_Fitin_Rollover;
            this.btnFitin.ImageStay = global::LanveNor.Properties.Resources.X150_Fitin_Stay;
            this.btnFitin.Location = new System.Drawing.Point(50, 5);
            this.btnFitin.Size = new System.Drawing.Size(39, 39);
            // 
            // btnSame
            // 
            this.btnSame.BackgroundImage = global::LanveNor.Properties.Resources.X150_1_1_stay;
            this.btnSame.ImageClick = global::LanveNor.Properties.Resources.X150_1_1_click;
            this.btnSame.ImageNonActive = global::LanveNor.Properties.Resources.X150_1_1_nonactive;
            this.btnSame.ImageRollover = global::LanveNor.Properties.Resources.X150_1_1_rollover;
            this.btnSame.ImageStay = global::LanveNor.Properties.Resources.X150_1_1_stay;
            this.btnSame.Location = new System.Drawing.Point(89, 5);
            this.btnSame.Size = new System.Drawing.Size(39, 39);
            // 
            // btnLoupe
            // 
            this.btnLoupe.BackgroundImage = global::LanveNor.Properties.Resources.X150_Loupe_Stay;
            this.btnLoupe.ImageClick = global::LanveNor.Properties.Resources.X150_Loupe_Click;
            this.btnLoupe.ImageNonActive = global::LanveNor.Properties.Resources.X150_Loupe_nonActive;
            this.btnLoupe.ImageRollover = global::LanveNor.Properties.Resources.X150_Loupe_Rollover;
            this.btnLoupe.ImageRolloverOn = global::LanveNor.Properties.Resources.X150_Loupe_Click;
            this.btnLoupe.ImageStay = global::LanveNor.Properties.Resources.X150_Loupe_Stay;
            this.btnLoupe.ImageStayOn = global::LanveNor.Properties.Resources.X150_Loupe_On;
            this.btnLoupe.Location = new System.Drawing.Point(89, 44);
            this.btnLoupe.Size = new System.Drawing.Size(39, 39);
            // 
            // btnFullres
            // 
            this.btnFullres.BackgroundImage = global::LanveNor.Properties.Resources.X150_FullRes_Stay;
            this.btnFullres.ImageClick = global::LanveNor.Properties.Resources.X150_FullRes_Click;
            this.btnFullres.ImageNonActive = global::LanveNor.Properties.Resources.X150_FullRes_nonActive;
            this.btnFullres.ImageRollover = global::LanveNor.Properties.Resources.X150_FullRes_Rollover;
            this.btnFullres.ImageStay = global::LanveNor.Properties.Resources.X150_FullRes_Stay;
            this.btnFullres.Location = new System.Drawing.Point(4, 4);
            this.btnFullres.Size = new System.Drawing.Size(44, 45);
            // 
            // ctmRvToolctrlRightL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ctmRvToolctrlRightL";
            this.Size = new System.Drawing.Size(255, 86);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
