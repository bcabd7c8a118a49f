/*
 * A clip view with a fixed dark grey background, a flipped coordinate system and a switch that
 * freezes scrolling. Every constructor runs Initialize, so the background is set however the view
 * is created.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;


namespace LanveNor.Ui.View
{
    public class CtmPaletteCtrlClipView : NSClipView
    {
        #region Constructors

        // Called when created from unmanaged code
        public CtmPaletteCtrlClipView (IntPtr handle) : base (handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public CtmPaletteCtrlClipView (NSCoder coder) : base (coder)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {
            float red1;
            float green1;
            float blue1;
            red1 = 44.0f / 255.0f;
            green1 = 44.0f / 255.0f;
            blue1 = 44.0f / 255.0f;
            NSColor colorPen1 = NSColor.FromDeviceRgba(red1, green1, blue1, 1.0f);
            this.BackgroundColor = colorPen1;
        }

        public CtmPaletteCtrlClipView()
        {
            Initialize();
        }

        public override bool IsFlipped {
            // The view is flipped, so y = 0 is the top and content is laid out downward.
            get { return true; }
        }
        #endregion
        #region
        public bool ScrollStop { set; get; }
        #endregion

        #region override
        public override void ScrollToPoint(CGPoint newOrigin)
        {
            // While ScrollStop is true, every scroll request is dropped and the visible area stays
            // where it is. It starts as false.
            if(!this.ScrollStop)
            {
                base.ScrollToPoint(newOrigin);
            }
        }
        #endregion
    }
}
