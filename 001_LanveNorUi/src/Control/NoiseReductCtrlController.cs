/*
 * Drives a noise reduction panel with three five-option radio groups, for chroma, luminance and
 * pattern noise. AwakeFromNib replaces each placeholder outlet with a radio controller placed at
 * the same frame, gives it a title key and routes its selection changes to MatrixSelectionChanged.
 * Type chooses which parameter fields AdjustParams reads: COLOR uses all three groups with the
 * color fields, while MONO disables the chroma group and uses the monochrome luminance and pattern
 * fields. BatchDisplay hides the groups' labels and is also passed to the ISO speed check.
 * BatchDisplay and AdjustParams both use the controllers, so AwakeFromNib has to run first.
 */
using System;

using AppKit;
using Foundation;

using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    [Register("NoiseReductCtrlController")]
    public class NoiseReductCtrlController : NSViewController
    {
        #region Private member declaration section
        /// <summary>
        /// Selects the color or the monochrome fields in AdjustParams; it is COLOR unless changed
        /// through Type.
        /// </summary>
        private TYPES m_type;
        /// <summary>
        /// Passed to the ISO speed check in AdjustParams and copied to each radio group's
        /// HiddenLabels.
        /// </summary>
        private Boolean m_bBatchDisplay;

        private CtmHorizon5RadioButtonController radiosColorController;
        private CtmHorizon5RadioButtonController radiosBrightnessController;
        private CtmHorizon5RadioButtonController radiosBandingController;
        #endregion

        #region Outlet
        [Outlet]
        private CtmHorizon5RadioButton radiosColor { get; set; }

        [Outlet]
        private CtmHorizon5RadioButton radiosBrightness { get; set; }

        [Outlet]
        private CtmHorizon5RadioButton radiosBanding { get; set; }
        #endregion

        /// <summary>
        /// Only outlets that AwakeFromNib has not already replaced are still set here.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (radiosColor != null)
            {
                radiosColor.Dispose();
                radiosColor = null;
            }

            if (radiosBrightness != null)
            {
                radiosBrightness.Dispose();
                radiosBrightness = null;
            }

            if (radiosBanding != null)
            {
                radiosBanding.Dispose();
                radiosBanding = null;
            }
        }

        #region Define delegate and event
        /// <summary>
        /// Raised with the group's parameter id and selected value when a radio selection changes,
        /// but only if a handler is attached.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Type enum
        /// </summary>
        public enum TYPES : uint {
            COLOR = 0,
            MONO = 1
        };

        /// <summary>
        /// Initializes a new instance of the NoiseReductCtrlController class.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public NoiseReductCtrlController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the NoiseReductCtrlController class.
        /// </summary>
        /// <param name="coder">NSCoder coder.</param>
        [Export("initWithCoder:")]
        public NoiseReductCtrlController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the NoiseReductCtrlController class.
        /// </summary>
        public NoiseReductCtrlController() : base("NoiseReductCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            // Defaults to the color fields, with labels shown.
            m_type = TYPES.COLOR;
            m_bBatchDisplay = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets member View.
        /// </summary>
        /// <value>The view.</value>
        new public NoiseReductCtrl View {
            get {
                return (NoiseReductCtrl)base.View;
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

            if (radiosColor != null)
            {
                // The placeholder's frame is copied before the placeholder is disposed, so the new
                // controller's view takes its exact place in the panel.
                var rect = radiosColor.Frame;
                radiosColorController = new CtmHorizon5RadioButtonController();
                radiosColorController.View.Frame = rect;
                // All three groups share one handler; the controller's Id, set in AdjustParams,
                // tells them apart.
                radiosColorController.MatrixSelectionChanged += MatrixSelectionChanged;
                view.AddSubview(radiosColorController.View);

                // The title is given as a string key and passed through unchanged.
                radiosColorController.Title = "E_STR_ADJ_NR_CHROMA";

                // The placeholder is disposed and the outlet cleared, so ReleaseDesignerOutlets
                // skips it and only the controller's view stays in the panel.
                radiosColor.Dispose();
                radiosColor = null;
            }

            if (radiosBrightness != null)
            {
                // Same replacement as for the chroma group, here for luminance.
                var rect = radiosBrightness.Frame;
                radiosBrightnessController = new CtmHorizon5RadioButtonController();
                radiosBrightnessController.View.Frame = rect;
                radiosBrightnessController.MatrixSelectionChanged += MatrixSelectionChanged;
                view.AddSubview(radiosBrightnessController.View);

                radiosBrightnessController.Title = "E_STR_ADJ_NR_LUMA";

                radiosBrightness.Dispose();
                radiosBrightness = null;
            }

            if (radiosBanding != null)
            {
                // Same replacement again, here for the pattern noise group.
                var rect = radiosBanding.Frame;
                radiosBandingController = new CtmHorizon5RadioButtonController();
                radiosBandingController.View.Frame = rect;
                radiosBandingController.MatrixSelectionChanged += MatrixSelectionChanged;
                view.AddSubview(radiosBandingController.View);

                radiosBandingController.Title = "E_STR_ADJ_NR_PTRN";

                radiosBanding.Dispose();
                radiosBanding = null;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the
        /// <see cref="T:AppKit.NSViewController"/> object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> releases both managed and unmanaged resources; otherwise,
        /// releases only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Each controller is unsubscribed before it is disposed; the null checks cover a
            // controller that was never created.
            if (radiosColorController != null)
            {
                radiosColorController.MatrixSelectionChanged -= MatrixSelectionChanged;

                radiosColorController.Dispose();
                radiosColorController = null;
            }
            if (radiosBrightnessController != null)
            {
                radiosBrightnessController.MatrixSelectionChanged -= MatrixSelectionChanged;

                radiosBrightnessController.Dispose();
                radiosBrightnessController = null;
            }
            if (radiosBandingController != null)
            {
                radiosBandingController.MatrixSelectionChanged -= MatrixSelectionChanged;

                radiosBandingController.Dispose();
                radiosBandingController = null;
            }

            // The view is disposed before the outlets, and base.Dispose runs last.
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
            // The getter is private; in this class only AdjustParams reads it, for the ISO speed
            // check.
            private get
            {
                return m_bBatchDisplay;
            }
            set
            {
                // Hides or shows the labels on all three groups at once, so the groups must
                // already exist.
                this.m_bBatchDisplay = value;
                this.radiosColorController.HiddenLabels = this.m_bBatchDisplay;
                this.radiosBrightnessController.HiddenLabels = this.m_bBatchDisplay;
                this.radiosBandingController.HiddenLabels = this.m_bBatchDisplay;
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
            // Becomes true once any field for the current Type is present.
            bool ret = false;
            bool isEnabled;

            if (m_type == TYPES.COLOR)
            {
                // Color noise reduction
                radiosColorController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                       EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_CHROMA_COLOR_ISO);
                // A present field first enables the group, then the ISO speed check decides
                // whether it stays enabled, and the value is loaded only if it does.
                if (isEnabled)
                {
                    // Example: the chroma field is present but CheckIsoSpeed returns false. The
                    // group ends up disabled and keeps its previous selection, yet it still gets
                    // its Id and ret becomes true.
                    radiosColorController.Enabled = BusinessLogic.CheckIsoSpeed(value, this.BatchDisplay);
                    if (radiosColorController.Enabled)
                    {
                        radiosColorController.Value = value.srChromaNoiseColor.slNum;
                    }

                    radiosColorController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_CHROMA_COLOR_ISO;

                    ret = true;
                }

                // Luminance noise reduction
                radiosBrightnessController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                        EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_LUMA_COLOR_ISO);
                if (isEnabled)
                {
                    // Luminance uses the same two-step enable rule as chroma.
                    radiosBrightnessController.Enabled = BusinessLogic.CheckIsoSpeed(value, this.BatchDisplay);
                    if (radiosBrightnessController.Enabled)
                    {
                        radiosBrightnessController.Value = value.srLumaNoiseColor.slNum;
                    }

                    radiosBrightnessController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_LUMA_COLOR_ISO;

                    ret = true;
                }

                // Band noise reduction
                radiosBandingController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                      EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_PATTERN_COLOR_ISO);
                // Pattern noise skips the ISO speed check, so a present field is enough to enable
                // the group and load its value.
                if (isEnabled)
                {
                    radiosBandingController.Value = value.srBandingNoiseColor.slNum;
                    radiosBandingController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_PATTERN_COLOR_ISO;

                    ret = true;
                }
            }
            else
            {
                // In MONO mode the chroma group is always disabled, and its value and Id are left
                // as they were.
                radiosColorController.Enabled = false;

                // Luminance noise reduction
                radiosBrightnessController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                    EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_LUMA_MONOCHROME_ISO);
                if (isEnabled)
                {
                    // The monochrome luminance field goes through the same ISO speed check as the
                    // color one.
                    radiosBrightnessController.Enabled = BusinessLogic.CheckIsoSpeed(value, this.BatchDisplay);
                    if (radiosBrightnessController.Enabled)
                    {
                        radiosBrightnessController.Value = value.srLumaNoiseMonochrome.slNum;
                    }

                    // The Id switches to the monochrome parameter, so MatrixSelectionChanged
                    // reports selections under that id.
                    radiosBrightnessController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_LUMA_MONOCHROME_ISO;

                    ret = true;
                }

                // Band noise reduction
                radiosBandingController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                  EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_PATTERN_MONOCHROME_ISO);
                if (isEnabled)
                {
                    // As in COLOR mode, pattern noise has no ISO speed check.
                    radiosBandingController.Value = value.srBandingNoiseMonochrome.slNum;
                    radiosBandingController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_NR_PATTERN_MONOCHROME_ISO;

                    ret = true;
                }
            }

            // Example: MONO with neither monochrome field present disables all three groups and
            // returns false.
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
                // The sender is the radio controller whose selection changed; its Id was set in
                // AdjustParams.
                var radioCtrl = sender as CtmHorizon5RadioButtonController;

                AdjustChangeParam changeParm = new AdjustChangeParam();
                // The selection is sent as an unsigned 16-bit value in usValue.
                changeParm.usValue = (ushort)radioCtrl.Value;

                AdjustParamChanged(radioCtrl.Id, changeParm);
            }
        }
        #endregion
    }
}
