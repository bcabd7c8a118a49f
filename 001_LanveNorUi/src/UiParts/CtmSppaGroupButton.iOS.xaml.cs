/*
 * Wraps four radio buttons declared in XAML as a group selected by index, and forwards a change as
 * ValueChanged with the chosen button's Value as the sender.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using CV = LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts;

public partial class CtmSppaGroupButton
{
    private void Initialize()
    {
        InitializeComponent();
    }

    public int SelectedIndex
    {
        set
        {
            // Indices 0 to 3 check the matching button; any other value is ignored and leaves the
            // current choice.
            SelectCell(value);
        }
    }

    public bool Enabled
    {
        set
        {
            matrix0.IsEnabled = value;
            matrix1.IsEnabled = value;
            matrix2.IsEnabled = value;
            matrix3.IsEnabled = value;
        }
    }

    internal event EventHandler ValueChanged;

    public CtmSppaGroupButton()
    {
        InitializeComponent();
    }

    public void SelectCell(int idx)
    {
        switch (idx)
        {
            case 0:
                matrix0.IsChecked = true;
                break;
            case 1:
                matrix1.IsChecked = true;
                break;
            case 2:
                matrix2.IsChecked = true;
                break;
            case 3:
                matrix3.IsChecked = true;
                break;
        }
    }

    /// <summary>
    /// Only a checked sender raises ValueChanged, so a notification from a button being turned off
    /// is dropped. Any sender other than the first three is handled as matrix3.
    /// </summary>
    public void SelectionChanged(object sender, EventArgs evt)
    {
        if (sender as RadioButton == matrix0)
        {
            if (matrix0.IsChecked)
                ValueChanged?.Invoke(matrix0.Value, evt);
        }
        else if (sender as RadioButton == matrix1)
        {
            if (matrix1.IsChecked)
                ValueChanged?.Invoke(matrix1.Value, evt);
        }
        else if (sender as RadioButton == matrix2)
        {
            if (matrix2.IsChecked)
                ValueChanged?.Invoke(matrix2.Value, evt);
        }
        else
        {
            if (matrix3.IsChecked)
                ValueChanged?.Invoke(matrix3.Value, evt);
        }
    }
}
