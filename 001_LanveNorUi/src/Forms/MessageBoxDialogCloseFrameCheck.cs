/*
 * Shows a message with its OK button hidden and closes itself on a timer, after first asking the
 * main window to close its frame-check window. The timer starts when the form is shown and re-arms
 * itself on each tick. On the first tick it calls closeFrameCheckWindow if a main window was
 * passed, and on the sixth tick it unhooks the handler, closes the form and disposes it. Only the
 * two-argument constructor stores the main window.
 */
using System;
using System.Windows.Forms;

using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// メッセージと閉じるボタンを表示するだけのダイアログクラスです。
    /// </summary>
    public partial class MessageBoxDialogCloseFrameCheck : MessageBoxDialogBase
    {

        private LanveNor.MainWindow m_mainForm;
        /// <summary>
        /// Counts handled ticks starting from 0. Each tick that finds it below 5 increments it.
        /// </summary>
        private int timerCount;

        public MessageBoxDialogCloseFrameCheck()
        {
            InitializeComponent();

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }
        public MessageBoxDialogCloseFrameCheck(string sStringTextEnums)
            : base(sStringTextEnums)
        {
            // This class's own InitializeComponent runs after the base constructor has built the
            // OK button, so hiding the button is applied on top of the base layout.
            InitializeComponent();

            foreach (System.Windows.Forms.Control control in Controls)
            {
                control.TabIndex = 0;
                control.TabStop = false;
            }
        }

        public MessageBoxDialogCloseFrameCheck(String sStringTextEnums, LanveNor.MainWindow mainForm)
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
        ~MessageBoxDialogCloseFrameCheck()
        {

        }


        #region timer 制御
        protected override void OnShown(EventArgs e)
        {
            timer.Enabled = true;
            base.OnShown(e);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The timer is disabled while a tick is handled and re-enabled only when more ticks
            // are wanted. The designer leaves Interval at the Timer default of 100 ms, so the
            // close comes about 600 ms after the form is shown.
            timer.Enabled = false;

            if (timerCount < 5) //Tick回数2回では MainWindow::closeFrameCheckWindow() が間に合わず、checkWin.Close()できなかった
            {
                if (timerCount == 0 && m_mainForm != null)
                {
                    //--- 外部Frameを先に閉じる
                    m_mainForm.closeFrameCheckWindow();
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
