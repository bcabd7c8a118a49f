/*
 * Restyles the controls inherited from ctmRvToolctrlMidS for large icons. It moves the radio
 * buttons, group box, combos and icons and loads X150 images. One radio image comes from this
 * class's own resource file instead of the shared resources.
 */
namespace LanveNor.Ui.Control
{
    public class ctmRvToolctrlMidL : ctmRvToolctrlMidS
    {
        private System.ComponentModel.IContainer components;
        public ctmRvToolctrlMidL()
        {
            // The group box layout is suspended and resumed around these changes.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctmRvToolctrlMidL));
            ctmGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdButtonRight
            // 
            rdButtonRight.Location = new System.Drawing.Point(162, 2);
            rdButtonRight.SelectImage = global::LanveNor.Properties.Resources.X150_Select_cstm;
            rdButtonRight.Size = new System.Drawing.Size(17, 16);
            // 
            // rdButtonCenter
            // 
            rdButtonCenter.Location = new System.Drawing.Point(82, 2);
            rdButtonCenter.SelectImage = global::LanveNor.Properties.Resources.X150_Select_Auto;
            rdButtonCenter.Size = new System.Drawing.Size(17, 16);
            // 
            // ctmGroupBox1
            // 
            ctmGroupBox1.BackgroundImage = global::LanveNor.Properties.Resources.X150_SelecterBar_rv;
            ctmGroupBox1.Location = new System.Drawing.Point(129, 8);
            ctmGroupBox1.Size = new System.Drawing.Size(186, 42);
            // 
            // rdButtonLeft
            // 
            rdButtonLeft.Location = new System.Drawing.Point(2, 2);
            rdButtonLeft.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdButtonLeft.SelectImage")));
            rdButtonLeft.Size = new System.Drawing.Size(15, 14);
            // 
            // cmbSetting
            // 
            cmbSetting.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE;
            cmbSetting.Font = new System.Drawing.Font("Verdana", 9F);
            cmbSetting.IconSizeFix = true;
            cmbSetting.Location = new System.Drawing.Point(128, 52);
            cmbSetting.Size = new System.Drawing.Size(184, 28);
            // 
            // iconAuto
            // 
            iconAuto.BackgroundImage = global::LanveNor.Properties.Resources.X150_Auto_Str;
            iconAuto.Location = new System.Drawing.Point(200, 32);
            iconAuto.Size = new System.Drawing.Size(33, 14);
            // 
            // iconCustom
            // 
            iconCustom.BackgroundImage = global::LanveNor.Properties.Resources.X150_Cstm_Str;
            iconCustom.Location = new System.Drawing.Point(266, 34);
            iconCustom.Size = new System.Drawing.Size(47, 14);
            // 
            // iconX3F
            // 
            iconX3F.BackgroundImage = global::LanveNor.Properties.Resources.X150_X3F_Str;
            iconX3F.Location = new System.Drawing.Point(-2, 25);
            iconX3F.Size = new System.Drawing.Size(28, 14);
            // 
            // btnPltSave
            // 
            btnPltSave.BackgroundImage = global::LanveNor.Properties.Resources.x150_rawSave_Btn_Stay;
            btnPltSave.ImageClick = global::LanveNor.Properties.Resources.x150_rawSave_Btn_Click;
            btnPltSave.ImageNonActive = global::LanveNor.Properties.Resources.x150_rawSave_Btn_nonActive;
            btnPltSave.ImageRollover = global::LanveNor.Properties.Resources.x150_rawSave_Btn_Rollover;
            btnPltSave.ImageStay = global::LanveNor.Properties.Resources.x150_rawSave_Btn_Stay;
            btnPltSave.Location = new System.Drawing.Point(3, 3);
            btnPltSave.Size = new System.Drawing.Size(58, 57);
            // 
            // ctmSppaSelector
            // 
            ctmSppaSelector.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE;
            ctmSppaSelector.Location = new System.Drawing.Point(68, 9);
            ctmSppaSelector.Size = new System.Drawing.Size(53, 76);
            // 
            // ctmRvToolctrlMidL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE;
            this.Name = "ctmRvToolctrlMidL";
            this.Size = new System.Drawing.Size(319, 90);
            ctmGroupBox1.ResumeLayout(false);
            ctmGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
