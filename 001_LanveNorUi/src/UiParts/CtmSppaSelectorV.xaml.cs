/*
 * A vertical selector of three radio buttons declared in XAML. A row can also be chosen by
 * releasing a pointer on the box beside it, and a newly checked button raises ValueChanged with
 * its Value.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using LanveNor.Ui.Common;
using System;
using S = LanveNor.Ui.UiParts.Configs.SppaConfig;

namespace LanveNor.Ui.UiParts;
public partial class CtmSppaSelectorV : CtmSppaSelectorBase
{

    public string RadioGrougName
    {
        set
        {
            // On desktop idioms the buttons share the given GroupName and so exclude each other;
            // on other idioms their group names are left unchanged.
            if (DeviceInfo.Idiom == DeviceIdiom.Desktop)
            {
                matrix0.GroupName = value;
                matrix1.GroupName = value;
                matrix2.GroupName = value;
            }

            // All 3 boxes are radio button not combo box
            handlerBox0.PointerReleased += HandlerBox0_PointerReleased;
            handlerBox1.PointerReleased += HandlerBox1_PointerReleased;
            handlerBox2.PointerReleased += HandlerBox2_PointerReleased;
        }    
    }

    public int SelectedRow
    {
        set
        {
            // SelectedRow is 0-based while SelectedIndex goes through the 1-based SelectCell, so
            // SelectedRow 0 and SelectedIndex 1 both check matrix0.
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
            // Only the radio buttons are hidden; the tap boxes keep their visibility.
            matrix0.IsVisible = !value;
            matrix1.IsVisible = !value;
            matrix2.IsVisible = !value;
        }
    }

    internal event EventHandler ValueChanged;

    public CtmSppaSelectorV()
    :base()
    {
        InitializeComponent();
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

    protected override void updateSize()
	{
	}

    /// <summary>
    /// Groups 1 to 3 check rows 0 to 2; other indices are ignored.
    /// </summary>
    private void SelectCell(int nIndex)
    {
        switch (nIndex)
        {
            case 1:
                matrix0.IsChecked = true;
                break;
            case 2:
                matrix1.IsChecked = true;
                break;
            case 3:
                matrix2.IsChecked = true;
                break;
        }
    }

    private void HandlerBox0_PointerReleased(object sender, EventArgs e)
    {
        // A tap on a disabled row is ignored, matching the state set by Enabled.
        if (matrix0.IsEnabled) matrix0.IsChecked = true;
    }

    private void HandlerBox1_PointerReleased(object sender, EventArgs e)
    {
        if (matrix1.IsEnabled) matrix1.IsChecked = true;
    }

    private void HandlerBox2_PointerReleased(object sender, EventArgs e)
    {
        if (matrix2.IsEnabled) matrix2.IsChecked = true;
    }

    private void HandleSelectionChanged(object sender, EventArgs evt)
    {
        // Other senders and notifications from a button being turned off raise nothing.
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
