/*
 * Nests a CtmListViewRenderer inside a UIView subclass, with a private DrawItemParams struct whose
 * constructor takes an item, its state and bounds but keeps none of them.
 */
using Microsoft.Maui.Controls;
using UIKit;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Handlers;
using System.Runtime.CompilerServices;
using LanveNor.Ui.View;
using LanveNor.Ui.Controllers;
using CoreGraphics;
using Foundation;

namespace LanveNor.Ui.View;

public class CtmListView : UIView
{
    public class CtmListViewRenderer : NSObject
    {
        struct DrawItemParams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DrawItemParams(CtmListViewItem item, ItemState state, CGRect bounds)
            {

            }
        }
    }
}
