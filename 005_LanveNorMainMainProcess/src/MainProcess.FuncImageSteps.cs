/*
 * Helpers of the main process that prepare adjustment parameters for the image-processing calls,
 * turn the bitmap those calls leave in unmanaged memory into a managed Bitmap or a temporary file,
 * and map native return codes to the status numbers the process reports. Each parameter set
 * carries a field-present mask, and most methods here work by setting or clearing bits in it: a
 * cleared bit keeps a field out of the request even if the field holds a value. Presence is
 * decided by comparing current values with state kept on the instance, such as m_usLastWidth and
 * m_pLastCamFile, and by clearing fields that hold placeholder values. Request preparation checks
 * pointers first, then sizes and placeholders, and only then builds the structure list, so the
 * list sees the final mask.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.VersionCheckManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ParameterManager;
using System.Drawing;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// Main process
    /// </summary>
    public partial class MainProcess
    {

        /// <summary>
        /// Error message out to log file when DLL error occurs.
        /// </summary>
        private void ExceptionMsgBoxShowIF(int code, String text)
        {
            // Nothing is shown to the user here; a code other than 1 is logged as "C" followed by
            // the code, so 23 logs "C23", and a code of 1 produces no output.
            if (code != 1)
            {
                logOut("C" + code.ToString());
            }
        }

        /// <summary>
        /// Deploy image data into CLR memory.
        /// </summary>
        private EmMainReturn DeployOutputImage(IntPtr cpOutputImage, bool isUseSurfaceManager, ClassAdjustmentParameters clsAdjustParam, 
                                               ref System.Drawing.Bitmap bmp, ref int bufSize, bool isNeedTempDump, bool isFirst, ImageFileInfo fileInfo)
        {
            // The native output is read only if it begins with a bitmap file header. In that case
            // the method either fills bmp with a managed Bitmap or writes the raw data to temp.bin
            // under m_tmpPath and leaves bmp as it was. If the buffer does not start with the
            // header, the method returns OK and leaves both bmp and bufSize unchanged.
            LanveNorUtility.Log("Start");
            EmMainReturn emReturn = EmMainReturn.OK;


            int BitmapHeaderPoint = 0;
            byte[] copyBuff = new byte[6];

            // Only the first bytes are read at this point, enough to test the two-byte signature
            // before the full 54-byte header is copied.
            Marshal.Copy(cpOutputImage, copyBuff, 0, copyBuff.Length);

            // 66 and 77 are the ASCII characters 'B' and 'M' that open a BMP file header; any
            // other start skips all processing.
            if (copyBuff[0] == 66 && copyBuff[1] == 77)
            {
                int outBMPWidth = 0;
                int outBMPHeight = 0;
                int outBMPFormat = 0;

                byte[] finfobuff = new byte[54];
                Marshal.Copy(cpOutputImage, finfobuff, 0, finfobuff.Length);

                // Offsets follow the BMP headers: 18 and 22 hold width and height in the info
                // header, 28 the bits per pixel, and 2 (read below) the total file size from the
                // file header.
                outBMPWidth = BitConverter.ToInt32(finfobuff, 18);
                outBMPHeight = BitConverter.ToInt32(finfobuff, 22);
                outBMPFormat = BitConverter.ToInt16(finfobuff, 28);

                LanveNorUtility.Log("******** [editImage Output: outBMPWidth:" + outBMPWidth);
                LanveNorUtility.Log("******** [editImage Output: outBMPHeight:" + outBMPHeight);

                int headerBufSize = BitConverter.ToInt32(finfobuff, 2);


                // A nonzero stored file size is taken as the total number of bytes to copy; only a
                // zero size falls back to computing it from the dimensions.
                if (headerBufSize  != 0)
                {
                    BitmapHeaderPoint = headerBufSize;
                }
                else
                {
                    outBMPWidth = BitConverter.ToInt32(finfobuff, 18);
                    outBMPHeight = BitConverter.ToInt32(finfobuff, 22);
                    // A negative height marks a bitmap stored top to bottom, so the absolute value
                    // is used for the size calculation.
                    if (outBMPHeight < 0)
                    {
                        outBMPHeight = Math.Abs(outBMPHeight);
                    }
                    // Without a stored size, the size is derived from the headers: row bytes
                    // (width × bits per pixel, padded to a multiple of four bytes) × |height|
                    // plus the 54-byte header (14-byte file header and 40-byte info header).
                    // For example, 100 × 50 at 24 bits per pixel gives 300 × 50 + 54 = 15054 bytes.
                    BitmapHeaderPoint = ((outBMPWidth * outBMPFormat + 31) / 32) * 4 * outBMPHeight + 54;
                }
                finfobuff = null;

                

                // bufSize is reported to the caller on every path past the signature check,
                // including both temp-file paths.
                bufSize = BitmapHeaderPoint;

                    
                // With a temp dump requested, the data goes to a file and no Bitmap is built;
                // isFirst is passed through unchanged to dumpOutputTempImage.
                if (isNeedTempDump)
                {
                    if (false == System.IO.Directory.Exists(m_tmpPath))
                    {
                        System.IO.Directory.CreateDirectory(m_tmpPath);
                    }

                    var filePath = "temp.bin";

                    dumpOutputTempImage(this.m_tmpPath + "/" + filePath, BitmapHeaderPoint, outBMPHeight, cpOutputImage, isFirst);

                    return EmMainReturn.OK;
                }
                
                var bytes = (byte[])null;

                // The collection runs before the whole-image buffer is allocated, so memory held
                // by earlier Bitmaps and buffers can be reclaimed first.
                LanveNorUtility.garbageCollect();
                try
                {    
                    // Images at 48 bits per pixel are not converted to a Bitmap; like the
                    // temp-dump case they are written to temp.bin and the method returns OK with
                    // bmp unchanged.
                    if (outBMPFormat != 48)
                    {
                        bytes = new Byte[BitmapHeaderPoint];

                        if (bytes  == null)
                        {
                            LanveNorUtility.Log("new byte[" + BitmapHeaderPoint +  "] failed. throw OutOfMemoryException");
                            LanveNorException.throwDortanexException(new OutOfMemoryException() );
                        }

                        // All BitmapHeaderPoint bytes are copied, header included, so
                        // ImageConverter receives a complete BMP file image in memory and decodes
                        // it into a new Bitmap.
                        Marshal.Copy(cpOutputImage, bytes, 0, BitmapHeaderPoint);

                        ImageConverter converter = new ImageConverter();
                        bmp = (Bitmap)converter.ConvertFrom(bytes);
                    }
                    else //write tmp
                    {
                        if(false == System.IO.Directory.Exists(m_tmpPath) )
                        {
                            System.IO.Directory.CreateDirectory(m_tmpPath);
                        }

                        var filePath = "temp.bin";
                        dumpOutputTempImage(this.m_tmpPath + "/" + filePath, BitmapHeaderPoint, outBMPHeight, cpOutputImage, isFirst);
                    
                        return EmMainReturn.OK;
                    }
                    
                }
                catch (Exception ex)
                {
                    // bmp is a ref parameter, so whatever it holds when the exception occurs is
                    // disposed and set to null, including a Bitmap the caller passed in if the
                    // failure came before conversion assigned a new one.
                    if (bmp != null)
                    {
                        bmp.Dispose();
                        bmp = null;
                    }
                    
                    bytes = null;
                    LanveNorUtility.garbageCollect();
                    LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                    // The exception is passed on through throwDortanexException only in a 64-bit
                    // process; in a 32-bit process it is logged and swallowed, and the method
                    // returns OK with bmp null.
                    if (IntPtr.Size != 4)
                    {
                        LanveNorException.throwDortanexException(ex);
                    }

                }
                
                bytes = null;
            }

            LanveNorUtility.Log("End");
            return emReturn;
        }

        /// <summary>
        /// Acquire the auto adjust parameter for 1st edit.
        /// </summary>
        private int getAutoAdjustParam_1St(ImageFileInfo fileInfo, uint uiImageDataType,
            ref ClassAdjustmentParameters clsAdjustmentParameters,
            IntPtr cpInputImage, ref FuncImagePram param, funcPtrPercentage funcProgressBarCallBack)
        {
            // A copy of the adjustment parameters is prepared in
            // param.m_clsAutoAdjustmentParameters and handed to
            // getAutoAdjustmentParametersMainProcess, which fills in the automatic values. The
            // result is the native code: Success (0), or the failing code, which is also logged.
            LanveNorUtility.Log("Start");
            int ret = (int)EIFReturnCode.Success; // 0

            // For files that are not FOVb, the 16-bit color space from getMakerColorSpaceFromTag
            // is written into bytes 6 and 7 of the input image buffer. The first 8 bytes are read,
            // patched and written back, so the other six keep their values; BitConverter uses the
            // machine's byte order.
            if (fileInfo.FileType != EmFileType.FOVb && fileInfo.FileType != EmFileType.FOVb)
            {
                byte[] bitData = BitConverter.GetBytes((UInt16)getMakerColorSpaceFromTag(fileInfo));
                byte[] headerData = new byte[8];
                Marshal.Copy(cpInputImage, headerData, 0, headerData.Length);

                bitData.CopyTo(headerData, 6);

                Marshal.Copy(headerData, 0, cpInputImage, headerData.Length);
            }
            // modify adjust parameter of X3FFile only
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {
                // DataFormat picks the sensor model: the first four listed cases give F13, the
                // last four give F7, and any other format leaves eSensorModel as it was.
                switch (fileInfo.DataFormat)
                {
                    // When DP1/DP1S/DP1X
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP1:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP1S:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        break;
                    // When DP2/DP2S
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2S:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        break;
                    // Under SD9, SD10
                    case (int)E_X3F_MODEL.e_X3F_MODEL_SD9:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_SD10:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP3H:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2M:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F7;
                        break;
                    default:
                        break;
                }
            }
            
            // The copy must come before the masks are restored and flags adjusted, because every
            // later change is made on the copy and not on clsAdjustmentParameters.
            clsAdjustmentParameters.copy(ref param.m_clsAutoAdjustmentParameters);

            // The copy's field-present masks are replaced by the Org masks held in the source, so
            // the request starts from those saved masks rather than the current ones.
            param.m_clsAutoAdjustmentParameters.ulFieldPresents0 = clsAdjustmentParameters.ulFieldPresents0Org;
            param.m_clsAutoAdjustmentParameters.ulFieldPresents1 = clsAdjustmentParameters.ulFieldPresents1Org;
            param.m_clsAutoAdjustmentParameters.ulFieldPresents2 = clsAdjustmentParameters.ulFieldPresents2Org;
            param.m_clsAutoAdjustmentParameters.ulFieldPresents3 = clsAdjustmentParameters.ulFieldPresents3Org;

            // The window ID is set and flagged only when a last active window number exists
            // (nonzero) and differs from the ID already in the copy.
            if (0 != m_reviewWindowInfoManagement.lastActiveWindowNo &&
                param.m_clsAutoAdjustmentParameters.usWindowID != (ushort)m_reviewWindowInfoManagement.lastActiveWindowNo)
            {
                param.m_clsAutoAdjustmentParameters.usWindowID = (ushort)m_reviewWindowInfoManagement.lastActiveWindowNo;
                SetAdjustmentParameters.SetFieldPresents(param.m_clsAutoAdjustmentParameters, (int)EAdjustmentParameters.E_FID_usWindowID);
            }

            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {

                // A flagged null pointer field has its flag cleared so it is not requested; the
                // camfile and lens profile checks apply only to FOVb files, the unique ID check to
                // every file.
                if (param.m_clsAutoAdjustmentParameters.pCamfileData == IntPtr.Zero
                    && SetAdjustmentParameters.IsFieldPresents(param.m_clsAutoAdjustmentParameters, EAdjustmentParameters.E_FID_pCamfileData))
                {
                    SetAdjustmentParameters.ReSetFieldPresents(param.m_clsAutoAdjustmentParameters, EAdjustmentParameters.E_FID_pCamfileData);
                }
            }
            if (param.m_clsAutoAdjustmentParameters.pImageUniqueID == IntPtr.Zero &&
                SetAdjustmentParameters.IsFieldPresents(param.m_clsAutoAdjustmentParameters, EAdjustmentParameters.E_FID_pImageUniqueID))
            {
                SetAdjustmentParameters.ReSetFieldPresents(param.m_clsAutoAdjustmentParameters, EAdjustmentParameters.E_FID_pImageUniqueID);
            }
            // Currently it'll be valid only when X3F.
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {
                if (param.m_clsAutoAdjustmentParameters.pLensProfileData == IntPtr.Zero &&
                    SetAdjustmentParameters.IsFieldPresents(param.m_clsAutoAdjustmentParameters, EAdjustmentParameters.E_FID_pLensProfileData))
                {
                     SetAdjustmentParameters.ReSetFieldPresents(param.m_clsAutoAdjustmentParameters, EAdjustmentParameters.E_FID_pLensProfileData);
                }
            }

            resetFieldPresentsFromPROP(ref param.m_clsAutoAdjustmentParameters);


            ret = this.getAutoAdjustmentParametersMainProcess(fileInfo, cpInputImage,
                ref param.m_clsAutoAdjustmentParameters, funcProgressBarCallBack, param.m_clsAutoAdjustmentParameters.uiDevelopingDesignation);


            // On failure the window ID flag is left as it was and the native code is returned
            // unchanged.
            if (ret != (int)EIFReturnCode.Success)
            {
                ExceptionMsgBoxShowIF(ret, "Occurrence of an DLL error getPickerAdjustmentParameter()");
                return ret;
            }

            // After a successful call the window ID flag is cleared, so later requests built from
            // this copy leave the window ID out unless it is flagged again.
            SetAdjustmentParameters.ReSetFieldPresents(param.m_clsAutoAdjustmentParameters, EAdjustmentParameters.E_FID_usWindowID);
            LanveNorUtility.Log("End");
            return ret;
        }

        /// <summary>
        /// Set the FieldPresent for SaveImage. 
        /// </summary>
        private EmMainReturn setSaveImageParam(uint uiImageDataType, ImageFileInfo fileInfo,
            ref ClassAdjustmentParameters clsAdjustmentParameters, ref System.IntPtr cpInputImage)
        {
            // For FOVi files the fields are filled from the first entry of x3fDataList, which must
            // hold at least one entry, and eProcessMode is saved and restored around the fill so
            // it keeps its value. Other files are filled from fileInfo itself.
            if (fileInfo.FileType == EmFileType.FOVi)
            {
                EProcessMode eTmp = clsAdjustmentParameters.eProcessMode;
                fillAdjustParamFromFileInfo(fileInfo.x3fDataList[0], uiImageDataType, ref clsAdjustmentParameters);
                clsAdjustmentParameters.eProcessMode = eTmp;
            }
            else
            {
                fillAdjustParamFromFileInfo(fileInfo, uiImageDataType, ref clsAdjustmentParameters);
            }

            // Except for FOVb and FOVi files, the color space just filled in is written into bytes
            // 6 and 7 of the input image header, using the same read, patch and write of the first
            // 8 bytes as getAutoAdjustParam_1St. The method has no failure path and returns OK.
            if (fileInfo.FileType != EmFileType.FOVb && fileInfo.FileType != EmFileType.FOVi)
            {
                byte[] bitData = BitConverter.GetBytes((UInt16)clsAdjustmentParameters.eColorSpace);
                byte[] headerData = new byte[8];
                Marshal.Copy(cpInputImage, headerData, 0, headerData.Length);

                bitData.CopyTo(headerData, 6);

                Marshal.Copy(headerData, 0, cpInputImage, headerData.Length);
            }

            return EmMainReturn.OK;

        }

        /// <summary>
        /// Set Picker switch's adjust parameter.
        /// </summary>
        private int getPickerAdjustParam(ImageFileInfo fileInfo,
                            ref FuncImagePram param, ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            // getPickerAdjustmentParameters reads values at the picker position in the given mode
            // and writes them into clsAdjustmentParameters; a failing code is logged and returned
            // before any further change.
            LanveNorUtility.Log("Start");
            int ret = this.getPickerAdjustmentParameters(fileInfo, param.cpInputImage,
                ref clsAdjustmentParameters, param.pickerMode, param.pickerPositionX
            , param.pickerPositionY, param.progressBarCallBack);

            if (ret != (int)EIFReturnCode.Success)
            {
                ExceptionMsgBoxShowIF(ret, "Occurrence of an DLL error getPickerAdjustmentParameter()");
                return ret;
            }

            // In defringe mode the switch is derived from which hue, range or fuzziness fields the
            // picker flagged: green only gives E_DEFRINGE_G, magenta only E_DEFRINGE_M, both
            // E_DEFRINGE_GM. If neither group is flagged, the switch and its flag are left
            // unchanged.
            if (param.pickerMode == E_SELF_ADJ.E_SELF_ADJ_DEFRINGE)
            {

                bool presentYellow = (
                    SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_ssDefringeGreenHue) ||
                    SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_srDefringeGreenRange) ||
                    SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_srDefringeGreenFuzziness));

                bool presentPurple = (
                    SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_ssDefringeMagentaHue) ||
                    SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_srDefringeMagentaRange) ||
                    SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness));


                if (  presentYellow && !presentPurple  )
                {
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (Int32)EAdjustmentParameters.E_FID_eDefringeSwitch);
                    clsAdjustmentParameters.eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_G;
                }
                else if ( !presentYellow && presentPurple  )
                {
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (Int32)EAdjustmentParameters.E_FID_eDefringeSwitch);
                    clsAdjustmentParameters.eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_M;
                }
                else if( presentYellow && presentPurple  )
                {
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (Int32)EAdjustmentParameters.E_FID_eDefringeSwitch);
                    clsAdjustmentParameters.eDefringeSwitch = EFringeCorrectionSwitch.E_DEFRINGE_GM;
                }

            }
            
            // copyAutoParam copies into param.m_clsAdjustmentParameters, so the picked values
            // reach param as well as the caller's reference.
            clsAdjustmentParameters.copyAutoParam(ref param.m_clsAdjustmentParameters);
            LanveNorUtility.Log("End");
            return ret;
        }


        /// <summary>
        /// The field-present mask of clsAdjustmentParameters is settled here and
        /// stAdjustmentParameters is then built from it through makeAdjustmentParametersList. The
        /// result is the value from checkPointerOfAdjustParam, which is OK.
        /// </summary>
        private EmMainReturn getPreparationRequestProcess(ImageFileInfo fileInfo,
            ref ClassAdjustmentParameters clsAdjustmentParameters, ref FuncImagePram param,
            ref StructAdjustmentParameters stAdjustmentParameters)
        {

            EmMainReturn ret = EmMainReturn.OK;

            ret = checkPointerOfAdjustParam(fileInfo, ref clsAdjustmentParameters, ref param); 

            // A width equal to m_usLastWidth has its flag cleared so it is not requested again; a
            // changed width is flagged. With a last width of 1920, usWidth 1920 clears the flag
            // and usWidth 1280 sets it. m_usLastWidth is read here but not updated.
            if (this.m_usLastWidth == clsAdjustmentParameters.usWidth)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_usWidth);
            }
            else
            {
                if (this.m_usLastWidth != clsAdjustmentParameters.usWidth && false == SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_usWidth))
                {
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (int)EAdjustmentParameters.E_FID_usWidth);
                }
            }


            // Height follows the same rule, compared with m_usLastHeight.
            if (this.m_usLastHeight == clsAdjustmentParameters.usHeight)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_usHeight);
            }
            else
            {
                if (this.m_usLastHeight != clsAdjustmentParameters.usHeight && false == SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_usHeight))
                {
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (int)EAdjustmentParameters.E_FID_usHeight);
                }
            }

            // Placeholder values are cleared after the size flags and before the list is built, so
            // the list reflects the final mask.
            resetFieldPresentsFromPROP(ref clsAdjustmentParameters);

            m_clsParameterManager.makeAdjustmentParametersList(ref stAdjustmentParameters, clsAdjustmentParameters);


            // For FOVb files the sensor model is written into both the class and the structure
            // built above; formats not listed leave both unchanged.
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {
                switch (fileInfo.DataFormat)
                {
                    // When DP1/DP1S/DP1X
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP1:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP1S:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        stAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        break;
                    // When DP2/DP2S
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2S:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        stAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        break;
                    // Under SD9, SD10
                    case (int)E_X3F_MODEL.e_X3F_MODEL_SD9:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_SD10:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP3H:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2M:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F7;
                        stAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F7;
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }
        
        /// <summary>
        /// check ponter of ClassAdjustmentParameters
        /// remove field, out of range from ClassAdjustmentParameters.
        /// </summary>
        private EmMainReturn checkPointerOfAdjustParam(ImageFileInfo fileInfo, 
            ref ClassAdjustmentParameters clsAdjustmentParameters, ref FuncImagePram param)
        {
            // The flags of the three pointer fields are made to match their values: a flagged null
            // pointer is cleared, and a non-null pointer that differs from the one kept in
            // m_pLastCamFile, m_pLastLensData or m_pLastImageUniqueID is flagged. A non-null
            // pointer equal to the kept one keeps whatever flag it had. Camfile and lens profile
            // are handled only for FOVb files, the image unique ID for every file. The result is
            // always OK.
            EmMainReturn ret = EmMainReturn.OK;

            if( fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb )
            {
                if (clsAdjustmentParameters.pCamfileData == IntPtr.Zero
                    && SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pCamfileData))
                {
                    SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pCamfileData);
                }
            }


            if (clsAdjustmentParameters.pImageUniqueID == IntPtr.Zero &&
                SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pImageUniqueID))
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pImageUniqueID);
            }

            // Currently it'll be valid only when X3F.
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {
                if (clsAdjustmentParameters.pLensProfileData == IntPtr.Zero &&
                   SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pLensProfileData))
                {
                    SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pLensProfileData);
                }
            }

            // Currently it'll be valid only when X3F.
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {
                // A nonzero camfile pointer that differs from m_pLastCamFile and has no flag gets
                // flagged; the same pointer equal to m_pLastCamFile stays unflagged.
                if (clsAdjustmentParameters.pCamfileData != IntPtr.Zero &&
                    clsAdjustmentParameters.pCamfileData != m_pLastCamFile && // last camfile not search
                    false == SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pCamfileData))
                {
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (int)EAdjustmentParameters.E_FID_pCamfileData);
                }
            }

            // Currently it'll be valid only when X3F.
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {
                if (clsAdjustmentParameters.pLensProfileData != IntPtr.Zero &&
                    clsAdjustmentParameters.pLensProfileData != m_pLastLensData && // last lensdata not search
                    false == SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pLensProfileData))
                {
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (int)EAdjustmentParameters.E_FID_pLensProfileData);
                }
            }

            if (clsAdjustmentParameters.pImageUniqueID != IntPtr.Zero &&
                clsAdjustmentParameters.pImageUniqueID != m_pLastImageUniqueID && // last imageID not search
                false == SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_pImageUniqueID))
            {
                SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, (int)EAdjustmentParameters.E_FID_pImageUniqueID);
            }

            // The same sensor model table as in the other methods; DataFormat values not listed
            // leave eSensorModel unchanged.
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVb)
            {
                switch (fileInfo.DataFormat)
                {
                    // When DP1/DP1S/DP1X
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP1:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP1S:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        break;
                    // When DP2/DP2S
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2S:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F13;
                        break;
                    // Under SD9, SD10
                    case (int)E_X3F_MODEL.e_X3F_MODEL_SD9:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_SD10:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP3H:
                    case (int)E_X3F_MODEL.e_X3F_MODEL_DP2M:
                        clsAdjustmentParameters.eSensorModel = ESensorModel.E_SENSOR_F7;
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }
        

        /// <summary>
        /// The message ID carried by the exception is mapped to a status: C_03 gives 23, C_06 gives
        /// 24 and C_12 gives 25. The initial -1 is always replaced, since the switch has a default.
        /// </summary>
        public int getExErrReturnStatus(Exception ex)
        {
            int expcode = 0;
            expcode = -1;
            // ex must be a LanveNorException; any other exception type causes an
            // InvalidCastException here. Message IDs not listed map to 22.
            switch (((LanveNorException)ex).eErrMsgId)
            {
                case E_ErrMsgID.E_ERRMSG_C_03:
                    expcode = 23;
                    break;
                case E_ErrMsgID.E_ERRMSG_C_06:
                    expcode = 24;
                    break;
                case E_ErrMsgID.E_ERRMSG_C_12:
                    expcode = 25;
                    break;

                default:
                    expcode = 22;
                    break;
            }
            return expcode;
        }
        
        /// <summary>
        /// A request return code is mapped to a status number; -1 is never returned, because every
        /// path of the switch assigns a value. Codes not listed, Success included, give 18, the
        /// same value as Memory_Full. For example, Cancel_Success gives 12 and tempfile_Error gives
        /// 13.
        /// </summary>
        private int getReqProErrReturnStatus(EIFReturnCode eifCode)
        {
            int retcode = 0;

                retcode = -1;

                switch (eifCode)
                {
                    case EIFReturnCode.Error:
                        retcode = 23;
                        break;
                    case EIFReturnCode.Request_No_Support:
                        retcode = 24;
                        break;
                    case EIFReturnCode.Invalid_Parameter:
                        retcode = 25;
                        break;
                    case EIFReturnCode.Memory_Full:
                        retcode = 18;
                        break;
                    case EIFReturnCode.MEMORY_SYSTEM_CAPCITY_ERROR:
                        retcode = 17;
                        break;
                    case EIFReturnCode.Internal_Error:
                        retcode = 16;
                        break;
                    case EIFReturnCode.clfile_Error:
                        retcode = 15;
                        break;
                    case EIFReturnCode.icc_Error:
                        retcode = 14;
                        break;
                    case EIFReturnCode.tempfile_Error:
                        retcode = 13;
                        break;
                    case EIFReturnCode.Cancel_Success:
                        retcode = 12;
                        break;
                    default:
                        retcode = 18;
                        break;
                }

            return retcode;
        }

        /// <summary>
        /// Surface return codes map as follows: Error gives 13, Add_Memory_Use 17, and Memory_Full
        /// and every other code 18; the initial -1 is always replaced.
        /// </summary>
        private int getSurfaceErrReturnStatus(EIFSurfaceReturnCode eifCode)
        {
            int retcode = 0;

            retcode = -1;

            switch (eifCode)
            {
                case EIFSurfaceReturnCode.Error:
                    retcode = 13;
                    break;
                case EIFSurfaceReturnCode.Add_Memory_Use:
                    retcode = 17;
                    break;
                case EIFSurfaceReturnCode.Memory_Full:
                    retcode = 18;
                    break;
                default:
                    retcode = 18;
                    break;
            }
            return retcode;
        }

        /// <summary>
        /// The requested output size is clamped to the source size, for flagged fields only. For
        /// any 90-degree rotation, mirrored or not, width is compared with the source height and
        /// height with the source width, since the axes swap. Source 6000 × 4000 rotated 90CW with
        /// usWidth 5000 and usHeight 5000 gives usWidth 4000, and usHeight stays 5000 because 6000
        /// is not below it. Values are only lowered, never raised.
        /// </summary>
        public void calcOutputWidthAndHeight( int width, int height, ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            if (SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_usWidth))
            {
                if (clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CW ||
                    clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CW_MIRROR ||
                    clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CCW ||
                    clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CCW_MIRROR)
                {
                    if (height < clsAdjustmentParameters.usWidth)
                    {
                        clsAdjustmentParameters.usWidth = (ushort)height;
                    }
                }
                else
                {
                    if (width < clsAdjustmentParameters.usWidth)
                    {
                        clsAdjustmentParameters.usWidth = (ushort)width;
                    }
                }
            }

            if (SetAdjustmentParameters.IsFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_usHeight))
            {
                if (clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CW ||
                    clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CW_MIRROR ||
                    clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CCW ||
                    clsAdjustmentParameters.eRotate == ERotate.E_ROTATE_90CCW_MIRROR)
                {
                    if (width < clsAdjustmentParameters.usHeight)
                    {
                        clsAdjustmentParameters.usHeight = (ushort)width;
                    }
                }
                else
                {
                    if (height < clsAdjustmentParameters.usHeight)
                    {
                        clsAdjustmentParameters.usHeight = (ushort)height;
                    }
                }
            }
        }

        public void startFileConverter(ImageFileInfo fileInfo, string argInputFileName, string outFileName, Ifd param, int mode = 0)
        {
        }


        /// <summary>
        /// Reset FieldPresent by value
        /// </summary>
        /// <param name="clsAdjustParam"></param>
        private void resetFieldPresentsFromPROP(ref ClassAdjustmentParameters clsAdjustParam)
        {
            // Flags are cleared for fields holding placeholder values: 0xFFFF for bracket and
            // burst, the UNKNOWN members for white balance, color mode and focus, and an slNum of
            // -1 for srExpnet and srExptime. Flags are only cleared here, never set, so a field
            // with a real value keeps whatever flag it had.
            if (clsAdjustParam.usBracket == 0xFFFF)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustParam, EAdjustmentParameters.E_FID_usBracket);
            }

            if (clsAdjustParam.usBurst == 0xFFFF)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustParam, EAdjustmentParameters.E_FID_usBurst);
            }

            if (clsAdjustParam.eWB_Desc == EWhiteBalancePreset.E_WB_UNKNOWN)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustParam, EAdjustmentParameters.E_FID_eWB_Desc);
            }

            if (clsAdjustParam.eCM_Desc == EColorMode.E_COLOR_MODE_UNKNOWN)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustParam, EAdjustmentParameters.E_FID_eCM_Desc);
            }

            if (clsAdjustParam.srExpnet.slNum == -1)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustParam, EAdjustmentParameters.E_FID_srExpnet);
            }

            if( clsAdjustParam.srExptime.slNum == -1)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustParam, EAdjustmentParameters.E_FID_srExptime);
            }

            if (clsAdjustParam.eFocus == E_FOCUS_MODE.E_FOCUS_UNKOWN)
            {
                SetAdjustmentParameters.ReSetFieldPresents(clsAdjustParam, EAdjustmentParameters.E_FID_eFocus);
            }

        }
        /// <summary>
        /// Stream copy of IntPtr to byte[]
        /// 
        /// call System.Runtime.InteropServices.Marshal.Copy at 10KB unit
        /// because of limitation of amount of byte with "System.Runtime.InteropServices.Marshal.Copy"
        /// </summary>
        /// <param name="src">copy from IntPtr</param>
        /// <param name="dest">out array for source</param>
        /// <param name="iDataSize">copy size</param>
        /// <returns>success or not</returns>
        private bool SplitCopy(IntPtr src, ref byte[] dest, int iDataSize)
        {
            // iDataSize bytes are copied from src into dest in blocks of 10240 bytes; for 25000
            // bytes the blocks are 10240, 10240 and 4520. dest must already hold at least
            // iDataSize bytes. A size of zero or less copies nothing and returns true. Any
            // exception ends the copy and returns false, possibly with dest partly filled.
            bool ret = true;
            try
            {
                const int STREAM_DATA_SIZE = 10240;

                int iTotalSize = 0;

                while (iTotalSize < iDataSize)
                {
                    int iCopySize = 0;

                    // The last block is shortened to whatever remains, so no copy runs past
                    // iDataSize.
                    if (iDataSize < iTotalSize + STREAM_DATA_SIZE)
                    {
                        iCopySize = iDataSize - iTotalSize;
                    }
                    else
                    {
                        iCopySize = STREAM_DATA_SIZE;
                    }

                    // src + iTotalSize moves the unmanaged address forward by the bytes already
                    // copied, matching the destination index.
                    Marshal.Copy(src + iTotalSize, dest, iTotalSize, iCopySize);

                    iTotalSize += iCopySize;
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
	}
}
