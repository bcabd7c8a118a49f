/*
 * Wraps one aspect-ratio drop-down outlet (CtmCmbAspectSetting) for the adjustment palette. The
 * drop-down itself raises AdjustParamChanged. This controller has no event of its own, and owners
 * subscribe through PlusEqualAdjustParamChanged and MinusEqualAdjustParamChanged. AwakeFromNib
 * tags the list with E_AP_ASPECT_RATIO and a starting trimming mode. CapabilityData can replace
 * that mode, and AdjustParams selects the current ratio.
 */
using System;

using Foundation;
using AppKit;

using LanveNor.Ui.AdustPalette;

using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    [Foundation.Register("AspectRatioCtrlController")]
    public class AspectRatioCtrlController : CtmPaletteControllerCommon
    {

        [Outlet]
        private CtmCmbAspectSetting aspectDropDownList { get; set; }


        void ReleaseDesignerOutlets()
        {
            if (aspectDropDownList != null)
            {
                aspectDropDownList.Dispose();
                aspectDropDownList = null;
            }
        }

        /// <summary>
        /// Write-only. It forwards straight to the drop-down, so the outlet must be connected
        /// before this is set.
        /// </summary>
        public CtmCmbAspectSetting.ASPECT_SET_DIALOG_TYPE AspectSetDialogType
        {
            set
            {
                aspectDropDownList.AspectSetDialogType = value;
            }
        }

        #region Constructors

        // Called when created from unmanaged code
        public AspectRatioCtrlController(IntPtr handle)
            : base(handle)
        {
            Initialize();
        }

        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public AspectRatioCtrlController(NSCoder coder)
            : base(coder)
        {
            Initialize();
        }

        // Call to load from the XIB/NIB file
        public AspectRatioCtrlController()
            : base("AspectRatioCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }

        // Shared initialization code
        void Initialize()
        {

        }

        #endregion
		 
        //strongly typed view accessor
        public new AspectRatioCtrl View
        {
            get
            {
                return (AspectRatioCtrl)base.View;
            }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            if (aspectDropDownList != null)
            {
                aspectDropDownList.Id = EAdjustmentParameters.E_AP_ASPECT_RATIO;
                // Starting trimming mode, used until CapabilityData supplies one.
                aspectDropDownList.usTrimmingMode = 1;
            }
        }

		protected override void Dispose (bool disposing)
        {

            // Teardown order is the view, then the outlets, then the base class.
            View.Dispose();

            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        public ClassDllCapabilityData CapabilityData
        {
            set
            {
				// Any exception thrown while copying the mode is swallowed, so the drop-down keeps
				// its previous trimming mode.
				try
				{
                    aspectDropDownList.usTrimmingMode = value.usTrimmingMode;
				}
				catch (Exception)
				{
				}
            }
        }

        public Boolean AdjustParams(ClassAdjustmentParameters value)
        {
            aspectDropDownList.Enabled = true;

            // bInitialized is false only while the selection is made from the parameters, and it
            // is set back to true right after.
            aspectDropDownList.bInitialized = false;
            aspectDropDownList.SelectItem(value.eAspectRatio);
            aspectDropDownList.bInitialized = true;

            // Returns the Enabled value set at the start of this method.
            return aspectDropDownList.Enabled;
        }

        /// <summary>
        /// Handlers attach directly to the drop-down, so they receive its Id (E_AP_ASPECT_RATIO)
        /// and its parameter objects.
        /// </summary>
        public void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
            aspectDropDownList.AdjustParamChanged += func;
        }
        public void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
            aspectDropDownList.AdjustParamChanged -= func;
        }
    }
}
