/*
 * Parses a PROP section at a given file offset into a PropertySection, an array of entries holding
 * a name, a value and the value's file position. The header DWORDs are read first, then the offset
 * table, then the whole UTF-16 character block. Each table pair is turned into two NUL-terminated
 * strings cut from that block by getString. Numbers follow the byte order the reader already has;
 * nothing here sets it.
 */
using System;
using System.Text;

namespace LanveNor.Manager.FileIOManager
{
    #region PropertySection構造体の定義
    /// <summary>
    /// PROPセクション（カメラが記録した名前と値の文字列の組）
    /// </summary>
    [Serializable]
    public class PropertySection
    {
        /// <summary>
        /// Starts as an empty array, so entry is not null before any section is read.
        /// </summary>
        private PropertySectionEntry[] m_entry = new PropertySectionEntry[0];

        public PropertySectionEntry[] entry
        {
            get { return m_entry; }
            set { m_entry = value; }
        }
    }

    /// <summary>
    /// PROPセクションのエントリ
    /// </summary>
    [Serializable]
    public class PropertySectionEntry
    {
        /// <summary>
        /// プロパティ名
        /// </summary>
        public string propName { get; set; }

        /// <summary>
        /// プロパティ値
        /// </summary>
        public string propValue { get; set; }

        /// <summary>
        /// 値の文字列のファイル先頭からの位置
        /// </summary>
        public uint offsetValue { get; set; }
    }
    #endregion

    /// <summary>
    /// PROPセクション読み込みクラス
    /// 構成: "SECp"、バージョン、エントリ数、文字形式(0:UTF-16)、予約、文字データ長(文字数)、
    /// エントリ数分の(名前の位置, 値の位置)、文字データ。位置は文字データ先頭からの文字数で、
    /// 各文字列はNUL終端。
    /// </summary>
    public class FileIOPropertySection
    {
        /// <summary>
        /// Six DWORDs: identifier, version, entry count, character format, reserved and character
        /// length.
        /// </summary>
        private const int HEADER_SIZE = 24;

        public EmReturn readPropertySection(FileIOReadWrite fileRead, uint offset, PropertySection property)
        {
            byte[] id = new byte[4];
            // This call seeks to offset, and every later read continues in sequence from there.
            EmReturn ret = fileRead.readBytes(offset, ref id);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            if (Encoding.ASCII.GetString(id) != "SECp")
            {
                return EmReturn.NG;
            }

            uint version = 0;
            uint entryNum = 0;
            uint charFormat = 0;
            uint reserved = 0;
            uint charLength = 0;
            fileRead.readValue(ref version);
            fileRead.readValue(ref entryNum);
            fileRead.readValue(ref charFormat);
            fileRead.readValue(ref reserved);
            ret = fileRead.readValue(ref charLength);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // Only format 0 (UTF-16) is decoded; other formats return NOT_SUPPORT and leave
            // property unchanged.
            if (charFormat != 0)
            {
                return EmReturn.NOT_SUPPORT;
            }

            // Two DWORDs per entry, the name position and then the value position; e.g. 3 entries
            // take 24 bytes.
            byte[] table = new byte[entryNum * 8];
            ret = fileRead.readBytes(ref table);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // charLength counts characters, so the block is twice that many bytes.
            byte[] chars = new byte[charLength * 2];
            ret = fileRead.readBytes(ref chars);
            if (ret != EmReturn.OK)
            {
                return ret;
            }

            // Absolute file position of the character block; e.g. a section at 1000 with 2 entries
            // has a 16-byte table, so the characters start at 1040.
            long charStart = offset + HEADER_SIZE + table.Length;
            Encoding encoding = (fileRead.byteOrder == EmByteOrder.LITTLE_ENDIAN) ? Encoding.Unicode : Encoding.BigEndianUnicode;
            PropertySectionEntry[] entries = new PropertySectionEntry[entryNum];
            for (int i = 0; i < entryNum; i++)
            {
                byte[] pos = new byte[4];
                Buffer.BlockCopy(table, i * 8, pos, 0, 4);
                // The table bytes are still in file order, so each DWORD is swapped before
                // BitConverter reads it.
                fileRead.swap(pos);
                uint nameOffset = BitConverter.ToUInt32(pos, 0);
                Buffer.BlockCopy(table, i * 8 + 4, pos, 0, 4);
                fileRead.swap(pos);
                uint valueOffset = BitConverter.ToUInt32(pos, 0);

                PropertySectionEntry entry = new PropertySectionEntry();
                entry.propName = getString(chars, nameOffset, encoding);
                entry.propValue = getString(chars, valueOffset, encoding);
                // Continuing the example, value position 5 gives 1040 + 10 = 1050.
                entry.offsetValue = (uint)(charStart + valueOffset * 2);
                entries[i] = entry;
            }
            // The array is replaced only after every entry is built, so any earlier return leaves
            // the previous entries in place.
            property.entry = entries;
            return EmReturn.OK;
        }

        /// <summary>
        /// 文字データの指定位置からNULまでの文字列
        /// </summary>
        private string getString(byte[] chars, uint charOffset, Encoding encoding)
        {
            // Positions count characters, hence the * 2; a position past the end of the block is
            // clamped and gives an empty string.
            int start = (int)Math.Min((long)charOffset * 2, chars.Length);
            int end = start;
            // Steps two bytes at a time until it reaches a 00 00 pair or the end of the block;
            // e.g. the bytes 41 00 42 00 00 00 from position 0 give "AB" in little-endian.
            while (end + 1 < chars.Length && (chars[end] != 0 || chars[end + 1] != 0))
            {
                end += 2;
            }
            return encoding.GetString(chars, start, end - start);
        }
    }
}
