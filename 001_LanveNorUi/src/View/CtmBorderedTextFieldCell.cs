/*
 * A text field cell that draws its own inset frame. It fills the cell with its background colour,
 * strokes dark grey lines along the left and minimum-Y edges and black lines along the right and
 * maximum-Y edges, then draws the text inside that frame.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;


namespace LanveNor.Ui.View
{
    [Register ("CtmBorderedTextFieldCell")]
    public class CtmBorderedTextFieldCell : NSTextFieldCell  {
        #region Constructors

        // Called when created from unmanaged code
        public CtmBorderedTextFieldCell (IntPtr handle) : base (handle)
        {
			Initialize ();
        }
        
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public CtmBorderedTextFieldCell (NSCoder coder) : base (coder)
        {
			Initialize ();
        }
        #endregion
		private void Initialize()
		{
			// The standard border is turned off, so only the lines drawn here frame the cell.
			Bordered = false;
		}
        public override void DrawInteriorWithFrame(CGRect cellFrame, NSView inView)
        {
																												NSColor bzColor = base.BackgroundColor;
			bzColor.Set();																												
			// The fill comes first so the edge lines drawn next stay on top of it.
			NSBezierPath.FillRect(cellFrame);
			bzColor.Dispose();
			float red1;
			float green1;
			float blue1;
			red1 = 77.0f / 255.0f;
			green1 = 75.0f / 255.0f;
			blue1 = 75.0f / 255.0f;
			NSColor colorPen1 = NSColor.FromDeviceRgba(red1, green1, blue1, 1.0f);
			colorPen1.Set();
			NSBezierPath.StrokeLine(new CGPoint(cellFrame.X, cellFrame.Y - (nfloat)0.5f),
			    new CGPoint(cellFrame.X, cellFrame.Y + cellFrame.Height - (nfloat)0.5f));
			NSBezierPath.StrokeLine(new CGPoint(cellFrame.X, cellFrame.Y),
			    new CGPoint(cellFrame.X + cellFrame.Width, cellFrame.Y));
			colorPen1.Dispose();


			NSColor colorPen2 = NSColor.Black;
			colorPen2.Set();
			NSBezierPath.StrokeLine(new CGPoint(cellFrame.X + cellFrame.Width, cellFrame.Y),
			    new CGPoint(cellFrame.X + cellFrame.Width, cellFrame.Y + cellFrame.Height));
		    NSBezierPath.StrokeLine(new CGPoint(cellFrame.X, cellFrame.Y  + cellFrame.Height - (nfloat)0.5f), 
				new CGPoint(cellFrame.X + cellFrame.Width, cellFrame.Y + cellFrame.Height - (nfloat)0.5f));
			colorPen2.Dispose();
	        // The text area shrinks by one point on each side so the text stays inside the drawn
	        // lines: a 100×20 frame at (0,0) becomes 98×18 at (1,1).
	        cellFrame.X += (int)1;
	        cellFrame.Y += (int)1;
	        cellFrame.Width -= (int)2;
	        cellFrame.Height -= (int)2;
			base.DrawInteriorWithFrame(cellFrame, inView);				
		}
    }
}
