/*
 * Lists ten transitions as drop-down items whose values are row indexes into transitionStyles.
 * Each row pairs a Core Image transition filter name in column 0 with its label key in column 1.
 * ObjectValueForStyle turns a selected index back into the filter name.
 */
using LanveNor.Ui.Utilities;
using System;

namespace LanveNor.Ui.Control
{
    public class TransitionDataSource : DropDownDataSource
    {
        /// <summary>
        /// readonly fixes only the array reference, so its elements can still be changed.
        /// Reordering rows changes which filter each stored index stands for.
        /// </summary>
        public readonly String[,] transitionStyles = { {"CISwipeTransition", "E_STR_SSDLG_TYPE_SWIPE"},
                                                       {"CIRippleTransition", "E_STR_SSDLG_TYPE_RIPPLE"},
                                                       {"CIPageCurlWithShadowTransition", "E_STR_SSDLG_TYPE_PAGECURL_SHAD"},
                                                       {"CIPageCurlTransition", "E_STR_SSDLG_TYPE_PAGECURL"},
                                                       {"CIModTransition", "E_STR_SSDLG_TYPE_MOD"},
                                                       {"CIFlashTransition", "E_STR_SSDLG_TYPE_FLASH"},
                                                       {"CIDissolveTransition", "E_STR_SSDLG_TYPE_DISSOLVE"},
                                                       {"CIDisintegrateWithMaskTransition", "E_STR_SSDLG_TYPE_MASK"},
                                                       {"CICopyMachineTransition", "E_STR_SSDLG_TYPE_COPY"},
                                                       {"CIBarsSwipeTransition", "E_STR_SSDLG_TYPE_BAR_SWIPE"} 
                                                       };

        public TransitionDataSource()
        {
            Manager.PreferenceManager.StringTxtData strData = null;
            for (int i = 0; i < transitionStyles.GetLength(0); i++)
            {
                strData = Utility.GetStringTxt4Control(transitionStyles[i, 1]);
                // Without text, the row index is shown instead, e.g. 0 for the swipe row.
                string text = strData != null ? strData.Text : i.ToString();
                DropDownListItem item = new DropDownListItem(i, text);
                m_list.Add(item);
            }
        }

        /// <summary>
        /// There is no range check, so an index outside 0 to 9 throws IndexOutOfRangeException.
        /// </summary>
        public string ObjectValueForStyle(int index)
        {
            return transitionStyles[index, 0];
        }
    }
}
