/*
 * A flipped panel background that paints its whole bounds dark, draws a bevel around them, and
 * passes its subviews to a resource-text setup through IconSize.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;

using LanveNor.Ui.Common;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.View
{
    [Register("CtmRvInfoBackground")]
    public class CtmRvInfoBackground : NSView
    {
        #region Constructors

        // Called when created from unmanaged code
        public CtmRvInfoBackground(IntPtr handle)
            : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmRvInfoBackground(NSCoder coder)
            : base(coder)
        {
            Initialize();
        }
        #endregion

        #region function
        public void IconSize(ECharIconSize displaySize)
        {
            // The subviews are handed to NSUtility.SetupResourceTxt, and displaySize does not
            // change the call.
            NSUtility.SetupResourceTxt(Subviews);
        }

        public override bool IsFlipped
        {
            get
            {
                // The view is flipped, so y = 0 is the top edge, and the drawing below relies on
                // this to place the grey lines on the top and left.
                return true;
            }
        }

        // Shared initialization code
        void Initialize()
        {
        }
        #endregion


        public override void DrawRect(CGRect dirtyRect)
        {
            // draw background
            CGRect rect = new CGRect(CGPoint.Empty, this.Frame.Size);
            // The full bounds are painted rather than dirtyRect, so every redraw repaints the
            // whole panel and its frame.
            float red;
            float green;
            float blue;
            red = 62.0f / 255.0f;
            green = 60.0f / 255.0f;
            blue = 59.0f / 255.0f;
            // The fill colour is built from 0–255 components (62, 60, 59) scaled to the 0–1 range
            // that FromDeviceRgba takes.
            NSColor bgNsColor2 = NSColor.FromDeviceRgba(red, green, blue, 1.0f);
            bgNsColor2.Set();
            NSBezierPath.FillRect(rect);
            bgNsColor2.Dispose();

            // Lighter grey on the top and left edges and black on the right and bottom edges give
            // a raised look over the dark fill drawn first.
            red = 77.0f / 255.0f;
            green = 75.0f / 255.0f;
            blue = 75.0f / 255.0f;
            NSColor colorPen1 = NSColor.FromDeviceRgba(red, green, blue, 1.0f);
            colorPen1.Set();
            NSBezierPath.StrokeLine(new CGPoint(rect.X, rect.Y - 0.5f),
                                     new CGPoint(rect.X, (rect.Y + rect.Height) - 0.5f));
            NSBezierPath.StrokeLine(new CGPoint(rect.X, rect.Y),
                                     new CGPoint(rect.X + rect.Width, rect.Y));
            colorPen1.Dispose();

            NSColor colorPen2 = NSColor.Black;
            colorPen2.Set();
            NSBezierPath.StrokeLine(new CGPoint(rect.X + rect.Width, rect.Y),
                                     new CGPoint(rect.X + rect.Width, rect.Y + rect.Height));
            NSBezierPath.StrokeLine(new CGPoint(rect.X, (rect.Y + rect.Height) - 0.5f),
                                     new CGPoint(rect.X + rect.Width, (rect.Y + rect.Height) - 0.5f));
            colorPen2.Dispose();
        }
    }
}
