/*
 * Builds the entries of aspect-ratio drop-down lists, each pairing an E_ASPECT_RATIO_SETTING value
 * (cast to int) with display text. The uint and ushort constructors first collect
 * setting-to-text-key pairs in wbDic, choosing the set from their number argument. They then
 * resolve each key through Utility.GetStringTxt4Control and add the result to m_list. The other
 * two constructors skip wbDic and fill m_list straight from the entries Const.CreateAspectList
 * passes to their callback.
 */
using LanveNor.Common;
using static LanveNor.Common.Const;
using LanveNor.Ui.Utilities;
using System;
using System.Collections.Generic;

namespace LanveNor.Ui.Control
{
    public class AspectRatioDataSource : DropDownDataSource
    {
        /// <summary>
        /// Setting-to-text-key map filled only by the uint and ushort constructors. Dictionary.Add
        /// throws on a repeated key, so each case adds each setting at most once.
        /// </summary>
        private Dictionary<E_ASPECT_RATIO_SETTING, String> wbDic = new Dictionary<E_ASPECT_RATIO_SETTING, string>();
        /// <summary>
        /// Picks the set from dataFormat. Formats 39 and 40 get all thirteen settings below.
        /// Formats 41 and 42 get only 3X5, 3X5_3_5, 5X7, 4X6, 8X10, 11X14 and 16_9_7_5. Any other
        /// value gets 1_1 through 7_5 plus 16_9_7_5, which is seven entries.
        /// </summary>
        public AspectRatioDataSource( uint dataFormat )
        {
            switch ( dataFormat )
            {
                case 39:
                case 40:
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_1_1, ((StringTextEnums)140).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_3_2, ((StringTextEnums)141).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_2_3, ((StringTextEnums)139).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_4_3, ((StringTextEnums)142).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_16_9, ((StringTextEnums)146).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_7_5, ((StringTextEnums)143).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_3X5, ((StringTextEnums)148).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_3X5_3_5, ((StringTextEnums)149).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_5X7, ((StringTextEnums)147).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_4X6, ((StringTextEnums)150).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_8X10, ((StringTextEnums)151).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_11X14, ((StringTextEnums)152).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_16_9_7_5, ((StringTextEnums)144).ToString());
                    break;
                     case 41:
                case 42:
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_3X5, ((StringTextEnums)148).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_3X5_3_5, ((StringTextEnums)149).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_5X7, ((StringTextEnums)147).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_4X6, ((StringTextEnums)150).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_8X10, ((StringTextEnums)151).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_11X14, ((StringTextEnums)152).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_16_9_7_5, ((StringTextEnums)144).ToString());
                    break;
               
                    default:
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_1_1, ((StringTextEnums)140).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_3_2, ((StringTextEnums)141).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_2_3, ((StringTextEnums)139).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_4_3, ((StringTextEnums)142).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_16_9, ((StringTextEnums)146).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_7_5, ((StringTextEnums)143).ToString());
                    wbDic.Add( E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_16_9_7_5, ((StringTextEnums)144).ToString());
                    break;

            }

            Manager.PreferenceManager.StringTxtData strData = null;
            foreach ( KeyValuePair<E_ASPECT_RATIO_SETTING, String> item in wbDic )
            {
                strData = Utility.GetStringTxt4Control(item.Value);
                // When no text is found for a key, the enum member name is shown instead, e.g.
                // MONOCHROME_ASPECT_4_3.
                string text = strData != null ? strData.Text : item.Key.ToString();
                // The item value is the setting cast to int, so a selected value maps back to
                // E_ASPECT_RATIO_SETTING by the reverse cast.
                DropDownListItem listItem = new((int)item.Key, text);
                m_list.Add( listItem );
            }
        }

        /// <summary>
        /// Takes every entry the callback receives when dcCrop is false. When dcCrop is true, it
        /// keeps only the entries whose isDcCrop is set.
        /// </summary>
        public AspectRatioDataSource(bool dcCrop)
        {
            Const.CreateAspectList(delegate (AspectData data, int index)
            {
                // With dcCrop true the & reduces to data.isDcCrop; with dcCrop false, !dcCrop
                // already lets every entry through.
                if (!dcCrop || data.isDcCrop & dcCrop)
                {
                    m_list.Add(new DropDownListItem((int)data.Aspect, Utility.GetStringTxt4Control(data.AspectString).Text));
                }
            });
        }

        /// <summary>
        /// Behaves like the bool overload with dcCrop false: every entry from
        /// Const.CreateAspectList becomes an item, in the order the callback receives them.
        /// </summary>
        public AspectRatioDataSource()
        {
            Const.CreateAspectList(delegate (AspectData data, int index)
            {
                    m_list.Add(new DropDownListItem((int)data.Aspect, Utility.GetStringTxt4Control(data.AspectString).Text));
            });
        }

        /// <summary>
        /// Only majorVer 7 adds settings: the default set plus MONOCHROME_ASPECT_ORIGINAL. Any
        /// other value leaves the list empty. This overload and the uint one both take an unsigned
        /// integer, so the argument's static type decides which one runs.
        /// </summary>
        public AspectRatioDataSource(ushort majorVer)
        {
            switch (majorVer)
            {
                case 7:
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_1_1, ((StringTextEnums)140).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_3_2, ((StringTextEnums)141).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_2_3, ((StringTextEnums)139).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_ORIGINAL, ((StringTextEnums)153).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_4_3, ((StringTextEnums)142).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_16_9, ((StringTextEnums)146).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_7_5, ((StringTextEnums)143).ToString());
                    wbDic.Add(E_ASPECT_RATIO_SETTING.MONOCHROME_ASPECT_16_9_7_5, ((StringTextEnums)144).ToString());
                    break;
            }

            Manager.PreferenceManager.StringTxtData strData = null;
            foreach (KeyValuePair<E_ASPECT_RATIO_SETTING, string> item in wbDic)
            {
                strData = Utility.GetStringTxt4Control(item.Value);
                // Falls back to the enum member name when no text is found, as in the uint
                // overload.
                string text = strData != null ? strData.Text : item.Key.ToString();
                DropDownListItem listItem = new DropDownListItem((int)item.Key, text);
                m_list.Add(listItem);
            }
        }
    }
}
