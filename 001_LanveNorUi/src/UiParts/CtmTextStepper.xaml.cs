/*
 * Implements a stepper control: two arrow buttons flank a label that shows an integer index, or a
 * float rate, in one of several formats chosen by the display type. Button presses go through
 * HandleButtonActivated. In RATE mode it first turns the current rate into an integer index, then
 * steps that index by TickMarksCount inside the min/max bounds, raises StepperValueChanged and
 * calls update(). update() refreshes the enabled state of the buttons, then the label. When
 * m_bIsMwRate is set the direction is inverted: the left button raises the index toward MinValue,
 * the right lowers it toward MaxValue, so MaxValue is expected below MinValue. updateSize picks
 * image sets and fonts per size and lays the buttons at both edges, with the background and label
 * filling the gap.
 */
using Common;
using Microsoft.Maui.Controls.Handlers;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using Size = Microsoft.Maui.Graphics.Size;


using SkiaSharp.Views.Maui.Controls;
using SkiaSharp.Views.Maui;

using LanveNor.Ui.Forms;
using UIKit;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using PCExpress;
using Pearl.Forms.Controls.Genaral;
using System.Numerics;

namespace LanveNor.Ui.UiParts;

public partial class CtmTextStepper : ContentView
{
    #region field
    /// <summary>
    /// Stored as nint but filled from an int through SetupTag; nothing in this class reads it
    /// except the Tag getter.
    /// </summary>
    nint m_Tag;
    ECharIconSize m_displaySize;
    Color m_titleColor;

    /// <summary>
    /// Selects the label format in updateLabel; SCALE has no case of its own and uses the default
    /// branch.
    /// </summary>
    TYPES m_type;
    /// <summary>
    /// Inverts stepping direction and bound checks everywhere, and switches rate mapping from the
    /// 1/(2-k) scale to the 1/2^k scale.
    /// </summary>
    public bool m_bIsMwRate { get; set; }
    int m_minValue;
    int m_maxValue;
    int m_value;
    /// <summary>
    /// Holds the rate shown in RATE mode; IntValue is only an index derived from it when a button
    /// is pressed.
    /// </summary>
    float m_rate;
    /// <summary>
    /// Step size for both button directions and the stride of the index searches in
    /// getPrevValueFromRate.
    /// </summary>
    int m_numberOfTickMarks = 1;
    string m_suffix;

    bool m_enabled;
    bool m_hidden;

    #endregion

    #region method

    public bool IsFlipped
    {
        get
        {
            return true;
        }
    }

    public nint Tag
    {
        get
        {
            return m_Tag;
        }
    }

    public void SetupTag(int tag)
    {
        m_Tag = tag;
    }


    public CtmTextStepper()
    {
        Initialize();
    }

    void Initialize()
    {
        // Must run before anything below, since AwakeFromNib and updateSize touch btnLeft,
        // btnRight, imgBk and lblTitle.
        InitializeComponent();

        m_type = TYPES.INDEX;
        m_minValue = 1;
        m_maxValue = 100;
        m_value = 50;
        m_rate = 0;
        m_numberOfTickMarks = 1;
        m_suffix = "";
        m_enabled = true;
        m_bIsMwRate = false;
        m_displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
        m_titleColor = Colors.White;

        // Subscribes the button handlers and runs the first layout and update with the defaults
        // set above.
        AwakeFromNib();
    }

    public CtmTextStepper(ECharIconSize displaySize)
    {
        Initialize();

        // Set after Initialize has already laid out with the normal size, and updateSize is not
        // called again here, so the normal images stay until IconSize is set or OnResize fires.
        m_displaySize = displaySize;
    }

    public ECharIconSize IconSize
    {
        get
        {
            return m_displaySize;
        }
        set
        {
            m_displaySize = value;
            updateSize();
        }
    }

    //-----------------------------------------------------------------------------
    // プロパティ設定
    // <引　　数>  TYPES
    // <戻 り 値>  
    // <解　　説>  
    //-----------------------------------------------------------------------------
    public TYPES DisplayType
    {
        set
        {
            m_type = value;
            // Only in the inverted mode are the buttons refreshed too; otherwise their enabled
            // state stays as computed for the previous type.
            if(m_bIsMwRate)
                update();
            else 
                updateLabel();
        }
    }

    public int MinValue
    {
        get
        {
            return m_minValue;
        }
        set
        {
            m_minValue = value;
            update();
        }
    }

    public int MaxValue
    {
        get
        {
            return m_maxValue;
        }
        set
        {
            m_maxValue = value;
            update();
        }
    }

    public int IntValue
    {
        get
        {
            return m_value;
        }
        set
        {
            m_value = value;
            update();
        }
    }

    public float FloatValue
    {
        get
        {
            return m_rate;
        }
        set
        {
            m_rate = value;
            update();
        }
    }

    public int TickMarksCount
    {
        get
        {
            return m_numberOfTickMarks;
        }
        set
        {
            m_numberOfTickMarks = value;
            update();
        }
    }

    public string Suffix
    {
        set
        {
            m_suffix = value;
            updateLabel();
        }
    }

    public Color TextColor
    {
        get
        {
            return lblTitle.TextColor;
        }
        set
        {
            // Also kept in m_titleColor so that Enabled can restore it after showing gray; setting
            // it while disabled replaces the gray at once.
            m_titleColor = lblTitle.TextColor = value;
        }
    }

    public Font TextFont
    {
        get
        {
            return Font.OfSize(lblTitle.FontFamily, lblTitle.FontSize);
        }
        set
        {
            lblTitle.FontFamily = value.Family;
            lblTitle.FontSize = value.Size;
        }
    }

    //-----------------------------------------------------------------------------
    // ステッパーが有効か無効化を取得・設定 
    // <引　　数>  bool, NoReturn
    // <戻 り 値>  bool, NoReturn
    // <解　　説>  
    //-----------------------------------------------------------------------------
    public bool Enabled
    {
        get
        {
            return m_enabled;
        }
        set
        {
            m_enabled = value;
            updateButtons();
            lblTitle.IsEnabled = value;

            // Gray marks the disabled state; the stored title color comes back when re-enabled.
            lblTitle.TextColor = m_enabled ? m_titleColor : Colors.Gray;
        }
    }

    public bool Hiddlen
    {
        get
        {
            return m_hidden;
        }
        set
        {
            m_hidden = value;
            lblTitle.IsVisible = !m_hidden;
        }
    }

    public bool MouseDownContinuously
    {
        // Reads only the left button, on the assumption that the setter keeps both buttons in
        // step.
        private get
        {
            return btnLeft.Continuous;
        }
        set
        {
            btnLeft.Continuous = value;
            btnRight.Continuous = value;
        }
    }

    //-----------------------------------------------------------------------------
    // Xib読み込み後処理
    // <引　　数>  NoArgument
    // <戻 り 値>  NoArgument
    // <解　　説>  
    //-----------------------------------------------------------------------------
    public void AwakeFromNib()
    {
        updateSize();
        // Both buttons share one handler, which tells them apart by comparing sender.
        btnLeft.Activated += HandleButtonActivated;
        btnRight.Activated += HandleButtonActivated;

        update();
    }

    //-----------------------------------------------------------------------------
    // 削除 
    // <引　　数>  bool, NoReturn
    // <戻 り 値>  bool, NoReturn
    // <解　　説>  
    //-----------------------------------------------------------------------------
    protected void Dispose(bool disposing)
    {
        // Mirrors the subscriptions made in AwakeFromNib.
        btnLeft.Activated -= HandleButtonActivated;
        btnRight.Activated -= HandleButtonActivated;
    }

    //-----------------------------------------------------------------------------
    // レート値取得 
    // <引　　数>  sender: ボタンタイプ, NoReturn
    // <戻 り 値>  int
    // <解　　説>  
    //-----------------------------------------------------------------------------
    int getPrevValueFromRate(object sender)
    {
        // A rate of exactly 1 skips both branches and maps to index 1.
        int newIntValue = 1;
        if (m_bIsMwRate == true)
        {
            newIntValue = 3;
            // Index k stands for rate 1/2^k and i walks down from 3 to MaxValue. Example with rate
            // 0.2, MaxValue 0, step 1: i=3 gives 0.125, not above the rate, so the index drops to
            // 2; i=2 gives 0.25, above 0.2, so it stops. The right button returns 3 and its step
            // lands on 2 (0.25); the left returns 2 and steps to 3 (0.125).
            for (int i = 3; i >= MaxValue; i -= TickMarksCount)
            {
                int p = (int)Math.Pow(2, i);
                float mw = (float)1 / p;
                if (m_rate < mw)
                {
                    // For the right button, the index of the larger neighbor is taken, so that
                    // after its decrement the next step lands on the nearest grid value instead of
                    // skipping one.
                    if (sender == btnRight)
                        newIntValue++;
                    break;
                }
                else
                {
                    newIntValue--;
                }
            }
        }
        else
        {
            if (m_rate > 1)
            {
                // Indexes above 1 stand for the rate itself. Example with rate 2.5, step 1: i=2
                // does not exceed it, so the index becomes 2; i=3 does. The left button gets 3 and
                // steps to 2, the right gets 2 and steps to 3, so an off-grid rate snaps to its
                // neighbors.
                for (int i = 2; i <= MaxValue; i += TickMarksCount)
                {
                    if (m_rate < i)
                    {
                        if (sender == btnLeft)
                            newIntValue++;
                        break;
                    }
                    else
                        newIntValue++;
                }
            }
            else if (m_rate < 1f)
            {
                // Indexes of 0 or less stand for 1/(2-k), so k=0 is 0.5 and k=-1 is 0.333. For
                // rate 0.4, the search stops at k=-1; the left button gets 0 and steps to -1, the
                // right gets -1 and steps to 0.
                for (int i = 0; i >= MinValue; i -= TickMarksCount)
                {
                    int n = 1 - i + 1;
                    float ratio = (float)1 / n;
                    if (m_rate > ratio)
                    {
                        if (sender == btnRight)
                            newIntValue--;
                        break;
                    }
                    else
                        newIntValue--;
                }
            }
        }

        return newIntValue;
    }

    //-----------------------------------------------------------------------------
    // 値の更新 
    // <引　　数>  sender: ボタンタイプ, NoReturn
    // <戻 り 値>  NoReturn
    // <解　　説>  
    //-----------------------------------------------------------------------------
    void HandleButtonActivated(object sender, EventArgs e)
    {
        // Presses are ignored when the hosting ReviewWindow is not the last active one, compared
        // by ManageNumber; any other host or sender type goes on.
        if (sender is ContentView)
        {
            ReviewWindow window = ((ContentView)sender).Window.Page as ReviewWindow;
            if (window != null)
            {
                if (window.ManageNumber != window.LastActive.ManageNumber)
                    return;
            }
        }

        // In RATE mode the float rate is the real value, so the index is rebuilt from it on every
        // press; the button-specific rounding decides which neighbor the step reaches.
        if (m_type == TYPES.RATE)
        {
            m_value = getPrevValueFromRate(sender);
        }
        
        // Kept so that the event and refresh fire only when a step actually moved the value; a
        // step past a bound leaves it unchanged.
        int current = m_value;
        if (btnLeft == sender)
        {
            if (m_bIsMwRate == true)
            {
                int value = m_value + TickMarksCount;
                // Inverted mode: the left button increases the index, and MinValue is its upper
                // limit.
                if (MinValue >= value)
                {
                    m_value = value;
                }
            }
            else
            {
                int value = m_value - TickMarksCount;
                if (MinValue <= value)
                {
                    m_value = value;
                }
            }
        }
        else if (btnRight == sender)
        {
            if (m_bIsMwRate == true)
            {
                int value = m_value - TickMarksCount;
                // Inverted mode: the right button decreases the index, and MaxValue is its lower
                // limit.
                if (value >= MaxValue)
                {
                    m_value = value;
                }
            }
            else
            {
                int value = m_value + TickMarksCount;
                if (value <= MaxValue)
                {
                    m_value = value;
                }
            }
        }

        if (current != m_value)
        {
            // Raised before update(), so handlers see the new IntValue while the label and buttons
            // still show the old state. m_rate is not recomputed here.
            if (StepperValueChanged != null)
                StepperValueChanged(this, null);
            update();
        }
    }

    //-----------------------------------------------------------------------------
    // ラベル情報更新 
    // <引　　数>  NoReturn
    // <戻 り 値>  NoReturn
    // <解　　説>  
    //-----------------------------------------------------------------------------
    void updateLabel()
    {
        switch (m_type)
        {
            case TYPES.INDEX:
                // For example, value 5 with MaxValue 100 shows "5 of 100".
                lblTitle.Text = m_value + " of " +MaxValue;
                break;
            case TYPES.PLANE:
                lblTitle.Text = m_value + " " + m_suffix;
                break;
            case TYPES.RATE:
                // Both forms print the rate as a percent with one decimal, 0.25 giving "25.0"; the
                // inverted mode omits the space before the suffix.
                if (m_bIsMwRate == true)
                {
                    lblTitle.Text = string.Format("{0:F1}{1}", m_rate * 100, m_suffix);
                }
                else
                {
                    lblTitle.Text = string.Format("{0:F1} {1}", m_rate * 100, m_suffix);
                }
                break;
            default:
                if (m_bIsMwRate == true)
                {
                    // Negative indexes show 2^|k| as a percent, -2 giving "400.0"; others show
                    // 1/2^k, 2 giving "25.0".
                    if (IntValue < 0)
                    {
                        int t = Math.Abs(IntValue);
                        float pl = (int)Math.Pow(2, t);
                        lblTitle.Text = (pl * 100).ToString("0.0") + m_suffix;
                    }
                    else
                    {
                        int t = (int)Math.Pow(2, IntValue);
                        float pl = (float)1 / t;
                        lblTitle.Text = (pl * 100).ToString("0.0") + m_suffix;
                    }
                }
                else
                {
                    // Indexes of 1 or more show k*100 with no decimals, 3 giving "300"; lower ones
                    // use 1/(2-k), -1 giving "33.3".
                    if (m_value >= 1)
                        lblTitle.Text = ((int)(m_value) * 100).ToString() + m_suffix;
                    else
                    {
                        int n = 1 - IntValue + 1;
                        float ratio = (float)1 / n;
                        lblTitle.Text = (ratio * 100).ToString("0.0") + m_suffix;
                    }
                }
                break;
        }
    }

    //-----------------------------------------------------------------------------
    // ボタン更新
    // <引　　数>  NoReturn
    // <戻 り 値>  NoReturn
    // <解　　説>  
    //-----------------------------------------------------------------------------
    void updateButtons()
    {
        // In RATE mode the bounds are indexes, so in the inverted mode they are turned into rates.
        // Because MaxValue is below MinValue there, 1/2^MaxValue is the largest rate and
        // 1/2^MinValue the smallest.
        if (m_type == TYPES.RATE)
        {
            if (m_bIsMwRate == true)
            {
                float _maxValue = (float)(1f / Math.Pow(2, MaxValue));
                float _minValue = (float)(1f / Math.Pow(2, MinValue));

                btnLeft.Enabled = _minValue < m_rate ? m_enabled : false;
                btnRight.Enabled = _maxValue > m_rate ? m_enabled : false;
            }
            else
            {
                // The ordinary RATE mode does no bound check here; the limits are enforced only
                // when a press is handled.
                btnLeft.Enabled = m_enabled;
                btnRight.Enabled = m_enabled;
            }
        }
        else
        {
            if (m_bIsMwRate == true)
            {
                // Inverted index mode: the left button stays active while below MinValue, the
                // right while above MaxValue; m_enabled still overrides both.
                btnLeft.Enabled = MinValue > m_value ? m_enabled : false;
                btnRight.Enabled = MaxValue < m_value ? m_enabled : false;
            }
            else
            {
                btnLeft.Enabled = MinValue < m_value ? m_enabled : false;
                btnRight.Enabled = MaxValue > m_value ? m_enabled : false;
            }
        }
    }
    
    /// ラベルの値とボタンの活性化状態を更新する
    void update()
    {
        // Buttons first, then label; neither reads what the other writes, so the order does not
        // change the result.
        updateButtons();
        updateLabel();
    }

    //-----------------------------------------------------------------------------
    // リサイズ 
    // <引　　数>  sender: イベントオブジェクト, evt: イベント情報, NoReturn
    // <戻 り 値>  NoReturn
    // <解　　説>  
    //-----------------------------------------------------------------------------
    public void OnResize(object sender, EventArgs evt)
    {
        updateSize();
    }

    internal event EventHandler StepperValueChanged;

    void updateSize()
    {
        // Captured before the images change; the right button's position and the middle width are
        // derived from this width.
        var rect = Frame;

        AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;

        switch (m_displaySize)
        {
            // Only the larger sizes switch the label font; the normal size keeps whatever font it
            // already has.
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                imgBk.Source = "ustrarealr_active.png";
                appDelegate.SetupButtonImage(btnLeft, "uarrowl_stay.png", "uarrowl_rollover.png", "uarrowl_click.png", "uarrowl_nonactive.png");
                appDelegate.SetupButtonImage(btnRight, "uarrowr_stay.png", "uarrowr_rollover.png", "uarrowr_click.png", "uarrowr_nonactive.png");
                break;

            case ECharIconSize.E_CHARICON_SIZE_MID:
                imgBk.Source = "x125_ustrarealr_active.png";
                appDelegate.SetupButtonImage(btnLeft, "x125_uarrowl_stay.png", "x125_uarrowl_rollover.png", "x125_uarrowl_click.png", "x125_uarrowl_nonactive.png");
                appDelegate.SetupButtonImage(btnRight, "x125_uarrowr_stay.png", "x125_uarrowr_rollover.png", "x125_uarrowr_click.png", "x125_uarrowr_nonactive.png");

                lblTitle.FontFamily = CtmToolStrip.kToolStripFontName;
                lblTitle.FontSize = CtmToolStrip.kToolStripFontMidSize;
                break;

            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                imgBk.Source = "x150_ustrarealr_active.png";
                appDelegate.SetupButtonImage(btnLeft, "x150_uarrowl_stay.png", "x150_uarrowl_rollover.png", "x150_uarrowl_click.png", "x150_uarrowl_nonactive.png");
                appDelegate.SetupButtonImage(btnRight, "x150_uarrowr_stay.png", "x150_uarrowr_rollover.png", "x150_uarrowr_click.png", "x150_uarrowr_nonactive.png");

                lblTitle.FontFamily = CtmToolStrip.kToolStripFontName;
                lblTitle.FontSize = CtmToolStrip.kToolStripFontLargeSize;
                break;
        }

        // The left button is pinned at the origin and its requested size defines the height of the
        // middle area.
        btnLeft.Frame = new Rect(0, 0, btnLeft.WidthRequest, btnLeft.HeightRequest);
        AbsLayout.SetLayoutBounds(btnLeft, btnLeft.Frame);
        var rightRect = new Rect(rect.Width - btnRight.WidthRequest, 0, btnRight.WidthRequest, btnRight.HeightRequest);
        btnRight.Frame = rightRect;
        AbsLayout.SetLayoutBounds(btnRight, rightRect);

        // The background and label share one rectangle: the width left between the two buttons,
        // the height of the left button.
        var imgBkRect = new Rect(btnLeft.Frame.Width, 0, rect.Width - (btnLeft.Frame.Width + btnRight.Frame.Width), btnLeft.Frame.Height);
        imgBk.Frame = imgBkRect;
        AbsLayout.SetLayoutBounds(imgBk, imgBkRect);
        lblTitle.Frame = imgBkRect;
        AbsLayout.SetLayoutBounds(lblTitle, imgBkRect);
    }

    #endregion

    #region Enum

    public enum TYPES : uint
    {
        INDEX = 0x00,
        PLANE = 0x01,
        SCALE = 0x02,
        RATE = 0x03,
    };

    #endregion
}
