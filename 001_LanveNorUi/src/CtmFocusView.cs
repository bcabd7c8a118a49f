using System;

using Foundation;
using AppKit;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.OpenCV;
using LanveNor.Preference;

namespace LanveNor.Ui
{
    /// <summary>
    /// View that accepts keyboard focus so it can receive key events.
    /// </summary>
    [Register("CtmFocusView")]
    public class CtmFocusView : NSView
    {
        
        #region Constructors

        // Called when created from unmanaged code
        public CtmFocusView(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmFocusView(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion

        /// <summary>
        /// Returning true lets the view become first responder when clicked or tabbed to.
        /// </summary>
        public override bool AcceptsFirstResponder()
        {
            return true;
        }

    }
}
