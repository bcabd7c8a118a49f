/*
 * A dialog panel with a dark background. Its content is an absolute layout with a tag image strip
 * across the top, full width and 26 units tall. Derived panels add their views to AbsLayout, and
 * StringLocalize later passes that layout's native subviews to a resource-text helper.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.ApplicationModel;

using UIKit;

using Control = LanveNor.Ui.Control;

namespace LanveNor.Ui
{
    public class CtmDialogPanelBase : ContentView
    {
        /// <summary>
        /// Registered under the name "AbsLayout". The CLR wrapper below reads and writes through
        /// this property, so bindings and direct access see the same layout.
        /// </summary>
        static public readonly BindableProperty AbsLyoutProperty = BindableProperty
            .Create("AbsLayout", typeof(AbsoluteLayout), typeof(CtmDialogPanelBase));
        public AbsoluteLayout AbsLayout {
            get
            {
                return (AbsoluteLayout)base.GetValue(AbsLyoutProperty);
            }

            set
            {
                base.SetValue(AbsLyoutProperty, value);
            }
        }

        // Constructor:
        public CtmDialogPanelBase()
        {
            // The layout is created and set as Content before any child is added, so every view
            // added later through AbsLayout ends up inside the panel.
            AbsLayout = new AbsoluteLayout();
            base.Content = AbsLayout;

            Image oImgTag = new Image();
            oImgTag.Source = ImageSource.FromFile("universal_dialog_tag.png");
            oImgTag.Aspect = Aspect.Fill;
            // Only the width is proportional, so a width of 1 means the full panel width. X, y and
            // the height of 26 stay absolute.
            AbsLayout.SetLayoutBounds(oImgTag, new Rect(0, 0, 1, 26));
            AbsLayout.SetLayoutFlags(oImgTag, AbsoluteLayoutFlags.WidthProportional);
            AbsLayout.Add(oImgTag);

            float fR = (float)0.17254902;
            float fG = (float)0.17254902;
            float fB = (float)0.17254902;
            base.BackgroundColor = Color.FromRgba(fR, fG, fB, 1);
        }

        public void StringLocalize()
        {
            // Needs AbsLayout to already have a platform handler. If the platform view is not a
            // UIView, the cast yields null and null is passed on as the subview list.
            UIView uiView = AbsLayout.Handler.PlatformView as UIView;

            Control.NSUtility.SetupResourceTxt(uiView?.Subviews);
        }

    }
}
