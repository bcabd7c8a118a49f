/*
 * Handles drag-and-drop copies and moves of files and folders into the folder tree, and a watch
 * routine, FuncFileWatch, that reloads the tree view and file list when the selected folder
 * changes on disk. The four drag handlers and FuncFileWatch all take the static SyncObjectTree0
 * lock, so a paste and a watch-driven reload never run at the same time. FuncFileWatch compares
 * the disk against the displayed rows and against the folder name and file count that saveExecInfo
 * stored on the previous run, then stores fresh values. The file also has a startup delay timer
 * for the review window, a single-instance launcher for FileConverter, navigation from the upper
 * combo box, and an outline delegate that forwards tree selection changes.
 */
using System;
using System.IO;
using Foundation;
using AppKit;
using System.Collections.Generic;
using System.Linq;
using LanveNor.Common;
using System.Diagnostics;
using System.Reflection;
using ImageIO;
using OpenTK;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Forms
{
	public partial class MainWindowController : NSWindowController, IToolbarItemValidation
	{
		#region メニュー

		/// <summary>
		/// Static, so one separator instance is shared by every menu that uses it.
		/// </summary>
		public static MenuMemberItem SeparateMenuMemberItem = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.SEPARATOR);	// メニュー用のセパレータ

		#endregion


		#region Copy/Cut/Paste
		/// <summary>
		/// The move handlers pass Cut and the copy handlers pass Copy to pasteFileFunc and
		/// pasteFolderFunc.
		/// </summary>
		public enum enumCopyCutType
		{
			Cut = 0,
			Copy,
			None
		}
		public enum enumCopyreeListType
		{
			Tree = 0,
			List,
			None,
		}

		/// <summary>
		/// Static, so the lock is shared across all controller instances, not just this one.
		/// </summary>
		private static object SyncObjectTree0 = new object();		// tree
		private static object SyncObjectTree1mini = new object();	// miniTree(非使用)
		#endregion


		#region Drag/Drop

		/// <summary>
		/// When dstFolder is null or empty, the target falls back to the folder selected in
		/// frmTreeView; with no selected row the drop is ignored.
		/// </summary>
		private void HandleDragFileCopy(List<String> srcFileList, String dstFolder)
		{
			string rootFiles = dstFolder;
			if (string.IsNullOrEmpty(rootFiles))
			{
				// client で未選択状態で Drag＆Drop されたので Client TreeView で現在選択しているディレクトリ情報において Paste 処理を行う
				NSObject item = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
				if (item == null)
				{
					return;
				}
				rootFiles = (item as FileSystemItem).fullPath;
			}

			// rootFiles is checked again because the selected item's fullPath may itself be empty.
			if (srcFileList == null || srcFileList.Count() < 0 || string.IsNullOrEmpty(rootFiles))
			{
				return;
			}

			// 以下、コピー関連メソッドの呼び出しに共有ロックを掛ける。
			// ドラッグ＆ドロップでClient TreeView に対してコピー系処理 pasteFileFunc を行っている間に、
			// 落下先フォルダ監視ルーチン FuncFileWatch が同じ落下先フォルダに対して ctmListView.Refresh() と ctmListView.Items.Clear() を
			// 呼び出しCollectionModifiedException を発生させるのを防ぐ。
			// [クライアント]ドラッグ&ドロップでのデータコピー「不可」が表示されているフォルダにコピーできてしまう不具合
			lock(SyncObjectTree0)
			{
				pasteFileFunc(srcFileList, rootFiles, enumCopyCutType.Copy);
			}
		}

		/// <summary>
		/// Unlike the copy handler, there is no fallback to the tree selection: an empty dstFolder
		/// ends the move with nothing done.
		/// </summary>
		private void HandleDragFileMove(List<String> srcFileList, String dstFolder)
		{
			string rootFiles = dstFolder;
			
			if (srcFileList == null || srcFileList.Count() < 0 || string.IsNullOrEmpty(rootFiles))
			{
				return;
			}
			// 以下、コピー関連メソッドの呼び出しに共有ロックを掛ける。
			// ドラッグ＆ドロップでClient TreeView に対してコピー系処理 pasteFileFunc を行っている間に、
			// 落下先フォルダ監視ルーチン FuncFileWatch が同じ落下先フォルダに対して ctmListView.Refresh() と ctmListView.Items.Clear() を
			// 呼び出しCollectionModifiedException を発生させるのを防ぐ。
			// [クライアント]ドラッグ&ドロップでのデータコピー「不可」が表示されているフォルダにコピーできてしまう不具合
			lock (SyncObjectTree0)
			{
				pasteFileFunc(srcFileList, rootFiles, enumCopyCutType.Cut);
			}
		}

		/// <summary>
		/// Captures the selected tree item before the move, then refreshes that item's parent node.
		/// For example, with /Users/a/Photos selected, the /Users/a node is reloaded; a root node
		/// has no parent, so nothing is refreshed.
		/// </summary>
		private void HandleDragDirMove(String srcFolder, String dstFolder)
		{
			string rootFiles = dstFolder;

			// フォルダ移動
			if (string.IsNullOrEmpty(srcFolder) || string.IsNullOrEmpty(rootFiles))
			{
				return;
			}

			// 以下、コピー関連メソッドの呼び出しに共有ロックを掛ける。
			// ドラッグ＆ドロップでClient TreeView に対してコピー系処理 pasteFolderFunc を行っている間に、
			// 落下先フォルダ監視ルーチン FuncFileWatch が同じ落下先フォルダに対して frmTreeView.ReloadItems の
			// 途中処理である NSOutlineView.ReloadData() が呼ばれ Collect Exception を発生させるのを防ぐ。
			// [クライアント]ドラッグ&ドロップでのデータコピー「不可」が表示されているフォルダにコピーできてしまう不具合
			lock(SyncObjectTree0)
			{
				// 移動先(dropした)フォルダの親(Home等のroot pathには親がいない)をスタックしておく
				NSObject item = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
				// With no selected row the method returns before pasteFolderFunc, so the folder is
				// not moved.
				if (item == null)
				{
					return;
				}
				FileSystemItem parentSystemItem = item as FileSystemItem;

				// フォルダ移動
				pasteFolderFunc(srcFolder, rootFiles, enumCopyCutType.Cut);

				if (parentSystemItem != null)
				{
					FileSystemItem parentParentSystemItem = (FileSystemItem)frmTreeView.GetParent(parentSystemItem);
					if (parentParentSystemItem != null)
					{
						updateTreeView(parentParentSystemItem);
					}
				}
			}
		}

		/// <summary>
		/// Unlike the folder move, no tree node is refreshed after the copy.
		/// </summary>
		private void HandleDragDirCopy(String srcFolder, String dstFolder)
		{
			string rootFiles = dstFolder;

			// フォルダコピー
			if (string.IsNullOrEmpty(srcFolder) || string.IsNullOrEmpty(rootFiles))
			{
				return;
			}

			// 以下、コピー関連メソッドの呼び出しに共有ロックを掛ける。
			// ドラッグ＆ドロップでClient TreeView に対してコピー系処理 pasteFolderFunc を行っている間に、
			// 落下先フォルダ監視ルーチン FuncFileWatch が同じ落下先フォルダに対して frmTreeView.ReloadItems の
			// 途中処理である NSOutlineView.ReloadData() が呼ばれ Collect Exception を発生させるのを防ぐ。
			// [クライアント]ドラッグ&ドロップでのデータコピー「不可」が表示されているフォルダにコピーできてしまう不具合
			lock(SyncObjectTree0)
			{
				// フォルダコピー
				pasteFolderFunc(srcFolder, rootFiles, enumCopyCutType.Copy);
			}
		}

		#endregion Drag/Drop


		#region フォルダウォッチ

		/// <summary>
		/// Checks the selected folder in this order: whether it still exists, stale list rows, file
		/// count, and subfolder count. It then refreshes the list and tree (bChangeTable), only the
		/// tree (bRowOver), or nothing. Every exception inside the lock is caught and ignored.
		/// </summary>
		public void FuncFileWatch()
		{
			AppDelegate appDelegate = (NSApplication.SharedApplication.Delegate as AppDelegate);

			// PauseFileWatch is checked before the lock and again after nearly every step, so a
			// pause requested while the routine waits or runs takes effect at the next check.
			if (appDelegate.PauseFileWatch)
			{
				debugWatchLog(1, "--- [FuncFileWatch](71)--- watch pause return");
				return;
			}

			// 以下、共有ロックを掛ける。
			// 同じ落下先フォルダに対して、ドラッグ＆ドロップのコピー系処理 HandleDragFileCopy, HandleDragFileMove, HandleDragDirMove, HandleDragDirCopy と、
			// 落下先フォルダ監視ルーチン FuncFileWatch が、 frmTreeView.ReloadItems の途中処理である NSOutlineView.ReloadData() を発生させ、
			// Collect Exception を発生させるのを防ぐ。
			// [クライアント]ドラッグ&ドロップでのデータコピー「不可」が表示されているフォルダにコピーできてしまう不具合
			lock (SyncObjectTree0)
			{

				try
				{

					if (frmTreeView.SelectedRow < 0)
					{
						return;
					}

					if (appDelegate.PauseFileWatch)
					{
						debugWatchLog(1, "--- [FuncFileWatch](72)--- watch pause return");
						return;
					}

					NSObject item = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
					if (item == null)
					{
						return;
					}

					if (appDelegate.PauseFileWatch)
					{
						debugWatchLog(1, "--- [FuncFileWatch](73)--- watch pause return");
						return;
					}

					FileSystemItem systemItem = item as FileSystemItem;
					if (systemItem == null || string.IsNullOrEmpty(systemItem.fullPath))
					{
						debugWatchLog(1, "*** [FuncFileWatch](95)--- [end]--[select FileSystemItem  is null error]-");
						return;
					}

					String dirName = systemItem.fullPath;
					// The selected folder is gone, so the code walks up the parent chain to the
					// first folder that still exists and refreshes from there. The second
					// saveExecInfo overwrites the first, leaving the deleted path stored with a
					// count of 0, because getDirAllFileCount returns 0 when GetFiles fails.
					if (!Directory.Exists(dirName))
					{
						// delete条件1訂正取込み
						FileSystemItem parent = systemItem;
						while (parent != null)
						{
							if (appDelegate.PauseFileWatch)
							{
								debugWatchLog(1, "--- [FuncFileWatch](74)--- watch pause return");
								// break, not return, but the method returns right after the loop
								// anyway.
								break; ;
							}

							parent = parent.parent;
							if (parent != null && Directory.Exists(parent.fullPath))
							{
								updateTreeView(parent);
								UpdateDisplayItems(false);
								UpdateDisplayFilter();
								ctmListView.Refresh();
								saveExecInfo(parent.fullPath);
								saveExecInfo(dirName);
								break;
							}
						}
						return;
					}

					// create / delete条件2 ファイル取込み
					bool bChangeTable = false;
					// Any list row whose file no longer exists marks the list as stale.
					foreach 
						(CtmListViewItem clvi in ctmListView.Items)
					{
						if (appDelegate.PauseFileWatch)
						{
							debugWatchLog(1, "--- [FuncFileWatch](75)--- watch pause return");
							return;
						}
						if (!File.Exists(clvi.FileName))
						{
							bChangeTable = true;
							break;
						}
					}

					if (appDelegate.PauseFileWatch)
					{
						debugWatchLog(1, "--- [FuncFileWatch](76)--- watch pause return");
						return;
					}

					// create / delete条件3 ファイル数
					List<string> selDirFileList = getSelectDirFileList(dirName);

					// In ALL mode, more rows than files on disk means files were deleted.
					// Otherwise the file count is compared with the stored one, but only when the
					// same folder was stored. Example: /x was saved with 10 files and now has 11,
					// so the list is marked stale.
					if (m_displayProp == DISPLAY_PROP.ALL)
					{
						if (ctmListView.Items.Count > selDirFileList.Count)
						{
							bChangeTable = true;
						}
					}
					else
					{
						if ((_fileWatchPreDirName == dirName)
							&& (_fileWatchPreAllFileCount != getDirAllFileCount(dirName)))
						{
							bChangeTable = true;
						}
					}

					if (appDelegate.PauseFileWatch)
					{
						debugWatchLog(1, "--- [FuncFileWatch](77)--- watch pause return");
						return;
					}

					// create / delete条件4 フォルダ取込み
					bool bRowOver = false;
					// numberOfChildren is the subfolder count shown in the tree, compared below
					// with what is on disk.
					int nCount = systemItem.numberOfChildren;
					if (nCount > 1)
					{
						for (int i = 0; i < nCount; i++)
						{
							if (appDelegate.PauseFileWatch)
							{
								debugWatchLog(1, "--- [FuncFileWatch](78)--- watch pause return");
								return;
							}
							if (systemItem.childAtIndex(i) != null)
							{
								if (!Directory.Exists(dirName))
								{
									bRowOver = true;
									break;
								}
							}
						}
					}

					if (appDelegate.PauseFileWatch)
					{
						debugWatchLog(1, "--- [FuncFileWatch](79)--- watch pause return");
						return;
					}

					// Lists the folder's contents, skipping hidden entries. A null result (error)
					// returns before saveExecInfo, so the stored state is left as it was.
					NSUrl nsUrl = new NSUrl(dirName, true);
					NSArray nsArray = new NSArray();
					NSError nsError;
					NSUrl[] nsUrlGet = NSFileManager.DefaultManager.GetDirectoryContent(nsUrl, nsArray, NSDirectoryEnumerationOptions.SkipsHiddenFiles, out nsError);
					if (nsUrlGet == null)
					{
						return;
					}
					string[] ret = new string[nsUrlGet.Length];
					for (int i = 0; i < nsUrlGet.Length; i++)
					{
						ret[i] = nsUrlGet[i].Path;
					}
				
					nsUrlGet = null;

					int pathCount = 0;

					if (ret != null)
					{
						foreach (var path in ret)
						{
							if (appDelegate.PauseFileWatch)
							{
								debugWatchLog(1, "--- [FuncFileWatch](80)--- watch pause return");
								return;
							}
							// File.Exists is false for directories, so pathCount counts the
							// subfolders, minus those FileSystemItem.isInvisible reports. Example:
							// the tree shows 3 children and disk now has 4 folders, so bRowOver is
							// set.
							if (!File.Exists(path))
							{
								// デバイス(Xcellar, MLB)により非表示フォルダは固有のフォルダを持つ。これは除いてカウントする
								if (FileSystemItem.isInvisible(path))
								{
									continue;
								}
								pathCount++;
							}
						}

						if (appDelegate.PauseFileWatch)
						{
							debugWatchLog(1, "--- [FuncFileWatch](81)--- watch pause return");
							return;
						}
					
						if (pathCount != nCount)
						{
							bRowOver = true;
						}
					}

					if (appDelegate.PauseFileWatch)
					{
						debugWatchLog(1, "--- [FuncFileWatch](82)--- watch pause return");
						return;
					}

					// create / delete結果

					if (bChangeTable)
					{
						// 子(1次)のフォルダ?
						updateTreeView(systemItem);
						UpdateDisplayItems(false);
						UpdateDisplayFilter();
						ctmListView.Refresh();
					}
					else if (bRowOver)
					{
						// 孫(2次~)のフォルダ?
						updateTreeView(systemItem);
					}
					saveExecInfo(dirName);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Stores the folder and its file count as the baseline that FuncFileWatch compares against
		/// on its next run.
		/// </summary>
		private void saveExecInfo(String lastDirName)
		{
			_fileWatchPreDirName = lastDirName;
			_fileWatchPreAllFileCount = getDirAllFileCount(lastDirName);
		}

		/// <summary>
		/// Counts only files directly in the folder, not subfolders or nested files. Any exception,
		/// such as a missing folder, is logged and returns 0.
		/// </summary>
		int getDirAllFileCount(String dirName)
		{
			try
			{
				String[] fileList = Directory.GetFiles(dirName);
				if (fileList == null)
				{
					return 0;
				}
				return fileList.Length;
			}
			catch (Exception ex)
			{
				LanveNorUtility.Log("Directory.GetFiles() path:" + dirName + " Exception occurred:" + ex.Message);
				return 0;
			}
		}

		/// <summary>
		/// Messages of level 2 and above are dropped; every call in this file passes 1, so all of
		/// them are logged.
		/// </summary>
		void debugWatchLog(int level, String message)
		{
			if (level >= 2)
			{
				return;
			}

			LanveNorUtility.Log(message);
		}

		#endregion ファルダウォッチ


		#region 起動時の訂正画面表示処理

		/// <summary>
		/// 起動時にダブルクリックファイルを開いた時の Delayタイマーメソッド
		/// </summary>
		private void timerDelayStart_Tick(NSObject sender)
		{
			// Stops, disposes and clears the timer before opening the review window, so the field
			// no longer refers to a finished timer.
			if (m_delayStartTimer != null)
			{
				m_delayStartTimer.Invalidate();
				m_delayStartTimer.Dispose();
				m_delayStartTimer = null;
			}

			LanveNorUtility.Log("@@@ timer fired ");
			InitDoubleClickFileOpenReviewWindow();
		}
		/// <summary>
		/// Starts FileConverter.app from the entry assembly's folder unless a process named
		/// FileConverter is already running.
		/// </summary>
		private void runFileConverter()
		{
			// FileConverterプロセスが二重起動しないようにチェックを行う
			bool isLaunc = false;
			Process[] existControllerProcces = System.Diagnostics.Process.GetProcessesByName("FileConverter");

			for (int i = 0; i < existControllerProcces.Count(); i++)
			{
				if (existControllerProcces[i].ProcessName == "FileConverter")
				{
					isLaunc = true;
				}
			}

			// FileConverterプロセスは一つしか起動しないようにする
			if (!isLaunc)
			{
				ProcessStartInfo startInfo = new ProcessStartInfo();

				string currentDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
				startInfo.FileName = currentDir + "/FileConverter.app";
				LanveNorUtility.Log("currentDir: " + currentDir);
				startInfo.WindowStyle = ProcessWindowStyle.Hidden;

				LanveNorUtility.Log("System.Environment.UserDomainName: " + System.Environment.UserDomainName);
				LanveNorUtility.Log("System.Environment.UserName: " + System.Environment.UserName);

				Process.Start(startInfo);
			}
		}
		#endregion


		#region 上部Combo box

		/// <summary>
		/// ComboBox Update Function
		/// </summary>
		public void HandleCmbTreeUpperChanged(object sender, EventArgs e)
		{

			// Trims one trailing slash unless the whole value is "/", e.g. "/Users/a/" becomes
			// "/Users/a". The path is selected only if the directory exists and the tree has a row
			// for it. In that case it is added to the folder history and written back in trimmed
			// form.
			String fsiName = cmbTreeUpper.StringValue;

			// IO.DirectoryInfoにてパスの文末に"/"が付いてるとエラー
			if(string.IsNullOrEmpty(fsiName))
			{
				return;
			}
			if (fsiName.EndsWith("/") && fsiName.Count() > 1)
			{
				int count = fsiName.Count();
				fsiName = fsiName.Substring(0, count - 1);
			}

			// Combo Box変更後、 正常パストラバーサルしたか判定する変数
			var isCorrectPath = false;
			if (Directory.Exists(fsiName))
			{
				// RowIndexFromPath gives a negative row when the path has no tree row, so an
				// existing folder outside the tree still triggers the alert.
				int nRow = (frmTreeView.DataSource as OutlineViewDataSource).RowIndexFromPath(frmTreeView, fsiName, null);
				if (nRow >= 0)
				{
					frmTreeView.SelectRow(nRow, false);
					isCorrectPath = true;
					MainWindowPreference.AddFolderDirArray(fsiName);
					cmbTreeUpper.StringValue = fsiName;
				}
			}

			// パスが見つからない場合はアラート表示
			if (!isCorrectPath)
			{
				// The combo box stays disabled while the modal alert runs and is enabled again
				// once it closes.
				cmbTreeUpper.Enabled = false;
				MessageBoxDialogOK msgPathErrDlg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_MSG_ALERT");
				msgPathErrDlg.RunModal();
				msgPathErrDlg.Dispose();
				cmbTreeUpper.Enabled = true;
			}
		}
		#endregion 上部Combo box

		#region Internal class
		/// <summary>
		/// Bit flags that combine, e.g. X3F | JPG = 0x03.
		/// </summary>
		[Flags]
		public enum DISPLAY_EXT
		{
			NONE = 0x00,

			X3F = 0x01,
			JPG = 0x02,
			TIF = 0x04,
			AVI = 0x08,

			X3I = 0x10,
			DNG = 0x20,
		}

		/// <summary>
		/// Runs the tree's single-click handling synchronously first; only after it returns does it
		/// call updateApp_1st through InvokeOnMainThread.
		/// </summary>
		private class OutlineDelegate : NSOutlineViewDelegate
		{
			private MainWindowController parent;

			public OutlineDelegate(MainWindowController parent)
			{
				this.parent = parent;
			}
			public override void SelectionDidChange(NSNotification notification)
			{
				// Tree 選択変更時の処理に支障が出ないように、 HandleTreeSingleClick に先に処理を戻し、
				// その後 main thread から updateApp_1st を呼び出す。
				parent.HandleTreeSingleClick(this, null);
				InvokeOnMainThread(() =>
				{
					//フォルダ取込時のリロードイベント
					(NSApplication.SharedApplication.Delegate as AppDelegate).updateApp_1st();
				});
			}
		}
		#endregion
	}
}
