using System;
using System.Windows.Forms;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// レビューウィンドウフルレゾ用進捗表示ダイアログ
    /// </summary>
    public class ProgressStatusDialogRevWindowFullRes : ProgressStatusDialogBase
    {
        #region フィールド

        private funcPtrPercentage m_progressBarCallBack;                    // パーセンテージ計算用コールバック

        private System.ComponentModel.IContainer components = null;         // 必要なデザイナ変数。
        private LanveNor.Ui.Control.CtmCmnButton btnCancel;           // キャンセルボタン

        #endregion

        /// <summary>
        /// パーセンテージ計算用コールバック
        /// </summary>
        public delegate int funcPtrPercentage(int iPercentage, IntPtr objData);

        #region プロパティ

        /// <summary>
        /// i段階目の処理
        /// </summary>
        public int iStep          { set { pgbProgressBar.Value = value; Invalidate(); } }

        /// <summary>
        /// 中断を開始したかどうか
        /// ※タイミング調整に使用
        /// </summary>
        public bool isInterruptStart { get; set; }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="CallBack">パーセンテージ計算用コールバック</param>
        public ProgressStatusDialogRevWindowFullRes(funcPtrPercentage CallBack)
        {
            m_progressBarCallBack = CallBack;

            InitializeComponent();

            // 表示コントロールの座標を調整する
            initialzeMinMaxControl();

            // プログレスバーのみ文言によって長さが変化するため、それを考慮する
            pgbProgressBar.Location = new System.Drawing.Point(this.ClientSize.Width / 2 - pgbProgressBar.Width / 2, pgbProgressBar.Location.Y);
            // 同様にキャンセルボタンも
            btnCancel.Location = new System.Drawing.Point(this.ClientSize.Width / 2 - btnCancel.Width / 2, btnCancel.Location.Y);

            // 属性の初期化
            isInterruptStart = false;

            // 編集不可パーツのタブ順をゼロにして、ダイアログにフォーカスが飛ぶようにする：2012.01.11
            foreach (System.Windows.Forms.Control ctrl in this.Controls) {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }

            btnCancel.Enabled = false;
        }

        #region イベントハンドラ

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // 1段階目に入ったらキャンセルを有効にする。これ以前でキャンセルするとフリーズする可能性が高い
            if (pgbProgressBar.Value > 0)
            {
                btnCancel.Enabled = true;
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// キャンセルボタン押下
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">パラメータ</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // 計算中断のコールバックを実行
            if (Main.MainProcess.CancelManager.funcCancelCallBack != null)
            {
                Main.MainProcess.CancelManager.funcCancelCallBack(E_AppCtrlID.E_APPCTRL_CANCEL_ID);
            }

            btnCancel.Enabled = false;
        }

        /// <summary>
        /// クローズ
        /// </summary>
        /// <param name="e">FormClosingEventArgs</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (pgbProgressBar.Value != 0)
            {
                if (btnCancel.Enabled)
                {
                    btnCancel_Click(this, null);
                }

                e.Cancel = true;
            }
            else
            {
                // ダイアログを閉じたとき(親画面で画像保存ボタン押下時)
                base.OnFormClosing(e);
            }
        }

        #endregion

        /// <summary>
        /// リソースのクリーンアップを行います。
        /// </summary>
        /// <param name="disposing">マネージ リソースは破棄に及びの場合は、true。</param>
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
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressStatusDialogRevWindowFullRes));
            this.btnCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.SuspendLayout();
            this.pgbProgressBar.Location = new System.Drawing.Point(75, 21);
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.bSeton = false;
            this.btnCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.clickImage")));
            this.btnCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(103, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("btnCancel.nonactive")));
            this.btnCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onrolloverImage")));
            this.btnCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onStayImage")));
            this.btnCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.rolloverImage")));
            this.btnCancel.Size = new System.Drawing.Size(95, 22);
            this.btnCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.stayImage")));
            this.btnCancel.Tab = false;
            this.btnCancel.TabIndex = 2;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "E_STR_MSGDLG_CANCEL";
            this.btnCancel.ticked = false;
            this.btnCancel.ToneDown = false;
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(302, 80);
            this.Controls.Add(this.btnCancel);
            this.Name = "ProgressStatusDialogRevWindowFullRes";
            this.Controls.SetChildIndex(this.pgbProgressBar, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);

        }
    }
}
