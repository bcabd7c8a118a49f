/*
 * Drives the ambient light reduction panel, which has an on/off check button and two sliders for
 * range and amount. It shows incoming adjustment parameters and capability ranges, and raises
 * AdjustParamChanged when the user changes a control. Parameters and capability data that arrive
 * before the handler exists are copied and applied in OnHandlerChanged. Moving a slider while the
 * switch is off reports the slider value and then turns the switch on and reports that too.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Control
{
    public partial class AmbientLightReductCtrl : ContentView
    {
        /// <summary>
        /// Id sent with check button changes; AdjustParams sets it when the switch field is
        /// present.
        /// </summary>
        EAdjustmentParameters m_chkId;

        bool bHandlerChanged        = false;
        ClassDllCapabilityData       ? tmpCapaData;
        ClassAdjustmentParameters    ? tmpAdjParam;

        internal event AdjustParamChangedEventHandler? AdjustParamChanged;

        public AmbientLightReductCtrl()
        {
            InitializeComponent();
        }

        // MAUIは手動更新管理
        public void OnHandlerChanged(System.Object? sender, EventArgs evt)
        {
            AwakeFromNib();
            bHandlerChanged = true;
            if (tmpAdjParam != null) { AdjustParams(tmpAdjParam); }
            // Stored parameters are applied before stored capability data, so slider values are
            // set before their ranges.
            if (tmpCapaData != null) { CapabilityData(tmpCapaData); }
        }

        public EAdjustmentParameters ChkId
        {
            get => m_chkId;
            set => m_chkId = value;
        }

        public void AwakeFromNib()
        {
            // 文字列設定
            sliderRange.Title   = "E_STR_ADJ_SHADEFF_AREA";
            // Both sliders share one handler; each slider's Id, set in AdjustParams, tells which
            // parameter changed.
            sliderRange.SliderValueChanged += HandleSliderValueChanged;

            sliderDosage.Title = "E_STR_ADJ_SHADEFF_AMOUNT";
            sliderDosage.SliderValueChanged += HandleSliderValueChanged;

            chkOnOff.Activated += HandleStateChanged;

            // ツールチップ文言設定
            var tooltipData = Utilities.Utility.GetStringTxt4Control(StringTextEnums.E_STR_CTRL_TOOLTIP_ALADDJ.ToString());
            // All three controls show the same tooltip text.
            sliderRange.ToolTip = tooltipData.Text;
            sliderDosage.ToolTip = tooltipData.Text;
            chkOnOff.ToolTip = tooltipData.Text;
        }

        // リソース解放処理
        protected void Dispose(bool disposing)
        {
			if( sliderRange != null )
			{
				sliderRange.SliderValueChanged -= HandleSliderValueChanged;
				sliderRange                     = null;
			}
			if( sliderDosage != null )
			{
				sliderDosage.SliderValueChanged -= HandleSliderValueChanged;
				sliderDosage                    = null;
			}
            chkOnOff.Activated -= HandleStateChanged;
        }

        public void CapabilityData(ClassDllCapabilityData value)
        {
            // 画面構築前は保存クラスにコピー
            if (!bHandlerChanged) 
            {
                tmpCapaData = new ClassDllCapabilityData();
                value.Copy(ref tmpCapaData);
                return;
            }

            // The range is applied only when max, min or step is non-zero; if all three are zero
            // the slider keeps its current range.
            if (value.srVignettingEffectMidpointMax.slNum != 0 ||
                value.srVignettingEffectMidpointMin.slNum != 0 ||
                value.srVignettingEffectMidpointStep.slNum != 0)
            {
                sliderRange.MaxValue = value.srVignettingEffectMidpointMax.slNum;
                sliderRange.MinValue = value.srVignettingEffectMidpointMin.slNum;
                // Ticks = (max - min) / step + 1 in integer arithmetic. Example: max 100, min 0,
                // step 10 gives 11 ticks.
                sliderRange.TickMarksCount = (((value.srVignettingEffectMidpointMax.slNum - value.srVignettingEffectMidpointMin.slNum) / value.srVignettingEffectMidpointStep.slNum)) + 1;
            }
            if (value.srVignettingEffectAmountMax.slNum != 0 ||
                value.srVignettingEffectAmountMin.slNum != 0 ||
                value.srVignettingEffectAmountStep.slNum != 0)
            {
                sliderDosage.MaxValue = value.srVignettingEffectAmountMax.slNum;
                sliderDosage.MinValue = value.srVignettingEffectAmountMin.slNum;
                sliderDosage.TickMarksCount = (((value.srVignettingEffectAmountMax.slNum - value.srVignettingEffectAmountMin.slNum) / value.srVignettingEffectAmountStep.slNum)) + 1;
            }
        }

        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            // 画面構築前は保存クラスにコピー
            if (!bHandlerChanged) 
            {
                tmpAdjParam = new ClassAdjustmentParameters();
                value.copy(ref tmpAdjParam);
                return true;
            }

            bool bEnableUpdate = false;

            // The assignment sets Enabled to whether the field is present and also tests that
            // result. An absent field disables the control and leaves its value as it was.
            if (chkOnOff.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AMBIENT_LIGHT_REDUCT_SWITCH))
            {
                chkOnOff.State      = value.bVignettingEffectSwitch;
                ChkId = EAdjustmentParameters.E_AMBIENT_LIGHT_REDUCT_SWITCH;
                bEnableUpdate = true;
            }
            if (sliderRange.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AMBIENT_LIGHT_REDUCT_RANGE))
            {
                sliderRange.Den        = value.srVignettingEffectMidpoint.slDen;
                sliderRange.IntValue   = value.srVignettingEffectMidpoint.slNum;
                sliderRange.Id         = EAdjustmentParameters.E_AMBIENT_LIGHT_REDUCT_RANGE;
                bEnableUpdate = true;
            }
            if (sliderDosage.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_AMBIENT_LIGHT_REDUCT_DOSAGE))
            {
                sliderDosage.Den        = value.srVignettingEffectAmount.slDen;
                sliderDosage.IntValue   = value.srVignettingEffectAmount.slNum;
                sliderDosage.Id         = EAdjustmentParameters.E_AMBIENT_LIGHT_REDUCT_DOSAGE;
                bEnableUpdate = true;
            }

            // True when at least one of the three fields was present.
            if (bEnableUpdate)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the check button only while it is off, so the slider handler knows to switch it
        /// on; otherwise returns null.
        /// </summary>
        private CtmCheckButton? comfirmCheckState(System.Object? sender)
        {
            CtmCheckButton? result = null;
            if (!chkOnOff.State)
            {
                result = chkOnOff;
 
            }

            return result;
        }

        void HandleStateChanged(System.Object? sender, EventArgs e)
        {
            if (AdjustParamChanged is not null)
            {
                var button = sender as CtmCheckButton;
                AdjustChangeParam changeParam = new AdjustChangeParam();
                // Reports the button's current State under ChkId. When called from the slider
                // handler, e is null.
                changeParam.bValue = button.State;
                AdjustParamChanged.Invoke(ChkId, changeParam);
            }
        }
        void HandleSliderValueChanged(System.Object? sender, EventArgs e)
        {
			// Checked before the slider event is raised, so it reflects the switch state before
			// this change.
			CtmCheckButton? targetCheckBtn = comfirmCheckState(sender);

            if (AdjustParamChanged is not null)
            {
                var slider = sender as CtmMultiSlider;
                AdjustChangeParam changeParam  = new AdjustChangeParam();
                changeParam.iValue = slider.IntValue;
                AdjustParamChanged.Invoke(slider.Id, changeParam);
            }
            if (targetCheckBtn != null)
            {
                // Runs after the slider value is reported, so listeners get the value first and
                // then the switch-on change.
                targetCheckBtn.State = true;
                HandleStateChanged(targetCheckBtn, null);
            }
        }
    }
}
