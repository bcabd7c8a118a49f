/*
 * Holds the second adjustment palette: thirteen correction panels, for color and monochrome, are
 * created as fields, registered with title keys, and opened or closed from the color and BW
 * preference bitmasks, where a clear bit means open. setPaletteStateColor and
 * setPaletteStateMonochrome store the reverse as booleans, and the shading, vignetting, distortion
 * and diffraction panels have a separate flag for each mode. Drag completion and undocking go
 * through the owning ReviewWindow, and the remaining members forward enable and tooltip calls and
 * pick head and tail controls by process mode.
 */
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>アドジャスメントパレット２</summary>
    public class PaletteDialog2 : CtmPaletteDialog
    {
        private bool m_isDocking;
        private bool m_isRight;
        private System.ComponentModel.IContainer components;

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

        /// <summary>
        /// These are initialized before the constructor body runs, so Add receives live panels.
        /// </summary>
        private HighlightCorrectPanel m_PnlHighlightCorrect = new HighlightCorrectPanel();
        private NoiseReductPanel m_pnlNoiseReduct = new NoiseReductPanel();
        private ChromaticAberratePanel m_pnlChromaticAberrate = new ChromaticAberratePanel();
        private DistortionPanel m_pnlDistortion = new DistortionPanel();
        private DiffractionCorrectionPanel m_pnlColorDiffraction = new DiffractionCorrectionPanel();
        private ColorShadingPanel m_pnlColorShadingColor = new ColorShadingPanel();
        private VignettingCorrectionPanel m_pnlVignettingCorrection = new VignettingCorrectionPanel();
        private FringeCorrectPanel m_pnlFringeCorrect = new FringeCorrectPanel();
        private GhostColorPanel m_pnlGhostColor = new GhostColorPanel();
        private MonoFilmGrainPanel m_PnlMonoFilmGrain = new MonoFilmGrainPanel();
        private MonoNoiseReductPanel m_pnlMonoNoiseReduct = new MonoNoiseReductPanel();
        private MonoVignettingEffectPanel m_pnlMonoShadeff = new MonoVignettingEffectPanel();
        private MonoTorningPanel m_pnlMonoTorning = new MonoTorningPanel();

        public PaletteDialog2()
        {
            InitializeComponent();

            // Color and monochrome noise reduction share one title key.
            Add(m_PnlHighlightCorrect, "E_STR_ADJ_HLC_TITLE");
            Add(m_pnlNoiseReduct, "E_STR_ADJ_NR_TITLE");
            Add(m_PnlMonoFilmGrain, "E_STR_ADJ_FLMGRN_TITLE");
            Add(m_pnlMonoNoiseReduct, "E_STR_ADJ_NR_TITLE");
            Add(m_pnlMonoShadeff, "E_STR_ADJ_SHADEFF_TITLE");
            Add(m_pnlDistortion, "E_STR_ADJ_DISTORTION_TITLE");
            Add(m_pnlChromaticAberrate, "E_STR_ADJ_CA_TITLE");
            Add(m_pnlColorDiffraction, "E_STR_ADJ_DC_TITLE");
            Add(m_pnlVignettingCorrection, "E_STR_ADJ_VC_TITLE");
            Add(m_pnlColorShadingColor, "E_STR_ADJ_COLOR_SHADING_TITLE");
            Add(m_pnlFringeCorrect, "E_STR_ADJ_FC_TITLE");
            Add(m_pnlGhostColor, "E_STR_ADJ_GHOST_TITLE");
            Add(m_pnlMonoTorning, "E_STR_ADJ_TONING_TITLE");
            m_AdjustPalette2Dlg = this;

            // パネルの開閉状態を復元する
            uint paletteState = RevWindowPreference.uiPaletteState;
            // A panel starts open when its bit is clear; for example, a color state of 4 closes
            // only the highlight panel among those read from this mask.
            m_PnlHighlightCorrect.PanelViewStatus = (paletteState & 4u) == 0u;
            m_pnlNoiseReduct.PanelViewStatus = (paletteState & 64u) == 0u;
            m_pnlChromaticAberrate.PanelViewStatus = (paletteState & 128u) == 0u;
            m_pnlFringeCorrect.PanelViewStatus = (paletteState & 256u) == 0u;
            m_pnlGhostColor.PanelViewStatus = (paletteState & 48u) == 0u;
            m_pnlColorShadingColor.PanelViewStatus = (paletteState & 1024u) == 0u;
            m_pnlVignettingCorrection.PanelViewStatus = (paletteState & 2048u) == 0u;
            m_pnlDistortion.PanelViewStatus = (paletteState & 4096u) == 0u;
            m_pnlColorDiffraction.PanelViewStatus = (paletteState & 8192u) == 0u;
            uint paletteStateBW = RevWindowPreference.uiPaletteStateBW;
            m_PnlMonoFilmGrain.PanelViewStatus = (paletteStateBW & 8u) == 0u;
            m_pnlMonoNoiseReduct.PanelViewStatus = (paletteStateBW & 128u) == 0u;
            m_pnlMonoShadeff.PanelViewStatus = (paletteStateBW & 32u) == 0u;
            m_pnlMonoTorning.PanelViewStatus = (paletteStateBW & 64u) == 0u;
            m_pnlColorShadingColor.PanelViewStatus = (paletteStateBW & 256u) == 0u;
            m_pnlVignettingCorrection.PanelViewStatus = (paletteStateBW & 512u) == 0u;
            m_pnlDistortion.PanelViewStatus = (paletteStateBW & 1024u) == 0u;
            m_pnlColorDiffraction.PanelViewStatus = (paletteStateBW & 2048u) == 0u;
        }

        public void completeMoveEnd()
        {
            // Owner must be a ReviewWindow or the cast throws; its bool answer for the current
            // cursor position becomes m_isDocking.
            m_isDocking = ((LanveNor.ReviewWindow)Owner).completeAdjustPalette2Drag(Cursor.Position);
        }

        public void removeToFloatDialog()
        {
            ((LanveNor.ReviewWindow)Owner).removeAdjustPalette2Dialog();
        }

        public void setPaletteStateColor()
        {
            // Writes true for each closed panel into the color flags; the shading, vignetting,
            // distortion and diffraction panels are written again under monochrome flags by
            // setPaletteStateMonochrome.
            RevWindowPreference.bHighlightCorrect = !m_PnlHighlightCorrect.PanelViewStatus;
            RevWindowPreference.bNoiseReduct = !m_pnlNoiseReduct.PanelViewStatus;
            RevWindowPreference.bChromaticAberrate = !m_pnlChromaticAberrate.PanelViewStatus;
            RevWindowPreference.bFringeCorrect = !m_pnlFringeCorrect.PanelViewStatus;
            RevWindowPreference.bGhostColor = !m_pnlGhostColor.PanelViewStatus;
            RevWindowPreference.bColorShading = !m_pnlColorShadingColor.PanelViewStatus;
            RevWindowPreference.bColorVignetting = !m_pnlVignettingCorrection.PanelViewStatus;
            RevWindowPreference.bColorDistortioning = !m_pnlDistortion.PanelViewStatus;
            RevWindowPreference.bColorDiffractioning = !m_pnlColorDiffraction.PanelViewStatus;
        }

        public void setPaletteStateMonochrome()
        {
            RevWindowPreference.bMonoFilmGrain = !m_PnlMonoFilmGrain.PanelViewStatus;
            RevWindowPreference.bMonoNoiseReduct = !m_pnlMonoNoiseReduct.PanelViewStatus;
            RevWindowPreference.bMonoShadeff = !m_pnlMonoShadeff.PanelViewStatus;
            RevWindowPreference.bMonoTorning = !m_pnlMonoTorning.PanelViewStatus;
            RevWindowPreference.bColorShadingMono = !m_pnlColorShadingColor.PanelViewStatus;
            RevWindowPreference.bMonoVignetting = !m_pnlVignettingCorrection.PanelViewStatus;
            RevWindowPreference.bMonoDistortioning = !m_pnlDistortion.PanelViewStatus;
            RevWindowPreference.bMonoDiffractioning = !m_pnlColorDiffraction.PanelViewStatus;
        }

        public void setEnableHighlightCorrect(bool enable)
        {
            // Enables only the highlight panel's slider, not the panel itself, whose Enabled is
            // set by its AdjustParam setter.
            m_PnlHighlightCorrect.mltSlider.Enabled = enable;
        }

        public void setEnableGhost(bool enable)
        {
            m_pnlGhostColor.chkGcc_Enable(enable);
        }

        /// <summary>
        /// The first control is the noise-reduction panel in color mode, and the film-grain panel
        /// otherwise.
        /// </summary>
        public override System.Windows.Forms.Control HeadControl
        {
            get
            {
                if (eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    return m_pnlNoiseReduct.HeadControl;
                }
                return m_PnlMonoFilmGrain.HeadControl;
            }
        }

        /// <summary>
        /// The last control is the fringe panel in color mode, and the toning panel otherwise.
        /// </summary>
        public override System.Windows.Forms.Control TailControl
        {
            get
            {
                if (eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    return m_pnlFringeCorrect.TailControl;
                }
                return m_pnlMonoTorning.TailControl;
            }
        }

        public void ResetPanelToolTip()
        {
            // Rebuilds tooltips on the highlight and ghost panels; the highlight panel disposes
            // its old trigger tooltip before creating a new one.
            m_PnlHighlightCorrect.InitToolTips();
            m_pnlGhostColor.InitToolTips();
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
        /// Designer layout: equal minimum and maximum widths pin the width at 250, the height may
        /// range from 150 to 5000, and the scroll area starts 15 pixels down, below a tab strip
        /// given zero height.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTab.SuspendLayout();
            this.pnlPaletteBaseScroll.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlTab
            //
            this.pnlTab.Size = new Size(234, 0);
            //
            // pnlPaletteBaseScroll
            //
            this.pnlPaletteBaseScroll.Location = new Point(0, 15);
            this.pnlPaletteBaseScroll.Size = new Size(250, 247);
            this.pnlPaletteBaseScroll.Controls.SetChildIndex(this.pnlPaletteBase, 0);
            //
            // pnlPaletteBase
            //
            this.pnlPaletteBase.Size = new Size(239, 262);
            //
            // PaletteDialog2
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(234, 262);
            this.MaximumSize = new Size(250, 5000);
            this.MinimumSize = new Size(250, 150);
            this.Name = "PaletteDialog2";
            this.pnlTab.ResumeLayout(false);
            this.pnlPaletteBaseScroll.ResumeLayout(false);
            this.pnlPaletteBaseScroll.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
