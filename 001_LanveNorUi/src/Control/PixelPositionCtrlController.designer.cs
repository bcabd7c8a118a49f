using Foundation;

namespace LanveNor.Ui.Control
{
	[Register ("PixelPositionCtrlController")]
	partial class PixelPositionCtrlController
	{
		[Outlet]
		AppKit.NSTextField lblBTitle { get; set; }

		[Outlet]
		AppKit.NSTextField lblBValue { get; set; }

		[Outlet]
		AppKit.NSTextField lblGTitle { get; set; }

		[Outlet]
		AppKit.NSTextField lblGValue { get; set; }

		[Outlet]
		AppKit.NSTextField lblRTitle { get; set; }

		[Outlet]
		AppKit.NSTextField lblRValue { get; set; }

		[Outlet]
		AppKit.NSTextField lblXTitle { get; set; }

		[Outlet]
		AppKit.NSTextField lblXValue { get; set; }

		[Outlet]
		AppKit.NSTextField lblYTitle { get; set; }

		[Outlet]
		AppKit.NSTextField lblYValue { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (lblBTitle != null) {
				lblBTitle.Dispose ();
				lblBTitle = null;
			}

			if (lblBValue != null) {
				lblBValue.Dispose ();
				lblBValue = null;
			}

			if (lblGTitle != null) {
				lblGTitle.Dispose ();
				lblGTitle = null;
			}

			if (lblGValue != null) {
				lblGValue.Dispose ();
				lblGValue = null;
			}

			if (lblRTitle != null) {
				lblRTitle.Dispose ();
				lblRTitle = null;
			}

			if (lblRValue != null) {
				lblRValue.Dispose ();
				lblRValue = null;
			}

			if (lblXTitle != null) {
				lblXTitle.Dispose ();
				lblXTitle = null;
			}

			if (lblXValue != null) {
				lblXValue.Dispose ();
				lblXValue = null;
			}

			if (lblYTitle != null) {
				lblYTitle.Dispose ();
				lblYTitle = null;
			}

			if (lblYValue != null) {
				lblYValue.Dispose ();
				lblYValue = null;
			}
		}
	}
}
