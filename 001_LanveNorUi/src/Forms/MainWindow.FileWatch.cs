/*
 * Handles the main window's shutdown and close events, edit commands, zoom and compare layout,
 * drag-and-drop copies and moves, and a polling file-watch pass. closePreference stops the main
 * process and writes window geometry, the last folder, thumbnail, sort and OS settings into
 * MainWindowPreference. The drag handlers, FuncFileWatch, OnDidMount and ColorLabelFileFunc each
 * take SemaphoreTree0, so tree and list updates do not overlap file operations. FuncFileWatch
 * compares the selected folder on disk with the list view and its tree node, refreshes whichever
 * differs, and then records the folder and its file count through saveExecInfo for the next pass
 * to compare against.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Net.Mail;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;

using Foundation;
using UIKit;
using CoreImage;
using CoreGraphics;
using Microsoft.Maui.Graphics;

using LanveNor.Common;
using View = LanveNor.Ui.View;
using Control = LanveNor.Ui.Control;

using LanveNor.Ui.Forms;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms
{
	public partial class MainWindow : IWindowDelegate
	{

		public void closePreference()
		{

			Main.MainProcess.MainProcess.AppClosing = true;

			// 新規スレッドで初期化処理を行う場合は、ここで終了処理が必要
			Main.MainProcess.MainProcess.getInstance().preliminaryStop(true, true, false);

			// The frame and both window states are read through MacOSUtilsMgr; the two flags start
			// false and are filled by reference.
			CGRect myWindowFrame = MacOSUtilsMgr.GetWindowFrame(this._uiw);
			bool isMiniaturized = false;
			bool isZoomed = false;
			MacOSUtilsMgr.IsWindowMiniaturized(this._uiw, ref isMiniaturized);
			MacOSUtilsMgr.IsWindowZoomed(this._uiw, ref isZoomed);

			// ウィンドウの最小、最大状態でない場合は、ウィンドウの座標を保存する.
			if (!isMiniaturized && !isZoomed)
			{
				// Right and Bottom receive the frame's width and height, not edge coordinates: an
				// 800x600 frame at (100, 50) stores 100, 50, 800, 600.
				Common.MainWindowPreference.iWindowLeft = (int)myWindowFrame.Location.X;
				Common.MainWindowPreference.iWindowTop = (int)myWindowFrame.Location.Y;
				Common.MainWindowPreference.iWindowRight = (int)myWindowFrame.Width;
				Common.MainWindowPreference.iWindowBottom = (int)myWindowFrame.Height;
			}
			// The zoom flag is saved in every case, so a zoomed or minimized window keeps the
			// coordinates from its last normal close.
			Common.MainWindowPreference.bMaxSize = isZoomed;

			// 現在表示中のディレクトリ名を保存する
			//
			var selectedItem = folderTreeView.SelectedItem;
			if (selectedItem != null)
			{
				// The selected tree node's full path becomes the folder stored for the next start.
				Common.MainWindowPreference.sLastDir = ((selectedItem as Control.FileSystemItem).fullPath);
			}

			Common.MainWindowPreference.iFolderWidth = (int)splitterView0.Width;

			// サムネイルサイズを千切りにして保存、保存する個数は、最大値が25となるので - 6 して 19個とする
			Control.CtmSlider2 slider = frmToolStripBottom.Slider();
			// The slider offset is divided into 19 steps by integer division: with min 0 and max
			// 190 the step is 10, so a value of 95 stores 9.
			Common.MainWindowPreference.iThumbSize = (int)(slider.Value - slider.MinValue) / ((int)(slider.MaxValue - slider.MinValue) / 19);
			Common.MainWindowPreference.bThumbWithInfo = frmToolStripBottom.Button(Control.CtmToolStrip.ECommands.BUTTONID_LIST).State;
			Common.MainWindowPreference.eSortMode = DisplayOrder2SortMode(m_displayOrder);
			Common.MainWindowPreference.bSortInvert = (m_orderReverse == View.SortOrder.Descending);
			Common.MainWindowPreference.writeXmlArrayFolderDir();

			// The three buttons are checked in this order and the first pressed one wins; if none
			// is pressed, eDispThumbStatus keeps its earlier value.
			if (frmToolStripBottom.Button(Control.CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State)
			{
				MainWindowPreference.eDispThumbStatus = E_DISP_THUMB_STATUS.E_DISP_THUMB;
			}
			else if (frmToolStripBottom.Button(Control.CtmToolStrip.ECommands.BUTTONID_THUMB_H).State)
			{
				MainWindowPreference.eDispThumbStatus = E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL;
			}
			else if (frmToolStripBottom.Button(Control.CtmToolStrip.ECommands.BUTTONID_THUMB_V).State)
			{
				MainWindowPreference.eDispThumbStatus = E_DISP_THUMB_STATUS.E_DISP_VERTICAL;
			}

			NSProcessInfo pi = new NSProcessInfo();
			MainWindowPreference.sOSVersion = pi.OperatingSystemVersionString;
		}

		/// <summary>
		/// Keeps list items in list order that pass either BusinessLogicMenu check; the frame flag
		/// reaches only the DNG check.
		/// </summary>
		public List<View.CtmListViewItem> GetCtmListViewAllX3xList(bool bSensorDllCapability, bool bAccepttableDngProcess6Frame)
		{
			// 2017/12/14 BugFix_corsys_id:98  ヤリタイ系①
			return ctmListView.Items.Where(
				(ex) =>
						BusinessLogicMenu.IsX3FExistAndCapability(ex, bSensorDllCapability)
					||
						BusinessLogicMenu.IsDNGProcess6ExistAndCapability(ex, bSensorDllCapability, bAccepttableDngProcess6Frame)
				)
			.ToList();
		}

		/// <summary>
		/// Same filter over the selected items only, with the DNG frame acceptance fixed to true.
		/// </summary>
		public List<View.CtmListViewItem> GetCtmListViewSelectedX3xList(bool bSensorDllCapability)
		{
			// 2017/12/21 Bugfix_corsys_id:102  選択肢の並び順の不整合①
			return ctmListView.SelectedItems.Where(
				(ex) =>
							BusinessLogicMenu.IsX3FExistAndCapability(ex, bSensorDllCapability)
					||
							BusinessLogicMenu.IsDNGProcess6ExistAndCapability(ex, bSensorDllCapability, true) // 6frameは無条件で色付けする
				)
				.ToList();
		}

		// コピー
		public void Copy(NSObject sender)
		{
			// 2019/04/18 ADD コピー／カット／ペーストの不具合修正
			UIView focusView = ((Window.Handler.PlatformView as UIWindow).FirstResponder());
			// The platform window's first responder picks the target: the tree's native view gets
			// the tree copy, the list view gets the list copy, and anything else is only logged.
			if (focusView == this.folderTreeView.Handler.PlatformView)
			{
				ActionCopyTreeView();
			}
			else if (focusView == this.ctmListView)
			{
				ActionCopyListView();
			}
			else
			{
				LanveNorUtility.Log("MainWindow's copy ignored! responder=" + focusView, false);
			}
		}

		public void Cut(NSObject sender)
		{
			// 2019/04/18 ADD コピー／カット／ペーストの不具合修正
			UIView focusView = ((Window.Handler.PlatformView as UIWindow).FirstResponder());
			// Same responder dispatch as Copy, calling the cut actions instead.
			if (focusView == this.folderTreeView.Handler.PlatformView)
			{
				ActionCutTreeView();
			}
			else if (focusView == this.ctmListView)
			{
				ActionCutListView();
			}
			else
			{
				LanveNorUtility.Log("MainWindow's cut ignored! responder=" + focusView, false);
			}
		}

		// 貼り付け
		public void Paste(NSObject sender)
		{
			// 2019/04/18 ADD コピー／カット／ペーストの不具合修正
			UIView focusView = ((Window.Handler.PlatformView as UIWindow).FirstResponder());
			// Matches by native class handle rather than by instance and checks the list before
			// the tree; other responders are ignored without a log entry.
			if (ctmListView.ClassHandle == focusView.ClassHandle)
			{
				ActionPasteListView();
			}
			else if (folderTreeView.ClassHandle == focusView.ClassHandle)
			{
				ActionPasteTreeView();
			}
		}

		public void pictBoxZoomMwCmbBox(E_ZOOM_SIZE eZoom)
		{
			// Combo-box zoom uses the defaults, so compare sizing and scrolling after the zoom
			// both stay on.
			pictBoxMainAndSub(eZoom);
		}

		public void pictBoxMainAndSub(E_ZOOM_SIZE eZoom, bool bSetCompareImageIfNeeded = true, bool scrollAfterZoom = true)
		{
			// In sync compare mode with both images loaded and different pixel sizes, both boxes
			// get a canvas of the larger width and larger height: 4000x3000 and 3000x4000 both
			// become 4000x4000.
			if (m_imageCompareSyncMode && bSetCompareImageIfNeeded && pictureBoxMw.Image != null && pictureBoxSubMw.Image != null) {
				Size sizeMain = pictureBoxMw.PixelSize;
				Size sizeSub = pictureBoxSubMw.PixelSize;
				if (sizeMain.Width != sizeSub.Width || sizeMain.Height != sizeSub.Height) {
					Size size = new Size(
						Math.Max(sizeMain.Width, sizeSub.Width),
						Math.Max(sizeMain.Height, sizeSub.Height));

					pictureBoxMw.SetCompareImage(size);
					pictureBoxSubMw.SetCompareImage(size);
				}
			}

			if (pictureBoxMw.isSelectedPictureBox)
			{
				if (m_imageCompareSyncMode)
				{
					// Sync is cleared while each box is zoomed explicitly and set again
					// afterwards; the selected box is always zoomed first.
					m_imageCompareSyncMode = false;
					ZoomPictBoxCmb(eZoom, scrollAfterZoom);
					ZoomPictBoxSubCmb(eZoom, scrollAfterZoom);
					m_imageCompareSyncMode = true;
				}
				else
				{
					ZoomPictBoxCmb(eZoom, scrollAfterZoom);
				}

				// The toolbar zoom control then shows the selected box's magnification.
				frmToolStripBottom.ImageZoomController().Zoom(pictureBoxMw.Magnification);
			}
			else
			{
				if (m_imageCompareSyncMode)
				{
					m_imageCompareSyncMode = false;
					ZoomPictBoxSubCmb(eZoom, scrollAfterZoom);
					ZoomPictBoxCmb(eZoom, scrollAfterZoom);
					m_imageCompareSyncMode = true;
				}
				else
				{
					ZoomPictBoxSubCmb(eZoom, scrollAfterZoom);
				}

				frmToolStripBottom.ImageZoomController().Zoom(pictureBoxSubMw.Magnification);
			}
		}

		public void pictBoxFitIn()
		{
			// The selected box is reset to its original image and fitted; the other box is fitted
			// too only in sync mode.
			if(pictureBoxMw.isSelectedPictureBox)
			{
				pictureBoxMw.SetOrgImage();
				ActionFitIn();

				if (m_imageCompareSyncMode)
				{
					pictureBoxSubMw.SetOrgImage();
					ActionFitInForSubWindow();
				}
			}
			else
			{
				pictureBoxSubMw.SetOrgImage();
				ActionFitInForSubWindow();

				if (m_imageCompareSyncMode)
				{
					pictureBoxMw.SetOrgImage();
					ActionFitIn();
				}
			}
		}

		[Action("onDidMount:")]
		private void OnDidMount(NSNotification notification)
		{
			// The device path comes from the notification's user info and is only logged.
			string devicePath = (string)(NSString)notification.UserInfo.ValueForKey((NSString)"NSDevicePath");
			LanveNorUtility.Log("[OnDidMount] start : [" + devicePath + "]", false);

			// Waiting and releasing at once makes this return only after whichever operation holds
			// SemaphoreTree0 has released it; the mount triggers no refresh here.
			SemaphoreTree0.Wait();
			SemaphoreTree0.Release();
			LanveNorUtility.Log("[OnDidMount] end", false);
		}

		private void OnDidUnmount(NSNotification notification)
		{
			string devicePath = (string)(NSString)notification.UserInfo.ValueForKey((NSString)"NSDevicePath");
			LanveNorUtility.Log("[OnDidUnmount] start :[" + devicePath + "]", false);
			LanveNorUtility.Log("[OnDidUnmount] end", false);
		}

		private void HandleKeyDelete(object sender, EventArgs e)
		{
			if (Common.FuncMenuEnable.IsMainEditDelete(ctmListView, this.LoupeLockActive))
			{
				return;
			}
		}

		private async void HandleDragFileCopy(List<string> srcFileList, string dstFolder)
		{
			string myDstFolder = dstFolder;
			// An empty destination falls back to the selected tree folder; with no selection the
			// drop does nothing.
			if (string.IsNullOrEmpty(myDstFolder))
			{
				var selectedItem = this.folderTreeView.SelectedItem;
				if (selectedItem == null)
				{
					return;
				}
				myDstFolder = (selectedItem as Control.FileSystemItem).fullPath;
			}
			if (srcFileList == null ||
				srcFileList.Count < 0 ||
				string.IsNullOrEmpty(myDstFolder))
			{
				return;
			}
			// The semaphore is held across the awaited paste, so a watch pass or another file
			// operation waits until the copy has finished.
			SemaphoreTree0.Wait();
			await this.pasteFileFunc(srcFileList, myDstFolder, Ui.Forms.MainWindow.enumCopyCutType.Copy);
			SemaphoreTree0.Release();
		}
		private async void HandleDragFileMove(List<string> srcFileList, string dstFolder)
		{
			string myDstFolder = dstFolder;
			// Unlike the copy handler, a move needs an explicit destination and has no fallback to
			// the selected folder.
			if (srcFileList == null ||
				srcFileList.Count < 0 ||
				string.IsNullOrEmpty(myDstFolder))
			{
				return;
			}
			SemaphoreTree0.Wait();
			await this.pasteFileFunc(srcFileList, myDstFolder, Ui.Forms.MainWindow.enumCopyCutType.Cut);
			SemaphoreTree0.Release();
		}

		private void HandleDragDirMove(string srcFolder, string dstFolder)
		{
			string myDstFolder = dstFolder;
			if (string.IsNullOrEmpty(srcFolder) || string.IsNullOrEmpty(myDstFolder))
			{
				return;
			}

			// A tree selection is required; this early return releases the semaphore already
			// taken.
			SemaphoreTree0.Wait();
			var selectItem = this.folderTreeView.SelectedItem;
			if (selectItem == null)
			{
				SemaphoreTree0.Release();
				return;
			}
			Control.FileSystemItem fsSelectItem = (selectItem as Control.FileSystemItem);

			this.pasteFolderFunc(srcFolder, myDstFolder, MainWindow.enumCopyCutType.Cut);
			if (fsSelectItem != null)
			{
				// After the move the tree is rebuilt from the selected node's parent; a selected
				// node with no parent skips the rebuild.
				Control.FileSystemItem itemParent = this.folderTreeView.GetParent(fsSelectItem);
				if (itemParent != null)
				{
					updateTreeView(itemParent);
				}
			}
			SemaphoreTree0.Release();
		}
		private void HandleDragDirCopy(string srcFolder, string dstFolder)
		{
			string myDstFolder = dstFolder;
			if (string.IsNullOrEmpty(srcFolder) || string.IsNullOrEmpty(myDstFolder))
			{
				return;
			}

			SemaphoreTree0.Wait();
			// The folder copy does no tree rebuild here, unlike the folder move.
			this.pasteFolderFunc(srcFolder, myDstFolder, MainWindow.enumCopyCutType.Copy);
			SemaphoreTree0.Release();
		}

		public void FuncFileWatch()
		{
			AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
			// PauseFileWatch is checked before the semaphore and again at each step, so a pause
			// set while waiting or mid-scan ends the pass; the finally still releases the
			// semaphore on every path after Wait.
			if (appDelegate.PauseFileWatch)
			{
				this.debugWatchLog(1, "--- [FuncFileWatch](71)--- watch pause return");
				return;
			}
			SemaphoreTree0.Wait();
			try
			{
				if (appDelegate.PauseFileWatch)
				{
					this.debugWatchLog(1, "--- [FuncFileWatch](72)--- watch pause return");
					return;
				}
				var selectItem = folderTreeView.SelectedItem;
				if (selectItem == null)
					return;

				if (appDelegate.PauseFileWatch)
				{
					this.debugWatchLog(1, "--- [FuncFileWatch](73)--- watch pause return");
					return;
				}
				Control.FileSystemItem selectFSItem = (selectItem as Control.FileSystemItem);
				if (selectFSItem == null || string.IsNullOrEmpty(selectFSItem.fullPath))
				{
					// ありえないけど、FSのItemが無いので帰る
					this.debugWatchLog(1, "*** [FuncFileWatch](95)--- [end]--[select FileSystemItem  is null error]-");
					return;
				}
				string selectDirName = selectFSItem.fullPath;
				// For a vanished folder, parents are walked up to the first that exists; both
				// views are rebuilt from it, and the vanished path is recorded last, so the stored
				// count becomes 0 because getDirAllFileCount returns 0 on error.
				if (!Directory.Exists(selectDirName))
				{
					// ディレクトリが無くなっているので、削除されているので一番近い親ディレクトリまで遡る。
					// そのディレクトリまで削除されてたら、さらに遡る、探してもみつからなかったら何もしない。
					Control.FileSystemItem item = selectFSItem;
					while (item != null)
					{
						if (appDelegate.PauseFileWatch)
						{
							this.debugWatchLog(1, "--- [FuncFileWatch](74)--- watch pause return");
							return;
						}
						item = item.parent;
						if (item != null && Directory.Exists(item.fullPath))
						{
							// ディレクトリ発見
							updateTreeView(item);
							UpdateDisplayItems(false);
							UpdateDisplayFilter();
							ctmListView.Refresh();
							this.saveExecInfo(item.fullPath);
							this.saveExecInfo(selectDirName);
							break;
						}
					}
				}
				else
				{
					bool bSyncData = false;
					bool bSyncFSItem = false;

					// リストビューに未存在のファイルがないか確認
					foreach (var v in ctmListView.Items)
					{
						if (appDelegate.PauseFileWatch)
						{
							this.debugWatchLog(1, "--- [FuncFileWatch](75)--- watch pause return");
							return;
						}
						if (!File.Exists(v.FileName))
						{
							// 存在しないファイルがある
							bSyncData = true;
							break;
						}
					}
					if (appDelegate.PauseFileWatch)
					{
						this.debugWatchLog(1, "--- [FuncFileWatch](76)--- watch pause return");
						return;
					}
					List<string> lstFileName = getSelectDirFileList(selectDirName);
					// In ALL mode, more list items than files on disk forces a sync; otherwise the
					// sync happens only when the same folder was seen last pass and its file count
					// changed, e.g. 12 then 13, so a first visit relies on the missing-file scan
					// alone.
					if (m_displayProp == DISPLAY_PROP.ALL)
					{
						if (ctmListView.Items.Count > lstFileName.Count)
						{
							bSyncData = true;
						}
					}
					else if (this._fileWatchPreDirName == selectDirName && _fileWatchPreAllFileCount != this.getDirAllFileCount(selectDirName))
					{
						bSyncData = true;
					}
					if (appDelegate.PauseFileWatch)
					{
						this.debugWatchLog(1, "--- [FuncFileWatch](77)--- watch pause return");
						return;
					}
					// 選択したディレクトリにサブディレクトリがあったらサブディレクトリの存在を確認
					//
					int iSubDirCount = (int)selectFSItem.numberOfChildren;
					if (iSubDirCount > 1)
					{
						for (int i = 0; i < iSubDirCount; i++)
						{
							if (appDelegate.PauseFileWatch)
							{
								this.debugWatchLog(1, "--- [FuncFileWatch](78)--- watch pause return");
								return;
							}
							if (selectFSItem.childAtIndex(i) != null)
							{
								if (!Directory.Exists(selectDirName))
								{
									bSyncFSItem = true;	// Tree構成が違う
									break;
								}
							}
						}
					}
					if (appDelegate.PauseFileWatch)
					{
						this.debugWatchLog(1, "--- [FuncFileWatch](79)--- watch pause return");
						return;
					}
					// 既存のサブディレクトリの数とFileSystemItemの子の数が同じかを確認
					// ファイルの数ではなく、ディレクトリの数
					//
					NSUrl rootUrl = new NSUrl(selectDirName, true);
					NSArray keys = new NSArray();
					NSUrl[] testa = NSFileManager.DefaultManager.GetDirectoryContent(rootUrl, keys, NSDirectoryEnumerationOptions.SkipsHiddenFiles, out NSError error);
					if (testa == null)
					{
						return;
					}
					string[] pathArray = new string[testa.Length];
					for (int i = 0; i < testa.Length; i++)
					{
						pathArray[i] = testa[i].Path;
					}
					testa = null;

					// Directoryが増減した場合にFileSystemItemを更新する。
					//
					int iDirCount = 0;
					if (pathArray != null)
					{
						for (int i = 0; i < pathArray.Length; i++)
						{
							if (appDelegate.PauseFileWatch)
							{
								this.debugWatchLog(1, "--- [FuncFileWatch](80)--- watch pause return");
								return;
							}
							string y = pathArray[i];
							// Entries that are neither files nor invisible are counted as
							// directories.
							if (!File.Exists(y) && !Control.FileSystemItem.isInvisible(y))
							{
								// ディレクトリ
								iDirCount++;
							}
						}
						if (appDelegate.PauseFileWatch)
						{
							this.debugWatchLog(1, "--- [FuncFileWatch](81)--- watch pause return");
							return;
						}
						// Disk directories must equal tree children plus CinemaDNG folders: 5 on
						// disk against 3 children and 2 CinemaDNG matches, so no tree rebuild.
						if (iDirCount != iSubDirCount + selectFSItem.CinemaDNGCount)
						{
							bSyncFSItem = true;
						}
					}
					if (appDelegate.PauseFileWatch)
					{
						this.debugWatchLog(1, "--- [FuncFileWatch](82)--- watch pause return");
						return;
					}

					// The list refresh and the tree rebuild are independent, so both may run in
					// one pass.
					if (bSyncData)
					{
						UpdateDisplayItems(false);
						UpdateDisplayFilter();
						ctmListView.Refresh();
					}
					if (bSyncFSItem)
					{
						// Tree構成が違うなら、TreeView、ListView両方を更新する.
						//
						updateTreeView(selectFSItem);
					}
					// Records this folder and its file count for the next pass's comparison.
					this.saveExecInfo(selectDirName);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				SemaphoreTree0.Release();
			}
		}
		private void saveExecInfo(string lastDirName)
		{
			// Stores the state that the next FuncFileWatch compares against outside ALL mode.
			_fileWatchPreDirName = lastDirName;
			_fileWatchPreAllFileCount = this.getDirAllFileCount(lastDirName);
		}
		private int getDirAllFileCount(string dirName)
		{
			try
			{
				// Counts only files directly in the folder, not subfolders; any exception is
				// logged and yields 0.
				string[] files = Directory.GetFiles(dirName);
				if (files == null)
				{
					return 0;
				}
				return files.Length;
			}
			catch (Exception exc)
			{
				LanveNorUtility.Log("Directory.GetFiles() path:" + dirName + " Exception occurred:" + exc.Message, false);
				return 0;
			}
		}
		private void debugWatchLog(int level, string message) {
			// Only levels below 2 reach the log; every call in this code uses level 1.
			if (level >= 2) {
				return;
			}
			LanveNorUtility.Log(message, false);
		}
		private void timerDelayStart_Tick(NSObject sender)
		{
			// The timer is invalidated and cleared before the review window is set up, so this
			// tick runs once for that timer.
			if (m_delayStartTimer != null)
			{
				m_delayStartTimer.Invalidate();
				m_delayStartTimer.Dispose();
				m_delayStartTimer = null;
			}
			LanveNorUtility.Log("@@@ timer fired ", false);
			InitDoubleClickFileOpenReviewWindow();
		}
		private void runFileConverter()
		{
			// Converterプロセスの二重起動はさせない。
			//
			bool bConverterKilled = false;
			// If any process with the converter's name is already running, nothing is started.
			Process[] lanveNorProcesses = Process.GetProcessesByName("FileConverter");
			foreach (Process converterProcess in lanveNorProcesses)
			{
				if (converterProcess.ProcessName == "FileConverter")
				{
					bConverterKilled = true;
				}
			}
			if (!bConverterKilled)
			{
				Process converterApp = new Process();
				ProcessStartInfo startInfo = new ProcessStartInfo();
				// runファイル同階層のディレクトリのFileConverterを起動
				string currentDir = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
				startInfo.FileName = currentDir + "/FileConverter.app";

				LanveNorUtility.Log("currentDir: " + currentDir, false);

				startInfo.WindowStyle = ProcessWindowStyle.Hidden;

				LanveNorUtility.Log("System.Environment.UserDomainName: " + System.Environment.UserDomainName, false);
				LanveNorUtility.Log("System.Environment.UserName: " + System.Environment.UserName, false);

                converterApp.StartInfo.FileName = startInfo.FileName;
                converterApp.StartInfo.WindowStyle = startInfo.WindowStyle;

				converterApp.StartInfo.UseShellExecute = true;
				converterApp.Start();
			}

		}
		/// <summary>
		/// 右上のコンボボックスで、現在の表示フォルダを変更する
		///  コンボボックスを変更する前にコンボボックスのTextChangedイベントを無効にして、表示フォルダを変更した後、イベントを再開するようにすること
		/// </summary>
		public async void HandleCmbTreeUpperChanged(object sender, EventArgs e)
		{
			// listBoxUpperにテキストを入力して変更した場合は現在選択ディレクトリをそのテキストに変更する
			//
			string sPath = cmbTreeUpper.TextField.Text;
			// Empty combo text is ignored without an alert.
			if (string.IsNullOrEmpty(sPath))
			{
				return; // 無視
			}

			// パスの最後が、/ なら / を削る。
			if (sPath.EndsWith("/") && sPath.Count() > 1)
			{
				// A trailing slash is trimmed unless the path is just "/", so "/Users/a/" becomes
				// "/Users/a".
				int length = sPath.Count();
				sPath = sPath.Substring(0, length - 1);
			}

			bool bSelectDir = false;
			if (Directory.Exists(sPath))
			{
				// An existing CinemaDNG folder is refused like a missing path and falls through to
				// the alert.
				if (LanveNor.Main.MainProcess.MainProcess.getInstance().isCinemaDNGFolder(sPath))
				{
					// CinemaDNGフォルダが指定された場合は、CinemaDNGのファイルリストを作れない可能性も考慮して、
					// 一時的な処理として、フォルダが選択できなくしておく。
					bSelectDir = false; // フォルダ指定として無視しておく
				}
				else if (folderTreeView.SelectItem(sPath))
				{
					// Only a path the tree could select is added to the history, refreshes the
					// drop-down and is written back into the combo.
					bSelectDir = true;
					Common.MainWindowPreference.AddFolderDirArray(sPath);
					cmbTreeUpper.UpdateDropDownMenu();
					cmbTreeUpper.Text = sPath; // double byte文字を含むディレクトリ名はフォーカスアウトしないと反映されないので、ここでも入力文字を設定しておく
				}
			}

			// 移動できないディレクトリなら、元に戻すためにメッセージを表示
			if (!bSelectDir)
			{
				// The combo is disabled while the modal alert runs and enabled again after the
				// dialog is disposed.
				cmbTreeUpper.Enabled = false;
				var dialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_MSG_ALERT", null, false);
				dialog.RunModal();
				dialog.Dispose();
				cmbTreeUpper.Enabled = true;
			}

		}

		public void SetSplitViewForCompareMode(E_IMAGECOMPARE_MODE eImageCompareMode)
		{
			// Initialize
			this.compOverrollChangeMwBtn.IsVisible = false;
			// All overlap buttons are hidden first; only overlap mode shows them again.
			this.compOverrollChangeSubBtn.IsVisible = false;
			this.boxViewForChangeBtn.IsVisible = false;
			this.boxViewForSubChangeBtn.IsVisible = false;

			switch (eImageCompareMode)
			{
				case E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_MODE_NONE:
					// 画像のみ表示
					splCmpDisp.Subviews[0].IsVisible = true;
					splCmpDisp.Subviews[1].IsVisible = false;
					// 表示方向を初期化
					this.splCmpDisp.IsVertical = !this.splCmpDisp.IsVertical;
					break;
				case E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_MODE_LEFTRIGHT:
					// 左右比較
					splCmpDisp.Subviews[0].IsVisible = true;
					splCmpDisp.Subviews[1].IsVisible = true;
					// 表示方向を上下にする
					this.splCmpDisp.IsVertical = true;
					// Both views are shown side by side and the divider is centered.
					this.setSplitterPositionOfMainWindow(eImageCompareMode);//左右調整
					break;
				case E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_MODE_UPDOWN:
					// 上下比較
					splCmpDisp.Subviews[0].IsVisible = true;
					splCmpDisp.Subviews[1].IsVisible = true;
					// 表示方向を左右にする
					this.splCmpDisp.IsVertical = false;
					// スプリッターの調整
					this.setSplitterPositionOfMainWindow(eImageCompareMode);
					break;
				case E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_MODE_OVERLAP:
					// 重ね比較
					// 選択ウインドウのみ表示
					if (this.pictureBoxMw.isSelectedPictureBox)
					{
						// メインが選択された場合
						splCmpDisp.Subviews[1].IsVisible = false;
					}
					else
					{
						//サブが選択された場合
						splCmpDisp.Subviews[0].IsVisible = false;
					}
					// ボタン表示
					this.compOverrollChangeMwBtn.IsVisible = true;
					this.compOverrollChangeSubBtn.IsVisible = true;
					this.boxViewForChangeBtn.IsVisible = true;
					this.boxViewForSubChangeBtn.IsVisible = true;
					// 表示方向を初期化
					this.splCmpDisp.IsVertical = !this.splCmpDisp.IsVertical;
					this.HandleCompareOverrapChangeButton(null, null);
					this.HandleCompareOverrapChangeButton(null, null);
					break;
			}
			// Layout is recomputed after all visibility changes, and then the new mode is stored.
			this.splCmpDisp.AdjustSubviews();
			m_eImageCompareMode = eImageCompareMode;

		}

		public void SetEnableEditButton(bool bStatus)
		{
			// Enables or disables five top-toolbar buttons, the lock button included;
			// SetEnableLockButton touches only the lock.
			frmToolStripTop.Button(Control.CtmToolStrip.ECommands.BUTTONID_ROTATE_L).Enabled = bStatus;
			frmToolStripTop.Button(Control.CtmToolStrip.ECommands.BUTTONID_ROTATE_R).Enabled = bStatus;
			frmToolStripTop.Button(Control.CtmToolStrip.ECommands.BUTTONID_MONOCHROME).Enabled = bStatus;
			frmToolStripTop.Button(Control.CtmToolStrip.ECommands.BUTTONID_MARK).Enabled = bStatus;
			frmToolStripTop.Button(Control.CtmToolStrip.ECommands.BUTTONID_LOCK).Enabled = bStatus;
		}
		public void SetEnableLockButton(bool bStatus)
		{
			frmToolStripTop.Button(Control.CtmToolStrip.ECommands.BUTTONID_LOCK).Enabled = bStatus;
		}
		private void setSplitterPositionOfMainWindow(E_IMAGECOMPARE_MODE eImageCompareMode)
		{
			// The divider goes at half the width for left-right, half the height for up-down, 0.1
			// for overlap and 0 otherwise: an 1200-wide frame puts it at 600, also stored as
			// m_fMaxMinPoint.
			nfloat fPosition = 0;
			Rect rect = splCmpDisp.Frame;
			switch (eImageCompareMode)
			{
				case E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_MODE_LEFTRIGHT:
					fPosition = (nfloat)(rect.Width / 2.0);
					break;
				case E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_MODE_UPDOWN:
					fPosition = (nfloat)(rect.Height / 2.0);
					break;
				case E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_MODE_OVERLAP:
					fPosition = (nfloat)0.1f;
					break;
			}
			this.splCmpDisp.m_fMaxMinPoint = fPosition;
			this.splCmpDisp.SetPositionOfDivider(fPosition, 0);
		}

		public bool isFitIn()
		{
			// True only when both picture boxes are fitted.
			return pictureBoxMw.FitIn && pictureBoxSubMw.FitIn;
		}

		public void WindowDidBecomeKey()
		{
			AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
			// The review window is told first, then the app delegate; the zero-delay timer
			// collapses myBoxWhenInactive on a later run-loop pass.
			ReviewWindow.WillBecameKeyMainWindow();
			appDelegate.OnActivateWindow(this);

			NSTimer.CreateScheduledTimer(0.0, (a) => { this.splChangeDispLayout.SetLayoutBounds(myBoxWhenInactive, new Rect()); });
		}

		public void WindowDidResignKey()
		{
			// While inactive, myBoxWhenInactive is laid over the list scroll view's frame.
			this.splChangeDispLayout.SetLayoutBounds(myBoxWhenInactive, ScrollViewForList.Frame);
		}

		public bool WindowShouldClose(NSObject sender)
		{
			// Under the preload lock the running flag is cleared before
			// StartUpdateCtmListView4PreInputImages runs; closing is always allowed.
			lock (this._lockPreInputImagesThread) {
				this._bThreadRunningFlg = false;
				this.StartUpdateCtmListView4PreInputImages();
			}

			return true;
		}
		public void WindowDidMove()
		{ }

		public void WindowDidEndLiveResize()
		{ }

		public void WindowDidChangeScreen()
		{ }

		public void WindowDidMiniaturize()
		{ }

		/// <summary>
		/// Runs the app delegate's terminate handler, then quits the MAUI application.
		/// </summary>
		public void WindowWillClose(NSObject sender)			//!<  WindowShouldClose()の直後に実行される。
		{
			(UIApplication.SharedApplication.Delegate as AppDelegate).WillTerminate(UIApplication.SharedApplication);
			Microsoft.Maui.Controls.Application.Current.Quit();
		}

		public UIWindow GetUIWindow()
		{
			return this._uiw;
		}

		public async Task ColorLabelFileFunc(int _color)
		{
			// fileOperation中には実行不可
			await SemaphoreTree0.WaitAsync();
			// The semaphore is awaited asynchronously; with nothing selected it is released and
			// the call returns.
			var ctmlists = ctmListView.SelectedItems;
			if (ctmlists.Count <= 0)
			{
				SemaphoreTree0.Release();
				return;
			}

			FuncMenuEditDetail funcMarkDetail = new FuncMenuEditDetail(ctmListView);
			funcMarkDetail.color = _color;

			// The progress dialog drives the mark delegates over the selected count, and the
			// finish handler is attached only while the modal runs.
			var controller = new ProgressStatusDialogNormal(ctmlists.Count, funcMarkDetail.MarkDelegateThreadFuncStart, funcMarkDetail.MarkDelegatThreadFuncNext, funcMarkDetail.MarkDelegateThreadFuncEnd);
			if (controller != null)
			{
				controller.Finish += this.HandleFinishProgressDialog;
				CtmModalWnd modalwindow = new CtmModalWnd(controller);
				modalwindow.ParentWnd = this.Window;
				await modalwindow.RunModal();
				controller.Finish -= this.HandleFinishProgressDialog;
				int resultCount = controller.ResultCount;
				int retCode = controller.retCode;
				controller = null;
			}
			// The rate label is hidden and the list redrawn before the semaphore is released.
			ctmListView.showingRateLabel = false;
			ctmListView.Refresh();
			SemaphoreTree0.Release();
		}
	}
}
