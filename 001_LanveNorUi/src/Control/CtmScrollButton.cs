/*
 * Draws a scroll-arrow button from an assigned image and gives it a one-pixel black frame. The
 * framed image is built the first time the control paints with an image set. It is then cached and
 * drawn at the origin. Each paint also resizes the control to that framed image. Window messages
 * that LanveNorUtility.isUiPartsUnavailableWMMsg flags are answered at once and skip normal
 * handling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public class CtmScrollButton : UserControl
    {
        /// <summary>
        /// Source image for the arrow; while it is null, OnPaint returns without drawing anything.
        /// </summary>
        private Image m_ImageButton = null;
        private System.ComponentModel.IContainer components = null;
        
        [Category("Behavior")]
        [Description("Gets or sets Scroll Button.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image ImageButton
        {
            get
            {
                return m_ImageButton;
            }
            set
            {
                m_ImageButton = value;
            }
        }

        /// <summary>
        /// A flagged message gets a zero result and never reaches base.WndProc, so the control
        /// takes no action on it.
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
        public CtmScrollButton()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Framed copy of m_ImageButton, built on the first paint that has an image and reused by
        /// every later paint.
        /// </summary>
        Image m_ImageButtonBase = null;
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_ImageButton != null)
            {
                if (m_ImageButtonBase == null)
                {
                    m_ImageButtonBase = createButtonImage();
                }
            }
            else
            {
                return;
            }
            e.Graphics.DrawImage(m_ImageButtonBase, 0, 0);
            // The control's bounds follow the framed image, so what is drawn and the clickable
            // area match.
            this.Width = m_ImageButtonBase.Width;
            this.Height = m_ImageButtonBase.Height;
        }
        /// <summary>
        /// Makes a bitmap two pixels larger in each dimension, fills it black and draws the source
        /// at (1,1), leaving a one-pixel frame; e.g. a 14x13 source gives a 16x15 bitmap. The
        /// Graphics is disposed here, and the bitmap passes to the caller.
        /// </summary>
        private Image createButtonImage()
        {
            Bitmap newBitmap = new Bitmap(m_ImageButton.Width + 2, m_ImageButton.Height + 2);
            Graphics grahpics = Graphics.FromImage(newBitmap);
            grahpics.FillRectangle(Brushes.Black, 0, 0, newBitmap.Width, newBitmap.Height);
            grahpics.DrawImage(m_ImageButton, 1, 1, m_ImageButton.Width, m_ImageButton.Height);
            grahpics.Dispose();
            return newBitmap;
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
            this.SuspendLayout();
            // 
            // CtmScrollButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "CtmScrollButton";
            this.ResumeLayout(false);

        }
    }
}
