/*
 * Keeps a MAUI folder tree on macOS in step with the file system, and handles selection, keyboard
 * navigation, renaming and context menus for its rows. Two FileSystemWatcher instances send
 * directory create, delete and rename events, plus volume unmount and rename events under
 * /Volumes, to handlers. Each handler finds the affected parent in the shared static TreeView.dict
 * (path to node view), reloads it through mainWindowController.updateTreeView on the main thread
 * and then reselects the folder that was current. Selection lives in _curNodeView, _curItem and
 * _preItem: SelectNodeChange sets it, and SelectItem, clicks, taps and arrow keys all lead there,
 * while DeselectItem clears the current item. ReloadItem copies dict into dictBuf before
 * rebuilding a subtree so AddChildren can reopen what was expanded. WidthCheck widens rows and the
 * content layout to fit the longest visible label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CoreGraphics;
using Foundation;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Ui;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using UIKit;
using MauiView = Microsoft.Maui.Controls.View;
using MauiLayout = Microsoft.Maui.Controls.Layout;
using MauiLabel = Microsoft.Maui.Controls.Label;
using MauiContentView = Microsoft.Maui.Controls.ContentView;
using MauiEntry = Microsoft.Maui.Controls.Entry;
using FileSystemItem = LanveNor.Ui.Control.FileSystemItem;
using KeyEventArgs = LanveNor.Ui.Control.KeyEventArgs;

namespace DRALEZO.FolderTree;

    #region TreeView

    public partial class FolderTreeView : MauiContentView
    {
        /// <summary>
        /// Node view of the current selection; MoveSelectBox places the highlight from it and the
        /// arrow keys read it, so it has to be assigned before MoveSelectBox runs.
        /// </summary>
        private DRALEZO.FolderTree.Controls.TreeViewNodeView _curNodeView;
        /// <summary>
        /// Click and right-click handlers compare this with a row's item by reference, so a
        /// different instance with the same path counts as a different selection; SelectNodeChange
        /// moves it into _preItem before replacing it.
        /// </summary>
        private FileSystemItem? _curItem;
        private FileSystemItem? _preItem;

        /// <summary>
        /// Assigned from outside; every watcher handler and OnCompleted call updateTreeView and
        /// UpdateTreeUpper through it.
        /// </summary>
        public LanveNor.Ui.Forms.MainWindow mainWindowController;

        /// <summary>
        /// Covers every directory below "/", so the handlers must filter out paths such as /Library
        /// and leave direct children of /Volumes to the volume handlers.
        /// </summary>
        public FileSystemWatcher rootDirectoryWatcher;
        private FileSystemWatcher volumesDirectoryWatcher;

        /// <summary>
        /// Repeating timer started by OnVolumeRenamed; it is kept in a field so its own callback
        /// can invalidate it once the renamed volume has a node.
        /// </summary>
        private NSTimer volumeRenameTimer;

        #region コンストラクタ
        /// <summary>
        /// Construction never throws: any exception from loading the XAML, setting up the watchers
        /// or reading the accent color is written to the console, and the control stays as far as
        /// it got. InitializeComponent must run before SelectBox is touched, because SelectBox is
        /// defined in the XAML.
        /// </summary>
        public FolderTreeView()
        {
            // フォルダを表示するツリービューを定義
            try
            {
                InitializeComponent();
                // ツリービューの初期化処理を実施
                this.Initialize();

                // 選択ボックスの色を合わせる
                DATA_FONT_AND_COLOR color = new DATA_FONT_AND_COLOR();
                // GetControlAccentColor fills color through ref; the highlight takes the system
                // accent only when the call returns 0, and otherwise SelectBox keeps its XAML
                // color.
                var ret = MacOSUtilsMgr.GetControlAccentColor(ref color);
                if (ret == 0)
                {
                    SelectBox.Color = Color.FromRgb(color.attributeColorR, color.attributeColorG, color.attributeColorB); 
                }
            }
            catch (System.Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        #endregion

        #region ツリービューの初期化処理
        // 初期化処理
        private void Initialize()
        {
            // ディレクトリウォッチャーを初期化
            rootDirectoryWatcher = new FileSystemWatcher();
            rootDirectoryWatcher.Path = "/"; // 監視するルートフォルダを指定
            rootDirectoryWatcher.IncludeSubdirectories = true; // サブフォルダも監視する
            // With only DirectoryName in the filter, only directory creations, deletions and
            // renames raise events, so changes to plain files never start a tree reload.
            rootDirectoryWatcher.NotifyFilter = NotifyFilters.DirectoryName; // ディレクトリ名が変わったら通知
            // イベントハンドラを登録
            rootDirectoryWatcher.Created += OnFileCreated;
            rootDirectoryWatcher.Deleted += OnFileDeleted;
            rootDirectoryWatcher.Renamed += OnFileRenamed;
            // Events start flowing once this is true, so the three handlers are attached before
            // any event can be raised.
            rootDirectoryWatcher.EnableRaisingEvents = true; // 最後に有効にする

            // /Volumesディレクトリウォッチャーを初期化
            volumesDirectoryWatcher = new FileSystemWatcher();
            volumesDirectoryWatcher.Path = "/Volumes"; // 監視する専用ディレクトリ
            // Only direct children of /Volumes, that is the mount points, reach OnVolumeUnmounted
            // and OnVolumeRenamed; deeper changes are left to the root watcher.
            volumesDirectoryWatcher.IncludeSubdirectories = false; // サブフォルダは監視しない
            volumesDirectoryWatcher.NotifyFilter = NotifyFilters.DirectoryName; // ディレクトリ名が変わったら通知
            // /Volumes用のイベントハンドラを登録
            volumesDirectoryWatcher.Deleted += OnVolumeUnmounted;
            volumesDirectoryWatcher.Renamed += OnVolumeRenamed;
            volumesDirectoryWatcher.EnableRaisingEvents = true; // 最後に有効にする
        }

        #endregion

        #region ウォッチャーイベントハンドラ

        /// <summary>
        /// Set while a reload started by a creation is waiting on the main thread. Further create
        /// events that arrive in that window return early instead of queuing another reload, so a
        /// burst of new folders causes a single refresh; the skipped events are not replayed later.
        /// </summary>
        private bool alreadyHandledFileCreated = false;
        /// <summary>
        /// Reloads the parent of a created directory when that parent has a node, then reselects
        /// the path that was current. For example, "/Users/x/Projects/New" gives the parent
        /// "/Users/x/Projects". Unlike the delete and rename handlers, it does not skip entries
        /// directly under /Volumes, so a new mount point reloads /Volumes when that folder is in
        /// the tree.
        /// </summary>
        public async void OnFileCreated(Object sender, FileSystemEventArgs e)
        {
            if (IsIgnoredPath(e.FullPath))
                return;

            var parentPath = Path.GetDirectoryName(e.FullPath);

            // 親ディレクトリのパスが辞書に無ければ，辞書のキーを総当りで調べる
            if (!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentPath))
            {
                // When the exact key lookup fails, this looks for a key that culture-sensitive
                // string.CompareTo treats as equal to the path, such as the same name with its
                // accented characters composed differently. It adopts that key so the dict index
                // below succeeds.
                foreach (var key in DRALEZO.FolderTree.Controls.TreeView.dict.Keys)
                {
                    if (parentPath.CompareTo(key) == 0)
                    {
                        parentPath = key;
                        break;
                    }
                }
            }

            // 親ノードが辞書から取り出せなかったら早期リターン
            if (!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentPath))
                return;

            // Checked only after the parent is known to be in the tree, so creations in folders
            // outside the tree never set the flag.
            if (alreadyHandledFileCreated)
                return;

            alreadyHandledFileCreated = true;
            // Saved as a path string before the await, so the selection can be restored by path
            // after updateTreeView has rebuilt the parent.
            var selectedPath = CurItem?.fullPath;
            var target = DRALEZO.FolderTree.Controls.TreeView.dict[parentPath].Node.Value as FileSystemItem;
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                // 親ノードを取り出して，子ノードを描画したView入りの親ノードViewを作ってリロードする
                // リロード自体は非UIスレッドで動かしたら落ちるのでMainThread.InvokeOnMainThreadAsyncで動かす
                mainWindowController.updateTreeView(target);
                // 選択していたノードを選択させる
                if (selectedPath != null)
                    SelectItem(selectedPath);
            });
            // Cleared only after the main-thread reload and the reselection have both finished.
            alreadyHandledFileCreated = false;
        }
    
        /// <summary>
        /// Same flow as OnFileCreated but without the busy flag, so every deletion whose parent has
        /// a node starts its own reload and reselect.
        /// </summary>
        public async void OnFileDeleted(Object sender, FileSystemEventArgs e)
        {
            if (IsIgnoredPath(e.FullPath))
                return;

            // A deleted mount point has /Volumes as its parent; the check below skips it because
            // OnVolumeUnmounted prunes that volume's whole subtree.
            var parentPath = Path.GetDirectoryName(e.FullPath);
            // 削除されたのが/Volumes直下の場合はスルーする
            if (parentPath == volumesDirectoryWatcher.Path)
                return;

            // 親ディレクトリのパスが辞書に無ければ，辞書のキーを総当りで調べる
            if (!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentPath))
            {
                foreach (var key in DRALEZO.FolderTree.Controls.TreeView.dict.Keys)
                {
                    if(parentPath.CompareTo(key) == 0)
                    {
                        parentPath = key;
                        break;
                    }
                }
            }

            // 親ノードが辞書から取り出せなかったら早期リターン
            if (!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentPath))
                return;

            var selectedPath = CurItem?.fullPath;
            var target = DRALEZO.FolderTree.Controls.TreeView.dict[parentPath].Node.Value as FileSystemItem;
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                mainWindowController.updateTreeView(target);
                // 選択していたノードを選択させる
                if (selectedPath != null)
                    SelectItem(selectedPath);
            });
        }

        /// <summary>
        /// Handles a rename or move by reloading the old parent and, when it differs, the new
        /// parent, then restoring a selection. Both the old and the new path pass through
        /// IsIgnoredPath, so a move into or out of an ignored area such as /Library is not shown at
        /// all.
        /// </summary>
        public async void OnFileRenamed(Object sender, RenamedEventArgs e)
        {
            if (IsIgnoredPath(e.FullPath) || IsIgnoredPath(e.OldFullPath))
                return;

            // For example, moving "/a/b/c" to "/d/c" gives parentOldPath "/a/b" and parentPath
            // "/d"; each is reloaded if it has a node.
            var parentOldPath = Path.GetDirectoryName(e.OldFullPath);
            // リネーム後のディレクトリの親ディレクトリパスを取り出す
            var parentPath = Path.GetDirectoryName(e.FullPath);

            // リネームされたのが/Volumes直下の場合はスルーする
            if (parentPath == volumesDirectoryWatcher.Path)
                return;

            // Read before any reload, so it holds the selection as it was before the parents were
            // rebuilt.
            var selectedPath = CurItem?.fullPath;
            // リネーム前の親ディレクトリが辞書に登録されているかを一回試して，ダメなら辞書を総当りで調査して，あったらparentOldPathを上書き
            if (!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentOldPath))
            {
                foreach (var key in DRALEZO.FolderTree.Controls.TreeView.dict.Keys)
                {
                    if (parentOldPath.CompareTo(key) == 0)
                    {
                        parentOldPath = key;
                        break;
                    }
                }
            }
            // 辞書に親ノードのパスがあったら
            if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentOldPath))
            {
                var target = DRALEZO.FolderTree.Controls.TreeView.dict[parentOldPath].Node.Value as FileSystemItem;
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    // 親ノードを取り出して，子ノードを描画したView入りの親ノードViewを作ってリロードする
                    // リロード自体は非UIスレッドで動かしたら落ちるのでMainThread.InvokeOnMainThreadAsyncで動かす
                    mainWindowController.updateTreeView(target);
                });
            }

            // The new parent goes through the same key search as the old one, so the inequality
            // test below compares resolved keys. A rename within one folder gives equal keys, and
            // that folder is reloaded only once.
            if (!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentPath))
            {
                foreach (var key in DRALEZO.FolderTree.Controls.TreeView.dict.Keys)
                {
                    if (parentPath.CompareTo(key) == 0)
                    {
                        parentPath = key;
                        break;
                    }
                }
            }

            // 移動先の親ディレクトリが移動元と異なる場合はそちらもリロードする
            if (parentPath != parentOldPath && DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentPath))
            {
                // Reached only for moves between two different folders that are both in the tree.
                var target = DRALEZO.FolderTree.Controls.TreeView.dict[parentPath].Node.Value as FileSystemItem;
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    mainWindowController.updateTreeView(target);
                });
            }

            // The selection is restored only when at least one of the two parents was reloaded.
            if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentOldPath) ||
                DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(parentPath))
            {
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    // Keeps the old selection when its path is still a key after the reloads;
                    // otherwise it falls back to the old parent folder, which is also what happens
                    // when nothing was selected.
                    if (selectedPath != null && DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(selectedPath))
                    {
                        SelectItem(selectedPath);
                    }
                    else
                    {
                        SelectItem(parentOldPath);
                    }
                });
            }
        }

        // /Volumes から特定ボリュームがアンマウント（ドライブが取り出された）されたとき
        private async void OnVolumeUnmounted(Object sender, FileSystemEventArgs e)
        {
            string volume = e.FullPath;
            // The trailing slash makes the prefix test match only descendants: with volume
            // "/Volumes/Disk", volumeDir "/Volumes/Disk/" matches "/Volumes/Disk/docs" but not
            // "/Volumes/Disk2/docs".
            string volumeDir = volume.EndsWith("/") ? volume : volume + "/";

            // 現在のカレントの場所確認に使う
            string? newSelectPath = CurItem?.fullPath;
            // If the current folder is the volume itself or lies inside it, the target becomes the
            // root "/"; otherwise the current path is kept.
            if (CurItem != null)
            {
                if (CurItem.fullPath == volume || CurItem.fullPath.StartsWith(volumeDir))
                {
                    // 現在のカレントが削除対象になってしまったら，カレントの場所をルートに変更
                    newSelectPath = "/";
                }
            }

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                // ToList takes a snapshot of the matching keys, so removing entries from dict
                // inside the loop does not disturb the enumeration. The pruning runs on the main
                // thread, where the reload and selection code also read dict.
                var keysToRemove = DRALEZO.FolderTree.Controls.TreeView.dict.Keys.Where(k => k.StartsWith(volumeDir)).ToList();
                foreach (var key in keysToRemove)
                {
                    // Descendants are handled first: each loses its child nodes and then its dict
                    // entry. The volume's own entry follows afterwards.
                    if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(key))
                    {
                        // 子ノードを全て取り除く
                        RemoveChildren(DRALEZO.FolderTree.Controls.TreeView.dict[key].Node as DRALEZO.FolderTree.Core.TreeViewNode);
                        // 辞書からも消し去る
                        DRALEZO.FolderTree.Controls.TreeView.dict.Remove(key);
                    }
                }

                // ボリューム自身のノードも取り除く
                if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(volume))
                {
                    // The volume's node loses its children and its dict entry, but RemoveChildren
                    // does not detach the node from its own parent.
                    var node = DRALEZO.FolderTree.Controls.TreeView.dict[volume].Node as DRALEZO.FolderTree.Core.TreeViewNode;
                    if (node != null)
                    {
                        RemoveChildren(node);
                        DRALEZO.FolderTree.Controls.TreeView.dict.Remove(volume);
                    }
                }

                // 選択を解除
                DeselectItem();

                // 現在のカレントパスを再選択（または "/" に fallback）
                if (newSelectPath != null && DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(newSelectPath))
                {
                    // Reloads the folder that is about to be selected, which is "/" when the
                    // current folder was on the volume, and then selects it. If that path is not a
                    // key, nothing is reselected and the selection stays cleared.
                    var target = DRALEZO.FolderTree.Controls.TreeView.dict[newSelectPath].Node.Value as FileSystemItem;
                    mainWindowController.updateTreeView(target);
                    SelectItem(newSelectPath);
                }
            });
        }

        // /Volumes配下のボリュームがリネームされたときの処理
        private async void OnVolumeRenamed(Object sender, RenamedEventArgs e)
        {
            string oldVolName = e.OldFullPath;
            string oldVolDirName = oldVolName.EndsWith("/") ? oldVolName : oldVolName + "/";

            string newVolName = e.FullPath;
            // The current path is mapped onto the new name: "/Volumes/Old" becomes "/Volumes/New",
            // and "/Volumes/Old/docs" becomes "/Volumes/New/docs" through the Replace below. With
            // no current item the target is null.
            string newVolDirName = newVolName.EndsWith("/") ? newVolName : newVolName + "/";

            // 現在のカレントの場所確認に使う
            string? newSelectPath = (CurItem?.fullPath == oldVolName) ? newVolName : CurItem?.fullPath?.Replace(oldVolDirName, newVolDirName);

            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                // 一度oldVolNameを含むパスのツリービューを削除して
                // 次に新しいボリューム名でツリービューを描画させる
                var keysToRemove = DRALEZO.FolderTree.Controls.TreeView.dict.Keys.Where(k => k.StartsWith(oldVolDirName)).ToList();

                // Same snapshot-and-prune pass as in OnVolumeUnmounted, keyed on the old volume
                // prefix.
                foreach (var key in keysToRemove)
                {
                    if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(key))
                    {
                        RemoveChildren(DRALEZO.FolderTree.Controls.TreeView.dict[key].Node as DRALEZO.FolderTree.Core.TreeViewNode);
                        DRALEZO.FolderTree.Controls.TreeView.dict.Remove(key);
                    }
                }
                if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(oldVolName))
                {
                    var node = DRALEZO.FolderTree.Controls.TreeView.dict[oldVolName].Node as DRALEZO.FolderTree.Core.TreeViewNode;
                    if (node != null)
                    {
                        RemoveChildren(node);
                        DRALEZO.FolderTree.Controls.TreeView.dict.Remove(oldVolName);
                    }
                }

                // 選択を解除
                DeselectItem();

                // 新しいボリューム名のノードが辞書に登録されるまで待つ
                volumeRenameTimer = NSTimer.CreateRepeatingScheduledTimer(0.1, (_) =>
                {
                    // The timer fires every 0.1 seconds on the main run loop and does nothing
                    // until other code has registered a node for newVolName. The first tick that
                    // finds it invalidates the timer, so the reload and reselect run only once.
                    if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(newVolName))
                    {
                        volumeRenameTimer.Invalidate();
                        // The null-conditional chain covers an entry whose node or value is
                        // missing; in that case the timer is already stopped but no reload or
                        // reselect happens.
                        var targetItem = DRALEZO.FolderTree.Controls.TreeView.dict[newVolName]?.Node?.Value as FileSystemItem;
                        if (targetItem != null)
                        {
                            mainWindowController.updateTreeView(targetItem);

                            // 現在のカレントパスを再選択
                            if (newSelectPath is not null)
                                SelectItem(newSelectPath);
                        }
                    }
                });
            });
        }
        #endregion

        #region bindable properties

        // path が /Library や /private で始まる場合，もしくは /Users/任意のユーザー/Library で始まる場合は無視するので true が返る
        private static bool IsIgnoredPath(string path)
        {
            // Returns true for "/Users/x/Library/Caches", "/private/tmp" and "/Library/Fonts", and
            // false for "/Users/x/Documents". The regex allows exactly one path segment between
            // /Users and /Library.
            return
                // /Users/任意の文字列/Library で始まるパスは無視する
                Regex.IsMatch(path, @"^/Users/[^/]*/Library") ||
                // /private配下のフォルダは無視する
                path.StartsWith("/private") ||
                // /Library配下のフォルダは無視する
                path.StartsWith("/Library");
        }

        /// <summary>
        /// Reaches the native UIView through the MAUI handler, so it can only be read after a
        /// handler has been attached.
        /// </summary>
        public ObjCRuntime.NativeHandle ClassHandle { get { return (Handler.PlatformView as UIView).ClassHandle; } }
        #endregion

        #region getter setter
        /// <summary>
        /// Read-only views of the selection; only SelectNodeChange and DeselectItem change the
        /// fields behind them.
        /// </summary>
        public FileSystemItem? CurItem { get => _curItem; }
        public FileSystemItem? PreItem { get => _preItem; }

        public DRALEZO.FolderTree.Controls.TreeViewNodeView curNodeView { get => _curNodeView; }
        #endregion

        #region EventHandlers

        #region label click event
        /// <summary>
        /// The tapped element is a layout whose third ancestor is the row's node view. Other
        /// handlers climb four levels from their sender, so these depths follow the row's XAML
        /// nesting and must change with it.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // labelのタップを感知して，ツリービューノードビューのリストボックスだけ選択して，リストボックスを描画させます
            if ((sender as MauiLayout)?.Parent?.Parent?.Parent is DRALEZO.FolderTree.Controls.TreeViewNodeView view)
            {
                SelectNodeChange(view);
            }

        }
        #endregion

        #region key, mouse event
        /// <summary>
        /// Returns true when the sender is not inside a node view, when nothing is selected, or
        /// when the clicked row holds the current item by reference; it returns false for any other
        /// row.
        /// </summary>
        public bool IsContextMenuAvailable(object sender)
        {
            bool ret = true;
            if ((sender as MauiView)?.Parent?.Parent?.Parent?.Parent is DRALEZO.FolderTree.Controls.TreeViewNodeView view)
            {
                var item = view.Node.Value as FileSystemItem;
                // 現在のカレントフォルダを取得して、右クリックとカレントが一致しているか判定
                ret = ((object.ReferenceEquals(_curItem, item)) || (_curItem == null)); 
            }
            return ret;
        }

        /// <summary>
        /// Right-clicking a different row first closes the rename entry on the current row, then
        /// moves the selection to the clicked row. As an async void method it hands control back to
        /// its caller at the delay, after the selection has already changed.
        /// </summary>
        public async void RightClick(object sender)
        {
            if ((sender as MauiView)?.Parent?.Parent?.Parent?.Parent is DRALEZO.FolderTree.Controls.TreeViewNodeView view)
            {
                var item = view.Node.Value as FileSystemItem;
                // 現在のカレントフォルダを取得して、右クリックとカレントが一致しているか判定
                if (!object.ReferenceEquals(_curItem, item))
                {
                    if (_curItem != null)
                    {
                        // Hiding the entry on the row being left keeps an unfinished rename from
                        // staying open after the selection moves away.
                        DRALEZO.FolderTree.Controls.TreeView.dict[_curItem.fullPath].Node.IsEntryVisible = false;
                    }
                    SelectNodeChange(view);
                    // 右クリック要素のツリービューを選択（非同期で選択を遅らせて，右クリックイベントとはずらした方がメニュー画面が隠れない）
                    await Task.Delay(200);
                }
            }
        }

        /// <summary>
        /// Finds the item's position among its parent's children by reference. An index of -1
        /// covers a null item and a top-level item with no parent; in that case the previous volume
        /// path from treeView is used.
        /// </summary>
        private void SelectAbove(FileSystemItem? item)
        {
            int index = -1;
            if ((item != null) && (item.parent != null))
            {
                for (int i = 0; i < item.parent.numberOfChildren; i++)
                {
                    if (item.parent.childAtIndex(i) == item)
                    {
                        index = i;
                        break;
                    }
                }
            }
            if (index == -1)
            {
                // 上のボリューム配下ディレクトリを取得する
                string firstFolder = treeView.GetPrevVolumePath(item);
                // When GetPrevVolumePath returns the item's own path there is nothing above it,
                // and the selection stays where it is.
                if (firstFolder != item.fullPath)
                {
                    if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(firstFolder))
                    {
                        // Selection goes to whatever ExpandedLast of that node view yields, rather
                        // than to the found folder itself.
                        var fsi = DRALEZO.FolderTree.Controls.TreeView.dict[firstFolder].ExpandedLast;
                        SelectItem(fsi.fullPath);
                    }
                }
            }
            else if (0 < index)
            {
                // For example, an item at index 2 moves to the ExpandedLast result of the sibling
                // at index 1.
                var fsiPath = item.parent.childAtIndex(index - 1).fullPath;
                if (DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(fsiPath))
                {
                    var fsi = DRALEZO.FolderTree.Controls.TreeView.dict[fsiPath].ExpandedLast;
                    SelectItem(fsi.fullPath);
                }
            }
            else if (index == 0)
            {
                // 自分の親ディレクトリを選択させる
                SelectItem(item.parent.fullPath);
            }
        }

        /// <summary>
        /// With bCheck true, as on the down arrow, the method first tries to step into the item
        /// through ExpandedFirst. Recursive calls pass false, so an ancestor is never entered
        /// again.
        /// </summary>
        private void SelectBelow(FileSystemItem? item, bool bCheck = false)
        {
            if (bCheck && DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(item.fullPath))
            {
                var fsi = DRALEZO.FolderTree.Controls.TreeView.dict[item.fullPath].ExpandedFirst;
                if (fsi != null)
                {
                    SelectItem(fsi.fullPath);
                    return;
                }
            }

            // For example, with 3 children, index 0 or 1 selects the next sibling. Index 2, the
            // last, climbs to the parent with bCheck false and repeats, so from a last child it
            // reaches the nearest ancestor that has a next sibling. Index -1 at the top asks
            // treeView for the next volume path.
            int index = -1;
            int count = -1;
            if ((item != null) && (item.parent != null))
            {
                count = item.parent.numberOfChildren;
                for (int i = 0; i < count; i++)
                {
                    if (item.parent.childAtIndex(i) == item)
                    {
                        index = i;
                        break;
                    }
                }
            }
            if (index == -1)
            {
                SelectItem(treeView.GetNextVolumePath(item));
            }
            else if (index < (count - 1))
            {
                SelectItem(item.parent.childAtIndex(index + 1).fullPath);
            }
            else if (index == (count - 1))
            {
                SelectBelow(item.parent, false);
            }
        }

        /// <summary>
        /// ret tells the caller whether the key was consumed: true for the four arrow keys, and
        /// false for any other key or when there is no current row.
        /// </summary>
        public void OnKeyDown(Object sender, KeyEventArgs theEvent, ref bool ret)
        {
            ret = true;
            var view = curNodeView;
            if (view != null)
            {
                var item = (view.Node.Value as FileSystemItem);
                switch ((UIKeyboardHidUsage)theEvent.KeyCode)
                {
                    case UIKeyboardHidUsage.KeyboardLeftArrow:
                        {
                            // ←キーで現在地を畳み込み，畳み込めなかった場合は親ディレクトリを選択する
                            if (view.Expand(false))
                                break; // 現在地の畳み込みに成功した

                            // When Expand(false) returns false there was nothing to collapse; the
                            // selection then moves to the parent, unless the item is top-level or
                            // null.
                            if ((item == null) || (item.parent == null))
                                break;

                            SelectItem(item.parent.fullPath);
                        }
                        break;
                    // The right arrow only expands; it never moves the selection.
                    case UIKeyboardHidUsage.KeyboardRightArrow:
                        {
                            // →キーで現在地を展開する
                            view.Expand(true);
                        }
                        break;
                    case UIKeyboardHidUsage.KeyboardUpArrow:
                        {
                            SelectAbove(item);
                        }
                        break;
                    case UIKeyboardHidUsage.KeyboardDownArrow:
                        {
                            SelectBelow(item, true);
                        }
                        break;
                    default:
                        ret = false;
                        break;
                }
            }
            else
            {
                // ビューが見つからない
                ret = false;
            }
        }
        #endregion

        // ボックスのクリックを感知して，未選択なら選択し，選択済みならフォルダ名の編集を開始する
        private void OnClicked(Object sender, EventArgs e)
        {
            // A click on a different row selects it, while a click on the row that is already
            // current starts a rename, so renaming takes two separate clicks.
            var item = sender as MauiView;
            if (item?.Parent?.Parent?.Parent?.Parent is DRALEZO.FolderTree.Controls.TreeViewNodeView view)
            {
                var node = (view.Node.Value as FileSystemItem);
                if (!object.ReferenceEquals(_curItem, node))
                {
                    if (_curItem != null)
                    {
                        DRALEZO.FolderTree.Controls.TreeView.dict[_curItem.fullPath].Node.IsEntryVisible = false;
                    }

                    SelectNodeChange(view);
                }
                else
                {
                    // Fills the entry with the current name before showing it, discarding any text
                    // left from an earlier edit.
                    view.Node.EntryText = view.Node.Name;
                    view.Node.IsEntryVisible = true;
                    // The Entry is looked up among the children of the clicked view's parent
                    // layout, so it must sit in the same layout as the clicked box.
                    if (item.Parent is MauiLayout layoutBox)
                    {
                        foreach (var v in layoutBox.Children)
                        {
                            if (v is MauiEntry entery)
                                entery.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike OnClicked, this does nothing when no item is selected yet or when the row is
        /// already current.
        /// </summary>
        public void SelectNodeFromExtendButton(object sender, System.EventArgs e)
        {
            var item = sender as MauiView;
            if (item?.Parent?.Parent?.Parent?.Parent is DRALEZO.FolderTree.Controls.TreeViewNodeView view)
            {
                var node = (view.Node.Value as FileSystemItem);
                if ((!ReferenceEquals(_curItem, node)) && (_curItem != null))
                {
                    DRALEZO.FolderTree.Controls.TreeView.dict[_curItem.fullPath].Node.IsEntryVisible = false;
                    SelectNodeChange(view);
                }
            }
        }

        #region name edit
        // テキストボックスが選択状態になったときに、テキストを全選択します
        private void OnEntryFocused(Object? sender, EventArgs e)
        {
            var entry = sender as MauiEntry;
            // Posting to the main thread applies the selection after the focus event has returned,
            // instead of inside it.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                entry!.CursorPosition = 0;
                // Selects from position 0 across the whole text, which is 0 characters when the
                // text is null.
                entry!.SelectionLength = entry!.Text?.Length ?? 0;
            });
        }

        // テキストボックスでリターンキーが押されたらイベントが飛んでくる
        private void OnCompleted(Object sender, EventArgs e)
        {
            var input = sender as MauiEntry;
            if (input?.Parent?.Parent?.Parent?.Parent is DRALEZO.FolderTree.Controls.TreeViewNodeView view)
            {
                // The entry is hidden even when the text is empty or unchanged, which ends editing
                // without a rename.
                view.Node.IsEntryVisible = false;

                FileSystemItem item =
                    (view.Node.Value as FileSystemItem)!;
                string text = input!.Text as string;

                if (!string.IsNullOrEmpty(text) && text != view.Node.Name)
                {
                    FileSystemItem target = item as FileSystemItem;
                    string oldPathName = target.fullPath;
                    // Keeps everything up to and including the last slash and appends the typed
                    // name, so "/Users/x/Old" with text "New" becomes "/Users/x/New".
                    string newPathName = oldPathName.Substring(0, oldPathName.LastIndexOf("/") + 1);
                    newPathName += text;

                    NSError error = null;
                    // NSFileManager performs the rename on disk; when it fails, error carries the
                    // system's message for the dialog.
                    if (!NSFileManager.DefaultManager.Move(oldPathName, newPathName, out error))
                    {
                        // リネームしてくれなかったのでエラーメッセージダイアログ投げたらリターン
                        MessageBoxDialogOK msg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", error.LocalizedDescription, null, false);
                        // The dialog runs only when the main page's window is backed by a
                        // UIWindow. It is disposed either way, and the tree is left unchanged.
                        var window = Microsoft.Maui.Controls.Application.Current.MainPage.Window.Handler.PlatformView as UIWindow;
                        if (window != null)
                            msg.RunModal();
                        msg.Dispose();
                        return;
                    }
                    mainWindowController.updateTreeView(target.parent);
                    // 更新直後は旧パスのデータが残っているので，UpdateTreeUpperを挟んでコレクションとキャッシュを更新させる
                    mainWindowController.UpdateTreeUpper(newPathName);
                    // Selecting by the new path makes the renamed folder current, and WidthCheck
                    // then runs because the new name can be longer than any existing label.
                    SelectItem(newPathName);
                    WidthCheck();
                }
            }
        }
        #endregion

        // フォルダがホバーされている間
        private void OnHovered(Object sender, EventArgs e)
        {
            // ホバーされたボックス
            if (sender is MyBox box)
            {
                // 親をたどる
                var parent1 = box.Parent;
                var parent2 = parent1?.Parent;
                var parent3 = parent2?.Parent;
                // The box sits four levels below its TreeViewNodeView, the same depth
                // OnBoxHandlerChanged uses.
                var parent4 = parent3?.Parent as DRALEZO.FolderTree.Controls.TreeViewNodeView;

                // 最上位の親要素(TreeViewNodeView)に、要素のビューモデルがかかっていればここを通る
                if (parent4 != null)
                {
                    // 対象の、フォルダノード情報を手に入れる。
                    var file = parent4.Node.Value as FileSystemItem;

                    if (file != null)
                    {
                        // 右クリックメニューを手動で表示する。
                        var box_platform = (box.Handler as IElementHandler).PlatformView as UIView;

                        // コンテキストメニューインタラクションが存在していなかったら
                        bool added = true;
                        // Scans the native view's interactions so that hovering again does not add
                        // a second context menu to a box that OnBoxHandlerChanged or an earlier
                        // hover already set up.
                        foreach (var v in box_platform.Interactions)
                        {
                            if (v is UIContextMenuInteraction)
                            {
                                added = false;
                                break;
                            }
                        }

                        if (added)
                        {
                            // The delegate receives this tree, the box and the folder's full path,
                            // tying the menu to the hovered folder.
                            UIContextMenuInteraction interaction = new UIContextMenuInteraction(new LanveNor.Ui.Forms.MainWindow.CtmTreeViewMenuDelegate(this, box, file.fullPath));
                            box_platform.AddInteraction(interaction);
                        }
                    }
                }
            }
        }

        #region scroll size changed

        /// <summary>
        /// Forces the scroll view to measure itself again whenever this control's size changes.
        /// </summary>
        private void OnSizeChanged(object sender, System.EventArgs e)
        {
            ((IView)scrollView).InvalidateMeasure();
        }

        /// <summary>
        /// Finds the widest row among visible node views and stretches the rows and the content
        /// layout to it, so horizontal scrolling covers the longest name. For example, a row at
        /// hierarchy 2 has an indent of 2×16+16 = 48; with a 100-point label it needs 100+48+4 =
        /// 152, so if scrollView is 120 wide, longWidth becomes 152.
        /// </summary>
        public void WidthCheck()
        {
            double longWidth = scrollView.Width;

            // 辞書に登録された全ノードビューを相手に計算する
            foreach (var item in DRALEZO.FolderTree.Controls.TreeView.dict.Values)
            {
                // 非表示になっている子ビューに対しては計算をしない
                if (((item.Parent as StackLayout) is StackLayout parentView) && (parentView.IsVisible))
                {
                    // フォルダの階層分のインデント量を取る
                    double hierarchy = (item.hierarchy * 16) + 16;
                    // 描画前に大きさを決めるとUIのサイズがずれるようです
                    if (item.labelView.Frame.IsEmpty)
                        item.labelView.SizeToFit();
                    // Only rows whose parent is a visible StackLayout are measured. The scroll
                    // view's own width is the minimum, and the largest label-plus-indent-plus-4
                    // among measured rows wins.
                    if (longWidth < (item.labelView.Frame.Width + hierarchy + 4))
                    {
                        longWidth = item.labelView.Frame.Width + hierarchy + 4;
                    }
                }
            }

            // TreeViewNodeViewの大きさをデータとして与えてリストボックスを動的に幅伸縮させるデータバインディング
            foreach(var item in DRALEZO.FolderTree.Controls.TreeView.dict.Values)
            {
                // Each row gets longWidth minus its indent without the extra 16, for example 152 -
                // 32 = 120 at hierarchy 2. Hidden rows are included here, and rows at hierarchy 0
                // keep their own width.
                var hierarchy = item.hierarchy * 16;
                if(0 < hierarchy) // ルートに一番近い要素は伸ばすと他の大きさに干渉するようです
                    item.Node.LayoutWidth = longWidth - hierarchy;
            }

            // 表示領域とコンテンツ領域は別なので，コンテンツ領域も伸ばす
            if (AbsLayout.Width != longWidth)
                AbsLayout.WidthRequest = longWidth;
        }

        #endregion
        #endregion

        #region initializer
        /// <summary>
        /// Runs WidthCheck on every scroll size change, then queues the scroll indicator flash
        /// through the Dispatcher so it happens after this handler returns.
        /// </summary>
        private void OnScrollSizeChanged(object sender, System.EventArgs e)
        {

            WidthCheck();

            this.Dispatcher.Dispatch(
                () =>
                {
                    NSUtility.FlashScrollIndicators(scrollView);
                }
            );
        }

        /// <summary>
        /// The native UILabel exists only once the label has a handler. WidthCheck reads both the
        /// labelView and the hierarchy set here, so a row's width is based on them only after this
        /// has run for that row.
        /// </summary>
        private void OnLabelHandlerChanged(object sender, EventArgs e)
        {
            // アイコンを配置するラベルビューが準備できたこのタイミングで初めて、
            // このラベルが管理している実態のUILabelを保持させます
            var label = sender as MauiLabel;

            // The label also sits four levels below its node view.
            var treeViewNodeView = label?.Parent?.Parent?.Parent?.Parent as DRALEZO.FolderTree.Controls.TreeViewNodeView;

            treeViewNodeView!.labelView = (label.Handler as IElementHandler).PlatformView as UIKit.UILabel;
            treeViewNodeView.folderTree = this;

            var item = treeViewNodeView!.Node.Value as FileSystemItem;
            // この要素の、フォルダ階層の深さをtreeViewからもらってきて、TreeViewNodeViewに持たせる
            // フォルダ階層の深さはUIをインデントするのに使う
            treeViewNodeView.hierarchy = treeView.GetHierarchy(item.fullPath);
        }

        /// <summary>
        /// Adds a context menu to each box as soon as its native view exists; OnHovered later adds
        /// one only if none is present.
        /// </summary>
        private void OnBoxHandlerChanged(object sender, EventArgs e)
        {
            // 子ビューの右クリック(コンテキストメニューインタラクション)を登録するマイボックス
            if (sender is MyBox item)
            {
                // 親をたどる
                var parent1 = item.Parent;
                var parent2 = parent1?.Parent;
                var parent3 = parent2?.Parent;
                var parent4 = parent3?.Parent as DRALEZO.FolderTree.Controls.TreeViewNodeView;

                // 最上位の親要素(TreeViewNodeView)に、要素のビューモデルがかかっていればここを通る
                if (parent4 != null)
                {
                    // 対象の、フォルダノード情報を手に入れる。
                    var file = parent4.Node.Value as FileSystemItem;

                    if (file != null)
                    {
                        // 右クリックメニューを登録する。
                        var view = (item.Handler as IElementHandler).PlatformView as UIKit.UIView;
                        UIContextMenuInteraction interaction = new UIContextMenuInteraction(new LanveNor.Ui.Forms.MainWindow.CtmTreeViewMenuDelegate(this, item, file.fullPath));
                        view.AddInteraction(interaction);
                    }
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Starting at the row, walks up three parents at a time for as long as each node is
        /// expanded. If the row or any ancestor along the way is collapsed, treeView.Select is
        /// called with the item's path before the selection state changes.
        /// </summary>
        private void SelectNodeChange(DRALEZO.FolderTree.Controls.TreeViewNodeView view)
        {
            FileSystemItem? item = (view.Node.Value as FileSystemItem);

            if (item != null)
            {
                // 展開されている親ノードをたどり，展開されていない階層があるか調べる
                DRALEZO.FolderTree.Controls.TreeViewNodeView? parent = view;
                bool isExtended = parent.Node.IsExtended;
                while (isExtended)
                {
                    parent = parent.Parent?.Parent?.Parent as DRALEZO.FolderTree.Controls.TreeViewNodeView;
                    if (parent is null)
                    {
                        // 親ディレクトリが見つからない
                        break;
                    }

                    isExtended = parent.Node.IsExtended;
                }
                if (!isExtended)
                {
                    // 展開されていない階層があればツリービュー側で選択させる
                    treeView.Select(item.fullPath);
                }

                // Order matters here: _curNodeView is assigned before MoveSelectBox, which reads
                // it, and _preItem takes the old _curItem before the new item overwrites it.
                _curNodeView = view;
                MoveSelectBox();
                _preItem = _curItem;
                _curItem = item;

                // ツリーの選択変更をアプリケーションに通知する
                var appDelegate = UIApplication.SharedApplication.Delegate as LanveNor.Ui.AppDelegate;
                // The app delegate is notified with a null argument, and the last touched view is
                // set to the handlerBox's native view rather than to the row's own view.
                appDelegate.TreeSelectionDidChange(null);

                appDelegate.LastTouchedView = (handlerBox.Handler as IElementHandler).PlatformView as UIView;
            }
        }

        /// <summary>
        /// Converts the row's origin into AbsLayout coordinates, places SelectBox at that Y with a
        /// height of 16, and scrolls to a rect at the current ScrollX so the view scrolls only
        /// vertically. It needs handlers on scrollView, the current row and AbsLayout.
        /// </summary>
        public void MoveSelectBox()
        {
            var window = (scrollView.Handler as IElementHandler).PlatformView as UIScrollView;
            var curNodeViewPlatformView = (_curNodeView.Handler as IElementHandler).PlatformView as UIView;
            var absLayoutPlatformView = (AbsLayout.Handler as IElementHandler).PlatformView as UIView;
            var p = curNodeViewPlatformView.ConvertPointToView(CGPoint.Empty, absLayoutPlatformView);
            AbsLayout.SetLayoutBounds(
                SelectBox,
                new Rect(0, p.Y, 1, 16));
            window.ScrollRectToVisible(
                new CoreGraphics.CGRect(scrollView.ScrollX, p.Y, 1, 16),
                animated: false);
        }
        

        /// 現在の選択アイテムの取得
        /// 
        /// <returns>The selected item.</returns>
        public FileSystemItem? SelectedItem
        {
            get { return _curItem; }
        }

        /// 現在の選択アイテムをリスト型で取得する。
        public List<FileSystemItem>? SelectedRows
        {
            // Always holds exactly one element, the current item, which is null when nothing is
            // selected.
            get { return new List<FileSystemItem> { _curItem }; }
        }

        /// パスを指定して、指定のアイテムを選択させます。
        /// このメソッドは外部から呼ばれることを想定しています
        public bool SelectItem(string path)
        {
            // A path without a node is passed to treeView.Select, and false is returned only if
            // that also fails. When Select succeeds, the dict lookup that follows expects the node
            // view to be registered by then.
            if ((!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(path))&&(!treeView.Select(path)))
            {
                return false;
            }

            bool bSelected = false;

            DRALEZO.FolderTree.Controls.TreeViewNodeView? nodeView = DRALEZO.FolderTree.Controls.TreeView.dict[path];
            if (nodeView is not null)
            {
                this.SelectNodeChange(nodeView);

                bSelected = true;
            }

            return bSelected;
        }

        /// <summary>
        /// Clears only _curItem; _curNodeView, _preItem and the highlight position stay as they
        /// were, so the arrow keys still act on the last row.
        /// </summary>
        public void DeselectItem()
        {
             _curItem = null;
        }

        /// 指定のディレクトリアイテムの親要素に当たるディレクトリを取り出す
        /// MainWindow.csで使用
        public FileSystemItem GetParent(FileSystemItem item)
        {
            // Returns the item held by the parent's node view in dict, looked up by the parent's
            // path, or null for a top-level item.
            var parent = item.parent;
            if (parent != null)
            {
                DRALEZO.FolderTree.Controls.TreeViewNodeView nodeView = DRALEZO.FolderTree.Controls.TreeView.dict[parent.fullPath];
                if (nodeView != null)
                {
                    return nodeView.Node.Value as FileSystemItem;
                }
            }
            return null;
        }

        /// <summary>
        /// 子ノードを再帰的に取り除く
        /// </summary>
        /// <param name="node"></param>
        private void RemoveChildren(DRALEZO.FolderTree.Core.TreeViewNode node)
        {
            // コンポーネントを数える
            int count = node.Children.Count;

            // 子ノードを再帰的にすべて取り除く
            if (0 < count)
            {
                // Copying into an array first lets children be removed from node.Children during
                // the loop. Each child's subtree is emptied before the child is detached, and the
                // node itself stays in place.
                DRALEZO.FolderTree.Core.TreeViewNode[] array = new DRALEZO.FolderTree.Core.TreeViewNode[count];
                node.Children.CopyTo(array, 0);
                foreach (var child in array)
                {
                    RemoveChildren(child);
                    node.Children.Remove(child);
                }
            }
        }

        /// <summary>
        /// 子ノードを生成し，新規追加する
        /// </summary>
        /// <param name="lazyNode"></param>
        /// <param name="selectedPath"></param>
        private void AddChildren(DRALEZO.FolderTree.Core.ILazyLoadTreeViewNode lazyNode,
            string selectedPath)
        {
            // Rebuilds a subtree from the lazy loader. Each child is added, and a child is loaded
            // further when dictBuf shows it was expanded before the reload or when it is
            // selectedPath, so open branches survive a reload.
            var children = lazyNode.GetChildren(lazyNode);
            foreach (DRALEZO.FolderTree.Core.IHasChildrenTreeViewNode n in children)
            {
                var path = (n.Value as FileSystemItem).fullPath;

                lazyNode.Children.Add(n);

                // 展開されていたノードと選択中のノードは子ノードも追加する
                if (DRALEZO.FolderTree.Controls.TreeView.dictBuf.ContainsKey(path))
                {
                    var viewItem = DRALEZO.FolderTree.Controls.TreeView.dictBuf[path];
                    if (viewItem.Node.IsExtended || path == selectedPath)
                    {
                        AddChildren(n as DRALEZO.FolderTree.Core.ILazyLoadTreeViewNode, selectedPath);
                    }
                }
            }

            // Expands the node view when children were found; with none, it collapses the view and
            // hides the expand button. Both branches look up the node's path in dict, which must
            // already contain it.
            if (children.Count() > 0)
            {
                DRALEZO.FolderTree.Controls.TreeView.dict[(lazyNode.Value as FileSystemItem).fullPath].Expand(true);
            }
            else
            {
                DRALEZO.FolderTree.Controls.TreeView.dict[(lazyNode.Value as FileSystemItem).fullPath].Expand(false);
                DRALEZO.FolderTree.Controls.TreeView.dict[(lazyNode.Value as FileSystemItem).fullPath].SetExtendButtonVisibility(false);
            }
        }

        /// <summary>
        /// Copies dict into dictBuf so AddChildren can still see which node views were expanded
        /// after the subtree is cleared. If the row sits inside another node view, the rebuild
        /// starts from that parent; a top-level row instead gets its expand button shown, is
        /// expanded, and is then rebuilt itself. The reloaded path is passed to AddChildren as
        /// selectedPath, so its children are loaded even when it was collapsed.
        /// </summary>
        public void ReloadItem(FileSystemItem item, bool reloadChildren)
        {
            var path = item.fullPath;
            if (!DRALEZO.FolderTree.Controls.TreeView.dict.ContainsKey(path))
                return;

            var nodeView = DRALEZO.FolderTree.Controls.TreeView.dict[path];
            if (nodeView != null)
            {
                DRALEZO.FolderTree.Controls.TreeView.dictBuf = DRALEZO.FolderTree.Controls.TreeView.dict.ToDictionary(entry => entry.Key, entry => entry.Value);

                var parentNodeView = nodeView;
                var parent = nodeView.Parent?.Parent?.Parent as DRALEZO.FolderTree.Controls.TreeViewNodeView;
                // 親要素が存在したら，親要素から読み込み直す
                if (parent != null)
                {
                    parentNodeView = parent;
                }
                else
                {
                    DRALEZO.FolderTree.Controls.TreeView.dict[path].SetExtendButtonVisibility(true);
                    if (!DRALEZO.FolderTree.Controls.TreeView.dict[path].Node.IsExtended)
                    {
                        DRALEZO.FolderTree.Controls.TreeView.dict[path].Expand(true);
                    }
                }
                // Contract runs on the node view being rebuilt before its children are removed and
                // added back.
                parentNodeView.Contract();

                DRALEZO.FolderTree.Core.TreeViewNode node = parentNodeView.Node as DRALEZO.FolderTree.Core.TreeViewNode;
                if (node != null)
                    RemoveChildren(node);
                // 親要素にぶら下がっている子要素を再帰的に追加する
                DRALEZO.FolderTree.Core.ILazyLoadTreeViewNode lazyNode = parentNodeView.Node as DRALEZO.FolderTree.Core.ILazyLoadTreeViewNode;
                if (lazyNode != null && lazyNode.GetChildren != null)
                    AddChildren(lazyNode, path);
            }
        }

        #endregion

        #region IDisplayView

        public void Display()
        {
        }

        #endregion
    }

    #endregion
