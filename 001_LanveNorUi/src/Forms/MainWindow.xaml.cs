#if MACCATALYST
using System.Runtime.InteropServices;

using Foundation;
using UIKit;
using OSLog.Enums;
using OSLog;
#endif
using CommunityToolkit.Mvvm.Input;
using Dortanex.Core.Utils;
using LanveNor.Common;
using LanveNor.Ctrl.SplitReticle;
using LanveNor.License;
using LanveNor.Manager.DownloadManager;
using LanveNor.Resources;
using LanveNor.Ui;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using System;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// メインウィンドウ.
    /// </summary>
    public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        private const int TITLE_BAR_OFFSET = 0;
        private readonly System.Threading.SemaphoreSlim SemaphoreTree0 = new(1, 1);    // 非同期中の更新防止
        private readonly System.Threading.SemaphoreSlim SemaphoreTree1mini = new(1, 1);    // 非同期中の更新防止
        private ScrollView scrollViewList, scrollViewTree;


        /// <summary>
        /// スライドショープレイコントローラー.
        /// </summary>
        private FullScreenViewController m_slideShowController;

        /// <summary>
        /// スライドショーウィンドウ.
        /// </summary>
        private FullScreenWindow m_slideShowWindow;

        /// <summary>
        /// スライドショーオプションを保持する配列.
        /// </summary>
        
        private Foundation.NSMutableDictionary m_slideShowOptions;

        /// <summary>
        /// 表示拡張子指定ビットフィールド.
        /// </summary>
        private DISPLAY_EXT m_displayExt;

        /// <summary>
        /// 一覧表示プロパティ.
        /// </summary>
        private DISPLAY_PROP m_displayProp;

        /// <summary>
        /// 一覧表示時のソートキー情報.
        /// </summary>
        private SortColumn m_displayOrder;

        /// <summary>
        /// 一覧表示時のソートキー情報.
        /// </summary>
        private SortOrder m_orderReverse;

        private MainWindowNSObject m_nsobj;
        private MainWindowDelegate m_delegate;
        private BoxView boxViewForChangeBtn;
        private BoxView boxViewForSubChangeBtn;
        private bool m_bLoupeLockActive;
        public LanveNor.Common.E_IMAGECOMPARE_MODE m_eImageCompareMode { get; set; }
        public bool m_imageCompareSyncMode { get; set; }
        public CtmButton compOverrollChangeMwBtn { get; set; }
        public CtmButton compOverrollChangeSubBtn { get; set; }

        LanveNor.Ui.Common.E_DISP_THUMB_STATUS m_eDispStatus;

        #region ダウンロード
        public DownloadManager.UPDATE_APP m_update = DownloadManager.UPDATE_APP.NO_NEED;
        public string HPVersion = "";
        public string downAppVersion = "";
        public string downLensVersion = "";
        public string localLensVersion = "";
        public DownloadManager.UPDATE_APP m_lens = DownloadManager.UPDATE_APP.NO_NEED;
        public DownloadManager.UPDATE_APP m_updateAndLens = DownloadManager.UPDATE_APP.NO_NEED;
        #endregion

        private CtmListView ctmListView = new CtmListView(false);
        public CtmListView ListView { get { return ctmListView; } }
        public AbsoluteLayout absLayout { get { return Layout; } }
        private Foundation.NSTimer m_delayStartTimer = null;
        private CtmSplitterBar SplitterBar = new CtmSplitterBar();
        private UIView _viewForDisalbeWindow = new UIView(new CoreGraphics.CGRect(0, 0, 0, 0));

        private bool _EnableWindow = true;
        public bool EnableWindow
        {
            get => _EnableWindow;
            set
            {
                if (value == false)
                    _viewForDisalbeWindow.Frame = new CoreGraphics.CGRect(new CoreGraphics.CGPoint(0, 0), new CoreGraphics.CGSize((float)Layout.Width, (float)Layout.Height));
                else
                    _viewForDisalbeWindow.Frame = new CoreGraphics.CGRect();
                _EnableWindow = value;
            }
        }

        public List<string> resetMainPath = new List<string>();
        public List<string> resetSubPath = new List<string>();

        /// <summary>
        /// 最小ウィンドウサイズ.
        /// </summary>
        private double minWidth = 900;

        private MyBox myBoxWhenInactive = new MyBox();
        private bool _bFirstOnHandlerChanged = true;
        private GCHandle _gchSelf;
        private UIWindow _uiw;
        private Foundation.NSObject _cutSrcParentObject;
        private enumCopyCutType _eCopyCutType = enumCopyCutType.None;
        private string mainPath;
        private string subPath;
        public LanveNor.Common.E_ZOOM_SIZE m_preDisplayRatio;
        public LanveNor.Common.E_ZOOM_SIZE m_firstDisplayRatio = LanveNor.Common.E_ZOOM_SIZE.E_ZOOM_Undefined;
        public CoreGraphics.CGPoint m_mainScrollPoint = CoreGraphics.CGPoint.Empty;
        private float[] m_zoomMapMw = new float[] { 0.06f, 0.125f, 0.25f, 0.5f, 1f, 2f, 3f, 4f, 8f, 16f };

        private void OnSizeChanged(object sender, EventArgs evt)
        {
            double toolsTopHeight = frmToolStripTop.Frame.Height;
            double toolsBottomHeight = frmToolStripBottom.Frame.Height;
            double splitterHeight = Height - TITLE_BAR_OFFSET - toolsTopHeight - toolsBottomHeight;
            long styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
            if (0 <= styleMask && 0 < (styleMask & ((long)NSWindowStyleMask.FullScreen)))
            {   // フルスクリーン
                splitterHeight += TITLE_BAR_OFFSET;
            }
            Layout.SetLayoutBounds(splitter, new Microsoft.Maui.Graphics.Rect(0, toolsTopHeight, 1, splitterHeight));
            
            double cmb = cmbTreeUpper.Frame.Height + 1;
            double lbl = lblTreeBottom.Frame.Height;
            splitterView0Layout.SetLayoutBounds(folderTreeView, new Microsoft.Maui.Graphics.Rect(0, cmb, 1, splitterHeight - cmb - lbl - 1));
            splitterView0Layout.SetLayoutBounds(lblTreeBottom,  new Microsoft.Maui.Graphics.Rect(0, splitterHeight - lbl, 1, lbl));
            Microsoft.Maui.Graphics.Rect layoutBounds0 = splitterLayout.GetLayoutBounds(splitterView0);
            
            // Splitter barの位置を調整
            CoreGraphics.CGRect viewSplitterBarFrame = SplitterBar.Frame;
            viewSplitterBarFrame.Y = 0;
            viewSplitterBarFrame.X = (float)layoutBounds0.Width;
            viewSplitterBarFrame.Width = (float)10;
            viewSplitterBarFrame.Height = (float)splitterHeight;
            SplitterBar.Frame = viewSplitterBarFrame;
            SplitterBar.Pos = (float)viewSplitterBarFrame.X;
            SplitterBar.PosMax = (float)((double)Width * 2d / 3d);

            Microsoft.Maui.Graphics.Rect layoutBounds1 = splitterLayout.GetLayoutBounds(splitterView1);
            layoutBounds1.X = (double)SplitterBar.Frame.Right;
            layoutBounds1.Y = 0;
            layoutBounds1.Width = Width - layoutBounds1.X;
            layoutBounds1.Height = 1;
            splitterLayout.SetLayoutBounds(splitterView1, layoutBounds1);
        }

        private void ScrollViewForList_Scrolled(object sender, ScrolledEventArgs e)
        {
            ctmListView.VisibleRect = new CoreGraphics.CGRect(ScrollViewForList.ScrollX, ScrollViewForList.ScrollY,
                                                              ScrollViewForList.Frame.Width, ScrollViewForList.Frame.Height);
            if (ctmListView?.mRenderer != null)
            {
                ctmListView.mRenderer.frameUpdate();
                ctmListView.Refresh();
            }
        }
        private void ScrollViewForList_SizeChanged(object sender, EventArgs e)
        {
            ctmListView.VisibleRect = new CoreGraphics.CGRect(ScrollViewForList.ScrollX, ScrollViewForList.ScrollY,
                                                              ScrollViewForList.Frame.Width, ScrollViewForList.Frame.Height);
            if (ctmListView?.mRenderer != null)
            {
                ctmListView.mRenderer.frameUpdate();
                ctmListView.Refresh();
            }
            Dispatcher.Dispatch(() => {
                NSUtility.FlashScrollIndicators(ScrollViewForList);
            });
        }

        private void OnCmbTreeUpper(object sender, EventArgs evt)
        {
            double toolsTopHeight = frmToolStripTop.Frame.Height;
            double toolsBottomHeight = frmToolStripBottom.Frame.Height;
            double splitterHeight = Height - TITLE_BAR_OFFSET - toolsTopHeight - toolsBottomHeight;
            long styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
            if (0 <= styleMask && 0 < (styleMask & ((long)NSWindowStyleMask.FullScreen)))
            {   // フルスクリーン
                splitterHeight += TITLE_BAR_OFFSET;
            }
        }

        private void OnSplitter(object sender, EventArgs evt)
        {
            double toolsTopHeight = frmToolStripTop.Frame.Height;
            double toolsBottomHeight = frmToolStripBottom.Frame.Height;
            double splitterHeight = Height - TITLE_BAR_OFFSET - toolsTopHeight - toolsBottomHeight;
            long styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
            if (0 <= styleMask && 0 < (styleMask & ((long)NSWindowStyleMask.FullScreen)))
            {   // フルスクリーン
                splitterHeight += TITLE_BAR_OFFSET;
            }
            
            Microsoft.Maui.Graphics.Rect layoutBounds1 = splitterLayout.GetLayoutBounds(splitterView1);
            layoutBounds1.X = (double)SplitterBar.Frame.Right;
            layoutBounds1.Y = 0;
            layoutBounds1.Width = Width - layoutBounds1.X;
            layoutBounds1.Height = 1;
            splitterLayout.SetLayoutBounds(splitterView1, layoutBounds1);
        }
        private void OnSplitterView1(object sender, EventArgs evt)
        {
            double toolsTopHeight = frmToolStripTop.Frame.Height;
            double toolsBottomHeight = frmToolStripBottom.Frame.Height;
            double splitterHeight = Height - TITLE_BAR_OFFSET - toolsTopHeight - toolsBottomHeight;
            long styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
            if (0 <= styleMask && 0 < (styleMask & ((long)NSWindowStyleMask.FullScreen)))
            {   // フルスクリーン
                splitterHeight += TITLE_BAR_OFFSET;
            }

            splitterView1Layout.SetLayoutBounds(splChangeDisp, new Microsoft.Maui.Graphics.Rect(0, 21, 1, splitterHeight - 21 - 21));
        }

        private void OnSplitterThumb(object sender, EventArgs evt)
        {
            Microsoft.Maui.Graphics.Rect splLayout = splChangeDisp.Frame;
            switch (m_eDispStatus)
            {
                case E_DISP_THUMB_STATUS.E_DISP_THUMB:
                    splitterThumbLayout.SetLayoutBounds(ScrollViewForList, new Microsoft.Maui.Graphics.Rect(0, 0, splLayout.Width, splLayout.Height));
                    break;
                    
                case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:
                    setSplitterPositionOfQuickCheck();
                    break;

                case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:
                    setSplitterPositionOfQuickCheck();
                    break;
            }
            ctmListView.Refresh();
        }

        private void OnSplitterCmp(object sender, EventArgs evt)
        {
            setSplitterPositionOfMainWindow(m_eImageCompareMode);
        }

        private bool _bFirstInitAfterAppExec = true;
        private const double LineBorder = 3;
        private const double BezelBorder = 1;
        
        public MainWindow()
        {
            try
            {
                InitializeComponent();

                Initialize();
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

        }

        private object _lockPreInputImagesThread = new object();
        private bool _bThreadRunningFlg = true;
        private int _nThreadRunningCount = 0;
        public bool isAppAndLensUpdate_1st = false;

        private Thread _watchPreInputImagesThread = null;
        private string _fileWatchPreDirName;
        private int _fileWatchPreAllFileCount = -1;
        private ProgressStatusDialogNormal m_oProgressController;

        private void Layout_HandlerChanged(object sender, EventArgs e)
        {
            if (Layout.Handler.PlatformView is UIView view)
            {
                _viewForDisalbeWindow.BackgroundColor = UIColor.FromRGBA(255, 255, 255, 64);
                view.AddSubview(_viewForDisalbeWindow);
            }
            if (( Window.Handler.PlatformView as UIWindow) is UIWindow uiw)
            {
                MacOSUtilsMgr.SetWindowStyleMask(uiw, (long)(NSWindowStyleMask.Closable | NSWindowStyleMask.Miniaturizable | NSWindowStyleMask.Resizable | NSWindowStyleMask.Titled));
                MacOSUtilsMgr.SetWindowLevel(uiw, (long)NSWindowLevel.NormalWindow);
            }

            if (cmbTreeUpper.Handler.PlatformView is UIView platFormView)
            {
                platFormView.BackgroundColor = UIColor.SystemBackground;
            }
        }

        protected override void OnAppearing()
        {
             if (splCmpDisp != null) {
                splCmpDisp.IsVertical = !splCmpDisp.IsVertical;
                pictureBoxSubMw.isSelectedPictureBox = false;
            }

            ctmListView.ClipView = AbsLayoutForList;
            ScrollViewForList.contentView = ctmListView;
            base.OnAppearing();
        }

        private void Initialize()
        {
            HandlerChanged += OnHandlerChanged;
            ScrollViewForList.Orientation = ScrollOrientation.Both;
            ScrollViewForList.SizeChanged += ScrollViewForList_SizeChanged;
            ScrollViewForList.Scrolled += ScrollViewForList_Scrolled;
            m_slideShowController = null;
            m_slideShowOptions = null;
            m_displayExt = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG;
            m_displayOrder = SortColumn.Name;
            m_orderReverse = SortOrder.Ascending;
            m_eDispStatus = E_DISP_THUMB_STATUS.E_DISP_Undefined;
            m_eImageCompareMode = LanveNor.Common.E_IMAGECOMPARE_MODE.E_IMGCMPMODE_Undefined;

            frmToolStripTop.UpdateMode = m_updateAndLens;
            frmToolStripTop.IconSize = CommonPreference.eCharIconSize;
            frmToolStripTop.Type = CtmToolStrip.TYPES.MAINTOP;

            frmToolStripBottom.IconSize = CommonPreference.eCharIconSize;

            frmToolStripBottom.Type = CtmToolStrip.TYPES.MAINBOTTOM;

            SplitterBar.PosMin = 285;
            SplitterBar.PosMax = (float)((double)WidthRequest * 2d / 3d);
            SplitterBar.HandleMouseDragged += HandleSplitterMove;

            splChangeDisp.SplitterSizeChanged += OnSplitterThumb;
            splCmpDisp.SplitterSizeChanged += OnSplitterCmp;
            m_nsobj = new MainWindowNSObject(this);
            m_delegate = new MainWindowDelegate(this);
            (UIApplication.SharedApplication.Delegate as AppDelegate).MainWindow = this;

            btnSelectFreeItems.Activated += btnSelectFreeItems_Clicked;
        }
        private void btnSelectFreeItems_Clicked(object sender, EventArgs e)
        {
            SelectFreeItems(null);
        }
        private async void OnHandlerChanged(object sender, EventArgs e)
        {
            bool flg = ScrollViewForList.bHandler;
            _uiw = Window.Handler.PlatformView as UIWindow;
            if (_uiw != null)
            {
                _uiw.MakeKeyWindow();
                _uiw.WindowScene.SizeRestrictions.MinimumSize = new Microsoft.Maui.Graphics.Size(1, 1);
                _uiw.WindowScene.SizeRestrictions.MaximumSize = new Microsoft.Maui.Graphics.Size(1, 1);
                _uiw.WindowScene.Titlebar.TitleVisibility = UITitlebarTitleVisibility.Visible;
                _uiw.WindowScene.Delegate = m_delegate;
                (_uiw.WindowScene as MyScene).Page = this;

                // スプラッシュ表示
                SplashScreen splash = null;
                if (CommonPreference.bSplash && _bFirstOnHandlerChanged)
                {
                    LanveNor.Common.LanveNorUtility.InitLog("show SplashScreen", false);
                    splash = new SplashScreen();
                    var win = new Microsoft.Maui.Controls.Window(splash);
                    win.HandlerChanged += splash.WindowHandlerChanged;
                    Microsoft.Maui.Controls.Application.Current.OpenWindow(win);
                }

                // 初期表示ダイアログ
                FirstOpenDialog firstOpenDlg = null;
                string sCurrentOSVersion = new NSProcessInfo().OperatingSystemVersionString;
                if ((MainWindowPreference.sOSVersion == null || !MainWindowPreference.sOSVersion.Equals(sCurrentOSVersion)) && _bFirstOnHandlerChanged)
                {
                    LanveNorUtility.InitLog("show First Open", false);
                    firstOpenDlg = new FirstOpenDialog();
                    var win = new CtmModalWnd(firstOpenDlg);
                    Microsoft.Maui.Controls.Application.Current.OpenWindow(win);
                }

                if (!_gchSelf.IsAllocated)
                {
                    _gchSelf = GCHandle.Alloc(this);
                }
                // ウィンドウ、終了ボタン時の動作をブッキング
                int nRet = -1;
                for (int nCallCount = 0; nRet != 0 && nCallCount < 40; nCallCount++)
                {
                    await Task.Delay(5);
                    nRet = MacOSUtilsMgr.SetWindowDelegate(_uiw, _gchSelf);
                    if (nRet == 0)
                    {
                        Console.WriteLine($"###({nCallCount}) Set WindowShouldClose");
                    }
                }
                
                if (flg)
                    AfterInitializeComponent();


                if (splash != null)
                {
                    await Task.Delay(2000);
                    var uiw = splash?.Window?.Handler?.PlatformView as UIWindow;
                    if (uiw != null)
                    {
                        MacOSUtilsMgr.OrderOutWindow(uiw);
                        await Task.Delay(10);
                    }
                    Microsoft.Maui.Controls.Application.Current.CloseWindow(splash.Window);

                    splash = null;
                }

                if (firstOpenDlg != null)
                {
                    var uiw = firstOpenDlg?.Window?.Handler?.PlatformView as UIWindow;
                    if (uiw != null)
                    {
                        MacOSUtilsMgr.OrderOutWindow(uiw);
                        await Task.Delay(10);
                    }
                    Microsoft.Maui.Controls.Application.Current.CloseWindow(firstOpenDlg.Window);

                    firstOpenDlg = null;
                }

                myBoxWhenInactive.MouseUp += myBoxWhenInactive_MouseUp;
                myBoxWhenInactive.PointerMoved += MyBoxWhenInactive_PointerMoved;
                splChangeDispLayout.SetLayoutBounds(myBoxWhenInactive, Microsoft.Maui.Graphics.Rect.Zero);
                splChangeDispLayout.Add(myBoxWhenInactive);
            }

            InitAfterAppExec();
            
            _bFirstOnHandlerChanged = false;
        }
        private void MyBoxWhenInactive_PointerMoved(object sender, MouseEventArgs e)
        {
            ctmListView?.RollOverRateLabel(new CoreGraphics.CGPoint(e.Location.X, e.Location.Y));
        }
        private void myBoxWhenInactive_MouseUp(object sender, MouseEventArgs e)
        {
            splChangeDispLayout.SetLayoutBounds(myBoxWhenInactive, Microsoft.Maui.Graphics.Rect.Zero);

            if (_uiw != null)
            {
                var gmp = MacOSUtilsMgr.GetMouseLocation();
                var point = MacOSUtilsMgr.ConvertPointFromScreen(_uiw, gmp);
                point.Y = _uiw.Frame.Height - point.Y;
                ctmListView.MouseClickedWhenInactive(point);
            }
        }

        private void OnHandlerChangedSplitter(object sender, EventArgs e)
        {
            if (splitterLayout.Handler?.PlatformView is UIView view)
            {
                view.Add(SplitterBar);
            }
        }

        private void HandleSplitterMove(object sender, double pos)
        {
            Microsoft.Maui.Graphics.Rect layoutBounds0 = splitterLayout.GetLayoutBounds(splitterView0);
            layoutBounds0.Width = pos;

            CoreGraphics.CGRect viewSplitterBarFrame = SplitterBar.Frame;
            viewSplitterBarFrame.X = (float)pos;
            Microsoft.Maui.Graphics.Rect layoutBounds1 = splitterLayout.GetLayoutBounds(splitterView1);
            layoutBounds1.X = (double)viewSplitterBarFrame.Right;
            layoutBounds1.Width = Width - layoutBounds1.X;

            splitterLayout.SetLayoutBounds(splitterView0, layoutBounds0);
            SplitterBar.Frame = viewSplitterBarFrame;
            splitterLayout.SetLayoutBounds(splitterView1, layoutBounds1);

            SplitterBar.Pos = (float)pos;
        }
    }
}
