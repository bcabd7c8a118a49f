/*
 * Menu and toolbar selectors on the application delegate mostly forward to the main window
 * controller, the active review window or xeWindow. The longer handlers decide what to print, run
 * label and lock operations, and load an item into a review window. Rating, colour, lock and print
 * handlers set PauseFileWatch before awaiting their work and clear it afterwards. reviewWindows is
 * shared state throughout: its last entry counts as the active review window, and the file-name
 * lookups scan the whole list.
 */
using UIKit;
using CoreGraphics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using Foundation;

using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using static LanveNor.Ui.Common.BusinessLogic;

using Common_MAUI;
using Point = Microsoft.Maui.Graphics.Point;

using LanveNor.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using Microsoft.Maui.Platform;

namespace LanveNor.Ui;

public partial class AppDelegate : MauiUIApplicationDelegate
{
	[Action("ShowPrintDialog:")]
	public async void ShowPrintDialog(Foundation.NSObject sender)
	{
        // While another modal window is up, the print request is dropped before PauseFileWatch is
        // touched, so nothing has to be restored.
        if (CtmModalWnd.HasModalWindow || MacOSUtilsMgr.HasModalWindow())
        {
            return;
        }

        bool execPrint4CurrentReview = true;
		// Only a sender that is the string "ReviewWindow" prints from the review window; any other
		// sender, including null, keeps the main-window path.
		if(sender as Foundation.NSString != null && (Foundation.NSString)sender == "ReviewWindow")
		{
			execPrint4CurrentReview = false;
		}
		// This early return also comes before PauseFileWatch is set, so the flag is left as it
		// was.
		if(m_mainProsess.checkFuncImage())
		{
            LanveNorUtility.Log("AppDelegate.ShowPrintDialog() canceled for m_mainProsess.checkFuncImage() == true.", resetStopwatch: false);
			return;
		}

        List<CtmListViewItem> targetItems = new List<CtmListViewItem>();
        List<CtmListViewItem> selectedItems = new List<CtmListViewItem>();
		PauseFileWatch = true;
        LanveNorUtility.Log($"--PauseFileWatch:{PauseFileWatch.ToString()}", resetStopwatch: false);

        PrintDialog? printController = null;
		// The main-window path is used when the request did not come from a review window, when no
		// review window is open, or when the top window's type name is MainWindow, even if the
		// request came from a review window.
		if(execPrint4CurrentReview
			|| reviewWindows.Count==0
			|| (topWindow != null && topWindow.GetType().Name == "MainWindow" )
		)
		{
			// Open review windows are first handled by a modal close-review dialog before the main
			// print dialog is built.
			if (reviewWindows.Count > 0)
			{
				MessageBoxDialogCloseReview msgDialogCloseReview = new MessageBoxDialogCloseReview(this);
				msgDialogCloseReview.RunModal();
				msgDialogCloseReview.Dispose();
			}

			// SafeItems is rebuilt here before it is read.
			mainWindowController.refCtmListView.CreateSafeItems();
            foreach (var x in mainWindowController.SafeItems)
            {
				// Printable targets exclude 16-bit TIFFs and EMST and EMGL files.
				if(!LanveNor.Ui.Common.BusinessLogic.IsTiff16bit(x.imageFileInfoItem.imageFileInfo)
					&& x.imageFileInfoItem.imageFileInfo.FileType != EmFileType.EMST
					&& x.imageFileInfoItem.imageFileInfo.FileType != EmFileType.EMGL
				)
				{
					targetItems.Add(x);
				}
            }
			// Selected items are filtered only by file type, so a selected 16-bit TIFF still
			// reaches the dialog even though it is excluded from targetItems.
			foreach (var x in mainWindowController.SelectedItems)
			{
				if(x.imageFileInfoItem.imageFileInfo.FileType != EmFileType.EMST
					&& x.imageFileInfoItem.imageFileInfo.FileType != EmFileType.EMGL
				)
				{
					selectedItems.Add(x);
				}
			}

			// プリントダイアログを開く(メインウィンドウ)
			printController = new PrintDialog(targetItems, selectedItems, null);
		}
		else
		{
			// プリントダイアログを開く(リビューウィンドウ)
			ClassAdjustmentParameters revwAdjParam = GetActiveReveiwWindow().AdjustParam.clone();
            // フル解像度モードの場合は0:省略を解除する
			if(GetActiveReveiwWindow().m_bFullResMode == true)
			{
				// The cloned parameters go to the print dialog, and the review window's own
				// AdjustParam is not changed.
				revwAdjParam.uiDevelopingDesignation = 1;
			}else{
				revwAdjParam.uiDevelopingDesignation = 0;
			}
			// In this branch targetItems and selectedItems are still empty, so the dialog works
			// from the review window's cloned adjustment parameters.
			printController = new PrintDialog(targetItems, selectedItems, revwAdjParam);
			if(GetActiveReveiwWindow().Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMST)
			{
				// For an EMST item the input image comes from the first entry of
				// reviewWindowInfoItemArray, not from the active window.
				printController.inputimage = m_mainProsess.reviewWindowInfoManagement.reviewWindowInfoItemArray[0].cpInputImage;
			}
		}

        if (printController != null)
        {
            CtmModalWnd ModalWnd = new CtmModalWnd(printController);
            ModalWnd.BeforeOpened += new CtmModalWnd.EventHandlerAsync(printController.PrintDialog_Opened);
            // A main-window request is parented to the main window; otherwise the active review
            // window is used, falling back to the main window when none is open.
            ModalWnd.ParentWnd = execPrint4CurrentReview ? mainWindowController.Window : (GetActiveReveiwWindow()?.Window ?? mainWindowController.Window);
            await ModalWnd.RunModal();
            int retcode = (int)printController.retCode;
        }
        // File watching resumes only after the modal dialog has closed.
        PauseFileWatch = false;
        LanveNorUtility.Log($"--PauseFileWatch:{PauseFileWatch.ToString()}", resetStopwatch: false);

		targetItems.Clear();
		// After printing, a compose retry is requested and the preview input images are fetched
		// again.
		m_mainProsess.RequestComposeRetry = true;
		mainWindowController.getPreInputImages(false);
	}

	[Action("undo:")]
	public void Undo(Foundation.NSObject sender)
	{
		ReviewWindow? revWin = GetActiveReveiwWindow();
		// With no review window open, GetActiveReveiwWindow returns null and undo does nothing.
		revWin?.undoAdjust();
	}

	[Action("updateLenzsData:")]
	public async void UpdateLenzsData(Foundation.NSObject sender)
	{
		// The main window's status is updated before the lens-download dialog opens.
		mainWindowController.preUpdateStatus();

        LensDownloadingDialog infoController = new LensDownloadingDialog();
        CtmModalWnd modalWindow = new CtmModalWnd(infoController);
        modalWindow.ParentWnd = mainWindowController.Window;
        await modalWindow.RunModal();
        int infoCode = (int)infoController.retCode;

        if (infoController.msgTitle != null && infoController.msgText != null)
		{
			// The message box appears after a 300 ms pause, and only when the dialog set both a
			// title and a text.
			await Task.Delay(300);
			MessageBoxDialogOK msgOk = new MessageBoxDialogOK(infoController.msgText, infoController.msgTitle, null, false);
			msgOk.RunModal();
		}
		// Lens status in the main window is refreshed only when the dialog's lensupdateCode is 0.
		if(infoController.lensupdateCode == 0)
		{
			mainWindowController.updateLensStatus();
		}
	}

	/// <summary>
	/// The selection commands pass the menu sender straight through to the main window controller.
	/// </summary>
	[Action("selectAllItems:")]
	public void SelectAllItems(Foundation.NSObject sender)
	{
		mainWindowController.SelectAllItems(sender);
	}
	[Action("selectMarkItems:")]
	public void SelectMarkItems(Foundation.NSObject sender)
	{
		mainWindowController.SelectMarkItems(sender);
	}
	[Action("selectBWItems:")]
	public void SelectBWItems(Foundation.NSObject sender)
	{
		mainWindowController.SelectBWItems(sender);
	}
	[Action("selectLockItems:")]
	public void SelectLockItems(Foundation.NSObject sender)
	{
		mainWindowController.SelectLockItems(sender);
	}
	[Action("selectFreeItems:")]
	public void SelectFreeItems(Foundation.NSObject sender)
	{
		mainWindowController.SelectFreeItems(sender);
	}
	[Action("selectInvertItems:")]
	public void SelectInvertItems(Foundation.NSObject sender)
	{
		mainWindowController.SelectInvertItems(sender);
	}

    [Action("lockFiles:")]
    public async void LockFiles(Foundation.NSObject sender)
	{
        // The lock button is disabled before the busy check, and PauseFileWatch doubles as the
        // busy flag: while another operation holds it, this press is ignored.
        mainWindowController.SetEnableLockButton(false);
        if (this.PauseFileWatch)
        {
            Console.WriteLine("# LockFiles(): 処理中につき、ボタン押下をキャンセルします。");
            return;
        }
        this.PauseFileWatch = true;
        await mainWindowController.lockFileFunc();
        this.PauseFileWatch = false;
        // The button is re-enabled only after the awaited lock operation has returned.
        mainWindowController.SetEnableLockButton(true);
    }

    /// <summary>
    /// The standard edit commands are handed to the main window controller with the original
    /// sender.
    /// </summary>
    public override void Delete(Foundation.NSObject sender)
    {
        mainWindowController.Delete(sender);
    } 

    public override void Copy(Foundation.NSObject sender)
    {
        mainWindowController.Copy(sender);
    } 

    public override void Cut(Foundation.NSObject sender)
    {
        mainWindowController.Cut(sender);
    } 

    public override void Paste(Foundation.NSObject sender)
    {
        mainWindowController.Paste(sender);
    }

    [Action("renameFile:")]
	public void RenameFile(Foundation.NSObject sender)
	{
		mainWindowController.RenameFile(sender);
	}

	[Action("changeFileNames:")]
	public void ChangeFileNames(Foundation.NSObject sender)
	{
		mainWindowController.ChangeFileNames(sender);
	}
 
	/// <summary>
	/// Each rating handler passes its fixed value, 0 through 5, to RateLabelFileFunc and keeps file
	/// watching paused until the await completes.
	/// </summary>
	[Action("rate0:")]
	public async void Rate0(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.RateLabelFileFunc(0);
		PauseFileWatch = false;
    }

	[Action("rate1:")]
	public async void Rate1(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.RateLabelFileFunc(1);
		PauseFileWatch = false;
    }

	[Action("rate2:")]
	public async void Rate2(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.RateLabelFileFunc(2);
		PauseFileWatch = false;
    }

	[Action("rate3:")]
	public async void Rate3(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.RateLabelFileFunc(3);
		PauseFileWatch = false;
    }

	[Action("rate4:")]
	public async void rate4(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.RateLabelFileFunc(4);
		PauseFileWatch = false;
    }

	[Action("rate5:")]
	public async void rate5(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.RateLabelFileFunc(5);
		PauseFileWatch = false;
    }

	/// <summary>
	/// Colour handlers follow the same pattern with ColorLabelFileFunc and values 0 through 5.
	/// </summary>
	[Action("color0:")]
	public async void Color0(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.ColorLabelFileFunc(0);
		PauseFileWatch = false;
    }

	[Action("color1:")]
	public async void Color1(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.ColorLabelFileFunc(1);
		PauseFileWatch = false;
    }

	[Action("color2:")]
	public async void Color2(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.ColorLabelFileFunc(2);
		PauseFileWatch = false;
    }

	[Action("color3:")]
	public async void Color3(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.ColorLabelFileFunc(3);
		PauseFileWatch = false;
    }

	[Action("color4:")]
	public async void Color4(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.ColorLabelFileFunc(4);
		PauseFileWatch = false;
    }

	[Action("color5:")]
	public async void Color5(Foundation.NSObject sender)
	{
        PauseFileWatch = true;
		await mainWindowController.ColorLabelFileFunc(5);
		PauseFileWatch = false;
	}

    /// <summary>
    /// Thumbnail display modes are passed as the integer value of E_THUMBNAIL_DISPLAY_MODE.
    /// </summary>
    [Action("displayThumbnailModeT:")]
    public void DisplayThumbnailModeT(Foundation.NSObject sender)
    {
        mainWindowController.DisplayThumbnailMode((int)E_THUMBNAIL_DISPLAY_MODE.THUMBNAIL);
    }

    [Action("displayThumbnailModeH:")]
    public void DisplayThumbnailModeH(Foundation.NSObject sender)
    {
        mainWindowController.DisplayThumbnailMode((int)E_THUMBNAIL_DISPLAY_MODE.LIST_H);
    }

    [Action("displayThumbnailModeV:")]
    public void DisplayThumbnailModeV(Foundation.NSObject sender)
    {
        mainWindowController.DisplayThumbnailMode((int)E_THUMBNAIL_DISPLAY_MODE.LIST_V);
    }

    /// <summary>
    /// Size selectors map Min, S, M and L to S50, S100, S150 and S200 respectively, cast to int.
    /// </summary>
    [Action("thumbnailSizeMin:")]
    public void ThumbnailSizeMin(Foundation.NSObject sender)
    {
        mainWindowController.ThumbnailSize((int)E_THUMBNAIL_SIZE.S50);
    }

    [Action("thumbnailSizeS:")]
    public void ThumbnailSizeS(Foundation.NSObject sender)
    {
        mainWindowController.ThumbnailSize((int)E_THUMBNAIL_SIZE.S100);
    }

    [Action("thumbnailSizeM:")]
    public void ThumbnailSizeM(Foundation.NSObject sender)
    {
        mainWindowController.ThumbnailSize((int)E_THUMBNAIL_SIZE.S150);
    }

    [Action("thumbnailSizeL:")]
    public void ThumbnailSizeL(Foundation.NSObject sender)
    {
        mainWindowController.ThumbnailSize((int)E_THUMBNAIL_SIZE.S200);
    }

    [Action("displayMode:")]
    public void DisplayMode(Foundation.NSObject sender)
    {
        mainWindowController.DisplayMode(sender);
    }

    [Action("displayExtension:")]
    public void DisplayExtension(Foundation.NSObject sender)
    {
        mainWindowController.DisplayExtension(sender);
    }

    [Action("displayProperties:")]
    public void DisplayProperties(Foundation.NSObject sender)
    {
        mainWindowController.DisplayProperties(sender);
    }

 	/// <summary>
 	/// Each sort selector passes a fixed SortColumn.
 	/// </summary>
 	[Action("displayOrderByName:")]
    public void DisplayOrderByName(Foundation.NSObject sender)
    {
        mainWindowController.DisplayOrderBy(SortColumn.Name);
    }

 	[Action("displayOrderByRate:")]
    public void DisplayOrderByRate(Foundation.NSObject sender)
    {
        mainWindowController.DisplayOrderBy(SortColumn.Rate);
    }

 	[Action("displayOrderByLabel:")]
    public void DisplayOrderByLabel(Foundation.NSObject sender)
    {
        mainWindowController.DisplayOrderBy(SortColumn.Label);
    }

 	[Action("displayOrderByType:")]
    public void DisplayOrderByType(Foundation.NSObject sender)
    {
        // The "Type" menu entry sorts by SortColumn.Extension.
        mainWindowController.DisplayOrderBy(SortColumn.Extension);
    }

 	[Action("displayOrderBySize:")]
    public void DisplayOrderBySize(Foundation.NSObject sender)
    {
        mainWindowController.DisplayOrderBy(SortColumn.Size);
    }

 	[Action("displayOrderByDate:")]
    public void DisplayOrderByDate(Foundation.NSObject sender)
    {
        mainWindowController.DisplayOrderBy(SortColumn.Date);
    }

    [Action("toggleSortOrder:")]
    public void ToggleSortOrder(Foundation.NSObject sender)
    {
        mainWindowController.ToggleSortOrder(sender);
    }

    [Action("refresh:")]
    public async void Refresh(Foundation.NSObject sender)
    {
        mainWindowController.Refresh(sender);
    }

    /// <summary>
    /// SameSize maps to the 100 percent zoom; the other selectors pass their matching E_ZOOM_SIZE,
    /// and all of them pass the same two true flags.
    /// </summary>
    [Export("pictBoxSameSize:")]
    public void pictBoxSameSize(Foundation.NSObject sender)
    {
        mainWindowController.pictBoxMainAndSub(E_ZOOM_SIZE.ZOOM_SIZE_100_PERCENT, true, true);
    }

    [Export("pictBoxZoom0500:")]
    public void pictBoxZoom0500(Foundation.NSObject sender)
    {
        mainWindowController.pictBoxMainAndSub(E_ZOOM_SIZE.ZOOM_SIZE_50_PERCENT, true, true);
    }

    [Export("pictBoxZoom0250:")]
    public void pictBoxZoom0250(Foundation.NSObject sender)
    {
        mainWindowController.pictBoxMainAndSub(E_ZOOM_SIZE.ZOOM_SIZE_25_PERCENT, true, true);
    }

    [Export("pictBoxZoom0125:")]
    public void pictBoxZoom0125(Foundation.NSObject sender)
    {
        mainWindowController.pictBoxMainAndSub(E_ZOOM_SIZE.ZOOM_SIZE_12_5_PERCENT, true, true);
    }

    [Export("pictBoxZoom2000:")]
    public void pictBoxZoom2000(Foundation.NSObject sender)
    {
        mainWindowController.pictBoxMainAndSub(E_ZOOM_SIZE.ZOOM_SIZE_200_PERCENT, true, true);
    }

    [Export("pictBoxZoom4000:")]
    public void pictBoxZoom4000(Foundation.NSObject sender)
    {
        mainWindowController.pictBoxMainAndSub(E_ZOOM_SIZE.ZOOM_SIZE_400_PERCENT, true, true);
    }

    /// <summary>
    /// Fit-in uses its own controller method instead of a zoom enum.
    /// </summary>
    [Export("pictBoxFitIn:")]
    public void pictBoxFitIn(Foundation.NSObject sender)
    {
        mainWindowController.pictBoxFitIn();
    }

    /// <summary>
    /// Clipboard and folder actions are split between the list view and the tree view handlers of
    /// the main window controller.
    /// </summary>
    [Export("copyList:")]
    public void copyList(Foundation.NSObject sender)
    {
        mainWindowController.ActionCopyListView();
    }

    [Export("cutList:")]
    public void cutList(Foundation.NSObject sender)
    {
        mainWindowController.ActionCutListView();
    }

    [Export("pasteList:")]
    public void pasteList(Foundation.NSObject sender)
    {
        mainWindowController.ActionPasteListView();
    }

    [Export("newFolder:")]
    public void newFolder(Foundation.NSObject sender)
    {
        mainWindowController.ActionNewFolderTreeView();
    }

    [Export("copyTree:")]
    public void copyTree(Foundation.NSObject sender)
    {
        mainWindowController.ActionCopyTreeView();
    }

    [Export("cutTree:")]
    public void cutTree(Foundation.NSObject sender)
    {
        mainWindowController.ActionCutTreeView();
    }

    [Export("pasteTree:")]
    public void pasteTree(Foundation.NSObject sender)
    {
        mainWindowController.ActionPasteTreeView();
    }

    [Export("deleteFolder:")]
    public void deleteFolder(Foundation.NSObject sender)
    {
        mainWindowController.ActionDeleteFolderTreeView();
    }

    [Export("slideShow:")]
    public async void SlideShow(Foundation.NSObject sender)
    {
        mainWindowController.SlideShow(sender);
    }

    [Export("adjustmentSetting:")]
    public void AdjustmentSetting(Foundation.NSObject sender)
    {
        // The adjustment setting applies only to the active (last) review window and is skipped
        // when none is open.
        ReviewWindow? revWin = GetActiveReveiwWindow();
        if (revWin != null)
        {
            revWin.AdjustmentSetting(sender);
        }
    }

    [Export("pictBoxXwZoom0250:")]
    public void PictBoxXwZoom0250(Foundation.NSObject sender)
    {
        // These zoom selectors go to xeWindow rather than to the main window controller.
        xeWindow.PictBoxXwZoom0250();
    }

    [Export("pictBoxXwZoom0500:")]
    public void PictBoxXwZoom0500(Foundation.NSObject sender)
    {
        xeWindow.PictBoxXwZoom0500();
    }

    [Export("pictBoxXwZoom1000:")]
    public void PictBoxXwZoom1000(Foundation.NSObject sender)
    {
        xeWindow.PictBoxXwZoom1000();
    }

    [Export("pictBoxXwZoom2000:")]
    public void PictBoxXwZoom2000(Foundation.NSObject sender)
    {
        xeWindow.PictBoxXwZoom2000();
    }

    [Export("pictBoxXwZoom4000:")]
    public void PictBoxXwZoom4000(Foundation.NSObject sender)
    {
        xeWindow.PictBoxXwZoom4000();
    }

    [Export("pictBoxXwFitIn:")]
    public void PictBoxXwFitIn(Foundation.NSObject sender)
    {
        xeWindow.PictBoxXwFitIn();
    }

    /// <summary>
    /// Selectors MenuItem50 through MenuItem64, fifteen in all, each pass their UICommand to
    /// SendClicked.
    /// </summary>
    [Export("MenuItem50:")]
    internal void MenuItem50(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem51:")]
    internal void MenuItem51(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem52:")]
    internal void MenuItem52(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem53:")]
    internal void MenuItem53(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem54:")]
    internal void MenuItem54(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem55:")]
    internal void MenuItem55(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem56:")]
    internal void MenuItem56(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem57:")]
    internal void MenuItem57(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem58:")]
    internal void MenuItem58(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem59:")]
    internal void MenuItem59(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem60:")]
    internal void MenuItem60(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem61:")]
    internal void MenuItem61(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem62:")]
    internal void MenuItem62(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem63:")]
    internal void MenuItem63(UICommand uICommand) => uICommand.SendClicked();

    [Export("MenuItem64:")]
    internal void MenuItem64(UICommand uICommand) => uICommand.SendClicked();

	/// <summary>
	/// Parameterised forms of the colour and rating handlers take the value as an argument; sender
	/// is not read.
	/// </summary>
	public async void colorFunc(NSObject sender, int color)
    {
        PauseFileWatch = true;
        await mainWindowController.ColorLabelFileFunc(color);
        PauseFileWatch = false;
    }

	public async void rateLFunc(NSObject sender, int rate)
    {
        PauseFileWatch = true;
        await mainWindowController.RateLabelFileFunc(rate);
        PauseFileWatch = false;
    }

    public void updateMenuTitle(UIMenu menu, string[]? mainTitles = null)
    {
    }

	/// <summary>
	/// アイテム情報を引数に、リビューウィンドウを開く
	/// </summary>
	/// <param name="item">対象アイテム</param>
	/// <param name="paramOpenIdx">指定するリビューウィンドウインデックス</param>
	/// <returns>true: 正常終了, false: 異常終了</returns>
	public bool OpenDocumentItem(CtmListViewItem item, emumFileLoadFilterMode eFileLoadFilterMode, int paramOpenIdx = -1)
	{
		// execIdx picks the review window that will receive the item, and paramIdx records whether
		// the caller passed an explicit index; only its sign is used here.
		var execIdx = 0;
        var paramIdx = false;
        if (paramOpenIdx <= -1)
        {
            // JPEGの比較ファイルを無視して、
            // JPEG・Tiffの違う画像の比較処理を可能にする
            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMST)   // ST:設定色違い置き場
            {
                // For an EMST item every review window except the last is closed, walking down
                // from Count-2; with three windows, indices 1 and 0 are closed and index 2 is
                // kept. execIdx stays 0.
                for (int i=reviewWindows.Count - 2 ; i >= 0 ; i--)
                {
                    this.closeReviewWindow(reviewWindows[i]);
                }
            }
            else
            {
                // For other items the last review window is the target; with no windows this is
                // -1, but the Count check below returns before it is used as an index.
                execIdx = reviewWindows.Count - 1;
            }
        }
        else
        {
			paramIdx = true;
        }

		var revWndExecKind = E_REVWINDOW_RUN_KIND.STOP_PROCESS_EXECUTE;
		var workItem = item;
		// getRevWindowRunInfo may replace workItem and revWndExecKind; if the kind is still
		// STOP_PROCESS_EXECUTE afterwards, the open is refused.
		getRevWindowRunInfo(
			ref workItem,
			ref revWndExecKind,
			dummyCtmListView,
			paramIdx     // false:実行時, true:開いた時
		);
		if (revWndExecKind == E_REVWINDOW_RUN_KIND.STOP_PROCESS_EXECUTE)
		{
			return false;
		}

        var reviewWindowsCount = reviewWindows.Count;
        if (reviewWindowsCount <= 0)
        {
            return false;
        }

        // The size limit is checked against the original item, not against workItem.
        if (IsImageSizeOver192MB(item))
        {
            return false;
        }

        // リビューウィンドウでキャンセル処理中にカタログから開くと落ちたため、ロックを追加
        bool isCancelling = false;
        // Cancellation state is read from the first review window's controller, and a null
        // controller counts as not cancelling.
        if (reviewWindows.Count > 0)
        {
            var reviewWindowcontroller = reviewWindows[0].Controller;
            if(reviewWindowcontroller != null)
            {
                isCancelling = reviewWindowcontroller.IsCancelling;
            }
        }
        var isCancelFuncProcessing = false;
        // Bounds guard: IsCancelFuncProcessing is read only when execIdx points at an existing
        // window.
        if (execIdx < reviewWindows.Count)
        {
            isCancelFuncProcessing = reviewWindows[execIdx].Controller.IsCancelFuncProcessing;
        }
        // The file is loaded now when the rearrow-image-load request is not OK and either no
        // cancel is in progress or the cancel function is running; otherwise the item is reserved
        // on the target window.
        if (m_mainProsess.getRequestProcessExecute(E_RPEventID.REARROW_IMAGE_LOAD_INDEX, null) != EReturnStatus.OK && (!isCancelling || isCancelFuncProcessing))
        {
            // The pending request-execute info is deleted before the load starts.
            m_mainProsess.delRequestProcessExecuteInfo();
            ReviewWindow? currentReviewWindowController = null;
            currentReviewWindowController = reviewWindows[execIdx].Controller;
            if (!paramIdx)
            {
                // Unsaved-change confirmation runs only when no explicit index was given.
                currentReviewWindowController.ConfirmNotSaveFuncEx();
            }

            LanveNorUtility.Log("************ before LoadFile", resetStopwatch: false);
            if (currentReviewWindowController.LoadFile(workItem, eFileLoadFilterMode, true))
            {
                // After a successful load the window's index is synced to the main window's
                // SafeItems.
                currentReviewWindowController.UpdateIndex(mainWindowController.SafeItems);
                // The loading flag brackets the two assignments: LastActive is first cleared and
                // then set to this controller, and the flag is lowered right after.
                currentReviewWindowController.LastActiveChangeingWhenWindowLoading = true;
                currentReviewWindowController.LastActive = null;
                currentReviewWindowController.LastActive = currentReviewWindowController;
                currentReviewWindowController.LastActiveChangeingWhenWindowLoading = false;
            }
        }
        else
        {
            // The reserved item is stored on the controller for later handling instead of being
            // loaded now.
            reviewWindows[execIdx].Controller.ReservedItem = workItem;
        }
        // True is returned both after a load attempt, whether or not LoadFile succeeded, and after
        // reserving the item.
        return true;
	}

	public static bool IsImageSizeOver192MB(CtmListViewItem item)
	{
        // redundancy multiplies the per-pixel byte estimate; at 1 the size is width × height × 3.
        var redundancy = 1; // RGBチャンネル用

        var originalSize = FileIOUtility.GetImageSize(item.imageFileInfoItem.imageFileInfo);
        // The limit is 192,000,000 bytes in decimal units: 8000×8000×3 = 192,000,000 is not over
        // it, while 8001×8000×3 = 192,024,000 is.
        if (originalSize.Width * originalSize.Height * 3 * redundancy > 192 * 1000 * 1000)
        {
			return true;
        }
		return false;
    }

	public void SetupButtonTitleImage(CtmButton target, string titleImage)
	{
		// An empty string leaves the current title image unchanged.
		if(titleImage.Length > 0)  target.Cell.Source = titleImage;
	}

	public void SetupButtonImage(CtmButton target, string stayImage, string rolloverImage, string downImage, string disableImage = "")
	{
        // 通常画像
        if(stayImage.Length > 0)  target.ImageStay = stayImage;
		// Each image slot is updated only when its string is non-empty; disableImage defaults to
		// empty, so that slot is untouched unless one is given.
		if(rolloverImage.Length > 0)  target.HoverImage = rolloverImage;
		if(downImage.Length > 0)  target.DownImage = downImage;
		if(disableImage.Length > 0)  target.DisableImage = disableImage;
	}

	public void SetupButtonImage(UIButton target, string stayImage, string rolloverImage, string downImage, string disableImage = "")
	{
        // 通常画像
        if(stayImage.Length > 0)  target.SetImage(GetResourceImage(stayImage), UIControlState.Normal);
		// Rollover and down images both target the Highlighted state, so when both are given, the
		// down image is set last and remains.
		if(rolloverImage.Length > 0)  target.SetImage(GetResourceImage(rolloverImage), UIControlState.Highlighted);
		if(downImage.Length > 0)  target.SetImage(GetResourceImage(downImage), UIControlState.Highlighted);
		if(disableImage.Length > 0)  target.SetImage(GetResourceImage(disableImage), UIControlState.Disabled);
	}

	public void SetupButtonImageOn(CtmButton target, string stayImage, string rolloverImage, string downImage)
	{
		// The button is switched to its on/off type before the on-state images are assigned.
		target.SetButtonType(true);

        // 通常画像(オン画像)
        if(stayImage.Length > 0) target.OnImage = stayImage;
		if(rolloverImage.Length > 0) target.OnHoverImage = rolloverImage;
		if(downImage.Length > 0) target.OnDownImage = downImage;
	}

	// running reveiw window controller object
    public ReviewWindow? GetActiveReveiwWindow()
    {
        // The last entry in reviewWindows is treated as the active one, and null is returned when
        // the list is empty.
        if (reviewWindows.Count <= 0)
        {
            return null;
        }
        return reviewWindows.Last().Controller;
    }

    public List<ReviewWindow>? GetSameFileReveiwWindow(ReviewWindow? revController)
    {
        if (revController == null || reviewWindows.Count <= 0)
        {
            return null;
        }
        // Every window whose item has the same FileName is returned, newest first because of
        // Reverse; a null argument or an empty list gives null rather than an empty list.
        return reviewWindows.Where(ex => ex.Controller.Item.FileName == revController.Item.FileName).Select(ex => ex.Controller).Reverse().ToList();
    }

    public List<ReviewWindow>? GetSameFileReveiwWindow(CtmListViewItem item)
    {
        if (item == null || reviewWindows.Count <= 0)
        {
            return null;
        }
        // Same lookup, keyed on a list item's FileName instead of a controller's item.
        return reviewWindows.Where(ex => ex.Controller.Item.FileName == item.FileName).Select(ex => ex.Controller).Reverse().ToList();
    }

    public bool IsOpenInReviewWindow(CtmListViewItem item)
    {
        bool isOpen = false;
        // Linear scan that stops at the first window whose item FileName matches.
        foreach (ReviewWndInfo info in reviewWindows)
        {
            if (info.Controller.Item.FileName == item.FileName)
            {
				isOpen = true;
                break;
            }
        }
		return isOpen;
    }
}
