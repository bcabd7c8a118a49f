#define	DEBUG_PUT_CONSOLE
using LanveNor.Ui.AdustPalette;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using Microsoft.Maui.Handlers;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control;

public partial class ColorShadingCtrl : ContentView
{
    internal event AdjustParamChangedEventHandler AdjustParamChanged;

    internal event AdjustParamChangedEventHandler adjustParamChanged;

    private EAdjustmentParameters idRed;
    private EAdjustmentParameters idBlue;
    //---------------------------------------------------------------------------------
    public ColorShadingCtrl()
    {

        InitializeComponent();

        if (DesignMode.IsDesignModeEnabled)
        {
            this.Scale = (float)(UiAppConst.getDefaultfontScale());
        }
        else
        {
            this.Scale = (float)(UiAppConst.getDefitaltFontScale());
        }
    }

    public void OnHandlerChanged(object sender, EventArgs evt)
    {

    }
    public EPaletteProcessMode eProcessMode { set { setEnableColorShadingCheckBox(false); ; } }

    //--------------------------------------------------------------------------------------
    public void AwakeFromNib()
    {
        setCheckColorShadingCheckBox(false);                                       // スイッチを「オフ」	
        setEnableColorShadingCheckBox(false);

        sliderRed.MinimumValue = -999;
        sliderRed.MaximumValue = 0;
        sliderBlue.MinimumValue = -500;
        sliderBlue.MaximumValue = 499;
    }

    protected void Dispose(bool disposing)
    {
    }
    //--------------------------------------------------------------------------------------

    public void CapabilityData(ClassDllCapabilityData value)
    {
    }

    //--------------------------------------------------------------------------------------

    /// <summary>
    /// Slider(赤)を有効にする
    /// </summary>
    /// <param name="enable"></param>
    private void setEnableRedSlider(bool enable)
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.setEnableRedSlider:" + enable);
#endif
        if (enable)
        {
            sliderRed.ColorB = PaletteConstant.SLIDER_COLOR;    // 色をつける
            sliderRed.ThumbColor = PaletteConstant.SLIDER_COLOR_THUMB;  // 色をつける
            sliderRed.Enabled = enable;									        // スライダの制御を可能にする
        }
        else
        {
            sliderRed.ColorB = UiColor.pDisableSliderColor;	    	// スライダの色を薄くする
            sliderRed.ThumbColor = UiColor.pDisableSliderColor;  						// 斜線を描く
            sliderRed.Enabled = enable;										    // スライダの制御を不可にする
        }
    }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// 赤スライダ値をセット
    /// </summary>
    /// <param name="adjust"></param>
    private void setAdjustparamRedSlider(ClassAdjustmentParameters.SRATIONAL adjust)
    {
        sliderRed.Value = adjust.getCurrentValue();
    }
    //--------------------------------------------------------------------------------------

    /// <summary>
    /// 赤スライダーIDをセット
    /// </summary>
    /// <param name="id"></param>
    private void setAdjustparamIdRedSlider(EAdjustmentParameters id)
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.setAdjustparamIdRedSlider:" + id);
#endif
        idRed = id;
    }

    //--------------------------------------------------------------------------------------
    /// <summary>
    /// Slider(青)を有効にする
    /// </summary>
    /// <param name="enable"></param>
    private void setEnableBlueSlider(bool enable)
    {
        if (enable)
        {
            sliderBlue.ColorB = PaletteConstant.SLIDER_COLOR;    // 色をつける
            sliderBlue.ThumbColor = PaletteConstant.SLIDER_COLOR_THUMB;  // 色をつける
            sliderBlue.Enabled = enable;     									// スライダの制御を可能にする
        }
        else
        {
            sliderBlue.ColorB = UiColor.pDisableSliderColor;	// スライダの色を薄くする
            sliderBlue.ThumbColor = UiColor.pDisableSliderColor;						// 斜線を描く
            sliderBlue.Enabled = enable;										// スライダの制御を不可にする
        }
    }

    //--------------------------------------------------------------------------------------
    /// <summary>
    /// 青スライダ値をセット
    /// </summary>
    /// <param name="adjust"></param>
    private void setAdjustparamBlueSlider(ClassAdjustmentParameters.SRATIONAL adjust)
    {
        sliderBlue.Value = adjust.getCurrentValue();
    }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// 青スライダーIDをセットする
    /// </summary>
    /// <param name="id"></param>
    private void setAdjustparamIdBlueSlider(EAdjustmentParameters id)
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.setAdjustparamIdBlueSlider" + id);
#endif
        idBlue = id;
    }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// チェックボタン
    /// </summary>
    /// <param name="value"></param>
    private void setCheckColorShadingCheckBox(bool value)
    {
        chkOn.Checked = value;
    }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// 有効
    /// </summary>
    /// <param name="enable"></param>
    private void setEnableColorShadingCheckBox(bool enable)
    {
        chkOn.Enabled = enable;
    }

    //--------------------------------------------------------------------------------------
    private void setEnablePanel(bool enable)
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.setEnablePanel:" + enable);
#endif
        setEnableRedSlider(enable);
        setEnableBlueSlider(enable);
    }

    private void PaletteViewChange()
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.PaletteViewChange");
#endif
    }

    /// <summary>
    /// 再描画
    /// </summary>
    private void invalidate()
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.invalidate");
#endif
    }

    private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.sendAdjustParamChangeMessage" + id);
#endif
        AdjustParamChanged(this, id, param);
    }
    //*****************************************************************************
    /// <summary>
    /// スライダ値の変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleSliderValueChanged(object sender, EventArgs e)
    {
#if DEBUG_PUT_CONSOLE
        System.Diagnostics.Debug.WriteLine("ColorShadingCtrl.HandleSliderValueChanged");
#endif
    }
}
