/*
 * Delegate for picture mouse-move events, passing sender and PictMouseMovedEventArgs.
 */
namespace LanveNor.Ui.Control
{
	public delegate void PictMousedMovedEventHandler(object sender, PictMouseMovedEventArgs e);
}
