/*
 * Draws its own border on a GeneralPurposeControl in place of the base border, using its own
 * colour, width and style. The base BorderStyle is forced to None, and OnPaint strokes a rectangle
 * inset by half the pen width. Whenever a border is active, the Padding setter raises each side to
 * at least BorderWidth. The BorderStyle and BorderWidth setters send the current Padding back
 * through that setter so the minimum is applied again.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System;
using System.ComponentModel;

namespace LanveNor.Ui.Control
{
    internal class CtmGuideCropPanel : GeneralPurposeControl
    {
        private Color _BorderColor;

        private BorderStyle _BorderStyle;

        private int _BorderWidth;

        [Category("表示")]
        [DefaultValue(typeof(Color), "Black")]
        [Description("コントロールの境界線色を取得または設定します。")]
        public Color BorderColor
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                Invalidate();
            }
        }

        [Category("表示")]
        [DefaultValue(typeof(BorderStyle), "None")]
        [Description("コントロールの境界線スタイルを取得または設定します。")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return _BorderStyle;
            }
            set
            {
                _BorderStyle = value;
                // Assigning Padding to itself runs the clamping setter with the new style. Padding
                // only grows this way; it does not shrink back when the border is removed.
                Padding = Padding;
                Invalidate();
            }
        }

        [Category("表示")]
        [DefaultValue(1)]
        [Description("コントロールの境界線の幅を取得または設定します。")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int BorderWidth
        {
            get
            {
                return _BorderWidth;
            }
            set
            {
                _BorderWidth = value;
                Padding = Padding;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Padding), "0, 0, 0, 0")]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                // With BorderWidth 3, a requested Padding of Left 1, Top 5, Right 0, Bottom 2 is
                // stored as 3, 5, 3, 3.
                if (BorderStyle != 0 && BorderWidth > 0)
                {
                    if (value.Left < BorderWidth)
                    {
                        value.Left = BorderWidth;
                    }
                    if (value.Right < BorderWidth)
                    {
                        value.Right = BorderWidth;
                    }
                    if (value.Top < BorderWidth)
                    {
                        value.Top = BorderWidth;
                    }
                    if (value.Bottom < BorderWidth)
                    {
                        value.Bottom = BorderWidth;
                    }
                }
                base.Padding = value;
            }
        }

        public CtmGuideCropPanel()
        {
            // Turns off the base border so that only the border drawn in OnPaint is shown.
            base.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _BorderColor = Color.Black;
            _BorderStyle = BorderStyle.None;
            _BorderWidth = 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (BorderStyle != 0)
            {
                using Pen pen = new Pen(BorderColor, BorderWidth);
                pen.DashStyle = ConvertToDashStyle(BorderStyle);
                Rectangle clientRectangle = base.ClientRectangle;
                // ClientRectangle starts at 0, so X and Y become floor(width / 2). With width 3 on
                // a 100x50 client the rectangle is (1, 1, 97, 47), which keeps the centred stroke
                // inside the client area.
                clientRectangle.X += clientRectangle.X + Convert.ToInt32(Math.Floor(BorderWidth / 2.0));
                clientRectangle.Y += clientRectangle.Y + Convert.ToInt32(Math.Floor(BorderWidth / 2.0));
                clientRectangle.Width -= BorderWidth;
                clientRectangle.Height -= BorderWidth;
                e.Graphics.DrawRectangle(pen, clientRectangle);
            }
        }

        private DashStyle ConvertToDashStyle(BorderStyle style)
        {
            // A value of 0 means no border and is never passed here; value 1 becomes
            // DashStyle.Solid (0), and each later value becomes the next dash style.
            return (DashStyle)(style - 1);
        }
    }
}
