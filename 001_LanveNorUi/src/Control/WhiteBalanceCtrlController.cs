/*
 * Drives a white balance palette section made of a preset drop-down, a Kelvin temperature slider
 * with minus and plus buttons, and a value label, and reports user changes through
 * AdjustParamChanged. Preset changes are sent under Id with the preset value, while slider, button
 * and plus/minus key changes are sent under IdTemprature with the slider value. AdjustParams
 * rebuilds the drop-down's data source from the capability mask last stored by CapabilityData and
 * from the original preset, then loads the current values. m_bInitialized is cleared while the
 * code itself changes the selection, so only user actions are broadcast. The slider is enabled
 * only while the TemperatureTint preset is selected.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using CoreGraphics;
using Foundation;
using AppKit;
using ObjCRuntime;
using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using PreferenceManager = LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Views;


#region - Define Alias -
using StringTxtData = LanveNor.Manager.PreferenceManager.StringTxtData;
using StringTagData = LanveNor.Manager.PreferenceManager.StringTagData;
using Parameter = LanveNor.Ui.AdustPalette.PaletteUtil.Parameter;
#endregion // Define Alias


#region - NameSpace -

namespace LanveNor.Ui.Control
{
    [Register("WhiteBalanceCtrlController")]
    public class WhiteBalanceCtrlController : CtmPaletteControllerCommon
    {
#region - Define constant member -
        
        /// <summary>
        /// Default Kelvin range; with the 76 tick marks set in AwakeFromNib, each step is (10000 -
        /// 2500) / (76 - 1) = 100 K.
        /// </summary>
        private const int temperatureMin = 2500;
        private const int temperatureMax = 10000;

#endregion // Define constant member
        #region - Define class member -

        private EAdjustmentParameters m_id = EAdjustmentParameters.E_PARAMA_WHITEBALANCE;
        private EAdjustmentParameters m_idTemprature = EAdjustmentParameters.E_PARAMA_WHITEBALANCE_TEMPERATURE;

        [Outlet]
        private CtmButton btnMinus { get; set; }

        [Outlet]
        private CtmButton btnPlus { get; set; }

        [Outlet]
        private CtmDropDownlist dropDnWhiteBalanceList { get; set; }

        [Outlet]
        private NSTextField lblSliderTitle { get; set; }

        [Outlet]
        private CtmSlider slider { get; set; }

        private bool _bUseValueLabel = true;

        /// <summary>
        /// Pending timer that restores the original preset entry; before a new one is made, the
        /// previous one is invalidated, so at most one is kept.
        /// </summary>
        private NSTimer m_Timer = null;

        // drop down list's datasource
        private DropDownDataSource m_dataSource = null;

        // white balance original value
        private EWhiteBalancePreset m_eWhiteBalanceOriginalValue = EWhiteBalancePreset.ILLIGAL;
        /// <summary>
        /// False while the code itself selects drop-down items, which blocks AdjustParamChanged in
        /// HandleSelectionChanged and nortifyAdjustSliderParam; it stays false after AwakeFromNib
        /// until the first AdjustParams call finishes.
        /// </summary>
        private bool m_bInitialized = false;

        /// <summary>
        /// Format string for the label, with {0} standing for the slider value; the fallback "{0}K"
        /// shows 5600 as 5600K.
        /// </summary>
        private string m_unitStr;
        /// <summary>
        /// White balance preset capability mask from CapabilityData, handed to the data source that
        /// AdjustParams builds; it is 0 until CapabilityData runs.
        /// </summary>
        private UInt16 m_usWhiteBalanceCapability = 0;

        #endregion // Define class member

        #region - Event/Deledate -

        internal event AdjustParamChangedEventHandler AdjustParamChanged;

        /// <summary>
        /// Slider action: refreshes the Kelvin label and broadcasts the new temperature.
        /// </summary>
        [Action("ValueChanged:")]
        void ValueChanged(NSObject sender)
        {
            updateValueLabel();
            nortifyAdjustSliderParam();
        }

        #endregion - Event/Deledate


        #region - Property -

        public EAdjustmentParameters Id
        {
            get { return m_id; }
            private set { m_id = value; }
        }
        public EAdjustmentParameters IdTemprature
        {
            get { return m_idTemprature; }
            private set { m_idTemprature = value; }
        }
        public EWhiteBalancePreset WhiteBalanceOriginalValue
        {
            set { this.m_eWhiteBalanceOriginalValue = value; }
        }

        public bool SliderEnabled
        {
            get
            {
                return slider.Enabled;
            }
            set
            {                
                // Acts only on a real change and keeps the buttons and label in step with the
                // slider; the label turns white when enabled and gray when not.
                if(false == (slider.Enabled == value))
                {
                    slider.Enabled = value;
                    btnMinus.Enabled = value;
                    btnPlus.Enabled = value;
                    lblSliderTitle.Enabled = value;
                    lblSliderTitle.TextColor = (lblSliderTitle.Enabled) ? NSColor.White : NSColor.Gray;
                }
            }
        }
        public override string Title
        {
            set
            {
                base.Title = value;
                // The title goes into the same label that updateValueLabel rewrites, so it shows
                // only until the next value refresh.
                lblSliderTitle.StringValue = value;
            }
        }

        #region - Drop down List -
        public int DnListIndexValue
        {
            get
            {
                return (int)dropDnWhiteBalanceList.SelectedIndex;
            }
            set
            {
                // Selecting an item also refreshes the label from the current slider value.
                dropDnWhiteBalanceList.SelectItem(value);
                updateValueLabel();
            }
        }
        #endregion // Drop down list
        #region - Slider -
        public int SliderIntValue
        {
            get
            {
                return slider.IntValue;
            }
            set
            {
                slider.IntValue = value;
                updateValueLabel();
            }
        }

        public int SliderMinValue
        {
            get
            {
                return (int)slider.MinValue;
            }
            set
            {
                if (slider.MinValue == value)
                    return;
                else
                    slider.MinValue = (double)value;
            }
        }
        public int SliderMaxValue
        {
            get
            {
                return (int)slider.MaxValue;
            }
            set
            {
                if (slider.MaxValue == value)
                    return;
                else
                    slider.MaxValue = (double)value;
            }
        }
        public int SliderTickMarksCount
        {
            set
            {
                if (slider.TickMarksCount == value)
                    return;
                else
                    slider.TickMarksCount = value;
            }
        }
        #endregion // Slider

        public bool bUseValueLabel
        {
            set { _bUseValueLabel = value;  }
        }

        public void CapabilityData(ImageProcessingManager.ClassDllCapabilityData value)
        {
            // The device range replaces the slider range only when any of max, min or step is
            // nonzero; otherwise the defaults from AwakeFromNib stay.
            if ((0 != value.srWhiteBalanceTemperatureMax.slNum) ||
                (0 != value.srWhiteBalanceTemperatureMin.slNum) ||
                (0 != value.srWhiteBalanceTemperatureStep.slNum))
            {
                slider.MaxValue = value.srWhiteBalanceTemperatureMax.slNum;
                slider.MinValue = value.srWhiteBalanceTemperatureMin.slNum;

                // The tick count includes both ends: max 10000, min 2500 and step 100 give 7500 /
                // 100 + 1 = 76 ticks.
                slider.TickMarksCount = (value.srWhiteBalanceTemperatureMax.slNum - value.srWhiteBalanceTemperatureMin.slNum) / value.srWhiteBalanceTemperatureStep.slNum + 1;
            }
            // Stored even when the range is left alone; AdjustParams hands it to the next data
            // source it builds.
            m_usWhiteBalanceCapability = value.usWhiteBalancePreset;
        }

        // Returns 'true' when the adjustment parameter can be changed
        public bool AdjustParams(ImageProcessingManager.ClassAdjustmentParameters value)
        {
            // Goes through SliderIntValue so the Kelvin label is refreshed too; setting an AppKit
            // slider value from code sends no action, so nothing is broadcast here.
            SliderIntValue = value.srWhiteBalanceTemperature.slNum;

            // The old data source is disposed and a new one is built for the current capability
            // mask and original preset, and the drop-down is pointed at it right after.
            m_dataSource.Dispose();
            EAdjustmentParameters eParam = EAdjustmentParameters.E_PARAMA_WHITEBALANCE;

            // Legacy entries are included only when the original preset is UNKNOWN.
            bool bLegacyIncluded = ((int)m_eWhiteBalanceOriginalValue == (int)EWhiteBalancePreset.UNKNOWN) ? true : false;
            m_dataSource = new WhiteBalanaceDataSource((WhiteBalanaceDataSource.SetType.Each), m_usWhiteBalanceCapability, bLegacyIncluded, m_eWhiteBalanceOriginalValue);
            dropDnWhiteBalanceList.DataSource = m_dataSource;

            // The drop-down is usable only when the white balance field is present in the incoming
            // parameters; this enabled state is also the return value.
            dropDnWhiteBalanceList.Enabled = ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, eParam);
            
            // Cleared so that the selection made below does not raise AdjustParamChanged.
            m_bInitialized = false;
            if (true == dropDnWhiteBalanceList.Enabled)
            {
                int intIpWhiteBalance = (int)value.eWhiteBalancePreset;

                // find index from data source and set to drop down list
                int index = m_dataSource.IndexOfValue(intIpWhiteBalance);
                // The index is used only when it lies within 0..Count-1; otherwise the previous
                // selection stays.
                if((0 <= index) && (index < dropDnWhiteBalanceList.Count))
                {
                    dropDnWhiteBalanceList.SelectItem(index);
                }
                
                Id = eParam;
            }
            m_bInitialized = true;

            return dropDnWhiteBalanceList.Enabled;
        }

#endregion

#region Constructors

// Called when created from unmanaged code
public WhiteBalanceCtrlController(IntPtr handle) : base(handle)
{
	Initialize ();
}

// Called when created directly from a XIB file
[Export("initWithCoder:")]
public WhiteBalanceCtrlController(NSCoder coder) : base(coder)
{
	Initialize ();
}

// Call to load from the XIB/NIB file
public WhiteBalanceCtrlController() : base("WhiteBalanceCtrl", NSBundle.MainBundle)
{
	Initialize ();
}

// Shared initialization code
void Initialize ()
{
}

#endregion

public new WhiteBalanceCtrl View
{
    get { return (WhiteBalanceCtrl)base.View; }
}

public override void AwakeFromNib()
{   
    base.AwakeFromNib();

    SetupButtonImage();

    // set unit string
    LanveNor.Manager.PreferenceManager.StringTxtData tempTxt = Utility.GetStringTxt4Control("E_STR_ADJ_WB_KELVIN_LABEL");
    if (null != tempTxt)
    {
        m_unitStr = tempTxt.Text;
    }
    else
    {
        m_unitStr = "{0}K";
    }
    // replace string resource
    NSUtility.SetupResourceTxt(this.View.Subviews);

    // slider setting
    slider.AllowsTickMarkValuesOnly = true;
    btnMinus.Activated += HandleButtonActivated;
    btnPlus.Activated += HandleButtonActivated;
    slider.BackgroundImage = "K_AdjSlider_Pal.png";
    SliderMinValue = temperatureMin;
    SliderMaxValue = temperatureMax;
    SliderTickMarksCount = 76;
    _bUseValueLabel = true;

    // drop down
    m_dataSource = new WhiteBalanaceDataSource();
    dropDnWhiteBalanceList.UsesDataSource = true;
    dropDnWhiteBalanceList.DataSource = m_dataSource;
    dropDnWhiteBalanceList.SelectionChanged += HandleSelectionChanged;
    // Runs while m_bInitialized is still false, so this first selection is not broadcast.
    DnListIndexValue = 0;

    
    this.View.HandleButtonActivatedPlus += HandleButtonActivatedPlus;
    this.View.HandleButtonActivatedMinus += HandleButtonActivatedMinus;
}

protected override void Dispose(bool disposing)
{
    // The handlers are removed before the view and the outlets they are attached to are disposed.
    btnMinus.Activated -= HandleButtonActivated;
    btnPlus.Activated -= HandleButtonActivated;

    dropDnWhiteBalanceList.SelectionChanged -= HandleSelectionChanged;

    this.View.HandleButtonActivatedPlus -= HandleButtonActivatedPlus;
    this.View.HandleButtonActivatedMinus -= HandleButtonActivatedMinus;

    View.Dispose();

    ReleaseDesignerOutlets();

    base.Dispose(disposing);
}

        #region - Private Method -

        private void ReleaseDesignerOutlets()
        {
            if (null != dropDnWhiteBalanceList)
            {
                dropDnWhiteBalanceList.Dispose();
                dropDnWhiteBalanceList = null;
            }

            if (null != slider)
            {
                slider.Dispose();
                slider = null;
            }

            if (null != btnMinus)
            {
                btnMinus.Dispose();
                btnMinus = null;
            }

            if (null != btnPlus)
            {
                btnPlus.Dispose();
                btnPlus = null;
            }

            if (null != lblSliderTitle)
            {
                lblSliderTitle.Dispose();
                lblSliderTitle = null;
            }
        }

        private void SetupButtonImage()
        {
            AppDelegate appDelegate = (AppDelegate)(NSApplication.SharedApplication.Delegate);
            appDelegate.SetupButtonImage(btnMinus, "Slider_Minus_Pal_Stay.png", "Slider_Minus_Pal_rollover.png",
                                        "Slider_Minus_Pal_click.png", STR_MINUS_DISABLE_NAME);
            appDelegate.SetupButtonImage(btnPlus, "Slider_Plus_Pal_Stay.png", "Slider_Plus_Pal_rollover.png",
                                        "Slider_Plus_Pal_click.png", STR_PLUS_DISABLE_NAME);
        }

        /// <summary>
        /// Handle the selection of drop down list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            // The sender must be the drop-down list, because its selected index is read below
            // without a null check.
            NSComboBox dropList = sender as NSComboBox;

            if (null != AdjustParamChanged && m_bInitialized)
            {
                // adjustment parameter
                Ui.AdustPalette.AdjustChangeParam changeValue = new Ui.AdustPalette.AdjustChangeParam()
                {                    
                    iValue = m_dataSource.ValueAt((int)dropList.SelectedIndex)
                };

                // Choosing AsShot selects and reports the original preset instead, when that
                // preset is in the list; m_bInitialized is cleared around the reselection so any
                // selection change it triggers is not broadcast.
                if((UInt16)changeValue.iValue == (UInt16)EWhiteBalancePreset.AsShot)
                {
                    // find data source index
                    int selectedIndex = m_dataSource.IndexOfValue((int)m_eWhiteBalanceOriginalValue);
                    if ((0 <= selectedIndex) && selectedIndex < dropDnWhiteBalanceList.Count)
                    {
                        m_bInitialized = false;
                        dropList.SelectItem(selectedIndex);

                        // changed value
                        changeValue.iValue = m_dataSource.ValueAt(selectedIndex);

                        m_bInitialized = true;
                    }
                }

                // adjust param broadcaster
                AdjustParamChanged(Id, changeValue);
            }

            // Reads the selection again, which after the AsShot swap is the original preset; only
            // TemperatureTint enables the slider, buttons and label.
            if(EWhiteBalancePreset.TemperatureTint == (EWhiteBalancePreset)(UInt16)m_dataSource.ValueAt((int)dropList.SelectedIndex))
            {
                SliderEnabled = true;
                lblSliderTitle.Hidden = false;
            }
            else
            {
                SliderEnabled = false;
                lblSliderTitle.Hidden = true;


                // When the original preset is known and the entry carrying the original-preset
                // text is selected, a timer selects the original value 0.5 seconds later.
                if (EWhiteBalancePreset.ILLIGAL != m_eWhiteBalanceOriginalValue)
                {
                    StringTxtData OriginalTxt = Utility.GetStringTxt4Control(StringTextEnums.E_STR_ADJ_WB_ORIGINAL.ToString());

                    if (OriginalTxt != null && m_dataSource.IndexOfItem(dropList, OriginalTxt.Text) == dropList.SelectedIndex)
                    {
                        if (null != m_Timer)
                        {
                            m_Timer.Invalidate();
                            m_Timer.Dispose();
                        }
                        // The timer is repeating, but its tick invalidates it on the first run, so
                        // it acts once; the sender is captured so the tick can reach the same
                        // combo box.
                        m_Timer = NSTimer.CreateRepeatingScheduledTimer(0.5, (a) => timerDelayDisplayChange_Tick(sender));
                    }
                }
            }

        }

        private void timerDelayDisplayChange_Tick(object sender)
        {
            if(null != m_Timer)
            {
                // Stops and clears the timer before acting, so this tick runs only once.
                m_Timer.Invalidate();
                m_Timer.Dispose();
                m_Timer = null;
            }

            LanveNorUtility.Log("@@@ timer fired ");

            NSComboBox dropList = sender as NSComboBox;

            // Finds the item by the original preset value rather than by its text, and selects it.
            int setIndex = m_dataSource.IndexOfValue((int)m_eWhiteBalanceOriginalValue);
            dropList.SelectItem(setIndex);
        }

        private void updateValueLabel()
        {
            // The label is blanked when bUseValueLabel is switched off; otherwise it shows the
            // slider value through m_unitStr.
            if (true == _bUseValueLabel)
                lblSliderTitle.StringValue = string.Format(m_unitStr, slider.IntValue.ToString());
            else
                lblSliderTitle.StringValue = "";
        }

        private void HandleButtonActivated(object sender, EventArgs e)
        {
            if(btnMinus == sender)
            {
                // One tick step is (MaxValue - MinValue) / (TickMarksCount - 1) in integer math,
                // 100 K with the defaults, so 5600 becomes 5500.
                slider.IntValue -= ((int)(slider.MaxValue - slider.MinValue) / ((int)slider.TickMarksCount - 1));
            }
            else if(btnPlus == sender)
            {
                slider.IntValue += ((int)(slider.MaxValue - slider.MinValue) / ((int)slider.TickMarksCount - 1));
            }

            // The buttons update the label and broadcast on their own, because setting IntValue
            // from code does not send the slider action.
            updateValueLabel();
            nortifyAdjustSliderParam();

            slider.OwnMouseDown();
        }

        private void nortifyAdjustSliderParam()
        {
            // Reports only when there is a listener and AdjustParams has finished; it uses the
            // temperature id, not Id.
            if (null != AdjustParamChanged && m_bInitialized)
            {
                // adjustment parameter
                Ui.AdustPalette.AdjustChangeParam changeValue = new Ui.AdustPalette.AdjustChangeParam()
                {
                    iValue = slider.IntValue                    
                };

                // adjust param broadcaster
                AdjustParamChanged(m_idTemprature, changeValue);
            }
        }

        // Plus key event
        private void HandleButtonActivatedPlus(object sender, EventArgs e)
        {
            // Key steps are ignored while the slider is disabled, as it is for every preset except
            // TemperatureTint.
            if (false == SliderEnabled)
            {
                return;
            }
            HandleButtonActivated(this.btnPlus, e);
        }

        // Minus key event
        private void HandleButtonActivatedMinus(object sender, EventArgs e)
        {
            if (false == SliderEnabled)
            {
                return;
            }

            HandleButtonActivated(this.btnMinus, e);
        }

#endregion - Private Method
    }
}
#endregion // NameSpace
