/*
 * Window callbacks for key status, closing, moving, resizing, screen change and minimizing, plus
 * access to the backing UIWindow.
 */
using Foundation;
using UIKit;

namespace LanveNor.Ui.Forms
{
	public interface IWindowDelegate
	{
		void WindowDidBecomeKey();

		void WindowDidResignKey();

		bool WindowShouldClose(NSObject sender);

		void WindowWillClose(NSObject sender);

		void WindowDidMove();

		void WindowDidEndLiveResize();

		void WindowDidChangeScreen();

		void WindowDidMiniaturize();

		UIWindow GetUIWindow();
	}
}
