/*
 * Content view that, when constructed, subscribes to its own SizeChanged and HandlerChanged
 * events, each routed to a handler method in this class.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using UIKit;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Handlers;
using LanveNor.Controllers;
using System.Runtime.CompilerServices;
using LanveNor.Ui.View;

namespace LanveNor.Ui.View;

public class CtmSplitView : ContentView
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CtmSplitView()
    {
        // SizeChanged fires after each layout pass that changes the view's size, and
        // HandlerChanged fires when MAUI attaches or replaces the platform handler.
        this.SizeChanged += OnSizeChanged;
        this.HandlerChanged += OnHandlerChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnSizeChanged(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnHandlerChanged(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void HandleSplitterMove(object sender, double pos)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Insert(int index, IView child)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Remove(IView child)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void CalculateSubviews()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void CalculateBarMinMax()
    {
    }
}
