/*
 * Button that sets Universal so CtmButton's paint stretches the skin over the whole client area,
 * and leaves all painting to CtmButton. ProcessCmdKey catches Tab without Shift and, when
 * TabKeyDownEvent has subscribers, raises that event and consumes the key, so the usual focus move
 * does not happen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using LanveNor.Common;
using LanveNor;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class CtmCmnButton : CtmButton
    {
        #region Fields

        private System.ComponentModel.Container components = null;

        #endregion

        #region WndProc

        /// <summary>
        /// Operation dealing with a specific message.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// constructor
        /// </summary>
        public CtmCmnButton()
        {
            // この呼び出しは、Windows.Forms フォーム デザイナで必要です。
            InitializeComponent();

            // Each of the four skins below ends as null whether or not its block runs; the On
            // skins from CtmButton remain, and when the chosen skin is null OnPaint draws no
            // image.
            Universal = true;
            if (clickImage != null)
            {
                clickImage = LanveNor.Properties.Resources.Universal_Btn_click;
                clickImage = null;
            }
            if (rolloverImage != null)
            {
                rolloverImage = LanveNor.Properties.Resources.Universal_Btn_rollover;
                rolloverImage = null;
            }
            if (stayImage != null)
            {
                stayImage = LanveNor.Properties.Resources.Universal_Btn_stay;
                stayImage = null;
            }
            if (nonactive != null)
            {
                nonactive = LanveNor.Properties.Resources.Universal_Btn_stay;
                nonactive = null;
            }
        }
        #endregion

        #region Begin OnPaint

        /// <summary>
        /// 描画イベント
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        #endregion

        #region Begin ProcessCmdkey

        /// <summary>
        /// TabキーのProcessKeyイベント
        /// </summary>
        public event EventHandler TabKeyDownEvent;

        /// <summary>
        /// ProcessKeyイベント発行のタイミングをキーダウン時に変更
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 押下された修飾キーを取得します。
            Keys modifierKeys = keyData & Keys.Modifiers;
            // 押下された修飾キーが Shift キーのみであるかを調べます。
            Keys shiftKey = Keys.Shift;
            // Ctrl or Alt without Shift goes to the standard handling; any combination that
            // includes Shift, such as Ctrl+Shift, goes on to the Tab test.
            if (modifierKeys != Keys.None && (modifierKeys & shiftKey) == Keys.None)
            {
                // Alt、Ctrl キーのいずれかが押下されている場合、標準処理に任せます。
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // 押下されたキーを取得します。
            Keys keyValue = keyData & Keys.KeyCode;
            if (keyValue == Keys.Tab)
            {
                //Shift＋Tabを指定時には標準の動作
                if (ModifierKeys == Keys.Shift)
                {
                    // ModifierKeys reads the live keyboard state and must be exactly Shift, so
                    // Shift+Tab moves focus back as usual while Ctrl+Shift+Tab still reaches the
                    // custom event.
                    return base.ProcessCmdKey(ref msg, keyData);
                }
                //イベントが登録されていなければ、標準処理に任せる
                if (TabKeyDownEvent != null)
                {
                    //独自キーダウンイベント
                    TabKeyDownEvent(this, new EventArgs());
                    // Returning true marks the key as handled, so no focus change follows the
                    // event.
                    return true;
                }
            }
            // Keys other than Tab, and Tab with no subscribers, get the standard handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// リソースを解放する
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

            if (clickImage != null)
            {
                clickImage.Dispose();
            }
            if (rolloverImage != null)
            {
                rolloverImage.Dispose();
            }
            if (stayImage != null)
            {
                stayImage.Dispose();
            }
            if (nonactive != null)
            {
                nonactive.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
