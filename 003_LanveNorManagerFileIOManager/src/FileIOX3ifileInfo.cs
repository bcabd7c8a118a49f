/*
 * Reads and writes the X3I container and splits out the X3F frames it holds, reusing the X3F
 * reader it derives from. A read goes through the header, then a search for an embedded JPEG/Exif
 * block behind the IMA2 or IMAG directory entry. When that block exists its IFD is parsed. Then
 * come the directory and property-list sections, a rotation clean-up, and finally one child
 * ImageFileInfo per FRAM section, sorted by the header's sort table. Writing updates header fields
 * in place through an open file handle. Extraction copies one directory section out, either into
 * memory with its offsets rebased or streamed in chunks to a file.
 */
using System;
using System.Linq;
using LanveNor.Common;
using System.IO;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3I形式ファイルを扱うクラスです。
    /// 基本は、X3Fファイルと同様だが、wb1以下はサポートしない。
    /// FileIOX3ffileInfoクラスをそのまま流用する。
    /// </summary>
    public class FileIOX3ifileInfo : FileIOX3ffileInfo
    {
        #region Method

        /// <summary>
        /// X3I形式のファイル情報読み込み。
        /// </summary>
        /// <param name="fileRead">ファイル読み込み</param>
        /// <param name="fileInfo">ファイル情報管理クラス</param>
        public EmReturn readX3iInfo(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            // Each step returns at the first result that is not OK, except the marker search,
            // where NOT_EXIST only skips the IFD step.
            EmReturn emRet = EmReturn.OK;
            FileIOHeader fileHeader = new FileIOHeader();

            // ヘッダー読み込み
            emRet = fileHeader.readX3iHeader(fileRead, fileInfo);
            if (emRet != EmReturn.OK)
            {
                return emRet;
            }

            //Marker文字列を探索
            uint byteOrderOffset = 0;
            // NOT_EXIST means the IMA2/IMAG section does not begin with a JPEG start-of-image
            // followed by an APP1 marker. The file is still readable without Exif data in that
            // case.
            emRet = serachByteOrderPositonX3I(fileRead, fileInfo, ref byteOrderOffset);
            if ((emRet != EmReturn.OK) && (emRet != EmReturn.NOT_EXIST))
            {
                return emRet;
            }

            //IFDの処理
            if (emRet != EmReturn.NOT_EXIST)
            {
                FileIOIFD fileIfd = new FileIOIFD();
                // byteOrderOffset comes from the marker search: section offset plus 40, where the
                // Exif byte-order mark sits.
                emRet = fileIfd.readIdf(fileRead, fileInfo, byteOrderOffset);
                if (emRet != EmReturn.OK)
                {
                    return emRet;
                }
            }

            //ディレクトリセクション
            fileRead.byteOrder = fileInfo.x3fByteOrder;
            // fileRead.byteOrder is reassigned from x3fByteOrder before both the directory read
            // and the property read, so no byte order left on fileRead by earlier steps carries
            // over into these sections.
            FileIODirectorySection fileDir = new FileIODirectorySection();
            emRet = fileDir.readX3IDirectorySection(fileRead, fileInfo.Directory);
            if (emRet != EmReturn.OK)
            {
                return emRet;
            }

            //プロパティーリストセクション
            fileRead.byteOrder = fileInfo.x3fByteOrder;
            FileIOSPP fileBrirerel = new FileIOSPP();
            // The result of the property-list read is replaced by the rotation check and the FRAM
            // read that follow.
            emRet = fileBrirerel.readBrirerel(fileRead, fileInfo);
            uint imageRotation = 0;
            if (fileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref imageRotation) == EmReturn.OK)
            {
                // Any rotation other than 0, 90, 180 or 270 is rewritten as 0 in the tag table.
                // For example, a stored 45 becomes 0, while 270 is kept.
                if (90 != imageRotation && 180 != imageRotation && 0 != imageRotation && 270 != imageRotation)
                {
                    imageRotation = 0;
                    fileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, imageRotation);
                }
            }

            //FRAMセクションの部分を読み込む
            emRet = readX3FData(fileRead, fileInfo);
            // The FRAM read's result is the method's result, so a failure in any frame fails the
            // whole read.
            return emRet;
        }

        /// <summary>
        /// X3I形式のファイル情報読み込み。
        /// </summary>
        /// <param name="fileRead">ファイル読み込み</param>
        /// <param name="fileInfo">ファイル情報管理クラス</param>
        public EmReturn readX3iInfo(FileIOReadWrite fileRead, ImageFileInfo fileInfo, int targetIndex)
        {
            // Runs the same sequence as the two-argument overload: header, marker search, optional
            // IFD, directory, property list, rotation check, FRAM frames.
            EmReturn emRet = EmReturn.OK;
            FileIOHeader fileHeader = new FileIOHeader();

            // ヘッダー読み込み
            emRet = fileHeader.readX3iHeader(fileRead, fileInfo);
            if (emRet != EmReturn.OK)
            {
                return emRet;
            }

            //Marker文字列を探索
            uint byteOrderOffset = 0;
            emRet = serachByteOrderPositonX3I(fileRead, fileInfo, ref byteOrderOffset);
            if ((emRet != EmReturn.OK) && (emRet != EmReturn.NOT_EXIST))
            {
                return emRet;
            }

            //IFDの処理
            if (emRet != EmReturn.NOT_EXIST)
            {
                FileIOIFD fileIfd = new FileIOIFD();
                emRet = fileIfd.readIdf(fileRead, fileInfo, byteOrderOffset);
                if (emRet != EmReturn.OK)
                {
                    return emRet;
                }
            }

            //ディレクトリセクション
            fileRead.byteOrder = fileInfo.x3fByteOrder;
            FileIODirectorySection fileDir = new FileIODirectorySection();
            emRet = fileDir.readX3IDirectorySection(fileRead, fileInfo.Directory);
            if (emRet != EmReturn.OK)
            {
                return emRet;
            }

            //プロパティーリストセクション
            fileRead.byteOrder = fileInfo.x3fByteOrder;
            FileIOSPP fileBrirerel = new FileIOSPP();
            emRet = fileBrirerel.readBrirerel(fileRead, fileInfo);
            uint imageRotation = 0;
            if (fileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref imageRotation) == EmReturn.OK)
            {
                if (90 != imageRotation && 180 != imageRotation && 0 != imageRotation && 270 != imageRotation)
                {
                    imageRotation = 0;
                    fileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, imageRotation);
                }
            }
            
            //FRAMセクションの部分を読み込む
            emRet = readX3FData(fileRead, fileInfo);
            return emRet;
        }

        /// <summary>
        /// マーカーを探索メソッド。
        /// </summary>
        /// <param name="fileRead">FileIOReadWriteクラスのインスタンス</param>
        /// <param name="fileInfo">ImageFileInfoクラスのインスタンス</param>
        /// <param name="byteOrderOffset">Marker(IMA2 or IMAG)の位置</param>
        /// <returns>処理結果</returns>
        private EmReturn serachByteOrderPositonX3I(FileIOReadWrite fileRead, ImageFileInfo fileInfo, ref uint byteOrderOffset)
        {
            // Reads the directory and stops at the first entry whose type is IMA2 or IMAG. It then
            // checks whether that section holds a JPEG with an APP1 segment. byteOrderOffset is
            // filled in before the check, so it is set even when NOT_EXIST comes back; callers
            // only use it after OK.
            EmReturn emRet = EmReturn.OK;
            FileIODirectorySection fileDir = new FileIODirectorySection();
            emRet = fileDir.readX3IDirectorySection(fileRead, fileInfo.Directory);
            if (emRet != EmReturn.OK)
            {
                return emRet;
            }
            DirectorySectionEntry dirSectionEntryInfo = null;
            for (int n = 0; n < fileInfo.Directory.EntriesNumber; n++)
            {
                dirSectionEntryInfo = fileInfo.Directory.entry[n];
                if ((dirSectionEntryInfo.Type == "IMA2") || (dirSectionEntryInfo.Type == "IMAG"))
                {
                    // The first sum is 4+4+4+8+4+4 = 28 bytes into the section, where the embedded
                    // JPEG is expected. For example, a section offset of 1000 gives 1028.
                    byteOrderOffset = dirSectionEntryInfo.Offset + (4 + 4 + 4 + 8 + 4 + 4);
                    // The next 12 bytes follow the JPEG/Exif layout: start-of-image (2), APP1
                    // marker (2), APP1 length (2) and the six-byte Exif identifier. This lands on
                    // the TIFF byte-order mark, so offset 1000 gives 1040.
                    byteOrderOffset = byteOrderOffset + 2 + 2 + 2 + 6;
                    break;
                }
            }


            //ファイルからByteOrderの位置を探す
            byte[] buf = new byte[4];
            // Reads the four bytes at offset+28, the same point the first sum reached, to compare
            // against the JPEG start-of-image and APP1 markers.
            emRet = fileRead.readBytes(dirSectionEntryInfo.Offset + 4 + 4 + 4 + 8 + 4 + 4, ref buf);
            if (emRet != EmReturn.OK)
            {
                return emRet;
            }

            //0xFF 0xD8 0xFF 0xE1
            if ((buf[0] == 0xFF) && (buf[1] == 0xD8) && (buf[2] == 0xFF) && (buf[3] == 0xE1))
            {
                emRet = EmReturn.OK;
            }
            else
            {
                //見つからなかったら、終了
                emRet = EmReturn.NOT_EXIST;
            }

            // The result is OK only for the exact sequence FF D8 FF E1; any other first four bytes
            // give NOT_EXIST.
            return emRet;
        }

        /// <summary>
        /// X3I形式のファイル情報書き込み。
        /// </summary>
        /// <param name="fileInfo">ファイル情報管理クラス</param>
        public EmReturn writeX3iInfo(ImageFileInfo fileInfo, Ifd tagInfo)
        {
            // Opens the file for in-place update and writes the header, then optionally the
            // extended header and the mark bits. The finally block closes the file on every path,
            // including the early returns and the exception path. Any exception becomes NG.
            EmReturn emRet = EmReturn.OK;
            FileIOReadWrite fileWrite = new FileIOReadWrite();
            try
            {
                LanveNorUtility.Log("before openUpdate");
                emRet = fileWrite.openUpdate(fileInfo.FileName);
                if (emRet != EmReturn.OK)
                {
                    return emRet;
                }

                // The writers encode values in the file's X3F byte order taken from fileInfo.
                fileWrite.byteOrder = fileInfo.x3fByteOrder;
                //ヘッダー
                FileIOHeader fileHead = new FileIOHeader();
                emRet = fileHead.update(fileWrite, fileInfo, tagInfo);

                if (emRet != EmReturn.OK)
                {
                    return emRet;
                }

                // When tagInfo holds exactly one entry and that entry is one of these two tag IDs,
                // only the header update is done and the extended header is left untouched.
                if ((tagInfo.Count == 1) && ((tagInfo.list.Keys.Contains(0x1000001u)) || (tagInfo.list.Keys.Contains(0x1000002u))))
                {
                    return emRet;
                }

                FileIOcHeaderExtended fileCHeader = new FileIOcHeaderExtended();
                emRet = fileCHeader.update(fileWrite, fileInfo, tagInfo);
                if (emRet != EmReturn.OK)
                {
                    return emRet;
                }

                // The new mark bits are stored in fileInfo first, so fineIfdEntry finds the entry
                // whose valueOffset locates the field in the file.
                if (tagInfo.list.ContainsKey((uint)EmTagID.TAG_MARKBITS))
                {
                    IfdEntry ifdEntryData = tagInfo.list[(uint)EmTagID.TAG_MARKBITS];
                    uint uiMarkBits = (uint)ifdEntryData.Value[0];

                    fileInfo.setTagValue(EmTagID.TAG_MARKBITS, uiMarkBits);

                    ifdEntryData = fileInfo.fineIfdEntry(EmTagID.TAG_MARKBITS);
                    byte[] len = new byte[4];
                    // The four bytes of the value go through fileWrite.swap and are then written
                    // over the tag's value at byteOrderOffset plus the entry's valueOffset.
                    len = BitConverter.GetBytes(uiMarkBits);

                    fileWrite.swap(len);
                    emRet = fileWrite.writeBytes(fileInfo.byteOrderOffset + ifdEntryData.valueOffset, len);
                }

                return emRet;
            }
            catch (Exception)
            {
                return EmReturn.NG;
            }
            finally
            {
                fileWrite.close();
                LanveNorUtility.Log("after close");
            }
        }

        /// <summary>
        /// X3I形式のFRAMEデータ読み込み。
        /// </summary>
        /// <param name="fileRead">FileIOReadWriteクラスのインスタンス</param>
        /// <param name="fileInfo">ImageFileInfoクラスのインスタンス</param>
        /// <returns>処理結果</returns>
        public EmReturn readX3FData(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            // Reads the mark bits first, then treats every directory entry of type FRAM as a
            // nested X3F file. Each frame is parsed into its own ImageFileInfo and added to
            // fileInfo.x3fDataList, which is sorted once all frames are in.
            EmReturn emRet = EmReturn.OK;
            uint uiMarkBits = 0;

            //_X3F_HEADER_FOVb_MARKBITSへ、値が無い場合
            emRet = fileInfo.getTagValue(EmTagID.TAG_HEAD_MARK_BITS, ref uiMarkBits);
            // Only NG aborts. Any other result lets the loop run with uiMarkBits as left by the
            // getter, starting from 0.
            if (emRet == EmReturn.NG)
            {
                // ERR_IO_INVALID_FORMAT
                return emRet;
            }

            try
            {
                //FRAMのタイプを取得する
                for (int uiFramIndex = 0; uiFramIndex < fileInfo.Directory.entry.Count(); uiFramIndex++)
                {
                    DirectorySectionEntry dirTmpInfo = fileInfo.Directory.entry[uiFramIndex];
                    if (dirTmpInfo.Type.Equals("FRAM"))
                    {
                        // Each frame gets a fresh reader and a fresh ImageFileInfo sharing the
                        // container's file name and fileRead. The frame is typed FOVb and sized by
                        // its directory entry. Parsing starts 4 bytes into the section, past its
                        // four-byte section tag.
                        FileIOX3ffileInfo fileIoFov = new FileIOX3ffileInfo();
                        // wb1以下は使用しないため、rgb,rrrb,XはFOVb扱いとする
                        ImageFileInfo fileInfoFrame = new ImageFileInfo();
                        fileInfoFrame.FileName = fileInfo.FileName;
                        fileInfoFrame .fileSize = dirTmpInfo.Length;
                        fileInfoFrame.FileHeader.fileType = EmFileType.FOVb;
                        fileInfoFrame.HeadOffset = dirTmpInfo.Offset;
                        fileInfoFrame.OrgIndex = uiFramIndex;

                        emRet = fileIoFov.readX3fInfo(fileRead, fileInfoFrame, (dirTmpInfo.Offset + 4),
                            dirTmpInfo.Length);
                        if (emRet != EmReturn.OK)
                        {
                            return emRet;
                        }


                        //sortTable情報を格納
                        fileInfoFrame.SortNum = fileInfo.FileHeader.sortTable[uiFramIndex];

                        //Composeの入手してフラグを立てておく
                        uint uiChk = (uint)1 << (2 + uiFramIndex);
                        // Bit (2 + directory index) of the mark bits marks the frame as composed.
                        // For example, index 1 tests mask 8, so mark bits 0x0C give Compose true
                        // and 0x04 give false. SortNum above comes from sortTable at the directory
                        // index, not a FRAM count, so an index past the end of sortTable throws
                        // and the catch returns NG.
                        fileInfoFrame.Compose = !((uiMarkBits & uiChk) != uiChk);

                        //予め格納されているX3FDataに情報を格納しなおす
                        fileInfo.addX3fFileInfo(fileInfoFrame);
                    }
                }
                // The sort uses ImageFileInfo.CompareTo, which orders by SortNum. OrgIndex keeps
                // each frame's directory index after reordering.
                fileInfo.x3fDataList.Sort();
                return emRet;
            }
            catch (Exception exception)
            {
                LanveNorUtility.Log("Exception occurred msg:" + exception.Message);
                //_X3F_FAILNo_EXTRACT
                return EmReturn.NG;
            }
        }

        /// <summary>
        /// X3I形式のファイル情報抽出。
        /// </summary>
        /// <param name="fileRead">ファイル読み込み</param>
        /// <param name="fileInfo">ファイル情報管理クラス</param>
        /// <param name="targetIndex">抽出するセクションのインデックス</param>
        /// <param name="buf">抽出データ</param>
        /// <returns>処理結果</returns>
        public EmReturn extractX3FData(FileIOReadWrite fileRead, ImageFileInfo fileInfo, int targetIndex, ref byte[] buf)
        {
            // Copies one directory section into buf without its first four bytes. It then rewrites
            // the offsets inside so they count from the start of the copied X3F rather than from
            // the dropped section tag.
            EmReturn emRet = EmReturn.OK;
            try
            {
                //指定したセクションの位置情報を取得
                uint extractDataOffset = fileInfo.Directory.entry[targetIndex].Offset;
                uint extractDataLength = fileInfo.Directory.entry[targetIndex].Length;

                //セクションがファイルの範囲内に収まっているか確認する
                long fileLength = new System.IO.FileInfo(fileInfo.FileName).Length;
                // The sum is taken in ulong so a large offset plus length cannot wrap around the
                // uint range and slip past the file-size check.
                if ((ulong)extractDataOffset + extractDataLength > (ulong)fileLength)
                {
                    return EmReturn.NG;
                }

                //オフセットから長さ分されたデータをbufに格納する
                byte[] tempByteData = new byte[extractDataLength];
                emRet = fileRead.readBytes(extractDataOffset, ref tempByteData);
                if (emRet != EmReturn.OK)
                {
                    return emRet;
                }
                //フレームは"SECf"に続くX3Fで、オフセットは"SECf"から数える: それを除き、ディレクトリの位置と各セクションのオフセットをX3Fの先頭から数え直す
                buf = new byte[extractDataLength - 4];
                Array.Copy(tempByteData, 4, buf, 0, buf.Length);
                // The last four bytes of the copy hold the directory position. It is lowered by 4
                // to match the dropped prefix, for example 0x1004 becomes 0x1000. BitConverter
                // uses the machine's byte order, so this patching assumes the stored offsets are
                // in that order.
                uint dir = BitConverter.ToUInt32(buf, buf.Length - 4) - 4;
                BitConverter.GetBytes(dir).CopyTo(buf, buf.Length - 4);
                // At dir+8 is the entry count, and the entries start at dir+12, twelve bytes each.
                // The first four bytes of each entry are its offset. With 3 entries, the offsets
                // at dir+12, dir+24 and dir+36 are each lowered by 4.
                for (int at = (int)dir + 12; at < (int)dir + 12 + BitConverter.ToUInt32(buf, (int)dir + 8) * 12; at += 12)
                {
                    BitConverter.GetBytes(BitConverter.ToUInt32(buf, at) - 4).CopyTo(buf, at);
                }

                return emRet;
            }
            catch (Exception exception)
            {
                LanveNorUtility.Log("Exception occurred msg:" + exception.Message);
                //_X3F_FAILNo_EXTRACT
                return EmReturn.NG;
            }
        }

        /// <summary>
        /// X3I形式のファイル情報抽出。
        /// </summary>
        /// <param name="fileRead">ファイル読み込み</param>
        /// <param name="fileInfo">ファイル情報管理クラス</param>
        /// <param name="targetIndex">抽出するセクションのインデックス</param>
        /// <param name="outPath">画像出力先のパス</param>
        /// <returns>処理結果</returns>
        public EmReturn extractX3FData32(FileIOReadWrite fileRead, ImageFileInfo fileInfo, int targetIndex, string outPath)
        {
            // Streams one directory section to outPath in 84000-byte chunks and then writes the
            // remainder, without loading the whole section into memory.
            EmReturn emRet = EmReturn.OK;
            try
            {
                //指定したセクションの位置情報を取得
                uint extractDataOffset = fileInfo.Directory.entry[targetIndex].Offset;
                uint dataLen = fileInfo.Directory.entry[targetIndex].Length;

                uint sizecount = 0;
                byte[] _tempByteData = new byte[84000];

                FileStream stream = null;
                using (stream = new FileStream(outPath, FileMode.Create, FileAccess.ReadWrite))
                {
                    sizecount = 0;

                    // A chunk is written only while a full chunk still leaves data after it, so
                    // the last piece, 1 to 84000 bytes, is always written below. For example,
                    // 200000 bytes gives two full chunks and a 32000-byte remainder. 168000 gives
                    // one full chunk and a remainder of 84000.
                    while ((sizecount + 84000) < dataLen)
                    {
                        //オフセットから長さ分されたデータをbufに格納する
                        emRet = fileRead.readBytes(extractDataOffset, ref _tempByteData);

                        stream.Write(_tempByteData, 0, 84000);
                        _tempByteData = Enumerable.Repeat<byte>(0, _tempByteData.Length).ToArray();

                        extractDataOffset += 84000;
                        sizecount = sizecount + 84000;
                    }

                    // sizecount never passes dataLen here, so the uint subtraction cannot wrap.
                    uint moduloDataLen = dataLen - sizecount;

                    _tempByteData = null;
                    _tempByteData = new byte[moduloDataLen];
                    emRet = fileRead.readBytes(extractDataOffset, ref _tempByteData);

                    stream.Write(_tempByteData, 0, (int)moduloDataLen);
                    _tempByteData = Enumerable.Repeat<byte>(0, _tempByteData.Length).ToArray();
                    _tempByteData = null;
                    stream.Close();
                }

                stream = null;
                // emRet holds the result of the final remainder read, since the results of the
                // chunk reads are overwritten.
                return emRet;
            }
            catch (Exception exception)
            {
                LanveNorUtility.Log("Exception occurred msg:" + exception.Message);
                //_X3F_FAILNo_EXTRACT
                return EmReturn.NG;
            }
        }

        #endregion
    }
}
