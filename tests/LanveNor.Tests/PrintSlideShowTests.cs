using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// The browse window's print, photo information, slideshow and adjustment mode dialogs, and the
    /// program's other small dialogs, opened from their places in the running program (the menu and
    /// button handlers) on images the tests make. Each test runs in its own process as
    /// X3IEditWindowTests does.
    /// </summary>
    public class PrintSlideShowTests
    {
        /// <summary>A camera JPEG of one colour (Exif: 1/250 s, F2.8, ISO 400) in the image folder.</summary>
        private static string Jpeg(string name, Color color)
        {
            string path = Path.Combine(Folder, "images", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = X3IEditWindowTests.Picture(64, 48, color))
            {
                Graphics.FromImage(bmp).Clear(color);
                File.WriteAllBytes(path, FileIOTests.ExifJpeg(bmp, EmByteOrder.LITTLE_ENDIAN));
            }
            return path;
        }

        /// <summary>The browse window showing the image folder, the file selected.</summary>
        private static MainWindow Browse(string selected)
        {
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, Path.GetDirectoryName(selected));
            list.SelectFileName(selected);
            UiTests.Pump(() => list.SelectedItems.Count == 1, 10);
            return window;
        }

        // ---- the jobs ----

        /// <summary>The browse window's information menu: the palette shows the selected file's shooting values.</summary>
        private static void PhotoInfoBody()
        {
            string a = Jpeg("a.jpg", Color.Blue);
            MainWindow window = Browse(a);
            Call(window, "mInfo_Click", null, EventArgs.Empty);
            PhotoInfoDialog dialog = Application.OpenForms.OfType<PhotoInfoDialog>().Single();
            List<string> cells = new List<string>();
            LanveNor.Ui.UiParts.PhotoInfoDataGrid info = Field<LanveNor.Ui.UiParts.PhotoInfoDataGrid>(dialog, "InfoGrid");
            DataGridView grid = info.gridFotoInfo.Grid;
            foreach (DataGridViewRow row in grid.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Value != null && cell.Value.ToString() != "")
                    {
                        cells.Add(cell.Value.ToString());
                    }
                }
            }
            Result(dialog.Text, string.Join("|", cells));
        }

        [Fact]
        public void PhotoInfo_ShowsTheSelectedFilesValues()
        {
            object[] r = Run(PhotoInfoBody);
            Assert.EndsWith(" - a.jpg", (string)r[0]);
            // The camera's Exif values: shutter speed, aperture, exposure compensation, model.
            foreach (string value in new[] { "|1/250", "2.8|", "|-0.7|", "|TEST-1" })
            {
                Assert.Contains(value, (string)r[1]);
            }
        }

        /// <summary>The review window's adjustment mode palette: the setting is saved under a name, then deleted again.</summary>
        private static void AdjustModeBody()
        {
            LanveNor.ReviewWindow rw = ReviewWindowTests.Open();
            LanveNor.Main.MainProcess.MainProcess mp = LanveNor.Main.MainProcess.MainProcess.getInstance();
            Timer answer = ReviewWindowTests.Answer<AdjustModeSaveDialog>(dialog =>
            {
                Field<TextBox>(dialog, "textBoxSetName").Text = "Mine";
                Call(dialog, "ctmCmnButtonOK_Click", null, EventArgs.Empty);
            });
            Call(PaletteParam.Palette1.PnlAdjustMode, "btnSaveSetting_Click", null, EventArgs.Empty);
            answer.Stop();
            bool saved = mp.customAdjust.colorList.ContainsKey("Mine");
            string listed = "";
            answer = ReviewWindowTests.Answer<AdjustModeDeleteDialog>(dialog =>
            {
                DataGridView grid = Field<DataGridView>(dialog, "grdSetting");
                int row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "Mine").Index;
                listed = string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                grid.Rows[row].Selected = true;
                Call(dialog, "grdSetting_CellClick", grid, new DataGridViewCellEventArgs(0, row));
                Call(dialog, "ctmCmnButtonDelete_Click", null, EventArgs.Empty);
            });
            Call(PaletteParam.Palette1.PnlAdjustMode, "btnDeleteSetting_Click", null, EventArgs.Empty);
            answer.Stop();
            Result(saved, listed, mp.customAdjust.colorList.ContainsKey("Mine"), rw.m_MultiCtrlMid.cmbSetting.Items.Cast<object>().Any(i => i.ToString() == "Mine"));
        }

        [Fact]
        public void AdjustMode_IsSavedUnderANameAndDeletedAgain()
        {
            object[] r = Run(AdjustModeBody);
            Assert.Equal(new object[] { true, "Mine", false, false }, r);
        }

        /// <summary>The save dialog of an adjustment mode takes no empty name and not the name of the original setting.</summary>
        private static void AdjustModeNameBody()
        {
            X3IEditWindowTests.StartProgram();
            string name = (string)AppDomain.CurrentDomain.GetData("argument");
            string original = Field<string>(new AdjustModeSaveDialog(new List<string>()), "formerSetting");
            AdjustModeSaveDialog dialog = new AdjustModeSaveDialog(new List<string> { "Mine" });
            dialog.Show();
            Application.DoEvents();
            Field<TextBox>(dialog, "textBoxSetName").Text = name ?? original;
            Call(dialog, "ctmCmnButtonOK_Click", null, EventArgs.Empty);
            Result(original != "", dialog.addName);
        }

        [Theory]
        [InlineData("Bright", "Bright")]
        [InlineData("", "")]
        [InlineData(null, "")]
        public void AdjustModeName_EmptyOrTheOriginalSettingsNameIsRefused(string name, string saved)
        {
            object[] r = Run(AdjustModeNameBody, name);
            Assert.Equal(new object[] { true, saved }, r);
        }

        /// <summary>
        /// The browse window's slideshow menu: started from its dialog with the settings as shipped
        /// (their duration), the slideshow shows the folder's images in turn, then closes and gives
        /// the browse window back.
        /// </summary>
        private static void SlideshowBody()
        {
            Jpeg("a.jpg", Color.Red);
            Jpeg("b.jpg", Color.Lime);
            string c = Jpeg("c.jpg", Color.Blue);
            MainWindow window = Browse(c);
            List<string> shown = new List<string>();
            Timer watch = new Timer { Interval = 50 };
            watch.Tick += (s, e) =>
            {
                LanveNor.SlideshowScreen screen = Application.OpenForms.OfType<LanveNor.SlideshowScreen>().FirstOrDefault();
                Image image = screen == null ? null : Field<Image>(screen, "m_currentImage");
                if (image != null)
                {
                    Color centre = ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2);
                    string name = centre.R > 200 ? "red" : centre.G > 200 ? "green" : centre.B > 200 ? "blue" : "other";
                    if (shown.Count == 0 || shown[shown.Count - 1] != name)
                    {
                        shown.Add(name);
                    }
                }
            };
            watch.Start();
            Timer answer = ReviewWindowTests.Answer<SlideshowDialog>(dialog =>
            {
                Field<LanveNor.Ui.Control.CtmCheckBox>(dialog, "ckbLoop").Checked = false;
                Call(dialog, "btnStart_Click", null, EventArgs.Empty);
            });
            DateTime start = DateTime.Now;
            Call(window, "mSlide_Click", null, EventArgs.Empty);
            watch.Stop();
            Result(string.Join(",", shown), (DateTime.Now - start).TotalSeconds, Application.OpenForms.OfType<LanveNor.SlideshowScreen>().Count(), window.Enabled);
        }

        [Fact]
        public void Slideshow_StepsThroughTheFolder()
        {
            object[] r = Run(SlideshowBody);
            Assert.Equal("red,green,blue", r[0]);
            // Three seconds a slide (the shipped SlideShow/Duration), and the show closes after the last one.
            Assert.InRange((double)r[1], 6, 40);
            Assert.Equal(0, r[2]);
            Assert.Equal(true, r[3]);
        }

        /// <summary>
        /// The browse window's print button: the dialog lays the selected photo out on the page (its
        /// picture lies on the page that the preview draws), and the print, sent to a file as the
        /// printer dialog's "print to file" does, holds the photo inside its frame.
        /// </summary>
        private static void PrintBody()
        {
            string a = DialogTests.X3f("a.x3f", Color.Blue);
            MainWindow window = Browse(a);
            string output = Path.Combine(Folder, "print.ps");
            bool onPreviewPage = false;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                // The dialog is ready once its preview shows the page with the photo's picture on it.
                PrintReviewDialog dialog = Application.OpenForms.OfType<PrintReviewDialog>().FirstOrDefault();
                PrintPreviewControl preview = dialog == null ? null : Field<PrintPreviewControl>(dialog, "ppcPrintReview");
                System.Drawing.Printing.PrintDocument document = preview == null ? null : preview.Document;
                Control picture = dialog == null ? null : dialog.Controls.OfType<LanveNor.Ui.UiParts.CtmDraggablePictBox>().FirstOrDefault();
                if (document != null && picture != null)
                {
                    answer.Stop();
                    // Just outside each side of the picture the preview shows the page (white, or
                    // the light frame line), not the grey around the page.
                    using (Bitmap shown = new Bitmap(preview.Width, preview.Height))
                    {
                        preview.DrawToBitmap(shown, new Rectangle(0, 0, preview.Width, preview.Height));
                        Rectangle box = picture.Bounds;
                        box.Offset(-preview.Left, -preview.Top);
                        onPreviewPage = new[] { new Point(box.Left - 2, box.Top + box.Height / 2), new Point(box.Right + 1, box.Top + box.Height / 2),
                            new Point(box.Left + box.Width / 2, box.Top - 2), new Point(box.Left + box.Width / 2, box.Bottom + 1) }
                            .All(pt => pt.X >= 0 && pt.Y >= 0 && pt.X < shown.Width && pt.Y < shown.Height && shown.GetPixel(pt.X, pt.Y).GetBrightness() > 0.7);
                    }
                    document.PrinterSettings.PrintToFile = true;
                    document.PrinterSettings.PrintFileName = output;
                    Call(dialog, "btnPrint_Click", null, EventArgs.Empty);
                }
            };
            answer.Start();
            Call(window, "btnPrt_Click", null, EventArgs.Empty);
            answer.Stop();
            string ps = File.Exists(output) ? File.ReadAllText(output) : "";
            // The page's image: PostScript image data, ASCII85 and then zlib encoded.
            int start = ps.IndexOf("cairo_image") >= 0 ? ps.IndexOf('\n', ps.IndexOf("cairo_image\n")) + 1 : 0;
            byte[] rgb = start > 0 ? Inflate(Ascii85(ps.Substring(start, ps.IndexOf("~>", start) - start))) : new byte[0];
            Func<int, int, Color> pixel = (x, y) => Color.FromArgb(rgb[(y * 64 + x) * 3], rgb[(y * 64 + x) * 3 + 1], rgb[(y * 64 + x) * 3 + 2]);
            // Where the image is put: the translation of its matrix, on the page.
            System.Text.RegularExpressions.Match place = System.Text.RegularExpressions.Regex.Match(ps, @"\[ \S+ 0 0 \S+ (\S+) (\S+) \] concat");
            bool onPage = place.Success && double.Parse(place.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) >= 0
                && double.Parse(place.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) >= 0;
            // The image's rectangle (its matrix [w 0 0 -h x y+h]) lies in the frame the page draws around it (x y w h re S), within a point.
            Func<string, double> number = v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
            System.Text.RegularExpressions.Match image = System.Text.RegularExpressions.Regex.Match(ps, @"\[ (\S+) 0 0 (\S+) (\S+) (\S+) \] concat");
            System.Text.RegularExpressions.Match frame = System.Text.RegularExpressions.Regex.Match(ps, @"(\S+) (\S+) (\S+) (\S+) re S");
            bool inFrame = image.Success && frame.Success
                && number(image.Groups[3].Value) >= number(frame.Groups[1].Value) - 1 && number(image.Groups[3].Value) + number(image.Groups[1].Value) <= number(frame.Groups[1].Value) + number(frame.Groups[3].Value) + 1
                && number(image.Groups[4].Value) + number(image.Groups[2].Value) >= number(frame.Groups[2].Value) - 1 && number(image.Groups[4].Value) <= number(frame.Groups[2].Value) + number(frame.Groups[4].Value) + 1;
            Result(ps.Contains("%%Pages: 1") && onPage, ps.Contains("/Width 64") && ps.Contains("/Height 48"), rgb.Length,
                   rgb.Length < 64 * 48 * 3 ? Color.Empty.ToArgb() : pixel(8, 24).ToArgb(), rgb.Length < 64 * 48 * 3 ? Color.Empty.ToArgb() : pixel(56, 24).ToArgb(),
                   inFrame, onPreviewPage);
        }

        private static byte[] Ascii85(string text)
        {
            MemoryStream bytes = new MemoryStream();
            uint value = 0;
            int count = 0;
            foreach (char c in text.Where(c => !char.IsWhiteSpace(c)))
            {
                if (c == 'z' && count == 0)
                {
                    bytes.Write(new byte[4], 0, 4);
                    continue;
                }
                value = value * 85 + (uint)(c - '!');
                if (++count == 5)
                {
                    bytes.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
                    value = 0;
                    count = 0;
                }
            }
            if (count > 0)
            {
                for (int i = count; i < 5; i++)
                {
                    value = value * 85 + 84;
                }
                bytes.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, count - 1);
            }
            return bytes.ToArray();
        }

        private static byte[] Inflate(byte[] zlib)
        {
            using (System.IO.Compression.DeflateStream inflate = new System.IO.Compression.DeflateStream(new MemoryStream(zlib, 2, zlib.Length - 2), System.IO.Compression.CompressionMode.Decompress))
            {
                MemoryStream raw = new MemoryStream();
                inflate.CopyTo(raw);
                return raw.ToArray();
            }
        }

        [Fact]
        public void Print_LaysThePhotoOutAndPrintsItToAFile()
        {
            // Printing needs a printer: a print queue of a CUPS server of the test's own (Debian's
            // cups-daemon), with a PostScript description of A4 paper.
            string cups = Path.Combine(Path.GetTempPath(), "cups_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(cups, "ppd"));
            File.WriteAllText(Path.Combine(cups, "cupsd.conf"), "Listen " + cups + "/cups.sock\nLogLevel warn\n<Location />\nOrder allow,deny\nAllow all\n</Location>\n");
            File.WriteAllText(Path.Combine(cups, "cups-files.conf"), string.Join("\n", "ServerRoot " + cups, "RequestRoot " + cups, "CacheDir " + cups,
                "StateDir " + cups, "TempDir " + cups, "ErrorLog " + cups + "/error_log", "AccessLog " + cups + "/access_log", "PageLog " + cups + "/page_log") + "\n");
            File.WriteAllText(Path.Combine(cups, "printers.conf"), "<DefaultPrinter Print>\nDeviceURI file:///dev/null\nState Idle\nAccepting Yes\n</DefaultPrinter>\n");
            File.WriteAllText(Path.Combine(cups, "ppd", "Print.ppd"), string.Join("\n", "*PPD-Adobe: \"4.3\"", "*FormatVersion: \"4.3\"", "*FileVersion: \"1.0\"",
                "*LanguageVersion: English", "*LanguageEncoding: ISOLatin1", "*PCFileName: \"PRINT.PPD\"", "*Manufacturer: \"Test\"", "*Product: \"(Print)\"",
                "*ModelName: \"Print\"", "*ShortNickName: \"Print\"", "*NickName: \"Print\"", "*PSVersion: \"(3010.000) 0\"", "*LanguageLevel: \"3\"",
                "*ColorDevice: True", "*DefaultColorSpace: RGB", "*OpenUI *PageSize/Media Size: PickOne", "*DefaultPageSize: A4",
                "*PageSize A4/A4: \"<</PageSize[595 842]>>setpagedevice\"", "*CloseUI: *PageSize", "*DefaultImageableArea: A4",
                "*ImageableArea A4/A4: \"0 0 595 842\"", "*DefaultPaperDimension: A4", "*PaperDimension A4/A4: \"595 842\"") + "\n");
            System.Diagnostics.Process cupsd = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/usr/sbin/cupsd",
                "-f -c " + cups + "/cupsd.conf -s " + cups + "/cups-files.conf") { UseShellExecute = false });
            string server = Environment.GetEnvironmentVariable("CUPS_SERVER");
            try
            {
                for (int i = 0; i < 100 && !File.Exists(Path.Combine(cups, "cups.sock")); i++)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Environment.SetEnvironmentVariable("CUPS_SERVER", Path.Combine(cups, "cups.sock"));
                object[] r = Run(PrintBody);
                Assert.Equal(true, r[0]);
                // The page holds the developed photo, 64 x 48, left half blue, right half brown.
                Assert.Equal(true, r[1]);
                Assert.Equal(64 * 48 * 3, r[2]);
                Color left = Color.FromArgb((int)r[3]), right = Color.FromArgb((int)r[4]);
                Assert.True(left.B > 200 && left.R < 60, "left " + left);
                Assert.True(right.R > right.B + 20, "right " + right);
                // The photo lies inside its frame on the printed page and on the preview's page.
                Assert.Equal(true, r[5]);
                Assert.Equal(true, r[6]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("CUPS_SERVER", server);
                cupsd.Kill();
                cupsd.WaitForExit();
                Directory.Delete(cups, true);
            }
        }

        /// <summary>
        /// The help menu's lens data update, with nothing newer offered at the update address (101):
        /// the download dialog closes by itself (a watchdog closes it after 15 s otherwise).
        /// </summary>
        private static void LensUpdateBody()
        {
            MainWindow window = UiTests.Browse();
            bool forced = false;
            Timer watchdog = new Timer { Interval = 15000 };
            watchdog.Tick += (s, e) =>
            {
                watchdog.Stop();
                forced = true;
                Application.OpenForms.OfType<LensDownloadingDialog>().First().Close();
            };
            watchdog.Start();
            Call(window, "mUpdateLens_Click", null, EventArgs.Empty);
            watchdog.Stop();
            Result(forced);
        }

        [Fact]
        public void LensUpdate_DialogClosesWithItsResult()
        {
            object[] r = Run(LensUpdateBody);
            Assert.Equal(false, r[0]);
        }

        /// <summary>
        /// The program's other dialogs open from their places without throwing: the help menu's about
        /// box with its licence agreement, the update check's message; the
        /// message boxes, the guide and the information print settings as their
        /// callers make them.
        /// </summary>
        private static void OtherDialogsBody()
        {
            MainWindow window = UiTests.Browse();
            List<string> opened = new List<string>();
            Action<Form> seen = f => opened.Add(f.GetType().Name);
            Timer about = ReviewWindowTests.Answer<AboutBRIRERELDialog>(f =>
            {
                seen(f);
                Timer licence = ReviewWindowTests.Answer<LicenseAgreementDialog>(l =>
                {
                    opened.Add(l.GetType().Name + (Field<RichTextBox>(l, "richTextBoxLicenseAgreement").Text.Length > 0 ? "" : " empty"));
                    l.Close();
                });
                Call(f, "ctmCmnButtonLicenseAgreement_Click", null, EventArgs.Empty);
                licence.Stop();
                f.Close();
            });
            Call(window, "mAboutBRIREREL_Click", null, EventArgs.Empty);
            about.Stop();
            Timer update = ReviewWindowTests.Answer<MessageBoxDialogOK>(f => { seen(f); f.Close(); });
            Call(window, "mUpdateBRIREREL_Click", null, EventArgs.Empty);
            update.Stop();
            foreach (Form f in new Form[] { new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", "E_STR_THUMB_MESSAGE_DELFOLDER"),
                new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1", "a.jpg"), new MessageBoxDialogCloseReview("E_STR_MSGDLG_CLOSING_REVIEW_MSG", window),
                new MessageBoxDialogGeneralPurpose("message"), new GuideDialog(), new InfoPrintDialog() })
            {
                f.Show();
                Application.DoEvents();
                seen(f);
                f.Close();
            }
            Result(string.Join(",", opened));
        }

        [Fact]
        public void OtherDialogs_OpenFromTheirPlaces()
        {
            object[] r = Run(OtherDialogsBody);
            Assert.Equal("AboutBRIRERELDialog,LicenseAgreementDialog,MessageBoxDialogOK,MessageBoxDialogWarningSingular,MessageBoxDialogWarningMultiple,"
                + "MessageBoxDialogCloseReview,MessageBoxDialogGeneralPurpose,GuideDialog,InfoPrintDialog", r[0]);
        }
    }
}
