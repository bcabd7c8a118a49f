/*
 * Shows the splash page in a native window that is first held at 1x1. Once OrderOutWindow returns
 * 0, the window is fixed at 640x253, given style mask 0, centered on the screen, set to level 3,
 * ordered front and made key. WindowHandlerChanged takes the Window as sender and unsubscribes
 * itself after one run.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using UIKit;
using System;
using System.Threading.Tasks;

namespace LanveNor.Ui
{
    public partial class SplashScreen : ContentPage
    {
        public SplashScreen()
        {
            InitializeComponent();
        }

        public async void WindowHandlerChanged(object sender, EventArgs e)
        {
            Window wnd = sender as Window;

            UIWindow window = wnd.Handler.PlatformView as UIWindow;
            if (window != null)
            {
                window.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(1, 1);
                window.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(1, 1);

                int nResult = -1;
                int nCallCount = 0;
                // At most 40 tries, 5 ms apart. The setup runs inside the loop on the first 0
                // result, and the loop condition then ends the loop.
                while (nResult != 0 && nCallCount<40)
                {
                    await Task.Delay(5);
                    nResult = MacOSUtilsMgr.OrderOutWindow(window);
                    nCallCount++;
                    if (nResult == 0)
                    {
                        window.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(640, 253);
                        window.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(640, 253);

                        MacOSUtilsMgr.SetWindowStyleMask(window, 0L);
                        CoreGraphics.CGRect screenBounds = window.Screen.Bounds;
                        // Centers the window on both axes. For a 1440x900 screen: posX = (1440 -
                        // 640) / 2 = 400, and posY = (900 + 253) / 2 - 253 = 323.5, the same as
                        // (900 - 253) / 2.
                        double posX = (screenBounds.Size.Width - window.WindowScene.SizeRestrictions.MinimumSize.Width) / 2;
                        double posY = (screenBounds.Height + window.WindowScene.SizeRestrictions.MinimumSize.Height) / 2 - window.WindowScene.SizeRestrictions.MinimumSize.Height;
                        MacOSUtilsMgr.SetWindowFrameOrigin(window, posX, posY);
                        MacOSUtilsMgr.SetWindowLevel(window, 3L);
                        MacOSUtilsMgr.OrderFrontWindow(window);
                        MacOSUtilsMgr.MakeKeyWindow(window);
                    }
                }
            }
            wnd.HandlerChanged -= WindowHandlerChanged;
        }

        private async void OnHandlerChanged(object sender, EventArgs e)
        {
        }
    }
}
