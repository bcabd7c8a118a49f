using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.View;
using Xunit;

namespace LanveNor.Tests
{
    /// <summary>
    /// The browse window's thumbnail list (001's Windows Forms CtmListView) on a folder of images
    /// the tests make: the folder's images are listed with their information and thumbnails, and
    /// the keyboard selects in the list. The list reads files through 005's MainProcess, a
    /// singleton that finds the engine libraries beside the entry program, so each test runs in
    /// its own application domain started from a small program in a temp folder with copies of
    /// the stand-in engines (stubs/). Runs under Xvfb.
    /// </summary>
    public class UiTests
    {
        private static object[] Run(CrossAppDomainDelegate body, object argument = null)
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "LanveNorUi_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sensor"));
            foreach (string lib in new[] { "SurfaceManager.dylib", "HuffmanDll.dylib" })
            {
                File.Copy(Path.Combine(build, lib), Path.Combine(folder, lib));
            }
            foreach (string engine in Directory.GetFiles(Path.Combine(build, "sensor"), "*.dylib"))
            {
                File.Copy(engine, Path.Combine(folder, "sensor", Path.GetFileName(engine)));
            }
            AssemblyBuilder program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("UiHost"), AssemblyBuilderAccess.Save, folder);
            TypeBuilder type = program.DefineDynamicModule("UiHost", "UiHost.exe").DefineType("UiHost", TypeAttributes.Public);
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            ILGenerator il = main.GetILGenerator();
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save("UiHost.exe");

            AppDomain domain = AppDomain.CreateDomain("UiHost", null, new AppDomainSetup { ApplicationBase = build });
            try
            {
                domain.ExecuteAssembly(Path.Combine(folder, "UiHost.exe"));
                domain.SetData("folder", folder);
                domain.SetData("argument", argument);
                domain.DoCallBack(body);
                return (object[])domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        // ---- inside the program's domain ----

        private static string Folder { get { return (string)AppDomain.CurrentDomain.GetData("folder"); } }

        private static void Result(params object[] values)
        {
            AppDomain.CurrentDomain.SetData("result", values);
        }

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
    }
}
