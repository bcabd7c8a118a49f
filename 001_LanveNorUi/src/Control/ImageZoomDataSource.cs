/*
 * Offers ten zoom levels, from ZOOM_6_25 to ZOOM_1600, as drop-down items valued by E_ZOOM_SIZE
 * cast to int. Each item is labelled with the text looked up from that level's key. The
 * constructor must run initialize before setAllList, which only reads wbDic.
 */
using LanveNor.Common;
using System.Collections.Generic;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class ImageZoomDataSource : DropDownDataSource
    {
        //目前使用的比例尺
        private Dictionary<E_ZOOM_SIZE, string> wbDic = new Dictionary<E_ZOOM_SIZE, string>();

        public ImageZoomDataSource()
        {
            //建立正確的比例尺箱子
            initialize();

            //給他多元的比例
            setAllList();
        }

        private void initialize()
        {
            // The 6.25 level uses the key ending in _ZOOM_6, not _6_25, so its label depends on
            // that exact key.
            wbDic.Add(E_ZOOM_SIZE.ZOOM_6_25, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_6");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_12_5, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_12_5");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_25, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_25");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_50, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_50");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_100, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_100");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_200, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_200");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_300, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_300");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_400, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_400");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_800, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_800");
            wbDic.Add(E_ZOOM_SIZE.ZOOM_1600, "E_STR_THUMB_QUICK_CONTEXT_ZOOM_1600");
        }

        private void setAllList()
        {
            Manager.PreferenceManager.StringTxtData strData = null;
            foreach (KeyValuePair<E_ZOOM_SIZE, string> data in wbDic)
            {
                strData = Utility.GetStringTxt4Control(data.Value);
                // When the lookup fails, the key string itself is shown, e.g.
                // E_STR_THUMB_QUICK_CONTEXT_ZOOM_100.
                string text = strData != null ? strData.Text : data.Value.ToString();
                DropDownListItem item = new DropDownListItem((int)data.Key, text);
                m_list.Add(item);
            }
        }
    }
}
