/*
 * Base view controller for palettes that place multi-slider controls inside their own view.
 */
using System;
using System.Linq;
using AppKit;
using Foundation;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Forms;
using LanveNor.Ui;

namespace LanveNor.Ui.Control
{
    public class CtmPaletteControllerCommon : NSViewController
    {
        #region Constructors
        // Called when created from unmanaged code
        public CtmPaletteControllerCommon (IntPtr handle) : base (handle)
        {
            Initialize ();
        }
        
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public CtmPaletteControllerCommon (NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        
        // Call to load from the XIB/NIB file
        public CtmPaletteControllerCommon (string xib, NSBundle bundle) : base (xib, bundle)
        {
            Initialize ();
        }
        
        // Shared initialization code
        void Initialize ()
        {
        }

        #endregion

        /// <summary>
        /// Creates a new slider controller, gives its view the frame of resView and adds it to this
        /// controller's View, so resView's frame is read in View's coordinates. The new controller
        /// is returned through target. When resView is null nothing is created and target keeps its
        /// value. resView itself stays where it is.
        /// </summary>
        protected void setupSlider(NSView resView, ref CtmMultiSliderController target, String title)
        {
            if (resView != null)
            {           
				CoreGraphics.CGRect rect = resView.Frame;
                target = new CtmMultiSliderController ();
                target.View.Frame = rect;
				View.AddSubview (target.View);
                target.Title = title;
            }
        }
	}
}
