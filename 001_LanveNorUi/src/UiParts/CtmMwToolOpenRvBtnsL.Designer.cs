using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.UiParts
{
    public class CtmMwToolOpenRvBtnsL : CtmMwToolOpenRvBtnsM
    {
        public CtmMwToolOpenRvBtnsL()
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
            // btnReview
            // 
            this.btnReview.BackgroundImage = global::LanveNor.Properties.Resources.X150_Review_stay;
            this.btnReview.ImageClick = global::LanveNor.Properties.Resources.X150_Review_click;
            this.btnReview.ImageNonActive = global::LanveNor.Properties.Resources.X150_Review_non_active;
            this.btnReview.ImageRollover = global::LanveNor.Properties.Resources.X150_Review_rollover;
            this.btnReview.ImageStay = global::LanveNor.Properties.Resources.X150_Review_stay;
            
            this.btnReview.Location = new System.Drawing.Point(14, 4);
            this.btnReview.Size= new System.Drawing.Size(52, 52);
            // 
            // btnNReview
            // 
            this.btnNReview.BackgroundImage = global::LanveNor.Properties.Resources.X150_Open_New_Stay;
            this.btnNReview.ImageClick = global::LanveNor.Properties.Resources.X150_Open_New_Click;
            this.btnNReview.ImageNonActive = global::LanveNor.Properties.Resources.X150_Open_New_non_active;
            this.btnNReview.ImageRollover = global::LanveNor.Properties.Resources.X150_Open_New_rollover;
            this.btnNReview.ImageStay = global::LanveNor.Properties.Resources.X150_Open_New_Stay;
            
            this.btnNReview.Location = new System.Drawing.Point(66, 4);
            this.btnNReview.Size = new System.Drawing.Size(52, 52);
            // 
            // btnUpdateInfo
            // 
            this.btnUpdateInfo.FlatAppearance.BorderSize = 0;
            this.btnUpdateInfo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateInfo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            this.btnUpdateInfo.Location = new System.Drawing.Point(124, 17);
            this.btnUpdateInfo.Size = new System.Drawing.Size(97, 25);

            this.btnUpdateInfo.clickImage = global::LanveNor.Properties.Resources.versionBt_L_3;
            this.btnUpdateInfo.nonactive = global::LanveNor.Properties.Resources.versionBt_L_1;
            this.btnUpdateInfo.onrolloverImage = global::LanveNor.Properties.Resources.versionBt_L_2;
            this.btnUpdateInfo.onStayImage = global::LanveNor.Properties.Resources.versionBt_L_1;
            this.btnUpdateInfo.rolloverImage = global::LanveNor.Properties.Resources.versionBt_L_2;
            this.btnUpdateInfo.stayImage = global::LanveNor.Properties.Resources.versionBt_L_1;
            this.btnUpdateInfo.imageSize = 3;
            this.btnUpdateInfo.UseCompatibleTextRendering = true;
            // 
            // CtmMwToolOpenRvBtnsL
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.MaximumSize = new Size(230, 62);
            this.MinimumSize = new Size(230, 62);
            this.Name = "CtmMwToolOpenRvBtnsL";
            this.Size = new Size(230, 62);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
