/*
 * Handles the main window's menu and toolbar actions for a list of image file thumbnails:
 * renaming, deleting, filtering by file type and by property, sorting, selecting by flag,
 * thumbnail size and layout, and slide shows. Most actions that change what the list shows follow
 * one pattern. They set the app delegate's PauseFileWatch, take the SyncObjectTree0 lock, change a
 * display field such as m_displayExt, m_displayProp or m_displayOrder, call UpdateDisplayItems
 * (often followed by UpdateDisplayFilter), and then clear PauseFileWatch. Menu items pass their
 * choice in their Tag. The file also declares the nib outlets, the context menu entries, the
 * update-check fields and three constructors, each of which runs Initialize to set the display
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using Foundation;
using LanveNor.Common;
using LanveNor.Manager.DownloadManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// メインフォームコントローラクラス
    /// </summary>
    public partial class MainWindowController : NSWindowController, IToolbarItemValidation
    {
        #region サムネイル表示パネル

        /// <summary>
        /// The runtime fills these Outlet properties from the window's nib by name, so a renamed
        /// property must also be renamed in the nib connection.
        /// </summary>
        [Outlet]
        private CtmTreeView frmTreeView { get; set; }

        [Outlet]
        private NSScrollView scrollViewTree { get; set; }

        [Outlet]
        private CtmToolStrip frmToolStripBottom { get; set; }

        [Outlet]
        private CtmToolStrip frmToolStripTop { get; set; }

        #endregion

        #region フォームコントロール

        [Outlet]
        private CtmSplitterMainWindow splitter { get; set; }

        [Outlet]
        private NSScrollView scrollViewList { get; set; }

        [Outlet]
        private NSTextField lblThumbBottom { get; set; }

        [Outlet]
        private NSTextField lblThumbBottomDisp { get; set; }

        [Outlet]
        private NSTextField lblThumbUpper { get; set; }

        [Outlet]
        private NSTextField lblTreeBottom { get; set; }

        [Outlet]
        private CtmCmbDropDown cmbTreeUpper { get; set; }

        [Outlet]
        private CtmSplitterDispThumb splChangeDisp { get; set; }

        [Outlet]
        private NSView pictureBoxMw { get; set; }

        [Outlet]
        private NSTextField lblPictBoxErrMsg { get; set; }

        #endregion

        #region アクション

        /// <summary>
        /// Each Action binds an Objective-C selector to a partial method whose body follows further
        /// down; menu items and toolbar buttons send these selectors with themselves as sender.
        /// </summary>
        [Action("changeFileNames:")]
        partial void changeFileNames(NSObject sender);

        [Action("colorMode:")]
        partial void colorMode(NSObject sender);

        [Action("delete:")]
        partial void delete(NSObject sender);

        [Action("displayExtension:")]
        partial void displayExtension(NSObject sender);

        [Action("displayThumbnailMode:")]
        partial void displayThumbnailMode(NSObject sender);

        [Action("displayMode:")]
        partial void displayMode(NSObject sender);

        [Action("displayOrderBy:")]
        partial void displayOrderBy(NSObject sender);

        [Action("displayProperties:")]
        partial void displayProperties(NSObject sender);

        [Action("lockFiles:")]
        partial void lockFiles(NSObject sender);

        [Action("noiseReduction:")]
        partial void noiseReduction(NSObject sender);

        [Action("refresh:")]
        partial void refresh(NSObject sender);

        [Action("selectAllItems:")]
        partial void selectAllItems(NSObject sender);

        [Action("selectBWItems:")]
        partial void selectBWItems(NSObject sender);

        [Action("selectFreeItems:")]
        partial void selectFreeItems(NSObject sender);

        [Action("selectInvertItems:")]
        partial void selectInvertItems(NSObject sender);

        [Action("selectLockItems:")]
        partial void selectLockItems(NSObject sender);

        [Action("selectMarkItems:")]
        partial void selectMarkItems(NSObject sender);

        [Action("slideShow:")]
        partial void slideShow(NSObject sender);

        [Action("thumbnailSize:")]
        partial void thumbnailSize(NSObject sender);

        [Action("toggleSortOrder:")]
        partial void toggleSortOrder(NSObject sender);

        [Action("whiteBalance:")]
        partial void whiteBalance(NSObject sender);

        #endregion

        #region フォームコントロールイベント

        #region フォームイベントスロット

        /// <summary>
        /// Opens the rename dialog for the selected items, or for every item when nothing is
        /// selected, but refuses with an error box if any of those items is open in a review
        /// window. File watching is paused for the whole operation, and each exit path clears
        /// PauseFileWatch again.
        /// </summary>
        partial void changeFileNames(Foundation.NSObject sender)
        {
            AppDelegate app = (AppKit.NSApplication.SharedApplication.Delegate as AppDelegate);
            app.PauseFileWatch = true;
            // The lock serializes this work against any other code that locks SyncObjectTree0
            // while the list is being read and rebuilt.
            lock (SyncObjectTree0)
            {
                //任意のファイル名へ変更
                ThumbMenuFileRenameDialogController diag = null;
                bool stopSelected = false;
                List<string> rignoreFileNameList = null;

                // Selected items take priority: with two of ten items selected, only those two are
                // checked and handed to the dialog.
                if (0 < this.ctmListView.SelectedItems.Count)
                {
                    // アイテム選択時
                    foreach (CtmListViewItem item in this.ctmListView.SelectedItems)
                    {
                        if (true == app.IsOpenInReviewWindow(item))
                        {
                            stopSelected = true;
                            // One open item is enough to abort, so the scan stops at the first
                            // match.
                            break;
                        }
                    }

                    rignoreFileNameList = new List<string>();
                    foreach (CtmListViewItem item in this.ctmListView.SelectedItems)
                    {
                        rignoreFileNameList.Add(item.FileName);
                    }
                }
                else
                {
                    // 非選択時（オール対処）
                    foreach (CtmListViewItem item in this.ctmListView.Items)
                    {
                        if (true == app.IsOpenInReviewWindow(item))
                        {
                            stopSelected = true;
                        }
                    }

                    // With no selection, the dialog receives every item's file name in list order.
                    rignoreFileNameList = (
                                           from emp in this.ctmListView.Items
                                           select emp.FileName
                                          ).ToList();
                }

                // The early return must clear PauseFileWatch itself, because it skips the reset at
                // the end of the method.
                if (true == stopSelected)
                {
                    MessageBoxDialogOK boxYesNo = new MessageBoxDialogOK(StringTextEnums.E_STR_MSGDLG_ERROR.ToString(),
                                                                        StringTextEnums.E_STR_MSG_E_2008.ToString(),
                                                                        null,
                                                                        false);
                    boxYesNo.RunModal();
                    boxYesNo.Dispose();
                    rignoreFileNameList.Clear();
                    rignoreFileNameList = null;
                    app.PauseFileWatch = false;
                    return;
                }

                diag = new ThumbMenuFileRenameDialogController(rignoreFileNameList);

                if (diag != null)
                {
                    var dwindow = diag.Window;
                    dwindow.MakeKeyAndOrderFront(this);
                    // RunModalForWindow blocks until the dialog ends the modal session; a result
                    // of 0 is taken as "names changed", and the list and filter are rebuilt so the
                    // new names show up.
                    if (0 == AppKit.NSApplication.SharedApplication.RunModalForWindow(dwindow))
                    {
                        this.UpdateDisplayItems(false);
                        this.UpdateDisplayFilter();
                    }
                    diag.Dispose();
                    diag = null;

                }

                rignoreFileNameList.Clear();
                rignoreFileNameList = null;
            }
            app.PauseFileWatch = false;
        }

        partial void colorMode(Foundation.NSObject sender)
        {
            System.Console.WriteLine("TODO MainWindowController.colorMode() in");
        }

        /// <summary>
        /// Does nothing when the selection is null or empty, so deleteFileFunc is only reached with
        /// at least one selected item.
        /// </summary>
        partial void delete(Foundation.NSObject sender)
        {
            if (ctmListView.SelectedItems == null || ctmListView.SelectedItems.Count <= 0)
            {
                return;
            }
            deleteFileFunc();
        }

        /// <summary>
        /// Applies the file-type filter chosen by the menu item's Tag, which is cast to
        /// DISPLAY_EXT. The sender must be an NSMenuItem.
        /// </summary>
        partial void displayExtension(Foundation.NSObject sender)
        {
            AppDelegate app = (AppKit.NSApplication.SharedApplication.Delegate as AppDelegate);
            app.PauseFileWatch = true;
            lock (SyncObjectTree0)
            {
                // A single-type tag makes that type the only one shown, replacing the current set
                // rather than adding to it. Choosing the type that is already the sole filter XORs
                // it away to 0, and the block below then turns that into "show all". For example,
                // with m_displayExt == JPG, choosing JPG gives 0 and then all six types; with
                // X3F|JPG, choosing JPG gives JPG alone.
                switch ((MainWindowController.DISPLAY_EXT)(int)(sender as AppKit.NSMenuItem).Tag)
                {
                    case MainWindowController.DISPLAY_EXT.X3F:
                        if (this.m_displayExt == MainWindowController.DISPLAY_EXT.X3F)
                        {
                            this.m_displayExt ^= MainWindowController.DISPLAY_EXT.X3F;
                        }
                        else
                        {
                            this.m_displayExt = MainWindowController.DISPLAY_EXT.X3F;
                        }
                        break;
                    case MainWindowController.DISPLAY_EXT.X3I:
                        if (this.m_displayExt == MainWindowController.DISPLAY_EXT.X3I)
                        {
                            this.m_displayExt ^= MainWindowController.DISPLAY_EXT.X3I;
                        }
                        else
                        {
                            this.m_displayExt = MainWindowController.DISPLAY_EXT.X3I;
                        }
                        break;
                    case MainWindowController.DISPLAY_EXT.JPG:
                        if (this.m_displayExt == MainWindowController.DISPLAY_EXT.JPG)
                        {
                            this.m_displayExt ^= MainWindowController.DISPLAY_EXT.JPG;
                        }
                        else
                        {
                            this.m_displayExt = MainWindowController.DISPLAY_EXT.JPG;
                        }
                        break;
                    case MainWindowController.DISPLAY_EXT.TIF:
                        if (this.m_displayExt == MainWindowController.DISPLAY_EXT.TIF)
                        {
                            this.m_displayExt ^= MainWindowController.DISPLAY_EXT.TIF;
                        }
                        else
                        {
                            this.m_displayExt = MainWindowController.DISPLAY_EXT.TIF;
                        }
                        break;
                    // This five-type group leaves out AVI. Choosing it while it is the exact
                    // current value clears it to 0, which the fallback below turns into all six
                    // types, AVI included; otherwise it sets exactly these five.
                    case MainWindowController.DISPLAY_EXT.X3F |
                         MainWindowController.DISPLAY_EXT.JPG |
                         MainWindowController.DISPLAY_EXT.TIF |
                         MainWindowController.DISPLAY_EXT.X3I |
                         MainWindowController.DISPLAY_EXT.DNG:
                        if (this.m_displayExt == (MainWindowController.DISPLAY_EXT.X3F |
                        MainWindowController.DISPLAY_EXT.JPG |
                        MainWindowController.DISPLAY_EXT.TIF |
                        MainWindowController.DISPLAY_EXT.X3I |
                        MainWindowController.DISPLAY_EXT.DNG))
                        {
                            this.m_displayExt ^= MainWindowController.DISPLAY_EXT.X3F |
                                                 MainWindowController.DISPLAY_EXT.JPG |
                                                 MainWindowController.DISPLAY_EXT.TIF |
                                                 MainWindowController.DISPLAY_EXT.X3I |
                                                 MainWindowController.DISPLAY_EXT.DNG;
                        }
                        else
                        {
                            this.m_displayExt = MainWindowController.DISPLAY_EXT.X3F |
                                                 MainWindowController.DISPLAY_EXT.JPG |
                                                 MainWindowController.DISPLAY_EXT.TIF |
                                                 MainWindowController.DISPLAY_EXT.X3I |
                                                 MainWindowController.DISPLAY_EXT.DNG;
                        }
                        break;
                    // The six-type tag always sets every type and never toggles.
                    case MainWindowController.DISPLAY_EXT.X3F |
                         MainWindowController.DISPLAY_EXT.JPG |
                         MainWindowController.DISPLAY_EXT.TIF |
                         MainWindowController.DISPLAY_EXT.AVI |
                         MainWindowController.DISPLAY_EXT.X3I |
                         MainWindowController.DISPLAY_EXT.DNG:
                        this.m_displayExt = MainWindowController.DISPLAY_EXT.X3F |
                                             MainWindowController.DISPLAY_EXT.JPG |
                                             MainWindowController.DISPLAY_EXT.TIF |
                                             MainWindowController.DISPLAY_EXT.AVI |
                                             MainWindowController.DISPLAY_EXT.X3I |
                                             MainWindowController.DISPLAY_EXT.DNG;
                        break;
                }
                // 全部オフの場合はオール拡張子を指定
                if (0 == (int)this.m_displayExt)
                {
                    this.m_displayExt = MainWindowController.DISPLAY_EXT.X3F |
                                         MainWindowController.DISPLAY_EXT.JPG |
                                         MainWindowController.DISPLAY_EXT.TIF |
                                         MainWindowController.DISPLAY_EXT.AVI |
                                         MainWindowController.DISPLAY_EXT.X3I |
                                        MainWindowController.DISPLAY_EXT.DNG;
                }

                // The list and filter are rebuilt even when the tag matched no case and
                // m_displayExt did not change.
                this.UpdateDisplayItems(false);
                this.UpdateDisplayFilter();
            }
            app.PauseFileWatch = false;
        }

        /// <summary>
        /// Maps menu tags 10, 11 and 12 to the thumbnail, horizontal and vertical layouts; any
        /// other tag does nothing.
        /// </summary>
        partial void displayThumbnailMode(Foundation.NSObject sender)
        {
            long menuOffset = (long)(sender as AppKit.NSMenuItem).Tag;

            switch (menuOffset)
            {
                case 10:
                    HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_THUMB);
                    break;
                case 11:
                    HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
                    break;
                case 12:
                    HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_VERTICAL);
                    break;
            }
        }

        /// <summary>
        /// Switches to list rendering only when the bottom toolbar's list button is off; it turns
        /// the button on first, so HandleToggleRenderer sees the new state, and choosing this again
        /// while the button is on changes nothing.
        /// </summary>
        partial void displayMode(Foundation.NSObject sender)
        {
            var button = frmToolStripBottom.Button ( CtmToolStrip.ECommands.BUTTONID_LIST );
            // 押したか？
            if ( button.State == AppKit.NSCellStateValue.Off )
            {
                button.State = AppKit.NSCellStateValue.On;
                HandleToggleRenderer ( button, null );
            }
        }

        /// <summary>
        /// The menu Tag is read as a SortColumn, and the list is rebuilt only when the column
        /// actually changes, so re-choosing the current column costs nothing.
        /// </summary>
        partial void displayOrderBy(Foundation.NSObject sender)
        {
            AppDelegate app = (AppKit.NSApplication.SharedApplication.Delegate as AppDelegate);
            app.PauseFileWatch = true;
            lock (SyncObjectTree0)
            {
                //ソート指定の保持・適用
                AppKit.NSMenuItem w_sendThis = sender as AppKit.NSMenuItem;
                if (m_displayOrder != (SortColumn)(int)w_sendThis.Tag)
                {
                    m_displayOrder = (SortColumn)(int)w_sendThis.Tag;
                    this.UpdateDisplayItems(false);
                }
            }
            app.PauseFileWatch = false;
        }

        /// <summary>
        /// Same change-only pattern as displayOrderBy, but a property change also needs
        /// UpdateDisplayFilter, because it alters which items pass the filter and not just their
        /// order.
        /// </summary>
        partial void displayProperties(Foundation.NSObject sender)
        {
            AppDelegate app = (AppKit.NSApplication.SharedApplication.Delegate as AppDelegate);
            app.PauseFileWatch = true;
            lock (SyncObjectTree0)
            {
                AppKit.NSMenuItem w_sendThis = sender as AppKit.NSMenuItem;
                DISPLAY_PROP setProp = (DISPLAY_PROP)(int)w_sendThis.Tag;
                if (this.m_displayProp != setProp)
                {
                    this.m_displayProp = setProp;
                    this.UpdateDisplayItems(false);
                    this.UpdateDisplayFilter();
                }
            }
            app.PauseFileWatch = false;
        }

        partial void lockFiles(Foundation.NSObject sender)
        {
            lockFileFunc();
        }

        partial void noiseReduction(Foundation.NSObject sender)
        {
            System.Console.WriteLine("TODO MainWindowController.noiseReduction() in");
        }

        /// <summary>
        /// Rebuilds the list under the lock and shows any exception message in a modal error box
        /// instead of letting it escape the action. The box is shown while the lock is still held.
        /// </summary>
        partial void refresh(Foundation.NSObject sender)
        {

            AppDelegate app = (AppKit.NSApplication.SharedApplication.Delegate as AppDelegate);
            app.PauseFileWatch = true;
            lock (SyncObjectTree0)
            {
                { 
                    try
                    {
                        this.UpdateDisplayItems(false);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxDialogOK boxError = new MessageBoxDialogOK(StringTextEnums.E_STR_MSGDLG_ERROR.ToString(), ex.Message, null, true);
                        boxError.RunModal();
                        boxError.Dispose();
                    }
                }
            }
            app.PauseFileWatch = false;
        }

        partial void selectAllItems(Foundation.NSObject sender)
        {
            // Only unselected items are touched, so items that are already selected are not
            // assigned again.
            foreach (CtmListViewItem item in this.ctmListView.Items)
            {
                if(!item.Selected)
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// This replaces the current selection rather than adding to it: monochrome items end up
        /// selected and every other item is deselected. selectLockItems and selectMarkItems below
        /// work the same way with the Lock and Mark flags.
        /// </summary>
        partial void selectBWItems(Foundation.NSObject sender)
        {
            foreach (CtmListViewItem item in this.ctmListView.Items)
            {
                if (item.Mono)
                {
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                }
                else
                {
                    item.Selected = false;
                }
            }
        }

        partial void selectFreeItems(Foundation.NSObject sender)
        {
            foreach (CtmListViewItem item in this.ctmListView.Items)
            {
                if (item.Selected)
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// Flips each item, so running it twice restores the original selection.
        /// </summary>
        partial void selectInvertItems(Foundation.NSObject sender)
        {
            foreach (CtmListViewItem item in this.ctmListView.Items)
            {
                item.Selected = !item.Selected;
            }
        }

        partial void selectLockItems(Foundation.NSObject sender)
        {
            foreach (CtmListViewItem item in this.ctmListView.Items)
            {
                if (item.Lock)
                {
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                }
                else
                {
                    item.Selected = false;
                }
            }
        }

        partial void selectMarkItems(Foundation.NSObject sender)
        {
            foreach (CtmListViewItem item in this.ctmListView.Items)
            {
                if (item.Mark)
                {
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                }
                else
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// Shows the slide-show settings dialog, and if it returns 0, builds the list of items to
        /// show, hands it and the chosen settings to a full-screen controller, and enters
        /// full-screen mode on the main screen. The dialog is disposed whether or not it was
        /// accepted.
        /// </summary>
        partial void slideShow(Foundation.NSObject sender)
        {
            var diag = new SlideShowSettingDialogController();
            var dwindow = diag.Window;
            dwindow.MakeKeyAndOrderFront(this);
            if (0 == AppKit.NSApplication.SharedApplication.RunModalForWindow(dwindow))
            {
                // The controller is created once and reused by later slide shows; each run
                // replaces its items and settings.
                if (this.m_slideShowController == null)
                {
                    this.m_slideShowController = new FullScreenViewController();
                }

                // 表示項目リストを作成
                List<CtmListViewItem> disp_items = new List<CtmListViewItem>();
                foreach (CtmListViewItem item in this.ctmListView.Items)
                {
                    
                    // TIF items are always included. Any other item is included only if some entry
                    // in SafeItems has the same FileName, so an item missing from SafeItems is
                    // left out. The result keeps the order of Items, and the nested scan costs
                    // items × safe-items comparisons.
                    if ( LanveNor.Manager.FileIOManager.EmFileType.TIF == item.imageFileInfoItem.imageFileInfo.FileType )
                    {
                        disp_items.Add(item);
                    }
                    else
                    {
                        foreach (CtmListViewItem sItem in this.ctmListView.SafeItems)
                        {
                            if (item.FileName == sItem.FileName)
                            {
                                disp_items.Add(item);
                                break;
                            }
                        }
                    }
                }

                // _items をFullScreenViewController にわたす
                this.m_slideShowController.items = disp_items;

                // ここではSlideShowSettingさんから設定を受けているだけ
                this.m_slideShowController.Loop = diag.Loop;                
                this.m_slideShowController.DisplaySec = diag.Duration; 
                // The view is added to the window's content view before it enters full-screen
                // mode.
                Window.ContentView.AddSubview(this.m_slideShowController.View);

                // The options dictionary is built once and reused, with NSFullScreenModeSetting
                // set to 1.
                if (this.m_slideShowOptions == null)
                {
                    this.m_slideShowOptions = new NSMutableDictionary();
                    this.m_slideShowOptions.SetValueForKey(new NSNumber(1), new NSString("NSFullScreenModeSetting"));
                }
                this.m_slideShowController.View.EnterFullscreenModeWithOptions(NSScreen.MainScreen, this.m_slideShowOptions);

                this.m_slideShowController.TransitionStyle = diag.TransitionStyle;

                //クリックされた時点で再生停止
                this.m_slideShowController.View.RequestedQuit += HandleRequestedQuit;
                // Making the view first responder routes key and mouse events to it, which is how
                // a click can raise RequestedQuit and end the show.
                Window.MakeFirstResponder(this.m_slideShowController.View);
            }
            diag.Dispose();
            diag = null;
        }

        /// <summary>
        /// Maps menu tags 1 to 4 to four fixed slider positions: minimum, a quarter of the range,
        /// half of the range and maximum. Any other tag falls back to the minimum. For example,
        /// with MinValue 50 and MaxValue 250 the range is 200, so tag 2 gives 50 + 200/4 = 100 and
        /// tag 3 gives 50 + 200/2 = 150.
        /// </summary>
        partial void thumbnailSize(Foundation.NSObject sender)
        {
            //分数は大変なので、これで
            CtmSlider w_ctmSlider = frmToolStripBottom.Slider();
            float value = (float)w_ctmSlider.MinValue;   //Min
            long menuOffset = (long)(sender as AppKit.NSMenuItem).Tag;

            switch (menuOffset)
            {
                case 1:
                    value = (float)w_ctmSlider.MinValue;
                    break;
                case 2:
                    value = (float)(w_ctmSlider.MinValue +
                                   ((w_ctmSlider.MaxValue - w_ctmSlider.MinValue) / 4));
                    break;
                case 3:
                    value = (float)(w_ctmSlider.MinValue +
                                   ((w_ctmSlider.MaxValue - w_ctmSlider.MinValue) / 2));
                    break;
                case 4:
                    value = (float)w_ctmSlider.MaxValue;   //Max
                    break;
                default:
                    break;
            }

            // Setting the slider first and then applying the same value keeps the slider's
            // position and the thumbnail size in step.
            w_ctmSlider.FloatValue = value;

            this.UpdateThumbnailSize(value);
        }

        /// <summary>
        /// Flips between Ascending and Descending; any value other than Ascending becomes
        /// Ascending. Unlike the other list actions, this one pauses file watching but does not
        /// take SyncObjectTree0.
        /// </summary>
        partial void toggleSortOrder(Foundation.NSObject sender)
        {
            AppDelegate app = (AppKit.NSApplication.SharedApplication.Delegate as AppDelegate);
            app.PauseFileWatch = true;
            //ソート順の保持・適用&表示指定
            m_orderReverse = (m_orderReverse == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
            this.UpdateDisplayItems(false);
            app.PauseFileWatch = false;
        }

        partial void whiteBalance(Foundation.NSObject sender)
        {
            System.Console.WriteLine("TODO MainWindowController.whiteBalance() in");
        }

        #endregion

        #endregion

        /// <summary>
        /// Disposes each outlet that is still set and then nulls it, so a second call skips objects
        /// that were already released.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ctmListView != null)
            {
                ctmListView.Dispose();
                ctmListView = null;
            }

            if (frmToolStripBottom != null)
            {
                frmToolStripBottom.Dispose();
                frmToolStripBottom = null;
            }

            if (frmToolStripTop != null)
            {
                frmToolStripTop.Dispose();
                frmToolStripTop = null;
            }

            if (frmTreeView != null)
            {
                frmTreeView.Dispose();
                frmTreeView = null;
            }

            if (lblThumbBottom != null)
            {
                lblThumbBottom.Dispose();
                lblThumbBottom = null;
            }

            if (lblThumbBottomDisp != null)
            {
                lblThumbBottomDisp.Dispose();
                lblThumbBottomDisp = null;
            }

            if (lblThumbUpper != null)
            {
                lblThumbUpper.Dispose();
                lblThumbUpper = null;
            }

            if (lblTreeBottom != null)
            {
                lblTreeBottom.Dispose();
                lblTreeBottom = null;
            }

            if (cmbTreeUpper != null)
            {
                cmbTreeUpper.Dispose();
                cmbTreeUpper = null;
            }

            if (scrollViewTree != null)
            {
                scrollViewTree.Dispose();
                scrollViewTree = null;
            }

            if (splitter != null)
            {
                splitter.Dispose();
                splitter = null;
            }

            if (scrollViewList != null)
            {
                scrollViewList.Dispose();
                scrollViewList = null;
            }
        }

        #region メニューアイテム

        #region サムネイル表示のコンテキストメニューアイテム

        /// <summary>
        /// The context menu entries for the thumbnail list. Each entry's selector string names the
        /// action it sends; lockFiles:, delete: and slideShow: are implemented in this file.
        /// </summary>
        string _sListViewMenuTitle = "ListViewComtextMenu";
        MenuMemberItem mThumbContextDispColor = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_DISPSTYLE_COLOR, "OpenDocument:", 0, null);
        MenuMemberItem mThumbContextDispBW = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_DISPSTYLE_MONO, "openDocumentMonochrome:", 1, null);
        MenuMemberItem mThumbContextDispNew = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_DISPSTYLE_NEW, "NewDocument:", 0xffff, null);
        MenuMemberItem mThumbContextDispX3I = new MenuMemberItem ( true , MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY , StringTextEnums.E_STR_ITEM_DISPSTYLE_NEWXE , "NewXEDocument:" , 0xffff , null );
        MenuMemberItem toolStripSeparatorConText1 = MainWindowController.SeparateMenuMemberItem;
        MenuMemberItem mThumbContextRename = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTNAMECHNAGE, "renameFile:", -1, null);
        MenuMemberItem toolStripSeparatorConText2 = MainWindowController.SeparateMenuMemberItem;
        MenuMemberItem mThumbContextExtractJpeg = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_DEVELOPMENT_3, "extractJpeg:", -1, null);
        MenuMemberItem mThumbContextRotateCw = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_DEVELOPMENT_4, "rotateR:", -1, null);
        MenuMemberItem mThumbContextRotateCcw = new MenuMemberItem(false, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_DEVELOPMENT_5, "rotateL:", -1, null);
        MenuMemberItem mThumbContextMark = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_OR_NOT, StringTextEnums.E_STR_ITEM_DEVELOPMENT_6, "mark:", -1, null);
        MenuMemberItem mThumbContextBW = new MenuMemberItem(false, MenuMemberItem.enumMenuMemberItemType.NORMAL_OR_NOT, StringTextEnums.E_STR_ITEM_DEVELOPMENT_7, "mono:", -1, null);
        MenuMemberItem mThumbContextLock = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_OR_NOT, StringTextEnums.E_STR_ITEM_DEVELOPMENT_8, "lockFiles:", -1, null);
        MenuMemberItem mThumbContextDelete = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTFILEDEL, "delete:", -1, null);
        MenuMemberItem toolStripSeparatorConText3 = MainWindowController.SeparateMenuMemberItem;
        MenuMemberItem mThumbContextSlideshow = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_SLIDESHOW, "slideShow:", -1, null);
        MenuMemberItem toolStripSeparatorConText4 = MainWindowController.SeparateMenuMemberItem;
        MenuMemberItem mThumbContextCut = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTCUT, "cutList:", -1, null);
        MenuMemberItem mThumbContextCopy = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTCB, "copyList:", -1, null);
        MenuMemberItem mThumbContextPast = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTPS, "pasteList:", -1, null);
        MenuMemberItem toolStripSeparatorConText5 = MainWindowController.SeparateMenuMemberItem;
        MenuMemberItem mThumbContextInfo = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_FILEINFOMATION, "showInfoPanel:", -1, null);
        
        // ドラッグアンドドロップ処理で使用
        public readonly String[] availableTypes = { NSPasteboard.NSFilenamesType };

        #endregion

        #region ツリーのコンテキストメニューアイテム

        /// <summary>
        /// The context menu entries for the folder tree, with selectors for creating, cutting,
        /// copying, pasting and deleting folders.
        /// </summary>
        string _sTreeViewMenuTitle = "TreeViewContextMenu";
        MenuMemberItem mThumbDirContextNewDir = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTFLNEW, "newFolder:", -1, null);
        MenuMemberItem mThumbDirContextCut = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTFLCUT, "cutTree:", -1, null);
        MenuMemberItem mThumbDirContextCopy = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTFLCB, "copyTree:", -1, null);
        MenuMemberItem mThumbDirContextPaste = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTFLPS, "pasteTree:", -1, null);
        MenuMemberItem mThumbDirContextDelete = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.E_STR_ITEM_LISTFLDEL, "deleteFolder:", -1, null);

        #endregion

        #endregion

        /// <summary>
        /// The update fields start at NOT_FOUND and the version strings start empty until update
        /// checking fills them in.
        /// </summary>
        enumCopyCutType _eCopyCutType = enumCopyCutType.None;
        public  DownloadManager.UPDATE_APP m_update  = DownloadManager.UPDATE_APP.NOT_FOUND;
        public  string HPVersion = "";													// アプリ最新バージョン情報
        public  string downAppVersion = "";												// ダウンロードしたアプリバージョン情報
        public  string downLensVersion = "";											// ダウンロードしたレンズプロファイルバージョン情報
        public  string localLensVersion = "";											// 手持ちのダウンロードしたレンズプロファイルバージョン情報
        public  DownloadManager.UPDATE_APP m_lens = DownloadManager.UPDATE_APP.NOT_FOUND;
        public  DownloadManager.UPDATE_APP m_updateAndLens = DownloadManager.UPDATE_APP.NOT_FOUND;
        int _fileWatchPreAllFileCount = -1;
        #region コンストラクタ処理
        #region Constructors
        // Called when created from unmanaged code
        public MainWindowController(IntPtr handle) : base(handle)
        {
            // Every construction path runs Initialize, so the display defaults are the same
            // however the controller is created.
            this.Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public MainWindowController(NSCoder coder) : base(coder)
        {
            this.Initialize();
        }
        // Call to load from the XIB/NIB file
        public MainWindowController() : base("MainWindow")
        {
            this.Initialize();
        }
        // Shared initialization code
        void Initialize()
        {
            // The defaults are: all six file types, all properties, sort by name ascending, an
            // empty prefix filter and the thumbnail layout. The slide-show controller and options
            // start as null and are created on first use in slideShow.
            m_slideShowController = null;
            m_slideShowOptions    = null;
            m_displayExt          = DISPLAY_EXT.X3F |
                                    DISPLAY_EXT.JPG |
                                    DISPLAY_EXT.TIF |
                                    DISPLAY_EXT.AVI |
                                    DISPLAY_EXT.X3I |
                                    DISPLAY_EXT.DNG;
            m_displayProp         = DISPLAY_PROP.ALL;
            m_displayOrder        = SortColumn.Name;    // デフォルトの指定
            m_orderReverse        = SortOrder.Ascending;
            m_strPrefixFilter     = "";
            m_eDispStatus         = E_DISP_THUMB_STATUS.E_DISP_THUMB;
        }
        #endregion
        #endregion

        #region Window 表示

        /// <summary>
        /// Hides the base Window property to return it typed as MainWindow; the cast throws
        /// InvalidCastException if the loaded window is of another type.
        /// </summary>
        public new MainWindow Window
        {
            get { return (MainWindow)base.Window; }
        }
        #endregion

        public override void WindowDidLoad()
        {
            base.WindowDidLoad();
        }
    }
}
