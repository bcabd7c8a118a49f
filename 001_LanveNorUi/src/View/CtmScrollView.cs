/*
 * MAUI ScrollView that adds a caller-supplied UIKit view to the native iOS scroll view once a
 * handler is attached. The view is added only in the HandlerChanged callback, so contentView must
 * be set before the handler attaches. bHandler records that the callback has run.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Layouts;
using LanveNor.Ui.View;
using System;
using UIKit;

namespace LanveNor.Ui.View
{
    public class CtmScrollView : ScrollView
    {
        public UIView contentView;          // view placed inside the native scroll view

        public bool bHandler;               // handler initialzed

        public CtmScrollView()
        {
            Init();
        }

        private void Init()
        {
            this.HandlerChanged += OnHandlerChanged;
            bHandler = false;
        }

        private void OnHandlerChanged(object sender, EventArgs e)
        {
            UIScrollView scrollViewUI = (sender as ScrollView)?.Handler?.PlatformView as UIScrollView;
         
            // Add the content view to the iOS scrolling view
            if (contentView != null && scrollViewUI != null)
            {
                UIView[] views = scrollViewUI.Subviews;
                // When the native scroll view has no subviews, contentView is not added, but
                // bHandler still becomes true.
                if (views.Length > 0)
                {
                    views[0].AddSubview(contentView);
                }
            }

            bHandler = true;
        }

    }
}
