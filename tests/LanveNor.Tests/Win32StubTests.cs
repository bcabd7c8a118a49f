/*
 * Runs the program's file, trash, crash-dump and folder-tree jobs through LanveNorUtility,
 * MiniDump and the tree controls, against real files. Each test instance creates its own root
 * under the temp path in the constructor and removes it, with everything in it, in Dispose.
 * MakeFolder fills folders with marked files so the checks can tell which folder a file came from.
 * The drop and delete tests build SHFILEOPSTRUCT values and check both the return code and the
 * resulting tree. The typed-path test hands its body to Run from ProgramHost and checks the values
 * it gets back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// The program's jobs that go through Windows calls, run here through the stand-ins that the
    /// dllmaps of LanveNor.Common's config point at: the folder tree's drag and drop (move or copy
    /// of folders by SHFileOperation, built as CtmTreeViewWnd builds it), the browse window's
    /// delete to the recycle bin, the crash dump written before the error dialog, and the folder
    /// tree's scroll information (user32) read when a path is typed above the tree.
    /// </summary>
    public class Win32StubTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form, 32 hex digits without hyphens, keeps the roots of different tests
        /// apart.
        /// </summary>
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "LanveNorWin32_" + Guid.NewGuid().ToString("N"));

        public Win32StubTests()
        {
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            // The delete is recursive, so the folders and trash the tests leave behind go with the
            // root.
            Directory.Delete(m_root, true);
        }

        private string MakeFolder(string name)
        {
            string path = Path.Combine(m_root, name);
            Directory.CreateDirectory(Path.Combine(path, "sub"));
            // Each file's text is its folder's name, with "/sub" added below, so after a move or
            // copy the content shows where the file came from.
            File.WriteAllText(Path.Combine(path, "a.x3f"), name);
            File.WriteAllText(Path.Combine(path, "sub", "b.jpg"), name + "/sub");
            return path;
        }

        /// <summary>The tree's drop: the dragged folders as a NUL-ended list, the dropped-on folder as destination.</summary>
        private static int DropFolders(string[] dirs, string destination, bool move)
        {
            string todir = "";
            foreach (string dir in dirs)
            {
                todir += dir + "\0";
            }
            // The second NUL ends the list: for one and two, pFrom is one\0two\0\0.
            todir += "\0";

            LanveNorUtility.SHFILEOPSTRUCT option = new LanveNorUtility.SHFILEOPSTRUCT();
            option.hwnd = IntPtr.Zero;
            option.wFunc = move ? LanveNorUtility.FOFunc.FO_MOVE : LanveNorUtility.FOFunc.FO_COPY;
            option.pFrom = todir;
            option.pTo = destination;
            // No confirmation is asked before a destination folder the operation needs is created.
            option.fFlags = LanveNorUtility.FOFlags.FOF_NOCONFIRMMKDIR;
            option.fAnyOperationsAborted = false;
            option.hNameMappings = IntPtr.Zero;
            option.lpszProgressTitle = "Hello";
            return LanveNorUtility.SHFileOperation(ref option);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FolderDrop_MovesOrCopiesTheFoldersWithTheirContentIntoTheTarget(bool move)
        {
            string one = MakeFolder("one"), two = MakeFolder("two"), target = MakeFolder("target");

            // 0 means success; the folders land under target by name, e.g. target/one/sub/b.jpg.
            Assert.Equal(0, DropFolders(new[] { one, two }, target, move));

            foreach (string name in new[] { "one", "two" })
            {
                Assert.Equal(name, File.ReadAllText(Path.Combine(target, name, "a.x3f")));
                Assert.Equal(name + "/sub", File.ReadAllText(Path.Combine(target, name, "sub", "b.jpg")));
                // The source folder is gone after a move and still there after a copy.
                Assert.Equal(!move, Directory.Exists(Path.Combine(m_root, name)));
            }
            // The target's own file is untouched by what was dropped into it.
            Assert.Equal("target", File.ReadAllText(Path.Combine(target, "a.x3f")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FolderDrop_OntoItsOwnSubfolderFailsAndLeavesTheFolderAsItWas(bool move)
        {
            string one = MakeFolder("one");

            // Dropping a folder into its own subfolder must return nonzero, for move and copy
            // alike.
            Assert.NotEqual(0, DropFolders(new[] { one }, Path.Combine(one, "sub"), move));

            // sub still holds only b.jpg, so nothing of the folder was copied or moved into it.
            Assert.Equal(new[] { Path.Combine(one, "sub", "b.jpg") }, Directory.GetFiles(Path.Combine(one, "sub"), "*", SearchOption.AllDirectories));
            Assert.Equal("one", File.ReadAllText(Path.Combine(one, "a.x3f")));
        }

        [Fact]
        public void DeleteToRecycleBin_TakesTheFolderAwayAndKeepsItInTheTrash()
        {
            string one = MakeFolder("one");
            string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // This points the trash at the test root, so the delete lands in m_root/data/Trash.
            // The old value is put back in finally even if the call throws.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(m_root, "data"));
            int retVal;
            try
            {
                // as the browse window deletes a folder: the path closed by a second NUL, to the recycle bin without asking
                LanveNorUtility.SHFILEOPSTRUCT fileOpsStruct = new LanveNorUtility.SHFILEOPSTRUCT();
                fileOpsStruct.wFunc = LanveNorUtility.FOFunc.FO_DELETE;
                fileOpsStruct.pFrom = one + '\0';
                fileOpsStruct.pTo = null;
                fileOpsStruct.fFlags = LanveNorUtility.FOFlags.FOF_ALLOWUNDO | LanveNorUtility.FOFlags.FOF_NOCONFIRMATION;
                fileOpsStruct.lpszProgressTitle = "Hello";
                retVal = LanveNorUtility.SHFileOperation(ref fileOpsStruct);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            }

            Assert.Equal(0, retVal);
            Assert.False(Directory.Exists(one));
            string trash = Path.Combine(m_root, "data", "Trash");
            // The trash keeps the folder under files and its original path as a Path= line in
            // info/one.trashinfo, as the freedesktop trash layout does.
            Assert.Equal("one/sub", File.ReadAllText(Path.Combine(trash, "files", "one", "sub", "b.jpg")));
            Assert.Contains("Path=" + one + "\n", File.ReadAllText(Path.Combine(trash, "info", "one.trashinfo")));
        }

        private static void TypedPathBody()
        {
            // The name is long so that the tree needs horizontal scrolling, which gives a range
            // above 0.
            string folder = Path.Combine(Folder, "images", "a folder with a name long enough to scroll the tree sideways");
            Directory.CreateDirectory(folder);
            MainWindow window = UiTests.Browse();
            CtmTreeView tree = Field<CtmTreeView>(window, "treeView");
            // The path typed in the box above the tree, then Enter.
            CtmCmbDropDown box = Field<CtmCmbDropDown>(window, "cmbTreeUpper");
            box.editSelectedItem.Text = folder;
            // The key handler is called by its name with an Enter key event, as the box would
            // raise it.
            Call(window, "editSelectedItem_KeyDown", box.editSelectedItem, new KeyEventArgs(Keys.Return));
            // This pumps until the list view shows the typed folder, so the tree has followed the
            // path before it is read.
            UiTests.Pump(() => Field<CtmListView>(window, "ctmListView").FolderPath == folder);
            // The tree's scroll information is its Mono scroll bar's.
            HScrollBar bar = (HScrollBar)typeof(TreeView).GetField("hbar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree.treeWnd);
            // Four values are passed on: the selected folder, the tree's reported range, the bar's
            // maximum (0 when hidden) and its position. The test reads them as r[0] to r[3].
            Result(tree.CtmGetSelectdDirectory(), tree.GetHScrollMaxValue(), bar.Visible ? bar.Maximum : 0, bar.Value);
        }

        [Fact]
        public void TypingAPathAboveTheTree_SelectsItsFolderAndReadsTheTreesScrollRange()
        {
            object[] r = Run(TypedPathBody);
            Assert.EndsWith("sideways", (string)r[0]);
            Assert.True((int)r[1] > 0, "range " + r[1]);
            // The range from GetHScrollMaxValue must match the bar's own maximum, and the bar must
            // sit at position 0.
            Assert.Equal(r[2], r[1]);
            Assert.Equal(0, r[3]);
        }

        [Fact]
        public void CrashDump_WritesTheStateOfThisProcessToTheOpenFile()
        {
            string path = Path.Combine(m_root, "CrashDump.dmp");
            bool written;
            // as the program's exception handler writes it
            using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
            {
                // The dump is written through the open stream's handle, not its path, with the
                // file shared for writing.
                written = MiniDump.Write(fileStream.SafeFileHandle, MiniDump.Option.Normal);
            }

            Assert.True(written);
            string dump = File.ReadAllText(path);
            // The dump text must carry this process's id on a line of its own and name
            // LanveNor.Common.dll.
            Assert.Contains("process id: " + Process.GetCurrentProcess().Id + "\n", dump);
            Assert.Contains("LanveNor.Common.dll", dump);
        }
    }
}
