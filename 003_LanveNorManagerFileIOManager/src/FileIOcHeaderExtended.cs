/*
 * Reads and writes the extended header block of an image file, choosing the layout from the file
 * version and file type. Reading turns raw header bytes into IfdEntry objects added to the
 * ImageFileInfo. Version 4 and FOVi files hold a counted table of fixed-size entries, and version
 * 2.x/3.x files hold fixed 32-byte text fields plus parallel type/value arrays. Updating runs the
 * other way. For version 4 it finds one section inside the SPPA block by walking the chain of
 * section headers, then rewrites entries in place. For version 2.x/3.x it writes the text and
 * arrays at fixed absolute file positions.
 */
using System;
using System.Linq;
using System.Text;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Holds no fields; every helper (FileIOIFD, FileIOSPP) is created inside the method that uses
    /// it, so an instance can be reused across files.
    /// </summary>
    public class FileIOcHeaderExtended
    {
        /// <summary>
        /// Version 4 以降 cHeaderExtended を読み込みます。
        /// Ver.4.47 Ver,Sd1のFOVi向けに処理分岐追加
        /// </summary>
        /// <param name="fileRead"></param>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public EmReturn readHeaderExtended(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            EmReturn ret = EmReturn.OK;

            // 2.471 Id分岐追加
            if (EmFileType.FOVi != fileInfo.FileType)
            {
                // Non-FOVi files use the version to pick a layout: DIRECTORY_V4 and above use the
                // counted entry table, and anything older uses the fixed text-and-array layout.
                if (fileInfo.version >= Constant.DIRECTORY_V4)
                {
                    // V 4.0 or later
                    ret = this.readV4(fileRead, fileInfo);
                }
                else
                {
                    // V 2.x V 3.x
                    ret = this.readV2xV3x(fileRead, fileInfo);
                }
            }
            else
            {
                // FOVi files always take the counted-table path, whatever their version number.
                ret = this.readV4(fileRead, fileInfo);
            }

            // Passes back the sub-reader's result unchanged; entries added before a failure stay
            // in fileInfo.
            return ret;
        }
        /// <summary>
        /// Version 4 以降 cHeaderExtended を読み込みます。
        /// Ver.4.47 Ver,Sd1のFOVi向けに処理分岐追加 オフセット付
        /// </summary>
        /// <param name="fileRead"></param>
        /// <param name="fileInfo"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public EmReturn readHeaderExtended(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint offset)
        {
            // Same dispatch as the overload above, but offset is passed on so positions are taken
            // relative to a block that starts offset bytes into the file.
            EmReturn ret = EmReturn.OK;

            // 2.471 Id分岐追加
            if (EmFileType.FOVi != fileInfo.FileType)
            {
                // The version test matches the overload without an offset; only where positions
                // are taken from differs.
                if (fileInfo.version >= Constant.DIRECTORY_V4)
                {
                    // V 4.0 or later
                    ret = this.readV4(fileRead, fileInfo, offset);
                }
                else
                {
                    // V 2.x V 3.x
                    ret = this.readV2xV3x(fileRead, fileInfo, offset);
                }
            }
            else
            {
                // FOVi again skips the version check and is read as a counted table.
                ret = this.readV4(fileRead, fileInfo, offset);
            }

            return ret;
        }
        /// <summary>
        /// Version 4 以降 cHeaderExtended を読み込みます。
        /// Ver,Sd1のFOVi向けに処理分岐追加
        /// </summary>
        /// <param name="fileRead"></param>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private EmReturn readV4(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            // Version 4 以降 cHeaderExtended 読込み処理
            EmReturn ret = EmReturn.OK;
            // Number of entries in the table, read as a uint from a fixed file position before the
            // entries themselves.
            uint cHeaderExtendedSize = 0;

            // 2.471 Id分岐追加
            if (EmFileType.FOVi != fileInfo.FileType)
            {
                // Non-FOVi files keep the count at V4_EXTENDED; FOVi files keep it at
                // X3I_EXTENDED.
                ret = fileRead.readValue((long)EmOffset.V4_EXTENDED, ref cHeaderExtendedSize);
            }
            else
            {
                ret = fileRead.readValue((long)EmOffset.X3I_EXTENDED, ref cHeaderExtendedSize);
            }
            if (ret != EmReturn.OK)
                return ret;

            long pos = fileRead.getPresentPosition();
            // One buffer holds the whole table: count entries of ENTRY bytes each, for example 3
            // entries gives 3 * ENTRY bytes.
            byte[] readData = new byte[cHeaderExtendedSize * (int)EmExifSize.ENTRY];

            // Reads from wherever the count read left the stream, so the entries must sit directly
            // after the count.
            ret = fileRead.readBytes(ref readData);
            if (ret != EmReturn.OK)
                return ret;
            uint iNext = 0;

            // Reads the uint that follows the table; with a count of 0 the loop never runs and
            // this read's result is what gets returned.
            ret = fileRead.readValue(ref iNext);
            FileIOIFD ifd = new FileIOIFD();

            // idx steps through the buffer one entry at a time: 0, ENTRY, 2 * ENTRY and so on, up
            // to count entries.
            for (int idx = 0; idx < cHeaderExtendedSize * (int)EmExifSize.ENTRY; idx += (int)EmExifSize.ENTRY)
            {
                IfdEntry entry = new IfdEntry();

                // Each entry is decoded from readData at idx and tagged with kind
                // TAG_KIND_V4EXTHED; on failure the method returns at once, leaving earlier
                // entries already added.
                ret = ifd.getField(fileRead, 0, 2, (uint)EmTagKind.TAG_KIND_V4EXTHED, readData, idx, entry);
                if (ret != EmReturn.OK)
                    return ret;
                // Entries go straight into fileInfo.IfdInfo, so calling this twice on the same
                // fileInfo adds them twice.
                fileInfo.IfdInfo.addEntry(entry);
            }

            return ret;
        }
        /// <summary>
        /// 2.471 Id分岐追加
        /// </summary>
        /// <param name="fileRead"></param>
        /// <param name="fileInfo"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private EmReturn readV4(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint offset)
        {
            // Version 4 以降 cHeaderExtended 読込み処理
            EmReturn ret = EmReturn.OK;
            uint cHeaderExtendedSize = 0;

            // 2.471 Id分岐追加
            if (EmFileType.FOVi != fileInfo.FileType)
            {
                // The count's fixed position is shifted by offset, e.g. offset 0x200 reads the
                // count at 0x200 + V4_EXTENDED.
                ret = fileRead.readValue(offset + (long)EmOffset.V4_EXTENDED, ref cHeaderExtendedSize);
            }
            else
            {
                ret = fileRead.readValue(offset + (long)EmOffset.X3I_EXTENDED, ref cHeaderExtendedSize);
            }
            if (ret != EmReturn.OK)
                return ret;

            long pos = fileRead.getPresentPosition();
            // Buffer size and entry parsing are the same as in the overload without an offset;
            // only the count position moves.
            byte[] readData = new byte[cHeaderExtendedSize * (int)EmExifSize.ENTRY];

            ret = fileRead.readBytes(ref readData);
            if (ret != EmReturn.OK)
                return ret;

            uint iNext = 0;

            ret = fileRead.readValue(ref iNext);
            FileIOIFD ifd = new FileIOIFD();

            // Entry positions come from readData indexes, not the file, so offset plays no part in
            // this loop.
            for (int idx = 0; idx < cHeaderExtendedSize * (int)EmExifSize.ENTRY; idx += (int)EmExifSize.ENTRY)
            {
                IfdEntry entry = new IfdEntry();

                ret = ifd.getField(fileRead, 0, 2, (uint)EmTagKind.TAG_KIND_V4EXTHED, readData, idx, entry);
                if (ret != EmReturn.OK)
                    return ret;
                fileInfo.IfdInfo.addEntry(entry);
            }

            return ret;
        }
        /// <summary>
        /// Reads sequentially from the current stream position, so the caller must leave the stream
        /// at the first text field. The exact version value selects how many 32-byte texts and
        /// which array sizes follow.
        /// </summary>
        private EmReturn readV2xV3x(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            // Version 2.x Version 3.x cHeaderExtended 読込み処理
            EmReturn ret = EmReturn.OK;
            // Each header text occupies a fixed 32-byte field, zero-padded.
            byte[] textReq = new byte[32];
            byte[] textDsc = new byte[32];

            IfdEntry entry;
            string strTmp = null;
            // Matches exact version words only, e.g. 0x00020003 for 2.3; any version not listed
            // returns NG without reading.
            switch (fileInfo.version)
            {
                // Versions 2.1 and 2.2 carry only the white balance text before the type/value
                // arrays.
                case 0x00020001:
                case 0x00020002:
                    ret = fileRead.readBytes(ref textReq);
                    strTmp = this.byteToString(textReq, 32);
                    entry = new IfdEntry();
                    entry.count = textReq.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    // valueOffset stores the text's fixed file position, which is what
                    // updateV2xV3x later writes back to.
                    entry.valueOffset = (uint)EmOffset.WHITE_BALANCE;
                    entry.tagId = (uint)EmTagID.TAG_HEAD_WHITEBALANCE;
                    fileInfo.addIfdEntry(entry);
                    // getExtDataV2V3's own result is not kept; ret here reflects the last text
                    // read.
                    this.getExtDataV2V3(fileRead, (int)EmExtendedDataTypesSize.V2, (int)EmExtendedDataSize.V2, fileInfo);
                    break;
                // Version 2.3 adds a second 32-byte color mode text after white balance, and still
                // uses the V2 array sizes.
                case 0x00020003:
                    ret = fileRead.readBytes(ref textReq);
                    strTmp = this.byteToString(textReq, 32);
                    entry = new IfdEntry();
                    entry.count = textReq.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = (uint)EmOffset.WHITE_BALANCE; // textReq.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_WHITEBALANCE;
                    fileInfo.addIfdEntry(entry);

                    ret = fileRead.readBytes(ref textDsc);
                    strTmp = this.byteToString(textDsc, 32);
                    entry = new IfdEntry();
                    entry.count = textDsc.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = (uint)EmOffset.COLOR_MODE; // textDsc.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_COLOR_MODE;
                    fileInfo.addIfdEntry(entry);
                    this.getExtDataV2V3(fileRead, (int)EmExtendedDataTypesSize.V2, (int)EmExtendedDataSize.V2, fileInfo);
                    break;
                // Versions 3.0 and 3.1 have the same two texts as 2.3 but use the larger V3
                // type/value arrays.
                case 0x00030000:
                case 0x00030001:
                    ret = fileRead.readBytes(ref textReq);
                    strTmp = this.byteToString(textReq, 32);
                    entry = new IfdEntry();
                    entry.count = textReq.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = (uint)EmOffset.WHITE_BALANCE; // textReq.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_WHITEBALANCE;
                    fileInfo.addIfdEntry(entry);

                    ret = fileRead.readBytes(ref textDsc);
                    strTmp = this.byteToString(textDsc, 32);
                    entry = new IfdEntry();
                    entry.count = textDsc.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = (uint)EmOffset.COLOR_MODE; // textDsc.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_COLOR_MODE;
                    fileInfo.addIfdEntry(entry);
                    this.getExtDataV2V3(fileRead, (int)EmExtendedDataTypesSize.V3, (int)EmExtendedDataSize.V3, fileInfo);
                    break;
                // For 0x00040000 nothing is read and ret stays OK, because getExtDataV4 returns
                // without touching the stream.
                case 0x00040000:
                    this.getExtDataV4(fileRead, fileInfo);
                    break;
                default:
                    ret = EmReturn.NG;
                    break;
            }

            // Returns the result of the last readBytes in the chosen case, or NG for an unknown
            // version.
            return ret;
        }
        /// <summary>
        /// Reads the stream exactly like the overload without an offset; offset only shifts the
        /// valueOffset recorded on the two text entries.
        /// </summary>
        private EmReturn readV2xV3x(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint offset)
        {
            // Version 2.x Version 3.x cHeaderExtended 読込み処理
            EmReturn ret = EmReturn.OK;
            byte[] textReq = new byte[32];
            byte[] textDsc = new byte[32];

            IfdEntry entry;
            string strTmp = null;
            switch (fileInfo.version)
            {
                case 0x00020001:
                case 0x00020002:
                    ret = fileRead.readBytes(ref textReq);
                    strTmp = this.byteToString(textReq, 32);
                    entry = new IfdEntry();
                    entry.count = textReq.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    // The recorded position becomes offset plus the fixed field position, e.g.
                    // offset 0x100 plus WHITE_BALANCE.
                    entry.valueOffset = offset + (uint)EmOffset.WHITE_BALANCE;
                    entry.tagId = (uint)EmTagID.TAG_HEAD_WHITEBALANCE;
                    fileInfo.addIfdEntry(entry);
                    this.getExtDataV2V3(fileRead, (int)EmExtendedDataTypesSize.V2, (int)EmExtendedDataSize.V2, fileInfo);
                    break;
                case 0x00020003:
                    ret = fileRead.readBytes(ref textReq);
                    strTmp = this.byteToString(textReq, 32);
                    entry = new IfdEntry();
                    entry.count = textReq.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = offset + (uint)EmOffset.WHITE_BALANCE; // textReq.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_WHITEBALANCE;
                    fileInfo.addIfdEntry(entry);

                    ret = fileRead.readBytes(ref textDsc);
                    strTmp = this.byteToString(textDsc, 32);
                    entry = new IfdEntry();
                    entry.count = textDsc.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = offset + (uint)EmOffset.COLOR_MODE; // textDsc.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_COLOR_MODE;
                    fileInfo.addIfdEntry(entry);
                    this.getExtDataV2V3(fileRead, (int)EmExtendedDataTypesSize.V2, (int)EmExtendedDataSize.V2, fileInfo);
                    break;
                case 0x00030000:
                case 0x00030001:
                    ret = fileRead.readBytes(ref textReq);
                    strTmp = this.byteToString(textReq, 32);
                    entry = new IfdEntry();
                    entry.count = textReq.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = offset + (uint)EmOffset.WHITE_BALANCE; // textReq.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_WHITEBALANCE;
                    fileInfo.addIfdEntry(entry);

                    ret = fileRead.readBytes(ref textDsc);
                    strTmp = this.byteToString(textDsc, 32);
                    entry = new IfdEntry();
                    entry.count = textDsc.Length;
                    entry.valueSize = entry.count;
                    entry.Value.Add(strTmp);
                    entry.fieldType = EmFieldType.ASCII;
                    entry.valueOffset = offset + (uint)EmOffset.COLOR_MODE; // textDsc.offsetへ変換
                    entry.tagId = (uint)EmTagID.TAG_HEAD_COLOR_MODE;
                    fileInfo.addIfdEntry(entry);
                    this.getExtDataV2V3(fileRead, (int)EmExtendedDataTypesSize.V3, (int)EmExtendedDataSize.V3, fileInfo);
                    break;
                case 0x00040000:
                    this.getExtDataV4(fileRead, fileInfo);
                    break;
                default:
                    ret = EmReturn.NG;
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Turns a zero-terminated ASCII field into a string by cutting at the first zero byte
        /// within len bytes. src must be at least len long when it has no zero before len.
        /// </summary>
        private string byteToString(byte[] src, int len)
        {
            int idx = 0;
            // Stops at the first zero byte, so "ABC" followed by zeros gives idx = 3; with no
            // zero, idx ends at len and the whole field is kept.
            for (idx = 0; idx < len; idx++)
            {
                if (src[idx] == 0)
                {
                    break;
                }
            }
            // A field that starts with a zero byte gives idx = 0 and so an empty string.
            byte[] textReq2 = new byte[idx];
            System.Buffer.BlockCopy(src, 0, textReq2, 0, textReq2.Length);
            return System.Text.Encoding.ASCII.GetString(textReq2);
        }
        /// <summary>
        /// Reads a type array of dataTypeLen bytes followed by a value array of extDataLen bytes,
        /// and pairs type byte idx with the 4-byte value at idx * 4. extDataLen must be at least 4
        /// * dataTypeLen or the copy throws.
        /// </summary>
        private EmReturn getExtDataV2V3(FileIOReadWrite fileRead, int dataTypeLen, int extDataLen, ImageFileInfo fileInfo)
        {
            EmReturn ret = EmReturn.OK;
            byte[] aDatatype = new byte[dataTypeLen];
            byte[] aExtData = new byte[extDataLen];

            // The second read's result replaces the first, so only a failure of the value read
            // shows in ret.
            ret = fileRead.readBytes(ref aDatatype);
            ret = fileRead.readBytes(ref aExtData);
            byte[] dataBin = new byte[4];
            // Walks every type slot, not just a leading run, so used slots may be scattered.
            for (int idx = 0; idx < aDatatype.Length; idx++)
            {
                // A type byte of 0 marks an empty slot and is skipped, but its 4-byte cell is
                // still skipped too, keeping later slots aligned.
                if (aDatatype[idx] > 0)
                {
                    // Copies the 4-byte cell for this slot, e.g. idx 2 takes value bytes 8 to 11.
                    System.Buffer.BlockCopy(aExtData, idx * 4, dataBin, 0, dataBin.Length);
                    IfdEntry entry = new IfdEntry();
                    // The tag id is the type byte added to TAG_KIND_EXTHED, e.g. type byte 5 gives
                    // TAG_KIND_EXTHED + 5.
                    entry.tagId = (uint)(aDatatype[idx] + (int)EmTagKind.TAG_KIND_EXTHED);
                    switch (entry.tagId)
                    {
                        case (uint)EmTagID.TAG_HEAD_DEFRINGE_GREEN:
                        case (uint)EmTagID.TAG_HEAD_DEFRINGE_MAGENTA:
                            // The two defringe tags are read as unsigned 32-bit integers with
                            // BitConverter, in host byte order.
                            uint value04 = BitConverter.ToUInt32(dataBin, 0);
                            entry.fieldType = EmFieldType.LONG;
                            entry.Value.Add(value04);
                            break;
                        default:
                            // Every other tag is read as a 32-bit float from the same 4 bytes.
                            float value01 = BitConverter.ToSingle(dataBin, 0);
                            entry.fieldType = EmFieldType.FLOAT;
                            entry.Value.Add(value01);
                            break;
                    }
                    // Every array value is a single item, so count is fixed at 1.
                    entry.count = 1;
                    fileInfo.IfdInfo.addEntry(entry);
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads nothing, leaves the stream where it is and returns the EmReturn value 0.
        /// </summary>
        private EmReturn getExtDataV4(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            FileIOIFD ifd = new FileIOIFD();
            return 0;
        }
        /// <summary>
        /// cHeaderExtended の情報を更新します。
        /// </summary>
        /// <param name="fileUpdate"></param>
        /// <param name="fileInfo"></param>
        /// <param name="tagInfo"></param>
        /// <param name="eMode"></param>
        /// <returns></returns>
        public EmReturn update(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, Ifd tagInfo, LanveNor.Common.EProcessMode eMode)
        {
            // This overload takes the process mode from the caller. Files older than version 4
            // that are not FOVi get NG and nothing is written.
            EmReturn ret = EmReturn.OK;

            // 2.471 Id分岐追加
            if ((fileInfo.version >= Constant.DIRECTORY_V4) || (EmFileType.FOVi == fileInfo.FileType))
            {
                // V 4.0 or later
                ret = this.updateV4(fileUpdate, fileInfo, tagInfo, eMode);
            }
            else
            {
                // V 2.x V 3.x
                ret = EmReturn.NG;
            }

            // Returns updateV4's result, or NG for pre-version-4 files.
            return ret;
        }
        /// <summary>
        /// This overload has no mode argument: version 4 and FOVi files get their mode from the
        /// file's process mark, and older files are written with the fixed 2.x/3.x layout.
        /// </summary>
        public EmReturn update(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, Ifd tagInfo)
        {
            EmReturn ret = EmReturn.OK;

            // 2.471 Id分岐追加
            if ((fileInfo.version >= Constant.DIRECTORY_V4) || (EmFileType.FOVi == fileInfo.FileType))
            {
                // V 4.0 or later
                ret = this.updateV4(fileUpdate, fileInfo, tagInfo);
            }
            else
            {
                // V 2.x V 3.x
                ret = this.updateV2xV3x(fileUpdate, fileInfo, tagInfo);
            }

            return ret;
        }
        /// <summary>
        /// Chooses which SPPA section to write by reading the file's process mark, then hands off
        /// to updateV4Data. Returns NG without writing if the mark can't be read.
        /// </summary>
        private EmReturn updateV4(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, Ifd tagInfo)
        {
            FileIOIFD ifd = new FileIOIFD();
            FileIOSPP brirerel = new FileIOSPP();

            uint spOffset = 0;

            // spOffset receives the SPPA block's file position; the call's result is not checked.
            brirerel.getSPPAPos(fileInfo, ref spOffset);

            uint eTmp = 0;
            EmTagKind tagMayor = EmTagKind.TAG_KIND_BRIREREL1;
            LanveNor.Common.E_SPPA_SELECT_GROUP selGrp = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
            // プロセスマークからE_SPPA_SELECT_GROUPを取得
            if (FileIOUtility.getFileTagMarkValue(fileInfo, ref eTmp))
            {
                // Mark bit 0x2 selects mono mode, otherwise color; the mode decides which last
                // section getLastSection reports.
                if (0 < (eTmp & 0x00000002))
                {
                    selGrp = brirerel.getLastSection(fileInfo, LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO);
                }
                else
                {
                    selGrp = brirerel.getLastSection(fileInfo, LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR);
                }
                // Maps the section group to its tag kind; any group not listed falls back to
                // section 1.
                switch (selGrp)
                {
                    default:
                    case LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
                        tagMayor = EmTagKind.TAG_KIND_BRIREREL1;
                        break;
                    case LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
                        tagMayor = EmTagKind.TAG_KIND_BRIREREL2;
                        break;
                    case LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
                        tagMayor = EmTagKind.TAG_KIND_BRIREREL3;
                        break;
                }
            }
            else
            {
                // Without a process mark there is no way to choose a section, so nothing is
                // written.
                return EmReturn.NG;
            }

            // spOffset and the chosen tag kind fix which section's entries are rewritten.
            return this.updateV4Data(fileUpdate, fileInfo, tagInfo, spOffset, tagMayor);
        }
        /// <summary>
        /// IFDの更新
        /// </summary>
        /// <param name="fileUpdate"></param>
        /// <param name="fileInfo"></param>
        /// <param name="tagInfo"></param>
        /// <param name="eMode"></param>
        /// <returns></returns>
        private EmReturn updateV4(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, Ifd tagInfo, LanveNor.Common.EProcessMode eMode)
        {
            // Same as the other updateV4 except the mode comes from the caller, so no process mark
            // is needed.
            FileIOSPP brirerel = new FileIOSPP();
            uint spOffset = 0;

            brirerel.getSPPAPos(fileInfo, ref spOffset);
            EmTagKind tagMayor = EmTagKind.TAG_KIND_BRIREREL1;
            LanveNor.Common.E_SPPA_SELECT_GROUP selGrp = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
            // The initial GROUP_1 value is always overwritten here; only the switch default falls
            // back to section 1.
            selGrp = brirerel.getLastSection(fileInfo, eMode);
            switch (selGrp)
            {
                default:
                case LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
                    tagMayor = EmTagKind.TAG_KIND_BRIREREL1;
                    break;
                case LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
                    tagMayor = EmTagKind.TAG_KIND_BRIREREL2;
                    break;
                case LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
                    tagMayor = EmTagKind.TAG_KIND_BRIREREL3;
                    break;
            }
            return this.updateV4Data(fileUpdate, fileInfo, tagInfo, spOffset, tagMayor);
        }

        /// <summary>
        /// Rewrites the entries of one SPPA section in place. Each tag in tagInfo is written into
        /// the slot given by its low tag bits, with values placed from the section's value area
        /// onward.
        /// </summary>
        private EmReturn updateV4Data(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, Ifd tagInfo, uint uiSPPAOffset, EmTagKind eTagKind)
        {
            EmReturn ret = EmReturn.OK;
            FileIOIFD ifd = new FileIOIFD();
            FileIOSPP brirerel = new FileIOSPP();

            long entryOffset = 0;
            long valueOffset = 0;
            // entryOffset receives the absolute file position of the section's first entry.
            // valueOffset receives the start of its value area, relative to the SPPA block.
            ret = this.getSectionEntryFieldPosition(fileUpdate, uiSPPAOffset, eTagKind, ref entryOffset, ref valueOffset);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            // Moves the stream to the first entry before any field is written.
            fileUpdate.seek(entryOffset);
            ushort uiTag = 0;
            uint i = default(uint);
            IfdEntry ifdEntry;
            foreach (var pair in tagInfo.list)
            {
                i = pair.Key;

                // Only tags already present in fileInfo are written; other keys in tagInfo are
                // skipped.
                ifdEntry = fileInfo.fineIfdEntry(i);
                if (ifdEntry != null)
                {
                    // Copies the file's stored value position into the caller's tagInfo entry, so
                    // tagInfo is changed by this call.
                    if (ifdEntry.valueOffset != tagInfo.list[i].valueOffset)
                    {
                        tagInfo.list[i].valueOffset = ifdEntry.valueOffset;
                    }

                    // The mask removes the section kind from the key, so an entry is written into
                    // the section picked by eTagKind whatever kind its key carries.
                    uiTag = (ushort)(i & (uint)EmTagKind.TAG_KIND_BRIREREL_MASK);
                    // Slots are ordered by tag number starting at 1, e.g. low bits 3 give offset 2
                    // * ENTRY. Low bits of 0 would give slot -1 and an invalid FieldType index.
                    uint uiOffset = (uint)(uiTag - 1) * (uint)EmExifSize.ENTRY;
                    // valueOffset is passed by ref, so setField_fromIFD can move it forward and
                    // each later entry's value lands after the earlier ones.
                    ret = ifd.setField_fromIFD(fileUpdate, uiOffset, 2, uiTag, brirerel.FieldType(fileInfo)[uiTag - 1], (uint)tagInfo.list[i].count, tagInfo.list[i], entryOffset, ref valueOffset);
                }
            }

            // Returns the result of the last entry written; a failed write does not stop the loop.
            return ret;
        }
        /// <summary>
        /// Walks the chain of SPPA sections from section 1 up to eTagKind to find where that
        /// section's entries and values start. Each section header is located at the SPPA position
        /// plus a relative offset read from the previous section.
        /// </summary>
        private EmReturn getSectionEntryFieldPosition(FileIOReadWrite fileUpdate, uint uiSppaPos, EmTagKind eTagKind, ref long lEntryOffset, ref long lValueOffset)
        {
            uint entryCount = 0;
            // Section 1 starts 20 bytes into the SPPA block; for later sections uiNext is replaced
            // by the relative offset read from the previous section.
            uint uiNext = 20;
            EmReturn ret = EmReturn.OK;

            lEntryOffset = uiSppaPos;
            // Section kinds are 0x00010000 apart, so BRIREREL2 takes two passes: one to get
            // section 2's start, and one to read its count.
            for (uint id = (uint)EmTagKind.TAG_KIND_BRIREREL1; id <= (uint)eTagKind; id += 0x00010000)
            {
                entryCount = 0;
                // A section's entry count sits 4 bytes past its start, e.g. sppa + 24 for section
                // 1.
                ret = fileUpdate.readValue(lEntryOffset + uiNext + 4L, ref entryCount);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }

                // The stream now sits just after the count, so adding count * ENTRY gives the
                // position right after the last entry, where the next-section offset is stored.
                lValueOffset = fileUpdate.getPresentPosition() + entryCount * (uint)EmExifSize.ENTRY;
                // Only sections before the target have their next offset read; for the target,
                // uiNext keeps its own start offset for the final sum below.
                if (id < (uint)eTagKind)
                {
                    ret = fileUpdate.readValue(lValueOffset, ref uiNext);
                    if (ret != EmReturn.OK)
                    {
                        return ret;
                    }
                }
                // Skips the next-section offset, leaving lValueOffset at the start of the value
                // area.
                lValueOffset += (long)(EmExifSize.OFFSET);
            }
            // Value positions are kept relative to the SPPA block, matching how section offsets
            // are stored.
            lValueOffset = lValueOffset - uiSppaPos;
            // The first entry follows the 4 bytes before the count plus the count field itself,
            // e.g. sppa + 20 + 4 + COUNT for section 1.
            lEntryOffset = lEntryOffset + uiNext + 4 + (uint)EmExifSize.COUNT;

            return ret;
        }
        /// <summary>
        /// Returns the uint stored right after a table of entryCount 12-byte entries that starts 4
        /// bytes past uiOffset, e.g. uiOffset 100 and 2 entries read at 128.
        /// </summary>
        private uint getNextApd(FileIOReadWrite fR, uint entryCount, uint uiOffset)
        {
            uint value = 0;
            uiOffset = uiOffset + 12 * entryCount + 4;
            // The read result is not checked; if the read fails, value stays 0 and 0 is returned.
            fR.readValue(uiOffset, ref value);
            return value;
        }
        /// <summary>
        /// Version 2 Version 3 cHeaderExtendedの情報を更新します。
        /// </summary>
        /// <param name="fileUpdate"></param>
        /// <param name="fileInfo"></param>
        /// <param name="tagInfo"></param>
        /// <returns></returns>
        private EmReturn updateV2xV3x(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, Ifd tagInfo)
        {
            // Writes to fixed absolute positions laid out back to back: white balance text at 40,
            // color mode text at 72, then the type and value arrays.
            EmReturn ret = EmReturn.OK;

            if (tagInfo.list.ContainsKey((uint)EmTagID.TAG_HEAD_WHITEBALANCE))
            {
                IfdEntry entry = tagInfo.list[(uint)EmTagID.TAG_HEAD_WHITEBALANCE];
                // The text is ASCII-encoded into a zero-filled 32-byte field; longer text is cut
                // at 32 bytes and then has no terminating zero.
                byte[] image_text = Enumerable.Repeat((byte)0, 32).ToArray();
                byte[] array = Encoding.ASCII.GetBytes((string)entry.Value[0]);
                System.Buffer.BlockCopy(array, 0, image_text, 0, Math.Min(array.Length, image_text.Length));
                // Position 40 plus 32 bytes ends at 72, where the color mode text starts.
                fileUpdate.writeBytes(40L, image_text);
            }

            // Only 2.3 and 3.x have a color mode field; for 2.1 and 2.2 the tag is ignored even if
            // present.
            switch (fileInfo.version)
            {
                case 0x00020003:
                    if (tagInfo.list.ContainsKey((uint)EmTagID.TAG_HEAD_COLOR_MODE))
                    {
                        IfdEntry entry = tagInfo.list[(uint)EmTagID.TAG_HEAD_COLOR_MODE];
                        byte[] maker_text = Enumerable.Repeat((byte)0, 32).ToArray();
                        byte[] array = Encoding.ASCII.GetBytes((string)entry.Value[0]);
                        System.Buffer.BlockCopy(array, 0, maker_text, 0, Math.Min(array.Length, maker_text.Length));
                        // Color mode occupies 72 to 103, so the arrays for these versions start at
                        // 104.
                        fileUpdate.writeBytes(72L, maker_text);
                    }
                    break;
                case 0x00030000:
                case 0x00030001:
                    if (tagInfo.list.ContainsKey((uint)EmTagID.TAG_HEAD_COLOR_MODE))
                    {
                        IfdEntry entry = tagInfo.list[(uint)EmTagID.TAG_HEAD_COLOR_MODE];
                        byte[] maker_text = Enumerable.Repeat((byte)0, 32).ToArray();
                        byte[] array = Encoding.ASCII.GetBytes((string)entry.Value[0]);
                        System.Buffer.BlockCopy(array, 0, maker_text, 0, Math.Min(array.Length, maker_text.Length));
                        fileUpdate.writeBytes(72L, maker_text);
                    }
                    break;
            }

            // Sizes follow the read layout: 3.x has 64 type bytes and 256 value bytes, other
            // versions 32 and 128, i.e. 4 value bytes per type slot.
            byte[] cExtDataType = null;
            byte[] cExtData = null;
            switch (fileInfo.version)
            {
                case 0x00030000:
                case 0x00030001:
                    // The arrays start zero-filled, so unused slots get type byte 0, which
                    // getExtDataV2V3 skips when reading.
                    cExtDataType = Enumerable.Repeat((byte)0, 64).ToArray();
                    cExtData = Enumerable.Repeat((byte)0, 256).ToArray();
                    break;
                default:
                    cExtDataType = Enumerable.Repeat((byte)0, 32).ToArray();
                    cExtData = Enumerable.Repeat((byte)0, 128).ToArray();
                    break;
            }
            int cnt = 0;
            // Packs qualifying entries into consecutive slots in the order tagInfo lists them,
            // stopping once every type slot is used.
            foreach (var pair in tagInfo.list)
            {
                // 要素数が超えていたらそこで終了
                if (cExtDataType.Length == cnt)
                {
                    break;
                }

                IfdEntry entry = tagInfo.list[pair.Key];
                // Header text tags and the other listed ids are not part of the arrays and take no
                // slot.
                switch (entry.tagId)
                {
                    case 0x01000001:
                    case 0x01000002:
                    case (uint)EmTagID.TAG_HEAD_WHITEBALANCE:
                    case (uint)EmTagID.TAG_HEAD_COLOR_MODE:
                    case 0x08000001:
                    case 0x08000002:
                        continue;
                }
                // Only the low 8 bits of the tag id are stored, e.g. 0x...05 becomes type byte 5.
                cExtDataType[cnt] = (byte)(entry.tagId & 0x00ff);
                byte[] dataArray = new byte[4];
                // The unboxing casts need the stored value to be exactly uint or float, which is
                // what the read path stores for LONG and FLOAT.
                switch (entry.fieldType)
                {
                    case EmFieldType.LONG:
                        dataArray = BitConverter.GetBytes((uint)entry.Value[0]);
                        break;
                    case EmFieldType.FLOAT:
                        dataArray = BitConverter.GetBytes((float)entry.Value[0]);
                        break;
                    default:
                        // Other field types don't advance cnt, so the next entry reuses the slot.
                        continue;
                }
                // The 4 bytes pass through fileUpdate.swap before packing, so values are in the
                // writer's byte order.
                fileUpdate.swap(dataArray);
                // Slot cnt's value goes at byte cnt * 4, matching the idx * 4 pairing used when
                // reading.
                System.Buffer.BlockCopy(dataArray, 0, cExtData, cnt * 4, dataArray.Length);
                ++cnt;
            }

            long extDataTypePos = 0;
            long extDataPos = 0;
            // Positions follow the text fields: 2.3 has types at 104 and values at 136 (104 + 32);
            // 3.x has types at 104 and values at 168 (104 + 64). Others have types right after the
            // white balance text at 72 and values at 104.
            switch (fileInfo.version)
            {
                case 0x00020003:
                    extDataTypePos = 104L;
                    extDataPos = 136L;
                    break;
                default:
                    switch (fileInfo.version)
                    {
                        case 0x00030000:
                        case 0x00030001:
                            extDataTypePos = 104L;
                            extDataPos = 168L;
                            break;
                        default:
                            extDataTypePos = 72L;
                            extDataPos = 104L;
                            break;
                    }
                    break;
            }
            // Both whole arrays are written every time, so slots past the last entry are cleared
            // to zero.
            fileUpdate.writeBytes(extDataTypePos, cExtDataType);
            fileUpdate.writeBytes(extDataPos, cExtData);

            return ret;
        }
    }
}
