/*
 * Scroll view that subscribes to its own HandlerChanged event when it is constructed.
 */
using System;
using Microsoft.Maui.Controls;
using UIKit;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Handlers;
using System.Runtime.CompilerServices;
using LanveNor.Ui.View;

namespace LanveNor.Ui.View;

public class CtmScrollView : ScrollView
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CtmScrollView()
    {
        Init();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Init()
    {
        // HandlerChanged is raised when MAUI attaches or replaces the platform handler, so
        // OnHandlerChanged runs once a native view exists.
        this.HandlerChanged += OnHandlerChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnHandlerChanged(object sender, EventArgs e)
    {
    }
}
