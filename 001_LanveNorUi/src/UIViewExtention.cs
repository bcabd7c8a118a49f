/*
 * Adds a FirstResponder extension that searches a view tree depth-first. It returns the view
 * itself if that view is first responder, otherwise the first match among its subviews in order,
 * or null when none is found.
 */
using Foundation;
using UIKit;

namespace LanveNor.Ui
{
    public static class UIViewExtention
    {
        public static UIView FirstResponder(this UIView view)
        {
            UIView firstresponder = null;

            if (view.IsFirstResponder)
            {
                firstresponder = view;
            }
            else
            {
                foreach (var v in view.Subviews)
                {
                    firstresponder = v.FirstResponder();
                    if (firstresponder != null)
                    {
                        break;
                    }
                }
            }

            return firstresponder;
        }
    }
}
