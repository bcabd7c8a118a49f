/*
 * Passes UIKit scene lifecycle callbacks to the window delegate given at construction. The scene
 * becoming active is reported as the window becoming key, disconnection as the window closing with
 * a null sender, and close queries are forwarded with their answer returned unchanged.
 */
using Drawing = System.Drawing;

using LanveNor.Common;
using LanveNor.ImageEdit;
using LanveNor.Manager;
using LanveNor.Ui;
using LanveNor.Ui.Control;
using LanveNor.Ui.Control.FireSkia;
using LanveNor.Ui.Forms;

using Foundation;
using UIKit;
using ObjCRuntime;
using CoreGraphics;

namespace LanveNor.Ui.Forms
{
    internal class MainWindowDelegate : UISceneDelegate, IWindowClosingDelegate
    {
        internal IWindowDelegate m_delegate;
        public MainWindowDelegate(IWindowDelegate target)
        {
            m_delegate = target;
        }

        public override void DidBecomeActive(UIKit.UIScene scene)
        {
            m_delegate.WindowDidBecomeKey();
        }

        public override void DidDisconnect(UIKit.UIScene scene)
        {
            m_delegate.WindowWillClose(null);
        }

        public Boolean WindowShouldClose(NSObject sender)
        {
            return m_delegate.WindowShouldClose(sender);
        }
    }
}
