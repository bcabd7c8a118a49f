/*
 * Builds the review page's controls in code and reacts to result notices from the image-processing
 * queue. InitializeComponent creates the controls and nests a top toolbar, a file-info strip with
 * status icons and a render progress bar, left and right split areas, the picture box and a small
 * handler box in one absolute layout, then hooks size and handler changes. imageGenericEvent takes
 * a queue result, ignores it unless a pending record for its key is removed, then drives progress,
 * tool enabling, quick-adjust state and error dialogs from the return code. The static fields are
 * shared by every instance of the page.
 */
namespace LanveNor.Ui.Forms;

using CoreGraphics;
using Foundation;
using global::UIKit;
using Microsoft.Maui.Layouts;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using System.Diagnostics.CodeAnalysis;
using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Manager;
using LanveNor.Manager.CustomAnnParam;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;

public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{
    private static CGRect prevActiveFrame = CGRect.Empty;

    #region もともとのメンバだったっぽいやつら
    private static object SyncObjectLoupe = new object();
    /// <summary>
    /// Each aspect-ratio position sits 4 units before the file-index position of the same toolbar
    /// size.
    /// </summary>
    private static readonly int ASPECT_RATIO_POS_NORMAL = CtmToolStrip.FILE_IDX_POS_NORMAL - 4;
    private static readonly int ASPECT_RATIO_POS_MID = CtmToolStrip.FILE_IDX_POS_MID - 4;
    private static readonly int ASPECT_RATIO_POS_LARGE = CtmToolStrip.FILE_IDX_POS_LARGE - 4;
    private static List<CtmPaletteCtrl> m_tmpSplitContents = new List<CtmPaletteCtrl>();
    private static PaletteDialog1 m_AdjustPalette1Controller = null;
    private static PaletteDialog2 m_AdjustPalette2Controller = null;
    private static GuideDialog m_Guide = null;
    private static List<CtmPaletteDialog> m_OrderedPalettes = null;
    private static ReviewWindow m_lastActive = null;
    private static bool m_bShowHideAdjust = false;
    private static bool m_bShowHideGuide = false;
    private static string m_strTitlePrefix = "";
    private static bool m_bLoadedPreference = false;

    public ImageFileInfo imageFileInfo
    {
        get { return m_item.imageFileInfoItem.imageFileInfo; }
    }
    #endregion

    /// <summary>
    /// Only the toolbar has proportional flags, so it spans the full width at the top with a height
    /// of 63. The info strip sits at y 63 with a height of 20, and its icons use fixed coordinates
    /// inside RvInfoLayout. The split areas start with width 0. HandlerBox has no flags, so its
    /// bounds are an absolute 1 by 1 at the origin.
    /// </summary>
    private void InitializeComponent()
    {
        AbsLayout = new AbsoluteLayout();
        frmToolStripTop = new CtmToolStrip();
        RvInfoBackground = new CtmRvInfoBackground();
        RvInfoLayout = new AbsoluteLayout();
        lblFileInfo = new CtmLabel();
        icoLock = new Image();
        icoMark = new Image();
        icoBW = new Image();
        rate1 = new Image();
        rate2 = new Image();
        rate3 = new Image();
        rate4 = new Image();
        rate5 = new Image();
        colorLabel = new Image();
        progRender = new ProgressBar();
        splitL = new CtmSplitView();
        splitR = new CtmSplitView();
        pictureBox = new CtmPictureBox();
        HandlerBox = new MyBox();
        var splitLEnclosing = new CtmSplitEnclosingView();
        var splitREnclosing = new CtmSplitEnclosingView();

        Shell.SetNavBarIsVisible(this, false);
        SizeChanged += OnSizeChanged;
        AbsLayout.HandlerChanged += OnHandlerChanged;

        // ツールバー
        frmToolStripTop.HeightRequest = 63;
        frmToolStripTop.BackgroundColor = Colors.Blue;
        AbsoluteLayout.SetLayoutBounds(frmToolStripTop, new Rect(0, 0, 1, 63));
        AbsoluteLayout.SetLayoutFlags(frmToolStripTop, AbsoluteLayoutFlags.YProportional | AbsoluteLayoutFlags.WidthProportional);
        AbsLayout.Children.Add(frmToolStripTop);

        // ファイル情報
        RvInfoBackground.HeightRequest = 20;
        RvInfoBackground.BackgroundColor = Color.FromRgb(64, 64, 64);
        AbsoluteLayout.SetLayoutBounds(RvInfoBackground, new Rect(0, 63, 1, 20));
        AbsoluteLayout.SetLayoutFlags(RvInfoBackground, AbsoluteLayoutFlags.WidthProportional);

        lblFileInfo.VerticalTextAlignment = TextAlignment.Center;
        lblFileInfo.TextColor = Colors.White;
        lblFileInfo.BackgroundColor = Color.FromRgb(64, 64, 64);
        lblFileInfo.FontSize = 10;
        AbsoluteLayout.SetLayoutBounds(lblFileInfo, new Rect(4, 2, 696, 16));
        RvInfoLayout.Children.Add(lblFileInfo);

        AbsoluteLayout.SetLayoutBounds(icoLock, new Rect(722, 6, 8, 9));
        RvInfoLayout.Children.Add(icoLock);
        AbsoluteLayout.SetLayoutBounds(icoMark, new Rect(736, 6, 8, 9));
        RvInfoLayout.Children.Add(icoMark);
        AbsoluteLayout.SetLayoutBounds(icoBW, new Rect(750, 7, 16, 7));
        RvInfoLayout.Children.Add(icoBW);
        AbsoluteLayout.SetLayoutBounds(rate1, new Rect(772, 7, 6, 6));
        RvInfoLayout.Children.Add(rate1);
        AbsoluteLayout.SetLayoutBounds(rate2, new Rect(782, 7, 6, 6));
        RvInfoLayout.Children.Add(rate2);
        AbsoluteLayout.SetLayoutBounds(rate3, new Rect(792, 7, 6, 6));
        RvInfoLayout.Children.Add(rate3);
        AbsoluteLayout.SetLayoutBounds(rate4, new Rect(802, 7, 6, 6));
        RvInfoLayout.Children.Add(rate4);
        AbsoluteLayout.SetLayoutBounds(rate5, new Rect(812, 7, 6, 6));
        RvInfoLayout.Children.Add(rate5);
        AbsoluteLayout.SetLayoutBounds(colorLabel, new Rect(824, 4, 10, 10));
        RvInfoLayout.Children.Add(colorLabel);

        AbsoluteLayout.SetLayoutBounds(progRender, new Rect(839, 3, 152, 12));
        progRender.HorizontalOptions = LayoutOptions.Center;
        progRender.VerticalOptions = LayoutOptions.Center;
        progRender.WidthRequest = 150;
        RvInfoLayout.Children.Add(progRender);

        RvInfoBackground.Content = RvInfoLayout;
        AbsLayout.Children.Add(RvInfoBackground);

        // 左エリア
        AbsoluteLayout.SetLayoutBounds(splitLEnclosing, new Rect(0, 0, 0, 440));
        AbsoluteLayout.SetLayoutBounds(splitL, new Rect(0, 0, 0, 439));
        splitLEnclosing.Children.Add(splitL);
        AbsLayout.Children.Add(splitLEnclosing);

        // 右エリア
        AbsoluteLayout.SetLayoutBounds(splitREnclosing, new Rect(1002, 0, 0, 440));
        AbsoluteLayout.SetLayoutBounds(splitR, new Rect(0, 0, 0, 439));
        splitREnclosing.Children.Add(splitR);
        AbsLayout.Children.Add(splitREnclosing);

        pictureBox.BackgroundColor = Colors.Cyan;
        AbsLayout.Children.Add(pictureBox);

        AbsoluteLayout.SetLayoutBounds(HandlerBox, new Rect(0, 0, 1, 1));
        AbsLayout.Children.Add(HandlerBox);

        Content = AbsLayout;
    }

    /// <summary>
    /// Timer callback that forwards to tickAdjustParamSend with a null argument.
    /// </summary>
    private void AdjustParamTimer_Tick(NSTimer timer)
    {
        tickAdjustParamSend(null);
    }

    private void UpdateCurrentItem()
    {
        m_item.Update(true);
    }

    /// <summary>
    /// Blocks in RunModal until the dialog closes, and only then disposes it.
    /// </summary>
    private void ShowReadOnlyError()
    {
        MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_ERR_READONLY", m_item.imageFileInfoItem.imageFileInfo.FileName, false);
        dialog.RunModal();
        dialog.Dispose();
    }

    /// <summary>
    /// Pairs a split view with the palette dialog to restore into it, wrapped as an NSObject.
    /// </summary>
    public class PaletteRestoreTarget : NSObject
    {
        public CtmSplitView splitView;
        public CtmPaletteDialog restoreTarget;

        public PaletteRestoreTarget(CtmSplitView splitV, CtmPaletteDialog restoreT)
        {
            splitView = splitV;
            restoreTarget = restoreT;
        }
    }

    public void imageGenericEvent(object sender, NSObject obj)
    {
        Main.MainProcess.FuncImagePram param = (Main.MainProcess.FuncImagePram)obj;
        int returnStatus = param.returnFunction;
        
        // Remove returns the number of records dropped. Zero means this task is no longer pending,
        // so late or repeated results stop here.
        if (m_StoredEventData.Remove(param.ftp) == 0)
        {
            // 残タスク分に記録がなかったら処理を打ち切る
            return;
        }

        // Both a normal finish (4) and an interrupt cancel (12) fill the bar to 100.
        if (((param.returnFunction == 4) ||       // Function Result OK
            (param.returnFunction == 12)))        // Canceled by the InterruptCall
        {
            LanveNorUtility.Log("!!! try setProgressValue(100)", false);
            setProgressValue(100, param);
            LanveNorUtility.Log("!!! complete setProgressValue(100)", false);

            NSObject nsobj = Handler?.PlatformView as NSObject;
            // The reset timer is created only while the field is null and fires resetProgressBar
            // once after 0.5 seconds.
            if( m_ResetProgresBarTimer == null )
            {
                m_ResetProgresBarTimer = NSTimer.CreateScheduledTimer(0.5, (a) =>
                {
                    resetProgressBar(nsobj);
                });
            }
            // While the save dialog is shown, the bar is reset at once instead of waiting for the
            // timer.
            if( m_MP.isImageSaveDialogDisplayed() )
            {
                resetProgressBar(nsobj);
            }

            // The full-resolution status is left alone while an interrupted run is pending.
            if (m_dialogFullResCtrl == null || !m_dialogFullResCtrl.isInterruptStart)
            {
                UpdateFullResStatus();
            }
        }
        else
        {
            updateRvToolsEnable(true);
        }

        // Only the first matching branch runs. The developing-designation checks are reached only
        // for codes other than 15, 18 and 10.
        if (returnStatus == 15)
        {
            LanveNorUtility.Log("!!! try setProgressValue(0)", false);
            setProgressValue(0, null);
            LanveNorUtility.Log("!!! complete setProgressValue(0)", false);
        }
        else if (returnStatus == 18)
        {
            cancelFunc(E_AppCtrlID.E_AppCtrlID_IMAGE_SAVE);
        }
        else if (returnStatus == 10)
        {
            updateRvToolsEnable(true);

            if (m_dialogFullResCtrl != null)
            {
                // A pending interrupt re-requests the edited image. The flag is cleared in every
                // case.
                if (m_dialogFullResCtrl.isInterruptStart)
                {
                    getEditImageRequest( E_RPEventID.E_RPEventID_None);
                }
                
                m_dialogFullResCtrl.isInterruptStart = false;
            }
        }
        else if( param.clsAdjustmentParameters.uiDevelopingDesignation == 9 )
        {
            // リセット完了時
            if ( returnStatus != 12 )
            {
                // The quick image is re-requested unless the run was canceled (12) or no quick
                // parameters wait. The parameters are cleared either way.
                if (m_QuickAdjustParam != null)
                {
                    getEditImageRequestQuick(E_RPEventID.E_RPEventID_None);
                }
            }
            m_QuickAdjustParam = null;
        }
        else if(param.clsAdjustmentParameters.uiDevelopingDesignation == 10 )
        {
            // クイック補正取り消し時
            if( returnStatus != 12 )
            {
                if (m_QuickAdjustParam != null)
                {
                    getEditImageRequestQuick(E_RPEventID.E_RPEventID_None);
                }
            }
            m_QuickAdjustParam = null;
        }

        // ExStd maps to a memory-overflow message and the other two codes to a read failure. The
        // dialog is queued on the main thread.
        if ((param.returnFunction == (int)E_QueueManagerReturnIDs.E_QueueManagerReturnID_Failure) ||
            (param.returnFunction == (int)E_QueueManagerReturnIDs.E_QueueManagerReturnID_ExStd) ||
            (param.returnFunction == (int)E_QueueManagerReturnIDs.E_QueueManagerReturnID_ImageOpenError))
        {
            // error report from MainProcess
            E_ErrMsgID errID = E_ErrMsgID.E_ErrMsgID_CannotReadFile;
            if (param.returnFunction == (int)E_QueueManagerReturnIDs.E_QueueManagerReturnID_ExStd)
            {
                errID = E_ErrMsgID.E_ErrMsgID_MemoryOverFlow;
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                ErrDialog.showErrDialog(errID, "[" + m_item.FileName + "]", this, null);
            });
        }
    }
}
