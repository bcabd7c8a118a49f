/*
 * Drives the vignetting correction panel, with an amount slider, a radius slider and a lens
 * profile check box. CapabilityData sets both sliders' ranges and steps from the capability table.
 * AwakeFromNib starts the panel hidden, with the amount slider showing the default from a freshly
 * built parameter set. paletteUpdate later refreshes it from the image currently being edited, and
 * sendAdjustParamChangeMessage raises adjustParamChanged with the changed parameter's ID.
 */
using Common_MAUI;
using Common_MAUI.UtilMauiIOS;
using LanveNor.Common;
using LanveNor.Common.Const;
using LanveNor.Function;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using System;
namespace LanveNor.Ui.Control;

public partial class VignettingCorrectionCtrl : ContentView
{
    /// <summary>
    /// ビネットパネルが調整パラメータを更新するとき発行される。
    /// </summary>
    internal event AdjustParamChangedEventHandler adjustParamChanged;
    public VignettingCorrectionCtrl()
    {
        InitializeComponent();
    }

    public void OnHandlerChanged(object sender, EventArgs evt)
    {
       
            // Unlike the other panels, this calls AwakeFromNib at once, with no delay, no dispatch
            // and no handler check.
            this.AwakeFromNib();
        
    }

    public EPaletteProcessMode eProcessMode { set; private get; }
    public void AwakeFromNib()
    {
        // A new ClassAdjustmentParameters supplies the initial amount, so the slider starts from
        // that object's VignetAmount and not from any image's setting.
        setAmountSliderAdjustparam(new ClassAdjustmentParameters().VignetAmount);

        // The panel starts hidden until paletteUpdate decides its visibility.
        setEnablePanel(false);
    }

    /// <summary>
    /// Vignettingパネル上の状態表示関連を設定する。
    /// </summary>
    /// <param name="enable"></param>
    private void setEnablePanel(bool enable)
    {
        // Hiding AbsLayout hides the sliders and check box it contains all together.
        AbsLayout.IsVisible = enable;
    }

    /// <summary>
    /// amountSliderの有効化/無効化を行う。
    /// </summary>
    /// <param name="enable"></param>
    private void setEnableAmountSlider(bool enable)
    {
        sliderAmount.IsEnabled = enable;
    }

    /// <summary>
    /// RadiusSliderの有効化/無効化を行う。
    /// </summary>
    /// <param name="enable"></param>
    private void setEnableRadiusSlider(bool enable)
    {
        sliderRadius.IsEnabled = enable;
    }

    /// <summary>
    /// LensProfileCheckの有効化/無効化を行う。
    /// </summary>
    /// <param name="enable"></param>
    private void setEnableLensProfileCheck(bool enable)
    {
        ckbLensProfile.IsEnabled = enable;
    }

    /// <summary>
    /// LensProfileCheckのチェック操作を行う。
    /// </summary>
    /// <param name="value"></param>
    private void setCheckLensProfileCheck(bool value)
    {
        ckbLensProfile.Checked = value;
    }

    /// <summary>
    /// 調整パラメータの値をslider表示に反映する。
    /// </summary>
    /// <param name="value"></param>
    private void setAmountSliderAdjustparam(ClassAdjustmentParameters.SRATIONAL value)
    {
        sliderAmount.AdjustValue = value;
    }

    /// <summary>
    /// 調整パラメータの値をslider表示に反映する。
    /// </summary>
    /// <param name="value"></param>
    private void setRadiusSliderAdjustparam(ClassAdjustmentParameters.SRATIONAL value)
    {
        sliderRadius.AdjustValue = value;
    }

    /// <summary>
    /// 調整パラメータの値をslider表示に反映する。
    /// </summary>
    /// <param name="value"></param>
    private void setRadiusSliderId(EAdjustmentParameters value)
    {
    }

    /// <summary>
    /// 調整パラメータの値をslider表示に反映する。
    /// </summary>
    /// <param name="value"></param>
    private void setAmountSliderId(EAdjustmentParameters value)
    {
    }

    /// <summary>
    /// ビネットスライダーlabelを再描画する。
    /// </summary>
    private void invalidate()
    {
        // Redraws both slider labels after their values change; paletteUpdate calls this last,
        // after setting the new values.
        sliderAmount.ApplyModifiedLabelData();
        sliderRadius.ApplyModifiedLabelData();
    }

    /// <summary>
    /// ビネットパネルを更新する。
    /// </summary>
    private void paletteUpdate()
    {
        // All values come from the shared ImgProcDataManager instance's current edit image.
        var manager = ImgProcDataManager.Instance;

        setAmountSliderAdjustparam(manager.CurrentEditImageAttribute.AryAdjustmentParameters.VignetAmount);
        // The panel is hidden when LensProfile is 1 and shown for any other value, e.g. 0 shows
        // it.
        setEnablePanel((manager.CurrentEditImageAttribute.LensProfile == 1) ? false : true);
        invalidate();
    }

    /// <summary>
    /// 調整パラメータ変更通知を発行する。
    /// </summary>
    /// <param name="id"></param>
    /// <param name="param"></param>
    private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
    {
        // The null check raises the event only when something is subscribed.
        this.adjustParamChanged?.Invoke(this, new AdjustParamChangedEventArgs(id, param));
    }

    /// <summary>
    /// 資源の破棄
    /// </summary>
    /// <param name="disposing"></param>
    protected void Dispose(bool disposing)
    {
    }

	/// <summary>
	/// Each block reads one parameter's iMin, iMax, iDefault and iStep, cast to int; e.g. an iMin
	/// of -100 and iMax of 100 gives a slider range of -100 to 100.
	/// </summary>
	public void CapabilityData(ClassDllCapabilityData value)
    {
        {
            //AmountSliderのCapabilityData設定
            ValueRange2 sliderRange = new ValueRange2((int)value[(int)EAdjustmentParameters.VIGNETTING_AMOUNT].iMin, (int)value[(int)EAdjustmentParameters.VIGNETTING_AMOUNT].iMax);
            sliderAmount.Range = sliderRange;

            int iDefault = (int)value[(int)EAdjustmentParameters.VIGNETTING_AMOUNT].iDefault;
            sliderAmount.DefaultDisplay = iDefault;

            int iStep = (int)value[(int)EAdjustmentParameters.VIGNETTING_AMOUNT].iStep;
            sliderAmount.Step = iStep;
        }

        {
            //RedsiusSliderのCapabilityData設定
            ValueRange2 sliderRange = new ValueRange2((int)value[(int)EAdjustmentParameters.VIGNETTING_RADIUS].iMin, (int)value[(int)EAdjustmentParameters.VIGNETTING_RADIUS].iMax);
            sliderRadius.Range = sliderRange;

            int iDefault = (int)value[(int)EAdjustmentParameters.VIGNETTING_RADIUS].iDefault;
            // For radius the default is written to DefaultValue, whereas the amount slider above
            // sets DefaultDisplay.
            sliderRadius.DefaultValue = iDefault;

            int iStep = (int)value[(int)EAdjustmentParameters.VIGNETTING_RADIUS].iStep;
            sliderRadius.Step = iStep;
        }
    }

    private void HandleSliderValueChanged(object sender, EventArgs e)
    {

    }
}
