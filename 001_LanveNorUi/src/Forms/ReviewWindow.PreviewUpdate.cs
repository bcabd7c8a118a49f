/*
 * Refreshes a review page after image processing finishes, and handles the confirmation and
 * writing of adjustment parameters back to the image file. PatchOfControllerDisplay reconciles the
 * shared m_AdjustParam with the result held in param, then pushes it to the adjustment palettes,
 * the guide, the full-resolution status and the tool states. UpdatePreview_ImageView_ImageChanged
 * swaps the displayed UIImage, samples the colour under the pointer, redraws the loupe, completes
 * the progress bar and re-places the loupe cursor from the live mouse position. AskToSaveX3F uses
 * preference flags to decide whether to ask before saving, then writes the section and parameters
 * and refreshes the thumbnail and file info. ReviewWindowDelegate passes scene activation and
 * close requests on to an IWindowDelegate.
 */
using System;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SkiaSharp;
using SkiaSharp.Views.iOS;

using LanveNor.Common;
using LanveNor.Common.Const;
using LanveNor.Manager.FileIOManager;
using FileIOComDef = LanveNor.Manager.FileIOManager.FileIOComDefine;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.PreferenceManager.UserprofileHandler;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using System.Threading;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace LanveNor.Ui.Forms;

/// <summary>
/// ReviewWindow
/// </summary>
public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{
    #region EventArgs for DialogGuide
    /// <summary>
    /// Callback shape that carries a single untyped argument.
    /// </summary>
    public delegate void HandleMovePage(object obj);

    /// <summary>
    /// 左右回転ボタン押下時処理の種類
    /// </summary>
    public enum enumRotateActionType
    {
        /// <summary>
        /// Values start at 1, so a zero-initialized field of this type matches none of the named
        /// members.
        /// </summary>
        RevWin_Right = 1,               // 右回転ボタン促進
        RevWin_Left = 2,                // 左回転ボタン促進
        MainWin_Chg = 3                 // 横縦切り替えボタン促進
    }

    #endregion

    /// <summary>
    /// Change is 0 and is therefore the default value of an uninitialized ChgDir field.
    /// </summary>
    public enum ChgDir
    {
        Change = 0,
        Original = 1
    }

    /// <summary>
    /// Exist is 0 and is the default; NeedDelete and Deleted are separate later states.
    /// </summary>
    public enum DeleteState
    {
        Exist = 0,
        NeedDelete = 1,
        Deleted = 2
    }

    /// <summary>
    /// Non is 0 and is the default, distinct from both Duplicate and Unique.
    /// </summary>
    public enum DuplicateImage
    {
        Non = 0,
        Duplicate = 1,
        Unique = 2
    }

    /// <summary>
    /// Fitin is checked when the preview changes: only in that mode is pictureBox.zoomImage
    /// disposed before the new image is shown.
    /// </summary>
    public enum EReviewMode
    {
        Zoom = 0,
        Fitin = 1
    }

    /// <summary>
    /// Enter is set by the image-changed handler once the cursor is found inside the visible image
    /// area.
    /// </summary>
    public enum MouseState
    {
        Enter = 0,
        Stay = 1
    }

    delegate void cancelFuncDelegate(E_AppCtrlID iCtrlID);

    delegate void setProgressValueDelegate(int iPercentage);

    #region Public methods

    /// <summary>
    /// Toggles the lock on the current item's file or directory through NSUtility. Any exception is
    /// shown in a modal OK dialog with the exception text, and the dialog is disposed after it
    /// closes.
    /// </summary>
    async void OnOpenLockDir(object sender, EventArgs e)
    {
        try
        {
            NSUtility.ToggleLockFileDir(m_item.FileName, m_item);
        }
        catch (Exception ex)
        {
            var msg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", ex.Message, null, true);
            msg.RunModal(); // modal
            msg.Dispose();
        }
    }
    #endregion

    #region Event handlers

    /// <summary>
    /// GUIの更新
    /// </summary>
    private void PatchOfControllerDisplay(bool bUpdateLoupe)
    {
        // While a key is held, the whole refresh is skipped, including the guide, full-res and
        // tool updates below.
        if (m_bKeyPressing)
        {
            return;
        }

        // Parameters are reconciled only when processing returned a canceled status; any other
        // status goes straight to the panel refresh.
        if (returnStatus == MainProcessStatus.RETURN_CANCELED)
        {
            // Entered when a picker result came back, or when the original filter is active and
            // the developing designation is not 9.
            if (param.pickerMode != E_SELF_ADJ.E_SELF_ADJ_CANCEL
                || (rvToolController.FilterMode == EmFilterMode.FILTER_ORIGINAL
                    && param.clsAdjustmentParameters.uiDevelopingDesignation != 9))
            {
                // A picker result is copied in with copy(). The six field-present masks are saved
                // beforehand and restored after setAjustmentValue, so the copy does not change
                // which fields m_AdjustParam marks as present. The index passed is zero-based,
                // e.g. ManageNumber 1 gives 0.
                if (param.pickerMode != E_SELF_ADJ.E_SELF_ADJ_CANCEL)
                {
                    // SELF_ADJの結果が戻ってた場合
                    uint uiFieldPresents0 = m_AdjustParam.ulFieldPresents0;
                    uint uiFieldPresents1 = m_AdjustParam.ulFieldPresents1;
                    uint uiFieldPresents2 = m_AdjustParam.ulFieldPresents2;
                    uint uiFieldPresents3 = m_AdjustParam.ulFieldPresents3;
                    uint uiFieldPresents4 = m_AdjustParam.ulFieldPresents4;
                    uint uiFieldPresents5 = m_AdjustParam.ulFieldPresents5;

                    param.clsAdjustmentParameters.copy(ref m_AdjustParam);
                    m_MP.setAjustmentValue(ManageNumber - 1);

                    m_AdjustParam.ulFieldPresents0 = uiFieldPresents0;
                    m_AdjustParam.ulFieldPresents1 = uiFieldPresents1;
                    m_AdjustParam.ulFieldPresents2 = uiFieldPresents2;
                    m_AdjustParam.ulFieldPresents3 = uiFieldPresents3;
                    m_AdjustParam.ulFieldPresents4 = uiFieldPresents4;
                    m_AdjustParam.ulFieldPresents5 = uiFieldPresents5;
                }
                else
                {
                    // Auto-adjustment parameters take priority when present. Both copies leave the
                    // field-present masks as they were.
                    if (param.clsAutoAdjustmentParameters != null)
                    {
                        param.clsAutoAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
                    }
                    else
                    {
                        param.clsAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
                    }
                }
            }
        }
        // Panels are refreshed only for the window that was last active, and only on a full update
        // rather than a loupe-only one.
        if (LastActive == this)
        {
            if (!bUpdateLoupe)
            {
                // フィルタモードの切り替え
                setFilterModeToPanel();

                CtmPalettePanel adjustPanel = null;
                // Each picker mode looks for its panel type; fringe is searched in palette 2 and
                // the others in palette 1. Because the foreach keeps overwriting, the last
                // matching panel in the list wins.
                switch (param.pickerMode)
                {
                    case E_SELF_ADJ.E_SELF_ADJ_CANCEL:
                        break;
                    case E_SELF_ADJ.E_SELF_ADJ_COMMON:          // WB And Exposure
                        foreach (CtmPalettePanel ctmPanel in m_AdjustPalette1Controller.PanelControllers)
                        {
                            TotalAdjustPanel acPanel = ctmPanel as TotalAdjustPanel;
                            if (acPanel != null)
                            {
                                adjustPanel = acPanel;
                            }
                        }
                        break;
                    case E_SELF_ADJ.E_SELF_ADJ_MONOC:          // Monochrome Adjust
                        foreach (CtmPalettePanel ctmPanel in m_AdjustPalette1Controller.PanelControllers)
                        {
                            MonoTotalAdjustPanel mPanel = ctmPanel as MonoTotalAdjustPanel;
                            if (mPanel != null)
                            {
                                adjustPanel = mPanel;
                            }
                        }
                        break;
                    case E_SELF_ADJ.E_SELF_ADJ_COLORC:   // Color Adjust
                        foreach (CtmPalettePanel ctmPanel in m_AdjustPalette1Controller.PanelControllers)
                        {
                            ColorAdjustPanel adPanel = ctmPanel as ColorAdjustPanel;
                            if (adPanel != null)
                            {
                                adjustPanel = adPanel;
                            }
                        }
                        break;
                    case E_SELF_ADJ.E_SELF_ADJ_FRINGE: // Fringe Correct
                        foreach (CtmPalettePanel ctmPanel in m_AdjustPalette2Controller.PanelControllers)
                        {
                            FringeCorrectPanel fringePanel = (ctmPanel as FringeCorrectPanel);
                            if (fringePanel != null)
                            {
                                adjustPanel = fringePanel;
                            }
                        }
                        break;
                    default:
                        break;
                }

                // A found panel alone receives the capability and parameters. Otherwise, including
                // the cancel mode, both palette controllers receive them.
                if (adjustPanel != null)
                {
                    adjustPanel.CapabilityData = m_capability;
                    adjustPanel.AdjustParams = m_AdjustParam;
                }
                else
                {
                    m_AdjustPalette1Controller.CapabilityData = m_capability;
                    m_AdjustPalette2Controller.CapabilityData = m_capability;
                    m_AdjustPalette1Controller.AdjustParams = m_AdjustParam;
                    m_AdjustPalette2Controller.AdjustParams = m_AdjustParam;
                }

                m_AdjustPalette2Controller.ConfirmShowHide(m_bShowHideAdjust);
                // One-shot flag: the active-matrix change is run once for a newly created
                // document, then the flag is cleared.
                if (bCreateFromNewDocument)
                {
                    rvToolController.ActiveMatrixChanged4RvToolCtrl();
                    bCreateFromNewDocument = false;
                }
            }
        }

        // With the user filter active, the current parameters are stored as the custom backup and
        // also in the colour or monochrome backup, chosen by process mode. The matching backup
        // flag is set so that slot counts as filled.
        if (rvToolController.FilterMode == EmFilterMode.FILTER_USER)
        {
            {
                m_AdjustParam.copy(ref m_AdjustParamCustom);

                if (m_AdjustParam.eProcessMode == EProcessMode.PROCESS_COLOR)
                {
                    m_AdjustParam.copy(ref m_AdjustParamCustomColor);
                    m_bAdjustParamCustomBackupColor = true;
                }
                else
                {
                    m_AdjustParam.copy(ref m_AdjustParamCustomBw);
                    m_bAdjustParamCustomBackupBw = true;
                }
            }
        }

        // The guide always receives the current guide parameters, whichever branches ran above.
        m_Guide.setGuideInfoUpdate(m_GuideCtlParam);

        // Full-res status is refreshed when no full-res dialog exists, or when it exists but has
        // not started an interrupt.
        if ((m_dialogFullResCtrl == null) || (!m_dialogFullResCtrl.isInterruptStart))
        {
            // フルサイズプレビューダイアログの更新
            UpdateFullResStatus();
        }

        // Tool buttons are re-enabled only when the loupe is not locked.
        if (!IsLoupeLocking)
        {
            updateRvToolsEnable(true);
        }

        //天地左右回転最後位置がトッグルを戻し切る前だった事象ので追加
        dropDnListAspect.UpdateItem(m_AdjustParam.eAspectRatio);

    }

    /// <summary>
    /// 画像の更新
    /// </summary>
    /// <remarks>OnImageChanged()</remarks>
    private void UpdatePreview_ImageView_ImageChanged(object sender, EventArgs e)
    {
        // Cleared only in the backup case. That case skips the progress completion below, while a
        // loupe-only update still completes it.
        bool bApplicableUpdatePreview = true;

        // bUpdateLoupe here is the field, not a parameter. When set, only the loupe is rebuilt and
        // the main preview is left as it is.
        if (bUpdateLoupe)
        {
            // ルーペを再描画
            createLoupeImage();
        }
        else if (!m_bAdjustParamBackup)
        {
            // プレビューを再描画
            if (BaseImage != null && !m_GuideCtlParam.bWarning)
            {
                // 更新前の以前の画像を削除
                if (m_mode == EReviewMode.Fitin && pictureBox.zoomImage != null)
                {
                    // In Fit-in mode the cached zoom image is released and nulled, so the new base
                    // image is not shown next to a stale zoomed copy.
                    pictureBox.zoomImage.Dispose();
                    pictureBox.zoomImage = null;
                }
                // The using block disposes the image object that the branch below replaces, after
                // the new UIImage has been assigned.
                using (m_bKeyPressing ? pictureBox.ImageProcess : pictureBox.Image)
                {
                    // キー操作中はMouseIcon位置が画像更新中になっているので、
                    // 再表示するタイミングの絵画像を表示する
                    if (m_bKeyPressing)
                    {
                        // During a key press the cursor is shown and the frame goes to
                        // ImageProcess instead of Image. The using block then disposes the old
                        // ImageProcess rather than the main image.
                        pictureBox.ShowHideCursor(true);
                        pictureBox.ImageProcess = BaseImage.ToUIImage();
                    }
                    // 更新前の以前の画像を削除して新しい画像表示
                    else
                    {
                        pictureBox.Image = BaseImage.ToUIImage();
                    }
                }
                // Collection is forced right after the swap so the released bitmaps' memory can be
                // reclaimed.
                LanveNorUtility.garbageCollect();
            }

            // ポインタ位置の色を取得
            m_colorCurrentPoint = getColorCurrentPoint(
                            m_GuideCtlParam.Position.X,
                            (int)(pictureBox.PixelSize.Height - m_GuideCtlParam.Position.Y));
            // The colour is sampled with Y flipped against the pixel height, e.g. height 1000 and
            // guide Y 200 read row 800. It is then stored back into the guide parameters.
            m_GuideCtlParam.PositionColor = m_colorCurrentPoint;

            // FieldPresents が touchpoint の変更を指しているかどうか
            var isTouchPtChanged = SetAdjustmentParameters.IsFieldPresents(
                param.clsAdjustmentParameters,
                EAdjustmentParameters.TOUCHPOINT
            );

            // ルーペ領域がある場合は、ルーペ領域も再描画
            if (!m_loupeView.Frame.IsEmpty)
            {
                // An existing loupe frame means a loupe is on screen, so its image is disposed and
                // rebuilt. It is told whether the touchpoint field changed.
                DisposeLoupeImage(false);
                createLoupeImage(isTouchPtChanged);
            }
            // ストロークゲージが描画されていない時にストロークゲージを再描画したときはルーペ内に描画するためルーペの作成関数を呼ぶ
            else if (isTouchPtChanged)
            {
                // Create loupe image from HandlePictureMouseMoved
                m_ptLoupePointOld = Point.Zero;
                // With no loupe frame but a changed touchpoint, the old loupe point is reset to
                // zero and a mouse move at the saved OriginXY_bak is replayed through
                // HandlePictureMouseMoved to create the loupe.
                PictMouseMovedEventArgs me = new PictMouseMovedEventArgs(OriginXY_bak); // MAC-2025.7.15 ノイズ除去プリスト選択時、スクロールホイールでノイズ除去プレビューが消えてしまう unlock->lockで再表示するように
                HandlePictureMouseMoved(null, me);
            }

            // 画像位置同期の対象があり、かつAspect変更状態の場合には更新
            if (SetAdjustmentParameters.IsFieldPresents(
                                                                    param.clsAdjustmentParameters,
                                                                    EAdjustmentParameters.PERSPECTIVE_CORRECT_PARAM_OFFSET_X)
                || SetAdjustmentParameters.IsFieldPresents(
                                                                    param.clsAdjustmentParameters,
                                                                    EAdjustmentParameters.PERSPECTIVE_CORRECT_PARAM_OFFSET_Y)
                || SetAdjustmentParameters.IsFieldPresents(
                                                                    param.clsAdjustmentParameters,
                                                                    EAdjustmentParameters.FINAL_MAGNIFICATION_OFFSET_X)
                || SetAdjustmentParameters.IsFieldPresents(
                                                                    param.clsAdjustmentParameters,
                                                                    EAdjustmentParameters.FINAL_MAGNIFICATION_OFFSET_Y)
                )
            {


                // Any of the four perspective or magnification offset fields being present
                // triggers a scroll realignment after an aspect change.
                updateScroll_AfterChangeAspectRatio();
            }
        }
        else
        {
            // With a parameter backup pending, nothing is redrawn and the progress bar is left as
            // it is.
            bApplicableUpdatePreview = false;
        }

        if (bApplicableUpdatePreview)
        {
            // 100%完了のセットを確実にするために再度進捗状態をセット
            LanveNorUtility.Log("!!! try setProgressValue(100)", false);
            // Progress is forced to 100 unless a key is held; the log lines around it show whether
            // the call returned.
            if (!m_bKeyPressing)
                setProgressValue(100, param);
            LanveNorUtility.Log("!!! complete setProgressValue(100)", false);

            // nsobj is null when the page has no handler yet; resetProgressBar receives it as is.
            Foundation.NSObject nsobj = (Handler?.PlatformView as Foundation.NSObject);

            if (m_ResetProgresBarTimer == null)
            {
                // A reset timer firing after 0.5 seconds is scheduled only while the field is
                // null. This method never clears the field, so later calls reuse the existing one.
                m_ResetProgresBarTimer = Foundation.NSTimer.CreateScheduledTimer(0.5, (Foundation.NSTimer a) =>
                {
                    resetProgressBar(nsobj);
                });
            }

            // 保存画面表示中はGUIの更新が止まっていて、フルサイズダイアログが時間差で
            // メッセージに入り込んでくるので、水平線をすぐに表示できるタイミング
            // で表示できないので保存画面が表示状態であればここで100%パーに完了してもらう
            if (m_MP.isImageSaveDialogDisplayed() == true)
            {
                // While the save dialog is open, the bar is also reset at once rather than only
                // through the timer.
                resetProgressBar(nsobj);
            }
        }

        // The loupe cursor is re-placed only when the loupe is displayed and its lock status is
        // not ON_UNLOCK_HIDE.
        if (IsDisplayLoupe && m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.ON_UNLOCK_HIDE)
        {
            var mousepos = MacOSUtilsMgr.GetMouseLocation();

            // The screen mouse position is converted into window coordinates before the view
            // offsets are applied.
            CoreGraphics.CGPoint cursor = MacOSUtilsMgr.ConvertPointFromScreen(_uiw, mousepos);
            Microsoft.Maui.Graphics.Point pt = new Microsoft.Maui.Graphics.Point((double)cursor.X - pictureBox.X,
                                            (double)cursor.Y - rvToolController.Height);
            var scrollView = pictureBox.EnclosingScrollView;
            // X goes from window to scrolled image-view space: cursor X minus the image frame and
            // box offsets, plus scroll, minus the left ruler. E.g. 500 - 20 - 100 + 300 - 16 =
            // 664.
            pt.X = (double)cursor.X - pictureBox.imageView.Frame.X - pictureBox.X + scrollView.ScrollX - pictureBox.pnlRulerLeft.Width;
            // Y is also flipped against the page height. E.g. Height 800, cursor Y 300, box Y 40,
            // frame Y 0, scroll 0, ruler 16 gives 800 - 340 - 16 = 444.
            pt.Y = Height - ((double)cursor.Y + pictureBox.Y + pictureBox.imageView.Frame.Y) + scrollView.ScrollY - pictureBox.pnlRulerUpper.Height;

            // NSViewのメソッドで論理スクリーン座標をクライアント座標に変換してビュー座標へ変換
            bool bIn = false;

            // ptImage is tested against a rectangle that starts at the scroll offset. Its size is
            // the scroll view's at magnification 1.0 and the image frame's otherwise.
            var ptImage = pictureBox.ConvertPointFromView(pt);

            // ビュー上でのスクロール範囲
            var viewRectInPain = new Microsoft.Maui.Graphics.Rect(
                       scrollView.ScrollX,
                       scrollView.ScrollY,
                       (pictureBox.Magnification == 1.0) ? scrollView.Width : pictureBox.imageView.Frame.Width,
                       (pictureBox.Magnification == 1.0) ? scrollView.Height : pictureBox.imageView.Frame.Height
            );
            // The title bar height is subtracted so screenClientPt is a top-down client point that
            // can be compared with the picture box layout bounds.
            double titleBarHeight = 0;
            MacOSUtilsMgr.GetWindowTitleBarHeight(_uiw, ref titleBarHeight);
            var screenClientPt = new Microsoft.Maui.Graphics.Point((double)cursor.X, Height - (double)cursor.Y - titleBarHeight);

            // A cursor outside the picture box bounds leaves bIn false and keeps the system cursor
            // visible.
            if (!AbsLayout.GetLayoutBounds((Microsoft.Maui.IView)pictureBox).Contains(screenClientPt)) //MAC-2026.0.4 カーソルがルーペ表示エリアにある時はルーペカーソルを表示する
            {
                pictureBox.ShowHideCursor(true);
            }
            // マウス座標がスクロール範囲内にあるかどうか
            else if (0 <= ptImage.X
                && 0 <= ptImage.Y
                && viewRectInPain.Contains(ptImage))
            {
                // Inside only when both image coordinates are non-negative and the point lies in
                // the visible scroll rectangle.
                bIn = true;
            }
            else
            {
                pictureBox.ShowHideCursor(true);
            }

            // スクリーン座標ベースの入力座標を処理系へ入れて座標変換してもらう
            if (bIn)
            {
                // On entry, the state, the view origin and the image-space point are recorded for
                // the loupe and picker code.
                m_mouseSts = ReviewWindow.MouseState.Enter;
                OriginXY = pt;
                m_PtImage = pictureBox.ConvertPointFromView(pt);

                // The system cursor is hidden only when the loupe is not unconditionally locked,
                // no picker mode is active and the right button is not down.
                if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.ON_UNCONDITIONAL_LOCK
                    && pictureBox.ePickerMode != E_SELF_ADJ.E_SELF_ADJ_COMMON
                    && pictureBox.ePickerMode != E_SELF_ADJ.E_SELF_ADJ_MONOC
                    && pictureBox.ePickerMode != E_SELF_ADJ.E_SELF_ADJ_COLORC
                    && pictureBox.ePickerMode != E_SELF_ADJ.E_SELF_ADJ_FRINGE
                    && !pictureBox.m_bMouseRightDown)
                {
                    pictureBox.ShowHideCursor(false);
                }

                // Below Mac Catalyst 16 with a picker active, the cancel flag is cleared under its
                // lock and a lowest-priority thread runs updatePickerCursor.
                if (OperatingSystem.IsMacCatalystVersionAtLeast(16) == false)
                {
                    // Ventura 13
                    if (pictureBox.ePickerMode == E_SELF_ADJ.E_SELF_ADJ_COMMON
                        || pictureBox.ePickerMode == E_SELF_ADJ.E_SELF_ADJ_MONOC
                        || pictureBox.ePickerMode == E_SELF_ADJ.E_SELF_ADJ_COLORC
                        || pictureBox.ePickerMode == E_SELF_ADJ.E_SELF_ADJ_FRINGE)
                    {
                        cursorWatchThread = new Thread(updatePickerCursor);
                        cursorWatchThread.Priority = ThreadPriority.Lowest;
                        lock (lock4CursorWatch) { _bCancelCursorWatch = false; }
                        cursorWatchThread.Start();
                    }
                }
            }
            // Copied even when the cursor is outside, in which case it keeps the previous
            // OriginXY.
            OriginXY_loupe = OriginXY;

            // The non-short-circuit | evaluates both flags. The loupe is rebuilt when it is locked
            // or the cursor is inside.
            if (IsLoupeLocking | bIn)
            {
                createLoupeImage();
            }

        }
        // Records the filter mode at the end of every call, whichever branch ran.
        eTempFilter = rvToolController.FilterMode;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// 調整する場合、閉じる時の挙動設定値を考慮しダイアログの表示の有無を判定
    /// </summary>
    /// <param name="strMsg">"Do not save changes.の場合は"E_STR_MSGDLG_NOT_SAVE_SETTING""</param>
    private async void AskToSaveX3F(string strMsg)
    {
        // Stays Cancel unless a dialog returns OK or the save alert is suppressed.
        DialogResult dialogResult = DialogResult.Cancel;

        // 初期値
        string strDialogWarning = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/X3FSaveAlert");
        bool bFlg = false;
        string strDnrWarning = null;
        // The message key selects the "do not save" variant, which has its own suppression
        // preference.
        if (strMsg == "E_STR_MSGDLG_NOT_SAVE_SETTING") // SettingNotSaveが共用なので震り分け 20250714
        {
            //"Do not save changes."タイプ
            strDnrWarning = PreferenceManager.getSPhotoproXMLFileStringValue("Warning/X3FNotSaveAlert");
            bFlg = true;
        }

        // ダイアログ表示判定
        if (strDnrWarning == "0")
        {//表示しない場合
            if (bFlg) return; // 無条件終了
        }

        // ダイアログを表示する場合　
        if (strDialogWarning == "0" && (!bFlg))
        {//表示しない場合
            dialogResult = DialogResult.OK;
        }
        else
        {// ダイアログを表示する場合
            var warning = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", strMsg);
            dialogResult = warning.RunModal(); // modal

            // Ticking the box suppresses the alert for this variant and also sets the global
            // AllWarning preference to "0".
            if (warning.IsChecked)
            {
                // 初期値
                if (bFlg)
                {// Do not save changes.の場合
                    PreferenceManager.setSPhotoproXMLFileValue("Warning/X3FNotSaveAlert", "0");
                }
                else
                {
                    PreferenceManager.setSPhotoproXMLFileValue("Warning/X3FSaveAlert", "0");
                }
                PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0");
            }
        }

        // Only OK saves. Any other result calls HandleAdjustSectionChanged with rvToolController
        // and a null argument.
        if (dialogResult == DialogResult.OK)
        {
            //readFileInfoによるメタデータの再読込 20250314
            ImageFileInfo readFileInfo = null;
            // Failure is logged and reported as error C_12, but saving continues. A non-null
            // readFileInfo replaces the item's info even after a failure.
            EmReturn emReturn = m_MP.reReadFileInfoIfSkip(
                                                    m_item.imageFileInfoItem.imageFileInfo,
                                                    ref readFileInfo);
            if (emReturn != EmReturn.RETURN_SUCCESS)
            {
                // 12(0x0C):保存ファイルの書出し失敗
                LanveNorUtility.Log("************ E_ERRMSG_C_12 file:" + m_item.FileName);
                ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_12);
            }
            if (readFileInfo != null)
            {
                m_item.imageFileInfoItem.imageFileInfo = readFileInfo;
            }

            // ReadOnly属性をチェック(エラーの場合はticks 0が返る)
            Foundation.NSFileAttributes attributes = null;
            // A locked file shows a read-only error on the main thread and returns before the
            // tools are disabled or anything is written.
            if (NSUtility.IsFileDirLocked(m_item.imageFileInfoItem.imageFileInfo.FileName, ref attributes))
            {
                //保存先のパーミッションエラー
                UIKit.UIApplication.SharedApplication.InvokeOnMainThread(() =>
                {
                    var msg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_ERR_READONLY", m_item.imageFileInfoItem.imageFileInfo.FileName, false);
                    msg.RunModal(); // modal
                    msg.Dispose();
                });
                return;
            }

            // 以下で scene のプロパティ参照こまめにやるとGUIへのアクセスで
            // deadlockが発生するので見つけ次第、以下で扱う画像ファイルの情報に置き換えるかプロパティにコピー
            updateRvToolsEnable(false);

            // The last section is stored first, then the adjustment parameters are written to the
            // file.
            m_MP.setSppaLastSection(m_item.imageFileInfoItem.imageFileInfo,    // 処理
                rvToolController.eSppaSection,
                m_AdjustParam.eProcessMode);

            m_MP.saveX3FAdjustmentParametersMain(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParam);

            // 3.3-0シリーズより前のファイルではOldに変更、新フォーマットでは削除しない
            if (262144u <= m_item.imageFileInfoItem.imageFileInfo.version || // 3.3-0以降
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILE_TYPE_TIF   || // DNG Tiffは必要
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILE_TYPE_DNG)
            {
                int converetFrom = (int)rvToolController.eSppaSection;
                //3.3-0以降(新フォーマット)の場合はレジストリを更新する
                //一旦前回選択していた値を保存して次ファイル選択時に不正な値であれば前回値に基づいて値をセットする
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SppaSelectGroup", converetFrom.ToString());
            }

            // The thumbnail is rebuilt from the current parameters and base image before the list
            // item refreshes it.
            SetThumbnailImage(m_item.imageFileInfoItem.imageFileInfo, AdjustParam, BaseImage);
            m_item.RefreshThumbnailImage();

            // Update map-px-size from readfiinfo
            UpdateAllReviewItemInfo();

            // イメージファイル情報の取得
            ImageFileInfo imageFile = null;
            // A fresh read of the saved file is copied into the item only on success; on failure
            // the earlier info stays.
            FileIOManager fileIO = new FileIOManager();
            imageFile = new ImageFileInfo();
            EmReturn ret = fileIO.readFileInfo(m_item.imageFileInfoItem.imageFileInfo.FileName, imageFile, false, null, false, false);
            if (ret == EmReturn.RETURN_SUCCESS)
            {
                m_item.imageFileInfoItem.imageFileInfo.copyFileInfo(imageFile);
            }
        }
        else
        {
            //保存キャンセル時はPPA赤破線枠のステータスを戻す
            HandleAdjustSectionChanged(rvToolController, null);
        }
    }
    #endregion
}

/// <summary>
/// Scene delegate that passes activation and close requests to the review window through
/// IWindowDelegate.
/// </summary>
internal class ReviewWindowDelegate : UIKit.UISceneDelegate, IWindowClosingDelegate
{
    /// <summary>
    /// Set once in the constructor; every callback below dereferences it.
    /// </summary>
    internal IWindowDelegate m_delegate;

    public ReviewWindowDelegate(IWindowDelegate target)
    {
        m_delegate = target;
    }

    /// <summary>
    /// A scene becoming active is reported as the window becoming key.
    /// </summary>
    public override void DidBecomeActive(UIKit.UIScene scene)
    {
        m_delegate.WindowDidBecomeKey();
    }

    /// <summary>
    /// The close decision is returned unchanged from the target.
    /// </summary>
    public bool WindowShouldClose(Foundation.NSObject sender)
    {
        return m_delegate.WindowShouldClose(sender);
    }
}
