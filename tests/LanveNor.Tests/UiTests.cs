using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// The browse window's thumbnail list (001's Windows Forms CtmListView) on a folder of images
    /// the tests make: the folder's images are listed with their information and thumbnails, and
    /// the keyboard selects in the list. The list reads files through 005's MainProcess, a
    /// singleton that finds the engine libraries beside the entry program, so each test runs in
    /// its own process (ProgramHost) started from a small program in a temp folder with copies of
    /// the stand-in engines (stubs/). Runs under Xvfb.
    /// </summary>
    public class UiTests
    {
        // ---- inside the program's process ----

        private static string Jpeg(string name, int width, int height, Color color)
        {
            string path = Path.Combine(Folder, "images", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(color);
                }
                bmp.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>The list in a shown window, with every file of the image folder it can read as an image.</summary>
        private static CtmListView ListFolder()
        {
            PreferenceManager.m_strPreferenceFilePath = Path.Combine(Folder, "user", "preference.xml");
            Form form = new Form { ClientSize = new Size(400, 300) };
            CtmListView list = new CtmListView { Dock = DockStyle.Fill, ThumbnailSize = new Size(60, 60) };
            form.Controls.Add(list);
            form.Show();
            list.SuspendLayout();
            foreach (string file in Directory.GetFiles(Path.Combine(Folder, "images")).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                list.Items.BoolAdd(file);
            }
            list.ResumeLayout();
            list.CreateSafeItems();
            return list;
        }

        // ---- the jobs ----

        private static void ListBody()
        {
            Jpeg("b.jpg", 64, 48, Color.Blue);
            Jpeg("a.jpg", 40, 30, Color.Red);
            File.WriteAllText(Path.Combine(Folder, "images", "notes.txt"), "not an image");
            File.WriteAllBytes(Path.Combine(Folder, "images", "broken.jpg"), new byte[] { 1, 2, 3, 4 });
            CtmListView list = ListFolder();

            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end && !(list.isThumbnailCacheComp() && list.Items.All(i => i.ThumbnailImage != null)))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Bitmap thumb = (Bitmap)list.Items.Last().ThumbnailImage;
            Color centre = thumb == null ? Color.Empty : thumb.GetPixel(thumb.Width / 2, thumb.Height / 2);
            Result(string.Join(",", list.Items.Select(i => i.Text)),
                   list.Items.Count(i => i.ThumbnailImage != null),
                   list.SafeItems.Count,
                   (int)centre.B, (int)centre.R);
        }

        [Fact]
        public void ChoosingAFolder_ListsItsImagesWithThumbnails()
        {
            object[] r = Run(ListBody);
            Assert.Equal("a.jpg,b.jpg", r[0]);
            Assert.Equal(2, r[1]);
            Assert.Equal(2, r[2]);
            // The thumbnail of the blue picture is blue.
            Assert.True((int)r[3] > 200 && (int)r[4] < 60, "B " + r[3] + " R " + r[4]);
        }

        private static void SelectBody()
        {
            Jpeg("a.jpg", 40, 30, Color.Red);
            string b = Jpeg("b.jpg", 64, 48, Color.Blue);
            Jpeg("c.jpg", 20, 20, Color.Green);
            CtmListView list = ListFolder();
            int changes = 0;
            list.SelectionChanged += (s, e) => changes++;

            bool found = list.SelectFileName(b);
            bool missing = list.SelectFileName(Path.Combine(Folder, "images", "none.jpg"));
            CtmListViewItem item = list.SelectedItems.Single();
            Result(found, missing, list.SelectedItems.Count, item.FileName == b, item.Focused, changes > 0,
                   item.ImageSize.Width, item.ImageSize.Height, item.FileSize == new FileInfo(b).Length);
        }

        [Fact]
        public void SelectingAnImage_SelectsItAloneWithItsInformation()
        {
            object[] r = Run(SelectBody);
            Assert.Equal(new object[] { true, false, 1, true, true, true, 64, 48, true }, r);
        }

        private static void KeyBody()
        {
            foreach (string name in new[] { "a.jpg", "b.jpg", "c.jpg", "d.jpg" })
            {
                Jpeg(name, 32, 32, Color.Gray);
            }
            CtmListView list = ListFolder();
            List<object> selections = new List<object>();
            foreach (Keys key in new[] { Keys.Right, Keys.Left, Keys.Right | Keys.Shift, Keys.End, Keys.Home | Keys.Shift, Keys.A | Keys.Control })
            {
                list.SelectFileName(Path.Combine(Folder, "images", "b.jpg"));
                list.ExecuteOnKeyDown(new KeyEventArgs(key));
                selections.Add(string.Join(",", list.SelectedItems.Select(i => i.Text)));
            }
            Result(selections.ToArray());
        }

        [Fact]
        public void Keys_MoveAndExtendTheSelection()
        {
            object[] r = Run(KeyBody);
            Assert.Equal(new object[] { "c.jpg", "a.jpg", "b.jpg,c.jpg", "d.jpg", "a.jpg,b.jpg", "a.jpg,b.jpg,c.jpg,d.jpg" }, r);
        }

        // ---- the browse window (MainWindow) ----

        internal static void Pump(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end && !done())
            {
                // The program's message loop raises Idle when its queue is empty; the window
                // does its put-off work (the list of a start file) there.
                Application.DoEvents();
                Application.RaiseIdle(EventArgs.Empty);
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The browse window as the program starts it, with the user's settings in the test
        /// folder; the update check reads its information from a folder of the test (no newer
        /// program, no lens data offered), so that no dialog waits for an answer.
        /// </summary>
        internal static MainWindow Browse(string[] commandLine = null)
        {
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
            PreferenceManager.m_strPreferenceFilePath = Path.Combine(Folder, "user", "preference.xml");
            string update = Path.Combine(Folder, "update");
            Directory.CreateDirectory(update);
            File.WriteAllText(Path.Combine(update, "UpdInfoA.txt"), "0.0\n");
            File.WriteAllText(Path.Combine(update, "UpdInfoL.txt"), "");
            PreferenceManager.setSPhotoproXMLFileValue("Update/URL", new Uri(update).AbsoluteUri);
            PreferenceManager.setSPhotoproXMLFileValue("Preference/SCPLinkage", "1");
            // Program.Main reads the command line through Program.setApplicationRunKind.
            ApplicationRunInfo info = commandLine == null ? null : (ApplicationRunInfo)typeof(MainWindow).Assembly.GetType("LanveNor.Program")
                .GetMethod("setApplicationRunKind", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { commandLine });
            MainWindow window = MainWindow.GetInstance(info);
            window.Show();
            CtmTreeView tree = Field<CtmTreeView>(window, "treeView");
            Pump(() => tree.treeWnd.Nodes.Count > 0 && Field<bool>(window, "m_initialized"));
            return window;
        }

        /// <summary>The folder chosen in the tree, and the list once its thumbnails are read.</summary>
        internal static CtmListView Choose(MainWindow window, string folder)
        {
            Field<CtmTreeView>(window, "treeView").setTreeViewTargetPath(folder);
            CtmListView list = Field<CtmListView>(window, "ctmListView");
            Pump(() => list.FolderPath == folder && list.isThumbnailCacheComp());
            return list;
        }

        private static string Names(CtmListView list)
        {
            return string.Join(",", list.Items.Select(i => i.Text));
        }

        private static void WindowBody()
        {
            MainWindow window = Browse();
            CtmTreeView tree = Field<CtmTreeView>(window, "treeView");
            TreeNode root = tree.treeWnd.Nodes[0];
            MenuStrip menu = Field<MenuStrip>(window, "menuStrip");
            Control toolbar = Field<Control>(window, "frmToolStripUpper");
            Result(window.Visible, ((ShellItem)root.Tag).Path, root.Nodes.Cast<TreeNode>().Any(n => n.Text == "tmp"),
                   Field<CtmListView>(window, "ctmListView").Visible, menu.Items.Count, toolbar.Controls.Count > 0);
        }

        /// <summary>The program is built under the process name that its controls check before they take their texts from the string data.</summary>
        [Fact]
        public void TheProgramIsBuiltUnderTheProcessNameItsControlsRead()
        {
            Assert.StartsWith(LanveNor.Common.LanveNorUtility.ExeProcessname.sExeProcessName, typeof(LanveNor.MainWindow).Assembly.GetName().Name);
        }

        [Fact]
        public void TheProgramStarts_ShowingTheBrowseWindowWithTreeListMenusAndToolbar()
        {
            object[] r = Run(WindowBody);
            Assert.Equal(true, r[0]);
            // The tree starts at the file system's root and holds its folders.
            Assert.Equal("/", r[1]);
            Assert.Equal(true, r[2]);
            Assert.Equal(true, r[3]);
            Assert.True((int)r[4] >= 4, "menus " + r[4]);
            Assert.Equal(true, r[5]);
        }

        private static void FolderBody()
        {
            Jpeg("b.jpg", 64, 48, Color.Blue);
            Jpeg("a.jpg", 40, 30, Color.Red);
            using (Bitmap tif = new Bitmap(30, 20))
            {
                tif.Save(Path.Combine(Folder, "images", "c.tif"), ImageFormat.Tiff);
            }
            File.WriteAllText(Path.Combine(Folder, "images", "notes.txt"), "not an image");
            MainWindow window = Browse();
            string folder = Path.Combine(Folder, "images");
            CtmListView list = Choose(window, folder);
            Result(Field<CtmTreeView>(window, "treeView").CtmGetSelectdDirectory(), Names(list), list.Items.Count(i => i.ThumbnailImage != null));
        }

        [Fact]
        public void ChoosingAFolderInTheTree_ListsItsImages()
        {
            object[] r = Run(FolderBody);
            Assert.Equal("a.jpg,b.jpg,c.tif", r[1]);
            Assert.Equal(3, r[2]);
            Assert.EndsWith("images", (string)r[0]);
        }

        private static void LeftClickBody()
        {
            Jpeg("a.jpg", 40, 30, Color.Red);
            string images = Path.Combine(Folder, "images");
            MainWindow window = Browse();
            CtmTreeViewWnd tree = Field<CtmTreeView>(window, "treeView").treeWnd;
            // The tree opened down to the folder (its parent selected), then a left click on the folder's node.
            Choose(window, Folder);
            tree.SelectedNode.Expand();
            TreeNode node = tree.SelectedNode.Nodes.Cast<TreeNode>().First(n => ((ShellItem)n.Tag).Path == images);
            node.EnsureVisible();
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
            Call(tree, "OnMouseDown", click);
            Call(tree, "OnMouseUp", click);
            CtmListView list = Field<CtmListView>(window, "ctmListView");
            Pump(() => list.FolderPath == images && list.isThumbnailCacheComp());
            Result(tree.SelectedNode == node, list.FolderPath, Names(list));
        }

        [Fact]
        public void ALeftClickOnAFolderInTheTree_ListsIt()
        {
            object[] r = Run(LeftClickBody);
            Assert.Equal(true, r[0]);
            Assert.EndsWith("images", (string)r[1]);
            Assert.Equal("a.jpg", r[2]);
        }

        private static void RenameTwiceBody()
        {
            Jpeg("a.jpg", 40, 30, Color.Red);
            Jpeg("b.jpg", 40, 30, Color.Blue);
            string images = Path.Combine(Folder, "images");
            MainWindow window = Browse();
            CtmListView list = Choose(window, images);
            CtmTreeViewWnd tree = Field<CtmTreeView>(window, "treeView").treeWnd;
            // Two files renamed one after the other in the selected folder, as the folder watch reports them.
            foreach (string[] names in new[] { new[] { "a.jpg", "c.jpg" }, new[] { "b.jpg", "d.jpg" } })
            {
                File.Move(Path.Combine(images, names[0]), Path.Combine(images, names[1]));
                Call(tree, "watcher_Renamed", null, new RenamedEventArgs(WatcherChangeTypes.Renamed, images, names[1], names[0]));
                Pump(() => list.Items.Any(i => i.Text == names[1]) && list.isThumbnailCacheComp(), 5);
            }
            Result(Names(list));
        }

        [Fact]
        public void FilesRenamedInTheSelectedFolder_AreEachShownInTheList()
        {
            Assert.Equal(new object[] { "c.jpg,d.jpg" }, Run(RenameTwiceBody));
        }

        private static void NewFolderBody()
        {
            string images = Path.Combine(Folder, "images");
            Directory.CreateDirectory(images);
            MainWindow window = Browse();
            CtmTreeViewWnd tree = Field<CtmTreeView>(window, "treeView").treeWnd;
            // The tree's menu on a folder without subfolders: New folder.
            Choose(window, images);
            TreeNode parent = tree.SelectedNode;
            Call(window, "contextMenuStripNewDirTreeView", null, EventArgs.Empty);
            TreeNode made = tree.SelectedNode;
            Result(Directory.GetDirectories(images).Length, made.Parent == parent, ((ShellItem)made.Tag).Path == Directory.GetDirectories(images).FirstOrDefault(), made.IsEditing);
        }

        [Fact]
        public void NewFolderInTheTree_ShowsTheFolderAndEditsItsName()
        {
            object[] r = Run(NewFolderBody);
            Assert.Equal(new object[] { 1, true, true, true }, r);
        }

        private static void ContextMenuBody()
        {
            MainWindow window = Browse();
            List<string> unreadable = new List<string>();
            foreach (string name in new[] { "contextMenuStripTreeView", "contextMenuStripListView", "contextMenuStripPictBox" })
            {
                ContextMenuStrip menu = Field<ContextMenuStrip>(window, name);
                // Each item's text is drawn in its colour on the menu's background.
                foreach (ToolStripMenuItem item in menu.Items.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(i.DropDownItems.OfType<ToolStripMenuItem>())))
                {
                    if (Math.Abs(item.ForeColor.GetBrightness() - menu.BackColor.GetBrightness()) < 0.5f)
                    {
                        unreadable.Add(item.Name);
                    }
                }
            }
            Result(string.Join(",", unreadable));
        }

        [Fact]
        public void TheContextMenus_TextsStandOutFromTheirBackground()
        {
            object[] r = Run(ContextMenuBody);
            Assert.Equal("", r[0]);
        }

        private static void InfoBody()
        {
            Jpeg("a.jpg", 40, 30, Color.Red);
            string b = Jpeg("b.jpg", 64, 48, Color.Blue);
            MainWindow window = Browse();
            CtmListView list = Choose(window, Path.Combine(Folder, "images"));
            CtmLabel label = Field<CtmLabel>(window, "lblThumbUpper");
            string before = label.Text;
            list.SelectFileName(b);
            Pump(() => label.Text != before);
            Result(before, label.Text);
        }

        [Fact]
        public void SelectingAnImage_ShowsItsInformation()
        {
            object[] r = Run(InfoBody);
            Assert.Equal("", r[0]);
            Assert.Contains("b.jpg", (string)r[1]);
        }

        private static void SortFilterBody()
        {
            // By file size: b.jpg, c.jpg, then the uncompressed a.tif.
            Jpeg("b.jpg", 40, 30, Color.Red);
            Jpeg("c.jpg", 400, 300, Color.Blue);
            using (Bitmap tif = new Bitmap(200, 160))
            {
                tif.Save(Path.Combine(Folder, "images", "a.tif"), ImageFormat.Tiff);
            }
            MainWindow window = Browse();
            CtmListView list = Choose(window, Path.Combine(Folder, "images"));
            List<object> orders = new List<object> { Names(list) };
            MainWindowPreference.eSortMode = EListViewSortMode.E_SIZE;
            window.updateListView();
            orders.Add(Names(list));
            MainWindowPreference.bSortInvert = true;
            window.updateListView();
            orders.Add(Names(list));
            MainWindowPreference.eSortMode = EListViewSortMode.E_NAME;
            MainWindowPreference.bSortInvert = false;
            MainWindowPreference.eFileState = (uint)(BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FORMAT | BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.JPG);
            window.updateListView();
            orders.Add(Names(list));
            Result(orders.ToArray());
        }

        [Fact]
        public void SortAndFilter_ChangeTheList()
        {
            object[] r = Run(SortFilterBody);
            Assert.Equal("a.tif,b.jpg,c.jpg", r[0]);
            Assert.Equal("b.jpg,c.jpg,a.tif", r[1]);
            Assert.Equal("a.tif,c.jpg,b.jpg", r[2]);
            // Only the JPEG pictures pass the file type filter.
            Assert.Equal("b.jpg,c.jpg", r[3]);
        }

        private static void CommandLineBody()
        {
            Jpeg("a.jpg", 40, 30, Color.Red);
            string b = Jpeg("b.jpg", 64, 48, Color.Blue);
            MainWindow window = Browse(new[] { "LanveNor.exe", b });
            CtmListView list = Field<CtmListView>(window, "ctmListView");
            Pump(() => list.SelectedItems.Count == 1);
            Result(list.FolderPath, string.Join(",", list.SelectedItems.Select(i => i.FileName)));
        }

        [Fact]
        public void AFileOnTheCommandLine_IsOpenedInItsFolder()
        {
            object[] r = Run(CommandLineBody);
            Assert.EndsWith("images", (string)r[0]);
            Assert.EndsWith("b.jpg", (string)r[1]);
        }

        private static void HandOverBody()
        {
            Jpeg("a.jpg", 40, 30, Color.Red);
            string b = Jpeg("b.jpg", 64, 48, Color.Blue);
            MainWindow window = Browse();
            CtmListView list = Field<CtmListView>(window, "ctmListView");
            // The first instance runs as Program.Main runs it; a second launch with a file hands
            // its command line over (StrutUp's single-instance pipe) and returns at once. The pipe
            // is named after the user and the build, so no program of this build may run meanwhile.
            Type strutUp = typeof(MainWindow).Assembly.GetType("LanveNor.StrutUp");
            MethodInfo run = strutUp.GetMethod("Run", new[] { typeof(string[]) });
            object first = Activator.CreateInstance(strutUp, window);
            bool secondReturned = false;
            string selected = null;
            Timer timer = new Timer { Interval = 200 };
            DateTime end = DateTime.Now.AddSeconds(40);
            timer.Tick += (s, e) =>
            {
                if (!secondReturned)
                {
                    run.Invoke(Activator.CreateInstance(strutUp, window), new object[] { new[] { "LanveNor.exe", b } });
                    secondReturned = true;
                }
                else if (list.SelectedItems.Count == 1 || DateTime.Now > end)
                {
                    selected = string.Join(",", list.SelectedItems.Select(i => i.FileName));
                    timer.Stop();
                    Application.ExitThread();
                }
            };
            timer.Start();
            run.Invoke(first, new object[] { new[] { "LanveNor.exe" } });
            Result(secondReturned, list.FolderPath, selected);
        }

        [Fact]
        public void AFileGivenToASecondInstance_IsOpenedInTheFirst()
        {
            object[] r = Run(HandOverBody);
            Assert.Equal(true, r[0]);
            Assert.EndsWith("images", (string)r[1]);
            Assert.EndsWith("b.jpg", (string)r[2]);
        }

        private static void MenuBody()
        {
            Jpeg("a.jpg", 40, 30, Color.Red);
            string b = Jpeg("b.jpg", 64, 48, Color.Blue);
            MainWindow window = Browse();
            CtmListView list = Choose(window, Path.Combine(Folder, "images"));
            MenuStrip menu = Field<MenuStrip>(window, "menuStrip");
            List<object> states = new List<object>();
            foreach (bool select in new[] { false, true })
            {
                if (select)
                {
                    list.SelectFileName(b);
                }
                // Opening a top menu runs its DropDownOpening handler, which sets its items' states.
                string enabled = "";
                foreach (ToolStripMenuItem top in menu.Items)
                {
                    top.ShowDropDown();
                    Application.DoEvents();
                    top.HideDropDown();
                    enabled += string.Join("", top.DropDownItems.OfType<ToolStripMenuItem>().Where(i => i.Enabled).Select(i => i.Name + ","));
                }
                states.Add(enabled);
            }
            Result(states.ToArray());
        }

        [Fact]
        public void TheMenus_OpenAndFollowTheSelection()
        {
            object[] r = Run(MenuBody);
            // New review opens the list's first picture when none is selected.
            foreach (string item in new[] { "mInfo,", "mAllSelect,", "mSortOfName,", "mFilter,", "mAboutBRIREREL,", "mNewReview," })
            {
                Assert.Contains(item, (string)r[0]);
                Assert.Contains(item, (string)r[1]);
            }
            // Copy, delete and rotation need a selected picture.
            foreach (string item in new[] { "mCopy,", "mDelete,", "mRotateExec_R," })
            {
                Assert.DoesNotContain(item, (string)r[0]);
                Assert.Contains(item, (string)r[1]);
            }
        }

        /// <summary>
        /// The browse window's right rotation of a selected X3F, with its progress dialog made and
        /// shown as rightRotateFileFunc does: the pass turns the file by its tag, and the dialog
        /// closes with its answer already set (No: no file went through the save dialog), so that
        /// ShowDialog returns that answer and not the Cancel of a plain close.
        /// </summary>
        private static void RotateBody()
        {
            string a = DialogTests.X3f("a.x3f", Color.Blue);
            MainWindow window = Browse();
            CtmListView list = Choose(window, Path.Combine(Folder, "images"));
            list.SelectFileName(a);
            Pump(() => list.SelectedItems.Count == 1, 10);
            LanveNor.Ui.Forms.ProgressStatusDialogSelectedItems dialog = new LanveNor.Ui.Forms.ProgressStatusDialogSelectedItems(LanveNor.Common.EFunctionMode.E_ROTATE_R, list);
            string atClose = null;
            dialog.FormClosed += (s, e) => atClose = dialog.DialogResult.ToString();
            DialogResult answer = dialog.ShowDialog(window);
            dialog.Dispose();
            uint angle = 0;
            list.SelectedItems[0].imageFileInfoItem.imageFileInfo.getTagValue(LanveNor.Manager.FileIOManager.EmTagID.TAG_HEAD_ROTATION, ref angle);
            Result(atClose, answer.ToString(), (int)angle);
        }

        [Fact]
        public void RotatingAnX3f_TurnsItAndItsProgressDialogClosesWithItsAnswer()
        {
            object[] r = Run(RotateBody);
            Assert.Equal(new object[] { "No", "No", 90 }, r);
        }
    }
}
