using Common_MAUI;
using CommonSys;
using LanveNor.Common;
using LanveNor.Common.Const;
using LanveNor.Function;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control.SeqControl;
using LanveNor.PaletteDialog.Logic;
using System;
using System.ComponentModel.Design;
using System.Reflection.Metadata;
using ValueType = LanveNor.Common.ValueType;


namespace LanveNor.Ui.Control;

public partial class ToneCurveCtrl : ContentView
{
    /// <summary>
    /// 調整値をかえた緊急メッセージを通知する
    /// </summary>
    internal event AdjustParamChangedEventHandler AdjustParamChanged;

    /// <summary>
    /// Subject用のWindowIDセットプロパティ
    /// </summary>
    public int usWindowID { set; private get; }

    /// <summary>
    /// プレビュー時の調整値変更前の値を初期化する
    /// </summary>
    public void clearPrevStatus()
    {

    }

    /// <summary>
    /// レーティング画面/編集画面の設定
    /// </summary>
    public EmFilterMode eFilterMode { private get; set; }

    /// <summary>
    /// 画面切り替え状態の設定
    /// </summary>
    public EmFilterMode eLastFilterMode
    {
        set
        {
            // The setter only forwards the mode to the tone curve slider; this control keeps no
            // copy of it.
            sliderToneCurve.eLastFilterMode = value;
        }
    }
    public ToneCurveCtrl()
    {
        InitializeComponent();

        Initialize();
	}

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Initialize()
    {
        SetLabelSettings();
    }

    /// <summary>
    /// スライダ底部の数値リスト作成処理
    /// </summary>
    /// <param name="data"></param>
    private void addPresetList(ToneCurvePresetData data)
    {
    }

    /// <summary>
    /// 一括補正で使用するトーンカーブのプリセットリストをクリアする
    /// </summary>
    private void resetPresetList()
    {
    }

    /// <summary>
    /// トーンカーブプリセットコンボボックスのSelcedIndexを変更する
    /// </summary>
    /// <param name="value">Index値</param>
    private void setSelectIndexPreset(int value)
    {

    }

    /// <summary>
    /// トーンカーブプリセットコンボボックスの有効値/無効値を変更する
    /// </summary>
    /// <param name="value">true:有効値/false:無効値</param>
    private void setEnablePresetComboBox(bool value)
    {

    }

    /// <summary>
    /// トーンカーブプリセットコンボボックスの調整値IDを変更する
    /// </summary>
    /// <param name="value">調整値ID</param>
    private void setIdPresetComboBox(EAdjustmentParameters value)
    {

    }

    /// <summary>
    /// 調整値変更を通知する
    /// </summary>
    /// <param name="id">調整値ID</param>
    /// <param name="param">調整値パラメータ</param>
    private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
    {
        this.AdjustParamChanged?.Invoke(this, new AdjustParamChangedEventArgs(id, param));
    }
    public void OnHandlerChanged(object sender, EventArgs evt)
    {
        // The one millisecond delay pushes AwakeFromNib past the handler change, so the slider
        // width read below is laid out; the continuation hands AwakeFromNib back to the UI
        // thread.
        Task.Delay(1).ContinueWith((task) =>
        {
            this.Dispatcher.Dispatch(() => this.AwakeFromNib());
        });
    }

    public void AwakeFromNib()
    {
        // With no handler the native view is gone or not yet made, so nothing is wired; a later
        // handler change calls this again.
        if (Handler == null)
            return;


        if (!this.sliderToneCurve.ToneCurveView.IsEnabled)
            this.sliderToneCurve.ToneCurveView.IsEnabled = true;

        if (!this.sliderToneCurve.BackImageEnabled)
            this.sliderToneCurve.BackImageEnabled = true;

        if (!this.sliderToneCurve.EnableHistImage)
            this.sliderToneCurve.EnableHistImage = true;

        this.sliderToneCurve.ToglePoints = true;

        // The curve view is square and takes the slider width less six units, for example width
        // 206 gives a 200 by 200 view.
        this.sliderToneCurve.ToneCurveViewSize = new SizeF((float)this.sliderToneCurve.Width - 6, (float)this.sliderToneCurve.Width - 6);
        this.sliderToneCurve.ZoomSliderTransition = 0.6f;

        // Every handler change subscribes all handlers again, so a second call makes each event
        // fire its handler twice.
        this.sliderToneCurve.ValueChanged += HandleSelectionChanged;

        this.sliderShadow.ValueChanged += HandleSliderValueChanged;
        this.sliderDark.ValueChanged += HandleSliderValueChanged;
        this.sliderLight.ValueChanged += HandleSliderValueChanged;
        this.sliderHighlight.ValueChanged += HandleSliderValueChanged;

        this.sliderShadow.DraggingStartedEvent += HandleSliderDraggingShadow;
        this.sliderDark.DraggingStartedEvent += HandleSliderDraggingDark;
        this.sliderLight.DraggingStartedEvent += HandleSliderDraggingLight;
        this.sliderHighlight.DraggingStartedEvent += HandleSliderDraggingHighlight;

        // The same handler serves drag start and drag end, told apart by its bool argument.
        this.sliderShadow.DragCompletedEvent += HandleSliderDraggingShadow;
        this.sliderDark.DragCompletedEvent += HandleSliderDraggingDark;
        this.sliderLight.DragCompletedEvent += HandleSliderDraggingLight;
        this.sliderHighlight.DragCompletedEvent += HandleSliderDraggingHighlight;

        // Gaining focus is treated like a drag start and losing focus like a drag end, so keyboard
        // or focus edits follow the same start and end path as dragging.
        this.sliderShadow.FocusEvent += delegate
        {
            HandleSliderDraggingShadow(this, true);
        };
        this.sliderDark.FocusEvent += delegate
        {
            HandleSliderDraggingDark(this, true);
        };
        this.sliderLight.FocusEvent += delegate
        {
            HandleSliderDraggingLight(this, true);
        };
        this.sliderHighlight.FocusEvent += delegate
        {
            HandleSliderDraggingHighlight(this, true);
        };

        this.sliderShadow.FocusLeaveEvent += delegate
        {
            HandleSliderDraggingShadow(this, false);
        };
        this.sliderDark.FocusLeaveEvent += delegate
        {
            HandleSliderDraggingDark(this, false);
        };
        this.sliderLight.FocusLeaveEvent += delegate
        {
            HandleSliderDraggingLight(this, false);
        };
        this.sliderHighlight.FocusLeaveEvent += delegate
        {
            HandleSliderDraggingHighlight(this, false);
        };

        // Dispose does not remove this reset handler, the drag, focus and focus leave handlers, or
        // the selection handler on the tone curve slider, so those stay attached after disposal.
        this.btnReset.Activated += HandleResetActivated;

        this.sliderToneCurve.ToneCurveSliderValueChangeCommit += HandleToneCurveSliderValueChangeCommit;
        this.sliderToneCurve.EnteredToneCurveSlider += HandleEnteredToneCurveSlider;
        this.sliderToneCurve.ExitedToneCurveSlider += HandleExitedToneCurveSlider;
        this.sliderToneCurve.SliderValueInRectChangeCommit += HandleSliderValueInRectChangeCommit;

        // A minimum of 200 keeps the panel tall enough for the square curve view when the layout
        // shrinks it.
        this.MinimumHeightRequest = 200;
    }

    /// <summary>
    /// プリセットプルダウンで選択している項目を設定する
    /// </summary>
    public EPaletteProcessMode eProcessMode { set; private get; }

    /// <summary>
    /// コンボボックスのセレクトが変わったら呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleSelectionChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 資源の破棄
    /// </summary>
    /// <param name="disposing"></param>
    protected void Dispose(bool disposing)
    {
        this.sliderShadow.ValueChanged -= HandleSliderValueChanged;
        this.sliderDark.ValueChanged -= HandleSliderValueChanged;
        this.sliderLight.ValueChanged -= HandleSliderValueChanged;
        this.sliderHighlight.ValueChanged -= HandleSliderValueChanged;

        this.sliderToneCurve.ToneCurveSliderValueChangeCommit -= HandleToneCurveSliderValueChangeCommit;
        this.sliderToneCurve.EnteredToneCurveSlider -= HandleEnteredToneCurveSlider;
        this.sliderToneCurve.ExitedToneCurveSlider -= HandleExitedToneCurveSlider;
        this.sliderToneCurve.SliderValueInRectChangeCommit -= HandleSliderValueInRectChangeCommit;
    }

    /// <summary>
    /// 数値の描画情報の設定
    /// </summary>
    private void SetLabelSettings()
    {

    }

    /// <summary>
    /// 一括補正処理中か
    /// </summary>
    public bool BatchDisplay
    {
        set
        {
        }
    }

    private void CapabilityDataSlider(CtmMultiSlider sliderController, ToneCurvePanelLogic.ToneSliderData sliderData)
    {
    }

    
    public virtual void CapabilityData(ClassDllCapabilityData value)
    {
        
    }

    /// <summary>
    /// スライダーの値が変更されたら呼ばれる
    /// </summary>
    /// <param name="sender">PickerWheel</param>
    /// <param name="e"></param>
    protected void HandleSliderValueChanged(object sender, EventArgs e)
    {
       
    }

    /// <summary>
    /// スライダーのドラグ開始と終了を判定する
    /// </summary>
    /// <param name="index">スライダーの設定値</param>
    /// <param name="sv">ドラグ開始時の値</param>
    /// <param name="isStart">開始終了判定 開始：true 終了：false</param>
    private void HandleSliderDragging(int index, int sv, bool isStart)
    {
       
    }

    /// <summary>
    /// スライダーのドラグ操作で値に変更があったら処理する
    /// </summary>
    /// <param name="slider"></param>
    protected void HandleSliderDraggingValueChanged(CtmMultiSlider slider)
    {

    }

    /// <summary>
    /// スライダーのドラグ開始と終了を判定する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="isStart">開始終了判定 開始：true 終了：false</param>
    protected void HandleSliderDraggingShadow(object sender, bool isStart)
    {
     
    }

    /// <summary>
    /// スライダーのドラグ開始と終了を判定する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="isStart">開始終了判定 開始：true 終了：false</param>
    protected void HandleSliderDraggingDark(object sender, bool isStart)
    {
       
    }

    /// <summary>
    /// スライダーのドラグ開始と終了を判定する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="isStart">開始終了判定 開始：true 終了：false</param>
    protected void HandleSliderDraggingLight(object sender, bool isStart)
    {
        
    }

    /// <summary>
    /// スライダーのドラグ開始と終了を判定する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="isStart">開始終了判定 開始：true 終了：false</param>
    protected void HandleSliderDraggingHighlight(object sender, bool isStart)
    {
        
    }

    /// <summary>
    /// スライダーの値を変更する
    /// </summary>
    /// <param name="sliderController">ビューコントローラのクラス</param>
    /// <param name="num"></param>
    private void SetSliderValue(CtmMultiSlider sliderController, int num)
    {
       
    }

    /// <summary>
    /// トーンカーブのスライダーカーソルの値を変更する
    /// </summary>
    /// <param name="sliderButton">ボタン</param>
    /// <param name="sv">変更後の値</param>
    private void ChangeToneCurveSliderValue(CtmToneCurveSliderButton sliderButton, ushort sv)
    {
        
    }

    /// <summary>
    /// トーンカーブのスライダーカーソルの値を変更する
    /// </summary>
    /// <param name="toneCurveSlider">トーンカーブのスライダーコントローラ</param>
    /// <param name="index">ボタン</param>
    /// <param name="sv">変更後の値</param>
    private void SetToneCurveSliderValue(CtmToneCurveSlider toneCurveSlider, int index, ushort sv)
    {
       
    }

    /// <summary>
    /// トーンカーブのスライダーカーソルの値を変更する
    /// </summary>
    /// <param name="sv0">変更後の値0</param>
    /// <param name="sv1">変更後の値1</param>
    /// <param name="sv2">変更後の値2</param>
    /// <param name="sv3">変更後の値3</param>
    /// <param name="sv4">変更後の値4</param>
    private void SetToneCurveSliderValues(ushort sv0, ushort sv1, ushort sv2, ushort sv3, ushort sv4)
    {
        
    }

    /// <summary>
    /// リセットボタンを押したら呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void HandleResetActivated(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// トーンカーブの画像を更新する (サーバー連携)
    /// </summary>
    /// <param name="toneCurveSlider"></param>
    /// <param name="svShadow"></param>
    /// <param name="svDark"></param>
    /// <param name="svLight"></param>
    /// <param name="svHighlight"></param>
    private void UpdateToneCurveImage(CtmToneCurveSlider toneCurveSlider, int svShadow, int svDark, int svLight, int svHighlight)
    {
    
    }

    /// <summary>
    /// ヒストグラム画像をクリアする
    /// </summary>
    private void ClearHistgramImage()
    {
       
    }

    /// <summary>
    /// ヒストグラム画像を更新する
    /// </summary>
    /// <param name="histData"></param>
    public void UpdateHistgramImage(byte[] histData)
    {
        // The finished flag is raised before the histogram is drawn, so anything waiting on it
        // goes on even if drawing fails.
        EditCommonPost.SubjectFinishedFlagOn();
       
    }

    /// <summary>
    /// トーンカーブのスライダー操作の終了が確定したら呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="index"></param>
    /// <param name="isCommit">true:ドラグ完了時 false:ドラグ中</param>
    protected void HandleToneCurveSliderValueChangeCommit(object sender, int index, bool isCommit)
    {
       
    }

    /// <summary>
    /// タッチ指定スライダにタッチされた際に呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="index"></param>
    protected void HandleEnteredToneCurveSlider(object sender, int index)
    {
      
    }

    /// <summary>
    /// スライダードラッグ処理
    /// </summary>
    /// <param name="toneCurveSlider"></param>
    /// <param name="index"></param>
    protected void UpadateLabel(CtmToneCurveSlider toneCurveSlider, int index)
    {
        
    }

    /// <summary>
    /// タッチ指定スライダのタッチ状態が解放された際に呼ばれる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="index"></param>
    protected void HandleExitedToneCurveSlider(object sender, int index)
    {
       
    }

    /// <summary>
    /// トーンカーブの矩形内に座標値を入力して、値を変更する処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="index"></param>
    /// <param name="sv">座標</param>
    protected void HandleSliderValueInRectChangeCommit(object sender, int index, int sv)
    {
        
    }
}
