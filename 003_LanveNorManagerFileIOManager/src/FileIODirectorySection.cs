using System;
using System.Collections.Generic;

namespace LanveNor.Manager.FileIOManager
{
    #region DirectorySection構造体の定義
    [Serializable]
    public class DirectorySection
    {
        private string m_sectionId;     // DirectorySectionのID
        private uint m_sectionVersion;  // DirectorySectionのバージョン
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
}
