/*
 * Reads a TIFF's IFD chain starting from offset zero, and patches tag values in place in an
 * existing file. writeTifInfo opens the file for update and handles each supported tag present in
 * the supplied Ifd the same way. It first updates the value in ImageFileInfo, then overwrites the
 * bytes at that entry's value offset in the file.
 */
using System;
using System.Text;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.FileIOManager
{
    public class FileIOTIfInfo
    {
        public EmReturn readTifInfo(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
                uint topIfdOffset = (uint)0;
                FileIOIFD ifd = new FileIOIFD();

                return ifd.readIdf(fileRead, fileInfo, topIfdOffset);
        }

        public EmReturn writeTifInfo(ImageFileInfo fileInfo, Ifd tagInfo)
        {
            EmReturn ret = EmReturn.OK;
            uint byteOrderSame = fileInfo.byteOrderOffset;
            FileIOReadWrite io = new FileIOReadWrite();

            LanveNorUtility.Log("before openUpdate");
            ret = io.openUpdate(fileInfo.FileName);
            if (EmReturn.OK != ret)
            {
                return ret;
            }
            // Set before any swap call, so the written bytes follow the file's own byte order.
            io.byteOrder = fileInfo.exifByteOrder;

            try {

            // Tag 274 is the TIFF Orientation tag. Only its first value is used, cast to a 16-bit
            // SHORT.
            if (true == tagInfo.list.ContainsKey(274u))
            {
                IfdEntry entry;
                ushort orientation;

                entry = tagInfo.list[274u];
                orientation = (ushort)entry.Value[0];

                // The in-memory info is updated first. If that fails, the method returns before
                // the file is written.
                ret = fileInfo.setTagValue(EmTagID.TAG_ORIENTATION, orientation);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }

                // 上書きオフセット位置
                entry = fileInfo.fineIfdEntry(EmTagID.TAG_ORIENTATION);
                // 保存用の固定長バッファ作る
                byte[] temp = new byte[2];
                // GetBytes yields host-order bytes, and swap puts them in the file's order before
                // the two bytes go to the entry's value offset.
                temp = BitConverter.GetBytes(orientation);
                io.swap(temp);
                ret = io.writeBytes(entry.valueOffset, temp);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }
            }

            if (true == tagInfo.list.ContainsKey(524335u))
            {
                IfdEntry entry;
                uint markbits;

                entry = tagInfo.list[524335u];
                markbits = (uint)entry.Value[0];

                ret = fileInfo.setTagValue(EmTagID.TAG_MARKBITS, markbits);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }

                // 上書きオフセット位置
                entry = fileInfo.fineIfdEntry(EmTagID.TAG_MARKBITS);
                // 保存用の固定長バッファ作る
                byte[] temp = new byte[4];
                // Same handling as orientation, but the value is written as four bytes.
                temp = BitConverter.GetBytes(markbits);
                io.swap(temp);
                ret = io.writeBytes(entry.valueOffset, temp);
                if (EmReturn.OK != ret)
                {
                    return ret;
                }
            }
            } finally {
                // Runs on every exit from the try, including the early returns, so the update
                // handle is closed.
                io.close();
            }
            LanveNorUtility.Log("after close");

            return ret;
        }
    }
}
