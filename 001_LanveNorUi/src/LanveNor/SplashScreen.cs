using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor
{
    /// <summary>
    /// The start-up picture: a borderless window with the splash image in the middle of the
    /// screen, shown while the browse window builds its controls and closed a moment after the
    /// browse window is shown.
    /// </summary>
    public class SplashScreen : Form
    {
        /// <summary>How long the picture stays after the browse window is shown, in milliseconds.</summary>
        private const int SHOW_AFTER_MAIN_MSEC = 1500;

        private SplashScreen()
        {
            Image image = LanveNor.Properties.Resources.BRIREREL_Splash_Screen;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackgroundImage = image;
            BackgroundImageLayout = ImageLayout.Stretch;
            Size = (image != null && image.Width > 1) ? image.Size : new Size(480, 300);
        }

        public static void ShowSplash(Form mainWindow)
        {
            SplashScreen splash = new SplashScreen();
            splash.Show();
            splash.Refresh();
            mainWindow.Shown += (s, e) =>
            {
                Timer timer = new Timer { Interval = SHOW_AFTER_MAIN_MSEC };
                timer.Tick += (ts, te) =>
                {
                    timer.Stop();
                    timer.Dispose();
                    splash.Close();
                    splash.Dispose();
                };
                timer.Start();
            };
        }
    }
}
