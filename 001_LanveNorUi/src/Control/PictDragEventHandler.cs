/*
 * Delegate for picture drag events, passing sender and PictDraggedEventArgs.
 */
namespace LanveNor.Ui.Control
{
	public delegate void PictDragEventHandler(object sender, PictDraggedEventArgs e);
}
