using System;
using System.Windows.Forms;
using System.ComponentModel;

using LanveNor.Ui;
using System.Drawing;
using LanveNor.Manager;
using LanveNor.Ui.Control;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Palette panel for the mono processing mode; it adds one check box to the open button and
    /// title label inherited from CtmPalettePanel.
    /// </summary>
    public class GhostMonoPanel : CtmPalettePanel
    {
        public bool m_batchSetting;
        private System.ComponentModel.IContainer components;
        protected Ui.Control.CtmCheckBox chkGCC;
        private bool chkGccStatus = true;

        public GhostMonoPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the designer container first, then lets the base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Each SetChildIndex call moves its control to index 0, so after the three calls chkGCC is
        /// frontmost, then the title label, then the open button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GhostColorPanel));
            this.chkGCC = new Ui.Control.CtmCheckBox();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 1;
            // 
            // chkGCC
            // 
            this.chkGCC.BackColor = System.Drawing.Color.Transparent;
            this.chkGCC.Checked = false;
            this.chkGCC.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.chkGCC.Location = new System.Drawing.Point(18, 30);
            this.chkGCC.Name = "chkGCC";
            this.chkGCC.Size = new System.Drawing.Size(167, 15);
            this.chkGCC.TabIndex = 2;
            this.chkGCC.Text = "E_STR_ADJ_GHOST_ENABLE";
            this.chkGCC.CheckedChanged += new Ui.Control.CtmCheckBox.CheckBoxEventHandler(this.chkGCC_CheckedChanged);
            // 
            // GhostMonoPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.chkGCC);
            this.Name = "GhostMonoPanel";
            this.eProcessMode = Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.Size = new System.Drawing.Size(239, 92);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.chkGCC, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }		
        
        #endregion
        
        /// <summary>
        /// EGhostColorControl의 id를 반환
        /// </summary>
        protected EAdjustmentParameters eCkbGccId
        {
            get;
            set;
        }

        /// <summary>
        /// 상위 폼에서 설정을 위한 셋 
        /// </summary>
        public bool batchSetting
        {
            // Write-only: the value goes both to m_batchSetting and to the inherited setting
            // member before reFormat runs.
            set
            {
                m_batchSetting = value;
                setting = value;
                reFormat();
            }
        }

        public void reFormat()
        {
        }

        /// <summary>
        /// The setter keeps nothing, so assigned capability data has no effect on this panel.
        /// </summary>
        public override Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            set
            {
            }
        }

        public override Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
        {
            set
            {
            }
        }

        protected void chkGCC_CheckedChanged(Object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
        }
    }
}
