/*
 * Builds the vignetting correction palette, made of a lens-profile check box plus radius and
 * amount sliders, all driven by a separate logic object. The constructor gives the logic one
 * delegate per panel operation. Through these the logic enables controls, sets slider ranges,
 * values and parameter IDs, reads the check box and repaints. It also refreshes the palette view,
 * reports parameter changes and reads the profile switch held for capture reset. Capability data,
 * adjustment parameters and the process mode reach the logic through property setters. When the
 * panel is disposed, the links are removed and the logic is disposed as well.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using LanveNor.UiParts;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.UiParts;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// シェーディング補正パレット
    ///  
    /// </summary>
    public class VignettingCorrectionPanel : CtmPalettePanel
    {
        private CtmToolTip toolTip;
        private System.ComponentModel.IContainer components;
        private CtmAdjustSlider ctmAdjustSliderVignettingRadius;
        private CtmAdjustSlider ctmAdjustSliderVignettingAmount;
        private CtmCheckBox ckbLensProfile;
        /// <summary>
        /// Created by the field initializer, so it exists before InitializeComponent assigns
        /// eProcessMode through the setter below.
        /// </summary>
        private LanveNor.PaletteDialog.Logic.VignettingCorrectionPanelLogic logic = new LanveNor.PaletteDialog.Logic.VignettingCorrectionPanelLogic();
        /// <summary>
        /// EPaletteProcessMode プロパティ
        /// </summary>
        public new EPaletteProcessMode eProcessMode
        {
            get
            {
                return base.eProcessMode;
            }
            // Hides the base property so that every assignment through this type, including the
            // E_PROCESS_MODE_Both set in InitializeComponent, also updates the logic's mode.
            set
            {
                base.eProcessMode = value;
                logic.ProcessModeLogic = value;
            }
        }
        /// <summary>機材性能情報 プロパティ</summary>
        public override ClassDllCapabilityData CapabilityData 
        {
            // Write-only, and passed straight to the logic.
            set
            { 
                this.logic.CapabilityData = value; 
            }
        }
        /// <summary>調整パラメタ プロパティ</summary>
        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                // If the logic throws while taking the parameters, the exception is logged and not
                // rethrown.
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
        /// コンストラクタ
        /// </summary>
        public VignettingCorrectionPanel()
        {
            // Runs first so the check box and sliders exist before the logic is linked to them;
            // the check box is made unchecked before its handler is attached, so that initial
            // value never reaches the logic.
            InitializeComponent();

            //通知メッセージを受けるイベントの登録
            ckbLensProfile.CheckedChanged += logic.CkbLensProfile_CheckedChanged;
            // These assign rather than add, so each one replaces whatever delegate the logic held
            // in that slot, leaving one panel method per operation.
            logic.setEnablePanel = setEnablePanel;
            logic.setEnableAmountSlider = setEnableAmountSlider;
            logic.setEnableRadiusSlider = setEnableRadiusSlider;
            logic.setEnableLensProfileCheck = setEnableLensProfileCheck;
            logic.setCheckLensProfileCheck = setCheckLensProfileCheck;
            logic.setAmountSliderCapability = setAmountSliderCapability;
            logic.setRadiusSliderCapability = setRadiusSliderCapability;
            logic.setAmountSliderAdjustparam = setAmountSliderAdjustparam;
            logic.setRadiusSliderAdjustparam = setRadiusSliderAdjustparam;
            logic.setRadiusSliderId = setRadiusSliderId;
            logic.setAmountSliderId = setAmountSliderId;
            logic.getCheckLensProfileCheck = getCheckLensProfileCheck;
            logic.invalidate = invalidate;
            logic.paletteUpdate = paletteUpdate;
            logic.sendAdjustParamChangeMessage = sendAdjustParamChangeMessage;
            logic.getVignettingProfileSwitchExt = getVignettingProfileSwitchExt;
            //ツールチップ初期化
            InitToolTips();
            // Subscribes the private Dispose(object, EventArgs) overload, which therefore runs
            // when the Disposed event is raised.
            this.Disposed += new System.EventHandler(Dispose);
        }

        public void InitToolTips()
        {
            toolTip = new CtmToolTip();
            String _tmpStr = Utilities.Utility.getStringTxt(StringTextEnums.E_STR_ADJ_VC_TOOL.ToString()).Text;         
            this.toolTip.SetToolTip(this.ctmAdjustSliderVignettingAmount, _tmpStr);
            this.toolTip.SetToolTip(this.ctmAdjustSliderVignettingRadius, _tmpStr);
            this.toolTip.SetToolTip(this.ckbLensProfile, _tmpStr);
        }
        #region 破棄処理
        /// <summary>
        /// Removes every link set in the constructor, disposes the tooltip and the logic, then
        /// detaches itself from Disposed.
        /// </summary>
        private void Dispose(object sender, System.EventArgs e)
        {
            ckbLensProfile.CheckedChanged -= logic.CkbLensProfile_CheckedChanged;
            logic.setEnablePanel -= setEnablePanel;
            logic.setEnableAmountSlider -= setEnableAmountSlider;
            logic.setEnableRadiusSlider -= setEnableRadiusSlider;
            logic.setEnableLensProfileCheck -= setEnableLensProfileCheck;
            logic.setCheckLensProfileCheck -= setCheckLensProfileCheck;
            logic.setAmountSliderCapability -= setAmountSliderCapability;
            logic.setRadiusSliderCapability -= setRadiusSliderCapability;
            logic.setAmountSliderAdjustparam -= setAmountSliderAdjustparam;
            logic.setRadiusSliderAdjustparam -= setRadiusSliderAdjustparam;
            logic.setRadiusSliderId -= setRadiusSliderId;
            logic.setAmountSliderId -= setAmountSliderId;
            logic.getCheckLensProfileCheck -= getCheckLensProfileCheck;
            logic.invalidate -= invalidate;
            logic.paletteUpdate -= paletteUpdate;
            logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
            logic.getVignettingProfileSwitchExt -= getVignettingProfileSwitchExt;
            // ツールチップ破棄
            if (null != toolTip)
            {
                this.toolTip.Dispose();
                this.toolTip = null;
            }
            logic.Dispose();
            this.Disposed -= new System.EventHandler(Dispose);
        }

        private void setEnablePanel(bool enable)
        {
            this.Enabled = enable;
        }

        private void setEnableAmountSlider(bool enable)
        {
            this.ctmAdjustSliderVignettingAmount.Enabled = enable;
        }

        private void setEnableRadiusSlider(bool enable)
        {
            this.ctmAdjustSliderVignettingRadius.Enabled = enable;
        }

        private void setEnableLensProfileCheck(bool enable)
        {
            this.ckbLensProfile.Enabled = enable;
        }
        private void setCheckLensProfileCheck(bool value)
        {
            this.ckbLensProfile.Checked = value;
        }
        /// <summary>
        /// Arguments come in the order max, min, step; for example (100, 0, 1) gives an amount
        /// slider from 0 to 100 in steps of 1.
        /// </summary>
        private void setAmountSliderCapability(int max, int min, int step)
        {
            this.ctmAdjustSliderVignettingAmount.ctmMultiSlider.SliderMax = max;
            this.ctmAdjustSliderVignettingAmount.ctmMultiSlider.SliderMin = min;
            this.ctmAdjustSliderVignettingAmount.ctmMultiSlider.SliderStep = step;
        }

        private void setRadiusSliderCapability(int max, int min, int step)
        {
            this.ctmAdjustSliderVignettingRadius.ctmMultiSlider.SliderMax = max;
            this.ctmAdjustSliderVignettingRadius.ctmMultiSlider.SliderMin = min;
            this.ctmAdjustSliderVignettingRadius.ctmMultiSlider.SliderStep = step;
        }

        /// <summary>
        /// Splits a rational value across the slider: the denominator goes to Den and the numerator
        /// becomes the slider position, so 25/100 sets Den 100 and position 25.
        /// </summary>
        private void setAmountSliderAdjustparam(ClassAdjustmentParameters.SRATIONAL value)
        {
            this.ctmAdjustSliderVignettingAmount.Den = value.slDen;
            this.ctmAdjustSliderVignettingAmount.ctmMultiSlider.SliderValue = value.slNum;
        }

        private void setRadiusSliderAdjustparam(ClassAdjustmentParameters.SRATIONAL value)
        {
            this.ctmAdjustSliderVignettingRadius.Den = value.slDen;
            this.ctmAdjustSliderVignettingRadius.ctmMultiSlider.SliderValue = value.slNum;
        }

        /// <summary>
        /// Sets which adjustment parameter the radius slider stands for.
        /// </summary>
        private void setRadiusSliderId(EAdjustmentParameters value)
        {
            this.ctmAdjustSliderVignettingRadius.Id = value;
        }

        private void setAmountSliderId(EAdjustmentParameters value)
        {
            this.ctmAdjustSliderVignettingAmount.Id = value;
        }

        private bool getCheckLensProfileCheck()
        {
            return this.ckbLensProfile.Checked;
        }

        private void invalidate()
        {
            this.Invalidate();
        }

        private void paletteUpdate()
        {
            this.paletteViewChange();
        }

        /// <summary>
        /// Passes one parameter change to both palette callbacks, skipping any that is null.
        /// </summary>
        private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
        {
            this.CbPaletteParam?.Invoke(id, param);
            this.CbPaletteParamBatch?.Invoke(id, param);
        }

        /// <summary>
        /// Returns false when there is no review window or it holds no capture-reset parameters.
        /// Otherwise E_PROCESS_MODE_COLOR reads the color flag, and every other mode reads the
        /// monochrome flag.
        /// </summary>
        private bool getVignettingProfileSwitchExt(EProcessMode processMode)
        {
            if (reviewWindow == null || reviewWindow.AdjustParam_forCaptReset == null)
            {
                return false;
            }
            else if (processMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                return this.reviewWindow.AdjustParam_forCaptReset.bVignettingProfileSwitchColor;
            }
            else
            {
                return this.reviewWindow.AdjustParam_forCaptReset.bVignettingProfileSwitchMonochrome;
            }
        }
        #endregion
        /// <summary>
        /// Releases the designer container only when disposing explicitly, then lets the base class
        /// clean up; that cleanup raises Disposed, which runs the handler above.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both sliders start with Den 0 and the default parameter ID until setRadiusSliderId,
        /// setAmountSliderId and the Adjustparam setters change them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VignettingCorrectionPanel));
            this.ctmAdjustSliderVignettingRadius = new CtmAdjustSlider();
            this.ctmAdjustSliderVignettingAmount = new CtmAdjustSlider();
            this.ckbLensProfile = new CtmCheckBox();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen 
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
            this.BtnPaletteOpen.TabIndex = 0;
            // 
            // LblPaletteTilete 
            // 
            this.LblPaletteTilete.TabIndex = 1;
            this.LblPaletteTilete.TabStop = false;
            this.LblPaletteTilete.Text = "E_STR_ADJ_VC_TITLE";
            // 
            // ctmAdjustSliderVignettingRadius 
            // 
            this.ctmAdjustSliderVignettingRadius.AutoSize = true;
            this.ctmAdjustSliderVignettingRadius.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustSliderVignettingRadius.CbPaletteParam = null;
            this.ctmAdjustSliderVignettingRadius.CbPaletteParamBatch = null;
            this.ctmAdjustSliderVignettingRadius.Den = 0;
            this.ctmAdjustSliderVignettingRadius.Id = default(LanveNor.Common.EAdjustmentParameters);
            this.ctmAdjustSliderVignettingRadius.Location = new System.Drawing.Point(17, 45);
            this.ctmAdjustSliderVignettingRadius.Name = "ctmAdjustSliderVignettingRadius";
            this.ctmAdjustSliderVignettingRadius.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjustSliderVignettingRadius.TabIndex = 3;
            this.ctmAdjustSliderVignettingRadius.Text = "E_STR_ADJ_VC_RADIUS";
            // 
            // ctmAdjustSliderVignettingAmount 
            // 
            this.ctmAdjustSliderVignettingAmount.AutoSize = true;
            this.ctmAdjustSliderVignettingAmount.BackColor = System.Drawing.Color.Transparent;
            this.ctmAdjustSliderVignettingAmount.CbPaletteParam = null;
            this.ctmAdjustSliderVignettingAmount.CbPaletteParamBatch = null;
            this.ctmAdjustSliderVignettingAmount.Den = 0;
            this.ctmAdjustSliderVignettingAmount.Id = default(LanveNor.Common.EAdjustmentParameters);
            this.ctmAdjustSliderVignettingAmount.Location = new System.Drawing.Point(17, 81);
            this.ctmAdjustSliderVignettingAmount.Name = "ctmAdjustSliderVignettingAmount";
            this.ctmAdjustSliderVignettingAmount.Size = new System.Drawing.Size(212, 37);
            this.ctmAdjustSliderVignettingAmount.TabIndex = 4;
            this.ctmAdjustSliderVignettingAmount.Text = "E_STR_ADJ_VC_AMOUNT";
            // 
            // ckbLensProfile 
            // 
            this.ckbLensProfile.AutoSize = true;
            this.ckbLensProfile.BackColor = System.Drawing.Color.Transparent;
            this.ckbLensProfile.Checked = false;
            this.ckbLensProfile.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.ckbLensProfile.Location = new System.Drawing.Point(21, 29);
            this.ckbLensProfile.Name = "ckbLensProfile";
            this.ckbLensProfile.Size = new System.Drawing.Size(101, 16);
            this.ckbLensProfile.TabIndex = 2;
            this.ckbLensProfile.Text = "E_STR_ADJ_VC_PROFILE";
            // 
            // this
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ckbLensProfile);
            this.Controls.Add(this.ctmAdjustSliderVignettingAmount);
            this.Controls.Add(this.ctmAdjustSliderVignettingRadius);
            this.eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_Both;
            this.Name = "VignettingCorrectionPanel";
            this.Size = new System.Drawing.Size(236, 153);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.ckbLensProfile, 0);
            this.Controls.SetChildIndex(this.ctmAdjustSliderVignettingRadius, 0);
            this.Controls.SetChildIndex(this.ctmAdjustSliderVignettingAmount, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
