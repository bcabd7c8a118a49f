/*
 * Turns a mouse position in the review window into a square magnifier (loupe) region in image
 * pixels, taking the current rotation or mirror setting into account. The region is stored in the
 * adjustment parameters and in the update request rectangle. setCroppingAreaFromBaseImage builds
 * and clamps m_LoupeRect, and setLoupeRect2AdjustParam converts it afterwards, so the first must
 * run before the second. When loupe lock is on, the second also sends an unrotated copy from
 * changeBaseRect2NoRotate to the guide dialog. The file also draws the RGB values under the
 * cursor, checks whether the base image is shown at its display size, and holds small progress,
 * cancel and error helpers. Its static fields hold palette, guide and window state shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Diagnostics.Contracts;
using LanveNor.Common;
using LanveNor.Ui.Common;
using ObjCRuntime;
using CoreGraphics;
using Foundation;
using AppKit;
using CoreAnimation;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;

using LanveNor.Ui.View;
using LanveNor.Main;

using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
    {
        /* Properties */
        private static List<CtmPaletteCtrl> m_tmpSplitContents =
            new List<CtmPaletteCtrl>();


        /// <summary>
        /// Resets the progress value to zero, with a log line before and after so the log shows
        /// whether setProgressValue returned.
        /// </summary>
        private void eq()
        {
            LanveNorUtility.Log("!!! try setProgressValue(0)");
            setProgressValue(0);
            LanveNorUtility.Log("!!! complete setProgressValue(0)");
        }
        delegate void setProgressValueDelegate(int iPercentage);
        /// <summary>
        /// Runs the common cancel routine with the review window's control ID.
        /// </summary>
        private void er()
        {
            cancelFunc(E_AppCtrlID.E_REVIEWWIN);
        }
        delegate void cancelFuncDelegate(E_AppCtrlID iCtrlID);
        private void es()
        {
            // The cancellation processing. This is used when changing from the full resolution to off in the preference or magnification.
            if (m_dialogFullResCtrl != null)
            {
                // The full-resolution update is requested again only if an interrupted run had
                // started. The flag is cleared in either case, so a second call does not request
                // it twice.
                if (m_dialogFullResCtrl.isInterruptStart) getEditImageRequest(E_RPEventID.E_RPEVENT_UPDATE_FULL_RES);
                m_dialogFullResCtrl.isInterruptStart = false;
            }
        }
        /// <summary>
        /// Shows a modal read-only error naming the current item's file, and disposes the dialog
        /// once the modal run returns.
        /// </summary>
        private void et()
        {
            MessageBoxDialogOK dialog1 = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR",
                "E_STR_MSGDLG_ERR_READONLY", m_item.imageFileInfoItem.imageFileInfo.FileName);
            dialog1.RunModal();
            dialog1.Dispose();
        }

        /* Method related identification of the picture box */
        private CoreGraphics.CGPoint changeBasePoint2BeforeRotate(CoreGraphics.CGPoint ptBase)
        {
            // Uses m_ImageBaseSizeOffRotateOnAspect as the extent for each flip. For example, with
            // E_ROTATE_R90 and width 400, point (100,50) becomes (300,50). The mirror cases also
            // swap X and Y: E_ROTATE_MIRROR turns (100,50) into (350,100). E_ROTATE_NONE and any
            // unlisted value return the point unchanged.
            CoreGraphics.CGPoint ptRtn = CGPoint.Empty;

            switch (m_AdjustParam.eRotate)
            {
                //  90 Clockwise rotation 
                case ERotate.E_ROTATE_R90:
                    ptRtn.X = (float)m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.X;
                    ptRtn.Y = ptBase.Y;
                    break;
                // 180 Clockwise rotation 
                case ERotate.E_ROTATE_180:
                    ptRtn.X = (float)m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.X;
                    ptRtn.Y = (float)m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.Y;
                    break;
                // 270 Clockwise rotation 
                case ERotate.E_ROTATE_L90:
                    ptRtn.X = ptBase.X;
                    ptRtn.Y = (float)m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.Y;
                    break;
                // Horizontal symmetrical rotation in addition to 90 
                case ERotate.E_ROTATE_MIRROR:
                    ptRtn.X = (float)m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.Y;
                    ptRtn.Y = ptBase.X;
                    break;
                // Horizontal symmetrical rotation in addition to 270
                case ERotate.E_ROTATE_L90_MIRROR:
                    ptRtn.X = ptBase.Y;
                    ptRtn.Y = ptBase.X;
                    break;
                // Horizontal symmetrical rotation in addition to 270 after the 90 rotation
                case ERotate.E_ROTATE_R90_L90_MIRROR:
                    ptRtn.X = ptBase.Y;
                    ptRtn.Y = (float)m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.X;
                    break;
                // Horizontal symmetrical rotation in addition to 90 after 180 rotation
                case ERotate.E_ROTATE_R180_MIRROR:
                    ptRtn.X = (float)m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.Y;
                    ptRtn.Y = (float)m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.X;
                    break;
                // non rotation
                case ERotate.E_ROTATE_NONE:
                default:
                    ptRtn = ptBase;
                    break;
            }

            return ptRtn;
        }
        /// <summary>
        /// Works against pictureBoxController.PixelSize rather than the aspect size. Only three
        /// rotation cases move the origin, and every case truncates to whole numbers. For example,
        /// with E_ROTATE_180, a 600x400 pixel size and a rect at (100,50) sized 80x80, the result
        /// is X=600-180=420 and Y=400-130=270.
        /// </summary>
        private CoreGraphics.CGRect changeBaseRect2NoRotate(CoreGraphics.CGRect rcLoupe)
        {
            CoreGraphics.CGRect rtnRect = CGRect.Empty;

            switch (m_AdjustParam.eRotate)
            {
                // Horizontal symmetrical rotation in addition to 270 after the 90 rotation
                case ERotate.E_ROTATE_R90_L90_MIRROR:
                    // Coordinates change before and after rotation
                    rtnRect.X = (int)(pictureBoxController.PixelSize.Width - rcLoupe.Bottom);
                    rtnRect.Y = (int)rcLoupe.Left;
                    break;
                // 180 Clockwise rotation 
                case ERotate.E_ROTATE_180:
                    // Coordinates change before and after rotation.
                    rtnRect.X = (int)(pictureBoxController.PixelSize.Width - rcLoupe.Right);
                    rtnRect.Y = (int)(pictureBoxController.PixelSize.Height - rcLoupe.Bottom);
                    break;
                // Horizontal symmetrical rotation in addition to 90
                case ERotate.E_ROTATE_MIRROR:
                    // Coordinates change before and after rotation.
                    rtnRect.X = (int)rcLoupe.Top;
                    rtnRect.Y = (int)(pictureBoxController.PixelSize.Height - rcLoupe.Right);
                    break;
                // non rotation
                case ERotate.E_ROTATE_NONE:
                case ERotate.E_ROTATE_R90:                  // 90 Clockwise rotation 
                case ERotate.E_ROTATE_L90:                  // 270 Clockwise rotation 
                case ERotate.E_ROTATE_L90_MIRROR:           // Horizontal symmetrical rotation in addition to 270
                case ERotate.E_ROTATE_R180_MIRROR:          // Horizontal symmetrical rotation in addition to 90 after 180 rotation
                default:
                    rtnRect.X = (int)rcLoupe.X;
                    rtnRect.Y = (int)rcLoupe.Y;
                    break;
            }
            // Width and height are copied as they are for every rotation case and are never
            // swapped, even for the quarter-turn mirror cases.
            rtnRect.Width = (int)rcLoupe.Width;
            rtnRect.Height = (int)rcLoupe.Height;

            return rtnRect;
        }
        /// <summary>
        /// fX and fY are in a bottom-up system, so Y is flipped against PixelSize.Height before the
        /// rotation mapping. The result is a square centred on that point whose side is LoupeSize
        /// divided by the loupe magnification as a fraction.
        /// </summary>
        private void setCroppingAreaFromBaseImage(nfloat fX, nfloat fY)
        {
            // Change Basepoint in accordance with rotation .
            CoreGraphics.CGPoint ptBase = new CGPoint(fX, pictureBoxController.PixelSize.Height - fY);
            // Maps the flipped point into pre-rotation base-image coordinates, which is the system
            // m_LoupeRect is kept in.
            CoreGraphics.CGPoint ptRtn = changeBasePoint2BeforeRotate(ptBase);

            // Cutting area setting .
            int iDivProportion = (int)pictureBoxController.LoupeSize;
            // The loupe step control's integer value is read as a percentage: 200 means twice the
            // size.
            float fMagnification = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue;
            // For example, with LoupeSize 200 and magnification 200 the side is 200/2=100, so the
            // origin sits 50 left of and 50 above the point.
            m_LoupeRect = new CGRect(ptRtn.X - (nfloat)(iDivProportion / (fMagnification / 100.0f) / 2.0f),
                                               ptRtn.Y - (nfloat)(iDivProportion / (fMagnification / 100.0f) / 2.0f),
                                               (nfloat)(iDivProportion / (fMagnification / 100.0f)), (nfloat)(iDivProportion / (fMagnification / 100.0f)));

            // Adjust the area.
            if (m_LoupeRect.X < 0)
            {
                // Clipping the left edge shrinks the width by the overshoot, so the right edge
                // stays where it was. For example, X=-30 and width 100 give X=0 and width 70.
                m_LoupeRect.Width += m_LoupeRect.X;
                m_LoupeRect.X = 0;
            }
            if (m_LoupeRect.Y < 0)
            {
                m_LoupeRect.Height += m_LoupeRect.Y;
                m_LoupeRect.Y = 0;
            }
            // The far edges are clamped against m_ImageBaseSizeOffRotateOnAspect, with the
            // overshoot rounded to an integer. For example, width 400, X=350 and rect width 100
            // give dCalcW=-50, so the width becomes 50.
            double dCalcW = this.m_ImageBaseSizeOffRotateOnAspect.Width - (m_LoupeRect.X + m_LoupeRect.Width);
            if (0 > dCalcW)
            {
                m_LoupeRect.Width += (int)Math.Round(dCalcW);
            }
            dCalcW = this.m_ImageBaseSizeOffRotateOnAspect.Height - (m_LoupeRect.Y + m_LoupeRect.Height);
            if (0 > dCalcW)
            {
                m_LoupeRect.Height += (int)Math.Round(dCalcW);
            }
        }
        /// <summary>
        /// Does nothing when m_AdjustParam is null. Otherwise it moves m_LoupeRect from the centred
        /// pixel-box area into full-image coordinates.
        /// </summary>
        private void setLoupeRect2AdjustParam()
        {
            if (m_AdjustParam != null)
            {
                // Starts from the original image size. When a binning size is set it is used
                // instead, with width and height swapped when the pixel box is taller than it is
                // wide.
                CoreGraphics.CGSize sizBeforeCroppingToMouse = pictureBoxController.OrgImageSize;
                //Binning
                if (m_ImageBaseSizeBinning != CoreGraphics.CGSize.Empty)
                {
                    // Switch the size if you are rotated by 90 degrees or 270 .
                    if (pictureBoxController.PixelSize.Height > pictureBoxController.PixelSize.Width)
                    {
                        sizBeforeCroppingToMouse = new CGSize(m_ImageBaseSizeBinning.Height, m_ImageBaseSizeBinning.Width);
                    }
                    else
                    {
                        sizBeforeCroppingToMouse = new CGSize(m_ImageBaseSizeBinning.Width, m_ImageBaseSizeBinning.Height);
                    }
                }

                CoreGraphics.CGSize sizPictureBoxPixel = pictureBoxController.PixelSize;
                // Half the size difference is the offset of the centred pixel area inside the
                // larger image. For example, a 6000x4000 image with a 1500x1000 pixel box gives
                // offsets 2250 and 1500.
                nfloat fW = (sizBeforeCroppingToMouse.Width - sizPictureBoxPixel.Width) / 2;
                nfloat fH = (sizBeforeCroppingToMouse.Height - sizPictureBoxPixel.Height) / 2;
                nfloat fLeft = m_LoupeRect.X;
                nfloat fTop = m_LoupeRect.Y;
                nfloat fWidth = m_LoupeRect.Width;
                nfloat fHeight = m_LoupeRect.Height;

                // At 90 or 270 degrees the offsets are swapped, so each one is added along the
                // image's own axis.
                if (pictureBoxController.uiRotateConstValue == 90 || pictureBoxController.uiRotateConstValue == 270)
                {
                    BusinessLogic.ChangeSizeWH(ref fW, ref fH);
                }
                fLeft += fW;
                fTop += fH;

                // Edges are rounded one by one, so right minus left can differ by one from the
                // rounded loupe width.
                m_AdjustParam.rcLoupeLockImagePixel.top = (int)Math.Round(fTop);
                m_AdjustParam.rcLoupeLockImagePixel.left = (int)Math.Round(fLeft);
                m_AdjustParam.rcLoupeLockImagePixel.right = (int)Math.Round(fLeft + fWidth);
                m_AdjustParam.rcLoupeLockImagePixel.bottom = (int)Math.Round(fTop + fHeight);

                // The guide only receives the unrotated rect and the shoot size in lock-on mode;
                // in other modes it is not updated here.
                if (eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
                {
                    m_GuideCtlParam.rcLoupeLock = changeBaseRect2NoRotate(m_LoupeRect);
                    m_GuideCtlParam.sizeImageShoot = new CGSize((int)Math.Round(sizPictureBoxPixel.Width), (int)Math.Round(sizPictureBoxPixel.Height));

                    m_Guide.setGuideNaviUpdate(m_GuideCtlParam);
                }
                // A rectangle outside the aspect size is only logged. The values are still copied
                // into m_rectRequest below.
                if ((m_AdjustParam.rcLoupeLockImagePixel.top < 0) ||
                        (m_AdjustParam.rcLoupeLockImagePixel.left < 0) ||
                        (m_AdjustParam.rcLoupeLockImagePixel.right > this.m_ImageBaseSizeOffRotateOnAspect.Width) ||
                        (m_AdjustParam.rcLoupeLockImagePixel.bottom > this.m_ImageBaseSizeOffRotateOnAspect.Height))
                {
                    LanveNorUtility.Log("error rectangle.");
                }

                // Expand the Rect to update to be set now.
                m_rectRequest.Y = m_AdjustParam.rcLoupeLockImagePixel.top;
                m_rectRequest.X = m_AdjustParam.rcLoupeLockImagePixel.left;
                // Width and height are derived from the rounded edges, not from m_LoupeRect, so
                // the request matches rcLoupeLockImagePixel exactly.
                m_rectRequest.Width = m_AdjustParam.rcLoupeLockImagePixel.right - m_AdjustParam.rcLoupeLockImagePixel.left;
                m_rectRequest.Height = m_AdjustParam.rcLoupeLockImagePixel.bottom - m_AdjustParam.rcLoupeLockImagePixel.top;

                // Each line logs the stored edge next to the matching rounded loupe value,
                // zero-padded to four digits, so the offset between them can be read off directly.
                LanveNorUtility.Log(@":left  [" + m_AdjustParam.rcLoupeLockImagePixel.left.ToString("0000") + "] X     [" + ((int)(Math.Round(m_LoupeRect.X))).ToString("0000") + "]");
                LanveNorUtility.Log(@":top   [" + m_AdjustParam.rcLoupeLockImagePixel.top.ToString("0000") + "] Y     [" + ((int)(Math.Round(m_LoupeRect.Y))).ToString("0000") + "]");
                LanveNorUtility.Log(@":right [" + m_AdjustParam.rcLoupeLockImagePixel.right.ToString("0000") + "] Width [" + ((int)(Math.Round(m_LoupeRect.X + m_LoupeRect.Width))).ToString("0000") + "]");
                LanveNorUtility.Log(@":bottom[" + m_AdjustParam.rcLoupeLockImagePixel.bottom.ToString("0000") + "] Height[" + ((int)(Math.Round(m_LoupeRect.Y + m_LoupeRect.Height))).ToString("0000") + "]");
            }
        }
        /// <summary>
        /// Draws the R, G and B values as three-digit numbers in a row, each in its colour over a
        /// black copy shifted by (1,1) as a shadow. X moves on by each value's measured width plus
        /// two. The font is created on the first call and reused. drawPoint is a struct, so the
        /// caller's point is not moved.
        /// </summary>
        private void drawRgbForLoupe(Graphics g, CoreGraphics.CGPoint drawPoint)
        {
            int iSpaceWidth = 2;

            if (m_fontRgb == null)
            {
                m_fontRgb = new System.Drawing.Font("Lucida Grande", 10.0f);
            }
            g.DrawString(m_colorCurrentPoint.R.ToString("000"), m_fontRgb, Brushes.Black, (float)drawPoint.X + 1, (float)drawPoint.Y + 1);
            g.DrawString(m_colorCurrentPoint.R.ToString("000"), m_fontRgb, Brushes.Red, (float)drawPoint.X, (float)drawPoint.Y);
            drawPoint.X = drawPoint.X + g.MeasureString(m_colorCurrentPoint.R.ToString("000"), m_fontRgb).Width;
            drawPoint.X += iSpaceWidth;
            g.DrawString(m_colorCurrentPoint.G.ToString("000"), m_fontRgb, Brushes.Black, (float)drawPoint.X + 1, (float)drawPoint.Y + 1);
            g.DrawString(m_colorCurrentPoint.G.ToString("000"), m_fontRgb, Brushes.Green, (float)drawPoint.X, (float)drawPoint.Y);
            drawPoint.X = drawPoint.X + g.MeasureString(m_colorCurrentPoint.G.ToString("000"), m_fontRgb).Width;
            drawPoint.X += iSpaceWidth;
            g.DrawString(m_colorCurrentPoint.B.ToString("000"), m_fontRgb, Brushes.Black, (float)drawPoint.X + 1, (float)drawPoint.Y + 1);
            g.DrawString(m_colorCurrentPoint.B.ToString("000"), m_fontRgb, Brushes.Blue, (float)drawPoint.X, (float)drawPoint.Y);
        }

        /// <summary>
        /// Returns true only in LOUP status with the base image at its display size. As a side
        /// effect it sets LoupeActive to match, so calling it also switches the loupe on or off.
        /// </summary>
        private bool checkDrawStatus()
        {
            if ((m_eRevWindowSts == E_RevWindowStatus.LOUP) && isEqualBaseImageDisplaySize())
            {
                pictureBoxController.LoupeActive = true;
                return true;
            }
            pictureBoxController.LoupeActive = false;
            return false;
        }
        /// <summary>
        /// Same size check as checkDrawStatus, but with no status condition and no change to
        /// LoupeActive.
        /// </summary>
        private bool checkDrawStatus2()
        {
            if (isEqualBaseImageDisplaySize())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Compares the pixel size scaled by the magnification, truncated to integers, with
        /// BaseImage's size, allowing one pixel of difference on each axis. For example, 1500x1000
        /// at 0.5 gives 750x500, which matches a 751x500 image. With no BaseImage the comparison is
        /// against an empty size.
        /// </summary>
        private bool isEqualBaseImageDisplaySize()
        {
            CoreGraphics.CGSize baseImageDisplaySize = CGSize.Empty;
            float mag = pictureBoxController.Magnification;
            // A magnification above 1 is treated as 1, so a zoomed-in view is compared with the
            // full pixel size.
            if (mag > 1)
            {
                mag = 1;
            }
            baseImageDisplaySize.Width = (int)(pictureBoxController.PixelSize.Width * mag);
            baseImageDisplaySize.Height = (int)(pictureBoxController.PixelSize.Height * mag);

            CoreGraphics.CGSize size = CGSize.Empty;
            if (BaseImage != null)
            {
                size = new CGSize(BaseImage.Size.Width, BaseImage.Size.Height);
            }
            if ((baseImageDisplaySize == size)
                || ((Math.Abs(baseImageDisplaySize.Width - size.Width) <= 1.0) &&
                    (Math.Abs(baseImageDisplaySize.Height - size.Height) <= 1.0)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pairs a split view with the palette controller to restore into it. As an NSObject it can
        /// be passed where Objective-C objects are expected.
        /// </summary>
        public class PaletteRestoreTarget : NSObject
        {
            public NSSplitView splitView;
            public CtmPaletteDialogController restoreTarget;

            public PaletteRestoreTarget(NSSplitView splitV, CtmPaletteDialogController restoreT)
            {
                splitView = splitV;
                restoreTarget = restoreT;
            }
        }

        public enum EReviewMode
        {
            Zoom,
            Fitin
        }

        public enum ChgDir
        {
            Change,
            Original
        }

        public enum MouseState
        {
            Enter,
            Stay
        }

        public enum DeleteState
        {
            Exist,
            NeedDelete,
            Deleted
        }

        public enum DuplicateImage
        {
            Non,
            Duplicate,
            Unique
        }

        /// <summary>
        /// Values start at 1, so zero is not a named member.
        /// </summary>
        private enum enumRotateActionType
        {
            RevWin_Right = 1,
            RevWin_Left = 2,
            MainWin_Chg = 3,
        }
        /// <summary>
        /// These fields are static, so all review windows share one pair of adjustment palettes,
        /// one guide dialog, the palette order and the show or hide flags.
        /// </summary>
        private static PaletteDialog1 m_AdjustPalette1Controller = null;
        private static PaletteDialog2 m_AdjustPalette2Controller = null;
        private static GuideDialog m_Guide = null;
        private static List<CtmPaletteDialogController> m_OrderedPalettes = null;
        /// <summary>
        /// Holds a single last-active window reference across all instances.
        /// </summary>
        private static ReviewWindowController m_lastActive = null;
        private static bool m_bShowHideAdjust = false;
        private static bool m_bShowHideGuide = false;
        private static string m_strTitlePrefix = "";
        private static bool m_bLoadedPreference = false;
    }
}
