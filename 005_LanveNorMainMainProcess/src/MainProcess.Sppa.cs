/*
 * Resolves output colour spaces from image tags and adjustment parameters, and ensures that image
 * files at version 0x00040000 or later carry an SPPA section with per-group settings.
 * setSppaLastSection is the entry point for writing. It retries setSppaLastSectionPerformance,
 * which asks checkSppaSection whether the section exists. When the section is missing, it builds
 * it on a copy of the file with createSppaSection1st before passing the chosen group to FileIOSPP
 * through setSppaLastSectionMain. createSppaSection1st relies on getCapabilityDataClass to pick
 * capability data for the file's camera and versions, and the caller's ImageFileInfo is refreshed
 * in place after the file on disk is rewritten.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using System;
using System.IO;
using System.Threading;


namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// メイン処理クラス/Main process class
    /// </summary>
    public partial class MainProcess
    {

        /// <summary>
        /// 出力カラースペース取得/getMakerColorSpaceFromTag
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public E_COLOR_SPACE getMakerColorSpaceFromTag(ImageFileInfo fileInfo)
        {
            // Both an empty tag and any name outside the list fall back to sRGB, so the UNKNOWN
            // start value is always overwritten; for example "ROMM RGB" yields PROPHOTO, while any
            // other text yields SRGB.
            string colorSpaceString = "";
            E_COLOR_SPACE retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_UNKNOWN;

            fileInfo.IfdInfo.getTagValue(EmTagID.TAG_MAKERCOLORSPACE, ref colorSpaceString);
            if (!(colorSpaceString.Equals("")))
            {
                // Matching is exact and case-sensitive, so "srgb" or "AdobeRGB" without "(1998)"
                // land in the default branch.
                switch (colorSpaceString)
                {
                    case "sRGB":
                        retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
                        break;
                    case "AppleRGB":
                        retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_APPLERGB;
                        break;
                    case "AdobeRGB(1998)":
                        retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB;
                        break;
                    case "Colormatch RGB":
                        retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_COLORMATCH;
                        break;
                    case "ROMM RGB":
                        retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_PROPHOTO;
                        break;
                    default:
                        retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
                        break;
                }
            }
            else
            {
                retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
            }

            return retColorSpace;
        }

        /// <summary>
        /// 出力カラースペース取得/getColorSpacePhoto
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="clAdjustParam"></param>
        /// <returns></returns>
        public E_COLOR_SPACE getColorSpacePhoto(ImageFileInfo fileInfo, ClassAdjustmentParameters clAdjustParam)
        {
            // Only FOVb files get a photo colour space; every other file type returns UNKNOWN
            // before clAdjustParam is read.
            if (fileInfo.FileType != EmFileType.FOVb)
            {
                return E_COLOR_SPACE.E_COLOR_SPACE_UNKNOWN;
            }
            // When lens correction is disabled, the sentinel test below fails and this value is
            // returned unchanged.
            E_COLOR_SPACE retColorSpace = clAdjustParam.eColorSpace;

            // While lens correction stays enabled, the chosen space is swapped for its ADOBERGB2
            // conversion variant; for example, eColorSpace ADOBERGB becomes ADOBERGB2ADOBERGB and
            // APPLERGB becomes ADOBERGB2APPLERGB.
            if (getColorSpaceFromTag(fileInfo, clAdjustParam.eSensorModel) != E_COLOR_SPACE_DISABLE_LENS_CORRECTION)
            {
                if (clAdjustParam.eColorSpace == E_COLOR_SPACE.E_COLOR_SPACE_SRGB)
                {
                    retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2SRGB;
                }
                else if (clAdjustParam.eColorSpace == E_COLOR_SPACE.E_COLOR_SPACE_APPLERGB)
                {
                    retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2APPLERGB;
                }
                else if (clAdjustParam.eColorSpace == E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB)
                {
                    retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2ADOBERGB;
                }
                else if (clAdjustParam.eColorSpace == E_COLOR_SPACE.E_COLOR_SPACE_COLORMATCH)
                {
                    retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2COLORMATCH;
                }
                else if (clAdjustParam.eColorSpace == E_COLOR_SPACE.E_COLOR_SPACE_PROPHOTO)
                {
                    retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2PROPHOTO;
                }
                else if (retColorSpace != E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2SRGB &&
                         retColorSpace != E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2APPLERGB &&
                         retColorSpace != E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2ADOBERGB &&
                         retColorSpace != E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2COLORMATCH &&
                         retColorSpace != E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2PROPHOTO)
                {
                    // A value that is already one of the five ADOBERGB2 variants passes through
                    // untouched; anything else, such as UNKNOWN, falls back to ADOBERGB2SRGB.
                    retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2SRGB;
                }
            }
            return retColorSpace;
        }

        /// <summary>
        /// 出力カラースペース取得/getColorSpaceFromTag
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="sensorModel"></param>
        /// <returns></returns>
        /// <summary>
        /// getColorSpaceFromTag's answer for a file whose lens correction is off; no colour space
        /// of E_COLOR_SPACE has this value.
        /// </summary>
        private const E_COLOR_SPACE E_COLOR_SPACE_DISABLE_LENS_CORRECTION = (E_COLOR_SPACE)0xFFFFFFFF;

        /// <summary>
        /// Returns only the sentinel or UNKNOWN, and getColorSpacePhoto just compares the result
        /// against the sentinel, so it is never used as a real colour space.
        /// </summary>
        E_COLOR_SPACE getColorSpaceFromTag(ImageFileInfo fileInfo, ESensorModel sensorModel)
        {
            string strCorrection = "";
            E_COLOR_SPACE retColorSpace = E_COLOR_SPACE.E_COLOR_SPACE_UNKNOWN;

            //Merrill以前は無条件で非補正
            if(ESensorModel.E_SENSOR_F20==sensorModel)
            {
                retColorSpace = E_COLOR_SPACE_DISABLE_LENS_CORRECTION;
            }
            else
            {
                // For every sensor other than F20 the decision rests on this tag alone; a missing
                // or empty tag keeps UNKNOWN.
                fileInfo.IfdInfo.getTagValue(EmTagID.TAG_LENSCHARCORRECTION, ref strCorrection);
                if (!(strCorrection.Equals("")))
                {
                    int iCorrection = 0;
                    // Text that does not parse leaves iCorrection at 0, so "1" disables correction
                    // while "0", "2" or non-numeric text keeps the UNKNOWN result.
                    Int32.TryParse(strCorrection, out iCorrection);
                    if (1 == iCorrection)
                    {
                        retColorSpace = E_COLOR_SPACE_DISABLE_LENS_CORRECTION;
                    }
                }
            }

            return retColorSpace;
        }

        /// <summary>
        /// SPPAセクション存在確認/checkSppaSection
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <returns></returns>
        public EmReturn checkSppaSection(ImageFileInfo imageFileInfo)
        {
            uint retSppaOffset = 0x00;
            EmReturn retCode = EmReturn.OK;
            uint intVersion = 0x00;

            // FOVi files take their version from the first entry of x3fDataList, so that list must
            // hold at least one element here.
            if (imageFileInfo.FileType == EmFileType.FOVi)
            {
                intVersion = imageFileInfo.x3fDataList[0].version;
            }
            else
            {
                intVersion = imageFileInfo.version;
            }

            // SPPA未対応ファイルの場合はエラーを返す
            if (intVersion < 0x00040000u)
            {
                // Versions below 0x00040000 stop before the directory is searched, so NOT_SUPPORT
                // never means the section was looked for.
                retCode = EmReturn.NOT_SUPPORT;
                return retCode;
            }

            foreach (DirectorySectionEntry dirSection in imageFileInfo.Directory.entry)
            {
                // Only the first directory entry typed exactly "SPPA" counts; later entries with
                // the same type are ignored.
                if (dirSection.Type.CompareTo("SPPA") == 0)
                {
                    retSppaOffset = dirSection.Offset;
                    break;
                }
            }

            // The offset is unsigned, so this test only catches 0: no SPPA entry and an entry
            // recorded at offset 0 both report NOT_EXIST, and a nonzero offset gives OK.
            if (retSppaOffset <= 0x00)
            {
                retCode = EmReturn.NOT_EXIST;
            }

            return retCode;
        }

        /// <summary>
        /// SPPAセクション作成/setSppaLastSection
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <param name="eNum"></param>
        /// <param name="eMode"></param>
        /// <returns></returns>
        public EmReturn setSppaLastSection(ImageFileInfo imageFileInfo, E_SPPA_SELECT_GROUP eNum, EProcessMode eMode)
        {
            EmReturn retCode = EmReturn.OK;
            int cnt = 0;

            const int RETRY_COUNT = 3;
            // Up to three attempts are made, each followed on failure by a 2-second pause; the
            // pause also follows the third failure, so a call that fails throughout blocks for
            // about 6 seconds before throwing.
            for (cnt = 0; cnt < RETRY_COUNT; cnt++)
            {
                retCode = setSppaLastSectionPerformance(imageFileInfo, eNum, eMode);
                if (retCode == EmReturn.OK)
                {
                    break;
                }
                System.Threading.Thread.Sleep(2000);
            }

            // cnt reaches RETRY_COUNT only when no attempt returned OK, so this method either
            // returns OK or throws IOException and never hands a failure code back.
            if (cnt == RETRY_COUNT)
            {
                throw new IOException();
            }

            return retCode;
        }

        /// <summary>
        /// SPPAセクション作成/setSppaLastSectionPerformance
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <param name="eNum"></param>
        /// <param name="eMode"></param>
        /// <returns></returns>
        public EmReturn setSppaLastSectionPerformance(ImageFileInfo imageFileInfo, E_SPPA_SELECT_GROUP eNum, EProcessMode eMode)
        {
            EmReturn retCode = EmReturn.OK;
            // 4.0 and later/Version4.0以降
            if (0x00040000u > imageFileInfo.version && imageFileInfo.FileType != EmFileType.FOVi)
            {
                // Older non-FOVi files are left as they are and reported OK. FOVi files skip this
                // test; their version is checked inside checkSppaSection, and the resulting
                // NOT_SUPPORT passes out unchanged.
                return retCode;
            }
            try
            {
                retCode = checkSppaSection(imageFileInfo);
                // Only NOT_EXIST triggers creation. OK means the section is present and leads
                // straight to the final write, and any other code skips both steps and is returned
                // as is.
                if ((int)EmReturn.NOT_EXIST == (int)retCode)
                {
                    // When the section is created here, LAST_STG is replaced by GROUP_1 so that
                    // the final step writes group 1; when the section already exists, LAST_STG
                    // skips the final write and the method returns OK.
                    if (eNum == E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG)
                    {
                        eNum = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
                    }

                    // The working copy sits beside the original, named as the original plus a
                    // fixed suffix and an X3I or X3F extension chosen by file type. A leftover
                    // copy is deleted first because File.Copy without overwrite throws when the
                    // target exists.
                    string tempFile = imageFileInfo.FileName + "p7COa6Yok." +
                        ((imageFileInfo.FileType == EmFileType.FOVi) ? "X3I" : "X3F");
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                    File.Copy(imageFileInfo.FileName, tempFile);
                    FileIOManager fileIo2 = new FileIOManager();
                    ImageFileInfo fileInfo2 = new ImageFileInfo();
                    retCode = fileIo2.readFileInfo(tempFile, fileInfo2);
                    // UNDEINED_TAG (no SPPA entry) is expected here because the copy has no
                    // section yet, so it is allowed through to the creation step.
                    if (retCode != EmReturn.OK && retCode != EmReturn.UNDEINED_TAG)
                    {
                        // The failing code is kept, creation is skipped and the copy is removed
                        // further down.
                        LanveNorUtility.Log("readFileInfo file:" + imageFileInfo.FileName +
                            " failed retCode:" + retCode.ToString(), false);
                    }
                    else
                    {
                        // Sections are written through fileInfo2, which was read from the copy;
                        // only after that succeeds is changeTempToBase given the copy's name and
                        // the original name.
                        retCode = createSppaSection1st(ref fileInfo2);
                        if (retCode != EmReturn.OK)
                        {
                            LanveNorUtility.Log("createSppaSection1st:" + imageFileInfo.FileName +
                                " failed retCode:" + retCode.ToString(), false);
                        }
                        else if (!LanveNorUtility.changeTempToBase(fileInfo2.FileName, imageFileInfo.FileName))
                        {
                            // A false result from changeTempToBase becomes NG, which also triggers
                            // removal of the copy below.
                            retCode = EmReturn.NG;
                        }
                        else
                        {
                            ImageFileInfo tmpFileInfo = new ImageFileInfo();
                            // The original path is read again into a fresh object and copied into
                            // the caller's ImageFileInfo, so the caller's object describes the
                            // file that now carries the SPPA section.
                            retCode = fileIo2.readFileInfo(imageFileInfo.FileName, tmpFileInfo);
                            if (retCode != EmReturn.OK)
                            {
                                LanveNorUtility.Log("readFileInfo file:" + imageFileInfo.FileName +
                                    " failed retCode:" + retCode.ToString(), false);
                            }
                            else
                            {
                                imageFileInfo.copyFileInfo(tmpFileInfo);
                            }
                        }
                    }
                    // Any non-OK code from the read, the creation, the rename or the re-read
                    // removes the working copy.
                    if (retCode != EmReturn.OK)
                    {
                        if (File.Exists(tempFile))
                        {
                            File.Delete(tempFile);
                        }
                    }
                }
                // This write also runs when the section already existed, using the eNum and eMode
                // the caller passed.
                if (retCode == EmReturn.OK && eNum != E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG)
                {
                    retCode = setSppaLastSectionMain(imageFileInfo, eNum, eMode);
                }
            }
            catch (Exception excep)
            {
                // Exceptions, including those rethrown by createSppaSection1st or raised by
                // File.Copy, become NG, which setSppaLastSection treats as one failed attempt.
                LanveNorUtility.Log("--Exception--:" + excep.Message, false);
                retCode = EmReturn.NG;
            }
            return retCode;
        }

        /// <summary>
        /// SPPAセクション作成(FileIOSSP.setLastSection)/setSppaLastSectionMain
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <param name="eNum"></param>
        /// <param name="eMode"></param>
        /// <returns></returns>
        public EmReturn setSppaLastSectionMain(ImageFileInfo imageFileInfo, E_SPPA_SELECT_GROUP eNum, EProcessMode eMode)
        {
            FileIOSPP fileIOSPP = new FileIOSPP();
            // The code from FileIOSPP.setLastSection is passed back unchanged; both
            // createSppaSection1st and setSppaLastSectionPerformance stop on any non-OK value from
            // it.
            return fileIOSPP.setLastSection(imageFileInfo, eNum, eMode);
        }

        /// <summary>
        /// SPPAセクション取得
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <returns></returns>
        public E_SPPA_SELECT_GROUP getSppaLastSection(ImageFileInfo imageFileInfo, EProcessMode eMode)
        {
            FileIOSPP fileIOSPP = new FileIOSPP();
            return fileIOSPP.getLastSection(imageFileInfo, eMode);
        }

        /// <summary>
        /// SPPAセクション（1回目）作成
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <returns></returns>
        EmReturn createSppaSection1st(ref ImageFileInfo imageFileInfo)
        {
            // The file arrives by ref and its contents are replaced through copyFileInfo after the
            // first write, so every later step works with the re-read layout.
            EmReturn retCode = EmReturn.NOT_EXIST;
            FileIOSPP fileIOSPP = new FileIOSPP();
            FileIOReadWrite fileRead = new FileIOReadWrite();
            FileIOManager fileManager = new FileIOManager();
            ImageFileInfo fileInfo2 = new ImageFileInfo();

            try
            {
                LanveNorUtility.Log("before openUpdate", false);
                // The file has to be opened for update before writeBrirerelSection can write
                // through fileRead.
                retCode = fileRead.openUpdate(imageFileInfo.FileName);
                if (retCode != EmReturn.OK)
                {
                    LanveNorUtility.Log("fileRead.openUpdate file:" + imageFileInfo.FileName +
                        " failed retCode:" + retCode.ToString(), false);
                    return retCode;
                }

                retCode = fileIOSPP.writeBrirerelSection(fileRead, imageFileInfo);
                if (retCode != EmReturn.OK)
                {
                    LanveNorUtility.Log("fileIOSPP.writeBrirerelSection failed retCode:" +
                        retCode.ToString(), false);
                    return retCode;
                }

                // The handle is closed before the file is read again, and each later pass reopens
                // it for its own update.
                fileRead.close();

                LanveNorUtility.Log("after close", false);
                retCode = fileManager.readFileInfo(imageFileInfo.FileName, fileInfo2);
                if (retCode != EmReturn.OK)
                {
                    LanveNorUtility.Log("readFileInfo file:" + imageFileInfo.FileName +
                        " failed retCode:" + retCode.ToString(), false);
                    return retCode;
                }

                imageFileInfo.copyFileInfo(fileInfo2);
                // Parameters start from class defaults, move into a float struct, are overlaid
                // with the V4 header values from the file, then return to the class together with
                // this camera's capability data; these values are the base for all six passes
                // below.
                ClassAdjustmentParameters classAdPara = new ClassAdjustmentParameters();
                StructAdjustmentParametersFloat adParaI;
                adParaI = new StructAdjustmentParametersFloat();
                SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(classAdPara, ref adParaI);
                SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatDataV4FromHeader(imageFileInfo, ref adParaI);
                ClassDllCapabilityData classDllCapabilityData = getCapabilityDataClass(imageFileInfo);
                SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassData(classAdPara, adParaI,
                    classDllCapabilityData);
                FileIOcHeaderExtended fileIOHeaderExt = new FileIOcHeaderExtended();

                Ifd writeIfdData = null;
                // Groups run from 3 down to 1 with a COLOR pass then a MONO pass for each, giving
                // six writes in the order 3C, 3M, 2C, 2M, 1C, 1M, so group 1 MONO is the last
                // selection made.
                for (int group = 3; group >= 1; group--)
                {
                    writeIfdData = null;
                    // Each pass selects the group and mode with setSppaLastSectionMain, sets
                    // eProcessMode, builds writeIfdData from classAdPara, reopens the file,
                    // applies fileIOHeaderExt.update and closes; a fresh Ifd keeps entries of the
                    // previous pass out of this write.
                    writeIfdData = new Ifd();
                    retCode = setSppaLastSectionMain(imageFileInfo, (E_SPPA_SELECT_GROUP)group,
                        EProcessMode.E_PROCESS_MODE_COLOR);
                    if (retCode != EmReturn.OK)
                    {
                        LanveNorUtility.Log("setSppaLastSectionMain Group:" + group.ToString() +
                            ") ProcessMode:COLOR failed retCode:" + retCode.ToString(), false);
                        return retCode;
                    }
                    // classAdPara is shared by all passes, so its mode is reset before each build
                    // to match the mode just selected.
                    classAdPara.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
                    SetAdjustmentParametersFileIO.AdjustmentParametersStructDataToClassDataSpecificV4(
                        ref imageFileInfo, classAdPara, ref writeIfdData, m_fileIoManager);
                    LanveNorUtility.Log("before openUpdate", false);
                    retCode = fileRead.openUpdate(imageFileInfo.FileName);
                    if (retCode != EmReturn.OK)
                    {
                        LanveNorUtility.Log("fileRead.openUpdate for COLOR file:" + imageFileInfo.FileName +
                            " failed retCode:" + retCode.ToString(), false);
                        return retCode;
                    }
                    retCode = fileIOHeaderExt.update(fileRead, imageFileInfo, writeIfdData, EProcessMode.E_PROCESS_MODE_COLOR);
                    if (retCode != EmReturn.OK)
                    {
                        LanveNorUtility.Log("ext.update for COLOR file:" + imageFileInfo.FileName +
                            " ProcessMode:COLOR failed retCode:" + retCode.ToString(), false);
                        return retCode;
                    }
                    fileRead.close();
                    LanveNorUtility.Log("after close", false);

                    writeIfdData = null;
                    // The MONO pass repeats the COLOR steps for the same group with its own new
                    // Ifd.
                    writeIfdData = new Ifd();
                    retCode = setSppaLastSectionMain(imageFileInfo, (E_SPPA_SELECT_GROUP)group,
                        EProcessMode.E_PROCESS_MODE_MONO);
                    if (retCode != EmReturn.OK)
                    {
                        LanveNorUtility.Log("setSppaLastSectionMain Group:" + group.ToString() +
                            ") ProcessMode:MONO failed retCode:" + retCode.ToString(), false);
                        return retCode;
                    }
                    classAdPara.eProcessMode = EProcessMode.E_PROCESS_MODE_MONO;
                    SetAdjustmentParametersFileIO.AdjustmentParametersStructDataToClassDataSpecificV4(
                        ref imageFileInfo, classAdPara, ref writeIfdData, m_fileIoManager);
                    LanveNorUtility.Log("before openUpdate", false);
                    retCode = fileRead.openUpdate(imageFileInfo.FileName);
                    if (retCode != EmReturn.OK)
                    {
                        LanveNorUtility.Log("fileRead.openUpdate for MONO file:" + imageFileInfo.FileName +
                            " failed retCode:" + retCode.ToString(), false);
                        return retCode;
                    }
                    retCode = fileIOHeaderExt.update(fileRead, imageFileInfo, writeIfdData, EProcessMode.E_PROCESS_MODE_MONO);
                    if (retCode != EmReturn.OK)
                    {
                        LanveNorUtility.Log("ext.update for MONO file:" + imageFileInfo.FileName +
                            " ProcessMode:COLOR failed retCode:" + retCode.ToString(), false);
                        return retCode;
                    }
                    fileRead.close();
                    LanveNorUtility.Log("after close", false);
                }
            }
            catch (Exception excep)
            {
                LanveNorUtility.Log("--Exception--:" + excep.Message, false);
                // The exception goes back to the caller, where setSppaLastSectionPerformance turns
                // it into NG.
                throw excep;
            }
            finally
            {
                // The finally block closes fileRead on every exit, including the early returns
                // that leave it open after a failed write or update.
                fileRead.close();
                LanveNorUtility.Log("after close", false);
            }
            return retCode;
        }

        /// <summary>
        /// 基準値データクラス格納処理/getCapabilityDataClass
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <returns></returns>
        public ClassDllCapabilityData getCapabilityDataClass(ImageFileInfo imageFileInfo)
        {
            string cameraModel = "";
            ulong processVersion = 0;
            uint x3fVersion = 0;

            // Stays null when imageFileInfo is null or the capability list is null or empty; no
            // selection runs then.
            ClassDllCapabilityData classDLLCapabilityData = null;
            if (imageFileInfo != null
                 && m_clsDllCapabilityDataList != null
                 && 0 < m_clsDllCapabilityDataList.Count)
            {
                string strCamFWVersion = null;
                // X3Iは取得方法が特殊(x3fDataList[0]から参照)の為分ける/ X3I acquisition method is special (refer to x3fDataList[0])
                if (imageFileInfo.FileType == EmFileType.FOVi)
                {
                    // checkX3FFileVersion fills cameraModel, processVersion and x3fVersion through
                    // ref; whatever it leaves unset reaches the selection as "", 0 and 0.
                    checkX3FFileVersion(imageFileInfo.x3fDataList[0],
                                    ref cameraModel,
                                    ref processVersion,
                                    ref x3fVersion);
                    strCamFWVersion = getCamFWVersion(imageFileInfo.x3fDataList[0]);
                }
                else
                {
                    checkX3FFileVersion(imageFileInfo,
                                   ref cameraModel,
                                   ref processVersion,
                                   ref x3fVersion);
                    // Non-FOVi files supply version and firmware data from the ImageFileInfo
                    // itself rather than from x3fDataList.
                    strCamFWVersion = getCamFWVersion(imageFileInfo);
                }
                // The selection uses the file version, camera model, process version, firmware version and
                // the image limit status together.
                classDLLCapabilityData = SelectDllCapabilityData.selectDllCapabilityData(
                     clsDllCapabilityDataList,
                     x3fVersion,
                     cameraModel,
                     processVersion,
                     strCamFWVersion,
                     imageFileInfo.getImageLimitStatus());
            }

            return classDLLCapabilityData;
        }
    }
}
