/*
 * Horizontal three-cell selector. SelectedIndex, SelectedColumn and HandleSelectionChanged all end
 * in SelectCell, which sets the Selected flag of one cell and, while the group is checking,
 * mirrors the choice into each cell's first RadioButton. Only HandleSelectionChanged raises
 * ValueChanged, so setting a selection through the properties raises no event.
 */
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts;

[Microsoft.Maui.Controls.Xaml.XamlFilePath("UiParts/SPPASelector/CtmSppaSelectorH.xaml")]
public partial class CtmSppaSelectorH : CtmSppaSelectorBase
{
    #region interface
    #region Properties
    public string RadioGrougName { set => matrix.GroupName = value; }
    #endregion // #region Properties

    #region User Event
    /// <summary>
    /// Only a cell found at that index is marked. The SelectedIndex assignment that follows clears
    /// the others, and only 0 to 2 reach SelectCell.
    /// </summary>
    public int SelectedColumn
    {
        set
        {
            if (this.matrix[value] is CtmSPPASelectorCell selectorCell)
            {
                selectorCell.Selected = true;
                SelectedIndex = value;
            }
        }
    }
    #endregion

    #region Event Handler
    internal event EventHandler? ValueChanged;

    #endregion // #region Event Handler
    #endregion

    // constructor CtmSppaSelectorH
    public CtmSppaSelectorH()
    {
        InitializeComponent();
        Initialize();
    }
    #region Initialize
    void Initialize()
    {

    }
    #endregion// #region Initialize

    #region Get | Set Method
    public override bool Hidden
    {
        set
        {
            var result = !value;

            if (result != IsVisible)
                this.IsVisible = result;
        }
    }

    /// <summary>
    /// Sets the three cells directly; the base setter that records into values is not called.
    /// </summary>
    public override bool Enabled
    {
        set
        {
            matrix0.Enabled = value;
            matrix1.Enabled = value;
            matrix2.Enabled = value;
        }
    }

    /// <summary>
    /// Values other than 0, 1 and 2 are ignored and leave the selection as it was.
    /// </summary>
    public override int SelectedIndex
    {
        set
        {
            switch (value)
            {
                case 0: SelectCell(0); break;
                case 1: SelectCell(1); break;
                case 2: SelectCell(2); break;
            }
        }
    }
    #endregion // #region Get/Set Method

    #region Event handlers
    /// <summary>
    /// An index outside 0..2 clears all three Selected flags. The radio-button pass runs only while
    /// matrix.IsChecking is true. It gives the chosen cell's first RadioButton the selection
    /// background and checks it, resets the others to transparent and unchecked, and skips missing
    /// cells or buttons.
    /// </summary>
    void SelectCell(int nIndex)
    {
        matrix0.Selected = (nIndex == 0);
        matrix1.Selected = (nIndex == 1);
        matrix2.Selected = (nIndex == 2);

        if (matrix.IsChecking)
        {
            for (int i = 0; i < 3; i++)
            {

                if (matrix is RadioButtonGroup rbg)
                {
                    var c = rbg.GetSelectableItemsLayoutChildAt(i) as CtmSPPASelectorCell;
                    if (c == null) continue;
                    var radioButton = c.Children.OfType<RadioButton>().FirstOrDefault();
                    if (radioButton == null) continue;
                    radioButton.BackgroundColor = i != nIndex ? Colors.Transparent : CtmResource.CtmResource_Dep.DefItemSelBackColor;
                    radioButton.IsChecked = i == nIndex;
                }
            }
        }
    }
    /// <summary>
    /// ValueChanged fires even when the sender is none of the three cells.
    /// </summary>
    void HandleSelectionChanged(object? sender, EventArgs evt)
    {
        var cell0 = matrix0;
        var cell1 = matrix1;
        var cell2 = matrix2;

        if (sender == cell0) SelectCell(0);
        else if (sender == cell1) SelectCell(1);
        else if (sender == cell2) SelectCell(2);

        ValueChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion // #region Event handlers

    #region Generated
    /// <summary>
    /// Builds the three cells inside matrix and puts matrix in AbsLayout, which becomes Content.
    /// The _InitComplete guard makes repeated calls return early.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix2")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix1")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("this")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("AbsLayout")]
    private void InitializeComponent()
    {
        if (_InitComplete)
            return;

        _InitComplete = true;
        var view = this;

        matrix0 = new();
        matrix1 = new();
        matrix2 = new();

        matrix = new()
        {
            matrix0,
            matrix1,
            matrix2
        };

        AbsLayout = new();
        AbsLayout.Children.Add(matrix);

        view.Content = AbsLayout;
    }
    #endregion
}
