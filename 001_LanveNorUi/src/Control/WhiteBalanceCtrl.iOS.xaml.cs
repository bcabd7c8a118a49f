using GameController;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control.Util;
using LanveNor.Util;
using System;
using CommonKeyEventArgs = LanveNor.Ui.Control.KeyEventArgs;
#if MACCATALYST
using Foundation;
using UIKit;
#endif

namespace LanveNor.Ui.Control;

public partial class WhiteBalanceCtrl : ContentView
{
    #region Property

    internal event AdjustParamChangedEventHandler? AdjustParamChanged;

    private EmFilterMode _eFilterMode;
    private EmFilterMode _eLastFilterMode;
    private int _usWindowID = (int)DefaultValue.usWindowID;
    public int usWindowID
    {
        set
        {
            _usWindowID = value;
        }
    }
    public EmFilterMode eFilterMode
    {
        set
        {
            _eFilterMode = value;
        }
    }

    public EmFilterMode eLastFilterMode
    {
        set
        {
            _eLastFilterMode = value;
        }
    }



    private int _tagPrevValue = 50;




    public void clearPrevValue()
    {
        _tagPrevValue = DefaultValue.DEFAULT_INT;
    }

    #region nesting

    public EAdjustmentParameters Id { get; private set; }
    public EAdjustmentParameters IdTemprature { get; private set; }

    public EWhiteBalancePreset WhiteBalanceOriginalValue
    {
        set
        {
            DdlSelectedItem(value);
    }
    }
    #endregion


    #endregion


    #region slider
    public bool SliderEnabled
    {
        set
        {
            slider.IsEnabled = value;

            btnMinus.IsEnabled = value;
            btnPlus.IsEnabled = value;
        }
    }


    public string Title
    {
        set
        {
            lblSliderTitle.Text = value;
        }
    }


    public int DnListIndexValue
    {
        set
        {
            DdlKnobListViewCtrl.switchColumn(value);
        }
    }


    public int SliderIntValue
    {
        set
        {
            slider.Value = value;
        }
    }
    public int SliderMinValue
    {
        set
        {
            slider.Minimum = value;
        }
    }
    public int SliderMaxValue
    {
        set
        {
            slider.Maximum = value;
        }
    }

    public int SliderTickMarksCount
    {
        set
        {
        }
    }


    public bool bUseValueLabel
    {
        set
        {
            _bUseValueLabel = value;
        }
    }
    #endregion

    #region CapabilityData
    public void CapabilityData(ClassDllCapabilityData value)
    {
        _capabilityData = value;
    }
    #endregion


    public WhiteBalanceCtrl()
	{
        InitializeComponent();
    }

    // キー入力検知のコールバック
    public void KeyDown(object sender, CommonKeyEventArgs evt, ref bool ret)
    {
        switch(evt.KeyCode)
        {
            case (int)KeyConvert.aviKey.RIGHTARROW:     // +
                HandleButtonActivatedPlus(null, null);
                break;
            case (int)KeyConvert.aviKey.LEFTARROW:      // -
                HandleButtonActivatedMinus(null, null);
                break;
            case (int)KeyConvert.aviKey.LOA:            // ←リモコン左矢印で戻る機能を殺す
            case (int)KeyConvert.aviKey.ROA:            //               右矢印                  
            case (int)KeyConvert.aviKey.DOA:            //               下矢印
            case (int)KeyConvert.aviKey.UOA:            //               上矢印
            case (int)KeyConvert.aviKey.REMOTE_LEFT:    //               リ左
            case (int)KeyConvert.aviKey.REMOTE_RIGHT:   //           　　リ右
            case (int)KeyConvert.aviKey.REMOTE_UP:      //               リ上
            case (int)KeyConvert.aviKey.REMOTE_DOWN:    //               リ下
                break;
            default:
                evt.Handled = ret;
                break;
        }
    }


    // コントローラ(キー入力検知のコールバック)
    public void OnKeyChangedHandler(GCKeyboardInput keyboard, GCControllerButtonInput key, nint keyCode, bool pressed)
    {
        if (pressed)
        {
            switch ((int)keyCode)
            {
                case (int)KeyConvert.aviKey.RIGHTARROW:     // +
                    HandleButtonActivatedPlus(null, null);
                    break;
                case (int)KeyConvert.aviKey.LEFTARROW:      // -
                    HandleButtonActivatedMinus(null, null);
                    break;
            }
        }
    }

    public void OnHandlerChanged(object sender, EventArgs evt)
    {
#if MACCATALYST
        this.InputView = keypad.InputView as NSObject;
        this.KeyboardType = keypad.KeyboardType as UIKeyboardType?;

        DdlKnobListViewCtrl.OnHandlerChanged(sender, evt);
#endif

#if APPLICATION_PHOTOPRO_IPHONE
       this.KeyboardType = UIKeyboardType.PhonePad;
#endif
    }

    public void AwakeFromNib()
    {
        this.Handler = DdlKnobListViewCtrl;
        this.OnHandlerChanged(this, null);
        KeyChanged.Add(OnKeyChangedHandler);
        IsKeyGarb = true;

        (IntPtr delegateHandle, IntPtr target, part methodPtr) = DdlKnobListViewCtrl.GetCallback("SelectionChanged");
        if (methodPtr is null)
        {
            this.Add_callback(DdlKnobListViewCtrl, "SelectionChanged", "sender, e",
            (sender, e) =>
            {
                HandleSelectionChanged(sender, e);
            });
        }
        (delegateHandle, target, methodPtr) = DdlKnobListViewCtrl.GetCallback("Activated");
        if (methodPtr is null)
        {
            this.Add_callback(DdlKnobListViewCtrl, "Activated", "sender, e",
            (sender, e) =>
            {
                HandleButtonActivated(sender, e);
            });
        }
    }
    protected void Dispose(bool disposing)
    {
        // 検知停止
        KeyChanged.Remove(OnKeyChangedHandler);
    }

    private void SetupButtonImage()
    {
        btnMinus.ImageSource = new PreloadImageSource("aviFinder.bundle" + "/" + "dec.png");
        btnPlus.ImageSource = new PreloadImageSource("aviFinder.bundle" + "/" + "inc.png");
    }


    private void HandleSelectionChanged(object sender, EventArgs e)
    {
        // Trickeyな部分
        // .NetにはsetTimeoutがないため、生成したスレッドでシミュレートしてある
        bool bTemperature_List_Disp_Open_queue = false; // ONにするのを遅らせるフラグ
        if (DEE.EXPOINT_T_MANUAL_TEMP == _exPos)
        {
            if (getWhiteBalancePreset() > EWhiteBalancePreset.other &&
                getWhiteBalancePreset() < EWhiteBalancePreset.shade)
            {
                UpdateSlider(true);
            }
            else
            {
                ctrlSwitch(EWhiteBalancePreset.temperature, wbKind_up);
                bTemperature_List_Disp_Open_queue = true;
            }
        }
        else
        {
            UpdateSlider(true);
        }

        if (null != sender)
        {
#if MACCATALYST
            if (null != keypad)
            {
                keypad.UpdateButtomState();
            }
#endif
            dynamic senderList = sender;

            if ((!senderList.IsFromMouse) || (senderList.IsTrueSelected()))
            {
                if (true == bTemperature_List_Disp_Open_queue)
                {
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(30);
                        Dispatcher.Dispatch(() =>
                        {
                        if ((getWhiteBalancePreset() > EWhiteBalancePreset.other &&
                            getWhiteBalancePreset() <= EWhiteBalancePreset.bulb)
                            ||
                            (DEE.EXPOINT_T_MANUAL_TEMP == _exPos))
                        {
                            DdlKnobListViewCtrl.visibleTemperatureListSelectedItems(true);
                        }
                        });
                    });
                }
                if (DEE.EXPOINT_T_MANUAL_TEMP == _exPos)
                {
                    UpdateDown();
                }
            }
            else if (DEE.EXPOINT_T_MANUAL_TEMP != _exPos)
            {
                senderList.SelectedIndex = GetParameter(this._id);
            }
        }
    }
    private void timerDelayDisplayChange_Tick(object sender)
    {
        Task.Run(() =>
        {
            System.Threading.Thread.Sleep(30);
            if ((getWhiteBalancePreset() > EWhiteBalancePreset.other &&
                getWhiteBalancePreset() <= EWhiteBalancePreset.bulb)
                ||
                (DEE.EXPOINT_T_MANUAL_TEMP == _exPos))
            {
                DdlKnobListViewCtrl.visibleTemperatureListSelectedItems(true);
            }
        });
    }

    private bool _bUseValueLabel = true;
    private void UpdateValueLabel()
    {
        if (false == _bUseValueLabel)
        {
            return;
        }

        EmUiParamDt value_emUiParamDt;
        btnMinus.IsEnabled = false;
        btnPlus.IsEnabled = false;
        slider.IsEnabledTrackColor(false);

        if (getAdjustParameters(false))
        {
            if (ReflectionParam.GetInstance().GetWhiteBalanceCrop(this._id, out value_emUiParamDt))
            {

                btnPlus.Command = new Command(() => this.HandleButtonActivatedPlus(btnPlus, EventArgs.Empty));

                btnMinus.Command = new Command(() => this.HandleButtonActivatedMinus(btnMinus, EventArgs.Empty));


                switch (value_emUiParamDt.eUiParam)
                {
                    case EmUiParam.UiParamSet:

                        btnMinus.IsEnabled = true;
                        btnPlus.IsEnabled = true;
                        slider.IsEnabledTrackColor(true);
                        break;

                    case EmUiParam.UiParamChange:

                        btnMinus.IsEnabled = (0 > slider.Value) ? false : true;
                        btnPlus.IsEnabled = (slider.Value >= Int32.Parse(value_emUiParamDt.strUiParamMax)) ? false : true;
                        slider.IsEnabledTrackColor(true);

                        break;

                    case EmUiParam.Undefined:
                    default:
                        break;
                }
            }
        }

        {
            string wbpStr = GetWhiteBalancePresetString((int)getWhiteBalancePreset());
            if ((int)EAdjustmentParameters.eParam_WhiteBalance == GetMappingAdjustParameter((int)this.Id))
            {
                SetValueText(wbpStr);
            }
            else if ((int)EAdjustmentParameters.eParam_WhiteBalanceTemperature == GetMappingAdjustParameter((int)this.Id))
            {
                SetValueText(slider.Value + " K");
            }
        }
    }

    private void HandleButtonActivated(object sender, EventArgs e)
    {
        if (!updateParameters(_exPos, DdlKnobListViewCtrl.SelectedValueToInt))
        {
            "####### error Name=WhiteBalanceCtrl updateParameters() failed.".Log();
            return;
        }

        if (!updateP_ImageProcessDataComplete())
        {
            "####### error Name=WhiteBalanceCtrl updateP_ImageProcessDataComplete() failed.".Log();
            return;
        }

        _tagPrevValue = GetParameter(this.Id);
 
        if (true == _bUseValueLabel)
        {
            UpdateValueLabel();
        }
        UpdateP_ImageProcessData((int)eMsgID_Param.PARAM_WB);
    }

    public void ValueChanged(object sender, EventArgs evt)
    {  
        DdlKnobListViewCtrl.SelectedIndex = GetParameter(_id);

        NortifyAdjustSliderParam();
        UpdateP_ImageProcessData((int)eMsgID_Param.PARAM_WB);
    }

    private void NortifyAdjustSliderParam()
    {
        if (Id == EAdjustmentParameters.eParam_None)
        {
            return;
        }

        var args = new AdjustParamChangedEventArgs()
        {
            eType = EAdjustmentParameters.eParam_Temperature,
            usValue = slider.Value * 1024,
        };

        if (Id == EAdjustmentParameters.eParam_WhiteBalanceTemperature)
        {
            AdjustParamChanged?.Invoke(this, args);
        }
    }
    private void HandleButtonActivatedPlus(object sender, EventArgs e)
    {
        if (getWhiteBalancePreset() <= EWhiteBalancePreset.other)
        {
            return;
        }
        if (0 > slider.Value)
        {
            return;
        }

        UpdateParameters();
        UpdateCheck();

        slider.Value = slider.Value >= slider.Maximum ? slider.Maximum : slider.Value + 1;
        _tagPrevValue = GetParameter(_id);

        UpdateValueLabel();
        NortifyAdjustSliderParam();
        UpdateP_ImageProcessData((int)eMsgID_Param.PARAM_WB);
    }

    private void HandleButtonActivatedMinus(object sender, EventArgs e)
    {
        if (getWhiteBalancePreset() <= EWhiteBalancePreset.other)
        {
            return;
        }
        if (0 > slider.Value)
        {
            return;
        }

        UpdateParameters();
        UpdateCheck();

        slider.Value = 0 > slider.Value - 1 ? 0 : slider.Value - 1;
        _tagPrevValue = GetParameter(_id);

        UpdateValueLabel();
        NortifyAdjustSliderParam();
        UpdateP_ImageProcessData((int)eMsgID_Param.PARAM_WB);
    }
}
