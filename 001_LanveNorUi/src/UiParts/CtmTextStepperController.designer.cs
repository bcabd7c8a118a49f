using Foundation;

namespace LanveNor.Ui.UiParts
{
	partial class CtmTextStepperController
	{
		[Outlet]
		LanveNor.Ui.Control.CtmButton btnLeft { get; set; }

		[Outlet]
		LanveNor.Ui.Control.CtmButton btnRight { get; set; }

		[Outlet]
		AppKit.NSImageView imgBk { get; set; }

		[Outlet]
		AppKit.NSTextField lblTitle { get; set; }
		
		void ReleaseDesignerOutlets ()
		{
			if (btnLeft != null) {
				btnLeft.Dispose ();
				btnLeft = null;
			}

			if (btnRight != null) {
				btnRight.Dispose ();
				btnRight = null;
			}

			if (lblTitle != null) {
				lblTitle.Dispose ();
				lblTitle = null;
			}

			if (imgBk != null) {
				imgBk.Dispose ();
				imgBk = null;
			}
		}
	}
}
