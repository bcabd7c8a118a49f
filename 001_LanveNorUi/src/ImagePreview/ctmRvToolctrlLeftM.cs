/*
 * A larger-layout variant of ctmRvToolctrlLeftS. It reassigns the images, positions and sizes of
 * the buttons, the text box and the combo box it inherits, and sets minimum and maximum size to
 * 0×0, which WinForms treats as no limit.
 */
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Properties;

namespace LanveNor.Ui.ImagePreview
{
    public class ctmRvToolctrlLeftM : ctmRvToolctrlLeftS
    {
        private System.ComponentModel.IContainer components = null;

        public ctmRvToolctrlLeftM()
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
            // txtStepFileNo
            // 
            this.ctmtxtstepFileNo.ButtonSize = EmButtonSize.X100;
            this.ctmtxtstepFileNo.lblWidth = 113;
            this.ctmtxtstepFileNo.Location = new System.Drawing.Point(66, 45);
            this.ctmtxtstepFileNo.Size = new System.Drawing.Size(153, 21);
            // 
            // cmbAspectSetting1
            // 
            this.ctmCmbAspectSetting1.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
            this.ctmCmbAspectSetting1.Location = new System.Drawing.Point(234, 45);
            this.ctmCmbAspectSetting1.Size = new System.Drawing.Size(168, 22);
            // 
            // btnImgSave
            // 
            this.btnImgSave.BackgroundImage = global::LanveNor.Properties.Resources.X125_Image_Sv_Stay;
            this.btnImgSave.ImageClick = global::LanveNor.Properties.Resources.X125_Image_Sv_Click;
            this.btnImgSave.ImageNonActive = global::LanveNor.Properties.Resources.X125_Image_Sv_nonActive;
            this.btnImgSave.ImageRollover = global::LanveNor.Properties.Resources.X125_Image_Sv_Rollover;
            this.btnImgSave.ImageStay = global::LanveNor.Properties.Resources.X125_Image_Sv_Stay;
            this.btnImgSave.Location = new System.Drawing.Point(6, 3);
            this.btnImgSave.Size = new System.Drawing.Size(49, 49);
            // 
            // btnInfo
            // 
            this.btnInfo.BackgroundImage = global::LanveNor.Properties.Resources.X125_Info_rv_Stay;
            this.btnInfo.ImageClick = global::LanveNor.Properties.Resources.X125_Info_rv_Click;
            this.btnInfo.ImageNonActive = global::LanveNor.Properties.Resources.X125_Info_rv_nonActive;
            this.btnInfo.ImageRollover = global::LanveNor.Properties.Resources.X125_Info_rv_Rollover;
            this.btnInfo.ImageStay = global::LanveNor.Properties.Resources.X125_Info_rv_Stay;
            this.btnInfo.Location = new System.Drawing.Point(60, 4);
            this.btnInfo.Size = new System.Drawing.Size(38, 38);
            // 
            // btnPrt
            // 
            this.btnPrt.BackgroundImage = global::LanveNor.Properties.Resources.X125_Prt_rv_Stay;
            this.btnPrt.ImageClick = global::LanveNor.Properties.Resources.X125_Prt_rv_Click;
            this.btnPrt.ImageNonActive = global::LanveNor.Properties.Resources.X125_Prt_rv_nonActive;
            this.btnPrt.ImageRollover = global::LanveNor.Properties.Resources.X125_Prt_rv_Rollover;
            this.btnPrt.ImageStay = global::LanveNor.Properties.Resources.X125_Prt_rv_Stay;
            this.btnPrt.Location = new System.Drawing.Point(99, 4);
            this.btnPrt.Size = new System.Drawing.Size(38, 38);
            // 
            // btnRotate_L
            // 
            this.btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.X125_RotateL_rv_Stay;
            this.btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.X125_RotateL_rv_Click;
            this.btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.X125_RotateL_rv_nonActive;
            this.btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.X125_RotateL_rv_Rollover;
            this.btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.X125_RotateL_rv_Stay;
            this.btnRotate_L.Location = new System.Drawing.Point(138, 4);
            this.btnRotate_L.Size = new System.Drawing.Size(38, 38);
            // 
            // btnRotate_R
            // 
            this.btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.X125_RotateR_rv_Stay;
            this.btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.X125_RotateR_rv_Click;
            this.btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.X125_RotateR_rv_nonActive;
            this.btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.X125_RotateR_rv_Rollover;
            this.btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.X125_RotateR_rv_Stay;
            this.btnRotate_R.Location = new System.Drawing.Point(177, 4);
            this.btnRotate_R.Size = new System.Drawing.Size(38, 38);
            // 
            // btnMark
            // 
            this.btnMark.BackgroundImage = global::LanveNor.Properties.Resources.X125_Mark_rv_Stay;
            this.btnMark.ImageClick = global::LanveNor.Properties.Resources.X125_Mark_rv_Click;
            this.btnMark.ImageNonActive = global::LanveNor.Properties.Resources.X125_Mark_rv_nonActive;
            this.btnMark.ImageRollover = global::LanveNor.Properties.Resources.X125_Mark_rv_Rollover;
            this.btnMark.ImageStay = global::LanveNor.Properties.Resources.X125_Mark_rv_Stay;
            this.btnMark.Location = new System.Drawing.Point(216, 4);
            this.btnMark.Size = new System.Drawing.Size(38, 38);
            // 
            // btnLock
            // 
            this.btnLock.BackgroundImage = global::LanveNor.Properties.Resources.X125_Lock_rv_Stay;
            this.btnLock.ImageClick = global::LanveNor.Properties.Resources.X125_Lock_rv_Click;
            this.btnLock.ImageNonActive = global::LanveNor.Properties.Resources.X125_Lock_rv_nonActive;
            this.btnLock.ImageRollover = global::LanveNor.Properties.Resources.X125_Lock_rv_Rollover;
            this.btnLock.ImageStay = global::LanveNor.Properties.Resources.X125_Lock_rv_Stay;
            this.btnLock.Location = new System.Drawing.Point(255, 4);
            this.btnLock.Size = new System.Drawing.Size(38, 38);
            // 
            // btnDelete
            // 
            this.btnDelete.BackgroundImage = global::LanveNor.Properties.Resources.X125_Delete_rv_Stay;
            this.btnDelete.ImageClick = global::LanveNor.Properties.Resources.X125_Delete_rv_Click;
            this.btnDelete.ImageNonActive = global::LanveNor.Properties.Resources.X125_Delete_rv_nonActive;
            this.btnDelete.ImageRollover = global::LanveNor.Properties.Resources.X125_Delete_rv_Rollover;
            this.btnDelete.ImageStay = global::LanveNor.Properties.Resources.X125_Delete_rv_Stay;
            this.btnDelete.Location = new System.Drawing.Point(294, 4);
            this.btnDelete.Size = new System.Drawing.Size(38, 38);
            // 
            // ctmRvToolctrlLeftM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(0, 0);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "ctmRvToolctrlLeftM";
            this.Size = new System.Drawing.Size(402, 72);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
