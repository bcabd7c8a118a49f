using System;
using System.Drawing;

namespace LanveNor.Manager.PreferenceManager
{
    /// <summary>
    /// 文字列設定ファイルの1行分の文字列情報（テキスト・色・フォント・ショートカットキー）。
    /// </summary>
    public class StringTxtData
    {
        /// <summary>
        /// テキストID（文字列設定ファイルの1列目、ハッシュテーブルのキー）
        /// </summary>
        public string TextID { get; set; }

        /// <summary>
        /// フォントID（フォント設定ファイルのキー）
        /// </summary>
        public string FontID { get; set; }

        /// <summary>
        /// フォント（未知のフォントIDならnull）
        /// </summary>
        public Font StringFont { get; set; }

        /// <summary>
        /// 文字列の色
        /// </summary>
        public Color StringColor { get; set; }

        /// <summary>
        /// テキスト
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// ショートカットキー1（Keysの値を10進数で表した文字列）
        /// </summary>
        public string ShortcutKey1 { get; set; }

        /// <summary>
        /// ショートカットキー2
        /// </summary>
        public string ShortcutKey2 { get; set; }
    }
}
