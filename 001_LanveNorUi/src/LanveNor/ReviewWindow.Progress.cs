/*
 * Handles the callbacks that the processing side makes during image work, and shows their results
 * in the review window. cancelCallBack stores a cancel request in m_cancelValue, or runs close,
 * reload, print and save in cancelFunc on the UI thread through Invoke. progressBarCallBack
 * answers each progress report with the normal ID or the stored cancel value, and sends
 * displayable percentages to setProgressValue on the UI thread. setProgressValue moves either the
 * full-resolution dialog's step or prgBar. When a report of 100 comes with a parameter object, it
 * also restores the image, the scroll position, the guide navigation image and the tone curve
 * histogram. m_cancelValue is the state shared by the two callbacks: once it holds the cancel ID,
 * every later progress report except 0xEEEE gets that value back.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using System.IO;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using System.Threading;
using System.Drawing.Imaging;

#endregion

namespace LanveNor
{
    public partial class ReviewWindow : Form
    {
        #region Processing

        /// <summary>
        /// Cancel window callback method
        /// </summary>
        /// <param name="iCtrlID">ID of the process you want to perform</param>
        /// <returns>Return value of false</returns>
        private int cancelCallBack(E_AppCtrlID iCtrlID)
        {
            // ret is 0 on every path; the switch is run only for its side effects.
            int ret = 0;
            // Return value of NG is always returned in the case of dispose
            if (IsDisposed)
            {
                // A disposed form gets no Invoke, because Invoke on a disposed control throws.
                return ret;
            }

            switch (iCtrlID)
            {
                case E_AppCtrlID.E_APPCTRL_CANCEL_ID:
                    // Cancel is only recorded here. progressBarCallBack returns this value on the
                    // next progress report, and that is how the processing side learns of the
                    // request.
                    m_cancelValue = m_mainProcess.iApp2DllCancelID;
                    break;
                case E_AppCtrlID.E_APPCTRL_CLOSE_ID:
                case E_AppCtrlID.E_APPCTRL_RELOAD_ID:
                case E_AppCtrlID.E_APPCTRL_PRINT_ID:
                case E_AppCtrlID.E_APPCTRL_SAVE_ID:
                    // These requests touch controls, so they run on the UI thread. Invoke blocks
                    // the calling thread until cancelFunc returns, and it rethrows any exception
                    // from cancelFunc to this caller.
                    Invoke(new cancelFuncDelegate(cancelFunc), new object[] { iCtrlID });
                    break;
                // Any other ID, including E_APPCTRL_OTHER_STATUS_ID, is only logged by this
                // callback.
                default:
                    break;
            }
            // The log runs after the switch, so it shows a cancel value that was just stored.
            LanveNorUtility.Log("cancelCallBack()：iCtrlID[" + iCtrlID.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "]");
            return ret;
        }

        /// <summary>
        /// Cancel window processing
        /// </summary>
        /// <param name="iCtrlID">ID of the process you want to perform</param>
        private void cancelFunc(E_AppCtrlID iCtrlID)
        {
            LanveNorUtility.Log("iCtrlID[" + iCtrlID.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "]");
            try
            {
                switch (iCtrlID)
                {
                    // Forced close
                    case E_AppCtrlID.E_APPCTRL_CLOSE_ID:
                        Close();
                        break;
                    // 読み込み中断
                    case E_AppCtrlID.E_APPCTRL_RELOAD_ID:

                        // A reload needs both an enabled file number stepper and a backup item. If
                        // either is missing, the request is ignored and m_clsItemBackup is left as
                        // it is.
                        if (m_MultiCtrlLeft.ctmtxtstepFileNo.Enabled && null != m_clsItemBackup)
                        {
                            // If you can read the file, reread it
                            if (BusinessLogic.canReadFile(m_clsItemBackup))
                            {
                                // Clearing the backup after a successful reload stops the same
                                // item from being reloaded by a later reload request.
                                reloadForm(m_clsItemBackup, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
                                m_clsItemBackup = null;
                            }
                            else
                            {
                                // The retry sleeps 2000 ms on the UI thread, which freezes the
                                // window, and then checks the file once more.
                                LanveNorUtility.Log("***** reload by UpdateIndex() still failed. So wait 1sec and retry");
                                System.Threading.Thread.Sleep(2000);
                                if (BusinessLogic.canReadFile(m_clsItemBackup))
                                {
                                    reloadForm(m_clsItemBackup, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
                                }
                                // The backup is cleared whether or not the second attempt worked,
                                // so a file that still can't be read is not tried again.
                                m_clsItemBackup = null;
                            }
                        }
                        break;
                    case E_AppCtrlID.E_APPCTRL_PRINT_ID:
                        m_mainProcess.PrintImage_Load();
                        break;
                    case E_AppCtrlID.E_APPCTRL_SAVE_ID:
                        m_mainProcess.SaveBtnOkEnabledTrue();
                        break;

                    case E_AppCtrlID.E_APPCTRL_OTHER_STATUS_ID:
                        // Runs only while a full-resolution dialog exists and has not started an
                        // interrupt. The step is set to 0 before the dialog closes.
                        if (m_dialogFullRes != null && !m_dialogFullRes.isInterruptStart)
                        {
                            m_dialogFullRes.iStep = 0;
                            m_dialogFullRes.Close();

                            // Toggles m_bFullResMode. Switching it on also restores the zoom combo
                            // index and the mode from their backups. Zoom mode then shows the
                            // image centered (CenterImage), and any other mode fits it (Zoom).
                            if (m_bFullResMode)
                            {
                                btnFullres.Enabled = true;
                                m_bFullResMode = false;
                            }
                            else
                            {
                                btnFullres.Enabled = true;
                                m_bFullResMode = true;

                                m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = m_iZoomSelectedIndex;
                                m_mode = m_fModeBackup;

                                if (m_mode == EReviewMode.Zoom)
                                {
                                    pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;
                                }
                                else
                                {
                                    pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;
                                }

                                pictBox.customPaint();
                            }
                        }
                        // The toolbar is updated whether or not a dialog was open.
                        UpdateToolBarControl();

                        // Once the window is past E_REVWINDOW_INITIALIZED, developing designation
                        // 0x01 turns full-resolution mode off again and overrides the toggle
                        // above.
                        if (m_eRevWindowSts != E_RevWindowStatus.E_REVWINDOW_INITIALIZED)
                        {
                            if (m_AdjustParam.uiDevelopingDesignation == 0x01)
                            {
                                btnFullres.Enabled = true;
                                m_bFullResMode = false;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (LanveNorException eex)
            {
                // LanveNorException is rethrown as it is; any other exception is wrapped as a
                // system error. Because of the Invoke in cancelCallBack, both reach that
                // callback's thread.
                throw eex;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception. The message is the enum
                // name of E_ERRMSG_C_19.
                LanveNorException eex = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_01, (E_ErrMsgID.E_ERRMSG_C_19).ToString(), ex);
                throw eex;
            }
        }

        /// <summary>
        /// Progress bar creation processing
        /// </summary>
        /// <param name="iPercentage">Progress率</param>
        /// <param name="objData">object data</param>
        /// <returns>Return value</returns>
        private int progressBarCallBack(int iPercentage, IntPtr objData)
        {
            // The return value tells the processing side whether to go on. It starts as the normal
            // ID.
            int ret = m_mainProcess.iApp2DllNormalID;
            try
            {
                // 0xEEEE is tested before the cancel state, so it always gets the normal ID, even
                // after a cancel, and nothing is shown for it.
                if (0xEEEE == iPercentage)
                {
                    ret = m_mainProcess.iApp2DllNormalID;
                }
                else if (m_mainProcess.iApp2DllCancelID == m_cancelValue)
                {
                    // While a cancel is pending, incoming percentages are not shown and each
                    // report gets the cancel ID back.
                    ret = m_cancelValue;
                    Console.WriteLine("CANCEL状態(1)を返却");
                }
                else if (m_mainProcess.iDll2AppCancelDoneID == iPercentage || (0 <= iPercentage && 100 >= iPercentage))
                {
                    Console.WriteLine(" DLL側からの..." + iPercentage.ToString());
                    // param is null here, so at 100 setProgressValue only resets the indicator and
                    // skips the image refresh.
                    Invoke(new setProgressValueDelegate(setProgressValue), new object[] { iPercentage, null });
                }
                LanveNorUtility.Log("iPercentage[" + iPercentage.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "] ret[" + ret.ToString() + "]");
            }
            catch
            {
                // Any failure, for example in Invoke, is turned into a return of -2 instead of
                // being thrown back to the caller.
                LanveNorUtility.Log("ERROR");
                ret = -2;
            }
            return ret;
        }

        /// <summary>
        /// Setting process of Progress bar
        /// </summary>
        /// <param name="iPercentage">Progress率</param>
        private void setProgressValue(int iPercentage, FuncImagePram param = null)
        {
            // Progress goes to the full-resolution dialog when one is open and not interrupted,
            // and otherwise to prgBar. The cancel-done ID is never written as a dialog step. On
            // prgBar it resets the bar to 0.
            if (m_dialogFullRes != null && !m_dialogFullRes.isInterruptStart)
            {
                if (m_mainProcess.iDll2AppCancelDoneID != iPercentage)
                {
                    m_dialogFullRes.iStep = iPercentage;
                }
            }
            else
            {
                if (m_mainProcess.iDll2AppCancelDoneID != iPercentage)
                {
                    prgBar.Value = iPercentage;
                }
                else
                {
                    prgBar.Value = 0;
                    LanveNorUtility.Log("iPercentage[" + iPercentage.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "]");
                    LanveNorUtility.LogDebug("+++Progress0");
                }
                prgBar.Invalidate();
            }

            // A report of 100 resets the indicator at once, by closing the dialog with step 0 or
            // by setting the bar back to 0. A finished bar therefore never stays full.
            if (100 == iPercentage)
            {
                LanveNorUtility.LogDebug("+++Progress100");
                if (m_dialogFullRes != null && !m_dialogFullRes.isInterruptStart)
                {
                    m_dialogFullRes.iStep = 0;
                    m_dialogFullRes.Close();
                }
                else
                {
                    prgBar.Value = 0;
                    LanveNorUtility.LogDebug("+++Progress0");
                    prgBar.Invalidate();
                }
                // The image refresh below runs only when a parameter object comes with the report.
                if (null != param)
                {
                    //--修正倍率反映機能追加--//
                    if ((0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.top)
                        && (0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.left)
                        && (0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.right)
                        && (0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.bottom))
                    {
                        //--修正倍率を反映機能--//
                        if (m_mode == EReviewMode.Fitin)
                        {
                            m_ResizeOrZoomProcessing = false;
                        }
                        pictBox.customPaint();
                    }
                    else
                    {
                        // When m_ImageBase is null, all image and guide work is skipped, but
                        // m_releaseTemp is still disposed.
                        if (null != m_ImageBase)
                        {
                            if (m_mode == EReviewMode.Zoom)
                            {
                                // Painting is suspended so that changing the size mode does not
                                // draw an intermediate frame.
                                pictBox.SuspendPaint();
                                pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.CenterImage;
                                pictBox.ResumePaint();
                            }
                            else
                            {
                                pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;
                            }

                            // The two branches differ only in small ways. The warning branch does
                            // not reset m_ResizeOrZoomProcessing for Fitin, and it always clears
                            // the position after a ratio zoom.
                            if (m_GuideCtl.bWarning == false)
                            {
                                if (m_mode == EReviewMode.Fitin)
                                {
                                    m_ResizeOrZoomProcessing = false;
                                }

                                // m_posX and m_posY hold either a position or one of the pair
                                // values -1, -99 or -98. Any pair without these values is treated
                                // as a position and passed to ZoomPictbox_SelectRatio.
                                if ((-1 != m_posX) && (-1 != m_posY) && (-99 != m_posX) && (-99 != m_posY) && (-98 != m_posX) && (-98 != m_posY))
                                {
                                    pictBox.SuspendPaint();
                                    pictBox.Image = m_ImageBase;
                                    ZoomPictbox_SelectRatio(m_posX, m_posY);
                                    pictBox.ResumePaint();
                                    // The position survives only while m_ResizeOrZoomProcessing is
                                    // true and the designation is 0x0A. In every other case it is
                                    // set back to -1.
                                    if (!m_ResizeOrZoomProcessing)
                                    {
                                        m_posX = -1;
                                        m_posY = -1;
                                    }
                                    if (m_AdjustParam.uiDevelopingDesignation != 0x0A)
                                    {
                                        m_posX = -1;
                                        m_posY = -1;
                                    }
                                    pictBox.UpdateScrollBar();
                                }
                                else if ((-99 == m_posX) && (-99 == m_posY))
                                {
                                    // -99 applies the initial scroll point and moves to -98. The
                                    // next completion applies it once more and moves to -1. So one
                                    // -99 request resets the scroll on two completions in a row:
                                    // -99, then -98, then -1.
                                    pictBox.SuspendPaint();
                                    pictBox.Image = m_ImageBase;
                                    pictBox.setInitialScrollPoint();
                                    pictBox.UpdateScrollBar();
                                    pictBox.ResumePaint();
                                    m_posX = -98;
                                    m_posY = -98;
                                }
                                else if ((-98 == m_posX) && (-98 == m_posY))
                                {
                                    pictBox.SuspendPaint();
                                    pictBox.Image = m_ImageBase;
                                    pictBox.setInitialScrollPoint();
                                    pictBox.UpdateScrollBar();
                                    pictBox.ResumePaint();
                                    m_posX = -1;
                                    m_posY = -1;
                                }
                                else
                                {
                                    // -1, or a pair where only one coordinate holds a reserved
                                    // value, just sets the image and leaves the scroll as it is.
                                    pictBox.Image = m_ImageBase;
                                }
                            }
                            else
                            {
                                if ((-1 != m_posX) && (-1 != m_posY) && (-99 != m_posX) && (-99 != m_posY) && (-98 != m_posX) && (-98 != m_posY))
                                {
                                    pictBox.SuspendPaint();
                                    pictBox.Image = m_ImageBase;
                                    ZoomPictbox_SelectRatio(m_posX, m_posY);
                                    pictBox.ResumePaint();
                                    if (!m_ResizeOrZoomProcessing)
                                    {
                                        m_posX = -1;
                                        m_posY = -1;
                                    }
                                    if (m_AdjustParam.uiDevelopingDesignation != 0x0A)
                                    {
                                        m_posX = -1;
                                        m_posY = -1;
                                    }
                                    m_posX = -1;
                                    m_posY = -1;
                                    pictBox.UpdateScrollBar();
                                }
                                else if ((-99 == m_posX) && (-99 == m_posY))
                                {
                                    pictBox.SuspendPaint();
                                    pictBox.Image = m_ImageBase;
                                    pictBox.setInitialScrollPoint();
                                    pictBox.UpdateScrollBar();
                                    pictBox.ResumePaint();
                                    m_posX = -98;
                                    m_posY = -98;
                                }
                                else if ((-98 == m_posX) && (-98 == m_posY))
                                {
                                    pictBox.SuspendPaint();
                                    pictBox.Image = m_ImageBase;
                                    pictBox.setInitialScrollPoint();
                                    pictBox.UpdateScrollBar();
                                    pictBox.ResumePaint();
                                    m_posX = -1;
                                    m_posY = -1;
                                }
                                else
                                {
                                    pictBox.Image = m_ImageBase;
                                }
                            }
                            // Both rulers are refreshed when either one is visible.
                            if (pnlRulerLeft.Visible || pnlRulerUpper.Visible)
                            {
                                pnlRulerLeft.Refresh();
                                pnlRulerUpper.Refresh();
                            }
                            // The cached warning file is removed before the navigation image is
                            // rebuilt. File.Delete does nothing if the file is not there.
                            File.Delete(m_GuideCtl.strWarningCachePath);
                            Console.WriteLine("ガイド表示用のイメージ更新 Start   : " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                            Image imgBase = null;
                            // For designation 0x09, imgBase comes from quickImage and stays null
                            // if there is none. For any other designation it is m_ImageBase.
                            if (param.clsAdjustmentParameters.uiDevelopingDesignation == 0x09)
                            {
                                if (m_mainProcess.quickImage != null)
                                {
                                    imgBase = m_mainProcess.quickImage;
                                }
                            }
                            else
                            {
                                imgBase = m_ImageBase;
                            }

                            // Base size: the side matching the image's orientation
                            float maxSide, minSide, base_size;
                            // base_size is the side of the unrotated size that matches the
                            // orientation of the shown image. For example, a size of 6000x4000
                            // with a 1500x1000 image gives base 6000 and ratio 0.25. With a
                            // 1000x1500 image it gives base 4000, and the ratio is still 0.25.
                            maxSide = Math.Max(m_ImageBaseSizeOffRotateOnAspect.Width, m_ImageBaseSizeOffRotateOnAspect.Height);
                            minSide = Math.Min(m_ImageBaseSizeOffRotateOnAspect.Width, m_ImageBaseSizeOffRotateOnAspect.Height);
                            if (m_ImageBase.Width > m_ImageBase.Height)
                            {
                                base_size = maxSide;
                            }
                            else
                            {
                                base_size = minSide;
                            }

                            // With designation 0x0A the navigation image is not rebuilt.
                            if (param.clsAdjustmentParameters.uiDevelopingDesignation != 0x0A)
                            {
                                // The output pointer is passed only when it is non-zero. Otherwise
                                // the guide control keeps the pointer it already had.
                                if (m_pOutputImatePtr != IntPtr.Zero)
                                {
                                    m_GuideCtl.pOutputImagePtr = m_pOutputImatePtr;
                                }

                                // base_size is a float, so this is a float division and the
                                // fraction is kept.
                                float ratio = m_ImageBase.Width / base_size;
                                m_GuideCtl.createNaviImage(ratio, m_ImageBase, param.clsAdjustmentParameters, m_ImageBaseSizeOffRotateOnAspect);
                                // The guide's images are set before setSizeBaseImage maps
                                // rectGuideNaviCrop to the current picture size.
                                m_GuideCtl.resImage = null;
                                m_GuideCtl.orgImage = imgBase;
                                m_GuideCtl.setSizeBaseImage(rectGuideNaviCrop, pictBox.ImageSize);
                            }
                            Console.WriteLine("ガイド表示用のイメージ更新   End   : " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                        }

                        bool bNeedToneCurveHistogramUpdate = SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_srExposureColor)
                            | SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eColorMode)
                            | SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1st)
                            | SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_srExposureMonochrome);
                        // m_releaseTemp is disposed and cleared on the branch where a loupe-lock
                        // coordinate is negative.
                        if (m_releaseTemp != null)
                        {
                            m_releaseTemp.Dispose();
                            m_releaseTemp = null;
                        }
                    }
                    // Cleared on both branches. The invalidation handler is then called directly
                    // with null arguments.
                    m_ResizeOrZoomProcessing = false;

                    pictBox_Invalidated(null, null);

                }
            }
            // This block runs for every parameter report at 100 or more. It does not depend on the
            // result of the image refresh above.
            if (param != null)
            {
                if (100 <= iPercentage)
                {

                    bool bNeedToneCurveHistogramUpdate = false;
                    // Designation 10 (0x0A), when quick parameters exist, puts the histogram
                    // update off. It keeps the report's flag in m_bHistogramUpdateOnZoom and sets
                    // m_bPrevZoomDeveloping, and leaves the other flags as they are.
                    if (10 == param.clsAdjustmentParameters.uiDevelopingDesignation && null != m_QuickAdjustParam)
                    {
                        bNeedToneCurveHistogramUpdate = false;
                        m_bPrevZoomDeveloping = true;
                        m_bHistogramUpdateOnZoom = param.bNeedToneCurveHistogramUpdate;
                        Console.WriteLine("isUpdate:{0}, m_bHistogramUpdate:{1}, m_bHistogramUpdateOnZoom:{2}, bNeedToneCurveH...:{3}, eNewRpOrder:{4}, eOldRpOrder:{5}",
                            bNeedToneCurveHistogramUpdate, m_bHistogramUpdate, m_bHistogramUpdateOnZoom, param.bNeedToneCurveHistogramUpdate, m_mainProcess.eNewRpOrder, m_mainProcess.eOldRpOrder);
                    }
                    else
                    {
                        // A 0x09 result that follows such a deferred 0x0A result merges the
                        // deferred flag. For example, a 0x0A report flagged true and then a 0x09
                        // report flagged false still updates the histogram. Every non-deferred
                        // path clears all three flags and the main process's flag.
                        if (m_bPrevZoomDeveloping == true && 0x09 == param.clsAdjustmentParameters.uiDevelopingDesignation)
                        {
                            bNeedToneCurveHistogramUpdate = m_bHistogramUpdate || m_bHistogramUpdateOnZoom || param.bNeedToneCurveHistogramUpdate;
                        }
                        else
                        {
                            bNeedToneCurveHistogramUpdate = m_bHistogramUpdate || param.bNeedToneCurveHistogramUpdate;
                        }
                        Console.WriteLine("isUpdate:{0}, m_bHistogramUpdate:{1}, m_bHistogramUpdateOnZoom:{2}, bNeedToneCurveH...:{3}, eNewRpOrder:{4}, eOldRpOrder:{5}",
                            bNeedToneCurveHistogramUpdate, m_bHistogramUpdate, m_bHistogramUpdateOnZoom, param.bNeedToneCurveHistogramUpdate, m_mainProcess.eNewRpOrder, m_mainProcess.eOldRpOrder);
                        m_bPrevZoomDeveloping = false;
                        m_bHistogramUpdateOnZoom = false;
                        m_bHistogramUpdate = false;

                        m_mainProcess.clearNeedToneCurveHistogramUpdateFlag();
                    }

                    // Designation 0x03 never updates the histogram, even when a flag asked for it.
                    if (0x03 == param.clsAdjustmentParameters.uiDevelopingDesignation)
                    {
                        bNeedToneCurveHistogramUpdate = false;  //lowがラウンドトリップするのを防ぐ
                    }

                    // Two specific eProcessVersion values are excluded from the histogram update.
                    if (bNeedToneCurveHistogramUpdate
                        && -562949953421312L != (long)param.clsAdjustmentParameters.eProcessVersion
                        && -281474976710656L != (long)param.clsAdjustmentParameters.eProcessVersion
                        )
                    {
                        // Auto-adjustment parameters take precedence when present. Color mode
                        // picks the color histogram, and any other mode picks the monochrome one.
                        if (null != param.clsAutoAdjustmentParameters)
                        {
                            setToneCurveHistogramData((param.clsAutoAdjustmentParameters.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                                            ? param.clsAutoAdjustmentParameters.pToneCurveEditorHistogram
                                            : param.clsAutoAdjustmentParameters.pToneCurveEditorHistogramMonochrome);
                        }
                        else
                        {
                            setToneCurveHistogramData((param.clsAdjustmentParameters.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                                            ? param.clsAdjustmentParameters.pToneCurveEditorHistogram
                                            : param.clsAdjustmentParameters.pToneCurveEditorHistogramMonochrome);
                        }
                        // Assigned from m_pToneCurveHistogramData right after
                        // setToneCurveHistogramData runs.
                        PaletteParam.orgCurveImage = m_pToneCurveHistogramData;
                    }
                    // Together with the next condition, m_isMove ends up true for every
                    // designation except 0x0A, which leaves it unchanged.
                    if (param.clsAdjustmentParameters.uiDevelopingDesignation == 0x09)//微調整直後の低解像度出力の場合
                    {
                        m_isMove = true;
                    }
                    if (param.clsAdjustmentParameters.uiDevelopingDesignation != 0x09//微調整直後の低解像度出力でない場合
                       && param.clsAdjustmentParameters.uiDevelopingDesignation != 0x0A//高解像度出力でない場合
                       && m_isMove == false)
                    {
                        m_isMove = true;
                    }
                    Console.WriteLine("□□□□□□□□□□□□□□□ レビューウィンドウを開く   End:" + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                    // Cleared at the end of every completed parameter report, after the checks
                    // above have used it.
                    is_zoomMove = false;//ズームバーが移動中のためのフラグなので判定後＝移動後にoffにする

                }
            }
        }
        #endregion
    }
}
