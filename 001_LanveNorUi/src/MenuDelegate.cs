/*
 * Lets an IMenuDelegate follow an NSMenu: opening and closing are forwarded to the object given to
 * the constructor, while highlight changes are ignored.
 */
using AppKit;
using Foundation;

namespace LanveNor.Ui
{
    public class MenuDelegate : NSMenuDelegate
    {
        internal IMenuDelegate m_delegate;
        public MenuDelegate(IMenuDelegate parent)
        {
            m_delegate = parent;
        }

        public override void MenuWillHighlightItem(NSMenu menu, NSMenuItem item)
        {
        }

        public override void MenuWillOpen(NSMenu menu)
        {
            m_delegate.MenuWillOpen(menu);
        }

        public override void MenuDidClose(NSMenu menu)
        {
            m_delegate.MenuDidClose(menu);
        }       
    }
}
