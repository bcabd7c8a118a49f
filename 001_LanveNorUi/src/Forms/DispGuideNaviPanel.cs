/*
 * Hosts a guide-navigation control inside a palette panel and passes write-only settings through
 * to it. The constructor clears the control field, then AwakeFromNib creates the control, adds it
 * as content and sets the title. The setters pass the picture box, guide parameter and
 * initial-display flag to that control.
 */
namespace LanveNor.Ui.Forms
{
    public class DispGuideNaviPanel : CtmPalettePanel
    {
        private Ui.Control.DispGuideNaviCtrl m_controller;

        public DispGuideNaviPanel()
        {
            Initialize();
            // This must run before any setter is used, because every setter dereferences
            // m_controller and would throw while it is still null.
            AwakeFromNib();
        }

        private void Initialize()
        {
            m_controller = null;
        }

        public Ui.Control.CtmPictureBox PictureBoxController
        {
            set
            {
                m_controller.PictureBoxController = value;
            }
        }

        public Ui.Guide.GuideParamBase GuideParam
        {
            set
            {
                m_controller.GuideParam = value;
            }
        }

        public bool bInitRcDisp
        {
            set
            {
                m_controller.bInitRcDisp = value;
            }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            m_controller = new Ui.Control.DispGuideNaviCtrl();

            AddContent(m_controller);
            this.Title = "E_STR_ADJ_NAVI_TITLE";
        }

        protected override void Dispose(bool disposing)
        {
            if (m_controller != null)
            {
                // Only the reference is cleared here; this method does not dispose the control
                // itself.
                m_controller = null;
            }

            base.Dispose(disposing);
        }
    }
}
