/*
 * Static helpers shared by the UI screens. Text records are looked up by key through
 * StringTextUtility and PreferenceManager and applied to menu items and controls, with default
 * text and font when a lookup fails. Error handling has two steps: chgErrMsgId maps a numeric
 * return code to an error-message ID, and getErrMsgList turns that ID into message keys plus flags
 * for closing the application or for file-related errors. The file also tests whether a point lies
 * inside any screen's adjusted working area and fades a window in or out. It holds a shared list
 * of auto-crop points and a lock object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;

using LanveNor.Ui.Common;
namespace LanveNor.Ui.Utilities
{
    public static class Utility
    {
        /// <summary>
        /// StringTxtDataをコントロールに関連づける
        /// </summary>
        /// <param name="obj">コントロール</param>
        /// <param name="str">StringTxtDataのKey</param>
        /// <returns></returns>
        public static EReturnStatus SetStringTxt2Control(object obj, string str )
        {
            EReturnStatus ret = EReturnStatus.E_RTS_NORMAL;
            // The key is first converted by StringTextUtility.GetStringText, and the result is
            // then looked up in the preference text data. A null record makes the method return
            // E_RTS_ERROR without touching obj.
            StringTxtData pData = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(str));

            if (pData != null)
            {
                // Menu items are handled in their own branch because, unlike controls, they also
                // take a shortcut key; any object that is neither type returns E_RTS_ERROR.
                if( obj is System.Windows.Forms.ToolStripMenuItem )
                {
                    System.Windows.Forms.ToolStripMenuItem menu = (System.Windows.Forms.ToolStripMenuItem)obj;
                    if( pData.Text != null ) menu.Text = pData.Text;
                    if (pData.StringFont != null) menu.Font = pData.StringFont;
                    Color fontColor = pData.StringColor;
                    menu.ForeColor = pData.StringColor;

                    if (pData.ShortcutKey1 != null) {
                        Int32 result;
                        // If parsing fails, result stays 0, which casts to Keys.None and clears
                        // the shortcut.
                        Int32.TryParse(pData.ShortcutKey1, out result);
                        menu.ShortcutKeys = (System.Windows.Forms.Keys)result;
                    }

                }else if (obj is System.Windows.Forms.Control)
                {
                    System.Windows.Forms.Control control = (System.Windows.Forms.Control)obj;
                    if (pData.Text != null) control.Text = pData.Text;
                    if (pData.StringFont != null) control.Font = pData.StringFont;
                    Color fontColor = pData.StringColor;
                    // The colour is applied unconditionally, while text and font are applied only
                    // when present in the record.
                    control.ForeColor = pData.StringColor;
                }
                else
                {
                    ret = EReturnStatus.E_RTS_ERROR;
                }
            }
            else
            {
                // error
                ret = EReturnStatus.E_RTS_ERROR;
            }
            return ret;
        }

        /// <summary>
        /// コンポネント種別の違いを意識せずに使うメソッド
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static StringTxtData GetStringTxt4Control(string str)
        {
            String strName = StringTextUtility.GetStringText(str);
            // A null converted key returns null without calling the preference lookup.
            if (strName != null)
            {
                return PreferenceManager.getStringTxtData(strName);
            }
            return null;
        }

        /// <summary>
        /// 文字列がリソースIDかチェックして、リソースIDの場合は、設定ファイルから該当する文字列を返す
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetResourceStringIfNeeded(String str)
        {
            string resultStr = "";
            resultStr = str;

            // Text without "E_STR" is returned unchanged, and so is text whose lookup finds no
            // record. A found record returns its Text, which can itself be null. A null str throws
            // when IndexOf is called.
            if (str.IndexOf("E_STR") >= 0)
            {
                StringTxtData data = Utility.GetStringTxt4Control(str);
                if (data != null)
                {
                    resultStr = data.Text;
                }
            }
            return resultStr;
        }

        /// <summary>
        ///     Returns true if the given point is within at least one screen. False otherwise.
        /// </summary>
        public static bool ContainsScreen(int x, int y, int marginL, int marginR, int marginU, int marginD)
        {
            var rtn = false;
            Rectangle targetRect;
            foreach (var s in Screen.AllScreens)
            {
                // The left edge moves out by marginL and the right edge moves in by marginR; the
                // vertical margins work the same way with top and bottom. Example: a working area
                // from X 0 with width 1920, marginL 10 and marginR 20 gives X −10 and width 1910,
                // so x from −10 up to but not including 1900 counts as inside.
                targetRect = new Rectangle(s.WorkingArea.X, s.WorkingArea.Y, s.WorkingArea.Width, s.WorkingArea.Height);
                targetRect.X = targetRect.X - marginL;
                targetRect.Width = targetRect.Width + marginL;
                targetRect.Width = targetRect.Width - marginR;
                targetRect.Y = targetRect.Y - marginU;
                targetRect.Height = targetRect.Height + marginU;
                targetRect.Height = targetRect.Height - marginD;
                // The loop stops at the first screen that contains the point; with no screens, or
                // no match, the result stays false.
                if (targetRect.Contains(x, y))
                {
                    rtn = true;
                    break;
                }
            }
            return rtn;
        }


        /// <summary>
        /// Both members are static, so a single list and a single lock object are shared by every
        /// caller in the application domain. The lock object is readonly, so its reference cannot
        /// be replaced.
        /// </summary>
        public static List<Point> m_listAutoCropPos = new List<Point>() { };
        public static readonly Object m_CritSecBaseImage = new Object();

        /// <summary>
        /// エラーメッセージ内容取得
        /// </summary>
        /// <param name="eErrMsgId">メッセージＩＤ</param>
        /// <param name="msgList">メッセージリスト</param>
        /// <param name="bFileFlag">ファイル保護関連エラーフラグ</param>
        /// <param name="bCloseFlag">画面終了関連フラグ</param>
        public static void getErrMsgList(E_ErrMsgID eErrMsgId, ref List<String> msgList, ref bool bFileFlag, ref bool bCloseFlag)
        {
            // A null list returns before the flags are reset, leaving the caller's flag values as
            // they were.
            if (msgList == null) { return; }

            // Both flags are cleared first, so each case needs to set only the flag it uses.
            // Messages are appended, not replacing anything already in the list.
            bCloseFlag = false;
            bFileFlag = false;

            switch (eErrMsgId)
            {
                case E_ErrMsgID.E_ErrMsg_IlligaleFormat:                        //IDs_ERROR_IlligaleFormat
                    // Message entries are the enum member names, such as E_STR_MSG_ERR_001, so
                    // they can later be resolved through getStringTxt or
                    // GetResourceStringIfNeeded. This is the only case that sets bCloseFlag.
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_001.ToString()); //対応していないファイル形式です。
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); // ソフトウェアを終了します。
                    bCloseFlag = true;
                    break;

                case E_ErrMsgID.E_ErrMsg_NotSupport:                            //IDs_ERROR_NotSupport
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_003.ToString()); //サポートしていないファイル形式です。
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); // ソフトウェアを終了します。
                    break;

                case E_ErrMsgID.E_ErrMsg_NotImageArea:                          //IDs_ERROR_NotImageArea
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_004.ToString()); //切り出し比率の制限により設定できない画像エリアがあります。
                    break;

                case E_ErrMsgID.E_ErrMsg_Size_Over:                             //IDs_ERROR_Size_Over
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_005.ToString()); //再生可能な限界サイズ以上のファイルです。
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); // ソフトウェアを終了します。
                    break;

                case E_ErrMsgID.E_ErrMsg_MemFull:                               //IDs_ERROR_MemFull
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_006.ToString()); //メモリが不足しています。
                    break;

                case E_ErrMsgID.E_ErrMsg_Memory_Access:                         //IDs_ERROR_Memory_Access
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_009.ToString()); //読み込めないファイル形式です。
                    break;

                case E_ErrMsgID.E_ErrMsg_NotFound:                              //IDs_ERROR_NotFound
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_010.ToString()); //ファイルが開けません。照合ファイルが編集中でないことを確認して下さい。
                    // NotFound, File_ReadOnly, File_Protect and SameName are the cases that set
                    // bFileFlag.
                    bFileFlag = true;
                    break;

                case E_ErrMsgID.E_ErrMsg_File_ReadOnly:                         //IDs_ERROR_File_ReadOnly
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_011.ToString()); //ファイルが読み出し禁止になっています。
                    bFileFlag = true;
                    break;

                case E_ErrMsgID.E_ErrMsg_File_Protect:                          //IDs_ERROR_File_Protect
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_012.ToString()); //ファイルの状態によりこの操作はできません。編集中でないことを確認して下さい。
                    bFileFlag = true;
                    break;

                case E_ErrMsgID.E_ErrMsg_SameName:                              //IDs_ERROR_SameName
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_013.ToString()); //すでに同じ名前のファイルがあります。
                    bFileFlag = true;
                    break;

                case E_ErrMsgID.E_ErrMsg_Expired:                               //E_ErrMsg_Expired
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_014.ToString()); //許諾されたライセンスキーの期限が経過されました。
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); // ソフトウェアを終了します。
                    break;

                case E_ErrMsgID.E_ErrMsg_SpecOver:                              //IDs_ERROR_SpecOver
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_015.ToString()); //再生可能な限界サイズ以上の画像ファイルです。
                    break;

                case E_ErrMsgID.E_ErrMsg_NameInvalid:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_016.ToString()); //ファイルが開けません。画像未設定場合は、\記号以外は使用できません。
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); // ソフトウェアを終了します。
                    break;

                case E_ErrMsgID.E_ErrMsg_NoDevice:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_017.ToString()); //ファイルが開けません。ネットワークドライブが切断されている可能性があります。
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); // ソフトウェアを終了します。
                    break;

                case E_ErrMsgID.E_ErrMsg_NETWORK_LIMIT:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_018.ToString()); //MACアドレスの情報を取得できません。
                    break;
                case E_ErrMsgID.E_ErrMsg_LOOKOUT_NOT_FOUND:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_019.ToString()); //指定されたファイルが見つかりません。
                    break;
                case E_ErrMsgID.E_ErrMsg_ColorProfile_OVER:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_020.ToString()); 
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString());
                    break;
                case E_ErrMsgID.E_ErrMsg_BadImage:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_029.ToString()); 
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); 
                    break;
                case E_ErrMsgID.E_ErrMsg_BadDng:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_030.ToString());
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString());
                    break;
                case E_ErrMsgID.E_ErrMsg_UnknownMaker://閲覧ソフトで起動した時にここかかる
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_100.ToString());
                    break;
                // Unlisted IDs get the same two messages as E_ErrMsg_NoDevice.
                default:
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_017.ToString()); //ファイルが開けません。ネットワークドライブが切断されている可能性があります。
                    msgList.Add(StringTextEnums.E_STR_MSG_ERR_002.ToString()); // ソフトウェアを終了します。
                    break;
            }
        }

        /// <summary>
        /// エラーメッセージＩＤ設定
        /// </summary>
        /// <param name="code">ReturnCode</param>
        /// <returns>エラーメッセージＩＤ</returns>
        public static E_ErrMsgID chgErrMsgId(Int32 code)
        {
            E_ErrMsgID iRet;

            // The integer is cast to EReturnStatus without a range check, so any value not listed
            // falls to the default. Several codes share one ID: ERR_NameInvalid, ERR_INVALID_PATH
            // and ERR_PATH_TOO_LONG map to NameInvalid. Three device codes map to NoDevice, and
            // three format-related codes map to IlligaleFormat. For example, ERR_PATH_TOO_LONG
            // gives NameInvalid, and getErrMsgList then adds E_STR_MSG_ERR_016 and
            // E_STR_MSG_ERR_002 with both flags false.
            switch ((EReturnStatus)code)
            {
                case EReturnStatus.E_RTS_FILE_INVALID_ERROR:
                    iRet = E_ErrMsgID.E_ErrMsg_IlligaleFormat;
                    break;
                case EReturnStatus.ERR_NOT_SUPPORT:
                    iRet = E_ErrMsgID.E_ErrMsg_NotSupport;
                    break;
                case EReturnStatus.ERR_SIZE_OVER:
                    iRet = E_ErrMsgID.E_ErrMsg_Size_Over;
                    break;
                case EReturnStatus.ERR_LK_ExpireDate:
                    iRet = E_ErrMsgID.E_ErrMsg_Expired;
                    break;
                case EReturnStatus.ERR_NameInvalid:
                    iRet = E_ErrMsgID.E_ErrMsg_NameInvalid;
                    break;
                case EReturnStatus.ERR_NoDevice:
                    iRet = E_ErrMsgID.E_ErrMsg_NoDevice;
                    break;
                case EReturnStatus.ERR_NOT_SUPPORT1:
                    iRet = E_ErrMsgID.E_ErrMsg_IlligaleFormat;
                    break;
                case EReturnStatus.ERR_INVALID_PATH:
                    iRet = E_ErrMsgID.E_ErrMsg_NameInvalid;
                    break;
                case EReturnStatus.ERR_XDEVICE_NOT_READY:
                    iRet = E_ErrMsgID.E_ErrMsg_NoDevice;
                    break;
                case EReturnStatus.ERR_XDEVICE_DISCONNECTED:
                    iRet = E_ErrMsgID.E_ErrMsg_NoDevice;
                    break;
                case EReturnStatus.E_RTS_MEMORY_GET_ERROR:
                    iRet = E_ErrMsgID.E_ErrMsg_MemFull;
                    break;
                case EReturnStatus.ERR_NETWORK_LIMIT:
                    iRet = E_ErrMsgID.E_ErrMsg_NETWORK_LIMIT;
                    break;
                case EReturnStatus.ERR_PROFILE_OVER:
                    iRet = E_ErrMsgID.E_ErrMsg_ColorProfile_OVER;
                    break;
                case EReturnStatus.ERR_BADIMAGE:
                    iRet = E_ErrMsgID.E_ErrMsg_BadImage;
                    break;
                case EReturnStatus.ERR_BADDNG:
                    iRet = E_ErrMsgID.E_ErrMsg_BadDng;
                    break;
                case EReturnStatus.ERR_PATH_TOO_LONG:
                    iRet = E_ErrMsgID.E_ErrMsg_NameInvalid;
                    break;
                case EReturnStatus.ERR_XDEVICE_PAIRING_FAILED:
                    iRet = E_ErrMsgID.E_ErrMsg_IlligaleFormat;
                    break;
                case EReturnStatus.ERR_NOT_IMAGE_AREA:
                    iRet = E_ErrMsgID.E_ErrMsg_NotImageArea;
                    break;
                case EReturnStatus.ERR_MEMORY_ACCESS:
                    iRet = E_ErrMsgID.E_ErrMsg_Memory_Access;
                    break;
                case EReturnStatus.E_RTS_FILE_NOT_FOUND_ERROR:
                    iRet = E_ErrMsgID.E_ErrMsg_NotFound;
                    break;
                case EReturnStatus.E_RTS_FILE_PROTECTED_ERROR:
                    iRet = E_ErrMsgID.E_ErrMsg_File_ReadOnly;
                    break;
                case EReturnStatus.ERR_FILE_STATUS:
                    iRet = E_ErrMsgID.E_ErrMsg_File_Protect;
                    break;
                case EReturnStatus.ERR_ALREADY_EXISTS:
                    iRet = E_ErrMsgID.E_ErrMsg_SameName;
                    break;
                case EReturnStatus.ERR_SpecOver:
                    iRet = E_ErrMsgID.E_ErrMsg_SpecOver;
                    break;
                // All seven of these status codes share one message ID, so the user sees the same
                // not-found message for each.
                case EReturnStatus.ERR_LOOKOUT_NOT_INITIALIZED:
                case EReturnStatus.ERR_LOOKOUT_INVALID_PARAM:
                case EReturnStatus.ERR_LOOKOUT_TARGET_IS_NOT_EXIST:
                case EReturnStatus.ERR_LOOKOUT_OPEN_FAILED:
                case EReturnStatus.ERR_LOOKOUT_READ_FAILED:
                case EReturnStatus.ERR_LOOKOUT_ACCESS_DENIED:
                case EReturnStatus.ERR_LOOKOUT_TIMEOUT:
                    iRet = E_ErrMsgID.E_ErrMsg_LOOKOUT_NOT_FOUND;
                    break;

                default:
                    // Any unrecognised code, including a value outside the enum, is reported as a
                    // device error.
                    iRet = E_ErrMsgID.E_ErrMsg_NoDevice;
                    break;
            }

            return iRet;
        }
        /// <summary>
        /// Windowをフェードイン・アウトさせる
        /// </summary>
        /// <param name="window">フェードを適用するWindowオブジェクト</param>
        public static void fadeWindow(Form window)
        {

            // A fully transparent window fades in, and any other opacity fades out. Each direction
            // takes 21 steps of 5 percent with a 5 ms sleep between them, so the calling thread is
            // blocked for at least about 105 ms.
            if (0.0 == window.Opacity)
            {
                for (int fadeCount = 0; fadeCount <= 100; fadeCount += 5)
                {
                    window.Opacity = fadeCount / 100.0;

                    System.Threading.Thread.Sleep(5);

                }

            }
            else
            {
                // A partly transparent window is set to fully opaque first, so the fade-out always
                // starts at 100 percent.
                window.Opacity = 1;

                for (int fadeCount = 100; fadeCount >= 0; fadeCount -= 5)
                {
                    window.Opacity = fadeCount / 100.0;
                    System.Threading.Thread.Sleep(5);

                };
            }

        }


        /// <summary>
        /// 設定ファイルからテキスト情報を取得する
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public static StringTxtData getStringTxt(string member)
        {
            StringTxtData ret;
            try
            {
                // Only keys starting with "E_STR_" are looked up. Anything else, a missing record,
                // or an exception, including one from a null member, falls through to the default
                // record below.
                if (member.StartsWith("E_STR_"))
                {
                    ret = GetStringTxt4Control(member);
                    if (ret != null)
                    {
                        if (ret.Text == null)
                        {
                            // Missing text and font are filled in on the returned record itself,
                            // so whatever later reads the same record sees the defaults too.
                            ret.Text = "";
                        }
                        if (ret.StringFont == null)
                        {
                            ret.StringFont = new Font("Verdana", 7);
                        }

                        Color cr = ret.StringColor;
                        return ret;

                    }
                }
            }
            catch (System.Exception)
            {

            }

            // The fallback is a new record with empty text, Verdana 7 and black, so callers always
            // get a usable, non-null result.
            ret = new StringTxtData();
            ret.Text = "";
            ret.StringFont = new Font("Verdana", 7);
            ret.StringColor = Color.FromArgb(0, 0, 0);
            return ret;

        }
    }
}
