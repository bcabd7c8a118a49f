using System;
using Foundation;
using AppKit;
using CoreGraphics;

using LanveNor.Common;
using LanveNor.Ui.Control;
namespace LanveNor.Ui
{
    /// <summary>
    /// Controller for the view loaded from the "CtmNSViewPrintEach" nib.
    /// </summary>
    [Register ("CtmNSViewPrintEachController")]
    public class CtmNSViewPrintEachController : NSViewController
    {
        #region Constructors

        // Called when created from unmanaged code
        public CtmNSViewPrintEachController (IntPtr handle) : base(handle)
        {
            Initialize ();
        }
        
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public CtmNSViewPrintEachController (NSCoder coder) : base(coder)
        {
            Initialize ();
        }
        
        // Call to load from the XIB/NIB file
        public CtmNSViewPrintEachController () : base ("CtmNSViewPrintEach", NSBundle.MainBundle)
        {
            Initialize ();
        }

        // Shared initialization code
        void Initialize ()
        {
        }
        #endregion
        
        //strongly typed view accessor
        public new CtmNSViewPrintEach View {
            get {
                // Fails with an invalid cast if the nib's view is not a CtmNSViewPrintEach.
                return (CtmNSViewPrintEach)base.View;
            }
        }

        #region override methods
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }
}
