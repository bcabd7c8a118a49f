namespace LanveNor.Ui.UiParts
{
    public partial class CtmEwToolBtnsL : LanveNor.Ui.UiParts.CtmEwToolBtnsS
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CtmEwToolBtnsL()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を変更しないでください。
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
            // btnRotate_L
            // 
            this.btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.X150_Rotate_L_stay;
            this.btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.X150_Rotate_L_click;
            this.btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.X150_Rotate_L_non_active;
            this.btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.X150_Rotate_L_rollover;
            this.btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.X150_Rotate_L_stay;
            this.btnRotate_L.Location = new System.Drawing.Point(180, 4);
            this.btnRotate_L.Size = new System.Drawing.Size(52, 52);
            // 
            // btnX3F
            // 
            this.btnX3F.BackgroundImage = global::LanveNor.Properties.Resources.X150_Cho_X3F_stay;
            this.btnX3F.ImageClick = global::LanveNor.Properties.Resources.X150_Cho_X3F_click;
            this.btnX3F.ImageNonActive = global::LanveNor.Properties.Resources.X150_Cho_X3F_non_active;
            this.btnX3F.ImageRollover = global::LanveNor.Properties.Resources.X150_Cho_X3F_rollover;
            this.btnX3F.ImageStay = global::LanveNor.Properties.Resources.X150_Cho_X3F_stay;
            this.btnX3F.Location = new System.Drawing.Point(388, 4);
            this.btnX3F.Size = new System.Drawing.Size(52, 52);
            // 
            // btnX3I
            // 
            this.btnX3I.BackgroundImage = global::LanveNor.Properties.Resources.X150_Flg_X3I_stay;
            this.btnX3I.ImageClick = global::LanveNor.Properties.Resources.X150_Flg_X3I_click;
            this.btnX3I.ImageNonActive = global::LanveNor.Properties.Resources.X150_Flg_X3I_non_active;
            this.btnX3I.ImageRollover = global::LanveNor.Properties.Resources.X150_Flg_X3I_rollover;
            this.btnX3I.ImageStay = global::LanveNor.Properties.Resources.X150_Flg_X3I_stay;
            this.btnX3I.Location = new System.Drawing.Point(284, 4);
            this.btnX3I.Size = new System.Drawing.Size(52, 52);
            // 
            // btnRotate_R
            // 
            this.btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.X150_Rotate_R_stay;
            this.btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.X150_Rotate_R_click;
            this.btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.X150_Rotate_R_non_active;
            this.btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.X150_Rotate_R_rollover;
            this.btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.X150_Rotate_R_stay;
            this.btnRotate_R.Location = new System.Drawing.Point(232, 4);
            this.btnRotate_R.Size = new System.Drawing.Size(52, 52);
            // 
            // btnAllChek
            // 
            this.btnAllChek.BackgroundImage = global::LanveNor.Properties.Resources.X150_All_X3I_stay;
            this.btnAllChek.ImageClick = global::LanveNor.Properties.Resources.X150_All_X3I_click;
            this.btnAllChek.ImageNonActive = global::LanveNor.Properties.Resources.X150_All_X3I_non_active;
            this.btnAllChek.ImageRollover = global::LanveNor.Properties.Resources.X150_All_X3I_rollover;
            this.btnAllChek.ImageStay = global::LanveNor.Properties.Resources.X150_All_X3I_stay;
            this.btnAllChek.Location = new System.Drawing.Point(336, 4);
            this.btnAllChek.Size = new System.Drawing.Size(52, 52);
            // 
            // CtmEwToolBtnsL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximumSize = new System.Drawing.Size(600, 60);
            this.MinimumSize = new System.Drawing.Size(600, 60);
            this.Name = "CtmEwToolBtnsL";
            this.Size = new System.Drawing.Size(600, 60);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
