/*
 * Implements the thumbnail list and folder tree context menus of the main window. It builds the
 * two NSMenus, moves file paths through the general pasteboard for cut, copy and paste, and runs
 * batch edits (mark, monochrome, rotate, lock, paste, delete) as modal progress dialogs. Each
 * batch edit gives a FuncMenuEditDetail bound to ctmListView to a
 * ProgressStatusDialogNormalController as start, per-item and end callbacks. It then blocks in
 * RunModalForWindow until HandleFinishProgressDialog ends the modal session on the dialog's Finish
 * event. Most file-changing work runs under a lock on SyncObjectTree0, and paste and delete also
 * set AppDelegate.PauseFileWatch around it. Cut and copy state lives in _eCopyCutType and
 * _cutSrcParentObject: CopyFunc sets them and PasteFunc uses and clears them, so a paste counts as
 * a cut only right after a cut through CopyFunc.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Common.FileWatch;
using LanveNor.Ui.Control;
using LanveNor.Ui.Core;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
	[Register("MainWindowController")]
	public partial class MainWindowController : NSWindowController, IToolbarItemValidation
	{
		/// <summary>
		/// Tree item that was the parent of a folder put on the pasteboard by CopyFunc. PasteFunc
		/// reloads it after a folder paste so the source side of the tree is refreshed too. It is
		/// reset to null when a new copy starts, when the pasteboard turns out empty, or when a
		/// paste finishes.
		/// </summary>
		NSObject _cutSrcParentObject = null;

		#region スライドショー関連
		private  FullScreenViewController m_slideShowController;
		private  NSMutableDictionary m_slideShowOptions;
		#endregion

		// リストビュー拡張
		public enum DISPLAY_EXT
		{
			ALL,
			ORF,
			JPG,
			RAW_JPG_GROUP
		}

		private DISPLAY_EXT m_displayExt;



		// リストビュー種別
		private DISPLAY_PROP m_displayProp;

		private SortColumn m_displayOrder;
		private SortOrder m_orderReverse;

		private string m_strPrefixFilter;


		// サムネイル表示
		private CtmPictureBoxMwController pictureBoxMwController;


		#region メンバ変数
		/// サムネイル表示領域ステータス
		private Common.E_DISP_THUMB_STATUS m_eDispStatus;

		/// サムネイルタイマー
		private NSTimer m_delayStartTimer;

		/// 拡大ロック関連
		private bool							m_bLoupeLockActive;		// サムネイル、ロック中かどうか！
		#endregion


		/// <summary>
		/// コンテキストメニューを作る
		/// </summary>
		public NSMenu HandleGetContextMenuListView()
		{
			// Items are added in menu order, and the separator items split the entries into
			// groups. MenuMemberItem.GetNSMenu turns the list into a menu titled
			// _sListViewMenuTitle, and AppDelegate.updateMenuTitle2 is applied to it before it is
			// returned.
			NSMenu ctmConTextMenu = null;

			List<MenuMemberItem> menuItemList = new List<MenuMemberItem>();

			menuItemList.Add(mThumbContextDispColor);
			menuItemList.Add(mThumbContextDispBW);
			menuItemList.Add(mThumbContextDispNew);
			menuItemList.Add(mThumbContextDispX3I);

			menuItemList.Add(toolStripSeparatorConText1);

			menuItemList.Add(mThumbContextRename);

			menuItemList.Add(toolStripSeparatorConText2);

			menuItemList.Add(mThumbContextExtractJpeg);

			menuItemList.Add(mThumbContextRotateCw);
			menuItemList.Add(mThumbContextRotateCcw);

			menuItemList.Add(mThumbContextMark);
			menuItemList.Add(mThumbContextBW);
			menuItemList.Add(mThumbContextLock);

			menuItemList.Add(mThumbContextDelete);

			menuItemList.Add(toolStripSeparatorConText3);

			menuItemList.Add(mThumbContextSlideshow);

			menuItemList.Add(toolStripSeparatorConText4);

			menuItemList.Add(mThumbContextCut);
			menuItemList.Add(mThumbContextCopy);
			menuItemList.Add(mThumbContextPast);

			menuItemList.Add(toolStripSeparatorConText5);

			menuItemList.Add(mThumbContextInfo);

			ctmConTextMenu = MenuMemberItem.GetNSMenu(_sListViewMenuTitle, menuItemList);

			menuItemList.Clear();
			menuItemList = null;

			((AppDelegate)NSApplication.SharedApplication.Delegate).updateMenuTitle2(ctmConTextMenu, null);

			return ctmConTextMenu;
		}

		public bool isAppAndLensUpdate_1st;

		/// <summary> フォルダ監視に使うパスを保持 </summary>
		private string _fileWatchPreDirName;

		#region comtextmenu処理群

		/// <summary>
		/// Collects the FileName of each selected list item, in selection order, and puts the array
		/// on the pasteboard as a cut (isCopyOrCut false, isDirectory false). An empty selection
		/// leaves the pasteboard and the cut state untouched.
		/// </summary>
		public void ActionCutListView()
		{
			if (ctmListView.SelectedItems.Count == 0)
			{
				return;
			}

			string[] filenames = new string[ctmListView.SelectedItems.Count];

			#region ファイル名文字列配列作成
			int cnt = 0;
			foreach (CtmListViewItem item in ctmListView.SelectedItems)
			{
				filenames[cnt] = item.FileName;
				cnt++;
			}
			#endregion

			CopyFunc(filenames, false, false);
		}

		/// <summary>
		/// Same as ActionCutListView, but records a copy (isCopyOrCut true).
		/// </summary>
		public void ActionCopyListView()
		{
			if (ctmListView.SelectedItems.Count == 0)
			{
				return;
			}

			string[] filenames = new string[ctmListView.SelectedItems.Count];

			#region ファイル名文字列配列作成
			int cnt = 0;
			foreach (CtmListViewItem item in ctmListView.SelectedItems)
			{
				filenames[cnt] = item.FileName;
				cnt++;
			}
			#endregion

			CopyFunc(filenames, true, false);
		}

		/// <summary>
		/// PasteFunc sets PauseFileWatch and locks SyncObjectTree0 itself. Taking the lock here as
		/// well works because Monitor locks are reentrant on the same thread, so the whole paste
		/// and the refreshes after it stay in one locked region.
		/// </summary>
		public void ActionPasteListView()
		{
			//フォルダ監視を一時停止
			AppDelegate app = (AppDelegate)NSApplication.SharedApplication.Delegate;
			app.PauseFileWatch = true;
			lock (SyncObjectTree0)
			{
				PasteFunc();
			}
			//フォルダ監視を一時停止を解除
			app.PauseFileWatch = false;
		}
		#endregion

		#region フォルダリストビュー_コンテキストメニュー機能

		/// <summary>
		/// Pauses folder watching and holds SyncObjectTree0 while deleteFolderFunc runs. The flag
		/// is set back to false after the lock is released.
		/// </summary>
		public void ActionDeleteFolderTreeView()
		{
			//フォルダ監視を一時停止
			AppDelegate app = (AppDelegate)NSApplication.SharedApplication.Delegate;
			app.PauseFileWatch = true;
			lock (SyncObjectTree0)
			{
				deleteFolderFunc();
			}
			//フォルダ監視を一時停止を解除
			app.PauseFileWatch = false;
		}

		/// <summary>
		/// Builds the folder tree menu the same way as the list menu: new folder, a separator,
		/// cut/copy/paste, a separator, then delete.
		/// </summary>
		public NSMenu HandleGetContextMenuTreeView()
		{
			NSMenu ctmConTextMenu = null;

			List<MenuMemberItem> menuItemList = new List<MenuMemberItem>();

			menuItemList.Add(mThumbDirContextNewDir);

			menuItemList.Add(toolStripSeparatorConText1);

			menuItemList.Add(mThumbDirContextCut);
			menuItemList.Add(mThumbDirContextCopy);
			menuItemList.Add(mThumbDirContextPaste);

			menuItemList.Add(toolStripSeparatorConText1);

			menuItemList.Add(mThumbDirContextDelete);

			ctmConTextMenu = MenuMemberItem.GetNSMenu(_sTreeViewMenuTitle, menuItemList);

			menuItemList.Clear();
			menuItemList = null;

			((AppDelegate)NSApplication.SharedApplication.Delegate).updateMenuTitle2(ctmConTextMenu, null);

			return ctmConTextMenu;
		}

		/// <summary>
		/// Delegates to makeNewFolderFunc, which creates a new folder inside the folder selected in
		/// the tree.
		/// </summary>
		public void ActionNewFolderTreeView()
		{
			makeNewFolderFunc();
		}

		/// <summary>
		/// Puts the path of the selected tree folder on the pasteboard as a cut. isDirectory true
		/// makes CopyFunc remember the folder's tree parent so it can be reloaded after the paste.
		/// Nothing happens if no folder path is selected.
		/// </summary>
		public void ActionCutTreeView()
		{
			string dirName = GetSelectedFolderPath();

			if (string.IsNullOrEmpty(dirName))
			{
				return;
			}

			string[] filenames = new string[] { dirName };

			CopyFunc(filenames, false, true);
		}

		/// <summary>
		/// Copy counterpart of ActionCutTreeView. CopyFunc still records the folder's tree parent
		/// here.
		/// </summary>
		public void ActionCopyTreeView()
		{
			string dirName = GetSelectedFolderPath();

			if (string.IsNullOrEmpty(dirName))
			{
				return;
			}

			string[] filenames = new string[] { dirName };

			CopyFunc(filenames, true, true);
		}

		/// <summary>
		/// There is no outer lock here, unlike ActionPasteListView. PasteFunc takes SyncObjectTree0
		/// and pauses watching on its own.
		/// </summary>
		public void ActionPasteTreeView()
		{
			PasteFunc();
		}
		#endregion

		/// <summary>
		/// 選択されているアイテムを全て登録参照マークをつける。
		/// </summary>
		public void markFileFunc()
		{
			// The dialog is created with the selection count. FuncMenuEditDetail's start, per-item
			// and end callbacks do the work, while RunModalForWindow blocks this method until
			// HandleFinishProgressDialog aborts the modal session. An empty selection returns
			// before any dialog is shown.
			lock (SyncObjectTree0)
			{
				int fileCount = ctmListView.SelectedItems.Count;
				if (0 >= fileCount)
				{
					return;
				}
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					fileCount,
					detailFunc.MarkDelegateThreadFuncStart,
					detailFunc.MarkDelegatThreadFuncNext,
					detailFunc.MarkDelegateThreadFuncEnd				
				);
				// Subscribed before the modal run so the dialog's Finish event ends the session
				// through AbortModal, and unsubscribed before Dispose.
				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int result = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;

				progressStatusDlg.Dispose ();
				progressStatusDlg = null;
			}
		}

		/// <summary>
		/// 選択されているアイテムを全てモノクロフラグをつける。
		/// </summary>
		public void monoFileFunc()
		{
			// Same flow as markFileFunc, using the monochrome callbacks. The list view is not
			// refreshed afterwards.
			lock (SyncObjectTree0)
			{
				int fileCount = ctmListView.SelectedItems.Count;
				if (0 >= fileCount)
				{
					return;
				}
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					fileCount,
					detailFunc.MonoDelegateThreadFuncStart,
					detailFunc.MonoDelegatThreadFuncNext,
					detailFunc.MonoDelegateThreadFuncEnd				
				);

				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int result = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;

				progressStatusDlg.Dispose ();
				progressStatusDlg = null;
			}
		}

		/// <summary>
		/// 選択されているアイテムを全て右回転させる。
		/// </summary>
		public void rightRotateFileFunc()
		{
			// Rotates every selected item right through the progress dialog. When at least one
			// item was processed (ResultCount > 0) the list is refreshed, and a modal result of 0
			// also updates the photo info panel. After the lock is released, initImage reloads the
			// image unless the thumbnail area status is NONE.
			lock (SyncObjectTree0)
			{
				int fileCount = ctmListView.SelectedItems.Count;
				if (0 >= fileCount)
				{
					return;
				}
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					fileCount,
					detailFunc.RotateDelegateThreadFuncStart,
					detailFunc.RotateRightDelegatThreadFuncNext,
					detailFunc.RotateDelegateThreadFuncEnd			
				);
				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int result = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;
				if (0 < progressStatusDlg.ResultCount)
				{
					ctmListView.Refresh();
				}
				if(0 == result){
					((AppDelegate)NSApplication.SharedApplication.Delegate).UpdatePhotoInfoPanel(false);
				}
					
				progressStatusDlg.Dispose ();
				progressStatusDlg = null;
			}
			if (m_eDispStatus != Common.E_DISP_THUMB_STATUS.NONE)
			{
				initImage();
			}
		}

		/// <summary>
		/// Overload for the edit window: only the file of the sender's Item is rotated, whatever
		/// the list selection is. FuncMenuEditDetail gets that file name, and the dialog gets a
		/// count of 1. A sender that is not an X3IEditWindowController makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public void rightRotateFileFunc(NSObject sender)
		{
			lock (SyncObjectTree0)
			{
				string dirName = ((X3IEditWindowController)sender).Item.FileName;
				int fileCount = 1;
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView,dirName);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					fileCount,
					detailFunc.RotateDelegateThreadFuncStart,
					detailFunc.RotateRightDelegatThreadFuncNext,
					detailFunc.RotateDelegateThreadFuncEnd			
				);

				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int result = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;
				if (0 < progressStatusDlg.ResultCount)
				{
					ctmListView.Refresh();
				}
				if(0 == result){
					((AppDelegate)NSApplication.SharedApplication.Delegate).UpdatePhotoInfoPanel(false);
				}

				progressStatusDlg.Dispose ();
				progressStatusDlg = null;
			}
			if (m_eDispStatus != Common.E_DISP_THUMB_STATUS.NONE)
			{
				initImage();
			}
		}

		/// <summary>
		/// 選択されているアイテムを全て左回転させる。
		/// </summary>
		public void leftRotateFileFunc()
		{
			// Left-rotation counterpart of rightRotateFileFunc. Here initImage is called while
			// SyncObjectTree0 is still held.
			lock (SyncObjectTree0)
			{
				int fileCount = ctmListView.SelectedItems.Count;
				if (0 >= fileCount)
				{
					return;
				}
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					fileCount,
					detailFunc.RotateDelegateThreadFuncStart,
					detailFunc.RotateLeftDelegatThreadFuncNext,
					detailFunc.RotateDelegateThreadFuncEnd			
				);
				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int result = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;
				if (0 < progressStatusDlg.ResultCount)
				{
					ctmListView.Refresh();
				}			
				if(0 == result){
					((AppDelegate)NSApplication.SharedApplication.Delegate).UpdatePhotoInfoPanel(false);
				}
				progressStatusDlg.Dispose();
				progressStatusDlg = null;

				if (m_eDispStatus != Common.E_DISP_THUMB_STATUS.NONE)
				{
					initImage();
				}
			}
		}

		/// <summary>
		/// 選択されているアイテムを全て左回転させる。
		/// </summary>
		public void leftRotateFileFunc(NSObject sender)
		{
			// Rotates left only the file owned by the X3IEditWindowController sender, with the
			// same refresh steps as leftRotateFileFunc.
			lock (SyncObjectTree0)
			{
				string dirName = ((X3IEditWindowController)sender).Item.FileName;
				int fileCount = 1;
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView,dirName);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					fileCount,
					detailFunc.RotateDelegateThreadFuncStart,
					detailFunc.RotateLeftDelegatThreadFuncNext,
					detailFunc.RotateDelegateThreadFuncEnd			
				);
				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int result = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;
				if(0 < progressStatusDlg.ResultCount)
				{
					ctmListView.Refresh();
				}
				if(0 == result){
					((AppDelegate)NSApplication.SharedApplication.Delegate).UpdatePhotoInfoPanel(false);
				}
				progressStatusDlg.Dispose ();
				progressStatusDlg = null;

				if (m_eDispStatus != Common.E_DISP_THUMB_STATUS.NONE)
				{
					initImage();
				}
			}
		}

		/// <summary>
		/// Shared Finish handler for every progress dialog in this class. AbortModal ends the
		/// session started by RunModalForWindow, so the calling method resumes after that call and
		/// can read ResultCount.
		/// </summary>
		private void HandleFinishProgressDialog(object sender, EventArgs e)
		{
			NSApplication.SharedApplication.AbortModal();
		}

		/// <summary>
		/// Runs the lock callbacks with the selection count as the dialog's item count. After the
		/// lock is released, it asks frmToolStripTop to update its enabled state.
		/// </summary>
		public void lockFileFunc()
		{
			lock (SyncObjectTree0)
			{
				int fileCount = ctmListView.SelectedItems.Count;
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
				    fileCount,
				    detailFunc.LockDelegateThreadFuncStart,
				    detailFunc.LockDelegatThreadFuncNext,
				    detailFunc.LockDelegateThreadFuncEnd				
			    );

				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int result = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				progressStatusDlg.Dispose();
				progressStatusDlg = null;

			}

			//ボタン状態更新
			frmToolStripTop.UpdateEnabled(this);
		}

		/// <summary>
		/// ファイル/フォルダを選択フォルダにコピー
		/// </summary>
		public void pasteFileFunc(List<string> srcFileNameList, string dstPath, enumCopyCutType eCopyCutType)
		{

			// Pastes srcFileNameList into dstPath with a progress dialog. The overwrite setting
			// and the pre-scan results below are stored in FuncMenuEditDetail fields for the paste
			// callbacks. Any exception thrown here is shown in an error dialog instead of
			// propagating.
			DialogResult result = DialogResult.Cancel;
			string m_sDuplicationSaveFileMultiple = "";								//複数同じファイルがあった場合上書きを検出したかどうか.
			bool m_bMessageBoxDialogWarningMultipleDisplay = true;					//「全てにあてはめる」がチェックされていたらFALSEを入れる.

			/* 置換確認設定取得 */
			string stOverWrite = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileOverWriteAlert");

			try
			{
				/* 複数フラグをクリアして、複数ファイルチェック */
				if (1 < srcFileNameList.Count)
				{
					// Pre-scan for name clashes, done only for more than one file. Each file whose
					// name is free in dstPath sets result to OK, and the loop stops at the first
					// clash and keeps its full path. Example: for a.jpg, b.jpg, c.jpg with b.jpg
					// already present, result becomes OK and the clash is dstPath/b.jpg; if a.jpg
					// clashes, result stays Cancel. With a single file the loop is skipped,
					// leaving Cancel and an empty clash path.
					int n = 0;
					for (n = 0; n < srcFileNameList.Count; n++)
					{
						if (File.Exists(dstPath + "/" + Path.GetFileName(srcFileNameList[n] ) ))
						{
							m_sDuplicationSaveFileMultiple = dstPath + "/" + Path.GetFileName(srcFileNameList[n]);
							break;
						}
						else
						{
							m_sDuplicationSaveFileMultiple = "";
							result = DialogResult.OK;
						}
					}
				}

				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView);
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					srcFileNameList.Count,																	//傳件数
					detailFunc.PasteDelegateThreadFuncStart,												//ペーストの最初の処理
					detailFunc.PasteDelegatThreadFuncNext,													//ペーストの毎回の処理
					detailFunc.PasteDelegateThreadFuncEnd													//ペーストの最後の処理
	
				);
				// Paste settings are handed to detailFunc here, after the dialog is built and
				// before it is run modally.
				detailFunc.files					= srcFileNameList;
				detailFunc.stOverWrite				= stOverWrite;
				detailFunc.m_bMessageBoxDialogWarningMultipleDisplay = m_bMessageBoxDialogWarningMultipleDisplay;
				detailFunc.dstPath					= dstPath;
				detailFunc.m_dialogResult			= result;
				detailFunc.m_sDuplicationSaveFileMultiple	= m_sDuplicationSaveFileMultiple;
				detailFunc.eCopyCutType				= eCopyCutType;

				progressStatusDlg.Finish += HandleFinishProgressDialog;
				NSWindow modalForWindow = progressStatusDlg.Window;
				modalForWindow.MakeKeyAndOrderFront(this);
				int rsult = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
				progressStatusDlg.Finish -= HandleFinishProgressDialog;
				int resultCount = progressStatusDlg.ResultCount;

				progressStatusDlg.Dispose();
				progressStatusDlg = null;

				// When detailFunc reports bRefreshListView, the thumbnail cache is forced to
				// rebuild.
				if (detailFunc.bRefreshListView)
				{
					ctmListView.thumbnailCacheRebuildForce();
				}
			}
			catch (Exception exp)
			{
				MessageBoxDialogOK dlg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", exp.Message,null,true);
				dlg.RunModal();
				dlg.Dispose();
			}
		}

		/// <summary>
		/// ファイルの削除
		/// </summary>
		public bool deleteFileFunc()
		{
			// Passing null deletes the current list selection; a file name deletes just that file.
			return deleteFileFunc(null);
		}
		// ファイルの削除(引数切り替え時)
		public bool deleteFileFunc(string strFileName)
		{
			// result starts as OK, so deletion goes ahead without asking when the confirmation
			// dialog is turned off.
			bool bConfirmationAlertFlag = true;
			bool isDeleted = false;							//戻り値
			DialogResult result = DialogResult.OK;			//メッセージボックスの戻り値を設定する = CANCEL


			//ロックされているものが含まれていたら削除はしない。(すべてロック中だったら処理を抜ける)
			if (null == strFileName)
			{
				// For a selection delete, locked items are never deleted. If every selected item
				// is locked, or the selection is empty (0 == 0), the method returns true without
				// showing any dialog.
				int lockCnt = 0;
				foreach (CtmListViewItem item in ctmListView.SelectedItems)
				{
					if (item.Lock)
					{
						lockCnt++;
					}
				}
				if (ctmListView.SelectedItems.Count == lockCnt)
				{
					return true;
				}
			}


			/* 削除確認設定取得 */
			string stDeleteWarning = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlert");
		
			//ロック付きファイルが選択状態であるか。
			bool bLockCheck = false;
			string stDeleteWarningWithLock = null;
			/* 削除時にダイアログ表示するメッセージのタイトル取得 */
			String message = "E_STR_THUMB_MESSAGE_SELDEL";
		
			string parentDir = Path.GetDirectoryName(strFileName);
			//フォルダツリー上から　右クリック＞削除、でダイアログ表示するメッセージのタイトル取得
			if (null == strFileName)
			{
				// Only selection deletes check for locked items. A named file always uses the
				// plain message and the FileDeleteAlert setting.
				if (checkLockFiles())
				{
					message = "E_STR_THUMB_MESSAGE_UNLOCKDEL";

					stDeleteWarningWithLock = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/FileDeleteAlertWithLock");
					bLockCheck = true;
				}
			}
			
			// The confirmation is skipped when the setting that applies is "0": FileDeleteAlert
			// when no selected item is locked, or FileDeleteAlertWithLock when some are. Without
			// locked items stDeleteWarningWithLock stays null, so only the first test can match.
			if ((stDeleteWarning == "0" && !bLockCheck) || (stDeleteWarningWithLock == "0" & bLockCheck))
			{
				bConfirmationAlertFlag = false;
			}
		
			if (bConfirmationAlertFlag)
			{
				MessageBoxDialogWarningSingular dlg = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", message);
				result = dlg.RunModal();

				// Ticking the do-not-show box writes "0" to the setting that applied to this
				// dialog, and also to Preference/AllWarning.
				if (dlg.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On)
				{
					if (bLockCheck)
					{
						PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlertWithLock", "0", true);
					}
					else
					{
						PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlert", "0", true);
					}
					PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
				}
				dlg.Dispose();
			}
			// Any answer other than OK ends here, returning false with nothing deleted.
			if (result != DialogResult.OK)
			{
				return isDeleted;
			}
		
		
		
			//フォルダ監視を一時停止
			AppDelegate app = (AppDelegate)NSApplication.SharedApplication.Delegate;
			app.PauseFileWatch = true;
			string strError = "";

			lock (SyncObjectTree0)
			{
		
				// Builds the target list: the unlocked selected items in selection order, or just
				// strFileName.
				List<string> tmpFileNameList = new List<string>();

				//削除対象アイテムリスト
				if(null == strFileName)
				{
					foreach(CtmListViewItem item in ctmListView.SelectedItems)
					{
						if (!item.Lock)
						{
							tmpFileNameList.Add(item.FileName);
						}
					}
				}
				else
				{
					tmpFileNameList.Add(strFileName);
				}

			{
				//削除リストを保持
				List<string> deletedFilesList=new List<string>();
				// The dialog is given a count of 1 whatever the number of files, and
				// StartCompletePercentage is set to 40. The whole list goes in through
				// detailFunc.files.
				FuncMenuEditDetail detailFunc = new FuncMenuEditDetail(ctmListView);
	
				//進捗ダイアログ
				ProgressStatusDialogNormalController progressStatusDlg = new ProgressStatusDialogNormalController(
					1,
					detailFunc.DeleteDelegateThreadFuncStart,
					detailFunc.DeleteDelegatThreadFuncNext,
					detailFunc.DeleteDelegateThreadFuncEnd
				);
				/* 進捗ダイアログが明確に削除処理を行う前から表示 */
				detailFunc.files = tmpFileNameList;
				if (null != progressStatusDlg)
				{
					progressStatusDlg.Finish += HandleFinishProgressDialog;
					progressStatusDlg.StartCompletePercentage = 40;					//サムネ無しの場合の進捗は特殊なので調整（他の変更画面に合わせて）

					NSWindow modalForWindow = progressStatusDlg.Window;
					modalForWindow.MakeKeyAndOrderFront(this);
					int result2 = (int)NSApplication.SharedApplication.RunModalForWindow (modalForWindow);
					progressStatusDlg.Finish -= HandleFinishProgressDialog;
					int resultCount = progressStatusDlg.ResultCount;

					// A modal result of 0 counts as success: the deleted paths from detailFunc are
					// kept and true is returned. Otherwise detailFunc's error text is saved and
					// shown after file watching resumes.
					if (result2 == 0)
					{
						deletedFilesList = detailFunc.deletedFiles;
						isDeleted=true;
					}
					else
					{
						strError = detailFunc.errorString;
					}

					/* エラー確認だとダイアログ破棄するのがかなり後になってダイアログがずっと表示されている状態になるので */
					/* ここへ移動 */
					progressStatusDlg.Finish -= HandleFinishProgressDialog;
					progressStatusDlg.Dispose();
					progressStatusDlg = null;
					
				}//削除リストを渡して、ごみ箱にごみ箱のファイルを削除する
				// Called in both outcomes; after a failure the list passed in is still empty.
				app.ReviewAllFiles2Trash(deletedFilesList);
			}
			}
				
			//フォルダ監視を再起動
			app.PauseFileWatch = false;
			// The error is shown as a sheet on this window, only after the lock is released and
			// PauseFileWatch is cleared.
			if (strError.Length != 0)
			{
				MessageBoxDialogOK dlgerr = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", strError, null, true);
				dlgerr.RunSheetModal(Window);
				dlgerr.Dispose();
				
			}
			return isDeleted;
		}

		public bool checkLockFiles()
		{
			// Returns true if any selected item is locked; an empty selection gives false.
			bool check = false;
			foreach (CtmListViewItem item in ctmListView.SelectedItems)
			{
				if (item.Lock)
				{
					check = true;
				}
			}
			return check;
		}

		/// <summary>
		/// 新規フォルダの作成
		/// </summary>
		private void makeNewFolderFunc()
		{
			/*システムエラーメッセージ取得*/
			StringTxtData stx_SystemErrMsg = Utility.GetStringTxt4Control("E_STR_MSGDLG_ERR_SYSTEM_ERR");
			// Fallback text used when the localized system error string is missing or empty.
			string errMsg = "A system error has occurred. Please restart the computer.";
			if(null != stx_SystemErrMsg && null != stx_SystemErrMsg.Text && "" != stx_SystemErrMsg.Text)
			{
				errMsg = stx_SystemErrMsg.Text;
			}

			// Does nothing when no folder is selected in the tree. On success the selected tree
			// item is reloaded so the new folder appears.
			string sNewMakePath = GetSelectedFolderPath();

			//選択パスが存在するかどうか
			if(!string.IsNullOrEmpty(sNewMakePath))
			{
				try
				{
					string sMakePath = makeNewFolderName(sNewMakePath);
					//ここで引数が返ってこなければフォルダ、エラー出してキャンセル
					if ("" != sMakePath)
					{
						System.IO.Directory.CreateDirectory(sMakePath);
						updateCurrentTreeView();
					}
					else
					{
						// An empty name from makeNewFolderName means no usable folder name was
						// found.
						MessageBoxDialogOK dlg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", errMsg,null,true);
						dlg.RunModal();
						dlg.Dispose();
					}
				}
				catch(Exception exp)
				{
					MessageBoxDialogOK dlg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", exp.Message,null,true);
					dlg.RunModal();
					dlg.Dispose();
				}
			}
		}

		/// <summary>
		/// Returns a free path for a new folder inside sNewMakePath, based on the localized default
		/// name. If that name is free it is returned as is; otherwise suffixes start at 2, so with
		/// "Name" and "Name (2)" taken the result is "Name (3)". An empty string is returned if the
		/// localized name is missing or the counter reaches int.MaxValue.
		/// </summary>
		private string makeNewFolderName(string sNewMakePath)
		{
			//作成した新規フォルダ名取得用
			string sCreateFolderPath = "";

			//言語データからデフォルトの新規フォルダ名を取得
			StringTxtData stx = Utility.GetStringTxt4Control("E_STR_THUMB_DIR_CONTEXT_NEWDIR");

			//取れているに越したことはない
			if(null != stx && null != stx.Text && "" != stx.Text)
			{
				//パスをネームを合わせる
				string tmpPath = sNewMakePath + "/" + stx.Text;
				sCreateFolderPath = tmpPath;
				if (Directory.Exists(sCreateFolderPath))
				{
					//すでに枝番が存在したらループ
					int number = 1;
					do
					{
						if(Directory.Exists(sCreateFolderPath))
						{
							number += 1;
							//作成対象のパスを更新
							sCreateFolderPath = tmpPath + " (" + number + ")";
						}
						else
						{
							return sCreateFolderPath;
						}
					//現実にはありえない（とは思うが・・）
					} while (number != int.MaxValue);
					//空の文字列を＝作るとこなしでキャンセルにする
					sCreateFolderPath = "";
				}
			}
			return sCreateFolderPath;
		}

		/// <summary>
		/// ツリーを更新する
		/// </summary>
		private void updateCurrentTreeView()
		{
			// Reloads the tree item in the selected row; nothing happens if no row is selected.
			NSObject obj = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
			if(null == obj)
				return;

			updateTreeView(obj);
		}

		/// <summary>
		/// 移動したフォルダの更新
		/// </summary>
		private void updateParentTreeView()
		{
			// Moves the tree selection to the parent of the selected item and reloads that parent.
			NSObject obj = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
			if(null == obj)
				return;

			NSObject parent = frmTreeView.GetParent(obj);

			frmTreeView.SelectRow(frmTreeView.RowForItem(parent), false);

			updateTreeView(parent);
		}
		/// <summary>
		/// ツリービューを更新する。
		/// </summary>
		public void updateTreeView(NSObject obj)
		{
			// Clears the cached children of the FileSystemItem, reloads it together with its
			// children and redraws the tree. A null item is ignored, which lets PasteFunc pass
			// _cutSrcParentObject even when no folder was cut.
			if(null != obj)
			{
				FileSystemItem item = obj as FileSystemItem;

				item.resetChildlen();
				frmTreeView.ReloadItem(item, true);
				frmTreeView.Display();
			}
		}

		public void UpdateTreeUpper(string strPath)
		{
			cmbTreeUpper.SetTextField(strPath);
		}

		/// <summary>
		/// リストビューを更新する
		/// </summary>
		private void updateCurrentListView()
		{
			UpdateDisplayItems(false);

			this.UpdateDisplayFilter();
		}

		/// <summary>
		/// Puts the paths on the general pasteboard as a filenames list and records the operation:
		/// isCopyOrCut true means copy, false means cut, and isDirectory marks a folder from the
		/// tree. State is cleared first, so if writing the list fails the operation stays None and
		/// a later paste treats the pasteboard as a copy.
		/// </summary>
		private void CopyFunc(string[] fileStrings, bool isCopyOrCut, bool isDirectory)
		{
			//歴史的理由により、フォルダツリーのカットとペーストを記憶している
			_eCopyCutType = enumCopyCutType.None;
			_cutSrcParentObject = null;

			var pasteBoard = NSPasteboard.GeneralPasteboard;
			pasteBoard.ClearContents();
			// The pasteboard is cleared and the types are declared, with this controller as owner,
			// before the list is written.
			pasteBoard.DeclareTypes(availableTypes, this);

			NSArray array = NSArray.FromStrings(fileStrings);
			if (pasteBoard.SetPropertyListForType(array, NSPasteboard.NSFilenamesType))
			{
				if (isCopyOrCut)
				{
					_eCopyCutType = enumCopyCutType.Copy;
				}
				else
				{
					_eCopyCutType = enumCopyCutType.Cut;
				}

				//ここからはフォルダ専用で、フォルダツリーは親オブジェクトがCut元になるので記憶しておいて
				//更新してあげる必要がある。
				if (isDirectory)
				{
					// For folders, the tree parent of the selected row is kept. If no row is
					// selected the method returns here with the copy type already recorded but no
					// parent.
					NSObject selected = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
					if (null == selected)
					{
						return;
					}

					NSObject parent = frmTreeView.GetParent(selected);

					_cutSrcParentObject = NSObject.FromObject(parent);
				}
			}

			pasteBoard.Dispose();
		}

		/// <summary>
		/// paste処理
		/// </summary>
		private void PasteFunc()
		{
			// Reads the filenames list from the general pasteboard; a missing or empty list resets
			// the cut state and does nothing else.
			var i = AppKit.NSPasteboard.GeneralPasteboard;

			var file = (NSArray)i.GetPropertyListForType (NSPasteboard.NSFilenamesType);

			if (null == file || file.Count <= 0)
			{
				_eCopyCutType = enumCopyCutType.None;
				_cutSrcParentObject = null;
				return;
			}

			//フォルダ以外のペーストの場合はコピー
			if (enumCopyCutType.None == _eCopyCutType)
			{
				_eCopyCutType = enumCopyCutType.Copy;
			}


			//クリップボードを走査して、単独かつフォルダだけだったら、フォルダペースト。
			//それ以外は、ファイルペーストする
			bool bIsDirectory = false;
			// Only a pasteboard holding exactly one path that is a directory is pasted as a
			// folder. Two folders, or a folder with files, go through the file paste.
			if (1 == file.Count)
			{
				var file_item = GetStringFromIntPtr(file.ValueAt(0));

				bIsDirectory = IsDirectoryPath(file_item);
			}


			AppDelegate app = (AppDelegate)NSApplication.SharedApplication.Delegate;
			app.PauseFileWatch = true;
			lock (SyncObjectTree0)
			{
				// The folder is pasted into the selected tree folder, and afterwards both the
				// selected tree item and the remembered source parent are reloaded.
				if (bIsDirectory)
				{
					string src =  GetStringFromIntPtr(file.ValueAt(0));				
					string dst = GetSelectedFolderPath();
								
					pasteFolderFunc(src, dst, _eCopyCutType);
			
					updateCurrentTreeView();
					updateTreeView(_cutSrcParentObject);
			    
				}
				else
				{
					// The paths are copied in pasteboard order into a list for pasteFileFunc, and
					// afterwards both the tree and the list view are updated.
					List<string> srcFileNameList = new List<string>();

					for(uint cnt=0;cnt<file.Count;cnt++)
					{
						var item = GetStringFromIntPtr(file.ValueAt(cnt));

						srcFileNameList.Add(item);
					}

					string dstPath = GetSelectedFolderPath();

					pasteFileFunc(srcFileNameList,dstPath,_eCopyCutType);

					updateCurrentTreeView();
					updateCurrentListView();
				}
			}
			app.PauseFileWatch = false;
		
			//ペーストが終わったらNULL
			if (enumCopyCutType.None != _eCopyCutType)
			{
				_eCopyCutType = enumCopyCutType.None;
				_cutSrcParentObject = null;
			}
		}
	}
}
