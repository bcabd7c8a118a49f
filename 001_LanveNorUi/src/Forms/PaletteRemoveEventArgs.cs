/*
 * Bundles two CGPoint positions and a CtmSectionBar.PALETTE_TYPE value, each set once in the
 * constructor and exposed through properties with private setters, so receivers can only read
 * them.
 */
using CoreGraphics;
using UIKit;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
	public class PaletteRemoveEventArgs
	{
		public CGPoint MouseDownLocation { get; private set; }
		public CGPoint Location { get; private set; }

		public CtmSectionBar.PALETTE_TYPE Target { get; private set; }

		public PaletteRemoveEventArgs(CGPoint mouseDownLocation, CGPoint location, CtmSectionBar.PALETTE_TYPE t)
		{
			MouseDownLocation = mouseDownLocation;
			Location = location;
			Target = t;
		}
	}
}
