/*
 * Offers the three image-compare layouts as drop-down items. initialize maps each
 * E_IMAGECOMPARE_MODE to a text key, then setAllList turns each pair into an item valued by the
 * mode cast to int. setAllList reads only wbDic, so it must run after initialize.
 */
using LanveNor.Common;
using System.Collections.Generic;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class ImageCompareDataSource : DropDownDataSource
    {
        private Dictionary<E_IMAGECOMPARE_MODE, string> wbDic = new Dictionary<E_IMAGECOMPARE_MODE, string>();

        public ImageCompareDataSource()
        {
            initialize();

            //給他左右 上下 遮壓
            setAllList();
        }

        private void initialize()
        {
            wbDic.Add(E_IMAGECOMPARE_MODE.LEFT_RIGHT, "E_STR_THUMB_QUICK_VIEW_LEFT_RIGHT");
            wbDic.Add(E_IMAGECOMPARE_MODE.TOP_BOTTOM, "E_STR_THUMB_QUICK_VIEW_TOP_BOTTOM");
            wbDic.Add(E_IMAGECOMPARE_MODE.PILE_UP, "E_STR_THUMB_QUICK_VIEW_PILE_UP");
        }

        private void setAllList()
        {
            Manager.PreferenceManager.StringTxtData strData = null;
            foreach (KeyValuePair<E_IMAGECOMPARE_MODE, string> data in wbDic)
            {
                strData = Utility.GetStringTxt4Control(data.Value);
                // If the key has no text, the raw key string itself becomes the label.
                string text = strData != null ? strData.Text : data.Value.ToString();
                DropDownListItem item = new DropDownListItem((int)data.Key, text);
                m_list.Add(item);
            }
        }
    }
}
