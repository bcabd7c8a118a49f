using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Forms;
using Xunit;
using static LanveNor.Tests.ProgramHost;
using static LanveNor.Tests.ReviewWindowTests;

namespace LanveNor.Tests
{
    /// <summary>
    /// What the review window does to its picture and writes from it, on ReviewWindowTests' X3F
    /// (left half blue, right half brown), each test in a process of its own (ProgramHost).
    /// </summary>
    public class ReviewImageTests
    {
        /// <summary>Edit > rotate cw: the shown picture is turned a quarter right, and the window goes on developing it.</summary>
        private static void RotateBody()
        {
            LanveNor.ReviewWindow rw = ReviewWindowTests.Open();
            Field<ToolStripItem>(rw, "mRotateR").PerformClick();
            using (Bitmap shown = new Bitmap(rw.pictBox.Image))
            {
                Color top = shown.GetPixel(shown.Width / 2, shown.Height / 4);
                Color bottom = shown.GetPixel(shown.Width / 2, shown.Height * 3 / 4);
                bool developed = Pump(() => rw.eRevWindowSts == LanveNor.Common.E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 30);
                Result(shown.Width < shown.Height, (int)top.B, (int)top.R, (int)bottom.R, (int)bottom.B, developed);
            }
        }

        [Fact]
        public void RotateCw_TurnsThePicture()
        {
            object[] r = Run(RotateBody);
            Assert.True((bool)r[0], "not turned upright");
            // The left (blue) half is now on top, the brown one below.
            Assert.True((int)r[1] > 200 && (int)r[2] < 40, "top B " + r[1] + " R " + r[2]);
            Assert.True((int)r[3] > (int)r[4], "bottom R " + r[3] + " B " + r[4]);
            Assert.True((bool)r[5], "the develop after the turn did not end");
        }

        /// <summary>Edit > rotate cw, then ccw: whether each develop that follows the turn is taller than wide.</summary>
        private static void TurnFrameBody()
        {
            LanveNor.ReviewWindow rw = ReviewWindowTests.Open();
            Func<string, bool> turn = item =>
            {
                Field<ToolStripItem>(rw, item).PerformClick();
                Pump(() => false, 2);
                Pump(() => rw.eRevWindowSts == LanveNor.Common.E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END, 30);
                return rw.pictBox.Image.Height > rw.pictBox.Image.Width;
            };
            Result(turn("mRotateR"), turn("mRotateL"));
        }

        [Fact]
        public void RotateCwThenCcw_DevelopsIntoATurnedFrame()
        {
            Assert.Equal(new object[] { true, false }, Run(TurnFrameBody));
        }

        /// <summary>
        /// File > save from the review window into the folder "out" with the file type of the given
        /// index of the dialog's list (0 JPEG, 1 8-bit TIFF, 2 16-bit TIFF); the overwrite question,
        /// if it comes, is answered Yes once the program has drawn it. Gives the written file.
        /// </summary>
        private static string Save(int fileType, bool existing)
        {
            LanveNor.ReviewWindow rw = ReviewWindowTests.Open();
            string output = Path.Combine(Folder, "out");
            Directory.CreateDirectory(output);
            string name = null;
            System.Windows.Forms.Timer answer = ReviewWindowTests.Answer<SaveImageDialogReview>(dialog =>
            {
                Field<LanveNor.Ui.Control.CtmComboBox>(dialog, "ctmComboBoxOutputFileType").SelectedIndex = fileType;
                Field<Control>(dialog, "txbChoose").Text = output;
                name = Path.Combine(output, Field<TextBox>(dialog, "txbFileName").Text);
                if (existing)
                {
                    File.WriteAllText(name, "old");
                }
                Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            });
            System.Windows.Forms.Timer overwrite = ReviewWindowTests.Answer<MessageBoxDialogWarningMultiple>(question =>
            {
                Pump(() => false, 1);
                Field<Button>(question, "ctmCmnButtonMessageBoxYes").PerformClick();
            });
            Field<ToolStripItem>(rw, "mSaveData").PerformClick();
            answer.Stop();
            overwrite.Stop();
            return name;
        }

        /// <summary>The 16-bit TIFF: 48-bit pixels of the developed picture.</summary>
        private static void Save16Body()
        {
            string file = Save(2, false);
            ImageFileInfo info = new ImageFileInfo();
            ushort bits = 0;
            if (!File.Exists(file) || new FileIOManager().readFileInfo(file, info) != EmReturn.OK)
            {
                Result(file, 0, 0, 0, 0, 0);
                return;
            }
            info.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref bits);
            using (Bitmap saved = new Bitmap(file))
            {
                Color left = saved.GetPixel(saved.Width / 4, saved.Height / 2);
                Color right = saved.GetPixel(saved.Width * 3 / 4, saved.Height / 2);
                Result(Path.GetFileName(file), (int)bits, saved.Width, saved.Height, (int)left.B, (int)right.R);
            }
        }

        [Fact]
        public void SaveAs16BitTiff_WritesTheDevelopedPicture()
        {
            object[] r = Run(Save16Body);
            Assert.Equal("a.tif", r[0]);
            Assert.Equal(16, r[1]);
            Assert.Equal(2352, r[2]);
            Assert.Equal(1568, r[3]);
            // Left half blue, right half brown, as developed.
            Assert.True((int)r[4] > 200 && (int)r[5] > 100, "left B " + r[4] + " right R " + r[5]);
        }

        /// <summary>Saving over a file that is there: the question is answered Yes and the file is replaced by the picture.</summary>
        private static void OverwriteBody()
        {
            string file = Save(0, true);
            using (Bitmap saved = new Bitmap(file))
            {
                Result(saved.Width, saved.Height);
            }
        }

        [Fact]
        public void SaveOverAnExistingFile_OverwritesIt()
        {
            object[] r = Run(OverwriteBody);
            Assert.Equal(new object[] { 2352, 1568 }, r);
        }

        /// <summary>The text tags that the program writes into a TIFF (software, date and time, digitized) count their closing NUL.</summary>
        private static void TagsBody()
        {
            byte[] tiff = File.ReadAllBytes(Save(1, false));
            Func<int, int> u32 = o => BitConverter.ToInt32(tiff, o);
            Func<int, int> u16 = o => BitConverter.ToUInt16(tiff, o);
            System.Collections.Generic.List<object> found = new System.Collections.Generic.List<object>();
            Action<int> ifd = null;
            ifd = start =>
            {
                for (int e = start + 2; e < start + 2 + u16(start) * 12; e += 12)
                {
                    int tag = u16(e);
                    if (tag == 0x8769)
                    {
                        ifd(u32(e + 8));
                    }
                    else if (tag == 0x131 || tag == 0x132 || tag == 0x9004)
                    {
                        int count = u32(e + 4);
                        found.Add(tag.ToString("X") + ":" + count + ":" + tiff[u32(e + 8) + count - 1]);
                    }
                }
            };
            ifd(u32(4));
            Result(found.ToArray());
        }

        [Fact]
        public void TiffTextTags_EndWithTheirNul()
        {
            object[] r = Run(TagsBody);
            Assert.Equal(3, r.Length);
            // "2026:12:14 00:41:34" and its NUL are 20 bytes.
            Assert.Contains(r, t => ((string)t).StartsWith("132:20:"));
            Assert.All(r, t => Assert.EndsWith(":0", (string)t));
        }

        /// <summary>The mono toning panel's reset in camera reset mode, with no review window open: what it throws, if anything.</summary>
        private static void ToningResetBody()
        {
            LanveNor.Manager.PreferenceManager.PreferenceManager.m_strPreferenceFilePath = Path.Combine(Folder, "user", "preference.xml");
            LanveNor.Main.MainProcess.MainProcess.getInstance().initializePreferenceMgr();
            LanveNor.Ui.Common.CommonPreference.eResetMode = LanveNor.Ui.Common.EPaletteReset.E_PALETTE_RESET_CAMERA;
            string thrown = "";
            try
            {
                Call(new MonoTorningPanel(), "btnReset_Click", null, EventArgs.Empty);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                thrown = e.InnerException.GetType().Name;
            }
            Result(thrown);
        }

        [Fact]
        public void MonoToningReset_WithoutReviewWindow_DoesNotThrow()
        {
            Assert.Equal(new object[] { "" }, Run(ToningResetBody));
        }
    }
}
