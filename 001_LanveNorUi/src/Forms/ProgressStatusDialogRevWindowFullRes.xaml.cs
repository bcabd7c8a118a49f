using System;
using CoreGraphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Resources;
using LanveNor.Main;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 逆窓用の開発向け画像処理ダイアログ。
    /// Loopカウントがリアルタイムで処理カウントと進むので、作り上げるの進捗率の特殊設定有り。
    /// ファイル毎にカウントをリセットしているので、ファイル毎に進捗率がリセットされる。
    /// 仕様変更が予定されている。
    /// </summary>
    public partial class ProgressStatusDialogRevWindowFullRes : ProgressStatusDialogBaseController
    {
        /// <summary>
        /// 処理のキャンセル状況
        /// </summary>
        private bool IsCanceld
        {
            // Write-only. Cancellation is taken in through dialogCancel, and this property cannot
            // be read back.
            set { }
        }

        /// <summary>
        /// 処理Loop数
        /// WYSIWYG試験。
        /// </summary>
        public int iStep
        {
            // Loop count of the processing. The class summary notes that counts reset for each
            // file, so progress restarts per file.
            set { }
        }

        /// <summary>
        /// 解析スタート判定
        /// </summary>
        public bool isInterruptStart
        {
            // Write-only flag marking that analysis has started.
            set { }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="delegateProgressBarFunc"></param>
        /// <param name="cancelManagerCallBack"></param>
        public ProgressStatusDialogRevWindowFullRes(DelegateProgressBarFunc delegateProgressBarFunc, MainProcess.CancelManager.funcCancelPtr cancelManagerCallBack)
            : base()
        {
            // The progress-bar delegate and the cancel callback passed in are not stored by this
            // constructor. Only the XAML controls are built here.
            InitializeComponent();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {

        }

        /// <summary>
        /// キャンセル処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void dialogCancel(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 終了処理
        /// MainProcess.isMeasureEnd()内で呼び出される。
        /// 高頻度でタイマー呼び出しされるので、数百マイクロ秒かけて初期化処理を実行する　=　処理落ちする。
        /// </summary>
        public void FinishCtl()
        {
        }
    }
}
