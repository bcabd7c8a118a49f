/*
 * Restyles the controls inherited from ctmRvToolctrlLeftS when it is built. Its buttons get X150
 * images and new bounds, and the step-number box and combo get larger sizes. The control is sized
 * 450 by 81, with its minimum and maximum size set to zero.
 */
namespace LanveNor.Ui.Control
{
    public class ctmRvToolctrlLeftL : ctmRvToolctrlLeftS
    {
        private System.ComponentModel.IContainer components;
        public ctmRvToolctrlLeftL()
        {
            // Runs after the base constructor, so these values replace the base layout.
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
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctmtxtstepFileNo
            // 
            ctmtxtstepFileNo.ButtonSize = LanveNor.Common.EmButtonSize.X150;
            ctmtxtstepFileNo.lblWidth = 136;
            ctmtxtstepFileNo.Location = new System.Drawing.Point(76, 52);
            ctmtxtstepFileNo.Size = new System.Drawing.Size(184, 25);
            // 
            // ctmCmbAspectSetting1
            // 
            ctmCmbAspectSetting1.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE;
            ctmCmbAspectSetting1.Location = new System.Drawing.Point(268, 52);
            ctmCmbAspectSetting1.Size = new System.Drawing.Size(182, 25);
            ctmCmbAspectSetting1.Visible = true;
            // 
            // btnImgSave
            // 
            btnImgSave.BackgroundImage = global::LanveNor.Properties.Resources.X150_Image_Sv_Stay;
            btnImgSave.ImageClick = global::LanveNor.Properties.Resources.X150_Image_Sv_Click;
            btnImgSave.ImageNonActive = global::LanveNor.Properties.Resources.X150_Image_Sv_nonActive;
            btnImgSave.ImageRollover = global::LanveNor.Properties.Resources.X150_Image_Sv_Rollover;
            btnImgSave.ImageStay = global::LanveNor.Properties.Resources.X150_Image_Sv_Stay;
            btnImgSave.Location = new System.Drawing.Point(5, 3);
            btnImgSave.Size = new System.Drawing.Size(58, 57);
            // 
            // btnInfo
            // 
            btnInfo.BackgroundImage = global::LanveNor.Properties.Resources.X150_Info_rv_Stay;
            btnInfo.ImageClick = global::LanveNor.Properties.Resources.X150_Info_rv_Click;
            btnInfo.ImageNonActive = global::LanveNor.Properties.Resources.X150_Info_rv_NonActive;
            btnInfo.ImageRollover = global::LanveNor.Properties.Resources.X150_Info_rv_Rollover;
            btnInfo.ImageStay = global::LanveNor.Properties.Resources.X150_Info_rv_Stay;
            btnInfo.Location = new System.Drawing.Point(70, 4);
            btnInfo.Size = new System.Drawing.Size(44, 45);
            // 
            // btnPrt
            // 
            btnPrt.BackgroundImage = global::LanveNor.Properties.Resources.X150_Prt_rv_Stay;
            btnPrt.ImageClick = global::LanveNor.Properties.Resources.X150_Prt_rv_Click;
            btnPrt.ImageNonActive = global::LanveNor.Properties.Resources.X150_Prt_rv_nonActive;
            btnPrt.ImageRollover = global::LanveNor.Properties.Resources.X150_Prt_rv_Rollover;
            btnPrt.ImageStay = global::LanveNor.Properties.Resources.X150_Prt_rv_Stay;
            btnPrt.Location = new System.Drawing.Point(115, 4);
            btnPrt.Size = new System.Drawing.Size(44, 45);
            // 
            // btnRotate_L
            // 
            btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.X150_RotateL_rv_Stay;
            btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.X150_RotateL_rv_Click;
            btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.X150_RotateL_rv_nonActive;
            btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.X150_RotateL_rv_Rollover;
            btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.X150_RotateL_rv_Stay;
            btnRotate_L.Location = new System.Drawing.Point(160, 4);
            btnRotate_L.Size = new System.Drawing.Size(44, 45);
            // 
            // btnRotate_R
            // 
            btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.X150_RotateR_rv_Stay;
            btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.X150_RotateR_rv_Click;
            btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.X150_RotateR_rv_nonActive;
            btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.X150_RotateR_rv_Rollover;
            btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.X150_RotateR_rv_Stay;
            btnRotate_R.Location = new System.Drawing.Point(205, 4);
            btnRotate_R.Size = new System.Drawing.Size(44, 45);
            // 
            // btnMark
            // 
            btnMark.BackgroundImage = global::LanveNor.Properties.Resources.X150_Mark_rv_Stay;
            btnMark.ImageClick = global::LanveNor.Properties.Resources.X150_Mark_rv_Click;
            btnMark.ImageNonActive = global::LanveNor.Properties.Resources.X150_Mark_rv_nonActive;
            btnMark.ImageRollover = global::LanveNor.Properties.Resources.X150_Mark_rv_Rollover;
            btnMark.ImageStay = global::LanveNor.Properties.Resources.X150_Mark_rv_Stay;
            btnMark.Location = new System.Drawing.Point(250, 4);
            btnMark.Size = new System.Drawing.Size(44, 45);
            // 
            // btnLock
            // 
            btnLock.BackgroundImage = global::LanveNor.Properties.Resources.X150_Lock_rv_Stay;
            btnLock.ImageClick = global::LanveNor.Properties.Resources.X150_Lock_rv_Click;
            btnLock.ImageNonActive = global::LanveNor.Properties.Resources.X150_Lock_rv_NonActive;
            btnLock.ImageRollover = global::LanveNor.Properties.Resources.X150_Lock_rv_Rollover;
            btnLock.ImageStay = global::LanveNor.Properties.Resources.X150_Lock_rv_Stay;
            btnLock.Location = new System.Drawing.Point(295, 4);
            btnLock.Size = new System.Drawing.Size(44, 45);
            // 
            // btnDelete
            // 
            btnDelete.BackgroundImage = global::LanveNor.Properties.Resources.X150_Delete_rv_Stay;
            btnDelete.ImageClick = global::LanveNor.Properties.Resources.X150_Delete_rv_Click;
            btnDelete.ImageNonActive = global::LanveNor.Properties.Resources.X150_Delete_rv_nonActive;
            btnDelete.ImageRollover = global::LanveNor.Properties.Resources.X150_Delete_rv_Rollover;
            btnDelete.ImageStay = global::LanveNor.Properties.Resources.X150_Delete_rv_Stay;
            btnDelete.Location = new System.Drawing.Point(340, 4);
            btnDelete.Size = new System.Drawing.Size(44, 45);
            // 
            // ctmRvToolctrlLeftL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ctmRvToolctrlLeftL";
            this.Size = new System.Drawing.Size(450, 81);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
