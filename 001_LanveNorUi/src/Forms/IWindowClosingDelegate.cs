using Foundation;

namespace LanveNor.Ui.Forms
{
	// Common handling of close request of Window. Child controllers'(e.g. PreferenceDialogController::WindowShouldClose) must implement it to control wether close the Window or not.
	public interface IWindowClosingDelegate
	{
		/// <summary>
		/// The return value decides whether the window closes.
		/// </summary>
		bool WindowShouldClose(NSObject sender);
	}
}
