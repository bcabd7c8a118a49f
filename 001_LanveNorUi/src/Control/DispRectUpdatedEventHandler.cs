/*
 * Delegate for DispRectUpdated events, passing sender and DispRectUpdatedEventArgs.
 */
namespace LanveNor.Ui.Control
{
    public delegate void DispRectUpdatedEventHandler(object sender, DispRectUpdatedEventArgs e);
}
