using System;
using System.Text;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3F/X3Iファイルヘッダ入出力クラス
    /// 共通: 識別子(4) バージョン(4) 固有ID(16)。
    /// バージョン4.0未満: 24 マークビット、28 幅、32 高さ、36 回転、40以降 拡張ヘッダ。
    /// バージョン4.0以降とX3I: 36 マークビット、40 幅、44 高さ、48 回転、
    /// X3Iは52 フレーム数(1) 53 並び順(15)、拡張ヘッダのエントリ数はFOVbが52、FOViが68。
    /// 幅はimageRows、高さはimageColumnsに入る（呼び出し側はその順で幅、高さとして読む）。
    /// マークビットと回転はタグ(TAG_HEAD_MARK_BITS/TAG_HEAD_ROTATION)としてもIFD情報に入る。
    /// </summary>
    public class FileIOHeader
    {
        /// <summary>
        /// X3Fヘッダ読み込み
        /// </summary>
        public EmReturn readHeader(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            return readHeader(fileRead, fileInfo, 0);
        }

        /// <summary>
        /// offset位置にあるX3Fヘッダ読み込み（X3I内のフレーム）
        /// </summary>
        public EmReturn readHeader(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint offset)
        {
            EmReturn ret = readCommon(fileRead, fileInfo, offset, "FOVb");
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            bool isV4 = Constant.DIRECTORY_V4 <= fileInfo.version;
            ret = readImageFields(fileRead, fileInfo, offset + (isV4 ? (uint)EmOffset.V4_MARK_BITS : (uint)EmOffset.MARK_BITS));
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            // 拡張ヘッダは回転の直後から（4.0以降は位置指定で）読む
            FileIOcHeaderExtended headerExtended = new FileIOcHeaderExtended();
            if (offset == 0)
            {
                return headerExtended.readHeaderExtended(fileRead, fileInfo);
            }
            return headerExtended.readHeaderExtended(fileRead, fileInfo, offset);
        }

        /// <summary>
        /// X3Iヘッダ読み込み
        /// </summary>
        public EmReturn readX3iHeader(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            EmReturn ret = readCommon(fileRead, fileInfo, 0, "FOVi");
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            ret = readImageFields(fileRead, fileInfo, (uint)EmOffset.V4_MARK_BITS);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            byte[] frameNum = new byte[1];
            byte[] sortTable = new byte[15];
            fileRead.readBytes(ref frameNum);
            ret = fileRead.readBytes(ref sortTable);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            fileInfo.FileHeader.frameNum = frameNum;
            fileInfo.FileHeader.sortTable = sortTable;

            FileIOcHeaderExtended headerExtended = new FileIOcHeaderExtended();
            return headerExtended.readHeaderExtended(fileRead, fileInfo);
        }

        /// <summary>
        /// 識別子、バージョン、固有IDを読む
        /// </summary>
        private EmReturn readCommon(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint offset, string identifier)
        {
            // X3F/X3Iはリトルエンディアン
            fileRead.byteOrder = EmByteOrder.LITTLE_ENDIAN;
            fileInfo.x3fByteOrder = EmByteOrder.LITTLE_ENDIAN;
            fileInfo.FileHeader.endiannessTypeEm = EmByteOrder.LITTLE_ENDIAN;

            byte[] id = new byte[4];
            EmReturn ret = fileRead.readBytes(offset, ref id);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            if (Encoding.ASCII.GetString(id) != identifier)
            {
                return EmReturn.NOT_IMAGE;
            }

            uint version = 0;
            ret = fileRead.readValue(ref version);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            fileInfo.FileHeader.version = version;

            byte[] uniqueIdentifier = new byte[16];
            ret = fileRead.readBytes(ref uniqueIdentifier);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            fileInfo.FileHeader.uniqueIdentifier = uniqueIdentifier;

            return EmReturn.OK;
        }

        /// <summary>
        /// マークビット、幅、高さ、回転を読む
        /// </summary>
        private EmReturn readImageFields(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint markBitsOffset)
        {
            uint markBits = 0;
            uint width = 0;
            uint height = 0;
            uint rotation = 0;
            fileRead.readValue(markBitsOffset, ref markBits);
            fileRead.readValue(ref width);
            fileRead.readValue(ref height);
            EmReturn ret = fileRead.readValue(ref rotation);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            fileInfo.FileHeader.markBits = markBits;
            fileInfo.FileHeader.imageRows = width;
            fileInfo.FileHeader.imageColumns = height;
            fileInfo.FileHeader.imageRotation = rotation;

            fileInfo.addIfdEntry(makeLongEntry(EmTagID.TAG_HEAD_MARK_BITS, markBits, markBitsOffset));
            fileInfo.addIfdEntry(makeLongEntry(EmTagID.TAG_HEAD_ROTATION, rotation, markBitsOffset + 12));
            return EmReturn.OK;
        }

        private IfdEntry makeLongEntry(EmTagID tagId, uint value, uint valueOffset)
        {
            IfdEntry entry = new IfdEntry();
            entry.tagId = (uint)tagId;
            entry.fieldType = EmFieldType.LONG;
            entry.count = 1;
            entry.valueOffset = valueOffset;
            entry.Value.Add(value);
            return entry;
        }

        /// <summary>
        /// tagInfoにあるマークビット、回転をヘッダに書き、読み込み済みの情報も更新する
        /// </summary>
        public EmReturn update(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, Ifd tagInfo)
        {
            EmReturn ret = EmReturn.OK;
            EmTagID[] tags = { EmTagID.TAG_HEAD_MARK_BITS, EmTagID.TAG_HEAD_ROTATION };
            foreach (EmTagID tag in tags)
            {
                IfdEntry src = tagInfo.findIfdEntry(tag);
                IfdEntry dst = fileInfo.fineIfdEntry(tag);
                if (src == null || dst == null)
                {
                    continue;
                }
                uint value = Convert.ToUInt32(src.Value[0]);
                ret = fileUpdate.writeValue(dst.valueOffset, value);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                fileInfo.setTagValue(tag, value);
                if (tag == EmTagID.TAG_HEAD_MARK_BITS)
                {
                    fileInfo.FileHeader.markBits = value;
                }
                else
                {
                    fileInfo.FileHeader.imageRotation = value;
                }
            }
            return ret;
        }
    }
}
