/*
 * Handles mouse input and painting for the review window's picture preview, together with
 * switching the loupe lock on and off. Mouse moves sort the cursor into over-image or
 * over-pictbox, repaint the rulers, pan the view during a left drag, and arm
 * timLoupeRequestProcess so that timLoupeRequestProcess_Tick asks for a loupe image once the
 * cursor rests; pictBox_PaintFunc then draws the loupe. The mouse-up handlers consume flags set
 * earlier (m_bRequestDragged, m_bRequestDraggedSC, m_bRequestDraggedSCClick) to request a resized
 * image. revfuncChangeLoupeLockMode compares the lock status with its backup to detect a lock
 * start or release, then saves or restores the adjustment parameters and syncs the backup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;



using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Ui.Guide;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Manager.DownloadManager;

using LanveNor.Main.MainProcess;


namespace LanveNor
{
    //------[HS]Review
    public partial class ReviewWindow : Form
    {
        #region 2013-07-04カーソル位置に合わせた相対座標を取得する(C++から引用）



        /// <summary>
        /// 2013-06-27
        /// <para>ピクチャープレビューウィンドウで処理するイベント</para>
        /// </summary>
        /// <param name="sender">由来的オブジェクト</param>
        /// <param name="e">マウスイベント</param>
        private void pictBox_MouseMoveFunc(object sender, MouseEventArgs e)
        {
            // While m_isMove is false the handler returns before touching any state, so rulers,
            // drag panning, the loupe and the cursor all stay as they were.
            if (false == m_isMove)
            {
                return;
            }

            // Inclusive bounds test against ViewRectangle: with X=10 and Width=200, any x from 10
            // through 210 counts as over the image. m_mouseSts set here gates the loupe origin
            // updates below and the loupe drawing in pictBox_PaintFunc.
            if ((pictBox.ViewRectangle.X <= e.X && 
                    pictBox.ViewRectangle.Y <= e.Y && 
                    pictBox.ViewRectangle.X + pictBox.ViewRectangle.Width >= e.X && 
                    pictBox.ViewRectangle.Y + pictBox.ViewRectangle.Height >= e.Y))
            {
                m_mouseSts = MouseState.EnterImage;
            }
            else
            {
                m_mouseSts = MouseState.EnterPictBox;
            }

            if (checkPictBoxArea(e.X, e.Y))
            {
                // Rulers repaint only when at least one is visible. m_RulerPoint takes screen
                // coordinates from Cursor.Position, not the control-relative e.X and e.Y.
                if (pnlRulerLeft.Visible == true || pnlRulerUpper.Visible == true)
                {
                    // Layout is suspended around both refreshes, and ResumeLayout(false) resumes
                    // without forcing a pending layout pass.
                    pnlRulerUpper.SuspendLayout();
                    pnlRulerLeft.SuspendLayout();
                    m_RulerPoint = Cursor.Position;
                    pnlRulerLeft.Refresh();
                    pnlRulerUpper.Refresh();
                    pnlRulerUpper.ResumeLayout(false);
                    pnlRulerLeft.ResumeLayout(false);
                }
            }

            // The crop area is recomputed from the base image on every move event, before any drag
            // panning is applied.
            setCroppingAreaFromBaseImage(e.X, e.Y);

            //------[KN]20150119 倍率拡大対応[B]
            if (IsDragging && DraggingButton == MouseButtons.Left &&
                            m_mode != EReviewMode.Fitin)
            {
                // 移動距離を計算
                Point cp = e.Location;
                // The distance is old minus new, so dragging 5 px to the right gives xDistance =
                // -5, which is passed to draggingMovePictBox.
                int xDistance = DraggingOldPos.X - cp.X;
                int yDistance = DraggingOldPos.Y - cp.Y;
                if ((1 <= Math.Abs(xDistance)) || (Math.Abs(yDistance) >= 1))
                {
                    // DraggingOldPos advances only when the view actually moved, so each later
                    // distance is measured from the last applied pan.
                    m_bDragged = true;

                    draggingMovePictBox(xDistance, yDistance);

                    DraggingOldPos = cp;

                    // After panning, the guide navigator crop is resized against the current image
                    // size, and the scrollbars are refreshed to show the new position.
                    m_GuideCtl.setSizeBaseImage(rectGuideNaviCrop, pictBox.ImageSize);

                    pictBox.HScroll.Refresh();
                    pictBox.VScroll.Refresh();
                }

                // ドラッグ中の判定
                if ((1 <= Math.Abs(xDistance)) || (1 <= Math.Abs(yDistance)))
                {
                    // pictBox_MouseUpFunc reads m_bRequestDragged to request a resized image once
                    // the left drag ends.
                    m_bRequestDragged = true;
                }
            }
            //------[KN]20150119 倍率拡大対応[E]


            if (ELoupeMode.E_LOUPE_MODE_ON == m_loupe)
            {
                // The loupe origin follows the cursor only while the lock is not active and the
                // cursor is over the image; a locked loupe keeps its origin.
                if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE
                    && m_mouseSts == MouseState.EnterImage)
                {
                    OriginX = e.X;
                    OriginY = e.Y;

                    // [Ver.5.5.1]きびきび対応 
                    //予測ルート上にルーペが無かった場合
                    if (!m_pLoupePointOld.Equals(Cursor.Position) == true)                //----[Ver.5.5.1]Loupe対応 今回のカーソルが旧バージョンの位置と同じか
                    {
                        // This block is reached when the cursor's screen position differs from the
                        // last recorded one. Stopping the timer means a loupe request fires only
                        // after the cursor rests.
                        Console.WriteLine("停止!!!");
                        LanveNorUtility.Log("+Loupe+TickFalse");
                        timLoupeRequestProcess.Enabled = false;

                        // [Ver.5.8.1]表示倍率拡大対応[B]
                        //表示倍率小さいときのみ拡大 表示倍率大きいとき 100%以上
                        if ((m_MultiCtrlRight.ctmCmbZoom.SelectedIndex < 4) ||
                               (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > 4) &&
                               ((m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100) < m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex]))
                        // [Ver.5.8.1]表示倍率拡大対応[E]
                        {
                            // The enclosing zoom test admits indices below 4, or indices above 4
                            // when the loupe step over 100 is below the display magnification
                            // step, so index 4 never re-arms the timer. checkDrawStatus must also
                            // pass.
                            if (checkDrawStatus() == true)                            // 有効な設定値かの判定
                            {
                                //20150902 ルーペサイズを変更して表示が更新されない問題対応[B]
                                if (m_mainProcess.decisionLoupe(m_LoupeRect, m_item.imageFileInfoItem.imageFileInfo, false) || m_LoupeImage == null)
                                //20150902 ルーペサイズを変更して表示が更新されない問題対応[E]
                                {
                                    // The timer is re-armed when decisionLoupe returns true or no
                                    // loupe image exists. The old image is disposed so the tick
                                    // builds a fresh one.
                                    if (m_LoupeImage != null)
                                    {
                                        LanveNorUtility.Log("+Loupe+ Image Dispose");
                                        m_LoupeImage.Dispose();                                    //----[Ver.5.5.1]Loupe before対応
                                        m_LoupeImage = null;
                                    }
                                    LanveNorUtility.Log("+Loupe+TickTrue");
                                    Console.WriteLine("容易!!!");
                                    timLoupeRequestProcess.Enabled = true;
                                }
                            }
                        }
                        // The preview is repainted after every cursor move in this branch, whether
                        // or not the timer was armed.
                        pictBox.customPaint();                                        //----[Ver.5.5.1]Loupe before対応
                    }
                        // Recorded on each move while the origin is tracked. The next event and
                        // timLoupeRequestProcess_Tick both compare against it.
                        m_pLoupePointOld = Cursor.Position;                           //----[Ver.5.5.1]Loupe対応 旧バージョンのマウス位置を情報更新
                    //------[HS]Ver.5.5.1 きびきびLoupe方針
                }
            }
            else if (MouseState.EnterImage == m_mouseSts)
            {
                // With the loupe off, the origin still tracks the cursor over the image, so
                // turning the loupe on starts from the current point.
                OriginX = e.X;
                OriginY = e.Y;
            }

            if (checkPictBoxArea(e.X, e.Y))
            {
                // Entering runs only the cursor-shape update. Leaving also repaints when an image
                // is set.
                pictBox_MouseEnterFunc();//Pictboxの形状に変形
                //--- 20130524-----
                //------[HS]Ver.4.6.4.3 start
                //------[HS]Guide入力枠ロックエリア選択解除機能枠ロック中指定
                if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                {
                    //マウスがPictboxにある時
                    if (null == m_QuickAdjustParam)
                    {
                        //------[HS]マウスがPictboxにある時
                        Color getColor = getColorCurrentPoint(e.X, e.Y);
                        // The pixel colour is sampled only when the lock is inactive and
                        // m_QuickAdjustParam is null, and the preview repaints only when that
                        // colour changes. is_cmbZoom suppresses one such repaint and is cleared
                        // afterwards.
                        if (m_colorCurrentPoint != getColor)
                        {
                            m_colorCurrentPoint = getColor;
                            if (false == is_cmbZoom)
                            {
                                pictBox.customPaint();                                //----[KK]20130205 カーソルの座標値取得処理(02)
                            }
                            is_cmbZoom = false;
                        }
                    }
                    //---- 20130524 ボケ診断時表示が白くなるバグ対応

                }

                //------[HS]ルーペ座標表示対応
                    //m_LoupeRect得るためにカーソル位置取得
                    setCroppingAreaFromBaseImage(e.X, e.Y);
                    // The guide position is m_ptBasePoint rounded with Math.Round's default
                    // to-even rule; for example (12.5, 3.6) becomes (12, 4).
                    m_GuideCtl.Position = new System.Drawing.Point((int)Math.Round(m_ptBasePoint.X), (int)Math.Round(m_ptBasePoint.Y));
                    m_GuideCtl.PositionColor = m_colorCurrentPoint;

                //---- 20130524-----
                //------[HS]Ver.4.6.4.3 end
            }
            else
            {
                pictBox_MouseLeaveFunc();//Pictbox以外の形状変更
            }

            // The latest mouse arguments are kept in m_mNewMouseArgs.
            m_mNewMouseArgs = e;

            getCursorEachstate();//カーソル違い

            //------[HS]HSKIN番 2行
            if (m_bRequestDraggedSCClick)
            {
                // The click flag set by pictBox_MouseUpFuncSCClick is consumed here on the next
                // move, giving exactly one resize request per click.
                getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);
                m_bRequestDraggedSCClick = false;
            }


        }

        /// <summary>
        /// 2013-08-09
        /// クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void pictBox_MouseUpFuncSCClick(object sender, MouseEventArgs e)
        {
            // This handler only sets the flag. The request is deferred to the next
            // pictBox_MouseMoveFunc.
            m_bRequestDraggedSCClick = true;
        }

        /// <summary>
        /// 2013-08-09
        /// ドラッグ終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void pictBox_MouseUpFuncSC(object sender, MouseEventArgs e)
        {
            // A resize is requested only when m_bRequestDraggedSC is set, and the flag is cleared
            // either way.
            if (m_bRequestDraggedSC)
            {
                getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);
            }
            m_bRequestDraggedSC = false;
        }

        private void pictBox_MouseUpFunc(object sender, MouseEventArgs e)
        {

            // A left drag that panned the view requests a resized image. The drag anchor is then
            // reset to the release point and the preview repainted.
            if (IsDragging && DraggingButton == MouseButtons.Left)
            {
                if (m_bRequestDragged)
                {
                    getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);
                    
                }
                DraggingOldPos = e.Location;
                pictBox.customPaint();
            }


            switch (e.Button)
            {
                // Releasing the left button ends the drag, and the loupe origin jumps to the
                // release point when it is over the image and the lock is off.
                case MouseButtons.Left: IsDragging = false;
                    //------[HS]Ver.4.6.4.3
                    //------[HS]ルーペ枠指定元画面より指定
                    if (m_mouseSts == MouseState.EnterImage &&
                            m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                    {
                        OriginX = e.X;
                        OriginY = e.Y;
                    }
                    break;

            }
            // Releasing any button clears DraggingButton.
            DraggingButton = MouseButtons.None;



            //------[HS]Ver.7.1.1 MouseUpメッセージ強制

            if (0 > e.X || 0 > e.Y || pictBox.Width < e.X || pictBox.Height < e.Y)
            {
                // A release outside the control bounds, such as e.X = -3 after dragging off the
                // left edge, clears both drag flags. This happens after the flags were already
                // used above.
                m_bDragged = false;
                m_bRequestDragged = false;
            }
            getCursorEachstate();

            
        }
        #endregion

        /// <summary>
        /// 2013-06-27
        /// <para>ピクチャーボックスにマウスが入ったとき</para>
        /// </summary>
        private void pictBox_MouseEnterFunc()
        {
            // Only the cursor shape is updated on entry.
            getCursorEachstate();
        }

        /// <summary>
        /// 2013-06-27
        /// Pictboxから出た時
        /// </summary>
        private void pictBox_MouseLeaveFunc()
        {
            // Repaints only when an image is assigned. getCursorEachstate then runs on every
            // leave.
            if (null != pictBox.Image)
            {
                pictBox.customPaint();
            }
            //------[HS]Ver.5.5.1 きびきび対応Leaveでストップではなく、常に動く
            getCursorEachstate();
        }

        /// <summary>
        /// 2013-06-27
        /// <para>Pictbox部品のペイント</para>
        /// </summary>
        /// <param name="g"></param>
        private void pictBox_PaintFunc(Graphics g)
        {
            //------[HS]Ver.4.6.4.3 きびきび対応ロック処理
            if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE
                || ((m_mouseSts == MouseState.EnterImage) && (ELoupeMode.E_LOUPE_MODE_ON == m_loupe)))
            {
                //------[HS]Ver.4.6.4.3
                if (!checkPictBoxArea(OriginX, OriginY))
                {
                    // The loupe is drawn when the lock is active, or when the cursor is over the
                    // image with the loupe mode on. Drawing is skipped if the origin is outside
                    // the pictbox area.
                    return;
                }

                // [Ver.5.5.1] スタートアップ最適化対応 拡大補間方法変更
                //描画前に拡大補間方法 拡大時(システム初期値:NearestNeighbor)  
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

                // NearestNeighbor is set before createLoupeImage so enlarged pixels stay sharp
                // rather than smoothed.
                createLoupeImage(g);

            }
        }

        //20150420 高画質で原寸表示するとルーペ非表示の問題対応 [B]
        /// <summary>
        /// 2013-06-18
        /// 表示領域のRetangleを計算してます。
        /// </summary>
        /// <returns>枠線になる座標を返却</returns>
        private Rectangle getImageRectangle()
        {
            // Returns pictBox.ImageRectangle as it is, with no further calculation.
            return pictBox.ImageRectangle;
        }
        //20150420 高画質で原寸表示するとルーペ非表示の問題対応 [E]

        /// <summary>
        /// 2013-06-18
        /// <para>拡大窓のBaseとなるImageのRetangleを計算してます。</para>
        /// <para>画像の位置と大きさを長方形で返す</para>
        /// <para>ViewSize     ：プレビューよりデカくならない大きさ→[Ver.5.8.1]プレビューよりデカくなったからm_fDisplayMagnificationStepを掛けて使う</para>
        /// <para>Magnification：ルーペの表示にあった拡大しているイメージ→倍率：必要：100→200■NearestNeighborの理由</para>
        /// </summary>
        private RectangleF getPullOutImageRectF(float fX, float fY)
        {
            // The sampled square is centred on the cursor's image position, and its side is
            // m_iLoupeSize divided by the loupe step over 100.
            PointF point = getCurrentPositionInPict(fX, fY);//カーソル
            RectangleF r = new RectangleF();
                                               
            // fDisplayMagnification is the smaller of the two fit ratios; for example, an 800x600
            // pictBox over a 400x400 base gives 2.0 and 1.5, so 1.5.
            float widthMagnification = (float)pictBox.Width / pictBox.ImageBaseSize.Width;
            float heightMagnification = (float)pictBox.Height / pictBox.ImageBaseSize.Height;
            float fDisplayMagnification = widthMagnification < heightMagnification ? widthMagnification : heightMagnification;

            // [Ver.5.8.1]表示倍率拡大対応[B]
            //表示倍率拡大時
            if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > 4)
            {
                //------[HS]座標修正ルーペ枠線修正20130625
                r = new RectangleF(
                    (float)(point.X - ((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0))/ 2),
                    (float)(point.Y - ((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0))/ 2),
                    (float)((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)),
                    (float)((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)));
            }
                //表示倍率ディテールフィット時ディテールフィット判定
            else if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex == -1 && fDisplayMagnification > 1f )

            {
                // Uses the same formula as the zoom-above-4 branch, applied when no zoom entry is
                // selected (-1) and the fit magnification exceeds 1. With a loupe size of 200 and
                // a step of 400, the side is 50 and X is point.X - 25.
                r = new RectangleF(
                    (float)(point.X - ((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)) / 2),
                    (float)(point.Y - ((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)) / 2),
                    (float)((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)),
                    (float)((int)m_iLoupeSize / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)));
            }
            //表示倍率　等倍、ディテールフィット以外
            else
            {
                // The remaining zoom cases also scale by fMagnification. With fMagnification 2, a
                // size of 200 and a step of 400, the side is 100 and X is point.X - 50.
                r = new RectangleF(
                    (float)(point.X - ((int)m_iLoupeSize * fMagnification/ (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)) / 2),
                    (float)(point.Y - ((int)m_iLoupeSize * fMagnification/ (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)) / 2),
                    (float)((int)m_iLoupeSize * fMagnification / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)),
                    (float)((int)m_iLoupeSize * fMagnification / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)));
            }
            // [Ver.5.8.1]表示倍率拡大対応[E]

            //八ミ出たところの更新
            if (r.X < 0)
            {
                // A negative left edge shrinks the width by the overhang: X=-10 and Width=50
                // become X=0 and Width=40. The top edge is handled the same way.
                r.Width += r.X;
                r.X = 0;

            }
            if (r.Y < 0)
            {
                r.Height += r.Y;
                r.Y = 0;
            }
            // The right edge is clipped to m_ImageBase.Width: with a base width of 1000, X=980 and
            // Width=50 become Width=20. The bottom edge is handled the same way.
            if (m_ImageBase.Width - (r.X + r.Width) < 0)
            {
                r.Width += m_ImageBase.Width - (r.X + r.Width);

            }
            if (m_ImageBase.Height - (r.Y + r.Height) < 0)
            {
                r.Height += m_ImageBase.Height - (r.Y + r.Height);

            }
            return r;

        }



        #region Loupeボタン状態変更
        /// <summary>
        ///  2013-06-18
        ///  ツールバーとガイドの表示を更新します。
        /// </summary>
        private void changeLoupeLockMode()
        {
            // Refreshes this window's toolbar, the main window's tool strip buttons obtained
            // through MainWindow.GetInstance(null), and the guide navigator.
            UpdateToolBarControl();
            MainWindow JTWin = MainWindow.GetInstance(null);    //2011-09-26
            JTWin.UpdateToolStripButton();
            PaletteParam.Guide.setGuideNaviUpdate(m_GuideCtl);
        }
        #endregion

        /// <summary>
        /// ルーペロック状態の切り替えに合わせて表示と調整パラメータを更新します。
        /// </summary>
        /// <param name="bClosing">ウィンドウを閉じる途中かどうか</param>
        public void revfuncChangeLoupeLockMode(bool bClosing)
        {
            // bSetLoupeLock stays true except on a lock start, and it is passed to
            // Palette1.setLoupeLock at the end.
            bool bSetLoupeLock = true;
            // A transition is found by comparing eLoupeLockStatusBackUp with eLoupeLockStatus:
            // inactive to active is a lock start, and active to inactive is a release.
            if (m_GuideCtl.eLoupeLockStatusBackUp != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE
                && m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
            {
                //ロック開始
                bSetLoupeLock = false;
                PaletteParam.banPicerMode();
                pictBox.VerticalScroll.Enabled = false;
                pictBox.HorizontalScroll.Enabled = false;
                // Window numbers are 1-based, hence the -1 index. The undo/redo buffer is cleared
                // and a clone of the parameters is stored as the old parameters. m_AdjustParam is
                // then copied into m_AdjustParamLoupe, which is created first if null.
                m_mainProcess.clearUndoRedoBuffer(m_reviewWindowNo - 1);
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();
                if (m_AdjustParamLoupe == null)
                {
                    m_AdjustParamLoupe = new ClassAdjustmentParameters();
                }
                m_AdjustParam.copy(ref m_AdjustParamLoupe);
            }
            else if (m_GuideCtl.eLoupeLockStatusBackUp == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE
                && m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
            {
                //ロック解除
                PaletteParam.releaseLockPicerMode();
                pictBox.VerticalScroll.Enabled = true;
                pictBox.HorizontalScroll.Enabled = true;
                // On release, the saved loupe parameters are merged back through the colour or
                // mono update, chosen by process mode, then disposed. m_bLoupeLockActiveRelease is
                // true only during this block.
                if (m_AdjustParamLoupe != null)
                {
                    m_bLoupeLockActiveRelease = true;
                    if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        BusinessLogic.UpdateFiledPresentsColor(m_AdjustParamLoupe, false, ref m_AdjustParam, true);
                    }
                    else
                    {
                        BusinessLogic.UpdateFiledPresentsMono(m_AdjustParamLoupe, false, ref m_AdjustParam, true);
                    }
                    m_AdjustParamLoupe.Dispose();
                    m_AdjustParamLoupe = null;

                    // When the window is not closing, the cached loupe image is dropped and a
                    // resize is requested; each format branch makes the same request.
                    if (!bClosing)
                    {
                        if (m_LoupeImage != null)
                        {
                            m_LoupeImage.Dispose();
                            m_LoupeImage = null;
                        }

                        uint dataFormat = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
                        if (35 <= dataFormat && dataFormat <= 42)
                        {
                            getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);
                        }
                        else if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG
                            || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF)
                        {
                            getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);
                        }
                        else
                        {
                            getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);
                        }
                    }
                    m_bLoupeLockActiveRelease = false;
                }
                // After a release the undo buffer is cleared and the snapshot retaken, and the
                // leave handling repaints the preview.
                m_mainProcess.clearUndoRedoBuffer(m_reviewWindowNo - 1);
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();
                pictBox_MouseLeaveFunc();
            }
            PaletteParam.Palette1.setLoupeLock(bSetLoupeLock);
            // The backup is synced so the next call compares against it. When the status is
            // unchanged, neither branch runs and only the palette, toolbar and guide are
            // refreshed.
            m_GuideCtl.eLoupeLockStatusBackUp = m_GuideCtl.eLoupeLockStatus;
            changeLoupeLockMode();
            PaletteParam.Guide.updateGuideHistInfoNoHistCreate(m_GuideCtl);
        }

        private void changePictBoxSize()
        {
            // Nothing happens without a base image or while the lock is active.
            if (m_ImageBase == null)
            {
                return;
            }
            else if (E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE == m_GuideCtl.eLoupeLockStatus) //----[Ver.4.6.4.4 定時処理対応] 
            {                                                                                    //----[Ver.4.6.4.4 定時処理対応]
                return;
            }
            else
            {
                // A resize is requested only when the displayed image size differs from
                // getPreviewImageSize, and either processing has ended or a manual resize is
                // pending. The manual flag is cleared before the request.
                Size PreviewImageSize = getPreviewImageSize(m_ImageBase.Width, m_ImageBase.Height, false);
                //------[HS]エラー原因不明20130628
                if( pictBox.Image.Width.CompareTo(PreviewImageSize.Width) != 0 || pictBox.Image.Height.CompareTo(PreviewImageSize.Height) != 0)
                {
                    if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END
                        || m_bManualResize)//----[Ver.5.5.1]最適化 Bestの文字消去)
                    {
                        m_bManualResize = false;
                        getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);//サイズ変更して再取得"画像取り出し
                    }
                }
            }
        }

        //------[HS]ルーペ
        private void timLoupeRequestProcess_Tick(object sender, EventArgs e)
        {

            // The tick acts only if the cursor has not moved since the last recorded move. For a
            // non-zoom loupe with DECISION_ORG developing, it returns before disabling the timer,
            // so the timer keeps ticking.
            if (m_pLoupePointOld.Equals(Cursor.Position))
            {
                if (false == pictBox.isZoomLoupe)
                {
                    if (m_AdjustParam.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_ORG)
                    {
                        return;
                    }
                }
                // Otherwise the crop area is recomputed from the loupe origin, the loupe rectangle
                // is pushed into the adjustment parameters, and one loupe image is requested.
                setCroppingAreaFromBaseImage((float)(OriginX), (float)(OriginY));
                //20150714 パンフォーカス
                setLoupeRect2AdjustParam();
                getEditImageRequest(E_RPEventID.E_RP_EVENT_LOUPE, false);//サイズ変更して再取得"画像取り出し

                LanveNorUtility.Log("+Loupe+");

            }

            // The timer stops after one request, or when the cursor has moved;
            // pictBox_MouseMoveFunc re-arms it.
            timLoupeRequestProcess.Enabled = false;
        }
    }
}
