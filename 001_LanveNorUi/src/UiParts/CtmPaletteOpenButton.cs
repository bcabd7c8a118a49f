/*
 * Draws a flat, borderless button whose face is one of six images. The image depends on a toggle,
 * m_bTicked, which selects the Close image set when true and the Open set when false, and on a
 * pointer state: stay, click or rollover. Mouse overrides update that state and invalidate, and
 * OnPaint picks the image; while focused it always shows the rollover image of the current set.
 * ProcessCmdKey raises TabKeyDownEvent or TabShiftKeyDownEvent for Tab and Shift+Tab and swallows
 * keys while TabKeyFlag is true; gaining focus clears that flag. WndProc drops any message that
 * LanveNorUtility.isUiPartsUnavailableWMMsg flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.ComponentModel;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// 開閉ボタン。
    /// </summary>
    public class CtmPaletteOpenButton : System.Windows.Forms.Button
    {
        #region メンバ

        /// <summary>
        /// ボタンの状態を表す列挙型。
        /// </summary>
        private enum BtmStatus : byte
        {
            /// <summary>
            /// 滞在・通常状態。
            /// </summary>
            Stay = 0,
            /// <summary>
            /// クリック状態。
            /// </summary>
            Click = 1,
            /// <summary>
            /// ロールオーバー状態。
            /// </summary>
            Rollover = 2
        };
        /// <summary>
        /// 押下状態か否かを表すフラグ。
        /// </summary>
        private bool m_bTicked;
        /// <summary>
        /// ボタンの現在の状態を示すフラグ。
        /// </summary>
        private BtmStatus BtmSts;

        // メッセージ
        const int WM_RBUTTONDBLCLK = 0x0206;
        /// <summary>
        /// Standard Win32 message numbers for right- and middle-button down, up and double-click.
        /// </summary>
        const int WM_RBUTTONDOWN   = 0x0204;
        const int WM_RBUTTONUP     = 0x0205;
        const int WM_MBUTTONDBLCLK = 0x0209;
        const int WM_MBUTTONDOWN   = 0x0207;
        const int WM_MBUTTONUP     = 0x0208;

        /// <summary>
        /// Tabキーが押されたかどうの情報。
        /// </summary>
        public bool TabKeyFlag = false;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 押下状態。設定時は再描画する。
        /// </summary>
        public bool bTicked
        {
            // The setter repaints but leaves BtmSts alone. The mouse path flips m_bTicked directly
            // in OnMouseDown instead of going through this property.
            get
            {
                return m_bTicked;
            }
            set
            {
                m_bTicked = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gates the toggle in OnMouseDown; it starts true.
        /// </summary>
        private bool seton = true;

        /// <summary>
        /// 画像（閉状態）。
        /// </summary>
        private Image ClickImg = global::LanveNor.Properties.Resources.PalBar_Close_click;
        /// <summary>
        /// Close-set images, used while m_bTicked is true. Each has a public property: clickImage,
        /// stayImage or rolloverImage.
        /// </summary>
        private Image StayImg = global::LanveNor.Properties.Resources.PalBar_Close_stay;
        private Image RolloverImg = global::LanveNor.Properties.Resources.PalBar_Close_rollover;
        /// <summary>
        /// 画像（開状態）。
        /// </summary>
        private Image OnClickImg = global::LanveNor.Properties.Resources.PalBar_Open_click;
        /// <summary>
        /// Open-set images, used while m_bTicked is false. OnClickImg has no public property, so
        /// the pressed face of this set is always the resource default.
        /// </summary>
        private Image OnStayImg = global::LanveNor.Properties.Resources.PalBar_Open_stay;
        private Image OnRolloverImg = global::LanveNor.Properties.Resources.PalBar_Open_rollover;

        #endregion メンバ

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public CtmPaletteOpenButton()
        {
            // Designer からサポートされています
            InitializeComponent();

            this.BackColor = Color.Transparent;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;

            // Sized from the closed stay image; images assigned later through the properties do
            // not resize the button.
            this.Height = global::LanveNor.Properties.Resources.PalBar_Close_stay.Height;
            this.Width  = global::LanveNor.Properties.Resources.PalBar_Close_stay.Width;
        }

        /// <summary>
        /// コントロールをクリックされた時に使用する画像[アクセス指定子］。
        /// </summary>
        public Image clickImage
        {
            // None of the image setters invalidate, so a new image appears only at the next
            // repaint.
            set
            {
                ClickImg = value;
            }
            get
            {
                return ClickImg;
            }
        }

        /// <summary>
        /// コントロールが滞在状態の時に使用する画像。
        /// </summary>
        public Image stayImage
        {
            set
            {
                StayImg = value;
            }
            get
            {
                return StayImg;
            }
        }
        /// <summary>
        /// コントロールがロールオーバー状態の時に使用する画像。
        /// </summary>
        public Image rolloverImage
        {
            set
            {
                RolloverImg = value;
            }
            get
            {
                return RolloverImg;
            }
        }

        /// <summary>
        /// コントロールが滞在状態の時に使用する画像。
        /// </summary>
        public Image onStayImage
        {
            set
            {
                OnStayImg = value;
            }
            get
            {
                return OnStayImg;
            }
        }
        /// <summary>
        /// コントロールがロールオーバー状態の時に使用する画像。
        /// </summary>
        public Image onrolloverImage
        {
            set
            {
                OnRolloverImg = value;
            }
            get
            {
                return OnRolloverImg;
            }
        }

        /// <summary>
        /// コントロール上でマウスボタンが押された時に発生するイベント。
        /// </summary>
        /// <param name="e">イベントデータ。</param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The toggle happens on press, not on click, for any mouse button that reaches
            // OnMouseDown. Each press flips the button between the Close and Open image sets.
            if ( seton )
            {
                if( m_bTicked == true )
                {
                    m_bTicked = false;
                }
                else
                {
                    m_bTicked = true;
                }
            }

            // The click state lasts until release or leave, and OnPaint uses it only while the
            // button is unfocused.
            BtmSts = CtmPaletteOpenButton.BtmStatus.Click;
            Invalidate();
        }
        /// <summary>
        /// コントロール上でマウスボタンが離れた時に発生するイベント。
        /// </summary>
        /// <param name="e">イベントデータ。</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // On release the pointer is still over the button, so the state becomes rollover
            // rather than stay.
            BtmSts = CtmPaletteOpenButton.BtmStatus.Rollover;
            Invalidate();
        }

        /// <summary>
        /// コントロール上にマウスカーソルが入った時に発生するイベント。
        /// </summary>
        /// <param name="e">イベントデータ。</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            BtmSts = CtmPaletteOpenButton.BtmStatus.Rollover;
            Invalidate();
        }
        /// <summary>
        /// コントロール上からマウスカーソルが離れた時に発生するイベント。
        /// </summary>
        /// <param name="e">イベントデータ。</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving always returns to stay, even if the button is still pressed.
            base.OnMouseLeave(e);
            BtmSts = CtmPaletteOpenButton.BtmStatus.Stay;
            Invalidate();
        }

        /// <summary>
        /// 再描画命令が出た時のイベント。
        /// </summary>
        /// <param name="pe">ペイントイベントの引数。</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            // While focused, the pointer state is ignored and the current set's rollover image is
            // shown; the click and stay faces appear only without focus.
            if (this.Focused)
            {
                if (m_bTicked)
                {
                    // デフォルトはこれ。
                    this.Image = RolloverImg;
                }
                else
                {
                    this.Image = OnRolloverImg;
                }
            }
            else
            {
                if (m_bTicked)
                {
                    switch (BtmSts)
                    {
                        case CtmPaletteOpenButton.BtmStatus.Click:
                            // Goes through the clickImage property, which returns ClickImg; the
                            // other cases read the fields directly.
                            this.Image = this.clickImage;
                            break;
                        case CtmPaletteOpenButton.BtmStatus.Rollover:
                            this.Image = RolloverImg;
                            break;
                        case CtmPaletteOpenButton.BtmStatus.Stay:
                            this.Image = StayImg;
                            break;
                        default:
                            this.Image = StayImg;
                            break;
                    }
                }
                else
                {
                    switch (BtmSts)
                    {
                        case CtmPaletteOpenButton.BtmStatus.Click:
                            this.Image = OnClickImg;
                            break;
                        case CtmPaletteOpenButton.BtmStatus.Rollover:
                            this.Image = OnRolloverImg;
                            break;
                        case CtmPaletteOpenButton.BtmStatus.Stay:
                            this.Image = OnStayImg;
                            break;
                        default:
                            this.Image = OnStayImg;
                            break;
                    }
                }
            }
            // The image is chosen before base.OnPaint, so the base button draws that picture in
            // this same pass.
            base.OnPaint(pe);
        }

        /// <summary>
        /// Tabキーが押された時のキーハンドラメソッド。
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        public event System.EventHandler TabKeyDownEvent;
        public event System.EventHandler TabShiftKeyDownEvent;
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Passes straight to base any key whose modifiers lack Shift: Ctrl+Tab has Control
            // only and goes to base. Plain Tab (no modifiers) and Shift+Tab continue below, as
            // does Ctrl+Shift+Tab, because the Shift bit is set.
            Keys key = (keyData & Keys.Modifiers);

            if (key != System.Windows.Forms.Keys.None && (key & System.Windows.Forms.Keys.Shift) == 0)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            Keys _keyCode = (keyData & Keys.KeyCode);

            if (_keyCode == System.Windows.Forms.Keys.Tab)
            {
                // Checks the live keyboard state, not keyData, and requires Shift alone.
                // Ctrl+Shift+Tab therefore fails this test and raises TabKeyDownEvent.
                if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
                {
                    // シフトキーがダウンしていたらシフトキーを知らせるイベント発生
                    if (TabShiftKeyDownEvent != null)
                    {
                        TabShiftKeyDownEvent(this, new System.EventArgs());
                    }
                }
                else
                {
                    // シフトキーがダウンしてないので、通常のタブキーを知らせるイベント発生
                    if (TabKeyDownEvent != null)
                    {
                        TabKeyDownEvent(this, new System.EventArgs());
                    }
                }
            }

            // The events above fire before this check, so a handler that sets TabKeyFlag makes
            // this call report the key handled and skip the form's own Tab navigation. While the
            // flag stays true, every key that passed the modifier test is swallowed.
            if (TabKeyFlag)
            {
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        protected override void WndProc(ref Message m)
        {

            // A flagged message is answered with a zero result and never reaches the base button,
            // so no click or state change follows from it.
            if (LanveNor.Common.LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = System.IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Gaining focus clears TabKeyFlag, so keys are passed on normally until a Tab handler
            // sets it again.
            TabKeyFlag = false;

            base.OnGotFocus(e);
            // Refresh repaints immediately, because OnPaint picks a different image while focused.
            Refresh();

        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Repaints at once so the unfocused image, chosen by BtmSts, replaces the focused
            // rollover image.
            Refresh();
        }
        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion コンポーネント デザイナで生成されたコード
    }
}
