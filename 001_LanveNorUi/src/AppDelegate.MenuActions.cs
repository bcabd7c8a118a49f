/*
 * Handles application shutdown, URL opening, scene activation tracking and the menu command
 * actions of the app delegate. Most commands route through mainWindowController, m_mainProsess and
 * the reviewWindows list, and the longer ones set PauseFileWatch to true for their duration, so it
 * also serves as a busy flag. The XE window is tracked in two places, xeWindow and the
 * FrameCheckWindowForm of slot 0 in the frame-check window info array, and every close path here
 * clears both. The two scene handlers share state (the processing flags, ActivateResignLast,
 * NotifyNameLast and _bHasUpdateWndLevel), so each call can see what the previous notification was
 * and adjust custom modal and palette window levels.
 */
using System;
using Foundation;
using UIKit;
using System.Collections.Generic;
using System.Threading;
using LanveNor.Ui.Forms;
using System.IO;
using LanveNor.Ui.Common;
using LanveNor.Common;

namespace LanveNor.Ui;

public partial class AppDelegate : Microsoft.Maui.MauiUIApplicationDelegate
{
    /// <summary>
    /// Shutdown runs in a fixed order: file watching stops first, then the user is asked about open
    /// review windows, the XE window is disposed, the info palette state is saved, and finally the
    /// main process is terminated.
    /// </summary>
    public override void WillTerminate(UIKit.UIApplication application)
    {
        LanveNor.Common.LanveNorUtility.Log("[App terminate] start", false);
        // The end flag is set before PauseFileWatch and RunEnd, and the watcher reference is then
        // dropped so nothing later in shutdown sees a live watcher.
        if (funcFileWatching != null)
        {
            funcFileWatching.RunEndFlgSetOnly();
            PauseFileWatch = true;
            funcFileWatching.RunEnd();
            funcFileWatching = null;
        }

        bAppClosing = false;
        // The close-review dialog appears only when at least one review window is open, but the
        // adjust palette is disposed whenever the list exists, even if it is empty.
        if (reviewWindows != null)
        {
            if (reviewWindows.Count > 0)
            {
                MessageBoxDialogCloseReview msgDlg = new MessageBoxDialogCloseReview(this);
                msgDlg.RunModal();
                msgDlg.Dispose();
            }
            ReviewWindow.DisposeAdjustPalette();
        }
        if (xeWindow != null)
        {
            xeWindow.Dispose(true);
            xeWindow = null;
        }
        if (mainWindowController != null)
        {
            mainWindowController.closePreference();
            // Whether the info palette was open at exit is saved in
            // MainWindowPreference.bOpenInfoPalette: a live dialog controller means it was open,
            // so it is cancelled and the flag set true, otherwise the flag is set false.
            if (_photoInfoDialogController != null)
            {
                _photoInfoDialogController.dialogCancel(this, null);
                MainWindowPreference.bOpenInfoPalette = true;
            }
            else
            {
                MainWindowPreference.bOpenInfoPalette = false;
            }
            if (_aboutBRIRERELDialogController != null)
            {
                _aboutBRIRERELDialogController = null;
            }
            mainWindowController = null;
        }
        if (m_mainProsess != null)
        {
            m_mainProsess.terminateProcess();
        }
        base.Dispose();
    }
    /// <summary>
    /// Returns true only for paths that BusinessLogic recognizes as the application's own file
    /// type; such a path is stored in DoubleClickExecFileName, and if the main window already
    /// exists the review window for it is opened straight away, otherwise only the path is stored.
    /// </summary>
    public override bool OpenUrl(UIKit.UIApplication application, Foundation.NSUrl url, Foundation.NSDictionary options)
    {
        bool callByDoubleClick = BusinessLogic.IsBRIRERELAppFile(url.Path);
        if (callByDoubleClick)
        {
            DoubleClickExecFileName = url.Path;
            if (mainWindowController != null)
            {
                mainWindowController.InitAfterAppExec();
                mainWindowController.InitDoubleClickFileOpenReviewWindow();
            }
        }
        return (callByDoubleClick);
    }
    /// <summary>
    /// Reflects the last scene notification that changed levels: set true by an activation and
    /// false by a resignation, in both cases only when the notifying object's type is not named
    /// "MyScene".
    /// </summary>
    public bool IsAppActive { get { return _bIsAppActive; } }
    /// <summary>
    /// If a resign notification is still being processed, this activation only records itself as
    /// the latest notification, marks that no level update happened, and returns.
    /// </summary>
    public void OnSceneActivated(NSNotification notify)
    {
        if (_bProcessingOnSceneResignActivation)
        {
            _bHasUpdateWndLevel = false;
            ActivateResignLast = true;
            NotifyNameLast = notify.Object.GetType().Name;
            return;
        }

        _bProcessingOnSceneActivated = true;
        // The modal-window state is stored so that the next resign notification can compare it
        // with the state at that moment.
        _bHasModalWindow = MacOSUtilsMgr.HasModalWindow();

        // Objects whose type name is "MyScene" never change window levels; any other object marks
        // the app active and raises the custom modal and palette window levels.
        if (notify.Object.GetType().Name != "MyScene")
        {
            _bIsAppActive = true;
            CtmModalWnd.UpdateCtmModalWndLevel(_bIsAppActive);
            CtmPaletteDialog.UpdateCtmPaletteDialogWndLevel(_bIsAppActive);
            _bHasUpdateWndLevel = true;
        }
        else
        {
            _bHasUpdateWndLevel = false;
        }
        // The kind of this notification and the sender's type name are recorded for
        // OnSceneResignActivation, which uses them to recognize specific sequences.
        _bProcessingOnSceneActivated = false;
        ActivateResignLast = true;
        NotifyNameLast = notify.Object.GetType().Name;
    }
    /// <summary>
    /// Lowers the custom modal window level on resignation, and usually the palette level too,
    /// except in two recognized notification sequences where palettes keep the active level.
    /// </summary>
    public void OnSceneResignActivation(NSNotification notify)
    {
        if (_bProcessingOnSceneResignActivation)
        {
            _bHasUpdateWndLevel = false;
            ActivateResignLast = false;
            NotifyNameLast = notify.Object.GetType().Name;
            return;
        }

        _bProcessingOnSceneResignActivation = true;
        // hadModalWindow is the state stored by the previous notification; the condition skips the
        // level change only when a modal window existed before and is gone now. For example,
        // had=true and has=false gives false, while had=false gives true whatever has is.
        bool hadModalWindow = _bHasModalWindow;
        _bHasModalWindow = MacOSUtilsMgr.HasModalWindow();

        if (notify.Object.GetType().Name != "MyScene")
        {
            if (!hadModalWindow || (hadModalWindow && _bHasModalWindow))
            {
                // isApproach holds when this UIWindowScene resignation directly follows a
                // UIWindowScene activation that did update the levels.
                bool isApproach = (notify.Object.GetType().Name == "UIWindowScene" && NotifyNameLast == "UIWindowScene" &&
                    ActivateResignLast == true && _bHasUpdateWndLevel == true);
                ReviewWindow rev = this.GetActiveReveiwWindow();
                // isOpenCommand holds when this UIWindowScene resignation follows another
                // UIWindowScene resignation that updated the levels, while the active review
                // window is full screen.
                bool isOpenCommand = (notify.Object.GetType().Name == "UIWindowScene" && NotifyNameLast == "UIWindowScene" &&
                    ActivateResignLast == false && _bHasUpdateWndLevel == true && rev != null && rev.IsFullScreen == true);

                _bIsAppActive = false;
                CtmModalWnd.UpdateCtmModalWndLevel(_bIsAppActive);
                // In either sequence the palettes are kept at the active level while modal windows
                // still drop. For example, a UIWindowScene activation that updated levels followed
                // by a UIWindowScene resignation makes isApproach true, so the palettes stay up.
                if (isApproach || isOpenCommand)
                {
                    CtmPaletteDialog.UpdateCtmPaletteDialogWndLevel(true);
                }
                else
                {
                    CtmPaletteDialog.UpdateCtmPaletteDialogWndLevel(_bIsAppActive);
                }
                _bHasUpdateWndLevel = true;
            }
            else
            {
                _bHasUpdateWndLevel = false;
            }
        }
        else
        {
            _bHasUpdateWndLevel = false;
        }
        _bProcessingOnSceneResignActivation = false;
        ActivateResignLast = false;
        NotifyNameLast = notify.Object.GetType().Name;
    }

    /// <summary>
    /// Returns true for every menu item, whatever it is.
    /// </summary>
    public bool DisableItemIfNeeded(UICommand menuItem)
    {
        return (true);
    }
    public void LoupeLockActive(bool bActive)
    {
        // Forwards to the main window controller, which must already exist.
        mainWindowController.LoupeLockActive = bActive;
    }

    /// <summary>
    /// 一括設定 実行
    /// </summary> 
    [Action("batchSetting:")]
    public void BatchSetting(NSObject sender)
    {
        try
        {
            // Background work is stopped and the watcher paused before anything else; the batch
            // settings run only if confirmCloseReviewWindows allows the review windows to close.
            m_mainProsess.preliminaryStop(true, true, false);
            PauseFileWatch = true;
            LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch.ToString(), false);
            if (confirmCloseReviewWindows())
            {
                mainWindowController.BatchSetting();
            }
        }
        catch (Exception e)
        {
            LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
            // Exceptions are logged and rethrown, and the finally block still resumes watching and
            // reloads the pre-input images.
            throw e;
        }
        finally
        {
            PauseFileWatch = false;
            LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch.ToString(), false);
            getPreInputImages();
        }
    }
    [Action("checkAllFrames:")]
    public void CheckAllFrames(NSObject sender)
    {
        // Requires an open XE window; xeWindow is not null-checked here.
        xeWindow.checkAllFrames();
    }
    [Action("copyAsX3F:")]
    public void CopyAsX3F(NSObject sender)
    {
        xeWindow.copyAsX3F();
    }
    [Action("closeXE:")]
    public void CloseXE(NSObject sender)
    {
        // The window is disposed only when it agrees to close, and both xeWindow and frame-check
        // slot 0 are cleared so later code sees no XE window.
        if (xeWindow.WindowShouldClose(null))
        {
            xeWindow.Dispose(true);
            xeWindow = null;
            LanveNor.Main.MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
        }
    }
    [Action("extractJpeg:")]
    public async void ExtractJpeg(NSObject sender)
    {
        try
        {
            // Watching stays paused through the modal dialog and the conversion; the finally block
            // resumes it even on the early return, and exceptions are logged and swallowed.
            PauseFileWatch = true;
            LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch.ToString(), false);
            List<LanveNor.Ui.View.CtmListViewItem> LVItems = mainWindowController.GetCtmListViewAllX3xList(false, true);
            List<LanveNor.Ui.View.CtmListViewItem> openedLVItems = mainWindowController.GetCtmListViewSelectedX3xList(false);
            // Returns early only when both the full list and the selected list are null or empty;
            // one non-empty list is enough to open the dialog.
            if ((LVItems == null || LVItems.Count <= 0) && (openedLVItems == null || openedLVItems.Count <= 0))
            {
                return;
            }

            ExtractionOfJpegDataDialog saveController = new ExtractionOfJpegDataDialog(LVItems, openedLVItems);
            var cWindow = new CtmModalWnd(saveController);
            cWindow.ParentWnd = mainWindowController.Window;
            await cWindow.RunModal();
            // Conversion runs only when the dialog reports retCode 0.
            if (saveController.retCode == 0)
            {
                await saveController.ExtractionOfJpegDataDialogX3FtoJpeg(mainWindowController.Window);
                // In image compare mode, the file names of main-selected items are added to
                // resetMainPath and those of sub-selected (but not main-selected) items to
                // resetSubPath before UpdateDisplayItems(false) refreshes the list.
                if (mainWindowController.refCtmListView.isImageCompareMode)
                {
                    for (int i = 0; i < mainWindowController.refCtmListView.Items.Count; i++)
                    {
                        if (mainWindowController.refCtmListView.Items[i].Selected)
                        {
                            mainWindowController.resetMainPath.Add(mainWindowController.refCtmListView.Items[i].FileName);
                        }
                        else if (mainWindowController.refCtmListView.Items[i].SelectedSub)
                        {
                            mainWindowController.resetSubPath.Add(mainWindowController.refCtmListView.Items[i].FileName);
                        }
                    }
                }
                mainWindowController.UpdateDisplayItems(false);
            }
            saveController = null;
        }
        catch (Exception e)
        {
            LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
        }
        finally
        {
            PauseFileWatch = false;
            LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch.ToString(), false);
        }
    }

    [Action("mark:")]
    public async void Mark(NSObject sender)
    {
        // PauseFileWatch also serves as a busy flag: if another operation holds it, the click is
        // dropped after the edit buttons have been disabled.
        mainWindowController.SetEnableEditButton(false);

        if (PauseFileWatch)
        {
            Console.WriteLine("# Mark(): 処理中につき、ボタン押下をキャンセルします。");
            return;
        }

        PauseFileWatch = true;
        // The pause is held across the awaited marking, and the buttons are re-enabled only after
        // it completes.
        await mainWindowController.markFileFunc();
        PauseFileWatch = false;

        mainWindowController.SetEnableEditButton(true);
    }
    [Action("menuHelpAboutBRIREREL:")]
    public void MenuHelpAboutBRIREREL(NSObject sender)
    {
        // The existing About dialog is reused only when its platform UIWindow is visible; a
        // missing or hidden one is replaced.
        UIWindow uiwindow = null;
        bool bVisible = false;
        if (_aboutBRIRERELDialogController != null)
        {
            uiwindow = _aboutBRIRERELDialogController?.Window?.Handler?.PlatformView as UIWindow;
            if (uiwindow != null)
            {
                bVisible = MacOSUtilsMgr.IsWindowVisible(uiwindow);
            }
        }
        if (bVisible == false)
        {
            // The old controller is discarded and a new one is built from the current update,
            // version and lens fields of mainWindowController, so a reopened dialog shows current
            // values.
            if (_aboutBRIRERELDialogController != null)
            {
                _aboutBRIRERELDialogController = null;
            }
            if (_aboutBRIRERELDialogController == null)
            {
                _aboutBRIRERELDialogController = new AboutBRIRERELDialog(mainWindowController.m_update, mainWindowController.HPVersion,
                    mainWindowController.m_lens, mainWindowController.localLensVersion);
            }
            _aboutBRIRERELDialogController.setUpdateBtn();
            var cWindow = new CtmWindow(_aboutBRIRERELDialogController);
            cWindow.ShowWindow(null);
        }
        else
        {
            // When it is already visible, the dialog is brought to the front and made key instead
            // of being opened again.
            if (uiwindow != null)
            {
                MacOSUtilsMgr.OrderFrontWindow(uiwindow);
                MacOSUtilsMgr.MakeKeyWindow(uiwindow);
            }
        }
    }

    [Action("menuHelpUpdateBRIREREL:")]
    public void MenuHelpUpdateBRIREREL(NSObject sender)
    {
        DialogResult dr = DialogResult.Cancel;

        // Only UPDATE_APP asks for confirmation and, on OK, opens the download dialog;
        // UPDATE_INFORM, UPDATE_NONE and any other value show the no-update message.
        switch (mainWindowController.m_update)
        {
            case Manager.DownloadManager.DownloadManager.UPDATE_APP:
            MessageBoxDialogOKCancel msgDlg1 = new MessageBoxDialogOKCancel("E_STR_MSGDLG_SPPUD_REQUEST");
            dr = msgDlg1.RunModal();
            msgDlg1.Dispose();
            if (dr == DialogResult.OK)
            {
                ShowSWDownloadDialog();
            }
            break;

            case Manager.DownloadManager.DownloadManager.UPDATE_INFORM:
            case Manager.DownloadManager.DownloadManager.UPDATE_NONE:
            default:
            MessageBoxDialogOK msgDlg2 = new MessageBoxDialogOK("E_STR_MSGDLG_SPPUD_NONE");
            dr = msgDlg2.RunModal();
            break;
        }
    }

    [Action("mono:")]
    public async void Mono(NSObject sender)
    {
        // Uses the same busy check and pause bracket as Mark, around monoFileFunc.
        mainWindowController.SetEnableEditButton(false);

        if (PauseFileWatch)
        {
            Console.WriteLine("# Mono(): 処理中につき、ボタン押下をキャンセルします。");
            return;
        }

        PauseFileWatch = true;
        await mainWindowController.monoFileFunc();
        PauseFileWatch = false;

        mainWindowController.SetEnableEditButton(true);
    }
    [Action("newDocument:")]
    public void NewDocument(NSObject sender)
    {
        // The command's PropertyList, when present, carries the process mode that newDocumentFunc
        // may save for the file.
        UICommand menuItem = sender as UICommand;

        LanveNor.Ui.View.CtmListViewItem item = mainWindowController.GetCtmListViewOpenItem();
        newDocumentFunc(menuItem, item);
    }

    [Action("newXEDocument:")]
    public void NewXEDocument(NSObject sender)
    {
        UIMenuItem menuItem = sender as UIMenuItem;

        LanveNor.Ui.View.CtmListViewItem item = mainWindowController.GetCtmListViewOpenItem();
        newXEDocumentFunc(menuItem, item);
    }
    /// <summary>
    /// Opens the XE editing window for the item; a null item does nothing.
    /// </summary>
    public void newXEDocumentFunc(UIMenuItem menuItem, LanveNor.Ui.View.CtmListViewItem item)
    {
        if (item == null)
        {
            return;
        }
        // Keeps retrying CloseReviewWindowsXE, running the main run loop between attempts so that
        // UI events can be handled, and leaves only once it returns true.
        while (true)
        {
            if (CloseReviewWindowsXE() == true)
            {
                // 閉じれた時のみ抜ける
                break;
            }
            NSRunLoop.Main.RunUntil(NSDate.FromTimeIntervalSinceReferenceDate(0.1f));
        }
        // An XE window already registered in slot 0 is disposed and the slot cleared, and xeWindow
        // is marked as reopened.
        X3IEditWindow controller = (X3IEditWindow)m_mainProsess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm;
        if (controller != null)
        {
            controller.Dispose(true);
            controller = null;
            m_mainProsess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
            xeWindow.isReOpenedXeWindow = true;
        }
        
        Manager.FileIOManager.ImageFileInfo dummyInfo = null;
        // reReadFileInfoIfSkip may return fresh file info through the ref argument; any result
        // other than SUCCESS aborts with an exception naming the file, and a non-null replacement
        // is stored into the item.
        if (m_mainProsess.reReadFileInfoIfSkip(item.imageFileInfoItem.imageFileInfo, ref dummyInfo, false) != Manager.FileIOManager.EmReturn.SUCCESS)
        {
            throw new System.InvalidProgramException("[AppDelegate:newXEDocumentFunc] E_ERRMSG_C_12 file:" + item.FileName);
        }
        if (dummyInfo != null)
        {
            item.imageFileInfoItem.imageFileInfo = dummyInfo;
        }
        
        controller = new X3IEditWindow(item);
        var cwindow = new Microsoft.Maui.Controls.Window(controller);
        // HandlerChanged is wired before OpenWindow so the controller receives the platform
        // handler as soon as it is created; xeWindow and slot 0 then both point to the new
        // controller.
        cwindow.HandlerChanged += new EventHandler(controller.WindowHandlerChanged);

        Microsoft.Maui.Controls.Application.Current.OpenWindow(cwindow);
        xeWindow = controller;
        m_mainProsess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = controller;
        xeWindow.UpdateToolStripEnabled();
    }
    /// <summary>
    /// An X3I item first closes an open XE window, and if the XE window refuses to close nothing is
    /// opened.
    /// </summary>
    public void newDocumentFunc(UICommand menuItem, LanveNor.Ui.View.CtmListViewItem item)
    {
        if (item != null && item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.X3I
            && xeWindow != null)
        {
            if (xeWindow.WindowShouldClose(null))
            {
                xeWindow.Dispose(true);
                xeWindow = null;
                LanveNor.Main.MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
            }
            else
            {
                return;
            }
        }
        if (item != null)
        {
            // NXVR files go to an external application and oversized images are handed to the
            // system to open; neither path creates a review window.
            if (item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.NXVR)
            {
                LaunchExternalApp(item);
                return;
            }
            if (IsImageSizeOver192MB(item))
            {
                //コーデックの最大レコード数を超えるファイルが含まれました。
                //該当する画像を開くにはMacOSアプリケーションケーションをご利用ください。
                MacOSUtilsMgr.OpenFile(item.FileName);
                return;
            }

            if (menuItem != null && menuItem.PropertyList != null)
            {
                // The NSNumber's Int32 value is cast through UInt16, keeping only its low 16 bits
                // (65537 becomes 1), and only the RAW and RAW_AND_X3X modes are saved for the
                // file.
                EProcessMode kind = (EProcessMode)(UInt16)((menuItem.PropertyList as NSNumber).Int32Value);
                if (kind == EProcessMode.APP_TYPE_RAW || kind == EProcessMode.APP_TYPE_RAW_AND_X3X)
                {
                    BusinessLogic.SaveProcessModeOfFile(kind, ref item);
                }
            }

            int nRunNum = 0;
            E_REVWINDOW_RUN_KIND eRunKind = E_REVWINDOW_RUN_KIND.X3I_FILE_OPENED;
            LanveNor.Ui.View.CtmListViewItem objCtmListViewItem = item;
            // Fills in the run number and the run kind; if the kind is still X3I_FILE_OPENED, its
            // starting value, no review window is created.
            BusinessLogic.getRevWindowRunInfoNew(ref objCtmListViewItem, ref nRunNum, ref eRunKind, dummyCtmListView);

            if (eRunKind == E_REVWINDOW_RUN_KIND.X3I_FILE_OPENED)
            {
                return;
            }
            // nRunNum is 1-based, so slot nRunNum-1 receives the window; the second constructor
            // argument tells whether other review windows already exist.
            m_nextReviewWindowCount = this.ReviewWindowCount + 1;
            ReviewWindow revWindow = new ReviewWindow(nRunNum, (reviewWindows.Count > 0), mainWindowController.m_updateAndLens);
            ReviewWndInfo reviewWndInfo = new ReviewWndInfo(revWindow);

            m_mainProsess.reviewWindowInfoManagement.reviewWindowInfoItemArray[nRunNum - 1].ReviewWindowForm = revWindow.Window;
            reviewWindows.Add(reviewWndInfo);
            revWindow.LoadFile(objCtmListViewItem, BusinessLogic.emumFileLoadFilterMode.NEW, false);
            revWindow.UpdateIndex(mainWindowController.SafeItems);
            // Only the first review window forces the palettes to show.
            if (reviewWindows.Count == 1)
            {
                reviewWndInfo.Controller.ForceShowHidePalettes(true);
            }
            mainWindowController.UpdateToolStripEnabled();

            revWindow.CreateFromNewDocument();
            // m_bRevFullScreen is a one-shot request: it applies to this window only and is then
            // cleared.
            if (m_bRevFullScreen)
            {
                revWindow.IsFullScreen = true;
                m_bRevFullScreen = false;
            }
        }
    }
    /// <summary>
    /// Does nothing when no review windows exist or SafeItems is null.
    /// </summary>
    public void NotifyUpdateReviewWnd()
    {
        if (reviewWindows != null && reviewWindows.Count > 0)
        {
            List<View.CtmListViewItem> safeArray = mainWindowController.SafeItems;
            if (safeArray == null)
            {
                return;
            }
            int nWindowCount = reviewWindows.Count;
            // The list is copied and the count fixed before the loop, so UpdateIndex calls that
            // change reviewWindows cannot disturb the iteration.
            List<ReviewWndInfo> temproaryList = new List<ReviewWndInfo>();
            for (int ii = 0; ii < reviewWindows.Count; ii++)
            {
                temproaryList.Add(reviewWindows[ii]);  // リスト保護
            }
            for (int i = 0; i < nWindowCount; i++)
            {
                temproaryList[i].Controller.UpdateIndex(safeArray);
            }
        }
    }
    [Action("openBuiltInURL:")]
    public void OpenBuiltInURL(NSObject sender)
    {
        // The default address is replaced by the localized string resource when that resource and
        // its text exist.
        string url = "http://www.vendor.example/index.html";
        Manager.PreferenceManager.StringTxtData tData = Utilities.Utility.GetStringTxt4Control("E_STR_LNK_WORLDWIDE_NETWORK_URL");
        if (tData != null && tData.Text != null)
        {
            url = tData.Text;
        }
        NSUrl nsurl = new NSUrl(url);
        NSDictionary optionDic = new NSDictionary();

        UIApplication.SharedApplication.OpenUrl(nsurl, optionDic, null);
    }
    [Action("openDocument:")]
    public void OpenDocument(NSObject sender)
    {
        UICommand menuItem = sender as UICommand;

        LanveNor.Ui.View.CtmListViewItem item = mainWindowController.GetCtmListViewOpenItem();
        // NXVA and XXERR items cannot be shown, so an error alert is displayed and nothing opens.
        if (item != null && (item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.NXVA
            || item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.XXERR))
        {
            DATA_FOR_NSAlert info = new DATA_FOR_NSAlert();
            info.MessageText = Utilities.Utility.GetStringTxt4Control("E_STR_MSGDLG_ERROR").Text;
            info.InformativeText = Utilities.Utility.GetStringTxt4Control("E_STR_MESSAGE_QUICK_NO_IMAGE").Text;
            info.BtnTitle1 = Utilities.Utility.GetStringTxt4Control("E_STR_MSGDLG_OK").Text;
            MacOSUtilsMgr.RunModalInformationalAlert(ref info);
            return;
        }
        if (xeWindow != null)
        {
            // An open XE window must agree to close first; otherwise the command is abandoned.
            if (xeWindow.WindowShouldClose(null))
            {
                xeWindow.Dispose(true);
                xeWindow = null;
                LanveNor.Main.MainProcess.MainProcess.getInstance().frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = null;
            }
            else
            {
                return;
            }
        }

        // With review windows present, the item is loaded into the existing review path through
        // OpenDocumentItem in PRE_REVIEW mode; with none, this falls back to NewDocument.
        if (reviewWindows.Count > 0)
        {
            ReviewWindow revWindow = reviewWindows[0].Controller;
            if (revWindow != null)
            {
                // The command is ignored while the first review window is closing.
                if (revWindow.IsClosing == true)
                {
                    return;
                }
            }
            if (item != null)
            {
                if (menuItem != null && menuItem.PropertyList != null)
                {
                    BusinessLogic.SaveProcessModeOfFile((EProcessMode)(UInt16)((menuItem.PropertyList as NSNumber).Int32Value), ref item);
                }
                // An unreadable file is retried once after blocking the thread for one second; if
                // it is still unreadable, nothing is opened.
                if (BusinessLogic.canReadFile(item) == true)
                {
                    OpenDocumentItem(item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
                }
                else
                {
                    LanveNorUtility.Log("***** reload by OpenDocument() still failed. So wait 1sec and retry", false);
                    Thread.Sleep(1000);
                    if (BusinessLogic.canReadFile(item) == true)
                    {
                        OpenDocumentItem(item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
                    }
                }
            }
        }
        else
        {
            NewDocument(sender);
        }
    }
    [Action("openDocumentFromXE:")]
    public void OpenDocumentFromXE(NSObject sender)
    {
        try
        {
            UICommand menuItem = sender as UICommand;
            // Opens the document shown in the XE window; LanveNorException passes through
            // unchanged and any other exception is converted by throwDortanexException.
            newDocumentFunc(menuItem, xeWindow.Item);
        }
        catch (LanveNor.Common.LanveNorException e)
        {
            throw e;
        }
        catch (System.Exception e)
        {
            LanveNor.Common.LanveNorException.throwDortanexException(e, null, null);
        }
    }
    [Action("openDocumentMonochrome:")]
    public void OpenDocumentMonochrome(NSObject sender)
    {
        LanveNor.Ui.View.CtmListViewItem item = mainWindowController.GetCtmListViewOpenItem();
        // The two checks are independent; only X3F items, DNG items accepted by isDNGProcess6, or
        // X3I items reach OpenDocument, and any other item does nothing.
        if (BusinessLogic.isX3F(item) == true || BusinessLogic.isDNGProcess6(item, true) == true)
        {
            OpenDocument(sender);
        }
        if (BusinessLogic.isX3I(item) == true)
        {
            OpenDocument(sender);
        }
    }
    /// <summary>
    /// Sets the enable state on every non-null review window, the main window and the XE window,
    /// skipping any that do not exist.
    /// </summary>
    public void EnableWindows(bool bEnable)
    {
        foreach (ReviewWndInfo activeReviewWindow in reviewWindows)
        {
            if (activeReviewWindow != null)
            {
                activeReviewWindow.Controller.EnableWindow = bEnable;
            }
        }
        if (mainWindowController != null)
        {
            mainWindowController.EnableWindow = bEnable;
        }
        if (xeWindow != null)
        {
            xeWindow.EnableWindow = bEnable;
        }
    }
    [Action("printXE:")]
    public async void PrintXE(NSObject sender)
    {
        // checkFuncImage returning true cancels printing; fewer than three checked frames shows a
        // caution on the main thread and also returns.
        if (m_mainProsess.checkFuncImage())
        {
            LanveNorUtility.Log("AppDelegate.ShowPrintDialog() canceled for m_mainProsess.checkFuncImage() == true.", false);
            return;
        }

        if (xeWindow.getCheckedCount() < 3)
        {
            this.InvokeOnMainThread(() =>
            {
                MessageBoxDialogOK msgDlg2 = new MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER", null, null);
                msgDlg2.RunModal();
                msgDlg2.Dispose();
            });

            return;
        }
        List<LanveNor.Ui.View.CtmListViewItem> allItems = new List<LanveNor.Ui.View.CtmListViewItem>();
        List<LanveNor.Ui.View.CtmListViewItem> selItems = new List<LanveNor.Ui.View.CtmListViewItem>();
        PauseFileWatch = true;
        LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch.ToString(), false);
        // The XE window's item is both the only item and the only selected item given to the print
        // dialog.
        allItems.Add(xeWindow.Item);
        selItems.Add(xeWindow.Item);
        PrintDialog pCtrl = new PrintDialog(allItems, selItems, null);
        pCtrl.IsXEWindow = true;
        var cWindow = new CtmModalWnd(pCtrl);
        cWindow.ParentWnd = xeWindow.Window;
        // BeforeOpened is wired before RunModal so the dialog's handler runs as it opens; after it
        // closes, watching resumes and the pre-input images are refreshed.
        cWindow.BeforeOpened += pCtrl.PrintDialog_Opened;
        await cWindow.RunModal();

        PauseFileWatch = false;
        LanveNorUtility.Log("--PauseFileWatch:" + PauseFileWatch.ToString(), false);
        allItems.Clear();
        mainWindowController.getPreInputImages(false);
    }
    [Action("import:")]
    public void Import(NSObject sender)
    {
        // Import, Export and Redo forward to the active review window, which must exist.
        this.GetActiveReveiwWindow().Import(sender);
    }
    [Action("export:")]
    public void Export(NSObject sender)
    {
        this.GetActiveReveiwWindow().Export(sender);
    }
    [Action("redo:")]
    public void Redo(NSObject sender)
    {
        this.GetActiveReveiwWindow().redoAdjust();
    }

    [Action("reviewColorLabelBlue:")]
    public void ReviewColorLabelBlue(NSObject sender)
    {
        ReviewWindow revWindow = GetActiveReveiwWindow();
        if (revWindow != null)
        {
            LanveNor.Ui.View.CtmListViewItem oldItem = null;
            // When the review window's item is not selected, the main list's selected item is
            // deselected and the review item selected, so that during colorFunc the reviewed image
            // is the selection; colorFunc gets a null first argument and the BLUE kind.
            if (revWindow.Item.Selected == false)
            {
                // メイン画面のサムネイルが選択されている場合
                oldItem  = mainWindowController.GetCtmListViewMainItem();

                if (oldItem != null)
                {
                    oldItem.Selected = false;
                    revWindow.Item.Selected = true;
                }
            }
            colorFunc(null, (int)ColorSet.ColorSetBit.Kind_Enum.BLUE);

            // Restoring the original selection and refreshing the thumbnails keeps the main list
            // looking as it did before the label was applied.
            if (oldItem != null)
            {
                // メイン画面のサムネイルに選択状態を戻す
                oldItem.Selected = true;
                revWindow.Item.Selected = false;
                mainWindowController.UpdateListViewThumbnail();
            }
        }
    }

    [Action("reviewColorLabelGreen:")]
    public void ReviewColorLabelGreen(NSObject sender)
    {
        ReviewWindow revWindow = GetActiveReveiwWindow();
        if (revWindow != null)
        {
            LanveNor.Ui.View.CtmListViewItem oldItem = null;
            // Uses the same temporary selection swap as the blue handler, with the GREEN kind.
            if (revWindow.Item.Selected == false)
            {
                // メイン画面のサムネイルが選択されている場合
                oldItem = mainWindowController.GetCtmListViewMainItem();

                if (oldItem != null)
                {
                    oldItem.Selected = false;
                    revWindow.Item.Selected = true;
                }
            }
            colorFunc(null, (int)ColorSet.ColorSetBit.Kind_Enum.GREEN);

            if (oldItem != null)
            {
                // メイン画面のサムネイルに選択状態を戻す
                oldItem.Selected = true;
                revWindow.Item.Selected = false;
                mainWindowController.UpdateListViewThumbnail();
            }
        }
    }

    [Action("reviewColorLabelNone:")]
    public void ReviewColorLabelNone(NSObject sender)
    {
        ReviewWindow revWindow = GetActiveReveiwWindow();
        if (revWindow != null)
        {
            LanveNor.Ui.View.CtmListViewItem oldItem = null;
            // Uses the same temporary swap, with the NONE kind, which passes no color.
            if (revWindow.Item.Selected == false)
            {
                // メイン画面のサムネイルが選択されている場合
                oldItem = mainWindowController.GetCtmListViewMainItem();

                if (oldItem != null)
                {
                    oldItem.Selected = false;
                    revWindow.Item.Selected = true;
                }
            }
            colorFunc(null, (int)ColorSet.ColorSetBit.Kind_Enum.NONE);

            if (oldItem != null)
            {
                // メイン画面のサムネイルに選択状態を戻す
                oldItem.Selected = true;
                revWindow.Item.Selected = false;
                mainWindowController.UpdateListViewThumbnail();
            }
        }
    }

    [Action("reviewColorLabelPurple:")]
    public void ReviewColorLabelPurple(NSObject sender)
    {
        ReviewWindow revWindow = GetActiveReveiwWindow();
        if (revWindow != null)
        {
            LanveNor.Ui.View.CtmListViewItem oldItem = null;
            // Uses the same temporary swap; the purple menu action passes the VIOLET kind.
            if (revWindow.Item.Selected == false)
            {
                // メイン画面のサムネイルが選択されている場合
                oldItem = mainWindowController.GetCtmListViewMainItem();

                if (oldItem != null)
                {
                    oldItem.Selected = false;
                    revWindow.Item.Selected = true;
                }
            }
            colorFunc(null, (int)ColorSet.ColorSetBit.Kind_Enum.VIOLET);

            if (oldItem != null)
            {
                // メイン画面のサムネイルに選択状態を戻す
                oldItem.Selected = true;
                revWindow.Item.Selected = false;
                mainWindowController.UpdateListViewThumbnail();
            }
        }
    }
}
