/*
 * A labelled adjustment slider that stacks two slider controls at the same spot, a normal one and
 * a "709" half-slider that starts hidden, and reads whichever one is visible. Each value change
 * from either slider is packed into an AdjustChangeParam and sent, tagged with Id, to the batch
 * callback if one is set, otherwise to the single callback. The value label then shows the slider
 * value divided by Den with one decimal. Den should be set before values are shown.
 */
using LanveNor.Common;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// Slider
    /// </summary>
    public class CtmPartialRangeSlider : UserControl
    {
        #region != Properties =======================================

        /// <summary>
        /// Tag to identify a slider
        /// </summary>
        private EAdjustmentParameters m_Id = 0;

        /// <summary>
        /// The virsion to which the image adjustment cassette is conveyed （Single scenario）
        /// </summary>
        private cbClassPaletteParamChange m_CbPaletteParam = null;

        /// <summary>
        /// The version to which the image adjustment cassette is conveyed （Batch processing scenario）
        /// </summary>
        private cbClassPaletteParamChangeBatch m_CbPaletteParamBatch = null;

        /// <summary>
        /// 表示用小数スケール
        /// </summary>
        private int m_Den = 0;

        #endregion === Properties ===================================

        #region != Accessor =========================================

        /// <summary>   
        /// Obtain/Set the slider identification.
        /// </summary>
        public EAdjustmentParameters Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
            }
        }

        /// <summary>   
        /// Get/Set denominator（Example）divide 10.0 as 100 and represent it）
        /// </summary>
        public int Den
        {
            get
            {
                return m_Den;
            }
            set
            {
                m_Den = value;
                // The 709 slider is hidden at construction, so the normal slider's value is used
                // until something shows it; e.g. value 7 with Den 10 gives "0.7".
                if(ctmMultiSlider709.Visible == false)
                {
                    this.lblAdjustValue.Text = (((float)ctmMultiSlider.ctmSlider.Value / (float)m_Den)).ToString("0.0");
                }
                else
                {
                    this.lblAdjustValue.Text = (((float)ctmMultiSlider709.ctmSlider.Value / (float)m_Den)).ToString("0.0");
                }
                
                // Asks for a repaint so the new label text is drawn over the transparent
                // background.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Invoked when the value of the Enabled property has changed.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // The value label is hidden while the control is disabled. Both sliders get the new
            // state, visible or not, so switching between them keeps it.
            this.lblAdjustValue.Visible = this.Enabled;
            this.ctmMultiSlider.CtmMultSliderenabled = this.Enabled;
            this.ctmMultiSlider709.CtmMultSliderenabled = this.Enabled;
            this.Invalidate();

            // The base call comes last so EnabledChanged handlers see the children already
            // updated.
            base.OnEnabledChanged(e);
        }
        /// <summary>
        /// Get/Set image adjustment cassette （Single scenario）
        /// </summary>
        public cbClassPaletteParamChange CbPaletteParam
        {
            get
            {
                return m_CbPaletteParam;
            }
            set
            {
                m_CbPaletteParam = value;
            }
        }
        /// <summary>
        /// Get/Set image adjustment cassette （Batch processing scenario）
        /// </summary>
        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get
            {
                return m_CbPaletteParamBatch;
            }
            set
            {
                m_CbPaletteParamBatch = value;
            }
        }

        /// <summary>
        /// These attributes put Text in the designer's property grid and serialize it, so a title
        /// set in the designer reaches the title label.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("Gets or sets Text")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return this.lblAdjustTitle.Text;
            }
            set
            {
                // base.Text is kept in step even though the getter reads the label.
                base.Text = value;
                this.lblAdjustTitle.Text = value;
            }
        }

        /// <summary>
        /// indicate tabOder is default or not.
        /// </summary>
        bool isDefaultTabOder = true;

        /// <summary>
        /// indicate tabOder is default or not.
        /// </summary>
        public bool IsDefaultTabOder
        {
            set
            {
                // Write-only; the tab order is pushed to both sliders only when the value actually
                // changes.
                if (this.isDefaultTabOder != value)
                {
                    this.isDefaultTabOder = value;
                    this.SetTabOrder();
                }
            }
        }

        #endregion === Accessor =========================================

        #region //-- == Methods Imprementation ==

        /// <summary>
        /// Constructor
        /// </summary>
        public CtmPartialRangeSlider()
        {
            InitializeComponent();

            // The style must allow transparent back colours before BackColor is set to
            // Transparent, since WinForms rejects that colour otherwise.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;

            // Both sliders share one handler, and it reads the visible slider rather than the
            // sender.
            ctmMultiSlider.ctmSlider.ValueChanged    += new EventHandler(this.ctmSlider_ValueChanged);
            ctmMultiSlider709.ctmSlider.ValueChanged += new EventHandler(this.ctmSlider_ValueChanged);

            // Starts at "0.0" because no value change has fired yet and Den may still be 0.
            this.lblAdjustValue.Text = "0.0";// Configure in advance 0.0
        }

        /// <summary>
        /// Call "SetTabOrder" in each users control.
        /// </summary>
        private void SetTabOrder()
        {
            ctmMultiSlider.SetTabOrder(this.isDefaultTabOder);
            ctmMultiSlider709.SetTabOrder(this.isDefaultTabOder);
        }

        /// <summary>
        /// Slider changed events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmSlider_ValueChanged(object sender, EventArgs e)
        {
            // The batch callback takes precedence: with both set, only the batch one is called.
            // With neither set, only the label is updated.
            if (m_CbPaletteParamBatch != null)
            {// Batch processing scenario
                AdjustChangeParam Param = new AdjustChangeParam();

                // Reads the 709 slider whenever it is shown.
                if (ctmMultiSlider709.Visible == false)// Non -709 outbreaks
                {
                    Param.iValue = this.ctmMultiSlider.ctmSlider.Value;
                }
                else
                {
                    Param.iValue = this.ctmMultiSlider709.ctmSlider.Value;
                }

                this.CbPaletteParamBatch(this.Id, Param);
                // The parameter is disposed as soon as the callback returns, so the callback must
                // not keep it.
                Param.Dispose();
            }
            else if (m_CbPaletteParam != null)
            {// Single scenario
                AdjustChangeParam Param = new AdjustChangeParam();

                if (ctmMultiSlider709.Visible == false)// Non -709 outbreaks
                {
                    Param.iValue = this.ctmMultiSlider.ctmSlider.Value;
                }
                else
                {
                    Param.iValue = this.ctmMultiSlider709.ctmSlider.Value;
                }

                this.CbPaletteParam(this.Id, Param);
                Param.Dispose();
            }

            // The label update runs whether or not a callback was called; e.g. value 25 with Den
            // 10 shows "2.5".
            if (ctmMultiSlider709.Visible == true)// 709 case
            {
                this.lblAdjustValue.Text = (((float)ctmMultiSlider709.ctmSlider.Value / (float)m_Den)).ToString("0.0");
            }
            else
            {
                this.lblAdjustValue.Text = (((float)ctmMultiSlider.ctmSlider.Value / (float)m_Den)).ToString("0.0");
            }
            
            this.Invalidate();
        }

        #endregion === Methods Implimentation ==

        #region Window Forms Design

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Public so owning code can reach the inner ctmSlider and switch which slider is visible.
        /// </summary>
        public CtmMultiSlider ctmMultiSlider;
        public CtmHalfSlider ctmMultiSlider709;
        public CtmShadowLabel lblAdjustTitle;
        private CtmShadowLabel lblAdjustValue;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for the design part. 
        /// Do not use code edit to change the content of the method.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAdjustValue     = new CtmShadowLabel();
            this.lblAdjustTitle     = new CtmShadowLabel();
            this.ctmMultiSlider     = new CtmMultiSlider();
            this.ctmMultiSlider709  = new CtmHalfSlider();
            this.SuspendLayout();
            //
            // lblAdjustValue
            //
            this.lblAdjustValue.BackColor   = System.Drawing.Color.Transparent;
            this.lblAdjustValue.Location    = new System.Drawing.Point(176, 16);
            this.lblAdjustValue.Name        = "lblAdjustValue";
            this.lblAdjustValue.Shadow      = true;
            this.lblAdjustValue.Size        = new System.Drawing.Size(30, 16);
            this.lblAdjustValue.TabStop     = false;
            this.lblAdjustValue.TextAlign   = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblAdjustValue.TextColor   = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblAdjustValue.TextFont    = new System.Drawing.Font("Verdana", 7F);
            //
            // lblAdjustTitle
            //
            this.lblAdjustTitle.BackColor   = System.Drawing.Color.Transparent;
            this.lblAdjustTitle.Location    = new System.Drawing.Point(22, 0);
            this.lblAdjustTitle.Name        = "lblAdjustTitle";
            this.lblAdjustTitle.Shadow      = true;
            this.lblAdjustTitle.Size        = new System.Drawing.Size(150, 16);
            this.lblAdjustTitle.TabStop     = false;
            this.lblAdjustTitle.TextAlign   = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblAdjustTitle.TextColor   = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblAdjustTitle.TextFont    = new System.Drawing.Font("Verdana", 7F);
            //
            // ctmMultiSlider
            //
            this.ctmMultiSlider.BackColor                = System.Drawing.Color.Transparent;
            this.ctmMultiSlider.CtmButtonLclickImage     = global::LanveNor.Properties.Resources.Slider_Minus_Pal_click;
            this.ctmMultiSlider.CtmButtonLnonactive      = global::LanveNor.Properties.Resources.Slider_Minus_Pal_NonActive;
            this.ctmMultiSlider.CtmButtonLrolloverImage  = global::LanveNor.Properties.Resources.Slider_Minus_Pal_rollover;
            this.ctmMultiSlider.CtmButtonLstayImage      = global::LanveNor.Properties.Resources.Slider_Minus_Pal_Stay;
            this.ctmMultiSlider.CtmButtonRclickImage     = global::LanveNor.Properties.Resources.Slider_Plus_Pal_click;
            this.ctmMultiSlider.CtmButtonRnonactive      = global::LanveNor.Properties.Resources.Slider_Plus_Pal_NonActive;
            this.ctmMultiSlider.CtmButtonRrolloverImage  = global::LanveNor.Properties.Resources.Slider_Plus_Pal_rollover;
            this.ctmMultiSlider.CtmButtonRstayImage      = global::LanveNor.Properties.Resources.Slider_Plus_Pal_Stay;
            this.ctmMultiSlider.CtmSliderBackimage       = global::LanveNor.Properties.Resources.AdjSlider_Pal;
            this.ctmMultiSlider.Location                 = new System.Drawing.Point(0, 15);
            this.ctmMultiSlider.Name                     = "ctmMultiSlider";
            this.ctmMultiSlider.Size                     = new System.Drawing.Size(175, 19);
            this.ctmMultiSlider.SliderMax                = 10;
            this.ctmMultiSlider.SliderMin                = 0;
            this.ctmMultiSlider.SliderSideMargin         = 0;
            this.ctmMultiSlider.SliderStep               = 5;
            this.ctmMultiSlider.SliderValue              = 0;
            this.ctmMultiSlider.TabIndex                 = 0;
            //
            // ctmMultiSlider709
            //
            this.ctmMultiSlider709.BackColor                = System.Drawing.Color.Transparent;
            this.ctmMultiSlider709.CtmButtonLclickImage     = global::LanveNor.Properties.Resources.Slider_Minus_Pal_click;
            this.ctmMultiSlider709.CtmButtonLnonactive      = global::LanveNor.Properties.Resources.Slider_Minus_Pal_NonActive;
            this.ctmMultiSlider709.CtmButtonLrolloverImage  = global::LanveNor.Properties.Resources.Slider_Minus_Pal_rollover;
            this.ctmMultiSlider709.CtmButtonLstayImage      = global::LanveNor.Properties.Resources.Slider_Minus_Pal_Stay;
            this.ctmMultiSlider709.CtmButtonRclickImage     = global::LanveNor.Properties.Resources.Slider_Plus_Pal_click;
            this.ctmMultiSlider709.CtmButtonRnonactive      = global::LanveNor.Properties.Resources.Slider_Plus_Pal_NonActive;
            this.ctmMultiSlider709.CtmButtonRrolloverImage  = global::LanveNor.Properties.Resources.Slider_Plus_Pal_rollover;
            this.ctmMultiSlider709.CtmButtonRstayImage      = global::LanveNor.Properties.Resources.Slider_Plus_Pal_Stay;
            this.ctmMultiSlider709.CtmSliderBackimage       = global::LanveNor.Properties.Resources.adjslider_pal_709;
            this.ctmMultiSlider709.Location                 = new System.Drawing.Point(0, 15);
            this.ctmMultiSlider709.Name                     = "ctmMultiSlider";
            this.ctmMultiSlider709.Size                     = new System.Drawing.Size(175, 19);
            this.ctmMultiSlider709.SliderMax                = 10;
            this.ctmMultiSlider709.SliderMin                = 0;
            this.ctmMultiSlider709.SliderSideMargin         = 0;
            this.ctmMultiSlider709.SliderStep               = 5;
            this.ctmMultiSlider709.SliderValue              = 0;
            this.ctmMultiSlider709.TabIndex                 = 0;
            this.ctmMultiSlider709.ctmSlider.LimitMinimumValue = 0;
            this.ctmMultiSlider709.Hide();
            //
            // CtmPartialRangeSlider
            //
            this.AutoScaleMode  = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize       = true;
            this.Controls.Add(this.ctmMultiSlider);
            this.Controls.Add(this.ctmMultiSlider709);
            this.Controls.Add(this.lblAdjustValue);
            this.Controls.Add(this.lblAdjustTitle);
            this.DoubleBuffered = true;
            this.Name           = "CtmAdjustSlider";
            this.Size           = new System.Drawing.Size(290, 63);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
