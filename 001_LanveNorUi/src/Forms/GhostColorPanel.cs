/*
 * Shows one checkbox, chkGCC, that turns the usGCRemovalColor adjustment on or off and reports
 * each change as 1 or 0 through the palette callbacks inherited from CtmPalettePanel. The
 * AdjustParam setter loads the checkbox from incoming adjustment parameters and records the
 * parameter ID that later changes are reported under. chkGcc_Enable can lock the box before that
 * load. The base flag setting, written through batchSetting, decides whether a change goes to the
 * batch callback or the single one. A transparent child panel, tpDispArea, marks the band around
 * the checkbox that the mouse-leave handler uses to close a popped-up tooltip, and HandleDestroyed
 * releases the tooltips and that panel.
 */
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using System;
using System.Windows.Forms;
using System.Drawing;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    public partial class GhostColorPanel : CtmPalettePanel
    {
        // チップヘルプ用のツールチップオブジェクト
        private ToolTip tp;

        // ポップアップ表示に使用するツールチップオブジェクト
        private ToolTip showTp;

        // 各コントロールがポップアップのトリガーとする領域左肩座標
        private Panel tpDispArea;

        // 固有のチップヘルプを使用するコントロールのチップ文字列
        private StringTxtData txtData;

        // M:A-1 Start
        public Boolean m_batchSetting = false; // baskなたら TRUE

        /// <summary>
        /// Write-only; storing true routes later checkbox changes to CbPaletteParamBatch instead of
        /// CbPaletteParam, because chkGCC_CheckedChanged reads the base field setting assigned
        /// here.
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
        }
        // M:A-1 End


        #region "プロパティ"
        private Boolean chkGccStatus = true;
        /// <summary>
        ///ゴーストカットチェックBOXのEAdjustmentParametersのID
        ///(使用範囲：chkGCC_CheckedChanged)
        /// </summary>
        protected EAdjustmentParameters eCkbGccId { get; set; }
        #endregion

        /// <summary>
        /// The setter discards its value, so capability data does not change this panel.
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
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
                    Boolean isEnable = false;

                    // chkGcc_Enable(false) takes precedence: the box is shown checked but cannot
                    // be changed, whatever the incoming parameters hold, and eCkbGccId keeps its
                    // earlier value.
                    if (!this.isChkGcc_Enable())
                    {
                        this.chkGCC.Enabled = false;
                        this.chkGCC.Checked = true;
                    }
                    else if (this.chkGCC.Enabled = SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usGCRemovalColor))
                    {
                        // Reaching this line means the assignment in the condition above enabled
                        // chkGCC because the field is present; only the value 1 checks it, so 0 or
                        // any other value such as 2 leaves it unchecked.
                        if (value.usGCRemovalColor == 1)
                        {
                            this.chkGCC.Checked = true;
                        }
                        else
                        {
                            this.chkGCC.Checked = false;
                        }

                        // Records the ID that chkGCC_CheckedChanged sends with each change; until
                        // this branch has run once, eCkbGccId holds its default.
                        this.eCkbGccId = EAdjustmentParameters.E_FID_usGCRemovalColor;
                        isEnable = true;
                    }

                    // Panel-wide enabling depends only on the process version and runs after the
                    // checkbox branches, so a disabled panel still carries the checkbox state set
                    // above.
                    if (value.eProcessVersion == LanveNor.Common.EProcessVersion.E_PROCESS_FFFE
                        || value.eProcessVersion == LanveNor.Common.EProcessVersion.E_PROCESS_FFFE)
                    {
                        this.Enabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                    }

                    // Runs after all enable and check states are set, so the base view update and
                    // the repaint see the final state; any exception in this setter is caught and
                    // discarded, leaving whatever state was reached.
                    this.paletteViewChange();
                    this.Refresh();
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// チェックボックスのチェック状態が変更されたイベントを受け、調整パレットの取得
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        protected void chkGCC_CheckedChanged(System.Object sender, LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventArgs e)
        {
            // A setting value of true selects the batch path; if CbPaletteParamBatch is null the
            // change is dropped rather than sent to CbPaletteParam. Example: checking the box in
            // batch mode calls CbPaletteParamBatch(eCkbGccId, usValue 1).
            if (setting == true) // M:A-1
            {
                if (null != this.CbPaletteParamBatch) // M:A-1
                {
                    AdjustChangeParam subParam = new AdjustChangeParam();
                    if (chkGCC.Checked)
                    {
                        subParam.usValue = 1;
                    }
                    else
                    {
                        subParam.usValue = 0;
                    }
                    // The parameter object is disposed as soon as the callback returns, so the
                    // callback must not keep it.
                    this.CbPaletteParamBatch(eCkbGccId, subParam);
                    subParam.Dispose();
                    return;
                }
            }  // M:A-1
            else // M:A-1
            {
                // Single-parameter path: the same 1 or 0 encoding, sent only when CbPaletteParam
                // is set.
                if (null != this.CbPaletteParam)
                {
                    AdjustChangeParam subParam = new AdjustChangeParam();
                    if (chkGCC.Checked)
                    {
                        subParam.usValue = 1;
                    }
                    else
                    {
                        subParam.usValue = 0;
                    }
                    this.CbPaletteParam(eCkbGccId, subParam);
                    subParam.Dispose();
                }
            }
        }


        /// <summary>
        /// ゴーストフィルタ有効化
        /// </summary>
        /// <param name="enable"></param>
        public void chkGcc_Enable(Boolean enable)
        {
            // The flag is only stored; it takes effect at the next AdjustParam assignment, so call
            // this before loading parameters.
            this.chkGccStatus = enable;
        }

        /// <summary>
        /// ゴーストフィルタ有効Status
        /// </summary>
        public Boolean isChkGcc_Enable()
        {
            return this.chkGccStatus;
        }

        #region "ライフサイクル"

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GhostColorPanel()
        {
            // Must run first: the tooltip band below is placed and sized from chkGCC, which
            // InitializeComponent creates.
            InitializeComponent();

            // ゴーストカットのパレット全体でチップヘルプを有効にする
            tpDispArea = new Panel();
            // With the designer values (chkGCC at y 30 and height 15, panel width 239) the band
            // starts at (1, 25) and is 237 by 25, five pixels above and below the checkbox.
            tpDispArea.Location = new Point(1, chkGCC.Location.Y - 5);
            tpDispArea.Size = new Size(this.Width - 2, chkGCC.Height + 10);
            tpDispArea.BackColor = Color.Transparent;

            tpDispArea.SendToBack();
            this.Controls.Add(tpDispArea);

            // 固有のチップヘルプが必要なStringTextを取得(GetStringを使わない理由は、番号がずれると一番下になるから)
            txtData = Utility.getStringTxt(StringTextEnums.E_STR_TT_TS_ADJ_COLOR_GCC.ToString());

            // チップヘルプを初期化
            InitToolTips();

            // MouseLeaveイベントのコントロールにマウスが乗らず、直接、規定範囲からカーソルが外れた場合の対応
            this.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            // The panel, the checkbox and the band share one handler, so the popup can be closed
            // whichever of them the cursor leaves.
            this.chkGCC.MouseLeave += new EventHandler(ctl_CommonMouseLeave);
            this.tpDispArea.MouseLeave += new EventHandler(ctl_CommonMouseLeave);

            // The tooltips and tpDispArea are released when the window handle is destroyed.
            this.HandleDestroyed += new EventHandler(GhostColorPanel_HandleDestroyed);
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
                // earlier ToolTip remaining alongside the new one.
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

            // 関連するコントロールにチップヘルプを設定
            tp.SetToolTip(chkGCC, txtData.Text);
        }

        /// <summary>
        /// ツールチップの表示前イベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void tp_Popup(object sender, PopupEventArgs e)
        {
            e.Cancel = true;
            Point mousePoint = this.PointToClient(Cursor.Position);

            // 各コントロールがポップアップのトリガーとする範囲
            Rectangle tpDispAreaRect = new Rectangle(tpDispArea.Location, tpDispArea.Size);

            if (tpDispAreaRect.Contains(new Point(mousePoint.X, mousePoint.Y)) && showTp == null)
            {
                //Show
                this.showTp = new ToolTip();
                this.showTp.Show(txtData.Text, tpDispArea, -100, 30, 10000);
            }
        }


        /// <summary>
        /// コントロールからマウスカーソルが離れたイベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void ctl_CommonMouseLeave(object sender, EventArgs e)
        {
            // Returns early once HandleDestroyed has set tpDispArea to null.
            if (tpDispArea == null) { return; }

            // 表示中にカーソルが外れた場合は手動で非表示にする
            Point mousePoint = this.PointToClient(Cursor.Position);

            // 表示対象エリアの矩形
            Rectangle tpDispAreaRect = new Rectangle(tpDispArea.Location, tpDispArea.Size);

            // The cursor is converted to the panel's client coordinates, the same space as
            // tpDispArea's bounds, so the popup closes only when the cursor is outside the band;
            // moving between chkGCC and the band keeps it open.
            if (!tpDispAreaRect.Contains(new Point(mousePoint.X, mousePoint.Y)))
            {
                if (this.showTp != null)
                {
                    this.showTp.Hide((System.Windows.Forms.Control)sender);
                    this.showTp.Active = false;
                    this.showTp.Dispose();
                }
                // Cleared even when nothing was shown, so a later popup can be created.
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
        private void GhostColorPanel_HandleDestroyed(object sender, EventArgs e)
        {
            //ポップアップさせたツールチップが存在したら
            if (this.showTp != null)
            {
                this.showTp.Dispose();
                this.showTp = null;
            }

            //チップヘルプが存在したら
            if (this.tp != null)
            {
                this.tp.Dispose();
                this.tp = null;
            }

            //背景TPが存在したら
            if (this.tpDispArea != null)
            {
                // tpDispArea is also disposed and set to null here, which the mouse-leave handler
                // checks before using it.
                this.tpDispArea.Dispose();
                this.tpDispArea = null;
            }
        }
        #endregion
    }
}
