/*
 * Each static property maps one entry under the XeWindow path of the preference XML to a typed
 * value through PreferenceManager, keeping no cached copy, so every get and set goes straight to
 * PreferenceManager. Integers are written as decimal text and the two booleans as 0 or 1.
 */
using System;

using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common {
	/// <summary>
	/// Xeバッファウィンドウのプレファレンスの取得設定を行うクラス
	/// </summary>
	public static class XEWindowPreference {
		/// <summary>
		/// Xeバッファウィンドウメインメボディウィンドウの左座標
		/// </summary>
		public static int iWindowLeft {
			get { return PreferenceManager.getSPhotoproXMLFileIntValue("XeWindow/WindowLeft"); }
			// Every setter in this class passes true as the third argument.
			set { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/WindowLeft", value.ToString(), true); }
		}

		/// <summary>
		/// Xeバッファウィンドウメインメボディウィンドウの上座標
		/// </summary>
		public static int iWindowTop {
			get { return PreferenceManager.getSPhotoproXMLFileIntValue("XeWindow/WindowTop"); }
			set { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/WindowTop", value.ToString(), true); }
		}

		/// <summary>
		/// Xeバッファウィンドウメインメボディウィンドウの右座標
		/// </summary>
		public static int iWindowRight {
			get { return PreferenceManager.getSPhotoproXMLFileIntValue("XeWindow/WindowRight"); }
			set { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/WindowRight", value.ToString(), true); }
		}

		/// <summary>
		/// Xeバッファウィンドウメインメボディウィンドウの下座標
		/// </summary>
		public static int iWindowBottom {
			get { return PreferenceManager.getSPhotoproXMLFileIntValue("XeWindow/WindowBottom"); }
			set { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/WindowBottom", value.ToString(), true); }
		}

		/// <summary>
		/// Xeバッファウィンドウメインメボディウィンドウの最大化・標準サイズ状態
		/// </summary>
		public static bool bMaxSize {
			// Convert.ToBoolean on an int is true for any nonzero value, and Convert.ToInt32 on a
			// bool gives 1 or 0. So a stored 2 reads as true and is written back as 1.
			get { return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("XeWindow/MaxSize")); }
			set { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/MaxSize", Convert.ToInt32(value).ToString(), true); }
		}

		/// <summary>
		/// Xe展開時の画像サイズプレファレンスの値
		/// </summary>
		public static int iThumbSize {
			get { return PreferenceManager.getSPhotoproXMLFileIntValue("XeWindow/ThumbSize"); }
			set { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/ThumbSize", value.ToString(), true); }
		}

		/// <summary>
		/// Xe展開メイン画面の表示情報フラグ
		/// </summary>
		public static bool bThumbWithInfo {
			// Reads the same way as bMaxSize, with any nonzero stored value meaning true, while
			// the setter below writes "1" or "0" explicitly.
			get { return ((0 != PreferenceManager.getSPhotoproXMLFileIntValue("XeWindow/ThumbWithInfo")) ? true : false); }
			set {
				if (value == true) { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/ThumbWithInfo", "1", true); }
				else { PreferenceManager.setSPhotoproXMLFileValue("XeWindow/ThumbWithInfo", "0", true); }
			}
		}
	}
}
