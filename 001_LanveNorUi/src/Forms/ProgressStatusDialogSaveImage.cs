/*
 * Shows a progress dialog that saves a list of images one at a time on a background task and lets
 * the user cancel partway through. The constructor copies the items and output settings and builds
 * loadThread. That task starts the first save through imageSaveMainStart, or imageSaveReviewStart
 * in review mode. It then polls imageSaveCompleteSem and starts the next item each time
 * ImageEditEndCallBack has counted a finished save. request_Image turns the dialog's Ifd, filter
 * mode and settings group into processing parameters and asks the main view to buffer the image.
 * Cancelling runs dialogCancel, funcSaveImageLoadThread and dialogCancelOnMain, which share the
 * cancelled and imageSaveCancelled flags with the worker, wait for it, then drop removed items
 * from the main list.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

using FileIomanagerCommon = Common_MAUI.LanveNor.Common;

namespace LanveNor.Ui.Forms;
[XamlFilePath("OtherDialog/ProgressDialog/ProgressStatusDialogSaveImage/ProgressStatusDialogSaveImage.xaml")]
public partial class ProgressStatusDialogSaveImage : ProgressStatusDialogBaseController
{
    public event EventHandler Finish;

    /// <summary>
    /// Builds the controls and hooks the cancel button and the Loaded handler; unlike the other
    /// constructor it creates no loadThread and copies no items.
    /// </summary>
    public ProgressStatusDialogSaveImage()
    {
        InitializeComponent();
        Initialize();
        this.Loaded += OnHandlerChangedLayout;

    }

    /// <summary>
    /// The item list is copied into a new List, so removals made later in dialogCancelOnMain do not
    /// change the caller's list. loadThread is only created here, not started. clAdjustParamReview
    /// is stored only when filterMode is EM_FILTER_MODE_REVIEW.
    /// </summary>
    public ProgressStatusDialogSaveImage(List<CtmListViewItem> itemList, string outPath, string filename, string extension, Ifd ifd, EmFilterMode filterMode, bool x3fChecked, string customColorName, string customMonoName, E_SPPA_SELECT_GROUP eSection, ClassAdjustmentParameters clAdjustParamReview = null) : base()
    {
        InitializeComponent();

        Initialize();

        this.itemList = new List<CtmListViewItem>(itemList);
        this.outPath = outPath;
        this.filename = filename;
        this.extension = extension;

        this.customColorName = customColorName;
        this.customMonoName = customMonoName;

        ((StubFunc) retainFunc).removeItemList = new List<CtmListViewItem>();

        imgThumb.Source = null;
        // With items, the first one is shown at once with its small thumbnail and page text "1 /
        // n", e.g. "1 / 4" for four items.
        if (itemList.Count == 0)   //Maybe don't have focused item.
        {
            lblFileName.Text = "--------";
            lblPage.Text = "- / -";
        }
        else
        {
            lblFileName.Text = Path.GetFileNameWithoutExtension(itemList[0].fileFullPathName);
            lblPage.Text = "1 / " + itemList.Count;
            imgThumb.Source = ImageConvert.ConvertThumbnailMFC2MAUI(itemList[0].imageThumbnail.smallThumb);
        }

        this.x3fChecked = x3fChecked;
        this.ifd = new Ifd(ifd);  //decouple

        this.filterMode = filterMode;
        this.eSection = eSection;

        // result starts at -1, which dialogCancelOnMain treats as "no result yet" when deciding
        // whether to wait.
        cancelled = false;
        imageSaveCancelled = false;
        result = -1;

        // Worker body: it starts the first save, then busy-polls imageSaveCompleteSem, and each
        // completion the callback counts advances iIndex and starts the next item, so saves run
        // strictly one after another. The loop reads the constructor's itemList parameter, whose
        // count equals this.itemList at construction. With three items, the third completion takes
        // iIndex to 3 and the next pass exits.
        loadThread = new Task(() =>
        {
            try
            {
                imageSaveCompleteSem = 0;
                imageSaveCancelled = false;
                iIndex = 0;

                if (filterMode != EmFilterMode.EM_FILTER_MODE_REVIEW)
                {
                    lastImage = emDefaultApp.MainProcess.GetCurrentImage();
                    imageSaveMainStart();
                }
                else
                {
                    this.clAdjParamReview = clAdjustParamReview;
                    imageSaveReviewStart();
                }

                emDefaultApp.Log(this.filterMode.ToString() + ": Waiting image edit end....");
                iIndex = 0;

                while (true)
                {
                    // Running past the last item raises imageSaveCancelled, the same flag cancel
                    // uses, so both ways of ending look alike to the rest of the dialog.
                    if (iIndex >= itemList.Count)
                    {
                        imageSaveCancelled = true;
                        break;
                    }
                    // Either flag, set by cancel or by a declined failure dialog in
                    // ImageEditEndCallBack, ends the loop without starting another save.
                    if ((!cancelled && !imageSaveCancelled))
                    {
                        if (imageSaveCompleteSem > 0)
                        {
                            emDefaultApp.Log("Continue image edit: " + filename + "." + extension);
                            imageSaveCompleteSem--;
                            iIndex++;
                            // The bound check stops the last completion from indexing past the
                            // list; the next pass then leaves through the check at the top.
                            if (iIndex < itemList.Count)
                                imageSaveMainStart();
                        }
                    }
                    else
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are handed to the error manager instead of escaping, so the task normally
                // ends as RanToCompletion, the state funcSaveImageLoadThread waits for.
                emDefaultApp.ErrorManager.SetExceptionError(ex);
            }
        });

    }

    private void OnHandlerChangedLayout(object sender, EventArgs evt)
    {
        lyCmb.IsEnabled = false;
        lyCmb.Focus();
    }

    private void Initialize()
    {
        btnCancel.Click += dialogCancel;
    }

    #region override
    public void AwakeFromNib()
    {
        base.AwakeFromNib();
    }

    public void dialogOk(object sender, EventArgs e)
    {

    }
    public void dialogCancel(object sender, EventArgs e)
    {
        // A source image file being processed is take into account.
        funcSaveImageLoadThread();
    }

    /// <summary>
    /// Final cancel step. It marks the dialog cancelled and polls every 100 ms until no completion
    /// is pending. It then frees the latest processed image and, if no result exists yet, waits for
    /// one. When result is 0, the items in removeItemList are taken out of the main list view.
    /// </summary>
    private void dialogCancelOnMain()
    {
        this.DialogResult = EmDialogResult.EM_DIALOG_RESULT_CANCEL;

        cancelled = true;

        // The do-while sleeps at least once even when no completion is pending.
        do
        {
            Sleep(100);
        } while (imageSaveCompleteSem > 0);

        emDefaultApp.ImageProcessingManager.LatestImageFree();

        // With no result yet, the worker is told to stop and the wait ends once a result appears,
        // the task has finished, or the task was never started.
        if (result == -1)
        {
            imageSaveCancelled = true;

            do
            {
                Sleep(100);
            } while ((result == -1) && !loadThread.IsCompleted && (loadThread.Status != TaskStatus.Created));
        }

        try {
            //image saving cancelled
            if (result == 0)
            {
                // Recorded items are removed from this dialog's copy first, and the remaining list
                // then goes to MAINVIEW.RemoveListViewItemsThenFocus; the 0x0409 message is sent
                // only when at least one item was recorded.
                foreach (var item in ((StubFunc)retainFunc).removeItemList)
                {
                    itemList.Remove(item);

                }
                const uint MSG_SPPA_PROGRESS_MOVE = 0x0409;
                MAINVIEW.RemoveListViewItemsThenFocus(itemList);
                if (((StubFunc)retainFunc).removeItemList.Count > 0)
                    Execute(MSG_SPPA_PROGRESS_MOVE, null, 0);

            }

            // The sound plays whether or not items were removed; any exception in this block is
            // logged through emDefaultApp.Error and not rethrown.
            SoundManager.PlayShutterMute();
        }
        catch (Exception ex)
        {
            emDefaultApp.Error(ex.Message);
        }
    }
 
    /// <summary>
    /// Must run on the main thread; imageSaveMainStart and imageSaveReviewStart post it there. Page
    /// text is 1-based, so nIdx 2 of 5 items reads "3 / 5". SP_PA, DevelopAndSave and GR_JPEG show
    /// the source file name as is, and other modes append "." plus the dialog's extension.
    /// </summary>
    protected void DisplayThumbnail(int nIdx)
    {
        imgThumb.Source = ImageConvert.ConvertThumbnailMFC2MAUI(itemList[nIdx].imageThumbnail.largeThumb);

        if (filterMode == EmFilterMode.EM_FILTER_MODE_SP_PA ||
            filterMode == EmFilterMode.EM_FILTER_MODE_SP_DevelopAndSave ||
            filterMode == EmFilterMode.EM_FILTER_MODE_GR_JPEG)
        {
            lblFileName.Text = Path.GetFileName(itemList[nIdx].fileFullPathName);
        }
        else
        {
            lblFileName.Text = Path.GetFileName(itemList[nIdx].fileFullPathName) + "." + extension;
        }
        lblPage.Text = (nIdx + 1) + " / " + itemList.Count;
    }

    /// <summary>
    /// It disables the cancel label and raises imageSaveCancelled so the worker loop exits. It also
    /// discards pending completion counts. It then polls every 100 ms until loadThread is either
    /// still unstarted (Created) or finished (RanToCompletion) before the final cleanup on the main
    /// path.
    /// </summary>
    private void funcSaveImageLoadThread()
    {

        lblCancel.IsEnabled = false;
        imageSaveCancelled = true;
        // Emptying the counter lets the wait loop in dialogCancelOnMain, which repeats while the
        // counter is positive, end after its first sleep unless a new completion arrives.
        while (imageSaveCompleteSem > 0)
        {
            imageSaveCompleteSem--;
        }

        do
        {
            Sleep(100);
        } 
        while (loadThread.Status != TaskStatus.Created && 
                loadThread.Status != TaskStatus.RanToCompletion);
        
        dialogCancelOnMain();
    }


    //save one by one
    private void imageSaveMainStart()
    {
        // iIndex is copied before posting because the worker may advance it before the main thread
        // runs DisplayThumbnail.
        int nDisplayIndex = iIndex;
        MainThread.BeginInvokeOnMainThread(() => DisplayThumbnail(nDisplayIndex));

        string strFilename;

        // ImageEditEndCallBack compares the returned source image with lastInputItem, so it has to
        // be set before any request is sent.
        lastInputItem = itemList[iIndex];

        // Normal files are saved through request_Image with this dialog's settings; other file
        // types go through getEditImage instead.
        if (itemList[iIndex].imageFileInfo.filterMode == FileIomanagerCommon.EM_FILE_TYPE.EM_FILE_TYPE_NORMAL)
        {
            strFilename = Path.GetFileNameWithoutExtension(itemList[iIndex].fileFullPathName);   //original name
            // For example, "IMG_0001.jpg" with extension ".tif" gives "IMG_0001_TMP_tif", since
            // every dot is stripped from the extension.
            strFilename = strFilename + "_TMP_" + extension.Replace(".","");                    //temp name for calling SaveToFile()

            request_Image(true);
        }
        else
        {
            //for prevent losing X3F data
            strFilename = Path.GetFileName(itemList[iIndex].fileFullPathName);   //original name

            getEditImage(iIndex);
        }

        string orgPath = itemList[iIndex].fileFullPathName;
        var tempName = Path.GetFileNameWithoutExtension(itemList[iIndex].fileFullPathName);
        // pathInfo is the current directory plus the source name without extension; both paths are
        // switched to forward slashes so the equality test is not thrown off by separator style
        // alone.
        string pathInfo = Common_MAUI.LanveNor.Common.FileUtility.GetCurDirectory() + "/" + tempName;
        pathInfo = pathInfo.Replace("\\", "/");
        orgPath = orgPath.Replace("\\", "/");
        if ((filterMode == EmFilterMode.EM_FILTER_MODE_SP_PA || filterMode == EmFilterMode.EM_FILTER_MODE_SP_DevelopAndSave || filterMode == EmFilterMode.EM_FILTER_MODE_LN) || pathInfo == orgPath)
        {
            bool hitSame = false;
            // Looks for another item in the batch (the current index is skipped) whose full path
            // equals outPath/name.extension while that file exists, i.e. the save would land on
            // another source in the list.
            foreach (var (item, index) in itemList.WithIndex())
            {
                if (index == iIndex) continue;
                try
                {
                    if (Common_MAUI.LanveNor.Common.FileUtility.IsExistFile(outPath + "/" + tempName + "." + extension) && pathInfo == orgPath)
                    {
                        if (item.fileFullPathName == outPath + "/" + tempName + "." + extension)
                        {
                            hitSame = true;
                            break;
                        }
                    }
                    else
                    {
                        if (File.Exists(outPath + "/" + tempName + "." + extension) && item.fileFullPathName == outPath + "/" + tempName + "." + extension)
                        {
                            hitSame = true;
                            break;
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                    //This is ok. Next loop preventing the progress indicator locking.
                }

            }
            // On a clash, suffixes "+0", "+1", … up to "+9998" are tried in outPath with the
            // extension set by FilePath.ChangeToExtension. The first name with no existing file
            // sends request_Image again. For example, if "/out/A+0" with that extension exists,
            // "+1" is tried next. A throw, or running out of suffixes, returns without a further
            // request.
            if (hitSame)
            {
                PLOG.Inf("Filename conflicted: Add '+x' and retry saving.");
                var conflictedCount = 0;
                var saveSuccess = false;
                while (conflictedCount < 9999)     //4-digit int
                {
                    string conflictName = outPath + "/" + tempName + "+" + conflictedCount;
                    FilePath filePathAdded = new FilePath(conflictName);
                    filePathAdded.ChangeToExtension(extension);
                    if (!File.Exists(filePathAdded.StrPath()))
                    {
                        try
                        {
                            request_Image(true);

                            saveSuccess = true;
                            break;
                        }
                        catch (Exception e)
                        {
                            saveSuccess = false;
                            PLOG.Inf("Saving error: Exception: " + e.Message);
                            break;
                        }
                    }
                    else
                    {
                        conflictedCount++;
                        PLOG.Inf("Filename conflicted: Add '+' one more.");
                    }
                }
                if (!saveSuccess)
                {
                    return;
                }
            }
        }
    }

    //save via memory
    private void imageSaveReviewStart()
    {
        // Review mode saves only the first item: it shows item 0, clears the completion counter
        // and sends one request_Image call with bUpdateLabel set.
        MainThread.BeginInvokeOnMainThread(() => DisplayThumbnail(0));

        imageSaveCompleteSem = 0;

        lastInputItem = itemList[iIndex];
        request_Image(true, true);
    }

    #endregion

    /// <summary>
    /// Completion callback for one save. The counter is raised before any early return, so the
    /// worker loop advances even for a null input pointer or an image that does not match
    /// lastInputItem; without that it would keep polling until cancel. Status 1 or 2 shows the
    /// failure dialog, and declining it sets both cancel flags so the worker stops. Any other
    /// status needs no action here.
    /// </summary>
    public void ImageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, SKBitmap bmOutputImage, stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus, FuncImagePram param)
    {
        imageSaveCompleteSem++;
        if (cpInputImage == IntPtr.Zero)   //trouble escape
            return;

        MainObject mainObject = new MainObject(cpInputImage);
        if (new InputImage_IMAGE(mainObject).uFocusedImage != lastInputItem.pSourceImage)  //trouble escape
            return;

        if (returnStatus == 1)
        {
            if (!IMesLogging.ShowFileOperationFailedDlg_OkCancel(ref gDefLoggingMessage, lastInputItem.fileFullPathName, "OutputImageSaveFaile"))
            {
                cancelled = true;
                imageSaveCancelled = true;
                emDefaultApp.Error("EM_ERR_ID_GUI_036");
            }
        }
        else if (returnStatus == 2)
        {
            if (!IMesLogging.ShowFileOperationFailedDlg_OkCancel(ref gDefLoggingMessage, lastInputItem.fileFullPathName, "OutputImageSaveFaile"))
            {
                cancelled = true;
                imageSaveCancelled = true;
                emDefaultApp.Error("EM_ERR_ID_GUI_036");
            }
        }
    }

    /// <summary>
    /// Builds the save parameters and queues one buffering request. It starts from the main view's
    /// current parameters and applies the chosen settings group. Then come the Ifd overrides or
    /// custom-colour choices, the per-mode output type, the output size and pixel rate, and, for
    /// SP_PA, the lens correction data.
    /// </summary>
    private void request_Image(bool bUpdateThumbnail, bool bUpdateLabel = false)
    {
        S_DEV_PARAM_     devParam    = new S_DEV_PARAM_();
        //--------------------------------------------------------------------------------
        S_BASIC_PARAM_   basicParam  = new S_BASIC_PARAM_();
        S_PROFILE_PARAM_ profileParam= new S_PROFILE_PARAM_();
        S_DISP_PARAM_    dispParam   = new S_DISP_PARAM_();
        //--------------------------------------------------------------------------------
        S_GROUPS_ptr pGroup;
        var labSettingStatus = true;
        //--------------------------------------------------------------------------------

        MAINVIEW.RequestParameter(out basicParam, out profileParam, out dispParam, out pGroup, true);

        Localization language = emDefaultApp.MainProcess.GetCurrentImage().languageSetting;
        // SPPA_SELECT_INVALID skips the group step. When the group's apply result carries the
        // BC_NORMALIZE bit, output is forced to black and white and labSettingStatus is cleared,
        // so the no-Ifd branch below does not turn that black and white back into UserWB.
        if (eSection != E_SPPA_SELECT_GROUP.SPPA_SELECT_INVALID)
        {
            UInt32 uRetStatus = S_USER_SETTING.emS(
                S_USER_SETTING: emDefaultApp.MainProcess.systemMgr.S_USER_SETTING__pUSER,
                language: language
            ).GetForApply(
                basicParam: ref basicParam, 
                profileParam: ref profileParam, 
                dispParam: ref dispParam, 
                groupSetting: ref pGroup, 
                eSection: eSection, 
                bForceEdit: true, 
                dispMask: E_DISP_FIELD.C_PARAM_DISP_UNKNOWN
            );

            if ((uRetStatus & (uint)E_RETSTATUS.C_RETSTATUS_BC_NORMALIZE) > 0)
            {
                labSettingStatus = false;
                dispParam.eColor = E_COLOR_BLACK_WHITE;
            }
        }
        // Each Ifd field overrides only when set: a multiplier above 1, a non-zero bit depth, and
        // a LUT or colour other than 0xFFFF. For mono output with uType below 5, the default
        // maximum becomes 256.0 for 8-bit output and 65536.0 otherwise. uType here is still the
        // value from RequestParameter, because the mode value is set below. Both save dialogs'
        // GetIfdSetting put 0xFFFF in AvOutLUT, so they skip the LUT branch.
        if (ifd.UseIfd)
        {

            if (ifd.MulInSize > 1)
                basicParam.fMultiple = (float)ifd.MulInSize;
            if (ifd.BitInSize != 0)
                basicParam.eOutBitDepth = (int)ifd.BitInSize;
            if (ifd.AvOutLUT != 0xFFFF)
            {
                profileParam.eUserLut = (int)ifd.AvOutLUT;
                S_CUSTOM_LUT_FILENAME __FILENAME;
                var rw = new CUSTOM_LUT_FILENAME_RW(out __FILENAME);
                rw.GetUserLutFilename(language.GetString(S_ENVIROMENTAL_SETTING_.PathUserLUT),
                                     __FILENAME,
                                     ref profileParam.szCustomLUT,
                                     (int)ifd.AvOutLUT);
            }
            if (ifd.AvOutColor != 0xFFFF)
            {
                dispParam.eColor = ifd.AvOutColor;
                if (ifd.AvOutColor == (int)Ifd.COLOR_MONO)
                {
                    if (dispParam.uType < 5)
                        dispParam.fMaximumDefaultValue = basicParam.eOutBitDepth == 8 ? 256.0F : 65536.0F;
                }
            }
        }
        else
        {
            // Without an Ifd, colour switches to UserWB in three cases: a custom mono name with
            // mono output, a custom colour name with colour output, or black-and-white output that
            // the group step did not force.
            if (!String.IsNullOrEmpty(customMonoName) && dispParam.eColor == Ifd.COLOR_MONO)
            {
                dispParam.eColor = (int)UserWB;
            }
            else if (!String.IsNullOrEmpty(customColorName) && dispParam.eColor != Ifd.COLOR_MONO)
            {
                dispParam.eColor = (int)UserWB;
            }
            else if (dispParam.eColor == E_COLOR_BLACK_WHITE && labSettingStatus == true)
            {
                dispParam.eColor = (int)UserWB;
            }
        }

        //--------------------------------------------------------------------------------
        if (filterMode == EmFilterMode.EM_FILTER_MODE_SP_PA)
            dispParam.uType = 7;
        else if (filterMode == EmFilterMode.EM_FILTER_MODE_SP_DevelopAndSave)
            dispParam.uType = 6;
        else if (filterMode == EmFilterMode.EM_FILTER_MODE_SP_Resave)
            dispParam.uType = 5;
        else if (filterMode == EmFilterMode.EM_FILTER_MODE_GR_JPEG)
        {
            dispParam.uType = 4;
            basicParam.nFileType = 0;   //File type is JPEG
            basicParam.fMainCompRate = basicParam.fMainCompRateDefault;
            basicParam.nJpegQualityPercent = basicParam.nJpegQualityDefault;
        }
        else if (filterMode == EmFilterMode.EM_FILTER_MODE_LN)
        {
            dispParam.uType = 8;
        }

        //--------------------------------------------------------------------------------
        S_PARAM_DISP_ dispDstParam = rwReport.GetObjectOfS_PARAM_DISP_(dispParam);  //dispParam is deep-sopied. GetLocalDispParam() distroys the original dispParam.
        // Created on first use so the adjustment object passed to the processing manager is never
        // null.
        if (imageGUIAdjust == null)
        {
            imageGUIAdjust = new ClassAdjustmentParameters();
        }
        //--------------------------------------------------------------------------------
        S_SIZE outSize = new S_SIZE(0, 0);
        float pixelRate = 1.0F;
        // pixelRate changes only for SP_PA and GR_JPEG, from the focused image's
        // orientation-corrected size. 8-bit output divides the width by 175 and 16-bit divides the
        // height by 214, e.g. width 3500 gives 20.0; other depths keep 1.0. In these two modes
        // outSize stays 0 × 0.
        if (filterMode == EmFilterMode.EM_FILTER_MODE_SP_PA || filterMode == EmFilterMode.EM_FILTER_MODE_GR_JPEG)
        {
            // Get a change ratio value of a screen pixel and an image pixel.
            S_SIZE         imageSizeOriginalPixel   = new S_SIZE(EXG.EMSRC_USER_SET.g_focusedInputImage.GetOutputImageWidthBasic(), EXG.EMSRC_USER_SET.g_focusedInputImage.GetOutputImageHeightBasic());
            if (dispParam.bOrientEffect)
            {
                imageSizeOriginalPixel.CascadeSwapWidthHeightIfNecessary(dispParam.ucOrientInfo);
            }

            switch (EXG.EMSRC_USER_SET.g_focusedInputImage.Convert_8bitTo16bit(dispParam.eBitDepth))
            {
                case C_OUTPUT_BIT_DEPTH_8:
                    pixelRate = (float)imageSizeOriginalPixel.cx / 175;
                    break;
                case C_OUTPUT_BIT_DEPTH_16:
                    pixelRate = (float)imageSizeOriginalPixel.cy / 214;
                    break;
            }
            if (filterMode == EmFilterMode.EM_FILTER_MODE_GR_JPEG)
            {
                // Change to RGB color for jpeg
                dispParam.eColor = (int)E_COLOR_RGB;
            }
        }
        else
        {
            // Other modes take the X3F dimensions (Resave with X3fAdj above 0) or the
            // orientation-swapped trimmed output size. They then scale it by fMultiple with
            // truncation, e.g. 4000 × 3000 at 0.5 gives 2000 × 1500.
            if (filterMode == EmFilterMode.EM_FILTER_MODE_SP_Resave && X3fAdj > 0)
            {
                outSize.cx = EXG.EMSRC_USER_SET.g_focusedInputImage.basicInfo.X3fParam.iWidth;
                outSize.cy = EXG.EMSRC_USER_SET.g_focusedInputImage.basicInfo.X3fParam.iHeight;
            }
            else
            {
                outSize.cx = EXG.EMSRC_USER_SET.g_focusedInputImage.basicInfo.TrmParam.iOutputWidth;
                outSize.cy = EXG.EMSRC_USER_SET.g_focusedInputImage.basicInfo.TrmParam.iOutputHeight;
                outSize.CascadeSwapWidthHeightIfNecessary(dispParam.ucOrientInfo);
            }

            outSize.cx = (int)(outSize.cx * basicParam.fMultiple);
            outSize.cy = (int)(outSize.cy * basicParam.fMultiple);
        }

        var lensCorrect = new LensCorrect_IMAGE();
        ref LensCorrect_IMAGE paramLensCorrect = ref lensCorrect;

        // For SP_PA, the GUI adjust mode decides distortion correction. Lens mode turns it on with
        // both parameter copies cleared. Any other mode turns it off and copies the GUI's
        // distortion, dark and chromatic corrections into dispDstParam. The result is loaded into
        // the processing manager before the buffering request.
        if (filterMode == EmFilterMode.EM_FILTER_MODE_SP_PA)
        {
            if (imageGUIAdjust != null)
            {
                PLOG.Info("imageGUIAdjust != null");
                if (PPDefine.ADJUST_TYPE[(int)PPDefine.EmReviewImageAdjustMode.EmReviewImageAdjustMode_Lens] == imageGUIAdjust.adjMode)
                {
                    PLOG.Info("adjMode.Lens");
                    dispDstParam.ucDistortionAberrationCorrectionOn = true;
                    dispDstParam.stDistortionAberrationCorrection.clear();
                    dispParam.stDistortionAberrationCorrection.clear();
                }
                else
                {
                    PLOG.Info("adjMode is not Lens");
                    dispDstParam.ucDistortionAberrationCorrectionOn = false;

                    if (imageGUIAdjust.paramDistortionAberrationCorrect != null)
                        dispDstParam.stDistortionAberrationCorrection = new S_DISTORTABERRATION_CORRECT_PARAM(imageGUIAdjust.paramDistortionAberrationCorrect)
                        {
                            bAdjStatus = imageGUIAdjust.paramDistortionAberrationCorrect.bAdjStatus,
                            iLensIndex = imageGUIAdjust.paramDistortionAberrationCorrect.iLensIndex,
                            ucAdjOK = imageGUIAdjust.paramDistortionAberrationCorrect.ucAdjOK,
                            fInfoBright = imageGUIAdjust.paramDistortionAberrationCorrect.fInfoBright,
                            fInfoSoft = imageGUIAdjust.paramDistortionAberrationCorrect.fInfoSoft,
                            iLensID = imageGUIAdjust.paramDistortionAberrationCorrect.iLensID,
                            iStatus = imageGUIAdjust.paramDistortionAberrationCorrect.iStatus
                        };
                    if (imageGUIAdjust.paramDarkCorrect != null)
                        dispDstParam.stDarkCorrect = imageGUIAdjust.paramDarkCorrect;

                    if (imageGUIAdjust.paramChromaticAberration != null)
                        dispDstParam.stChromaticAberrationCorrection = imageGUIAdjust.paramChromaticAberration;

                }
            }
            var filePath = new FilePath();
            emDefaultApp.MainProcess.ImageProcessingManager.DataureBuffer_Set_Param(filePath, devParam.bnDataureBuff.Value, outSize, basicParam, dispDstParam, imageGUIAdjust, paramLensCorrect, devParam.nCorrectPara, language, pixelRate);
            emDefaultApp.MainProcess.ImageProcessingManager.ImageProcessFinishDirectCorrecting(iIndex, true);
        }

        FuncImagePram param = new FuncImagePram(iIndex, bUpdateThumbnail, "", false, new ClassAdjustmentParameters());     //Don't pass the caller's parameter, otherwise 'impaired' S_DEV_PARAM_ will affect reprocessing.
        Function func = new Function("SAVEIMAGE_REQUEST_BUFFERING");

        MAINVIEW.RequestBufferingFromSelectedObject(dispDstParam, (FOutputDone_BufferSet_Image)BufferingRequest_Done, param, func, outSize, pixelRate);

    }

    /// <summary>
    /// Asks the main view to buffer item 0 with its open parameters; the list index travels only
    /// inside param, and no thumbnail update is requested.
    /// </summary>
    private void getEditImage(int index)
    {
        FuncImagePram param = new FuncImagePram(index, false, "", false, null);
        Function func = new Function("SAVEIMAGE_REQUEST_BUFFERING");

        MAINVIEW.RequestOpenParameterForBufferingFromSelectedObject
                   (0,               //Most recently opened item
                    param,
                    func);
    }
}
