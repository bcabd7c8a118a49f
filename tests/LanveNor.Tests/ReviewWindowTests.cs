using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using Xunit;

namespace LanveNor.Tests
{
    /// <summary>
    /// The developing window (001's ReviewWindow) on an X3F the tests make: it opens from the browse
    /// window's list, developed by 005 and the engine stand-in, and its palettes, zoom, loupe, guide,
    /// undo and redo, automatic adjustment and settings work on the developed image. MainProcess is
    /// a singleton that finds the engine libraries beside the entry program, so each test runs in its
    /// own application domain started from a small program in a temp folder with copies of the
    /// stand-in engines (stubs/). Runs under Xvfb.
    /// </summary>
    public class ReviewWindowTests
    {
        private static object[] Run(CrossAppDomainDelegate body)
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "LanveNorReview_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sensor"));
            foreach (string lib in new[] { "SurfaceManager.dylib", "HuffmanDll.dylib" })
            {
                File.Copy(Path.Combine(build, lib), Path.Combine(folder, lib));
            }
            foreach (string engine in Directory.GetFiles(Path.Combine(build, "sensor"), "*.dylib"))
            {
                File.Copy(engine, Path.Combine(folder, "sensor", Path.GetFileName(engine)));
            }
            AssemblyBuilder program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ReviewHost"), AssemblyBuilderAccess.Save, folder);
            TypeBuilder type = program.DefineDynamicModule("ReviewHost", "ReviewHost.exe").DefineType("ReviewHost", TypeAttributes.Public);
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            ILGenerator il = main.GetILGenerator();
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save("ReviewHost.exe");

            AppDomain domain = AppDomain.CreateDomain("ReviewHost", null, new AppDomainSetup { ApplicationBase = build });
            try
            {
                domain.ExecuteAssembly(Path.Combine(folder, "ReviewHost.exe"));
                domain.SetData("folder", folder);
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

        /// <summary>Width and height of a raw image the review window takes (the half-size F23 image).</summary>
        private const int W = 2352, H = 1568;

        /// <summary>
        /// An X3F 4.0 of process version 3.0.0.0 (FileIOTests' makers) of a W x H picture, left half
        /// blue, right half brown: the camera preview, the RAW section (uncompressed RGB), the thumbnail.
        /// </summary>
        private static string X3f(string name)
        {
            MemoryStream header = new MemoryStream();
            BinaryWriter w = FileIOTests.Header(header, "FOVb", 0x00040000, true, 0, W, H, 0, 3);
            w.Write(0u); w.Write(0u);                            // no extended header
            string path = Path.Combine(Folder, "images", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            byte[] rgb = new byte[W * H * 3];
            for (int i = 0; i < W * H; i++)
            {
                bool left = (i % W) < W / 2;
                rgb[i * 3] = (byte)(left ? 0 : 120);
                rgb[i * 3 + 1] = (byte)(left ? 0 : 100);
                rgb[i * 3 + 2] = (byte)(left ? 255 : 80);
            }
            using (Bitmap gray = new Bitmap(64, 48, PixelFormat.Format24bppRgb))
            {
                byte[] preview = FileIOTests.Section(2, 0x12, 64, 48, FileIOTests.ExifJpeg(gray, EmByteOrder.LITTLE_ENDIAN));
                File.WriteAllBytes(path, FileIOTests.Container(header.ToArray(), 0,
                    "IMA2", preview, "IMA2", FileIOTests.Section(1, 3, W, H, rgb), "IMA2", preview));
            }
            return path;
        }

        private static bool Pump(Func<bool> until, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end && !until())
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }

        private static double Brightness(Image image)
        {
            using (Bitmap bmp = new Bitmap(image))
            {
                double sum = 0;
                int n = 0;
                for (int y = 0; y < bmp.Height; y += 4)
                {
                    for (int x = 0; x < bmp.Width; x += 4)
                    {
                        Color c = bmp.GetPixel(x, y);
                        sum += c.R + c.G + c.B;
                        n++;
                    }
                }
                return sum / (3.0 * n);
            }
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static void Click(LanveNor.ReviewWindow rw, string menuItem)
        {
            Field<ToolStripItem>(rw, menuItem).PerformClick();
        }

        /// <summary>Waits until the picture box shows a developed image other than the one given.</summary>
        private static bool NextImage(LanveNor.ReviewWindow rw, Image previous)
        {
            return Pump(() => rw.pictBox.Image != null && rw.pictBox.Image != previous && Brightness(rw.pictBox.Image) > 0, 30);
        }

        /// <summary>
        /// Starts as the program does (settings, process, browse window), lists the X3F in a browse
        /// list and opens it in a review window, then waits for its first developed image.
        /// </summary>
        private static LanveNor.ReviewWindow Open()
        {
            LanveNor.Manager.PreferenceManager.PreferenceManager.m_strPreferenceFilePath = Path.Combine(Folder, "user", "preference.xml");
            MainProcess mp = MainProcess.getInstance();
            Assert.Equal(0, mp.initializePreferenceMgr());
            Assert.Equal(0, mp.initializeProcess());
            LanveNor.MainWindow.GetInstance(null);
            string path = X3f("a.x3f");
            Form host = new Form { ClientSize = new Size(400, 300) };
            CtmListView list = new CtmListView { Dock = DockStyle.Fill, ThumbnailSize = new Size(60, 60) };
            host.Controls.Add(list);
            host.Show();
            list.Items.BoolAdd(path);
            list.CreateSafeItems();
            LanveNor.ReviewWindow rw = new LanveNor.ReviewWindow(list, list.Items[0], 1, (short)EProcessMode.E_PROCESS_MODE_COLOR, DuplicateImage.Unique);
            rw.Show();
            Assert.True(NextImage(rw, null), "the first developed image did not come");
            Assert.True(Pump(() => rw.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 10));
            return rw;
        }

        // ---- the jobs ----

        private static void ShowBody()
        {
            LanveNor.ReviewWindow rw = Open();
            using (Bitmap shown = new Bitmap(rw.pictBox.Image))
            {
                Color left = shown.GetPixel(shown.Width / 4, shown.Height / 2);
                Color right = shown.GetPixel(shown.Width * 3 / 4, shown.Height / 2);
                Result(shown.Width, shown.Height, left.B, left.R, right.R, right.B);
            }
        }

        [Fact]
        public void OpeningARaw_ShowsItsDevelopedImage()
        {
            object[] r = Run(ShowBody);
            // Fitted into the view with the picture's 3:2 shape.
            Assert.InRange(Math.Abs((int)r[0] * 2 - (int)r[1] * 3), 0, 6);
            // Left half blue, right half brown, as in the raw data.
            Assert.True((int)(byte)r[2] > 200 && (int)(byte)r[3] < 40, "left B " + r[2] + " R " + r[3]);
            Assert.True((int)(byte)r[4] > (int)(byte)r[5], "right R " + r[4] + " B " + r[5]);
        }

        private static void PaletteBody()
        {
            LanveNor.ReviewWindow rw = Open();
            TotalAdjustPanel panel = PaletteParam.Palette1.PnlTotalAdjust;
            Image before = rw.pictBox.Image;
            double dark = Brightness(before);
            panel.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            bool developed = NextImage(rw, before);
            Result(panel.mltSliderExposure.Id.ToString(), developed, dark, Brightness(rw.pictBox.Image));
        }

        [Fact]
        public void ExposureSlider_DevelopsTheImageAgainBrighter()
        {
            object[] r = Run(PaletteBody);
            Assert.Equal("E_FID_srExposureColor", r[0]);
            Assert.True((bool)r[1], "no new image after the slider moved");
            Assert.True((double)r[3] > (double)r[2] + 5, r[2] + " -> " + r[3]);
        }

        private static void UndoRedoBody()
        {
            LanveNor.ReviewWindow rw = Open();
            TotalAdjustPanel panel = PaletteParam.Palette1.PnlTotalAdjust;
            double original = Brightness(rw.pictBox.Image);
            Image image = rw.pictBox.Image;
            panel.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            NextImage(rw, image);
            double changed = Brightness(rw.pictBox.Image);

            image = rw.pictBox.Image;
            Click(rw, "mUndo");
            bool undone = NextImage(rw, image);
            double afterUndo = Brightness(rw.pictBox.Image);
            int sliderAfterUndo = panel.mltSliderExposure.ctmMultiSlider.SliderValue;

            image = rw.pictBox.Image;
            Click(rw, "mRedo");
            bool redone = NextImage(rw, image);
            Result(original, changed, undone, afterUndo, sliderAfterUndo, redone, Brightness(rw.pictBox.Image), panel.mltSliderExposure.ctmMultiSlider.SliderValue);
        }

        [Fact]
        public void UndoAndRedo_StepTheAdjustmentBackAndForth()
        {
            object[] r = Run(UndoRedoBody);
            Assert.True((double)r[1] > (double)r[0] + 5);
            Assert.True((bool)r[2], "undo developed nothing");
            Assert.InRange((double)r[3], (double)r[0] - 2, (double)r[0] + 2);
            Assert.Equal(0, r[4]);
            Assert.True((bool)r[5], "redo developed nothing");
            Assert.InRange((double)r[6], (double)r[1] - 2, (double)r[1] + 2);
            Assert.Equal(10, r[7]);
        }
    }
}
