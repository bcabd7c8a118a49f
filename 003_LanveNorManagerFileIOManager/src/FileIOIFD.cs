/*
 * Parses Exif/TIFF-style IFD metadata from an image file into ImageFileInfo, and writes single
 * 12-byte IFD entries back. readIdf picks the byte order from the two bytes at byteOrderOffset,
 * then reads the 0th IFD, the IFD its next-offset points to, the Exif IFD and the IFD after it,
 * the Interoperability IFD, an optional MakerNote IFD and, for DNG, a sub-IFD; getField decodes
 * each 12-byte entry. Every tag ID is stored with a tagKind added, so the same tag number read
 * from different IFDs stays distinct. Offsets inside the data are relative to byteOrderOffset and
 * become file positions once it is added. The shared FileIOReadWrite carries the byte order and
 * current position between calls, so several reads depend on where the previous read stopped.
 * readSPPIFD walks three linked blocks in the same entry format, while setField and
 * setField_fromIFD serialize entries back to the file.
 */
namespace LanveNor.Manager.FileIOManager
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Image関連情報入出力クラス
    /// </summary>
    public class FileIOIFD
    {
        /// <summary>
        /// 次のデータ位置
        /// </summary>
        public long m_lNextDataPos;

        #region ファイル操作
        /// <summary>
        /// IDF読み込み
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <returns>エラーコード</returns>
        public EmReturn readIdf(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset)
        {
            // Runs the whole read in a fixed order: byte order and header, 0th IFD, the IFD its
            // next-offset names, Exif IFD, Interoperability IFD, MakerNote, then the DNG sub-IFD.
            // Several later steps look up pointer tags among entries an earlier step stored, so
            // the order cannot be changed freely. The first non-OK code from these checked steps
            // stops the chain and is returned, and entries already stored stay in fileInfo.
            EmReturn ret = EmReturn.OK;

            byte[] byteOrder = new byte[2];
            // The reader's position after this read is where the following readValue calls
            // continue, giving first the 2-byte magic value and then the 4-byte 0th IFD offset.
            ret = fileRead.readBytes(byteOrderOffset, ref byteOrder);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // "MM"ならビッグエンディアン、それ以外はリトルエンディアン
            if (0x4D == byteOrder[0] && 0x4D == byteOrder[1])
            {
                // Set before any multi-byte value is read, because readValue and swap convert
                // according to fileRead.byteOrder.
                fileRead.byteOrder = EmByteOrder.BIG_ENDIAN;
            }
            else
            {
                // Any other pair, "II" or unreadable bytes alike, falls back to little-endian;
                // nothing is rejected at this point.
                fileRead.byteOrder = EmByteOrder.LITTLE_ENDIAN;
            }

            // Stored so that read1stIFD, readSubIFD and readSPPIFD can put this byte order back on
            // the shared reader before they parse.
            fileInfo.byteOrderOffset = byteOrderOffset;
            fileInfo.exifByteOrder = fileRead.byteOrder;

            // Exifヘッダからの42
            ushort usMagicNumber = 0;
            // The value is read only to move past it; it is not compared with 42, so a wrong magic
            // value does not stop parsing.
            ret = fileRead.readValue(ref usMagicNumber);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // 0th IFDのオフセット
            uint uiOffset_0Ifd = 0;
            // Read in the byte order chosen above; the value is relative to byteOrderOffset and is
            // made absolute just below.
            ret = fileRead.readValue(ref uiOffset_0Ifd);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // ファイルの先頭からのオフセットを求める
            uiOffset_0Ifd = uiOffset_0Ifd + byteOrderOffset;

            // 0thIFD解析
            ret = read0thIFD(fileRead, fileInfo, byteOrderOffset, 0, ref uiOffset_0Ifd);
            // read0thIFD takes this absolute position but writes back the raw next-IFD value from
            // the file, still relative to byteOrderOffset, which is why read1stIFD adds
            // byteOrderOffset itself. Example: byteOrderOffset 12 and stored offset 8 give
            // position 20; a next value of 500 then means position 512. tagKind 0 leaves 0th IFD
            // tag IDs unchanged.
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // 1stIFD解析
            if (0 != uiOffset_0Ifd)
            {
                // A next-IFD value of 0 means there is no following IFD. tagKind 65536 stores tag
                // 256 from this IFD as 65792, so it cannot collide with tag 256 from the 0th IFD.
                ret = read1stIFD(fileRead, fileInfo, byteOrderOffset, uiOffset_0Ifd, 65536u);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }
            }

            // EXIF IFD解析
            ret = readExifIFD(fileRead, fileInfo, byteOrderOffset, 131072u);
            // Exif IFD tags get 131072 added; if the 0th IFD held no Exif pointer the call returns
            // OK without reading anything.
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // Interoperability IFD解析
            ret = readInteroperabilityIFD(fileRead, fileInfo, byteOrderOffset, 262144u);
            // Interoperability tags get 262144 added; a missing pointer tag also returns OK.
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // MakerNote解析
            // 対象メーカーのときのみ解析する
            if (FileIOUtility.checkMaker(fileInfo))
            {
                // Runs only when FileIOUtility.checkMaker accepts fileInfo; MakerNote tags get
                // 524288 added.
                ret = readMakerNote(fileRead, fileInfo, byteOrderOffset, 524288u);
            }

            if (fileInfo.FileType == EmFileType.DNG)
            {
                // getTagValue fills value through ref; element 1 is taken as the sub-IFD offset
                // relative to byteOrderOffset, and sub-IFD tags get 196608 added.
                long[] value = new long[0];
                fileInfo.getTagValue(EmTagID.TAG_SUBIFD1, ref value);
                ret = this.readSubIFD(fileRead, fileInfo, byteOrderOffset, value[1], 196608u);
            }
            // OK when every step succeeded; otherwise the code of the step that stopped the chain.
            return ret;
        }


        /// <summary>
        /// 0th IFD読み込み
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="tagKind">タグ種別</param>
        /// <param name="ifdOffset">IFDオフセット</param>
        /// <returns>エラーコード</returns>
        private EmReturn read0thIFD(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset, uint tagKind, ref uint ifdOffset)
        {
            // Decodes one IFD at the absolute position ifdOffset: a 16-bit entry count, count × 12
            // entry bytes, then a 32-bit next-IFD value that is written back into ifdOffset. Each
            // entry goes through getField and into fileInfo.IfdInfo; the first failing entry stops
            // the loop and its code is returned, while earlier entries stay stored.
            EmReturn ret = EmReturn.OK;

            // このIFDのEntry数
            ushort entryNum = 0;
            // Reading at an explicit position moves the reader there, so the readBytes and
            // readValue calls below continue right after the count.
            ret = fileRead.readValue(ifdOffset, ref entryNum);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // このブロック(Entrynum)の開始位置
            uint entryBlockOffset = (uint)fileRead.getPresentPosition() - byteOrderOffset;

            // 1エントリは12バイト
            byte[] buf = new byte[entryNum * 12];
            // uiEntryBlockOffset was taken after the 2-byte count and made relative to
            // byteOrderOffset; getField adds byteOrderOffset back to form absolute value
            // positions. A count of 0 gives an empty buffer and no loop passes, but the next-IFD
            // value is still read.
            ret = fileRead.readBytes(ref buf);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // Nextオフセット
            ret = fileRead.readValue(ref ifdOffset);

            // The next-IFD value had to be read before this loop, because getField may move the
            // reader to fetch out-of-line values. The index steps 12 bytes per entry: 3 entries
            // give idx 0, 12 and 24.
            for (int idx = 0; idx < entryNum * 12; idx += 12)
            {
                IfdEntry ifdEntry = new IfdEntry();
                // getField adds the caller's tagKind to each tag ID, which is what keeps entries
                // from different IFDs apart in the same collection.
                ret = getField(fileRead, byteOrderOffset, entryBlockOffset, tagKind, buf, idx, ifdEntry);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }

                // fileInfo.IfdInfo is the collection readExifIFD, readInteroperabilityIFD and
                // readMakerNote search for their pointer tags.
                fileInfo.IfdInfo.addEntry(ifdEntry);
            }

            return ret;
        }

        /// <summary>
        /// 1st IFD読み込み
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="ifdOffset">IFDオフセット</param>
        /// <param name="tagKind">タグ種別</param>
        /// <returns>エラーコード</returns>
        public EmReturn read1stIFD(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset, uint ifdOffset, uint tagKind)
        {
            // Same decoding as read0thIFD, except that ifdOffset is relative to byteOrderOffset,
            // no next-IFD value is read, and entries are stored through fileInfo.addIfdEntry.
            EmReturn ret = EmReturn.OK;

            // 解析前にExif専用バイトオーダーを設定
            fileRead.byteOrder = fileInfo.exifByteOrder;

            // このIFDのEntry数
            ushort usEntryNum = 0;
            // Relative offset plus byteOrderOffset gives the file position, e.g. 500 + 12 reads
            // the count at 512. The byte order was reset just above from fileInfo.exifByteOrder,
            // so this public method does not depend on the order the reader held before the call.
            ret = fileRead.readValue(byteOrderOffset + ifdOffset, ref usEntryNum);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // このブロック(Entrynum)の開始位置
            uint uiEntryBlockOffset = (uint)fileRead.getPresentPosition() - byteOrderOffset;

            // 1エントリは12バイト
            byte[] buf = new byte[usEntryNum * 12];
            // The entries are read as one block directly after the count; uiEntryBlockOffset,
            // taken before this read, is that block's start relative to byteOrderOffset.
            ret = fileRead.readBytes(ref buf);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            for (int idx = 0; idx < usEntryNum * 12; idx += 12)
            {
                IfdEntry ifdEntry = new IfdEntry();
                // Stops at the first failing entry; entries added before it remain in fileInfo.
                ret = getField(fileRead, byteOrderOffset, uiEntryBlockOffset, tagKind, buf, idx, ifdEntry);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }

                fileInfo.addIfdEntry(ifdEntry);
            }

            return ret;
        }

        /// <summary>
        /// Sub IFD(DNG) 読み込み
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="ifdOffset">IFDオフセット</param>
        /// <param name="tagKind">タグ種別</param>
        /// <returns>エラーコード</returns>
        public EmReturn readSubIFD(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset, long ifdOffset, uint tagKind)
        {
            // Same steps as read1stIFD, but ifdOffset is a long, so the DNG offset that readIdf
            // obtains from getTagValue is passed on without narrowing; the entry block position is
            // still cast to uint below.
            EmReturn ret = EmReturn.OK;

            // 解析前にExif専用バイトオーダーを設定
            fileRead.byteOrder = fileInfo.exifByteOrder;

            // このIFDのEntry数
            ushort usEntryNum = 0;
            // byteOrderOffset + ifdOffset is computed as a long here and read at that absolute
            // position.
            ret = fileRead.readValue(byteOrderOffset + ifdOffset, ref usEntryNum);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // このブロック(Entrynum)の開始位置
            uint uiEntryBlockOffset = (uint)fileRead.getPresentPosition() - byteOrderOffset;

            // 1エントリは12バイト
            byte[] buf = new byte[usEntryNum * 12];
            ret = fileRead.readBytes(ref buf);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // Tag IDs get tagKind added; readIdf passes 196608 for this IFD.
            for (int idx = 0; idx < usEntryNum * 12; idx += 12)
            {
                IfdEntry ifdEntry = new IfdEntry();
                ret = getField(fileRead, byteOrderOffset, uiEntryBlockOffset, tagKind, buf, idx, ifdEntry);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }

                fileInfo.addIfdEntry(ifdEntry);
            }

            return ret;
        }

        /// <summary>
        /// EXIF IFD読み込み
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="tagKind">タグ種別</param>
        /// <returns>エラーコード</returns>
        private EmReturn readExifIFD(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset, uint tagKind)
        {
            // Follows the Exif pointer tag stored among the entries collected so far, reads that
            // IFD with read0thIFD and, when its next-IFD value is non-zero, reads the following
            // IFD with read1stIFD under the same tagKind. A missing pointer tag is not an error
            // and returns OK.
            EmReturn ret = EmReturn.OK;

            // The pointer entry must already be in fileInfo.IfdInfo, so readIdf calls this only
            // after read0thIFD.
            IfdEntry ifdEntry = fileInfo.IfdInfo.findIfdEntry(EmTagID.TAG_EXIF_IFD_POINTER);
            if (null == ifdEntry)
            {
                // Exif-IFDの情報がない場合抜ける
                return ret;
            }

            // TAG_EXIF_IFD_POINTERの値がオフセットを示している
            uint uiOffset = (uint)ifdEntry.Value[0];

            // このIFDのEntry数
            ushort usEntryNum = 0;
            // The (uint) cast above unboxes Value[0], which works when getField stored the pointer
            // as a LONG (UInt32); another stored type throws InvalidCastException. Only the
            // success of this count read matters here, because read0thIFD reads the count again at
            // the same place.
            ret = fileRead.readValue(byteOrderOffset + uiOffset, ref usEntryNum);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // ファイルの先頭からのオフセットを求める
            uint uiIfdOffset = uiOffset + byteOrderOffset;

            // Exif0thIfd解析
            ret = read0thIFD(fileRead, fileInfo, byteOrderOffset, tagKind, ref uiIfdOffset);
            // read0thIFD gets the absolute position and returns the next-IFD value relative to
            // byteOrderOffset, which is the form read1stIFD expects.
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // Exif1stIfd解析
            uiOffset = uiIfdOffset;
            // 0 means no following IFD. Both IFDs use the same tagKind, so the second one's tags
            // are stored with the same IDs as the first one's.
            if (uiOffset != 0)
            {
                ret = read1stIFD(fileRead, fileInfo, byteOrderOffset, uiOffset, tagKind);
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Interoperability IFD読み込み
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="tagKind">タグ種別</param>
        /// <returns>エラーコード</returns>
        private EmReturn readInteroperabilityIFD(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset, uint tagKind)
        {
            // Same pattern as readExifIFD for the Interoperability pointer, but only one IFD is
            // read; the next-IFD value returned into uiIfdOffset is not followed.
            EmReturn ret = EmReturn.OK;

            // The pointer entry is looked up among stored entries, so readIdf runs this after
            // readExifIFD.
            IfdEntry ifdEntry = fileInfo.IfdInfo.findIfdEntry(EmTagID.TAG_INTEROPERABILITY_IFD_POINTER);
            if (null == ifdEntry)
            {
                // Interoperability-IFDの情報がない場合抜ける
                return ret;
            }

            // TAG_INTEROPERABILITY_IFD_POINTERの値がオフセットを示している
            uint uiOffset = (uint)ifdEntry.Value[0];

            // このIFDのEntry数
            ushort usEntryNum = 0;
            // Same position check as in readExifIFD; the pointer value must have been stored as
            // UInt32 for the cast above to unbox.
            ret = fileRead.readValue(byteOrderOffset + uiOffset, ref usEntryNum);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // ファイルの先頭からのオフセットを求める
            uint uiIfdOffset = uiOffset + byteOrderOffset;

            // Interoperability0thIfd解析
            ret = read0thIFD(fileRead, fileInfo, byteOrderOffset, tagKind, ref uiIfdOffset);
            return ret;
        }

        /// <summary>
        /// MakerNote読み込み
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="tagKind">タグ種別</param>
        /// <returns>エラーコード</returns>
        private EmReturn readMakerNote(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset, uint tagKind)
        {
            // Reads the MakerNote contents as an IFD. Unlike the Exif pointers, the position comes
            // from the MakerNote entry's valueOffset, which getField already made absolute and,
            // for counts above 4, pointed at the out-of-line data; 10 bytes from there are skipped
            // before the entry count.
            EmReturn ret = EmReturn.OK;

            uint offset = 0;
            IfdEntry ifdEntry = fileInfo.IfdInfo.findIfdEntry(EmTagID.TAG_MAKERNOTE);
            if (null == ifdEntry)
            {
                // MAKER NOTE情報がない場合抜ける
                return ret;
            }

            // valueOffset already includes byteOrderOffset, so offset is an absolute file position
            // and is passed to read0thIFD as one.
            offset = ifdEntry.valueOffset + 10;

            // このIFDのEntry数
            ushort usEntryNum = 0;
            // Only the success of this read matters; read0thIFD reads the count again at the same
            // position.
            ret = fileRead.readValue(offset, ref usEntryNum);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // 0th IFD解析
            ret = read0thIFD(fileRead, fileInfo, byteOrderOffset, tagKind, ref offset);
            // The next-IFD value that read0thIFD writes back into offset is not followed.
            return ret;
        }

        /// <summary>
        /// タグ内容取得
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="entryBlockOffset">IDF先頭からのオフセット</param>
        /// <param name="tagKind">タグ種別</param>
        /// <param name="buf">読み込みバッファ</param>
        /// <param name="bufIdx">バッファインデックス</param>
        /// <param name="ifdEntry">ifdEntry</param>
        /// <returns>リターン</returns>
        public EmReturn getField(
            FileIOReadWrite fileRead,
            uint byteOrderOffset,
            uint entryBlockOffset,
            uint tagKind,
            byte[] buf,
            int bufIdx,
            IfdEntry ifdEntry)
        {
            // Decodes one 12-byte entry at buf[bufIdx]: a 2-byte tag, a 2-byte type, a 4-byte
            // count and a 4-byte field that holds the value when it fits, otherwise an offset
            // relative to byteOrderOffset. Values are appended to ifdEntry.Value; valueOffset ends
            // as the absolute position of the value field, or of the out-of-line data when the
            // field is an offset.
            EmReturn ret = EmReturn.OK;


            byte[] tagIDBuf = new byte[2];
            byte[] typeIDBuf = new byte[2];
            byte[] countBuf = new byte[4];
            // dataBuf is not swapped up front: single-byte values are taken in file order, and
            // each branch swaps it only when it reads it as one number or offset.
            byte[] dataBuf = new byte[4];

            Buffer.BlockCopy(buf, bufIdx, tagIDBuf, 0, tagIDBuf.Length);
            Buffer.BlockCopy(buf, bufIdx + 2, typeIDBuf, 0, typeIDBuf.Length);
            Buffer.BlockCopy(buf, bufIdx + 4, countBuf, 0, countBuf.Length);
            Buffer.BlockCopy(buf, bufIdx + 8, dataBuf, 0, dataBuf.Length);
            fileRead.swap(tagIDBuf);
            fileRead.swap(typeIDBuf);
            // swap puts each piece into the order BitConverter expects, which reads in the
            // machine's byte order, based on fileRead.byteOrder.
            fileRead.swap(countBuf);

            // Adding tagKind keeps tags from different IFDs apart, e.g. tag 271 with tagKind
            // 131072 becomes 131343.
            ifdEntry.tagId = BitConverter.ToUInt16(tagIDBuf, 0) + tagKind;

            ifdEntry.fieldType = (EmFieldType)BitConverter.ToUInt16(typeIDBuf, 0);
            // count is read as signed, so a stored value above int.MaxValue turns negative and is
            // caught by the range check below.
            ifdEntry.count = BitConverter.ToInt32(countBuf, 0);
            // Absolute position of this entry's value field. Example: byteOrderOffset 12 and entry
            // block at relative 10 (file 22); the second entry (bufIdx 12) gives 10 + 12 + 8 + 12
            // = 42, i.e. 22 + 12 + 8.
            ifdEntry.valueOffset = entryBlockOffset + (uint)bufIdx + 8 + byteOrderOffset;
            // A negative count or one over 1,000,000 returns OK with no values decoded; callers
            // still add the entry, with tag, type, count and valueOffset set.
            if (ifdEntry.count < 0 || 1000000 < ifdEntry.count)
            {
                return ret;
            }

            switch (ifdEntry.fieldType)
            {
                case EmFieldType.BYTE:
                    // 1バイト型(0～255のインデックス)
                    if (4 < ifdEntry.count)
                    {
                        // 値がUInt32以上の場合、データが入っているオフセットになっているので
                        // オフセット起点から値を取得する
                        fileRead.swap(dataBuf);
                        // Up to 4 bytes fit in the field. Count 6, for example, makes the field an
                        // offset, so 6 bytes are read from byteOrderOffset plus that offset.
                        // valueSize is set only in this out-of-line branch.
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        byte[] readBuf = new byte[ifdEntry.count];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        for (int i = 0; i < readBuf.Length; i++)
                        {
                            ifdEntry.Value.Add(readBuf[i]);
                        }

                        ifdEntry.valueSize = ifdEntry.count;
                    }
                    else
                    {
                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            // For counts 0 to 4, the first count bytes of the field are taken in
                            // file order without swapping.
                            ifdEntry.Value.Add(dataBuf[i]);
                        }
                    }

                    break;
                case EmFieldType.ASCII:
                    if (4 < ifdEntry.count)
                    {
                        // 値がUInt32以上の場合、データが入っているオフセットになっているので
                        // オフセット起点から値を取得する
                        byte[] readBuf = null;
                        fileRead.swap(dataBuf);
                        // Strings longer than 4 bytes are read from the offset; the text ends at
                        // the first zero byte or after count bytes.
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        readBuf = new byte[ifdEntry.count];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        int length = 0;
                        // Example: count 8 holding "ABC" then a zero byte gives length 3; with no
                        // zero byte the length stays 8.
                        for (length = 0; length < ifdEntry.count; length++)
                        {
                            if (0 == readBuf[length])
                            {
                                break;
                            }
                        }
                        byte[] buff = new byte[length];
                        Buffer.BlockCopy(readBuf, 0, buff, 0, buff.Length);

                        bool revalue = true;
                        
                        // For tag 33432 and TAG_ARTIST, any byte of 128 or more drops the whole
                        // value, and an empty string is stored instead of a partly decoded one.
                        if (33432u == ifdEntry.tagId ||
                            (uint)EmTagID.TAG_ARTIST == ifdEntry.tagId)
                        {
                            for (int i = 0; i < buff.Length; i++)
                            {
                                if (128 <= buff[i])
                                {
                                    //汎用文字以外は持ちこまないようにする
                                    revalue = false;
                                    break;
                                }
                            }
                        }
                        
                        string str = "";
                        if (revalue)
                        {
                            // For tags not checked above, Encoding.ASCII turns each byte of 128 or
                            // more into '?'.
                            str = Encoding.ASCII.GetString(buff);
                        }

                        // TrimEnd removes trailing white space, so "ABC  " is stored as "ABC";
                        // exactly one string is added per ASCII entry.
                        str = str.TrimEnd();
                        ifdEntry.Value.Add(str);
                        ifdEntry.valueSize = ifdEntry.count;
                    }
                    else
                    {
                        // Short strings are read again from the file at the value field position
                        // instead of taken from dataBuf. That read moves the reader, which
                        // read0thIFD tolerates because it read its next-IFD value before decoding.
                        byte[] readBuf = new byte[ifdEntry.count];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        int length = 0;
                        for (length = 0; length < ifdEntry.count; length++)
                        {
                            if (0 == readBuf[length])
                            {
                                break;
                            }
                        }
                        byte[] buff = new byte[length];
                        Buffer.BlockCopy(readBuf, 0, buff, 0, buff.Length);

                        
                        bool revalue = true;

                        if (33432u == ifdEntry.tagId ||
                            (uint)EmTagID.TAG_ARTIST == ifdEntry.tagId)
                        {
                            for (int i = 0; i < buff.Length; i++)
                            {
                                if (128 <= buff[i])
                                {
                                    //汎用文字以外は持ちこまないようにする
                                    revalue = false;
                                    break;
                                }
                            }
                        }
                        
                        string str = "";
                        if (revalue)
                        {
                            str = Encoding.ASCII.GetString(buff);
                        }
                        
                        str = str.TrimEnd();
                        // valueSize is left unchanged in this inline branch.
                        ifdEntry.Value.Add(str);
                    }

                    break;
                case EmFieldType.SHORT:
                    //2バイト型(0～65535の数値) 
                    if (2 < ifdEntry.count)
                    {
                        // 値がUInt32以上の場合、データが入っているオフセットになっているので
                        // オフセット起点から値を取得する
                        fileRead.swap(dataBuf);
                        // Two SHORTs fit in the 4-byte field; count 3 needs 6 bytes and so comes
                        // from the offset.
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        byte[] readBuf = new byte[ifdEntry.count * 2];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            byte[] buff = new byte[2];
                            Buffer.BlockCopy(readBuf, i * 2, buff, 0, buff.Length);
                            // Each 2-byte item is swapped on its own, so every value is converted
                            // from the file's byte order separately.
                            fileRead.swap(buff);
                            UInt16 value = BitConverter.ToUInt16(buff, 0);
                            ifdEntry.Value.Add(value);
                        }

                        ifdEntry.valueSize = ifdEntry.count * 2;
                    }
                    else
                    {
                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            byte[] buff = new byte[2];
                            // Count 1 reads bytes 0–1 of the field, count 2 also bytes 2–3; the
                            // values are stored as UInt16.
                            Buffer.BlockCopy(dataBuf, i * 2, buff, 0, buff.Length);
                            fileRead.swap(buff);
                            UInt16 value = BitConverter.ToUInt16(buff, 0);
                            ifdEntry.Value.Add(value);
                        }
                    }

                    break;
                case EmFieldType.LONG:
                    //4バイト型(0～4294967295の数値) 
                    if (1 < ifdEntry.count)
                    {
                        // 値がUInt32以上の場合、データが入っているオフセットになっているので
                        // オフセット起点から値を取得する
                        fileRead.swap(dataBuf);
                        // Only one LONG fits in the field, so count 2 reads 8 bytes from the
                        // offset and stores two UInt32 values.
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        byte[] readBuf = new byte[ifdEntry.count * 4];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            byte[] buff = new byte[4];
                            Buffer.BlockCopy(readBuf, i * 4, buff, 0, buff.Length);
                            fileRead.swap(buff);
                            UInt32 value = BitConverter.ToUInt32(buff, 0);
                            ifdEntry.Value.Add(value);
                        }

                        ifdEntry.valueSize = ifdEntry.count * 4;
                    }
                    else
                    {
                        // This branch does not loop: a count of 1 (or 0) stores exactly one UInt32
                        // taken from the field.
                        fileRead.swap(dataBuf);
                        UInt32 value = BitConverter.ToUInt32(dataBuf, 0);
                        ifdEntry.Value.Add(value);
                    }

                    break;
                case EmFieldType.RATIONAL:
                    //4バイト＋4バイト型
                    fileRead.swap(dataBuf);
                    // RATIONAL is always out of line because one value needs 8 bytes. The 8 ×
                    // count bytes are split into 2 × count UInt32 values, numerator then
                    // denominator: count 2 stores n1, d1, n2, d2 in Value.
                    ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                    byte[] readBufRational = new byte[8 * ifdEntry.count];
                    ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBufRational);
                    if (EmReturn.OK != ret)
                    {
                        return ret;
                    }

                    for (int i = 0; i < ifdEntry.count * 2; i++)
                    {
                        byte[] buff = new byte[4];
                        Buffer.BlockCopy(readBufRational, i * 4, buff, 0, buff.Length);
                        fileRead.swap(buff);
                        UInt32 value = BitConverter.ToUInt32(buff, 0);
                        ifdEntry.Value.Add(value);
                    }

                    ifdEntry.valueSize = 8;
                    break;
                case EmFieldType.SBYTE:
                    //SBYTE 1バイトのバイナリデータ
                    if (4 < ifdEntry.count)
                    {
                        // 値がUInt32以上の場合、データが入っているオフセットになっているので
                        // オフセット起点から値を取得する
                        fileRead.swap(dataBuf);
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        byte[] readBuf = new byte[ifdEntry.count];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        for (int i = 0; i < readBuf.Length; i++)
                        {
                            ifdEntry.Value.Add(readBuf[i]);
                        }

                        ifdEntry.valueSize = ifdEntry.count;
                    }
                    else
                    {
                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            // Stored as byte values exactly like BYTE, with no sign conversion.
                            ifdEntry.Value.Add(dataBuf[i]);
                        }
                    }

                    break;
                case EmFieldType.UNDEFINED:
                    // 値がUInt32以上の場合、データが入っているオフセットになっているので
                    // オフセット起点から値を取得する
                    if (4 < ifdEntry.count)
                    {
                        fileRead.swap(dataBuf);
                        // Same layout as BYTE: up to 4 bytes inline, more through the offset.
                        // readMakerNote relies on valueOffset pointing at this out-of-line data.
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        byte[] readBuf = new byte[ifdEntry.count];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        for (int i = 0; i < readBuf.Length; i++)
                        {
                            ifdEntry.Value.Add(readBuf[i]);
                        }

                        ifdEntry.valueSize = ifdEntry.count;
                    }
                    else
                    {
                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            ifdEntry.Value.Add(dataBuf[i]);
                        }
                    }

                    break;
                case EmFieldType.SSHORT:
                    //SBYTE 2バイトのバイナリデータ
                    if (2 < ifdEntry.count)
                    {
                        // 値がUInt32以上の場合、データが入っているオフセットになっているので
                        // オフセット起点から値を取得する
                        fileRead.swap(dataBuf);
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        byte[] readBuf = new byte[ifdEntry.count * 2];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            byte[] buff = new byte[2];
                            Buffer.BlockCopy(readBuf, i * 2, buff, 0, buff.Length);
                            fileRead.swap(buff);
                            // Like SHORT but stored as Int16, so the bytes FF FF become -1.
                            Int16 value = BitConverter.ToInt16(buff, 0);
                            ifdEntry.Value.Add(value);
                            ifdEntry.valueSize = ifdEntry.count * 2;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            byte[] buff = new byte[2];
                            Buffer.BlockCopy(dataBuf, i * 2, buff, 0, buff.Length);
                            fileRead.swap(buff);
                            Int16 value = BitConverter.ToInt16(buff, 0);
                            ifdEntry.Value.Add(value);
                        }
                    }

                    break;
                case EmFieldType.SLONG:
                    if (1 < ifdEntry.count)
                    {
                        // 値がUInt32以上の場合、データが入っているオフセットになっているので
                        // オフセット起点から値を取得する
                        fileRead.swap(dataBuf);
                        ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                        byte[] readBuf = new byte[ifdEntry.count * 4];
                        ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBuf);
                        if (EmReturn.OK != ret)
                        {
                            return ret;
                        }

                        for (int i = 0; i < ifdEntry.count; i++)
                        {
                            byte[] buff = new byte[4];
                            Buffer.BlockCopy(readBuf, i * 4, buff, 0, buff.Length);
                            fileRead.swap(buff);
                            // Like LONG but stored as Int32, so values of 0x80000000 and above
                            // come out negative.
                            Int32 value = BitConverter.ToInt32(buff, 0);
                            ifdEntry.Value.Add(value);
                            ifdEntry.valueSize = ifdEntry.count * 4;
                        }
                    }
                    else
                    {
                        fileRead.swap(dataBuf);
                        Int32 value = BitConverter.ToInt32(dataBuf, 0);
                        ifdEntry.Value.Add(value);
                    }

                    break;
                case EmFieldType.SRATIONAL:
                    //4バイト+4バイトの符号付き整数型
                    fileRead.swap(dataBuf);
                    // Same layout as RATIONAL, with Int32 numerator and denominator values.
                    ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                    byte[] readBufSRational = new byte[8 * ifdEntry.count];
                    ret = fileRead.readBytes(ifdEntry.valueOffset, ref readBufSRational);
                    if (EmReturn.OK != ret)
                    {
                        return ret;
                    }

                    for (int i = 0; i < ifdEntry.count * 2; i++)
                    {
                        byte[] buff = new byte[4];
                        Buffer.BlockCopy(readBufSRational, i * 4, buff, 0, buff.Length);
                        fileRead.swap(buff);
                        Int32 value = BitConverter.ToInt32(buff, 0);
                        ifdEntry.Value.Add(value);
                        ifdEntry.valueSize = 8;
                    }

                    break;
                case EmFieldType.FLOAT:
                    //4バイトの単精度浮動小数点数型
                    fileRead.swap(dataBuf);
                    // Only one float is read, from the field itself, whatever count is.
                    float fValue = BitConverter.ToSingle(dataBuf, 0);
                    ifdEntry.Value.Add(fValue);
                    break;
                case EmFieldType.DFLOAT:
                    fileRead.swap(dataBuf);
                    // A double needs 8 bytes, so the field is always an offset; one double is read
                    // and swapped as a whole 8-byte unit.
                    ifdEntry.valueOffset = BitConverter.ToUInt32(dataBuf, 0) + byteOrderOffset;
                    byte[] dflarray = new byte[8];
                    ret = fileRead.readBytes(ifdEntry.valueOffset, ref dflarray);
                    if (EmReturn.OK != ret)
                    {
                        return ret;
                    }

                    fileRead.swap(dflarray);
                    double value1 = BitConverter.ToDouble(dflarray, 0);
                    ifdEntry.Value.Add(value1);

                    ifdEntry.valueSize = 8;
                    break;
                default:
                    // 非対応
                    ret = EmReturn.NG;
                    break;
            }

            // OK unless a read in one of the branches failed or the type was not handled.
            return ret;
        }

        /// <summary>
        /// タグ内容更新
        /// </summary>
        /// <param name="fileUpdate">FileIOReadWrite</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="entryBlockOffset">IDF先頭からのオフセット</param>
        /// <param name="usTagID">タグID</param>
        /// <param name="usType">タグタイプ</param>
        /// <param name="uiCount">カウント数</param>
        /// <param name="adjustValue">データ</param>
        /// <param name="lOffsetFromSPPAHeader">SPPAヘッダ先頭からのバイト数</param>
        /// <param name="lDataOffset">次の格納オフセットの基準</param>
        /// <returns>エラーコード</returns>
        public EmReturn setField(
            FileIOReadWrite fileUpdate,
            uint byteOrderOffset,
            uint entryBlockOffset,
            ushort usTagID,
            EmFieldType usType,
            uint uiCount,
            object adjustValue,
            long lOffsetFromSPPAHeader,
            ref Int64 lDataOffset)
        {
            // IFDのデータに更新
            byte[] EntryData = new byte[12];
            // Builds a 12-byte entry and writes it at the reader's current position, which must be
            // the entry's slot. Values that do not fit in 4 bytes are first written to the data
            // area at lDataOffset + lOffsetFromSPPAHeader, the value field gets lDataOffset, and
            // lDataOffset moves past the written bytes so that later calls append after them.
            byte[] bTagID = BitConverter.GetBytes(usTagID);
            byte[] bType = BitConverter.GetBytes((ushort)usType);
            byte[] bCount = BitConverter.GetBytes(uiCount);
            fileUpdate.swap(bTagID);
            fileUpdate.swap(bType);
            // Tag, type and count are put into the file's byte order before they are copied into
            // the entry.
            fileUpdate.swap(bCount);
            byte[] bValue = new byte[4];
            byte[] bLCValue = new byte[8];

            // Saved so the position can be restored after writing out-of-line data; without the
            // seek the entry would be written after that data.
            long lPrePos = fileUpdate.getPresentPosition();
            switch (usType)
            {
                case EmFieldType.BYTE:
                    // GetBytes of a short yields 2 bytes; on a little-endian machine the byte
                    // lands first in the value field and the other bytes stay zero. This value is
                    // not swapped below.
                    bValue = BitConverter.GetBytes((short)Convert.ToByte(adjustValue));
                    break;
                case EmFieldType.SHORT:
                    if (1 < uiCount)
                    {//2つ以上データがあるとき
                        // adjustValue is converted to UInt64 and written as 8 bytes in machine
                        // order, regardless of uiCount.
                        UInt64 dest = Convert.ToUInt64(adjustValue);
                        bLCValue = BitConverter.GetBytes(dest);
                        bValue = BitConverter.GetBytes((int)lDataOffset);
                        // upvariate setting
                        fileUpdate.writeBytes(lDataOffset + lOffsetFromSPPAHeader, bLCValue);
                        // Example: lOffsetFromSPPAHeader 100 and lDataOffset 40 write at 140;
                        // after 8 bytes the position is 148, so lDataOffset becomes 48 for the
                        // next value.
                        lDataOffset = fileUpdate.getPresentPosition() - lOffsetFromSPPAHeader;
                        fileUpdate.seek(lPrePos);
                    }
                    else
                    {
                        // A single SHORT fits in the field; its 2 bytes are swapped below and take
                        // the field's first two bytes.
                        bValue = BitConverter.GetBytes(Convert.ToUInt16(adjustValue));
                    }

                    break;
                case EmFieldType.SSHORT:
                    if (1 < uiCount)
                    {//2つ以上データがあるとき
                        // For more than one SSHORT, adjustValue must be a byte[]; its whole length
                        // is written and added to lDataOffset.
                        bLCValue = (byte[])adjustValue;
                        bValue = BitConverter.GetBytes((int)lDataOffset);
                        // upvariate setting
                        fileUpdate.writeBytes(lDataOffset + lOffsetFromSPPAHeader, bLCValue);
                        lDataOffset = fileUpdate.getPresentPosition() - lOffsetFromSPPAHeader;
                        fileUpdate.seek(lPrePos);
                    }
                    else
                    {
                        // A single SSHORT is placed inline, as for SHORT.
                        bValue = BitConverter.GetBytes(Convert.ToInt16(adjustValue));
                    }

                    break;
                case EmFieldType.RATIONAL:
                case EmFieldType.SRATIONAL:
                    if (usType == EmFieldType.RATIONAL)
                    {
                        // RATIONAL and SRATIONAL always go to the data area as 8 bytes from one
                        // 64-bit value, and the field holds lDataOffset.
                        bLCValue = BitConverter.GetBytes(Convert.ToUInt64(adjustValue));
                    }
                    else
                    {
                        bLCValue = BitConverter.GetBytes(Convert.ToInt64(adjustValue));
                    }

                    bValue = BitConverter.GetBytes((int)lDataOffset);                    
                    // upvariate setting
                    fileUpdate.writeBytes(lDataOffset + lOffsetFromSPPAHeader, bLCValue);
                    lDataOffset = fileUpdate.getPresentPosition() - lOffsetFromSPPAHeader;
                    fileUpdate.seek(lPrePos);
                    break;
                case EmFieldType.ASCII:
                    // ASCII and LONG keep bValue as the four zero bytes it was created with, so
                    // only tag, type and count carry information.
                    break;
                case EmFieldType.LONG:
                    break;
            }

            if (EmFieldType.BYTE != usType)
            {
                // BYTE is left out because its 2-byte array already places the byte first;
                // swapping it could move the byte.
                fileUpdate.swap(bValue);
            }

            bTagID.CopyTo(EntryData, 0);
            bType.CopyTo(EntryData, bTagID.Length);
            bCount.CopyTo(EntryData, bTagID.Length + bType.Length);
            // Layout: tag at 0, type at 2, count at 4, value at 8; a shorter bValue leaves the
            // rest of the entry zero.
            bValue.CopyTo(EntryData, bTagID.Length + bType.Length + bCount.Length);

            // Written at the current position, which the seek calls above restored to lPrePos.
            return fileUpdate.writeBytes(EntryData);
        }

        /// <summary>
        /// タグ内容更新
        /// </summary>
        /// <param name="fileUpdate">FileIOReadWrite</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <param name="entryBlockOffset">IDF先頭からのオフセット</param>
        /// <param name="usTagID">タグID</param>
        /// <param name="usType">タグタイプ</param>
        /// <param name="uiCount">カウント数</param>
        /// <param name="adjustValue">データ</param>
        /// <param name="lOffsetFromSPPAHeader">SPPAヘッダ先頭からのバイト数</param>
        /// <param name="lDataOffset">次の格納オフセットの基準</param>
        /// <returns>エラーコード</returns>
        public EmReturn setField_fromIFD(
            FileIOReadWrite fileUpdate,
            uint byteOrderOffset,
            uint entryBlockOffset,
            ushort usTagID,
            EmFieldType usType,
            uint uiCount,
            IfdEntry adjustValue,
            long lOffsetFromSPPAHeader,
            ref Int64 lDataOffset)
        {
            // Rewrites an existing entry in place from a decoded IfdEntry. The header goes to
            // lOffsetFromSPPAHeader + byteOrderOffset. Values stored out of line are rewritten at
            // adjustValue.valueOffset, the absolute position getField recorded, and then only the
            // first 8 header bytes are written, so the stored offset field is kept as it is.
            EmReturn ret = EmReturn.OK;

            // IFDのデータに更新
            byte[] bTagID = BitConverter.GetBytes(usTagID);
            byte[] bType = BitConverter.GetBytes((ushort)usType);
            byte[] bCount = BitConverter.GetBytes(uiCount);
            byte[] bValue = new byte[4];
            byte[] bLCValue = null;
            switch (usType)
            {
                case EmFieldType.BYTE:
                    bValue = BitConverter.GetBytes((short)Convert.ToByte(adjustValue.Value[0]));
                    break;
                case EmFieldType.SHORT:
                    // 値が2以上の場合データはオフセットで格納
                    if (1 < uiCount)
                    {
                        UInt16[] aryValues = new UInt16[uiCount];
                        for (int ii = 0; ii < (Int64)uiCount; ii++)
                        {
                            // The cast unboxes, so Value items must be UInt16, as getField stores
                            // them for SHORT, and Value needs at least uiCount items.
                            aryValues[ii] = (UInt16)adjustValue.Value[ii];
                        }

                        bLCValue = new byte[2 * uiCount];
                        for (int ii = 0; ii < (Int64)uiCount; ii++)
                        {
                            BitConverter.GetBytes(aryValues[ii]).CopyTo(bLCValue, ii * 2);
                        }

                        // Count 2 gives 4 bytes that fit in the value field, so they become bValue
                        // and the full 12-byte entry is written. Count 3 or more is written back
                        // at the data position, and the non-null bLCValue selects the 8-byte
                        // header path.
                        if (2 < uiCount)
                        {
                            // valueOffset is already an absolute position, so no base offset is
                            // added.
                            fileUpdate.writeBytes(adjustValue.valueOffset, bLCValue);
                        }
                        else
                        {
                            bValue = bLCValue;
                            bLCValue = null;
                        }
                    }
                    else
                    {
                        // A single SHORT goes into the first two bytes of the field.
                        bValue = BitConverter.GetBytes(Convert.ToUInt16(adjustValue.Value[0]));
                    }

                    break;
                case EmFieldType.SSHORT:
                    // Only Value[0] is written for SSHORT, whatever uiCount is.
                    bValue = BitConverter.GetBytes(Convert.ToInt16(adjustValue.Value[0]));
                    break;
                case EmFieldType.RATIONAL:
                case EmFieldType.SRATIONAL:
                    if (usType == EmFieldType.RATIONAL)
                    {
                        UInt32 n = 0;
                        UInt32 d = 0;
                        UInt32[] n_d = new UInt32[2];
                        n = (UInt32)adjustValue.Value[0];
                        d = (UInt32)adjustValue.Value[1];
                        n_d[0] = n;
                        n_d[1] = d;
                        bLCValue = new byte[8 * uiCount];
                        // Copies 2 × uiCount UInt32 items from Value, numerator then denominator,
                        // matching the layout getField produced; count 1 gives 8 bytes.
                        for (int ii = 0; ii < 2 * (Int64)uiCount; ii++)
                        {
                            BitConverter.GetBytes((UInt32)adjustValue.Value[ii]).CopyTo(bLCValue, ii * 4);
                        }
                    }
                    else
                    {
                        Int32 n = 0;
                        Int32 d = 0;
                        Int32[] n_d = new Int32[2];
                        n = (Int32)adjustValue.Value[0];
                        d = (Int32)adjustValue.Value[1];
                        n_d[0] = n;
                        n_d[1] = d;
                        bLCValue = new byte[8 * uiCount];
                        for (int ii = 0; ii < 2 * (Int64)uiCount; ii++)
                        {
                            BitConverter.GetBytes((Int32)adjustValue.Value[ii]).CopyTo(bLCValue, ii * 4);
                        }
                    }

                    // RATIONAL data is always rewritten at valueOffset, and afterwards only the
                    // 8-byte header is written.
                    fileUpdate.writeBytes(adjustValue.valueOffset, bLCValue);
                    break;
                case EmFieldType.ASCII:
                    break;
                case EmFieldType.LONG:
                    break;
            }

            // A non-null bLCValue means the value field holds an offset that must be kept, so only
            // tag, type and count are written.
            if (null != bLCValue)
            {
                byte[] bData = new byte[8];
                bTagID.CopyTo(bData, 0);
                bType.CopyTo(bData, bTagID.Length);
                bCount.CopyTo(bData, bTagID.Length + bType.Length);
                // lOffsetFromSPPAHeader is used here as the entry's position relative to
                // byteOrderOffset.
                ret = fileUpdate.writeBytes(lOffsetFromSPPAHeader + byteOrderOffset, bData);
                bData = null;
            }
            else
            {
                // BYTE, single SHORT, count-2 SHORT, SSHORT, ASCII and LONG write all 12 bytes;
                // ASCII and LONG write a value field of zeros.
                byte[] bData = new byte[12];
                bTagID.CopyTo(bData, 0);
                bType.CopyTo(bData, bTagID.Length);
                bCount.CopyTo(bData, bTagID.Length + bType.Length);
                bValue.CopyTo(bData, bTagID.Length + bType.Length + bCount.Length);
                ret = fileUpdate.writeBytes(lOffsetFromSPPAHeader + byteOrderOffset, bData);
                bData = null;
            }

            // null代入
            bTagID = null;
            bType = null;
            bCount = null;
            bLCValue = null;
            return ret;
        }

        //--------------------------------------------------------------------------------
        // SPPAヘッダ処理
        //--------------------------------------------------------------------------------

        /// <summary>
        /// SPPAヘッダ情報解析
        /// </summary>
        /// <param name="fileRead">FileIOReadWrite</param>
        /// <param name="fileInfo">ImageFileInfo</param>
        /// <param name="byteOrderOffset">ボトムリトルエンディアン バイトオーダー</param>
        /// <returns>エラーコード</returns>
        public EmReturn readSPPIFD(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint byteOrderOffset)
        {
            // Reads three consecutive blocks, each a 4-byte entry count, count × 12 entry bytes
            // and a 4-byte link to the next block, with positions relative to byteOrderOffset.
            // tagKind takes the values 2162688, 2228224 and 2293760, so each block's tags stay
            // apart. A failed read or a count above 65535 stops the walk.
            EmReturn ret = EmReturn.OK;

            // 解析前にExif専用バイトオーダーを設定
            fileRead.byteOrder = fileInfo.exifByteOrder;

            uint nextIfdOffset = 0;
            // Start position relative to byteOrderOffset; the first count is read 4 bytes further
            // on, at 24.
            uint offsetHeader = 20u;

            // Three passes: (2293760 − 2162688) / 65536 = 2 steps after the first.
            for (uint tagKind = 2162688u; tagKind <= 2293760u; tagKind += 65536u)
            {
                nextIfdOffset = 0;
                byte[] buf = null;

                // ネクストオフセットへと飛ぶ
                offsetHeader += 4u;
                // The 4-byte value read here is the block's entry count, as the buffer size and
                // the loop below show.
                ret = fileRead.readValue(byteOrderOffset + offsetHeader, ref nextIfdOffset);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }

                // ３つ目以降はこれで飛ぶ
                offsetHeader += 4u;

                // Entry数は他のIFDと同じく16ビットの範囲に収まる
                if (ushort.MaxValue < nextIfdOffset)
                {
                    // Rejecting counts above 65535 keeps count × 12 well inside int range before
                    // the buffer is allocated.
                    return EmReturn.NG;
                }

                // このIFDのEntry数
                buf = new byte[(int)nextIfdOffset * 12];
                // Continues from the position after the count, so the entries start at
                // offsetHeader relative to byteOrderOffset; in the first block that is
                // byteOrderOffset + 28.
                ret = fileRead.readBytes(ref buf);  //12byteつづつ
                if (EmReturn.OK != ret)
                {
                    return ret;
                }

                // 1エントリは12バイト
                for (int i = 0; i < nextIfdOffset * 12u; i += 12)
                {
                    IfdEntry ifdEntry = new IfdEntry();
                    // offsetHeader now points at the entry block, which is what getField expects
                    // as entryBlockOffset.
                    ret = getField(fileRead, byteOrderOffset, offsetHeader, tagKind, buf, i, ifdEntry);

                    if (EmReturn.OK != ret)
                    {
                        return ret;
                    }

                    // RIMGGIFD情報取得
                    fileInfo.addIfdEntry(ifdEntry);
                }

                // offsetHeader − 4 is the count's position, so getNextApd reads the link after the
                // entries. Example: first block with 2 entries has its count at 24, entries at
                // 28–51 and the link at 52. The result becomes the next block's base, whose count
                // is read 4 bytes further on.
                offsetHeader = getNextApd(fileRead, nextIfdOffset, byteOrderOffset + offsetHeader - 4);
            }

            return ret;
        }

        /// <summary>
        /// 次のAPDのオフセットを取得する
        /// </summary>
        /// <param name="fR">FileReader</param>
        /// <param name="entryCount">エントリ数</param>
        /// <param name="uiOffset">APDのオフセット</param>
        /// <returns>次のAPDのオフセット</returns>
        private uint getNextApd(FileIOReadWrite fR, uint entryCount, uint uiOffset)
        {
            // Moves past the 4-byte count and entryCount × 12 entry bytes from uiOffset, an
            // absolute position, and returns the 4-byte value found there. Example: uiOffset 100
            // with 2 entries reads at 100 + 24 + 4 = 128.
            uint nextApdOffset = 0;
            uiOffset += 12 * entryCount + 4;
            fR.readValue(uiOffset, ref nextApdOffset);
            return nextApdOffset;
        }
        #endregion // ファイル操作
    }
}
