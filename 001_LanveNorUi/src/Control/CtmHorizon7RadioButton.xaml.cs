/*
 * A seven-position horizontal selector built on a row of radio buttons in an absolute layout, with
 * a hit box placed over each button so that a pointer release checks the button beneath it. The
 * constructor positions the hit boxes by splitting the width left over after seven button widths
 * into six equal gaps. Right and left arrow keys step the selected column up or down within 0 to
 * 6. When a button becomes checked, the control may raise MatrixSelectionChanged, subject to a
 * one-shot suppression flag, and records handlerBox's native view as the application's last
 * touched view.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Foundation;
using UIKit;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CtmHorizon7RadioButton : ContentView
{
    public static readonly BindableProperty RadioGrougNameProperty = BindableProperty.Create(
        "RadioGrougName", typeof(string), typeof(CtmHorizon5RadioButton), null, BindingMode.OneWay, null, null, null, null);
    /// <summary>
    /// Holds the selected column index, which the arrow-key handlers keep within 0 to 6.
    /// </summary>
    public static readonly BindableProperty SelectedColumnProperty = BindableProperty.Create(
        "SelectedColumn", typeof(Int32), typeof(CtmHorizon7RadioButton), null, BindingMode.OneWay, null, null, null, null);
    public string RadioGrougName
    {
        get => (string)GetValue(RadioGrougNameProperty);
        set => SetValue(RadioGrougNameProperty, value);
    }
    public int SelectedColumn
    {
        get => (int)GetValue(SelectedColumnProperty);
        set => SetValue(SelectedColumnProperty, value);
    }
    /// <summary>
    /// Raised by SelectionValueChanged with this control as sender and null arguments, so
    /// subscribers read Value to learn the new column.
    /// </summary>
    internal event EventHandler? MatrixSelectionChanged;
    private EAdjustmentParameters m_id;
    private Color m_titleColor;
    /// <summary>
    /// One-shot flag that the Value setter clears; the next SelectionValueChanged call skips the
    /// event and sets it back to true.
    /// </summary>
    private bool bSendValue = true;

    public CtmHorizon7RadioButton()
    {
        InitializeComponent ();

        handlerBox.KeyPressed += KeyDown;

        Rect layoutRect = AbsoluteLayout.GetLayoutBounds(matrix);
        // Example: a 700-wide matrix with 70-wide buttons leaves (700 - 490) / 6 = 35 between
        // neighbouring boxes.
        double wspace = (layoutRect.Width - matrix0.WidthRequest * 7) / 6;

        // The first hit box starts at the matrix origin and takes the size of the first buttons.
        Rect lyrPos = new Rect(layoutRect.X, layoutRect.Y, matrix1.WidthRequest, matrix0.HeightRequest);
        AbsoluteLayout.SetLayoutBounds(handlerBox0, lyrPos);
        
        // Each box starts one width plus one gap after the previous one, giving X offsets of 0,
        // 105, 210 and so on with the numbers above.
        lyrPos = new Rect(lyrPos.X + lyrPos.Width + wspace, lyrPos.Y, matrix1.WidthRequest, matrix1.HeightRequest);
        AbsoluteLayout.SetLayoutBounds(handlerBox1, lyrPos);
        
        lyrPos = new Rect(lyrPos.X + lyrPos.Width + wspace, lyrPos.Y, matrix2.WidthRequest, matrix2.HeightRequest);
        AbsoluteLayout.SetLayoutBounds(handlerBox2, lyrPos);
        
        lyrPos = new Rect(lyrPos.X + lyrPos.Width + wspace, lyrPos.Y, matrix3.WidthRequest, matrix3.HeightRequest);
        AbsoluteLayout.SetLayoutBounds(handlerBox3, lyrPos);
        
        lyrPos = new Rect(lyrPos.X + lyrPos.Width + wspace, lyrPos.Y, matrix4.WidthRequest, matrix4.HeightRequest);
        AbsoluteLayout.SetLayoutBounds(handlerBox4, lyrPos);

        lyrPos = new Rect(lyrPos.X + lyrPos.Width + wspace, lyrPos.Y, matrix5.WidthRequest, matrix5.HeightRequest);
        AbsoluteLayout.SetLayoutBounds(handlerBox5, lyrPos);
        
        lyrPos = new Rect(lyrPos.X + lyrPos.Width + wspace, lyrPos.Y, matrix6.WidthRequest, matrix6.HeightRequest);
        AbsoluteLayout.SetLayoutBounds(handlerBox6, lyrPos);
        
        handlerBox0.PointerReleased += HandlerBox0_PointerReleased;
        handlerBox1.PointerReleased += HandlerBox1_PointerReleased;
        handlerBox2.PointerReleased += HandlerBox2_PointerReleased;
        handlerBox3.PointerReleased += HandlerBox3_PointerReleased;
        handlerBox4.PointerReleased += HandlerBox4_PointerReleased;
        handlerBox5.PointerReleased += HandlerBox5_PointerReleased;
        handlerBox6.PointerReleased += HandlerBox6_PointerReleased;
        
        handlerBox0.KeyPressed += KeyDown;
        handlerBox1.KeyPressed += KeyDown;
        handlerBox2.KeyPressed += KeyDown;
        handlerBox3.KeyPressed += KeyDown;
        handlerBox4.KeyPressed += KeyDown;
        handlerBox5.KeyPressed += KeyDown;
        handlerBox6.KeyPressed += KeyDown;
    }

    private void HandlerBox0_PointerReleased(object sender, EventArgs e)
    {
        // A disabled matrix ignores taps, so the checked state only changes while the control is
        // enabled.
        if (matrix.IsEnabled) matrix0.IsChecked = true;
    }

    private void HandlerBox1_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix1.IsChecked = true;
    }

    private void HandlerBox2_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix2.IsChecked = true;
    }

    private void HandlerBox3_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix3.IsChecked = true;
    }

    private void HandlerBox4_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix4.IsChecked = true;
    }

    private void HandlerBox5_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix5.IsChecked = true;
    }

    private void HandlerBox6_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix6.IsChecked = true;
    }
    
    /// <summary>
    /// Handles the key only when NSUtility.IsNonKeyModifier accepts the modifier flags; setting ret
    /// to true marks the arrow key as handled, and any other key leaves ret unchanged.
    /// </summary>
    public void KeyDown(object? sender, KeyEventArgs evt, ref bool ret)
    {
        if (!NSUtility.IsNonKeyModifier(evt.ModifierFlags))
        {
            return;
        }

        UIKeyboardHidUsage keyCode = (UIKeyboardHidUsage)evt.KeyCode;
        switch (keyCode)
        {
            case UIKeyboardHidUsage.KeyboardRightArrow:
                Action<object?, EventArgs> act1 = HandleButtonActivatedPlus;
                if (act1 != null)
                {
                    // Passes null sender and arguments, which the step handlers never read.
                    act1(null, null);
                    ret = true;
                }
                break;

            case UIKeyboardHidUsage.KeyboardLeftArrow:
                Action<object?, EventArgs> act2 = HandleButtonActivatedMinus;
                if (act2 != null)
                {
                    act2(null, null);
                    ret = true;
                }
                break;
        }
    }
    
    public void ActiveMatrixChanged()
    {
        // v is null when handlerBox has no platform handler yet, and that null is stored as is.
        AppDelegate d = UIApplication.SharedApplication.Delegate as AppDelegate;
        UIView v = handlerBox.Handler?.PlatformView as UIView;
        d.LastTouchedView = v;
    }
    
    /// <summary>
    /// Drops the cached title color and unhooks the KeyDown subscription made on handlerBox.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        if (m_titleColor != null)
        {
            m_titleColor = null;
        }

        handlerBox.KeyPressed -= KeyDown;
    }

    public string Title
    {
        set
        {
            StringTxtData strData = Utility.GetStringTxt4Control(value);
            // When the lookup finds no entry, the title keeps its previous text, font and color.
            if (null == strData)
            {
                return;
            }
            
            textFieldTitle.Text = strData.Text;
            textFieldTitle.FontFamily = strData.StringFont.Family;
            textFieldTitle.FontSize = strData.StringFont.Size;
            // The color is cached even while disabled, but it is only applied while enabled; a
            // disabled control shows gray.
            m_titleColor = strData.StringColor;
            if (m_titleColor != null && matrix.IsEnabled)
            {
                textFieldTitle.TextColor = m_titleColor;
            }

            if (!matrix.IsEnabled)
            {
                textFieldTitle.TextColor = Colors.Gray;
            }
        }
    }
    public int Value
    {
        get => SelectedColumn;
        set
        {
            // Setting the current value again does nothing, so no cell is reselected and the flag
            // is untouched. Example: Value 2 set to 3 stores 3, clears bSendValue and selects cell
            // 3.
            if (SelectedColumn != value)
            {
                SelectedColumn = value;
                bSendValue = false;
                matrix.SelectCell(value);
            }
        }
    }
    public string ToolTip
    {
        set
        {
            matrix0.ToolTip = value;
            matrix1.ToolTip = value;
            matrix2.ToolTip = value;
            matrix3.ToolTip = value;
            matrix4.ToolTip = value;
            matrix5.ToolTip = value;
            matrix6.ToolTip = value;
        }
    }
    
    public EAdjustmentParameters Id
    {
        get => m_id;
        set => m_id = value;
    }
    public bool Enabled
    {
        get => matrix.IsEnabled;
        set
        {
            // Repeated writes of the same state are ignored, so the cells and the background image
            // are only touched on a real change.
            if (matrix.IsEnabled != value)
            {
                matrix.IsEnabled = value;

                for (int i = 0; i < matrix.Children.Count; i++)
                {
                    // Every child of matrix must be a CtmHorizon7RadioButtonCell, since any other
                    // child type makes this cast throw.
                    CtmHorizon7RadioButtonCell cell = (CtmHorizon7RadioButtonCell)matrix.Children[i];
                    cell.Enabled = value;
                }

                // The string is converted to an ImageSource that loads the named file, swapping
                // the background between its active and inactive art.
                imgBk.Source = (ImageSource)(value ? "res_selecter.png" : "res_selecter_nonactive.png");
            }
        }
    }
    
    public bool HiddenLabels
    {
        set
        {
            return;
        }
    }

    private void SelectionChanged(object sender, CheckedChangedEventArgs evt)
    {
        RadioButton btn = sender as RadioButton;
        if (null == btn)
        {
            return;
        }

        // Only the newly checked button reports a change; the button being unchecked in the same
        // group is ignored, so one selection gives one notification.
        if (btn.IsChecked)
        {
            SelectionValueChanged();
            
            ActiveMatrixChanged();
        }
    }

    private void SelectionValueChanged()
    {
        // With no subscribers nothing is raised, but the flag is still reset below.
        if (bSendValue && MatrixSelectionChanged != null)
        {
            MatrixSelectionChanged(this, null);
        }
        
        bSendValue = true;
    }

    public void HandleButtonActivatedPlus(object? sender, EventArgs e)
    {
        // Column 6 is the last of seven, so a right arrow there changes nothing.
        if (Value >= 6)
        {
            return;
        }

        // Stepping through the Value setter clears bSendValue and moves the cell selection before
        // SelectionValueChanged runs here; the first SelectionValueChanged call after the setter
        // skips the event and resets the flag.
        ++Value;
        SelectionValueChanged();
    }


    public void HandleButtonActivatedMinus(object? sender, EventArgs e)
    {
        // Column 0 is the first, so a left arrow there changes nothing.
        if (Value <= 0)
        {
            return;
        }
        
        // Mirrors the increment path: the setter clears the flag and moves the selection before
        // the explicit SelectionValueChanged call.
        --Value;
        SelectionValueChanged();
    }
}
