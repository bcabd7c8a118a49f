/*
 * Shows the mounted macOS volumes as the top nodes of a folder tree and keeps that list in step
 * with /Volumes. GetVolumes builds one node per volume. Each node carries a GetChildren delegate
 * that lists subfolders through GetContent, so deeper levels are built only when asked for. A
 * FileSystemWatcher on /Volumes reports new, removed and renamed volume directories. Its handlers
 * move their work to the main thread before touching the shared Nodes collection. A rename is
 * handled as a removal of the old path followed by an addition of the new one. A new volume is
 * added only after a polling timer finds it readable.
 */
using Foundation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using DRALEZO.FolderTree.Controls;
using LanveNor.Ui.Control;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace DRALEZO.FolderTree
{
    public class FolderTreeViewModel : BindableObject
    {
        /// <summary>
        /// Icons are loaded once in the constructor and shared by every node that uses them.
        /// </summary>
        private ImageSource _volumeImgSrc;
        private ImageSource _externalImgSrc;
        private ImageSource _removableImgSrc;
        private ImageSource _fileServerImgSrc;
        private ImageSource _folderImgSrc;
        private ImageSource _ApplicationImgSrc;
        private ImageSource _LibraryImgSrc;
        private ImageSource _SystemImgSrc;
        private ImageSource _UsersImgSrc;

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value does not change. It is
        /// true only while InitializeNodes fills Nodes.
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        /// <summary>
        /// Replaced as a whole by InitializeNodes. The watcher handlers then add and remove items
        /// in place.
        /// </summary>
        public ObservableCollection<MyTreeViewNode> Nodes
        {
            get => nodes;
            set
            {
                nodes = value;
                OnPropertyChanged(nameof(Nodes));
            }
        }


        private bool isBusy;
        private ObservableCollection<MyTreeViewNode> nodes;

        private System.IO.FileSystemWatcher volumesDirectoryWatcher;
        /// <summary>
        /// Holds the most recently scheduled polling timer. Each creation event overwrites it.
        /// </summary>
        private NSTimer mountTimer;

        public FolderTreeViewModel()
        {
            // These must be loaded before InitializeNodes, because building the volume nodes reads
            // the volume, removable and file-server icons.
            _volumeImgSrc = NSUtility.GetImageSource("/System/Library/Extensions/IOStorageFamily.kext/Contents/Resources/Internal.icns");
            _externalImgSrc = NSUtility.GetImageSource("/System/Library/Extensions/IOStorageFamily.kext/Contents/Resources/External.icns");
            _removableImgSrc = NSUtility.GetImageSource("/System/Library/Extensions/IOStorageFamily.kext/Contents/Resources/Removable.icns");
            _fileServerImgSrc = NSUtility.GetImageSource("/System/Library/CoreServices/CoreTypes.bundle/Contents/Resources/GenericFileServerIcon.icns");
            _folderImgSrc = NSUtility.GetImageSource("/System/Library/CoreServices/CoreTypes.bundle/Contents/Resources/GenericFolderIcon.icns");
            _ApplicationImgSrc = NSUtility.GetImageSource("/System/Library/CoreServices/CoreTypes.bundle/Contents/Resources/ApplicationsFolderIcon.icns");
            _LibraryImgSrc = NSUtility.GetImageSource("/System/Library/CoreServices/CoreTypes.bundle/Contents/Resources/LibraryFolderIcon.icns");
            _SystemImgSrc = NSUtility.GetImageSource("/System/Library/CoreServices/CoreTypes.bundle/Contents/Resources/SystemFolderIcon.icns");
            _UsersImgSrc = NSUtility.GetImageSource("/System/Library/CoreServices/CoreTypes.bundle/Contents/Resources/UsersFolderIcon.icns");

            // InitializeNodes contains no await, so it finishes here. Nodes is therefore filled
            // before the commands below can use it.
            InitializeNodes();

            RemoveFirstItemCommand = new Command(() =>
            {
                // Throws ArgumentOutOfRangeException if Nodes is empty.
                Nodes.RemoveAt(0);
            });
            AddCurrentDateCommand = new Command(() =>
            {
                // Inserts a leaf named with today's long date as the first child of the first
                // volume. First() throws when Nodes is empty. IsLeaf is set explicitly, so the
                // computed value is not used.
                Nodes.First().Children.Insert(0, new MyTreeViewNode() { Name = DateTime.Now.ToLongDateString(), IsDirectory = false, IsLeaf = true });
            });


            volumesDirectoryWatcher = new System.IO.FileSystemWatcher();
            volumesDirectoryWatcher.Path = "/Volumes";
            // Watches only direct entries of /Volumes and only directory-name changes, which is
            // how volumes appear and disappear there.
            volumesDirectoryWatcher.IncludeSubdirectories = false;
            volumesDirectoryWatcher.NotifyFilter = System.IO.NotifyFilters.DirectoryName;

            volumesDirectoryWatcher.Created += OnFileCreated;
            volumesDirectoryWatcher.Deleted += OnFileDeleted;
            volumesDirectoryWatcher.Renamed += OnFileRenamed;
            // Enabled only after all three handlers are attached, so no early event is missed by a
            // handler.
            volumesDirectoryWatcher.EnableRaisingEvents = true;
        }
        private async void OnFileCreated(object sender, System.IO.FileSystemEventArgs e)
        {
            // マウントされたボリュームのパス
            string volume = e.FullPath;
            // A trailing slash is removed so the path matches the fullPath of existing nodes. For
            // example, "/Volumes/Disk/" becomes "/Volumes/Disk".
            if (volume.EndsWith("/"))
            {
                volume = volume.Substring(0, volume.Length - 1);
            }
            // The timer is created inside the main-thread call, so it is scheduled on the main run
            // loop. Its ticks and the Nodes changes then run on the main thread.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                //マウントされたボリュームは直ぐにアクセスできる状態ではない為、暫く監視し書き込み可能状態になっていたら処理を行う
                mountTimer = NSTimer.CreateRepeatingScheduledTimer(0.01, (a) =>
                {
                    // If the directory vanished before it became readable, polling stops and no
                    // node is added.
                    if (!Directory.Exists(volume))
                    {
                        a.Invalidate();
                        return;
                    }

                    // Adds a node only when no existing node has this fullPath.
                    if (Nodes.Where((n) => ((n.Value as LanveNor.Ui.Control.FileSystemItem)?.fullPath == volume)).Count() == 0)
                    {
                        // The parent item is built from the path minus its last component. For
                        // example, "/Volumes/Disk" gives "/Volumes", and the volume item is then
                        // created under that parent.
                        var root = new LanveNor.Ui.Control.FileSystemItem(LanveNor.Ui.Control.NSUtility.StringByDeletingLastPathComponent(volume), null);
                        var v = new LanveNor.Ui.Control.FileSystemItem(volume, root);
                        // A negative child count on either item is treated as not readable yet.
                        // Returning without Invalidate keeps the timer, so the next tick tries
                        // again.
                        if (v.numberOfChildren < 0 || root.numberOfChildren < 0) return;
                        a.Invalidate();
                        var node = new MyTreeViewNode
                        {
                            Name = v.displayName,
                            Value = v,
                            IsDirectory = true,
                            GetChildren = (node) => new ObservableCollection<MyTreeViewNode>(GetContent(node.Value as LanveNor.Ui.Control.FileSystemItem)),
                        };
                        var info = new System.IO.DriveInfo(v.fullPath);
                        // Removable and CDRom share the removable icon, Network gets the
                        // file-server icon, and any other drive type gets the internal volume
                        // icon. GetVolumes uses the same mapping.
                        switch (info.DriveType)
                        {
                            case System.IO.DriveType.Removable:
                            case System.IO.DriveType.CDRom:
                                node.IconImageSrc = _removableImgSrc;
                                break;
                            case System.IO.DriveType.Network:
                                node.IconImageSrc = _fileServerImgSrc;
                                break;
                            default:
                                node.IconImageSrc = _volumeImgSrc;
                                break;
                        }
                        this.Nodes.Add(node);
                        // Add already raises CollectionChanged. This also makes bindings re-read
                        // the Nodes property itself.
                        OnPropertyChanged(nameof(Nodes));
                    }
                });
            });

        }
        private async void OnFileDeleted(object sender, System.IO.FileSystemEventArgs e)
        {
            // Path trimming and removal both run on the main thread, so the lookup cannot overlap
            // the polling timer's additions.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                string volume = e.FullPath;
                if (volume.EndsWith("/"))
                {
                    volume = volume.Substring(0, volume.Length - 1);
                }
                // Nodes are matched by the same trimmed fullPath rule as OnFileCreated. Only the
                // first match is removed.
                List<MyTreeViewNode> nodes = Nodes.Where((n) => ((n.Value as LanveNor.Ui.Control.FileSystemItem)?.fullPath == volume)).ToList();

                if (nodes.Count() > 0)
                {
                    var node = nodes[0];
                    if (node != null)
                    {
                        this.Nodes.Remove(node);
                        OnPropertyChanged(nameof(Nodes));
                    }
                }
            });
        }
        private async void OnFileRenamed(object sender, System.IO.RenamedEventArgs e)
        {
            string oldVolume = e.OldFullPath;
            string newVolume = e.FullPath;

            await Task.Delay(0);
            // Both handlers are async void and are not awaited. They still dispatch in this order,
            // so the removal is queued before the addition. The addition then depends on the new
            // path existing, just like a plain creation event.
            OnFileDeleted(
                null,
                new System.IO.FileSystemEventArgs(System.IO.WatcherChangeTypes.Renamed, oldVolume, null));
            OnFileCreated(
                null,
                new System.IO.FileSystemEventArgs(System.IO.WatcherChangeTypes.Renamed, newVolume, null));
        }

        private async void InitializeNodes()
        {
            IsBusy = true;
            var userProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            var isWindows = DeviceInfo.Platform == DevicePlatform.WinUI;

            // The ObservableCollection constructor enumerates GetVolumes fully. Every volume's
            // FileSystemItem, DriveInfo and icon choice is therefore built here.
            Nodes = new ObservableCollection<MyTreeViewNode>(GetVolumes());

            IsBusy = false;
        }

        /// <summary>
        /// A lazy iterator over the paths from GetVolumesStr. It yields one directory node per
        /// path, in that order.
        /// </summary>
        private IEnumerable<MyTreeViewNode> GetVolumes()
        {
            var volumePaths = LanveNor.Ui.Control.NSUtility.GetVolumesStr();

            foreach (var path in volumePaths)
            {
                FileSystemItem volume;
                // The root path gets no parent item. Any other path gets a parent built from the
                // path minus its last component.
                if (path == "/")
                {
                    volume = new LanveNor.Ui.Control.FileSystemItem(path, null);
                }
                else
                {
                    var root = new LanveNor.Ui.Control.FileSystemItem(LanveNor.Ui.Control.NSUtility.StringByDeletingLastPathComponent(path), null);
                    volume = new LanveNor.Ui.Control.FileSystemItem(path, root);
                }
                // The GetChildren lambda reads the node it is given, not the captured variable.
                // Each call builds a fresh collection from GetContent.
                var node = new MyTreeViewNode
                {
                    Name = volume.displayName,
                    Value = volume,
                    IsDirectory = true,
                    GetChildren = (node) => new ObservableCollection<MyTreeViewNode>(GetContent(node.Value as LanveNor.Ui.Control.FileSystemItem)),
                };
                var info = new System.IO.DriveInfo(volume.fullPath);
                switch (info.DriveType)
                {
                    case System.IO.DriveType.Removable:
                    case System.IO.DriveType.CDRom:
                        node.IconImageSrc = _removableImgSrc;
                        break;
                    case System.IO.DriveType.Network:
                        node.IconImageSrc = _fileServerImgSrc;
                        break;
                    default:
                        node.IconImageSrc = _volumeImgSrc;
                        break;
                }

                yield return node;
            }
        }

        /// <summary>
        /// Yields one folder node for each child index from 0 up to numberOfChildren minus one. It
        /// yields nothing when that count is zero or negative. Each child gets the same GetChildren
        /// delegate, so the tree can be expanded to any depth, one level per call. Every child is
        /// marked as a directory with the folder icon.
        /// </summary>
        private IEnumerable<MyTreeViewNode> GetContent(LanveNor.Ui.Control.FileSystemItem parentItem)
        {
            for(int i = 0; i < parentItem.numberOfChildren; i++)
            {
                var child = parentItem.childAtIndex(i);
                yield return new MyTreeViewNode
                {
                    Name = child.displayName,
                    Value = child,
                    IconImageSrc = _folderImgSrc,
                    IsDirectory = true,
                    GetChildren = (node) => new ObservableCollection<MyTreeViewNode>(GetContent(node.Value as LanveNor.Ui.Control.FileSystemItem)),
                };
            }
        }

        public ICommand RemoveFirstItemCommand { get; }
        public ICommand AddCurrentDateCommand { get; }

        /// <summary>
        /// Adds a directory flag and a selection state to the base node. IsSelected raises
        /// PropertyChanged on every assignment. ToggleCommand flips it.
        /// </summary>
        public class MyTreeViewNode : DRALEZO.FolderTree.Core.TreeViewNode
        {
            public bool IsDirectory { get; set; }
            private bool isSelected;
            public bool IsSelected
            {
                get => isSelected;
                set
                {
                    isSelected = value;
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
            public ICommand ToggleCommand { get; protected set; }

            public MyTreeViewNode()
            {
                ToggleCommand = new Command(() =>
                {
                    IsSelected = !IsSelected;
                });
            }
        }
    }
}
