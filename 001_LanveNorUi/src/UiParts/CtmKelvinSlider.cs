/*
 * A palette slider for colour temperature: InitializeComponent builds a title label, a value label
 * and a multi-slider, and the constructor then hooks the inner slider's ValueChanged. Each value
 * change goes to the batch callback if one is set, otherwise to the single callback, and in either
 * case ends by rewriting the kelvin label. Id is passed unchanged with every callback, so the
 * owning palette must set it before the slider is moved.
 */
using System;
using System.Windows.Forms;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// 色温度(ケルビン)スライダー
    /// </summary>
    /// <remarks>
    /// The slider value is the colour temperature in kelvin; the label beside it shows it as
    /// "5500K". A change of the value is reported through the palette callbacks under Id, as
    /// CtmAdjustSlider does.
    /// </remarks>
    public class CtmKelvinSlider : System.Windows.Forms.UserControl
    {
        private LanveNor.Common.EAdjustmentParameters m_Id;
        private LanveNor.cbClassPaletteParamChange m_CbPaletteParam;
        private LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;
        private int m_Den;
        private System.ComponentModel.IContainer components;
        public LanveNor.Ui.Control.CtmMultiSlider ctmMultiSlider;
        public LanveNor.Ui.Control.CtmShadowLabel lblAdjustTitle;
        public LanveNor.Ui.Control.CtmShadowLabel lblKelvinValue;

        public LanveNor.Common.EAdjustmentParameters Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public int Den
        {
            get { return m_Den; }
            set { m_Den = value; }
        }

        public LanveNor.cbClassPaletteParamChange CbPaletteParam
        {
            get { return m_CbPaletteParam; }
            set { m_CbPaletteParam = value; }
        }

        public LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get { return m_CbPaletteParamBatch; }
            set { m_CbPaletteParamBatch = value; }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // Reads the title label rather than base.Text; the setter keeps both in step.
            get { return lblAdjustTitle.Text; }
            set
            {
                base.Text = value;
                lblAdjustTitle.Text = value;
            }
        }

        public CtmKelvinSlider()
        {
            InitializeComponent();
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = System.Drawing.Color.Transparent;
            // Subscribed after InitializeComponent, so the slider values set there reach no
            // callback and leave the kelvin label empty until setKelvinLabel or the first change.
            ctmMultiSlider.ctmSlider.ValueChanged += new System.EventHandler(ctmSlider_ValueChanged);
        }

        /// <summary>
        /// ケルビン値の表示
        /// </summary>
        /// <param name="kelvin">色温度</param>
        public void setKelvinLabel(int kelvin)
        {
            // The value is written as it comes, with no range check or grouping; for example, 5500
            // gives "5500K".
            lblKelvinValue.Text = kelvin.ToString() + "K";
            Invalidate();
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            // The inner slider follows this control's enabled state before the base raises
            // EnabledChanged.
            ctmMultiSlider.CtmMultSliderenabled = this.Enabled;
            Invalidate();
            base.OnEnabledChanged(e);
        }

        private void ctmSlider_ValueChanged(object sender, System.EventArgs e)
        {
            // The batch callback wins: if both callbacks are set, only the batch one is called. If
            // neither is set, only the label changes.
            if (m_CbPaletteParamBatch != null)
            {
                // A new parameter object is made for each change and disposed once the callback
                // returns, so a callback must not keep it.
                LanveNor.Ui.AdustPalette.AdjustChangeParam cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
                cParam.iValue = ctmMultiSlider.ctmSlider.Value;
                CbPaletteParamBatch(Id, cParam);
                cParam.Dispose();
            }
            else if (m_CbPaletteParam != null)
            {
                LanveNor.Ui.AdustPalette.AdjustChangeParam cParam = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
                cParam.iValue = ctmMultiSlider.ctmSlider.Value;
                CbPaletteParam(Id, cParam);
                cParam.Dispose();
            }
            // The label shows the raw slider value, updated after the callbacks have run.
            setKelvinLabel(ctmMultiSlider.ctmSlider.Value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblKelvinValue = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblAdjustTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmMultiSlider = new LanveNor.Ui.Control.CtmMultiSlider();
            this.SuspendLayout();
            // 
            // lblKelvinValue
            // 
            this.lblKelvinValue.BackColor = System.Drawing.Color.Transparent;
            this.lblKelvinValue.Location = new System.Drawing.Point(156, 16);
            this.lblKelvinValue.Name = "lblKelvinValue";
            this.lblKelvinValue.Shadow = true;
            this.lblKelvinValue.Size = new System.Drawing.Size(48, 16);
            this.lblKelvinValue.TabStop = false;
            this.lblKelvinValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblKelvinValue.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblKelvinValue.TextFont = new System.Drawing.Font("Verdana", 7f);
            // 
            // lblAdjustTitle
            // 
            this.lblAdjustTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblAdjustTitle.Location = new System.Drawing.Point(22, 0);
            this.lblAdjustTitle.Name = "lblAdjustTitle";
            this.lblAdjustTitle.Shadow = true;
            this.lblAdjustTitle.Size = new System.Drawing.Size(130, 16);
            this.lblAdjustTitle.TabStop = false;
            this.lblAdjustTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblAdjustTitle.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblAdjustTitle.TextFont = new System.Drawing.Font("Verdana", 7f);
            // 
            // ctmMultiSlider
            // 
            this.ctmMultiSlider.BackColor = System.Drawing.Color.Transparent;
            this.ctmMultiSlider.CtmButtonLclickImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_click;
            this.ctmMultiSlider.CtmButtonLnonactive = global::LanveNor.Properties.Resources.Slider_Minus_Pal_NonActive;
            this.ctmMultiSlider.CtmButtonLrolloverImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_rollover;
            this.ctmMultiSlider.CtmButtonLstayImage = global::LanveNor.Properties.Resources.Slider_Minus_Pal_Stay;
            this.ctmMultiSlider.CtmButtonRclickImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_click;
            this.ctmMultiSlider.CtmButtonRnonactive = global::LanveNor.Properties.Resources.Slider_Plus_Pal_NonActive;
            this.ctmMultiSlider.CtmButtonRrolloverImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_rollover;
            this.ctmMultiSlider.CtmButtonRstayImage = global::LanveNor.Properties.Resources.Slider_Plus_Pal_Stay;
            this.ctmMultiSlider.CtmSliderBackimage = global::LanveNor.Properties.Resources.AdjSlider_Pal;
            this.ctmMultiSlider.Location = new System.Drawing.Point(0, 15);
            this.ctmMultiSlider.Name = "ctmMultiSlider";
            this.ctmMultiSlider.Size = new System.Drawing.Size(155, 19);
            this.ctmMultiSlider.SliderMax = 10;
            this.ctmMultiSlider.SliderMin = 0;
            this.ctmMultiSlider.SliderSideMargin = 0;
            this.ctmMultiSlider.SliderStep = 5;
            this.ctmMultiSlider.SliderValue = 0;
            this.ctmMultiSlider.TabIndex = 0;
            // 
            // CtmKelvinSlider
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.ctmMultiSlider);
            this.Controls.Add(this.lblKelvinValue);
            this.Controls.Add(this.lblAdjustTitle);
            this.DoubleBuffered = true;
            this.Name = "CtmKelvinSlider";
            this.Size = new System.Drawing.Size(204, 39);
            this.ResumeLayout(false);
        }
    }
}
