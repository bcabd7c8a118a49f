/*
 * Lets the user choose which X3F/X3I items from the main window to process and a destination
 * folder, then extracts each item's main image to a .jpg file with the same base name in that
 * folder. AwakeFromNib sorts the items it was given into three target lists: all, marked and
 * selected. These match the three radio rows. It also preselects a row and shows a size label. On
 * OK, dialogOk checks that the folder exists. It then builds paired lists of source items and
 * destination paths, checking for existing files, lock state and overwrite confirmation. A
 * progress dialog then calls back with indexes into those paired lists, and a successful run
 * stores the folder in preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AppKit;
using Foundation;
using LanveNor.Ui;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Main;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.PreferenceManager;
using ObjCRuntime;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// The registered name is the Objective-C class name the nib uses to create this controller.
	/// </summary>
	[Register ("ExtractionOfJpegDataDialogController")]
	public class ExtractionOfJpegDataDialogController : CtmDialogController
	{
		#region Constant
		// save place
		public const string kLastDirPath		= "SaveDlg/LastDirPath";    //!< save path
		/// <summary>
		/// In openPreference, the value "0" stops the last folder from being restored; any other
		/// value restores it when that folder still exists.
		/// </summary>
		protected const string kSavePlace = "Preference/SavePlace";         //!<保存ダイアログの表示位置モード(直前に開いた場所)
		#endregion
		#region Properties
		/// <summary>
		/// メインウィンドウ処理実体への参照
		/// </summary>
		private MainProcess m_mainProcess = null;

		/// <summary>
		/// メインウィンドウのリストビュー上で選択された全リストビューアイテムのリスト。
		/// ダイアログ初期生成時に全リストビューアイテムを渡す。
		/// </summary>
		private List<CtmListViewItem> m_allX3fItems = null;
		/// <summary>
		/// メインウィンドウのリストビュー上で選択された選択リストビューアイテムのリスト。
		/// ダイアログ初期生成時に選択リストビューアイテムを渡す。
		/// </summary>
		private List<CtmListViewItem> m_selectedX3fItems = null;

		/// <summary>
		/// ダイアログ上でユーザー指定された対象ファイルのうち、
		/// メインリストビュー上の「全てのファイル」でフィルター済みのX3Fファイル情報リスト。
		/// </summary>
		private List<CtmListViewItem> m_targetAllX3fItems = new List<CtmListViewItem>();
		/// <summary>
		/// ダイアログ上でユーザー指定された対象ファイルのうち、
		/// メインリストビュー上の「チェックしたファイルのみ」でフィルター済みのX3Fファイル情報リスト。
		/// </summary>
		private List<CtmListViewItem> m_targetMarkedX3fItems = new List<CtmListViewItem>();
		/// <summary>
		/// ダイアログ上でユーザー指定された対象ファイルのうち、
		/// メインリストビュー上の「選択したファイルのみ」でフィルター済みのX3Fファイル情報リスト。
		/// </summary>
		private List<CtmListViewItem> m_targetSelectedX3fItems = new List<CtmListViewItem>();
		/// <summary>
		/// 処理対象（後比較済み）のX3Fファイル情報リスト。
		/// </summary>
		private List<CtmListViewItem> m_saveX3fItemList = new List<CtmListViewItem>();
		/// <summary>
		/// 保存するJpegファイル名のリスト。
		/// </summary>
		private List<string> m_saveJpgItemList = new List<string>();

		[Outlet]
		CtmButton btnCancelJExt { get; set; }

		[Outlet]
		CtmButton btnOKJExt { get; set; }

		[Outlet]
		CtmButton btnSelectFolderJExt { get; set; }

		[Outlet]
		NSTextField lblSourceSizeJExt { get; set; }

		/// <summary>
		/// Rows 0, 1 and 2 of this radio matrix stand for the all, marked and selected target
		/// lists, and both Targets and SelectionChanged depend on that order.
		/// </summary>
		[Outlet]
		NSMatrix matrixFileSelectJExt { get; set; }

		[Outlet]
		NSTextField txtFolderJExt { get; set; }

		/// <summary>
		/// Called from Dispose after the window is disposed; each outlet is disposed and set to
		/// null, so later reads see null.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (btnCancelJExt != null) {
				btnCancelJExt.Dispose ();
				btnCancelJExt = null;
			}

			if (btnOKJExt != null) {
				btnOKJExt.Dispose ();
				btnOKJExt = null;
			}

			if (btnSelectFolderJExt != null) {
				btnSelectFolderJExt.Dispose ();
				btnSelectFolderJExt = null;
			}

			if (matrixFileSelectJExt != null) {
				matrixFileSelectJExt.Dispose ();
				matrixFileSelectJExt = null;
			}

			if (txtFolderJExt != null) {
				txtFolderJExt.Dispose ();
				txtFolderJExt = null;
			}

			if (lblSourceSizeJExt != null) {
				lblSourceSizeJExt.Dispose ();
				lblSourceSizeJExt = null;
			}
		}

		/// <summary>
		/// Dialogからの返却時にメインウィンドウで利用する、処理対象X3FファイルのListView上のリストビューアイテムのリスト。
		/// </summary>
		public List<CtmListViewItem> Targets {
			// Returns the live list for the selected row, not a copy; a row value other than 0, 1
			// or 2 gives null.
			get {
				List<CtmListViewItem> ret = null;
				switch (matrixFileSelectJExt.SelectedRow) {
				case 0: ret = m_targetAllX3fItems; break;
				case 1: ret = m_targetMarkedX3fItems; break;
				case 2: ret = m_targetSelectedX3fItems; break;
			}
				return ret;
			}
		}
		/// <summary>
		/// 対象ファイルのサイズ表示ラベルの文字列。
		/// </summary>
		public string Folder {
			get {
				// The text is the size string set by InitializeTargetItems or SelectionChanged,
				// not a folder path; it becomes an empty string once the outlets are released.
				if (lblSourceSizeJExt == null) return "";
				return this.lblSourceSizeJExt.StringValue;
			}
		}
		#endregion

		#region Constructors
		// Called when created from unmanaged code
		public ExtractionOfJpegDataDialogController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ExtractionOfJpegDataDialogController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		public ExtractionOfJpegDataDialogController() : base ("ExtractionOfJpegDataDialog")
		{
			Initialize ();
		}
		/// <summary>
		/// Every constructor runs this, so the working lists start empty; m_allX3fItems and
		/// m_selectedX3fItems stay null unless the two-list constructor sets them, and AwakeFromNib
		/// reads both.
		/// </summary>
		void Initialize() {
			this.m_targetAllX3fItems = new List<CtmListViewItem>();
			this.m_targetMarkedX3fItems = new List<CtmListViewItem>();
			this.m_targetSelectedX3fItems = new List<CtmListViewItem>();
			this.m_saveX3fItemList = new List<CtmListViewItem>();
			this.m_saveJpgItemList = new List<string>();
		}
		public ExtractionOfJpegDataDialogController (List<CtmListViewItem> mainWindowX3fItems, List<CtmListViewItem> mainWindowSelectedX3fItems) : base ("ExtractionOfJpegDataDialog")
		{
			Initialize ();

			// Both lists are kept by reference; InitializeTargetItems only reads them to fill the
			// target lists.
			this.m_allX3fItems = mainWindowX3fItems;
			this.m_selectedX3fItems = mainWindowSelectedX3fItems;
		}
		#endregion

		// Shortcut to the strongly typed Window property
		new public ExtractionOfJpegDataDialog Window {
			get {
				return (ExtractionOfJpegDataDialog)base.Window;
			}
		}

		/// <summary>
		/// インターフェースビルダ等通り、NSWindowControllerProtocol.AwakeFromNib()オーバーライド。
		/// ビューの初期化。
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

		    // Binds OK and Cancel to the base dialog's return codes.
		    this.SetupTextButton(this.btnOKJExt, CtmDialogController.RETURN_CODE.OK, false);
			this.SetupTextButton(this.btnCancelJExt, CtmDialogController.RETURN_CODE.CANCEL, false);

			this.btnSelectFolderJExt.Activated += this.HandleShFolderClick;
            InitializePanelSP(btnSelectFolderJExt, this.txtFolderJExt);

			// Needs the radio matrix and size label outlets, so it runs here rather than in the
			// constructor.
			this.InitializeTargetItems ();

			this.txtFolderJExt.Editable = true;

			//m_fileListPathから保存先ディレクトリを抜き出す。（stringValue->初期ディレクトリ）
			int samePartIndex = this.m_allX3fItems[0].imageFileInfoItem.imageFileInfo.FileName.LastIndexOf("/");
			// The default folder is the directory of the first item's file; for a FileName of
			// /photos/set1/IMG1.X3F, the last "/" splits it and Substring gives /photos/set1.
			this.txtFolderJExt.StringValue = this.m_allX3fItems[0].imageFileInfoItem.imageFileInfo.FileName.Substring(0, samePartIndex);

			//preference.xmlでLastDir状態を参照し保存場所に復元（変化前に必要）->openPreference
			this.openPreference();

			// The shared main process is kept for the per-item extraction callback.
			m_mainProcess = MainProcess.getInstance();
		}
		
		
		protected override void Dispose(bool disposing) {
			
			// The handler is detached and the target lists cleared before the window is disposed
			// and the outlets are released.
			this.btnSelectFolderJExt.Activated -= this.HandleShFolderClick;

			this.m_targetAllX3fItems.Clear();
			this.m_targetMarkedX3fItems.Clear();
			this.m_targetSelectedX3fItems.Clear();
			
			Window.Dispose ();
			this.ReleaseDesignerOutlets();
			base.Dispose(disposing);		
		}

		public override void dialogOk (object sender, EventArgs e)
		{
			// ディレクトリが存在しない場合にメッセージダイアログ表示
			if (!Directory.Exists(this.txtFolderJExt.StringValue)) {
				// A missing folder keeps the dialog open, because the message is shown and the
				// method returns before the base OK handling and extraction.
				var msgDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_MSG_ALERT");
				msgDialog.RunModal();
				msgDialog.Dispose();
				return;
			}

			// preferenceに書き込む
			this.closePreference();

			// The base OK handling runs first; extraction and its progress dialog follow.
			base.dialogOk(sender, e);

			this.ExtractionOfJpegDataDialogX3FtoJpeg();
		}
		/// <summary>
		/// Opens Pereference.
		/// </summary>
		protected void openPreference()
		{
			// The saved folder replaces the default from AwakeFromNib only when the save-place
			// mode isn't "0" and the folder still exists, so a deleted folder falls back to the
			// first item's directory.
			string savedPath = PreferenceManager.getSPhotoproXMLFileStringValue(kLastDirPath);
			
			string savePlace = PreferenceManager.getSPhotoproXMLFileStringValue(kSavePlace);
			if(savePlace != "0" && (Directory.Exists(savedPath))){
				this.txtFolderJExt.StringValue = savedPath;
			}
		}

		/// <summary>
		/// Closes Pereference.
		/// </summary>
		protected void closePreference()
		{
			
		}

        /// <summary>
        /// パネル初期化（フォルダ指定）
        /// </summary>
        /// <param name="btnFolder">フォルダ選択ボタン</param>
        /// <param name="txtFolder">フォルダテキスト</param>
        protected void InitializePanelSP(CtmButton btnFolder, NSTextField txtFolder)
        {
            ((AppDelegate)NSApplication.SharedApplication.Delegate).SetupButtonImage(btnFolder, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");
        }
		/// <summary>
        /// フォルダ指定押下時のデリゲートメソッド
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		/// <param name='e'>
		/// E.
		/// </param>
		public void HandleShFolderClick(object sender, EventArgs e)
		{
			// The panel lets the user pick folders only and opens at the current text; the text is
			// replaced only when RunModal returns 1, so a cancel keeps the old path.
			NSOpenPanel panel = NSOpenPanel.OpenPanel;
			panel.CanChooseDirectories = true;
			panel.CanCreateDirectories = true;
			panel.CanChooseFiles = false;
			panel.DirectoryUrl = new NSUrl (this.txtFolderJExt.StringValue, true);
			if (panel.RunModal () == 1){
				this.txtFolderJExt.StringValue = panel.Url.Path;
			}
		}

		/// <summary>
		/// ダイアログに渡されたサムネイルリストビュー上のX3Fアイテムリストから、
		/// 変換対象のX3Fアイテムを絞り込み、3種類のリストにフィルター済みのアイテムを分類する。
		/// 同時に、ダイアログのラジオボタンに合計容量などの情報を表示する。
		/// </summary>
		private void InitializeTargetItems() {
			//ユーザ選択対象ファイルリストの設定
			foreach (var x3fItem in this.m_allX3fItems) {
				// Only X3F and X3I items enter any target list.
				if (BusinessLogic.isX3F(x3fItem) || BusinessLogic.isX3I(x3fItem))
					this.m_targetAllX3fItems.Add(x3fItem);
			}
			
			// The marked list is a subset of the filtered all list, in the same order.
			foreach (var x3fItem in this.m_targetAllX3fItems) {
				if (x3fItem.Mark)
					this.m_targetMarkedX3fItems.Add(x3fItem);
			}
			
			// The selected list is filtered from the separate selected input, not from the all
			// list.
			foreach (var x3fItem in this.m_selectedX3fItems) {
				if (BusinessLogic.isX3F(x3fItem) || BusinessLogic.isX3I(x3fItem))
					this.m_targetSelectedX3fItems.Add(x3fItem);
			}
			
			//ラジオボタン初期状態の設定
			var allCells = this.matrixFileSelectJExt.Cells;
			// Rows 1 and 2 are disabled when their list is empty, while row 0 stays enabled.
			allCells[1].Enabled = 0 < this.m_targetMarkedX3fItems.Count;
			allCells[2].Enabled = 0 < this.m_targetSelectedX3fItems.Count;
			
			string lblString = "";
			// Preference order is selected, then marked, then the nib's own row; for example, 3
			// selected and 5 marked items preselect row 2.
			if (0 < this.m_targetSelectedX3fItems.Count) {
				this.matrixFileSelectJExt.SelectCell(2, 0);
				lblString = BusinessLogic.GetImageSizeMP(this.m_targetSelectedX3fItems);
			} else if (0 < this.m_targetMarkedX3fItems.Count) {
				this.matrixFileSelectJExt.SelectCell(1, 0);
				lblString = BusinessLogic.GetImageSizeMP(this.m_targetMarkedX3fItems);
			} else {
				lblString = BusinessLogic.GetImageSizeMP(this.m_targetAllX3fItems);
			}
			this.lblSourceSizeJExt.StringValue = Utility.GetResourceStringIfNeeded(lblString);

			//ラジオボタン各項目の文字列更新
			string numLabel = BusinessLogic.GetImagesCountAndTotalSizeString(this.m_targetAllX3fItems, true);
			// The count and size text is added to the nib's title; rows 1 and 2 keep their plain
			// title when the helper returns an empty string.
			allCells[0].SetTitleWithMnemonic(allCells[0].Title + numLabel);
			numLabel = BusinessLogic.GetImagesCountAndTotalSizeString(this.m_targetMarkedX3fItems, true);
			if (0 < numLabel.Length)
				allCells[1].SetTitleWithMnemonic(allCells[1].Title + numLabel);
			numLabel = BusinessLogic.GetImagesCountAndTotalSizeString(this.m_targetSelectedX3fItems, true);
			if (0 < numLabel.Length)
				allCells[2].SetTitleWithMnemonic(allCells[2].Title + numLabel);
		}
		
		/// <summary>
		/// Selections the changed.
		/// </summary>
		/// <param name='sender'>
		/// Sender.
		/// </param>
		[Export("SelectionChanged:")]
		public void SelectionChanged (NSObject sender) {
			// Reacts only to the file-select matrix and recomputes the size label for the newly
			// selected row with the same helper used at start-up.
			NSMatrix tmpMatrix = sender as NSMatrix;
			if (tmpMatrix == this.matrixFileSelectJExt) {
				string lblString = "";
				switch (this.matrixFileSelectJExt.SelectedRow) {
				case 0: lblString = BusinessLogic.GetImageSizeMP(this.m_targetAllX3fItems); break;
				case 1: lblString = BusinessLogic.GetImageSizeMP(this.m_targetMarkedX3fItems); break;
				case 2: lblString = BusinessLogic.GetImageSizeMP(this.m_targetSelectedX3fItems); break;
				}
				this.lblSourceSizeJExt.StringValue = Utility.GetResourceStringIfNeeded(lblString);
			}
		}

		#region extraction Jpeg
        /// <summary>
        /// X3FをJpegに変換する（Dialog用）
        /// </summary>
        private void ExtractionOfJpegDataDialogX3FtoJpeg()
        {
            // A false result means the user cancelled or a locked target was found, and nothing is
            // extracted.
            var targets = this.Targets;
            if(!this.ExtractionOfJpegDataDialogX3FtoJpegMethod(targets))
            {
                return;
            }
            // When every item was skipped, no progress dialog appears.
            if (0 < m_saveX3fItemList.Count)
            {
                // The dialog gets the count of paired entries; the Next callback indexes both save
                // lists with the index it receives.
                var dlg = new ProgressStatusDialogNormalController(m_saveX3fItemList.Count, ExtractJpegDelegateThreadFuncStart, ExtractJpegDelegatThreadFuncNext, null);
                if (dlg != null)
                {
                    NSWindow window = dlg.Window;
                    window.MakeKeyAndOrderFront(this);
                    // The modal return code decides whether the folder is remembered or an error
                    // alert is shown.
                    int ret = (int)NSApplication.SharedApplication.RunModalForWindow(window);

                    if (ret == (int)CtmProgressStatusDialogController.RETURN_CODE.SUCCESSED)
                    {
            			// Only a successful run stores the folder under kLastDirPath, which
            			// openPreference reads next time.
            			PreferenceManager.setSPhotoproXMLFileValue(kLastDirPath, this.txtFolderJExt.StringValue, true);
                	}else if(ret == (int)CtmProgressStatusDialogController.RETURN_CODE.ERROR){
                		
						// The tags give the title, message and button text; a tag with no entry
						// leaves its slot as an empty string.
						string[] tags = {"E_STR_MSGDLG_ERROR","E_STR_RENAMEDLG_INVALIDNAME","E_STR_MSGDLG_OK"};

						StringTxtData std = null;
						string[] texts = {"","","",""};
						int i = 0;
						foreach (string ele in tags) {
							std = Utility.GetStringTxt4Control(ele);
							if(std != null){
								texts[i] = std.Text;
							}
							++i;
						}
						NSAlert msgDialog = new NSAlert()
						{
							MessageText = texts[ 0 ],
							InformativeText = texts[ 1 ]
						};
						msgDialog.AddButton(texts[ 2 ]);
						msgDialog.RunModal();
					}
                    // The progress controller is disposed whichever code it returned.
                    dlg.Dispose();
                    dlg = null;
                }
            }
        }

		/// <summary>
		/// Extractions the of jpeg data dialog x3 fto jpeg method.
		/// </summary>
		/// <returns>
		/// The of jpeg data dialog x3 fto jpeg method.
		/// </returns>
		/// <param name='saveList'>
		/// Save list.
		/// </param>
		private bool ExtractionOfJpegDataDialogX3FtoJpegMethod(List<CtmListViewItem> saveList)
		{
			string sJpegFileName;
			// The trailing slash lets MakeJpegFileName add the base name directly.
			string folder = this.txtFolderJExt.StringValue + "/";

			// Both lists are cleared on every OK so that their indexes stay paired.
			this.m_saveX3fItemList.Clear();
			this.m_saveJpgItemList.Clear();
			// Holds the destination paths that already exist on disk, or null when none do.
			var dupList = CheckDuplicationJpegFile(saveList);

			//保存予定ファイル（または保存予定ファイル名）がプロテクトされているか
			if (this.checkLockedFiles(dupList)) {
				// Any existing destination that is locked ends the whole run before any overwrite
				// prompt.
				return false;
			}

			// Stays true while the user should still be asked about duplicates; choosing All, or
			// the no-warning preference in the multi-file case, turns it off so later duplicates
			// are added without asking.
			bool sameSwitch = true;
			DialogResult result = DialogResult.Cancel;
			bool addFlag = false;
			// The value "0" means overwrite without a warning.
			var saveOverFileWrite = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileOverWriteAlert");
			
			//取り込んだファイルをアイテムリストの最後に追加していく
			foreach (CtmListViewItem item in saveList) {
				sJpegFileName		= MakeJpegFileName(folder, item.ToString());
				addFlag = false;
				// With no existing destinations, every item is added.
				if (null == dupList || 0 >= dupList.Count) {
					addFlag = true;
				} else if (null != dupList.Where(ex=>ex == sJpegFileName).Select(ex=>ex).FirstOrDefault())
				{
					// A single duplicate uses the singular dialog: OK adds it after a second lock
					// check, No ends the run, and any other result leaves the item out and carries
					// on.
					if(1 == dupList.Count){
						//1ファイル
						if(sameSwitch == true)
						{
							if(saveOverFileWrite == "0")
							{
								addFlag = true;
							}
							else
							{
								var dlg = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", sJpegFileName);
								result = dlg.RunModal();
								if(NSCellStateValue.On == dlg.ctmCheckBoxNoDisplayWarning.State)
								{
									// Ticking the checkbox turns off this warning and all warnings
									// in preferences for later runs.
									PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
									PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
								}
								dlg.Dispose();
								if(result == DialogResult.OK){
									//ロックチェック
									if(this.checkLockedFiles(dupList)){return false;}
									addFlag = true;
								}
								else if(result == DialogResult.No){
									return false;
								}
							}
						}
					}else{
						//複数ファイル
						if (sameSwitch == true)
						{
							// With several duplicates, the no-warning preference acts like
							// choosing All.
							if (saveOverFileWrite == "0")
							{
								addFlag = true;
								sameSwitch = false;
								result = DialogResult.All;
							}
							else
							{
								// Each duplicate is asked about until All is chosen: OK adds it,
								// No skips it, All adds it and every later duplicate, and Cancel
								// ends the run.
								MessageBoxDialogWarningMultiple webox = new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1", sJpegFileName);
								result = webox.RunModal();
								if (webox.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On){
									PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
									// The local copy is updated too, so later duplicates in this
									// run take the "0" branch and skip the dialog.
									saveOverFileWrite = "0";
									PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
								}
								webox.Dispose();
								sameSwitch = true;
							}
							if(result == DialogResult.OK){
								addFlag = true;
							}
							else if(result == DialogResult.No){
								addFlag = false;
							}
							else if(result == DialogResult.All){
								addFlag = true;
								sameSwitch = false;
							}
							else if(result == DialogResult.Cancel){
								return false;
							}
						}
						else{
							// After All, the remaining duplicates are added without a dialog.
							addFlag = true;
						}
					}
				}
				else
				{
					// Items whose destination doesn't exist yet are added.
					addFlag = true;
				}

				if(addFlag)//保存データ情報ファイルリストに加える
				{
					// Both lists grow together, so index i in each refers to the same source and
					// destination.
					this.m_saveX3fItemList.Add(item);
					this.m_saveJpgItemList.Add(sJpegFileName);
				}
			}
			
			return true;
		}

		/// <summary>
		/// 保存予定ファイルがプロテクトされていないかをチェックする
		/// </summary>
		/// <returns>
		/// true=プロテクトされている（保存できない）/false=プロテクトされていない（保存可能）
		/// </returns>
		/// <param name='saveNameList'>
		/// Save file name list.
		/// </param>
		public bool checkLockedFiles(List<string> saveNameList)
		{
			//処理対象の被占有状態を確認
			bool ret = false;
			
			// A null or empty list means there is nothing to check.
			if(null == saveNameList || 0 >= saveNameList.Count)
			{
				return false;
			}

			foreach (var sSaveFileName in saveNameList)
			{
				//処理対象JPGファイルが、対象フォルダ配下に存在するか確認する
				if (File.Exists(sSaveFileName))
				{
					NSFileAttributes na = null;
					//ファイル（ファイル名）がロックされていたらメッセージを出力して終了する
					if (NSUtility.IsFileDirLocked(sSaveFileName, ref na))
					{
						// The message is posted to the main thread, and the method returns true at
						// the first locked existing file without checking the rest.
						InvokeOnMainThread (
							()=> {
								MessageBoxDialogOK msgDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_ERR_READONLY", sSaveFileName);
								msgDialog.RunModal ();
								msgDialog.Dispose ();
								}
						);
						return true;
					}
				}
			}
			return ret;
		}

        /// <summary>
        /// 重複ファイルリストを作る
        /// </summary>
        /// <param name="saveList">処理対象</param>
        /// <returns>重複ファイルリスト</returns>
        private List<string> CheckDuplicationJpegFile(List<CtmListViewItem> saveList)
        {
            // Stays null when no destination exists, which the caller treats the same as an empty
            // list.
            List<string> dupList = null;
            foreach (CtmListViewItem myX3fItem in saveList)
            {
                // The path is built the same way as in the save loop, so the string comparison
                // there matches these entries.
                string sJpegFileName = MakeJpegFileName(this.txtFolderJExt.StringValue + "/", myX3fItem.ToString());
                if (File.Exists(sJpegFileName))
                {
                    if (dupList == null)
                    {
                        dupList = new List<string>();
                    }
                    dupList.Add(sJpegFileName);
                }
            }
            return dupList;
        }


        /// <summary>
        /// Jpegファイル名に拡張情報を付加する
        /// </summary>
        /// <returns>The jpeg file name.</returns>
        /// <param name="sJpegFileNamePath">パス込みのファイル名</param>
        /// <param name="sX3FfileName">ファイル名(拡張子を除く)</param>
        private string MakeJpegFileName (string sJpegFileNamePath, string sX3FfileName)
        {
            // For example, folder "/out/" and name "IMG_01.X3F" give "/out/IMG_01.jpg"; only the
            // last extension is replaced.
            return (sJpegFileNamePath + Path.GetFileNameWithoutExtension(sX3FfileName) + ".jpg");
        }

        //処理中ダイアログを表示中に呼ばれるコールバック関数
        public bool ExtractJpegDelegateThreadFuncStart()
        {
            // Does no setup and always returns true.
            return true;
        }
        //処理中ダイアログを表示中に呼ばれるコールバック関数
        public bool ExtractJpegDelegatThreadFuncNext(int index)
        {

            bool ret = true;
            try
            {
                // The index selects the same position in both save lists, so the lists must stay
                // paired.
                var srcImgInfo = this.m_saveX3fItemList[index].imageFileInfoItem.imageFileInfo;
				var dstJpgFile = this.m_saveJpgItemList[index];
				m_mainProcess.extractMainImage(srcImgInfo, dstJpgFile);
	            

            }
            catch (Exception ex)
            {
				// The error is shown for this item and ret stays true, so the callback still
				// reports success for a failed item.
				MessageBoxDialogOK msgDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
				msgDialog.RunModal();
				msgDialog.Dispose();
            }
            return ret;
        }
		#endregion
	}
}
