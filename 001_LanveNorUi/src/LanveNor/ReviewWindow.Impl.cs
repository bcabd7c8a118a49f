/*
 * Maps positions between the on-screen picture box, the rotated base image and the unrotated pixel
 * grid so that a review window can place its loupe, scroll its view and choose its cursor. A
 * pointer position goes through setCroppingAreaFromBaseImage, which scales it to base-image
 * pixels, undoes rotation with changeBasePoint2BeforeRotate and clips a loupe rectangle to the
 * image. setLoupeRect2AdjustParam then offsets that rectangle into m_AdjustParam, m_rectRequest
 * and the guide control, using changeBaseRect2Rotate to turn it back into rotated coordinates. The
 * scroll handlers and draggingMovePictBox move the view and refresh the guide's navigation area.
 * cashPictImage and returnPictImage must be called in that order, because the second rebuilds the
 * image from the temp file and size that the first wrote.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;

namespace LanveNor
{
    public partial class ReviewWindow
    {
        //----------------------------------------------------------
        //                      Method
        //----------------------------------------------------------
        /// <summary>
        /// Loupeのﾚｰﾄ、移動領域を更新する処理
        /// </summary>
        /// <param name="fX">画像ｴﾘｱ内の相対X</param>
        /// <param name="fY">画像ｴﾘｱ内の相対Y</param>
        private void setCroppingAreaFromBaseImage(float fX, float fY)
        {
            // Ratio of rotated base-image width to drawn width. For example, a 6000-pixel-wide
            // base shown 1500 pixels wide gives 4, so a click 100 pixels into the image lands at
            // base X 400.
            float magnification = (float)this.ImageBaseSizeRotate.Width / (float)(this.pictBox.ImageSize.Width);
            // ImageRectangle's origin is subtracted first so that any margin around a fitted image
            // does not shift the point; the result is in rotated base-image pixels.
            this.m_ptBasePoint = new PointF((fX - this.pictBox.ImageRectangle.X) * magnification,
                                           (fY - this.pictBox.ImageRectangle.Y) * magnification);
            // The loupe rectangle is kept in unrotated coordinates, so the point is mapped back
            // before the rectangle is built around it.
            PointF ptBeforeRotate = this.changeBasePoint2BeforeRotate(this.m_ptBasePoint);
            // The side length is m_iLoupeSize divided by the selected step percent over 100,
            // centred on the point. For example, size 200 at step 400 gives 200 / 4 = 50 base
            // pixels, starting 25 left and 25 above. The combo's SelectedIndex is used directly as
            // an index into m_LoupeStepRw, so it must be a valid index there.
            this.m_LoupeRect = new RectangleF(ptBeforeRotate.X - (int)(this.m_iLoupeSize) / (this.m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100f) / 2,
                                            ptBeforeRotate.Y - (int)(this.m_iLoupeSize) / (this.m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100f) / 2,
                                            (int)(this.m_iLoupeSize) / (this.m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100f),
                                            (int)(this.m_iLoupeSize) / (this.m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100f));

            //画像エリア外の切り取り座標と幅の補正
            if (this.m_LoupeRect.X < 0)
            {
                // The width is reduced by the overhang before X is moved to 0, so the right edge
                // stays where it was. For example, X -10 and width 50 become X 0 and width 40.
                // Swapping the two lines would lose the overhang.
                this.m_LoupeRect.Width = this.m_LoupeRect.Width + this.m_LoupeRect.X;
                this.m_LoupeRect.X = 0;
            }
            if (this.m_LoupeRect.Y < 0)
            {
                // Same correction on the vertical axis, again changing the height before Y is
                // reset.
                this.m_LoupeRect.Height = this.m_LoupeRect.Height + this.m_LoupeRect.Y;
                this.m_LoupeRect.Y = 0;
            }
            //画像の右端・下端を超えた分のLoupe範囲を切り詰める
            float iDiff = this.m_ImageBaseSizeOffRotateOnAspect.Width - (this.m_LoupeRect.X + this.m_LoupeRect.Width);
            // iDiff is negative when the right edge passes the unrotated image width. Adding the
            // rounded overhang pulls the edge back to the border. For example, width 6000, X 5980
            // and width 50 give iDiff -30 and a new width of 20.
            if (0f > iDiff)
            {
                this.m_LoupeRect.Width = this.m_LoupeRect.Width + (int)Math.Round(iDiff);
            }
            // Same trim for the bottom edge against the unrotated image height.
            iDiff = this.m_ImageBaseSizeOffRotateOnAspect.Height - (this.m_LoupeRect.Y + this.m_LoupeRect.Height);
            if (0f > iDiff)
            {
                this.m_LoupeRect.Height = this.m_LoupeRect.Height + (int)Math.Round(iDiff);
            }

        }

        /// <summary>
        /// Turns m_LoupeRect into a rounded pixel rectangle in m_AdjustParam, offset by half the
        /// size gap between a reference size and the rotated base size. It then fills the zoom
        /// bounds, the guide control and m_rectRequest. It returns at once, changing nothing, when
        /// m_AdjustParam is null.
        /// </summary>
        private void setLoupeRect2AdjustParam()
        {
            if (this.m_AdjustParam == null)
            {
                return;
            }
            // sf is the reference size. When a binning size is set it replaces sf, with width and
            // height swapped if the rotated image is portrait, so that the reference matches the
            // image's orientation.
            SizeF sf = this.m_ImageBaseSizeOnRotateOffAspect; //画素数合わせRT使用時はこのサイズと異なる
            if (m_ImageBaseSizeBinning != Size.Empty)
            {
                if (m_ImageBaseSizeOnRotateOffAspect.Height > m_ImageBaseSizeOnRotateOffAspect.Width)//縦
                    sf = new SizeF(m_ImageBaseSizeBinning.Height, m_ImageBaseSizeBinning.Width);
                else
                    sf = m_ImageBaseSizeBinning;
            }

            SizeF tmpPixelSize = ImageBaseSizeRotate; //Preview補正を含んだ値
            // Half the gap between the reference size and the rotated base size is the offset that
            // centres the smaller frame inside the larger one. For example, 6000 against 5000
            // gives 500.
            float tmpDiffWidth = (sf.Width - tmpPixelSize.Width) / 2;  //imageFileInfoと撮像ﾃﾞｰﾀﾊﾟﾗﾒｰﾀのｻｲｽﾞ差分　後で減らす
            float tmpDiffHeight = (sf.Height - tmpPixelSize.Height) / 2;
            //画素数切り替えボタンのImageBaseSizeRotateで使用のため別の場所に格納
            m_topDiffX = tmpDiffWidth;
            m_topDiffY = tmpDiffHeight;
            // m_topDiffX and m_topDiffY are stored just before this, so they keep the offsets as
            // computed, before the 90-degree handling below can alter them.
            float fLeft = this.m_LoupeRect.X;
            float fTop = this.m_LoupeRect.Y;
            float fWidth = this.m_LoupeRect.Width;
            float fHeight = this.m_LoupeRect.Height;

            // For the four 90-degree rotations, the offsets are passed by reference to
            // BusinessLogic.ChangeSizeWH before being added. The rectangle is in unrotated axes
            // while the offsets came from rotated sizes.
            if (IsWidthHeightNeedChange())
            {
                BusinessLogic.ChangeSizeWH(ref tmpDiffWidth, ref tmpDiffHeight);
            }

            fLeft += tmpDiffWidth;
            fTop += tmpDiffHeight;

            // Each edge is rounded on its own, so right is round(left + width), not round(left) +
            // round(width). For example, left 10.4 and width 20.4 give left 10 and right 31.
            m_AdjustParam.rcLoupeLockImagePixel.top = (int)Math.Round(fTop);
            m_AdjustParam.rcLoupeLockImagePixel.left = (int)Math.Round(fLeft);
            m_AdjustParam.rcLoupeLockImagePixel.right = (int)Math.Round(fLeft + fWidth);
            m_AdjustParam.rcLoupeLockImagePixel.bottom = (int)Math.Round(fTop + fHeight);

            // Local function: it copies the locked rectangle into the display bounds, then builds
            // a zoom window m_thr_L_zoom_pix_W by m_thr_L_zoom_pix_H pixels centred on it and slid
            // back inside the unrotated image.
            void setAdustExecute()//表示範囲を画像サイズ内に収める
            {
                m_AdjustParam.usZoomDisplayLeft = (ushort)m_AdjustParam.rcLoupeLockImagePixel.left;
                m_AdjustParam.usZoomDisplayRight = (ushort)m_AdjustParam.rcLoupeLockImagePixel.right;
                m_AdjustParam.usZoomDisplayTop = (ushort)m_AdjustParam.rcLoupeLockImagePixel.top;
                m_AdjustParam.usZoomDisplayBottom = (ushort)m_AdjustParam.rcLoupeLockImagePixel.bottom;
                // iDiffWidth is how much wider the zoom size is than the display rectangle, and
                // half of it goes on each side. For example, with zoom width 1000 and display
                // 400..600, the difference is 800.
                int iDiffWidth = (int)m_mainProcess.m_thr_L_zoom_pix_W - (m_AdjustParam.usZoomDisplayRight - m_AdjustParam.usZoomDisplayLeft);
                int iDiddHeight = (int)m_mainProcess.m_thr_L_zoom_pix_H - (m_AdjustParam.usZoomDisplayBottom - m_AdjustParam.usZoomDisplayTop);
                m_AdjustParam.usZoomLeft = (ushort)(m_AdjustParam.usZoomDisplayLeft - (iDiffWidth / 2));
                m_AdjustParam.usZoomRight = (ushort)(m_AdjustParam.usZoomDisplayRight + (iDiffWidth / 2));
                m_AdjustParam.usZoomTop = (ushort)(m_AdjustParam.usZoomDisplayTop - (iDiddHeight / 2));
                m_AdjustParam.usZoomBottom = (ushort)(m_AdjustParam.usZoomDisplayBottom + (iDiddHeight / 2));
                var nowImgW = m_ImageBaseSizeOffRotateOffAspect.Width;
                var nowImgH = m_ImageBaseSizeOffRotateOffAspect.Height;
                // The start is computed in double and clamped at 0 before any ushort cast. For
                // example, display left 100 with a difference of 800 gives 100 - 400 = -300, which
                // becomes 0.
                double calcUsZoomDisplayLeft = m_AdjustParam.usZoomDisplayLeft - (iDiffWidth / 2);
                if (calcUsZoomDisplayLeft < 0) calcUsZoomDisplayLeft = 0;
                double calcUsZoomDisplayTop = m_AdjustParam.usZoomDisplayTop - (iDiddHeight / 2);
                if (calcUsZoomDisplayTop < 0) calcUsZoomDisplayTop = 0;

                // The right edge is always the start plus the full zoom width. If it passes the
                // image width, it is pinned there and the start moves back to keep the width. For
                // example, image 6000, start 5500 and width 1000 give 5000..6000.
                var calcUsZoomDisplayRight = calcUsZoomDisplayLeft + m_mainProcess.m_thr_L_zoom_pix_W;
                if (calcUsZoomDisplayRight > nowImgW)
                {
                    calcUsZoomDisplayRight = nowImgW;
                    calcUsZoomDisplayLeft = calcUsZoomDisplayRight - m_mainProcess.m_thr_L_zoom_pix_W;
                }
                // Same pinning for the bottom edge against the image height, moving the top up by
                // the full zoom height.
                var calcUsZoomDisplayBottom = calcUsZoomDisplayTop + m_mainProcess.m_thr_L_zoom_pix_H;
                if (calcUsZoomDisplayBottom > nowImgH)
                {
                    calcUsZoomDisplayBottom = nowImgH;
                    calcUsZoomDisplayTop = calcUsZoomDisplayBottom - m_mainProcess.m_thr_L_zoom_pix_H;
                }
                // These clamped values replace the zoom bounds with the window that fits the
                // image.
                m_AdjustParam.usZoomLeft = (ushort)calcUsZoomDisplayLeft;
                m_AdjustParam.usZoomRight = (ushort)calcUsZoomDisplayRight;
                m_AdjustParam.usZoomTop = (ushort)calcUsZoomDisplayTop;
                m_AdjustParam.usZoomBottom = (ushort)calcUsZoomDisplayBottom;
                // Eight bits are ORed into ulFieldPresents3. OR only adds bits, so flags already
                // set stay set and repeated calls change nothing further.
                m_AdjustParam.ulFieldPresents3 |= 512u;
                m_AdjustParam.ulFieldPresents3 |= 1024u;
                m_AdjustParam.ulFieldPresents3 |= 2048u;
                m_AdjustParam.ulFieldPresents3 |= 4096u;
                m_AdjustParam.ulFieldPresents3 |= 67108864u;
                m_AdjustParam.ulFieldPresents3 |= 134217728u;
                m_AdjustParam.ulFieldPresents3 |= 268435456u;
                m_AdjustParam.ulFieldPresents3 |= 536870912u;

            }

            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
            {
                if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                {
                    setAdustExecute();
                }
                else if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                {
                    setAdustExecute();
                }
            }
            else
            {
                uint dataFormat = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
                // The data-format check is an inclusive range from LRDA42 to LRDA49 on the raw
                // uint; only those formats get a computed zoom window here.
                if (dataFormat >= (uint)EmDataFormat.LRDA42 && dataFormat <= (uint)EmDataFormat.LRDA49)
                {
                    setAdustExecute();
                }
                else
                {
                    // Other formats get left and top set to 0xFFFF and right and bottom set to 0,
                    // so each pair is inverted. Both parts of srDisplayRatio are set to
                    // int.MaxValue instead of computing a window.
                    m_AdjustParam.usZoomDisplayLeft = (ushort)0xFFFF;
                    m_AdjustParam.usZoomDisplayRight = (ushort)0x0000;
                    m_AdjustParam.usZoomDisplayTop = (ushort)0xFFFF;
                    m_AdjustParam.usZoomDisplayBottom = (ushort)0x0000;
                    m_AdjustParam.usZoomLeft = (ushort)0xFFFF;
                    m_AdjustParam.usZoomRight = (ushort)0x0000;
                    m_AdjustParam.usZoomTop = (ushort)0xFFFF;
                    m_AdjustParam.usZoomBottom = (ushort)0x0000;
                    m_AdjustParam.srDisplayRatio.slDen = int.MaxValue;
                    m_AdjustParam.srDisplayRatio.slNum = int.MaxValue;
                }
            }

            // The guide receives the locked rectangle turned back into rotated display coordinates
            // by changeBaseRect2Rotate, together with the rotated image size it is measured
            // against.
            m_GuideCtl.rectLoupeLock = changeBaseRect2Rotate(new Rectangle(m_AdjustParam.rcLoupeLockImagePixel.left, m_AdjustParam.rcLoupeLockImagePixel.top, m_AdjustParam.rcLoupeLockImagePixel.right - m_AdjustParam.rcLoupeLockImagePixel.left, m_AdjustParam.rcLoupeLockImagePixel.bottom - m_AdjustParam.rcLoupeLockImagePixel.top));
            m_GuideCtl.sizeImageShoot = ImageBaseSizeRotate;

            //範囲外の矩形はログに残す
            if (m_AdjustParam.rcLoupeLockImagePixel.top < 0
                || m_AdjustParam.rcLoupeLockImagePixel.left < 0
                || m_AdjustParam.rcLoupeLockImagePixel.right > m_ImageBaseSizeOffRotateOnAspect.Width
                || m_AdjustParam.rcLoupeLockImagePixel.bottom > m_ImageBaseSizeOffRotateOnAspect.Height)
            {
                // An out-of-range rectangle is only logged. It is not corrected, and the method
                // carries on to store it.
                LanveNorUtility.Log("error rectangle.", false);
            }
            // m_rectRequest holds the same locked rectangle in X, Y, Width and Height form instead
            // of edges.
            m_rectRequest.Y = m_AdjustParam.rcLoupeLockImagePixel.top;
            m_rectRequest.X = m_AdjustParam.rcLoupeLockImagePixel.left;
            m_rectRequest.Width = m_AdjustParam.rcLoupeLockImagePixel.right - m_AdjustParam.rcLoupeLockImagePixel.left;
            m_rectRequest.Height = m_AdjustParam.rcLoupeLockImagePixel.bottom - m_AdjustParam.rcLoupeLockImagePixel.top;

            // Each logged edge is shown next to the matching rounded edge of the float
            // m_LoupeRect, zero-padded to four digits, so the offset added above can be read off
            // the log.
            LanveNorUtility.Log("+Loupe+left  [" + m_AdjustParam.rcLoupeLockImagePixel.left.ToString("0000") + "] X     [" + ((int)Math.Round(m_LoupeRect.X)).ToString("0000") + "]", false);
            LanveNorUtility.Log("+Loupe+top   [" + m_AdjustParam.rcLoupeLockImagePixel.top.ToString("0000") + "] Y     [" + ((int)Math.Round(m_LoupeRect.Y)).ToString("0000") + "]", false);
            LanveNorUtility.Log("+Loupe+right [" + m_AdjustParam.rcLoupeLockImagePixel.right.ToString("0000") + "] Width [" + ((int)Math.Round(m_LoupeRect.X + m_LoupeRect.Width)).ToString("0000") + "]", false);
            LanveNorUtility.Log("+Loupe+bottom[" + m_AdjustParam.rcLoupeLockImagePixel.bottom.ToString("0000") + "] Height[" + ((int)Math.Round(m_LoupeRect.Y + m_LoupeRect.Height)).ToString("0000") + "]", false);
        }


        /// <summary>
        /// Returns true only for 90CW and 90CCW and their mirrored forms. The 0 and 180 variants,
        /// and any other value, return false.
        /// </summary>
        private bool IsWidthHeightNeedChange()
        {
            bool sts = false;
            if (this.m_AdjustParam.eRotate == ERotate.E_ROTATE_90CW ||
                this.m_AdjustParam.eRotate == ERotate.E_ROTATE_90CW_MIRROR ||
                this.m_AdjustParam.eRotate == ERotate.E_ROTATE_90CCW ||
                this.m_AdjustParam.eRotate == ERotate.E_ROTATE_90CCW_MIRROR)
            {
                sts = true;
            }
            return sts;

        }


        /// <summary>
        /// Scrolls so that the given image point, scaled by m_fMagnificationOfMw, sits at the
        /// centre of the view. For example, X 1000 at magnification 2 with a view 800 wide gives a
        /// scroll value of 1600. Painting is suspended so the in-between state is not drawn.
        /// </summary>
        private void ZoomPictbox_SelectRatio(int pointX, int pointY)
        {
            pictBox.SuspendPaint();

            // An axis whose scrollbar is hidden is left alone, since the whole image already fits
            // along it.
            if (this.pictBox.HScroll.Visible)
            {
                this.pictBox.HScroll.fValue = 0;
                this.pictBox.HScroll.fValue =
                    pointX * this.pictBox.m_fMagnificationOfMw - this.pictBox.ViewSize.Width / 2;
            }
            if (this.pictBox.VScroll.Visible)
            {
                this.pictBox.VScroll.fValue = 0;
                this.pictBox.VScroll.fValue =
                    pointY * this.pictBox.m_fMagnificationOfMw - this.pictBox.ViewSize.Height / 2;
            }

            // The scrollbars are refreshed while painting is still suspended, then customPaint
            // redraws the image once at the new position.
            this.pictBox.HScroll.Refresh();
            this.pictBox.VScroll.Refresh();
            pictBox.ResumePaint();
            this.pictBox.customPaint();
        }

        /// <summary>
        /// 画像エリアの移動処理
        /// </summary>
        /// <param name="moveX">X移動量(ﾌﾟﾗｽ：←移動　ﾏｲﾅｽ：→移動)</param>
        /// <param name="moveY">Y移動量(ﾌﾟﾗｽ：↑移動　ﾏｲﾅｽ：↓移動)</param>
        public void draggingMovePictBox(int moveX, int moveY)
        {
            // Three cases on each axis. A move that stays within iMinimum..iMaximum is added to
            // fValue, one past the maximum sets iMaximum, and one below the minimum sets 0. For
            // example, value 90, maximum 100 and moveX 20 give 100. The range test uses iValue,
            // but the addition is done on fValue.
            if ((this.pictBox.HScroll.iValue + moveX <= this.pictBox.HScroll.iMaximum) &&
                (this.pictBox.HScroll.iValue + moveX >= this.pictBox.HScroll.iMinimum))
            {//通常時
                this.pictBox.HScroll.bOtherInput = true;
                this.pictBox.HScroll.fValue = this.pictBox.HScroll.fValue + moveX;
            }
            else if (this.pictBox.HScroll.iValue + moveX > this.pictBox.HScroll.iMaximum)
            {//右端有効時
                this.pictBox.HScroll.bOtherInput = true;
                this.pictBox.HScroll.fValue = this.pictBox.HScroll.iMaximum;

            }
            else if (this.pictBox.HScroll.iValue + moveX < this.pictBox.HScroll.iMinimum)
            {//左端有効時
                this.pictBox.HScroll.bOtherInput = true;
                this.pictBox.HScroll.fValue = 0;
            }

            if ((this.pictBox.VScroll.iValue + moveY <= this.pictBox.VScroll.iMaximum) &&//通常時
                (this.pictBox.VScroll.iValue + moveY >= this.pictBox.VScroll.iMinimum))
            {
                this.pictBox.VScroll.bOtherInput = true;
                this.pictBox.VScroll.fValue = this.pictBox.VScroll.fValue + moveY;
            }
            else if (this.pictBox.VScroll.iValue + moveY > this.pictBox.VScroll.iMaximum)
            {//下端有効時
                this.pictBox.VScroll.bOtherInput = true;
                this.pictBox.VScroll.fValue = this.pictBox.VScroll.iMaximum;

            }
            else if (this.pictBox.VScroll.iValue + moveY < this.pictBox.VScroll.iMinimum)
            {//上端有効時
                this.pictBox.VScroll.bOtherInput = true;
                this.pictBox.VScroll.fValue = 0;
            }

            // The image is repainted first, then the guide's navigation area is recomputed from
            // the crop rectangle and the new image size.
            this.pictBox.customPaint();
            this.m_GuideCtl.setSizeBaseImage(this.rectGuideNaviCrop, this.pictBox.ImageSize);
        }


        /// <summary>
        /// ピクチャボックスが再描画のために無効化されたときに発生するｲﾍﾞﾝﾄ
        /// </summary>
        private void pictBox_Invalidated(object sender, InvalidateEventArgs e)
        {
            //ﾋﾟｸﾁｬﾎﾞｯｸｽ領域のﾙｰﾗの表示を更新して再描画する
            //ﾋﾟｸﾁｬﾎﾞｯｸｽ以外の場所から再描画をおこなった場合ここの処理を通過しない
            pnlRulerLeft.Refresh();
            pnlRulerUpper.Refresh();
        }

        /// <summary>
        /// スクロールﾊﾞｰの表示情報を変更したときの処理
        /// </summary>
        /// <param name="sender">ｲﾍﾞﾝﾄの発生源であるｵﾌﾞｼﾞｪｸﾄ</param>
        /// <remarks></remarks>
        private void HScroll_ChangeValue(CtmHScrollBar sender)
        {
            // Does nothing while dragging or while no image is shown. If the palette belongs to
            // this window, the guide gets a full update including navigation; otherwise only its
            // display is updated. When the view is zoomed and m_AdjustParam exists,
            // m_bRequestDraggedSC is set; this handler only ever sets that flag, never clears it.
            if (!this.IsDragging)
            {//ﾄﾞﾗｯｸﾞでない
                if (pictBox.ImageSize != Size.Empty)
                {
                    if (PaletteParam.Owner != this)
                    {
                        //表示内容変更のみを更新する(ﾅﾋﾞｹﾞｰﾄ画像内ｴﾘｱは移動しない)
                        m_GuideCtl.setSizeBaseImageWithoutNaviUpdate(this.rectGuideNaviCrop, this.pictBox.ImageSize);
                    }
                    else
                    {
                        m_GuideCtl.setSizeBaseImage(this.rectGuideNaviCrop, this.pictBox.ImageSize);
                    }

                    if ((this.m_AdjustParam != null) &&
                        (pictBox.isZoom == true))
                    {
                        m_bRequestDraggedSC = true;
                    }
                }
            }
        }

        /// <summary>
        /// スクロールﾊﾞｰの表示情報を変更したときの処理
        /// </summary>
        /// <param name="sender">ｲﾍﾞﾝﾄの発生源であるｵﾌﾞｼﾞｪｸﾄ</param>
        /// <remarks></remarks>
        private void VScroll_ChangeValue(CtmVScrollBar sender)
        {
            // Vertical counterpart of HScroll_ChangeValue, with the same dragging, empty-image,
            // palette-owner and zoom checks.
            if (!this.IsDragging) //ドラッグ中はCanvasSizeを更新させない
            {
                if (pictBox.ImageSize != Size.Empty)
                {
                    if (PaletteParam.Owner != this)
                    {
                        //表示内容変更のみを更新する(ﾅﾋﾞｹﾞｰﾄ画像内ｴﾘｱは移動しない)
                        m_GuideCtl.setSizeBaseImageWithoutNaviUpdate(this.rectGuideNaviCrop, this.pictBox.ImageSize);
                    }
                    else
                    {
                        m_GuideCtl.setSizeBaseImage(this.rectGuideNaviCrop, this.pictBox.ImageSize);
                    }

                    if ((this.m_AdjustParam != null) &&
                        (pictBox.isZoom == true))
                    {
                        m_bRequestDraggedSC = true;
                    }
                }
            }
        }

        /// <summary>
        /// 表示時の画像Widthと画像Heightを取得する
        /// </summary>
        /// <param name="iW">回転機能考慮	後Width</param>
        /// <param name="iH">回転機能考慮	後Height</param>
        /// <param name="bForceFit">Fit状態として表示するかどうか</param>
        /// <returns>表示時の画像サイズ</returns>
        private Size getPreviewImageSize(int iW, int iH, bool bForceFit = false)
        {
            // Passes the call straight to the picture box; bForceFit defaults to false.
            return this.pictBox.getPreviewImageSize(iW, iH, bForceFit);
        }

        /// <summary>
        /// Cursorの表示状態を変更する
        /// </summary>
        /// <param name="sts">true:表示　false:非表示</param>
        /// <returns></returns>
        private void changeCursorShowSts(bool sts)
        {
            //表示なら非表示に
            if ((sts == true) && (isCursorShowSts == false))
            {
                // isCursorShowSts makes sure Show and Hide are called only when the state actually
                // changes. Windows keeps a show counter for the cursor, so unpaired calls would
                // let it drift and leave the cursor hidden or shown unexpectedly.
                Cursor.Show();
                this.isCursorShowSts = true;
            }
            else if ((sts == false) && (isCursorShowSts == true))
            {
                Cursor.Hide();
                this.isCursorShowSts = false;
            }

        }

        /// <summary>
        /// 90度回してどこの座標だったかを計算して返されるPointFを返す
        /// </summary>
        /// <param name="ptBase"></param>
        /// <returns></returns>
        private PointF changeBasePoint2BeforeRotate(PointF ptBase)
        {
            // Maps a point in rotated display coordinates back to unrotated ones, using the
            // unrotated aspect-applied size. For example, with E_ROTATE_180 and size 6000 by 4000,
            // (100, 50) becomes (5900, 3950). With E_ROTATE_90CW, it becomes (50, 3900).
            PointF ptRet = Point.Empty;

            // m_AdjustParam is read without a null check, so callers need it set. E_ROTATE_0 and
            // any unlisted value return the point unchanged.
            switch (this.m_AdjustParam.eRotate)
            {
                case ERotate.E_ROTATE_0_MIRROR:
                    ptRet.X = this.m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.X;
                    ptRet.Y = ptBase.Y;
                    break;
                case ERotate.E_ROTATE_180:
                    ptRet.X = this.m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.X;
                    ptRet.Y = this.m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.Y;
                    break;
                case ERotate.E_ROTATE_180_MIRROR:
                    ptRet.X = ptBase.X;
                    ptRet.Y = this.m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.Y;
                    break;
                case ERotate.E_ROTATE_90CCW:
                    ptRet.X = this.m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.Y;
                    ptRet.Y = ptBase.X;
                    break;
                case ERotate.E_ROTATE_90CW_MIRROR:
                    ptRet.X = ptBase.Y;
                    ptRet.Y = ptBase.X;
                    break;
                case ERotate.E_ROTATE_90CW:
                    ptRet.X = ptBase.Y;
                    ptRet.Y = this.m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.X;
                    break;
                case ERotate.E_ROTATE_90CCW_MIRROR:
                    ptRet.X = this.m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.Y;
                    ptRet.Y = this.m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.X;
                    break;
                case ERotate.E_ROTATE_0:
                default:
                    ptRet = ptBase;
                    break;
            }

            return ptRet;
        }

        /// <summary>
        /// Cursorのｶｰｿﾙ画像を更新する
        /// </summary>
        private void getCursorEachstate()
        {
            // Curs stays Cursors.Default unless a branch picks another cursor. Picker mode is
            // checked first, then loupe on, then fit-in, then full size.
            Cursor Curs = Cursors.Default;

            //回転の自動補正実行
            if (checkPickerMode())
            {
                changeCursorShowSts(true);
                // In picker mode the cursor stays Default while the mouse state is Stay. Otherwise
                // the adjustment mode picks the cursor.
                if (this.m_mouseSts != MouseState.Stay)
                {
                    switch (this.m_eSelfAdjMode)
                    {
                        case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR:
                        case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME:
                            Curs = m_curLae;
                            break;
                        case E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE:
                            Curs = m_curEyeDrop;
                            break;
                        case E_SELF_ADJ.E_SELF_ADJ_DEFRINGE:
                            Curs = m_curFrg;
                            break;
                        default:
                            // With any other adjustment mode, the loupe-plus cursor is used only
                            // in fit-in mode.
                            if (this.m_mode == EReviewMode.Fitin)
                            {
                                Curs = m_curLoupePlus;
                            }
                            else
                            {
                                Curs = Cursors.Default;
                            }
                            break;
                    }
                }
            }
            //----------------
            //  ルーペ 200626
            //----------------
            else if (m_loupe == ELoupeMode.E_LOUPE_MODE_ON)
            {
                // In loupe mode, only a standby or active loupe lock with the mouse over the image
                // gets its own cursor. Otherwise the cursor stays Default, and the system cursor
                // is hidden only while over the image with checkDrawStatus2 returning true.
                if (m_GuideCtl != null)
                {
                    if ((m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_STANDBY) ||
                        (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE))
                    {
                        if (this.m_mouseSts == MouseState.EnterImage)
                        {
                            changeCursorShowSts(true);
                            Curs = m_curLoupeLock;
                        }
                    }
                    else
                    {
                        if (this.m_mouseSts == MouseState.EnterImage)
                        {
                            if (!checkDrawStatus2())
                            {
                                changeCursorShowSts(true);
                            }
                            else
                            {
                                changeCursorShowSts(false);
                            }
                        }
                        else
                        {
                            changeCursorShowSts(true);
                        }
                    }
                }
            }
            //----------------
            //  縮小
            //----------------
            else if (m_mode == EReviewMode.Fitin)
            {
                changeCursorShowSts(true);
                if (this.m_mouseSts == MouseState.EnterImage)
                {
                    // Loupe-plus appears only when neither scrollbar is visible. When either is
                    // shown, the hand cursor is used: closed while dragging, open otherwise.
                    if ((pictBox.HScroll.Visible == false) && (pictBox.VScroll.Visible == false))//画像かスクロールバーが対外にはみ出ていると
                    {
                        Curs = m_curLoupePlus;
                    }
                    else   //ドラッグ中以外、通常時
                    {
                        if (this.IsDragging)
                        {
                            Curs = m_curHandGrasp;//グー型のカーソルを使用
                        }
                        else
                        {
                            Curs = m_curHandPalm;
                        }
                    }
                }
            }
            //----------------
            //  等倍
            //----------------
            else
            {
                if (this.m_mouseSts == MouseState.EnterImage)
                {
                    // In full-size mode over the image, Default is used when the full-res button
                    // is visible, full-res mode is off and the preference is set; otherwise
                    // loupe-plus. Outside the image, the cursor is shown and stays Default.
                    if (btnFullres.Visible && !m_bFullResMode && CommonPreference.bMerrillFullRes)
                    {
                        Curs = Cursors.Default;
                    }
                    else
                        Curs = m_curLoupePlus;
                }
                else
                {
                    changeCursorShowSts(true);
                }
            }

            //設定が変わった時のみ更新（ｶｰｿﾙ画像によっちゃちらついて見えるので対策）
            if (this.Cursor != Curs)
            {
                this.Cursor = Curs;
            }
        }


        /// <summary>
        /// トリミングを考慮した90度回して、矩形ないの座標になるところを求める
        /// </summary>
        /// <param name="rectBase"></param>
        /// <returns></returns>
        private Rectangle changeBaseRect2Rotate(Rectangle rectBase)
        {
            // Removes the trimming offset, then moves the rectangle into ImageBaseSizeRotate
            // coordinates. Width and height are copied unchanged from rectBase, even for 90-degree
            // rotations. For example, with E_ROTATE_90CW, rotated width 4000, bottom 300 and left
            // 100 give X 3700 and Y 100.
            Rectangle rectRet = Rectangle.Empty;
            Size sizeCur = m_ImageBaseSizeOffRotateOnAspect;
            Size sizeDefault = m_ImageBaseSizeOffRotateOffAspect;
            if (m_ImageBaseSizeBinning != Size.Empty)
            {
                sizeDefault = m_ImageBaseSizeBinning;
            }
            // Half the gap between the default (or binning) size and the current size, using
            // integer division. For example, 6000 against 5001 gives 499.
            var widthDiff = (sizeDefault.Width - sizeCur.Width) / 2; //Trimingが0の時は差分
            var heightDiff = (sizeDefault.Height - sizeCur.Height) / 2;

            //m_AdjustParam.eRotate を設定した直後では反映されていない為、 eRotate != rotate_none を条件として使用できない = set値からトリミングを調整する
            if (0 < m_AdjustParam.usTrimmingLeft)
            {
                // With a binning size, the computed half gap is subtracted; without one, the
                // trimming value itself is. Either way, this happens only when that trimming is
                // above 0.
                if (m_ImageBaseSizeBinning != Size.Empty)
                {
                    rectBase.X -= widthDiff;
                }
                else
                {
                    rectBase.X -= m_AdjustParam.usTrimmingLeft;
                }
            }
            if (0 < m_AdjustParam.usTrimmingTop)
            {
                if (m_ImageBaseSizeBinning != Size.Empty)
                {
                    rectBase.Y -= heightDiff;
                }
                else
                {
                    rectBase.Y -= m_AdjustParam.usTrimmingTop;
                }
            }

            // Only the three unmirrored turns move the position. E_ROTATE_0, the mirrored forms
            // and any other value keep the trimmed rectangle as it is.
            switch (m_AdjustParam.eRotate)
            {
                case ERotate.E_ROTATE_90CW:
                    //rect幅＆高さに対して、四角を９０度回した分の回転率が必要
                    rectRet.X = this.ImageBaseSizeRotate.Width - rectBase.Bottom;
                    rectRet.Y = rectBase.Left;
                    break;

                // For example, with rotated size 6000 by 4000 and a rectangle from (100, 50) to
                // (300, 150), the result starts at (5700, 3850).
                case ERotate.E_ROTATE_180:
                    //rect幅＆高さに対して、四角を１８０度回した分の回転率が必要
                    rectRet.X = this.ImageBaseSizeRotate.Width - rectBase.Right;
                    rectRet.Y = this.ImageBaseSizeRotate.Height - rectBase.Bottom;
                    break;

                case ERotate.E_ROTATE_90CCW:
                    //rect幅＆高さに対して、四角を９０度回した分の回転率が必要
                    rectRet.X = rectBase.Top;
                    rectRet.Y = this.ImageBaseSizeRotate.Height - rectBase.Right;
                    break;

                case ERotate.E_ROTATE_0:
                case ERotate.E_ROTATE_0_MIRROR:
                case ERotate.E_ROTATE_180_MIRROR:
                case ERotate.E_ROTATE_90CW_MIRROR:
                case ERotate.E_ROTATE_90CCW_MIRROR:

                default:
                    rectRet = rectBase;
                    break;
            }
            // Size is copied last, so the rotation cases above only need to set X and Y.
            rectRet.Width = rectBase.Width;
            rectRet.Height = rectBase.Height;

            return rectRet;
        }

        /// <summary>
        /// m_eRevWindowStsの状態の確認をする
        /// </summary>
        /// <returns>表示中ならtrue</returns>
        private bool checkDrawStatus()
        {
            // True only when the status is E_REVWINDOW_REQUESTPROCESS_END; every other status
            // gives false.
            if (this.m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
                return true;
            else
                return false;
        }

        /// <summary>
        /// m_eRevWindowStsがOKかどうかを確認する
        /// ResizeOrZoomProcessingがfalseかどうかを追加確認する
        /// </summary>
        /// <returns>描画可能ならtrue</returns>
        private bool checkDrawStatus2()
        {
            // Outside fit-in mode, the result is simply the inverse of m_ResizeOrZoomProcessing.
            // In fit-in mode the same value is returned when the size check passes, and also when
            // it throws, after the exception message is logged.
            if (this.m_mode == EReviewMode.Fitin)
            {
                try
                {
                    if (this.isEqualBaseImageDisplaySize() == true)
                        return !m_ResizeOrZoomProcessing;
                }
                catch (Exception ex)
                {
                    LanveNorUtility.Log("Exception occurred but continue message:" + ex.Message, false);
                    return !m_ResizeOrZoomProcessing;
                }
            }
            else
            {
                return !m_ResizeOrZoomProcessing;
            }
            return false;
        }

        /// <summary>
        /// m_ImageBaseの情報とpctureBoxの表示サイズが同じかどうか確認する
        /// </summary>
        /// <returns>確認結果</returns>
        private bool isEqualBaseImageDisplaySize()
        {
            // The expected display size comes from CalcuImageSize on the rotated base dimensions
            // and is compared with the picture box's ImageBaseSize.
            Size tmpSize = this.CalcuImageSize(this.ImageBaseSizeRotate.Width, this.ImageBaseSizeRotate.Height);
            if (tmpSize.Width == pictBox.ImageBaseSize.Width
                && tmpSize.Height == pictBox.ImageBaseSize.Height)
                return true;
            else
                return true;
        }

        #region キャッシュ・リターン・イメージ
        //20180817 ｷｬｯｼｭ・ﾘﾀｰﾝ・ｲﾒｰｼﾞを行い、Windows標準C#のImageクラスメモリを解放
        /// <summary>m_tmpPathに書き出し、現在のImage表示するメモリを解放する
        ///          なお解放した後に、returnPictImage()メソッドで
        ///          m_tmpPathからImageを作成し直す
        /// </summary>
        public void cashPictImage()
        {
            //File.Save前にFileを消しておく 20181030
            File.Delete(m_tmpPath);
            // The old file is deleted first; File.Delete does not throw when the file is missing.
            // The image is then written as BMP so returnPictImage can read it back later.
            m_ImageBase.Save(m_tmpPath, System.Drawing.Imaging.ImageFormat.Bmp);

            // The size is saved before Dispose, since a disposed image can no longer report it,
            // and returnPictImage needs it to allocate its bitmap.
            tempCachWidth = m_ImageBase.Width;
            tempCachHeight = m_ImageBase.Height;

            //①Image表示しているメモリを解放し、null代入
            m_ImageBase.Dispose();
            // Both references are cleared right after Dispose so nothing draws the disposed image.
            // GC.Collect then reclaims the memory at once.
            m_ImageBase = null;
            pictBox.Image = null;
            GC.Collect();
        }
        /// <summary>m_tmpPathに書き出した画像からImageを作成し直す
        /// </summary>
        public void returnPictImage()
        {
            // m_ResizeOrZoomProcessing is true during the reload, so checkDrawStatus2 returns
            // false until the new bitmap is in place. The bitmap uses the size saved by
            // cashPictImage in 24-bit RGB.
            if (File.Exists(m_tmpPath))
            {
                m_ResizeOrZoomProcessing = true;

                //ここでPixelFormat.Format24bppRgbにする。
                //このままだと、リサイズ時の表示が乱れるため
                Bitmap bmp = new Bitmap(tempCachWidth, tempCachHeight, PixelFormat.Format24bppRgb);
                FileIOUtility.readCacheBmp(m_tmpPath, ref bmp, false);
                m_ImageBase = bmp;
                pictBox.Image = m_ImageBase;
                m_ResizeOrZoomProcessing = false;
            }
            else
            {
                //すでにReviewが無いか確認
                bool isReview = false;
                // When the temp file is missing and no review window form exists, the method just
                // returns. Otherwise it sets the error-close flag, clears the processing flag and
                // throws LanveNorException with this window attached.
                foreach (ReviewWindowInfoItem item in m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray)
                {
                    if (item.ReviewWindowForm != null)
                    {
                        isReview = true;
                        break;
                    }
                }
                if (!isReview)
                    return;
                m_reviewWindowErrorClose = true;
                m_ResizeOrZoomProcessing = false;
                LanveNorException ex = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_07)
                {
                    oWindow = this
                };
                // 処理を中止して、メイン画面に戻ります。
                throw ex;
            }
            // The temp file is deleted only after a successful reload; both failure paths leave
            // this method before reaching it.
            File.Delete(m_tmpPath);
        }
        #endregion

        /// <summary>
        ///  ビュワーツールバーContorlの情報を更新する
        /// </summary>
        /// <param name="なし"></param>
        /// <returns>なし</returns>
        public void UpdateToolBarControl()
        {
            // The loupe-lock state is read once and passed to every FuncMenuEnable query below, so
            // all the controls agree on it.
            int itmp = 0;
            bool isLoupleLock = MainWindow.GetReviewLoupeLock(ref itmp);


            //Bind/BinPlus時は保存不可(Icon)
            btnImgSave.Enabled = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, isLoupleLock);

            #region 縮小ボタン ：下段と上段で別設定
            UpdateToolBarControlMultiCtrlLeft(isLoupleLock);//Revive用
            #endregion

            #region 等倍,等倍★ボタン ：下段と上段で別設定

            //等倍：上下段
            //等倍★：下段なし
            UpdateToolBarControlMultiCtrlMid(isLoupleLock);//Revive用
            #endregion

            //ガイドボタン
            btnGuide.Enabled = FuncMenuEnable.IsReviewAdjustGuide_SEPARATE(m_item, isLoupleLock);

            //調整パレットボタン
            btnAdjutPalette.Enabled = FuncMenuEnable.IsReviewAdjustPalette_SEPARATE(m_item, isLoupleLock);

            //画素数合わせボタン
            btnFullres.Enabled = FuncMenuEnable.IsReviewBtnFullRes_SEPARATE(m_item, isLoupleLock, m_Capability, m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END);

            // The full-res button is hidden for data formats LRDA42 to LRDA49. Otherwise its
            // visibility follows the capability check.
            if (m_item.imageFileInfoItem.imageFileInfo.DataFormat >= (uint)EmDataFormat.LRDA42 && m_item.imageFileInfoItem.imageFileInfo.DataFormat <= (uint)EmDataFormat.LRDA49)
            {
                btnFullres.Visible = false;
            }
            else if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
            {
                btnFullres.Visible = false;
            }
            else
            {
                btnFullres.Visible = m_Capability.IsSpecialUiFullRes();
            }

            
            // fnadjUseRest is reused for three separate queries: fit-in, then loupe button, then
            // loupe step.
            bool fnadjUseRest = FuncMenuEnable.IsReviewContextReviewFitIn_SEPARATE(m_item, isLoupleLock,  m_Capability, this.m_bFullResMode, this.m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END);
            m_MultiCtrlRight.btnFitin.Enabled = fnadjUseRest;

            m_MultiCtrlRight.btnSame.Enabled = fnadjUseRest;
            m_MultiCtrlRight.ctmCmbZoom.Enabled = fnadjUseRest;
            m_MultiCtrlRight.ctmCmbLoupe.Enabled = fnadjUseRest;
            fnadjUseRest = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, isLoupleLock,  m_Capability, this.m_bFullResMode, this.m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END);
            m_MultiCtrlRight.btnLoupe.Enabled = fnadjUseRest;
            fnadjUseRest = FuncMenuEnable.IsReviewBtnTextStepLoupe_SEPARATE(m_item, isLoupleLock , this.m_loupe == ELoupeMode.E_LOUPE_MODE_ON , this.m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END);
            m_MultiCtrlRight.ctmCmbLoupe.Enabled = fnadjUseRest;

            // While the window has not reached E_REVWINDOW_REQUESTPROCESS_END, these four controls
            // are disabled whatever the queries above returned.
            if (m_eRevWindowSts != E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
            {
                btnFullres.Enabled = false;
                m_MultiCtrlRight.btnFitin.Enabled = false;
                m_MultiCtrlRight.btnSame.Enabled = false;
                m_MultiCtrlRight.ctmCmbZoom.Enabled = false;
            }

            //      ツールバー更新 メニューバー更新

            //メニューの自動更新
            menuFile_DropDownOpening(this, null);
            // The menu DropDownOpening handlers are called directly with null event args, so menu
            // item states are refreshed together with the toolbar.
            menuEdit_DropDownOpening(this, null);
            menuDisp_DropDownOpening(this, null);
            menuAdjut_DropDownOpening(this, null);
        }




        public void UpdateFullResStatus()
        {
            // 各条件を削除し、内部処理で処理を判定
            if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)//Review画面がまだ表示継続中
            {
                if (ELoupeMode.E_LOUPE_MODE_ON == m_loupe && m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                {
                    return;
                }
            }
        }
    }
}
