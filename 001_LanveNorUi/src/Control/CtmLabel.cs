/*
 * Wraps one Label in a UserControl that paints its own background bitmap. Text, font, colour,
 * alignment and ellipsis pass straight through to the inner label. The bitmap is rebuilt on every
 * size change and every eCharIconSize assignment, using eBorderStyle and iStringWidthLimit as they
 * stand at that moment. The label is sized from the icon size and centred vertically.
 */
using LanveNor.Ui.Common;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    public class CtmLabel : UserControl
    {
        /// <summary>
        /// MAIN draws top, left and bottom edges; REV draws only the left edge.
        /// </summary>
        public enum E_BODER_STYLE
        {
            E_STYLE_MAIN,
            E_STYLE_REV
        }

        private IContainer components;

        private Label label1;

        private Pen p = new Pen(Color.FromArgb(77, 75, 75), 1f);

        /// <summary>
        /// Used only for the bottom edge in the MAIN style.
        /// </summary>
        private Pen pUnder = new Pen(Color.FromArgb(26, 25, 18), 1f);

        private SolidBrush b = new SolidBrush(Color.FromArgb(62, 60, 59));

        private ECharIconSize m_eCharIconSize;

        public string Text
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        public bool AutoEllipsis
        {
            get
            {
                return label1.AutoEllipsis;
            }
            set
            {
                label1.AutoEllipsis = value;
            }
        }

        public ContentAlignment TextAlign
        {
            get
            {
                return label1.TextAlign;
            }
            set
            {
                label1.TextAlign = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return label1.ForeColor;
            }
            set
            {
                label1.ForeColor = value;
            }
        }

        public Font TextFont
        {
            get
            {
                return label1.Font;
            }
            set
            {
                label1.Font = value;
            }
        }

        public new Font Font
        {
            get
            {
                return label1.Font;
            }
            set
            {
                label1.Font = value;
            }
        }

        public new Color ForeColor
        {
            get
            {
                return label1.ForeColor;
            }
            set
            {
                label1.ForeColor = value;
            }
        }

        /// <summary>
        /// Changing this does not repaint; it applies at the next size change or eCharIconSize
        /// assignment.
        /// </summary>
        public E_BODER_STYLE eBorderStyle { get; set; }

        public bool bInitialized { get; set; }

        public ECharIconSize eCharIconSize
        {
            get
            {
                return m_eCharIconSize;
            }
            set
            {
                m_eCharIconSize = value;
                setBackgroundImage();
            }
        }

        /// <summary>
        /// Pixels taken from the right of the control when sizing the label; 0 by default.
        /// </summary>
        public int iStringWidthLimit { get; set; }

        public CtmLabel()
        {
            InitializeComponent();
            bInitialized = false;
            iStringWidthLimit = 0;
            eBorderStyle = E_BODER_STYLE.E_STYLE_MAIN;
            // Set last, because its setter builds the first background using the values set just
            // above.
            eCharIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            setBackgroundImage();
        }

        private void setBackgroundImage()
        {
            switch (eCharIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    // The label is the control width minus iStringWidthLimit, with a height of 13
                    // for MID, 15 for LARGE and 12 otherwise. A 120x30 control with a limit of 20
                    // gives a 100x13 label at top 15 - 6 = 9.
                    label1.Size = new Size(label1.Width = base.Width - iStringWidthLimit, 13);
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    label1.Size = new Size(label1.Width = base.Width - iStringWidthLimit, 15);
                    break;
                default:
                    label1.Size = new Size(label1.Width = base.Width - iStringWidthLimit, 12);
                    break;
            }
            label1.Location = new Point(0, base.Height / 2 - label1.Height / 2);
            // A Bitmap cannot have a zero or negative size, so a collapsed control keeps its old
            // background and only the label is repositioned.
            if (base.Width < 1 || base.Height < 1)
            {
                return;
            }
            // The previous bitmap is disposed before it is replaced, because a new one is made on
            // every resize.
            if (BackgroundImage != null)
            {
                BackgroundImage.Dispose();
                BackgroundImage = null;
            }
            BackgroundImage = new Bitmap(base.Width, base.Height);
            Graphics graphics = Graphics.FromImage(BackgroundImage);
            graphics.FillRectangle(b, 0, 0, base.Width, base.Height);
            // The left edge is drawn for both styles.
            graphics.DrawLine(p, 0, 0, 0, base.Height);
            if (eBorderStyle == E_BODER_STYLE.E_STYLE_MAIN)
            {
                graphics.DrawLine(p, 0, 0, base.Width, 0);
                graphics.DrawLine(pUnder, 0, base.Height - 1, base.Width - 1, base.Height - 1);
            }
            graphics.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Disposes the edge and fill pens and the brush that the background drawing uses.
            p.Dispose();
            b.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The transparent label lets the painted bitmap show through. ImageLayout.None draws that
        /// bitmap at full size from the top-left corner.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            SuspendLayout();
            label1.BackColor = Color.Transparent;
            label1.Dock = DockStyle.None;
            label1.ForeColor = Color.White;
            label1.Location = new Point(0, 0);
            label1.Name = "label1";
            label1.Size = new Size(150, 150);
            label1.TabIndex = 0;
            label1.TextAlign = ContentAlignment.TopLeft;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.None;
            BackgroundImageLayout = ImageLayout.None;
            Controls.Add(label1);
            DoubleBuffered = true;
            Name = "CtmLabel";
            ResumeLayout(false);
        }
    }
}
