/*
 * A composite control that lays out a left button, a CtmSliderHalf track and a right button in one
 * row, and lets the buttons step the track's value down or up. Every image or margin setter ends
 * by calling thisSizeChage, which sizes each button to its stay image, centres the shorter parts
 * vertically and resizes the whole control to fit. The Minimum and Maximum setters recompute
 * LargeChange through SetLargeStep. Clicks, and Space or Return on a focused button, move the
 * value by SliderStep, or by 1 when the step is not positive, and clamp it to the track's range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using LanveNor;

namespace LanveNor.Ui.Control;

/// <summary>
/// 兩個按鈕中間有一個slider
/// </summary>
public partial class CtmHalfSlider : UserControl
{
    #region Constructor

    /// <summary>
    /// Create a new slider
    /// </summary>
    public CtmHalfSlider()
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

        // The margin is set before the first layout so that thisSizeChage, which must run after
        // InitializeComponent has created the buttons, places the three parts with no gap between
        // them.
        sliderSideMargin = 0;
       thisSizeChage();
    }

    #endregion

    #region 取得/設定物件

    /// <summary>
    ///  set tab order 
    /// </summary>
    /// <param name="isDefault">true:default</param>
    public void SetTabOrder(bool isDefault)
    {
        // In the default order only the slider takes focus by Tab, so the buttons work only by
        // mouse. Otherwise Tab visits the left button, the slider and the right button, with
        // indexes 0, 1 and 2.
        if (isDefault)
        {
            ctmButtonL.TabStop = false;
            ctmButtonR.TabStop = false;
            ctmSlider.TabIndex = 0;
        }
        else
        {
            ctmButtonL.TabStop = true;
            ctmButtonR.TabStop = true;

            ctmButtonL.TabIndex = 0;
            ctmSlider.TabIndex = 1;
            ctmButtonR.TabIndex = 2;
        }
    }
    /// <summary>
    /// Set/Get the image of the 按鈕的Image(Stay)
    /// </summary>
    public Image CtmButtonRstayImage
    {
        get { return ctmButtonR.ImageStay; }
        set
        {
            // The chained assignment updates both the displayed image and ImageStay, and
            // thisSizeChage then resizes the button from ImageStay's dimensions.
            ctmButtonR.BackgroundImage = ctmButtonR.ImageStay = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Set/Get the image of the 按鈕的Image(Rollover)
    /// </summary>
    public Image CtmButtonRrolloverImage
    {
        get { return ctmButtonR.ImageRollover; }
        set
        {
            // thisSizeChage reads only ImageStay and the slider size, so this rollover image never
            // changes the layout; the call only recomputes it.
            ctmButtonR.ImageRollover = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Set/Get the image of the 按鈕的Image(Click)
    /// </summary>
    public Image CtmButtonRclickImage
    {
        get { return ctmButtonR.ImageClick; }
        set
        {
            ctmButtonR.ImageClick = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Set/Get the image of the 按鈕的Image(NonActive)
    /// </summary>
    public Image CtmButtonRnonactive
    {
        get { return ctmButtonR.ImageNonActive; }
        set
        {
            ctmButtonR.ImageNonActive = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Set/Get the image of the 按鈕的Image(Stay)
    /// </summary>
    public Image CtmButtonLstayImage
    {
        get { return ctmButtonL.ImageStay; }
        set
        {
            ctmButtonL.BackgroundImage=ctmButtonL.ImageStay = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Set/Get the image of the 按鈕的Image(Rollover)
    /// </summary>
    public Image CtmButtonLrolloverImage
    {
        get { return ctmButtonL.ImageRollover; }
        set
        {
            ctmButtonL.ImageRollover = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Set/Get the image of the 按鈕的Image(Click)
    /// </summary>
    public Image CtmButtonLclickImage
    {
        get { return ctmButtonL.ImageClick; }
        set
        {
            ctmButtonL.ImageClick = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Set/Get the image of the 按鈕的Image(NonActive)
    /// </summary>
    public Image CtmButtonLnonactive
    {
        get { return ctmButtonL.ImageNonActive; }
        set
        {
            ctmButtonL.ImageNonActive = value;
            thisSizeChage();
        }
    }

    /// <summary>
    /// Get or Set 按鈕是否啟用
    /// </summary>
    [System.ComponentModel.Category("Behavior")]
    [System.ComponentModel.Description("Enabled setter/getter.")]
    [System.ComponentModel.DefaultValue(true)]
    public bool CtmMultSliderenabled
    {
        get { return ctmMultSliderenabled; }
        set
        {
            // The value goes to the two buttons and the track, while the UserControl's own Enabled
            // property is left as it is.
            ctmMultSliderenabled = value;
            ctmButtonL.Enabled = value;
            ctmButtonR.Enabled = value;
            ctmSlider.Enabled = value;
        }
    }

    /// <summary>
    /// Starts as true to match the DefaultValue attribute shown in the designer.
    /// </summary>
    private bool ctmMultSliderenabled = true;



        /// <summary>
        /// Set/Get the image of the 進度條的BackImage
        /// </summary>
        public Image CtmSliderBackimage
    {
        get { return ctmSlider.backimage; }
        set {
            // The track's backimage setter resizes the track from the new image, so the whole row
            // must be laid out again afterwards.
            ctmSlider.backimage = value;
            thisSizeChage();
        }
    }


    /// <summary>
    /// Set/Get the max value of 進度條
    /// </summary>
    public Int32 SliderMax
    {
        get { return ctmSlider.Maximum; }
        set
        {
            ctmSlider.Maximum = value;
            // LargeChange depends on both ends of the range, so it is recomputed whenever either
            // end changes.
            SetLargeStep();
        }
    }


    /// <summary>
    /// Set/Get the Minimum value of 進度條
    /// </summary>
    public Int32 SliderMin
    {
        get { return ctmSlider.Minimum; }
        set
        {
            ctmSlider.Minimum = value;
            SetLargeStep();
        }
    }


    /// <summary>
    /// Set/Get the SetSmallStep value of 進度條
    /// </summary>
    public Int32 SliderStep
    {
        get { return ctmSlider.SmallChange; }
        set
        {
            ctmSlider.SmallChange = value;
        }
    }


    /// <summary>
    /// Set/Get the value of slider(進度條左半邊滑動可setting值)
    /// </summary>
    public Int32 SliderValue
    {
        get
        {
            return ctmSlider.Value;
        }
        set
        {
            // The value is clamped to the range from LimitMinimumValue to Maximum. For example,
            // with a limit of 10 and a Maximum of 100, 5 becomes 10 and 150 becomes 100. The
            // track's own Value setter then applies its limits again.
            ctmSlider.Value=Math.Min(Math.Max(value, ctmSlider.LimitMinimumValue),ctmSlider.Maximum);
        }
    }


    /// <summary>
    /// Set/Get the side margin between the slider and the buttons
    /// </summary>
    public Int32 SliderSideMargin
    {
        get
        {
            return sliderSideMargin;
        }
        set
        {

            sliderSideMargin = value;
            thisSizeChage();
        }
    }
    #endregion

    #region 方法
    /// <summary>
    /// 設定LargeStep
    /// </summary>
    private void SetLargeStep()
    {
        try
        {
            // LargeChange is one fifth of the range's magnitude. For example, Min 0 and Max 100
            // give 20, and Min -50 and Max 50 also give 20.
            ctmSlider.LargeChange = (Math.Abs(ctmSlider.Minimum) + Math.Abs(ctmSlider.Maximum)) / 5;
        }
        catch (Exception)
        {
            // If the computation or the assignment throws, the code falls back to a fixed step of
            // 3.
            ctmSlider.LargeChange = 3;
        }
    }

    /// <summary>
    /// Lays out the row. It reads ImageStay on both buttons, so both must hold an image before it
    /// is called.
    /// </summary>
    private void thisSizeChage() 
    {
        //重設按鈕大小
        cntSize.Height = ctmButtonR.ImageStay.Height;
        cntSize.Width = ctmButtonR.ImageStay.Width;
        ctmButtonR.Size = cntSize;
        cntSize.Height = ctmButtonL.ImageStay.Height;
        cntSize.Width = ctmButtonL.ImageStay.Width;
        ctmButtonL.Size = cntSize;


        // The offsets are reset because only one of sliderY and btnY is set by the branches below,
        // and the other must stay 0.
        sliderY = 0;
        btnY = 0;

        //比較三個物件的高度，左右按鈕以slider高度為主
        if (ctmButtonL.Size.Height < ctmButtonR.Size.Height)
        {
            // The row height is the tallest of the three parts, and the shorter parts are moved
            // down by half the difference in height.
            if (ctmButtonR.Size.Height < ctmSlider.Size.Height)
            {
                // Here the track is taller than both buttons, so the buttons are centred on it.
                // For example, a track 40 tall and a button 34 tall give btnY = 20 - 17 = 3.
                cntSize.Height = ctmSlider.Size.Height;
                btnY = ctmSlider.Size.Height / 2 - ctmButtonR.Size.Height / 2;

            }
            else
            {
                cntSize.Height = ctmButtonR.Size.Height;
                sliderY = ctmButtonR.Size.Height / 2 - ctmSlider.Size.Height / 2;
            }

        }
        else if (ctmButtonL.Size.Height < ctmSlider.Size.Height)
        {
            cntSize.Height = ctmSlider.Size.Height;
            btnY = ctmSlider.Size.Height / 2 - ctmButtonL.Size.Height / 2;

        }
        else
        {
            // For example, with both buttons 34 tall and a track 19 tall, the height is 34 and
            // sliderY = 17 - 9 = 8, because integer halves round down.
            cntSize.Height = ctmButtonL.Size.Height;
            sliderY = ctmButtonR.Size.Height / 2 - ctmSlider.Size.Height / 2;
        }

        // For example, two 35-wide buttons, a 158-wide track and a margin of 0 give a width of
        // 228.
        cntSize.Width = ctmButtonL.Size.Width + ctmButtonR.Size.Width + ctmSlider.Width + sliderSideMargin * 2;
        this.Size = cntSize;

        ctmButtonL.Location = new Point(0, btnY);
        // Each part's x position is the running sum of the widths to its left, with the margin
        // added on both sides of the track.
        ctmSlider.Location = new Point(ctmButtonL.Size.Width + sliderSideMargin, sliderY);
        ctmButtonR.Location = new Point(ctmButtonL.Size.Width + sliderSideMargin + ctmSlider.Size.Width + sliderSideMargin, btnY);

        this.Invalidate();
    }
    #endregion

    #region Defines

    //按鈕尺寸
    Size cntSize = new Size();

    //側邊空間大小
    private int sliderSideMargin;

    //按鈕的垂直位置
    private int btnY;

    //進度條的垂直位置
    private int sliderY;

    private Image backimageHalf;
    #endregion

    #region Events
    /// <summary>
    /// The guard skips the update when the value is already at Maximum. For example, Value 95 with
    /// SliderStep 10 and Maximum 100 becomes min(105, 100) = 100. The track's ValueChanged handling
    /// may then snap the result to a multiple of SmallChange.
    /// </summary>
    private void ctmButtonR_Click(object sender, EventArgs e)
    {
        if (ctmSlider.Maximum > ctmSlider.Value)
        {
            ctmSlider.Value = Math.Min(ctmSlider.Value + (SliderStep > 0 ? SliderStep : 1), ctmSlider.Maximum);
            ctmSlider.Invalidate();
        }
    }

    /// <summary>
    /// This mirrors the right button and clamps to Minimum. The track's Value setter can still
    /// raise the result to LimitMinimumValue.
    /// </summary>
    private void ctmButtonL_Click(object sender, EventArgs e)
    {
        if (ctmSlider.Minimum < ctmSlider.Value)
        {
            ctmSlider.Value = Math.Max(ctmSlider.Value - (SliderStep > 0 ? SliderStep : 1), ctmSlider.Minimum);
            ctmSlider.Invalidate();
        }
    }

    /// <summary>
    /// Space and Return on a focused button act as a click. The buttons can receive focus by Tab
    /// only after SetTabOrder(false).
    /// </summary>
    private void ctmButtonR_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
        {
            if (ctmSlider.Maximum > ctmSlider.Value)
            {
                ctmSlider.Value = Math.Min(ctmSlider.Value + (SliderStep > 0 ? SliderStep : 1), ctmSlider.Maximum);
                ctmSlider.Invalidate();
            }
        }
    }

    private void ctmButtonL_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
        {
            if (ctmSlider.Minimum < ctmSlider.Value)
            {
                ctmSlider.Value = Math.Max(ctmSlider.Value - (SliderStep > 0 ? SliderStep : 1), ctmSlider.Minimum);
                ctmSlider.Invalidate();
            }
        }
    }
    #endregion
}
