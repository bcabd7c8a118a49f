/*
 * Shows a radio control for the srResidualMonochrome adjustment in the mono process mode, with a
 * label on each side beneath it. The AdjustParam setter loads the selected item and parameter ID
 * into the radio control and decides which parts are enabled. Every child control carries the same
 * tooltip text, but tp_Popup always cancels the standard tooltip. It instead shows a separate
 * ToolTip near the cursor while the cursor is inside the group-box rectangle. The shared
 * mouse-leave handler closes that popup once the cursor leaves the rectangle, and HandleDestroyed
 * releases both tooltips.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
    public partial class MonoResidualNoisePanel : CtmPalettePanel
    {
        // チップヘルプ用のツールチップオブジェクト
        private ToolTip tp;

        // ポップアップ表示に使用するツールチップオブジェクト
        private ToolTip showTp;

        // 各コントロールがポップアップのトリガーとする範囲
        private Rectangle tpDispAreaRect;

        // 固有のチップヘルプを使用するコントロールのチップ文字列
        private StringTxtData txtData;

        // M:A-1 Start
        public Boolean m_batchSetting = false; // baskなたら TRUE

        /// <summary>
        /// Write-only; stores the value in m_batchSetting and the base field setting, then calls
        /// reFormat, which hides the radio control's strings whether true or false is assigned.
        /// </summary>
        public Boolean batchSetting
        {
            set
            {
                m_batchSetting = value;
                setting = value;
                this.reFormat();
            }
        }

        public void reFormat()
        {
            this.ctmHorizon7RadioButton1.ShowString = false;
        }
        // M:A-1 End



        #region "プロパティ"
        public override ClassDllCapabilityData CapabilityData
        {
            // The setter discards its value, so capability data does not change this panel.
            set { ; }
        }

        /// <summary>
        /// 調整パレットの画像調整パラメータ情報
        /// </summary>
        public override ClassAdjustmentParameters AdjustParam
        {
            set
            {
                try
                {
                    // The assignment both sets the radio control's Enabled state and picks the
                    // branch: when the field is present the control is enabled and loaded.
                    if (this.ctmHorizon7RadioButton1.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_srResidualMonochrome))
                    {
                        // slNum becomes the selected item number, replacing the designer's 0xffff,
                        // and Id changes from the designer's E_FID_usWidth to the monochrome
                        // residual ID.
                        this.ctmHorizon7RadioButton1.iSelectItemNo = value.srResidualMonochrome.slNum;
                        this.ctmHorizon7RadioButton1.Id = EAdjustmentParameters.E_FID_srResidualMonochrome;
                        this.Enabled = true;
                        this.lblLeft.Enabled = true;
                        this.lblRight.Enabled = true;
                    }
                    else if (value.eProcessVersion == LanveNor.Common.EProcessVersion.E_PROCESS_FFFE
                        || value.eProcessVersion == LanveNor.Common.EProcessVersion.E_PROCESS_FFFE)
                    {
                        // The radio control was already disabled by the condition above; here the
                        // whole panel is disabled for this process version.
                        this.Enabled = false;
                    }
                    else
                    {
                        // Field absent: the panel stays enabled, but the radio control and both
                        // labels are disabled.
                        this.Enabled = true;
                        this.lblLeft.Enabled = false;
                        this.lblRight.Enabled = false;
                    }

                    // Runs after all enable states are final; any exception in this setter is
                    // caught and discarded, leaving whatever state was reached.
                    this.paletteViewChange();
                    this.Refresh();
                }
                catch (System.Exception)
                {
                }
            }
        }

        #endregion

        #region "ライフサイクル"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MonoResidualNoisePanel()
        {
            // Must run first: the stored height (92 with the designer size) and the tooltip
            // rectangle are both read from controls that InitializeComponent creates.
            InitializeComponent();

            // Mono用のパネルサイズを事前にメンバ変数に格納しておく
            m_HeightMaxSize = this.Size.Height;

            // コントロールの表示領域矩形情報をメンバ変数に格納
            tpDispAreaRect = new Rectangle(
                new Point(ctmHorizon7RadioButton1.ctmGroupBox.Location.X
                        , ctmHorizon7RadioButton1.ctmGroupBox.Location.Y),
                new Size(ctmHorizon7RadioButton1.ctmGroupBox.Width
                        , ctmHorizon7RadioButton1.ctmGroupBox.Height + 4));

            // 固有のチップヘルプが必要なStringTextを取得(GetStringを使わない理由は、番号がずれると一番下になるから)
            txtData = Utility.getStringTxt(StringTextEnums.E_STR_TT_TS_ADJ_COLOR_SUPPRESSION.ToString());

            // チップヘルプを初期化
            InitToolTips();

            // MouseLeaveイベントのコントロールにマウスが乗らず、直接、規定範囲からカーソルが外れた場合の対応
            this.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            // The panel, the labels and the radio control share one handler, so leaving any of
            // them can close the popup.
            this.lblLeft.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            this.lblRight.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            this.ctmHorizon7RadioButton1.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            // Walks the radio control's direct children; inside a group box every child must be a
            // CtmRadioButton, because the foreach casts each one, and the group box itself is
            // subscribed after its buttons.
            for (Int32 i = 0; i < this.ctmHorizon7RadioButton1.Controls.Count; i++)
            {
                if (this.ctmHorizon7RadioButton1.Controls[i] is LanveNor.Ui.Control.CtmGroupBox)
                {
                    foreach (LanveNor.Ui.Control.CtmRadioButton item in this.ctmHorizon7RadioButton1.Controls[i].Controls)
                    {
                        item.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
                    }
                }
                this.ctmHorizon7RadioButton1.Controls[i].MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            }

            // The tooltips are released when the window handle is destroyed.
            this.HandleDestroyed += new EventHandler(MonoResidualNoisePanel_HandleDestroyed);
        }
        #endregion

        #region "メソッド"

        /// <summary>
        /// チップヘルプを初期化する。
        /// </summary>
        public void InitToolTips()
        {
            // すでに生成したチップヘルプが存在かどうかを判定。
            if (tp != null)
            {
                //非アクティブにし、リソースを解放する
                tp.Active = false;
                // Disposing the previous instance lets InitToolTips be called again without the
                // earlier ToolTip and its Popup handler remaining.
                tp.Dispose();
                tp = null;
            }

            // チップヘルプを生成
            tp = new ToolTip();

            // 生成したチップヘルプのプロパティを設定
            tp.InitialDelay = 1000;    // ToolTipの表示までの時間(ミリ秒単位)
            tp.ReshowDelay = 1000;     // 複数のToolTipの表示間隔(ミリ秒単位)
            tp.AutoPopDelay = 10000;   // ToolTipが自動的に消えるまでの時間(ミリ秒単位)
            tp.ShowAlways = false;     // コントロールがアクティブでなくてもToolTipを表示するかどうか
            // With Popup always cancelled below, tp is never displayed; it only raises Popup when
            // the cursor rests on a registered control.
            tp.OwnerDraw = true;       // チップヘルプの描画を自分で行うか

            // Popするイベントを追加
            tp.Popup += new PopupEventHandler(tp_Popup);

            // 関連するコントロールにチップヘルプを設定
            tp.SetToolTip(this, txtData.Text);
            // The same text goes on the panel, both labels, the radio control and, in the loop,
            // every group box, radio button and other direct child, so Popup fires wherever the
            // cursor rests.
            tp.SetToolTip(this.lblLeft, txtData.Text);
            tp.SetToolTip(this.lblRight, txtData.Text);
            tp.SetToolTip(this.ctmHorizon7RadioButton1, txtData.Text);
            for (Int32 i = 0; i < this.ctmHorizon7RadioButton1.Controls.Count; i++)
            {
                if (this.ctmHorizon7RadioButton1.Controls[i] is LanveNor.Ui.Control.CtmGroupBox)
                {
                    foreach (LanveNor.Ui.Control.CtmRadioButton item in this.ctmHorizon7RadioButton1.Controls[i].Controls)
                    {
                        tp.SetToolTip(item, txtData.Text);
                    }
                }
                tp.SetToolTip(this.ctmHorizon7RadioButton1.Controls[i], txtData.Text);
            }
        }

        /// <summary>
        /// ツールチップの表示前イベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void tp_Popup(object sender, PopupEventArgs e)
        {
            // Cancelling suppresses tp every time; the text is shown only through showTp.
            e.Cancel = true;

            Point mousePoint = this.ctmHorizon7RadioButton1.PointToClient(Cursor.Position);
            // The cursor and the rectangle are both in ctmHorizon7RadioButton1's client
            // coordinates, and the null check keeps a single popup until the mouse-leave handler
            // clears it. Example: a cursor at (40, 10) shows the text at (40, 30) for 10 seconds.
            if (this.tpDispAreaRect.Contains(new Point(mousePoint.X, mousePoint.Y)) && this.showTp == null)
            {
                //Show
                this.showTp = new ToolTip();
                this.showTp.Show(txtData.Text, this.ctmHorizon7RadioButton1, mousePoint.X, mousePoint.Y + 20, 10000);
            }
        }

        /// <summary>
        /// コントロールからマウスカーソルが離れたイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ctl_CommonMouseLeave(object sender, EventArgs e)
        {
            // Uses the same coordinate space and rectangle as tp_Popup, so the popup closes only
            // when the cursor is outside the rectangle; moving between buttons inside it keeps the
            // popup open.
            Point mousePoint = this.ctmHorizon7RadioButton1.PointToClient(Cursor.Position);
            if (!this.tpDispAreaRect.Contains(new Point(mousePoint.X, mousePoint.Y)))
            {
                if (this.showTp != null)
                {
                    // Every subscribed sender is a control, so the cast holds, and Hide targets
                    // the control the cursor just left.
                    this.showTp.Hide((System.Windows.Forms.Control)sender);
                    this.showTp.Active = false;
                    this.showTp.Dispose();
                }
                // Cleared even when nothing was shown, so the next Popup can create a new one.
                this.showTp = null;
            }

            // やっぱりツールチップが反映されない場合があるので強制的に描く
            tp.Active = false;
            tp.Active = true;
        }

        /// <summary>
        /// コントロールが破棄されたイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void MonoResidualNoisePanel_HandleDestroyed(object sender, EventArgs e)
        {
            //ポップアップさせたツールチップが存在したら
            if (this.showTp != null)
            {
                // Both tooltips are disposed and set to null; the rectangle is a value type and
                // needs no release.
                this.showTp.Dispose();
                this.showTp = null;
            }

            //チップヘルプが存在したら
            if (this.tp != null)
            {
                this.tp.Dispose();
                this.tp = null;
            }
        }

        #endregion
    }
}
