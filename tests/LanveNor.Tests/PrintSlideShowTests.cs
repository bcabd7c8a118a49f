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
        private static string Folder { get { return X3IEditWindowTests.Folder; } }

        private static void Result(params object[] values) { X3IEditWindowTests.Result(values); }

        private static T Field<T>(object owner, string name) { return X3IEditWindowTests.Field<T>(owner, name); }

        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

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
            object[] r = X3IEditWindowTests.Run(PhotoInfoBody);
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
            object[] r = X3IEditWindowTests.Run(AdjustModeBody);
            Assert.Equal(new object[] { true, "Mine", false, false }, r);
        }

        /// <summary>The browse window's slideshow menu: started from its dialog, the slideshow shows the folder's images in turn, then closes.</summary>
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
                Field<LanveNor.Ui.Control.CtmComboBox>(dialog, "cmbDuration").SelectedIndex = 0;   // 1 second
                Field<LanveNor.Ui.Control.CtmCheckBox>(dialog, "ckbLoop").Checked = false;
                Call(dialog, "btnStart_Click", null, EventArgs.Empty);
            });
            DateTime start = DateTime.Now;
            Call(window, "mSlide_Click", null, EventArgs.Empty);
            watch.Stop();
            Result(string.Join(",", shown), (DateTime.Now - start).TotalSeconds, Application.OpenForms.OfType<LanveNor.SlideshowScreen>().Count());
        }

        [Fact]
        public void Slideshow_StepsThroughTheFolder()
        {
            object[] r = X3IEditWindowTests.Run(SlideshowBody);
            Assert.Equal("red,green,blue", r[0]);
            // One second a slide, and the show closes after the last one.
            Assert.InRange((double)r[1], 2.5, 20);
            Assert.Equal(0, r[2]);
        }
    }
}
