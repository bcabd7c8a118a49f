/*
 * Builds the text, color and font for a message box from string keys, resolving each key through
 * Utility.GetStringTxt4Control. Each constructor creates a fresh StringTxtData in sOutputText and
 * hands off to the matching InitializeComponentMessageBoxDialog overload. The single-key forms end
 * the looked-up text with "\n" and may put a message after it. The list forms join the texts with
 * "\r\n" and may append a message at the end. Dispose only clears the sOutputText reference.
 */
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;
using System;
using System.Collections.Generic;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// UI表示文字列生成クラス
    /// </summary>
    public class UiMessageCreater : IDisposable
    {
        /// <summary>
        /// 出力文字列
        /// </summary>
        public StringTxtData sOutputText { get; set; }

        /// <summary>
        /// 単体文字列コンストラクタ
        /// </summary>
        public UiMessageCreater(string sStringTextEnums)
        {
            sOutputText = new StringTxtData();
            //初期化
            InitializeComponentMessageBoxDialog(sStringTextEnums);
        }

        /// <summary>
        /// 単体文字列コンストラクタ
        /// 可変長文字列
        /// </summary>
        public UiMessageCreater(string sStringTextEnums, string sMessage)
        {
            sOutputText = new StringTxtData();
            //初期化
            InitializeComponentMessageBoxDialog(sStringTextEnums, sMessage);
        }

        /// <summary>
        /// メッセージ必要時に使用
        /// </summary>
        public UiMessageCreater(List<string> sStringTextEnumsList)
        {
            sOutputText = new StringTxtData();
            //初期化
            InitializeComponentMessageBoxDialog(sStringTextEnumsList);
        }

        /// <summary>
        /// メッセージ必要時に使用
        /// 可変文字列
        /// </summary>
        public UiMessageCreater(List<string> sStringTextEnumsList, string sMessage)
        {
            sOutputText = new StringTxtData();
            //初期化
            InitializeComponentMessageBoxDialog(sStringTextEnumsList, sMessage);
        }

        /// <summary>
        /// 単体文字列挿入メソッド
        /// 可変長文字列
        /// </summary>
        private void InitializeComponentMessageBoxDialog(string sStringTextEnums, string sMessage)
        {
            //Text取得
            StringTxtData sOutput = Utilities.Utility.GetStringTxt4Control(sStringTextEnums);

            sOutputText.StringColor = sOutput.StringColor;
            sOutputText.StringFont = sOutput.StringFont;

            // The key text and the message are separated by a bare "\n". A null sMessage
            // concatenates as empty, leaving only a trailing newline.
            sOutputText.Text = sOutput.Text + "\n" + sMessage;
        }


        /// <summary>
        /// 単体文字列挿入メソッド
        /// </summary>
        private void InitializeComponentMessageBoxDialog(string sStringTextEnums)
        {
            //Text取得
            StringTxtData sOutput = Utilities.Utility.GetStringTxt4Control(sStringTextEnums);

            sOutputText.StringColor = sOutput.StringColor;
            sOutputText.StringFont = sOutput.StringFont;

            sOutputText.Text = sOutput.Text + "\n";
        }

        /// <summary>
        /// 複数文字列挿入メソッド
        /// </summary>
        private void InitializeComponentMessageBoxDialog(List<string> sStringTextEnumsList)
        {
            //Text取得
            StringTxtData sOutput;

            string buffer = string.Empty;

            // An empty list leaves Text empty and keeps color and font at the new StringTxtData's
            // defaults.
            if (0 < sStringTextEnumsList.Count)
            {
                foreach (string sMessageCode in sStringTextEnumsList)
                {
                    sOutput = Utilities.Utility.GetStringTxt4Control(sMessageCode);

                    //Nullチェック
                    if (null != sOutput)
                    {
                        //追加
                        buffer += sOutput.Text + "\r\n";
                        // Color and font are overwritten for each key, so the last key that
                        // resolves decides them; keys whose lookup returns null are skipped
                        // entirely.
                        sOutputText.StringColor = sOutput.StringColor;
                        sOutputText.StringFont = sOutput.StringFont;
                    }
                }
            }
            sOutputText.Text = buffer;
        }

        /// <summary>
        /// 複数文字列挿入メソッド
        /// 可変文字列
        /// </summary>
        private void InitializeComponentMessageBoxDialog(List<string> sStringTextEnumsList, string sMessage)
        {
            //Text取得
            StringTxtData sOutput;

            string buffer = string.Empty;

            if (0 < sStringTextEnumsList.Count)
            {
                foreach (string sMessageCode in sStringTextEnumsList)
                {
                    // Every lookup result here is dereferenced without a null test, so each key
                    // must resolve to a StringTxtData.
                    sOutput = Utilities.Utility.GetStringTxt4Control(sMessageCode);

                    //追加
                    buffer += sOutput.Text + "\r\n";
                    sOutputText.StringColor = sOutput.StringColor;
                    sOutputText.StringFont = sOutput.StringFont;
                }
            }
            // The message follows the last "\r\n" directly: texts A and B with message M give
            // "A\r\nB\r\nM", and an empty list gives just M.
            sOutputText.Text = buffer + sMessage;
        }

        public void Dispose()
        {
            // Only the reference is dropped and nothing else is released, so sOutputText is null
            // afterwards and must be read before disposing.
            sOutputText = null;
        }
    }
}
