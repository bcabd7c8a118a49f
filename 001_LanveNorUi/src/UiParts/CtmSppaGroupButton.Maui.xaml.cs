/*
 * Holds four selector cells in one container. SelectCell selects exactly the cell at idx, updates
 * every cell, and raises ValueChanged. SelectionChanged maps a sender to index 0, 1 or 2 by
 * reference; the fourth cell, or any other sender, changes nothing.
 */
namespace LanveNor.Ui.UiParts;

[Microsoft.Maui.Controls.Xaml.XamlFilePath("UiParts/SPPASelector/CtmSppaGroupButton.xaml")]
public partial class CtmSppaGroupButton : ContentView
{
    #region S1C_PhotoPro
    /// <summary>
    /// A valid index only turns that cell on: the other cells keep their state and no event fires.
    /// An index outside 0..Count-1 clears every cell, e.g. -1 deselects all.
    /// </summary>
    public int SelectedIndex
    {
        set
        {
            if (0 <= value && value < this.matrix.Children.Count)
            {
                var cell = (CtmSPPASelectorCell)(this.matrix.Children[value]);
                cell.Selected = true;

            }
            else
            {
                foreach (CtmSPPASelectorCell cell in this.matrix)
                {
                    cell.Selected = false;
                }
            }
        }
    }
    #endregion

    #region
    internal event EventHandler? ValueChanged;
    #endregion

    public CtmSppaGroupButton()
    {
        InitializeComponent();
    }

    void Initialize()
    {

    }

    public bool Enabled
    {
        set
        {
            foreach (CtmSPPASelectorCell cell in matrix)
            {
                cell.Enabled = value;
            }
        }
    }

    #region action
    /// <summary>
    /// An idx outside the range deselects all cells and still raises ValueChanged.
    /// </summary>
    public void SelectCell(int idx)
    {
        for (int i = 0; i < this.matrix.Children.Count; i++)
        {
            CtmSPPASelectorCell cell = (CtmSPPASelectorCell)(this.matrix.Children[i]);
            cell.Selected = (i == idx);
        }
        this.ValueChanged?.Invoke(this, EventArgs.Empty);
    }
    public void SelectionChanged(object? sender, EventArgs evt)
    {
        var cell0 = ((CtmSPPASelectorCell)this.matrix[0]);
        var cell1 = ((CtmSPPASelectorCell)this.matrix[1]);
        var cell2 = ((CtmSPPASelectorCell)this.matrix[2]);

        if (sender == cell0) SelectCell(0);
        else if (sender == cell1) SelectCell(1);
        else if (sender == cell2) SelectCell(2);
    }
    #endregion// #region Event handlers

    #region Generated
    /// <summary>
    /// The body runs once because of _InitComplete. The order of Children.Add makes child i
    /// correspond to matrix0..matrix3, which SelectedIndex and SelectCell rely on.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix3")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix2")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix1")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("this")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix")]
    private void InitializeComponent()
    {
        if (_InitComplete)
            return;

        _InitComplete = true;
        var view = this;
        matrix0 = new();
        matrix1 = new();
        matrix2 = new();
        matrix3 = new();
        matrix = new();
        matrix.Children.Add(matrix0);
        matrix.Children.Add(matrix1);
        matrix.Children.Add(matrix2);
        matrix.Children.Add(matrix3);
        view.Content = matrix;
    }
    #endregion
}
