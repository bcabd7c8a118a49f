/*
 * Offers eight loupe magnifications, 100% to 800% in steps of 100, as drop-down items valued by
 * E_LOUPE_SIZE cast to int. The constructor runs initialize before setAllList, since setAllList
 * only reads what initialize put in wbDic.
 */
using LanveNor.Common;
using System.Collections.Generic;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class ImageLoupeDataSource : DropDownDataSource
    {
        //目前使用的比例尺
        private Dictionary<E_LOUPE_SIZE, string> wbDic = new Dictionary<E_LOUPE_SIZE, string>();

        public ImageLoupeDataSource()
        {
            //建立正確的比例尺箱子
            initialize();

            //給他多元的比例
            setAllList();
        }

        private void initialize()
        {
            // These labels are literal percentages, but they still go through the text lookup in
            // setAllList. The literal itself is shown whenever that lookup returns null.
            wbDic.Add(E_LOUPE_SIZE.SIZE_100, "100%");
            wbDic.Add(E_LOUPE_SIZE.SIZE_200, "200%");
            wbDic.Add(E_LOUPE_SIZE.SIZE_300, "300%");
            wbDic.Add(E_LOUPE_SIZE.SIZE_400, "400%");
            wbDic.Add(E_LOUPE_SIZE.SIZE_500, "500%");
            wbDic.Add(E_LOUPE_SIZE.SIZE_600, "600%");
            wbDic.Add(E_LOUPE_SIZE.SIZE_700, "700%");
            wbDic.Add(E_LOUPE_SIZE.SIZE_800, "800%");
        }

        private void setAllList()
        {
            Manager.PreferenceManager.StringTxtData strData = null;
            foreach (KeyValuePair<E_LOUPE_SIZE, string> data in wbDic)
            {
                strData = Utility.GetStringTxt4Control(data.Value);
                string text = strData != null ? strData.Text : data.Value.ToString();
                DropDownListItem item = new DropDownListItem((int)data.Key, text);
                m_list.Add(item);
            }
        }
    }
}
