/*
 * Handles key-window events for the review page and toggles its loupe warning state, which is
 * stored in _mDataSource. When another window was last active, the loupe toggle acts on that
 * window instead. Gaining key status, palette repositioning and window creation all lead to
 * LoadShowHidePalettes. That method embeds, floats or hides the adjust palette according to the
 * app settings and the full-screen state. List view items are refreshed from AppSettings flags
 * looked up by the current filter mode and the item path.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using CoreGraphics;
using Foundation;
using UIKit;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Platform;

using ImageIO;
using SkiaSharp;

using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Main.MainProcess;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Ui;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.HistogramPalette;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindow : 
        ContentPage,
        IWindowDelegate,
        IToolbarItemValidation
    {
        /// <summary>
        /// Assigned from outside and only read here; when it refers to a different window,
        /// displayLoupeWarning toggles that window rather than this one.
        /// </summary>
        public ReviewWindow LastActive { set; private get; }
        public bool LastActiveChangeingWhenWindowLoading { set; private get; }

        public bool DisplayLoupeWarning
        {
            get
            {
                return _mDataSource.displayLoupeMenuState;
            }
            set
            {
                // Every assignment, true or false, first clears displayLoupeEnabled, so changing
                // the warning state always leaves the loupe disabled.
                _mDataSource.displayLoupeEnabled      = false;
                _mDataSource.displayLoupeMenuState    = value;
            }
        }

        #region ルーペ警告切替
        /// <summary>
        /// ルーペ警告切替
        /// </summary>
        /// <param name="sender"></param>
        public void displayLoupeWarning(NSObject sender)
        {
            // With no documents open the toggle does nothing, and the menu check is not updated.
            if ( Functions.DocumentCount() == 0 )
            {
                return;
            }

            // When another window was last active, the toggle inverts that window's state
            // instead, and the menu check shows the handed-over
            // value.
            if (LastActive != null && LastActive != this)
            {
                // For example, if the other window's state is true it becomes false and the menu
                // check shows false, while this window's own state is left untouched.
                bool takeOverValue = !LastActive.DisplayLoupeWarning;
                LastActive.DisplayLoupeWarning = takeOverValue;
                ((AppDelegate)UIApplication.SharedApplication.Delegate).updateDispLoupeConTextChecked(takeOverValue);
                return;
            }

            // Inverts this window's own state through the property, so displayLoupeEnabled is
            // cleared in both branches.
            if (this.DisplayLoupeWarning)
            {
                this.DisplayLoupeWarning = false;
            }
            else
            {
                this.DisplayLoupeWarning = true;
            }
            ((AppDelegate)UIApplication.SharedApplication.Delegate).updateDispLoupeConTextChecked(this.DisplayLoupeWarning);
        }
        #endregion

        /// <summary>
        /// 指定したドキュメントを現在状態から作成されるウィンドウのため、
        /// apsからパラメータを取得して各種状態を設定していきます
        /// </summary>
        public void CreateFromNewDocument()
        {
            AppSettings aps = AppSettings.Instance;
            _mDataSource.CreateFromNewDocument();
            // Assigned after _mDataSource.CreateFromNewDocument, so the settings value overrides
            // whatever that call leaves; writing the field directly also skips the setter, so
            // displayLoupeEnabled is not cleared here.
            _mDataSource.displayLoupeMenuState = aps.DisplayLoupeWarning;
        }


        /// <summary>
        /// ウィンドウが表示状態となってフォーカスを得ました
        /// </summary>
        /// <param name="notification"></param>
        public void DidBecomeKey(NSNotification notification)
        {
            Debug.WriteLine("**** DidBecomeKey");

            // If _mDataSource is not a _DataSource, nothing in this handler runs, including the
            // palette reload.
            if (_mDataSource is _DataSource _ds)
            {
                Debug.WriteLine($"throwOperation = {_ds.throwOperation}");

                _ds.isKeyWanted = true;
                // Only document states 2 and 3 set throwOperation; any other state leaves the
                // existing value as it was rather than resetting it to false.
                if (_ds.documentState == 2 || _ds.documentState == 3)
                {
                    _ds.throwOperation = true;
                }
                // Runs each time the window gains key status, but LoadShowHidePalettes returns at
                // once unless the picture box's window is key.
                LoadShowHidePalettes();
            }
        }

        /// <summary>
        /// メインウィンドウが¥キーウィンドウとなる直前に処理を行うイベントです
        /// セッションウィンドウよりこのメインウィンドウがアクティブとなる場合に処理を行います
        /// セッションウィンドウとメインウィンドウのパレットのアクティブの切り替えが漏れなく
        /// 実施されるように制御します
        /// </summary>
        public static void WillBecameKeyMainWindow()
        {
            // With no documents the main window's palettes are restored; otherwise the last entry
            // of mMdiChildren reloads its palettes, and an empty array does nothing.
            if (Functions.DocumentCount() == 0)
            {
                PalettesRestoreOnMainWindow();
            }
            else
            {
                ReviewWindow[] windows = _GlobalData.mMainWindow.mMdiChildren;
                if (windows.Length > 0)
                {
                    windows[windows.Length - 1].LoadShowHidePalettes();
                }
            }
        }

        /// <summary>
        /// このウィンドウのリストビューのアイテムの情報を更新します
        /// </summary>
        /// <param name="item"></param>
        public void updateCtmListViewItem(CtmListViewItem item)
        {
            AppDelegate app = (AppDelegate)UIApplication.SharedApplication.Delegate;
            CtmListView ctmListSession = app.mSessionListView;

            // Items not found in the session list (index -1) are left unchanged.
            int index = ctmListSession.mItems.IndexOf(item); // indexを取ろうと思うと、このタイミングで取っておくしかない
            if (index < 0)
            {
                return;
            }
            AppSettings aps = ((AppDelegate)UIApplication.SharedApplication.Delegate).m_AppSettings;

            // Each flag is read for the current filter mode and this item's path; the state fields
            // use 2 for set and 1 for clear, so a locked item gets mLockState 2 and mLocked true.
            bool bLocked = aps.GetImageLockFlag(_DataSource.getFilterModeNum(), item.mPath);
            bool bChanged = aps.GetImageChanged(_DataSource.getFilterModeNum(), item.mPath);
            item.mLockState = bLocked ? 2 : 1;
            item.mLocked = bLocked;
            item.mMarked = aps.GetImageMask(_DataSource.getFilterModeNum(), item.mPath);
            item.mMark = item.mMarked ? 2 : 1;
            item.mSaveState = bChanged ? 2 : 1;
        }

        /// <summary>
        /// クリエイトウィンドウなどによってパレットとメインウィンドウのパレット位置を
        /// 調整された場合に、情報を更新する処理を呼び出します
        /// </summary>
        public void UpdateIndex(List<CtmListViewItem> safeItems)
        {
            // An empty list skips the reload; the items themselves are not otherwise used.
            if (safeItems.Count > 0)
                LoadShowHidePalettes();
        }

        /// <summary>
        /// このウィンドウのパレットを表示します
        /// パレットとメインウィンドウのパレット位置を調整された場合や
        /// ウィンドウのキー状態が変更されたとき、もしくはウィンドウが
        /// 生成された時に呼ばれます
        /// </summary>
        public void LoadShowHidePalettes()
        {
            var adjustFlag = AppSettings.Instance.AdjustPaletteFlg;
            // The palette is only rearranged while the picture box's window is key; otherwise
            // nothing below runs, not even CreatePanel.
            bool pictureFocused = (ctmPictureBox != null && ctmPictureBox.Window != null && ctmPictureBox.Window.IsKeyWindow);
            if (!pictureFocused) { return; }

            // Mode 0 means a docked palette is shown in the tab area.
            bool showInTab = (AppSettings.Instance.AdjustPaletteMode == 0);

            AdjustPalette.SetActiveControlSection(E_SPPA_SELECT_GROUP.RAW);

            // The palette is embedded in splitR when its state is show, or docking with tab mode,
            // and full screen always takes the else branch; for example, docking with mode 1
            // switches to floating contents and then hides the palette.
            if ((adjustFlag == PaletteState.show || (adjustFlag == PaletteState.docking && showInTab == true)) && !this.IsFullScreen)
            {
                _DataSource.adjustPalette.setParentContents(this.splitR, this.frmAdjustPaletteCtrls);
            }
            else
            {
                if (adjustFlag == PaletteState.docking)
                {
                    _DataSource.adjustPalette.setFloatingContents();
                }

                // Hide is only called on a palette that has not been disposed.
                if (!AdjustPalette.IsDisposed)
                {
                    AdjustPalette.Hide();
                }
            }

            // CreatePanel runs after either branch, whether the palette was embedded or hidden.
            AdjustPalette.CreatePanel();
        }

        /// <summary>
        /// フル画面状態の指定です
        /// </summary>
        public bool IsFullScreen
        {
            get
            {
                // Full screen is read back from RvInfoLayout's visibility, so it follows that
                // control even if it is changed elsewhere.
                return RvInfoLayout.IsVisible;
            }
            set
            {
                RvInfoBackground.IsVisible   = value;
                RvInfoLayout.IsVisible              = value;
                // Both info controls are switched together before OnHandlerChanged is called with
                // null arguments.
                OnHandlerChanged(null, null);
            }
        }
    }
}
