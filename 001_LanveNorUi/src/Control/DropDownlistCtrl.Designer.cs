using System;
using Common_NET;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    public partial class DropDownlistCtrl
    {
		private CtmDropDownlist lst
		{
			set
			{
				// イベントハンドラの削除（2重登録防止）
				if (value != null) value.SelectionChanged -= HandleSelectionChanged;

				// インスタンス
				_lst = value;

				// イベントハンドラの登録
				if (value != null) value.SelectionChanged += HandleSelectionChanged;
			}
		}

		// 調整値変更通知イベントハンドラ
		internal event AdjustParamChangedEventHandler AdjustParamChanged;

		#region コンストラクタ/デストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DropDownlistCtrl() : this(default(TYPES))
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="type">種別</param>
		public DropDownlistCtrl(TYPES type) : this(type, default(ECharIconSize))
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="type">種別</param>
		/// <param name="size">アイコンサイズ</param>
		public DropDownlistCtrl(TYPES type, ECharIconSize size)
		{
			try
			{
				// 種別とアイコンサイズの保持
				_iType = type;
				_iSize = size;

				InitializeComponent();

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

				// リサイズを行う
				if (this.Handler != null) this.AwakeFromNib();
				else this.HandlerChanged += OnHandlerChanged;
			}
			catch (Exception exc)
			{

			}
		}

		/// <summary>
		/// このフォームのハンドルが正常に設定されたタイミングで発生するイベント
		/// </summary>
		/// <param name="sender">イベントソース</param>
		/// <param name="e">EventArgs</param>
		public void OnHandlerChanged(object sender, EventArgs e)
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
		/// 開放
		/// </summary>
		/// <param name="disposing">trueの場合、イベントハンドラを解除する</param>
		protected void Dispose(bool disposing)
		{
			// 自身の開放
			if (disposing)
			{
				if (_lst != null) _lst.SelectionChanged -= HandleSelectionChanged;
			}
		}
		#endregion

		#region 入出力

		/// <summary>
		/// ドロップダウンリストコントロールのIntValue値を設定、取得する
		/// </summary>
		public nint IntValue { set => _lst.IntValue = value; }

		/// <summary>
		/// 調整項目パラメータID
		/// </summary>
		public EAdjustmentParameters EId { private set; get; }

		/// <summary>
		/// カラーモードの元の値
		/// </summary>
		public EColorMode ColorModeOriginalValue { set => _colorModeOriginalValue = value; }

		/// <summary>
		/// ホワイトバランスの元の値
		/// </summary>
		public EWhiteBalancePreset WhiteBalanceOriginalValue { set => _whiteBalanceOriginalValue = value; }
		#endregion

		#region プライベート関数
		/// <summary>
		/// 選択変更通知
		/// </summary>
		private void HandleSelectionChanged(object sender, EventArgs e)
		{
			// 表示変更の通知
			timerDelayDisplayChange_Tick(sender);
		}

		/// <summary>
		/// 表示変更の遅延通知
		/// </summary>
		/// <param name="sender">イベント発行元</param>
		private void timerDelayDisplayChange_Tick(object sender)
		{
			// 調整値の変更通知を行う
			AdjustParamChanged?.Invoke(this);
		}
		#endregion

		#region 公開関数
		/// <summary>
		/// 有効/無効を設定する
		/// </summary>
		/// <param name="bEnabled">有効か</param>
		public void Enabled(bool bEnabled)
		{
			if (_lst != null) _lst.Enabled = bEnabled;
		}

		/// <summary>
		/// 表示倍率を設定する
		/// </summary>
		/// <param name="fDispRatio">表示倍率</param>
		public void Zoom(float fDispRatio)
		{
			_fDispRatio = fDispRatio;

			// リサイズを行う
			this.AwakeFromNib();
		}
		#endregion
	}
}
