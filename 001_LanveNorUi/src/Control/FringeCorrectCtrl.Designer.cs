using System;
using Common_NET;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    public partial class FringeCorrectCtrl 
	{
		// このクラス内で使用するデリゲート
		public event EventHandler HandleButtonActivatedPlus;
		public event EventHandler HandleButtonActivatedMinus;
		internal event AdjustParamChangedEventHandler AdjustParamChanged;

		#region コンストラクタ/デストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FringeCorrectCtrl()
		{
			try
			{
				InitializeComponent();

				// イベントハンドラの登録
				if (chkMagenta != null) chkMagenta.StateChanged += HandleStateChanged;
				if (chkGreen != null) chkGreen.StateChanged += HandleStateChanged;
				if (hueMagenta != null) hueMagenta.ValueChanged += HandleHueValueChanged;
				if (hueGreen != null) hueGreen.ValueChanged += HandleHueValueChanged;
				if (sliderMHueRange != null) sliderMHueRange.ValueChanged += HandleSliderValueChanged;
				if (sliderMDosage != null) sliderMDosage.ValueChanged += HandleSliderValueChanged;
				if (sliderGHueRange != null) sliderGHueRange.ValueChanged += HandleSliderValueChanged;
				if (sliderGDosage != null) sliderGDosage.ValueChanged += HandleSliderValueChanged;
				if (btnDropper != null) btnDropper.Activated += HandlePickerActivated;
				if (btnReset != null) btnReset.Activated += HandleResetActivated;

				// 初期化
				Initialize();
			}
			catch (Exception exc)
			{
			
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize()
		{
			try
			{
				// Liquid Compoentsの読み込み
				LC_CommonLib.LC_LibException.Assert(LC_CommonLib.LC_Ultimate.LOADED);

				// 背景画像の設定
				AbsLayout.BackgroundImage = "bg_02_movie.png";

				// DllCapabilityの取得
				var value = ClassDllCapabilityManager.Instance().GetDllCapabilityData();

				// DllCapabilityの設定
				CapabilityData(value);

				// 各ボタンの更新
				updataCheckState();

				// リサイズを行う
				if (this.Handler != null) this.AwakeFromNib();
				else this.HandlerChanged += OnHandlerChanged;
			}
			catch(Exception exc)
            {
            }
		}

		/// <summary>
		/// キー押下時のハイライトクリア処理（ﾌｫｰｶｽ移動防止）
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="evt">キー入力中の情報</param>
		/// <param name="ret">親クラスのKeyDownイベントハンドラが取得したEventArgsの値</param>
		public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
		{
			string key = evt.Event;
			if (key.Equals(KeyEventArgs.kDown) || key.Equals(KeyEventArgs.kUp))
			{
				ret = true;
			}
		}

		/// <summary>
		/// このフォームのハンドルが正常に設定されたタイミングで発生するイベント
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="evt">EventArgs</param>
		public void OnHandlerChanged(object sender, EventArgs evt)
		{
			this.AwakeFromNib();
		}

		/// <summary>
		/// リサイズを行う
		/// </summary>
		public void AwakeFromNib()
		{
			// リサイズを行う
			LC_CommonLib.LC_Ultimate.CtrlResize(AbsLayout);
		}
		#endregion

		#region Disponse with nirvana
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected new void Dispose(bool disposing)
		{
			// 自身の開放
			if (disposing)
			{
				if (chkMagenta != null) chkMagenta.StateChanged -= HandleStateChanged;
				if (chkGreen != null) chkGreen.StateChanged -= HandleStateChanged;
				if (hueMagenta != null) hueMagenta.ValueChanged -= HandleHueValueChanged;
				if (hueGreen != null) hueGreen.ValueChanged -= HandleHueValueChanged;
				if (sliderMHueRange != null) sliderMHueRange.ValueChanged -= HandleSliderValueChanged;
				if (sliderMDosage != null) sliderMDosage.ValueChanged -= HandleSliderValueChanged;
				if (sliderGHueRange != null) sliderGHueRange.ValueChanged -= HandleSliderValueChanged;
				if (sliderGDosage != null) sliderGDosage.ValueChanged -= HandleSliderValueChanged;
				if (btnDropper != null) btnDropper.Activated -= HandlePickerActivated;
				if (btnReset != null) btnReset.Activated -= HandleResetActivated;
			}
		}
		#endregion

		#region 公開関数
		/// <summary>
		/// 光彩調整ボタンを非表示にする。
		/// </summary>
		public void HidePickerBtn()
        {
			btnDropper.IsVisible = false;
		}

		/// <summary>
		/// Loupe固定時ボタンの更新
		/// </summary>
		public bool LoupeLockActive { set => updatePickerBtn(); }

		/// <summary>
		/// Droplets専用高速書き込み、エラーレス確認
		/// </summary>
		public bool BatchDisplay { set => chkMagenta.BatchDisplay = chkGreen.BatchDisplay = value; }

		/// <summary>
		/// Loupe固定時ボタンの更新
		/// </summary>
		protected void updatePickerBtn()
        {
			// ショートカットキー
			btnDropper.Enabled = ShortcutKey.Instance.IdKeyEventId == EKeyEvent.LoupeLock ? false : true;
		}

		/// <summary>
		/// API Capabilityデータをコントロールにセットする
		/// </summary>
		/// <param name="value">API Capabilityデータ</param>
		public void CapabilityData(ClassDllCapabilityData value)
		{
			// DllCapabilityの取得
			_dllCapability = value;
			chkMagenta.setDllCapability(_manager, _dllCapability);
			chkGreen.setDllCapability(_manager, _dllCapability);
		}

		/// <summary>
		/// eEditon：光彩調整ボタン押下状態
		/// </summary>
		/// <param name="newMode">光彩調整ボタンの押下状況</param>
		public void UpdatedPickerMode(E_SELF_ADJ newMode)
        {
			_iEditingMode = newMode;

			// チェックボタンをいったんクリア
			chkMagenta.CheckState = false;
			chkGreen.CheckState = false;
		}
		#endregion

		#region プライベート関数
		/// <summary>
		/// 「色相の中心値選択」の状態をチェックボタンの状態から更新する
		/// </summary>
		private void updataCheckState()
        {
			if (chkMagenta.CheckState)
			{
				_chkState |= UIConst.CHK_STATE_MAIN;
			}
			else
			{
				_chkState &= ~UIConst.CHK_STATE_MAIN;
			}

			if (chkGreen.CheckState)
			{
				_chkState |= UIConst.CHK_STATE_SUB;
			}
			else
			{
				_chkState &= ~UIConst.CHK_STATE_SUB;
			}
		}

		/// <summary>
		/// チェックボタン変更通知
		/// </summary>
		private void HandleStateChanged(object sender, EventArgs e)
		{
			// 光彩スライダーを表示し、カラー選択値の高速描画モードにする。
			_iEditingMode = E_SELF_ADJ.NONE;

			// モードを更新
			ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), this.Id, _iEditingMode, ref _iDllError);

			// 「色相の中心値選択」の状態をチェックボタンの状態から更新する
			updataCheckState();

			LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDA_COLORFRIGNE_CHEK_STATE);
			eventHandle.setIntValue(0, Convert.ToInt32(_chkState));

			// 画像処理
			manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
		}

		/// <summary>
		/// 色相選択値変更通知
		/// </summary>
		private void HandleHueValueChanged(object sender, EventArgs e)
		{
			EAdjustmentParameters id = sender is CtmHueDeFringe val ? val.Id : this.Id;

			// モードを更新
			ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), id, this.EditingMode, ref _iDllError);

			LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDA_COLORFRIGNE_HUE);
			eventHandle.setIntValue(0, hueMagenta.IntValue);
			eventHandle.setIntValue(1, hueGreen.IntValue);

			manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
		}

		/// <summary>
		/// 幅値変更通知
		/// </summary>
		private void HandleSliderValueChanged(object sender, EventArgs e)
		{
			EAdjustmentParameters id = sender is CtmHueDeFringe val ? val.Id : this.Id;

			// モードを更新
			ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), id, this.EditingMode, ref _iDllError);

			LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDA_COLORFRIGNE_RANGE);
			eventHandle.setIntValue(0, sliderMHueRange.IntValue);
			eventHandle.setIntValue(1, sliderMDosage.IntValue);
			eventHandle.setIntValue(2, sliderGHueRange.IntValue);
			eventHandle.setIntValue(3, sliderGDosage.IntValue);

			manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
		}

		/// <summary>
		/// 光彩調整ボタン押下通知
		/// </summary>
		private void HandlePickerActivated(object sender, EventArgs e)
		{

			// 変更前の値
			E_SELF_ADJ prevId = _iEditingMode;

			// 光彩調整ボタンの押下状態を更新
			_iEditingMode = (_iEditingMode == E_SELF_ADJ.COLOR_FRINGE) ? E_SELF_ADJ.NONE : E_SELF_ADJ.COLOR_FRINGE;

			// 変更ありか
			var isChanged = prevId != _iEditingMode;
			if (isChanged)
			{
				// 変更あり
				AdjustParamChanged?.Invoke(this);
			}

			// コントロール外への通知
			HandleButtonActivatedPlus?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// リセットボタン変更通知
		/// </summary>
		private void HandleResetActivated(object sender, EventArgs e)
        {
			// スライダーの既存値のリセットを行う
			sliderMHueRange.IntValue = 0x80;	// 基本値
			sliderMDosage.IntValue = 0;			// 基本値

			sliderGHueRange.IntValue = 0x80;	// 基本値
			sliderGDosage.IntValue = 0;         // 基本値

			// Photoshop光彩除去
			chkMagenta.CheckState = false;	
			chkGreen.CheckState = false;

			if (this.IntValue == 0)
            {
				// 既定値に戻す
				chkMagenta.IntValue = 1;			// 光彩除去
				chkGreen.IntValue = 1;				// 光彩除去
			}
            else
            {
				// 既設定値に戻す
				chkMagenta.IntValue = _dllParamData.RgbColorFringeMMode._value;
				chkGreen.IntValue = _dllParamData.RgbColorFringeGMode._value;

				sliderMHueRange.IntValue = _dllParamData.RgbColorFringeMHueRange._value;
				sliderMDosage.IntValue = _dllParamData.RgbColorFringeMDosage._value;

				sliderGHueRange.IntValue = _dllParamData.RgbColorFringeGHueRange._value;
				sliderGDosage.IntValue = _dllParamData.RgbColorFringeGDosage._value;
			}

			// 光彩スライダーを表示し、カラー選択値の高速描画モードにする。
			_iEditingMode = E_SELF_ADJ.NONE;

			// モードを更新
			ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), this.Id, this.EditingMode, ref _iDllError);

			LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDA_COLORFRIGNE_RESET);

			// 画像処理
			manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);

			// 「色相の中心値選択」の状態をチェックボタンの状態から更新する
			updataCheckState();
		}
		#endregion
	}
}
