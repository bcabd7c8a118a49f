using System;
using LanveNor.Common;

namespace LanveNor.Manager.FileIOManager {
    /// <summary>
    /// This class manage FileIO of DNG header information
    /// </summary>
    public class FileIODngInfo {

        /// <summary>
        /// Read header information of DNG
        /// </summary>
        /// <param name="fileRead">File Manager</param>
        /// <param name="fileInfo">imagefileinfo</param>
        /// <returns>success/failed</returns>
        public EmReturn readDngInfo(FileIOReadWrite fileRead, ImageFileInfo fileInfo) {
            EmReturn ret = EmReturn.OK;
            uint offset = 0;

            try {
                //read IFD
                FileIOIFD fileIoIfd = new FileIOIFD();
                ret = fileIoIfd.readIdf(fileRead, fileInfo, offset);

                string retString = null;
                fileInfo.getTagValue(EmTagID.TAG_SOFTWARE, ref retString);
                
                // The software tag must start with "DORTANEX"; a missing tag leaves retString null,
                // and the resulting exception is caught below as NOT_SUPPORT.
                if (retString.IndexOf("DORTANEX") != 0)
                {
                	ret = EmReturn.NOT_SUPPORT;
                }

            } catch {
                // Any failure while reading the IFD or the tag marks the file as not supported.
                ret = EmReturn.NOT_SUPPORT;
            }

            return ret;
        }

        /// <summary>
        /// Rewrite header information of DNG
        /// </summary>
        /// <param name="fileInfo">target file information</param>
        /// <param name="tagInfo">Tag information to replace</param>
        /// <returns>Success/Failure</returns>
        public EmReturn writeDngInfo(ImageFileInfo fileInfo, Ifd tagInfo) 
        {
            EmReturn ret = EmReturn.OK;
            uint byteOrderOffset = fileInfo.byteOrderOffset;
            FileIOReadWrite fileRW = new FileIOReadWrite();
            
            LanveNorUtility.Log("before openUpdate");
            ret = fileRW.openUpdate(fileInfo.FileName);
            
            if (ret != EmReturn.OK) {
                return ret;
            }

            // The byte order must be set before swap is called, so written values match the file's
            // own byte order.
            fileRW.byteOrder = fileInfo.exifByteOrder;

            try {


            // update Orientation 
            if (tagInfo.list.ContainsKey(0x112)) {
                    IfdEntry entry = tagInfo.list[0x112];
                    // Only the first value of the entry is used as the new orientation.
                    ushort orithentation = (ushort)entry.Value[0];

                    // The in-memory tag is updated first; the entry found next gives the file
                    // position to overwrite.
                    ret = fileInfo.setTagValue(EmTagID.TAG_ORIENTATION, orithentation);
                    if (ret != EmReturn.OK) {
                        return ret;
                    }

                    entry = fileInfo.fineIfdEntry(EmTagID.TAG_ORIENTATION);

                    byte[] newValue = new byte[4];
                    // The orientation fills the first two bytes of the 4-byte field, so all four
                    // bytes at valueOffset are overwritten.
                    byte[] shortValue = BitConverter.GetBytes(orithentation);
                    fileRW.swap(shortValue);
                    Array.Copy(shortValue, newValue, 2);

                    // The value is written in place at the entry's value offset, so the file
                    // length does not change.
                    ret = fileRW.writeBytes(entry.valueOffset, newValue);
                    if (ret != EmReturn.OK) {
                        return ret;
                    }

                
            }


            // update marking 
            if (tagInfo.list.ContainsKey((uint)EmTagID.TAG_MARKBITS)) {
                    IfdEntry entry = tagInfo.list[(uint)EmTagID.TAG_MARKBITS];
                    // The first value of the entry is taken as the marking bits.
                    uint marking = (uint)entry.Value[0];

                    ret = fileInfo.setTagValue(EmTagID.TAG_MARKBITS, marking);
                    if (ret != EmReturn.OK) {
                        return ret;
                    }

                    entry = fileInfo.fineIfdEntry(EmTagID.TAG_MARKBITS);

                    byte[] newValue = new byte[4];
                    newValue = BitConverter.GetBytes(marking);
                    fileRW.swap(newValue);

                    ret = fileRW.writeBytes(entry.valueOffset, newValue);
                    if (ret != EmReturn.OK) {
                        return ret;
                    }

                
            }
            // Closing the file here ends the in-place update.
            } finally {
                fileRW.close();
            }

            LanveNorUtility.Log("after close");

            return ret;
        }
    }
}
