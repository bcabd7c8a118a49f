/*
 * Drives a film-grain adjustment panel made of an on/off checkbox and two slider controls, one for
 * grain size and one for roughness. AwakeFromNib turns the two slider outlets into slider
 * controllers and hooks all three controls to handlers. It has to run before CapabilityData or
 * AdjustParams, because both use those controllers without null checks. CapabilityData sets each
 * slider's range and tick count, and AdjustParams enables each control and loads its current value
 * from an adjustment parameter set. User changes go back out through AdjustParamChanged, keyed by
 * parameter id, and moving a slider while the checkbox is off also switches the checkbox on and
 * reports that change.
 */
using System;

using Foundation;
using AppKit;

using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
    [Register("MonoFilmGrainCtrlController")]
    public class MonoFilmGrainCtrlController : CtmPaletteControllerCommon
    {
        #region Private member declaration section
        /// <summary>
        /// Created in AwakeFromNib from the sliderSize outlet; it is null before that and after
        /// Dispose.
        /// </summary>
        private CtmMultiSliderController sliderSizeController;
        private CtmMultiSliderController sliderRoughnessController;

        /// <summary>
        /// Parameter id that HandleStateChanged reports for the checkbox; it keeps the enum's
        /// default value until AdjustParams finds the film grain switch field.
        /// </summary>
        private EAdjustmentParameters m_chkId;
        #endregion

        #region Outlet
        [Outlet]
        private NSButton chkOnOff { get; set; }

        [Outlet]
        private CtmMultiSlider sliderSize { get; set; }

        [Outlet]
        private CtmMultiSlider sliderRoughness { get; set; }
        #endregion

        /// <summary>
        /// Disposes whichever designer outlets are still set. Once AwakeFromNib has run, the two
        /// slider outlets are already null, so only the checkbox is disposed here.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (chkOnOff != null)
            {
                chkOnOff.Dispose();
                chkOnOff = null;
            }

            if (sliderSize != null)
            {
                sliderSize.Dispose();
                sliderSize = null;
            }

            if (sliderRoughness != null)
            {
                sliderRoughness.Dispose();
                sliderRoughness = null;
            }
        }

        #region Define delegate and event
        /// <summary>
        /// Raised with a parameter id and the new value when the checkbox or a slider changes, but
        /// only if a handler is attached.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the MonoFilmGrainCtrlController class.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public MonoFilmGrainCtrlController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the MonoFilmGrainCtrlController class.
        /// </summary>
        /// <param name="coder">NSCoder coder.</param>
        [Export("initWithCoder:")]
        public MonoFilmGrainCtrlController(NSCoder coder) : base(coder)
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the MonoFilmGrainCtrlController class.
        /// </summary>
        public MonoFilmGrainCtrlController() : base("MonoFilmGrainCtrl", NSBundle.MainBundle)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets member View.
        /// </summary>
        /// <value>The view.</value>
        new public MonoFilmGrainCtrl View
        {
            get
            {
                return (MonoFilmGrainCtrl)base.View;
            }
        }

        /// <summary>
        /// Gets or sets the chk identifier.
        /// </summary>
        /// <value>The chk identifier.</value>
        public EAdjustmentParameters ChkId
        {
            get { return m_chkId; }
            set { m_chkId = value; }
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
            var view = View;

            if (sliderSize != null)
            {
                // The base-class setupSlider fills sliderSizeController through the ref argument,
                // using the given string key; the handler and arrow button type can only be set
                // after that call.
                this.setupSlider(this.sliderSize, ref this.sliderSizeController,
                                                  "E_STR_ADJ_FLMGRN_SIZE");
                this.sliderSizeController.SliderValueChanged += this.HandleSliderValueChanged;
                this.sliderSizeController.ButtonType = CtmMultiSliderController.TYPES.ARROW;

                // Clearing the outlet keeps ReleaseDesignerOutlets from disposing it later; from
                // here on only sliderSizeController is used.
                this.sliderSize = null;
            }

            if (sliderRoughness != null)
            {
                this.setupSlider(this.sliderRoughness, ref this.sliderRoughnessController,
                                                       "E_STR_ADJ_FLMGRN_ROUGHNESS");
                this.sliderRoughnessController.SliderValueChanged += this.HandleSliderValueChanged;
                this.sliderRoughnessController.ButtonType = CtmMultiSliderController.TYPES.ARROW;

                // As with the size slider, the roughness outlet is dropped once its controller
                // exists.
                this.sliderRoughness = null;
            }

            // Controller event
            chkOnOff.Activated += this.HandleStateChanged;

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
            // Each controller is unsubscribed before it is disposed, so it no longer references
            // this handler; the null checks cover a controller that was never created.
            if (sliderSizeController != null)
            {
                this.sliderSizeController.SliderValueChanged -= this.HandleSliderValueChanged;
                this.sliderSizeController.Dispose();
                this.sliderSizeController = null;
            }
            if (sliderRoughnessController != null)
            {
                this.sliderRoughnessController.SliderValueChanged -= this.HandleSliderValueChanged;
                this.sliderRoughnessController.Dispose();
                this.sliderRoughnessController = null;
            }

            chkOnOff.Activated -= this.HandleStateChanged;

            // The view is disposed before the outlets, and base.Dispose still runs last.
            View.Dispose();
            ReleaseDesignerOutlets();

            base.Dispose(disposing);
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Caps the data.
        /// </summary>
        /// <param name="value">Value.</param>
        public void CapabilityData(ClassDllCapabilityData value)
        {
            // Film grain size
            if (value.srFilmGrainSizeMax.slNum != 0 ||
                value.srFilmGrainSizeMin.slNum != 0 ||
                value.srFilmGrainSizeStep.slNum != 0)
            {
                // A range with max, min and step all zero counts as not given, and the slider then
                // keeps its current settings. The tick count is the number of steps plus one: max
                // 100, min 0 and step 10 give (100 - 0) / 10 + 1 = 11 ticks.
                this.sliderSizeController.MaxValue = value.srFilmGrainSizeMax.slNum;
                this.sliderSizeController.MinValue = value.srFilmGrainSizeMin.slNum;
                this.sliderSizeController.TickMarksCount = ((value.srFilmGrainSizeMax.slNum -
                                                             value.srFilmGrainSizeMin.slNum) /
                                                            value.srFilmGrainSizeStep.slNum) + 1;
            }

            // Film grain roughness
            if (value.srFilmGrainRoughnessMax.slNum != 0 ||
                value.srFilmGrainRoughnessMin.slNum != 0 ||
                value.srFilmGrainRoughnessStep.slNum != 0)
            {
                // Roughness follows the same rule; for example, max 5, min -5 and step 1 give 10 /
                // 1 + 1 = 11 ticks.
                this.sliderRoughnessController.MaxValue = value.srFilmGrainRoughnessMax.slNum;
                this.sliderRoughnessController.MinValue = value.srFilmGrainRoughnessMin.slNum;
                this.sliderRoughnessController.TickMarksCount = ((value.srFilmGrainRoughnessMax.slNum -
                                                                  value.srFilmGrainRoughnessMin.slNum) /
                                                                 value.srFilmGrainRoughnessStep.slNum) + 1;
            }
        }

        /// <summary>
        /// Adjusts the parameters.
        /// </summary>
        /// <returns><c>true</c>, if params was adjusted, <c>false</c> otherwise.</returns>
        /// <param name="value">Value.</param>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            // Becomes true once at least one of the three film grain fields is present in the
            // parameter set.
            bool ret = false;
            bool isEnabled;

            // Each control is enabled only when its field is present, and its value is loaded only
            // then. A missing field leaves the disabled control showing its previous value.
            chkOnOff.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                      EAdjustmentParameters.ADJUSTMENTPARAMETER_FILM_GRAIN_SWITCH);
            if (isEnabled)
            {
                chkOnOff.State = value.bFilmGrainSwitch ? NSCellStateValue.On : NSCellStateValue.Off;
                // Recorded here so that HandleStateChanged reports the checkbox under the switch
                // parameter id.
                ChkId = EAdjustmentParameters.ADJUSTMENTPARAMETER_FILM_GRAIN_SWITCH;

                ret = true;
            }

            // Film grain size
            sliderSizeController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                    EAdjustmentParameters.ADJUSTMENTPARAMETER_FILM_GRAIN_SIZE);
            if (isEnabled)
            {
                // The size arrives as a numerator/denominator pair; the denominator goes to Den
                // and the numerator to IntValue.
                sliderSizeController.Den = value.srFilmGrainSize.slDen;
                sliderSizeController.IntValue = value.srFilmGrainSize.slNum;
                // HandleSliderValueChanged sends this Id along with the new value, so listeners
                // can tell size from roughness.
                sliderSizeController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_FILM_GRAIN_SIZE;

                ret = true;
            }

            // Film grain roughness
            sliderRoughnessController.Enabled = isEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value,
                                                    EAdjustmentParameters.ADJUSTMENTPARAMETER_FILM_GRAIN_ROUGHNESS);
            if (isEnabled)
            {
                sliderRoughnessController.Den = value.srFilmGrainRoughness.slDen;
                sliderRoughnessController.IntValue = value.srFilmGrainRoughness.slNum;
                sliderRoughnessController.Id = EAdjustmentParameters.ADJUSTMENTPARAMETER_FILM_GRAIN_ROUGHNESS;

                ret = true;
            }

            // Example: a set holding only the size field leaves the checkbox and the roughness
            // slider disabled, enables the size slider, and returns true.
            return ret;
        }
        #endregion

        #region Events
        /// <summary>
        /// Returns the checkbox when it is currently off and null when it is on; the sender
        /// argument plays no part.
        /// </summary>
        private NSButton comfirmCheckState(Object sender)
        {
            NSButton chkButton = null;

            if (this.chkOnOff.State == NSCellStateValue.Off)
            {
                chkButton = this.chkOnOff;
            }

            return chkButton;
        }

        /// <summary>
        /// Reports the checkbox as a boolean under ChkId, true for On. Both callers pass the
        /// checkbox as sender, and the handler reads it as an NSButton.
        /// </summary>
        private void HandleStateChanged(object sender, EventArgs e)
        {
            // Event notice
            if (AdjustParamChanged != null)
            {
                var chkButton = sender as NSButton;

                AdjustChangeParam changeParm = new AdjustChangeParam();
                changeParm.bValue = chkButton.State == NSCellStateValue.On;

                AdjustParamChanged(this.ChkId, changeParm);
            }
        }

        /// <summary>
        /// Handles the slider value changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        private void HandleSliderValueChanged(object sender, EventArgs e)
        {
            // The checkbox state is read before any listener runs, so changes that listeners make
            // to the checkbox do not affect whether it is switched on below.
            var chkButton = comfirmCheckState(sender);

            // Event notice
            if (AdjustParamChanged != null)
            {
                var slider = sender as CtmMultiSliderController;

                AdjustChangeParam changeParm = new AdjustChangeParam();
                // The slider's Id, set in AdjustParams, tells listeners which parameter this
                // integer value belongs to.
                changeParm.iValue = slider.IntValue;

                AdjustParamChanged(slider.Id, changeParm);
            }

            // If grain was off, a slider move also turns it on. The checkbox is set to On and
            // HandleStateChanged reports that, after the slider value has already been reported.
            if (chkButton != null)
            {
                chkButton.State = NSCellStateValue.On;
                HandleStateChanged(chkButton, null);
            }
        }
        #endregion
    }
}
