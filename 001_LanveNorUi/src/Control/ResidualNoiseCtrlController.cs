/*
 * Drives a residual noise panel with one seven-option radio group placed between two labels, lblL
 * and lblR. AwakeFromNib swaps the placeholder outlet for a radio controller at the same frame,
 * sets its tooltip from a string resource and routes its selection changes to
 * MatrixSelectionChanged, which raises AdjustParamChanged. Type picks the color or the monochrome
 * residual field in AdjustParams, which enables the group and colors the labels white when that
 * field is present. When the field is absent, the result depends on the image process engine
 * version: versions 4 and 5 return false, and other versions return true with grey labels.
 * AwakeFromNib must run before BatchDisplay or AdjustParams, since both use the controller.
 */
using System;

using AppKit;
using Foundation;

using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    [Register("ResidualNoiseCtrlController")]
    public class ResidualNoiseCtrlController : NSViewController
    {
        #region Private member declaration section
        /// <summary>
        /// It is COLOR unless changed through Type, and it decides which residual field
        /// AdjustParams reads.
        /// </summary>
        private TYPES m_type;
        /// <summary>
        /// Copied to the radio group's HiddenLabels whenever it is set.
        /// </summary>
        private Boolean m_bBatchDisplay;

        /// <summary>
        /// Created in AwakeFromNib to replace the residualNoise outlet.
        /// </summary>
        private CtmHorizon7RadioButtonController residualNoiseController;
        #endregion

        #region Outlet
        [Outlet]
        private NSTextField lblL { get; set; }

        [Outlet]
        private NSTextField lblR { get; set; }

        [Outlet]
        private CtmHorizon7RadioButton residualNoise { get; set; }
        #endregion

        /// <summary>
        /// residualNoise is already null here once AwakeFromNib has replaced it, but the two labels
        /// are still disposed.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (residualNoise != null)
            {
                residualNoise.Dispose();
                residualNoise = null;
            }

            if (lblL != null)
            {
                lblL.Dispose();
                lblL = null;
            }

            if (lblR != null)
            {
                lblR.Dispose();
                lblR = null;
            }
        }

        #region Define delegate and event
        /// <summary>
        /// Raised with the parameter id and selected value when the radio selection changes, but
        /// only if a handler is attached.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Type enum
        /// </summary>
        public enum TYPES : uint {
            /// <summary>
            /// COLOR makes AdjustParams read srResidualColor, and MONO makes it read
            /// srResidualMonochrome.
            /// </summary>
            COLOR = 0,
            MONO = 1
        };

        /// <summary>
        /// Initializes a new instance of the ResidualNoiseCtrlController class.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public ResidualNoiseCtrlController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the ResidualNoiseCtrlController class.
        /// </summary>
        /// <param name="coder">NSCoder coder.</param>
        [Export("initWithCoder:")]
        public ResidualNoiseCtrlController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the ResidualNoiseCtrlController class.
        /// </summary>
        public ResidualNoiseCtrlController() : base("ResidualNoiseCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            m_type = TYPES.COLOR;
            m_bBatchDisplay = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets member View.
        /// </summary>
        /// <value>The view.</value>
        new public ResidualNoiseCtrl View {
            get {
                return (ResidualNoiseCtrl)base.View;
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public TYPES Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
        #endregion

        #region Override super's methods
        /// <summary>
        /// Awakes from nib.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Force the view to load so we can access it's SubViews property in here.
            NSView view = this.View;

            if (residualNoise != null)
            {
                // The frame is copied before the placeholder is disposed, so the controller's view
                // lands exactly where the placeholder was.
                var rect = residualNoise.Frame;
                residualNoiseController = new CtmHorizon7RadioButtonController();
                residualNoiseController.View.Frame = rect;
                residualNoiseController.MatrixSelectionChanged += MatrixSelectionChanged;
                view.AddSubview(residualNoiseController.View);

                residualNoiseController.Title = "";

                residualNoise.Dispose();
                // Clearing the outlet keeps ReleaseDesignerOutlets from disposing it a second
                // time.
                residualNoise = null;
            }

            // The tooltip text is looked up using the enum member's name as the key.
            StringTxtData stringTxtData = Utility.GetStringTxt4Control(StringTextEnums.E_STR_ADJ_NR_RAW_INTENSITY.ToString());
            residualNoiseController.ToolTip = stringTxtData.Text;

            // String txt
            var strList = View.Subviews;
            NSUtility.SetupResourceTxt(strList);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the
        /// <see cref="T:AppKit.NSViewController"/> object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> releases both managed and unmanaged resources; otherwise,
        /// releases only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The controller is unsubscribed before it is disposed; the null check covers a
            // controller that was never created.
            if (residualNoiseController != null)
            {
                residualNoiseController.MatrixSelectionChanged -= MatrixSelectionChanged;

                residualNoiseController.Dispose();
                residualNoiseController = null;
            }

            View.Dispose();
            ReleaseDesignerOutlets();

            base.Dispose(disposing);
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Sets the batch display.
        /// </summary>
        /// <value><c>true</c> if batch display; otherwise, <c>false</c>.</value>
        public bool BatchDisplay
        {
            private get
            {
                return m_bBatchDisplay;
            }
            set
            {
                // Hides or shows the radio group's labels, so the controller must already exist.
                this.m_bBatchDisplay = value;
                this.residualNoiseController.HiddenLabels = this.m_bBatchDisplay;
            }
        }

        /// <summary>
        /// Caps the data.
        /// </summary>
        /// <param name="value">Value.</param>
        public void CapabilityData(ClassDllCapabilityData value)
        {
        }

        /// <summary>
        /// Adjusts the parameters.
        /// </summary>
        /// <returns><c>true</c>, if params was adjusted, <c>false</c> otherwise.</returns>
        /// <param name="value">Value.</param>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            // Stays false only on the engine version 4 or 5 branch, when the field is absent.
            bool ret = false;
            bool isEnabled;

            if (m_type == TYPES.COLOR)
            {
                residualNoiseController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                      EAdjustmentParameters.ADJUSTMENTPARAMETER_RESIDUAL_NR_COLOR_ISO);
                // With the field present, the group is enabled, its value and Id are loaded, and
                // both labels turn white.
                if (isEnabled)
                {
                    residualNoiseController.Value = value.srResidualColor.slNum;
                    residualNoiseController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_RESIDUAL_NR_COLOR_ISO;

                    ret = true;
                    this.lblL.TextColor = NSColor.White;
                    this.lblR.TextColor = NSColor.White;
                }
                else if (((EImageProcessEngineVersion)value.eProcessVersion == EImageProcessEngineVersion.IMAGEPROCESS_ENGINE_VER_4) ||
                         ((EImageProcessEngineVersion)value.eProcessVersion == EImageProcessEngineVersion.IMAGEPROCESS_ENGINE_VER_5))
                {
                    // With the field absent and engine version 4 or 5, the method returns false
                    // and leaves the label colors and the group's value unchanged; the group was
                    // already disabled above.
                    ret = false;
                }
                else
                {
                    // With the field absent and any other engine version, the method still returns
                    // true, but the disabled group's labels turn grey.
                    ret = true;
                    this.lblL.TextColor = NSColor.Gray;
                    this.lblR.TextColor = NSColor.Gray;
                }
            }
            else
            {
                residualNoiseController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                  EAdjustmentParameters.ADJUSTMENTPARAMETER_RESIDUAL_NR_MONOCHROME_ISO);
                if (isEnabled)
                {
                    // The monochrome field feeds the same group, and the Id switches so
                    // MatrixSelectionChanged reports selections under the monochrome parameter.
                    residualNoiseController.Value = value.srResidualMonochrome.slNum;
                    residualNoiseController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_RESIDUAL_NR_MONOCHROME_ISO;

                    ret = true;
                    this.lblL.TextColor = NSColor.White;
                    this.lblR.TextColor = NSColor.White;
                }
                else if (((EImageProcessEngineVersion)value.eProcessVersion == EImageProcessEngineVersion.IMAGEPROCESS_ENGINE_VER_4) ||
                         ((EImageProcessEngineVersion)value.eProcessVersion == EImageProcessEngineVersion.IMAGEPROCESS_ENGINE_VER_5))
                {
                    // Uses the same engine version rule as COLOR mode.
                    ret = false;
                }
                else
                {
                    ret = true;
                    this.lblL.TextColor = NSColor.Gray;
                    this.lblR.TextColor = NSColor.Gray;
                }
            }

            return ret;
        }
        #endregion

        #region Events
        /// <summary>
        /// Matrixs the selection changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void MatrixSelectionChanged(object sender, EventArgs e)
        {
            // Event notice
            if (AdjustParamChanged != null)
            {
                // The sender is residualNoiseController, whose Id was set in AdjustParams.
                var radioCtrl = sender as CtmHorizon7RadioButtonController;

                AdjustChangeParam changeParm = new AdjustChangeParam();
                // The selection is sent as an unsigned 16-bit value in usValue.
                changeParm.usValue = (ushort)radioCtrl.Value;

                AdjustParamChanged(radioCtrl.Id, changeParm);
            }
        }
        #endregion
    }
}
