/*
 * A button-like user control that swaps its BackgroundImage among six caller-supplied images,
 * depending on whether it is enabled, on mouse and focus events, and on an optional on/off switch
 * state. mouseEnterFunc picks the hover image and mouseLeaveFunc picks the resting image; the
 * other handlers mostly route into these two. A press either flips the switch state (switch mode)
 * or shows the click image, and the release restores the hover image. Each invalidation resizes
 * the control to its image when AutoSize is on, and turns switch mode on once both "on" images are
 * assigned. Enter and Space are raised through ProcessKeyDown instead of the default key handling,
 * and WndProc drops any message that LanveNorUtility.isUiPartsUnavailableWMMsg flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// カスタムボタンクラス
    /// </summary>
    public class CtmButtonRepair : UserControl
    {
        #region プロパティ
        /// <summary>
        /// 保持画像ます
        /// </summary>
        public Image ImageStay { set; get; }

        /// <summary>
        /// オンの保持画像ます
        /// </summary>
        public Image ImageStayOn { set; get; }

        /// <summary>
        /// ロールオーバ画像
        /// </summary>
        public Image ImageRollover { set; get; }

        /// <summary>
        /// オンのロールオーバ画像
        /// </summary>
        public Image ImageRolloverOn { set; get; }

        /// <summary>
        /// 非アクティブ画像
        /// </summary>
        public Image ImageNonActive { set; get; }

        /// <summary>
        /// クリック画像
        /// </summary>
        public Image ImageClick { set; get; }

        /// <summary>
        /// マウスダウン回数
        /// </summary>
        private ushort m_usEnterCount;

        /// <summary>
        /// スイッチのプロパティ
        /// </summary>
        public bool bSwitch { set; get; }

        /// <summary>
        /// スイッチのステータス　:初期値Off
        /// </summary>
        private bool m_bSwitchStatus;

        /// <summary>
        /// スイッチのステータスのプロパティ
        /// </summary>
        public bool bSwitchStatus
        {
            get
            {
                return m_bSwitchStatus;
            }
            set
            {
                // The setter redraws the resting image at once through mouseLeaveFunc, so a change
                // made in code shows ImageStayOn or ImageStay without waiting for a mouse event.
                // OnMouseDown writes the field directly and does not go through this setter.
                m_bSwitchStatus = value;
                mouseLeaveFunc();
            }
        }

        /// <summary>
        /// ピッカーのモード
        /// </summary>
        public E_SELF_ADJ ePicerMode { set; get; }
        /// <summary>
        /// 特殊UIの有効/無効
        /// </summary>
        public bool IsIsSpecialUiEnable { set; get; }
        /// <summary>
        /// 特殊UIの有効/無効(こっちは「設定していれば追加表示/無しであれば非表示」)
        /// </summary>
        public bool IsIsSpecialUiEnableEx { set; get; }

        #region ToolTipTextプロパティ
        /// <summary>
		/// Gets or sets ToolTip Text
		/// </summary>
		[Category( "Behavior" ), Description( "Gets or sets ToolTip Text" ), Browsable( true )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public string ToolTipText
		{
			get;
			set;
		}
        #endregion ToolTipTextプロパティ
        /// <summary>
        /// 各フラグ成分
        /// </summary>
        public bool bFocusedMouseOperation { get; set; }

        #endregion プロパティ

        #region Constractor
        /// <summary>
        /// Constractor
        /// </summary>
        public CtmButtonRepair()
            : base()
        {
            //初期化処理
            InitializeComponent();
            // Switch mode starts off. OnInvalidated turns it on once both ImageRolloverOn and
            // ImageStayOn are assigned.
            bSwitch = false;
            ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
        }
        #endregion Constractor

        #region Method Override
        #region メソッド
        /// <summary>
        /// 表示中文字列非活性化オーバーライド
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            //背景状態の更新
            updateBackGroundStatus();
            // The image is chosen before base raises EnabledChanged, so handlers of that event
            // already see the new image.
            base.OnEnabledChanged(e);
        }
        /// <summary>
        /// 表示秩序メソッドのオーバーライド
        /// </summary>
        public override void Refresh()
        {
            //更新
            updateBackGroundStatus();
            // The image is recomputed from the current state before the repaint that base.Refresh
            // requests.
            base.Refresh();
        }
        /// <summary>
        /// 背景の状態更新
        /// </summary>
        private void updateBackGroundStatus()
        {
            //選択画像非アクティブ
            if (!Enabled)
            {
                //非アクティブ画像
                if (checkNullpo(ImageNonActive))
                {
                    // If the control is disabled and ImageNonActive is null, the current image is
                    // left as it is.
                    BackgroundImage = ImageNonActive;
                }
            }
            else
            {
                //マウスリーブ処理
                mouseLeaveFunc();
            }
        }
        /// <summary>
        /// マウスダウンメソッド
        /// </summary>
        /// <param name="e">MouseEventargs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // This marks the interaction as mouse-driven. While it stays true on a TabStop button,
            // mouseEnterFunc shows the resting image instead of the hover image. OnGotFocus clears
            // it.
            bFocusedMouseOperation = true;
            //スイッチ処理
            if (bSwitch)
            {
                //「スイッチング」
                if (m_bSwitchStatus)
                {
                    // Each press flips the switch state between on and off.
                    m_bSwitchStatus = false;
                }
                else
                {
                    m_bSwitchStatus = true;
                }
                //オンのロールオーバ画像状態
                if (m_bSwitchStatus)
                {
                    //オンのロールオーバー画像処理
                    if (checkNullpo(ImageRolloverOn))
                    {
                        // Only a change to "on" sets an image here. After a change to "off", the
                        // old image stays until a later enter, leave or release picks one.
                        BackgroundImage = ImageRolloverOn;
                    }
                }
            }
            else
            {
                //クリック画像
                if (checkNullpo(ImageClick))
                {
                    // Non-switch buttons show ImageClick while the mouse is held down.
                    BackgroundImage = ImageClick;
                }
            }
            //「ダウン時の回数のインクリメント」
            m_usEnterCount++;
        }
        /// <summary>
        /// マウスアップメソッド
        /// </summary>
        /// <param name="e">MouseEventargs</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The press counter is non-zero only after a mouse-down on this control. A release
            // with no counted press therefore leaves the image alone. A release after a press
            // brings back the hover image and resets the counter.
            base.OnMouseUp(e);
            //ダウン時の回数
            if (m_usEnterCount > 0)
            {
                //エンターメソッド
                mouseEnterFunc();
                //クリア
                m_usEnterCount = 0;
            }
        }
        /// <summary>
        /// マウスエンター時のメソッドのオーバーライド
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            //エンタメソッド処理
            mouseEnterFunc();
        }
        /// <summary>
        /// マウスエンタメソッド
        /// </summary>
        private void mouseEnterFunc()
        {
            // A TabStop button whose focus came from the mouse gets the resting image here, so a
            // clicked button does not keep looking hovered.
            if (this.TabStop && bFocusedMouseOperation)
            {
                mouseLeaveFunc();
                return;
            }
            //スイッチオンのロールオーバー
            if (bSwitch && m_bSwitchStatus && checkNullpo(ImageRolloverOn))
            {
                // The switch-on hover image takes priority. If ImageRolloverOn is null, the code
                // falls through to the plain ImageRollover.
                BackgroundImage = ImageRolloverOn;
                return;
            }
            //ロールオーバー画像
            if (checkNullpo(ImageRollover))
            {
                BackgroundImage = ImageRollover;
            }
        }
        /// <summary>
        /// マウスリーブ時のメソッドのオーバーライド
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            //リーブメソッド処理
            mouseLeaveFunc();
        }
        /// <summary>
        /// マウスリーブメソッド
        /// </summary>
        private void mouseLeaveFunc()
        {
            //ボタンが無効のときの非アクティブ画像
            if (!Enabled && checkNullpo(ImageNonActive))
            {
                // Priority is: inactive image when disabled, then the switch-on resting image,
                // then the plain resting image. Each step falls through when its image is null. If
                // all of them are null, BackgroundImage keeps its previous value.
                BackgroundImage = ImageNonActive;
                return;
            }
            //スイッチオンのステイ画像
            if (bSwitch && m_bSwitchStatus && checkNullpo(ImageStayOn))
            {
                BackgroundImage = ImageStayOn;
                return;
            }
            //ステイ画像
            if (checkNullpo(ImageStay))
            {
                BackgroundImage = ImageStay;
            }
        }
        /// <summary>
        /// 対象のヌルポ判定
        /// </summary>
        /// <param name="target">チェック対象</param>
        /// <returns>null以外なら正常</returns>
        private bool checkNullpo(object target)
        {
            // The result is simply target != null.
            if (target == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// フォーカスが外れたメソッド
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLostFocus(EventArgs e)
        {
            //現在のフォームから
            Form currentForm = FindForm();
            // Form.ActiveForm is the application's active form. When this control's form is not
            // the active one, the image and press counter are reset so the button does not stay
            // drawn as hovered or pressed.
            if (currentForm != Form.ActiveForm)
            {
                //マウスリーブ処理
                mouseLeaveFunc();
                m_usEnterCount = 0;
            }
            if (TabStop)
            {
                // A TabStop button always goes back to its resting image when it loses focus.
                // Invalidate also runs OnInvalidated (size and switch check) before the repaint.
                mouseLeaveFunc();
                m_usEnterCount = 0;
                this.Invalidate();
            }
            // Base is called last, so LostFocus subscribers see the reset state.
            base.OnLostFocus(e);
        }
        /// <summary>
        /// マウスムーブ
        /// </summary>
        /// <param name="e">System.Windows.Forms.MouseEventArgs</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }
        /// <summary>
        /// 大きさを自動調整する処理
        /// </summary>
        private void changeSize()
        {
            // With AutoSize on (InitializeComponent turns it on), the control takes the size of
            // its current image. For example, the initial 67x45 becomes 80x30 for an 80x30 image.
            // Setting Height raises OnSizeChanged again, which re-enters here. That call sets
            // Width, the next call finds both equal, and the recursion stops.
            if (AutoSize && checkNullpo(BackgroundImage))
            {
                //画像の大きさと異なるとき
                if (((Height != BackgroundImage.Height) || Width != BackgroundImage.Width))
                {
                    //ボタンコントロールの「高さ」「幅」
                    Height = BackgroundImage.Height;
                    Width = BackgroundImage.Width;
                }
            }
        }
        /// <summary>
        /// Sizeの更新
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Runs after base, so any SizeChanged handler sees the size before it is snapped to
            // the image.
            changeSize();
        }
        /// <summary>
        /// 再描画時のイベント
        /// </summary>
        /// <param name="e">InvalidateEventArgs</param>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            //Sizeの調整
            changeSize();
            //「スイッチ（有効）」
            if (!bSwitch)
            {
                // Switch mode is checked only while it is off. This method never turns it back
                // off, so removing the "on" images later leaves it on.
                if (ImageRolloverOn != null && ImageStayOn != null)
                {
                    bSwitch = true;
                }
                else
                {
                    bSwitch = false;
                }
            }
        }
        /// <summary>
        /// Windowsメッセージを処理します。
        /// </summary>
        /// <param name="m">System.Windows.Forms.Messageパラメータ</param>
        protected override void WndProc(ref Message m)
        {
            //ユーザインターフェース部品が使用できない場合
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                // メッセージを処理しません
                m.Result = System.IntPtr.Zero;
                // A zero result and no call to base means the control ignores the message
                // completely.
                return;
            }
            base.WndProc(ref m);
        }
        #region ProcessKeyDownイベント
        /// <summary>
        /// 「ProcessKeyDown」イベントを提供する
        /// </summary>
        public event EventHandler ProcessKeyDown;

        /// <summary>
        /// ダイアログキーの処理をプレビューする
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // ボタンにフォーカスがあるかどうか関係なくEnterキー or Spaceキーが押されたらダイアログを表示する。
            if (keyData == Keys.Enter || keyData == Keys.Space)
            {
                // Enter and Space skip default dialog-key processing, so they do not reach base.
                // Only ProcessKeyDown subscribers are told about them, whether or not they exist.
                if (ProcessKeyDown != null)
                {
                    ProcessKeyDown(this, new EventArgs());
                }
            }
            else
            {
                //既定のダイアログキー処理
                base.ProcessDialogKey(keyData);
            }
            // True is returned for every key, even after base processing, so the key always counts
            // as handled.
            return true;
        }
        #endregion ProcessKeyDownイベント
        /// <summary>
        /// フォーカスをゲットしたときの処理
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnGotFocus(EventArgs e)
        {
            if (TabStop)
            {
                // Keyboard focus on a TabStop button shows the hover image, unless the focus came
                // from a mouse press. The flag is read before it is cleared.
                mouseEnterFunc();
                this.Invalidate();
                bFocusedMouseOperation = false;
            }
            base.OnGotFocus(e);
        }

        #endregion
        #endregion Method Override

        #region イベント
        /// <summary>
        /// ダブルクリックイベント
        /// ダブルクリックをクリックとして処理する
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void CtmButtonRepair_DoubleClick(Object sender, EventArgs e)
        {
            // A double click is routed to OnClick, so a fast second press still counts as a click.
            OnClick(e);
        }
        #endregion イベント

        #region IDisposable メンバ
        /// <summary>
        /// IDisposableの処理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components stays null in the code shown, so only base disposal runs unless a
            // container is assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtmButtonRepair
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.DoubleBuffered = true;
            this.Name = "CtmButtonRepair";
            this.Size = new System.Drawing.Size(67, 45);
            this.DoubleClick += new System.EventHandler(this.CtmButtonRepair_DoubleClick);
            this.ResumeLayout(false);
        }
        #endregion

        #region フィールド変数
        /// <summary>
        /// 親コンポーネント
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion フィールド変数
    }
}
