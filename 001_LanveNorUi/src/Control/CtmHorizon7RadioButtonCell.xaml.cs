/*
 * RadioButton cell whose setters feed iconImage (source, visibility, and Bounds for layout), and
 * whose constructor makes the background transparent and sends each check-state change to
 * Main_MAUI.ButtonStateChanged with the cell itself. ToolTip accepts text and ignores it.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace LanveNor.Ui.Control;

public partial class CtmHorizon7RadioButtonCell : RadioButton
{
    public ImageSource IconImageSource { set => iconImage.Source = value; }
    public bool IconImageVisible { set => iconImage.IsVisible = value; }
    public Rect IconLayout { set => iconImage.Bounds = value; }
    public string ToolTip { set { } }
    public bool Enabled { set => SetIsValid(value); }


    public CtmHorizon7RadioButtonCell()
    {
        CheckedChanged += OnChcekChanged;
        BackgroundColor = Colors.Transparent;
    }

    void OnChcekChanged(object sender, EventArgs evt)
    {
        Main_MAUI.ButtonStateChanged(this);
    }

}
