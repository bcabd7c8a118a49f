using System;
using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Ui.Control;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui
{
    /// <summary>
    /// Controller for the view loaded from the "CtmNSViewPrintAll" nib.
    /// </summary>
    [Register("CtmNSViewPrintAllController")]
    public class CtmNSViewPrintAllController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public CtmNSViewPrintAllController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmNSViewPrintAllController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        
        // Call to load from the XIB/NIB file
        public CtmNSViewPrintAllController() : base("CtmNSViewPrintAll", NSBundle.MainBundle)
        {
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion
        
        //strongly typed view accessor
        public new CtmNSViewPrintAll View
        {
            get
            {
                // Fails with an invalid cast if the nib's view is not a CtmNSViewPrintAll.
                return (CtmNSViewPrintAll)base.View;
            }
        }
    }
}
