using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// The program's dialogs (001's src/Forms) doing their work on files the tests make: saving
    /// developed images, printing, preferences, the slideshow, the filter, renaming and JPEG
    /// extraction. Each test runs in its own process as X3IEditWindowTests does.
    /// </summary>
    public class DialogTests
    {
        /// <summary>An X3F 4.0 (process 3) with its camera JPEG (Exif of the makers' camera, or the given Exif TIFF block) and its RAW section (uncompressed RGB).</summary>
        internal static string X3f(string name, Color left, byte[] exif = null)
        {
            MemoryStream header = new MemoryStream();
            System.IO.BinaryWriter w = FileIOTests.Header(header, "FOVb", 0x00040000, true, 0, 64, 48, 0, 3);
            w.Write(0u); w.Write(0u);
            string path = Path.Combine(Folder, "images", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = X3IEditWindowTests.Picture(64, 48, left))
            {
                byte[] preview = FileIOTests.Section(2, 0x12, 64, 48, exif == null ? FileIOTests.ExifJpeg(bmp, EmByteOrder.LITTLE_ENDIAN) : FileIOTests.ExifJpeg(bmp, exif));
                File.WriteAllBytes(path, FileIOTests.Container(header.ToArray(), 0,
                    "IMA2", preview, "IMA2", FileIOTests.Section(1, 3, 64, 48, FileIOTests.Rgb(bmp)), "IMA2", preview));
            }
            return path;
        }

        /// <summary>The browse window's list of the image folder, its items selected.</summary>
        private static CtmListView List(params string[] files)
        {
            PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "1", true);
            CtmListView list = new CtmListView();
            list.SuspendLayout();
            foreach (string file in files)
            {
                list.Items.BoolAdd(file);
            }
            list.ResumeLayout();
            list.CreateSafeItems();
            foreach (CtmListViewItem item in list.Items)
            {
                item.Selected = true;
            }
            return list;
        }

        private static ImageFileInfo Read(string path)
        {
            ImageFileInfo info = new ImageFileInfo();
            return new FileIOManager().readFileInfo(path, info) == EmReturn.OK ? info : null;
        }

        // ---- the jobs ----

        /// <summary>The browse window's save dialog: every listed image is developed and written to the chosen folder.</summary>
        private static void SaveBody()
        {
            X3IEditWindowTests.StartProgram();
            string a = X3f("a.x3f", Color.Blue);
            string b = X3f("b.x3f", Color.Red);
            string outFolder = Path.Combine(Folder, "saved");
            Directory.CreateDirectory(outFolder);
            // The development settings as shot (the X3F's own settings).
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingRB", "0", true);
            SaveImageDialogMain dialog = new SaveImageDialogMain(List(a, b));
            dialog.Show();
            Application.DoEvents();
            Field<TextBox>(dialog, "txbChoose").Text = outFolder;
            Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            List<object> values = new List<object>();
            foreach (string file in Directory.GetFiles(outFolder).OrderBy(f => f))
            {
                ImageFileInfo info = Read(file);
                values.Add(Path.GetFileName(file) + ":" + (info == null ? "unreadable" : info.FileType.ToString()));
            }
            Result(values.ToArray());
        }

        [Fact]
        public void Save_WritesOneReadableFilePerSelectedImage()
        {
            object[] r = Run(SaveBody);
            Assert.Equal(new object[] { "a.jpg:JPEG", "b.jpg:JPEG" }, r);
        }
    
        /// <summary>The browse window's save dialog with TIFF chosen: the developed image is written as a TIFF that reads back.</summary>
        private static void SaveTiffBody()
        {
            X3IEditWindowTests.StartProgram();
            string a = X3f("a.x3f", Color.Blue);
            string outFolder = Path.Combine(Folder, "saved");
            Directory.CreateDirectory(outFolder);
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingRB", "0", true);
            SaveImageDialogMain dialog = new SaveImageDialogMain(List(a));
            dialog.Show();
            Application.DoEvents();
            Field<TextBox>(dialog, "txbChoose").Text = outFolder;
            Field<LanveNor.Ui.Control.CtmComboBox>(dialog, "ctmComboBoxOutputFileType").SelectedIndex = 1;   // 8bit TIFF
            Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            string saved = Path.Combine(outFolder, "a.tif");
            ImageFileInfo info = File.Exists(saved) ? Read(saved) : null;
            Image image = null;
            if (info != null)
            {
                new FileIOManager().readMainImage(info, ref image);
            }
            Result(info == null ? "none" : info.FileType.ToString(), image == null ? 0 : image.Width, image == null ? 0 : image.Height);
        }

        [Fact]
        public void Save_AsTiff_ReadsBack()
        {
            object[] r = Run(SaveTiffBody);
            Assert.Equal(new object[] { "TIFF", 64, 48 }, r);
        }

        /// <summary>
        /// The browse window's save dialog on a list with no photo it can save (a plain JPEG): OK
        /// warns that there is no folder, the dialog stays, and the stored setting name is kept.
        /// </summary>
        private static void SaveNothingSaveableBody()
        {
            X3IEditWindowTests.StartProgram();
            string path = Path.Combine(Folder, "images", "a.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = X3IEditWindowTests.Picture(40, 30, Color.Red))
            {
                bmp.Save(path, ImageFormat.Jpeg);
            }
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingName", "A", true);
            SaveImageDialogMain dialog = new SaveImageDialogMain(List(path));
            dialog.Show();
            Application.DoEvents();
            bool warned = false;
            Timer answer = ReviewWindowTests.Answer<MessageBoxDialogOK>(box => { warned = true; box.Close(); });
            Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            answer.Stop();
            Result(warned, dialog.Visible, PreferenceManager.getSPhotoproXMLFileStringValue("SaveDlg/SettingName"));
        }

        [Fact]
        public void Save_NoSaveablePhoto_OkWarnsAndKeepsTheSettingName()
        {
            Assert.Equal(new object[] { true, true, "A" }, Run(SaveNothingSaveableBody));
        }

        /// <summary>
        /// The review window's File > Save once its picture is developed: OK is offered (nothing runs)
        /// and clicking it writes the picture.
        /// </summary>
        private static void SaveFromReviewBody()
        {
            LanveNor.ReviewWindow rw = ReviewWindowTests.Open();
            string outFolder = Path.Combine(Folder, "saved");
            Directory.CreateDirectory(outFolder);
            bool offered = false;
            System.Windows.Forms.Timer answer = ReviewWindowTests.Answer<SaveImageDialogReview>(dialog =>
            {
                Button ok = Field<Button>(dialog, "btnOk");
                UiTests.Pump(() => ok.Enabled, 5);
                offered = ok.Enabled;
                Field<TextBox>(dialog, "txbChoose").Text = outFolder;
                if (offered) { ok.PerformClick(); } else { dialog.Close(); }
            });
            Field<ToolStripItem>(rw, "mSaveData").PerformClick();
            answer.Stop();
            Result(offered, string.Join(",", Directory.GetFiles(outFolder).Select(Path.GetFileName)));
        }

        [Fact]
        public void SaveFromTheReviewWindow_OkIsOfferedAndWritesThePicture()
        {
            object[] r = Run(SaveFromReviewBody);
            Assert.Equal(new object[] { true, "a.jpg" }, r);
        }

        /// <summary>
        /// Runs the print dialog's picture loading of the items into images (page of printCount
        /// from startOffset, reRead false keeping cached pictures); true when it did not close by
        /// itself and was closed after 15 s.
        /// </summary>
        private static bool ShowPrintLoading(List<CtmListViewItem> items, List<Image> images, int printCount = 1, int startOffset = 0, bool reRead = true)
        {
            ProgressStatusDialogPrint dialog = new ProgressStatusDialogPrint(items, images, new List<LanveNor.Common.Print.PhotoInfo>(),
                new Size(200, 150), printCount, LanveNor.Common.EmFilterMode.X3F_MODE, "", "", startOffset, reRead, LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG, true, null, IntPtr.Zero);
            bool forced = false;
            Timer stop = new Timer { Interval = 15000 };
            stop.Tick += (s, e) => { stop.Stop(); forced = true; dialog.Close(); };
            stop.Start();
            dialog.ShowDialog();
            stop.Stop();
            return forced;
        }

        /// <summary>
        /// The print dialog's picture loading (its progress dialog) opened while a review window
        /// develops: it waits for the developing and then loads the picture (the dialog is closed
        /// after 15 s if it never starts).
        /// </summary>
        private static void PrintWhileDevelopingBody()
        {
            LanveNor.ReviewWindow rw = ReviewWindowTests.Open();
            LanveNor.Main.MainProcess.MainProcess mp = LanveNor.Main.MainProcess.MainProcess.getInstance();
            PaletteParam.Palette1.PnlTotalAdjust.mltSliderExposure.ctmMultiSlider.SliderValue = 10;
            UiTests.Pump(() => mp.checkFuncImage(), 5);
            bool developing = mp.checkFuncImage();
            List<Image> images = new List<Image>();
            ShowPrintLoading(new List<CtmListViewItem> { rw.Item }, images);
            Result(developing, images.Count == 1 && images[0] != null ? images[0].Width : 0);
        }

        [Fact]
        public void PrintLoading_WhileAReviewWindowDevelops_StartsWhenItEnds()
        {
            object[] r = Run(PrintWhileDevelopingBody);
            Assert.Equal(new object[] { true, 200 }, r);
        }

        /// <summary>
        /// The print dialog's picture loading of an X3F 3.0 whose developing fails on the loading
        /// task: the error is shown, naming the file, and the dialog closes (it is closed after
        /// 15 s otherwise).
        /// </summary>
        private static void PrintLoadFailsBody()
        {
            X3IEditWindowTests.StartProgram();
            string path = Path.Combine(Folder, "images", "a.x3f");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = X3IEditWindowTests.Picture(64, 48, Color.Blue))
            {
                File.WriteAllBytes(path, FileIOTests.X3f30(bmp, "SD-T"));
            }
            string shown = "";
            Timer answer = ReviewWindowTests.Answer<MessageBoxDialogOK>(box => { shown = Field<Control>(box, "ctmShadowLabelDialogMessage1").Text; box.Close(); });
            bool forced = ShowPrintLoading(new List<CtmListViewItem> { List(path).Items[0] }, new List<Image>());
            answer.Stop();
            Result(shown.Contains("a.x3f"), forced);
        }

        [Fact]
        public void PrintLoading_ErrorOnTheLoadingTask_IsShownAndClosesTheDialog()
        {
            Assert.Equal(new object[] { true, false }, Run(PrintLoadFailsBody));
        }

        /// <summary>
        /// The print dialog's picture loading of a file removed after it was listed: the re-reading
        /// of its information fails, the message is shown and the dialog closes (it is closed after
        /// 15 s otherwise).
        /// </summary>
        private static void PrintFileGoneBody()
        {
            X3IEditWindowTests.StartProgram();
            string a = X3f("a.x3f", Color.Blue);
            CtmListViewItem item = List(a).Items[0];
            File.Delete(a);
            bool shown = false;
            Timer answer = ReviewWindowTests.Answer<MessageBoxDialogOK>(box => { shown = true; box.Close(); });
            bool forced = ShowPrintLoading(new List<CtmListViewItem> { item }, new List<Image>());
            answer.Stop();
            Result(shown, forced);
        }

        [Fact]
        public void PrintLoading_FileGoneSinceListed_ShowsTheMessageAndClosesTheDialog()
        {
            Assert.Equal(new object[] { true, false }, Run(PrintFileGoneBody));
        }

        /// <summary>
        /// The print dialog's loading of a later page with the cached pictures kept (only X3F and
        /// X3I developed again): the list is [JPEG, X3F, X3F] and the page is items 1 and 2; both
        /// X3F are developed into their places and the dialog closes (after 15 s otherwise).
        /// </summary>
        private static void PrintLaterPageBody()
        {
            X3IEditWindowTests.StartProgram();
            string jpeg = Path.Combine(Folder, "images", "0.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(jpeg));
            using (Bitmap bmp = X3IEditWindowTests.Picture(64, 48, Color.Green))
            {
                File.WriteAllBytes(jpeg, FileIOTests.Jpeg(bmp));
            }
            CtmListView list = List(jpeg, X3f("a.x3f", Color.Blue), X3f("b.x3f", Color.Red));
            List<Image> images = new List<Image> { null, null, null };
            bool forced = ShowPrintLoading(list.Items.Cast<CtmListViewItem>().ToList(), images, 2, 1, false);
            Result(string.Join(",", images.Select(i => i == null ? "-" : i.Width.ToString())), forced);
        }

        [Fact]
        public void PrintLoading_LaterPageWithCacheKept_DevelopsEachX3fOfThePage()
        {
            Assert.Equal(new object[] { "-,64,64", false }, Run(PrintLaterPageBody));
        }

        /// <summary>The list's rename: the file takes the new name; an empty name changes nothing, as the dialog refuses it.</summary>
        private static void RenameBody()
        {
            string newName = (string)AppDomain.CurrentDomain.GetData("argument");
            X3IEditWindowTests.StartProgram();
            string path = Path.Combine(Folder, "images", "a.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = X3IEditWindowTests.Picture(40, 30, Color.Red))
            {
                bmp.Save(path, ImageFormat.Jpeg);
            }
            ThumbContextRenameDialog dialog = new ThumbContextRenameDialog(path);
            dialog.Show();
            Field<TextBox>(dialog, "textBoxThumbContextRenameDialogFileName").Text = newName;
            Call(dialog, "ctmCmnButtonThumbContextRenameDialogOK_Click", null, EventArgs.Empty);
            Result(string.Join(",", Directory.GetFiles(Path.GetDirectoryName(path)).Select(Path.GetFileName).OrderBy(n => n)));
        }

        [Theory]
        [InlineData("b", "b.jpg")]
        [InlineData("", "a.jpg")]
        public void Rename_RenamesTheFile_AnEmptyNameIsRefused(string newName, string files)
        {
            object[] r = Run(RenameBody, newName);
            Assert.Equal(new object[] { files }, r);
        }

        /// <summary>JPEG extraction: the camera JPEG inside each X3F is written beside it as a JPEG file.</summary>
        private static void ExtractBody()
        {
            X3IEditWindowTests.StartProgram();
            string a = X3f("a.x3f", Color.Blue);
            string outFolder = Path.Combine(Folder, "jpeg");
            Directory.CreateDirectory(outFolder);
            ExtractionOfJpegDataDialog dialog = new ExtractionOfJpegDataDialog(List(a));
            dialog.Show();
            Application.DoEvents();
            Field<TextBox>(dialog, "txbChoose").Text = outFolder;
            Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            string jpeg = Directory.GetFiles(outFolder).FirstOrDefault();
            ImageFileInfo info = jpeg == null ? null : Read(jpeg);
            Image image = null;
            if (info != null)
            {
                new FileIOManager().readMainImage(info, ref image);
            }
            Color left = image == null ? Color.Empty : new Bitmap(image).GetPixel(4, image.Height / 2);
            Result(jpeg == null ? "none" : Path.GetFileName(jpeg), info == null ? "none" : info.FileType.ToString(), image == null ? 0 : image.Width, left.B > 200 && left.R < 60);
        }

        [Fact]
        public void JpegExtraction_WritesTheEmbeddedJpeg()
        {
            object[] r = Run(ExtractBody);
            Assert.Equal(new object[] { "a.jpg", "JPEG", 64, true }, r);
        }

        /// <summary>Overwrite warnings off and two target JPEGs already there: both are extracted over them.</summary>
        private static void ExtractOverBody()
        {
            X3IEditWindowTests.StartProgram();
            string outFolder = Path.Combine(Folder, "jpeg");
            Directory.CreateDirectory(outFolder);
            File.WriteAllText(Path.Combine(outFolder, "a.jpg"), "old");
            File.WriteAllText(Path.Combine(outFolder, "b.jpg"), "old");
            ExtractionOfJpegDataDialog dialog = new ExtractionOfJpegDataDialog(List(X3f("a.x3f", Color.Blue), X3f("b.x3f", Color.Red)));
            PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "0", true);
            dialog.Show();
            Application.DoEvents();
            Field<TextBox>(dialog, "txbChoose").Text = outFolder;
            Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            Result(string.Join(",", Directory.GetFiles(outFolder).OrderBy(f => f).Select(f => Read(f) == null ? "old" : "JPEG")));
        }

        [Fact]
        public void JpegExtraction_WarningsOff_OverwritesTheExistingJpegs()
        {
            Assert.Equal(new object[] { "JPEG,JPEG" }, Run(ExtractOverBody));
        }
    
        /// <summary>The batch dialog on a listed file that is gone: one error box, then the dialog ends.</summary>
        private static void BatchGoneBody()
        {
            X3IEditWindowTests.StartProgram();
            string a = X3f("a.x3f", Color.Blue);
            CtmListView list = List(a);
            File.Delete(a);
            HashSet<Form> boxes = new HashSet<Form>();
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (MessageBoxDialogOK box in Application.OpenForms.OfType<MessageBoxDialogOK>().Where(f => f.Visible && !boxes.Contains(f)).ToList())
                {
                    boxes.Add(box);
                    box.BeginInvoke(new MethodInvoker(box.Close));
                }
            };
            answer.Start();
            ProgressStatusDialogBatch dialog = new ProgressStatusDialogBatch(list, new List<int> { 0 }, new ClassAdjustmentParameters(), EmColor.COLOR,
                new List<LanveNor.Common.EAdjustmentParameters>(), LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG);
            dialog.Show();
            bool ended = ReviewWindowTests.Pump(() => !dialog.Visible, 20);
            Result(ended, Math.Min(boxes.Count, 2));
        }

        [Fact]
        public void Batch_FileGone_OneErrorThenTheDialogEnds()
        {
            Assert.Equal(new object[] { true, 1 }, Run(BatchGoneBody));
        }

        /// <summary>
        /// The preference dialog: a changed setting is stored with OK; at the next start (a new
        /// program given the stored settings file) the dialog shows it again.
        /// </summary>
        private static void PreferenceBody()
        {
            string stored = (string)AppDomain.CurrentDomain.GetData("argument");
            if (stored != null)
            {
                Directory.CreateDirectory(Path.Combine(Folder, "user"));
                File.WriteAllText(Path.Combine(Folder, "user", "preference.xml"), stored);
            }
            X3IEditWindowTests.StartProgram();
            PreferenceDialog dialog = new PreferenceDialog();
            dialog.Show();
            Application.DoEvents();
            LanveNor.Ui.Control.CtmCheckBox copyright = Field<LanveNor.Ui.Control.CtmCheckBox>(dialog, "ctmCheckBoxCopyrightSave");
            bool shown = copyright.Checked;
            if (stored == null)
            {
                copyright.Checked = !shown;
                Call(dialog, "ctmCmnButtonOK_Click", null, EventArgs.Empty);
            }
            string file = Path.Combine(Folder, "user", "preference.xml");
            Result(shown, File.Exists(file) ? File.ReadAllText(file) : null);
        }

        [Fact]
        public void Preference_ChangedSettingSurvivesARestart()
        {
            object[] first = Run(PreferenceBody);
            object[] second = Run(PreferenceBody, first[1]);
            Assert.NotNull(first[1]);
            Assert.Equal(!(bool)first[0], (bool)second[0]);
        }

        /// <summary>The white balance and exposure as the developing of the file starts from them (its stored settings).</summary>
        private static string WhiteBalance(string file)
        {
            ClassAdjustmentParameters p = new ClassAdjustmentParameters();
            LanveNor.Main.MainProcess.MainProcess.getInstance().getAdjustmentParametersFirstGeneration(LanveNor.Common.EmFilterMode.X3F_MODE, 1, "",
                new LanveNor.Main.MainProcess.AdjustmentParametersIF(Read(file)), ref p);
            return p.eWhiteBalancePreset + " " + ((float)p.srExposureColor.slNum / p.srExposureColor.slDen).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The browse window's Batch menu: the batch dialog's colour page with a white balance chosen
        /// and the exposure slider at 10 (+1.0 as in the review window), both ticked, writes them into every selected X3F.
        /// </summary>
        private static void BatchBody()
        {
            string a = X3f("a.x3f", Color.Blue);
            string b = X3f("b.x3f", Color.Red);
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, Path.GetDirectoryName(a));
            foreach (CtmListViewItem item in list.Items)
            {
                item.Selected = true;
            }
            string before = WhiteBalance(a);
            System.Windows.Forms.Timer answer = ReviewWindowTests.Answer<BatchSettingDialog>(dialog =>
            {
                SettingColor color = Field<SettingColor>(dialog, "m_SettingColor");
                LanveNor.Ui.UiParts.CtmCmbWhiteBalance combo = Field<LanveNor.Ui.UiParts.CtmCmbWhiteBalance>(Field<WhiteBalancePanel>(color, "whiteBalancePanel"), "cmbWhiteBalance");
                combo.SelectedIndex = combo.CtmGetSelectItem(LanveNor.Common.EWhiteBalancePreset.E_WB_SHADE);
                Field<LanveNor.Ui.Control.CtmCheckBox>(color, "ctmCheckBoxWb").Checked = true;
                Field<TotalAdjustPanel>(color, "totalAdjustPanel").mltSliderExposure.ctmMultiSlider.SliderValue = 10;
                Field<LanveNor.Ui.Control.CtmCheckBox>(color, "ctmCheckBoxAdjust").Checked = true;
                Call(color, "ctmCmnButtonSave_Click", null, EventArgs.Empty);
            });
            Call(window, "BatchToolStripMenuItem_Click", null, EventArgs.Empty);
            answer.Stop();
            Result(before, WhiteBalance(a), WhiteBalance(b));
        }

        [Fact]
        public void Batch_WritesTheSettingIntoEachSelectedImage()
        {
            object[] r = Run(BatchBody);
            Assert.NotEqual("E_WB_SHADE 1.0", r[0]);
            Assert.Equal(new object[] { "E_WB_SHADE 1.0", "E_WB_SHADE 1.0" }, r.Skip(1).ToArray());
        }

        /// <summary>The batch dialog's colour page with no stored presets: a first preset saved under a name stays in the list that opens.</summary>
        private static void BatchPresetBody()
        {
            string a = X3f("a.x3f", Color.Blue);
            MainWindow window = UiTests.Browse();
            UiTests.Choose(window, Path.GetDirectoryName(a)).Items[0].Selected = true;
            string shown = null;
            System.Windows.Forms.Timer answer = ReviewWindowTests.Answer<BatchSettingDialog>(dialog =>
            {
                BatchAdjustModePanel panel = Field<BatchAdjustModePanel>(Field<SettingColor>(dialog, "m_SettingColor"), "batchAdjustModePanel");
                System.Windows.Forms.Timer name = ReviewWindowTests.Answer<AdjustModeSaveDialog>(save =>
                {
                    Field<TextBox>(save, "textBoxSetName").Text = "Mine";
                    Call(save, "ctmCmnButtonOK_Click", null, EventArgs.Empty);
                });
                Call(panel, "btnSaveSetting_Click", null, EventArgs.Empty);
                name.Stop();
                LanveNor.Ui.Control.CtmComboBox combo = Field<LanveNor.Ui.Control.CtmComboBox>(panel, "cmbSetting");
                Call(panel, "cmbSetting_DropDown", combo, EventArgs.Empty);
                shown = string.Join(",", combo.Items.Cast<object>());
                dialog.DialogResult = DialogResult.Cancel;
            });
            Call(window, "BatchToolStripMenuItem_Click", null, EventArgs.Empty);
            answer.Stop();
            Result(shown);
        }

        [Fact]
        public void BatchPreset_FirstSavedStaysInTheOpenedList()
        {
            Assert.Equal(new object[] { "Mine" }, Run(BatchPresetBody));
        }

        /// <summary>The browse window's filter dialog: with TIFF unticked the list keeps only the JPEG.</summary>
        private static void FilterBody()
        {
            string folder = Path.Combine(Folder, "images");
            Directory.CreateDirectory(folder);
            using (Bitmap bmp = X3IEditWindowTests.Picture(40, 30, Color.Red))
            {
                bmp.Save(Path.Combine(folder, "a.jpg"), ImageFormat.Jpeg);
                bmp.Save(Path.Combine(folder, "b.tif"), ImageFormat.Tiff);
            }
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, folder);
            string before = string.Join(",", list.Items.Select(i => i.Text));
            System.Windows.Forms.Timer answer = ReviewWindowTests.Answer<FilterDialog>(dialog =>
            {
                Field<LanveNor.Ui.Control.CtmCheckBox>(dialog, "ckbFile").Checked = true;
                Field<LanveNor.Ui.Control.CtmCheckBox>(dialog, "ckbFileTIFF").Checked = false;
                Call(dialog, "btnOK_Click", null, EventArgs.Empty);
            });
            Call(window, "mFilter_Click", null, EventArgs.Empty);
            answer.Stop();
            Result(before, string.Join(",", list.Items.Select(i => i.Text)));
        }

        [Fact]
        public void Filter_NarrowsTheList()
        {
            object[] r = Run(FilterBody);
            Assert.Equal(new object[] { "a.jpg,b.tif", "a.jpg" }, r);
        }

        /// <summary>The browse window's Rename menu (all files): the numbered names are given and the list shows them.</summary>
        private static void RenameAllBody()
        {
            string folder = Path.Combine(Folder, "images");
            Directory.CreateDirectory(folder);
            using (Bitmap bmp = X3IEditWindowTests.Picture(40, 30, Color.Red))
            {
                bmp.Save(Path.Combine(folder, "a.jpg"), ImageFormat.Jpeg);
                bmp.Save(Path.Combine(folder, "b.jpg"), ImageFormat.Jpeg);
            }
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, folder);
            System.Windows.Forms.Timer answer = ReviewWindowTests.Answer<ThumbMenuFileRenameDialog>(dialog =>
            {
                Field<TextBox>(dialog, "textBoxThumbMenuFileRenameDialogRenameDlgName").Text = "trip";
                Field<TextBox>(dialog, "textBoxThumbMenuFileRenameDialogRenameDlgNumber").Text = "1";
                Call(dialog, "ctmCmnButtonThumbMenuFileRenameDialogOK_Click", null, EventArgs.Empty);
            });
            Call(window, "mAllRename_Click", null, EventArgs.Empty);
            answer.Stop();
            UiTests.Pump(() => list.Items.Any(i => i.Text == "trip1.jpg"), 10);
            Result(string.Join(",", Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n)), string.Join(",", list.Items.Select(i => i.Text)));
        }

        [Fact]
        public void RenameAll_NumbersTheFiles()
        {
            object[] r = Run(RenameAllBody);
            Assert.Equal(new object[] { "trip1.jpg,trip2.jpg", "trip1.jpg,trip2.jpg" }, r);
        }

        /// <summary>The multi-frame editor's Save: the chosen frames are composed and written as a JPEG that reads back.</summary>
        private static void SaveXeBody()
        {
            X3IEditWindowTests.StartProgram();
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingRB", "0", true);
            X3IEditWindow editor = X3IEditWindowTests.Open(X3IEditWindowTests.X3i("a.x3i"));
            Field<CtmListView>(editor, "ctmListView").Items[0].Selected = true;
            string outFolder = Path.Combine(Folder, "saved");
            Directory.CreateDirectory(outFolder);
            System.Windows.Forms.Timer answer = ReviewWindowTests.Answer<SaveImageDialogXE>(dialog =>
            {
                Field<TextBox>(dialog, "txbChoose").Text = outFolder;
                Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            });
            Field<ToolStripItem>(editor, "mSaveData").PerformClick();
            answer.Stop();
            List<object> values = new List<object>();
            foreach (string file in Directory.GetFiles(outFolder))
            {
                ImageFileInfo info = Read(file);
                values.Add(Path.GetFileName(file) + ":" + (info == null ? "unreadable" : info.FileType.ToString()));
            }
            Result(values.ToArray());
        }

        [Fact]
        public void SaveFromTheMultiFrameEditor_WritesTheComposedImage()
        {
            object[] r = Run(SaveXeBody);
            Assert.Equal(new object[] { "a.jpg:JPEG" }, r);
        }

        /// <summary>The browse window's Mark on the selected picture: its progress dialog marks the file (read back from it).</summary>
        private static void MarkBody()
        {
            string folder = Path.GetDirectoryName(X3f("a.x3f", Color.Blue));
            X3f("b.x3f", Color.Red);
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, folder);
            list.Items[0].Selected = true;
            Call(window, "mMark_Click", null, EventArgs.Empty);
            CtmListView again = new CtmListView();
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f))
            {
                again.Items.BoolAdd(file);
            }
            Result(string.Join(",", again.Items.Select(i => i.Text + ":" + i.Mark)));
        }

        [Fact]
        public void Mark_MarksTheSelectedFile()
        {
            object[] r = Run(MarkBody);
            Assert.Equal(new object[] { "a.x3f:True,b.x3f:False" }, r);
        }

        /// <summary>The browse window's Delete (no warning set): the selected file goes to the desktop trash, the shell32 stand-in's recycle bin.</summary>
        private static void DeleteBody()
        {
            string a = X3f("a.x3f", Color.Blue);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Folder, "data"));
            MainWindow window = UiTests.Browse();
            PreferenceManager.setSPhotoproXMLFileValue("Warning/FileDeleteAlert", "0", true);
            UiTests.Choose(window, Path.GetDirectoryName(a)).Items[0].Selected = true;
            Call(window, "mDelete_Click", null, EventArgs.Empty);
            Result(File.Exists(a), File.Exists(Path.Combine(Folder, "data", "Trash", "files", "a.x3f")));
        }

        [Fact]
        public void Delete_MovesTheSelectedFileToTheTrash()
        {
            object[] r = Run(DeleteBody);
            Assert.Equal(new object[] { false, true }, r);
        }

        /// <summary>The browse window's Copy of the selected file, then Paste in another folder chosen in the tree.</summary>
        private static void PasteBody()
        {
            string a = X3f("a.x3f", Color.Blue);
            string other = Path.Combine(Folder, "other");
            Directory.CreateDirectory(other);
            MainWindow window = UiTests.Browse();
            UiTests.Choose(window, Path.GetDirectoryName(a)).Items[0].Selected = true;
            Call(window, "mCopy_Click", null, EventArgs.Empty);
            UiTests.Choose(window, other);
            Call(window, "mPast_Click", null, EventArgs.Empty);
            Result(File.Exists(a), File.Exists(Path.Combine(other, "a.x3f")));
        }

        [Fact]
        public void CopyAndPaste_CopiesTheFileIntoTheChosenFolder()
        {
            object[] r = Run(PasteBody);
            Assert.Equal(new object[] { true, true }, r);
        }

        /// <summary>
        /// Paste of two copied files into a folder that already holds the second: the overwrite
        /// question, asked before the first copy, is answered No, so the new file is pasted and the
        /// existing one is kept.
        /// </summary>
        private static void PasteDeclinedBody()
        {
            string a = X3f("a.x3f", Color.Blue);
            X3f("b.x3f", Color.Red);
            string other = Path.Combine(Folder, "other");
            Directory.CreateDirectory(other);
            File.WriteAllText(Path.Combine(other, "b.x3f"), "old");
            MainWindow window = UiTests.Browse();
            PreferenceManager.setSPhotoproXMLFileValue("Warning/FileOverWriteAlert", "1", true);
            foreach (CtmListViewItem item in UiTests.Choose(window, Path.GetDirectoryName(a)).Items)
            {
                item.Selected = true;
            }
            Call(window, "mCopy_Click", null, EventArgs.Empty);
            UiTests.Choose(window, other);
            Timer answer = ReviewWindowTests.Answer<MessageBoxDialogWarningMultiple>(question =>
                Field<Button>(question, "ctmCmnButtonMessageBoxNo").PerformClick());
            Call(window, "mPast_Click", null, EventArgs.Empty);
            answer.Stop();
            Result(File.Exists(Path.Combine(other, "a.x3f")), File.ReadAllText(Path.Combine(other, "b.x3f")));
        }

        [Fact]
        public void Paste_OverwriteDeclined_KeepsTheExistingFile()
        {
            object[] r = Run(PasteDeclinedBody);
            Assert.Equal(new object[] { true, "old" }, r);
        }

        /// <summary>The browse window's rotate right on a plain TIFF: its Exif orientation turns from 1 (normal) to 6 (90 degrees right), and its list thumbnail with it.</summary>
        private static void RotateTiffBody()
        {
            string path = Path.Combine(Folder, "images", "a.tif");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = X3IEditWindowTests.Picture(64, 48, Color.Blue))
            {
                File.WriteAllBytes(path, FileIOTests.RgbTiff(bmp));
            }
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, Path.GetDirectoryName(path));
            list.Items[0].Selected = true;
            Call(window, "mRotateExec_R_Click", null, EventArgs.Empty);
            ushort orientation = 0;
            Read(path).getTagValue(EmTagID.TAG_ORIENTATION, ref orientation);
            // The list reads the thumbnail again and shows it turned: taller than wide.
            UiTests.Pump(() => list.Items[0].ThumbnailImage != null && list.isThumbnailCacheComp(), 10);
            Image thumb = list.Items[0].ThumbnailImage;
            Result((int)orientation, thumb != null && thumb.Height > thumb.Width);
        }

        [Fact]
        public void RotateRight_TurnsATiffByItsExifOrientation()
        {
            object[] r = Run(RotateTiffBody);
            Assert.Equal(new object[] { 6, true }, r);
        }

        /// <summary>A floating guide hidden keeps the client size it was saved with.</summary>
        private static void GuideHideBody()
        {
            X3IEditWindowTests.StartProgram();
            LanveNor.Ui.Common.GuidePreference.iWindowLeft = 100;
            LanveNor.Ui.Common.GuidePreference.iWindowTop = 300;
            LanveNor.Ui.Common.GuidePreference.iWindowRight = 250;
            LanveNor.Ui.Common.GuidePreference.iWindowBottom = 450;
            GuideDialog guide = new GuideDialog();
            guide.Show();
            Application.DoEvents();
            guide.setShowStatus(false);
            Result(guide.ClientSize.Height);
        }

        [Fact]
        public void Guide_HiddenWhileFloating_KeepsItsSavedSize()
        {
            Assert.Equal(new object[] { 450 }, Run(GuideHideBody));
        }

        /// <summary>The photo information window of the selected file, opened from the browse window's File menu.</summary>
        private static PhotoInfoDialog Info(string path)
        {
            MainWindow window = UiTests.Browse();
            CtmListView list = UiTests.Choose(window, Path.GetDirectoryName(path));
            list.SelectFileName(path);
            UiTests.Pump(() => list.SelectedItems.Count == 1, 10);
            Call(window, "mInfo_Click", null, EventArgs.Empty);
            return Application.OpenForms.OfType<PhotoInfoDialog>().Single();
        }

        /// <summary>With the shipped settings the photo information window opens at their size (Info/WindowRight, Info/WindowBottom).</summary>
        private static void InfoSizeBody()
        {
            PhotoInfoDialog dialog = Info(X3f("a.x3f", Color.Blue));
            Result(dialog.Width, dialog.Height);
        }

        [Fact]
        public void PhotoInfo_OpensAtTheShippedSize()
        {
            object[] r = Run(InfoSizeBody);
            Assert.Equal(new object[] { 476, 680 }, r);
        }

        /// <summary>The photo information of an X3F 3.0 of an SD1 Merrill lists its settings, readable (the engine of its generation gives the capability).</summary>
        private static void InfoX3f30Body()
        {
            string path = Path.Combine(Folder, "images", "a.x3f");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = X3IEditWindowTests.Picture(64, 48, Color.Blue))
            {
                File.WriteAllBytes(path, FileIOTests.X3f30(bmp, "DORTANEX SD1 Merrill"));
            }
            PhotoInfoDialog dialog = Info(path);
            DataGridView grid = Field<LanveNor.Ui.UiParts.PhotoInfoDataGrid>(dialog, "InfoGrid").gridSettingInfo.Grid;
            Result(dialog.Text, grid.Rows.Cast<DataGridViewRow>().Count(row => row.Cells[2].Value != null),
                grid.Rows[0].Cells[2].Style.ForeColor.GetBrightness(), grid.RowsDefaultCellStyle.BackColor.GetBrightness());
        }

        [Fact]
        public void PhotoInfo_OfAnX3f30_ListsItsSettings()
        {
            object[] r = Run(InfoX3f30Body);
            Assert.EndsWith(" - a.x3f", (string)r[0]);
            Assert.True((int)r[1] > 10);
            // The settings are written dark on the grid's light rows.
            Assert.True((float)r[2] < 0.5f && (float)r[3] > 0.5f);
        }

        /// <summary>The label of a photo information row, as the list reads it from the program's strings.</summary>
        private static string Label(LanveNor.Common.StringTextEnums id)
        {
            return LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(((uint)id).ToString()).Text;
        }

        /// <summary>The settings of a colour X3F 4.0: the labels beside the lens aberration value and the green and magenta defringe hue values.</summary>
        private static void InfoV4SettingsBody()
        {
            PhotoInfoDialog dialog = Info(X3f("a.x3f", Color.Blue));
            DataGridView grid = Field<LanveNor.Ui.UiParts.PhotoInfoDataGrid>(dialog, "InfoGrid").gridSettingInfo.Grid;
            List<string> labels = new List<string>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string value = row.Cells[3].Value as string;
                if (value != null && (value.StartsWith(Label(LanveNor.Common.StringTextEnums.STR_DISP_1026) + " ")
                    || value.StartsWith(Label(LanveNor.Common.StringTextEnums.STR_DISP_1044) + " ")))
                {
                    labels.Add(row.Cells[2].Value as string ?? "");
                }
            }
            Result(string.Join("|", labels), string.Join("|", Label(LanveNor.Common.StringTextEnums.BRIREREL_SETTINGS_CA_CORRECTION),
                Label(LanveNor.Common.StringTextEnums.tPHOTO_INFO_X3F_DEFRINGE_GREEN_COLOR), Label(LanveNor.Common.StringTextEnums.BRIREREL_SETTINGS_DEFRINGE_MAGENTA)));
        }

        [Fact]
        public void PhotoInfo_OfAColourX3f40_LabelsEachSettingsGroup()
        {
            object[] r = Run(InfoV4SettingsBody);
            Assert.Equal(r[1], r[0]);
        }

        private static void Entry(System.IO.BinaryWriter w, ushort tag, ushort type, uint count, uint value)
        {
            w.Write(tag); w.Write(type); w.Write(count); w.Write(value);
        }

        /// <summary>X3f's X3F 4.0, its camera JPEG's Exif (little-endian) holding the maker's note of a bracketed shot: 3 frames (0x63), 1/3 EV apart (0x8D).</summary>
        private static string BracketedX3f(string name)
        {
            MemoryStream tiff = new MemoryStream();
            System.IO.BinaryWriter t = new System.IO.BinaryWriter(tiff);
            t.Write(System.Text.Encoding.ASCII.GetBytes("II")); t.Write((ushort)42); t.Write(8u);
            // IFD0 at 8: make at 50, model at 60, Exif IFD at 68.
            t.Write((ushort)3); Entry(t, 0x010F, 2, 9, 50); Entry(t, 0x0110, 2, 7, 60); Entry(t, 0x8769, 4, 1, 68); t.Write(0u);
            t.Write(System.Text.Encoding.ASCII.GetBytes("DORTANEX\0\0TEST-1\0\0"));
            // Exif IFD at 68: the maker's note at 86, 56 bytes.
            t.Write((ushort)1); Entry(t, 0x927C, 7, 56, 86); t.Write(0u);
            // The note: a 10-byte header, then its IFD at 96 with two SRATIONALs at 126 and 134.
            t.Write(System.Text.Encoding.ASCII.GetBytes("DORTANEX\0\0"));
            t.Write((ushort)2); Entry(t, 0x63, 10, 1, 126); Entry(t, 0x8D, 10, 1, 134); t.Write(0u);
            t.Write(3); t.Write(1); t.Write(1); t.Write(3);
            return X3f(name, Color.Blue, tiff.ToArray());
        }

        /// <summary>The photo information of a bracketed X3F: its bracket amount and bracket range rows (labels and values).</summary>
        private static void InfoBracketBody()
        {
            PhotoInfoDialog dialog = Info(BracketedX3f("a.x3f"));
            DataGridView grid = Field<LanveNor.Ui.UiParts.PhotoInfoDataGrid>(dialog, "InfoGrid").gridFotoInfo.Grid;
            List<string> rows = new List<string>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string label = row.Cells[2].Value as string;
                if (label == Label(LanveNor.Common.StringTextEnums.INFO_LABEL_UI_BRACKET_AMOUNT) || label == Label(LanveNor.Common.StringTextEnums.INFO_LABEL_UI_BRACKET_RANGE))
                {
                    rows.Add(row.Cells[3].Value as string);
                }
            }
            Result(string.Join("|", rows));
        }

        [Fact]
        public void PhotoInfo_OfABracketedShot_ShowsItsBracketRange()
        {
            object[] r = Run(InfoBracketBody);
            Assert.Equal("+3.0|+0.3", r[0]);
        }
    }
}
