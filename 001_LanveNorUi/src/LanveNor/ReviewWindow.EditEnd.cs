/*
 * Finishes an image edit request for one review window. imageEditEndCallBack takes the processed
 * bitmap and native handles, updates the window's display image, loupe image and adjustment
 * parameters, and stores the returned surfaces in the main process's slot for this window. Results
 * branch first on the return status (compose complete, cancel success or normal success), and a
 * normal success then branches on the developing designation in the parameters. Display work is
 * passed to the form through Invoke and BeginInvoke, and repeated IsDisposed checks make a closed
 * window only release the output bitmap. The file also sets the full-resolution button from file
 * type, preference and capability, and refreshes the guide toolbar.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.IO;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;
using LanveNor.Ui.Guide;
using LanveNor.Manager.ImageProcessingManager;
using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using LanveNor.Main.MainProcess;

namespace LanveNor
{
    public partial class ReviewWindow : System.Windows.Forms.Form
    {
        #region メンバー変数

        /// <summary>
        /// Set true while the cached bitmap is read into m_ImageBase during a normal result, and
        /// set false after the read or when the cache file is missing.
        /// </summary>
        private System.Boolean m_ResizeOrZoomProcessing = false;

        /// <summary>
        /// Static, so every ReviewWindow instance shares one MainProcess reference; the callback
        /// reads and writes the per-window slot array through it.
        /// </summary>
        private static MainProcess m_mainProcess = null;
        /** 表示用イメージ */
        private Image m_ImageBase = null;
        /** マルチウィンドウ右側ツールバー */
        private ctmRvToolctrlRightS m_MultiCtrlRight = null;
        /** マルチウィンドウ中ツールバー */
        public ctmRvToolctrlMidS m_MultiCtrlMid = null;

        /** 編集対象アイテム */
        private CtmListViewItem m_item = null;

        /// <summary>
        /// One-based window number; the shared slot array is indexed with m_reviewWindowNo - 1, so
        /// window 1 uses slot 0.
        /// </summary>
        private int m_reviewWindowNo;
        /// <summary>
        /// Set true on each error path of the edit-end callback: a missing cache file, a caught
        /// exception or an unexpected return status.
        /// </summary>
        private bool m_reviewWindowErrorClose = false;

        /// <summary>
        /// Progress callback handed to the first-retry request, so the retry reports progress the
        /// same way as the request that came before it.
        /// </summary>
        private ImageProcessingManager.funcPtrPercentage m_funcProgressBarCallBack = null;
        /// <summary>
        /// Reset to the main process's iApp2DllNormalID each time a success-type status reaches the
        /// edit-end callback.
        /// </summary>
        private int m_cancelValue = 1;
        /// <summary>
        /// Completion callback handed to the first-retry request, so the retry result comes back
        /// through the same kind of handler.
        /// </summary>
        private funcImageEditEndPtr m_funcImageEditEndCallBack = null;
        /// <summary>
        /// Capability data that initFullResStatus queries with IsSpecialUiFullRes to decide the
        /// full-resolution mode and the button state.
        /// </summary>
        private ClassDllCapabilityData m_Capability = null;

        /// <summary>
        /// Live adjustment parameters; a normal result copies the returned data pointers and
        /// offsets into this object, and a first retry merges the backup into it.
        /// </summary>
        private ClassAdjustmentParameters m_AdjustParam = null;
        /// <summary>
        /// Backup parameters used only while m_bAdjustParamBackup is true; disposed and cleared at
        /// the end of every normal-success result.
        /// </summary>
        private ClassAdjustmentParameters m_AdjustParamBackup = null;
        /// <summary>
        /// When true, the next normal result starts a first retry instead of showing its bitmap:
        /// the output is disposed, the backup is merged and a new request is sent.
        /// </summary>
        private bool m_bAdjustParamBackup = false;

        /// <summary>
        /// Quick-adjust parameters; the finally block of the callback clears them for results other
        /// than designation 9 and Compose_Complete, unless designation 10 triggers a quick request.
        /// </summary>
        private ClassAdjustmentParameters m_QuickAdjustParam = null;
        /// <summary>
        /// Set true when the binning size is taken from the auto-adjust parameters of a normal
        /// result.
        /// </summary>
        private bool isBinning = false;

        /** ガイドUIコントローラー */
        private GuideParamIF m_GuideCtl = null;

        /// <summary>
        /// Loupe bitmap taken from a designation 2 or 3 result; the success path disposes the
        /// previous one on every call before any new one is stored.
        /// </summary>
        private Image m_LoupeImage = null;

        public ImageFileInfo imageFileInfo
        {
            // Reads through m_item, so m_item must be set before this property is used.
            get { return m_item.imageFileInfoItem.imageFileInfo;}
        }

        /// <summary>
        /// Window state; starts uninitialized, and the edit-end callback moves INITIALIZED to
        /// REQUESTPROCESS_END on any success-type status.
        /// </summary>
        private E_RevWindowStatus m_eRevWindowSts = E_RevWindowStatus.E_REVWINDOW_UNINITIALIZED;

        /// <summary>
        /// フルレゾルーション表示ボタン
        /// </summary>
        private CtmButtonRepair btnFullres = null;

        /// <summary>
        /// Holds the previous m_ImageBase whenever the callback replaces it, instead of disposing
        /// it at that point; it is set to null when a normal result has no output bitmap.
        /// </summary>
        private Image m_releaseTemp = null;

        /// <summary>
        /// Cache bitmap path; read into the base image when a normal result returns no bitmap, and
        /// deleted after a first retry and before a quick request.
        /// </summary>
        private string m_strCachePath;

        /** ガイドツールバー */
        private CtmRvToolGuideBtnsS toolBtns = null;
        /** 画像表示用のピクチャーボックス */
        public CtmPictureBox pictBox = null;

        /** 表示倍率の配列の値を取得。 */





        // 出力イメージポインタ
        

        #endregion
        #region プロパティ

        public ClassAdjustmentParameters AdjustParam
        {
            get
            {
                // Returns the reference held in m_AdjustParam, so callers see and change the same
                // object the callback updates.
                return this.m_AdjustParam;
            }
        }

        public EmFilterMode FilterMode
        {
            get
            {
                // Reads the mid toolbar's mode, so m_MultiCtrlMid must already exist.
                return m_MultiCtrlMid.FilterMode;
            }
        }
        public Rectangle rectPictBoxImage
        {
            get
            {
                // The picture box's image rectangle; the cancel path uses its width and height as
                // the size of the redrawn base image.
                return pictBox.ImageRectangle;
            }
        }

        #endregion

        #region デリゲートメソッド


        /**************************************************************************/
        /*  関 数 名： imageEditEndCallBack                                       */
        /*  引 数   ：                                                            */
        /*  機能概要： 編集終了のコールバック処理。                               */
        /**************************************************************************/
        private void imageEditEndCallBack(
            IntPtr cpInputImage,
            IntPtr cpLensInfo,
            Bitmap bmOutputImage,
            stRECT rcInputImagePixel,
            IntPtr cpCamFile,
            int returnStatus,
            FuncImagePram param)
        {
            // Entered when an edit request finishes; the three success statuses share one try
            // block, and any other status goes to the error dialog. Display work is marshalled
            // onto the form with Invoke (waits) or BeginInvoke (queued), and the native surface
            // handles are written into this window's shared slot.
            LanveNorUtility.Log("Start");
            LanveNorUtility.Log("returnStatus [" + returnStatus + "]");

            LanveNorUtility.LogDebug("+++EditendStart");

            // gManaged_1024 renge
            if (IsDisposed)
            {
                if (bmOutputImage != null)
                {
                    bmOutputImage.Dispose();
                    bmOutputImage = null;
                }
                LanveNorUtility.Log("!!! Already ReviewWindow disposed.");
                return;
            }
            // gManaged_1024 renge end

            E_ErrMsgID eErrID;

            // Success, Compose_Complete and cancel-success share the try block below; the finally
            // block posts windowInfoUpdateAfterEdit for all three, even after a break or an
            // exception.
            switch (returnStatus)
            {
                case (int)EIFReturnCode.Success:
                case (int)EIFReturnCode.Compose_Complete:
                case (int)EReturnStatus.E_RTS_REQPRO_RTN_CANCEL_SUCCESS:
                    try
                    {
                    LanveNorUtility.Log( m_eRevWindowSts.ToString() );

                    //編集終了処理
                    if( m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_INITIALIZED ){
                        m_eRevWindowSts = E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END;
                    }

                    LanveNorUtility.Log(m_eRevWindowSts.ToString());

                    m_cancelValue = m_mainProcess.iApp2DllNormalID;

                    // The old loupe bitmap is released on every success-type result, before a
                    // designation 2 or 3 result can store a new one further down.
                    if (m_LoupeImage != null)
                    {
                        LanveNorUtility.Log("+Loupe+ImageDispose");
                        m_LoupeImage.Dispose();
                        m_LoupeImage = null;
                    }

                    // Compose_Complete does not touch the display image or bmOutputImage; it only
                    // resets progress, signals cancelFunc and records the returned surface
                    // handles.
                    if (returnStatus == (int)EIFReturnCode.Compose_Complete)
                    {
                        // gManaged_1024 renge
                        if (IsDisposed == true)
                        {
                            if (bmOutputImage != null)
                            {
                                bmOutputImage.Dispose();
                                bmOutputImage = null;
                            }
                            LanveNorUtility.Log("!!! Already ReviewWindow disposed.");
                            break;
                        }
                        // gManaged_1024 renge end

                        Invoke(new setProgressValueDelegate(setProgressValue), 0, null);
                        Invoke(new cancelFuncDelegate(cancelFunc), E_AppCtrlID.E_APPCTRL_OTHER_STATUS_ID);

                        if (m_eRevWindowSts != E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
                        {
                            m_eRevWindowSts = E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END;
                        }
                        // Returns the surface already in the slot only when it is nonzero and
                        // differs from the new one. Example: slot holds A, result brings B, so A
                        // is returned and the slot becomes B; if the result brings A again,
                        // nothing is returned and A is not released twice.
                        if (IntPtr.Zero != m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage
                            && m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage != cpInputImage)
                        {
                            m_mainProcess.returnSurface(m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage);
                        }
                        // All five handles are overwritten unconditionally here, including a zero
                        // lens or camera-file pointer, unlike the normal-success branch.
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage = cpInputImage;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo = cpLensInfo;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel = rcInputImagePixel;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpCamFile = cpCamFile;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                    }
                    else if (returnStatus == (int)EReturnStatus.E_RTS_REQPRO_RTN_CANCEL_SUCCESS)
                    {
                        // A cancelled request with no bitmap leaves the old base image. For
                        // designations 0, 1, 11 and 12 it is redrawn at the picture box's current
                        // image size. Example: a 1200x800 base and an 800x533 image rectangle give
                        // a new 800x533 24-bit base.
                        if (null == bmOutputImage)
                        {
                            if (param.clsAdjustmentParameters.uiDevelopingDesignation == 0 ||
                                param.clsAdjustmentParameters.uiDevelopingDesignation == 1 ||
                                param.clsAdjustmentParameters.uiDevelopingDesignation == 11 ||
                                param.clsAdjustmentParameters.uiDevelopingDesignation == 12 )
                            {
                                //redraw image (pictbox zoom/resize for canceled imeage)
                                Bitmap b = new Bitmap(rectPictBoxImage.Width, rectPictBoxImage.Height, PixelFormat.Format24bppRgb);
                                Graphics g = Graphics.FromImage(b);
                                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                                // Nearest-neighbour scaling copies pixels without blending, and
                                // the bitmap is reset.
                                g.DrawImage(m_ImageBase, 0, 0, b.Width, b.Height);
                                g.Dispose();
                                // The replaced base goes to m_releaseTemp and is not disposed
                                // here.
                                m_releaseTemp = m_ImageBase;
                                m_ImageBase = b;                               
                            }                            
                        }

                        // Queued rather than waited on, so the progress-100 update runs on the
                        // form's thread after this callback's current work.
                        BeginInvoke(new setProgressValueDelegate(setProgressValue), 100, param);

                        if (m_eRevWindowSts != E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
                        {
                            m_eRevWindowSts = E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END;
                        }
                        if (IntPtr.Zero != m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage
                            && m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage != cpInputImage)
                        {
                            m_mainProcess.returnSurface(m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage);
                        }
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage = cpInputImage;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo = cpLensInfo;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel = rcInputImagePixel;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpCamFile = cpCamFile;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                        // The review window is refreshed asynchronously with false once the slot
                        // holds the new handles.
                        BeginInvoke(new updateReviewWindow(UpdateReviewWindow), false);
                    }
                    else
                    {
                        // A normal result without a bitmap reuses the cache file. A missing file
                        // ends in error E_ERRMSG_C_05, which the LanveNorException catch below
                        // tags and rethrows.
                        if (null == bmOutputImage)
                        {
                            if (File.Exists(m_strCachePath))
                            {
                                //GUIDボタンが押下されている場合があるかもしれないので,条件設定
                                if (!m_bAdjustParamBackup)
                                {
                                    m_ResizeOrZoomProcessing = true;
                                    Bitmap bitmap = (Bitmap)m_ImageBase;
                                    // The cache is read through a local Bitmap reference to the
                                    // current base image, with the flag raised for the duration of
                                    // the read.
                                    FileIOUtility.readCacheBmp(m_strCachePath, ref bitmap,true);
                                    m_ResizeOrZoomProcessing = false;
                                }
                            }
                            else
                            {
                                m_reviewWindowErrorClose = true;
                                m_ResizeOrZoomProcessing = false;
                                LanveNorException eMsg = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_05);
                                eMsg.oWindow = this;
                                throw eMsg;
                            }
                        }

                        // The data pointers returned by the processor are copied into the live
                        // parameters, so the next request built from m_AdjustParam carries them.
                        m_AdjustParam.pCamfileData = param.clsAdjustmentParameters.pCamfileData;
                        m_AdjustParam.pLensProfileData = param.clsAdjustmentParameters.pLensProfileData;
                        m_AdjustParam.pImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                        m_AdjustParam.pToneCurveEditorPointsColor = param.clsAdjustmentParameters.pToneCurveEditorPointsColor;
                        m_AdjustParam.pToneCurveEditorPointsMonochrome = param.clsAdjustmentParameters.pToneCurveEditorPointsMonochrome;
                        m_AdjustParam.pToneCurveEditorHistogram = param.clsAdjustmentParameters.pToneCurveEditorHistogram;
                        m_AdjustParam.pToneCurveEditorHistogramMonochrome = param.clsAdjustmentParameters.pToneCurveEditorHistogramMonochrome;
                        m_AdjustParam.pRawIFDData = param.clsAdjustmentParameters.pRawIFDData;
                        m_AdjustParam.pMakerNoteData = param.clsAdjustmentParameters.pMakerNoteData;

                        // IFD情報OFFSETの格納
                        m_AdjustParam.uiMakerNoteOffset = param.clsAdjustmentParameters.uiMakerNoteOffset;
                        m_AdjustParam.uiRawIFDOffset = param.clsAdjustmentParameters.uiRawIFDOffset;

                        #region Binning size
                        // The binning size is captured once, while m_ImageBaseSizeBinning is still
                        // Size.Empty, and only for the file-setting binning mode with a file
                        // version at or above 0x00040000 or a DNG or FOVb file.
                        if (param.clsAutoAdjustmentParameters != null
                            && param.clsAutoAdjustmentParameters.eBinningSetting == EBinningSettingParameters.E_BINNING_FILE_SETTING
                            && m_ImageBaseSizeBinning == Size.Empty)
                        {
                            if (param.fileInfo.version >= 0x00040000u
                                || param.fileInfo.FileType == EmFileType.DNG
                                || param.fileInfo.FileType == EmFileType.FOVb)
                            {
                                // The size comes from the auto-adjust parameters' usWidth and
                                // usHeight, not from the output bitmap.
                                m_ImageBaseSizeBinning = new Size(param.clsAutoAdjustmentParameters.usWidth,
                                                                  param.clsAutoAdjustmentParameters.usHeight);
                                isBinning = true;
                            }
                        }
                        #endregion

                        // Without a pending retry, the result is shown: as a loupe image if the
                        // loupe-lock rectangle is valid, otherwise by replacing or zooming the
                        // base image.
                        if (false == m_bAdjustParamBackup)
                        {

                            // A loupe-lock rectangle with all four edges at zero or above selects
                            // the loupe path.
                            if (0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.top &&
                                0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.left &&
                                0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.right &&
                                0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.bottom)
                            {
                                // Designation 2 is taken only when the returned rectangle matches
                                // the pending m_rectRequest edge for edge; a stale loupe result
                                // falls through without storing its bitmap.
                                if (m_rectRequest.Top == param.clsAdjustmentParameters.rcLoupeLockImagePixel.top &&
                                    m_rectRequest.Left == param.clsAdjustmentParameters.rcLoupeLockImagePixel.left &&
                                    m_rectRequest.Right == param.clsAdjustmentParameters.rcLoupeLockImagePixel.right &&
                                    m_rectRequest.Bottom == param.clsAdjustmentParameters.rcLoupeLockImagePixel.bottom &&
                                    param.clsAdjustmentParameters.uiDevelopingDesignation == 2)
                                {
                                    // Clearing the request rectangle means a later designation 2
                                    // result with the same rectangle no longer matches.
                                    m_rectRequest = new Rectangle();
                                    m_LoupeImage = bmOutputImage;
                                    // The loupe centre is the zoom origin plus half the width,
                                    // using integer division. Example: usZoomLeft 100 and usWidth
                                    // 301 give 100 + 150 = 250; a value of 65535 gives -1.
                                    if (param.clsAdjustmentParameters.usZoomLeft != 65535)
                                    {
                                        iLoupeX = param.clsAdjustmentParameters.usZoomLeft + param.clsAdjustmentParameters.usWidth / 2;
                                    }
                                    else
                                    {
                                        iLoupeX = -1;
                                    }
                                    if (param.clsAdjustmentParameters.usZoomTop != 65535)
                                    {
                                        iLoupeY = param.clsAdjustmentParameters.usZoomTop + param.clsAdjustmentParameters.usHeight / 2;
                                    }
                                    else
                                    {
                                        iLoupeY = -1;
                                    }
                                }
                                else if (param.clsAdjustmentParameters.uiDevelopingDesignation == 3)
                                {
                                    // Designation 3 stores the loupe bitmap and centre like
                                    // designation 2, but with no check against m_rectRequest.
                                    m_rectRequest = new Rectangle();
                                    m_LoupeImage = bmOutputImage;
                                    if (param.clsAdjustmentParameters.usZoomLeft != 65535)
                                    {
                                        iLoupeX = param.clsAdjustmentParameters.usZoomLeft + param.clsAdjustmentParameters.usWidth / 2;
                                    }
                                    else
                                    {
                                        iLoupeX = -1;
                                    }
                                    if (param.clsAdjustmentParameters.usZoomTop != 65535)
                                    {
                                        iLoupeY = param.clsAdjustmentParameters.usZoomTop + param.clsAdjustmentParameters.usHeight / 2;
                                    }
                                    else
                                    {
                                        iLoupeY = -1;
                                    }
                                }
                            }
                            else if (null != bmOutputImage)
                            {
                                // Designation 10 keeps the auto-adjust size in step with the
                                // returned size, then shows the bitmap as a zoomed overlay on the
                                // picture box.
                                if (10 == param.clsAdjustmentParameters.uiDevelopingDesignation)
                                {
                                    if (null != param.clsAutoAdjustmentParameters)
                                    {
                                        param.clsAutoAdjustmentParameters.usWidth = param.clsAdjustmentParameters.usWidth;
                                        param.clsAutoAdjustmentParameters.usHeight = param.clsAdjustmentParameters.usHeight;
                                    }

                                    // The base is upscaled only when both its width and height
                                    // differ from the output and its width is smaller. Example: a
                                    // 600x400 base with a 1200x800 output is redrawn at 1200x800.
                                    if ((m_ImageBase.Width != param.clsAdjustmentParameters.usWidth
                                        && m_ImageBase.Height != param.clsAdjustmentParameters.usHeight) && m_ImageBase.Width < param.clsAdjustmentParameters.usWidth)
                                    {
                                        Bitmap bitmap = null;
                                        bitmap = new Bitmap(param.clsAdjustmentParameters.usWidth, param.clsAdjustmentParameters.usHeight);
                                        Graphics g = Graphics.FromImage(bitmap);
                                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                                        g.DrawImage(m_ImageBase, 0, 0, bitmap.Width, bitmap.Height);
                                        g.Dispose();
                                        m_releaseTemp = m_ImageBase;
                                        m_ImageBase = bitmap;
                                    }

                                    // The zoom factor is looked up in
                                    // m_fDisplayMagnificationStepRw at the zoom combo box's
                                    // selected index, so that index must be within the array.
                                    pictBox.zoomImage(
                                            bmOutputImage,
                                            param.clsAdjustmentParameters.usZoomLeft,
                                            param.clsAdjustmentParameters.usZoomTop,
                                            m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex]);
                                }
                                else if (9 == param.clsAdjustmentParameters.uiDevelopingDesignation)
                                {
                                    // Designation 9 takes the output bitmap as the new base, then
                                    // paints a clone of the main process's quick image over it at
                                    // the full base size.
                                    m_releaseTemp = m_ImageBase;
                                    m_ImageBase = bmOutputImage;

                                    Graphics g = Graphics.FromImage(m_ImageBase);
                                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                                    g.DrawImage((Image)m_mainProcess.quickImage.Clone(),
                                                0,
                                                0,
                                                m_ImageBase.Width,
                                                m_ImageBase.Height);
                                    g.Dispose();

                                    // Marks the picture box as showing a zoom loupe after the
                                    // quick image has been drawn.
                                    pictBox.isZoomLoupe = true;
                                }
                                else
                                {
                                    // Other designations drop any zoom overlay and use the output
                                    // bitmap directly as the new base image.
                                    pictBox.ClearZoomImage();
                                    m_releaseTemp = m_ImageBase;
                                    m_ImageBase = bmOutputImage;
                                }
                            }
                            else
                            {
                                // With no output bitmap, the base image stays and there is no
                                // previous image to hold.
                                m_releaseTemp = null;
                            }

                            //Guideボタン押下後、通常Fetch不要の現像が実行された場合、Guide定義ファイルを削除する
                            if ((param.clsAdjustmentParameters.uiDevelopingDesignation != 2
                                    && param.clsAdjustmentParameters.uiDevelopingDesignation != 3))
                            {
                                File.Delete(m_GuideCtl.strWarningCachePath);
                            }
                        }
                        else
                        {
                            // The retry's own result is shown instead, so this output bitmap is
                            // disposed straight away.
                            if (null != bmOutputImage)
                            {
                                bmOutputImage.Dispose();
                                bmOutputImage = null;
                            }
                        }

                        // Same return-and-replace rule as the other branches, but lens info,
                        // camera file and unique ID are overwritten only when nonzero, so a zero
                        // handle keeps the previous value.
                        if (IntPtr.Zero != m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage
                            && m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage != cpInputImage)
                        {
                            m_mainProcess.returnSurface(m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage);
                        }
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage = cpInputImage;
                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel = rcInputImagePixel;
                        if (IntPtr.Zero != cpLensInfo)
                        {
                            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo = cpLensInfo;
                        }
                        if (IntPtr.Zero != cpCamFile)
                        {
                            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpCamFile = cpCamFile;
                        }
                        if (IntPtr.Zero != param.clsAdjustmentParameters.pImageUniqueID)
                        {
                            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                        }

                        // gManaged_1024 start nested
                        if (this.IsDisposed)
                        {
                            if (null != bmOutputImage)
                            {
                                bmOutputImage.Dispose();
                                bmOutputImage = null;
                            }
                            LanveNorUtility.Log("!!! Already ReviewWindow disposed.");
                            break;
                        }
                        // gManaged_1024 end nested

                        if (false == m_bAdjustParamBackup)
                        {
                            // The output pointer is kept only when nonzero, so an empty result
                            // does not clear the previous one.
                            if (param.cpOutputImage != IntPtr.Zero)
                            {
                                m_pOutputImatePtr = param.cpOutputImage;
                            }

                            LanveNorUtility.Log("/*-*/ try setProgressValue 100");

                            // Progress 100 is posted with the parameters only for a result that is
                            // shown, not for one that starts a retry.
                            this.BeginInvoke(new setProgressValueDelegate(setProgressValue), new object[] { 100, param });
                        }

                        if (E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END == m_eRevWindowSts)
                        {
                            m_eRevWindowSts = E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END;
                        }

                        LanveNorUtility.Log("m_eRevWindowSts["+ m_eRevWindowSts.ToString() + "]");

                        // First retry: the backup parameters are merged into the live ones and a
                        // new request is sent with the surfaces now in the slot, after which the
                        // flag is cleared and the cache file removed.
                        if (m_bAdjustParamBackup)
                        {
                            LanveNorUtility.Log("First retry Start.");
                            LanveNorUtility.Log("Buckup.FieldPresents0 : 0x" + m_AdjustParamBackup.ulFieldPresents0.ToString("X8"));
                            LanveNorUtility.Log("Buckup.FieldPresents1 : 0x" + m_AdjustParamBackup.ulFieldPresents1.ToString("X8"));
                            LanveNorUtility.Log("Buckup.FieldPresents2 : 0x" + m_AdjustParamBackup.ulFieldPresents2.ToString("X8"));
                            LanveNorUtility.Log("Buckup.FieldPresents3 : 0x" + m_AdjustParamBackup.ulFieldPresents3.ToString("X8"));
                            LanveNorUtility.Log("Buckup.FieldPresents4 : 0x" + m_AdjustParamBackup.ulFieldPresents4.ToString("X8"));
                            LanveNorUtility.Log("Buckup.FieldPresents5 : 0x" + m_AdjustParamBackup.ulFieldPresents5.ToString("X8"));

                            // 後段でファイルを消すので FilterMode の check が必要
                            if (m_MultiCtrlMid.FilterMode == EmFilterMode.X3F_MODE ||
                                m_MultiCtrlMid.FilterMode == EmFilterMode.AUTO_MODE)
                            {
                                // 書き込みなどフィールドはデフォルトのままの m_AdjustParamBackup に再度パラメータを設定
                                AdjustmentParametersIF FillAdjust = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
                                // In X3F or AUTO mode, the backup is filled again from the main
                                // process for the selected setting text and colour and mono
                                // sections.
                                FillAdjust.eColorSec = m_eColorSection;
                                FillAdjust.eMonoSec = m_eMonoSection;
                                m_mainProcess.getAdjustmentParameters(m_MultiCtrlMid.FilterMode,
                                                                      m_reviewWindowNo,
                                                                      m_MultiCtrlMid.cmbSetting.SelectedText,
                                                                      FillAdjust,
                                                                      ref m_AdjustParamBackup);
                                FillAdjust.Dispose();
                                // Ridx ファイルがないとUsWidth, usHeightに0が入るのでその対応
                                if (m_AdjustParamBackup.usHeight == 0 && m_AdjustParamBackup.usWidth == 0)
                                {
                                    m_AdjustParamBackup.usWidth = param.clsAdjustmentParameters.usWidth;
                                    m_AdjustParamBackup.usHeight = param.clsAdjustmentParameters.usHeight;
                                }
                            }
                            // Trimming edges are copied on their own after Synthesize. Binning,
                            // GPU use and the saved GPU card come from the window's own fields, so
                            // the user's choices carry into the retry.
                            m_AdjustParam.Synthesize(m_AdjustParamBackup);
                            m_AdjustParam.usTrimmingBottom = m_AdjustParamBackup.usTrimmingBottom;
                            m_AdjustParam.usTrimmingLeft = m_AdjustParamBackup.usTrimmingLeft;
                            m_AdjustParam.usTrimmingTop = m_AdjustParamBackup.usTrimmingTop;
                            m_AdjustParam.usTrimmingRight = m_AdjustParamBackup.usTrimmingRight;

                            //編集画面を閉じるまでは，設定した値が保持されるよう修正
                            m_AdjustParam.eBinningSetting = m_eBinningSetting;
                            m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
                            m_AdjustParam.stSavedGPUCard = m_stbGPU;

                            // A clone is sent, so the live parameters can still change while the
                            // retry runs; the input image, lens info and rectangle come from this
                            // window's slot.
                            m_mainProcess.setOrDerParamFirstRetry(m_AdjustParam.clone(),
                                            m_item.imageFileInfoItem.imageFileInfo,
                                            m_funcProgressBarCallBack,
                                            IntPtr.Zero,
                                            m_funcImageEditEndCallBack,
                                            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage,
                                            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                                            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel,
                                            m_MultiCtrlMid.FilterMode,
                                            param.clsAutoAdjustmentParameters,
                                            this);

                            //QuatroProX_要望書_見直_補正価値決定_設定1_Start
                            m_mainProcess.setAjustmentValue(m_reviewWindowNo - 1);
                            //QuatroProX_要望書_見直_補正価値決定_設定1_End

                            LanveNorUtility.Log("AdjustParam.FieldPresents0 : 0x" + m_AdjustParam.ulFieldPresents0.ToString("X8"));
                            LanveNorUtility.Log("AdjustParam.FieldPresents1 : 0x" + m_AdjustParam.ulFieldPresents1.ToString("X8"));
                            LanveNorUtility.Log("AdjustParam.FieldPresents2 : 0x" + m_AdjustParam.ulFieldPresents2.ToString("X8"));
                            LanveNorUtility.Log("AdjustParam.FieldPresents3 : 0x" + m_AdjustParam.ulFieldPresents3.ToString("X8"));
                            LanveNorUtility.Log("AdjustParam.FieldPresents4 : 0x" + m_AdjustParam.ulFieldPresents4.ToString("X8"));
                            LanveNorUtility.Log("AdjustParam.FieldPresents5 : 0x" + m_AdjustParam.ulFieldPresents5.ToString("X8"));
                            // Cleared only after the retry request has been sent.
                            m_bAdjustParamBackup = false;

                            System.IO.File.Delete(m_strCachePath);
                        }
                        else
                        {
                            // Only a normal result copies parameters back into the window. This
                            // happens when a picker was used, or in auto mode for any designation
                            // except 9.
                            if (EIFReturnCode.Success == ((EIFReturnCode)returnStatus))
                            {
                                if (E_SELF_ADJ.E_SELF_ADJ_NONE != param.pickerMode ||
                                    (m_MultiCtrlMid.FilterMode == EmFilterMode.AUTO_MODE &&
                                     param.clsAdjustmentParameters.uiDevelopingDesignation != 9))
                                {
                                    //FieldPresentは，フラグとして使用しているため，再生時にコピーしても意味がない。
                                    //保持しておいて、coryしてから再生する
                                    if (E_SELF_ADJ.E_SELF_ADJ_NONE != param.pickerMode)
                                    {
                                        // All six field-present words are saved before copy and
                                        // restored afterwards, so the window keeps its own flags
                                        // while taking the picker's values.
                                        uint uiFieldPresent0 = m_AdjustParam.ulFieldPresents0;
                                        uint uiFieldPresent1 = m_AdjustParam.ulFieldPresents1;
                                        uint uiFieldPresent2 = m_AdjustParam.ulFieldPresents2;
                                        uint uiFieldPresent3 = m_AdjustParam.ulFieldPresents3;
                                        uint uiFieldPresent4 = m_AdjustParam.ulFieldPresents4;
                                        uint uiFieldPresen51 = m_AdjustParam.ulFieldPresents5;

                                        param.clsAdjustmentParameters.copy(ref m_AdjustParam);

                                        //QuatroProX_要望書_見直_補正価値決定_設定2_Start
                                        m_mainProcess.setAjustmentValue(m_reviewWindowNo - 1);
                                        //QuatroProX_要望書_見直_補正価値決定_設定2_End

                                        m_AdjustParam.ulFieldPresents0 = uiFieldPresent0;
                                        m_AdjustParam.ulFieldPresents1 = uiFieldPresent1;
                                        m_AdjustParam.ulFieldPresents2 = uiFieldPresent2;
                                        m_AdjustParam.ulFieldPresents3 = uiFieldPresent3;
                                        m_AdjustParam.ulFieldPresents4 = uiFieldPresent4;
                                        m_AdjustParam.ulFieldPresents5 = uiFieldPresen51;
                                    }
                                    else if (param.clsAutoAdjustmentParameters != null)
                                    {
                                        //auto develop設定panameters
                                        param.clsAutoAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
                                    }
                                    else
                                    {
                                        // NONE設定の場合
                                        param.clsAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
                                    }
                                }
                            }

                            // gManaged_1024 start nested
                            if (this.IsDisposed)
                            {
                                // The window may close while the parameters are being copied, so
                                // it is checked once more before UpdateReviewWindow is posted.
                                if (null != bmOutputImage)
                                {
                                    bmOutputImage.Dispose();
                                    bmOutputImage = null;
                                }
                                LanveNorUtility.Log("!!! Already ReviewWindow disposed.");
                                break;
                            }
                            // gManaged_1024 end nested
                            this.BeginInvoke(new updateReviewWindow(UpdateReviewWindow), false);

                            // A pending first-retry dialog order left in the main process is
                            // carried out after the window update is queued.
                            if (m_mainProcess.eRpFirstRetryDlgOrder != E_RPEventID.E_RP_EVENT_NONE)
                            {
                                m_mainProcess.getRequestProcessExecuteDlgFirstRetry(m_mainProcess.eRpFirstRetryDlgOrder, null);
                            }
                        }

                        // The backup is disposed at the end of every normal result, whether or not
                        // a retry was sent.
                        if (null != m_AdjustParamBackup)
                        {
                            m_AdjustParamBackup.Dispose();
                            m_AdjustParamBackup = null;
                        }
                    }
                    }
                    catch (LanveNorException eMsg)
                    {
                        // The exception is tagged with this window and the item's file name before
                        // it is rethrown to the caller.
                        m_reviewWindowErrorClose = true;
                        eMsg.oWindow = this;
                        eMsg.strFileName = m_item.FileName;
                        throw eMsg;
                    }
                    catch (Exception eMsg)
                    {
                        // Any other exception marks the window for error close and is passed, with
                        // the file name and this window, to throwDortanexException.
                        m_reviewWindowErrorClose = true;
                        LanveNorException.throwDortanexException(eMsg, m_item.FileName, this);
                    }
                    finally
                    {
                        // Runs for all three success-type statuses, after a normal end, a break or
                        // an exception, and queues the window-info update.
                        BeginInvoke(new windowInfoUpdateDelegate(windowInfoUpdateAfterEdit));
                        Console.WriteLine("パラメータ調整エンド: " +
                            DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                        // Designation 9 and Compose_Complete keep m_QuickAdjustParam. Otherwise,
                        // designation 10 with quick parameters set deletes the cache file and
                        // waits on a palette quick request, and every other case clears the quick
                        // parameters.
                        if (param.clsAdjustmentParameters.uiDevelopingDesignation != 9 &&
                            returnStatus != (int)EIFReturnCode.Compose_Complete)
                        {
                            if ((param.clsAdjustmentParameters.uiDevelopingDesignation == 10) &&
                                (m_QuickAdjustParam != null))
                            {
                                //Ridx削除. UserAdjustに反映__2014/04/14
                                System.IO.File.Delete(m_strCachePath);
                                Invoke(new getEditImageRequestDelegate(getEditImageRequestQuick),
                                       E_RPEventID.E_RP_EVENT_PALETTE);
                            }
                            else
                            {
                                m_QuickAdjustParam = null;
                            }
                        }
                    }

                    LanveNorUtility.Log();

                    break;

                default:
                    // Any other status marks the window for error close, maps the status to a
                    // message ID and queues the error dialog with the file name in brackets.
                    m_reviewWindowErrorClose = true;
                    eErrID = Utility.chgErrMsgId(returnStatus);
                    BeginInvoke(new ErrDialog.showErrDialoDelegate(ErrDialog.showErrDialog),
                        eErrID, "[" + imageFileInfo.FileName + "]", this, null);
                    break;
            }
        }

        /// <summary>
        /// フルレゾ撮影データかどうかに合わせて
        /// フルレゾ撮影ボタンを更新する
        /// </summary>
        private void initFullResStatus()
        {
            // JPEG always opens in full-resolution mode with the button disabled. Otherwise, with
            // the preference on, the mode follows IsSpecialUiFullRes and the button stays
            // disabled; with it off, the mode is off and the button is enabled only when the
            // capability reports true. Each path ends with UpdateToolBarControl.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG)
            {
                m_bFullResMode = true;

                // JPGの場合はすべて通常モードで開く
                btnFullres.Enabled = false;

                // ツールを更新
                UpdateToolBarControl();
            }
            else
            {
                // フルレゾオプションがある場合例外
                if (CommonPreference.bFullResolutionMode)
                {
                    if (m_Capability.IsSpecialUiFullRes())
                    {
                        // 画像データがFullResになっている場合は通常
                        m_bFullResMode = true;
                    }
                    else
                    {
                        m_bFullResMode = false;
                    }
                    btnFullres.Enabled = false;
                    UpdateToolBarControl();
                }
                else
                {
                    m_bFullResMode = false;
                    if (m_Capability.IsSpecialUiFullRes())
                    {
                        btnFullres.Enabled = true;
                    }
                    else
                    {
                        btnFullres.Enabled = false;
                    }
                    UpdateToolBarControl();
                }
            }
        }

        // CtmRvToolGuideBtnsS関連

        /// <summary>
        /// ツールバーを更新
        /// </summary>
        public void updateRvTool()
        {
            // Does nothing until the guide toolbar exists; otherwise it copies the main window's
            // m_updateAndLens as an int into AppUpdateMode, then updates and repaints the toolbar.
            if (null != toolBtns)
            {
                this.toolBtns.AppUpdateMode = (int)MainWindow.GetInstance(null).m_updateAndLens;
                this.toolBtns.update();
                this.toolBtns.Refresh();
            }
        }

        #endregion
    }
}
