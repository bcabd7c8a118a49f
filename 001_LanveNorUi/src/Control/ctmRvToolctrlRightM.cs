/*
 * Builds on ctmRvToolctrlRightS at a size of 215 by 75. The zoom and loupe combos get mid-size
 * icons and the view buttons get X125 images. The loupe button also gets separate stay and
 * rollover images for its on state.
 */
namespace LanveNor.Ui.Control
{
    public class ctmRvToolctrlRightM : ctmRvToolctrlRightS
    {
        private System.ComponentModel.IContainer components;
        public ctmRvToolctrlRightM()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // Frees the container only when disposing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctmCmbZoom
            // 
            ctmCmbZoom.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
            ctmCmbZoom.Location = new System.Drawing.Point(112, 12);
            ctmCmbZoom.Size = new System.Drawing.Size(100, 21);
            // 
            // ctmCmbLoupe
            // 
            ctmCmbLoupe.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
            ctmCmbLoupe.Location = new System.Drawing.Point(112, 45);
            ctmCmbLoupe.Size = new System.Drawing.Size(100, 21);
            // 
            // btnFitin
            // 
            btnFitin.BackgroundImage = global::LanveNor.Properties.Resources.X125_Fitin_Stay;
            btnFitin.ImageClick = global::LanveNor.Properties.Resources.X125_Fitin_Click;
            btnFitin.ImageNonActive = global::LanveNor.Properties.Resources.X125_Fitin_nonActive;
            btnFitin.ImageRollover = global::LanveNor.Properties.Resources.X125_Fitin_Rollover;
            btnFitin.ImageStay = global::LanveNor.Properties.Resources.X125_Fitin_Stay;
            btnFitin.Location = new System.Drawing.Point(42, 5);
            btnFitin.Size = new System.Drawing.Size(33, 33);
            // 
            // btnSame
            // 
            btnSame.BackgroundImage = global::LanveNor.Properties.Resources.X125_1_1_stay;
            btnSame.ImageClick = global::LanveNor.Properties.Resources.X125_1_1_click;
            btnSame.ImageNonActive = global::LanveNor.Properties.Resources.X125_1_1_nonactive;
            btnSame.ImageRollover = global::LanveNor.Properties.Resources.X125_1_1_rollover;
            btnSame.ImageStay = global::LanveNor.Properties.Resources.X125_1_1_stay;
            btnSame.Location = new System.Drawing.Point(75, 5);
            btnSame.Size = new System.Drawing.Size(33, 33);
            // 
            // btnLoupe
            // 
            btnLoupe.BackgroundImage = global::LanveNor.Properties.Resources.X125_Loupe_Stay;
            btnLoupe.ImageClick = global::LanveNor.Properties.Resources.X125_Loupe_Click;
            btnLoupe.ImageNonActive = global::LanveNor.Properties.Resources.X125_Loupe_nonActive;
            btnLoupe.ImageRollover = global::LanveNor.Properties.Resources.X125_Loupe_Rollover;
            btnLoupe.ImageRolloverOn = global::LanveNor.Properties.Resources.X125_Loupe_Click;
            btnLoupe.ImageStay = global::LanveNor.Properties.Resources.X125_Loupe_Stay;
            btnLoupe.ImageStayOn = global::LanveNor.Properties.Resources.X125_Loupe_On;
            btnLoupe.Location = new System.Drawing.Point(75, 38);
            btnLoupe.Size = new System.Drawing.Size(33, 33);
            // 
            // btnFullres
            // 
            btnFullres.BackgroundImage = global::LanveNor.Properties.Resources.X125_FullRes_Stay;
            btnFullres.ImageClick = global::LanveNor.Properties.Resources.X125_FullRes_Click;
            btnFullres.ImageNonActive = global::LanveNor.Properties.Resources.X125_FullRes_nonActive;
            btnFullres.ImageRollover = global::LanveNor.Properties.Resources.X125_FullRes_Rollover;
            btnFullres.ImageStay = global::LanveNor.Properties.Resources.X125_FullRes_Stay;
            btnFullres.Location = new System.Drawing.Point(3, 4);
            btnFullres.Size = new System.Drawing.Size(38, 38);
            // 
            // ctmRvToolctrlRightM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ctmRvToolctrlRightM";
            this.Size = new System.Drawing.Size(215, 75);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
