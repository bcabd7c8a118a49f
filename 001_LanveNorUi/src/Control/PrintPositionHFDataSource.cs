/*
 * Holds two drop-down sources for print settings: six header/footer positions and seven
 * info-printing positions. Each builds its items from a position array and a matching array of
 * text keys, pairing them by index. The position cast to int is the item value, and a missing text
 * falls back to the index.
 */
using LanveNor.Common;
using LanveNor.Ui.Forms.PrintDefine;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class PrintPositionHFDataSource : DropDownDataSource
    {
        public PrintPositionHFDataSource()
        {
            // The order here sets the order of the drop-down, and each entry must match the key at
            // the same index in listStr.
            HeaderFooterPosition[] list = {
                                        HeaderFooterPosition.UpperLeft,
                                        HeaderFooterPosition.UpperCenter,
                                        HeaderFooterPosition.UpperRight,
                                        HeaderFooterPosition.LowerLeft,
                                        HeaderFooterPosition.LowerCenter,
                                        HeaderFooterPosition.LowerRight
                                        };

            // Indexed by the same loop counter as list, so it needs at least as many entries; a
            // shorter array throws IndexOutOfRangeException.
            string[] listStr = { "E_STR_PODLG_HF_CMB_TL",
                                                       "E_STR_PODLG_HF_CMB_TC",
                                                       "E_STR_PODLG_HF_CMB_TR",
                                                       "E_STR_PODLG_HF_CMB_BL",
                                                       "E_STR_PODLG_HF_CMB_BC",
                                                       "E_STR_PODLG_HF_CMB_BR" };

            Manager.PreferenceManager.StringTxtData strData = null;
            for (int i = 0; i < list.GetLength(0); i++)
            {
                strData = Utility.GetStringTxt4Control(listStr[i]);
                // With no text found, the index is shown instead, so UpperLeft would read 0.
                string text = strData != null ? strData.Text : i.ToString();
                DropDownListItem item = new(((int)list[i]), text);
                m_list.Add(item);
            }
        }
    }

    /// <summary>
    /// Works like the header/footer source but for InfoPrintingPosition, with Auto as the first
    /// entry.
    /// </summary>
    public class PrintPositionInfoDataSource : DropDownDataSource
    {
        public PrintPositionInfoDataSource()
        {
            InfoPrintingPosition[] list = {
                                        InfoPrintingPosition.Auto,
                                        InfoPrintingPosition.LowerLeft_ImageOutSide,
                                        InfoPrintingPosition.LowerCenter_ImageOutSide,
                                        InfoPrintingPosition.LowerRight_ImageOutSide,
                                        InfoPrintingPosition.LowerLeft_ImageInSide,
                                        InfoPrintingPosition.LowerCenter_ImageInSide,
                                        InfoPrintingPosition.LowerRight_ImageInSide
                                        };

            // Index-paired with list above; for example, E_STR_PODLG_IP_CMB_BLIO sits at index 1,
            // matching LowerLeft_ImageOutSide.
            string[] listStr = { "E_STR_PODLG_IP_CMB_AUTO",
                                                       "E_STR_PODLG_IP_CMB_BLIO",
                                                       "E_STR_PODLG_IP_CMB_BCIO",
                                                       "E_STR_PODLG_IP_CMB_BRIO",
                                                       "E_STR_PODLG_IP_CMB_BLII",
                                                       "E_STR_PODLG_IP_CMB_BCII",
                                                       "E_STR_PODLG_IP_CMB_BRII" };

            Manager.PreferenceManager.StringTxtData strData = null;
            for (int i = 0; i < list.GetLength(0); i++)
            {
                strData = Utility.GetStringTxt4Control(listStr[i]);
                string text = strData != null ? strData.Text : i.ToString();
                DropDownListItem item = new(((int)list[i]), text);
                m_list.Add(item);
            }
        }
    }
}
