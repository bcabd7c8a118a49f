/*
 * RadioButton cell with an icon, whose setters pass the image source, its visibility and an
 * arranged rectangle to iconImage. The constructor makes the background transparent and sends each
 * check-state change to Main_MAUI.ButtonStateChanged with the cell itself.
 */
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using System;

namespace LanveNor.Ui.Control;

public partial class CtmHorizon5RadioButtonCell : RadioButton
{
    public ImageSource IconImageSource { set => iconImage.Source = value; }
    public bool IconImageVisible { set => iconImage.IsVisible = value; }
    public Rect IconLayout { set => ((IView)iconImage).Arrange(value); }
    public bool Enabled { set => SetIsValid(value); }


    public CtmHorizon5RadioButtonCell()
    {
        CheckedChanged += OnChcekChanged;
        BackgroundColor = Colors.Transparent;
    }
    void OnChcekChanged(object sender, EventArgs evt)
    {

        Main_MAUI.ButtonStateChanged(this);
    }

}
