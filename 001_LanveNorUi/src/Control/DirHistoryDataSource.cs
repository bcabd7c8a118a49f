/*
 * Collects directory history strings under E_DIR_HISTORY_SETTING keys numbered from 1 and turns
 * them into drop-down items on request.
 */
using LanveNor.Common;
using System;
using System.Collections.Generic;

namespace LanveNor.Ui.Control
{
    public class DirHistoryDataSource : DropDownDataSource
    {
        private Dictionary<E_DIR_HISTORY_SETTING, String> wbDic = new Dictionary<E_DIR_HISTORY_SETTING, string>();

        public DirHistoryDataSource()
        {
 
        }

        /// <summary>
        /// The key is the current count plus one, so the first call stores key 1. Once more than
        /// ten entries are held, any further strings are ignored.
        /// </summary>
        public void AddHistory(string strItem)
        {
            int nCount = wbDic.Count;
            if (nCount > 10)
                return;

            wbDic.Add((E_DIR_HISTORY_SETTING)nCount + 1, strItem);
        }

        /// <summary>
        /// Appends one item per stored entry, valued by its key and labelled with the stored string
        /// as is, with no text lookup.
        /// </summary>
        public void SetDropDownList()
        {   
            foreach (KeyValuePair<E_DIR_HISTORY_SETTING, String> item in wbDic)
            {
                string text = item.Value;
                
                DropDownListItem listItem = new DropDownListItem((int)(item.Key), text);
                m_list.Add(listItem);
            }
        }
    }
}
