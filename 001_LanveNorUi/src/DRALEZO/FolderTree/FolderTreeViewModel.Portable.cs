/*
 * Backs the folder tree with a view model that ties three folder settings to the main view model's
 * PathHandler and subscribes three file-watcher callbacks. The callbacks filter like the tree
 * view's handlers: only Brirerel files count, and user-defined, PC-root and macro folders are
 * skipped. The reload is queued on the UI dispatcher against the tree view held by
 * MainWindowViewModel. MyTreeViewNode adds directory and selection flags plus a command that flips
 * expansion.
 */
using Common_MAUI.PreferenceItem;
using LanveNor.Common;
using LanveNor.Common.Item;
using LanveNor.Ui.Control;
using DRALEZO.FolderTree;
using DRALEZO.FolderTree.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using static System.Environment;

namespace DRALEZO.FolderTree
{
    public class FolderTreeViewModel : BindableObject
    {
        public bool IsBusy { set; private get; }

        public ObservableCollection<MyTreeViewNode> Nodes { set; get; }

        /// <summary>
        /// Settings are wired before the watchers subscribe. Both steps cast MainPage's binding
        /// context to MainWindowViewModel, so it must be set before this constructor runs.
        /// </summary>
        public FolderTreeViewModel()
        {
            InitializeNodes();
            FileWatcher.WatcherCreate(OnFileCreated);
            FileWatcher.WatcherDelete(OnFileDeleted);
            FileWatcher.WatcherRename(OnFileRenamed);
        }

        /// <summary>
        /// Reloads the created file's parent folder with reloadChildren on, with IsReLoading set
        /// only during the call.
        /// </summary>
        private void OnFileCreated(object sender, FileSystemEventArgs e)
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

            // The reload runs on the app dispatcher, since watcher callbacks may arrive on another
            // thread.
            Application.Current.Dispatcher.Dispatch(() =>
            {
                ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = true;
                ((FolderTree.FolderTreeView)((MainWindowViewModel)Application.Current.MainPage.BindingContext).treeView).ReloadItem(item, true);
                ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = false;
            });
        }

        /// <summary>
        /// Same filter and reload as OnFileCreated, for the folder the deleted file was in.
        /// </summary>
        private void OnFileDeleted(object sender, FileSystemEventArgs e)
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
                ((FolderTree.FolderTreeView)((MainWindowViewModel)Application.Current.MainPage.BindingContext).treeView).ReloadItem(item, true);
                ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = false;
            });
        }

        /// <summary>
        /// Both old and new paths must be Brirerel files with a parent folder. Moving between
        /// folders reloads both: /a/x to /b/x reloads /a and /b.
        /// </summary>
        private void OnFileRenamed(object sender, RenamedEventArgs e)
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

            // A rename that keeps the folder, such as /a/x to /a/y, triggers no reload; the
            // comparison is case-sensitive.
            if (String.Compare(oldFolder, newFolder) == 0) return;

            Application.Current.Dispatcher.Dispatch(() =>
            {
                ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = true;
                ((FolderTree.FolderTreeView)((MainWindowViewModel)Application.Current.MainPage.BindingContext).treeView).ReloadItem(list, true);
                ((MainWindowViewModel)Application.Current.MainPage.BindingContext).IsReLoading = false;
            });
        }

        /// <summary>
        /// For MyPicture_Folder, Desktop_Folder and Work_Folder in turn, PathHandler is stored as
        /// the setting's handler, read back and added as its event. Each step runs only when
        /// SettingManager.I() has the simple type name of the Common_MAUI setting manager.
        /// </summary>
        private void InitializeNodes()
        {
            if (SettingManager.I().GetType().Name.Equals(nameof(Common_MAUI.Setting.SettingManager)) is true)
            {
                Common_MAUI.Setting.SettingManager.I().SetEventHandler(eSetting.MyPicture_Folder, ((MainWindowViewModel)Application.Current.MainPage.BindingContext).PathHandler);
                Common_MAUI.Setting.SettingManager.I().GetEventHandler(eSetting.MyPicture_Folder, out EventHandler eventHandler_MyPicture_Folder);
                Common_MAUI.Setting.SettingManager.I().AddEvent(eSetting.MyPicture_Folder, eventHandler_MyPicture_Folder);
            }

            if (SettingManager.I().GetType().Name.Equals(nameof(Common_MAUI.Setting.SettingManager)) is true)
            {
                Common_MAUI.Setting.SettingManager.I().SetEventHandler(eSetting.Desktop_Folder, ((MainWindowViewModel)Application.Current.MainPage.BindingContext).PathHandler);
                Common_MAUI.Setting.SettingManager.I().GetEventHandler(eSetting.Desktop_Folder, out EventHandler eventHandler_Desktop_Folder);
                Common_MAUI.Setting.SettingManager.I().AddEvent(eSetting.Desktop_Folder, eventHandler_Desktop_Folder);
            }

            if (SettingManager.I().GetType().Name.Equals(nameof(Common_MAUI.Setting.SettingManager)) is true)
            {
                Common_MAUI.Setting.SettingManager.I().SetEventHandler(eSetting.Work_Folder, ((MainWindowViewModel)Application.Current.MainPage.BindingContext).PathHandler);
                Common_MAUI.Setting.SettingManager.I().GetEventHandler(eSetting.Work_Folder, out EventHandler eventHandler_Work_Folder);
                Common_MAUI.Setting.SettingManager.I().AddEvent(eSetting.Work_Folder, eventHandler_Work_Folder);
            }
        }

        public class MyTreeViewNode : TreeViewNode
        {
            public bool IsDirectory { set; get; } = false;
            public bool IsSelected { set; get; } = false;
            public ICommand ToggleCommand { protected set; get; }

            /// <summary>
            /// Each execution of ToggleCommand flips IsExpanded, and its protected setter lets only
            /// subclasses replace it.
            /// </summary>
            public MyTreeViewNode()
            {
                ToggleCommand = new Command(() =>
                {
                    IsExpanded = !IsExpanded;
                });
            }
        }
    }
}
