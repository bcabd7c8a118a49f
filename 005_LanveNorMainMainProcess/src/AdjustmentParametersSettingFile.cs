using System;
using System.IO;
using System.Xml.Serialization;
using LanveNor.Common;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 調整値設定ファイル: keeps the named custom settings (CustomAdjust) and reads and writes them
    /// as XML, both the program's own settings file and files exported and imported by the user.
    /// </summary>
    public class AdjustmentParametersSettingFile
    {
        /// <summary>
        /// File name of the program's own settings file, in the folder given to the constructor.
        /// </summary>
        private const string SETTING_FILE_NAME = "AdjustmentParametersSetting.xml";

        /// <summary>
        /// The XML document: the colour settings, then the monochrome settings, each in list order.
        /// </summary>
        [XmlRoot("AdjustmentParametersSetting")]
        public class SettingXml
        {
            [XmlArray("Color")]
            [XmlArrayItem("Entry")]
            public CustomAdjustColorEntry[] colorEntries;

            [XmlArray("Monochrome")]
            [XmlArrayItem("Entry")]
            public CustomAdjustBWEntry[] bwEntries;
        }

        private string m_settingFilePath;
        private CustomAdjust m_customAdjust = new CustomAdjust();

        public AdjustmentParametersSettingFile(string settingDirectory)
        {
            m_settingFilePath = Path.Combine(settingDirectory, SETTING_FILE_NAME);
        }

        /// <summary>
        /// カスタム調整値一覧
        /// </summary>
        public CustomAdjust customAdjust
        {
            set { m_customAdjust = value; }
            get { return m_customAdjust; }
        }

        /// <summary>
        /// Loads the program's own settings file. Without one, the list starts empty.
        /// </summary>
        public void initialize()
        {
            m_customAdjust = new CustomAdjust();
            if (File.Exists(m_settingFilePath))
            {
                getAdjustmentParameters(m_settingFilePath, ref m_customAdjust);
            }
        }

        /// <summary>
        /// Writes every setting to xmlPath; null writes the program's own settings file.
        /// </summary>
        public void writeSettingXml(string xmlPath)
        {
            if (xmlPath == null)
            {
                xmlPath = m_settingFilePath;
            }

            SettingXml setting = new SettingXml();
            setting.colorEntries = new CustomAdjustColorEntry[m_customAdjust.colorList.Count];
            m_customAdjust.colorList.Values.CopyTo(setting.colorEntries, 0);
            setting.bwEntries = new CustomAdjustBWEntry[m_customAdjust.bwList.Count];
            m_customAdjust.bwList.Values.CopyTo(setting.bwEntries, 0);

            string directory = Path.GetDirectoryName(Path.GetFullPath(xmlPath));
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            using (FileStream fs = new FileStream(xmlPath, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(SettingXml)).Serialize(fs, setting);
            }
        }

        /// <summary>
        /// Adds the settings read from xmlPath to customAdjust. Returns false when the file cannot
        /// be read as a settings file; customAdjust then keeps what it held.
        /// </summary>
        public bool getAdjustmentParameters(string xmlPath, ref CustomAdjust customAdjust)
        {
            SettingXml setting;
            try
            {
                using (FileStream fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read))
                {
                    setting = (SettingXml)new XmlSerializer(typeof(SettingXml)).Deserialize(fs);
                }
            }
            catch (Exception e)
            {
                LanveNorUtility.Log("AdjustmentParametersSettingFile read failed:" + xmlPath + " " + e.Message, false);
                return false;
            }

            if (setting.colorEntries != null)
            {
                foreach (CustomAdjustColorEntry entry in setting.colorEntries)
                {
                    customAdjust.addColor(entry.Name, entry);
                }
            }
            if (setting.bwEntries != null)
            {
                foreach (CustomAdjustBWEntry entry in setting.bwEntries)
                {
                    customAdjust.addBW(entry.Name, entry);
                }
            }
            return true;
        }
    }
}
