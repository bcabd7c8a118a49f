using System;
using Common_NET;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
namespace LanveNor.Ui.Control
{
    public partial class GhostCtrl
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
		public GhostCtrl()
        {
	        try
	        {
		        // UIコンポーネントの初期化処理を呼び出します。
		        InitializeComponent();

				// イベントハンドラの登録
		        if (chkGreen != null) chkGreen.StateChanged += HandleStateChanged;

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

				//「初期化」
		        _iDllError = ClassDllParamManager.Instance().Initialize();
		        LC_CommonLib.LC_LibException.Assert(_iDllError == (int)ERunifyReturn.SUCCESS);

		        _dllParamData = ClassDllParamManager.Instance().GetDllParamData();

				// 背景
		        AbsLayout.BackgroundImage = _iType == TYPES.GCC ? "bg_02_movie.png" : "bg_04_movie.png";

				// DllCapabilityの取得
				var value = ClassDllCapabilityManager.Instance().GetDllCapabilityData();

				// DllCapabilityの設定
				CapabilityData(value);

				// リサイズを行う
				if (this.Handler != null) this.AwakeFromNib();
				else this.HandlerChanged += OnHandlerChanged;
	        }
	        catch(Exception exc)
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
				if (chkGreen != null) chkGreen.StateChanged -= HandleStateChanged;
			}
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// Control役割
		/// </summary>
		public TYPES Type { set => _iType = value; }
		#endregion

		#region 入出力
		/// <summary>
		/// Droplets専用高速書き込み、エラーレス確認
		/// </summary>
		public bool BatchDisplay { set => chkGreen.BatchDisplay = value; }
		#endregion
		#region プライベート関数

		/// <summary>
		/// 「ゴースト補正」「ハイライト補正」を更新する
		/// </summary>
		public void CapabilityData(ClassDllCapabilityData value)
		{
			_dllCapability.Copy(value);
			chkGreen.setDllCapability(_manager, value);
		}

		/// <summary>
		/// チェックボタン変更通知
		/// </summary>
		private void HandleStateChanged(object sender, EventArgs e)
		{
			if (sender is CtmSubCheckBase item)
			{
				EAdjustmentParameters id = (EAdjustmentParameters)item.Id;
				int value = item.IntValue;

				// モードを更新
				ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), id, this.EditingMode, ref _iDllError);

				LC_CommonLib.LC_NotifyEventHandle eventHandle = default;
				switch ((EAdjustmentParameters)item.Id)
				{
					case EAdjustmentParameters.EId_correction_backlightCorrection_enabled:
						eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDE_CORRECTION_BACKLIGHT_CORRECTION_ENABLED);
						eventHandle.setIntValue(0, value);
						break;
					case EAdjustmentParameters.EId_correction_highlightCorrection_enabled:
						eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDE_CORRECTION_HIGHLIGHT_CORRECTION_ENABLED);
						eventHandle.setIntValue(0, value);
						break;
				}

				// 画像処理
				manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
			}
		}
		#endregion

        #region 公開関数
		/// <summary>
		/// 公開関数
		/// </summary>
		/// <param name="enable">チェック状態</param>
		public void setGccEnabled(bool enable) { chkGreen.CheckState = enable; }
        #endregion
    }
}
