/*
 * Maps menu and toolbar action selectors onto the active review window, the main window controller
 * or the secondary window held in xeWindow. Most review handlers fetch the active review window
 * with GetActiveReveiwWindow and do nothing when it returns null. The rating and color-label
 * handlers move the selection from the main list item to the review window's item for the length
 * of a shared rateLFunc or colorFunc call, then move it back. The rotation handlers share
 * PauseFileWatch as a busy flag: the main-window rotations refuse a second press while it is set.
 * They also keep the compare-mode sub item and the xeWindow copy of the same file rotated
 * together.
 */
using CoreGraphics;
using Foundation;
using System;
using System.Net.Mail;
using System.Collections.Concurrent;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.MainManagerProperty;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PictureManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using LanveNor.Common;
using System.Collections.Generic;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.DownloadManager;
using UniformTypeIdentifiers;

namespace LanveNor.Ui
{
    public partial class AppDelegate : MauiUIApplicationDelegate
    {
        /// <summary>
        /// Applies color label value 1 to the image shown in the active review window. If the
        /// review window's item is not selected, the main list item is deselected and the review
        /// item selected while colorFunc runs, then both are put back and thumbnails are refreshed.
        /// When GetCtmListViewMainItem returns null, no swap, restore or refresh takes place.
        /// </summary>
        [Action("reviewColorLabelRed:")]
        public void ReviewColorLabelRed(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                // The swap happens only when the review item is not already selected; otherwise
                // colorFunc runs against the current selection unchanged.
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                // This runs with the review window's item selected, whether it already was or the
                // swap above made it so.
                colorFunc(null, 1);

                // item is non-null only when the swap happened, so this block undoes exactly that
                // swap and nothing else.
                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Same selection swap as ReviewColorLabelRed, passing label value 2 to colorFunc.
        /// </summary>
        [Action("reviewColorLabelYellow:")]
        public void ReviewColorLabelYellow(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                colorFunc(null, 2);

                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Deletes the file shown in the active review window through the main controller.
        /// NotifyUpdateReviewWnd is called only after the awaited deletion completes, so review
        /// windows are told about the change after the file is gone.
        /// </summary>
        [Action("reviewDelete:")]
        public async void ReviewDelete(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                string fileName = window.Item.FileName;
                await mainWindowController.deleteFileFunc(fileName);
                NotifyUpdateReviewWnd();
            }
        }

        /// <summary>
        /// Asks the active review window to lock its file. The thumbnail refresh at the end runs
        /// even when no review window is active.
        /// </summary>
        [Action("reviewLockFiles:")]
        public void ReviewLockFiles(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.lockFileFunc();
            }
            mainWindowController.UpdateListViewThumbnail();
        }

        /// <summary>
        /// Asks the active review window to mark its file; the thumbnail refresh runs whether or
        /// not a review window was found.
        /// </summary>
        [Action("reviewMark:")]
        public void ReviewMark(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.markFileFunc();
            }
            mainWindowController.UpdateListViewThumbnail();
        }

        /// <summary>
        /// Stores the active review window's full-screen state in m_bRevFullScreen, then asks the
        /// shared application delegate to create a new document. It passes sender as a UICommand
        /// (null when sender is some other type) and the review window's item.
        /// </summary>
        [Action("reviewNewDocument:")]
        public void ReviewNewDocument(NSObject sender)
        {
            AppDelegate    baseApp = UIApplication.SharedApplication.Delegate as AppDelegate;
            UICommand      uc      = sender as UICommand;
            ReviewWindow   rwind   = GetActiveReveiwWindow();
            if (rwind != null)
            {
                CtmListViewItem    item       = rwind.Item;
                this.m_bRevFullScreen         = rwind.IsFullScreen;
                baseApp.newDocumentFunc(uc, item);
            }
        }

        /// <summary>
        /// Forwards sender to the active review window's own save.
        /// </summary>
        [Action("reviewSaveDocument:")]
        public void ReviewSaveDocument(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.SaveDocument(sender);
            }
        }

        /// <summary>
        /// Sets rating 0 on the review window's image. It uses the same temporary selection swap as
        /// the color-label handlers, calling rateLFunc in place of colorFunc.
        /// </summary>
        [Action("reviewRate0:")]
        public void ReviewRate0(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                // The second argument is the rating value; ReviewRate0 through ReviewRate5 differ
                // only in this number.
                rateLFunc(null, 0);

                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Rating 1, with the same selection swap and restore as ReviewRate0.
        /// </summary>
        [Action("reviewRate1:")]
        public void ReviewRate1(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                rateLFunc(null, 1);

                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Rating 2, with the same selection swap and restore as ReviewRate0.
        /// </summary>
        [Action("reviewRate2:")]
        public void ReviewRate2(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                rateLFunc(null, 2);

                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Rating 3, with the same selection swap and restore as ReviewRate0.
        /// </summary>
        [Action("reviewRate3:")]
        public void ReviewRate3(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                rateLFunc(null, 3);

                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Rating 4, with the same selection swap and restore as ReviewRate0.
        /// </summary>
        [Action("reviewRate4:")]
        public void ReviewRate4(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                rateLFunc(null, 4);

                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Rating 5, with the same selection swap and restore as ReviewRate0.
        /// </summary>
        [Action("reviewRate5:")]
        public void ReviewRate5(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                CtmListViewItem item = null;
                if (window.Item.Selected == false)
                {
                    item = mainWindowController.GetCtmListViewMainItem();
                    if (item != null)
                    {
                        item.Selected = false;
                        window.Item.Selected = true;
                    }
                }
                rateLFunc(null, 5);

                if (item != null)
                {
                    item.Selected = true;
                    window.Item.Selected = false;
                    mainWindowController.UpdateListViewThumbnail();
                }
            }
        }

        /// <summary>
        /// Rotates left every review window returned by GetSameFileReveiwWindow for the active one.
        /// PauseFileWatch is held true for the whole loop and is cleared afterwards, even when no
        /// review window was active.
        /// </summary>
        [Action("reviewRotateL:")]
        public void ReviewRotateL(NSObject sender)
        {
            PauseFileWatch = true;
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                foreach (var reviewtWindow in this.GetSameFileReveiwWindow(window))
                {
                    // activeWindow is true only for the entry that is the same reference as the
                    // active review window, so each window learns whether it started the rotation.
                    var activeWindow = (reviewtWindow == window);
                    reviewtWindow.LeftRotateFunc(activeWindow);
                }
            }
            PauseFileWatch = false;
        }

        /// <summary>
        /// Right-rotation counterpart of ReviewRotateL, with the same PauseFileWatch bracketing and
        /// active-window flag.
        /// </summary>
        [Action("reviewRotateR:")]
        public void ReviewRotateR(NSObject sender)
        {
            PauseFileWatch = true;
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                foreach (var reviewtWindow in this.GetSameFileReveiwWindow(window))
                {
                    var activeWindow = (reviewtWindow == window);
                    reviewtWindow.RightRotateFunc(activeWindow);
                }
            }
            PauseFileWatch = false;
        }

        /// <summary>
        /// Shows the info panel through the shared application delegate, but only while a review
        /// window is active.
        /// </summary>
        [Action("reviewShowInfoPanel:")]
        public void ReviewShowInfoPanel(NSObject sender)
        {
            AppDelegate baseApp  = UIApplication.SharedApplication.Delegate as AppDelegate;
            ReviewWindow rwind   = GetActiveReveiwWindow();
            if (rwind != null)
            {
                baseApp.ShowInfoPanel(sender);
            }
        }

        /// <summary>
        /// Forwards sender to the active review window's setting handler.
        /// </summary>
        [Action("reviewX3fSetting:")]
        public void ReviewX3fSetting(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.x3fSettingFunc(sender);
            }
        }
        
        /// <summary>
        /// Closes the review window whose controller's platform view is the sender. break stops at
        /// the first match, so at most one window is closed per call. A window whose Handler is
        /// null yields null, which matches no non-null sender.
        /// </summary>
        [Action("closeReviewWindow:")]
        private void OnCloseReviewWindow(NSObject sender)
        {
            for (var i = 0; i < reviewWindows.Count; i++)
            {
                if (sender == (reviewWindows[i].Controller.Handler?.PlatformView as NSObject))
                {
                    closeReviewWindow(reviewWindows[i]);
                    break;
                }
            }
            // This check runs whether or not a window matched, so a call made with no review
            // windows open also returns the main process to its initial surface.
            if (reviewWindows.Count == 0)
            {
                this.m_mainProsess.returnInitialSurface();
            }
            return;
        }

        /// <summary>
        /// Fits the image into the active review window.
        /// </summary>
        [Action("reviewFitIn:")]
        public void reviewFitIn(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.actionFitIn();
            }
        }

        /// <summary>
        /// The five zoom handlers differ only in the E_ZOOM_SIZE member they pass to actionZoomSize
        /// on the active review window.
        /// </summary>
        [Action("reviewZoom0250:")]
        public void reviewZoom0250(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.actionZoomSize(E_ZOOM_SIZE.ZOOM_SIZE_FACTOR_0250);
            }
        }

        [Action("reviewZoom0500:")]
        public void reviewZoom0500(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.actionZoomSize(E_ZOOM_SIZE.ZOOM_SIZE_FACTOR_0500);
            }
        }

        [Action("reviewZoom1000:")]
        public void reviewZoom1000(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.actionZoomSize(E_ZOOM_SIZE.ZOOM_SIZE_FACTOR_1000);
            }
        }

        [Action("reviewZoom2000:")]
        public void reviewZoom2000(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.actionZoomSize(E_ZOOM_SIZE.ZOOM_SIZE_FACTOR_2000);
            }
        }

        [Action("reviewZoom4000:")]
        public void reviewZoom4000(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.actionZoomSize(E_ZOOM_SIZE.ZOOM_SIZE_FACTOR_4000);
            }
        }

        /// <summary>
        /// Applies actionSameSize to the active review window.
        /// </summary>
        [Action("reviewSameSize:")]
        public void reviewSameSize(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.actionSameSize();
            }
        }

        /// <summary>
        /// This handler and the ones after it, up to moveForward, forward sender unchanged to the
        /// same-named method of the active review window and do nothing when there is none.
        /// </summary>
        [Action("toggleDisplayLoupe:")]
        public void ToggleDisplayLoupe(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.ToggleDisplayLoupe(sender);
            }
        }

        [Action("loupeSize:")]
        public void LoupeSize(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.LoupeSize(sender);
            }
        }

        /// <summary>
        /// Only the active review window's ruler is toggled; the delegate fetched here is not read
        /// again.
        /// </summary>
        [Action("toggleDisplayRuler:")]
        public void ToggleDisplayRuler(NSObject sender)
        {
            UIApplicationDelegate appDlg = UIApplication.SharedApplication.Delegate;
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.ToggleDisplayRuler(sender);
            }
        }

        [Action("toggleDisplayWarning:")]
        public void ToggleDisplayWarning(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.ToggleDisplayWarning(sender);
            }
        }

        [Action("toggleShowHideAdjustPanel:")]
        public void ToggleShowHideAdjustPanel(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.ToggleShowHideAdjustPanel(sender);
            }
        }

        [Action("toggleShowHideGuidePanel:")]
        public void ToggleShowHideGuidePanel(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.ToggleShowHideGuidePanel(sender);
            }
        }

        /// <summary>
        /// Moves backward within the active review window.
        /// </summary>
        [Action("moveBackward:")]
        public void MoveBackward(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.MoveBackward(sender);
            }
        }

        /// <summary>
        /// Moves forward within the active review window.
        /// </summary>
        [Action("moveForward:")]
        public void MoveForward(NSObject sender)
        {
            var window = GetActiveReveiwWindow();
            if (window != null)
            {
                window.MoveForward(sender);
            }
        }



        /// <summary>
        /// Rotates the main window's selection left. It disables edit buttons on both windows and,
        /// if PauseFileWatch is already set, logs a message and returns. Otherwise it sets the flag
        /// and rotates the selection. In compare mode it also rotates the sub item and can restore
        /// zoom. It then rotates the xeWindow copy of the same file and finally re-enables the
        /// buttons and clears the flag.
        /// </summary>
        [Action("rotateL:")]
        public async void RotateL(NSObject sender)
        {
            mainWindowController.SetEnableEditButton(false);
            xeWindow?.SetEnableEditButton(false);

            // PauseFileWatch doubles as a busy flag. The message logged here says the press is
            // cancelled because processing is under way.
            if (this.PauseFileWatch)
            {
                Console.WriteLine("# RotateL(): 処理中につき、ボタン押下をキャンセルします。");
                return;
            }
            PauseFileWatch = true;

            // Fit-in state is captured before rotating, so the zoom decision below depends on how
            // the view looked before the change.
            bool isFitIn = this.mainWindowController.isFitIn();
            bool isSubSelected = false;
            var subItem = this.mainWindowController.GetCtmListViewSubItem();
            // A selected sub item in compare mode is deselected without a refresh, so it is not
            // selected during the first leftRotateFileFunc call; isSubSelected remembers that it
            // was.
            if (this.mainWindowController.refCtmListView.isImageCompareMode && subItem != null && subItem.Selected == true)
            {
                isSubSelected = subItem.Selected;
                subItem.SelectedNonRefresh = false;
            }
            await mainWindowController.leftRotateFileFunc();
            if (this.mainWindowController.refCtmListView.isImageCompareMode)
            {
                if (subItem != null)
                {
                    var selectedStatus = new List<bool>();
                    for (var i = 0; i < this.mainWindowController.Items.Count; i++)
                    {
                        selectedStatus.Add(this.mainWindowController.Items[i].Selected);
                        this.mainWindowController.Items[i].SelectedNonRefresh = false;
                    }
                    this.mainWindowController.refCtmListView.subPictureBoxUpdateDirection = true;
                    subItem.SelectedNonRefresh = true;
                    // The sub item is rotated only if it was selected at the start or
                    // image-compare sync mode is on. Otherwise it is selected briefly and then
                    // restored without rotating.
                    if (isSubSelected || this.mainWindowController.m_imageCompareSyncMode == true)
                    {
                        await mainWindowController.leftRotateFileFunc();
                    }
                    for (var i = 0; i < selectedStatus.Count; i++)
                    {
                        this.mainWindowController.Items[i].SelectedNonRefresh = selectedStatus[i];
                    }
                    subItem.SelectedNonRefresh = isSubSelected;
                    this.mainWindowController.refCtmListView.subPictureBoxUpdateDirection = false;
                }

                // In sync mode, a view that was not fit-in before the rotation gets its earlier
                // display ratio reapplied through ChangedZoom.
                if (this.mainWindowController.m_imageCompareSyncMode == true && isFitIn == false)
                {
                    ChangedZoom(this.mainWindowController.m_preDisplayRatio);
                }
            }
            
            this.mainWindowController.UpdateListViewThumbnail();

            // Runs only when both the first frame-check form entry and xeWindow exist. The xe
            // window is rotated once if its file matches any selected item (break stops further
            // matches). It is rotated once more if sync mode is on and its file is the sub item's.
            // Rect-change events are ignored throughout.
            if (MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null && xeWindow != null)
            {
                xeWindow.isIgnoreRectChangeEvent = true;
                foreach (var item in mainWindowController.SelectedItems)
                {
                    if (xeWindow.Item.FileName.Equals(item.FileName))
                    {
                        await xeWindow.leftRotateFileFunc();
                        xeWindow.UpdateListViewThumbnail();
                        break;
                    }
                }
                if (this.mainWindowController.refCtmListView.isImageCompareSyncMode == true && subItem != null)
                {
                    if (xeWindow.Item.FileName.Equals(subItem.FileName))
                    {
                        await xeWindow.leftRotateFileFunc();
                        xeWindow.UpdateListViewThumbnail();
                    }
                }
                xeWindow.isIgnoreRectChangeEvent = false;
            }
            else
            {
                // When either reference is missing, both the form entry and xeWindow are cleared
                // so later handlers see no xe window.
                MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
                xeWindow = null;
            }
            // The null-conditional is needed because the else branch above may have just set
            // xeWindow to null.
            mainWindowController.SetEnableEditButton(true);
            xeWindow?.SetEnableEditButton(true);
            PauseFileWatch = false;
        }

        /// <summary>
        /// Left rotation started from the xe window. It requires xeWindow to be non-null. It
        /// rotates the xe window first with rect-change events ignored, then the main controller's
        /// copy via leftRotateFileFunc(xeWindow), then updates review windows for the xe item with
        /// RevWin_Left. PauseFileWatch blocks overlapping presses as in RotateL.
        /// </summary>
        [Action("rotateLXE:")]
        public async void RotateLXE(NSObject sender)
        {
            xeWindow.SetEnableEditButton(false);
            mainWindowController.SetEnableEditButton(false);

            if (this.PauseFileWatch)
            {
                Console.WriteLine("# RotateLXE(): 処理中につき、ボタン押下をキャンセルします。");
                return;
            }
            PauseFileWatch = true;

            xeWindow.isIgnoreRectChangeEvent = true;
            await xeWindow.leftRotateFileFunc();
            xeWindow.UpdateListViewThumbnail();
            xeWindow.isIgnoreRectChangeEvent = false;
            // The main controller is rotated only after the xe window's own rotation and thumbnail
            // refresh have finished.
            await mainWindowController.leftRotateFileFunc(xeWindow);
            mainWindowController.UpdateReviewWindowRotate(xeWindow.Item, ReviewWindow.enumRotateActionType.RevWin_Left);
            PauseFileWatch = false;
            xeWindow.SetEnableEditButton(true);
            mainWindowController.SetEnableEditButton(true);
        }

        /// <summary>
        /// Right-rotation counterpart of RotateL, with identical busy-flag handling, compare-mode
        /// sub-item pass, zoom restore and xe window mirroring.
        /// </summary>
        [Action("rotateR:")]
        public async void RotateR(NSObject sender)
        {
            mainWindowController.SetEnableEditButton(false);
            xeWindow?.SetEnableEditButton(false);

            if (this.PauseFileWatch)
            {
                Console.WriteLine("# RotateR(): 処理中につき、ボタン押下をキャンセルします。");
                return;
            }
            this.PauseFileWatch = true;

            bool isFitIn = this.mainWindowController.isFitIn();
            bool isSubSelected = false;
            var subItem = this.mainWindowController.GetCtmListViewSubItem();
            // Deselects a selected sub item so the first rightRotateFileFunc runs without it,
            // remembering its state in isSubSelected.
            if (this.mainWindowController.refCtmListView.isImageCompareMode && subItem != null && subItem.Selected == true)
            {
                isSubSelected = subItem.Selected;
                subItem.SelectedNonRefresh = false;
            }
            await mainWindowController.rightRotateFileFunc();
            if (this.mainWindowController.refCtmListView.isImageCompareMode)
            {
                if (subItem != null)
                {
                    // Saves and clears all selections, selects only the sub item for the optional
                    // second rotation, then restores the saved states and the sub item's
                    // remembered state.
                    var selectedStatus = new List<bool>();
                    for (var i = 0; i < this.mainWindowController.Items.Count; i++)
                    {
                        selectedStatus.Add(this.mainWindowController.Items[i].Selected);
                        this.mainWindowController.Items[i].SelectedNonRefresh = false;
                    }
                    this.mainWindowController.refCtmListView.subPictureBoxUpdateDirection = true;
                    subItem.SelectedNonRefresh = true;
                    if (isSubSelected || this.mainWindowController.m_imageCompareSyncMode == true)
                    {
                        await mainWindowController.rightRotateFileFunc();
                    }
                    for (var i = 0; i < selectedStatus.Count; i++)
                    {
                        this.mainWindowController.Items[i].SelectedNonRefresh = selectedStatus[i];
                    }
                    subItem.SelectedNonRefresh = isSubSelected;
                    this.mainWindowController.refCtmListView.subPictureBoxUpdateDirection = false;
                }

                if (this.mainWindowController.m_imageCompareSyncMode == true && isFitIn == false)
                {
                    ChangedZoom(this.mainWindowController.m_preDisplayRatio);
                }
            }

            this.mainWindowController.UpdateListViewThumbnail();

            // Mirrors the rotation into the xe window when both it and the first frame-check form
            // exist; otherwise both references are cleared.
            if (MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null && xeWindow != null)
            {
                xeWindow.isIgnoreRectChangeEvent = true;
                foreach(var item in mainWindowController.SelectedItems)
                {
                    if(xeWindow.Item.FileName.Equals(item.FileName))
                    {
                        await xeWindow.rightRotateFileFunc();
                        xeWindow.UpdateListViewThumbnail();
                        break;
                    }
                }
                if (this.mainWindowController.refCtmListView.isImageCompareSyncMode == true && subItem != null)
                {
                    if (xeWindow.Item.FileName.Equals(subItem.FileName))
                    {
                        await xeWindow.rightRotateFileFunc();
                        xeWindow.UpdateListViewThumbnail();
                    }
                }
                xeWindow.isIgnoreRectChangeEvent = false;
            }
            else
            {
                MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
                xeWindow = null;
            }
            mainWindowController.SetEnableEditButton(true);
            xeWindow?.SetEnableEditButton(true);
            PauseFileWatch = false;
        }

        /// <summary>
        /// Right-rotation counterpart of RotateLXE, ending with RevWin_Right; it also requires
        /// xeWindow to be non-null.
        /// </summary>
        [Action("rotateRXE:")]
        public async void RotateRXE(NSObject sender)
        {
            xeWindow.SetEnableEditButton(false);
            mainWindowController.SetEnableEditButton(false);

            if (this.PauseFileWatch)
            {
                Console.WriteLine("# RotateRXE(): 処理中につき、ボタン押下をキャンセルします。");
                return;
            }
            PauseFileWatch = true;

            xeWindow.isIgnoreRectChangeEvent = true;
            await xeWindow.rightRotateFileFunc();
            xeWindow.UpdateListViewThumbnail();
            xeWindow.isIgnoreRectChangeEvent = false;
            await mainWindowController.rightRotateFileFunc(xeWindow);
            mainWindowController.UpdateReviewWindowRotate(xeWindow.Item, ReviewWindow.enumRotateActionType.RevWin_Right);
            PauseFileWatch = false;
            xeWindow.SetEnableEditButton(true);
            mainWindowController.SetEnableEditButton(true);
        }

        /// <summary>
        /// Shows the filter settings modally over the main window. Only a retCode of 0 refreshes
        /// the display, first the displayed items and then the filter; any other code leaves the
        /// list unchanged.
        /// </summary>
        [Action("showFilterPanel:")]
        public async void ShowFilterPanel(NSObject sender)
        {
            FilterSettingDialog dlg = new FilterSettingDialog();
            CtmModalWnd         wnd = new CtmModalWnd(dlg);
            wnd.ParentWnd = this.mainWindowController.Window;
            await wnd.RunModal();

            if (dlg.retCode == 0)
            {
                mainWindowController.UpdateDisplayItems(false);
                mainWindowController.UpdateDisplayFilter();
            }
        }

        /// <summary>
        /// Opens the help PDF found at a fixed path under the directory returned by
        /// getCultureDirectoryPath.
        /// </summary>
        [Action("showHelpPdf:")]
        public void ShowHelpPdf(NSObject sender)
        {
            MacOSUtilsMgr.OpenFile( PreferenceManager.getCultureDirectoryPath() + "/BRIREREL60_Help/User Manual.pdf");
        }

        /// <summary>
        /// Shows the photo dialog for the xe window's first selected item, or for an empty list
        /// when nothing is selected there. It requires xeWindow to be non-null.
        /// </summary>
        [Action("showInfoPanelXE:")]
        public void ShowInfoPanelXE(NSObject sender)
        {
            var files = new List<CtmListViewItem>(); 
            if (xeWindow.refCtmListView.SelectedItems.Count != 0)
            {
                files.Add(xeWindow.refCtmListView.SelectedItems[0]);
            }
            showPhotoDialog(files);
        }

        /// <summary>
        /// After the preference dialog closes, whatever the result, the main controller reloads its
        /// pre-input images with false.
        /// </summary>
        [Action("showPreferencePanel:")]
        public async void ShowPreferencePanel(NSObject sender)
        {
            PreferenceDialog    settingController    = new PreferenceDialog();
            CtmModalWnd         wnd                 = new CtmModalWnd(settingController);
            wnd.ParentWnd                            = this.mainWindowController.Window;
            await wnd.RunModal();
            this.mainWindowController.getPreInputImages(false);
        }

        /// <summary>
        /// Refreshes the update status, then chooses by m_update. A new version with the update
        /// alert preference at "1" shows a warning first. Ticking its checkbox sets both the update
        /// alert and the all-warnings preference to "0". A retCode of 0 skips the about dialog;
        /// every other path shows it.
        /// </summary>
        [Action("showUpdate:")]
        public void ShowUpdate(NSObject sender)
        {
            mainWindowController.preUpdateStatus();
            switch (mainWindowController.m_update)
            {
            case DownloadManager.UPDATE_APP.UPDATE_APP_NEW:
                if (PreferenceManager.getSPhotoproXMLFileStringValue("Warning/UpdateAlert").Equals("1"))
                {
                    DialogResult retCode = DialogResult.Cancel;
                    MessageBoxDialogWarningSingular    msgDlg = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_SPPUD_REQUEST", null);
                    retCode = msgDlg.RunModal();
                    if (msgDlg.IsChecked == true)
                    {
                        PreferenceManager.setSPhotoproXMLFileValue("Warning/UpdateAlert", "0", true);
                        PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
                    }
                    // Breaking here leaves the switch without calling MenuHelpAboutBRIREREL.
                    if (retCode == 0)
                    {
                        break;
                    }
                }
                MenuHelpAboutBRIREREL(sender);
                break;
            case DownloadManager.UPDATE_APP.UPDATE_LATEST:
                MenuHelpAboutBRIREREL(sender);
                break;
            default:
                MenuHelpAboutBRIREREL(sender);
                break;
            }
        }

        /// <summary>
        /// Opens the system page layout panel.
        /// </summary>
        [Action("runPageLayout:")]
        public void Printer(NSObject sender)
        {
            NSPrintInfo printInfo = NSPrintInfo.SharedPrintInfo;
            NSPrintInfo.ShowPageLayout();
        }

        /// <summary>
        /// Opens the print dialog with the string "ReviewWindow" as its argument.
        /// </summary>
        [Action("ShowPrintDialogFromReview:")]
        public void ShowPrintDialogFromReview(NSObject sender) {
            ShowPrintDialog(new NSString("ReviewWindow"));
        }
    }
}
