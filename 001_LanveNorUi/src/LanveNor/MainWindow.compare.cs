/*
 * Drives the two-pane image comparison in the main window: zooming, scrolling, dragging and cursor
 * feedback for the base box (pictBox) and the sub box (pictBoxSub), and entering and leaving
 * comparison mode with a side-by-side, stacked or overlapped layout. Each handler picks its box
 * from isBaseSelected or from the sender's Name. When isDisplaySync is on and the other box has an
 * image, scroll changes, wheel turns, drags and zooms requested with bSync are copied to the
 * partner, either through syncMovePictBox or by repeating the calls. The mouse handlers write
 * shared state (IsDragging, DraggingButton, DraggingOldPos, m_mouseSts), and getCursorEachstate
 * reads that state to choose the cursor. getEditImage builds adjustment parameters, including a
 * rotation and an output size taken from the orientation tag, and hands them to m_mainProcess to
 * render a preview into a caller-supplied image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Drawing.Imaging;

using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using LanveNor.Main;
using MainProcess = LanveNor.Main.MainProcess;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Common;

namespace LanveNor
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// 比較画面表示に関する処理
        /// </summary>
        private void ZoomPictbox_SelectRatio(float fDispRatio, bool bSync = true, Point point = new Point(), int iSelect = -1)
        {
            // A negative iSelect means use the current selection, 0 forces the base box and any
            // positive value forces the sub box. For example, iSelect = 1 gives bBase false, so pb
            // is pictBoxSub and pbOther is pictBox.
            bool bBase = (iSelect < 0) ? isBaseSelected : (iSelect == 0);
            CtmPictureBox pb = bBase ? pictBox : pictBoxSub;
            CtmPictureBox pbOther = !bBase ? pictBox : pictBoxSub;
            // This is the quick-check image that matches pb. Its Width and Height are read below
            // to find the image centre when recentring the view.
            Image img = bBase ? m_ImageBaseQuickCheck : m_ImageSubQuickCheck;
            // With no image there is nothing to zoom, so the method returns before the zoom combo
            // text or any scroll state is touched.
            if (pb.Image == null)
            {
                return;
            }
            // A box that is not in fit-in mode and is already at the requested ratio needs no
            // work. In fit-in mode (m_mode 1) the call continues even when the ratio matches.
            if (pb.m_mode == 0 && pb.m_fMagnificationOfMw == fDispRatio)
            {
                return;
            }

            // Painting is suspended while scroll positions are recalculated. The partner is
            // suspended only under the same sync condition that is tested again at the end to
            // resume it, so suspend and resume calls stay paired.
            pb.SuspendPaint();
            if (bSync && isDisplaySync && pbOther.Image != null)
            {
                pbOther.SuspendPaint();
            }

            // These values are captured before m_mode and the scroll state are reset below. bFitin
            // records whether the box was in fit-in mode, and rcCutFrame keeps the cut-frame
            // rectangle that the view is recentred on.
            bool bFitin = (pb.m_mode == 1);
            RectangleF rcCutFrame = pb.m_rectCutMw;
            bool bDispFrame = false;

            // The combo is set to index 0 and its text replaced with the ratio as a one-decimal
            // percentage plus a trailing space. For example, 0.25f is shown as 25.0 percent.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
            m_MultiCtrlRight.ctmCmbZoom.SelectedText = fDispRatio.ToString("P1") + " ";
            // When m_bFitInZoom is set, the box keeps its current mode here and m_fDispRatio is
            // left as it was. The magnification itself is still updated.
            if (!m_bFitInZoom)
            {
                pb.m_mode = 0;
            }
            LanveNorUtility.Log("■　checkViewScroll");
            pb.bManualResize = true;
            pb.m_fMagnificationOfMw = fDispRatio;
            if (!m_bFitInZoom)
            {
                m_fDispRatio = fDispRatio;          // 拡大率
            }

            // The box is centred and its scroll point reset before any offset is applied. The
            // offsets added below are measured from the image centre.
            pb.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;
            pb.setInitialScrollPoint();

            // Copying the integer scroll values into the float ones drops any fractional position,
            // so the relative moves below start from whole units.
            pb.HScroll.fValue = pb.HScroll.iValue;
            pb.VScroll.fValue = pb.VScroll.iValue;
            pb.setViewScrollAndPict();

            // The partner is forced out of fit-in mode to the same ratio and goes through the same
            // reset, so synced panes show the same zoom.
            if (bSync && isDisplaySync && pbOther.Image != null)
            {
                pbOther.m_mode = 0;
                pbOther.bManualResize = true;
                pbOther.m_fMagnificationOfMw = fDispRatio;

                pbOther.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;
                pbOther.setInitialScrollPoint();

                pbOther.HScroll.fValue = pbOther.HScroll.iValue;
                pbOther.VScroll.fValue = pbOther.VScroll.iValue;
                pbOther.setViewScrollAndPict();
            }

            // When no point is given and the box was not in fit-in mode, the view is recentred on
            // the cut frame. Example: image width 4000, frame X 2500 and width 1000 give a frame
            // centre of 3000 against an image centre of 2000; at magnification 0.5, iX =
            // round(1000 × 0.5) = 500.
            if (point.IsEmpty && !bFitin)
            {
                // An axis is moved only when its scrollbar is visible; with no scrollbar on an
                // axis its offset stays 0. When no scrollbar is visible at all, no move is made.
                if (pb.HScroll.Visible || pb.VScroll.Visible)   // スクロールバー表示有り
                {
                    int iX = 0;
                    int iY = 0;

                    if (pb.HScroll.Visible)
                    {
                        float fImgCenterX = ((float)img.Width) / 2f;
                        float fCutFrameCenterX = rcCutFrame.X + (rcCutFrame.Width / 2f);
                        iX = (int)Math.Round((fCutFrameCenterX - fImgCenterX) * pb.m_fMagnificationOfMw);
                    }
                    if (pb.VScroll.Visible)
                    {
                        float fImgCenterY = ((float)img.Height) / 2f;
                        float fCutFrameCenterY = rcCutFrame.Y + (rcCutFrame.Height / 2f);
                        iY = (int)Math.Round((fCutFrameCenterY - fImgCenterY) * pb.m_fMagnificationOfMw);
                    }
                    // ビューを切り出し枠の中心へ移動する
                    draggingMovePictBox(pb, iX, iY);
                    // Here the copy to the partner depends only on isDisplaySync and the partner's
                    // image, not on bSync.
                    if (isDisplaySync && pbOther.Image != null)
                    {
                        syncMovePictBox(pb, pbOther);
                    }
                }
            }
            else
            {
                // When a point is supplied, it is treated as a position in image coordinates and
                // the view is centred under it. Example: image height 1000 and point.Y 800 at
                // magnification 2 give iY = round((800 − 500) × 2) = 600. A box that was in fit-in
                // mode with an empty point gets no recentring at all.
                if (!point.IsEmpty)
                {
                    int iX = 0;
                    int iY = 0;

                    if (pb.HScroll.Visible)
                    {
                        float fImgCenterX = ((float)img.Width) / 2f;
                        float fMousePosX = (float)point.X;
                        iX = (int)Math.Round((fMousePosX - fImgCenterX) * pb.m_fMagnificationOfMw);
                    }
                    if (pb.VScroll.Visible)
                    {
                        float fImgCenterY = ((float)img.Height) / 2f;
                        float fMousePosY = (float)point.Y;
                        iY = (int)Math.Round((fMousePosY - fImgCenterY) * pb.m_fMagnificationOfMw);
                    }
                    // ビューをカーソルの下へ移動する
                    draggingMovePictBox(pb, iX, iY);
                    if (bSync && isDisplaySync && pbOther.Image != null)
                    {
                        syncMovePictBox(pb, pbOther);
                    }
                }
            }
            // After the moves, both scrollbars are refreshed, painting is resumed and customPaint
            // redraws the box. The partner goes through the same steps under the same condition
            // that suspended it.
            pb.HScroll.Refresh();
            pb.VScroll.Refresh();

            pb.ResumePaint();
            pb.customPaint();

            if (bSync && isDisplaySync && pbOther.Image != null)
            {
                pbOther.HScroll.Refresh();
                pbOther.VScroll.Refresh();
                pbOther.ResumePaint();
                pbOther.customPaint();
            }

        }

        private void CtmPictureBox_ScrollChanged(object sender, ScrollEventArgs e)
        {
            CtmPictureBox pb = (CtmPictureBox)sender;
            // Any box not named "pictBox" is treated as the sub box, so its partner is pictBox.
            CtmPictureBox pbOther = pb.Name.Equals("pictBox") ? pictBoxSub : pictBox;

            // A scroll change is copied only in sync mode and only when the partner has an image.
            // The partner's scrollbars are then refreshed so they follow the new position.
            if (!isDisplaySync || pbOther.Image == null)
            {
                return;
            }
            syncMovePictBox(pb, pbOther);
            pbOther.HScroll.Refresh();
            pbOther.VScroll.Refresh();
        }

        private void CtmPictureBox_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// SplChangeDisp マウス進入時の処理
        /// </summary>
        private void SplChangeDisp_OnMouseEnter(object sender, EventArgs e)
        {
            // Entering the splitter resets the form cursor to the default, replacing any hand or
            // loupe cursor set by getCursorEachstate.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// SplChangeDisp マウス離脱時の処理
        /// </summary>
        private void SplChangeDisp_OnMouseLeave(object sender, EventArgs e)
        {
            // Leaving the splitter also restores the default cursor.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// CtmPictureBox サイズ変更時の処理
        /// </summary>
        private void CtmPictureBox_OnSizeChanged(object sender, EventArgs e)
        {
            // The sender is not consulted. The combo shows a new ratio only while pictBox has an
            // image and is in fit-in mode (m_mode 1).
            if (pictBox.Image == null || pictBox.m_mode != 1)
            {
                return;
            }

            // fVertSizeRate holds box width over image width and fHorzSizeRate holds box height
            // over image height. The smaller one is shown, so the whole image fits. Example: a
            // 800×600 box and a 4000×2000 image give 0.2 and 0.3, so 20.0 percent is displayed.
            float fVertSizeRate = (float)pictBox.Width / (float)pictBox.ImageBaseSize.Width;
            float fHorzSizeRate = (float)pictBox.Height / (float)pictBox.ImageBaseSize.Height;

            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
            float fDispRatio = (fVertSizeRate < fHorzSizeRate) ? fVertSizeRate : fHorzSizeRate;
            m_MultiCtrlRight.ctmCmbZoom.SelectedText = fDispRatio.ToString("P1") + " ";

        }

        /// <summary>
        /// CtmPictureBox contextMenuStrip制御
        /// マウスのボタン押下が解除された時に発生する
        /// </summary>
        private void CtmPictureBox_OnContextMenuStrip(object sender, MouseEventArgs e)
        {
            // This runs on mouse release. The right button prepares the context menu items and, if
            // the released box is not the selected one, switches the selection through
            // CtmPictureBox_Click.
            CtmPictureBox trgPictBox = (CtmPictureBox)sender;

            if (e.Button == MouseButtons.Right)
            {
                contextMenuSpripOpeningPictBox(trgPictBox);

                // 選択ステータスが異なる場合はここでコントロールを切り替えてしまう
                if (trgPictBox.Name.Equals("pictBox") != isBaseSelected)
                {
                    CtmPictureBox_Click(sender, new EventArgs());
                }
            }
            else
            {
                // Any other button ends the interaction. A left drag stores the last position and
                // repaints, and IsDragging is cleared only on a left release. DraggingButton is
                // reset for every non-right release.
                if (IsDragging && DraggingButton == System.Windows.Forms.MouseButtons.Left)
                {
                    DraggingOldPos = e.Location;
                    // extArea再描画
                    trgPictBox.customPaint();
                }
                if (e.Button == MouseButtons.Left)
                {
                    IsDragging = false;
                }

                DraggingButton = MouseButtons.None;

                // The cursor is recomputed after the drag state changes, and focus moves to the
                // box so key events go to it.
                getCursorEachstate(trgPictBox);

                this.ActiveControl = trgPictBox;
            }
        }

        /// <summary>
        /// CtmPictureBox OnMouseEnterインの処理
        /// </summary>
        private void CtmPictureBox_OnMouseEnter(object sender, EventArgs e)
        {
            // Entering the box sets only the generic in-box state. OnMouseMove refines it to
            // EnterImage or EnterChange.
            m_mouseSts = MouseState.EnterPictBox;
        }

        /// <summary>
        /// CtmPictureBox OnMouseLeaveの処理
        /// </summary>
        private void CtmPictureBox_OnMouseLeave(object sender, EventArgs e)
        {
            CtmPictureBox trgPictBox = (CtmPictureBox)sender;
            // The Stay state is not EnterImage, so getCursorEachstate falls back to the default
            // cursor when the pointer leaves.
            m_mouseSts = MouseState.Stay;
            getCursorEachstate(trgPictBox);
        }

        /// <summary>
        /// CtmPictureBox OnMouseDownの処理
        /// マウスのボタン押下発生時に発生する
        /// </summary>
        private void CtmPictureBox_OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            CtmPictureBox trgPictBox = (CtmPictureBox)sender;
            // 押下されたボタンの識別用プロパティ
            this.DraggingButton = e.Button;
            // The hit test uses the currently selected box, which may differ from the sender.
            // Presses outside its drawn image, or on the overlap change button, start no drag and
            // do not move focus.
            if (checkPictBoxArea(e.X, e.Y))
            {
                this.DraggingOldPos = e.Location;
                this.DraggingPos = e.Location;
            }
            else
            {
                return;
            }

            // Only the left button starts a drag. DraggingOldPos and DraggingPos both start at the
            // press point.
            if (DraggingButton == MouseButtons.Left)
            {
                this.IsDragging = true;
                getCursorEachstate(trgPictBox);
            }

            this.ActiveControl = trgPictBox;
        }

        /// <summary>
        /// CtmPictureBox OnMouseMoveの処理
        /// </summary>
        private void CtmPictureBox_OnMouseMove(object sender, MouseEventArgs e)
        {
            // The partner box for sync is chosen by Name, in the same way as in the other
            // handlers.
            CtmPictureBox trgPictBox = (CtmPictureBox)sender;
            CtmPictureBox pbOther = !trgPictBox.Name.Equals("pictBox") ? pictBox : pictBoxSub;

            // カーソル設定
            if (isComparison && m_compView == compViewMode.Overlap && 
                trgPictBox.RectDrawCangeBtn.X <= e.X && trgPictBox.RectDrawCangeBtn.Y <= e.Y && 
                trgPictBox.RectDrawCangeBtn.X + trgPictBox.RectDrawCangeBtn.Width >= e.X && trgPictBox.RectDrawCangeBtn.Y + trgPictBox.RectDrawCangeBtn.Height >= e.Y &&
                trgPictBox.Image != null)
            {
                // The change button is tested first, so a pointer over the button reports
                // EnterChange even when the button lies inside the image. This applies only in
                // overlap comparison with an image present.
                m_mouseSts = MouseState.EnterChange;
            }
            else
            if (Math.Round(trgPictBox.m_rectDrawMw.X) <= e.X && Math.Round(trgPictBox.m_rectDrawMw.Y) <= e.Y &&
                Math.Round(trgPictBox.m_rectDrawMw.X) + Math.Round(trgPictBox.m_rectDrawMw.Width) >= e.X && Math.Round(trgPictBox.m_rectDrawMw.Y) + Math.Round(trgPictBox.m_rectDrawMw.Height) >= e.Y
                && trgPictBox.Image != null)
            {
                // The image test rounds the rectangle and includes its edges. For example, X 10.4
                // and width 99.6 round to 10 and 100, so e.X from 10 to 110 counts as over the
                // image.
                m_mouseSts = MouseState.EnterImage;
            }
            else
            {
                m_mouseSts = MouseState.EnterPictBox;
            }

            // Drag scrolling needs a left-button drag and a box that is not in fit-in mode (m_mode
            // 1).
            if (IsDragging && DraggingButton == System.Windows.Forms.MouseButtons.Left && trgPictBox.m_mode != 1)
            {
                Point aP = e.Location;
                // The delta is old position minus new position. Moving the mouse 5 pixels right
                // gives XMove = −5, which lowers the horizontal scroll value by 5 so the image
                // follows the pointer.
                int XMove = DraggingOldPos.X - aP.X;
                int YMove = DraggingOldPos.Y - aP.Y;

                // Moves under one pixel on both axes are ignored. DraggingOldPos advances only
                // after an applied move, so each step applies exactly the movement since the
                // previous step.
                if (1 <= Math.Abs(XMove) || 1 <= Math.Abs(YMove))
                {
                    // カーソルの差分移動
                    draggingMovePictBox(trgPictBox, XMove, YMove);

                    if (isDisplaySync && pbOther.Image != null)
                    {
                        syncMovePictBox(trgPictBox, pbOther);
                    }
                    DraggingOldPos = aP;
                    //トラックバーを更新する
                    trgPictBox.HScroll.Refresh();
                    trgPictBox.VScroll.Refresh();
                    if (isDisplaySync && pbOther.Image != null)
                    {
                        pbOther.HScroll.Refresh();
                        pbOther.VScroll.Refresh();
                    }
                }

            }

            // The cursor is refreshed on every move, so it switches between palm, grasp, loupe and
            // default as m_mouseSts and IsDragging change.
            getCursorEachstate(trgPictBox);

        }

        /// <summary>
        /// 比較画面：100% ボタンの処理
        /// </summary>
        private void Zoom_1000_Click(object sender, EventArgs e)
        {
            // Each preset zoom button calls ZoomPictbox_SelectRatio with sync on, an empty point
            // (so the view recentres on the cut frame) and iSelect −1 (so the current selection is
            // used); the handlers below differ only in the ratio.
            ZoomPictbox_SelectRatio(1.0f, true, new Point(), -1);
        }

        /// <summary>
        /// 比較画面：50% ボタンの処理
        /// </summary>
        private void Zoom_0500_Click(object sender, EventArgs e)
        {
            ZoomPictbox_SelectRatio(0.5f, true, new Point(), -1);
        }

        /// <summary>
        /// 比較画面：25% ボタンの処理
        /// </summary>
        private void Zoom_0250_Click(object sender, EventArgs e)
        {
            ZoomPictbox_SelectRatio(0.25f, true, new Point(), -1);
        }

        /// <summary>
        /// 比較画面：12.5% ボタンの処理
        /// </summary>
        private void Zoom_0125_Click(object sender, EventArgs e)
        {
            ZoomPictbox_SelectRatio(0.125f, true, new Point(), -1);
        }

        /// <summary>
        /// 比較画面：200%ボタンの処理
        /// </summary>
        private void Zoom_2000_Click(object sender, EventArgs e)
        {
            ZoomPictbox_SelectRatio(2.0f, true, new Point(), -1);
        }

        /// <summary>
        /// 比較画面：400%ボタンの処理
        /// </summary>
        private void Zoom_4000_Click(object sender, EventArgs e)
        {
            ZoomPictbox_SelectRatio(4.0f, true, new Point(), -1);
        }

        /// <summary>
        /// 比較画面：Fit ボタンの処理
        /// </summary>
        private void Zoom_Fit_Click(object sender, EventArgs e)
        {
            // The Fit button passes true to btnFitin_Click_Func, whereas compDispSyncChanged
            // passes false when it matches a fit-in partner.
            btnFitin_Click_Func(true);
        }

        /// <summary>
        /// CtmPictureBox マウスホイール
        /// </summary>
        private void CtmPictureBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel delta is applied as is to this box and, in sync mode, the same delta is
            // applied to the partner instead of copying the position with syncMovePictBox.
            CtmPictureBox pb = (CtmPictureBox)sender;
            CtmPictureBox pbOther = !pb.Name.Equals("pictBox") ? pictBox : pictBoxSub;
            pb.ScrollFromMouseWheel(e.Delta);
            if (isDisplaySync && pbOther.Image != null)
            {
                pbOther.ScrollFromMouseWheel(e.Delta);
            }
        }

        /// <summary>
        /// カーソル変化処理
        /// </summary>
        private void getCursorEachstate(CtmPictureBox trgPictBox)
        {
            // The cursor is chosen as follows. Over the image in non-fit mode, it is the grasp
            // while dragging and the palm when a scrollbar is visible, otherwise the loupe-plus.
            // Over the image in fit-in mode it is always the loupe-plus. Anywhere else it is the
            // default. In every case the cursor is made visible first.
            Cursor cursor = Cursors.Default;


            if (trgPictBox.m_mode == 0)
            {
                changeCursorShowSts(true);

                if (m_mouseSts == MouseState.EnterImage)
                {
                    if (trgPictBox.VScroll.Visible || trgPictBox.HScroll.Visible)
                    {
                        if (IsDragging)
                        {
                            cursor = m_curHandGrasp;
                        }
                        else
                        {
                            cursor = m_curHandPalm;
                        }
                    }
                    else
                    {
                        cursor = m_curLoupePlus;
                    }
                }
                else
                {
                    cursor = Cursors.Default;
                }
            }
            else
            {
                changeCursorShowSts(true);

                if (m_mouseSts == MouseState.EnterImage)
                {
                    cursor = m_curLoupePlus;
                }
                else
                {
                    cursor = Cursors.Default;
                }
            }

            // The cursor is assigned only when it changes, which avoids setting the form cursor
            // again on every mouse move.
            if (Cursor != cursor)
            {
                Cursor = cursor;
            }


        }

        /// <summary>
        /// 比較画面：PictBox内かPictBox外かを判定する
        /// </summary>
        private bool checkPictBoxArea(double dX, double dY)
        {
            // The hit test uses inclusive edges. For example, a rectangle at X 0 with width 100
            // accepts dX from 0 to 100. The change-button exclusion applies only in overlap
            // comparison with an image.
            CtmPictureBox pbActive = isBaseSelected ? pictBox : pictBoxSub;
            RectangleF rcArea = pbActive.m_rectDrawMw;

            if (rcArea.X > dX)
            {
                return false;
            }
            if ((rcArea.X + rcArea.Width) < dX)
            {
                return false;
            }
            if (rcArea.Y > dY)
            {
                return false;
            }
            if ((rcArea.Y + rcArea.Height) < dY)
            {
                return false;
            }
            // 描画画像変更ボタン上は対象外
            if (isComparison && m_compView == compViewMode.Overlap && 
                pbActive.RectDrawCangeBtn.X <= dX && pbActive.RectDrawCangeBtn.Y <= dY && 
                pbActive.RectDrawCangeBtn.X + pbActive.RectDrawCangeBtn.Width >= dX && pbActive.RectDrawCangeBtn.Y + pbActive.RectDrawCangeBtn.Height >= dY &&
                pbActive.Image != null)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// CtmPictureBoxの現在のスクロールを指定した値分移動させる関数
        /// </summary>
        public void draggingMovePictBox(CtmPictureBox trgPictBox, int moveX, int moveY)
        {
            // Both scrollbars are flagged with bOtherInput before their float values are shifted.
            // The move is relative, so passing 0 and 0 only repaints.
            trgPictBox.HScroll.bOtherInput = true;
            trgPictBox.HScroll.fValue += moveX;
            trgPictBox.VScroll.bOtherInput = true;
            trgPictBox.VScroll.fValue +=  moveY;
            trgPictBox.customPaint();
        }

        /// <summary>
        /// カーソル表示、非表示用
        /// </summary>
        private void changeCursorShowSts(bool sts)
        {
            // isCursorShowSts tracks whether the cursor is shown, so Cursor.Show and Cursor.Hide
            // are called once per change of state. These calls adjust the system cursor display
            // count, so repeated calls would stack.
            if (sts == true)
            {
                if (isCursorShowSts == false)
                {
                    Cursor.Show();
                    isCursorShowSts = true;
                }
            }
            else
            {
                if (isCursorShowSts == true)
                {
                    Cursor.Hide();
                    isCursorShowSts = false;
                }
            }
        }

        /// <summary>
        /// Ctrmpicturebox OnKeyDown
        /// </summary>
        private void CtmPictureBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            // In overlap comparison, Space swaps the displayed image and stops. Any other key is
            // passed to the thumbnail list, and the context menu's enabled state is then
            // refreshed.
            if(e.KeyCode == Keys.Space && isComparison && m_compView == compViewMode.Overlap)
            {
                convertPictBox(true);
                return;
            }

            ctmListView.ExecuteOnKeyDown(e);

            contextMenuSpripOpeningPictBox((CtmPictureBox)sender);
        }
        // 比較画面ではthumbnailにフォーカスが行くので下記処理を別関数として処理する
        private void CtmPictureBox_OnKeyDownisComparison(object sender, KeyEventArgs e)
        {
            // This handler performs only the Space swap. Nothing is passed to the list and no menu
            // is refreshed.
            if (e.KeyCode == Keys.Space && isComparison && m_compView == compViewMode.Overlap)
            {
                convertPictBox(true);
                return;
            }
        }

        /// <summary>
        /// Ctrmpicturebox OnKeyUp
        /// </summary>
        private void CtmPictureBox_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Key releases are passed to the thumbnail list, pairing with the key presses passed
            // on in CtmPictureBox_OnKeyDown.
            ctmListView.ExecuteOnKeyUp(e);
        }

        /// <summary>
        /// Ctrmpicturebox PreviewKeyDown
        /// </summary>
        private void CtmPictureBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Arrow keys are marked as input keys so they reach the KeyDown handler instead of
            // moving focus; every other key is explicitly marked as not an input key.
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    e.IsInputKey = true;
                    break;
                default:
                    e.IsInputKey = false;
                    break;
            }

        }

        /// <summary>
        /// OnLostFocus
        /// </summary>
        protected void CtmPictureBox_OnLostFocus(object sender, System.EventArgs e)
        {
            // The list is notified first, then the form's own OnLostFocus is raised with the same
            // arguments.
            ctmListView.SetNavigationLostFocus(e);

            base.OnLostFocus(e);  // 念のため付けておく
        }

        /// <summary>
        /// contextMenuStrip制御
        /// </summary>
        private void contextMenuSpripOpeningPictBox(CtmPictureBox trgPictBox)
        {
            int iMagnification = 0;                                                 // 拡大率
            // GetReviewLoupeLock fills iMagnification through ref and returns whether zoom is
            // locked.
            bool bOtherMode = GetReviewLoupeLock(ref iMagnification);               // ルーペ拡大縮小禁止時

            bool enable = false;

            // The zoom items are enabled only when the box has an image and the loupe lock is off.
            // All six items share the one flag.
            if ((trgPictBox.Image == null) || (bOtherMode == true))
            {
                enable = false;
            }
            else
            {
                enable = true;
            }

            this.mPictBoxZoomSameSize.Enabled = enable; //100%
            this.mPictBoxZoom50.Enabled = enable;       // 50%
            this.mPictBoxZoom25.Enabled = enable;       // 25%
            this.mPictBoxZoom200.Enabled = enable;      // 200%
            this.mPictBoxZoom400.Enabled = enable;      // 400%  
            this.mPictBoxZoomFit.Enabled = enable;      // Fit

            // 再描画
            contextMenuStripPictBox.Refresh();
        }

        /// <summary>
        /// 画像調整パラメータを設定し、編集画像を取得する
        /// </summary>
        /// <param name="imageFileInfo">編集する画像</param>
        private void getEditImage(ImageFileInfo imageFileInfo, ref Image image, ImageFileInfo imageFileInfoOrg)
        {
            // A null imageFileInfo does nothing and leaves image untouched. Otherwise
            // imageFileInfoOrg is read unconditionally, so it must not be null.
            if (imageFileInfo != null)
            {
                ClassDllCapabilityData dllCap = m_mainProcess.getCapabilityDataClass(imageFileInfo);

                /* 画像編集時処理呼び出しのため、パラメータを渡すため変数に値を設定 */
                m_funcProgressBarCallBack = new MainProcess.funcProgressBarPtr(progressBarCallBack);
                // Both callbacks are stored in fields rather than locals, so the delegate objects
                // stay referenced after this method returns.
                m_funcImageEditEndCallBack = new MainProcess.funcImageEditEndPtr(imageEditEndCallBack);

                // 画像調整 - パラメータ受渡領域確保
                LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters adjParams = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();

                //--------------
                // SPP補正モードの種類ごとに必要なパラメータをセットする
                // EventID(RP_EVENT_ID)はおまかせモードでは使われない。other系なので。
                //--------------
                adjParams.eProcessMode = 0;	// 処理モード ※EventID(RP_EVENT_ID)と似ているが似て非なるもの。処理対象が違うので好きな方を使え

                IntPtr cpOutputImage = IntPtr.Zero;
                IntPtr cpLensInfo = IntPtr.Zero;
                ImageProcessingManager.stRECT stImageFrame = new ImageProcessingManager.stRECT();
                // adjParamsInv is created here and disposed after the edit call at the end of this
                // branch.
                MainProcess.AdjustmentParametersIF adjParamsInv = new MainProcess.AdjustmentParametersIF(imageFileInfo); // 画像調整用 パラメータクラス生成

                // 未使用項目のパラメータ成分ではビットの取捨を制御する為、SPPA制御クラスに格納しておく
                // おまかせモード時は 常時第1世代のパラメータ
                adjParamsInv.setBrirerelSection(E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG);
                // First-generation adjustment parameters for X3F mode are filled into adjParams
                // after the section selection above has been set on adjParamsInv.
                m_mainProcess.getAdjustmentParametersFirstGeneration(EmFilterMode.X3F_MODE, 0, "無題", adjParamsInv, ref adjParams);

                // The frame is sized from imageFileInfo's pixel size before its orientation tag is
                // rewritten below. magSize 1.0 leaves the sizes unscaled.
                Size maxImagePixel = FileIOUtility.GetImageSize(imageFileInfo);
                stImageFrame.right = maxImagePixel.Width;
                stImageFrame.bottom = maxImagePixel.Height;
                float magSize = 1.0f;

                uint lOrientation = 0;
                ushort ImageOrientation = 0;
                // JPEG and TIFF store the orientation tag in a uint. Other types are read into a
                // ushort and widened, so lOrientation holds the tag in both cases.
                if (imageFileInfoOrg.FileType == EmFileType.JPEG || imageFileInfoOrg.FileType == EmFileType.TIFF)
                {
                    imageFileInfoOrg.getTagValue(EmTagID.TAG_ORIENTATION, ref lOrientation);
                }
                else
                {
                    imageFileInfoOrg.getTagValue(EmTagID.TAG_ORIENTATION, ref ImageOrientation);
                    lOrientation = ImageOrientation;
                }

                // Both orientation codes and degree values are accepted: 6, 7 and 90 mean 90
                // clockwise; 3, 4 and 180 mean 180; 5, 8 and 270 mean 90 counter-clockwise. Any
                // other value, including 0, means no rotation. The result is written back to
                // imageFileInfo and kept in ImageOrientation for the header.
                switch (lOrientation)
                {
                    case 6:
                    case 7:
                    case 90:
                        imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_90);
                        ImageOrientation = (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_90;
                        adjParams.eRotate = ERotate.E_ROTATE_90CW;
                        // For a 90-degree turn the shorter side becomes the width. For example, a
                        // 6000×4000 frame gives usWidth 4000 and usHeight 6000.
                        if (stImageFrame.right > stImageFrame.bottom)
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.bottom * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.right * magSize);
                        }
                        else
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.right * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.bottom * magSize);
                        }

                        break;
                    case 3:
                    case 4:
                    case 180:
                        imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_180);
                        adjParams.eRotate = ERotate.E_ROTATE_180;
                        ImageOrientation = (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_180;
                        // For 180 degrees, and in the default case, the longer side becomes the
                        // width. For example, a 4000×6000 frame gives usWidth 6000 and usHeight
                        // 4000.
                        if (stImageFrame.right > stImageFrame.bottom)
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.right * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.bottom * magSize);
                        }
                        else
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.bottom * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.right * magSize);
                        }
                        break;
                    case 5:
                    case 8:
                    case 270:
                        imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_270);
                        adjParams.eRotate = ERotate.E_ROTATE_90CCW;
                        ImageOrientation = (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_270;
                        if (stImageFrame.right > stImageFrame.bottom)
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.bottom * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.right * magSize);
                        }
                        else
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.right * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.bottom * magSize);
                        }
                        break;
                    default:
                        imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_0);
                        ImageOrientation = (ushort)EXIF_ORIENTATION_ENUM.EXIF_CLOCK_0;
                        adjParams.eRotate = ERotate.E_ROTATE_0;
                        if (stImageFrame.right > stImageFrame.bottom)
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.right * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.bottom * magSize);
                        }
                        else
                        {
                            adjParams.usWidth = (ushort)Math.Round((ushort)stImageFrame.bottom * magSize);
                            adjParams.usHeight = (ushort)Math.Round(stImageFrame.right * magSize);
                        }
                        break;
                }

                // The sizes from the switch are overwritten here with the size re-read after the
                // tag change. They are swapped for any 90-degree rotation, mirrored ones included,
                // except for Dortanex images, which keep the size as read. Example: 6000×4000 with
                // E_ROTATE_90CW gives 4000×6000.
                Size imagePixel = FileIOUtility.GetImageSize(imageFileInfo);
                if (!imageFileInfo.IsDortanexImage)
                {
                    switch (adjParams.eRotate)
                    {
                        case ERotate.E_ROTATE_90CCW:
                        case ERotate.E_ROTATE_90CW:
                        case ERotate.E_ROTATE_90CCW_MIRROR:
                        case ERotate.E_ROTATE_90CW_MIRROR:
                            adjParams.usWidth = (ushort)imagePixel.Height;
                            adjParams.usHeight = (ushort)imagePixel.Width;
                            break;
                        default:
                            adjParams.usWidth = (ushort)imagePixel.Width;
                            adjParams.usHeight = (ushort)imagePixel.Height;
                            break;
                    }
                }
                else
                {
                    adjParams.usWidth = (ushort)imagePixel.Width;
                    adjParams.usHeight = (ushort)imagePixel.Height;
                }
                // The header IFD is built from the orientation chosen above and stored on
                // imageFileInfo through setImageHeaderInfo.
                Ifd imageHeaderInfo = setIfdTagHead((uint)EmTagID.TAG_ORIENTATION, ImageOrientation);

                //X3Fの場合、Orientation情報が存在しないため、対処処理
                if (imageFileInfoOrg.FileType == EmFileType.FOVi)
                {
                    // IFDにOrientationを追加
                    imageFileInfo.IfdInfo.addEntry(imageHeaderInfo.findIfdEntry(EmTagID.TAG_ORIENTATION));
                    // IFDに情報を書き込む
                    imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, ImageOrientation);
                }

                // For FOVi files the orientation entry has already been added to imageFileInfo's
                // own IFD and set before the header is stored.
                m_mainProcess.setImageHeaderInfo(imageFileInfo, imageHeaderInfo);


                adjParams.ulFieldPresents0 |= 4u;

                // Only FOVi files pass the original file info as the last argument; other types
                // pass null. The rendered result comes back through the image reference.
                if (imageFileInfoOrg.FileType == EmFileType.FOVi)
                {
                    m_mainProcess.getEditImageMainX3I(E_RPEventID.E_RP_EVENT_NEW_PREVIEW, adjParams, imageFileInfo, m_funcProgressBarCallBack, m_funcImageEditEndCallBack, cpOutputImage, cpLensInfo, stImageFrame, (object)this, ref image, imageFileInfoOrg);
                }
                else
                {
                    m_mainProcess.getEditImageMainX3I(E_RPEventID.E_RP_EVENT_NEW_PREVIEW, adjParams, imageFileInfo, m_funcProgressBarCallBack, m_funcImageEditEndCallBack, cpOutputImage, cpLensInfo, stImageFrame, (object)this, ref image, null);
                }

                adjParamsInv.Dispose();
            }
        }

        /// <summary>
        /// INPとコールバック通信する。
        /// </summary>
        private int progressBarCallBack(int iPercentage)
        {
            // The value returned to the caller comes from m_mainProcess.iApp2DllNormalID alone;
            // iPercentage does not affect it.
            int iPressValue = m_mainProcess.iApp2DllNormalID;

            return (iPressValue);
        }

        /// <summary>
        /// 画像編集の後処理
        /// </summary>
        private void imageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, Bitmap bmOutputImage, ImageProcessingManager.stRECT rcInputImagePixel,
            IntPtr cpCamFile, int returnStatus, MainProcess.FuncImagePram param)
        {
            // 戻り値ごとの処理
            switch (returnStatus)
            {
                // Statuses 0 and 12 read the first selected list item. Every other status returns
                // without doing anything.
                case 0:
                case 12:
                    CtmListViewItem processImageFileItem = this.ctmListView.SelectedItems[0];
                    IfdEntry ifdEntry = new IfdEntry();
                    break;
            }
        }

        /// <summary>
        /// 比較画面同期，非同期切り替え
        /// </summary>
        private void compDispSyncChanged(bool bSync)
        {
            // Setting the same value is ignored. Turning sync on during comparison with both
            // images present makes the selected box adopt the partner's view: fit-in if the
            // partner is in fit-in mode, otherwise the partner's magnification. Turning sync off
            // only clears the flag.
            if (bSync == isDisplaySync)
            {
                return;
            }
            isDisplaySync = bSync;
            if (isDisplaySync && isComparison)
            {
                CtmPictureBox pb = isBaseSelected ? pictBox : pictBoxSub;
                CtmPictureBox pbOther = !isBaseSelected ? pictBox : pictBoxSub;
                if (pb.Image != null && pbOther.Image != null)
                {
                    if (pbOther.m_mode == 1)         // FitIn時はFitIn表示に合わせる
                    {
                        if (pb.m_mode != 1)
                        {
                            btnFitin_Click_Func(false);
                        }
                    }
                    else
                    {                               // 拡大時はズーム率を合わせる
                        float fRatio = pbOther.m_fMagnificationOfMw;
                        if (pb.m_fMagnificationOfMw != fRatio)
                        {
                            // bSync is false here, so only the selected box is re-zoomed and the
                            // partner's view is left as the reference.
                            ZoomPictbox_SelectRatio(fRatio, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 比較画面チェックボックス処理
        /// </summary>
        private void imageCompChecked(bool bChecked)
        {
            if (bChecked == isComparison)
            {
                return;
            }
            isComparison = bChecked;

            pictBox.SuspendPaint();
            pictBoxSub.SuspendPaint();
            if (isComparison)
            {
                // Comparison needs two panes, so a thumbnail-only display is switched to the
                // horizontal display first.
                if (m_DispStatus == E_DISP_THUMB_STATUS.E_DISP_THUMB)
                {
                    setDispThumbStatus(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
                }

                int iBaseOld = m_ThumbBaseIndex;

                // The sub index is chosen as follows. With no current base and two or more
                // selected items, the first two selections become base and sub. With no base
                // otherwise, the base becomes 0 and the sub 1. With a base, the sub is the next
                // index; for example, base 5 gives sub 6.
                int selectIndexSub = -1;
                // カレントのサムネイルがない場合の対応
                if (m_ThumbBaseIndex == -1)
                {
                    if (ctmListView.SelectedItems.Count > 1)
                    {
                        m_ThumbBaseIndex = ctmListView.SelectedItems[0].Index;
                        selectIndexSub = ctmListView.SelectedItems[1].Index;
                    }
                    else
                    {
                        m_ThumbBaseIndex = 0;
                        selectIndexSub = m_ThumbBaseIndex + 1;
                    }
                }
                else
                {
                    selectIndexSub = m_ThumbBaseIndex + 1;
                }

                setPanelViewLayout();
                ctmListView.DispSelFrame = true;

                if (m_ThumbBaseIndex >= 0)
                {
                    // The base pane is loaded only when there was no base before. The sub pane is
                    // always loaded, and the sub index it sets is then marked in the list with
                    // OtherFocusIndex.
                    if (iBaseOld < 0)
                    {
                        dispThumbPictBox(false, m_ThumbBaseIndex);
                    }
                    dispThumbPictBox(true, selectIndexSub);
                    if (m_ThumbSubIndex >= 0)
                    {
                        ctmListView.OtherFocusIndex = m_ThumbSubIndex;
                    }
                }
                else
                {
                    // Without a base index, the sub box is cleared and shows its no-image message.
                    pictBoxSub.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageNoImage;
                    pictBoxSub.ClearImage();
                }

                // 比較画面同期ボタン表示
                btnBtmDispSync.Enabled = true;
                // compDispSyncChanged returns early when sync is already on, so the views are
                // aligned only if sync was off.
                compDispSyncChanged(true);
                btnBtmDispSync.bSwitchStatus = true;
            }
            else
            {
                comparisonToRelease();
            }
            // In both branches the base thumbnail is then reselected and focused, and both boxes
            // are resumed and repainted to match the suspensions above.
            isThumbChanging = true;
            ctmListView.SelectAnyItem(m_ThumbBaseIndex, -1);
            if(m_ThumbBaseIndex >= 0)
            {
                ctmListView.Items[m_ThumbBaseIndex].Focused = true;
            }
            pictBox.ResumePaint();
            pictBoxSub.ResumePaint();
            pictBox.customPaint();
            pictBoxSub.customPaint();
        }

        /// <summary>
        /// 比較画面を解除する処理
        /// </summary>
        private void comparisonToRelease()
        {
            // Leaving comparison restores the base as selected, clears the sub image and index,
            // and disables the sync button and the view mode combo. isDisplaySync itself is not
            // changed here, so a later compDispSyncChanged(true) returns early while the flag is
            // still set.
            isComparison = false;
            isBaseSelected = true;

            btnBtmDispSync.bSwitchStatus = false;
            pictBoxSub.ClearImage();
            pictBox.bSelected = true;
            pictBoxSub.bSelected = false;

            ctmListView.DispSelFrame = false;
            ctmListView.OtherFocusIndex = -1;
            m_ThumbSubIndex = -1;
            // 比較画面同期ボタン非表示
            btnBtmDispSync.Enabled = false;

            // 重畳比較ボタン制御
            cmbBtmViewMode.Enabled = false;

            setPanelViewLayout();
        }

        /// <summary>
        /// 比較画面のステータスをセットする
        /// </summary>
        private void compViewModeChanged(int iSelect)
        {
            // The integer is cast to compViewMode. Selecting the current mode changes nothing and
            // skips the relayout.
            if((int)m_compView == iSelect)
            {
                return;
            }
            m_compView = (compViewMode)iSelect;

            pictBox.SuspendPaint();
            pictBoxSub.SuspendPaint();

            setPanelViewLayout();

            pictBox.ResumePaint();
            pictBoxSub.ResumePaint();
            pnlThumbMain.Refresh();
        }

        /// <summary>
        /// 表示モードに合わせたコントロール表示
        /// </summary>
        private void setPanelViewLayout()
        {
            // 比較表示でなければ
            if (!isComparison)
            {
                // Outside comparison, both boxes use normal mode, the sub box is undocked and the
                // base box is brought to the front. The sub box's Visible setting is not changed
                // here.
                pictBox.ViewMode = CtmPictureBox.ViewDispMode.Normal;
                pictBoxSub.ViewMode = CtmPictureBox.ViewDispMode.Normal;
                pictBoxSub.Dock = DockStyle.None;
                pictBox.BringToFront();
                return;
            }

            // In every comparison layout the sub box is made visible and the base box ends up in
            // front.
            pictBoxSub.Visible = true;

            switch (m_compView)
            {
                case compViewMode.Horizontal:
                    // 横並びであればDockを右に寄せる
                    pictBoxSub.Dock = DockStyle.Right;
                    pictBox.ViewMode = CtmPictureBox.ViewDispMode.CompTile;
                    pictBoxSub.ViewMode = CtmPictureBox.ViewDispMode.CompTile;
                    pictBox.BringToFront();
                    break;

                case compViewMode.Vertical:
                    // 縦並びであればDockを下に寄せる
                    pictBoxSub.Dock = DockStyle.Bottom;
                    pictBox.ViewMode = CtmPictureBox.ViewDispMode.CompTile;
                    pictBoxSub.ViewMode = CtmPictureBox.ViewDispMode.CompTile;
                    pictBox.BringToFront();
                    break;

                case compViewMode.Overlap:
                    // 重ねての表示であれば
                    pictBoxSub.Dock = DockStyle.Fill;
                    pictBox.ViewMode = CtmPictureBox.ViewDispMode.CompOver;
                    pictBoxSub.ViewMode = CtmPictureBox.ViewDispMode.CompOver;
                    if (!isBaseSelected)
                    {
                        isBaseSelected = true;
                        convertPictBox(false);
                    }
                    pictBox.BringToFront();
                    break;
            }
            // Both boxes recompute their scroll and picture layout after the dock and view mode
            // change.
            pictBox.setViewScrollAndPict();
            pictBoxSub.setViewScrollAndPict();
        }

        /// <summary>
        /// 比較画面を、比較対象画像を切り替える
        /// </summary>
        private void btnPictChange_Click(object sender, EventArgs e)
        {
            // The swap runs only in overlap comparison, the same guard used for the Space key.
            if (isComparison && m_compView == compViewMode.Overlap)
            {
                convertPictBox(true);
            }
        }
    }
}
