using System;
using System.IO;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// The folder tree of the browse window and of the multi-frame editor: holds the tree
    /// (CtmTreeViewWnd, nodes of ShellItem from the desktop down), builds its root, finds and
    /// selects a folder given by path or by node path, follows drives that come and go, and
    /// keeps the tree's scroll position.
    /// </summary>
    public class CtmTreeView : UserControl
    {
        public CtmTreeViewWnd treeWnd;

        /// <summary>The shell has one desktop (ShellItem makes it once): every tree shows that item.</summary>
        private static ShellItem s_desktop;

        public CtmTreeView()
        {
            treeWnd = new CtmTreeViewWnd();
            treeWnd.Dock = DockStyle.Fill;
            treeWnd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            Controls.Add(treeWnd);
            treeWnd.ChangeScrollView += treeWnd_ChangeScrollView;
        }

        /// <summary>
        /// Builds the root node (the desktop) and opens it one level.
        /// </summary>
        public void initCtmTreeView()
        {
            treeWnd.BeginUpdate();
            treeWnd.Nodes.Clear();
            ShellItem desktop = s_desktop ?? (s_desktop = new ShellItem());
            TreeNode root = createNode(desktop);
            treeWnd.Nodes.Add(root);
            treeWnd.EndUpdate();
            root.Expand();
        }

        private static TreeNode createNode(ShellItem item)
        {
            TreeNode node = new TreeNode(item.DisplayName);
            node.Tag = item;
            node.ImageIndex = item.IconIndex;
            node.SelectedImageIndex = item.IconIndex;
            node.ForeColor = System.Drawing.Color.WhiteSmoke;
            if (item.IsFolder && item.HasSubFolder)
            {
                // Children are read when the node is opened (CtmTreeViewWnd.OnBeforeExpand).
                node.Nodes.Add("Dummy");
            }
            return node;
        }

        /// <summary>Folder of the selected node ("" when none).</summary>
        public string CtmGetSelectdDirectory()
        {
            TreeNode node = treeWnd.SelectedNode;
            ShellItem item = (node == null) ? null : node.Tag as ShellItem;
            return (item == null || item.Path == null) ? "" : item.Path;
        }

        /// <summary>
        /// Opens the tree down to folder path and selects it. Returns with the nearest folder on
        /// the way selected when the rest of the path is not in the tree.
        /// </summary>
        public void setTreeViewTargetPath(string path)
        {
            if (string.IsNullOrEmpty(path) || treeWnd.Nodes.Count == 0) return;
            string target = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            TreeNode found = findByPath(treeWnd.Nodes[0], target);
            if (found != null)
            {
                treeWnd.SelectedNode = found;
                found.EnsureVisible();
            }
        }

        private TreeNode findByPath(TreeNode start, string target)
        {
            TreeNode node = start;
            TreeNode best = null;
            while (node != null)
            {
                ShellItem item = node.Tag as ShellItem;
                string p = (item == null || item.Path == null) ? "" : item.Path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                if (p.Length > 0 && string.Equals(p, target, StringComparison.OrdinalIgnoreCase))
                {
                    return node;
                }
                if (p.Length > 0 && isUnder(target, p)) best = node;
                if (!node.IsExpanded) node.Expand();
                TreeNode next = null;
                foreach (TreeNode child in node.Nodes)
                {
                    ShellItem ci = child.Tag as ShellItem;
                    if (ci == null || string.IsNullOrEmpty(ci.Path)) continue;
                    string cp = ci.Path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    if (string.Equals(cp, target, StringComparison.OrdinalIgnoreCase) || isUnder(target, cp))
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null && node == start && best == null)
                {
                    // The folder is not under the desktop's own entries: search one level deeper
                    // (the drives under "Computer" and the like).
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (!(child.Tag is ShellItem)) continue;
                        child.Expand();
                        foreach (TreeNode grand in child.Nodes)
                        {
                            ShellItem gi = grand.Tag as ShellItem;
                            if (gi == null || string.IsNullOrEmpty(gi.Path)) continue;
                            string gp = gi.Path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                            if (string.Equals(gp, target, StringComparison.OrdinalIgnoreCase) || isUnder(target, gp))
                            {
                                next = grand;
                                break;
                            }
                        }
                        if (next != null) break;
                        child.Collapse();
                    }
                }
                node = next;
            }
            return best;
        }

        private static bool isUnder(string path, string folder)
        {
            if (folder.Length == 0) return false;
            string f = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
            return path.StartsWith(f, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Selects the node whose node path (TreeNode.FullPath, as the preferences keep the last
        /// folder) is nodePath, opening the nodes on the way.
        /// </summary>
        public void setTreeViewTargetNodePath(string nodePath)
        {
            if (string.IsNullOrEmpty(nodePath) || treeWnd.Nodes.Count == 0) return;
            string[] parts = nodePath.Split(new string[] { treeWnd.PathSeparator }, StringSplitOptions.None);
            TreeNodeCollection nodes = treeWnd.Nodes;
            TreeNode found = null;
            foreach (string part in parts)
            {
                TreeNode match = null;
                foreach (TreeNode n in nodes)
                {
                    if (n.Text == part) { match = n; break; }
                }
                if (match == null) break;
                found = match;
                match.Expand();
                nodes = match.Nodes;
            }
            if (found != null)
            {
                treeWnd.SelectedNode = found;
                found.EnsureVisible();
            }
        }

        /// <summary>Selects a network folder given by its node path.</summary>
        public void setTreeViewTargetNetWorkNodePath(string nodePath)
        {
            setTreeViewTargetNodePath(nodePath);
        }

        /// <summary>Node path of the network entry under the desktop ("" when the tree has none).</summary>
        public string GetNetworkNodePath()
        {
            if (treeWnd.Nodes.Count == 0) return "";
            foreach (TreeNode n in treeWnd.Nodes[0].Nodes)
            {
                ShellItem item = n.Tag as ShellItem;
                if (item != null && item.IsFolder && string.IsNullOrEmpty(item.Path) == false && item.Path.StartsWith("\\\\"))
                {
                    return n.FullPath;
                }
            }
            return "";
        }

        /// <summary>Opens the desktop node when it is closed.</summary>
        public void IsDeskTopExpand()
        {
            if (treeWnd.Nodes.Count > 0 && !treeWnd.Nodes[0].IsExpanded)
            {
                treeWnd.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// A drive came (unitmask: one bit a drive letter, bit 0 = A): the nodes of the open
        /// folders are read again so that it shows.
        /// </summary>
        public void AddVolume(uint unitmask)
        {
            refreshExpanded();
        }

        /// <summary>A drive went away: its nodes are dropped by reading the open folders again.</summary>
        public void RemoveVolume(uint unitmask)
        {
            TreeNode sel = treeWnd.SelectedNode;
            ShellItem item = (sel == null) ? null : sel.Tag as ShellItem;
            if (item != null && !string.IsNullOrEmpty(item.Path) && !Directory.Exists(item.Path) && treeWnd.Nodes.Count > 0)
            {
                treeWnd.SelectedNode = treeWnd.Nodes[0];
            }
            refreshExpanded();
        }

        private void refreshExpanded()
        {
            if (treeWnd.Nodes.Count == 0) return;
            TreeNode root = treeWnd.Nodes[0];
            foreach (TreeNode n in root.Nodes)
            {
                if (n.IsExpanded)
                {
                    n.Collapse();
                    n.Expand();
                }
            }
            root.Collapse();
            root.Expand();
        }

        /// <summary>Largest horizontal scroll position of the tree.</summary>
        public int GetHScrollMaxValue()
        {
            return treeWnd.HorizontalScrollInfo.nMax;
        }

        /// <summary>Moves the tree's horizontal scroll to pos.</summary>
        public void treeWnd_ChangHScrollPos(int pos)
        {
            CtmTreeViewWnd.SCROLLINFO info = treeWnd.HorizontalScrollInfo;
            info.nPos = pos;
            treeWnd.HorizontalScrollInfo = info;
        }

        /// <summary>The tree's scroll view changed (opened, closed, scrolled, resized): redraw it.</summary>
        public void treeWnd_ChangeScrollView()
        {
            treeWnd.Invalidate();
        }
    }
}
