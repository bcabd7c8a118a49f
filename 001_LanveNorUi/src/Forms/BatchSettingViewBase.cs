/*
 * Base view for a batch-settings dialog that chooses which list items a batch adjustment applies
 * to, and that manages named custom adjustment presets. A subclass passes in its buttons, radio
 * layout, panels and optional selector through the protected initializers. InitializeTargetItems
 * then sorts the candidate items into all, marked and selected lists and picks the If value whose
 * list Targets returns. The shared m_AdjustParam and m_Capability objects are pushed to every
 * panel through the AdjustParams and CapabilityData setters. Saving, deleting or choosing a custom
 * name reads or writes the MainProcess singleton's color or monochrome preset lists, and the OK,
 * Cancel and tab buttons surface as the ClickClose and ClickTab events.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;

using UIKit;

using LanveNor.Ui.CS100;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.AdustPalette;
using LanveNor.Main.MainProcess;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
	public class BatchSettingViewBase : ContentView
	{
		/// <summary>
		/// Panels that receive every AdjustParams and CapabilityData assignment;
		/// HandleAdjustPaletteParamChanged expects element 0 to be a BatchAdjustModePanel.
		/// </summary>
		protected CtmPalettePanel[] m_panels;
		private CtmButton m_btnColor;
		private CtmButton m_btnMono;
		private CtmSppaSelectorH m_sppaSelector;
		private CtmButton m_btnOk;
		/// <summary>
		/// Radio-button layout whose first three children map to If values 0, 1 and 2 in
		/// InitializeTargetItems.
		/// </summary>
		protected StackLayout m_matrixIf;
		private CtmButton m_btnCancel;

		/// <summary>
		/// Target scope index: 0 means all items, 1 marked items and 2 selected items, matching
		/// both Targets and the radio children of m_matrixIf.
		/// </summary>
		public static readonly BindableProperty IfProperty =
			BindableProperty.Create(nameof(If), typeof(int), typeof(BatchSettingViewBase));

		public int If
		{
			get { return (int)GetValue(IfProperty); }
			set { SetValue(IfProperty, value); }
		}

		internal delegate void BatchSettingCloseEventHandler(object sender, BatchSettingCloseEventArgs e);
		internal event BatchSettingCloseEventHandler ClickClose;
		internal event EventHandler ClickTab;

		private List<CtmListViewItem> m_targetAllItems;
		private List<CtmListViewItem> m_targetMarkedItems;
		private List<CtmListViewItem> m_targetSelectedItems;

		/// <summary>
		/// Returns the live list for the current If, not a copy, or null for any value outside 0 to
		/// 2.
		/// </summary>
		public List<CtmListViewItem> Targets
		{
			get
			{
				List<CtmListViewItem> items = null;
				switch (If)
				{
					case 0: items = m_targetAllItems; break;
					case 1: items = m_targetMarkedItems; break;
					case 2: items = m_targetSelectedItems; break;
						default: break;
				}
				return items;
			}
		}

		/// <summary>
		/// Display texts for the no-title and original preset names, looked up once and shared by
		/// every instance; when a lookup returns null, the resource key itself is used as the text.
		/// </summary>
		protected static string kCustomNameNoTitle = null;
		private static string kCustomNameOriginal = null;

		public BatchSettingViewBase()
		{
			Initialize();
        }

		private void Initialize()
		{
			m_targetAllItems = new List<CtmListViewItem>();
			m_targetMarkedItems = new List<CtmListViewItem>();
			m_targetSelectedItems = new List<CtmListViewItem>();

			StringTxtData sxtd = null;
			if (kCustomNameNoTitle == null)
			{
				sxtd = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_NOTITLE");
				kCustomNameNoTitle = sxtd != null ? sxtd.Text : "E_STR_COMMON_SETTING_NOTITLE";
			}
			if (kCustomNameOriginal == null)
			{
				sxtd = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_ORIGINAL");
				kCustomNameOriginal = sxtd != null ? sxtd.Text : "E_STR_COMMON_SETTING_ORIGINAL";
			}
		}

		/// <summary>
		/// Fills resource texts on the native subviews; needs an attached handler so that
		/// PlatformView is a UIView.
		/// </summary>
		public virtual void AwakeFromNib()
		{
			NSUtility.SetupResourceTxt((Handler.PlatformView as UIView).Subviews);
		}

		protected void releaseSppaSelector()
		{
			if (m_sppaSelector != null)
			{
				m_sppaSelector = null;
			}
		}

		/// <summary>
		/// Detaches the handlers added by InitilaizeButtons; removal works with new delegate
		/// instances because delegates compare by target and method. The tab buttons are optional,
		/// hence their null checks.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			m_btnOk.Activated -= new EventHandler(HandleCloseActivated);
			m_btnCancel.Activated -= new EventHandler(HandleCloseActivated);
			if (m_btnColor != null)
			{
				m_btnColor.Activated -= new EventHandler(HandleTabActivated);
			}
			if (m_btnMono != null)
			{
				m_btnMono.Activated -= new EventHandler(HandleTabActivated);
			}
			if(m_panels!=null)
			{
                Array.Clear(m_panels, 0, m_panels.Length);
                m_panels = null;
			}
			m_btnColor = null;
			m_btnMono = null;
			m_btnOk = null;
			m_matrixIf = null;
			m_btnCancel = null;
		}

		/// <summary>
		/// Must run before InitializeTargetItems and Dispose, which use m_btnOk. OK and Cancel
		/// share one close handler that tells them apart by sender; the optional color and mono
		/// tabs both raise ClickTab.
		/// </summary>
		protected void InitilaizeButtons(CtmButton btnOk, CtmButton btnCancel,
			CtmButton btnColor = null, CtmButton btnMono = null)
		{
			m_btnOk = btnOk;
			m_btnCancel = btnCancel;
			m_btnColor = btnColor;
			m_btnMono = btnMono;

			var app = UIApplication.SharedApplication.Delegate as AppDelegate;
			app.SetupButtonImage(m_btnOk, "universal_btn_stay180.png", "universal_btn_rollover180.png", "universal_btn_click180.png", "");
			m_btnOk.Activated += new EventHandler(HandleCloseActivated);

			app.SetupButtonImage(m_btnCancel, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png", "");
			m_btnCancel.Activated += new EventHandler(HandleCloseActivated);

			if (m_btnColor != null)
			{
				app.SetupButtonImage(m_btnColor, "cs_tab_noactive.png", "cs_tab_rollover.png", "cs_tab_click.png", "cs_tab_stay.png");
				m_btnColor.Activated += new EventHandler(HandleTabActivated);
			}

			if (m_btnMono != null)
			{
				app.SetupButtonImage(m_btnMono, "cs_tab_noactive.png", "cs_tab_rollover.png", "cs_tab_click.png", "cs_tab_stay.png");
				m_btnMono.Activated += new EventHandler(HandleTabActivated);
			}
        }

		/// <summary>
		/// Filters both input lists down to save-target, unlocked items of the requested mono kind;
		/// marked items are taken only from allItems, while selected items are filtered on their
		/// own.
		/// </summary>
		public void InitializeTargetItems(List<CtmListViewItem> allItems,
			List<CtmListViewItem> selectedItems,
			bool bMono)
		{
			foreach (CtmListViewItem itemData in allItems)
			{
				if (BusinessLogic.isSaveTargetFile(itemData) && !itemData.Lock && itemData.Mono == bMono)
				{
					m_targetAllItems.Add(itemData);
					if (itemData.Mark)
					{
						m_targetMarkedItems.Add(itemData);
					}
				}
			}

			foreach (CtmListViewItem itemData in selectedItems)
			{
				if (BusinessLogic.isSaveTargetFile(itemData) && !itemData.Lock && itemData.Mono == bMono)
				{
					m_targetSelectedItems.Add(itemData);
				}
			}

			// Each radio button is enabled only when its list is non-empty.
			var ch = m_matrixIf.Children;
			(ch[0] as CtmRadioButton).Enabled = m_targetAllItems.Count > 0;
			(ch[1] as CtmRadioButton).Enabled = m_targetMarkedItems.Count > 0;
			(ch[2] as CtmRadioButton).Enabled = m_targetSelectedItems.Count > 0;

			// Prefers the narrowest non-empty scope: with 5 eligible items, 2 marked and none
			// selected, If becomes 1. If all three lists are empty, If keeps its earlier value and
			// OK is disabled.
			if (m_targetSelectedItems.Count > 0) {
				If = 2;
			} else if (m_targetMarkedItems.Count > 0) {
				If = 1;
			} else if (m_targetAllItems.Count > 0) {
				If = 0;
			} else {
				m_btnOk.Enabled = false;
			}

			// ChildIndexは0スタート
			if (If >= 0 && If < ch.Count)
			{
				// Checking mirrors Enabled, so with no eligible items the current radio stays
				// unchecked.
				var c = (ch[If] as CtmRadioButton);
				if (c != null)
				{
					c.IsChecked = c.Enabled;
				}
			}
		}

		/// <summary>
		/// A null selector is ignored, which leaves eSppaSection unusable until a selector is set.
		/// </summary>
		protected void InitializeSppaSelector(CtmSppaSelectorH sppaSelector)
		{
			if (sppaSelector != null)
			{
				m_sppaSelector = sppaSelector;
				m_sppaSelector.ValueChanged += new EventHandler(HandleSppaSelectionChanged);
			}
		}

		protected void HandleSppaSelectionChanged(object sender, EventArgs evt)
		{
		}

		/// <summary>
		/// Cancel reports false; any other sender, which here is the OK button wired in
		/// InitilaizeButtons, reports true.
		/// </summary>
		protected void HandleCloseActivated(object sender, EventArgs e)
		{
			if(ClickClose!=null)
			{
				if (sender == m_btnCancel)
				{
					ClickClose(this, new BatchSettingCloseEventArgs(false));
				} else {
					ClickClose(this, new BatchSettingCloseEventArgs(true));
				}
			}
		}

		protected void HandleTabActivated(object sender, EventArgs e)
		{
			if (ClickTab != null)
			{
				// Raised with null event args, so handlers cannot read anything from them.
				ClickTab(this, null);
			}
		}

		/// <summary>
		/// Stores the capability for later preset loads, then pushes it to each panel; any
		/// exception during the push, such as one from a null m_panels, is written to the console
		/// and not rethrown.
		/// </summary>
		public Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
		{
			set
			{
				m_Capability = value;
				try
				{
					foreach (var p in m_panels)
					{
						p.CapabilityData = value;
					}
				} catch (Exception e) {
					Console.WriteLine(e.Message);
				}
			}
		}

		private Manager.ImageProcessingManager.ClassDllCapabilityData m_Capability;

		protected Manager.ImageProcessingManager.ClassAdjustmentParameters m_AdjustParam;
		/// <summary>
		/// The setter hands the same object to every panel with no guard around m_panels, so the
		/// panels must exist before it is set.
		/// </summary>
		public Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParams
		{
			get
			{
				return m_AdjustParam;
			}
			set
			{
				m_AdjustParam = value;

				foreach (var p in m_panels)
				{
					p.AdjustParams = value;
				}
			}
		}

		public bool Initialized;

		/// <summary>
		/// Casts the selector's SelectedIndex to the enum; this needs InitializeSppaSelector to
		/// have received a selector.
		/// </summary>
		public E_SPPA_SELECT_GROUP eSppaSection
		{
			get
			{
				return (E_SPPA_SELECT_GROUP)m_sppaSelector.SelectedIndex;
			}
		}

		public virtual void SetUpdateAdjust(ref List<EAdjustmentParameters> param2)
		{
		}

		/// <summary>
		/// Writes the palette change into m_AdjustParam, then shows the no-title name on the mode
		/// panel, since the values no longer match a named preset.
		/// </summary>
		protected void HandleAdjustPaletteParamChanged(EAdjustmentParameters id, AdjustChangeParam param)
		{
			AdjustPaletteModifyControl.setPaletteParam(id , param , m_AdjustParam , m_Capability );
			(m_panels[0] as BatchAdjustModePanel).SelectName = kCustomNameNoTitle;
		}

		/// <summary>
		/// Saves the current adjustment under e.Name or, when DeleleFlg is set, deletes that name.
		/// It uses the color list unless the control is in mono mode, then refreshes the control's
		/// name list.
		/// </summary>
		protected void HandleCustomNameEdited(object sender, CustomNameEditEventArgs e)
		{
			bool bDelete = e.DeleleFlg;
			string name = e.Name;

			var ctrl = sender as BatchAdjustModeCtrl;
			MainProcess proc = MainProcess.getInstance();
			List<string> nameList = new List<string>();

			if (!bDelete)
			{
				if (ctrl.ProcessMode != EPaletteProcessMode.E_PROCESS_MODE_MONO)
				{
					CustomAdjustColorEntry entry = null;
					// An existing name is overwritten in place; a new name gets a fresh entry that
					// is added before it is filled.
					if (proc.customAdjust.colorList.ContainsKey(name))
					{
						entry = proc.customAdjust.colorList[name];
					} else
					{
						entry = new CustomAdjustColorEntry();
						proc.customAdjust.addColor(name, entry);
					}

					// Works on a clone so that the dual-tone reset below does not alter the live
					// m_AdjustParam.
					ClassAdjustmentParameters tempAdjParam = m_AdjustParam.clone();
					// Dual Tuneの場合は各調整項目をデフォルトに変更し設定登録、それ以外はDual Tune無しで設定登録
					if (tempAdjParam.eColorMode == EColorMode.EColorModeDualTone)
					{
						tempAdjParam.eWhiteBalancePreset = EWhiteBalancePreset.EWhiteBalancePresetAsShot;       // ホワイトバランスプリセット
						tempAdjParam.srSaturationColor.slNum = 0;                                               // 彩度
						tempAdjParam.srX3FillLightColor.slNum = 0;                                              // X3補正の強さ
						tempAdjParam.usColorAdjustRed = 0x8000;                                                 // カラー調整R
						tempAdjParam.usColorAdjustGreen = 0x8000;                                               // カラー調整G
						tempAdjParam.usColorAdjustBlue = 0x8000;                                                // カラー調整B
						tempAdjParam.eToneCurveEditorStringColor = enTornCurveEditorPreset.ETORN_PRESET_L1;    // トーンカーブエディタプリセット
						tempAdjParam.usToneCurveEditorRangeSlider1st = (ushort)0;                               // トーンカーブ領域
						tempAdjParam.usToneCurveEditorRangeSlider2nd = (ushort)64;                              // トーンカーブ領域シャドー
						tempAdjParam.usToneCurveEditorRangeSlider3rd = (ushort)128;                             // トーンカーブ領域ダーク
						tempAdjParam.usToneCurveEditorRangeSlider4th = (ushort)192;                             // トーンカーブ領域ライト
						tempAdjParam.usToneCurveEditorRangeSlider5th = (ushort)255;                             // トーンカーブ領域ハイライト
						tempAdjParam.srShadowCurve.slNum = 0;                                                   // トーンカーブシャドー
						tempAdjParam.srDarkCurve.slNum = 0;                                                     // トーンカーブダーク
						tempAdjParam.srLightCurve.slNum = 0;                                                    // トーンカーブライト
						tempAdjParam.srHighlightCurve.slNum = 0;                                                // トーンカーブハイライト
					}else
					{
						tempAdjParam.eDuoTonePreset = EColorModeDuoTone.EColorModeDuoToneOff;
					}
					proc.setCustomAdjustColorEntry(name, tempAdjParam, ref entry);
					nameList = proc.customAdjust.getColorNameList();
				} else
				{
					CustomAdjustBWEntry entry = null;
					if (proc.customAdjust.bwList.ContainsKey(name))
					{
						entry = proc.customAdjust.bwList[name];
					} else
					{
						entry = new CustomAdjustBWEntry();
						proc.customAdjust.addBW(name, entry);
					}
					// Mono presets are filled from m_AdjustParam directly, without the clone and
					// reset used for color presets.
					proc.setCustomAdjustBwEntry (name, m_AdjustParam, ref entry);
					nameList = proc.customAdjust.getBWNameList();
				}
				// After saving, the saved name becomes the selection.
				ctrl.InitializeNameList(nameList);
				ctrl.SelectName = name;
			} else
			{
				if (ctrl.ProcessMode != EPaletteProcessMode.E_PROCESS_MODE_MONO)
				{
					proc.customAdjust.removeColor(name);
					nameList = proc.customAdjust.getColorNameList();
				} else {
					proc.customAdjust.removeBW(name);
					nameList = proc.customAdjust.getBWNameList();
				}
				// Captured before the list is rebuilt; if the deleted name was the selection, the
				// selection falls back to the no-title text.
				bool is_current = ctrl.SelectName == name ? true : false;
				ctrl.InitializeNameList(nameList);
				if (is_current)
				{
					ctrl.SelectName = kCustomNameNoTitle;
				}
			}
			ctrl = null;
		}

		/// <summary>
		/// Loads the preset named by the control into m_AdjustParam, then assigns the same object
		/// back to AdjustParams so that every panel receives it.
		/// </summary>
		public void HandleAdjustLstChanged(object sender, EventArgs e)
		{
			var ctrl = sender as BatchAdjustModeCtrl;

			string name = ctrl.SelectName;
			SetupAdjustParams2CustomName(ctrl.ProcessMode, name);
			AdjustParams = m_AdjustParam;

			ctrl = null;
		}

		/// <summary>
		/// Records the choice in the preferences under a mode-specific key, except for the original
		/// name, then copies the matching entry into m_AdjustParam.
		/// </summary>
		private void SetupAdjustParams2CustomName(EPaletteProcessMode processMode, string selectName)
		{
			// 設定値を設定
			string prefValueName = null;
			if (processMode != EPaletteProcessMode.E_PROCESS_MODE_MONO)
			{
				prefValueName = "Filter/X3F_Name";
			}
			else
			{
				prefValueName = "Filter/X3F_NameBW";
			}
			if (selectName != kCustomNameOriginal)
			{
				PreferenceManager.setSPhotoproXMLFileValue(prefValueName, selectName, true);
			}

			// 選択された名前をセット(AdjustParamも)
			MainProcess proc = MainProcess.getInstance();
			if (processMode != EPaletteProcessMode.E_PROCESS_MODE_MONO)
			{
				CustomAdjustColorEntry entry = null;
				// The original name yields a new default entry; a name found in neither place
				// leaves entry null, and that null is passed on.
				if (selectName == kCustomNameOriginal)
				{
					entry = new CustomAdjustColorEntry();
				} else if (proc.customAdjust.colorList.ContainsKey(selectName))
				{
					entry = proc.customAdjust.colorList[selectName];
				}
				BusinessLogic.ChangeAdjustParamColor(m_AdjustParam, entry, m_Capability);
			} else
			{
				CustomAdjustBWEntry entry = null;
				if (selectName == kCustomNameOriginal)
				{
					entry = new CustomAdjustBWEntry();
				} else if (proc.customAdjust.bwList.ContainsKey(selectName))
				{
					entry = proc.customAdjust.bwList[selectName];
				}
				BusinessLogic.ChangeAdjustParamBw(m_AdjustParam, entry, m_Capability);
			}
		}
	}
}
