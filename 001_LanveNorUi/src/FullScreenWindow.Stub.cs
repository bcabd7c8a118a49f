/*
 * ContentPage that also acts as an iOS IWindowDelegate. It takes Foundation NSNotification
 * callbacks for key-window changes, resizes and live resizes, and a WindowWillClose call. Closing
 * and Shown report window state.
 */
using System;

using Common_MAUI;

using Foundation;

using MainProcess_MAUI;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanveNor.Ui.Forms;

using UIKit;

using XamlColors = Microsoft.Maui.Graphics.Colors;

namespace LanveNor.Ui
{
	public class FullScreenWindow : ContentPage, IWindowDelegate
	{
		/// <summary>
		/// Only this class can set Closing and Shown, so outside code can read them but not change
		/// them.
		/// </summary>
		public bool Closing { get; private set; }
		public bool Shown { get; private set; }

		public FullScreenWindow ( )
		{
		}

		public void DidBecomeKey ( NSNotification notification )
		{
		}

		public void DidEndLiveResize ( NSNotification notification )
		{
		}

		public void DidResignKey ( NSNotification notification )
		{
		}

		public void DidResize ( NSNotification notification )
		{
		}

		public void WillStartLiveResize ( NSNotification notification )
		{
		}

		public void WindowWillClose ( NSObject sender )
		{
		}

		private void OnHandlerChanged ( object sender, EventArgs e )
		{
		}

		public void ShowFullScreenWindowIfNeeded ( )
		{
		}
	}
}
