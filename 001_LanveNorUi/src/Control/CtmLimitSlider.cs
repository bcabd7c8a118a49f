/*
 * A five-pointer range slider: five LimitPointer children hold integer values between a lower and
 * an upper limit (0 and 255 by default), and each value maps to an x pixel by multiplying it by
 * m_tickSpace. Mouse drags and arrow keys go through setSliderValue, which writes values and
 * locations. setSliderLimit then narrows the neighbours' allowed ranges so pointers keep at least
 * m_sliderMinSpace apart. Moving an end pointer spreads the three inner ones by gap ratios
 * captured on mouse down, or on the first key for a newly active pointer. After each drag or key
 * step all five values go to the palette callback, and ChangeSliderValue reports the moved
 * pointer's number.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Security.Permissions;
using LanveNor.Ui.Common;
using LanveNor;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// Only the inner pointers take part in hit-testing and tabbing, because InitializeComponent
    /// adds just pointers 2 to 4 to Controls; pointers 1 and 5 are hidden and are placed by code.
    /// </summary>
    public class CtmLimitSlider : UserControl
    {
        #region 변수 선언

        /// <summary>
        /// Pointers are ordered left to right by number. Several methods match them by Name, and
        /// the last character of the Name is parsed as the pointer number for events
        /// ("limitPointer3" gives 3).
        /// </summary>
        public LimitPointer limitPointer1;
        public LimitPointer limitPointer2;
        public LimitPointer limitPointer3;
        public LimitPointer limitPointer4;
        public LimitPointer limitPointer5;
        /// <summary>
        /// Palette callbacks. changeSliderValue uses at most one of them per call and prefers the
        /// single-change one when both are set.
        /// </summary>
        private cbClassPaletteParamChange m_CbPaletteParam;
        private cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;

        /// <summary>
        /// Becomes DOWN only on a left press over a pointer. OnMouseMove and OnMouseUp drag only in
        /// that state; mouse up, leaving without focus, and losing focus reset it.
        /// </summary>
        private E_MOUSE_EVENT m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_NONE;
        /// <summary>
        /// Range ends. Changing them through the properties affects pixel scaling only once
        /// initSliderLimit runs again, since m_tickSpace is derived there.
        /// </summary>
        private int m_sliderUpperLimit = 255;
        private int m_sliderLowerLimit = 0;
        /// <summary>
        /// Minimum gap in value units between neighbouring pointers. setSliderLimit recomputes it
        /// as 16 scaled by the span from pointer 1 to pointer 5 over 255, so a span of 128 gives
        /// round(8.03) = 8.
        /// </summary>
        private int m_sliderMinSpace = 16;
        /// <summary>
        /// Pixels per value unit, (Width - 9) / (range + 1). With the designer width 145 and range
        /// 0..255 this is 136 / 256 = 0.53125, so value 128 sits at x 68.
        /// </summary>
        private float m_tickSpace;
        /// <summary>
        /// 컨트롤 가운데 위치를 표시하기 위해 슬라이더를 표시 하지 않는 5픽셀 마진을 위한 상수
        /// </summary>
        private const int CONST_POINT_CENTER_MARGIN = 5;
        /// <summary>
        /// Pointer being dragged or stepped by arrow keys. When it is null, Left and Right change
        /// nothing.
        /// </summary>
        private LimitPointer m_activeSlider;
        /// <summary>
        /// Fraction of the span from pointer 1 to pointer 5 taken by each of the four gaps, in
        /// order. The last is the remainder, so the four add up to 1. Read only when an end pointer
        /// moves.
        /// </summary>
        private float[] m_rangeRatio = new float[] { 0.25f, 0.25f, 0.25f, 0.25f };
        /// <summary>
        /// Name of the pointer the ratios were last captured for. ProcessDialogKey captures them
        /// again when the active pointer differs.
        /// </summary>
        private string m_keySliderName = "";
        private bool mCanShow;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 이벤트

        /// <summary>
        /// Raised with the moved pointer's number after a drag or an arrow-key step that lands
        /// within its limits.
        /// </summary>
        public event ChangeValueHandler ChangeSliderValue;
        /// <summary>
        /// Raised with the number of the hovered or focused pointer.
        /// </summary>
        public event SliderMouseEnterHandler SliderMouseEnter;
        public event SliderMouseLeaveHandler SliderMouseLeave;
        public delegate void ChangeValueHandler(int pos);
        public delegate void SliderMouseEnterHandler(int pos);
        public delegate void SliderMouseLeaveHandler();
        #endregion

        #region 프로퍼티

        /// <summary>
        /// Write-only. It stores the limit and hands it to pointer 5, the only pointer bounded by
        /// it directly.
        /// </summary>
        public int SliderUpperLimit
        {
            set
            {
                m_sliderUpperLimit = value;
                limitPointer5.UpperLimit = m_sliderUpperLimit;
            }
        }
        /// <summary>
        /// Write-only. It stores the limit and hands it to pointer 1, the only pointer bounded by
        /// it directly.
        /// </summary>
        public int SliderLowerLimit
        {
            set
            {
                m_sliderLowerLimit = value;
                limitPointer1.LowerLimit = m_sliderLowerLimit;
            }
        }

        /// <summary>
        /// Sets the value without clamping it to the pointer's limits, moves the pointer to
        /// round(value * m_tickSpace) and updates the neighbours' limits. No palette callback or
        /// ChangeSliderValue is raised; Value2 to Value5 follow the same steps.
        /// </summary>
        public int Value1
        {
            get
            {
                return limitPointer1.Value;
            }
            set
            {
                limitPointer1.Value = value;
                setSliderLocation(limitPointer1);
                setSliderLimit(limitPointer1);
            }
        }

        public int Value2
        {
            get
            {
                return limitPointer2.Value;
            }
            set
            {
                limitPointer2.Value = value;
                setSliderLocation(limitPointer2);
                setSliderLimit(limitPointer2);
            }
        }

        public int Value3
        {
            get
            {
                return limitPointer3.Value;
            }
            set
            {
                limitPointer3.Value = value;
                setSliderLocation(limitPointer3);
                setSliderLimit(limitPointer3);
            }
        }

        public int Value4
        {
            get
            {
                return limitPointer4.Value;
            }
            set
            {
                limitPointer4.Value = value;
                setSliderLocation(limitPointer4);
                setSliderLimit(limitPointer4);
            }
        }

        public int Value5
        {
            get
            {
                return limitPointer5.Value;
            }
            set
            {
                limitPointer5.Value = value;
                setSliderLocation(limitPointer5);
                setSliderLimit(limitPointer5);
            }
        }

        /// <summary>
        /// X pixel of the pointer's left edge in this control's coordinates.
        /// </summary>
        public int Point1
        {
            get
            {
                return limitPointer1.Location.X;
            }
        }

        public int Point2
        {
            get
            {
                return limitPointer2.Location.X;
            }
        }
        public int Point3
        {
            get
            {
                return limitPointer3.Location.X;
            }
        }

        public int Point4
        {
            get
            {
                return limitPointer4.Location.X;
            }
        }

        public int Point5
        {
            get
            {
                return limitPointer5.Location.X;
            }
        }

        public cbClassPaletteParamChange CbPaletteParam
        {
            get
            {
                return m_CbPaletteParam;
            }
            set
            {
                m_CbPaletteParam = value;
            }

        }
        public cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            get
            {
                return m_CbPaletteParamBatch;
            }
            set
            {
                m_CbPaletteParamBatch = value;
            }
        }

        /// <summary>
        /// Pointers 1 and 5 are always told not to show, whatever the value; only the inner three
        /// follow it.
        /// </summary>
        public bool canShow
        {
            set
            {
                limitPointer1.canShow = false;
                limitPointer2.canShow = value;
                limitPointer3.canShow = value;
                limitPointer4.canShow = value;
                limitPointer5.canShow = false;
            }
        }
        #endregion

        #region 생성자 및 초기화

        /// <summary>
        /// initSliderLimit must run after InitializeComponent, because it reads the pointers and
        /// the designer Width.
        /// </summary>
        public CtmLimitSlider()
        {
            InitializeComponent();
            initSliderLimit();
        }
        #endregion

        #region 이벤트

        private void timMoveWait_Tick(object sender, EventArgs e)
        {
        }

        #endregion

        #region 초기화

        /// <summary>
        /// Derives m_tickSpace from the current Width and range, spreads the five pointers evenly,
        /// sets their limits and sends all five values to the palette callback. With 0..255,
        /// SliderSpace is 256 / 4 = 64, so the values are 0, 64, 128, 192 and 255 and the pointers
        /// land at x 0, 34, 68, 102 and 135.
        /// </summary>
        public void initSliderLimit()
        {
            this.m_tickSpace = (float)(Width - 9) / (float)(this.m_sliderUpperLimit - this.m_sliderLowerLimit + 1);
            float SliderSpace = (((float)this.m_sliderUpperLimit - (float)this.m_sliderLowerLimit + 1) / 4);

            this.limitPointer1.Value = this.m_sliderLowerLimit;
            this.limitPointer2.Value = (int)Math.Round((SliderSpace));
            this.limitPointer3.Value = (int)Math.Round((SliderSpace * 2));
            this.limitPointer4.Value = (int)Math.Round((SliderSpace * 3));
            this.limitPointer5.Value = this.m_sliderUpperLimit;
            this.limitPointer1.Location = new Point((int)Math.Round((this.limitPointer1.Value * this.m_tickSpace)), 0);
            this.limitPointer2.Location = new Point((int)Math.Round((this.limitPointer2.Value * this.m_tickSpace)), 0);
            this.limitPointer3.Location = new Point((int)Math.Round((this.limitPointer3.Value * this.m_tickSpace)), 0);
            this.limitPointer4.Location = new Point((int)Math.Round((this.limitPointer4.Value * this.m_tickSpace)), 0);
            this.limitPointer5.Location = new Point((int)Math.Round((this.limitPointer5.Value * this.m_tickSpace)), 0);
            // setSliderLimit never touches pointer 1's lower limit or pointer 5's upper limit, so
            // these are set only here and in the two limit properties.
            this.limitPointer1.LowerLimit = this.m_sliderLowerLimit;
            this.limitPointer5.UpperLimit = this.m_sliderUpperLimit;
            // The pointer 1 call sets the inner limits (p2 16..112, p3 80..176, p4 144..239 for
            // the default spread) and recomputes m_sliderMinSpace. The calls for pointers 2 to 5
            // then set the limits that face each of them.
            setSliderLimit(this.limitPointer1);
            setSliderLimit(this.limitPointer2);
            setSliderLimit(this.limitPointer3);
            setSliderLimit(this.limitPointer4);
            setSliderLimit(this.limitPointer5);

            // The derived values are set again, so they match the locations placed above. For
            // the range 0 to 255 they are 0, 64, 128, 192 and 255.
            this.limitPointer1.Value = this.m_sliderLowerLimit;
            this.limitPointer2.Value = (int)Math.Round((SliderSpace));
            this.limitPointer3.Value = (int)Math.Round((SliderSpace * 2));
            this.limitPointer4.Value = (int)Math.Round((SliderSpace * 3));
            this.limitPointer5.Value = this.m_sliderUpperLimit;

            // Each call reports one pointer to whichever palette callback is set.
            changeSliderValue(this.limitPointer1);
            changeSliderValue(this.limitPointer2);
            changeSliderValue(this.limitPointer3);
            changeSliderValue(this.limitPointer4);
            changeSliderValue(this.limitPointer5);
        }
        #endregion

        #region 마우스 이벤트

        protected override void OnPaint(PaintEventArgs e)
        {
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only children present in Controls can be found here, which are pointers 2 to 4 as
            // built by InitializeComponent.
            System.Windows.Forms.Control itemUnderMouse = base.GetChildAtPoint(e.Location);
            if (itemUnderMouse != null && itemUnderMouse.GetType().Equals(typeof(LimitPointer)))
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Ratios are captured at press time, so every move of a drag scales the inner
                    // gaps from the same fractions. For 0, 64, 128, 192, 255 the span is 255 and
                    // the ratios are 64/255, 64/255, 64/255 and 63/255.
                    int iTotalValue = this.limitPointer5.Value - this.limitPointer1.Value;

                    m_rangeRatio[0] = ((float)this.limitPointer2.Value - (float)this.limitPointer1.Value) / iTotalValue;
                    m_rangeRatio[1] = ((float)this.limitPointer3.Value - (float)this.limitPointer2.Value) / iTotalValue;
                    m_rangeRatio[2] = ((float)this.limitPointer4.Value - (float)this.limitPointer3.Value) / iTotalValue;
                    m_rangeRatio[3] = 1 - (m_rangeRatio[0] + m_rangeRatio[1] + m_rangeRatio[2]);
                    m_keySliderName = ((LimitPointer)itemUnderMouse).Name;

                    this.m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_DOWN;
                }
                // Any button selects and highlights the pointer; only the left button starts a
                // drag.
                this.m_activeSlider = (LimitPointer)itemUnderMouse;
                setBtmStatus(this.m_activeSlider, LimitPointer.BtmStatus.Click);
                this.Invalidate();
                base.OnMouseDown(e);
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.m_eMouseStatus == E_MOUSE_EVENT.E_MOUSE_EVENT_DOWN && m_activeSlider != null)
            {
                // Mouse x is shifted left by the 5-pixel centre margin and then compared with the
                // pointer's limits in pixels. A release outside those limits leaves the value as
                // it was.
                int iX = e.X - CONST_POINT_CENTER_MARGIN;
                // For pointer 3 with limits 80..176 and m_tickSpace 0.53125 these are 94 and 42,
                // because Math.Round rounds 93.5 and 42.5 to the even neighbour.
                int iUpperLimitPos = (int)Math.Round((this.m_activeSlider.UpperLimit * this.m_tickSpace));
                int iLowerLimitPos = (int)Math.Round((this.m_activeSlider.LowerLimit * this.m_tickSpace));
                if (iX >= iLowerLimitPos && iX <= iUpperLimitPos)
                {
                    setSliderValue(this.m_activeSlider, iX);
                    setSliderLimit(this.m_activeSlider);
                    // The number passed is the last character of the Name, so pointer names must
                    // end in a single digit.
                    if (ChangeSliderValue != null)
                        ChangeSliderValue(int.Parse(this.m_activeSlider.Name.Substring(this.m_activeSlider.Name.Length - 1)));
                }
            }
            // Drag state ends on every mouse up, including one whose press did not start a drag.
            this.m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_NONE;
            setBtmStatus(this.m_activeSlider, LimitPointer.BtmStatus.Rollover);
            base.OnMouseUp(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.m_eMouseStatus != E_MOUSE_EVENT.E_MOUSE_EVENT_DOWN)
            {
                // Hit-tests at the current cursor position rather than at e.Location.
                Point pointMouse = this.PointToClient(Cursor.Position);
                System.Windows.Forms.Control itemUnderMouse = base.GetChildAtPoint(pointMouse);
                if (itemUnderMouse == null || !itemUnderMouse.GetType().Equals(typeof(LimitPointer)))//마우스 움직임이면서 지정된 영역이 아닐 목록 아이템이 아니면.
                {
                    // A focused control keeps its active pointer, so arrow keys still act on it
                    // after the mouse moves away.
                    if (!Focused)
                        this.m_activeSlider = null;
                    if (SliderMouseLeave != null)
                        SliderMouseLeave();
                    // A null slider sets every pointer to Stay.
                    setBtmStatus(null, LimitPointer.BtmStatus.Rollover);
                }
                else
                {
                    if (SliderMouseEnter != null)
                        SliderMouseEnter(int.Parse(itemUnderMouse.Name.Substring(itemUnderMouse.Name.Length - 1)));

                    setBtmStatus((LimitPointer)itemUnderMouse, LimitPointer.BtmStatus.Rollover);
                }
                this.Invalidate();
            }
            // While a left drag is in progress, each move applies the same bounded update as
            // OnMouseUp, so the value follows the cursor. Example: e.X 73 gives iX 68, which
            // setSliderValue turns into value round(68 / 0.53125) = 128 for an inner pointer.
            if (this.m_eMouseStatus == E_MOUSE_EVENT.E_MOUSE_EVENT_DOWN && m_activeSlider != null)
            {
                int iX = e.X - CONST_POINT_CENTER_MARGIN;
                int iUpperLimitPos = (int)Math.Round((this.m_activeSlider.UpperLimit * this.m_tickSpace));
                int iLowerLimitPos = (int)Math.Round((this.m_activeSlider.LowerLimit * this.m_tickSpace));
                if (iX >= iLowerLimitPos && iX <= iUpperLimitPos)
                {
                    setSliderValue(this.m_activeSlider, iX);
                    setSliderLimit(this.m_activeSlider);
                   
                    if (ChangeSliderValue != null)
                        ChangeSliderValue(int.Parse(this.m_activeSlider.Name.Substring(this.m_activeSlider.Name.Length - 1)));
                }
                setBtmStatus(this.m_activeSlider, LimitPointer.BtmStatus.Rollover);
            }
            base.OnMouseMove(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Without focus the hover and drag state is dropped. With focus the active pointer is
            // announced again, so its highlight stays.
            if (!Focused)
            {
                this.m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_NONE;
                this.m_activeSlider = null;
                if (SliderMouseLeave != null)
                    SliderMouseLeave();
            }
            else
            {
                if (m_activeSlider != null && SliderMouseEnter != null)
                    SliderMouseEnter(int.Parse(this.m_activeSlider.Name.Substring(this.m_activeSlider.Name.Length - 1)));
            }

            setBtmStatus(this.m_activeSlider, LimitPointer.BtmStatus.Rollover);
            this.Invalidate();
        }

        /// <summary>
        /// When focus arrives with Shift held, as with Shift+Tab, the rightmost inner pointer is
        /// chosen, otherwise the leftmost; an existing active pointer is kept. ProcessDialogKey
        /// also calls this with a null argument to highlight the pointer it just selected.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            if (m_activeSlider == null) 
            {
                if (System.Windows.Forms.Control.ModifierKeys != Keys.Shift)
                {
                    this.m_activeSlider = this.limitPointer2;
                }
                else
                {
                    this.m_activeSlider = this.limitPointer4;
                }
            }
             if (SliderMouseEnter != null)
                 SliderMouseEnter((int.Parse(this.m_activeSlider.Name.Substring(this.m_activeSlider.Name.Length - 1))));
             setBtmStatus(this.m_activeSlider, LimitPointer.BtmStatus.Rollover);
             this.Invalidate();
        }        

        /// <summary>
        /// The active pointer is cleared first, so setBtmStatus resets every pointer to Stay.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            this.m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_NONE;
            this.m_activeSlider = null;
            if (SliderMouseLeave != null)
                SliderMouseLeave();
            setBtmStatus(this.m_activeSlider, LimitPointer.BtmStatus.Stay);
            this.Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }
        #endregion

        #region 키보드 이벤트
        /// <summary>
        /// Moves the active pointer one value left only when the result stays at or above its
        /// LowerLimit. Passing posX -1 with an explicit value sends setSliderValue down its value
        /// path.
        /// </summary>
        public void setSlider_Left()
        {
            if (this.m_activeSlider == null) return;

            int changeValue = m_activeSlider.Value - 1;
            if (this.m_activeSlider.LowerLimit <= changeValue)
            {
                setSliderValue(this.m_activeSlider, -1, changeValue);
                setSliderLimit(this.m_activeSlider);
                if (ChangeSliderValue != null)
                    ChangeSliderValue(int.Parse(this.m_activeSlider.Name.Substring(this.m_activeSlider.Name.Length - 1)));
            }
        }
        /// <summary>
        /// Mirror of setSlider_Left, checked against UpperLimit.
        /// </summary>
        public void setSlider_Right()
        {
            if (this.m_activeSlider == null) return;

            int changeValue = m_activeSlider.Value + 1;
            if (this.m_activeSlider.UpperLimit >= changeValue)
            {
                setSliderValue(this.m_activeSlider, -1, changeValue);
                setSliderLimit(this.m_activeSlider);
                if (ChangeSliderValue != null)
                    ChangeSliderValue(int.Parse(this.m_activeSlider.Name.Substring(this.m_activeSlider.Name.Length - 1)));
            }
        }

        public void setPointPosition(int iX, int iY)
        {

        }
        /// <summary>
        /// Only LimitPointer children in Controls are updated. The given pointer gets btmsts and
        /// all others get Stay; with a null pointer all get Stay whatever btmsts is.
        /// </summary>
        private void setBtmStatus(LimitPointer slider, LimitPointer.BtmStatus btmsts)
        {
            foreach (System.Windows.Forms.Control item in Controls)
            {
                if (item.GetType().Equals(typeof(LimitPointer)))
                {
                    if (slider == null)//지정된 아이템이 없을 경우는 다 비활성화
                    {
                        ((LimitPointer)item).Btmsts = LimitPointer.BtmStatus.Stay;
                    }
                    else
                    {
                        if (item.Equals(slider))
                            ((LimitPointer)item).Btmsts = btmsts;
                        else
                            ((LimitPointer)item).Btmsts = LimitPointer.BtmStatus.Stay;
                    }
                } //if (item.GetType().Equals(typeof(LimitPointer)))
            }
        }
        /// <summary>
        /// Handles arrow and Tab keys while the control has focus. It returns true for every key,
        /// so each key counts as handled even where the base result is dropped.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Ratios are captured again when keyboard focus is on a different pointer than at the
            // last capture, as OnMouseDown does for the mouse.
            if (this.m_activeSlider != null && this.m_activeSlider.Name != this.m_keySliderName)
            {
                int iTotalValue = this.limitPointer5.Value - this.limitPointer1.Value;

                m_rangeRatio[0] = ((float)this.limitPointer2.Value - (float)this.limitPointer1.Value) / iTotalValue;
                m_rangeRatio[1] = ((float)this.limitPointer3.Value - (float)this.limitPointer2.Value) / iTotalValue;
                m_rangeRatio[2] = ((float)this.limitPointer4.Value - (float)this.limitPointer3.Value) / iTotalValue;
                m_rangeRatio[3] = 1 - (m_rangeRatio[0] + m_rangeRatio[1] + m_rangeRatio[2]);
                m_keySliderName = this.m_activeSlider.Name;
            }

            // End pointers are never moved from the keyboard. An active end pointer is dropped, so
            // Left and Right do nothing, Tab starts at pointer 2 and Shift+Tab starts at pointer
            // 4.
            if (this.m_activeSlider != null && (this.m_activeSlider == this.limitPointer1 || this.m_activeSlider == this.limitPointer5))
            {
                this.m_activeSlider = null;
            }
            switch (keyData)
            {
                case Keys.Left:
                    this.setSlider_Left();
                    break;
                case Keys.Right:
                    this.setSlider_Right();
                    break;
                // Tab walks 2, 3, 4. Past pointer 4 the active pointer becomes null and the base
                // class moves focus to the next control.
                case Keys.Tab:
                    if (this.m_activeSlider == null)
                    {
                        this.m_activeSlider = this.limitPointer2;
                    }
                    else
                    {
                        if (this.m_activeSlider == this.limitPointer2)
                        {
                            this.m_activeSlider = this.limitPointer3;
                        }
                        else if (this.m_activeSlider == this.limitPointer3)
                        {
                            this.m_activeSlider = this.limitPointer4;
                        }
                        else if (this.m_activeSlider == this.limitPointer4)
                        {
                            this.m_activeSlider = null;
                        }
                    }
                    if (this.m_activeSlider != null)
                    {
                        this.OnEnter(null);
                    }
                    else
                    {
                        base.ProcessDialogKey(keyData);
                    }

                    break;
                // Shift+Tab walks 4, 3, 2. Past pointer 2 the active pointer becomes null and the
                // base class moves focus to the previous control.
                case Keys.Tab | Keys.Shift:
                    if (this.m_activeSlider == null)
                    {
                        this.m_activeSlider = this.limitPointer4;
                    }
                    else
                    {
                        if (this.m_activeSlider == this.limitPointer4)
                        {
                            this.m_activeSlider = this.limitPointer3;
                        }
                        else if (this.m_activeSlider == this.limitPointer3)
                        {
                            this.m_activeSlider = this.limitPointer2;
                        }
                        else if (this.m_activeSlider == this.limitPointer2)
                        {
                            this.m_activeSlider = null;
                        }
                    }
                    if (this.m_activeSlider != null)
                    {
                        this.OnEnter(null);
                    }
                    else
                    {
                        base.ProcessDialogKey(keyData);
                    }
                    break;
                default:
                    base.ProcessDialogKey(keyData);
                    break;
            }
            return true;

        }
        #endregion
        #region 슬라이더 기능 메서드

        /// <summary>
        /// Moves a pointer either to pixel posX when value is negative, or to an explicit value
        /// with posX ignored, then reports all five values. An end pointer reshapes the inner
        /// three; an inner pointer moves alone.
        /// </summary>
        private void setSliderValue(LimitPointer slider, int posX, int value = -1)
        {
            // The Name comparison decides whether the end-pointer path is taken.
            if (slider.Name == "limitPointer1" || slider.Name == "limitPointer5")
            {
                int iVal1, iVal2, iVal3, iVal4, iVal5;
                int totalVal;
                if (slider.Name == "limitPointer1")
                {
                    // totalVal is the new span from pointer 1 to pointer 5, which stays fixed. The
                    // inner pointers are rebuilt downward from pointer 5 using the captured
                    // ratios, and each is kept at least m_sliderMinSpace below the one above it.
                    if (value < 0)
                        totalVal = this.limitPointer5.Value - (int)Math.Round((posX / this.m_tickSpace));
                    else
                        totalVal = this.limitPointer5.Value - value;
                    
                    // Example with ratios 64/255 for the first three gaps and 63/255 for the last:
                    // posX 17 gives value 32 and totalVal 223, so iVal4 = 255 - 55 = 200, iVal3 =
                    // 200 - 56 = 144, iVal2 = 88 and iVal1 = 32.
                    iVal5 = this.limitPointer5.Value;
                    iVal4 = iVal5 - (int)Math.Round((totalVal * this.m_rangeRatio[3]));
                    
                    if (iVal4 > (iVal5 - this.m_sliderMinSpace))
                        iVal4 = iVal5 - this.m_sliderMinSpace;

                    iVal3 = iVal4 - (int)Math.Round((totalVal * this.m_rangeRatio[2]));
                    if (iVal3 > (iVal4 - this.m_sliderMinSpace))
                        iVal3 = iVal4 - this.m_sliderMinSpace;
                    iVal2 = iVal3 - (int)Math.Round((totalVal * this.m_rangeRatio[1]));
                    if (iVal2 > (iVal3 - this.m_sliderMinSpace))
                        iVal2 = iVal3 - this.m_sliderMinSpace;
                    if (value < 0)
                    {
                        // On the pixel path pointer 1 is itself rebuilt from the ratios, so
                        // rounding can place it a little away from the cursor value. posX 0 snaps
                        // it to the lower limit.
                        iVal1 = iVal2 - (int)Math.Round((totalVal * this.m_rangeRatio[0]));
                        if (iVal1 > (iVal2 - this.m_sliderMinSpace))
                            iVal1 = iVal2 - this.m_sliderMinSpace;
                        if (posX == 0)
                        {
                            iVal1 = this.m_sliderLowerLimit;
                        }
                    }
                    else
                    {
                        // On the keyboard path pointer 1 takes the given value. If that comes
                        // within a minimum gap of pointer 2, pointer 1 is capped at four minimum
                        // gaps below pointer 5 and pointer 2 is decremented. If pointer 2 is then
                        // still too close, it is raised to the gap, and pointer 3 and then pointer
                        // 4 are decremented and checked the same way.
                        iVal1 = value;
                        if (iVal1 > (iVal2 - this.m_sliderMinSpace))//슬라이더1의 값이 (슬라이더2의 값 - 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치))
                        {
                            if (iVal1 > (iVal5 - this.m_sliderMinSpace * 4))
                            {
                                iVal1 = iVal5 - this.m_sliderMinSpace * 4;
                            }
                            iVal2--;
                            if (iVal2 < iVal1 + this.m_sliderMinSpace)
                            {
                                iVal2 = iVal1 + this.m_sliderMinSpace;
                                iVal3--;
                                if (iVal3 < iVal2 + this.m_sliderMinSpace)
                                {
                                    iVal3 = iVal2 + this.m_sliderMinSpace;
                                    iVal4--;
                                    if (iVal4 < iVal3 + this.m_sliderMinSpace)//슬라이더3의 값이 (슬라이더4의 값 - 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치))
                                    {
                                        iVal4 = iVal3 + this.m_sliderMinSpace;
                                    }
                                }
                            }
                        }
                    }

                    this.limitPointer1.Value = iVal1;
                    this.limitPointer1.Location = new Point((int)Math.Round((iVal1 * this.m_tickSpace)), 0);
                }
                else
                {
                    // Mirror of the pointer 1 case. totalVal is the span from pointer 1, which
                    // stays fixed, to the new pointer 5, and the inner pointers are rebuilt
                    // upward, each at least m_sliderMinSpace above the one below.
                    if (value < 0)
                        totalVal = ((int)Math.Round((posX / this.m_tickSpace)) - this.limitPointer1.Value);
                    else
                        totalVal = value - this.limitPointer1.Value;
                    
                    iVal1 = this.limitPointer1.Value;
                    iVal2 = iVal1 + (int)Math.Round((totalVal * this.m_rangeRatio[0]));
                    if (iVal2 < (iVal1 + this.m_sliderMinSpace))
                        iVal2 = iVal1 + this.m_sliderMinSpace;
                    iVal3 = iVal2 + (int)Math.Round((totalVal * this.m_rangeRatio[1]));
                    if (iVal3 < (iVal2 + this.m_sliderMinSpace))
                        iVal3 = iVal2 + this.m_sliderMinSpace;
                    iVal4 = iVal3 + (int)Math.Round((totalVal * this.m_rangeRatio[2]));
                    if (iVal4 < (iVal3 + this.m_sliderMinSpace))
                        iVal4 = iVal3 + this.m_sliderMinSpace;
                    if (value < 0)
                    {
                        iVal5 = iVal4 + (int)Math.Round((totalVal * this.m_rangeRatio[3]));
                        if (iVal5 < (iVal4 + this.m_sliderMinSpace))
                            iVal5 = iVal4 + this.m_sliderMinSpace;
                        // posX equal to the pixel of the upper limit snaps pointer 5 to that limit
                        // exactly.
                        if (posX == (int)Math.Round((this.m_sliderUpperLimit * this.m_tickSpace)))
                        {
                            iVal5 = this.m_sliderUpperLimit;
                        }
                    }
                    else
                    {
                        // Keyboard path for pointer 5. If it comes within a minimum gap of pointer
                        // 4, pointer 5 is raised to at least four gaps above pointer 1. Pointers
                        // 4, 3 and 2 are then incremented and pulled back to a minimum gap below
                        // the one above when needed.
                        iVal5 = value;
                        if (iVal5 < (iVal4 + this.m_sliderMinSpace))//슬라이더5의 값이 (슬라이더4의 값 + 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치))
                        {
                            if (iVal5 < (iVal1 + this.m_sliderMinSpace * 4))//슬라이더5의 값이 (슬라이더1의 값 + 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치) * 4)
                            {
                                iVal5 = iVal1 + this.m_sliderMinSpace * 4;
                            }
                            iVal4 += 1;
                            if (iVal4 > iVal5 - this.m_sliderMinSpace)//슬라이더4의 값이 (슬라이더5의 값 - 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치))
                            {
                                iVal4 = iVal5 - this.m_sliderMinSpace;
                                iVal3 += 1;
                                if (iVal3 > iVal4 - this.m_sliderMinSpace)//슬라이더3의 값이 (슬라이더4의 값 - 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치))
                                {
                                    iVal3 = iVal4 - this.m_sliderMinSpace;
                                    iVal2 += 1;
                                    if (iVal2 > iVal3 - this.m_sliderMinSpace)//슬라이더2의 값이 (슬라이더3의 값 - 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치))
                                    {
                                        iVal2 = iVal3 - this.m_sliderMinSpace;
                                    }
                                }
                            }
                        }//if (iVal5 < (iVal4 + this.m_sliderMinSpace))//슬라이더5의 값이 (슬라이더4의 값 + 슬라이더 최소 포인트(슬라이더 마다 떨어지게 할 포인트 수치))
                    }

                    this.limitPointer5.Value = iVal5;
                    this.limitPointer5.Location = new Point((int)Math.Round((iVal5 * this.m_tickSpace)), 0);
                }
                this.limitPointer2.Value = iVal2;
                this.limitPointer3.Value = iVal3;
                this.limitPointer4.Value = iVal4;
                this.limitPointer2.Location = new Point((int)Math.Round((iVal2 * this.m_tickSpace)), 0);
                this.limitPointer3.Location = new Point((int)Math.Round((iVal3 * this.m_tickSpace)), 0);
                this.limitPointer4.Location = new Point((int)Math.Round((iVal4 * this.m_tickSpace)), 0);
            }//if (slider == this.limitPointer1 || slider == this.limitPointer5)
            else
            {
                // Inner pointer on the pixel path: the value is clamped to the pointer's limits,
                // but the location is posX itself. Callers in this class check posX against the
                // limit pixels first.
                if (value < 0)
                {
                    int iVal = (int)Math.Round((posX / this.m_tickSpace));
                    if (slider.LowerLimit > iVal)
                        iVal = slider.LowerLimit;
                    if (slider.UpperLimit < iVal)
                        iVal = slider.UpperLimit;
                    slider.Value = iVal;
                    slider.Location = new Point(posX, 0);
                }
                else
                {
                    // The value path does not clamp; setSlider_Left and setSlider_Right check the
                    // limits before calling.
                    slider.Value = value;
                    slider.Location = new Point((int)Math.Round((value * this.m_tickSpace)), 0);
                }
            }
            
            // All five values are reported after any move, because an end-pointer move can change
            // every pointer.
            changeSliderValue(this.limitPointer1);
            changeSliderValue(this.limitPointer2);
            changeSliderValue(this.limitPointer3);
            changeSliderValue(this.limitPointer4);
            changeSliderValue(this.limitPointer5);
            
        }
        /// <summary>
        /// Sends one pointer's value under its Id to CbPaletteParam, or to CbPaletteParamBatch only
        /// when the first is null. A new AdjustChangeParam is built and disposed on each call. The
        /// value is cast to ushort, so it must lie in 0..65535.
        /// </summary>
        private void changeSliderValue(LimitPointer slider)
        {
            if (CbPaletteParam != null)
            {
                Ui.AdustPalette.AdjustChangeParam AccParam = new Ui.AdustPalette.AdjustChangeParam();
                AccParam.usValue = (ushort)slider.Value;
                CbPaletteParam(slider.Id, AccParam);
                AccParam.Dispose();
            }
            else if (CbPaletteParamBatch != null)
            {
                Ui.AdustPalette.AdjustChangeParam AccParam = new Ui.AdustPalette.AdjustChangeParam();
                AccParam.usValue = (ushort)slider.Value;
                CbPaletteParamBatch(slider.Id, AccParam);
                AccParam.Dispose();
            }
            this.Invalidate();
        }
        /// <summary>
        /// Recomputes the limits that depend on the given pointer. An end pointer resets all inner
        /// limits and then m_sliderMinSpace, so the new gap applies from the next call on. An inner
        /// pointer updates only the facing limits of neighbouring inner pointers.
        /// </summary>
        private void setSliderLimit(LimitPointer slider)
        {
            if (slider == null) return;
            String curNaem = slider.Name;
            switch (curNaem)
            {
                case "limitPointer1":
                    this.limitPointer2.LowerLimit = this.limitPointer1.Value + this.m_sliderMinSpace;
                    this.limitPointer2.UpperLimit = this.limitPointer3.Value - this.m_sliderMinSpace;
                    this.limitPointer3.LowerLimit = this.limitPointer2.Value + this.m_sliderMinSpace;
                    this.limitPointer3.UpperLimit = this.limitPointer4.Value - this.m_sliderMinSpace;
                    this.limitPointer4.LowerLimit = this.limitPointer3.Value + this.m_sliderMinSpace;
                    this.limitPointer4.UpperLimit = this.limitPointer5.Value - this.m_sliderMinSpace;
                    this.limitPointer5.LowerLimit = this.limitPointer1.Value + this.m_sliderMinSpace;
                    // For a span of 255 this stays 16; for a span of 128 it becomes 8.
                    this.m_sliderMinSpace = (int)Math.Round((16f * (this.limitPointer5.Value - this.limitPointer1.Value) / 255));
                    break;
                case "limitPointer2":
                    this.limitPointer3.LowerLimit = this.limitPointer2.Value + this.m_sliderMinSpace;
                    break;
                case "limitPointer3":
                    this.limitPointer2.UpperLimit = this.limitPointer3.Value - this.m_sliderMinSpace;
                    this.limitPointer4.LowerLimit = this.limitPointer3.Value + this.m_sliderMinSpace;
                    break;
                case "limitPointer4":
                    this.limitPointer3.UpperLimit = this.limitPointer4.Value - this.m_sliderMinSpace;
                    break;
                case "limitPointer5":
                    this.limitPointer1.UpperLimit = this.limitPointer5.Value - this.m_sliderMinSpace;
                    this.limitPointer2.LowerLimit = this.limitPointer1.Value + this.m_sliderMinSpace;
                    this.limitPointer2.UpperLimit = this.limitPointer3.Value - this.m_sliderMinSpace;
                    this.limitPointer3.LowerLimit = this.limitPointer2.Value + this.m_sliderMinSpace;
                    this.limitPointer3.UpperLimit = this.limitPointer4.Value - this.m_sliderMinSpace;
                    this.limitPointer4.LowerLimit = this.limitPointer3.Value + this.m_sliderMinSpace;
                    this.limitPointer4.UpperLimit = this.limitPointer5.Value - this.m_sliderMinSpace;
                    this.m_sliderMinSpace = (int)Math.Round((16f * (this.limitPointer5.Value - this.limitPointer1.Value) / 255));
                    break;
            }
        }
        /// <summary>
        /// Puts the pointer's left edge at round(value * m_tickSpace). For value 192 and 0.53125
        /// that is x 102.
        /// </summary>
        private void setSliderLocation(LimitPointer slider)
        {
            slider.Location = new Point((int)Math.Round((slider.Value * this.m_tickSpace)), 0);
        }
        #endregion

        #region 구성 요소 디자이너에서 생성한 코드

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the five pointers disabled, all with the same Id, at x 0. Pointers 1 and 5 are
        /// hidden and are not tab stops, and only pointers 2 to 4 are added to Controls. The
        /// 145-pixel width set here is the Width that initSliderLimit reads for m_tickSpace during
        /// construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.limitPointer1 = new LimitPointer();
            this.limitPointer2 = new LimitPointer();
            this.limitPointer3 = new LimitPointer();
            this.limitPointer4 = new LimitPointer();
            this.limitPointer5 = new LimitPointer();
            this.SuspendLayout();
            // 
            // limitPointer1
            // 
            this.limitPointer1.BackColor = System.Drawing.Color.Transparent;
            this.limitPointer1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.limitPointer1.CbPaletteParam = null;
            this.limitPointer1.CbPaletteParamBatch = null;
            this.limitPointer1.Enabled = false;
            this.limitPointer1.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.limitPointer1.Location = new System.Drawing.Point(0, 0);
            this.limitPointer1.Name = "limitPointer1";
            this.limitPointer1.TabStop = false;
            this.limitPointer1.Visible = false;
            // 
            // limitPointer2
            // 
            this.limitPointer2.BackColor = System.Drawing.Color.Transparent;
            this.limitPointer3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.limitPointer2.CbPaletteParam = null;
            this.limitPointer2.CbPaletteParamBatch = null;
            this.limitPointer2.Enabled = false;
            this.limitPointer2.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.limitPointer2.Location = new System.Drawing.Point(0, 0);
            this.limitPointer2.Name = "limitPointer2";
            this.limitPointer2.TabStop = true;
            // 
            // limitPointer3
            // 
            this.limitPointer3.BackColor = System.Drawing.Color.Transparent;
            this.limitPointer3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.limitPointer3.CbPaletteParam = null;
            this.limitPointer3.CbPaletteParamBatch = null;
            this.limitPointer3.Enabled = false;
            this.limitPointer3.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.limitPointer3.Location = new System.Drawing.Point(0, 0);
            this.limitPointer3.Name = "limitPointer3";
            this.limitPointer3.TabStop = true;
            // 
            // limitPointer4
            // 
            this.limitPointer4.BackColor = System.Drawing.Color.Transparent;
            this.limitPointer4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.limitPointer4.CbPaletteParam = null;
            this.limitPointer4.CbPaletteParamBatch = null;
            this.limitPointer4.Enabled = false;
            this.limitPointer4.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.limitPointer4.Location = new System.Drawing.Point(0, 0);
            this.limitPointer4.Name = "limitPointer4";
            this.limitPointer4.TabStop = true;
            // 
            // limitPointer5
            // 
            this.limitPointer5.BackColor = System.Drawing.Color.Transparent;
            this.limitPointer5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.limitPointer5.CbPaletteParam = null;
            this.limitPointer5.CbPaletteParamBatch = null;
            this.limitPointer5.Enabled = false;
            this.limitPointer5.Id = LanveNor.Common.EAdjustmentParameters.E_FID_usWidth;
            this.limitPointer5.Location = new System.Drawing.Point(0, 0);
            this.limitPointer5.Name = "limitPointer5";
            this.limitPointer5.TabStop = false;
            this.limitPointer5.Visible = false;
            // 
            // CtmLimitSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.limitPointer4);
            this.Controls.Add(this.limitPointer3);
            this.Controls.Add(this.limitPointer2);
            this.DoubleBuffered = true;
            this.Name = "CtmLimitSlider";
            this.Size = new System.Drawing.Size(145, 14);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
