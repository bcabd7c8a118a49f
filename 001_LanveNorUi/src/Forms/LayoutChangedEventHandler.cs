/*
 * Delegate for layout change notifications, carrying LayoutChangedEventArgs.
 */
using UIKit;

namespace LanveNor.Ui.Forms
{
	public delegate void LayoutChangedEventHandler(object sender, LayoutChangedEventArgs e);
}
