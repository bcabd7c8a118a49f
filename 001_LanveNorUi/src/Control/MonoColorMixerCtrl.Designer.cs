using Common_NET;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using System;
using System.Linq;

namespace LanveNor.Ui.Control
{
    public partial class MonoColorMixerCtrl
    {
		#region 公開宣言
		internal event KeyPointChangeHandler KeyPointChanged;

		// このクラス内で使用するデリゲート
		internal event AdjustParamChangedEventHandler AdjustParamChanged;
		#endregion

		#region コンストラクタ/デストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MonoColorMixerCtrl()
		{
			InitializeComponent();

			// イベントハンドラの登録
			if (imgR != null) imgR.ColorChanged += this.HandleColorChanged;
			if (imgG != null) imgG.ColorChanged += this.HandleColorChanged;
			if (imgB != null) imgB.ColorChanged += this.HandleColorChanged;
			if (imgRGB != null) imgRGB.Activated += this.HandleRGBActivated;
			if (btnReset != null) btnReset.Activated += this.HandleButtonReset;

			// 初期化
			Initialize();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize()
		{
			// region 初期化
			//「初期化」
			_iDllError = ClassDllParamManager.Instance().Initialize();
			if (_iDllError != (int)ERunifyReturn.SUCCESS) return;

			// 現在の値取得
			_dllParamData = ClassDllParamManager.Instance().GetDllParamData();

			// DllCapabilityの取得
			var value = ClassDllCapabilityManager.Instance().GetDllCapabilityData();

			// DllCapabilityの設定
			CapabilityData(value);

			NSLog.WriteLine("  self.imgBase.size => (" + imgBase.Size.Width + ", " + imgBase.Size.Height + ")");
			NSLog.WriteLine("  self.imgBase.frame => (" + imgBase.Bounds.Width + ", " + imgBase.Bounds.Height + ")");

			// リサイズを行う
			if (this.Handler != null) this.AwakeFromNib();
			else this.HandlerChanged += OnHandleChanged;

			// endregion
		}
		/// <summary>
		/// マウスダウンの通知
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="evt">EventArgs</param>
		public void MouseDown(object sender, EventArgs evt)
		{
			bool ret = false;
			KeyEventArgs newEvt = new KeyEventArgs(null, KeyEventArgs.kDown, evt, ref ret);

			// 画面クリック時にフォーカスをセットする（矢印キーが正常動作する）
			KeyDown(null, newEvt, ref ret);
		}

		/// <summary>
		/// キー押下時のハイライトクリア処理（ﾌｫｰｶｽ移動防止）
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="evt">キー入力中の情報</param>
		/// <param name="ret">親クラスのKeyDownイベントハンドラが取得したEventArgsの値</param>
		public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
		{
			if (sender == null)
			{
				ret = true;
			}
			else
			{
				string key = evt.Event;
				if (key.Equals(KeyEventArgs.kDown) || key.Equals(KeyEventArgs.kUp))
				{
					ret = true;
				}
			}
		}

		/// <summary>
		/// ハンドルのインスタンスが生成されたとき
		/// </summary>
		/// <param name="sender">イベント送信元</param>
		/// <param name="evt">EventArgs</param>
		public void OnHandleChanged(object sender, EventArgs evt)
		{
			// リサイズを行う
			this.AwakeFromNib();
		}

		/// <summary>
		/// リサイズを行う
		/// </summary>
		public void AwakeFromNib()
		{
			// リサイズを行う
			LC_CommonLib.LC_Ultimate.CtrlResize(this.Handler?.MauiContext, AbsLayout);

			int w, h;

			// RGB横サイズ
			w = Common.UIConst.IMG_RGB_W * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE;
			imgRGB.setSizeDraw(w, Common.UIConst.IMG_H * Common.UIConst.MIXER_DISP_RATIO_H / LC_CommonLib.LC_Ultimate.GM_HIGH);
			w = w + Common.UIConst.IMG_MARGIN * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE;
			h = Common.UIConst.IMG_BASE_MARGIN * Common.UIConst.MIXER_DISP_RATIO_H / LC_CommonLib.LC_Ultimate.GM_HIGH;

			// R横サイズ
			imgR.setSizeDraw(Common.UIConst.IMG_R_ADJ_W * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE, Common.UIConst.IMG_H * Common.UIConst.MIXER_DISP_RATIO_H / LC_CommonLib.LC_Ultimate.GM_HIGH);
			imgR.setOffsetPosition(w, h);
			w = w + Common.UIConst.IMG_MARGIN * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE;

			// G横サイズ
			imgG.setSizeDraw(Common.UIConst.IMG_G_ADJ_W * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE, Common.UIConst.IMG_H * Common.UIConst.MIXER_DISP_RATIO_H / LC_CommonLib.LC_Ultimate.GM_HIGH);
			imgG.setOffsetPosition(w, h);
			w = w + Common.UIConst.IMG_MARGIN * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE;

			// B横サイズ
			imgB.setSizeDraw(Common.UIConst.IMG_B_ADJ_W * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE, Common.UIConst.IMG_H * Common.UIConst.MIXER_DISP_RATIO_H / LC_CommonLib.LC_Ultimate.GM_HIGH);
			imgB.setOffsetPosition(w, h);

			// base横サイズ
			imgBase.setSizeDraw(Common.UIConst.IMG_BASE_W * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE, Common.UIConst.IMG_BASE_H * Common.UIConst.MIXER_DISP_RATIO_H / LC_CommonLib.LC_Ultimate.GM_HIGH);
			imgBase.setOffsetPosition(Common.UIConst.IMG_BASE_MARGIN * Common.UIConst.MIXER_DISP_RATIO_W / LC_CommonLib.LC_Ultimate.GM_WIDE, Common.UIConst.IMG_BASE_MARGIN * Common.UIConst.MIXER_DISP_RATIO_H / LC_CommonLib.LC_Ultimate.GM_HIGH);
		}
		#endregion

		#region Disponse with nirvana
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected void Dispose(bool disposing)
		{
			// 自身の開放
			if (disposing)
			{
				if (imgR != null) imgR.ColorChanged -= HandleColorChanged;
				if (imgG != null) imgG.ColorChanged -= HandleColorChanged;
				if (imgB != null) imgB.ColorChanged -= HandleColorChanged;
				if (imgRGB != null) imgRGB.Activated -= HandleRGBActivated;
				if (btnReset != null) btnReset.Activated -= HandleButtonReset;
			}
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 高速グラフィックスDrop専用
		/// </summary>
		public bool BatchDisplay { set => imgBase.BatchDisplay = value; }

		/// <summary>
		/// 調整項目パラメータID
		/// </summary>
		public EAdjustmentParameters Id { private set; get; }
		#endregion

		#region プライベート関数
		/// <summary>
		/// Set API Capabilityデータ
		/// </summary>
		/// <param name="value">API Capabilityデータ</param>
		public void CapabilityData(ClassDllCapabilityData value)
		{
			// DllCapabilityの取得
			_dllCapability = value;

			// エラーレス確認関数
			imgR.setDllCapability(_manager, _dllCapability);
			imgG.setDllCapability(_manager, _dllCapability);
			imgB.setDllCapability(_manager, _dllCapability);

			this._targetColor = (int)EADJUSTMENTPARAMETERS.EId_group_mixer_color;

			// カラー選択値の高速描画モードにする
			ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), this.Id, this.EditingMode, ref _iDllError);

			LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDB_MONO_COLOR_MIXER);
			eventHandle.setIntValue(0, imgR.getCount());
			eventHandle.setIntValue(1, imgG.getCount());
			eventHandle.setIntValue(2, imgB.getCount());
			var colorID = from c in ClassDllParamManager.Instance().MonoColorMixerPointsList() select (ERunifyAdjustParam)c;

			// 全色情報を格納する
			monoData.setAllPointData(eventHandle, colorID.ToList());

			// 表示更新
			manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
		}


		/// <summary>
		/// 矢印キー離 / 数字キー離の通知
		/// </summary>
		private void notify()
        {
	        int[] val = new int[] { 1 };	// DUMMY

			// ショートカットキー押下結果
			KeyPointChanged(val, imgR.getShortcutKeyCode());
		}

		/// <summary>
		/// カラー変更通知
		/// </summary>
		private void HandleColorChanged(object sender, EventArgs e)
		{
			// カラー選択値の高速描画モードにする
			ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), this.Id, this.EditingMode, ref _iDllError);

			LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDB_MONO_COLOR_MIXER);
			eventHandle.setIntValue(0, imgR.getCount());
			eventHandle.setIntValue(1, imgG.getCount());
			eventHandle.setIntValue(2, imgB.getCount());
			var colorID = from c in ClassDllParamManager.Instance().MonoColorMixerPointsList() select (ERunifyAdjustParam)c;

			// 全色情報を格納する
			monoData.setAllPointData(eventHandle, colorID.ToList());

			manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
		}

		/// <summary>
		/// リセットボタン変更通知
		/// </summary>
		private void HandleButtonReset(object sender, EventArgs e)
		{
			// LiquidComponentsのコントロールをリセット
			imgRGB.IntValue = 0; // NONE にする

			bool bReply;
			ClassMonoColorMixerManager.Instance().GetDefaultValue(out bReply);

			if (bReply)
			{
				// 現在の値取得
				_dllParamData = ClassDllParamManager.Instance().GetDllParamData();

				// カラー選択値の高速描画モードにする
				ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), this.Id, this.EditingMode, ref _iDllError);

				LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDB_MONO_COLOR_MIXER);
				eventHandle.setIntValue(0, this._dllParamData.MonoColorMixerRed._count);
				eventHandle.setIntValue(1, this._dllParamData.MonoColorMixerGreen._count);
				eventHandle.setIntValue(2, this._dllParamData.MonoColorMixerBlue._count);
				var colorID = from c in ClassDllParamManager.Instance().MonoColorMixerPointsList() select (ERunifyAdjustParam)c;

				// 全色情報を格納する
				monoData.setAllPointData(eventHandle, colorID.ToList());

				manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
			}

			// 更新する
			imgR.setNameLabels();
			imgG.setNameLabels();
			imgB.setNameLabels();
		}

		/// <summary>
		/// 表示/非表示の更新
		/// </summary>
		public void updateShowHide()
		{
			// 表示/非表示の更新
			updateRGB();
		}

		/// <summary>
		/// RGB変更通知
		/// </summary>
		private void updateRGB()
		{
			imgR.updateIconVisivility(imgRGB.IntValue);
			imgB.updateIconVisivility(imgRGB.IntValue);
			imgG.updateIconVisivility(imgRGB.IntValue);

			// 全てのデータを取る
			int red = ValueService.IntToMonochannelConvert(monoData.mono_data[(int)EColorList.LOUPE_RED].count);
			int green = ValueService.IntToMonochannelConvert(monoData.mono_data[(int)EColorList.LOUPE_GREEN].count);
			int blue = ValueService.IntToMonochannelConvert(monoData.mono_data[(int)EColorList.LOUPE_BLUE].count);

			// アイコンの更新
			imgR.setIcon(red, _manager.convertFromTwoscomplement(red));
			imgG.setIcon(green, _manager.convertFromTwoscomplement(green));
			imgB.setIcon(blue, _manager.convertFromTwoscomplement(blue));
		}

		/// <summary>
		/// 「R/G/B切替」ボタン変更通知
		/// </summary>
		private void HandleRGBActivated(object sender, EventArgs e)
		{
			// 値を加算
			imgRGB.PlusValue();

			// 表示更新
			updateRGB();

			// カラー選択値の高速描画モードにする
			ClassImageProcessingManager.Instance().UpdateMode(RUNIFY_VIEWER_EDIT_MODE.INTERPOLATE, ClassDllParamManager.Instance().GetDllParamData(), this.Id, this.EditingMode, ref _iDllError);

			LC_CommonLib.LC_NotifyEventHandle eventHandle = new LC_CommonLib.LC_NotifyEventHandle((int)ERunifyAdjustParam.IDB_MONO_COLOR_MIXER);
			eventHandle.setIntValue(0, imgR.getCount());
			eventHandle.setIntValue(1, imgG.getCount());
			eventHandle.setIntValue(2, imgB.getCount());
			eventHandle.setIntValue(3, imgRGB.IntValue);
			var colorID = from c in ClassDllParamManager.Instance().MonoColorMixerPointsList() select (ERunifyAdjustParam)c;

			// 全色情報を格納する
			monoData.setAllPointData(eventHandle, colorID.ToList());

			manage.execute(ERunifyCommand.IMAGEPROCESS, eventHandle);
		}
        #endregion

        #region 公開関数
		/// <summary>
		/// 矢印キー/数字キー押下結果取得通知
		/// </summary>
		public void EventKeyDownPointChange(NSUtility.enumKeyDirection keyDirection, bool bKeyUp)
		{
		}
		#endregion
	}
}
