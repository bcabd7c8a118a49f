using System;
using System.Linq;

using Foundation;
using AppKit;

using LanveNor.Common;
using LanveNor.Ui.Control;

namespace LanveNor.Ui
{
    /// <summary>
    /// Window controller for the splash window loaded from the "SplashScreen" nib.
    /// </summary>
    [Register("SplashScreenController")]
    public class SplashScreenController : NSWindowController
    {
        #region override
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
        #region Constructors

        // Called when created from unmanaged code
        public SplashScreenController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public SplashScreenController(NSCoder coder) : base(coder)
        {
            Initialize();
        }
        
        // Call to load from the XIB/NIB file
        public SplashScreenController() : base("SplashScreen")
        {
            Initialize();
        }
        
        // Shared initialization code
        void Initialize()
        {
        }
        #endregion

        //strongly typed window accessor
        public new SplashScreen Window {
            get {
                // Fails with an invalid cast if the nib's window is not a SplashScreen.
                return (SplashScreen)base.Window;
            }
        }

        #region override Methods
        protected override void Dispose(bool disposing)
        {
            // The window is disposed before the base controller releases it; this runs only on
            // an explicit Dispose call, not from the finalizer path.
            if (disposing)
            {
                Window?.Dispose();
            }
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        #endregion
    }
}
