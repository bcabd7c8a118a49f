/*
 * A horizontal selector of three radio buttons declared in XAML, where a column index checks one
 * button and a newly checked button raises ValueChanged with its Value.
 */
using System;
using CV = LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts;

public partial class CtmSppaSelectorH : CtmSppaSelectorBase
{
    private void Initialize()
    {
        InitializeComponent();
    }

    public string RadioGrougName
    {
        set
        {
            // Sharing one GroupName makes the three buttons mutually exclusive, so checking one
            // unchecks the others.
            matrix0.GroupName = value;
            matrix1.GroupName = value;
            matrix2.GroupName = value;
        }
        }

    public int SelectedColumn
    {
        set
        {
            // Columns 0 to 2 map straight onto the buttons, the same mapping as SelectedIndex;
            // other values are ignored.
            switch (value)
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
            }
        }
    }

    public override bool Hidden
    {
        set
        {
        }
    }

    internal event System.EventHandler ValueChanged;

    public CtmSppaSelectorH()
    :base()
    {
        InitializeComponent();
        Initialize();
    }

    public override bool Enabled
    {
        set
        {
            matrix0.IsEnabled = value;
            matrix1.IsEnabled = value;
            matrix2.IsEnabled = value;
        }
      }

    public override int SelectedIndex
    {
        set
        {
            SelectCell(value);
        }
    }

    private void SelectCell(int nIndex)
    {
        switch (nIndex)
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
        }
    }

    private void HandleSelectionChanged(object sender, EventArgs evt)
    {
        // Compares by reference against the three buttons; other senders and notifications from a
        // button being turned off raise nothing.
        if (sender == matrix0)
        {
            if (matrix0.IsChecked) ValueChanged?.Invoke(matrix0.Value, evt);
        }
        else if (sender == matrix1)
        {
            if (matrix1.IsChecked) ValueChanged?.Invoke(matrix1.Value, evt);
        }
        else  if (sender ==matrix2)
        {
            if (matrix2.IsChecked) ValueChanged?.Invoke(matrix2.Value, evt);
        }
    }
}
