using System;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public partial class CtmHueDeFringe
    {
		// このクラス内で使用するデリゲート
		internal event EventHandler ValueChanged;

		#region コンストラクタ/デストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CtmHueDeFringe()
        {
	        try
	        {
		        InitializeComponent();

		        // イベントハンドラの登録
		        if (slider != null) slider.ValueChanged += HandleValueChanged;
		        if (HandlerPlus != null) this.HandlerPlus.Activated += this.HandleButtonActivatedPlus;
		        if (HandlerMinus != null) this.HandlerMinus.Activated += this.HandleButtonActivatedMinus;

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
		        // DPIの取得(初期化時にマスタデータ表に取得できるように作り込む）
		        var dpi = 96;

		        // Liquid Compoentsの読み込み
		        LC_CommonLib.LC_LibException.Assert(LC_CommonLib.LC_Ultimate.LOADED);
		        LC_CommonLib.LC_LibException.Assert(dpi > 0);

		        // 背景画像の設定
		        AbsLayout.BackgroundImage = _iBkImage;

		        if (slider != null)
		        {
					// スライダーサイズの調整
					slider.Area = new System.Drawing.Rectangle(2, 17, 68, 14);
					slider.TickSize = new System.Drawing.Size(0, 0);
		        }

		        // リサイズを行う
		        if (this.Handler != null) this.AwakeFromNib();
		        else this.HandlerChanged += OnSizeChanged;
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
		/// 画面リサイズ対応
		/// </summary>
		/// <param name="sender">イベント発行元</param>
		/// <param name="evt">イベント引数が格納されている構造体</param>
		public void OnSizeChanged(object sender, EventArgs evt)
		{
			// リサイズを行う
			this.AwakeFromNib();
		}

		/// <summary>
		/// このフォームのリサイズを行う
		/// </summary>
		public void AwakeFromNib()
		{
			// リサイズを行う
			LC_CommonLib.LC_Ultimate.CtrlResize(this.Handler?.MauiContext, AbsLayout);

			// 幅固定調整
			HandlerBox.WidthRequest = 22;
		}
		#endregion

		#region Disponse with nirvana
		/// <summary>
		/// 開放
		/// </summary>
		/// <param name="disposing">falseの場合、lcだけを開放する</param>
		protected new void Dispose(bool disposing)
		{
			// 自身の開放
			if (disposing)
			{
				if (slider != null) slider.ValueChanged -= HandleValueChanged;
				if (HandlerPlus != null) this.HandlerPlus.Activated -= this.HandleButtonActivatedPlus;
				if (HandlerMinus != null) this.HandlerMinus.Activated -= this.HandleButtonActivatedMinus;
			}
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 背景ﾋﾞｯﾄﾏｯﾌﾟファイル名
		/// </summary>
		public string BackgroundImage { set => _iBkImage = value; }

		/// <summary>
		/// ID
		/// </summary>
		public EAdjustmentParameters Id { get => slider.Id; set => slider.Id = value; }
		#endregion

		#region プロパティ（入出力）
		/// <summary>
		/// 調整項目パラメータIDを更新する
		/// </summary>
		public bool Enabled { set => slider.Enabled = HandlerBox.Enabled = value; }

		/// <summary>
		/// 命令数 den
		/// </summary>
		public int Den
        {
	        set
	        {
		        slider.Den = _den = value;
	        }
        }

		/// <summary>
		/// Slider最小値を設定、取得する
		/// </summary>
		public int MinValue { set => slider.MinValue = value; }

		/// <summary>
		/// Slider最大値を設定、取得する
		/// </summary>
		public int MaxValue { set => slider.MaxValue = value; }

		/// <summary>
		/// 目盛り(ÅTickMarkView)の個数を設定、取得する
		/// </summary>
		public int TickMarksCount { set => slider.TickMarksCount = value; }

		/// <summary>
		/// Sliderのvalue値を設定、取得する
		///  </summary>
		public int IntValue { get => slider.IntValue; set => slider.IntValue = value; }
        #endregion

        #region プライベート関数
        /// <summary>
        /// 現在の色相レンジ値を更新する
        /// </summary>
        public int HueRange
		{
			set => _hueRange = value;
		}

		/// <summary>
		/// value値変更通知
		/// </summary>
		private void HandleValueChanged(object sender, EventArgs e)
		{
			// 値の変更通知を行う
			ValueChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// 色相レンジの文字列を更新する。
		/// </summary>
		private void updateWidth4Range()
		{
		}

		/// <summary>
		/// プラスボタンが押下された時の押下状態の更新
		/// </summary>
		/// <param name="sender">イベント発行元</param>
		/// <param name="e">イベント引数が格納されている構造体</param>
		public void HandleButtonActivatedPlus(object sender, EventArgs e)
        {
	        // 値を減算
	        slider.MinusValue();
        }

		/// <summary>
		/// マイナスボタンが押下された時の押下状態の更新
		/// </summary>
		/// <param name="sender">イベント発行元</param>
		/// <param name="e">イベント引数が格納されている構造体</param>
		public void HandleButtonActivatedMinus(object sender, EventArgs e)
        {
	        // 値を加算
	        slider.PlusValue();
        }
        #endregion

    }
}
