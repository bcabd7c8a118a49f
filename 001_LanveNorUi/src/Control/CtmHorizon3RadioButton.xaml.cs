/*
 * Builds a three-option horizontal radio group whose background and label images switch with a
 * size setting and a mode setting. The size setter (`displaySize`) pushes the size into every
 * cell, swaps the images and repositions them from their measured sizes. The mode setter
 * (`displayType`) swaps only the first label and forwards the mode to the first cell. Pointer
 * releases on the transparent handler boxes check the matching radio button. `Value` changes the
 * selection from code and sets a flag so that `SelectionChanged` skips raising
 * `MatrixSelectionChanged` for that one change.
 */
using System;

namespace LanveNor.Ui.Control;

/// <summary>
/// A horizontal group of three radio buttons, typically used for mode selection.
/// </summary>
public partial class CtmHorizon3RadioButton : ContentView
{
    #region public member variables

    /// <summary>
    /// The tag for the mode to be displayed.
    /// </summary>
    public CtmHorizon3RadioButtonCell.Type m_displayType;

    #endregion

    #region public properties

    /// <summary>
    /// Gets or sets the name of the radio button group.
    /// </summary>
    /// <value>The name of the radio button group.</value>
    public string RadioGrougName
    {
        get => (string) GetValue(RadioGrougNameProperty);
        set => SetValue(RadioGrougNameProperty, value);
    }

    /// <summary>
    /// Backing store for `RadioGrougName`, created with a null default value.
    /// </summary>
    public static readonly BindableProperty RadioGrougNameProperty =
        BindableProperty.Create(nameof(RadioGrougName), typeof(string), typeof(CtmHorizon5RadioButton), default);

    /// <summary>
    /// Gets or sets the selected column.
    /// </summary>
    /// <value>An integer representing the selected column.</value>
    public int SelectedColumn
    {
        get => (int) GetValue(SelectedColumnProperty);
        set => SetValue(SelectedColumnProperty, value);
    }

    /// <summary>
    /// Backing store for the selected index that `Value` reads and writes.
    /// </summary>
    public static readonly BindableProperty SelectedColumnProperty =
        BindableProperty.Create(nameof(SelectedColumn), typeof(int), typeof(CtmHorizon3RadioButton));

    #endregion

    #region public events

    /// <summary>
    /// Occurs when the matrix selection changes.
    /// </summary>
    internal event EventHandler MatrixSelectionChanged;

    #endregion

    /// <summary>
    /// Cleared by the `Value` setter and set back to true by `SelectionChanged` after the next
    /// checked notification, so one code-driven selection raises no `MatrixSelectionChanged`.
    /// </summary>
    private bool bSendValue = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="CtmHorizon3RadioButton"/> class.
    /// </summary>
    public CtmHorizon3RadioButton()
    {
        InitializeComponent();

        // Mode used by `getLabelImage` until `displayType` is assigned.
        m_displayType = CtmHorizon3RadioButtonCell.Type.X3FMode;

        // Places the three handler boxes side by side, starting at the matrix's layout origin,
        // each as wide and tall as the cell it covers. With the matrix at (x, y) and cells 66
        // wide, the boxes start at x, x+66 and x+132. These bounds are computed once here from the
        // requested sizes at this point.
        Rect rect = AbsoluteLayout.GetLayoutBounds(((View) matrix));
        rect = new Rect(rect.X, rect.Y, matrix0.WidthRequest, matrix0.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox0, rect);

        rect = new Rect(rect.X + rect.Width, rect.Y, matrix1.WidthRequest, matrix1.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox1, rect);

        rect = new Rect(rect.X + rect.Width, rect.Y, matrix2.WidthRequest, matrix2.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox2, rect);


        // Releasing the pointer over a box selects the cell beneath it.
        handlerBox0.PointerReleased += HandlerBox0_PointerReleased;
        handlerBox1.PointerReleased += HandlerBox1_PointerReleased;
        handlerBox2.PointerReleased += HandlerBox2_PointerReleased;
    }

    private void HandlerBox0_PointerReleased(object sender, EventArgs e)
    {
        // Releases over a disabled cell are ignored, so a disabled option cannot be picked this
        // way.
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

    /// <summary>
    /// Gets or sets the display type.
    /// </summary>
    /// <value>The display type.</value>
    public CtmHorizon3RadioButtonCell.Type displayType
    {
        get => m_displayType;
        set
        {
            // Must be stored before `getLabelImage` runs, because that method reads
            // `m_displayType` to choose the mode label.
            m_displayType = value;
            // The control stores no size of its own, so it takes the current size from the first
            // cell.
            CtmHorizon3RadioButtonCell child = matrix.Children[0] as CtmHorizon3RadioButtonCell;
            imgX3F.Source = getLabelImage(child.displaySize, 0);

            // Image sizes come from the application delegate, which must be an `AppDelegate`. The
            // label is then placed one unit below the background.
            AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
            Size bkImageSize = appDelegate.GetResourceImageSize(imgBk.Source);
            Size x3fImageSize = appDelegate.GetResourceImageSize(imgX3F.Source);
            AbsLayout.SetLayoutBounds(imgX3F,
                new Rect(new Point(0, bkImageSize.Height + 1),
                    x3fImageSize));

            // Only the first cell receives the mode. The auto and custom labels do not depend on
            // it.
            UpdateType2Cell();
        }
    }

    /// <summary>
    /// Sets the size of the display by char. icon.
    /// </summary>
    /// <value>The size of the display.</value>
    public LanveNor.Ui.Common.ECharIconSize displaySize
    {
        // Write-only. All layout work for a new size happens in `UpdateSize`.
        set => UpdateSize(value);
    }

    /// <summary>
    /// Gets or sets the value of the radio button group.
    /// </summary>
    /// <value>The value of the radio button group.</value>
    public int Value
    {
        get => SelectedColumn;
        set
        {
            // Assigning the current value does nothing, so no selection is made and the flag stays
            // set.
            if (SelectedColumn != value)
            {
                SelectedColumn = value;
                // Cleared before `SelectCell`, so the checked notification that the selection
                // produces is not reported as a user change.
                this.bSendValue = false;
                matrix.SelectCell(value);
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CtmHorizon3RadioButton"/> is enabled.
    /// </summary>
    /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
    public bool Enabled
    {
        get => matrix.IsEnabled;
        set
        {
            // The matrix and every cell are switched together. The foreach casts each child, so a
            // child that is not a `CtmHorizon3RadioButtonCell` would throw `InvalidCastException`.
            matrix.IsEnabled = value;
            foreach (CtmHorizon3RadioButtonCell child in matrix.Children)
            {
                child.IsEnabled = value;
            }
        }
    }

    /// <summary>
    /// Handles selection change events.
    /// </summary>
    /// <param name="sender">An object reference to the sender who triggers the event.</param>
    /// <param name="evt">An EventArgs object that contains the event data.</param>
    void SelectionChanged(object sender, EventArgs evt)
    {
        // Senders that are not radio buttons are ignored.
        RadioButton rb = sender as RadioButton;
        if (rb == null) return;

        // The button that becomes unchecked in the same change is skipped, so one selection gives
        // at most one event.
        if (rb.IsChecked)
        {
            if (bSendValue)
            {
                if (MatrixSelectionChanged != null) MatrixSelectionChanged(this, null);
            }

            // Re-arms notification after the suppressed change, so later user selections are
            // reported again.
            bSendValue = true;
        }
    }

    void UpdateType2Cell()
    {
        // Only the first child's mode is set.
        if (matrix != null)
        {
            (matrix.Children[0] as CtmHorizon3RadioButtonCell).displayType = m_displayType;
        }
    }

    void UpdateSize(LanveNor.Ui.Common.ECharIconSize displaySize)
    {
        // Each cell gets the size first, so a later `displayType` change reads it back from the
        // first cell.
        foreach (CtmHorizon3RadioButtonCell child in matrix.Children)
        {
            (child as CtmHorizon3RadioButtonCell).displaySize = displaySize;
        }

        // The label at index 0 depends on `m_displayType`. Indexes 1 and 2 are the fixed auto and
        // custom labels.
        imgBk.Source = getBkImage(displaySize);
        imgX3F.Source = getLabelImage(displaySize, 0);
        imgAuto.Source = getLabelImage(displaySize, 1);
        imgCustom.Source = getLabelImage(displaySize, 2);

        AppDelegate appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
        Size bkImageSize = appDelegate.GetResourceImageSize(imgBk.Source);
        Size x3fImageSize = appDelegate.GetResourceImageSize(imgX3F.Source);
        Size autoImageSize = appDelegate.GetResourceImageSize(imgAuto.Source);
        Size customImageSize = appDelegate.GetResourceImageSize(imgCustom.Source);

        // Sets the matrix bounds for each size. `MID` sets each cell's requested width to 66 and
        // `LARGE` to 79. `NORMAL` leaves the requested widths as they are.
        switch (displaySize)
        {
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                AbsLayout.SetLayoutBounds(matrix, new Rect(-16, -1, 151 + 6, 21));

                break;
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID:
                AbsLayout.SetLayoutBounds(matrix, new Rect(-24, -2, 200, 21));
                this.matrix0.WidthRequest = 51 + 15;
                this.matrix1.WidthRequest = 51 + 15;
                this.matrix2.WidthRequest = 51 + 15;
                break;
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                AbsLayout.SetLayoutBounds(matrix, new Rect(-28, -7, 238, 34));
                this.matrix0.WidthRequest = 51 + 28;
                this.matrix1.WidthRequest = 51 + 28;
                this.matrix2.WidthRequest = 51 + 28;
                break;
        }

        // The background is anchored at the origin at its natural size. All three labels sit on
        // one row, one unit below it.
        AbsLayout.SetLayoutBounds(imgBk, new Rect(new Point(0, 0), bkImageSize));
        // The mode label is left-aligned with a one-unit inset.
        AbsLayout.SetLayoutBounds(imgX3F,
            new Rect(new Point(1, bkImageSize.Height + 1),
                x3fImageSize));
        // The auto label is centred within the background width minus two. With a background 151
        // wide and a label 40 wide, (151 − 2 − 40) / 2 = 54.5, which `Math.Round` rounds to even
        // as 54.
        AbsLayout.SetLayoutBounds(imgAuto, new Rect(
            new Point((float) Math.Round(((bkImageSize.Width - 2 - autoImageSize.Width) / 2)),
                bkImageSize.Height + 1), autoImageSize));
        // The custom label is right-aligned with a one-unit inset. With a background 151 wide and
        // a label 40 wide, it starts at x = 110.
        AbsLayout.SetLayoutBounds(imgCustom,
            new Rect(
                new Point(bkImageSize.Width - customImageSize.Width - 1,
                    bkImageSize.Height + 1), customImageSize));
    }

    /// <summary>
    /// Returns the background image file name for a size, or null for any size not listed.
    /// </summary>
    string getBkImage(LanveNor.Ui.Common.ECharIconSize displaySize)
    {
        string img = null;

        switch (displaySize)
        {
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
                img = "selecterbar_rv.png";
                break;
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID:
                img = "x125_selecterbar_rv.png";
                break;
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
                img = "x150_selecterbar_rv.png";
                break;
        }

        return img;
    }

    /// <summary>
    /// Selects a label file name from the size and the label index (`nTag`). Index 0 also depends
    /// on `m_displayType`. Any size, index or mode not listed leaves the result null.
    /// </summary>
    string getLabelImage(LanveNor.Ui.Common.ECharIconSize displaySize, int nTag)
    {
        string img = null;

        switch (displaySize)
        {
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL:
            {
                switch (nTag)
                {
                    // The mode label for index 0 is picked from the current `m_displayType`.
                    case 0:
                    {
                        switch (m_displayType)
                        {
                            case CtmHorizon3RadioButtonCell.Type.X3FMode:
                                img = "x3f_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.X3IMode:
                                img = "x3i_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.JPEGMode:
                                img = "jpeg_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode:
                                img = "dng_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.TIFFMode:
                                img = "tiff_str.png";
                                break;
                        }
                    }
                        break;
                    // Indexes 1 and 2 give the same label for every mode.
                    case 1:
                        img = "auto_str.png";
                        break;
                    case 2:
                        img = "cstm_str.png";
                        break;
                }
            }
                break;

            // Same table as `NORMAL`, using the `x125_`-prefixed file names.
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID:
            {
                switch (nTag)
                {
                    case 0:
                    {
                        switch (m_displayType)
                        {
                            case CtmHorizon3RadioButtonCell.Type.X3FMode:
                                img = "x125_x3f_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.X3IMode:
                                img = "x125_x3i_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.JPEGMode:
                                img = "x125_jpeg_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode:
                                img = "x125_dng_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.TIFFMode:
                                img = "x125_tiff_str.png";
                                break;
                        }
                    }
                        break;
                    case 1:
                        img = "x125_auto_str.png";
                        break;
                    case 2:
                        img = "x125_cstm_str.png";
                        break;
                }
            }
                break;

            // Same table again, using the `x150_`-prefixed file names.
            case LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE:
            {
                switch (nTag)
                {
                    case 0:
                    {
                        switch (m_displayType)
                        {
                            case CtmHorizon3RadioButtonCell.Type.X3FMode:
                                img = "x150_x3f_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.X3IMode:
                                img = "x150_x3i_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.JPEGMode:
                                img = "x150_jpeg_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode:
                                img = "x150_dng_str.png";
                                break;
                            case CtmHorizon3RadioButtonCell.Type.TIFFMode:
                                img = "x150_tiff_str.png";
                                break;
                        }
                    }
                        break;
                    case 1:
                        img = "x150_auto_str.png";
                        break;
                    case 2:
                        img = "x150_cstm_str.png";
                        break;
                }
            }
                break;
        }

        return img;
    }
}
