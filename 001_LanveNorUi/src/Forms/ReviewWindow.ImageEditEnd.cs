/*
 * Applies the result of an image-development request to one review window. The callback receives
 * the developed bitmap, the native input buffers and the parameters that produced them, then
 * updates the stored per-window pointers, the base, zoom or loupe image, and the adjustment
 * palettes. Status 36 takes a short path that stores pointers and, for preview designations,
 * rescales the base image; statuses 0 and 12 take the full path, chosen by the request's
 * developing designation; any other status shows an error dialog. UI work goes through
 * UIApplication.InvokeOnMainThread, which waits for the delegate to finish, so values assigned
 * inside those blocks can be read right after them. When m_bAdjustParamBackup is set, backed-up
 * parameters are merged and a new development is ordered with this same method as its completion
 * callback.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using Common_MAUI;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using ImageProcessingManager_MAUI;
using LanveNor.Ui.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Common;
using LanveNor.Common.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager;
using LanveNor.Ui.Utilities;
using System.Linq.Expressions;
using System.CodeDom;
using Foundation;
using UIKit;
using System.Net.Mail;
using LanveNor.Main.MainProcess;
using static System.Collections.Specialized.BitVector32;
using System.Security.Cryptography;
using LanveNor.Ui.Control;
using LanveNor.Ui.Platforms.MacCatalyst;
using System.Threading;
using CoreGraphics;

namespace LanveNor.Ui.Forms
{
    // ReviewWindow.xaml 的交互逻辑
    public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        /// <summary>
        /// Completion callback for a development request; it is also passed as funcImageEditEndPtr
        /// to setOrDerParamFirstRetry further down. cpInputImage, cpLensInfo and cpCamFile are
        /// native pointers stored into reviewWindowInfoItemArray[ManageNumber - 1], so ManageNumber
        /// is used as a one-based slot number throughout. bmOutputImage is the developed bitmap and
        /// may be null. param carries the adjustment parameters, the auto parameters, the file info
        /// and the picker mode of the request that finished.
        /// </summary>
        public void ImageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, SKBitmap bmOutputImage, stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus, FuncImagePram param)
        {
            // The null-conditional operators let this log line print an empty size instead of
            // throwing when no bitmap was produced.
            MAUIUtility.WriteLine($"# bmOutputImage = [{bmOutputImage?.Width} x {bmOutputImage?.Height}], m_cancelValue = {m_cancelValue}, IsDisplayLoupe = {IsDisplayLoupe}", "ImageEditEndCallBack");
            // A null m_delegate is treated as the window being gone. The bitmap handed in is
            // disposed and nothing else is touched. This check runs before the try, so none of the
            // follow-up requests in the finally block run.
            if (m_delegate == null)
            {
                if (bmOutputImage != null)
                {
                    bmOutputImage.Dispose();
                    bmOutputImage = null;
                }
                LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
                return;
            }
            // Only statuses 0, 12 and 36 go on. Any other code is mapped to a message id and shown
            // as an error dialog that names the file. Because this return is also outside the try,
            // the running flag, m_cancelValue and the finally follow-ups are left as they were.
            if (returnStatus != 0
                && returnStatus != 12
                && returnStatus != 36)
            {
                E_ErrMsgID eErrMsgID = Utility.chgErrMsgId(returnStatus);

                UIApplication.SharedApplication.InvokeOnMainThread(delegate
                {
                    ErrDialog.showErrDialog(eErrMsgID, "[" + m_item.FileName + "]", this);
                });
                return;
            }
            try
            {
                // bUpdateLoupe records that the output went to the loupe rather than to the base
                // image. The main-thread block then rebuilds only the loupe, and the palette
                // refresh is skipped.
                bool bUpdateLoupe = false;
                // Cleared again in the finally block, so the early returns inside the try also
                // clear it.
                isRinningImageEditEndCallback = true;
                LanveNorUtility.Log("Start", false);
                // A window whose preview failed (PREVIEW_NG) moves to IMAGE_EDIT_END_CALLBACK.
                // Both branches below then promote that state to CONTROLLER_RUNNING; other states
                // are left as they are.
                if (m_eRevWindowSts == E_RevWindowStatus.PREVIEW_NG)
                    m_eRevWindowSts = E_RevWindowStatus.IMAGE_EDIT_END_CALLBACK;
                LanveNorUtility.Log(m_eRevWindowSts + "", false);

                // m_cancelValue holds iApp2DllNormalID while the result is applied. It is reset to
                // 0 only at the normal end of the try, so the early returns inside it leave the
                // value set.
                m_cancelValue = (int)m_MP.iApp2DllNormalID;

                // Status 36 path: the native buffers are recorded for later requests, but
                // bmOutputImage is never placed on screen here.
                if (returnStatus == 36)
                {
                    // The input image and pixel rectangle are always replaced. Lens info, cam file
                    // and unique id overwrite the stored pointer only when they are non-zero, so
                    // an earlier value survives a call that passes zero for it.
                    m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage = cpInputImage;
                    if (cpLensInfo != IntPtr.Zero)
                    {
                        m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo = cpLensInfo;

                    }
                    m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel = rcInputImagePixel;
                    if (cpCamFile != IntPtr.Zero)
                    {
                        m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpCamFile = cpCamFile;
                    }
                    if (param.clsAdjustmentParameters.pImageUniqueID != IntPtr.Zero)
                    {
                        m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                    }
                    // Read here to decide, in the backup pass below, whether the backed-up
                    // parameters must be fetched again for MONO or BW.
                    EmFilterMode eTempFilter = rvToolController.FilterMode;

                    // Normal pass (no backup pending). returnStatus is set to 0, and the finally
                    // block's delegate, which captures this variable, reads the changed value.
                    if (m_bAdjustParamBackup == false)
                    {
                        returnStatus = 0;
                        // The if guards only the lock statement. For the four preview
                        // designations, the current base image is rescaled to
                        // m_AdjustParam.usWidth by usHeight with SKFilterQuality.None. For
                        // example, a 6000x4000 base with a 1500x1000 request becomes 1500x1000.
                        // Other designations leave m_baseImage as it is.
                        if (param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_NONE  // preview request
                        || param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_EXIST // preview request (skip the setting of adjust param)
                        || param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_EXIST_ON_LOCK // preview request (skip the setting of adjust param with loupe lock)
                        || param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_EXIST_ON_MOVE) // preview request (skip the setting of adjust param with loupe move)
                        lock (Utility.m_CritSecBaseImage)
                        {
                            // Replace-then-dispose order: the new image is built and assigned
                            // first, then the old image and both intermediate bitmaps are
                            // disposed. All of this happens while m_CritSecBaseImage is held, so
                            // other holders of that lock never see m_baseImage pointing at a
                            // disposed image.
                            SKImage backup = m_baseImage;

                            SKBitmap bmInput1 = SKBitmap.FromImage(m_baseImage);
                            SKBitmap bmResized = bmInput1.Resize(new SKImageInfo((int)m_AdjustParam.usWidth, (int)m_AdjustParam.usHeight), SKFilterQuality.None);
                            m_baseImage = SKImage.FromBitmap(bmResized);

                            if (backup != null)
                            {
                                backup.Dispose();
                                backup = null;
                            }
                            if (bmInput1 != null)
                            {
                                bmInput1.Dispose();
                                bmInput1 = null;
                            }
                            if (bmResized != null)
                            {
                                bmResized.Dispose();
                                bmResized = null;
                            }
                        }

                        // Sets the progress bar to 100. If no reset timer is pending, it schedules
                        // a one-shot 0.5 second timer that calls resetProgressBar with the
                        // platform view captured here. While the image-save dialog is shown, the
                        // bar is reset at once instead. Full-resolution status is refreshed unless
                        // the full-resolution dialog is in its interrupt-start state, which the
                        // finally block handles.
                        UIApplication.SharedApplication.InvokeOnMainThread(delegate
                        {
                            LanveNorUtility.Log("!!! try setProgressValue(100)", false);
                            setProgressValue(100, param);
                            LanveNorUtility.Log("!!! complete setProgressValue(100)", false);
                            NSObject nsobj = this.Handler?.PlatformView as NSObject;
                            if (m_ResetProgresBarTimer == null)
                            {
                                m_ResetProgresBarTimer = NSTimer.CreateScheduledTimer(0.5, (a) =>
                                {
                                    resetProgressBar(nsobj);
                                });
                            }
                            if (m_MP.isImageSaveDialogDisplayed())
                            {
                                resetProgressBar(nsobj);
                            }
                            if (m_dialogFullResCtrl == null || !m_dialogFullResCtrl.isInterruptStart)
                            {
                                UpdateFullResStatus();
                            }
                        });
                        // A queued first-retry dialog request (anything other than RP_DLG_NONE) is
                        // issued now that this development has finished.
                        if (m_MP.eRpFirstRetryDlgOrder != E_RPEventID.RP_DLG_NONE)
                        {
                            m_MP.getRequestProcessExecuteDlgFirstRetry(m_MP.eRpFirstRetryDlgOrder);
                        }
                    }
                    if (m_eRevWindowSts == E_RevWindowStatus.IMAGE_EDIT_END_CALLBACK)
                        m_eRevWindowSts = E_RevWindowStatus.CONTROLLER_RUNNING;
                    // Backup pass. The parameters saved before this development are merged back
                    // and a new development is ordered, in this order: fetch again for MONO/BW,
                    // Synthesize, copy trimming, binning and GPU settings, order the retry if any
                    // field-present mask is set, apply values, clear the flag, re-enable tools.
                    if (m_bAdjustParamBackup)
                    {
                        LanveNorUtility.Log("First retry Start.", false);
                        // Each of the six field-present masks is logged as eight hex digits; for
                        // example, a mask of 4 prints 0x00000004.
                        LanveNorUtility.Log("Buckup.FieldPresents0 : 0x" + m_AdjustParamBackup.ulFieldPresents0.ToString("X8"), false);
                        LanveNorUtility.Log("Buckup.FieldPresents1 : 0x" + m_AdjustParamBackup.ulFieldPresents1.ToString("X8"), false);
                        LanveNorUtility.Log("Buckup.FieldPresents2 : 0x" + m_AdjustParamBackup.ulFieldPresents2.ToString("X8"), false);
                        LanveNorUtility.Log("Buckup.FieldPresents3 : 0x" + m_AdjustParamBackup.ulFieldPresents3.ToString("X8"), false);
                        LanveNorUtility.Log("Buckup.FieldPresents4 : 0x" + m_AdjustParamBackup.ulFieldPresents4.ToString("X8"), false);
                        LanveNorUtility.Log("Buckup.FieldPresents5 : 0x" + m_AdjustParamBackup.ulFieldPresents5.ToString("X8"), false);
                        // In MONO or BW mode, the backup is rebuilt by getAdjustmentParameters
                        // from the toolbar's current filter mode and selected name. Those are read
                        // on the main thread, and because InvokeOnMainThread waits, tmpFilterMode
                        // and tmpSelectName already hold the toolbar values when
                        // getAdjustmentParameters runs.
                        if (eTempFilter == EmFilterMode.MONO || eTempFilter == EmFilterMode.BW)
                        {
                            AdjustmentParametersIF clsAdjustmentParam = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
                            clsAdjustmentParam.eColorSec = m_eColorSection;
                            clsAdjustmentParam.eMonoSec = m_eMonoSection;
                            EmFilterMode tmpFilterMode = EmFilterMode.MONO;
                            string tmpSelectName = null;
                            UIApplication.SharedApplication.InvokeOnMainThread(delegate
                            {
                                tmpFilterMode = this.rvToolController.FilterMode;
                                tmpSelectName = this.rvToolController.SelectedName;
                            });
                            m_MP.getAdjustmentParameters(tmpFilterMode, ManageNumber, tmpSelectName, clsAdjustmentParam, ref m_AdjustParamBackup);
                            // The temporary AdjustmentParametersIF is disposed right after use. If
                            // the fetched backup has no size (both 0), it takes width and height
                            // from the request that just finished; for example, 0x0 becomes the
                            // request's 1500x1000.
                            clsAdjustmentParam.Dispose();
                            if (m_AdjustParamBackup.usHeight == 0 && m_AdjustParamBackup.usWidth == 0)
                            {
                                m_AdjustParamBackup.usWidth = param.clsAdjustmentParameters.usWidth;
                                m_AdjustParamBackup.usHeight = param.clsAdjustmentParameters.usHeight;
                            }
                        }
                        // Synthesize merges the backup into m_AdjustParam. The trimming edges are
                        // then copied from the backup explicitly, and binning and GPU settings are
                        // taken from the window's own fields.
                        m_AdjustParam.Synthesize(m_AdjustParamBackup);

                        m_AdjustParam.usTrimmingBottom = m_AdjustParamBackup.usTrimmingBottom;
                        m_AdjustParam.usTrimmingLeft = m_AdjustParamBackup.usTrimmingLeft;
                        m_AdjustParam.usTrimmingTop = m_AdjustParamBackup.usTrimmingTop;
                        m_AdjustParam.usTrimmingRight = m_AdjustParamBackup.usTrimmingRight;
                        m_AdjustParam.eBinningSetting = m_eBinningSetting;
                        m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
                        m_AdjustParam.stSavedGPUCard = m_stGPU;

                        // _AdjustParamForUpdateLock stays null and is passed as the update-lock
                        // argument. The retry is ordered only when at least one of the six masks
                        // is non-zero; if all are zero, nothing is flagged to re-apply.
                        ClassAdjustmentParameters _AdjustParamForUpdateLock = null;
                        if (m_AdjustParam.ulFieldPresents0 != 0 || m_AdjustParam.ulFieldPresents1 != 0 ||
                            m_AdjustParam.ulFieldPresents2 != 0 || m_AdjustParam.ulFieldPresents3 != 0 ||
                            m_AdjustParam.ulFieldPresents4 != 0 || m_AdjustParam.ulFieldPresents5 != 0)
                        {
                            // Passes m_AdjustParam.clone(), this window's GCHandle, the progress
                            // callback and this same method as the completion callback. When that
                            // development ends, this method therefore runs again; by then
                            // m_bAdjustParamBackup has been cleared at the end of this block. The
                            // input image, lens info and pixel rectangle stored in slot
                            // ManageNumber - 1 are reused, and COLOR is passed as the filter mode.
                            m_MP.setOrDerParamFirstRetry(m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo,
                                                      new funcPtrPercentage(ProgressBarCallBack), (IntPtr)_gchSelf,
                                                      new funcImageEditEndPtr(ImageEditEndCallBack), m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage,
                                                      m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo, m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel,
                                                      EmFilterMode.COLOR, _AdjustParamForUpdateLock, this);
                        }
                        // setAjustmentValue runs for slot ManageNumber - 1 whether or not a retry
                        // was ordered.
                        m_MP.setAjustmentValue(ManageNumber - 1);

                        LanveNorUtility.Log("AdjustParam.FieldPresents0 : 0x" + m_AdjustParam.ulFieldPresents0.ToString("X8"), false);
                        LanveNorUtility.Log("AdjustParam.FieldPresents1 : 0x" + m_AdjustParam.ulFieldPresents1.ToString("X8"), false);
                        LanveNorUtility.Log("AdjustParam.FieldPresents2 : 0x" + m_AdjustParam.ulFieldPresents2.ToString("X8"), false);
                        LanveNorUtility.Log("AdjustParam.FieldPresents3 : 0x" + m_AdjustParam.ulFieldPresents3.ToString("X8"), false);
                        LanveNorUtility.Log("AdjustParam.FieldPresents4 : 0x" + m_AdjustParam.ulFieldPresents4.ToString("X8"), false);
                        LanveNorUtility.Log("AdjustParam.FieldPresents5 : 0x" + m_AdjustParam.ulFieldPresents5.ToString("X8"), false);
                        // Clearing the flag ends the backup pass, so the next completion takes the
                        // normal path.
                        m_bAdjustParamBackup = false;

                        UIApplication.SharedApplication.InvokeOnMainThread(delegate
                        {
                            updateRvToolsEnable(true);
                        });
                    }

                    // The backup object is disposed and nulled after either pass. A backup pass
                    // therefore uses up its backup, and a later pass needs a new one.
                    if (m_AdjustParamBackup != null)
                    {
                        m_AdjustParamBackup.Dispose();
                        m_AdjustParamBackup = null;
                    }
                }
                else
                {
                    // Status 0 or 12 with no output bitmap. Progress is set to 0, then cancelFunc
                    // runs for PHOTOPRO_ID_EXECUTE, each in its own synchronous main-thread call
                    // and in that order. The window is then forced to CONTROLLER_RUNNING. This
                    // return runs the finally block but skips resetting m_cancelValue.
                    if (bmOutputImage == null)
                    {
                        // If already disposed by UI thread.
                        if (m_delegate == null)
                        {
                            if (bmOutputImage != null)
                            {
                                bmOutputImage.Dispose();
                                bmOutputImage = null;
                            }
                            LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
                            return;
                        }
                        UIApplication.SharedApplication.InvokeOnMainThread(delegate
                        {
                            LanveNorUtility.Log("!!! try setProgressValue(0)", false);
                            setProgressValue(0);
                            LanveNorUtility.Log("!!! complete setProgressValue(0)", false);
                        });

                        UIApplication.SharedApplication.InvokeOnMainThread(delegate
                        {
                            cancelFunc(E_AppCtrlID.PHOTOPRO_ID_EXECUTE);
                        });
                        if (m_eRevWindowSts != E_RevWindowStatus.CONTROLLER_RUNNING)
                            m_eRevWindowSts = E_RevWindowStatus.CONTROLLER_RUNNING;
                        return;
                    }
                    // Update ReviewWindow's members (set to the Windows members which called for ONLY setAjustmentValue())
                    {
                        // The native pointers and offsets from the finished request are copied
                        // into m_AdjustParam, so later setAjustmentValue calls refer to the
                        // buffers of the current result. Only the pointer values are assigned
                        // here.
                        m_AdjustParam.pLensProfileData = cpLensInfo; // It can be changed by the setting of distortion param from Camera
                        m_AdjustParam.pImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                        m_AdjustParam.pCamfileData = param.clsAdjustmentParameters.pCamfileData;
                        m_AdjustParam.pToneCurveEditorPointsColor = param.clsAdjustmentParameters.pToneCurveEditorPointsColor;
                        m_AdjustParam.pToneCurveEditorPointsMonochrome = param.clsAdjustmentParameters.pToneCurveEditorPointsMonochrome;
                        m_AdjustParam.pToneCurveEditorHistogram = param.clsAdjustmentParameters.pToneCurveEditorHistogram;
                        m_AdjustParam.pToneCurveEditorHistogramMonochrome = param.clsAdjustmentParameters.pToneCurveEditorHistogramMonochrome;

                        m_AdjustParam.pRawIFDData = param.clsAdjustmentParameters.pRawIFDData;
                        m_AdjustParam.pMakerNoteData = param.clsAdjustmentParameters.pMakerNoteData;
                        m_AdjustParam.uiMakerNoteOffset = param.clsAdjustmentParameters.uiMakerNoteOffset;
                        m_AdjustParam.uiRawIFDOffset = param.clsAdjustmentParameters.uiRawIFDOffset;
                        // The binning base size is captured once. This happens only while
                        // m_ImageBaseSizeBinning is still Size.Zero, auto parameters exist with
                        // DEFAULT binning, and the file version is at least VERSION_1300; later
                        // calls leave the size unchanged.
                        if (param.clsAutoAdjustmentParameters != null &&
                            param.clsAutoAdjustmentParameters.eBinningSetting == EBinningSettingParameters.DEFAULT && m_ImageBaseSizeBinning == Size.Zero &&
                            param.fileInfo.version >= (uint)EmDortanexVersion.VERSION_1300)
                        {
                            m_ImageBaseSizeBinning = new Size(param.clsAutoAdjustmentParameters.usWidth, param.clsAutoAdjustmentParameters.usHeight);
                        }

                        if (m_bAdjustParamBackup == false)
                        {
                            // Because && binds tighter than ||, the version test applies only to
                            // X3F; DNG, GDC_DNG and JPEG_SP files update PixelSize at any version.
                            // For CCW90 or CW90, width and height swap (6000x4000 becomes
                            // 4000x6000); any other rotation keeps the size.
                            if (param.fileInfo.version >= (uint)EmDortanexVersion.VERSION_1300 && param.fileInfo.FileType == EmFileType.X3F ||
                                param.fileInfo.FileType == EmFileType.DNG ||
                                param.fileInfo.FileType == EmFileType.GDC_DNG ||
                                param.fileInfo.FileType == EmFileType.JPEG_SP)
                            {
                                if (m_AdjustParam.eRotate == ERotate.CCW90 || m_AdjustParam.eRotate == ERotate.CW90)
                                {
                                    pictureBox.PixelSize = new Size(m_ImageBaseSizeOffRotateOnAspect.Height, m_ImageBaseSizeOffRotateOnAspect.Width);
                                }
                                else
                                {
                                    pictureBox.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
                                }
                            }
                        }
                        // The previous loupe image is released before the output is routed,
                        // because the loupe branch below assigns a new m_LoupeImage.
                        DisposeLoupeImage(true);
                        // A loupe lock rectangle whose four edges are all non-negative marks this
                        // output as a loupe image. Any negative edge sends it to the else branch,
                        // where it becomes a zoom, quick or base image.
                        if (0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.top &&
                            0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.left &&
                            0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.right &&
                            0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.bottom)
                        {
                            // The loupe image is taken only while OriginXY has non-negative
                            // coordinates and loupe mode is ON. Otherwise this branch leaves the
                            // output bitmap unused.
                            if (OriginXY.X >= 0 &&
                                OriginXY.Y >= 0 &&
                                pictureBox.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON)
                            {
                                // The loupe centre is the zoom origin plus half the request size,
                                // using integer division. For example, usZoomLeft 100 and usWidth
                                // 301 give 100 + 150 = 250. The value 0xFFFF is treated as no
                                // origin and gives -1.
                                if (0xFFFF != param.clsAdjustmentParameters.usZoomLeft)
                                {
                                    iLoupeX = param.clsAdjustmentParameters.usZoomLeft + (param.clsAdjustmentParameters.usWidth / 2);
                                }
                                else
                                {
                                    iLoupeX = -1;
                                }
                                if (0xFFFF != param.clsAdjustmentParameters.usZoomTop)
                                {
                                    iLoupeY = param.clsAdjustmentParameters.usZoomTop + (param.clsAdjustmentParameters.usHeight / 2);
                                }
                                else
                                {
                                    iLoupeY = -1;
                                }
                                // bUpdateLoupe makes the main-thread block rebuild the loupe from
                                // m_LoupeImage instead of swapping the picture box image.
                                m_LoupeImage = SKImage.FromBitmap(bmOutputImage);
                                bUpdateLoupe = true;
                            }
                        }
                        else
                        {
                            // In a backup pass the output is discarded, because a new development
                            // with the restored parameters follows.
                            if (m_bAdjustParamBackup)
                            {
                                if (bmOutputImage != null)
                                {
                                    bmOutputImage.Dispose();
                                    bmOutputImage = null;
                                }
                            }
                            else
                            {
                                // Uses the same lock as the status-36 resize. ZOOM results replace
                                // the picture box zoom image and record its top-left corner. QUICK
                                // results replace only the base image. Any other designation first
                                // clears zoom state as the review mode requires, then replaces the
                                // base image.
                                lock (Utility.m_CritSecBaseImage)
                                {
                                    if (param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_ZOOM)
                                    {
                                        if (pictureBox.zoomImage != null)
                                        {
                                            pictureBox.zoomImage.Dispose();
                                            pictureBox.zoomImage = null;
                                        }
                                        ImageZoom = SKImage.FromBitmap(bmOutputImage);
                                        // ImageZoom keeps the Skia image, and zoomImage gets a
                                        // platform image converted from it with the file's info.
                                        pictureBox.zoomImage = NSUtility.ToNSImage(ImageZoom, m_item.imageFileInfoItem.imageFileInfo);
                                        pictureBox.zoomX = param.clsAdjustmentParameters.usZoomLeft;
                                        pictureBox.zoomY = param.clsAdjustmentParameters.usZoomTop;
                                    }
                                    else if (param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_QUICK)
                                    {
                                        {
                                            SKImage backup = m_baseImage;
                                            m_baseImage = SKImage.FromBitmap(bmOutputImage);

                                            if (backup != null)
                                            {
                                                backup.Dispose();
                                                backup = null;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Fitin always drops the zoom image. Original_Previous
                                        // drops it and resets the zoom origin to 0,0 only for the
                                        // NONE and EXIST designations; the lock and move variants
                                        // keep it.
                                        if (m_mode == EReviewMode.Fitin)
                                        {
                                            if (pictureBox.zoomImage != null)
                                            {
                                                pictureBox.zoomImage.Dispose();
                                                pictureBox.zoomImage = null;
                                            }
                                        }
                                        else if (m_mode == EReviewMode.Original_Previous)
                                        {
                                            if (param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_NONE ||
                                                param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_EXIST)
                                            {
                                                if (pictureBox.zoomImage != null)
                                                {
                                                    pictureBox.zoomImage.Dispose();
                                                    pictureBox.zoomImage = null;
                                                }
                                                ImageZoom = null;
                                                pictureBox.zoomX = 0;
                                                pictureBox.zoomY = 0;
                                            }
                                        }

                                        {
                                            // Same replace-then-dispose order as the status-36
                                            // resize, still under m_CritSecBaseImage.
                                            SKImage backup = m_baseImage;
                                            m_baseImage = SKImage.FromBitmap(bmOutputImage);

                                            if (backup != null)
                                            {
                                                backup.Dispose();
                                                backup = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The previously stored input buffer is released with Marshal.FreeHGlobal
                        // before the slot takes the new pointer. A zero pointer is skipped, and so
                        // is a pointer equal to the new one, which would otherwise free the buffer
                        // that is about to be stored. A CompareTo result other than 0 means the
                        // stored pointer is not IntPtr.Zero.
                        if (0 != (m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage).CompareTo(IntPtr.Zero) &&
                            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage != cpInputImage) // it is not zero
                        {
                            Marshal.FreeHGlobal(m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage);
                        }
                        m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage = cpInputImage;
                        if (cpLensInfo != IntPtr.Zero)
                        {
                            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo = cpLensInfo;
                        }
                        m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel = rcInputImagePixel;
                        if (cpCamFile != IntPtr.Zero)
                        {
                            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpCamFile = cpCamFile;
                        }
                        if (param.clsAdjustmentParameters.pImageUniqueID != IntPtr.Zero)
                        {
                            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                        }
                        // Disposal is checked again before any UI work; the buffers above are
                        // stored in the slot either way.
                        if (m_delegate == null)
                        {
                            if (bmOutputImage != null)
                            {
                                bmOutputImage.Dispose();
                                bmOutputImage = null;
                            }
                            LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
                            return;
                        }
                        // eTempFilter starts as COLOR and is overwritten with the toolbar's filter
                        // mode inside the main-thread block; since that call waits, the backup
                        // pass below sees the toolbar value. OriginXY_loupe is set here and again
                        // after the loupe update, and the finally block compares it with
                        // m_savedRequestLoupePos.
                        EmFilterMode eTempFilter = EmFilterMode.COLOR;
                        OriginXY_loupe = OriginXY;
                        LanveNorUtility.Log("ReviewWindowController.ImageEditEndCallBack() [MainThread]in", false);
                        UIApplication.SharedApplication.InvokeOnMainThread(delegate
                        {
                            // bParamUpdateProgressBar is cleared only in a backup pass without a
                            // loupe update, so the bar is not completed before the retry's own
                            // development runs.
                            bool bParamUpdateProgressBar = true;
                            if (bUpdateLoupe)
                            {
                                createLoupeImage(false);
                            }
                            else
                            {
                                if (m_bAdjustParamBackup == false)
                                {
                                    // The picture box image is swapped only when a base image
                                    // exists and the guide reports no warning.
                                    if (BaseImage != null && !m_GuideCtlParam.bWarning)
                                    {
                                        if (m_mode == EReviewMode.Fitin)
                                        {
                                            if (pictureBox.zoomImage != null)
                                            {
                                                pictureBox.zoomImage.Dispose();
                                                pictureBox.zoomImage = null;
                                            }
                                        }

                                        // The using block disposes the old pictureBox image once
                                        // a new one has been assigned to Image.
                                        using (m_bKeyPressing == true ? null : pictureBox.Image)
                                        {
                                            // While a key is held, the image goes to ImageProcess
                                            // and the cursor is shown. The using target is null in
                                            // that case, so the current Image is kept and not
                                            // disposed.
                                            if (m_bKeyPressing == true)
                                            {
                                                pictureBox.ShowHideCursor(true);

                                                pictureBox.ImageProcess = BaseImage.ToUIImage();
                                            }
                                            else
                                            {
                                                pictureBox.Image = BaseImage.ToUIImage();
                                            }
                                        }
                                        LanveNorUtility.garbageCollect();
                                    }
                                    // The guide colour is sampled at the guide position with Y
                                    // flipped against the pixel height; for example, height 4000
                                    // and Y 1000 sample row 3000.
                                    m_colorCurrentPoint = getColorCurrentPoint(m_GuideCtlParam.Position.X, (int)(pictureBox.PixelSize.Height - m_GuideCtlParam.Position.Y));
                                    m_GuideCtlParam.PositionColor = m_colorCurrentPoint;

                                    // A ROTATE field in the request rebuilds the loupe with a
                                    // transform when the loupe view has a frame. Without a frame,
                                    // a synthetic mouse move at OriginXY_bak is sent to
                                    // HandlePictureMouseMoved, with m_ptLoupePointOld reset to
                                    // zero first.
                                    bool bLoupeTransform = SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.ROTATE);
                                    if (!m_loupeView.Frame.IsEmpty)
                                    {
                                        DisposeLoupeImage(false);

                                        createLoupeImage(bLoupeTransform);
                                    }
                                    else if (bLoupeTransform == true)
                                    {
                                        {
                                            m_ptLoupePointOld = Point.Zero;
                                            PictMouseMovedEventArgs e = new PictMouseMovedEventArgs(OriginXY_bak);
                                            HandlePictureMouseMoved(null, e);
                                        }
                                    }
                                    // The non-short-circuit | evaluates all four IsFieldPresents
                                    // calls. Any aspect field, or the left or right region field,
                                    // triggers the scroll update.
                                    if (SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.REGION_ASPECT_X) |
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.REGION_ASPECT_Y) |
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.REGION_LEFT) |
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.REGION_RIGHT))
                                    {
                                        updateScroll_AfterChangeAspectRatio();
                                    }
                                }
                                else
                                {
                                    bParamUpdateProgressBar = false;
                                }
                            }
                            // The progress logs are written even while a key is held, but the
                            // value is set to 100 only when no key is pressed. Timer and
                            // save-dialog handling match the status-36 path.
                            if (bParamUpdateProgressBar == true)
                            {
                                LanveNorUtility.Log("!!! try setProgressValue(100)", false);
                                if (m_bKeyPressing != true)
                                {
                                    setProgressValue(100, param);
                                }
                                LanveNorUtility.Log("!!! complete setProgressValue(100)", false);
                                NSObject nsobj = this.Handler?.PlatformView as NSObject;
                                if (m_ResetProgresBarTimer == null)
                                {
                                    m_ResetProgresBarTimer = NSTimer.CreateScheduledTimer(0.5, (a) =>
                                    {
                                        resetProgressBar(nsobj);
                                    });
                                }
                                if (m_MP.isImageSaveDialogDisplayed())
                                {
                                    resetProgressBar(nsobj);
                                }
                            }

                            /////////////////////////
                            // Updating the loupe position
                            /////////////////////////
                            if (IsDisplayLoupe && m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCKING)
                            {
                                // The loupe follows the mouse only when it is displayed and not
                                // LOCKING. The mouse position is read in screen coordinates and
                                // converted into the window _uiw.
                                CGPoint mousePoint = MacOSUtilsMgr.GetMouseLocation();
                                Point screenPointMouse = new(mousePoint.X, mousePoint.Y);
                                CGPoint viewPointMouse = MacOSUtilsMgr.ConvertPointFromScreen(_uiw, mousePoint);

                                Point viewParentPoint = new Point((double)viewPointMouse.X - pictureBox.X, (double)viewPointMouse.Y - rvToolController.Height);

                                ScrollView scrollView = pictureBox.EnclosingScrollView;
                                // Converts the window point into picture box content coordinates:
                                // subtract the image view frame offset, the picture box position
                                // and the ruler size, then add the scroll offset. Y is first
                                // flipped against this.Height. For example, Height 800, mouse Y
                                // 600, pictureBox.Y 50, frame Y 0, ScrollY 0 and ruler 20 give 800
                                // - 600 - 50 - 0 + 0 - 20 = 130.
                                viewParentPoint.X = (double)viewPointMouse.X - pictureBox.imageView.Frame.X - pictureBox.X
                                                    + scrollView.ScrollX - pictureBox.pnlRulerLeft.Width;
                                viewParentPoint.Y = (double)((double)this.Height - (double)viewPointMouse.Y - pictureBox.Y - pictureBox.imageView.Frame.Y)
                                                    + scrollView.ScrollY - pictureBox.pnlRulerUpper.Height;

                                bool bMouseWithinImage = false;
                                Point viewImagePoint = pictureBox.ConvertPointFromView(viewParentPoint);

                                // The visible image area starts at the scroll position. Its size
                                // is the scroll view's at magnification 1, and the image view
                                // frame's otherwise.
                                Rect scrollBounds = new Rect(scrollView.ScrollX, scrollView.ScrollY
                                                , pictureBox.Magnification == 1 ? scrollView.Width : pictureBox.imageView.Frame.Width
                                                , pictureBox.Magnification == 1 ? scrollView.Height : pictureBox.imageView.Frame.Height);

                                // For the bounds test, the point is flipped against this.Height
                                // minus the title bar height, then tested against the picture
                                // box's AbsLayout bounds.
                                double titleBarHeight = 0;
                                MacOSUtilsMgr.GetWindowTitleBarHeight(_uiw, ref titleBarHeight);
                                Point viewPointMouse2 = new Point((double)viewPointMouse.X, this.Height - (double)viewPointMouse.Y - titleBarHeight);
                                // Three outcomes: outside the picture box shows the cursor; inside
                                // it but outside the visible image area also shows the cursor;
                                // inside both sets bMouseWithinImage. The non-short-circuit &
                                // evaluates all three conditions.
                                if (AbsLayout.GetLayoutBounds(pictureBox).Contains(viewPointMouse2) == false)
                                {
                                    pictureBox.ShowHideCursor(true);
                                }
                                else if ((0 <= viewImagePoint.X & 0 <= viewImagePoint.Y & scrollBounds.Contains(viewImagePoint)))
                                {
                                    bMouseWithinImage = true;
                                }
                                else
                                {
                                    pictureBox.ShowHideCursor(true);
                                }

                                // Over the image, the mouse state becomes Enter, and OriginXY and
                                // m_PtImage follow the mouse. The cursor is hidden unless the
                                // loupe is LOCKED, one of the four picker modes is active, or the
                                // right button is down.
                                if (bMouseWithinImage == true)
                                {
                                    m_mouseSts = MouseState.Enter;
                                    OriginXY = viewParentPoint;
                                    m_PtImage = pictureBox.ConvertPointFromView(viewParentPoint);
                                    if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCKED &&
                                        pictureBox.ePickerMode != E_SELF_ADJ.COLOR_PICKER_TOTAL &&
                                        pictureBox.ePickerMode != E_SELF_ADJ.MONO_PICKER_TOTAL &&
                                        pictureBox.ePickerMode != E_SELF_ADJ.COLOR_PICKER_ADJ &&
                                        pictureBox.ePickerMode != E_SELF_ADJ.FRINGE_CORRECTION_PICKER &&
                                        pictureBox.m_bMouseRightDown != true)
                                    {
                                        pictureBox.ShowHideCursor(false);
                                    }
                                    // ※Original process of tool box operation with mouse-moving in the picture box has already been reliazed with TrackingMouseMove()/TrackingMouseUp() method based on the callback of OnMessage().
                                    // However, the method does not work under the body processing in its callback, thus this process was added. (2022/5/24)
                                    // refer to TrackingMouseMove()@ColorPickInitProc, ColorPickInitProc
                                    if (!System.OperatingSystem.IsMacCatalystVersionAtLeast(16))
                                    {
                                        if (pictureBox.ePickerMode == E_SELF_ADJ.COLOR_PICKER_TOTAL ||
                                        pictureBox.ePickerMode == E_SELF_ADJ.MONO_PICKER_TOTAL ||
                                        pictureBox.ePickerMode == E_SELF_ADJ.COLOR_PICKER_ADJ ||
                                        pictureBox.ePickerMode == E_SELF_ADJ.FRINGE_CORRECTION_PICKER)
                                        {
                                            // A new lowest-priority thread runs
                                            // updatePickerCursor. Its cancel flag is cleared under
                                            // lock4CursorWatch before Start, so the new thread
                                            // begins uncancelled. Each qualifying callback starts
                                            // another thread and overwrites cursorWatchThread.
                                            cursorWatchThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.updatePickerCursor));
                                            cursorWatchThread.Priority = System.Threading.ThreadPriority.Lowest;
                                            lock (lock4CursorWatch)
                                            {
                                                _bCancelCursorWatch = false;
                                            }
                                            cursorWatchThread.Start();
                                        }
                                    }
                                }
                                // The loupe is redrawn when it is locking or the mouse is over the
                                // image; otherwise it keeps its current image.
                                OriginXY_loupe = OriginXY;
                                if (IsLoupeLocking || bMouseWithinImage)
                                {
                                    createLoupeImage(false);
                                }
                            }
                            eTempFilter = this.rvToolController.FilterMode;
                        });

                        if (m_eRevWindowSts == E_RevWindowStatus.IMAGE_EDIT_END_CALLBACK)
                            m_eRevWindowSts = E_RevWindowStatus.CONTROLLER_RUNNING;
                        // Backup pass for status 0 or 12. It follows the same sequence as the
                        // status-36 path, except that a pending file change (bChangeFile) also
                        // forces the retry order. bChangeFile is cleared only once that order is
                        // placed.
                        if (m_bAdjustParamBackup)
                        {
                            LanveNorUtility.Log("First retry Start.", false);
                            LanveNorUtility.Log("Buckup.FieldPresents0 : 0x" + m_AdjustParamBackup.ulFieldPresents0.ToString("X8"), false);
                            LanveNorUtility.Log("Buckup.FieldPresents1 : 0x" + m_AdjustParamBackup.ulFieldPresents1.ToString("X8"), false);
                            LanveNorUtility.Log("Buckup.FieldPresents2 : 0x" + m_AdjustParamBackup.ulFieldPresents2.ToString("X8"), false);
                            LanveNorUtility.Log("Buckup.FieldPresents3 : 0x" + m_AdjustParamBackup.ulFieldPresents3.ToString("X8"), false);
                            LanveNorUtility.Log("Buckup.FieldPresents4 : 0x" + m_AdjustParamBackup.ulFieldPresents4.ToString("X8"), false);
                            LanveNorUtility.Log("Buckup.FieldPresents5 : 0x" + m_AdjustParamBackup.ulFieldPresents5.ToString("X8"), false);
                            if (eTempFilter == EmFilterMode.MONO || eTempFilter == EmFilterMode.BW)
                            {
                                AdjustmentParametersIF clsAdjustmentParam = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
                                clsAdjustmentParam.eColorSec = m_eColorSection;
                                clsAdjustmentParam.eMonoSec = m_eMonoSection;
                                EmFilterMode tmpFilterMode = EmFilterMode.MONO;
                                string tmpSelectName = null;
                                UIApplication.SharedApplication.InvokeOnMainThread(delegate
                                {
                                    tmpFilterMode = this.rvToolController.FilterMode;
                                    tmpSelectName = this.rvToolController.SelectedName;
                                });
                                m_MP.getAdjustmentParameters(tmpFilterMode, ManageNumber, tmpSelectName, clsAdjustmentParam, ref m_AdjustParamBackup);
                                clsAdjustmentParam.Dispose();
                                if (m_AdjustParamBackup.usHeight == 0 && m_AdjustParamBackup.usWidth == 0)
                                {
                                    m_AdjustParamBackup.usWidth = param.clsAdjustmentParameters.usWidth;
                                    m_AdjustParamBackup.usHeight = param.clsAdjustmentParameters.usHeight;
                                }
                            }
                            m_AdjustParam.Synthesize(m_AdjustParamBackup);

                            m_AdjustParam.usTrimmingBottom = m_AdjustParamBackup.usTrimmingBottom;
                            m_AdjustParam.usTrimmingLeft = m_AdjustParamBackup.usTrimmingLeft;
                            m_AdjustParam.usTrimmingTop = m_AdjustParamBackup.usTrimmingTop;
                            m_AdjustParam.usTrimmingRight = m_AdjustParamBackup.usTrimmingRight;
                            m_AdjustParam.eBinningSetting = m_eBinningSetting;
                            m_AdjustParam.bGPUProcessing = m_bGPUProcessing;

                            m_AdjustParam.stSavedGPUCard = m_stGPU;

                            ClassAdjustmentParameters _AdjustParamForUpdateLock = null;
                            if (m_AdjustParam.ulFieldPresents0 != 0 || m_AdjustParam.ulFieldPresents1 != 0 ||
                                m_AdjustParam.ulFieldPresents2 != 0 || m_AdjustParam.ulFieldPresents3 != 0 ||
                                m_AdjustParam.ulFieldPresents4 != 0 || bChangeFile || m_AdjustParam.ulFieldPresents5 != 0)
                            {
                                m_MP.setOrDerParamFirstRetry(m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo,
                                                          new funcPtrPercentage(ProgressBarCallBack), (IntPtr)_gchSelf,
                                                          new funcImageEditEndPtr(ImageEditEndCallBack), m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage,
                                                          m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo, m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel,
                                                          EmFilterMode.COLOR, _AdjustParamForUpdateLock, this);
                                bChangeFile = false;
                            }
                            m_MP.setAjustmentValue(ManageNumber - 1);

                            LanveNorUtility.Log("AdjustParam.FieldPresents0 : 0x" + m_AdjustParam.ulFieldPresents0.ToString("X8"), false);
                            LanveNorUtility.Log("AdjustParam.FieldPresents1 : 0x" + m_AdjustParam.ulFieldPresents1.ToString("X8"), false);
                            LanveNorUtility.Log("AdjustParam.FieldPresents2 : 0x" + m_AdjustParam.ulFieldPresents2.ToString("X8"), false);
                            LanveNorUtility.Log("AdjustParam.FieldPresents3 : 0x" + m_AdjustParam.ulFieldPresents3.ToString("X8"), false);
                            LanveNorUtility.Log("AdjustParam.FieldPresents4 : 0x" + m_AdjustParam.ulFieldPresents4.ToString("X8"), false);
                            LanveNorUtility.Log("AdjustParam.FieldPresents5 : 0x" + m_AdjustParam.ulFieldPresents5.ToString("X8"), false);
                            m_bAdjustParamBackup = false;

                            UIApplication.SharedApplication.InvokeOnMainThread(delegate
                            {
                                updateRvToolsEnable(true);
                            });
                        }
                        else
                        {
                            // Normal pass: parameters and palettes are refreshed on the main
                            // thread, after one more disposal check.
                            if (m_delegate == null)
                            {
                                if (bmOutputImage != null)
                                {
                                    bmOutputImage.Dispose();
                                    bmOutputImage = null;
                                }
                                LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
                                return;
                            }
                            // For ReviewWindowController
                            UIApplication.SharedApplication.InvokeOnMainThread(delegate
                            {
                                // While a key is held, the whole refresh is skipped, including the
                                // guide, full-resolution, toolbar and aspect updates. The
                                // first-retry dialog check after this block still runs.
                                if (m_bKeyPressing == true)
                                {
                                    return;
                                }
                                {
                                    // Only a status-0 result writes values back; status 12 goes
                                    // straight to the palette refresh. Values are copied for
                                    // picker requests, and for BW mode unless the request was
                                    // QUICK.
                                    if (returnStatus == 0)
                                    {
                                        if (param.pickerMode != E_SELF_ADJ.NONE ||
                                            (this.rvToolController.FilterMode == EmFilterMode.BW && param.clsAdjustmentParameters.uiDevelopingDesignation != (uint)EDevelopingDesignation.PREVIEW_IMAGE_QUICK))
                                        {
                                            // Picker preview: the full parameter set is copied
                                            // into m_AdjustParam and applied through
                                            // setAjustmentValue. The six masks are then restored
                                            // to the values they had before the copy.
                                            if (param.pickerMode != E_SELF_ADJ.NONE) // Preview
                                            {
                                                uint backupCtrlLevel = m_AdjustParam.ulFieldPresents0;
                                                uint backupColor = m_AdjustParam.ulFieldPresents1;
                                                uint backupColorDark = m_AdjustParam.ulFieldPresents2;
                                                uint backupColorBright = m_AdjustParam.ulFieldPresents3;
                                                uint backupImageDesign = m_AdjustParam.ulFieldPresents4;
                                                uint backupFringeCorrection = m_AdjustParam.ulFieldPresents5;
                                                param.clsAdjustmentParameters.copy(ref m_AdjustParam);
                                                m_MP.setAjustmentValue(ManageNumber - 1);
                                                m_AdjustParam.ulFieldPresents0 = backupCtrlLevel;
                                                m_AdjustParam.ulFieldPresents1 = backupColor;
                                                m_AdjustParam.ulFieldPresents2 = backupColorDark;
                                                m_AdjustParam.ulFieldPresents3 = backupColorBright;
                                                m_AdjustParam.ulFieldPresents4 = backupImageDesign;
                                                m_AdjustParam.ulFieldPresents5 = backupFringeCorrection;
                                            }
                                            else // Full - Image
                                            {
                                                // Full image: the auto parameters are used when
                                                // present, otherwise the request's parameters,
                                                // copied in either case with
                                                // copy_WithoutFieldPresent.
                                                if (param.clsAutoAdjustmentParameters != null)
                                                {
                                                    param.clsAutoAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
                                                }
                                                else
                                                {
                                                    param.clsAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Palettes are refreshed only when this window is LastActive and
                                // the result was not a loupe update.
                                if (LastActive == this && !bUpdateLoupe)
                                {
                                    setFilterModeToPanel();

                                    CtmPalettePanel panel = null;
                                    // The picker mode selects one panel type, and the loop keeps
                                    // the last matching panel. A found panel alone receives
                                    // capability and parameters. With no picker mode or no match,
                                    // both palette controllers are refreshed.
                                    switch (param.pickerMode)
                                    {
                                        case E_SELF_ADJ.COLOR_PICKER_TOTAL:
                                            foreach (CtmPalettePanel c in m_AdjustPalette1Controller.PanelControllers)
                                            {
                                                if (c is TotalAdjustPanel)
                                                {
                                                    panel = (TotalAdjustPanel)c;
                                                }
                                            }
                                            break;
                                        case E_SELF_ADJ.MONO_PICKER_TOTAL:
                                            foreach (CtmPalettePanel c in m_AdjustPalette1Controller.PanelControllers)
                                            {
                                                if (c is MonoTotalAdjustPanel)
                                                {
                                                    panel = (MonoTotalAdjustPanel)c;
                                                }
                                            }
                                            break;
                                        case E_SELF_ADJ.COLOR_PICKER_ADJ:
                                            foreach (CtmPalettePanel c in m_AdjustPalette1Controller.PanelControllers)
                                            {
                                                if (c is ColorAdjustPanel)
                                                {
                                                    panel = (ColorAdjustPanel)c;
                                                }
                                            }
                                            break;
                                        case E_SELF_ADJ.FRINGE_CORRECTION_PICKER:
                                            foreach (CtmPalettePanel c in m_AdjustPalette2Controller.PanelControllers)
                                            {
                                                if (c is FringeCorrectPanel)
                                                {
                                                    panel = (FringeCorrectPanel)c;
                                                }
                                            }
                                            break;
                                    }
                                    if (panel != null)
                                    {
                                        panel.CapabilityData = m_capability;
                                        panel.AdjustParams = m_AdjustParam;
                                    }
                                    else
                                    {
                                        m_AdjustPalette1Controller.CapabilityData = m_capability;
                                        m_AdjustPalette2Controller.CapabilityData = m_capability;

                                        m_AdjustPalette1Controller.AdjustParams = m_AdjustParam;
                                        m_AdjustPalette2Controller.AdjustParams = m_AdjustParam;
                                    }
                                    m_AdjustPalette2Controller.ConfirmShowHide(m_bShowHideAdjust);

                                    // bCreateFromNewDocument triggers
                                    // ActiveMatrixChanged4RvToolCtrl once and is then cleared.
                                    if (bCreateFromNewDocument == true)
                                    {
                                        rvToolController.ActiveMatrixChanged4RvToolCtrl();
                                        bCreateFromNewDocument = false;
                                    }
                                }
                                // In CUSTOM mode, the parameters are mirrored into
                                // m_AdjustParamCustom and into the colour or BW copy chosen by
                                // eProcessMode, and that copy's flag is set.
                                if (this.rvToolController.FilterMode == EmFilterMode.CUSTOM)
                                {
                                    m_AdjustParam.copy(ref m_AdjustParamCustom);
                                    if (m_AdjustParam.eProcessMode == EProcessMode.Color)
                                    {
                                        m_AdjustParam.copy(ref m_AdjustParamCustomColor);
                                        m_bAdjustParamCustomBackupColor = true;
                                    }
                                    else
                                    {
                                        m_AdjustParam.copy(ref m_AdjustParamCustomBw);
                                        m_bAdjustParamCustomBackupBw = true;
                                    }
                                }
                                // The guide, full-resolution status (unless interrupted), toolbar
                                // enabling (skipped while the loupe is locking) and aspect
                                // dropdown all follow the final m_AdjustParam.
                                m_Guide.setGuideInfoUpdate(m_GuideCtlParam);

                                if (m_dialogFullResCtrl == null || !m_dialogFullResCtrl.isInterruptStart)
                                {
                                    UpdateFullResStatus();
                                }
                                if (!IsLoupeLocking)
                                {
                                    updateRvToolsEnable(true);
                                }
                                dropDnListAspect.UpdateItem(m_AdjustParam.eAspectRatio);
                            });
                            // As in the status-36 path, a queued first-retry dialog is requested
                            // after the main-thread block returns.
                            if (m_MP.eRpFirstRetryDlgOrder != E_RPEventID.RP_DLG_NONE)
                            {
                                m_MP.getRequestProcessExecuteDlgFirstRetry(m_MP.eRpFirstRetryDlgOrder);
                            }
                        }
                    }
                    if (m_AdjustParamBackup != null)
                    {
                        m_AdjustParamBackup.Dispose();
                        m_AdjustParamBackup = null;
                    }
                }
                // Reached only when either branch completes normally.
                m_cancelValue = 0;
                LanveNorUtility.Log("End", false);
                return;
            }
            catch (LanveNorException e)
            {
                // A LanveNorException is tagged with this window and the file name, then rethrown.
                // Any other exception goes to throwDortanexException with the same details.
                e.oWindow = this;
                e.strFileName = m_item.FileName;
                throw e;
            }
            catch (Exception e)
            {
                LanveNorException.throwDortanexException(e, m_item.FileName, this);
            }
            finally
            {
                // The finally block runs on every exit from the try, including the early returns.
                // A full-resolution dialog in interrupt-start state gets a new edit-image request,
                // and its flag is cleared.
                UIApplication.SharedApplication.InvokeOnMainThread(delegate
                {
                    if (m_dialogFullResCtrl != null)
                    {
                        if (m_dialogFullResCtrl.isInterruptStart)
                        {
                            getEditImageRequest(default(E_RPEventID));
                        }
                        m_dialogFullResCtrl.isInterruptStart = false;
                    }
                });
                // Quick-request chaining: after a result that is neither QUICK nor status 12, a
                // ZOOM result with a pending m_QuickAdjustParam issues the quick request and keeps
                // the parameter. Any other such result drops the pending parameter. QUICK results
                // and status 12 leave it untouched.
                UIApplication.SharedApplication.InvokeOnMainThread(delegate
                {
                    if (param.clsAdjustmentParameters.uiDevelopingDesignation != (uint)EDevelopingDesignation.PREVIEW_IMAGE_QUICK &&
                        returnStatus != 12)
                    {
                        if (param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.PREVIEW_IMAGE_ZOOM &&
                            m_QuickAdjustParam != null)
                        {
                            getEditImageRequestQuick(default(E_RPEventID));
                            return;
                        }
                        m_QuickAdjustParam = null;
                    }
                });
                // The running flag is cleared before the loupe request below may be issued.
                isRinningImageEditEndCallback = false;
                // If OriginXY_loupe differs from m_savedRequestLoupePos, and the loupe is shown
                // and not LOCKING, the loupe request tick runs immediately with this window as its
                // argument.
                if (!OriginXY_loupe.Equals(m_savedRequestLoupePos) &&
                    IsDisplayLoupe && m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.LOCKING)
                {
                    timerLoupeRequest_Tick(this);
                }
            }
        }
    }
}
