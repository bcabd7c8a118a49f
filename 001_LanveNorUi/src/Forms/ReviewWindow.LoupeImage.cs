/*
 * Builds the magnifier ("loupe") image shown beside the cursor over the picture and places it on
 * screen. The method works under a lock: it checks the loupe mode and the cursor position, then
 * picks a source rectangle from one of three places: the cached loupe image (m_LoupeImage), the
 * zoomed image (ImageZoom), or the base or warning image. It scales that rectangle by the toolbar
 * loupe percentage into a new SKBitmap and draws a 7-pixel centre marker, an RGB readout and a
 * border on it. It then hands the result to m_loupeView, whose frame is placed around OriginXY.
 * Many checks return early without touching m_loupeView; most of them first hide the loupe cursor
 * through pictureBox.ShowHideCursor.
 */
using CoreGraphics;
using Foundation;
using System;
using CoreGraphics;
using ImageIO;
using Foundation;
using System.Drawing;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.ImageProcessingManager.ImageProcessingManager;
using LanveNor.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using System.Xml.Linq;
using System.Runtime;
using LanveNor.DortanexLogManager;
using LanveNor.Ui.Control;
using SkiaSharp;

namespace LanveNor.Ui.Forms;

public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{
    /// <summary>
    /// Redraws the loupe for the current OriginXY and m_PtImage. Passing isRotateRequest replays a
    /// mouse move at the saved position instead of drawing anything in this call.
    /// </summary>
    private void createLoupeImage(bool isRotateRequest = false) {
        // All loupe state (OriginXY, m_LoupeImage, m_loupeView, cursor flags) is read and written
        // inside this lock, so overlapping calls build loupes one at a time.
        lock (SyncObjectLoupe) {
            // With no loupe mode selected there is nothing to build, and the current loupe view is
            // left as it is.
            if (pictureBox.LoupeMode == ModeLoupe.LoupeNone)
            {
                return;
            }

            // Magnification and the scroll view are read once, so every later step in this call
            // works from the same zoom factor.
            float magnification = pictureBox.Magnification;
            var scrollView = pictureBox.EnclosingScrollView;

            // The visible area starts at the scroll offset, is narrowed by the margin on both the
            // left and the right, and is 3 pixels shorter than the picture. For example, with a
            // width of 800 and a margin of 10 it spans X from ScrollX+10 to ScrollX+790.
            var areaFrame4VisiblePictureView = new Rect(
                scrollView.ScrollX + intMarginToEdgeOfVisibleFrame/*margin*/,
                scrollView.ScrollY,
                pictureBox.Width - (intMarginToEdgeOfVisibleFrame*2),
                pictureBox.Height - 3
            );

            // When the picture has side margins, the horizontal inset is dropped and the full
            // width from ScrollX counts as visible.
            if (pictureBox.HasWidthMargin) {
                areaFrame4VisiblePictureView.X = scrollView.ScrollX;
                areaFrame4VisiblePictureView.Width = pictureBox.Width;
            }

            // When the picture has top and bottom margins, the full height counts as visible.
            if (pictureBox.HasHeightMargin) {
                areaFrame4VisiblePictureView.Height = pictureBox.Height;
            }
            // The loupe leaves when the cursor is outside the visible area or its image coordinate
            // falls outside 0..PixelSize on either axis. The cursor is shown again and the exit
            // handler runs with null arguments.
            if (!areaFrame4VisiblePictureView.Contains(OriginXY_loupe) || 0 > pictureBox.ConvertPointFromView(OriginXY_loupe).X 
                || 0 > pictureBox.ConvertPointFromView(OriginXY_loupe).Y || pictureBox.PixelSize.Width < pictureBox.ConvertPointFromView(OriginXY_loupe).X 
                || pictureBox.PixelSize.Height < pictureBox.ConvertPointFromView(OriginXY_loupe).Y) {
                pictureBox.ShowHideCursor(true);
                HandlePictureMouseExited(null, null);
                return;
            }
            // Clears the stored previous loupe point and passes a synthetic move event that
            // carries OriginXY_bak to the move handler. That handler takes over, and this call
            // returns without drawing.
            if (isRotateRequest) {
                m_ptLoupePointOld = new Microsoft.Maui.Graphics.Point(0,0);
                PictMouseMovedEventArgs e = new PictMouseMovedEventArgs(new Microsoft.Maui.Graphics.Point(OriginXY_bak.X, OriginXY_bak.Y));
                HandlePictureMouseMoved(null, e);
                return;
            }

            // When the pipeline runs forward and the toolbar zoom step is above 0 but no zoomed
            // image exists yet, the loupe cursor is hidden and nothing is built. If reading the
            // toolbar throws, the call also ends quietly.
            try {
                // Pipeline開始時の直上にズームが合っていない
                if (m_AdjustParam.uiDevelopingDesignation == (uint)EExecutionRequest.PIPE_FORWARD 
                        && ImageZoom == null && 0 < frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_ZOOM).IntValue) {
                    pictureBox.isShowCursor = false;
                    pictureBox.ShowHideCursor(true);
                    return;
                }
            }
            catch {
                return;
            }

            // The image point is read once. getPullOutImageRectF turns it into the default source
            // rectangle, and that rectangle is copied into a mutable RectangleF so the branches
            // below can shift and resize it.
            var ptImage = m_PtImage;
            var cutRectF = getPullOutImageRectF((int)ptImage.X, (int)ptImage.Y);
            RectangleF pullOutRectF = new RectangleF((float)cutRectF.X, (float)cutRectF.Y, (float)cutRectF.Width, (float)cutRectF.Height);
            Rect outRectF = new Rect();

            // Loupe scale as a percentage from the toolbar. The division percent/100f used
            // throughout turns 200 into a factor of 2.
            float percent = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue;

            // 倍率で引き伸ばすサイズにする
            if (1 <= magnification)
            {
                // At magnification 1 or above, the output is the source size times the loupe
                // scale. For example, a 40x40 source at 200% gives an 80x80 output.
                outRectF = new Rect(0, 0, pullOutRectF.Width * (percent/100f),
                            pullOutRectF.Height * (percent / 100f));
            }
            else
            {
                // Below magnification 1, the source size is first divided by the magnification so
                // the loupe enlarges relative to the reduced view. For example, a 40x40 source at
                // magnification 0.5 and 200% gives 160x160.
                outRectF = new Rect(0, 0, pullOutRectF.Width / magnification * (percent / 100f),
                            pullOutRectF.Height / magnification * (percent / 100f));
            }

            // bX and bY stay true unless the half-loupe reach past the cursor goes beyond the
            // right or bottom edge of the zoom window. Later branches use them to choose the
            // zoom-specific placement.
            bool bX = true;
            bool bY = true;
            if (null != ImageZoom && null != m_LoupeImage)
            {
                var src = pictureBox.ConvertPointFromView(OriginXY);
                // Y is measured from the bottom of the pixel area here. For example, with
                // LoupeSize 100, zoomX 200, a zoom width of 800 and src.X 960, outX is 1010, which
                // is more than 1000, so bX becomes false.
                src.Y = pictureBox.PixelSize.Height - src.Y;
                
                double outX = src.X + (int)pictureBox.LoupeSize / 2;
                if (pictureBox.zoomX + ImageZoom.Width < outX)
                {
                    bX = false;
                }
                
                double outY = src.Y + (int)pictureBox.LoupeSize / 2;
                if (pictureBox.zoomY + ImageZoom.Height < outY)
                {
                    bY = false;
                }
            }

            // kantan and kantanY hold the m_diffX and m_diffY offsets. The rotation cases below
            // add them to, or subtract them from, the cursor movement.
            SKBitmap bitmap4Loupe = null;
            var kantan = m_diffX;
            var kantanY = m_diffY;

            // ルーペ画像生成を行うか？を判別（ResizeLoupeで行われている動作と同一）
            if (null == m_LoupeImage )
            {
                // ①引渡し情報のいずれかが「0」のｹｰｽ
                if (0 == m_AdjustParam.iInputWidth || 0 == m_AdjustParam.iInputHeight
                    || 0 == ImageBaseSize.Width || 0 == ImageBaseSize.Height)
                {
                    // Case one: a zero input or base size cannot be scaled. The loupe is cancelled
                    // by resetting the mouse state, setting OriginXY to (-1,-1) and disposing the
                    // loupe image.
                    m_mouseSts = MouseState.Stay;
                    OriginXY.X = -1;
                    OriginXY.Y = -1;
                    DisposeLoupeImage(false);
                    // ルーペ表示を終了するため捕捉情報をリセットし、
                    // 「false」を返すことでルーペ画像を生成しない
                    // （ResizeLoupeでは毎回、上記情報がセットされるのでリセット不要で
                    // 上記「0」以外を渡す設計のため必要ない）
                    return;
                }
                // ②ctrlPipeUIを通してResizeToFitWindow()でサイズ指定した場合等(※ルーペ切り出しサイズの変更では通らない)（※先頭~4つ(OFF~3)のﾓｰﾄﾞ時）
                else if (!checkDrawStatus2())
                {
                    // Case two: when checkDrawStatus2 reports that drawing is not allowed, the
                    // loupe is cancelled with the same reset as case one.
                    m_mouseSts = MouseState.Stay;
                    OriginXY.X = -1;
                    OriginXY.Y = -1;
                    DisposeLoupeImage(false);
                    // ctrlPipeUI.RefleshWindow()の直前に「false」を返すことでルーペ画像を生成しない
                    // （↑Resizeの命令制限状態についてはresizeWasCalledとは別の対策をしている状態）
                    return;
                }
                // ③生成可能状態の場合は、SKBitmap初期化 → ルーペ画像生成処理を行う
                else
                {
                    try {
                        // The bitmap is created only when both casted sizes are above 0. A width
                        // below 1, such as 0.6, casts to 0 and takes the branch that hides the
                        // cursor. Allocation failures are handled the same way.
                        if (0 < (uint)outRectF.Width && 0 < (uint)outRectF.Height) {
                            bitmap4Loupe = new SKBitmap((int)Math.Round(outRectF.Width), (int)Math.Round(outRectF.Height));
                        }
                        // ズームで出させずにルーペのみだすために必要or間にさせないためには必要
                        else {
                            pictureBox.isShowCursor = false;
                            pictureBox.ShowHideCursor(true);
                            return;
                        }
                    }
                    catch {
                        pictureBox.isShowCursor = false;
                        pictureBox.ShowHideCursor(true);
                        return;
                    }

                    // fitinの場合は一本の土手が出ないように補正
                    if (m_mode == EReviewMode.Fitin)
                    {
                        // In fit-in mode the source origin is truncated for 90-degree rotation and
                        // rounded for 270-degree rotation. For example, an X of 12.6 becomes 12
                        // for 90 degrees and 13 for 270 degrees.
                        if (m_AdjustParam.eRotate == ERotate.ROTATE_90_R)
                        {
                            pullOutRectF.X = (int)pullOutRectF.X;
                            pullOutRectF.Y = (int)pullOutRectF.Y;
                        }
                        if (m_AdjustParam.eRotate == ERotate.ROTATE_270_R)
                        {
                            pullOutRectF.X = (int)Math.Round(pullOutRectF.X);
                            pullOutRectF.Y = (int)Math.Round(pullOutRectF.Y);
                        }
                    }
                }
            }
            else {
                // SKBitmap初期化（ルーペ切り出しサイズ分で切り出すので、有効サイズを確認する必要はない）
                if (0 > outRectF.Width || 0 > outRectF.Height)
                {
                    return;
                }
                
                /////////////////////////////////////////////
                // 移動量が0の場合は、状態に応じて①②③の置き換えの処理をする
                /////////////////////////////////////////////
                if ((iLoupeX != -1 && iLoupeY != -1))
                {
                    var ptDiff = pictureBox.ConvertPointFromView(OriginXY);
                    var current2 = pictureBox.ConvertPointFromView(OriginXY);

                    bitmap4Loupe = new SKBitmap((int)Math.Round(outRectF.Width), (int)Math.Round(outRectF.Height));

                    // Converts the view point into the unrotated image basis and divides by
                    // magnification, rounding away from zero. For example, 101 at magnification 2
                    // gives 50.5, which rounds to 51.
                    var coordinatePoint = changeBasePoint2BeforeRotate(ptDiff, magnification);
                    coordinatePoint.X = (float)Math.Round(coordinatePoint.X / magnification, MidpointRounding.AwayFromZero);
                    coordinatePoint.Y = (float)Math.Round(coordinatePoint.Y / magnification, MidpointRounding.AwayFromZero);

                    // 移動量
                    int moveX = (int)(coordinatePoint.X - iLoupeX);
                    int moveY = (int)(coordinatePoint.Y - iLoupeY);
                    // kan and kanY keep the raw displacement, because the rotation cases overwrite
                    // moveX and moveY before both raw values have been read.
                    int kan = moveX;
                    int kanY = moveY;
                    // Both base sizes start unrotated. The 90-degree and 270-degree cases swap
                    // their width and height so the centring math below works on the rotated axes.
                    var baseImageSize = m_ImageBaseSizeOffRotateOffAspect;
                    var resizeImgSize = m_ImageBaseSizeOffRotateOnAspect;

                    // 回転したても真ん中の水平判定を正常に維持するため
                    // X軸Y軸が入れ替わったかの判定を標準する
                    switch (m_AdjustParam.eRotate)
                    {
                        // Without rotation the m_diff offsets are added directly. For example, a
                        // move of (5,3) with offsets of (2,1) gives (7,4).
                        case ERotate.NONE:
                        default:    // パターン漏れ時保険
                            // 横位置の場合座標差分算出
                            moveX += (int)kantan;
                            moveY += (int)kantanY;
                            break;

                        // At 180 degrees both axes reverse. For example, a move of (5,3) with
                        // offsets of (2,1) gives (-7,-4).
                        case ERotate.ROTATE_180:

                            // 回転した際の補正は反対方向にMoveする
                            moveX = -kan;
                            moveY = -kanY;
                            moveX -= (int)Math.Round((double)kantan);
                            moveY -= (int)Math.Round((double)kantanY);
                            break;

                        case ERotate.ROTATE_270_R: // 270
                            //右に90度回転

                            // 回転した際の補正は反対方向にMoveする
                            moveX = kanY;
                            moveY = -kan;
                            moveX += (int)Math.Round((double)kantan);
                            moveY -= (int)Math.Round((double)kantanY);
                            System.Console.WriteLine("moveX:" + moveX.ToString());
                            System.Console.WriteLine("moveY:" + moveY.ToString());

                            // 回転モード
                            baseImageSize.Width = m_ImageBaseSizeOffRotateOffAspect.Height;
                            baseImageSize.Height = m_ImageBaseSizeOffRotateOffAspect.Width;

                            // FitInImageSize
                            resizeImgSize.Width = m_ImageBaseSizeOffRotateOnAspect.Height;
                            resizeImgSize.Height = m_ImageBaseSizeOffRotateOnAspect.Width;
                            break;

                        case ERotate.ROTATE_90_R: // 90
                            //左に90度回転

                            // 回転した際の補正は反対方向にMoveする
                            moveX = -kanY;
                            moveY = kan;
                            moveX -= (int)Math.Round((double)kantan);
                            moveY += (int)Math.Round((double)kantanY);

                            // 回転モード
                            baseImageSize.Width = m_ImageBaseSizeOffRotateOffAspect.Height;
                            baseImageSize.Height = m_ImageBaseSizeOffRotateOffAspect.Width;

                            // FitInImageSize
                            resizeImgSize.Width = m_ImageBaseSizeOffRotateOnAspect.Height;
                            resizeImgSize.Height = m_ImageBaseSizeOffRotateOnAspect.Width;

                            System.Console.WriteLine("moveX:" + moveX.ToString());
                            System.Console.WriteLine("moveY:" + moveY.ToString());
                            break;
                    }

                    // fitinの場合は一本の土手が出ないように補正
                    // 四捨五入しないと１ドット分の誤差が出てくる原因になる
                    outRectF.Width = (int)Math.Round((double)outRectF.Width);
                    outRectF.Height = (int)Math.Round((double)outRectF.Height);
                    pullOutRectF.Width = (int)Math.Round((double)((float)(outRectF.Width) / (percent/100f)));
                    pullOutRectF.Height = (int)Math.Round((double)((float)(outRectF.Height) / (percent / 100f)));

                    ////////////////////////////////////////////////
                    // 切り出しX軸
                    ////////////////////////////////////////////////
                    // 幅がルーペSize以下のものはHのみＴｒｕｎｃａｔｅ
                    if (outRectF.Width < (int)pictureBox.LoupeSize && current2.X < outRectF.Width)
                    {
                        // If the output is narrower than the loupe and the cursor is within that
                        // width of the left edge, the source starts at the left edge, shifted by
                        // zoomX when a zoomed image exists, but only when the rotated and fitted
                        // widths match.
                        if (baseImageSize.Width == resizeImgSize.Width)
                        {
                            pullOutRectF.X = 0;
                            if (null != ImageZoom) {
                                pullOutRectF.X += pictureBox.zoomX;
                            }
                        }
                        else
                        {
                            // baseSpace is half the width difference between the unfitted and
                            // fitted image. For example, widths of 1000 and 800 give 100.
                            int baseSpace = (int)((baseImageSize.Width - resizeImgSize.Width) / 2);
                            // 中心より左位置
                            if (baseSpace < m_LoupeImage.Width / 2)
                            {
                                pullOutRectF.X = baseSpace;
                                // The source X is the loupe-image centre plus the move, minus half
                                // of (2*out - LoupeSize)/scale. For example, with a width of 400,
                                // a move of 10, out 80, LoupeSize 100 and 200%, (160-100)/2/2 =
                                // 15, so X = 200+10-15 = 195.
                                pullOutRectF.X = (int)(m_LoupeImage.Width / 2 + moveX - ((outRectF.Width - (int)pictureBox.LoupeSize + outRectF.Width) / (percent/100f) / 2));
                            }
                            else
                            {
                                pullOutRectF.X = (int)(m_LoupeImage.Width / 2 + moveX - ((outRectF.Width - (int)pictureBox.LoupeSize + outRectF.Width) / (percent/100f) / 2));
                            }
                        }
                    }
                    // ズームした場合も
                    else if (null != m_LoupeImage && null != ImageZoom && outRectF.Width < (int)pictureBox.LoupeSize && bX) {
                        // In the zoom case the source X is the width shortfall (LoupeSize - out)
                        // plus the distance from the loupe-image centre back by half a loupe. For
                        // example, 100-80 = 20, and 200-50 = 150, so X = 170.
                        nfloat width = (nfloat)(float)((int)pictureBox.LoupeSize - outRectF.Width);
                        var loupeWidth = m_LoupeImage.Width / 2 - (int)pictureBox.LoupeSize / 2;
                        
                        pullOutRectF.X = (float)(width + loupeWidth);
                    }
                    else if (outRectF.Width < (int)pictureBox.LoupeSize)
                    {
                        if (baseImageSize.Width == resizeImgSize.Width)
                        {
                            pullOutRectF.X = (int)(m_LoupeImage.Width - (float)(outRectF.Width) / (percent/100f));
                            // Here LoupeSize - out + out reduces to LoupeSize, so X = half image
                            // width + move - LoupeSize/scale/2. For example, 200+10-100/2/2 gives
                            // 185.
                            pullOutRectF.X = (int)(m_LoupeImage.Width / 2 + moveX - (((int)pictureBox.LoupeSize - outRectF.Width + outRectF.Width) / (percent/100f) / 2));
                            // ズーム中だとここで処理を行っていたが
                            // めちゃやっかいでうまく動かなかったのが別の場所で対処（refleshWindow内）した
                            if (null != ImageZoom && current2.X + m_LoupeImage.Width / 2 < baseImageSize.Width) {
                                pullOutRectF.X = (int)(m_LoupeImage.Width / 2 + moveX - (((int)pictureBox.LoupeSize - outRectF.Width + outRectF.Width) / (percent/100f) / 2));
                            }
                        }
                        else
                        {
                            // Same centring formula as the full-size case, applied when the fitted
                            // width differs from the base width.
                            int baseSpace = (int)((baseImageSize.Width - resizeImgSize.Width) / 2);
                            if (baseSpace < m_LoupeImage.Width / 2)
                            {
                                pullOutRectF.X = (int)(m_LoupeImage.Width / 2 + moveX - (((int)pictureBox.LoupeSize - outRectF.Width + outRectF.Width) / (percent/100f) / 2));
                            }
                            else
                            {
                                pullOutRectF.X = (int)(m_LoupeImage.Width / 2 + moveX - (((int)pictureBox.LoupeSize - outRectF.Width + outRectF.Width) / (percent/100f) / 2));
                            }
                        }
                    }
                    else
                    {
                        // Full-size output: the source is centred on the loupe image and offset by
                        // the move, using the same formula as above.
                        pullOutRectF.X = (int)(m_LoupeImage.Width / 2 + moveX - (((int)pictureBox.LoupeSize - outRectF.Width + outRectF.Width) / (percent/100f) / 2));
                    }

                    ////////////////////////////////////////////////
                    // 切り出しY軸
                    ////////////////////////////////////////////////
                    // 幅がルーペSize以下のものはHのみＴｒｕｎｃａｔｅ
                    if (outRectF.Height < (int)pictureBox.LoupeSize && current2.Y < outRectF.Height)
                    {
                        // The Y axis mirrors the X logic above, using heights, moveY, zoomY and
                        // bY.
                        if (baseImageSize.Height == resizeImgSize.Height)
                        {
                            pullOutRectF.Y = 0;
                            if (null != ImageZoom) {
                                pullOutRectF.Y += pictureBox.zoomY;
                            }
                        }
                        else
                        {
                            // 画像拡大を行った場合、切り出しの基準が変化するため
                            // 24Pxec毎に一度再処理をさせず、一箇所以外のX基準と固定が差異が発生
                            int baseSpace = (int)((baseImageSize.Height - resizeImgSize.Height) / 2);
                            if (baseSpace < m_LoupeImage.Height / 2)
                            {
                                pullOutRectF.Y = (int)(m_LoupeImage.Height / 2 + moveY - ((outRectF.Height - (int)pictureBox.LoupeSize + outRectF.Height) / (percent/100f) / 2));
                            }
                            else
                            {
                                pullOutRectF.Y = (int)(m_LoupeImage.Height / 2 + moveY - ((outRectF.Height - (int)pictureBox.LoupeSize + outRectF.Height) / (percent/100f) / 2));
                            }
                        }
                    }
                    // ズームした場合
                    else if (null != m_LoupeImage && null != ImageZoom && outRectF.Height < (int)pictureBox.LoupeSize && bY) {
                        // In the zoom case the source Y is the height shortfall plus the centre of
                        // the loupe image minus half a loupe.
                        nfloat height = (nfloat)(float)((int)pictureBox.LoupeSize - outRectF.Height);
                        var loupeHeight = m_LoupeImage.Height / 2 - ((int)pictureBox.LoupeSize) / 2;
                        
                        pullOutRectF.Y = (float)(height + loupeHeight);
                    }
                    else if (outRectF.Height < (int)pictureBox.LoupeSize)
                    {
                        // 中心
                        if (baseImageSize.Height == resizeImgSize.Height && current2.Y < m_LoupeImage.Height / 2)
                        {
                            // The centre case here also requires the cursor to be within half the
                            // loupe image height of the top.
                            pullOutRectF.Y = (int)(m_LoupeImage.Height - (float)(outRectF.Height) / (percent/100f));
                            pullOutRectF.Y = (int)(m_LoupeImage.Height / 2 + moveY - (((int)pictureBox.LoupeSize - outRectF.Height + outRectF.Height) / (percent/100f) / 2));
                            if (null != ImageZoom && current2.Y + m_LoupeImage.Height / 2 < baseImageSize.Height) {
                                pullOutRectF.Y = (int)(m_LoupeImage.Height / 2 + moveY - (((int)pictureBox.LoupeSize - outRectF.Height + outRectF.Height) / (percent/100f) / 2));
                            }
                        }
                        else
                        {
                            int baseSpace = (int)((baseImageSize.Height - resizeImgSize.Height) / 2);

                            if (baseSpace < m_LoupeImage.Height / 2)
                            {
                                pullOutRectF.Y = (int)(m_LoupeImage.Height / 2 + moveY - (((int)pictureBox.LoupeSize - outRectF.Height + outRectF.Height) / (percent/100f) / 2));
                            }
                            else
                            {
                                pullOutRectF.Y = (int)(m_LoupeImage.Height / 2 + moveY - (((int)pictureBox.LoupeSize - outRectF.Height + outRectF.Height) / (percent/100f) / 2));
                            }
                            // ズーム中だとここで処理を行っていたが
                            // めちゃやっかいでうまく動かなかったのが別の場所で対処（refleshWindow内）した（そうせざるを得なかった）
                            if (null != ImageZoom && current2.Y + m_LoupeImage.Height / 2 < resizeImgSize.Height)
                            {
                                // While zoomed with the cursor near the top, Y is fixed at the
                                // image centre minus a quarter loupe at 200%. The integer halving
                                // comes first: 100/2 = 50, then 50/2 = 25, so for a height of 400
                                // the result is 200-25 = 175.
                                pullOutRectF.Y = m_LoupeImage.Height / 2 - ((int)pictureBox.LoupeSize) / 2 / (percent/100f);
                            }
                        }
                    }
                    else
                    {
                        // Full-size output on Y uses the same centring formula as on X.
                        pullOutRectF.Y = (int)(m_LoupeImage.Height / 2 + moveY - (((int)pictureBox.LoupeSize - outRectF.Height + outRectF.Height) / (percent/100f) / 2));
                    }

                    // If a full-size loupe's source rectangle leaves the cached image on X
                    // (checked first) or on Y, the default rectangle from getPullOutImageRectF is
                    // used again and the cached loupe image is discarded.
                    if ((pullOutRectF.X < 0 || pullOutRectF.X > m_LoupeImage.Width - pullOutRectF.Width) && outRectF.Width == (int)pictureBox.LoupeSize)
                    {
                        var rect = getPullOutImageRectF((int)ptImage.X, (int)ptImage.Y);                            
                        pullOutRectF = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
                        DisposeLoupeImage(false);
                    }
                    else if ((pullOutRectF.Y < 0 || pullOutRectF.Y > m_LoupeImage.Height - pullOutRectF.Height) && outRectF.Height == (int)pictureBox.LoupeSize)
                    {
                        var rect = getPullOutImageRectF((int)ptImage.X, (int)ptImage.Y);                        
                        pullOutRectF = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
                        DisposeLoupeImage(false);
                    }
                }
                else
                {
                    // Without an anchor, the bitmap is the whole cached image at loupe scale. For
                    // example, 300x300 at 150% gives 450x450.
                    bitmap4Loupe = new SKBitmap((int)Math.Round((double)(m_LoupeImage.Width * (percent / 100f))), (int)Math.Round((double)(m_LoupeImage.Height * (percent / 100f))));
                }
            }

            // outRectI covers the entire new bitmap, and every draw below uses it as the
            // destination, so each source rectangle is stretched to fill the loupe.
            SKCanvas graphicsLP = new SKCanvas(bitmap4Loupe);
            SKPaint paint = new SKPaint { IsAntialias = true };
            System.Drawing.Rectangle outRectI = new System.Drawing.Rectangle(new System.Drawing.Point(), new System.Drawing.Size(bitmap4Loupe.Width, bitmap4Loupe.Height));

            if (null == m_LoupeImage)
            {
                // When magnification equals the loupe scale, source and output are rounded away
                // from zero so pixels map one-to-one without a half-pixel seam.
                if ( magnification == percent/100f ) {
                    pullOutRectF.X = (float)Math.Round((double) pullOutRectF.X, MidpointRounding.AwayFromZero);
                    pullOutRectF.Y = (float)Math.Round((double) pullOutRectF.Y, MidpointRounding.AwayFromZero);
                    pullOutRectF.Width = (float)Math.Round((double) pullOutRectF.Width, MidpointRounding.AwayFromZero);
                    pullOutRectF.Height = (float)Math.Round((double) pullOutRectF.Height, MidpointRounding.AwayFromZero);
                    outRectF.Width = (float)Math.Round(outRectF.Width, MidpointRounding.AwayFromZero);
                    outRectF.Height = (float)Math.Round(outRectF.Height, MidpointRounding.AwayFromZero);
                }
                // The warning overlay image is used only when no zoomed image exists. It is drawn
                // under the shared base-image lock that guards these images while they are being
                // painted.
                if (m_GuideCtlParam.bWarning && null!= m_GuideCtlParam.resImage 
                    && ImageZoom == null)
                {
                    lock (LanveNor.Ui.Utilities.Utility.m_CritSecBaseImage) {
                        graphicsLP.DrawImage(m_GuideCtlParam.resImage, 
                            new SKRect(pullOutRectF.Left, pullOutRectF.Top, pullOutRectF.Right, pullOutRectF.Bottom), 
                            new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom), 
                            paint);
                    }
                }
                else if (null != ImageZoom ) {
                    // For zoomed drawing the cursor point is divided by magnification (at 1 or
                    // above) to bring it into the coordinates of the zoomed image.
                    var current2 = pictureBox.ConvertPointFromView(OriginXY);
                    if (1 <= magnification) {
                        current2.Y = current2.Y / magnification;
                        current2.X = current2.X / magnification;
                    }
                    try {
                        double _cur2X = current2.X - bitmap4Loupe.Width / 2;
                        double _cur2Y2 = current2.X + bitmap4Loupe.Width / 2;
                        double _cur2Y = current2.Y - bitmap4Loupe.Height / 2;
                        double _cur2X2 = current2.Y + bitmap4Loupe.Height / 2;
                        // 左端
                        if (pictureBox.zoomX == 0 ) {
                            _cur2X = current2.X;
                        }
                        // 右端
                        if (pictureBox.zoomX == pictureBox.Image.Size.Width - ImageZoom.Width) {
                            _cur2Y2 = current2.X;
                        }
                        // 上端
                        if (pictureBox.zoomY == 0 ) {
                            _cur2Y = current2.Y;
                        }
                        // 下端
                        if (pictureBox.zoomY == pictureBox.Image.Size.Height - ImageZoom.Height) {
                            _cur2X2 = current2.Y;
                        }
                        _cur2X = current2.X;
                        _cur2Y2 = current2.X;
                        _cur2Y = current2.Y;
                        _cur2X2 = current2.Y;

                        // After the assignments above, all four bounds equal the cursor
                        // coordinates, so the loupe is hidden exactly when the cursor lies outside
                        // the zoom window on either axis.
                        bool bShow = true;
                        if (pictureBox.zoomX > _cur2X) {
                            bShow = false;
                        }
                        else if (pictureBox.zoomX + ImageZoom.Width < _cur2Y2) {
                            bShow = false;
                        }
                        else if (pictureBox.zoomY > _cur2Y) {
                            bShow = false;
                        }
                        else if (pictureBox.zoomY + ImageZoom.Height < _cur2X2) {
                            bShow = false;
                        }
                        pictureBox.isShowCursor = bShow;
                        if (!bShow) {
                            pictureBox.ShowHideCursor(true);
                            return;
                        }
                    }
                    catch {
                        pictureBox.isShowCursor = false;
                        pictureBox.ShowHideCursor(true);
                        return;
                    }
                    if (magnification < 1) {
                        // The source is centred on the cursor relative to the zoom origin. For
                        // example, at magnification 1 with a cursor X of 500, zoomX 300, out 100
                        // and 200%, X = 500-300-25 = 175 and the width is 50.
                        pullOutRectF.X = (float)(current2.X - pictureBox.zoomX - outRectF.Width * magnification / (percent/100f) / 2);
                        pullOutRectF.Y = (float)(current2.Y - pictureBox.zoomY - outRectF.Height * magnification / (percent/100f) / 2);
                        pullOutRectF.Width = (float)Math.Round((double)((float)(outRectF.Width) * magnification / (percent/100f)));
                        pullOutRectF.Height = (float)Math.Round((double)((float)(outRectF.Height) * magnification / (percent/100f)));
                    }
                    else {
                        pullOutRectF.X = (float)(current2.X - pictureBox.zoomX - outRectF.Width / (percent/100f) / 2);
                        pullOutRectF.Y = (float)(current2.Y - pictureBox.zoomY - outRectF.Height / (percent/100f) / 2);
                        pullOutRectF.Width = (float)Math.Round((double)((float)(outRectF.Width) / (percent/100f)));
                        pullOutRectF.Height = (float)Math.Round((double)((float)(outRectF.Height) / (percent/100f)));
                    }

                    // The origin is snapped to whole pixels, and a negative X is clamped to the
                    // left edge of the zoomed image.
                    pullOutRectF.X = (float)Math.Round((double)pullOutRectF.X, MidpointRounding.AwayFromZero);
                    pullOutRectF.Y = (float)Math.Round((double)pullOutRectF.Y, MidpointRounding.AwayFromZero);
                    if (pullOutRectF.X < 0) {
                        pullOutRectF.X = 0;

                    }
                    System.Console.WriteLine("@@@@@aaaa@@ outRectF:" + outRectF.ToString());
                    System.Console.WriteLine("@@@@@bbbb@@ cutRectF:" + pullOutRectF.ToString());
                    // 右端をはみ出ている
                    if (pullOutRectF.X + pullOutRectF.Width > ImageZoom.Width) {

                        // 拡大率未満の場合ベースイメージを超えている場合非表示
                        if (pullOutRectF.Width < (int)pictureBox.LoupeSize) {
                            System.Console.WriteLine("@@@@@aaaa@@ m_ImageBaseSizeOffRotateOnAspect:" + m_ImageBaseSizeOffRotateOnAspect.ToString());
                            System.Console.WriteLine("@@@@@bbbb@@ BaseImage.Size:" + pictureBox.PixelSize.Width.ToString());
                            if (pullOutRectF.X + pullOutRectF.Width >= pictureBox.PixelSize.Width ) {
                                pictureBox.isShowCursor = false;
                                pictureBox.ShowHideCursor(true);
                            }                                
                            // A source narrower than the loupe that runs past the right edge is
                            // pinned to the right edge by its output width. Beyond the picture
                            // width the cursor is also hidden, but drawing continues.
                            pullOutRectF.X = ImageZoom.Width - (float) outRectF.Width;

                            outRectF.Width = (int)Math.Round(outRectF.Width, MidpointRounding.AwayFromZero);
                            outRectF.Height = (int)Math.Round(outRectF.Height, MidpointRounding.AwayFromZero);

                            pullOutRectF.X = (int)Math.Round((double)(pullOutRectF.X), MidpointRounding.AwayFromZero);
                            pullOutRectF.Y = (int)Math.Round((double)(pullOutRectF.Y), MidpointRounding.AwayFromZero);
                        }
                        else {

                            // A full-width source that overruns is trimmed. For example, X 780
                            // with width 50 on an 800-wide zoom overruns by 30, so the output
                            // becomes 100-30/2 = 85, and the source X becomes 800-85 = 715.
                            nfloat check = (nfloat)(pullOutRectF.X + pullOutRectF.Width - ImageZoom.Width);
                            outRectF.Width -= (check / (percent/100f));
                            pullOutRectF.Width = (float)outRectF.Width;
                            outRectI.Width = (int)outRectF.Width;
                            pullOutRectF.X = ImageZoom.Width - (float)outRectF.Width;
                        }

                        System.Console.WriteLine("@@@@@cccc@@ outRectF:" + outRectF.ToString());
                        System.Console.WriteLine("@@@@@dddd@@ cutRectF:" + pullOutRectF.ToString());
                    }
                    if (pullOutRectF.Y < 0) {
                        pullOutRectF.Y = 0;
                    }
                    // 下端をはみ出ている
                    if (pullOutRectF.Y + pullOutRectF.Height > ImageZoom.Height) {
                        // Unlike the X side, a narrow source that runs past the picture height
                        // hides the cursor and ends the call without updating the view.
                        if (pullOutRectF.Height < (int)pictureBox.LoupeSize) {
                            if ( pullOutRectF.Y + pullOutRectF.Height > pictureBox.PixelSize.Height) {
                                pictureBox.isShowCursor = false;
                                pictureBox.ShowHideCursor(true);
                                return;
                            }
                            pullOutRectF.Y = ImageZoom.Height - (float) outRectF.Height;
                        }
                        else {
                            // Bottom overrun is trimmed the same way as right overrun, by removing
                            // overflow/scale from the output height.
                            nfloat check = (nfloat)(pullOutRectF.Y + pullOutRectF.Height - ImageZoom.Height);
                            outRectF.Height -= (check / (percent/100f));
                            pullOutRectF.Height = (float)outRectF.Height;
                            outRectI.Height = (int)outRectF.Height;
                            pullOutRectF.Y = ImageZoom.Height - (float)outRectF.Height;
                            System.Console.WriteLine("@@@@@ooo@@ outRectF:" + outRectF.ToString());
                            System.Console.WriteLine("@@@@@ccc@@ cutRectF:" + pullOutRectF.ToString());
                        }
                    }
                    
                    try {
                        // ズームペイント処理中で出画像が作成されたのが原因でルーペウィンドウ表示処理で例外を発
                        lock (LanveNor.Ui.Utilities.Utility.m_CritSecBaseImage) {
                            // The warning version of the zoomed image is used when warnings are on
                            // and it exists. A drawing exception ends the call before the view is
                            // replaced.
                            if (m_GuideCtlParam.bWarning && null!= ImageZoomW) {
                                graphicsLP.DrawImage(ImageZoomW, 
                                    // 左上が狂うので修正
                                    new SKRect(pullOutRectF.Left, pullOutRectF.Top, pullOutRectF.Right, pullOutRectF.Bottom), 
                                    new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom),
                                    paint);
                            }
                            else {
                                graphicsLP.DrawImage(ImageZoom,
                                    new SKRect(pullOutRectF.Left, pullOutRectF.Top, pullOutRectF.Right, pullOutRectF.Bottom),
                                    new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom),
                                    paint);
                            }
                        }
                    }
                    catch {
                        return;
                    }
                }
                else {
                    try {
                        lock (LanveNor.Ui.Utilities.Utility.m_CritSecBaseImage) {
                            // Without zoom or warning the loupe is cut straight from BaseImage
                            // under the base-image lock.
                            graphicsLP.DrawImage(BaseImage, 
                                new SKRect(pullOutRectF.Left, pullOutRectF.Top, pullOutRectF.Right, pullOutRectF.Bottom), 
                                new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom),
                                paint);
                        }
                    }
                    catch {
                        return;
                    }
                }            
            }
            else 
            {
                // ガイド非対応対策▲
                if (m_GuideCtlParam.bWarning && null != m_GuideCtlParam.resImage) {
                    // Warning view for a cached loupe: the cached image is cloned, viewWarning
                    // renders the blue and red level marks into the clone, and the clone is drawn
                    // and then disposed inside the lock.
                    var _filter = new FuncHistogram();
                    var _trgImage = LanveNor.Manager.FileIOManager.FileIOUtility.Clone(ref m_LoupeImage);
                    lock (LanveNor.Ui.Utilities.Utility.m_CritSecBaseImage) {
                        _filter.viewWarning(m_LoupeImage, ref _trgImage, m_GuideCtlParam.iBlueLevel, m_GuideCtlParam.iRedLevel, (int) m_GuideCtlParam.eHistgramMode, System.IntPtr.Zero);
                        pullOutRectF.X = (int)Math.Round((double)pullOutRectF.X, MidpointRounding.AwayFromZero);
                        pullOutRectF.Y = (int)Math.Round((double)pullOutRectF.Y, MidpointRounding.AwayFromZero);
                        
                        // With an anchor, the moved source rectangle is drawn. Without one, the
                        // whole image is stretched over the bitmap, whose size already equals the
                        // image times the loupe scale.
                        if (iLoupeX != -1 && iLoupeY != -1) {
                            // 左上が狂っていた不具合修正
                            graphicsLP.DrawImage(_trgImage, 
                                new SKRect(pullOutRectF.Left, pullOutRectF.Top, pullOutRectF.Right, pullOutRectF.Bottom), 
                                new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom));
                        }
                        else {
                            // 上記とは違い左上にあったのでそのまま。。
                            graphicsLP.DrawImage(_trgImage, 
                                new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom));
                        }

                        _trgImage.Dispose();
                        _trgImage = null;
                    }
                }
                else {
                    try {
                        // 左上が狂っていた不具合修正
                        if (iLoupeX != -1 && iLoupeY != -1) {
                            // The same two drawing paths apply to the plain cached image. A
                            // failure returns at once so the loupe is not rebuilt in a loop.
                            graphicsLP.DrawImage(m_LoupeImage, 
                                new SKRect(pullOutRectF.Left, pullOutRectF.Top, pullOutRectF.Right, pullOutRectF.Bottom),
                                new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom));
                        }
                        else {
                            graphicsLP.DrawImage(m_LoupeImage, 
                                new SKRect(outRectI.Left, outRectI.Top, outRectI.Right, outRectI.Bottom));
                        }
                    }
                    catch {
                        return; // ループ防止
                    }
                }
            }

            // 正方形四辺を描画
            SKPaint pen = new SKPaint();
            // The marker colour comes from the image point under the cursor.
            pen.Color = centerSquareColor( ptImage.X , ptImage.Y );
            pen.StrokeWidth = 1;
            pen.Style = SKPaintStyle.Stroke;
            float x = 0f;
            float y = 0f;
            int loupeSize = (int)pictureBox.LoupeSize;
            // The 7-pixel marker normally sits at the loupe centre: LoupeSize/2 - 3.5. For
            // example, with 100, Math.Round(46.5) gives 46. When the source is clipped at the
            // left, the centre is counted back from the output's right edge instead: with out 80,
            // round(26.5) gives 26.
            if ( 0f == pullOutRectF.X ) {
                x = (float)Math.Round(outRectF.Width - loupeSize/2f - 3.5);
            }
            else if ((int) pictureBox.LoupeSize != outRectF.Width && loupeSize > ptImage.X) {
                x = (float)Math.Round(outRectF.Width - loupeSize/2f - 3.5);
                // Zoom時はOFF
                if ( null == ImageZoom ) {
                    // Without zoom, a cursor whose half-loupe reach passes the image width puts
                    // the marker back at the normal centre.
                    var _current1 = pictureBox.ConvertPointFromView(OriginXY);
                    double _cur1 = _current1.X + (int) pictureBox.LoupeSize/2;
                    if (pictureBox.Image.Size.Width < _cur1 ) {
                        x = (float) Math.Round((double) (loupeSize /2f - 3.5f));
                    }
                }
            }
            else if ( null != m_LoupeImage && null != ImageZoom && outRectF.Width < (int)pictureBox.LoupeSize && bX) {
                x = (float)Math.Round(outRectF.Width - loupeSize/2f - 3.5);
            }
            else {
                x = (float)Math.Round((double)(loupeSize/2f - 3.5f));
            }

            if ( 0f == pullOutRectF.Y ) {
                y = (float)Math.Round(outRectF.Height - loupeSize/2f - 3.5);
            }
            else if ((int) pictureBox.LoupeSize != outRectF.Height && loupeSize > ptImage.Y) {
                y = (float)Math.Round(outRectF.Height - loupeSize/2f - 3.5);
                
                if ( null != ImageZoom ) {
                    // While zoomed, Y is measured from the bottom. At the bottom scroll limit the
                    // half-loupe reach is not added, so only the cursor itself is compared with
                    // the bottom of the zoom window.
                    var _current1 = pictureBox.ConvertPointFromView(OriginXY);
                    _current1.Y = pictureBox.PixelSize.Height - _current1.Y;
                    double _cur1 = _current1.Y + (int) pictureBox.LoupeSize/2;
                    // 下端
                    if (pictureBox.zoomY == pictureBox.Image.Size.Height - ImageZoom.Height ) {
                        _cur1 = _current1.Y ;
                    }

                    if (pictureBox.zoomY + ImageZoom.Height < _cur1) {
                        y = (float) Math.Round((double) (loupeSize /2f - 3.5f));
                    }
                }
                else {
                    var _current1 = pictureBox.ConvertPointFromView(OriginXY);
                    double _cur1 = _current1.Y + (int) pictureBox.LoupeSize/2;
                    if (pictureBox.Image.Size.Height < _cur1 ) {
                        y = (float) Math.Round((double) (loupeSize /2f - 3.5f));
                    }
                }
            }
            else if ( null != m_LoupeImage && null != ImageZoom && outRectF.Height < (int)pictureBox.LoupeSize && bY) {
                y = (float)Math.Round(outRectF.Height - loupeSize/2f - 3.5);
            }
            else {
                y = (float)Math.Round((double)(loupeSize/2f - 3.5f));
            }
            // 右クリックにて色点◼️が黒で発生した問題対応
            if ( m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.RIGHT_CLICKED 
                || m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.RIGHT_AUTO_CALL_ZERO ) {
                    pen.Color = SKColors.Blue;
                }
            else {
                graphicsLP.DrawRect(x, y, 7 , 7 , pen);
                pen.Color = SKColors.Black;
            }
            // 小枠の四角幅は7ドットで固定

            // RGB値出力
            var magnificationLimit = pictureBox.GetImageSize(pictureBox.Magnification);
            m_limitSize = pictureBox.ContentSize4ScrollFrame(pictureBox.Magnification);
            var pictSize = pictureBox.ContentSize4ScrollFrame(pictureBox.Magnification);
            var imageOffset = new Microsoft.Maui.Graphics.Size(0,0);
            
            // ルーペ時低画質防止処理
            if ( pictSize.Width > magnificationLimit.Width ) {
                m_limitSize.Width = magnificationLimit.Width;
                imageOffset.Width = (pictSize.Width - magnificationLimit.Width) / 2;
            }
            if ( pictSize.Height > magnificationLimit.Height ) {
                m_limitSize.Height = magnificationLimit.Height;
                imageOffset.Height = (pictSize.Height - magnificationLimit.Height) / 2;
            }
            // The RGB lookup rectangle is the loupe bitmap placed at the cursor minus the marker
            // position and the centring offset. drawRgbForLoupe writes the values onto the same
            // canvas.
            var visiblePoint = getLoupeRgbPoint(new Rect(Math.Round(OriginXY.X - x-imageOffset.Width), Math.Round(OriginXY.Y - y-imageOffset.Height), bitmap4Loupe.Width, bitmap4Loupe.Height));
            drawRgbForLoupe(graphicsLP, visiblePoint);
            pen.Style = SKPaintStyle.Stroke;
            // The border is inset by one pixel so its right and bottom lines stay inside the
            // bitmap.
            graphicsLP.DrawRect((int)outRectF.X, (int)outRectF.Y, bitmap4Loupe.Width-1, bitmap4Loupe.Height-1, pen);

            graphicsLP.Dispose();
            pen.Dispose();

            // These x and y values are frame offsets, not marker positions. A clipped loupe shifts
            // by LoupeSize - out so it stays against the image edge. For example, 100-80 gives 20.
            if ( 0f == pullOutRectF.X ) {
                x = (float)Math.Round(loupeSize - outRectF.Width);
            }
            else if ((int) pictureBox.LoupeSize != outRectF.Width && loupeSize > ptImage.X) {
                x = (float)Math.Round(loupeSize - outRectF.Width);
                // Zoom時はOFF
                if ( null == ImageZoom) {
                    var _current1 = pictureBox.ConvertPointFromView(OriginXY);
                    double _cur1 = _current1.X + (int) pictureBox.LoupeSize/2 ;
                    if (pictureBox.Image.Size.Width < _cur1 ) {
                        x = 0;
                    }
                }
            }
            else if ( null != m_LoupeImage && null != ImageZoom && outRectF.Width < (int)pictureBox.LoupeSize && bX) {
                x = (float)Math.Round(loupeSize - outRectF.Width);
            }
            else {
                x = 0f;
            }

            if ( 0f == pullOutRectF.Y ) {
                y = (float)Math.Round(loupeSize - outRectF.Height);
            }
            else if ((int) pictureBox.LoupeSize != outRectF.Height && loupeSize > ptImage.Y) {
                y = (float)Math.Round(loupeSize - outRectF.Height);
                // ズーム時
                if ( null != ImageZoom ) {
                    var _current1 = pictureBox.ConvertPointFromView(OriginXY);
                    _current1.Y = pictureBox.Height - _current1.Y;
                    double _cur1 = _current1.Y + (int) pictureBox.LoupeSize/2;
                     // 下端
                    if (pictureBox.zoomY == pictureBox.Image.Size.Height - ImageZoom.Height ) {
                        _cur1 = _current1.Y ;
                    }
                    if (pictureBox.zoomY + ImageZoom.Height < _cur1) {
                        y = 0;
                    }
                }
                else {
                    var _current1 = pictureBox.ConvertPointFromView(OriginXY);
                    double _cur1 = _current1.Y + (int) pictureBox.LoupeSize/2 ;
                    if (pictureBox.Image.Size.Height < _cur1 ) {
                        y = 0;
                    }
                }
            }
            else if ( null != m_LoupeImage && null != ImageZoom && outRectF.Height < (int)pictureBox.LoupeSize && bY) {
                y = (float)Math.Round(loupeSize - outRectF.Height);
            }
            else {
                y = 0f;
            }

            // The previous native image is disposed before it is replaced so each rebuild does not
            // keep the old one.
            if (null != m_loupeView.Image) {
                m_loupeView.Image.Dispose();
                m_loupeView.Image = null;
            }
            LanveNorUtility.Log("+++ before call ToNSImage in RevWndCtrler createLoupeImage()", false);
            // The finished bitmap is converted to the view's native image type, together with the
            // current file's image info.
            m_loupeView.Image = LanveNor.Ui.Control.NSUtility.ToNSImage(SKImage.FromBitmap(bitmap4Loupe), m_item.imageFileInfoItem.imageFileInfo);
            LanveNorUtility.Log("--- after call ToNSImage in RevWndCtrler createLoupeImage()", false);
            CGPoint current = (CGPoint)pictureBox.ConvertPointFromView(OriginXY);
            nfloat varifalMag = pictureBox.Magnification;
            varifalMag = 1;
            // 四捨五入を行っても科学計算の上では「.5」がついているため、
            // ドット（頭切れを防ぐため切り捨て）表現で問題ない
            if ( magnification == percent/100f ) {
                current.X = (float)Math.Round((double)current.X, MidpointRounding.AwayFromZero);
                current.Y = (float)Math.Round((double)current.Y, MidpointRounding.AwayFromZero);
            }
            // The frame is centred on the cursor and shifted by the clip offsets, with the divisor
            // fixed at 1. For example, a cursor at (300,200) with loupe 100 and x 20 gives a left
            // edge of 270.
            m_loupeView.Frame = new CGRect(current.X - (loupeSize / varifalMag / 2) + (x / varifalMag),
                                           current.Y - (loupeSize / varifalMag / 2)+ (y / varifalMag)
                                           , bitmap4Loupe.Width / varifalMag, bitmap4Loupe.Height / varifalMag);
            // The bitmap is disposed after conversion. The view keeps only the converted image.
            bitmap4Loupe.Dispose();
            bitmap4Loupe = null;
            
            // Colour-only and right-click lock states leave cursor visibility as it is. Every
            // other state marks the loupe cursor shown and refreshes it.
            if ( m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.ONLY_COLOR_DISPLAY 
                || m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.RIGHT_CLICKED ) {
                return;
            }
            else {
                pictureBox.isShowCursor = true;
                pictureBox.ShowHideCursor(true);
            }
        }
    }
}
