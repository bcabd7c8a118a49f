/*
 * Paints the draggable piece of CtmVScrollBar by tiling a spacer image along its length and then
 * laying top, bottom and middle images over it. The composed bitmap is cached in m_ImageLaurette.
 * It is rebuilt on every size change; otherwise paint builds it only when it is missing.
 * m_bVhStatus chooses the direction of the layout. The image setters only swap the source images,
 * so a new image shows once the next size change rebuilds the cache. Flagged window messages are
 * swallowed, as in CtmScrollButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public class CtmScrollLaurette : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public Image ImageScLauretteMid
        {
            set
            {
                m_ImageScLauretteMid = value;
            }
        }
        public Image ImageScLauretteTop
        {
            set
            {
                m_ImageScLauretteTop = value;
            }
        }
        public Image ImageScLauretteBottom
        {
            set
            {
                m_ImageScLauretteBottom = value;
            }
        }
        public Image ImageScLauretteSpacer
        {
            set
            {
                m_ImageScLauretteSpacer = value;
            }
        }
        /// <summary>
        /// Read by createImageLauretteSpacer: true lays the pieces along the width (horizontal),
        /// false, the default, along the height.
        /// </summary>
        public bool bVhStatus
        {
            set
            {
                m_bVhStatus = value;
            }
        }

        /// <summary>
        /// Flagged messages get a zero result and are not passed to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);
        }
        /// <summary>
        /// Composition at the control's current size; null until first built, and also when the
        /// control had no area at build time.
        /// </summary>
        Image m_ImageLaurette = null;
        /// <summary>
        /// Defaults are the vertical resource images, so the control can draw even if no setter is
        /// ever called.
        /// </summary>
        Image m_ImageScLauretteMid = LanveNor.Properties.Resources.LauretteVMid;
        Image m_ImageScLauretteTop = LanveNor.Properties.Resources.LauretteVTop;
        Image m_ImageScLauretteBottom = LanveNor.Properties.Resources.LauretteVBottom;
        Image m_ImageScLauretteSpacer = LanveNor.Properties.Resources.LauretteVSpacer;
        SolidBrush m_BrudhBackgroundOut = new SolidBrush(Color.FromArgb(0, 0, 0));
        SolidBrush m_BrudhBackgroundIn = new SolidBrush(Color.FromArgb(0x6b, 0x6a, 0x6D));
        bool m_bVhStatus = false;
        public CtmScrollLaurette()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }
        /// <summary>
        /// Paint only blits the cached bitmap at its own size at the origin; all composition work
        /// happens in createImageLauretteSpacer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.SuspendLayout();
            if (m_ImageLaurette == null)
            {
                m_ImageLaurette = createImageLauretteSpacer();
            }
                Graphics g = e.Graphics;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(m_ImageLaurette, 0, 0, m_ImageLaurette.Width, m_ImageLaurette.Height);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// A Bitmap cannot be created with a zero or negative side, so an empty control yields null
        /// instead.
        /// </summary>
        private Image createImageLauretteSpacer()
        {
            if (this.Width <= 0 || this.Height <= 0)
            {
                return null;
            }
            Bitmap newBitmap = new Bitmap(this.Width, this.Height);
            Graphics grahpics = Graphics.FromImage(newBitmap);
            grahpics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            grahpics.PixelOffsetMode = PixelOffsetMode.None;
            // Spacer tiles go down first so the end and middle pieces cover them; the last tile
            // can reach past the edge and is clipped by the bitmap bounds.
            if (m_bVhStatus)
            {
                for (int i = 0; i < this.Width; i += m_ImageScLauretteSpacer.Width)
                {
                    grahpics.DrawImage(m_ImageScLauretteSpacer, i, 0, m_ImageScLauretteSpacer.Width, m_ImageScLauretteSpacer.Height);
                }
                // Top is anchored at the left edge and Bottom is right-aligned against the far
                // edge.
                grahpics.DrawImage(m_ImageScLauretteTop, 0, 0, m_ImageScLauretteTop.Width, m_ImageScLauretteTop.Height);
                grahpics.DrawImage(m_ImageScLauretteBottom, this.Width - (m_ImageScLauretteBottom.Width), 0, m_ImageScLauretteBottom.Width, m_ImageScLauretteBottom.Height);
                // Centers Mid by subtracting half its width from half the control width, each half
                // rounded with Math.Round's default round-half-to-even; e.g. width 81 and a mid 10
                // wide give 40 - 5 = 35.
                grahpics.DrawImage(m_ImageScLauretteMid, (int)Math.Round((float)this.Width / 2f) - (int)Math.Round((float)(m_ImageScLauretteMid.Width) / 2f), 0, m_ImageScLauretteMid.Width, m_ImageScLauretteMid.Height);
            }
            else
            {
                // Vertical layout: tiles step down by the spacer height, Top sits at y=0, Bottom
                // is aligned to the lower edge and Mid is centered on Y with the same rounding.
                for (int i = 0; i < this.Height; i += m_ImageScLauretteSpacer.Height)
                {
                    grahpics.DrawImage(m_ImageScLauretteSpacer, 0, i, m_ImageScLauretteSpacer.Width, m_ImageScLauretteSpacer.Height);
                }
                grahpics.DrawImage(m_ImageScLauretteTop, 0, 0, m_ImageScLauretteTop.Width, m_ImageScLauretteTop.Height);
                grahpics.DrawImage(m_ImageScLauretteBottom, 0, this.Height - (m_ImageScLauretteBottom.Height), m_ImageScLauretteBottom.Width, m_ImageScLauretteBottom.Height);
                grahpics.DrawImage(m_ImageScLauretteMid, 0, (int)Math.Round((float)this.Height / 2f) - (int)Math.Round((float)(m_ImageScLauretteMid.Height) / 2f), m_ImageScLauretteMid.Width, m_ImageScLauretteMid.Height);
            }
            grahpics.Dispose();
            return newBitmap;
        }
        /// <summary>
        /// The old bitmap is disposed before being replaced, so each resize frees the previous
        /// image; the rebuild finishes before base.OnSizeChanged raises SizeChanged.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (m_ImageLaurette != null)
            {
                m_ImageLaurette.Dispose();
                m_ImageLaurette = null;
            }
            m_ImageLaurette = createImageLauretteSpacer();
            base.OnSizeChanged(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// AutoScaleMode None keeps sizes in raw pixels, which the tiling arithmetic assumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "CtmScrollLaurette";
            this.ResumeLayout(false);
        }
    }
}
