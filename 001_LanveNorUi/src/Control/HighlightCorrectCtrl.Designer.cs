using System;
using Common_NET;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    public partial class HighlightCorrectCtrl
    {
	    #region @@プライベート定義

	    #region 定数
	    #endregion

	    #region @@メンバ（プライベート）
		#endregion

		#region 公開宣言
		// このクラス内で使用するデリゲート
		internal event AdjustParamChangedEventHandler AdjustParamChanged;
		#endregion

		#endregion

		#region コンストラクタ/デストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public HighlightCorrectCtrl()
        {
	        try
	        {
		        // UIコンポーネントの初期化処理を呼び出します。
		        InitializeComponent();

				// イベントハンドラの登録
		        if (slider != null) slider.ValueChanged += HandleSliderValueChanged;

				// 初期化
		        // Liquid Compoentsの読み込み
		        LC_CommonLib.LC_LibException.Assert(LC_CommonLib.LC_Ultimate.LOADED);

		        // 背景画像の設定
		        AbsLayout.BackgroundImage = "bg_04_movie.png";

				// DllCapabilityの取得
				var value = ClassDllCapabilityManager.Instance().GetDllCapabilityData();

				// DllCapabilityの設定
				CapabilityData(value);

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
		/// 開放
		/// </summary>
		/// <param name="disposing">falseの場合、lcだけを開放する</param>
		protected new void Dispose(bool disposing)
		{
			// 自身の開放
			if (disposing)
			{
				if (slider != null) slider.ValueChanged -= HandleSliderValueChanged;
			}
		}
		#endregion

		#region プライベート関数
		/// <summary>
		/// 「適用」の調整値を変更する
		/// </summary>
		public void CapabilityData(ClassDllCapabilityData value)
		{
			lblR.IsVisible = true;
			slider.IsVisible = true;
			lblL.IsVisible = true;
		}

		/// <summary>
		/// スライダー変更通知
		/// </summary>
		private void HandleSliderValueChanged(object sender, EventArgs e)
		{
			if (sender is CtmSubSlider item)
			{
				EAdjustmentParameters id = (EAdjustmentParameters)item.Id;
				int value = item.IntValue;

				// モードを更新
				ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), id, this.EditingMode, ref _iDllError);

				LC_CommonLib.LC_NotifyEventHandle eventHandle = default;
				switch ((EAdjustmentParameters)item.Id)
				{
					case EAdjustmentParameters.EId_correction_highlightCorrection:
						eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDS_CORRECTION_HIGHLIGHT_CORRECTION_STRENGTH);
						eventHandle.setIntValue(0, value);
						break;
				}

				// 画像処理
				manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
			}
		}

		public void setEnableHighlightCorrect(bool enable)
		{
			this.slider.Enabled = enable;
		}

        #endregion
    }
}
