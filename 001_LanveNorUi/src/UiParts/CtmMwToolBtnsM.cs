/*
 * Sets up the inherited toolbar buttons for a fixed 480×54 strip. Each button gets its stay,
 * rollover, click and non-active images, a position and a size. The constructor runs this setup
 * once.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Properties;

using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.UiParts
{
    public class CtmMwToolBtnsM : CtmMwToolBtnsS
    {
        private IContainer components = null;

        #region //-- == Methods Implimentation ==

        /// <summary>
        /// Constructor
        /// </summary>
        public CtmMwToolBtnsM()
        {
            InitializeComponent();
        }

        #endregion === Methods Implimentation ==

        #region Window Forms Design

        protected override void Dispose(bool disposing)
        {
            // Only the managed pass (disposing true) releases the designer container, and
            // base.Dispose runs on both passes.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for the design part. 
        /// Do not use code edit to change the content of the method.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // btnImgSave
            //
            btnImgSave.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Image_Sv_Stay;
            btnImgSave.ImageClick       = global::LanveNor.Properties.Resources.X125_Image_Sv_Click;
            btnImgSave.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Image_Sv_nonActive;
            btnImgSave.ImageRollover    = global::LanveNor.Properties.Resources.X125_Image_Sv_Rollover;
            btnImgSave.ImageStay        = global::LanveNor.Properties.Resources.X125_Image_Sv_Stay;
            btnImgSave.Location         = new System.Drawing.Point(6, 4);
            btnImgSave.Size             = new System.Drawing.Size(49, 49);
            //
            // btnInfo
            //
            btnInfo.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Info_stay;
            btnInfo.ImageClick       = global::LanveNor.Properties.Resources.X125_Info_click;
            btnInfo.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Info_nonActive;
            btnInfo.ImageRollover    = global::LanveNor.Properties.Resources.X125_Info_rollover;
            btnInfo.ImageStay        = global::LanveNor.Properties.Resources.X125_Info_stay;
            btnInfo.Location         = new System.Drawing.Point(64, 5);
            btnInfo.Size             = new System.Drawing.Size(45, 44);
            //
            // btnPrt
            //
            btnPrt.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Prt_stay;
            btnPrt.ImageClick       = global::LanveNor.Properties.Resources.X125_Prt_click;
            btnPrt.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Prt_nonActive;
            btnPrt.ImageRollover    = global::LanveNor.Properties.Resources.X125_Prt_rollover;
            btnPrt.ImageStay        = global::LanveNor.Properties.Resources.X125_Prt_stay;
            btnPrt.Location         = new System.Drawing.Point(109, 5);
            btnPrt.Size             = new System.Drawing.Size(45, 44);
            //
            // btnSlideShow
            //
            btnSlideShow.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Slideshow_stay;
            btnSlideShow.ImageClick       = global::LanveNor.Properties.Resources.X125_Slideshow_click;
            btnSlideShow.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Slideshow_nonActive;
            btnSlideShow.ImageRollover    = global::LanveNor.Properties.Resources.X125_Slideshow_rollover;
            btnSlideShow.ImageStay        = global::LanveNor.Properties.Resources.X125_Slideshow_stay;
            btnSlideShow.Location         = new System.Drawing.Point(154, 5);
            btnSlideShow.Size             = new System.Drawing.Size(45, 44);
            //
            // btnRotate_L
            //
            btnRotate_L.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Rotate_L_stay;
            btnRotate_L.ImageClick       = global::LanveNor.Properties.Resources.X125_Rotate_L_click;
            btnRotate_L.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Rotate_L_non_active;
            btnRotate_L.ImageRollover    = global::LanveNor.Properties.Resources.X125_Rotate_L_rollover;
            btnRotate_L.ImageStay        = global::LanveNor.Properties.Resources.X125_Rotate_L_stay;
            btnRotate_L.Location         = new System.Drawing.Point(199, 5);
            btnRotate_L.Size             = new System.Drawing.Size(45, 44);
            //
            // btnDelete
            //
            btnDelete.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Delete_stay;
            btnDelete.ImageClick       = global::LanveNor.Properties.Resources.X125_Delete_click;
            btnDelete.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Delete_non_active;
            btnDelete.ImageRollover    = global::LanveNor.Properties.Resources.X125_Delete_rollover;
            btnDelete.ImageStay        = global::LanveNor.Properties.Resources.X125_Delete_stay;
            btnDelete.Location         = new System.Drawing.Point(424, 5);
            btnDelete.Size             = new System.Drawing.Size(45, 44);
            //
            // btnLock
            //
            btnLock.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Lock_stay;
            btnLock.ImageClick       = global::LanveNor.Properties.Resources.X125_Lock_click;
            btnLock.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Lock_non_active;
            btnLock.ImageRollover    = global::LanveNor.Properties.Resources.X125_Lock_rollover;
            btnLock.ImageStay        = global::LanveNor.Properties.Resources.X125_Lock_stay;
            btnLock.Location         = new System.Drawing.Point(379, 5);
            btnLock.Size             = new System.Drawing.Size(45, 44);
            //
            // btnMono
            //
            btnMono.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Mono_stay;
            btnMono.ImageClick       = global::LanveNor.Properties.Resources.X125_Mono_click;
            btnMono.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Mono_non_active;
            btnMono.ImageRollover    = global::LanveNor.Properties.Resources.X125_Mono_rollover;
            btnMono.ImageStay        = global::LanveNor.Properties.Resources.X125_Mono_stay;
            btnMono.Location         = new System.Drawing.Point(289, 5);
            btnMono.Size             = new System.Drawing.Size(45, 44);
            //
            // btnRotate_R
            //
            btnRotate_R.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Rotate_R_stay;
            btnRotate_R.ImageClick       = global::LanveNor.Properties.Resources.X125_Rotate_R_click;
            btnRotate_R.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Rotate_R_non_active;
            btnRotate_R.ImageRollover    = global::LanveNor.Properties.Resources.X125_Rotate_R_rollover;
            btnRotate_R.ImageStay        = global::LanveNor.Properties.Resources.X125_Rotate_R_stay;
            btnRotate_R.Location         = new System.Drawing.Point(244, 5);
            btnRotate_R.Size             = new System.Drawing.Size(45, 44);
            //
            // btnMark
            //
            btnMark.BackgroundImage  = global::LanveNor.Properties.Resources.X125_Mark_stay;
            btnMark.ImageClick       = global::LanveNor.Properties.Resources.X125_Mark_click;
            btnMark.ImageNonActive   = global::LanveNor.Properties.Resources.X125_Mark_non_active;
            btnMark.ImageRollover    = global::LanveNor.Properties.Resources.X125_Mark_rollover;
            btnMark.ImageStay        = global::LanveNor.Properties.Resources.X125_Mark_stay;
            btnMark.Location         = new System.Drawing.Point(334, 5);
            btnMark.Size             = new System.Drawing.Size(45, 44);
            //
            // CtmMwToolBtnsM
            //
            this.AutoScaleDimensions        = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode              = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize                = new System.Drawing.Size(480, 54);
            this.MinimumSize                = new System.Drawing.Size(480, 54);
            this.Name                       = "CtmMwToolBtnsM";
            this.Size                       = new System.Drawing.Size(480, 54);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        }
}
