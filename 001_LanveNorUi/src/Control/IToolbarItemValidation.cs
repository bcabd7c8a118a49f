/*
 * Contract for validating a CtmToolStrip.ECommands toolbar item; the answer is a bool.
 */
namespace LanveNor.Ui.Control
{
	public interface IToolbarItemValidation
	{
		bool ValidateToolbarItem(CtmToolStrip.ECommands  identifier);
	}
}
