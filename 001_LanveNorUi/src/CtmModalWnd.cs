/*
 * Runs a MAUI window as a blocking modal dialog on macOS through UIKit and native window calls.
 * RunModal pushes the window onto a static stack, covers every other UIWindow with a transparent
 * overlay, disables their title buttons, opens the window and then awaits an endless delay.
 * AbortModal ends that wait, and it is reached from CloseWindow or Destroying. Once the handler
 * attaches, a 10 ms polling timer waits for the native window, then hides it, sizes and centers
 * it, sets its level and key status, and raises BeforeOpened and Opened. The GCHandle to this
 * instance is allocated once and freed on Destroying.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UIKit;
using Foundation;
using System.Threading;
using CoreGraphics;

using LanveNor.Ui.Utilities;

using MacOSNativeUtilMgrLib;
using LanveNor.Manager;

namespace LanveNor.Ui
{
    /// <summary>
    /// The handle to this instance is passed to SetWindowDelegate once the native window exists,
    /// and the IWindowDelegate members are in the region below.
    /// </summary>
    public class CtmModalWnd : Window, Forms.IWindowDelegate
    {
        /// <summary>
        /// Read only when the native window attaches, to center over it and to derive the window
        /// level, so it must be set before the window opens.
        /// </summary>
        public Window ParentWnd { get; set; }

        /// <summary>
        /// Non-null only while RunModal is awaiting, and AbortModal cancels it.
        /// </summary>
        CancellationTokenSource _ct;

        /// <summary>
        /// Checked when the native window first appears: if true, the window is closed instead of
        /// shown.
        /// </summary>
        public bool IsModalCanceled { get; set; }

        public delegate Task EventHandlerAsync(object sender, EventArgs e);
        public event EventHandlerAsync Opened;
        public event EventHandlerAsync BeforeOpened;

        /// <summary>
        /// Returns the most recently registered window, which is the innermost nested modal, or
        /// null when the stack is empty.
        /// </summary>
        public static CtmModalWnd CurModalWnd
        {
            get
            {
                if (_ModalWndList.Count <= 0)
                    return null;

                return _ModalWndList.Last();
            }
        }

        public static bool HasModalWindow
        {
            get
            {
                return (_ModalWndList.Count > 0);
            }
        }

        /// <summary>
        /// Shared by all instances in RunModal order, so the last entry is the topmost modal.
        /// </summary>
        private static List<CtmModalWnd> _ModalWndList = new List<CtmModalWnd>();

        public void AddModalWndList(CtmModalWnd w)
        {
            _ModalWndList.Add(w);
        }

        public bool RemoveModalWndList(CtmModalWnd w)
        {
            return _ModalWndList.Remove(w);
        }

        /// <summary>
        /// Activating restores each saved level and makes the innermost window key only when no
        /// native modal is running. Deactivating drops every window to level 0. Windows whose
        /// UIWindow is not attached yet are skipped.
        /// </summary>
        public static void UpdateCtmModalWndLevel(bool bActivate)
        {
            for (int i=0; i<_ModalWndList.Count; ++i)
            {
                var w = _ModalWndList[i];
                if (w._uiw != null)
                {
                    if (bActivate)
                    {
                        MacOSUtilsMgr.SetWindowLevel(w._uiw, w._nsWindowLevel);
                        if (i == _ModalWndList.Count - 1 && !MacOSUtilsMgr.HasModalWindow())
                            MacOSUtilsMgr.MakeKeyWindow(w._uiw);
                    }
                    else
                    {
                        MacOSUtilsMgr.SetWindowLevel(w._uiw, 0);
                    }
                }// if (w._uiw != null)
            }
        }

        /// <summary>
        /// When true and the page is a ProgressStatusDialogNormal, the progress value is set once
        /// the native window appears.
        /// </summary>
        public bool IsBatchSettingProgress { get; set; }

        // Workaround to ensure modalWindow appears above MainWindow
        UIWindow _uiw = null;

        /// <summary>
        /// At least 4, or the parent's level plus one. Reapplied by UpdateCtmModalWndLevel.
        /// </summary>
        long _nsWindowLevel;

        /// <summary>
        /// The IsAllocated check in initialize keeps a second allocation from leaking the first.
        /// </summary>
        System.Runtime.InteropServices.GCHandle _gchSelf;

        /// <summary>
        /// Transparent overlays added to every UIWindow while the modal runs and removed when
        /// windows are enabled again.
        /// </summary>
        List<UIView> lstDummyView = new List<UIView>();
        private bool _bIsNSWindowAttached = false;
        /// <summary>
        /// Repeats every 10 ms until the native window exists, then invalidates itself.
        /// </summary>
        private NSTimer _HandlerChangedTimer;

        public CtmModalWnd() : base()
        {
            initialize();
        }

        public CtmModalWnd(CtmPage4Modal page) : base(page)
        {
            SetTitle(page.Title);

            initialize();
        }

        void initialize()
        {
            IsBatchSettingProgress = false;

            if (!_gchSelf.IsAllocated)
                _gchSelf = GCHandle.Alloc(this);

            this.HandlerChanging += OnHandlerChanging;
            this.HandlerChanged += OnHandlerChanged;
            this.Activated += OnActivated;
            this.Backgrounding += OnBackgrounding;
            this.Destroying += OnDestroying;

        }

        /// <summary>
        /// Orders the native window out and waits 10 ms before closing the MAUI window, then
        /// cancels RunModal's wait. Because it is async void, callers cannot await it.
        /// </summary>
        public async void CloseWindow()
        {
            if (_uiw != null)
            {
                MacOSUtilsMgr.OrderOutWindow(this._uiw);
                await Task.Delay(10);
            }
            Application.Current.CloseWindow(this);
            AbortModal();
        }

        /// <summary>
        /// Treats the text as a resource key first and falls back to the raw text when the lookup
        /// returns null.
        /// </summary>
        public void SetTitle(string resText)
        {
            var strText = Utility.GetStringTxt4Control(resText);
            if (strText != null)
                this.Title = strText.Text;
            else
                this.Title = resText;
        }

        /// <summary>
        /// Does nothing before the handler attaches; the timer callback calls it once the native
        /// window exists.
        /// </summary>
        public void ValidateTitle()
        {
            if (_uiw != null)
                MacOSUtilsMgr.SetWindowTitle(_uiw, this.Title);
        }

        /// <summary>
        /// Disabling turns off title buttons on every UIWindow and lays a full-size transparent
        /// view over each one. Enabling removes all overlays, then re-enables title buttons only on
        /// the next outer modal, or on every window when none is left.
        /// </summary>
        public void EnableOtherWindows(bool bEnable)
        {
            if (bEnable == true)
            {
                foreach (var dummyItem in lstDummyView)
                {
                    dummyItem.RemoveFromSuperview();
                }
                lstDummyView = new List<UIView>();
            }

            // RunModal calls this before removing itself, so FindLast skips this window. For stack
            // [A, B] with B closing, outer is A and only A's title buttons come back.
            CtmModalWnd outer = bEnable ? _ModalWndList.FindLast(w => w != this) : null;
            var uiWindows = UIApplication.SharedApplication.Windows;
            foreach (var uiWindow in uiWindows)
            {
                if (uiWindow != null)
                {
                    if (outer == null || uiWindow == outer._uiw)
                        MacOSUtilsMgr.EnableWindowTitleBtn(uiWindow, bEnable);
                    if (bEnable == false)
                    {
                        // Flexible dimensions keep the overlay covering the window after a resize,
                        // and alpha 0 keeps it invisible.
                        var dummyView = new UIView(uiWindow.Bounds);
                        dummyView.BackgroundColor = UIColor.FromRGBA(255, 255, 255, 0);
                        dummyView.AutoresizingMask = UIViewAutoresizing.FlexibleDimensions;
                        uiWindow.AddSubview(dummyView);

                        lstDummyView.Add(dummyView);
                    }

                }
            }
        }

        /// <summary>
        /// Returns the page's retCode, or -1 when the page is not a CtmPage4Modal. Windows are
        /// re-enabled before removal from the stack so that EnableOtherWindows can still find the
        /// outer modal.
        /// </summary>
        public async Task<int> RunModal()
        {
            int ret = -1;

            this.AddModalWndList(this);

            this.EnableOtherWindows(false);
            Application.Current.OpenWindow(this);

            try
            {
                // AbortModal has no effect until this source exists.
                _ct = new CancellationTokenSource();
                // run forever
                await Task.Delay(Timeout.InfiniteTimeSpan, _ct.Token);

            }
            catch (Exception)
            {
                // perform cleanup when window is closed
                _ct = null;
                // Cancelling the token makes the delay throw, so a normal close always continues
                // here.
                CtmPage4Modal modeless = (this.Page as CtmPage4Modal);
                if (modeless != null)
                {
                    ret = modeless.retCode;
                }
            }
            this.EnableOtherWindows(true);

            this.RemoveModalWndList(this);

            return ret;
        }

        #region Events
        private void OnHandlerChanging(object sender, HandlerChangingEventArgs e)
        {
        }

        public bool IsNSWindowAttached { get { return _bIsNSWindowAttached; } }


        /// <summary>
        /// The scene is held at 1×1 until the timer below applies the page size. Any earlier timer
        /// is disposed first so that only one poll runs.
        /// </summary>
        private void OnHandlerChanged(object sender, EventArgs e)
        {
            var window = sender as Window;
            if (window != null)
            {
                if (window.Handler != null)
                {
                    _uiw = window.Handler.PlatformView as UIWindow;

                    if (_uiw != null)
                    {
                        _uiw.WindowScene.SizeRestrictions.MinimumSize = new CGSize(1, 1);
                        _uiw.WindowScene.SizeRestrictions.MaximumSize = new CGSize(1, 1);

                        if (_HandlerChangedTimer != null)
                        {
                            _HandlerChangedTimer.Invalidate();
                            _HandlerChangedTimer.Dispose();
                            _HandlerChangedTimer = null;
                        }
                        // The lambda is async, so the awaits below run after the timer has already
                        // been invalidated.
                        _HandlerChangedTimer = NSTimer.CreateScheduledTimer(0.01, true, async (a) =>
                        {
                            if (MacOSUtilsMgr.HasNSWindow(_uiw))
                            {
                                // Hidden before it is resized and positioned, and brought back by
                                // OrderFrontWindow further down.
                                MacOSUtilsMgr.OrderOutWindow(_uiw);

                                if (this.IsBatchSettingProgress)
                                {
                                    var ctm4Modal = this.Page as LanveNor.Ui.Forms.ProgressStatusDialogNormal;
                                    if (ctm4Modal != null)
                                        ctm4Modal.updateProgressValue(60);
                                }

                                _HandlerChangedTimer.Invalidate();
                                if (this.IsModalCanceled == true)
                                {
                                    this.CloseWindow();
                                }
                                else
                                {
                                    // Attaches this object's handle as the native delegate only on
                                    // the path where the window is shown.
                                    MacOSUtilsMgr.SetWindowDelegate(_uiw, this._gchSelf);

                                    if (Common.BusinessLogic.GetMacOSVersion_Major() >= Common.BusinessLogic.FullScreenProblemVer)
                                    {
                                        _uiw.WindowScene.SizeRestrictions.AllowsFullScreen = false;
                                    }
                                    double dbHeight = 0;

                                    // The title bar height is added so the content area matches
                                    // the page request. A page of 400×300 with a 28-point bar
                                    // gives a fixed 400×328, and equal minimum and maximum sizes
                                    // block resizing.
                                    MacOSUtilsMgr.GetWindowTitleBarHeight(_uiw, ref dbHeight);

                                    _uiw.WindowScene.SizeRestrictions.MinimumSize = new CGSize(window.Page.WidthRequest, window.Page.HeightRequest + dbHeight);
                                    _uiw.WindowScene.SizeRestrictions.MaximumSize = new CGSize(window.Page.WidthRequest, window.Page.HeightRequest + dbHeight);

                                    this.ValidateTitle();
                                    MacOSUtilsMgr.HideWindowTitleBtn(_uiw, true);

                                    var parentWnd = this.ParentWnd?.Handler?.PlatformView as UIWindow;
                                    // A parent at level 0 gives 1, raised to 4. A parent at level
                                    // 5 gives 6.
                                    _nsWindowLevel = 4;
                                    if (parentWnd != null)
                                    {
                                        _nsWindowLevel = MacOSUtilsMgr.GetWindowLevel(parentWnd) + 1;
                                        if (_nsWindowLevel < 4) _nsWindowLevel = 4;

                                        CGRect rctMainFrame = MacOSUtilsMgr.GetWindowFrame(parentWnd);
                                        // Parent X=100 and Width=800 with a 400-wide window gives
                                        // 100 + 200 = 300.
                                        double lftNewFrameOrigin = rctMainFrame.X + (rctMainFrame.Width - _uiw.WindowScene.SizeRestrictions.MinimumSize.Width) / 2;
                                        // Parent Y=100 and Height=600 with a 328-high window gives
                                        // 100 + (600+328)/2 = 564.
                                        double topNewFrameOrigin = (rctMainFrame.Y + (rctMainFrame.Height + _uiw.WindowScene.SizeRestrictions.MinimumSize.Height) / 2);

                                        MacOSUtilsMgr.SetWindowFrameOrigin(_uiw, lftNewFrameOrigin, topNewFrameOrigin);
                                    }
                                    else
                                    {
                                        // Without a parent, on a 1440×900 screen with a 400×328
                                        // window, this gives 520 and (900+328)/2 − 328 = 286.
                                        CGRect rctFrame = _uiw.Screen.Bounds;
                                        double lftNewFrameOrigin = ((rctFrame.Size.Width - _uiw.WindowScene.SizeRestrictions.MinimumSize.Width) / 2);
                                        double topNewFrameOrigin = ((rctFrame.Height + _uiw.WindowScene.SizeRestrictions.MinimumSize.Height) / 2 - _uiw.WindowScene.SizeRestrictions.MinimumSize.Height);

                                        MacOSUtilsMgr.SetWindowFrameOrigin(_uiw, lftNewFrameOrigin, topNewFrameOrigin);
                                    }

                                    // Handlers run before the window is raised and made key.
                                    if (this.BeforeOpened != null)
                                        await this.BeforeOpened(this, null);

                                    MacOSUtilsMgr.SetWindowLevel(this._uiw, _nsWindowLevel);
                                    MacOSUtilsMgr.OrderFrontWindow(this._uiw);
                                    MacOSUtilsMgr.MakeKeyWindow(this._uiw);

                                    // Set once the window is shown and never reset.
                                    _bIsNSWindowAttached = true;

                                    if (this.Opened != null)
                                    {
                                        await this.Opened(this, null);
                                        // Key status is taken again after the Opened handlers
                                        // finish.
                                        MacOSUtilsMgr.MakeKeyWindow(this._uiw);
                                    }
                                }
                            }
                        });
                    }// if (_uiw != null)
                }// if (window.Handler != null)
            }
        }

        private void OnActivated(object sender, EventArgs e)
        {
        }

        private void OnCreated(object sender, EventArgs e)
        {
        }

        private void OnBackgrounding(object sender, BackgroundingEventArgs e)
        {
        }

        /// <summary>
        /// Ends any pending RunModal wait and releases the handle given to the native delegate.
        /// </summary>
        private void OnDestroying(object sender, EventArgs e)
        {
            AbortModal();
            if (_gchSelf.IsAllocated)
                _gchSelf.Free();
        }
        #endregion
        /// <summary>
        /// No effect when no RunModal wait is pending.
        /// </summary>
        void AbortModal()
        {
            if (_ct != null)
            {
                _ct.Cancel();
            }
        }
        #region Forms.IWindowDelegate
        public void WindowDidBecomeKey()
        {
        }
        public void WindowDidResignKey()
        {
            // Takes key status back unless a native modal is running.
            if (MacOSUtilsMgr.HasModalWindow() == false)
            {
                MacOSUtilsMgr.MakeKeyWindow(_uiw);  //for inner process of ModalWindow
            }
        }

        /// <summary>
        /// Always allows the native window to close.
        /// </summary>
        public bool WindowShouldClose(NSObject sender)
        {
            return true;
        }
        public void WindowWillClose(NSObject sender)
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
        #endregion

        /// <summary>
        /// Null until the handler attaches a UIWindow.
        /// </summary>
        public UIWindow GetUIWindow()
        {
            return _uiw;
        }
    }
}
