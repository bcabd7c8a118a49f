/*
 * Delegate for picture click events, passing sender and PictClickEventArgs.
 */
namespace LanveNor.Ui.Control
{
	public delegate void PictClickEventHandler(object sender, PictClickEventArgs e);
}
