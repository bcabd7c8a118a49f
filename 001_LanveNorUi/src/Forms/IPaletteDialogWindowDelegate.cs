using CoreGraphics;
using Foundation;
using AppKit;

using LanveNor.Ui.Control;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// モードレスダイアログを閉じるイベント検知デリゲート
	/// </summary>
	public interface IPaletteDialogWindowDelegate
	{
		#region events 処理
		/// <summary>
		/// NSWindowDelegate.DidMoved Evt
		/// </summary>
		/// <param name="notification">Notification.</param>
		void DidMoved(NSNotification notification);
		
		/// <summary>
		/// ウィンドウクローズ時(赤ボタン押した際)
		/// NSWindowDelegate.WindowShouldCloseを実装（メインウィンドウが閉じるとき）
		/// </summary>
		/// <returns><c>true</c>, if should close was windowed, <c>false</c> otherwise.</returns>
		/// <param name="sender">Sender.</param>
		bool WindowShouldClose (NSObject sender);
		
		/// <summary>
		/// NSWindowDelegate.WillResize
		/// </summary>
		/// <returns>The resize.</returns>
		/// <param name="sender">sender.</param>
		/// <param name="toFrameSize">to frame size.</param>
		CGSize WillResize(NSWindow sender, CGSize toFrameSize);
		
		/// <summary>
		/// NSWindowDelegate.DidBecomeKey
		/// </summary>
		/// <param name="notification">Notification.</param>
		void DidBecomeKey(NSNotification notification);
		#endregion
	}
}
