/*
 * A two-column table cell made of a 208-point title label and a 490-point value label, both 18
 * points high, with an optional icon drawn after the value text. The constructor applies the text
 * color and font to both labels only when they are non-null.
 */
using System.IO;
using UIKit;
using Foundation;
using CoreGraphics;

namespace LanveNor.Ui
{
    public class PhotoInfoCell : UITableViewCell
    {
        private UILabel[] cells;
        private int _row;
        public string _iconName { get; set; }

        public PhotoInfoCell(string value, MyCellData cellData, UIColor txtColor, UIFont txtFont, int row)
        {
            ContentView.AutoresizingMask = UIViewAutoresizing.FlexibleWidth;
            cells = new UILabel[2];
            cells[0] = new UILabel();
            cells[0].Frame = new CGRect(CGPoint.Empty, new CGSize(208, 18));
            cells[1] = new UILabel();
            cells[1].Frame = new CGRect(new CGPoint(208, 0), new CGSize(490, 18));
            ContentView.AddSubviews(cells);
            _iconName = null;
            if (null != cellData.IconData)
            {
                _iconName = cellData.IconData;
            }
            setText(value, txtColor, txtFont, row, 0);
            setText(cellData.TextData, txtColor, txtFont, row, 1);
        }

        private void setText(string value, UIColor txtColor, UIFont txtFont, int row, int column)
        {
            cells[column].Text = value;
            if (null != txtColor)
            {
                cells[column].TextColor = txtColor;
            }
            if (null != txtFont)
            {
                cells[column].Font = txtFont;
            }
            _row = row;
        }

        public override void Draw(CGRect cellFrame)
        {
            base.Draw(cellFrame);
            if (null != _iconName)
            {
                // The icon is loaded from the bundle's Contents/Resources folder on each draw and
                // disposed afterwards. It is placed 5 points after the measured value text and
                // centered vertically. Example: text 100 wide gives X 208 + 100 + 5 = 313, and a
                // 12-high icon in an 18-high cell gets a Y offset of 3.
                UIImage icon = new UIImage(Path.Combine(Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/"), _iconName));
                CGRect iconRect = new CGRect(CGPoint.Empty, icon.Size);
                CGSize textSize = PrintFontInfo.GetDrawSizeFromFont(cells[1].Font, cells[1].Text, 1);
                cellFrame.X = cellFrame.X + (cells[1].Frame.X + textSize.Width + 5);
                cellFrame.Y = cellFrame.Y + (cellFrame.Height - icon.Size.Height) / 2;
                icon.Draw(new CGRect(new CGPoint(cellFrame.X, cellFrame.Y), iconRect.Size));
                icon.Dispose();
                icon = null;
            }
        }
    }
}
