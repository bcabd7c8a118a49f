/*
 * Handles mouse clicks and menu events for the main window's two still-image preview boxes,
 * thumbnail list, folder tree and display menu. A click on a preview box does one of two things.
 * On the unselected box, it moves the selection between the base box (pictBox) and the comparison
 * box (pictBoxSub) and keeps the list's selected and other-focus items in step with
 * m_ThumbBaseIndex and m_ThumbSubIndex. On the already selected box, it zooms, fits or swaps.
 * convertPictBox swaps the two thumbnail indices, reloads both boxes and carries zoom and scroll
 * offsets across, using syncMovePictBox to copy a scroll position measured from each image's
 * centre. Menu-opening handlers set each item's Enabled and Checked state from a review/loupe lock
 * query and per-item rules, and the other click handlers forward to view, filter and folder
 * functions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor
{
	public partial class MainWindow : Form
    {
        #region イベント

        /// <summary>
        /// 静止画用プレビュー ピクチャボックス クリック（基準画像 or 比較画像の切替）
        /// </summary>
        private void CtmPictureBox_Click(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to CtmPictureBox
            // controls; bSelect is true when the box named "pictBox" was clicked and false for any
            // other box.
            LanveNor.Ui.Control.CtmPictureBox ctmPictBox = (LanveNor.Ui.Control.CtmPictureBox)sender;
            bool bSelect = ctmPictBox.Name.Equals("pictBox") ? true : false;
            // changeFlg is true only when the click lands on the box that was not selected;
            // isBaseSelected is updated before branching, whichever branch runs.
            bool changeFlg = !(isBaseSelected == bSelect);
            isBaseSelected = bSelect;
            if (changeFlg == true)
            {
                // Exactly one of the two boxes carries bSelected, and both are repainted so the
                // highlight moves.
                pictBox.bSelected = bSelect;
                pictBoxSub.bSelected = !bSelect;

                pictBox.customPaint();
                pictBoxSub.customPaint();

                // The list selection follows the newly selected box, while OtherFocusIndex gets
                // the other box's thumbnail index; isThumbChanging is set to true before the
                // selection call and is not cleared in this method.
                int selectItemIndex = (bSelect == true) ? m_ThumbBaseIndex : m_ThumbSubIndex;
                isThumbChanging = true;
                ctmListView.OtherFocusIndex = (bSelect == true) ? m_ThumbSubIndex : m_ThumbBaseIndex;
                ctmListView.SelectAnyItem(selectItemIndex, -1);
                // A negative index skips focusing and scrolling. The EnsureVisible flag is true
                // when the selected item lies after the lower of the two indices, e.g. base 3 and
                // sub 7: selecting 7 gives true, selecting 3 gives false.
                if (selectItemIndex >= 0)
                {
                    ctmListView.Items[selectItemIndex].Focused = true;
                    // When both indices are equal the flag is false, since the minimum then equals
                    // the selected index.
                    bool cond = Math.Min(m_ThumbBaseIndex, m_ThumbSubIndex) < selectItemIndex;
                    ctmListView.EnsureVisible(selectItemIndex, cond);
                }
            }
            else if ((ctmPictBox.Image != null) && ( m_mouseSts == MouseState.EnterImage))
            {
                // Reached only when the already selected box is clicked with the pointer over the
                // image. In mode 1 the press point is turned into image coordinates by removing
                // the rounded draw offset and dividing by the magnification, e.g. X 300, draw X
                // 100.4 → 100, magnification 0.5 gives image X 400.
                if (ctmPictBox.m_mode == 1)
                {
                    Point centerPos = new Point((int)(((float)DraggingOldPos.X - Math.Round(ctmPictBox.m_rectDrawMw.X)) / ctmPictBox.m_fMagnificationOfMw), 
                        (int)(((float)DraggingOldPos.Y - Math.Round(ctmPictBox.m_rectDrawMw.Y)) / ctmPictBox.m_fMagnificationOfMw));

                    // The zoom uses m_fDispRatio and is centred on the image point just computed.
                    ZoomPictbox_SelectRatio(m_fDispRatio, true, centerPos, -1);
                }
                else if ((DraggingPos.X == DraggingOldPos.X) && (DraggingPos.Y == DraggingOldPos.Y))
                {
                    // Fit-in ボタンを押したのと同じ処理
                    btnFitin_Click_Func(true);
                    // This branch, outside mode 1, runs only when the press and release positions
                    // match, i.e. a click without a drag, and it returns the view to the fit-in
                    // state.
                    DraggingPos = DraggingOldPos;
                }
            }
            else if ((ctmPictBox.Image != null) && (m_mouseSts == MouseState.EnterChange) && isComparison && m_compView == compViewMode.Overlap)
            {
                // With the pointer in the change area during an overlap comparison, clicking the
                // selected box swaps base and comparison, including the list selection.
                convertPictBox(true);
            }
        }

        #endregion // end of region イベント

        // === 表示位置同期 ===
        public void syncMovePictBox(LanveNor.Ui.Control.CtmPictureBox trgPictBox, LanveNor.Ui.Control.CtmPictureBox parPictBox, bool bForced = false)
        {
            // trgPictBox is the box whose position is read and parPictBox the one that is moved;
            // orgImg and parImg are the quick-check images for those sides, chosen by whether
            // trgPictBox is the base box.
            Image orgImg = trgPictBox.Name.Equals("pictBox") ? m_ImageBaseQuickCheck : m_ImageSubQuickCheck;
            Image parImg = trgPictBox.Name.Equals("pictBox") ? m_ImageSubQuickCheck : m_ImageBaseQuickCheck;

            // Nothing is synced unless both boxes show an image.
            if ((trgPictBox.Image == null) || (parPictBox.Image == null))
                return;

            // Runs only with comparison and display sync both on, unless bForced overrides them,
            // as convertPictBox does.
            if ((isComparison && isDisplaySync) | bForced)
            {
                // An offset stays 0 on any axis where either box lacks a visible scrollbar, which
                // puts par at its own image centre on that axis.
                int offsetX = 0;
                int offsetY = 0;

                if (trgPictBox.HScroll.Visible && parPictBox.HScroll.Visible)
                {
                    // The offset is the scroll value minus the scaled half-width, i.e. how far the
                    // view sits from the image centre in display pixels; e.g. width 4000 at
                    // magnification 0.25 gives a centre of 500, and a scroll value of 620 gives
                    // offsetX 120.
                    float fCntPixcel = ((float)orgImg.Width / 2) * trgPictBox.m_fMagnificationOfMw;
                    float HScr_Pos = trgPictBox.HScroll.fValue;
                    offsetX = (int)Math.Round(HScr_Pos - fCntPixcel);
                }
                if (trgPictBox.VScroll.Visible && parPictBox.VScroll.Visible)
                {
                    float fCntPixcel = ((float)orgImg.Height / 2) * trgPictBox.m_fMagnificationOfMw;
                    float VScr_Pos = trgPictBox.VScroll.fValue;
                    offsetY = (int)Math.Round(VScr_Pos - fCntPixcel);
                }

                // The same display-pixel offset is added to par's own scaled centre, so both views
                // sit equally far from their centres even when image sizes differ; continuing the
                // example, width 6000 at 0.2 gives 600, so par's horizontal value becomes 720.
                float posBaseX = ((float)parImg.Width  / 2) * parPictBox.m_fMagnificationOfMw;
                float posBaseY = ((float)parImg.Height / 2) * parPictBox.m_fMagnificationOfMw;

                // isSync is raised on a par scrollbar only when the source's maximum exceeds
                // par's, and both flags are cleared again once the values are written.
                if (trgPictBox.HScroll.iMaximum > parPictBox.HScroll.iMaximum)
                {
                    parPictBox.HScroll.isSync = true;
                }
                if (trgPictBox.VScroll.iMaximum > parPictBox.VScroll.iMaximum)
                {
                    parPictBox.VScroll.isSync = true;
                }

                // bOtherInput is raised on each par scrollbar immediately before its fValue is
                // written.
                parPictBox.HScroll.bOtherInput = true;
                parPictBox.HScroll.fValue = posBaseX + offsetX;
                parPictBox.VScroll.bOtherInput = true;
                parPictBox.VScroll.fValue = posBaseY + offsetY;

                parPictBox.HScroll.isSync = false;
                parPictBox.VScroll.isSync = false;

                // Only par is repainted; the source box keeps its current drawing.
                parPictBox.customPaint();
            }
        }

        // === 基準画像と比較画像の入れ替え ===
        public void cangePictBox()
        {
            // A swap needs images in both boxes; otherwise nothing changes.
            if (pictBox.Image == null || pictBoxSub.Image == null)
            {
                return;
            }
            // isChange true keeps the current bSelected sides instead of forcing the base box to
            // be selected, and also makes pictBoxSub repaint at the end.
            convertPictBox(true, true);
        }

        // === convertPictBox ===
        public void convertPictBox(bool isThumbConvert, bool isChange = false)
        {
            // old_subZoomPt_Mode stays -1 when the unselected box has no image, which later
            // disables the zoom restore; posX and posY are shared by both offset captures below.
            int   old_subZoomPt_Mode           = -1;
            float old_MagnificationOfMw        = 0.0f;
            Point old_subSmallDispScrollOffset = default(Point);
            int   posX                         = 0;
            int   posY                         = 0;

            // Painting is suspended on both boxes for the whole swap and resumed only at the end,
            // after the intermediate zoom and scroll steps.
            pictBox.SuspendPaint();
            pictBoxSub.SuspendPaint();

            // Unless called for a full change, the base box becomes the selected one first, so
            // selPbx below is then pictBox.
            if (!isChange)
            {
                pictBox.bSelected    = true;
                pictBoxSub.bSelected = false;
            }

            // The base and comparison thumbnail indices trade places; every index read below
            // already refers to the swapped values.
            int temp = m_ThumbSubIndex;
            m_ThumbSubIndex  = m_ThumbBaseIndex;
            m_ThumbBaseIndex = temp;

            // The list also trades its selected item and OtherFocusIndex: the former other-focus
            // item becomes selected and the first selected item becomes the other focus.
            // SelectedItems[0] needs at least one selected item.
            if (isThumbConvert == true)
            {
                isThumbChanging = true;
                int old_fcsItemIndx = ctmListView.OtherFocusIndex;
                int selIdx = ctmListView.SelectedItems[0].Index;
                ctmListView.OtherFocusIndex = selIdx;
                ctmListView.SelectAnyItem(old_fcsItemIndx, -1);
                if (old_fcsItemIndx >= 0)
                {
                    ctmListView.Items[old_fcsItemIndx].Focused = true;
                }
            }
            LanveNor.Ui.Control.CtmPictureBox selPbx, oldPbx;
            // selPbx is the box marked selected and oldPbx the other; their thumbnail indices come
            // from the swapped fields.
            selPbx = (pictBox.bSelected == true) ? pictBox : pictBoxSub;
            oldPbx = (pictBox.bSelected == true) ? pictBoxSub : pictBox;

            int selThmIdx = (pictBox.bSelected == true) ? m_ThumbBaseIndex : m_ThumbSubIndex;
            int oldThmIdx = (pictBox.bSelected == true) ? m_ThumbSubIndex : m_ThumbBaseIndex;

            // Sizes are taken from the quick-check images before any reload, and they give the
            // centres against which the stored offsets are measured.
            Point selPrevThmSz = new Point(m_ImageBaseQuickCheck.Width, m_ImageBaseQuickCheck.Height);
            if ((pictBox.bSelected == false))
            {
                selPrevThmSz = new Point(m_ImageSubQuickCheck.Width, m_ImageSubQuickCheck.Height);
            }
            Point oldPrevThmSz = new Point(m_ImageSubQuickCheck.Width, m_ImageSubQuickCheck.Height);
            if ((pictBox.bSelected == false))
            {
                oldPrevThmSz = new Point(m_ImageBaseQuickCheck.Width, m_ImageBaseQuickCheck.Height);
            }

            // From the unselected box its mode, magnification and scroll offset from the image
            // centre are recorded, with 0 on an axis whose scrollbar is hidden.
            if (oldPbx.Image != null)
            {
                old_subZoomPt_Mode = oldPbx.m_mode;
                old_MagnificationOfMw = oldPbx.m_fMagnificationOfMw;

                if (oldPbx.HScroll.Visible)
                {
                    // E.g. a previous width of 4000 at magnification 0.25 with a scroll value of
                    // 620 records posX 120.
                    float fCntPixcel = oldPrevThmSz.X / 2f * oldPbx.m_fMagnificationOfMw;
                    float HScr_Pos  = oldPbx.HScroll.fValue;
                    posX      = (int)Math.Round(HScr_Pos - fCntPixcel);
                }
                if (oldPbx.VScroll.Visible)
                {
                    float fCntPixcel = oldPrevThmSz.Y / 2f * oldPbx.m_fMagnificationOfMw;
                    float VScr_Pos  = oldPbx.VScroll.fValue;
                    posY = (int)Math.Round(VScr_Pos - fCntPixcel);
                }
                old_subSmallDispScrollOffset = new Point(posX, posY);
            }

            // The unselected box is cleared before either side is displayed again.
            oldPbx.ClearImage();
            if (selPbx.Image != null)
            {
                // dispThumbPictBox is called first with true and the unselected side's index,
                // before the selected side's call further down.
                dispThumbPictBox(true, oldThmIdx);
                // The zoom and scroll carry-over below is skipped when the selected box is in mode
                // 1.
                if (selPbx.m_mode != 1)
                {
                    // 小さく表示していたスクロールオフセットを再現する
                    if (selPbx.HScroll.Visible)
                    {
                        // The selected box's offset from its centre is recomputed here; on an axis
                        // whose scrollbar is hidden, posX or posY keeps the value captured from
                        // the unselected box, or 0.
                        float fCntPixcel = selPrevThmSz.X / 2f * selPbx.m_fMagnificationOfMw;
                        float HScr_Pos = selPbx.HScroll.fValue;
                        posX           = (int)Math.Round(HScr_Pos - fCntPixcel);
                    }
                    if (selPbx.VScroll.Visible)
                    {
                        float fCntPixcel = selPrevThmSz.Y / 2f * selPbx.m_fMagnificationOfMw;
                        float VScr_Pos   = selPbx.VScroll.fValue;
                        posY             = (int)Math.Round(VScr_Pos - fCntPixcel);
                    }

                    // The selected box's magnification is applied again, the last argument being 1
                    // when the base box is selected and 0 otherwise.
                    ZoomPictbox_SelectRatio(selPbx.m_fMagnificationOfMw, false, new Point(), (pictBox.bSelected == true) ? 1 : 0);

                    // The unselected box is scrolled to its own scaled centre plus the selected
                    // box's offset, with isSync and bOtherInput raised around each write; a forced
                    // sync then aligns it with the selected box.
                    float oldBasePosX = oldPrevThmSz.X / 2f * oldPbx.m_fMagnificationOfMw;
                    float oldBasePosY = oldPrevThmSz.Y / 2f * oldPbx.m_fMagnificationOfMw;

                    oldPbx.HScroll.isSync    = true;
                    oldPbx.HScroll.bOtherInput = true;
                    oldPbx.HScroll.fValue    = oldBasePosX + posX;
                    oldPbx.HScroll.isSync    = false;
                    oldPbx.VScroll.isSync    = true;
                    oldPbx.VScroll.bOtherInput = true;
                    oldPbx.VScroll.fValue    = oldBasePosY + posY;
                    oldPbx.VScroll.isSync    = false;

                    syncMovePictBox(selPbx, oldPbx, true);
                }
            }

            // The selected side is displayed with flag false and its swapped thumbnail index.
            dispThumbPictBox(false, selThmIdx);

            if (selPbx.Image != null)
            {
                // 拡大比率の変更、比較表示の変更
                if (old_subZoomPt_Mode >= 0 && old_subZoomPt_Mode != 1 && old_MagnificationOfMw != selPbx.m_fMagnificationOfMw)
                {
                    // The old magnification is reapplied only when the unselected box had an
                    // image, was not in mode 1 and differs from the current one; the last argument
                    // is the opposite of the earlier zoom call's.
                    ZoomPictbox_SelectRatio(old_MagnificationOfMw, false, new Point(), (pictBox.bSelected == false) ? 1 : 0);
                }
                // スクロールの変更
                if (!isDisplaySync)
                {
                    // Without display sync, the selected box is placed at its own scaled centre
                    // plus the offset recorded from the unselected box, e.g. old offset (120, -40)
                    // and centre (600, 450) give scroll values (720, 410); with sync on, position
                    // is copied from oldPbx instead.
                    float selBasePosX = selPrevThmSz.X / 2f * selPbx.m_fMagnificationOfMw;
                    float selBasePosY = selPrevThmSz.Y / 2f * selPbx.m_fMagnificationOfMw;

                    selPbx.HScroll.isSync    = true;
                    selPbx.HScroll.bOtherInput = true;
                    selPbx.HScroll.fValue    = selBasePosX + old_subSmallDispScrollOffset.X;
                    selPbx.HScroll.isSync    = false;
                    selPbx.VScroll.isSync    = true;
                    selPbx.VScroll.bOtherInput = true;
                    selPbx.VScroll.fValue    = selBasePosY + old_subSmallDispScrollOffset.Y;
                    selPbx.VScroll.isSync    = false;
                }
                else
                {
                    // 同期表示
                    syncMovePictBox(oldPbx, selPbx, false);
                }
            }
            // Painting resumes on both boxes, but pictBoxSub is repainted explicitly only for a
            // full change.
            pictBox.ResumePaint();
            pictBoxSub.ResumePaint();
            pictBox.customPaint();
            if (isChange)
            {
                pictBoxSub.customPaint();
            }
        }

        // === コンテキストメニュー（ListView 側）===
        private void contextMenuStripOpeningListView(bool bMode)
        {
            // レビュー中、ルーペ動作中の初期化
            int reviewing      = 0;
            int loupeDisp      = 0;
            int loupeDispBasic = 0;
            // GetReviewLoupeLock fills the review and loupe values through ref and returns the
            // flag that every FuncMenuEnable rule below takes; bMode is not read. The Rating and
            // Label parent items are enabled when any one of their six children is enabled.
            bool bIsMainItr    = GetReviewLoupeLock(ref reviewing, ref loupeDisp, ref loupeDispBasic);

            // 色付き画像を開く
            mThumbContextDispColor.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainFileOpenColor(ctmListView, bIsMainItr);
            // モノクロ画像を開く
            mThumbContextDispBW.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainFileOpenMono(ctmListView, bIsMainItr);
            // 新しいウィンドウで開く
            mThumbContextDispNew.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainFileOpenNew_SEPARATE(ctmListView, bIsMainItr, reviewing, loupeDisp, loupeDispBasic);
            // フレームチェック
            mThumbContextDispFrameCheck.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainFileOpenFrameCheck(ctmListView, bIsMainItr, reviewing);
            // 名前の変更
            mThumbContextRename.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainContextRename(ctmListView, bIsMainItr);
            // JPEGの展開
            mThumbContextExtractJpeg.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainFileExtractJpeg(ctmListView, bIsMainItr);
            // 時計回りに90度回転
            mThumbContextRotateCw.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRotateR(ctmListView, bIsMainItr);
            // 反時計回りに90度回転
            mThumbContextRotateCcw.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRotateL(ctmListView, bIsMainItr);
            // ピック
            mThumbContextMark.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditMark(ctmListView, bIsMainItr);
            // モノクロ
            mThumbContextBW.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditMono(ctmListView, bIsMainItr);
            // ロック
            mThumbContextLock.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditLock(ctmListView, bIsMainItr);
            // レーティング(１つ星)
            mThumbContextRateOne.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRate(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateOne);
            // レーティング(２つ星)
            mThumbContextRateTwo.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRate(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateTwo);
            // レーティング(３つ星)
            mThumbContextRateThree.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRate(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateThree);
            // レーティング(４つ星)
            mThumbContextRateFour.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRate(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateFour);
            // レーティング(５つ星)
            mThumbContextRateFive.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRate(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateFive);
            // レーティング(Non)
            mThumbContextRateNone.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditRate(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateNone);
            // レーティング
            mThumbContextRate.Enabled = ((mThumbContextRateOne.Enabled == true) ||
                                         (mThumbContextRateTwo.Enabled == true) ||
                                         (mThumbContextRateThree.Enabled == true) ||
                                         (mThumbContextRateFour.Enabled == true) ||
                                         (mThumbContextRateFive.Enabled == true) ||
                                         (mThumbContextRateNone.Enabled == true)) ? true : false;

            // ラベル(赤)
            mThumbContextLabelRed.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditLabel(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelRed);
            // ラベル(黄)
            mThumbContextLabelYellow.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditLabel(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelYellow);
            // ラベル(緑)
            mThumbContextLabelGreen.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditLabel(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelGreen);
            // ラベル(青)
            mThumbContextLabelBlue.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditLabel(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelBlue);
            // ラベル(紫)
            mThumbContextLabelPurple.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditLabel(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelPurple);
            // ラベル(None)
            mThumbContextLabelNone.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditLabel(ctmListView, bIsMainItr, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelNone);
            // ラベル
            mThumbContextLabel.Enabled = ((mThumbContextLabelRed.Enabled == true) ||
                                          (mThumbContextLabelYellow.Enabled == true) ||
                                          (mThumbContextLabelGreen.Enabled == true) ||
                                          (mThumbContextLabelBlue.Enabled == true) ||
                                          (mThumbContextLabelPurple.Enabled == true) ||
                                          (mThumbContextLabelNone.Enabled == true)) ? true : false;

            // 削除
            mThumbContextDelete.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditDelete(ctmListView, bIsMainItr);
            // スライドショー
            mThumbContextSlideshow.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainFileSlideShow(ctmListView, bIsMainItr);
            // 切り取り
            mThumbContextCut.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditCut(ctmListView, bIsMainItr);
            // コピー
            mThumbContextCopy.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditCopy(ctmListView, bIsMainItr);
            // 貼り付け
            mThumbContextPast.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainEditPaste_SEPAREATE(ctmListView, bIsMainItr, CtmIsSFFFileCopy);
            // 静止画情報
            mThumbContextInfo.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainFilePhotoInfo(ctmListView, bIsMainItr);

            // es is overwritten by each query below. An item is checked when GetEditMenuStatus
            // reports EnableOFF for it, and each query is passed that item's Enabled value, so the
            // enable results above must be set first.
            LanveNor.Ui.Common.BusinessLogicMenu.MenuState es = LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableON;
            //ロック
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.Lock, mThumbContextLock.Enabled);
            mThumbContextLock.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //マーク（ピック）
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.Mark, mThumbContextMark.Enabled);
            mThumbContextMark.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //モノクロ
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.Mono, mThumbContextBW.Enabled);
            mThumbContextBW.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //レーティング１
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateOne, mThumbContextRateOne.Enabled);
            mThumbContextRateOne.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //レーティング２
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateTwo, mThumbContextRateTwo.Enabled);
            mThumbContextRateTwo.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //レーティング３
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateThree, mThumbContextRateThree.Enabled);
            mThumbContextRateThree.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //レーティング４
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateFour, mThumbContextRateFour.Enabled);
            mThumbContextRateFour.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //レーティング５
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateFive, mThumbContextRateFive.Enabled);
            mThumbContextRateFive.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //レーティングNone
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.RateNone, mThumbContextRateNone.Enabled);
            // The None rating and None label entries follow the same EnableOFF rule as the
            // numbered and coloured ones.
            mThumbContextRateNone.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //ラベル(赤)
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelRed, mThumbContextLabelRed.Enabled);
            mThumbContextLabelRed.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //ラベル(黄)
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelYellow, mThumbContextLabelYellow.Enabled);
            mThumbContextLabelYellow.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //ラベル(緑)
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelGreen, mThumbContextLabelGreen.Enabled);
            mThumbContextLabelGreen.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //ラベル(青)
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelBlue, mThumbContextLabelBlue.Enabled);
            mThumbContextLabelBlue.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //ラベル(紫)
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelPurple, mThumbContextLabelPurple.Enabled);
            mThumbContextLabelPurple.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;
            //ラベル(None)
            es = LanveNor.Ui.Common.BusinessLogicMenu.GetEditMenuStatus(ctmListView, LanveNor.Ui.Common.BusinessLogicMenu.enumEditMenuState.LabelNone, mThumbContextLabelNone.Enabled);
            mThumbContextLabelNone.Checked = (es == LanveNor.Ui.Common.BusinessLogicMenu.MenuState.EnableOFF) ? true : false;

            // The strip is refreshed once, after every Enabled and Checked value has been set.
            contextMenuStripListView.Refresh();
        }

        // === リネーム画面表示 ===
        private void mThumbContextRename_Click(object sender, EventArgs e)
        {
            // The first selected item's file name is tested, so at least one item must be
            // selected; when it is open in a review window a modal OK message is shown and the
            // rename dialog does not open.
            if (LanveNor.Ui.Common.BusinessLogic.IsDispReviewWindow(m_MainWindow.ctmListView.SelectedItems[0].FileName))
            {
                LanveNor.Ui.Forms.MessageBoxDialogOK form = new LanveNor.Ui.Forms.MessageBoxDialogOK("E_STR_RENAMEDLG_OPENING_REVIEW");
                form.ShowDialog(this);
                return;
            }
            showSelectRenameDialog();
        }

        // === コンテキストメニュー （TreeView 側） ===
        private void contextMenuStripOpeningTreeView(System.Windows.Forms.MouseEventArgs e)
        {
            // レビュー中、ルーペ動作中の初期化
            int reviewing = 0;
            // Only the returned flag is passed on; reviewing is filled but not read here, nor is
            // the mouse argument.
            bool bIsMainItr = GetReviewLoupeLock(ref reviewing);

            // フォルダの作成
            mThumbDirContextNewDir.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainTreeNewFolder(treeView, bIsMainItr);
            // Copy, cut and delete use the tree and the flag alone; paste also takes
            // CtmIsSFFDirCopy.
            mThumbDirContextCopy.Enabled   = LanveNor.Ui.Common.FuncMenuEnable.IsMainTreeCopy(treeView,      bIsMainItr);
            mThumbDirContextCut.Enabled    = LanveNor.Ui.Common.FuncMenuEnable.IsMainTreeCut(treeView,       bIsMainItr);
            mThumbDirContextPast.Enabled   = LanveNor.Ui.Common.FuncMenuEnable.IsMainTreePaste_SEPAREATE(treeView, bIsMainItr, CtmIsSFFDirCopy);
            mThumbDirContextDelete.Enabled = LanveNor.Ui.Common.FuncMenuEnable.IsMainTreeDelete(treeView,     bIsMainItr);
        }

        // === フォルダの作成（TreeView 側）===
        private void contextMenuStripNewDirTreeView(object sender, EventArgs e)
        {
            // Each tree menu handler forwards to its folder function without using sender or e.
            makeNewFolderFunc();
        }

        // === フォルダのコピー（TreeView 側）===
        private void contextMenuStripCopyTreeView(object sender, EventArgs e)
        {
            copyFolderFunc();
        }

        // === フォルダの切り取り（TreeView 側）===
        private void contextMenuStripCutTreeView(object sender, EventArgs e)
        {
            cutFolderFunc();
        }

        // === フォルダの貼り付け（TreeView 側）===
        private void contextMenuStripPastTreeView(object sender, EventArgs e)
        {
            pastFolderFunc();
        }

        // === フォルダの削除（TreeView 側）===
        private void contextMenuStripDeleteTreeView(object sender, EventArgs e)
        {
            deleteFolderFunc();
        }

        // === 表示メニュー 開始
        private void mDisplay_DropDownOpening(object sender, EventArgs e)
        {
            // レビュー中、ルーペ動作中の初期化
            int reviewing = 0;
            // Enabled states come from four FuncMenuEnable rules, each shared by a group of items;
            // the filter item reuses the display-order rule.
            bool bIsMainItr = GetReviewLoupeLock(ref reviewing);

            // サムネイル表示
            bool bIsMainDispThumbMode = LanveNor.Ui.Common.FuncMenuEnable.IsMainViewDisplayThumbnailMode(ctmListView, bIsMainItr);
            mDispThumb.Enabled            = bIsMainDispThumbMode;
            mDispThumbHorizontal.Enabled  = bIsMainDispThumbMode;
            mDispThumbVertical.Enabled    = bIsMainDispThumbMode;

            // サムネイルサイズ
            bool bIsMainThumbnailSize = LanveNor.Ui.Common.FuncMenuEnable.IsMainViewThumbnailSize(ctmListView, bIsMainItr);
            mThumbMinimum.Enabled = bIsMainThumbnailSize;
            mThumbSmall.Enabled   = bIsMainThumbnailSize;
            mThumbMiddle.Enabled  = bIsMainThumbnailSize;
            mThumbLarge.Enabled   = bIsMainThumbnailSize;

            // リスト表示
            bool bIsMainViewListMode = LanveNor.Ui.Common.FuncMenuEnable.IsMainViewThumbnailMode(ctmListView, bIsMainItr);
            mList.Enabled = bIsMainViewListMode;

            // 並び順
            bool bIsMainViewDispOder = LanveNor.Ui.Common.FuncMenuEnable.IsMainViewDisplayOrder(ctmListView, bIsMainItr);
            mSortOfName.Enabled     = bIsMainViewDispOder;
            mSortOfCategory.Enabled = bIsMainViewDispOder;
            mSortofSize.Enabled     = bIsMainViewDispOder;
            mSortOfDate.Enabled     = bIsMainViewDispOder;
            mSortOfLabel.Enabled    = bIsMainViewDispOder;
            mSortOfRate.Enabled     = bIsMainViewDispOder;

            // フィルタ
            mFilter.Enabled = bIsMainViewDispOder;

            // 昇順／降順
            bool bIsMainViewSortOder = LanveNor.Ui.Common.FuncMenuEnable.IsMainViewSortOrder(ctmListView, bIsMainItr);
            toolStripmChangeSortMode.Enabled = bIsMainViewSortOder;

            // 32Bit OSの場合はグレーになる
            if (IntPtr.Size == 4)
            {
                // IntPtr.Size is 4 in a 32-bit process; there the horizontal and vertical layouts
                // are turned off when a review is active or the first frame-check window slot
                // holds a form, overriding the rule above.
                if (reviewing != 0)
                {
                    mDispThumbHorizontal.Enabled = false;
                    mDispThumbVertical.Enabled   = false;
                }
                // frameCheckWindowInfoItemArray[0] is indexed directly, so the array must have at
                // least one entry here.
                if (m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm != null)
                {
                    mDispThumbHorizontal.Enabled = false;
                    mDispThumbVertical.Enabled   = false;
                }
            }

            // チェック状態
            mDispThumb.Checked            = (LanveNor.Ui.Common.MainWindowPreference.eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_THUMB);
            // At most one layout item is checked, the one matching the stored eDispThumbStatus.
            mDispThumbHorizontal.Checked  = (LanveNor.Ui.Common.MainWindowPreference.eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
            mDispThumbVertical.Checked    = (LanveNor.Ui.Common.MainWindowPreference.eDispThumbStatus == LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_VERTICAL);

            // Size items are checked only at slider values 0, 5, 10 and imThumbLarge_ClickValue;
            // any other slider value leaves all four unchecked.
            mThumbMinimum.Checked = (m_ThumbSlider.ctmSlider.Value == 0)                       ? true : false;
            mThumbSmall.Checked   = (m_ThumbSlider.ctmSlider.Value == 5)                       ? true : false;
            mThumbMiddle.Checked  = (m_ThumbSlider.ctmSlider.Value == 10)                      ? true : false;
            mThumbLarge.Checked   = (m_ThumbSlider.ctmSlider.Value == imThumbLarge_ClickValue) ? true : false;
            // The list item's check mirrors the bottom list button's switch state.
            mList.Checked         = btnBtmList.bSwitchStatus;
        }

        // === ショートカット: サムネイル表示（表示メニュー から）===
        private void mDispThumb_Click(object sender, EventArgs e)
        {
            // Each layout item passes its own status to setDispThumbStatus.
            setDispThumbStatus(LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_THUMB);
        }

        // === ショートカット: サムネイル表示（横方向）（表示メニュー から）===
        private void mDispThumbHorizontal_Click(object sender, EventArgs e)
        {
            setDispThumbStatus(LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
        }

        // === ショートカット: サムネイル表示（縦方向）（表示メニュー から）===
        private void mDispThumbVertical_Click(object sender, EventArgs e)
        {
            setDispThumbStatus(LanveNor.Ui.Common.E_DISP_THUMB_STATUS.E_DISP_VERTICAL);
        }

        // === ショートカット: サムネイル 最小サイズ（表示メニュー から）===
        private void mThumbMinimum_Click(object sender, EventArgs e)
        {
            // The call is skipped only when the slider already has this value and list mode is
            // off; in list mode the same size still goes to viewThumb.
            int sliderValue = 0;
            if ((m_ThumbSlider.ctmSlider.Value == sliderValue) && (btnBtmList.bSwitchStatus == false))
            {
                return;     // 既に適用中
            }
            viewThumb(sliderValue);
        }

        // === ショートカット: サムネイル 小サイズ（表示メニュー から）===
        private void mThumbSmall_Click(object sender, EventArgs e)
        {
            // Same rule as the minimum size, with slider value 5.
            int sliderValue = 5;
            if ((m_ThumbSlider.ctmSlider.Value == sliderValue) && (btnBtmList.bSwitchStatus == false))
            {
                return;     // 既に適用中
            }
            viewThumb(sliderValue);
        }

        // === ショートカット: サムネイル 中サイズ（表示メニュー から）===
        private void mThumbMiddle_Click(object sender, EventArgs e)
        {
            // Same rule, with slider value 10.
            int sliderValue = 10;
            if ((m_ThumbSlider.ctmSlider.Value == sliderValue) && (btnBtmList.bSwitchStatus == false))
            {
                return;     // 既に適用中
            }
            viewThumb(sliderValue);
        }

        // === ショートカット: サムネイル 大サイズ（表示メニュー から）===
        private void mThumbLarge_Click(object sender, EventArgs e)
        {
            // Same rule, with the value kept in imThumbLarge_ClickValue, which is also what the
            // menu's check test compares against.
            int sliderValue = imThumbLarge_ClickValue;
            if ((m_ThumbSlider.ctmSlider.Value == sliderValue) && (btnBtmList.bSwitchStatus == false))
            {
                return;     // 既に適用中
            }
            viewThumb(sliderValue);
        }

        // === ショートカット: リスト表示（表示メニュー から）===
        private void mList_Click(object sender, EventArgs e)
        {
            // The list view is shown through viewInformationThumb with argument 6.
            viewInformationThumb(6);
        }

        // === ショートカット: X3Fのみ（表示メニュー から）===
        private void mOnlyX3F_Click(object sender, EventArgs e)
        {
            // Format filters map one to one onto EListViewFormatFilter values passed to
            // changeFilter.
            changeFilter(LanveNor.Ui.Common.EListViewFormatFilter.E_X3F);
        }

        // === ショートカット: X3Iのみ（表示メニュー から）===
        private void mOnlyX3I_Click(object sender, EventArgs e)
        {
            changeFilter(LanveNor.Ui.Common.EListViewFormatFilter.E_X3I);
        }

        // === ショートカット: JPEGのみ（表示メニュー から）===
        private void mOnlyJPEG_Click(object sender, EventArgs e)
        {
            changeFilter(LanveNor.Ui.Common.EListViewFormatFilter.E_JPG);
        }

        // === ショートカット: TIFFのみ（表示メニュー から）===
        private void mOnlyTIFF_Click(object sender, EventArgs e)
        {
            changeFilter(LanveNor.Ui.Common.EListViewFormatFilter.E_TIFF);
        }

        // === ショートカット: 静止画のみ（表示メニュー から）===
        private void mOnlyPicture_Click(object sender, EventArgs e)
        {
            changeFilter(LanveNor.Ui.Common.EListViewFormatFilter.E_PICTURE_ONLY);
        }

        // === ショートカット: すべて（表示メニュー から）===
        private void mAllFormat_Click(object sender, EventArgs e)
        {
            changeFilter(LanveNor.Ui.Common.EListViewFormatFilter.E_ALL);
        }

        // === ショートカット: すべて（表示メニュー から）===
        private void mAllMark_Click(object sender, EventArgs e)
        {
            // Mark filters go through changeSelect with EListViewStateFilter values instead of
            // changeFilter.
            changeSelect(LanveNor.Ui.Common.EListViewStateFilter.E_ALL_MARK);
        }

        // === ショートカット: マーク付きのみ（表示メニュー から）===
        private void mOnlyMark_Click(object sender, EventArgs e)
        {
            changeSelect(LanveNor.Ui.Common.EListViewStateFilter.E_ONLY_MARK);
        }

        // === ショートカット: マークなしのみ（表示メニュー から）===
        private void mOnlyNonMark_Click(object sender, EventArgs e)
        {
            changeSelect(LanveNor.Ui.Common.EListViewStateFilter.E_ONLY_NONMARK);
        }
    }
}
