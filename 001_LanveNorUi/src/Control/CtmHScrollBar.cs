/*
 * Implements a horizontal scroll bar from two arrow buttons and a draggable thumb. The thumb's
 * position is kept as a pixel offset along the track (m_iValue, with a float copy in m_fValue) and
 * is converted to the caller's scale through iMaximum and the track length. Arrow presses, a
 * repeating timer, thumb drags and track clicks change that offset, call setPartsLocation to clamp
 * and place the thumb, then raise ChangeValue and Scroll. When ScrollControl is set, each move is
 * mirrored into it as WM_HSCROLL messages or, for a CtmTreeViewWnd, by writing its horizontal
 * scroll position.
 */
using LanveNor.Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// SIGMAカスタムHスクロールバー
    /// </summary>
    public class CtmHScrollBar : UserControl
    {
        #region Field
        /// <summary>
        /// Scale of the caller's values; iValue and fValue convert between this range and the
        /// track's pixel length.
        /// </summary>
        private int m_iMaximum = 100;   // スクロールバーが一杯になる値
        private int m_iMinimum;         // スクロールバーが空になる値
        /// <summary>
        /// Extra pixels the thumb may be dragged past iLauretteExtraSize while ScrollControl is
        /// set; without a ScrollControl, drags clamp exactly at iLauretteExtraSize.
        /// </summary>
        private int iOffsetValue = 10;
        /// <summary>
        /// Thumb offset in track pixels from the right edge of btnLeft, not in the caller's units;
        /// with a 124-pixel track and iMaximum 248, an iValue of 100 is stored as 50.
        /// </summary>
        private int m_iValue;           // スクロールバーの位置
        /// <summary>
        /// Float copy of the pixel offset, kept so fValue can round-trip fractions that m_iValue
        /// loses to rounding.
        /// </summary>
        private float m_fValue;         // スクロールバーの値(浮動小数点)
        /// <summary>
        /// Added to or subtracted from m_iValue directly, so one step is in track pixels; with
        /// fViewRato 0.5, one step moves iValue by 2.
        /// </summary>
        private int m_iSmallChange = 1; // ClickのValue 

        /// <summary>
        /// Set by the fValue setter so the next iValue set keeps the fractional m_fValue instead of
        /// overwriting it; that iValue set clears it again.
        /// </summary>
        private bool isFSet;            // float　Set中

        /// <summary>
        /// Stored in track pixels; iLargeChange scales it in both directions.
        /// </summary>
        private int m_iLargeChange;     // PageのValue 
        /// <summary>
        /// Overwritten whenever iLauretteSize is read or iMaximum is set, so a value written
        /// through the setter lasts only until then.
        /// </summary>
        private int m_iLauretteSize = 50;   // 上記、見たまんま。

        /// <summary>
        /// The outer fill paints the whole client area and the inner fill covers it except for one
        /// pixel at the top and bottom, which leaves a thin border.
        /// </summary>
        private SolidBrush m_BrudhBackgroundOut = new SolidBrush(Color.FromArgb(0, 0, 0));
        private SolidBrush m_BrudhBackgroundIn = new SolidBrush(Color.FromArgb(107, 106, 109));

        /// <summary>
        /// Holds the arrow button currently pressed, so each timer tick repeats the step in the
        /// same direction; finishClickInterval sets it back to null.
        /// </summary>
        private object m_oBtnClicked;       //どのボタンが押されてるかを確認する

        /// <summary>
        /// Last accepted cursor position in screen coordinates, used as the base for the next drag
        /// delta.
        /// </summary>
        private Point m_pointOld = Point.Empty;

        private MouseButtons DraggingButton = MouseButtons.None;
        private bool IsDragging = false;

        /// <summary>
        /// Width captured in OnSizeChanged; iNonePartsSize, and through it every ratio and size
        /// property, derives from this value rather than the live Width.
        /// </summary>
        private int m_iWidthCopy;

        /// <summary>
        /// When true, the next iValue or fValue set moves the thumb without calling Refresh; either
        /// setter resets it to false, and a thumb drag clears it too.
        /// </summary>
        public bool bOtherInput { get; set; }
        /// <summary>
        /// When true, setPartsLocation leaves m_iValue unclamped at both ends of the track and only
        /// copies the current offset into m_fValue.
        /// </summary>
        public bool isSync { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// 横スクロールバー コンストラクタ
        /// </summary>
        public CtmHScrollBar()
        {
            // InitializeComponent must run first because it creates the buttons, the thumb and the
            // timer used below.
            InitializeComponent();
            // Repeat interval in milliseconds while an arrow button is held down.
            timClickInterval.Interval = 100;
            timClickInterval.Tick += new EventHandler(timClickInterval_Tick);

            // Set background img
            ScrollLaurette.ImageScLauretteMid = global::LanveNor.Properties.Resources.LauretteHMid;
            ScrollLaurette.ImageScLauretteTop = global::LanveNor.Properties.Resources.LauretteHLeft;
            ScrollLaurette.ImageScLauretteBottom = global::LanveNor.Properties.Resources.LauretteHRight;
            ScrollLaurette.ImageScLauretteSpacer = global::LanveNor.Properties.Resources.LauretteHSpacer;

            // Set orientation
            ScrollLaurette.bVhStatus = true;
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Transparent;
            // The bar's height is tied to the arrow button height; OnPaint also resets Height to
            // that value on every paint.
            this.MinimumSize = new Size(50, btnLeft.Height);  // version: 5.4.0.55 

            bOtherInput = false;
        }
        #endregion

        #region Method

        protected override void WndProc(ref Message m)
        {
            // Messages that LanveNorUtility.isUiPartsUnavailableWMMsg flags get a zero result and
            // never reach the base window procedure.
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            btnRight.Enabled = this.Enabled;
            btnLeft.Enabled = this.Enabled;
            ScrollLaurette.Enabled = this.Enabled;
            // Disabling also hides the whole bar and enabling shows it again; through
            // OnVisibleChanged the buttons and thumb follow.
            this.Visible = this.Enabled;
            this.Refresh();
            base.OnEnabledChanged(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Keeps the buttons and thumb in step with the bar; setPartsLocation skips layout
            // entirely while the bar is hidden.
            btnLeft.Visible = this.Visible;
            btnRight.Visible = this.Visible;
            ScrollLaurette.Visible = this.Visible;
            base.OnVisibleChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(m_BrudhBackgroundOut, this.ClientRectangle);
            g.FillRectangle(m_BrudhBackgroundIn, 0, 1, this.ClientRectangle.Width, this.Height - 2);

            // Height is pinned to the button height here, so any other height a caller sets is
            // undone on the next paint.
            this.Height = btnLeft.Height;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // fValue is read before m_iWidthCopy changes, so f is the caller-scale position under
            // the old width; it is then mapped onto the new track below.
            float f = fValue;
            int i = iValue;


            // The position is rescaled to the new track only while the view still fits inside
            // iMaximum; otherwise m_fValue keeps its old pixel offset and setPartsLocation clamps
            // it.
            if (f + this.Width <= m_iMaximum)
            {
                m_iWidthCopy = this.Width;
                // Content shorter than the track leaves nothing to scroll, so the offset becomes
                // 0. For example, iMaximum 100 over a 124-pixel track gives 0.81, which is below
                // 1.
                if (1f > (float)m_iMaximum / iNonePartsSize)
                {
                    m_fValue = 0f;
                }
                else
                {
                    // Dividing by iMaximum/track is the same as multiplying by the new fViewRato:
                    // f 100, iMaximum 248 and a 124-pixel track give 50 pixels.
                    m_fValue = f / (float)((float)m_iMaximum / (float)iNonePartsSize);
                }
            }
            else
            {
                m_iWidthCopy = this.Width;
            }
            m_iValue = (int)Math.Round((double)m_fValue);
            setPartsLocation(true);

            //再Valueの値を格納、処理  version: 3.7.0.1 
            if (ChangeValue != null)
            {
                // Listeners are notified even when the caller-scale value is unchanged, because
                // the scale itself has changed.
                ChangeValue.Invoke(this);
            }
        }

        /// <summary>
        /// Places the buttons at both ends, clamps m_iValue so the thumb stays on the track unless
        /// isSync is set, sizes the thumb from iLauretteSize, and repaints only when bRefresh is
        /// true.
        /// </summary>
        public void setPartsLocation(bool bRefresh)
        {
            // 非表示の場合は処理を実行しない。
            if (!this.Visible)
            {
                return;
            }

            // btnLightの再配置
            btnLeft.Location = new Point(0, 0);
            btnRight.Location = new Point(this.Width - btnRight.Width, 0);
            // Right edge of the thumb: the offset plus btnLeft's width plus the thumb length.
            int iLaurettePosRight = iLaurettePos + iLauretteSize;

            if (btnRight.Location.X < iLaurettePosRight)
            {
                if (m_iValue == 0)
                {
                    ScrollLaurette.Width -= btnRight.Left - ScrollLaurette.Right;
                }
                else if (iLaurettePos + iLauretteSize > btnRight.Left) // version: 5.3.0.19 
                {
                    if (!isSync)
                    {
                        // Pulls the thumb back so its right edge meets btnRight, which solves
                        // m_iValue + btnLeft.Width + iLauretteSize = btnRight.Left.
                        m_iValue = btnRight.Left - iLauretteSize - btnLeft.Width;
                    }

                    // m_fValue is synced even under isSync, so the float and integer offsets
                    // agree.
                    m_fValue = m_iValue;
                }
            }
            else if (m_iValue < 0)
            {
                if (!isSync)
                {
                    m_iValue = 0;
                }

                m_fValue = m_iValue;
            }

            // laurettの再配置
            ScrollLaurette.Location = new Point(iLaurettePos, 0);
            ScrollLaurette.Height = this.Height;
            ScrollLaurette.Width = iLauretteSize;

            if (bRefresh)
            {
                this.Refresh();
            }
        }

        #region  ボタンイベント

        /// <summary>
        /// btnLeftRight_MouseDown
        /// ヘッドボタンを押した際にタイマーをStartする。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeftRight_MouseDown(object sender, MouseEventArgs e)
        {
            // The first step happens immediately; the timer then repeats it every 100 milliseconds
            // until the mouse leaves the button or is released.
            timClickInterval.Enabled = true;
            m_oBtnClicked = sender;

            changeValue(m_oBtnClicked);
        }

        /// <summary>
        /// btnLeftRight_MouseLeave
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeftRight_MouseLeave(object sender, EventArgs e)
        {
            finishClickInterval();
        }

        private void btnLeftRight_MouseUp(object sender, MouseEventArgs e)
        {
            finishClickInterval();

            if (up != null)
            {
                up.Invoke(sender, e);
            }
        }

        /// <summary>
        /// timClickInterval_Tick
        /// ヘッドボタンを押した際にタイマー機能を実装
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timClickInterval_Tick(object sender, EventArgs e)
        {
            changeValue(m_oBtnClicked);
        }

        /// <summary>
        /// finishClickInterval
        /// ヘッドボタンを押した際に取扱っていた変数を初期化
        /// </summary>
        private void finishClickInterval()
        {
            timClickInterval.Enabled = false;
            m_oBtnClicked = null;
        }

        /// <summary>
        /// changeValue
        /// ヘッドボタンを押した際にスクロールバーの中心位置をどちらかの方向へ移動
        /// </summary>
        private void changeValue(object sender)
        {
            // Old value in the caller's scale, reported as the old value of the Scroll event.
            int iOldValue = this.iValue;


            // Any sender other than btnLeft, including btnRight, steps to the right.
            if (btnLeft.Equals(sender))
            {
                if (0 <= m_iValue - iSmallChange)
                {
                    m_iValue -= iSmallChange;
                }
                else
                {
                    m_iValue = 0;
                }
            }
            else
            {
                // The right limit is iLauretteExtraSize, the largest offset that keeps the whole
                // thumb on the track.
                if (m_iValue + iSmallChange <= iLauretteExtraSize)
                {
                    m_iValue += iSmallChange;
                }
                else
                {
                    m_iValue = iLauretteExtraSize;
                }
            }
            m_fValue = m_iValue;

            // For a CtmTreeViewWnd, this reads back the tree view's position after the line
            // scroll, which can override the step computed above.
            ChangeHScrollTreeView((sender == btnLeft) ? SB_LINELEFT : SB_LINERIGHT);

            setPartsLocation(true);

            //再Valueの値を格納、処理
            if (ChangeValue != null)
            {
                ChangeValue.Invoke(this);
            }

            if (Scroll != null)
            {
                // Both values are in the caller's scale; the event type is ThumbPosition even for
                // arrow steps.
                Scroll.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iOldValue, iValue, ScrollOrientation.HorizontalScroll));
            }
        }

        /// <summary>
        /// Thumb(つまみ)を押した際のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollLaurette_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag; any other button is recorded but leaves
            // IsDragging false.
            DraggingButton = e.Button;

            switch (DraggingButton)
            {
                case MouseButtons.Left:
                    IsDragging = true;
                    // Screen coordinates keep the delta correct while the thumb itself moves under
                    // the cursor.
                    m_pointOld = Cursor.Position;
                    break;

                default:
                    break;
            }
        }

        private void ScrollLaurette_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsDragging)
            {
                Point pNew = Cursor.Position;
                int iOldValue = this.iValue;
                // Computed as old minus new, so a move to the right is negative; the code
                // therefore adds -iMove to the offset.
                int iMove = m_pointOld.X - pNew.X;

                if (1 <= Math.Abs(iMove))
                {
                    // With a ScrollControl, the thumb may overrun iLauretteExtraSize by
                    // iOffsetValue pixels, and the linked control is updated with
                    // SB_THUMBPOSITION.
                    if (ScrollControl != null)
                    {
                        // Moving past the left end snaps a positive offset to 0 and returns early,
                        // so m_pointOld is not updated and neither ChangeValue nor Scroll fires.
                        if (m_iValue + (iMove * -1) < 0)
                        {
                            if (0 < m_iValue)
                                m_iValue = 0;
                            m_fValue = m_iValue;
                            ChangeHScrollTreeView(SB_THUMBPOSITION);
                            setPartsLocation(true);
                            return;
                        }
                        else if (m_iValue + (iMove * -1) > iLauretteExtraSize + iOffsetValue)
                        {
                            // Past the right limit plus the slack, the offset snaps to that point;
                            // this branch returns without syncing m_fValue, updating m_pointOld or
                            // raising events.
                            if (m_iValue < iLauretteExtraSize + iOffsetValue)
                                m_iValue = (iLauretteExtraSize + iOffsetValue);
                            setPartsLocation(true);
                            return;
                        }
                        else
                        {
                            this.m_iValue += (iMove * -1);
                        }

                        ChangeHScrollTreeView(SB_THUMBPOSITION);
                    }
                    else
                    {

                        // Without a ScrollControl, the offset is clamped to the range 0 to
                        // iLauretteExtraSize.
                        if (0 <= m_iValue + (-iMove) && m_iValue + (-iMove) <= iLauretteExtraSize)
                        {
                            this.m_iValue += (-iMove);
                        }
                        else if (0 > m_iValue + (-iMove))
                        {
                            this.m_iValue = 0;
                        }
                        else if (m_iValue + (-iMove) >= iLauretteExtraSize)
                        {
                            m_iValue = iLauretteExtraSize;
                        }
                    }

                    m_fValue = m_iValue;
                    // A drag is user input, so any pending request to skip the refresh is dropped.
                    bOtherInput = false;
                    setPartsLocation(true);
                    // The base point is updated only after an accepted move, so the next delta is
                    // measured from this position.
                    m_pointOld = pNew;

                    //再Valueの値を格納、処理  version: 3.7.0.1 
                    if (ChangeValue != null)
                    {
                        ChangeValue.Invoke(this);
                    }

                    //再イベントを格納、処理
                    if (Scroll != null)
                    {
                        Scroll.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iOldValue, iValue, ScrollOrientation.HorizontalScroll));
                    }
                }
            }
        }

        private void ScrollLaurette_MouseUp(object sender, MouseEventArgs e)
        {
            DraggingButton = MouseButtons.None;
            IsDragging = false;

            if (up != null)
            {
                up.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Raised for mouse-up on the bar's own surface; a press that started on the buttons or
        /// thumb is released through their handlers, which raise up instead.
        /// </summary>
        private void CtmHScrollbar_MouseUp(object sender, MouseEventArgs e)
        {
            if (SCup != null)
            {
                SCup.Invoke(sender, e);
            }
        }

        /// <summary>
        /// スクロールバーのパーツ位置指定
        /// </summary>
        private void CtmHScrollbar_MouseDown(object sender, MouseEventArgs e)
        {
            // 非表示なら処理しない。
            if (!this.Visible)
            {
                return;
            }

            int iOldValue = this.iValue;
            // thumの左端のポジションが、クリックした位置より大きければ左に、そうでない場合は右にスクロール
            if (ScrollLaurette.Location.X > e.X)
            {
                // A click left of the thumb pages left by one thumb length, clamped at 0.
                if (m_iValue - iLauretteSize < 0)
                {
                    m_iValue = 0;
                }
                else
                {
                    m_iValue -= iLauretteSize;
                }

                ChangeHScrollTreeView(SB_PAGELEFT);
            }
            else
            {
                // Paging right is not clamped here; setPartsLocation pulls the thumb back if it
                // passes btnRight, unless isSync is set.
                m_iValue += (iLauretteSize);
                ChangeHScrollTreeView(SB_PAGERIGHT);
            }

            m_fValue = m_iValue;
            setPartsLocation(true);

            //再Valueの値を格納、処理
            if (ChangeValue != null)
            {
                ChangeValue.Invoke(this);
            }

            if (Scroll != null)
            {
                Scroll.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iOldValue, iValue, ScrollOrientation.HorizontalScroll));
            }
        }


        // for TreeView
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        private const Int32 WM_HSCROLL = 0x0114;


        /// <summary>
        /// Standard Win32 scroll codes; ChangeHScrollTreeView passes them to the linked control as
        /// the WM_HSCROLL wParam.
        /// </summary>
        public const int SB_LINELEFT = 0;
        public const int SB_LINERIGHT = 1;
        public const int SB_PAGELEFT = 2;
        public const int SB_PAGERIGHT = 3;
        public const int SB_THUMBPOSITION = 4;



        /// <summary>
        /// Control that mirrors this bar's moves; while it is null, ChangeHScrollTreeView does
        /// nothing.
        /// </summary>
        private System.Windows.Forms.Control scrollControl;

        public System.Windows.Forms.Control ScrollControl
        {
            set { scrollControl = value; }
            get { return scrollControl; }
        }


        //backStageThreadのThumbPositionはここからの呼び出し
        public void ChangeHScrollTreeView(int flag)
        {
            if (scrollControl != null)
            {
                // Line and page codes are sent as WM_HSCROLL with lParam 0. A CtmTreeViewWnd's
                // resulting position is then copied back through the iValue setter, which may move
                // the thumb and raise ChangeValue.
                if (flag != SB_THUMBPOSITION)
                {
                    int ret = SendMessage(scrollControl.Handle, WM_HSCROLL, flag, 0);
                    if (scrollControl is CtmTreeViewWnd)
                    {
                        this.iValue = ((scrollControl as CtmTreeViewWnd).HorizontalScrollInfo).nPos;
                    }
                }
                else
                {
                    // Thumb moves go the other way: iValue is written into a CtmTreeViewWnd's
                    // horizontal scroll info between BeginUpdate and EndUpdate, and other control
                    // types are left as they are.
                    if (scrollControl is CtmTreeViewWnd)
                    {

                        (scrollControl as CtmTreeViewWnd).BeginUpdate();

                        //treeviewのScrollInfoを書き換えるの
                        CtmTreeViewWnd.SCROLLINFO sBuf = (scrollControl as CtmTreeViewWnd).HorizontalScrollInfo;
                        sBuf.nPos = this.iValue;
                        (scrollControl as CtmTreeViewWnd).HorizontalScrollInfo = sBuf;

                        (scrollControl as CtmTreeViewWnd).EndUpdate();

                    }
                }
            }

        }
        #endregion
        #endregion

        #region Property

        /// <summary> 最大値 </summary>
        public int iMaximum
        {
            get
            {
                return m_iMaximum;
            }
            set
            {
                m_iMaximum = value;
                // The thumb length is recalculated from the new maximum as the track length minus
                // the largest offset.
                m_iLauretteSize = iNonePartsSize - iLauretteExtraSize;
            }
        }

        /// <summary> 最小値 </summary>
        public int iMinimum
        {
            get
            {
                return this.m_iMinimum;
            }
            set
            {
                this.m_iMinimum = value;

            }
        }

        /// <summary>
        /// iSmallChange
        /// Headボタンを押した時どの程度移動するかを指定
        /// </summary>
        public int iSmallChange
        {
            get { return m_iSmallChange; }
            set { m_iSmallChange = value; }
        }

        /// <summary> LargeChange </summary>
        public int iLargeChange
        {
            get
            {
                // m_iLargeChange is stored in track pixels; with a 124-pixel track and iMaximum
                // 248, a stored 50 is returned as 100.
                return (int)Math.Round(m_iLargeChange * ((float)m_iMaximum / (float)iNonePartsSize));
            }
            set
            {
                // Converts to track pixels, the inverse of the getter.
                this.m_iLargeChange = (int)Math.Round(value * (float)iNonePartsSize / (float)m_iMaximum);
            }
        }

        /// <summary> 現在値 </summary>
        public int iValue
        {
            get
            {
                // 表示幅が最大値より大きい場合は0
                if (1f > (float)m_iMaximum / (float)iNonePartsSize)
                {
                    // When the content fits inside the track, the value reported is 0.
                    return 0;
                }

                // Converts the pixel offset back to the caller's scale: 50 pixels times 248/124
                // gives 100.
                return (int)Math.Round((float)m_iValue * (float)m_iMaximum / iNonePartsSize);
            }
            set
            {
                // Skipping the float update right after an fValue set keeps its unrounded value.
                if (!isFSet)
                {
                    m_fValue = value * fViewRato;
                }

                // For example, a value of 100 with fViewRato 0.5 gives 50 pixels.
                int iNewValue = (int)Math.Round(value * fViewRato);
                // ChangeValue fires only when the pixel offset actually changes, unlike the fValue
                // setter.
                if (m_iValue != iNewValue)
                {
                    m_iValue = iNewValue;
                    setPartsLocation(!bOtherInput);

                    if (ChangeValue != null)
                    {
                        ChangeValue.Invoke(this);
                    }
                }

                isFSet = false;
                bOtherInput = false;
            }
        }

        /// <summary> 現在値 </summary>
        public float fValue
        {
            get
            {
                // 表示幅が最大値より大きい場合は0
                if (1f > (float)m_iMaximum / (float)iNonePartsSize)
                {
                    return 0f;
                }

                // Same conversion as iValue, but without rounding.
                return m_fValue * m_iMaximum / iNonePartsSize;
            }
            set
            {
                m_fValue = value * fViewRato;

                int iNewValue = (int)Math.Round(m_fValue);
                if (m_iValue != iNewValue)
                {
                    m_iValue = iNewValue;
                    setPartsLocation(!bOtherInput);
                }

                // Raised on every set, even when the rounded offset is unchanged.
                if (ChangeValue != null)
                {
                    ChangeValue.Invoke(this);
                }

                // Tells the next iValue set to leave m_fValue alone.
                isFSet = true;
                bOtherInput = false;
            }
        }

        /// <summary> LauretteSize </summary>
        public int iLauretteSize
        {
            get
            {
                // Recomputed on every read and stored into m_iLauretteSize as the track length
                // minus the right limit; with a 124-pixel track, iMaximum 248 and width 150, the
                // limit is 49 and the thumb is 75 pixels.
                return this.m_iLauretteSize = iNonePartsSize - iLauretteExtraSize;
            }
            set
            {
                this.m_iLauretteSize = value;
            }

        }

        /// <summary> LauretteのTop.X </summary>
        public int iLaurettePos
        {
            get
            {
                // Left edge of the thumb in client coordinates, shifted right by the left button.
                return m_iValue + this.btnLeft.Width;
            }
        }

        /// <summary> Laurette(ThumPoint)の余白を確保 </summary>
        public int iLauretteExtraSize
        {
            get
            {
                // Largest thumb offset: the hidden width (iMaximum - Width) scaled into track
                // pixels; a ratio of 0.5 with iMaximum 248 and width 150 gives 49.
                return (int)Math.Round(fViewRato * (m_iMaximum - this.Width));
            }
        }

        /// <summary> No10x引伸ばし施した時の比の値 </summary>
        public float fViewRato
        {
            get
            {
                // Track pixels per caller unit; a 124-pixel track over iMaximum 248 gives 0.5.
                return (float)iNonePartsSize / (float)m_iMaximum;
            }
        }

        /// <summary> btnを除いた表示スペースのサイズ </summary>
        public int iNonePartsSize
        {
            // Track length between the buttons: 150 minus two 13-pixel buttons gives 124.
            get { return this.m_iWidthCopy - btnRight.Width - btnLeft.Width; }
        }
        #endregion

        #region イベント

        /// <summary> ChangeValue Event </summary>
        public event ChangeValueHandler ChangeValue;
        /// <summary> ChangeValue Delegate </summary>
        public delegate void ChangeValueHandler(CtmHScrollBar sender);
        // <summary> Scrollイベント</summary>
        public event ScrollEventHandler Scroll;
        // <summary>Scroll コールバック</summary>
        public delegate void ScrollEventHandler(CtmHScrollBar sender, ScrollEventArgs e);
        // <summary>Mouseup コールバック</summary>
        public event MouseEventHandler up;
        public event MouseEventHandler SCup;


        #endregion

        #region Designer

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnRight = new CtmScrollButton();
            this.btnLeft = new CtmScrollButton();
            this.ScrollLaurette = new CtmScrollLaurette();
            this.timClickInterval = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // btnRight
            this.btnRight.ImageButton = global::LanveNor.Properties.Resources.ScArw_Right;
            this.btnRight.Location = new System.Drawing.Point(124, 0);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(13, 14);
            this.btnRight.TabIndex = 1;
            this.btnRight.MouseDown += new MouseEventHandler(this.btnLeftRight_MouseDown);
            this.btnRight.MouseLeave += new System.EventHandler(this.btnLeftRight_MouseLeave);
            this.btnRight.MouseUp += new MouseEventHandler(this.btnLeftRight_MouseUp);

            // btnLeft
            this.btnLeft.ImageButton = global::LanveNor.Properties.Resources.ScArw_Left;
            this.btnLeft.Location = new System.Drawing.Point(0, 0);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(13, 14);
            this.btnLeft.TabIndex = 0;
            this.btnLeft.MouseDown += new MouseEventHandler(this.btnLeftRight_MouseDown);
            this.btnLeft.MouseLeave += new System.EventHandler(this.btnLeftRight_MouseLeave);
            this.btnLeft.MouseUp += new MouseEventHandler(this.btnLeftRight_MouseUp);


            // ScrollLaurette
            this.ScrollLaurette.Location = new System.Drawing.Point(19, 0);
            this.ScrollLaurette.Name = "ScrollLaurette";
            this.ScrollLaurette.Size = new System.Drawing.Size(99, 14);
            this.ScrollLaurette.TabIndex = 2;
            this.ScrollLaurette.MouseDown += new MouseEventHandler(this.ScrollLaurette_MouseDown);
            this.ScrollLaurette.MouseMove += new MouseEventHandler(this.ScrollLaurette_MouseMove);
            this.ScrollLaurette.MouseUp += new MouseEventHandler(this.ScrollLaurette_MouseUp);

            // CtmHScrollbar
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.ScrollLaurette);
            this.Name = "CtmHScrollBar";
            this.Size = new System.Drawing.Size(150, 16);
            this.MouseDown += new MouseEventHandler(this.CtmHScrollbar_MouseDown);
            this.MouseUp += new MouseEventHandler(this.CtmHScrollbar_MouseUp);
            this.ResumeLayout(false);
        }

        /// <summary> Timer </summary>
        private System.Windows.Forms.Timer timClickInterval;

        /// <summary> btnRight </summary>
        private CtmScrollButton btnRight;

        /// <summary> btnLeft </summary>
        private CtmScrollButton btnLeft;

        /// <summary> thumPoint(つまみ) </summary>
        private CtmScrollLaurette ScrollLaurette;
        private System.ComponentModel.IContainer components;
        #endregion

        #endregion
    }
}
