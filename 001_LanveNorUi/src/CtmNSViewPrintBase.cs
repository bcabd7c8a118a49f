/*
 * A white backing view for print layouts, registered under its class name so XIB files can create
 * it. Every redraw fills the requested area with white. OwnFrameColor only stores a colour, white
 * by default, for other code to get or set.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Control;

namespace LanveNor.Ui
{
    [Register("CtmNSViewPrintBase")]
    public class CtmNSViewPrintBase : NSView
    {

        #region properties

        public NSColor OwnFrameColor
        {
            get { return _ownFrameColor; }
            set { _ownFrameColor = value; }
        }

        #endregion

        #region constants
        private NSColor _ownFrameColor = NSColor.White;
        #endregion

        #region Constructors

        // Called when created from unmanaged code
        public CtmNSViewPrintBase(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmNSViewPrintBase(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion

        #region override methods
        protected override void Dispose(bool disposing)
        {          
            base.Dispose(disposing);
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }

        public override void DrawRect(CGRect dirtyRect)
        {
            // Only dirtyRect is painted, so a partial redraw repaints just the region AppKit
            // invalidated and leaves the rest of the view as it was drawn before.
            NSUtility.FillRectangle(NSColor.White, dirtyRect);
        }
        #endregion
    }
}
