using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Common;

namespace LanveNor.UiParts
{
    /// <summary>
    /// The small marker drawn over the colour chart at the picked colour: a see-through control
    /// that shows its image, or a ring in the marker colour (white, or red while picking) when it
    /// has none.
    /// </summary>
    public class CtmTransControl : System.Windows.Forms.Control
    {
        private EPointColor m_pointColor = EPointColor.White;
        private Image m_image;

        public CtmTransControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        /// <summary>The parent's drawing shows through where the marker draws nothing.</summary>
        public bool AllowTransparency { get; set; }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; Invalidate(); }
        }

        public EPointColor PointColor
        {
            get { return m_pointColor; }
            set { m_pointColor = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (!AllowTransparency)
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_image != null && m_image.Width > 1)
            {
                e.Graphics.DrawImage(m_image, ClientRectangle);
                return;
            }
            using (Pen pen = new Pen(m_pointColor == EPointColor.Red ? Color.Red : Color.White))
            {
                e.Graphics.DrawEllipse(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
