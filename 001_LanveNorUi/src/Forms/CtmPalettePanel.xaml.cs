/*
 * Carries the point where a palette was dropped, as a CoreGraphics point that is set once in the
 * constructor and cannot be changed from outside.
 */
using Drawing = System.Drawing;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Control.FireSkia;

using Foundation;
using UIKit;
using CoreGraphics;
using ObjCRuntime;

namespace LanveNor.Ui.Forms
{
    public class PaletteDropEventArgs
    {
        public CoreGraphics.CGPoint Location { get; private set; }
        public PaletteDropEventArgs(CoreGraphics.CGPoint location)
            : base()
        {
            this.Location = location;
        }
    }
}
