/*
 * Reads an X3F container's metadata in a fixed order: the header, the directory section together
 * with a search of the first IMA2 or IMAG image entry for an embedded JPEG APP1 block, the IFD at
 * that block's byte-order position when one is found, the directory again in the container's byte
 * order, and finally the SPP or PROP section. A second reader does the same for a container that
 * starts at an offset inside a larger file. writeX3fInfo opens the file for update and rewrites
 * the header, the extended header and the mark-bits tag. fileInfo carries the results from one
 * step to the next, and every method reports its status as an EmReturn.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
namespace LanveNor.Manager.FileIOManager
{
    public class FileIOX3ffileInfo
    {
        public EmReturn readX3fInfo(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            EmReturn ret = EmReturn.OK;

            FileIOHeader headerIoHeader = new FileIOHeader();
            ret = headerIoHeader.readHeader(fileRead, fileInfo);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            uint byteOrderOffset = 0;

            // The search also loads the directory. NOT_EXIST means the image entry does not begin
            // with the expected markers, so the IFD step is skipped and reading goes on; any other
            // failure ends the read.
            ret = serachByteOrderPositonX3F(fileRead, fileInfo, ref byteOrderOffset);
            if (ret != EmReturn.OK)
            {
                if (ret != EmReturn.NOT_EXIST)
                {
                    return ret;
                }
            }
            if (ret != EmReturn.NOT_EXIST)
            {
                FileIOIFD ifdIo = new FileIOIFD();
                ret = ifdIo.readIdf(fileRead, fileInfo, byteOrderOffset);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
            }
            // The reader is set to the container's byte order from fileInfo, so the directory is
            // re-read in that order whether or not the IFD step ran.
            fileRead.byteOrder = fileInfo.x3fByteOrder;

            FileIODirectorySection directoryIo = new FileIODirectorySection();

            ret = directoryIo.readDirectorySection(fileRead, fileInfo.Directory);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            // Files with version 262144 or above, or of type FOVi, read an SPP section; older
            // files read PROP. The status of that read becomes the method's result.
            fileRead.byteOrder = fileInfo.x3fByteOrder;
            //Solid Colorの場合はSPPではなくPROPのためversionを判定
            if (262144 <= fileInfo.version || fileInfo.FileType == EmFileType.FOVi)
            {
                FileIOSPP brirerelIo = new FileIOSPP();
                ret = brirerelIo.readBrirerel(fileRead, fileInfo);
            }
            else
            {
                FileIOPROP propIo = new FileIOPROP();
                ret = propIo.readProp(fileRead, fileInfo);
            }

            // When a rotation tag exists and holds anything other than 0, 90, 180 or 270, it is
            // reset to 0, so 45 becomes 0; a missing tag is left as it is.
            uint orientation = 0;
            
            if ((fileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientation) == EmReturn.OK) &&
                (90 != orientation) && (180 != orientation) && (0 != orientation) && (270 != orientation))
            {
                orientation = 0;
                fileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientation);
            }
            
            return ret;
        }

        /// <summary>
        /// Reads a container that starts at offset and spans length bytes. The directory is read
        /// from offset - 4 (for offset 4096, base 4092), except that FOVi files search the
        /// directory by length alone. This reader always reads SPP, and the returned status is that
        /// of the directory read.
        /// </summary>
        public EmReturn readX3fInfo(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint offset, uint length)
        {
            EmReturn ret = EmReturn.OK;

            FileIOHeader headerIoHeader = new FileIOHeader();
            ret = headerIoHeader.readHeader(fileRead, fileInfo, offset);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            uint byteOrderOffset = 0;
            if (fileInfo.FileType == EmFileType.FOVi)
            {
                ret = serachByteOrderPositonX3F(fileRead, fileInfo, ref byteOrderOffset, length);
            }
            else
            {
                ret = serachByteOrderPositonX3F(fileRead, fileInfo, ref byteOrderOffset, offset - 4, length);
            }
            if (ret != EmReturn.OK)
            {
                if (ret != EmReturn.NOT_EXIST)
                {
                    return ret;
                }
            }
            if (ret != EmReturn.NOT_EXIST)
            {
                FileIOIFD ifdIo = new FileIOIFD();
                ret = ifdIo.readIdf(fileRead, fileInfo, byteOrderOffset);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
            }
            fileRead.byteOrder = fileInfo.x3fByteOrder;

            FileIODirectorySection directoryIo = new FileIODirectorySection();
            ret = directoryIo.readDirectorySection(fileRead, fileInfo.Directory, offset - 4, length);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            fileRead.byteOrder = fileInfo.x3fByteOrder;

            FileIOSPP brirerelIo = new FileIOSPP();
            brirerelIo.readBrirerel(fileRead, fileInfo);
            // This applies the same rotation check as the first reader: values outside 0, 90, 180
            // and 270 become 0.
            uint orientation=0;
            if ((fileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientation) == EmReturn.OK) &&
                (90 != orientation) && (180 != orientation) && (0 != orientation) && (270 != orientation))
            {
                orientation = 0;
                fileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientation);
            }
            return ret;
        }

        /// <summary>
        /// get the forward byte position.
        /// </summary>
        private EmReturn serachByteOrderPositonX3F(FileIOReadWrite fileRead, ImageFileInfo fileInfo, ref uint byteOrderOffset)
        {
            // Reads the directory, takes the first IMA2 or IMAG entry, and checks the four bytes
            // 28 past its offset for a JPEG SOI marker followed by an APP1 marker.
            EmReturn ret = EmReturn.OK;

            FileIODirectorySection directoryIo = new FileIODirectorySection();
            ret = directoryIo.readDirectorySection(fileRead, fileInfo.Directory);

            if (ret != EmReturn.OK)
            {
                return ret;
            }

            DirectorySectionEntry entry = null;

            for (int i = 0; i < fileInfo.Directory.EntriesNumber; i++)
            {

                entry = fileInfo.Directory.entry[i];

                if (entry.Type == "IMA2" || entry.Type == "IMAG")
                {
                    // For an entry at 1000, the markers are checked at 1028 and byteOrderOffset
                    // becomes 1040. The 12 added bytes pass the two 2-byte markers, a 2-byte
                    // segment length and a 6-byte identifier.
                    byteOrderOffset = entry.Offset + 28;

                    byteOrderOffset = byteOrderOffset + 2 + 2 + 2 + 6;

                    break;
                }
            }

            byte[] soi = new byte[4];
            ret = fileRead.readBytes(entry.Offset + 28, ref soi);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // A match returns OK with byteOrderOffset set; any other bytes give NOT_EXIST, which
            // readX3fInfo treats as having no embedded IFD.
            if ((soi[0] == 0xff) && (soi[1] == 0xd8) && (soi[2] == 0xff) && (soi[3] == 0xe1))
            {
                ret = EmReturn.OK;
            }
            else
            {
                ret = EmReturn.NOT_EXIST;
            }
           
            return ret;
        }
        /// <summary>
        /// This is the same search, but the directory is read with a length limit, and entry
        /// offsets are used as read, with no base added.
        /// </summary>
        private EmReturn serachByteOrderPositonX3F(FileIOReadWrite fileRead, ImageFileInfo fileInfo, ref uint byteOrderOffset, uint length)
        {
            EmReturn ret = EmReturn.OK;

            FileIODirectorySection directoryIo = new FileIODirectorySection();
            ret = directoryIo.readDirectorySection(fileRead, fileInfo.Directory, length);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            DirectorySectionEntry entry = null;

            for (int i = 0; i < fileInfo.Directory.EntriesNumber; i++)
            {

                entry = fileInfo.Directory.entry[i];

                if (entry.Type == "IMA2" || entry.Type == "IMAG")
                {
                    byteOrderOffset = entry.Offset + 28;

                    byteOrderOffset = byteOrderOffset + 2 + 2 + 2 + 6;

                    break;
                }
            }
            byte[] soi = new byte[4];
            ret = fileRead.readBytes(entry.Offset + 28, ref soi);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            if ((soi[0] == 0xff) && (soi[1] == 0xd8) && (soi[2] == 0xff) && (soi[3] == 0xe1))
            {
                ret = EmReturn.OK;
            }
            else
            {
                ret = EmReturn.NOT_EXIST;
            }

            return ret;
        }
        /// <summary>
        /// get the forward byte position.
        /// </summary>
        private EmReturn serachByteOrderPositonX3F(FileIOReadWrite fileRead, ImageFileInfo fileInfo, ref uint byteOrderOffset,uint offset, uint length)
        {
            // This is the same search for a container at a base offset. The directory is read from
            // offset, and both the marker check and byteOrderOffset add that base. With base 4092
            // and entry offset 1000, the check is at 5120 and the byte-order position is 5132.
            EmReturn ret = EmReturn.OK;

            FileIODirectorySection directoryIo = new FileIODirectorySection();
            ret = directoryIo.readDirectorySection(fileRead, fileInfo.Directory, offset, length);

            if (ret != EmReturn.OK)
            {
                return ret;
            }

            DirectorySectionEntry entry = null;

            for (int i = 0; i < fileInfo.Directory.EntriesNumber; i++)
            {

                entry = fileInfo.Directory.entry[i];

                if (entry.Type == "IMA2" || entry.Type == "IMAG")
                {
                    byteOrderOffset = offset + entry.Offset + 28;

                    byteOrderOffset = byteOrderOffset + 2 + 2 + 2 + 6;

                    break;
                }
            }
            byte[] soi = new byte[4];
            ret = fileRead.readBytes(offset + entry.Offset + 28, ref soi);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            if ((soi[0] == 0xff) && (soi[1] == 0xd8) && (soi[2] == 0xff) && (soi[3] == 0xe1))
            {
                ret = EmReturn.OK;
            }
            else
            {
                ret = EmReturn.NOT_EXIST;
            }

            return ret;
        }
        /// <summary>
        /// Opens fileInfo.FileName for update, sets the writer to the container byte order, then
        /// writes the header, the extended header and the mark-bits value in that order. Any
        /// exception becomes NG, and the finally block closes the file on every path, early returns
        /// included.
        /// </summary>
        public EmReturn writeX3fInfo(ImageFileInfo fileInfo, Ifd tagInfo)
        {
            EmReturn ret = EmReturn.OK;
            FileIOReadWrite fileWrite = new FileIOReadWrite();
            try
            {
                Common.LanveNorUtility.Log("before openUpdate", false);

                ret = fileWrite.openUpdate(fileInfo.FileName);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                fileWrite.byteOrder = fileInfo.x3fByteOrder;
                FileIOHeader headerIo = new FileIOHeader();
                ret = headerIo.update(fileWrite, fileInfo, tagInfo);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                // When the change set holds exactly one tag and that tag is one of these two ids,
                // the method returns after the header update and leaves the extended header
                // untouched.
                if (tagInfo.Count == 1)
                {
                    if ((tagInfo.list.Keys.Contains(0x1000001u)) || tagInfo.list.Keys.Contains(0x1000002u))
                    {
                        return ret;
                    }
                }
                FileIOcHeaderExtended headerExtIo = new FileIOcHeaderExtended();
                ret = headerExtIo.update(fileWrite, fileInfo, tagInfo);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }

                // Mark Bits
                if (tagInfo.list.ContainsKey((uint)EmTagID.TAG_MARKBITS))
                {
                    // The new mark-bits value is the first element of the tag's value list, cast
                    // to uint. It is stored in fileInfo, then written in place at byteOrderOffset
                    // plus that tag entry's valueOffset.
                    IfdEntry ifdTagOrg = tagInfo.list[(uint)EmTagID.TAG_MARKBITS];
                    uint valueUint;
                    valueUint = (uint)ifdTagOrg.Value[0];
                    fileInfo.setTagValue(EmTagID.TAG_MARKBITS, valueUint);
                    //entry
                    IfdEntry entry;
                    entry = fileInfo.fineIfdEntry(EmTagID.TAG_MARKBITS);
                    byte[] valueBit = new byte[4];
                    // BitConverter yields the platform's byte order; swap is applied with the
                    // writer's byte order set above before the four bytes go to the file.
                    valueBit = System.BitConverter.GetBytes(valueUint);
                    fileWrite.swap(valueBit);
                    ret = fileWrite.writeBytes((long)(fileInfo.byteOrderOffset + entry.valueOffset), valueBit);
                }
                return ret;
            }
            catch (Exception)
            {
                return EmReturn.NG;
            }
            finally
            {
                fileWrite.close();
                Common.LanveNorUtility.Log("after close", false);

            }

        }
    }
}
