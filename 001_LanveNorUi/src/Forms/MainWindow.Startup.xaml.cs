/*
 * Handles main-window startup and the update-status display. openPreference restores the window
 * frame, size limits, toolbar heights, splitter, sort order and thumbnail size from the loaded
 * preferences, then opens the file-conversion client channel. InitAfterAppExec and
 * InitDoubleClickFileOpenReviewWindow then select a folder in the tree and, after a double-click
 * launch, the chosen file in the list. appAndLensUpdate_1st and preUpdateStatus ask a
 * DownloadManager about app and lens updates and reduce the results into the shared fields
 * m_update, m_lens and m_updateAndLens. The top toolbar shows m_updateAndLens through UpdateMode
 * followed by updateBtn, and updateAppStatus and updateLensStatus clear that state after a
 * download. Small converters map preference enums to list-view filter, property and sort values
 * and back.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.IO;
using Microsoft.Maui.Controls;
using DRALEZO.FolderTree;
using LanveNor.Ui.View;
using SCPUI = LanveNor.Ui;
using BRIREREL_Lib = LanveNor.Common;
using SCPCommon = LanveNor.Common;

/**
 * @file	MainWindow.xaml.cs
 * @brief	メインウィンドウ(XAMLフォーム)コードビハインドクラス
 */

namespace LanveNor.Ui.Forms
{
    /**
     * @brief       メインウィンドウ
     */
    public partial class MainWindow : ContentPage
    {
        #region MainScreenに関する処理

        /// <summary>
        /// Applies the stored main-window preferences in a fixed order. The review palettes are
        /// created first. The frame and size limits are set next, then maximizing, the update-state
        /// reset, the toolbar heights, a size refresh and the split contents. Sort, splitter and
        /// thumbnail settings follow, and the file-conversion channel is opened last. The frame is
        /// built straight from the four preference values, passed as x, y, width and height.
        /// </summary>
        private void openPreference()
        {
            // プロバイダウィンドウ
            ReviewWindow.CreateAdjustPalette();

            // アジャストウィンドウ
            ReviewWindow.CreateAdjustPalettePanel();

            // 20231012 SDK 19.0プログラム移行対応(begin)
            CoreGraphics.CGRect frame = new CoreGraphics.CGRect((nfloat)SCPUI.Common.MainWindowPreference.iWindowLeft,
                                           (nfloat)SCPUI.Common.MainWindowPreference.iWindowTop,
                                           (nfloat)SCPUI.Common.MainWindowPreference.iWindowRight,
                                           (nfloat)SCPUI.Common.MainWindowPreference.iWindowBottom);

            // Large character icons need a wider window. The minimum width grows by 127, and the
            // frame is widened to that minimum when it is narrower.
            if (SCPUI.Common.CommonPreference.eCharIconSize == SCPUI.Common.ECharIconSize.E_CHARICON_SIZE_LARGE)
            {
                minWidth += 127;
                if (minWidth > frame.Width)
                {
                    frame.Width = (nfloat)minWidth;
                }
            }

            // The minimum height is fixed at 600 for every icon size. The centering code below
            // also reads it back as the height to center.
            _uiw.WindowScene.SizeRestrictions.MinimumSize = new Microsoft.Maui.Graphics.Size(minWidth, 600);
            _uiw.WindowScene.SizeRestrictions.MaximumSize = new Microsoft.Maui.Graphics.Size(10000, 10000);

            // 環境設定ファイルが無い場合は、画面中央に移動させる
            if (!Manager.PreferenceManager.PreferenceManager.bGetPreferenceInfo)
            {
                // Centers horizontally using the frame width. For example, a screen 1440 wide and
                // a frame 1000 wide give X = (1440 - 1000) / 2 = 220.
                frame.X = (UIKit.UIScreen.MainScreen.Bounds.Width - frame.Width) / 2;
                // Centers vertically using the 600 minimum height rather than the frame height. A
                // screen 900 tall gives Y = (900 - 600) / 2 = 150.
                frame.Y = ((UIKit.UIScreen.MainScreen.Bounds.Height - _uiw.WindowScene.SizeRestrictions.MinimumSize.Height) / 2) + 0;
            }

            // The restored or centered frame is applied first, so the optional maximize step below
            // works on a window that already has it.
            MacOSUtilsMgr.SetWindowFrame(_uiw, frame, true);

            if (SCPUI.Common.MainWindowPreference.bMaxSize)
            {
                // 20231012 SDK 19.0プログラム移行対応(end)
                CoreAnimation.CATransaction.Begin();
                // With actions disabled inside the transaction, Core Animation applies the zoom
                // without animating it.
                CoreAnimation.CATransaction.DisableActions = true;
                MacOSUtilsMgr.ZoomWindow(_uiw);
                CoreAnimation.CATransaction.Commit();
            }

            // 20230425 iOSバイナリ読み込み変更に伴う、アップデートアイコンチェック抑制対応 追加(begin)
            m_update = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
            m_lens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
            m_updateAndLens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
            // 20230425 iOSバイナリ読み込み変更に伴う、アップデートアイコンチェック抑制対応 追加(end)

            // 20200220 BRIREREL-3495 add
            HandleToggleDispThumb(SCPUI.Common.MainWindowPreference.eDispThumbStatus);
            // 20200220 BRIREREL-3495 add

            // 20200114 BRIREREL-3449 add ThumbSizeボタン、Slider等の下段ツールバーの移動に伴い調整---------begin
            Microsoft.Maui.Graphics.Rect rectTop = frmToolStripTop.Frame;
            // Both toolbar frames are captured before either strip is changed, so the gap below is
            // measured from the original top height.
            Microsoft.Maui.Graphics.Rect rectBottom = frmToolStripBottom.Frame;

            // Only the Mid and Large icon sizes resize the toolbars. Any other size falls to
            // default and keeps the current heights.
            switch (SCPUI.Common.CommonPreference.eCharIconSize)
            {
                // Mid
                case SCPUI.Common.ECharIconSize.E_CHARICON_SIZE_MID:
                    {
                        // The gap is the difference between the target height 59 and the current
                        // top-strip height. A top strip 40 high gives a gap of 19 and ends up 59
                        // high.
                        nfloat lcf_gapHeight = (nfloat)(59 - rectTop.Height); // 20231012 SDK 19.0プログラム移行対応
                        Microsoft.Maui.Graphics.Rect rectTmp;

                        // Top の移動と倍サイズ
                        rectTmp = rectTop;
                        rectTmp.Height += lcf_gapHeight;
                        frmToolStripTop.Frame = rectTmp;
                        frmToolStripTop.HeightRequest = rectTmp.Height;
                        // Keeps the frame, HeightRequest and layout bounds in step. The strip is
                        // placed at x 0, y 0, with width 1 and the new height.
                        Layout.SetLayoutBounds(frmToolStripTop, new Microsoft.Maui.Graphics.Rect(0, 0, 1, rectTmp.Height));

                        // Bottom の移動と倍サイズ
                        lcf_gapHeight = (nfloat)(59 - rectTop.Height); // 20231012 SDK 19.0プログラム移行対応
                        // The bottom strip gets the same gap, which was computed from the top
                        // strip's height. A bottom strip 40 high with a top strip 40 high also
                        // ends at 59.
                        rectTmp = rectBottom;
                        rectTmp.Height += lcf_gapHeight;
                        frmToolStripBottom.Frame = rectTmp;
                        frmToolStripBottom.HeightRequest = rectTmp.Height;
                        // The bottom strip is laid out at y 1 instead of 0, with the same width 1
                        // and the new height.
                        Layout.SetLayoutBounds(frmToolStripBottom, new Microsoft.Maui.Graphics.Rect(0, 1, 1, rectTmp.Height));
                    }
                    break;

                // Large
                case SCPUI.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                    {
                        // Same as Mid, but with a target of 67. A top strip 40 high gives a gap of
                        // 27, and both strips grow by 27.
                        nfloat lcf_gapHeight = (nfloat)(67 - rectTop.Height); // 20231012 SDK 19.0プログラム移行対応
                        Microsoft.Maui.Graphics.Rect rectTmp;

                        // Top の移動と倍サイズ
                        rectTmp = rectTop;
                        rectTmp.Height += lcf_gapHeight;
                        frmToolStripTop.Frame = rectTmp;
                        frmToolStripTop.HeightRequest = rectTmp.Height;
                        Layout.SetLayoutBounds(frmToolStripTop, new Microsoft.Maui.Graphics.Rect(0, 0, 1, rectTmp.Height));

                        // Bottom の移動と倍サイズ
                        lcf_gapHeight = (nfloat)(67 - rectTop.Height); // 20231012 SDK 19.0プログラム移行対応
                        rectTmp = rectBottom;
                        rectTmp.Height += lcf_gapHeight;
                        frmToolStripBottom.Frame = rectTmp;
                        frmToolStripBottom.HeightRequest = rectTmp.Height;
                        Layout.SetLayoutBounds(frmToolStripBottom, new Microsoft.Maui.Graphics.Rect(0, 1, 1, rectTmp.Height));
                    }
                    break;

                // Any other icon size leaves both toolbar frames exactly as loaded.
                default:
                    break;
            }
            
            // 20200114 BRIREREL-3449 add ThumbSizeボタン、Slider等の下段ツールバーの移動に伴い調整-----------end

            OnSizeChanged(null, null);								// サイズ情報を更新するため空パラメータ

            // BRIREREL-3417 add
            // ここに配置しないとshowReview(start)とshowReview(end)の間でエラーがログに
            // 大量に出力されてしまう。
            //BRIREREL-3364 add
            SetupInnerSplitContents(SCPUI.Common.CommonPreference.eCharIconSize);
            // BRIREREL-3417 add

            // ソートの方向(昇順/降順)
            m_displayOrder = SortMode2DisplayOrder(SCPUI.Common.MainWindowPreference.eSortMode);
            // bSortInvert selects descending order. When it is false or unset, the order is
            // ascending.
            m_orderReverse = SCPUI.Common.MainWindowPreference.bSortInvert ? SortOrder.Descending : SortOrder.Ascending;

            // 幅の設定(環境設定ファイルの値)
            int iWidth = SCPUI.Common.MainWindowPreference.iFolderWidth;
            // The divider starts at the stored folder-pane width. The limits set next do not
            // change this value.
            splitter.SetPositionOfDivider(iWidth, 0);
            // The lower divider limit is 190 + 95 = 285.
            splitter.m_fMinPoint = (190 + 95);
            // The upper divider limit is two thirds of the window width at this moment. A width of
            // 1200 gives 800. The value is not recomputed here if the window is resized later.
            splitter.m_fMaxPoint = (nfloat)(Frame.Width / 3 * 2);
            

            // 20200114 BRIREREL-3449 add ThumbSizeボタン、Slider等の下段ツールバーの移動に伴い調整---------begin
            int iVal = SCPUI.Common.MainWindowPreference.iThumbSize;
            Control.CtmSlider2 ctmSlider = frmToolStripBottom.Slider();
            // The stored step count is scaled onto the slider range with integer division. For
            // example, Min 0, Max 190 and iVal 5 give 0 + 190 / 19 * 5 = 50. If the range is not a
            // multiple of 19, the remainder is dropped, so the top step can fall short of Max.
            ctmSlider.Value = (int)ctmSlider.MinValue + (int)(ctmSlider.MaxValue - ctmSlider.MinValue) / 19 * iVal;

            UpdateThumbnailSize((int)ctmSlider.Value); // 環境設定ファイルの値で独自イベントハンドラ手動コール
            // 20200114 BRIREREL-3449 add ThumbSizeボタン、Slider等の下段ツールバーの移動に伴い調整-----------end

            // ディスプレイモード(サムネイル表示かサムネイルと情報表示か)
            if (SCPUI.Common.MainWindowPreference.bThumbWithInfo)
            {
                // DisplayMode is called with a null argument only when the thumbnail-with-info
                // layout was saved. Otherwise the default display mode stays.
                DisplayMode(null);
            }

            // The file-conversion client channel is opened only after all UI state has been
            // restored.
            SCPUI.Common.BusinessLogic.createFileConvClientChannel();
        }

        /// <summary>
        /// Runs the startup update check. The app-update check runs first. The lens check runs only
        /// if the app check did not fail to connect and no app-update dialog reported completion.
        /// The two results are then reduced into m_updateAndLens for the toolbar. Any exception is
        /// logged with InitLog and rethrown as a LanveNorException with StartupError.
        /// </summary>
        public void appAndLensUpdate_1st()
        {
            BRIREREL_Lib.LanveNorUtility.Log("start", false);

            try
            {
                var appDelegate = UIKit.UIApplication.SharedApplication.Delegate;

                Boolean endAppUpd = false;
                Manager.DownloadManager.DownloadManager downloadManager = new Manager.DownloadManager.DownloadManager();
                // Fills HPVersion and downAppVersion by reference and returns the app-update state
                // stored in m_update.
                m_update = downloadManager.startFileDownloadUpdInfoATxt(ref HPVersion, ref downAppVersion);
                BRIREREL_Lib.LanveNorUtility.Log("complete startFileDownloadUpdInfoATxt ret[" + m_update + "]", false);
                // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(begin)
                if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.NG_UPDATE)
                {
                    // A failed connection is turned into RUPDATE_CONNECT. That marker skips the
                    // lens check below and later resets every update field to NO_UPDATE, so the
                    // toolbar shows no update icon.
                    m_update = Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT; // 'RUPDATE_CONNECT'は一度のみ使用を想定

                    MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                    // RunModal blocks until the user closes the error box. The dialog is disposed
                    // right after.
                    dialog.RunModal();
                    dialog.Dispose();
                }
                // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(end)
                else if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.AU_UPDATE)
                {
                    // The toolbar shows the app-update state before the dialog opens, so the
                    // button is already correct while the dialog is up.
                    m_updateAndLens = m_update;
                    frmToolStripTop.UpdateMode = m_updateAndLens;
                    frmToolStripTop.updateBtn();

                    // A true result from the dialog makes the condition below skip the lens check.
                    endAppUpd = showAppUpdateDialog();
                    BRIREREL_Lib.LanveNorUtility.Log("complete showAppUpdateDialog ret[" + endAppUpd + "]", false);
                }

                // The lens check runs only when the app check neither ended in the dialog nor lost
                // the connection. If it is skipped, m_lens keeps whatever value it held before.
                if (endAppUpd == false && m_update != Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT)
                {
                    // Fills localLensVersion and downLensVersion by reference and returns the
                    // lens-update state.
                    m_lens = downloadManager.startFileDownloadUpdInfoLTxtForCheck(ref localLensVersion, ref downLensVersion);
                    BRIREREL_Lib.LanveNorUtility.Log("complete startFileDownloadUpdInfoLTxtForCheck ret[" + m_lens + "]", false);
                    // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(begin)
                    if (m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.NG_UPDATE)
                    {
                        m_lens = Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT; // 'RUPDATE_CONNECT'は一度のみ使用を想定

                        MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                        dialog.RunModal();
                        dialog.Dispose();
                    }
                    // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(end)
                    else if (m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.LE_UPDATE)
                    {
                        //　mainwindow VERに落ちていなくて、L_UPDATEが戻ってきたら表示する
                        m_updateAndLens = m_lens;
                        frmToolStripTop.UpdateMode = m_updateAndLens;
                        frmToolStripTop.updateBtn();
                        // After the lens dialog, the local revision is read again to see whether
                        // the lens data now matches the downloaded version.
                        showLensUpdateDialog(downloadManager);

                        String localVerRev = downloadManager.localUpdInfoLTxtRev();
                        // When the local revision equals downLensVersion, the lens update is
                        // treated as applied. localLensVersion is updated and m_lens is cleared to
                        // NO_UPDATE.
                        if ((localVerRev != null) && (localVerRev.Equals(downLensVersion)))
                        {
                            localLensVersion = localVerRev;
                            m_lens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                        }
                    }
                }

                // 20200131 BRIREREL-3489 add 起動時のエラー無限ループ対応(ネットワーク未接続) start
                downloadManager = null;
                // The DownloadManager reference is dropped before the states are combined. No more
                // download calls are made in this method.
                BRIREREL_Lib.LanveNorUtility.Log("downloadManager = null", false);
                // 20200131 BRIREREL-3489 add 起動時のエラー無限ループ対応(ネットワーク未接続) end

                // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(begin)
                if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT ||
                    m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT)
                {
                    // A connection failure in either check clears all three update fields, so no
                    // update icon is shown.
                    m_update = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                    m_lens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                    m_updateAndLens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                }
                else if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.AU_UPDATE)   // 本体更新アイコンと振り分け
                {
                    // An app update takes priority over a lens update for the single toolbar
                    // state.
                    m_updateAndLens = m_update;
                }
                else if (m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.LE_UPDATE)         // LE_UPDATE
                {
                    m_updateAndLens = m_lens;
                }
                else
                {
                    // When neither update is pending, the combined state takes m_update, which
                    // then holds NO_UPDATE or whatever other state the app check returned.
                    m_updateAndLens = m_update;
                }
                // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(end)

                // 最終確認 20200109
                frmToolStripTop.UpdateMode = m_updateAndLens;
                // The toolbar is refreshed once more from the final combined state, overriding the
                // interim values set inside the branches.
                frmToolStripTop.updateBtn();
            }
            catch (Exception e)
            {
                // 初期化中のエラーはログのみ
                BRIREREL_Lib.LanveNorUtility.InitLog("Catch Exception", false);
                BRIREREL_Lib.LanveNorUtility.InitLog("StackTrace:" + e.StackTrace, false);
                BRIREREL_Lib.LanveNorUtility.InitLog("Message:" + e.Message, false);
                // The original exception is not passed on. Callers see only the StartupError ID,
                // and the details exist only in the init log.
                throw new SCPCommon.LanveNorException(SCPCommon.E_ErrMsgID.StartupError);
            }
            BRIREREL_Lib.LanveNorUtility.Log("end", false);
        }
        #endregion

        /// <summary>
        /// 最終処理です。
        /// </summary>
        public void InitAfterAppExec()
        {
            // Works as a one-shot guard: only the first call after startup goes on to select the
            // tree.
            if (!_bFirstInitAfterAppExec)
            {
                return;    // 20150818 画像ファイルなし時は何もしないように修正
            }

            // The flag is cleared before any work, so a second call returns at once even if the
            // tree selection below fails.
            _bFirstInitAfterAppExec = false;

            BRIREREL_Lib.LanveNorUtility.Log("start InitAfterAppExec", false);

            // ツリーを選択する
            setTreeViewSelectedDirectory(true);
        }

        /// <summary>
        /// ダブルクリックされたファイルを開く
        /// </summary>
        /// <returns>ファイル表示可否</returns>
        public async System.Threading.Tasks.Task<Boolean> InitDoubleClickFileOpenReviewWindow()
        {
            // プロトタイプコードの「this.InitAfterAppExec」相当
            if (m_delayStartTimer != null)
            {
                // 20230404 iOSバイナリ読み込み 処理時間短縮対応 追加
                m_delayStartTimer.Invalidate();
                // A pending retry timer from an earlier busy attempt is stopped and released, so
                // it cannot fire again while this attempt runs.
                m_delayStartTimer.Dispose();
                m_delayStartTimer = null;
            }

            AppDelegate app = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            // The file name passed at launch is read from the AppDelegate. An empty or null name
            // skips the first selection attempt, leaving retShowFile false.
            var selFileName = app.DoubleClickExecFileName;
            var retShowFile = false;   // 20150818 戻り値を追加 画像ファイルなし時は真に更新

            if (!String.IsNullOrEmpty((app.DoubleClickExecFileName)))
            {
                // SelectFileName reports whether the file was found and selected in the list view.
                retShowFile = ctmListView.SelectFileName(selFileName);
            }

            if (retShowFile)
            {
                // The document is opened through the AppDelegate only when the SCPLinkage
                // preference reads 0. Otherwise the file stays selected but unopened.
                if (Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/SCPLinkage") == 0)
                {
                    // スタンドアロンモードでは起動直後にファイルを開かない 20150817 起動シーケンス全面改修の一貫で修正
                    CallAppDelegate("OpenDocument:");
                }
            }
            else
            {
                // 「ダブルクリックされたセレクトファイルがctmListViewItemsに含まれていません」の対策
                // (UpdateDisplayItemで、
                //  Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/isDispModeExt")
                //   が真の場合は、staticフィルタリング関数の不具合で取りこぼしがあるかもしれません。
                // 　UpdateDisplayItem内で終盤にlistView無く続行すると、最終的に「ダブルクリックされたセレクトファイルがctmListViewItemsに含まれていません」
                //   で終了しますので、メインスレッドのlistView更新が行われているようであれば、メインスレッド更新が終わるのを待って始めます。
                BRIREREL_Lib.LanveNorUtility.Log("selFileName is not included in ctmListViewItem: So call UpdateDisplayItem()", false);

                // If the main progress bar is showing, the list is still being filled. A repeating
                // 0.5 s timer retries through timerDelayStart_Tick instead, and this call returns
                // false.
                if (BRIREREL_Lib.LanveNorUtility.isMainProgressBarShowing)
                {
                    // 20230328 iOSバイナリ読み込み対応 SDK18.2 修正
                    m_delayStartTimer = Foundation.NSTimer.CreateRepeatingScheduledTimer(0.5, (Foundation.NSTimer obj) =>
                    {
                        // The tick handler receives null, so it cannot rely on its argument.
                        timerDelayStart_Tick(null);
                    }
                    );
                }
                else
                {
                    // メイン更新処理をブロックします。
                    await UpdateDisplayItems(false);
                    // After the list items are rebuilt and awaited, the same file name is tried
                    // again.
                    retShowFile = ctmListView.SelectFileName(selFileName);

                    if (retShowFile)
                    {
                        if (Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/SCPLinkage") == 0)
                        {
                            // スタンドアロンモードでは起動直後にファイルを開かない 20150817 起動シーケンス全面改修の一貫で修正
                            CallAppDelegate("OpenDocument:");
                        }
                    }
                    else
                    {
                        DATA_FOR_NSAlert data = new DATA_FOR_NSAlert()
                        {
                            MessageText = SCPUI.Utilities.Utility.GetStringTxt4Control("E_STR_MSGDLG_ERROR").Text,
                            InformativeText = SCPUI.Utilities.Utility.GetStringTxt4Control("E_STR_MESSAGE_QUICK_NO_IMAGE").Text,
                            BtnTitle1 = SCPUI.Utilities.Utility.GetStringTxt4Control("E_STR_MSGDLG_OK").Text
                        };
                        // The file is still missing after the rebuild, so an error alert with OK
                        // is shown modally. The method returns false.
                        MacOSUtilsMgr.RunModalInformationalAlert(ref data);

                        // ここには入っては駄目だが・・
                        BRIREREL_Lib.LanveNorUtility.Log("selFileName is not included in ctmListViewItem: after UpdateListViewItems() Why????????", false);
                    }
                }
            }
            // True only when the launch file was found and selected, on the first try or after the
            // rebuild.
            return retShowFile;    // 20150818 画像ファイルなし時は何もしないように修正
        }

        /// <summary>
        /// ツリーを選択する
        /// </summary>
        /// <param name="bAppExec">最初に呼び出されたか</param>
        private void setTreeViewSelectedDirectory(Boolean bAppExec = false)
        {
            // Chooses the folder to select in the tree. On a double-click launch it takes the
            // launch file's directory. Otherwise it takes the last stored directory, trimmed up to
            // the nearest existing ancestor. If the tree cannot select that folder, it tries the
            // pictures directory. If that also fails, it only refreshes the toolbar enablement.
            String selFileDir = null;
            AppDelegate app = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            // ダブルクリックで起動された場合は
            if (bAppExec
              && !String.IsNullOrEmpty(app.DoubleClickExecFileName))
            {
                // On a double-click launch, the directory of the launched file is used as is,
                // without an existence check.
                selFileDir = System.IO.Path.GetDirectoryName(app.DoubleClickExecFileName);
            }
            else
            {
                // 環境設定の値で選択状態を作る

                // 完全な環境設定を対象にロングパスに対応した環境設定のロード処理にする
                selFileDir = SCPUI.Common.MainWindowPreference.sLastDir;

                // Walks up the stored path one segment at a time until a directory exists. For
                // example, "/a/b/c" with only "/a/b" present stops at "/a/b".
                while (!System.IO.Directory.Exists(selFileDir))    // デバイスではファイルパスのチェックが逆に不具合を起こすので外す 2019.04.10
                {
                    // Stops on a path of one character or less, so the loop always ends.
                    if (selFileDir.Length <= 1)
                    {
                        break;
                    }

                    var last_slash_idx = selFileDir.LastIndexOf("/");
                    // Stops when the only slash is at index 0. A path such as "/a" is never
                    // trimmed to an empty string, and the root is never reached here.
                    if (last_slash_idx <= 0)
                    {
                        break;
                    }

                    selFileDir = selFileDir.Substring(0, last_slash_idx);
                }
            }

            if (bAppExec)
            {
                BRIREREL_Lib.LanveNorUtility.Log("complete " + "selFileDir(" + selFileDir + ")", false);
            }

            // SelectItem reports whether the tree could select the folder. Logging happens only
            // during the startup call.
            if (folderTreeView.SelectItem(selFileDir))
            {
                if (bAppExec)
                {
                    BRIREREL_Lib.LanveNorUtility.Log("complete " + "SelectRow(" + selFileDir + ")", false);
                }
            }
            else
            {
                // 環境設定の以前のフォルダ表示が上手くいかなかった場合は、画像フォルダで行ってみる
                selFileDir = Manager.PreferenceManager.XMLFileIO.GetPicturesDirectory();

                // Second attempt, using the user's pictures directory.
                if (folderTreeView.SelectItem(selFileDir))
                {
                    if (bAppExec)
                    {
                        BRIREREL_Lib.LanveNorUtility.Log("complete " + "SelectRow(" + selFileDir + ")", false);
                    }
                }
                else
                {
                    // 画像ファイルも無い場合には、デフォルトで何もしてはいけない
                    // フォルダ系のツールだけでなく、全てのツールを使用不可にする処理を入れるべき
                    this.frmToolStripTop.UpdateEnabled(this);		// ツールバーの有効無効を環境に依存して更新

                    if (bAppExec)
                    {
                        BRIREREL_Lib.LanveNorUtility.Log("complete " + "frmToolStripTop.UpdateEnabled", false);
                    }
                }
            }
        }

        /// <summary>
        /// Converts a list-view format filter into DISPLAY_EXT flags for the display code.
        /// </summary>
        private DISPLAY_EXT FormatFilter2DisplayExt(SCPUI.Common.EListViewFormatFilter filter)
        {
            // Starts from all six formats, including AVI. E_ALL and any filter not listed below
            // keep this full set.
            DISPLAY_EXT ext = DISPLAY_EXT.X3F
                | DISPLAY_EXT.JPG
                | DISPLAY_EXT.TIF
                | DISPLAY_EXT.AVI
                | DISPLAY_EXT.X3I
                | DISPLAY_EXT.DNG;

            switch (filter)
            {
                case SCPUI.Common.EListViewFormatFilter.E_X3F:
                    ext = DISPLAY_EXT.X3F;
                    break;
                case SCPUI.Common.EListViewFormatFilter.E_X3I:
                    ext = DISPLAY_EXT.X3I;
                    break;
                case SCPUI.Common.EListViewFormatFilter.E_JPG:
                    ext = DISPLAY_EXT.JPG;
                    break;
                case SCPUI.Common.EListViewFormatFilter.E_TIFF:
                    ext = DISPLAY_EXT.TIF;
                    break;
                // Picture-only is the full set without AVI.
                case SCPUI.Common.EListViewFormatFilter.E_PICTURE_ONLY:
                    ext = DISPLAY_EXT.X3F
                        | DISPLAY_EXT.JPG
                        | DISPLAY_EXT.TIF
                        | DISPLAY_EXT.X3I
                        | DISPLAY_EXT.DNG;
                    break;
                case SCPUI.Common.EListViewFormatFilter.E_ALL:
                    break;
            }

            return ext;
        }

        /// <summary>
        /// Inverse of FormatFilter2DisplayExt. Only exact flag combinations match a case. Any other
        /// mix, such as DNG alone or X3F with JPG, falls back to E_ALL.
        /// </summary>
        private SCPUI.Common.EListViewFormatFilter DisplayExt2FormatFilter(DISPLAY_EXT ext)
        {
            SCPUI.Common.EListViewFormatFilter filter = SCPUI.Common.EListViewFormatFilter.E_ALL;

            switch (ext)
            {
                case DISPLAY_EXT.X3F:
                    filter = SCPUI.Common.EListViewFormatFilter.E_X3F;
                    break;
                case DISPLAY_EXT.X3I:
                    filter = SCPUI.Common.EListViewFormatFilter.E_X3I;
                    break;
                case DISPLAY_EXT.JPG:
                    filter = SCPUI.Common.EListViewFormatFilter.E_JPG;
                    break;
                case DISPLAY_EXT.TIF:
                    filter = SCPUI.Common.EListViewFormatFilter.E_TIFF;
                    break;
                // The five still-image flags without AVI map back to E_PICTURE_ONLY.
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG:
                    filter = SCPUI.Common.EListViewFormatFilter.E_PICTURE_ONLY;
                    break;
                // The full six-flag set matches explicitly but keeps the E_ALL default.
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG:
                    break;
            }

            return filter;
        }

        /// <summary>
        /// Converts a state filter into a DISPLAY_PROP value. Each "only" filter maps to its
        /// matching property, and E_ALL_MARK or any unlisted value gives ALL.
        /// </summary>
        private DISPLAY_PROP StateFilter2DisplayProp(SCPUI.Common.EListViewStateFilter filter)
        {
            DISPLAY_PROP prop = DISPLAY_PROP.ALL;

            switch (filter)
            {
                case SCPUI.Common.EListViewStateFilter.E_ONLY_MARK:
                    prop = DISPLAY_PROP.MARK;
                    break;
                case SCPUI.Common.EListViewStateFilter.E_ONLY_NONMARK:
                    prop = DISPLAY_PROP.NO_MARK;
                    break;
                case SCPUI.Common.EListViewStateFilter.E_ONLY_MONO:
                    prop = DISPLAY_PROP.MONO;
                    break;
                case SCPUI.Common.EListViewStateFilter.E_ONLY_NONMONO:
                    prop = DISPLAY_PROP.NO_MONO;
                    break;
                case SCPUI.Common.EListViewStateFilter.E_ONLY_LOCK:
                    prop = DISPLAY_PROP.LOCK;
                    break;
                case SCPUI.Common.EListViewStateFilter.E_ONLY_NONLOCK:
                    prop = DISPLAY_PROP.NO_LOCK;
                    break;
                case SCPUI.Common.EListViewStateFilter.E_ALL_MARK:
                    break;
            }

            return prop;
        }

        /// <summary>
        /// Inverse of StateFilter2DisplayProp. ALL and any unlisted property give E_ALL_MARK.
        /// </summary>
        private SCPUI.Common.EListViewStateFilter DisplayProp2StateFilter(DISPLAY_PROP prop)
        {
            SCPUI.Common.EListViewStateFilter filter = SCPUI.Common.EListViewStateFilter.E_ALL_MARK;

            switch (prop)
            {
                case DISPLAY_PROP.MARK:
                    filter = SCPUI.Common.EListViewStateFilter.E_ONLY_MARK;
                    break;
                case DISPLAY_PROP.NO_MARK:
                    filter = SCPUI.Common.EListViewStateFilter.E_ONLY_NONMARK;
                    break;
                case DISPLAY_PROP.MONO:
                    filter = SCPUI.Common.EListViewStateFilter.E_ONLY_MONO;
                    break;
                case DISPLAY_PROP.NO_MONO:
                    filter = SCPUI.Common.EListViewStateFilter.E_ONLY_NONMONO;
                    break;
                case DISPLAY_PROP.LOCK:
                    filter = SCPUI.Common.EListViewStateFilter.E_ONLY_LOCK;
                    break;
                case DISPLAY_PROP.NO_LOCK:
                    filter = SCPUI.Common.EListViewStateFilter.E_ONLY_NONLOCK;
                    break;
                case DISPLAY_PROP.ALL:
                    break;
            }

            return filter;
        }

        // 20190225 BRIREREL-3324 add from(begin)
        private SortColumn SortMode2DisplayOrder(SCPUI.Common.EListViewSortMode mode)
        {
            // Name : ソート指定『指定なし』
            SortColumn col = SortColumn.Name;

            // Converts a stored sort mode into a list column. Any mode not listed keeps Name.
            switch (mode)
            {
                case SCPUI.Common.EListViewSortMode.E_NAME:
                    col = SortColumn.Name;
                    break;
                case SCPUI.Common.EListViewSortMode.E_CATEGORY:
                    // The category sort mode is mapped to sorting by file extension.
                    col = SortColumn.Extension;
                    break;
                case SCPUI.Common.EListViewSortMode.E_SIZE:
                    col = SortColumn.Size;
                    break;
                case SCPUI.Common.EListViewSortMode.E_DATE:
                    col = SortColumn.Date;
                    break;
                case SCPUI.Common.EListViewSortMode.E_LABEL:
                    col = SortColumn.Label;
                    break;
                case SCPUI.Common.EListViewSortMode.E_RATE:
                    col = SortColumn.Rate;
                    break;
            }

            return col;
        }


        /// <summary>
        /// Inverse of SortMode2DisplayOrder. Extension maps back to E_CATEGORY, and any unlisted
        /// column gives E_NAME.
        /// </summary>
        private SCPUI.Common.EListViewSortMode DisplayOrder2SortMode(SortColumn col)
        {
            // NONE : ソート指定『指定なし』
            SCPUI.Common.EListViewSortMode mode = SCPUI.Common.EListViewSortMode.E_NAME;

            switch (col)
            {
                case SortColumn.Name:
                    // Name : ファイル名順
                    mode = SCPUI.Common.EListViewSortMode.E_NAME;
                    break;
                case SortColumn.Extension:
                    // CATEGORY : カテゴリ順
                    mode = SCPUI.Common.EListViewSortMode.E_CATEGORY;
                    break;
                case SortColumn.Size:
                    // SIZE : サイズ
                    mode = SCPUI.Common.EListViewSortMode.E_SIZE;
                    break;
                case SortColumn.Date:
                    // DATE : 時間
                    mode = SCPUI.Common.EListViewSortMode.E_DATE;
                    break;
                case SortColumn.Label:
                    // LABEL : ラベル
                    mode = SCPUI.Common.EListViewSortMode.E_LABEL;
                    break;
                case SortColumn.Rate:
                    // RATE : レート
                    mode = SCPUI.Common.EListViewSortMode.E_RATE;
                    break;
            }

            return mode;
        }
        // 20190225 BRIREREL-3324 add from(end)

        #region Method
        /// <summary>
        /// 事前にダウンロード確認を行います。
        /// </summary>
        public void preUpdateStatus()
        {
            // Runs the app and lens update checks in advance. Unlike appAndLensUpdate_1st, it
            // always runs both checks and opens no update dialogs. It also pushes the combined
            // state to an open review window.
            Manager.DownloadManager.DownloadManager downloadManager = new Manager.DownloadManager.DownloadManager();

            // 20200128 BRIREREL-3487 対応 startFileDownloadUpdInfoATxtの外部ファイルアクセスを除外-----------begin
            m_update = downloadManager.startFileDownloadUpdInfoATxt(ref HPVersion, ref downAppVersion);
            // A failed app check becomes RUPDATE_CONNECT and shows the connection error. The lens
            // check still runs afterwards.
            if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.NG_UPDATE)
            {
                m_update = Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT; // 'RUPDATE_CONNECT'は一度のみ使用を想定

                MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                dialog.RunModal();
                dialog.Dispose();
            }
            else if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.AU_UPDATE)
            {
                // No Proc
            }
            // 20200128 BRIREREL-3487 対応 startFileDownloadUpdInfoATxtの外部ファイルアクセスを除外-----------end

            m_lens = downloadManager.startFileDownloadUpdInfoLTxtForCheck(ref localLensVersion, ref downLensVersion);
            // A failed lens check is handled the same way, so two error boxes can appear when both
            // checks fail.
            if (m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.NG_UPDATE)
            {
                m_lens = Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT; // 'RUPDATE_CONNECT'は一度のみ使用を想定

                MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                dialog.RunModal();
                dialog.Dispose();
            }
            else if (m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.LE_UPDATE)
            {
                // No Proc
            }

            // 20200131 BRIREREL-3489 add 起動時のエラー無限ループ対応(ネットワーク未接続) start
            downloadManager = null;
            // 20200131 BRIREREL-3489 add 起動時のエラー無限ループ対応(ネットワーク未接続) end

            // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(begin)
            if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT ||
                m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.RUPDATE_CONNECT)
            {
                // The same reduction as at startup applies. A connection failure in either check
                // clears everything, an app update beats a lens update, and otherwise the app
                // state is used.
                m_update = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                m_lens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                m_updateAndLens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
            }
            else if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.AU_UPDATE)   // 本体更新アイコンと振り分け
            {
                m_updateAndLens = m_update;
            }
            else if (m_lens == Manager.DownloadManager.DownloadManager.UPDATE_APP.LE_UPDATE)         // LE_UPDATE
            {
                m_updateAndLens = m_lens;
            }
            else
            {
                m_updateAndLens = m_update;
            }
            // 20200128 BRIREREL-3487 add アップデートのネットワーク接続チェックを追加(end)

            frmToolStripTop.UpdateMode = m_updateAndLens;

            // Refreshes the top toolbar from UpdateMode, which was just set to the combined state.
            frmToolStripTop.updateBtn();

            // ReviewWindowが開かれていたら状態を反映させる
            AppDelegate app = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            // The AppDelegate passes the combined state to the review window so it matches the
            // main toolbar.
            app.UpdateReviewWindowStatus(m_updateAndLens);
        }

        /// <summary>
        /// ダウンロード結果を反映します(CAM更新に対応するため)
        /// </summary>
        public void updateAppStatus()
        {
            //20230308 iOSバイナリ読み込み変更に伴う、アップデートアイコンチェック抑制対応 追加(begin)
            if ((m_updateAndLens == Manager.DownloadManager.DownloadManager.UPDATE_APP.DOWNLOAD_AU_UPDATE) ||
                (m_updateAndLens == Manager.DownloadManager.DownloadManager.UPDATE_APP.AU_WAITING_DOWNLOAD))
            {
                // Only a downloading or waiting-for-download app state is cleared. Any other
                // combined state, including a pending lens update, is left unchanged.
                m_updateAndLens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                m_update = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;

                // 上段ツールバー
                frmToolStripTop.UpdateMode = m_updateAndLens;
                frmToolStripTop.updateBtn();

                // ReviewWindowが開かれていたら状態を反映させる
                AppDelegate app = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
                app.UpdateReviewWindowStatus(m_updateAndLens);
            }
            //20230308 iOSバイナリ読み込み変更に伴う、アップデートアイコンチェック抑制対応 追加(end)
        }

        /// <summary>
        /// ダウンロード結果を反映します(Lens追加に対応するため)
        /// </summary>
        public void updateLensStatus()
        {
            // 20200121 BRIREREL-3461 add レンズ更新アイコン表示non-bold対応(プログラム起動後のCAMデータ更新ボタン表示problem)-------begin
            if (m_updateAndLens != Manager.DownloadManager.DownloadManager.UPDATE_APP.AU_UPDATE)
            {
                // A pending app update in the combined state is kept. Otherwise the combined state
                // falls back to the app's download-in-progress state, or to NO_UPDATE.
                if (m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.AU_WAITING_DOWNLOAD || m_update == Manager.DownloadManager.DownloadManager.UPDATE_APP.DOWNLOAD_AU_UPDATE)
                {
                    m_updateAndLens = m_update;
                }
                else
                {
                    // Any leftover lens state in the combined value is dropped here, because the
                    // lens data has been updated.
                    m_updateAndLens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;
                }
            }
            // 20200121 BRIREREL-3461 add レンズ更新アイコン表示non-bold対応(プログラム起動後のCAMデータ更新ボタン表示problem)-------end

            m_lens = Manager.DownloadManager.DownloadManager.UPDATE_APP.NO_UPDATE;

            // A new DownloadManager is used only to read the local lens revision.
            var x = new Manager.DownloadManager.DownloadManager();
            String localVerRev = x.localUpdInfoLTxtRev();
            // localLensVersion is replaced only when a local revision exists. A null result keeps
            // the previous version.
            if (localVerRev != null)
            {
                localLensVersion = localVerRev;
            }

            // 上段ツールバー
            frmToolStripTop.UpdateMode = m_updateAndLens;

            frmToolStripTop.updateBtn();

            // ReviewWindowが開かれていたら状態を反映させる
            AppDelegate app = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            // The review window receives the same combined state as the main toolbar.
            app.UpdateReviewWindowStatus(m_updateAndLens);
        }

        /// <summary>
        /// 上段ツールバーを有効化・無効化をアクティベートします。
        /// </summary>
        public void UpdateToolStripEnabled()
        {
            // ツールバーの有効無効状態を更新
            frmToolStripTop.UpdateEnabled(this);
        }
        #endregion
    }
}
