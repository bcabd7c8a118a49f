using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using Microsoft.Maui.Handlers;
using LanveNor.Ui.Common;
using LanveNor.Ui.AdustPalette;
using static LanveNor.Ui.Resource.MainText;

namespace LanveNor.Ui.Control;

public partial class ColorModeCtrl : ContentView
{
    // イベント
    //パレットに値を設定する
    internal event AdjustParamChangedEventHandler AdjustParamChanged;

    private ClassAdjustmentParameters adjust;
    private EmFilterMode _eFilterMode = 0;
    private EmFilterMode _eLastFilterMode = 0;
    private EColorMode _ColorMode = (EColorMode)0xFFFF;

    // WindowID
    public int usWindowID
    {
        set { }
    }

    /// <summary>
    /// クリア
    /// </summary>
    public void clearSliderValue()
    {
        this.ctmHorizon3RadioButtonDuoTone.SelectedColumn = 0;
    }

    public EColorModeDuoTone DuoToneOriginalValue
    {
        set { this.ctmHorizon3RadioButtonDuoTone.Value = (int)value; }
    }

    public EmFilterMode eFilterMode
    {
        set
        {
            //enable
            if (value == EmFilterMode.eBlack)
            {
                this.ctmHorizon3RadioButtonColorMode.Enabled = true;
                this.ctmHorizon3RadioButtonDuoTone.Enabled = true;
            }
            else if (value == EmFilterMode.eSepiaTone)
            {
                this.ctmHorizon3RadioButtonColorMode.Enabled = false;
                this.ctmHorizon3RadioButtonDuoTone.Enabled = false;
            }
            else
            {
                this.ctmHorizon3RadioButtonColorMode.Enabled = false;
                this.ctmHorizon3RadioButtonDuoTone.Enabled = false;
            }
            this._eFilterMode = value;
            CreatePresetMenu(PaletteConstant.DEFAULT_ULBAND);
        }
    }
    public EmFilterMode eLastFilterMode { set { this._eLastFilterMode = value; } }

    public EAdjustmentParameters Id { get; private set; } = EAdjustmentParameters.EPARAM_1000COLOR4;

    public int DnListIndexValue { set => listDnIndex.setDisplayValue(value); } //ダマリンインデックス

    public EColorMode ColorModeOriginalValue
    {
        set
        {
            ctmHorizon3RadioButtonColorMode.Value = (int)value;
            _ColorMode = value;
        }
    }

    public void setOriginalSliderValue(int slNum, int slDen)
    {
        // ステートを待避する
        var sliderColorModeState = sliderColorMode.Enabled;

        // イベントを発生させないためのステートの無効化である。
        sliderColorMode.Enabled = false;
        adjust = new ClassAdjustmentParameters((uint)slDen);
        adjust.setCurrentValue((uint)slNum);

        sliderColorMode.Value = (int)adjust.getCurrentValue();

        // ステートを復帰する
        sliderColorMode.Enabled = sliderColorModeState;
    }

    public void OnHandlerChanged(object sender, EventArgs evt)
    {

    }


    public void AwakeFromNib()
    {
        Initialize();
    }

    protected void Dispose(bool disposing)
    {
    }

    public void CapabilityData(ClassDllCapabilityData value)
    {
        this.sliderColorMode.HighlightingColorA = value.highlightingColor;
        this.sliderColorMode.HighlightingColorB = value.meacolor;
        this.sliderColorMode.BackgroundScaleLowLimit = (ushort)value.ubacklimit;
        this.sliderColorMode.BackgroundScaleHighLimit = (ushort)value.ubasehigh;
        this.sliderColorMode.IdealZoneLowLimit = (ushort)value.uidealwhite_low;
        this.sliderColorMode.IdealZoneHighLimit = (ushort)value.uidealwhite_high;
        this.sliderColorMode.BaseColorScaleMaximum = (ushort)value.ubasemaximum;
        this.sliderColorMode.BackgroundScaleColor = value.backgroudColor;
        this.sliderColorMode.BackgroundScaleMarkColor = value.backgroudMarkColor;
    }
    //--------------------------------------------------------------------------------------
    public ColorModeCtrl()
    {
        InitializeComponent();
        adjust = new ClassAdjustmentParameters();
        //スライダ設定
        sliderColorMode.LongHighlightMethod = true;
        sliderColorMode.BackgroundScaleVisible = true;
        if (DesignMode.IsDesignModeEnabled)
        {
            this.Scale = (float)(UiAppConst.getDefaultfontScale());
        }
        else
        {
            this.Scale = (float)(UiAppConst.getDefitaltFontScale());
        }

    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize()
    {
        //インスタンス　絞り込み
        adjust = new ClassAdjustmentParameters();

        //濃度範囲
        sliderColorMode.MinimumValue = adjust.getLowValue();
        sliderColorMode.MaximumValue = adjust.getHighValue();

        //ドロップダウンの設定
        this.ctmInputField.AfterInitializeComponent();


    }


    /// <summary>
    /// 選択変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleSelectionChanged(object sender, EventArgs e)
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorModeCtrl.HandleSelectionChanged sender:" + ((CtmHorizon3RadioButton)sender).Name);
#endif
        if ((CtmHorizon3RadioButton)sender == ctmHorizon3RadioButtonColorMode)
        {

            switch (ctmHorizon3RadioButtonColorMode.SelectedColumn) // Index
            {
                default:
                case 0:
                    _ColorMode = EColorMode.GrayScale;
                    break;
                case 1:
                    _ColorMode = EColorMode.Duotone;
                    break;
            }
        }
        else if ((CtmHorizon3RadioButton)sender == ctmHorizon3RadioButtonDuoTone)
        {

            switch (ctmHorizon3RadioButtonDuoTone.SelectedColumn) // Index
            {
                default:
                case 0:
                    // EDuoToneMode.Shadow,None
                    _ColorMode = EColorMode.Duotone;
                    ctmInputField.Text = DuotonePreset2.ShadowType1.title(); // PAPER INK
                    break;
                case 1:
                    // EDuoToneMode.Shadow,Custom
                    _ColorMode = EColorMode.Duotone_custom;
                    break;
                case 2:
                    // EDuoToneMode.Highlight,None
                    _ColorMode = EColorMode.Duotone;
                    ctmInputField.Text = DuotonePreset2.HighlightType1.title(); // PAPER INK
                    break;
                case 3: // Custom
                    // EDuoToneMode.Highlight,Custom
                    _ColorMode = EColorMode.Duotone_custom;
                    break;
            }
        }
    }

    private void timerDelayDisplayChange_Tick(object sender)
    {
    }

    /// <summary>
    /// スライダ値の変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleSliderValueChanged(object sender, EventArgs e)
    {
        //制御
        if (_eFilterMode == EmFilterMode.eBlack)
        {
            adjust.setCurrentValue((uint)sliderColorMode.Value);

            var iValue = adjust.getCurrentValue();
            // 変更パラメータをメインへ通知
            AdjustParamChanged(this,
                EAdjustmentParameters.EPARAM_1000COLOR4,
                new AdjustChangeParam(
                    (short)iValue, // iNumérateur,
                    adjust.getDenominator()) //iDénominateur
                    );
        }
    }

    /// <summary>
    /// PresetMenu作成
    /// </summary>
    /// <param name="usDuoTonePreset"></param>
    private void CreatePresetMenu(ushort usDuoTonePreset)
    {
#if DEBUG_PUT_CONSOLE
		System.Diagnostics.Debug.WriteLine("ColorModeCtrl.CreatePresetMenu");
#endif
    }
}
