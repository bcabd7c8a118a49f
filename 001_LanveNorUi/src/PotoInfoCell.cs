/*
 * A table cell that draws one line of text and, when an icon file name is given, that icon just
 * after the text. Both constructors end in setText, and setCellInfo works out the cell's rectangle
 * from its row.
 */
using System.Drawing;
using System.IO;

using Foundation;
using AppKit;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.OpenCV;
using LanveNor.Preference;

namespace LanveNor.Ui
{
    public class PotoInfoCell : NSTextFieldCell
    {
        private int _row;
        public CGRect _frameRect { get; set; }
        public string _iconName { get; set; }

        public PotoInfoCell(string value, NSColor txtColor, NSFont txtFont, int row, int column)
        {
            _iconName = null;
            setText(value, txtColor, txtFont, row, column);
        }

		public PotoInfoCell(MyCellData cellData, NSColor txtColor, NSFont txtFont, int row, int column)
        {
           _iconName = null;
           if (cellData.IconData != null)
            {
                _iconName = cellData.IconData;
            }
            setText(cellData.TextData, txtColor, txtFont, row, column);
        }

        private void setText(string value, NSColor txtColor, NSFont txtFont, int row, int column)
        {
            this.StringValue = value;
            if (txtColor != null)
            {
                this.TextColor = txtColor;
            }
            if (txtFont != null)
            {
                this.Font = txtFont;
            }
            _row = row;
            // Wrapping is off, so long values stay on one line.
            this.Wraps = false;
        }

        public void setCellInfo(float x, float width, float height)
        {
            // Rows are stacked at equal height starting from y = 0: row 3 with a height of 20
            // gives a rectangle at y = 60.
            _frameRect = new CGRect(x, height * _row, width, height);
        }

        public override void DrawInteriorWithFrame(CGRect cellFrame, NSView inView)
        {
            base.DrawInteriorWithFrame(cellFrame, inView);
            if (_iconName != null)
            {
                // The image is loaded from the bundle's Contents/Resources folder on every draw
                // and disposed at the end, so nothing is cached between redraws.
                NSImage image = new NSImage(Path.Combine(Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/"), _iconName));
                CGRect fromRect = new CGRect(CGPoint.Empty, image.Size);
                CGSize textSize = PrintFontInfo.GetDrawSizeFromFont(this.Font, this.StringValue, 1);
                // The icon starts 5 points past the measured text width and is centred vertically:
                // in a 20-point cell, a 16-point image moves down by 2. cellFrame is a local
                // struct copy, so these shifts only place the icon.
                cellFrame.X += (textSize.Width + 5);
                cellFrame.Y += ((cellFrame.Height - image.Size.Height) / 2);
                image.Draw(new CGRect(new CGPoint(cellFrame.X, cellFrame.Y), fromRect.Size), fromRect, NSCompositingOperation.SourceOver, 1.0f, inView.IsFlipped, null);
                image.Dispose();
                image = null;
            }
        }       
    }
}
