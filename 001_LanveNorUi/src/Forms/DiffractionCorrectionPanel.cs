/*
 * Builds a palette panel with one diffraction-correction check box and hands its behaviour to a
 * separate logic object. The box's CheckedChanged goes straight to the logic. The logic calls back
 * through delegates the panel adds, so it can read and set the box, enable the panel, repaint,
 * change the palette view and pass parameter changes to the panel's callbacks. Capability data,
 * adjustment parameters and the process mode reach the logic through property setters. The links
 * are made in the constructor after the controls exist and removed when the window handle is
 * destroyed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.UiParts;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 回折補正パネル
    ///  
    /// </summary>
    public class DiffractionCorrectionPanel : CtmPalettePanel
    {
        private CtmToolTip toolTip;
        private System.ComponentModel.IContainer components;
        private CtmCheckBox ckbDiffractionCorrection;
        /// <summary>
        /// The field initializer creates this before the constructor body runs, so it already
        /// exists when InitializeComponent assigns eProcessMode and the setter forwards that value
        /// here.
        /// </summary>
        private LanveNor.PaletteDialog.Logic.DiffractionCorrectionPanelLogic logic = new LanveNor.PaletteDialog.Logic.DiffractionCorrectionPanelLogic();
        // 機材性能情報
        public override ClassDllCapabilityData CapabilityData
        {
            // Write-only; if the logic throws while taking the value, the exception is logged and
            // swallowed, so the caller never sees it.
            set
            {
                try
                {
                    logic.CapabilityData = value;
                }
                catch (Exception ex)
                {
                    LanveNor.Common.LanveNorUtility.Log(ex.ToString(), false);
                }
            }
        }
        // 調整パラメタ
        public override ClassAdjustmentParameters AdjustParam
        {
            // Same pattern as CapabilityData: a failure inside the logic is logged, not rethrown.
            set
            {
                try
                {
                    logic.AdjustParam = value;
                }
                catch (Exception ex)
                {
                    LanveNor.Common.LanveNorUtility.Log(ex.ToString(), false);
                }
            }
        }

        /// <summary>
        /// EPaletteProcessMode
        /// </summary>
        public new EPaletteProcessMode eProcessMode
        {
            get
            {
                return base.eProcessMode;
            }
            // Hides the base property so every assignment made through this type also updates the
            // logic's mode; InitializeComponent's assignment of E_PROCESS_MODE_Both therefore
            // reaches the logic during construction.
            set
            {
                base.eProcessMode = value;
                logic.ProcessModeLogic = value;
            }
        }
        /// <summary>コンストラクタ</summary>
        public DiffractionCorrectionPanel()
        {
            // Must come first because it creates the check box, and its initial Checked = false is
            // set before the handler below is attached, so that value is never reported to the
            // logic.
            InitializeComponent();

            ckbDiffractionCorrection.CheckedChanged += logic.DiffractionCorrection_CheckedChanged;
            logic.paletteViewChange += PaletteViewChange;
            logic.setPaletteEnable += setPaletteEnable;
            logic.invalidate += invalidate;
            logic.getDiffractionCorrectionCheckBoxEnable += getDiffractionCorrectionCheckBoxEnable;
            logic.getDiffractionCorrectionCheckBoxCheckd += getDiffractionCorrectionCheckBoxCheckd;
            logic.setDiffractionCorrectionCheckBoxEnable += setDiffractionCorrectionCheckBoxEnable;
            logic.setDiffractionCorrectionCheckBoxChecked += setDiffractionCorrectionCheckBoxChecked;
            logic.sendAdjustParamChangeMessage += sendAdjustParamChangeMessage;
            // ツールチップ初期化
            InitToolTips();
            // The handle-destroyed handler undoes every subscription made above.
            this.HandleDestroyed += new EventHandler(DiffractionCorrectionPanel_HandleDestroyed);
        }

        public void InitToolTips()
        {
            toolTip = new CtmToolTip();
            // The tooltip text is looked up by the enum member's name, not by its numeric value.
            String _tmpStr = Utility.getStringTxt(StringTextEnums.E_STR_ADJ_DC_ON.ToString()).Text;
            this.toolTip.SetToolTip(this.ckbDiffractionCorrection, _tmpStr);
        }

        /// <summary>
        /// Disposes the tooltip, then detaches this handler, the check box handler and every logic
        /// callback, so the logic can no longer call into this panel.
        /// </summary>
        private void DiffractionCorrectionPanel_HandleDestroyed(object sender, System.EventArgs e)
        {
            if (this.toolTip != null)
            {
                this.toolTip.Dispose();
                this.toolTip = null;
            }
            this.HandleDestroyed -= new EventHandler(DiffractionCorrectionPanel_HandleDestroyed);
            ckbDiffractionCorrection.CheckedChanged -= logic.DiffractionCorrection_CheckedChanged;
            logic.paletteViewChange -= PaletteViewChange;
            logic.setPaletteEnable -= setPaletteEnable;
            logic.invalidate -= invalidate;
            logic.getDiffractionCorrectionCheckBoxEnable -= getDiffractionCorrectionCheckBoxEnable;
            logic.getDiffractionCorrectionCheckBoxCheckd -= getDiffractionCorrectionCheckBoxCheckd;
            logic.setDiffractionCorrectionCheckBoxEnable -= setDiffractionCorrectionCheckBoxEnable;
            logic.setDiffractionCorrectionCheckBoxChecked -= setDiffractionCorrectionCheckBoxChecked;
            logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
        }

        private void PaletteViewChange()
        {
            this.paletteViewChange();
        }

        private void setPaletteEnable(bool enable)
        {
            this.Enabled = enable;
        }

        private void invalidate()
        {
            this.Invalidate();
        }
        private bool getDiffractionCorrectionCheckBoxEnable()
        {
            return this.ckbDiffractionCorrection.Enabled;
        }

        private bool getDiffractionCorrectionCheckBoxCheckd()
        {
            return this.ckbDiffractionCorrection.Checked;
        }

        private void setDiffractionCorrectionCheckBoxEnable(bool enable)
        {
            this.ckbDiffractionCorrection.Enabled = enable;
        }

        private void setDiffractionCorrectionCheckBoxChecked(bool value)
        {
            this.ckbDiffractionCorrection.Checked = value;
        }

        /// <summary>
        /// Passes one parameter change to both palette callbacks, skipping either if it is null,
        /// then repaints the panel.
        /// </summary>
        private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
        {
            this.CbPaletteParam?.Invoke(id, param);
            this.CbPaletteParamBatch?.Invoke(id, param);
            this.Invalidate();
        }

        #region パレットの部品の初期化

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on explicit disposal, before the base class
            // does its own cleanup.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 画面部品の初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiffractionCorrectionPanel));
            this.ckbDiffractionCorrection = new CtmCheckBox();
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
            // ckbDiffractionCorrection 
            // 
            this.ckbDiffractionCorrection.BackColor = System.Drawing.Color.Transparent;
            this.ckbDiffractionCorrection.Checked = false;
            this.ckbDiffractionCorrection.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ckbDiffractionCorrection.Location = new System.Drawing.Point(18, 30);
            this.ckbDiffractionCorrection.Name = "ckbDiffractionCorrection";
            this.ckbDiffractionCorrection.Size = new System.Drawing.Size(167, 15);
            this.ckbDiffractionCorrection.TabIndex = 2;
            this.ckbDiffractionCorrection.Text = "E_STR_ADJ_DC_ON";
            // 
            // this 
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Controls.Add(this.ckbDiffractionCorrection);
            this.Name = "DiffractionCorrectionPanel";
            this.eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_Both;
            this.Size = new System.Drawing.Size(239, 92);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.ckbDiffractionCorrection, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
