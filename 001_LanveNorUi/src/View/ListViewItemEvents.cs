/*
 * Carries the data passed with list view events: cache errors, item clicks, hovers, layout,
 * thumbnail caching and caching results, and collection changes. Each class takes its values in
 * the constructor. All but LayoutEventArgs expose them through properties with private setters, so
 * handlers can read but not replace them.
 */
using System;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;

using LanveNor.Common;
using LanveNor.Ui.Common;

using UIKit;

using System.Drawing;

using ImageProcessingManager_MAUI;

namespace LanveNor.Ui.View
{
    //----------------------------------------------------------------------------
    public class CacheErrorEventArgs
    {
        public CtmListViewItem Item { get; private set; }
        public Exception Error { get; private set; }
        /// <summary>
        /// The cache thread passed along with the failing item and its exception.
        /// </summary>
        public CacheThread CacheThread { get; private set; }

        public CacheErrorEventArgs(CtmListViewItem item, Exception error, CacheThread cacheThread)
        {
            this.Item = item;
            this.Error = error;
            this.CacheThread = cacheThread;
        }
    }

    //----------------------------------------------------------------------------
    public class ItemClickEventArgs
    {
        public CtmListViewItem Item { get; private set; }
        public CoreGraphics.CGPoint Location { get; private set; }
        /// <summary>
        /// X and Y are read through Location and have no storage of their own.
        /// </summary>
        public NFloat X { get { return this.Location.X; } }
        public NFloat Y { get { return this.Location.Y; } }
        public UIEventType Buttons { get; private set; }

        public ItemClickEventArgs(CtmListViewItem item, CoreGraphics.CGPoint location, UIEventType buttons)
        {
            this.Item = item;
            this.Location = location;
            this.Buttons = buttons;
        }
    }

    //----------------------------------------------------------------------------
    public class ItemEventArgs
    {
        public CtmListViewItem Item { get; private set; }

        public ItemEventArgs(CtmListViewItem item)
        {
            this.Item = item;
        }
    }

    //----------------------------------------------------------------------------
    public class ItemHoverEventArgs
    {
        public CtmListViewItem PreviousItem { get; private set; }
        /// <summary>
        /// The constructor takes the current item first and the previous one second, the reverse of
        /// the property order.
        /// </summary>
        public CtmListViewItem Item { get; private set; }

        public ItemHoverEventArgs(CtmListViewItem item, CtmListViewItem previousItem)
        {
            this.Item = item;
            this.PreviousItem = previousItem;
        }
    }

    //----------------------------------------------------------------------------
    public class LayoutEventArgs
    {
        /// <summary>
        /// Settable, unlike the properties of the other argument classes.
        /// </summary>
        public CGRect ItemAreaBounds { get; set; }

        public LayoutEventArgs(CGRect itemAreaBounds)
        {
            this.ItemAreaBounds = itemAreaBounds;
        }
    }

    //----------------------------------------------------------------------------
    public class ThumbnailCachingEventArgs
    {
        public CtmListViewItem Item { get; private set; }
        /// <summary>
        /// Thumbnail size passed with the item when caching is reported.
        /// </summary>
        public CGSize Size { get; private set; }

        public ThumbnailCachingEventArgs(CtmListViewItem item, CGSize size)
        {
            this.Item = item;
            this.Size = size;
        }
    }

    //----------------------------------------------------------------------------
    public class ThumbnailCachedEventArgs
    {
        public CtmListViewItem Item { get; private set; }
        public SkiaSharp.SKImage Thumbnail { get; private set; }
        public CGSize Size { get; private set; }

        /// <summary>
        /// Set from the thumbnailImage constructor argument.
        /// </summary>
        public bool IsThumbnail { get; private set; }

        public ThumbnailCachedEventArgs(CtmListViewItem item, SkiaSharp.SKImage thumbnail, CGSize size, bool thumbnailImage)
        {
            this.Item = item;
            this.Thumbnail = thumbnail;
            this.Size = size;
            this.IsThumbnail = thumbnailImage;
        }
    }

    //----------------------------------------------------------------------------
    public class ItemCollectionChangedEventArgs
    {
        public System.ComponentModel.CollectionChangeAction Action { get; private set; }

        public ItemCollectionChangedEventArgs(System.ComponentModel.CollectionChangeAction action, CtmListViewItem item)
        {
        }
    }
}
