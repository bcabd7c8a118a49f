/*
 * Connects a panel of a radius slider, an amount slider and a lens-profile checkbox to a
 * VignettingCorrectionPanelLogic object, and reports the user's slider edits through the
 * adjustParamChanged event. AwakeFromNib hands the logic a delegate for each UI action it needs,
 * so the logic drives the controls without referring to them directly. Capability and adjustment
 * data that arrive before OnHandlerChanged are copied into buffers, then replayed once wiring is
 * done. A small NSObject wrapper at the end sends a native "ValueChanged:" action to a
 * WhiteBalanceCtrl.
 */
using System;
using static UIKit.UIGestureRecognizer;

using LanveNor.Ui.AdustPalette;
using UIKit;

using LanveNor.Common;
using LanveNor.Manager;
using GLKit;
using OpenGLES;
using CoreAnimation;
using Foundation;
using CoreImage;
using static LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters;
using static LanveNor.Manager.PreferenceManager;
using guid_btn = System.Guid;
using guid_slider = System.Guid;
using guid_capa = System.Guid;
using guid_Combo = System.Guid;
using LanveNor.Manager.ImageProcessingManager;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.Maui.Graphics;
using System.Diagnostics.CodeAnalysis;
using LanveNor.PaletteDialog.Logic;

namespace LanveNor.Ui.Control
{
	public partial class VignettingCorrectionCtrl : ContentView
	{
        /// <summary>
        /// Holds the panel state and makes the decisions; it acts on this control only through the
        /// delegates assigned in AwakeFromNib.
        /// </summary>
        private VignettingCorrectionPanelLogic logic = new();
        /// <summary>
        /// Decides whether CapabilityData and AdjustParams go to the logic straight away or are
        /// buffered in the two fields below.
        /// </summary>
        private bool bHandlerChanged = false;
        /// <summary>
        /// A copy of data that arrived before the handler change; it is replayed and then cleared
        /// in OnHandlerChanged.
        /// </summary>
        private ClassDllCapabilityData? tmpCapaData = null;
        private ClassAdjustmentParameters? tmpAdjParam = null;

        public VignettingCorrectionCtrl()
		{
			InitializeComponent();
        }

        /// <summary>
        /// Wires the controls first, then sets bHandlerChanged before replaying the buffers. If the
        /// flag were set after the replay, AdjustParams and CapabilityData would only buffer the
        /// data again. Adjustment parameters are replayed before capability data.
        /// </summary>
        public void OnHandlerChanged(object? sender, EventArgs evt)
        {
            AwakeFromNib();
            bHandlerChanged = true;
            if(tmpAdjParam != null)
            {
                AdjustParams(tmpAdjParam);
                tmpAdjParam = null;
            }
            if (tmpCapaData != null)
            {
                CapabilityData(tmpCapaData);
                tmpCapaData = null;
            }

        }

        /// <summary>
        /// Write-only; the mode is stored only in the logic object.
        /// </summary>
        public EPaletteProcessMode eProcessMode 
		{ 
			set
			{
				logic.ProcessModeLogic = value;
            } 
		}

		/// <summary>
		/// Both sliders share one value-changed handler, which tells them apart by their Id. All
		/// three controls get the same tooltip text.
		/// </summary>
		public void AwakeFromNib()
		{
			sliderRadius.Title                = "E_STR_ADJ_VC_RADIUS";
            sliderRadius.SliderValueChanged   += HandleSliderValueChanged;
            sliderRadius.ButtonType           = CtmMultiSlider.TYPES.PLUSMINUS;

                              
            sliderAmount.Title                = "E_STR_ADJ_VC_AMOUNT";
            sliderAmount.SliderValueChanged   += HandleSliderValueChanged;
            sliderAmount.ButtonType           = CtmMultiSlider.TYPES.PLUSMINUS;

            ckbLensProfile.Activated += logic.CkbLensProfile_CheckedChanged;

            StringTxtData stringData = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(StringTextEnums.eSTR_TOOLTIP_VIGNETTSTINGCORRECTIONPROFILESWITCH.ToString());

          
            ckbLensProfile.ToolTip       = stringData.Text;
            sliderRadius.ToolTip         = stringData.Text;
            sliderAmount.ToolTip         = stringData.Text;

            // Plain assignment sets each delegate slot on the logic to a single callback. The two
            // capability slots go straight to each slider's SetValues.
            logic.setEnablePanel                   = setEnablePanel;
            logic.setEnableAmountSlider            = setEnableAmountSlider;
            logic.setEnableRadiusSlider            = setEnableRadiusSlider;
            logic.setEnableLensProfileCheck        = setEnableLensProfileCheck;
            logic.setCheckLensProfileCheck         = setCheckLensProfileCheck;
            logic.setAmountSliderCapability        = sliderAmount.SetValues;
            logic.setRadiusSliderCapability        = sliderRadius.SetValues;
            logic.setAmountSliderAdjustparam       = setAmountSliderAdjustparam;
            logic.setRadiusSliderAdjustparam       = setRadiusSliderAdjustparam;
            logic.setRadiusSliderId                = setRadiusSliderId;
            logic.setAmountSliderId                = setAmountSliderId;
            logic.getCheckLensProfileCheck         = getCheckedLensProfileCheck;
            logic.invalidate                       = invalidate;
            logic.paletteUpdate                    = paletteUpdate;
            logic.sendAdjustParamChangeMessage     = sendAdjustParamChangeMessage;
            logic.getVignettingProfileSwitchExt    = GetVignettingProfileSwitchExt;
        }

        void setEnablePanel(bool enable)
        {
            IsEnabled = enable;
        }

        void setEnableAmountSlider(bool enable)
        {
            sliderAmount.Enabled = enable;
        }

        void setEnableRadiusSlider(bool enable)
        {
            sliderRadius.Enabled = enable;
        }

        void setEnableLensProfileCheck(bool enable)
        {
            ckbLensProfile.Enabled = enable;
        }

        void setCheckLensProfileCheck(bool value)
        {
            ckbLensProfile.State = value;
        }

        /// <summary>
        /// Passes the rational to the slider as a denominator and a raw integer numerator, without
        /// dividing; for example slNum 25 and slDen 100 give Den 100 and IntValue 25.
        /// </summary>
        void setAmountSliderAdjustparam(SRATIONAL value)
        {
            sliderAmount.Den = value.slDen;
            sliderAmount.IntValue = value.slNum;
        }

        void setRadiusSliderAdjustparam(SRATIONAL value)
        {
            sliderRadius.Den = value.slDen;
            sliderRadius.IntValue = value.slNum;
        }

        void setRadiusSliderId(LanveNor.Common.EAdjustmentParameters value)
        {
            sliderRadius.Id = value;
        }

        void setAmountSliderId(LanveNor.Common.EAdjustmentParameters value)
        {
            sliderAmount.Id = value;
        }

        bool getCheckedLensProfileCheck()
        {
            return ckbLensProfile.State;
        }

        void invalidate()
        {

        }

        void paletteUpdate()
        { }

        /// <summary>
        /// Used by the logic to raise the control's event; does nothing when there are no
        /// subscribers.
        /// </summary>
        void sendAdjustParamChangeMessage(EAdjustmentParameters id, LanveNor.Ui.AdustPalette.AdjustChangeParam param)
        {
            if (adjustParamChanged != null)
            {
                adjustParamChanged.Invoke(id, param);
            }
        }
        /// <summary>
        /// Reads the active review window's capture-reset data through the application delegate. It
        /// returns false when there is no window or no reset data. The color flag is used only for
        /// eEMBT_PROC_MODE_COLOR; every other mode reads the monochrome flag.
        /// </summary>
        private bool GetVignettingProfileSwitchExt(EProcessMode processMode)
        {
            LanveNor.Ui.Forms.ReviewWindow reviewWindow = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
            if (reviewWindow == null || reviewWindow.AdjustParamCaptReset == null)
            {
                return false;
            }
            if (processMode == EProcessMode.eEMBT_PROC_MODE_COLOR)
            {
                return reviewWindow.AdjustParamCaptReset.bVignettingProfileSwitchColor;
            }
            else
            {
                return reviewWindow.AdjustParamCaptReset.bVignettingProfileSwitchMonochrome;
            }
        }

        /// <summary>
        /// Detaches each handler and delegate attached in AwakeFromNib, then clears the slider
        /// fields after unsubscribing from them.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            ckbLensProfile.Activated -= logic.CkbLensProfile_CheckedChanged;
            logic.setEnablePanel                   -= setEnablePanel;
            logic.setEnableAmountSlider            -= setEnableAmountSlider;
            logic.setEnableRadiusSlider            -= setEnableRadiusSlider;
            logic.setEnableLensProfileCheck        -= setEnableLensProfileCheck;
            logic.setCheckLensProfileCheck         -= setCheckLensProfileCheck;
            logic.setAmountSliderCapability        -= sliderAmount.SetValues;
            logic.setRadiusSliderCapability        -= sliderRadius.SetValues;
            logic.setAmountSliderAdjustparam       -= setAmountSliderAdjustparam;
            logic.setRadiusSliderAdjustparam       -= setRadiusSliderAdjustparam;
            logic.setRadiusSliderId                -= setRadiusSliderId;
            logic.setAmountSliderId                -= setAmountSliderId;
            logic.getCheckLensProfileCheck         -= getCheckedLensProfileCheck;
            logic.invalidate                       -= invalidate;
            logic.paletteUpdate                    -= paletteUpdate;
            logic.sendAdjustParamChangeMessage     -= sendAdjustParamChangeMessage;
            logic.getVignettingProfileSwitchExt    -= GetVignettingProfileSwitchExt;

            if (sliderRadius != null)
            {
                sliderRadius.SliderValueChanged    -= HandleSliderValueChanged;
                sliderRadius = null;
            }
            if (sliderAmount != null)
            {
                sliderAmount.SliderValueChanged    -= HandleSliderValueChanged;
                sliderAmount = null;
            }
        }

        /// <summary>
        /// Before the handler change, the data is copied into a new buffer, so a later call
        /// replaces an earlier one and only the latest is replayed. After that, the caller's object
        /// itself is given to the logic.
        /// </summary>
        public void CapabilityData(ClassDllCapabilityData value)
        {
            if (bHandlerChanged == false)
            {
                tmpCapaData = new ClassDllCapabilityData();
                value.Copy(ref tmpCapaData);
            }
            else
            {
                logic.CapabilityData = value;
            }
        }

        /// <summary>
        /// While buffering, this always returns true. Otherwise the logic applies the values and
        /// the result is whether any of the three controls ended up enabled. An exception from the
        /// logic is logged and swallowed, and the enable state is still returned.
        /// </summary>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            if (bHandlerChanged == false)
            {
                tmpAdjParam = new ClassAdjustmentParameters();
                value.copy(ref tmpAdjParam);
                return true;
            }
            else
            {
                try
                {
                    logic.AdjustParam = value;
                    
                }
                catch (Exception ex)
                {
                    LanveNorUtility.Log(ex.ToString(), false);
                }
            }

            return sliderAmount.Enabled || sliderRadius.Enabled || ckbLensProfile.Enabled;
        }

        /// <summary>
        /// Raised with the slider's parameter Id and the new raw integer value.
        /// </summary>
        internal event AdjustParamChangedEventHandler? adjustParamChanged;

        /// <summary>
        /// The sender is cast to CtmMultiSlider, so only those sliders should be subscribed. iValue
        /// carries IntValue unchanged, the numerator without the denominator; for example IntValue
        /// 40 is sent as iValue 40. Nothing is built when no one listens.
        /// </summary>
        void HandleSliderValueChanged(object? sender, EventArgs e)
        {
            if (adjustParamChanged != null)
            {
                CtmMultiSlider slider = (CtmMultiSlider)sender;
                AdjustChangeParam param = new AdjustChangeParam();
                param.iValue = slider.IntValue;
                adjustParamChanged(slider.Id, param);
            }
        }
    }

    /// <summary>
    /// Gives the WhiteBalanceCtrl an NSObject target, so a native control can call the
    /// "ValueChanged:" selector. The call is forwarded as ValueChanged(sender, null).
    /// </summary>
    public class WhiteBalanceCtrlNSObject : NSObject
    {
        WhiteBalanceCtrl WB;

        public WhiteBalanceCtrlNSObject(WhiteBalanceCtrl parent)
        {
            WB = parent;
        }

        [Action("ValueChanged:")]
        public void HandleSliderChanged(NSObject sender)
        {
            // Skips the call when no parent control was supplied.
            if (WB != null)
            {
                WB.ValueChanged(sender, null);
            }
        }
    }
}
