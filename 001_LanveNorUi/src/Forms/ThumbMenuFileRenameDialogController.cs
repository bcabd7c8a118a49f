/*
 * Previews and performs a batch rename of selected image files into one directory, each new name
 * being a base text, a running number and the old extension. The list-taking constructor keeps the
 * first file's directory and the bare file names; AwakeFromNib then fills the inputs and headers
 * and gives the table a two-column data source. Each edit of the name or number field rebuilds the
 * new names and reloads the table. On OK, the base name is checked for forbidden characters, every
 * pair is checked for a lock or an existing target, and only then are the files moved in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Foundation;
using AppKit;
using CoreGraphics;
using CoreImage;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// ファイル名を一括変更するする
	/// </summary>
	[Register ("ThumbMenuFileRenameDialogController")]
	public class ThumbMenuFileRenameDialogController : CtmDialogController, IWindowClosingDelegate
	{
		/// <summary>
		/// 新しい名前の列の識別子
		/// </summary>
		public const string NEW_NAME = "newName";

		/// <summary>
		/// 元の名前の列の識別子
		/// </summary>
		public const string OLD_NAME = "oldName";

		/// <summary>
		/// 一覧の列の識別子リスト
		/// </summary>
		internal static List<string> Keys = new List<string>(new string[]{ OLD_NAME, NEW_NAME });

		/// <summary>
		/// 閉じるイベントデリゲート
		/// </summary>
		private AboutBrirerelDialogDelegate m_delegate;

		/// <summary>
		/// 選択されたファイルの対象ディレクトリ
		/// </summary>
		private string m_sFileFullPath;

		#region *** Outlets ***
		/// <summary>
		/// Outlets are connected by the nib load and are disposed and cleared in
		/// ReleaseDesignerOutlets, which Dispose calls near its end.
		/// </summary>
		[Outlet]
		private CtmButton BtnDialogCancel { get; set; }

		[Outlet]
		private CtmButton BtnDialogOK { get; set; }

		[Outlet]
		private NSArrayController myConnectArray { get; set; }

		/// <summary>
		/// EditThumbMenuInitialize sets its DataSource, and later methods cast it back to
		/// FileNameTableDataSource, so that must happen before any name edit or OK.
		/// </summary>
		[Outlet]
		private NSTableView TableViewNameList { get; set; }

		[Outlet]
		private NSTableColumn TblColNewNameList { get; set; }

		[Outlet]
		private NSTableColumn TblColOldNameList { get; set; }

		[Outlet]
		private CtmTextInputView TextRenameName { get; set; }

		[Outlet]
		private CtmTextInputView TextRenameNumber { get; set; }

		[Outlet]
		private NSScrollView ViewRenameList { get; set; }

		/// <summary>
		/// アウトレットの解放
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			// The null checks skip outlets that were never connected or were already released, and
			// nulling afterwards keeps a second call from disposing again.
			if (BtnDialogCancel != null) {
				BtnDialogCancel.Dispose ();
				BtnDialogCancel = null;
			}

			if (BtnDialogOK != null) {
				BtnDialogOK.Dispose ();
				BtnDialogOK = null;
			}

			if (myConnectArray != null) {
				myConnectArray.Dispose ();
				myConnectArray = null;
			}

			if (TableViewNameList != null) {
				TableViewNameList.Dispose ();
				TableViewNameList = null;
			}

			if (TblColNewNameList != null) {
				TblColNewNameList.Dispose ();
				TblColNewNameList = null;
			}

			if (TblColOldNameList != null) {
				TblColOldNameList.Dispose ();
				TblColOldNameList = null;
			}

			if (TextRenameName != null) {
				TextRenameName.Dispose ();
				TextRenameName = null;
			}

			if (TextRenameNumber != null) {
				TextRenameNumber.Dispose ();
				TextRenameNumber = null;
			}

			if (ViewRenameList != null) {
				ViewRenameList.Dispose ();
				ViewRenameList = null;
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="LanveNor.Ui.Forms.ThumbMenuFileRenameDialogController"/> class.
		/// </summary>
		/// <param name="handle">Handle.</param>
		public ThumbMenuFileRenameDialogController (IntPtr handle) : base (handle)
		{
			// Note: this .ctor should not contain any initialization logic.
			Initialize();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LanveNor.Ui.Forms.ThumbMenuFileRenameDialogController"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
		[Export ("initWithCoder:")]
		public ThumbMenuFileRenameDialogController (NSCoder coder) : base (coder)
		{
			// Note: this .ctor should not contain any initialization logic.
			Initialize();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ThumbMenuFileRenameDialogController"/> class.
		/// </summary>
		public ThumbMenuFileRenameDialogController () : base("ThumbMenuFileRenameDialog")
		{
			// With no file list, m_sImageFileList stays null, so EditThumbMenuInitialize returns
			// at once and the table gets no data source.
			Initialize();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LanveNor.Ui.Forms.ThumbMenuFileRenameDialogController"/> class.
		/// </summary>
		/// <param name="sImageFileList">S image file list.</param>
		public ThumbMenuFileRenameDialogController (List<String> sImageFileList) : base("ThumbMenuFileRenameDialog")
		{
			// InitializeSelectUnit must run before AwakeFromNib, which reads m_sImageFileList to
			// build the table.
			Initialize();
			InitializeSelectUnit(sImageFileList);
		}

		/// <summary>
		/// イニシャライズ
		/// </summary>
		void Initialize()
		{
		}

		/// <summary>
		/// Hides the base Window with a cast, which throws InvalidCastException if the nib's window
		/// is not a ThumbMenuFileRenameDialog.
		/// </summary>
		new public ThumbMenuFileRenameDialog Window
		{
			get { return (ThumbMenuFileRenameDialog)base.Window; }
		}

		#region -implicit- (main)
		#region -- 作成時ロード
		/// <summary>
		/// ロード(別xibからロードする場合)
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			
			// Ok, Cancel ボタン 文字設定、SetupTextButton は先頭に
			SetupTextButton(BtnDialogOK, RETURN_CODE.OK, false);
			SetupTextButton(BtnDialogCancel, RETURN_CODE.CANCEL, false);

			// イベントハンドラー		
			TextRenameName.MyEventDidChange += HandlerEventDidChangeName;
			// Both fields' change events rebuild the new-name column; Dispose removes them again.
			TextRenameNumber.MyEventDidChange += HandlerEventDidChangeNumber;

			// ウィンドウデリゲート
			m_delegate = new AboutBrirerelDialogDelegate(this);
			// The delegate is kept in a field so Dispose can detach and dispose it.
			Window.Delegate = m_delegate;

			// The inputs are filled first because EditThumbMenuInitialize reads
			// TextRenameName.StringValue to build the first new names.
			InitializeInputItem();
			InitializeListViewProperty();
			
			// 一覧の初期化
			EditThumbMenuInitialize(m_sImageFileList);
		}
		#endregion
		#endregion

		/// <summary>
		/// リソースの明示的な解放
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// イベントハンドラー		
			TextRenameName.MyEventDidChange -= HandlerEventDidChangeName;
			// Handlers are removed while the text fields still exist, before
			// ReleaseDesignerOutlets nulls them.
			TextRenameNumber.MyEventDidChange -= HandlerEventDidChangeNumber;

			m_delegate.Dispose();
			m_delegate = null;

			// The window's delegate is cleared after m_delegate is disposed and before the window
			// itself is disposed.
			Window.Delegate = null;
			Window.Dispose();

			ReleaseDesignerOutlets ();
			
			base.Dispose( disposing );
		}

		#region -- CtmDialogController で閉じる can override
		/// <summary>
		/// ダイアログのdialogCancel.オーバーロード
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public override void dialogCancel(object sender, EventArgs e)
		{
			base.dialogCancel(sender, e);
		}
		
		
		/// <summary>
		/// ダイアログのdialogOk.オーバーロード
		/// そのファイルが存在する場合処理は、それを制御する
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public override void dialogOk(object sender, EventArgs e)
		{
			// 使用できない文字のチェック
			if(TextRenameName.StringValue.IndexOfAny(new char[]{ '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) != -1 ) {
				#region MessageBoxDialogOK
				// Only the base name is checked. For example, "scan/" contains '/', so IndexOfAny
				// returns 4, this alert appears and the dialog closes as canceled with no file
				// renamed.
				MessageBoxDialogOK errorType = new MessageBoxDialogOK(
					"E_STR_MSGDLG_ERROR",
					StringTextEnums.E_STR_IMGLIST_RENAME_ALERT_INPUT_CHARS.ToString(), null, false);
				
				errorType.RunModal();
				errorType.Dispose();
				#endregion
				// 変更せず
				dialogCancel(sender, e);
				return;
			}
	
			// A false result means the rename method has already shown its own alert, so here the
			// dialog only closes as canceled.
			try {	
				// ファイル名の変更実行
				if(!FileMoveThumbMenuFileRenameDialogListView()) {
					dialogCancel(sender, e);
					return;
				}
			}
			catch (Exception) {	// エラーハンドル
				#region MessageBoxDialogOK
				MessageBoxDialogOK errorType = new MessageBoxDialogOK(
					"E_STR_MSGDLG_ERROR",
					StringTextEnums.E_STR_IMGLIST_RENAME_ALERT_INPUT_CHARS.ToString(), null, true);

				errorType.RunModal();
				errorType.Dispose();
				#endregion
				// 変更せず
				dialogCancel(sender, e);
				return;
			}

			// Reached only after every file in the list has been moved.
			base.dialogOk(sender, e);
		}
		#endregion

		/// <summary>
		/// NSWindowDelegate.WindowShouldCloseを実装（メインウィンドウが閉じるとき）
		/// </summary>
		/// <returns><c>true</c>, if should close was windowed, <c>false</c> otherwise.</returns>
		/// <param name="sender">Sender.</param>
		public bool WindowShouldClose (NSObject sender)
		{
			// Returning false keeps the window from closing by itself; the close goes through
			// dialogCancel, the same path as the Cancel button.
			dialogCancel(sender, null);
			return false;
		}

		/// <summary>
		/// 元の名前と新しい名前の一覧を表示するデータソース
		/// </summary>
		private class FileNameTableDataSource : NSTableViewDataSource
		{
			/// <summary>
			/// Two parallel lists: row i shows m_oldNameList[i] beside m_newNameList[i].
			/// </summary>
			public List<string> m_oldNameList{ get; set;}
			public List<string> m_newNameList{ get; set;}

			/// <summary>
			/// Both lists are stored only when their counts match; otherwise both properties stay
			/// unset.
			/// </summary>
			public FileNameTableDataSource(List<string> oldNameList, List<string> newNameList)
			{
				// カウントが違う場合 → おかしい
				if(oldNameList.Count != newNameList.Count) return;
				
				this.m_oldNameList = oldNameList;
				this.m_newNameList = newNameList;
			}
			
			/// <summary>
			/// The new list replaces the old one only when its count equals the old-name count,
			/// which keeps the rows aligned.
			/// </summary>
			public void UpdateNewNameList(List<string> newNameList)
			{
				// カウントが違う場合 → おかしい
				if(m_oldNameList.Count != newNameList.Count) return;
				
				this.m_newNameList = newNameList;
			}
			
			/// <summary>
			/// 行数を返す
			/// </summary>
			/// <returns>The row count.</returns>
			/// <param name="tableView">Table view.</param>
			public override nint GetRowCount (NSTableView tableView)
			{			
				// The row count comes from the old-name list, the list the rename loops also
				// iterate.
				return (nint)m_oldNameList.Count;
			}

			/// <summary>
			/// 列と行に対応する値を返す
			/// </summary>
			/// <returns>列+行の値</returns>
			/// <param name="tableView">Table view.</param>
			/// <param name="tableColumn">Table column.</param>
			/// <param name="row">Row.</param>
			public override NSObject GetObjectValue (NSTableView tableView, NSTableColumn tableColumn, nint row)
			{
				NSString retObject = null;
				
				// A row outside the list yields null.
				if (row < 0 || row >= this.m_oldNameList.Count) 
				{
					return retObject;
				}

	            // Column identifiers are compared with OLD_NAME and NEW_NAME; any other column
	            // gets null.
	            switch (tableColumn.Identifier)
	            {
					case OLD_NAME:
						return (NSString)m_oldNameList[(int)row];
		            case NEW_NAME:
						return (NSString)m_newNameList[(int)row];
	            }

		        return retObject;
			}
		}

		#region *** EditThumbMenu ：メニュー・ファイル名一括変更 Life  cycle ***

		/// <summary>選んだファイルのリスト</summary>
		private List<string> m_sImageFileList { get; set; }

 		/// <summary>
		/// 選択されたファイルのディレクトリとファイル名を保持する
		/// </summary>
		/// <param name="sImageFileList">A set of string of file list</param>
		private void InitializeSelectUnit(IEnumerable<string> sImageFileList)
		{
			// 先頭ファイルのディレクトリを保持
			foreach (var sIf in sImageFileList)
			{
				// Only the first path's directory is kept, with a trailing slash: "/img/a.jpg"
				// gives "/img/". Every later path is this directory joined with a bare file name.
				// An empty list leaves the field null.
				m_sFileFullPath = Path.GetDirectoryName(sIf);
				// add slash
				m_sFileFullPath += "/";
				break;
			}

			// Keeps bare names only, so "/img/a.jpg" becomes "a.jpg".
			var sList = new List<string>();
			foreach (var sIf in sImageFileList)
			{
				var sFileName = Path.GetFileName(sIf);
				sList.Add(sFileName);
			}

			this.m_sImageFileList = sList;
		}
		#endregion

		#region *** 入力項目 + 一覧の設定 ***
		/// <summary>
		/// インプット項目の初期化
		/// </summary>
		void InitializeInputItem()
		{
			#region *** TextRenameName ***
			// The default base name comes from the string table; if the lookup returns null, the
			// field keeps its nib value.
			StringTxtData stringTxt = Utility.GetStringTxt4Control(StringTextEnums.B_STR_IMGLIST_RENAME_NAME.ToString());
			if (stringTxt != null) {
				TextRenameName.StringValue = stringTxt.Text;
			}  
			#endregion

			#region *** TextRenameNumber ***
			// 開始番号の初期値
			TextRenameNumber.StringValue = "0";
			#endregion
		}

		/// <summary>
		/// ビューリスト項目の初期化
		/// </summary>
		void InitializeListViewProperty()
		{
			// A header is left empty when its string lookup returns null.
			var csOldH = Utility.GetStringTxt4Control(StringTextEnums.H_STR_IMGLIST_RENAME_ATTR_OLD_FILENAME .ToString());
			var sOldH = (csOldH != null) ? csOldH.Text : "";

			var csNewH = Utility.GetStringTxt4Control(StringTextEnums.H_STR_IMGLIST_RENAME_ATTR_NEW_FILENAME.ToString());
			var sNewH = (csNewH != null) ? csNewH.Text : "";

			// header
			TblColOldNameList.HeaderCell.StringValue = sOldH;
			TblColNewNameList.HeaderCell.StringValue = sNewH;
		}
		#endregion 
		
		#region *** Edit/Event Capture ***

		/// <summary>
		/// 一覧の初期化
		/// </summary>
		/// <param name="sImageFileList">S image file list.</param>
		void EditThumbMenuInitialize(IEnumerable<string> sImageFileList)
		{
			// The loop below reads m_sImageFileList, which AwakeFromNib also passes as this
			// parameter.
			if(sImageFileList == null) return;

			// Numbering starts at 0 to match the "0" put into TextRenameNumber. Base "img" with
			// "a.JPG" and "b.png" gives "img0.jpg" and "img1.png". Here the extension is
			// lowercased.
			String[] values = new [] {"", ""};
			// temp bin
			int index = 0;
			var sNewNameList = new List<String>();

			foreach(var sIf in this.m_sImageFileList)
			{
				// 元の名前
				values[0] = Path.GetFileName(sIf);
				// 新しい名前
				values[1]= TextRenameName.StringValue + index.ToString() + Path.GetExtension(sIf).ToLower();

				sNewNameList.Add(values[1]);

				index++;
			}
			
			// add class
			var nametDS = new FileNameTableDataSource(this.m_sImageFileList, sNewNameList);
			// The old-name list given to the data source is m_sImageFileList itself.
			TableViewNameList.DataSource = nametDS;
		}

		/// <summary>
		/// 入力内容から新しい名前の一覧を更新する
		/// </summary>
		void EditThumbMenuFileRename()
		{
			// An empty or unparsable field leaves number at 0, since TryParse writes 0 on failure.
			int number = 0;
			if(TextRenameNumber.StringValue != "") {
				int.TryParse(TextRenameNumber.StringValue, out number);
			}

			var sNewNameList = new List<String>();

			// Start "7", base "img", files "a.JPG" and "b.png" give "img7.JPG" and "img8.png";
			// here the extension keeps its case.
			foreach(var sIf in this.m_sImageFileList)
			{
				var sExtension = Path.GetExtension(sIf);
				var sNewName = TextRenameName.StringValue + number.ToString() + sExtension;
				sNewNameList.Add(sNewName);

				number++;
			}

			((FileNameTableDataSource)TableViewNameList.DataSource).UpdateNewNameList(sNewNameList);
			// ReloadData makes the table ask the data source again for the updated names.
			TableViewNameList.ReloadData();
		}

		/// <summary>
		/// 一覧の通りにファイル名を変更する
		/// </summary>
		/// <returns><c>true</c> 変更できた場合</returns>
		bool FileMoveThumbMenuFileRenameDialogListView()
		{
			// Two passes: every pair is checked before any file is moved, so a locked source or an
			// existing target stops the batch with no file renamed.
			try {
				string sOldPath, sNewPath;
				var nametDS = (FileNameTableDataSource)TableViewNameList.DataSource;
				string sErrorPath = null;
				int index = 0;

				// 変更前のチェック
				foreach(var sOldName in nametDS.m_oldNameList)
				{
					sOldPath = m_sFileFullPath + sOldName;
					sNewPath = m_sFileFullPath + nametDS.m_newNameList[index];

					string sErrorMessage = null;
					NSFileAttributes attributes = null;
					// ロックされたファイル
					if(NSUtility.IsFileDirLocked(sOldPath, ref attributes)) {
						sErrorMessage = StringTextEnums.E_STR_MSGDLG_FILE_LOCKED.ToString();
						sErrorPath = sOldPath;
					}
					// 同じ名前のファイルが存在する
					if(string.IsNullOrEmpty(sErrorMessage) && File.Exists(sNewPath)) {
						sErrorMessage = StringTextEnums.E_STR_MSGDLG_FILE_ALREADY_EXISTS.ToString();
						sErrorPath = sNewPath;
					}

					if(!string.IsNullOrEmpty(sErrorMessage)) {
						MessageBoxDialogOK errorType = new MessageBoxDialogOK(
							"E_STR_MSGDLG_ERROR", sErrorMessage, sErrorPath, false);

						errorType.RunModal();
						errorType.Dispose();
						return false;
					}

					index++;
				}

				// 変更実行
				index = 0;
				foreach(var sOldName in nametDS.m_oldNameList)
				{
					sOldPath = m_sFileFullPath + sOldName;
					sNewPath = m_sFileFullPath + nametDS.m_newNameList[index];
					// Files move one by one in list order; an exception partway leaves the earlier
					// files renamed and goes to the catch below.
					File.Move(sOldPath, sNewPath);

					index++;
				}
			}
			catch (Exception ex) {	// エラーハンドル
				// The alert shows the exception's own message, and false makes dialogOk close the
				// dialog as canceled.
				MessageBoxDialogOK errorType = new MessageBoxDialogOK(
					"E_STR_MSGDLG_ERROR", ex.Message, null, true);

				errorType.RunModal();
				errorType.Dispose();
				return false;
			}

			return true;
		}

		/// <summary>
		/// eventを処理する Name
		/// </summary>
		/// <param name="inputView">Input view.</param>
		private void HandlerEventDidChangeName(NSTextView inputView)
		{
			// Each change to the base name rebuilds every new name.
			EditThumbMenuFileRename();
		}
		
		/// <summary>
		/// eventを処理する Number
		/// </summary>
		/// <param name="inputView">Input view.</param>
		private void HandlerEventDidChangeNumber(NSTextView inputView)
		{
			#region 数字入力のチェック
			// Only the last character is tested for a digit, and the text is cut to five
			// characters: "123456" becomes "12345".
			var sNumber = TextRenameNumber.StringValue;
			var nLength = sNumber.Length;
			
			// 未入力の場合は除外
			if(nLength <= 0) return;
			
			if(nLength > 5) {
				sNumber = sNumber.Substring(0, 5);
				TextRenameNumber.StringValue = sNumber;
				nLength = sNumber.Length;
			}

			var cLast = sNumber[nLength - 1];
			// A non-digit last character is removed and the list is not rebuilt: "12a" becomes
			// "12".
			if(cLast < '0' || '9' < cLast) {
				TextRenameNumber.StringValue = sNumber.Remove(nLength - 1);
				return;
			}
			#endregion
			// Reached only when the last character is a digit.
			EditThumbMenuFileRename();
		}
		#endregion
	}
}
