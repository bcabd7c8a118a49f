/*
 * Shows one highlight-correction slider in a palette, with two captions under it and a hover tip.
 * Setting CapabilityData fixes the slider's range and step. Setting AdjustParam loads the current
 * value, denominator and field id, enables the panel only when that field is present, and makes
 * both captions follow the left arrow button's enabled state. Hover help uses two tooltips: tp is
 * owner-drawn and its popup is always cancelled, so it only acts as a trigger, while tp_Popup
 * opens showTp at the cursor over the arrow-and-slider strip and the shared MouseLeave handler
 * closes it once the cursor leaves that strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Properties;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    /// <summary>ハイライト補正パネル</summary>
    public class HighlightCorrectPanel : CtmPalettePanel
    {
        /// <summary>
        /// Trigger tooltip attached to the captions, the slider and the slider's children; it is
        /// rebuilt by InitToolTips and never displays itself because tp_Popup cancels every popup.
        /// </summary>
        private ToolTip tp;
        /// <summary>
        /// The tooltip that is actually displayed; it is non-null only while a tip is open, which
        /// stops tp_Popup from opening a second one.
        /// </summary>
        private ToolTip showTp;
        /// <summary>
        /// Strip in mltSlider client coordinates where a tip may open; it is computed once in the
        /// constructor.
        /// </summary>
        private Rectangle tpDispAreaRect;
        private StringTxtData txtData;
        /// <summary>
        /// Written only by the batchSetting setter, which has no getter.
        /// </summary>
        public bool m_batchSetting;
        private System.ComponentModel.IContainer components;
        public CtmAdjustSlider mltSlider;
        private LanveNor.Ui.Control.CtmShadowLabel lblLeft;
        private LanveNor.Ui.Control.CtmShadowLabel lblRight;

        public bool batchSetting
        {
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
        /// Copies only the numerators into the slider, in the order maximum, minimum, step, so the
        /// bounds share the numerator units of the value that AdjustParam loads.
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            set
            {
                try
                {
                    mltSlider.ctmMultiSlider.SliderMax = value.srHighlightCorrectionMax.slNum;
                    mltSlider.ctmMultiSlider.SliderMin = value.srHighlightCorrectionMin.slNum;
                    mltSlider.ctmMultiSlider.SliderStep = value.srHighlightCorrectionStep.slNum;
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
                    bool present = false;
                    // The assignment inside the condition makes Enabled equal to whether the
                    // highlight field is present; value, denominator and id are copied only in
                    // that case, so an absent field leaves the slider's previous value in place.
                    if (this.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srHighlightCorrection))
                    {
                        mltSlider.Den = value.srHighlightCorrection.slDen;
                        mltSlider.ctmMultiSlider.SliderValue = value.srHighlightCorrection.slNum;
                        mltSlider.Id = EAdjustmentParameters.E_FID_srHighlightCorrection;
                        present = true;
                    }
                    if (!present)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    // The captions copy the slider's left arrow button rather than the panel, so
                    // they follow the slider's own enabled state.
                    if (mltSlider.ctmMultiSlider.ctmButtonL.Enabled)
                    {
                        lblLeft.Enabled = true;
                        lblRight.Enabled = true;
                    }
                    else
                    {
                        lblLeft.Enabled = false;
                        lblRight.Enabled = false;
                    }
                    // Runs the inherited view update only after all enabled states are settled,
                    // then repaints.
                    paletteViewChange();
                    this.Invalidate();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// InitializeComponent must run first so that mltSlider and both labels exist before skins,
        /// texts and handlers are attached.
        /// </summary>
        public HighlightCorrectPanel()
        {
            InitializeComponent();

            mltSlider.ctmMultiSlider.ctmButtonL.BackgroundImage = Resources.ArrowBtnL_Guide_Stay;
            mltSlider.ctmMultiSlider.ctmButtonL.ImageClick = Resources.ArrowBtnL_Guide_click;
            mltSlider.ctmMultiSlider.ctmButtonL.ImageRollover = Resources.ArrowBtnL_Guide_rollover;
            mltSlider.ctmMultiSlider.ctmButtonL.ImageStay = Resources.ArrowBtnL_Guide_Stay;
            mltSlider.ctmMultiSlider.ctmButtonL.ImageNonActive = Resources.ArrowBtnL_Guide_NonActive;
            mltSlider.ctmMultiSlider.ctmButtonR.BackgroundImage = Resources.ArrowBtnR_Guide_Stay;
            mltSlider.ctmMultiSlider.ctmButtonR.ImageClick = Resources.ArrowBtnR_Guide_click;
            mltSlider.ctmMultiSlider.ctmButtonR.ImageRollover = Resources.ArrowBtnR_Guide_rollover;
            mltSlider.ctmMultiSlider.ctmButtonR.ImageStay = Resources.ArrowBtnR_Guide_Stay;
            mltSlider.ctmMultiSlider.ctmButtonR.ImageNonActive = Resources.ArrowBtnR_Guide_NonActive;
            mltSlider.ctmMultiSlider.CtmSliderBackimage = Resources.AdjSlider_Pal;
            mltSlider.ctmMultiSlider.ctmSlider.ZeroStart = true;

            lblLeft.Text = "E_STR_ADJ_HLC_NEUTRALIZE";
            lblRight.Text = "E_STR_ADJ_HLC_RESTORE";
            mltSlider.IsDefaultTabOder = false;

            // The width runs from the left arrow's X to the right arrow's right edge; for example,
            // a left arrow at X 0 and a 20-wide right arrow at X 190 give a 210-pixel strip that
            // starts at the multi-slider's location and is as tall as the right arrow.
            tpDispAreaRect = new Rectangle(
                new Point(mltSlider.ctmMultiSlider.Location.X, mltSlider.ctmMultiSlider.Location.Y),
                new Size(mltSlider.ctmMultiSlider.ctmButtonR.Location.X + mltSlider.ctmMultiSlider.ctmButtonR.Width - mltSlider.ctmMultiSlider.ctmButtonL.Location.X,
                         mltSlider.ctmMultiSlider.ctmButtonR.Height));
            // txtData must be loaded before InitToolTips, which reads txtData.Text for every
            // target.
            txtData = Utility.getStringTxt(StringTextEnums.E_STR_ADJ_HLC_TOOLTIP.ToString());
            InitToolTips();

            // MouseLeave is hooked on the same controls that InitToolTips gives a tip: the panel,
            // both captions, mltSlider, each direct child of mltSlider and, for a CtmMultiSlider
            // child, that child's own children. Leaving any of them can therefore close showTp.
            this.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            lblRight.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            lblLeft.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            mltSlider.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            for (int i = 0; i < mltSlider.Controls.Count; i++)
            {
                if (mltSlider.Controls[i] is LanveNor.Ui.Control.CtmMultiSlider)
                {
                    for (int j = 0; j < mltSlider.Controls[i].Controls.Count; j++)
                    {
                        mltSlider.Controls[i].Controls[j].MouseLeave += new EventHandler(ctl_CommonMouseLeave);
                    }
                }
                mltSlider.Controls[i].MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            }
            // Tooltips are released when the window handle is destroyed; Dispose below only
            // disposes components.
            this.HandleDestroyed += new EventHandler(HighlightCorrectPanel_HandleDestroyed);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Can be called again: an existing tp is deactivated and disposed before a new one is
        /// built, which is how the palette dialogs refresh tips.
        /// </summary>
        public void InitToolTips()
        {
            if (tp != null)
            {
                tp.Active = false;
                tp.Dispose();
                tp = null;
            }
            tp = new ToolTip();
            tp.InitialDelay = 1000;
            tp.ReshowDelay = 1000;
            tp.AutoPopDelay = 10000;
            tp.ShowAlways = false;
            // OwnerDraw combined with a Popup handler that always cancels means tp never paints;
            // its 1000 ms delay only decides when tp_Popup runs.
            tp.OwnerDraw = true;
            tp.Popup += new PopupEventHandler(tp_Popup);

            tp.SetToolTip(lblRight, txtData.Text);
            tp.SetToolTip(lblLeft, txtData.Text);
            tp.SetToolTip(mltSlider, txtData.Text);
            for (int i = 0; i < mltSlider.Controls.Count; i++)
            {
                if (mltSlider.Controls[i] is LanveNor.Ui.Control.CtmMultiSlider)
                {
                    for (int j = 0; j < mltSlider.Controls[i].Controls.Count; j++)
                    {
                        tp.SetToolTip(mltSlider.Controls[i].Controls[j], txtData.Text);
                    }
                }
                tp.SetToolTip(mltSlider.Controls[i], txtData.Text);
            }
        }

        private void tp_Popup(object sender, PopupEventArgs e)
        {
            // Cancels tp's own display, then opens showTp 20 pixels below the cursor for 10000 ms.
            // This happens only when the cursor, converted to the same mltSlider coordinates as
            // tpDispAreaRect, lies inside the strip and no tip is already open.
            e.Cancel = true;
            Point cursorPoint = mltSlider.PointToClient(Cursor.Position);
            if (tpDispAreaRect.Contains(new Point(cursorPoint.X, cursorPoint.Y)) && showTp == null)
            {
                showTp = new ToolTip();
                showTp.Show(txtData.Text, mltSlider, cursorPoint.X, cursorPoint.Y + 20, 10000);
            }
        }

        private void ctl_CommonMouseLeave(object sender, EventArgs e)
        {
            // Moving from one child control to another also raises MouseLeave, so the cursor
            // position decides. showTp is hidden, disposed and cleared only when the cursor is
            // outside the strip, and clearing it lets tp_Popup open a fresh tip next time.
            Point cursorPoint = mltSlider.PointToClient(Cursor.Position);
            if (!tpDispAreaRect.Contains(new Point(cursorPoint.X, cursorPoint.Y)))
            {
                if (showTp != null)
                {
                    showTp.Hide((System.Windows.Forms.Control)sender);
                    showTp.Active = false;
                    showTp.Dispose();
                }
                showTp = null;
            }
            // Turning tp off and back on leaves it active for the next hover over any of its
            // controls.
            if (tp != null)
            {
                tp.Active = false;
                tp.Active = true;
            }
        }

        /// <summary>
        /// Disposes both tooltips and nulls them, so a later MouseLeave or InitToolTips call sees
        /// null and skips or rebuilds them.
        /// </summary>
        private void HighlightCorrectPanel_HandleDestroyed(object sender, EventArgs e)
        {
            if (showTp != null)
            {
                showTp.Dispose();
                showTp = null;
            }
            if (tp != null)
            {
                tp.Dispose();
                tp = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the slider sits at (15,20) and both captions sit at Y 52 in a 236x92
        /// panel. Each SetChildIndex(…, 0) moves a control to the front, so the final z-order from
        /// front to back is lblRight, lblLeft, mltSlider, the open button, then the title label.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HighlightCorrectPanel));
            this.mltSlider = new CtmAdjustSlider();
            this.lblLeft = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblRight = new LanveNor.Ui.Control.CtmShadowLabel();
            this.SuspendLayout();
            //
            // BtnPaletteOpen
            //
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.BtnPaletteOpen.Image = (Image)resources.GetObject("BtnPaletteOpen.Image");
            this.BtnPaletteOpen.TabIndex = 0;
            //
            // mltSlider
            //
            this.mltSlider.AutoSize = true;
            this.mltSlider.BackColor = Color.Transparent;
            this.mltSlider.CbPaletteParam = null;
            this.mltSlider.CbPaletteParamBatch = null;
            this.mltSlider.Den = 0;
            this.mltSlider.Id = default(EAdjustmentParameters);
            this.mltSlider.Location = new Point(15, 20);
            this.mltSlider.Name = "mltSlider";
            this.mltSlider.Size = new Size(215, 45);
            this.mltSlider.TabIndex = 1;
            //
            // lblLeft
            //
            this.lblLeft.BackColor = Color.Transparent;
            this.lblLeft.Location = new Point(13, 52);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Shadow = true;
            this.lblLeft.Size = new Size(80, 15);
            this.lblLeft.TabStop = false;
            this.lblLeft.TextAlign = HorizontalAlignment.Left;
            this.lblLeft.TextColor = Color.FromArgb(255, 255, 255);
            this.lblLeft.TextFont = new Font("Verdana", 7f);
            //
            // lblRight
            //
            this.lblRight.BackColor = Color.Transparent;
            this.lblRight.Location = new Point(87, 52);
            this.lblRight.Name = "lblRight";
            this.lblRight.Shadow = true;
            this.lblRight.Size = new Size(110, 15);
            this.lblRight.TabStop = false;
            this.lblRight.TextAlign = HorizontalAlignment.Right;
            this.lblRight.TextColor = Color.FromArgb(255, 255, 255);
            this.lblRight.TextFont = new Font("Verdana", 7f);
            //
            // HighlightCorrectPanel
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.Controls.Add(this.lblRight);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.mltSlider);
            this.eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Name = "HighlightCorrectPanel";
            this.Size = new Size(236, 92);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.mltSlider, 0);
            this.Controls.SetChildIndex(this.lblLeft, 0);
            this.Controls.SetChildIndex(this.lblRight, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
