/*
 * Edits the film grain settings held in AdjustParamsMA through an on/off check and two sliders,
 * one for size and one for roughness. CapabilityData loads the current values into the controls
 * and takes slider ranges and end labels from the capability data. The handlers then write user
 * changes back to AdjustParamsMA and raise AdjustParamChanged. Subscriptions are added when a
 * platform handler is attached and removed when it is detached.
 */
namespace LanveNor.Ui.Control;

using Common;
using Manager.ImageProcessingManager;
using LanveNor.Common;

using System;
using System.Diagnostics;
using Microsoft.Maui.Controls;
using System.ComponentModel.Design;

#region サポートクラス
#endregion


/// <summary>
/// FilmGrain操作用ユーザコントロールです.
/// </summary>
public partial class MonoFilmGrainCtrl : ContentView
{

    #region プロパティ

    /// <summary>
    /// 調整値の変更で発生するイベントです.
    /// </summary>
    internal event AdjustParamChangedEventHandler? AdjustParamChanged;

    #endregion プロパティ

    #region メソッド

    #region MonoFilmGrainCtrl

	/// <summary>
	/// インスタンス・コンストラクターです.
	/// </summary>
	public MonoFilmGrainCtrl()
	{
		InitializeComponent();
    }

    #endregion MonoFilmGrainCtrl

    #region OnHandlerChanged

	/// <summary>
	/// HandlerChangedイベントハンドラです.
	/// </summary>
	/// <param name="evt">イベントオブジェクトです.</param>
	public void OnHandlerChanged(object? sender, EventArgs evt)
	{
		if (this.Handler != null)
		{
			AwakeFromNib();
		}
		else
		{
			Dispose(false);
		}
	}

    #endregion OnHandlerChanged

    #region ChkId

    /// <summary>
    /// 調整項目設定です.
    /// </summary>
    public EAdjustmentParameters ChkId
    {
        set
        {
            // The same id is later passed as the argument of AdjustParamChanged when the check
            // changes.
            this.chkOnOff.chkId = value;
        }
    }

    #endregion ChkId

    #region AwakeFromNib

    /// <summary>
    /// AwakeFromNibイベントハンドラです.
    /// </summary>
    public void AwakeFromNib()
    {
        // Removing each handler before adding it keeps exactly one subscription, even if a handler
        // is attached more than once.
        this.sliderSize.ValueChanged -= HandleSliderValueChanged;
        this.sliderSize.ValueChanged += HandleSliderValueChanged;
        this.sliderRoughness.ValueChanged -= HandleSliderValueChanged;
        this.sliderRoughness.ValueChanged += HandleSliderValueChanged;
        this.chkOnOff.StateChanged -= HandleStateChanged;
        this.chkOnOff.StateChanged += HandleStateChanged;
    }
    #endregion AwakeFromNib

	#region Dispose

	/// <summary>
	/// これ以上使われないマネージリソースを解放します.
	/// </summary>
	/// <param name="disposing">マネージリソースを解放するかどうか</param>
    protected void Dispose(bool disposing)
    {
        // This removes the three subscriptions that AwakeFromNib adds.
        chkOnOff.StateChanged -= HandleStateChanged;
        sliderSize.ValueChanged -= HandleSliderValueChanged;
        sliderRoughness.ValueChanged -= HandleSliderValueChanged;
	}

	#endregion Dispose

	#region CapabilityData

	/// <summary>
	/// カメラの画像処理能力の更新を行います.
	/// </summary>
	/// <param name="value">処理能力。</param>
    public void CapabilityData(ClassDllCapabilityData value)
    {
		bool bActive;

        chkOnOff.Value = AdjustParamsMA.FilmGrainIsActive();
        // The sliders and labels are enabled only when film grain is active and the control is not
        // Hidden.
        bActive = chkOnOff.Value && !Hidden;
        LabelStrc1.Enabled = bActive;
        LabelStrc2.Enabled = bActive;
        sliderSize.Enabled = bActive;
        sliderSize.Value = AdjustParamsMA.FilmGrainSize;
        // Indexes 0, 1 and 2 of the translated capability strings must exist; they supply the
        // left, upper and right labels.
        sliderSize.LabelStrL = Lang.Strc(value.enableFilmGrainSize)[0];
        sliderSize.LabelStrU = Lang.Strc(value.enableFilmGrainSize)[1];
        sliderSize.LabelStrR = Lang.Strc(value.enableFilmGrainSize)[2];
        // The range has one step per capability entry, so 5 entries give a range of 0 to 4.
        sliderSize.SetSliderRange(0, value.enableFilmGrainSize.Length - 1);
        LabelStrcSize.Enabled = bActive;
        // The label is the translated prefix followed by the slider's own value string; the
        // handler rebuilds it the same way.
        LabelStrcSize.Text = Lang.Strc(CP.SelectParameter.CtrlStrc.value_n) + sliderSize.ValueStringOp();
        sliderRoughness.Enabled = bActive;
        sliderRoughness.Value = AdjustParamsMA.FilmGrainRoughness;
        sliderRoughness.LabelStrL = Lang.Strc(value.enableFilmGrainRoughness)[0];
        sliderRoughness.LabelStrU = Lang.Strc(value.enableFilmGrainRoughness)[1];
        sliderRoughness.LabelStrR = Lang.Strc(value.enableFilmGrainRoughness)[2];
        sliderRoughness.SetSliderRange(0, value.enableFilmGrainRoughness.Length - 1);
        LabelStrcRoughness.Enabled = bActive;
        LabelStrcRoughness.Text = Lang.Strc(CP.SelectParameter.CtrlStrc.value_n) + sliderRoughness.ValueStringOp();
    }

    #endregion CapabilityData

    #region HandleStateChanged

    /// <summary>
    /// CtmChkOnOffのStateChangedイベントハンドラです.
    /// </summary>
    /// <param name="sender">イベントの発信元コントロールです.</param>
    /// <param name="e">イベントオブジェクトです.</param>
    private void HandleStateChanged(object? sender, EventArgs e)
    {
        Debug.WriteLine("HandleStateChanged: " + chkOnOff.Value);

		// The check value is cast to bool here, while CapabilityData uses it as a bool directly.
		bool isOn = (bool)chkOnOff.Value;
        // Unlike CapabilityData, this ignores Hidden and follows the check state alone.
        LabelStrc1.Enabled = isOn;
        LabelStrc2.Enabled = isOn;
        sliderSize.Enabled = isOn;
        LabelStrcSize.Enabled = isOn;
        sliderRoughness.Enabled = isOn;
        LabelStrcRoughness.Enabled = isOn;
        // The new state is stored before the event fires, so listeners read the updated value.
        AdjustParamsMA.SetFilmGrainIsActive(isOn);

        AdjustParamChanged?.Invoke(chkOnOff.chkId);
	}

	#endregion HandleStateChanged

	#region HandleSliderValueChanged

	/// <summary>
	/// CtmSliderのValueChangedイベントハンドラです.
	/// </summary>
	/// <param name="sender">イベントの発信元コントロールです.</param>
	/// <param name="e">イベントデータです.</param>
    private void HandleSliderValueChanged(object? sender, EventArgs e)
    {
        // A sender that is not a CtmSlider throws at the cast; a null sender throws when Value is
        // read.
        CtmSlider slider = (CtmSlider)sender!;
        Debug.WriteLine("HandleSliderValueChanged: " + slider.Value);

      	if (sender == sliderSize)
        {
            LabelStrcSize.Text = Lang.Strc(CP.SelectParameter.CtrlStrc.value_n) + sliderSize.ValueStringOp();
            // The slider value is truncated to an int before it is stored.
            AdjustParamsMA.FilmGrainSize = (int)slider.Value;
      	}
      	else if (sender == sliderRoughness)
      	{
            LabelStrcRoughness.Text = Lang.Strc(CP.SelectParameter.CtrlStrc.value_n) + sliderRoughness.ValueStringOp();
            AdjustParamsMA.FilmGrainRoughness = (int)slider.Value;
      	}

      	// The event fires with FilmGrain for any sender, including one that matches neither
      	// slider.
      	AdjustParamChanged?.Invoke(EAdjustmentParameters.FilmGrain);
    }

	#endregion HandleSliderValueChanged

    #endregion メソッド
}
