/*
 * Builds a tool strip from a three-button radio cell (horizon3), a setting-name selector
 * (sppaSelector), a button (btn) and a handler box. Write-only properties push mode, section,
 * name-list and enablement settings into these child controls. Events from the children are
 * re-raised as this control's own events, so owners subscribe here and never to the children.
 * OnHandlerChanged sets the lifetime: attaching a platform handler subscribes to the child events
 * through AwakeFromNib, and detaching removes the subscriptions through Dispose.
 * ActiveMatrixChanged4RvToolCtrl refreshes button opacity from the control's RvDisp and then
 * refreshes the handler box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Ui.Common;

using Platform;

using Color           = Microsoft.Maui.Graphics.Color;
using Rect            = Microsoft.Maui.Graphics.Rect;
using LanveNor.Ui.View;
using LanveNor.DataManager;

using LanveNor.Ui.Forms;
using LanveNor.Ui.Forms.ReviewWindow;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Control;

#region サポートクラス
#endregion


/// <summary>
/// レビューウィンドウツールコントロールアイコン表示用ユーザコントロールです.
/// <para>
/// ※ ２～３個のCtmOvalRadioButtonと各種ボタン用ドローイング・モデルを保持します。
/// </para>
/// </summary>
	public partial class CtmRvToolCtrl : ContentView
	{
		#region プロパティ

		/// <summary>
		/// ボタンクローズイベントハンドラです.
		/// </summary>
		public event EventHandler? HandleButtonActivatedPlus;

		/// <summary>
		/// ボタンクローズイベントハンドラです.
		/// </summary>
		public event EventHandler? HandleButtonActivatedMinus;

		/// <summary>
		/// ボタンクローズイベントハンドラです.
		/// </summary>
		public event EventHandler? HandleButtonMouseDown;

		/// <summary>
		/// フィルタ選択変更イベントハンドラです.
		/// </summary>
		internal event EventHandler? FilterModeChanged;

		/// <summary>
		/// ボタン押下イベントハンドラです.
		/// </summary>
		internal event EventHandler? BtnClicked;

		/// <summary>
		/// 「コピーリスト」・「ディベロップ」設定リスト選択変更イベントハンドラです.
		/// </summary>
		internal event EventHandler? LstChanged;

		/// <summary>
		/// SS/PPAブロック切替イベントハンドラです.
		/// </summary>
		internal event EventHandler? SectionChanged;

		/// <summary>
		/// 表示タイプ設定です.
		/// </summary>
		public CtmHorizon3RadioButtonCell.Type DisplayType
		{
			set
			{
				// The type is stored on horizon3 first, and the switch reads it back from there.
				// FILTER_MODE sets the button strings and enables only the first button.
				// PLUS_MINUS and ZOOM enable all three buttons. Any other type leaves the current
				// enabled pattern unchanged.
				this.horizon3.DisplayType = value;
				switch (this.horizon3.DisplayType)
				{
				case CtmHorizon3RadioButtonCell.Type.FILTER_MODE:
					horizon3.ButtonsStrc = Lang.Strc(VRev.AppBar.HISTOGRAM.COPY);
					horizon3.ButtonsEnabled = new bool[]{true, false, false};
					break;

				case CtmHorizon3RadioButtonCell.Type.PLUS_MINUS:
				case CtmHorizon3RadioButtonCell.Type.ZOOM:
					horizon3.ButtonsEnabled = new bool[]{true, true, true};
					break;
				}
			}
		}

		/// <summary>
		/// アイコンの表示サイズです.
		/// </summary>
		public ECharIconSize displaySize
		{
			set
			{
				// The work is done in updateSize; only SMALL and LARGE change anything.
				this.updateSize(value);
			}
		}

		/// <summary>
		/// X3Fファイルの操作有効・無効を設定します.
		/// </summary>
		public bool X3fSaveButtonEnabled
		{
			set
			{
				this.handlerBox.X3fSaveButtonEnabled = value;
			}
		}

		/// <summary>
		/// データが初期化されたかどうか取得・設定します。
		/// </summary>
		public bool bInitialized
		{
			set
			{
				handlerBox.bInitialized = value;
			}
		}

		/// <summary>
		/// フィルタ選択位置です.
		/// </summary>
		public EmFilterMode FilterMode
		{
			set
			{
				// The enum's numeric value is used directly as the button index, so a mode whose
				// value is 1 selects the second button in horizon3.
				horizon3.SelectedIndex = (int)value;
			}
	    }

		/// <summary>
		/// コピーリストの設定名称リストを取得・設定します。
		/// </summary>
		public List<string> NameList
		{
			set
			{
				// items is assumed to be non-null. The list is cleared and refilled in the given
				// order. An empty list leaves the selector with no entries, and a null list throws
				// in the foreach after the clear.
				sppaSelector.items!.Clear();
				foreach (string str in value)
				{
					sppaSelector.items.Add(str);
				}
			}
		}

		/// <summary>
	    /// 選択している設定名称を取得・設定します。
	    /// </summary>
		public string SelectedName
		{
			set
			{
				sppaSelector.SelectedTextValue = value;
			}
		}

		/// <summary>
		/// 設定対象のSPPAを指定します。
		/// </summary>
		public E_SPPA_SELECT_GROUP eSppaSection
		{
			set
			{
				// The section is handed to the selector before anything else. SS enables only the
				// third button and PPA only the second. Any other value keeps the previous
				// pattern.
				sppaSelector.eSppaSection = value;

				switch (value)
				{
					case E_SPPA_SELECT_GROUP.SECTION_SS:
						horizon3.ButtonsEnabled = new bool[] {false, false, true};
						break;

					case E_SPPA_SELECT_GROUP.SECTION_PPA:
						horizon3.ButtonsEnabled = new bool[] { false, true, false };
						break;
				}

				// With no palette process active, both controls are enabled. States that sort at
				// or below COPY_LIST enable horizon3 only when the section equals SPPA.subjectType
				// and keep the selector disabled. Any later state disables both.
				if (CP.AdjustPaletteState != EPaletteProcessMode.NONE)
				{
					if (CP.AdjustPaletteState <= EPaletteProcessMode.COPY_LIST)
					{
						horizon3.IsEnabled = (value == SPPA.subjectType);
						sppaSelector.IsEnabled = false;
					}
					else
					{
						horizon3.IsEnabled = false;
						sppaSelector.IsEnabled = false;
					}
				}
				else
				{
					horizon3.IsEnabled = true;
					sppaSelector.IsEnabled = true;
				}
			}
		}

		/// <summary>
		/// モノクロモードの設定です。
		/// </summary>
		public bool MonoMode
		{
			set
			{
				if (value)
				{
					// GetSelectButtonIndex returns -1 when the PPA button is absent, so setting
					// MonoMode to true twice removes at most one button.
					int index = horizon3.GetSelectButtonIndex((int)EmFilterMode.PPA);
					if (index != -1)
					{
						horizon3.RemoveAt(index);
					}
				}
				else
				{
					// The button is reinserted only when it is absent, so repeated false settings
					// never create duplicates. It goes back at the position equal to PPA's enum
					// value, with no images, a two-element all-false flag array and the PPA label.
					if (horizon3.GetSelectButtonIndex((int)EmFilterMode.PPA) == -1)
					{
						horizon3.Insert((int)EmFilterMode.PPA,
							new CtmHorizon3RadioButtonCellItem(
									(int)EmFilterMode.PPA,
									new ImageSource[0],
									new ImageSource[] {
									},  new bool[2],
									    Lang.Strc(VRev.AppBar.HISTOGRAM.PPA)
							)
						);
					}
				}
			}
		}

		/// <summary>
		/// 処理モードを取得・設定します．
		/// </summary>
		public EPaletteProcessMode ProcessMode
		{
			set
			{
				// horizon3 is enabled only in NONE mode. The selector is disabled for every mode,
				// including NONE.
				this.horizon3.IsEnabled = (value == EPaletteProcessMode.NONE);
				this.sppaSelector.IsEnabled = false;
			}
		}

		/// <summary>
		/// 入力コントロールの有効無効、及び薄く見せるかを設定します．
		/// </summary>
		public new bool Enabled
		{
			set
			{
				// Only the two child controls are affected; btn keeps its own enabled state.
				this.horizon3.Enabled = value;
				this.sppaSelector.Enabled = value;
			}
		}

		#endregion プロパティ

		#region メソッド

		#region CtmRvToolCtrl

		/// <summary>
		/// CtmRvToolCtrlのインスタンス・コンストラクターです.
		/// </summary>
		public CtmRvToolCtrl()
		{
			// Only the XAML children are built here; event subscriptions wait until a handler is
			// attached.
			InitializeComponent();
		}
		#endregion CtmRvToolCtrl

		#region Initialize

		/// <summary>
		/// 初期化を実行します.
		/// </summary>
		private void Initialize()
		{
		}

		#endregion Initialize

		#region AwakeFromNib

		/// <summary>
		/// 各コンポーネントに対するハンドラを結合します．
		/// </summary>
		public void AwakeFromNib()
		{
			// チェックの変化に応じたメソッドを指定
			this.btn.Activated += HandleBtnActivated;

			// ボタンが押された時のイベントハンドラを登録する
			this.btn.MouseDown += Handle3ButtonMouseDown;

			// Both child controls feed the same two handlers. A selection change in either one
			// raises SectionChanged and then FilterModeChanged, in subscription order.
			this.horizon3.SelectionChanged += HandleRadioSelectionChanged;
			this.horizon3.SelectionChanged += HandleSelectionChanged;

			sppaSelector.SelectionChanged += HandleRadioSelectionChanged;
			sppaSelector.SelectionChanged += HandleSelectionChanged;
		}


		#endregion AwakeFromNib
		#region OnHandlerChanged

		/// <summary>
		/// HandlerChangedイベントハンドラです.
		/// </summary>
		/// <param name="evt">イベントオブジェクトです.</param>
		public void OnHandlerChanged(object? sender, EventArgs evt)
		{
			if (this.Handler != null)
			{
				// When the handler is removed the control is detaching, so subscriptions are
				// dropped; the disposing argument is not read by Dispose. AwakeFromNib adds
				// handlers without removing them first, so it relies on this method alternating it
				// with Dispose; two attaches in a row would make every event fire twice.
				this.AwakeFromNib();
			}
			else
			{
				this.Dispose(false);
			}
		}

		#endregion OnHandlerChanged

		#region KeyDown

		/// <summary>
	    /// キーが押された場合のメソッドです。
	    /// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
		/// <param name="evt">イベントデータです.</param>
		/// <param name="ret">処理結果です.</param>
		public void KeyDown(object? sender, KeyEventArgs evt, ref bool ret)
		{
			if (handlerBox != null)
			{
				// When handlerBox is null, the key is not handled and ret keeps the caller's
				// value.
				handlerBox.KeyDown(sender, evt, ref ret);
			}
		}

		#endregion KeyDown

		#region ActiveMatrixChanged4RvToolCtrl

		/// <summary>
		/// アクティブなマトリクスの変更に合わせてボタンの表示状態を更新します.
		/// </summary>
		public void ActiveMatrixChanged4RvToolCtrl()
		{
			// Opacity is refreshed before the handler box updates its own active state.
			updateButton();
			updateOwnActive();
		}

		#endregion ActiveMatrixChanged4RvToolCtrl

		#region Dispose

		/// <summary>
		/// これ以上使われないマネージリソースを解放します.
		/// </summary>
		/// <param name="disposing">マネージリソースを解放するかどうか</param>
		protected void Dispose(bool disposing)
		{
			// Each handler AwakeFromNib adds is removed here. Removing a handler that was never
			// added does nothing in C#, so a detach before any attach does no harm.
			this.btn.Activated -= HandleBtnActivated;
			this.btn.MouseDown -= Handle3ButtonMouseDown;

			this.horizon3.SelectionChanged -= HandleRadioSelectionChanged;
			this.horizon3.SelectionChanged -= HandleSelectionChanged;

			sppaSelector.SelectionChanged -= HandleRadioSelectionChanged;
			sppaSelector.SelectionChanged -= HandleSelectionChanged;
		}

		#endregion Dispose

		#region updateButton

		/// <summary>
		/// Freezed画像に対応した透明度で表示します.
		/// </summary>
		private void updateButton()
		{
			// All values come from the freezed-state settings of the RvDisp that belongs to this
			// control.
			RvDisp rvDisp = RvDispMA.GetRvDisp(this);
			RvDisp.ToolCtrlStrc ctrlFreezedStrc = rvDisp.ctrlFreezedStrc;
			// When rvWockInactives is 2, all four opacities are forced to 0 and Darken is set to
			// true; otherwise each opacity is taken from ctrlFreezedStrc unchanged.
			double opaqueLeftMinus  = (MtblForm.rvWockInactives == 2) ? 0 : ctrlFreezedStrc.opaqueLeftMinus;
			double opaqueLeftInput  = (MtblForm.rvWockInactives == 2) ? 0 : ctrlFreezedStrc.opaqueLeftInput;
			double opaqueRightInput = (MtblForm.rvWockInactives == 2) ? 0 : ctrlFreezedStrc.opaqueRightInput;
			double opaqueRightPlus  = (MtblForm.rvWockInactives == 2) ? 0 : ctrlFreezedStrc.opaqueRightPlus;

			// ３ユーザコントロール
			btn.erButton0.DisplayType   = ctrlFreezedStrc.DisplayType;
			// Both inner buttons get identical DisplayType, Sender and ControlDirKey values; only
			// their opacity differs.
			btn.erButton0.Sender        = ctrlFreezedStrc.Sender;
			btn.erButton0.ControlDirKey = ctrlFreezedStrc.ControlDirKey;

			btn.erButton1.DisplayType   = ctrlFreezedStrc.DisplayType;
			btn.erButton1.Sender        = ctrlFreezedStrc.Sender;
			btn.erButton1.ControlDirKey = ctrlFreezedStrc.ControlDirKey;

			// Mapping: left-minus goes to the button, left-input to erButton0, right-input to
			// erButton1, and right-plus to the text.
			btn.buttonOpaque     = opaqueLeftMinus;
			btn.erButton0.Opaque = opaqueLeftInput;
			btn.erButton1.Opaque = opaqueRightInput;
			btn.textOpaque       = opaqueRightPlus;

			// Darken is true exactly in the case where all opacities were zeroed above.
			btn.Darken = MtblForm.rvWockInactives == 2; ;
	}
	#endregion updateButton

	#region updateSize

	/// <summary>
	/// アイコンの表示サイズを変更します.
	/// </summary>
	private void updateSize(ECharIconSize displaySize)
	{
		float height;

		switch (displaySize)
		{
		case ECharIconSize.SMALL:
		{
			// The float cast keeps the fraction, so an enum value of 50 would give 33.33 rather
			// than 33. The result is the top of the text rectangle.
			height = (float)((int)ECharIconSize.SMALL * 2) / 3;
			// Only the first radio button of the first two horizon3 elements is adjusted; the
			// third element is left as it is. First() throws if an element has no radio buttons.
			// SMALL uses the SO icon size with both the icon and the string shown, and a text
			// rectangle 40 high spanning the button width.
			horizon3.elements[0].GetCstRadioButtons().First().eFlowDirection        = UiDef.EFlowDirection.RIGHT_TO_LEFT;
			horizon3.elements[0].GetCstRadioButtons().First().containerYAlign       = UiDef.ECommonAlign.E_FRONT;
			horizon3.elements[0].GetCstRadioButtons().First().iconSize              = ECharIconSize.SO;
			horizon3.elements[0].GetCstRadioButtons().First().charButton.iconVisible = true;
			horizon3.elements[0].GetCstRadioButtons().First().charButton.strcVisible = true;
			horizon3.elements[0].GetCstRadioButtons().First().textXAlign            = UiDef.ECommonAlign.E_CENTER;
			horizon3.elements[0].GetCstRadioButtons().First().textLayout            = new(0,height,horizon3.elements[0].GetCstRadioButtons().First().Width,40);

			horizon3.elements[1].GetCstRadioButtons().First().eFlowDirection        = UiDef.EFlowDirection.RIGHT_TO_LEFT;
			horizon3.elements[1].GetCstRadioButtons().First().containerYAlign       = UiDef.ECommonAlign.E_FRONT;
			horizon3.elements[1].GetCstRadioButtons().First().iconSize              = ECharIconSize.SO;
			horizon3.elements[1].GetCstRadioButtons().First().charButton.iconVisible = true;
			horizon3.elements[1].GetCstRadioButtons().First().charButton.strcVisible = true;
			horizon3.elements[1].GetCstRadioButtons().First().textXAlign            = UiDef.ECommonAlign.E_CENTER;
			horizon3.elements[1].GetCstRadioButtons().First().textLayout            = new(0,height,horizon3.elements[1].GetCstRadioButtons().First().Width,40);

 			break;
		}

		case ECharIconSize.LARGE:
		{
			// As an example, an enum value of 120 gives (120 + 64) / 4 - 22 = 24.
			height = (float)(ECharIconSize.LARGE + 64) / 4 - 22;
			// LARGE uses the MEDIUM icon and does not set strcVisible, so string visibility keeps
			// whatever value it had before. Sizes other than SMALL and LARGE leave the buttons
			// untouched.
			horizon3.elements[0].GetCstRadioButtons().First().eFlowDirection        = UiDef.EFlowDirection.RIGHT_TO_LEFT;
			horizon3.elements[0].GetCstRadioButtons().First().containerYAlign       = UiDef.ECommonAlign.E_FRONT;
			horizon3.elements[0].GetCstRadioButtons().First().iconSize              = ECharIconSize.MEDIUM;
			horizon3.elements[0].GetCstRadioButtons().First().charButton.iconVisible = true;
			horizon3.elements[0].GetCstRadioButtons().First().textXAlign            = UiDef.ECommonAlign.E_CENTER;
			horizon3.elements[0].GetCstRadioButtons().First().textLayout            = new(0,height,horizon3.elements[0].GetCstRadioButtons().First().Width,40);

			horizon3.elements[1].GetCstRadioButtons().First().eFlowDirection        = UiDef.EFlowDirection.RIGHT_TO_LEFT;
			horizon3.elements[1].GetCstRadioButtons().First().containerYAlign       = UiDef.ECommonAlign.E_FRONT;
			horizon3.elements[1].GetCstRadioButtons().First().iconSize              = ECharIconSize.MEDIUM;
			horizon3.elements[1].GetCstRadioButtons().First().charButton.iconVisible = true;
			horizon3.elements[1].GetCstRadioButtons().First().textXAlign            = UiDef.ECommonAlign.E_CENTER;
			horizon3.elements[1].GetCstRadioButtons().First().textLayout            = new(0,height,horizon3.elements[1].GetCstRadioButtons().First().Width,40);

			break;
		}
		}
	}

	#endregion updateSize

	#region relocate4Palette

	/// <summary>
	/// パレット表示に合わせてコントロールを再配置します.
	/// </summary>
	public void relocate4Palette()
	{	// サイズ変更に合わせて再配置
		// Nothing is moved unless the tool palette flag is on.
		if (MtblForm.rvToolPalette)
		{
			// The two fixed control keys plus the CUT pane identifiers are hidden while the
			// controls are moved, and the same list is made visible again at the end.
			List<string> hideIdentifyKeyForPalette = Logic.CollectionAdd(new List<string> { "rvToolCtrlCtmHorizon3", "rvToolCtrlSppaSelectorCtm" }, EPane.CUT.GetPartsIdentifiers(), new string[0]);
			handlerBox.SetInvisibleControl(LayoutBox!, hideIdentifyKeyForPalette);
			// LayoutBox is assumed to be non-null here.
			LayoutBox!.Add(horizon3);
			LayoutBox!.Add(sppaSelector);

			// ReCalculateLayout must run before LayoutSize is read, because the new position comes
			// from the recalculated size.
			horizon3.Arrangement = UiDef.EFlowDirection.RIGHT_TO_LEFT;
			horizon3.L8R2Initial = false;
			horizon3.ReCalculateLayout();
			var size = Logic.GetValuePair(horizon3.LayoutSize);
			// ボタン３つの領域座標を、エリア全体の表示領域より除数を引いた値で計算
			horizon3.Layout             = new Rect(size.X, size.Y, horizon3.Layout.Width , horizon3.Layout.Height);
			// The selector spans twice horizon3's right edge, and its parent's left padding equals
			// that edge. For example, Left 10 and Width 90 give a right edge of 100, a selector
			// width of 200 and a padding of 100. The cast throws if the parent is not a Layout.
			sppaSelector.LayoutCtrl     = new Rect(     0, size.Y, (horizon3.Layout.Left + horizon3.Layout.Width)*2, horizon3.Layout.Height);
			((Layout)sppaSelector.Parent).Padding = new Microsoft.Maui.Thickness(horizon3.Layout.Left + horizon3.Layout.Width, 0, 0, 0);
			sppaSelector.elementWidth   = 608;
			horizon3.IsVisible = true;
            sppaSelector.IsVisible = true;
    		// This shows the controls that were hidden before the move.
    		handlerBox.SetVisibleControl(LayoutBox!, hideIdentifyKeyForPalette);
        }
	}
	#endregion relocate4Palette

        #region Handle3ButtonActivatedPlus

		/// <summary>
		/// ３ボタンコントロールのボタン０押下時のイベントハンドラです.
		/// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
        /// <param name="e">イベントデータです.</param>
		public void Handle3ButtonActivatedPlus(object? sender, EventArgs e)
		{
			// The original sender is passed on unchanged, and nothing happens when there are no
			// subscribers. The next two forwarders work the same way.
			this.HandleButtonActivatedPlus?.Invoke(sender, e);
		}

		#endregion Handle3ButtonActivatedPlus

		#region Handle3ButtonActivatedMinus

		/// <summary>
		/// 3ボタンコントロールのボタン１押下時のイベントハンドラです.
		/// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
        /// <param name="e">イベントデータです.</param>
		public void Handle3ButtonActivatedMinus(object? sender, EventArgs e)
		{
			this.HandleButtonActivatedMinus?.Invoke(sender, e);
		}

		#endregion Handle3ButtonActivatedMinus

		#region Handle3ButtonMouseDown

		/// <summary>
		/// ３ボタンコントロールのクローズボタン押下時のイベントハンドラです.
		/// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
        /// <param name="e">イベントデータです.</param>
		public void Handle3ButtonMouseDown(object? sender, EventArgs e)
		{
			this.HandleButtonMouseDown?.Invoke(sender, e);
		}
		#endregion  Handle3ButtonMouseDown

		#region updateOwnActive

		/// <summary>
		/// ウィンドウ終了時情報保存ボタンコントロールの表示状態を更新します.
		/// </summary>
		private void updateOwnActive()
		{
			if (handlerBox != null)
			{
				handlerBox.updateOwnActive();
            }
		}

		#endregion updateOwnActive

		#region UpdateCtrlsEnabled

		/// <summary>
		/// 選択項目に合わせてコントロールの有効・無効を更新します.
		/// </summary>
		/// <param name="item">選択中の項目です.</param>
		/// <param name="btnEnable">ボタンを有効にするかどうかです.</param>
		/// <param name="duplicateImage">複製画像の情報です.</param>
		public void UpdateCtrlsEnabled(CtmListViewItem item, bool btnEnable, DuplicateImage duplicateImage)
		{
			// Only btn's enabled state changes; it takes the value of btnEnable.
			this.btn.IsEnabled = btnEnable;
		}

		#endregion UpdateCtrlsEnabled

		#region DisplayNameNoTitle

		/// <summary>
		/// Scratch設定値アイコンタイトルを非表示にします.
		/// </summary>
		public void DisplayNameNoTitle()
		{
			// Both child controls hide their titles.
			horizon3.DisplayNameNoTitle();
			sppaSelector.DisplayNameNoTitle();
		}
		#endregion DisplayNameNoTitle

		#region HandleBtnActivated

		/// <summary>
		/// 共通操作コントロールのクローズボタン押下時のイベントハンドラです.
		/// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
		/// <param name="e">イベントデータです.</param>
		private void HandleBtnActivated(object? sender, EventArgs e)
		{
			// This is raised from btn.Activated.
			BtnClicked?.Invoke(sender, e);
		}

		#endregion HandleBtnActivated

		#region HandleRadioSelectionChanged

		/// <summary>
		/// 設定選択切換えリストのチェック変更時のイベントハンドラです.
		/// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
		/// <param name="e">イベントデータです.</param>
		public void HandleRadioSelectionChanged(object? sender, EventArgs e)
		{
			// This fires for selection changes in both horizon3 and sppaSelector.
			SectionChanged?.Invoke(sender, e);
		}

		#endregion HandleRadioSelectionChanged

		#region HandleSelectionChanged
		/// <summary>
		/// フィルタ選択ラジオボタンの選択変更時のイベントハンドラです。
		/// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
		/// <param name="e">イベントデータです.</param>
		void HandleSelectionChanged(object? sender, EventArgs e)
		{
			// This fires for the same two sources as SectionChanged, immediately after it.
			FilterModeChanged?.Invoke(sender, e);
		}
		#endregion HandleSelectionChanged

		#region HandleSelectorChanged

		/// <summary>
		/// コピーリストの設定値のチェックが変更するイベントから、LSUチェックの状態変化を通知するイベントに
		/// 発火するイベントハンドラです.
		/// </summary>
		/// <param name="sender">イベントの発信元コントロールです.</param>
		/// <param name="e">イベントデータです.</param>
		public void HandleSelectorChanged(object? sender, EventArgs e)
		{
			// The selector change is forwarded as LstChanged with the original sender.
			LstChanged?.Invoke(sender, e);
		}
		#endregion HandleSelectorChanged

		#endregion メソッド
	}
