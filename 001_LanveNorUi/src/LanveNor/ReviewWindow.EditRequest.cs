/*
 * Builds image-processing requests for a review window and hands them to the main process, which
 * produces the edited image for this window's input image, lens info and pixel rectangle. The
 * window's zoom rectangle and ratio come from the picture box and the zoom and loupe combos. The
 * main process's decision step then picks the developing designation (fit-in, zoom, original, off,
 * fixed frame). m_AdjustParam is shared state: each request sets sizes and change bits in its
 * ulFieldPresents words, a clone is sent, and then the bits are cleared so the next request
 * carries only new changes. m_QuickAdjustParam keeps a snapshot of the parameters in zoom and
 * loupe cases. Helpers cover the image size by file type, the navigator thumbnail, letterboxed
 * resizing, the loupe sampling size and mouse-down drag state.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.View;
using LanveNor.Manager.FileIOManager;

namespace LanveNor
{
    public partial class ReviewWindow : Form
    {       
        /// <summary>
        /// Main request path for resize, zoom, new-preview, loupe and ruler events. posX and posY
        /// are the zoom point, or -1 when there is none. lotate asks for a parameter snapshot when
        /// the event is turned into a new preview. The order is fixed: gate checks, then size
        /// setup, then the zoom rectangle, then decision(), then getEditImage(), then the field
        /// bits are cleared.
        /// </summary>
        private void getEditImageRequest(E_RPEventID eID, int posX, int posY, bool lotate)
        {
            bool bLineMode = false;
            bool bLotateMode = false;
            // An event ID equal to m_iRulerInLinePos is remapped to a resize before the window and
            // status checks, so those checks treat it as a resize. It also resets the main
            // decision state. If a resize or zoom is already in progress, the rectangle is later
            // recentred on the image.
            if (eID == (E_RPEventID)m_iRulerInLinePos)
            {
                bLineMode = true;
                m_mainProcess.init_decision();
                eID = E_RPEventID.E_RP_EVENT_RESIZE;
                if (m_ResizeOrZoomProcessing)
                {
                    bLotateMode = true;
                }
            }
            // When lastActiveWindowNo is nonzero and names another window, this window sends
            // nothing. A value of 0 lets every window through.
            if (m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo != 0 && m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo != m_reviewWindowNo)
            {
                return;
            }

            if (is_close)
            {
                return;
            }

            // The flag is set before the busy check, so it stays set even when the request is only
            // deferred. It drives the 32-bit garbage collection and the line-mode recentring.
            if (eID == E_RPEventID.E_RP_EVENT_RESIZE || eID == E_RPEventID.E_RP_EVENT_ZOOM)
            {
                m_ResizeOrZoomProcessing = true;
            }
            // While the previous request has not reached REQUESTPROCESS_END, nothing is sent. For
            // zoom or resize the backup parameters get fresh sizes, m_bAdjustParamBackup is set,
            // and m_AdjustParam's own sizes and change bits are updated.
            if (m_eRevWindowSts != E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
            {
                setRequestProcessEventBuckUpOnRequesting(eID);
                m_bAdjustParamBackup = true;
                setRequestProcessImageSize(ref m_AdjustParam, eID);
                return;
            }

            setRequestProcessImageSize(ref m_AdjustParam, eID);
            m_AdjustParam.usWindowID = (ushort)m_reviewWindowNo;
            LanveNorUtility.Log("request size width[" + m_AdjustParam.usWidth + "] height[" + m_AdjustParam.usHeight + "]", false);

            m_AdjustParam.eBinningSetting = m_eBinningSetting;
            m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
            m_AdjustParam.stSavedGPUCard = m_stbGPU;

            // Only in a 32-bit process (pointer size 4) does a pending resize or zoom trigger a
            // garbage collection before the request is built.
            if (System.IntPtr.Size == 4)
            {
                if (m_ResizeOrZoomProcessing == true)
                {
                    LanveNorUtility.garbageCollect();
                }
            }
            // Trim offsets are recorded from the parameters as they stand before decision() may
            // change them.
            m_TrimL = m_AdjustParam.usTrimmingLeft;
            m_TrimT = m_AdjustParam.usTrimmingTop;

            System.Drawing.RectangleF zoomRect = pictBox.getZoomRect();

            System.Drawing.Rectangle zoomRectInt = new System.Drawing.Rectangle((int)zoomRect.X, (int)zoomRect.Y, (int)zoomRect.Width, (int)zoomRect.Height);            

            // fitin_ratio is the smaller of the width and height scales that fit the rotated base
            // image into the view. For example, a 800x600 view and a 4000x2000 image give 0.2 and
            // 0.3, so 0.2 is used. fZoomRatio is then taken from the zoom combo step, or from
            // fitin_ratio in fit-in mode.
            float fZoomRatio = (float)zoomRectInt.Width / (float)ImageBaseSizeRotate.Width;
            float fitin_ratio = (float)pictBox.ViewSize.Width / (float)ImageBaseSizeRotate.Width;

            if (fitin_ratio > (float)pictBox.ViewSize.Height / (float)ImageBaseSizeRotate.Height)
            {
                fitin_ratio = (float)pictBox.ViewSize.Height / (float)ImageBaseSizeRotate.Height;
            }

            if (m_mode != EReviewMode.Fitin)
            {
              
                fZoomRatio = m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
            }
            else
            {
                fZoomRatio = fitin_ratio;
            }

            // The rectangle is never smaller than the picture box. Above 100% it is shrunk into
            // image pixels: a 800x600 box at ratio 2.0 covers 400x300 image pixels.
            if (zoomRectInt.Width < pictBox.Bounds.Width)
            {
                zoomRectInt.Width = pictBox.Bounds.Width;
            }
            if (zoomRectInt.Height < pictBox.Bounds.Height)
            {
                zoomRectInt.Height = pictBox.Bounds.Height;
            }
            m_mainProcess.m_pre_fitin_ratio = fitin_ratio;

            if (fZoomRatio > 1)
            {
                zoomRectInt.Width = (int)((zoomRectInt.Width * (1.0 / fZoomRatio)));
                zoomRectInt.Height = (int)((zoomRectInt.Height * (1.0 / fZoomRatio)));
            }
            // Zoom at a clicked point centres the rectangle on that point. Below 100% the point is
            // scaled first: posX 1000 at ratio 0.5 becomes 500, and with width 800 X becomes 500 -
            // 400 = 100.
            if (eID == E_RPEventID.E_RP_EVENT_ZOOM && posX != -1 && posY != -1)
            {
                if (fZoomRatio < 1)
                {
                    int posX2 = (int)((float)posX * fZoomRatio);
                    int posY2 = (int)((float)posY * fZoomRatio);
                    zoomRectInt.X = (posX2 - zoomRectInt.Width / 2);
                    zoomRectInt.Y = (posY2 - zoomRectInt.Height / 2);
                }
                else
                {
                    zoomRectInt.X = (posX - (zoomRectInt.Width / 2));
                    zoomRectInt.Y = (posY - (zoomRectInt.Height / 2));
                }
                m_posX = posX;
                m_posY = posY;

                m_QuickAdjustParam = m_AdjustParam.clone();

            }
            else if (eID == E_RPEventID.E_RP_EVENT_ZOOM)
            {
                // With no scroll bars the whole image fits, so the rectangle is centred on the
                // requested output size.
                if (pictBox.VScroll.Visible == false && pictBox.HScroll.Visible == false)
                {
                    zoomRectInt.X = (m_AdjustParam.usWidth / 2) - (zoomRectInt.Width / 2);
                    zoomRectInt.Y = (m_AdjustParam.usHeight / 2) - (zoomRectInt.Height / 2);
                }
                else if (pictBox.m_ZoomRatio != 0)
                {
                    // Otherwise the centre of the current view is found with the old ratio
                    // m_ZoomRatio and kept under the new ratio. Example: X 100, width 400 and old
                    // ratio 2 give centre 100 + 400/2/2 = 200; at new ratio 4, X = 200 - 200/4 =
                    // 150. The step is skipped when the old ratio is at least 1 and
                    // m_fMagnificationOfMw exceeds 1.
                    if (!(pictBox.m_ZoomRatio >= 1 && pictBox.m_fMagnificationOfMw > 1))
                    {
                        int centerSpotX = zoomRectInt.X + (int)((float)zoomRectInt.Width / pictBox.m_ZoomRatio / 2);
                        int centerSpotY = zoomRectInt.Y + (int)((float)zoomRectInt.Height / pictBox.m_ZoomRatio / 2);
                        zoomRectInt.X = centerSpotX - (int)((float)(zoomRectInt.Width / 2) / fZoomRatio);
                        zoomRectInt.Y = centerSpotY - (int)((float)(zoomRectInt.Height / 2) / fZoomRatio);

                        m_posX = (int)((float)centerSpotX / fZoomRatio);
                        m_posY = (int)((float)centerSpotY / fZoomRatio);
                    }
                }


                m_QuickAdjustParam = m_AdjustParam.clone();


            }
            else if (eID == E_RPEventID.E_RP_EVENT_NEW_PREVIEW && (m_mode == EReviewMode.Fitin))
            {
                float fFitRatio = 1.0f;
                float fZoomRatio_Suggested = 1.0f;

                // In fit-in mode getParamCallDecision supplies the rectangle and updates
                // m_AdjustParam. The ORs below then raise a fixed set of flags in ulFieldPresents3
                // so those fields go with this request.
                zoomRectInt = getParamCallDecision(ref m_AdjustParam, ref fZoomRatio_Suggested, ref fFitRatio, false);                
                m_AdjustParam.ulFieldPresents3 |= 512;
                m_AdjustParam.ulFieldPresents3 |= 1024;
                m_AdjustParam.ulFieldPresents3 |= 2048;
                m_AdjustParam.ulFieldPresents3 |= 4096;
                m_AdjustParam.ulFieldPresents3 |= 67108864;
                m_AdjustParam.ulFieldPresents3 |= 134217728;
                m_AdjustParam.ulFieldPresents3 |= 268435456;
                m_AdjustParam.ulFieldPresents3 |= 536870912;
                m_AdjustParam.ulFieldPresents3 |= 32;
            }

            // In line mode during a resize or zoom, the rectangle is recentred on the output image
            // and m_posX and m_posY are set to that centre.
            if (bLotateMode)
            {
                zoomRectInt.X = (m_AdjustParam.usWidth / 2) - (zoomRectInt.Width / 2);
                zoomRectInt.Y = (m_AdjustParam.usHeight / 2) - (zoomRectInt.Height / 2);
                
                m_posX = zoomRectInt.X + zoomRectInt.Width/2;
                m_posY = zoomRectInt.Y + zoomRectInt.Height/2;                

            }

            // When the parameters carry inner fields and any change bit is raised, they are
            // snapshotted so the quick path has the same changes.
            if (m_AdjustParam.usNumberOfFieldsInner != 0)
            {
                if (m_AdjustParam.ulFieldPresents0 != 0 || m_AdjustParam.ulFieldPresents1 != 0 || m_AdjustParam.ulFieldPresents2 != 0 || m_AdjustParam.ulFieldPresents3 != 0 || m_AdjustParam.ulFieldPresents4 != 0 || m_AdjustParam.ulFieldPresents5 != 0)
                {
                    m_QuickAdjustParam = m_AdjustParam.clone();
                }
            }

            // decision() writes the developing designation into m_AdjustParam. A sync-editing
            // result ends the request here, except in line mode, which always goes on to request
            // an image.
            if ((ushort)E_RET_CODE.RET_PROC_SYNC_EDITING == m_mainProcess.decision(eID, fZoomRatio, zoomRectInt, m_item.imageFileInfoItem.imageFileInfo,ref m_AdjustParam, false, isZoomReviewMode(), true, m_bFullResMode, btnFullres.Visible, m_mode == EReviewMode.Fitin, m_GuideCtl.eLoupeLockStatus) && !bLineMode)
            {
                return;
            }

            // A zoom designation marks the picture box as starting a zoom. Every designation other
            // than zoom and the two fixed-frame ones drops the zoom image shown so far.
            if (m_AdjustParam.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_ZOOM)
            {
                pictBox.zoomStart = true;

                if (eID == E_RPEventID.E_RP_EVENT_NEW_PREVIEW || eID == E_RPEventID.E_RP_EVENT_NEW_PREVIEW)
                {
                    m_QuickAdjustParam = m_AdjustParam.clone();
                }
            }
            else if (m_AdjustParam.uiDevelopingDesignation != (uint)E_DecisionProcessType.DECISION_FIXFRAME && m_AdjustParam.uiDevelopingDesignation != (uint)E_DecisionProcessType.DECISION_FIXFRAME_LOUPE)
            {
                pictBox.ClearZoomImage();
            }
            
            // Full-resolution mode latches: once true it stays true. Otherwise it turns on only
            // when the full-res button is visible and the designation is original.
            m_bFullResMode = m_bFullResMode ? m_bFullResMode : btnFullres.Visible && m_AdjustParam.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_ORG;

            if (m_QuickAdjustParam != null)
            {
                pictBox.isZoomLoupe = false;
            }

            // For a real event the snapshot is dropped unless the result is a zoom beyond the
            // fit-in ratio. A NONE event is sent as a new preview with is_zoomMove set.
            if (eID != E_RPEventID.E_RP_EVENT_NONE)
            {
                if (fZoomRatio <= fitin_ratio 
                    || m_AdjustParam.uiDevelopingDesignation != (uint)E_DecisionProcessType.DECISION_ZOOM)
                {
                    m_QuickAdjustParam = null;
                }
            }
            else
            {
                eID = E_RPEventID.E_RP_EVENT_NEW_PREVIEW;
                is_zoomMove = true;

                if (lotate == true)
                {
                    m_QuickAdjustParam = m_AdjustParam.clone();
                }
            }
            if (bLineMode)
            {
                eID = E_RPEventID.E_RP_EVENT_NEW_PREVIEW;

                if (lotate == true)
                {
                    m_QuickAdjustParam = m_AdjustParam.clone();
                }

            }
            // m_isMove records whether a zoom event ended as a real zoom (false) or fell back to
            // another designation (true). Other events leave it unchanged.
            if (m_AdjustParam.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_ZOOM
                && eID == (E_RPEventID.E_RP_EVENT_ZOOM))
            {
                m_isMove = false;
            }

            else if (m_AdjustParam.uiDevelopingDesignation != (uint)E_DecisionProcessType.DECISION_ZOOM
                && eID == (E_RPEventID.E_RP_EVENT_ZOOM))
            {
                m_isMove = true;
            }


            // DNG, FOVb and JPEG requests also pass FilterMode. The per-window array is indexed
            // with m_reviewWindowNo - 1, so window numbers start at 1. A clone is sent, so later
            // edits to m_AdjustParam do not reach the queued request.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG)
            {
                m_mainProcess.getEditImage(eID, m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo, m_funcProgressBarCallBack, System.IntPtr.Zero, m_funcImageEditEndCallBack,
                 m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage,
                 m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                 m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel,this
                        ,FilterMode);
            }
            else
            {
                m_mainProcess.getEditImage(eID, m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo, m_funcProgressBarCallBack, System.IntPtr.Zero, m_funcImageEditEndCallBack,
                                  m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage,
                                  m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                                  m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel, this);
            }

            // After sending, a loupe event clears only bits 0 and 1 (width and height changed).
            // Every other event clears all change words, so the next request starts with no
            // pending changes.
            if (eID == E_RPEventID.E_RP_EVENT_LOUPE)
            {
                m_AdjustParam.ulFieldPresents0 &= 0xFFFFFFFE;
                m_AdjustParam.ulFieldPresents0 &= 0xFFFFFFFD;
            }
            else
            {
                m_AdjustParam.ulFieldPresents0 = 0;
                m_AdjustParam.ulFieldPresents1 = 0;
                m_AdjustParam.ulFieldPresents2 = 0;
                m_AdjustParam.ulFieldPresents3 = 0;
                m_AdjustParam.ulFieldPresents4 = 0;
                m_AdjustParam.ulFieldPresents5 = 0;
            }
        }

        private bool isZoomReviewMode()
        {
            return (m_mode == EReviewMode.Zoom);
        }

        /// <summary>
        /// Request raised by the picker tool. eType and the ushort position are passed through to
        /// the main process instead of a zoom rectangle. Unlike getEditImageRequest, it has no busy
        /// check and does not call decision(). The designation is chosen here by file type and data
        /// format.
        /// </summary>
        private void getEditImageRequestWithPicker(E_SELF_ADJ eType, ushort usPositionX, ushort usPositionY)
        {
            if (m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo != 0 && m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo != m_reviewWindowNo)
            {
                return;
            }

            cmbSettingSetCmbTextUntitleOnly();
            setAdjustParamRectInvalid();

            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG)
            {
                setZoomAndFitInfo();
            }
            else
            {
                UInt32 uiImageFormatType = m_item.imageFileInfoItem.imageFileInfo.DataFormat;

                // This relies on the format enum values from HEIF_8BIT to FLDR_10BIT forming one
                // contiguous range; those formats take the same zoom-and-fit path as FOVb and
                // JPEG.
                if (uiImageFormatType >= (UInt32)EmImageFormatType.HEIF_8BIT
                    && uiImageFormatType <= (UInt32)EmImageFormatType.FLDR_10BIT)
                {
                    setZoomAndFitInfo();
                }
                else if (m_bFullResMode)
                {
                    m_AdjustParam.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_ORG;
                }
                else
                {
                    m_AdjustParam.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_OFF;
                }
            }

            System.Drawing.Size dispSize = System.Drawing.Size.Empty;
            dispSize = CalcuImageSize(ImageBaseSizeRotate.Width, ImageBaseSizeRotate.Height);

            // Outside zoom, the display size is written only when it differs, and each change
            // raises its own bit (0x1 width, 0x2 height), so an unchanged size sends no change.
            if (m_AdjustParam.uiDevelopingDesignation != (uint)E_DecisionProcessType.DECISION_ZOOM)
            {
                if (m_AdjustParam.usWidth != (ushort)dispSize.Width)
                {
                    m_AdjustParam.ulFieldPresents0 |= 0x00000001;
                    m_AdjustParam.usWidth = (ushort)dispSize.Width;
                }

                if (m_AdjustParam.usHeight != (ushort)dispSize.Height)
                {
                    m_AdjustParam.ulFieldPresents0 |= 0x00000002;
                    m_AdjustParam.usHeight = (ushort)dispSize.Height;
                }
            }

            // Outside zoom, the zoom rectangles are set inverted (left and top at their maximum,
            // right and bottom at zero), and both parts of the display ratio are set to
            // int.MaxValue.
            if (m_AdjustParam.uiDevelopingDesignation != (uint)E_DecisionProcessType.DECISION_ZOOM)
            {
                m_AdjustParam.usZoomDisplayLeft = ushort.MaxValue;
                m_AdjustParam.usZoomDisplayRight = 0;
                m_AdjustParam.usZoomDisplayTop = ushort.MaxValue;
                m_AdjustParam.usZoomDisplayBottom = 0;
                m_AdjustParam.usZoomLeft = ushort.MaxValue;
                m_AdjustParam.usZoomRight = 0;
                m_AdjustParam.usZoomTop = ushort.MaxValue;
                m_AdjustParam.usZoomBottom = 0;
                m_AdjustParam.srDisplayRatio.slDen = int.MaxValue;
                m_AdjustParam.srDisplayRatio.slNum = int.MaxValue;
            }

            m_AdjustParam.usWindowID = (ushort)m_reviewWindowNo;

            m_AdjustParam.eBinningSetting = m_eBinningSetting;
            m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
            m_AdjustParam.stSavedGPUCard = m_stbGPU;

            m_mainProcess.getEditImage(m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo, m_funcProgressBarCallBack, m_funcImageEditEndCallBack,
                                       m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage,
                                       m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                                       m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel, eType, usPositionX, usPositionY);
            m_AdjustParam.ulFieldPresents0 = 0;
            m_AdjustParam.ulFieldPresents1 = 0;
            m_AdjustParam.ulFieldPresents2 = 0;
            m_AdjustParam.ulFieldPresents3 = 0;
            m_AdjustParam.ulFieldPresents4 = 0;
            m_AdjustParam.ulFieldPresents5 = 0;
        }

        /// <summary>
        /// For a non-zoom designation, a clone sized to the display runs through decision_A at the
        /// fit-in ratio, and only its designation is copied back. For zoom, a dragged view
        /// recomputes the rectangle as in getEditImageRequest and updates m_AdjustParam through
        /// decision_B. Either zoom case then snapshots the parameters.
        /// </summary>
        private void setZoomAndFitInfo()
        {
            if (m_AdjustParam.uiDevelopingDesignation != (uint)E_DecisionProcessType.DECISION_ZOOM)
            {
                float fitin_ratio = (float)pictBox.ViewSize.Width / (float)ImageBaseSizeRotate.Width;

                if (fitin_ratio > (float)pictBox.ViewSize.Height / (float)ImageBaseSizeRotate.Height)
                {
                    fitin_ratio = (float)pictBox.ViewSize.Height / (float)ImageBaseSizeRotate.Height;
                }

                System.Drawing.Size dispSize = System.Drawing.Size.Empty;
                ClassAdjustmentParameters AdjustParam = m_AdjustParam.clone();
                dispSize = CalcuImageSize(ImageBaseSizeRotate.Width, ImageBaseSizeRotate.Height);
                AdjustParam.usWidth = (ushort)dispSize.Width;
                AdjustParam.usHeight = (ushort)dispSize.Height;

                m_mainProcess.decision_A(fitin_ratio, m_item.imageFileInfoItem.imageFileInfo, ref AdjustParam, false, isZoomReviewMode(), false);

                m_AdjustParam.uiDevelopingDesignation = AdjustParam.uiDevelopingDesignation;
            }
            else
            {
                if (m_bRequestDragged)
                {   
                    System.Drawing.RectangleF zoomRect = pictBox.getZoomRect();

                    System.Drawing.Rectangle zoomRectInt = new System.Drawing.Rectangle((int)zoomRect.X, (int)zoomRect.Y, (int)zoomRect.Width, (int)zoomRect.Height);

                    float fZoomRatio = m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];

                    if (zoomRectInt.Width < pictBox.Bounds.Width)
                    {
                        zoomRectInt.Width = pictBox.Bounds.Width;
                    }
                    if (zoomRectInt.Height < pictBox.Bounds.Height)
                    {
                        zoomRectInt.Height = pictBox.Bounds.Height;
                    }
                    if (fZoomRatio > 1)
                    {
                        zoomRectInt.Width = (int)((zoomRectInt.Width * (1.0 / fZoomRatio)));
                        zoomRectInt.Height = (int)((zoomRectInt.Height * (1.0 / fZoomRatio)));
                    }

                    m_mainProcess.decision_B(fZoomRatio, zoomRectInt, ref m_AdjustParam, false, false);
                }

                m_QuickAdjustParam = m_AdjustParam.clone();
            }
        }

        /// <summary>
        /// First request for a newly opened window. It resets the undo/redo buffer, saves the
        /// current parameters as the old ones, marks the first request done and clears pending
        /// request info before deciding. The decision runs on the clone tmp, and only its
        /// designation is copied back into m_AdjustParam.
        /// </summary>
        private void getEditImageRequestFirst(short ssEProcessMode)
        {
            System.Console.WriteLine(System.DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start getEditImageRequestFirst");

            ClassAdjustmentParameters ViewParam = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsAutoAdjustmentParameters;

            setRequestProcessImageSize(ref m_AdjustParam, E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW);
            m_AdjustParam.usWindowID = (ushort)m_reviewWindowNo;
            m_mainProcess.clearUndoRedoBuffer(m_reviewWindowNo - 1);
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsOldAdjustmentParameters = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsAdjustmentParameters.clone();
            m_FirstRequestDone = true;
            m_mainProcess.delRequestProcessExecuteInfo();
            m_AdjustParam.eBinningSetting = m_eBinningSetting;
            m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
            m_AdjustParam.stSavedGPUCard = m_stbGPU;
            ClassAdjustmentParameters tmp = m_AdjustParam.clone();

            System.Drawing.Rectangle revParam = getCroppingAreaFromBaseImage();

            // The ratio comes from the crop width over the base width. The rectangle keeps the
            // crop's X and Y but takes the picture box size, e.g. a 2000-wide crop of a 4000-wide
            // image gives ratio 0.5.
            float fZoomRatio = (float)revParam.Width / (float)ImageBaseSizeRotate.Width;

            revParam.Width = pictBox.Bounds.Width;
            revParam.Height = pictBox.Bounds.Height;

            m_mainProcess.decision(E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW, fZoomRatio, revParam, m_item.imageFileInfoItem.imageFileInfo, ref tmp, true,isZoomReviewMode(), true, m_bFullResMode, btnFullres.Visible, m_mode == EReviewMode.Fitin, m_GuideCtl.eLoupeLockStatus);

            ClassAdjustmentParameters Param = tmp;
            
            m_bFullResMode = m_bFullResMode ? m_bFullResMode : btnFullres.Visible && Param.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_ORG;
            m_AdjustParam.uiDevelopingDesignation = Param.uiDevelopingDesignation;
            // Unlike later requests, no input image handle is passed, and the auto-adjustment
            // parameters go by reference as ViewParam.
            m_mainProcess.getEditImage(E_RPEventID.E_RP_EVENT_NEW_REV_WINDOW, Param, m_item.imageFileInfoItem.imageFileInfo, m_funcProgressBarCallBack, System.IntPtr.Zero, m_funcImageEditEndCallBack, System.IntPtr.Zero,
                                       m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                                       m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel,
                                       m_MultiCtrlMid.FilterMode, ref ViewParam, this);

            m_AdjustParam.ulFieldPresents0 = 0;
            m_AdjustParam.ulFieldPresents1 = 0;
            m_AdjustParam.ulFieldPresents2 = 0;
            m_AdjustParam.ulFieldPresents3 = 0;
            m_AdjustParam.ulFieldPresents4 = 0;
            m_AdjustParam.ulFieldPresents5 = 0;
        }

        /// <summary>
        /// Returns the image size by file type. A type that none of the branches matches returns
        /// Size.Empty (0 by 0). JPEG size is read from the file on disk, and TIFF size from its
        /// width and height tags.
        /// </summary>
        public System.Drawing.Size getRevImageSize()
        {
            System.Drawing.Size ImageSize = System.Drawing.Size.Empty;

            if (imageFileInfo.FileType == EmFileType.FOVb || imageFileInfo.FileType == EmFileType.FOVi ||
                imageFileInfo.FileType == EmFileType.DNG)
            {
                ImageSize = new System.Drawing.Size((int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns);
            }
            else if (imageFileInfo.FileType == EmFileType.JPEG)
            {
                FileIOJpgInfo jpgInfo = new FileIOJpgInfo();
                ImageSize = jpgInfo.getJpegImageSize(m_item.FileName);
            }
            else if (imageFileInfo.FileType == EmFileType.TIFF)
            {
                UInt16 width = 0;
                UInt16 height = 0;
                imageFileInfo.getTagValue(EmTagID.TAG_IMAGEWIDTH, ref width);
                imageFileInfo.getTagValue(EmTagID.TAG_IMAGEHEIGHT, ref height);
                ImageSize.Width = (int)width;
                ImageSize.Height = (int)height;
            }
            else if (imageFileInfo.FileType == EmFileType.FOVb || imageFileInfo.FileType == EmFileType.JPEG)
            {           
                long[] lTmp = new long[2];
                imageFileInfo.getTagValue(m_mainProcess.getTagIDDefaultCropSize(imageFileInfo), ref lTmp);

                ImageSize.Width = (ushort)lTmp[0];
                ImageSize.Height = (ushort)lTmp[1];
            }
            return ImageSize;
        }

        /// <summary>
        /// Reads the thumbnail in monochrome when the process mode is mono, otherwise in colour.
        /// img starts null and is filled by readThumbnail.
        /// </summary>
        public System.Drawing.Image getNaviImage()
        {
            System.Drawing.Image img = null;
            FileIOManager fileIOManager = new FileIOManager();

            fileIOManager.readThumbnail(imageFileInfo.FileName, (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO) ? EmColor.MONOCHROME : EmColor.COLOR, ref img, imageFileInfo);

            return img;
        }

        /// <summary>
        /// Scales to the form's width for landscape or square images and to its height for portrait
        /// ones, keeping the aspect. For example, 4000x3000 with a 1000-wide form gives ratio 0.25
        /// and 1000x750.
        /// </summary>
        public System.Drawing.Image createResizeImage(System.Drawing.Image img)
        {
            float fResizeratio = 0;

            if (img.Height <= img.Width)
            {
                fResizeratio = (float)Size.Width / (float)img.Width;
            }
            else
            {
                fResizeratio = (float)Size.Height / (float)img.Height;
            }

            return (doCreateImage(img, (int)(img.Width * fResizeratio), (int)(img.Height * fResizeratio)));
        }

        /// <summary>
        /// Draws img letterboxed into a new w by h bitmap on white, centred, with nearest-neighbour
        /// scaling. For example, 400x200 into 300x300 uses ratio 0.75, giving 300x150 at y 75. The
        /// caller owns the returned bitmap.
        /// </summary>
        private System.Drawing.Image doCreateImage(System.Drawing.Image img, int w, int h)
        {
            System.Drawing.Bitmap b = new System.Drawing.Bitmap(w, h);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);

            g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), 0, 0, w, h);

            float ratio = (float)w / (float)img.Width;
            float ratioH = (float)h / (float)img.Height;
            float ratio2 = Math.Min(ratio, ratioH);
            ratio = img.Width * ratio2;
            ratioH = img.Height * ratio2;

            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            g.DrawImage(img, (w - ratio) / 2, (h - ratioH) / 2, ratio, ratioH);
            g.Dispose();

            return b;
        }

        /// <summary>
        /// Only zoom and resize events refresh the backup sizes; other deferred events leave the
        /// backup untouched.
        /// </summary>
        private void setRequestProcessEventBuckUpOnRequesting(E_RPEventID eId)
        {
            if (eId == E_RPEventID.E_RP_EVENT_ZOOM || eId == E_RPEventID.E_RP_EVENT_RESIZE)
            {
                setRequestProcessImageSize(ref m_AdjustParamBackup, eId);
            }
        }

        /// <summary>
        /// A loupe event or an active loupe lock saves an ORG or OFF designation in
        /// uiDevelopingDesignationPre. The request switches to a fixed-frame size only when the
        /// cursor is in the image with the loupe on, or the lock is active; otherwise a loupe event
        /// changes no size. Other events clear the loupe-lock rectangle to -1 and set the display
        /// size.
        /// </summary>
        private void setRequestProcessImageSize(ref ClassAdjustmentParameters param, E_RPEventID eId)
        {
            if (eId == E_RPEventID.E_RP_EVENT_LOUPE || m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
            {
                if (param.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_ORG || param.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_OFF)
                {
                    uiDevelopingDesignationPre = param.uiDevelopingDesignation;
                }
                // && binds tighter than ||, so this reads (cursor in image and loupe on) or lock
                // active.
                if (m_mouseSts == MouseState.EnterImage && ELoupeMode.E_LOUPE_MODE_ON == m_loupe
                    || m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                {
                    if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                    {
                        param.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_FIXFRAME_LOUPE;
                    }
                    else
                    {
                        param.uiDevelopingDesignation = (uint)E_DecisionProcessType.DECISION_FIXFRAME;
                    }
                    param.ulFieldPresents0 |= 0x00000001;
                    param.ulFieldPresents0 |= 0x00000002;
                    // Both sides take DNG_FRAME_FIX_PREVIEW_WIDTH, giving a square request, and
                    // both size bits are raised even when the size is unchanged.
                    param.usWidth = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;
                    param.usHeight = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;
                    return;
                }
            }
            else
            {
                param.rcLoupeLockImagePixel.top = -1;
                param.rcLoupeLockImagePixel.left = -1;
                param.rcLoupeLockImagePixel.right = -1;
                param.rcLoupeLockImagePixel.bottom = -1;


                System.Drawing.Size dispSize = System.Drawing.Size.Empty;
                dispSize = CalcuImageSize(ImageBaseSizeRotate.Width, ImageBaseSizeRotate.Height);

                if (param.usWidth != (ushort)dispSize.Width)
                {
                    param.ulFieldPresents0 |= 0x00000001;
                    param.usWidth = (ushort)dispSize.Width;
                }

                if (param.usHeight != (ushort)dispSize.Height)
                {
                    param.ulFieldPresents0 |= 0x00000002;
                    param.usHeight = (ushort)dispSize.Height;
                }
            }
        }

        public Color colorCurrentPoint
        {
            get
            {
                return m_colorCurrentPoint;
            }
        }

        /// <summary>
        /// Maps the loupe magnification step to a sampling square size: 100 gives 9, 200 gives 5,
        /// 300 to 500 give 3, and 600, 800 or any other value give 1, so higher magnification
        /// samples fewer pixels.
        /// </summary>
        private int LoupeSamplingRect
        {
            get
            {
                switch (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex])
                {
                    case 100:
                        return 9;
                    case 200:
                        return 5;
                    case 300:
                    case 400:
                    case 500:
                        return 3;
                    case 600:
                    case 700:
                    case 800:
                        return 1;
                    default:
                        return 1;
                }
            }
        }

        /// <summary>
        /// Scales a drag distance to 90%, e.g. a move of 20 becomes 18.
        /// </summary>
        private double fixMouseMove(double panelSize, double pictBoxSize, double move)
        {
            double decel = 0.9;

            return move * decel;
        }

        /// <summary>
        /// Always records the pressed button, but records the drag start only when the press is
        /// inside the picture area. A left press starts a drag unless the loupe lock is active, and
        /// sets the origin only when the cursor is over the image. Other buttons change no drag
        /// state.
        /// </summary>
        private void pictBox_MouseDownFunc(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DraggingButton = e.Button;

            if (checkPictBoxArea(e.X, e.Y))
            {
                DraggingOldPos = e.Location;
            }

            switch(DraggingButton)
            {
                case System.Windows.Forms.MouseButtons.Left:

                    if(m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                    {
                        IsDragging = true;
                    }
                    
                    if(m_mouseSts == MouseState.EnterImage && m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                    {
                        OriginX = e.X;
                        OriginY = e.Y;
                    }

                    getCursorEachstate();

                    break;
            }
        }
    }
}
