/*
 * Handles pointer input on the review window's picture box: dragging scrolls the enclosing scroll
 * view, moving updates the rulers, the loupe and the guide's position and colour readout, and
 * entering or leaving changes key-window focus and hides the loupe. These handlers share some
 * fields: OriginXY, which holds -1 in both coordinates while the pointer is outside the image,
 * m_mouseSts, m_PtImage, m_ptLoupePointOld and m_TimerLoupeRequest. Mouse moves arm a short timer,
 * and its tick asks for a loupe image only if the pointer has not moved since then. While the
 * loupe lock status is LOCK_DECIDED, dragging and most loupe updates are skipped, and
 * changeLoupeLockMode switches the window's controls between the locked and unlocked states.
 */
using System;
using Microsoft.Maui.Graphics;
using UIKit;
using LanveNor.Ui.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Guide;
using LanveNor.Common;
using System.Drawing;
using PointF = System.Drawing.PointF;
using Rectangle = System.Drawing.Rectangle;
using Size = Microsoft.Maui.Graphics.Size;
using ObjCRuntime;
using LanveNor.Manager.PreferenceManager;
using SkiaSharp;
using Foundation;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.macOSSpecific;
using LanveNor.Manager.PreferenceManager.Data;
using LanveNor.Media;
using LanveNor.Manager.FileIOManager.Data;
using LanveNor.Common.Debug;

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        #region IWindowDelegate

        /// <summary>ピクチャボックスドラッグイベント
        /// </summary>
        public void HandlePictureDragged(object sender, PictDraggedEventArgs e)
        {
            // When the loupe is locked, the view stays fixed, so drags are ignored.
            if (m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.LOCK_DECIDED)
            {
                return;
            }

            // The delta is the pointer movement since the previous drag event. Subtracting it from
            // the scroll origin moves the image with the pointer.
            nfloat deltaX = (nfloat)(e.Location.X - e.OldLocation.X);
            nfloat deltaY = (nfloat)(e.Location.Y - e.OldLocation.Y);

            var pbox = sender as CtmPictureBox;
            var svew = pbox.EnclosingScrollView;
            var rcView = new Rect(svew.ScrollX, svew.ScrollY, svew.Width, svew.Height);
            // Scroll limits use the displayed image size, which is the pixel size times the
            // magnification.
            var szImage = pbox.PixelSize * pbox.Magnification;

            var pt = rcView.Location;
            // In a flipped view the Y axis runs the other way, so the vertical delta is negated.
            if ((sender as CtmPictureBox).IsFlipped)
            {
                deltaY *= -1;
            }

            pt.X -= (double)deltaX;
            pt.Y -= (double)deltaY;

            nfloat minX = 0, minY = 0;

            // Each axis is clamped to [0, image size − view size]. An image that fits in the view
            // is pinned at 0. For example, with width 2000, view 800 and a new X of 1250, X is
            // clamped to 1200.
            if (szImage.Width <= rcView.Width)
            {
                pt.X = 0;
            }
            else if (pt.X > (szImage.Width - rcView.Width))
            {
                pt.X = (double)(szImage.Width - rcView.Width);
            }
            else if (pt.X < minX)
            {
                pt.X = minX;
            }

            if (szImage.Height <= rcView.Height)
            {
                pt.Y = 0;
            }
            else if (pt.Y > (szImage.Height - rcView.Height))
            {
                pt.Y = (double)(szImage.Height - rcView.Height);
            }
            else if (pt.Y < minY)
            {
                pt.Y = minY;
            }

            pbox.ScrollToAsyncOnMainThread(pt.X, pt.Y);
        }

        /// <summary>ピクチャボックスマウス移動イベント
        /// </summary>
        public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e)
        {
            // Setting this flag under the lock tells the cursor-watch logic, which shares
            // lock4CursorWatch, to stop.
            lock (lock4CursorWatch)
            {
                _bCancelCursorWatch = true;
            }

            var p = MacOSUtilsMgr.GetMouseLocation();

            var point = MacOSUtilsMgr.ConvertPointFromScreen(_uiw, p);
            // This first estimate is replaced on the next lines.
            Microsoft.Maui.Graphics.Point ptv = new(point.X - pictureBox.X, point.Y - rvToolController.Height);

            var scrollView = pictureBox.EnclosingScrollView;
            //ImageViewの位置分adjust
            ptv.X = point.X - pictureBox.imageView.Frame.X - pictureBox.X + scrollView.ScrollX - pictureBox.pnlRulerLeft.Width;
            // The Y axis is flipped against the window height, and the scroll offset and ruler
            // panels are taken into account, so ptv ends up in image-view coordinates.
            ptv.Y = Height - (point.Y + pictureBox.Y + pictureBox.imageView.Frame.Y) + scrollView.ScrollY - pictureBox.pnlRulerUpper.Height;

            // The backup point is kept before any loupe handling. Branches that set OriginXY reset
            // it to -1.
            OriginXY_bak = ptv;
            var bInArea = false;
            var pti = pictureBox.ConvertPointFromView(ptv);

            // Only magnifications above 1 are divided out here. Below 1, pti stays at display
            // scale and is scaled later where it is used.
            if (1f < pictureBox.Magnification)
            {
                pti.X /= pictureBox.Magnification;
                pti.Y /= pictureBox.Magnification;
            }

            // The bounds check is inclusive, so a point exactly on the right or bottom edge still
            // counts as inside.
            if (0 <= pti.X && 0 <= pti.Y && pictureBox.PixelSize.Width >= pti.X && pictureBox.PixelSize.Height >= pti.Y)
            {
                bInArea = true;
            }
            else
            {
                // Outside the image the cursor is shown again.
                pictureBox.ShowHideCursor(true);
            }

            if (eRulerMode == ERulerMode.E_RULER_MODE_ON)
            {
                // The rulers draw a marker at this point, so both rulers are repainted.
                m_RulerPoint = pti;
                pnlRulerLeft.Invalidate();
                pnlRulerUpper.Invalidate();
            }
            if (ELoupeMode.E_LOUPE_MODE_ON == pictureBox.LoupeMode)
            {
                // Loupe tracking runs only while the lock is unconfirmed or in one-shot mode.
                if (m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.CONFIRM_LIFETIME || m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.ONE_SHOT)
                {
                    bool bFlag = checkDrawStatus();
                    if (bInArea == true)
                    {
                        m_mouseSts = MouseState.Enter;
                        OriginXY = ptv;
                        OriginXY_bak.X = -1;
                        OriginXY_bak.Y = -1;
                        m_PtImage = pictureBox.ConvertPointFromView(ptv);
                        // The timer is re-armed only when the pointer has actually moved. Any
                        // pending request is cancelled first so that at most one timer exists.
                        if (!m_ptLoupePointOld.Equals(ptv))
                        {
                            if (m_TimerLoupeRequest != null)
                            {
                                m_TimerLoupeRequest.Invalidate();
                                m_TimerLoupeRequest.Dispose();
                                m_TimerLoupeRequest = null;
                            }
                            if (bFlag)
                            {
                                // No request is made at exactly 1× magnification, or when the zoom
                                // is already at least the loupe's step value / 100. For example, a
                                // step of 400 at 5× magnification arms the timer, because 4 < 5.
                                if (pictureBox.Magnification < 1f
                                    || (pictureBox.Magnification > 1f
                                    && (frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue / 100f) < pictureBox.Magnification
                                    ))
                                {
                                    // This 0.3 s timer is repeating, but timerLoupeRequest_Tick
                                    // disposes it on its first tick.
                                    m_TimerLoupeRequest = NSTimer.CreateRepeatingScheduledTimer(0.3, (a) =>
                                    {
                                        timerLoupeRequest_Tick(this);
                                    });
                                }
                            }
                            m_ptLoupePointOld = ptv;
                        }

                        // If decisionLoupe is true for the current loupe rectangle, the old loupe
                        // image is discarded before a new one is built.
                        if (m_MP.decisionLoupe(new RectangleF((float)m_LoupeRect.X, (float)m_LoupeRect.Y, (float)m_LoupeRect.Width, (float)m_LoupeRect.Height), m_item.imageFileInfoItem.imageFileInfo))
                        {
                            DisposeLoupeImage();
                        }
                        OriginXY_loupe = OriginXY;
                        createLoupeImage();
                    }
                }
                // Leaving the image hides the loupe unless it is locked. The -1 origin marks
                // "outside" for HandlePictureMouseExited.
                if (bInArea == false
                    && m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCK_DECIDED
                    )
                {
                    m_mouseSts = MouseState.Stay;
                    OriginXY.X = -1;
                    OriginXY.Y = -1;
                    DisposeLoupeImage();
                }
            }
            else if (bInArea == true)
            {
                m_mouseSts = MouseState.Enter;
                OriginXY = ptv;
                OriginXY_bak.X = -1;
                OriginXY_bak.Y = -1;
            }

            if (bInArea == true)
            {
                if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCK_DECIDED)
                {
                    double dMagni = pictureBox.Magnification;
                    if (pictureBox.Magnification > 1)
                    {
                        // For magnifications above 1, the earlier division is undone, so the
                        // colour is sampled at display coordinates.
                        m_colorCurrentPoint = getColorCurrentPoint(pti.X * dMagni, pti.Y * dMagni);
                    }
                    else
                    {
                        m_colorCurrentPoint = getColorCurrentPoint(pti.X, pti.Y);
                    }
                }

                if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCK_DECIDED)
                {
                    setCroppingAreaFromBaseImage((float)pti.X, (float)pti.Y);
                }

                float fMagnification = pictureBox.Magnification;
                if (fMagnification < 1)
                {
                    // Below 1×, the guide receives image pixel coordinates. For example, at 0.5× a
                    // display X of 100 becomes 200.
                    m_GuideCtlParam.Position = new Microsoft.Maui.Graphics.Point(pti.X / fMagnification, pti.Y / fMagnification);
                }
                else
                {
                    m_GuideCtlParam.Position = pti;
                }
                m_GuideCtlParam.PositionColor = m_colorCurrentPoint;
                m_Guide.setGuideInfoUpdate(m_GuideCtlParam);
            }
        }

        /// <summary>ピクチャボックスマウス出現イベント
        /// </summary>
        public void HandlePictureMouseEntered(object sender, EventArgs e)
        {
            // The window is not made key while a modal window is open.
            if (!CtmModalWnd.HasModalWindow)
            {
                MacOSUtilsMgr.MakeKeyWindow(_uiw);
            }

            // このワークアラウンドが実行される前に他のウィンドウでフォーカスを失った場合、メインウィンドウに移動すると、このウィンドウのテキストフィールドは編集可能になりません。
            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            if (0 < appDelegate.ReviewWindowCount && this == appDelegate.GetTopReviewWindowController())
            {
                var uiw = (Window.Handler.PlatformView as UIWindow);
                uiw.MakeKeyWindow();
            }
        }

        /// <summary>ピクチャボックスマウス退出イベント
        /// </summary>
        public void HandlePictureMouseExited(object sender, EventArgs e)
        {
            lock (lock4CursorWatch)
            {
                _bCancelCursorWatch = true;
            }
            // The last position is backed up unless the pointer was already recorded as outside
            // (Stay with a -1 origin). Otherwise the -1 marker would overwrite a valid backup.
            if (m_mouseSts != MouseState.Stay || (OriginXY.X >= 0 && OriginXY.Y >= 0))
            {
                OriginXY_bak = OriginXY;
            }
            m_mouseSts = MouseState.Stay;
            // A locked loupe stays visible after the pointer leaves. Otherwise the pending request
            // is cancelled and the loupe is removed.
            if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCK_DECIDED)
            {
                if (m_TimerLoupeRequest != null)
                {
                    m_TimerLoupeRequest.Invalidate();
                    m_TimerLoupeRequest.Dispose();
                    m_TimerLoupeRequest = null;
                }
                OriginXY.X = -1;
                OriginXY.Y = -1;
                DisposeLoupeImage();
            }
        }

        #endregion
        #region private method

        /// <summary>
        /// Fires 0.3 s after a pointer move. OriginXY still equals m_ptLoupePointOld only if the
        /// pointer has stayed put in the meantime.
        /// </summary>
        private void timerLoupeRequest_Tick(object? sender)
        {
            if (m_ptLoupePointOld.Equals(OriginXY))
            {
                if (!m_MP.checkFuncImage())
                {
                    // A new edit-image request is made only when no loupe image exists yet or
                    // decisionLoupe rejects the current one. The cropping area and adjust
                    // parameters are refreshed from the image point stored by the mouse-move
                    // handler.
                    if ((m_LoupeImage == null) || m_MP.decisionLoupe(new RectangleF((float)m_LoupeRect.X, (float)m_LoupeRect.Y, (float)m_LoupeRect.Width, (float)m_LoupeRect.Height), m_item.imageFileInfoItem.imageFileInfo)) {
                        var pos = m_PtImage;
                        setCroppingAreaFromBaseImage((float)pos.X, (float)pos.Y);
                        setLoupeRect2AdjustParam();
                        m_savedRequestLoupePos = m_PtImage;
                        getEditImageRequest(E_RPEventID.RP_ID_EDITFIXIMAGELOUP);
                        LanveNorUtility.Log();
                    }
                    else
                    {
                        if (m_TimerLoupeRequest != null)
                        {
                            m_TimerLoupeRequest.Invalidate();
                            m_TimerLoupeRequest.Dispose();
                            m_TimerLoupeRequest = null;
                        }
                    }
                }
            }
            // The timer is always disposed here, so each arming produces at most one request.
            if (m_TimerLoupeRequest != null)
            {
                m_TimerLoupeRequest.Invalidate();
                m_TimerLoupeRequest.Dispose();
                m_TimerLoupeRequest = null;
            }
        }

        /// <summary>
        /// Returns the source rectangle under the loupe, centred on the pointer and clipped to the
        /// image. The side is LoupeSize / (loupe step / 100). For example, LoupeSize 200 with step
        /// 400 gives 50, so a point at X 100 yields X 75 and width 50.
        /// </summary>
        private Rect getPullOutImageRectF(nfloat fX, nfloat fY)
        {
            var pt = getCurrentPositionInPict(fX, fY);
            Rect ptArea = new();
            int fLoupeSize = (int)pictureBox.LoupeSize;
            float iLoupeMag = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue;
            float fMagnification = pictureBox.Magnification;
            if (pictureBox.Magnification >= 1)
            {
                ptArea = new Rect(pt.X - fLoupeSize / (iLoupeMag / 100) / 2, pt.Y - fLoupeSize / (iLoupeMag / 100) / 2, fLoupeSize / (iLoupeMag / 100), fLoupeSize / (iLoupeMag / 100));
            }
            else
            {
                // Below 1×, the side is also scaled by the magnification, so it is measured at the
                // displayed scale.
                ptArea = new Rect(pt.X - (fLoupeSize * fMagnification) / (iLoupeMag / 100) / 2, pt.Y - (fLoupeSize * fMagnification) / (iLoupeMag / 100) / 2, (fLoupeSize * fMagnification) / (iLoupeMag / 100), (fLoupeSize * fMagnification) / (iLoupeMag / 100));
            }

            // Clipping at the left or top shrinks the width or height by the overshoot, so the far
            // edge stays where it was.
            if (ptArea.X < 0)
            {
                ptArea.Width += ptArea.X;
                ptArea.X = 0;
            }
            if (ptArea.Y < 0)
            {
                ptArea.Height += ptArea.Y;
                ptArea.Y = 0;
            }

            // The base limits use the magnification capped at 1, so at zoom above 1× they are the
            // raw pixel size.
            float fMag = fMagnification;
            if (fMag > 1)
            {
                fMag = 1;
            }

            nfloat width = (nfloat)(pictureBox.PixelSize.Width * fMag);
            nfloat height = (nfloat)(pictureBox.PixelSize.Height * fMag);

            // With a zoom image the limits come from its size; the area is then cut at the right
            // and bottom limits.
            if (ImageZoom != null)
            {
                width = (nfloat)(ImageZoom.Width * (1 / fMag));
                height = (nfloat)(ImageZoom.Height * (1 / fMag));
            }
            // Clipping at the right or bottom: with a width of 1000, X 980 and width 50, the width
            // drops by 30 to 20.
            if (((double)width - (ptArea.X + ptArea.Width)) < 0)
            {
                ptArea.Width += ((double)width - (ptArea.X + ptArea.Width));
            }
            if (((double)height - (ptArea.Y + ptArea.Height)) < 0)
            {
                ptArea.Height += ((double)height - (ptArea.Y + ptArea.Height));
            }

            return ptArea;

        }
        /// <summary>
        /// Applies the current lock status to the window. Only LOCK_DECIDED counts as locked; any
        /// other status restores the unlocked state.
        /// </summary>
        private void changeLoupeLockMode()
        {
            Microsoft.Maui.Controls.ScrollView scrollView = pictureBox.EnclosingScrollView;
            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            if (m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.LOCK_DECIDED)
            {
                // While locked, aspect changes, the review tools and scrolling are disabled, and
                // the lock is passed to the app delegate and both adjust palettes.
                dropDnListAspect.Enabled = false;
                appDelegate.LoupeLockActive(true);
                m_AdjustPalette1Controller.LoupeLockActive = true;
                m_AdjustPalette2Controller.LoupeLockActive = true;
                m_Guide.setGuideHistUpdate(m_GuideCtlParam);

                updateRvToolsEnable(false);

                var styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);

                // Remove Resizable Screen
                styleMask &= ~(1L << 3);
                MacOSUtilsMgr.SetWindowStyleMask(_uiw, styleMask);
                // The collection-behavior value differs between the locked and unlocked branches.
                // The two values are passed through unchanged.
                MacOSUtilsMgr.SetCollectionBehavior(_uiw, 1 << 9);

                scrollView.IsEnabled = false;
            }
            else
            {
                dropDnListAspect.Enabled = true;
                appDelegate.LoupeLockActive(false);
                m_AdjustPalette1Controller.LoupeLockActive = false;
                m_AdjustPalette2Controller.LoupeLockActive = false;
                // Unlocking clears the locked loupe rectangle before the guide's histogram and
                // navigator are refreshed.
                m_GuideCtlParam.rcLoupeLock = Rect.Zero;
                m_Guide.setGuideHistUpdate(m_GuideCtlParam);
                m_Guide.setGuideNaviUpdate(m_GuideCtlParam);

                updateRvToolsEnable(true);

                var styleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);

                // Show Resizable Window
                styleMask |= 1 << 3;
                MacOSUtilsMgr.SetWindowStyleMask(_uiw, styleMask);
                MacOSUtilsMgr.SetCollectionBehavior(_uiw, 1 << 7);

                scrollView.IsEnabled = true;

                //Disable拡大鏡
                DisposeLoupeImage();

            }

            // The picture box and the toolbar are updated last, after every status-dependent
            // control has been switched.
            pictureBox.LoupeLockActive = m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.LOCK_DECIDED;

            frmToolStripTop.UpdateEnabled(this);
        }

        public void HandleLoupeLockModeChanged(object sender, EventArgs e)
        {
            // Any status other than ONE_SHOT or LOCK_DECIDED is reset to CONFIRM_LIFETIME, with
            // lock mode off, before changeLoupeLockMode reads the status.
            if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.ONE_SHOT
                && m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCK_DECIDED)
            {
                m_GuideCtlParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.CONFIRM_LIFETIME;
                eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
            }

            changeLoupeLockMode();

            // The picture box counts both one-shot and decided states as lock mode, while
            // LoupeLockActive above is true only for LOCK_DECIDED.
            pictureBox.LoupeLockMode = m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.ONE_SHOT
                || m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.LOCK_DECIDED;
        }

        #endregion


    }
}
