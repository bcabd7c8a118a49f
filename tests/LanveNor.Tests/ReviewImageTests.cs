using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static LanveNor.Tests.ProgramHost;

namespace LanveNor.Tests
{
    /// <summary>
    /// What the review window does to its picture and writes from it, on ReviewWindowTests' X3F
    /// (left half blue, right half brown), each test in a process of its own (ProgramHost).
    /// </summary>
    public class ReviewImageTests
    {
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
    }
}
