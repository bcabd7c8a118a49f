/*
 * Opens a page in a fixed-size native window, centred over a parent window or the screen, with its
 * minimize and zoom buttons disabled. ShowWindow records the parent and opens the window.
 * HandlerChanged then gets the native UIWindow, pins its size to 1x1, pins the page with a
 * GCHandle if it implements IWindowDelegate, and starts a repeating timer. Each tick retries
 * MacOSUtilsMgr.OrderOutWindow until it returns 0. On that tick the timer stops, and the callback
 * sizes, titles, positions and fronts the window, then awaits Opened. OnDestroying releases the
 * handle. CtmWindowHandler makes the native window a MyWindow.
 */
using Foundation;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UIKit;

namespace LanveNor.Ui.Forms
{
    public class MyWindow : UIWindow
    {
        public MyWindow() : base() { }
    }

    /// <summary>
    /// Differs from the stock window handler only in creating a MyWindow. Its mappers start from
    /// the base handler's mappers.
    /// </summary>
    public class CtmWindowHandler : Microsoft.Maui.Handlers.WindowHandler
    {
        protected override UIWindow CreatePlatformElement()
        {
            return new MyWindow();
        }

        public CtmWindowHandler() : base(WindowMapper, WindowCommandMapper) { }

        public static Microsoft.Maui.IPropertyMapper<Microsoft.Maui.IWindow, CtmWindowHandler> WindowMapper = new Microsoft.Maui.PropertyMapper<Microsoft.Maui.IWindow, CtmWindowHandler>(Microsoft.Maui.Handlers.WindowHandler.Mapper);

        public static Microsoft.Maui.CommandMapper<Microsoft.Maui.IWindow, CtmWindowHandler> WindowCommandMapper = new Microsoft.Maui.CommandMapper<Microsoft.Maui.IWindow, CtmWindowHandler>(Microsoft.Maui.Handlers.WindowHandler.CommandMapper);
    }

    public class CtmWindow : Microsoft.Maui.Controls.Window
    {
        public delegate Task EventHandlerAsync(object sender, EventArgs e);

        /// <summary>
        /// Set by ShowWindow. When it has a native window, the new window is centred over that
        /// window instead of the screen.
        /// </summary>
        private Microsoft.Maui.Controls.Window ParentWnd { get; set; }

        /// <summary>
        /// Allocated only while not already allocated, and freed in OnDestroying.
        /// </summary>
        GCHandle _gchSelf;
        UIWindow _uiw;
        /// <summary>
        /// Repeating timer that polls until the native window can be set up. It is replaced each
        /// time the handler changes.
        /// </summary>
        NSTimer _HandlerChangedTimer;

        /// <summary>
        /// Awaited after the window is fronted and made key, and invoked with null event args. The
        /// window is made key again once the handler completes.
        /// </summary>
        public event EventHandlerAsync Opened;

        public CtmWindow(Microsoft.Maui.Controls.Page page) : base(page)
        {
            SetTitle(page.Title);
            HandlerChanged += OnHandlerChanged;
        }

        private void OnHandlerChanged(object sender, EventArgs e)
        {
            Microsoft.Maui.Controls.Window w = sender as Microsoft.Maui.Controls.Window;

            if (w != null)
            {
                _uiw = w.Handler?.PlatformView as UIWindow;

                if (_uiw != null)
                {
                    // Minimum and maximum are both 1x1 until the timer callback below sets the
                    // real size.
                    _uiw.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(1f, 1f);
                    _uiw.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(1f, 1f);

                    if (_gchSelf.IsAllocated == false && this.Page is IWindowDelegate)
                    {
                        _gchSelf = GCHandle.Alloc(this.Page);
                    }

                    // Any earlier timer is stopped and released first, so only the newest one
                    // keeps polling.
                    if (_HandlerChangedTimer != null)
                    {
                        _HandlerChangedTimer.Invalidate();
                        _HandlerChangedTimer.Dispose();
                        _HandlerChangedTimer = null;
                    }
                    // Fires every 0.01 s. Nothing happens until OrderOutWindow returns 0, and on
                    // that tick the timer invalidates itself so the setup runs once.
                    _HandlerChangedTimer = NSTimer.CreateScheduledTimer(0.01, true, async (NSTimer t) =>
                    {
                        int ret = MacOSUtilsMgr.OrderOutWindow(_uiw);
                        if (ret == 0)
                        {
                            _HandlerChangedTimer.Invalidate();

                            if (_gchSelf.IsAllocated == true)
                            {
                                MacOSUtilsMgr.SetWindowDelegate(_uiw, _gchSelf);
                            }

                            double height = 0;
                            MacOSUtilsMgr.GetWindowTitleBarHeight(_uiw, ref height);

                            // Minimum and maximum are equal, so the window cannot be resized. For
                            // example, a 400x300 request with a reported title bar height of 28
                            // gives a fixed 400x328 window.
                            _uiw.WindowScene.SizeRestrictions.MinimumSize = new CoreGraphics.CGSize(w.Page.WidthRequest, w.Page.HeightRequest + height);
                            _uiw.WindowScene.SizeRestrictions.MaximumSize = new CoreGraphics.CGSize(w.Page.WidthRequest, w.Page.HeightRequest + height);

                            InvalidateTitle();

                            MacOSUtilsMgr.EnableWindowMiniaturizeBtn(_uiw, false);
                            MacOSUtilsMgr.EnableWindowZoomBtn(_uiw, false);

                            UIWindow parentWindow = ParentWnd?.Handler?.PlatformView as UIWindow;
                            if (parentWindow != null)
                            {
                                CoreGraphics.CGRect rect = MacOSUtilsMgr.GetWindowFrame(parentWindow);

                                // Example: a parent at X 100 with width 800 and a 400-wide window
                                // give x = 100 + (800 - 400)/2 = 300. With Y 50, height 600 and a
                                // 328-high window, y = 50 + (600 + 328)/2 = 514.
                                double x = rect.X + (rect.Width - _uiw.WindowScene.SizeRestrictions.MinimumSize.Width) / 2;
                                double y = rect.Y + (rect.Height + _uiw.WindowScene.SizeRestrictions.MinimumSize.Height) / 2;

                                MacOSUtilsMgr.SetWindowFrameOrigin(_uiw, x, y);
                            }
                            else
                            {
                                // Without a parent, the same formulas are applied to the screen
                                // bounds, and their origin is not added.
                                CoreGraphics.CGRect screenRect = _uiw.Screen.Bounds;

                                double x = (screenRect.Size.Width - _uiw.WindowScene.SizeRestrictions.MinimumSize.Width) / 2;
                                double y = (screenRect.Height + _uiw.WindowScene.SizeRestrictions.MinimumSize.Height) / 2;

                                MacOSUtilsMgr.SetWindowFrameOrigin(_uiw, x, y);
                            }

                            MacOSUtilsMgr.OrderFrontWindow(_uiw);
                            MacOSUtilsMgr.MakeKeyWindow(_uiw);

                            if (Opened != null)
                            {
                                await Opened.Invoke(this, null);
                                MacOSUtilsMgr.MakeKeyWindow(_uiw);
                            }
                        }
                    });
                }
            }
        }

        public void SetTitle(string resText)
        {
            // resText is tried first as a lookup key. If no entry comes back, the text itself
            // becomes the title.
            LanveNor.Manager.PreferenceManager.StringTxtData res = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(resText);

            if (res != null)
            {
                Title = res.Text;
            }
            else
            {
                Title = resText;
            }
        }

        /// <summary>
        /// Pushes Title to the native window. It does nothing until HandlerChanged has produced
        /// one.
        /// </summary>
        public void InvalidateTitle()
        {
            if (_uiw != null)
            {
                MacOSUtilsMgr.SetWindowTitle(_uiw, Title);
            }
        }

        protected override void OnDestroying()
        {
            // Checking IsAllocated avoids the InvalidOperationException that GCHandle.Free throws
            // on an unallocated handle.
            if (_gchSelf.IsAllocated == true)
            {
                _gchSelf.Free();
            }

            base.OnDestroying();
        }

        /// <summary>
        /// Records sender as the parent used for centring, then asks the application to open this
        /// window.
        /// </summary>
        public void ShowWindow(Microsoft.Maui.Controls.Window sender)
        {
            ParentWnd = sender;
            App.Current.OpenWindow(this);
        }
    }
}
