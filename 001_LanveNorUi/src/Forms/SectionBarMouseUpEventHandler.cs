/*
 * Delegate for section bar mouse-up events, carrying SectionBarMouseUpEventArgs.
 */
namespace LanveNor.Ui.Forms
{
	public delegate void SectionBarMouseUpEventHandler(object sender, SectionBarMouseUpEventArgs e);
}
