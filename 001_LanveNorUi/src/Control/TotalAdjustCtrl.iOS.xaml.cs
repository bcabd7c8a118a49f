/*
 * Hosts the overall adjustment panel: seven value sliders (exposure, contrast, shadow, highlight,
 * intensity, sharpness, X3F), an LAE toggle button, a reset button and an HCP check box. The owner
 * calls CapabilityData to set each slider's range, default and step, and hooks OnHandlerChanged so
 * that AwakeFromNib later runs on the UI thread and attaches the control events. Dispose detaches
 * the same set of handlers that AwakeFromNib attaches, so the two lists must be kept in step. The
 * LAE button's enabled and selected states are driven by BatchDisplay, updatePickerBtn and
 * UpdateLAESatte.
 */
using LanveNor.Common;
using LanveNor.Common.Const;
using LanveNor.Function;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Control;

public partial class TotalAdjustCtrl : ContentView
{
    /// <summary>
    /// 調整値をかえた緊急メッセージを通知する
    /// </summary>
    internal event AdjustParamChangedEventHandler AdjustParamChanged;

    /// <summary>
    /// 画面切り替え状態
    /// </summary>
    private EmFilterMode _eLastFilterMode;

    /// <summary>
    /// LAEの状態
    /// </summary>
    private int iLAE;

    /// <summary>
    /// Subject用のWindowIDセットプロパティ
    /// </summary>
    public int usWindowID { set; private get; }

    /// <summary>
    /// プレビュー時の調整値変更前の値を初期化する
    /// </summary>
    public void clearPrevValue()
    {  }

    /// <summary>
    /// レーティング画面/編集画面の設定
    /// </summary>
    public EmFilterMode eFilterMode { private get; set; }

    /// <summary>
    /// 画面切り替え状態の設定
    /// </summary>
    public EmFilterMode eLastFilterMode
    {
        // Only stored in the private field; nothing else in this class reads it.
        set
        {
            _eLastFilterMode = value;
        }
    }

    public TotalAdjustCtrl()
	{
		InitializeComponent();
    }

    /// <summary>
    /// The one millisecond delay runs AwakeFromNib after the handler change completes, and Dispatch
    /// brings it back onto the UI thread, since it touches controls and subscribes to their events.
    /// </summary>
    public void OnHandlerChanged(object sender, EventArgs evt)
    {
        // The delayed continuation hands AwakeFromNib, which touches controls and subscribes
        // events, to the UI thread.
        Task.Delay(1).ContinueWith((task) =>
        {
            this.Dispatcher.Dispatch(() => this.AwakeFromNib());
        });
    }

    /// <summary>
    /// Does nothing until a platform handler exists; once it does, it sets the minimum height and
    /// attaches every control handler.
    /// </summary>
    public void AwakeFromNib() { 
        if (Handler == null)
            return;

        this.MinimumHeightRequest = 200;

        // All seven sliders share one ValueChanged handler, so that handler can only tell them
        // apart by the sender.
        this.sliderExposure.ValueChanged += this.HandleSliderValueChanged;
        this.sliderContrast.ValueChanged += this.HandleSliderValueChanged;
        this.sliderShadow.ValueChanged += this.HandleSliderValueChanged;
        this.sliderHighlight.ValueChanged += this.HandleSliderValueChanged;
        this.sliderIntensity.ValueChanged += this.HandleSliderValueChanged;
        this.sliderSharpness.ValueChanged += this.HandleSliderValueChanged;
        this.sliderX3F.ValueChanged += this.HandleSliderValueChanged;
        this.btnLAE.Activated += this.HandlePickerActivated;
        this.btnReset.Activated += this.HandleResetActivated;
        this.chkHCP.StateChanged += this.HandleStateChanged;
    }


    /// <summary>
    /// 選択 
    /// </summary>
    public bool BatchDisplay
    {
        set
        {
            // During batch processing the LAE button is disabled; otherwise it is re-enabled,
            // whatever its selected state.
            if (value)
            {
                btnLAE.IsEnabled = false;
            }
            else
            {
                btnLAE.IsEnabled = true;
            }
        }
    }

    public bool LoupeLockActive { set; private get; }

    protected void updatePickerBtn()
    {
        // An LAE state of 4 clears any selection and disables the button, so it cannot be toggled
        // in that state.
        if (iLAE == 4)
        {
            if (btnLAE.SelectedState)
            {
                btnLAE.SelectedState = false;
            }
            btnLAE.IsEnabled = false;
        }
        else
        {
            // In every other state the button is enabled, and both branches below leave
            // SelectedState at the value it already has.
            btnLAE.IsEnabled = true;
            if (btnLAE.SelectedState)
            {
                btnLAE.SelectedState = true;
            }
            else
            {
                btnLAE.SelectedState = false;
            }
        }
    }

    /// <summary>
    /// HCPボタンの有効値/無効値
    /// </summary>
    public bool HCPEnabled
    {
        set
        {
            chkHCP.IsVisible = value;
        }
    }

    /// <summary>
    /// HCPチェックボタンの状態更新
    /// </summary>
    public bool HCPState
    {
        set
        {
            chkHCP.CheckState = value.ToCheckState();
        }
    }

    /// <summary>
    /// Copies each parameter's default from the capability table, indexed by the
    /// EAdjustmentParameters value; the range and step come from its distance, except for exposure
    /// and X3F.
    /// </summary>
    public virtual void CapabilityData(ClassDllCapabilityData value)
    {
        // 露出値の設定
        sliderExposure.Range = new ValueRange2(-3, 2);
        // Exposure has a fixed range of -3 to 2 with a step of 1, whatever the capability data
        // says; only the default comes from the table.
        sliderExposure.DefaultDisplay = value[(int)EAdjustmentParameters.EXPOSURE_COMPENSATION].iDefault;
        sliderExposure.Step = 1;


        // コントラストの設定
        sliderContrast.Range = value[(int)EAdjustmentParameters.CONTRAST].distance;
        sliderContrast.DefaultDisplay = value[(int)EAdjustmentParameters.CONTRAST].iDefault;
        // The step is the Jump of the same distance range, so the range and the increment stay
        // consistent.
        sliderContrast.Step = value[(int)EAdjustmentParameters.CONTRAST].distance.Jump;

        // シャドーの設定
        sliderShadow.Range = value[(int)EAdjustmentParameters.SHADOW].distance;
        sliderShadow.DefaultDisplay = value[(int)EAdjustmentParameters.SHADOW].iDefault;
        sliderShadow.Step = value[(int)EAdjustmentParameters.SHADOW].distance.Jump;

        // ハイライトの設定
        sliderHighlight.Range = value[(int)EAdjustmentParameters.HIGHLIGHT].distance;
        sliderHighlight.DefaultDisplay = value[(int)EAdjustmentParameters.HIGHLIGHT].iDefault;
        sliderHighlight.Step = value[(int)EAdjustmentParameters.HIGHLIGHT].distance.Jump;

        // intensity濃度の設定
        sliderIntensity.Range = value[(int)EAdjustmentParameters.INTENSITY].distance;
        sliderIntensity.DefaultDisplay = value[(int)EAdjustmentParameters.INTENSITY].iDefault;
        sliderIntensity.Step = value[(int)EAdjustmentParameters.INTENSITY].distance.Jump;

        // シャープネスの設定
        sliderSharpness.Range = value[(int)EAdjustmentParameters.SHARPNESS].distance;
        sliderSharpness.DefaultDisplay = value[(int)EAdjustmentParameters.SHARPNESS].iDefault;
        sliderSharpness.Step = value[(int)EAdjustmentParameters.SHARPNESS].distance.Jump;

        // X3Fの設定
        sliderX3F.Range = new ValueRange2(-9, 9);
        // X3F likewise has a fixed range of -9 to 9 with a step of 1, and only its default is read
        // from the table.
        sliderX3F.DefaultDisplay = value[(int)EAdjustmentParameters.X3F_LEVEL].iDefault;
        sliderX3F.Step = 1;
    }

    /// <summary>
    /// スライダーの値変更
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void HandleSliderValueChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// LAEボタンを押したら呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void HandlePickerActivated(object sender, EventArgs e)
    {
        
    }

    /// <summary>
    /// リセットボタンを押したら呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected virtual void HandleResetActivated(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// HCPチェックボタンが押されたら呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleStateChanged(object sender, EventArgs e)
    {

    }

    public void setHCPEnabled(bool enable)
    {

    }

    /// <summary>
    /// 資源の破棄
    /// </summary>
    /// <param name="disposing"></param>
    protected void Dispose(bool disposing)
    {
        // Mirrors the subscriptions made in AwakeFromNib, one for one.
        this.sliderExposure.ValueChanged -= this.HandleSliderValueChanged;
        this.sliderContrast.ValueChanged -= this.HandleSliderValueChanged;
        this.sliderShadow.ValueChanged -= this.HandleSliderValueChanged;
        this.sliderHighlight.ValueChanged -= this.HandleSliderValueChanged;
        this.sliderIntensity.ValueChanged -= this.HandleSliderValueChanged;
        this.sliderSharpness.ValueChanged -= this.HandleSliderValueChanged;
        this.sliderX3F.ValueChanged -= this.HandleSliderValueChanged;
        this.btnLAE.Activated -= this.HandlePickerActivated;
        this.btnReset.Activated -= this.HandleResetActivated;
        this.chkHCP.StateChanged -= this.HandleStateChanged;
    }

    /// <summary>
    /// LAEの状態を更新する
    /// </summary>
    protected void UpdateLAESatte(bool state)
    {
        // Records the lock state, then maps true to the FULL picker mode and false to NON.
        LoupeLockActive = state;
        if (state)
        {
            UpdatedPickerMode(E_SELF_ADJ.E_SELF_ADJ_FULL);
        }
        else
        {
            UpdatedPickerMode(E_SELF_ADJ.E_SELF_ADJ_NON);
        }
    }

    /// <summary>
    /// Only FULL and NON change the button; any other mode leaves its selected state as it was.
    /// </summary>
    public virtual void UpdatedPickerMode(E_SELF_ADJ newMode)
    {
        // エリア表示をON/OFFする
        if (newMode == E_SELF_ADJ.E_SELF_ADJ_FULL)
        {
            // ON
            btnLAE.SelectedState = true;
        }
        else if (newMode == E_SELF_ADJ.E_SELF_ADJ_NON)
        {
            // OFF
            btnLAE.SelectedState = false;
        }
    }
}
