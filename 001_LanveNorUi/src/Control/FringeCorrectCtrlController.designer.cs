using Foundation;

namespace LanveNor.Ui.Control
{
	partial class FringeCorrectCtrlController
	{
		[Outlet]
		AppKit.NSButton chkGreen { get; set; }

		[Outlet]
		CtmHueDeFringe hueGreen { get; set; }

		[Outlet]
		CtmMultiSlider sliderGHueRange { get; set; }

		[Outlet]
		CtmMultiSlider sliderGDosage { get; set; }

		[Outlet]
		AppKit.NSButton chkMagenta { get; set; }

		[Outlet]
		CtmHueDeFringe hueMagenta { get; set; }

		[Outlet]
		CtmMultiSlider sliderMHueRange { get; set; }

		[Outlet]
		CtmMultiSlider sliderMDosage { get; set; }

		[Outlet]
		CtmButton btnDropper { get; set; }

		[Outlet]
		CtmButton btnReset { get; set; }

		void ReleaseDesignerOutlets()
		{
			if (chkGreen != null) {
				chkGreen.Dispose();
				chkGreen = null;
			}

			if (hueGreen != null) {
				hueGreen.Dispose();
				hueGreen = null;
			}

			if (sliderGHueRange != null) {
				sliderGHueRange.Dispose();
				sliderGHueRange = null;
			}

			if (sliderGDosage != null) {
				sliderGDosage.Dispose();
				sliderGDosage = null;
			}

			if (chkMagenta != null) {
				chkMagenta.Dispose();
				chkMagenta = null;
			}

			if (hueMagenta != null) {
				hueMagenta.Dispose();
				hueMagenta = null;
			}

			if (sliderMHueRange != null) {
				sliderMHueRange.Dispose();
				sliderMHueRange = null;
			}

			if (sliderMDosage != null) {
				sliderMDosage.Dispose();
				sliderMDosage = null;
			}

			if (btnDropper != null) {
				btnDropper.Dispose();
				btnDropper = null;
			}

			if (btnReset != null) {
				btnReset.Dispose();
				btnReset = null;
			}
		}
	}
}
