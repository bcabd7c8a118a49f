/*
 * Base dialog form that other dialogs derive from. It sets a dark tool-window look, hides the
 * taskbar entry and routes keys and system commands. When Text is given a key that begins with
 * "E_STR_", the looked-up string replaces it, but only inside the process whose name begins with
 * the configured executable name. Escape closes the dialog and Enter raises EnterKeyDown.
 * Maximizing is blocked, while minimize and restore are applied to every open form of the
 * application.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 共通処理用Dialog
    /// </summary>
    public class CtmDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Enterキーハンドらのデリゲート
        /// </summary>
        /// <param name="sender">実行元発生のinstance</param>
        /// <param name="e">実行イベントの引数</param>
        public delegate void EnterKeyEventHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Enterキーハンドラのイベント
        /// </summary>
        public event EnterKeyEventHandler EnterKeyDown;

        /// <summary>
        /// ウィンドウのテキストを取得、または設定します<br/>
        /// プロセスによって多言語使い分け
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;

                //多言語化メソッド（プロセス処理制限付き）
                Process self = Process.GetCurrentProcess();
                // Translation runs only when the current process name starts with the configured
                // executable name; in any other host process the key string is kept as written.
                if (self != null && self.ProcessName.StartsWith(LanveNor.Common.LanveNorUtility.ExeProcessname.sExeProcessName))
                {
                    // setStringTxt assigns this.Text again, so this setter is re-entered with the
                    // looked-up string; that nested call translates again only if the new string
                    // also starts with "E_STR_".
                    setStringTxt(value);
                }
                if (self != null) self.Dispose();
            }
        }

        /// <summary>
        /// ダイアログクラス<br/>
        /// コンストラクタ
        /// </summary>
        public CtmDialog()
            : base()
        {
            this.InitializeComponent();

            //ちらつき防止
            this.DoubleBuffered = true;
			
			// すべてのControlに対してTabIndex,TabStopを再設定する。
			foreach (System.Windows.Forms.Control control in this.Controls)
			{
				control.TabIndex = 0;
				control.TabStop = false;
			}

            //アイコン
            this.Icon = LanveNor.Properties.Resources.BRIREREL5_icon;

            //タスクバー非表示
            this.ShowInTaskbar = false;

            //[ESC]キーの押下で、ウィンドウを終了可能か
            this.bEscKeyClose = true;
        }

        /// <summary>
        /// ウィンドウメッセージを処理します
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x0112: //WM_SYSCOMMAND
                    // The low four bits of WParam are used by the system, so they are masked off
                    // before matching; for example 0xF032 becomes 0xF030 and still counts as
                    // maximize.
                    switch ((int)m.WParam & 0xfff0)
                    {
                        case 0xF030: //SC_MAXIMIZE
                            // Returning before base.WndProc swallows the command, so the title bar
                            // and system menu cannot maximize the dialog.
                            return;
                        case 0xF020: //SC_MINIMIZE
                            //全ウィンドウを閉じる
                            FormCollection fc = Application.OpenForms;
                            // Every open form, this one included, is minimized; the break then
                            // lets base.WndProc handle the original command as well.
                            for (int i = 0; i < fc.Count; i++)
                            {
                                fc[i].WindowState = System.Windows.Forms.FormWindowState.Minimized;
                            }
                            break;
                        case 0xF120: //SC_RESTORE
                            //全ウィンドウを開く
                            FormCollection f = Application.OpenForms;
                            for (int i = 0; i < f.Count; i++)
                            {
                                f[i].WindowState = System.Windows.Forms.FormWindowState.Normal;
                            }
                            break;
                    }
                    break;
                case 0x0232: //WM_EXITSIZEMOVE
                    break;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// [ESC]キーでの処理が、Close。または、閉じない。
        /// </summary>
        public bool bEscKeyClose { get; set; }

        /// <summary>
        /// 最小化、最大化ボタンの制御を初期化
        /// </summary>
        protected void initialzeMinMaxControl()
        {
            if (this.FormBorderStyle == FormBorderStyle.FixedToolWindow || this.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                this.MinimizeBox = false;
                this.MaximizeBox = false;
            }

            // The constructor hides the taskbar entry; only a form that still offers minimizing
            // gets it back, so it can be restored after being minimized.
            if (this.MinimizeBox)
            {
                this.ShowInTaskbar = true;
            }
        }

        /// <summary>
        /// スペシャルキーの処理
        /// </summary>
        /// <param name="keyData">Keyの種類</param>
        /// <returns>正常終了：true 異常終了：false</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // [ESC]キーで機能ウィンドウを閉じる
            if (this.ControlBox == true && keyData == Keys.Escape && this.bEscKeyClose == true)
            {
                // Escape closes only when the form has a control box and bEscKeyClose is still
                // true; returning true stops further handling of the key.
                this.Close();
                return true;
            }
            else if (keyData == Keys.Return && this.EnterKeyDown != null)
            {
                // Enterキーで処理
                this.EnterKeyDown(null, null);
                // Handlers receive a null sender and null args, so they must not read either;
                // Enter is consumed only when at least one handler is attached.
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// 多言語対応 Texプロパティ変更後に呼出
        /// </summary>
        /// <param name="member">対象文字列</param>
        private void setStringTxt(string member)
        {
            // テキストデータ
            if (member.StartsWith("E_STR_"))
            {
                // A null lookup result blanks the caption, while a result with null Text leaves
                // the key string unchanged.
                LanveNor.Manager.PreferenceManager.StringTxtData strData = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(member);
                if (strData != null)
                {
                    if (strData.Text != null)
                    {
                        this.Text = strData.Text;
                    }
                }
                else
                {
                    this.Text = "";
                }
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtmDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CtmDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
