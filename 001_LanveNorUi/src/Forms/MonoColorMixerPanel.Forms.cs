using System;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// モノクロ カラーミキサーパレット(Windows Forms)
    /// </summary>
    /// <remarks>
    /// The colour space graph in colour mixing mode sets how much red, green and blue go into the
    /// monochrome image (usColorMixingRed/Green/Blue). The graph reports the three gains under
    /// E_FID_usColorMixingBlue, which AdjustPaletteModifyControl writes as one triple.
    /// </remarks>
    public class MonoColorMixerPanel : CtmPalettePanel
    {
        /// <summary>一括設定画面の設定かどうか</summary>
        public bool m_batchSetting = false;

        private System.ComponentModel.IContainer components;
        private CtmColorAdjust ctmColorAdjust;
        private CtmCmnButton btnReset;
        private Label labelMix;

        /// <summary>一括設定画面の設定かどうか</summary>
        public bool batchSetting
        {
            set
            {
                m_batchSetting = value;
                // Both flags stay equal. btnReset_Click passes m_batchSetting to Reset.
                setting = value;
            }
        }

        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                // Any exception is dropped, so limits set before the failing step stay and
                // paletteViewChange is not called.
                try
                {
                    // AdjustParam divides by these maxima and compares against them, so they need
                    // to be set before parameters arrive. A maximum of 0 gives an infinite or NaN
                    // gain in the double division.
                    ctmColorAdjust.usColorAdjustRedMax = value.usColorMixingRedMax;
                    ctmColorAdjust.usColorAdjustRedMin = value.usColorMixingRedMin;
                    ctmColorAdjust.usColorAdjustGreenMax = value.usColorMixingGreenMax;
                    ctmColorAdjust.usColorAdjustGreenMin = value.usColorMixingGreenMin;
                    ctmColorAdjust.usColorAdjustBlueMax = value.usColorMixingBlueMax;
                    ctmColorAdjust.usColorAdjustBlueMin = value.usColorMixingBlueMin;

                    // パレット開閉動作に紐づく制御
                    paletteViewChange();
                }
                catch (Exception)
                {
                }
            }
        }

        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    // The panel is usable only when red, green and blue are all present.
                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usColorMixingRed) &&
                        SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usColorMixingGreen) &&
                        SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usColorMixingBlue))
                    {
                        ctmColorAdjust.Enabled = true;

                        // The graph is moved only when an incoming channel differs from the graph's
                        // gain times that channel's maximum.
                        if ((value.usColorMixingRed.CompareTo((UInt16)(ctmColorAdjust.RGB.R * ctmColorAdjust.usColorAdjustRedMax)) != 0) ||
                            (value.usColorMixingGreen.CompareTo((UInt16)(ctmColorAdjust.RGB.G * ctmColorAdjust.usColorAdjustGreenMax)) != 0) ||
                            (value.usColorMixingBlue.CompareTo((UInt16)(ctmColorAdjust.RGB.B * ctmColorAdjust.usColorAdjustBlueMax)) != 0))
                        {
                            // Capture reset values are stored before SetGrayBalance, so a later
                            // reset with no review window returns to these incoming values.
                            ctmColorAdjust.usColorAdjustCaptResetRed = value.usColorMixingRed;
                            ctmColorAdjust.usColorAdjustCaptResetGreen = value.usColorMixingGreen;
                            ctmColorAdjust.usColorAdjustCaptResetBlue = value.usColorMixingBlue;
                            ctmColorAdjust.SetGrayBalance(new FColorFloat(
                                (double)value.usColorMixingRed / ctmColorAdjust.usColorAdjustRedMax,
                                (double)value.usColorMixingGreen / ctmColorAdjust.usColorAdjustGreenMax,
                                (double)value.usColorMixingBlue / ctmColorAdjust.usColorAdjustBlueMax));
                        }

                        ctmColorAdjust.Id = EAdjustmentParameters.E_FID_usColorMixingBlue;
                        labelMix.Text = ctmColorAdjust.GetFilterString();
                        this.Enabled = true;
                    }
                    else
                    {
                        // When any channel is missing, the graph keeps its last position but is
                        // disabled.
                        ctmColorAdjust.Enabled = false;
                        this.Enabled = false;
                    }

                    // パレット開閉動作に紐づく制御
                    paletteViewChange();
                    this.Invalidate();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// タブコントロール値を返す
        /// </summary>
        public override System.Windows.Forms.Control TailControl
        {
            get
            {
                // When PanelViewStatus is true, the tab order ends at the header; otherwise it
                // ends at the reset button.
                if (PanelViewStatus == true)
                {
                    return this.HeadControl;
                }
                return btnReset;
            }
        }

        public MonoColorMixerPanel()
            : base()
        {
            InitializeComponent();
            // Keeps labelMix in step with every change made on the graph.
            ctmColorAdjust.valueChanged += new CtmColorAdjust.ValueChangedHandler(HandleValueChanged);
        }

        /// <summary>
        /// カラーミキシングを標準に戻す
        /// </summary>
        public void Reset()
        {
            // Always passes true, whatever m_batchSetting holds.
            ctmColorAdjust.Reset(true);
            labelMix.Text = ctmColorAdjust.GetFilterString();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // With no review window, the capture reset values stay as AdjustParam last stored
            // them.
            if (reviewWindow != null)
            {
                ctmColorAdjust.usColorAdjustCaptResetRed = reviewWindow.AdjustParam_forCaptReset.usColorMixingRed;
                ctmColorAdjust.usColorAdjustCaptResetGreen = reviewWindow.AdjustParam_forCaptReset.usColorMixingGreen;
                ctmColorAdjust.usColorAdjustCaptResetBlue = reviewWindow.AdjustParam_forCaptReset.usColorMixingBlue;
            }
            ctmColorAdjust.Reset(m_batchSetting);
            labelMix.Text = ctmColorAdjust.GetFilterString();
        }

        private void HandleValueChanged(object sender, EventArgs e)
        {
            labelMix.Text = ctmColorAdjust.GetFilterString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ctmColorAdjust = new LanveNor.Ui.UiParts.CtmColorAdjust();
            this.btnReset = new LanveNor.Ui.Control.CtmCmnButton();
            this.labelMix = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.ForeColor = System.Drawing.Color.White;
            this.LblPaletteTilete.TabIndex = 1;
            this.LblPaletteTilete.Text = "E_STR_ADJ_CMX_TITLE";
            // 
            // ctmColorAdjust
            // 
            this.ctmColorAdjust.BackColor = System.Drawing.Color.Transparent;
            this.ctmColorAdjust.CbPaletteParam = null;
            this.ctmColorAdjust.CbPaletteParamBatch = null;
            this.ctmColorAdjust.Id = default(EAdjustmentParameters);
            this.ctmColorAdjust.Location = new System.Drawing.Point(122, 33);
            this.ctmColorAdjust.Name = "ctmColorAdjust";
            this.ctmColorAdjust.Size = new System.Drawing.Size(98, 98);
            this.ctmColorAdjust.TabIndex = 2;
            this.ctmColorAdjust.EnableColorMixing = true;
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.bSeton = false;
            this.btnReset.clickImage = global::LanveNor.Properties.Resources.Universal_Btn_click;
            this.btnReset.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Location = new System.Drawing.Point(11, 107);
            this.btnReset.Name = "btnReset";
            this.btnReset.nonactive = global::LanveNor.Properties.Resources.Universal_Btn_stay;
            this.btnReset.rolloverImage = global::LanveNor.Properties.Resources.Universal_Btn_rollover;
            this.btnReset.Size = new System.Drawing.Size(108, 24);
            this.btnReset.stayImage = global::LanveNor.Properties.Resources.Universal_Btn_stay;
            this.btnReset.TabIndex = 4;
            this.btnReset.Text = "E_STR_ADJ_ADJUST_RESET";
            this.btnReset.Universal = true;
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // labelMix
            // 
            this.labelMix.ForeColor = System.Drawing.Color.White;
            this.labelMix.Location = new System.Drawing.Point(10, 87);
            this.labelMix.Name = "labelMix";
            this.labelMix.Size = new System.Drawing.Size(109, 15);
            this.labelMix.TabIndex = 3;
            this.labelMix.Text = "0";
            this.labelMix.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // MonoColorMixerPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelMix);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.ctmColorAdjust);
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO;
            this.Name = "MonoColorMixerPanel";
            this.Size = new System.Drawing.Size(236, 143);
            this.Controls.SetChildIndex(this.ctmColorAdjust, 0);
            this.Controls.SetChildIndex(this.btnReset, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.labelMix, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
