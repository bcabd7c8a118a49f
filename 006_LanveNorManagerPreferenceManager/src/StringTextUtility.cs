/*
 * Turns a message ID, given either as a StringTextEnums name or as its numeric value, into the key
 * used in the string settings file.
 */
using System;

namespace LanveNor.Common
{
    /// <summary>
    /// 文言IDから文字列設定ファイルのキーを求める。
    /// </summary>
    public static class StringTextUtility
    {
        /// <summary>
        /// 文言IDから、PreferenceManager.getStringTxtDataに渡すキーを返す。
        /// 文字列設定ファイルのキーはStringTextEnumsの名前（名前の無い値はその数値）。
        /// IDはStringTextEnumsの名前でも、その数値（写真情報の項目IDなど）でもよく、
        /// 数値は名前に直す。StringTextEnumsに無い名前（"E_STR_..."）はそのままキーとする。
        /// </summary>
        /// <param name="strStringId">文言ID</param>
        /// <returns>キー。IDがnullまたは空ならnull</returns>
        public static string GetStringText(string strStringId)
        {
            if (string.IsNullOrEmpty(strStringId))
            {
                return null;
            }

            StringTextEnums eStringText;
            // TryParse also accepts numeric strings that no member defines, and ToString then
            // gives back the digits. Matching is case-sensitive, so a name in other case falls
            // through unchanged.
            if (Enum.TryParse(strStringId, out eStringText))
            {
                return eStringText.ToString();
            }
            return strStringId;
        }
    }
}
