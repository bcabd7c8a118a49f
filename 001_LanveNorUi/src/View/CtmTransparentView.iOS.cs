/*
 * Content view whose background is built from 0-255 color components and whose opacity is set from
 * the alpha argument.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using UIKit;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Handlers;
using LanveNor.Ui.View;
using System.Runtime.CompilerServices;

namespace LanveNor.Ui.View;

public class CtmTransparentView : ContentView
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Initialize()
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public CtmTransparentView(float r, float g, float b, float fcgFloatAlpha)
    {
        const float White = 255.0f;
        // Dividing by 255 maps each component to the 0-1 range the float overload expects; for
        // example, 128 becomes about 0.502.
        this.BackgroundColor = Color.FromRgb(r/White, g/White, b/White);
        this.Opacity = fcgFloatAlpha;
    }
}
