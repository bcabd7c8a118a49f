/*
 * Shows an on/off check button and two sliders for film grain size and roughness, and reports what
 * the user changes through AdjustParamChanged. Until OnHandlerChanged runs, CapabilityData and
 * AdjustParams only keep a copy of their input, and OnHandlerChanged then applies those copies.
 * AdjustParams enables each control according to whether its field is present, then loads that
 * control's value and Id. If a slider moves while the switch is off, the slider change is reported
 * first, then the switch is turned on and that is reported too.
 */
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using System.Diagnostics.CodeAnalysis;

namespace LanveNor.Ui.Control;

public partial class MonoFilmGrainCtrl : ContentView
{
    /// <summary>
    /// Id sent with on/off changes; it is assigned in AdjustParams only when the on/off field is
    /// present, so until then it holds the enum's default.
    /// </summary>
    EAdjustmentParameters m_chkId;
    internal event AdjustParamChangedEventHandler AdjustParamChanged;
    public EAdjustmentParameters ChkId
    {
        get { return m_chkId; }
        set { m_chkId = value; }
    }
    public MonoFilmGrainCtrl()
    {
        InitializeComponent();
        AwakeFromNib();
    }

    /// <summary>
    /// Stays false until OnHandlerChanged. While false, each CapabilityData or AdjustParams call
    /// replaces the stored copy, so only the latest one is replayed.
    /// </summary>
    bool bHandlerChanged;
    ClassDllCapabilityData tmpCapaData;
    ClassAdjustmentParameters tmpAdjParam;
    public void OnHandlerChanged(object sender, EventArgs evt)
    {
        bHandlerChanged = true;
        // Parameters are replayed before capability data. Because the flag is now true, both calls
        // reach the controls. The stored copies are not cleared.
        if (null != tmpAdjParam)
        {
            AdjustParams(tmpAdjParam);
        }

        if (null != tmpCapaData)
        {
            CapabilityData(tmpCapaData);
        }
    }
    public void AwakeFromNib()
    {
        sliderSize.Title = ("E_STR_ADJ_FLMGRN_SIZE");
        // Both sliders share one handler, which tells them apart by the slider's Id.
        sliderSize.SliderValueChanged += new EventHandler(HandleSliderValueChanged);
        sliderSize.ButtonType = CtmMultiSlider.TYPES.ARROW;

        sliderRoughness.Title = ("E_STR_ADJ_FLMGRN_ROUGHNESS");
        sliderRoughness.SliderValueChanged += new EventHandler(HandleSliderValueChanged);
        sliderRoughness.ButtonType = CtmMultiSlider.TYPES.ARROW;

        chkOnOff.Activated += HandleStateChanged;
    }
    /// <summary>
    /// Each slider is set to null after unsubscribing, so a second call skips it.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (null != sliderSize)
        {
            sliderSize.SliderValueChanged -= new EventHandler(HandleSliderValueChanged);
            sliderSize = null;
        }
        if (null != sliderRoughness)
        {
            sliderRoughness.SliderValueChanged -= new EventHandler(HandleSliderValueChanged);
            sliderRoughness = null;
        }
        chkOnOff.Activated -= HandleStateChanged;
    }

    public void CapabilityData(ClassDllCapabilityData value)
    {
        if (!bHandlerChanged)
        {
            tmpCapaData = new ClassDllCapabilityData();
            value.Copy(ref tmpCapaData);
            return;
        }
        // A slider's range is changed only if at least one of max, min or step is nonzero; if all
        // three are zero, the slider keeps its current range.
        if (0 != value.srFilmGrainSizeMax.slNum || 0 != value.srFilmGrainSizeMin.slNum || 0 != value.srFilmGrainSizeStep.slNum)
        {
            sliderSize.MaxValue = value.srFilmGrainSizeMax.slNum;
            sliderSize.MinValue = value.srFilmGrainSizeMin.slNum;
            // Integer division gives one tick per step, counting both ends: for example, max 10,
            // min 0 and step 2 give 10 / 2 + 1 = 6 ticks.
            sliderSize.TickMarksCount = (value.srFilmGrainSizeMax.slNum - value.srFilmGrainSizeMin.slNum) / value.srFilmGrainSizeStep.slNum + 1;
        }

        if (0 != value.srFilmGrainRoughnessMax.slNum || 0 != value.srFilmGrainRoughnessMin.slNum || 0 != value.srFilmGrainRoughnessStep.slNum)
        {
            sliderRoughness.MaxValue = value.srFilmGrainRoughnessMax.slNum;
            sliderRoughness.MinValue = value.srFilmGrainRoughnessMin.slNum;
            sliderRoughness.TickMarksCount = (value.srFilmGrainRoughnessMax.slNum - value.srFilmGrainRoughnessMin.slNum) / value.srFilmGrainRoughnessStep.slNum + 1;
        }
    }
    public bool AdjustParams(ClassAdjustmentParameters value)
    {
        if (!bHandlerChanged)
        {
            tmpAdjParam = new ClassAdjustmentParameters();
            value.copy(ref tmpAdjParam);
            return true;
        }
        // Each condition also sets the control's Enabled property, so a field that is absent
        // disables its control and leaves its old value. The method returns true if any of the
        // three fields is present.
        bool bP = false;
        if (chkOnOff.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_FLM_GRN_ON_OFF))
        {
            chkOnOff.State = value.bFilmGrainSwitch;
            ChkId = EAdjustmentParameters.USER_REQ_FLM_GRN_ON_OFF;
            bP = true;
        }
        if (sliderSize.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_FLM_GRN_SIZE))
        {
            sliderSize.Den = value.srFilmGrainSize.slDen;
            sliderSize.IntValue = value.srFilmGrainSize.slNum;
            sliderSize.Id = EAdjustmentParameters.USER_REQ_FLM_GRN_SIZE;
            bP = true;
        }
        if (sliderRoughness.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_FLM_GRN_ROUGHNESS))
        {
            sliderRoughness.Den = value.srFilmGrainRoughness.slDen;
            sliderRoughness.IntValue = value.srFilmGrainRoughness.slNum;
            sliderRoughness.Id = EAdjustmentParameters.USER_REQ_FLM_GRN_ROUGHNESS;
            bP = true;
        }
        return bP;
    }

    /// <summary>
    /// Returns the on/off button only while it is off, otherwise null. The sender is not used.
    /// </summary>
    CtmCheckButton comfirmCheckState(object sender)
    {
        CtmCheckButton chk = null;
        if (!chkOnOff.State)
        {
            chk = chkOnOff;
        }
        return chk;
    }
    void HandleStateChanged(object sender, EventArgs e)
    {
        if (null != AdjustParamChanged)
        {
            // Sends only the boolean state, under ChkId.
            var chk = sender as CtmCheckButton;
            var param = new AdjustChangeParam();
            param.bValue = chk.State;
            AdjustParamChanged.Invoke(ChkId, param);
        }
    }
    void HandleSliderValueChanged(object sender, EventArgs e)
    {
        // The switch state is read before the slider change is reported, so it reflects the state
        // as it was before this move.
        var chk = comfirmCheckState(sender);
        if (null != AdjustParamChanged)
        {
            var obj = sender as CtmMultiSlider;
            var param = new AdjustChangeParam();
            param.iValue = obj.IntValue;
            AdjustParamChanged.Invoke(obj.Id, param);
        }
        if (null != chk)
        {
            // Turns the switch on, then reports it through HandleStateChanged with null event
            // arguments.
            chk.State = true;
            HandleStateChanged(chk, null);
        }
    }
}
