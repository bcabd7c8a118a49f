using Foundation;
using AppKit;

namespace LanveNor.Ui.Control
{
	[Register ("CtmHorizon3RadioButtonController")]
	partial class CtmHorizon3RadioButtonController
	{
		[Outlet]
		NSImageView imgAuto { get; set; }

		[Outlet]
		NSImageView imgBk { get; set; }

		[Outlet]
		NSImageView imgCustom { get; set; }

		[Outlet]
		NSImageView imgX3F { get; set; }

		[Outlet]
		NSMatrix matrix { get; set; }

		[Action ("SelectionChanged:")]
		partial void SelectionChanged (NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (imgBk != null) {
				imgBk.Dispose ();
				imgBk = null;
			}

			if (matrix != null) {
				matrix.Dispose ();
				matrix = null;
			}

			if (imgX3F != null) {
				imgX3F.Dispose ();
				imgX3F = null;
			}

			if (imgAuto != null) {
				imgAuto.Dispose ();
				imgAuto = null;
			}

			if (imgCustom != null) {
				imgCustom.Dispose ();
				imgCustom = null;
			}
		}
	}
}
