/*
 * Delegate for custom name edit events, passing sender and CustomNameEditEventArgs.
 */
namespace LanveNor.Ui.Control
{
	public delegate void CustomNameEditEventHandler(object sender, CustomNameEditEventArgs e);
}
