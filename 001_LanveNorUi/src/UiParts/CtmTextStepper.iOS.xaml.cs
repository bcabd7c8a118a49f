/*
 * A stepper that shows a number with a suffix between two buttons, where each button press changes
 * the integer value by one. Every value setter re-renders the label and re-gates the buttons
 * through update. The buttons switch off when the integer value equals the minimum or the maximum,
 * and while the control is disabled. The layout is placed by hand in an AbsoluteLayout from the
 * control's Size.
 */
using System;
using LanveNor.Ui.Common;
using System.Timers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Common_MAUI;
using SkiaSharp;
namespace LanveNor.Ui.UiParts;

public partial class CtmTextStepper : ContentView
{
    internal event EventHandler StepperValueChanged;

    private TYPES m_DisplayType;
    private Int32 m_nMinValue;
    private Int32 m_nMaxValue;
    private Int32 m_nIntValue;
    private Single m_fFloatValue;
    private String m_strSuffix;
    private Boolean m_bEnabled;

    public void SetupTag(int tag)
    {
        AbsLayout.Tag = tag;
    }
    public CtmTextStepper()
    {
        InitializeComponent();
        Initialize();
    }

    public bool m_bIsMwRate
    {
        set
        {
        }
    }

    private void Initialize()
    {
        // Defaults are integer display, a range of 0 to 100 starting at 0, no suffix, enabled and
        // visible. m_bEnabled stays false until Enabled is set, so the earlier updates leave both
        // buttons off.
        IconSize = ECharIconSize.PROFILE_34_ICON_SIZE;
        Size = new SKSize(60, 34);

        IntValue = 0;
        MinValue = 0;
        MaxValue = 100;
        TickMarksCount = 11;

        DisplayType = TYPES.IntValue;
        Suffix = "";

        Enabled = true;
        Hiddlen = false;

        // Any size change re-runs update, which refreshes the label and the buttons but not the
        // layout bounds.
        SizeChanged += OnResize;

        btnLeft.HandlerButtonActivated += HandleButtonActivated;
        btnRight.HandlerButtonActivated += HandleButtonActivated;

        updateButtons();
    }

    public CtmTextStepper(ECharIconSize displaySize)
    : this()
    {
        // Runs after the parameterless constructor, so this icon size is applied after the
        // defaults.
        this.IconSize = displaySize;
    }

    public ECharIconSize IconSize
	{
        set
        {
            // The icon size itself is not stored; setting it only re-runs the layout.
            updateSize();
        }
    }
    public TYPES DisplayType
	{
        set
        {
            m_DisplayType = value;
            update();
        }
    }
    public Int32 MinValue
   {
        set
        {
            m_nMinValue = value;
            update();
        }
    }
    public Int32 MaxValue
    {
        set
        {
            m_nMaxValue = value;
            update();
        }
    }
    public Int32 IntValue
    {
        set
        {
            // The value is stored without clamping to MinValue or MaxValue; the bounds only gate
            // the buttons.
            m_nIntValue = value;
            update();
        }
    }
    public Single FloatValue
    {
		set
		{
            // Shown only when DisplayType is FloatValue; the buttons always step the integer
            // value.
            m_fFloatValue = value;
            update();
        }
    }
    public Int32 TickMarksCount
    {
        set
        {
            update();
        }
    }
    public String Suffix
    {
        set
        {
            m_strSuffix = value;
            update();
        }
    }
    public Microsoft.Maui.Graphics.Color TextColor
    {
        set
        {
            lblTitle.TextColor = value;
            update();
        }
    }
    public Microsoft.Maui.Font TextFont
    {
        set
        {
            // Only FontWeight.Black maps to bold; every other weight, Bold included, gives no
            // attributes.
            lblTitle.FontAttributes = value.Weight == FontWeight.Black ? FontAttributes.Bold : FontAttributes.None;
            lblTitle.FontSize = value.Size;
            lblTitle.FontFamily = value.Family;
        }
    }
    public Boolean Enabled
    {
        set
        {
            // Stored so that updateButtons can combine it with the range checks, which run right
            // after.
            m_bEnabled = value;
            btnLeft.IsEnabled = value;
            btnRight.IsEnabled = value;

            updateButtons();
        }
    }
    public Boolean Hiddlen
    {
        set
        {
            if (value)
            {
                lblTitle.IsVisible = false;
                btnLeft.IsVisible = false;
                btnRight.IsVisible = false;
            }
            else
            {
                lblTitle.IsVisible = true;
                btnLeft.IsVisible = true;
                btnRight.IsVisible = true;
            }
        }
    }

    public bool MouseDownContinuously
	{
		set {
        }
    }

    public void AwakeFromNib()
    {
        Initialize();
    }

    protected void Dispose(Boolean disposing)
    {
    }

    private void HandleButtonActivated(object sender, EventArgs e)
    {
        // Any sender other than btnLeft counts as the right button and adds one; e.g. 99 with a
        // maximum of 100 steps to 100, which then disables btnRight.
        Int32 delta = (sender == btnLeft) ? -1 : 1;
        IntValue = m_nIntValue + delta;
    }

    private void updateLabel()
    {
        String text;

        // The label is the value followed by the suffix, e.g. 25 and "%" give "25%"; a float value
        // uses the current culture's default formatting.
        switch (m_DisplayType)
        {
            case TYPES.IntValue:
                text = $"{m_nIntValue}{m_strSuffix}";
                lblTitle.Text = text;
                break;
            case TYPES.FloatValue:
                text = $"{m_fFloatValue}{m_strSuffix}";
                lblTitle.Text = text;
                break;
        }
    }

    private void updateButtons()
    {
        // Only equality with a bound disables a button, so stepping stops exactly at MinValue or
        // MaxValue.
        btnLeft.IsEnabled = m_bEnabled && !(m_nIntValue == m_nMinValue);

        btnRight.IsEnabled = m_bEnabled && !(m_nIntValue == m_nMaxValue);
    }

    private void update()
    {
        updateLabel();
        updateButtons();
    }

    public void OnResize(object sender, EventArgs evt)
    {
        update();
    }

    private void updateSize()
    {
        AbsoluteLayout absLayout1 = AbsLayout as AbsoluteLayout;

        // The buttons are squares as tall as the control, and the label takes the rest of the
        // width; e.g. 120 × 34 gives 34-unit buttons, a 52-wide label at x 34 and the right button
        // at x 86.
        double buttonSize = Size.Height;
        double titleWidth = Size.Width - (buttonSize * 2);
        double titlePad = 0;

        btnLeft.WidthRequest = btnLeft.HeightRequest = buttonSize;
        absLayout1.SetLayoutBounds(btnLeft, new Microsoft.Maui.Graphics.Rect(0, 0, (buttonSize), (buttonSize)));

        lblTitle.WidthRequest = titleWidth;
        absLayout1.SetLayoutBounds(lblTitle, new Microsoft.Maui.Graphics.Rect((buttonSize), 0 + titlePad, titleWidth, (buttonSize)));

        btnRight.WidthRequest = btnRight.HeightRequest = buttonSize;
        absLayout1.SetLayoutBounds(btnRight, new Microsoft.Maui.Graphics.Rect(((buttonSize) + titleWidth), 0, (buttonSize), (buttonSize)));
    }
}
