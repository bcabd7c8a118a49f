using Foundation;
using AppKit;

namespace LanveNor.Ui.Control
{
	[Register ("CtmHorizon7RadioButtonController")]
	partial class CtmHorizon7RadioButtonController
	{
		[Outlet]
		NSImageView imgBk { get; set; }

		[Outlet]
		NSImageView imgLess { get; set; }

		[Outlet]
		NSImageView imgMore { get; set; }

		[Outlet]
		NSMatrix matrix { get; set; }

		[Outlet]
		NSTextField textFieldTitle { get; set; }

		[Action ("SelectionChanged:")]
		partial void SelectionChanged (NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (imgBk != null) {
				imgBk.Dispose ();
				imgBk = null;
			}

			if (imgLess != null) {
				imgLess.Dispose ();
				imgLess = null;
			}

			if (imgMore != null) {
				imgMore.Dispose ();
				imgMore = null;
			}

			if (matrix != null) {
				matrix.Dispose ();
				matrix = null;
			}

			if (textFieldTitle != null) {
				textFieldTitle.Dispose ();
				textFieldTitle = null;
			}
		}
	}
}
