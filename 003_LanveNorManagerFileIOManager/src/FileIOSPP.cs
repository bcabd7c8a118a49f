/*
 * Builds, inserts, replaces and reads a section tagged SPPA inside an image file, and patches the
 * file's section directory to match. Insertion and replacement share one path. A position is
 * chosen, createSppaSection writes a header and three chained APD blocks into a temp file, and
 * copySppaSectionBackWard appends the original file's tail to it. copyFileReadWrite then writes
 * the temp file back over the original from that position, and the directory pointer in the file's
 * last four bytes and the directory entry are shifted to match. setLastSection and getLastSection
 * open the file by name and write or read a four-character APD name at a fixed offset inside an
 * existing section.
 */
using System;
using System.Linq;
using System.Text;
using LanveNor.Common;
namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Keeps no state between calls except the field type table and the last temp path; each public
    /// method receives the file handle or ImageFileInfo it works on.
    /// </summary>
    public class FileIOSPP
    {


        
        
        /// <summary>
        /// Field type of each of the 63 entries that createSppaSectionData writes per APD block,
        /// indexed by tag number minus one: tag 1 uses element 0 and tag 63 uses element 62. Its
        /// length must equal the entry count of 63 written there, because the loop reads one
        /// element per 12-byte slot. Tag 31 is SHORT and tag 62 is SSHORT, the two tags written
        /// with more than one value, and tag 55 is the only UNDEFINED type.
        /// </summary>
        private EmFieldType[] m_FieldTypeArray = new EmFieldType[]{EmFieldType.BYTE , EmFieldType.BYTE , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL, 
            EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL, EmFieldType.SRATIONAL , EmFieldType.SRATIONAL ,
                                                               EmFieldType.SHORT    , EmFieldType.SHORT          , EmFieldType.SHORT       , EmFieldType.SRATIONAL, 
            EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL, EmFieldType.SRATIONAL , EmFieldType.SRATIONAL ,
            EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SHORT    , EmFieldType.SHORT          , EmFieldType.SHORT       , EmFieldType.SHORT, 
            EmFieldType.SHORT     , EmFieldType.SHORT          , EmFieldType.SHORT       , EmFieldType.BYTE         , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL,
                               EmFieldType.SRATIONAL , EmFieldType.BYTE         , EmFieldType.SSHORT            , EmFieldType.SRATIONAL ,EmFieldType.SRATIONAL  ,EmFieldType.SSHORT ,
                                                               EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.BYTE            , EmFieldType.SRATIONAL, EmFieldType.SRATIONAL,
                                                               EmFieldType.BYTE      , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.SHORT,
                                                               EmFieldType.BYTE      , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL , EmFieldType.BYTE            , EmFieldType.UNDEFINED , 
                                                               EmFieldType.BYTE      , EmFieldType.SRATIONAL , EmFieldType.BYTE      , EmFieldType.SRATIONAL , EmFieldType.SRATIONAL  ,
                                                               EmFieldType.SRATIONAL , EmFieldType.SSHORT    , EmFieldType.BYTE}; // total 63 field types
        /// <summary>
        /// Set to the temp file name by the write and update methods and read only in their log
        /// messages; the finally blocks rebuild the name from fileInfo.FileName instead of reading
        /// this field.
        /// </summary>
        private string tempPath = "";

        /// <summary>
        /// Ignores info and returns this instance's own array rather than a copy, so a caller that
        /// changes an element also changes what createSppaSectionData writes.
        /// </summary>
        public EmFieldType[] FieldType(ImageFileInfo info)
        {
            return m_FieldTypeArray;
        }

        /// <summary>
        /// Finds the SPPA directory entry and hands its offset to FileIOIFD.readSPPIFD; a missing
        /// entry returns UNDEINED_TAG before anything is read, and a readSPPIFD failure is logged
        /// and returned unchanged.
        /// </summary>
        public EmReturn readBrirerel(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
           
            EmReturn ret = EmReturn.NG;            
            UInt32 offset = 0;
            // Set before the lookup and not restored, so later reads through the same fileRead
            // object also use little-endian order.
            fileRead.byteOrder = EmByteOrder.LITTLE_ENDIAN;

            try
            {

                ret = getBrirerelOffset(fileRead, fileInfo, ref offset);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }

                FileIOIFD fIOIFD = new FileIOIFD();
                // Only the offset is passed; readSPPIFD works from fileRead and fileInfo, and its
                // return code becomes this method's result.
                ret = fIOIFD.readSPPIFD(fileRead, fileInfo, offset);

                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("readSPPIFD failed retCode:" + ret.ToString(), false);
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and rethrown, so callers get the exception rather than an
                // EmReturn code; the other methods here handle exceptions the same way.
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Scans directory entries for type SPPA and returns the first match's offset, leaving
        /// offset unchanged when none matches; fileRead is not used.
        /// </summary>
        private EmReturn getBrirerelOffset(FileIOReadWrite fileRead, ImageFileInfo fileInfo, ref UInt32 offset)
        {

            DirectorySectionEntry entry = null;
            // The bound is EntriesNumber, not the entry list's count, so the code relies on
            // EntriesNumber not exceeding the number of entries in the list.
            for (int i = 0; i != fileInfo.Directory.EntriesNumber; i++)
            {
                entry = fileInfo.Directory.entry[i];
                if (entry.Type == "SPPA")
                {
                    offset = entry.Offset;
                    return EmReturn.OK;
                }
            }
            return EmReturn.UNDEINED_TAG;
        }

        /// <summary>
        /// Same lookup as getBrirerelOffset, but also returns the section length. updateBrirerelSection needs
        /// the length to know where the old section ends.
        /// </summary>
        private EmReturn getBrirerelOffsetLength(FileIOReadWrite fileRead, ImageFileInfo fileInfo,ref UInt32 offset,ref UInt32 length )
        {

            DirectorySectionEntry entry = null;
            // Same bound and first-match rule as getBrirerelOffset; if several SPPA entries exist,
            // only the first one's offset and length are returned.
            for (int i = 0; i != fileInfo.Directory.EntriesNumber; i++)
            {
                entry = fileInfo.Directory.entry[i];
                if (entry.Type == "SPPA")
                {
                    offset = entry.Offset;
                    length = entry.Length;
                    return EmReturn.OK;
                }
            }
            return EmReturn.UNDEINED_TAG;
        }

        /// <summary>
        /// Inserts a new SPPA section at the position getSPPAPos chooses and grows the file by the
        /// section's size. Example: a 3,000-byte section inserted at 50,000 in a 200,000-byte file
        /// is written together with the 150,000-byte tail, leaving 203,000 bytes with every byte
        /// from 50,000 onward moved 3,000 forward.
        /// </summary>
        public EmReturn writeBrirerelSection(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            EmReturn ret = EmReturn.NG;
            UInt32 uiSPPAPos = 0;
            // Created outside the try so the finally block can close it on every path, including
            // the early returns.
            FileIOReadWrite fileWriteTemp = new FileIOReadWrite(); 

            try
            {

                // getSPPAPos does not check for an existing SPPA entry outside FOVi files; for
                // FOVi files it returns that entry's offset as the insertion point.
                ret = getSPPAPos(fileInfo, ref uiSPPAPos);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("getSPPAPos failed retCode:" + ret.ToString(), false);            
                    return ret;
                }

                LanveNorUtility.Log("before openWrite", false);
                // The temp file sits beside the image with "temp" appended to its name. The
                // finally block deletes it, and File.Delete does not throw for an absent file, so
                // cleanup also runs after a failed open.
                ret = fileWriteTemp.openWrite(tempPath = fileInfo.FileName+"temp");     
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("fileWriteTemp.openWrite file:" + tempPath + " failed retCode:" + ret.ToString(), false);                    
                    return ret;
                }

                ret = createSppaSection(fileWriteTemp, fileInfo);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("createSppaSection fileWriteTemp(" + tempPath + ") failed retCode:" + ret.ToString(), false);                
                    return ret;
                }

                // Read before the tail is appended, so this is the size of the new section alone:
                // the distance by which the tail and the directory move.
                long lAddedByteSize = fileWriteTemp.getFileSize();

                // Appends the original bytes from the insertion point to end of file after the new
                // section, so the temp file holds everything that must be rewritten.
                ret = copySppaSectionBackWard(fileWriteTemp, fileRead, uiSPPAPos);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("copySppaSectionBackWard  dst:fileWriteTemp(" + tempPath + ") failed retCode:" + ret.ToString(), false);                
                    return ret;
                }

                // Both files must be positioned before copyFileReadWrite, which reads and writes
                // at each file's current position.
                ret = fileWriteTemp.seek(0);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("seek fileWriteTemp(" + tempPath + ")  to 0 failed retCode:" + ret.ToString(), false);                
                    return ret;
                }

                ret = fileRead.seek(uiSPPAPos);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("seek fileRead to pos(" + uiSPPAPos.ToString() + ") failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Writes the whole temp file over the original starting at the insertion point;
                // because the temp file carries the old tail, bytes before the point are untouched
                // and none after it are lost.
                ret = copyFileReadWrite(fileWriteTemp, fileRead, fileWriteTemp.getFileSize());

                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("copyFileReadWrite (temp to org) copy size(" + fileWriteTemp.getFileSize().ToString() + ") failed retCode:" + ret.ToString(), false);                
                    return ret;
                }

                // Must follow the copy: it reads the directory pointer from the new end of file,
                // where the shifted tail put the original last four bytes.
                ret = updateDirectorySection(fileRead, lAddedByteSize, fileInfo, uiSPPAPos);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("updateDirectorySection AddedByteSize(" + lAddedByteSize.ToString() + ") failed retCode:" + ret.ToString(), false);                
                    return ret;
                }
            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            finally
            {
                // Runs on every path, closing and deleting the temp file and rewinding fileRead.
                // Early returns inside the try have already captured their value, so the seek
                // result below does not change them. On the path that reaches the final return,
                // the method returns this seek's result.
                fileWriteTemp.close();
                LanveNorUtility.Log("after close", false);
                System.IO.File.Delete(fileInfo.FileName + "temp");
                ret = fileRead.seek(0);            
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("fileRead.seek(0) in finally failed retCode:" + ret.ToString(), false);
                }
            }
         return ret;
        }

        /// <summary>
        /// Replaces an existing SPPA section with a freshly built one. The only difference from
        /// writeBrirerelSection is that the tail is taken from the end of the old section, so the old
        /// bytes are dropped instead of kept.
        /// </summary>
        public EmReturn updateBrirerelSection(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
        {
            EmReturn ret = EmReturn.NG;
            UInt32 uiSPPAPos = 0;
            UInt32 uiSPPALength = 0;
            FileIOReadWrite fileWriteTemp = new FileIOReadWrite();

            try
            {
                // Get SPPA section position and length
                ret = getBrirerelOffsetLength(fileRead,fileInfo, ref uiSPPAPos, ref uiSPPALength);
                // A missing SPPA entry stops here, before a temp file is created, so updating
                // needs an existing section.
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("getBrirerelOffsetLength failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                LanveNorUtility.Log("before openWrite", false);
                ret = fileWriteTemp.openWrite(tempPath = fileInfo.FileName + "temp");
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("fileWriteTemp.openWrite file:" + tempPath + " failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Create same SPPA section
                ret = createSppaSection(fileWriteTemp, fileInfo);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("createSppaSection fileWriteTemp(" + tempPath + ") failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Size of the new section only; updateDirectorySectionSPPAAdditonal subtracts the
                // old length from it to get the net shift. The tail is taken from the old
                // section's end, so an old section at 50,000 with length 3,000 keeps bytes from
                // 53,000 on.
                long lAddedByteSize = fileWriteTemp.getFileSize();
                // Add SPPA section backword of file to temp file 
                ret = copySppaSectionBackWard(fileWriteTemp, fileRead, uiSPPAPos + uiSPPALength);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("copySppaSectionBackWard  dst:fileWriteTemp(" + tempPath + ") failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                ret = fileWriteTemp.seek(0);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("seek fileWriteTemp(" + tempPath + ")  to 0 failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                ret = fileRead.seek(uiSPPAPos);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("seek fileRead to pos(" + uiSPPAPos.ToString() + ") failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Overwrites from the old section's start; the file then ends at its old size plus
                // the new size minus the old length, so equal lengths leave the size unchanged.
                ret = copyFileReadWrite(fileWriteTemp, fileRead, fileWriteTemp.getFileSize());

                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("copyFileReadWrite (temp to org) copy size(" + fileWriteTemp.getFileSize().ToString() + ") failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // The old length is passed too, so the directory pointer and entries shift by the
                // net change rather than by the full new size.
                ret = updateDirectorySectionSPPAAdditonal(fileRead, lAddedByteSize, fileInfo, uiSPPAPos,uiSPPALength);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("updateDirectorySection AddedByteSize(" + lAddedByteSize.ToString() + ") failed retCode:" + ret.ToString(), false);
                    return ret;
                }
            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            finally
            {
                // Same cleanup as in writeBrirerelSection; on the normal path the returned code is
                // again the rewind result.
                fileWriteTemp.close();
                LanveNorUtility.Log("after close", false);
                System.IO.File.Delete(fileInfo.FileName + "temp");
                ret = fileRead.seek(0);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("fileRead.seek(0) in finally failed retCode:" + ret.ToString(), false);
                }
            }
            return ret;
        }




        /// <summary>
        /// Chooses the file offset where a new SPPA section goes. FOVi files reuse an existing SPPA
        /// entry's offset or fall back to the end of the last directory entry. Other files use the
        /// end of an IMA2 entry, the first for version 0x00040002 and the second otherwise, and
        /// return NOT_EXIST when that entry is missing.
        /// </summary>
        public EmReturn getSPPAPos(ImageFileInfo fileInfo, ref UInt32 uiSPPAPos)
        {
            // Counts IMA2 entries in list order, so "first" and "second" refer to position in the
            // entry list, not to file offset.
            int iScanImagaFileHeaderPosCount = 0;
            if (fileInfo.FileType == EmFileType.FOVi)
            {
                // case SD15-Dp file type of Dp file is FOVi directory has no IMA2,then check Directory entries.
                foreach (DirectorySectionEntry entry in fileInfo.Directory.entry)
                {
                    if (entry.Type == "SPPA")
                    {
                        uiSPPAPos = entry.Offset;
                        return EmReturn.OK;
                    }
                }
                // SPPA is not found in directory entry so that set position at last directory entry 
                uiSPPAPos = fileInfo.Directory.entry[fileInfo.Directory.entry.Count - 1].Offset + fileInfo.Directory.entry[fileInfo.Directory.entry.Count - 1].Length;
                return EmReturn.OK;
            }
            else
            {
                foreach (DirectorySectionEntry entry in fileInfo.Directory.entry)
                {
                    if (entry.Type == "IMA2")
                    {
                        iScanImagaFileHeaderPosCount++;

                        // case SD14/9 type SPPA insert pos after first entry
                        if (fileInfo.version == 0x00040002)
                        {
                            // For this version only the first IMA2 entry sets the position; later
                            // ones are skipped.
                            if (iScanImagaFileHeaderPosCount != 1)
                            {
                                continue;
                            }
                            uiSPPAPos = entry.Offset + entry.Length;
                            return EmReturn.OK;
                        }
                        else
                        {

                            // Other versions take the end of the second IMA2 entry; with only one,
                            // the loop finishes and NOT_EXIST is returned.
                            if (iScanImagaFileHeaderPosCount == 2)
                            {
                                uiSPPAPos = entry.Offset + entry.Length;
                                return EmReturn.OK;
                            }
                        }
                    }
                }
            }
            // Reached only from the non-FOVi branch, because the FOVi branch returns OK in both of
            // its cases.
            LanveNorUtility.Log("not found second IMA2 entry. return NOT_EXIST", false);
            return EmReturn.NOT_EXIST;
        }

        /// <summary>
        /// Writes the section header, then APD blocks 1, 2 and 3 in that order, starting at fRW's
        /// current position. The order matters because each block's next-block field is set to the
        /// position where the following call begins writing, and block 3 ends the chain with 0. Any
        /// failing step stops the sequence and its code is returned.
        /// </summary>
        private EmReturn createSppaSection(FileIOReadWrite fRW, ImageFileInfo fileInfo)
        {

            EmReturn ret = EmReturn.NG;

            try
            {
                ret = createSppaSectionHeader(fRW);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("createSppaSectionHeader failed retCode:" + ret.ToString(), false);
                    return ret;                
                }

                for (int i=1;i<=3;i++)
                {
                    ret = createSppaSectionData(fRW,i,fileInfo);
                    if (ret != EmReturn.OK)
                    {
                        LanveNorUtility.Log("createSppaSectionData(" + i.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);                    
                        return ret;
                    }
                }
               
            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Writes the header in order: the ID "SECs", the section version, the type value 1, and
        /// two preferred-APD names, both "APD1", one for color and one for mono. The byte widths of
        /// the version and type come from the writeValue overloads for those property types.
        /// </summary>
        private EmReturn createSppaSectionHeader(FileIOReadWrite fRW)
        {
            EmReturn ret = EmReturn.NG;
            try
            {
                // SECs
                SPPASection sppa = new SPPASection();
                sppa.SectionId = "SECs";
                // ASCII encoding turns each four-character name into exactly four bytes.
                byte[] secArray = System.Text.Encoding.ASCII.GetBytes(sppa.SectionId);
                ret = fRW.writeBytes(secArray);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeBytes secID(" + sppa.SectionId + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Version
                sppa.SectionVersion = 0x00100000;
                ret = fRW.writeValue(sppa.SectionVersion);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeBytes SectionVersion(" + sppa.SectionVersion.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                //Type
                sppa.Type = 1;
                ret = fRW.writeValue(sppa.Type);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeBytes SPPA.Type(" + sppa.Type.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                //PrimaryAPD - COLOR
                sppa.PrimaryAPD_COLOR = "APD1";
                byte[] primaryAPD = System.Text.Encoding.ASCII.GetBytes(sppa.PrimaryAPD_COLOR);
                ret = fRW.writeBytes(primaryAPD);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeBytes SPPA.PrimaryAPD_COLOR(" + sppa.PrimaryAPD_COLOR + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                //PrimaryAPD -MONO
                sppa.PrimaryAPD_MONO = "APD1";
                primaryAPD = System.Text.Encoding.ASCII.GetBytes(sppa.PrimaryAPD_MONO);
                ret = fRW.writeBytes(primaryAPD);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeBytes SPPA.PrimaryAPD_MONO(" + sppa.PrimaryAPD_MONO + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Writes one APD block at fRW's current position: the name "APD" plus iNum, the entry
        /// count, 63 entries of 12 bytes, and a next-block offset. Afterwards fRW is left at the
        /// block's end as setField last moved it.
        /// </summary>
        private EmReturn createSppaSectionData(FileIOReadWrite fRW, int iNum,ImageFileInfo fileInfo)
        {
            EmReturn ret = EmReturn.NG;
            try
            {

                ret = fRW.writeBytes(System.Text.Encoding.ASCII.GetBytes("APD" + iNum.ToString()));
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeBytes APD(" + iNum.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                SPPASectionEntry entry = new SPPASectionEntry();
                // This count also sizes the placeholder table and the loop, so it must equal the
                // length of m_FieldTypeArray.
                entry.Count = 63;
                ret = fRW.writeValue(entry.Count);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeValue SPPAEntry.Count(" + entry.Count.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Remembered so the loop can return to the start of the entry table after the
                // placeholders are written.
                long lPosBeforeEntry = fRW.getPresentPosition();

                // Zeros reserve the table, 63 × 12 = 756 bytes, so the next-block field and the
                // end-of-table position are fixed before any entry is filled in.
                byte[] entryBlock = new byte[entry.Count * 12];
                ret = fRW.writeBytes(entryBlock);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeBytes entryBlock(" + entryBlock.Length.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Position of the next-block field, patched at the end once the following block's
                // start is known.
                long lNextIFD_OFFSET = fRW.getPresentPosition();

                ret = fRW.writeValue(0);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeValue NextIFD_OFFSET to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Starts as the position just past the next-block field. setField takes it by
                // reference, so after the loop it holds whatever end position the calls have left.
                long lAfterSPPA_OFFSET = fRW.getPresentPosition();

                ret = fRW.seek(lPosBeforeEntry);

                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("seek PosBeforeEntry(" + lPosBeforeEntry.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                FileIOIFD fIOIFD = new FileIOIFD();
                ushort index = 1;
                byte[] temp = new byte[12];
                uint count = 1;
                // One iteration per 12-byte slot, so index runs from 1 through 63 and
                // m_FieldTypeArray[index - 1] gives the type for tag index.
                for (int i = 0; i < entryBlock.Length; i += temp.Length)
                {
                    // Non-SRATIONAL tags get 255 and SRATIONAL tags get the fixed 64-bit value
                    // below, unless tag 31 or 62 replaces it.
                    object value = 255;
                    if (m_FieldTypeArray[index - 1] == EmFieldType.SRATIONAL)
                    {
                        value = 42949672960;
                        
                    }

                    // Tag 31, a SHORT, is written with 4 values, and tag 62, an SSHORT, with 120
                    // values backed by a 240-byte zero array, two bytes per value; all other tags
                    // use count 1.
                    if (index == 31)
                    {
                        count = 4;
                        value = 1017836811688345600;
                    }
                    else if (index == 62)
                    {
                        count = 120;
                        value = new byte[2 * count];
                    }
                    else
                    {
                        count = 1;
                        
                    }

                    // The loop never seeks between calls, so it depends on each setField call
                    // leaving fRW at the start of the next 12-byte slot.
                    ret = fIOIFD.setField(fRW, 0, 2, index, m_FieldTypeArray[index - 1], count, value, 0, ref lAfterSPPA_OFFSET);

                    if (ret != EmReturn.OK)
                    {
                        LanveNorUtility.Log("setField Tag(" + index.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                        return ret;
                    }        
                    
                    index++;
                }
                // Back to the next-block field reserved after the table.
                ret = fRW.seek(lNextIFD_OFFSET);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("seek NextIFD_OFFSET(" + lNextIFD_OFFSET.ToString() + ") in dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Block 3 ends the chain with 0; blocks 1 and 2 point to lAfterSPPA_OFFSET, where
                // the next block starts after the final seek. When fRW is the temp file that
                // createSppaSection fills from its start, these offsets count from the section's
                // first byte.
                if (iNum >= 3)
                {
                    ret = fRW.writeValue(0);
                    // Write 0 at SPPA_SECTION_APD3
                    if (ret != EmReturn.OK)
                    {
                        LanveNorUtility.Log("writeValue SPPA_SECTION_APD" + ret.ToString(), false);
                        return ret;
                    }
                }
                else
                {
                    ret = fRW.writeValue((UInt32)lAfterSPPA_OFFSET);
                    if (ret != EmReturn.OK)
                    {
                        LanveNorUtility.Log("writeValue AfterSPPA_OFFSET(" + lAfterSPPA_OFFSET.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                        return ret;
                    }
                }

                // Leaves fRW at the block's end, so the next block or the tail copy continues from
                // there.
                ret = fRW.seek(lAfterSPPA_OFFSET);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("seek AfterSPPA_OFFSET(" + lAfterSPPA_OFFSET.ToString() + ") to dstFile failed retCode:" + ret.ToString(), false);
                    return ret;
                }
            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Appends fOrg's bytes from uiBackwardPos to end of file at fRW's current position. A
        /// position of 0 skips the copy and returns NG. A position equal to the file size also
        /// returns NG, because copyFileReadWrite reports NG when it performs no read.
        /// </summary>
        private EmReturn copySppaSectionBackWard(FileIOReadWrite fRW, FileIOReadWrite fOrg, UInt32 uiBackwardPos)
        {
            EmReturn ret = EmReturn.NG;
            try
            {
                if (uiBackwardPos != 0)
                {
                    ret = fOrg.seek(uiBackwardPos);
                    if (ret != EmReturn.OK)
                    {
                        LanveNorUtility.Log("seek  uiBackwardPos(" + uiBackwardPos.ToString() + ") in srcFile failed retCode:" + ret.ToString(), false);
                        return ret;
                    }

                    // Remaining length: a 200,000-byte file and a position of 53,000 copy 147,000
                    // bytes.
                    ret = copyFileReadWrite(fOrg, fRW, fOrg.getFileSize() - uiBackwardPos);
                    if (ret != EmReturn.OK)
                    {
                        LanveNorUtility.Log("copyFileReadWrite failed retCode:" + ret.ToString(), false);
                        return ret;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Copies uiCopySize bytes from fSrc's current position to fDst's current position in
        /// chunks of at most 1,048,576 bytes. For example, 2,500,000 bytes take two full chunks and
        /// then one read of 402,848 bytes. The first failed read or write stops the loop and its
        /// code is returned, and a size of 0 never enters the loop and returns NG.
        /// </summary>
        private EmReturn copyFileReadWrite(FileIOReadWrite fSrc, FileIOReadWrite fDst, UInt32 uiCopySize)
        {

            
            EmReturn ret = EmReturn.NG;            
            byte[] array = new byte[1048576];

            try
            {
                for (uint i = 0; i < uiCopySize; )
                {

                    // Strictly greater, so a remainder of exactly 1,048,576 bytes goes through the
                    // final-chunk branch, which ends the loop.
                    if (((uiCopySize - i)) > array.Length)
                    {

                        ret = fSrc.readBytes(ref array);
                        if (ret != EmReturn.OK)
                        {                            
                            LanveNorUtility.Log("readBytes " + array.Length.ToString() + "bytes from srcFile failed retCode:" + ret.ToString(), false);                
                            break;
                        }
                        else
                        {
                            ret = fDst.writeBytes(array);
                            if (ret != EmReturn.OK)
                            {
                                LanveNorUtility.Log("writeBytes " + array.Length.ToString() + "bytes to dstFile failed retCode:" + ret.ToString(), false);                                                            
                                break;
                            }
                            else
                            {
                                i += (uint)array.Length;
                            }

                        }
                    }
                    else
                    {

                        // Exact-size buffer, so the last read asks for no more than the remaining
                        // count.
                        byte[] remainArray = new byte[uiCopySize - i]; 
                        ret = fSrc.readBytes(ref remainArray);
                        if (ret != EmReturn.OK)
                        {                            
                            LanveNorUtility.Log("readBytes remainArray " + remainArray.Length.ToString() + "bytes from srcFile failed retCode:" + ret.ToString(), false);                                                        
                            array = null;
                            remainArray = null;
                            break;
                        }
                        else
                        {
                            ret = fDst.writeBytes(remainArray);
                            if (ret != EmReturn.OK)
                            {
                                LanveNorUtility.Log("writeBytes remainArray " + remainArray.Length.ToString() + "bytes to dstFile failed retCode:" + ret.ToString(), false);                                                        
                                array = null;
                                remainArray = null;
                                break;
                            }
                            else
                            {
                                i += (uint)remainArray.Length;
                            }
                            
                        }
                        remainArray = null;
                    }
                }
                array = null;
            }
            catch (System.Exception ex)
            {       
                array = null;
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);

                throw ex;
            }
            
            return ret;
        }

        
        /// <summary>
        /// Patches the directory after an insertion. The file's last four bytes hold the directory
        /// position, which moves forward by lAddedByteSize. The insertion position, the size and
        /// the type "SPPA" are then passed to writeDirectorySection.
        /// </summary>
        private EmReturn updateDirectorySection(FileIOReadWrite fOrg, Int64 lAddedByteSize, ImageFileInfo fileInfo, UInt32 uiUpperPos)
        {
            EmReturn ret = EmReturn.NG;
            try
            {
                byte[] array = new byte[4];
                // Read from the end of the grown file, where the tail copy moved the original last
                // four bytes.
                ret = fOrg.readBytes((long)(fOrg.getFileSize() - 4), ref array);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("readBytes directoryPos failed retCode:" + ret.ToString(), false);                
                    return ret;
                }

                // Example: a stored 150,000 with a 3,000-byte section becomes 153,000; the shift
                // is correct only when the directory lies after the insertion point, since only
                // bytes after it moved.
                UInt32 newDirectoryPos = BitConverter.ToUInt32(array, 0) + (UInt32)lAddedByteSize;

                ret = fOrg.writeValue(fOrg.getFileSize() - 4, newDirectoryPos);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeValue newDirectoryPos failed retCode:" + ret.ToString(), false);                
                    return ret;
                }

                FileIODirectorySection fIODirSection = new FileIODirectorySection();
                DirectorySection directorySection = new DirectorySection();



                ret = fIODirSection.writeDirectorySection(fOrg,fileInfo ,uiUpperPos, (UInt32)lAddedByteSize, "SPPA");
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeDirectorySection SPPA failed retCode:" + ret.ToString(), false);                
                    return ret;
                }

            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Same patch as updateDirectorySection, for a replacement: the directory position moves by
        /// the new size minus the old length, and both sizes are passed to
        /// FileIODirectorySection.updateDirectorySection.
        /// </summary>
        private EmReturn updateDirectorySectionSPPAAdditonal(FileIOReadWrite fOrg, Int64 lAddedByteSize, ImageFileInfo fileInfo, UInt32 uiUpperPos, UInt32 uiUpperLength)
        {
            EmReturn ret = EmReturn.NG;
            try
            {
                byte[] array = new byte[4];
                ret = fOrg.readBytes((long)(fOrg.getFileSize() - 4), ref array);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("readBytes directoryPos failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                // Unsigned arithmetic that, in the default unchecked context, still gives the
                // right result when the section shrinks. Example: position 0x20000, new size
                // 0x1000, old length 0x1400: 0x1000 - 0x1400 wraps to 0xFFFFFC00, and adding
                // 0x20000 wraps to 0x1FC00, 0x400 lower.
                UInt32 newDirectoryPos = BitConverter.ToUInt32(array, 0) + ((UInt32)lAddedByteSize - uiUpperLength);

                ret = fOrg.writeValue(fOrg.getFileSize() - 4, newDirectoryPos);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeValue newDirectoryPos failed retCode:" + ret.ToString(), false);
                    return ret;
                }

                FileIODirectorySection fIODirSection = new FileIODirectorySection();
                DirectorySection directorySection = new DirectorySection();

                ret = fIODirSection.updateDirectorySection(fOrg, fileInfo, uiUpperPos, (UInt32)lAddedByteSize, "SPPA", uiUpperLength);
                if (ret != EmReturn.OK)
                {
                    LanveNorUtility.Log("writeDirectorySection SPPA failed retCode:" + ret.ToString(), false);
                    return ret;
                }

            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Records the selected APD group by overwriting four ASCII bytes inside the existing SPPA
        /// section of the file named by imageFileInfo, opening and closing the file itself. The
        /// name goes 12 bytes past the section start in color mode and 16 in any other mode. With
        /// four-byte version and type fields, those are where createSppaSectionHeader writes its
        /// color and mono APD names.
        /// </summary>
        public EmReturn setLastSection(ImageFileInfo imageFileInfo,E_SPPA_SELECT_GROUP eNum,EProcessMode eMode) {
            UInt32 uiSPPAOffset = 0;
            EmReturn emRet = EmReturn.OK;
            FileIOReadWrite fioUpdate = new FileIOReadWrite();

            try
            {
                // Get SPPA offset from imageFileInfo
                foreach (DirectorySectionEntry entry in imageFileInfo.Directory.entry)
                {
                    // The first SPPA entry is used; the offset stays 0 when there is none.
                    if (entry.Type.CompareTo("SPPA") == 0)
                    {
                        uiSPPAOffset = entry.Offset;
                        break;
                    }
                }

                // An offset of 0 is treated as no SPPA entry, so NG is returned before the file is
                // opened.
                if (uiSPPAOffset <= 0)
                {
                    LanveNorUtility.Log("imageFileInfo.Directory.entry do not have SPPA section",false);
                    return EmReturn.NG;     // Not have SPPA information
                }

                LanveNorUtility.Log("before openUpdate", false);
                emRet = fioUpdate.openUpdate(imageFileInfo.FileName);
                if (emRet != EmReturn.OK)
                {
                    LanveNorUtility.Log("fioUpdate.openUpdate failed retCode:" + emRet.ToString(), false);                    
                    return emRet;
                }

                // 4 <= BRIREREL_Version_Number
                if (eMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    uiSPPAOffset += 12;   // 4 bytes "SPPA" ID 4 bytes version , 4 bytes number of Prefered APD(SPPA IFD)
                }
                else
                {
                    uiSPPAOffset += 16;   // 4 bytes "SPPA" ID 4 bytes version , 4bytes BRIREREL_Data_Length , 4 bytes number of Prefered APD(SPPA IFD)
                }

                emRet = fioUpdate.seek(uiSPPAOffset);
                if (emRet != EmReturn.OK) { 
                    LanveNorUtility.Log("fioUpdate.seek failed retCode:" + emRet.ToString(), false);                    
                    return emRet; 
                }

                // 4<= APD on the offset 12
                byte[] temp = System.Text.Encoding.ASCII.GetBytes("APD1");
                // GROUP_2 and GROUP_3 map to "APD2" and "APD3"; GROUP_1 and any other value keep
                // "APD1".
                switch (eNum)
                {
                    case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
                        temp = System.Text.Encoding.ASCII.GetBytes("APD2");
                        break;
                    case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
                        temp = System.Text.Encoding.ASCII.GetBytes("APD3");
                        break;
                    default:
                        break;
                }

                emRet = fioUpdate.writeBytes(temp);
                if (emRet != EmReturn.OK)
                {
                    LanveNorUtility.Log("fioUpdate.writeBytes failed retCode:" + emRet.ToString(), false);                    
                    return emRet;
                }

                fioUpdate.close();
                LanveNorUtility.Log("after close", false);
            }
            catch (System.Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            finally
            {
                // Runs on every path, so the early returns after openUpdate also close the file.
                fioUpdate.close();
            }
            return emRet;
        }
        

        /// <summary>
        /// Reads back the name setLastSection writes, using the same offset rule, and maps it to
        /// E_SPPA_SELECT_GROUP. Every failure other than an exception yields E_SPPA_GROUP_1: no
        /// SPPA entry, a failed open, seek or read, or bytes other than "APD2" or "APD3".
        /// </summary>
        public E_SPPA_SELECT_GROUP getLastSection(ImageFileInfo imageFileInfo,EProcessMode eMode)
        {
            UInt32 uiSPPAOffset = 0;
            EmReturn emRet = EmReturn.OK;
            E_SPPA_SELECT_GROUP eNum = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
            FileIOReadWrite fioUpdate = new FileIOReadWrite();

            try
            {
                // Get SPPA offset from imageFileInfo
                foreach (DirectorySectionEntry entry in imageFileInfo.Directory.entry)
                {
                    if (entry.Type.CompareTo("SPPA") == 0)
                    {
                        uiSPPAOffset = entry.Offset;
                        break;
                    }
                }

                if (uiSPPAOffset <= 0) { 
                    return eNum; 
                }     // Not have SPPA information

                // Opened by name and separate from any FileIOReadWrite the caller holds, so the
                // caller's position is not disturbed.
                emRet = fioUpdate.openRead(imageFileInfo.FileName);
                if (emRet != EmReturn.OK) {
                    LanveNorUtility.Log("openRead failed retCode:" + emRet.ToString() + " So return E_SPPA_GROUP_1 ", false);                    
                    return eNum; 
                }

                // 4 <= BRIREREL_Version_Number
                if (eMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    uiSPPAOffset += 12;   // 4 bytes "SPPA" ID 4 bytes version , 4 bytes (number of Prefered APD(SPPA IFD))
                }
                else
                {
                    uiSPPAOffset += 16;   // 4 bytes "SPPA" ID 4 bytes version , 4bytes BRIREREL_Data_Length , 4 bytes (number of Prefered APD(SPPA IFD))
                }

                emRet = fioUpdate.seek(uiSPPAOffset);
                if (emRet != EmReturn.OK) { 
                    LanveNorUtility.Log("seek failed retCode:" + emRet.ToString() + " So return E_SPPA_GROUP_1 ", false);                    
                    return eNum; 
                }

                // 4<= APD on the offset 12
                byte[] array = new byte[4];
                
                emRet = fioUpdate.readBytes(ref array);
                if (emRet != EmReturn.OK)
                {
                    LanveNorUtility.Log("fioUpdate.readBytes failed retCode:" + emRet.ToString(), false);                    
                    return eNum;
                }

                // Only an exact "APD3" or "APD2" changes the result; "APD1" and any other bytes
                // fall through to the GROUP_1 default.
                String temp = System.Text.Encoding.ASCII.GetString(array);
                switch (temp)
                {
                    case ("APD3"):
                        eNum = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3;
                        break;
                    case "APD2":
                        eNum = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2;
                        break;
                    default:
                        break;
                }
                
           }
            catch(System.Exception ex){
                LanveNorUtility.Log("--Exception--:" + ex.Message, false);
                throw ex;
            }
            finally
            {
                // Closes on every path, including the early returns after a failed open, seek or
                // read.
                fioUpdate.close();
            }
            return eNum;
        }
    }
}
