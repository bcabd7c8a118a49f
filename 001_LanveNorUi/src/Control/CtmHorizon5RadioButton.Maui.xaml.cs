/*
 * Five-column radio row built as a ContentView, holding a title field and one radioButton child;
 * its setters pass the title, id, enabled state and label visibility on to those XAML elements.
 * Releasing the pointer on box N (0 to 4) stores N in SelectedColumn and then raises
 * MatrixSelectionChanged, so listeners find the new column already stored. The plus and minus
 * handlers pass radioButton to Main_MAUI, set KeyAction and call AnimatorSetup, in that order.
 */
using Microsoft.Maui.Controls;
using System;

namespace LanveNor.Ui.Control;


public partial class CtmHorizon5RadioButton : ContentView
{
    public string RadioGrougName { set; get; }
    /// <summary>
    /// Zero-based column index: the box handlers write 0 to 4, and assigning Value copies
    /// radioButton.Value into it instead.
    /// </summary>
    public int SelectedColumn { set; get; }

    /// <summary>
    /// Raised with null EventArgs, so handlers must take the column from the sender's
    /// SelectedColumn rather than from the arguments.
    /// </summary>
    internal event EventHandler MatrixSelectionChanged;

    public CtmHorizon5RadioButton()
    {
        InitializeComponent();
    }

    void HandlerBox0_PointerReleased(object sender, EventArgs e)
    {
        SelectedColumn = 0;

        MatrixSelectionChanged?.Invoke(this, null);
    }

    void HandlerBox1_PointerReleased(object sender, EventArgs e)
    {
        SelectedColumn = 1;

        MatrixSelectionChanged?.Invoke(this, null);
    }

    void HandlerBox2_PointerReleased(object sender, EventArgs e)
    {
        SelectedColumn = 2;

        MatrixSelectionChanged?.Invoke(this, null);
    }

    void HandlerBox3_PointerReleased(object sender, EventArgs e)
    {
        SelectedColumn = 3;

        MatrixSelectionChanged?.Invoke(this, null);
    }

    void HandlerBox4_PointerReleased(object sender, EventArgs e)
    {
        SelectedColumn = 4;

        MatrixSelectionChanged?.Invoke(this, null);
    }

    public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {
    }

    public void ActiveMatrixChanged()
    {
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
        }
    }

    public string Title { set => textFieldTitle.Text = value; }
    /// <summary>
    /// The assigned number itself is discarded; any assignment just re-reads radioButton.Value into
    /// SelectedColumn.
    /// </summary>
    public int Value { set => SelectionValueChanged(); }
    public Common.EAdjustmentParameters Id { set => radioButton.ReleaseId = (int)value; }
    public bool Enabled { set => radioButton.SetIsValid(value); }
    public bool HiddenLabels { set => textFieldTitle.IsVisible = !value; }


    /// <summary>
    /// Unlike the box handlers, this raises the event without changing SelectedColumn.
    /// </summary>
    void SelectionChanged(object sender, EventArgs evt)
    {
        MatrixSelectionChanged?.Invoke(this, null);
    }

    void SelectionValueChanged()
    {
        SelectedColumn = radioButton.Value;
    }

    public void HandleButtonActivatedPlus(object sender, EventArgs e)
    {
        Main_MAUI.ButtonActivatedPlus(radioButton);
        Main_MAUI.KeyAction = true;
        Main_MAUI.AnimatorSetup();
    }

    public void HandleButtonActivatedMinus(object sender, EventArgs e)
    {
        Main_MAUI.ButtonActivatedMinus(radioButton);
        Main_MAUI.KeyAction = true;
        Main_MAUI.AnimatorSetup();
    }
}
