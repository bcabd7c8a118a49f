/*
 * Drives a panel of seven adjustment sliders plus the btnLAE picker toggle, btnReset and the
 * chkHCP check button, and turns user changes into AdjustParamChanged events that carry the
 * control's Id and its new value. Parameters and capability ranges that arrive before
 * OnHandlerChanged are copied into tmpAdjParam and tmpCapaData, then replayed once the handler
 * exists. For the window index set through usWindowID, AdjustParams saves the saturation and
 * sliderX3F values into per-window arrays and zeroes them when colour mode turns BW, and writes
 * them back when it leaves BW, gated by the filter-mode pair. Reset writes zeros or the active
 * window's capture values into each enabled slider and raises an event for each.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Utilities;
using UIKit;

namespace LanveNor.Ui.Control
{
    public partial class TotalAdjustCtrl : ContentView
    {
        /// <summary>
        /// Id sent with chkHCP changes in HandleStateChanged; only AdjustParams assigns it, and
        /// only when the colour-analysis field is present, so before that it holds the enum
        /// default.
        /// </summary>
        protected EAdjustmentParameters m_chkId;

        /// <summary>
        /// Set only by setHCPEnabled; while false, AdjustParams forces chkHCP disabled whatever the
        /// incoming parameters say.
        /// </summary>
        protected bool isEnable;

        /// <summary>
        /// Zero-based window slot; -1 means no window chosen, which makes checkIdx fail and
        /// switches off every per-window feature.
        /// </summary>
        private int m_iWindowIdx = -1;
        /// <summary>
        /// Per-window saved sliderX3F value, with int.MaxValue meaning nothing is saved;
        /// AdjustParams tests this array to decide whether to restore.
        /// </summary>
        private int[] nPrevFillLight;
        /// <summary>
        /// Per-window saved sliderIntensity value, also int.MaxValue when empty; AdjustParams tests
        /// this array to decide whether to save, and both arrays are written and cleared together.
        /// </summary>
        private int[] nPrevSaturation;
        /// <summary>
        /// A single value shared by all windows; the window index only decides whether the property
        /// may read or write it.
        /// </summary>
        private EmFilterMode m_eFilterMode = EmFilterMode.E__NONE;
        /// <summary>
        /// Filter mode seen by the previous AdjustParams call, copied from eFilterMode at its end
        /// and read by IsCustomMode.
        /// </summary>
        private EmFilterMode m_eLastFilterMode = EmFilterMode.E__NONE;

        /// <summary>
        /// Write-only and one-based: writing 1 selects slot 0, while writing 0 gives -1 and
        /// disables the per-window logic.
        /// </summary>
        public int usWindowID
        {
            set
            {
                m_iWindowIdx = value - 1;
            }
        }
        /// <summary>
        /// True only when the index falls inside the arrays; with three review windows, indexes 0
        /// to 2 pass and -1 or 3 fail.
        /// </summary>
        private bool checkIdx()
        {
            return nPrevFillLight.Length > m_iWindowIdx && m_iWindowIdx >= 0;
        }

        /// <summary>
        /// Puts both slots back to the empty marker so the next switch into BW saves fresh values;
        /// AdjustParams calls it right after a restore.
        /// </summary>
        public void clearPrevValue()
        {
            if (checkIdx())
            {
                nPrevFillLight[m_iWindowIdx] = int.MaxValue;
                nPrevSaturation[m_iWindowIdx] = int.MaxValue;
            }
        }

        /// <summary>
        /// With no valid window, reads give E__NONE and writes are silently dropped.
        /// </summary>
        public EmFilterMode eFilterMode
        {
            get
            {
                if (!checkIdx()) return EmFilterMode.E__NONE;
                return m_eFilterMode;
            }
            set
            {
                if (!checkIdx()) return;
                m_eFilterMode = value;
            }
        }

        /// <summary>
        /// Same index gating as eFilterMode: E__NONE on read and ignored writes when checkIdx
        /// fails.
        /// </summary>
        public EmFilterMode eLastFilterMode
        {
            get
            {
                if (!checkIdx()) return EmFilterMode.E__NONE;
                return m_eLastFilterMode;
            }
            set
            {
                if (!checkIdx()) return;
                m_eLastFilterMode = value;
            }
        }
        /// <summary>
        /// True only when the current mode is E_CUSTOM and the previous one was E__NONE or
        /// E_CUSTOM. For example, last E_CUSTOM and current E_CUSTOM gives true, while entering
        /// E_CUSTOM from any other mode gives false, so that call skips the save or restore.
        /// </summary>
        private bool IsCustomMode()
        {
            return (eLastFilterMode == EmFilterMode.E__NONE || eLastFilterMode == EmFilterMode.E_CUSTOM) && eFilterMode == EmFilterMode.E_CUSTOM;
        }

        /// <summary>
        /// Sizes both arrays from the review window info items of the MainProcess singleton, so
        /// that manager must exist before the control is built; every slot starts at the
        /// int.MaxValue empty marker.
        /// </summary>
        public TotalAdjustCtrl()
        {
            InitializeComponent();
            var winInfoMgr = Main.MainProcess.MainProcess.getInstance().reviewWindowInfoManagement;
            var winItemArray = winInfoMgr.reviewWindowInfoItemArray;
            nPrevFillLight = new int[winItemArray.Length];
            nPrevSaturation = new int[winItemArray.Length];
            for (var i = 0; i< winItemArray.Length; i++)
            {
                nPrevFillLight[i] = int.MaxValue;
                nPrevSaturation[i] = int.MaxValue;
            }
        }

        /// <summary>
        /// Wires the controls first, then raises bHandlerChanged before replaying, because
        /// AdjustParams and CapabilityData only store copies while the flag is false. Stored
        /// parameters are applied before stored capability ranges.
        /// </summary>
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            this.AwakeFromNib();
            bHandlerChanged = true;
            if (tmpAdjParam != null)
            {
                this.AdjustParams(tmpAdjParam);
            }

            if (tmpCapaData != null)
            {
                this.CapabilityData(tmpCapaData);
            }
        }

        /// <summary>
        /// Gives each slider its title and routes all seven to one shared HandleSliderValueChanged,
        /// which tells them apart through the sender's Id.
        /// </summary>
        public void AwakeFromNib()
        {
            if (sliderExposure != null)
            {
                sliderExposure.Title = "E_STR_ADJ_ADJUST_EXPOSURE";
                sliderExposure.SliderValueChanged += HandleSliderValueChanged;
            }
            if (sliderContrast != null)
            {
                sliderContrast.Title = "E_STR_ADJ_ADJUST_CONTRUST";
                sliderContrast.SliderValueChanged += HandleSliderValueChanged;
            }
            if (sliderShadow != null)
            {
                sliderShadow.Title = "E_STR_ADJ_ADJUST_SHADOW";
                sliderShadow.SliderValueChanged += HandleSliderValueChanged;
            }
            if (sliderHighlight != null)
            {
                sliderHighlight.Title = "E_STR_ADJ_ADJUST_HILIGHT";
                sliderHighlight.SliderValueChanged += HandleSliderValueChanged;
            }
            if (sliderIntensity != null)
            {
                sliderIntensity.Title = "E_STR_ADJ_ADJUST_SATURATION";
                sliderIntensity.SliderValueChanged += HandleSliderValueChanged;
            }
            if (sliderSharpness != null)
            {
                sliderSharpness.Title = "E_STR_ADJ_ADJUST_SHARPNESS";
                sliderSharpness.SliderValueChanged += HandleSliderValueChanged;
            }
            if (sliderX3F != null)
            {
                sliderX3F.Title = "E_STR_ADJ_ADJUST_X3FFILLLIGHT";
                sliderX3F.SliderValueChanged += HandleSliderValueChanged;
            }

            // The app delegate supplies the button images: four names for btnLAE's normal states
            // and three for its on states, and btnReset gets an empty fourth name.
            var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.SetupButtonImage(
                btnLAE,
                "lae_offstay.png",
                "lae_offrollover.png",
                "lae_onstay.png",
                "lae_unactive.png");
            appDelegate.SetupButtonImageOn(
                btnLAE,
                "lae_onstay.png",
                "lae_onrollover.png",
                "lae_offstay.png");

            appDelegate.SetupButtonImage(
                btnReset,
                "universal_btn_stay108.png",
                "universal_btn_rollover108.png",
                "universal_btn_click108.png",
                "");
            // These three subscriptions are removed again in Dispose.
            btnLAE.Activated += HandlePickerActivated;
            btnReset.Activated += HandleResetActivated;
            chkHCP.Activated += HandleStateChanged;

            // Tooltip text is looked up by the enum member's name as a string key.
            var txt = Utility.GetStringTxt4Control(StringTextEnums.E_ADJ_ADJ_SHARPNESS_BUTTON_TOOLTIP.ToString());
            sliderSharpness.ToolTip = txt.Text;
            txt = Utility.GetStringTxt4Control(StringTextEnums.E_ADJ_ADJ_X3FFILLLIGHT_BUTTON_TOOLTIP.ToString());
            sliderX3F.ToolTip = txt.Text;

            // The cast needs AbsLayout to already have a handler and platform view, which is the
            // case when this runs from OnHandlerChanged.
            NSUtility.SetupResourceTxt((AbsLayout.Handler.PlatformView as UIView).Subviews);
        }

        /// <summary>
        /// Reverses AwakeFromNib: each slider loses its shared handler and its field is set to
        /// null, then the three button handlers are detached.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (sliderExposure != null)
            {
                sliderExposure.SliderValueChanged -= HandleSliderValueChanged;
                sliderExposure = null;
            }
            if (sliderContrast != null)
            {
                sliderContrast.SliderValueChanged -= HandleSliderValueChanged;
                sliderContrast = null;
            }
            if (sliderShadow != null)
            {
                sliderShadow.SliderValueChanged -= HandleSliderValueChanged;
                sliderShadow = null;
            }
            if (sliderHighlight != null)
            {
                sliderHighlight.SliderValueChanged -= HandleSliderValueChanged;
                sliderHighlight = null;
            }
            if (sliderIntensity != null)
            {
                sliderIntensity.SliderValueChanged -= HandleSliderValueChanged;
                sliderIntensity = null;
            }
            if (sliderSharpness != null)
            {
                sliderSharpness.SliderValueChanged -= HandleSliderValueChanged;
                sliderSharpness = null;
            }
            if (sliderX3F != null)
            {
                sliderX3F.SliderValueChanged -= HandleSliderValueChanged;
                sliderX3F = null;
            }
            btnLAE.Activated -= HandlePickerActivated;
            btnReset.Activated -= HandleResetActivated;
            chkHCP.Activated -= HandleStateChanged;
        }

        /// <summary>
        /// True hides btnLAE, and HandleResetActivated then always resets to zero, whatever the
        /// preference says.
        /// </summary>
        public bool BatchDisplay
        {
            protected get { return !btnLAE.IsVisible; }
            set { btnLAE.IsVisible = !value; }
        }

        private bool m_bLoupeLockActive = false;
        /// <summary>
        /// The button is recomputed only when the value actually changes.
        /// </summary>
        public bool LoupeLockActive
        {
            private get { return m_bLoupeLockActive; }
            set
            {
                if (m_bLoupeLockActive != value)
                {
                    m_bLoupeLockActive = value;
                    updatePickerBtn();
                }
            }
        }
        /// <summary>
        /// btnLAE is enabled only when the last capability data allowed the picker and the loupe
        /// lock is off. Both LoupeLockActive and CapabilityData call this, so either one can change
        /// the result.
        /// </summary>
        protected void updatePickerBtn()
        {
            btnLAE.Enabled = m_bPickerValid && (!LoupeLockActive);
        }

        /// <summary>
        /// Pass-through to chkHCP.Enabled; AdjustParams sets it from field presence.
        /// </summary>
        public bool HCPEnabled
        {
            protected get { return chkHCP.Enabled; }
            set
            {
                chkHCP.Enabled = value;
            }
        }

        /// <summary>
        /// Pass-through to chkHCP.State; AdjustParams sets it from bColorHPCorrectionSwitch.
        /// </summary>
        public bool HCPState
        {
            protected get { return chkHCP.State; }
            set
            {
                chkHCP.State = value;
            }
        }

        /// <summary>
        /// Stays false until OnHandlerChanged and decides whether incoming data is stored for later
        /// or applied now.
        /// </summary>
        protected bool bHandlerChanged;
        /// <summary>
        /// Copied from the last applied capability data and combined with the loupe lock in
        /// updatePickerBtn.
        /// </summary>
        protected bool m_bPickerValid = false;

        protected ClassDllCapabilityData tmpCapaData;
        /// <summary>
        /// Before the handler exists, keeps a copy and returns, so a later early call replaces the
        /// stored one. Afterwards each slider whose max, min or step is not all zero gets its range
        /// and tick count, (max - min) / step + 1. Example: max 20, min -20, step 5 gives 40 / 5 +
        /// 1 = 9 ticks; with step 3 and range -10..10, integer division gives 20 / 3 + 1 = 7.
        /// </summary>
        public virtual void CapabilityData(ClassDllCapabilityData value)
        {
            if (!bHandlerChanged)
            {
                tmpCapaData = new ClassDllCapabilityData();
                value.Copy(ref tmpCapaData);
                return;
            }
            // An all-zero triple leaves this slider's earlier range and ticks as they were.
            if ((value.srExposureColorMax.slNum != 0) ||
                (value.srExposureColorMin.slNum != 0) ||
                (value.srExposureColorStep.slNum != 0))
            {
                sliderExposure.MaxValue = value.srExposureColorMax.slNum;
                sliderExposure.MinValue = value.srExposureColorMin.slNum;
                sliderExposure.TickMarksCount = (value.srExposureColorMax.slNum - value.srExposureColorMin.slNum) / value.srExposureColorStep.slNum + 1;
            }
            if ((value.srContrastColorMax.slNum != 0) ||
                (value.srContrastColorMin.slNum != 0) ||
                (value.srContrastColorStep.slNum != 0))
            {
                sliderContrast.MaxValue = value.srContrastColorMax.slNum;
                sliderContrast.MinValue = value.srContrastColorMin.slNum;
                sliderContrast.TickMarksCount = (value.srContrastColorMax.slNum - value.srContrastColorMin.slNum) / value.srContrastColorStep.slNum + 1;
            }
            if ((value.srShadowColorMax.slNum != 0) ||
                (value.srShadowColorMin.slNum != 0) ||
                (value.srShadowColorStep.slNum != 0))
            {
                sliderShadow.MaxValue = value.srShadowColorMax.slNum;
                sliderShadow.MinValue = value.srShadowColorMin.slNum;
                sliderShadow.TickMarksCount = (value.srShadowColorMax.slNum - value.srShadowColorMin.slNum) / value.srShadowColorStep.slNum + 1;
            }
            if ((value.srHighlightColorMax.slNum != 0) ||
                (value.srHighlightColorMin.slNum != 0) ||
                (value.srHighlightColorStep.slNum != 0))
            {
                sliderHighlight.MaxValue = value.srHighlightColorMax.slNum;
                sliderHighlight.MinValue = value.srHighlightColorMin.slNum;
                sliderHighlight.TickMarksCount = (value.srHighlightColorMax.slNum - value.srHighlightColorMin.slNum) / value.srHighlightColorStep.slNum + 1;
            }
            if ((value.srSaturationColorMax.slNum != 0) ||
                (value.srSaturationColorMin.slNum != 0) ||
                (value.srSaturationColorStep.slNum != 0))
            {
                sliderIntensity.MaxValue = value.srSaturationColorMax.slNum;
                sliderIntensity.MinValue = value.srSaturationColorMin.slNum;
                sliderIntensity.TickMarksCount = (value.srSaturationColorMax.slNum - value.srSaturationColorMin.slNum) / value.srSaturationColorStep.slNum + 1;
            }
            if ((value.srSharpnessColorMax.slNum != 0) ||
                (value.srSharpnessColorMin.slNum != 0) ||
                (value.srSharpnessColorStep.slNum != 0))
            {
                sliderSharpness.MaxValue = value.srSharpnessColorMax.slNum;
                sliderSharpness.MinValue = value.srSharpnessColorMin.slNum;
                sliderSharpness.TickMarksCount = (value.srSharpnessColorMax.slNum - value.srSharpnessColorMin.slNum) / value.srSharpnessColorStep.slNum + 1;
            }
            if ((value.srX3FillLightColorMax.slNum != 0) ||
                (value.srX3FillLightColorMin.slNum != 0) ||
                (value.srX3FillLightColorStep.slNum != 0))
            {
                sliderX3F.MaxValue = value.srX3FillLightColorMax.slNum;
                sliderX3F.MinValue = value.srX3FillLightColorMin.slNum;
                sliderX3F.TickMarksCount = (value.srX3FillLightColorMax.slNum - value.srX3FillLightColorMin.slNum) / value.srX3FillLightColorStep.slNum + 1;
            }
            // Picker availability comes from the capability data and is applied to btnLAE at once.
            m_bPickerValid = value.IsSpecialUiColorExposure();
            updatePickerBtn();
        }

        protected ClassAdjustmentParameters tmpAdjParam;

        /// <summary>
        /// Before the handler exists, stores a copy and returns true. Afterwards each slider is
        /// enabled only when its field is present, and then gets Den, IntValue and Id. The result
        /// is true when any field was present or a BW step ran.
        /// </summary>
        public virtual bool AdjustParams(ClassAdjustmentParameters value)
        {
            if (!bHandlerChanged)
            {
                tmpAdjParam = new ClassAdjustmentParameters();
                value.copy(ref tmpAdjParam);
                return true;
            }
            var updated = false;

            // Read before the values below overwrite them, so a switch into BW saves what the
            // sliders showed under the previous parameters, not the incoming values.
            var iPrevIntensity = sliderIntensity.IntValue;
            var iPrevFillLight = sliderX3F.IntValue;

            // The assignment inside the condition sets Enabled to the presence test and takes the
            // branch on true; an absent field disables the slider and leaves its old value.
            if (sliderExposure.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_EXPOSURECOLOR))
            {
                sliderExposure.Den = value.srExposureColor.slDen;
                sliderExposure.IntValue = value.srExposureColor.slNum;
                // This Id is what HandleSliderValueChanged reports, so each slider must get the
                // enum for its own field.
                sliderExposure.Id = EAdjustmentParameters.EADJUSTMENTPARAMETERS_EXPOSURECOLOR;
                updated = true;
            }
            if (sliderContrast.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_CONTRASTCOLOR))
            {
                sliderContrast.Den = value.srContrastColor.slDen;
                sliderContrast.IntValue = value.srContrastColor.slNum;
                sliderContrast.Id = EAdjustmentParameters.EADJUSTMENTPARAMETERS_CONTRASTCOLOR;
                updated = true;
            }
            if (sliderShadow.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_SHADOWCOLOR))
            {
                sliderShadow.Den = value.srShadowColor.slDen;
                sliderShadow.IntValue = value.srShadowColor.slNum;
                sliderShadow.Id = EAdjustmentParameters.EADJUSTMENTPARAMETERS_SHADOWCOLOR;
                updated = true;
            }
            if (sliderHighlight.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_HIGHLIGHTCOLOR))
            {
                sliderHighlight.Den = value.srHighlightColor.slDen;
                sliderHighlight.IntValue = value.srHighlightColor.slNum;
                sliderHighlight.Id = EAdjustmentParameters.EADJUSTMENTPARAMETERS_HIGHLIGHTCOLOR;
                updated = true;
            }
            if (sliderIntensity.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_SATURATIONCOLOR))
            {
                sliderIntensity.Den = value.srSaturationColor.slDen;
                sliderIntensity.IntValue = value.srSaturationColor.slNum;
                sliderIntensity.Id = EAdjustmentParameters.EADJUSTMENTPARAMETERS_SATURATIONCOLOR;
                updated = true;
            }
            if (sliderSharpness.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_SHARPNESSCOLOR))
            {
                sliderSharpness.Den = value.srSharpnessColor.slDen;
                sliderSharpness.IntValue = value.srSharpnessColor.slNum;
                sliderSharpness.Id = EAdjustmentParameters.EADJUSTMENTPARAMETERS_SHARPNESSCOLOR;
                updated = true;
            }
            if (sliderX3F.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_X3FILLLIGHTCOLOR))
            {
                sliderX3F.Den = value.srX3FillLightColor.slDen;
                sliderX3F.IntValue = value.srX3FillLightColor.slNum;
                sliderX3F.Id = EAdjustmentParameters.EADJUSTMENTPARAMETERS_X3FILLLIGHTCOLOR;
                updated = true;
            }
            // Without setHCPEnabled(true), chkHCP stays disabled and its state and Id are not
            // touched.
            if (isEnable)
            {
                // Same pattern as the sliders: enabled state equals field presence, and the switch
                // value is only copied when present.
                if (HCPEnabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.EADJUSTMENTPARAMETERS_COLORANALYSIS))
                {
                    HCPState = value.bColorHPCorrectionSwitch;
                    m_chkId = EAdjustmentParameters.EADJUSTMENTPARAMETERS_COLORANALYSIS;
                    updated = true;
                }
            }
            else
            {
                HCPEnabled = false;
            }

            // The BW save and restore apply only when a valid window slot is selected.
            if (checkIdx())
            {
                // In BW, values are saved once per slot, only while the slot is empty and in
                // custom mode. The sliders are zeroed and events raised so listeners receive the
                // 0s. Both sliders are disabled in BW even when nothing is saved.
                if (value.eColorMode == EColorMode.E_MODE_BW)
                {
                    if ((int.MaxValue == nPrevSaturation[m_iWindowIdx]) && IsCustomMode())
                    {
                        nPrevSaturation[m_iWindowIdx] = iPrevIntensity;
                        nPrevFillLight[m_iWindowIdx] = iPrevFillLight;
                        sliderIntensity.IntValue = 0;
                        sliderX3F.IntValue = 0;
                        HandleSliderValueChanged(sliderIntensity, null);
                        HandleSliderValueChanged(sliderX3F, null);
                    }
                    sliderIntensity.Enabled = false;
                    sliderX3F.Enabled = false;
                    updated = true;
                }
                else
                    if (nPrevFillLight[m_iWindowIdx] != int.MaxValue)
                    {
                        // Reached outside BW when a saved value exists. Example: a BW call saved
                        // saturation 15 and sliderX3F 5; the next non-BW call in custom mode
                        // writes 15 and 5 back, overriding the incoming values, clears the slots
                        // and raises both events. Outside custom mode the slots are kept for a
                        // later call.
                        if (IsCustomMode())
                        {
                            sliderIntensity.IntValue = nPrevSaturation[m_iWindowIdx];
                            sliderX3F.IntValue = nPrevFillLight[m_iWindowIdx];
                            clearPrevValue();
                            HandleSliderValueChanged(sliderIntensity, null);
                            HandleSliderValueChanged(sliderX3F, null);
                        }
                        sliderIntensity.Enabled = true;
                        sliderX3F.Enabled = true;
                        updated = true;
                    }
            }

            // Remembered for the next IsCustomMode check; with no valid window the setter drops
            // it.
            eLastFilterMode = eFilterMode;

            return updated;
        }

        /// <summary>
        /// Sets btnLAE's on or off state; UpdatedPickerMode is the caller here.
        /// </summary>
        protected void UpdateLAESatte(bool state)
        {
            btnLAE.State = state;
        }

        /// <summary>
        /// Does nothing when no one is subscribed. The sender must be a CtmMultiSlider; the event
        /// args are not read, which is why internal calls pass null. Sends the slider's Id and
        /// IntValue.
        /// </summary>
        protected void HandleSliderValueChanged(object sender, EventArgs e)
        {
            if (AdjustParamChanged != null)
            {
                var view = sender as CtmMultiSlider;
                AdjustChangeParam param = new AdjustChangeParam()
                {
                    iValue = view.IntValue,
                };
                AdjustParamChanged(view.Id, param);
            }
        }

        /// <summary>
        /// Raised by both slider and check-button changes; the Id argument tells listeners which
        /// parameter changed.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged;
        /// <summary>
        /// Passes the button's current state to the active review window as a colour self-adjust
        /// picker click.
        /// </summary>
        protected virtual void HandlePickerActivated(object sender, EventArgs e)
        {
            var window = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
            var pickerBtn = sender as CtmButton;

            window.HandlePickerClicked(E_SELF_ADJ.E_SELFADJ_COLOR, pickerBtn.State);
        }

        /// <summary>
        /// btnLAE shows on only when the new mode is E_SELFADJ_COLOR; any other mode turns it off.
        /// </summary>
        public virtual void UpdatedPickerMode(E_SELF_ADJ newMode)
        {
            this.UpdateLAESatte(newMode == E_SELF_ADJ.E_SELFADJ_COLOR);
        }

        /// <summary>
        /// Only enabled sliders are reset, so sliders disabled for absent fields or BW keep their
        /// values. Each reset raises its own event, and listeners receive them in the order
        /// contrast, shadow, highlight, intensity, sharpness, exposure, sliderX3F. A reset mode
        /// matching neither case changes nothing.
        /// </summary>
        protected virtual void HandleResetActivated(object sender, EventArgs e)
        {
            var resetMode = Ui.Common.CommonPreference.eResetMode;
            // Batch display overrides the stored preference and always resets to zero.
            if (BatchDisplay) resetMode = EPaletteReset.E_PALETTE_RESET_0_RESET;

            switch (resetMode)
            {
                case EPaletteReset.E_PALETTE_RESET_0_RESET:
                    if (sliderContrast.Enabled)
                    {
                        sliderContrast.IntValue = 0;
                        HandleSliderValueChanged(sliderContrast, null);
                    }
                    if (sliderShadow.Enabled)
                    {
                        sliderShadow.IntValue = 0;
                        HandleSliderValueChanged(sliderShadow, null);
                    }
                    if (sliderHighlight.Enabled)
                    {
                        sliderHighlight.IntValue = 0;
                        HandleSliderValueChanged(sliderHighlight, null);
                    }
                    if (sliderIntensity.Enabled)
                    {
                        sliderIntensity.IntValue = 0;
                        HandleSliderValueChanged(sliderIntensity, null);
                    }
                    if (sliderSharpness.Enabled)
                    {
                        sliderSharpness.IntValue = 0;
                        HandleSliderValueChanged(sliderSharpness, null);
                    }
                    if (sliderExposure.Enabled)
                    {
                        sliderExposure.IntValue = 0;
                        HandleSliderValueChanged(sliderExposure, null);
                    }
                    if (sliderX3F.Enabled)
                    {
                        sliderX3F.IntValue = 0;
                        HandleSliderValueChanged(sliderX3F, null);
                    }
                    break;
                // Only each capture value's numerator is written; the sliders keep the Den they
                // got from AdjustParams.
                case EPaletteReset.E_PALETTE_RESET_CAMERA:
                    var window = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
                    if (sliderContrast.Enabled)
                    {
                        sliderContrast.IntValue = window.AdjustParamCaptReset.srContrastColor.slNum;
                        HandleSliderValueChanged(sliderContrast, null);
                    }
                    if (sliderShadow.Enabled)
                    {
                        sliderShadow.IntValue = window.AdjustParamCaptReset.srShadowColor.slNum;
                        HandleSliderValueChanged(sliderShadow, null);
                    }
                    if (sliderHighlight.Enabled)
                    {
                        sliderHighlight.IntValue = window.AdjustParamCaptReset.srHighlightColor.slNum;
                        HandleSliderValueChanged(sliderHighlight, null);
                    }
                    if (sliderIntensity.Enabled)
                    {
                        sliderIntensity.IntValue = window.AdjustParamCaptReset.srSaturationColor.slNum;
                        HandleSliderValueChanged(sliderIntensity, null);
                    }
                    if (sliderSharpness.Enabled)
                    {
                        sliderSharpness.IntValue = window.AdjustParamCaptReset.srSharpnessColor.slNum;
                        HandleSliderValueChanged(sliderSharpness, null);
                    }
                    if (sliderExposure.Enabled)
                    {
                        sliderExposure.IntValue = window.AdjustParamCaptReset.srExposureColor.slNum;
                        HandleSliderValueChanged(sliderExposure, null);
                    }
                    if (sliderX3F.Enabled)
                    {
                        sliderX3F.IntValue = window.AdjustParamCaptReset.srX3FillLightColor.slNum;
                        HandleSliderValueChanged(sliderX3F, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reports chkHCP's new state under m_chkId, the Id AdjustParams recorded when the
        /// colour-analysis field was present.
        /// </summary>
        private void HandleStateChanged(object sender, EventArgs e)
        {
            if (AdjustParamChanged != null)
            {
                var view = sender as CtmCheckButton;
                AdjustChangeParam param = new AdjustChangeParam()
                {
                    bValue = view.State,
                };
                AdjustParamChanged(m_chkId, param);
            }
        }
        /// <summary>
        /// Sets the button at once and also records the flag that later AdjustParams calls use to
        /// decide whether chkHCP may follow the parameters.
        /// </summary>
        public void setHCPEnabled(bool enable)
        {
            chkHCP.Enabled = enable;
            isEnable = enable;
        }
    }
}
