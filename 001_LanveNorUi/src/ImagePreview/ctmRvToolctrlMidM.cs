/*
 * A variant of ctmRvToolctrlMidS with medium icons. The radio-button images and the group-box
 * background come from this class's resource file. It repositions the inherited controls and hides
 * ctmSppaSelector.
 */
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Properties;

namespace LanveNor.Ui.ImagePreview
{
    public class ctmRvToolctrlMidM : ctmRvToolctrlMidS
    {
        private System.ComponentModel.IContainer components = null;

        public ctmRvToolctrlMidM()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctmRvToolctrlMidM));
            this.ctmGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdButtonRight
            // 
            this.rdButtonRight.Location = new System.Drawing.Point(136, 2);
            this.rdButtonRight.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdButtonRight.SelectImage")));
            this.rdButtonRight.Size = new System.Drawing.Size(15, 14);
            // 
            // rdButtonCenter
            // 
            this.rdButtonCenter.Location = new System.Drawing.Point(69, 2);
            this.rdButtonCenter.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdButtonCenter.SelectImage")));
            this.rdButtonCenter.Size = new System.Drawing.Size(15, 14);
            // 
            // ctmGroupBox1
            // 
            this.ctmGroupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmGroupBox1.BackgroundImage")));
            this.ctmGroupBox1.Location = new System.Drawing.Point(109, 8);
            this.ctmGroupBox1.Size = new System.Drawing.Size(156, 38);
            // 
            // rdButtonLeft
            // 
            this.rdButtonLeft.Location = new System.Drawing.Point(2, 2);
            this.rdButtonLeft.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdButtonLeft.SelectImage")));
            this.rdButtonLeft.Size = new System.Drawing.Size(15, 14);
            // 
            // cmbSetting
            // 
            this.cmbSetting.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
            this.cmbSetting.Font = new System.Drawing.Font("Verdana", 9F);
            this.cmbSetting.IconSizeFix = true;
            this.cmbSetting.Location = new System.Drawing.Point(109, 45);
            this.cmbSetting.Size = new System.Drawing.Size(154, 21);
            // 
            // iconAuto
            // 
            this.iconAuto.BackgroundImage = global::LanveNor.Properties.Resources.X125_Auto_Str;
            this.iconAuto.Location = new System.Drawing.Point(173, 31);
            this.iconAuto.Size = new System.Drawing.Size(22, 8);
            // 
            // iconCustom
            // 
            this.iconCustom.BackgroundImage = global::LanveNor.Properties.Resources.X125_Cstm_Str;
            this.iconCustom.Location = new System.Drawing.Point(225, 31);
            this.iconCustom.Size = new System.Drawing.Size(37, 8);
            // 
            // iconX3F
            // 
            this.iconX3F.BackgroundImage = global::LanveNor.Properties.Resources.X125_X3F_Str;
            this.iconX3F.Location = new System.Drawing.Point(-1, 23);
            this.iconX3F.Size = new System.Drawing.Size(20, 8);
            // 
            // btnPltSave
            // 
            this.btnPltSave.BackgroundImage = global::LanveNor.Properties.Resources.x125_rawSave_Btn_Stay;
            this.btnPltSave.ImageClick = global::LanveNor.Properties.Resources.x125_rawSave_Btn_Click;
            this.btnPltSave.ImageNonActive = global::LanveNor.Properties.Resources.x125_rawSave_Btn_nonActive;
            this.btnPltSave.ImageRollover = global::LanveNor.Properties.Resources.x125_rawSave_Btn_Rollover;
            this.btnPltSave.ImageStay = global::LanveNor.Properties.Resources.x125_rawSave_Btn_Stay;
            this.btnPltSave.Location = new System.Drawing.Point(3, 3);
            this.btnPltSave.Size = new System.Drawing.Size(49, 49);
            // 
            // ctmSppaSelector
            // 
            this.ctmSppaSelector.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
            this.ctmSppaSelector.Location = new System.Drawing.Point(57, 10);
            this.ctmSppaSelector.Size = new System.Drawing.Size(53, 58);
            this.ctmSppaSelector.Visible = false;
            // 
            // ctmRvToolctrlMidM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
            this.Name = "ctmRvToolctrlMidM";
            this.Size = new System.Drawing.Size(288, 76);
            this.ctmGroupBox1.ResumeLayout(false);
            this.ctmGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
