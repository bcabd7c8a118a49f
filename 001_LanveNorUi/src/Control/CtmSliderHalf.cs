/*
 * A TrackBar that paints itself from images whenever a background image is set, drawing the track
 * image or a start-mark image and then a thumb chosen by enabled, focus and mouse state. The mouse
 * handlers record the mouse state in btmsts and invalidate the control so that OnPaint picks the
 * matching thumb. OnValueChanged snaps each new value to a multiple of SmallChange and records it
 * in bvalue. OnPaint and OnMouseMove compare Value with bvalue to catch values that have not been
 * snapped yet. The Value property adds an upper limit and an optional lower limit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor;

namespace LanveNor.Ui.Control;

/// <summary>
/// Slider
/// </summary>
public partial class CtmSliderHalf : System.Windows.Forms.TrackBar
{
    #region Constructor

    /// <summary>
    /// Create a new slider
    /// </summary>
    public CtmSliderHalf()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();


        //控制項支援交易背景（改用父層的背景色）
        this.SetStyle(ControlStyles.UserPaint, true); //啟動繪圖
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true); //Tell Control Library To Honour Non-Opaque Background Colours
        this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        this.BackColor = Color.Transparent; //this control's background color

        // The usable width is the designer width minus the indent on both sides. For example, 158
        // - 14 = 144.
        scroll_width = this.Size.Width - side_space*2;
    }

    #endregion
    /// <summary>
    /// 是否要顯示進度條的起始點標誌
    /// </summary>
    public bool ZeroStart
    {
        get
        {
            return m_ZeroStart;
        }
        set
        {
            m_ZeroStart = value;
        }
    }

    public Panel PnlParent
    {
        get
        {
            return m_PnlParent;
        }
        set
        {
            m_PnlParent = value;
        }
    }

    /// <summary>
    /// Setting this property turns the lower clamp on, and the code here never turns it off again.
    /// </summary>
    public int LimitMinimumValue
    {
        get { return iLimitMinimumValue; }
        set { iLimitMinimumValue = value; bEnableLimitMinimumValue = true; }
    }

    /// <summary>
    /// The current value.
    /// </summary>
    public int Value
    {
        // This property hides TrackBar.Value instead of overriding it, so only callers that hold a
        // CtmSliderHalf reference go through these limits.
        get { return base.Value; }
        set {
            // An iLimitValue of 0 means no upper limit. For example, with iLimitValue 80, setting
            // 90 gives 80 and setting 50 gives 50.
            if (iLimitValue != 0)
            {
                if (iLimitValue >= value) base.Value = value;
                else base.Value = iLimitValue;
            }
            else
                base.Value = value; 
            if(bEnableLimitMinimumValue && this.Value<iLimitMinimumValue)
                base.Value = iLimitMinimumValue;  }
    }

    /// <summary>
    /// Set/Get
    /// </summary>
    public Image backimage
    {
        // The value must not be null, because its width and height are read at once. For example,
        // a 144×5 image with a 14-tall thumb and the indent of 7 gives a size of 158 × 12, plus
        // imgLsize's width.
        get { return backimg; }
        set
        {
            backimg = value;

            //set this.Size
            imgRsize.Width = backimg.Width + side_space * 2;
            imgRsize.Height = backimg.Height + thumbimg.Height / 2;
            this.Size = new System.Drawing.Size(imgRsize.Width + imgLsize.Width, imgRsize.Height);
        }
    }


#region Paint Functions

    /// <summary>
    /// Over write OnPaint fuction
    /// </summary>
    protected override void OnPaint(PaintEventArgs pe)
    {
        // Custom drawing happens only when a background image is present; otherwise the TrackBar
        // paints itself.
        if (backimg != null)    //自創Slider
        {
            //Set Graphics
            System.Drawing.Graphics g = pe.Graphics;

            //MultSldr
            if (backimg != null)
            {
                // The track is indented by side_space and centred vertically on the thumb's
                // half-height.
                Rectangle rect = new Rectangle(side_space , thumbimg.Height / 2 - backimg.Height / 2, backimg.Width, backimg.Height);
                // In ZeroStart mode the start-mark image replaces the track, drawn at its own size
                // and 4 pixels lower.
                if (m_ZeroStart)
                {
                    g.DrawImage(m_ZeroStartImg, rect.X, rect.Y + 4, m_ZeroStartImg.Size.Width, m_ZeroStartImg.Size.Height);
                }
                else
                {
                    g.DrawImage(backimg, rect);
                }
            }

            //draw Thumb Img

            if (this.Enabled)
            {
                // Focus takes precedence over the mouse state, so a focused slider always shows
                // the rollover thumb.
                if (this.Focused)
                {
                    this.thumbimg=LanveNor.Properties.Resources.Thumb_Slider_rollover1;
                }
                else
                {
                    switch (btmsts)
                    {
                        case BtmStatus.Stay:
                            this.thumbimg = LanveNor.Properties.Resources.Thumb_Slider_stay1;
                            break;
                        case BtmStatus.Rollover:
                            this.thumbimg = LanveNor.Properties.Resources.Thumb_Slider_rollover1;
                            break;
                        case BtmStatus.Click:
                            this.thumbimg = LanveNor.Properties.Resources.Thumb_Slider_click1;
                            break;
                    }
                }
             }
            else
            {
                this.thumbimg= LanveNor.Properties.Resources.Thumb_Slider_NonActive;
            }


            double val;
            // An empty range would divide by zero, so the thumb is placed at the middle.
            if (Maximum - Minimum == 0) { val = 0.5; }
            else { val = (double)(Value - Minimum) / (double)(Maximum - Minimum); }

            double sliderLeft = (double)backimg.Width * val;
            // The thumb centre never goes left of the middle of the track. For example, with a
            // width of 144, val 0.25 gives 36, which is raised to 72, while val 0.75 stays at 108.
            if (sliderLeft < backimage.Width/2)sliderLeft = backimage.Width/2;
            Rectangle thumb = new Rectangle((int)sliderLeft - thumbimg.Width / 2 + side_space, 2, thumbimg.Width, thumbimg.Height);

            g.DrawImage(thumbimg, thumb);

            // A value that changed without passing through OnValueChanged is snapped and recorded
            // here, during painting.
            if (Value != bvalue)
            {
                OnValueChanged(null);
            }
            return;
        }
        else
        {
                base.OnPaint(pe);
        }
    }

    /// <summary>
    /// Copies the pixels of part in source to the origin of a new bitmap, which the caller then
    /// owns and must dispose.
    /// </summary>
    protected Bitmap CopyBitmap(Bitmap source, Rectangle part)
    {
        Bitmap bmp = new Bitmap(part.Width, part.Height);
        Graphics g = Graphics.FromImage(bmp);
        g.DrawImage(source, 0, 0, part, GraphicsUnit.Pixel);
        g.Dispose();
        return bmp;
    }
#endregion

#region 鼠標滑動部分

#region Mouse Events

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);

        // Any mouse button sets the click state, but only the left button triggers an immediate
        // repaint.
        btmsts = BtmStatus.Click;

        if (e.Button == MouseButtons.Left)
        {
            this.Invalidate();
        }
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);

        btmsts = BtmStatus.Rollover;
        this.Invalidate();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        // Dragging lets TrackBar move the value. Each move that leaves bvalue behind repaints the
        // thumb and snaps the value.
        if (this.Value != bvalue)
        {
            this.Invalidate();
            OnValueChanged(null);
        }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);

        btmsts = BtmStatus.Rollover;
        this.Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        btmsts = BtmStatus.Stay;
        this.Invalidate();
    }
#endregion // Mouse Events

#region Slider Value Function


    /// <summary>
    /// For example, with SmallChange 5 and bvalue 10, a Value of 17 snaps down to 15. A Value of 13
    /// snaps to 10, which equals bvalue, so it is pushed one step in the direction of travel, to
    /// 15, and clamped to the range. Division truncates toward zero, so -7 becomes -5. Assigning
    /// Value here re-enters this method when the value changes. The argument may be null when
    /// called from OnPaint or OnMouseMove.
    /// </summary>
    protected override void OnValueChanged(System.EventArgs e)
    {   //to make slider value by integer
        // A SmallChange of 0 would divide by zero in the snapping below.
        if (this.SmallChange <= 0)
            this.SmallChange = 1;
        // A value of 0 is recorded in bvalue without snapping.
        if (this.Value != 0)
        {
            int Sign = Math.Sign(this.Value - bvalue);
            int normalvalue = (this.Value / this.SmallChange) * this.SmallChange;
            if (normalvalue != bvalue)
                this.Value =normalvalue;
            else
                this.Value =Math.Max(this.Minimum, Math.Min(this.Maximum, ((bvalue + Sign * this.SmallChange) / this.SmallChange) * this.SmallChange));
        }
        bvalue = this.Value;
        base.OnValueChanged(e);
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        // The base is not called, so the mouse wheel never changes the value.
        return;
    }
#endregion

#region bitmaps
    /// <summary>
    /// The mouse state that OnPaint uses to choose the thumb image when the slider is enabled and
    /// not focused.
    /// </summary>
    private enum BtmStatus : byte
    {
        Stay,
        Click,
        Rollover
    }
#endregion
#endregion

#region Var
    #region  public Fuction
    /// <summary>
    /// An iLimitValue of 0 disables the upper limit in the Value setter. iLimitMinimumValue has an
    /// effect only after it has been set through LimitMinimumValue.
    /// </summary>
    public int iLimitValue;
    public int iLimitMinimumValue;
    #endregion

    #region Defines
    // 控制 slider 移動的圖片
    private Size imgRsize = new Size();
    private Size imgLsize = new Size();
    /// <summary>
    /// OnPaint replaces this image on every custom paint, according to the enabled, focus and mouse
    /// state.
    /// </summary>
    private Image thumbimg = LanveNor.Properties.Resources.Thumb_Slider_stay1;
    // slider 背景圖片
    private Image backimg = LanveNor.Properties.Resources.Thumb_Slider1;
    // 開始處理slider圖片
    private int side_space = 7;            //  左右縮排
    // 上一個值
    private int bvalue = 0;
    /// <summary>
    /// 滑桿的實際可橫移長度
    /// </summary>
    private int scroll_width = 0;
    /// <summary>
    /// 是否要顯示進度條的起始點標誌
    /// </summary>
    private Bitmap m_ZeroStartImg = LanveNor.Properties.Resources.AdjSlider_nonCL_Pal;

    /// <summary>
    /// When true, OnPaint draws m_ZeroStartImg in place of the track image.
    /// </summary>
    private bool m_ZeroStart = false;

    private Panel m_PnlParent = null;
    /// <summary>
    /// Set only by the LimitMinimumValue setter.
    /// </summary>
    private bool bEnableLimitMinimumValue = false;
    
    
    
    #endregion

    #region slider Member

    // slider 狀態
    private BtmStatus btmsts = BtmStatus.Stay;

    #endregion
    #endregion
}
