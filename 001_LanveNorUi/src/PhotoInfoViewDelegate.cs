/*
 * A table delegate that gives every row a fixed 18-point height, matching the cell labels. It also
 * sets alternating gray backgrounds in the Display P3 color space: 0.9 for odd rows and 0.75 for
 * even rows.
 */
using UIKit;
using Foundation;
using CoreGraphics;
using System.Runtime.InteropServices;

namespace LanveNor.Ui
{
	public class PhotoInfoViewDelegate : UITableViewDelegate
	{
		private readonly UIColor color1;
		private readonly UIColor color2;
		public PhotoInfoViewDelegate(NSObject parent)
		{
			float val = 0.9f;
			float val2 = 0.75f;
			color1 = UIColor.FromDisplayP3((NFloat)val, (NFloat)val, (NFloat)val, (NFloat)1.0);
			color2 = UIColor.FromDisplayP3((NFloat)val2, (NFloat)val2, (NFloat)val2, (NFloat)1.0);
		}
		public override void WillDisplay(UITableView tableView, UITableViewCell cell, NSIndexPath indexPath)
		{
			UIColor backgroundColor = ((indexPath.Row % 2 == 1) ? color1 : color2);
			cell.BackgroundColor = backgroundColor;
		}
		public override NFloat GetHeightForRow(UITableView tableView, NSIndexPath indexPath)
		{
			return 18;
		}
	}
}
