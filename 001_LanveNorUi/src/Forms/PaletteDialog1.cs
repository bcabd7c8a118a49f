/*
 * Holds the first adjustment palette: ten panels are created as fields, registered with title keys
 * in the constructor, and opened or closed from two preference bitmasks, one for color and one for
 * monochrome. A set bit means closed, so PanelViewStatus is true when its bit is clear;
 * setPaletteStateColor and setPaletteStateMonochrome write the reverse back as separate boolean
 * preferences. Docking and undocking are passed to the owning ReviewWindow, and the remaining
 * members forward enable, tooltip and histogram calls to the panels and choose the tail control by
 * process mode.
 */
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>アドジャスメントパレット１</summary>
    public class PaletteDialog1 : CtmPaletteDialog
    {
        /// <summary>
        /// Set from the owner's answer when a drag completes, and also writable through IsDocking.
        /// </summary>
        private bool m_isDocking;
        private bool m_isRight;
        private System.ComponentModel.IContainer components;

        public AdjustModePanel PnlAdjustMode
        {
            get { return m_PnlAdjustMode; }
        }

        public ToneCurvePanel PnlToneCurve
        {
            get { return m_pnlToneCurve; }
        }

        public ColorModePanel PnlColorMode
        {
            get { return m_PnlColorMode; }
        }

        public TotalAdjustPanel PnlTotalAdjust
        {
            get { return m_PnlTotalAdjust; }
        }

        public WhiteBalancePanel PnlWhiteBalance
        {
            get { return m_PnlWhiteBalance; }
        }

        public ColorAdjustPanel PnlColorAdjust
        {
            get { return m_PnlColorAdjust; }
        }

        public bool IsDocking
        {
            get { return m_isDocking; }
            set { m_isDocking = value; }
        }

        public bool IsDockRight
        {
            get { return m_isRight; }
            set { m_isRight = value; }
        }

        public void setOriginalValue(EColorMode mode, EWhiteBalancePreset preset)
        {
            m_PnlColorMode.setOriginalValueColorMode(mode);
            m_PnlWhiteBalance.setsetOriginalValueWhiteBalance(preset);
        }

        public void setOriginalValueColorSlider(int slNum, int slDen)
        {
            m_PnlColorMode.setOriginalSliderValue(slNum, slDen);
        }

        public EColorModeDuoTone eOriginalValueDuoTone
        {
            set { m_PnlColorMode.eOriginalPreset = value; }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so every panel already exists when
        /// Add is called; the properties above return these same instances.
        /// </summary>
        private AdjustModePanel m_PnlAdjustMode = new AdjustModePanel();
        private ResidualNoisePanel m_pnlResidualNoise = new ResidualNoisePanel();
        private TotalAdjustPanel m_PnlTotalAdjust = new TotalAdjustPanel();
        private WhiteBalancePanel m_PnlWhiteBalance = new WhiteBalancePanel();
        private ColorModePanel m_PnlColorMode = new ColorModePanel();
        private ColorAdjustPanel m_PnlColorAdjust = new ColorAdjustPanel();
        private MonoTotalAdjustPanel m_PnlMonoTotalAdjust = new MonoTotalAdjustPanel();
        private MonoResidualNoisePanel m_pnlMonoResidualNoise = new MonoResidualNoisePanel();
        private MonoColorMixerPanel m_PnlMonoColorMixer = new MonoColorMixerPanel();
        private ToneCurvePanel m_pnlToneCurve = new ToneCurvePanel();

        public PaletteDialog1()
        {
            InitializeComponent();

            // Each panel is registered with a string key for its title; the color and monochrome
            // detail and adjust panels share the same keys.
            Add(m_PnlAdjustMode, "E_STR_ADJ_SETTING_TITLE");
            Add(m_pnlResidualNoise, "E_STR_ADJ_DETAIL_TITLE");
            Add(m_PnlTotalAdjust, "E_STR_ADJ_ADJUST_TITLE");
            Add(m_PnlWhiteBalance, "E_STR_ADJ_WB_TITLE");
            Add(m_PnlColorMode, "E_STR_ADJ_COLMODE_TITLE");
            Add(m_PnlColorAdjust, "E_STR_ADJ_CB_TITLE");
            Add(m_pnlMonoResidualNoise, "E_STR_ADJ_DETAIL_TITLE");
            Add(m_PnlMonoTotalAdjust, "E_STR_ADJ_ADJUST_TITLE");
            Add(m_PnlMonoColorMixer, "E_STR_ADJ_CMX_TITLE");
            Add(m_pnlToneCurve, "E_STR_ADJ_TONE_CURVE_TITLE");
            m_AdjustPalette1Dlg = this;

            // パネルの開閉状態を復元する
            uint paletteState = RevWindowPreference.uiPaletteState;
            // A panel starts open when its bit is clear; for example, a stored color state of 3
            // sets the 1 and 2 bits, so the adjust-mode and total-adjust panels start closed and
            // the other panels read from this mask start open.
            m_PnlAdjustMode.PanelViewStatus = (paletteState & 1u) == 0u;
            m_PnlTotalAdjust.PanelViewStatus = (paletteState & 2u) == 0u;
            m_pnlResidualNoise.PanelViewStatus = (paletteState & 80u) == 0u;
            m_PnlWhiteBalance.PanelViewStatus = (paletteState & 8u) == 0u;
            m_PnlColorMode.PanelViewStatus = (paletteState & 16u) == 0u;
            m_PnlColorAdjust.PanelViewStatus = (paletteState & 32u) == 0u;
            uint paletteStateBW = RevWindowPreference.uiPaletteStateBW;
            // Monochrome-only panels read the BW mask, while the shared adjust-mode panel is read
            // only from the color mask above.
            m_PnlMonoTotalAdjust.PanelViewStatus = (paletteStateBW & 2u) == 0u;
            m_pnlMonoResidualNoise.PanelViewStatus = (paletteStateBW & 48u) == 0u;
            m_PnlMonoColorMixer.PanelViewStatus = (paletteStateBW & 4u) == 0u;
            m_pnlToneCurve.PanelViewStatus = (paletteState & 512u) == 0u;
        }

        public void completeMoveEnd()
        {
            // Owner must be a ReviewWindow or the cast throws; the owner receives the screen
            // cursor position, and its bool result becomes m_isDocking.
            m_isDocking = ((LanveNor.ReviewWindow)Owner).completeAdjustPalette1Drag(Cursor.Position);
        }

        public void removeToFloatDialog()
        {
            ((LanveNor.ReviewWindow)Owner).removeAdjustPalette1Dialog();
        }

        public void setPaletteStateColor()
        {
            // Stores true for each closed panel, matching the bit meaning used at start-up; only
            // color-mode panels are written here, and monochrome ones go to their own flags below.
            RevWindowPreference.bAdjustMode = !m_PnlAdjustMode.PanelViewStatus;
            RevWindowPreference.bResidualNoise = !m_pnlResidualNoise.PanelViewStatus;
            RevWindowPreference.bTotalAdjust = !m_PnlTotalAdjust.PanelViewStatus;
            RevWindowPreference.bWhiteBalance = !m_PnlWhiteBalance.PanelViewStatus;
            RevWindowPreference.bColorMode = !m_PnlColorMode.PanelViewStatus;
            RevWindowPreference.bColorAdjust = !m_PnlColorAdjust.PanelViewStatus;
            RevWindowPreference.bToneCurve = !m_pnlToneCurve.PanelViewStatus;
        }

        public void setPaletteStateMonochrome()
        {
            RevWindowPreference.bAdjustModeMono = !m_PnlAdjustMode.PanelViewStatus;
            RevWindowPreference.bMonoResidualNoise = !m_pnlMonoResidualNoise.PanelViewStatus;
            RevWindowPreference.bTotalAdjustMono = !m_PnlMonoTotalAdjust.PanelViewStatus;
            RevWindowPreference.bMonoColorMixer = !m_PnlMonoColorMixer.PanelViewStatus;
        }

        public void setEnableTotalAdjust(bool enable)
        {
            // The same switch goes to both the color and monochrome total-adjust panels, so they
            // stay in step.
            m_PnlTotalAdjust.chkHlp_Enable(enable);
            m_PnlMonoTotalAdjust.chkHlp_Enable(enable);
        }

        /// <summary>
        /// The head control is always taken from the adjust-mode panel, which both processing modes
        /// use.
        /// </summary>
        public override System.Windows.Forms.Control HeadControl
        {
            get { return m_PnlAdjustMode.HeadControl; }
        }

        public override System.Windows.Forms.Control TailControl
        {
            get
            {
                // In color processing the tail is the color-adjust panel; otherwise it is the mono
                // color mixer.
                if (eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    return m_PnlColorAdjust.TailControl;
                }
                return m_PnlMonoColorMixer.TailControl;
            }
        }

        /// <summary>
        /// Rebuilds tooltips on these four panels only, through each panel's InitToolTips.
        /// </summary>
        public void ResetPanelToolTip()
        {
            m_pnlResidualNoise.InitToolTips();
            m_pnlMonoResidualNoise.InitToolTips();
            m_PnlTotalAdjust.InitToolTips();
            m_PnlMonoTotalAdjust.InitToolTips();
        }

        /// <summary>
        /// Hands the histogram bytes to the tone-curve panel; initCurveImage and
        /// setCurveImageUpdate then ask that panel to initialise or redraw it.
        /// </summary>
        public byte[] orgImageHistgram
        {
            set
            {
                if (m_pnlToneCurve != null)
                {
                    m_pnlToneCurve.orgImage = value;
                }
            }
        }

        public void initCurveImage()
        {
            m_pnlToneCurve.initHistgram();
        }

        public void setCurveImageUpdate()
        {
            m_pnlToneCurve.viewHistogram();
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
        /// Designer settings: a 253x262 client area with no automatic scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // PaletteDialog1
            //
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(253, 262);
            this.Name = "PaletteDialog1";
            this.ResumeLayout(false);
        }
    }
}
