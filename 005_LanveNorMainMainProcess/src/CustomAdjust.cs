using System;
using System.Collections.Generic;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// カスタム調整値一覧: the named colour and monochrome settings, each list keyed by setting
    /// name in the order the settings were added.
    /// </summary>
    public class CustomAdjust
    {
        Dictionary<String, CustomAdjustColorEntry> m_colorList = new Dictionary<String, CustomAdjustColorEntry>();
        Dictionary<String, CustomAdjustBWEntry> m_bwList = new Dictionary<String, CustomAdjustBWEntry>();

        /// <summary>
        /// カラー設定一覧
        /// </summary>
        public Dictionary<String, CustomAdjustColorEntry> colorList
        {
            get { return m_colorList; }
        }

        /// <summary>
        /// モノクロ設定一覧
        /// </summary>
        public Dictionary<String, CustomAdjustBWEntry> bwList
        {
            get { return m_bwList; }
        }

        /// <summary>
        /// Adds the colour setting under name, or replaces the one of that name. The entry takes
        /// the name.
        /// </summary>
        public void addColor(String name, CustomAdjustColorEntry entry)
        {
            entry.Name = name;
            m_colorList[name] = entry;
        }

        /// <summary>
        /// Adds the monochrome setting under name, or replaces the one of that name.
        /// </summary>
        public void addBW(String name, CustomAdjustBWEntry entry)
        {
            entry.Name = name;
            m_bwList[name] = entry;
        }

        public void removeColor(String name)
        {
            m_colorList.Remove(name);
        }

        public void removeBW(String name)
        {
            m_bwList.Remove(name);
        }

        /// <summary>
        /// Names of the colour settings, in the order they were added.
        /// </summary>
        public List<String> getColorNameList()
        {
            return new List<String>(m_colorList.Keys);
        }

        /// <summary>
        /// Names of the monochrome settings, in the order they were added.
        /// </summary>
        public List<String> getBWNameList()
        {
            return new List<String>(m_bwList.Keys);
        }
    }
}
