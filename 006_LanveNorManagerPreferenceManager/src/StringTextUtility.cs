using System;

namespace LanveNor.Common
{
    /// <summary>
    /// 文言IDから文字列設定ファイルのキーを求める。
    /// </summary>
    public static class StringTextUtility
    {
        /// <summary>
        /// 文言ID（StringTextEnumsの名前、またはその数値）から、
        /// PreferenceManager.getStringTxtDataに渡すキーを返す。
        /// 文字列設定ファイルは文言IDそのものをキーとしているので、IDをそのまま返す。
        /// </summary>
        /// <param name="strStringId">文言ID</param>
        /// <returns>キー。IDがnullまたは空ならnull</returns>
        public static string GetStringText(string strStringId)
        {
            if (string.IsNullOrEmpty(strStringId))
            {
                return null;
            }
            return strStringId;
        }
    }
}
