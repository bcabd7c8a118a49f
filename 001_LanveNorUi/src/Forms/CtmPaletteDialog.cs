/*
 * Implements a tool-window form that stacks collapsible adjustment panels inside a custom-scrolled
 * container and switches them between a color and a monochrome processing mode with two tab
 * buttons. Panels are registered through Add, which also registers their picker buttons and hooks
 * each panel's open button so the stack is laid out again whenever a panel expands or collapses.
 * Capability data, adjustment parameters and the change callback are pushed down to the panels
 * through property setters. A mode change updates the tab states, notifies the callback, recounts
 * the visible panels and re-stacks them. Runtime checks against PaletteDialog1 and PaletteDialog2
 * decide which preference fields receive the docking side, window position and client size on
 * show, hide, move end and closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Base form for the adjustment palettes. It owns the tab strip, the section bar and the
    /// scrolled panel stack. Subclasses are identified at runtime with "is PaletteDialog1" and "is
    /// PaletteDialog2" to choose their preference fields and owner callbacks.
    /// </summary>
    public class CtmPaletteDialog : Form
    {
        #region フィールド

        /// <summary>
        /// Declared height limit for the palette; the methods in this class size the window from
        /// other values.
        /// </summary>
        const int m_MaximumHeight = 1200;                  // 最大調整パレット縦サイズ（1280-80）

        /// <summary>
        /// Last capability process mode value that hid or showed the tabs (0 to 2, or 3); other
        /// values do not update it.
        /// </summary>
        private UInt16 m_usCapabProcessMode;              // 処理モード設定値

        // パレットタイプ
        LanveNor.Common.EProcessMode m_eProcessMode;

        /// <summary>
        /// Callback that receives mode changes; changeProcessMode skips notification while this is
        /// null.
        /// </summary>
        LanveNor.cbClassPaletteParamChange m_CbPaletteParam;

        /// <summary>
        /// Parameter identifier passed as the first argument when changeProcessMode invokes the
        /// callback.
        /// </summary>
        LanveNor.Common.EAdjustmentParameters m_Id;    // 調整パレット識別
        /// <summary>
        /// Number of panels reported visible by the last changePanelStatus call; OnActivated hides
        /// the form while it is zero.
        /// </summary>
        private int m_iPanelNum;                          // 処理モードで描画するパネル数

        /// <summary>
        /// Typed references used for docking state and move-end handling; only the one matching
        /// this instance's subclass is consulted.
        /// </summary>
        protected PaletteDialog1 m_AdjustPalette1Dlg;          // 調整ダイアログ1
        /// <summary>
        /// Checked only when m_AdjustPalette1Dlg is null in setMyMaximumSize, and only in the
        /// PaletteDialog2 branches elsewhere.
        /// </summary>
        protected PaletteDialog2 m_AdjustPalette2Dlg;          // 調整ダイアログ2

        /// <summary>
        /// Horizontal frame size (outer width minus client width), captured once in the constructor
        /// and added to the fixed 250 width when the form is top level.
        /// </summary>
        private int m_iWaku;

        #endregion
        #region プロパティ

        /// <summary>
        /// Overridable hook; the base form returns null.
        /// </summary>
        public virtual System.Windows.Forms.Control HeadControl
        {
            get { return null; }
        }

        /// <summary>
        /// Overridable hook; the base form returns null.
        /// </summary>
        public virtual System.Windows.Forms.Control TailControl
        {
            get { return null; }
        }

        /// <summary>
        /// Plain accessor; AdjustParam overwrites it with E_FID_usWidth before changing the mode.
        /// </summary>
        public LanveNor.Common.EAdjustmentParameters Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// Setting this stores the mode directly, without touching tabs, panels or the callback;
        /// use changeProcessMode through the tab handlers for that.
        /// </summary>
        public LanveNor.Common.EProcessMode eProcessMode
        {
            get { return m_eProcessMode; }
            set { m_eProcessMode = value; }
        }

        /// <summary>
        /// Read-only count recomputed by changePanelStatus.
        /// </summary>
        public int PanelNum
        {
            get { return m_iPanelNum; }
        }

        /// <summary>
        /// Write-only. Panels receive the data first, then the tab strip is shown or hidden from
        /// value.usProcessMode, which can resize the window.
        /// </summary>
        public LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            set
            {
                // Capability情報を各テーブルのパネルに伝える
                setCapabilityData2PanelsCtrl(value);
                // パネルのモノクロ／カラーをタブに反映する
                setColorOrMonoStatus2Tab(value.usProcessMode);
            }
        }

        /// <summary>
        /// Write-only. Every panel gets the parameter set and its process mode, then the tabs and
        /// panel stack switch to value.eProcessMode.
        /// </summary>
        public LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
        {
            set
            {
                // Any exception thrown here is caught and discarded, so the steps after the
                // failing one are skipped without a message.
                try
                {
                    // パネルに対して調整情報を設定する
                    foreach (System.Windows.Forms.Control rControl in pnlPaletteBase.Controls)
                    {
                        // Only CtmPalettePanel children are updated; other controls in the stack
                        // are passed over.
                        if (rControl is CtmPalettePanel)
                        {
                            ((CtmPalettePanel)rControl).eAdjustParamProcessMode = value.eProcessMode;
                            ((CtmPalettePanel)rControl).AdjustParam = value;
                        }
                    }

                    // ID設定（スケッチの調整で使用）
                    this.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;

                    // 各ボタン、表示パレットの状態を変更する
                    changeProcessMode(value.eProcessMode);

                    // Requests a repaint after the tab button states have changed.
                    this.Invalidate();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The setter reaches only the panels already added, so it has to run after all Add calls
        /// for every panel to receive the callback.
        /// </summary>
        public LanveNor.cbClassPaletteParamChange CbPaletteParam
        {
            // Returns the stored callback; changeProcessMode invokes it through this getter.
            get { return m_CbPaletteParam; }
            // Panels are updated before the field is stored, so m_CbPaletteParam still holds the
            // old callback while the loop runs.
            set
            {
                // このダイアログに配置されている全てのパネルに対して処理を入れる
                foreach (System.Windows.Forms.Control eControl in pnlPaletteBase.Controls)
                {
                    // パネルに対してのみ処理する
                    if (eControl is CtmPalettePanel)
                    {
                        ((CtmPalettePanel)eControl).CbPaletteParam = value;
                    }
                }

                // 保持
                m_CbPaletteParam = value;
            }
        }

        // セクションバー追加に伴いtabが見えなくなった問題への対応
        public bool SectionBarTab
        {
            // Reading returns the form's Enabled value; writing shows or hides the black strip
            // docked at the top behind the section bar.
            get { return this.Enabled; }
            // Only the visibility of pnlSectionBarTab changes; the docked layout below it moves up
            // or down by its 13-pixel height.
            set { pnlSectionBarTab.Visible = value;}
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// Builds the designer layout, then sets up painting, scrolling, tab buttons and the
        /// section bar hook. It ends by measuring the frame width.
        /// </summary>
        public CtmPaletteDialog()
        {
            // Must run first; every control referenced below is created here.
            InitializeComponent();

            // プロパティ、メソッドの初期化
            this.ShowInTaskbar = false;

            // ちらつき防止
            this.DoubleBuffered = true;
            // UserPaint together with the double-buffer styles below reduces flicker while the
            // panel stack is redrawn.
            this.SetStyle(ControlStyles.UserPaint, true);
            // WinForms accepts a transparent BackColor only after this style is set, so this line
            // has to come before the assignment below.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Combines the painting styles in a single call; all three stay on together.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Relies on SupportsTransparentBackColor having been enabled just above.
            this.BackColor = Color.Transparent;

            // スクロールバーの設定
            pnlPaletteBaseScroll.InnerControls = pnlPaletteBase;
            // Step size handed to the custom scroller for small scroll moves.
            pnlPaletteBaseScroll.iSmallChangeSize = 15;
            // The form handles the wheel itself and forwards it to the custom scroller; the
            // dialog's own WndProc does not pass the standard scroll messages on.
            this.MouseWheel += new MouseEventHandler(CtmPaletteDialog_MouseWheel);

            // 処理モードボタンの初期化
            this.btnColorMode.bTabMode = true;
            // Both buttons act as tabs, and neither is active until changeProcessMode marks one of
            // them.
            this.btnColorMode.bTabStatus = false;
            // Same tab setup for the monochrome button.
            this.btnMonoMode.bTabMode = true;
            // Starts inactive like the color tab.
            this.btnMonoMode.bTabStatus = false;

            // Undocking from the section bar is forwarded to the owner window; this is detached
            // again in Dispose.
            ctmSectionBar1.ChangeToFloatingDialog += ctmSectionBar1_ChangeToFloatingDialog;

            // Taken after InitializeComponent so the border style is applied. For example, Width
            // 266 and ClientSize.Width 250 give 16, and the top-level width is then fixed at 266.
            m_iWaku = Width - ClientSize.Width;
        }

        #endregion
        #region イベント

        #region マウスホイールスクロールイベント

        /// <summary>
        /// A positive Delta (wheel turned away from the user) scrolls up; zero or negative scrolls
        /// down.
        /// </summary>
        private void CtmPaletteDialog_MouseWheel(object sender, MouseEventArgs e)
        {
            // A Delta of zero falls into the downScroll branch.
            if (0 < e.Delta)
            {
                // Wheel turned away from the user.
                pnlPaletteBaseScroll.upScroll();
            }
            else
            {
                // Wheel turned toward the user, or no movement.
                pnlPaletteBaseScroll.downScroll();
            }
        }

        #endregion
        #region 子パレット状態変更イベント

        /// <summary>
        /// Click handler for each panel's open button. It re-stacks the panels, then grows the base
        /// height by the current scroll offset so the visible area stays filled.
        /// </summary>
        public void PaletteOpenStatusChange(object sender, EventArgs e)
        {
            // 処理を発生させる
            PaletteOpenStatusChange();

            // pnlPaletteBaseの大きさを変更
            pnlPaletteBase.Size = new Size(pnlPaletteBase.Size.Width,
                                        ClientSize.Height - pnlTab.Height + pnlPaletteBaseScroll.VScroll.iValue);

            // The three scroller calls recompute whether the bar is needed, clamp the position and
            // place the bar parts; they run after the base has been resized.
            pnlPaletteBaseScroll.checkViewScroll();
            // Clamps the scroll position to the new content height.
            pnlPaletteBaseScroll.setScrollPosition();
            // Repositions the scrollbar parts.
            pnlPaletteBaseScroll.VScroll.setPartsLocation(true);
        }

        /// <summary>
        /// パレット開状態変更イベント
        /// </summary>
        public void PaletteOpenStatusChangeUpdate()
        {
            // 処理を発生させる
            PaletteOpenStatusChange();

            // Same scroller refresh as the click handler, but without resizing pnlPaletteBase
            // first.
            pnlPaletteBaseScroll.checkViewScroll();
            pnlPaletteBaseScroll.setScrollPosition();
            // Repositions the scrollbar parts.
            pnlPaletteBaseScroll.VScroll.setPartsLocation(true);
        }

        /// <summary>
        /// Stacks the panels top to bottom in collection order, starting above the origin by the
        /// base panel's own scroll value. For example, heights 120 and 40 with scroll 0 give y
        /// positions 0 and 120. Every child of pnlPaletteBase has to be a CtmPalettePanel, or the
        /// foreach cast throws.
        /// </summary>
        public void PaletteOpenStatusChange()
        {
            // Every panel sits at the left edge.
            int x = 0;
            // Offset by the built-in scroll position of pnlPaletteBase, not the custom scroller's
            // value.
            int y = -pnlPaletteBase.VerticalScroll.Value;

            // The foreach casts every child, so a non-panel control here throws
            // InvalidCastException.
            foreach (CtmPalettePanel panel in pnlPaletteBase.Controls)
            {
                // Position depends only on the heights of the panels before it, so a collapsed
                // panel pulls the later ones up.
                panel.Location = new Point(x, y);
                panel.Size = new Size(panel.Width, panel.Height);
                // The panel's current height, open or collapsed, moves the next one down.
                y += panel.Height;
            }
        }

        #endregion

        /// <summary>
        /// 調整パレットの最大サイズを設定する
        /// </summary>
        private void setMyMaximumSize()
        {
            // Caps the window height. A floating palette is capped at frame plus tab, splitter1
            // and base heights, and a docked one at 2500. The PaletteDialog1 reference takes
            // precedence whenever it is set.
            if (m_AdjustPalette1Dlg != null)
            {
                // 調整パレット１が浮動タイプの場合
                if (this is PaletteDialog1 && m_AdjustPalette1Dlg.IsDocking == false)
                {
                    // 浮動タイプの調整パレットサイズを設定
                    int iWaku = Height - this.ClientSize.Height;
                    // Example: frame 20, tab 23, splitter1 1 and base 645 give a maximum height of
                    // 689.
                    MaximumSize = new Size(MaximumSize.Width,
                        iWaku + pnlTab.Height + splitter1.Height + pnlPaletteBase.Height);
                }
                else
                {
                    // Docked, or not a PaletteDialog1 instance: a fixed cap of 2500.
                    MaximumSize = new Size(MaximumSize.Width, 2500);
                }
            }
            else if (m_AdjustPalette2Dlg != null)
            {
                // 調整パレット２が浮動タイプの場合
                if (this is PaletteDialog2 && m_AdjustPalette2Dlg.IsDocking == false)
                {
                    // 浮動タイプの調整パレットサイズを設定
                    int iWaku = Height - this.ClientSize.Height;
                    // Same formula as above for the second palette.
                    MaximumSize = new Size(MaximumSize.Width,
                        iWaku + pnlTab.Height + splitter1.Height + pnlPaletteBase.Height);
                }
                else
                {
                    // Docked, or not a PaletteDialog2 instance: a fixed cap of 2500.
                    MaximumSize = new Size(MaximumSize.Width, 2500);
                }
            }
        }

        /// <summary>
        /// カラーモードタブ選択処理
        /// </summary>
        public void btnColorMode_Click(object sender, EventArgs e)
        {
            // Needs an owner and a different current mode; clicking the tab that is already active
            // does nothing.
            if (Owner != null && m_eProcessMode != LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR)
            {
                // Owner is cast to ReviewWindow; while its item is locked the mode is left as it
                // is and a read-only message names the file.
                if (((LanveNor.ReviewWindow)Owner).Item.Lock != true)
                {
                    // 各ボタン、表示パレットの状態を変更する
                    changeProcessMode(LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR);

                    // Runs after changeProcessMode has re-stacked the panels so the base and
                    // scrollbar match the new stack.
                    changePaletteBase();

                    // Requests a repaint for the new tab states.
                    this.Invalidate();
                }
                else
                {
                    // The message key and the item's file name are passed to the message dialog.
                    MessageBoxDialogOK msg = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_READONLY", ((LanveNor.ReviewWindow)Owner).Item.FileName);
                    // Modal; the mode stays unchanged after it closes.
                    msg.ShowDialog();
                    // Released right after the modal call returns.
                    msg.Dispose();
                }
            }
        }

        /// <summary>
        /// モノクロモードタブ選択時
        /// </summary>
        public void btnMonoMode_Click(object sender, EventArgs e)
        {
            // Same guards as the color tab, checked against the monochrome mode.
            if (Owner != null && m_eProcessMode != LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO)
            {
                // A locked item blocks the switch and shows the read-only message instead.
                if (((LanveNor.ReviewWindow)Owner).Item.Lock != true)
                {
                    // 各ボタン、表示パレットの状態を変更する
                    changeProcessMode(LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO);

                    // Resizes the base and refreshes the scrollbar after the re-stack.
                    changePaletteBase();

                    // Requests a repaint for the new tab states.
                    this.Invalidate();
                }
                else
                {
                    // Same read-only message as the color tab.
                    MessageBoxDialogOK msg = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_READONLY", ((LanveNor.ReviewWindow)Owner).Item.FileName);
                    // Modal; no mode change follows.
                    msg.ShowDialog();
                    // Released after the modal call.
                    msg.Dispose();
                }
            }
        }


        /// <summary>
        /// 調整パレット状態変更の際の処理
        /// </summary>
        /// <param name="eProcessMode">切り替え後の処理モード</param>
        private void changeProcessMode(LanveNor.Common.EProcessMode eProcessMode)
        {
            // 現在アクティブなモードの切り替えを行う
            switch (eProcessMode)
            {
                // Exactly one tab is marked active for the two known modes.
                case LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR:
                    // Color tab active.
                    this.btnColorMode.bTabStatus = true;
                    // Monochrome tab inactive.
                    this.btnMonoMode.bTabStatus = false;
                    // Continues with the callback check below.
                    break;
                // Monochrome makes the opposite choice.
                case LanveNor.Common.EProcessMode.E_PROCESS_MODE_MONO:
                    // Color tab inactive.
                    this.btnColorMode.bTabStatus = false;
                    // Monochrome tab active.
                    this.btnMonoMode.bTabStatus = true;
                    // Continues with the callback check below.
                    break;
                // Any other mode leaves both tab states untouched, but it is still stored and
                // applied to the panels below.
                default:
                    // Falls through to the callback check with the tabs unchanged.
                    break;
            }

            // タブ切り替えの処理を適用・表示ダイアログの表示切り替えの反映は変更時のみ
            if (m_CbPaletteParam != null && eProcessMode != this.m_eProcessMode)
            {
                // Runs only with a callback set and a mode that differs from the stored one, so
                // setting the same mode again raises no notification.
                AdjustChangeParam stAdjustChangeParam = new AdjustChangeParam();
                // The enum value is sent as an unsigned 16-bit number.
                stAdjustChangeParam.usValue = (UInt16)eProcessMode;
                // Uses the current Id; AdjustParam sets it to E_FID_usWidth just before calling
                // this.
                CbPaletteParam(Id, stAdjustChangeParam);
                // The argument is disposed right after the synchronous callback returns.
                stAdjustChangeParam.Dispose();
            }

            // 現在のモードを設定
            m_eProcessMode = eProcessMode;

            // タブの状態に応じてパネルの表示状態を切り替える
            changePanelStatus();

            // 表示パネルの開閉状態を変更
            PaletteOpenStatusChange();
        }

        /// <summary>
        /// 各パネルの描画状態・操作状態をタブの状態を反映して変更する
        /// </summary>
        public void changePanelStatus()
        {
            // 処理モード変更で有効になるパネル数
            m_iPanelNum = 0;

            //対象となる処理を探索
            foreach (CtmPalettePanel rPalpnl in pnlPaletteBase.Controls)
            {
                //対象となる処理を発見。かつ該当するコントロール描画がtrueならば
                if (rPalpnl.paletteViewChange((int)this.m_eProcessMode))
                {
                    // Counts the panels whose paletteViewChange call returned true for the current
                    // mode cast to int.
                    m_iPanelNum++;
                }
            }
        }
        #endregion

        #region 調整パレット作成

        /// <summary>
        /// Appends a panel below the existing ones and titles it. Picker buttons are registered
        /// first, and the open button is hooked so clicks re-stack the dialog. Dispose later
        /// removes the hook and disposes the panel.
        /// </summary>
        public void Add(CtmPalettePanel panel, String panelTitle)
        {
            // pnlPaletteBase内のパネルの縦位置
            int y = 0;

            // カメラ類のコードを追加
            addPickerButton(panel);

            // Controlsの数が0でなければ
            if (0 < pnlPaletteBase.Controls.Count)
            {
                // 調整パレットに配置されているコントローラーの高さをたす
                foreach (System.Windows.Forms.Control cControl in pnlPaletteBase.Controls)
                {
                    // Sums the heights of all current children, open or collapsed. For example,
                    // 120 and 40 place the new panel at y 160.
                    y += cControl.Size.Height;
                }
            }

            // pnlPaletteBaseに新しくパネルを追加
            pnlPaletteBase.Controls.Add(panel);

            // 追加したパネルの位置を設定
            panel.Location = new Point(0, y);

            // カスタムタブのインデックス？の設定
            pnlPaletteBase.TabIndex = this.Controls.Count + 1;

            // パレットの開状態を変更
            panel.BtnPaletteOpen.Click += new EventHandler(this.PaletteOpenStatusChange);

            // パレットの名前設定
            panel.LblPaletteTilete.Text = panelTitle;
        }

        #endregion

        #region カメラピッカー及びドロッパー設置処理（調整パレット表示前に行う必要がある）
        /// <summary>
        /// Registers each direct CtmButtonRepair child whose ePicerMode is not -1; nested controls
        /// are not searched.
        /// </summary>
        private void addPickerButton(CtmPalettePanel pnl)
        {
            // パネル上のカメラボタンのぶんループ
            foreach (System.Windows.Forms.Control cControl in pnl.Controls)
            {
                // ボタン用
                if (cControl is CtmButtonRepair)
                {
                    // ピッカーかドロッパーならば
                    if (-1 != (int)((CtmButtonRepair)cControl).ePicerMode)
                    {
                        // 登録
                        PaletteParam.addPickerButton((CtmButtonRepair)cControl);
                    }
                }
            }
        }
        #endregion

        #region ctmSectionBar子要素イベント

        /// <summary>
        /// 調整パレットの子要素状態を反映するためのイベント
        /// </summary>
        public void ctmSectionBar1_ChangeToFloatingDialog()
        {
            // Hands the dialog to the owner's matching remove method; the owner must be a
            // ReviewWindow or the cast throws.
            if (this is PaletteDialog1)
            {
                ((LanveNor.ReviewWindow)Owner).removeAdjustPalette1Dialog();
            }
            else if (this is PaletteDialog2)
            {
                ((LanveNor.ReviewWindow)Owner).removeAdjustPalette2Dialog();
            }
        }
        #endregion

        #region ウィンドウ描画（？）イベント
        /// <summary>
        /// Fixes the width through equal minimum and maximum sizes: 250 plus the frame when top
        /// level, 250 when embedded. Heights may range from 100 to 5000. The base and scrollbar are
        /// refreshed even when the form is hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Raises VisibleChanged before the size limits change.
            base.OnVisibleChanged(e);
            // プレビュー画面の場合
            if (this.TopLevel && this.Visible)
            {
                // Top level and visible: fixed outer width of frame plus 250.
                MaximumSize = new Size(m_iWaku + 250, 5000);
                // Minimum height 100 at the same fixed width.
                MinimumSize = new Size(m_iWaku + 250, 100);
            }
            else if (this.TopLevel == false && this.Visible)
            {
                // Embedded and visible: no frame, so the width is exactly 250.
                MaximumSize = new Size(250, 5000);
                // Minimum height 100 at the same width.
                MinimumSize = new Size(250, 100);
            }

            // Runs whether the form became visible or hidden.
            changePaletteBase();
        }

        #endregion

        #region 調整パレット基本部分移動処理

        /// <summary>
        /// Matches the base height to the scroller's height, refreshes the scrollbar, then shifts
        /// the base up by the scroll value. For example, iValue 40 puts the base at y -40, and a
        /// negative value puts it at 0.
        /// </summary>
        private void changePaletteBase()
        {
            // Height comes from the scroller; the width stays as it is.
            pnlPaletteBase.Size = new Size(pnlPaletteBase.Size.Width,
            pnlPaletteBaseScroll.Height);
            // Recomputes the scrollbar state for the new height.
            pnlPaletteBaseScroll.checkViewScroll();
            // Clamps the scroll position.
            pnlPaletteBaseScroll.setScrollPosition();
            // Places the scrollbar parts.
            pnlPaletteBaseScroll.VScroll.setPartsLocation(true);

            // Stays 0 when the scroll value is negative.
            int y = 0;
            // Zero or positive values shift the content.
            if (pnlPaletteBaseScroll.VScroll.iValue >= 0)
            {
                // Moves the content up by the scroll amount.
                y = -pnlPaletteBaseScroll.VScroll.iValue;
            }

            // Always at the left edge; only the vertical offset changes.
            pnlPaletteBase.Location = new Point(0, y);
        }

        #endregion

        #region ダイアログ表示処理

        /// <summary>
        /// 調整パレット表示状態変更
        /// </summary>
        /// <param name="bValue">状態</param>
        public void setShowStatus(Boolean bValue)
        {
            // レビューパレットの設定ファイル記入
            if (this is PaletteDialog1)
            {
                // The open flag is saved before showing or hiding, for either value.
                RevWindowPreference.bOpenAdjustPalette1 = bValue;
            }
            else if (this is PaletteDialog2)
            {
                // Same flag for the second palette.
                RevWindowPreference.bOpenAdjustPalette2 = bValue;
            }


            // パレットを表示する
            if (bValue == true)
            {

                // 表示する１
                if (this is PaletteDialog1)
                {

                    // ウィンドウ浮動・結合状態
                    if (RevWindowPreference.bDockingAdjustPalette1)
                    {
                        // 調整パレットを結合モードで表示する
                        m_AdjustPalette1Dlg.IsDocking = RevWindowPreference.bDockingAdjustPalette1;
                        // Applied only while docking is enabled; the saved side is restored after
                        // IsDocking is set.
                        m_AdjustPalette1Dlg.IsDockRight = RevWindowPreference.bDockingAdjustPalette1Pos;
                    }
                    // ウィンドウ座標がデスクトップ領域内の場合
                    else if (Utility.ContainsScreen(AdjustPreference.iPalette1Left, AdjustPreference.iPalette1Top, MinimumSize.Width - 12, 12, 12, 12) == true)
                    {
                        // ウィンドウ座標変更
                        this.Location = new Point(AdjustPreference.iPalette1Left, AdjustPreference.iPalette1Top);
                        // Right and Bottom hold the client width and height saved on hide, close
                        // and move end, not edge coordinates.
                        this.ClientSize = new System.Drawing.Size(AdjustPreference.iPalette1Right, AdjustPreference.iPalette1Bottom);
                    }
                    else
                    {
                        // When the saved corner is not on a screen, the window moves to the
                        // top-left of the working area of the screen it is on and keeps the saved
                        // size.
                        this.Location = new Point(Screen.GetWorkingArea(this).Left, Screen.GetWorkingArea(this).Top);
                        // The saved client size is applied even when the position falls back.
                        this.ClientSize = new System.Drawing.Size(AdjustPreference.iPalette1Right, AdjustPreference.iPalette1Bottom);

                    }

                }
                // 表示する２
                else if (this is PaletteDialog2)
                {
                    // ウィンドウ浮動・結合状態
                    if (RevWindowPreference.bDockingAdjustPalette2)
                    {
                        // 調整パレットを結合モードで表示する
                        m_AdjustPalette2Dlg.IsDocking = RevWindowPreference.bDockingAdjustPalette2;
                        // Docking side restored for the second palette.
                        m_AdjustPalette2Dlg.IsDockRight = RevWindowPreference.bDockingAdjustPalette2Pos;
                    }
                    // ウィンドウ座標がデスクトップ領域内の場合
                    else if (Utility.ContainsScreen(AdjustPreference.iPalette2Left, AdjustPreference.iPalette2Top, MinimumSize.Width - 12, 12, 12, 12) == true)
                    {
                        // ウィンドウ座標変更
                        this.Location = new Point(AdjustPreference.iPalette2Left, AdjustPreference.iPalette2Top);
                        // Client size restored from the saved width and height.
                        this.ClientSize = new System.Drawing.Size(AdjustPreference.iPalette2Right, AdjustPreference.iPalette2Bottom);
                    }
                    else
                    {
                        // Same fallback position as for the first palette.
                        this.Location = new Point(Screen.GetWorkingArea(this).Left, Screen.GetWorkingArea(this).Top);
                        // The saved size is kept with the fallback position.
                        this.ClientSize = new System.Drawing.Size(AdjustPreference.iPalette2Right, AdjustPreference.iPalette2Bottom);

                    }

                }
            }
            // パレットを表示しない
            else
            {
                // 調整パレット１
                if (this is PaletteDialog1)
                {
                    // ウィンドウ浮動・結合状態
                    if (RevWindowPreference.bDockingAdjustPalette1)
                    {
                        // 浮動の位置設定
                        RevWindowPreference.bDockingAdjustPalette1Pos = m_AdjustPalette1Dlg.IsDockRight;
                    }
                    else
                    {
                        // 浮動時のウィンドウ位置保存
                        AdjustPreference.iPalette1Left = this.Location.X;
                        // Floating state saved with the same fields the show path reads back.
                        AdjustPreference.iPalette1Top = this.Location.Y;
                        // Client width, later restored into ClientSize.
                        AdjustPreference.iPalette1Right = this.ClientSize.Width;
                        // Client height, later restored into ClientSize.
                        AdjustPreference.iPalette1Bottom = this.ClientSize.Height;
                    }


                }
                // 調整パレット２
                else if (this is PaletteDialog2)
                {
                    // ウィンドウ浮動・結合状態
                    if (RevWindowPreference.bDockingAdjustPalette2)
                    {
                        // 浮動の位置設定
                        RevWindowPreference.bDockingAdjustPalette2Pos = m_AdjustPalette2Dlg.IsDockRight;
                    }
                    else
                    {
                        // 浮動時のウィンドウ位置保存
                        AdjustPreference.iPalette2Left = this.Location.X;
                        // Floating state saved for the second palette.
                        AdjustPreference.iPalette2Top = this.Location.Y;
                        // Client width.
                        AdjustPreference.iPalette2Right = this.ClientSize.Width;
                        // Client height.
                        AdjustPreference.iPalette2Bottom = this.ClientSize.Height;
                    }

                }
            }

            // Runs for both show and hide.
            this.changePaletteBase();
        }
        #endregion
        #region 不要なイベント

        /// <summary>
        /// A close requested by the user is cancelled: the owner is activated and the palette is
        /// hidden through PaletteParam. For every close reason, position or docking side,
        /// visibility and the state of both modes are then saved for the matching subclass.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only the UserClosing case changes behavior.
            switch (e.CloseReason)
            {
                // Owner closing: nothing is cancelled.
                case CloseReason.FormOwnerClosing:
                    // e.CloseReason is FormOwnerClosing in this case.
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        // Cancels the close.
                        e.Cancel = true;
                    }
                    // Ends the case.
                    break;
                // MDI parent closing: nothing is cancelled.
                case CloseReason.MdiFormClosing:
                    // e.CloseReason is MdiFormClosing in this case.
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        // Cancels the close.
                        e.Cancel = true;
                    }

                    // Ends the case.
                    break;
                // No action for this reason.
                case CloseReason.None:
                    // Ends the case.
                    break;
                // Keeps the form alive, hands focus back to the owner and turns the palette off if
                // it was showing. Owner must be non-null here.
                case CloseReason.UserClosing:
                    // Always true inside this case, so a user close is always cancelled.
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        // The form stays open, so the preference saving below still has a live
                        // window to read.
                        e.Cancel = true;
                    }

                    // 親ウィンドウにフォーカスを設定する
                    this.Owner.Activate();
                    // 閉じる際選択状態を解除する
                    if (this.Visible)
                    {
                        // Run only while the form is visible, so a hidden palette is not turned
                        // off again.
                        PaletteParam.changeShowStatusPalette(false);
                    }
                    // Ends the case.
                    break;
                // No special handling; the state is still saved below.
                case CloseReason.WindowsShutDown:
                    // Ends the case.
                    break;
                // No special handling; the state is still saved below.
                case CloseReason.ApplicationExitCall:
                    // Ends the case.
                    break;
                // Any other reason: nothing extra.
                default:
                    // Ends the case.
                    break;
            }

            // 調整パレット１
            if (this is PaletteDialog1)
            {
                // ウィンドウ浮動・結合状態
                if ((this as PaletteDialog1).IsDocking)
                {
                    // 結合時の位置設定
                    RevWindowPreference.bDockingAdjustPalette1Pos = m_AdjustPalette1Dlg.IsDockRight;
                }
                else
                {
                    // 浮動時のウィンドウ位置保存
                    AdjustPreference.iPalette1Left = this.Location.X;
                    // Floating position and client size are saved on every close reason.
                    AdjustPreference.iPalette1Top = this.Location.Y;
                    // Client width.
                    AdjustPreference.iPalette1Right = this.ClientSize.Width;
                    // Client height.
                    AdjustPreference.iPalette1Bottom = this.ClientSize.Height;
                }

                // 表示状態
                RevWindowPreference.bOpenAdjustPalette1 = this.Visible;

                // Both the color and monochrome state are stored, whichever mode is current.
                m_AdjustPalette1Dlg.setPaletteStateColor();
                // Monochrome state stored after the color state.
                m_AdjustPalette1Dlg.setPaletteStateMonochrome();

            }
            // 調整パレット２
            else if (this is PaletteDialog2)
            {
                // ウィンドウ浮動・結合状態
                if ((this as PaletteDialog2).IsDocking)
                {
                    // 結合時の位置設定
                    RevWindowPreference.bDockingAdjustPalette2Pos = m_AdjustPalette2Dlg.IsDockRight;
                }
                else
                {
                    // 浮動時のウィンドウ位置保存
                    AdjustPreference.iPalette2Left = this.Location.X;
                    // Floating position saved for the second palette.
                    AdjustPreference.iPalette2Top = this.Location.Y;
                    // Client width.
                    AdjustPreference.iPalette2Right = this.ClientSize.Width;
                    // Client height.
                    AdjustPreference.iPalette2Bottom = this.ClientSize.Height;
                }

                // 表示状態
                RevWindowPreference.bOpenAdjustPalette2 = this.Visible;

                // Both mode states are stored for the second palette.
                m_AdjustPalette2Dlg.setPaletteStateColor();
                // Monochrome state stored after the color state.
                m_AdjustPalette2Dlg.setPaletteStateMonochrome();
            }

        }

        /// <summary>
        /// Set by OnMove while visible and cleared by OnResize. WM_EXITSIZEMOVE saves the position
        /// only while it is still set, so a drag that ends with a resize does not trigger the
        /// move-end save.
        /// </summary>
        bool bMoveStatus { get; set; }

        /// <summary>
        /// Moves made while the form is hidden do not arm the move-end save.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            // Only a visible form arms the flag.
            if (this.Visible == true)
            {
                // Read and cleared at WM_EXITSIZEMOVE.
                bMoveStatus = true;
            }

            // The Move event is raised after the flag is updated.
            base.OnMove(e);

        }

        /// <summary>
        /// Code access security demand for unmanaged code on the immediate caller of this override.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // Win32 message and command IDs used by the switch below.
            const int WM_SYSCOMMAND = 0x0112;
            // Standard horizontal scroll message.
            const int WM_HSCROLL = 0x0114;
            // Standard vertical scroll message.
            const int WM_VSCROLL = 0x0115;
            // Sent once when a modal move or size loop ends.
            const int WM_EXITSIZEMOVE = 0x0232;
            // The maximize system command.
            const int SC_MAXIMIZE = 0xF030;

            // Filled only in the WM_SYSCOMMAND case.
            int id;
            // Dispatches on the Win32 message ID.
            switch (m.Msg)
            {
                // System menu and caption commands.
                case WM_SYSCOMMAND:
                    // Win32 uses the low four bits of a system command's wParam internally, so
                    // they are masked off before comparing.
                    id = (int)m.WParam & 0xfff0;
                    // 最大化は行わない
                    if (id != SC_MAXIMIZE)
                    {
                        // Every system command except maximize reaches the default handling;
                        // maximize is dropped.
                        base.WndProc(ref m);
                    }
                    // Ends the case.
                    break;

                // After a move, the subclass's move completion runs, then the docking side or the
                // floating position and size is saved. The message is always passed on afterwards.
                case WM_EXITSIZEMOVE:    // 移動・サイズ変更の終了
                    // False after a resize, so only moves are saved here.
                    if (bMoveStatus == true)
                    {
                        // Cleared first, so one drag causes one save.
                        bMoveStatus = false;

                        // Chooses the palette 1 fields.
                        if (this is PaletteDialog1)
                        {
                            // Nothing happens without the typed reference.
                            if (m_AdjustPalette1Dlg != null)
                            {
                                // move完了時の処理
                                m_AdjustPalette1Dlg.completeMoveEnd();

                                // Docked palettes save only their side.
                                if ((this as PaletteDialog1).IsDocking)
                                {
                                    // 結合時の位置設定
                                    RevWindowPreference.bDockingAdjustPalette1Pos = m_AdjustPalette1Dlg.IsDockRight;
                                }
                                else
                                {
                                    // 浮動時のウィンドウ位置保存
                                    AdjustPreference.iPalette1Left = this.Location.X;
                                    // Floating position saved when the move ends.
                                    AdjustPreference.iPalette1Top = this.Location.Y;
                                    // Client width.
                                    AdjustPreference.iPalette1Right = this.ClientSize.Width;
                                    // Client height.
                                    AdjustPreference.iPalette1Bottom = this.ClientSize.Height;
                                }
                            }
                        }
                        else if (this is PaletteDialog2)
                        {
                            // Nothing happens without the typed reference.
                            if (m_AdjustPalette2Dlg != null)
                            {
                                // move完了時の処理
                                m_AdjustPalette2Dlg.completeMoveEnd();

                                // Docked palettes save only their side.
                                if ((this as PaletteDialog2).IsDocking)
                                {
                                    // 結合時の位置設定
                                    RevWindowPreference.bDockingAdjustPalette2Pos = m_AdjustPalette2Dlg.IsDockRight;
                                }
                                else
                                {
                                    // 浮動時のウィンドウ位置保存
                                    AdjustPreference.iPalette2Left = this.Location.X;
                                    // Floating position saved when the move ends.
                                    AdjustPreference.iPalette2Top = this.Location.Y;
                                    // Client width.
                                    AdjustPreference.iPalette2Right = this.ClientSize.Width;
                                    // Client height.
                                    AdjustPreference.iPalette2Bottom = this.ClientSize.Height;
                                }
                            }
                        }
                    }
                    // Reached whether or not a move was recorded.
                    base.WndProc(ref m);
                    // Ends the case.
                    break;

                // Both scroll messages are consumed without calling base, so the form never
                // scrolls natively; scrolling goes through the custom scroller.
                case WM_HSCROLL:
                // Handled the same way as the horizontal message.
                case WM_VSCROLL:
                    // スクロールメッセージは処理しない
                    break;

                // Every other message gets the standard handling.
                default:
                    // Passes the message to the base window procedure.
                    base.WndProc(ref m);
                    // Ends the default case.
                    break;
            }
        }


        /// <summary>
        /// Keeps the base height equal to the scroller before the resize event is raised. Clearing
        /// bMoveStatus here stops a resize from triggering the move-end save.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Only the height follows the scroller; the width is unchanged.
            pnlPaletteBase.Size = new Size(pnlPaletteBase.Width, pnlPaletteBaseScroll.Height);

            // Raises Resize after the base has been sized.
            base.OnResize(e);
            // Disarms any pending move-end save.
            if (bMoveStatus)
            {
                // Cleared so WM_EXITSIZEMOVE skips the save.
                bMoveStatus = false;
            }
        }

        /// <summary>
        /// With no visible panels the form hides itself instead of activating, and the base is
        /// skipped, so the Activated event is not raised.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            // カメラが表示されているパネルがあるのならば
            if ((0 < m_iPanelNum))
            {
                // Normal activation when at least one panel is visible.
                base.OnActivated(e);
            }
            // カメラが表示されているパネルが無ければ
            else
            {
                // Zero panels: the form is hidden.
                this.Visible = false;
            }
        }
        #endregion
        #region 調整パレットのCapability適用条件

        /// <summary>
        /// Passes the capability data to every panel and requests a repaint.
        /// </summary>
        private void setCapabilityData2PanelsCtrl(LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData value)
        {
            // Any exception is caught and discarded, skipping the remaining panels and the
            // repaint.
            try
            {
                // Walks all children of the base panel.
                foreach (System.Windows.Forms.Control rControl in pnlPaletteBase.Controls)
                {
                    // Only CtmPalettePanel children receive the data.
                    if (rControl is CtmPalettePanel)
                    {
                        ((CtmPalettePanel)rControl).CapabilityData = value;
                    }
                }
                // Requests a repaint after the panels are updated.
                this.Invalidate();
            }
            catch (Exception) { }

        }
        #endregion

        #region アクティブなプロセスモードのタブを指定するための関数

        /// <summary>
        /// Acts only for PaletteDialog1. Values 0 to 2 hide the tabs and move the scroller up; 3
        /// shows both tabs and moves it down below the tab strip. Other values change nothing but
        /// still repaint. The window height is adjusted when the content no longer fits.
        /// </summary>
        private void setColorOrMonoStatus2Tab(UInt16 usProcessMode)
        {
            // 調整１だったら
            if (this is PaletteDialog1)
            {
                // Height and top are captured before any change; iTop is the amount the floating
                // client shrinks by.
                int iHeight = pnlPaletteBaseScroll.Size.Height;
                // Original top of the scroller.
                int iTop = pnlPaletteBaseScroll.Top;

                // タブを表示しない
                if (usProcessMode <= 2)
                {
                    // Stored only for values up to 2 and for 3.
                    m_usCapabProcessMode = usProcessMode;
                    // Both tab buttons hidden.
                    btnColorMode.Visible = false;
                    // Monochrome tab hidden.
                    btnMonoMode.Visible = false;
                    // The tab strip collapses to zero height.
                    pnlTab.Height = 0;

                    // Docked palettes keep the scroller below splitter2; floating ones move it to
                    // the very top.
                    if ((this as PaletteDialog1).IsDocking)
                    {
                        // Docked: the scroller moves up to splitter2's bottom, and its height is
                        // counted from there.
                        iHeight += pnlPaletteBaseScroll.Top - splitter2.Bottom;
                        // Scroller placed right under splitter2.
                        pnlPaletteBaseScroll.Top = splitter2.Bottom;
                    }
                    else
                    {
                        // Example: height 645 and top 38 give iHeight 683.
                        iHeight += pnlPaletteBaseScroll.Top;
                        // Floating: the scroller moves to the top of the client area.
                        pnlPaletteBaseScroll.Top = 0;
                    }

                    // Continuing the example, a client height of 683 satisfies the test.
                    if (iHeight <= ClientSize.Height)
                    {
                        // Only floating palettes change size here.
                        if ((this as PaletteDialog1).IsDocking)
                        {
                            // Docked: the client height is assigned unchanged.
                            this.ClientSize = new Size(ClientSize.Width, ClientSize.Height);
                        }
                        else
                        {
                            // Shrinks by the old top: 683 - 38 = 645.
                            this.ClientSize = new Size(ClientSize.Width, ClientSize.Height - iTop);
                        }
                    }
                }
                // カラー・モノクロ両方のタブを表示する
                else if (usProcessMode == 3)
                {
                    // Stored as the last applied mode.
                    m_usCapabProcessMode = usProcessMode;
                    // Color tab shown.
                    btnColorMode.Visible = true;
                    // Monochrome tab shown.
                    btnMonoMode.Visible = true;
                    // The tab strip regains height; its designer MaximumSize limits the height
                    // actually applied.
                    pnlTab.Height = 26;

                    // Docked palettes also leave room for splitter2.
                    if ((this as PaletteDialog1).IsDocking)
                    {
                        // Scroller placed below the tab strip and splitter2.
                        pnlPaletteBaseScroll.Top = pnlTab.Height + splitter2.Bottom;
                    }
                    else
                    {
                        // Floating: the scroller starts right below the tab strip.
                        pnlPaletteBaseScroll.Top = pnlTab.Height;
                    }

                    // Required height is the scroller height plus its new top.
                    iHeight += pnlPaletteBaseScroll.Top;

                    // Grows the client by the new top only when it is too short, for example 645 +
                    // T when the top is T.
                    if (ClientSize.Height < iHeight)
                    {
                        // The client height grows by the scroller's new top.
                        this.ClientSize = new Size(ClientSize.Width, ClientSize.Height + pnlPaletteBaseScroll.Top);
                    }
                }

                // Repaints synchronously so the changed tab strip shows at once.
                this.Refresh();
            }

        }

        #endregion
        /// <summary>
        /// ロック時調整パレットのタブの機能を停止する
        /// </summary>
        /// <param name="bStatus"></param>
        public void setLoupeLock(bool bStatus)
        {
            // true enables both tab buttons and false disables them; the argument is applied
            // as-is.
            btnColorMode.Enabled = bStatus;
            // Same state for the monochrome tab.
            btnMonoMode.Enabled = bStatus;
        }

        #region 後始末処理

        /// <summary>
        /// Removes the panel, tab and wheel handlers, disposes each panel, the base, both tab
        /// buttons and the background image, then calls the base Dispose. This cleanup runs whether
        /// disposing is true or false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // The designer container is disposed only on an explicit dispose.
            if (disposing && (components != null))
            {
                // Releases the designer components.
                components.Dispose();
            }

            // Each child is cast to CtmPalettePanel; its open-button hook from Add is removed
            // before the panel is disposed.
            foreach (CtmPalettePanel cr in pnlPaletteBase.Controls)
            {
                // A new delegate over the same target and method still removes the handler added
                // in Add.
                cr.BtnPaletteOpen.Click -= new EventHandler(this.PaletteOpenStatusChange);
                // Disposes the panel.
                cr.Dispose();
            }

            // Removes the tab click handlers attached in InitializeComponent.
            btnColorMode.Click -= new EventHandler(this.btnColorMode_Click);
            // Same for the monochrome tab.
            btnMonoMode.Click -= new EventHandler(this.btnMonoMode_Click);

            // 親変数
            this.MouseWheel -= new MouseEventHandler(this.CtmPaletteDialog_MouseWheel);
            // Detaches the section bar handler added in the constructor.
            ctmSectionBar1.ChangeToFloatingDialog -= new ctmSectionBar.FloatingDialogHandler(this.ctmSectionBar1_ChangeToFloatingDialog);

            // The base panel is disposed after its children have been handled.
            if (null != pnlPaletteBase)
            {
                // Releases the base panel.
                pnlPaletteBase.Dispose();
            }
            // Null checks guard each explicit dispose.
            if (null != btnColorMode)
            {
                // Releases the color tab button.
                btnColorMode.Dispose();
            }
            // Null checks guard each explicit dispose.
            if (null != btnMonoMode)
            {
                // Releases the monochrome tab button.
                btnMonoMode.Dispose();
            }

            // The resource image is disposed and the reference cleared so the form no longer
            // points at it.
            if (this.BackgroundImage != null)
            {
                // Releases the image.
                this.BackgroundImage.Dispose();
                // Clears the reference.
                this.BackgroundImage = null;
            }
            // Called last, after the custom cleanup.
            base.Dispose(disposing);
        }
        #endregion


        /// <summary>
        /// Docking is applied in reverse order of addition. The black section-bar strip docks to
        /// the top first, then splitter2, the tab strip and splitter1, and the scroller fills the
        /// rest. This gives designer tops of 0, 13, 14, 37 and 38, with the undocked section bar
        /// drawn over the strip at 0.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmPaletteDialog));
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlPaletteBaseScroll = new CtmPaletteBaseScroll();
            this.pnlPaletteBase = new System.Windows.Forms.Panel();
            this.pnlTab = new CtmCommonPanel();
            this.btnColorMode = new CtmCommonButton();
            this.btnMonoMode = new CtmCommonButton();
            this.ctmSectionBar1 = new ctmSectionBar();
            this.pnlSectionBarTab = new CtmCommonPanel();
            this.pnlPaletteBaseScroll.SuspendLayout();
            this.pnlTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.Color.Black;
            this.splitter2.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(0, 13);
            this.splitter2.Margin = new System.Windows.Forms.Padding(0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(250, 1);
            this.splitter2.TabStop = false;
            this.splitter2.Visible = false;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Black;
            this.splitter1.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 37);
            this.splitter1.Margin = new System.Windows.Forms.Padding(0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(250, 1);
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // pnlPaletteBaseScroll
            // 
            this.pnlPaletteBaseScroll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.pnlPaletteBaseScroll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlPaletteBaseScroll.Controls.Add(this.pnlPaletteBase);
            this.pnlPaletteBaseScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaletteBaseScroll.ImageRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.pnlPaletteBaseScroll.Location = new System.Drawing.Point(0, 38);
            this.pnlPaletteBaseScroll.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPaletteBaseScroll.MaximumSize = new System.Drawing.Size(250, 10000);
            this.pnlPaletteBaseScroll.MinimumSize = new System.Drawing.Size(250, 50);
            this.pnlPaletteBaseScroll.Name = "pnlPaletteBaseScroll";
            this.pnlPaletteBaseScroll.Size = new System.Drawing.Size(250, 645);
            this.pnlPaletteBaseScroll.TabStop = false;
            this.pnlPaletteBaseScroll.ViewRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // pnlPaletteBase
            // 
            this.pnlPaletteBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPaletteBase.AutoSize = true;
            this.pnlPaletteBase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.pnlPaletteBase.Location = new System.Drawing.Point(0, 0);
            this.pnlPaletteBase.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPaletteBase.MaximumSize = new System.Drawing.Size(236, 0);
            this.pnlPaletteBase.MinimumSize = new System.Drawing.Size(236, 0);
            this.pnlPaletteBase.Name = "pnlPaletteBase";
            this.pnlPaletteBase.Size = new System.Drawing.Size(236, 645);
            this.pnlPaletteBase.TabIndex = 0;
            // 
            // pnlTab
            // 
            this.pnlTab.BackColor = System.Drawing.Color.Transparent;
            this.pnlTab.BackgroundImage = global::LanveNor.Properties.Resources.Palette_tab_base;
            this.pnlTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlTab.Controls.Add(this.btnColorMode);
            this.pnlTab.Controls.Add(this.btnMonoMode);
            this.pnlTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTab.Location = new System.Drawing.Point(0, 14);
            this.pnlTab.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTab.MaximumSize = new System.Drawing.Size(250, 23);
            this.pnlTab.Name = "pnlTab";
            this.pnlTab.Size = new System.Drawing.Size(250, 23);
            this.pnlTab.TabStop = false;
            // 
            // btnColorMode
            // 
            this.btnColorMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnColorMode.BackgroundImage")));
            this.btnColorMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnColorMode.bTabMode = false;
            this.btnColorMode.bTabStatus = false;
            this.btnColorMode.imageClick = LanveNor.Properties.Resources.Palette_tab_click;
            this.btnColorMode.imageNoActive = LanveNor.Properties.Resources.Palette_tab_noactive;
            this.btnColorMode.imageOnRollover = LanveNor.Properties.Resources.Palette_tab_rollover;
            this.btnColorMode.imageOnStay = LanveNor.Properties.Resources.Palette_tab_stay;
            this.btnColorMode.imageRollover = LanveNor.Properties.Resources.Palette_tab_rollover;
            this.btnColorMode.imageStay = LanveNor.Properties.Resources.Palette_tab_stay;
            this.btnColorMode.Location = new System.Drawing.Point(0, 1);
            this.btnColorMode.Name = "btnColorMode";
            this.btnColorMode.Size = new System.Drawing.Size(125, 17);
            this.btnColorMode.TabStop = false;
            this.btnColorMode.Text = "E_STR_ADJ_TAB_COLOR";
            this.btnColorMode.Click += new System.EventHandler(this.btnColorMode_Click);
            // 
            // btnMonoMode
            // 
            this.btnMonoMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMonoMode.bTabMode = false;
            this.btnMonoMode.bTabStatus = false;
            this.btnMonoMode.imageClick = LanveNor.Properties.Resources.Palette_tab_click;
            this.btnMonoMode.imageNoActive = LanveNor.Properties.Resources.Palette_tab_noactive;
            this.btnMonoMode.imageOnRollover = LanveNor.Properties.Resources.Palette_tab_rollover;
            this.btnMonoMode.imageOnStay = LanveNor.Properties.Resources.Palette_tab_stay;
            this.btnMonoMode.imageRollover = LanveNor.Properties.Resources.Palette_tab_rollover;
            this.btnMonoMode.imageStay = LanveNor.Properties.Resources.Palette_tab_stay;
            this.btnMonoMode.Location = new System.Drawing.Point(125, 1);
            this.btnMonoMode.Name = "btnMonoMode";
            this.btnMonoMode.Size = new System.Drawing.Size(125, 17);
            this.btnMonoMode.TabStop = false;
            this.btnMonoMode.Text = "E_STR_ADJ_TAB_BW";
            this.btnMonoMode.Click += new System.EventHandler(this.btnMonoMode_Click);
            // 
            // ctmSectionBar1
            // 
            this.ctmSectionBar1.AutoSize = true;
            this.ctmSectionBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ctmSectionBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmSectionBar1.BackgroundImage")));
            this.ctmSectionBar1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ctmSectionBar1.Location = new System.Drawing.Point(0, 0);
            this.ctmSectionBar1.Margin = new System.Windows.Forms.Padding(0);
            this.ctmSectionBar1.MaximumSize = new System.Drawing.Size(250, 13);
            this.ctmSectionBar1.Name = "ctmSectionBar1";
            this.ctmSectionBar1.Size = new System.Drawing.Size(250, 13);
            this.ctmSectionBar1.TabStop = false;
            // 
            // pnlSectionBarTab
            // 
            this.pnlSectionBarTab.BackColor = System.Drawing.Color.Black;
            this.pnlSectionBarTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSectionBarTab.Location = new System.Drawing.Point(0, 0);
            this.pnlSectionBarTab.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSectionBarTab.MaximumSize = new System.Drawing.Size(250, 13);
            this.pnlSectionBarTab.MinimumSize = new System.Drawing.Size(250, 13);
            this.pnlSectionBarTab.Name = "pnlSectionBarTab";
            this.pnlSectionBarTab.Size = new System.Drawing.Size(250, 13);
            this.pnlSectionBarTab.TabStop = false;
            // 
            // CtmPaletteDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackgroundImage = global::LanveNor.Properties.Resources.tab_background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(250, 683);
            this.Controls.Add(this.pnlPaletteBaseScroll);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlTab);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.ctmSectionBar1);
            this.Controls.Add(this.pnlSectionBarTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CtmPaletteDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.pnlPaletteBaseScroll.ResumeLayout(false);
            this.pnlPaletteBaseScroll.PerformLayout();
            this.pnlTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Designer container; it stays null unless components are registered with it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Public so the owner can reach the section bar; the constructor subscribes to its
        /// floating event.
        /// </summary>
        public ctmSectionBar ctmSectionBar1;
        /// <summary>
        /// Strip behind the section bar, toggled by SectionBarTab.
        /// </summary>
        private CtmCommonPanel pnlSectionBarTab;
        /// <summary>
        /// Docked separator whose Bottom marks the scroller's top in the docked layout.
        /// </summary>
        private System.Windows.Forms.Splitter splitter2;
        /// <summary>
        /// Its height is part of the floating maximum height in setMyMaximumSize.
        /// </summary>
        private System.Windows.Forms.Splitter splitter1;

        /// <summary>
        /// 調整ダイアログ・カラー
        /// </summary>
        public CtmPaletteBaseScroll pnlPaletteBaseScroll;
        /// <summary>
        /// Parent of all CtmPalettePanel instances; several loops cast every child to that type.
        /// </summary>
        public System.Windows.Forms.Panel pnlPaletteBase;
        /// <summary>
        /// Its height decides where the scroller starts and is set to 0 when the tabs are hidden.
        /// </summary>
        public CtmCommonPanel pnlTab;

        /// <summary>
        /// カラータブボダン
        /// </summary>
        public CtmCommonButton btnColorMode;

        /// <summary>
        /// モノクロ二タブボタン
        /// </summary>
        public CtmCommonButton btnMonoMode;
    }
}
