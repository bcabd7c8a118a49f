/*
 * A fixed-size variant of CtmRvToolGuideBtnsS. Its setup replaces the images, positions and sizes
 * of the buttons it inherits. Minimum, maximum and current size are all 109×65, so layout cannot
 * resize it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Properties;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// ツールボタン（参照：大）
    /// </summary>
    public class CtmRvToolGuideBtnsM : CtmRvToolGuideBtnsS
    {
        private System.ComponentModel.IContainer components = null;
        
        public CtmRvToolGuideBtnsM()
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

        /// <summary>
        /// The buttons configured here are declared in the base class; only their appearance and
        /// placement change.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btnAdjutPalette
            // 
            this.btnAdjutPalette.BackgroundImage = global::LanveNor.Properties.Resources.X125_AdjPal_Stay;
            this.btnAdjutPalette.ImageClick = global::LanveNor.Properties.Resources.X125_AdjPal_Click;
            this.btnAdjutPalette.ImageNonActive = global::LanveNor.Properties.Resources.X125_AdjPal_nonActive;
            this.btnAdjutPalette.ImageRollover = global::LanveNor.Properties.Resources.X125_AdjPal_Rollover;
            this.btnAdjutPalette.ImageStay = global::LanveNor.Properties.Resources.X125_AdjPal_Stay;
            this.btnAdjutPalette.Location = new System.Drawing.Point(66, 4);
            this.btnAdjutPalette.Size = new System.Drawing.Size(38, 38);
            // 
            // btnGuide
            // 
            this.btnGuide.BackgroundImage = global::LanveNor.Properties.Resources.X125_DispGuide_Stay;
            this.btnGuide.ImageClick = global::LanveNor.Properties.Resources.X125_DispGuide_Click;
            this.btnGuide.ImageNonActive = global::LanveNor.Properties.Resources.X125_DispGuide_nonActive;
            this.btnGuide.ImageRollover = global::LanveNor.Properties.Resources.X125_DispGuide_Rollover;
            this.btnGuide.ImageStay = global::LanveNor.Properties.Resources.X125_DispGuide_Stay;
            this.btnGuide.Location = new System.Drawing.Point(27, 4);
            this.btnGuide.Size = new System.Drawing.Size(38, 38);
            // 
            // btnUpdateInfo
            // 
            this.btnUpdateInfo.FlatAppearance.BorderSize = 0;
            this.btnUpdateInfo.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnUpdateInfo.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnUpdateInfo.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnUpdateInfo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateInfo.Location = new System.Drawing.Point(1, 45);
            this.btnUpdateInfo.Size = new System.Drawing.Size(97, 21);
            this.btnUpdateInfo.clickImage = global::LanveNor.Properties.Resources.versionBt_M_3;
            this.btnUpdateInfo.nonactive = global::LanveNor.Properties.Resources.versionBt_M_1;
            this.btnUpdateInfo.onrolloverImage = global::LanveNor.Properties.Resources.versionBt_M_2;
            this.btnUpdateInfo.onStayImage = global::LanveNor.Properties.Resources.versionBt_M_1;
            this.btnUpdateInfo.rolloverImage = global::LanveNor.Properties.Resources.versionBt_M_2;
            this.btnUpdateInfo.stayImage = global::LanveNor.Properties.Resources.versionBt_M_1;
            this.btnUpdateInfo.imageSize = 2;
            this.btnUpdateInfo.UseCompatibleTextRendering = true;
            // 
            // CtmRvToolGuideBtnsM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.MaximumSize = new System.Drawing.Size(109, 65);
            this.MinimumSize = new System.Drawing.Size(109, 65);
            this.Name = "CtmRvToolGuideBtnsM";
            this.Size = new System.Drawing.Size(109, 65);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
