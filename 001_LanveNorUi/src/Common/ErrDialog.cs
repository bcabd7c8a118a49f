/*
 * Shows a blocking, topmost error box built from the message keys for an error id, then closes the
 * owner form and may exit the application. On every call, a Log folder under the local application
 * data directory is created if it is missing, and its path is stored in m_LogDir and appended to
 * the sub-message. Utility.getErrMsgList supplies the message keys and sets the flag that decides
 * whether the application exits afterwards. Only E_DORTANEX_ERROR adds an HRESULT line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LanveNor.Ui.Forms;
using E = LanveNor.Ui.Common;
using LanveNor.Common;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// システムエラーフォーム表示クラス
    /// </summary>
    public static class ErrDialog
    {
        /// <summary>
        /// Delegate type with the same signature as showErrDialog, so that method can be bound to
        /// it.
        /// </summary>
        public delegate void showErrDialoDelegate(E_ErrMsgID eErrMsgId, string strSubMes, Object form, Exception ex);
        /// <summary>
        /// ログ出力先
        /// </summary>
        static string m_LogDir;

        /// <summary>
        /// エラーダイアログを表示。
        /// </summary>
        public static void showErrDialog(E_ErrMsgID eErrMsgId, string strSubMes, Object form, Exception ex)
        {
            MessageBoxDialogOK MesBoxForm = null;
            E.UiMessageCreater messageCreate = null;
            List<string> MessageList = new List<string>();
            bool isMsgExit = false;              //アプリケーション終了フラグ
            bool isDialog = false;               //OKボタン存在フラグ
            bool isLog = false;

            //ログ出力先作成
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The folder is created before any message is built, so it exists even though this
            // method writes nothing into it.
            dir += "\\DORTANEX\\NorvaTro";
            dir += "\\Log";
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            m_LogDir = dir;

            //出力文字列取得
            Utilities.Utility.getErrMsgList(eErrMsgId, ref MessageList, ref isDialog, ref isMsgExit);

            // Only E_DORTANEX_ERROR adds an HRESULT line; when there is no exception, zero is
            // written so the code line is always present.
            if (eErrMsgId == E_ErrMsgID.E_DORTANEX_ERROR)
            {
                //ログ出力
                isLog = true;
                //ログファイル出力
                if (strSubMes != null)
                {
                    if (strSubMes.Length > 0)
                    {
                        strSubMes += "\r\n";
                    }
                }
                if (ex != null)
                {
                    // GetHRForException returns the exception's HRESULT, and ToString("X") prints
                    // it as unpadded upper-case hex; for example, -1 gives FFFFFFFF.
                    int iVal = System.Runtime.InteropServices.Marshal.GetHRForException(ex);
                    strSubMes += "HRESULT:0x" + iVal.ToString("X");
                }
                else
                {
                    strSubMes += "HRESULT:0x00000000";
                }                
            }

            // Both branches end by appending the log folder path. The other branch first adds a
            // line break after a non-empty sub-message, and concatenating onto a null strSubMes
            // yields just the appended text.
            if (isDialog || isLog)
            {
                if (!string.IsNullOrEmpty(m_LogDir))
                {
                    strSubMes += "\r\n";
                    strSubMes += m_LogDir;
                }
                messageCreate = new E.UiMessageCreater(MessageList, strSubMes);
            }
            else
            {
                if (strSubMes != null)
                {
                    if (strSubMes.Length > 0)
                    {
                        strSubMes += "\r\n";
                    }
                }
                if (!string.IsNullOrEmpty(m_LogDir))
                {
                    strSubMes += "\r\n";
                    strSubMes += m_LogDir;
                }
                messageCreate = new E.UiMessageCreater(MessageList, strSubMes);
            }

            //エラーダイアログオブジェクト生成
            MesBoxForm = new MessageBoxDialogOK(messageCreate);

            //表示
            MesBoxForm.TopMost = true;
            // ShowDialog blocks until the user closes the box, so disposal and closing the owner
            // happen only afterwards.
            MesBoxForm.ShowDialog();

            // A non-null form must be a Form, because it is cast directly. It is told through
            // IErrDialogObserver, if it implements it, before Close runs.
            MesBoxForm.Dispose();
            messageCreate.Dispose();

            //オーナーフォームを閉じる
            if (form != null)
            {
                //エラー発生でウィンドウが閉じることを通知
                if (form is IErrDialogObserver)
                {
                    ((IErrDialogObserver)form).WillCloseByError();
                }
                ((Form)form).Close();
            }

            // isMsgExit comes from getErrMsgList, and the exit is requested only after the dialog
            // and the owner form have closed.
            if (isMsgExit)
            {
                //アプリケーション終了
                Application.Exit();
            }
        }
    }
}
