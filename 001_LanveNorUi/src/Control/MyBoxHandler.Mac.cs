/*
 * Connects the MyBox virtual view to a native MyView. CreatePlatformView gives the native view a
 * back-reference to the virtual view, ConnectHandler adds a hover recognizer that calls the view's
 * hovering: selector, and DisconnectHandler clears the back-reference. The mappers add nothing
 * beyond the standard view mappings.
 */
using CoreGraphics;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Handlers;
using UIKit;
using Foundation;
using ObjCRuntime;
using LanveNor.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class MyBoxHandler : ViewHandler<IMyBox, MyView>
    {
        UIPointerInteraction interPointer;

        public MyBoxHandler() : base(Mapper, CommandMapper)
        {
        }
        public override void SetVirtualView(Microsoft.Maui.IView view)
        {
            base.SetVirtualView(view);
        }

        protected override MyView CreatePlatformView()
        {
            MyView myView = new MyView()
            {
                myBox = VirtualView,
            };
            return myView;
        }
        protected override void ConnectHandler(MyView platformView)
        {
            // Perform any control setup here
            base.ConnectHandler(platformView);

            // The platform view itself is the target, so it has to respond to hovering:.
            UIHoverGestureRecognizer hover = new UIHoverGestureRecognizer(platformView, new Selector("hovering:"));
            platformView.AddGestureRecognizer(hover);
        }
        protected override void DisconnectHandler(MyView platformView)
        {
            if (interPointer != null)
            {
                interPointer.Dispose();
            }
            // Clearing the back-reference before the base disconnect stops the native view from
            // reaching the virtual view after detachment.
            platformView.myBox = null;
            base.DisconnectHandler(platformView);
        }

        public static IPropertyMapper<IMyBox, MyBoxHandler> Mapper = new PropertyMapper<IMyBox, MyBoxHandler>(ViewMapper)
        {
           
        };

        public static CommandMapper<IMyBox, MyBoxHandler> CommandMapper = new(ViewCommandMapper)
        {
           
        };
    }
}
