/*
 * Shows a message with an OK button, centered on the screen. One constructor takes prepared
 * display data, applies its text, color and font, and for long messages moves the label up and
 * makes it taller. The other passes a text key and an optional file name to the base. Only the key
 * constructor runs this class's own InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;


using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// メッセージとOKボタンを表示するだけのダイアログクラスです。
    /// </summary>
    public partial class MessageBoxDialogOK : MessageBoxDialogBase
    {
        /// <summary>
        /// 【コンストラクタ】
        /// </summary>
        /// <param name="Msg">メッセージ</param>
        public MessageBoxDialogOK(UiMessageCreater Msg)
            : base(Msg)
        {
            StartPosition = FormStartPosition.CenterScreen;
            // Sets the same text the base constructor already applied.
            ctmShadowLabelDialogMessage1.Text = Msg.sOutputText.Text;

            string Msg2 = Msg.sOutputText.Text;
            // Counts lines after turning CRLF into LF. Example: five lines move the base label
            // from Y 43 to 38 and grow its height from 57 to 62, while four lines or fewer leave
            // it unchanged.
            string[] lines = Msg2.Replace("\r\n", "\n").Split('\n');
            if (lines.Length > 4) //行数が、複数行ある場合は、メッセージの位置を上の方にシフトさせる。
            {
                // The shift is skipped when the label is less than 5 px from the top, so Y never
                // goes negative.
                int upOffset = ctmShadowLabelDialogMessage1.Location.Y >= 5 ? 5 : 0;
                Point newLocation = new Point(ctmShadowLabelDialogMessage1.Location.X, ctmShadowLabelDialogMessage1.Location.Y - upOffset);
                ctmShadowLabelDialogMessage1.Location = newLocation;

                Size size = new Size(ctmShadowLabelDialogMessage1.Size.Width, ctmShadowLabelDialogMessage1.Size.Height + 5);
                ctmShadowLabelDialogMessage1.Size = size;
            }

            ctmShadowLabelDialogMessage1.ForeColor = Msg.sOutputText.StringColor;
            ctmShadowLabelDialogMessage1.Font = Msg.sOutputText.StringFont;
            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }

        }

        /// <summary>
        /// 【コンストラクタ】
        /// </summary>
        /// <param name="sStringTextEnums">メッセージ</param>
        public MessageBoxDialogOK(String sStringTextEnums, String filename = null)
            : base(sStringTextEnums, filename)
        {

            // StartPosition is set before InitializeComponent, and this class's designer code does
            // not change it, so it stays CenterScreen.
            StartPosition = FormStartPosition.CenterScreen;
            InitializeComponent();

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }

        /// <summary>
        /// 【デストラクタ】
        /// </summary>
        ~MessageBoxDialogOK()
        {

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
