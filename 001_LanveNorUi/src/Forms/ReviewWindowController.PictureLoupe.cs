/*
 * Handlers in this partial controller turn mouse events on the picture view into panning, colour
 * read-outs, picker requests and a magnifying loupe that can be locked in place. Clicks, drags,
 * moves and exits all update shared pointer state (OriginXY, OriginXY_bak, m_PtImage,
 * m_ptLoupePointOld) and the lock state eLoupeLockMode. createLoupeImage then reads that state to
 * crop or rescale the base image into m_loupeView. A short-lived NSTimer sends a full-quality
 * loupe request only if the pointer has not moved since the timer was scheduled.
 * changeLoupeLockMode must run after every change of eLoupeLockMode, because it reads the new
 * value to enable or disable the window's controls.
 */
using System;
using System.Drawing;
using CoreGraphics;
using AppKit;
using Foundation;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
    {
        /// <summary>
        /// A click takes one of three exclusive branches. With a picker active, it unlocks any
        /// locked loupe and sends a picker request for the clicked image pixel. With loupe locking
        /// allowed but off, it locks the loupe at the click. With the loupe already locked, a click
        /// inside the loupe view unlocks it.
        /// </summary>
        public void HandlePictureClicked(object sender, PictClickEventArgs e)
        {
            // The raw click location is kept so createLoupeImage can replay a mouse move from it
            // later when it rebuilds the loupe for a rotate request.
            OriginXY_bak = e.Location;
            CGPoint pos = new CGPoint();
            // onPict is false when the click falls outside the image. In that case only the third
            // branch, unlocking, can run.
            bool onPict = pictureBoxController.Convert2ImagePoint(e.Location, ref pos, m_ImageBaseSizeBinning);
            if (onPict == true && pictureBoxController.PickerMode != EPickerMode.E_PICKERMODE_NONE) {
                // アダプトガンマ中にスポイト処理はしない
                if(m_MP.checkFuncImage() && pictureBoxController.PickerMode != EPickerMode.E_PICKERMODE_NONE) return;
                // スポイトの場合はルーペロックを解除
                if (m_GuideCtlParam.bLoupeLockMode && eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {
                    // A picker click is not allowed on a locked loupe. The lock is dropped, the
                    // guide option is cleared and the navigator is refreshed, then the loupe is
                    // rebuilt so it follows the pointer again.
                    eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
                    changeLoupeLockMode();
                    m_GuideCtlParam.bLoupeLockMode = false;
                    m_Guide.setGuideNaviUpdate(m_GuideCtlParam);
                    DisposeLoupeImage(false);
                    createLoupeImage(false);
                }
                
                if (m_ImageBaseSizeBinning != CGSize.Empty) {
                    getEditImageRequestWithPicker(pictureBoxController.PickerMode, (UInt16)pos.X, (UInt16)pos.Y);
                } else {
                    getEditImageRequestWithPicker(pictureBoxController.PickerMode, (UInt16)pos.X, (UInt16)pos.Y);
                }
            } else if (onPict == true && m_GuideCtlParam.bLoupeLockMode && eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF) {
                //スポイトの処理を行っていない
                if (!(m_MP.checkFuncImage()) && m_AdjustChangeTimer == null) { // アダプトガンマ中は処理しない
                    // ルーペをロックする
                    CGPoint ptTemp = pictureBoxController.View.ConvertPointFromView(e.Location);
                    // The crop area and the loupe rectangle sent to the adjust parameters are both
                    // taken from this click point, before the full-quality image is requested.
                    setCroppingAreaFromBaseImage(ptTemp.X, ptTemp.Y);
                    // ルーペロックを行う
                    eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_ON;
                    setLoupeRect2AdjustParam();

                    // The loupe request is rescheduled only when the pointer differs from the last
                    // loupe position or no loupe image exists yet, so a repeated click on the same
                    // spot sends no duplicate request.
                    if (OriginXY != e.Location || m_LoupeImage == null) {
                        OriginXY = e.Location;
                        m_PtImage = pictureBoxController.View.ConvertPointFromView(e.Location);

                        if (m_ptLoupePointOld.Equals(e.Location) == false || m_LoupeImage == null) {
                            if (m_TimerLoupeRequest != null) {
                                m_TimerLoupeRequest.Invalidate();
                                m_TimerLoupeRequest.Dispose();
                                m_TimerLoupeRequest = null;
                            }
                            // A zero interval makes the tick run at the next run-loop pass. The
                            // tick invalidates its own timer, so in practice it fires once.
                            m_TimerLoupeRequest = NSTimer.CreateRepeatingScheduledTimer( 0.00, (t) =>
                            { timerLoupeRequest_Tick(this); });
                        }
                        m_ptLoupePointOld = e.Location;
                    }
                    // This is called after eLoupeLockMode is already LOCK_ON, so the palettes,
                    // scrollers and toolbar get locked state.
                    changeLoupeLockMode();
                }
            } else if (m_GuideCtlParam.bLoupeLockMode && eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {
                if(!(m_MP.checkFuncImage()) && m_AdjustChangeTimer == null) { // アダプトガンマ中は処理しない
                    CGPoint tmp2 = pictureBoxController.View.ConvertPointFromView( e.Location, null);
                    // The click is converted into the coordinate space of m_loupeView's frame, so
                    // only a click on the loupe itself unlocks it. Clicks elsewhere on the picture
                    // leave it locked.
                    if (m_loupeView.Frame.Contains(tmp2)) {
                        eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
                        changeLoupeLockMode();
                        createLoupeImage(false);
                    }
                }
            }
        }

        /// <summary>
        /// Dragging pans the scroll view in the opposite direction to the pointer, like grabbing
        /// the image. It does nothing while the loupe is locked.
        /// </summary>
        public void HandlePictureDragged(object sender, PictDraggedEventArgs e) {
            if (m_eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) return;

            nfloat dragx = e.Location.X - e.OldLocation.X;
            nfloat dragy = e.Location.Y - e.OldLocation.Y;
            CGRect rect = (sender as CtmPictureBox).EnclosingScrollView.DocumentVisibleRect;
            CGSize bound = pictureBoxController.PixelSize;
            CGPoint newOrigin = rect.Location;
            // In a flipped view, Y grows downward, so the vertical delta is negated to keep the
            // panning direction consistent.
            if ((sender as CtmPictureBox).IsFlipped == true) 
                dragy *= -1;
            newOrigin.X -= dragx;
            newOrigin.Y -= dragy;
            // The new origin is clamped to the range 0 to content size minus visible size.
            // Example: width 1000, visible 400, origin 550, drag of -100 gives 650, which is
            // clamped to 600.
            if (newOrigin.X > bound.Width - rect.Width) 
                newOrigin.X = bound.Width-rect.Width;
            else if (newOrigin.X < 0) 
                newOrigin.X = 0;
            if (newOrigin.Y > bound.Height - rect.Height) 
                newOrigin.Y = bound.Height-rect.Height;
            else if (newOrigin.Y < 0) 
                newOrigin.Y = 0;
            pictureBoxController.View.ScrollPoint(newOrigin);
        }

        /// <summary>
        /// Each move hit-tests the pointer against the picture's pixel size. It refreshes or hides
        /// the unlocked loupe and updates the guide's position and colour read-out.
        /// </summary>
        public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e) {
            OriginXY_bak = e.Location;
            bool onPict = false;
            // ptCurrPos is in picture-view coordinates. The edges are inclusive, so a point equal
            // to the width or height still counts as on the picture.
            CGPoint ptCurrPos = pictureBoxController.View.ConvertPointFromView(e.Location);
            if( 0 <= ptCurrPos.X && 0 <= ptCurrPos.Y &&
               pictureBoxController.PixelSize.Width >= ptCurrPos.X && 
               pictureBoxController.PixelSize.Height >= ptCurrPos.Y) {
                onPict = true;
            }
            // The loupe is only followed when loupe mode is on and not locked. A locked loupe
            // stays where it was placed.
            if( ELoupeMode.E_LOUPE_MODE_ON == pictureBoxController.LoupeMode) {
                if( eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF) {
                    Boolean bDraw = checkDrawStatus();
                    // マウスがウィンドウに入った場合
                    if (onPict) {
                        m_mouseSts = MouseState.Enter;
                        OriginXY = e.Location;
                        m_PtImage  = pictureBoxController.View.ConvertPointFromView(e.Location);

                        if (m_ptLoupePointOld.Equals( e.Location) == false) {
                            if (m_TimerLoupeRequest != null) {
                                m_TimerLoupeRequest.Invalidate();
                                m_TimerLoupeRequest.Dispose();
                                m_TimerLoupeRequest = null;
                            }
                            // The delayed full-quality request is scheduled only below 100%
                            // magnification and when checkDrawStatus allows drawing. The 0.3 s
                            // delay acts as a debounce, because each new move cancels the pending
                            // timer first.
                            if( pictureBoxController.Magnification < 1F && bDraw) {
                                m_TimerLoupeRequest = NSTimer.CreateRepeatingScheduledTimer(0.3, (t) =>
                                { timerLoupeRequest_Tick(this); });
                            }
                            m_ptLoupePointOld = e.Location;
                        }
                        // The loupe is rebuilt on every move from the images already held, so it
                        // tracks the pointer before any full-quality result arrives.
                        DisposeLoupeImage(false);
                        createLoupeImage(false);
                    }
                }

                // 非表示の場合
                if (!onPict && eLoupeLockMode != ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {
                    // Leaving the image while unlocked parks OriginXY at (-1,-1) and removes the
                    // loupe. createLoupeImage treats that point as off the picture.
                    m_mouseSts = MouseState.Stay;
                    OriginXY.X = -1;
                    OriginXY.Y = -1;

                    DisposeLoupeImage(false);
                }
            } else {
                if (onPict) {
                    m_mouseSts = MouseState.Enter;
                    OriginXY = e.Location;
                }
            }
            // The colour sample and crop area are frozen while locked. The guide's position is
            // still updated, so the read-out follows the pointer.
            if (onPict) {
                if (eLoupeLockMode != ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {
                    m_colorCurrentPoint = getColorCurrentPoint(ptCurrPos.X, ptCurrPos.Y);
                }

                if (eLoupeLockMode != ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
                    setCroppingAreaFromBaseImage(ptCurrPos.X, ptCurrPos.Y);

                // The guide shows the Y axis measured from the opposite edge, and coordinates are
                // truncated to whole pixels. Example: height 600, pointer Y 100.7 gives a guide Y
                // of 499.
                m_GuideCtlParam.Position = new CGPoint((int)ptCurrPos.X,(int)(pictureBoxController.PixelSize.Height - ptCurrPos.Y));
                m_GuideCtlParam.PositionColor = m_colorCurrentPoint;
                m_Guide.setGuideInfoUpdate(m_GuideCtlParam);
            }
        }

        /// <summary>
        /// On exit, the last pointer position is kept in OriginXY_bak. An unlocked loupe is torn
        /// down together with any pending request timer, while a locked loupe is left in place.
        /// </summary>
        public void HandlePictureMouseExited(object sender, EventArgs e) {
            OriginXY_bak = OriginXY;
            m_mouseSts = MouseState.Stay;
            if (eLoupeLockMode != ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {
                if (m_TimerLoupeRequest != null) {
                    m_TimerLoupeRequest.Invalidate();
                    m_TimerLoupeRequest.Dispose();
                    m_TimerLoupeRequest = null;
                }
                OriginXY.X = -1;
                OriginXY.Y = -1;
                DisposeLoupeImage(false);
            }
        }

        /// <summary>
        /// The tick acts only if the pointer is still where the request was scheduled
        /// (m_ptLoupePointOld equals OriginXY) and checkFuncImage is false. The crop area and loupe
        /// rectangle are refreshed before the true-image request goes out.
        /// </summary>
        void timerLoupeRequest_Tick(NSObject sender) {
            if (m_ptLoupePointOld.Equals(OriginXY) && m_MP.checkFuncImage() == false) {
                CGPoint pt = m_PtImage;
                setCroppingAreaFromBaseImage(pt.X, pt.Y);
                setLoupeRect2AdjustParam();
                getEditImageRequest(E_RPEventID.E_REQ_STANDARD_TRUEIMAGE);
                LanveNorUtility.Log();
            }

            // The timer is always released here, so each schedule produces at most one request.
            if (m_TimerLoupeRequest != null) {
                m_TimerLoupeRequest.Invalidate();
                m_TimerLoupeRequest.Dispose();
                m_TimerLoupeRequest = null;
            }
        }
        /// <summary>
        /// The method returns the region of the base image to magnify, centred on the pointer. The
        /// side length is LoupeSize divided by the loupe zoom, scaled by the magnification when
        /// below 1. Example: LoupeSize 200 at 200% zoom and magnification 1 gives a 100-px square;
        /// at magnification 0.5 it gives 50 px.
        /// </summary>
        CGRect getPullOutImageRectF(nfloat fX, nfloat fY) {
            CGPoint position = getCurrentPositionInPict(fX, fY);        //枠取りリクエストの中心の座標
            CGRect rectReq = new CGRect();
            int jyoganSize = (int)pictureBoxController.LoupeSize;
            float drawMagnification = frmToolStripTop.TextStepController( CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue;
            float currentMagnification = pictureBoxController.Magnification;
            if (pictureBoxController.Magnification >= 1) {
                rectReq = new CGRect(position.X - (jyoganSize / (drawMagnification / 100) / 2), position.Y - (jyoganSize / (drawMagnification / 100) / 2),
                    jyoganSize / (drawMagnification / 100), jyoganSize / (drawMagnification / 100));
            } else {
                rectReq = new CGRect(position.X - (jyoganSize * currentMagnification / (drawMagnification / 100) / 2), position.Y - (jyoganSize * currentMagnification / (drawMagnification / 100) / 2),
                    jyoganSize * currentMagnification / (drawMagnification / 100), jyoganSize * currentMagnification / (drawMagnification / 100));
            }

            // A region crossing the left or top edge is shortened rather than shifted. Example: X
            // of -10 with width 100 becomes X 0, width 90. createLoupeImage detects this by
            // checking for X or Y equal to 0.
            if (rectReq.X < 0) {
                rectReq.Width += rectReq.X;
                rectReq.X = 0;
            }
            if (rectReq.Y < 0) {
                rectReq.Height += rectReq.Y;
                rectReq.Y = 0;
            }
            // The image extent used for the right and bottom clip is the pixel size times the
            // magnification, capped at 1. Above 100%, the unscaled size is used.
            float mag = currentMagnification;
            if (mag > 1) mag = 1;

            nfloat iMagImageW = pictureBoxController.PixelSize.Width * (nfloat)mag;
            nfloat iMagImageH = pictureBoxController.PixelSize.Height * (nfloat)mag;
            if (iMagImageW - (rectReq.X + rectReq.Width) < 0) { // clop領域がImageの右端より大きい場合
                rectReq.Width += iMagImageW - (rectReq.X + rectReq.Width);
            }
            if (iMagImageH - (rectReq.Y + rectReq.Height) < 0) {
                rectReq.Height += iMagImageH - (rectReq.Y + rectReq.Height);
            }
            return rectReq;
        }

        /// <summary>
        /// The method applies eLoupeLockMode to the whole window. Locking disables the aspect list,
        /// the review tools, both scrollers and the app-level controls, and sets the palettes' lock
        /// flags. Unlocking reverses these steps.
        /// </summary>
        void changeLoupeLockMode() {
            NSScrollView scrollView = pictureBoxController.View.EnclosingScrollView;
            AppDelegate theApp = (NSApplication.SharedApplication.Delegate as AppDelegate);
            if (eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON) {
                dropDnListAspect.Enabled = false;
                theApp.LoupeLockActive(true);
                m_AdjustPalette1Controller.LoupeLockActive = true;
                m_AdjustPalette2Controller.LoupeLockActive = true;
                m_Guide.setGuideHistUpdate(m_GuideCtlParam);
                updateRvToolsEnable(false);
                scrollView.HorizontalScroller.Enabled = false;
                scrollView.VerticalScroller.Enabled = false;
                Window.StyleMask ^= NSWindowStyle.Resizable;
            } else {
                dropDnListAspect.Enabled = true;
                theApp.LoupeLockActive(false);
                m_AdjustPalette1Controller.LoupeLockActive = false;
                m_AdjustPalette2Controller.LoupeLockActive = false;
                // On unlock, the guide's lock rectangle is cleared and the loupe image released
                // before the histogram and navigator are redrawn.
                m_GuideCtlParam.rcLoupeLock = CGRect.Empty;
                m_Guide.setGuideHistUpdate(m_GuideCtlParam);
                m_Guide.setGuideNaviUpdate(m_GuideCtlParam);
                updateRvToolsEnable(true);
                scrollView.HorizontalScroller.Enabled = true;
                scrollView.VerticalScroller.Enabled = true;
                Window.StyleMask |= NSWindowStyle.Resizable;
                DisposeLoupeImage(false);
            }
            // The picture box and toolbar are synced last, after all other controls reflect the
            // new state.
            pictureBoxController.LoupeLockActive = eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON;
            frmToolStripTop.UpdateEnabled(this);
        }
        /// <summary>
        /// When the guide's lock option has been switched off, the loupe is forced unlocked before
        /// the UI is synced. Turning the option on leaves the current lock state unchanged.
        /// </summary>
        public void HandleLoupeLockModeChanged(object sender, EventArgs e) 
        {
            if (m_GuideCtlParam.bLoupeLockMode == false) {
                eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
            }
            changeLoupeLockMode();
            pictureBoxController.LoupeLockMode = m_GuideCtlParam.bLoupeLockMode;
            Window.MakeKeyAndOrderFront(this);
        }
        /// <summary>
        /// The method renders the loupe bitmap at OriginXY into m_loupeView and positions the view
        /// over the pointer. The source is either a crop of the base image (or the warning image),
        /// or the last received m_LoupeImage rescaled by the loupe zoom.
        /// </summary>
        void createLoupeImage(bool isRotateRequest=false) {
            float mag = pictureBoxController.Magnification;
            CGPoint pos = pictureBoxController.View.ConvertPointFromView(OriginXY);
            // An off-picture OriginXY, such as the (-1,-1) set on exit, shows the cursor and runs
            // the exit handler instead of drawing.
            if (pos.X < 0 || pos.Y < 0 || pictureBoxController.PixelSize.Width < pos.X || pictureBoxController.PixelSize.Height < pos.Y) { 
                pictureBoxController.ShowHideCursor(true);
                HandlePictureMouseExited(null, null);
                return;
            }
            // For a rotate request, the old point is reset so the replayed move from OriginXY_bak
            // counts as a new position. That move then rebuilds the loupe and schedules a new
            // request.
            if (isRotateRequest) {
                m_ptLoupePointOld = CGPoint.Empty;
                PictMouseMovedEventArgs arg = new PictMouseMovedEventArgs(OriginXY_bak);
                HandlePictureMouseMoved(null,arg);
                return;
            }
            pos = m_PtImage;
            CGRect rect = getPullOutImageRectF(pos.X, pos.Y);
            RectangleF rectvalue = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
            CGRect rectLoupe = new CGRect();
            float drawMagnification = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue;
            // The output size is the crop size times the zoom, and below 100% it is also divided
            // by the magnification. Example: a 50-px crop at 0.5 magnification and 200% zoom gives
            // 50 × 2 × 2 = 200 px.
            if(mag >= 1f) {
                rectLoupe = new CGRect(0,0, rectvalue.Width * (drawMagnification / 100), rectvalue.Height * (drawMagnification / 100));
            } else {
                rectLoupe = new CGRect(0, 0, rectvalue.Width * (1 / mag) * (drawMagnification / 100), rectvalue.Height * (1 / mag) * (drawMagnification / 100));
            }

            Bitmap image_base = null;
            // With no received loupe image, the crop is drawn directly. If checkDrawStatus2
            // refuses, the loupe state is cleared the same way as on exit.
            if (m_LoupeImage == null) {
                if (checkDrawStatus2() == false) {
                    m_mouseSts = MouseState.Stay;
                    OriginXY.X = -1;
                    OriginXY.Y = -1;
                    DisposeLoupeImage(false);
                    return;
                }
                image_base = new Bitmap((int)Math.Round(rectLoupe.Width), (int)Math.Round(rectLoupe.Height));
            } else {
                image_base = new Bitmap((int)Math.Round(m_LoupeImage.Width * (drawMagnification / 100)), (int)Math.Round(m_LoupeImage.Height * (drawMagnification / 100)));
            }
            Graphics gra = Graphics.FromImage(image_base);
            gra.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            Rectangle rec = new Rectangle(0, 0, image_base.Width, image_base.Height);
            if (m_LoupeImage == null) {
                // When the magnification equals the zoom factor, the crop origin is rounded so the
                // nearest-neighbour copy stays aligned to whole pixels.
                if (mag == drawMagnification / 100) {
                    rectvalue.X = (float)Math.Round(rectvalue.X, MidpointRounding.AwayFromZero);
                    rectvalue.Y = (float)Math.Round(rectvalue.Y, MidpointRounding.AwayFromZero);
                }

                // If the warning overlay is on and a warning image exists, that image is cropped
                // instead of BaseImage, under the same lock used for base-image reads.
                if (m_GuideCtlParam.bWarning && m_GuideCtlParam.resImage != null) {
                    lock (Utility.m_CritSecBaseImage) {
                        gra.DrawImage(m_GuideCtlParam.resImage, rec, rectvalue,
                            System.Drawing.GraphicsUnit.Pixel);
                    }
                } else {
                    gra.DrawImage(BaseImage, rec, rectvalue, System.Drawing.GraphicsUnit.Pixel);
                }
            } else {
                // With a received image and warnings on, the warning colouring is applied to a
                // clone, so m_LoupeImage itself is only read.
                if (m_GuideCtlParam.bWarning && m_GuideCtlParam.resImage != null) {
                    FuncHistogram histfunc = new FuncHistogram();
                    System.Drawing.Image image_temp = (System.Drawing.Image)m_LoupeImage.Clone();
                    lock (Utility.m_CritSecBaseImage) {
                        histfunc.viewWarning(m_LoupeImage, image_temp, m_GuideCtlParam.iBlueLevel,m_GuideCtlParam.iRedLevel,(int)m_GuideCtlParam.eHistgramMode, (IntPtr)0);
                        gra.DrawImage(image_temp, rec);
                        image_temp.Dispose();
                        image_temp = null;
                    }
                } else {
                    gra.DrawImage(m_LoupeImage, rec);
                }
            }

            // The 7×7 centre marker is offset so it lands on the loupe's centre. Example:
            // LoupeSize 200 gives round(96.5) = 96, since Math.Round rounds halves to even. When
            // the crop was clipped at X or Y 0, the marker is measured back from the far edge
            // instead.
            Pen a = new Pen( centerSquareColor(pos.X, pos.Y), 1F );
            float gX = 0;
            float gY = 0;
            int iLoupeSize = (int)pictureBoxController.LoupeSize;
            if( 0 == rectvalue.X) {
                gX = (float)Math.Round((float)rectLoupe.Width - iLoupeSize / 2F - 3.5F);
            } else {
                gX = (float)Math.Round(iLoupeSize / 2F - 3.5F);
            }
            
            if( 0 == rectvalue.Y) {
                gY = (float)Math.Round((float)rectLoupe.Height - iLoupeSize / 2F - 3.5F);
            } else {
                gY = (float)Math.Round(iLoupeSize / 2F - 3.5F);
            }

            // A locked loupe gets a blue frame and no centre marker. An unlocked loupe gets the
            // marker in a contrast colour and a black frame.
            if (m_GuideCtlParam.bLoupeLockMode) {
                a = new Pen(Color.Blue, 1F);
            } else {
                gra.DrawRectangle(a, gX, gY, 7F, 7F);
                a = new Pen(Color.Black, 1F);
            }
            CGPoint pt;
            // m_limitSize is the scroll content size capped to the displayed image size. szSpace
            // is the margin on each side when the content is larger than the image, and it is
            // removed before testing where the RGB label fits.
            CGSize criteria = pictureBoxController.GetImageSize(pictureBoxController.Magnification);
            CGSize sz = pictureBoxController.ContentSize4ScrollFrame(pictureBoxController.Magnification);
            m_limitSize = sz;
            CGSize szSpace = new CGSize(0, 0);
            if (sz.Width > criteria.Width) {
                m_limitSize.Width = criteria.Width;
                szSpace.Width = (sz.Width - criteria.Width) / 2;
            }
            if (sz.Height > criteria.Height) {
                m_limitSize.Height = criteria.Height;
                szSpace.Height = (sz.Height - criteria.Height) / 2;
            }

            // The rectangle passed here is where the loupe sits in content coordinates, with Y
            // measured from the opposite edge, so getLoupeRgbPoint can tell which edges it
            // overflows.
            pt = getLoupeRgbPoint(new CGRect((int)Math.Round(OriginXY.X - gX - szSpace.Width), (int)Math.Round(sz.Height - OriginXY.Y - gY - szSpace.Height), image_base.Width, image_base.Height));
            drawRgbForLoupe(gra, pt);

            // ツールチップを描く
            gra.DrawRectangle(a, (int)rectLoupe.X,  (int)rectLoupe.Y + 1, image_base.Width-1, image_base.Height-1);
            gra.Dispose();
            a.Dispose();

            // These second offsets shift the loupe view when its crop was clipped at the left or
            // top, so it stays aligned with the image edge instead of being centred on the
            // pointer.
            if( 0 == rectvalue.X) {
                gX = (float)Math.Round((float)iLoupeSize - rectLoupe.Width);
            } else {
                gX = 0;
            }
            
            if( 0 == rectvalue.Y) {
                gY = (float)Math.Round((float)iLoupeSize - rectLoupe.Height);
            } else {
                gY = 0;
            }

            // NSImageに繋ぎ替える
            if (m_loupeView.Image != null) {
                // The previous NSImage is disposed before replacement, because each redraw creates
                // a new one.
                m_loupeView.Image.Dispose();
                m_loupeView.Image = null;
            }
            LanveNorUtility.Log("+++ before call ToNSImage in RevWndCtrler createLoupeImage()", false);
            m_loupeView.Image = NSUtility.ToNSImage(image_base, m_item.imageFileInfoItem.imageFileInfo);
            LanveNorUtility.Log("--- after call ToNSImage in RevWndCtrler createLoupeImage()", false);
            // ルーペボックスの位置
            CGPoint ptMousePos = pictureBoxController.View.ConvertPointFromView(OriginXY, null);
            // The frame is given in view units, so pixel sizes and offsets are divided by the
            // current magnification. At 2×, a 200-px loupe occupies 100 view units centred on the
            // pointer.
            float mag2 = pictureBoxController.Magnification;
            if (mag == drawMagnification / 100) {
                ptMousePos.X = (float)Math.Round(ptMousePos.X, MidpointRounding.AwayFromZero);
                ptMousePos.Y = (float)Math.Round(ptMousePos.Y, MidpointRounding.AwayFromZero);
            }
            m_loupeView.Frame = new CGRect(
                ptMousePos.X - iLoupeSize / mag2 / 2 + gX / mag2,
                ptMousePos.Y - iLoupeSize / mag2 / 2 + gY / mag2,
                image_base.Width / mag2,
                image_base.Height / mag2
                );
            // image_base has been converted to the NSImage, so the GDI bitmap can be released.
            image_base.Dispose();
            image_base = null;
        }

        /// <summary>
        /// The colour is chosen for contrast with the base pixel under the pointer. A rounded mean
        /// of R, G and B above 127 gives black, otherwise WhiteSmoke. Example: (200,100,90)
        /// averages 130, so black is used.
        /// </summary>
        Color centerSquareColor(nfloat iX, nfloat iY) {
            CGPoint posFocus = getCurrentPositionInPict(iX, iY);
            Color colorFocusPoint = new Color();
            try {
                // If reading the pixel throws, the default Color (all channels 0) is used, which
                // makes the marker WhiteSmoke.
                colorFocusPoint = ((Bitmap)BaseImage).GetPixel((int)Math.Floor(posFocus.X), (int)Math.Floor(posFocus.Y));
            } catch (Exception) {
                colorFocusPoint = new Color();
            }
            if(127 < (int)Math.Round((colorFocusPoint.R+colorFocusPoint.G+colorFocusPoint.B)/3.0F)) {
                return Color.Black; 
            } else 
                return Color.WhiteSmoke; 
        }

        /// <summary>
        /// The method maps a picture-view point to a base-image pixel. It flips Y against the pixel
        /// height, scales by the magnification below 100%, and clamps to the last row and column.
        /// </summary>
        CGPoint getCurrentPositionInPict(nfloat fX, nfloat fY)
        {
            fY = pictureBoxController.PixelSize.Height - fY;
            CGPoint ptPos = new CGPoint(fX,fY);
            // Example: at 0.5 magnification, view point (400,300) maps to (200,150) after the
            // flip. Above 1, the point is left unscaled.
            if( pictureBoxController.Magnification < 1)
            {
                ptPos.X *= (nfloat)pictureBoxController.Magnification;
                ptPos.Y *= (nfloat)pictureBoxController.Magnification;
            }
            // Only the upper bound is clamped. If BaseImage access throws, the message goes to the
            // console and the unclamped point is returned.
            try {
                if(ptPos.X >= BaseImage.Width) {
                    ptPos.X = BaseImage.Width-1;
                }
                if(ptPos.Y >= BaseImage.Height) {
                    ptPos.Y = BaseImage.Height-1;
                }
            } catch (Exception ex) {
                Console.WriteLine("@- throw " + ex.Message + " in getCurrentPositionInPict(" + fX + ", " + fY + ")");
            }
            return ptPos;
        }

        /// <summary>
        /// The read-out colour is the average over a small square around the pointer, not a single
        /// pixel.
        /// </summary>
        Color getColorCurrentPoint(double dX, double dY)
        {
            CGPoint posCenter = getCurrentPositionInPict((float)dX,(float)dY);
            return getRgbAverage( getAverageCollectArea(posCenter));
        }

        /// <summary>
        /// The sampling square shrinks as the loupe zoom grows: 9 px at 100%, 5 at 200%, 3 from 300
        /// to 500%, and 1 otherwise.
        /// </summary>
        CGRect getAverageCollectArea(CGPoint cutPointCenterF) {
            int alter = 5;
            int alterHalf = 2;
            switch ((int)frmToolStripTop.TextStepController( CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue) {
                case 100: alter = 9; break;
                case 200: alter = 5; break;
                case 300: alter = 3; break;
                case 400: alter = 3; break;
                case 500: alter = 3; break;
                case 600: alter = 1; break;
                case 700: alter = 1; break;
                case 800: alter = 1; break;
                default: alter = 1; break;
            }
            // Example: alter 9 gives a half-size of 4, so a centre of (20,30) gives the square
            // (16,26,9,9).
            alterHalf = (int)Math.Truncate((double)(alter / 2));
            CGRect rectangle = new CGRect((int)Math.Round(cutPointCenterF.X - alterHalf), (int)Math.Round(cutPointCenterF.Y - alterHalf), alter, alter);
            nfloat iPixelWidth = pictureBoxController.PixelSize.Width;
            nfloat iPixelHeight = pictureBoxController.PixelSize.Height;
            // A square starting closer than its own size to the left or top is pinned to 0. One
            // that would run past the right or bottom is pulled back to end at the image edge.
            if( rectangle.X < alter) {
                rectangle.X = 0;
            } else if( iPixelWidth - rectangle.X < alter) {
                rectangle.X = ((int)iPixelWidth - alter);
            }
            if( rectangle.Y < alter) {
                rectangle.Y = 0;
            } else if( iPixelHeight - rectangle.Y < alter) {
                rectangle.Y = ((int)iPixelHeight - alter);
            }

            return rectangle;
        }

        /// <summary>
        /// The method sums R, G and B over the rectangle under the base-image lock, skipping pixels
        /// beyond the bitmap, and divides each sum by the rectangle's full area. A null BaseImage
        /// yields black.
        /// </summary>
        Color getRgbAverage( CGRect rectangle) {
            int iR = 0;
            int iG = 0;
            int iB = 0;
            if (BaseImage == null) {
                return Color.FromArgb(iR, iG, iB);
            }
            
            try {
                lock (Utility.m_CritSecBaseImage) {
                    int iWidth = m_baseImage.Width;
                    int iHeight = m_baseImage.Height;

                    for (int i = 0; i < rectangle.Width; i++) {
                        for (int j = 0; j < rectangle.Height; j++) {
                            if (iWidth > rectangle.X + i && iHeight > rectangle.Y + j) {
                                Color dw = ((Bitmap)m_baseImage).GetPixel((int)rectangle.X + i, (int)rectangle.Y + j);
                                iR += dw.R;
                                iG += dw.G;
                                iB += dw.B;
                            }
                        }

                    }
                }

                // Any exception in the loop or the division is logged, and whatever values iR, iG
                // and iB hold at that point are returned.
                iR = iR / (int)(rectangle.Width * rectangle.Height);
                iG = iG / (int)(rectangle.Width * rectangle.Height);
                iB = iB / (int)(rectangle.Width * rectangle.Height);
            } catch (Exception ex) {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
            }
            return Color.FromArgb(iR, iG, iB);
        }
        /// <summary>
        /// The method picks where the 80×18 RGB label goes inside the loupe. By default it sits at
        /// the right and bottom with a 1-px gap.
        /// </summary>
        CGPoint getLoupeRgbPoint(CGRect rectLoupeLine) {
            float iJyogan = pictureBoxController.LoupeSize;
            CGSize size = new CGSize(80, 18);
            int blank = 1;
            CGPoint iRGBLoc = new CGPoint(rectLoupeLine.Width - size.Width, rectLoupeLine.Height - size.Height - blank);
            if (rectLoupeLine.X < 0)
                iRGBLoc.X = rectLoupeLine.Width - size.Width;
            // If the loupe runs past the right or bottom of m_limitSize, the label moves to the
            // opposite side (offset 1) so it stays within the visible image. Overflow at the left
            // or top keeps the default position.
            if (rectLoupeLine.X + rectLoupeLine.Width > m_limitSize.Width)
                iRGBLoc.X = blank;
            if (rectLoupeLine.Y < 0)
                iRGBLoc.Y = rectLoupeLine.Height - size.Height - blank;
            if (rectLoupeLine.Y + rectLoupeLine.Height > m_limitSize.Height)
                iRGBLoc.Y = blank;

            return iRGBLoc;
        }
     
    }
}
