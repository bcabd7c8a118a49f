using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading.Tasks;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

using Foundation;
using ImageIO;
using UIKit;

using LanveNor.Lib;
using LanveNor.Manager.ApplicationManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Common;
using LanveNor.Manager.AccessManager;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// LanveNor.Ui.Forms.AboutBRIRERELDialog.
    /// </summary>
    public partial class AboutBRIRERELDialog : CtmPage4Modal, IWindowDelegate
	{
        /// <summary>
        /// Initializes a new instance of the 	<see cref="LanveNor.Ui.Forms.AboutBRIRERELDialog"/> class.
        /// </summary>
        public AboutBRIRERELDialog()
        {
            InitializeComponent();

            lblSigntureAppName.Text = DortanexUtil.GetInstance().ApplicationShortName;
            lblReleaseDate.Text = DortanexUtil.GetInstance().ApplicationBuildDate;


            btnUpdate.Clicked += showUpdate;

            // バージョンの取得
            string _versionMsg = "";
            ProsessUpdate.GetSystemVersion(ref _versionMsg);
            lblBrirerelVersion.Text = _versionMsg + " LE " + DortanexUtil.GetInstance().GetAppBuildVersion();

            // アセンブリバージョンの取得
            setAssemlyVersion();

            setupBackgroundImage(DortanexUtil.GetInstance().GetUpdateAboutBrirerelImagePath());

            setUpdateBtn();

            Initialize();
        }



        public AboutBRIRERELDialog(
            DownloadManager.UPDATE_APP _mode,
            string _HPVersion,
            DownloadManager.UPDATE_APP _lensMode,
            string _LensVersion
        ) : this()
        {
            // mode
            switch (_mode)
            {
                case DownloadManager.UPDATE_APP.bNewVersion_t:
                case DownloadManager.UPDATE_APP.bNewVersionUp_t:
                    btnUpdate.IsVisible = true;
                    Labell3.Text = Labell3.Text.Replace("%s", _HPVersion);
                    break;
                case DownloadManager.UPDATE_APP.bLatestVersion_t:
                    Labell3.Text = Labell3.Text.Replace("%s", StringTable.GetInstance().GetString("Vers_Server_Acsess"));
                    break;
                case DownloadManager.UPDATE_APP.bVersion_t:
                case DownloadManager.UPDATE_APP.bUnspecified_t:
                    Labell3.Text = Labell3.Text.Replace("%s", StringTable.GetInstance().GetString("Func_Restrictions")); ;
                    break;
            }

            // mode
            switch (_lensMode)
            {
                case DownloadManager.UPDATE_APP.bNewVersion_t:
                case DownloadManager.UPDATE_APP.bNewVersionUp_t:
                    btnLensUpdate.IsVisible = true;
                    Labell4.Text = Labell4.Text.Replace("%s", _LensVersion);
                    break;
                case DownloadManager.UPDATE_APP.bLatestVersion_t:
                    Labell4.Text = Labell4.Text.Replace("%s", StringTable.GetInstance().GetString("Vers_Server_Acsess"));
                    break;
                case DownloadManager.UPDATE_APP.bVersion_t:
                case DownloadManager.UPDATE_APP.bUnspecified_t:
                    Labell4.Text = Labell4.Text.Replace("%s", StringTable.GetInstance().GetString("Func_Restrictions")); ;
                    break;
            }

        }

        private void Initialize()
        {
            btnOK.Focus();

            LabelVersion.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => DisplayRevision(LabelVersion, EventArgs.Empty)) });
            LabelLens.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => DisplayRevision(LabelLens, EventArgs.Empty)) });
            this.HandlerChanged += OnHandlerChangedSelf;
        }

        public void KeyDown(System.Object sender, KeyEventArgs theEvent, ref bool ret)
        {
    
        }

        public void OnHandlerChangedSelf(System.Object sender, EventArgs evt)
        {
            AboutBRIRERELDialogRead();
        }

        public void OnSizeChanged(System.Object sender, EventArgs evt)
        {
            var pages = PresentingView as ContentPage;

            if (pages != null)
            {
                var multiPage = pages as ContentPage;
                if (multiPage != null)
                {
                    ContentPage page = multiPage as ContentPage;
                    if (page != null)
                    {
                        AbsLayout.SetLayoutBounds(ImageView, new Rect(0, 0, this.Width, this.Height));
                        AbsLayout.SetLayoutFlags(ImageView, AbsoluteLayoutFlags.None);
                    }
                }
            }
        }
        public void AwakeFromNib()
        {
        }

        protected void Dispose(bool disposing)
        {
            Debug.Assert(Object.ReferenceEquals(Forms.GetInstance().PageAboutBRIREREL, this));

            Forms.GetInstance().PageAboutBRIREREL = null;
        }

        //response
        public void dialogOk(object sender, EventArgs e)
        {
            string evtType = e.GetType().ToString();
            if (evtType.Contains("KeyEvent"))
            {
                return;
            }
            Forms.GetInstance().PageAboutBRIREREL = null;
            Task.Run(() => Forms.GetInstance().Frm_AboutBRIRERELDialog.CloseModalPage());
        }

        public void dialogCancel(object sender, EventArgs e)
        {
            string evtType = e.GetType().ToString();
            if (evtType.Contains("KeyEvent"))
            {
                return;
            }
            Forms.GetInstance().PageAboutBRIREREL = null;
            Task.Run(() => Forms.GetInstance().Frm_AboutBRIRERELDialog.CloseModalPage());
        }

        public void dialogUpdate(object sender, EventArgs e)
        {
            string evtType = e.GetType().ToString();
            if (evtType.Contains("KeyEvent"))
            {
                return;
            }
            Forms.GetInstance().PageAboutBRIREREL = null;

            Task.Run(() => Forms.GetInstance().Frm_AboutBRIRERELDialog.CloseModalPage(true, (int)DownloadManager.UPDATE_APP.bNewVersion_t));

        }

        public void dialogLensUpdate(object sender, EventArgs e)
        {
            string evtType = e.GetType().ToString();
            if (evtType.Contains("KeyEvent"))
            {
                return;
            }
            Forms.GetInstance().PageAboutBRIREREL = null;

            Task.Run(() => Forms.GetInstance().Frm_AboutBRIRERELDialog.CloseModalPage(true, (int)DownloadManager.UPDATE_APP.LENS));

        }

        // ダウンロードボタンの有効/無効の制御
        public void setUpdateBtn()
        {
            // 更新ファイルがダウンロードされているか

            string hpFile = DortanexPath.GetDeleteUpdateHpFileFilePaths();
            string lensFile = DortanexPath.GetDeleteUpdateLensFileFilePaths();


            // どちらもない場合のみ更新しない
            if (DortanexPath.GetInstance().is_file(hpFile) == false
                && DortanexPath.GetInstance().is_file(lensFile) == false)
            {
                return;
            }

            btnUpdate.IsVisible = false;
            btnLensUpdate.IsVisible = false;


            // ダウンロードのエラーがある
            if (DortanexPath.GetInstance().is_file(hpFile))
            {
                btnUpdate.IsVisible = true;
            }
#if NOSPPA
#else

            if (DortanexPath.GetInstance().is_file(lensFile))
            {
                btnLensUpdate.IsVisible = true;
            }
#endif

        }
        private void setupBackgroundImage(string backgroundImage)
        {
            var currentFrameSize = this.CurrentFrameSize();

            CtmGraphicsView imageView = new CtmGraphicsView(new SizeF((float)currentFrameSize.Width, (float)currentFrameSize.Height))
            {
                InputTransparent = false,
                // 背景画像ファイル名を指定する
                Image =  ImageLoading.GetInstance().RectangleImageFromFileName(DortanexUtil.GetInstance().FindImagePath(backgroundImage), false),
            };

            imageView.Mode = CtmGraphicsViewModes.CtmUIKitModeScaleToFill;
            imageView.FocusType = CtmGraphicsViewFocusType.CtmUIKitFocusTypeTraversable;
            imageView.TabPosition = CtmGraphicsViewTabPositions.CtmUIKitTabPosNone;

            AbsLayout.SetLayoutBounds(imageView, new Rect(0,0, currentFrameSize.Width, currentFrameSize.Height));

            AbsLayout.SetLayoutFlags(imageView, AbsoluteLayoutFlags.None);

            AbsLayout.Insert(0, imageView);
        }

        public void showUpdate(System.Object sender, EventArgs e)
        {
            string evtType = e.GetType().ToString();
            if (evtType.Contains("KeyEvent"))
            {
                return;
            }
        }


        //バージョン情報
        private void setAssemlyVersion()
        {
            var assembly = Assembly.GetExecutingAssembly();
            Version ver = assembly.GetName().Version;

            LabelDetail.Text = StringTable.GetInstance().GetString("Ver") + ver.ToString();
        }

        private void DisplayRevision(System.Object sender, EventArgs e)
        {
            // リビジョンを表示させる
            LabelDetail.Text = StringTable.GetInstance().GetString("Ver") + ApplicationInfoManager.GetInstance().GetRevision();
        }

        
        public void WindowDidBecomeKey()
        {
            // 何もしない
        }

        public void WindowDidResignKey()
        {
        }
        public void WindowDidMove()
        {
            // 何もしない
        }

        public void WindowDidEndLiveResize()
        {
            // 何もしない
        }

        public void WindowDidChangeScreen()
        {
        }
        public void WindowDidMiniaturize()
        {
        }
        public void WindowWillClose(NSObject sender)
        {
            SizeF sz = default;
            sz = this._Owner.GetWindowSize();
            if (sz.Width >= DortanexUtil.GetInstance().ApplicationWidth8k && (sz.Height >= DortanexUtil.GetInstance().ApplicationHeight8k)) // 8k,4k
            {
                Core.SappHelperGetInstance().SAppNotifyAbountWindowClose(1);
            }
            else // 2k,std
            {
                Core.SappHelperGetInstance().SAppNotifyAbountWindowClose(0);
            }
            Forms.GetInstance().PageAboutBRIREREL = null;
        }
    }
}
