/*
 * Fills and maintains the main window's thumbnail list from the folder selected in the tree view,
 * keeps the filter caption under it up to date, decides which menu items are enabled, shows the
 * app and lens update prompts and applies saved window preferences. A listing starts in
 * UpdateDisplayItems, which reads the selected tree row and asks getSelectDirFileList for
 * non-empty files whose extensions match the m_displayExt flags. It hands those files to a
 * FuncMenuEditDetail worker driven by a modal progress dialog, whose Finish event lands in
 * HandleFinishProgressMakeCtmListViewItem to end the modal loop and rebuild SafeItems. The fields
 * m_displayExt, m_displayProp, m_displayOrder and m_orderReverse are set in openPreference and
 * read by both the listing and the caption code. Rename and thumbnail-cache rebuilds share the
 * SyncObjectTree0 lock, while listing takes SyncObjectTree1mini.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Foundation;
using AppKit;
using CoreGraphics;


using ObjCRuntime;

using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    public partial class MainWindowController : NSWindowController, IToolbarItemValidation
    {
        #region eventHandler
        /// <summary>
        /// Does nothing while thumbnails are hidden (E_DISP_THUMB_NONE). Otherwise it re-places the
        /// quick-check splitter, and when the picture box has no image it also recomputes the empty
        /// scroll view frame so that frame follows the new size.
        /// </summary>
        public void HandleListViewOnResize(object sender, EventArgs e)
        {
            if(m_eDispStatus != E_DISP_THUMB_STATUS.E_DISP_THUMB_NONE)
            {
                setSplitterPositionOfQuickCheck();
                if (pictureBoxMwController.Image == null)
                {
                    pictureBoxMwController.updatedScrollViewNoImageFrameSize();
                }
            }
        }

        /// <summary>
        /// Tears down the slideshow when its view asks to quit, so m_slideShowController must be
        /// non-null here. The handler is unsubscribed first so the view cannot call it again while
        /// it is being disposed. Fullscreen is left with the same m_slideShowOptions, then the view
        /// is hidden and detached, the controller is disposed and the field is cleared before the
        /// utility garbage-collect runs.
        /// </summary>
        public void HandleRequestedQuit(object sender, EventArgs e)
        {
            m_slideShowController.View.RequestedQuit -= HandleRequestedQuit;
            m_slideShowController.View.ExitFullscreenModeWithOptions(m_slideShowOptions);
            m_slideShowController.View.Hidden = true;
            m_slideShowController.View.RemoveFromSuperview();
            m_slideShowController.Dispose();
            m_slideShowController = null;

            LanveNorUtility.garbageCollect();
        }
        #endregion eventHandler
        #region ActionMethod

        /* FILE menu */
        [Export("renameFile:")]
        void renameFile(NSObject sender)
        {
            // The delegate's PauseFileWatch flag is set for the whole rename and cleared again on
            // both exit paths shown: the early return after the error dialog and the normal end.
            var del = (AppDelegate)NSApplication.SharedApplication.Delegate;
            del.PauseFileWatch = true;
            // Holds SyncObjectTree0, the same lock UpdateListViewThumbnail takes, so a thumbnail
            // cache rebuild cannot run in the middle of a rename.
            lock (SyncObjectTree0)
            {
                if (ctmListView.SelectedItems != null)
                {
                    var count = ctmListView.SelectedItems.Count;
                }
                //OpenIn中の場合はリネームさせない(ファイル名を変えてしまうと元ファイル参照できなくなりアプリ強制終了するため）
            var isFileOpenInReviewWindow = false;
                // One selected item that is open in a review window is enough to refuse the
                // rename, so the loop stops at the first match.
                foreach (var item in ctmListView.SelectedItems)
                {
                    if (del.IsOpenInReviewWindow(item))
                    {
                        isFileOpenInReviewWindow = true;
                        break;
                    }
                }
                if(isFileOpenInReviewWindow == true)
                {
                    // The error box is run modally and disposed before the watch flag is cleared
                    // and the method returns without opening the rename dialog.
                    var msgDialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", StringTextEnums.E_STR_MSGDLG_FILERENAME_CANCEL.ToString());
                    msgDialog.RunModal();
                    msgDialog.Dispose();
                    del.PauseFileWatch = false;
                    return;
                }
                // Only the first selected item's file name goes to the rename dialog, even when
                // several items are selected.
                ThumbContextRenameDialogController thumbContextRenameDialogController = new ThumbContextRenameDialogController(ctmListView.SelectedItems[0].FileName);
                // A modal result of 0 is treated as a completed rename. The folder is then listed
                // again through UpdateDisplayItems with the selection kept, and the caption is
                // rebuilt. Any other result leaves the list as it is.
                var modalRetValue = NSApplication.SharedApplication.RunModalForWindow(thumbContextRenameDialogController.Window);
                if (modalRetValue == 0)
                {
                    UpdateDisplayItems();
                    UpdateDisplayFilter();
                }
                thumbContextRenameDialogController.Dispose();
            }
            del.PauseFileWatch = false;
        }

        public void BatchSetting()
        {
            // Only the first capability entry is used. A null or empty list makes the method
            // return before any dialog is created.
            List<ClassDllCapabilityData> capabilityDataList = MainProcess.getInstance().clsDllCapabilityDataList;

            // prev version dll has no CapabilityData, then return nothing.
            var CapabilityData = capabilityDataList?.FirstOrDefault();
            if (CapabilityData == null)
            {
                return;
            }

            // The dialog gets two lists: every list item as the possible targets and the currently
            // selected items as the initial choice, both built with the same true flag.
            List<CtmListViewItem> targetList = GetCtmListViewAllX3xList(true);
            List<CtmListViewItem> selectList = GetCtmListViewSelectedX3xList(true);

            var batchSettingDialogController = new BatchSettingDialogController(targetList, selectList);
            var dialog = batchSettingDialogController.Window;
            // The window is ordered front first. The freshly initialized adjustment parameters and
            // the capability data are assigned after that but before RunModalForWindow starts the
            // modal session.
            dialog.MakeKeyAndOrderFront(this);

            ClassAdjustmentParameters adjustParams = new ClassAdjustmentParameters();
            BusinessLogic.InitAdjustParam(CapabilityData, adjustParams);
            batchSettingDialogController.CapabilityData = CapabilityData;
            batchSettingDialogController.AdjustParams = adjustParams;

            var modalRetValue = NSApplication.SharedApplication.RunModalForWindow(dialog);
            // On result 0 the list is refreshed with UpdateDisplayItems(false), so the user's
            // current selection survives the batch change.
            if (modalRetValue == 0)
            {
                 UpdateDisplayItems(false);
            }
            batchSettingDialogController.Dispose();
        }
        #endregion ActionMethod

        /// <summary>
        /// These pass-through properties hand out the list view's own collections. SafeItems is the
        /// separate item list that CreateSafeItems rebuilds at the end of every listing.
        /// </summary>
        public CtmListView refCtmListView { get => ctmListView; }
        public CtmListView.CtmListViewItemCollection Items { get => ctmListView.Items; }
        public List<CtmListViewItem> SafeItems { get => ctmListView.SafeItems; }
        public CtmListView.CtmListViewSelectedItemCollection SelectedItems { get => ctmListView.SelectedItems; }

        /// <summary>
        /// Picks the item to open. An empty list gives null. While any review window is open, the
        /// first selected item that is not x3i wins, then the first selected item. With no
        /// selection it is the first non-x3i item in the whole list, then item 0. With no review
        /// window it is simply the first selected item, or item 0. Example: items 3 (x3i) and 5
        /// (jpg) are selected. With a review window open the result is item 5; without one it is
        /// item 3.
        /// </summary>
        public CtmListViewItem GetCtmListViewOpenItem()
        {
            if (ctmListView.Items.Count <= 0)
            {
                return null;
            }

           if ((NSApplication.SharedApplication.Delegate as AppDelegate).ReviewWindowCount > 0)
            {
                // 開かれているreviewウィンドウあり
                if (ctmListView.SelectedItems.Count > 0)
                {
                    //選択されているアイテム中、X3I以外を返す
                    for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                    {
                        if (ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.x3i)
                        {
                            return ctmListView.SelectedItems[i];
                        }
                    }
                    return ctmListView.SelectedItems[0];
                }
                else
                {
                    for (int i = 0; i < ctmListView.Items.Count; i++)
                    {
                        if (ctmListView.Items[i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.x3i)
                        {
                            return ctmListView.Items[i];
                        }
                    }
                    return ctmListView.Items[0];
                }
            }
            else
            {
                // 開かれているreviewウィンドウなし
                int iBaseIdx = 0;
                if (ctmListView.SelectedItems.Count > 0)
                {
                    // The selected item's Index is used to go back to the full Items collection,
                    // so the returned object comes from Items rather than from the selection.
                    iBaseIdx = ctmListView.SelectedItems[0].Index;
                }

                return ctmListView.Items[iBaseIdx];
            }
        }

        /// <summary>
        /// Sends the selector to the app delegate only when it responds to it, so an unimplemented
        /// selector is skipped instead of raising an Objective-C exception. This controller is
        /// passed as the argument. The zero-delay PerformSelector overload queues the call on the
        /// run loop, so it runs after this method returns, not inline.
        /// </summary>
        private void CallAppDelegate(string selector)
        {
            var appDelegate = (AppDelegate)NSApplication.SharedApplication.Delegate;
            var SHsel = new Selector(selector);
            if (appDelegate.RespondsToSelector(SHsel))
            {
                appDelegate.PerformSelector(SHsel, this, 0);
            }
        }

        /// <summary>
        /// The caption has the form prefix + property text + format text. The prefix is loaded once
        /// into m_strPrefixFilter. If the string lookup returns null, the prefix stays empty and is
        /// looked up again on the next call.
        /// </summary>
        void UpdateDisplayFilter()
        {
            StringTxtData stxtPrefix = null;

            if (m_strPrefixFilter.Equals(""))
            {
                stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISPLAY_FILTER");
                if (stxtPrefix != null)
                {
                    m_strPrefixFilter = stxtPrefix.Text;
                    stxtPrefix = null;
                }
            }

            /* フォーマットフィルタ */
            string strFormatFilter = "";
            // The cases match exact flag combinations, not subsets. A mix such as X3F|JPG hits the
            // default case and gets no format text. The full set without AVI counts as "still
            // images".
            switch (m_displayExt)
            {
                // The full set of formats adds format text only when a property filter is active.
                // With ALL, the "all images" text is chosen in the second switch instead.
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I|DISPLAY_EXT.DNG:
                    if (m_displayProp != DISPLAY_PROP.ALL)
                    {
                        stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_IMG");
                    }
                    break;
                case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG:
                    stxtPrefix = Utility.GetStringTxt4Control((m_displayProp == DISPLAY_PROP.ALL) ? "E_STR_THUMB_DISP_ONLY_STILL" : "E_STR_THUMB_DISP_STILL");
                    break;
                case DISPLAY_EXT.X3F:
                    stxtPrefix = Utility.GetStringTxt4Control((m_displayProp == DISPLAY_PROP.ALL) ? "E_STR_THUMB_DISP_ONLY_X3F" : "E_STR_THUMB_DISP_X3F");
                    break;
                case DISPLAY_EXT.X3I:
                    stxtPrefix = Utility.GetStringTxt4Control((m_displayProp == DISPLAY_PROP.ALL) ? "E_STR_THUMB_DISP_ONLY_X3I" : "E_STR_THUMB_DISP_X3I");
                    break;
                case DISPLAY_EXT.JPG:
                    stxtPrefix = Utility.GetStringTxt4Control((m_displayProp == DISPLAY_PROP.ALL) ? "E_STR_THUMB_DISP_ONLY_JPEG" : "E_STR_THUMB_DISP_JPEG");
                    break;
                case DISPLAY_EXT.TIF:
                    stxtPrefix = Utility.GetStringTxt4Control((m_displayProp == DISPLAY_PROP.ALL) ? "E_STR_THUMB_DISP_ONLY_TIFF" : "E_STR_THUMB_DISP_TIFF");
                    break;
                default:
                    break;
            }
            if (stxtPrefix != null)
            {
                strFormatFilter = stxtPrefix.Text;
                stxtPrefix = null;
            }

            /* その他プロパティフィルタ */
            switch (m_displayProp)
            {
                // With ALL and every format enabled, the caption becomes prefix + all-images text,
                // with an empty format part. With ALL and a narrower format set, the label is
                // written here as prefix + format text and stxtPrefix stays null, so the final
                // assignment is skipped. Example: JPG only with ALL gives prefix + the ONLY_JPEG
                // text. JPG with MARK gives prefix + MARKED text + JPEG text.
                case DISPLAY_PROP.ALL:
                    if (m_displayExt == (DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG))
                    {
                        stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ALL_IMG");
                    }
                    else
                    {
                        lblThumbBottomDisp.StringValue = ( m_strPrefixFilter + strFormatFilter );
                    }
                    break;
                case DISPLAY_PROP.MARK:
                    stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_MARKED");
                    break;
                case DISPLAY_PROP.NO_MARK:
                    stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_UNMARKED");
                    break;
                case DISPLAY_PROP.MONO:
                    stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_BW_MARKED");
                    break;
                case DISPLAY_PROP.NO_MONO:
                    stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_BW_UNMARKED");
                    break;
                case DISPLAY_PROP.LOCK:
                    stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_LOCKED");
                    break;
                case DISPLAY_PROP.NO_LOCK:
                    stxtPrefix = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_UNLOCKED");
                    break;
                // An unknown property value, or a null string lookup in any case, leaves
                // lblThumbBottomDisp showing its previous caption.
                default:
                    break;
            }
            if (stxtPrefix != null)
            {
                lblThumbBottomDisp.StringValue = (m_strPrefixFilter + stxtPrefix.Text + strFormatFilter);
            }
        }

        /// <summary>
        /// Refreshes only when the tree's selected row is a FileSystemItem whose fullPath equals
        /// currentFolder by exact, case-sensitive string comparison. No selection or a different
        /// folder does nothing.
        /// </summary>
        public void UpdateDisplayItemsIfNeeded(string currentFolder)
        {
            var sender = frmTreeView.ItemAtRow(frmTreeView.SelectedRow) as FileSystemItem;
            if (sender != null)
            {
                if (sender.fullPath == currentFolder)
                {
                    UpdateDisplayItems();
                }
            }
        }


        /// <summary>
        /// Relists the selected folder into the thumbnail view. By default the selection is kept.
        /// Passing true deselects every item and clears LastFocusedItem before the listing starts.
        /// </summary>
        public void UpdateDisplayItems(bool bSelectedClear = false)
        {
            CGRect lastVisibleRect = CGRect.Empty;
            // The scroll position is recorded only when something is selected. Otherwise
            // lastVisibleRect stays Empty and the view is not scrolled back afterwards.
            if (ctmListView.Items != null && ctmListView.SelectedItems != null && ctmListView.SelectedItems.Count > 0)
            {
                //表示していた位置を記録(次の表示時に再度設定する為)
                lastVisibleRect = ctmListView.VisibleRect();
            }
            // The tree selection is read and the list is rebuilt inside SyncObjectTree1mini.
            // Because of the early return below, the list is cleared and scroll restoration is
            // skipped when no row is selected.
            lock (SyncObjectTree1mini)
            {
                var item = frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
                if (item == null)
                {
                    ctmListView.Items.Clear();
                    return;
               }
                else
                {
                    if (bSelectedClear)
                    {
                        foreach (var selectItem in ctmListView.SelectedItems)
                        {
                            selectItem.Selected = false;
                        }
                        ctmListView.Items.LastFocusedItem = null;
                    }


                    // The `as` cast is followed directly by fullPath, so every tree row reached
                    // here is expected to be a FileSystemItem.
                    FileSystemItem outlineItem = item as FileSystemItem;
                    string path = outlineItem.fullPath;
                    var files = getSelectDirFileList(path);
                    // The tree's bottom label is updated with the folder's total-size text before
                    // the thumbnail items are built.
                    this.lblTreeBottom.StringValue = BusinessLogic.GetTotalSizeString(path, "E_STR_THUMB_DIR_CONT_MULTI", "E_STR_THUMB_DIR_CONT_SIZE");


                    // The progress dialog calls the worker's start, next and end delegates, and
                    // files.Count sets its total. The worker's files and sort settings are filled
                    // in after construction but before the modal loop runs those delegates.
                    FuncMenuEditDetail funcMenu = new FuncMenuEditDetail(ctmListView);
                    var progress = new ProgressStatusDialogNormalController(files.Count,
                            funcMenu.ListDelegateThreadFuncStart,
                            funcMenu.ListDelegatThreadFuncNext,
                            funcMenu.ListDelegateThreadFuncEnd);
                    funcMenu.files = files;
                    funcMenu.displayProp = m_displayProp;
                    funcMenu.displayOrder = m_displayOrder;
                    funcMenu.orderReverse = m_orderReverse;
                    if (progress != null)
                    {
                        // RunModalForWindow blocks until the Finish handler calls AbortModal. The
                        // handler is detached right after, so repeated refreshes do not stack
                        // subscriptions on the controller before it is disposed.
                        progress.Finish += HandleFinishProgressMakeCtmListViewItem;
                        var dialog = progress.Window;
                        NSApplication.SharedApplication.RunModalForWindow(dialog);
                        var count = progress.ResultCount;
                        progress.Finish -= HandleFinishProgressMakeCtmListViewItem;
                        progress.Dispose();
                        progress = null;
                    }

                    //リストビュー以外のダイアログの表示アイテムの更新を行う
                    var del = (AppDelegate)NSApplication.SharedApplication.Delegate;
                    // Review windows are told to update their shown items only after the list has
                    // been rebuilt.
                    del.NotifyUpdateReviewWnd();
                   
                }
            }
            // Only the old vertical offset is restored, and the horizontal position is forced to
            // 0.
            if (lastVisibleRect != CGRect.Empty)
            {
                //以前表示していた位置にスクロール
                ctmListView.ScrollPoint(new CGPoint(.0f, lastVisibleRect.Y));
            }
        }
        /// <summary>
        /// AbortModal is what ends the RunModalForWindow call in UpdateDisplayItems. After that,
        /// SafeItems is rebuilt from the new items and the top toolbar re-evaluates which buttons
        /// are enabled.
        /// </summary>
        void HandleFinishProgressMakeCtmListViewItem(object sender, EventArgs e)
        {
            NSApplication.SharedApplication.AbortModal();

            // リストにNSTableCellViewを貼らない事で、20倍以上列挙できたが、
            // リネームで再描画が行われる等、色々動作が変わってしまった為、
            // 「プロパティ変更時に都度再描画しない」とういう要望に添う為、
            // 別型登録しておいて、全部消したり追加したりしやすくした(毎回どこかで落ちていた・・・)。
            ctmListView.CreateSafeItems();

            frmToolStripTop.UpdateEnabled(this);
        }

        /// <summary>
        /// Turns each flag set in m_displayExt into glob patterns and lists matching files in the
        /// folder's top level only. Both all-lowercase and all-uppercase patterns are listed, so a
        /// mixed-case extension such as ".Jpg" matches neither. Results are grouped in pattern
        /// order: AVI, JPEG, TIFF, DNG, X3F, then X3I.
        /// </summary>
        private List<string> getSelectDirFileList(string path)
        {
            List<string> extArray = new List<string>();

            if ((m_displayExt & DISPLAY_EXT.AVI) == DISPLAY_EXT.AVI)
            {
                extArray.Add("*.avi");
                extArray.Add("*.AVI");
            }
            if ((m_displayExt & DISPLAY_EXT.JPG) == DISPLAY_EXT.JPG)
            {
                extArray.Add("*.jpeg");
                extArray.Add("*.jpg");
                extArray.Add("*.jpe");
                extArray.Add("*.JPEG");
                extArray.Add("*.JPG");
                extArray.Add("*.JPE");
            }
            if ((m_displayExt & DISPLAY_EXT.TIF) == DISPLAY_EXT.TIF)
            {
                extArray.Add("*.tif");
                extArray.Add("*.tiff");
                extArray.Add("*.TIF");
                extArray.Add("*.TIFF");
            }
            if ((m_displayExt & DISPLAY_EXT.DNG) == DISPLAY_EXT.DNG)
            {
                extArray.Add("*.dng");
                extArray.Add("*.DNG");
            }
            if ((m_displayExt & DISPLAY_EXT.X3F) == DISPLAY_EXT.X3F)
            {
                extArray.Add("*.x3f");
                extArray.Add("*.X3F");
            }
            if ((m_displayExt & DISPLAY_EXT.X3I) == DISPLAY_EXT.X3I)
            {
                extArray.Add("*.x3i");
                extArray.Add("*.X3I");
            }

            List<string> files = new List<string>();
            foreach (string ext in extArray)
            {
                try
                {
                    foreach (string file in Directory.GetFiles(path, ext))
                    {
                        FileInfo info = new FileInfo(file);
                        // Zero-length files are left out of the list.
                        if (info.Length != 0)
                        {
                            files.Add(file);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception while listing one pattern stops the scan. The files found for
                    // earlier patterns are returned and the remaining patterns are not tried.
                    Console.WriteLine(" Access denied path:" + path);
                    return files;
                }
            }

            return files;
        }

        public void UpdateListViewThumbnail()
        {
            // Takes the same lock as renameFile so a rebuild of the thumbnail cache does not
            // overlap a rename.
            lock (SyncObjectTree0)
            {
                ctmListView.thumbnailCacheRebuild();
            }
        }

        /// <summary>
        /// AppKit calls this before showing a menu item, and the returned value enables or disables
        /// it. The result starts as true. DisableItemIfNeeded can turn it off first. Otherwise
        /// actions registered in the delegate's menu table are checked here, and unregistered
        /// actions go to the X3I edit window, the zoom rules or the active review window. Every
        /// path ends in UpdateTitleStringFromState with the final result.
        /// </summary>
        [Export("validateMenuItem:")]
        public bool ValidateMenuItem(NSObject item)
        {
            Boolean result;
            var appdel = (AppDelegate)NSApplication.SharedApplication.Delegate;

            var menuItem = item as NSMenuItem;
            Console.WriteLine("Main.ValidateMenuItem() --- in [" + menuItem.Title + "]");

            result = true;
            if (appdel.DisableItemIfNeeded(ref menuItem) == false)
            {
                // アップデートが実行中なのでアイテムを無効にする
                result = false;
            }
            else
            {
                // A table entry must provide a list check, a tree check, or an action handled by
                // one of the branches below. Any other registered action reaches the exception.
                MenuEnableItemMain Main = appdel.MenuEnableTable.GetMenuEnableMainSelector(menuItem.Action);
                if (Main != null)
                {
                    //Mainメニュー
                    if (Main.DelegateMainMenuCheck != null)
                    {
                        result = Main.DelegateMainMenuCheck(ctmListView, LoupeLockActive);
                    }
                    else if (Main.DelegateTreeCheck != null)
                    {
                        result = Main.DelegateTreeCheck(frmTreeView, LoupeLockActive);
                    }
                    else if (menuItem.Action == new Selector("NewDocument:"))
                    {
                        // frameWndOpenFlg becomes 1 when the first frame-check slot holds a form.
                        // openFileCount_sep becomes 1 only when exactly one review window is open
                        // and its item is x3i. Both are passed to the enable check together with
                        // the review window count.
                        int frameWndOpenFlg = 0;
                        int openFileCount_sep = 0;
                        if(MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm!=null){
                            frameWndOpenFlg=1;
                        }
                        if (appdel.ReviewWindowCount == 1 &&
                            appdel.GetTopReviewWindowController().Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.x3i)
                        {
                            openFileCount_sep = 1;
                        }

                        result = FuncMenuEnable.IsMainFileOpenNew_SEPARATE(ctmListView, LoupeLockActive, (int)appdel.ReviewWindowCount, openFileCount_sep, frameWndOpenFlg);
                    }
                    else if (menuItem.Action == new Selector("NewXEDocument:"))
                    {
                        result = FuncMenuEnable.IsMainFileOpenFrameCheck(ctmListView, LoupeLockActive, (int)appdel.ReviewWindowCount);
                    }
                    else if (menuItem.Action == new Selector("copy:"))
                    {
                        result = false;
                        // Copy depends on the first responder: the list view is checked first, and
                        // the tree is checked only when the list check gave false.
                        if (ctmListView.ClassHandle.Equals(Window.FirstResponder.ClassHandle))
                        {
                            result = FuncMenuEnable.IsMainEditCopy(ctmListView, LoupeLockActive);
                        }
                        if (!result)
                        {
                            if (frmTreeView.ClassHandle.Equals(Window.FirstResponder.ClassHandle))
                            {
                                result = FuncMenuEnable.IsMainTreeCopy(frmTreeView, LoupeLockActive);
                            }
                        }
                    }
                    else if (menuItem.Action == new Selector("cut:"))
                    {
                        // Works like copy: the list view is checked first, and the tree only when
                        // the list check gave false. The check compares Objective-C classes
                        // (ClassHandle), not instances, so any first responder of the same class
                        // counts as a match.
                        result = false;
                        if (ctmListView.ClassHandle.Equals(Window.FirstResponder.ClassHandle))
                        {
                            result = FuncMenuEnable.IsMainEditCut(ctmListView, LoupeLockActive);
                        }
                        if (!result)
                        {
                            if (frmTreeView.ClassHandle.Equals(Window.FirstResponder.ClassHandle))
                            {
                                result = FuncMenuEnable.IsMainTreeCut(frmTreeView, LoupeLockActive);
                            }
                        }
                    }
                    else if (menuItem.Action == new Selector("paste:"))
                    {
                        // Paste is allowed only while the list or the tree has focus, and in both
                        // cases the tree's paste rule decides, with CtmIsPasteState as the
                        // callback.
                        result = false;
                        if (ctmListView.ClassHandle.Equals(Window.FirstResponder.ClassHandle) ||
                            frmTreeView.ClassHandle.Equals(Window.FirstResponder.ClassHandle))
                        {
                            result = FuncMenuEnable.IsMainTreePaste_SEPAREATE(frmTreeView, LoupeLockActive, new FuncMenuEnable.DelegateCkFunc1(this.CtmIsPasteState));
                        }
                    }
                    else if (menuItem.Action == new Selector("pasteList:"))
                    {
                        // pasteList and pasteTree skip the first-responder test and only ask their
                        // own view's paste rule.
                        result = FuncMenuEnable.IsMainEditPaste_SEPAREATE(ctmListView, LoupeLockActive, new FuncMenuEnable.DelegateCkFunc1(this.CtmIsPasteState));
                    }
                    else if (menuItem.Action == new Selector("pasteTree:"))
                    {
                        result = FuncMenuEnable.IsMainTreePaste_SEPAREATE(frmTreeView, LoupeLockActive, new FuncMenuEnable.DelegateCkFunc1(this.CtmIsPasteState));
                    }
                    else
                    {
                        //コールバック使用定義漏れ
                        throw new Exception("table define error");
                    }
                }
                else
                {
                    // Reached for actions that are not in the main table. When an X3I edit window
                    // exists, its validator is called instead of the zoom and review window rules
                    // below.
                    X3IEditWindowController xeWindowController = appdel.xeWindowController;
                    if (xeWindowController != null)
                    {
                        xeWindowController.ValidateMenuItem(item);
                    }
                    else
                    {
                        // The zoom commands are disabled while loupe lock is active or when the
                        // picture box has no image. Otherwise they stay enabled.
                        if (menuItem.Action == new Selector("pictBoxSameSize:") ||
                            menuItem.Action == new Selector("pictBoxZoom0500:") ||
                            menuItem.Action == new Selector("pictBoxZoom0250:") ||
                            menuItem.Action == new Selector("pictBoxZoom0125:") ||
                            menuItem.Action == new Selector("pictBoxFitIn:"))
                        {
                            if (LoupeLockActive ||
                                pictureBoxMwController.Image == null)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            // Other actions are decided by the active review window. With none
                            // open, the result stays true.
                            ReviewWindowController targetWindowController = appdel.GetActiveReveiwWindow();

                            if (targetWindowController != null)
                            {
                                result = targetWindowController.ValidateMenuItem(item);
                            }
                        }
                    }
                }
            }

            appdel.UpdateTitleStringFromState(ref menuItem, result);
            return result;
        }

        /// <summary>
        /// Returns true only when the user accepted the prompt and the download dialog was shown.
        /// If the stored version under the update preference key equals downAppVersion, the method
        /// returns false without asking.
        /// </summary>
        public bool showAppUpdateDialog()
        {
            bool wasDownloading = false;
            string strOldVersion = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/BRIRERELUpdate");
            if (strOldVersion != null)
            {
                if (strOldVersion.Equals(downAppVersion))
                {
                    return wasDownloading;
                }
            }
            MessageBoxDialogWarningSingular alert = new MessageBoxDialogWarningSingular("", "E_STR_MSGDLG_SPPUD_REQUEST");
            // RunModal returning 0 counts as acceptance. Any other result skips the download
            // dialog.
            if ((int)alert.RunModal("E_STR_CAUTIONDLG_NODISPLAY_MSG_CURRENT") == 0)
            {
                // UDパッチ適用ダイアログ
                AppDelegate appdelegate = (AppDelegate)NSApplication.SharedApplication.Delegate;
                appdelegate.ShowSWDownloadDialog();
                wasDownloading = true;
            }
            // When the "don't show" checkbox is ticked, downAppVersion is saved whatever button
            // was pressed, so the prompt is suppressed for that same version. A newer
            // downAppVersion shows it again.
            if (alert.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On)
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/BRIRERELUpdate", downAppVersion, true);
            }
            return wasDownloading;
        }

        /// <summary>
        /// With the auto-update preference set to "1", the lens data download starts at once
        /// without a prompt. Otherwise the prompt is skipped when the stored lens version equals
        /// downLensVersion.
        /// </summary>
        public void showLensUpdateDialog(DownloadManager downloadManager)
        {
            string strLensAutoUpdate = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/LensAutoUpdate");
            if (strLensAutoUpdate != null)
            {
                if (strLensAutoUpdate.Equals("1"))
                {
                    downloadManager.startFileDownloadLpdUpdZipAuto(); //レンズ初期データを更新する
                    return;
                }
            }

            string strOldVersion = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/LensUpdate");
            if (strOldVersion != null)
            {
                if (strOldVersion.Equals(downLensVersion))
                {
                    return;
                }
            }
            // 新しいレンズ初期データ確認
            DialogResult result = DialogResult.Cancel;
            MessageBoxDialogWarningSingular alert = new MessageBoxDialogWarningSingular("", "E_STR_MSGDLG_LDUD_REQUEST");
            // The alert offers an auto-update choice besides the normal answer. A result of 0
            // downloads once. DialogResult.All downloads and also stores "1" so later calls take
            // the auto path above.
            result = alert.RunModal("E_STR_CAUTIONDLG_AUTO_UPDATE", "E_STR_CAUTIONDLG_NODISPLAY_MSG_CURRENT");
            if ((int)result == 0)
            {
                downloadManager.startFileDownloadLpdUpdZipAuto(); //レンズ初期データを更新する
            }
            else if (result == DialogResult.All)
            {
                // 自動更新再度しない場合、設定に登録する
                downloadManager.startFileDownloadLpdUpdZipAuto(); //レンズ初期データを更新する
                PreferenceManager.setSPhotoproXMLFileValue("Preference/LensAutoUpdate", "1", true);
            }
            // As in the app prompt, a ticked checkbox saves downLensVersion whatever the answer
            // was, and the alert is disposed afterwards.
            if (alert.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On)
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/LensUpdate", downLensVersion, true);
            }
            alert.Dispose();
        }

        /// <summary>
        /// Applies saved preferences to the main window in a fixed order: adjust palettes, window
        /// frame, update state, toolbar types and icon sizes, thumbnail visibility, layout for the
        /// icon size, filters and sort, splitter limits, thumbnail size, info display, and finally
        /// the file conversion client channel.
        /// </summary>
        private void openPreference()
        {
            ReviewWindowController.CreateAdjustPalette();
            ReviewWindowController.CreateAdjustPalettePanel();
            // setting window position 
            CGRect rect = new CGRect(MainWindowPreference.iWindowLeft, MainWindowPreference.iWindowTop, MainWindowPreference.iWindowRight, MainWindowPreference.iWindowBottom);
            // CGRect's constructor reads its four arguments as x, y, width and height, so
            // iWindowRight and iWindowBottom are used as the width and height. Zoom is applied
            // afterwards only when the window was saved maximized.
            this.Window.SetFrame(rect, false);
            if (MainWindowPreference.bMaxSize)
            {
                this.Window.Zoom(this);
            }
            // All three update states start as LATEST, and the top toolbar's update mode is taken
            // from the combined one.
            m_update = DownloadManager.UPDATE_APP.LATEST;
            m_lens = DownloadManager.UPDATE_APP.LATEST;
            m_updateAndLens = DownloadManager.UPDATE_APP.LATEST;
            frmToolStripTop.UpdateMode = m_updateAndLens;
            frmToolStripTop.IconSize = CommonPreference.eCharIconSize;
            frmToolStripTop.Type = CtmToolStrip.TYPES.MAINTOP;
            frmToolStripBottom.IconSize = CommonPreference.eCharIconSize;
            frmToolStripBottom.Type = CtmToolStrip.TYPES.MAINBOTTOM;

            /*Disp Thumbnail*/
            HandleToggleDispThumb(MainWindowPreference.eDispThumbStatus);

            //BUttonAreaがX3Pのアイコンサイズにより変わってしまうのでここで調整する

            CGRect topFrame = frmToolStripTop.Frame;
            CGRect splitterFrame = splitter.Frame;
            CGRect bottomFrame = frmToolStripBottom.Frame;
            // MID stretches the toolbars to 59 points and LARGE to 67, while NORMAL leaves them
            // unchanged. sa is the height difference. The top strip grows by sa and moves down by
            // sa, so its top edge stays put. The bottom strip grows by the same sa. The splitter
            // then fills the gap between them.
            switch (CommonPreference.eCharIconSize)
            {
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                    {
                        var sa = 59.0f - topFrame.Height;
                        var toolStripFrame = topFrame;
                        toolStripFrame.Height += sa;
                        toolStripFrame.Y -= sa;
                        frmToolStripTop.Frame = toolStripFrame;
                        //Bottomを下げて
                         sa = 59.0f - topFrame.Height;
                        var bottomStripFrame = bottomFrame;
                        bottomStripFrame.Height += sa;
                        frmToolStripBottom.Frame = bottomStripFrame;
                        //splitter調整
                        var splitFrame = splitterFrame;
                         // Worked numbers with a top strip at Y 500 and height 45, and a bottom
                         // strip of height 30 under MID: sa is 14, the top strip moves to Y 486
                         // with height 59, and the bottom strip becomes 44 high. The splitter gets
                         // Y 44 and height 486 - 44 = 442. Note that splitterFrame, not
                         // splitFrame, is the copy that is edited and assigned.
                         splitterFrame.Height = frmToolStripTop.Frame.Y - frmToolStripBottom.Frame.Height;
                        splitterFrame.Y = frmToolStripBottom.Frame.Height;
                        splitter.Frame = splitterFrame;
                        break;
                    }
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    {
                        var sa = 67.0f - topFrame.Height;
                        var toolStripFrame = topFrame;
                        toolStripFrame.Height += sa;
                        toolStripFrame.Y -= sa;
                        frmToolStripTop.Frame = toolStripFrame;
                        //Bottomを下げて
                        sa = 67.0f - topFrame.Height;
                        var bottomStripFrame = bottomFrame;
                        bottomStripFrame.Height += sa;
                        frmToolStripBottom.Frame = bottomStripFrame;
                        //splitter調整
                        var splitFrame = splitterFrame;
                        splitterFrame.Height = frmToolStripTop.Frame.Y - frmToolStripBottom.Frame.Height;
                        splitterFrame.Y = frmToolStripBottom.Frame.Height;
                        splitter.Frame = splitterFrame;
                        break;
                    }
                case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                    {
                        break;
                    }
            }
            // The inner split contents are laid out only after the strip and splitter frames have
            // been adjusted for the icon size.
            SetupInnerSplitContents(CommonPreference.eCharIconSize);

            /*MainThumb*/
            m_displayExt = FormatFilter2DisplayExt(MainWindowPreference.eFormatFilter);
            m_displayProp = StateFilter2DisplayProp(MainWindowPreference.eStateFilter);
            m_displayOrder = SortMode2DisplayOrder(MainWindowPreference.eSortMode);
            m_orderReverse = MainWindowPreference.bSortInvert ? SortOrder.Desc : SortOrder.Asc;
            // Folder Window resize
            int iPosition = MainWindowPreference.iFolderWidth;
            splitter.SetPositionOfDivider(iPosition, 0); /* 初回呼出時にsetSplitterPosition動作する為、リサイズ抑制すると幅が変わらなくなってしまう */
            // The divider limits are a 285-point minimum and two thirds of the window width as
            // measured now, after the frame and zoom were applied. For example, a width of 1440
            // gives a maximum of 960.
            splitter.m_fMinPoint = 285; // under X3POpener1.5:275 Issue
            splitter.m_fMaxPoint = Window.Frame.Width / 3 * 2;
            // thumbnail size
            int ipos = MainWindowPreference.iThumbSize;
            var stSlider = frmToolStripBottom.Slider();
            // The saved size is a step index. The step is (Max - Min) / 19 using integer division,
            // and the value is Min + step * index. Example: Min 50 and Max 240 give a step of 10,
            // so index 5 gives 100 and index 19 gives 240. When the range is not divisible by 19,
            // the top index falls short of Max.
            stSlider.IntValue = (int)stSlider.MinValue + ((int)(stSlider.MaxValue - stSlider.MinValue) / 19) * ipos;
            UpdateThumbnailSize(stSlider.IntValue);
            // Display mode
            if (MainWindowPreference.bThumbWithInfo)
            {
                // The info display mode is switched on only when the preference asks for
                // thumbnails with info. Otherwise the current mode is kept.
                displayMode(this);
            }

            // The file conversion client channel is created last, after all layout and filter
            // state has been restored.
            BusinessLogic.createFileConvClientChannel();
        }
    }
}
