/*
 * Controls a palette of seven adjustment sliders (exposure, contrast, shadow, highlight,
 * intensity, sharpness and X3F), an LAE picker button, a reset button and an HCP check box, and
 * turns user changes into AdjustParamChanged events keyed by an EAdjustmentParameters id.
 * AwakeFromNib wraps each slider outlet in a CtmMultiSliderController and wires the handlers.
 * CapabilityData then sets each slider's range and whether the picker is valid, and AdjustParams
 * loads the current values, enables only the fields that are present and stamps each controller
 * with its id. Slider moves, the reset button and the HCP check box all report through
 * AdjustParamChanged, while the picker button goes straight to the active review window. Dispose
 * unhooks the handlers before releasing the slider controllers and the outlets.
 */
using System;
using Foundation;

using LanveNor.Ui.AdustPalette;
using LanveNor.Common;
using LanveNor.Ui.Common;
using AppKit;
using LanveNor.Ui.Forms;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
	[Register ("TotalAdjustCtrlController")]
	public class TotalAdjustCtrlController : CtmPaletteControllerCommon
	{

		#region Outlets
		[Outlet]
		CtmButton btnLAE { get; set; }

		[Outlet]
		CtmButton btnReset { get; set; }

		[Outlet]
		AppKit.NSButton chkHCP { get; set; }

		[Outlet]
		CtmMultiSlider sliderContrast { get; set; }

		[Outlet]
		CtmMultiSlider sliderExposure { get; set; }

		[Outlet]
		CtmMultiSlider sliderHighlight { get; set; }

		[Outlet]
		CtmMultiSlider sliderIntensity { get; set; }

		[Outlet]
		CtmMultiSlider sliderShadow { get; set; }

		[Outlet]
		CtmMultiSlider sliderSharpness { get; set; }

		[Outlet]
		CtmMultiSlider sliderX3F { get; set; }
		#endregion

		#region Event
		/// <summary>
		/// Raised with a parameter id and an AdjustChangeParam whose iValue (sliders) or bValue
		/// (HCP check box) carries the new setting; nothing is raised while it has no subscribers.
		/// </summary>
		internal event AdjustParamChangedEventHandler AdjustParamChanged;
		#endregion

		/// <summary> スライダーのコントローラ (コントラスト) </summary>
		protected CtmMultiSliderController sliderContrastController;

		/// <summary> スライダーのコントローラ (シャドー) </summary>
		protected CtmMultiSliderController sliderShadowController;

		/// <summary> スライダーのコントローラ (ハイライト) </summary>
		protected CtmMultiSliderController sliderHighlightController;

		/// <summary> スライダーのコントローラ (インテンシティ) </summary>
		protected CtmMultiSliderController sliderIntensityController;

		/// <summary> スライダーのコントローラ (シャープネス) </summary>
		protected CtmMultiSliderController sliderSharpnessController;

		/// <summary> スライダーのコントローラ (露出) </summary>
		protected CtmMultiSliderController sliderExposureController;

		/// <summary> スライダーのコントローラ (X3 フィルライト) </summary>
		protected CtmMultiSliderController sliderX3FController;

		/// <summary> アウトレットを解放します </summary>
		private void ReleaseDesignerOutlets ()
		{
			// sliderExposure アウトレットクラス
			if (sliderExposure != null) {
				// After AwakeFromNib has run, each slider outlet it found is already disposed and
				// null, so in that case these blocks are skipped and only the buttons and the
				// check box are released here.
				sliderExposure.Dispose ();
				sliderExposure = null;
			}

			// sliderContrast アウトレットクラス
			if (sliderContrast != null) {
				sliderContrast.Dispose ();
				sliderContrast = null;
			}

			// sliderShadow アウトレットクラス
			if (sliderShadow != null) {
				sliderShadow.Dispose ();
				sliderShadow = null;
			}

			// sliderHighlight アウトレットクラス
			if (sliderHighlight != null) {
				sliderHighlight.Dispose ();
				sliderHighlight = null;
			}

			// sliderIntensity アウトレットクラス
			if (sliderIntensity != null) {
				sliderIntensity.Dispose ();
				sliderIntensity = null;
			}

			// sliderSharpness アウトレットクラス
			if (sliderSharpness != null) {
				sliderSharpness.Dispose ();
				sliderSharpness = null;
			}

			// sliderX3F アウトレットクラス
			if (sliderX3F != null) {
				sliderX3F.Dispose ();
				sliderX3F = null;
			}

			// BtnLAE アウトレットクラス
			if (btnLAE != null) {
				btnLAE.Dispose ();
				btnLAE = null;
			}

			// BtnReset アウトレットクラス
			if (btnReset != null) {
				btnReset.Dispose ();
				btnReset = null;
			}

			// The HCP check box is released last; Dispose has removed its Activated handler just
			// before this method is called.
			if (chkHCP != null) {
				chkHCP.Dispose ();
				chkHCP = null;
			}

		}

		#region Constructors

		// The IntPtr and initWithCoder constructors are required for items that need
		// to be able to be created from a xib rather than from managed code

		public TotalAdjustCtrlController (IntPtr handle) : base(handle)
		{
			// All three construction paths (xib handle, NSCoder, or the TotalAdjustCtrl nib in the
			// main bundle) run Initialize, whose body is empty; outlet wiring waits for
			// AwakeFromNib.
			Initialize ();
		}

		[Export("initWithCoder:")]
		public TotalAdjustCtrlController (NSCoder coder) : base(coder)
		{
			Initialize ();
		}

		public TotalAdjustCtrlController () : base("TotalAdjustCtrl", NSBundle.MainBundle)
		{
			Initialize ();
		}

		void Initialize ()
		{
		}
		#endregion

		//strongly typed view accessor
		public new TotalAdjustCtrl View {
			get {
				// The nib's root view must be a TotalAdjustCtrl, or this cast throws.
				return (TotalAdjustCtrl)base.View;
			}
		}

		#region Initialize IBOutlet
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// 露出スライダーの設定を行います
			if (sliderExposure != null) {
				// setupSlider gets the controller field by ref and fills it from the outlet and a
				// text id. The handler is then attached to that controller, and the outlet is
				// disposed and nulled, so afterwards the slider is reached only through its
				// controller. The same pattern repeats for the other six sliders.
				setupSlider (sliderExposure, ref sliderExposureController, "E_STR_ADJ_ADJUST_EXPOSURE"); // IDS_EXPOSURE
				sliderExposureController.SliderValueChanged += HandleSliderValueChanged;
				sliderExposure.Dispose ();
				sliderExposure = null;
			}

			// コントラストスライダーの設定を行います
			if (sliderContrast != null) {
				setupSlider (sliderContrast, ref sliderContrastController, "E_STR_ADJ_ADJUST_CONTRUST"); // IDS_CONTRAST
				sliderContrastController.SliderValueChanged += HandleSliderValueChanged;
				sliderContrast.Dispose ();
				sliderContrast = null;
			}

			// シャドースライダーの設定を行います
			if (sliderShadow != null) {
				setupSlider (sliderShadow, ref sliderShadowController, "E_STR_ADJ_ADJUST_SHADOW"); // IDS_SHADOW
				sliderShadowController.SliderValueChanged += HandleSliderValueChanged;
				sliderShadow.Dispose ();
				sliderShadow = null;
			}

			// ハイライトスライダーの設定を行います
			if (sliderHighlight != null) {
				setupSlider (sliderHighlight, ref sliderHighlightController, "E_STR_ADJ_ADJUST_HILIGHT"); // IDS_HIGHLIGHT
				sliderHighlightController.SliderValueChanged += HandleSliderValueChanged;
				sliderHighlight.Dispose ();
				sliderHighlight = null;
			}

			// インテンシティースライダーの設定を行います
			if (sliderIntensity != null) {
				setupSlider (sliderIntensity, ref sliderIntensityController, "E_STR_ADJ_ADJUST_SATURATION"); // IDS_SATURATION
				sliderIntensityController.SliderValueChanged += HandleSliderValueChanged;
				sliderIntensity.Dispose ();
				sliderIntensity = null;
			}

			// シャープネススライダーの設定を行います
			if (sliderSharpness != null) {
				setupSlider (sliderSharpness, ref sliderSharpnessController, "E_STR_ADJ_ADJUST_SHARPNESS"); // IDS_SHARPNESS
				sliderSharpnessController.SliderValueChanged += HandleSliderValueChanged;
				sliderSharpness.Dispose ();
				sliderSharpness = null;
			}

			// X3F FilLightスライダーの設定を行います
			if (sliderX3F != null) {
				setupSlider (sliderX3F, ref sliderX3FController, "E_STR_ADJ_ADJUST_X3FFILLLIGHT"); // IDS_X3F_FILL_LIGHT
				sliderX3FController.SliderValueChanged += HandleSliderValueChanged;
				sliderX3F.Dispose ();
				sliderX3F = null;
			}

			// アプリケーションデリゲート
			var oAppDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;

			// 色サンプラー アクティブボタン
			oAppDelegate.SetupButtonImage (btnLAE, "LAE_OffStay.png",
				"LAE_OffRollOver.png",
				"LAE_OnStay.png",
				"LAE_Unactive.png");
			// A second image set is registered for the LAE button's on state, so both states of
			// the toggle have images.
			oAppDelegate.SetupButtonImageOn (btnLAE, "LAE_OnStay.png", "LAE_OnRollOver.png", "LAE_OffStay.png");
			// リセットボタン
			oAppDelegate.SetupButtonImage (btnReset, "Universal_Btn_stay108.png",
				"Universal_Btn_rollover108.png",
				"Universal_Btn_click108.png", "");

			// These handlers are attached without null checks, so btnLAE, btnReset and chkHCP must
			// be connected in the nib; Dispose removes the same three handlers.
			btnLAE.Activated += HandlePickerActivated;
			btnReset.Activated += HandleResetActivated;
			chkHCP.Activated += HandleStateChanged;

			// X3Fのホバートークを追加
			var x3FStringTxt = Utility.GetStringTxt4Control (StringTextEnums.E_TextId_X3F.ToString ());
			// This needs the sharpness and X3F controllers created above. The sharpness slider's
			// view gets the E_TextId_X3F text and the X3F slider's view gets the
			// E_TextId_FILLLIGHT text.
			sliderSharpnessController.View.ToolTip = x3FStringTxt.Text;

			// FillLightのホバートークを追加
			var FillLightStringTxt = Utility.GetStringTxt4Control (StringTextEnums.E_TextId_FILLLIGHT.ToString ());
			sliderX3FController.View.ToolTip = FillLightStringTxt.Text;
			NSUtility.SetupResourceTxt (View.Subviews);
		}
		#endregion

		#region Cleanup
		protected override void Dispose(bool disposing)
		{
			// Each slider controller is unhooked from HandleSliderValueChanged, its view is
			// removed from its superview, and then it is disposed and cleared. The null check
			// skips a controller that AwakeFromNib never created.
			if (sliderExposureController != null) {
				sliderExposureController.SliderValueChanged -= HandleSliderValueChanged;
				sliderExposureController.View.RemoveFromSuperview ();
				sliderExposureController.Dispose ();
				sliderExposureController = null;
			}
			if (sliderContrastController != null) {
				sliderContrastController.SliderValueChanged -= HandleSliderValueChanged;
				sliderContrastController.View.RemoveFromSuperview ();
				sliderContrastController.Dispose ();
				sliderContrastController = null;
			}
			if (sliderShadowController != null) {
				sliderShadowController.SliderValueChanged -= HandleSliderValueChanged;
				sliderShadowController.View.RemoveFromSuperview ();
				sliderShadowController.Dispose ();
				sliderShadowController = null;
			}
			if (sliderHighlightController != null) {
				sliderHighlightController.SliderValueChanged -= HandleSliderValueChanged;
				sliderHighlightController.View.RemoveFromSuperview ();
				sliderHighlightController.Dispose ();
				sliderHighlightController = null;
			}
			if (sliderIntensityController != null) {
				sliderIntensityController.SliderValueChanged -= HandleSliderValueChanged;
				sliderIntensityController.View.RemoveFromSuperview ();
				sliderIntensityController.Dispose ();
				sliderIntensityController = null;
			}
			if (sliderSharpnessController != null) {
				sliderSharpnessController.SliderValueChanged -= HandleSliderValueChanged;
				sliderSharpnessController.View.RemoveFromSuperview ();
				sliderSharpnessController.Dispose ();
				sliderSharpnessController = null;
			}
			if (sliderX3FController != null) {
				sliderX3FController.SliderValueChanged -= HandleSliderValueChanged;
				sliderX3FController.View.RemoveFromSuperview ();
				sliderX3FController.Dispose ();
				sliderX3FController = null;
			}

			// The button and check box handlers must come off before ReleaseDesignerOutlets
			// disposes and nulls these outlets; after that the references are gone.
			btnLAE.Activated -= HandlePickerActivated;
			btnReset.Activated -= HandleResetActivated;
			chkHCP.Activated -= HandleStateChanged;
			View.Dispose ();
			ReleaseDesignerOutlets ();

			// Base disposal runs last, after the slider controllers, the view and the outlets are
			// released.
			base.Dispose (disposing);
		}
		#endregion

		/// <summary> ボタンを非表示に設定可能か確認を行います(連写を想定) </summary>
		public Boolean BatchDisplay {
			protected get {
				// The LAE button's hidden state doubles as the batch flag: while it is hidden,
				// HandleResetActivated forces a zero reset regardless of the preference.
				return btnLAE.Hidden;
			}
			set {
				btnLAE.Hidden = value;
			}
		}

		/// <summary> ルーペロックアクティブかどうかを制御を行います </summary>
		private Boolean m_bLoupeLockActive = false;
		public Boolean LoupeLockActive { 
			private get {
				return m_bLoupeLockActive;
			}
			set {
				// Only a real change re-evaluates the picker button, so setting the same value
				// twice does nothing.
				if (m_bLoupeLockActive != value) {
					m_bLoupeLockActive = value;
					updatePickerBtn ();
				}
			}
		}

		/// <summary> ピッカーボタンの状態の更新を行います </summary>
		protected void updatePickerBtn()
		{
			// The LAE button is enabled only when CapabilityData marked the picker valid and the
			// loupe lock is off; before any CapabilityData call, m_bPickerValid is false and the
			// button stays disabled.
			btnLAE.Enabled = m_bPickerValid && !LoupeLockActive;
		}

		/// <summary> ハイカラをオンでき操作可能か確認を行います </summary>
		public Boolean HCPEnabled {
			protected get {
				return chkHCP.Enabled;
			}
			set {
				chkHCP.Enabled = value;
			}
		}

		/// <summary> ハイカラをオンにしたかどうか確認を行います </summary>
		public NSCellStateValue HCPState {
			protected get {
				return chkHCP.State;
			}
			set {
				chkHCP.State = value;
			}
		}

		/// <summary> Capability より取得したデータを反映します </summary>
		public virtual void CapabilityData (ClassDllCapabilityData value)
		{
			// スライダーに Capability のデータを設定します
			if (value.srExposureColorMax.slNum != 0 ||
				value.srExposureColorMin.slNum != 0 ||
				value.srExposureColorStep.slNum != 0) {
				// A range is taken from the capability only when at least one of max, min and step
				// is non-zero; when all three are zero, the slider keeps its previous range. The
				// tick count is the number of steps plus one: for example, max 6, min -6 and step
				// 2 give (6 - (-6)) / 2 + 1 = 7 ticks.
				sliderExposureController.MaxValue = value.srExposureColorMax.slNum;
				sliderExposureController.MinValue = value.srExposureColorMin.slNum;
				sliderExposureController.TickMarksCount = (value.srExposureColorMax.slNum - value.srExposureColorMin.slNum) / value.srExposureColorStep.slNum + 1;
			}

			if (value.srContrastColorMax.slNum != 0 ||
				value.srContrastColorMin.slNum != 0 ||
				value.srContrastColorStep.slNum != 0) {
				sliderContrastController.MaxValue = value.srContrastColorMax.slNum;
				sliderContrastController.MinValue = value.srContrastColorMin.slNum;
				sliderContrastController.TickMarksCount = (value.srContrastColorMax.slNum - value.srContrastColorMin.slNum) / value.srContrastColorStep.slNum + 1;
			}

			if (value.srShadowColorMax.slNum != 0 ||
				value.srShadowColorMin.slNum != 0 ||
				value.srShadowColorStep.slNum != 0) {
				sliderShadowController.MaxValue = value.srShadowColorMax.slNum;
				sliderShadowController.MinValue = value.srShadowColorMin.slNum;
				sliderShadowController.TickMarksCount = (value.srShadowColorMax.slNum - value.srShadowColorMin.slNum) / value.srShadowColorStep.slNum + 1;
			}

			if (value.srHighlightColorMax.slNum != 0 ||
				value.srHighlightColorMin.slNum != 0 ||
				value.srHighlightColorStep.slNum != 0) {
				sliderHighlightController.MaxValue = value.srHighlightColorMax.slNum;
				sliderHighlightController.MinValue = value.srHighlightColorMin.slNum;
				sliderHighlightController.TickMarksCount = (value.srHighlightColorMax.slNum - value.srHighlightColorMin.slNum) / value.srHighlightColorStep.slNum + 1;
			}

			if (value.srSaturationColorMax.slNum != 0 ||
				value.srSaturationColorMin.slNum != 0 ||
				value.srSaturationColorStep.slNum != 0) {
				sliderIntensityController.MaxValue = value.srSaturationColorMax.slNum;
				sliderIntensityController.MinValue = value.srSaturationColorMin.slNum;
				sliderIntensityController.TickMarksCount = (value.srSaturationColorMax.slNum - value.srSaturationColorMin.slNum) / value.srSaturationColorStep.slNum + 1;
			}

			if (value.srSharpnessColorMax.slNum != 0 ||
				value.srSharpnessColorMin.slNum != 0 ||
				value.srSharpnessColorStep.slNum != 0) {
				sliderSharpnessController.MaxValue = value.srSharpnessColorMax.slNum;
				sliderSharpnessController.MinValue = value.srSharpnessColorMin.slNum;
				sliderSharpnessController.TickMarksCount = (value.srSharpnessColorMax.slNum - value.srSharpnessColorMin.slNum) / value.srSharpnessColorStep.slNum + 1;
			}

			if (value.srX3FillLightColorMax.slNum != 0 ||
				value.srX3FillLightColorMin.slNum != 0 ||
				value.srX3FillLightColorStep.slNum != 0) {
				sliderX3FController.MaxValue = value.srX3FillLightColorMax.slNum;
				sliderX3FController.MinValue = value.srX3FillLightColorMin.slNum;
				sliderX3FController.TickMarksCount = (value.srX3FillLightColorMax.slNum - value.srX3FillLightColorMin.slNum) / value.srX3FillLightColorStep.slNum + 1;

			}

			// Picker validity comes from the capability and is applied at once, combined with the
			// current loupe lock state.
			m_bPickerValid = value.IsSpecialUiColorExposure ();
			updatePickerBtn ();
		}

		/// <summary> 調整画像パラメータのセットを行います </summary>
		protected Boolean m_bPickerValid = false;
		/// <summary>
		/// Returns true if at least one slider, or the HCP box, has its field present in value.
		/// Each if first assigns Enabled from the presence test and then branches on it. A slider
		/// whose field is absent is therefore disabled and keeps its old Den, value and Id.
		/// HandleSliderValueChanged later reports the Id stamped here.
		/// </summary>
		public virtual Boolean AdjustParams (ClassAdjustmentParameters value)
		{
			var bSupported = false;

			// 露出量
			if (sliderExposureController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_COLOR_EXPOSURE)) {
				// Den, IntValue and Id are all taken from the same parameter field (slDen, slNum
				// and the matching enum value).
				sliderExposureController.Den = value.srExposureColor.slDen;
				sliderExposureController.IntValue = value.srExposureColor.slNum;
				sliderExposureController.Id = EAdjustmentParameters.E_COLOR_EXPOSURE;
				bSupported = true;
			}

			// コントラスト
			if (sliderContrastController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_COLOR_CONTRAST_LEVEL)) {
				sliderContrastController.Den = value.srContrastColor.slDen;
				sliderContrastController.IntValue = value.srContrastColor.slNum;
				sliderContrastController.Id = EAdjustmentParameters.E_COLOR_CONTRAST_LEVEL;
				bSupported = true;
			}

			// シャドー補正
			if (sliderShadowController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_COLOR_SHADOW)) {
				sliderShadowController.Den = value.srShadowColor.slDen;
				sliderShadowController.IntValue = value.srShadowColor.slNum;
				sliderShadowController.Id = EAdjustmentParameters.E_COLOR_SHADOW;
				bSupported = true;
			}

			// ハイライト補正
			if (sliderHighlightController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_COLOR_HIGHLIGHT)) {
				sliderHighlightController.Den = value.srHighlightColor.slDen;
				sliderHighlightController.IntValue = value.srHighlightColor.slNum;
				sliderHighlightController.Id = EAdjustmentParameters.E_COLOR_HIGHLIGHT;
				bSupported = true;
			}

			// 彩度補正
			if (sliderIntensityController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_COLOR_SATURATION)) {
				sliderIntensityController.Den = value.srSaturationColor.slDen;
				sliderIntensityController.IntValue = value.srSaturationColor.slNum;
				sliderIntensityController.Id = EAdjustmentParameters.E_COLOR_SATURATION;
				bSupported = true;
			}

			// シャープネス補正
			if (sliderSharpnessController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_COLOR_SHARPNESS)) {
				sliderSharpnessController.Den = value.srSharpnessColor.slDen;
				sliderSharpnessController.IntValue = value.srSharpnessColor.slNum;
				sliderSharpnessController.Id = EAdjustmentParameters.E_COLOR_SHARPNESS;
				bSupported = true;
			}

			// X3F FillLight
			if (sliderX3FController.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_COLOR_X3F_FILLLIGHT)) {
				sliderX3FController.Den = value.srX3FillLightColor.slDen;
				sliderX3FController.IntValue = value.srX3FillLightColor.slNum;
				sliderX3FController.Id = EAdjustmentParameters.E_COLOR_X3F_FILLLIGHT;
				bSupported = true;
			}

			// ハイカラ色補正 イネーブルは、ここで制御しない。Enable件が変化してからコールバックする。そのため、Supported件だけ返却する。
			if (isEnable) {
				// The HCP box is touched only when setHCPEnabled last received true. Then its
				// enabled state follows the presence of E_HCP, its state follows
				// bColorHPCorrectionSwitch, and m_chkId is set for HandleStateChanged. When
				// isEnable is false, the box is disabled and does not count toward the returned
				// value.
				if (HCPEnabled = SetAdjustmentParameters.IsFieldPresentsOrg (value, EAdjustmentParameters.E_HCP)) {
					HCPState = (value.bColorHPCorrectionSwitch ? NSCellStateValue.On : NSCellStateValue.Off);
					m_chkId = EAdjustmentParameters.E_HCP;
					bSupported = true;
				}
			} else {
				// ビューアが遅延動作して、動作中に表示エリアチェンジで落ちていた
				HCPEnabled = false;
			}
			return bSupported;
		}

		/// <summary> ピッカーの更新を行います </summary>
		public virtual void UpdatedPickerMode (E_SELF_ADJ newMode)
		{
			// The LAE button shows on only for single-point adjustment; every other mode turns it
			// off.
			UpdateLAESatte ((newMode == E_SELF_ADJ.ESA_SINGLE_POINT_ADJ) ? NSCellStateValue.On : NSCellStateValue.Off);

		}

		/// <summary> Lamp in Auto の状態を更新します </summary>
		protected void UpdateLAESatte (NSCellStateValue state)
		{
			btnLAE.State = state;
		}

		// 桁を変更したスライダーのValueChangedイベントを変換し、様式変更イベントを発火
		protected void HandleSliderValueChanged (object sender, EventArgs e)
		{
			// Expects sender to be a CtmMultiSliderController. It reports the Id stamped by
			// AdjustParams and the controller's IntValue at the moment of the call.
			if (AdjustParamChanged != null) {
				var oCtrl = sender as CtmMultiSliderController;
				var oNew = new AdjustChangeParam ();
				oNew.iValue = oCtrl.IntValue;
				AdjustParamChanged (oCtrl.Id, oNew);
			}
		}

		// ボタンをアクティベートしてイベント発火
		protected virtual void HandlePickerActivated (object sender, EventArgs e)
		{
			// Picker clicks are not raised as AdjustParamChanged. They go to the active review
			// window with single-point mode and the button's state after the click.
			var ctlR = NSApplication.SharedApplication.Delegate as AppDelegate;
			// メインウィンドウ
			var mainWin = ctlR.GetActiveReveiwWindow ();
			// 色サンプラー アクティブボタン
			var btn = sender as NSButton;
			mainWin.HandlePickerClicked (E_SELF_ADJ.ESA_SINGLE_POINT_ADJ, btn.State);
		}

		// ボタンをアクティベートしてイベント発火
		protected virtual void HandleResetActivated (object sender, EventArgs e)
		{
			// デフォルト値にリセット
			var eResetMode = CommonPreference.eResetMode;
			// 強制的に0リセット
			if (BatchDisplay) {
				// While the LAE button is hidden, the preference is overridden and every enabled
				// slider is reset to zero.
				eResetMode = EPaletteReset.E_PALETTE_RESET_0_RESET;
			}

			// Only the camera and zero modes are handled; any other preference value leaves the
			// sliders unchanged. In both modes disabled sliders are skipped, and each changed
			// slider is reported on its own, so listeners can receive up to seven events, one per
			// slider.
			switch (eResetMode) {
			case EPaletteReset.E_PALETTE_RESET_CAMERA:
				{
					// Camera reset values are read from the active review window's
					// AdjustParamCaptReset, using the same fields that AdjustParams reads for each
					// slider.
					var ctlRev = ((AppDelegate)NSApplication.
						SharedApplication.Delegate).GetActiveReveiwWindow ();

                    // 色相調整 コントラスト
                    if (sliderContrastController.Enabled)
                    {
                        sliderContrastController.IntValue = ctlRev.AdjustParamCaptReset.srContrastColor.slNum;
                        // Calling the handler directly reports the new value with the controller
                        // as sender; the null event args are not read by the handler.
                        HandleSliderValueChanged(sliderContrastController, null);
                    }
                    // 色相調整 シャドー
                    if (sliderShadowController.Enabled)
                    {
                        sliderShadowController.IntValue = ctlRev.AdjustParamCaptReset.srShadowColor.slNum;
                        HandleSliderValueChanged(sliderShadowController, null);
                    }
                    // 色相調整 ハイライト
                    if (sliderHighlightController.Enabled)
                    {
                        sliderHighlightController.IntValue = ctlRev.AdjustParamCaptReset.srHighlightColor.slNum;
                        HandleSliderValueChanged(sliderHighlightController, null);
                    }
                    // 色相調整 彩度
                    if (sliderIntensityController.Enabled)
                    {
                        sliderIntensityController.IntValue = ctlRev.AdjustParamCaptReset.srSaturationColor.slNum;
                        HandleSliderValueChanged(sliderIntensityController, null);
                    }
                    // 色相調整 シャープネス
                    if (sliderSharpnessController.Enabled)
                    {
                        sliderSharpnessController.IntValue = ctlRev.AdjustParamCaptReset.srSharpnessColor.slNum;
                        HandleSliderValueChanged(sliderSharpnessController, null);
                    }
                    // 色相調整 露出量
                    if (sliderExposureController.Enabled)
                    {
                        sliderExposureController.IntValue = ctlRev.AdjustParamCaptReset.srExposureColor.slNum;
                        HandleSliderValueChanged(sliderExposureController, null);
                    }
                    // 色相調整 X3F FillLight
                    if (sliderX3FController.Enabled)
                    {
                        sliderX3FController.IntValue = ctlRev.AdjustParamCaptReset.srX3FillLightColor.slNum;
                        HandleSliderValueChanged(sliderX3FController, null);
                    }
				}
				break;
			case EPaletteReset.E_PALETTE_RESET_0_RESET:
				{
					// 色相調整 コントラスト
                    if (sliderContrastController.Enabled)
                    {
                        // Zero is written as the raw IntValue, whatever Den the slider holds.
                        sliderContrastController.IntValue = 0;
                        HandleSliderValueChanged(sliderContrastController, null);
                    }
					// 色相調整 シャドー
                    if (sliderShadowController.Enabled)
                    {
                        sliderShadowController.IntValue = 0;
                        HandleSliderValueChanged(sliderShadowController, null);
                    }
					// 色相調整 ハイライト
                    if (sliderHighlightController.Enabled)
                    {
                        sliderHighlightController.IntValue = 0;
                        HandleSliderValueChanged(sliderHighlightController, null);
                    }
					// 色相調整 彩度
                    if (sliderIntensityController.Enabled)
                    {
                        sliderIntensityController.IntValue = 0;
                        HandleSliderValueChanged(sliderIntensityController, null);
                    }
					// 色相調整 シャープネス
                    if (sliderSharpnessController.Enabled)
                    {
                        sliderSharpnessController.IntValue = 0;
                        HandleSliderValueChanged(sliderSharpnessController, null);
                    }
					// 色相調整 露出量
                    if (sliderExposureController.Enabled)
                    {
                        sliderExposureController.IntValue = 0;
                        HandleSliderValueChanged(sliderExposureController, null);
                    }
					// 色相調整 X3F FillLight
                    if (sliderX3FController.Enabled)
                    {
                        sliderX3FController.IntValue = 0;
                        HandleSliderValueChanged(sliderX3FController, null);
                    }
				}
				break;
			}
		}

		private void HandleStateChanged (object sender, EventArgs e)
		{
			// Reports the check box state as bValue under m_chkId. AdjustParams sets m_chkId to
			// E_HCP only when that field is present; until then it holds the enum's default value.
			if (AdjustParamChanged != null) {
				var oCtrl = sender as NSButton;
				var oNew = new AdjustChangeParam ();
				oNew.bValue = (oCtrl.State == NSCellStateValue.On) ? true : false;
				AdjustParamChanged (m_chkId, oNew);
			}
		}

		/// <summary>ハイカラチェックボックスを使えるようにする</summary>
		public void setHCPEnabled(bool enable){
			// Besides setting the box's enabled state, this stores the flag that AdjustParams
			// checks before it updates the HCP box.
			chkHCP.Enabled = enable;
			isEnable = enable;
		}
		#region Private Fieid
		/// <summary> イベント発火用の利用フィールド </summary>
		protected EAdjustmentParameters m_chkId;
		/// <summary>
		/// Starts false, so AdjustParams keeps the HCP box disabled until setHCPEnabled is called
		/// with true.
		/// </summary>
		protected Boolean isEnable = false;
		#endregion
	}
}
