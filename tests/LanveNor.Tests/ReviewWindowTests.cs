/*
 * Runs the review window end to end inside the program's own process. Each test hands one private
 * body method to Run, with an optional argument. The body builds its files under Folder and opens
 * a review window, either directly (ShowReview) or through the browse window's double-click
 * handler (DoubleClick). It then works menus, palettes and private handlers and reports what it
 * saw through Result, whose values come back to the test as an object array that is asserted by
 * index. Pump keeps the message loop turning while a develop is pending. Answer arms a timer
 * before any call that opens a modal dialog, because ShowDialog blocks the body until that timer
 * answers it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// The developing window (001's ReviewWindow) on an X3F the tests make: it opens from the browse
    /// window's list, developed by 005 and the engine stand-in, and its palettes, zoom, loupe, guide,
    /// undo and redo, automatic adjustment and settings work on the developed image. MainProcess is
    /// a singleton that finds the engine libraries beside the entry program, so each test runs in its
    /// own process (ProgramHost) started from a small program in a temp folder with copies of the
    /// stand-in engines (stubs/). Runs under Xvfb.
    /// </summary>
    public class ReviewWindowTests
    {
        // ---- inside the program's process ----

        /// <summary>Width and height of a raw image the review window takes (the half-size F23 image).</summary>
        private const int W = 2352, H = 1568;

        /// <summary>
        /// An X3F 4.0 of process version 3.0.0.0 (FileIOTests' makers) of a W x H picture, left half
        /// blue, right half brown: the camera preview, the RAW section (uncompressed RGB), the thumbnail.
        /// </summary>
        private static string X3f(string name)
        {
            // The header is built in its own stream so its bytes can be handed to Container ahead
            // of the sections.
            MemoryStream header = new MemoryStream();
            // W and H go into the header here, so the RAW section written below must be made with
            // the same W x H or the two disagree.
            BinaryWriter w = FileIOTests.Header(header, "FOVb", 0x00040000, true, 0, W, H, 0, 3);
            w.Write(0u); w.Write(0u);                            // no extended header
            // Every X3F goes into the same images folder. A browse list chosen on that folder
            // therefore holds all files a test has made, which NextPreviousBody relies on.
            string path = Path.Combine(Folder, "images", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Three bytes per pixel with no row padding: 2352 * 1568 * 3 = 11,063,808 bytes.
            byte[] rgb = new byte[W * H * 3];
            for (int i = 0; i < W * H; i++)
            {
                // i % W is the pixel's column. Columns 0 to 1175 (W / 2 = 1176) are the left half,
                // 1176 to 2351 the right half.
                bool left = (i % W) < W / 2;
                // Bytes run R, G, B per pixel. Left is (0, 0, 255), pure blue. Right is (120, 100,
                // 80), where red stays above blue, which the brown checks in the tests rely on.
                rgb[i * 3] = (byte)(left ? 0 : 120);
                rgb[i * 3 + 1] = (byte)(left ? 0 : 100);
                rgb[i * 3 + 2] = (byte)(left ? 255 : 80);
            }
            // The preview's pixels are never checked. Only the developed RAW section decides what
            // the tests see.
            using (Bitmap gray = new Bitmap(64, 48, PixelFormat.Format24bppRgb))
            {
                // The same preview bytes are used twice, once before the RAW section as the camera
                // preview and once after it as the thumbnail.
                byte[] preview = FileIOTests.Section(2, 0x12, 64, 48, FileIOTests.ExifJpeg(gray, EmByteOrder.LITTLE_ENDIAN));
                File.WriteAllBytes(path, FileIOTests.Container(header.ToArray(), 0,
                    "IMA2", preview, "IMA2", FileIOTests.Section(1, 3, W, H, rgb), "IMA2", preview));
            }
            // Tests that only need the file on disk ignore this return value and rely on the fixed
            // location under Folder.
            return path;
        }

        /// <summary>
        /// Polls the condition while pumping Windows messages, so that develop results posted to
        /// the UI thread, timers and repaints can run during the wait. It gives up after the given
        /// number of seconds. It returns one last evaluation, so a condition met during the final
        /// sleep still counts. With () =&gt; false it is simply a wait of that length that keeps
        /// the window painting.
        /// </summary>
        internal static bool Pump(Func<bool> until, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end && !until())
            {
                Application.DoEvents();
                // The 20 ms sleep keeps the loop from spinning. A single wait can therefore
                // overshoot its deadline by about one sleep plus one DoEvents.
                Thread.Sleep(20);
            }
            return until();
        }

        /// <summary>
        /// Mean channel value on a 0 to 255 scale, read from every fourth pixel in each direction
        /// (one sample in sixteen). Each sample adds R+G+B and the total is divided by 3n. For the
        /// raw picture's two halves that gives ((0+0+255) + (120+100+80)) / 2 / 3 = 92.5.
        /// </summary>
        private static double Brightness(Image image)
        {
            // GetPixel needs a Bitmap, so the image is copied. Only the copy is disposed, never
            // the image the window shows.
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

        /// <summary>
        /// Menu items are private fields found by name. PerformClick runs their Click handlers on
        /// this thread, so a modal dialog they open blocks here until a timer from Answer closes
        /// it.
        /// </summary>
        private static void Click(LanveNor.ReviewWindow rw, string menuItem)
        {
            Field<ToolStripItem>(rw, menuItem).PerformClick();
        }

        /// <summary>Waits until the picture box shows a developed image other than the one given.</summary>
        private static bool NextImage(LanveNor.ReviewWindow rw, Image previous)
        {
            // The check is by reference: any new Image object passes, whatever its content. With
            // previous null, the first non-null image passes. Brightness above 0 rejects an
            // all-black image.
            return Pump(() => rw.pictBox.Image != null && rw.pictBox.Image != previous && Brightness(rw.pictBox.Image) > 0, 30);
        }

        /// <summary>
        /// Starts as the program does (settings, process, browse window), lists the X3F in a browse
        /// list and opens it in a review window, then waits for its first developed image.
        /// </summary>
        internal static LanveNor.ReviewWindow Open()
        {
            // ShowReview returns as soon as the window is shown, and the develop completes later,
            // hence the wait.
            LanveNor.ReviewWindow rw = ShowReview(X3f("a.x3f"));
            Assert.True(NextImage(rw, null), "the first developed image did not come");
            // Waiting for the end-of-request status lets the next action start with no develop
            // still running from the first one.
            Assert.True(Pump(() => rw.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 10));
            return rw;
        }

        /// <summary>Starts as the program does (settings, process, browse window) and shows a review window on path, listed in a browse list.</summary>
        private static LanveNor.ReviewWindow ShowReview(string path)
        {
            // The preference path is a static field, so it must be set before
            // initializePreferenceMgr reads it. That keeps the settings inside the temp folder.
            LanveNor.Manager.PreferenceManager.PreferenceManager.m_strPreferenceFilePath = Path.Combine(Folder, "user", "preference.xml");
            MainProcess mp = MainProcess.getInstance();
            // Both initializers report success as 0. They are called in this order, preferences
            // first.
            Assert.Equal(0, mp.initializePreferenceMgr());
            Assert.Equal(0, mp.initializeProcess());
            // Creates the browse window instance before any review window, as the program's own
            // start-up does.
            LanveNor.MainWindow.GetInstance(null);
            // A bare host form carries the list, so the review window gets a real, visible list to
            // step through without the browse window's folder logic.
            Form host = new Form { ClientSize = new Size(400, 300) };
            CtmListView list = new CtmListView { Dock = DockStyle.Fill, ThumbnailSize = new Size(60, 60) };
            host.Controls.Add(list);
            host.Show();
            list.Items.BoolAdd(path);
            // CreateSafeItems is called after BoolAdd and before Items[0] is read. The item used
            // below is the one this step makes.
            list.CreateSafeItems();
            // The window is given the list as well as the item, which is what lets the next and
            // previous commands move through the list.
            LanveNor.ReviewWindow rw = new LanveNor.ReviewWindow(list, list.Items[0], 1, (short)EProcessMode.E_PROCESS_MODE_COLOR, DuplicateImage.Unique);
            rw.Show();
            return rw;
        }

        // ---- the jobs ----

        private static void ShowBody()
        {
            LanveNor.ReviewWindow rw = Open();
            using (Bitmap shown = new Bitmap(rw.pictBox.Image))
            {
                // A quarter and three quarters across lie well inside each half, away from the
                // seam where scaling can blend the two colours.
                Color left = shown.GetPixel(shown.Width / 4, shown.Height / 2);
                Color right = shown.GetPixel(shown.Width * 3 / 4, shown.Height / 2);
                // Order matters to the test: width, height, left B, left R, right R, right B.
                Result(shown.Width, shown.Height, left.B, left.R, right.R, right.B);
            }
        }

        [Fact]
        public void OpeningARaw_ShowsItsDevelopedImage()
        {
            // No argument is passed, so the body runs with its fixed file a.x3f.
            object[] r = Run(ShowBody);
            // Fitted into the view with the picture's 3:2 shape.
            Assert.InRange(Math.Abs((int)r[0] * 2 - (int)r[1] * 3), 0, 6);
            // Left half blue, right half brown, as in the raw data.
            Assert.True((byte)r[2] > 200 && (byte)r[3] < 40, "left B " + r[2] + " R " + r[3]);
            // Brown has R 120 against B 80 in the raw data. If the channels were swapped, the
            // right half would read bluer than red.
            Assert.True((byte)r[4] > (byte)r[5], "right R " + r[4] + " B " + r[5]);
        }

        /// <summary>The browse window on the folder of path, and the review window a double-click on path's item opens.</summary>
        private static LanveNor.ReviewWindow DoubleClick(string path)
        {
            // The browse window is opened as the program opens it, unlike ShowReview's bare host
            // form.
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, Path.GetDirectoryName(path));
            // The item is selected first because the handler below is given SelectedItems[0] as
            // its clicked item.
            list.SelectFileName(path);
            // What a double-click on the item calls.
            Call(window, "ctmListView_ItemDoubleClick", list, new ItemClickEventArgs(list.SelectedItems[0], Point.Empty, MouseButtons.Left));
            // The handler opens the window without returning it, so it is looked up among the open
            // forms. The result is null if none opened.
            return Application.OpenForms.OfType<LanveNor.ReviewWindow>().FirstOrDefault();
        }

        private static void BrowseOpenBody()
        {
            // The name handed to Run as its second argument reaches the body through the AppDomain
            // data slot "argument".
            string name = (string)AppDomain.CurrentDomain.GetData("argument");
            string path = Path.Combine(Folder, "images", name);
            // Only names ending in .x3f take the RAW path. Any other name gets a 600 x 400 picture
            // written by the GDI+ TIFF encoder.
            if (name.EndsWith(".x3f"))
            {
                X3f(name);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Bitmap picture = X3IEditWindowTests.Picture(600, 400, Color.Blue))
                {
                    picture.Save(path, ImageFormat.Tiff);
                }
            }
            LanveNor.ReviewWindow rw = DoubleClick(path);
            // If no window opened, NextImage is never called and only two values go back. The
            // test's first two asserts then fail with their messages before it indexes further.
            if (rw == null || !NextImage(rw, null))
            {
                Result(rw != null, false);
                return;
            }
            // On the screen, also after the window is painted again.
            rw.pictBox.Invalidate();
            Pump(() => false, 1);
            // ImageRectangle is where the picture is drawn inside the box, so margins around a
            // fitted image are not sampled.
            Rectangle image = rw.pictBox.ImageRectangle;
            using (Bitmap screen = new Bitmap(image.Width, image.Height))
            {
                using (Graphics g = Graphics.FromImage(screen))
                {
                    // CopyFromScreen reads the display (Xvfb here). Pixels are therefore taken
                    // from what was really drawn.
                    g.CopyFromScreen(rw.pictBox.PointToScreen(image.Location), Point.Empty, image.Size);
                }
                Color left = screen.GetPixel(screen.Width / 4, screen.Height / 2);
                Color right = screen.GetPixel(screen.Width * 3 / 4, screen.Height / 2);
                // The two leading trues fill the slots the early return uses. They are followed by
                // visibility and whether the window's private item points at the clicked file.
                Result(true, true, rw.Visible, Field<CtmListViewItem>(rw, "m_item").FileName == path, (int)left.B, (int)left.R, (int)right.R, (int)right.B);
            }
        }

        [Theory]
        [InlineData("a.x3f")]
        [InlineData("c.tif")]
        public void DoubleClickInTheBrowseList_OpensTheImageDevelopedInTheReviewWindow(string name)
        {
            // The same body runs once for the X3F and once for the TIFF, with the same colour
            // expectations.
            object[] r = Run(BrowseOpenBody, name);
            Assert.True((bool)r[0], "no review window opened");
            Assert.True((bool)r[1], "no developed image came");
            // Items r[2] and r[3] are the window's visibility and the item path check.
            Assert.Equal(new object[] { true, true }, r.Skip(2).Take(2).ToArray());
            // Left half blue, right half brown, as in the file.
            Assert.True((int)r[4] > 200 && (int)r[5] < 40, "left B " + r[4] + " R " + r[5]);
            // Raw brown is R 120 against B 80, a 40-point gap. A margin of 20 leaves room for
            // developing and for screen capture.
            Assert.True((int)r[6] > (int)r[7] + 20, "right R " + r[6] + " B " + r[7]);
        }

        /// <summary>The list's item after closing its review window (File > close): its thumbnail is still drawable.</summary>
        private static void CloseBody()
        {
            // The window comes from the browse list, so closing it has a real list item to leave
            // behind.
            LanveNor.ReviewWindow rw = DoubleClick(X3f("a.x3f"));
            NextImage(rw, null);
            // The item is captured before closing, because the window is disposed afterwards.
            CtmListViewItem item = rw.Item;
            Click(rw, "mClose");
            // Closing can be asynchronous, so the test waits up to 10 s for disposal.
            Pump(() => rw.IsDisposed, 10);
            // Reading Width on a disposed GDI+ image throws ArgumentException. A released
            // thumbnail therefore fails the body with an exception rather than returning false.
            Result(rw.IsDisposed, item.imageFileInfoItem.imageThumb.Width > 0);
        }

        [Fact]
        public void ClosingTheReviewWindow_LeavesTheListItemsThumbnail()
        {
            Assert.Equal(new object[] { true, true }, Run(CloseBody));
        }

        /// <summary>A window opened on the middle of three files steps to the next and the previous file of the list.</summary>
        private static void NextPreviousBody()
        {
            // Three files in one folder place b between a and c in the list.
            X3f("a.x3f");
            X3f("c.x3f");
            LanveNor.ReviewWindow rw = DoubleClick(X3f("b.x3f"));
            NextImage(rw, null);
            // Slots 2 and 3 are placeholders, filled after each step. Both commands are expected
            // enabled on the middle file.
            object[] shown = { Field<ToolStripItem>(rw, "mPrevImage").Enabled, Field<ToolStripItem>(rw, "mNextImage").Enabled, null, null };
            Click(rw, "mNextImage");
            // With null, NextImage accepts whatever image is shown, so this mostly waits for the
            // item's name to change. NextImage pumps on its own, for up to 30 s per check.
            Pump(() => Path.GetFileName(rw.Item.FileName) == "c.x3f" && NextImage(rw, null), 30);
            shown[2] = Path.GetFileName(rw.Item.FileName);
            // The develop for c must finish before stepping back, so the previous command is not
            // issued during a running request.
            Pump(() => rw.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 10);
            Click(rw, "mPrevImage");
            Pump(() => Path.GetFileName(rw.Item.FileName) == "b.x3f", 30);
            shown[3] = Path.GetFileName(rw.Item.FileName);
            Result(shown);
        }

        [Fact]
        public void NextAndPreviousImage_StepThroughTheBrowseList()
        {
            Assert.Equal(new object[] { true, true, "c.x3f", "b.x3f" }, Run(NextPreviousBody));
        }

        /// <summary>The zoom shown and the navigator's picture (its long side) for an X3I, or for a camera-size TIFF of the camera.</summary>
        private static void ZoomShownBody()
        {
            // The name picks the input: an X3I from X3IEditWindowTests, or a W x H TIFF as large
            // as the raw picture.
            string name = (string)AppDomain.CurrentDomain.GetData("argument");
            string path = Path.Combine(Folder, "images", name);
            if (name.EndsWith(".x3i"))
            {
                X3IEditWindowTests.X3i(name);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Bitmap picture = X3IEditWindowTests.Picture(W, H, Color.Blue))
                {
                    File.WriteAllBytes(path, FileIOTests.RgbTiff(picture));
                }
            }
            LanveNor.ReviewWindow rw = DoubleClick(path);
            bool developed = NextImage(rw, null);
            // The navigator picture comes after the main image, so it gets its own wait. If it
            // never comes, its size is reported as 0.
            Pump(() => rw.GuideCtl.imageNaviColor != null, 20);
            Image navi = rw.GuideCtl.imageNaviColor;
            // Only the longer side of the navigator picture is returned, so the check does not
            // depend on the image's orientation.
            Result(developed, Field<LanveNor.Ui.Control.ctmRvToolctrlRightS>(rw, "m_MultiCtrlRight").ctmCmbZoom.SelectedText,
                   navi == null ? 0 : Math.Max(navi.Width, navi.Height));
        }

        [Theory]
        [InlineData("a.x3i")]
        [InlineData("a.tif")]
        public void InTheReviewWindow_ShowsItsZoomAsAPercentageAndANavigatorPicture(string name)
        {
            object[] r = Run(ZoomShownBody, name);
            Assert.True((bool)r[0], "no developed image came");
            // Accepts a number that starts with a digit, with dots or commas in it, then a space
            // and a percent sign, for example "25 %" or "12,5 %".
            Assert.Matches(@"^[0-9][0-9.,]* %", (string)r[1]);
            // For both the X3I and the camera-size TIFF, the navigator's long side must fall
            // between 200 and 232.
            Assert.InRange((int)r[2], 200, 232);
        }

        /// <summary>An X3I whose frames carry no raw data nor process version (as FileIOTests makes it), shown in a review window: the message it shows.</summary>
        private static void X3iNoRawBody()
        {
            // The header is built by hand here instead of through X3IEditWindowTests.X3i, so the
            // frames can carry no RAW section.
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = FileIOTests.Header(ms, "FOVi", 0x00010000, true, 0x4 | 0x8, 64, 48, 0, 3);
            // Sixteen bytes follow the header fields, then the same two zero words as in X3f.
            w.Write((byte)2); w.Write(new byte[15]);
            w.Write(0u); w.Write(0u);
            // Each frame is a "SECf" tag followed by a 64 x 48 header with eight zero bytes and no
            // RAW section.
            MemoryStream frame = new MemoryStream();
            frame.Write(Encoding.ASCII.GetBytes("SECf"), 0, 4);
            FileIOTests.Header(frame, "FOVb", 0x00040000, true, 0, 64, 48, 0).Write(new byte[8]);
            string path = Path.Combine(Folder, "images", "a.x3i");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap picture = X3IEditWindowTests.Picture(64, 48, Color.Blue))
            {
                byte[] jpeg = FileIOTests.Section(2, 0x12, 64, 48, FileIOTests.ExifJpeg(picture, EmByteOrder.LITTLE_ENDIAN));
                // The frame container holds only the JPEG section.
                byte[] f = FileIOTests.Container(frame.ToArray(), 0, "IMA2", jpeg);
                // The file holds the same frame twice under FRAM, then the JPEG at top level.
                File.WriteAllBytes(path, FileIOTests.Container(ms.ToArray(), 0, "FRAM", f, "FRAM", f, "IMA2", jpeg));
            }
            string shown = null;
            // The answer is armed before the window opens, because the refusal can appear while
            // opening. It records the label text and closes the box.
            Answer<MessageBoxDialogOK>(d => { shown = Field<Control>(d, "ctmShadowLabelDialogMessage1").Text; d.Close(); });
            // ShowReview is used instead of the browse double-click, and its returned window is
            // not needed. Only the message is checked.
            ShowReview(path);
            // If no message comes within 20 s, shown stays null, and the test's StartsWith fails
            // on that null.
            Pump(() => shown != null, 20);
            Result(shown);
        }

        [Fact]
        public void X3iWithoutRawData_IsRefusedWithTheUnsupportedCameraMessage()
        {
            // C-07 (E_STR_MSG_ERR_017, 002), without the file name that a failed develop adds.
            Assert.StartsWith("Msg err 017\r\nMsg err 002\r\n\r\n", (string)Run(X3iNoRawBody)[0]);
        }

        /// <summary>Edit > rotate cw on an X3I: whether the save dialog (for files that cannot be turned) came, and the header rotation then in the file.</summary>
        private static void X3iRotateBody()
        {
            // Opened through the browse list, so the window works on a real X3I file on disk.
            LanveNor.ReviewWindow rw = DoubleClick(X3IEditWindowTests.X3i("a.x3i"));
            NextImage(rw, null);
            Pump(() => rw.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 10);
            bool dialog = false;
            // The flag stays false unless a save dialog opens. This test expects none for an X3I.
            Answer<SaveImageDialogReview>(d => { dialog = true; d.Close(); });
            Click(rw, "mRotateR");
            ImageFileInfo info = new ImageFileInfo();
            // The rotation is read back from the file with a fresh FileIOManager, so the check is
            // against what was written to disk and not the window's state.
            new FileIOManager(true).readFileInfo(rw.Item.FileName, info);
            uint rotation = 0;
            info.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref rotation);
            Result(dialog, (int)rotation);
        }

        [Fact]
        public void X3iRotateCw_WritesItsHeaderRotation()
        {
            // The expected values are: no save dialog, and a header rotation of 90 after one
            // clockwise turn.
            Assert.Equal(new object[] { false, 90 }, Run(X3iRotateBody));
        }

        /// <summary>An uncompressed 8-bit RGB TIFF of picture without the (optional) orientation tag.</summary>
        private static byte[] TiffWithoutOrientation(Bitmap picture)
        {
            // Layout: an 8-byte header, the directory at 8, and 2 + 9 * 12 + 4 = 114 bytes of
            // directory, which ends at 122. The three BitsPerSample shorts take 122 to 127, and
            // the pixel strip starts at 128. These offsets are the ones written into the tags.
            int w = picture.Width, h = picture.Height;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // "II" marks little-endian, 42 is the TIFF magic number, and 8 is the offset of the
            // first directory.
            bw.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 }); bw.Write(8u);
            // tag, type (3 SHORT, 4 LONG), count, value: width, height, 8 bits each at 122, none, RGB, strip at 128, 3 samples, one strip
            uint[][] tags = { new uint[] { 256, 4, 1, (uint)w }, new uint[] { 257, 4, 1, (uint)h }, new uint[] { 258, 3, 3, 122 }, new uint[] { 259, 3, 1, 1 },
                              new uint[] { 262, 3, 1, 2 }, new uint[] { 273, 4, 1, 128 }, new uint[] { 277, 3, 1, 3 }, new uint[] { 278, 4, 1, (uint)h },
                              new uint[] { 279, 4, 1, (uint)(w * h * 3) } };
            // Nine entries, written in ascending tag order as TIFF requires. Orientation (274) is
            // left out on purpose.
            bw.Write((ushort)tags.Length);
            // Each entry is 12 bytes. A SHORT value written as a little-endian uint lands in the
            // field's first two bytes, which is where TIFF expects a value that fits.
            foreach (uint[] t in tags) { bw.Write((ushort)t[0]); bw.Write((ushort)t[1]); bw.Write(t[2]); bw.Write(t[3]); }
            // A next-directory offset of 0 ends the chain after this one directory.
            bw.Write(0u);
            // The three 8s land at offset 122, as a little-endian byte array, matching the
            // BitsPerSample entry.
            bw.Write(new ushort[] { 8, 8, 8 }.SelectMany(BitConverter.GetBytes).ToArray());
            // Rows are written top to bottom as R, G, B with no padding, so a 600 x 400 picture
            // takes exactly 600 * 400 * 3 = 720,000 bytes, matching tag 279.
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    Color c = picture.GetPixel(x, y);
                    bw.Write(new[] { c.R, c.G, c.B });
                }
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Edit > rotate cw on a TIFF without an orientation tag, the browse window showing it in its
        /// quick check view: the save dialog (for files that cannot be turned) is cancelled. Gives the
        /// quick check picture's size before and after.
        /// </summary>
        private static void RotateCancelledBody()
        {
            string path = Path.Combine(Folder, "images", "b.tif");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap picture = X3IEditWindowTests.Picture(600, 400, Color.Blue))
            {
                File.WriteAllBytes(path, TiffWithoutOrientation(picture));
            }
            // Opened from the browse list, so the browse window also has this file to show in its
            // quick check view.
            LanveNor.ReviewWindow rw = DoubleClick(path);
            NextImage(rw, null);
            Pump(() => rw.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 10);
            MainWindow window = MainWindow.GetInstance(null);
            // The horizontal thumbnail display handler brings up the quick check view, so its
            // picture exists before the rotation is tried.
            Call(window, "mDispThumbHorizontal_Click", null, EventArgs.Empty);
            Size before = Field<Image>(window, "m_ImageBaseQuickCheck").Size;
            bool dialog = false;
            // Closing the dialog without its OK handler cancels the save.
            Answer<SaveImageDialogReview>(d => { dialog = true; d.Close(); });
            Click(rw, "mRotateR");
            // The click returns only after the modal dialog closes, so the size read afterwards
            // reflects the finished, cancelled rotation.
            Result(dialog, before.Width, before.Height, Field<Image>(window, "m_ImageBaseQuickCheck").Size.Width, Field<Image>(window, "m_ImageBaseQuickCheck").Size.Height);
        }

        [Fact]
        public void RotateCw_SaveCancelled_LeavesTheQuickCheckPicture()
        {
            object[] r = Run(RotateCancelledBody);
            Assert.True((bool)r[0], "no save dialog came");
            // The expected size is 600 x 400 both before and after, so a cancelled save neither
            // turns nor replaces the quick check picture.
            Assert.Equal(new object[] { 600, 400, 600, 400 }, r.Skip(1).ToArray());
        }

        /// <summary>
        /// Edit > rotate cw on an X3F with display sync on, its partner (the other focus) a TIFF
        /// without an orientation tag: whether a save dialog (for files that cannot be turned)
        /// came for the partner; it is cancelled.
        /// </summary>
        private static void RotatePartnerBody()
        {
            string partner = Path.Combine(Folder, "images", "b.tif");
            Directory.CreateDirectory(Path.GetDirectoryName(partner));
            using (Bitmap picture = X3IEditWindowTests.Picture(600, 400, Color.Blue))
            {
                File.WriteAllBytes(partner, TiffWithoutOrientation(picture));
            }
            LanveNor.ReviewWindow rw = DoubleClick(X3f("a.x3f"));
            NextImage(rw, null);
            Pump(() => rw.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 10);
            MainWindow window = MainWindow.GetInstance(null);
            CtmListView list = window.getCtmListView;
            // With display sync on, a rotation in the review window also goes to the list's
            // other-focus item.
            window.isDisplaySync = true;
            // First throws if the TIFF is not in the list, which fails the body outright.
            list.OtherFocusIndex = Enumerable.Range(0, list.Items.Count).First(i => list.Items[i].FileName == partner);
            bool dialog = false;
            Answer<SaveImageDialogReview>(d => { dialog = true; d.Close(); });
            Click(rw, "mRotateR");
            // The partner's file type is reported as well, so the test can confirm the dialog came
            // for the TIFF partner.
            Result(list.Items[list.OtherFocusIndex].imageFileInfoItem.imageFileInfo.FileType.ToString(), dialog);
        }

        [Fact]
        public void RotateCw_WithDisplaySync_OffersTheSaveDialogForAnUntaggedTiffPartner()
        {
            Assert.Equal(new object[] { "TIFF", true }, Run(RotatePartnerBody));
        }

        /// <summary>Adjust > warn on reddens the clipped brown half; warn off brings its own colour back.</summary>
        private static void WarnBody()
        {
            LanveNor.ReviewWindow rw = Open();
            // The program's work folder, where the warning and normal pictures are kept.
            Directory.CreateDirectory(Path.GetDirectoryName(rw.GuideCtl.strNormalgCachePath));
            // A fresh copy on each call samples the centre of the brown half as it is shown at
            // that moment.
            Func<Color> right = () => { using (Bitmap b = new Bitmap(rw.pictBox.Image)) return b.GetPixel(b.Width * 3 / 4, b.Height / 2); };
            Color normal = right();
            // No wait follows either click. The body reads the picture straight after each toggle,
            // so the overlay must change within the Click call itself.
            Click(rw, "mAdjuctDispWarning");
            Color warned = right();
            Click(rw, "mAdjuctDispWarning");
            // Color equality on GetPixel results compares ARGB, so back-to-normal means the exact
            // same pixel value.
            Result(warned != normal, right() == normal);
        }

        [Fact]
        public void WarnOnThenOff_TakesTheWarningOverlayOffAgain()
        {
            Assert.Equal(new object[] { true, true }, Run(WarnBody));
        }

        private static void PaletteBody()
        {
            LanveNor.ReviewWindow rw = Open();
            // The palette is reached through the static PaletteParam.Palette1, not through the
            // window.
            TotalAdjustPanel panel = PaletteParam.Palette1.PnlTotalAdjust;
            Image before = rw.pictBox.Image;
            double dark = Brightness(before);
            // Setting SliderValue alone starts a new develop, without any mouse event. In these
            // tests 10 corresponds to an exposure of 1.0 (see SettingBody) and 8 to 8/10 (see
            // AutoBody).
            panel.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            bool developed = NextImage(rw, before);
            // The slider's Id is returned too, to show this slider drives srExposureColor.
            Result(panel.mltSliderExposure.Id.ToString(), developed, dark, Brightness(rw.pictBox.Image));
        }

        [Fact]
        public void ExposureSlider_DevelopsTheImageAgainBrighter()
        {
            object[] r = Run(PaletteBody);
            Assert.Equal("E_FID_srExposureColor", r[0]);
            Assert.True((bool)r[1], "no new image after the slider moved");
            // The developed picture must be more than 5 points brighter on the 0 to 255 scale.
            Assert.True((double)r[3] > (double)r[2] + 5, r[2] + " -> " + r[3]);
        }

        private static void UndoRedoBody()
        {
            LanveNor.ReviewWindow rw = Open();
            TotalAdjustPanel panel = PaletteParam.Palette1.PnlTotalAdjust;
            double original = Brightness(rw.pictBox.Image);
            // A reference to each shown image is kept before every step, so NextImage waits for
            // that step's own result.
            Image image = rw.pictBox.Image;
            panel.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            NextImage(rw, image);
            double changed = Brightness(rw.pictBox.Image);

            image = rw.pictBox.Image;
            // Undo and redo are menu clicks, and each must develop again and move the slider with
            // it.
            Click(rw, "mUndo");
            bool undone = NextImage(rw, image);
            double afterUndo = Brightness(rw.pictBox.Image);
            // The slider is read after undo, expected back at its starting value 0.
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
            // Undo must come within 2 points of the original brightness, and redo within 2 of the
            // adjusted one.
            Assert.InRange((double)r[3], (double)r[0] - 2, (double)r[0] + 2);
            Assert.Equal(0, r[4]);
            Assert.True((bool)r[5], "redo developed nothing");
            Assert.InRange((double)r[6], (double)r[1] - 2, (double)r[1] + 2);
            Assert.Equal(10, r[7]);
        }

        private static void Call(object o, string method, params object[] args)
        {
            // Finds public or private instance methods by name. An unknown name gives a null and a
            // NullReferenceException, and an overloaded name an AmbiguousMatchException. The
            // method runs synchronously on this thread.
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        private static ClassAdjustmentParameters Param(LanveNor.ReviewWindow rw)
        {
            // m_AdjustParam holds the adjustment values the window develops with, so tests read
            // the engine-side values from here and not from the palette.
            return Field<ClassAdjustmentParameters>(rw, "m_AdjustParam");
        }

        /// <summary>Answers the first modal dialog of type T that shows with the given action.</summary>
        internal static System.Windows.Forms.Timer Answer<T>(Action<T> action) where T : Form
        {
            // A Forms timer ticks on the UI thread. A modal dialog's own message loop keeps it
            // ticking, which lets it answer a ShowDialog that blocks the body.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms count, so a dialog created but not yet shown is left for a
                // later tick.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null)
                {
                    // The timer stops before the action runs, so the action runs once even if the
                    // dialog is still open on the next tick.
                    timer.Stop();
                    action(dialog);
                }
            };
            timer.Start();
            // The timer is returned so callers can stop it when no dialog came. Otherwise it keeps
            // polling and would answer a later dialog of the same type.
            return timer;
        }

        private static void ColorModeBody()
        {
            LanveNor.ReviewWindow rw = Open();
            // The colour-mode combo is a private field of the colour-mode panel.
            LanveNor.Ui.UiParts.CtmCmbColorMode combo = Field<LanveNor.Ui.UiParts.CtmCmbColorMode>(PaletteParam.Palette1.PnlColorMode, "cmbColorMode");
            Image before = rw.pictBox.Image;
            // CtmGetSelectItem gives the combo index of the monochrome entry. Setting
            // SelectedIndex to it is expected to start the develop.
            combo.SelectedIndex = combo.CtmGetSelectItem<EColorMode>(EColorMode.E_COLOR_MODE_MONOCHROME);
            bool developed = NextImage(rw, before);
            using (Bitmap shown = new Bitmap(rw.pictBox.Image))
            {
                Color left = shown.GetPixel(shown.Width / 4, shown.Height / 2);
                Color right = shown.GetPixel(shown.Width * 3 / 4, shown.Height / 2);
                Result(Param(rw).eColorMode.ToString(), developed, (int)left.R, (int)left.G, (int)left.B, (int)right.R, (int)right.B);
            }
        }

        [Fact]
        public void ColorModePalette_MonochromeDevelopsTheImageGrey()
        {
            object[] r = Run(ColorModeBody);
            Assert.Equal("E_COLOR_MODE_MONOCHROME", r[0]);
            Assert.True((bool)r[1], "no new image after the colour mode changed");
            // The blue half and the brown half turn grey.
            Assert.InRange((int)r[2] - (int)r[4], -3, 3);
            Assert.InRange((int)r[3] - (int)r[4], -3, 3);
            Assert.InRange((int)r[5] - (int)r[6], -3, 3);
        }

        /// <summary>The colour mode chosen from the combo's opened list, as a click on its row chooses it.</summary>
        private static void ColorModeListBody()
        {
            LanveNor.ReviewWindow rw = Open();
            LanveNor.Ui.UiParts.CtmCmbColorMode combo = Field<LanveNor.Ui.UiParts.CtmCmbColorMode>(PaletteParam.Palette1.PnlColorMode, "cmbColorMode");
            // A click on the combo's label, the handler of its base class.
            typeof(LanveNor.Ui.Control.CtmComboBox).GetMethod("lblSelectedItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combo, new object[] { null, EventArgs.Empty });
            // First throws if the list form did not open, which fails the body.
            LanveNor.Ui.Control.CtmComboBoxList list = Application.OpenForms.OfType<LanveNor.Ui.Control.CtmComboBoxList>().First();
            Image before = rw.pictBox.Image;
            // Column 0 of the row at the combo's monochrome index. Rows are taken to be in the
            // combo's item order.
            Call(list, "grdList_CellClick", null, new DataGridViewCellEventArgs(0, combo.CtmGetSelectItem<EColorMode>(EColorMode.E_COLOR_MODE_MONOCHROME)));
            Result(NextImage(rw, before), Param(rw).eColorMode.ToString());
        }

        [Fact]
        public void ColorModeList_OpensAndItsRowDevelopsTheChosenMode()
        {
            Assert.Equal(new object[] { true, "E_COLOR_MODE_MONOCHROME" }, Run(ColorModeListBody));
        }

        private static void ZoomBody()
        {
            LanveNor.ReviewWindow rw = Open();
            Image fitted = rw.pictBox.Image;
            Size fit = fitted.Size;
            // Menu clicks switch between actual size and fit. Each one must produce a new image
            // and set the window's mode.
            Click(rw, "mDispZoomSameSizeConText");
            bool zoomed = NextImage(rw, fitted);
            Image same = rw.pictBox.Image;
            // m_mode is read as the enum's name, "Zoom" or "Fitin".
            string zoomMode = Field<object>(rw, "m_mode").ToString();
            // At actual size the develop designation must be DECISION_ZOOM.
            uint zoomDesignation = Param(rw).uiDevelopingDesignation;
            Size actual = same.Size;
            Click(rw, "mDispZoomFitConText");
            bool back = NextImage(rw, same);
            // Returned in order: fitted size, zoom result, mode, designation, actual size, fit
            // result, mode, final size.
            Result(fit.Width, fit.Height, zoomed, zoomMode, zoomDesignation, actual.Width, actual.Height,
                   back, Field<object>(rw, "m_mode").ToString(), rw.pictBox.Image.Width, rw.pictBox.Image.Height);
        }

        [Fact]
        public void ZoomToActualSize_ThenFitAgain()
        {
            object[] r = Run(ZoomBody);
            // The fitted image must be smaller than the raw picture in both directions. After
            // fitting again it must return to exactly that size.
            Assert.True((int)r[0] < W && (int)r[1] < H);
            Assert.True((bool)r[2], "zooming developed nothing");
            Assert.Equal("Zoom", r[3]);
            Assert.Equal((uint)E_DecisionProcessType.DECISION_ZOOM, r[4]);
            // 100 %: the picture developed at its own size.
            Assert.Equal(W, r[5]);
            Assert.Equal(H, r[6]);
            Assert.True((bool)r[7], "fitting developed nothing");
            Assert.Equal("Fitin", r[8]);
            Assert.Equal(r[0], r[9]);
            Assert.Equal(r[1], r[10]);
        }

        /// <summary>
        /// At actual size the palette's develop is a zoom develop (designation 10): its picture is
        /// laid over the shown image as the picture box's zoom image.
        /// </summary>
        private static void ZoomExposureBody()
        {
            LanveNor.ReviewWindow rw = Open();
            Click(rw, "mDispZoomSameSizeConText");
            // The previous image is read after the click has returned.
            bool zoomed = NextImage(rw, rw.pictBox.Image);
            Pump(() => rw.eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 10);
            // At actual size the palette develop lands in the picture box's m_ZoomImage overlay
            // and not in its Image, so that field is watched.
            Image before = Field<Image>(rw.pictBox, "m_ZoomImage");
            double dark = Brightness(before);
            PaletteParam.Palette1.PnlTotalAdjust.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            // Success means a new overlay object within 30 s. An unchanged reference means no new
            // develop arrived.
            bool developed = Pump(() => Field<Image>(rw.pictBox, "m_ZoomImage") != null && Field<Image>(rw.pictBox, "m_ZoomImage") != before, 30);
            Result(zoomed, developed, Param(rw).uiDevelopingDesignation, dark, Brightness(Field<Image>(rw.pictBox, "m_ZoomImage")));
        }

        [Fact]
        public void ExposureInZoom_DevelopsTheZoomedImageBrighter()
        {
            object[] r = Run(ZoomExposureBody);
            Assert.True((bool)r[0], "zooming developed nothing");
            Assert.True((bool)r[1], "no new zoom image after the slider moved");
            Assert.Equal((uint)E_DecisionProcessType.DECISION_ZOOM, r[2]);
            // The overlay must be more than 5 points brighter after the slider moves.
            Assert.True((double)r[4] > (double)r[3] + 5, r[3] + " -> " + r[4]);
        }

        /// <summary>Moves the cursor to a quarter of the shown image's width, half its height.</summary>
        private static Point MoveOverLeftHalf(LanveNor.ReviewWindow rw)
        {
            // The point is in picture-box coordinates, a quarter across the drawn image, so it
            // falls in the blue half whatever the fitted size is.
            Rectangle shown = rw.pictBox.ImageRectangle;
            Point at = new Point(shown.X + shown.Width / 4, shown.Y + shown.Height / 2);
            // The real cursor is moved to the same place as the event's coordinates, so the
            // position is the same however the handler reads it.
            Cursor.Position = rw.pictBox.PointToScreen(at);
            // The private move handler is called directly with no button pressed, twice with the
            // same point.
            Call(rw, "pictBox_MouseMove", rw.pictBox, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
            Call(rw, "pictBox_MouseMove", rw.pictBox, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
            return at;
        }

        private static void LoupeBody()
        {
            LanveNor.ReviewWindow rw = Open();
            // The loupe is switched on through its button handler. The mode is then read back from
            // m_loupe.
            Call(rw, "btnLoupe_Click", null, EventArgs.Empty);
            string mode = Field<object>(rw, "m_loupe").ToString();
            MoveOverLeftHalf(rw);
            // The loupe picture is stored in the window's m_LoupeImage, which stays null until the
            // develop for the cursor area arrives.
            bool developed = Pump(() => Field<Image>(rw, "m_LoupeImage") != null, 20);
            Image loupe = Field<Image>(rw, "m_LoupeImage");
            using (Bitmap bmp = new Bitmap(loupe))
            {
                Color c = bmp.GetPixel(bmp.Width / 2, bmp.Height / 2);
                // Returned: mode name, the guide's loupe flag, whether the image came, its size
                // and the R and B at its centre.
                Result(mode, rw.GuideCtl.bLoupeMode, developed, bmp.Width, bmp.Height, (int)c.R, (int)c.B);
            }
        }

        [Fact]
        public void Loupe_DevelopsTheAreaUnderTheCursor()
        {
            object[] r = Run(LoupeBody);
            Assert.Equal("E_LOUPE_MODE_ON", r[0]);
            Assert.True((bool)r[1]);
            Assert.True((bool)r[2], "no loupe image came");
            // The fixed loupe frame, developed from the blue half under the cursor.
            Assert.Equal(600, r[3]);
            Assert.Equal(600, r[4]);
            Assert.True((int)r[6] > 200 && (int)r[5] < 40, "loupe R " + r[5] + " B " + r[6]);
        }

        /// <summary>The colour readout's sampling square at the loupe's first two magnifications (100 %, 200 %).</summary>
        private static void LoupeSamplingBody()
        {
            LanveNor.ReviewWindow rw = Open();
            LanveNor.Ui.Control.CtmComboBox loupe = Field<LanveNor.Ui.Control.ctmRvToolctrlRightS>(rw, "m_MultiCtrlRight").ctmCmbLoupe;
            // The private sampling method is called with the same point at each magnification, so
            // only the loupe's index changes the result.
            MethodInfo area = rw.GetType().GetMethod("getAverageCollectArea4SamplingRect", BindingFlags.Instance | BindingFlags.NonPublic);
            loupe.SelectedIndex = 0;
            // At (100, 100) the square is 9 wide at index 0 and 5 wide at index 1, as the test
            // expects.
            Rectangle at100 = (Rectangle)area.Invoke(rw, new object[] { new PointF(100, 100) });
            loupe.SelectedIndex = 1;
            Rectangle at200 = (Rectangle)area.Invoke(rw, new object[] { new PointF(100, 100) });
            Result(at100.Width, at200.Width);
        }

        [Fact]
        public void LoupeMagnification_SetsTheColourSamplingSquare()
        {
            Assert.Equal(new object[] { 9, 5 }, Run(LoupeSamplingBody));
        }

        /// <summary>
        /// A loupe asked while the print dialog's picture is developed waits for it and is then
        /// developed as a loupe (not taken for the print or save dialog's wait).
        /// </summary>
        private static void LoupeWhilePrintDevelopsBody()
        {
            LanveNor.ReviewWindow rw = Open();
            MainProcess mp = MainProcess.getInstance();
            Call(rw, "btnLoupe_Click", null, EventArgs.Empty);
            // Only the first item and the W x H size tie the print dialog to this window's
            // picture. Its lists of images and photo information start empty.
            ProgressStatusDialogPrint dialog = new ProgressStatusDialogPrint(new List<CtmListViewItem> { rw.Item }, new List<Image>(), new List<LanveNor.Common.Print.PhotoInfo>(),
                new Size(W, H), 1, EmFilterMode.X3F_MODE, "", "", 0, true, E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG, true, null, IntPtr.Zero);
            bool asked = false;
            // Polls every 10 ms. As soon as checkFuncImage reports true, it asks for the loupe by
            // moving the cursor, once only.
            System.Windows.Forms.Timer loupe = new System.Windows.Forms.Timer { Interval = 10 };
            loupe.Tick += (s, e) =>
            {
                if (mp.checkFuncImage())
                {
                    loupe.Stop();
                    asked = true;
                    MoveOverLeftHalf(rw);
                }
            };
            // ShowDialog blocks until the dialog closes. This timer closes it after 15 s so the
            // body can go on. Both timers tick inside the modal loop.
            System.Windows.Forms.Timer stop = new System.Windows.Forms.Timer { Interval = 15000 };
            stop.Tick += (s, e) => { stop.Stop(); dialog.Close(); };
            loupe.Start();
            stop.Start();
            dialog.ShowDialog();
            // If the dialog closed before 15 s, the closing timer is stopped so it does not fire
            // later.
            stop.Stop();
            // asked shows the loupe request really came during the print develop. The loupe image
            // must still arrive within 20 s after the dialog.
            Result(asked, Pump(() => Field<Image>(rw, "m_LoupeImage") != null, 20));
        }

        [Fact]
        public void Loupe_AskedWhilePrintDevelops_IsDevelopedWhenItEnds()
        {
            Assert.Equal(new object[] { true, true }, Run(LoupeWhilePrintDevelopsBody));
        }

        /// <summary>
        /// A loupe asked while the window's palette develop runs cancels that develop: the cancel
        /// is no error (no error dialog), and the loupe is developed.
        /// </summary>
        private static void LoupeWhilePaletteDevelopsBody()
        {
            LanveNor.ReviewWindow rw = Open();
            MainProcess mp = MainProcess.getInstance();
            Call(rw, "btnLoupe_Click", null, EventArgs.Empty);
            bool error = false;
            // Every visible OK message box is closed and counted as an error. The test expects
            // none to appear.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (MessageBoxDialogOK dialog in Application.OpenForms.OfType<MessageBoxDialogOK>().Where(f => f.Visible).ToList())
                {
                    error = true;
                    dialog.Close();
                }
            };
            answer.Start();
            bool asked = false;
            // A 5 ms poll catches the palette develop that the slider change below starts.
            System.Windows.Forms.Timer loupe = new System.Windows.Forms.Timer { Interval = 5 };
            loupe.Tick += (s, e) =>
            {
                if (mp.checkFuncImage())
                {
                    loupe.Stop();
                    asked = true;
                    MoveOverLeftHalf(rw);
                }
            };
            loupe.Start();
            // This starts the develop the loupe request is meant to interrupt.
            PaletteParam.Palette1.PnlTotalAdjust.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            Pump(() => asked, 20);
            // Stops at the first of an error box or a loupe image.
            bool developed = Pump(() => error || Field<Image>(rw, "m_LoupeImage") != null, 20);
            // Two more seconds give a late error box time to show before the result is taken.
            Pump(() => error, 2);
            // m_reviewWindowErrorClose must also stay false. The last value counts a loupe only if
            // no error came.
            Result(asked, error, Field<bool>(rw, "m_reviewWindowErrorClose"), developed && !error);
        }

        [Fact]
        public void Loupe_AskedWhilePaletteDevelops_CancelsItWithoutErrorAndIsDeveloped()
        {
            Assert.Equal(new object[] { true, false, false, true }, Run(LoupeWhilePaletteDevelopsBody));
        }

        private static void GuideBody()
        {
            LanveNor.ReviewWindow rw = Open();
            MoveOverLeftHalf(rw);
            // The guide's position is in the picture's own pixels, so a quarter across maps to
            // about W / 4, not to screen or box coordinates.
            Point position = rw.GuideCtl.Position;
            Color color = rw.GuideCtl.PositionColor;
            HistogramPanel histogram = PaletteParam.Guide.Histogram;
            // colorCount holds one count array per channel, in the order red, green, blue,
            // intensity.
            int[][] counts = Field<int[][]>(histogram, "colorCount");
            Size shown = rw.pictBox.Image.Size;
            int pixels = shown.Width * shown.Height;
            // channel order RED, GREEN, BLUE, INTENSITY
            Result(position.X, position.Y, (int)color.R, (int)color.B, histogram.orgImage.Width, histogram.orgImage.Height, pixels,
                   counts[0].Sum(), counts[2].Skip(200).Sum(), counts[0].Take(40).Sum());
        }

        [Fact]
        public void HistogramAndPixelPosition_FollowTheImage()
        {
            object[] r = Run(GuideBody);
            // A quarter across and half down the picture, in its own pixels.
            Assert.InRange((int)r[0], W / 4 - 8, W / 4 + 8);
            Assert.InRange((int)r[1], H / 2 - 8, H / 2 + 8);
            Assert.True((int)r[3] > 200 && (int)r[2] < 40, "R " + r[2] + " B " + r[3]);
            // The histogram counts the shown image: every pixel once, half of them deep blue.
            Assert.Equal((int)r[6], (int)r[4] * (int)r[5]);
            Assert.Equal(r[6], r[7]);
            Assert.InRange((int)r[8], (int)r[6] * 45 / 100, (int)r[6] * 55 / 100);
            Assert.InRange((int)r[9], (int)r[6] * 45 / 100, (int)r[6] * 55 / 100);
        }

        private static void AutoBody()
        {
            LanveNor.ReviewWindow rw = Open();
            TotalAdjustPanel panel = PaletteParam.Palette1.PnlTotalAdjust;
            // The mid control's filter mode is read before the automatic adjustment, so the test
            // can see it change.
            string modeBefore = rw.m_MultiCtrlMid.FilterMode.ToString();
            Image before = rw.pictBox.Image;
            Click(rw, "mAdjustAuto");
            bool developed = NextImage(rw, before);
            ClassAdjustmentParameters p = Param(rw);
            // slNum and slDen carry the exposure as a fraction, for example 8 / 10, shown on the
            // slider as 8.
            Result(modeBefore, rw.m_MultiCtrlMid.FilterMode.ToString(), Field<ToolStripMenuItem>(rw, "mAdjustAuto").Checked, developed,
                   p.srExposureColor.slNum, p.srExposureColor.slDen, panel.mltSliderExposure.ctmMultiSlider.SliderValue,
                   (int)p.usColorAdjustRed, (int)p.usColorAdjustGreen, (int)p.usColorAdjustBlue);
        }

        [Fact]
        public void AutoAdjustment_TakesTheEnginesExposureAndColour()
        {
            object[] r = Run(AutoBody);
            Assert.Equal("X3F_MODE", r[0]);
            Assert.Equal("AUTO_MODE", r[1]);
            Assert.True((bool)r[2]);
            Assert.True((bool)r[3], "auto adjustment developed nothing");
            // The engine brings the dark picture's mean to middle grey: +0.8 EV, shown on the slider.
            Assert.Equal(8, r[4]);
            Assert.Equal(10, r[5]);
            Assert.Equal(8, r[6]);
            // and greys its colour: less red and blue than green.
            Assert.True((int)r[7] < (int)r[8] && (int)r[9] < (int)r[8], r[7] + "," + r[8] + "," + r[9]);
        }

        private static void SettingBody()
        {
            LanveNor.ReviewWindow rw = Open();
            TotalAdjustPanel panel = PaletteParam.Palette1.PnlTotalAdjust;
            Image image = rw.pictBox.Image;
            panel.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            NextImage(rw, image);
            double bright = Brightness(rw.pictBox.Image);

            // The answer fills in the name "Bright" and presses OK through its handler, while the
            // save button's modal dialog blocks below.
            System.Windows.Forms.Timer answer = Answer<AdjustModeSaveDialog>(dialog =>
            {
                Field<TextBox>(dialog, "textBoxSetName").Text = "Bright";
                Call(dialog, "ctmCmnButtonOK_Click", null, EventArgs.Empty);
            });
            // The palette's save button handler opens the naming dialog modally, so it returns
            // only after the answer above has run.
            Call(PaletteParam.Palette1.PnlAdjustMode, "btnSaveSetting_Click", null, EventArgs.Empty);
            // The timer is stopped in case no dialog came, so it cannot answer a later one.
            answer.Stop();
            MainProcess mp = MainProcess.getInstance();
            bool saved = mp.customAdjust.colorList.ContainsKey("Bright");
            // NaN marks a missing entry, so the exposure check fails rather than throwing.
            float savedExposure = saved ? mp.customAdjust.colorList["Bright"].Exposure : float.NaN;
            string shownName = rw.m_MultiCtrlMid.cmbSetting.SelectedText;

            image = rw.pictBox.Image;
            // Moving the slider back to 0 makes a darker picture first, so loading the setting
            // must visibly brighten it again.
            panel.mltSliderExposure.ctmMultiSlider.SliderValue = 0;
            NextImage(rw, image);
            double dark = Brightness(rw.pictBox.Image);

            image = rw.pictBox.Image;
            // Loading by name must bring the slider back to 10 and develop a brighter picture.
            rw.chgSetting("Bright");
            bool loaded = NextImage(rw, image);
            ClassAdjustmentParameters p = Param(rw);
            Result(saved, savedExposure, shownName, bright, dark, loaded, Brightness(rw.pictBox.Image),
                   panel.mltSliderExposure.ctmMultiSlider.SliderValue, (int)p.usColorAdjustRed, (int)p.usColorAdjustBlue);
        }

        [Fact]
        public void SaveAndLoadASetting_BringsItsAdjustmentBack()
        {
            object[] r = Run(SettingBody);
            Assert.True((bool)r[0], "the setting was not saved");
            // A slider value of 10 is stored in the setting as an exposure of 1.0.
            Assert.Equal(1.0f, (float)r[1]);
            Assert.Equal("Bright", r[2]);
            Assert.True((double)r[4] < (double)r[3] - 5);
            Assert.True((bool)r[5], "loading the setting developed nothing");
            Assert.Equal(10, r[7]);
            Assert.Equal(32768, r[8]);
            Assert.Equal(32768, r[9]);
            Assert.True((double)r[6] > (double)r[4] + 5, r[4] + " -> " + r[6]);
        }

        private static void SaveImageBody()
        {
            LanveNor.ReviewWindow rw = Open();
            string output = Path.Combine(Folder, "out");
            Directory.CreateDirectory(output);
            string name = null;
            // The answer records the proposed file name, points the output at Folder/out, and
            // confirms through the OK handler.
            System.Windows.Forms.Timer answer = Answer<SaveImageDialogReview>(dialog =>
            {
                name = Field<TextBox>(dialog, "txbFileName").Text;
                Field<Control>(dialog, "txbChoose").Text = output;
                Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            });
            // The save command returns only after the modal dialog closes. The output folder is
            // listed straight afterwards.
            Click(rw, "mSaveData");
            answer.Stop();
            string[] files = Directory.GetFiles(output);
            // Zeros keep every index present when no file or more than one file was written. The
            // test's file-count check then fails first.
            object[] result = { name, files.Length, 0, 0, 0, 0 };
            if (files.Length == 1)
            {
                using (Bitmap saved = new Bitmap(files[0]))
                {
                    Color left = saved.GetPixel(saved.Width / 4, saved.Height / 2);
                    // The saved file is read back with GDI+, giving its full size and the colour a
                    // quarter across.
                    result = new object[] { name, files.Length, saved.Width, saved.Height, (int)left.R, (int)left.B };
                }
            }
            Result(result);
        }

        [Fact]
        public void SaveImage_WritesTheDevelopedPictureAsJpeg()
        {
            object[] r = Run(SaveImageBody);
            Assert.Equal("a.jpg", r[0]);
            Assert.Equal(1, r[1]);
            // The saved picture must have the raw picture's full size, W x H, and not the fitted
            // view's size.
            Assert.Equal(W, r[2]);
            Assert.Equal(H, r[3]);
            Assert.True((int)r[5] > 200 && (int)r[4] < 40, "R " + r[4] + " B " + r[5]);
        }
    }
}
