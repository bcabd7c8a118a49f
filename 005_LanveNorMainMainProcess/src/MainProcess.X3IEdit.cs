/*
 * Develops an image through the image-processing manager under a lock, turns the output into a
 * Bitmap, and can dump output strips into a growing BMP file. funcImageX3IEdit holds m_syncObject
 * for the whole edit. It reads the file's version data, keeps or resets per-window DLL state, and
 * builds or reuses the input image. It settles the adjustment parameters, sometimes through an
 * automatic-adjustment pass, then sizes and allocates an output buffer and calls editImage. A
 * Divided_Image result makes it call editImage again until the whole output size is covered.
 * Errors jump to the Exit block, which returns surfaces, releases the lock, sets the out image and
 * ends the request; exceptions go to the caller's imageEditEndCallBack instead.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Drawing.Imaging;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.VersionCheckManager;
using LanveNor.Manager.ImageProcessingManager;

using LanveNor.Manager.ParameterManager;

using System.Runtime.InteropServices;
using System.Linq;

namespace LanveNor.Main.MainProcess
{
    public partial class MainProcess
    {
        /// <summary>
        /// dump output image data to a temporary bitmap file
        /// </summary>
        /// <param name="outPath">output file path</param>
        /// <param name="iImageSize">output image data length</param>
        /// <param name="iHeight">image height</param>
        /// <param name="pOutputImage">output image pointer</param>
        /// <param name="isFirst">isFirst flag set</param>
        private void dumpOutputTempImage(string outPath, int iImageSize, int iHeight, IntPtr pOutputImage, bool isFirst)
        {
            LanveNorUtility.Log("dump to file size:" + iImageSize, false);
            // Collection runs here and again in the finally block, around the lifetime of the
            // large copy buffer.
            LanveNorUtility.garbageCollect();

            // Declared outside the try so the finally block can drop the reference whether the
            // write succeeded or threw.
            Byte[] arrayByte = null;
            try
            {
                FileStream fs = null;
                // OpenOrCreate with ReadWrite keeps any existing content, so a second call on the
                // same path appends to the file instead of truncating it. The branch below uses
                // the file length to tell a first dump from a later one.
                using (fs = new FileStream(outPath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    // ptr2 array
                    arrayByte = new Byte[INPUT_BITMAP_ARRAY_SIZE];
                    // A non-empty file already holds an earlier strip with its header, so only the
                    // header totals are patched here and the new pixel data is appended at the
                    // end.
                    if (0 != fs.Length)
                    {
                        fs.Seek(0, SeekOrigin.Begin);
                        // 54 bytes is the BMP file header (14) plus the 40-byte info header, the
                        // same size the data loop skips in the source buffer.
                        Byte[] headByteArray = new Byte[54];
                        fs.Read(headByteArray, 0, headByteArray.Length);

                        // The file-size field at offset 2 grows by the new strip minus its own
                        // header. For example, a stored size of 1054 plus a 554-byte strip gives
                        // 1054 + 554 - 54 = 1554.
                        int newFileSize = BitConverter.ToInt32(headByteArray, 2) + iImageSize - 54;
                        // The height field at offset 22 adds the strip's rows. For example, a
                        // stored height of 100 plus iHeight 50 becomes 150, so the file reads as
                        // one taller image.
                        int height = BitConverter.ToInt32(headByteArray, 22) + iHeight;
                        Byte[] byteFileSize = BitConverter.GetBytes(newFileSize);
                        Byte[] byteHeight = BitConverter.GetBytes(height);
                        byteFileSize.CopyTo(headByteArray, 2);
                        byteHeight.CopyTo(headByteArray, 22);
                        // The patched header overwrites the old one in place; the seek to End that
                        // follows makes the data writes append after the existing pixels.
                        fs.Seek(0, SeekOrigin.Begin);
                        fs.Write(headByteArray, 0, headByteArray.Length);

                        fs.Seek(0, SeekOrigin.End);
                    }
                    else
                    {
                        // On the first dump the strip's own 54-byte header is written verbatim. In
                        // both branches the loop below then starts at offset 54, so a later
                        // strip's header never reaches the file.
                        Marshal.Copy(pOutputImage, arrayByte, 0, 54);
                        fs.Write(arrayByte, 0, 54);
                        // strarray array[84000] more LoH
                        arrayByte = Enumerable.Repeat((byte)0, arrayByte.Length).ToArray();
                    }

                    // data write to file.
                    Int32 dataCounter = 54;
                    // iImageSize must be at least 54: the counter starts at 54 and the loop stops
                    // only when it equals iImageSize exactly.
                    while (dataCounter != iImageSize)
                    {
                        // Full buffer-sized chunks are copied while they fit. With iImageSize = 54
                        // + 2·N + 10, where N is INPUT_BITMAP_ARRAY_SIZE, the loop writes two
                        // chunks of N bytes and then a final 10.
                        if (iImageSize - dataCounter >= INPUT_BITMAP_ARRAY_SIZE)
                        {
                            Marshal.Copy(pOutputImage + dataCounter, arrayByte, 0, INPUT_BITMAP_ARRAY_SIZE);
                            fs.Write(arrayByte, 0, INPUT_BITMAP_ARRAY_SIZE);
                            dataCounter += INPUT_BITMAP_ARRAY_SIZE;
                        }
                        else
                        {
                            // The tail is shorter than the buffer; only `last` bytes are copied
                            // and written, so leftover bytes in the buffer are never written.
                            int last = iImageSize - dataCounter;
                            Marshal.Copy(pOutputImage + dataCounter, arrayByte, 0, last);
                            fs.Write(arrayByte, 0, last);
                            dataCounter += last;
                        }
                        //strarray array[84000]
                        arrayByte = Enumerable.Repeat((byte)0, arrayByte.Length).ToArray();
                    }

                    fs.Close();
                }

                // Clearing fs after the using block has already disposed it only drops the local
                // reference.
                fs = null;
            }
            catch (LanveNorException ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                // Application exceptions are logged and rethrown with `throw;`, keeping their
                // original stack trace.
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                // The wrapper takes E_ERRMSG_C_17 as both message id and text and keeps the
                // original exception as the inner exception.
                LanveNorException spex = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_17, E_ErrMsgID.E_ERRMSG_C_17.ToString(), ex);
                // Any non-application exception is wrapped as E_146_2 after logging, so callers
                // only ever see LanveNorException from this method.
                logOut(ERROR_CODE_C_17);
                // The wrapper is thrown only after the error code has been written through logOut.
                throw spex;
            }
            finally
            {
                // Runs on success and on both exception paths, so the buffer reference is dropped
                // before the final collection.
                arrayByte = null;
                LanveNorUtility.garbageCollect();
            }
        }

        /// <summary>
        /// image export
        /// </summary>
        /// <param name="param">image export infomation</param>
        /// <param name="image">return image Bitmap</param>
        /// <param name="fileInfoX3F">X3F file imformation</param>
        /// <returns>0:sucssed 1:failed </returns> 
        public int funcImageX3IEdit(
            FuncImagePram param,
            ref System.Drawing.Image image,
            ImageFileInfo fileInfoX3F)
        {
            #region aribale define
            LanveNorUtility.Log("Thread Start", false);
            // Monitor.Enter with a ref flag sets the flag only once the lock is actually held.
            // Every release below checks isLockTaken, so a failed Enter never leads to an Exit
            // call.
            bool isLockTaken = false;
            // lock before image editing to prevent other call while editing.
            System.Threading.Monitor.Enter(m_syncObject, ref isLockTaken);
            // m_lockTaken mirrors the local flag; both are cleared together wherever the lock is
            // released.
            m_lockTaken = isLockTaken;

            // A clone is stored so the current adjustment state is kept even though
            // clsAdjustmentParameters is changed in place further down. A null param is
            // refused inside the try, which releases the lock.
            if (null != param)
                m_CurrentAdjustParam = param.clsAdjustmentParameters.clone();
            // Holds the status finally returned; each step overwrites it, and error paths map it
            // before jumping to Exit.
            Int32 returnStatus = 0;

            // edittingImage method param of argument fileName
            string cameraModel = "";
            ulong processVersion = 0;
            UInt32 x3fVersion = 0;
            // These pointers stay Zero until filled, and they are passed as they stand to
            // imageEditEndCallBack if an exception occurs early.
            IntPtr pInputImage = IntPtr.Zero;
            IntPtr pLensInfo = IntPtr.Zero;
            IntPtr pOutputImage = IntPtr.Zero;
            IntPtr pCamfileData = IntPtr.Zero;
            System.Drawing.Bitmap bitmap = null;
            ImageFileInfo fileInfo = null;
            stRECT rcInputImagePixel = new stRECT();
            ClassAdjustmentParameters clsAdjustmentParameters = null;
            // makeInputImage method param of argument rcRequestPixel.
            // To specify all area of image at the first call.
            stRECT allReq = new stRECT(-1, -1, -1, -1);
            bool iSuccess = false;

            // make progressBarCallback funcPtrPercentage.
            // model is "unsafe class struct"
            funcPtrPercentage fcptr = new funcPtrPercentage((iPercentage, objData) => param.progressBarCallBack(iPercentage));

            IntPtr pSurfaceIndex = IntPtr.Zero;
            IntPtr pSurfaceAddress = IntPtr.Zero;
            // A default GCHandle is not allocated, so the IsAllocated checks in cleanup skip Free
            // when the surface-manager path was used instead of a pinned array.
            GCHandle arrySurfacehandle = new System.Runtime.InteropServices.GCHandle();
            // Set only after getSurface succeeded and the output address was read; cleanup then
            // returns and deletes the surface.
            Boolean bailHGlobal = false;
            // Filled by editImage through ref and passed on to DeployOutputImage.
            Boolean isUseSurfaceManager = false;
            // Raised only around a single DeployOutputImage call for 48-bit original saves, then
            // lowered again.
            Boolean SaveOutLL = false;
            #endregion aribale define
            try
            {
                // check of parameter existence 
                if (null == param)
                {
                    // With a null param the else block is skipped, and control falls through to
                    // the Exit label, which releases the lock and returns this status without
                    // touching image.
                    returnStatus = (int)EIFReturnCode.Invalid_Parameter;
                }
                else
                {
                    LanveNorUtility.Log("***GetLock***", false);
                    // The file name is kept in the member only for the duration of the edit; both
                    // the Exit block and the finally block clear it.
                    m_funcImageFileName = param.fileInfo.FileName;
                    // Get edit target file imformation
                    fileInfo = param.fileInfo;
                    rcInputImagePixel = param.rcInputImagePixel;
                    clsAdjustmentParameters = param.clsAdjustmentParameters;

                    // deployment of X3F file imformation.
                    if (fileInfo.FileType == EmFileType.FOVi)
                    {
                        // For FOVi files the version data comes from the first entry of
                        // x3fDataList, so that list must hold at least one entry.
                        checkX3FFileVersion(fileInfo.x3fDataList[0], ref cameraModel, ref processVersion, ref x3fVersion);
                    }
                    else
                    {
                        checkX3FFileVersion(fileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                    }

                    // Three cases: a new non-zero window ID resets DLL state; the same ID may
                    // clear two field flags; a differing ID of 0 changes nothing and leaves
                    // m_usLastProcessedWindowID as it was.
                    if (m_usLastProcessedWindowID != clsAdjustmentParameters.usWindowID && clsAdjustmentParameters.usWindowID != 0)
                    {
                        // When a window is changed, invoke freeDLLMemory() and reset all param except for three prameters.
                        LanveNorUtility.Log("usWindowID change from:" + m_usLastProcessedWindowID
                                                                            + " to:" + clsAdjustmentParameters.usWindowID
                                                                            + " So call freeDLLMemory()", false);

                        // Chooses capability data for the current file from its version, model,
                        // process version, firmware version and image limit status.
                        ClassDllCapabilityData newDllCapabilityData = SelectDllCapabilityData.selectDllCapabilityData(clsDllCapabilityDataList, x3fVersion, cameraModel, processVersion, getCamFWVersion(fileInfo), fileInfo.getImageLimitStatus());
                        ClassDllCapabilityData lastDllCapabilityData = getCapabilityClassFromWindowID(m_usLastProcessedWindowID);
                        // The previous window's capability is finalized per window only when its
                        // process version lies in [0x0003000000000000, 0xFFFE000000000000); a null
                        // lookup skips this step.
                        if (null != lastDllCapabilityData
                            && lastDllCapabilityData.ulProcessVersion >= 0x0003000000000000UL
                            && lastDllCapabilityData.ulProcessVersion < 0xFFFE000000000000UL)
                        {
                            finalizeEditImageMain(lastDllCapabilityData, false, m_usLastProcessedWindowID, E_FREE_DLL.E_FREE_DLL_WINDOW);
                        }
                        // The newly selected capability is finalized with the ALL scope, still
                        // passing the previous window ID, before the last-window record is
                        // updated.
                        finalizeEditImageMain(newDllCapabilityData, false, m_usLastProcessedWindowID, E_FREE_DLL.E_FREE_DLL_ALL);

                        // Marking ImageDataType and ColorSpace as present later forces camparamind
                        // to true, so a window change always runs the automatic-adjustment pass
                        // unless a 16-bit save overrides it.
                        SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_eImageDataType); SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_eColorSpace);

                        // Updated only after both finalize calls, because those calls still need
                        // the old window ID.
                        m_usLastProcessedWindowID = clsAdjustmentParameters.usWindowID;
                    }
                    else if (m_usLastProcessedWindowID == clsAdjustmentParameters.usWindowID)
                    {
                        // For a save on the same window the two flags are cleared, so a save does
                        // not re-trigger the automatic pass through them.
                        if (clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_8BIT_IMAGE_SAVE
                            || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_IMAGE_SAVE
                            || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_8BIT_AUTO_IMAGE_SAVE
                            || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_AUTO_IMAGE_SAVE)
                        {
                            SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_eImageDataType); SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_eColorSpace);
                        }
                    }


                    // Judge OP or SG of Luminance mode 
                    if (fileInfo.FileType == EmFileType.FOVi)
                    {
                        // The color space is recomputed on every call from the file (the first
                        // x3fDataList entry for FOVi) together with the current parameters.
                        clsAdjustmentParameters.eColorSpace = getColorSpacePhoto(fileInfo.x3fDataList[0], clsAdjustmentParameters);
                    }
                    else
                    {
                        clsAdjustmentParameters.eColorSpace = getColorSpacePhoto(fileInfo, clsAdjustmentParameters);
                    }

                    LanveNorUtility.Log("*************** WindowsID:" + param.clsAdjustmentParameters.usWindowID
                                             + " fileName:" + m_funcImageFileName, false);

                    List<StructComposeFrame> structDllComposeFrame = new List<StructComposeFrame>();

                    // through editting Image  Editting
                    if (IntPtr.Zero == param.cpInputImage)
                    {
                        // value return when input image regenerate in OVL images. 
                        UInt32 inputImageDataType = 0;

                        // With no caller-supplied input image, one is built from the file here. A
                        // FOVb fileInfoX3F takes precedence over param.fileInfo as the source.
                        LanveNorUtility.LogDebug("+++MakeInputImage Start");
                        if (null != fileInfoX3F && fileInfoX3F.FileType == EmFileType.FOVb)
                        {
                            getInputImage(fileInfoX3F, clsAdjustmentParameters.usWindowID,
                                           ref pInputImage,
                                           ref pLensInfo,
                                           ref rcInputImagePixel,
                                           ref pCamfileData,
                                           ref inputImageDataType);
                        }
                        else
                        {
                            getInputImage(fileInfo, clsAdjustmentParameters.usWindowID,
                                           ref pInputImage,
                                           ref pLensInfo,
                                           ref rcInputImagePixel,
                                           ref pCamfileData,
                                           ref inputImageDataType);
                        }
                        LanveNorUtility.LogDebug("+++MakeInputImage End");
                        #region PostInputImage make
                        // Save designations with a zero width or height take the output size from
                        // the input rectangle.
                        if (clsAdjustmentParameters.usWidth == 0 || clsAdjustmentParameters.usHeight == 0)
                        {
                            if (clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_8BIT_IMAGE_SAVE
                                || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_IMAGE_SAVE
                                || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_8BIT_AUTO_IMAGE_SAVE
                                || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_AUTO_IMAGE_SAVE)
                            {
                                // right and bottom are cast to UInt16, so values above 65535 wrap.
                                clsAdjustmentParameters.usWidth = (UInt16)rcInputImagePixel.right;
                                clsAdjustmentParameters.usHeight = (UInt16)rcInputImagePixel.bottom;
                            }
                        }

                        // decide not to copy pLensInfo from clsAdjustmentParameters in NormalRAW and LL file when pLensInfo is NULL.
                        if ((fileInfo.FileType == EmFileType.FOVb && (pLensInfo != IntPtr.Zero)) ||
                            (fileInfo.FileType != EmFileType.FOVb && (fileInfo.FileType != EmFileType.FOVi)))
                        {
                            // Copied only for FOVb files with a non-null pointer, or for files
                            // that are neither FOVb nor FOVi. FOVi never takes it here, and a null
                            // FOVb pointer leaves the existing value in place.
                            clsAdjustmentParameters.pLensProfileData = pLensInfo; // data obtain according to the need - lense profile
                        }
                        // decide not to copy camfilepData from clsAdjustmentParameters in NormalRAW and LL file when camfilepData is NULL.
                        if ((fileInfo.FileType == EmFileType.FOVb && (pCamfileData != IntPtr.Zero)) ||
                            (fileInfo.FileType != EmFileType.FOVb && (fileInfo.FileType != EmFileType.FOVi)))
                        {
                            // Uses the same rule as the lens profile: a null FOVb pointer does not
                            // overwrite, and FOVi is never copied.
                            clsAdjustmentParameters.pCamfileData = pCamfileData;   // camera data obtain according to the need
                        }

                        // Whether the automatic-adjustment pass runs starts from the
                        // usNumberOfFieldsCurrentMax flag and is then adjusted by the checks
                        // below, in order.
                        bool camparamind = SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_usNumberOfFieldsCurrentMax);
                        if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi)
                        {
                            // FOVb and FOVi files with no camera data always need the automatic
                            // pass.
                            if (pCamfileData == IntPtr.Zero)
                            {
                                // getAutoAdjustParam_1St + camparam = edit param.
                                camparamind = true;
                            }
                        }
                         // setting preset parameter        
                        if ((SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eImageDataType) || SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eColorSpace)))
                        {
                           
                                // Set when either flag is present, which includes the case the
                                // window-change branch marked above.
                                camparamind = true;
                          
                        }
                        
                        // no automatic adjustment when saving the original
                        if (clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_IMAGE_SAVE || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_AUTO_IMAGE_SAVE)
                        {
                           // This check comes last, so a 16-bit save disables the automatic pass
                           // even when an earlier check enabled it.
                           camparamind = false;
                        }

                        // The automatic branch produces full parameters from the input image; the
                        // 16-bit save branch below prepares save parameters instead.
                        if (camparamind)

                        {   
                            if (null == param.clsAutoAdjustmentParameters)
                            {
                                // Reads the clsAutoAdjustmentParameters property but assigns the
                                // m_ field, creating the auto parameter object from a copy of the
                                // edit parameters when none exists.
                                param.m_clsAutoAdjustmentParameters = param.m_clsAdjustmentParameters.clone();
                            }

                            // decide not to copy pLensInfo from clsAdjustmentParameters in NormalRAW and LL file when pLensInfo is NULL.
                            if ((fileInfo.FileType == EmFileType.FOVb && (pLensInfo != IntPtr.Zero)) ||
                                (fileInfo.FileType != EmFileType.FOVb && (fileInfo.FileType != EmFileType.FOVi)))
                            {
                                // Repeats the pointer copy with the same FOVb/FOVi rule, so the
                                // values are set just before getAutoAdjustParam_1St reads them.
                                clsAdjustmentParameters.pLensProfileData = pLensInfo; // data obtain according to the need - lense profile
                            }
                            // decide not to copy camfilepData from clsAdjustmentParameters in NormalRAW and LL file when camfilepData is NULL.
                            if ((fileInfo.FileType == EmFileType.FOVb && (pCamfileData != IntPtr.Zero)) ||
                                (fileInfo.FileType != EmFileType.FOVb && (fileInfo.FileType != EmFileType.FOVi)))
                            {
                                clsAdjustmentParameters.pCamfileData = pCamfileData;   // camera data obtain according to the need
                            }

                            // The white-balance preset and color mode are saved because the
                            // automatic pass may change them, and CUSTOM_MODE puts them back.
                            EWhiteBalancePreset orgWBPreset = clsAdjustmentParameters.eWhiteBalancePreset;
                            EColorMode orgColorMode = clsAdjustmentParameters.eColorMode;

                            // May replace clsAdjustmentParameters and param through ref; later
                            // steps use whatever objects come back.
                            returnStatus = getAutoAdjustParam_1St(fileInfo, inputImageDataType,
                                                            ref clsAdjustmentParameters,
                                                            pInputImage,
                                                            ref param,
                                                            fcptr);
                            LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                            if ((int)EIFReturnCode.Success != returnStatus)
                            {
                                // Error Check 
                                returnStatus = getReqProErrReturnStatus((EIFReturnCode)returnStatus);
                                LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                                // A failure is mapped by getReqProErrReturnStatus and skips
                                // straight to Exit, with no output buffer allocated yet.
                                goto Exit;
                            }
                            // reset FieldPresets
                            param.m_clsAutoAdjustmentParameters.initAutoParam();

                            // getting WB coefficients from auto FW
                            if (EmFilterMode.AUTO_MODE == param.filterMode)
                            {
                                // getting WB coefficients from auto FW
                                param.m_clsAutoAdjustmentParameters.copyAutoParam(ref clsAdjustmentParameters);
                            }
                            else if (EmFilterMode.CUSTOM_MODE == param.filterMode)
                            {
                                // PhotoPro main value of ImageProcessingManager is changed returnback.
                                clsAdjustmentParameters.eWhiteBalancePreset = orgWBPreset;
                                // In AUTO_MODE the auto results are copied into the edit
                                // parameters; in CUSTOM_MODE only the saved preset and color mode
                                // are restored; other modes keep what the pass left.
                                clsAdjustmentParameters.eColorMode = orgColorMode;
                            }
                            /*
                            * reset FieldPresents post up original automatically decided items
                            * : FieldPresentsOrg |= FieldPresents is invalid, so original settings were returnced.
                            */
                            clsAdjustmentParameters.ulFieldPresents0 = clsAdjustmentParameters.ulFieldPresents0Org;
                            // All four FieldPresents words go back to their Org copies, dropping
                            // any flags the automatic pass added.
                            clsAdjustmentParameters.ulFieldPresents1 = clsAdjustmentParameters.ulFieldPresents1Org;
                            clsAdjustmentParameters.ulFieldPresents2 = clsAdjustmentParameters.ulFieldPresents2Org;
                            clsAdjustmentParameters.ulFieldPresents3 = clsAdjustmentParameters.ulFieldPresents3Org;
                            // Only preview and FURUREZO development recompute output width and
                            // height from the input size and the rotation.
                            if (clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_PREVIEW_DEVELOPING
                                || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_FURUREZO_DEVELOPMENT)
                            {
                                //  calculating output image edit size according to image rotate angle 
                                calcOutputWidthAndHeight(rcInputImagePixel.right, rcInputImagePixel.bottom, ref clsAdjustmentParameters);
                            }
                        }
                        else if (param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_IMAGE_SAVE
                                || param.clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_AUTO_IMAGE_SAVE)
                        {
                            // The 16-bit save path without the automatic pass prepares save
                            // parameters and may replace pInputImage through ref.
                            setSaveImageParam(inputImageDataType, fileInfo, ref clsAdjustmentParameters, ref pInputImage);
                        }
                        #endregion PostInputImage make
                    }
                    else
                    {
                        // When a caller-supplied input image exists, every picker mode except
                        // automatic color first obtains picker parameters; a failure is mapped and
                        // goes to Exit.
                        if (param.pickerMode != E_SELF_ADJ.E_SELF_ADJ_AUTO_COLOR)
                        {
                            checkPointerOfAdjustParam(fileInfo, ref clsAdjustmentParameters, ref param);
                            returnStatus = getPickerAdjustParam(fileInfo, ref param, ref clsAdjustmentParameters);
                            LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                            if ((int)EIFReturnCode.Success != returnStatus)
                            {
                                returnStatus = getReqProErrReturnStatus((EIFReturnCode)returnStatus);
                                LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                                goto Exit;
                            }
                        }
                        // The caller's input image, lens info and camera data are reused; camera
                        // data is read from param.clsAdjustmentParameters.
                        pInputImage = param.cpInputImage;
                        pLensInfo = param.cpLensInfo;
                        pCamfileData = param.clsAdjustmentParameters.pCamfileData;
                    }
                    // Arguments replacement
                    if (clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_LOUPE_LOCK
                        || clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_8BIT_AUTO_IMAGE_SAVE)
                    {
                        // Loupe lock and 8-bit auto save replace the default whole-image request
                        // (all -1) with the loupe-lock rectangle.
                        allReq.left = clsAdjustmentParameters.rcLoupeLockImagePixel.left;
                        allReq.top = clsAdjustmentParameters.rcLoupeLockImagePixel.top;
                        allReq.right = clsAdjustmentParameters.rcLoupeLockImagePixel.right;
                        allReq.bottom = clsAdjustmentParameters.rcLoupeLockImagePixel.bottom;
                    }
                    // editImage function stAdjustmentParameters creation
                    StructAdjustmentParameters stAdjustmentParameters = new StructAdjustmentParameters();


                    // Fills the structure passed to the DLL from the settled parameters.
                    getPreparationRequestProcess(fileInfo, ref clsAdjustmentParameters, ref param, ref stAdjustmentParameters);

                    // GetOutputImageSize argument division request
                    int outSurface = 0;
                    // Holds the width value passed to editImage: outSurface for a pinned buffer,
                    // or the manager's sizeSurface5 for a surface.
                    UInt16 usOutSurfaceWidth5 = 0;
                    ClassDllCapabilityData clsDllCapabilityData = getCapabilityDataClass(param.fileInfo);
                    // Returns the needed output byte count in outSurface, which decides the
                    // allocation and, for divided output, how many bytes remain to be fetched.
                    returnStatus = m_clsImageProcessingManager.getOutputImageSize(stAdjustmentParameters,
                                                                                    clsDllCapabilityData,
                                                                                    x3fVersion,
                                                                                    cameraModel,
                                                                                    processVersion,
                                                                                    rcInputImagePixel,
                                                                                    getPixcelByteSize(fileInfo, pInputImage),
                                                                                    clsAdjustmentParameters.uiDevelopingDesignation,
                                                                                    getCamFWVersion(fileInfo),
                                                                                    ref outSurface);
                    LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                    // A size failure is mapped and goes to Exit before any output memory exists.
                    if ((int)EIFReturnCode.Success != returnStatus)
                    {
                        returnStatus = getReqProErrReturnStatus((EIFReturnCode)returnStatus);
                        LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                        goto Exit;
                    }

                    // Acquisition of output images memory
                    if (outSurface < ClassImageProcessingConst.NEED_TO_USE_SURFACE_SIZE && IntPtr.Size != 4)
                    {
                        // A pinned managed array is used only in a 64-bit process (IntPtr.Size !=
                        // 4) for outputs below NEED_TO_USE_SURFACE_SIZE; otherwise the
                        // image-processing manager supplies a surface.
                        arrySurfacehandle = GCHandle.Alloc(new byte[outSurface], GCHandleType.Pinned);
                        pOutputImage = arrySurfacehandle.AddrOfPinnedObject();
                        // outSurface is cast to UInt16, so sizes above 65535 wrap in this width
                        // value.
                        usOutSurfaceWidth5 = (UInt16)outSurface;
                    }
                    else
                    {
                        // Two unmanaged cells: one receives the surface address from getSurface,
                        // the other carries the requested value in.
                        pSurfaceAddress = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
                        pSurfaceIndex = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));
                        // The value written here is passed in as the requested surface parameter;
                        // the returned buffer address is read from pSurfaceAddress.
                        Marshal.StructureToPtr((UInt32)65536, pSurfaceIndex, false);
                        returnStatus = m_clsImageProcessingManager.getSurface((Int32)(m_clsImageProcessingManager.stNumberOfSurface.sizeSurface5), pSurfaceAddress, pSurfaceIndex);
                        LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                        // The width passed on to editImage is the manager's sizeSurface5, read
                        // whether or not getSurface succeeded.
                        usOutSurfaceWidth5 = (UInt16)(m_clsImageProcessingManager.stNumberOfSurface.sizeSurface5);
                        LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                        if ((int)EIFReturnCode.Success != returnStatus)
                        {
                            // Surface errors use their own mapping through
                            // getSurfaceErrReturnStatus before going to Exit.
                            returnStatus = getSurfaceErrReturnStatus((EIFSurfaceReturnCode)returnStatus);
                            goto Exit;
                        }
                        else
                        {
                            // The surface address is read out of the cell before both cells are
                            // freed, and bailHGlobal then marks the surface for return and
                            // deletion.
                            pOutputImage = ((IntPtr)Marshal.PtrToStructure(pSurfaceAddress, typeof(IntPtr)));
                            Marshal.FreeHGlobal(pSurfaceAddress);
                            Marshal.FreeHGlobal(pSurfaceIndex);
                            bailHGlobal = true;
                        }
                    }

                    #region Image edit of main body of DLL

                    // debug
                    LanveNorUtility.Log("---------------------before requestProcess() FieldPresents---------------------", false);
                    // The four FieldPresents words are logged as hexadecimal just before the DLL
                    // call.
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents0 : 0x" + stAdjustmentParameters.ulFieldPresents0.ToString("X8"), false);
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents1 : 0x" + stAdjustmentParameters.ulFieldPresents1.ToString("X8"), false);
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents2 : 0x" + stAdjustmentParameters.ulFieldPresents2.ToString("X8"), false);
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents3 : 0x" + stAdjustmentParameters.ulFieldPresents3.ToString("X8"), false);
                    LanveNorUtility.Log("++++++++ [editImage Pre: usWidth:" + stAdjustmentParameters.usWidth, false);
                    LanveNorUtility.Log("++++++++ [editImage Pre: usHeight:" + stAdjustmentParameters.usHeight, false);
                    LanveNorUtility.Log("++++++++ [editImage Pre: uiDevelopingDesignation:" + clsAdjustmentParameters.uiDevelopingDesignation, false);
                    // A change in camera-data pointer since the last recorded one is only logged.
                    if (m_pLastCamFile != stAdjustmentParameters.pCamfileData)
                    {
                        LanveNorUtility.Log("----- m_pLastCamFile:" + m_pLastCamFile + " stAdjustmentParameters.pCamfileData:" + stAdjustmentParameters.pCamfileData, false);
                    }
                    // For CRN file type "exposure field" of "edit param" does not need to invoke ExposureIndecise. Becuase it is did in auto param.
                    if (fileInfoX3F != null
                        && fileInfoX3F.FileType != EmFileType.FOVb)
                    {
                        // Substitutes the value of stAdjustmentParameters.srExposure
                        int[] nPEXIF_ExposureBiasIndecise = new int[2];
                        // Applies only when fileInfoX3F is given and is not FOVb, and only when
                        // the exposure-bias tag reads OK as a numerator/denominator pair.
                        if (fileInfoX3F.IfdInfo.getTagValue(EmTagID.TAG_EXPOSUREBIASVALUE, ref nPEXIF_ExposureBiasIndecise) == EmReturn.OK)
                        {
                            //Convert to APEX and change back to exposure.
                            double dApex = (double)nPEXIF_ExposureBiasIndecise[0] / nPEXIF_ExposureBiasIndecise[1];
                            double dOutput = Math.Pow(2.15, -dApex);
                            int nExposure = 0;
                            nExposure = (int)(15 * (dOutput - 1));

                            // The color and monochrome exposures both get the computed numerator
                            // over the tag's original denominator.
                            stAdjustmentParameters.srExposureColor.slNum = nExposure;
                            stAdjustmentParameters.srExposureColor.slDen = nPEXIF_ExposureBiasIndecise[1];
                            stAdjustmentParameters.srExposureMonochrome.slNum = nExposure;
                            stAdjustmentParameters.srExposureMonochrome.slDen = nPEXIF_ExposureBiasIndecise[1];
                        }
                    }
                    // DLL invoke for image process
                    returnStatus = m_clsImageProcessingManager.editImage(stAdjustmentParameters,
                                                                            clsDllCapabilityData,
                                                                            rcInputImagePixel,
                                                                            getPixcelByteSize(fileInfo, pInputImage),
                                                                            allReq,
                                                                            clsAdjustmentParameters.uiDevelopingDesignation,
                                                                            pInputImage,
                                                                            fcptr,
                                                                            ref pOutputImage,
                                                                            ref isUseSurfaceManager,
                                                                            getCamFWVersion(fileInfo),
                                                                            usOutSurfaceWidth5);

                    LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                    // Any result other than Success or Divided_Image shows an error message and is
                    // mapped, so neither deploy branch below runs.
                    if ((int)EIFReturnCode.Success != returnStatus && (int)EIFReturnCode.Divided_Image != returnStatus)
                    {
                        // Occurrence error display
                        ExceptionMsgBoxShowIF(returnStatus, "Occurrence of an DLL error ImageProcessingManager.editImage()");
                        // Error Check 
                        returnStatus = getReqProErrReturnStatus((EIFReturnCode)returnStatus);
                    }
                    LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);

                    // A single complete output is deployed once, with the final flag set to true.
                    if ((IntPtr.Zero != pOutputImage) && (returnStatus == (int)EIFReturnCode.Success))
                    {
                        Int32 allByteSize = 0;
                        Boolean isOriginalOval = false;
                        // Every save designation, 8-bit or 16-bit, counts as an original save
                        // here.
                        if (((clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_IMAGE_SAVE)
                                || (clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_16BIT_AUTO_IMAGE_SAVE))
                            || ((clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_8BIT_IMAGE_SAVE)
                                || (clsAdjustmentParameters.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_8BIT_AUTO_IMAGE_SAVE)))
                        {
                            isOriginalOval = true;
                        }
                        Boolean isOutOval = false;
                        Byte[] bmpHeaderByte = new Byte[54];
                        Marshal.Copy(pOutputImage, bmpHeaderByte, 0, 54);
                        // Offset 28 of a BMP header is bits per pixel; 48 means three 16-bit
                        // channels.
                        if (BitConverter.ToInt16(bmpHeaderByte, 28) == 48)
                        {
                            isOutOval = true;
                        }
                        bmpHeaderByte = null;
                        Boolean needReleaseSurface = false;
                        // SaveOutLL is raised just for this deploy of a 48-bit original save and
                        // lowered right after, so it is false again by the time Exit runs.
                        if (isOriginalOval && isOutOval)
                        {
                            if (!SaveOutLL)
                            {
                                SaveOutLL = true;
                                needReleaseSurface = true;
                            }
                        }
                        // Deployment of all section
                        DeployOutputImage(pOutputImage, 
                                          isUseSurfaceManager, 
                                          clsAdjustmentParameters, 
                                          ref bitmap, 
                                          ref allByteSize,
                                          SaveOutLL,
                                          true,
                                          fileInfo);
                        if (needReleaseSurface)
                        {
                            SaveOutLL = false;
                        }
                    }
                    else if ((IntPtr.Zero != pOutputImage) && (returnStatus == (int)EIFReturnCode.Divided_Image)) //The memory was insufficient.
                    {
                        // Divided_Image means only part of the output arrived; that first part is
                        // deployed now, and allByteSize reports how many bytes it held.
                        Int32 allByteSize = 0;

                        // Deployment of all sections
                        DeployOutputImage(pOutputImage,
                                          isUseSurfaceManager,
                                          clsAdjustmentParameters,
                                          ref bitmap,
                                          ref allByteSize,
                                          SaveOutLL,
                                          true,
                                          fileInfo);

                        // execute Image Process Manager editImage() method for the second time.
                        // When the (int)EIFReturnCode.Divided_Image, return value is handled in the second editting methond.

                        // In the case of third or later editting call. call editImage() next substant data of output red divison data.
                        if (outSurface % 4 != 0)
                        {
                            // Rounds the expected size up to a multiple of 4. For example, 1001
                            // becomes (1004 / 4) × 4 = 1004, while 1000 is left unchanged.
                            outSurface = ((outSurface + 3) / 4);
                            outSurface *= 4;
                        }
                        // Bytes still to fetch equal the rounded total minus the first part. For
                        // example, 1004 - 600 leaves 404.
                        Int32 nextCallInFuncParamAndArray = outSurface;
                        nextCallInFuncParamAndArray -= allByteSize;

                        Int32 tryCounter = 0;
                        // Each pass calls editImage again for the next part and stops on an error,
                        // on Success, or once the remaining count reaches 0 or less.
                        while (nextCallInFuncParamAndArray > 0)
                        {
                            LanveNorUtility.Log("Try Next image requestProcess:", false);
                            returnStatus = m_clsImageProcessingManager.editImage(stAdjustmentParameters,
                                                                                    clsDllCapabilityData,
                                                                                    rcInputImagePixel,
                                                                                    getPixcelByteSize(fileInfo, pInputImage),
                                                                                    allReq,
                                                                                    clsAdjustmentParameters.uiDevelopingDesignation,
                                                                                    pInputImage,
                                                                                    fcptr,
                                                                                    ref pOutputImage,
                                                                                    ref isUseSurfaceManager,
                                                                                    getCamFWVersion(fileInfo),
                                                                                    usOutSurfaceWidth5);
                            LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                            if ((int)EIFReturnCode.Success != returnStatus && (int)EIFReturnCode.Divided_Image != returnStatus)
                            {
                                //Deletion of a temporary file
                                String path = m_tmpPath + "/temp.bin";
                                // On an error the temporary file temp.bin under m_tmpPath is
                                // deleted before the message is shown and the status is mapped.
                                if (System.IO.File.Exists(path))
                                {
                                    System.IO.File.Delete(path);
                                }
                                // Occurrence error display
                                ExceptionMsgBoxShowIF(returnStatus, "Occurrence of an DLL error ImageProcessingManager.editImage()");
                                // Error Check 
                                returnStatus = getReqProErrReturnStatus((EIFReturnCode)returnStatus);
                                break;
                            }
                            LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                            // A Success part is deployed with the two flags set to true and false,
                            // and it ends the loop whatever count remains.
                            if ((IntPtr.Zero != pOutputImage) && (returnStatus == (int)EIFReturnCode.Success))
                            {
                                allByteSize = 0;

                                // Deployment of all sections
                                DeployOutputImage(pOutputImage,
                                                  isUseSurfaceManager,
                                                  clsAdjustmentParameters,
                                                  ref bitmap,
                                                  ref allByteSize,
                                                  true,
                                                  false,
                                                  fileInfo);
                                break;
                            }
                            else if ((IntPtr.Zero != pOutputImage) && (returnStatus == (int)EIFReturnCode.Divided_Image)) //The memory was insufficient.
                            {
                                // Each further divided part is deployed the same way and its size
                                // is subtracted. Continuing the example, a 404-byte part brings
                                // the count to 0.
                                allByteSize = 0;
                                // Deployment of all sections
                                DeployOutputImage(pOutputImage, 
                                                  isUseSurfaceManager, 
                                                  clsAdjustmentParameters, 
                                                  ref bitmap,
                                                  ref allByteSize,
                                                  true,
                                                  false,
                                                  fileInfo);
                                nextCallInFuncParamAndArray -= allByteSize;
                                if (nextCallInFuncParamAndArray <= 0)
                                {
                                    if ((int)EIFReturnCode.Divided_Image == returnStatus)
                                    {
                                        // Once the count is covered, Divided_Image is turned into
                                        // Success, so the out image is set at Exit.
                                        returnStatus = (int)(int)EIFReturnCode.Success;
                                    }
                                }
                                LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                            }
                            tryCounter++;
                        }
                    }
                    #endregion Image edit of main body of DLL
                }
            // Reached on normal completion and by every goto. The lock is released here, so on
            // this path the finally block finds isLockTaken false and does nothing.
            Exit:
                if ((true == iSuccess) || (true == SaveOutLL) || (true == bailHGlobal))
                {
                    // The output address is stored in param and handed back to the manager only
                    // when one of the flags is set; deleteSurface is called only for a surface
                    // obtained through getSurface.
                    param.cpOutputImage = pOutputImage;
                    m_clsImageProcessingManager.returnSurface(pOutputImage, 0);

                    if (true == bailHGlobal)
                    {
                        m_clsImageProcessingManager.deleteSurface();
                    }
                }
                m_funcImageFileName = string.Empty;
                LanveNorUtility.Log("***ReleaseLock***", false);
                // The pinned array is freed when it was allocated and iSuccess is not set.
                if ((false == iSuccess) && arrySurfacehandle.IsAllocated)
                {
                    arrySurfacehandle.Free();
                }
                LanveNorUtility.Log("returnStatus [" + returnStatus + "]", false);
                // isLockTaken is cleared right after the release, so the finally block does not
                // release the lock a second time.
                if (isLockTaken)
                    System.Threading.Monitor.Exit(m_syncObject);
                m_lockTaken = isLockTaken = false;

                if (param != null)
                {
                    if (returnStatus == (int)EIFReturnCode.Success)
                    {
                        // The Bitmap reaches the caller only when the final status is Success; any
                        // other status yields null.
                        image = bitmap;
                        LanveNorUtility.garbageCollect();
                    }
                    else
                    {
                        image = null;
                    }
                }
                // endRequestProcess runs on this normal path and, in the finally block, on paths
                // left by an exception.
                endRequestProcess();
                LanveNorUtility.garbageCollect();
                LanveNorUtility.Log("Thread end", false);

                }
            catch (LanveNorException ex)
            {
                if (param != null)
                {
                    // The exception's status replaces returnStatus only when returnStatus still
                    // equals Success, so a status already mapped earlier is kept.
                    EReturnStatus eRet = LanveNorException.getReturnStatusFromExp(ex);
                    if (returnStatus == (int)EIFReturnCode.Success)
                    {
                        returnStatus = (int)eRet;
                    }
                    // The caller is notified through imageEditEndCallBack with a null output, and
                    // then the method returns returnStatus.
                    param.imageEditEndCallBack(pInputImage, pLensInfo, null, rcInputImagePixel, pCamfileData, returnStatus, param);
                }
            }
            catch (Exception ex)
            {
                if (param != null)
                {
                    // Other exceptions are mapped through their message id to a return status,
                    // using the same rule for keeping an earlier status.
                    EReturnStatus eRet = LanveNorException.getReturnStatusFromMsgId(LanveNorException.getErrMsgId(ex));
                    if (returnStatus == (int)EIFReturnCode.Success)
                    {
                        returnStatus = (int)eRet;
                    }

                    param.imageEditEndCallBack(pInputImage, pLensInfo, null, rcInputImagePixel, pCamfileData, returnStatus, param);
                }
            }
            finally
            {
                // The flag is still true here only if an exception left before the Exit block
                // released the lock; this block then repeats that cleanup.
                if (isLockTaken)
               {
                    if (iSuccess || bailHGlobal)
                    {
                        m_clsImageProcessingManager.returnSurface(pOutputImage, 0);
                    }

                    m_funcImageFileName = string.Empty;

                    // lock release during image editing
                    if (isLockTaken)
                        System.Threading.Monitor.Exit(m_syncObject);
                    m_lockTaken = isLockTaken = false;

                    if ((false == iSuccess) && arrySurfacehandle.IsAllocated)
                    {
                        arrySurfacehandle.Free();
                    }

                    endRequestProcess();

                    LanveNorUtility.garbageCollect();
                }
               
            }
            // Returns the mapped status; a null param yields Invalid_Parameter.
            return returnStatus;
        }


    }
}
