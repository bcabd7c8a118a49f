using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using LanveNor.Common;

using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;



using System.IO;

namespace LanveNor.Main.MainProcess
{
    /// <summary>Class MainProcess</summary>
    public partial class MainProcess
    {
        #region funcImage
        
        /// <summary>funcImage is function to describe the flow of image processing and set function.</summary>
        /// <param name="param">param is the FuncImagePram of the request.</param>
        /// <returns>int : A value that indicates the RequestProcess result.</returns>
        public int funcImage(FuncImagePram param)
        {
            LanveNorUtility.Log("Thread Start");

            bool __lockTaken = false;
            // The lock is held across all of the engine work. m_lockTaken mirrors it for other
            // members, and both are cleared where the lock is released.
            Monitor.Enter(m_syncObject, ref __lockTaken);
            m_lockTaken = __lockTaken;

            // A copy of the incoming parameters is kept as the current state before anything below
            // changes ImageAdjParam. A null param is refused inside the try, which releases the lock.
            if (param != null)
                m_CurrentAdjustParam = param.clsAdjustmentParameters.clone();
            int ret = 0;
            string cameraModel = "";
            ulong processVersion = 0;
            uint x3fVersion = 0;
            IntPtr outputImg = IntPtr.Zero;
            IntPtr cpCamFile = IntPtr.Zero;
            IntPtr cpLensInfoEx = IntPtr.Zero;
            IntPtr inputData = IntPtr.Zero;
            Bitmap outBitmap = null;
            ImageFileInfo fileInfo = null;
            ImageProcessingManager.stRECT ImageOrigSize = new ImageProcessingManager.stRECT();
            ClassAdjustmentParameters ImageAdjParam = null;
            ImageProcessingManager.stRECT imageCRop = new ImageProcessingManager.stRECT(-1, -1, -1, -1);
	        
			bool isOutputImageSetDLL = false;
			ImageProcessingManager.funcPtrPercentage CallBackFunc = new ImageProcessingManager.funcPtrPercentage((iPercentage, objData) => param.progressBarCallBack(iPercentage));
			IntPtr igrOutputImage = IntPtr.Zero;
            IntPtr igrSurfaceIndex = IntPtr.Zero;

            // The handle pins a managed output buffer only when the small-output path is used;
            // otherwise it stays unallocated.
            GCHandle workBufHandle = new GCHandle(); // 動的に確保したメモリの解放を行うハンドル

            bool isInputBufferAllocated = false;
            bool isSurfaceGettned = false;

            List<StructComposeFrame> lst_StructComposeFrame = new List<StructComposeFrame>();

            try
            {
                // Null Value Assertion
                if (param == null)
                {
                    ret = (int)EIFReturnCode.Invalid_Parameter;
                    goto Returns;
                }
                LanveNorUtility.Log("***GetLock***");

                //
                // get variables from parameters
                m_funcImageFileName = param.fileInfo.FileName;
                fileInfo = param.fileInfo;
                ImageOrigSize = param.rcInputImagePixel;
                ImageAdjParam = param.clsAdjustmentParameters;

                // 入力ファイルタイプ X3F
                if (fileInfo.FileType == EmFileType.FOVi)
                {
                    // X3F version data is read from the first frame, because the container itself
                    // carries no sensor or lens information here.
                    checkX3FFileVersion(fileInfo.x3fDataList[0], ref cameraModel, ref processVersion, ref x3fVersion);
                }
                else
                {
                    checkX3FFileVersion(fileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                }

                // for Guidedmode & developtype4,6
                if (fileInfo.FileType == EmFileType.FOVb && fileInfo.DataFormat == 0)
                {
                    m_mainProcess.getInputImageDataformat(fileInfo);
                }

                // usWindowIDが変更された場合、過去の画像処理バッファを開放
                if (m_usLastProcessedWindowID != ImageAdjParam.usWindowID && ImageAdjParam.uiDevelopingDesignation == 0x09)
                {
                    ImageAdjParam.uiDevelopingDesignation = m_pretAdjustParam.uiDevelopingDesignation;
                }
                // A switch to a different nonzero window releases the engine buffers held for the
                // previous window. The extra X3I buffer release applies only when that window's
                // process version is at least 0x0003000000000000 and below 0xFFFE000000000000.
                // Image data and color space are then flagged as present so that the new window is
                // analysed again.
                if (m_usLastProcessedWindowID != ImageAdjParam.usWindowID && ImageAdjParam.usWindowID != 0)
                {
                    LanveNorUtility.Log("usWindowID change from:" + m_usLastProcessedWindowID.ToString() + " to:" + ImageAdjParam.usWindowID + " So call freeDLLMemory()");
                    ClassDllCapabilityData dllCapaData = ImageProcessingManager.SelectDllCapabilityData.selectDllCapabilityData(clsDllCapabilityDataList, x3fVersion, cameraModel, processVersion, getCamFWVersion(fileInfo), fileInfo.getImageLimitStatus());
                    ClassDllCapabilityData lastDLLCapa = getCapabilityClassFromWindowID(m_usLastProcessedWindowID);
                    if (lastDLLCapa != null && lastDLLCapa.ulProcessVersion >= 0x0003000000000000 && lastDLLCapa.ulProcessVersion < 0xFFFE000000000000)
                    {
                        finalizeEditImageMain(lastDLLCapa, false, m_usLastProcessedWindowID, E_FREE_DLL.E_FREE_DLL_WINDOW);
                    }
                    finalizeEditImageMain(dllCapaData, false, m_usLastProcessedWindowID, E_FREE_DLL.E_FREE_DLL_WINDOW);

                    SetAdjustmentParameters.SetFieldPresents(ImageAdjParam, EAdjustmentParameters.E_FID_eImageDataType); SetAdjustmentParameters.SetFieldPresents(ImageAdjParam, EAdjustmentParameters.E_FID_eColorSpace);
                    m_usLastProcessedWindowID = ImageAdjParam.usWindowID;

                    // The sensor model follows the data format of the file. Formats not listed
                    // here leave eSensorModel unchanged.
                    if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi)
                    {
                        switch ((fileInfo.DataFormat))
                        {
                            case (uint)EFileBytes.FW_VER2_BIT8_COMPRESS:
                            case (uint)EFileBytes.FW_VER2_BIT12_COMPRESS:
                                ImageAdjParam.eSensorModel = ESensorModel.E_SENSOR_F23;
                                break;
                            case (uint)EFileBytes.FW_VER2_BIT8_NONCOMPRESS:
                            case (uint)EFileBytes.FW_VER2_BIT12_NONCOMPRESS:
                                ImageAdjParam.eSensorModel = ESensorModel.E_SENSOR_F20;
                                break;
                            case (uint)EFileBytes.FW_VER3_BIT8_COMPRESS:
                            case (uint)EFileBytes.FW_VER3_BIT12_COMPRESS:
                            case (uint)EFileBytes.FW_VER3_BIT12_COMPRESS_DP2Q:
                            case (uint)EFileBytes.FW_VER3_BIT12_NONCOMPRESS_DP2Q:
                                ImageAdjParam.eSensorModel = ESensorModel.E_SENSOR_DP23;
                                break;
                        }
                    }
                }
                else if (m_usLastProcessedWindowID == ImageAdjParam.usWindowID)
                {
                    if (ImageAdjParam.uiDevelopingDesignation == 0x06 || ImageAdjParam.uiDevelopingDesignation == 0x07 || ImageAdjParam.uiDevelopingDesignation == 0x04 || ImageAdjParam.uiDevelopingDesignation == 0x05)
                    {
                        SetAdjustmentParameters.ReSetFieldPresents(ImageAdjParam, EAdjustmentParameters.E_FID_eImageDataType); SetAdjustmentParameters.ReSetFieldPresents(ImageAdjParam, EAdjustmentParameters.E_FID_eColorSpace);
                    }
                }

                // ColorSpace
                if (fileInfo.FileType == EmFileType.FOVi)
                {
                    ImageAdjParam.eColorSpace = getColorSpacePhoto(fileInfo.x3fDataList[0], ImageAdjParam);
                }
                else
                {
                    ImageAdjParam.eColorSpace = getColorSpacePhoto(fileInfo, ImageAdjParam);
                }


                LanveNorUtility.Log("*************** WindowsID:" + param.clsAdjustmentParameters.usWindowID + " fileName:" + m_funcImageFileName);

                lst_StructComposeFrame = new List<StructComposeFrame>();

                // A fresh load happens when there is no input image yet or when editing for print.
                // Otherwise the caller's input, lens and camfile pointers are reused, and only
                // adjustments are recomputed.
                if ((IntPtr.Zero == param.cpInputImage) || isEditPrint)
                {

                    m_mainProcess.RequestComposeRetry = false;

                    uint inputImageDataType = 0;

                    LanveNorUtility.LogDebug("+++MakeInputImage Start");

                    float shutterSpeed = 0.0f;
                    int fcnt = 1;

                    if (fileInfo.FileType == EmFileType.FOVi && !isEditPrint) // Xmergeを実施
                    {
                        ClassAdjustmentParameters imageAdjParam_0;

                        int compose_cnt = 0;
                        // This first pass only counts the frames marked Compose and loads the
                        // first such frame in list order. Its shutter speed, image size and focus
                        // are taken as the reference for the merge; its lens and camfile buffers
                        // are then freed, because the merge loop loads every frame again.
                        // compose_cnt must be final before the merge loop, because each
                        // composeImage call receives it as the total.
                        for (int find_cnt = 0; find_cnt < fileInfo.x3fDataList.Count(); find_cnt++)
                        {
                            int frame_no = find_cnt;
                            if (fileInfo.x3fDataList[frame_no].Compose)
                            {
                                if (compose_cnt == 0)
                                {
                                    imageAdjParam_0 = new ClassAdjustmentParameters();
                                    fillAdjustParamFromFileInfo(fileInfo.x3fDataList[frame_no], 0, ref imageAdjParam_0);
                                    getInputImage(fileInfo.x3fDataList[frame_no], ImageAdjParam.usWindowID, ref inputData, ref cpLensInfoEx, ref ImageOrigSize, ref cpCamFile, ref inputImageDataType);
#if __MACOS__
                                    shutterSpeed = m_mainProcess.getShutterSpeed(cpCamFile);
#else
                                    shutterSpeed = SetAdjustmentParametersFileIO.getShutterValueFloat(fileInfo.x3fDataList[frame_no]);
#endif
                                    if (IntPtr.Zero != cpLensInfoEx)
                                    {
                                        Marshal.FreeHGlobal(cpLensInfoEx);
                                        cpLensInfoEx = IntPtr.Zero;
                                    }
                                    if (IntPtr.Zero != cpCamFile)
                                    {
                                        Marshal.FreeHGlobal(cpCamFile);
                                        cpCamFile = IntPtr.Zero;
                                    }

                                    ImageAdjParam.eImageSize = imageAdjParam_0.eImageSize;
                                    ImageAdjParam.eFocus = imageAdjParam_0.eFocus;
                                }
                                compose_cnt++;
                            }
                        }

                        // 重ね合わせ枚数生成ループ
                        for (int i = Enumerable.Count(fileInfo.x3fDataList) - 1; i >= 0; i--)
                        {
                            if (fileInfo.x3fDataList[i].Compose)
                            {
                                StructComposeFrame compose_parm = new StructComposeFrame();

                                compose_parm.cpLensInfo = IntPtr.Zero;
                                compose_parm.cpCamFile = IntPtr.Zero;

                                compose_parm.cpOutputImage = IntPtr.Zero;
                                compose_parm.cpInputImage = IntPtr.Zero;
                                compose_parm.rcInputImagePixel = new ImageProcessingManager.stRECT();
                                compose_parm.uiImageDataType = 0;
                                compose_parm.imageFileInfo = fileInfo.x3fDataList[i];

                                compose_parm.clsAdjustmentParameters = ImageAdjParam.clone();

                                getInputImage(fileInfo.x3fDataList[i], ImageAdjParam.usWindowID, ref compose_parm.cpInputImage, ref compose_parm.cpLensInfo, ref compose_parm.rcInputImagePixel, ref compose_parm.cpCamFile, ref compose_parm.uiImageDataType);
                                // The first frame fed becomes the primary frame. Its DataFormat is
                                // copied onto fileInfo, so later size and format lookups follow
                                // that frame.
                                if (fcnt == 1)
                                {
                                    lst_StructComposeFrame.Add(compose_parm);
                                    inputData = compose_parm.cpInputImage;
                                    cpLensInfoEx = compose_parm.cpLensInfo;
                                    ImageOrigSize = compose_parm.rcInputImagePixel;
                                    cpCamFile = compose_parm.cpCamFile;
                                    inputImageDataType = compose_parm.uiImageDataType;

                                    ImageAdjParam.pLensProfileData = cpLensInfoEx;
                                    ImageAdjParam.pCamfileData = cpCamFile;

                                    fileInfo.DataFormat = fileInfo.x3fDataList[i].DataFormat;
                                }

                                Console.WriteLine("cpInputImage:" + inputData.ToString());

                                compose_parm.clsAdjustmentParameters.urShutterSpeed = SetAdjustmentParametersFileIO.getShutterValueRational(compose_parm.imageFileInfo);
                                compose_parm.clsAdjustmentParameters.pLensProfileData = compose_parm.cpLensInfo;
                                compose_parm.clsAdjustmentParameters.pCamfileData = compose_parm.cpCamFile;

                                ImageProcessingManager.StructAdjustmentParameters stAdjustmentParameters_2;
                                stAdjustmentParameters_2 = new ImageProcessingManager.StructAdjustmentParameters();
                                getPreparationRequestProcess(fileInfo.x3fDataList[i], ref compose_parm.clsAdjustmentParameters, ref param, ref stAdjustmentParameters_2);

                                ClassDllCapabilityData CapabilityData_2 = getCapabilityDataClass(fileInfo.x3fDataList[i]);
                                ret = m_clsImageProcessingManager.composeImage(stAdjustmentParameters_2, CapabilityData_2, compose_parm.rcInputImagePixel, getPixcelByteSize(fileInfo.x3fDataList[i], compose_parm.cpInputImage), imageCRop, ImageAdjParam.uiDevelopingDesignation, compose_parm.cpInputImage, CallBackFunc, ref isOutputImageSetDLL, getCamFWVersion(fileInfo.x3fDataList[i]), (ushort)compose_cnt, (ushort)fcnt, shutterSpeed);

                                // Only the first frame's lens and camfile buffers are kept,
                                // because ImageAdjParam and the callback still refer to them. The
                                // buffers of every later frame are freed as soon as that frame has
                                // been composed.
                                if (fcnt > 1)
                                {
                                    if (IntPtr.Zero != compose_parm.cpLensInfo)
                                    {
                                        Marshal.FreeHGlobal(compose_parm.cpLensInfo);
                                        compose_parm.cpLensInfo = IntPtr.Zero;
                                    }
                                    if (IntPtr.Zero != compose_parm.cpCamFile)
                                    {
                                        Marshal.FreeHGlobal(compose_parm.cpCamFile);
                                        compose_parm.cpCamFile = IntPtr.Zero;
                                    }
                                }

                                // The loop stops when any frame except the last returns nonzero.
                                // The last frame (fcnt == compose_cnt) counts as success only when
                                // it returns IF_ERR_ALREADY_DONE, which means the engine has
                                // finished the merge. Any other result, including 0, breaks out of
                                // the loop.
                                if ((compose_cnt != fcnt && ret != 0) || (compose_cnt == fcnt && ret != (int)EIFReturnCode.Compose_Complete))
                                {
                                    break;
                                }
                                fcnt++;
                                LanveNorUtility.garbageCollect();
                            }
                        }
                        // After the merge loop, IF_ERR_ALREADY_DONE is the only accepted outcome.
                        // Everything else is mapped to a request-process error and skips straight
                        // to cleanup.
                        if ((int)EIFReturnCode.Compose_Complete != ret)
                        {
                            ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                            LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                            goto Returns;
                        }
                    }
                    else if (fileInfo.FileType != EmFileType.FOVi)
                    {
                        getInputImage(fileInfo, ImageAdjParam.usWindowID, ref inputData, ref cpLensInfoEx, ref ImageOrigSize, ref cpCamFile, ref inputImageDataType);

                        Console.WriteLine("cpInputImage:" + inputData.ToString());
                    }

                    LanveNorUtility.LogDebug("+++MakeInputImage End");

                    //
                    // 切り抜きサイズ
                    //
                    if (ImageAdjParam.usWidth == 0 || ImageAdjParam.usHeight == 0)
                    {
                        if (ImageAdjParam.uiDevelopingDesignation == 0x06 || ImageAdjParam.uiDevelopingDesignation == 0x07 || ImageAdjParam.uiDevelopingDesignation == 0x04 || ImageAdjParam.uiDevelopingDesignation == 0x05)
                        {
                            ImageAdjParam.usWidth = (ushort)ImageOrigSize.right;
                            ImageAdjParam.usHeight = (ushort)ImageOrigSize.bottom;
                        }
                    }

                    //
                    // for Pegasus/Dragonfly RAW
                    //
                    if (((fileInfo.FileType == EmFileType.FOVb) && (cpLensInfoEx != IntPtr.Zero)) ||
                        ((fileInfo.FileType != EmFileType.FOVb) && (fileInfo.FileType != EmFileType.FOVi)))
                    {
                        ImageAdjParam.pLensProfileData = cpLensInfoEx;
                    }
                    if (((fileInfo.FileType == EmFileType.FOVb) && (cpCamFile != IntPtr.Zero)) ||
                        ((fileInfo.FileType != EmFileType.FOVb) && (fileInfo.FileType != EmFileType.FOVi)))
                    {
                        ImageAdjParam.pCamfileData = cpCamFile;
                    }

                    // Auto analysis runs when any of the shooting-info fields is present, when a
                    // NEXF or X3F file has no camfile, or when image data or color space is
                    // flagged. For designations 4 and 5 the decision is then overridden: always
                    // for X3F, never for other types.
                    bool flgAutoParam = (
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eSensorModel) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eProcessVersion) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_pCamfileData) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_pLensProfileData) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_urFocalLength) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_pImageUniqueID) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_ulIsoSpeed) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_urObjectDistance) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_urShutterSpeed) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_urFNumber) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eRotate) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eImageSize) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_srExposureCamera) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eFocus));

                    //
                    //  for Dragonfly RAW
                    //  when there is no CamFile, auto parameter analyze
                    //
                    if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi)
                    {
                        if (cpCamFile == IntPtr.Zero)
                        {
                            flgAutoParam = true;
                        }
                    }


                    if ((
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eImageDataType) ||
                                        SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.E_FID_eColorSpace)))
                    {
                        flgAutoParam = true;
                    }

                    // This check must stay after the other flgAutoParam checks, because it
                    // overrides all of them for designations 4 and 5.
                    if (ImageAdjParam.uiDevelopingDesignation == 0x04 || ImageAdjParam.uiDevelopingDesignation == 0x05)
                    {
                        if (fileInfo.FileType == EmFileType.FOVi)
                        {
                            flgAutoParam = true;
                        }
                        else
                        {
                            flgAutoParam = false;
                        }
                    }

                    if (flgAutoParam)
                    {
                        if (null == param.clsAutoAdjustmentParameters)
                        {
                            param.m_clsAutoAdjustmentParameters = param.m_clsAdjustmentParameters.clone();
                        }

                        //
                        // for Pegasus/Dragonfly RAW
                        //
                        if (((fileInfo.FileType == EmFileType.FOVb) && (cpLensInfoEx != IntPtr.Zero)) ||
                            ((fileInfo.FileType != EmFileType.FOVb) && (fileInfo.FileType != EmFileType.FOVi)))
                        {
                            ImageAdjParam.pLensProfileData = cpLensInfoEx;
                        }
                        if (((fileInfo.FileType == EmFileType.FOVb) && (cpCamFile != IntPtr.Zero)) ||
                            ((fileInfo.FileType != EmFileType.FOVb) && (fileInfo.FileType != EmFileType.FOVi)))

                        {
                            ImageAdjParam.pCamfileData = cpCamFile;
                        }

                        // White balance and color mode are saved before auto analysis so that
                        // ADJUST mode can restore the user's own choices afterwards. OSHOKU mode
                        // instead takes the automatic values.
                        EWhiteBalancePreset org_eWhiteBalancePreset = ImageAdjParam.eWhiteBalancePreset;
                        EColorMode org_eColorMode = ImageAdjParam.eColorMode;

                        ret = getAutoAdjustParam_1St(fileInfo, inputImageDataType, ref ImageAdjParam, inputData, ref param, CallBackFunc);
                        LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                        if (ret != 0)
                        {
                            ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                            LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                            goto Returns;
                        }
                        // With binning off and file version 0x00040000 or later, the user's width
                        // and height are fitted into the auto-analysed size while keeping the user
                        // aspect ratio. Example: user 6000x4000 gives xyRate 0.667; with an auto
                        // width of 3000 this yields 3000x2000, which is applied only if the user
                        // size exceeds the auto size.
                        if ((param.clsAutoAdjustmentParameters.eBinningSetting == EBinningSettingParameters.E_BINNING_ALWAYS_OFF) && (param.fileInfo.version >= 0x00040000u))
                        {
                            double xyRate;
                            ushort w, h;

                            if (param.clsAdjustmentParameters.usHeight > param.clsAdjustmentParameters.usWidth)
                            {
                                xyRate = (double)param.clsAdjustmentParameters.usWidth / (double)param.clsAdjustmentParameters.usHeight;
                            }
                            else
                            {
                                xyRate = (double)param.clsAdjustmentParameters.usHeight / (double)param.clsAdjustmentParameters.usWidth;
                            }

                            if (param.clsAutoAdjustmentParameters.usHeight > param.clsAutoAdjustmentParameters.usWidth)
                            {
                                h = param.clsAutoAdjustmentParameters.usHeight;
                                w = (ushort)(param.clsAutoAdjustmentParameters.usHeight * xyRate);
                            }
                            else
                            {
                                w = param.clsAutoAdjustmentParameters.usWidth;
                                h = (ushort)(param.clsAutoAdjustmentParameters.usWidth * xyRate);
                            }

                            // A square request (rate exactly 1.0) is clamped to the shorter side
                            // of the auto size.
                            if (xyRate == 1.0)
                            {
                                if (param.clsAutoAdjustmentParameters.usWidth > param.clsAutoAdjustmentParameters.usHeight)
                                {
                                    w = param.clsAutoAdjustmentParameters.usHeight;
                                    h = param.clsAutoAdjustmentParameters.usHeight;
                                }
                                else
                                {
                                    w = param.clsAutoAdjustmentParameters.usWidth;
                                    h = param.clsAutoAdjustmentParameters.usWidth;
                                }
                            }

                            if (param.clsAdjustmentParameters.usHeight > param.clsAdjustmentParameters.usWidth)
                            {
                                if (param.clsAdjustmentParameters.usHeight > param.clsAutoAdjustmentParameters.usWidth || param.clsAdjustmentParameters.usWidth > param.clsAutoAdjustmentParameters.usHeight)
                                {
                                    param.clsAdjustmentParameters.usWidth = h;
                                    param.clsAdjustmentParameters.usHeight = w;
                                }
                            }
                            else
                            {
                                if (param.clsAdjustmentParameters.usWidth > param.clsAutoAdjustmentParameters.usWidth || param.clsAdjustmentParameters.usHeight > param.clsAutoAdjustmentParameters.usHeight)
                                {
                                    param.clsAdjustmentParameters.usWidth = w;
                                    param.clsAdjustmentParameters.usHeight = h;
                                }
                            }
                        }

                        param.m_clsAutoAdjustmentParameters.initAutoParam();


                        // filterModeがOSHOKUならAutoパラメータ反映 それ以外は反映しない
                        if (EmFilterMode.AUTO_MODE == param.filterMode)
                        {
                            param.m_clsAutoAdjustmentParameters.copyAutoParam(ref ImageAdjParam);
                        }
                        else if (EmFilterMode.CUSTOM_MODE == param.filterMode)
                        {
                            ImageAdjParam.eWhiteBalancePreset = org_eWhiteBalancePreset;
                            ImageAdjParam.eColorMode = org_eColorMode;
                        }

                        // The presence flags are restored to their original values, so that fields
                        // marked only for the analysis step are not sent to development.
                        ImageAdjParam.ulFieldPresents0 = ImageAdjParam.ulFieldPresents0Org;
                        ImageAdjParam.ulFieldPresents1 = ImageAdjParam.ulFieldPresents1Org;
                        ImageAdjParam.ulFieldPresents2 = ImageAdjParam.ulFieldPresents2Org;
                        ImageAdjParam.ulFieldPresents3 = ImageAdjParam.ulFieldPresents3Org;

                        if (ImageAdjParam.uiDevelopingDesignation == 0x01 || ImageAdjParam.uiDevelopingDesignation == 0x00)
                        {
                            calcOutputWidthAndHeight(ImageOrigSize.right, ImageOrigSize.bottom, ref ImageAdjParam);
                        }
                    }
                    else if (param.clsAdjustmentParameters.uiDevelopingDesignation == 0x04 || param.clsAdjustmentParameters.uiDevelopingDesignation == 0x05)
                    {
                        setSaveImageParam(inputImageDataType, fileInfo, ref ImageAdjParam, ref inputData);
                    }
                    if (param.filterMode != EmFilterMode.NON_MODE && (m_mainProcess.isX3IPrint == false))
                    {
                        m_preMode = param.filterMode;
                        m_pretAdjustParam = param.clsAdjustmentParameters.clone();
                    }
                }
                else
                {
                    if (m_mainProcess.isX3IPrint)
                    {
                        // X3Iprintはeieで計算する。
                        ImageAdjParam.uiDevelopingDesignation = 1;
                        imageCRop.left = -1;
                        imageCRop.top = -1;
                        imageCRop.right = -1;
                        imageCRop.bottom = -1;
                    }

                    if (param.pickerMode == E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR || param.pickerMode == E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME || param.pickerMode == E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE || param.pickerMode == E_SELF_ADJ.E_SELF_ADJ_DEFRINGE)
                    {
                        checkPointerOfAdjustParam(fileInfo, ref ImageAdjParam, ref param);

                        // With binning off, the picker calculation must not change the output
                        // size, so width and height are saved before the call and restored after
                        // it.
                        if (ImageAdjParam.eBinningSetting == EBinningSettingParameters.E_BINNING_ALWAYS_OFF)
                        {
                            ushort w = ImageAdjParam.usWidth;
                            ushort h = ImageAdjParam.usHeight;

                            ret = getPickerAdjustParam(fileInfo, ref param, ref ImageAdjParam);

                            ImageAdjParam.usHeight = h;
                            ImageAdjParam.usWidth = w;
                        }
                        else
                        {
                            ret = getPickerAdjustParam(fileInfo, ref param, ref ImageAdjParam);
                        }
                        LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                        if (ret != 0)
                        {
                            ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                            LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                            goto Returns;
                        }
                    }

                    // Designations 2 and 3 develop only the loupe-lock region; every other
                    // designation keeps the -1 rectangle, meaning no crop.
                    if (ImageAdjParam.uiDevelopingDesignation == 2 || ImageAdjParam.uiDevelopingDesignation == 3)
                    {
                        imageCRop.left = ImageAdjParam.rcLoupeLockImagePixel.left;
                        imageCRop.top = ImageAdjParam.rcLoupeLockImagePixel.top;
                        imageCRop.right = ImageAdjParam.rcLoupeLockImagePixel.right;
                        imageCRop.bottom = ImageAdjParam.rcLoupeLockImagePixel.bottom;
                    }
                    else
                    {
                        // オートモード
                        if ((fileInfo.FileType == EmFileType.FOVi || fileInfo.FileType == EmFileType.FOVb) && param.filterMode == EmFilterMode.AUTO_MODE)
                        {
                            // Auto parameters are recomputed only when entering OSHOKU mode from
                            // another mode, or for X3I print. Staying in OSHOKU reuses the
                            // previous result. For print, the caller's width and height are put
                            // back afterwards.
                            if (m_preMode != EmFilterMode.AUTO_MODE || m_mainProcess.isX3IPrint)
                            {
                                m_preMode = EmFilterMode.AUTO_MODE;

                                if (m_pretAdjustParam != null && m_mainProcess.isX3IPrint == false)
                                {
                                    ImageAdjParam = m_pretAdjustParam.clone();
                                    param.m_clsAutoAdjustmentParameters = ImageAdjParam.clone();
                                }
                                else
                                {
                                    param.m_clsAutoAdjustmentParameters = ImageAdjParam.clone();
                                }

                                ret = getAutoAdjustParam_1St(fileInfo, (uint)param.clsAdjustmentParameters.eImageData, ref ImageAdjParam, param.cpInputImage, ref param, CallBackFunc);
                                LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                                param.m_clsAutoAdjustmentParameters.copyAutoParam(ref ImageAdjParam);
                                if (m_mainProcess.isX3IPrint == false)
                                {
                                    m_pretAdjustParam = ImageAdjParam.clone();
                                }
                                else
                                {
                                    ImageAdjParam.usWidth = param.m_clsAdjustmentParameters.usWidth;
                                    ImageAdjParam.usHeight = param.m_clsAdjustmentParameters.usHeight;
                                }
                                if (ret != 0)
                                {
                                    ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                                    LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                                    goto Returns;
                                }
                            }
                        }
                        else
                        {
                            // On the same window, a change of color mode or white balance in
                            // normal process mode switches to designation 9 (the quick edit path)
                            // for file version 0x00040000 or later, and for X3F files.
                            if (m_pretAdjustParam != null && m_pretAdjustParam.usWindowID == ImageAdjParam.usWindowID)
                            {
                                if (m_pretAdjustParam.eColorMode != ImageAdjParam.eColorMode || m_pretAdjustParam.eWhiteBalancePreset != ImageAdjParam.eWhiteBalancePreset)
                                {
                                    if (fileInfo.version >= 0x00040000u || fileInfo.FileType == EmFileType.FOVi)
                                    {
                                        if (ImageAdjParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR && m_pretAdjustParam.eProcessMode == ImageAdjParam.eProcessMode)
                                        {
                                            ImageAdjParam.uiDevelopingDesignation = 9;
                                        }
                                    }
                                }
                            }

                            // A change of the GC removal color also uses designation 9, but only
                            // for the FW_VER2 compressed data formats.
                            if (m_pretAdjustParam != null && m_pretAdjustParam.usWindowID == ImageAdjParam.usWindowID)
                            {
                                if (m_pretAdjustParam.usGCRemovalColor != ImageAdjParam.usGCRemovalColor)
                                {
                                    if (m_pretAdjustParam.eProcessMode == ImageAdjParam.eProcessMode)
                                    {
                                        if (ImageAdjParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                                        {
                                            uint dataformat = fileInfo.DataFormat;
                                            switch (dataformat)
                                            {
                                                case (uint)EFileBytes.FW_VER2_BIT8_COMPRESS:
                                                case (uint)EFileBytes.FW_VER2_BIT12_COMPRESS:
                                                    ImageAdjParam.uiDevelopingDesignation = 9;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }

                                    }
                                }
                            }

                            if (param.filterMode != EmFilterMode.NON_MODE && (m_mainProcess.isX3IPrint == false))
                            {
                                m_preMode = param.filterMode;
                                m_pretAdjustParam = ImageAdjParam.clone();
                            }
                        }
                    }

                    inputData = param.cpInputImage;
                    cpLensInfoEx = param.cpLensInfo;
                    cpCamFile = param.clsAdjustmentParameters.pCamfileData;             // for Pegasus/Dragonfly RAW
                }
                // m_pretAdjustParam_quickがnullでなければ1stにユーザが設定した値を反映する
                if (m_pretAdjustParam_quick != null)
                {
                    m_pretAdjustParam_quick.uiDevelopingDesignation = ImageAdjParam.uiDevelopingDesignation;
                    m_pretAdjustParam_quick.Synthesize(ImageAdjParam);
                    ImageAdjParam = m_pretAdjustParam_quick.clone();
                    m_pretAdjustParam_quick = null;
                }

                //
                // for Guidedmode & developtype4,6
                //
                if (EmFileType.FOVi == fileInfo.FileType && fileInfo.DataFormat == 0)
                {
                    m_mainProcess.getInputImageDataformat(fileInfo);
                }

                //
                // EIE start
                //
                ImageProcessingManager.StructAdjustmentParameters stAdjustmentParameters = new ImageProcessingManager.StructAdjustmentParameters();

                // The final engine structure is built from fileInfo after all of the adjustments
                // above; this call replaces ImageAdjParam.
                getPreparationRequestProcess(fileInfo, ref ImageAdjParam, ref param, ref stAdjustmentParameters);

                int available_size = 0;
                ushort surface_size = 0;

                ClassDllCapabilityData DLLCapabilityClass = getCapabilityDataClass(param.fileInfo);
                ret = m_clsImageProcessingManager.getOutputImageSize(stAdjustmentParameters, DLLCapabilityClass, x3fVersion, cameraModel, processVersion, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), ImageAdjParam.uiDevelopingDesignation, getCamFWVersion(fileInfo), ref available_size);
                LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                if (ret != 0)
                {
                    ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                    LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                }
                else
                {
                    // Small outputs on a 64-bit process go into a pinned managed array. Outputs at
                    // or above NEED_TO_USE_SURFACE_SIZE, and every output in a 32-bit process, use
                    // an engine surface instead. The pinned handle is freed at cleanup only when
                    // the engine did not take over the output (isOutputImageSetDLL false).
                    if (available_size < (int)ClassImageProcessingConst.NEED_TO_USE_SURFACE_SIZE && System.IntPtr.Size != 4)
                    {
                        workBufHandle = GCHandle.Alloc(new byte[available_size], GCHandleType.Pinned);
                        outputImg = workBufHandle.AddrOfPinnedObject();
                        surface_size = (ushort)available_size;
                    }
                    else
                    {
                        igrOutputImage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
                        igrSurfaceIndex = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
                        // The engine reads a 32-bit unsigned parameter block whose value is 65536;
                        // the outputs slot receives the surface pointer.
                        Marshal.StructureToPtr(65536u, igrSurfaceIndex, false);
                        // Both branches request sizeSurface5. Designations 4, 5, 6 and 7 also mark
                        // the input buffer as allocated, and that flag later routes cleanup and
                        // deployment differently.
                        if (ImageAdjParam.uiDevelopingDesignation == 0x07 || ImageAdjParam.uiDevelopingDesignation == 0x05 || ImageAdjParam.uiDevelopingDesignation == 0x06 || ImageAdjParam.uiDevelopingDesignation == 0x04)
                        {
                            ret = m_clsImageProcessingManager.getSurface((int)m_clsImageProcessingManager.stNumberOfSurface.sizeSurface5, igrOutputImage, igrSurfaceIndex);
                            LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                            surface_size = (ushort)(int)m_clsImageProcessingManager.stNumberOfSurface.sizeSurface5;
                            isInputBufferAllocated = true;
                        }
                        else
                        {
                            ret = m_clsImageProcessingManager.getSurface((int)m_clsImageProcessingManager.stNumberOfSurface.sizeSurface5, igrOutputImage, igrSurfaceIndex);
                            LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                            surface_size = (ushort)(int)m_clsImageProcessingManager.stNumberOfSurface.sizeSurface5;
                        }

                        LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                        if (ret == 0)
                        {
                            // On success the surface address is read back from the unmanaged slot,
                            // and the output is flagged as owned by the engine so that Returns
                            // hands the surface back.
                            outputImg = (IntPtr)Marshal.PtrToStructure(igrOutputImage, typeof(IntPtr));
                            Marshal.FreeHGlobal(igrOutputImage);
                            Marshal.FreeHGlobal(igrSurfaceIndex);
                            isOutputImageSetDLL = true;
                        }
                        else
                        {
                            ret = getSurfaceErrReturnStatus((EIFSurfaceReturnCode)ret);
                            goto Returns;
                        }
                    }
                    LanveNorUtility.Log("---------------------before requestProcess() FieldPresents---------------------");
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents0 : 0x" + stAdjustmentParameters.ulFieldPresents0.ToString("X8"));
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents1 : 0x" + stAdjustmentParameters.ulFieldPresents1.ToString("X8"));
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents2 : 0x" + stAdjustmentParameters.ulFieldPresents2.ToString("X8"));
                    LanveNorUtility.Log("stAdjustmentParameters.FieldPresents3 : 0x" + stAdjustmentParameters.ulFieldPresents3.ToString("X8"));
                    LanveNorUtility.Log("++++++++ [editImage Pre: usWidth:" + stAdjustmentParameters.usWidth.ToString());
                    LanveNorUtility.Log("++++++++ [editImage Pre: usHeight:" + stAdjustmentParameters.usHeight.ToString());
                    LanveNorUtility.Log("++++++++ [editImage Pre: uiDevelopingDesignation:" + ImageAdjParam.uiDevelopingDesignation.ToString());

                    if (ImageAdjParam.uiDevelopingDesignation == 2 || ImageAdjParam.uiDevelopingDesignation == 3)
                    {
                        LanveNorUtility.Log("++++++++ [editImage Pre: rcLoupeLockImagePixel:(" + (int)imageCRop.left + "," + (int)imageCRop.top + "," + (int)imageCRop.right + "," + (int)imageCRop.bottom + ")");
                    }

                    if (m_pLastCamFile != stAdjustmentParameters.pCamfileData)
                    {
                        LanveNorUtility.Log("----- m_pLastCamFile:" + m_pLastCamFile.ToString() + " stAdjustmentParameters.pCamfileData:" + stAdjustmentParameters.pCamfileData.ToString());
                    }
                    if (fileInfo.FileType == EmFileType.FOVi)
                    {


                        // Designation 9 routes to editImage_quick, and its parameters are stored
                        // for merging on the next call. isQuick is true only for the duration of
                        // that call.
                        if (param.clsAdjustmentParameters.uiDevelopingDesignation == 9)
                        {
                            isQuick = true;
                            ret = m_clsImageProcessingManager.editImage_quick(stAdjustmentParameters, DLLCapabilityClass, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), imageCRop, ImageAdjParam.uiDevelopingDesignation, inputData, CallBackFunc, ref outputImg, ref isOutputImageSetDLL, getCamFWVersion(fileInfo.x3fDataList[0]), surface_size);
                            m_pretAdjustParam_quick = ImageAdjParam.clone();
                            isQuick = false;
                        }
                        else
                        {
                            ret = m_clsImageProcessingManager.editImage(stAdjustmentParameters, DLLCapabilityClass, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), imageCRop, ImageAdjParam.uiDevelopingDesignation, inputData, CallBackFunc, ref outputImg, ref isOutputImageSetDLL, getCamFWVersion(fileInfo.x3fDataList[0]), surface_size);
                        }
                        Console.WriteLine("RequestProcess X3I End: " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "ret:" + ret);
                    }
                    else
                    {
                        Console.WriteLine("RequestProcess Start: " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                        if (param.clsAdjustmentParameters.uiDevelopingDesignation == 9)
                        {
                            isQuick = true;
                            Console.WriteLine("w:h" + stAdjustmentParameters.usWidth + ":" + stAdjustmentParameters.usHeight);
                            ret = m_clsImageProcessingManager.editImage_quick(stAdjustmentParameters, DLLCapabilityClass, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), imageCRop, ImageAdjParam.uiDevelopingDesignation, inputData, CallBackFunc, ref outputImg, ref isOutputImageSetDLL, getCamFWVersion(fileInfo), surface_size);
                            m_pretAdjustParam_quick = ImageAdjParam.clone();
                            isQuick = false;
                        }
                        else
                        {
                            ret = m_clsImageProcessingManager.editImage(stAdjustmentParameters, DLLCapabilityClass, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), imageCRop, ImageAdjParam.uiDevelopingDesignation, inputData, CallBackFunc, ref outputImg, ref isOutputImageSetDLL, getCamFWVersion(fileInfo), surface_size);
                        }
                        Console.WriteLine("RequestProcess End   : " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                    }

                    LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");

                    // The engine can ask for a multi-frame merge even when a prebuilt input image
                    // was supplied. In that case the frames are composed exactly as in the first
                    // branch, and editImage is then run again on the merged result.
                    if ((int)EIFReturnCode.RequestCompose == ret)
                    {
                        //
                        // compose multi input images
                        //

                        uint inputImageDataType = 0;

                        LanveNorUtility.LogDebug("+++MakeInputImage Start");

                        float shutterSpeed = 0.0f;
                        int fcnt = 1;

                        if (fileInfo.FileType == EmFileType.FOVi) // Xmergeを実施
                        {
                            ClassAdjustmentParameters imageAdjParam_0;

                            int compose_cnt = 0;
                            for (int find_cnt = 0; find_cnt < fileInfo.x3fDataList.Count(); find_cnt++)
                            {
                                int frame_no = find_cnt;
                                if (fileInfo.x3fDataList[frame_no].Compose)
                                {
                                    if (compose_cnt == 0)
                                    {
                                        imageAdjParam_0 = new ClassAdjustmentParameters();
                                        fillAdjustParamFromFileInfo(fileInfo.x3fDataList[frame_no], 0, ref imageAdjParam_0);
                                        IntPtr cpLensInfoHeld = cpLensInfoEx;
                                        IntPtr cpCamFileHeld = cpCamFile;
                                        getInputImage(fileInfo.x3fDataList[frame_no], ImageAdjParam.usWindowID, ref inputData, ref cpLensInfoEx, ref ImageOrigSize, ref cpCamFile, ref inputImageDataType);
                                        // Unlike the first merge pass, the shutter speed here is
                                        // read from the camfile pointer of the reference
                                        // parameters and not from cpCamFile.
#if __MACOS__
                                        shutterSpeed = m_mainProcess.getShutterSpeed(imageAdjParam_0.pCamfileData);
#else
                                        shutterSpeed = SetAdjustmentParametersFileIO.getShutterValueFloat(fileInfo.x3fDataList[frame_no]);
#endif
                                        // As in the first merge pass, the lens and camfile buffers
                                        // this load made are freed; buffers it left in place (a
                                        // reload from the dump file) are still in use and kept.
                                        if (IntPtr.Zero != cpLensInfoEx && cpLensInfoHeld != cpLensInfoEx)
                                        {
                                            Marshal.FreeHGlobal(cpLensInfoEx);
                                            cpLensInfoEx = cpLensInfoHeld;
                                        }
                                        if (IntPtr.Zero != cpCamFile && cpCamFileHeld != cpCamFile)
                                        {
                                            Marshal.FreeHGlobal(cpCamFile);
                                            cpCamFile = cpCamFileHeld;
                                        }

                                        ImageAdjParam.eImageSize = imageAdjParam_0.eImageSize;
                                        ImageAdjParam.eFocus = imageAdjParam_0.eFocus;
                                    }
                                    compose_cnt++;
                                }
                            }

                            // 重ね合わせ枚数生成ループ
                            for (int i = Enumerable.Count(fileInfo.x3fDataList) - 1; i >= 0; i--)
                            {
                                if (fileInfo.x3fDataList[i].Compose)
                                {

                                    StructComposeFrame compose_parm = new StructComposeFrame();

                                    compose_parm.cpLensInfo = IntPtr.Zero;
                                    compose_parm.cpCamFile = IntPtr.Zero;
                                    compose_parm.cpOutputImage = IntPtr.Zero;
                                    compose_parm.cpInputImage = IntPtr.Zero;
                                    compose_parm.rcInputImagePixel = new ImageProcessingManager.stRECT();
                                    compose_parm.uiImageDataType = 0;
                                    compose_parm.imageFileInfo = fileInfo.x3fDataList[i];

                                    compose_parm.clsAdjustmentParameters = ImageAdjParam.clone();

                                    getInputImage(fileInfo.x3fDataList[i], ImageAdjParam.usWindowID, ref compose_parm.cpInputImage, ref compose_parm.cpLensInfo, ref compose_parm.rcInputImagePixel, ref compose_parm.cpCamFile, ref compose_parm.uiImageDataType);
                                    if (fcnt == 1)
                                    {
                                        lst_StructComposeFrame.Add(compose_parm);
                                        inputData = compose_parm.cpInputImage;
                                        cpLensInfoEx = compose_parm.cpLensInfo;
                                        ImageOrigSize = compose_parm.rcInputImagePixel;
                                        cpCamFile = compose_parm.cpCamFile;
                                        inputImageDataType = compose_parm.uiImageDataType;

                                        ImageAdjParam.pLensProfileData = cpLensInfoEx;
                                        ImageAdjParam.pCamfileData = cpCamFile;

                                        fileInfo.DataFormat = fileInfo.x3fDataList[i].DataFormat;
                                    }

                                    compose_parm.clsAdjustmentParameters.urShutterSpeed = SetAdjustmentParametersFileIO.getShutterValueRational(compose_parm.imageFileInfo);
                                    compose_parm.clsAdjustmentParameters.pLensProfileData = compose_parm.cpLensInfo;
                                    compose_parm.clsAdjustmentParameters.pCamfileData = compose_parm.cpCamFile;

                                    ImageProcessingManager.StructAdjustmentParameters stAdjustmentParameters_2;
                                    stAdjustmentParameters_2 = new ImageProcessingManager.StructAdjustmentParameters();
                                    getPreparationRequestProcess(fileInfo.x3fDataList[i], ref compose_parm.clsAdjustmentParameters, ref param, ref stAdjustmentParameters_2);

                                    ClassDllCapabilityData CapabilityData_2 = getCapabilityDataClass(fileInfo.x3fDataList[i]);
                                    ret = m_clsImageProcessingManager.composeImage(stAdjustmentParameters_2, CapabilityData_2, compose_parm.rcInputImagePixel, getPixcelByteSize(fileInfo.x3fDataList[i], compose_parm.cpInputImage), imageCRop, ImageAdjParam.uiDevelopingDesignation, compose_parm.cpInputImage, CallBackFunc, ref isOutputImageSetDLL, getCamFWVersion(fileInfo.x3fDataList[i]), (ushort)compose_cnt, (ushort)fcnt, shutterSpeed);

                                    if (fcnt > 1)
                                    {
                                        if (IntPtr.Zero != compose_parm.cpLensInfo)
                                        {
                                            Marshal.FreeHGlobal(compose_parm.cpLensInfo);
                                            compose_parm.cpLensInfo = IntPtr.Zero;
                                        }
                                        if (IntPtr.Zero != compose_parm.cpCamFile)
                                        {
                                            Marshal.FreeHGlobal(compose_parm.cpCamFile);
                                            compose_parm.cpCamFile = IntPtr.Zero;
                                        }
                                    }

                                    if ((compose_cnt != fcnt && ret != 0) || (compose_cnt == fcnt && ret != (int)EIFReturnCode.Compose_Complete))
                                    {
                                        break;
                                    }
                                    fcnt++;
                                    LanveNorUtility.garbageCollect();
                                }
                            }
                            if ((int)EIFReturnCode.Compose_Complete != ret)
                            {
                                ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                                LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                                goto Returns;
                            }

                            ret = m_clsImageProcessingManager.editImage(stAdjustmentParameters, DLLCapabilityClass, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), imageCRop, ImageAdjParam.uiDevelopingDesignation, inputData, CallBackFunc, ref outputImg, ref isOutputImageSetDLL, getCamFWVersion(fileInfo.x3fDataList[0]), surface_size);


                        }
                    }

                    // The camfile, lens and unique-ID pointers are recorded even on failure, so
                    // that the next call can log a camfile change. Width and height are recorded
                    // only on success.
                    m_pLastCamFile = ImageAdjParam.pCamfileData;
                    m_pLastLensData = ImageAdjParam.pLensProfileData;
                    m_pLastImageUniqueID = ImageAdjParam.pImageUniqueID;

                    if (ret == 0)
                    {
                        m_usLastWidth = stAdjustmentParameters.usWidth;
                        m_usLastHeight = stAdjustmentParameters.usHeight;
                    }

                    // Memory shortage is left out of error handling here because it starts the
                    // split-output loop below.
                    if (ret != 0 && (int)EIFReturnCode.Divided_Image != ret)
                    {
                        //RequestProcess Error
                        ExceptionMsgBoxShowIF(ret, "Occurrence of an DLL error ImageProcessingManager.editImage()");
                        ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                    }
                    LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");

                    if (System.IntPtr.Zero != outputImg && ret == 0)
                    {
                        int lastWriteSize = 0;

                        bool isOutputByIGR = false;
                        if (ImageAdjParam.uiDevelopingDesignation == 0x07 || ImageAdjParam.uiDevelopingDesignation == 0x05 || ImageAdjParam.uiDevelopingDesignation == 0x06 || ImageAdjParam.uiDevelopingDesignation == 0x04)
                        {
                            isOutputByIGR = true;
                        }

                        bool isQuarter = false;
                        byte[] bmInfoHeader = new byte[54];
                        // The first 54 bytes are read as a BMP file header plus info header; the
                        // 16-bit value at offset 28 is the bits-per-pixel field, and a value of 48
                        // (three 16-bit channels) is what marks the output as a quarter image
                        // here.
                        Marshal.Copy(outputImg, bmInfoHeader, 0, 54);
                        if (BitConverter.ToInt16(bmInfoHeader, 28) == 48)
                        {
                            isQuarter = true;
                        }
                        bmInfoHeader = null;

                        bool changeIGRReadFlag = false;
                        // A quarter image from designations 4 to 7 is deployed as if the input
                        // buffer were allocated. The flag is set only for this call and then
                        // restored, so cleanup still sees the original state.
                        if ((isOutputByIGR) && (isQuarter) && !isInputBufferAllocated)
                        {
                            isInputBufferAllocated = true;
                            // 変数falgをtrueで変更、戻り時にfalgをfalseで変更　なるべくに処理に配慮する

                            changeIGRReadFlag = true;
                        }

                        DeployOutputImage(outputImg, isOutputImageSetDLL, ImageAdjParam, ref outBitmap, ref lastWriteSize, isInputBufferAllocated, true, fileInfo);
                        if (ImageAdjParam.uiDevelopingDesignation == (uint)EDevelopingDesignation.E_QUICKPREVIEW_DEVELOPING)
                        {
                            setQuickImage(outBitmap);
                        }

                        if (changeIGRReadFlag)
                        {
                            isInputBufferAllocated = false;
                        }
                    }
                    else if (System.IntPtr.Zero != outputImg && ret == (int)EIFReturnCode.Divided_Image)
                    {
                        int write_size = 0;
                        // The first chunk of a split output is deployed right away, and its
                        // written size is then subtracted from the total expected size.
                        DeployOutputImage(outputImg, isOutputImageSetDLL, ImageAdjParam, ref outBitmap, ref write_size, isInputBufferAllocated, true, fileInfo);

                        if (available_size % 4 != 0)
                        {
                            // Rounds the reported size up to a multiple of 4 before the remaining
                            // byte count is tracked, for example 1001 becomes (1001 + 3) / 4 * 4 =
                            // 1004, while 1000 stays 1000.
                            available_size = (available_size + 3) / 4 * 4;
                        }

                        int rest_size = available_size;
                        rest_size -= write_size;

                        int loop_cnt = 0;
                        // The engine can hand back a partial image with IF_ERR_MEM_NOT_ENOUGH. The
                        // loop keeps calling editImage with the Original designation and deploys
                        // each chunk until the written bytes cover available_size. A plain success
                        // writes the last chunk and ends the loop.
                        while (rest_size > 0)
                        {
                            if (fileInfo.FileType == EmFileType.FOVi)
                            {
                                ret = m_clsImageProcessingManager.editImage(stAdjustmentParameters, DLLCapabilityClass, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), imageCRop, (uint)EDevelopingDesignation.E_FURUREZO_DEVELOPMENT, inputData, CallBackFunc, ref outputImg, ref isOutputImageSetDLL, getCamFWVersion(fileInfo.x3fDataList[0]), surface_size);
                            }
                            else
                            {
                                LanveNorUtility.Log("Try Next image requestProcess:");
                                ret = m_clsImageProcessingManager.editImage(stAdjustmentParameters, DLLCapabilityClass, ImageOrigSize, getPixcelByteSize(fileInfo, inputData), imageCRop, (uint)EDevelopingDesignation.E_FURUREZO_DEVELOPMENT, inputData, CallBackFunc, ref outputImg, ref isOutputImageSetDLL, getCamFWVersion(fileInfo), surface_size);
                            }
                            LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");

                            if (ret != 0 && (int)EIFReturnCode.Divided_Image != ret)
                            {
                                // On a hard failure partway through a split output, the temporary
                                // chunk file in m_tmpPath is deleted so that a half-written image
                                // is not picked up later.
                                string deleteBinFile = m_tmpPath + "/" + "temp.bin";
                                if (File.Exists(deleteBinFile))
                                {
                                    File.Delete(deleteBinFile);
                                }

                                //RequestProcess Error
                                ExceptionMsgBoxShowIF(ret, "Occurrence of an DLL error ImageProcessingManager.editImage()");
                                ret = getReqProErrReturnStatus((EIFReturnCode)ret);
                                break;
                            }
                            LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");

                            if (System.IntPtr.Zero != outputImg && ret == 0)
                            {
                                write_size = 0;
                                // Later chunks are always deployed with the input-buffer flag set
                                // and the first-chunk flag cleared, so DeployOutputImage appends
                                // to outBitmap instead of starting a new one.
                                DeployOutputImage(outputImg, isOutputImageSetDLL, ImageAdjParam, ref outBitmap, ref write_size, true, false, fileInfo);
                                break;
                            }
                            else if (System.IntPtr.Zero != outputImg && ret == (int)EIFReturnCode.Divided_Image)
                            {
                                write_size = 0;
                                DeployOutputImage(outputImg, isOutputImageSetDLL, ImageAdjParam, ref outBitmap, ref write_size, true, false, fileInfo);
                                rest_size -= write_size;
                                // Once every expected byte has been written, a trailing
                                // IF_ERR_MEM_NOT_ENOUGH is turned into success, so the caller
                                // receives the assembled bitmap rather than an error.
                                if (rest_size <= 0 && (int)EIFReturnCode.Divided_Image == ret)
                                {
                                    ret = 0;
                                }
                                LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");
                            }

                            loop_cnt++;
                        }
                    }
                }

            Returns:

                if ((isOutputImageSetDLL) || (isSurfaceGettned) || (isInputBufferAllocated))
                {
                    param.cpOutputImage = outputImg;

                    m_clsImageProcessingManager.returnSurface(outputImg, 0);

                    if (isSurfaceGettned)
                    {
                        m_clsImageProcessingManager.deleteSurface();
                    }
                }

                m_funcImageFileName = string.Empty;
                LanveNorUtility.Log("***ReleaseLock***");

                if ((!isOutputImageSetDLL) && workBufHandle.IsAllocated)
                {
                    workBufHandle.Free();
                }
                LanveNorUtility.Log("returnStatus [" + ret.ToString() + "]");


                // The lock is released before the end callback runs, so the callback can start
                // another request without deadlock. The finally block then finds __lockTaken false
                // and skips its second cleanup.
                if (__lockTaken) Monitor.Exit(m_syncObject);
                m_lockTaken = __lockTaken = false;

                // EIE end
                if (param != null)
                {
                    if (ret == 0)
                    {
                        // The callback receives the input, lens and camfile pointers in every
                        // case. The bitmap is passed only on success, and null otherwise.
                        param.imageEditEndCallBack(inputData, cpLensInfoEx, outBitmap, ImageOrigSize, cpCamFile, ret, param);
                    }
                    else
                    {
                        param.imageEditEndCallBack(inputData, cpLensInfoEx, null, ImageOrigSize, cpCamFile, ret, param);
                    }
                }

                endRequestProcess();
                LanveNorUtility.garbageCollect();
                LanveNorUtility.Log("Thread end");
            }
            catch (LanveNorException exp)
            {
                if (param != null)
                {
                    EReturnStatus status = LanveNorException.getReturnStatusFromExp(exp);
                    // An error code that is already set is kept. The exception's status is used
                    // only when no earlier step had failed.
                    if (ret == 0)
                    {
                        ret = (int)status;
                    }
                    param.imageEditEndCallBack(inputData, cpLensInfoEx, null, ImageOrigSize, cpCamFile, ret, param);
                }
            }
            catch (Exception exp)
            {
                if (param != null)
                {
                    EReturnStatus status = LanveNorException.getReturnStatusFromMsgId(LanveNorException.getErrMsgId(exp));
                    if (ret == 0)
                    {
                        ret = (int)status;
                    }
                    param.imageEditEndCallBack(inputData, cpLensInfoEx, null, ImageOrigSize, cpCamFile, ret, param);
                }
            }
            finally
            {
                // This block runs only when an exception left the lock held, and it then repeats
                // the surface, lock and buffer cleanup from Returns.
                if (__lockTaken)
                {
                    if (isOutputImageSetDLL && isInputBufferAllocated)
                    {
                        m_clsImageProcessingManager.returnSurface(outputImg, 0);
                    }

                    m_funcImageFileName = string.Empty;

                    if (__lockTaken) Monitor.Exit(m_syncObject);
                    m_lockTaken = __lockTaken = false;
                    if (!isOutputImageSetDLL && workBufHandle.IsAllocated)
                    {
                        workBufHandle.Free();
                    }

                    endRequestProcess();
                    LanveNorUtility.garbageCollect();
                }
            }
            return ret;
        }

        #endregion funcImage

    }
}
