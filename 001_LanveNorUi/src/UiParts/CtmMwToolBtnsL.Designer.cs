namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// 大サイズビューイング画面ツールボタングループ
    /// </summary>
    public class CtmMwToolBtnsL : CtmMwToolBtnsS
    {
        public CtmMwToolBtnsL()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btnImgSave
            // 
            this.btnImgSave.BackgroundImage = global::LanveNor.Properties.Resources.X150_Image_Sv_Stay;
            this.btnImgSave.ImageClick = global::LanveNor.Properties.Resources.X150_Image_Sv_Click;
            this.btnImgSave.ImageNonActive = global::LanveNor.Properties.Resources.X150_Image_Sv_nonActive;
            this.btnImgSave.ImageRollover = global::LanveNor.Properties.Resources.X150_Image_Sv_Rollover;
            this.btnImgSave.ImageStay = global::LanveNor.Properties.Resources.X150_Image_Sv_Stay;
            this.btnImgSave.Location = new System.Drawing.Point(5, 3);
            this.btnImgSave.Size = new System.Drawing.Size(58, 57);
            // 
            // btnInfo
            // 
            this.btnInfo.BackgroundImage = global::LanveNor.Properties.Resources.X150_Info_stay;
            this.btnInfo.ImageClick = global::LanveNor.Properties.Resources.X150_Info_click;
            this.btnInfo.ImageNonActive = global::LanveNor.Properties.Resources.X150_Info_nonActive;
            this.btnInfo.ImageRollover = global::LanveNor.Properties.Resources.X150_Info_rollover;
            this.btnInfo.ImageStay = global::LanveNor.Properties.Resources.X150_Info_stay;
            this.btnInfo.Location = new System.Drawing.Point(76, 4);
            this.btnInfo.Size = new System.Drawing.Size(52, 52);
            // 
            // btnPrt
            // 
            this.btnPrt.BackgroundImage = global::LanveNor.Properties.Resources.X150_Prt_stay;
            this.btnPrt.ImageClick = global::LanveNor.Properties.Resources.X150_Prt_click;
            this.btnPrt.ImageNonActive = global::LanveNor.Properties.Resources.X150_Prt_nonActive;
            this.btnPrt.ImageRollover = global::LanveNor.Properties.Resources.X150_Prt_rollover;
            this.btnPrt.ImageStay = global::LanveNor.Properties.Resources.X150_Prt_stay;
            this.btnPrt.Location = new System.Drawing.Point(128, 4);
            this.btnPrt.Size = new System.Drawing.Size(52, 52);
            // 
            // btnSlideShow
            // 
            this.btnSlideShow.BackgroundImage = global::LanveNor.Properties.Resources.X150_Slideshow_stay;
            this.btnSlideShow.ImageClick = global::LanveNor.Properties.Resources.X150_Slideshow_click;
            this.btnSlideShow.ImageNonActive = global::LanveNor.Properties.Resources.X150_Slideshow_nonActive;
            this.btnSlideShow.ImageRollover = global::LanveNor.Properties.Resources.X150_Slideshow_rollover;
            this.btnSlideShow.ImageStay = global::LanveNor.Properties.Resources.X150_Slideshow_stay;
            this.btnSlideShow.Location = new System.Drawing.Point(180, 4);
            this.btnSlideShow.Size = new System.Drawing.Size(52, 52);
            // 
            // btnRotate_L
            // 
            this.btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.X150_Rotate_L_stay;
            this.btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.X150_Rotate_L_click;
            this.btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.X150_Rotate_L_non_active;
            this.btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.X150_Rotate_L_rollover;
            this.btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.X150_Rotate_L_stay;
            this.btnRotate_L.Location = new System.Drawing.Point(232, 4);
            this.btnRotate_L.Size = new System.Drawing.Size(52, 52);
            // 
            // btnDelete
            // 
            this.btnDelete.BackgroundImage = global::LanveNor.Properties.Resources.X150_Delete_stay;
            this.btnDelete.ImageClick = global::LanveNor.Properties.Resources.X150_Delete_click;
            this.btnDelete.ImageNonActive = global::LanveNor.Properties.Resources.X150_Delete_non_active;
            this.btnDelete.ImageRollover = global::LanveNor.Properties.Resources.X150_Delete_rollover;
            this.btnDelete.ImageStay = global::LanveNor.Properties.Resources.X150_Delete_stay;
            this.btnDelete.Location = new System.Drawing.Point(492, 4);
            this.btnDelete.Size = new System.Drawing.Size(52, 52);
            // 
            // btnLock
            // 
            this.btnLock.BackgroundImage = global::LanveNor.Properties.Resources.X150_Lock_stay;
            this.btnLock.ImageClick = global::LanveNor.Properties.Resources.X150_Lock_click;
            this.btnLock.ImageNonActive = global::LanveNor.Properties.Resources.X150_Lock_non_active;
            this.btnLock.ImageRollover = global::LanveNor.Properties.Resources.X150_Lock_rollover;
            this.btnLock.ImageStay = global::LanveNor.Properties.Resources.X150_Lock_stay;
            this.btnLock.Location = new System.Drawing.Point(440, 4);
            this.btnLock.Size = new System.Drawing.Size(52, 52);
            // 
            // btnMono
            // 
            this.btnMono.BackgroundImage = global::LanveNor.Properties.Resources.X150_Mono_stay;
            this.btnMono.ImageClick = global::LanveNor.Properties.Resources.X150_Mono_click;
            this.btnMono.ImageNonActive = global::LanveNor.Properties.Resources.X150_Mono_non_active;
            this.btnMono.ImageRollover = global::LanveNor.Properties.Resources.X150_Mono_rollover;
            this.btnMono.ImageStay = global::LanveNor.Properties.Resources.X150_Mono_stay;
            this.btnMono.Location = new System.Drawing.Point(336, 4);
            this.btnMono.Size = new System.Drawing.Size(52, 52);
            // 
            // btnRotate_R
            // 
            this.btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.X150_Rotate_R_stay;
            this.btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.X150_Rotate_R_click;
            this.btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.X150_Rotate_R_non_active;
            this.btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.X150_Rotate_R_rollover;
            this.btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.X150_Rotate_R_stay;
            this.btnRotate_R.Location = new System.Drawing.Point(284, 4);
            this.btnRotate_R.Size = new System.Drawing.Size(52, 52);
            // 
            // btnMark
            // 
            this.btnMark.BackgroundImage = global::LanveNor.Properties.Resources.X150_Mark_stay;
            this.btnMark.ImageClick = global::LanveNor.Properties.Resources.X150_Mark_click;
            this.btnMark.ImageNonActive = global::LanveNor.Properties.Resources.X150_Mark_non_active;
            this.btnMark.ImageRollover = global::LanveNor.Properties.Resources.X150_Mark_rollover;
            this.btnMark.ImageStay = global::LanveNor.Properties.Resources.X150_Mark_stay;
            this.btnMark.Location = new System.Drawing.Point(388, 4);
            this.btnMark.Size = new System.Drawing.Size(52, 52);
            // 
            // CtmMwToolBtnsL
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(600, 60);
            this.MinimumSize = new System.Drawing.Size(600, 60);
            this.Name = "CtmMwToolBtnsL";
            this.Size = new System.Drawing.Size(600, 60);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
