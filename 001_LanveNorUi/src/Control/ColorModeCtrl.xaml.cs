/*
 * Drives a color-mode drop-down and an effect slider, and reports user changes to subscribers
 * through AdjustParamChanged. Capability data and adjustment parameters that arrive before the
 * platform view exists are copied and held. OnHandlerChanged attaches the drop-down, builds its
 * data source and duo-tone submenu, then replays the held data. CapabilityData sets the slider
 * range and the color-mode bitmask that CreateDropDownColorModeList uses to rebuild the list.
 * AdjustParams mirrors incoming values into the controls with m_bInitialized cleared, so the
 * selection handler does not send them back out. A dictionary per review window remembers the
 * slider value for each color mode, so switching modes restores the last value seen for that mode.
 */
using CoreGraphics;
using System;
using System.Collections.Generic;
using Foundation;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using UIKit;

namespace LanveNor.Ui.Control
{
    public partial class ColorModeCtrl
	{
        /// <summary>
        /// Raised with a parameter id and an AdjustChangeParam from both the selection handler and
        /// the slider handler; neither handler does anything while it has no subscribers.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged;


        /// <summary>
        /// Created with the control but added to the native view only in OnHandlerChanged, which
        /// also gives it its fixed frame.
        /// </summary>
        private CtmDropDownlist dropDnColorModeList = new CtmDropDownlist();

        private DropDownDataSource m_dataSource;

        /// <summary>
        /// Mode to return to when the user picks an entry whose value has zero low 16 bits, and the
        /// mode the delayed reset timer reselects.
        /// </summary>
        private EColorMode m_eColorModeOriginalValue;

        /// <summary>
        /// Its numerator is written into the per-window dictionary when the last list entry or the
        /// original mode is selected; Initialize sets it to 0 with denominator 10.
        /// </summary>
        private SRATIONAL m_srOriginalSliderValue;

        /// <summary>
        /// Gates HandleSelectionChanged; it is cleared around every programmatic SelectItem so
        /// those selections raise no AdjustParamChanged events.
        /// </summary>
        private bool m_bInitialized;

        private EAdjustmentParameters m_id = EAdjustmentParameters.ER_PARATYPE_COLORMODE;

        /// <summary>
        /// Remembers whether the capability data gave the slider a range, so leaving
        /// black-and-white or duo-tone re-enables the slider only when it had one.
        /// </summary>
        private bool m_bSliderEnable = true;

        /// <summary>
        /// One dictionary per review window item, each pre-filled in Initialize with a zero entry
        /// for every EColorMode value, so lookups by mode do not miss.
        /// </summary>
        private Dictionary<EColorMode, int>[] m_dicSliderValue;

        /// <summary>
        /// Stays -1 when no window is assigned; checkIdx rejects it, which turns off all per-window
        /// bookkeeping.
        /// </summary>
        private int m_iWindowIdx = -1;

        private bool m_bSetting = false;

        private EColorModeDuoTone m_eDuoToneOriginalValue;

        private EmFilterMode m_eFilterMode;
        private EmFilterMode m_eLastFilterMode;

        /// <summary>
        /// While true, AdjustParams does not store incoming slider numerators into the per-window
        /// dictionary; HandleSelectionChanged sets it around the color-mode events it raises.
        /// </summary>
        private bool bSliderValueLock;
        /// <summary>
        /// False until OnHandlerChanged runs; until then AdjustParams and CapabilityData only cache
        /// copies of their arguments.
        /// </summary>
        private bool bHandlerChanged = false;

        private ulong m_ulProcessVersion = 0;
        /// <summary>
        /// Color-mode bitmask taken from the capability data and reused by AdjustParams each time
        /// it rebuilds the list.
        /// </summary>
        private uint m_usColorMode = 0;
        private ushort m_usColorModeDuoTonePreset = 0;
        /// <summary>
        /// Latest cached capability data and parameters, replayed once by OnHandlerChanged; each
        /// early call replaces the previous copy.
        /// </summary>
        private ClassDllCapabilityData tmpCapaData;
        private ClassAdjustmentParameters tmpAdjParam;

        public int usWindowID
        {
            set
            {
                // IDs count from 1, so ID 3 maps to dictionary index 2, and ID 0 gives -1, which
                // disables per-window storage.
                m_iWindowIdx = value - 1;
            }
        }

        public bool setting
        {
            get { return m_bSetting; }
            set { m_bSetting = value; }
        }

        private bool checkIdx()
        {
            // True only for an index inside the array sized in Initialize; -1 and any ID beyond
            // the window count fail.
            return 0 <= m_iWindowIdx && m_iWindowIdx < m_dicSliderValue.Length;
        }

        public void clearSliderValue()
        {
            // Zeroes every mode's remembered slider value for the current window only; it does
            // nothing when the window index is invalid.
            if (this.checkIdx() && m_dicSliderValue[m_iWindowIdx] != null)
            {
                foreach (EColorMode mode in Enum.GetValues(typeof(EColorMode)))
                {
                    m_dicSliderValue[m_iWindowIdx][mode] = 0;
                }
            }
        }

        public EColorModeDuoTone DuoToneOriginalValue
        {
            set
            {
                m_eDuoToneOriginalValue = value;
            }
        }

        public EmFilterMode eFilterMode
        {
            get
            {
                // There is one field for all windows; the window index only gates access, and Mono
                // is the fallback when no valid window is set.
                if (!this.checkIdx())
                    return EmFilterMode.EnumFilterModeMono;

                return m_eFilterMode;
            }
            set
            {
                if (this.checkIdx())
                {
                    m_eFilterMode = value;
                }
            }
        }

        public EmFilterMode eLastFilterMode
        {
            get
            {
                if (!this.checkIdx())
                    return EmFilterMode.EnumFilterModeMono;

                return m_eLastFilterMode;
            }
            set
            {
                if (this.checkIdx())
                {
                    m_eLastFilterMode = value;
                }
            }
        }

        private Boolean IsCustomMode()
        {
            // True only when the current mode is Custom and the previous one was Mono or Custom;
            // AdjustParams uses this to decide whether an incoming slider value is remembered.
            return (eLastFilterMode == EmFilterMode.EnumFilterModeMono || eLastFilterMode == EmFilterMode.EnumFilterModeCustom) && eFilterMode == EmFilterMode.EnumFilterModeCustom;
        }

        public EAdjustmentParameters Id
        {
            get
            {
                return m_id;
            }
            private set
            {
                m_id = value;
            }
        }

        public int DnListIndexValue
        {
			get
			{
                return dropDnColorModeList.SelectedIndex;
			}
			set
			{
                dropDnColorModeList.SelectItem(value);
            }
        }

        public EColorMode ColorModeOriginalValue
        {
            set
            {
                m_eColorModeOriginalValue = value;
            }
        }

        public void setOriginalSliderValue(int slNum, int slDen)
        {
            m_srOriginalSliderValue.slNum = slNum;
            m_srOriginalSliderValue.slDen = slDen;
        }

        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            // Runs once the platform view exists. Capability data is replayed before parameters
            // because CapabilityData stores the bitmask that AdjustParams passes to
            // CreateDropDownColorModeList.
            dropDnColorModeList.Frame = new CGRect(9, 6, 221, 26);
            dropDnColorModeList.UpdateSize();
            (AbsLayout.Handler.PlatformView as UIView).AddSubview(dropDnColorModeList);
            this.AwakeFromNib();
            // Must be set before the replay, or both calls would cache their data again and return
            // without applying it.
            bHandlerChanged = true;

            if (tmpCapaData != null)
            {
                CapabilityData(tmpCapaData);
            }
            if (tmpAdjParam != null)
            {
                AdjustParams(tmpAdjParam);
            }
        }

        public void AwakeFromNib()
        {
            // Installs a default data source if none exists yet. Passing 0xFFFF to
            // CreatePresetMenu offers every preset in the display table whose bit fits in 16 bits,
            // until capability data narrows the set.
            sliderColorMode.ButtonType = CtmMultiSlider.TYPES.PLUSMINUS;
            sliderColorMode.Title = "";

            if (m_dataSource == null)
            {
                m_dataSource = new ColorModeDataSource();
            }
            dropDnColorModeList.DataSource = m_dataSource;

            CreatePresetMenu(0xFFFF);
            dropDnColorModeList.nSubSelectedTab = 1;
        }

        protected void Dispose(bool disposing)
        {
        }

        public ColorModeCtrl()
        {
        // Initialize sizes the per-window storage before the handlers are subscribed, so a handler
        // cannot run against a missing array.
        InitializeComponent();
            this.Initialize();

            sliderColorMode.SliderValueChanged += HandleSliderValueChanged;
            dropDnColorModeList.SelectionChanged += HandleSelectionChanged;
        }
        private void Initialize()
        {
            // Needs the MainProcess singleton to be ready; the number of review window items fixes
            // the number of per-window dictionaries.
            ReviewWindowInfoItem[] reviewWindowInfoItems = MainProcess.getInstance().reviewWindowInfoManagement.reviewWindowInfoItemArray;

            m_dicSliderValue = new Dictionary<EColorMode, int>[reviewWindowInfoItems.Length];
            for (int i = 0; i < m_dicSliderValue.Length; i++)
            {
                m_dicSliderValue[i] = new Dictionary<EColorMode, int>();

                if (m_dicSliderValue[i] != null)
                {
                    foreach (EColorMode mode in Enum.GetValues(typeof(EColorMode)))
                    {
                        m_dicSliderValue[i].Add(mode, 0);
                    }
                }
            }

            m_srOriginalSliderValue.slNum = 0;
            m_srOriginalSliderValue.slDen = 10;


        }

        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            CtmDropDownlist dropDownlist = sender as CtmDropDownlist;

            // Skipped when nobody listens or during a programmatic selection, which runs with
            // m_bInitialized cleared.
            if (AdjustParamChanged != null && m_bInitialized)
            {
                AdjustChangeParam param = new AdjustChangeParam();
                param.iValue = m_dataSource.ValueAt(dropDownlist.SelectedIndex);
                int index;
                // A value with zero low 16 bits acts as a reset entry. The original mode is
                // selected in its place, with m_bInitialized cleared so the nested selection does
                // not run this logic again, and param then carries the original mode's value.
                if ((ushort)param.iValue == 0)
                {
                    index = m_dataSource.IndexOfValue((int)m_eColorModeOriginalValue);
                    if (0 <= index && index < dropDnColorModeList.Count)
                    {
                        m_bInitialized = false;
                        // bugfix3942 start
                        if(EColorMode.ECM_DUOTONE == m_eColorModeOriginalValue)
                        {
                            // For an original duo-tone mode, the saved preset tab is restored
                            // before selecting, so the submenu shows the original preset.
                            dropDnColorModeList.nSubSelectedTab = (int)m_eDuoToneOriginalValue;
                        }
                        // bugfix3942 end
                        dropDownlist.SelectItem(index);
                        dropDownlist.StringValueChange();
                        param.iValue = m_dataSource.ValueAt(index);
                        m_bInitialized = true;
                    }
                }

                if (m_iWindowIdx != -1)
                {
                    // Selecting the last entry or the original mode resets that mode's remembered
                    // slider value to the original numerator, keyed by the value's low 16 bits.
                    if (dropDownlist.SelectedIndex + 1 == dropDnColorModeList.Count || (ushort)param.iValue == (int)m_eColorModeOriginalValue)
                    {
                        m_dicSliderValue[m_iWindowIdx][(EColorMode)(ushort)param.iValue] = m_srOriginalSliderValue.slNum;
                    }
                }

                // RGB709 turns on a minimum limit at 0 with its own slider image, and other modes
                // turn it off; each branch acts only when the limit state needs to change.
                if ((ushort)param.iValue == (ushort)EColorMode.ECM_RGB709)
                {
                    if (!sliderColorMode.IsValidLimitValueMin())
                    {
                        sliderColorMode.SetEnableLimitValueMin("adjslider_pal_709.png", true, 0);
                    }
                }
                else
                {
                    if (sliderColorMode.IsValidLimitValueMin())
                    {
                        sliderColorMode.SetEnableLimitValueMin("adjslider_pal.png", false, 0);
                    }
                }

                bSliderValueLock = true;
                // bugfix3942 start
                if ((ushort)EColorMode.ECM_DUOTONE == (ushort)param.iValue)
                {
                    AdjustChangeParam substep = new AdjustChangeParam();
                    substep.iValue = dropDnColorModeList.nSubSelectedTab;
                    AdjustParamChanged(EAdjustmentParameters.ER_PARATYPE_COLORMODEDUOTONE_PRASE, substep);
                }
                else
                {
                    AdjustChangeParam substep = new AdjustChangeParam();
                    substep.iValue = 0;
                    AdjustParamChanged(EAdjustmentParameters.ER_PARATYPE_COLORMODEDUOTONE_PRASE, substep);
                }
                // bugfix3942 end

                AdjustParamChanged(Id, param);

                // Black-and-white and duo-tone disable the slider and zero it. Other modes restore
                // the enablement that CapabilityData decided.
                if ((ushort)EColorMode.ECM_BW == (ushort)param.iValue || (ushort)EColorMode.ECM_DUOTONE == (ushort)param.iValue)
                {
                    sliderColorMode.Enabled = false;
                    sliderColorMode.IntValue = 0;
                }
                else
                {
                    sliderColorMode.Enabled = m_bSliderEnable;
                }
                bSliderValueLock = false;
                // Restores and announces the value remembered for the new mode in this window.
                // With no window, the slider is raised to the RGB709 minimum when it sits below
                // it.
                if (this.checkIdx() && m_dicSliderValue[m_iWindowIdx] != null)
                {
                    this.sliderColorMode.IntValue = m_dicSliderValue[m_iWindowIdx][(EColorMode)(ushort)param.iValue];
                    AdjustChangeParam changeParam = new AdjustChangeParam();
                    changeParam.iValue = this.sliderColorMode.IntValue;
                    AdjustParamChanged(this.sliderColorMode.Id, changeParam);
                }
                else if(m_iWindowIdx == -1 && sliderColorMode.IsValidLimitValueMin() && this.sliderColorMode.IntValue < this.sliderColorMode.LimitValueMin)
				{
                    this.sliderColorMode.IntValue = (int)this.sliderColorMode.LimitValueMin;
                    AdjustChangeParam changeParam = new AdjustChangeParam();
                    changeParam.iValue = this.sliderColorMode.IntValue;
                    AdjustParamChanged(this.sliderColorMode.Id, changeParam);
                }

                // bugfix0002021 start
                if (m_eColorModeOriginalValue != EColorMode.ECM_NOUSE)
                {
                    // If the selected entry's text matches the localized reset-confirmation
                    // string, a 500 ms timer is started; any earlier timer is disposed first, so
                    // only one is pending.
                    StringTxtData strData = Utility.GetStringTxt4Control(StringTextEnums.STRID_IpUiLib_ConfirmationMessageReset.ToString());
                    if (strData != null && m_dataSource.IndexOfItem(strData.Text) == dropDownlist.SelectedIndex)
                    {
                        m_Timer?.Dispose();
                        m_Timer = new System.Threading.Timer((state) =>
                        {
                            // The timer callback runs off the UI thread, so the drop-down work is
                            // posted to the main thread.
                            dropDnColorModeList.BeginInvokeOnMainThread(() => timerDelayDisplayChange_Tick(sender));
                        }, null, 500, 500);
                    }
                }
                // bugfix0002021 end
            }
        }

        // bugfix0002021 start
        System.Threading.Timer m_Timer = null;
        private void timerDelayDisplayChange_Tick(object sender)
        {
            if (m_Timer != null)
            {
                // Stopping and disposing the timer first keeps its 500 ms period from firing the
                // reset again.
                m_Timer.Change(-1, -1);
                m_Timer.Dispose();
                m_Timer = null;
            }

            LanveNorUtility.Log("@@@ timer fired ");
            CtmDropDownlist dropDownlist = (sender as CtmDropDownlist);
            // Reselects the original mode and updates the shown text, the same way the reset entry
            // does in HandleSelectionChanged.
            int index = m_dataSource.IndexOfValue((int)m_eColorModeOriginalValue);
            // bugfix3942 start
            if (EColorMode.ECM_DUOTONE == m_eColorModeOriginalValue)
            {
                dropDnColorModeList.nSubSelectedTab = (int)m_eDuoToneOriginalValue;
            }
            // bugfix3942 end
            dropDownlist.SelectItem(index);
            dropDownlist.StringValueChange();
        }
        // bugfix0002021 end

        private void HandleSliderValueChanged(object sender, EventArgs e)
        {
            if (AdjustParamChanged != null)
            {
                CtmMultiSlider slider = sender as CtmMultiSlider;

                AdjustChangeParam param = new AdjustChangeParam();
                param.iValue = slider.IntValue;

                // The slider value is forwarded under the slider's own Id, then stored for the
                // mode selected now, taken from the low 16 bits of its data-source value.
                AdjustParamChanged(slider.Id, param);

                EColorMode eColorMode = (EColorMode)(ushort)m_dataSource.ValueAt(this.DnListIndexValue);

                if (this.checkIdx() && m_dicSliderValue[m_iWindowIdx] != null)
                {
                    this.m_dicSliderValue[m_iWindowIdx][eColorMode] = slider.IntValue;
                }
            }
        }

        public void CreateDropDownColorModeList(uint usColorMode)
        {
            // A nonzero bitmask builds a new data source, enables the list and rebuilds the
            // duo-tone submenu from the capability preset bits. A zero bitmask only disables the
            // list and keeps the old data source.
            if (0 < usColorMode)
            {
                m_dataSource = new ColorModeDataSource(usColorMode, EColorMode.ECM_NOUSE);
                dropDnColorModeList.DataSource = m_dataSource;
                dropDnColorModeList.Enabled = true;

                CreatePresetMenu(m_usColorModeDuoTonePreset);
            }
            else
            {
                dropDnColorModeList.Enabled = false;
            }
        }

        private void CreatePresetMenu(ushort usDuoTonePreset)
        {
            List<UIMenuElement> list = new List<UIMenuElement>();
            int preset_cnt = 0;
            foreach (ColorModeDuoToneDispData data in Const.COLORMODE_DUOTONE_DISP_DATAS)
            {
                // Preset mode n is offered when bit n-1 is set; for example mode 3 tests 0x0004.
                // Each command carries its mode number and the selector selectSubItem:.
                if ((usDuoTonePreset & (1 << ((int)data.mode - 1))) > 0)
                {
                    StringTxtData strData = Utility.GetStringTxt4Control(data.modeName);
                    UIMenuElement action = UICommand.Create(strData != null ? strData.Text : "", null,
                        new Selector("selectSubItem:"), new NSNumber((ushort)(int)data.mode));
                    list.Add(action);
                    preset_cnt++;
                }
            }
            if (0 < preset_cnt)
            {
                // The submenu is attached to the entry whose text equals the localized duo-tone
                // title; with no matching entry or no preset bits set, nothing is attached.
                DropDownDataSource source = dropDnColorModeList.DataSource as DropDownDataSource;
                StringTxtData strData = Utility.GetStringTxt4Control(StringTextEnums.STRID_IpUiLib_English_Title_ColorMode_DUOTONE.ToString());
                string duotone = strData != null ? strData.Text : "";
                int colormodeIndex = source.IndexOfItem(duotone);

                if (colormodeIndex != -1)
                {
                    dropDnColorModeList.SetSubMenu(list.ToArray(), colormodeIndex);
                }
            }
        }

        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            // Before the handler exists, a copy is cached for OnHandlerChanged, and true is
            // returned at once.
            if (!bHandlerChanged)
            {
                tmpAdjParam = new ClassAdjustmentParameters();
                value.copy(ref tmpAdjParam);
                return true;
            }

            bool bTransportSRejection = false;

            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.ER_PARATYPE_COLORMODEEFFECTSLIDER))
            {
                if (value.eColorMode == EColorMode.ECM_RGB709)
                {
                    if (!sliderColorMode.IsValidLimitValueMin())
                    {
                        sliderColorMode.SetEnableLimitValueMin("adjslider_pal_709.png", true, 0);
                    }
                }
                else
                {
                    if (sliderColorMode.IsValidLimitValueMin())
                    {
                        sliderColorMode.SetEnableLimitValueMin("adjslider_pal.png", false, 0);
                    }
                }
                // The denominator is set before the value, and the slider's Id becomes the
                // effect-slider parameter, so later slider events are reported under that Id.
                sliderColorMode.Den = value.srColorModeEffectSlider.slDen;
                sliderColorMode.IntValue = value.srColorModeEffectSlider.slNum;
                sliderColorMode.Id = EAdjustmentParameters.ER_PARATYPE_COLORMODEEFFECTSLIDER;
                bTransportSRejection = true;

                // Remembers the slider value only for a valid window, outside
                // HandleSelectionChanged's locked span, and when IsCustomMode holds.
                if (this.checkIdx() && m_dicSliderValue[m_iWindowIdx] != null && !bSliderValueLock && this.IsCustomMode())
                {
                    m_dicSliderValue[m_iWindowIdx][value.eColorMode] = value.srColorModeEffectSlider.slNum;
                }

                if (value.eColorMode == EColorMode.ECM_BW || value.eColorMode == EColorMode.ECM_DUOTONE)
                {
                    sliderColorMode.Enabled = false;
                }
                else
                {
                    sliderColorMode.Enabled = true;
                }
            }

            EAdjustmentParameters paramId = EAdjustmentParameters.ER_PARATYPE_COLORMODE;
            if (bTransportSRejection = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.ER_PARATYPE_COLORMODE))
            {
                // The list is usable only for a process version that MainProcess accepts for color
                // mode.
                dropDnColorModeList.Enabled = MainProcess.getInstance().checkColorModeProcessVersion(value.eProcessVersion);
            }

            // Cleared so the SelectItem below raises no AdjustParamChanged events. The list is
            // rebuilt from the stored bitmask on each call, and the preset tab is set only for
            // presets other than ED_NORMAL.
            m_bInitialized = false;
            if (dropDnColorModeList.Enabled)
            {
                CreateDropDownColorModeList(m_usColorMode);
                EColorMode mode = (EColorMode)value.eColorMode;
                int index = m_dataSource.IndexOfValue((int)mode);
                if (0 <= index && index < dropDnColorModeList.Count)
                {
                    // bugfix3942 start
                    if(value.eDuoTonePreset != EColorModeDuoTone.ED_NORMAL)
                    {
                        dropDnColorModeList.nSubSelectedTab = (int)value.eDuoTonePreset;
                    }
                    // bugfix3942 end
                    dropDnColorModeList.SelectItem(index);
                    dropDnColorModeList.StringValueChange();
                }
                Id = paramId;
                bTransportSRejection = true;
            }
            m_bInitialized = true;

            // Saves the current filter mode so the next IsCustomMode check compares against it.
            eLastFilterMode = eFilterMode;

            return bTransportSRejection;
        }

        public void CapabilityData(ClassDllCapabilityData value)
        {
            if (!bHandlerChanged)
            {
                tmpCapaData = new ClassDllCapabilityData();
                value.Copy(ref tmpCapaData);
                return;
            }

            // A nonzero numerator in any of max, min or step enables the slider with that range.
            // Otherwise the slider is zeroed and disabled, and m_bSliderEnable keeps that result
            // for later mode changes.
            if ((value.srColorModeEffectSliderMax.slNum != 0) || (value.srColorModeEffectSliderMin.slNum != 0) || (value.srColorModeEffectSliderStep.slNum != 0))
            {
                sliderColorMode.Enabled = true;
                sliderColorMode.SetValues(value.srColorModeEffectSliderMax.slNum, value.srColorModeEffectSliderMin.slNum, value.srColorModeEffectSliderStep.slNum);
                m_bSliderEnable = true;
            }
            else
            {
                sliderColorMode.IntValue = 0;
                sliderColorMode.Enabled = false;
                m_bSliderEnable = false;
            }

            m_ulProcessVersion = value.ulProcessVersion;
            // Stored before the list is rebuilt, because CreateDropDownColorModeList passes this
            // preset bitmask to CreatePresetMenu.
            m_usColorModeDuoTonePreset = value.usColorModeDuoTonePreset;

            m_usColorMode = value.usColorMode;
            CreateDropDownColorModeList(value.usColorMode);
        }
    }
}
