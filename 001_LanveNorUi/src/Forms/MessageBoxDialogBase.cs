/*
 * Serves as the base dialog that shows a shadowed message label and an OK button, and the other
 * message dialogs derive from it. Each constructor builds the designer controls and then fills the
 * label in one of two ways. It either copies a StringTxtData together with its color and font, or
 * it looks up a text key, falls back to the raw string and appends an optional file name. Every
 * constructor removes all controls from the tab order, and the two message constructors also turn
 * off closing by Escape. The OK button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// メッセージと閉じるボタンを表示するだけのダイアログクラスです。
    /// </summary>
    public partial class MessageBoxDialogBase : CtmDialog
    {
        public MessageBoxDialogBase()
        {
            InitializeComponent();
            initialzeMinMaxControl();


            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }
        public MessageBoxDialogBase(UiMessageCreater Msg)
        {
            InitializeComponent();
            initialzeMinMaxControl();


            // Msg.sOutputText is a StringTxtData, so this call resolves to the one-argument
            // overload, which also applies its color and font.
            InitializeComponentMessageBoxDialog(Msg.sOutputText);

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }

            bEscKeyClose = false;
        }


        /// <summary>
        /// 【コンストラクタ・メッセージ設定用】
        /// </summary>
        /// <param name="sStringTextEnums">メッセージ</param>
        public MessageBoxDialogBase(String sStringTextEnums, String filename = null)
        {
            InitializeComponent();

            initialzeMinMaxControl();


            // メッセージ設定処理メソッドコール
            InitializeComponentMessageBoxDialog(sStringTextEnums, filename);


            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }

            // DialogのEscapeキークローズ禁止
            bEscKeyClose = false;
        }



        /// <summary>
        /// 【デストラクタ】
        /// </summary>
        ~MessageBoxDialogBase()
        {

        }

        /// <summary>
        /// メッセージ設定処理
        /// </summary>
        /// <param name="sStringTextEnums">メッセージ</param>
        private void InitializeComponentMessageBoxDialog(String sStringTextEnums, String filename)
        {
            // When the lookup finds display data, its Text is used; otherwise the key string
            // itself is shown.
            StringTxtData sStringOutputText = Utility.GetStringTxt4Control(sStringTextEnums);

            // メッセージ設定
            if (sStringOutputText != null)
            {
                ctmShadowLabelDialogMessage1.Text = sStringOutputText.Text;
            }
            else
            {
                ctmShadowLabelDialogMessage1.Text = sStringTextEnums;
            }

            //ファイル名指定があれば付け加える
            if (!String.IsNullOrEmpty(filename))
            {
                // Example: filename "a.csv" adds a new line reading " [ a.csv ] ". A null or empty
                // filename adds nothing.
                ctmShadowLabelDialogMessage1.Text += "\n [ " + filename + " ] ";
            }

        }
        /// <summary>
        /// メッセージ設定処理
        /// </summary>
        /// <param name="sStringTextEnums">メッセージ</param>
        private void InitializeComponentMessageBoxDialog(StringTxtData sStringTextEnums)
        {
            // メッセージ設定
            ctmShadowLabelDialogMessage1.Text = sStringTextEnums.Text;
            // Unlike the string overload, this one also takes the label color and font from the
            // data.
            ctmShadowLabelDialogMessage1.ForeColor = sStringTextEnums.StringColor;
            ctmShadowLabelDialogMessage1.Font = sStringTextEnums.StringFont;
        }



        /// <summary>
        /// OKボタンクリック処理
        /// </summary>
        /// <param name="sender">コントローラ</param>
        /// <param name="e">動作</param>
        private void ctmCmnButtonMessageBoxOK_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult OK and makes it the form's
            // AcceptButton.
            Close();
        }
    }
}
