/*
 * A UIWindowScene subclass exposed to the Objective-C runtime under the name MyScene, carrying a
 * public MAUI Page field.
 */
using Microsoft.Maui.Controls;
using UIKit;
using Foundation;

namespace LanveNor.Ui
{
    [Register("MyScene")]
    public class MyScene : UIWindowScene
    {
        public Page Page;
        public MyScene(UISceneSession session, UISceneConnectionOptions connectionOptions) : base(session, connectionOptions)
        {
        }

        protected internal MyScene(ObjCRuntime.NativeHandle handle) : base(handle)
        {
        }

        /// <summary>
        /// Returning true lets this scene take first-responder status; the BecomeFirstResponder and
        /// TouchesBegan overrides only forward to UIKit's behaviour.
        /// </summary>
        public override bool CanBecomeFirstResponder
        {
            get
            {
                return true;
            }
        }

        public override bool BecomeFirstResponder()
        {
            return base.BecomeFirstResponder();
        }

        public override void TouchesBegan(NSSet touches, UIEvent evt)
        {
            base.TouchesBegan(touches, evt);
        }
    }
}
