/*
 * Passes window key-status, resize, live-resize and closing events to a wrapped IWindowDelegate
 * without changing them. Each argument and the close decision pass straight through.
 */
using Foundation;
using Common_MAUI;

#nullable enable
namespace LanveNor.Ui.Forms
{
	internal class X3IEditWindowDelegate : IWindowClosingDelegate
	{
		/// <summary>
		/// The constructor does not check for null, so a null target throws on the first forwarded
		/// event.
		/// </summary>
		internal IWindowDelegate m_delegate;

		public X3IEditWindowDelegate(IWindowDelegate target)
		{
			m_delegate = target;
		}

		public void DidBecomeKey(NSNotification notification)
		{
			m_delegate.DidBecomeKey(notification);
		}

		public void DidResignKey(NSNotification notification)
		{
			m_delegate.DidResignKey(notification);
		}

		public void DidResize(NSNotification notification)
		{
			m_delegate.DidResize(notification);
		}

		public bool WindowShouldClose(NSObject sender)
		{
			return m_delegate.WindowShouldClose(sender);
		}

		public void WillStartLiveResize(NSNotification notification)
		{
			m_delegate.WillStartLiveResize(notification);
		}

		public void DidEndLiveResize(NSNotification notification)
		{
			m_delegate.DidEndLiveResize(notification);
		}

		/// <summary>
		/// This is the one method that calls a target method with a different name,
		/// WindowWillClose.
		/// </summary>
		public void WillClose(NSObject sender)
		{
			m_delegate.WindowWillClose(sender);
		}

	}
}
