/*
 * Models a section directory and reads and rewrites it inside a file through FileIOReadWrite. The
 * directory is an ID, a version, an entry count and a list of (offset, length, four-character
 * type) entries. Reading starts from the 4-byte pointer at the end of the file or frame, checks
 * the "SECd" header and the bounds, then fills a DirectorySection by reading forward. The insert
 * and update paths reread the whole-file directory, adjust entry offsets and lengths for an
 * inserted or resized section, and rewrite it at the current pointer. They then copy the result
 * into ImageFileInfo.Directory. The find and count helpers on DirectorySection look at entries of
 * type IMA2 or IMAG in list order.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LanveNor.Manager.FileIOManager
{
    #region DirectorySection構造体の定義
    [Serializable]
    public class DirectorySection
    {
        private string m_sectionId;     // DirectorySectionのID
        private uint m_sectionVersion;  // DirectorySectionのバージョン
        /// <summary>
        /// Set from the header count on read and recomputed from the list only by
        /// writeDirectorySection; the setter and updateDirectorySection do not keep it in step with
        /// m_entry.Count.
        /// </summary>
        private uint m_entriesNumber;   // Entryの数
        private List<DirectorySectionEntry> m_entry = new List<DirectorySectionEntry>();    // DirectorySectionの配列

        public string SectionId
        {
            get { return m_sectionId; }
            set { m_sectionId = value; }
        }

        public uint SectionVersion
        {
            get { return m_sectionVersion; }
            set { m_sectionVersion = value; }
        }

        public uint EntriesNumber
        {
            get { return m_entriesNumber; }
            set { m_entriesNumber = value; }
        }

        public List<DirectorySectionEntry> entry
        {
            get { return m_entry; }
        }

        /// <summary>
        /// True once a third IMA2/IMAG entry is reached, since imgCnt counts from 0 and 2 means the
        /// third; e.g. types IMA2, other, IMAG, IMA2 return true at the last entry, and fewer than
        /// three image entries return false.
        /// </summary>
        public bool findImage3()
        {
            int imgCnt = 0;
            foreach (var section in this.m_entry)
            {
                if (section.Type == "IMA2" || section.Type == "IMAG")
                {
                    if (2 == imgCnt)
                    {
                        return true;
                    }
                    imgCnt++;
                }
            }
            return false;
        }
        /// <summary>
        /// Looks for the fourth image entry like findImage3 does for the third, but also requires
        /// its Length to be non-zero; a zero-length fourth image returns false at once without
        /// scanning further.
        /// </summary>
        public bool findImage4()
        {
            int imgCnt = 0;
            foreach (var section in this.m_entry)
            {
                if (section.Type == "IMA2" || section.Type == "IMAG")
                {
                    if (3 == imgCnt)
                    {
                        if (0 != section.Length)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    imgCnt++;
                }
            }
            return false;
        }
        /// <summary>
        /// True if any IMA2 or IMAG entry exists, because the first match already has imgCnt 0.
        /// </summary>
        public bool findImage3X3i()
        {
            int imgCnt = 0;
            foreach (var section in this.m_entry)
            {
                if (section.Type == "IMA2" || section.Type == "IMAG")
                {
                    if (0 == imgCnt)
                    {
                        return true;
                    }
                    imgCnt++;
                }
            }
            return false;
        }

        /// <summary>
        /// True when at least two image entries exist, the second one being found at imgCnt 1.
        /// </summary>
        public bool findImage4X3i()
        {
            int imgCnt = 0;
            foreach (var section in this.m_entry)
            {
                if (section.Type == "IMA2" || section.Type == "IMAG")
                {
                    if (1 == imgCnt)
                    {
                        return true;
                    }
                    imgCnt++;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts IMAG entries as well as IMA2 entries.
        /// </summary>
        public int countIma2()
        {
            int imgCnt = 0;
            foreach (var section in this.m_entry)
            {
                if (section.Type == "IMA2" || section.Type == "IMAG")
                {
                    imgCnt++;
                }
            }
            return imgCnt;
        }

        /// <summary>
        /// Returns the 1-based position of the first IMA2 entry, e.g. two other entries followed by
        /// IMA2 give 3. An IMAG entry seen first gives -1. With neither type present, the loop runs
        /// out and returns the total entry count, which is 0 for an empty list.
        /// </summary>
        public int findFirstIMA2()
        {
            int imgCnt = 0;
            foreach (var section in this.m_entry)
            {
                imgCnt++;
                if (section.Type == "IMAG")
                {
                    return -1;
                }
                if (section.Type == "IMA2")
                {
                    break;
                }
            }
            return imgCnt;
        }

    }
    #endregion

    #region DirectorySectionEntry構造体の定義
    [Serializable]
    public class DirectorySectionEntry
    {
        private uint m_offset;
        private uint m_length;
        private string m_type;

        public uint Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public uint Length
        {
            get { return m_length; }
            set { m_length = value; }
        }

        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
    }
    #endregion

    #region DirectorySection入出力
    /// <summary>
    /// ディレクトリセクション入出力クラス
    /// ディレクトリはファイル（X3I内のフレームではそのセクション）の末尾4バイトが指す位置にあり、
    /// "SECd"、バージョン、エントリ数、エントリ数分の(オフセット, 長さ, タイプ4文字)で構成される。
    /// オフセットはファイル（フレーム）先頭からの位置。
    /// </summary>
    public class FileIODirectorySection
    {
        /// <summary>
        /// The header is the ID, the version and the entry count, three 4-byte fields; each entry
        /// is an offset, a length and four type bytes, also 12 bytes.
        /// </summary>
        private const uint HEADER_SIZE = 12;
        private const uint ENTRY_SIZE = 12;

        /// <summary>
        /// ファイル全体のディレクトリを読み込む
        /// </summary>
        public EmReturn readDirectorySection(FileIOReadWrite fileRead, DirectorySection directory)
        {
            // Treats the whole file as one frame starting at 0, so entry offsets are file
            // positions.
            return readDirectorySection(fileRead, directory, 0, fileRead.getFileSize());
        }

        /// <summary>
        /// ファイル先頭から長さlengthの範囲のディレクトリを読み込む
        /// </summary>
        public EmReturn readDirectorySection(FileIOReadWrite fileRead, DirectorySection directory, uint length)
        {
            return readDirectorySection(fileRead, directory, 0, length);
        }

        /// <summary>
        /// offsetから長さlengthの範囲（X3I内のフレーム）のディレクトリを読み込む
        /// </summary>
        public EmReturn readDirectorySection(FileIOReadWrite fileRead, DirectorySection directory, uint offset, uint length)
        {
            // 16 bytes is the smallest frame that can hold a header plus the trailing 4-byte
            // pointer; this check also keeps length - HEADER_SIZE - 4 below from wrapping around
            // as uint.
            if (length < HEADER_SIZE + 4)
            {
                return EmReturn.FILE_SIZE_ORVER;
            }
            uint pointer = 0;
            // The last 4 bytes of the frame hold the directory position relative to the frame
            // start.
            EmReturn ret = fileRead.readValue((long)offset + length - 4, ref pointer);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // Rejects a pointer where the 12-byte header would not fit before the trailing
            // pointer; e.g. length 100 allows a pointer of at most 84.
            if (pointer > length - HEADER_SIZE - 4)
            {
                return EmReturn.FILE_SIZE_ORVER;
            }

            byte[] id = new byte[4];
            ret = fileRead.readBytes((long)offset + pointer, ref id);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            uint version = 0;
            uint count = 0;
            // Version and count are read in sequence after the ID, matching the header layout;
            // only the status of the count read is checked.
            fileRead.readValue(ref version);
            ret = fileRead.readValue(ref count);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // The sum is computed in ulong so a huge count cannot wrap; e.g. with length 1000 and
            // pointer 900, count 7 needs 996 bytes and passes, while count 8 needs 1008 and
            // returns NG.
            if (Encoding.ASCII.GetString(id) != "SECd" || (ulong)pointer + HEADER_SIZE + (ulong)count * ENTRY_SIZE > length)
            {
                return EmReturn.NG;
            }

            // Header fields are set before the entries are read, so a failure inside the loop
            // returns with the header filled and only the entries read so far in the list.
            directory.SectionId = "SECd";
            directory.SectionVersion = version;
            directory.EntriesNumber = count;
            directory.entry.Clear();
            for (uint i = 0; i < count; i++)
            {
                DirectorySectionEntry entry = new DirectorySectionEntry();
                uint value = 0;
                fileRead.readValue(ref value);
                entry.Offset = value;
                ret = fileRead.readValue(ref value);
                entry.Length = value;
                byte[] type = new byte[4];
                // The status of the offset read is not checked; the status of the length read
                // decides whether the type bytes are read.
                if (ret == EmReturn.OK)
                {
                    ret = fileRead.readBytes(ref type);
                }
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                // The type is kept as the raw four ASCII characters, which the IMA2/IMAG
                // comparisons in DirectorySection must match exactly.
                entry.Type = Encoding.ASCII.GetString(type);
                directory.entry.Add(entry);
            }
            return EmReturn.OK;
        }

        /// <summary>
        /// X3Iファイルのディレクトリを読み込む（形式はX3Fと同じ）
        /// </summary>
        public EmReturn readX3IDirectorySection(FileIOReadWrite fileRead, DirectorySection directory)
        {
            return readDirectorySection(fileRead, directory);
        }

        /// <summary>
        /// pos位置にsizeバイトのセクションが挿入された後のディレクトリを書く。
        /// 末尾4バイトは挿入後のディレクトリ位置を指していること。pos以降のエントリをsizeずらし、
        /// 挿入したセクションのエントリを加えたディレクトリをその位置に書き直す（12バイト伸びる）。
        /// </summary>
        public EmReturn writeDirectorySection(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, uint pos, uint size, string type)
        {
            DirectorySection directory = new DirectorySection();
            EmReturn ret = readDirectorySection(fileUpdate, directory);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            uint pointer = 0;
            // Rereads the trailing pointer to know where to write; its status goes unchecked
            // because readDirectorySection has just read the same four bytes successfully.
            fileUpdate.readValue(fileUpdate.getFileSize() - 4, ref pointer);

            // Example: offsets 0x10, 0x200, 0x400 with pos 0x200 and size 0x80 become 0x10, 0x280,
            // 0x480. insertIdx becomes 1, and the new entry (0x200, 0x80) goes between the first
            // two. If no offset is at or past pos, the entry is appended.
            int insertIdx = directory.entry.Count;
            for (int i = 0; i < directory.entry.Count; i++)
            {
                if (directory.entry[i].Offset >= pos)
                {
                    directory.entry[i].Offset += size;
                    insertIdx = Math.Min(insertIdx, i);
                }
            }
            DirectorySectionEntry added = new DirectorySectionEntry();
            added.Offset = pos;
            added.Length = size;
            added.Type = type;
            directory.entry.Insert(insertIdx, added);
            // The count has to follow the list because writeDirectory writes EntriesNumber as
            // given, and the next read uses it to size the entry table.
            directory.EntriesNumber = (uint)directory.entry.Count;

            // The directory is written back at the same pointer with one more entry, so it ends 12
            // bytes later, and the trailing pointer follows it.
            return writeDirectory(fileUpdate, fileInfo, directory, pointer);
        }

        /// <summary>
        /// pos位置のセクション（長さoldSize）がsizeバイトに置き換わった後のディレクトリを書く。
        /// 末尾4バイトは置き換え後のディレクトリ位置を指していること。
        /// </summary>
        public EmReturn updateDirectorySection(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, uint pos, uint size, string type, uint oldSize)
        {
            DirectorySection directory = new DirectorySection();
            EmReturn ret = readDirectorySection(fileUpdate, directory);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            uint pointer = 0;
            fileUpdate.readValue(fileUpdate.getFileSize() - 4, ref pointer);

            foreach (DirectorySectionEntry entry in directory.entry)
            {
                // The replaced section is matched by both offset and type; an entry at pos with a
                // different type is neither resized nor shifted, since only offsets strictly
                // greater than pos move.
                if (entry.Offset == pos && entry.Type == type)
                {
                    entry.Length = size;
                }
                else if (entry.Offset > pos)
                {
                    // Shifts later sections by the size difference, e.g. offset 0x500 with oldSize
                    // 0x180 and size 0x100 becomes 0x480; EntriesNumber stays the same because no
                    // entry is added.
                    entry.Offset = entry.Offset + size - oldSize;
                }
            }
            return writeDirectory(fileUpdate, fileInfo, directory, pointer);
        }

        /// <summary>
        /// ディレクトリをpointerの位置に書き、末尾にその位置を書いて、読み込み済みの情報も合わせる
        /// </summary>
        private EmReturn writeDirectory(FileIOReadWrite fileUpdate, ImageFileInfo fileInfo, DirectorySection directory, uint pointer)
        {
            // The ID write positions the stream at pointer and every later write continues from
            // there; only the status of the final pointer write is checked.
            EmReturn ret = fileUpdate.writeBytes(pointer, Encoding.ASCII.GetBytes(directory.SectionId));
            fileUpdate.writeValue(directory.SectionVersion);
            fileUpdate.writeValue(directory.EntriesNumber);
            foreach (DirectorySectionEntry entry in directory.entry)
            {
                fileUpdate.writeValue(entry.Offset);
                fileUpdate.writeValue(entry.Length);
                fileUpdate.writeBytes(Encoding.ASCII.GetBytes(entry.Type));
            }
            // The trailing pointer is written right after the last entry, and readDirectorySection
            // looks for it in the last 4 bytes of the file.
            ret = fileUpdate.writeValue(pointer);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            // The cached info is updated only after the final write reports OK; AddRange copies
            // references, so fileInfo.Directory shares the entry objects with the local directory.
            fileInfo.Directory.SectionId = directory.SectionId;
            fileInfo.Directory.SectionVersion = directory.SectionVersion;
            fileInfo.Directory.EntriesNumber = directory.EntriesNumber;
            fileInfo.Directory.entry.Clear();
            fileInfo.Directory.entry.AddRange(directory.entry);
            return EmReturn.OK;
        }
    }
    #endregion
}
