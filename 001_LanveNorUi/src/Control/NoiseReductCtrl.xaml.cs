/*
 * Shows chroma, luma and pattern noise-reduction settings as three radio controls, in either a
 * color or a mono mode. Setting Type gives the three controls group names for that mode, and
 * AdjustParams reads the matching color or mono fields and Ids. In color mode, the chroma and luma
 * controls are also enabled only if BusinessLogic.CheckIsoSpeed passes. Handlers and titles are
 * attached in OnHandlerChanged. A selection change raises AdjustParamChanged with the control's Id
 * and its value as a ushort.
 */
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using System.Diagnostics.CodeAnalysis;

namespace LanveNor.Ui.Control;

public partial class NoiseReductCtrl : ContentView
{
    /// <summary>
    /// COLOR is 0 and MONO is 1.
    /// </summary>
    public enum TYPES : uint
    {
        COLOR = 0x0,
        MONO,
    }
    TYPES m_type;
    bool m_bBatchDisplay;
    internal event AdjustParamChangedEventHandler AdjustParamChanged;
    public NoiseReductCtrl()
    {
        InitializeComponent();
        Initialize();
    }
    void Initialize()
    {
        // The field is set directly without going through the Type setter, so the radio group
        // names stay unassigned until Type is set.
        m_type = TYPES.COLOR;
        m_bBatchDisplay = false;
    }
    public TYPES Type
    {
        get { return m_type; }
        set
        {
            m_type = value;
            // Each mode gives the three controls group names that differ from each other and from
            // the other mode's names.
            switch (m_type)
            {
                case TYPES.COLOR:
                    radiosColor.RadioGrougName = "NRColorColor";
                    radiosBanding.RadioGrougName = "NRBandingColor";
                    radiosBrightness.RadioGrougName = "NRBrightnessColor";
                    break;
                case TYPES.MONO:
                    radiosColor.RadioGrougName = "NRColorMono";
                    radiosBanding.RadioGrougName = "NRBandingMono";
                    radiosBrightness.RadioGrougName = "NRBrightnessMono";
                    break;
            }
        }
    }
    public void OnHandlerChanged(object sender, EventArgs evt)
    {
        // Event subscriptions and titles are set here, not in the constructor.
        AwakeFromNib();
    }
    public void AwakeFromNib()
    {
        radiosColor.MatrixSelectionChanged += new EventHandler(MatrixSelectionChanged);
        radiosColor.Title = "E_STR_ADJ_NR_CHROMA";

        radiosBrightness.MatrixSelectionChanged += new EventHandler(MatrixSelectionChanged);
        radiosBrightness.Title = "E_STR_ADJ_NR_LUMA";

        radiosBanding.MatrixSelectionChanged += new EventHandler(MatrixSelectionChanged);
        radiosBanding.Title = "E_STR_ADJ_NR_PTRN";
    }
    protected void Dispose(bool disposing)
    {
        if (null != radiosColor)
        {
            radiosColor.MatrixSelectionChanged -= new EventHandler(MatrixSelectionChanged);
            radiosColor = null;
        }
        if (null != radiosBrightness)
        {
            radiosBrightness.MatrixSelectionChanged -= new EventHandler(MatrixSelectionChanged);
            radiosBrightness = null;
        }
        if (null != radiosBanding)
        {
            radiosBanding.MatrixSelectionChanged -= new EventHandler(MatrixSelectionChanged);
            radiosBanding = null;
        }
    }
    /// <summary>
    /// The getter is private; AdjustParams passes the value to CheckIsoSpeed. Setting it shows or
    /// hides the labels of all three controls.
    /// </summary>
    public bool BatchDisplay
    {
        private get { return m_bBatchDisplay; }
        set
        {
            m_bBatchDisplay = value;
            radiosColor.HiddenLabels = m_bBatchDisplay;
            radiosBrightness.HiddenLabels = m_bBatchDisplay;
            radiosBanding.HiddenLabels = m_bBatchDisplay;
        }
    }

    public void CapabilityData(ClassDllCapabilityData value)
    {
        // 有効な値を内部変数に保持する必要が無いため、未使用とする
    }
    public bool AdjustParams(ClassAdjustmentParameters value)
    {
        // Becomes true if any field for the current mode is present.
        bool bP = false;

        switch (m_type)
        {
            case TYPES.COLOR:
                // Enabled is first set by whether the field is present, then overwritten by the
                // ISO check. If the check fails, the control is disabled and its value is not
                // loaded, but its Id is still set and bP still becomes true.
                if (radiosColor.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_CRM_NOISE_RED_COLOR))
                {
                    if (radiosColor.Enabled = BusinessLogic.CheckIsoSpeed(value, BatchDisplay))
                    {
                        radiosColor.Value = value.srChromaNoiseColor.slNum;
                    }
                    radiosColor.Id = EAdjustmentParameters.USER_REQ_CRM_NOISE_RED_COLOR;
                    bP = true;
                }
                if (radiosBrightness.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_LUM_NOISE_RED_COLOR))
                {
                    if (radiosBrightness.Enabled = BusinessLogic.CheckIsoSpeed(value, BatchDisplay))
                    {
                        radiosBrightness.Value = value.srLumaNoiseColor.slNum;
                    }
                    radiosBrightness.Id = EAdjustmentParameters.USER_REQ_LUM_NOISE_RED_COLOR;
                    bP = true;
                }
                // Pattern noise has no ISO check, so only the presence of its field decides
                // whether it is enabled.
                if (radiosBanding.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_PTN_NOISE_RED_COLOR))
                {
                    radiosBanding.Value = value.srBandingNoiseColor.slNum;
                    radiosBanding.Id = EAdjustmentParameters.USER_REQ_PTN_NOISE_RED_COLOR;
                    bP = true;
                }
                break;
            case TYPES.MONO:
            // MONO and any other value always disable the chroma control; luma and pattern read
            // the monochrome fields and use the mono Ids.
            default:
                radiosColor.Enabled = false;
                if (radiosBrightness.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_LUM_NOISE_RED_MONO))
                {
                    if (radiosBrightness.Enabled = BusinessLogic.CheckIsoSpeed(value, BatchDisplay))
                    {
                        radiosBrightness.Value = value.srLumaNoiseMonochrome.slNum;
                    }
                    radiosBrightness.Id = EAdjustmentParameters.USER_REQ_LUM_NOISE_RED_MONO;
                    bP = true;
                }
                if (radiosBanding.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.USER_REQ_PTN_NOISE_RED_MONO))
                {
                    radiosBanding.Value = value.srBandingNoiseMonochrome.slNum;
                    radiosBanding.Id = EAdjustmentParameters.USER_REQ_PTN_NOISE_RED_MONO;
                    bP = true;
                }
                break;
        }

        return bP;
    }
    /// <summary>
    /// The control's Id tells the receiver which field changed; the value is cast to ushort before
    /// it is sent.
    /// </summary>
    void MatrixSelectionChanged(object sender, EventArgs e)
    {
        if (null != AdjustParamChanged)
        {
            var obj = sender as CtmHorizon5RadioButton;
            var param = new AdjustChangeParam();
            param.usValue = (ushort)obj.Value;
            AdjustParamChanged.Invoke(obj.Id, param);
        }
    }
}
