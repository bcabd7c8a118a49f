/*
 * Restyles the controls inherited from CtmRvToolGuideBtnsS when it is built, giving them X150
 * images and new bounds and locking the control at 112 by 80. It adds no controls of its own.
 */
namespace LanveNor.Ui.Control
{
    public class CtmRvToolGuideBtnsL : CtmRvToolGuideBtnsS
    {
        private System.ComponentModel.IContainer components;
        public CtmRvToolGuideBtnsL()
        {
            // Runs after the base constructor, so these settings override whatever the base gave
            // the inherited buttons.
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the local container only on an explicit dispose, and always passes on to
            // the base Dispose.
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
            // btnAdjutPalette
            // 
            btnAdjutPalette.BackgroundImage = global::LanveNor.Properties.Resources.X150_AdjPal_Stay;
            btnAdjutPalette.ImageClick = global::LanveNor.Properties.Resources.X150_AdjPal_Click;
            btnAdjutPalette.ImageNonActive = global::LanveNor.Properties.Resources.X150_AdjPal_nonActive;
            btnAdjutPalette.ImageRollover = global::LanveNor.Properties.Resources.X150_AdjPal_Rollover;
            btnAdjutPalette.ImageStay = global::LanveNor.Properties.Resources.X150_AdjPal_Stay;
            btnAdjutPalette.Location = new System.Drawing.Point(61, 4);
            btnAdjutPalette.Size = new System.Drawing.Size(44, 45);
            // 
            // btnGuide
            // 
            btnGuide.BackgroundImage = global::LanveNor.Properties.Resources.X150_DispGuide_Stay;
            btnGuide.ImageClick = global::LanveNor.Properties.Resources.X150_DispGuide_Click;
            btnGuide.ImageNonActive = global::LanveNor.Properties.Resources.X150_DispGuide_nonActive;
            btnGuide.ImageRollover = global::LanveNor.Properties.Resources.X150_DispGuide_Rollover;
            btnGuide.ImageStay = global::LanveNor.Properties.Resources.X150_DispGuide_Stay;
            btnGuide.Location = new System.Drawing.Point(17, 4);
            btnGuide.Size = new System.Drawing.Size(44, 45);
            // 
            // btnUpdateInfo
            // 
            btnUpdateInfo.FlatAppearance.BorderSize = 0;
            btnUpdateInfo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            btnUpdateInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            btnUpdateInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            btnUpdateInfo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            btnUpdateInfo.Location = new System.Drawing.Point(4, 52);
            btnUpdateInfo.Size = new System.Drawing.Size(97, 25);
            btnUpdateInfo.clickImage = global::LanveNor.Properties.Resources.versionBt_L_3;
            btnUpdateInfo.nonactive = global::LanveNor.Properties.Resources.versionBt_L_1;
            btnUpdateInfo.onrolloverImage = global::LanveNor.Properties.Resources.versionBt_L_2;
            btnUpdateInfo.onStayImage = global::LanveNor.Properties.Resources.versionBt_L_1;
            btnUpdateInfo.rolloverImage = global::LanveNor.Properties.Resources.versionBt_L_2;
            btnUpdateInfo.stayImage = global::LanveNor.Properties.Resources.versionBt_L_1;
            btnUpdateInfo.imageSize = 3;
            btnUpdateInfo.UseCompatibleTextRendering = true;
            // 
            // CtmRvToolGuideBtnsL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.MaximumSize = new System.Drawing.Size(112, 80);
            this.MinimumSize = new System.Drawing.Size(112, 80);
            this.Name = "CtmRvToolGuideBtnsL";
            this.Size = new System.Drawing.Size(110, 80);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
