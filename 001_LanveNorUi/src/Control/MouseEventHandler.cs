/*
 * Delegate for mouse events, used by the IMyBox mouse and pointer-move events.
 */
using UIKit;

namespace LanveNor.Ui.Control
{
	public delegate void MouseEventHandler(object sender, MouseEventArgs e);
}
