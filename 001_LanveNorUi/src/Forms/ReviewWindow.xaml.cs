/*
 * Shows the review page in its own platform window and controls how that window first appears: the
 * window is held at 1x1 and hidden until its native window exists, then it is placed, restored and
 * brought to the front. Initialize allocates a handle to the page, wires two HandlerChanged
 * handlers and reads the binning and GPU preferences before the rest of the page is built. The
 * page handler polls on a timer to restore the scene size limits and set the frame, then restores
 * palettes and full screen, while the window handler keeps ordering the window out until the page
 * handler has done so. KeyPressing defers adjustment sends until the key is released, and
 * EnableWindow covers the layout with an overlay view.
 */
#region Using Directives
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Threading.Tasks;
using CoreFoundation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using HIDeMaui.Utilities;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Common.CommonTool;
using Point = Microsoft.Maui.Graphics.Point;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.CommonTool;
using Helpers.Converters;
using ImageColorModel = LanveNor.Ui.Common.ImageColorModel;
using LanveNor.Manager.PreferenceManager;
using System.Runtime.Versioning;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using CoreGraphics;
using UIKit;
using CtmCoreAnimation = LanveNor.Ui.Control.CtmCoreAnimation;
using LanveNor.Ui.CommonTool.CtmSpecialKey;
using LanveNor.Manager.FileIOManager;
using ImageProcessingManager;
using SkiaSharp.Views.Maui;

#endregion

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        ReviewWindowNSObject m_nsobj = null;
        /// <summary>
        /// Handle to this page, handed to the native window as its delegate; it is allocated once
        /// in Initialize.
        /// </summary>
        GCHandle _gchSelf;
        UIWindow _uiw;
        /// <summary>
        /// Frame used when there is no previous active frame; when it is empty too, the window is
        /// centred at its minimum size.
        /// </summary>
        CGRect prefFrame;
        /// <summary>
        /// Set after the first successful timer tick, so any later ticks return at once.
        /// </summary>
        bool _bDidHandlerChangedProc;
        /// <summary>
        /// Scene size limits saved before they are pinned to 1x1 and put back on the first
        /// successful tick.
        /// </summary>
        CGSize orgMinSize, orgMaxSize;
        NSTimer _HandlerChangedTimer;
        /// <summary>
        /// Tells WindowHandlerChanged that the page handler has already ordered the window out, so
        /// its retry loop stops.
        /// </summary>
        bool _bIsOrderOutWindowCalled;
        bool m_bKeyDown;
        bool m_bNeedUpdate;
        bool _bCancelFuncProcessing;
        /// <summary>
        /// One-shot request: it is cleared after full screen is applied when the window first
        /// appears.
        /// </summary>
        bool m_bFullScreen;
        bool m_bManualResizing;
        bool bChangeFile;
        NSTimer m_ModeChangeTimer;
        bool m_bKeyPressing;
        bool _bDisableHandlePictureFrameChanged;
        bool m_bSavingInCloseOperation;
        EmFileType LastFileType;
        NSTimer m_DisplayLoupeWarningTimer;
        bool bCreateFromNewDocument;
        NSTimer m_TimerMoveRequest;
        bool isPik;
        bool isZoomMove;
        System.Threading.Thread cursorWatchThread;
        bool _bCancelCursorWatch;
        bool m_bPaletteRemoving;
        bool m_bClosingWindow;
        bool bRevInitRcDisp;
        CtmRulerView pnlRulerUpper;
        CtmRulerView pnlRulerLeft;
        private const int m_iRulerInLinePos = 14;
        private const int m_iRulerOutLinePos = 19;
        private const int m_iLargeScalePos = 1;
        private const int m_iSmallScalePos = 9;
        ERulerMode m_eRulerMode;
        UIImage m_ImageRulerUpper;
        UIImage m_ImageRulerLeft;
        float m_fOldMagnificationUpper;
        float m_fOldMagnificationLeft;
        int m_iOldCalX;
        int m_iOldCalY;
        double m_dOldWidth;
        double m_dOldHeight;
        Point OriginXY;
        Point OriginXY_bak;
        Point OriginXY_loupe;
        Point m_PtImage;
        Microsoft.Maui.Graphics.Size m_limitSize;
        Point m_ptLoupePointOld;
        SkiaSharp.SKImage m_LoupeImage;
        NSTimer m_TimerLoupeRequest;
        Point m_savedRequestLoupePos;
        public HandleMovePage HandleMoveForward;
        public HandleMovePage HandleMoveBackward;
        private const int DNG_FRAME_FIX_PREVIEW_WIDTH = 600;
        private const int DNG_FRAME_FIX_PREVIEW_HEIGHT = 400;
        ReviewWindowDelegate m_delegate;
        CtmListViewItem m_item;
        CtmListViewItem m_itemReserved;
        DeleteState m_eDeleted;
        SkiaSharp.SKImage m_baseImage;
        bool m_reviewWindowErrorClose;
        int m_cancelValue;
        ClassDllCapabilityData m_capability;
        ClassAdjustmentParameters m_AdjustParam;
        ClassAdjustmentParameters m_AdjustParamCustom;
        ClassAdjustmentParameters m_AdjustParamCustomColor;
        ClassAdjustmentParameters m_AdjustParamCustomBw;
        bool m_bAdjustParamCustomBackupColor;
        bool m_bAdjustParamCustomBackupBw;
        ClassAdjustmentParameters m_AdjustParamBackup;
        bool m_bAdjustParamBackup;
        /// <summary>
        /// Non-null while a delayed adjustment send is scheduled; KeyPressing only creates a new
        /// one when this is null.
        /// </summary>
        NSTimer m_AdjustChangeTimer;
        ProgressStatusDialogRevWindowFullRes m_dialogFullResCtrl;
        MainProcess m_MP;
        EReviewMode m_mode;
        float m_fZoomRatioBackup;
        Rect m_BoundsBackup;
        DuplicateImage duplicateImage;
        NSTimer m_ResetProgresBarTimer;
        ELoupeLockMode m_eLoupeLockMode;
        CancelManager.funcCancelPtr m_funcCancelCallBack;
        E_RevWindowStatus m_eRevWindowSts;
        ClassAdjustmentParameters m_AdjustParamLoupe;
        List<string> m_imgRates;
        List<string> m_imgColorLabels;
        EColorMode m_ePrevColorMode;
        SkiaSharp.SKImage ImageZoomW;
        SkiaSharp.SKImage ImageZoom;
        int zoomX;
        int zoomY;
        CtmLoupeImageView m_loupeView;
        bool m_FirstRequestDone;
        byte[] m_pToneCurveHistogramData;
        bool m_bPrevZoomDeveloping;
        bool m_bHistogramUpdateOnZoom;
        bool m_bHistogramUpdate;
        ClassAdjustmentParameters m_QuickAdjustParam;
        ClassAdjustmentParameters m_AdjustParamForToneCurve;
        private const int TITLE_BAR_OFFSET = 0;
        private const int DEFAULT_WIDTH = 1002;
        int dropDnListAspectTop;
        Rect _prevFrame;
        bool m_bNeedsCascade;

        /// <summary>
        /// Returns null until ReviewWindow_HandlerChanged has received a platform UIWindow.
        /// </summary>
        public UIWindow GetUIWindow() { return _uiw; }

        /// <summary>
        /// Pins the scene to 1x1, then polls until the native window exists before it positions and
        /// shows the window. Ticks before that point do nothing.
        /// </summary>
        private void ReviewWindow_HandlerChanged(object sender, EventArgs e)
        {
            _uiw = (Window?.Handler?.PlatformView) as UIWindow;
            if (_uiw?.WindowScene == null) return;
            orgMinSize = _uiw.WindowScene.SizeRestrictions.MinimumSize;
            orgMaxSize = _uiw.WindowScene.SizeRestrictions.MaximumSize;
            _uiw.WindowScene.SizeRestrictions.MinimumSize = new CGSize(1,1);
            _uiw.WindowScene.SizeRestrictions.MaximumSize = new CGSize(1, 1);
            // Replaces any earlier poll, so only one timer runs if the handler changes again.
            if (_HandlerChangedTimer != null) { _HandlerChangedTimer.Invalidate(); _HandlerChangedTimer.Dispose(); _HandlerChangedTimer = null; }
            // Repeats every 0.01 s. The lambda is async, so the later Task.Delay yields instead of
            // blocking the tick.
            _HandlerChangedTimer = NSTimer.CreateScheduledTimer(0.01, true, async a =>
            {
                // Ticks that come before the native window exists, or after setup has finished,
                // return without doing anything.
                if (_bDidHandlerChangedProc || !MacOSUtilsMgr.HasNSWindow(_uiw) ) return;
                MacOSUtilsMgr.OrderOutWindow(_uiw);
                _bIsOrderOutWindowCalled = true;
                // Stops further ticks after the first success. The flag set below still guards a
                // tick that is already queued.
                _HandlerChangedTimer.Invalidate();
                MacOSUtilsMgr.SetWindowDelegate(_uiw, _gchSelf);
                MacOSUtilsMgr.SetCollectionBehavior(_uiw, 128);
                // The limits are restored before any frame is set, so the new frame is not held to
                // 1x1.
                _uiw.WindowScene.SizeRestrictions.MinimumSize = orgMinSize;
                _uiw.WindowScene.SizeRestrictions.MaximumSize = orgMaxSize;

                _bDidHandlerChangedProc = true;
                // Cascades from the previous active frame by the title bar height. For example, a
                // frame at (100, 500) with a 28-point title bar becomes (128, 472) at the same
                // size.
                if (prevActiveFrame != CGRect.Empty)
                {
                    double dTitleBarHeight = 0.0;
                    MacOSUtilsMgr.GetWindowTitleBarHeight(_uiw, ref dTitleBarHeight);
                    var dFrame = new CGRect(prevActiveFrame.Left + dTitleBarHeight, prevActiveFrame.Top - dTitleBarHeight, prevActiveFrame.Width, prevActiveFrame.Height);
                    MacOSUtilsMgr.SetWindowFrame(_uiw, dFrame, true);
                }
                else
                if (prefFrame != CGRect.Empty)
                    MacOSUtilsMgr.SetWindowFrame(_uiw, prefFrame,true);
                else
                {
                    // Centres a rectangle of the restored minimum size. A 1440-wide screen and a
                    // 1000-wide minimum give X = (1440 - 1000) / 2 = 220.
                    var cgf = new CGRect(new CGPoint(0, 0), _uiw.WindowScene.SizeRestrictions.MinimumSize);
                    cgf.X = (UIScreen.MainScreen.Bounds.Width - cgf.Width) / 2;
                    cgf.Y = (UIScreen.MainScreen.Bounds.Height - _uiw.WindowScene.SizeRestrictions.MinimumSize.Height) / 2 + 0;
                    MacOSUtilsMgr.SetWindowFrame(_uiw, cgf,true);
                }
                // Zooming happens after the frame is set, so the saved frame is the one the zoom
                // starts from.
                if (RevWindowPreference.bMaxSize) MacOSUtilsMgr.ZoomWindow(_uiw);

                MacOSUtilsMgr.OrderFrontWindow(_uiw);
                MacOSUtilsMgr.MakeKeyWindow(_uiw);
                await Task.Delay(100);
                // Palettes are set up only once. Without loaded preferences the default show/hide
                // is used; otherwise the first run restores the palettes and docks them if any of
                // the three palettes is docking.
                if (!bLoadedPreference) 
                {
                    _bIsFirstTime = false;
                    LoadShowHidePalettes();
                }
                else if(_bIsFirstTime)
                {
                    _bIsFirstTime = false;
                    PalettesRestore();
                    if (m_AdjustPalette1Controller.IsDocking || m_AdjustPalette2Controller.IsDocking || m_Guide.IsDocking)
                    {
                        updateDockingPalette(true, true);
                    }
                    else
                    {
                        updateDockingPalette(false, true);
                    }
                }
                // ToggleWindowFullScreen flips the state, so it is called only when the style mask
                // can't be read or lacks the full-screen bit; the request is then cleared.
                if (m_bFullScreen)
                {
                    long style = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
                    if (style < 0 || (style & MacOSUtilsMgr.NSWindowStyleMaskFullScreen) <= 0)
                    {
                        MacOSUtilsMgr.ToggleWindowFullScreen(_uiw);
                    }
                    m_bFullScreen = false;
                }
                
            });
        }
        /// <summary>
        /// Polls every 5 ms, up to 40 times, until OrderOutWindow returns 0, then unsubscribes so
        /// the handler runs only once.
        /// </summary>
        public async void WindowHandlerChanged(object sender, EventArgs e)
        {
            var wnd = sender as Microsoft.Maui.Controls.Window;
            UIWindow window = (wnd?.Handler?.PlatformView) as UIWindow;
            if (window != null)
            {
                window.WindowScene.SizeRestrictions.MinimumSize = new CGSize(1, 1);
                window.WindowScene.SizeRestrictions.MaximumSize = new CGSize(1, 1);
                int ret = -1, nCallCount = 0;
                while (ret != 0 && nCallCount<40)
                {
                    await Task.Delay(5);
                    nCallCount++;
                    if (MacOSUtilsMgr.HasNSWindow(window))
                    {
                        // Stops once the page handler has ordered the window out, so this loop
                        // can't hide a window that handler may already have brought to the front.
                        if (_bIsOrderOutWindowCalled) break;
                        ret = MacOSUtilsMgr.OrderOutWindow(window);
                    }
                }
            }
            wnd.HandlerChanged -= WindowHandlerChanged;
        }
        private void Initialize()
        {
            // The handle is allocated only when none exists, so repeated calls reuse the same
            // handle.
            if(!_gchSelf.IsAllocated) _gchSelf=GCHandle.Alloc((object)this);
            HandlerChanged += ReviewWindow_HandlerChanged; // for fullscreen
            // A new Window is created to host this page, and WindowHandlerChanged runs when that
            // window gets its handler.
            new Window(this).HandlerChanged += WindowHandlerChanged;
            m_delegate = new ReviewWindowDelegate(this);
            // The title prefix is loaded only while it is empty; it stays empty if the lookup
            // returns null.
            if (m_strTitlePrefix == "")
            {
                var titleTxt = Utility.GetStringTxt4Control("E_STR_REVIEW_TITLE");
                if (titleTxt != null)
                {
                    m_strTitlePrefix = titleTxt.Text;
                }
            }

            m_item = null;
            m_capability = null;
            m_AdjustParam = null;
            m_AdjustChangeTimer = null;
            m_ResetProgresBarTimer = null;
            
            m_mode = EReviewMode.Fitin;

            m_AdjustParamCustom = new ClassAdjustmentParameters();
            m_AdjustParamCustomColor = new ClassAdjustmentParameters();
            m_AdjustParamCustomBw = new ClassAdjustmentParameters();

            m_MP = MainProcess.getInstance();

            revParam = new ReviewWindowParam();
            // A missing key means enabled; a present key is enabled unless it is 0. For example, a
            // stored 0 gives DISABLED.
            if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/Binning") == null)
            {
                m_eBinningSetting = EBinningSettingParameters.ENABLED;
            }
            else
            {
                if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning") != 0)
                {
                    m_eBinningSetting = EBinningSettingParameters.ENABLED;
                }
                else
                {
                    m_eBinningSetting = EBinningSettingParameters.DISABLED;
                }
            }
            // Same rule for GPU. Any buffer held from before is freed with FreeHGlobal before the
            // pointer is replaced or cleared, and with GPU off the pointer stays zero.
            if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/GPU") == null ||
                PreferenceManager.getSPhotoproXMLFileIntValue("Preference/GPU") != 0)
            {
                m_bGPUProcessing = true;
                if (m_stGPU != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(m_stGPU);
                    m_stGPU = IntPtr.Zero;
                }
                m_stGPU = m_MP.getGPUCardStructre();
            }
            else
            {
                m_bGPUProcessing = false;
                if (m_stGPU != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(m_stGPU);
                    m_stGPU = IntPtr.Zero;
                }
            }

            m_pToneCurveHistogramData = new byte[128];
            setToneCurveHistogramData(IntPtr.Zero);
            newAdjustParamForToneCurve();
            m_nsobj = new ReviewWindowNSObject(this);

            // Runs last, so it sees all the state set above.
            AfterInitializeComponent();
        }

        /// <summary>
        /// Works only after HandlerBox has a handler; it yields null if the platform view is not a
        /// UIView.
        /// </summary>
        public UIView HandlerView => HandlerBox.Handler.PlatformView as UIView;

        /// <summary>
        /// Only Shift+Right and Shift+Left are handled. ret is set true only when the matching
        /// handler is attached, so other keys leave ret unchanged for the caller.
        /// </summary>
        public void KeyDown(object sender,KeyEventArgs theEvent, ref bool ret)
        {
            UIKeyboardHidUsage keycode = (UIKeyboardHidUsage)theEvent.KeyCode;
            UIKeyModifierFlags flags = (UIKeyModifierFlags)theEvent.ModifierFlags;
            switch (keycode)
            {

                case UIKeyboardHidUsage.KeyboardRightArrow:
                    {
                        if (flags.HasFlag(UIKeyModifierFlags.Shift))
                        {
                            if (HandleMoveForward != null) { HandleMoveForward(this); ret = true; }
                        }
                        break;
                    }
                case UIKeyboardHidUsage.KeyboardLeftArrow:
                    {
                        if (flags.HasFlag(UIKeyModifierFlags.Shift))
                        {
                            if (HandleMoveBackward != null) { HandleMoveBackward(this); ret = true; }
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Write-only. Setting false ends pressing; if an update was deferred and no send is
        /// pending, one tickAdjustParamSend is scheduled 0.3 s later.
        /// </summary>
        public bool KeyPressing
        {
            set
            {
                m_bKeyDown = value;
                if (!value)
                {
                    m_bKeyPressing = false;
                    if (m_bNeedUpdate && m_AdjustChangeTimer == null)
                    {
                        m_AdjustChangeTimer = NSTimer.CreateScheduledTimer(0.3f, a => 
                        {
                            tickAdjustParamSend(null);
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Disabling stretches the overlay to the layout's current size, and enabling shrinks it to
        /// zero. The size is taken at the moment the property is set.
        /// </summary>
        public bool EnableWindow
        {
            get => _EnableWindow;
            set
            {
                if (!value)
                {
                    _viewForDisalbeWindow.Frame= new CGRect(new CGPoint(0, 0), new CGSize(AbsLayout.Width, AbsLayout.Height));
                }
                else
                {
                    _viewForDisalbeWindow.Frame = new CGRect(0, 0, 0, 0);
                }
                _EnableWindow = value;
            }
        }
        /// <summary>
        /// Makes m_delegate the scene delegate and attaches this page to the scene as a MyScene. It
        /// also adds the aspect drop-down to the layout's native view, copies the window title and
        /// sets the minimum size.
        /// </summary>
        void OnHandlerChanged(object sender, EventArgs e)
        {
            (Window.Handler.PlatformView as UIWindow).WindowScene.Delegate = m_delegate;
            ((Window.Handler.PlatformView as UIWindow).WindowScene as MyScene).Page = this;
            (AbsLayout.Handler.PlatformView as UIView).Add(dropDnListAspect);
            var scene = (Window?.Handler?.PlatformView as UIWindow)?.WindowScene;
            if (scene != null)
            {
                scene.Title = Window.Title;
                scene.SizeRestrictions.MinimumSize = new CGSize(minWidth, 549);
            }

            // Disable Toolbar用 見えないViewを用意
            var av = AbsLayout.Handler.PlatformView as UIView;
            if(av!=null)
            {
                // The overlay is white at alpha 64 of 255, so covered controls show through
                // dimmed.
                _viewForDisalbeWindow.BackgroundColor = UIColor.FromRGBA(255, 255, 255, 64);
                av.AddSubview(_viewForDisalbeWindow);
            }
        }
    }
}
