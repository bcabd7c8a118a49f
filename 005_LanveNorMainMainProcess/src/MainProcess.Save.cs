/*
 * Writes developed images and adjustment settings back to files, as part of the main process
 * class. saveImageFile merges adjustment values and a white balance tag into the output IFD. It
 * then writes either a supplied Image or the pixels of the temporary input file under m_tmpPath,
 * and deletes that file once the try block is entered. FOVb and FOVi inputs also get rotated and
 * passed to setThumbnailImage. checkX3FFileVersion derives a packed 64-bit process version per
 * file type, and the adjustment-parameter methods turn a ClassAdjustmentParameters into an Ifd by
 * a version-chosen converter before handing it to m_fileIoManager.writeFileInfo. Most entry points
 * share one error pattern: LanveNorException passes through, other exceptions go to
 * throwDortanexException, and a non-success code is logged with ERROR_CODE_C_14.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using System.IO;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// メインプロセスマネージャークラス
    /// </summary>
    public partial class MainProcess
    {
        /// <summary>
        /// 現像処理を行ったイメージをファイルに保存する。
        /// </summary>
        /// <param name="fileInfo">入力ファイルファイル構造体</param>
        /// <param name="outFileName">出力ファイル名</param>
        /// <param name="image">保存イメージ</param>
        /// <param name="param">出力IFD情報</param>
        /// <param name="clAdjustParam">調整設定値(クラス型)</param>
        /// <returns>終了コード</returns>
        public int saveImageFile(ImageFileInfo fileInfo, string outFileName, Image image, Ifd param, ClassAdjustmentParameters clAdjustParam)
        {
            // iRet stays 0 unless a write fails, fileInfo is null or a non-LanveNor exception is
            // caught; sErrorCode is handed by ref to the exception handler and then logged by the
            // finally block.
            int iRet = 0;
            string sErrorCode = ERROR_CODE_C_14;

            try
            {
                if (fileInfo != null)
                {
                    // Adjustment values are merged into param only when clAdjustParam is given;
                    // FOVb and FOVi inputs use the maker-note variant, JPEG and TIFF the plain
                    // JPEG/TIFF variant, and any other file type leaves param untouched here.
                    if (clAdjustParam != null)
                    {
                        //X3Fの場合は調整設定値をMakerNoteのIFD情報に設定
                        if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi)
                        {
                            // 出力ファイルの種類を取得
                            m_fileIoManager.getOutFileType(outFileName);

                            SetIfdFromAdjustParameter setIfd = new SetIfdFromAdjustParameter();
                            setIfd.setIfdMakerNoteJpegTiffFromAdjustParam(param, clAdjustParam, fileInfo);

                        }
                        else if (fileInfo.FileType == EmFileType.JPEG || fileInfo.FileType == EmFileType.TIFF)
                        {
                            SetIfdFromAdjustParameter setIfd = new SetIfdFromAdjustParameter();
                            setIfd.setIfdJpegTiffFromAdjustParam(param, clAdjustParam);
                        }
                    }

                    // The white balance tag is added on every non-null fileInfo path, also when
                    // clAdjustParam is null, in which case its value comes from the input file's
                    // own tag.
                    setWhiteBalanceExif(fileInfo,clAdjustParam, param);


                    byte[] outImage = null;
                    // With no Image supplied, the pixels come from the temporary input file under
                    // m_tmpPath; the finally block deletes that file afterwards.
                    if (image == null)
                    {
                        using (FileStream infStream = new FileStream(m_tmpPath + "/" + Const.TMP_INPUT_NAME, FileMode.Open, FileAccess.Read))
                        {
                            // Only the first 54 bytes are read to peek at the 16-bit value at byte
                            // offset 28; the value 48 keeps the raw bytes for the 16-bit TIFF
                            // writer, and any other value decodes the file as an image.
                            byte[] imageBuffer = new byte[54];
                            infStream.Read(imageBuffer, 0, imageBuffer.Length);
                            UInt16 uiSamplesPerPixel = (UInt16)BitConverter.ToUInt16(imageBuffer, 28);
                            imageBuffer = null;

                            // Rewinding is needed because the peek advanced the stream by 54
                            // bytes, and both branches below read the whole file from its start.
                            infStream.Seek(0, SeekOrigin.Begin);

                            // In this branch image stays null, which is what later selects
                            // writeFile_Tiff16 instead of writeFile.
                            if (uiSamplesPerPixel == 48)
                            {
                                //outImageへ
                                outImage = new byte[infStream.Length];
                                infStream.Read(outImage, 0, outImage.Length);
                            }
                            else
                            {
                                LanveNorUtility.LogDebug("+++JPEG or 8bit TIFF save start");
                                LanveNorUtility.InitLog("JPEG or 8bit TIFF save start", true);
                                //ストリームから読み込む
                                byte[] imageData = new byte[infStream.Length];
                                infStream.Read(imageData, 0, imageData.Length);
                                // Decoding makes image non-null, so the later check sends this
                                // path to writeFile with the rotated image.
                                image = Image.FromStream(new MemoryStream(imageData));

                                if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi)
                                {
                                    uint ulMarkValue = 0;
                                    EmColor color = EmColor.NON;
                                    // Colour flag for the thumbnail: the TM_B bit set in the
                                    // file's mark value gives MONOCHROME, clear gives COLOR, and
                                    // when no mark value can be read it stays NON.
                                    if (FileIOUtility.getFileTagMarkValue(fileInfo, ref ulMarkValue))
                                    {
                                        if ((ulMarkValue & (UInt32)(LanveNorMain.EmX3FTagMarking.TM_B)) != 0)
                                        {
                                            color = EmColor.MONOCHROME;
                                        }
                                        else
                                        {
                                            color = EmColor.COLOR;
                                        }


                                    }

                                    // Rotation follows eRotate; RotateFlip turns clockwise, so
                                    // E_ROTATE_90CCW uses Rotate270FlipNone, and any other eRotate
                                    // value leaves the image as decoded. Because this happens
                                    // before writeFile, both the saved file and the thumbnail get
                                    // the turned image.
                                    switch (clAdjustParam.eRotate)
                                    {
                                        case ERotate.E_ROTATE_90CW:
                                            image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                            break;

                                        case ERotate.E_ROTATE_180:
                                            image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                            break;

                                        case ERotate.E_ROTATE_90CCW:
                                            image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                            break;
                                    }
                                    // The thumbnail is updated only while m_block is false.
                                    if (m_block == false)
                                    {
                                        setThumbnailImage(fileInfo, color, image);
                                    }
                                }
                            }

                            infStream.Close();
                        }
                    }
                    else if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi)
                    {
                        // A caller-supplied Image for an FOVb or FOVi input gets the same colour
                        // lookup, rotation and thumbnail handling as the decoded case, all before
                        // writeFile saves it.
                        uint ulMarkValue = 0;
                        EmColor color = EmColor.NON;
                        if (FileIOUtility.getFileTagMarkValue(fileInfo, ref ulMarkValue))
                        {
                            if ((ulMarkValue & (UInt32)(LanveNorMain.EmX3FTagMarking.TM_B)) != 0)
                            {
                                color = EmColor.MONOCHROME;
                            }
                            else
                            {
                                color = EmColor.COLOR;
                            }
                        }


                        switch (clAdjustParam.eRotate)
                        {
                            case ERotate.E_ROTATE_90CW:
                                image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                break;

                            case ERotate.E_ROTATE_180:
                                image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                break;

                            case ERotate.E_ROTATE_90CCW:
                                image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                break;
                        }
                        if (m_block == false)
                        {
                            setThumbnailImage(fileInfo, color, image);
                        }
                    }

                    // image is null here only on the path where the header value was 48; outImage
                    // then holds the raw bytes of the temporary file.
                    if (image == null)
                    {
                        if (outImage != null)
                        {
                            // writeFile_Tiff16 writes the raw bytes with param and can return an
                            // Image through its ref argument; a non-OK result marks failure, but
                            // the thumbnail steps below still run.
                            EmReturn ret = m_fileIoManager.writeFile_Tiff16(fileInfo, outFileName, outImage, param, ref image);
                            if (ret != EmReturn.OK)
                            {
                                iRet = LanveNorMain.PS_NG;
                            }


                            // In this path the rotation happens after the file has been written,
                            // so it changes only the image given to setThumbnailImage, not the
                            // saved data.
                            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi)
                            {
                                uint ulMarkValue = 0;
                                EmColor color = EmColor.NON;
                                if (FileIOUtility.getFileTagMarkValue(fileInfo, ref ulMarkValue))
                                {
                                    if ((ulMarkValue & (UInt32)(LanveNorMain.EmX3FTagMarking.TM_B)) != 0)
                                    {
                                        color = EmColor.MONOCHROME;
                                    }
                                    else
                                    {
                                        color = EmColor.COLOR;
                                    }
                                }
                                switch (clAdjustParam.eRotate)
                                {
                                    case ERotate.E_ROTATE_90CW:
                                        image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                        break;

                                    case ERotate.E_ROTATE_180:
                                        image.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                        break;

                                    case ERotate.E_ROTATE_90CCW:
                                        image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                        break;
                                }
                                if (m_block == false)
                                {
                                    setThumbnailImage(fileInfo, color, image);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Handles both a caller-supplied image and one decoded from the temporary
                        // file; a non-OK result becomes PS_NG.
                        EmReturn ret = m_fileIoManager.writeFile(fileInfo, outFileName, image, param);
                        if (ret != EmReturn.OK)
                        {
                            iRet = LanveNorMain.PS_NG;
                        }
                    }
                }
                else
                {
                    // A null fileInfo returns PS_NG without changing param; the temporary file is
                    // still deleted by the finally block if it exists.
                    iRet = LanveNorMain.PS_NG;
                }
            }
            catch (LanveNorException dortanexEx)
            {
                // LanveNorExceptionの場合
                // 再スロー
                throw dortanexEx;
            }
            catch (Exception ex)
            {
                // 例外発生時
                iRet = LanveNorMain.PS_NG;
                // 例外ハンドラー
                LanveNorException.throwDortanexException(ex, ref sErrorCode);
            }
            finally
            {
                // Only non-success codes are logged; a successful save logs nothing here.
                if (iRet != (short)LanveNorMain.ExitCode.EC_SUCCESS)
                {
                    // ログ出力
                    logOut(sErrorCode);
                }
                // The temporary input is removed whether saving succeeded, failed or threw, as
                // long as it still exists at this point.
                if (File.Exists(m_tmpPath + "/" + Const.TMP_INPUT_NAME))
                {
                    File.Delete(m_tmpPath + "/" + Const.TMP_INPUT_NAME);
                }
            }

            // Reached only when no exception escapes the catch blocks.
            LanveNorUtility.Log("complete saveImageFile", false);

            return iRet;
        }

        /// <summary>
        /// Builds the EXIF white balance entry and adds it to ifd. For FOVb with settings given,
        /// the value is 0 for E_WB_AUTO and 1 for any other preset; in every other case, including
        /// FOVb with null settings, FOVi, JPEG and TIFF, it is read from the input file.
        /// </summary>
        private void setWhiteBalanceExif(ImageFileInfo fileinfo, ClassAdjustmentParameters param, Ifd ifd)
        {
            UInt16 value = 0;
            if ((param != null) && (fileinfo.FileType == EmFileType.FOVb))
            {

                if (param.eWhiteBalancePreset != EWhiteBalancePreset.E_WB_AUTO)
                {
                    value = 1;
                }

            }
            else
            {
                value = getWhiteBalanceExifFromFileInfo(fileinfo, ifd);
            }
            // One SHORT value with count 1 under TAG_WHITEBALANCE; valueSize is left at 0 here.
            IfdEntry tagWhiteBalanceExif = new IfdEntry();
            tagWhiteBalanceExif.Value.Add(value);
            tagWhiteBalanceExif.count = 1;
            tagWhiteBalanceExif.valueSize = 0;
            tagWhiteBalanceExif.fieldType = EmFieldType.SHORT;
            tagWhiteBalanceExif.tagId = (uint)EmTagID.TAG_WHITEBALANCE;
            ifd.addEntry(tagWhiteBalanceExif);
        }

        private UInt16 getWhiteBalanceExifFromFileInfo(ImageFileInfo fileinfo, Ifd ifd)
        {
            // value starts at 0 and is returned as getTagValue leaves it; the ifd argument is not
            // read.
            UInt16 value = 0;
            fileinfo.getTagValue(EmTagID.TAG_WHITEBALANCE, ref value);
            return value;
        }

        /// <summary>
        /// Writes tagInfo as header information for fileInfo through writeFileInfo; a null argument
        /// or a non-OK write returns PS_NG and is logged.
        /// </summary>
        public int setImageHeaderInfo(ImageFileInfo fileInfo, Ifd tagInfo)
        {
            int iRet = 0;
            string sErrorCode = ERROR_CODE_C_14;

            try
            {
                if ((fileInfo != null) && (tagInfo != null))
                {
                    //ヘッダー書き出し
                    if (m_fileIoManager.writeFileInfo(fileInfo, tagInfo) != EmReturn.OK)
                    {
                        iRet = LanveNorMain.PS_NG;
                    }
                }
                else
                {
                    iRet = LanveNorMain.PS_NG;
                }
            }
            catch (LanveNorException dortanexEx)
            {
                // LanveNorExceptionの場合
                // 再スロー
                throw dortanexEx;
            }
            catch (Exception ex)
            {
                // 例外発生時
                iRet = LanveNorMain.PS_NG;
                // 例外ハンドラー
                LanveNorException.throwDortanexException(ex, ref sErrorCode);
            }
            finally
            {
                if (iRet != (short)LanveNorMain.ExitCode.EC_SUCCESS)
                {
                    // ログ出力
                    logOut(sErrorCode);
                }
            }
            return iRet;
        }

        /// <summary>
        /// ファイルのバージョンをチェックし、必要に応じて再設定する。
        /// </summary>
        /// <param name="fileInfo">入力ファイルファイル構造体</param>
        /// <param name="sCammodel">カメラモデル名</param>
        /// <param name="ulProcessVersion">再現プロセスバージョン</param>
        /// <param name="uiX3FileVersion">X3Fファイルバージョン</param>
        public void checkX3FFileVersion(ImageFileInfo fileInfo, ref string sCammodel, ref UInt64 ulProcessVersion, ref UInt32 uiX3FileVersion)
        {
            // A null fileInfo leaves all three ref arguments as passed, and JPEG and TIFF inputs
            // never set sCammodel or uiX3FileVersion.
            if (fileInfo != null)
            {
                if (EmFileType.FOVb == fileInfo.FileType)
                {
                    //ファイルバージョン
                    uiX3FileVersion = fileInfo.version;
                    // Example: file version 0x00030002 is below 0x00040000, so the process version
                    // is looked up from camera model and firmware; 0x00040000 and above read it
                    // from the file header.
                    if (uiX3FileVersion < 0x00040000u)
                    {
                        //カメラモデル名
                        fileInfo.getTagValue(EmTagID.TAG_PROP_CAMMODEL, ref sCammodel);
                        // When the tag yields no model, the Property section is searched for the
                        // first entry named CAMMODEL, and an empty string is used if none matches.
                        if (sCammodel == null)
                        {
                            bool found = false;
                            foreach (PropertySectionEntry entryProperty in fileInfo.Property.entry)
                            {
                                if (entryProperty.propName.Equals("CAMMODEL"))
                                {
                                    sCammodel = entryProperty.propValue;
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                sCammodel = "";
                            }
                        }

                        //カメラ内バージョン
                        string camFWversion = getCamFWVersion(fileInfo);

                        //プロセスバージョン
                        SelectDllCapabilityData.selectusProcessVersion(uiX3FileVersion, sCammodel, camFWversion, out ulProcessVersion);
                    }
                    else
                    {
                        //プロセスバージョン
                        sCammodel = "";
                        ulProcessVersion = 0;
                        // Packs the four header fields into 16-bit slots with major on top: major
                        // 1, minor 2, revision 3, build 4 gives 0x0001000200030004.
                        ulProcessVersion = fileInfo.FileHeader.processMajorVersion * (UInt64)0x0001000000000000;
                        ulProcessVersion += fileInfo.FileHeader.processMinorVersion * (UInt64)0x0000000100000000;
                        ulProcessVersion += fileInfo.FileHeader.processRevision * (UInt64)0x0000000000010000;
                        ulProcessVersion += fileInfo.FileHeader.processBuildVersion;
                    }
                }
                else if (EmFileType.FOVi == fileInfo.FileType)
                {
                    // 先頭データのファイルバージョンを設定する。
                    uiX3FileVersion = fileInfo.x3fDataList[0].version;

                    //プロセスバージョン
                    sCammodel = "";
                    ulProcessVersion = 0;
                    // Same packing as for FOVb files of version 0x00040000 and later; the file
                    // version above comes from the first x3fDataList entry, so that list must not
                    // be empty.
                    ulProcessVersion = fileInfo.FileHeader.processMajorVersion * (UInt64)0x0001000000000000;
                    ulProcessVersion += fileInfo.FileHeader.processMinorVersion * (UInt64)0x0000000100000000;
                    ulProcessVersion += fileInfo.FileHeader.processRevision * (UInt64)0x0000000000010000;
                    ulProcessVersion += fileInfo.FileHeader.processBuildVersion;
                }
                else if (EmFileType.JPEG == fileInfo.FileType)
                {
                    // JPEGの場合

                    // プロセスバージョン
                    ulProcessVersion = 0xFFFF000000000000;
                }
                else if (EmFileType.TIFF == fileInfo.FileType)
                {
                    // TIFFの場合
                    // プロセスバージョン
                    UInt16 bitPsample = 0;
                    // 8 bits per sample gives 0xFFFF000000000000, the same value as JPEG, 16 gives
                    // 0xFFFE000000000000, and any other depth leaves ulProcessVersion as the
                    // caller passed it.
                    fileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref bitPsample);
                    if (8 == bitPsample)
                    {
                        ulProcessVersion = 0xFFFF000000000000;
                    }
                    else if (16 == bitPsample)
                    {
                        ulProcessVersion = 0xFFFE000000000000;
                    }
                }
            }
        }

        /// <summary>
        /// 調整設定値をX3Fデータ領域へ設定を行い、
        /// ファイルへ書き込む。
        /// </summary>
        /// <param name="fileInfo">入力ファイルファイル構造体</param>
        /// <param name="clsAdjustmentParameters">調整設定値(クラス型)</param>
        /// <returns>終了コード</returns>
        public int setX3FAdjustmentParameters(ImageFileInfo fileInfo, ClassAdjustmentParameters clsAdjustmentParameters)
        {
            // Converts the settings to an IFD and writes it through writeFileInfo; unlike
            // saveX3FAdjustmentParametersMain it does not check the read-only attribute first.
            int iRet = 0;
            string sErrorCode = ERROR_CODE_C_14;
            StructAdjustmentParametersFloat strAdjustmentParametersF;
            Ifd targetTag = null;

            try
            {
                if (fileInfo != null)
                {
                    // Files below version 0x00040000 that are not FOVi go through the float
                    // structure and the Specific converter; FOVi and newer files use the V4
                    // converter, which takes fileInfo by ref along with the file IO manager.
                    // Example: an FOVi with version 0x00030000 still takes the V4 path.
                    strAdjustmentParametersF = new StructAdjustmentParametersFloat();
                    targetTag = new Ifd();

                    //Version の取得
                    // 変換テーブルを利用して処理する。現状分かっている物に関してはテーブルに記載して、
                    // それ以外の物に関しては、現状汎用的に扱える方法で処理する。
                    // 出来る限り個別テーブルで記載を行う
                    if (fileInfo.version < 0x00040000u && fileInfo.FileType != EmFileType.FOVi)
                    {
                        // 古いZライタの調整値を書き込む
                        // 構造体(調整設定値)→クラス(調整設定値)に変換
                        SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(clsAdjustmentParameters, ref strAdjustmentParametersF);
                        // 構造体(調整設定値)→クラス(IFD)に変換
                        SetAdjustmentParametersFileIO.AdjustmentParametersStructDataToClassDataSpecific(fileInfo, strAdjustmentParametersF, ref targetTag);
                    }
                    else
                    {
                        // 構造体(調整設定値)→クラス(IFD)に変換
                        SetAdjustmentParametersFileIO.AdjustmentParametersStructDataToClassDataSpecificV4(ref fileInfo, clsAdjustmentParameters, ref targetTag, m_fileIoManager);
                    }
                    //X3Fへ書き出し
                    if (m_fileIoManager.writeFileInfo(fileInfo, targetTag) != EmReturn.OK)
                    {
                        // A non-OK write returns PS_NG, which the finally block logs.
                        iRet = LanveNorMain.PS_NG;
                    }
                }
                else
                {
                    iRet = LanveNorMain.PS_NG;
                }
            }
            catch (LanveNorException dortanexEx)
            {
                // LanveNorExceptionの場合
                // 再スロー
                throw dortanexEx;
            }
            catch (Exception ex)
            {
                // 例外発生時
                iRet = LanveNorMain.PS_NG;
                // 例外ハンドラー
                LanveNorException.throwDortanexException(ex, ref sErrorCode);
            }
            finally
            {
                if (iRet != (short)LanveNorMain.ExitCode.EC_SUCCESS)
                {
                    // ログ出力
                    logOut(sErrorCode);
                }
            }
            return iRet;
        }

        /// <summary>
        /// Runs saveX3FAdjustmentParametersMain and returns 0 whenever no exception escapes; write
        /// failures inside it are only logged there.
        /// </summary>
        public int saveX3FAdjustmentParametersBatch(ImageFileInfo fileInfo, ClassAdjustmentParameters clsAdjustmentParameters)
        {
            int iRet = 0;
            saveX3FAdjustmentParametersMain(fileInfo, clsAdjustmentParameters);
            return iRet;
        }

        /// <summary>
        /// Saves only when a flagged field is present: bit 0x10000000 of ulFieldPresents0 or any
        /// bit of mask 0x3F03FFFF in ulFieldPresents1. Example: ulFieldPresents0 = 0x10000000 with
        /// ulFieldPresents1 = 0 saves, while both masked values being zero returns 0 without
        /// writing.
        /// </summary>
        private int saveX3FAdjustmentParametersRealtime(ImageFileInfo fileInfo, ClassAdjustmentParameters clsAdjustmentParameters)
        {
            int iRet = 0;
            UInt32 ulRotPresents = clsAdjustmentParameters.ulFieldPresents0 & 0x10000000u;
            UInt32 ulRotPresents1 = clsAdjustmentParameters.ulFieldPresents1 & 0x3F03FFFFu;

            if ((0 == ulRotPresents) && (0 == ulRotPresents1))
            {
                return iRet;
            }

            saveX3FAdjustmentParametersMain(fileInfo, clsAdjustmentParameters);
            return iRet;
        }

        /// <summary>
        /// Same conversion as setX3FAdjustmentParameters but returns nothing, so a failed write is
        /// only logged, and a read-only target file is skipped.
        /// </summary>
        public void saveX3FAdjustmentParametersMain(ImageFileInfo fileInfo, ClassAdjustmentParameters clsAdjustmentParameters)
        {
            int iRet = 0;
            string sErrorCode = ERROR_CODE_C_14;
            StructAdjustmentParametersFloat strAdjustmentParametersF;
            Ifd targetTag = null;

            try
            {
                if (fileInfo != null)
                {
                    strAdjustmentParametersF = new StructAdjustmentParametersFloat();
                    targetTag = new Ifd();

                    // バージョンの取得
                    // 変換テーブルを利用して処理する。現状分かっている物に関してはテーブルに記載して、
                    // それ以外の物に関しては、現状汎用的に扱える方法で処理する。
                    // 出来る限り個別テーブルで記載を行う
                    if (fileInfo.version < 0x00040000u && fileInfo.FileType != EmFileType.FOVi)
                    {
                        // 古いZライタの調整値を書き込む
                        // 構造体(調整設定値)→クラス(調整設定値)に変換
                        SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(clsAdjustmentParameters, ref strAdjustmentParametersF);
                        // 構造体(調整設定値)→クラス(IFD)に変換
                        SetAdjustmentParametersFileIO.AdjustmentParametersStructDataToClassDataSpecific(fileInfo, strAdjustmentParametersF, ref targetTag);
                    }
                    else
                    {
                        // 構造体(調整設定値)→クラス(IFD)に変換
                        SetAdjustmentParametersFileIO.AdjustmentParametersStructDataToClassDataSpecificV4(ref fileInfo, clsAdjustmentParameters, ref targetTag, m_fileIoManager);
                    }

                    // File.GetAttributes throws for a missing file, and the general catch routes
                    // that exception to the exception handler.
                    FileAttributes attributes = File.GetAttributes(fileInfo.FileName);

                    // 読み込み専用ファイル属性が設定されていた場合には書き出さない
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // Returning here still runs finally; iRet is 0, so nothing is logged and
                        // the read-only file is left unchanged without any error.
                        return;
                    }

                    //X3Fへ書き出し
                    if (m_fileIoManager.writeFileInfo(fileInfo, targetTag) != EmReturn.OK)
                    {
                        iRet = LanveNorMain.PS_NG;
                    }
                }
                else
                {
                    iRet = LanveNorMain.PS_NG;
                }
            }
            catch (LanveNorException dortanexEx)
            {
                // LanveNorExceptionの場合
                // 再スロー
                throw dortanexEx;
            }
            catch (Exception ex)
            {
                // 例外発生時
                iRet = LanveNorMain.PS_NG;
                // 例外ハンドラー
                LanveNorException.throwDortanexException(ex, ref sErrorCode);
            }
            finally
            {
                if (iRet != (short)LanveNorMain.ExitCode.EC_SUCCESS)
                {
                    // ログ出力
                    logOut(sErrorCode);
                }
            }
        }

        /// <summary>
        /// Wraps saveX3FAdjustmentParametersMain with a null check and the shared exception
        /// handling; it returns PS_NG for a null fileInfo, otherwise 0 unless an exception is
        /// raised, since the void call cannot report its own write failures.
        /// </summary>
        public int setX3FAdjustmentParametersBatch(ImageFileInfo fileInfo, ClassAdjustmentParameters clsAdjustmentParameters, List<EAdjustmentParameters> updataAdjust)
        {
            int iRet = 0;
            string sErrorCode = ERROR_CODE_C_14;

            try
            {
                if (fileInfo != null)
                {
                    saveX3FAdjustmentParametersMain(fileInfo, clsAdjustmentParameters);
                }
                else
                {
                    iRet = LanveNorMain.PS_NG;
                }
            }
            catch (LanveNorException dortanexEx)
            {
                // LanveNorExceptionの場合
                // 再スロー
                throw dortanexEx;
            }
            catch (Exception ex)
            {
                // 例外発生時
                iRet = LanveNorMain.PS_NG;
                // 例外ハンドラー
                LanveNorException.throwDortanexException(ex, ref sErrorCode);
            }
            finally
            {
                if (iRet != (short)LanveNorMain.ExitCode.EC_SUCCESS)
                {
                    // ログ出力
                    logOut(sErrorCode);
                }
            }

            return iRet;
        }
    }
}
