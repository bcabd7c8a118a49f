/*
 * A MAUI scene delegate registered with the Objective-C runtime as SceneDelegate; both overrides
 * only forward to the base implementation, keeping MAUI's default connection and responder
 * handling.
 */
using Foundation;
using Microsoft.Maui;
using UIKit;

namespace LanveNor.Ui
{
    [Register ("SceneDelegate")]
    public class SceneDelegate : MauiUISceneDelegate {

        public override bool BecomeFirstResponder() {
            return base.BecomeFirstResponder ();
        }

        public override void WillConnect (UIScene scene, UISceneSession session, UISceneConnectionOptions connectionOptions)
        {
            base.WillConnect (scene, session, connectionOptions);
        }
    }
}
