/*
 * Acts as the shared base for batch-setting dialogs. It gathers batch targets from a file list,
 * keeping only unlocked X3F or X3I items whose Mono flag matches the dialog's mode, and offers
 * them through a three-row radio matrix. OK, Cancel and the optional colour/mono tab buttons are
 * forwarded to the ClickClose and ClickTab events. Adjustment parameters and capability data are
 * kept here and pushed to each panel in m_panels whenever they are set. The custom-name handlers
 * save, delete and apply named presets held in MainProcess's customAdjust store and record the
 * chosen name in preferences.
 */
using System;
using System.Collections.Generic;

using AppKit;
using Foundation;
using CoreGraphics;
using ObjCRuntime;

using LanveNor.Ui.Xamarin.Core;
using LanveNor.Ui.LogicControl;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Forms.ptLowDelegate;
using LanveNor.Common;
using LanveNor.Ui.Define;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// The Register name lets the Objective-C runtime and XIB files create this class by name.
	/// </summary>
	[Register("BatchSettingViewBaseController")]
	public class BatchSettingViewBaseController : NSViewController
	{
		/// <summary>Capability情報</summary>
		private ClassDllCapabilityData	m_Capability;
		/// <summary>調整値集合</summary>
		protected ClassAdjustmentParameters	m_AdjustParam;
		
		/// <summary>
		/// The panels receive CapabilityData and AdjustParams from the setters below.
		/// HandleAdjustPaletteParamChanged casts element 0 to BatchAdjustModePanel.
		/// </summary>
		protected CtmPalettePanelController[] m_panels;
		
		#region NameList比較用名前
		
		/// <summary>NameList比較用名前「名前なし」</summary>
		protected static string kCustomNameNoTitle = null;
		
		/// <summary>NameList比較用名前「オリジナル」</summary>
		private static string kCustomNameOriginal = null;
		
		#endregion
		
		#region メンバ変数
		
		private CtmButton	m_btnColor;
		private CtmButton	m_btnMono;
		private CtmSppaSelectorHController	m_sppaSelectorController;
		private CtmButton	m_btnOk;
		/// <summary>
		/// Rows 0, 1 and 2 of this matrix stand for all, marked and selected items, as read by
		/// Targets and set by InitializeTargetItems.
		/// </summary>
		protected NSMatrix	m_matrixIf;
		private CtmButton	m_btnCancel;
		
		#endregion
		
		#region 処理対象パス
		
		/// <summary>ファイル一覧からの取得したパスリスト</summary>
		private List<CtmListViewItem>	m_targetAllItems = new List<CtmListViewItem>();
		
		/// <summary>マークの付いたファイルパスリスト</summary>
		private List<CtmListViewItem>	m_targetMarkedItems = new List<CtmListViewItem>();
		
		/// <summary>選択したファイルパスリスト</summary>
		private List<CtmListViewItem>   m_targetSelectedItems =  new List<CtmListViewItem>();
		
		#endregion
		
		/// <summary>
		/// Returns the stored list itself for the selected row, not a copy. Any row other than 0, 1
		/// or 2 yields null.
		/// </summary>
		public List<CtmListViewItem>	Targets {
			get	{
				List<CtmListViewItem>	r = null;
				switch (m_matrixIf.SelectedRow) {
				case 0:
					r = m_targetAllItems;
					break;
				case 1:
					r = m_targetMarkedItems;
					break;
				case 2:
					r = m_targetSelectedItems;
					break;
				}
				return r;
			}
		}
		
		#region コンストラクタ
		
		// Called when created from unmanaged code
		public BatchSettingViewBaseController (IntPtr handle) : base (handle)
		{
            // Each of the three constructors runs Initialize, so the static names are filled
            // however the controller is created.
            Initialize ();
		}
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public BatchSettingViewBaseController (NSCoder coder) : base (coder)
		{
            Initialize ();
		}
		
		// Call to load from the XIB/NIB file
		public BatchSettingViewBaseController (string xibName, NSBundle bundle) : base (xibName, bundle)
		{
            Initialize ();
		}

        /// <summary>
        /// Loads the two localized names only once, since they are static and shared by every
        /// instance. If the lookup returns null, the key string itself becomes the name.
        /// </summary>
        void Initialize () {
            #region NameList比較用名前
            if (kCustomNameNoTitle == null) {
                StringTxtData data = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_NOTITLE");
                kCustomNameNoTitle = data != null ? data.Text : "E_STR_COMMON_SETTING_NOTITLE";
            }
            
            if (kCustomNameOriginal == null) {
                StringTxtData	data = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_ORIGINAL");
                kCustomNameOriginal = data != null ? data.Text : "E_STR_COMMON_SETTING_ORIGINAL";
            }
            #endregion
        }
		#endregion
		
        public override void AwakeFromNib () {
            // Base setup runs first so the subviews exist before NSUtility.SetupResourceTxt
            // applies resource text to them.
            base.AwakeFromNib ();
            //レイアウトの設定
            NSUtility.SetupResourceTxt(View.Subviews);
        }

        /// <summary>
        /// Removes the selector view from its superview before disposing the controller. Nulling
        /// the field makes later calls do nothing.
        /// </summary>
        protected void releaseSppaSelector () {
            if (m_sppaSelectorController != null) {
                m_sppaSelectorController.View.RemoveFromSuperview ();
                m_sppaSelectorController.Dispose ();
                m_sppaSelectorController = null;
            }
        }

        protected override void Dispose (bool disposing) {
            #region [dispose] 選択画面のイベントを削除する
            // OK and Cancel are unsubscribed without a null check, so InitilaizeButtons must have
            // assigned them before Dispose runs.
            m_btnOk.Activated -= HandleCloseActivated;
			m_btnCancel.Activated -= HandleCloseActivated;
			if (m_btnColor != null) {
				m_btnColor.Activated -= HandleTabActivated;
			}
			if (m_btnMono != null) {
				m_btnMono.Activated -= HandleTabActivated;
			}
            #endregion

            #region [dispose] 要素の破棄
            if (m_panels!= null) {
                // Array.Clear only empties the slots. The panel objects are not disposed here.
                Array.Clear (m_panels, 0, m_panels.Length);
                m_panels = null;
            }
            #endregion

            #region [dispose] ポインタの除去(高速化のために必須)
			m_btnColor		= null;
			m_btnMono		= null;
			m_btnOk			= null;
			m_matrixIf		= null;
			m_btnCancel		= null;
            #endregion 

            base.Dispose (disposing);
        }

		#region 共通ウィジェットの初期化
		
		/// <summary>Okボタンとキャンセルボタンを初期化する</summary>
		protected void InitilaizeButtons(CtmButton btnOk,CtmButton btnCancel,CtmButton btnColor = null,CtmButton btnMono = null) {
			// The colour and mono tab buttons are optional. Null leaves that tab unwired, and
			// Dispose skips it.
			m_btnOk			= btnOk;
			m_btnCancel		= btnCancel;
			m_btnColor		= btnColor;
			m_btnMono		= btnMono;
			// 
			AppDelegate app = NSApplication.SharedApplication.Delegate as AppDelegate;
			
			//共通ボタン
			app.SetupButtonImage( m_btnOk, "Universal_Btn_stay.png", "Universal_Btn_rollover.png", "Universal_Btn_click.png", "" );
			// OK and Cancel share one handler, which tells them apart by sender.
			m_btnOk.Activated += HandleCloseActivated;
			app.SetupButtonImage( m_btnCancel, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "" );
			m_btnCancel.Activated += HandleCloseActivated;
			//ボタン[カラー]:タブボタン[アクティブ]
			if (m_btnColor != null) {
				// Both tab buttons use the same four images and the same handler, so ClickTab does
				// not say which tab was pressed.
				app.SetupButtonImage( m_btnColor, "cs_tab_noactive.png", "cs_tab_rollover.png", "cs_tab_click.png", "cs_tab_stay.png" );
				m_btnColor.Activated += HandleTabActivated;
			}
			//ボタン[モノクロ]：タブボタン[非アクティブ]
			if (m_btnMono != null) {
				app.SetupButtonImage( m_btnMono, "cs_tab_noactive.png", "cs_tab_rollover.png", "cs_tab_click.png", "cs_tab_stay.png" );
				m_btnMono.Activated += HandleTabActivated;
			}
			
		}
		
		/// <summary>処理対象グループを初期化する</summary>
		public void InitializeTargetItems(List<CtmListViewItem> allItems, List<CtmListViewItem> selectedItems, bool bMono) {
			// An item is counted only if it is X3F or X3I, unlocked and in the same mode as bMono.
			// Example: an unlocked, marked colour X3F with bMono false goes into both the all and
			// the marked lists. The lists are appended to and never reset here.
			foreach (CtmListViewItem info in allItems) {
				if (BusinessLogic.isX3F(info) || BusinessLogic.isX3I(info)) {
					if (info.Lock == false && info.Mono == bMono) {
						m_targetAllItems.Add(info);
						if (info.Mark == true) {
							m_targetMarkedItems.Add(info);
						}
					}
				}
			}
			// The selected list uses the same filter but ignores Mark.
			foreach (CtmListViewItem info in selectedItems) {
				if (BusinessLogic.isX3F(info) || BusinessLogic.isX3I(info)) {
					if (info.Lock == false && info.Mono == bMono) {
						m_targetSelectedItems.Add(info);
					}
				}
			}
			
			// Each row is enabled only if its list is non-empty. The default pick prefers
			// selected, then marked, then all. Example: 0 selected, 3 marked and 10 in all selects
			// row 1. If all three lists are empty, OK is disabled.
			NSCell[]	cells = m_matrixIf.Cells;
			cells[0].Enabled = m_targetAllItems.Count > 0;
			cells[1].Enabled = m_targetMarkedItems.Count > 0;
			cells[2].Enabled = m_targetSelectedItems.Count > 0;
			if (m_targetSelectedItems.Count > 0) {
				m_matrixIf.SelectCell(2, 0);
			} else if (m_targetMarkedItems.Count > 0) {
				m_matrixIf.SelectCell(1, 0);
			} else if (m_targetAllItems.Count > 0) {
				m_matrixIf.SelectCell(0, 0);
			} else {
				m_btnOk.Enabled = false;
			}
		}
		
		/// <summary>SPPA選択ウィジェットを初期化する</summary>
		protected void InitializeSppaSelector(NSView sppaSelector) {
			// The placeholder view only supplies a frame. The new selector view is added to the
			// same superview at that position.
			if (sppaSelector != null) {
				CGRect	frame = sppaSelector.Frame;
				m_sppaSelectorController = new CtmSppaSelectorHController ();
				m_sppaSelectorController.View.Frame = frame;
				sppaSelector.Superview.AddSubview (m_sppaSelectorController.View);
				sppaSelector.Dispose ();
				sppaSelector = null;
			}
		}
		
		#endregion
		
		#region 共通ウィジェットのイベントハンドラ
		
		/// <summary>キャンセルボタンとOKボタン押下後の処理</summary>
		protected void HandleCloseActivated(object sender, EventArgs e) {
			// Only the Cancel button reports false. Any other sender, including OK, reports true.
			// Nothing is raised if no handler is attached.
			if (ClickClose != null) {
				if (sender == m_btnCancel) {
					ClickClose(this, new BatchSettingCloseEventArgs(false));
				} else {
					ClickClose(this, new BatchSettingCloseEventArgs(true));
				}
			}
		}

        /// <summary>処理種別のラジオボタンが押下されたときの処理</summary>
		protected void HandleTabActivated(object sender, EventArgs e) {
			// ClickTab is raised with null event args.
			if (ClickTab != null) {
				ClickTab(this, null);
			}
		}
		
		#endregion
		
		#region 調整
		
		/// <summary>Capabilityの情報</summary>
		/// <remarks>Capabilityはソフト起動後から変わらないものなのでsetだけを定義</remarks>
		public ClassDllCapabilityData	CapabilityData {
			// The value only has a setter. Each assignment is stored and forwarded to every panel.
			set {
				m_Capability = value;
				//色や鮮鋭度のパネルに通知する
				foreach (CtmPalettePanelController pc in m_panels) {
					pc.CapabilityData = value;
				}
			}
		}
		
		public ClassAdjustmentParameters	AdjustParams {
			get	{
				return m_AdjustParam;
			}
			// Assigning the same object again still re-notifies every panel. The handlers below
			// rely on this to refresh the panels after changing m_AdjustParam in place.
			set {
				m_AdjustParam = value;
				//色や鮮鋭度のパネルに通知する
				foreach (CtmPalettePanelController pc in m_panels) {
					pc.AdjustParams = value;
				}
			}
		}
		
		/// <summary>SPPAの選択状態</summary>
		public E_SPPA_SELECT_GROUP	eSppaSection {
			get {
				// The selector's index is cast through int onto the enum, so its order must match
				// E_SPPA_SELECT_GROUP.
				return (E_SPPA_SELECT_GROUP) (int) m_sppaSelectorController.SelectedIndex;
			}
		}

        /// <summary>おまかせ調整のUpdateメソッドを呼び出さないためにオーバーライド</summary>
        public virtual void SetUpdateAdjust(ref List<EAdjustmentParameters> param2){
        }
		
		/// <summary>調整ウィジェットのハンドラ</summary>
		protected void HandleAdjustPaletteParamChanged(EAdjustmentParameters id, AdjustChangeParam param) {
			// setPaletteParam updates m_AdjustParam in place. The mode panel then shows the "no
			// title" name, because the values no longer match a saved preset, and the panels are
			// refreshed.
			AdjustPaletteModifyControl.setPaletteParam(id, param, m_AdjustParam, m_Capability);
			(m_panels[0] as BatchAdjustModePanel).SelectName = kCustomNameNoTitle;
			AdjustParams = m_AdjustParam;
		}
		
		/// <summary>カスタムネーム編集変更後の処理</summary>
		protected void HandleCustomNameEdited(object sender, CustomNameEditEventArgs e) {
			
			// DeleleFlg selects between saving the current values under name and deleting that
			// preset.
			bool		bDelete		= e.DeleleFlg;
			string		name		= e.Name;
			
			//呼び出し元の特定
			BatchAdjustModeCtrlController	controller = sender as BatchAdjustModeCtrlController;
			
			MainProcess	mainProcess = MainProcess.getInstance();
			List<string>	nameList = new List<string>();
			
			if (!bDelete){//削除ではない場合のみ
				// Any mode other than mono uses the colour preset list. An existing entry is
				// overwritten, and an unknown name is added first and then filled from
				// m_AdjustParam.
				if (controller.ProcessMode != EPaletteProcessMode.E_PROCESS_MODE_MONO) {
					CustomAdjustColorEntry	data = null;
					if (mainProcess.customAdjust.colorList.ContainsKey(name)) {
						data = mainProcess.customAdjust.colorList[name];
					} else {
						data = new CustomAdjustColorEntry();
						mainProcess.customAdjust.addColor(name, data);
					}
					mainProcess.setCustomAdjustColorEntry(name, m_AdjustParam, ref data);
					nameList = mainProcess.customAdjust.getColorNameList();
				} else {
					CustomAdjustBWEntry data = null;
					if (mainProcess.customAdjust.bwList.ContainsKey(name)) {
						data = mainProcess.customAdjust.bwList[name];
					} else {
						data = new CustomAdjustBWEntry();
						mainProcess.customAdjust.addBW(name, data);
					}
					mainProcess.setCustomAdjustBwEntry(name, m_AdjustParam, ref data);
					nameList = mainProcess.customAdjust.getBWNameList();
				}
				// The name list is rebuilt from the store before the saved name is selected.
				controller.InitializeNameList( nameList );
				controller.SelectName = name;
			} else {
				if (controller.ProcessMode != EPaletteProcessMode.E_PROCESS_MODE_MONO) {
					mainProcess.customAdjust.removeColor(name);
					nameList = mainProcess.customAdjust.getColorNameList();
				} else {
					mainProcess.customAdjust.removeBW(name);
					nameList = mainProcess.customAdjust.getBWNameList();
				}
				// The comparison is taken before the list is reloaded. If the deleted preset was
				// the one selected, the selection falls back to "no title".
				bool	bUpdate = controller.SelectName == name;
				controller.InitializeNameList( nameList );
				if (bUpdate)
					controller.SelectName = kCustomNameNoTitle;
			}
			controller = null;
		}
		
		/// <summary>名前変更後の処理。</summary>
		public void HandleAdjustLstChanged(object sender, EventArgs e) {
			//外側のAdjustLstが１つなので、sender内のProcessModeから使用するフィルター名を決める。
			BatchAdjustModeCtrlController	controller = sender as BatchAdjustModeCtrlController;
			// The sender's ProcessMode decides whether the colour or the black-and-white preset
			// store applies. The current parameters are rebuilt from the selected preset and then
			// re-broadcast.
			string	selectName = controller.SelectName;
			SetupAdjustParams2CustomName(controller.ProcessMode, selectName);
			AdjustParams = m_AdjustParam;
			controller = null;
		}
		
		/// <summary>
		/// Maps the process mode to a preference key, saves the selection and rebuilds
		/// m_AdjustParam from the chosen preset.
		/// </summary>
		private void SetupAdjustParams2CustomName(EPaletteProcessMode processMode, string selectName) {
			string	keyName = null;
			if (processMode != EPaletteProcessMode.E_PROCESS_MODE_MONO)
				keyName = "Filter/X3F_Name";
			else
				keyName = "Filter/X3F_NameBW";
			//ユーザ設定値の保存
			if (selectName != kCustomNameOriginal) {
				// The "original" choice is not written to preferences. Every other name, including
				// "no title", is saved.
				PreferenceManager.setSPhotoproXMLFileValue(keyName, selectName, true);
			}
			
			MainProcess	mainProcess = MainProcess.getInstance();
			if (processMode != EPaletteProcessMode.E_PROCESS_MODE_MONO) {
				//選択したフィルターがUserFilter.xmlにあるかどうかチェックする
				CustomAdjustColorEntry	colorData		= null;
				// "Original" uses a newly constructed entry for its default values. A name missing
				// from colorList leaves colorData null when it is passed to
				// ChangeAdjustParamColor.
				if (selectName == kCustomNameOriginal) {
					colorData = new CustomAdjustColorEntry();	//初期値を使いたい
				} else if (mainProcess.customAdjust.colorList.ContainsKey(selectName)) {
					colorData = mainProcess.customAdjust.colorList[selectName];
				}
				BusinessLogic.ChangeAdjustParamColor(m_AdjustParam, colorData, m_Capability);
			} else {
				//選択したフィルターがUserFilter.xmlにあるかどうかチェックする
				CustomAdjustBWEntry		bwData		= null;
				// The black-and-white branch repeats the colour logic against bwList and
				// ChangeAdjustParamBw.
				if (selectName == kCustomNameOriginal) {
					bwData = new CustomAdjustBWEntry();	//初期値を使いたい
				} else if (mainProcess.customAdjust.bwList.ContainsKey(selectName)) {
					bwData = mainProcess.customAdjust.bwList[selectName];
				}
				BusinessLogic.ChangeAdjustParamBw(m_AdjustParam, bwData, m_Capability);
			}
		}
		
		#endregion

		/// <summary>キャンセルボタンとOKボタン押下時のイベント</summary>
		internal event BatchSettingCloseEventHandler ClickClose;
		
		/// <summary>処理種別のラジオボタンが押下された場合のイベント</summary>
		internal event EventHandler ClickTab;
		
	}
}
