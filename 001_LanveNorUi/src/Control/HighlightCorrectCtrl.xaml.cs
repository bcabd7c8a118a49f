using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Utilities;
using static LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters;

namespace LanveNor.Ui.Control
{
    public partial class HighlightCorrectCtrl : ContentView
    {
        /// <summary>
        /// The slider's native view does not exist until the handler attaches. Calls made earlier
        /// store copies and are replayed from OnHandlerChanged.
        /// </summary>
        private bool bHandlerChanged = false;
        private ClassDllCapabilityData tmpCapaData = null;
        private ClassAdjustmentParameters tmpAdjParam = null;

        internal event AdjustParamChangedEventHandler AdjustParamChanged;
        private bool isEnabled = true;

        /// <summary>
        /// The class constructor.
        /// </summary>
        public HighlightCorrectCtrl()
        {
            //Create the UI elements.
            InitializeComponent();
        }

        /// <summary>
        /// The method that is called when the iOS handler is changed. It is used instead of awakeFromNib in Xamarin.Mac.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="evt">The parameters of the event.</param>
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            //Connect to the iOS native controls.
            AwakeFromNib();

            // This flag must be set before the replay below, or the replayed calls would just
            // store their data again.
            bHandlerChanged = true;

            //Execute when it is registered before adjustParams.
            if (tmpAdjParam != null)
            {
                // Parameters are replayed before capability data. A replayed capability range is
                // therefore applied after the slider value has been set.
                AdjustParams(tmpAdjParam);
            }
            if (tmpCapaData != null)
            {
                CapabilityData(tmpCapaData);
            }
        }

        /// <summary>
        /// Connect the iOS native controls with this UI element.
        /// </summary>
        public void AwakeFromNib()
        {
            //Setup handlers.
            slider.SliderValueChanged += HandleSliderValueChanged;

            slider.ButtonType = CtmMultiSlider.TYPES.ARROW;
            slider.Title = "";

            //20210607 Tooltip display add.
            slider.ToolTip = Utility.GetStringTxt4Control(StringTextEnums.E_STR_TOOLTIP_ADJ_HLC.ToString()).Text;

            // This needs the platform view, so it can only run once the handler is attached.
            NSUtility.SetupResourceTxt((AbsLayout.Handler.PlatformView as UIKit.UIView).Subviews);
        }

        /// <summary>
        /// Disconnect from handlers.
        /// </summary>
        /// <param name="disposing">Value indicating whether this DLL is disposing.</param>
        protected void Dispose(bool disposing)
        {
            //Disconnect from handler.
            if (slider != null)
            {
                //Handlers.
                slider.SliderValueChanged -= HandleSliderValueChanged;
                //Dispose.
                slider = null;
            }
        }

        /// <summary>
        /// Gets the capability data.
        /// </summary>
        /// <param name="value"></param>
        public void CapabilityData(ClassDllCapabilityData value)
        {
            //Execute when it is registered before awakeFromNib.
            if (bHandlerChanged == false)
            {
                // The data is copied here so that later changes by the caller do not alter what
                // gets replayed.
                tmpCapaData = new ClassDllCapabilityData();
                value.Copy(ref tmpCapaData);
                return;
            }
            // An all-zero range means no capability was given, and the slider keeps its current
            // range.
            if (value.srHighlightCorrectionMax.slNum != 0 || value.srHighlightCorrectionMin.slNum != 0 || value.srHighlightCorrectionStep.slNum != 0)
            {
                slider.MaxValue = value.srHighlightCorrectionMax.slNum;
                slider.MinValue = value.srHighlightCorrectionMin.slNum;
                // The tick count is the number of steps plus one. For example, min -100, max 100
                // and step 10 give 200/10 + 1 = 21 ticks. This divides by the step, so step must
                // be nonzero whenever the branch runs.
                slider.TickMarksCount = ((value.srHighlightCorrectionMax.slNum - value.srHighlightCorrectionMin.slNum) / value.srHighlightCorrectionStep.slNum) + 1;
            }
        }

        /// <summary>
        /// Adjust the Processing parameters.
        /// </summary>
        /// <param name="value">The Adjustment params Value.</param>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            //Execute when it is registered before awakeFromNib.
            if (bHandlerChanged == false)
            {
                tmpAdjParam = new ClassAdjustmentParameters();
                value.copy(ref tmpAdjParam);
                // Returns true while the call is stored, before the parameters have been applied.
                return true;
            }
            //照明光補正はOFF
            if(!isEnabled && value.eProcessVersion != PhotoProImageProcessing.EImageProcClass.EIPC_RAW && value.eProcessVersion != PhotoProImageProcessing.EImageProcClass.EIPC_RAW_MONO)
            {
                slider.Den = value.srHighlightCorrection.slDen;
                slider.IntValue = 10;
                slider.sliderEnabled(false);

                lblL.TextColor = Microsoft.Maui.Graphics.Colors.Gray;
                lblR.TextColor = Microsoft.Maui.Graphics.Colors.Gray;
                return true;
            }

            //Enabling check.
            if (slider.Enabled = IsFieldPresentsOrg(value, EAdjustmentParameters.EAdjP_HighlightCorrection))
            {
                // Den is set before IntValue, so the value is read with the matching denominator.
                slider.Den = value.srHighlightCorrection.slDen;
                slider.IntValue = value.srHighlightCorrection.slNum;
                // The Id is assigned here so the change handler reports it. If the field was never
                // present, the handler reports the slider's prior Id.
                slider.Id = EAdjustmentParameters.EAdjP_HighlightCorrection;
            }

            if(slider.Enabled) { 
                lblL.TextColor = Microsoft.Maui.Graphics.Colors.White;
                lblR.TextColor = Microsoft.Maui.Graphics.Colors.White;
            }
            else{ 
                lblL.TextColor = Microsoft.Maui.Graphics.Colors.Gray;
                lblR.TextColor = Microsoft.Maui.Graphics.Colors.Gray;
            }
            return slider.Enabled;
        }

        /// <summary>
        /// Handles the event triggered by slider value changed.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The parameters of the event.</param>
        private void HandleSliderValueChanged(object sender, EventArgs e)
        {
            if (AdjustParamChanged != null)
            {
                CtmMultiSlider slider = sender as CtmMultiSlider;
                //Notification of Adjust Param Change.
                Ui.AdustPalette.AdjustChangeParam cp = new Ui.AdustPalette.AdjustChangeParam();
                // The value is sent in iValue, because this parameter may be signed.
                cp.iValue = slider.IntValue;
                AdjustParamChanged(slider.Id, cp);
            }
        }

        public void setEnableHighlightCorrect(bool enable)
        {
            // Only stored. It takes effect on the next AdjustParams call.
            isEnabled = enable;
        }
    }
}
