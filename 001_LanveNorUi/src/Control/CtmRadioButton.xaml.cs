/*
 * RadioButton subclass whose setters copy the images, title, text colour and font into baseImage,
 * iconImage and labelText, while Enabled goes through SetIsValid. Each check-state change calls
 * SetString, which has an empty body.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace LanveNor.Ui.Control;

public partial class CtmRadioButton : RadioButton
{
    public ImageSource BaseImageSource { set => baseImage.Source = value; }
    public ImageSource IconImageSource { set => iconImage.Source = value; }
    public bool IconImageVisible { set => iconImage.IsVisible = value; }
    public string Title { set => labelText.Text = value; }
    public Color StringColor { set => labelText.TextColor = value; }
    public Microsoft.Maui.Font StringFont { set => labelText.Font = value; }
    public bool Enabled { set => SetIsValid(value); }


    public CtmRadioButton()
    {
        CheckedChanged += OnChcekChanged;
    }
    void OnChcekChanged(object sender, EventArgs evt)
    {
        SetString();
    }

    private void SetString()
    {
    }
}
