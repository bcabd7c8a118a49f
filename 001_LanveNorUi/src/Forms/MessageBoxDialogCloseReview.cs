/*
 * Shows a message with its OK button hidden and closes itself on a timer, after first asking the
 * main window to close its review window. The timer starts in OnShown and re-arms itself on each
 * tick. On the first tick it calls closeReviewWindow(false) if a main window was stored, and on
 * the sixth tick it unhooks the handler, closes the form and disposes it. Only the two-argument
 * constructor stores the main window, so the other constructors just show the text and close.
 */
using System;
using System.Windows.Forms;

using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// メッセージと閉じるボタンを表示するだけのダイアログクラスです。
    /// </summary>
    public partial class MessageBoxDialogCloseReview : MessageBoxDialogBase
    {
        private LanveNor.MainWindow m_mainForm;
        /// <summary>
        /// Counts handled ticks starting from 0. Once it reaches 5, the next tick closes the form.
        /// </summary>
        private int timerCount;

        public MessageBoxDialogCloseReview()
        {
            InitializeComponent();

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }
        public MessageBoxDialogCloseReview(string sStringTextEnums)
            : base(sStringTextEnums)
        {
            // This runs after the base constructor has created the OK button, so the button is
            // hidden on top of the base layout.
            InitializeComponent();

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }

        public MessageBoxDialogCloseReview(String sStringTextEnums, LanveNor.MainWindow mainForm)
            : base(sStringTextEnums)
        {
            InitializeComponent();

            m_mainForm = mainForm;

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }



        /// <summary>
        /// 【デストラクタ】
        /// </summary>
        ~MessageBoxDialogCloseReview()
        {

        }


        #region timer 制御
        /// <summary>
        /// Started after showing, so the ticks are counted while this notice is visible. MainWindow and
        /// X3IEditWindow close the review windows before showing it and pass no main form.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            timer.Enabled = true;
            base.OnShown(e);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The timer is disabled while the tick is handled. Example: ticks with counts 0 to 4
            // re-arm it, the sixth tick closes, and at the default 100 ms interval that is about
            // 600 ms after showing.
            timer.Enabled = false;

            if (timerCount < 5)
            {
                // The review window is closed only on the first tick. The remaining ticks give it
                // time to go away before this notice closes.
                if (timerCount == 0 && m_mainForm != null)
                {
                    //--- 外部Frameを先に閉じる
                    m_mainForm.closeReviewWindow(false);
                }
                timerCount++;
                timer.Enabled = true;
            }
            else
            {
                timer.Tick -= new EventHandler(timer_Tick);
                Close(); //---外部Frameが閉じた後に、メッセージウィンドウを閉じる
                base.Dispose(); //---ずっと表示されててminimizeしても残ってしまうので、明示的に開放する
            }
        }
        #endregion
    }
}
