/*
 * Builds monotone preset drop-down items and keeps each item's color in m_colors, at the same
 * position as the item in m_list. Presets come from Const.MONOTONE_DISP_DATAS, filtered by a bit
 * field. Callers map a list position to its color with ColorOfValue and a color back to a position
 * with IndexOfColor. UpdateCustomValue rewrites the color stored for the custom entry.
 */
using LanveNor.Common;
using static LanveNor.Common.Const;
using LanveNor.Ui.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LanveNor.Ui.Control
{
    public class MonoTornDataSource : DropDownDataSource
    {
        private ushort usMonoTonePreset;
        public ushort UsMonoTonePreset
        {
            get { return usMonoTonePreset; }
            set 
            { 
                usMonoTonePreset = value; 
            }
        }
        /// <summary>
        /// Parallel to m_list: index i holds the color of item i, so the two lists must grow and
        /// change together.
        /// </summary>
        private List<FColorFloat> m_colors = new List<FColorFloat>();

        public MonoTornDataSource(ushort monoTonePreset)
        {
            usMonoTonePreset = monoTonePreset;
            m_list.Clear();
            m_colors = new List<FColorFloat>();
            foreach (MonoTornDispData data in Const.MONOTONE_DISP_DATAS)
            {
                // Preset 0 is skipped, and preset n uses bit n-1. For example, a field of 6
                // (binary 110) lists presets 2 and 3.
                if (data.preset != 0 && 0 < (monoTonePreset & (1 << ((int)data.preset - 1))))
                {
                    Manager.PreferenceManager.StringTxtData strData = Utility.GetStringTxt4Control(data.presetName);
                    string text = strData != null ? strData.Text : "";
                    DropDownListItem item = new((int)data.preset, text);
                    m_list.Add(item);
                    m_colors.Add(data.color);
                }
            }
        }

        /// <summary>
        /// Takes a list position, not an item value, and returns null for any position outside
        /// m_colors.
        /// </summary>
        public FColorFloat ColorOfValue(int nIdx)
        {
            if ((0 <= nIdx) && (nIdx < m_colors.Count))
            {
                return m_colors[nIdx];
            }
            return null;
        }

        /// <summary>
        /// Returns the first position whose stored color matches cf by roundValueCompareTo, with
        /// 25*0.001 = 0.025 as its second argument. Null slots are skipped, and -1 means nothing
        /// matched.
        /// </summary>
        public int IndexOfColor(FColorFloat cf)
        {
            for (int idx=0; idx<m_colors.Count; idx++)
            {
                if (m_colors[idx] != null)
                {
                    if (cf.roundValueCompareTo(m_colors[idx], 25*0.001))
                    {
                        return idx;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Finds every item whose text equals the looked-up custom-preset label and replaces the
        /// color at that position with a new FColorFloat built from cf's R, G and B.
        /// </summary>
        public void UpdateCustomValue(FColorFloat cf)
        {
            Manager.PreferenceManager.StringTxtData strData = null;
            strData = Utility.GetStringTxt4Control("E_STR_ADJ_TORNING_PRESET_CSTM");
            string text = strData != null ? strData.Text : (m_list.Count - 1).ToString();
            for (int idx = 0; idx < m_list.Count(); idx++)
            {
                if (m_list[idx].Text == text)
                {
                    m_colors[idx] = new FColorFloat(cf.R, cf.G, cf.B);
                }
            }
        }
    }
}
