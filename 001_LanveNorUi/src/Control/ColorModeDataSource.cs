/*
 * Builds color-mode drop-down entries from Const.COLORMODE_DISP_DATAS. Each entry is valued by its
 * mode cast to int and labelled with the looked-up text of its name key, or an empty string when
 * none is found. Both constructors end with one extra item labelled by E_STR_COLMODE_ORIGINAL.
 */
using LanveNor.Common;
using static LanveNor.Common.Const;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class ColorModeDataSource : DropDownDataSource
    {
        public ColorModeDataSource()
        {   
             m_list.Clear();
            foreach (ColorModeDispData data in Const.COLORMODE_DISP_DATAS)
            {
                Manager.PreferenceManager.StringTxtData strData = Utility.GetStringTxt4Control(data.modeName);
                string text = strData != null ? strData.Text : "";
                
                DropDownListItem item = new(((int)data.mode), text);
                m_list.Add(item);
            }

            Manager.PreferenceManager.StringTxtData strData2 = Utility.GetStringTxt4Control("E_STR_COLMODE_ORIGINAL");
            string text2 = strData2 != null ? strData2.Text : "";
            // In this constructor the trailing original entry always carries value 0.
            DropDownListItem origItem = new(0, text2);
            m_list.Add(origItem);
        }

        /// <summary>
        /// Keeps only the modes whose bit is set in usColorModeBitField, where mode n uses bit n-1.
        /// For example, a field of 5 (binary 101) lists modes 1 and 3 but not mode 2. The trailing
        /// original entry takes its value from origValue instead of 0.
        /// </summary>
        public ColorModeDataSource(uint usColorModeBitField, EColorMode origValue)
        {
            m_list.Clear();
            foreach (ColorModeDispData data in Const.COLORMODE_DISP_DATAS)
            {
                if (0 < (usColorModeBitField & (1 << ((int)data.mode-1))))
                {
                    Manager.PreferenceManager.StringTxtData strData = Utility.GetStringTxt4Control(data.modeName);
                    string text = strData != null ? strData.Text : "";
                    DropDownListItem item = new(((int)data.mode), text);
                    m_list.Add(item);
                }
            }

            Manager.PreferenceManager.StringTxtData strData2 = Utility.GetStringTxt4Control("E_STR_COLMODE_ORIGINAL");
            string text2 = strData2 != null ? strData2.Text : "";
            DropDownListItem origItem = new(((int)origValue), text2);
            m_list.Add(origItem);
        }
    }
}
