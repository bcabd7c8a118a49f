/*
 * Shows folders as a lazily filled tree. Each node's Tag holds a ShellItem, and a folder that may
 * have children gets a "Dummy" child until it is first expanded. Every selection or expansion
 * rebuilds one FileSystemWatcher on the drive root of that folder and publishes it through
 * LanveNorUtility.Watcher. Its events arrive on this control's thread and update folder nodes or
 * the main window's list view, but only for entries directly inside the selected folder. Label
 * edits rename folders on disk, drops copy or move files through SHFileOperation, and Win32
 * scroll-bar state plus three events let a parent form follow this control's scrolling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using LanveNor;
using static LanveNor.Common.LanveNorUtility;
using FileIOManager = LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// Handlers cast node Tags straight to ShellItem and read Path, so they assume any node they
    /// reach was built from a ShellItem rather than being a placeholder.
    /// </summary>
    public class CtmTreeViewWnd : TreeView
    {
        public CtmTreeViewWnd()
        {
            // Dark background; the drag code later restores nodes to this colour through
            // m_defaultColor.
            BackColor = Color.FromArgb(62, 60, 59);

            // キャプションの編集を可能とします。
            LabelEdit = true;

            // フォーカスをなくしたときも選択状態を表示するように変更
            HideSelection = false;

            // スクロールバーのデータ構造初期化
            m_SCInfoV.cbSize = (uint)Marshal.SizeOf(m_SCInfoV);
            // cbSize and fMask must be set before any GetScrollInfo or SetScrollInfo call. SIF_ALL
            // asks for range, page, position and track position together.
            m_SCInfoV.fMask = (uint)ScrollInfoMask.SIF_ALL;
            m_SCInfoH.cbSize = (uint)Marshal.SizeOf(m_SCInfoH);
            m_SCInfoH.fMask = (uint)ScrollInfoMask.SIF_ALL;

            // Copied after BackColor is assigned, so the drag highlight reverts to the dark colour
            // above rather than the TreeView default.
            m_defaultColor = BackColor;

            // ドラッグ＆ドロップ用イベント登録
            AllowDrop = true;
            // The four drag handlers share m_OldPoint, m_OldNode and the two colours to draw and
            // clear the drop-target highlight.
            DragDrop += treeView1_DragDrop;
            DragEnter += treeView1_DragEnter;
            DragOver += treeView1_DragOver;
            DragLeave += treeView1_DragLeave;

            return;
        }

        //～CtmTreeViewWnd --------
        ~CtmTreeViewWnd()
        {
            // ドラッグ＆ドロップ用イベント解放
            DragDrop -= treeView1_DragDrop;
            // Detaches the same four handlers that the constructor attached.
            DragEnter -= treeView1_DragEnter;
            DragOver -= treeView1_DragOver;
            DragLeave -= treeView1_DragLeave;
        }

        //OnMouseWheel -------------
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Base scrolling runs first, so the parent is notified after the tree has already
            // moved.
            base.OnMouseWheel(e);
            // ツリービューのスクロールバーの変化を親に通達する
            CallChangeScrollView();
        }

        // 初期化
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // Any previous watcher is dropped before a new one is made, so only one instance is
            // live and LanveNorUtility.Watcher always points at it.
            if (watcher == null)
            {
                watcher = new FileSystemWatcher();
                LanveNorUtility.Watcher = watcher;
            }
            else
            {
                // A fresh watcher is built on every selection and the old one disposed, so
                // handlers are never attached twice to the same instance; the new instance is also
                // published through LanveNorUtility.Watcher for other code to reach.
                watcher.Dispose();
                watcher = new FileSystemWatcher();
                LanveNorUtility.Watcher = watcher;
            }

            //Check folder exist
            if (Directory.Exists(((ShellItem)e.Node.Tag).Path))
            {
                // Only the drive root is watched, with subfolders included. For example, selecting
                // "D:\Photos\2020" watches "D:\", so events from the whole drive arrive and the
                // handlers filter them against the selected folder.
                watcher.Path = Path.GetPathRoot(((ShellItem)e.Node.Tag).Path);
                watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes |
                                       NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime |
                                       NotifyFilters.Security;
                // An empty Filter lets the watcher report every file name.
                watcher.Filter = "";
                // With a SynchronizingObject, the watcher raises its events through this control
                // on the UI thread. That is why the handlers can touch nodes and the main window's
                // list view directly.
                watcher.SynchronizingObject = this; // GetInstanceがMainWindowの物を呼び出すため、this＝CTroView
                // Created and Deleted use the same handler as Changed; watcher_Changed then
                // branches on e.ChangeType.
                watcher.Changed += watcher_Changed;
                watcher.Created += watcher_Changed;
                watcher.Deleted += watcher_Changed;
                watcher.Error += watcher_Error;
                watcher.Renamed += watcher_Renamed;
                watcher.IncludeSubdirectories = true;
                try
                {
                    watcher.EnableRaisingEvents = true;
                }
                catch (Exception)
                {
                    // A drive that cannot be watched with its subfolders (Mono watches "/" folder
                    // by folder and stops at one it may not read) is left as an invalid path
                    // leaves it: a new watcher, unconfigured and not raising events.
                    watcher.Dispose();
                    watcher = new FileSystemWatcher();
                    LanveNorUtility.Watcher = watcher;
                }
                // The parent hears about a scroll change here only when the selected folder exists
                // on disk.
                CallChangeScrollView();
            }
        }

        // ノードが開かれたとき
        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            // ChangeScrollValue is raised before the base expansion runs, and ChangeScrollView is
            // raised after it.
            if (ChangeScrollValue != null)
            {
                ChangeScrollValue();
            }
            base.OnAfterExpand(e);
            // ツリービューのスクロールバーの変化を親に通達する
            CallChangeScrollView();
        }

        // ノードが閉じられたとき
        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            CallChangeScrollView();
        }

        // ノードが開かれる前
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // beforeExpandSub reads the node from m_Node rather than from a parameter, so this
            // field must be set before it is called.
            m_Node = e.Node;

            // The children are rebuilt before base.OnBeforeExpand, so the node opens on real
            // folders instead of the placeholder.
            beforeExpandSub();

            base.OnBeforeExpand(e);

            if (watcher == null)
            {
                watcher = new FileSystemWatcher();
                LanveNorUtility.Watcher = watcher;
            }
            else
            {
                watcher.Dispose();
                watcher = new FileSystemWatcher();
                LanveNorUtility.Watcher = watcher;
            }

            //Check folder exist
            try
            {
                // watcher.Path is assigned inside the condition. If the root cannot be computed or
                // set, the exception returns early and leaves a fresh, unconfigured watcher. In
                // that case no scroll notice is sent from here, although OnAfterExpand still sends
                // one.
                if (!Directory.Exists(watcher.Path = Path.GetPathRoot(((ShellItem)m_Node.Tag).Path)))
                {
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes |
                                   NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime |
                                   NotifyFilters.Security;
            watcher.Filter = "";
            watcher.SynchronizingObject = this; // GetInstanceがMainWindowの物を呼び出すため、this＝CTroView
            watcher.Changed += watcher_Changed;
            watcher.Created += watcher_Changed;
            watcher.Deleted += watcher_Changed;
            watcher.Error += watcher_Error;
            watcher.Renamed += watcher_Renamed;
            watcher.IncludeSubdirectories = true;
            try
            {
                watcher.EnableRaisingEvents = true;
            }
            catch (Exception)
            {
                // As an invalid path above: the drive cannot be watched, the new watcher stays
                // unconfigured.
                watcher.Dispose();
                watcher = new FileSystemWatcher();
                LanveNorUtility.Watcher = watcher;
            }
            CallChangeScrollView();
        }

        // ノードが展開されるサブルーチン
        private void beforeExpandSub()
        {
            // BeginUpdate and EndUpdate hold off repainting while many nodes are added.
            BeginUpdate();
            // Clearing removes the "Dummy" placeholder and any stale children, so every expansion
            // reads the folder from disk again.
            m_Node.Nodes.Clear();
            ShellItem shItem = (ShellItem)m_Node.Tag;

            // ディレクトリ以下を全てツリーに表示
            ArrayList list = shItem.GetSubFolders();
            // ドライブリストは並び替える
            if (string.IsNullOrEmpty(shItem.Path) == false && 1 <= m_Node.Level &&
                string.IsNullOrEmpty(Path.GetPathRoot(shItem.Path)) == false)
            {
                // Sorting happens only when the path is non-empty, the node is at level 1 or
                // deeper, and the path has a root. Top-level nodes keep the order that
                // GetSubFolders returned.
                shItem.sortFolderArray(ref list);
            }

            foreach (ShellItem subItem in list)
            {
                //Skip the files
                if (File.Exists(subItem.Path) && checkFileAttributes(subItem.Path))
                {
                    continue;
                }

                TreeNode node = new TreeNode();
                node.Text = subItem.DisplayName;
                node.ImageIndex = subItem.IconIndex;
                node.SelectedImageIndex = subItem.IconIndex;
                node.Tag = subItem;

                //Set the color
                node.ForeColor = Color.WhiteSmoke;

                if (subItem.HasSubFolder)
                {
                    // Only when judgeSearchSubFolder allows it is the disk probed through
                    // HasChildren. A folder that turns out to be empty has HasSubFolder cleared,
                    // so it gets no expand glyph.
                    bool isSearchSubFolder = subItem.judgeSearchSubFolder(node.Text, node.ImageIndex);
                    if (isSearchSubFolder)
                    {
                        bool hasSubFolder = subItem.HasChildren();
                        if (hasSubFolder == false)
                        {
                            subItem.HasSubFolder = false;
                        }
                    }
                }

                if (subItem.IsFolder && subItem.HasSubFolder)
                {
                    // The placeholder gives the node an expand glyph. Expanding it calls
                    // OnBeforeExpand, which clears this placeholder and loads the real children.
                    node.Nodes.Add("Dummy");
                }

                m_Node.Nodes.Add(node);

                //appending the moved Node
                if ((m_SelectedNodeTemp != null) && (m_SelectedNodeTemp.CompareTo(node.FullPath) == 0))
                {
                    // FullPath is built from node Text values and the tree's PathSeparator, not
                    // from ShellItem.Path, so m_SelectedNodeTemp must be in that form to match.
                    SelectedNode = node;
                }
            }

            EndUpdate();
        }

        // ノードが展開されるサブルーチン(追加修正後)
        private void beforeExpandSubRepair()
        {
            // Unlike beforeExpandSub, this does not clear the node. It compares the child count
            // with the folder's entries and changes only the side that differs; when the counts
            // are equal, nothing is touched.
            BeginUpdate();

            ShellItem shItem = (ShellItem)m_Node.Tag;

            // ディレクトリ以下を全てツリーに表示
            ArrayList list = shItem.GetSubFolders();
            // ドライブリストは並び替える
            if (string.IsNullOrEmpty(shItem.Path) == false && 1 <= m_Node.Level &&
                string.IsNullOrEmpty(Path.GetPathRoot(shItem.Path)) == false)
            {
                shItem.sortFolderArray(ref list);
            }

            //If the Node is removed, delete the specified Node
            if (m_Node.Nodes.Count > list.Count)
            {
                // Runs only when the tree shows more children than the disk has. Each child whose
                // ShellItem.Path has no equal in the list is removed.
                foreach (TreeNode removeNode in m_Node.Nodes)
                {
                    if (removeNode != null)
                    {
                        int i;
                        string fullPathInTree = (removeNode.Tag as ShellItem).Path;
                        for (i = 0; i < list.Count; i++)
                        {
                            if (fullPathInTree.CompareTo((list[i] as ShellItem).Path) == 0)
                            {
                                break;
                            }
                        }

                        if (i == list.Count)
                        {
                            // If the selected node is about to be removed, the selection moves to
                            // its parent first, so it never points at a detached node.
                            if (SelectedNode == removeNode)
                                SelectedNode = removeNode.Parent;
                            m_Node.Nodes.Remove(removeNode);
                        }
                    }
                }
            }

            //If the Node is added, add the specified Node
            else if (m_Node.Nodes.Count < list.Count)
            {
                // Runs only when the disk has more entries than the tree shows. Entries with no
                // node of the same path are appended at the end, not in sorted position.
                foreach (ShellItem subItem in list)
                {
                    //Skip the files
                    if (File.Exists(subItem.Path) && checkFileAttributes(subItem.Path))
                    {
                        continue;
                    }

                    int i;
                    for (i = 0; i < m_Node.Nodes.Count; i++)
                    {
                        if ((m_Node.Nodes[i].Tag as ShellItem).Path.CompareTo(subItem.Path) == 0)
                        {
                            break;
                        }
                    }

                    // The inner loop ran to Nodes.Count without a match, so this path is new.
                    if (i >= m_Node.Nodes.Count)
                    {
                        TreeNode node = new TreeNode();
                        node.Text = subItem.DisplayName;
                        node.ImageIndex = subItem.IconIndex;
                        node.SelectedImageIndex = subItem.IconIndex;
                        node.Tag = subItem;
                        node.ForeColor = Color.WhiteSmoke;
                        if (subItem.HasSubFolder)
                        {
                            bool isSearchSubFolder = subItem.judgeSearchSubFolder(node.Text, node.ImageIndex);
                            if (isSearchSubFolder)
                            {
                                bool hasSubFolder = subItem.HasChildren();
                                if (hasSubFolder == false)
                                {
                                    subItem.HasSubFolder = false;
                                }
                            }
                        }
                        if (subItem.IsFolder && subItem.HasSubFolder)
                        {
                            node.Nodes.Add("Dummy");
                        }
                        m_Node.Nodes.Add(node);
                    }
                }
            }

            EndUpdate();
        }

        // 指定されたディレクトリを追加する
        private void appendNode(TreeNode parentNode, string appendPath)
        {
            // Re-reads the parent's subfolders from disk and adds a node only for the entry whose
            // Path exactly equals appendPath. The new node goes after the existing children.
            ShellItem shItem = (ShellItem)parentNode.Tag;

            ArrayList list = shItem.GetSubFolders();

            foreach (ShellItem subItem in list)
            {
                // string.Equals is an exact, case-sensitive match, so a path that differs only in
                // case or a trailing separator is not added.
                if (subItem.Path.Equals(appendPath))
                {
                    TreeNode node = new TreeNode();
                    node.Text = subItem.DisplayName;
                    node.ImageIndex = subItem.IconIndex;
                    node.SelectedImageIndex = subItem.IconIndex;
                    node.ForeColor = Color.WhiteSmoke;
                    if (subItem.HasSubFolder)
                    {
                        bool isSearchSubFolder = subItem.judgeSearchSubFolder(node.Text, node.ImageIndex);
                        if (isSearchSubFolder)
                        {
                            bool hasSubFolder = subItem.HasChildren();
                            if (hasSubFolder == false)
                            {
                                subItem.HasSubFolder = false;
                            }
                        }

                        if (subItem.IsFolder && subItem.HasSubFolder)
                        {
                            node.Nodes.Add("Dummy");
                        }
                    }

                    node.Tag = subItem;
                    // A later expansion of the parent clears and rebuilds its children through
                    // beforeExpandSub anyway.
                    parentNode.Nodes.Add(node);
                }
            }

            return;
        }

        private TreeNode getRootNode()
        {
            TreeNode tnRoot = null;

            // Walks up from SelectedNode to its top-level ancestor. With no selection it returns
            // null, and both callers below then do nothing.
            for (TreeNode tn = SelectedNode; tn != null; tn = tn.Parent)
            {
                if (tn.Parent == null)
                {
                    tnRoot = tn;
                    break;
                }
            }

            return tnRoot;
        }

        // 指定されたディレクトリを削除する
        private void deleteSpecifiedNode(string specifiedPath)
        {
            // ルートノード・取得
            TreeNode tnRoot = getRootNode();

            // Starting at that root, this visits nodes in display order through NextVisibleNode,
            // so children of collapsed nodes are never checked.
            for (TreeNode tn = tnRoot; tn != null; tn = tn.NextVisibleNode)
            {
                if (((ShellItem)tn.Tag).Path.Equals(specifiedPath))
                {
                    tn.Remove();
                }
            }

            return;
        }

        // 指定されたディレクトリを追加する
        private void appendSpecifiedNode(string specifiedPath)
        {
            // Example: "D:\Photos\New" gives parent "D:\Photos", and "D:\New" gives "D:\". The
            // parent node's ShellItem.Path must equal that string exactly to receive the new node.
            string parentDirectory = Path.GetDirectoryName(specifiedPath);
            // ルートノード・取得
            TreeNode tnRoot = getRootNode();

            for (TreeNode tn = tnRoot; tn != null; tn = tn.NextVisibleNode)
            {
                if (((ShellItem)tn.Tag).Path.Equals(parentDirectory))
                {
                    appendNode(tn, specifiedPath);
                }
            }

            return;
        }

        //ソート指定によるlistViewの順番補正
        private void sortListView(int ictm, CtmListView ctmSrcListView, CtmListView ctmDstListView)
        {
            // Finds where item ictm of the source list belongs in the destination list under the
            // current sort mode, then inserts it there. A value of -1 means no position has been
            // found yet.
            int iquickSortPoint = -1;

            //変更があったファイルがあるリストの項目を取得
            CtmListViewItem srcChangeFileListViewItem = ctmSrcListView.Items[ictm];

            //判定材料を取得しておく
            var fileExtension = Path.GetExtension(srcChangeFileListViewItem.Text);
            var fileSize = srcChangeFileListViewItem.FileSize;
            var shootingDate = srcChangeFileListViewItem.Date;

            // For FOVb files, the shooting date from the first x3fDataList entry replaces the list
            // item's Date as the sort key. The destination items below get the same treatment.
            if (srcChangeFileListViewItem.imageFileInfoItem.imageFileInfo.FileType ==
                FileIOManager.EmFileType.FOVb)
            {
                shootingDate =
                    FileIOManager.FileIOPhotoInfo.GetPhotoInfoShootingDate(
                        srcChangeFileListViewItem.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
            }

            var dstFileName = "";

            long dstFileSize = 0;
            string dstDate = "";
            int dstRate = 0;
            int dstLabel = 0;

            //許可されているのが左端の場合INSERT位置0を設定しておく
            if (ictm == 0)
            {
                // With an empty destination list the loop never runs, so the item is inserted only
                // when ictm is 0. The same holds for a sort mode that no case handles.
                iquickSortPoint = 0;
            }

            int comp;
            SortCompare sortCompare = new SortCompare();
            // In every handled mode, each pass either sets a position or continues because the
            // item is larger than both the current and the next entry. The ascending scan
            // therefore stops at the first gap that fits.
            for (int j = 0; j < ctmDstListView.Items.Count; j++)
            {
                switch (MainWindowPreference.eSortMode)
                {
                    case EListViewSortMode.E_NAME:
                        dstFileName = ctmDstListView.Items[j].FileName;

                        // Example with names A, C, E and source D. At j=0, D is after A and after
                        // the next name C, so the loop continues. At j=1, D is after C but before
                        // E, so the position is 2 and the list becomes A, C, D, E.
                        comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                        if (comp <= 0)
                        {
                            iquickSortPoint = j;
                        }
                        else if (comp > 0)
                        {
                            if (j == ctmDstListView.Items.Count - 1)
                            {
                                iquickSortPoint = ctmDstListView.Items.Count;
                            }
                            else
                            {
                                dstFileName = ctmDstListView.Items[j + 1].FileName;
                                comp = string.Compare(srcChangeFileListViewItem.FileName, dstFileName, true);
                                if (comp > 0)
                                {
                                    continue;
                                }

                                iquickSortPoint = j + 1;
                            }
                        }

                        break;

                    case EListViewSortMode.E_CATEGORY:
                        // Orders first by ExtensionComparer in OR_DESC order, then by file name
                        // when the extensions tie.
                        IComparer<CtmListViewItem> viewItemCategoryComp =
                            new ExtensionComparer(ExtensionComparer.ORDER.OR_DESC);

                        dstFileName = ctmDstListView.Items[j].FileName;

                        comp = viewItemCategoryComp.Compare(srcChangeFileListViewItem, ctmDstListView.Items[j]);
                        if (comp == 0)
                        {
                            comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                        }

                        if (comp <= 0)
                        {
                            iquickSortPoint = j;
                        }
                        else if (comp > 0)
                        {
                            if (j == ctmDstListView.Items.Count - 1)
                            {
                                iquickSortPoint = ctmDstListView.Items.Count;
                            }
                            else
                            {
                                dstFileName = ctmDstListView.Items[j + 1].FileName;
                                comp = viewItemCategoryComp.Compare(srcChangeFileListViewItem, ctmDstListView.Items[j + 1]);
                                if (comp == 0)
                                {
                                    comp = string.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                                }

                                if (comp > 0)
                                {
                                    continue;
                                }

                                iquickSortPoint = j + 1;
                            }
                        }

                        break;

                    case EListViewSortMode.E_SIZE:
                        dstFileSize = ctmDstListView.Items[j].FileSize;
                        dstFileName = ctmDstListView.Items[j].FileName;

                        // Orders by file size, with equal sizes ordered by file name.
                        if (fileSize == dstFileSize)
                        {
                            comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                            if (comp <= 0)
                            {
                                iquickSortPoint = j;
                            }
                            else if (comp > 0)
                            {
                                if (j == ctmDstListView.Items.Count - 1)
                                {
                                    iquickSortPoint = ctmDstListView.Items.Count;
                                }
                                else
                                {
                                    dstFileName = ctmDstListView.Items[j + 1].FileName;
                                    comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                                    if (comp > 0)
                                    {
                                        continue;
                                    }

                                    iquickSortPoint = j + 1;
                                }
                            }
                        }
                        else if (fileSize < dstFileSize)
                        {
                            iquickSortPoint = j;
                        }
                        else if (fileSize > dstFileSize)
                        {
                            if (j == ctmDstListView.Items.Count - 1)
                            {
                                iquickSortPoint = ctmDstListView.Items.Count;
                            }
                            else
                            {
                                dstFileSize = ctmDstListView.Items[j + 1].FileSize;
                                if (fileSize == dstFileSize)
                                {
                                    dstFileName = ctmDstListView.Items[j].FileName;
                                    comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                                    if (comp <= 0)
                                    {
                                        iquickSortPoint = j + 1;
                                    }
                                    else if (comp > 0)
                                    {
                                        if (j == ctmDstListView.Items.Count - 1)
                                        {
                                            iquickSortPoint = ctmDstListView.Items.Count;
                                        }
                                        else
                                        {
                                            dstFileName = ctmDstListView.Items[j + 1].FileName;
                                            comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                                            if (comp > 0)
                                            {
                                                continue;
                                            }

                                            iquickSortPoint = j + 1;
                                        }
                                    }
                                }
                                else
                                {
                                    if (fileSize >= dstFileSize)
                                    {
                                        continue;
                                    }

                                    iquickSortPoint = j + 1;
                                }
                            }
                        }

                        break;

                    case EListViewSortMode.E_DATE:
                        if (ctmDstListView.Items[j].imageFileInfoItem.imageFileInfo.FileType ==
                            FileIOManager.EmFileType.FOVb)
                        {
                            dstDate = FileIOManager.FileIOPhotoInfo.GetPhotoInfoShootingDate(ctmDstListView.Items[j]
                                .imageFileInfoItem.imageFileInfo.x3fDataList[0]);
                        }
                        else
                        {
                            dstDate = ctmDstListView.Items[j].Date;
                        }

                        dstFileName = ctmDstListView.Items[j].FileName;

                        // Dates are compared as strings, ignoring case, so their text form decides
                        // the order. Equal dates fall back to the file name.
                        comp = string.Compare(shootingDate, dstDate, true);
                        if (comp == 0)
                        {
                            comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                        }

                        if (comp <= 0)
                        {
                            iquickSortPoint = j;
                        }
                        else if (comp > 0)
                        {
                            if (j == ctmDstListView.Items.Count - 1)
                            {
                                iquickSortPoint = ctmDstListView.Items.Count;
                            }
                            else
                            {
                                if (ctmDstListView.Items[j + 1].imageFileInfoItem.imageFileInfo.FileType ==
                                    FileIOManager.EmFileType.FOVb)
                                {
                                    dstDate = FileIOManager.FileIOPhotoInfo.GetPhotoInfoShootingDate(ctmDstListView
                                        .Items[j + 1].imageFileInfoItem.imageFileInfo.x3fDataList[0]);
                                }
                                else
                                {
                                    dstDate = ctmDstListView.Items[j + 1].Date;
                                }

                                dstFileName = ctmDstListView.Items[j + 1].FileName;

                                comp = string.Compare(shootingDate, dstDate, true);
                                if (comp == 0)
                                {
                                    comp = sortCompare.Compare(srcChangeFileListViewItem.FileName, dstFileName);
                                }

                                if (comp > 0)
                                {
                                    continue;
                                }

                                iquickSortPoint = j + 1;
                            }
                        }

                        break;

                    case EListViewSortMode.E_RATE:
                        dstRate = ctmDstListView.Items[j].RatingNo;

                        // Orders by RatingNo only; items with equal ratings go before the first
                        // equal entry.
                        comp = srcChangeFileListViewItem.RatingNo.CompareTo(dstRate);
                        if (comp <= 0)
                        {
                            iquickSortPoint = j;
                        }
                        else if (comp > 0)
                        {
                            if (j == ctmDstListView.Items.Count - 1)
                            {
                                iquickSortPoint = ctmDstListView.Items.Count;
                            }
                            else
                            {
                                dstRate = ctmDstListView.Items[j + 1].RatingNo;

                                comp = srcChangeFileListViewItem.RatingNo.CompareTo(dstRate);
                                if (comp > 0)
                                {
                                    continue;
                                }

                                iquickSortPoint = j + 1;
                            }
                        }

                        break;

                    case EListViewSortMode.E_LABEL:
                        dstLabel = ctmDstListView.Items[j].LabeleColorNo;

                        comp = srcChangeFileListViewItem.LabeleColorNo.CompareTo(dstLabel);
                        if (comp <= 0)
                        {
                            iquickSortPoint = j;
                        }
                        else if (comp > 0)
                        {
                            if (j == ctmDstListView.Items.Count - 1)
                            {
                                iquickSortPoint = ctmDstListView.Items.Count;
                            }
                            else
                            {
                                dstLabel = ctmDstListView.Items[j + 1].LabeleColorNo;

                                comp = srcChangeFileListViewItem.LabeleColorNo.CompareTo(dstLabel);
                                if (comp > 0)
                                {
                                    continue;
                                }

                                iquickSortPoint = j + 1;
                            }
                        }

                        break;
                }

                // The check is skipped by every continue, so the loop ends only on a pass that set
                // a position or kept an earlier one.
                if (iquickSortPoint != -1)
                {
                    break;
                }
            }

            if (iquickSortPoint != -1)
            {
                // Nothing is inserted while the position is still -1.
                ctmDstListView.Items.Insert(iquickSortPoint, srcChangeFileListViewItem);
            }

            return;
        }

        private void watcher_Changed(object source, FileSystemEventArgs e)
        {
            // The FileInfo is built before the branch on change type, so Exists and Attributes
            // show the disk as it is when the handler runs, not when the event fired.
            FileInfo fileInfo = new FileInfo(e.FullPath);

            switch (e.ChangeType)
            {
                // Handles an entry that still exists and sits directly in the selected folder,
                // skipping the selected folder itself. If no list item has that full path as
                // FileName, the path is appended and the main window redisplays.
                case WatcherChangeTypes.Changed:
                {
                    //Update DisplayWindow List
                    if ((fileInfo.Exists)
                        && (!((SelectedNode != null)
                              && ((fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                              && (((ShellItem)SelectedNode.Tag).Path.Equals(fileInfo.FullName))))
                        && ((SelectedNode != null) && (((ShellItem)SelectedNode.Tag).Path.Equals(fileInfo.DirectoryName))))
                    {
                        MainWindow mainWindow = MainWindow.GetInstance(null);
                        bool isFind = false;
                        // This is a linear scan over every list item on each qualifying event.
                        for (int i = 0; i < mainWindow.getCtmListView.Items.Count; i++)
                        {
                            if (mainWindow.getCtmListView.Items[i].FileName.Equals(e.FullPath))
                            {
                                isFind = true;
                                break;
                            }
                        }

                        //preventing the same data from being inserted
                        if (isFind)
                        {
                            // This break leaves the switch, not the for loop, so a path already
                            // listed is not inserted a second time.
                            break;
                        }

                        mainWindow.getCtmListView.SuspendLayout();
                        mainWindow.getCtmListView.Items.Insert(mainWindow.getCtmListView.Items.Count, e.FullPath);
                        mainWindow.folderRedisplayProvisional();
                        mainWindow.getCtmListView.ResumeLayout();
                    }

                    break;
                }

                // A new directory is added under its parent node, but only if that parent is
                // currently visible in the tree.
                case WatcherChangeTypes.Created:
                    //If the IsFolder is changed to created, append the specified node onto folder tree
                    if (fileInfo.Exists)
                    {
                        //If The infoFile that is updated is folder
                        if ((fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            appendSpecifiedNode(e.FullPath);
                        }
                        else
                        {
                            //If SelectedNode is not stored in folder and not null
                            if (SelectedNode != null)
                            {
                                ((ShellItem)SelectedNode.Tag).Path.Equals(fileInfo.DirectoryName);
                            }
                        }
                    }

                    break;

                // A deleted path no longer exists on disk, so only its name is used here. A path
                // with no extension goes through folder removal; anything else is treated as a
                // file.
                case WatcherChangeTypes.Deleted:
                    // 2013.11.04 ファイルフィルタを行っていないととても重すぎて遅くなるため
                    // 拡張子がない場合はフォルダと判定し処理を行う
                    if (fileInfo.Extension.Length == 0)
                    {
                        //If the IsFolder is changed to removed, delete the specified node from folder tree

                        deleteSpecifiedNode(e.FullPath);
                    }
                    else
                    {
                        //File delete
                        //Deleting the file( .jpg .png Etc ) in the folder that Display the view
                        if (SelectedNode != null)
                        {
                            // Files are reconciled only when they were in the selected folder,
                            // because that folder is what the list view shows.
                            if (((ShellItem)SelectedNode.Tag).Path.Equals(fileInfo.DirectoryName))
                            {
                                MainWindow mainWindow = MainWindow.GetInstance(null);

                                //Automatic update
                                mainWindow.getCtmListView.SuspendLayout();
                                // The scan runs from the end, so removing item i-1 never shifts an
                                // index still to be visited. Example: with 3 items it checks 2, 1,
                                // 0. Every listed file now missing from disk is dropped, not just
                                // e.FullPath.
                                for (int i = mainWindow.getCtmListView.Items.Count; 0 < i; i--)
                                {
                                    if (File.Exists(mainWindow.getCtmListView.Items[i - 1].FileName) == false)
                                        mainWindow.getCtmListView.Items.Remove(mainWindow.getCtmListView.Items[i - 1]);
                                }

                                mainWindow.getCtmListView.ResumeLayout();

                                ((System.Windows.Forms.Control)mainWindow.getCtmListView).Update();
                            }
                        }
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Watcher errors are swallowed, and no refresh or rebuild follows.
        /// </summary>
        private void watcher_Error(object source, ErrorEventArgs e)
        {
            return;
        }

        /// <summary>
        /// A rename whose new path no longer exists when this runs is ignored.
        /// </summary>
        private void watcher_Renamed(object source, RenamedEventArgs e)
        {
            FileInfo fileInfo = new FileInfo(e.FullPath);

            if (fileInfo.Exists)
            {
                if ((fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    //Remove and add folder
                    deleteSpecifiedNode(e.OldFullPath);
                    // The old node is removed before the new one is added, so at no point do both
                    // names appear under the parent.
                    appendSpecifiedNode(e.FullPath);
                }
                else
                {
                    //Now Updated Tree List
                    if (SelectedNode != null)
                    {
                        if (((ShellItem)SelectedNode.Tag).Path.Equals(fileInfo.DirectoryName))
                        {
                            // The last refreshed folder is cleared after each refresh, so every
                            // rename of a file in the selected folder refreshes the list.
                            if (m_LastUpdatePath != fileInfo.DirectoryName)
                            {
                                // m_LastUpdatePath is set just for the duration of updateListView.
                                // The guard therefore stops only a nested call for the same folder
                                // that arrives while that refresh is still running.
                                m_LastUpdatePath = fileInfo.DirectoryName;
                                MainWindow mainWindow = MainWindow.GetInstance(null);
                                mainWindow.updateListView();
                                m_LastUpdatePath = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Top-level nodes cannot enter edit mode, and OnAfterLabelEdit refuses them a second time.
        /// </summary>
        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            if (e.Node.Parent == null)
            {
                e.CancelEdit = true;
            }

            base.OnBeforeLabelEdit(e);
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            // Relies on watcher having been created by an earlier selection or expansion. The
            // Renamed handler is detached for the whole edit and reattached at the end whichever
            // way the edit ends, so exactly one subscription remains.
            DisableWatcher();
            watcher.Renamed -= watcher_Renamed;

            // The edit starts as accepted, and each failed check below cancels it.
            e.CancelEdit = false;

            // ファイル名に使用禁止文字か、
            if (e.Label == null)
            {
                // Label is null when the user leaves edit mode without changing the text.
                e.CancelEdit = true;
            }
            else if (e.Label.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) != -1)
            {
                e.CancelEdit = true;
            }
            // ルートフォルダかを判定します。
            else if (e.Node.Parent == null)
            {
                // ルートフォルダは編集不可とします。
                e.CancelEdit = true;
            }
            else
            {
                // 既存フォルダと同一か。
                foreach (TreeNode tn in e.Node.Parent.Nodes)
                {
                    // Sibling names are compared with ==, so a name that differs only in case is
                    // allowed here.
                    if ((tn != e.Node) && (tn.Text == e.Label))
                    {
                        e.CancelEdit = true;
                        break;
                    }
                }
            }

            if (e.CancelEdit == false)
            {
                ShellItem shItem = (ShellItem)e.Node.Tag;
                // A node whose folder is already gone is not renamed.
                if (Directory.Exists(shItem.Path) == false)
                {
                    e.CancelEdit = true;
                }
                else
                {
                    // 旧ディレクトリ名・取得
                    string oldpath = shItem.Path.TrimEnd(shItem.DisplayName.ToCharArray());
                    // TrimEnd drops trailing characters found in the display name, which leaves
                    // the parent path with its separator. Example: "D:\Pics\2020" with display
                    // name "2020" becomes "D:\Pics\", and the new path is that plus the label.
                    if (oldpath.CompareTo(shItem.Path) == 0)
                    {
                        //path only volume letter such as "C:\"
                        e.CancelEdit = true;
                    }
                    else if (shItem.Path == (oldpath + e.Label))
                    {
                        //No need to rename
                        e.CancelEdit = true;
                    }
                    else
                    {
                        try
                        {
                            // ディレクトリ名・変更
                            Directory.Move(shItem.Path, oldpath + e.Label);

                            // From here the watcher looks at the renamed folder's parent instead
                            // of the drive root.
                            watcher.Path = oldpath;

                            if (Directory.Exists(oldpath)) //For protection of pathing process happened
                            {
                                // Later code that reads m_Node now works on the parent of the
                                // renamed node.
                                m_Node = e.Node.Parent;
                            }
                            // Subscribers read the new full path from m_strRenamePath.
                            CallRenameNode(oldpath + e.Label);
                        }
                        catch
                        {
                            // Any failure in the move or the follow-up calls cancels the edit, so
                            // the node keeps its old text.
                            e.CancelEdit = true;
                        }

                        if (e.CancelEdit == false)
                        {
                            // The node is collapsed because its loaded children still carry
                            // ShellItems with the old path. The next expansion rebuilds them from
                            // the new one.
                            if (e.Node.IsExpanded)
                            {
                                e.Node.Collapse();
                            }

                            TreeNode parentNode = e.Node.Parent;
                            // The node keeps its position among its siblings. The sorted list is
                            // used only to find the ShellItem for the new path, whose data then
                            // replaces the node's Text, icons and Tag.
                            int index = parentNode.Nodes.IndexOf(e.Node);
                            ShellItem shParentItem = (ShellItem)parentNode.Tag;

                            ArrayList list = shParentItem.GetSubFolders();

                            // ドライブリストは並び替える
                            if (string.IsNullOrEmpty(shParentItem.Path) == false && 1 <= parentNode.Level &&
                                string.IsNullOrEmpty(Path.GetPathRoot(shParentItem.Path)) == false)
                            {
                                shParentItem.sortFolderArray(ref list);
                            }

                            foreach (ShellItem subItem in list)
                            {
                                if (subItem.Path == (oldpath + e.Label))
                                {
                                    parentNode.Nodes[index].Text = subItem.DisplayName;
                                    parentNode.Nodes[index].ImageIndex = subItem.IconIndex;
                                    parentNode.Nodes[index].SelectedImageIndex = subItem.IconIndex;
                                    parentNode.Nodes[index].Tag = subItem;
                                    parentNode.Nodes[index].ForeColor = Color.WhiteSmoke;

                                    if (subItem.HasSubFolder)
                                    {
                                        bool isSearchSubFolder =
                                            subItem.judgeSearchSubFolder(parentNode.Nodes[index].Text,
                                                parentNode.Nodes[index].ImageIndex);
                                        if (isSearchSubFolder)
                                        {
                                            bool hasSubFolder = subItem.HasChildren();
                                            if (hasSubFolder == false)
                                            {
                                                subItem.HasSubFolder = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Base handling and the scroll notice run for accepted and cancelled edits alike.
            base.OnAfterLabelEdit(e);
            CallChangeScrollView();
            // This reattaches the handler that was removed at the start of the method.
            watcher.Renamed += watcher_Renamed;
            EnableWatcher();
        }

        // キーが伏せられたとき
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // F2キーが伏せられたとき
            if ((e.KeyCode == Keys.F2) && (SelectedNode != null) && (LabelEdit == true))
            {
                // 選択しているノードを編集可能にします。
                SelectedNode.BeginEdit();
            }

            // F2 starts editing only when LabelEdit is on and a node is selected;
            // OnBeforeLabelEdit may still refuse it.
            base.OnKeyUp(e);
        }

        // マウスボタンが伏せられたとき
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Every button reaches the base class before the hit test: Mono's TreeView selects
            // the clicked node (AfterSelect) from its MouseUp.
            base.OnMouseUp(e);
            // 右マウスボタンのとき
            if (e.Button == MouseButtons.Right)
            {
                // 右クリックされたノードを求める
                TreeNode currentNode = GetNodeAt(new Point(e.X, e.Y));
                // The old selection takes on the clicked node's background before the selection
                // moves to the clicked node.
                if (currentNode != null && SelectedNode != null)
                {
                    SelectedNode.BackColor = currentNode.BackColor;
                    SelectedNode = currentNode;
                }
            }
        }

        /// <summary>
        /// Returns true when the path has the Archive or Compressed attribute. File.GetAttributes
        /// throws for a missing path, so callers check File.Exists first.
        /// </summary>
        private bool checkFileAttributes(string path)
        {
            bool ret = false;
            FileAttributes fileAttrib = File.GetAttributes(path);

            if ((fileAttrib & FileAttributes.Archive) == FileAttributes.Archive)
            {
                ret = true;
            }

            if ((fileAttrib & FileAttributes.Compressed) == FileAttributes.Compressed)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Counts the rows the tree can show: every top-level node, plus the children of expanded
        /// nodes, recursively. Example: 2 roots, one expanded with 3 children, one of those
        /// expanded with 2, gives 2+3+2 = 7.
        /// </summary>
        public int GetVisibleNodeCount()
        {
            int nodeCount = 0;
            if (Nodes != null)
            {
                nodeCount += Nodes.Count;
                foreach (TreeNode node in Nodes)
                {
                    nodeCount += GetVisibleChildNodeCount(node);
                }
            }

            return nodeCount;
        }

        private int GetVisibleChildNodeCount(TreeNode node)
        {
            int nodeCount = 0;
            if (node.IsExpanded)
            {
                nodeCount += node.Nodes.Count;
                foreach (TreeNode childNode in node.Nodes)
                {
                    nodeCount += GetVisibleChildNodeCount(childNode);
                }
            }

            return nodeCount;
        }

        //DragAndDrop-------------------
        public void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            // The drop clears the highlight first, then builds a shell copy or move into the
            // folder under the pointer. It returns without acting when the pointer is not over a
            // node or no paths were dropped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (m_OldNode != null)
                {
                    m_OldNode.BackColor = m_defaultColor;
                }

                m_OldNode = null;

                string[] fromDirName = ((string[])e.Data.GetData(DataFormats.FileDrop, false));

                Point cp = PointToClient(new Point(e.X, e.Y));
                TreeNode tn = GetNodeAt(cp.X, cp.Y);
                if (tn == null)
                {
                    return;
                }

                if (fromDirName.Length == 0)
                {
                    return;
                }

                string todir = "";

                foreach (string dir in fromDirName)
                {
                    // SHFileOperation takes several paths in one string, each ended by a NUL, with
                    // an extra NUL closing the list. Example: "a" and "b" become "a\0b\0\0".
                    todir += dir + "\0";
                }

                todir += "\0";

                ShellItem shToItem = (ShellItem)tn.Tag;
                tn.BackColor = m_defaultColor;

                //Folder Move
                LanveNor.Common.LanveNorUtility.SHFILEOPSTRUCT option =
                    new LanveNor.Common.LanveNorUtility.SHFILEOPSTRUCT();
                // No owner window is given to the shell operation.
                option.hwnd = IntPtr.Zero; //For using in MainWindow
                // The effect left by the last DragOver decides between moving and copying.
                if (e.Effect == DragDropEffects.Move)
                {
                    option.wFunc = FOFunc.FO_MOVE;
                }
                else
                {
                    option.wFunc = FOFunc.FO_COPY;
                }

                option.pFrom = todir;
                option.pTo = shToItem.Path;
                // FOF_NOCONFIRMMKDIR lets the shell create any needed directories without asking.
                option.fFlags = FOFlags.FOF_NOCONFIRMMKDIR;
                option.fAnyOperationsAborted = false;
                option.hNameMappings = IntPtr.Zero;
                option.lpszProgressTitle = "Hello";
                LanveNorUtility.SHFileOperation(ref option);
            }
        }

        /// <summary>
        /// KeyState bit 4 is Shift and bit 8 is Ctrl, and a value of exactly 1 means only the left
        /// button is down. Other combinations leave e.Effect as it was; DragOver sets it again on
        /// every move anyway.
        /// </summary>
        public void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //Moving is Shift Button Down
                if ((e.KeyState & 4) > 0)
                {
                    //Move
                    e.Effect = DragDropEffects.Move;
                }
                //Copy is Control Button Down
                else if ((e.KeyState == 1) || ((e.KeyState & 8) > 0))
                {
                    //Copy
                    e.Effect = DragDropEffects.Copy;
                }
            }
        }

        /// <summary>
        /// Runs on every pointer move over the control. It decides the allowed effect for the node
        /// under the pointer and moves the highlight to that node.
        /// </summary>
        public void treeView1_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                Point cp = PointToClient(new Point(e.X, e.Y));

                TreeNode tn = GetNodeAt(cp.X, cp.Y);
                if (tn == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                // Nodes with one of these icon indexes, or with no path, refuse drops. They are
                // still highlighted below.
                if ((((ShellItem)tn.Tag).IconIndex == 9) || (((ShellItem)tn.Tag).IconIndex == 11) ||
                    (((ShellItem)tn.Tag).IconIndex == 13) || (((ShellItem)tn.Tag).IconIndex == 14) ||
                    (((ShellItem)tn.Tag).IconIndex == 17) || (((ShellItem)tn.Tag).IconIndex == 19) ||
                    (((ShellItem)tn.Tag).IconIndex == 20) || (((ShellItem)tn.Tag).IconIndex == 21) ||
                    (((ShellItem)tn.Tag).Path == null) || (((ShellItem)tn.Tag).Path == ""))
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    string[] fromDirName = ((string[])e.Data.GetData(DataFormats.FileDrop, false));
                    if (fromDirName.Length == 0)
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else
                    {
                        // Only the first dragged path is checked. Example: "C:\a\x.jpg" dragged
                        // onto "C:\b" defaults to Move, and onto "D:\b" defaults to Copy.
                        if (Path.GetPathRoot(fromDirName[0]) == Path.GetPathRoot(((ShellItem)tn.Tag).Path))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.Copy;
                        }

                        // Shift is checked before Ctrl, so holding both forces Move.
                        if ((e.KeyState & 4) == 4)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else if ((e.KeyState & 8) == 8)
                        {
                            e.Effect = DragDropEffects.Copy;
                        }
                    }
                }

                //Reset background color each point
                if (m_OldPoint != cp)
                {
                    // The node at the previous client point loses its highlight only when the
                    // pointer point has changed, so hovering in place does not flicker.
                    TreeNode tnOld = GetNodeAt(m_OldPoint.X, m_OldPoint.Y);
                    if (tnOld != null)
                    {
                        tnOld.BackColor = m_defaultColor;
                    }
                    m_OldPoint = cp;
                }

                tn.BackColor = m_HighlightColor;

                // m_OldNode loses its highlight when its text differs from the node under the
                // pointer.
                if ((m_OldNode == null) || (!m_OldNode.Text.Equals(tn.Text)))
                {
                    // マウスのある場所のTreeNodeを選択する
                    if ((tn != null) && (m_OldNode != null))
                    {
                        m_OldNode.BackColor = m_defaultColor;
                    }
                }
            }
        }

        public void treeView1_DragLeave(object sender, EventArgs e)
        {
            // Only the node at the last recorded drag point is reset. Nodes highlighted at earlier
            // points were already cleared by DragOver.
            TreeNode tnOld = GetNodeAt(m_OldPoint.X, m_OldPoint.Y);
            if (tnOld != null)
            {
                tnOld.BackColor = m_defaultColor;
            }
        }

        //DragAndDrop-------------------

        private bool beforeExpandSubChecker()
        {
            // Returns true when the node's child count differs from the number of entries in its
            // folder. Example: 3 nodes and 4 subfolders gives true. A folder that no longer exists
            // gives false.
            ShellItem shItem = (ShellItem)m_Node.Tag;

            // ディレクトリ以下を全てツリーに表示
            ArrayList list = null;
            if (Directory.Exists(shItem.Path))
            {
                list = shItem.GetSubFolders();
                // ドライブリストは並び替える
                if (string.IsNullOrEmpty(shItem.Path) == false && 1 <= m_Node.Level &&
                    string.IsNullOrEmpty(Path.GetPathRoot(shItem.Path)) == false)
                {
                    shItem.sortFolderArray(ref list);
                }
            }

            if ((list != null) && (m_Node.Nodes.Count != list.Count))
                return true;

            return false;
        }

        public bool ShowVScroll
        {
            get
            {
                SCROLLINFO info = VerticalScrollInfo;
                // Example: with 10 fully visible rows and 12 countable nodes, this is true,
                // provided the scroll range is above 0.
                return (0 < info.nMax) && (VisibleCount < GetVisibleNodeCount());
            }
        }

        public SCROLLINFO VerticalScrollInfo
        {
            get
            {
                // Refreshes m_SCInfoV from Win32 using the cbSize and fMask set in the
                // constructor, and returns a copy of the struct.
                GetScrollInfo(Handle, (int)ScrollBarDirection.SB_VERT, ref m_SCInfoV);
                return m_SCInfoV;
            }
            set
            {
                // The given value replaces cbSize and fMask too, so it should come from the
                // getter. Redraw is passed as 0, and BeginUpdate and EndUpdate surround the call.
                m_SCInfoV = value;
                BeginUpdate();
                SetScrollInfo(Handle, (int)ScrollBarDirection.SB_VERT, ref m_SCInfoV, 0);
                EndUpdate();
            }
        }

        public bool ShowHScroll
        {
            get
            {
                SCROLLINFO info = HorizontalScrollInfo;
                // The result is true only when nMax is non-zero and nPage is above 0. Example:
                // nMax 300 with nPage 200 gives true, while nMax 0 gives false whatever the page
                // is.
                if (info.nMax == 0)
                {
                    info.nPage = (0);
                }
                else if (info.nPage == 0)
                {
                    info.nMax = (0);
                }

                return (0 < info.nPage);
            }
        }

        public SCROLLINFO HorizontalScrollInfo
        {
            get
            {
                GetScrollInfo(Handle, (int)ScrollBarDirection.SB_HORZ, ref m_SCInfoH);
                return m_SCInfoH;
            }
            set
            {
                m_SCInfoH = value;
                BeginUpdate();
                SetScrollInfo(Handle, (int)ScrollBarDirection.SB_HORZ, ref m_SCInfoH, 0);
                EndUpdate();
            }
        }

        public delegate void ChangeRenameHandler();
        
        /// <summary>
        /// Raised through CallRenameNode after a folder has been renamed on disk.
        /// </summary>
        public event ChangeRenameHandler RenameNode;

        public delegate void ChangeScrollValueHandler();

        /// <summary>
        /// Raised by OnAfterExpand before the base expansion runs.
        /// </summary>
        public event ChangeScrollValueHandler ChangeScrollValue;

        public delegate void ChangeScrollViewHandler();

        /// <summary>
        /// Raised through CallChangeScrollView after wheel scrolling, selection, expansion,
        /// collapse and label edits.
        /// </summary>
        public event ChangeScrollViewHandler ChangeScrollView;

        /// <summary>
        /// ツリービューのスクロールの変化を親フォームに通知するイベント通知メソッド
        /// </summary>
        public void CallChangeScrollView()
        {
            // With no subscriber this does nothing.
            if (ChangeScrollView != null)
            {
                ChangeScrollView();
            }
        }

        /// <summary>
        /// Holds the path from the last CallRenameNode that had a subscriber; it keeps its value
        /// between renames.
        /// </summary>
        public string m_strRenamePath { get; set; } = null;

        public void CallRenameNode(string newPath)
        {
            if (RenameNode != null)
            {
                // The path is stored before the event is raised, so handlers can read it.
                m_strRenamePath = newPath;
                RenameNode();
            }
        }

        /// <summary>
        /// Win32 scroll-bar calls used by the scroll-info properties on this control's window
        /// handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetScrollInfo", CharSet = CharSet.Auto)]
        public static extern int GetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO info);

        [DllImport("user32.dll", EntryPoint = "SetScrollInfo", CharSet = CharSet.Auto)]
        public static extern int SetScrollInfo(IntPtr hwnd, int bar, ref SCROLLINFO si, int fRedraw);

        /// <summary>
        /// Values of the Win32 SIF flags used in SCROLLINFO.fMask.
        /// </summary>
        public enum ScrollInfoMask
        {
            SIF_RANGE = 0x0001,
            SIF_PAGE = 0x0002,
            SIF_POS = 0x0004,
            SIF_DISABLENOSCROLL = 0x0008,
            SIF_TRACKPOS = 0x0010,
            /// <summary>
            /// SIF_ALL leaves out SIF_DISABLENOSCROLL.
            /// </summary>
            SIF_ALL = SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS,
        }

        /// <summary>
        /// Values of the Win32 scroll-bar selectors passed as fnBar.
        /// </summary>
        public enum ScrollBarDirection
        {
            SB_HORZ = 0,
            SB_VERT = 1,
            SB_CTL = 2,
            SB_BOTH = 3
        }

        /// <summary>
        /// Mirrors the Win32 SCROLLINFO layout field for field, so the order of the fields must not
        /// change. cbSize must hold this struct's marshalled size.
        /// </summary>
        public struct SCROLLINFO
        {
            public uint cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }

        /// <summary>
        /// The single live watcher. It is replaced on every selection and expansion, and the same
        /// instance is handed to LanveNorUtility.Watcher.
        /// </summary>
        FileSystemWatcher watcher;

        /// <summary>
        /// The node being expanded or refreshed, read by beforeExpandSub, beforeExpandSubRepair and
        /// beforeExpandSubChecker. A successful rename sets it to the renamed node's parent.
        /// </summary>
        private TreeNode m_Node;

        /// <summary>
        /// A FullPath that beforeExpandSub selects again when it rebuilds a node with that path.
        /// </summary>
        private string m_SelectedNodeTemp;
        /// <summary>
        /// Non-null only while watcher_Renamed is inside updateListView.
        /// </summary>
        private string m_LastUpdatePath;

        //ドラック＆ドロップ用--------
        private TreeNode m_OldNode;

        //背景色保存用--------
        private Color m_defaultColor;
        /// <summary>
        /// The background drawn on the node under the pointer during a drag.
        /// </summary>
        private Color m_HighlightColor = Color.FromArgb(51, 153, 255);

        //DragEnter用--------
        private Point m_OldPoint;

        //スクロールバー取得用--------
        private SCROLLINFO m_SCInfoH;
        /// <summary>
        /// Reused buffers for GetScrollInfo, whose cbSize and fMask are set once in the
        /// constructor.
        /// </summary>
        private SCROLLINFO m_SCInfoV;

        /// <summary>
        /// Shows the given dialog modally and returns the button the user chose.
        /// </summary>
        System.Windows.Forms.DialogResult messageBoxDialogWarningSingularDisplay(MessageBoxDialogWarningSingular messageBoxDialogWarningSingular)
        {
            return messageBoxDialogWarningSingular.ShowDialog();
        }

        /// <summary>
        /// Its signature matches messageBoxDialogWarningSingularDisplay, so that method can be
        /// wrapped and invoked through a delegate.
        /// </summary>
        delegate System.Windows.Forms.DialogResult messageBoxDialogWarningSingularDelegate(MessageBoxDialogWarningSingular messageBoxDialogWarningSingular);
    }
}
