/*
 * Seven-column version of the radio row: a ContentView with a title field and one radioButton
 * child, where releasing the pointer on box N (0 to 6) stores N in SelectedColumn before raising
 * MatrixSelectionChanged with null arguments. A check change on the child raises the same event
 * without updating the column, and assigning Value refreshes SelectedColumn from
 * radioButton.Value. The plus and minus handlers hand radioButton to Main_MAUI, then set KeyAction
 * and call AnimatorSetup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Ui.Control;
using System;

namespace LanveNor.Ui.Control;

public partial class CtmHorizon7RadioButton : ContentView
{
    public string RadioGrougName { set; get; }
    /// <summary>
    /// Column index 0 to 6 from the box handlers, or radioButton.Value after Value is assigned.
    /// </summary>
    public int SelectedColumn { set; get; }
    /// <summary>
    /// Subscribers get null EventArgs and read SelectedColumn from the sender.
    /// </summary>
    internal event EventHandler MatrixSelectionChanged;

    public CtmHorizon7RadioButton()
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

    void HandlerBox5_PointerReleased(object sender, EventArgs e)
    {
        SelectedColumn = 5;

        MatrixSelectionChanged?.Invoke(this, null);
    }

    void HandlerBox6_PointerReleased(object sender, EventArgs e)
    {
        SelectedColumn = 6;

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
    /// Only triggers a refresh from radioButton.Value; the number passed to the setter is not kept.
    /// </summary>
    public int Value
    {
        set
        {
            SelectionValueChanged();
        }
    }
    /// <summary>
    /// Accepts any text and drops it, so no tooltip is shown.
    /// </summary>
    public string ToolTip
    {
        set { }
    }

    public EAdjustmentParameters Id { set => radioButton.ReleaseId = (int)value; }
    public bool Enabled { set => radioButton.SetIsValid(value); }
    public bool HiddenLabels { set => textFieldTitle.IsVisible = !value; }

    /// <summary>
    /// Fires on the child's check change and leaves SelectedColumn as it was.
    /// </summary>
    void SelectionChanged(object sender, CheckedChangedEventArgs evt)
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
