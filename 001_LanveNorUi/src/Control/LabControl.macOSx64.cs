/*
 * Provides drop-down data sources that pair an integer value with display text. DropDownDataSource
 * wraps a list of DropDownListItem behind the non-generic IList and adds lookups by text and by
 * value. SettingDataSource and WhiteBalanaceDataSource fill it from a dictionary mapping enum keys
 * to string resource keys, which GetStringTxt4Control resolves to display text. The white balance
 * source lists either every preset or only those whose bits are set in a color mode bit field,
 * with the original preset last.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// Value holds the numeric key (an enum cast to int in the sources below) and Text the shown
    /// label; both can change after construction.
    /// </summary>
    public class DropDownListItem
    {
        private int m_value;
        private string m_text;
        public DropDownListItem(int value, string text)
        {
            m_value = value;
            m_text = text;
        }
        public string Text
        {
            get{ return m_text; }
            set{ m_text = value; }
        }
        public int Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
    /// <summary>
    /// Every IList member forwards to the non-generic view of m_list, so values added or assigned
    /// must be DropDownListItem, or the list's type check throws.
    /// </summary>
    public class DropDownDataSource : System.Collections.IList
    {
        protected List<DropDownListItem> m_list;
        public bool IsFixedSize
        {
            get { return ((System.Collections.IList)m_list).IsFixedSize; }
        }
        public bool IsReadOnly
        {
            get { return ((System.Collections.IList)m_list).IsReadOnly; }
        }
        public System.Object this[System.Int32 index]
        {
            get { return ((System.Collections.IList)m_list)[index]; }
            set { ((System.Collections.IList)m_list)[index] = value; }
        }
		public int Count
		{
			get { return ((System.Collections.ICollection)m_list).Count; } 
		} 
		public bool IsSynchronized
		{ 
			get { return ((System.Collections.ICollection)m_list).IsSynchronized; } 
		} 
		public Object SyncRoot
		{ 
			get { return ((System.Collections.ICollection)m_list).SyncRoot; } 
		} 
        public DropDownDataSource()
        {
            m_list = new List<DropDownListItem>();
        }

        /// <summary>
        /// An index at or past the end returns the first item's text instead.
        /// </summary>
        public string ObjectValueForItem( nint index)
        {
            if (m_list.Count > index)
            {
                return m_list[(int)index].Text;
            }
            else
            {
                return m_list[0].Text;
            }
        }
        /// <summary>
        /// An index outside 0 to Count-1 returns the first item's text.
        /// </summary>
        public string StringValueAt(int index)
        {
            if (m_list.Count > index && index > -1)
            {
                return m_list[index].Text;
            }
            else
            {
                return m_list[0].Text;
            }
        }
        /// <summary>
        /// Exact string match; with duplicate texts the first index is returned, and no match gives
        /// -1.
        /// </summary>
        public int IndexOfItem(string value)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (value == m_list[i].Text)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Same search as IndexOfItem.
        /// </summary>
        public int IndexOfStringValue(string value)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (value == m_list[i].Text)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// No range check here: nIdx must be a valid index.
        /// </summary>
        public int ValueAt(int nIdx)
        {
            return m_list[nIdx].Value;
        }
        /// <summary>
        /// Returns the first item whose Value equals nValue, or -1; with ValueAt this maps between
        /// enum values and list positions.
        /// </summary>
        public int IndexOfValue(int nValue)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (nValue == m_list[i].Value)
                {
                    return i;
                }
            }
            return -1;
        }
		public System.Int32 Add(System.Object value)
        {
            return ((System.Collections.IList)m_list).Add(value);
        }
        public void Clear()
        {
            ((System.Collections.IList)m_list).Clear();
        }
        public System.Boolean Contains(System.Object value)
        {
            return ((System.Collections.IList)m_list).Contains(value);
        }
        
        public System.Int32 IndexOf(System.Object value)
        {
            return ((System.Collections.IList)m_list).IndexOf(value);
        }
        public void Insert(System.Int32 index, System.Object value)
        {
            ((System.Collections.IList)m_list).Insert(index, value);
        }
        public void Remove(System.Object value)
        {
            ((System.Collections.IList)m_list).Remove(value);
        }
        public void RemoveAt(System.Int32 index)
        {
            ((System.Collections.IList)m_list).RemoveAt(index);
        }
		public void CopyTo(Array array, Int32 index)
		{
			((System.Collections.ICollection)m_list).CopyTo(array, index);
		} 
		public System.Collections.IEnumerator GetEnumerator()
		{
			return ((System.Collections.IEnumerable)m_list).GetEnumerator();
		} 
    }

    /// <summary>
    /// 設定データソース
    /// </summary>
    public class SettingDataSource : DropDownDataSource
    {
        /// <summary>
        /// 設定値のセットの仕方
        /// </summary>
        public enum SetType
        {
            All = 0,     // ALL設定
            Each = 1     // 個々に設定
        }
        /// <summary>
        /// Maps each tone curve mode to the string resource key of its label; Add throws if a key
        /// is added twice.
        /// </summary>
        Dictionary<ECurveMode, string> tcDic = new Dictionary<ECurveMode, string>();
        public SettingDataSource()
        {
            // The dictionary has to be filled before setAllList turns it into items.
            initialize();
            setAllList();
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void initialize()
        {
            tcDic.Add(ECurveMode.E_TONE_CURVE_MODE_LINEAR, "E_STR_ADJ_TONE_CURVE_LINEAR");
            tcDic.Add(ECurveMode.E_TONE_CURVE_MODE_INCAMERA12, "E_STR_ADJ_TONE_CURVE_INCAMERA");
        }

        /// <summary>
        /// 全て用
        /// </summary>
        private void setAllList()
        {
            StringTxtData stringTxtData = null;
            foreach (KeyValuePair<ECurveMode, string> pair in tcDic)
            {
                // When the resource lookup returns null, the key string itself is shown.
                stringTxtData = pair.Value.GetStringTxt4Control();
                string text = stringTxtData == null ? pair.Value.ToString() : stringTxtData.Text;
                DropDownListItem item = new DropDownListItem((int)pair.Key, text);
                m_list.Add(item);
            }
        }
    }

    /// <summary>
    /// ＷＢデータソース
    /// </summary>
    public class WhiteBalanaceDataSource : DropDownDataSource
    {
        /// <summary>
        /// ＷＢ値のセットの仕方
        /// </summary>
        public enum SetType
        {
            All = 0,     // ALL設定
            Each = 1     // 個々に設定
        }
        /// <summary>
        /// Filled from Const.WHITEBALANCE_DISP_DATAS; each mode may appear there once, or
        /// Dictionary.Add throws.
        /// </summary>
        Dictionary<EWhiteBalancePreset, string> wbDic = new Dictionary<EWhiteBalancePreset, string>();

        /// <summary>
        /// オリジナル指定
        /// </summary>
        public WhiteBalanaceDataSource()
        {
            initialize();
            setAllList();
        }

        /// <summary>
        /// Each filters the presets by usColorModeBitField and customSettingFlg and stores
        /// origValue on the original entry; All lists every preset, like the parameterless
        /// constructor.
        /// </summary>
        public WhiteBalanaceDataSource(SetType setType, uint usColorModeBitField, bool customSettingFlg, EWhiteBalancePreset origValue)
        {
            // 初期化
            initialize();
            // リスト出し直し
            m_list.Clear();

            if (setType == SetType.Each)
            {
                setEachList(usColorModeBitField, customSettingFlg, origValue);
            }
            else
            {
                setAllList();
            }
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void initialize()
        {
            foreach (Const.WhiteBalanceDispData wbData in Const.WHITEBALANCE_DISP_DATAS)
            {
                // オリジナル以外
                if (wbData.mode != EWhiteBalancePreset.ORIGINAL)
                {
                    wbDic.Add(wbData.mode, wbData.modeName);
                }
                // オリジナル指定時は特殊対応
                else
                {
                    // The original preset always uses the E_STR_WB_ORIGINAL key, whatever modeName
                    // the table gives it.
                    wbDic.Add(wbData.mode, "E_STR_WB_ORIGINAL");
                }
            }
        }

        /// <summary>
        /// 全て用
        /// </summary>
        private void setAllList()
        {
            StringTxtData stringTxtData = null;
            foreach (KeyValuePair<EWhiteBalancePreset, string> pair in wbDic)
            {
                stringTxtData = pair.Value.GetStringTxt4Control();
                string text = stringTxtData == null ? pair.Value.ToString() : stringTxtData.Text;
                DropDownListItem item = new DropDownListItem((int)pair.Key, text);
                m_list.Add(item);
            }
        }
        private void setEachList(uint usColorModeBitField, bool customSettingFlg, EWhiteBalancePreset origValue)
        {
            foreach (KeyValuePair<EWhiteBalancePreset,string> pair in wbDic)
            {
                ushort usWbMode = (ushort)pair.Key;
                // A preset with value n is kept when bit n-1 is set, and value 0 is never kept.
                // Example: a field of 5 (binary 101) keeps values 1 and 3, and skips 2 because 5 &
                // 2 is 0.
                if (1 <= usWbMode && (usColorModeBitField & (1 << (usWbMode - 1))) > 0)
                {
                    EWhiteBalancePreset wbMode = (EWhiteBalancePreset)usWbMode;
                    // OriginalとCustomSettingは別途処理
                    if (wbMode != EWhiteBalancePreset.ORIGINAL)
                    {
                        // Customがtrueの時だけ
                        if (wbMode != EWhiteBalancePreset.CUSTOM_SETTING || customSettingFlg )
                        {
                            // 文字列取得
                            string name = wbDic.Where(ex => ex.Key == wbMode).Select(ex => ex.Value).FirstOrDefault();
                            if (!string.IsNullOrEmpty(name))
                            {
                                StringTxtData stringTxtData = name.GetStringTxt4Control();
                                // Unlike setAllList, a failed resource lookup gives empty text
                                // here, not the key.
                                string text = stringTxtData == null ? "" : stringTxtData.Text;
                                DropDownListItem item = new DropDownListItem((int)wbMode, text);
                                m_list.Add(item);
                            }
                        }
                    }
                }
            }
            // オリジナルは最後
            StringTxtData stringTxt = "E_STR_WB_ORIGINAL".GetStringTxt4Control();
            string text2 = stringTxt == null ? "" : stringTxt.Text;
            // The original entry's Value is origValue rather than ORIGINAL, and it is added even
            // when no bits match, so the Each list is never empty.
            DropDownListItem item2 = new DropDownListItem((int)origValue, text2);
            m_list.Add(item2);
        }
    }
}
