using System;

using Foundation;
using AppKit;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Control;
namespace LanveNor.Ui
{
    /// <summary>
    /// Controller for the view loaded from the "CtmNSViewPrintBase" nib.
    /// </summary>
    [Register("CtmNSViewPrintBaseController")]
    public class CtmNSViewPrintBaseController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public CtmNSViewPrintBaseController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public CtmNSViewPrintBaseController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        
        // Call to load from the XIB/NIB file
        public CtmNSViewPrintBaseController() : base("CtmNSViewPrintBase", NSBundle.MainBundle)
        {
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion
        
        //strongly typed view accessor
        public new CtmNSViewPrintBase View
        {
            get
            {
                // Fails with an invalid cast if the nib's view is not a CtmNSViewPrintBase.
                return (CtmNSViewPrintBase)base.View;
            }
        }
    }
}
