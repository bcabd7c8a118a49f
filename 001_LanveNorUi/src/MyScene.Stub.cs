/*
 * UIWindowScene subclass that is registered with the Objective-C runtime and overrides
 * TouchesBegan to receive touch events in the scene.
 */
using Common_MAUI;
using Foundation;
using UIKit;
using XamlColors = Microsoft.Maui.Graphics.Colors;
using XamlRectangle = Microsoft.Maui.Graphics.Rect;

using LanveNor.Ui.Forms;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using Microsoft.Maui.Graphics;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace LanveNor.Ui
{
    /// <summary>
    /// Register exposes the class to the native runtime under the name MyScene, so native
    /// configuration can refer to it by that name.
    /// </summary>
    [Register("MyScene")]
    public class MyScene : UIWindowScene
    {
        public override void TouchesBegan(NSSet touches, UIEvent evt)
        {

        }
    }
}
