/*
 * A simple modal progress dialog on ProgressStatusDialogBaseController. Its members cover the run:
 * start, per-item and end thread delegates, the item count, the cancel flag, the result count, and
 * the start and end percentages of the progress bar. Each of these is a property with a setter
 * only, so values assigned to them cannot be read back through them. One constructor takes the
 * count and the three phase delegates, the other takes nothing, and both build the same XAML
 * layout. Code in the same assembly learns about completion through the internal Finish event.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Platform;
using CoreGraphics;
using UIKit;
using ObjCRuntime;
using LanveNor.Ui.Resources;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// シンプルなProgressStatusDialog。メッセージボックスのみ書き換えられ、
    /// 任意のスレッド呼び出し処理、番号の振り分け、件数の割り当てが可能。
    /// </summary>
    public partial class ProgressStatusDialogNormal : ProgressStatusDialogBaseController
    {
        /// <summary>
        /// 処理開始スレッド関数
        /// </summary>
        private DelegateThreadFuncStart? _delegateThreadFuncStart
        {
            // Private and write-only, so only this class can assign the start-phase delegate.
            set { }
        }

        /// <summary>
        /// 画像単位処理スレッド関数
        /// スレッド開始前前提は、起動するスレッドは引数式でされるので、キャストを確認しておく事。
        /// </summary>
        private DelegatThreadFuncNext? _delegatThreadFuncNext
        {
            // The start, next and end delegates have distinct types, so a callback for one phase
            // cannot be assigned to another phase's property.
            set { }
        }

        /// <summary>
        /// 処理終了スレッド関数
        /// </summary>
        private DelegateThreadFuncEnd? _delegateThreadFuncEnd
        {
            set { }
        }

        /// <summary>
        /// 処理対象データ数
        /// </summary>
        private int _maxCount
        {
            // The item count is private and has no getter, so it can only be assigned from inside
            // this class.
            set { }
        }
        /// <summary>
        /// The cancel state is private and write-only, so outside code can neither read nor set it
        /// directly.
        /// </summary>
        private bool IsCanceld
        {
            set { }

        }
        /// <summary>
        /// Callers can assign a result count here but cannot read one back through this property.
        /// </summary>
        public int ResultCount
        {
            set { }
        }

        /// <summary>
        /// プロセスバーのスタート値。
        /// </summary>
        public int StartCompletePercentage
        {
            set { }
        }

        /// <summary>
        /// This pairs with StartCompletePercentage; both are public and write-only.
        /// </summary>
        public int EndCompletePercentage
        {
            set { }
        }

        /// <summary>
        /// コンストラクタ
        /// ProgressStatusDialogControllerで使用される。
        /// </summary>
        public ProgressStatusDialogNormal()
            : base()
        {
            // This builds the XAML layout once per instance, after the explicit base constructor
            // has run.
            InitializeComponent();

        }

        /// <summary>
        /// 一括設定処理用の初期化
        /// </summary>
        private void Initialize4BatchSetting()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// ProgressStatusDialogControllerで使用される。
        /// 廃止予定。
        /// </summary>
        /// <param name="maxCount"></param>
        /// <param name="delegateThreadFuncStart"></param>
        /// <param name="delegatThreadFuncNext"></param>
        /// <param name="delegateThreadFuncEnd"></param>
        public ProgressStatusDialogNormal(int maxCount, DelegateThreadFuncStart delegateThreadFuncStart,
                                    DelegatThreadFuncNext delegatThreadFuncNext,
                                    DelegateThreadFuncEnd delegateThreadFuncEnd)
            : base()
        {
            // This overload also chains to the base explicitly and builds the same layout, so
            // either constructor leaves the page in the same visual state.
            InitializeComponent();

        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
        }
        /// <summary>
        /// スレッド呼び出し関数。
        /// 処理対象が1枚の場合、１枚目を読み込む前にキャンセルが押された場合、即時キャンセルする際はリターン処理が必要。
        /// </summary>
        private void funcStart()
        {
        }

        /// <summary>
        /// Finish is internal here, unlike the public Finish in ProgressStatusDialogBatch, so only
        /// code in this assembly can subscribe. It stays null until someone does.
        /// </summary>
        internal event EventHandler? Finish;

        /// <summary>
        /// OKボタンイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void dialogOk(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// キャンセルボタンイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>

        public void dialogCancel(object sender, EventArgs e)
        {
        }
    }
}
