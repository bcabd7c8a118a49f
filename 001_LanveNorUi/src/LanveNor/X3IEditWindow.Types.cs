/*
 * Part of the edit window that forwards two menu clicks to dialog helpers and declares shared
 * state: static dialog slots, three cursors created from PNG resources, enums for mouse and list
 * view update states, a MainWindow instance, and a ToolStrip host for CtmMultiSlider. Static
 * fields are initialized once for the type and shared by every window instance.
 */
using System;
using LanveNor.Common;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LanveNor.Ui.View;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;

namespace LanveNor
{
    public partial class X3IEditWindow : Form
    {
        private void mAboutBRIREREL_Click(object sender, EventArgs e)
        {
            showAboutBrirerelDialog();

        }
        private void mSWN_Click(object sender, EventArgs e)
        {
            showSWNDialog();
        }
        /// <summary>
        /// Static, so all windows share a single dialog reference; it is null until assigned.
        /// </summary>
        private static PrintReviewDialog mPrintReviewDialog = null;

        private delegate void setPercentageProgressBarDelegate(int iPercentageDen, int iPercentageNum);

        private static SlideshowDialog mSlideshowDialog = null;

        private static Cursor m_curHandPalm = CursorCreator.CreateCursorFromPng(Properties.Resources.hand_01, 12, 12);
        private static Cursor m_curHandGrasp = CursorCreator.CreateCursorFromPng(Properties.Resources.hand_02, 12, 12);
        private static Cursor m_curLoupePlus = CursorCreator.CreateCursorFromPng(Properties.Resources.loupe_plus, 12, 12);

        private enum MouseState
        {
            EnterPictBox,
            EnterImage,
            Stay
        }
        private enum E_LISTVIEW_UPDATE_STATUS
        {
            E_LISTVIEW_UPDATE_NONE,
            E_LISTVIEW_UPDATE_CHANGED,
            E_LISTVIEW_UPDATE_RUN
        };

        private static MainWindow m_MainWindow = MainWindow.GetInstance((ApplicationRunInfo)null);

        /// <summary>
        /// The attribute lets the designer offer this item on ToolStrip and StatusStrip; each
        /// instance hosts its own new CtmMultiSlider.
        /// </summary>
        [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
        public class ToolStripMultiSlider : ToolStripControlHost
        {
            public ToolStripMultiSlider()
                : base(new CtmMultiSlider())
            {
            }
        }
    }
}
