/*
 * Routes UI events between the main window controller, a stack of review windows kept in
 * reviewWindows, the photo info dialog and the edit window. The last entry of reviewWindows is
 * treated as the top window: OnActivateWindow moves an activated review window to the end of the
 * list, and menu titles, key-window checks, zoom and loupe changes all read that last entry. The
 * photo info dialog lives in _photoInfoDialogController, which showPhotoDialog creates and
 * FinishPhotoInfoPanel clears, so it is refreshed from whichever window becomes active. Closing
 * goes through closeReviewWindow, which asks the window for confirmation, clears its management
 * slot, removes it from the list and refreshes the main window. Unreadable files are retried once
 * after a one-second wait before a review window is reopened.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Collections.Generic;
using Foundation;
using UIKit;
using CoreGraphics;
using ObjCRuntime;

using SkiaSharp;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Platform;

using LanveNor.Ui.Forms;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Main.MainProcess;
using LanveNor.Common;
using LanveNor.Ui.View;

namespace LanveNor.Ui
{
    public partial class AppDelegate : Microsoft.Maui.MauiUIApplicationDelegate
    {
        //-------------------------------
        //
        // Menu title state

        //-------------------------------
        public void UpdateTitleStringFromState(ref UICommand menuItem, bool bEnabled)
        {
            // resKey holds a resource key and txt4Ctrl the text resolved from it; when the command
            // matches none of the selectors below, txt4Ctrl stays null and the title is left
            // unchanged.
            string resKey = "";
            StringTxtData? txt4Ctrl = null;
            // Each branch matches the command's action against a selector built from its action
            // name; only the first matching branch runs.
            if (menuItem.Action == new Selector("toggleDisplayLoupe:"))
            {
                // The state is read from the last review window, the top one, so a review window
                // must exist when this command is validated. The title names the action a click
                // will perform: while the loupe is shown the OFF key is used, otherwise the ON
                // key.
                if (reviewWindows[reviewWindows.Count - 1].Controller.IsDisplayLoupe)
                {
                    resKey = "E_STR_REVMENU_DISP_LOUPE_OFF";
                }
                else
                {
                    resKey = "E_STR_REVMENU_DISP_LOUPE_ON";
                }
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("toggleDisplayRuler:"))
            {
                // Same rule for the ruler: shown gives the OFF title, hidden gives the ON title.
                if (reviewWindows[reviewWindows.Count - 1].Controller.IsDisplayRuler)
                {
                    resKey = "E_STR_REVMENU_DISP_RULER_OFF";
                }
                else
                {
                    resKey = "E_STR_REVMENU_DISP_RULER_ON";
                }
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("toggleDisplayWarning:"))
            {
                // Same rule for the warning display of the top review window.
                if (reviewWindows[reviewWindows.Count - 1].Controller.IsDisplayWarning)
                {
                    resKey = "E_STR_REVMENU_ADJUST_WARN_OFF";
                }
                else
                {
                    resKey = "E_STR_REVMENU_ADJUST_WARN_ON";
                }
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("toggleShowHideAdjustPanel:"))
            {
                // Same rule for the adjust panel of the top review window.
                if (reviewWindows[reviewWindows.Count - 1].Controller.IsShowAdjustPanel)
                {
                    resKey = "E_STR_REVMENU_ADJUST_ADJPAL_OFF";
                }
                else
                {
                    resKey = "E_STR_REVMENU_ADJUST_ADJPAL_ON";
                }
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("toggleShowHideGuidePanel:"))
            {
                // Same rule for the guide panel of the top review window.
                if (reviewWindows[reviewWindows.Count - 1].Controller.IsShowGuidePanel)
                {
                    resKey = "E_STR_REVMENU_ADJUST_DGUIDE_OFF";
                }
                else
                {
                    resKey = "E_STR_REVMENU_ADJUST_DGUIDE_ON";
                }
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("lockFiles:"))
            {
                // Unlike the review toggles, the Lock, Mark and Mono titles come from the main
                // window's list view state and the bEnabled flag, resolved by BusinessLogicMenu.
                resKey = BusinessLogicMenu.EditMenuCkStatusTitle
                            (mainWindowController.refCtmListView
                            , BusinessLogicMenu.enumEditMenuState.Lock
                            , bEnabled
                        );
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("mark:"))
            {
                resKey = BusinessLogicMenu.EditMenuCkStatusTitle
                            (mainWindowController.refCtmListView
                            , BusinessLogicMenu.enumEditMenuState.Mark
                            , bEnabled
                        );
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("mono:"))
            {
                resKey = BusinessLogicMenu.EditMenuCkStatusTitle
                            (mainWindowController.refCtmListView
                            , BusinessLogicMenu.enumEditMenuState.Mono
                            , bEnabled
                        );
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("reviewmark:"))
            {
                resKey = GetReviewMenuTitleMark();
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }
            else if (menuItem.Action == new Selector("reviewLockFiles:"))
            {
                resKey = GetReviewMenuTitleLock();
                txt4Ctrl = Utility.GetStringTxt4Control(resKey);
            }

            // The title is set only when a text was resolved for the key.
            if (txt4Ctrl != null)
            {
                menuItem.Title = txt4Ctrl.Text;
            }
        }

        public void getPreInputImages()
        {
            mainWindowController.getPreInputImages(false);
        }

        public void UpdateAppStatus()
        {
            mainWindowController.updateAppStatus();
        }
        public void UpdateReviewWindowStatus(DownloadManager.UPDATE_APP _mode)
        {
            // Walks from the top (last) review window down to the first, skipping null entries and
            // entries without a controller, so every live controller gets the same update mode.
            for (int cnt = reviewWindows.Count - 1; cnt >= 0; cnt--)
            {
                if (reviewWindows[cnt] != null && reviewWindows[cnt].Controller != null)
                {
                    reviewWindows[cnt].Controller.updateBtnStatus(_mode);
                }
            }
        }

        public void ShowSWDownloadDialog()
        {
            // The update URL comes from the preference XML; when no value is returned, nothing is
            // opened, otherwise the system opens the URL in its default handler.
            string url = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/UpdateURL");
            if (url != null)
            {
                NSUrl str = new NSUrl(url);
                UIApplication.SharedApplication.OpenUrl(str);
            }
        }
        //-------------------------------
        //
        // Window configuration

        //-------------------------------
        [Action("OnCloseMainWindow:")]
        private void OnCloseWindow(NSNotification notification)
        {

        }

        //-------------------------------
        //
        // Connect from main window

        //-------------------------------

        public void fromMainRotateR(CtmListViewItem? mitem)
        {
            if (mitem != null)
            {
                // Collects the review windows showing the same file as the main list item; the
                // first window in that list receives bFirst true and every later one receives
                // false.
                List<ReviewWindow> l = GetSameFileReveiwWindow(mitem);
                if (l != null)
                {
                    int cnt = 0;
                    foreach (ReviewWindow rv in l)
                    {
                        bool bFirst = (cnt == 0);
                        rv.FromMainRotateR(bFirst);
                        ++cnt;
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of fromMainRotateR for left rotation, with the same first-window flag.
        /// </summary>
        public void fromMainRotateL(CtmListViewItem? mitem)
        {
            if (mitem != null)
            {
                List<ReviewWindow> l = GetSameFileReveiwWindow(mitem);
                int cnt = 0;
                if (l != null)
                {
                    foreach (ReviewWindow rv in l)
                    {
                        bool bFirst = (cnt == 0);
                        rv.FromMainRotateL(bFirst);
                        ++cnt;
                    }
                }
            }
        }

        //-------------------------------
        //
        //  Get menu title from Review Adjust menu

        //-------------------------------
        public string GetReviewMenuTitleLock()
        {
            return null;
        }
        public string GetReviewMenuTitleMark()
        {
            return null;
        }

        public void HandleFinishFromModalWindow(object sender, EventArgs e)
        {
        }



        public void SaveDocumentByRotate(CtmListViewItem item, SKImage notRotatedImage, FileIOUtility.RotateFlipType rotateFlipType, bool bReviewWindow)
        {
            _ = AdjustPreference.eJT_FilterMode;
        }


        private static void HandleFinishProgressDialog(object sender, EventArgs e)
        {
        }



        // if main window is launched but main window is hidden
        public void refreshMainCtmListView()
        {
            // Refreshes the main list view even while the main window is hidden.
            mainWindowController.refCtmListView.Refresh();
        }

        //just after main window is shown
        public void updateApp_1st()
        {
            // The flag is set before appAndLensUpdate_1st is called, so a second call made while
            // the update is still running sees it already set and does nothing; the update
            // therefore runs at most once per controller.
            if (!mainWindowController.isAppAndLensUpdate_1st)
            {
                mainWindowController.isAppAndLensUpdate_1st = true;
                mainWindowController.appAndLensUpdate_1st();
            }
        }


        /// <summary>
        /// Finds the first review window whose item has the given file name and reopens its item in
        /// the given filter mode, passing the window's position in reviewWindows.
        /// </summary>
        public void ReloadReviewWindowSameFile(string fileName, Common.BusinessLogic.emumFileLoadFilterMode eFileLoadFilterMode)
        {
            // No review opened
            if (reviewWindows.Count <= 0)
            {
                // With no review windows open there is nothing to reload.
                return;
            }

            ReviewWindow? reviewWindow = null;
            int rwindex = -1;
            for (int i = 0; i < reviewWindows.Count; i++)
            {
                var rw = reviewWindows[i].Controller;
                {
                    // The comparison is exact string equality, and the loop stops at the first
                    // match, so later windows on the same file are not reloaded here.
                    if (rw.Item.FileName == fileName)
                    {
                        reviewWindow = rw;
                        rwindex = i;
                        break;
                    }
                }
            }
            if(reviewWindow != null)
            {

                // When the file cannot be read yet, the method waits one second and checks once
                // more; if it is still unreadable, the reload is dropped. The sleep blocks the
                // calling thread for that second.
                if (Common.BusinessLogic.canReadFile(reviewWindow.Item))
                {
                    OpenDocumentItem(reviewWindow.Item, eFileLoadFilterMode, rwindex);
                }

                else
                {
                    LanveNorUtility.Log("***** reload by ReloadReviewWindowSameFile() still failed. So wait 1sec and retry", false);
                    Thread.Sleep(1000);
                    if (Common.BusinessLogic.canReadFile(reviewWindow.Item))
                    {
                        OpenDocumentItem(reviewWindow.Item, eFileLoadFilterMode, rwindex);
                    }

                }

            }

        }

        //-------------------------------
        //
        // Photo info dialog

        //-------------------------------
        public void UpdatePhotoInfoPanel(bool bReviewWindow)
        {
            // Runs only while the info dialog is open. It is fed either the active review window's
            // item or every item selected in the main window, and it can receive an empty list
            // when neither has anything.
            if (_photoInfoDialogController != null)
            {
                List<CtmListViewItem> l = new List<CtmListViewItem>();
                if(bReviewWindow)
                {
                    ReviewWindow? reviewWindow = GetActiveReveiwWindow();
                    if (reviewWindow != null)
                    {
                        l.Add(reviewWindow.Item);
                    }
                }
                else
                {
                    foreach (var item in mainWindowController.SelectedItems)
                    {
                        l.Add(item);
                    }
                }
                _photoInfoDialogController.SetPhotoInfoFile(l);
            }
        }


        /// <summary>
        /// Edit-window variant: only the first selected item of the edit window's list is shown.
        /// </summary>
        public void UpdatePhotoInfoPanelXE()
        {
            if (_photoInfoDialogController != null)
            {
                List<CtmListViewItem> l = new List<CtmListViewItem>();
                // Checking the count avoids indexing an empty selection; in that case an empty
                // list is still passed to the dialog.
                if (xeWindow.refCtmListView.SelectedItems.Count != 0)
                {
                    l.Add(xeWindow.refCtmListView.SelectedItems[0]);
                }
                _photoInfoDialogController.SetPhotoInfoFile(l);
            }
        }

        public void UpdateAllWindowItemInfo()
        {
            mainWindowController.UpdateMainItemInfo();
        }

        public void UpdateReviewWindowRotate(CtmListViewItem item, ReviewWindow.enumRotateActionType eRotateActionType)
        {
            mainWindowController.UpdateReviewWindowRotate(item, eRotateActionType);
        }



        public void FinishPhotoInfoPanel(object sender, EventArgs e)
        {
            // Subscribed to the dialog's Finish event in showPhotoDialog; clearing the field lets
            // the next showPhotoDialog call create a fresh dialog.
            _photoInfoDialogController = null;
        }


        [Action("showInfoPanel:")]
        public void ShowInfoPanel(NSObject sender)
        {
            // The item source depends on the sender: a MauiView hosting a ReviewWindow selects the
            // review path, and any other sender selects the main window's selection.
            List<CtmListViewItem> l = new List<CtmListViewItem>();
            ReviewWindow? activeReveiwWindow = null;
            Microsoft.Maui.Platform.MauiView? mauiview = sender as Microsoft.Maui.Platform.MauiView;
            if (mauiview != null)
            {
                // Review Windowなら区別する必要あり
                activeReveiwWindow = mauiview.View as ReviewWindow;
            }
            if(activeReveiwWindow != null)
            {
                // ItemCount == 0なら"info"メニュー無視、しかし、変えられるように事前対応
                ReviewWindow? reviewWindow = GetActiveReveiwWindow();
                // The item comes from GetActiveReveiwWindow, not from the sender's window itself.
                if (reviewWindow != null)
                {
                    l.Add(reviewWindow.Item);
                }
            }
            else
            {
                foreach (var item in mainWindowController.SelectedItems)
                {
                    l.Add(item);
                }
            }
            // Because showPhotoDialog toggles the dialog, invoking this command while the dialog
            // is visible closes it, and the list built above is then unused.
            showPhotoDialog(l);
        }

        //*** SHOW PICTURE INFO
        void showPhotoDialog(List<CtmListViewItem> items)
        {
            // Works as a toggle. With no dialog it creates one from the items, hooks Finish and
            // the window's handler change, and opens a new application window. With a dialog
            // already present it cancels the dialog only when its native window is visible.
            if (_photoInfoDialogController == null)
            {
                _photoInfoDialogController = new PhotoInfoDialog(items);
                _photoInfoDialogController.Finish += FinishPhotoInfoPanel;

                photoInfoDialogWindow = new Microsoft.Maui.Controls.Window(_photoInfoDialogController);
                // The dialog's WindowHandlerChanged runs once the window's platform handler is
                // attached, which the native UIWindow lookups in this class depend on.
                photoInfoDialogWindow.HandlerChanged += _photoInfoDialogController.WindowHandlerChanged;
                Microsoft.Maui.Controls.Application.Current.OpenWindow(photoInfoDialogWindow);
            }
            else
            {
                
                // Null-conditional access means a window whose handler is not yet attached yields
                // null, and the existing dialog is then left as it is.
                var platformView = photoInfoDialogWindow?.Handler?.PlatformView;
                UIWindow window = platformView as UIWindow;
                if (window != null && MacOSUtilsMgr.IsWindowVisible(window))
                {
                    _photoInfoDialogController.dialogCancel(this, null);
                }
            }
        }

        /// <summary>
        /// false hides the dialog's native window; true makes it the key window and shows it.
        /// </summary>
        public void SetPhotoInfoDialogLevel(bool bFloating)
        {
            if (_photoInfoDialogController != null)
            {
                var pf = _photoInfoDialogController.Window.Handler.PlatformView;
                UIWindow window = pf as UIWindow;
                if (!bFloating)
                {
                    window.Hidden = true;
                }
                else
                {
                    if (window != null)
                    {
                        window.MakeKeyAndVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Only the index equal to newIndex is acted on, so a negative index or one past the end of
        /// SafeItems opens nothing. The item opens in PRE_REVIEW mode with -1 as the window
        /// position.
        /// </summary>
        public void RequestMoveListViewItem(int newIndex)
        {
            bool bRet = false;
            for (int i = 0; i < mainWindowController.SafeItems.Count; i++)
            {
                if (i == newIndex)
                {

                    var item = mainWindowController.SafeItems[i];
                    if(Common.BusinessLogic.canReadFile(item))
                    {
                        bRet = OpenDocumentItem(item, Common.BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW, -1);
                    }
                    else
                    {
                        // Same one-time retry as ReloadReviewWindowSameFile: wait a second, check
                        // readability again, and give up silently if it still fails.
                        LanveNorUtility.Log("***** reload by RequestMoveListViewItem() still failed. So wait 1sec and retry", false);
                        Thread.Sleep(1000);
                        if (Common.BusinessLogic.canReadFile(item))
                        {
                            bRet = OpenDocumentItem(item, Common.BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW, -1);
                        }
                    }
                }
            }
        }

        public override void ValidateCommand(UICommand anItem)
        {
            // Logs the command title, then lets the main window controller decide the command's
            // state.
            Console.WriteLine("AppDelegate.ValidateCommand() --- in [" + anItem.Title + "]");

            mainWindowController.ValidateMenuItem(anItem);
        }

        public void ActionPreviewPrint()
        {
            ShowPrintDialog(this);
        }

        // up-level from MainProcess

        public void ShowErrMsgIDDialog(LanveNor.Common.E_ErrMsgID errMsgID)
        {
            // getErrMsgList fills msg. With one entry it becomes the caption; with two or more,
            // the first is the caption and the second the message, and any further entries are
            // ignored. An empty list gives an empty caption and message.
            List<string> msg = new List<string>();
            bool justErr = false;
            bool valid = false;
            Utility.getErrMsgList(errMsgID, ref msg, ref justErr, ref valid);
            string caption = "";
            string message = "";
            if (msg.Count == 1)
            {
                caption = msg[0];
            }
            else if (msg.Count >= 2)
            {
                caption = msg[0];
                message = msg[1];
            }
            MessageBoxDialogOK msgBox = new MessageBoxDialogOK(caption, message, null, true);
            // The box runs modally and is disposed right after it returns.
            msgBox.RunModal();
            msgBox.Dispose();
        }

        public void UpdateMainWindowDisplayItemsDelete()
        {
            // PauseFileWatch is raised for the length of the display update and lowered
            // afterwards.
            PauseFileWatch = true;
            mainWindowController.UpdateDisplayItems(false);
            PauseFileWatch = false;
        }
        public void UpdateDisplayItemsIfNeeded(string currentFolder)
        {
            mainWindowController.UpdateDisplayItemsIfNeeded(currentFolder);
        }

        public UIImage GetResourceImage(string fileName)
        {
            // Builds the path as the bundle path, then Contents/Resources/, then the file name;
            // for a file name a.png this gives <bundle>/Contents/Resources/a.png.
            string fullPath = Path.Combine(
                                                Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/"),
                                                fileName
                                                );
            UIImage pict = null;
            try
            {
                pict = new UIImage(fullPath);
            }

            catch (Exception e)
            {
                // A failing load is logged and the method returns null; the caller owns any image
                // it receives.
                Console.WriteLine(e.Message);
            }

            return pict;
        }

        public Microsoft.Maui.Graphics.Size GetResourceImageSize(Microsoft.Maui.Controls.ImageSource imageSource)
        {
            // Only a FileImageSource is resolved; any other image source, or a file that fails to
            // load, gives Size.Zero.
            Microsoft.Maui.Graphics.Size ret = Microsoft.Maui.Graphics.Size.Zero;
            Microsoft.Maui.Controls.FileImageSource fileImageSource = imageSource as Microsoft.Maui.Controls.FileImageSource;
            if (fileImageSource != null)
            {
                UIImage pict = GetResourceImage(fileImageSource.File);
                if (pict != null)
                {
                    // The size is copied from the image before it is disposed, so the native image
                    // is not kept alive.
                    ret = new Microsoft.Maui.Graphics.Size(pict.Size.Width, pict.Size.Height);
                    pict.Dispose(); pict = null;
                }
            }
            return ret;
        }

        public void ReviewAllFiles2Trash(List<string> targets)
        {
            // Forwards the same target list to every review window in list order.
            for (int i = 0; i < reviewWindows.Count; i++)
            {
                reviewWindows[i].Controller.Files2Trash(targets);
            }
        }
        bool IsAppExist()
        {
            // Identifies this process by its process id, bundle identifier and executable path,
            // and lets MacOSUtilsMgr decide whether the app already exists.
            int clientPid = NSProcessInfo.ProcessInfo.ProcessIdentifier;
            string domainName = NSBundle.MainBundle.BundleIdentifier;
            string execPath = NSBundle.MainBundle.ExecutablePath;
            return MacOSUtilsMgr.IsAppExist(clientPid, domainName, execPath);
        }
        bool LaunchExternalApp(CtmListViewItem item)
        {
            NSUrl url = NSUrl.CreateFileUrl("/Applications/QuickTime Player.app", null);
            // The item's file name becomes a file URL that is not a directory; the result is
            // whatever OpenUrl reports.
            NSUrl movieUrl = new NSUrl(item.FileName, false);
            return UIApplication.SharedApplication.OpenUrl(movieUrl);
        }
        /// <summary>
        /// Counts the review windows whose item has exactly this path; it returns 0 when the list
        /// is null or has no match.
        /// </summary>
        public int IsExistReviewWindow(string filePath)
        {
            int cnt = 0;
            if (reviewWindows != null)
            {
                for (int i = reviewWindows.Count - 1; i >= 0; i--)
                {
                    if (reviewWindows[i].Controller.Item.FileName == filePath)
                    {
                        cnt += 1;
                    }
                }
            }
            return cnt;
        }
        public void FuncFileWatch()
        {
            if (reviewWindows.Count >= 1)
            {
                // The controllers are first copied into a separate list, which is then called from
                // the last (top) entry down to the first.
                List<ReviewWindow> l = new List<ReviewWindow>();
                for (int i = 0; i < reviewWindows.Count; i++)
                {
                    ReviewWindow rw = reviewWindows[i].Controller;
                    l.Add(rw);
                }
                for (int i = reviewWindows.Count - 1; i >= 0; i--)
                {
                    l[i].FuncFileWatch();
                }
            }
            if (mainWindowController != null)
            {
                // The main window controller is notified after all review windows.
                mainWindowController.FuncFileWatch();
            }
        }

        public List<CtmListViewItem> GetSafeItems()
        {
            return mainWindowController.SafeItems;
        }

        //---------------------------------------
        //
        //  Review Compare mode info panel event

        //--------------------------------------
        public void ChangedCompareMode(LanveNor.Common.E_IMAGECOMPARE_MODE eImageCompareMode)
        {
            // Forwards the compare mode to the main window's split view when the controller
            // exists.
            if (mainWindowController != null)
            {
                mainWindowController.SetSplitViewForCompareMode(eImageCompareMode);
            }
        }

        //---------------------------------------
        //
        //  Zoom data edit event

        //--------------------------------------
        public void ChangedZoom(LanveNor.Common.E_ZOOM_SIZE eImageZoom)
        {
            if (mainWindowController != null)
            {
                // Forwards the zoom size to the main window's picture box.
                mainWindowController.pictBoxZoomMwCmbBox(eImageZoom);
            }
        }

        public void ChangedZoomRw(LanveNor.Common.E_ZOOM_SIZE eImageZoom)
        {
            // Forwards only when review windows exist and ReviewWindowCount equals
            // NextReviewWindowCount. closeReviewWindow sets m_nextReviewWindowCount to one less
            // than ReviewWindowCount before removing a window, and this check skips forwarding
            // whenever the two counts disagree.
            if (ReviewWindowCount != 0 && ReviewWindowCount == NextReviewWindowCount)
            {
                GetTopReviewWindowController().actionZoomSize(eImageZoom, false);
            }
        }

        public void ChangedLoupeRw(LanveNor.Common.E_LOUPE_SIZE eImageLoupe)
        {
            // Same guard as ChangedZoomRw, applied to the loupe size of the top review window.
            if (ReviewWindowCount != 0 && ReviewWindowCount == NextReviewWindowCount)
            {
                GetTopReviewWindowController().actionLoupeSize(eImageLoupe);
            }
        }

        public void ChangedZoomXw(LanveNor.Common.E_ZOOM_SIZE eImageZoom)
        {
            // Forwards the edit window's zoom only while that window exists.
            if (xeWindow != null)
            {
                xeWindow.pictBoxZoomXwCmbBox(eImageZoom);
            }
        }

        //---------------------------------------
        //
        // Status functions
        //

        //--------------------------------------
        public bool IsMainWindowKeyWindow()
        {
            // Reads the native UIWindow behind the main window's handler and reports whether it is
            // the key window.
            UIWindow window = (mainWindowController.Window.Handler.PlatformView as UIWindow);
            return window.IsKeyWindow;
        }
        public bool IsPhotoInfoKeyWindow()
        {
            bool bRet = false;
            // Without an info dialog the result is false.
            if (_photoInfoDialogController != null) {
                UIWindow window = (_photoInfoDialogController.Window.Handler.PlatformView as UIWindow);
                bRet = window.IsKeyWindow;
            }

            return bRet;

        }

        public bool IsReviewWindowKeyWindow()
        {
            // With no review windows the result is false; otherwise only the top (last) review
            // window is checked.
            if (0 >= reviewWindows.Count)
            {
                return false;
            }
            UIWindow window = (reviewWindows[reviewWindows.Count - 1].Controller.Window.Handler.PlatformView as UIWindow);
            return window.IsKeyWindow;

        }

        //--------------------------------------
        //
        // Close functions
        //
        //--------------------------------------

        private bool closeReviewWindow(ReviewWndInfo rwi)
        {
            // Ask confirmation


            if (!rwi.Controller.WindowShouldClose(rwi.Controller.Window.Handler.PlatformView as NSObject))
            {
                // When the window vetoes the close, nothing is changed and false is returned,
                // which stops the caller's closing loop.
                return false;
            }

            // The next count is lowered before the window leaves the list, so the zoom and loupe
            // forwarding checks see a close in progress.
            m_nextReviewWindowCount = ReviewWindowCount - 1;

            // Mark as deleted
            m_mainProsess.reviewWindowInfoManagement.reviewWindowInfoItemArray[rwi.Controller.ManageNumber - 1].clearReviewWindowInfoItem();

            // Close and release
            reviewWindows.Remove(rwi);
            // When the closing controller recorded itself as the last active one, that reference
            // is cleared.
            if (rwi.Controller.LastActive == rwi.Controller)
            {
                rwi.Controller.LastActive = null;
            }
            rwi.Controller.Close();
            // After the last review window closes, the palettes are forced hidden and the dummy
            // list view's items are disposed and cleared.
            if (reviewWindows.Count == 0)
            {
                LanveNorUtility.Log("call rwi.Controller.ForceShowHidePalettes(false)", false);
                rwi.Controller.ForceShowHidePalettes(false);

                // 最後のReviewPaletteを閉じた後はダミーデータもクリアしておきます
                if (dummyCtmListView != null && dummyCtmListView.Items != null)
                {
                    foreach (var item in dummyCtmListView.Items)
                    {
                        item.Dispose();
                    }
                    dummyCtmListView.Items.Clear();
                }

            }
            // The window info is disposed only after its controller has been closed.
            rwi.Dispose(); rwi = null;

            // The main window's toolbar state and pre-input images are refreshed after every
            // successful close.
            mainWindowController.UpdateToolStripEnabled();

            mainWindowController.getPreInputImages(false);

            return true;
        }

        public bool CloseReviewWindowsXE()
        {

            bool bRet = true;
            // Closes from the top (last) entry down, which keeps i valid as closeReviewWindow
            // removes entries; it stops at the first veto. With no review windows it returns true.
            for (int i = reviewWindows.Count - 1; i >= 0; i--)
            {
                bRet = closeReviewWindow(reviewWindows[i]);
                if (!bRet)
                {
                    break;
                }
            }
            return bRet;
        }
        public bool CloseReviewWindows()
        {
            bool bRet = false;
            // Same loop as CloseReviewWindowsXE, but bRet starts false, so with no review windows
            // this returns false.
            for (int i = reviewWindows.Count - 1; i >= 0; i--)
            {
                bRet = closeReviewWindow(reviewWindows[i]);
                if (!bRet)
                {
                    break;
                }
            }
            return bRet;
        }
        bool confirmCloseReviewWindows()
        {
            // With review windows open, an OK/Cancel caution is shown first; Cancel returns false.
            // Otherwise a second close-review dialog runs before returning true. With no review
            // windows it returns true without any dialog.
            if (reviewWindows.Count > 0)
            {
                MessageBoxDialogOKCancel msg1 = new MessageBoxDialogOKCancel("E_STR_MSGDLG_TITLE_CAUTION", "E_STR_MSGDLG_CLOSE_REVIEW_MSG");
                var result = msg1.RunModal();
                msg1.Dispose();
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                MessageBoxDialogCloseReview msg2 = new MessageBoxDialogCloseReview(this);
                msg2.RunModal();
                msg2.Dispose();
            }
            return true;
        }

        //---------------------------------------
        //
        // Outline view functions
        //-----------------------------------------
        public void TreeSelectionDidChange(NSNotification notification)
        {
            // The tree selection is handled as a single click without sender or arguments, then
            // updateApp_1st runs on the main thread. Its flag keeps the update to the first
            // selection change.
            mainWindowController.HandleTreeSingleClick(null, null);
            LanveNorUtility.Log("end HandleTreeSingleClick", false);

            InvokeOnMainThread(() =>
            {
                updateApp_1st();
            });
        }


        public async void UpdateLensAuto()
        {
            // Status is prepared before the lens download dialog runs modally over the main
            // window.
            mainWindowController.preUpdateStatus();

            var infoController = new LensDownloadingDialog();
            var dlgWnd = new CtmModalWnd(infoController);
            dlgWnd.ParentWnd = mainWindowController.Window;
            var ret = await dlgWnd.RunModal();
            var lensupdateCode = infoController.retCode;

            // The lens status is refreshed only when the dialog reports a lens update code of 0.
            // Because the method is async void, callers cannot await it or observe its exceptions.
            if (infoController.lensupdateCode == 0)
            {
                mainWindowController.updateLensStatus();
            }
        }
        //--------------------------------------
        //
        //  Window activation
        //--------------------------------------


        public bool OnActivateWindow(Microsoft.Maui.Controls.Page keyWindow)
        {
            // The previous top window is kept so that menu replacement can depend on which kind of
            // window was active before. Windows are told apart by their runtime type name.
            prevWindow = topWindow;
            if (keyWindow.GetType().Name == "ReviewWindow")
            {
                topWindow = keyWindow;
                // Each window kind keeps its own last-touched view, which is swapped in as the
                // window becomes active.
                _lastTouchedView = _lastTouchedView4ReviewWindow;
                if (prevWindow != null && prevWindow.GetType().Name == "X3IEditWindow")
                {
                    ReplaceMenuItems4ReviewFromXE();
                }
                else
                {
                    ReplaceMenuItems4Review();
                }

                // When the list is empty, foundAt stays -1. Otherwise the loop leaves it at the
                // match index, or at Count when there is no match. For example, with three windows
                // and no match, foundAt ends at 3, which fails every foundAt < Count check below.
                ReviewWndInfo rwi = null;
                int foundAt = -1;
                if (reviewWindows.Count > 0)
                {
                    for (foundAt = 0; foundAt < reviewWindows.Count; foundAt++)
                    {
                        if (keyWindow == reviewWindows[foundAt].Controller)
                        {
                            rwi = reviewWindows[foundAt];
                            break;
                        }
                    }
                }

                // The top review window is under loupe-locking with loupe view. 
                //Reject to be foreground
                if (foundAt < reviewWindows.Count - 1
                        && reviewWindows[reviewWindows.Count - 1].Controller.IsLoupeLocking)
                {
                    // An activated window below the top (foundAt < Count - 1) is refused while the
                    // top window is loupe-locking: the top window shows its loupe warning, is
                    // brought to the front and made key again, and false is returned. An empty
                    // list cannot reach this, because -1 < -1 is false.
                    reviewWindows[reviewWindows.Count - 1].Controller.DisplayLoupeWarning = true;
                    UIWindow window = reviewWindows[reviewWindows.Count - 1].Controller.Window.Handler.PlatformView as UIWindow;
                    MacOSUtilsMgr.OrderFrontWindow(window);
                    MacOSUtilsMgr.MakeKeyWindow(window);
                    return false;
                }

                // Background review-window is alway changed when main file-list is changed
                // Handle RequestCallback which arrives despite background
                if (m_mainProsess.checkFuncImage())
                {
                    // While checkFuncImage reports a pending process started by a review window,
                    // activation of any other found review window is refused and the processing
                    // window is brought forward instead. Activation of the processing window
                    // itself moves it to the top and returns true early, skipping the retry and
                    // info updates below.
                    ReviewWindow rw = m_mainProsess.oProcessingFrom as ReviewWindow;
                    if (m_mainProsess.oProcessingFrom != null && rw != null)
                    {
                        if (foundAt > -1 && foundAt < reviewWindows.Count && reviewWindows[foundAt].Controller != m_mainProsess.oProcessingFrom)
                        {
                            UIWindow window = rw.Window.Handler?.PlatformView as UIWindow;
                            if (window != null)
                            {
                                MacOSUtilsMgr.OrderFrontWindow(window);
                                MacOSUtilsMgr.MakeKeyWindow(window);
                            }
                            return false;
                        }
                        // Once request process is resolved, make it fromt and return
                        if (foundAt < reviewWindows.Count - 1)
                        {
                            // Removing and re-adding moves the window to the end, the top: with
                            // [A, B, C] and A activated, the list becomes [B, C, A].
                            reviewWindows.Remove(rwi);
                            reviewWindows.Add(rwi);
                        }
                        return true;
                    }

                }

                // i.e. if an another modal window is closed, the foreground review window is trigerred to become front, so call RetryRequestProcess()
                if (foundAt > -1 && foundAt < reviewWindows.Count)
                {
                    // The activated window retries its request process, for example after a modal
                    // window over it has closed.
                    reviewWindows[foundAt].Controller.RetryRequestProcess();
                }

                // Make foreground and view main and palette window as back
                if (foundAt < reviewWindows.Count - 1)
                {
                    // Same reordering as above, so the activated review window becomes the last
                    // entry and the top.
                    reviewWindows.Remove(rwi);
                    reviewWindows.Add(rwi);
                }

                if (rwi != null)
                {
                    // The controller records itself as the last active one, and closeReviewWindow
                    // clears that record when this window closes.
                    rwi.Controller.LastActive = rwi.Controller;

                    //-------------------------------------------------------
                    // Process mode change which is inhibited when not front
                    //-------------------------------------------------------

                    rwi.Controller.IsChangeProcessMode();
                }

                // Update info
                if (_photoInfoDialogController != null && rwi != null)
                {
                    // The open info dialog switches to the activated review window's item.
                    List<CtmListViewItem> l = new List<CtmListViewItem>();
                    l.Add(rwi.Controller.Item);
                    _photoInfoDialogController.SetPhotoInfoFile(l);
                }

                if (reviewWindows.Count > 0 && foundAt > -1 && foundAt < reviewWindows.Count)
                {
                    // The palette dialog's window level is updated only when the activated window
                    // was found in the list.
                    CtmPaletteDialog.UpdateCtmPaletteDialogWndLevel(true);
                }
            }
            else if (keyWindow.GetType().Name == "MainWindow")
            {
                topWindow = keyWindow;
                _lastTouchedView = _lastTouchedView4MainWindow;
                if (prevWindow != null && prevWindow.GetType().Name == "X3IEditWindow")
                {
                    ReplaceMenuItems4MainFromXE();
                }
                else
                {
                    ReplaceMenuItems4Main();
                }

                // The delegate is this AppDelegate; the info panel is refreshed from the main
                // window's selection.
                if (UIApplication.SharedApplication.Delegate is AppDelegate ad)
                {
                    ad.UpdatePhotoInfoPanel(false);
                }
            }
            else if (keyWindow.GetType().Name == "X3IEditWindow")
            {
                topWindow = keyWindow;
                _lastTouchedView = _lastTouchedView4X3IEditWindow;
                if (prevWindow != null && prevWindow.GetType().Name == "ReviewWindow")
                {
                    ReplaceMenuItems4XEFromReview();
                }
                else
                {
                    ReplaceMenuItems4XE();
                }

                if (UIApplication.SharedApplication.Delegate is AppDelegate ad)
                {
                    // The info panel shows the edit window's first selected item.
                    ad.UpdatePhotoInfoPanelXE();
                }
            }
            // If a review-window is trigerred to open, must refresh ADJUST-menu and EDIT-menu x3f-checking
            if (isMenu4Review)
            {
                // menuReview[3] and menuReview[1] must be menus: the direct cast throws otherwise,
                // while the as cast yields null when their first child is not a submenu. Each
                // first child is then re-checked by its confirmer.
                UIMenu menu = ((UIMenu)menuReview[3]).Children[0] as UIMenu;
                ConfirmReviewAdjustMenuX3F(ref menu, null);

                menu = ((UIMenu)menuReview[1]).Children[0] as UIMenu;
                ConfirmReviewEditMenuX3F(ref menu, null);
            }
            // Every path that did not refuse activation ends here with true.
            return true;
        }
    }
}
