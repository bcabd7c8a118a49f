/*
 * Shows a message followed by the application's log folder path, and creates that folder under the
 * local application data directory if it does not exist. The string constructor first lets the
 * base resolve the text as a key. It then replaces the label with the raw message, a line break
 * and the folder path, and sets the button caption to a literal OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 汎用メッセージクラス(原則使用禁止。用途がなければこの場を借りて)
    /// </summary>
    public partial class MessageBoxDialogGeneralPurpose : MessageBoxDialogBase
    {
        private String m_LogDir;

        public MessageBoxDialogGeneralPurpose()
        {
            InitializeComponent();

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }

        }

        public MessageBoxDialogGeneralPurpose(String sMessage)
            : base(sMessage)
        {
            InitializeComponent();

            // The path is the user's local application data folder with two fixed subfolders and
            // \Log appended.
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            folderPath += @"\DORTANEX\NorvaTro";
            folderPath += @"\Log";

            // CreateDirectory also creates any missing parent folders, so the whole chain exists
            // afterwards.
            if (Directory.Exists(folderPath) == false)
            {
                //ログディレクトリ無し
                Directory.CreateDirectory(folderPath);
            }

            m_LogDir = folderPath;

            // The raw argument is used here, not the base lookup result, and the label assignment
            // below replaces whatever the base set.
            sMessage += "\r\n";
            sMessage += m_LogDir;
            // メッセージ設定処理メソッドコール
            InitializeComponentMessageBoxDialog(sMessage);

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }

        /// <summary>
        /// 【デストラクタ】
        /// </summary>
        ~MessageBoxDialogGeneralPurpose()
        {

        }

        /// <summary>
        /// メッセージ設定処理
        /// </summary>
        /// <param name="sMessage">メッセージ</param>
        private void InitializeComponentMessageBoxDialog(String sMessage)
        {
            // メッセージ設定
            ctmShadowLabelDialogMessage1.Text = sMessage;
            
            ctmCmnButtonMessageBoxOK.Text = "OK";

        }



        /// <summary>
        /// OKボタンクリック処理
        /// </summary>
        /// <param name="sender">コントローラ</param>
        /// <param name="e">動作</param>
        private void ctmCmnButtonMessageBoxOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
