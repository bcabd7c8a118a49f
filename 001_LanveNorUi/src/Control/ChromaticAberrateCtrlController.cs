/*
 * Controls lateral colour correction with two checkboxes, Profile and Manual, that act as mutually
 * exclusive modes. Three sliders sit under them: one profile slider and separate red and blue
 * sliders. m_eColorAberrationSwitch holds the current mode (OFF, PROFILE or MANUAL), and
 * updataSliderEnable derives every slider's enabled state from it. AdjustParams loads the mode and
 * values from a parameter set. The checkbox and slider handlers report user changes through
 * AdjustParamChanged. BatchDisplay lets the Profile checkbox stay usable even when no lens profile
 * data is present.
 */
using System;

using Foundation;
using AppKit;

using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;

using CoreGraphics;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    [Foundation.Register("ChromaticAberrateCtrlController")]
    public class ChromaticAberrateCtrlController : CtmPaletteControllerCommon
    {
        /// <summary>
        /// Created in AwakeFromNib from the matching outlets. CapabilityData, AdjustParams and
        /// updataSliderEnable dereference them, so they must run after it.
        /// </summary>
        CtmMultiSliderController sliderProfileController;
        CtmMultiSliderController sliderRedController;
        CtmMultiSliderController sliderBlueController;

        /// <summary>
        /// Set only by AdjustParams, and only when the switch field is present. HandleStateChanged
        /// reports the mode under this id.
        /// </summary>
        private EAdjustmentParameters m_chkId;
        /// <summary>
        /// Current mode, and the single input to updataSliderEnable. It starts as OFF.
        /// </summary>
        private EColorAberrationSwitch m_eColorAberrationSwitch;

        [Outlet]
        private NSButton chkProfile { get; set; }

        [Outlet]
        private CtmMultiSlider sliderProfile { get; set; }

        [Outlet]
        private NSButton chkManual { get; set; }

        [Outlet]
        private CtmMultiSlider sliderRed { get; set; }

        [Outlet]
        private CtmMultiSlider sliderBlue { get; set; }

        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        void ReleaseDesignerOutlets()
        {
            if (chkProfile != null)
            {
                chkProfile.Dispose();
                chkProfile = null;
            }

            if (sliderProfile != null)
            {
                sliderProfile.Dispose();
                sliderProfile = null;
            }

            if (chkManual != null)
            {
                chkManual.Dispose();
                chkManual = null;
            }
            if (sliderRed != null)
            {
                sliderRed.Dispose();
                sliderRed = null;
            }

            if (sliderBlue != null)
            {
                sliderBlue.Dispose();
                sliderBlue = null;
            }
        }
        #region Constructors

        // Called when created from unmanaged code
        public ChromaticAberrateCtrlController(IntPtr handle) : base (handle)
        {
            Initialize ();
        }
        
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public ChromaticAberrateCtrlController (NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        
        // Call to load from the XIB/NIB file
        public ChromaticAberrateCtrlController () : base ("ChromaticAberrateCtrl", NSBundle.MainBundle)
        {
            Initialize ();
        }
        
        // Shared initialization code
        void Initialize ()
        {
            // Runs in every constructor, so the mode starts as OFF and BatchDisplay as false
            // whichever path created the controller.
            m_eColorAberrationSwitch = EColorAberrationSwitch.OFF;
            BatchDisplay = false;
        }
        
        #endregion

        //strongly typed view accessor
        public new ChromaticAberrateCtrl View {
            get {
                return (ChromaticAberrateCtrl)base.View;
            }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            var view = this.View;

            if (sliderProfile != null)
            {
                // The profile slider gets an empty resource key, an empty title and arrow buttons.
                // The red and blue sliders get titles from resource strings.
                setupSlider(sliderProfile, ref sliderProfileController, "");
                sliderProfileController.SliderValueChanged += HandleSliderValueChanged;
                sliderProfileController.ButtonType = CtmMultiSliderController.TYPES.ARROW;
                sliderProfileController.Title = "";

                sliderProfile.Dispose();
                sliderProfile = null;
            }
			

            if (sliderRed != null)
            {
                setupSlider(sliderRed, ref sliderRedController, "E_STR_ADJ_CA_RED_CHANNEL_TITLE");
                sliderRedController.SliderValueChanged += HandleSliderValueChanged;

                sliderRed.Dispose();
                sliderRed = null;
            }

            if (sliderBlue != null)
            {
                setupSlider(sliderBlue, ref sliderBlueController, "E_STR_ADJ_CA_BLUE_CHANNEL_TITLE");
                sliderBlueController.SliderValueChanged += HandleSliderValueChanged;

                sliderBlue.Dispose();
                sliderBlue = null;
            }

            // Both checkboxes share one handler, which compares the sender against chkProfile to
            // tell which one changed.
            chkProfile.Activated += HandleStateChanged;
            chkManual.Activated += HandleStateChanged;
            // The Profile checkbox tooltip comes from the string table rather than the nib.
            StringTxtData stringData = Utility.GetStringTxt4Control(StringTextEnums.STR_ADJ_CA_CHECKBOXPROFILE.ToString());
            chkProfile.ToolTip = stringData.Text;

            NSUtility.SetupResourceTxt(View.Subviews);
        }

        protected override void Dispose (bool disposing)
        {

            if (sliderProfileController != null)
            {
                sliderProfileController.SliderValueChanged -= HandleSliderValueChanged;
                sliderProfileController.Dispose();
                sliderProfileController = null;
            }

            if (sliderRedController != null)
            {
                sliderRedController.SliderValueChanged -= HandleSliderValueChanged;
                sliderRedController.Dispose();
                sliderRedController = null;
            }

            if (sliderBlueController != null)
            {
                sliderBlueController.SliderValueChanged -= HandleSliderValueChanged;
                sliderBlueController.Dispose();
                sliderBlueController = null;
            }

            View.Dispose();

            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Public setter with a private getter. Outside code can set it, but only AdjustParams
        /// reads it.
        /// </summary>
        public Boolean BatchDisplay
        {
            private get;
            set;
        }

        public void CapabilityData(ClassDllCapabilityData value)
        {
            // The range is applied only when max, min and step are not all zero. The tick count is
            // (max-min)/step+1 with integer division. For example, min -10, max 10 and step 1 give
            // 21 ticks.
            if (value.srColorAberrationProfileMax.slNum != 0
                || value.srColorAberrationProfileMin.slNum != 0
                || value.srColorAberrationProfileStep.slNum != 0)
            {
                sliderProfileController.MaxValue = value.srColorAberrationProfileMax.slNum;
                sliderProfileController.MinValue = value.srColorAberrationProfileMin.slNum;
                sliderProfileController.TickMarksCount = (value.srColorAberrationProfileMax.slNum - value.srColorAberrationProfileMin.slNum)/value.srColorAberrationProfileStep.slNum + 1;
            }

            if (value.srColorAberrationRedMax.slNum != 0
                || value.srColorAberrationRedMin.slNum != 0
                || value.srColorAberrationRedStep.slNum != 0)
            {
                sliderRedController.MaxValue = value.srColorAberrationRedMax.slNum;
                sliderRedController.MinValue = value.srColorAberrationRedMin.slNum;
                sliderRedController.TickMarksCount = (value.srColorAberrationRedMax.slNum - value.srColorAberrationRedMin.slNum)/value.srColorAberrationRedStep.slNum + 1;
            }

            if (value.srColorAberrationBlueMax.slNum != 0
                || value.srColorAberrationBlueMin.slNum != 0
                || value.srColorAberrationBlueStep.slNum != 0)
            {
                sliderBlueController.MaxValue = value.srColorAberrationBlueMax.slNum;
                sliderBlueController.MinValue = value.srColorAberrationBlueMin.slNum;
                sliderBlueController.TickMarksCount = (value.srColorAberrationBlueMax.slNum - value.srColorAberrationBlueMin.slNum)/value.srColorAberrationBlueStep.slNum + 1;
            }
        }

        public Boolean AdjustParams(ClassAdjustmentParameters value)
        {
            bool changed = false;

            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AP_COLOR_ABERRATION_SWITCH))
            {
                // The Profile checkbox is enabled only when the parameters carry a non-zero lens
                // profile pointer, unless BatchDisplay forces it on. The Manual checkbox is always
                // enabled while the field is present.
                chkProfile.Enabled = value.pLensProfileData != System.IntPtr.Zero ? true : false;
                if(BatchDisplay)
                {
                    chkProfile.Enabled = true;
                }
                chkManual.Enabled = true;

                m_eColorAberrationSwitch = value.eColorAberrationSwitch;
                // Both states are derived from the one enum value, so at most one box is checked.
                // OFF leaves both unchecked.
                chkProfile.State = (m_eColorAberrationSwitch == EColorAberrationSwitch.PROFILE) ? NSCellStateValue.On : NSCellStateValue.Off;
                chkManual.State = (m_eColorAberrationSwitch == EColorAberrationSwitch.MANUAL) ? NSCellStateValue.On : NSCellStateValue.Off;

                m_chkId = EAdjustmentParameters.E_AP_COLOR_ABERRATION_SWITCH;

                changed = true;
            }
            else
            {
                // When the switch field is absent, both checkboxes are disabled.
                // m_eColorAberrationSwitch keeps whatever value it had before.
                chkProfile.Enabled = false;
                chkManual.Enabled = false;
            }

            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AP_COLOR_ABERRATION_PROFILE))
            {
                // This enabled state is provisional. updataSliderEnable at the end of the method
                // recomputes all three sliders from the mode.
                if (chkProfile.Enabled && (chkProfile.State == NSCellStateValue.On))
                {
                    sliderProfileController.Enabled = true;
                }
				else
				{
                    sliderProfileController.Enabled = false;
				}
                sliderProfileController.Den = value.srColorAberrationProfile.slDen;
                sliderProfileController.IntValue = value.srColorAberrationProfile.slNum;
                sliderProfileController.Id = EAdjustmentParameters.E_AP_COLOR_ABERRATION_PROFILE;

                changed = true;
            }

            // Red and blue only receive values here. Whether they are enabled is decided entirely
            // by updataSliderEnable.
            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AP_COLOR_ABERRATION_RED))
            {
                sliderRedController.Den = value.srColorAberrationRed.slDen;
                sliderRedController.IntValue = value.srColorAberrationRed.slNum;
                sliderRedController.Id = EAdjustmentParameters.E_AP_COLOR_ABERRATION_RED;

                changed = true;
            }

            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AP_COLOR_ABERRATION_BLUE))
            {
                sliderBlueController.Den = value.srColorAberrationBlue.slDen;
                sliderBlueController.IntValue = value.srColorAberrationBlue.slNum;
                sliderBlueController.Id = EAdjustmentParameters.E_AP_COLOR_ABERRATION_BLUE;

                changed = true;
            }

            // Runs whether or not any field was present, so the sliders always match the mode this
            // method leaves behind.
            updataSliderEnable();
            
            // True when any of the four fields was present.
            return changed;
        }

        /// <summary>
        /// OFF disables all three sliders. PROFILE enables only the profile slider, and only while
        /// its checkbox is enabled and checked. Any other mode enables red and blue and disables
        /// the profile slider.
        /// </summary>
        private void updataSliderEnable()
        {
            if (m_eColorAberrationSwitch == EColorAberrationSwitch.OFF)
            {
                sliderProfileController.Enabled = false;
                sliderRedController.Enabled = false;
                sliderBlueController.Enabled = false;
            }
            else if (m_eColorAberrationSwitch == EColorAberrationSwitch.PROFILE)
            {
                if (chkProfile.Enabled && (chkProfile.State == NSCellStateValue.On))
                {
                    sliderProfileController.Enabled = true;
                }
                else
                {
                    sliderProfileController.Enabled = false;
                }
                sliderRedController.Enabled = false;
                sliderBlueController.Enabled = false;
            }
            else
            {
                sliderProfileController.Enabled = false;
                sliderRedController.Enabled = true;
                sliderBlueController.Enabled = true;
            }
        }

        private void HandleStateChanged(object sender, EventArgs e)
        {
            NSButton btn = sender as NSButton;

            // Checking one box unchecks the other, and unchecking either one sets OFF. For
            // example: Profile is on and the user checks Manual, so Profile is cleared and the
            // mode becomes MANUAL. If Manual is then unchecked, both boxes are clear and the mode
            // is OFF.
            if (btn.State == NSCellStateValue.On)
            {
                if (btn == chkProfile)
                {
                    chkManual.State = NSCellStateValue.Off;
                    m_eColorAberrationSwitch = EColorAberrationSwitch.PROFILE;
                }
                else
                {
                    chkProfile.State = NSCellStateValue.Off;
                    m_eColorAberrationSwitch = EColorAberrationSwitch.MANUAL;
                }
            }
            else
            {
                m_eColorAberrationSwitch = EColorAberrationSwitch.OFF;
            }

            // The sliders are updated before subscribers are notified, so the panel already shows
            // the new mode when they react.
            updataSliderEnable();

            if (AdjustParamChanged != null)
            {
                var param = new AdjustChangeParam();
                // The mode goes out as the enum's numeric value in usValue, under m_chkId.
                param.usValue = (ushort)m_eColorAberrationSwitch;

                AdjustParamChanged(m_chkId, param);
            }
        }

        /// <summary>
        /// Unlike the checkbox handler, a slider move does not change the mode. It only reports
        /// IntValue under the slider controller's Id.
        /// </summary>
        private void HandleSliderValueChanged(object sender, EventArgs e)
        {
            if (AdjustParamChanged != null)
            {
                var sendObj = sender as CtmMultiSliderController;
                var param = new AdjustChangeParam();
                param.iValue = sendObj.IntValue;

                AdjustParamChanged(sendObj.Id, param);

            }
        }
    }
}
