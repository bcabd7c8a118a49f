/*
 * Hosts a page in a native window that starts at 1x1, then grows to screen size, switches to full
 * screen and presents a view controller. When the page's handler changes, a repeating 10 ms timer
 * retries OrderOutWindow until it returns 0. On that success it installs this object as window
 * delegate through a GCHandle, sets the frame, toggles full screen, presents viewController and
 * sets Shown. The delegate callbacks set Closing, and a close request first cancels the
 * FullScreenViewController's worker. ShowFullScreenWindowIfNeeded toggles full screen again, but
 * only after Shown is set.
 */
using System;
using ObjCRuntime;
using Foundation;

using System.Runtime.InteropServices;

using Microsoft.Maui.ApplicationModel;
using UIKit;

using IOPath = System.IO.Path;
using CG = CoreGraphics;
using System.Threading.Tasks;
using LanveNor.Ui.Control;

using Microsoft.Maui.Controls;
using MColor=Microsoft.Maui.Graphics;
using MColors = Microsoft.Maui.Graphics.Colors;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui
{
    public class FullScreenWindow : ContentPage, IWindowDelegate
    {
        #region IWindowDelegate:
        public bool Closing { get; private set; }
        public bool Shown { get; private set; }
        /// <summary>
        /// Must be assigned before the timer's success branch runs; otherwise nothing is presented,
        /// though Shown still becomes true.
        /// </summary>
        public UIViewController viewController;

        /// <summary>
        /// Allocated once per page and passed to SetWindowDelegate so the native side can refer
        /// back to this object. While the handle is held, the page cannot be collected.
        /// </summary>
        private GCHandle _gchSelf;

        public FullScreenWindow()
        {
            BackgroundColor = MColors.Black;
            HandlerChanged += OnHandlerChanged;
            _gchSelf = GCHandle.Alloc(this);
        }

        /// <summary>
        /// Retries OrderOutWindow up to 40 times, 5 ms apart, stopping at the first 0 result. It
        /// then unsubscribes itself from the Window passed as sender, so it runs only once per
        /// window.
        /// </summary>
        public async void WindowHandlerChanged(object sender, EventArgs e)
        {
            Window wnd = sender as Window;

            UIWindow window = wnd.Handler.PlatformView as UIWindow;
            if (window != null)
            {
                window.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(1, 1);
                window.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(1, 1);

                int nResult = -1;
                for (int nCallCount = 0; nResult != 0 && nCallCount < 40; nCallCount++)
                {
                    await Task.Delay(5);
                    nResult = MacOSUtilsMgr.OrderOutWindow(window);
                }
            }
            wnd.HandlerChanged -= WindowHandlerChanged;
        }

        public void WindowDidBecomeKey()
        {
        }

        public void WindowDidMove()
        {
        }

        public void WindowDidEndLiveResize()
        {
        }

        public void WindowDidChangeScreen()
        {
        }

        public void WindowDidMiniaturize()
        {
        }

        public void WindowDidResignKey()
        {
        }

        public UIWindow GetUIWindow()
        {
            return this.Window?.Handler?.PlatformView as UIWindow;
        }


        /// <summary>
        /// Cancels a FullScreenViewController's worker before agreeing to close. Returning true
        /// always allows the close.
        /// </summary>
        public bool WindowShouldClose(NSObject sender)
        {
            FullScreenViewController oViewController = viewController as FullScreenViewController;
            if (oViewController != null)
            {
                oViewController.WorkerCancel(this, null);
            }
            Closing = true;
            return true;
        }

        public void WindowWillClose(NSObject sender)
        {
            Closing = true;
        }
        #endregion IWindowDelegate:
        /// <summary>
        /// Only one retry timer exists at a time. Each handler change invalidates and disposes the
        /// previous timer before scheduling a new one.
        /// </summary>
        private NSTimer _HandlerChangedTimer;

        void OnHandlerChanged(object sender, EventArgs e)
        {
            UIWindow window = this.Window?.Handler?.PlatformView as UIWindow;
            CoreGraphics.CGRect screenBounds;
            if (window != null)
            {
                // Read before the window is shrunk. The later maximum size and frame use these
                // full screen dimensions.
                screenBounds = window.Screen.Bounds;

                // The 1x1 restriction keeps the window tiny until the retry timer succeeds.
                window.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(1, 1);
                window.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(1, 1);
                if (_HandlerChangedTimer != null)
                {
                    _HandlerChangedTimer.Invalidate();
                    _HandlerChangedTimer.Dispose();
                    _HandlerChangedTimer = null;
                }

                // Fires every 0.01 s until OrderOutWindow returns 0. The success branch
                // invalidates the timer, so the setup below runs once per scheduled timer.
                _HandlerChangedTimer = NSTimer.CreateScheduledTimer(0.01, true, delegate (NSTimer obj)
                {
                    int nResult = MacOSUtilsMgr.OrderOutWindow(window);
                    if (nResult == 0)
                    {
                        _HandlerChangedTimer.Invalidate();

                        MacOSUtilsMgr.SetWindowDelegate(window, _gchSelf);

                        // Raises the maximum to the screen size so the full-screen frame set below
                        // fits, while the minimum stays 1x1.
                        window.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(screenBounds.Width, screenBounds.Height);

                        long statusBit = MacOSUtilsMgr.GetWindowStyleMask(window);
                        long styleMask = statusBit ^ 1L;
                        int behaviour = 65536;
                        MacOSUtilsMgr.SetCollectionBehavior(window, behaviour);

                        MacOSUtilsMgr.SetWindowFrame(window, new CoreGraphics.CGRect(0, 0, screenBounds.Width, screenBounds.Height), true);

                        MacOSUtilsMgr.ToggleWindowFullScreen(window);

                        if (viewController != null)
                        {
                            viewController.ModalPresentationStyle = UIModalPresentationStyle.FullScreen;
                            // Presented without animation over the window's root controller. If
                            // RootViewController is null, nothing is presented.
                            window.RootViewController?.PresentViewController(viewController, false, null);
                            viewController.BecomeFirstResponder();
                        }

                        Shown = true;
                    }
                });

            }
        }

        /// <summary>
        /// Returns at once until the first setup has set Shown. If the style mask is positive and
        /// has bit 16384 set, it also returns. Otherwise it toggles full screen only when
        /// OrderOutWindow returns 0.
        /// </summary>
        public void ShowFullScreenWindowIfNeeded()
        {
            if (!Shown)
                return;
            UIWindow window = this.Window.Handler.PlatformView as UIWindow;
            if (window != null)
            {
                long statusBit = MacOSUtilsMgr.GetWindowStyleMask(window);
                if ((statusBit > 0) && ((statusBit & 16384L) > 0))
                {
                    return;
                }

                int nResult = MacOSUtilsMgr.OrderOutWindow(window);
                if (nResult == 0)
                {
                    MacOSUtilsMgr.ToggleWindowFullScreen(window);
                }
            }
        }
    }
}
