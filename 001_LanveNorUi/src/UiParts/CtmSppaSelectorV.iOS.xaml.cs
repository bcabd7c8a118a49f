/*
 * Vertical three-row selector in which handler boxes receive pointer releases and SelectCell
 * reflects the choice in the group's radio buttons. Each pointer handler and
 * HandleSelectionChanged select a row and then raise ValueChanged. SelectedIndex and SelectedRow
 * select without raising it. SelectCell changes nothing while the group is not checking, because
 * no row flags are set outside the radio-button pass.
 */
using LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts;

[Microsoft.Maui.Controls.Xaml.XamlFilePath("UiParts/SPPASelector/CtmSppaSelectorV.xaml")]
public partial class CtmSppaSelectorV : CtmSppaSelectorBase
{
    #region interface
    #region Properties
    public string RadioGrougName { set => matrix.GroupName = value; }
    #endregion // #region Properties

    #region User Event
    /// <summary>
    /// Forwards to SelectedIndex, so only rows 0 to 2 have an effect.
    /// </summary>
    public int SelectedRow { set => SelectedIndex = value; }
    #endregion

    #region Event Handler
    internal event EventHandler? ValueChanged;
    #endregion // #region Event Handler

    #endregion


    public CtmSppaSelectorV()
    {
        InitializeComponent();
    }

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
    /// Enables the handler boxes that take the pointer input, not the rows themselves.
    /// </summary>
    public override bool Enabled
    {
        set
        {
            handlerBox0.Enabled = value;
            handlerBox1.Enabled = value;
            handlerBox2.Enabled = value;
        }
    }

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

    #region Implement
    protected override void updateSize()
    {
        // no need to update in MAUI
    }
    /// <summary>
    /// For each of the three positions, the matching cell's first RadioButton gets the selection
    /// background and is checked; the others become transparent and unchecked. Missing cells or
    /// buttons are skipped.
    /// </summary>
    void SelectCell(int nIndex)
    {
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
    #endregion


    #region Event handlers
    /// <summary>
    /// A pointer release always counts as a user selection, so ValueChanged follows SelectCell.
    /// </summary>
    void HandlerBox0_PointerReleased(object? sender, EventArgs e)
    {
        SelectCell(0);

        ValueChanged?.Invoke(this, EventArgs.Empty);

    }
    void HandlerBox1_PointerReleased(object? sender, EventArgs e)
    {
        SelectCell(1);

        ValueChanged?.Invoke(this, EventArgs.Empty);

    }
    void HandlerBox2_PointerReleased(object? sender, EventArgs e)
    {
        SelectCell(2);

        ValueChanged?.Invoke(this, EventArgs.Empty);

    }

    /// <summary>
    /// ValueChanged fires even when the sender matches none of the boxes.
    /// </summary>
    void HandleSelectionChanged(object? sender, EventArgs evt)
    {
        var cell0 = handlerBox0;
        var cell1 = handlerBox1;
        var cell2 = handlerBox2;

        if (sender == cell0) SelectCell(0);
        else if (sender == cell1) SelectCell(1);
        else if (sender == cell2) SelectCell(2);

        ValueChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Generated
    /// <summary>
    /// Each row holds three cells with a margin of 1, and the rows go into matrix. The styles are
    /// read with the ResourceDictionary indexer, which throws if a key is absent. matrix and imgG3
    /// are added after the handler boxes, so in the default order they draw above them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("handlerBox0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix0")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("imgG1")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("handlerBox2")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("handlerBox1")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix2")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix1")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("imgG2")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("matrix")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("imgG3")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("AbsLayout")]
    [global::System.Diagnostics.CodeAnalysis.MemberNotNull("this")]
    private void InitializeComponent()
    {
        if (_InitComplete)
            return;

        _InitComplete = true;
        var view = this;

        handlerBox0 = new CtmCellHandler() { Padding = 2 };

        imgG1 = new()
        {
            Style = (global::Microsoft.Maui.Controls.Style)view.Resources["ct_dialer_selector_row_selected_bottom"],
        };

        handlerBox2 = new CtmCellHandler() { Padding = 2 };

        handlerBox1 = new CtmCellHandler() { Padding = 2 };

        matrix2 = new()
        {
            new() { Margin = 1 },
            new() { Margin = 1 },
            new() { Margin = 1 },
        };

        imgG2 = new()
        {
            Style = (global::Microsoft.Maui.Controls.Style)view.Resources["ct_dialer_selector_row_selected_middle"],
        };

        matrix0 = new()
        {
            new() { Margin = 1 },
            new() { Margin = 1 },
            new() { Margin = 1 },
        };

        matrix1 = new()
        {
            new() { Margin = 1 },
            new() { Margin = 1 },
            new() { Margin = 1 },
        };

        matrix = new()
        {
            matrix0,
            matrix1,
            matrix2
        };

        imgG3 = new()
        {
            Style = (global::Microsoft.Maui.Controls.Style)view.Resources["ct_dialer_selector_row_selected_top"],
        };

        AbsLayout = new();
        var layout = AbsLayout;

        AbsLayout.Children.Add(handlerBox0);
        AbsLayout.Children.Add(imgG1);
        AbsLayout.Children.Add(handlerBox2);
        AbsLayout.Children.Add(handlerBox1);
        AbsLayout.Children.Add(imgG2);
        AbsLayout.Children.Add(matrix);
        AbsLayout.Children.Add(imgG3);

        view.Content = layout;
    }
    #endregion
}
