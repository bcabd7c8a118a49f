/*
 * Implements a vertical scroll bar made of two CtmScrollButton arrows and a draggable
 * CtmScrollLaurette, and can drive another control through WM_VSCROLL. Position is held as a pixel
 * offset of the laurette below the up button (m_iValue, with a float twin m_fValue). iValue,
 * fValue, iLargeChange and iMaximum work in external units, converted with fViewRatio (track
 * pixels over m_iMaximum). Arrow presses (repeated by a 100 ms timer), clicks on the bar surface
 * and laurette drags each change the offset. Each then forwards a matching request to
 * ScrollControl, lays out the parts through setPartsLocation and raises ChangeValue and Scroll.
 * Track length comes from m_iHeightCopy, which only OnSizeChanged updates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Control
{
    public class CtmVScrollBar : UserControl
    {
        /// <summary>
        /// Content extent in external units; together with the track length it sets the pixel ratio
        /// behind every conversion.
        /// </summary>
        private int m_iMaximum = 100;
        private int m_iMinimum = 0;
        /// <summary>
        /// Extra pixels the laurette may be dragged past iLauretteExtraSize, applied only when
        /// ScrollControl is set.
        /// </summary>
        private int iOffsetValue = 10;

        /// <summary>
        /// Laurette offset in track pixels below btnUp, 0 at the top; iLaurettePos adds
        /// btnUp.Height to place it in the control.
        /// </summary>
        private int m_iValue = 0;
        /// <summary>
        /// Unrounded offset; fValue reads from it, so fractional positions survive the rounding
        /// into m_iValue.
        /// </summary>
        private float m_fValue = 0;
        private int m_iSmallChange = 1;
        /// <summary>
        /// Set by the fValue setter and cleared by the iValue setter, so an iValue set right after
        /// an fValue set keeps the fractional m_fValue.
        /// </summary>
        private bool isFSet = false;

        /// <summary>
        /// Stored in track pixels; iLargeChange converts on both get and set.
        /// </summary>
        private int m_iLargeChange = 0;
        private int m_iLauretteSize = 50;
        /// <summary>
        /// Arrow currently held, or null; each timer tick steps in its direction.
        /// </summary>
        private object m_oBtnClicked = null;
        private readonly SolidBrush m_BrudhBackgroundOut = new SolidBrush(Color.FromArgb(0, 0, 0));
        private readonly SolidBrush m_BrudhBackgroundIn = new SolidBrush(Color.FromArgb(0x6b, 0x6a, 0x6D));
        /// <summary>
        /// Height recorded by OnSizeChanged; iNonePartsSize is computed from it rather than from
        /// the live Height.
        /// </summary>
        int m_iHeightCopy = 0;
        /// <summary>
        /// When true, the next iValue or fValue set lays out the parts without Refresh; both
        /// setters reset it to false afterwards.
        /// </summary>
        public bool bOtherInput { get; set;}
        /// <summary>
        /// When true, setPartsLocation leaves m_iValue unclamped, though m_fValue is still copied
        /// from it.
        /// </summary>
        public bool isSync { get; set; }

        private System.ComponentModel.IContainer components = null;
        private CtmScrollButton btnUp;
        private CtmScrollButton btnDown;
        private CtmScrollLaurette ScrollLaurette;
        private System.Windows.Forms.Timer timClickInterval;

        #region delegate

        public delegate void ChangeValueHandler(CtmVScrollBar sender);

        /// <summary>
        /// Raised after the position is set or changed, with this bar as the argument.
        /// </summary>
        public event ChangeValueHandler ChangeValue;

        public delegate void ScrollEventHandler(CtmVScrollBar sender, ScrollEventArgs e);

        /// <summary>
        /// Raised after user-driven steps, clicks and drags, carrying iValue before and after; the
        /// type is always ThumbPosition.
        /// </summary>
        public event ScrollEventHandler Scroll;

        #endregion

        /// <summary>
        /// SendMessage is synchronous, so the target's scroll position can be read back as soon as
        /// the call returns.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int SendMessage(IntPtr hWnd,
            int Msg, int wParam, int lParam);

        private const int WM_VSCROLL = 0x0115;
        /// <summary>
        /// Win32 scroll-request codes sent as WM_VSCROLL's wParam; the drag code passes 1 and 0
        /// directly for line down and line up.
        /// </summary>
        public const int SB_LINEUP = 0;
        public const int SB_LINEDOWN = 1;
        public const int SB_PAGEUP = 2;
        public const int SB_PAGEDOWN = 3;
        public const int SB_THUMBPOSITION = 4;

        public CtmVScrollBar()
        {
            InitializeComponent();

            // A held arrow repeats its step every 100 ms through timClickInterval_Tick until
            // release or leave.
            timClickInterval.Interval = 100;
            timClickInterval.Tick += new EventHandler(this.timClickInterval_Tick);

            ScrollLaurette.ImageScLauretteMid = LanveNor.Properties.Resources.LauretteVMid;
            ScrollLaurette.ImageScLauretteTop = LanveNor.Properties.Resources.LauretteVTop;
            ScrollLaurette.ImageScLauretteBottom = LanveNor.Properties.Resources.LauretteVBottom;
            ScrollLaurette.ImageScLauretteSpacer = LanveNor.Properties.Resources.LauretteVSpacer;

            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            
            this.BackColor = Color.Transparent;

            // Height can never drop below 50 pixels, which keeps room for both arrows and some
            // track.
            this.MinimumSize = new Size(btnUp.Height, 50);

            bOtherInput = false;
        }

        protected override void WndProc(ref Message m)
        {
            // Flagged messages get a zero result and never reach base.WndProc.
            if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
            {
                m.Result = IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);
        }
        /// <summary>
        /// Fills with the outer brush, then with the inner brush from x=1 across Width-2, leaving
        /// one-pixel outer-colored columns at both sides; the bar's width is then forced to
        /// btnDown's width.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(m_BrudhBackgroundOut, this.ClientRectangle);
            g.FillRectangle(m_BrudhBackgroundIn, 1, 0, this.Width - 2, this.ClientRectangle.Height);
            this.Width = btnDown.Width;
        }
        /// <summary>
        /// fValueOld is read before m_iHeightCopy changes, so it is in external units at the old
        /// scale. If the view still fits (fValueOld + Height &lt;= m_iMaximum), the offset is
        /// rescaled to the new track. Otherwise only the height is recorded and the old pixel
        /// offset stays.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            float fValueOld = fValue;
            int iValueOld = this.iValue;
            if (fValueOld + this.Height <= m_iMaximum)
            {
                m_iHeightCopy = this.Height;
                // When m_iMaximum is smaller than the track there is nothing to scroll, so the
                // offset resets to 0.
                if (1f > (float)m_iMaximum / (float)iNonePartsSize)
                {
                    m_fValue = 0;
                }
                else
                {
                    // Dividing by max/track equals multiplying by the new fViewRatio; e.g. 150
                    // units with max 300 and a track of 124 gives 62 pixels.
                    m_fValue = fValueOld / ((float)m_iMaximum / (float)iNonePartsSize);
                }
            }
            else
            {
                m_iHeightCopy = this.Height;
            }
            m_iValue = (int)Math.Round(m_fValue);
            setPartsLocation(true);
            if (ChangeValue != null)
            {
                ChangeValue(this);
            }
        }
        /// <summary>
        /// Places the arrows at top and bottom and the laurette at iLaurettePos with length
        /// iLauretteSize. The offset is pulled back when the laurette would cross btnDown. Does
        /// nothing while hidden; bRefresh false skips the repaint.
        /// </summary>
        public void setPartsLocation(bool bRefresh)
        {
            if (this.Visible == false)
            {
                return;
            }
            btnUp.Location = new Point(0, 0);
            btnDown.Location = new Point(0, this.Height - btnDown.Height);
            // The laurette's end past btnDown.Top means the offset is too large for the current
            // height.
            if (btnDown.Top < this.iLaurettePos + this.iLauretteSize)
            {
                // ScrollLaurette.Bottom is still the previous layout's value here; a negative sum
                // resets the offset to 0.
                if (m_iValue + (btnDown.Location.Y - ScrollLaurette.Bottom) >= 0)
                {
                    if (m_iValue == 0)
                    {
                        ScrollLaurette.Height -= btnDown.Top - ScrollLaurette.Bottom;
                    }
                    else if (iLaurettePos + iLauretteSize > btnDown.Top)
                    {
                        if (isSync == false)
                        {
                            // Sets the offset so the laurette ends exactly at btnDown.Top; e.g.
                            // btnDown.Top 137, laurette 62 and btnUp 13 give 62.
                            m_iValue = btnDown.Top - iLauretteSize - btnUp.Height;
                            if (m_iValue < 0)
                            {
                                m_iValue = 0;
                            }
                        }
                        m_fValue = m_iValue;
                    }
                }
                else
                {
                    m_iValue = 0;
                    m_fValue = m_iValue;
                }
            }
            else if (m_iValue < 0)
            {
                // Negative offsets clamp to 0 unless isSync; m_fValue follows m_iValue either way.
                if (isSync == false)
                {
                    m_iValue = 0;
                }
                m_fValue = m_iValue;
            }
            // Width and height are reapplied on every layout, so laurette size always follows the
            // current ratio.
            ScrollLaurette.Location = new Point(0, iLaurettePos);
            ScrollLaurette.Width = this.Width;
            ScrollLaurette.Height = iLauretteSize;
            if (bRefresh)
            {
                this.Refresh();
            }
        }


        /// <summary>
        /// The setter recomputes the stored laurette size at the new ratio; iLauretteSize's getter
        /// recomputes it again on every read.
        /// </summary>
        public int iMaximum
        {
            get
            {
                return this.m_iMaximum;
            }
            set
            {
                m_iMaximum = value;
                m_iLauretteSize = iNonePartsSize - iLauretteExtraSize;
            }
        }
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
        public int iSmallChange
        {
            get
            {
                return m_iSmallChange;
            }

            set
            {
                m_iSmallChange = value;
            }
        }

        /// <summary>
        /// Converts between external units and stored pixels with rounding both ways; with max 300
        /// and track 124, setting 30 stores round(12.4)=12, which reads back as round(29.03)=29.
        /// </summary>
        public int iLargeChange
        {
            get
            {
                return (int)Math.Round((float)m_iLargeChange * ((float)m_iMaximum / (float)(iNonePartsSize)));
            }
            set
            {
                m_iLargeChange = (int)Math.Round((float)value * (float)(iNonePartsSize) / (float)m_iMaximum);
            }
        }

        /// <summary>
        /// The getter turns the pixel offset into units; e.g. 62 px with max 300 and track 124
        /// reads as 150.
        /// </summary>
        public int iValue
        {
            get
            {
                return (int)Math.Round((float)m_iValue * (float)m_iMaximum / (float)iNonePartsSize);
            }
            set
            {
                // m_fValue takes the exact scaled value unless the previous set was through
                // fValue.
                if (!isFSet)
                    m_fValue = value * fViewRatio;

                // Layout and ChangeValue run only when the rounded pixel offset changes; a value
                // landing on the same pixel only resets the flags.
                if (m_iValue != (int)Math.Round((value * fViewRatio)))
                {
                    m_iValue = (int)Math.Round((value * fViewRatio));
                    setPartsLocation(!bOtherInput);
                    
                    if (ChangeValue != null)
                    {
                        ChangeValue(this);
                    }
                }
                isFSet = false;
                bOtherInput = false;
            }
        }

        /// <summary>
        /// Unlike iValue, this setter raises ChangeValue on every set, even when the pixel offset
        /// is unchanged, and marks isFSet.
        /// </summary>
        public float fValue
        {
            get
            {
                return m_fValue * m_iMaximum / (float)iNonePartsSize;
            }
            set
            {
                m_fValue = value * fViewRatio;
                if (m_iValue != (int)Math.Round(m_fValue))
                {
                    m_iValue = (int)Math.Round(m_fValue);
                    setPartsLocation(!bOtherInput);
                }

                if (ChangeValue != null)
                {
                    ChangeValue(this);
                }

                isFSet = true;
                bOtherInput = false;
            }
        }

        /// <summary>
        /// Laurette length is the track minus the pixel size of hidden content; e.g. Height 150,
        /// arrows 13, max 300: track 124, extra 62, length 62. The getter also stores its result,
        /// so a set value lasts only until the next read.
        /// </summary>
        public int iLauretteSize
        {
            get
            {
                return m_iLauretteSize = iNonePartsSize - iLauretteExtraSize;
            }
            set
            {
                m_iLauretteSize = value;
            }
        }
        public int iLaurettePos
        {
            get
            {
                return m_iValue + btnUp.Height;
            }
        }
        /// <summary>
        /// Largest normal offset, the pixel equivalent of m_iMaximum minus the visible Height;
        /// negative when the content is shorter than the bar.
        /// </summary>
        public int iLauretteExtraSize
        {
            get
            {
                return (int)Math.Round(fViewRatio * (m_iMaximum - this.Height));
            }
        }
        /// <summary>
        /// Track pixels per external unit; multiply units by it to get pixels.
        /// </summary>
        private float fViewRatio
        {
            get
            {
                return (float)iNonePartsSize / (float)m_iMaximum;
            }
        }
        /// <summary>
        /// Pixel length of the track between the two arrows.
        /// </summary>
        private int iNonePartsSize
        {
            get
            {
                return m_iHeightCopy - btnDown.Height - btnUp.Height;
            }
        }
        /// <summary>
        /// upScroll and downScroll perform one step, as if an arrow were clicked once, without
        /// starting the repeat timer.
        /// </summary>
        public void upScroll()
        {
            m_oBtnClicked = btnUp;
            this.changeValue(m_oBtnClicked);
        }

        public void downScroll()
        {
            m_oBtnClicked = btnDown;
            this.changeValue(m_oBtnClicked);
        }
        #region メソッド

        #region プライベートメソッド
        /// <summary>
        /// Records the pressed arrow, starts the repeat timer and steps once at once, so a short
        /// click still moves one step.
        /// </summary>
        private void btnUpDown_MouseDown(object sender, MouseEventArgs e)
        {
            m_oBtnClicked = sender;

            timClickInterval.Enabled = true;

            this.changeValue(m_oBtnClicked);
        }

        /// <summary>
        /// Leaving the arrow stops the repeat even while the mouse button is still down.
        /// </summary>
        private void btnUpDown_MouseLeave(object sender, EventArgs e)
        {
            this.finishClickInterval();
        }
        /// <summary>
        /// up is raised on mouse release over an arrow or the laurette; SCup on release over the
        /// bar's own surface.
        /// </summary>
        public event MouseEventHandler up;
        public event MouseEventHandler SCup;
        private void btnUpDown_MouseUp(object sender, MouseEventArgs e)
        {
            this.finishClickInterval();
            if (this.up != null)
            {
                up(sender, e);
            }
        }

        private void timClickInterval_Tick(object sender, EventArgs e)
        {
            this.changeValue(m_oBtnClicked);
        }

        private void finishClickInterval()
        {
            timClickInterval.Enabled = false;
            m_oBtnClicked = null;
        }

        /// <summary>
        /// Steps by m_iSmallChange pixels. btnUp clamps at 0, and any other sender steps down,
        /// clamped at iLauretteExtraSize. iBeforeVal is taken in external units before the change
        /// so Scroll can report both ends.
        /// </summary>
        private void changeValue(object sender)
        {
            int iBeforeVal = this.iValue;

            if (btnUp.Equals(sender))
            {
                if (0 <= m_iValue - m_iSmallChange)
                {
                    m_iValue -= m_iSmallChange;
                }
                else
                {
                    m_iValue = 0;
                }
            }
            else
            {
                if (m_iValue + m_iSmallChange <= this.iLauretteExtraSize)
                {
                    m_iValue += m_iSmallChange;
                }
                else
                {
                    m_iValue = this.iLauretteExtraSize;
                }
            }
            m_fValue = m_iValue;
            // Forwards the matching line request; for a CtmTreeViewWnd target,
            // ChangeVScrollWithControl then sets iValue from the tree's position, so the bar
            // follows the tree.
            if (!btnUp.Equals(sender))
            {
                ChangeVScrollWithControl(SB_LINEDOWN, false);
            }
            else
            {
                ChangeVScrollWithControl(SB_LINEUP, false);
            }
            this.setPartsLocation(true);

            if (ChangeValue != null)
            {
                ChangeValue(this);
            }
            if (Scroll != null)
            {
                int iAfterVal = this.iValue;
                Scroll(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iBeforeVal, iAfterVal, ScrollOrientation.VerticalScroll));
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Drag state: the pressed button, whether a left-button drag is active and the last screen
        /// cursor point.
        /// </summary>
        MouseButtons DraggingButton;
        bool IsDragging = false;
        Point m_pointOld = Point.Empty;
        /// <summary>
        /// Only the left button starts a drag; the screen coordinates from Cursor.Position stay
        /// valid while the laurette moves under the cursor.
        /// </summary>
        private void ScrollLaurette_MouseDown(object sender, MouseEventArgs e)
        {
            DraggingButton = e.Button;
            switch (DraggingButton)
            {
                case MouseButtons.Left:
                    //トラッキングイベントを発生させるフラグをセットする。
                    IsDragging = true;
                    //カーソルの座標を保持しておく
                    m_pointOld = Cursor.Position;
                    break;
            }
        }

        private void ScrollLaurette_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsDragging)
            {
                Point m_pointNow = Cursor.Position;
                int iBeforeVal = this.iValue;
                // Positive when the cursor moved up; the offset moves by its negation, so the
                // laurette tracks the cursor pixel for pixel.
                int iMoveValue = m_pointOld.Y - m_pointNow.Y;
                bool bScrollValue = true;
                if (1 <= Math.Abs(iMoveValue))
                {
                    if (ScrollControl != null)
                    {
                        int iFlag = 0;
                        // Moving down maps to SB_LINEDOWN (1), moving up to SB_LINEUP (0).
                        if (iMoveValue < 0)
                        {
                            iFlag = 1;
                        }
                        else
                        {
                            iFlag = 0;
                        }

                        // Already at the top and still pushing up: only relayout and return,
                        // keeping the saved cursor point.
                        if (m_iValue + iMoveValue * (-1) < 0 && m_iValue == 0)
                        {
                            setPartsLocation(true);
                            return;
                        }

                        if (m_iValue + iMoveValue * (-1) < 0)
                        {
                            if (m_iValue == 0)
                            {
                                return;
                            }
                            m_iValue = 0;
                        }
                        else if (m_iValue + iMoveValue * (-1) >= iLauretteExtraSize + iOffsetValue)
                        {
                            if (m_iValue == iLauretteExtraSize + iOffsetValue)
                            {
                                return;
                            }
                            // With a ScrollControl the offset may run iOffsetValue (10) pixels
                            // past the normal end; e.g. with extra 62 it stops at 72.
                            m_iValue = iLauretteExtraSize + iOffsetValue;
                        }
                        else
                        {
                            m_iValue += iMoveValue * (-1);
                        }

                        // The helper returns true for a CtmTreeViewWnd and false for other
                        // targets; false keeps the new offset but skips the layout and the events.
                        bScrollValue = ChangeVScrollWithControl(iFlag, true);
                    }
                    else
                    {
                        // Without a ScrollControl the offset is clamped to 0..iLauretteExtraSize.
                        if (0 <= m_iValue + -iMoveValue && m_iValue + -iMoveValue <= iLauretteExtraSize)
                        {
                            m_iValue += -iMoveValue;
                        }
                        else if (0 > m_iValue + -iMoveValue)
                        {
                            m_iValue = 0;
                        }
                        else if (m_iValue + -iMoveValue >= iLauretteExtraSize)
                        {
                            m_iValue = iLauretteExtraSize;
                        }
                    }
                    m_fValue = m_iValue;
                    bOtherInput = false;

                    if(bScrollValue)
                    {
                        setPartsLocation(true);
                        if (ChangeValue != null)
                        {
                            ChangeValue(this);
                        }

                        if (Scroll != null)
                        {
                            int iAfterVal = this.iValue;
                            Scroll(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iBeforeVal, iAfterVal, ScrollOrientation.VerticalScroll));
                        }
                    }
                    // The saved point advances only after a move of at least one pixel is handled,
                    // so the next delta is measured from here.
                    m_pointOld = m_pointNow;
                }
            }
        }
        /// <summary>
        /// Release ends the drag and raises the same up event as the arrows.
        /// </summary>
        private void ScrollLaurette_MouseUp(object sender, MouseEventArgs e)
        {
            DraggingButton = MouseButtons.None;
            IsDragging = false;
            if (up != null)
            {
                up(sender, e);
            }
        }

        private void CtmVScrollbar_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.SCup != null)
            {
                SCup(sender, e);
            }
        }

        private System.Windows.Forms.Control scrollControl = null;
        /// <summary>
        /// The bar's own surface gets only clicks outside its children. A click above the
        /// laurette's top pages up by iLauretteSize, clamped at 0; e.g. offset 20 with length 62
        /// gives 0. Any other click pages down, and setPartsLocation pulls the laurette back if it
        /// passes btnDown (unless isSync).
        /// </summary>
        private void CtmVScrollbar_MouseDown(object sender, MouseEventArgs e)
        {
            int iBeforeVal = this.iValue;

            if (this.ScrollLaurette.Location.Y > e.Y)
            {
                if (m_iValue - this.iLauretteSize < 0)
                {
                    m_iValue = 0;
                }
                else
                {
                    m_iValue = m_iValue - this.iLauretteSize;
                }
                ChangeVScrollWithControl(SB_PAGEUP, false);
            }
            else
            {
                m_iValue = m_iValue + this.iLauretteSize;
                ChangeVScrollWithControl(SB_PAGEDOWN, false);
            }
            m_fValue = m_iValue;

            this.setPartsLocation(true);

            if (ChangeValue != null)
            {
                ChangeValue(this);
            }

            if (Scroll != null)
            {
                int iAfterVal = this.iValue;
                Scroll(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, iBeforeVal, iAfterVal, ScrollOrientation.VerticalScroll));
            }
        }

        /// <summary>
        /// Control that receives WM_VSCROLL requests; null leaves the bar standalone.
        /// </summary>
        public System.Windows.Forms.Control ScrollControl
        {
            get
            {
                return scrollControl;
            }
            set
            {
                scrollControl = value;
            }
        }

        /// <summary>
        /// Sends scroll requests to ScrollControl and returns whether its position changed. For
        /// steps (isMove false) one message is sent; a CtmTreeViewWnd also has nPos compared before
        /// and after. For drags only a CtmTreeViewWnd is handled, and the result is always true.
        /// </summary>
        private bool ChangeVScrollWithControl(int flag, bool isMove)
        {
            bool bChangedScrollValue = false;
            if (scrollControl != null)
            {
                if (!isMove)
                {
                    if (scrollControl is CtmTreeViewWnd)
                    {
                        int scrollval = (scrollControl as CtmTreeViewWnd).VerticalScrollInfo.nPos;

                        int ret = SendMessage(scrollControl.Handle, WM_VSCROLL, flag, 0);

                        if (scrollval != (scrollControl as CtmTreeViewWnd).VerticalScrollInfo.nPos)
                            bChangedScrollValue = true;

                        // Sets the bar from the tree's line position times ItemHeight; this runs
                        // the iValue setter, which can relayout and raise ChangeValue.
                        this.iValue = (scrollControl as CtmTreeViewWnd).VerticalScrollInfo.nPos * (scrollControl as CtmTreeViewWnd).ItemHeight;
                    }
                    else
                    {
                        int ret = SendMessage(scrollControl.Handle, WM_VSCROLL, flag, 0);
                    }
                }
                else
                {
                    if (scrollControl is CtmTreeViewWnd)
                    {
                        bChangedScrollValue = true;
                        CtmTreeViewWnd.SCROLLINFO scrollinfo = (scrollControl as CtmTreeViewWnd).VerticalScrollInfo;
                        float scrollnPosOld = scrollinfo.nPos;
                        float valueOld = (float)this.iValue / (float)(this.iSmallChange);
                        float scrollnPosNew = scrollnPosOld;
                        float valueNew = valueOld;
                        int iRepeatCount = 0;
                        // Rounds in which neither nPos nor the target line moved are counted
                        // without reset; after 10 such rounds the loop stops even if the tree
                        // never reaches the target.
                        int borderRepert = 10;
                        if (flag == 1)
                        {
                            while (scrollinfo.nPos < (int)((float)this.iValue / (float)(this.iSmallChange)))
                            {
                                if (iRepeatCount >= borderRepert)
                                {
                                    break;
                                }

                                int ret = SendMessage(scrollControl.Handle, WM_VSCROLL, flag, 0);

                                scrollinfo = (scrollControl as CtmTreeViewWnd).VerticalScrollInfo;
                                scrollnPosNew = scrollnPosOld;
                                scrollnPosOld = scrollinfo.nPos;
                                valueNew = valueOld;
                                valueOld = (float)this.iValue / (float)(this.iSmallChange);
                                if (scrollnPosOld == scrollnPosNew && valueOld == valueNew)
                                {
                                    iRepeatCount++;
                                }
                            }
                        }
                        else
                        {
                            // Upward mirror of the loop above, with the stall limit checked in the
                            // loop condition instead.
                            while (scrollinfo.nPos > (int)((float)this.iValue / (float)(this.iSmallChange)) && iRepeatCount < borderRepert)
                            {
                                int ret = SendMessage(scrollControl.Handle, WM_VSCROLL, flag, 0);

                                scrollinfo = (scrollControl as CtmTreeViewWnd).VerticalScrollInfo;
                                scrollnPosNew = scrollnPosOld;
                                scrollnPosOld = scrollinfo.nPos;
                                valueNew = valueOld;
                                valueOld = (float)this.iValue / (float)(this.iSmallChange);
                                if (scrollnPosOld == scrollnPosNew && valueOld == valueNew)
                                {
                                    iRepeatCount++;
                                }
                            }
                        }
                    }
                }
            }


            return bChangedScrollValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both arrows share the same mouse handlers; setPartsLocation replaces the positions set
        /// here on the first layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnDown = new CtmScrollButton();
            this.btnUp = new CtmScrollButton();
            this.ScrollLaurette = new CtmScrollLaurette();
            this.timClickInterval = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // btnDown
            // 
            this.btnDown.ImageButton = LanveNor.Properties.Resources.ScArw_down;
            this.btnDown.Location = new System.Drawing.Point(0, 137);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(14, 13);
            this.btnDown.TabIndex = 1;
            this.btnDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnUpDown_MouseDown);
            this.btnDown.MouseLeave += new System.EventHandler(this.btnUpDown_MouseLeave);
            this.btnDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUpDown_MouseUp);
            // 
            // btnUp
            // 
            this.btnUp.ImageButton = LanveNor.Properties.Resources.ScArw_up;
            this.btnUp.Location = new System.Drawing.Point(0, 0);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(14, 13);
            this.btnUp.TabIndex = 0;
            this.btnUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnUpDown_MouseDown);
            this.btnUp.MouseLeave += new System.EventHandler(this.btnUpDown_MouseLeave);
            this.btnUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnUpDown_MouseUp);
            // 
            // ScrollLaurette
            // 
            this.ScrollLaurette.Location = new System.Drawing.Point(-2, 30);
            this.ScrollLaurette.Name = "ScrollLaurette";
            this.ScrollLaurette.Size = new System.Drawing.Size(16, 81);
            this.ScrollLaurette.TabIndex = 2;
            this.ScrollLaurette.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScrollLaurette_MouseDown);
            this.ScrollLaurette.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScrollLaurette_MouseMove);
            this.ScrollLaurette.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ScrollLaurette_MouseUp);
            // 
            // CtmVScrollBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.ScrollLaurette);
            this.Name = "CtmVScrollBar";
            this.Size = new System.Drawing.Size(16, 150);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CtmVScrollbar_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CtmVScrollbar_MouseUp);
            this.ResumeLayout(false);

        }
    }
}
