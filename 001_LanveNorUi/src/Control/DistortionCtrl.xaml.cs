/*
 * Shows a distortion slider and a lens-profile checkbox, and bridges them to a
 * DistortionPanelLogic. Slider moves are reported directly: HandleSliderValueChanged raises
 * adjustParamChanged with the slider's id and integer value. Checkbox changes go through the
 * logic, which reports back through sendAdjustParamChangeMessage. The logic drives the slider's
 * value, id, capability and enabled state, the checkbox state, and the enabled state of the whole
 * panel through the callbacks that AwakeFromNib attaches. Dispose detaches them and clears the
 * slider field.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using LanveNor.PaletteDialog.Logic;
using System;

namespace LanveNor.Ui.Control
{
    public partial class DistortionCtrl : ContentView
    {
        /// <summary>
        /// Raised from two paths: the slider handler, and the logic's sendAdjustParamChangeMessage
        /// callback.
        /// </summary>
        internal event AdjustParamChangedEventHandler adjustParamChanged;
        DistortionPanelLogic logic = new DistortionPanelLogic();

        public EPaletteProcessMode eProcessMode
        {
            set
            {
                logic.ProcessModeLogic = value;
            }
        }

        public DistortionCtrl()
        {
            InitializeComponent();
        }
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            AwakeFromNib();
        }

        public void AwakeFromNib()
        {

            // Removal in Dispose builds a new delegate for the same target and method; delegates
            // compare equal by those, so it still detaches this one.
            sliderDistortion.SliderValueChanged += new EventHandler(HandleSliderValueChanged);
            this.sliderDistortion.ButtonType = CtmMultiSlider.TYPES.PLUSMINUS;
            this.sliderDistortion.Title = "";

            chkLensProfile.Activated += logic.LensProfile_CheckedChanged;

            logic.setDistortionSliderAdjust += setDistortionSliderAdjust;
            logic.setDistortionSliderId += setDistortionSliderId;
            // The slider's own SetValues is attached directly, so capability updates reach the
            // slider without passing through this class.
            logic.setDistortionSliderCapability += sliderDistortion.SetValues;
            logic.setDistortionSliderEnabled += setDistortionSliderEnabled;
            logic.setLensProfileChecked += setLensProfileChecked;
            logic.getLensProfileChecked += getLensProfileChecked;
            logic.setLensProfileEnabled += setLensProfileEnabled;
            logic.sendAdjustParamChangeMessage += sendAdjustParamChangeMessage;
            logic.setPanelEnabled += setPanelEnabled;
            logic.paletteViewChange += paletteViewChange;
            logic.invalidate += invalidate;

            // The same profile text serves as the tooltip for both the checkbox and the slider.
            LanveNor.Manager.PreferenceManager.StringTxtData text = Utility.GetStringTxt4Control(StringTextEnums.E_STR_ADJ_DISTORTION_PROFILE.ToString());
            this.chkLensProfile.ToolTip = text.Text;
            this.sliderDistortion.ToolTip = text.Text;
        }

        /// <summary>
        /// The slider is forced enabled while Den and IntValue are set, then its prior state is
        /// restored. For example, slNum 3 and slDen 10 give Den 10 and IntValue 3, and a disabled
        /// slider stays disabled.
        /// </summary>
        private void setDistortionSliderAdjust(ClassAdjustmentParameters.SRATIONAL value)
        {
            bool bEnable = sliderDistortion.Enabled;
            sliderDistortion.Enabled = true;
            sliderDistortion.Den = value.slDen;
            sliderDistortion.IntValue = value.slNum;
            sliderDistortion.Enabled = bEnable;


        }
        private void setDistortionSliderId(EAdjustmentParameters id)
        {

            sliderDistortion.Id = id;
        }
        private void setDistortionSliderEnabled(bool enable)
        {
            sliderDistortion.Enabled = enable;
        }
        private void setLensProfileChecked(bool value)
        {
            chkLensProfile.State = value;
        }
        private bool getLensProfileChecked()
        {
            return chkLensProfile.State;
        }
        private void setLensProfileEnabled(bool enable)
        {
            chkLensProfile.Enabled = enable;
        }
        private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
        {

            adjustParamChanged?.Invoke(id, param);
        }
        /// <summary>
        /// Disables the whole view including both child controls; AdjustParams returns this state.
        /// </summary>
        private void setPanelEnabled(bool enable)
        {
            base.IsEnabled = enable;

        }
        private void paletteViewChange()
        {

        }
        private void invalidate()
        {

        }
        /// <summary>
        /// Afterwards the slider field is null, so running AwakeFromNib or Dispose again on this
        /// instance fails when the slider is dereferenced.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            chkLensProfile.Activated -= logic.LensProfile_CheckedChanged;

            logic.setDistortionSliderAdjust -= setDistortionSliderAdjust;
            logic.setDistortionSliderId -= setDistortionSliderId;
            logic.setDistortionSliderCapability -= sliderDistortion.SetValues;
            logic.setDistortionSliderEnabled -= setDistortionSliderEnabled;
            logic.setLensProfileChecked -= setLensProfileChecked;
            logic.getLensProfileChecked -= getLensProfileChecked;
            logic.setLensProfileEnabled -= setLensProfileEnabled;
            logic.sendAdjustParamChangeMessage -= sendAdjustParamChangeMessage;
            logic.setPanelEnabled -= setPanelEnabled;
            logic.paletteViewChange -= paletteViewChange;
            logic.invalidate -= invalidate;

            // Only the slider cleanup is guarded; the removals above already dereference the
            // slider.
            if (sliderDistortion != null)
            {
                sliderDistortion.SliderValueChanged -= new EventHandler(HandleSliderValueChanged);
                sliderDistortion = null;
            }
        }

        public void CapabilityData(ClassDllCapabilityData value)
        {
            try
            {
                logic.CapabilityData = value;
            }
            catch (Exception e)
            {
                LanveNorUtility.Log(e.ToString(), false);
            }
        }

        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            try
            {
                logic.AdjustParam= value;
            }
            catch (Exception e)
            {
                LanveNorUtility.Log(e.ToString(), false);
            }
            // Reports the panel's enabled state as the logic left it after processing the
            // parameters, even when the setter threw.
            return this.IsEnabled;
        }

        /// <summary>
        /// Sends only the slider's integer value under the id set through setDistortionSliderId;
        /// the denominator is not included. Nothing is built when there is no subscriber.
        /// </summary>
        void HandleSliderValueChanged(object sender, EventArgs e)
        {
            if (this.adjustParamChanged != null)
            {
                CtmMultiSlider slider = sender as CtmMultiSlider;
                var value = new AdjustChangeParam();
                value.iValue = slider.IntValue;
                adjustParamChanged(slider.Id, value);
            }
        }
    }
}
