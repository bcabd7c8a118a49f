/*
 * Hosts three guide panels (histogram, navigation and pixel position) in one dialog, titles each
 * from localized string data, and restores each panel's open or closed state from GuidePreference.
 * Callers push images, color levels and GuideParamBase updates through setters and update methods
 * that forward to the matching panel, most of them to the histogram panel. Docking is tracked in
 * two flags, and when a drag ends the owning ReviewWindow decides whether the dialog is docked.
 * setPaletteState writes the panel states back to GuidePreference, inverting them the same way the
 * constructor reads them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor;

using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;

using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    public class GuideDialog : CtmGuideDialog
    {
        private IContainer components = null;

        /// <summary>
        /// The histogram panel is added first and the pixel panel last, so these two expose the
        /// head controls of the first and last panels in the dialog's order.
        /// </summary>
        public System.Windows.Forms.Control HeadControl => m_PnlHistogram.HeadControl;
        public System.Windows.Forms.Control TailControl => m_PnlPixel.HeadControl;

        /// <summary>
        /// Field initializers create the panels before the constructor body runs, so the
        /// constructor can add and configure them right away.
        /// </summary>
        private HistogramPanel m_PnlHistogram = new HistogramPanel();
        private DispGuidNaviPanel m_PnlNavi = new DispGuidNaviPanel();
        private PixelPositionPanel m_PnlPixel = new PixelPositionPanel();

        public GuideDialog() : base()
        {
            InitializeComponent();

            // Each title takes two lookups: StringTextUtility maps the resource key, then
            // PreferenceManager looks up that result. A missing entry or empty text gives an empty
            // title instead of an error.
            string strPanelTitle = "E_STR_ADJ_HIST_TITLE";
            string strJpn1 = LanveNor.Common.StringTextUtility.GetStringText(strPanelTitle);
            LanveNor.Manager.PreferenceManager.StringTxtData titleTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(strJpn1);
            string jpnText = "";
            if (titleTxtData != null && (!(string.IsNullOrEmpty(titleTxtData.Text))))
            {
                jpnText = titleTxtData.Text;
            }

            Add(m_PnlHistogram, jpnText);

            strPanelTitle = "E_STR_ADJ_NAVI_TITLE";
            strJpn1 = LanveNor.Common.StringTextUtility.GetStringText(strPanelTitle);
            titleTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(strJpn1);
            jpnText = "";
            if (titleTxtData != null && (!(string.IsNullOrEmpty(titleTxtData.Text))))
            {
                jpnText = titleTxtData.Text;
            }

            Add(m_PnlNavi, jpnText);

            strPanelTitle = "E_STR_ADJ_PIXELINFO_TITLE";
            strJpn1 = LanveNor.Common.StringTextUtility.GetStringText(strPanelTitle);
            titleTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(strJpn1);
            jpnText = "";
            if (titleTxtData != null && (!(string.IsNullOrEmpty(titleTxtData.Text))))
            {
                jpnText = titleTxtData.Text;
            }

            Add(m_PnlPixel, jpnText);

            m_GuideDlg = this;

            // The stored flags are inverted. If bHistStatus is true, PanelViewStatus becomes
            // false, and setPaletteState later writes !false = true back, so the round trip keeps
            // the stored value.
            m_PnlHistogram.PanelViewStatus = !GuidePreference.bHistStatus;
            m_PnlNavi.PanelViewStatus = !GuidePreference.bGuideStatus;
            m_PnlPixel.PanelViewStatus = !GuidePreference.bInfoStatus;

            // Runs only after all three view statuses have been assigned from the preferences.
            paletteViewChange();
        }

        /// <summary>
        /// Write-only forwarding property. The value goes to the histogram panel, and the null
        /// check simply skips the assignment if that panel is missing.
        /// </summary>
        public Form orgForm
        {
            set
            {
                if (m_PnlHistogram != null)
                {
                    m_PnlHistogram.orgForm = value;
                }
            }
        }

        public Image orgImage
        {
            set
            {
                if (m_PnlHistogram != null)
                {
                    m_PnlHistogram.orgImage = value;
                }
            }
        }

        public Image resImage
        {
            set
            {
                if (m_PnlHistogram != null)
                {
                    m_PnlHistogram.resImage = value;
                }
            }
        }

        public int blueLevel
        {
            set
            {
                if (m_PnlHistogram != null)
                {
                    m_PnlHistogram.blueLevel = value;
                }
            }
        }

        public int redLevel
        {
            set
            {
                if (m_PnlHistogram != null)
                {
                    m_PnlHistogram.redLevel = value;
                }
            }
        }

        public int viewColor
        {
            set
            {
                if (m_PnlHistogram != null)
                {
                    m_PnlHistogram.viewColor = value;
                }
            }
        }

        public bool warning
        {
            set
            {
                if (m_PnlHistogram != null)
                {
                    m_PnlHistogram.warning = value;
                }
            }
        }

        /// <summary>
        /// This method and setGuideHistInfoUpdate both assign the same clGuideParam property on the
        /// histogram panel.
        /// </summary>
        public void setGuideHistImageUpdate(GuideParamBase param)
        {
            m_PnlHistogram.clGuideParam = param;
        }

        public void setGuideHistInfoUpdate(GuideParamBase param)
        {
            m_PnlHistogram.clGuideParam = param;
        }

        public void initGuideHistInfo()
        {
            m_PnlHistogram.initHistgram();
        }

        /// <summary>
        /// Unlike the two setters above, this leaves clGuideParam alone and passes param straight
        /// to updateSettingInfo.
        /// </summary>
        public void updateGuideHistInfoNoHistCreate(GuideParamBase param)
        {
            m_PnlHistogram.updateSettingInfo(param);
        }

        public void setGuideNaviUpdate(GuideParamBase param)
        {
            m_PnlNavi.clGuideParam = param;
        }

        public void updateNaviRectReshow()
        {
            m_PnlNavi.updateNaviRectReshow();
        }

        /// <summary>
        /// Only Position and PositionColor are read from param, so param must not be null.
        /// </summary>
        public void setGuideInfoUpdate(GuideParamBase param)
        {
            m_PnlPixel.setHighFrequencyInfo(param.Position, param.PositionColor);
        }

        private bool m_isDocking = false;
        public bool IsDocking
        {
            get { return m_isDocking; }
            set { m_isDocking = value; }
        }

        private bool m_isRight = false;
        public bool IsDockRight
        {
            get { return m_isRight; }
            set { m_isRight = value; }
        }

        public HistogramPanel Histogram => m_PnlHistogram;
        public DispGuidNaviPanel DispGuidNavi => m_PnlNavi;
        public PixelPositionPanel PixelPosition => m_PnlPixel;
        /// <summary>
        /// Owner must be a ReviewWindow. It receives the current screen cursor position, and its
        /// return value becomes the docking flag.
        /// </summary>
        public void completeMoveEnd()
        {
            m_isDocking = ((ReviewWindow)this.Owner).completeGuideDrag(Cursor.Position);
        }

        /// <summary>
        /// Also requires Owner to be a ReviewWindow, and it leaves the IsDocking flag unchanged.
        /// </summary>
        public void removeToFloatDialog()
        {
            ((ReviewWindow)this.Owner).removeGuideDialog();
        }

        /// <summary>
        /// Stores each panel's view status inverted, which mirrors the constructor's read so that
        /// restoring and saving agree.
        /// </summary>
        public void setPaletteState()
        {
            GuidePreference.bHistStatus = !m_PnlHistogram.PanelViewStatus;
            GuidePreference.bGuideStatus = !m_PnlNavi.PanelViewStatus;
            GuidePreference.bInfoStatus = !m_PnlPixel.PanelViewStatus;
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
            SuspendLayout();
            // 
            // PaletteDialog1
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(253, 262);
            Name = "PaletteDialog1";
            ResumeLayout(false);
        }
    }
}
