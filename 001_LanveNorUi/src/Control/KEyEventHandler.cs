/*
 * Key delegate whose ref bool lets a handler report the key as handled.
 */
using UIKit;

namespace LanveNor.Ui.Control
{
	public delegate void KeyEventHandler(object sender, KeyEventArgs e, ref bool ret);
}
