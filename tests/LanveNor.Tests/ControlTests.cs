using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using Xunit;

namespace LanveNor.Tests
{
    /// <summary>
    /// Rules of 001's controls that the browse window rests on: the folder tree over the shell
    /// namespace (shell32 stand-in), the tree's drag and drop, and the toolbar's thumbnail slider.
    /// Runs under Xvfb.
    /// </summary>
    public class ControlTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "LanveNorTree_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_root))
            {
                Directory.Delete(m_root, true);
            }
        }

        /// <summary>
        /// Runs body in a domain whose entry program stands in a folder with the stand-in engines,
        /// as MainProcess (which the tree asks about CinemaDNG folders) finds them beside it.
        /// </summary>
        private string RunBesideEngines(CrossAppDomainDelegate body)
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            string program = Path.Combine(m_root, "program");
            Directory.CreateDirectory(Path.Combine(program, "sensor"));
            foreach (string lib in new[] { "SurfaceManager.dylib", "HuffmanDll.dylib" })
            {
                File.Copy(Path.Combine(build, lib), Path.Combine(program, lib));
            }
            foreach (string engine in Directory.GetFiles(Path.Combine(build, "sensor"), "*.dylib"))
            {
                File.Copy(engine, Path.Combine(program, "sensor", Path.GetFileName(engine)));
            }
            AssemblyBuilder host = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("TreeHost"), AssemblyBuilderAccess.Save, program);
            TypeBuilder type = host.DefineDynamicModule("TreeHost", "TreeHost.exe").DefineType("TreeHost", TypeAttributes.Public);
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            main.GetILGenerator().Emit(OpCodes.Ldc_I4_0);
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            host.SetEntryPoint(main);
            host.Save("TreeHost.exe");

            AppDomain domain = AppDomain.CreateDomain("TreeHost", null, new AppDomainSetup { ApplicationBase = build });
            try
            {
                domain.ExecuteAssembly(Path.Combine(program, "TreeHost.exe"));
                domain.SetData("root", m_root);
                domain.DoCallBack(body);
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void TreeBody()
        {
            string photos = Path.Combine((string)AppDomain.CurrentDomain.GetData("root"), "photos");
            using (CtmTreeView tree = new CtmTreeView())
            {
                tree.initCtmTreeView();
                tree.setTreeViewTargetPath(photos);
                TreeNode node = tree.treeWnd.SelectedNode;
                node.Expand();
                AppDomain.CurrentDomain.SetData("result", tree.CtmGetSelectdDirectory() + "|"
                    + string.Join(",", node.Nodes.Cast<TreeNode>().Select(n => n.Text + "=" + ((ShellItem)n.Tag).Path)));
            }
        }

        /// <summary>
        /// A folder is found in the tree by its path and selected; its subfolders are listed in
        /// natural name order, without hidden folders, files and CinemaDNG clip folders.
        /// </summary>
        [Fact]
        public void TreeSelectsFolderByPathAndListsItsFolders()
        {
            string photos = Path.Combine(m_root, "photos");
            foreach (string name in new[] { "Photo10", "Photo2", ".cache", "CLIP" })
            {
                Directory.CreateDirectory(Path.Combine(photos, name));
            }
            File.WriteAllText(Path.Combine(photos, "a.x3f"), "x");
            File.WriteAllText(Path.Combine(photos, "CLIP", "CLIP_000001.DNG"), "x");

            Assert.Equal(photos + "|Photo2=" + Path.Combine(photos, "Photo2") + ",Photo10=" + Path.Combine(photos, "Photo10"),
                RunBesideEngines(TreeBody));
        }

        private class DropTree : CtmTreeViewWnd
        {
            public DragDropEffects Enter(IDataObject data, int keyState)
            {
                DragEventArgs e = new DragEventArgs(data, keyState, 0, 0, DragDropEffects.All, DragDropEffects.None);
                OnDragEnter(e);
                return e.Effect;
            }
        }

        /// <summary>Files dragged onto the tree: Shift moves, Ctrl or the plain left button copies; other data is refused.</summary>
        [Theory]
        [InlineData(true, 1 | 4, DragDropEffects.Move)]
        [InlineData(true, 1 | 8, DragDropEffects.Copy)]
        [InlineData(true, 1, DragDropEffects.Copy)]
        [InlineData(false, 1, DragDropEffects.None)]
        public void TreeDragEnterPicksMoveOrCopy(bool files, int keyState, DragDropEffects expected)
        {
            DataObject data = files ? new DataObject(DataFormats.FileDrop, new[] { m_root }) : new DataObject(DataFormats.Text, "x");
            using (DropTree tree = new DropTree())
            {
                Assert.Equal(expected, tree.Enter(data, keyState));
            }
        }

        /// <summary>The toolbar's thumbnail slider keeps its value in 0..10 and its buttons step by one up to the ends.</summary>
        [Theory]
        [InlineData(15, true, 10)]
        [InlineData(-3, false, 0)]
        [InlineData(4, true, 5)]
        [InlineData(4, false, 3)]
        public void ThumbnailSliderStaysInRange(int value, bool right, int expected)
        {
            using (CtmMwToolThumbS toolbar = new CtmMwToolThumbS())
            {
                CtmMultiSlider slider = toolbar.toolStripMultiSlider;
                slider.SliderValue = value;
                CtmButtonRepair button = right ? slider.ctmButtonR : slider.ctmButtonL;
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(button, new object[] { EventArgs.Empty });
                Assert.Equal(expected, slider.SliderValue);
            }
        }
    }
}
