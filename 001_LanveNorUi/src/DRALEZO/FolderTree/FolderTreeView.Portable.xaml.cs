/*
 * Code-behind for a folder tree panel that turns file-system change events, clicks, right-clicks
 * and arrow keys into reloads of tree rows and a translucent selection box drawn over the selected
 * row. Most state is read from and written to the MainWindowViewModel in the main page's binding
 * context, chiefly SelectedPanel, CurrentFolder and IsReLoading, while lastSelectedNode remembers
 * the row last highlighted. File events are filtered and then queued on the UI dispatcher, where
 * ReloadItem empties the affected row and AddChildren refills expanded lazy nodes from disk.
 * Selection paths end in SelectNodeChange, which forwards a new selection to the setting manager,
 * and MoveSelectBox, which repositions or hides the box.
 */
using LanveNor.Common;
using LanveNor.Ui.Control;
using DRALEZO.FolderTree.Controls;
using DRALEZO.FolderTree.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using static System.Environment;
using Command = Microsoft.Maui.Controls.Command;

namespace DRALEZO.FolderTree;

public partial class FolderTreeView : ContentView
{
    public FolderTreeView()
    {
        InitializeComponent();

        // Runs after InitializeComponent, so the named XAML elements the handlers use already
        // exist by the time the view model's file watchers can fire.
        Initialize();
    }

    private void Initialize()
    {
        // Creating FolderTreeViewModel wires the folder settings and file watchers, so MainPage's
        // binding context must already be a MainWindowViewModel here; App_Start is called only
        // after that.
        BindingContext = new FolderTreeViewModel();

        MainProcess.I().App_Start();
    }

    /// <summary>
    /// Reloads the parent folder of a newly created Brirerel file, for example /data/jobs for
    /// /data/jobs/a, unless that folder is user-defined, a PC root or a macro directory.
    /// </summary>
    public void OnFileCreated(object sender, FileSystemEventArgs e)
    {
        string path = e.FullPath;

        // The test runs on the file's own path, so every other file type is dropped before any
        // folder lookup.
        bool bBrirerel = FileItem.IsBrirerelFile(path);
        if (bBrirerel is false) return;

        // GetDirectoryName gives null for a root path, which ends the handler.
        string? folder = Path.GetDirectoryName(path);
        if (folder is null) return;

        FileSystemItem item = FileSystemItem.FromPath(folder);

        if (FileSystemItem.IsUserDefined(item) ||
            FileSystemItem.IsPcRootDirectory(item)) return;

        if (FileSystemItem.IsMacroDirectory(item)) return;

        // Watcher callbacks may run off the UI thread, so the reload is queued on the app
        // dispatcher. IsReLoading is true only while ReloadItem runs, and the target is the tree
        // view held by the main view model rather than this instance.
        Application.Current.Dispatcher.Dispatch(() =>
        {
            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = true;
            ((FolderTreeView)((MainWindowViewModel)Application.Current.MainPage.BindingContext).treeView).ReloadItem(item, true);
            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = false;
        });
    }

    /// <summary>
    /// Applies the same filter and dispatched reload as OnFileCreated to the folder the deleted
    /// file was in.
    /// </summary>
    public void OnFileDeleted(object sender, FileSystemEventArgs e)
    {
        string path = e.FullPath;

        bool bBrirerel = FileItem.IsBrirerelFile(path);
        if (bBrirerel is false) return;

        string? folder = Path.GetDirectoryName(path);
        if (folder is null) return;

        FileSystemItem item = FileSystemItem.FromPath(folder);

        if (FileSystemItem.IsUserDefined(item) ||
            FileSystemItem.IsPcRootDirectory(item)) return;

        if (FileSystemItem.IsMacroDirectory(item)) return;

        Application.Current.Dispatcher.Dispatch(() =>
        {
            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = true;
            ((FolderTreeView)((MainWindowViewModel)Application.Current.MainPage.BindingContext).treeView).ReloadItem(item, true);
            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = false;
        });
    }

    /// <summary>
    /// Both the old and the new path must pass IsBrirerelFile. If either fails, or either has no
    /// parent folder, nothing is reloaded.
    /// </summary>
    public void OnFileRenamed(object sender, RenamedEventArgs e)
    {
        string oldFolder = String.Empty;
        string path = e.OldFullPath;

        bool bBrirerel = FileItem.IsBrirerelFile(path);
        if (bBrirerel is false) return;

        string? folder = Path.GetDirectoryName(path);
        if (folder is null) return;

        oldFolder = folder;

        string newFolder = String.Empty;
        path = e.FullPath;

        bBrirerel = FileItem.IsBrirerelFile(path);
        if (bBrirerel is false) return;

        folder = Path.GetDirectoryName(path);
        if (folder is null) return;

        newFolder = folder;

        FileSystemItem oldItem = FileSystemItem.FromPath(oldFolder);
        FileSystemItem newItem = FileSystemItem.FromPath(newFolder);
        List<FileSystemItem> list = new List<FileSystemItem>();
        list.Add(oldItem);
        list.Add(newItem);

        // A rename inside one folder is ignored: /a/x to /a/y returns here, while /a/x to /b/x
        // reloads both /a and /b. String.Compare is case-sensitive, so folder paths that differ
        // only in case count as different.
        if (String.Compare(oldFolder, newFolder) == 0) return;

        Application.Current.Dispatcher.Dispatch(() =>
        {
            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = true;
            ((FolderTreeView)((MainWindowViewModel)Application.Current.MainPage.BindingContext).treeView).ReloadItem(list, true);
            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = false;
        });
    }

    /// <summary>
    /// Volume events are only written to the debug output.
    /// </summary>
    private void OnVolumeUnmounted(object sender, FileSystemEventArgs e)
    {
        Debug.WriteLine($"<FolderTree> OnVolumeUnmounted :  {e.FullPath}");
    }

    private void OnVolumeRenamed(object sender, RenamedEventArgs e)
    {
        Debug.WriteLine($"<FolderTree> OnVolumeRenamed :  {e.OldFullPath} {e.FullPath}");
    }

    /// <summary>
    /// Shows the panel and re-selects the item that the main view model maps to CurrentFolder.
    /// </summary>
    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsPanelVisible = true;

        OnSelectedItemChanged(((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).CurrentFolder));
    }

    /// <summary>
    /// Only row views are handled. When a panel is selected, the current folder is re-selected
    /// first. If the selected panel equals that folder, lastSelectedNode is cleared; otherwise the
    /// clicked row becomes lastSelectedNode. Either way the row is then passed to SelectNodeChange.
    /// </summary>
    public void RightClick(object sender)
    {
        if (sender is not TreeViewNodeView view) return;

        if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel is not null)
        {
            FileSystemItem item = FileSystemItem.FromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).CurrentFolder);

            OnSelectedItemChanged(item);

            if (FileSystemItem.Compare(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel, item) is true)
            {
                lastSelectedNode = null;
                SelectNodeChange(view);
                return;
            }
        }

        lastSelectedNode = view;
        SelectNodeChange(view);
    }

    /// <summary>
    /// Picks the row used for Left by cases on the item's row. Not found moves up through
    /// SelectBelow with bCheck. A collapsed folder with children is expanded and the row before it
    /// is chosen. Every other case goes through plain SelectBelow.
    /// </summary>
    private void SelectAbove(FileSystemItem item)
    {
        if (CollectionItemSource is null || CollectionItemSource.Count < 1) return;

        var resultItem = CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item, null);
        var lastItem = CollectionItemSource.Last();

        // Non-folder items, and rows that are not last and are leaves or already expanded, step to
        // the next row.
        if (item.IsDirectory is false ||
            (resultItem is not null && resultItem != lastItem && resultItem.HasChildren is false) ||
            (resultItem is not null && resultItem != lastItem && resultItem.IsExpanded is true))
        {
            SelectBelow(item);
        }
        else if (resultItem is null)
        {
            // With bCheck, SelectBelow takes the row before the item's position, or the first row.
            SelectBelow(item, true);
        }
        else if (resultItem == lastItem)
        {
            // On the last row there is no next row, so SelectBelow keeps lastSelectedNode as it
            // is.
            SelectBelow(item);
        }
        else if (resultItem is not null && resultItem != lastItem && resultItem.HasChildren is true && resultItem.IsExpanded is false)
        {
            // At index 0 the folder is expanded but no row is chosen.
            resultItem.IsExpanded = true;

            int index = CollectionItemSource.IndexOf(resultItem);

            if (index > 0)
            {
                lastSelectedNode = CollectionItemSource[index - 1];
                SelectNodeChange(CollectionItemSource[index - 1]);
                MoveSelectBox();
            }
        }

        // Whatever branch ran, the highlight is then synced to the row for SelectedPanel, and the
        // box is hidden when no row shows it.
        resultItem = CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel, null);

        if (resultItem is null)
        {
            DeselectItem();
        }
        else
        {
            SelectNodeChange(resultItem);
        }
    }

    /// <summary>
    /// Moves lastSelectedNode one row down, or one row up with bCheck. With 5 rows and the item at
    /// index 2, the result is row 3, or row 1 with bCheck. At index 4 without bCheck the node is
    /// unchanged, and at index 0 with bCheck it stays row 0.
    /// </summary>
    private void SelectBelow(FileSystemItem item, bool bCheck = false)
    {
        if (CollectionItemSource is null || CollectionItemSource.Count < 1) return;

        // If no row matches, IndexOf is passed null. When that reports -1, both branches land on
        // row 0: -1 + 1 without bCheck, and the clamp with bCheck.
        int index = CollectionItemSource.IndexOf(CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item, null));

        if (bCheck is true)
        {
            lastSelectedNode = CollectionItemSource[index >= 1 ? index - 1 : 0];
        }
        else if (index < CollectionItemSource.Count - 1)
        {
            lastSelectedNode = CollectionItemSource[index + 1];
        }

        SelectNodeChange(lastSelectedNode);
        MoveSelectBox();

        // When SelectedPanel differs from the item for SelectedItemStatus, Enter is rebound for
        // ordinary rows (not macro folders or Brirerel files). It becomes the
        // TapGestureRecognizer_USTapped command when USDialPadHome_Screen is set, and a command
        // that does nothing otherwise.
        FileSystemItem item1 = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel;
        FileSystemItem item2 = FileSystemItem.FromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedItemStatus);
        if (FileSystemItem.Compare(item1, item2) is false)
        {
            if (lastSelectedNode is not null && FileSystemItem.IsMacroDirectory(lastSelectedNode.FileSystemItem) is false && FileItem.IsBrirerelFile(lastSelectedNode.FileSystemItem.FullPath) is false)
            {
                Command command = TapGestureRecognizer_USTapped(null);

                if (((SettingManager)SettingManager.I()).USDialPadHome_Screen is true)
                {
                    ((MainWindowViewModel)Application.Current.MainPage.BindingContext).EnterCommand = command;
                }

                else
                {
                    Action? action = () => { };

                    command = new(action);

                    ((MainWindowViewModel)Application.Current.MainPage.BindingContext).EnterCommand = command;
                }
            }
        }
    }

    /// <summary>
    /// ret reports whether the key was consumed. It stays true for A and both arrows, even on early
    /// returns or for modifiers with no branch, and only other keys set it false. With no sender,
    /// event or rows, ret is left untouched.
    /// </summary>
    public void OnKeyDown(object sender, KeyEventArgs theEvent, ref bool ret)
    {
        if (sender is null || CollectionItemSource is null || CollectionItemSource.Count < 1 || theEvent is null) return;

        ret = true;

        switch (theEvent.KeyCode)
        {
            case eKey.A:
                {
                    {
                        // A flips the ShowFolders flag of the main view model's SortOption,
                        // setting it if clear and clearing it if set.
                        bool option = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SortOption.HasFlag(eSortOption.ShowFolders);

                        if (option is true)
                        {
                            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SortOption &= ~eSortOption.ShowFolders;
                        }

                        else
                        {
                            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SortOption |= eSortOption.ShowFolders;
                        }
                    }

                    break;
                }

            case eKey.LeftArrow:
                {
                    // Command with an arrow consumes the key without doing anything.
                    if (theEvent.ModifierFlags == eCtrlKind.Command)
                    {
                    }

                    else if (theEvent.ModifierFlags == eCtrlKind.Option)
                    {
                        if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel is null) return;

                        // The panel's file name without extension is tried as a lookup key first,
                        // so /data/Jobs.pkg gives "Jobs". If that finds no item, or one without
                        // children, the panel's full path is used instead.
                        string selectedPath = Path.GetFileNameWithoutExtension(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel.FullPath);

                        FileSystemItem item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(selectedPath);

                        if (item is null || item.HasChildren is false)
                        {
                            item = FileSystemItem.FromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel.FullPath);
                        }

                        // Passing null only redraws the box through MoveSelectBox.
                        SelectNodeChange(null);

                        // Non-root folders are emptied and then reloaded with reloadChildren off,
                        // so ReloadItem only refills pending lazy nodes. Root folders keep their
                        // rows.
                        if (item.IsRootDirectory is false)
                        {
                            RemoveChildren(item);
                            ReloadItem(item, false);
                        }

                        // The item is looked up again after the reload, falling back to
                        // SelectedPanel when the lookup fails.
                        item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(((FileSystemItem)item).FullPath);

                        if (item is null)
                        {
                            item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel;
                        }

                        var resultItem = CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item, null);

                        // When no row shows the item, the selection moves to the item for
                        // SelectedItemStatus instead.
                        if (resultItem is null)
                        {
                            OnSelectedItemChanged(((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedItemStatus));
                        }
                        else
                        {
                            lastSelectedNode = resultItem;
                            SelectNodeChange(CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item));
                        }

                        MoveSelectBox();
                    }

                    else if (theEvent.ModifierFlags == eCtrlKind.NonFlag)
                    {
                        // Plain Left uses SelectAbove and plain Right uses SelectBelow, both keyed
                        // on SelectedPanel. With no panel selected, the key is still reported as
                        // handled.
                        if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel is null) return;

                        SelectAbove(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel);
                    }

                    break;
                }

            case eKey.RightArrow:
                {
                    if (theEvent.ModifierFlags == eCtrlKind.Command)
                    {
                    }

                    else if (theEvent.ModifierFlags == eCtrlKind.Option)
                    {
                        if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel is null) return;

                        string selectedPath = Path.GetFileNameWithoutExtension(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel.FullPath);

                        FileSystemItem item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(selectedPath);

                        if (item is null || item.HasChildren is false)
                        {
                            item = FileSystemItem.FromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel.FullPath);
                        }

                        SelectNodeChange(null);

                        if (item.IsRootDirectory is false)
                        {
                            RemoveChildren(item);
                        }

                        // Unlike Option+Left, the reload and the re-selection are queued together,
                        // so the row lookup runs after the dispatched reload. The captured item is
                        // reassigned inside the lambda.
                        Application.Current.Dispatcher.Dispatch(() =>
                        {
                            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = true;

                            ((FolderTreeView)((MainWindowViewModel)Application.Current.MainPage.BindingContext).treeView).ReloadItem(item, false);

                            ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = false;

                            item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(item.FullPath);

                            if (item is null)
                            {
                                item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel;
                            }

                            var resultItem = CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item, null);

                            if (resultItem is null)
                            {
                                OnSelectedItemChanged(((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedItemStatus));
                            }
                            else
                            {
                                lastSelectedNode = resultItem;
                                SelectNodeChange(CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item));
                            }

                            MoveSelectBox();
                        });
                    }

                    else if (theEvent.ModifierFlags == eCtrlKind.NonFlag)
                    {
                        if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel is null) return;

                        SelectBelow(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel);
                    }

                    break;
                }

            default:
                {
                    // The only path that reports a key as not consumed.
                    ret = false;
                    return;
                }
        }
    }

    private void OnClicked(object sender, EventArgs e)
    {
        ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsPanelVisible = true;

        OnSelectedItemChanged(((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(((MainWindowViewModel)Application.Current.MainPage.BindingContext).CurrentFolder));
    }

    /// <summary>
    /// The sender must be a BoxView whose parent is a row view; the cast fails for any other
    /// parent.
    /// </summary>
    public void SelectNodeFromExtendButton(object sender, EventArgs e)
    {
        if (sender is not BoxView view) return;

        TreeViewNodeView collectionItem = ((TreeViewNodeView)view.Parent);

        SelectNodeChange(collectionItem);
    }

    private void OnEntryFocused(object sender, EventArgs e)
    {
    }

    private void OnCompleted(object sender, EventArgs e)
    {
    }

    private void OnHovered(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Each size change (re)starts one non-repeating 100 ms timer, created once on the current
    /// thread's dispatcher. Removing wdt before adding it keeps the handler attached once, however
    /// often this runs.
    /// </summary>
    private void OnSizeChanged(object sender, EventArgs e)
    {
        if (scrollView is null) return;

        widthCheckTimer ??= Dispatcher.GetForCurrentThread().CreateTimer();

        if (widthCheckTimer is not null)
        {
            widthCheckTimer.Interval = TimeSpan.FromMilliseconds(100);
            widthCheckTimer.IsRepeating = false;
            widthCheckTimer.Tick -= wdt;
            widthCheckTimer.Tick -= wdt;
            widthCheckTimer.Tick += wdt;
            widthCheckTimer.Start();
        }
    }

    private void OnScrollSizeChanged(object sender, EventArgs e)
    {
        if (AbsLayout is null) return;

        AbsLayout.ForceLayout();

        if (treeView is not null)
        {
            // Each label's maximum width is the requested width minus 12 per level, minus 24 for
            // an expanded parent, 20 for a collapsed one or 10 for a leaf, minus the row's offset.
            // For width 300, level 2, expanded, offset 10, the result is 300 - 24 - 24 - 10 = 242.
            foreach (TreeViewNodeView item in treeView.Children)
            {
                ((CollectionItemViewModel)item.BindingContext).FileNameMaximumWidth = RequestedSize.Width - (((CollectionItemViewModel)item.BindingContext).Level * 12) - (((CollectionItemViewModel)item.BindingContext).HasChildren is true ? (((CollectionItemViewModel)item.BindingContext).IsExpanded is true ? 24 : 20) : 10) - ((CollectionItemViewModel)item.BindingContext).FileNameMaximumOffset;
            }
        }
    }

    /// <summary>
    /// Redraws the box only when the scroll view and the absolute layout report different widths.
    /// </summary>
    public void WidthCheck()
    {
        if (scrollView.Width != AbsLayout.Width)
        {
            MoveSelectBox();
        }
    }

    /// <summary>
    /// Both handler-changed events redraw the selection box.
    /// </summary>
    private void OnLabelHandlerChanged(object sender, EventArgs e)
    {
        MoveSelectBox();
    }

    private void OnBoxHandlerChanged(object sender, EventArgs e)
    {
        MoveSelectBox();
    }

    /// <summary>
    /// Forwards a newly chosen row to the setting manager. Cases that are not a new choice only
    /// redraw the box.
    /// </summary>
    private void SelectNodeChange(TreeViewNodeView view)
    {
        // During a find, row selections are ignored; null still gets through and redraws the box.
        if (view is not null && ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsFileFind is true) return;

        // Null, or the row of the selected panel whose volume is unmounted or has no logical drive
        // info, only redraws the box. Re-choosing a mounted current panel is forwarded again.
        if (view is null || (FileSystemItem.Compare(view.FileSystemItem, ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel) is true && (view.FileSystemItem.IsUnmounted is false && (LogicalDriveInfo.GetLogicalDriveInfo(view.FileSystemItem.FullPath) is not null)) is false))
        {
            MoveSelectBox();
            return;
        }

        // Forwarding happens only when SettingManager.I() has the simple type name of the
        // Common_MAUI setting manager.
        if (SettingManager.I().GetType().Name.Equals(nameof(Common_MAUI.Setting.SettingManager)) is true)
        {
            SettingManager.I().OnSelectNodeChange(view.FileSystemItem);
        }
    }

    /// <summary>
    /// Positions the translucent box over the row for SelectedPanel, or hides it.
    /// </summary>
    public void MoveSelectBox()
    {
        if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel is null)
        {
            SelectBox.Opacity = 0.0f;
            return;
        }

        var resultItem = CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel, null);

        // When the selected item is not among the rows, the previous highlight colour is reset, and
        // a folder row found by name is collapsed unless it is that item's parent.
        if (resultItem is null)
        {
            // DeselectItem is called only while the box is visible, and it leaves the box visible
            // while the mouse is down.
            if (SelectBox.Opacity != 0.0f)
            {
                DeselectItem();
            }

            if (lastSelectedNode is not null)
            {
                // The previously highlighted row gets the normal label colour back.
                lastSelectedNode.FileNameColor = RtColors.LABEL;
                lastSelectedNode = null;
            }

            Focus();

            FileSystemItem item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel;

            string selectedPath = Path.GetFileNameWithoutExtension(item.FullPath);
            // The same name-without-extension lookup as the Option arrows finds a folder row to
            // examine.
            item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(selectedPath);

            if (item is not null)
            {
                var foldernode = CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item, null);

                if (foldernode is not null)
                {
                    string parentPath = Path.GetDirectoryName(((MainWindowViewModel)Application.Current.MainPage.BindingContext).SelectedPanel.FullPath);
                    FileSystemItem parentItem = FileSystemItem.FromPath(parentPath);

                    if (FileSystemItem.Compare(item, parentItem) is false)
                    {
                        foldernode.IsExpanded = false;
                        // IconFont and FontFamily are re-announced so that bindings on the
                        // collapsed row re-read them.
                        foldernode.OnPropertyChanged(nameof(TreeViewNodeView.IconFont));
                        foldernode.OnPropertyChanged(nameof(TreeViewNodeView.FontFamily));
                    }
                }
            }

            return;
        }

        // The found row's text takes the BACKGROUND colour and the row becomes lastSelectedNode.
        resultItem.FileNameColor = RtColors.BACKGROUND;

        lastSelectedNode = resultItem;

        Focus();

        double height = treeView.HeightRequest;

        // The row's bounds are tested against a rectangle from the origin with the view's
        // requested size. A row at Y 40, 20 high, in a 250 by 400 view intersects, so the box is
        // laid out at (0, 40, 250, 20) in black at 0.32 opacity. That happens only if the tree has
        // a positive HeightRequest and a non-transparent background.
        Rect rootBounds = new Rect(0, 0, RequestedSize.Width, RequestedSize.Height);
        Rect overlapBounds = new Rect(resultItem.X, resultItem.Y, resultItem.Width, resultItem.Height);
        bool isIntersect = overlapBounds.IntersectsWith(rootBounds);
        Color color = treeView.BackgroundColor;

        if (height > 0 && isIntersect is true && color != Colors.Transparent)
        {
            SelectBox.LayoutTo(new Rect(0, resultItem.Y, RequestedSize.Width, resultItem.Height));
            SelectBox.BackgroundColor = Colors.Black;
            SelectBox.Opacity = 0.32f;
        }
        else
        {
            SelectBox.Opacity = 0.0f;
        }
    }

    public void DeselectItem()
    {
        // While IsMouseDowned is set, the box is left as it is.
        if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsMouseDowned is true) return;

        SelectBox.Opacity = 0.0f;
    }

    /// <summary>
    /// Empties a node. Each pass looks at the first child: a collapsed child is removed, and an
    /// expanded one is collapsed first so a later pass removes it. The loop runs until no children
    /// remain.
    /// </summary>
    private void RemoveChildren(TreeViewNode node)
    {
        if (!node.HasChildren) return;

        for (int i = 0; i < node.Count;)
        {
            if (node[0].IsExpanded)
            {
                // An expanded lazy child is reset with NotifyLoad and collapsed without recursion.
                // Other expanded children are emptied recursively, then collapsed.
                if (node[0] is ILazyLoadTreeViewNode lazyNode && lazyNode.HasLazyLoad)
                {
                    lazyNode.NotifyLoad();
                    lazyNode.IsExpanded = false;
                }
                else
                {
                    RemoveChildren(node[0]);
                    node[0].IsExpanded = false;
                }
            }
            else
            {
                node.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Works depth-first: expanded lazy children are filled before the node itself.
    /// </summary>
    private void AddChildren(ILazyLoadTreeViewNode lazyNode, string selectedPath)
    {
        if (lazyNode is null) return;

        for (int i = 0; i < lazyNode.Count; i++)
        {
            if (lazyNode[i] is ILazyLoadTreeViewNode childNode && childNode.IsExpanded is true)
            {
                AddChildren(childNode, selectedPath);
            }
        }

        if (lazyNode is ILazyLoadTreeViewNode lazyloadNode)
        {
            // Only a node whose lazy load is still pending is read from disk.
            if (lazyloadNode.HasLazyLoad is false) return;

            var directoryItemPaths = Directory.EnumerateDirectories(lazyloadNode.Value.FullPath);
            var fileItemPaths = Directory.EnumerateFiles(lazyloadNode.Value.FullPath);

            if (directoryItemPaths.Count() > 0)
            {
                FileSystemItem item1 = FileSystemItem.FromPath(lazyloadNode.Value.FullPath);
                FileSystemItem item2 = FileSystemItem.FromPath(selectedPath);

                // One GetPathItems collection is shared by every folder row added here. It is
                // replaced by an empty collection when the node's path or selectedPath does not
                // resolve, and ReloadItem passes a fixed literal rather than a real path.
                ObservableCollection<FileSystemItem> items = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetPathItems(item1);

                if (((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(item1.FullPath) is null ||
                    ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(item2.FullPath) is null)
                {
                    items = new ObservableCollection<FileSystemItem>();
                }

                foreach (var path in directoryItemPaths)
                {
                    var item = FileSystemItem.FromPath(path);

                    // Folders with neither subfolders nor files get no row; for example, an empty
                    // /a/b is skipped.
                    if (Directory.GetDirectories(path).Any() is false && Directory.GetFiles(path).Any() is false)
                    {
                        continue;
                    }

                    // Here the ShowFolders flag is read from the setting manager; when it is
                    // clear, no folder rows are added.
                    if (((SettingManager)SettingManager.I()).SortOption.HasFlag(eSortOption.ShowFolders) is false && item.IsDirectory)
                    {
                        continue;
                    }

                    lazyloadNode.Add(new CollectionItemViewModel() { FileSystemItem = item, LazyFileItems = items });
                }
            }

            // Files are listed only when ShowFolders is set. Only Brirerel files outside what
            // IsBRIRERELFilesPath matches are kept, and each is shown under the name from
            // GetPopupFileOwnerName.
            if (((SettingManager)SettingManager.I()).SortOption.HasFlag(eSortOption.ShowFolders) is true && fileItemPaths.Count() > 0)
            {
                foreach (var path in fileItemPaths)
                {
                    var item = FileSystemItem.FromPath(path);

                    bool bBrirerel = FileItem.IsBrirerelFile(path);

                    if (bBrirerel is false || FileItem.IsBRIRERELFilesPath(path) is true)
                    {
                        continue;
                    }

                    string viewName = FileItem.GetPopupFileOwnerName(item.FullPath);
                    item.ViewName = viewName;

                    lazyloadNode.Add(new CollectionItemViewModel() { FileSystemItem = item });
                }
            }
        }
    }

    public void ReloadItem(FileSystemItem item, bool reloadChildren)
    {
        // The item is re-resolved through the main view model, and a path it does not know reloads
        // nothing.
        item = ((MainWindowViewModel)Application.Current.MainPage.BindingContext).GetFileSystemItemFromPath(item.FullPath);

        if (item is null) return;

        Debug.WriteLine($"<FolderTree> ReloadItem :  {item.FullPath}");

        if (reloadChildren is true)
        {
            // Children are emptied only with reloadChildren set and only when a row shows the
            // item.
            var nodeItem = CollectionItemSource.FirstOrDefault(node => node.FileSystemItem == item, null);

            if (nodeItem is not null)
            {
                RemoveChildren(nodeItem);
            }
        }

        // The refill starts at the tree root, so pending lazy nodes anywhere in expanded branches
        // are filled, not only the item's.
        ILazyLoadTreeViewNode? lazyNode = (ILazyLoadTreeViewNode?)treeView;
        AddChildren(lazyNode, "EmptyString");

        // Raising the ItemsSource change makes the collection view re-read its rows.
        treeView.OnPropertyChanged(nameof(CollectionView.ItemsSource));
    }

    /// <summary>
    /// Reloads the first PC root item, so PcRootFolderItems must hold at least one entry.
    /// </summary>
    public void Display()
    {
        ReloadItem(((MainWindowViewModel)Application.Current.MainPage.BindingContext).PcRootFolderItems[0], true);
    }
}
