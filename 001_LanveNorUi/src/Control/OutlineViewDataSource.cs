/*
 * Supplies an NSOutlineView with a tree of mounted volumes wrapped in FileSystemItem objects. It
 * also renames files edited in place, finds and reveals the row for a path, and decides and
 * carries out drag and drop. The top level is the volumes list. SetVolume fills it, and AddVolume
 * and RemoveVolume edit it, so SetVolume has to run before the outline view asks for root
 * children. Drops are not performed here. AcceptDrop sorts the dragged paths and hands them to
 * whichever HandleDrag* delegate fields the owner has set. Rename failures are shown as a sheet on
 * the owning MainWindowController's window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using AppKit;
using Foundation;
using CoreGraphics;


using System.IO;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Control
{
    public class OutlineViewDataSource : NSOutlineViewDataSource {
        /// <summary>
        /// A file-level callback gets a batch of source paths plus the destination directory. A
        /// directory-level callback gets one source path and the destination.
        /// </summary>
        public delegate void HandlerDragFileCopyMove(List<string> srcFileList, string dstFilePath);
        public delegate void HandlerDragDirCopyMove(string srcFilePath, string dstFilePath);

        /// <summary>
        /// Provides the window for error sheets and the tree refresh calls made after a rename.
        /// </summary>
        MainWindowController mainWindowController;

        public OutlineViewDataSource(MainWindowController parent)
        {
            mainWindowController = parent;
		
        }

		/// <summary>
		/// Any of these delegates may be left null. AcceptDrop checks each before calling it and
		/// skips that part of the drop when it is unset.
		/// </summary>
		internal HandlerDragFileCopyMove HandleDragFileCopy;
		internal HandlerDragFileCopyMove  HandleDragFileMove;
		internal HandlerDragDirCopyMove   HandleDragDirMove;
		internal HandlerDragDirCopyMove   HandleDragDirCopy;

		public CtmTreeView mCtmTreeView;

		#region 必須オーバーライドメソッド

		/// <summary>
		/// Holds the root-level FileSystemItem objects. It stays null until SetVolume finds at
		/// least one mounted volume, and the root-level methods below read it without a null check.
		/// </summary>
		ArrayList volumes;

        /// <summary>
        /// クリックしたときのNSIndex
        /// </summary>
        /// <param name="outlineView"></param>
        /// <param name="index"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public override NSObject GetChild(NSOutlineView outlineView, nint index, NSObject item)
        {
            // A null item means the outline view is asking for the root level, which is served
            // from volumes by position.
            if (item == null) {
                return volumes[(int)index] as FileSystemItem;
            }

            return ((FileSystemItem)item).childAtIndex((int)index);
        }

        /// <summary>
        /// 子ノードがあるかどうか
        /// </summary>
        /// <param name="outlineView"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool ItemExpandable(NSOutlineView outlineView, NSObject item)
        {
            // Only a non-null FileSystemItem with at least one child can be expanded. The null
            // root reports false here.
            if (item != null) {
                return ((FileSystemItem)item).numberOfChildren > 0;
            }

            return false;
        }

        /// <summary>
        /// 指定されたアイテムの子要素の数を返す
        /// </summary>
        /// <param name="outlineView"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public override nint GetChildrenCount(NSOutlineView outlineView, NSObject item)
        {
            int count = 0;
            // At the root level the count is the number of volumes. For example, "/" plus two
            // external disks gives 3.
            if (item == null) {
                count = volumes.Count;
            } else {
                count = ((FileSystemItem)item).numberOfChildren;
            }

            return count;
        }

        /// <summary>
        /// 最初に呼ばれるメソッド。クリックしたところの中身を返す
        /// </summary>
        /// <param name="outlineView"></param>
        /// <param name="tableColumn"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public override NSObject GetObjectValue(NSOutlineView outlineView, NSTableColumn tableColumn, NSObject item)
        {
            NSObject objValue = null;
            NSImage icon = null;

            // The null root shows "/" with the root folder's icon.
            if (item == null) {
                objValue = (NSString)"/";
                icon = NSWorkspace.SharedWorkspace.IconForFile("/");
            } else {
                FileSystemItem fsItem = item as FileSystemItem;

                // An item with an empty relativePath gets no value, and the column's cell image is
                // left as it was.
                if (string.IsNullOrEmpty(fsItem.relativePath) || fsItem.relativePath.Length <= 0)
                {
                    return null;
                }

                objValue = (NSString)fsItem.displayName;

                string fullPath = fsItem.fullPath;
                icon = NSWorkspace.SharedWorkspace.IconForFile(fullPath);

            }

            // The column's DataCell is shared by every row, so the previous icon is disposed and
            // replaced on each call. The icon shown is the one for the item most recently asked
            // for.
            if (tableColumn.DataCell.Image != null) {
                tableColumn.DataCell.Image.Dispose();
            }
            tableColumn.DataCell.Image = icon;
            icon = null;

            return objValue;
        }

        /// <summary>
        /// Volume毎にまとめ直す FileSystemItemの生成
        /// </summary>
        public void SetVolume()
        {
            // Rebuilds the list from the mounted local volume paths. If none are reported, volumes
            // keeps its previous contents.
            string[] mvNodes = (string[])NSWorkspace.SharedWorkspace.MountedLocalVolumePaths;

            // Mounted Volumeが無いケースを考慮し、要素数を確認して処理の可否判断を行う
            if (mvNodes.GetLength(0) > 0)
            {
                ArrayList resultVolumes = new ArrayList();

                FileSystemItem parent = null;
                foreach (string node in mvNodes)
                {
                    // Paths equal to /home or /net, or starting with /Network or /private, are
                    // left out of the tree.
                    if (node == "/home" || node == "/net" || node.StartsWith("/Network") || node.StartsWith("/private"))
                    {
                        continue;
                    }
                    FileSystemItem addFileSystemItem;

                    // "/" becomes a parent-less root item. Every other volume is attached to one
                    // shared parent item. That parent is made from the first such volume's
                    // directory: for "/Volumes/Disk" it is "/Volumes". Later volumes reuse it
                    // without comparing their own directory.
                    if (node == "/")
                    {
                        addFileSystemItem = new FileSystemItem(node, null);
                    }
                    else
                    {
                        if (parent == null)
                            parent =new FileSystemItem(NSUtility.StringByDeletingLastPathComponent(node), null);
                        addFileSystemItem = new FileSystemItem(node, parent);
                    }
                    resultVolumes.Add(addFileSystemItem);
                }
                // The list is swapped in only after it is fully built.
                volumes = resultVolumes;
            }
        }

        /// <summary>
        /// Volume追加
        /// </summary>
        /// <param name="addPath"></param>
        public void AddVolume(string addPath)
        {
            // Reuses the existing parent item of a listed volume when its path equals the new
            // path's directory, with or without a trailing slash. For "/Volumes/Disk2" that is
            // "/Volumes". Otherwise a new parent item is created.
            FileSystemItem parentFileSystemItem = null;
            string parentPath = NSUtility.StringByDeletingLastPathComponent(addPath);

            foreach (FileSystemItem fileSystemItem in volumes)
            {
                FileSystemItem testParent = fileSystemItem.parent;

                if (testParent != null)
                {
                    if (!String.IsNullOrEmpty(testParent.fullPath))
                    {
                        if (testParent.fullPath == parentPath || testParent.fullPath + "/" == parentPath)
                        {
                            parentFileSystemItem = testParent;
                            break;
                        }
                    }
                }
            }
            if (parentFileSystemItem == null)
            {
                parentFileSystemItem = new FileSystemItem(NSUtility.StringByDeletingLastPathComponent(addPath), null);
            }

            FileSystemItem addItem = new FileSystemItem(addPath, parentFileSystemItem);

            LanveNorUtility.InitLog("AddVolume FileSystemItem: " + addItem.fullPath, false);
            Console.WriteLine("AddVolume FileSystemItem: " + addItem.fullPath);

            // The item is appended at the end of the root level. Nothing here reloads the outline
            // view.
            volumes.Add(addItem);
        }

        /// <summary>
        /// Volume削除
        /// </summary>
        /// <param name="removePath"></param>
        public void RemoveVolume(string removePath)
        {
            FileSystemItem removeItem = null;
            // The match is an exact, case-sensitive comparison of fullPath, and only the first
            // match is removed. When nothing matches, removeItem stays null and ArrayList.Remove
            // has nothing to remove.
            foreach (FileSystemItem item in volumes)
            {
                FileSystemItem temp = item as FileSystemItem;
                if (!String.IsNullOrEmpty(temp.fullPath))
                {
                    if (temp.fullPath == removePath)
                    {
                        removeItem = temp;
                        break;
                    }
                }
            }
            volumes.Remove(removeItem);
        }

        #endregion 必須オーバーライドメソッド

		/// <summary>
		/// ファイル名の編集終了（ファイルの名前を変更）
		/// </summary>
		/// <param name="outlineView"></param>
		/// <param name="theObject"></param>
		/// <param name="column"></param>
		/// <param name="item"></param>
        public override void SetObjectValue(NSOutlineView outlineView, NSObject theObject, NSTableColumn column, NSObject item) {
			// 文字列部を編集後の文字列に更新
			NSString data = (NSString)theObject;
            // The new path keeps everything up to and including the last '/' and appends the
            // edited text. For example, "/Volumes/Disk/old.jpg" edited to "new.jpg" becomes
            // "/Volumes/Disk/new.jpg".
            FileSystemItem item0 = item as FileSystemItem;
            string fullPath = item0.fullPath;

			string rename = fullPath.Substring(0, fullPath.LastIndexOf("/") + 1);
			rename += data;

			//Do rename
			NSError err = null;
			// On failure the error text is shown as a sheet on the main window, and the method
			// returns before any tree refresh or selection change.
			if (NSFileManager.DefaultManager.Move (fullPath, rename, out err) == false) {
				MessageBoxDialogOK messageBox = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", err.LocalizedDescription, null, false);
				messageBox.RunSheetModal (mainWindowController.Window);
				messageBox.Dispose ();
				return;
			}

			// The parent node is refreshed first, so the renamed entry exists in the tree before
			// RowIndexFromPath searches for it.
			mainWindowController.updateTreeView(item0.parent);
			mainWindowController.UpdateTreeUpper(rename);

			//Move cursor to files outline selected
			int rowIndex = RowIndexFromPath(outlineView, rename);
			outlineView.SelectRow(rowIndex, false);
		}
		
		/// <summary>
		/// 指定されたpathのROW位置を返す
		/// </summary>
		/// <param name="outlineView"></param>
		/// <param name="path"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
        public int RowIndexFromPath(NSOutlineView outlineView, string path, NSObject parent = null) {
			// Searches depth-first from parent, which is null for the root. The first child whose
			// fullPath equals path, ignoring case, gives the result through RowForItem. Returns -1
			// when no branch leads to the path.
			nint count = GetChildrenCount(outlineView, parent);
			for (int i = 0; i < count; i++) {
				NSObject child = GetChild(outlineView, i, parent);
                string p = (child as FileSystemItem).fullPath;
				if (String.Compare(p, path, true) == 0) {
					return (int)outlineView.RowForItem(child);
				}

                // A child is descended into only when its path is a leading part of the target.
                // Unless the child is "/", the next character of the target must be '/'. This
                // keeps "/Volumes/Di" from being treated as an ancestor of "/Volumes/Disk/a".
                if (path.IndexOf(p) == 0 && path.Length > p.Length)
                {
                    if (p == "/")
                    {
                        if (ItemExpandable(outlineView, child))
                        {
                            // The child is expanded before recursing so that its descendants are
                            // shown and RowForItem can return a row for them.
                            outlineView.ExpandItem(child);
                        }
                        int rtn = RowIndexFromPath(outlineView, path, child);
                        // A -1 from one branch does not end the search; the loop goes on to the
                        // next sibling.
                        if (rtn >= 0)
                        {
                            return rtn;
                        }
                    }
                    else
                    {
                        if (path[p.Length] == '/')
                        {
                            if (ItemExpandable(outlineView, child))
                            {
                                outlineView.ExpandItem(child);
                            }
                            int rtn = RowIndexFromPath(outlineView, path, child);
                            if (rtn >= 0)
                            {
                                return rtn;
                            }
                        }
                    }

				}
			}
			return -1;
		}

        /// <summary>
        /// 引数で指定した状態のドラッグに許可を与えるかどうかを確認する
        /// </summary>
        /// <param name="outlineView"></param>
        /// <param name="info"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
		public override NSDragOperation ValidateDrop(NSOutlineView outlineView, NSDraggingInfo info, NSObject item, nint index) {

            // Decides the cursor operation while a drag hovers, following the same rules
            // AcceptDrop applies when the drop happens.
            NSPasteboard pasteboard = info.DraggingPasteboard;

            // ファイルパスが含まれているドラッグでない場合は処理しない
            if (Array.IndexOf(pasteboard.Types, "NSFilenamesPboardType") < 0)
            {
                return NSDragOperation.None;
            }

            // ファイル一覧またはツリーからのドラッグを判定
            CtmTreeView treeView = info.DraggingSource as CtmTreeView;
            // Only drags from the app's own list view or tree view get the detailed rules below.
            // Any other source is offered Copy.
            if ((info.DraggingSource is CtmListView) || (treeView != null)) {

                NSDragOperation dragOp = NSDragOperation.Copy;
                FileSystemItem fsItem = item as FileSystemItem;
                NSArray files = (NSArray)pasteboard.GetPropertyListForType(NSPasteboard.NSFilenamesType);

                // A write-locked target directory refuses the drop.
                if ((item != null) && NSUtility.IsFileDirLockedWrite(fsItem.fullPath)) {  // No Drop

                    return NSDragOperation.None;
                }

                // ドロップした場所が同一ボリュームなら移動、異なるならコピーにする
                if ((item != null) && !isSameVolume(NSString.FromHandle(files.ValueAt((nuint)0)), fsItem.fullPath))
                {
                    dragOp = NSDragOperation.Copy;
                }
                else
                {
                    dragOp = NSDragOperation.Move;
                }

                // ALT, COMMANDキー押されている場合は、キーによってDrag処理を統一
                NSEvent evt = NSApplication.SharedApplication.CurrentEvent;
                // Option forces Copy and Command forces Move. These keys override the volume-based
                // choice, and Option wins when both are held.
                if ((evt.ModifierFlags & NSEventModifierMask.AlternateKeyMask) == NSEventModifierMask.AlternateKeyMask)
                {
                    dragOp = NSDragOperation.Copy;
                }
                else if ((evt.ModifierFlags & NSEventModifierMask.CommandKeyMask) == NSEventModifierMask.CommandKeyMask)
                {
                    dragOp = NSDragOperation.Move;
                }

                // The scan stops at the first write-locked source. That file forces Copy, unless
                // there is a target and the file's directory is the target itself. This check runs
                // after the modifier keys, so it can override Command's Move.
                for (uint c = 0; c < files.Count; c++)
                { // Retrieve the file URLs and send them down the drop chain.
                    string singleFilePath = NSString.FromHandle(files.ValueAt(c));
                    if (NSUtility.IsFileDirLockedWrite(singleFilePath))
                    { // Locked
                        if (fsItem == null || System.IO.Path.GetDirectoryName(singleFilePath) != fsItem.fullPath) {
                            dragOp = NSDragOperation.Copy;
                        }
                        break;
                    }
                }
                
                return dragOp;
            }
			return NSDragOperation.Copy;
		}

		/// <summary>
		/// ドラッグが可能な状態で、マウスボタンが解放されたときに
		/// アプリケーションに送られるメッセージの受信条件を返す
		/// </summary>
		/// <param name="outlineView"></param>
		/// <param name="info"></param>
		/// <param name="item"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public override bool AcceptDrop(NSOutlineView outlineView, NSDraggingInfo info, NSObject item, nint index) {

            // The same attr variable is passed by reference to every IsFileDirLocked call below.
            NSFileAttributes attr = null;

			NSPasteboard pasteboard = info.DraggingPasteboard;

			if (Array.IndexOf(pasteboard.Types, "NSFilenamesPboardType") < 0) { // Check for file paths
				return false;
			}

			FileSystemItem item1 = item as FileSystemItem;
			// A drop on the root level, or on an item without a path, is rejected.
			if (item1 == null || string.IsNullOrEmpty(item1.fullPath)) { // ドロップしようとした先がルートディレクトリなら処理しない
                return false;
			}
            if (NSUtility.IsFileDirLocked(item1.fullPath, ref attr)) { // ドロップ先ディレクトリが鍵付きなら処理しない
                return false;
            }


            // ドロップした場所が同一ボリュームならカレントドロップ、異なるならコピードロップにする
			NSArray files = (NSArray)pasteboard.GetPropertyListForType(NSPasteboard.NSFilenamesType);
			// Drags from sources other than the app's list or tree view stay at Copy.
			NSDragOperation dragOp = NSDragOperation.Copy;

			CtmTreeView treeView = info.DraggingSource as CtmTreeView;
			CtmListView listView = info.DraggingSource as CtmListView;

			// ファイル一覧の上にドロップしたなら、入れ替え対象か入れ替え対象で無いかを分類
            if ((listView != null) || (treeView != null))
            {
				// For internal drags: Move on the same volume, judged by the first file only; Copy
				// across volumes; then Option or Command override the choice.
				dragOp = NSDragOperation.Move;
				
				if (isSameVolume(NSString.FromHandle(files.ValueAt((nuint)0)), item1.fullPath) == false) {
					dragOp = NSDragOperation.Copy;
				}
				
				// ALT, COMMANDキーが押された場合は、キーによる処理を優先（Mac OS X本来の動作と合わせて、操作違和感を減らすため）
				NSEvent evt = NSApplication.SharedApplication.CurrentEvent;
				if ((evt.ModifierFlags & NSEventModifierMask.AlternateKeyMask) == NSEventModifierMask.AlternateKeyMask) {
					dragOp = NSDragOperation.Copy;
				} else if ((evt.ModifierFlags & NSEventModifierMask.CommandKeyMask) == NSEventModifierMask.CommandKeyMask) {
					dragOp = NSDragOperation.Move;
				}
			}
            if (files.Count > 0)
            {
                List<string> lockedFileList = new List<string>();
                List<string> normalFileList = new List<string>();
                List<string> allFileList = new List<string>();
                for (uint c = 0; c < files.Count; c++)
                { // Retrieve the file URLs and send them down the drop chain.
                    string singleFilePath = NSString.FromHandle(files.ValueAt(c));

                    // Locked and unlocked sources are collected separately. A locked source whose
                    // directory is not the target turns the whole drop into Copy.
                    if (NSUtility.IsFileDirLocked(singleFilePath, ref attr))
                    { // Locked
                        lockedFileList.Add(singleFilePath);
                        // 上書き移動したディレクトリの親ディレクトリに対して操作する場合は、コピーで処理する
                        if (System.IO.Path.GetDirectoryName(singleFilePath) != item1.fullPath)
                        {
                            dragOp = NSDragOperation.Copy;
                        }
                    }
                    else
                    { //Not Locked
                        normalFileList.Add(singleFilePath);
                    }
                    allFileList.Add(singleFilePath);
                }

                if (dragOp == NSDragOperation.Move) // Move
                {
                    // ファイル入れ替え
                    if (listView != null && HandleDragFileMove != null)
                    {
                        if (lockedFileList.Count > 0 && HandleDragFileCopy != null)
                        {
                            HandleDragFileCopy(lockedFileList, item1.fullPath);
                        }

                        if (normalFileList.Count > 0 && HandleDragFileMove != null)
                        {
                            HandleDragFileMove(normalFileList, item1.fullPath);
                        }
                    }
                    else if (treeView != null && HandleDragDirMove != null)
                    {
                        // A move from the tree view is rejected outright if any source is locked,
                        // and only the first unlocked path is passed on as the directory to move.
                        if (lockedFileList.Count > 0) {
                            return false;
                        }

                        if (normalFileList.Count > 0 && HandleDragFileMove != null)
                        {
                            HandleDragDirMove(normalFileList[0], item1.fullPath);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (dragOp == NSDragOperation.Copy) // Copy
                {
                    // ファイル複製
                    List<string> fileArray = allFileList.Where(
						ex => File.Exists(ex)).ToList();
                    List<string> dirArray = allFileList.Where( 
						ex => Directory.Exists(ex)
						).ToList();
                    if (fileArray != null  && fileArray.Count > 0 && HandleDragFileCopy != null)
                    {
                        HandleDragFileCopy(fileArray, item1.fullPath);
                    }

					if (dirArray != null && dirArray.Count > 0 && HandleDragDirCopy != null) {
						foreach (string tempDir in dirArray) {
							HandleDragDirCopy(tempDir, item1.fullPath);
						}
					}
                }
                else // none
                {
                    // なし
                    return false;
                }

				// True is returned once the paths have been handed off, whether or not a matching
				// delegate was set.
				return true;
            }

			return false;
		}
		
		#region -  指定されたpathのボリュームはsrcDir(旧ディレクトリー)とdstDir(移動先ディレクトリー)は同じボリュームかどうかを判断する -
		/// <summary>
		/// Compares the first three '/'-separated parts of each path. "/Volumes/Disk/a" splits into
		/// "", "Volumes", "Disk", ... and gives "/Volumes/Disk/". If either header contains
		/// "Volumes", the headers must match exactly. Otherwise both paths count as on the same
		/// volume, for example "/Users/x/a" and "/Applications/b".
		/// </summary>
		private bool isSameVolume(string srcDir, string dstDir) {
			Array srcDirArray = srcDir.Split('/');
			string srcDirHeader = "";
			for (int i = 0; i < srcDirArray.Length; i++) {
				srcDirHeader = srcDirHeader + srcDirArray.GetValue(i) + "/";
				
				if (i >= 2) {
					break;
				}
			}
			
			Array dstDirArray = dstDir.Split('/');
			string dstDirHeader = "";
			
			for (int i = 0; i < dstDirArray.Length; i++) {
				dstDirHeader = dstDirHeader + dstDirArray.GetValue(i) + "/";
				
				if (i >= 2) {
					break;
				}
			}
			
			if (srcDirHeader.Contains("Volumes") || dstDirHeader.Contains("Volumes")) {
				return (srcDirHeader == dstDirHeader);
			} else {
				return true;
			}
		}
		#endregion
		
		#region - 選択中のアイテムのパスをNSPasteboardに書き込む -
		/// <summary>
		/// Clears the pasteboard before checking the selection, so a false return at the next check
		/// leaves it empty. Only the selected row's path is written, as a one-entry file name list,
		/// whatever items holds beyond the non-empty check.
		/// </summary>
		public override bool OutlineViewwriteItemstoPasteboard(NSOutlineView outlineView, NSArray items, NSPasteboard pboard){
			if(items.Count <= 0){
				return false;
			}
			
			NSPasteboard pb = pboard;
			pb.ClearContents();
			
			FileSystemItem itemToDrag = (outlineView.ItemAtRow(outlineView.SelectedRow) as FileSystemItem);
			if (itemToDrag == null) {
				return false;
			}
			NSArray filearray = NSArray.FromStrings(itemToDrag.fullPath);
			pb.SetPropertyListForType(filearray, NSPasteboard.NSFilenamesType);
			return true;
		}
		#endregion
	}
}
