/*
 * Runs a two-stage lens data download behind a small progress dialog and closes the dialog once
 * the download is finished, has failed or is cancelled. The constructor localizes the label and
 * button, creates the DownloadManager and waits for the first idle event. The idle handler starts
 * the update-info check with notifyDownLoadUpdInfoLTxt as its callback. That callback either
 * starts the zip download, whose callback is notifyDownLoadZip, or arms timClose. Both callbacks
 * pass their result code through checkRrturnCode, which shows a warning box for known failure
 * codes and reads code 0 according to m_iStep.
 */
using System;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Ui.Common;

using LanveNor;

namespace LanveNor.Ui.Forms
{
    public partial class LensDownloadingDialog : CtmDialog
    {
        /// <summary>
        /// Stage of the download sequence. checkRrturnCode reads it so that code 0 counts as
        /// success during the info check but shows a message during the data download.
        /// </summary>
        private enum ELensDownloadingFuncStep
        {
            E_LENS_DOWN_CONSTRUCTOR,//コンストラクタ完了のあと、ダウンロード開始前の待機
            E_LENS_DOWN_INFO_DOWN,//レンズ最新情報ダウンロード検査中
            E_LENS_DOWN_DATA_DOWN,//レンズ情報ダウンロード中
        };

        // downloadManagerクラスを生成
        public DownloadManager m_downloadManager;
        ELensDownloadingFuncStep m_iStep;

        /// <summary>
        /// Set by the Cancel button. It is read only in notifyDownLoadUpdInfoLTxt, so a cancel
        /// after the zip download has started does not change what notifyDownLoadZip does.
        /// </summary>
        private Boolean m_bCancel = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LensDownloadingDialog()
        {
            InitializeComponent();

            initialzeMinMaxControl();
            
            // 通知用Label項目名設定
            String sStringTextEnumsStr = StringTextUtility.GetStringText(lblInnerText.Text);
            // The designer text is a key string that is mapped to an enum name and then to display
            // data. A missing name or missing data blanks the label, while data whose Text is null
            // leaves the key text on screen.
            if (sStringTextEnumsStr == null)
            {
                lblInnerText.Text = "";
            }
            else
            {
                StringTxtData sStringOutputText = PreferenceManager.getStringTxtData(sStringTextEnumsStr);
                if (sStringOutputText == null)
                {
                    lblInnerText.Text = "";
                }
                else
                {
                    if (null != sStringOutputText.Text)
                    {
                        lblInnerText.Text = sStringOutputText.Text;
                    }
                }
            }

            // Cancelボタン設定
            sStringTextEnumsStr = StringTextUtility.GetStringText(btnDownCancel.Text);
            // The Cancel caption is resolved with the same two-step lookup and the same fallbacks
            // as the label.
            if (sStringTextEnumsStr == null)
            {
                btnDownCancel.Text = "";
            }
            else
            {
                StringTxtData sStringOutputText = PreferenceManager.getStringTxtData(sStringTextEnumsStr);
                if (sStringOutputText == null)
                {
                    btnDownCancel.Text = "";
                }
                else
                {
                    if (null != sStringOutputText.Text)
                    {
                        btnDownCancel.Text = sStringOutputText.Text;
                    }
                }
            }

            // タイマークローズタイマー イベント設定
            timClose.Enabled = false;
            // The designer does not wire Tick, so it is subscribed here and removed again in
            // timClose_Tick.
            timClose.Tick += new EventHandler(timClose_Tick);

            // 処理シーケンス変数初期化
            m_iStep = ELensDownloadingFuncStep.E_LENS_DOWN_INFO_DOWN;


            // downloadManagerクラスを生成
            m_downloadManager = new DownloadManager();

            // アイドル状態になるのを待つ
            Application.Idle += Application_Idle;

            // Takes every control out of the tab order.
            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
            
            MainWindow.GetInstance().preUpdateStatus();
        }

        /// <summary>
        /// Runs on the first idle event after construction, so the download starts only once the
        /// message loop is running. It unsubscribes itself so that later idle events do not start
        /// another check.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            // 最新情報検査開始

            m_downloadManager.startFileDownloadUpdInfoLTxt(notifyDownLoadUpdInfoLTxt);

            Application.Idle -= Application_Idle;
        }

        /// <summary>
        /// Fires once. Removing the handler and disabling the timer before Close keeps the close
        /// from running a second time.
        /// </summary>
        private void timClose_Tick(object sender, EventArgs e)
        {

            //LensDownloadingDialog ダイアログをクローズする
            timClose.Tick -= new EventHandler(timClose_Tick);
            timClose.Enabled = false;
            Close();
        }

        /// <summary>
        /// Callback for the info check. Example: code 0 while m_iStep is still INFO_DOWN makes
        /// checkRrturnCode return true, so the zip download starts unless Cancel was pressed. Code
        /// 111 shows the internet message, returns false and the dialog closes after 100 ms. The
        /// return value is always true.
        /// </summary>
        public bool notifyDownLoadUpdInfoLTxt(Int32 code)
        {
            bool bRetVal = true;

            if ((checkRrturnCode(code)) && (!m_bCancel))
            {
                // okの場合、ダウンロード処理を開始。
                m_downloadManager.startFileDownloadLpdUpdZip(notifyDownLoadZip);
            }
            else
            {
                // dialogをclose
                timClose.Interval = 100;
                timClose.Enabled = true;

            }
            // The step advances after either branch, so the zip callback's code 0 is read with its
            // data-download meaning.
            m_iStep = ELensDownloadingFuncStep.E_LENS_DOWN_DATA_DOWN;

            return bRetVal;
        }
        /// <summary>
        /// Callback for the zip download. The result of checkRrturnCode is ignored: the lens status
        /// is redrawn only on code 0, and the dialog closes 100 ms later whatever the code is.
        /// Because m_iStep is DATA_DOWN here, code 0 first shows the message keyed
        /// E_STR_DWNLOAD_ERROR_MESSAGE, before the redraw.
        /// </summary>
        public bool notifyDownLoadZip(Int32 code)
        {
            bool bRetVal = true;

            checkRrturnCode(code);
            if (code == 0)
            {
                // okの場合、次の処理では、最終的にLensStatusを再描画する。

                MainWindow.GetInstance(null).updateLensStatus();
            }


            timClose.Interval = 100;
            timClose.Enabled = true;


            return bRetVal;
        }


        /// <summary>
        /// Sets the flag and calls the manager's parameterless info-download overload. If the info
        /// callback runs afterwards, it sees the flag and closes the dialog instead of starting the
        /// zip download.
        /// </summary>
        private void btnDownCancel_Click(object sender, EventArgs e)
        {
            // Cancel処理
            m_bCancel = true;

            m_downloadManager.startFileDownloadUpdInfoLTxt();
        }


        /// <summary>
        /// Maps a download result code to a warning message and a continue flag. Only code 0 during
        /// the info step returns true. Codes that carry a message key show a box titled with the
        /// warning text, while -1, 101 and unknown codes return false without a box. Example: 201
        /// shows the low-space message and returns false.
        /// </summary>
        private bool checkRrturnCode(Int32 code)
        {
            bool bRetVal = false;
            String sMessage = null;
            String sStringTextEnumsStr = null;

            switch (code)
            {
                
                case -2:
                    sMessage = StringTextEnums.E_STR_DWNLOAD_ERROR_PARM.ToString();
                    break;
                case -1:
                    break;
                case 0:
                    if (ELensDownloadingFuncStep.E_LENS_DOWN_DATA_DOWN == m_iStep)
                    {
                        sMessage = StringTextEnums.E_STR_DWNLOAD_ERROR_MESSAGE.ToString();
                        bRetVal = false;
                    }
                    else
                    {
                        bRetVal = true;
                    }
                    break;
                case 101:
                    // The newer-state key goes into sStringTextEnumsStr, not sMessage, so no box
                    // is shown. That variable is reassigned only inside the message branch.
                    sStringTextEnumsStr = StringTextEnums.E_STR_DWNLOAD_STATE_NEWER.ToString();
                    bRetVal = false;
                    break;
                case 102:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_INTERNET.ToString();
                    break;
                case 111:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_INTERNET.ToString();
                    break;
                case 121:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_INTERNET.ToString();
                    break;
                
                case 201:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_LOW_SPACE.ToString();
                    break;
                case 211:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_LOW_SPACE.ToString();
                    break;
                
                case 221:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_LOW_SPACE.ToString();
                    break;
                case 301:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_SETTINGS.ToString();
                    break;
                case 901:
                    sMessage = StringTextEnums.E_STR_MSGDLG_LDUD_SETTINGS.ToString();
                    break;
                default:
                    sMessage = null;
                    break;
            }


            // メッセージがあれば、結果をダイアログ表示
            if (null != sMessage)
            {
                // header
                String sValue = StringTextEnums.E_STR_MSGDLG_WARNING.ToString();
                sStringTextEnumsStr = StringTextUtility.GetStringText(sValue);

                String sMessageTitle = null;
                // The title and body are resolved like the constructor's texts. A missing name or
                // missing data gives an empty string, and data with a null Text leaves the value
                // null.
                if (sStringTextEnumsStr == null)
                {
                    sMessageTitle = "";
                }
                else
                {
                    StringTxtData sStringOutputText = PreferenceManager.getStringTxtData(sStringTextEnumsStr);
                    if (sStringOutputText == null)
                    {
                        sMessageTitle = "";
                    }
                    else
                    {
                        if (null != sStringOutputText.Text)
                        {
                            sMessageTitle = sStringOutputText.Text;
                        }
                    }
                }
                
                // textbox

                sStringTextEnumsStr = StringTextUtility.GetStringText(sMessage);

                String sMessageLText = null;
                if (sStringTextEnumsStr == null)
                {
                    sMessageLText = "";
                }
                else
                {
                    StringTxtData sStringOutputText = PreferenceManager.getStringTxtData(sStringTextEnumsStr);
                    if (sStringOutputText == null)
                    {
                        sMessageLText = "";
                    }
                    else
                    {
                        if (null != sStringOutputText.Text)
                        {
                            sMessageLText = sStringOutputText.Text;
                        }
                    }
                }

                // Repaints the dialog before the modal message box is shown.
                Invalidate();
                MessageBox.Show(sMessageLText, sMessageTitle, MessageBoxButtons.OK);
            }
            
            return bRetVal;
        }


    }
}
