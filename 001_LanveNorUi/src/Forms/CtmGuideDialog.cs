/*
 * A dialog that stacks palette panels vertically inside a custom scrolling container, under a
 * section bar strip. Add places each palette below the previous ones and hooks its open button to
 * PaletteOpenStatusChange, which restacks the palettes and refreshes the scrollbar. The mouse
 * wheel and the window's own scroll messages are routed to or blocked in favour of the custom
 * scroller. The floating position and size go into GuidePreference when the form closes and when a
 * move ends, and setShowStatus reads them back. Closing, showing and the section bar handler read
 * docking state through m_GuideDlg, so that field must be set before they run.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor;

#endregion

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// ダイアログの基本クラス
    /// </summary>
    public class CtmGuideDialog : Form
    {
        /// <summary>ダイアログの最大 Height</summary>
        const int m_MaximumHeight = 720;

        /// <summary>ガイドクラスのインスタンス</summary>
        protected GuideDialog m_GuideDlg;

        /// <summary>Dialog枠の幅</summary>
        private int m_iWaku;

        /// <summary>必要なデザイナ変数です。</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Top strip that holds the section bar. The SectionBarTab setter shows or hides it.
        /// </summary>
        private System.Windows.Forms.Panel pnlSectionBarTab;
        /// <summary>
        /// Custom scroll container around pnlPaletteBase. Its VScroll.iValue is the scroll offset
        /// used to place the inner panel and to size it.
        /// </summary>
        public LanveNor.Ui.Control.CtmPaletteBaseScroll pnlPaletteBaseScroll;
        /// <summary>
        /// Holds the palette panels stacked top to bottom. Several loops cast every child to
        /// CtmPalettePanel, so only such panels may be added here.
        /// </summary>
        public System.Windows.Forms.Panel pnlPaletteBase;
        public System.Windows.Forms.Splitter splitter1;
        public LanveNor.Ui.Control.ctmSectionBar ctmSectionBar1;

        /// <summary>各パレットパネルへパラメータ変更コールバックを設定</summary>
        public cbClassPaletteParamChange CbPaletteParam
        {
            // Write-only. It pushes the callback into each CtmPalettePanel that is in
            // pnlPaletteBase at the time of the call. Panels added later through Add do not get it
            // unless the property is set again.
            set
            {
                foreach (System.Windows.Forms.Control temp in this.pnlPaletteBase.Controls)
                {
                    if (temp is CtmPalettePanel)
                    {
                        ((CtmPalettePanel)temp).CbPaletteParam = value;
                    }
                }
            }
        }

        #region プロパティ

        #region LanveNor.Ui.Forms.CtmGuideDialog.SectionBarTab · プロパティ

        /// <summary>
        /// SectionBarTab の取得／設定
        /// </summary>
        public bool SectionBarTab
        {
            get
            {
                return this.Enabled;
            }
            // Only the strip's visibility changes. Docking then lets the Fill-docked scroll panel
            // take up or give back the space.
            set
            {
                pnlSectionBarTab.Visible = value;
            }
        }


        #endregion

        #region bMoveStatus (移動状態)

        /// <summary>移動状態</summary>
        private bool bMoveStatus { get; set; }

        #endregion

        #endregion

        #region コンストラクタ

        /// <summary>
        /// InitializeComponent must run first because every later step uses the controls it
        /// creates.
        /// </summary>
        public CtmGuideDialog()
        {
            this.InitializeComponent();

            this.ShowInTaskbar = false;

            // Turns on owner painting with double buffering. SupportsTransparentBackColor is set
            // before BackColor becomes Transparent below.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.DoubleBuffer, true);

            this.BackColor = Color.Transparent;
            
            // Links the scroller to the panel it moves and sets its small change step.
            this.pnlPaletteBaseScroll.InnerControls = this.pnlPaletteBase;
            this.pnlPaletteBaseScroll.iSmallChangeSize = 15;
            
            // Wheel events reach the form itself, and the handler turns them into scroller calls.
            // The two SizeChanged handlers do nothing.
            this.MouseWheel += new MouseEventHandler(CtmGuideDialog_MouseWheel);
            pnlPaletteBase.SizeChanged += new EventHandler(pnlPaletteBase_SizeChanged);
            this.SizeChanged += new EventHandler(CtmGuideDialog_SizeChanged);

            ctmSectionBar1.ChangeToFloatingDialog += new Control.ctmSectionBar.FloatingDialogHandler(ctmSectionBar1_ChangeToFloatingDialog);


            // With Manual placement, the Location set in setShowStatus is used instead of a
            // system-chosen position. m_iWaku is measured after InitializeComponent as outer width
            // minus client width. For example, Width 266 with ClientSize.Width 250 gives 16, which
            // OnVisibleChanged adds back to keep the client 250 wide.
            this.StartPosition = FormStartPosition.Manual;
            // Dialog枠の幅
            m_iWaku = (this.Width - this.ClientSize.Width);
        }


        #endregion

        #region スクロールバーの代わり
        /// <summary>
        /// A positive Delta (wheel turned away from the user) scrolls up and returns early. Zero or
        /// negative Delta scrolls down.
        /// </summary>
        private void CtmGuideDialog_MouseWheel(object sender, MouseEventArgs e)
        {
            // マウスホイールが奥に動かされた
            if (e.Delta > 0)
            {
                //パレット領域を上にスクロールします。
                this.pnlPaletteBaseScroll.upScroll();
                return;
            }

            //パレット領域を下にスクロールします。
            this.pnlPaletteBaseScroll.downScroll();
        }

        private void CtmGuideDialog_SizeChanged(object sender, EventArgs e)
        {
        }

        private void pnlPaletteBase_SizeChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region 各パレットパネルをコントロールするための public メソッド

        /// <summary>
        /// Click handler that Add attaches to each palette's open button. It restacks the palettes,
        /// then sets the inner panel's height to the client height plus the scroll offset. For
        /// example, client height 333 with offset 40 gives 373. It then refreshes the scroll state,
        /// scroll position and scrollbar parts, in that order.
        /// </summary>
        public void PaletteOpenStatusChange(object sender, EventArgs e)
        {
            this.PaletteOpenStatusChange();

            this.pnlPaletteBase.Size = new Size(this.pnlPaletteBase.Size.Width, this.ClientSize.Height + pnlPaletteBaseScroll.VScroll.iValue);

            pnlPaletteBaseScroll.checkViewScroll();
            pnlPaletteBaseScroll.setScrollPosition();
            pnlPaletteBaseScroll.VScroll.setPartsLocation(true);
        }
        /// <summary>
        /// Restacks every palette at x 0, starting at minus the panel's VerticalScroll.Value, each
        /// one directly below the last. For example, heights 100 and 60 at scroll 0 land at y 0 and
        /// 100. The foreach cast throws InvalidCastException if any child is not a CtmPalettePanel.
        /// </summary>
        public void PaletteOpenStatusChange()
        {
            //再登録
            int x = 0;
            int y = 0;

            if (this.pnlPaletteBase.VerticalScroll.Value >= 0)
            {
                y = -this.pnlPaletteBase.VerticalScroll.Value;
            }


            foreach (CtmPalettePanel temp in this.pnlPaletteBase.Controls)
            {
                temp.Location = new System.Drawing.Point(x, y);
                temp.Size = new System.Drawing.Size(temp.Width, temp.Height);

                y += temp.Height;
            }
        }

        private void setMyMaximumSize()
        {
            if (m_GuideDlg != null)
            {
                if (m_GuideDlg.IsDocking == false)
                {

                    int iWaku = (this.Height - this.ClientSize.Height);

                    this.MaximumSize = new System.Drawing.Size(MaximumSize.Width, iWaku + pnlPaletteBase.Height);
                }
                else
                {
                    this.MaximumSize = new System.Drawing.Size(MaximumSize.Width, 2500);
                }
            }
        }

        /// <summary>
        /// パレットパネルを登録
        /// </summary>
        /// <param name="panel">パレットパネル</param>
        /// <param name="panelTitle">パレットのタイトル</param>
        public void Add(CtmPalettePanel panel, String panelTitle)
        {
            // The new panel goes below the sum of all existing children's heights. For example,
            // panels of 120 and 80 place it at y 200. An empty panel places it at y 0.
            int height = 0;
            if (0 < this.pnlPaletteBase.Controls.Count)
            {
                foreach (System.Windows.Forms.Control cont in this.pnlPaletteBase.Controls)
                {
                    height = height + cont.Size.Height;


                }
            }
            this.pnlPaletteBase.Controls.Add(panel);
            panel.Location = new System.Drawing.Point(0, height);
            // The form holds three designer controls, so this yields 4. The button hook makes
            // opening or closing the palette restack everything.
            this.pnlPaletteBase.TabIndex = this.Controls.Count + 1;
            panel.BtnPaletteOpen.Click += new EventHandler(this.PaletteOpenStatusChange);
            panel.LblPaletteTilete.Text = panelTitle;

        }
        #endregion

        /// <summary>
        /// 閉じる時に Hide する。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Of all the cases, only UserClosing cancels the close and hides the form. The dialog
            // can therefore be shown again. Any other reason lets the close go ahead.
            switch (e.CloseReason)
            {
                case CloseReason.FormOwnerClosing:
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        e.Cancel = true;
                    }
                    break;
                case CloseReason.MdiFormClosing:
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        e.Cancel = true;
                    }
                    break;
                case CloseReason.UserClosing:
                    if (e.CloseReason == CloseReason.UserClosing)
                    {
                        e.Cancel = true;
                    }
                    Visible = false;
                    
                    break;
                case CloseReason.None:
                    break;
                case CloseReason.WindowsShutDown:
                    break;
                case CloseReason.ApplicationExitCall:
                    break;
                default:
                    break;
            }

            // 保持している位置情報を更新
            if (false == RevWindowPreference.bDockingGuide)
            {
                // Floating geometry is saved only when not docked. iWindowRight and iWindowBottom
                // hold client width and height rather than edges, and setShowStatus restores them
                // as ClientSize.
                GuidePreference.iWindowLeft = this.Location.X;
                GuidePreference.iWindowTop = this.Location.Y;
                GuidePreference.iWindowRight = this.ClientSize.Width;
                GuidePreference.iWindowBottom = this.ClientSize.Height;                
            }
            // After a user close, Visible is already false here, so the palette is recorded as not
            // open. The next two lines dereference m_GuideDlg, which must be non-null.
            RevWindowPreference.bOpenDispGuidePalette = this.Visible;
            RevWindowPreference.bDockingGuidePos = m_GuideDlg.IsDockRight;
            RevWindowPreference.bDockingGuide = m_GuideDlg.IsDocking;
            
        }

        /// <summary>
        /// OnMove
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMove(EventArgs e)
        {
            // 移動している
            if (true == this.Visible)
            {
                // Movement is flagged only while visible, so moving a hidden form does not cause a
                // save at WM_EXITSIZEMOVE.
                this.bMoveStatus = true;
            }

            base.OnMove(e);
        }

        /// <summary>
        /// WndProc
        /// </summary>
        /// <param name="m"></param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // 最大化は非対応
                case 0x0112:    // WM_SYSCOMMAND
                    // The low four bits of wParam are masked off, as Win32 requires when comparing
                    // SC_ codes. SC_MAXIMIZE never reaches base, so maximizing from the caption or
                    // system menu does nothing.
                    switch (m.WParam.ToInt32() & 0xFFF0)
                    {
                        case 0xF030:     // 最大化 （SC_MAXIMIZE）
                            break;


                        // SYSCOMMANDは常に処理をコントロールに渡す
                        default:
                            base.WndProc(ref m);
                            break;
                    }
                    break;

                // ウィンドウの移動終了
                case 0x0232:    // WM_EXITSIZEMOVE
                    // ウィンドウが移動した
                    if (true == this.bMoveStatus)
                    {
                        // When a drag ends after a move, this clears the flag, lets m_GuideDlg
                        // finish the move, and, if not docked, saves the same geometry as closing.
                        // OnResize also clears the flag, so the save is skipped if a resize comes
                        // after the last move. A null m_GuideDlg leaves the flag cleared and saves
                        // nothing.
                        this.bMoveStatus = false;

                        if (null != m_GuideDlg)
                        {
                            m_GuideDlg.completeMoveEnd();

                            if (false == RevWindowPreference.bDockingGuide)
                            {
                                GuidePreference.iWindowLeft = this.Location.X;
                                GuidePreference.iWindowTop = this.Location.Y;
                                GuidePreference.iWindowRight = this.ClientSize.Width;
                                GuidePreference.iWindowBottom = this.ClientSize.Height;
                            }
                        }
                    }
                    // Base handling runs whether or not a move was recorded.
                    base.WndProc(ref m);
                    break;

                // スクロールメッセージは無視する
                case 0x0114:    // WM_HSCROLL
                // Native scroll messages are dropped without reaching base. Only the custom
                // scroller moves the palette content.
                case 0x0115:    // WM_VSCROLL
                    break;

                // それ以外はコントロールに渡す
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Matches the inner panel's height to the scroll container before base layout runs. Any
        /// resize also clears the move flag.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // AutoSize = Trueで利用している場合、パレットタブが常に Top に移動するのでサイズ再計算
            pnlPaletteBase.Size = new Size(pnlPaletteBase.Size.Width, pnlPaletteBaseScroll.Height);


            base.OnResize(e);

            // ウィンドウリサイズ
            if (this.bMoveStatus)
            {
                this.bMoveStatus = false;
            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        #region 表示・非表示イベント

        /// <summary>
        /// Every invalidation restacks the palettes from the current scroll value, so this runs
        /// often and must stay cheap.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            this.PaletteOpenStatusChange();
            base.OnInvalidated(e);
        }


        /// <summary>
        /// 表示・非表示イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // When top-level, width limits are the frame plus a 250 client. For example, m_iWaku
            // 16 fixes the width at 266, with height from 100 to 5000. When embedded, there is no
            // frame, so 250 is used directly. Equal minimum and maximum widths lock the width.
            // Hiding leaves the limits unchanged.
            if (this.TopLevel == true && this.Visible == true)
            {
                this.MaximumSize = new Size(m_iWaku + 250, 5000);
                this.MinimumSize = new Size(m_iWaku + 250, 100);
            }
            else if (this.TopLevel == false && this.Visible == true)
            {
                this.MaximumSize = new Size(250, 5000);
                this.MinimumSize = new Size(250, 100);

            }
            // Runs on hiding as well as showing.
            changePaletteBase();
        }
        #endregion

        /// <summary>
        /// パレットベースのサイズと位置を更新する
        /// </summary>
        private void changePaletteBase()
        {
            // Sizes the inner panel to the scroll container, refreshes the scroller, then moves
            // the panel up by the scroll value. For example, iValue 30 gives y -30. A negative
            // iValue leaves y at 0.
            this.pnlPaletteBase.Size = new System.Drawing.Size(this.pnlPaletteBase.Size.Width, this.pnlPaletteBaseScroll.Height);
            pnlPaletteBaseScroll.checkViewScroll();
            pnlPaletteBaseScroll.setScrollPosition();
            pnlPaletteBaseScroll.VScroll.setPartsLocation(true);

            int y = 0;
            if (pnlPaletteBaseScroll.VScroll.iValue >= 0)
            {
                y = -pnlPaletteBaseScroll.VScroll.iValue;
            }
            
            this.pnlPaletteBase.Location = new System.Drawing.Point(0, y);
        }

        /// <summary>
        /// With true, a docked state is copied into m_GuideDlg. Otherwise the saved location is
        /// checked with Utility.ContainsScreen: if it passes, location and client size are
        /// restored; if not, the form goes to the top-left of the working area of the screen
        /// holding it, at the saved size. With false, a docked form records its side, and a
        /// floating one is put back at its saved geometry. The docked branch and the false branch
        /// need m_GuideDlg non-null.
        /// </summary>
        public void setShowStatus( bool bValue)
        {
            if (true == bValue)
            {
                if (true == RevWindowPreference.bDockingGuide)
                {
                    m_GuideDlg.IsDocking = RevWindowPreference.bDockingGuide;
                    m_GuideDlg.IsDockRight = RevWindowPreference.bDockingGuidePos;
                }
                else
                {
                    if (Utility.ContainsScreen(GuidePreference.iWindowLeft
                        , GuidePreference.iWindowTop
                        , this.MinimumSize.Width - 12
                        , 12
                        , 12
                        , 12) == true)
                    {
                        this.Location = new System.Drawing.Point(GuidePreference.iWindowLeft, GuidePreference.iWindowTop);
                        this.ClientSize = new System.Drawing.Size(GuidePreference.iWindowRight, GuidePreference.iWindowBottom);

                    }
                    else
                    {
                        this.Bounds = new Rectangle(Screen.GetWorkingArea(this).Left, Screen.GetWorkingArea(this).Top, GuidePreference.iWindowRight, GuidePreference.iWindowBottom);

                    }
                }
            }
            else
            {

                if (true == m_GuideDlg.IsDocking)
                {
                    RevWindowPreference.bDockingGuidePos = m_GuideDlg.IsDockRight;
                }
                else
                {
                    this.Location = new System.Drawing.Point(GuidePreference.iWindowLeft, GuidePreference.iWindowTop);
                    this.ClientSize = new System.Drawing.Size(GuidePreference.iWindowRight, GuidePreference.iWindowBottom);
                }
            }
            changePaletteBase();
        }

        /// <summary>
        /// Acts only when this instance is a GuideDialog. The owner must then be a ReviewWindow, or
        /// the cast throws.
        /// </summary>
        public void ctmSectionBar1_ChangeToFloatingDialog()
        {
            if (this is GuideDialog)
            {
                ((ReviewWindow)this.Owner).removeGuideDialog();
            }
        }

        /// <summary>
        /// Resets each palette's view. This loop casts children to CtmPalettePanel like the others
        /// do.
        /// </summary>
        public void paletteViewChange()
        {
            foreach (CtmPalettePanel temp in this.pnlPaletteBase.Controls)
            {
                temp.paletteViewChangeInitial();
            }
        }

        #region Dispose Override
        /// <summary>
        /// オブジェクトの解放処理を行います。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // コンポーネントリソースの解放 
            if (disposing && (components != null))
            {
                // The designer component container is released only on explicit disposal. The
                // palettes and the base panel are disposed before base.Dispose runs.
                components.Dispose();
            }

            foreach (CtmPalettePanel temp in this.pnlPaletteBase.Controls)
            {
                temp.Dispose();
            }

            if (this.pnlPaletteBase != null)
            {
                this.pnlPaletteBase.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent Windows Form Designer generated code

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmGuideDialog));
            this.pnlSectionBarTab = new System.Windows.Forms.Panel();
            this.ctmSectionBar1 = new LanveNor.Ui.Control.ctmSectionBar();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlPaletteBaseScroll = new LanveNor.Ui.Control.CtmPaletteBaseScroll();
            this.pnlPaletteBase = new System.Windows.Forms.Panel();
            this.pnlSectionBarTab.SuspendLayout();
            this.pnlPaletteBaseScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSectionBarTab
            // 
            this.pnlSectionBarTab.BackColor = System.Drawing.Color.Black;
            this.pnlSectionBarTab.Controls.Add(this.ctmSectionBar1);
            this.pnlSectionBarTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSectionBarTab.Location = new System.Drawing.Point(0, 0);
            this.pnlSectionBarTab.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSectionBarTab.Name = "pnlSectionBarTab";
            this.pnlSectionBarTab.Size = new System.Drawing.Size(250, 13);
            this.pnlSectionBarTab.TabIndex = 3;
            // 
            // ctmSectionBar1
            // 
            this.ctmSectionBar1.AutoSize = true;
            this.ctmSectionBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ctmSectionBar1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ctmSectionBar1.BackgroundImage")));
            this.ctmSectionBar1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmSectionBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctmSectionBar1.Location = new System.Drawing.Point(0, 0);
            this.ctmSectionBar1.Margin = new System.Windows.Forms.Padding(0);
            this.ctmSectionBar1.MaximumSize = new System.Drawing.Size(250, 600);
            this.ctmSectionBar1.Name = "ctmSectionBar1";
            this.ctmSectionBar1.Size = new System.Drawing.Size(250, 13);
            this.ctmSectionBar1.TabIndex = 2;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Black;
            this.splitter1.Cursor = System.Windows.Forms.Cursors.Default;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 13);
            this.splitter1.Margin = new System.Windows.Forms.Padding(0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(250, 1);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // pnlPaletteBaseScroll
            // 
            this.pnlPaletteBaseScroll.Controls.Add(this.pnlPaletteBase);
            this.pnlPaletteBaseScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPaletteBaseScroll.ImageRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.pnlPaletteBaseScroll.Location = new System.Drawing.Point(0, 14);
            this.pnlPaletteBaseScroll.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPaletteBaseScroll.MaximumSize = new System.Drawing.Size(250, 0);
            this.pnlPaletteBaseScroll.MinimumSize = new System.Drawing.Size(250, 40);
            this.pnlPaletteBaseScroll.Name = "pnlPaletteBaseScroll";
            this.pnlPaletteBaseScroll.Size = new System.Drawing.Size(250, 319);
            this.pnlPaletteBaseScroll.TabIndex = 7;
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
            this.pnlPaletteBase.Size = new System.Drawing.Size(239, 247);
            this.pnlPaletteBase.TabIndex = 7;
            // 
            // CtmGuideDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(250, 333);
            this.Controls.Add(this.pnlPaletteBaseScroll);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlSectionBarTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CtmGuideDialog";
            this.ShowIcon = false;
            this.pnlSectionBarTab.ResumeLayout(false);
            this.pnlSectionBarTab.PerformLayout();
            this.pnlPaletteBaseScroll.ResumeLayout(false);
            this.pnlPaletteBaseScroll.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
