/*
 * Switches the main window between a thumbnail-only layout and horizontal or vertical split
 * layouts, and turns image comparison and its zoom synchronisation on and off.
 * HandleToggleDispThumb records the layout in m_eDispStatus, keeps the three layout buttons on the
 * bottom toolbar in step, and shows or hides the compare panes. HandleToggleImageCompare picks the
 * main and sub list items, calls HandleToggleDispThumb to rebuild the layout, and reports the
 * compare mode to the AppDelegate through ChangedCompareMode. The list view's isImageCompareMode
 * flag is switched off and on around those nested calls, which decides which branches the layout
 * code takes. The remaining handlers act on the two picture boxes, pictureBoxMw and
 * pictureBoxSubMw, whose isSelectedPictureBox flags mark the active one.
 */
using System;
using UIKit;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Point = Microsoft.Maui.Graphics.Point;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace LanveNor.Ui.Forms
{
    public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        /// <summary>
        /// ボタン押下
        /// </summary>
        private void HandleToggleDispThumb(E_DISP_THUMB_STATUS eDispThumbStatus)
        {
            // Pressing the button of the layout already shown changes nothing else; it only puts
            // that button's State back to true, so the current layout's button stays pressed.
            if (this.m_eDispStatus == eDispThumbStatus)
            {
                switch (m_eDispStatus)
                {
                    case E_DISP_THUMB_STATUS.E_DISP_THUMB:

                        frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = true;

                        break;

                    case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:

                        frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = true;

                        break;

                    case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:

                        frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = true;

                        break;
                }
                return;
            }

            // initDisp decides at the end whether the fit-in, actual-size and zoom controls are
            // enabled. It becomes true only in a split layout where either picture box already
            // holds an image, so thumbnail-only view always disables them.
            bool initDisp = false;

            // The previous status is kept so that leaving thumbnail-only view can call initImage
            // at the end.
            var preE_DISP_THUMB_STATUS = this.m_eDispStatus;

            this.m_eDispStatus = eDispThumbStatus;
            // When leaving the horizontal layout for another one, list auto-scrolling is turned
            // off. This check must run before the next line overwrites
            // splChangeDisp.eDispThumbStatus.
            if (splChangeDisp.eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL &&
                splChangeDisp.eDispThumbStatus != eDispThumbStatus)
            {
                ctmListView.DoEnsureVisible = false;
            }
            splChangeDisp.eDispThumbStatus = eDispThumbStatus;
            // The splitter and the list view both get the new status, so they stay in step with
            // m_eDispStatus.
            ctmListView.m_eThumbType = eDispThumbStatus;

            if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                // Entering thumbnail view while comparing: every item marked as the sub image
                // becomes an ordinary selection, and every sub mark is cleared, so no item keeps
                // the sub state outside compare mode.
                if (ctmListView.isImageCompareMode)
                {
                    for (int i = 0; i < ctmListView.Items.Count; i++)
                    {
                        if (ctmListView.Items[i].SelectedSub)
                        {
                            ctmListView.Items[i].Selected = true;
                        }
                        ctmListView.Items[i].SelectedSub = false;
                    }
                    ctmListView.isImageCompareMode = false;

                    // The sync button and the compare mode selector are disabled, and the
                    // AppDelegate is told comparison is invalid. m_eImageCompareMode is then
                    // re-read from the selector's IntValue, so it follows whatever the selector
                    // holds after that call.
                    frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE_SYNC).Enabled = false;
                    frmToolStripBottom.ImageCompareController().Enabled(false);
                    (UIApplication.SharedApplication.Delegate as AppDelegate)
                        .ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_INVALID);
                    m_eImageCompareMode =
                        (E_IMAGECOMPARE_MODE) frmToolStripBottom.ImageCompareController().IntValue;

                    frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE).State = false;
                }
                // Both image paths and both images are cleared. The main picture box becomes the
                // active one again.
                mainPath = null;
                subPath = null;
                pictureBoxMw.clearImage();
                pictureBoxSubMw.clearImage();

                pictureBoxMw.isSelectedPictureBox = true;
                pictureBoxSubMw.isSelectedPictureBox = false;

                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = true;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = false;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = false;
                initDisp = false;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = true;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = false;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = false;
                // The list button picks the tile renderer. Otherwise the default renderer is used,
                // with its thumbnail size taken from the bottom toolbar slider.
                if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State)
                {
                    CtmListViewRenderers.TilesRenderer renderer = new CtmListViewRenderers.TilesRenderer();
                    ctmListView.SetRenderer(renderer);
                }
                else
                {
                    CtmListViewRenderers.DefaultRenderer renderer = new CtmListViewRenderers.DefaultRenderer();
                    int val = (int) this.frmToolStripBottom.Slider().Value;
                    // A slider value of 110 leaves ThumbnailSize unchanged. Any other value is
                    // used for both sides, for example 80 gives an 80 x 80 size. The size is set
                    // before the renderer is installed.
                    if (val != 110)
                    {
                        ctmListView.ThumbnailSize = new CGSize(val, val);
                    }
                    ctmListView.SetRenderer(renderer);
                }

                // 比較表示系コントロールを非表示に
                ((VisualElement)splChangeDisp.Subviews[0]).IsVisible = false;
                // With the first subview hidden, the second subview is given the whole frame of
                // splChangeDisp, starting at the origin.
                splChangeDisp.absLayout.SetLayoutBounds((IView)splChangeDisp.Subviews[1], new Rect(
                    Point.Zero,
                    ((VisualElement)splChangeDisp).Frame.Size));

                // 選択フリー選択ボタンの表示が再処理でもずっと消えているため対応
                btnSelectFreeItems.IsEnabled = false;
                btnSelectFreeItems.IsVisible = false;
            }
            else if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
            {
                // initDisp becomes true when either picture box already has an image.
                if (pictureBoxMw.Image != null)
                {
                    initDisp = true;
                }
                if (pictureBoxSubMw.Image != null)
                {
                    initDisp = true;
                }
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = false;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = true;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = false;
                // In overlap compare mode, the AppDelegate is switched to on-top while the
                // splitter and picture boxes are laid out. Overlap is set again after
                // splCmpDisp.AdjustSubviews.
                if (ctmListView.isImageCompareMode &&
                    frmToolStripBottom.ImageCompareController().IntValue == (int)E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP)
                {
                    (UIApplication.SharedApplication.Delegate as AppDelegate).
                        ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_ONTOP);
                }

                // 比較表示系コントロールを表示に
                ((VisualElement)splChangeDisp.Subviews[0]).IsVisible = true;
                splChangeDisp.IsVertical = false;
                // The orientation is set before the splitter position is computed.
                setSplitterPositionOfQuickCheck();
                // A picture box without an image has its scroll view frame updated through its
                // no-image path.
                if (pictureBoxMw.Image == null)
                {
                    pictureBoxMw.updatedScrollViewNoImageFrameSize();
                }
                if (pictureBoxSubMw.Image == null)
                {
                    pictureBoxSubMw.updatedScrollViewNoImageFrameSize();
                }

                splCmpDisp.AdjustSubviews();
                if (ctmListView.isImageCompareMode &&
                    frmToolStripBottom.ImageCompareController().IntValue == (int)E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP)
                {
                    (UIApplication.SharedApplication.Delegate as AppDelegate).
                        ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP);
                }

                // 選択フリー選択ボタンの表示が再処理でもずっと消えているため対応
                btnSelectFreeItems.IsEnabled = true;
                btnSelectFreeItems.IsVisible = true;
            }
            else if (eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
            {
                if (pictureBoxMw.Image != null)
                {
                    initDisp = true;
                }
                if (pictureBoxSubMw.Image != null)
                {
                    initDisp = true;
                }
                // ボタンが押された状態に更新
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State = false;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_H).State = false;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_V).State = true;

                // This is the same overlap detour as the horizontal branch, except that the
                // AppDelegate is held in beside mode during the layout steps.
                if (ctmListView.isImageCompareMode &&
                    frmToolStripBottom.ImageCompareController().IntValue == (int)E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP)
                {
                    (UIApplication.SharedApplication.Delegate as AppDelegate).
                        ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_BESIDE);
                }

                // 比較表示系コントロールを表示に
                ((VisualElement)splChangeDisp.Subviews[0]).IsVisible = true;
                splChangeDisp.IsVertical = true;
                setSplitterPositionOfQuickCheck();
                if (pictureBoxMw.Image == null)
                {
                    pictureBoxMw.updatedScrollViewNoImageFrameSize();
                }
                if (pictureBoxSubMw.Image == null)
                {
                    pictureBoxSubMw.updatedScrollViewNoImageFrameSize();
                }
				
                splCmpDisp.AdjustSubviews();
                if (ctmListView.isImageCompareMode &&
                    frmToolStripBottom.ImageCompareController().IntValue == (int)E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP)
                {
                    (UIApplication.SharedApplication.Delegate as AppDelegate).
                        ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP);
                }

                // 選択フリー選択ボタンの表示が再処理でもずっと消えているため対応
                btnSelectFreeItems.IsEnabled = true;
                btnSelectFreeItems.IsVisible = true;
            }

            // The fit-in, actual-size and zoom controls follow initDisp.
            setEnabledFrmToolStripBottom(initDisp);
            // initImage runs only when the window is leaving thumbnail-only view.
            if (preE_DISP_THUMB_STATUS == E_DISP_THUMB_STATUS.E_DISP_THUMB)
            {
                initImage();
            }
        }

        /// <summary>
        /// Runs when the compare button is toggled; the sender's State holds the new state. Each
        /// branch ends by adjusting the compare splitter and refreshing the list.
        /// </summary>
        private void HandleToggleImageCompare(object sender, EventArgs e)
        {
            // 枠線のリセット
            pictureBoxMw.BorderThin = 0;
            pictureBoxSubMw.BorderThin = 0;

            if ((sender as CtmButton).State)
            {
                // 画像比較系の表示切り替え
                E_DISP_THUMB_STATUS temp_eDispThumbStatus = this.m_eDispStatus;

                // Initial picks: with no selection, items 0 and 1; with one selection, the
                // selected item and the item after it; with several, the first and last selected.
                // For example, with items 0–4 and item 2 selected, main is 2 and sub is 3. If item
                // 4 is selected instead, sub stays null. All marks are then cleared and are set
                // again after the layout is rebuilt.
                CtmListViewItem mainItem = null;
                CtmListViewItem subItem = null;

                // 比較画像の初期選択処理
                if (ctmListView.Items.Count > 0)
                {
                    if (ctmListView.SelectedItems.Count == 0)
                    {
                        // 一つも選択されていない場合は1,2表示
                        mainItem = ctmListView.Items[0];
                        if (ctmListView.Items.Count > 1)
                        {
                            subItem = ctmListView.Items[1];
                        }
                    }
                    else if (ctmListView.SelectedItems.Count == 1)
                    {
                        // 一つ選択されている場合は選択中、次のアイテムを表示
                        mainItem = ctmListView.SelectedItems[0];

                        // 比較メイン表示となるため、トップに表示できるよう選択解除する
                        mainItem.Selected = false;

                        // The bounds check keeps a selected last item from having a sub item.
                        if (ctmListView.Items.Count > mainItem.Index + 1)
                        {
                            subItem = ctmListView.Items[mainItem.Index + 1];
                        }
                    }
                    else if (ctmListView.SelectedItems.Count > 1)
                    {
                        // 複数選択してたら最初と最後を表示
                        mainItem = ctmListView.SelectedItems[0];
                        subItem = ctmListView.SelectedItems[ctmListView.SelectedItems.Count - 1];
                    }

                    for (int i = 0; i < ctmListView.Items.Count; i++)
                    {
                        ctmListView.Items[i].Selected = false;
                        ctmListView.Items[i].SelectedSub = false;
                    }
                }

                // While the flag is false, a nested HandleToggleDispThumb call skips its overlap
                // detour and its compare-exit handling.
                ctmListView.isImageCompareMode = false;

                // 比較モードを切り替えると、サムネイルが表示されなくなる為、拡大モードを切り替える
                if (temp_eDispThumbStatus != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL &&
                    temp_eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_VERTICAL &&
                    m_eImageCompareMode == E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_ONTOP)
                {
                    HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
                }

                // Comparison is marked active, and the sync button and mode selector are enabled.
                ctmListView.isImageCompareMode = true;

                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE_SYNC).Enabled = true;
                frmToolStripBottom.ImageCompareController().Enabled(true);

                // On first use there is no mode yet, so beside mode is chosen, shown on the
                // selector, and the borders are set to widths 1 and 3.
                if (m_eImageCompareMode == E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_INVALID)
                {
                    m_eImageCompareMode = E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_BESIDE;
                   frmToolStripBottom.ImageCompareController().IntValue = (int)m_eImageCompareMode;
                    pictureBoxMw.BorderThin = 1;
                    pictureBoxSubMw.BorderThin = 3;
                }
                AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                // For on-top mode in the horizontal layout, the AppDelegate is switched to beside
                // mode first. m_eImageCompareMode is saved and put back around that call, so the
                // following ChangedCompareMode reports the saved mode.
                if (m_eImageCompareMode == E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_ONTOP &&
                    temp_eDispThumbStatus == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                {
                    // のりしろ表示一つ前のDISPTHUMBに表示するため、リサイズしておく
                    E_IMAGECOMPARE_MODE preMode = m_eImageCompareMode;
                    appDelegate.ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_BESIDE);
                    m_eImageCompareMode = preMode;
                }
                appDelegate.ChangedCompareMode(m_eImageCompareMode);

                // The flag is false again while the layout is rebuilt. Horizontal calls
                // HandleToggleDispThumb with its own status, which hits the early return and only
                // re-presses the button. Vertical goes through horizontal and back to vertical,
                // forcing a full rebuild. Thumbnail-only moves to horizontal.
                ctmListView.isImageCompareMode = false;

                switch (temp_eDispThumbStatus)
                {
                   case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:
                       HandleToggleDispThumb(temp_eDispThumbStatus);
                       break;
                    case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:
                        HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
                        HandleToggleDispThumb(temp_eDispThumbStatus);
                        break;
                    case E_DISP_THUMB_STATUS.E_DISP_THUMB:
                        HandleToggleDispThumb(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
                        break;
                }

                ctmListView.isImageCompareMode = true;

                // mainItem is null only when the list is empty. In that case the main pane shows
                // the not-selected message.
                if (mainItem != null)
                {
                    mainItem.Selected = true;
                }
                else
                {
                    lblPictBoxErrMsg.Text = getStringText("E_STR_INFO_IMAGE_NOT_SELECT");
                    lblPictBoxErrMsg.IsVisible = true;
                }
                // The marks are set in two passes. First subItem is Selected while the sub picture
                // box is active; then mainItem is Selected while the main picture box is active.
                // The end state is: main item Selected, sub item SelectedSub, main picture box
                // active. Keep this order when changing it.
                if (subItem != null)
                {
                    // レンダラ側で、メインを0番目に設定しているため、初期値として設定し直す
                    mainItem.SelectedSub = true;
                    mainItem.Selected = false;
                    pictureBoxMw.isSelectedPictureBox = false;
                    pictureBoxSubMw.isSelectedPictureBox = true;
                    subItem.SelectedSub = false;
                    subItem.Selected = true;

                    pictureBoxMw.isSelectedPictureBox = true;
                    pictureBoxSubMw.isSelectedPictureBox = false;
                    mainItem.SelectedSub = false;
                    mainItem.Selected = true;
                    subItem.SelectedSub = true;
                    subItem.Selected = false;
                    // If the sub picture box still has no image after the two passes, the sub pane
                    // shows a no-image message.
                    if (pictureBoxSubMw.Image == null)
                    {
                        lblPictBoxSubErrMsg.Text = getStringText("E_STR_MESSAGE_QUICK_NO_IMAGE");
                        lblPictBoxSubErrMsg.IsVisible = true;
                    }
                }
                else
                {
                    lblPictBoxSubErrMsg.Text = getStringText("E_STR_INFO_IMAGE_NOT_SELECT");
                    lblPictBoxSubErrMsg.IsVisible = true;
                }

                // isAfterItemFocus stays true unless the sub item comes before the main item. For
                // example, main 5 and sub 2 gives false. It is passed to EnsureVisible along with
                // the main item's index.
                bool isAfterItemFocus = true;

                if (mainItem != null &&
                    subItem != null)
                {
                    if (mainItem.Index < subItem.Index)
                    {
                        isAfterItemFocus = true;
                    }
                    else
                    {
                        isAfterItemFocus = false;
                    }

                }

                if (mainItem != null)
                {
                    // 初期位置設定
                    ctmListView.EnsureVisible(mainItem.Index, isAfterItemFocus);
                }

                // Sync is switched on each time comparison starts, in the button and in
                // m_imageCompareSyncMode.
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE_SYNC).State = true;
                m_imageCompareSyncMode = true;


                // A fitted main image puts both zoom combos at fit/actual size and fits both
                // windows. It also resets the main scroll point and sets m_preDisplayRatio to the
                // 400 step.
                if (pictureBoxMw.Image != null &&
                    pictureBoxMw.FitIn == true)
                {

                    m_firstDisplayRatio = E_ZOOM_SIZE.E_ZOOM_FIT_ACTUAL_SIZE;
                    ZoomPictBoxCmb(m_firstDisplayRatio, true);
                    ZoomPictBoxSubCmb(m_firstDisplayRatio, true);
                    ActionFitIn();
                    ActionFitInForSubWindow();
                    m_mainScrollPoint = CGPoint.Empty;

                    m_preDisplayRatio = E_ZOOM_SIZE.E_ZOOM_400;
                }

                // 画像比較処理
                if (m_eImageCompareMode == E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP)
                {
                    // Overlap mode is applied again by passing through beside mode first.
                    appDelegate.ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_BESIDE);
                    appDelegate.ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP);
                }
                else
                {
                    // 残留ものNG対策
                    pictureBoxMw.BorderThin = 1;
                    pictureBoxSubMw.BorderThin = 3;
                }

                // 画像連動
                if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE_SYNC)
                        .State)
                {
                    // The sync button was set to true above, so the list view's sync flag is
                    // turned on too.
                    m_imageCompareSyncMode = true;
                    ctmListView.isImageCompareSyncMode = true;
                }
            }
            else
            {
                // Turning comparison off: the AppDelegate goes to beside mode, every sub mark is
                // cleared, both paths are dropped, and only the sub picture box's image is
                // cleared.
                AppDelegate appDelegate2 = UIApplication.SharedApplication.Delegate as AppDelegate;
                appDelegate2.ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_BESIDE);
                for (int i = 0; i < ctmListView.Items.Count; i++)
                {
                    ctmListView.Items[i].SelectedSub = false;
                }

                mainPath = null;
                subPath = null;

                pictureBoxSubMw.clearImage();

                ctmListView.isImageCompareMode = false;
                frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_IMAGE_COMPARE_SYNC).Enabled = false;
                m_imageCompareSyncMode = false;
                frmToolStripBottom.ImageCompareController().Enabled(false);
                // The main picture box becomes active again before the AppDelegate is told
                // comparison is invalid.
                pictureBoxMw.isSelectedPictureBox = true;
                pictureBoxSubMw.isSelectedPictureBox = false;
                appDelegate2.ChangedCompareMode(E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_INVALID);
                // The mode is re-read from the selector after the invalid call, then initImage
                // reloads the display.
                m_eImageCompareMode = (E_IMAGECOMPARE_MODE) frmToolStripBottom.ImageCompareController().IntValue;
                initImage();
                // The zoom ratios are reset only when a first display ratio had been recorded when
                // comparison started.
                if( m_firstDisplayRatio != E_ZOOM_SIZE.E_ZOOM_INVALID)
                {
                    m_firstDisplayRatio = E_ZOOM_SIZE.E_ZOOM_INVALID;
                    m_preDisplayRatio = E_ZOOM_SIZE.E_ZOOM_400;
                }
            }

            splCmpDisp.AdjustSubviews();
            ctmListView.Refresh();
        }
 
        /// <summary>
        /// Runs when the sync button is toggled; the sender's State holds the new state.
        /// </summary>
        private void HandleToggleImageCompareSync(object sender, EventArgs e)
        {
            if((sender as CtmButton).State)
            {
                ctmListView.isImageCompareSyncMode = true;
                Size zero = Size.Zero;
                if( zero != Size.Zero && !pictureBoxMw.FitIn && !pictureBoxSubMw.FitIn)
                {
                    pictureBoxMw.SetCompareImage(zero);
                    pictureBoxSubMw.SetCompareImage(zero);
                    if( pictureBoxMw.isSelectedPictureBox)
                    {
                        m_preDisplayRatio = SetZoomFromMagnification(pictureBoxMw.Magnification);
                        ZoomPictBoxSubCmb(m_preDisplayRatio, true);
                    }
                    else
                    {
                        m_preDisplayRatio = SetZoomFromMagnification(pictureBoxSubMw.Magnification);
                        ZoomPictBoxCmb(m_preDisplayRatio, true);
                    }

                }
                else if( pictureBoxMw.isSelectedPictureBox)
                {
                    // With the main picture box active, a fitted main image also fits the sub
                    // window. Otherwise the zoom step derived from the main magnification is
                    // applied to the sub zoom combo.
                    if (pictureBoxMw.FitIn)
                    {
                        ActionFitInForSubWindow();
                    }
                    else
                    {
                        if (Size.Zero != zero)
                        {
                            pictureBoxMw.SetCompareImage(zero);
                            pictureBoxSubMw.SetCompareImage(zero);
                        }
                        m_preDisplayRatio = SetZoomFromMagnification(pictureBoxMw.Magnification);
                        ZoomPictBoxSubCmb(m_preDisplayRatio, true);
                    }
                }
                else
                {
                    // This mirrors the main case: with the sub picture box active, its fit-in or
                    // its magnification drives the main picture box.
                    if (pictureBoxSubMw.FitIn)
                    {
                        ActionFitIn();
                    }
                    else
                    {
                        if (Size.Zero != zero)
                        {
                            pictureBoxMw.SetCompareImage(zero);
                            pictureBoxSubMw.SetCompareImage(zero);
                        }
                        m_preDisplayRatio = SetZoomFromMagnification(pictureBoxSubMw.Magnification);
                        ZoomPictBoxCmb(m_preDisplayRatio, true);
                    }
                }
                // The window flag is set last, after the zoom of the other picture box has been
                // updated.
                m_imageCompareSyncMode = true;
            }
            else
            {
                // Turning sync off clears both sync flags.
                ctmListView.isImageCompareSyncMode = false;
                m_imageCompareSyncMode = false;
                // When both images are present and their original pixel sizes differ, for example
                // 1920x1080 and 1280x720, both picture boxes return to their original images.
                // Equal sizes, or a missing image, leave them unchanged.
                if ((pictureBoxMw.Image != null) && (pictureBoxSubMw.Image != null)) {
                    Size orgPixelsSize = pictureBoxMw.orgPixelsSize; 
                    Size orgPixelsSize2 = pictureBoxSubMw.orgPixelsSize; 
                    if (orgPixelsSize.Width != orgPixelsSize2.Width || orgPixelsSize.Height != orgPixelsSize2.Height) {
                        pictureBoxMw.SetOrgImage();
                        pictureBoxSubMw.SetOrgImage();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the overlap switch is pressed. It acts only while comparing with the overlap
        /// mode selected; in all other cases it returns at once.
        /// </summary>
        public void HandleCompareOverrapChangeButton(object sender, EventArgs e)
        {
            if (!ctmListView.isImageCompareMode)
            {
                return;
            }
            if ((int)frmToolStripBottom.ImageCompareController().IntValue != (int)E_IMAGECOMPARE_MODE.E_IMAGECOMPARE_OVERLAP)
            {
                return;
            }

            // Borders are removed during the swap and set back to width 1 on both panes at the
            // end.
            pictureBoxMw.BorderThin = 0;
            pictureBoxSubMw.BorderThin = 0;

            // The active picture box is swapped, and only its pane is left visible. Its
            // magnification is read before the layout changes, so the zoom controller shows the
            // value of the pane now on display.
            float zoomVal = 0f;
            // レイアウトを切り替える前にイメージズーム変更値を取得しておく
            if (pictureBoxMw.isSelectedPictureBox)
            {
                pictureBoxMw.isSelectedPictureBox = false;
                ((VisualElement)splCmpDisp.Subviews[0]).IsVisible = false;

                // 変更後のイメージズーム値をズームコントローラ上に表示しておく
                pictureBoxSubMw.isSelectedPictureBox = true;
                ((VisualElement)splCmpDisp.Subviews[1]).IsVisible = true;

                zoomVal = pictureBoxSubMw.Magnification;
            }
            else
            {
                pictureBoxMw.isSelectedPictureBox = true;
                ((VisualElement)splCmpDisp.Subviews[0]).IsVisible = true;

                pictureBoxSubMw.isSelectedPictureBox = false;
                ((VisualElement)splCmpDisp.Subviews[1]).IsVisible = false;

                // 変更後のイメージズーム値をズームコントローラ上に表示しておく
                zoomVal = pictureBoxMw.Magnification;
            }

            frmToolStripBottom.ImageZoomController().Zoom(zoomVal);

            // The compare splitter's orientation flips on every press.
            splCmpDisp.IsVertical = !splCmpDisp.IsVertical;

            if (ctmListView.isImageCompareMode)
            {
                // The list marks are swapped to match the new active pane. The item returned as
                // main becomes SelectedSub, and the sub item becomes the selected one through
                // SelectedNonRefresh. The list then scrolls to the sub item, using the same
                // before/after rule as when comparison starts.
                CtmListViewItem mainItem = GetCtmListViewMainItem();
                CtmListViewItem subItem = GetCtmListViewSubItem();
                bool isAfterItemFocus = true;

                if (mainItem != null &&
                    subItem != null)
                {
                    if (mainItem.Index < subItem.Index)
                    {
                        isAfterItemFocus = true;
                    }
                    else
                    {
                        isAfterItemFocus = false;
                    }

                }

                if (mainItem != null)
                {
                    // レンダラ側で、メインを0番目に設定しているため、初期値として設定し直す
                    mainItem.SelectedNonRefresh = false;
                    mainItem.SelectedSub = true;
                    
                    if (subItem != null)
                    {
                        subItem.SelectedNonRefresh = true;
                        subItem.SelectedSub = false;

                        // 初期位置設定
                        ctmListView.EnsureVisible(subItem.Index, isAfterItemFocus);
                    }

                }
                else if (subItem != null)
                {
                    // レンダラ側で、メインを0番目に設定しているため、初期値として設定し直す
                    subItem.SelectedNonRefresh = true;
                    subItem.SelectedSub = false;
                }

            }
            // The main item information is updated after the marks have changed.
            UpdateMainItemInfo();

            // 残留ものNG対策
            pictureBoxMw.BorderThin = 1;
            pictureBoxSubMw.BorderThin = 1;
        }

        /// <summary>
        /// One flag enables or disables the fit-in button, the actual-size button and the zoom
        /// controller together.
        /// </summary>
        private void setEnabledFrmToolStripBottom(bool bEnableFlag)
        {
            // 画面に合わせるボタン
            frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_FITIN_MW).Enabled = bEnableFlag;
            // 実寸
            frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_ORIGINAL_SIZE).Enabled = bEnableFlag;
            // ズームコントローラ
            frmToolStripBottom.ImageZoomController().Enabled(bEnableFlag);
        }
    }
}
