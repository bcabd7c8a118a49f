using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// One print frame of the print preview: the frame holds the image (pictureBox1), which the
    /// mouse drags inside the frame to choose the part that is printed when the image is larger
    /// than the frame (auto crop). m_origPictBoxLocation is the centred position the drag starts
    /// from, m_iResizeWidth and m_iResizeHeight the image size in the frame.
    /// </summary>
    public class CtmDraggablePictBox : UserControl
    {
        public PictureBox pictureBox1;
        public int m_iResizeWidth;
        public int m_iResizeHeight;
        public Point m_origPictBoxLocation;

        private Point m_dragStart;
        private Point m_dragStartLocation;
        private bool m_dragging;

        /// <summary>The position of the image in the print order.</summary>
        public int Index { get; private set; }

        public CtmDraggablePictBox(int index)
        {
            Index = index;
            pictureBox1 = new PictureBox();
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.MouseDown += pictureBox1_MouseDown;
            pictureBox1.MouseMove += pictureBox1_MouseMove;
            pictureBox1.MouseUp += pictureBox1_MouseUp;
            BackColor = Color.Transparent;
            Controls.Add(pictureBox1);
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            m_dragging = true;
            m_dragStart = PointToClient(pictureBox1.PointToScreen(e.Location));
            m_dragStartLocation = pictureBox1.Location;
            pictureBox1.Cursor = Cursors.SizeAll;
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_dragging) return;
            Point now = PointToClient(pictureBox1.PointToScreen(e.Location));
            int x = m_dragStartLocation.X + now.X - m_dragStart.X;
            int y = m_dragStartLocation.Y + now.Y - m_dragStart.Y;
            pictureBox1.Location = new Point(clamp(x, Width, pictureBox1.Width), clamp(y, Height, pictureBox1.Height));
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            m_dragging = false;
            pictureBox1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// An image larger than the frame may move only while it still covers the frame; a
        /// smaller one only inside the frame.
        /// </summary>
        private static int clamp(int pos, int frame, int image)
        {
            int lo = Math.Min(0, frame - image);
            int hi = Math.Max(0, frame - image);
            return Math.Max(lo, Math.Min(hi, pos));
        }
    }
}
