/*
 * Drives the main window's thumbnail list: it loads image files for the folder chosen in the tree,
 * runs the list build behind a modal progress dialog, and then starts preliminary image loading
 * for a priority-ordered set of those files. UpdateDisplayItems waits on SemaphoreTree1mini,
 * gathers files with getSelectDirFileList, and hooks HandleFinishProgressMakeCtmListViewItem to
 * the dialog's Finish event. That handler rebuilds the list's SafeItems snapshot before
 * getPreInputImages reads it. A low-priority background thread, started and counted through a
 * shared counter and lock, redraws the list every 150 ms while preliminary loading runs. The rest
 * validates menu commands against the list, tree, picture boxes and open windows, and shows update
 * prompts whose answers are kept in the preference XML.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using System.IO;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using CoreGraphics;
using ImageIO;
using UniformTypeIdentifiers;
using Foundation;
using UIKit;
using SkiaSharp;
using ObjCRuntime;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.LangResourceManager;
using LanveNor.Ui.Common;
using static LanveNor.Ui.Common.MacUtility;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using System.Threading.Tasks;
using System.ComponentModel.Design.Serialization;
using System.IO.Compression;
using LanveNor.Ui.Adapter;
using LanveNor.Manager.CommunicationManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.ImReProcess;

namespace LanveNor.Ui.Forms
{
    public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        #region パブリック メソッド
        /// <summary>
        /// ビュー表示情報のフィルタ表示 更新
        /// </summary>
        public void UpdateDisplayFilter()
        {
            // The native label's attributed text is copied into a mutable string and passed by
            // ref, so the preference helper can change or replace it before it is written back.
            var labelView = this.lblThumbBottomDisp.Handler.PlatformView as UILabel;
            var mat = new NSMutableAttributedString(labelView.AttributedText);
            MainWindowPreference.getViewFormatStateFilterImage(ref mat);
            labelView.AttributedText = mat;
            lblThumbBottomDisp.ToolTip = MainWindowPreference.getViewFormatStateFilterTooltip();
        }

        /// <summary>
        /// フォルダ階層ビュー選択状態によりサムネイル表示更新
        /// </summary>
        public void UpdateDisplayItemsIfNeeded(string currentFolder)
        {
            // Uses the tree's SelectedItem and compares paths with ==, so the match is exact and
            // case-sensitive; a change in any other folder leaves the list as it is.
            var fsi = this.folderTreeView.SelectedItem;
            if (null != fsi && fsi.fullPath == currentFolder)
            {
                // The returned Task is not awaited here, so this method returns before the list
                // rebuild finishes.
                this.UpdateDisplayItems();
            }
        }

        /// <summary>
        /// サムネイル表示更新
        /// </summary>
        public async Task UpdateDisplayItems(bool bSelectedClear = false)
        {
            // Stays CGRect.Empty unless the list has a selection or has been scrolled. The test
            // reads as (items and a non-empty selection) OR X offset ≠ 0 OR Y offset ≠ 0, so a
            // scrolled list with nothing selected still counts.
            var visivleRect = CGRect.Empty;
            if(null != this.ctmListView.Items && null != this.ctmListView.SelectedItems && 0 < this.ctmListView.SelectedItems.Count
                || 0 != this.ctmListView.EnclosingScrollView.ContentOffset.X || 0 != this.ctmListView.EnclosingScrollView.ContentOffset.Y)
            {
                // Only whether this rect is non-empty is used later, to set bSaveContentOffset;
                // the coordinates themselves are not passed on.
                visivleRect = new CGRect(this.ctmListView.EnclosingScrollView.ContentOffset.X, this.ctmListView.EnclosingScrollView.ContentOffset.Y, this.ctmListView.EnclosingScrollView.Frame.Width, this.ctmListView.EnclosingScrollView.Frame.Height);
            }
            // Serialises list rebuilds: a second caller waits here until the Release at the end of
            // this method.
            await SemaphoreTree1mini.WaitAsync();

            // With no current tree item, the pictures directory is shown and scanned.
            var path = XMLFileIO.GetPicturesDirectory();

            var item = this.folderTreeView.CurItem;

            if (null == item)
            {
                // In the no-item branch the combo's font size is set to 14; with a tree item it
                // keeps its current size.
                cmbTreeUpper.TextField.FontSize = 14;
            }
            else
            {
                path = item.fullPath;
            }

            // Shows the folder being listed, either the tree item's full path or the pictures
            // directory.
            cmbTreeUpper.TextField.Text = path;

            List<string> ret;

            if (bSelectedClear)
            {
                // Clears the Selected flag on each currently selected list item before the new
                // file list is built.
                foreach (var idx in this.ctmListView.SelectedItems)
                {
                    idx.Selected = false;
                }
                this.ctmListView.Items.LastFocusedItem = null;   // クリアしないと選択中フォルダ以外にも選択済みマーク表示される
            }

            // Builds the file list on the calling thread, before the progress dialog opens, so its
            // count can size the dialog.
            ret = this.getSelectDirFileList(path);
            // ここから Dispatcher でないと、別スレッド(Thread 又は Task)で値をセットしたとき NullReferenceException となる
            this.lblTreeBottom.Text = "";

            // Totalling folder sizes can be slow, so it runs on a pool thread. Its result is
            // marshalled back through Dispatcher because the label may only be set on the UI
            // thread. The task is not awaited, so the label may fill in after this method returns.
            _ = System.Threading.Tasks.Task.Run(() =>
            {
                var totalSizeText = BusinessLogic.GetTotalSizeString(path, "E_STR_THUMB_DIR_CONT_MULTI", "E_STR_THUMB_DIR_CONT_SIZE", MainProcess.MainProcess.getInstance());
                Dispatcher.Dispatch(() =>
                {
                    this.lblTreeBottom.Text = totalSizeText;
                });
                return;
            });
            // ここまで

            var func = new FuncMenuEditDetail(this.ctmListView);
            // The dialog's total is the file count, and it calls the three FuncMenuEditDetail
            // delegates for start, each step and end. So func must be fully configured (files,
            // display properties, order) before the modal run below starts it.
            var dlgPrototypeThread1 = new ProgressStatusDialogNormal(ret.Count, func.ListDelegateThreadFuncStart, func.ListDelegatThreadFuncNext, func.ListDelegateThreadFuncEnd);

            func.files = ret;
            func.displayProp = this.m_displayProp;
            func.displayOrder = this.m_displayOrder;
            func.orderReverse = this.m_orderReverse;
            // Example: with the list scrolled to Y = 300, visivleRect is non-empty, so the builder
            // is told to keep the content offset. An unscrolled list with no selection starts
            // again from the top.
            if(visivleRect != CGRect.Empty)
            {
                func.bSaveContentOffset = true;
            }
            else
            {
                func.bSaveContentOffset = false;
            }
            if (null != dlgPrototypeThread1)
            {
                // The Finish handler must be attached before RunModal, because the list finishing
                // and the follow-up work (SafeItems rebuild, preliminary loading) depend on it.
                dlgPrototypeThread1.Finish += this.HandleFinishProgressMakeCtmListViewItem;
                // Awaiting the modal run holds the semaphore until the progress dialog closes.
                await new CtmModalWnd(dlgPrototypeThread1) { ParentWnd = this.Window }.RunModal();
                int result = dlgPrototypeThread1.ResultCount;

                // 関連表示対応
                this.folderTreeView.MoveSelectBox();

                // Detaching after each run stops handlers from piling up when this method is
                // called again.
                dlgPrototypeThread1.Finish -= this.HandleFinishProgressMakeCtmListViewItem;

                //----スレッドが別windowで動作してしまうため、DISPOSE対応をやめる
                LanveNorUtility.Log("controller.Dispose", false);
                LanveNorUtility.Log("controller null", false);
                if (null != this.m_oProgressController)
                {
                    this.m_oProgressController = null;
                }
                // Keeps the latest progress dialog in m_oProgressController, replacing any earlier
                // one.
                this.m_oProgressController = dlgPrototypeThread1;
            }

            // Review Window の表示内容変更
            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            // Tells any open review windows that the list contents changed. It runs whether or not
            // the progress dialog was created.
            appDelegate.NotifyUpdateReviewWnd();
            LanveNorUtility.Log("appDelegate.NotifyUpdateReviewWnd", false);
            // Released only at the end of this path, after the modal dialog and the review-window
            // notification, which lets the next queued rebuild proceed.
            SemaphoreTree1mini.Release();

            return;
        }

        /// <summary>
        /// Runs when the progress dialog finishes filling the list. CreateSafeItems comes first
        /// because getPreInputImages below enumerates SafeItems.
        /// </summary>
        private void HandleFinishProgressMakeCtmListViewItem(object sender, EventArgs e)
        {
            this.ctmListView.CreateSafeItems();
            // 画像比較モード
            if (this.ctmListView.isImageCompareMode)
            {
                // In image-compare mode, main and sub selections are restored by matching file
                // names against the saved path lists. A name found in both lists is restored only
                // as the main selection, because the main test comes first.
                for (var i = 0; i < this.ctmListView.Items.Count; i++)
                {
                    if (this.resetMainPath.Contains(this.ctmListView.Items[i].FileName))
                    {
                        this.ctmListView.Items[i].Selected = true;
                    }
                    else if (this.resetSubPath.Contains(this.ctmListView.Items[i].FileName))
                    {
                        this.ctmListView.Items[i].SelectedSub = true;
                    }
                }
                // The saved lists are emptied so a later rebuild does not restore stale
                // selections.
                this.resetMainPath.Clear();
                this.resetSubPath.Clear();
            }
            // Called with select = false, so the file set comes from the priority setting (plus
            // the current selection when that option is on).
            this.getPreInputImages();

            this.frmToolStripTop.UpdateEnabled(this);

            // If drawing was paused during the build, unpausing it and invalidating the visible
            // rect makes the rebuilt items paint at once.
            if (this.ctmListView.PauseDisplay)
            {
                this.ctmListView.PauseDisplay = false;
                this.ctmListView.SetNeedsDisplayInRect(ctmListView.VisibleRect);
            }
        }

        /// <summary>
        /// Body of the low-priority watcher thread. While _nThreadRunningCount is 0 it sleeps
        /// without limit until StartUpdateCtmListView4PreInputImages interrupts it. The interrupt's
        /// catch bumps the count back up. Otherwise it asks the list to update its frame on the
        /// main thread every 150 ms until _bThreadRunningFlg turns false.
        /// </summary>
        private void updateCtmListView4PreInputImages()
        {
            while (_bThreadRunningFlg)
            {
                try
                {
                    if (_nThreadRunningCount == 0)
                    {
                        // An infinite sleep parks the thread, using no CPU, until Interrupt is
                        // called.
                        Thread.Sleep(System.Threading.Timeout.Infinite);
                    }
                }
                catch (ThreadInterruptedException)
                {
                    lock (_lockPreInputImagesThread)
                    {
                        // The interrupt is taken as a restart request, so the count goes up under
                        // the same lock that Start and Stop use.
                        ++_nThreadRunningCount;
                    }
                }
                try
                {
                    Thread.Sleep(150);
                    // UIKit views may only be touched on the main thread, so the frame update is
                    // posted there.
                    UIApplication.SharedApplication.InvokeOnMainThread(() =>
                    {
                        this.ctmListView.frameUpdate();
                    });
                }
                catch (ThreadInterruptedException)
                {
                    // An interrupt that lands during the 150 ms sleep also counts as a restart.
                    lock (_lockPreInputImagesThread)
                    {
                        ++_nThreadRunningCount;
                    }
                }
            }
        }

        /// <summary>
        /// Registered with MainProcess as the preliminary-icon start callback. The first call
        /// creates and starts the thread with the count at 1. Later calls wake the thread only when
        /// the count is 0; when it is already running, the call does nothing.
        /// </summary>
        public void StartUpdateCtmListView4PreInputImages()
        {
            lock (_lockPreInputImagesThread)
            {
                if (null == _watchPreInputImagesThread)
                {
                    _watchPreInputImagesThread = new Thread(new ThreadStart(updateCtmListView4PreInputImages));
                    // Lowest priority keeps the periodic redraw from competing with image loading.
                    _watchPreInputImagesThread.Priority = ThreadPriority.Lowest;

                    ++_nThreadRunningCount;
                    _watchPreInputImagesThread.Start();
                }
                else if (0 == _nThreadRunningCount)
                {
                    _watchPreInputImagesThread.Interrupt();
                }
            }
        }

        /// <summary>
        /// Drops the count toward 0, never below it, so the watcher parks itself on its next loop.
        /// </summary>
        public void StopUpdateCtmListView4PreInputImages()
        {
            lock (_lockPreInputImagesThread)
            {
                if (0 < _nThreadRunningCount)
                {
                    --_nThreadRunningCount;
                }
            }
        }

        /// <summary>
        /// 表示画像の事前入力
        /// </summary>
        /// <param name="select"></param>
        public void getPreInputImages(bool select = false)
        {
            // Preliminary loading turned off in preferences means any running load is stopped and
            // nothing is queued.
            if (false == CommonPreference.bPreliminary)
            {
                MainProcess.MainProcess.getInstance().preliminaryStop(true, true, false);
                return;
            }
            if (MainProcess.MainProcess.AppClosing)
                return;
            // Any open review window or frame-check window (slot 0) also stops preliminary loading
            // and returns.
            for (var i = 0; i < MainProcess.MainProcess.getInstance().reviewWindowInfoManagement.reviewWindowInfoItemArray.Count(); i++)
            {
                if (null != MainProcess.MainProcess.getInstance().reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm)
                {
                    MainProcess.MainProcess.getInstance().preliminaryStop(true, true, false);
                    return;
                }
            }
            if (null != MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm)
            {
                MainProcess.MainProcess.getInstance().preliminaryStop(true, true, false);
                return;
            }

            // A selection-only request is ignored when the selection option is off.
            if ((false == CommonPreference.bPreliminary_SELECT) && select)
            {
                return;
            }
            //    目盛り取得元
                /*
                00	全体【E_STR_PAPARASET_ALL】
                01	チェック【E_STR_PAPARASET_VALUE0】
                02	CULLINGモノクロ【E_STR_PAPARASET_VALUE10】
                03	CULLINGロック【E_STR_PAPARASET_VALUE11】
                04	CULLING星【E_STR_PAPARASET_VALUE12】
                05	CULLING赤【E_STR_PAPARASET_VALUE20】
                06	CULLING緑【E_STR_PAPARASET_VALUE21】
                07	CULLING青【E_STR_PAPARASET_VALUE22】
                08	CULLING黄【E_STR_PAPARASET_VALUE23】
                09  CULLING紫【E_STR_PAPARASET_VALUE24】
                10  【E_STR_PAPARASET_VALUE25】       
             * */
            int selectCount = 0;

            var paths = new List<string>();

            if (null != MainProcess.MainProcess.getInstance())
            {
                if (CommonPreference.bPreliminary_SELECT)
                {

                    // When the selection option is on, selected files go first and selectCount
                    // records how many. The priority list below is still appended after them.
                    foreach (var item in this.ctmListView.SelectedItems)
                    {
                        selectCount++;
                        paths.Add(item.FileName);
                    }
                    // A selection-only request with no selection returns without touching the
                    // running load.
                    if (paths.Count == 0 && select)
                    {
                        return;
                    }
                }
                {
                    switch (CommonPreference.iPreliminary_PRI)
                    {
                        case 0:
                            foreach (var item in this.ctmListView.SafeItems)//全体
                            {
                                paths.Add(item.FileName);
                            }
                            break;
                        case 1:
                            foreach (var item in this.ctmListView.SafeItems)//チェックマークだけ
                            {
                                if (item.Mark)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 2:
                            foreach (var item in this.ctmListView.SafeItems)//モノクロ
                            {
                                if (item.Mono)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 3:
                            foreach (var item in this.ctmListView.SafeItems)//ロック
                            {
                                if (item.Lock)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 4:
                            foreach (var item in this.ctmListView.SafeItems)//星
                            {
                                // Rated files are queued from 5 stars down to 1. Items with any
                                // other rating, such as 0, are not added. Example: ratings 3, 5, 0
                                // give the order 5-star, 3-star.
                                if (item.RatingNo == 5)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            foreach (var item in this.ctmListView.SafeItems)
                            {
                                if (item.RatingNo == 4)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            foreach (var item in this.ctmListView.SafeItems)
                            {
                                if (item.RatingNo == 3)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            foreach (var item in this.ctmListView.SafeItems)
                            {
                                if (item.RatingNo == 2)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            foreach (var item in this.ctmListView.SafeItems)
                            {
                                if (item.RatingNo == 1)
                                {
                                    paths.Add(item.FileName);
                                }
                            }


                            break;
                        case 5:
                            foreach (var item in this.ctmListView.SafeItems)//赤
                            {
                                if (item.LabeleColorNo == 1)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 6:
                            foreach (var item in this.ctmListView.SafeItems)//緑
                            {
                                if (item.LabeleColorNo == 2)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 7:
                            foreach (var item in this.ctmListView.SafeItems)//青
                            {
                                if (item.LabeleColorNo == 3)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 8:
                            foreach (var item in this.ctmListView.SafeItems)//黄色
                            {
                                if (item.LabeleColorNo == 4)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 9:
                            foreach (var item in this.ctmListView.SafeItems)//紫
                            {
                                if (item.LabeleColorNo == 5)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                        case 10:
                            foreach (var item in this.ctmListView.SafeItems)
                            {
                                // DNG files are queued before JPEG files; other file types are
                                // left out. A value of iPreliminary_PRI outside 0 to 10 adds no
                                // files here.
                                if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_DNG)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            foreach (var item in this.ctmListView.SafeItems)
                            {
                                if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_JPEG)
                                {
                                    paths.Add(item.FileName);
                                }
                            }
                            break;
                    }

                    // A selection request stops the current load with different flags before
                    // restarting. Otherwise m_isOpen is cleared before the new list is passed on.
                    if (select)
                    {
                        MainProcess.MainProcess.getInstance().preliminaryStop(true, false, true);
                    }
                    else
                    {
                        MainProcess.MainProcess.getInstance().m_isOpen = false;
                    }
                    // The start and stop callbacks are registered only if none is set yet, so an
                    // existing registration is kept.
                    if (null == MainProcess.MainProcess.getInstance().funcPtrStartPreliminaryIconUpdate)
                    {
                        MainProcess.MainProcess.getInstance().funcPtrStartPreliminaryIconUpdate = StartUpdateCtmListView4PreInputImages;
                    }
                    if (null == MainProcess.MainProcess.getInstance().funcPtrStopPreliminaryIconUpdate)
                    {
                        MainProcess.MainProcess.getInstance().funcPtrStopPreliminaryIconUpdate = StopUpdateCtmListView4PreInputImages;
                    }
                    // Hands the ordered paths, the HDD setting, the request type and the count of
                    // selected files at the head of the list to MainProcess.
                    MainProcess.MainProcess.getInstance().preliminary(paths, CommonPreference.iPreliminary_HDD, select, selectCount);
                }
            }
        }

        /// <summary>
        /// ディレクトリ内の画像取得
        /// </summary>
        private List<string> getSelectDirFileList(string path)
        {
            // Each DISPLAY_EXT flag set in m_displayExt adds its wildcard patterns. Example: JPG |
            // DNG gives "*.jpeg", "*.jpg", "*.jpe", "*.dng".
            var ext = new List<string>();
            if ((this.m_displayExt & MainWindow.DISPLAY_EXT.AVI) == MainWindow.DISPLAY_EXT.AVI)
            {
                ext.Add("*.avi");
            }
            if ((this.m_displayExt & MainWindow.DISPLAY_EXT.JPG) == MainWindow.DISPLAY_EXT.JPG)
            {
                ext.Add("*.jpeg");
                ext.Add("*.jpg");
                ext.Add("*.jpe");
            }
            if ((this.m_displayExt & MainWindow.DISPLAY_EXT.TIF) == MainWindow.DISPLAY_EXT.TIF)
            {
                ext.Add("*.tif");
                ext.Add("*.tiff");
            }
            if ((this.m_displayExt & MainWindow.DISPLAY_EXT.DNG) == MainWindow.DISPLAY_EXT.DNG)
            {
                ext.Add("*.dng");
            }
            if ((this.m_displayExt & MainWindow.DISPLAY_EXT.X3F) == MainWindow.DISPLAY_EXT.X3F)
            {
                ext.Add("*.x3f");
            }
            if ((this.m_displayExt & MainWindow.DISPLAY_EXT.X3I) == MainWindow.DISPLAY_EXT.X3I)
            {
                ext.Add("*.x3i");
            }

            var ret = new List<string>();
            foreach (var e in ext)
            {
                try
                {
                    // Searches the top level only. Results are grouped by pattern in the order
                    // above and are not sorted here.
                    ret.AddRange(Directory.GetFiles(path, e));
                }
                catch (Exception)
                {
                    Console.WriteLine(" Access denied path:" + path);
                    // On the first failing pattern it logs and returns the files found by earlier
                    // patterns, so a folder that cannot be read yields an empty or partial list.
                    return ret;
                }
            }
            if ((this.m_displayExt & MainWindow.DISPLAY_EXT.DNG) == MainWindow.DISPLAY_EXT.DNG)
            {
                var mainProcess = MainProcess.MainProcess.getInstance();
                // When DNG is shown, subfolders that MainProcess accepts as CinemaDNG folders are
                // also listed, one entry each. The entry is the fixed metadata file name inside
                // that folder; this code does not check that the file exists.
                var dirs = Directory.EnumerateDirectories(path, "*", SearchOption.TopDirectoryOnly).Where(data => mainProcess.isCinemaDNGFolder(data));
                foreach (var dir in dirs)
                {
                    ret.Add(Path.Combine(dir, "BRIREREL_metadata.xmp"));
                }
            }

            return ret;
        }

        /// <summary>
        /// サムネイル⇔詳細表示切り替え
        /// </summary>
        public void UpdateListViewThumbnail()
        {
            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            // File watching is paused so change notifications do not fire while the thumbnail
            // cache is rebuilt.
            appDelegate.PauseFileWatch = true;
            // A blocking Wait on SemaphoreTree0 runs the rebuild on the calling thread, one at a
            // time with other holders of that semaphore.
            SemaphoreTree0.Wait();
            this.ctmListView.thumbnailCacheRebuild();
            SemaphoreTree0.Release();

            appDelegate.PauseFileWatch = false;

            return;
        }

        /// <summary>
        /// Menu Status の更新 タイミングによっては、OnMenuValidateが実行されないため内部的にも実行する
        /// </summary>
        public void ValidateMenuItem(UICommand anItem)
        {
            // Works out an enabled state for the menu command and writes it to anItem. Steps run
            // in order: the app delegate veto, then the MenuEnableTable entry for the action, then
            // the zoom selectors, and last the active review or frame-check window.
            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;

            Console.WriteLine($"Main.ValidateMenuItem() --- in [{anItem.Title}]");

            var enabled = true;
            // Menu Status の更新 タイミングによっては、MainWindow.OnMenuValidate が実行されない場合があるため
            if (!appDelegate.DisableItemIfNeeded(anItem))
            {
                enabled = false;
            }
            else
            {
                var menuEnableMainSelector = appDelegate.MenuEnableTable.GetMenuEnableMainSelector(anItem.Action);
                if (null != menuEnableMainSelector)
                {
                    // A table entry checks with its list delegate first, then its tree delegate,
                    // and only then falls back to the selector cases below.
                    if (null != menuEnableMainSelector.DelegateMainMenuCheck)
                    {
                        enabled = menuEnableMainSelector.DelegateMainMenuCheck(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (null != menuEnableMainSelector.DelegateTreeCheck)
                    {
                        enabled = menuEnableMainSelector.DelegateTreeCheck(this.folderTreeView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("newDocument:"))
                    {
                        var frameCheckItemIsActive = 0;     // FrameCheck Window the Form Items are Active
                        var reviewItemIsActive = 0;         // review window the Form Items are Active

                        // Flags passed as 0/1: frame-check is 1 while the frame-check form exists.
                        // Review is 1 only when exactly one review window is open and its item is
                        // a DNG file.
                        if (null != MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm)
                        {
                            frameCheckItemIsActive = 1;
                        }
                        if ((appDelegate.ReviewWindowCount == 1) && (EmFileType.EmFileType_DNG == appDelegate.GetTopReviewWindowController().Item.imageFileInfoItem.imageFileInfo.FileType))
                        {
                            reviewItemIsActive = 1;
                        }
                        enabled = FuncMenuEnable.IsMainFileOpenNew_SEPARATE(this.ctmListView, this.LoupeLockActive, appDelegate.ReviewWindowCount, reviewItemIsActive, frameCheckItemIsActive);
                    }
                    else if (anItem.Action == new Selector("newXEDocument:"))
                    {
                        enabled = FuncMenuEnable.IsMainFileOpenFrameCheck(this.ctmListView, this.LoupeLockActive, appDelegate.ReviewWindowCount);
                    }
                    else if (anItem.Action == new Selector("copy:"))
                    {
                        enabled = false;
                        // Copy starts disabled and is enabled only by checking the control that
                        // holds keyboard focus. The match compares Objective-C class handles, so
                        // it tests the responder's class.
                        var ableWindow = this.Window.Handler.PlatformView as UIWindow;
                        var firstResponder = ableWindow.FirstResponder();
                        if (null != firstResponder)
                        {
                            if (this.ctmListView.ClassHandle == firstResponder.ClassHandle)
                            {
                                enabled = FuncMenuEnable.IsMainEditCopy(this.ctmListView, this.LoupeLockActive);
                            }
                            // The tree is consulted only when the list check left the command
                            // disabled.
                            if ((false == enabled) && (this.folderTreeView.ClassHandle == firstResponder.ClassHandle))
                            {
                                enabled = FuncMenuEnable.IsMainTreeCopy(this.folderTreeView, this.LoupeLockActive);
                            }
                        }
                    }
                    else if (anItem.Action == new Selector("cut:"))
                    {
                        enabled = false;
                        var ableWindow = this.Window.Handler.PlatformView as UIWindow;
                        var firstResponder = ableWindow.FirstResponder();
                        if (null != firstResponder)
                        {
                            if (this.ctmListView.ClassHandle == firstResponder.ClassHandle)
                            {
                                enabled = FuncMenuEnable.IsMainEditCut(this.ctmListView, this.LoupeLockActive);
                            }
                            // As with copy, the tree check runs only when the list check left cut
                            // disabled.
                            if ((false == enabled) && (this.folderTreeView.ClassHandle == firstResponder.ClassHandle))
                            {
                                enabled = FuncMenuEnable.IsMainTreeCut(this.folderTreeView, this.LoupeLockActive);
                            }
                        }
                    }
                    else if (anItem.Action == new Selector("paste:"))
                    {
                        enabled = false;
                        var ableWindow = this.Window.Handler.PlatformView as UIWindow;
                        var firstResponder = ableWindow.FirstResponder();
                        if (null != firstResponder)
                        {
                            // Paste from either the list or the tree is judged by the tree's paste
                            // rule.
                            if ((this.ctmListView.ClassHandle == firstResponder.ClassHandle)
                                || (this.folderTreeView.ClassHandle == firstResponder.ClassHandle))
                            {
                                enabled = FuncMenuEnable.IsMainTreePaste_SEPAREATE(this.folderTreeView, this.LoupeLockActive, CtmIsPasteState);
                            }
                        }
                    }
                    else if (anItem.Action == new Selector("pasteList:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditPaste_SEPAREATE(this.ctmListView, this.LoupeLockActive, CtmIsPasteState);
                    }
                    else if (anItem.Action == new Selector("pasteTree:"))
                    {
                        enabled = FuncMenuEnable.IsMainTreePaste_SEPAREATE(this.folderTreeView, this.LoupeLockActive, CtmIsPasteState);
                    }
                    else if (anItem.Action == new Selector("rate0:"))
                    {
                        // Every rating and colour-label action uses the same list marking rule.
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("rate1:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("rate2:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("rate3:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("rate4:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("rate5:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("color0:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("color1:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("color2:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("color3:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("color4:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("color5:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("color:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else if (anItem.Action == new Selector("rate:"))
                    {
                        enabled = FuncMenuEnable.IsMainEditMark(this.ctmListView, this.LoupeLockActive);
                    }
                    else
                    {
                        // An action in MenuEnableTable that none of the cases above handles
                        // throws, so new table entries need a matching case here.
                        throw new Exception("table define error");
                    }
                }
                else if (anItem.Action == new Selector("pictBoxSameSize:") ||
                         anItem.Action == new Selector("pictBoxZoom0500:") ||
                         anItem.Action == new Selector("pictBoxZoom0250:") ||
                         anItem.Action == new Selector("pictBoxZoom0125:") ||
                         anItem.Action == new Selector("pictBoxFitIn:") ||
                         anItem.Action == new Selector("pictBoxZoom2000:") ||
                         anItem.Action == new Selector("pictBoxZoom4000:")
                        )
                {
                    // The zoom commands can only be turned off here. Loupe lock, or a selected
                    // picture box with no image, disables them; otherwise they keep the enabled
                    // value.
                    if (this.LoupeLockActive)
                    {
                        enabled = false;            //拡大画面を選択していると常にEnabled OFF
                    }
                    if (pictureBoxMw.isSelectedPictureBox)
                    {
                        if (null == pictureBoxMw.Image)
                        {
                            enabled = false;
                        }
                    }
                    else if (pictureBoxSubMw.isSelectedPictureBox)
                    {
                        if (null == pictureBoxSubMw.Image)
                        {
                            enabled = false;
                        }
                    }
                }
                else
                {
                    // FrameCheck
                    var xeWindow = appDelegate.xeWindow;
                    // Other actions go to the active review window first, then the frame-check
                    // window. With neither open, the command stays enabled.
                    var review = appDelegate.GetActiveReveiwWindow();
                    if (null != review)
                    {
                        enabled = review.ValidateMenuItem(anItem);
                    }
                    else if (null != xeWindow)
                    {
                        enabled = xeWindow.ValidateMenuItem(anItem);
                    }
                }
            }

            // The title is updated from the computed state before the modal check below, so an
            // open modal window changes the enabled flag but not the title.
            appDelegate.UpdateTitleStringFromState(ref anItem, enabled);

            // While any CtmModalWnd is open, every command validated here is disabled.
            enabled = enabled && !CtmModalWnd.HasModalWindow;
            anItem.Attributes = (enabled ? 0
                                        : UIMenuElementAttributes.Disabled);

            try
            {
                // The state is always reset to Off; an exception while setting it is logged and
                // does not stop validation.
                anItem.State = UIMenuElementState.Off;
            }
            catch (Exception ex)
            {
                LanveNorUtility.InitLog("# anItem = " + (anItem)?.ToString(), true);
                LanveNorUtility.InitLog("# ex.Message = " + ex.Message, true);
            }
        }

        /// <summary>
        /// アプリケーションアップデートのダイアログ表示
        /// </summary>
        /// <returns>true : ダイアログ表示した場合</returns>
        public bool showAppUpdateDialog()
        {
            var bDialogShow = false;

            // If the stored version equals downAppVersion (exact string match), the user already
            // chose not to be asked about it, so no dialog is shown and false is returned.
            var brirerelUpdate = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/BRIRERELUpdate");
            if (null != brirerelUpdate && brirerelUpdate.Equals(this.downAppVersion))
            {
                return bDialogShow;
            }

            var dlg = new MessageBoxDialogWarningSingular("", "E_STR_MSGDLG_SPPUD_REQUEST");
            // Only a YES answer opens the download dialog and makes the method return true.
            if ((int)AlertWarningDialog.DialogResult.YES == (int)dlg.RunModal("E_STR_CAUTIONDLG_NODISPLAY_MSG_CURRENT"))
            {
                var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                appDelegate.ShowSWDownloadDialog();
                bDialogShow = true;
            }

            // The don't-show-again box is honoured whatever the answer, so the same version is not
            // offered again.
            if (dlg.IsChecked)
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/BRIRERELUpdate", this.downAppVersion, true);
            }
            return bDialogShow;
        }
        #endregion 
        /// <summary>
        /// レンズプロファイルアップデートのダイアログ表示
        /// </summary>
        public void showLensUpdateDialog(DownloadManager downloadManager)
        {
            // With auto-update stored as "1", the download starts at once, with no dialog or
            // version check.
            var lensAutoUpdate = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/LensAutoUpdate");
            if (null != lensAutoUpdate && lensAutoUpdate.Equals("1"))
            {
                downloadManager.startFileDownloadLpdUpdZipAuto();
                return;
            }
            var lensUpdate = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/LensUpdate");
            // A version the user chose to skip earlier is not prompted again.
            if (null != lensUpdate && lensUpdate.Equals(this.downLensVersion))
            {
                return;
            }
            var result = DialogResult.Cancel;
            var dlg = new MessageBoxDialogWarningSingular("", "E_STR_MSGDLG_LDUD_REQUEST");
            result = dlg.RunModal("E_STR_CAUTIONDLG_AUTO_UPDATE", "E_STR_CAUTIONDLG_NODISPLAY_MSG_CURRENT");
            // YES downloads this time only. The All result downloads and also stores auto-update =
            // "1", so later calls skip the dialog. Any other result downloads nothing.
            if ((int)AlertWarningDialog.DialogResult.YES == (int)result)
            {
                downloadManager.startFileDownloadLpdUpdZipAuto();
            }
            else if (DialogResult.All == result)
            {
                downloadManager.startFileDownloadLpdUpdZipAuto();
                PreferenceManager.setSPhotoproXMLFileValue("Preference/LensAutoUpdate", "1", true);
            }
            // As with the app prompt, the checkbox stores downLensVersion whatever the answer.
            if (dlg.IsChecked)
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/LensUpdate", this.downLensVersion, true);
            }
        }
    }
}
