/*
 * Label subclass whose ToolTip setter discards its text, and whose OnHandlerChanged is wired to
 * both HandlerChanged and Loaded but has an empty body.
 */
using Microsoft.Maui.Controls;
using System;

namespace LanveNor.Ui.Control;

public class CtmLabel : Label
{
    public string ToolTip
    {
        set
        {
        }
    }

    public CtmLabel()
    {
        HandlerChanged += OnHandlerChanged;
        Loaded += OnHandlerChanged;
    }

    public void OnHandlerChanged(object sender, EventArgs evt)
    {
    }

    public void OnSizeChanged(object sender, EventArgs evt)
    {
    }
}
