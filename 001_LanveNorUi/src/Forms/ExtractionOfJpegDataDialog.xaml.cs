/*
 * Lets the user pick a destination folder for extracted JPEG data and one of three selection modes
 * held in matrix items. AwakeFromNib subscribes the Opened handler, so the dialog's setup happens
 * only if it runs first. On Opened, the buttons are styled, the folder box is made read-only and
 * the folder button is wired. The folder comes either from the stored SpJpegFolder value or from a
 * folder panel that starts at Documents. dialogOk looks for .pfl files in the preference output
 * folder, enables OK only if one exists and then loads a fixed preference file from there.
 */
using Common_MAUI;
using Microsoft.Maui.Platform;
using Platforms;
using PreferenceManager_MAUI;
using Config.x3f;
using LanveNor.Common;
using LanveNor.MainProcess;
using LanveNor.Ui.View;
using DownloadManager_MAUI;
using Foundation;
using ImageProcessingManager_MAUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Essentials;
using Microsoft.Maui.Graphics;
using UIKit;

namespace LanveNor.Ui.Forms
{
	public partial class ExtractionOfJpegDataDialog : CtmPage4Modal
	{
		/// <summary>
		/// Write-only selector for the three matrix items: 0, 1 and 2 check the matching item, and
		/// any other value leaves every item as it was.
		/// </summary>
		public int FileSelectJExt
		{
			set
			{
				switch (value)
				{
					case 0:
						// 正転
						matrixFileSelectJExt0.SetRandomlyIsChecked(true);
						break;

					case 1:
						// 逆転
						matrixFileSelectJExt1.SetRandomlyIsChecked(true);
						break;

					case 2:
						// すべて
						matrixFileSelectJExt2.SetRandomlyIsChecked(true);
						break;
				}
			}
		}

		public ExtractionOfJpegDataDialog(List<CtmListViewItem> mainWindowX3fItems, List<CtmListViewItem> mainWindowSelectedX3fItems)
		{
			InitializeComponent();
		}

		private void Initialize()
		{
		}

		/// <summary>
		/// Until this runs, neither the panel redraw nor the Opened setup is subscribed, so opening
		/// the dialog would skip the styling and folder wiring.
		/// </summary>
		public void AwakeFromNib()
		{
			absLayout.HandlerChanged += absLayout_HandlerChanged;

			this.Opened += CtmDialog_Opened;
		}

		/// <summary>
		/// Runs when the layout receives its platform handler, which is when both panels draw their
		/// image bases; the matrix height is only logged.
		/// </summary>
		private void absLayout_HandlerChanged(object sender, EventArgs e)
		{
			panelBase1.DrawImageBase();
			panelBase2.DrawImageBase();

			Common.Common.WriteLineDebug("matrixFileSelectJExt.Height: " + matrixFileSelectJExt.Height);
		}

		private void CtmDialog_Opened(object sender, EventArgs e)
		{
			absLayout.HandlerChanged += absLayout_HandlerChanged;

			MacUtility.SetCornerRadiusUsedOsVersion(ref btnCancelJExt);
			MacUtility.SetCornerRadiusUsedOsVersion(ref btnOKJExt);

			btnCancelJExt.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnOKJExt.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnSelectFolderJExt.BorderColor = GlobalConstantsApp.ButtonShadowColor;

			#region matrix

			InitializePanelSP(this.txtFolderJExt);

			//チェックボックスの作成
			InitializeTargetItems();

			#endregion matrix
		}

		public void dialogOk(object sender, EventArgs e)
		{
			tagPREFERENCE_LIST preference = new tagPREFERENCE_LIST();

			//現像設定ファイル置き場取得
			var preferencePath = "";
			CPreferenceManager.GetInstance().GetValueString(PreferenceFileManagerCategory.PreferenceFileOutputFolder, out preferencePath);

			//現像設定ファイル一覧
			System.Collections.Generic.IEnumerable<string> preferenceFiles = new System.Collections.Generic.List<string>();

			// EnumerateFiles is lazy, so the Count() below is what actually walks the folder; when
			// the folder is missing, the empty list stands in and Count() is never reached because
			// of the && short-circuit.
			bool directoryExists = Directory.Exists(preferencePath);
			if (directoryExists == true)
			{
				preferenceFiles = Directory.EnumerateFiles(preferencePath, "*.pfl");
			}

			// Example: the folder exists but holds only .txt files, so Count() is 0, OK is
			// disabled and nothing is loaded; with one or more .pfl files, OK is enabled and
			// PreferenceTemp_2.pfl in that folder is loaded.
			var isEnabled = directoryExists == true && preferenceFiles.Count() >= 1;
			btnOKJExt.IsEnabled = isEnabled;

			if (isEnabled == true)
			{
				var str = preferencePath + "/PreferenceTemp_2.pfl";
				CPreferenceManager.LoadPreference(str, out preference);
			}
		}

		public void dialogCancel(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Reads the current Preference entry, writes the same string back, and then persists the
		/// profile with SaveProfileStr.
		/// </summary>
		protected void openPreference()
		{
			// 選択中の現像設定を一時退避
			var strCurrent = "";
			CPreferenceManager.GetInstance().GetValueString(PreferenceManager_MAUI.PreferenceManagerCategory.Preference, out strCurrent);

			CPreferenceManager.GetInstance().PutValueString(PreferenceManager_MAUI.PreferenceManagerCategory.Preference, strCurrent);
			CPreferenceManager.GetInstance().SaveProfileStr();
		}

		/// <summary>
		/// Does the same read and write-back as openPreference, but without SaveProfileStr, so
		/// nothing is persisted here.
		/// </summary>
		protected void closePreference()
		{
			// 退避させていた現像設定を戻す
			var str = "";
			CPreferenceManager.GetInstance().GetValueString(PreferenceManager_MAUI.PreferenceManagerCategory.Preference, out str);

			CPreferenceManager.GetInstance().PutValueString(PreferenceManager_MAUI.PreferenceManagerCategory.Preference, str);
		}

		/// <summary>
		/// The folder box is made read-only so that its text changes only through
		/// HandleShFolderClick, which is attached to the folder button here.
		/// </summary>
		protected void InitializePanelSP(Entry txtFolder)
		{
			txtFolderJExt.IsReadOnly = true;
			btnSelectFolderJExt.Clicked += HandleShFolderClick;
		}

		public void HandleShFolderClick(object sender, EventArgs e)
		{
			Common.Common.WriteLineDebug("	HandleShFolderClick call.");

			var alertController = new CtmFileOpenPanel();

			alertController.AlertController = UIAlertController.Create("Select JPEG Destination Folder", "", UIAlertControllerStyle.Alert);

			var folderPath = "";
			// A stored SpJpegFolder value is put straight into the box; the folder panel is shown
			// only when GetValueString reports failure.
			var isOk = CPreferenceManager.GetInstance().GetValueString(PreferenceManager_MAUI.PreferenceManagerCategory.SpJpegFolder, out folderPath);
			if ((!isOk))
			{
				var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
				var parentFoldper = NSUrl.FromFilename(documentsPath);
				// The panel is awaited on the main thread; an NSUrl result contributes its Path,
				// any other result its string form, and a null or empty result leaves the box
				// unchanged.
				UIApplication.SharedApplication.BeginInvokeOnMainThread(async () =>
				{
					// The chosen folder is written into the text box.
					var folderUrl = await alertController.FolderPanel(parentFoldper);
					var chosenFolder = (object)folderUrl is NSUrl chosenUrl ? chosenUrl.Path : folderUrl?.ToString();
					if (!string.IsNullOrEmpty(chosenFolder))
					{
						txtFolderJExt.Text = chosenFolder;
					}
				});
			}
			else
			{
				txtFolderJExt.Text = folderPath;
			}
		}

		private void InitializeTargetItems()
		{
		}

		/// <summary>
		/// Exported under the Objective-C selector "SelectionChanged:" and passes the event
		/// unchanged to the matrix control.
		/// </summary>
		[Export("SelectionChanged:")]
		public void SelectionChanged(object sender, CheckedChangedEventArgs e)
		{
			matrixFileSelectJExt.SelectionChanged(sender, e);
		}
	}
}
