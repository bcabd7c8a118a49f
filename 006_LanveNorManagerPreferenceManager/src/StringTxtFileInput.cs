using System;
using System.Text;
using System.IO;
using System.Collections;
#if __MACOS__
using AppKit;
#else
using System.Drawing;
#endif
using System.Text.RegularExpressions;

namespace LanveNor.Manager.PreferenceManager
{
    /// <summary>
    /// 文字列設定ファイルの読み込みを行う。
    /// </summary>
    internal class StringTxtFileInput
    {
        /// <summary>
        /// ファイルパス
        /// </summary>
        private string m_path;

        /// <summary>
        /// フォント情報取得用ハッシュテーブル
        /// </summary>
        private Hashtable m_hashTableFontData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StringTxtFileInput()
        {
            m_path = null;
            m_hashTableFontData = null;
        }
    
        /// <summary>
        /// 初期化を行う。
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="hashTableFontData">フォント情報取得用ハッシュテーブル</param>
        /// <returns>
        /// true:成功
        /// false:失敗
        /// </returns>
        public bool initialize(
            string path,
            Hashtable hashTableFontData)
        {
            //パラメータチェック
            if (string.IsNullOrEmpty(path) ||
                hashTableFontData == null)
            {
                return false;
            }

            m_path              = path;
            m_hashTableFontData = hashTableFontData;

            return true;
        }

        /// <summary>
        /// ファイルより文字列情報を読み込む。
        /// </summary>
        /// <param name="hashTable">文字列情報格納用ハッシュテーブル</param>
        /// <returns>
        /// true:  成功
        /// false: 失敗
        /// </returns>
        public bool readValue(ref Hashtable hashTable)
        {
            //ファイルの存在チェック
            if (!File.Exists(m_path))
            {
                return false;
            }

            //ストリームリーダー初期化
            StreamReader reader = null;

            try
            {
                reader = new StreamReader(m_path, Encoding.Unicode);

                while(reader.Peek() >= 0)
                {
                    string strLine = reader.ReadLine();
                    // Blank lines are skipped and never create an entry.
                    if (strLine.Length > 0)
                    {
                        // 文字列情報ラベルのデータを分解する
                        string[] label = strLine.Split('\t');

                        StringTxtData stringTxtData = new StringTxtData();
                        // Fields after the sixth are ignored, and a line with fewer fields leaves
                        // the remaining properties at their defaults.
                        for( int i = 0; i < label.Length; i++ )
                        {
                            // データのIDごとに処理を行う
                            switch( i )
                            {
                            case 0:
                                // テキストID（文字列の名称が変わる可能性があるので保存しておく）
                                stringTxtData.TextID = label[i];
                                break;
                            case 1:
                                // フォントID
                                stringTxtData.FontID = label[i];
                                // An unknown font key returns null from the table, so StringFont
                                // is left null rather than failing.
#if __MACOS__
                                stringTxtData.StringFont = ( NSFont )m_hashTableFontData[ stringTxtData.FontID ];
#else
                                stringTxtData.StringFont = ( Font )m_hashTableFontData[ stringTxtData.FontID ];
#endif
                                break;
                            case 2:
                                // 文字列の色データを抜き出して、10進数化する
                                int iRed   = System.Convert.ToInt32( label[i].Substring( 0, 2 ), 16 );
                                int iGreen = System.Convert.ToInt32( label[i].Substring( 2, 2 ), 16 );
                                int iBlue  = System.Convert.ToInt32( label[i].Substring( 4, 2 ), 16 );

                                // Each 0–255 channel is scaled to 0–1, e.g. "80" is 128 and
                                // becomes 128 / 255 ≈ 0.502.
                                float fRed = iRed / 255.0f;
                                float fGreen = iGreen / 255.0f;
                                float fBlue = iBlue / 255.0f;
                                // The first hex pair goes into the blue channel and the third into
                                // red, so "FF0000" gives pure blue and "0000FF" gives pure red.
#if __MACOS__
                                stringTxtData.StringColor = NSColor.FromCalibratedRgba(fBlue, fGreen, fRed, 1);
#else
                                stringTxtData.StringColor = Color.FromArgb(iBlue, iGreen, iRed);
#endif
                                break;
                            case 3:
                                // テキスト
                                stringTxtData.Text = Regex.Unescape( label[i] );
                                break;
                            case 4:
                                // ショートカットキー1
                                stringTxtData.ShortcutKey1 = label[i];
                                break;
                            case 5:
                                // ショートカットキー2
                                stringTxtData.ShortcutKey2 = label[i];
                                break;
                            }
                        }

                        // 取得した文字列の情報をハッシュテーブルに格納する。
                        hashTable.Add( label[0], stringTxtData );
                    }
                }
            }
            catch ( Exception )
            {
                hashTable.Clear();
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return true;
        }
    }
}
