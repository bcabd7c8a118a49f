/*
 * Shows image items as a scrollable grid or a single horizontal row in a tiled-layer UIKit view,
 * and turns taps, hovers, drags and arrow keys into selection changes and events.
 * CtmListViewItemCollection keeps each item's stored index and a Guid lookup in step with its
 * list. The selected-item collection stores nothing and scans the Selected and Enabled flags on
 * every call. Input goes to CtmListViewNavigationManager, which calls HitTest to find the item
 * under a point and applies the selection rules on release. Refresh sizes the view to the last
 * item's bounds and invalidates it. Draw has CtmListViewRenderer paint each item, and the renderer
 * stores the rating, label and checkbox rectangles that later hit tests read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Linq;

using Foundation;
using CoreGraphics;
using UIKit;

using Microsoft.Maui.Controls;

using SkiaSharp;

using CoreAnimation;
using CoreImage;
using SkiaSharp.Views.iOS;

using Tasks = System.Threading.Tasks;

using static System.Math;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static System.Runtime.InteropServices.RuntimeInformation;
using static System.Runtime.InteropServices.Architecture;
using static System.StringComparer;
using static System.StringComparison;
using static System.Convert;
using static CoreGraphics.CGRect;
using CoreText;
using System.Threading.Tasks;
using LanveNor.Common;
using System.Linq.Expressions;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms.MainWindow;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Forms.X3IEditWindow;
using ObjCRuntime;

namespace LanveNor.Ui.View
{
    public class CtmListView : UIView
    {
        /// <summary>
        /// One instance is shared by the click, double-click and hover recognizers. Its only rule
        /// links the single-tap recognizer to the double-tap one; every other pair of recognizers
        /// gets the answer false.
        /// </summary>
        class CtmListViewGRDelegate : UIGestureRecognizerDelegate
        {
            CtmListView _ctmListView;

            public CtmListViewGRDelegate(CtmListView ctmListView)
            {
                _ctmListView = ctmListView;
            }

            /// <summary>
            /// Returns true only when the asking recognizer is named GestureClickName and the other
            /// is named GestureDblClickName, so a single tap fires only after the double-tap
            /// recognizer has failed. A double tap therefore never reaches mouseClicked through the
            /// single-tap path. mouseDblClicked calls mouseClicked itself, so click processing
            /// still runs once for a double tap.
            /// </summary>
            public override bool ShouldRequireFailureOf(
                UIGestureRecognizer gestureRecognizer, UIGestureRecognizer otherGestureRecognizer)
            {
                bool ret = false;

                if (gestureRecognizer.Name == GestureClickName &&
                    otherGestureRecognizer.Name == GestureDblClickName)
                {
                    ret = true;
                }

                return ret;
            }
        }
        /// <summary>
        /// Recognizers are matched by these Name strings, which Initialize assigns and the delegate
        /// compares. Renaming a recognizer in one place without the other removes the wait between
        /// single and double taps.
        /// </summary>
        const string GestureClickName = "GestureClick";
        const string GestureDblClickName = "GestureDblClick";
        const string GestureHoverName = "GestureHover";

        #region Events

        public event CacheErrorEventHandler CacheError;
        public event ItemClickEventHandler ItemClick;
        public event ItemHoverEventHandler ItemHover;
        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event ItemCheckBoxClickEventHandler ItemCheckBoxClick;
        public event EventHandler SelectionChanged;
        public event ItemCollectionChangedEventHandler ItemCollectionChanged;
        public event ThumbnailCachedEventHandler ThumbnailCached;
        public event ThumbnailCachingEventHandler ThumbnailCaching;
        public event EventHandler OnResizeListView;
        #endregion


        /// <summary>
        /// A pending inactive-window click is marked by a stored location whose coordinates are
        /// both non-NaN. ResetLocationMouseClickedWhenInactive writes NaN back, which turns this
        /// false again.
        /// </summary>
        private bool isValidLocationMouseClickedWhenInactive { get { return !double.IsNaN(LocationMouseClickedWhenInactive.X) && !double.IsNaN(LocationMouseClickedWhenInactive.Y); } }
        private void ResetLocationMouseClickedWhenInactive() { LocationMouseClickedWhenInactive = new CGPoint(double.NaN, double.NaN); }

        /// <summary>
        /// Walks up two superviews and casts the result. It is null when the view is not attached
        /// that way, and most callers below dereference it without a check. Those callers therefore
        /// need the view to sit inside a UIScrollView with exactly one view in between.
        /// </summary>
        public UIScrollView EnclosingScrollView
        {
            get { return Superview.Superview as UIScrollView; }
        }

        UITouch _trackingArea;
        #region Fields
        //########################################################################################

        public E_DISP_THUMB_STATUS m_eThumbType;

        /// <summary>
        /// Mirrors the thumbnail cache's mode. Only the CacheMode setter copies a new value into
        /// the cache; Initialize writes this field directly.
        /// </summary>
        private CacheMode mCacheMode;

        /// <summary>
        /// Owns every item. SelectedItems, the navigation manager and the renderer all read through
        /// this same instance.
        /// </summary>
        private CtmListViewItemCollection mItems;

        private int mPaneWidth;

        private CtmListViewSelectedItemCollection mSelectedItems;

        /// <summary>
        /// Starts at 96x96 in Initialize. The renderer sizes items from it, and at widths of 115 or
        /// less it draws no info bar and shifts thumbnails down.
        /// </summary>
        private CGSize mThumbnailSize;


        /// <summary>
        /// HitTest and RollOverRateLabel add this to the touch point before dividing by the item
        /// size. MouseMoved uses it in its drag-select arithmetic.
        /// </summary>
        private CGPoint mViewOffset;

        /// <summary>
        /// Value 2 selects the single-row mode. In that mode HitTest tests checkboxes instead of
        /// the rating and label areas, and the renderer draws checkboxes instead of icons, badges
        /// and ratings.
        /// </summary>
        private int mWindowMode;
        //########################################################################################
        #endregion

        #region Components
        //########################################################################################

        internal CtmListViewRenderer mRenderer;


        /// <summary>
        /// Created in Initialize after the collections. The item collection adds entries to it and
        /// removes them as items arrive, are replaced or leave.
        /// </summary>
        internal CtmListViewCacheThumbnail thumbnailCache;


        /// <summary>
        /// Adaptor that every Add and Insert overload without an adaptor argument gives to the new
        /// item.
        /// </summary>
        internal CtmListViewItemAdaptors.FileSystemAdaptor defaultAdaptor;



        /// <summary>
        /// Supplies item bounds, the column and row counts, the visible index range and the
        /// item-area offset. Hit testing, scrolling, Refresh and rendering all use it.
        /// </summary>
        internal CtmListViewLayoutManager layoutManager;

        /// <summary>
        /// Once true, Refresh and Draw return without doing any work.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Receives the touch, press and hover input forwarded by the overrides below, and holds
        /// the pointer state between press, move and release.
        /// </summary>
        internal CtmListViewNavigationManager navigationManager;
        //########################################################################################
        #endregion

        public bool isImageCompareMode { get; set; }
        /// <summary>
        /// HitTest reads this only together with isImageCompareMode and isDoReplacingCompareImage,
        /// to choose the synchronised swap branch.
        /// </summary>
        public bool isImageCompareSyncMode { get; set; }

        /// <summary>
        /// Each MouseUp sets this true just before its hit test, and mouseUpInternal sets it false
        /// at its start. So the compare-image swap in HitTest happens only for hit tests made
        /// during a release.
        /// </summary>
        public bool isDoReplacingCompareImage { get; set; }

        private bool mSubPictureBoxUpdateDirection;
        /// <summary>
        /// HitTest holds this true only while it rewrites selection flags during a compare-image
        /// swap, then sets it back to false. Code reached from those flag setters sees true during
        /// the swap and false at any other time.
        /// </summary>
        public bool subPictureBoxUpdateDirection
        {
            get { return mSubPictureBoxUpdateDirection; }
            set { mSubPictureBoxUpdateDirection = value; }
        }

        /// <summary>
        /// Set from the main screen scale only when the layer is a CATiledLayer; otherwise it keeps
        /// its default value.
        /// </summary>
        public NFloat MyScale { get; set; }

        /// <summary>
        /// ハンドル：InactiveのWindowをクリックしたときのコンテクストメニュー
        /// </summary>
        public CtmListViewMenuDelegate HandleContextMenu;
        /// <summary>
        /// ハンドル：InactiveのWindowをクリックしたときのコンテクストメニュー
        /// </summary>
        public CtmListViewXEMenuDelegate HandleContextXEMenu;

        /// <summary>
        /// コンテキストメニュー
        /// </summary>
        private UIMenu mContextMenu;


        /// <summary>
        /// InactiveなWindowをクリックした場合のマウス座標。<br/>
        /// マウスを離した後、マウスを離す直前と座標が異なった場合に、マウス座標を初期化するのに使います。
        /// </summary>
        private CGPoint LocationMouseClickedWhenInactive { get; set; } = new CGPoint(double.NaN, double.NaN);

        /// <summary>
        ///  タイマー:  Active に変わる直前にマウスボタンを押したタイミングを基に、
        ///  クリックイベント or ダブルクリックイベント を自動で起動するためのタイマー
        /// </summary>
        private NSTimer m_timerMouseClickedWhenInactive;

        #region add for rateColStr
        /// <summary>
        /// Repeating 0.1-second timer that re-sends a held arrow key. PressesBegan creates it after
        /// a 500 ms wait, and InvalidatePressTimer stops it.
        /// </summary>
        private NSTimer m_PressTimer;
        /// <summary>
        /// True from an arrow key press until the navigation manager's KeyUp clears it. While it is
        /// true, KeyDown does not raise SelectionChanged for each step.
        /// </summary>
        private bool m_bDirectionKeyPressed;
        /// <summary>
        /// While true, HitTest skips the rating and label popup completely.
        /// </summary>
        public bool bLoupeLock;
        /// <summary>
        /// One-shot permission for the popup branch in HitTest. DoHitTest sets it true before each
        /// call, and HitTest clears it on entering that branch, so each DoHitTest opens at most one
        /// popup.
        /// </summary>
        public bool showRate;
        /// <summary>
        /// Set once the popup has opened. While it is true, RollOverRateLabel leaves the mouse-over
        /// flags alone. The touch-began, touch-ended and click handlers clear it.
        /// </summary>
        public bool showingRateLabel;
        /// <summary>
        /// Index of the item whose isRateMouseOver flag HitTest set, or -1. The touch and click
        /// handlers use it to clear that one flag without scanning every item.
        /// </summary>
        private int _preRateMouseOverIndex = -1;
        /// <summary>
        /// Same as the rating index, but for isLabelMouseOver.
        /// </summary>
        private int _preLabelMouseOverIndex = -1;
        #endregion

        /// <summary>
        /// Single-tap recognizer. mouseClicked reads its location again, so this field must keep
        /// the instance that was passed to AddGestureRecognizer.
        /// </summary>
        public UITapGestureRecognizer GestureClick;
        public UITapGestureRecognizer GestureDblClick;

        /// <summary>
        /// Refresh writes the new frame size into WidthRequest and HeightRequest, so this must be
        /// assigned before Refresh runs with a superview.
        /// </summary>
        public Microsoft.Maui.Controls.View ClipView;

        /// <summary>
        /// Serialises Draw calls on this view.
        /// </summary>
        private object _lockobj4Draw = new object();

        #region Constructors
        /// <summary>
        /// A single delegate instance is shared by all three recognizers.
        /// </summary>
        CtmListViewGRDelegate _GRDelegate;
        //##########################
        public CtmListView(bool IsDummy)
        {
            // Any exception from Initialize is written to the console and swallowed. A constructed
            // view can therefore be only partly set up, with some components still null.
            try
            {
                _GRDelegate = new CtmListViewGRDelegate(this);
                // Stored before Initialize runs. Only changeFrame reads it, and it returns at once
                // for dummy views.
                _IsDummy = IsDummy;

                Initialize();
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }


        //##########################

        #endregion

        [Export("layerClass")]
        public static Class LayerClass()
        {
            // Makes UIKit back this view with a CATiledLayer. That is what lets the check at the
            // top of Initialize configure tiling.
            return new Class(typeof(CATiledLayer));
        }
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize(bool bDrawFlg = true)
        {
            // Components are created in a fixed order: renderer, items, selection, layout,
            // navigation, adaptor and cache. The gesture recognizers come last because their
            // handlers use the navigation manager and Items.
            if (Layer is CATiledLayer tiledLayer)
            {
                // There are 4 levels total: 3 extra levels of  zoom (x2, x4, x8) and the 'base'
                // layer.
                tiledLayer.LevelsOfDetail = 4;

                tiledLayer.LevelsOfDetailBias = 3;

                tiledLayer.TileSize = new CoreGraphics.CGSize(4096, 4096);
                MyScale = UIScreen.MainScreen.Scale;
            }
            // layoutManager is still null here, so SetRenderer skips its layout update. Superview
            // is also null, so the Refresh inside SetRenderer does nothing yet.
            if (bDrawFlg) { SetRenderer(new CtmListViewRenderer()); }

            // Written to the field, not the property, so the CacheMode setter's side effects do
            // not run during construction.
            mCacheMode = CacheMode.OnDemand;
            mItems = new CtmListViewItemCollection(this);
            mSelectedItems = new CtmListViewSelectedItemCollection(this);
            mThumbnailSize = new CGSize(96, 96);

            mViewOffset = new CGPoint(0, 0);

            layoutManager = new CtmListViewLayoutManager(this);

            navigationManager = new CtmListViewNavigationManager(this);

            defaultAdaptor = new CtmListViewItemAdaptors.FileSystemAdaptor();

            // The collection operations call into this cache. ClearThumbnailCache and the
            // CacheMode setter still test it for null before use.
            thumbnailCache = new CtmListViewCacheThumbnail(this);

            disposed = false;

            // Checkbox toggling in mouseUpInternal stays off until a caller enables it.
            AllowCheckBoxClick = false;

            // Setup tap gesture recognizer
            GestureClick = new UITapGestureRecognizer(() => {
                mouseClicked();
            })
            { Name = GestureClickName };

            // The shared delegate makes this recognizer wait until the double-tap recognizer has
            // failed.
            GestureClick.Delegate = _GRDelegate;
            AddGestureRecognizer(GestureClick);

            // With two taps required, this becomes the recognizer that the single tap waits on.
            GestureDblClick = new UITapGestureRecognizer(() => {
                mouseDblClicked();
            })
            { Name = GestureDblClickName, NumberOfTapsRequired = 2 };

            GestureDblClick.Delegate = _GRDelegate;
            AddGestureRecognizer(GestureDblClick);

            // Hover support
            var hover = new UIHoverGestureRecognizer(this, new Selector("Hovering:"))
            { Name = GestureHoverName };

            // The hover recognizer calls the Hovering action through the "Hovering:" selector,
            // which must match the Action name on that method.
            hover.Delegate = _GRDelegate;
            AddGestureRecognizer(hover);
        }

        #region Properties

        /// <summary>
        /// Fixed at false and passed to every thumbnail cache add.
        /// </summary>
        public bool AutoRotateThumbnails
        {
            get { return false; }
        }

        /// <summary>
        /// On an actual change, the new mode is copied to the cache. Switching to Continuous also
        /// sets both cache limits to 0 and calls ClearThumbnailCache, which queues a thumbnail for
        /// every current item.
        /// </summary>
        public CacheMode CacheMode
        {
            get { return mCacheMode; }
            set
            {
                if (mCacheMode != value)
                {
                    mCacheMode = value;
                    if (thumbnailCache != null)
                    {
                        thumbnailCache.CacheMode = mCacheMode;
                    }

                    if (mCacheMode == CacheMode.Continuous)
                    {
                        if (thumbnailCache != null)
                        {
                            thumbnailCache.CacheLimitAsItemCount = 0;
                            thumbnailCache.CacheLimitAsMemory = 0;
                        }

                        ClearThumbnailCache();
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the bundle file on each access and returns a new image every time, so each
        /// caller receives its own instance to dispose.
        /// </summary>
        public SKImage DefaultImage
        {
            get { return SKImage.FromEncodedData(Path.Combine(Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/"), "DefaultImage.png")); }
        }

        public SKImage ErrorImage
        {
            get { return SKImage.FromEncodedData(Path.Combine(Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/"), "ErrorImage.png")); }
        }

        /// <summary>
        /// The internal setter swaps the whole collection reference and refreshes; the new
        /// collection's owner is left as it was.
        /// </summary>
        public CtmListViewItemCollection Items
        {
            get { return mItems; }
            internal set { mItems = value; Refresh(); }
        }

        /// <summary>
        /// Fixed at true, so the navigation manager always takes its multi-select paths.
        /// </summary>
        public bool MultiSelect
        {
            get { return true; }
        }

        /// <summary>
        /// Setting a value that differs from the current one triggers Refresh.
        /// </summary>
        public int PaneWidth
        {
            get { return mPaneWidth; }
            set
            {
                if (mPaneWidth != value)
                {
                    if (mPaneWidth < 2) mPaneWidth = 2;
                    mPaneWidth = value;

                    Refresh();
                }
            }
        }

        /// <summary>
        /// A live view over Items: its count and contents are recomputed from the Selected and
        /// Enabled flags on each access.
        /// </summary>
        public CtmListViewSelectedItemCollection SelectedItems
        {
            get { return mSelectedItems; }
        }

        /// <summary>
        /// Setting this neither refreshes the view nor rebuilds the cache. Callers must follow it
        /// with a refresh or a cache rebuild to see the new size.
        /// </summary>
        public CGSize ThumbnailSize
        {
            get { return mThumbnailSize; }
            set
            {
                if (mThumbnailSize != value)
                {
                    mThumbnailSize = value;
                }
            }
        }


        /// <summary>
        /// Fixed at Never. It is passed with the UseWIC result to each cache add.
        /// </summary>
        public UseEmbeddedThumbnails UseEmbeddedThumbnails
        {
            get
            {
                return UseEmbeddedThumbnails.Never;
            }
        }

        /// <summary>
        /// Fixed at Never, so every UseWIC test in this file that checks "Never or ThumbnailsOnly"
        /// evaluates to true.
        /// </summary>
        public UseWIC UseWIC
        {
            get { return UseWIC.Never; }
        }

        /// <summary>
        /// Setting this forces a full layout update and a Refresh. HitTest adds it to points before
        /// mapping them to columns and rows.
        /// </summary>
        public CGPoint ViewOffset
        {
            get { return mViewOffset; }
            set { mViewOffset = value; updateScrollListViewForce(); }
        }

        /// <summary>
        /// Setting this refreshes at once so that layout and frame follow the new mode.
        /// </summary>
        public int WindowMode
        {
            get { return mWindowMode; }
            internal set { mWindowMode = value; Refresh(); }
        }

        public bool AllowCheckBoxClick { get; set; }
        //########################################
        //x3f data area object
        private List<CtmListViewItem> m_SafeItems = new List<CtmListViewItem>();

        /// <summary>
        /// Filled by CreateSafeItems. The setter replaces the list reference, and ClearListItems
        /// empties whichever list is currently set.
        /// </summary>
        public List<CtmListViewItem> SafeItems
        {
            get { return m_SafeItems; }
            set { m_SafeItems = value; }
        }
        //######################


        public override bool CanBecomeFirstResponder { get { return true; } }
        /// <summary>
        /// Reports true whatever UIKit's own state is, so any code asking this view sees it as
        /// focused.
        /// </summary>
        public override bool IsFirstResponder { get { return true; } }

        #endregion

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            var _ = EnclosingScrollView;
        }

        public bool IsFlipped { get { return true; } }

        public bool AcceptsFirstResponder()
        {
            return true;
        }

        public bool AcceptsFirstMouse(UIEvent theEvent)
        {
            return true;
        }



        #region Methods

        /// <summary>
        /// Write-only. True pauses the background thumbnail cache and false resumes it;
        /// thumbnailCache must already exist.
        /// </summary>
        public bool PauseBWThumbnailCache
        {
            set
            {
                if (value)
                {
                    thumbnailCache.Pause();
                }
                else
                {
                    thumbnailCache.Resume();
                }
            }
        }

        bool _PauseDisplay;
        /// <summary>
        /// Also sets IsRefreshDisabled, so Refresh returns at once while paused. Draw and
        /// RenderItems read this flag to stop drawing and fill the area with the background colour.
        /// </summary>
        public bool PauseDisplay
        {
            get { return _PauseDisplay; }
            set
            {
                _PauseDisplay = value;
                IsRefreshDisabled = value;
            }
        }

        /// <summary>
        /// Empties the cache. In Continuous mode it then queues every item again at the current
        /// ThumbnailSize, and the view is refreshed. Nothing happens when no cache exists yet.
        /// </summary>
        public void ClearThumbnailCache()
        {
            if (thumbnailCache != null)
            {
                thumbnailCache.Clear();
                if (CacheMode == CacheMode.Continuous)
                {
                    foreach (CtmListViewItem item in mItems)
                    {
                        thumbnailCache.Add(item.Guid, item.Adaptor, item.VirtualItemKey, mThumbnailSize,
                            UseEmbeddedThumbnails, AutoRotateThumbnails,
                            UseWIC == UseWIC.Never || UseWIC == UseWIC.ThumbnailsOnly);
                    }
                }

                Refresh();
            }
        }
        /// <summary>
        /// Installs a new renderer and points it at this view before disposing the old one, so
        /// mRenderer never refers to a disposed renderer. A null renderer throws ArgumentException.
        /// </summary>
        public void SetRenderer(CtmListViewRenderer renderer, bool keepColors)
        {
            if (renderer == null)
                throw new System.ArgumentException("renderer");

            var oldRenderer = mRenderer;
            mRenderer = renderer;
            mRenderer.CtmListView = this;

            if (oldRenderer != null)
            {
                oldRenderer.Dispose();
            }

            // Forces a layout update and then refreshes, so item geometry is recomputed with the
            // new renderer in place.
            if (layoutManager != null)
            {
                layoutManager.Update(true);
            }

            Refresh();
        }

        /// <summary>
        /// Every 150 ms, posts frameUpdate and Refresh to the main thread until Dispose clears
        /// bThreadRunningFlg. The loop blocks in Thread.Sleep, so running it on the main thread
        /// would freeze the UI. Dummy views return at once.
        /// </summary>
        void changeFrame()
        {
            if (_IsDummy) return;
            while (bThreadRunningFlg)
            {
                Thread.Sleep(150);
                UIApplication.SharedApplication.InvokeOnMainThread(() =>
                {
                    if (mRenderer != null)
                    {
                        // Advances the renderer's animation counters used by the progress badges.
                        mRenderer.frameUpdate();
                        Refresh();
                    }
                });
            }
        }

        public void SetRenderer(CtmListViewRenderer renderer)
        {
            SetRenderer(renderer, false);
        }


        /// <summary>
        /// Determines the item at the specified point.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="hitInfo"></param>
        /// <param name="bNotNeedConvertPoint"></param>
        /// <param name="bRateLabel"></param>
        public void HitTest(CGPoint pt, out HitInfo hitInfo, bool bNotNeedConvertPoint = false, bool bRateLabel = false)
        {
            // Maps a point to an item index by dividing by the item size with margin, then
            // confirms the hit against that item's bounds. Example: with ItemSizeWithMargin
            // 100x140, 5 columns, no offset and a translated point (250, 300), column 2 and row 2
            // give index 2*5+2 = 12 in the grid, and index 2 in the single-row layouts. Besides
            // the result, it can open the rating/label popup, set mouse-over flags and, in compare
            // mode, move selection flags.
            int itemIndex = -1;
            bool checkBoxHit = false;
            int hitFlg = -1;

            // Callers that already hold view coordinates, such as pointHitCheck and the tap path,
            // pass true. Other callers pass window coordinates, which are converted here.
            if (!bNotNeedConvertPoint)
            {
                pt = ConvertPointFromViewCustom(pt, this);
            }
            // Points are made relative to the item area. Every containment test below adds Left
            // and Top back, so item rectangles are compared in view coordinates.
            pt.X -= layoutManager.ItemAreaBounds.Left;
            pt.Y -= layoutManager.ItemAreaBounds.Top;

            if (layoutManager != null)
            {
                // Left equals X for a rectangle with non-negative width. In the single-row layouts
                // this cancels the X shift, and only Y stays relative to the item area.
                if (WindowMode == 2 || m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                {
                    pt.X += layoutManager.ItemAreaBounds.X;
                }
            }

            // Points on or before the item-area origin produce no hit, and itemIndex stays -1.
            if (pt.X > 0 && pt.Y > 0)
            {

                int itemColumn = (int)((pt.X + mViewOffset.X) / layoutManager.ItemSizeWithMargin.Width);
                int itemRow = (int)((pt.Y + mViewOffset.Y) / layoutManager.ItemSizeWithMargin.Height);

                int index;
                // In WindowMode 2, or when m_eThumbType is E_DISP_HORIZONTAL, the items form one
                // row, so the column alone is the index. Otherwise each row holds Cols items.
                if (WindowMode == 2 || m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    index = itemColumn;
                else
                {
                    index = itemRow * layoutManager.Cols + itemColumn;
                }
                // Outside WindowMode 2 the rating and label areas are tested; in WindowMode 2 only
                // the checkboxes are.
                if (WindowMode != 2)
                {

                    // The rating/label popup is offered only for items with the IsDortanexImage
                    // flag that are not X3I, and for gain-map images. It is never offered while
                    // bLoupeLock is set. showRate is cleared once this branch is taken, and
                    // DoHitTest sets it again before each of its own calls.
                    if (index >= 0 && index <= Items.Count - 1 && showRate && !bLoupeLock)
                    {
                        if ((Items[index].imageFileInfoItem.imageFileInfo.IsDortanexImage && Items[index].imageFileInfoItem.imageFileInfo.FileType != EmFileType.X3I) || Items[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.GAINMAP_IMAGE)
                        {
                            showRate = false;
                            showingRateLabel = false;
                            // These bounds come from the layout manager and are compared with the
                            // point translated back to view coordinates.
                            CGRect rect = layoutManager.GetItemBounds(index);

                            if (rect.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))
                            {
                                itemIndex = index;
                                // Only calls that request rating/label handling go on to test the
                                // small cells and possibly open the popup.
                                if (bRateLabel)
                                {
                                    // The renderer stores RateCellRect and ColorCellRect while
                                    // drawing. Adding the scroll content offset moves them into
                                    // the same space as the point being tested.
                                    CGRect rectLabel = Items[index].RateCellRect;
                                    CGPoint contentOffs = EnclosingScrollView.ContentOffset;
                                    rectLabel.X = rectLabel.X + contentOffs.X;
                                    rectLabel.Y = rectLabel.Y + contentOffs.Y;
                                    if (rectLabel.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))//Ratingを選択した
                                    {
                                        // hitFlg 0 means the rating cell, 1 the label cell and -1
                                        // neither. The same codes are passed to
                                        // ShowRateColorLabelControl.
                                        hitFlg = 0;
                                    }
                                    else
                                    {
                                        rectLabel = Items[index].ColorCellRect;
                                        rectLabel.X = rectLabel.X + contentOffs.X;
                                        rectLabel.Y = rectLabel.Y + contentOffs.Y;
                                        if (rectLabel.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))//Labelを選択した
                                        {
                                            hitFlg = 1;
                                        }
                                    }

                                    if (hitFlg != -1)
                                    {
                                        // Centres a width of 108 on the item. Example: with rect.X
                                        // 220, width 100, content offset 0 and scroll view frame X
                                        // 10, X = 220 + 50 - 54 + 10 = 226.
                                        NFloat X = 0;
                                        X = X + rect.X - contentOffs.X * 2 + rect.Width / 2 - (NFloat)108 / 2;
                                        X = X + this.EnclosingScrollView.Frame.X;

                                        NFloat Y = 0;
                                        // The starting Y depends on the icon size preference (46,
                                        // 56 or 68). It then adds the visible height and subtracts
                                        // the item's bottom edge. Example: NORMAL size, visible
                                        // height 600, offset 0, item Y 100 and height 140 give 46
                                        // + 600 - 240 = 406.
                                        switch (CommonPreference.eCharIconSize)
                                        {
                                            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                                                Y += 46;
                                                break;
                                            case ECharIconSize.E_CHARICON_SIZE_MID:
                                                Y += 56;
                                                break;
                                            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                                                Y += 68;
                                                break;
                                        }
                                        Y = Y + EnclosingScrollView.VisibleSize.Height + contentOffs.Y * 2 - rect.Y - rect.Height;
                                        // If an ancestor six levels up exists, its frame X is
                                        // added, so the popup follows that container's horizontal
                                        // position.
                                        UIView ma = this.Superview?.Superview?.Superview?.Superview?.Superview?.Superview;
                                        if (ma != null)
                                        {
                                            X += ma.Frame.X;
                                        }
                                        // The point is converted to screen coordinates before the
                                        // popup control is shown.
                                        PFPoint windowPoint = MacOSUtilsMgr.CGToPF(MacOSUtilsMgr.ConvertPointToScreen(Window, new CGPoint(X, Y)));
                                        MacOSUtilsMgr.ShowRateColorLabelControl(hitFlg, windowPoint);
                                        // Stops RollOverRateLabel from changing mouse-over flags
                                        // while the popup is up.
                                        showingRateLabel = true;
                                    }
                                }
                            }
                        }
                    }

                    // This second pass runs whether or not the popup branch ran, so itemIndex is
                    // set for any point inside an item's bounds.
                    if (index >= 0 && index <= Items.Count - 1)
                    {
                        CGRect rect = layoutManager.GetItemBounds(index);

                        if (rect.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))
                        {
                            itemIndex = index;
                        }


                        // A rating or label hit clears both flags on every item, sets only the one
                        // that was hit and remembers its index for clearing later.
                        if (hitFlg != -1)
                        {
                            for (int i = 0; i < Items.Count; i++)
                            {
                                Items[i].isLabelMouseOver = false;
                                Items[i].isRateMouseOver = false;
                            }

                            if (hitFlg == 0)
                            {
                                _preLabelMouseOverIndex = -1;
                                _preRateMouseOverIndex = index;
                                Items[index].isRateMouseOver = true;
                            }
                            else if (hitFlg == 1)
                            {
                                _preLabelMouseOverIndex = index;
                                _preRateMouseOverIndex = -1;
                                Items[index].isLabelMouseOver = true;
                            }
                        }
                        else
                        {
                            // No cell was hit, so only the flags remembered from the previous hit
                            // are cleared, and both indexes are forgotten.
                            if (_preLabelMouseOverIndex >= 0 && _preLabelMouseOverIndex < Items.Count)
                            {
                                Items[_preLabelMouseOverIndex].isLabelMouseOver = false;
                            }
                            if (_preRateMouseOverIndex >= 0 && _preRateMouseOverIndex < Items.Count)
                            {
                                Items[_preRateMouseOverIndex].isRateMouseOver = false;
                            }
                            _preLabelMouseOverIndex = -1;
                            _preRateMouseOverIndex = -1;
                        }
                    }
                }
                else
                {
                    // The renderer sets CheckBoxCellRect only in WindowMode 2, which is why the
                    // checkbox test happens only in this branch.
                    if (index >= 0 && index <= Items.Count - 1)
                    {
                        CGRect rect = layoutManager.GetItemBounds(index);

                        if (rect.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))
                        {
                            itemIndex = index;
                        }
                        var rectCB = Items[index].CheckBoxCellRect;
                        if (rectCB.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))
                        {
                            checkBoxHit = true;
                        }
                    }
                }
            }


            // WindowMode 2 returns early with the checkbox result and skips all of the
            // compare-mode handling below.
            if (WindowMode == 2) { hitInfo = new HitInfo(itemIndex, true, checkBoxHit); return; }

            if (itemIndex != -1)
            {
                // Both indexes stay -1 when no item carries the flag. When several items carry it,
                // the highest index wins because the scan runs over every item.
                int preSelIdx = -1;
                int preSelSubIdx = -1;

                for (int i = 0; i < Items.Count; ++i)
                {
                    if (Items[i].Selected)
                        preSelIdx = i;

                    if (Items[i].SelectedSub)
                        preSelSubIdx = i;
                }

                if (isImageCompareMode)
                {
                    // A hit on the current sub image is cancelled when there is no main selection
                    // or several items are selected, so the tap selects nothing. Otherwise, during
                    // a release, the two images swap roles.
                    if (preSelSubIdx == itemIndex)
                    {
                        if (preSelIdx == -1 || SelectedItems.Count > 1)
                        {
                            itemIndex = -1;
                        }
                        else if (isDoReplacingCompareImage)
                        {
                            // Order of the swap: the main item takes SelectedSub first and the old
                            // sub item loses it. The main item's Selected is then written false
                            // and true while subPictureBoxUpdateDirection is held true.
                            Items[preSelIdx].SelectedSub = true;
                            Items[preSelSubIdx].SelectedSub = false;
                            this.subPictureBoxUpdateDirection = true;
                            Items[preSelIdx].Selected = false;
                            Items[preSelIdx].Selected = true;
                            this.subPictureBoxUpdateDirection = false;
                        }
                    }
                    else if (isDoReplacingCompareImage && isImageCompareMode && isImageCompareSyncMode)
                    {
                        // Synchronised compare mode during a release on another item. With the
                        // direction flag set, the sequence ends with the previous main item
                        // selected through SelectedNonRefresh and the previous sub item's
                        // SelectedNonRefresh cleared.
                        this.subPictureBoxUpdateDirection = true;
                        if (-1 != preSelIdx)
                        {
                            Items[preSelIdx].SelectedNonRefresh = false;
                        }
                        if (-1 != preSelSubIdx)
                        {
                            Items[preSelSubIdx].Selected = true;
                            Items[preSelSubIdx].SelectedNonRefresh = false;
                        }
                        if (-1 != preSelIdx)
                        {
                            Items[preSelIdx].SelectedNonRefresh = true;
                        }
                        this.subPictureBoxUpdateDirection = false;
                    }
                }
                else
                {
                    // Outside compare mode, touching the sub-selected item simply clears its
                    // SelectedSub flag.
                    if (preSelSubIdx == itemIndex)
                    {
                        Items[preSelSubIdx].SelectedSub = false;
                    }
                }
            }
            // The internal constructor marks InItemArea true whatever the index is, and leaves
            // CheckBoxHit false.
            hitInfo = new HitInfo(itemIndex);
        }


        /// <summary>
        /// Updates the mouse-over state of the rating and label areas.
        /// </summary>
        /// <param name="pt"></param>
        public void RollOverRateLabel(CGPoint pt)
        {
            // Hover-only counterpart of the popup branch in HitTest. Hovering feeds it points
            // already in view coordinates. It marks the rating or label cell under the pointer as
            // moused over and clears all such flags when the pointer is over another part of an
            // item. While the popup is showing, it changes no flags.
            int itemIndex = -1;
            int hitFlg = -1;
            pt.X = pt.X - layoutManager.ItemAreaBounds.Left;
            pt.Y = pt.Y - layoutManager.ItemAreaBounds.Top;

            if (layoutManager != null)
            {
                // Y is shifted back by ItemAreaBounds.Y, which cancels the Top subtraction, so Y
                // stays in view coordinates. In the single-row layouts X is restored and the
                // horizontal scroll offset is added.
                pt.Y = pt.Y + layoutManager.ItemAreaBounds.Y;
                if (WindowMode == 2 || m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                {
                    pt.X = pt.X + layoutManager.ItemAreaBounds.X;
                    pt.X = pt.X + EnclosingScrollView.ContentOffset.X;
                }
            }

            if (pt.X > 0 && pt.Y > 0)
            {
                // Uses the same column and row mapping as HitTest.
                int itemColumn = (int)((pt.X + mViewOffset.X) / layoutManager.ItemSizeWithMargin.Width);
                int itemRow = (int)((pt.Y + mViewOffset.Y) / layoutManager.ItemSizeWithMargin.Height);

                if (WindowMode == 2 || m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    itemIndex = itemColumn;
                else
                {
                    itemIndex = itemRow * layoutManager.Cols + itemColumn;
                }
                if (WindowMode != 2)
                {
                    if (itemIndex >= 0 && itemIndex <= Items.Count - 1)
                    {
                        // Only items with the IsDortanexImage flag that are not X3I, and gain-map
                        // images, have rating and label cells to test.
                        if ((Items[itemIndex].imageFileInfoItem.imageFileInfo.IsDortanexImage && Items[itemIndex].imageFileInfoItem.imageFileInfo.FileType != EmFileType.X3I) || Items[itemIndex].imageFileInfoItem.imageFileInfo.FileType == EmFileType.GAINMAP_IMAGE)
                        {
                            CGRect rect = layoutManager.GetItemBounds(itemIndex);

                            if (rect.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))
                            {
                                CGRect rectLabel = Items[itemIndex].RateCellRect;
                                CGPoint contentOffs = EnclosingScrollView.ContentOffset;
                                rectLabel.X = rectLabel.X + contentOffs.X;
                                rectLabel.Y = rectLabel.Y + contentOffs.Y;
                                if (rectLabel.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))//Ratingを選択した
                                {
                                    hitFlg = 0;
                                }
                                else
                                {
                                    rectLabel = Items[itemIndex].ColorCellRect;
                                    rectLabel.X = rectLabel.X + contentOffs.X;
                                    rectLabel.Y = rectLabel.Y + contentOffs.Y;
                                    if (rectLabel.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))//Labelを選択した
                                    {
                                        hitFlg = 1;
                                    }
                                }
                            }
                        }
                    }
                    if (itemIndex >= 0 && itemIndex <= Items.Count - 1)
                    {
                        CGRect rect = layoutManager.GetItemBounds(itemIndex);
                        if (rect.Contains(pt.X + layoutManager.ItemAreaBounds.Left, pt.Y + layoutManager.ItemAreaBounds.Top))
                        {

                            // A cell hit only sets its own flag. Flags are cleared when the
                            // pointer is over another part of an item and no popup is showing.
                            if (hitFlg != -1 && !showingRateLabel)
                            {
                                if (hitFlg == 0)//Ratingを選択した
                                {
                                    Items[itemIndex].isRateMouseOver = true;
                                }
                                else if (hitFlg == 1)//Labelを選択した
                                {
                                    Items[itemIndex].isLabelMouseOver = true;
                                }
                            }
                            else
                            {
                                if (!showingRateLabel)
                                {
                                    for (int i = 0; i < Items.Count; i++)
                                    {
                                        Items[i].isRateMouseOver = false;
                                        Items[i].isLabelMouseOver = false;
                                    }
                                }
                            }
                            // Redraws on every hover event inside an item's bounds, so the
                            // highlight follows the pointer.
                            SetNeedsDisplay();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Ensures the an item is visible.
        /// </summary>
        /// <param name="itemIndex">The item index.</param>
        public bool EnsureVisible(int itemIndex)
        {
            // A call with one int argument binds to this overload rather than the two-parameter
            // one, because C# prefers a candidate that needs no default arguments. When
            // m_eThumbType is not its default value, the work goes to that overload with arrow set
            // to true.
            if (m_eThumbType != default(E_DISP_THUMB_STATUS))
            { return EnsureVisible(itemIndex, true); }
            // Out-of-range indexes and empty lists return false without scrolling.
            if (Items.Count == 0 || itemIndex < 0 || itemIndex > Items.Count - 1) { return false; }

            CGRect itemBounds = layoutManager.GetItemBounds(itemIndex);
            // The item's Y is made relative to the current scroll offset before it is compared
            // with a visible rectangle placed at that offset.
            itemBounds.Y = itemBounds.Y - EnclosingScrollView.ContentOffset.Y;
            var scrollView = Superview.Superview as UIScrollView;
            CGRect VisibleRect = new CGRect(scrollView.ContentOffset, scrollView.Frame.Size);
            if (!(VisibleRect.Contains(itemBounds)))
            {
                // Scrolls until the item's top or bottom meets the matching visible edge. Example:
                // with visible Y 0 and height 500, an item at Y 560 with height 140 ends at 700,
                // so the scroll Y becomes 700 - 500 = 200.
                CGPoint scrollPoint = new CGPoint(0, VisibleRect.Y);
                if (itemBounds.Y < VisibleRect.Y)
                {
                    scrollPoint.Y = itemBounds.Y;
                }
                else if (itemBounds.Y + itemBounds.Height > VisibleRect.Y + VisibleRect.Height)
                {
                    scrollPoint.Y = itemBounds.Y + itemBounds.Height - VisibleRect.Height;
                }
                scrollView.SetContentOffset(scrollPoint, true);
            }
            // Refreshes and returns true even when no scrolling was needed.
            Refresh();
            return true;
        }

        /// <summary>
        /// One-shot request read by updateScrollListViewNormal on the next resize;
        /// displayOfOneHorizontalRow sets it.
        /// </summary>
        public bool DoEnsureVisible { get; set; }


        /// <summary>
        /// Works out the item's origin from its index and the grid, relative to the visible area,
        /// and returns false without scrolling when the whole item is already shown. Otherwise it
        /// scrolls so the item's far edge sits 5 points inside the view, or, with arrow true, so
        /// its near edge is at the start of the view.
        /// </summary>
        public bool EnsureVisible(int itemIndex, bool arrow = false)
        {
            if (Items.Count == 0 || itemIndex < 0 || itemIndex > Items.Count - 1) { return false; }

            var scrollView = Superview.Superview as UIScrollView;
            CGRect VisibleRect = new CGRect(scrollView.ContentOffset, scrollView.Frame.Size);
            var ItemMargin = layoutManager.CachedItemMargin;
            var ItemWithMargin = layoutManager.ItemSizeWithMargin;
            CGPoint itemOrigin = new CGPoint();
            NFloat VisibleX = VisibleRect.X;
            NFloat VisibleY = VisibleRect.Y;
            // Half the margin places the item inside its cell, and subtracting the scroll position
            // makes the origin relative to the visible area.
            itemOrigin.X += ItemMargin.Width / 2 - VisibleX;
            itemOrigin.Y += ItemMargin.Height / 2 - VisibleY;
            if (WindowMode == 2)
            {
                itemOrigin.X += itemIndex * ItemWithMargin.Width;
            }
            else
            {
                if (m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                {
                    itemOrigin.X += itemIndex * ItemWithMargin.Width;
                }
                else if (m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_VERTICAL)
                {
                    // Grid position: with Cols 4, index 9 lands in column 1 of row 2.
                    itemOrigin.X += (itemIndex % layoutManager.Cols) * ItemWithMargin.Width;
                    itemOrigin.Y += (itemIndex / layoutManager.Cols) * ItemWithMargin.Height;
                }
            }

            CGRect itemRect = new CGRect(itemOrigin, layoutManager.ItemSize);
            // The visible rectangle is moved to the origin because itemOrigin is already relative
            // to it.
            VisibleRect.X = 0;
            VisibleRect.Y = 0;
            if (VisibleRect.Contains(itemRect))
            {
                return false;
            }
            else
            {
                var scrollPoint = new CGPoint(0, 0);
                switch (m_eThumbType)
                {
                    case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:
                        // Example: cell width 108, index 9 and visible width 500 give 108*10 - 500
                        // + 5 = 585. With arrow the offset is 108*9 = 972, which puts the item's
                        // left edge at the start.
                        scrollPoint.X = ItemWithMargin.Width * (itemIndex + 1) - VisibleRect.Width + 5;
                        if (arrow)
                        {
                            scrollPoint.X = ItemWithMargin.Width * itemIndex;
                        }
                        break;
                    case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:
                        // Example: with Cols 4, index 9 is in row 2. Cell height 140 and visible
                        // height 400 give 140*3 - 400 + 5 = 25, or 140*2 = 280 with arrow.
                        scrollPoint.Y = ItemWithMargin.Height * (itemIndex / layoutManager.Cols + 1) - VisibleRect.Height + 5;
                        if (arrow)
                        {
                            scrollPoint.Y = ItemWithMargin.Height * (itemIndex / layoutManager.Cols);
                        }
                        break;
                    // Any other thumbnail type scrolls back to the origin.
                    default:
                        break;
                }

                // The scroll is animated, and true is returned as soon as it has been requested.
                EnclosingScrollView.SetContentOffset(scrollPoint, true);
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the cache and refreshes. thumbnailCacheRebuildForce below differs only in
        /// passing force as true to Refresh.
        /// </summary>
        public void thumbnailCacheRebuild()
        {
            thumbnailCache.Rebuild();
            Refresh();
        }
        public void thumbnailCacheRebuildForce()
        {
            thumbnailCache.Rebuild();
            Refresh(true);
        }

        /// <summary>
        /// Rebuilds SafeItems from Items. JPEGs with IsDortanexImage, X3F, motion pictures and DNG
        /// are always kept. X3I, CinemaDNG and gain-map images are never kept. Any other type is
        /// kept only if its estimated decoded size fits a limit. The list holds the same item
        /// objects as Items, not copies.
        /// </summary>
        public void CreateSafeItems()
        {
            // Indexes of the kept items are gathered first and the list is rebuilt afterwards, so
            // SafeItems follows the order of Items.
            List<int> idx_List = new List<int>();
            for (int i = 0; i < Items.Count; i++)
            {
                if ((Items[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG &&
                    Items[i].imageFileInfoItem.imageFileInfo.IsDortanexImage) ||
                    (Items[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.X3F) ||
                    (Items[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.MOTIONPICTURE) ||
                    (Items[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG))
                {
                    idx_List.Add(i);
                }
                else
                {
                    if ((Items[i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.X3I)
                        && (Items[i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.CINEMADNG)
                        && (Items[i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.GAINMAP_IMAGE))
                    {
                        // A 32-bit process, with pointer size 4, uses the smaller limit of
                        // 180,000,000 bytes; otherwise the limit is 192,000,000.
                        if (System.IntPtr.Size == 4)
                        {
                            SKSizeI size = FileIOUtility.GetImageSize(Items[i].imageFileInfoItem.imageFileInfo);
                            // The decoded size is estimated as width * height * 3 bytes, doubled
                            // for 16-bit data. Example: 6000x4000 gives 72,000,000, or 144,000,000
                            // at 16 bits, which is under both limits, so the item is kept.
                            int imageSize = size.Width * size.Height * 3;
                            ushort imageDataBits = 0;
                            Items[i].imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.IMAGE_DATA_BITS, ref imageDataBits);
                            if (imageDataBits == 16)
                            {
                                imageSize *= 2;
                            }
                            if (imageSize <= 180000000)
                            {
                                idx_List.Add(i);
                            }
                        }
                        else
                        {
                            SKSizeI size = FileIOUtility.GetImageSize(Items[i].imageFileInfoItem.imageFileInfo);
                            int imageSize = size.Width * size.Height * 3;
                            ushort imageDataBits = 0;
                            Items[i].imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.IMAGE_DATA_BITS, ref imageDataBits);
                            if (imageDataBits == 16)
                            {
                                imageSize *= 2;
                            }
                            if (imageSize <= 192000000)
                            {
                                idx_List.Add(i);
                            }
                        }
                    }
                }
            }

            // Existing entries are dropped before the new selection is appended.
            if (m_SafeItems != null)
            {
                m_SafeItems.Clear();
            }
            for (int i = 0; i < idx_List.Count; i++)
            {
                m_SafeItems.Add(Items[idx_List[i]]);
            }
        }


        public void ClearListItems()
        {
            // Items.Clear disposes each item and clears the cache and the selection. SafeItems
            // holds the same objects, so it is emptied as well.
            Items.Clear();
            m_SafeItems.Clear();
        }

        /// <summary>
        /// Advances the renderer's animation counters and refreshes. Nothing happens when there is
        /// no renderer.
        /// </summary>
        public void frameUpdate()
        {
            if (mRenderer != null)
            {
                mRenderer.frameUpdate();
                Refresh();
            }
        }

        /// <summary>
        /// While true, Refresh returns immediately. PauseDisplay sets it, and so does
        /// mouseUpInternal, but only while it changes selection. The refreshes triggered inside
        /// that span are skipped, and a single Refresh runs at the end.
        /// </summary>
        public bool IsRefreshDisabled
        {
            get { return _IsRefreshDisabled; }
            set { _IsRefreshDisabled = value; }
        }
        bool _IsRefreshDisabled = false;
        bool _IsDummy = false;

        /// <summary>
        /// Resizes the view and its superview to fit all items, then invalidates the visible
        /// rectangle. The new height is the larger of VisibleRect's height and the last item's
        /// bottom, minus ItemAreaBounds.Y; the width is worked out the same way with X. Example:
        /// VisibleRect height 600, last item bottom 900 and item-area Y 10 give a frame height of
        /// 890. Without a superview nothing happens.
        /// </summary>
        internal void Refresh(bool force, bool lazy)
        {
            if (IsRefreshDisabled) return;
            if (disposed) { return; }

            var heightChanged = false;
            CGRect frame = this.Bounds;
            // Items is null while Initialize runs SetRenderer, before the collection exists.
            var haveItems = Items != null && Items.Count > 0;

            // recalculate virtual height
            if (Superview != null)
            {
                // Layout is updated first, so the last item's bounds reflect the current size.
                layoutManager.Update();


                NFloat oldHeight = VisibleRect.Height;
                NFloat newHeight = oldHeight;

                if (haveItems)
                {
                    CGRect lastItemBounds = layoutManager.GetItemBounds(Items.Count - 1);
                    if (lastItemBounds.Y + lastItemBounds.Height > newHeight)
                    {
                        newHeight = lastItemBounds.Y + lastItemBounds.Height;
                    }
                }

                // A change is also detected when the view's own height differs, so a frame that
                // has drifted from the computed value gets corrected.
                if (oldHeight != newHeight || frame.Height != newHeight)
                {
                    frame.Height = newHeight;
                    if (layoutManager != null)
                    {
                        frame.Height -= layoutManager.ItemAreaBounds.Y;
                    }
                    heightChanged = true;
                }
            }

            // recalculate virtual width
            if (Superview != null)
            {
                // The origin is reset to zero; only the size carries over from the height pass.
                CGRect newFrame = new CGRect(CGPoint.Empty, frame.Size);

                NFloat oldWidth = VisibleRect.Width;
                NFloat newWidth = oldWidth;

                if (haveItems)
                {
                    CGRect lastItemBounds = layoutManager.GetItemBounds(this.Items.Count - 1);
                    if (lastItemBounds.X + lastItemBounds.Width > newWidth)
                    {
                        newWidth = lastItemBounds.X + lastItemBounds.Width;
                    }
                }

                if (oldWidth != newWidth || newFrame.Width != newWidth)
                {
                    newFrame.Width = newWidth;
                    if (layoutManager != null)
                    {
                        newFrame.Width -= layoutManager.ItemAreaBounds.X;
                    }

                    // With no items, the frame is still applied as long as both sides are
                    // non-negative.
                    if (haveItems || (newFrame.Width >= 0 && newFrame.Height >= 0))
                    {
                        // Assigning Frame calls OnResize when the size changes, and OnResize runs
                        // Refresh again. The Frame setter returns early on an equal frame, so the
                        // nested pass applies nothing once the sizes agree.
                        Frame = newFrame;
                        Superview.Frame = newFrame;
                        ClipView.WidthRequest = newFrame.Width;
                        ClipView.HeightRequest = newFrame.Height;
                    }
                }
                else if (heightChanged)
                {
                    // The width is unchanged but the height changed, so the bounds-based frame,
                    // keeping the bounds origin, is applied instead.
                    if (haveItems || (frame.Width >= 0 && frame.Height >= 0))
                    {
                        Frame = frame;
                        Superview.Frame = frame;
                        ClipView.WidthRequest = frame.Width;
                        ClipView.HeightRequest = frame.Height;
                    }
                }

                // Only VisibleRect is invalidated; if it is empty, nothing is redrawn.
                SetNeedsDisplayInRect(VisibleRect);
            }
        }

        /// <summary>
        /// Passes lazy as false; the public Refresh below also passes force as false.
        /// </summary>
        void Refresh(bool force) { Refresh(force, false); }
        /// <summary>
        /// Refreshes the current instance.
        /// </summary>
        /// <remarks>Similar to Invalidate but also recalculates scroll ranges.</remarks>
        public void Refresh() { Refresh(false, false); }

        internal bool IsItemVisible(Guid guid)
        {
            return layoutManager.IsItemVisible(guid);
        }

        /// <summary>
        /// Returns the Guids of the visible items plus one page (Cols * Rows) before and after
        /// them, clamped to the list; every value is false. Example: first 20 and last 39 with Cols
        /// 5 and Rows 4 give indexes 0 to 59, capped at Count - 1. An empty dictionary means the
        /// layout has no visible range.
        /// </summary>
        internal Dictionary<Guid, bool> GetVisibleItems()
        {
            var temp = new Dictionary<Guid, bool>();

            if (layoutManager.FirstPartiallyVisible != -1 &&
                layoutManager.LastPartiallyVisible != -1)
            {
                int firstIndex = layoutManager.FirstPartiallyVisible;
                int lastIndex = layoutManager.LastPartiallyVisible;
                firstIndex -= (layoutManager.Cols * layoutManager.Rows);
                lastIndex += (layoutManager.Cols * layoutManager.Rows);
                firstIndex = Math.Min((mItems.Count - 1), Math.Max(0, firstIndex));
                lastIndex = Math.Min((mItems.Count - 1), Math.Max(0, lastIndex));

                for (int i = firstIndex; i <= lastIndex; i++)
                {
                    temp.Add(this.mItems[i].Guid, false);
                }
            }

            return temp;
        }

        #region Events

        private void vScrollBar_Scroll(object sender, System.EventArgs e)
        {
            Refresh();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Last frame seen by either the Frame setter or LayoutSubviews, so each size change
        /// reaches OnResize once rather than once from each of them.
        /// </summary>
        CGRect _prevFrame;
        public override CGRect Frame
        {
            get => base.Frame;
            set
            {
                // An equal frame returns early, which ends any nested resize and refresh passes.
                if (base.Frame == value)
                {
                    return;
                }

                var sizeChanged = base.Frame.Size != value.Size;
                _prevFrame = value;
                base.Frame = value;

                if (sizeChanged)
                {
                    OnResize(null);
                }
            }
        }

        /// <summary>
        /// Catches size changes that did not go through the Frame setter, such as changes made
        /// through Bounds, and then redraws in every case.
        /// </summary>
        public override void LayoutSubviews()
        {
            base.LayoutSubviews();

            var sizeChanged = _prevFrame.Size != Frame.Size;
            _prevFrame = Frame;

            if (sizeChanged)
            {
                OnResize(null);
            }

            SetNeedsDisplay();
        }

        #endregion

        #region Notifications

        /// <summary>
        /// OnResizeListView is raised before the layout is updated, so handlers see the old layout;
        /// the normal update runs after that.
        /// </summary>
        [Action("OnResize:")]
        protected void OnResize(Foundation.NSNotification notification)
        {
            if (OnResizeListView != null)
            {
                OnResizeListView(this, null);
            }
            updateScrollListViewNormal();
        }
        /// <summary>
        /// Updates the layout without forcing it, serves any pending DoEnsureVisible request for
        /// the first selected item, and refreshes.
        /// </summary>
        void updateScrollListViewNormal()
        {
            if (layoutManager != null)
            {
                layoutManager.Update();
            }
            // One-shot request from displayOfOneHorizontalRow. The request is dropped if the
            // selection has emptied since it was made.
            if (DoEnsureVisible)
            {
                DoEnsureVisible = false;
                if (SelectedItems.Count > 0)
                {
                    var selIdx = SelectedItems[0].Index;
                    EnsureVisible(selIdx);
                }
            }
            Refresh();
        }
        /// <summary>
        /// Forces the layout manager to recompute before refreshing. ViewOffset changes and the
        /// bounds notification use this path.
        /// </summary>
        void updateScrollListViewForce()
        {
            if (layoutManager != null)
            {
                layoutManager.Update(true);
            }
            Refresh();
        }
        [Action("OnBoundsChanged:")]
        void OnBoundsChanged(NSNotification notification)
        {
            updateScrollListViewForce();
        }

        #endregion
        /// <summary>
        /// Both invalidation overrides pass straight through to UIKit.
        /// </summary>
        public override void SetNeedsDisplay()
        {
            base.SetNeedsDisplay();
        }
        public override void SetNeedsDisplayInRect(CoreGraphics.CGRect rect)
        {
            base.SetNeedsDisplayInRect(rect);
        }

        #region BackgroundColor handling
        /// <summary>
        /// The colour is also kept in _bgColor, so Draw can fill cancelled or paused areas with it.
        /// </summary>
        public override UIColor BackgroundColor
        {
            get
            {
                return base.BackgroundColor;
            }
            set
            {
                _bgColor = value;
                base.BackgroundColor = value;
            }
        }
        UIKit.UIColor _bgColor;
        #endregion

        /// <summary>
        /// Draws only the part of the dirty rectangle that lies inside VisibleRect, under a lock so
        /// draws on this view do not overlap. The renderer reports canceled when PauseDisplay
        /// interrupts it. In that case, or whenever the view is paused, the area is filled with the
        /// background colour after the drag rectangle has been drawn.
        /// </summary>
        public override void Draw(CoreGraphics.CGRect dirtyRect)
        {
            lock (_lockobj4Draw)
            {
                var gCon = UIGraphics.GetCurrentContext();

                if (!disposed)
                {
                    if (mRenderer != null)
                    {
                        var drawRect = dirtyRect;
                        // Intersecting with an empty VisibleRect gives an empty rectangle, so
                        // nothing is drawn until VisibleRect has been set.
                        drawRect = CoreGraphics.CGRect.Intersect(drawRect, VisibleRect);
                        var clipIt = true;
                        bool canceled = false;
                        mRenderer.Render(gCon, drawRect, ref canceled);
                        if (navigationManager != null)
                        {
                            navigationManager.DrawMouseSelectedArea(gCon);
                        }

                        if ((canceled || PauseDisplay) && clipIt) // fills rect if paused or canceled
                        {
                            NSUtility.FillRectangle(_bgColor, drawRect);
                        }
                    }
                }
            }
        }

        #region Mouse actions

        /// <summary>
        /// Clears the popup and mouse-over state, passes the release to the navigation manager and
        /// records this view as the last touched view on the app delegate.
        /// </summary>
        public override void TouchesEnded(NSSet touches, UIEvent theEvent)
        {
            showingRateLabel = false;
            // Only the remembered indexes are cleared, and only while they still fall inside the
            // list.
            if (_preLabelMouseOverIndex >= 0 && _preLabelMouseOverIndex < Items.Count)
            {
                Items[_preLabelMouseOverIndex].isLabelMouseOver = false;
                _preLabelMouseOverIndex = -1;
            }
            if (_preRateMouseOverIndex >= 0 && _preRateMouseOverIndex < Items.Count)
            {
                Items[_preRateMouseOverIndex].isRateMouseOver = false;
                _preRateMouseOverIndex = -1;
            }

            navigationManager.MouseUp(theEvent);
            base.TouchesEnded(touches, theEvent);


            var app = UIApplication.SharedApplication.Delegate as AppDelegate;
            app.LastTouchedView = this;
        }

        /// <summary>
        /// Handles the second click of a double click on an inactive window. If
        /// MouseClickedWhenInactive recorded a location and this touch lands within 10 points of it
        /// on both axes, a double click is raised and MouseDown is skipped. Example: recorded (100,
        /// 200) and now (105, 195) differ by 5 on each axis, so the touch counts as a double click.
        /// </summary>
        public override void TouchesBegan(NSSet touches, UIEvent theEvent)
        {
            showingRateLabel = false;
            if (_preLabelMouseOverIndex >= 0 && _preLabelMouseOverIndex < Items.Count)
            {
                Items[_preLabelMouseOverIndex].isLabelMouseOver = false;
                _preLabelMouseOverIndex = -1;
            }
            if (_preRateMouseOverIndex >= 0 && _preRateMouseOverIndex < Items.Count)
            {
                Items[_preRateMouseOverIndex].isRateMouseOver = false;
                _preRateMouseOverIndex = -1;
            }

            if (isValidLocationMouseClickedWhenInactive)
            {
                if (m_timerMouseClickedWhenInactive != null) m_timerMouseClickedWhenInactive.Invalidate();

                // This is in window coordinates, the same space that MouseClickedWhenInactive
                // receives. The stored location is reset before the comparison, so it is used only
                // once.
                var locationThisTime = touches.ToArray<UITouch>().Last().LocationInView(null);
                var locationLastTime = LocationMouseClickedWhenInactive;
                ResetLocationMouseClickedWhenInactive();

                // 非アクティブ時に クリック ⇒ アクティブ  ⇒　連続して同じ箇所をクリック
                // ⇒ 非アクティブ時の クリック → ダブル クリックと同じように処理を進行する
                if (Abs(locationThisTime.X - locationLastTime.X) < 10.0 && Abs(locationThisTime.Y - locationLastTime.Y) < 10.0)
                {
                    navigationManager.MouseDoubleClicked();
                    return;
                }
            }

            // Every other touch starts a normal press.
            navigationManager.MouseDown(theEvent);
        }


        /// <summary>
        /// Single-tap handler. The location is in view coordinates shifted by the vertical scroll
        /// offset, and the navigation manager is told not to convert it again.
        /// </summary>
        void mouseClicked()
        {
            showingRateLabel = false;
            if (_preLabelMouseOverIndex >= 0 && _preLabelMouseOverIndex < Items.Count)
            {
                Items[_preLabelMouseOverIndex].isLabelMouseOver = false;
                _preLabelMouseOverIndex = -1;
            }
            if (_preRateMouseOverIndex >= 0 && _preRateMouseOverIndex < Items.Count)
            {
                Items[_preRateMouseOverIndex].isRateMouseOver = false;
                _preRateMouseOverIndex = -1;
            }
            var location = GestureClick.LocationInView(this);
            // Adding ContentOffset.Y maps the on-screen position to content coordinates for the
            // hit test.
            location.Y = location.Y + EnclosingScrollView.ContentOffset.Y;
            navigationManager.MouseUp(location, GestureClick.ModifierFlags);

            var app = UIApplication.SharedApplication.Delegate as AppDelegate;
            app.LastTouchedView = this;
        }

        /// <summary>
        /// MainWindow が Inactive だった時に受け取った Click 通知の処理。
        /// </summary>
        /// <param name="locationInWindow">マウスボタンを上げた時のマウスポインタのポジション</param>

        public void MouseClickedWhenInactive(CoreGraphics.CGPoint locationInWindow)
        {
            // Records the click location for the double-click check in TouchesBegan, cancels any
            // pending timer, and processes the click as a plain left click.
            showingRateLabel = false;
            if (_preLabelMouseOverIndex >= 0 && _preLabelMouseOverIndex < Items.Count)
            {
                Items[_preLabelMouseOverIndex].isLabelMouseOver = false;
                _preLabelMouseOverIndex = -1;
            }
            if (_preRateMouseOverIndex >= 0 && _preRateMouseOverIndex < Items.Count)
            {
                Items[_preRateMouseOverIndex].isRateMouseOver = false;
                _preRateMouseOverIndex = -1;
            }
            // MainWindow が非アクティブな時に受信した Click を処理する。
            var location = locationInWindow;
            LocationMouseClickedWhenInactive = location;
            if (m_timerMouseClickedWhenInactive != null)
            {
                m_timerMouseClickedWhenInactive.Invalidate(); m_timerMouseClickedWhenInactive = null;
            }

            // MouseClick ignores points that fall outside this view's frame.
            navigationManager.MouseClick(location);

            var app = UIApplication.SharedApplication.Delegate as AppDelegate;
            app.LastTouchedView = this;
        }

        /// <summary>
        /// Only the Changed state updates hover highlights; the began and ended states are ignored.
        /// </summary>
        [Action("Hovering:")]
        public void Hovering(UIHoverGestureRecognizer hover)
        {
            switch (hover.State)
            {
                case UIGestureRecognizerState.Changed:
                    RollOverRateLabel(hover.LocationInView(this));
                    break;
            }
        }

        /// <summary>
        /// Runs the single-click logic first, because the single-tap recognizer waits for this one
        /// to fail and so does not fire for a double tap. When more than one item is selected,
        /// processing stops here.
        /// </summary>
        void mouseDblClicked()
        {
            mouseClicked();
            if (SelectedItems.Count > 1) { return; }
            navigationManager.MouseDoubleClicked();
        }

        /// <summary>
        /// Finds the item under a point given in view coordinates by scanning every item's bounds;
        /// the last match wins. Without Command held, a right click on an unselected item makes it
        /// the only selection, while a right click on an item that is already selected keeps the
        /// current selection.
        /// </summary>
        public void mouseRightClicked(CGPoint location)
        {
            int itemIndex = -1;

            foreach (CtmListViewItem item in mItems)
            {
                CGRect rect = layoutManager.GetItemBounds(item.Index);
                if (rect.Contains(location.X + layoutManager.ItemAreaBounds.Left,
                    location.Y + layoutManager.ItemAreaBounds.Top))
                {
                    itemIndex = item.Index;
                }
            }

            // The itemIndex < Items.Count test guards the indexer.
            if (itemIndex != -1 && itemIndex < Items.Count && !navigationManager.ControlKey)
            {
                if (!mItems[itemIndex].Selected)
                {
                    foreach (CtmListViewItem item in mItems)
                        item.Selected = false;
                }
                // Selected is set through the property here, unlike the navigation manager's
                // paths, which write mSelected directly.
                mItems[itemIndex].Selected = true;
            }

            Refresh();
        }

        /// <summary>
        /// Does the same as TouchesEnded, but without the popup reset and the app delegate update.
        /// </summary>
        public void mouseUpLocal(NSSet touches, UIEvent theEvent)
        {
            navigationManager.MouseUp(theEvent);
            base.TouchesEnded(touches, theEvent);
        }
        /// <summary>
        /// Forwarded without calling base, so UIKit's default move handling does not run.
        /// </summary>
        public override void TouchesMoved(NSSet touches, UIEvent theEvent)
        {
            navigationManager.MouseDragged(theEvent);
        }

        public void MouseDoubleClicked(UIEvent theEvent)
        {
            navigationManager.MouseDoubleClicked(theEvent);
        }

        #endregion

        /// <summary>
        /// Can be called whether or not a timer exists. The timer is stopped, disposed and set to
        /// null, which lets PressesBegan create a fresh one.
        /// </summary>
        public void InvalidatePressTimer()
        {
            if (m_PressTimer != null)
            {
                m_PressTimer.Invalidate();
                m_PressTimer.Dispose();
                m_PressTimer = null;
            }
        }

        public bool IsDirectionKeyPressed
        {
            set
            {
                m_bDirectionKeyPressed = value;
            }
            get
            {
                return m_bDirectionKeyPressed;
            }
        }

        #region add for rateColStr

        /// <summary>
        /// An arrow key sends one KeyDown at once and, if it is still held after 500 ms, repeats
        /// every 0.1 s through m_PressTimer with the same event. Example: holding for 1.2 s gives
        /// the first step plus repeats at about 0.6, 0.7 and so on up to 1.2 s. Other keys send a
        /// single KeyDown. Because the method is async void, the part after the await runs after
        /// this override has returned.
        /// </summary>
        public override async void PressesBegan(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            // A new press stops any repeat left over from the previous key.
            InvalidatePressTimer();
            UIKeyboardHidUsage key = presses.ToArray().First().Key.KeyCode;
            if (key == UIKeyboardHidUsage.KeyboardUpArrow
                || key == UIKeyboardHidUsage.KeyboardDownArrow
                || key == UIKeyboardHidUsage.KeyboardLeftArrow
                || key == UIKeyboardHidUsage.KeyboardRightArrow)
            {
                m_bDirectionKeyPressed = true;

                navigationManager.KeyDown(evt);

                await Task.Delay(500);

                // Releasing the key during the wait cancels the repeat: PressesEnded calls KeyUp,
                // which clears this flag, and no timer is created.
                if (m_bDirectionKeyPressed)
                {
                    if (m_PressTimer == null)
                    {
                        m_PressTimer = NSTimer.CreateRepeatingScheduledTimer(0.1, new Action<NSTimer>((_a) =>
                        navigationManager.KeyDown(evt)
                        ));
                    }
                }
            }
            else
            {
                navigationManager.KeyDown(evt);
            }
        }

        /// <summary>
        /// Stops the repeat first, then lets the navigation manager raise the deferred
        /// SelectionChanged.
        /// </summary>
        public override void PressesEnded(NSSet<UIPress> presses, UIPressesEvent evt)
        {
            InvalidatePressTimer();
            navigationManager.KeyUp(evt);
        }
        #endregion

        #region IDisposable members

        /// <summary>
        /// The changeFrame loop checks this on each pass; Dispose sets it to false to end the loop.
        /// </summary>
        bool bThreadRunningFlg = true;

        /// <summary>
        /// Removes notification observers on every call. On the first disposing call it also stops
        /// the frame loop and disposes the renderer. disposed becomes true on the first call either
        /// way, which turns later Refresh and Draw calls into no-ops. Base disposal runs only while
        /// the native handle is still valid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            NSNotificationCenter.DefaultCenter.RemoveObserver(this);
            if (!disposed)
            {
                if (disposing)
                {
                    bThreadRunningFlg = false;
                    if (mRenderer != null)
                    {
                        mRenderer.Dispose();
                        mRenderer = null;
                    }

                    disposed = true;
                }

                disposed = true;
            }

            if (_trackingArea != null)
            {
                _trackingArea.Dispose();
                _trackingArea = null;
            }

            if (this.Handle != IntPtr.Zero)
                base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Each raiser method below invokes its event only when the event has subscribers.
        /// </summary>
        protected virtual void OnCacheError(CacheErrorEventArgs e)
        {
            if (CacheError != null)
            {
                CacheError(this, e);
            }
        }
        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            if (ItemClick != null)
            {
                ItemClick(this, e);
            }
        }
        protected virtual void OnItemCheckBoxClick(ItemEventArgs e)
        {
            if (ItemCheckBoxClick != null)
            {
                ItemCheckBoxClick(this, e);
            }
        }

        internal virtual void OnItemCheckBoxClickInternal(CtmListViewItem item)
        {
            OnItemCheckBoxClick(new ItemEventArgs(item));
        }

        protected virtual void OnItemHover(ItemHoverEventArgs e)
        {
            if (ItemHover != null)
            {
                ItemHover(this, e);
            }
        }
        protected virtual void OnItemDoubleClick(ItemClickEventArgs e)
        {
            if (ItemDoubleClick != null)
            {
                ItemDoubleClick(this, e);
            }
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        /// <summary>
        /// Raises SelectionChanged with null arguments. The collections and the navigation manager
        /// call this after they change selection flags.
        /// </summary>
        internal void OnSelectionChangedInternal()
        {
            OnSelectionChanged(null);
        }
        protected virtual void OnThumbnailCached(ThumbnailCachedEventArgs e)
        {
            if (ThumbnailCached != null)
            {
                ThumbnailCached(this, e);
            }
        }

        /// <summary>
        /// Raises CacheError even when the item is gone, passing a null item in the arguments.
        /// </summary>
        internal void OnCacheErrorInternal(System.Guid guid, System.Exception error,
            CacheThread cacheThread)
        {
            CtmListViewItem item = null;

            // Ignore in case an item to raise the event for is missing.
            // This could happen to the delay between a date arrival
            // from the thumbnail cache thread and the invokation that is caused by it.
            mItems.TryGetValue(guid, out item);

            OnCacheError(new CacheErrorEventArgs(item, error, cacheThread));
        }

        /// <summary>
        /// Drops the notification when the Guid no longer names an item, unlike
        /// OnCacheErrorInternal.
        /// </summary>
        internal void OnThumbnailCachedInternal(System.Guid guid,
            SKImage thumbnail, CGSize size, bool thumbnailImage)
        {
            CtmListViewItem item = null;
            if (mItems.TryGetValue(guid, out item))
            {
                OnThumbnailCached(new ThumbnailCachedEventArgs(item, thumbnail, size, thumbnailImage));
            }
        }
        protected virtual void OnItemCollectionChanged(ItemCollectionChangedEventArgs e)
        {
            if (ItemCollectionChanged != null)
            {
                ItemCollectionChanged(this, e);
            }
        }



        /// <summary>
        /// Same rule: an unknown Guid raises nothing.
        /// </summary>
        internal void OnThumbnailCachingInternal(Guid guid, CGSize size)
        {
            CtmListViewItem item = null;
            if (mItems.TryGetValue(guid, out item))
            {
                OnThumbnailCaching(new ThumbnailCachingEventArgs(item, size));
            }
        }

        protected virtual void OnThumbnailCaching(ThumbnailCachingEventArgs e)
        {
            if (ThumbnailCaching != null)
            {
                ThumbnailCaching(this, e);
            }
        }

        /// <summary>
        /// Selects the first item whose FileName matches exactly; the rules are in the navigation
        /// manager's method of the same name.
        /// </summary>
        public bool SelectFileName(string fileName)
        {
            return navigationManager.SelectFileName(fileName);
        }

        CGRect _VisibleRect;
        /// <summary>
        /// Stored value that Refresh, Draw and drag selection read as the shown part of the
        /// content. This class never computes it itself.
        /// </summary>
        public CGRect VisibleRect
        {
            get { return _VisibleRect; }
            set { _VisibleRect = value; }
        }

        /// <summary>
        /// Negative coordinates are clamped to 0, and the scroll is not animated.
        /// </summary>
        public void ScrollPoint(CGPoint scrollPoint)
        {
            if (scrollPoint.X < 0)
            {
                scrollPoint.X = 0;
            }
            if (scrollPoint.Y < 0)
            {
                scrollPoint.Y = 0;
            }
            EnclosingScrollView.SetContentOffset(scrollPoint, false);
        }

        /// <summary>
        /// ConvertPointFromView applied to the window origin gives the offset between window and
        /// view, so adding it turns a window point into a view point. Top is then added, and
        /// HitTest subtracts it again right afterwards.
        /// </summary>
        public CGPoint ConvertPointFromViewCustom(CGPoint pt, CtmListView list)
        {
            CGPoint origin = ConvertPointFromView(CGPoint.Empty, null);
            pt.X += origin.X;
            pt.Y += origin.Y;
            pt.Y = pt.Y + layoutManager.ItemAreaBounds.Top;
            return pt;
        }

        /// <summary>
        /// Installs the context menu interaction only once; a non-null HandleContextMenu marks it
        /// as installed.
        /// </summary>
        public void SetContextMenu()
        {
            if (HandleContextMenu == null)
            {
                HandleContextMenu = new CtmListViewMenuDelegate();
                if (HandleContextMenu != null)
                {
                    HandleContextMenu.SetListView(this);
                }
                var interaction = new UIContextMenuInteraction(HandleContextMenu);
                AddInteraction(interaction);
            }
        }

        /// <summary>
        /// Same one-time installation, for the XE menu delegate.
        /// </summary>
        public void SetContextXEMenu()
        {
            if (HandleContextXEMenu == null)
            {
                HandleContextXEMenu = new CtmListViewXEMenuDelegate();
                var interaction = new UIContextMenuInteraction(HandleContextXEMenu);
                AddInteraction(interaction);
            }
        }

        /// <summary>
        /// Ordered item list plus a Guid dictionary. Every insert and remove keeps each item's
        /// stored mIndex equal to its list position and the dictionary equal to the list, sets
        /// collectionModified and raises ItemCollectionChanged. Add and Insert skip an item whose
        /// FileName matches an existing one, ignoring case.
        /// </summary>
        public class CtmListViewItemCollection : IList<CtmListViewItem>, System.Collections.ICollection, System.Collections.IList
        {
            List<CtmListViewItem> mItems;
            internal CtmListView mCtmListView;
            /// <summary>
            /// The focused item, or null. It is cleared when that item is removed or the collection
            /// is cleared.
            /// </summary>
            CtmListViewItem mFocused;
            /// <summary>
            /// Must hold exactly the items in mItems, keyed by Guid. A second item with the same
            /// Guid makes Dictionary.Add throw.
            /// </summary>
            Dictionary<Guid, CtmListViewItem> lookUp;

            /// <summary>
            /// Set to true by every change; nothing in this class resets it.
            /// </summary>
            internal bool collectionModified;
            #region Constructors

            internal CtmListViewItemCollection(CtmListView owner)
            {
                mItems = new List<CtmListViewItem>();
                lookUp = new Dictionary<Guid, CtmListViewItem>();
                mFocused = null;
                mCtmListView = owner;
                collectionModified = true;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets the number of elements actually contained in the collection.
            /// </summary>
            public int Count
            {
                get { return mItems.Count; }
            }


            /// <summary>
            /// Gets a value indicating whether the collection is read-only.
            /// </summary>
            public bool IsReadOnly
            {
                get { return false; }
            }

            /// <summary>
            /// On a real change, the new value is also stored as the last focused item and the view
            /// refreshes. Clearing focus through this setter therefore also clears LastFocusedItem,
            /// while Clear and removal reset mFocused directly and leave it untouched.
            /// </summary>
            public CtmListViewItem FocusedItem
            {
                get { return mFocused; }
                set
                {
                    CtmListViewItem oldFocusedItem = mFocused;
                    mFocused = value;

                    if (oldFocusedItem != mFocused && mCtmListView != null)
                    {
                        mLastFocused = value;
                        mCtmListView.Refresh();
                    }
                }
            }

            /// <summary>
            /// The last item which had focus, or null if none did.
            /// </summary>
            CtmListViewItem mLastFocused;
            /// <summary>
            /// KeyDown reads this when no item has focus, so keyboard navigation resumes near the
            /// old position.
            /// </summary>
            public CtmListViewItem LastFocusedItem
            {
                get { return mLastFocused; }
                set { mLastFocused = value; }
            }
            /// <summary>
            /// Gets the CtmListView owning this collection.
            /// </summary>
            [Category("Behavior"), Browsable(false), Description("Gets the CtmListView owning this collection.")]
            public CtmListView CtmListView
            {
                get { return mCtmListView; }
            }
            /// <summary>
            /// Gets or sets the item at the specified index.
            /// </summary>
            [Category("Behavior"), Browsable(false), Description("Gets or sets the item at the specified index.")]
            public CtmListViewItem this[int index]
            {
                // Negative indexes and an empty list return null instead of throwing; an index at
                // or past Count still throws.
                get { if (index < 0 || mItems == null || mItems.Count == 0) return null; else return mItems[index]; }
                // Replaces the item at an index. The new item takes the index, focus passes to it
                // if the old item had it, the Guid lookup is updated and the old thumbnail is
                // dropped. The old item is not disposed, the duplicate file name check does not
                // run and no ItemCollectionChanged is raised. SelectionChanged fires when the
                // selected state differs.
                set
                {
                    CtmListViewItem newItem = value;
                    CtmListViewItem oldItem = mItems[index];

                    if (mItems[index] == mFocused)
                        mFocused = newItem;

                    bool selected = mItems[index].Selected;

                    newItem.mIndex = index;

                    if (mCtmListView != null)
                    {
                        newItem.mCtmListView = mCtmListView;
                    }

                    newItem.owner = this;

                    mItems[index] = newItem;

                    lookUp.Remove(oldItem.Guid);
                    lookUp.Add(newItem.Guid, newItem);

                    collectionModified = true;

                    if (mCtmListView != null)
                    {
                        mCtmListView.thumbnailCache.Remove(oldItem.Guid);
                        if (mCtmListView.CacheMode == CacheMode.Continuous)
                        {
                            mCtmListView.thumbnailCache.Add(newItem.Guid, newItem.Adaptor,
                                newItem.VirtualItemKey, mCtmListView.ThumbnailSize,
                                mCtmListView.UseEmbeddedThumbnails,
                                mCtmListView.AutoRotateThumbnails,
                                (mCtmListView.UseWIC == UseWIC.Never || mCtmListView.UseWIC == UseWIC.ThumbnailsOnly));
                        }

                        if (newItem.Selected != selected)
                        {
                            mCtmListView.OnSelectionChanged(null);
                        }
                    }
                }
            }
            /// <summary>
            /// Throws KeyNotFoundException for an unknown Guid; TryGetValue is the form that does
            /// not throw.
            /// </summary>
            [Category("Behavior"), Browsable(false), Description("Gets or sets the item with the specified Guid.")]
            internal CtmListViewItem this[Guid guid]
            {
                get { return lookUp[guid]; }
            }
            #endregion

            #region Methods

            /// <summary>
            /// Adds an item to the collection using the specified Adaptor.
            /// </summary>
            /// <param name="item">An item.</param>
            /// <param name="adaptor">An Adaptor.</param>
            public void Add(CtmListViewItem item, CtmListViewItemAdaptor adaptor)
            {
                // A duplicate is rejected without notice, and no Refresh happens here. AddRange
                // refreshes once for the whole batch, while single adds rely on the caller to
                // refresh.
                AddInternal(item, adaptor);

                if (mCtmListView != null && item.Selected)
                {
                    // SelectionChanged is raised when the added item arrives already selected.
                    mCtmListView.OnSelectionChangedInternal();
                }
            }

            /// <summary>
            /// Adds an item to the collection.
            /// </summary>
            /// <param name="item">An item.</param>
            public void Add(CtmListViewItem item)
            {
                // Uses the owning view's default adaptor, so the collection must have an owner.
                Add(item, mCtmListView.defaultAdaptor);
            }

            /// <summary>
            /// Adds an item to the collection using the specified Adaptor with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="item">An item.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            /// <param name="adaptor">An Adaptor.</param>
            public void Add(CtmListViewItem item, SKImage initialThumbnail, CtmListViewItemAdaptor adaptor)
            {
                // The initial thumbnail is handed to the cache inside InsertInternal and then
                // cleared from the item.
                item.clonedThumbnail = initialThumbnail;
                Add(item, adaptor);
            }

            /// <summary>
            /// Adds an item to the collection with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="item">An item.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            public void Add(CtmListViewItem item, SKImage initialThumbnail)
            {
                Add(item, initialThumbnail, mCtmListView.defaultAdaptor);
            }

            /// <summary>
            /// Adds an item based on a specified file name.
            /// </summary>
            /// <param name="filename">A file name.</param>
            public void Add(string filename)
            {
                Add(filename, (SKImage)null);
            }

            /// <summary>
            /// Adds an item based on a specified file name with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="filename">A file name.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            public void Add(string filename, SKImage initialThumbnail)
            {
                var item = new CtmListViewItem(filename, true);
                item.mAdaptor = mCtmListView.defaultAdaptor;
                item.clonedThumbnail = initialThumbnail;
                Add(item);
            }



            /// <summary>
            /// Adds a keyed item with specified display string to the collection using the specified Adaptor.
            /// </summary>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            /// <param name="adaptor">An Adaptor.</param>
            public void Add(object key, string text, CtmListViewItemAdaptor adaptor)
            {
                Add(key, text, null, adaptor);
            }

            /// <summary>
            /// Adds a keyed item with specified display string to the collection.
            /// </summary>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            public void Add(object key, string text)
            {
                Add(key, text, mCtmListView.defaultAdaptor);
            }
            /// <summary>
            /// Builds the item from both file info objects and adds it with the default adaptor,
            /// subject to the duplicate file name check.
            /// </summary>
            public void Add(string filename, string text, ImageFileInfo imageFileInfo, ImageFileInfo imageFileInfoX3I)
            {
                var item = new CtmListViewItem(filename, text, imageFileInfo, imageFileInfoX3I);
                item.mAdaptor = mCtmListView.defaultAdaptor;
                Add(item);
            }
            /// <summary>
            /// Adds a keyed item with specified display string to the collection using the specified Adaptor with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            /// <param name="adaptor">An Adaptor.</param>
            public void Add(object key, string text, SKImage initialThumbnail, CtmListViewItemAdaptor adaptor)
            {
                CtmListViewItem item = new CtmListViewItem(key, text);
                item.clonedThumbnail = initialThumbnail;
                Add(item, adaptor);
            }

            /// <summary>
            /// Adds a keyed item with specified display string to the collection with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            public void Add(object key, string text, SKImage initialThumbnail)
            {
                Add(key, text, initialThumbnail, mCtmListView.defaultAdaptor);
            }

            /// <summary>
            /// Adds an array of items to the collection using the specified Adaptor.
            /// </summary>
            /// <param name="items">An array of items.</param>
            /// <param name="adaptor">An Adaptor.</param>
            public void AddRange(CtmListViewItem[] items, CtmListViewItemAdaptor adaptor)
            {
                // Each item goes through the single Add, with its duplicate check and events, and
                // the view is refreshed once at the end.
                foreach (CtmListViewItem item in items)
                {
                    Add(item, adaptor);
                }
                if (mCtmListView != null) { mCtmListView.Refresh(); }
            }

            /// <summary>
            /// Adds an array of items to the collection.
            /// </summary>
            /// <param name="items">An array of items.</param>
            public void AddRange(CtmListViewItem[] items)
            {
                AddRange(items, mCtmListView.defaultAdaptor);
            }

            /// <summary>
            /// Adds an array of items based on specified file names.
            /// </summary>
            /// <param name="filenames">An array of file names.</param>
            public void AddRange(string[] filenames)
            {
                // Items are built from the names first and then added with the default adaptor.
                var items = new CtmListViewItem[filenames.Length];

                for (int i = 0; i < filenames.Length; ++i)
                    items[i] = new CtmListViewItem(filenames[i], true);
                AddRange(items);
            }

            /// <summary>
            /// Removes all items from the collection.
            /// </summary>
            public void Clear()
            {
                // Items are disposed before the list is cleared. References kept elsewhere, such
                // as in SafeItems, point at disposed items until those lists are cleared too.
                foreach (CtmListViewItem item in mItems) { item.Dispose(); }
                mItems.Clear();


                mFocused = null;
                lookUp.Clear();
                collectionModified = true;

                // The cache and the selection are cleared, and SelectionChanged is raised even
                // when nothing was selected.
                if (mCtmListView != null)
                {
                    mCtmListView.thumbnailCache.Clear();
                    mCtmListView.SelectedItems.Clear();
                    mCtmListView.Refresh();
                }

                // Raised with the Refresh action and a null item.
                mCtmListView.OnItemCollectionChanged(new ItemCollectionChangedEventArgs(System.ComponentModel.CollectionChangeAction.Refresh, null));
            }

            /// <summary>
            /// Determines whether an item is in the collection.
            /// </summary>
            /// <param name="item">An item.</param>
            /// <returns>true if an item is found in the collection; otherwise, false.</returns>
            public bool Contains(CtmListViewItem item)
            {
                return mItems.Contains(item);
            }

            /// <summary>
            /// Returns an enumerator that can iterate through the items.
            /// </summary>
            /// <returns>An IEnumerator for the entire collection.</returns>
            public IEnumerator<CtmListViewItem> GetEnumerator()
            {
                return mItems.GetEnumerator();
            }

            /// <summary>
            /// Inserts a item into the collection at the specified index using the specified Adaptor.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="item">An item.</param>
            /// <param name="adaptor">An Adaptor.</param>
            public void Insert(int index, CtmListViewItem item, CtmListViewItemAdaptor adaptor)
            {
                // InsertInternal shifts the stored indexes of later items. SelectionChanged is
                // raised when the new item is selected, and the view refreshes.
                InsertInternal(index, item, adaptor);

                if (mCtmListView != null)
                {
                    if (item.Selected) { mCtmListView.OnSelectionChangedInternal(); }
                    mCtmListView.Refresh();
                }
            }

            /// <summary>
            /// Inserts a item into the collection at the specified index.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="item">An item.</param>
            public void Insert(int index, CtmListViewItem item)
            {
                // Uses the default adaptor; an index outside 0..Count makes List.Insert throw
                // after the later indexes have already been shifted.
                Insert(index, item, mCtmListView.defaultAdaptor);
            }

            /// <summary>
            /// Inserts an item based on a specified file name into the collection at the specified index.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="filename">A file name.</param>
            public void Insert(int index, string filename)
            {
                // File-based insert with no initial thumbnail.
                Insert(index, new CtmListViewItem(filename, true));
            }

            /// <summary>
            /// Inserts an item based on a specified file name into the collection at the specified index,
            /// with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="filename">A file name.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            public void Insert(int index, string filename, SKImage initialThumbnail)
            {
                CtmListViewItem item = new CtmListViewItem(filename, true);
                item.clonedThumbnail = initialThumbnail;
                Insert(index, item);
            }

            /// <summary>
            /// Inserts an keyed item with specified display string into the collection at the specified index
            /// using the specified Adaptor.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            /// <param name="adaptor">A specified Adaptor.</param>
            public void Insert(int index, object key, string text, CtmListViewItemAdaptor adaptor)
            {
                Insert(index, key, text, null, adaptor);
            }

            /// <summary>
            /// Inserts an keyed item with specified display string into the collection at the specified index.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            public void Insert(int index, object key, string text)
            {
                Insert(index, key, text, mCtmListView.defaultAdaptor);
            }

            /// <summary>
            /// Inserts an keyed item with specified display string into the collection at the specified index
            /// using the specified Adaptor with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            /// <param name="adaptor">A specified Adaptor.</param>
            public void Insert(int index, object key, string text, SKImage initialThumbnail, CtmListViewItemAdaptor adaptor)
            {
                CtmListViewItem item = new CtmListViewItem(key, text);
                item.clonedThumbnail = initialThumbnail;
                Insert(index, item, adaptor);
            }

            /// <summary>
            /// Inserts an keyed item with specified display string into the collection at the specified index
            /// with a thumbnail being displayed for the item initially.
            /// </summary>
            /// <param name="index">The zero-based index location at which to insert the item.</param>
            /// <param name="key">A key value.</param>
            /// <param name="text">A display string.</param>
            /// <param name="initialThumbnail">A thumbnail image displayed for the item initially.</param>
            public void Insert(int index, object key, string text, SKImage initialThumbnail)
            {
                Insert(index, key, text, initialThumbnail, mCtmListView.defaultAdaptor);
            }

            /// <summary>
            /// Removes a item from the collection.
            /// </summary>
            /// <param name="item">An item to remove.</param>
            public bool Remove(CtmListViewItem item)
            {
                // Removes the item and its cached thumbnail, raising SelectionChanged when the
                // item was selected. Returns whether the list held it.
                bool retval = RemoveInternal(item, true);

                if (mCtmListView != null)
                {
                    if (item.Selected)
                    {
                        mCtmListView.OnSelectionChangedInternal();
                    }
                    mCtmListView.Refresh();
                }

                return retval;
            }



            /// <summary>
            /// Removes a item from the collection at a specified index.
            /// </summary>
            /// <param name="index">The zero-based index of the item to remove.</param>
            public void RemoveAt(int index)
            {
                // The item is looked up first, so an invalid index throws from the list indexer
                // before anything changes.
                Remove(mItems[index]);
            }
            #endregion

            #region Internal Methods

            /// <summary>
            /// Each of these column helpers passes the Guid on to every item in list order.
            /// </summary>
            internal void AddCustomColumn(Guid guid)
            {
                for (int i = 0; i < mItems.Count; i++)
                {
                    mItems[i].AddSubItemText(guid);
                }
            }

            internal bool ContainsKey(Guid guid)
            {
                return lookUp.ContainsKey(guid);
            }
            internal bool TryGetValue(Guid guid, out CtmListViewItem item)
            {
                return lookUp.TryGetValue(guid, out item);
            }
            internal void RemoveCustomColumn(Guid guid)
            {
                for (int i = 0; i < mItems.Count; i++)
                {
                    mItems[i].RemoveSubItemText(guid);
                }
            }

            internal void RemoveAllCustomColumns()
            {
                for (int i = 0; i < mItems.Count; i++)
                {
                    mItems[i].RemoveAllSubItemTexts();
                }
            }

            /// <summary>
            /// Appending is InsertInternal with index -1.
            /// </summary>
            internal bool AddInternal(CtmListViewItem item, CtmListViewItemAdaptor adaptor)
            {
                return InsertInternal(-1, item, adaptor);
            }

            /// <summary>
            /// Returns false without changes when no view owns the collection, or when an item with
            /// the same FileName, compared ignoring case, is already present. The check scans the
            /// list, so adding n items costs O(n²) comparisons. Items without a file name are not
            /// checked. Example: inserting at 2 into items with indexes 0..3 moves the old 2 and 3
            /// to 3 and 4 before the new item takes 2.
            /// </summary>
            internal bool InsertInternal(int index, CtmListViewItem item, CtmListViewItemAdaptor adaptor)
            {
                if (mCtmListView == null)
                    return false;

                //check to make sure not adding duplicate items
                if (!String.IsNullOrEmpty(item.FileName)
                    && mItems.Exists(a => string.Compare(a.FileName, item.FileName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return false;
                }

                item.owner = this;
                item.mAdaptor = adaptor;

                if (index == -1)
                {
                    item.mIndex = mItems.Count;
                    mItems.Add(item);
                }
                else
                {
                    item.mIndex = index;

                    //update all items past this index that their index has been updated.
                    for (int i = index; i < mItems.Count; i++)
                    {
                        mItems[i].mIndex++;
                    }

                    mItems.Insert(index, item);
                }

                lookUp.Add(item.Guid, item);

                collectionModified = true;

                item.mCtmListView = mCtmListView;

                //add the bitmap afterwards
                if (item.clonedThumbnail != null)
                {
                    // A supplied thumbnail is stored in the cache under the item's Guid and then
                    // released from the item, so only the cache refers to it afterwards.
                    mCtmListView.thumbnailCache.Add(item.Guid, item.Adaptor, item.VirtualItemKey, mCtmListView.ThumbnailSize, item.clonedThumbnail,
                        mCtmListView.UseEmbeddedThumbnails, mCtmListView.AutoRotateThumbnails, mCtmListView.UseWIC == UseWIC.Never || mCtmListView.UseWIC == UseWIC.ThumbnailsOnly);
                    item.clonedThumbnail = null;
                }

                mCtmListView.OnItemCollectionChanged(new ItemCollectionChangedEventArgs(System.ComponentModel.CollectionChangeAction.Add, item));
                return true;
            }

            internal void RemoveInternal(CtmListViewItem item)
            {
                RemoveInternal(item, true);
            }



            /// <summary>
            /// The indexes of later items are decremented before the removal, so they match their
            /// positions afterwards. With removeFromCache false, the cached thumbnail stays.
            /// Returns the result of List.Remove.
            /// </summary>
            internal bool RemoveInternal(CtmListViewItem item, bool removeFromCache)
            {
                //update all items past that we removed that their index has been updated
                for (int i = item.mIndex + 1; i < mItems.Count; i++)
                {
                    mItems[i].mIndex--;
                }

                if (item == mFocused)
                {
                    mFocused = null;
                }

                if (removeFromCache && mCtmListView != null)
                {
                    mCtmListView.thumbnailCache.Remove(item.Guid);
                }

                bool result = mItems.Remove(item);
                lookUp.Remove(item.Guid);

                collectionModified = true;

                if (mCtmListView != null)
                {
                    mCtmListView.OnItemCollectionChanged(
                        new ItemCollectionChangedEventArgs(System.ComponentModel.CollectionChangeAction.Remove, item));
                }

                return result;
            }

            /// <summary>
            /// Returns the item's stored index without checking that it belongs to this collection.
            /// </summary>
            internal int IndexOf(CtmListViewItem item)
            {
                return item.Index;
            }
            /// <summary>
            /// Returns -1 for an unknown Guid.
            /// </summary>
            internal int IndexOf(Guid guid)
            {
                CtmListViewItem item = null;
                if (lookUp.TryGetValue(guid, out item))
                {
                    return item.Index;
                }
                else
                {
                    return -1;
                }
            }
            #endregion
            private void AddRemoveGroupItem(int index, bool add)
            {
            }

            void ICollection<CtmListViewItem>.CopyTo(CtmListViewItem[] array, int arrayIndex)
            {
                mItems.CopyTo(array, arrayIndex);
            }

            /// <summary>
            /// This interface form searches the list, while the object form below returns the
            /// stored index instead.
            /// </summary>
            [Obsolete("Use CtmListViewItem.Index property instead.")]
            int IList<CtmListViewItem>.IndexOf(CtmListViewItem item)
            {
                return mItems.IndexOf(item);
            }

            /// <summary>
            /// Only arrays typed CtmListViewItem[] are accepted.
            /// </summary>
            void System.Collections.ICollection.CopyTo(Array array, int index)
            {
                if (!(array is CtmListViewItem[]))
                {
                    throw new System.ArgumentException(
                        "An array of CtmListViewItem is required.", "array");
                }
                mItems.CopyTo((CtmListViewItem[])array, index);
            }
            int System.Collections.ICollection.Count
            {
                get { return mItems.Count; }
            }
            bool System.Collections.ICollection.IsSynchronized
            {
                get
                {
                    return false;
                }
            }
            /// <summary>
            /// Not supported, so callers that need a lock must supply their own object.
            /// </summary>
            object System.Collections.ICollection.SyncRoot
            {
                get
                {
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Returns the item's list position after adding it, or -1 when it was rejected as a
            /// duplicate.
            /// </summary>
            int System.Collections.IList.Add(object value)
            {
                if (!(value is CtmListViewItem))
                {
                    throw new System.ArgumentException(
                        "An object of type CtmListViewItem is required.", "value");
                }

                CtmListViewItem item = (CtmListViewItem)value;
                this.Add(item);
                return mItems.IndexOf(item);
            }
            bool System.Collections.IList.Contains(object value)
            {
                if (!(value is CtmListViewItem))
                {
                    throw new System.ArgumentException(
                        "An object of type CtmListViewItem is required.", "value");
                }
                return mItems.Contains((CtmListViewItem)value);
            }
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return mItems.GetEnumerator();
            }
            int System.Collections.IList.IndexOf(object value)
            {
                if (!(value is CtmListViewItem))
                {
                    throw new System.ArgumentException(
                        "An object of type CtmListViewItem is required.", "value");
                }
                return IndexOf((CtmListViewItem)value);
            }
            void System.Collections.IList.Insert(int index, object value)
            {
                if (!(value is CtmListViewItem))
                {
                    throw new System.ArgumentException(
                        "An object of type CtmListViewItem is required.", "value");
                }
                this.Insert(index, (CtmListViewItem)value);
            }
            bool System.Collections.IList.IsFixedSize
            {
                get { return false; }
            }
            void System.Collections.IList.Remove(object value)
            {
                if (!(value is CtmListViewItem))
                {
                    throw new System.ArgumentException("An object of type CtmListViewItem is required.", "value");
                }

                CtmListViewItem item = (CtmListViewItem)value;
                Remove(item);
            }
            object System.Collections.IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (!(value is CtmListViewItem))
                        throw new System.ArgumentException("An object of type CtmListViewItem is required.", "value");
                    this[index] = (CtmListViewItem)value;
                }
            }
        }

        /// <summary>
        /// Read-only view of Items with no storage of its own: each member scans the owner's items
        /// for Selected and Enabled. Count is O(n), and the indexer walks from the start, so a loop
        /// over SelectedItems[i] costs O(n²).
        /// </summary>
        public class CtmListViewSelectedItemCollection : IList<CtmListViewItem>
        {

            internal CtmListView mCtmListView;

            internal CtmListViewSelectedItemCollection(CtmListView owner)
            {
                mCtmListView = owner;
            }

            /// <summary>
            /// Gets the number of elements contained in the collection.
            /// </summary>
            [Category("Behavior"), Browsable(true), Description("Gets the number of elements contained in the collection.")]
            public int Count
            {
                // Disabled items are not counted, even when their Selected flag is set.
                get
                {
                    int selectedCount = 0;

                    foreach (CtmListViewItem item in mCtmListView.mItems)
                    {
                        if (item.Selected && item.Enabled) selectedCount++;
                    }

                    return selectedCount;
                }
            }

            /// <summary>
            /// Gets a value indicating whether the collection is read-only.
            /// </summary>
            [Category("Behavior"), Browsable(false), Description("Gets a value indicating whether the collection is read-only.")]
            public bool IsReadOnly
            {
                get { return true; }
            }

            /// <summary>
            /// Gets the CtmListView owning this collection.
            /// </summary>
            [Category("Behavior"), Browsable(false), Description("Gets the CtmListView owning this collection.")]
            public CtmListView CtmListView
            {
                get { return mCtmListView; }
            }

            /// <summary>
            /// Gets or sets the item at the specified index
            /// </summary>
            [Category("Behavior"), Browsable(false), Description("Gets or sets the item at the specified index")]
            public CtmListViewItem this[int index]
            {
                // Walks the enumerator to the given position; past the end it throws
                // ArgumentException.
                get
                {
                    int i = 0;

                    foreach (CtmListViewItem item in this)
                    {
                        if (i == index)
                        {
                            return item;
                        }

                        i++;
                    }

                    throw new System.ArgumentException("No item with the given index exists.", "index");
                }
            }

            /// <summary>
            /// Determines whether an item is in the collection.
            /// </summary>
            /// <param name="item">An item.</param>
            /// <returns>true if item is found in the collection; otherwise, false.</returns>
            public bool Contains(CtmListViewItem item)
            {
                return item.Selected && item.Enabled && mCtmListView.Items.Contains(item);
            }

            /// <summary>
            /// Returns an enumerator that can iterate through the items.
            /// </summary>
            /// <returns>An IEnumerator for the entire collection.</returns>
            public IEnumerator<CtmListViewItem> GetEnumerator()
            {
                // Returns a fresh enumerator over the owner's item collection on each call.
                return new CtmListViewSelectedItemEnumerator(mCtmListView.mItems);
            }

            /// <summary>
            /// Clearing without an argument always raises SelectionChanged.
            /// </summary>
            internal void Clear()
            {
                Clear(true);
            }

            /// <summary>
            /// Writes mSelected directly, so the items' Selected setter side effects do not run.
            /// SelectionChanged is raised once at the end when raiseEvent is true. Clearing the
            /// current item's flag does not disturb the walk, which advances by index.
            /// </summary>
            internal void Clear(bool raiseEvent)
            {
                foreach (CtmListViewItem item in this)
                {
                    item.mSelected = false;
                }

                if (raiseEvent && mCtmListView != null)
                {
                    mCtmListView.OnSelectionChangedInternal();
                }
            }
            /// <summary>
            /// All of the generic mutating members throw; selection changes go through the items'
            /// own flags.
            /// </summary>
            void ICollection<CtmListViewItem>.Add(CtmListViewItem item)
            {
                throw new System.NotSupportedException();
            }

            void ICollection<CtmListViewItem>.Clear()
            {
                throw new System.NotSupportedException();
            }

            void ICollection<CtmListViewItem>.CopyTo(CtmListViewItem[] array, int arrayIndex)
            {
                throw new System.NotSupportedException();
            }

            [Obsolete("Use CtmListViewItem.Index property instead.")]
            int IList<CtmListViewItem>.IndexOf(CtmListViewItem item)
            {
                throw new System.NotSupportedException();
            }

            void IList<CtmListViewItem>.Insert(int index, CtmListViewItem item)
            {
                throw new System.NotSupportedException();
            }

            bool ICollection<CtmListViewItem>.Remove(CtmListViewItem item)
            {
                throw new System.NotSupportedException();
            }




            void IList<CtmListViewItem>.RemoveAt(int index)
            {
                throw new System.NotSupportedException();
            }

            CtmListViewItem IList<CtmListViewItem>.this[int index]
            {
                get
                {
                    throw new System.NotSupportedException();
                }
                set
                {
                    throw new System.NotSupportedException();
                }
            }

            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            /// <summary>
            /// Walks the owner's items by position and yields those that are both selected and
            /// enabled.
            /// </summary>
            internal class CtmListViewSelectedItemEnumerator : IEnumerator<CtmListViewItem>
            {

                CtmListViewItemCollection owner;
                int current;

                /// <summary>
                /// Guid of the item yielded last; an item with that same Guid is not yielded twice
                /// in a row.
                /// </summary>
                Guid lastItem;

                public CtmListViewSelectedItemEnumerator(CtmListViewItemCollection collection)
                {
                    owner = collection;
                    current = -1;
                    lastItem = Guid.Empty;
                }

                /// <summary>
                /// Throws before the first MoveNext and after the walk has ended.
                /// </summary>
                public CtmListViewItem Current
                {
                    get
                    {
                        if (current == -1 || current > owner.Count - 1)
                        {
                            throw new System.InvalidOperationException();
                        }
                        return owner[current];
                    }
                }

                object IEnumerator.Current
                {
                    get { return Current; }
                }

                public void Dispose()
                {

                }

                /// <summary>
                /// Returns false at once when already at the last position; otherwise advances
                /// until it finds a qualifying item or reaches the end.
                /// </summary>
                public bool MoveNext()
                {
                    if (current >= owner.Count - 1)
                    {
                        lastItem = Guid.Empty;
                        return false;
                    }

                    while (true)
                    {
                        current++;

                        //We have gone past the end of the collection
                        if (current > owner.Count - 1)
                        {
                            lastItem = Guid.Empty;
                            return false;
                        }

                        if ((current != -1) &&
                            (owner[current].Guid != lastItem) &&
                            (owner[current].Selected) &&
                            (owner[current].Enabled)
                            )
                        {
                            lastItem = owner[current].Guid;
                            return true;
                        }
                    }
                }

                public void Reset()
                {
                    current = -1;
                    lastItem = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Keeps pointer and key state between press, move and release and turns it into selection
        /// changes. Each input first runs DoHitTest, which refreshes HoveredItem, inItemArea and
        /// overCheckBox. The press stores snapshots that the release and drag code compare against.
        /// </summary>
        internal class CtmListViewNavigationManager
        {
            private const int SelectionTolerance = 5;

            /// <summary>
            /// The button flags are set by MouseDown or MouseClick and reset at the end of
            /// mouseUpInternal.
            /// </summary>
            public bool LeftButton { get; private set; }

            public bool RightButton { get; private set; }


            /// <summary>
            /// Modifier flags are read from each event: Shift and Command on pointer events, Shift
            /// and Control on key events.
            /// </summary>
            public bool ShiftKey { get; private set; }

            public bool ControlKey { get; private set; }

            /// <summary>
            /// The item under the last hit test, or null when the point missed or the item is
            /// disabled.
            /// </summary>
            public CtmListViewItem HoveredItem { get; private set; }

            public int HoveredSubItem { get; private set; }

            public bool HoveredPaneBorder { get; private set; }

            /// <summary>
            /// True while a rubber-band selection started in MouseMoved is in progress.
            /// </summary>
            public bool MouseSelecting { get; private set; }

            public bool DraggingSeperator { get; private set; }

            public bool ResizingPane { get; private set; }

            public CtmListViewItem DropTarget { get; private set; }

            public bool DropToRight { get; private set; }

            /// <summary>
            /// Rubber-band rectangle, in the coordinates of the move points.
            /// </summary>
            public CGRect SelectionRectangle { get; private set; }

            CtmListView mCtmListView;

            bool inItemArea;

            bool overCheckBox;

            /// <summary>
            /// Scroll offset at the last press. MouseMoved subtracts later offset changes from the
            /// press point.
            /// </summary>
            CGPoint lastViewOffset;

            /// <summary>
            /// Window location of the last press. It is used for the 5-point drag threshold and as
            /// the fixed corner of drag selections.
            /// </summary>
            CGPoint lastMouseDownLocation;
            /// <summary>
            /// VisibleRect origin at the last press, so drag selection can shift its anchor by the
            /// amount scrolled since then.
            /// </summary>
            CGPoint lastMouseDownScrolled;
            /// <summary>
            /// Items inside the rubber band, mapped to the selection state each will get on
            /// release. With Command held, the value is the inverse of the item's current state.
            /// </summary>
            Dictionary<CtmListViewItem, bool> highlightedItems;
            /// <summary>
            /// Snapshot of the press hit test. mouseUpInternal compares it with the release hit
            /// test to tell clicks apart from drags that ended somewhere else.
            /// </summary>
            bool lastMouseDownInItemArea;

            bool lastMouseDownOverItem;

            bool lastMouseDownOverCheckBox;

            /// <summary>
            /// True while the drag-select rectangle is being drawn; resetMultiSelect clears it on
            /// release.
            /// </summary>
            bool mouseMultiSelDraging;

            /// <summary>
            /// Drag-select rectangle in scroll view coordinates, drawn by DrawMouseSelectedArea.
            /// </summary>
            CGRect mouseSelectedArea;

            /// <summary>
            /// Anchor for Shift range selection: the index of the last item clicked without Shift,
            /// or -1.
            /// </summary>
            private int listIndex = -1;
            public CtmListViewNavigationManager(CtmListView owner)
            {
                mCtmListView = owner;

                DraggingSeperator = false;
                ResizingPane = false;
                LeftButton = false;
                RightButton = false;
                ShiftKey = false;
                ControlKey = false;
                HoveredItem = null;
                HoveredSubItem = -1;
                HoveredPaneBorder = false;
                MouseSelecting = false;
                DropTarget = null;
                DropToRight = false;
                mouseMultiSelDraging = false;

                highlightedItems = new Dictionary<CtmListViewItem, bool>();
                overCheckBox = false;
            }


            /// <summary>
            /// Reports whether the rubber band currently covers an item, and which state that item
            /// will get on release.
            /// </summary>
            public ItemHighlightState HighlightState(CtmListViewItem item)
            {
                bool selected = false;

                if (highlightedItems.TryGetValue(item, out selected))
                {
                    if (selected)
                        return ItemHighlightState.HighlightedAndSelected;
                    else
                        return ItemHighlightState.HighlightedAndUnSelected;
                }

                return ItemHighlightState.NotHighlighted;
            }
            /// <summary>
            /// Holds nothing that needs releasing.
            /// </summary>
            public void Dispose()
            {
            }

            /// <summary>
            /// Treats a click received while the window was inactive as a complete left click
            /// without modifiers, provided it falls inside this view's frame as seen from the
            /// scroll view. It hit-tests with rating/label handling, takes the press snapshots from
            /// the same point and runs the release logic immediately.
            /// </summary>
            public void MouseClick(CGPoint locationInWindow)
            {
                CGPoint location = mCtmListView.EnclosingScrollView.ConvertPointFromView(locationInWindow, null);
                if (mCtmListView.Frame.Contains(location))
                {
                    ShiftKey = false;
                    ControlKey = false;
                    LeftButton = true;
                    RightButton = false;

                    DoHitTest(locationInWindow, true);


                    lastMouseDownInItemArea = inItemArea;
                    lastMouseDownOverItem = HoveredItem != null;
                    lastMouseDownOverCheckBox = overCheckBox;
                    lastViewOffset = mCtmListView.ViewOffset;
                    lastMouseDownLocation = locationInWindow;
                    lastMouseDownScrolled = mCtmListView.VisibleRect.Location;
                    mouseMultiSelDraging = false;

                    mouseUpInternal(CGPoint.Empty, true, UIEventType.Touches);


                }
            }

            /// <summary>
            /// Records the modifiers, the pressed button and a hit test of the last touch in window
            /// coordinates, then snapshots them for the release. Only the pressed button's flag is
            /// set here; both flags are cleared at release.
            /// </summary>
            public void MouseDown(UIEvent theEvent)
            {
                ShiftKey = ((theEvent.ModifierFlags & UIKeyModifierFlags.Shift) == UIKeyModifierFlags.Shift);
                ControlKey = ((theEvent.ModifierFlags & UIKeyModifierFlags.Command) == UIKeyModifierFlags.Command);

                switch (theEvent.ButtonMask)
                {
                    case UIEventButtonMask.Primary:
                        LeftButton = true;
                        break;
                    case UIEventButtonMask.Secondary:
                        RightButton = true;
                        break;
                }

                var location = theEvent.AllTouches.ToArray<UITouch>().Last().LocationInView(null);
                // bRateLabel is false, so a press never opens the rating/label popup.
                DoHitTest(location);

                lastMouseDownInItemArea = inItemArea;
                lastMouseDownOverItem = HoveredItem != null;
                lastMouseDownOverCheckBox = overCheckBox;
                lastViewOffset = mCtmListView.ViewOffset;
                lastMouseDownLocation = location;
                lastMouseDownScrolled = mCtmListView.VisibleRect.Location;
                mouseMultiSelDraging = false;


            }

            /// <summary>
            /// During a rubber band, each move rebuilds the rectangle from the press point,
            /// adjusted for scrolling since the press, and the current point. Otherwise, a move of
            /// more than 5 points from the press either starts a rubber band from empty space or
            /// selects an unselected item under the pointer. Hover changes raise ItemHover.
            /// </summary>
            public void MouseMoved(UIView view, UIEvent theEvent)
            {
                CtmListViewItem oldHovered = HoveredItem;
                var location = theEvent.AllTouches.ToArray<UITouch>().Last().LocationInView(view);

                DoHitTest(location);



                if (MouseSelecting)
                {
                    if (!ShiftKey && !ControlKey)
                    {
                        // Without modifiers the selection is cleared first, with no event, so only
                        // the band's items end up selected.
                        mCtmListView.SelectedItems.Clear(false);
                    }

                    CGPoint offs = mCtmListView.ViewOffset;

                    CGPoint point1 = new CGPoint((int)(lastMouseDownLocation.X - (offs.X - lastViewOffset.X)), (int)(lastMouseDownLocation.Y - (offs.Y - lastViewOffset.Y)));
                    CGPoint point2 = new CGPoint((int)location.X, (int)location.Y);
                    SelectionRectangle = new CGRect((int)(Math.Min(point1.X, point2.X)), (int)(Math.Min(point1.Y, point2.Y)), (int)Math.Abs(point1.X - point2.X), (int)Math.Abs(point1.Y - point2.Y));
                    highlightedItems.Clear();

                    point1 = new CGPoint(SelectionRectangle.Left, SelectionRectangle.Top);
                    point2 = new CGPoint(SelectionRectangle.Right, SelectionRectangle.Bottom);

                    var gap = new CGPoint(-mCtmListView.layoutManager.ItemAreaBounds.Left, -mCtmListView.layoutManager.ItemAreaBounds.Top);
                    point1.X += gap.X;
                    point1.Y += gap.Y;

                    point2.X += gap.X;
                    point2.Y += gap.Y;

                    // The band's edges map to rows a..b and columns c..d of the grid. Example:
                    // cell 100x120 and a band from (50, 130) to (260, 370) after the gap, with no
                    // offset, give rows 1..3 and columns 0..2. With 5 columns, indexes 5-7, 10-12
                    // and 15-17 are highlighted.
                    int a = (int)Math.Floor((Math.Min(point1.Y, point2.Y) + offs.Y) / (float)mCtmListView.layoutManager.ItemSizeWithMargin.Height);
                    int b = (int)Math.Floor((Math.Max(point1.Y, point2.Y) + offs.Y) / (float)mCtmListView.layoutManager.ItemSizeWithMargin.Height);

                    int c = (int)Math.Floor((Math.Min(point1.X, point2.X) + offs.X) / (float)mCtmListView.layoutManager.ItemSizeWithMargin.Width);
                    int d = (int)Math.Floor((Math.Max(point1.X, point2.X) + offs.X) / (float)mCtmListView.layoutManager.ItemSizeWithMargin.Width);

                    if (c >= 0 || d >= 0)
                    {
                        if (a >= 0 || b >= 0)
                        {
                            // Columns are clamped into the grid; rows are not, and indexes outside
                            // the list are skipped below.
                            if (c <= mCtmListView.layoutManager.Cols - 1 || d <= mCtmListView.layoutManager.Cols - 1)
                            {
                                c = Math.Min(mCtmListView.layoutManager.Cols - 1, Math.Max(0, c));
                                d = Math.Min(mCtmListView.layoutManager.Cols - 1, Math.Max(0, d));
                                for (int i = a; i <= b; i++)
                                {
                                    for (int j = c; j <= d; j++)
                                    {
                                        int index = i * mCtmListView.layoutManager.Cols + j;

                                        if (index >= 0 && index <= mCtmListView.Items.Count - 1)
                                        {
                                            if (!highlightedItems.ContainsKey(mCtmListView.Items[index]))
                                            {
                                                if (mCtmListView.Items[index].Enabled)
                                                {
                                                    // With Command held, the item is marked to invert
                                                    // its current state; otherwise it is marked to
                                                    // become selected.
                                                    highlightedItems.Add(mCtmListView.Items[index], (ControlKey ? !mCtmListView.Items[index].Selected : true));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    mCtmListView.Refresh();
                }
                else if (!MouseSelecting && !DraggingSeperator && !ResizingPane)
                {
                    if (inItemArea && lastMouseDownInItemArea)
                    {

                        if ((LeftButton || RightButton))
                        {

                            // Movement of more than 5 points on either axis counts as a drag.
                            if (Math.Abs(location.X - lastMouseDownLocation.X) > 5 || Math.Abs(location.Y - lastMouseDownLocation.Y) > 5)
                            {

                                if (mCtmListView.MultiSelect && !lastMouseDownOverItem && HoveredItem == null)
                                {
                                    MouseSelecting = true;
                                    SelectionRectangle = new CGRect(lastMouseDownLocation.Point(), new CGSize(0, 0));
                                    mCtmListView.Refresh();
                                }
                                else if (lastMouseDownOverItem && HoveredItem != null && !HoveredItem.Selected)
                                {
                                    // Dragging from an unselected item makes it the only selection
                                    // before anything else happens.
                                    mCtmListView.SelectedItems.Clear(false);
                                    HoveredItem.mSelected = true;
                                    mCtmListView.OnSelectionChangedInternal();
                                    DropTarget = null;
                                    mCtmListView.Refresh(true);
                                }
                            }
                        }
                    }
                }

                if (HoveredItem != oldHovered)
                {
                    mCtmListView.OnItemHover(new ItemHoverEventArgs(HoveredItem, oldHovered));
                    mCtmListView.Refresh();
                }
            }

            /// <summary>
            /// Release from a touch event. isDoReplacingCompareImage is set just before the hit
            /// test so HitTest may swap compare images, and mouseUpInternal clears it. Whether the
            /// point lies inside this view's frame decides whether a background release may
            /// deselect.
            /// </summary>
            public void MouseUp(UIEvent theEvent)
            {
                resetMultiSelect();
                ShiftKey = ((theEvent.ModifierFlags & UIKeyModifierFlags.Shift) == UIKeyModifierFlags.Shift);
                ControlKey = ((theEvent.ModifierFlags & UIKeyModifierFlags.Command) == UIKeyModifierFlags.Command);



                mCtmListView.isDoReplacingCompareImage = true;

                var location = theEvent.AllTouches.ToArray<UITouch>().Last().LocationInView(null);
                DoHitTest(location, true);
                CGPoint locationInMaui = mCtmListView.EnclosingScrollView.ConvertPointFromView(location, null);
                bool InView = mCtmListView.Frame.Contains(locationInMaui);

                mouseUpInternal(location, InView, theEvent.Type);
            }

            /// <summary>
            /// Process mouse up event.
            /// </summary>
            /// <param name="location">Mouse up location in window coordinates.</param>
            /// <param name="flags">Modifier keys.</param>
            public void MouseUp(CGPoint location, UIKeyModifierFlags flags)
            {
                // Release from the single-tap recognizer. The location is already in view
                // coordinates, so the hit test skips conversion, and the release is treated as
                // inside the view.
                ShiftKey = ((flags & UIKeyModifierFlags.Shift) == UIKeyModifierFlags.Shift);
                ControlKey = ((flags & UIKeyModifierFlags.Command) == UIKeyModifierFlags.Command);

                mCtmListView.isDoReplacingCompareImage = true;

                HitInfo hitInfo;
                DoHitTest(location, out hitInfo, true);

                mouseUpInternal(CGPoint.Empty, true, UIEventType.Touches);

            }

            /// <summary>
            /// Applies a release. Refresh is disabled for the span, so property setters inside it
            /// do not redraw, and one Refresh runs at the end if something changed. The branches
            /// are tried in order: rubber band, checkbox, left click on an item, right click on an
            /// item, click on empty item area.
            /// </summary>
            void mouseUpInternal(CGPoint LocationInWindow, bool bInView = true, UIEventType eventType = UIEventType.Touches)
            {
                mCtmListView.IsRefreshDisabled = true;

                mCtmListView.isDoReplacingCompareImage = false;

                // The Shift anchor moves to the hovered item unless Shift is held and an anchor
                // already exists, so successive Shift clicks extend from the same item.
                if (!ShiftKey || listIndex == -1)
                {
                    if (HoveredItem != null)
                    {
                        listIndex = HoveredItem.Index;
                    }
                }

                // A release over no item without Shift drops the anchor and, when inside the view,
                // clears every item's mSelected directly. This step raises no SelectionChanged of
                // its own.
                if (HoveredItem == null && !ShiftKey)
                {
                    listIndex = -1;

                    // background clicked on.
                    if ((mCtmListView.Items.Count != 0) & bInView)
                    {
                        for (int i = 0; i < mCtmListView.Items.Count; i++)
                        {
                            mCtmListView.Items[i].mSelected = false;
                        }
                    }
                }


                bool mustUpdate = false;

                // Rubber band: the highlighted enabled items take their recorded states,
                // SelectionChanged fires and the band ends.
                if (MouseSelecting)
                {
                    if (highlightedItems.Count != 0)
                    {
                        foreach (KeyValuePair<CtmListViewItem, bool> p in highlightedItems)
                        {
                            if (p.Key.Enabled)
                            {
                                p.Key.mSelected = p.Value;
                            }
                        }
                        highlightedItems.Clear();
                    }

                    mCtmListView.OnSelectionChangedInternal();
                    MouseSelecting = false;
                    mustUpdate = true;
                }
                else if (mCtmListView.AllowCheckBoxClick &&
                    lastMouseDownInItemArea && lastMouseDownOverCheckBox && HoveredItem != null && overCheckBox && LeftButton)
                {
                    // A checkbox click needs AllowCheckBoxClick, the left button, and both press
                    // and release over the checkbox of a hovered item. When the clicked item is
                    // selected, every selected item is set to the inverse of the clicked item's
                    // checked state.
                    if (HoveredItem.Selected)
                    {
                        var check = !HoveredItem.Checked;

                        foreach (var item in mCtmListView.Items)
                        {
                            if (item.Selected)
                                item.Checked = check;
                        }
                    }
                    else
                    {
                        HoveredItem.Checked = !HoveredItem.Checked;
                    }

                    mCtmListView.OnItemCheckBoxClickInternal(HoveredItem);
                    mustUpdate = true;
                }
                else if (lastMouseDownInItemArea && lastMouseDownOverItem && HoveredItem != null && LeftButton)
                {
                    // Plain left click on an item: Command toggles it, Shift selects from the
                    // anchor to the clicked item inclusive, and no modifier makes it the only
                    // selection. Example: anchor 3 and a click on 7 select items 3 to 7. ItemClick
                    // is then raised and focus moves to the item.
                    if (!mCtmListView.MultiSelect && ControlKey)
                    {
                        bool selected = HoveredItem.Selected;
                        mCtmListView.SelectedItems.Clear(false);
                        HoveredItem.mSelected = !selected;
                    }
                    else if (!mCtmListView.MultiSelect)
                    {
                        mCtmListView.SelectedItems.Clear(false);
                        HoveredItem.mSelected = true;
                    }
                    else if (ControlKey)
                    {
                        HoveredItem.mSelected = !HoveredItem.mSelected;
                    }
                    else if (ShiftKey)
                    {
                        int shiftIndex = listIndex;

                        if (shiftIndex != -1)
                        {

                            mCtmListView.SelectedItems.Clear(false);

                            int clickIndex = HoveredItem.Index;
                            for (int i = Math.Min(shiftIndex, clickIndex); i <= Math.Max(shiftIndex, clickIndex); i++)
                            {
                                mCtmListView.Items[i].mSelected = true;
                            }
                        }
                    }
                    else
                    {
                        mCtmListView.SelectedItems.Clear(false);
                        HoveredItem.mSelected = true;
                    }


                    mCtmListView.OnSelectionChangedInternal();
                    mCtmListView.OnItemClick(new ItemClickEventArgs(HoveredItem, LocationInWindow, eventType));
                    mCtmListView.Items.FocusedItem = HoveredItem;

                    mustUpdate = true;
                }
                else if (lastMouseDownInItemArea && lastMouseDownOverItem && HoveredItem != null && RightButton)
                {
                    // A right click on an item selects it alone unless it is already selected or
                    // Command is held, then raises ItemClick just as a left click does.
                    if (!ControlKey && !HoveredItem.Selected)
                    {
                        mCtmListView.SelectedItems.Clear(false);
                        HoveredItem.mSelected = true;
                        mCtmListView.OnSelectionChangedInternal();
                    }

                    mCtmListView.OnItemClick(new ItemClickEventArgs(HoveredItem, LocationInWindow, eventType));
                    mCtmListView.Items.FocusedItem = HoveredItem;

                    mustUpdate = true;
                }
                else if (lastMouseDownInItemArea && inItemArea && HoveredItem == null)
                {
                    // When both press and release fall in empty item area, the selection is
                    // cleared with a SelectionChanged event.
                    if (LeftButton || RightButton)
                    {
                        if (bInView)
                        {
                            mCtmListView.SelectedItems.Clear();
                            mustUpdate = true;
                        }
                    }
                }

                // The button state ends with each release.
                LeftButton = false;
                RightButton = false;

                mCtmListView.IsRefreshDisabled = false;
                if (mustUpdate) { mCtmListView.Refresh(); }
            }

            /// <summary>
            /// Raises ItemDoubleClick only when exactly one item is selected and the press was over
            /// the hovered item.
            /// </summary>
            public void MouseDoubleClicked(UIEvent theEvent)
            {
                if (mCtmListView.SelectedItems.Count != 1) { return; }

                if (lastMouseDownInItemArea && lastMouseDownOverItem && HoveredItem != null)
                {
                    var location = theEvent.AllTouches.ToArray<UITouch>().Last().LocationInView(null);
                    mCtmListView.OnItemDoubleClick(new ItemClickEventArgs(HoveredItem, location, theEvent.Type));
                }
            }

            /// <summary>
            /// Parameterless form used by the tap and inactive-window paths. It raises
            /// ItemDoubleClick with null arguments, so handlers must not rely on them.
            /// </summary>
            public void MouseDoubleClicked()
            {
                if (mCtmListView.SelectedItems.Count != 1) { return; }

                if (HoveredItem != null)
                {
                    mCtmListView.OnItemDoubleClick(null);
                }
            }



            /// <summary>
            /// Clears the hover and reports the old item as left.
            /// </summary>
            public void MouseLeave()
            {
                if (HoveredItem != null)
                {
                    if (HoveredItem != null)
                    {
                        mCtmListView.OnItemHover(new ItemHoverEventArgs(null, HoveredItem));
                    }
                    HoveredItem = null;
                    HoveredPaneBorder = false;
                    mCtmListView.Refresh();
                }
            }

            /// <summary>
            /// Moves focus with the key and updates the selection. Shift extends a range from the
            /// first and last indexes of the current selection, no modifier moves the selection to
            /// the new item, and Control moves only the focus. While an arrow key is held,
            /// SelectionChanged is left to KeyUp.
            /// </summary>
            public void KeyDown(UIEvent theEvent)
            {
                ShiftKey = ((theEvent.ModifierFlags & UIKeyModifierFlags.Shift) == UIKeyModifierFlags.Shift);
                // Here the second modifier is Control, not Command as in the pointer handlers.
                ControlKey = ((theEvent.ModifierFlags & UIKeyModifierFlags.Control) == UIKeyModifierFlags.Control);

                if (ShiftKey || ControlKey)
                {
                    // With a modifier held and no focus, focus starts at the first item.
                    if ((mCtmListView.Items.Count != 0) &&
                        (mCtmListView.Items.FocusedItem == null))
                    {
                        mCtmListView.Items.FocusedItem = mCtmListView.Items[0];
                        mCtmListView.Refresh();
                    }
                }

                if (mCtmListView.Items.Count != 0)
                {
                    int focusedIndex = 0;
                    if (mCtmListView.Items.FocusedItem != null)
                    {
                        focusedIndex = mCtmListView.Items.FocusedItem.Index;
                    }
                    else if (mCtmListView.Items.LastFocusedItem != null)
                    {
                        focusedIndex = mCtmListView.Items.LastFocusedItem.Index;
                        // A remembered index beyond the list resets to 0.
                        if (mCtmListView.Items.Count < focusedIndex)
                        {
                            focusedIndex = 0;
                        }
                    }



                    // get current foucsed element

                    if (mCtmListView.isImageCompareMode)
                    {
                        // In compare mode with exactly one item selected, navigation starts from
                        // that item instead of the focused one.
                        if (mCtmListView.SelectedItems.Count == 1)
                        {
                            focusedIndex = mCtmListView.SelectedItems[0].Index;
                        }
                    }

                    int newIndex = ApplyNavKey(focusedIndex, theEvent);
                    if (focusedIndex != newIndex)
                    {
                        if (!ControlKey)
                        {
                            // Shift: the range grows toward newIndex when newIndex lies outside
                            // the current span and shrinks otherwise. Example: items 4..6 selected
                            // with focus on 6. Right gives 7, which is above max 6, so max becomes
                            // 7 and 4..7 is selected. Left gives 5, which is not below min 4, so
                            // max becomes 5 and 4..5 stays selected.
                            if (mCtmListView.MultiSelect && ShiftKey)
                            {
                                int min = 0;
                                int max = 0;
                                int selectedCount = mCtmListView.SelectedItems.Count;
                                if (selectedCount != 0)
                                {
                                    min = mCtmListView.SelectedItems[0].Index;
                                    max = mCtmListView.SelectedItems[selectedCount - 1].Index;
                                    mCtmListView.SelectedItems.Clear(false);
                                }
                                if (newIndex > focusedIndex)
                                {
                                    if (newIndex > max)
                                    {
                                        max = newIndex;
                                    }
                                    else
                                    {
                                        min = newIndex;
                                    }
                                }
                                else
                                {
                                    if (newIndex < min)
                                    {
                                        min = newIndex;
                                    }
                                    else
                                    {
                                        max = newIndex;
                                    }
                                }
                                for (int i = Math.Min(min, max); i <= Math.Max(min, max); i++)
                                {
                                    if (mCtmListView.Items[i].mEnabled)
                                    {
                                        // In compare mode the sub image is not added to the range.
                                        // When newIndex lands on it away from the list ends, the
                                        // step continues one item further in the same direction.
                                        if (mCtmListView.isImageCompareMode)
                                        {
                                            if (mCtmListView.Items[i].SelectedSub)
                                            {
                                                if (mCtmListView.Items.Count != (newIndex + 1) && -1 != (newIndex - 1))
                                                {
                                                    if (i == newIndex)
                                                    {
                                                        if (newIndex > focusedIndex)
                                                        {
                                                            newIndex++;
                                                            i++;
                                                            mCtmListView.Items[i].Selected = true;
                                                        }
                                                        else
                                                        {
                                                            newIndex--;
                                                            mCtmListView.Items[newIndex].Selected = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                mCtmListView.Items[i].Selected = true;
                                            }
                                        }
                                        else
                                        {
                                            mCtmListView.Items[i].Selected = true;
                                        }
                                    }
                                }
                                mCtmListView.OnSelectionChangedInternal();
                            }
                            else if (mCtmListView.Items[newIndex].mEnabled)
                            {
                                // Single move: in WindowMode 2 with nothing selected, the key does
                                // nothing, and focus does not move.
                                if ((mCtmListView.WindowMode == 2) && (mCtmListView.SelectedItems.Count == 0))
                                {
                                    return;
                                }

                                if (mCtmListView.isImageCompareMode)
                                {
                                    // Compare mode: a move onto the sub image skips one item
                                    // further in the same direction, or stops when the sub image
                                    // sits at either end of the list.
                                    if (mCtmListView.Items[newIndex].SelectedSub)
                                    {
                                        if (mCtmListView.Items.Count == (newIndex + 1) || -1 == (newIndex - 1))
                                        {
                                            return;
                                        }
                                        else if (newIndex > focusedIndex)
                                        {
                                            newIndex++;
                                        }
                                        else
                                        {
                                            newIndex--;
                                        }
                                    }
                                }

                                mCtmListView.SelectedItems.Clear(false);
                                mCtmListView.Items[newIndex].Selected = true;
                                // While an arrow key is held, the per-step event is skipped; KeyUp
                                // raises one event for the final selection.
                                if (!mCtmListView.IsDirectionKeyPressed)
                                {
                                    mCtmListView.OnSelectionChangedInternal();
                                }


                            }
                            else
                            {
                                // When the target item is disabled, the repeat timer stops.
                                mCtmListView.InvalidatePressTimer();
                            }
                        }

                        // EnsureVisible with one argument binds to the single-parameter overload.
                        mCtmListView.Items.FocusedItem = mCtmListView.Items[newIndex];
                        mCtmListView.EnsureVisible(newIndex);
                        mCtmListView.Refresh();
                    }
                }
                else
                {
                    // With an empty list, any repeat is stopped.
                    mCtmListView.InvalidatePressTimer();
                }
            }

            /// <summary>
            /// After a held arrow key, raises the deferred SelectionChanged once and refreshes. A
            /// background task then asks for another redraw on the main thread one second later.
            /// </summary>
            public void KeyUp(UIEvent theEvent)
            {
                if (mCtmListView.IsDirectionKeyPressed)
                {
                    mCtmListView.IsDirectionKeyPressed = false;
                    mCtmListView.OnSelectionChangedInternal();
                    mCtmListView.Refresh();

                    Task.Run(() =>
                    {
                        Thread.Sleep(1000);

                        UIApplication.SharedApplication.BeginInvokeOnMainThread(() =>
                        {
                            mCtmListView.SetNeedsDisplay();
                        });

                    });
                }
            }

            /// <summary>
            /// Over an item, the drag prepares a file drag; elsewhere it draws a drag-select
            /// rectangle. HoveredItem is the item found by the last hit test.
            /// </summary>
            public void MouseDragged(UIEvent theEvent)
            {
                if (HoveredItem != null)
                {
                    ckeckDragEvent(theEvent);
                }
                else
                {
                    checkMouseMultiSelect(theEvent);
                }
            }

            /// <summary>
            /// Arms showRate so HitTest may handle the rating/label cells once, then copies the hit
            /// into HoveredItem, ignoring disabled items.
            /// </summary>
            private void DoHitTest(CGPoint pt, bool bRateLabel = false)
            {
                mCtmListView.showRate = true;
                HitInfo hitInfo;
                mCtmListView.HitTest(pt, out hitInfo, false, bRateLabel);

                if (hitInfo.ItemHit && mCtmListView.Items[hitInfo.ItemIndex].Enabled)
                {
                    HoveredItem = mCtmListView.Items[hitInfo.ItemIndex];
                }
                else
                {

                    HoveredItem = null;
                }

                inItemArea = hitInfo.InItemArea;
                overCheckBox = hitInfo.CheckBoxHit;
            }

            /// <summary>
            /// Does the same, but always with rating/label handling and with the caller deciding
            /// whether the point needs conversion.
            /// </summary>
            private void DoHitTest(CGPoint pt, out HitInfo h, bool bNotNeedConvertPoint = false)
            {
                mCtmListView.showRate = true;
                mCtmListView.HitTest(pt, out h, bNotNeedConvertPoint, true);

                if (h.ItemHit && mCtmListView.Items[h.ItemIndex].Enabled)
                {
                    HoveredItem = mCtmListView.Items[h.ItemIndex];
                }
                else
                {

                    HoveredItem = null;
                }

                inItemArea = h.InItemArea;
                overCheckBox = h.CheckBoxHit;
            }

            /// <summary>
            /// Returns the index the key moves to, clamped to the list. Left and Right step by one,
            /// Up and Down by Cols when the grid allows it, and Home and End jump to the ends. The
            /// horizontal Up and Down cases are reached only when the Cols step does not apply.
            /// Example: with Cols 5, Count 10 and index 7, Up gives 2; Down fails the first test,
            /// because 7 &lt; 5 is false, and in horizontal mode gives 8.
            /// </summary>
            int ApplyNavKey(int index, UIEvent theEvent)
            {
                // Events that are not press events leave the index unchanged.
                if (!(theEvent is UIPressesEvent pressesEvent)) { return index; }
                var allPresses = pressesEvent.AllPresses;
                if (allPresses.Count > 0)
                {
                    var key = allPresses.ToArray()[0].Key.KeyCode;

                    if (key == UIKeyboardHidUsage.KeyboardLeftArrow && index > 0)
                    {
                        index--;
                    }
                    else if (key == UIKeyboardHidUsage.KeyboardRightArrow && index < mCtmListView.Items.Count - 1)
                    {
                        index++;
                    }
                    else if (key == UIKeyboardHidUsage.KeyboardUpArrow && index >= mCtmListView.layoutManager.Cols)
                    {
                        index -= mCtmListView.layoutManager.Cols;
                    }
                    else if (key == UIKeyboardHidUsage.KeyboardDownArrow &&
                        index < mCtmListView.Items.Count - mCtmListView.layoutManager.Cols)
                    {
                        index += mCtmListView.layoutManager.Cols;
                    }
                    else if (key == UIKeyboardHidUsage.KeyboardUpArrow &&
                        index > 0 &&
                        mCtmListView.m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    {
                        index--;
                    }
                    else if (key == UIKeyboardHidUsage.KeyboardDownArrow &&
                        index < mCtmListView.Items.Count &&
                        mCtmListView.m_eThumbType == E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                    {
                        index++;
                    }
                    else if (key == UIKeyboardHidUsage.KeyboardHome)
                    {
                        index = 0;
                    }
                    else if (key == UIKeyboardHidUsage.KeyboardEnd)
                    {
                        index = mCtmListView.Items.Count - 1;
                    }
                }

                // Clamps the result; an empty list yields 0 from the first test.
                if (index < 0)
                    index = 0;
                else if (index > mCtmListView.Items.Count - 1)
                    index = mCtmListView.Items.Count - 1;

                return index;
            }

            /// <summary>
            /// Has no body.
            /// </summary>
            private void scrollTimer_Tick(object sender, EventArgs e)
            {

            }



            /// <summary>
            /// Drag selection over empty space. The press point and the current point are converted
            /// to scroll view coordinates and capped at the content size, and the view scrolls when
            /// the pointer passes the top or bottom of the visible area. The press Y is corrected
            /// for scrolling since the press, so the band stays anchored to the content. Example:
            /// pressed at Y 300 with visible Y 0, now visible Y 100, so the anchor becomes 200.
            /// </summary>
            public void checkMouseMultiSelect(UIEvent theEvent)
            {
                if (mCtmListView.Items == null || mCtmListView.Items.Count <= 0)
                {
                    return;
                }

                CGPoint moveMousePoint = theEvent.AllTouches.ToArray<UITouch>().Last().LocationInView(null);
                CGPoint downMousePoint = lastMouseDownLocation;
                CGPoint standardphPoint = mCtmListView.EnclosingScrollView.ConvertPointFromView(downMousePoint, null);
                standardphPoint.X = (NFloat)Math.Min(standardphPoint.X, mCtmListView.EnclosingScrollView.ContentSize.Width);
                standardphPoint.Y = (NFloat)Math.Min(standardphPoint.Y, mCtmListView.EnclosingScrollView.ContentSize.Height);

                CGPoint moveMousePointMaui = moveMousePoint;
                CGPoint mouseMovePoint = mCtmListView.EnclosingScrollView.ConvertPointFromView(moveMousePointMaui, null);
                mouseMovePoint.X = (NFloat)Math.Min(mouseMovePoint.X, mCtmListView.EnclosingScrollView.ContentSize.Width);
                mouseMovePoint.Y = (NFloat)Math.Min(mouseMovePoint.Y, mCtmListView.EnclosingScrollView.ContentSize.Height);

                CGRect vRect = mCtmListView.VisibleRect;
                if (vRect.Y + vRect.Height < mouseMovePoint.Y)
                {
                    CGPoint scrollPoint = new CGPoint(vRect.X, mouseMovePoint.Y - vRect.Height);
                    mCtmListView.ScrollPoint(scrollPoint);
                }

                if (vRect.Y > mouseMovePoint.Y)
                {
                    CGPoint scrollPoint = new CGPoint(vRect.X, mouseMovePoint.Y);
                    mCtmListView.ScrollPoint(scrollPoint);
                }

                standardphPoint.Y -= (vRect.Y - lastMouseDownScrolled.Y);
                NFloat rectY = ((standardphPoint.Y < mouseMovePoint.Y) ? standardphPoint.Y : mouseMovePoint.Y);
                NFloat rectX = ((standardphPoint.X < mouseMovePoint.X) ? standardphPoint.X : mouseMovePoint.X);

                mouseSelectedArea = new CGRect((double)rectX,
                                   (double)rectY,
                                   Math.Abs((double)(mouseMovePoint.X - standardphPoint.X)),
                                   Math.Abs((double)(mouseMovePoint.Y - standardphPoint.Y)));
                // The band is shifted by the vertical content offset before hit testing.
                pointHitCheck(new CGRect(mouseSelectedArea.X, mouseSelectedArea.Y + mCtmListView.EnclosingScrollView.ContentOffset.Y,
                               mouseSelectedArea.Width, mouseSelectedArea.Height));
                mouseMultiSelDraging = true;
                mCtmListView.SetNeedsDisplay();
            }


            /// <summary>
            /// Stops drawing the drag rectangle and redraws once.
            /// </summary>
            private void resetMultiSelect()
            {
                if (mouseMultiSelDraging)
                {
                    mouseMultiSelDraging = false;
                    mCtmListView.SetNeedsDisplay();
                }
            }

            /// <summary>
            /// Selects exactly the enabled items a rectangle touches. It samples points one item
            /// size apart from the rectangle's corner, capping them at the far edges, and hit-tests
            /// each without conversion. Example: a 250x100 rectangle with 100x140 items gives 4
            /// columns (x 0, 100, 200, 250) and 2 rows (y 0, 100), so 8 points.
            /// </summary>
            private void pointHitCheck(CGRect selectRect)
            {
                if (mCtmListView.Items == null || mCtmListView.Items.Count <= 0)
                {
                    return;
                }

                var size = mCtmListView.layoutManager.GetItemBounds(0);
                NFloat itemWidthSize = size.Width;
                NFloat itemHeightSize = size.Height;
                List<CGPoint> addPoint = new List<CGPoint>();

                // (250 + 100) / 100 = 3.5 truncates to 3, and adding 1 gives 4 sample columns.
                int loopW = (int)((selectRect.Width + itemWidthSize) / itemWidthSize) + 1;
                int loopH = (int)((selectRect.Height + itemHeightSize) / itemHeightSize) + 1;
                for (int i = 0; i < loopW; ++i)
                {
                    for (int j = 0; j < loopH; ++j)
                    {
                        NFloat wNum = i * itemWidthSize;
                        NFloat hNum = j * itemHeightSize;
                        if (wNum > selectRect.Width)
                        {
                            wNum = selectRect.Width;
                        }
                        if (hNum > selectRect.Height)
                        {
                            hNum = selectRect.Height;
                        }
                        addPoint.Add(new CGPoint(selectRect.X + wNum, selectRect.Y + hNum));
                    }
                }
                List<int> resultCount = new List<int>();
                foreach (CGPoint checkPoint in addPoint)
                {
                    HitInfo hitInfo = null;
                    mCtmListView.HitTest(checkPoint, out hitInfo, true);
                    if (hitInfo != null && hitInfo.ItemHit && mCtmListView.Items[hitInfo.ItemIndex].Enabled == true)
                    {
                        resultCount.Add(hitInfo.ItemIndex);
                    }
                }
                addPoint.Clear();

                // When nothing is hit, every selected item is deselected through the Selected
                // setter.
                if (resultCount.Count <= 0)
                {
                    List<CtmListViewItem> mItemTest = mCtmListView.Items.ToList().Where(ex => ex.Selected).ToList();
                    foreach (CtmListViewItem item in mItemTest)
                    {
                        item.Selected = false;
                    }
                    mItemTest.Clear();
                    return;
                }

                // Duplicates come from several sample points falling in the same item.
                resultCount = resultCount.Distinct().ToList();

                // Every item is then written: hit enabled items become selected and all others are
                // deselected.
                for (int idx = 0; idx < mCtmListView.Items.Count; ++idx)
                {
                    List<int> selRes = resultCount.Where(ex => ex == idx).ToList();
                    if (selRes != null && selRes.Count >= 1 && mCtmListView.Items[idx].Enabled == true)
                    {
                        mCtmListView.Items[idx].Selected = true;
                    }
                    else
                    {
                        mCtmListView.Items[idx].Selected = false;
                    }
                }
                resultCount.Clear();
            }

            /// <summary>
            /// Variant that draws into UIKit's current context, matching the context overload
            /// below.
            /// </summary>
            public void DrawMouseSelectedArea()
            {
                if (mouseMultiSelDraging)
                {
                    UIColor colorBase = UIColor.FromDisplayP3(0.1f, 0.6f, 1.0f, 0.1f);
                    UIColor colorLine = UIColor.FromDisplayP3(0.1f, 0.4f, 1.0f, 0.7f);

                    colorBase.SetColor();
                    UIBezierPath.FromRect(mouseSelectedArea).Fill();

                    colorLine.SetColor();
                    UIBezierPath.FromRect(mouseSelectedArea).Stroke();
                }
            }
            /// <summary>
            /// Called from Draw with its context: a translucent fill, then an outline.
            /// </summary>
            public void DrawMouseSelectedArea(CGContext context)
            {
                if (mouseMultiSelDraging)
                {
                    var colorBase = UIColor.FromDisplayP3(0.1f, 0.6f, 1.0f, 0.1f);
                    var colorLine = UIColor.FromDisplayP3(0.1f, 0.4f, 1.0f, 0.7f);
                    context.SetFillColor(colorBase.CGColor);
                    context.AddRect(mouseSelectedArea);
                    context.DrawPath(CGPathDrawingMode.Fill);

                    context.SetStrokeColor(colorLine.CGColor);
                    context.AddRect(mouseSelectedArea);
                    context.DrawPath(CGPathDrawingMode.Stroke);
                }
            }

            /// <summary>
            /// Exact, case-sensitive comparison, and the first match decides. A disabled match
            /// stops the search and returns false with the selection unchanged. Otherwise it writes
            /// mSelected directly and raises SelectionChanged.
            /// </summary>
            public bool SelectFileName(string fileName)
            {
                bool isFound = false;

                if (mCtmListView.Items.Count <= 0)
                {
                    return false;
                }

                for (int i = 0; i < mCtmListView.Items.Count; ++i)
                {
                    if (fileName == mCtmListView.Items[i].FileName)
                    {
                        if (mCtmListView.Items[i].mEnabled == false)
                        {
                            break;
                        }

                        mCtmListView.SelectedItems.Clear(false);
                        mCtmListView.Items[i].mSelected = true;

                        mCtmListView.OnSelectionChangedInternal();

                        isFound = true;
                        break;
                    }
                }
                return isFound;
            }
            /// <summary>
            /// Prepares a drag of the selection when the touch is over a selected, enabled item. It
            /// builds an icon from the thumbnail or from a bundle image. For touch events it writes
            /// the selected file names, or in WindowMode 2 freshly extracted files, to the
            /// pasteboard named DragPasteboard, creating that pasteboard if needed.
            /// </summary>
            public void ckeckDragEvent(UIEvent theEvent)
            {
                if (HoveredItem == null) { return; }
                if (mCtmListView.Items == null ||
                    mCtmListView.Items.Count <= 0 ||
                    mCtmListView.SelectedItems.Count <= 0)
                {
                    return;
                }
                var mouseDownPoint = theEvent.AllTouches.ToArray<UITouch>().Last().LocationInView(null);
                HitInfo hitInfo = null;
                mCtmListView.HitTest(mouseDownPoint, out hitInfo, false);
                if (hitInfo == null || !hitInfo.ItemHit ||
                    !mCtmListView.Items[hitInfo.ItemIndex].Enabled ||
                    !mCtmListView.Items[hitInfo.ItemIndex].Selected)
                {
                    return;
                }
                CtmListViewItem item = mCtmListView.Items[hitInfo.ItemIndex];

                UIImage dragIcon = null;
                if (item.ThumbnailImage != null)
                {
                    LanveNorUtility.Log("+++ before call ToNSImage in CtmListView checkDragEvent()", false);
                    dragIcon = NSUtility.ToNSImage(item.ThumbnailImage, item.imageFileInfoItem.imageFileInfo);
                    LanveNorUtility.Log("--- after call ToNSImage in CtmListView checkDragEvent()", false);
                    CGSize size = dragIcon.Size;
                    if (dragIcon != null && size.Width > 0 && size.Height > 0)
                    {
                        // The insets scale with the aspect ratio: a 300x200 thumbnail gets Bottom
                        // 50 and Right 50 * 200 / 300, about 33.
                        if (size.Width > size.Height)
                        {
                            dragIcon = dragIcon.CreateResizableImage(new UIEdgeInsets
                            {
                                Top = 0,
                                Left = 0,
                                Bottom = 50,
                                Right = 50 * size.Height / size.Width
                            });
                        }
                        else
                        {
                            dragIcon = dragIcon.CreateResizableImage(new UIEdgeInsets
                            {
                                Top = 0,
                                Left = 0,
                                Bottom = 50 * size.Width / size.Height,
                                Right = 50
                            });
                        }
                    }
                }
                else
                {
                    dragIcon = new UIImage(Path.Combine(Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/Resources/"), "ChkBox_Stay.png"));
                    dragIcon = dragIcon.CreateResizableImage(new UIEdgeInsets
                    {
                        Top = 0,
                        Left = 0,
                        Bottom = 10,
                        Right = 6
                    });
                }

                if (theEvent != null)
                {
                    if (theEvent.Type == UIEventType.Touches)
                    {
                        // Passing true creates the named pasteboard when it does not exist.
                        UIPasteboard p = UIPasteboard.FromName("DragPasteboard", true);
                        string[] fileStrings = new string[mCtmListView.SelectedItems.Count];
                        if (mCtmListView.WindowMode == 2)
                        {
                            copyAsX3F(ref fileStrings);
                        }
                        else
                        {
                            int i = 0;
                            foreach (CtmListViewItem file in mCtmListView.SelectedItems)
                            {
                                fileStrings[i] = file.FileName;
                                ++i;
                            }
                        }
                        p.Strings = fileStrings;
                    }

                    // The fallback bundle icon is disposed here; icons made from thumbnails are
                    // left as they are.
                    if (item.ThumbnailImage == null)
                    {
                        dragIcon.Dispose();
                        dragIcon = null;
                    }
                }
            }

            /// <summary>
            /// For each selected item, reads its file info, extracts the embedded data at
            /// x3fDataList[index].OrgIndex and writes it to a temp directory under Documents as the
            /// file name plus "_" plus index + 1 plus ".X3F"; item 0 of IMG.dat becomes IMG_1.X3F.
            /// Failures are logged and the loop goes on to the next item. The array passed in is
            /// replaced.
            /// </summary>
            private void copyAsX3F(ref string[] fileStrings)
            {
                byte[] xDataBytes = null;

                fileStrings = new string[mCtmListView.SelectedItems.Count];

                for (int i = 0; i < mCtmListView.SelectedItems.Count; ++i)
                {
                    var info = mCtmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo;
                    int index = mCtmListView.SelectedItems[i].Index;
                    FileIOReadWrite frw = new FileIOReadWrite();
                    if (frw.openRead(info.FileName) != EmReturn.RETURN_SUCCESS)
                    {
                        LanveNorUtility.Log("read image failed.", false);
                    }

                    FileIOManager f = new FileIOManager();
                    var allInfo = new ImageFileInfo();
                    f.readFileInfo(info.FileName, allInfo, false, null);

                    FileIOX3ifileInfo f2 = new FileIOX3ifileInfo();
                    if (f2.extractX3FData(frw, allInfo, allInfo.x3fDataList[index].OrgIndex, ref xDataBytes) != EmReturn.RETURN_SUCCESS)
                    {
                        LanveNorUtility.Log("read image failed.", false);
                    }
                    string sDestPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + Const.LIBRALY_DIRECTORY
                        + Const.APP_SUPPORT_DIRECTORY + "/" + LanveNorUtility.ExeProcessname.sExeProcessName + Const.TMP_DIRECTORY + "/";

                    fileStrings[i] = sDestPath + Path.GetFileNameWithoutExtension(info.FileName) + "_" + (index + 1) + ".X3F";
                    if (frw.openWrite(fileStrings[i]) != EmReturn.RETURN_SUCCESS)
                    {
                        LanveNorUtility.Log("read image failed.", false);
                    }
                    if (frw.writeBytes(xDataBytes) != EmReturn.RETURN_SUCCESS)
                    {
                        LanveNorUtility.Log("read image failed.", false);
                    }
                    frw.close();
                }
            }

            /// <summary>
            /// Arms DoEnsureVisible only when exactly one item is selected; the next resize then
            /// scrolls that item into view.
            /// </summary>
            public void displayOfOneHorizontalRow()
            {
                if (mCtmListView.SelectedItems.Count == 1)
                {
                    mCtmListView.DoEnsureVisible = true;
                }
            }
        }

        /// <summary>
        /// Draws the list view's items. The constructor loads all images from the bundle resources
        /// once, and Render updates the layout and paints the items that overlap a dirty rectangle.
        /// Each item gets a background, its thumbnail and a border, and thumbnails wider than 115
        /// also get an info bar. Drawing that bar stores the rating, label and checkbox rectangles
        /// that HitTest uses.
        /// </summary>
        public class CtmListViewRenderer : NSObject
        {
            /// <summary>
            /// Set by SetRenderer; every drawing method reads layout and settings through it.
            /// </summary>
            public CtmListView CtmListView
            {
                get;
                internal set;
            }

            public bool Clip { get; set; }

            /// <summary>
            /// Item, state and bounds, collected before any drawing starts.
            /// </summary>
            private struct DrawItemParams
            {
                public CtmListViewItem Item;

                public ItemState State;

                public CGRect Bounds;

                public DrawItemParams(CtmListViewItem item, ItemState state, CGRect bounds)
                {
                    Item = item;
                    State = state;
                    Bounds = bounds;
                }
            }
            /// <summary>
            /// Set by Dispose; Render returns early once it is true.
            /// </summary>
            private bool disposed;
            #region Constructors

            public CtmListViewRenderer()
            {
                disposed = false;

                icos = new List<UIImage>();
                rabels = new List<UIImage>();
                labelColors = new List<UIColor>();
                rates = new List<UIImage>();
                pre_runs = new List<UIImage>();
                const string srt = "Contents/Resources/";
                string tmp_path = Path.Combine(NSBundle.MainBundle.BundlePath, srt);
                string imgPath;

                // DrawBasicInfo refers to positions in this list by fixed numbers, as the trailing
                // comments mark, so reordering the list changes which icon is drawn.
                string[] icosPath = new string[] {
                    "ico_mark.png",                 //0
                    "ico_nonmark.png",              //1
                    "ico_lock.png",                 //2
                    "ico_nonlock.png",              //3
                    "jpg_ico.png",                  //4
                    "tiff_ico.png",                 //5
                    "x3f_ico.png",                  //6
                    "avi_ico.png",                  //7
                    "ico_mono.png",                 //8
                    "ico_nonmono.png",              //9
                    "x3i_ico.png",                  //10
                    "file_dng.png",                 //11
                    "file_cinemadng.png",           //12
                    "ico_hdrgainmap.png",           //13
                    "ico_nonhdrgainmap.png"};       //14
                for (int i = 0; i < icosPath.Length; i++)
                {
                    imgPath = Path.Combine(tmp_path, icosPath[i]);
                    icos.Add(new UIImage(imgPath));
                }

                // The index equals an item's LabeleColorNo, 0 to 5, both for the image and for the
                // band colour added alongside it.
                string[] rabelPath = new string[] {
                    "rabel_off.png",
                    "rabel_red.png",
                    "rabel_yellow.png",
                    "rabel_green.png",
                    "rabel_blue.png",
                    "rabel_purple.png"};
                for (int i = 0; i < rabelPath.Length; i++)
                {
                    imgPath = Path.Combine(tmp_path, rabelPath[i]);
                    rabels.Add(new UIImage(imgPath));
                    switch (i)
                    {
                        case 0:
                            // UIColor.FromRGBA with int arguments takes components from 0 to 255,
                            // so an alpha of 128 is about half transparent.
                            labelColors.Add(UIColor.FromRGBA(0, 0, 0, 1));
                            break;
                        case 1:
                            labelColors.Add(UIColor.FromRGBA(102, 34, 34, 128));
                            break;
                        case 2:
                            labelColors.Add(UIColor.FromRGBA(85, 68, 0, 128));
                            break;
                        case 3:
                            labelColors.Add(UIColor.FromRGBA(30, 85, 30, 128));
                            break;
                        case 4:
                            labelColors.Add(UIColor.FromRGBA(17, 68, 85, 128));
                            break;
                        case 5:
                            labelColors.Add(UIColor.FromRGBA(71, 24, 51, 128));
                            break;
                    }
                }

                // The rating row draws rates[1] for positions below RatingNo and rates[2] for the
                // rest.
                string[] rateCol = new string[] { "rate_delete.png", "rate_on.png", "rate_off.png" };
                for (int i = 0; i < rateCol.Length; i++)
                {
                    imgPath = Path.Combine(tmp_path, rateCol[i]);
                    rates.Add(new UIImage(imgPath));
                }

                string[] pre_path = new string[8] {
                    "predev_01.png",
                    "predev_02.png",
                    "predev_03.png",
                    "predev_04.png",
                    "predev_05.png",
                    "predev_06.png",
                    "predev_07.png",
                    "predev_08.png"
                };
                // Eight animation frames, chosen by m_frame_count from 0 to 7.
                for (int i = 0; i < 8; i++)
                {
                    imgPath = Path.Combine(tmp_path, pre_path[i]);
                    pre_runs.Add(new UIImage(imgPath));
                }

                imgPath = Path.Combine(tmp_path, "predev_00.png");
                pre_complite = new UIImage(imgPath);
                imgPath = Path.Combine(tmp_path, "chkbox_stay.png");
                checkboxImage = new UIImage(imgPath);
                imgPath = Path.Combine(tmp_path, "check.png");
                checkImage = new UIImage(imgPath);

                // Temp directory whose marker files decide the progress badges drawn in
                // DrawBasicInfo.
                string realHomePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + LIBRALY_DIRECTORY + APP_SUPPORT_DIRECTORY;
                string path4 = Path.Combine(realHomePath, LanveNorUtility.ExeProcessname.sExeProcessName);
                m_tmpPath = path4 + TMP_DIRECTORY;
            }
            #endregion

            List<UIImage> icos;
            List<UIImage> rabels;
            List<UIColor> labelColors;
            List<UIImage> rates;
            List<UIImage> pre_runs;
            UIImage pre_complite;
            UIImage checkboxImage;
            UIImage checkImage;

            const string LIBRALY_DIRECTORY = "/Library";
            const string APP_SUPPORT_DIRECTORY = "/Application Support";
            const string LENSUPDINFO_DIRECTORY = "/.LensData";
            const string LENSDB_DIRECTORY = "/LensDatabase";
            const string CHROMATIC_DIRECTORY = "/Chromatic";
            const string TMP_DIRECTORY = "/Temp";

            string m_tmpPath = "";
            /// <summary>
            /// m_del_count cycles from 1 to 5 and makes the .DEL badge blink; m_frame_count cycles
            /// from 0 to 7 through pre_runs.
            /// </summary>
            int m_del_count = 0;
            int m_frame_count = 0;
            /// <summary>
            /// Releases the icon images and marks the renderer disposed so Render stops. The icos
            /// list is left empty, which the context version of DrawBasicInfo checks for.
            /// </summary>
            public void Dispose()
            {
                if (!disposed)
                {
                    for (int i = 0; i < icos.Count; i++)
                    {
                        icos[i].Dispose();
                        icos[i] = null;
                    }
                    icos.Clear();
                    disposed = true;
                    GC.SuppressFinalize(this);
                }
                base.Dispose();
            }

            /// <summary>
            /// Fixed 4x4 margin around each item.
            /// </summary>
            public virtual CGSize MeasureItemMargin()
            {
                return new CGSize(4, 4);
            }

            /// <summary>
            /// The thumbnail plus 4 points of padding on each side, plus 16 for text (12 plus
            /// max(4, 12/3)), plus 25 outside WindowMode 2 for thumbnails wider than 115. Example:
            /// 96 gives 104x120 and 128 gives 136x177.
            /// </summary>
            public virtual CGSize MeasureItem()
            {
                CGSize itemBounds = new CGSize();

                NFloat textHeight = 12;


                CGSize itemPadding = new CGSize(4, 4);

                itemBounds = CtmListView.ThumbnailSize + itemPadding + itemPadding;
                itemBounds.Height += (int)(textHeight + Math.Max(4, textHeight / 3));
                if (CtmListView.WindowMode != 2)
                {
                    if (CtmListView.ThumbnailSize.Width > 115)
                    {
                        itemBounds.Height += 25;
                    }
                }
                return itemBounds;
            }

            /// <summary>
            /// These two are empty hooks for subclasses; the parameterless Render calls
            /// DrawBackground.
            /// </summary>
            public virtual void DrawBorder(CGRect bounds)
            {

            }

            public virtual void DrawBackground(CGRect bounds)
            {

            }

            /// <summary>
            /// Info bar rectangle at the bottom of an item: 12 plus padding high in WindowMode 2,
            /// 24 plus padding otherwise. Example: bounds at Y 0 with height 200 and padding (4, 8)
            /// give Y 200 - 40 = 160 and height 32, with the width reduced by 8.
            /// </summary>
            protected CGRect GetBasicRect(CGRect bounds, CGSize itemPadding)
            {
                CGRect basicRect = new CGRect();

                basicRect.X = bounds.Location.X + itemPadding.Width;

                if (CtmListView.WindowMode == 2)
                {
                    basicRect.Y = bounds.Location.Y + bounds.Height - (12 + itemPadding.Height * 2);
                    basicRect.Width = bounds.Width - itemPadding.Width * 2;
                    basicRect.Height = 12 + itemPadding.Height;
                }
                else
                {
                    
                    basicRect.Y = bounds.Location.Y + bounds.Height - (24 + itemPadding.Height * 2);
                    basicRect.Width = bounds.Width - itemPadding.Width * 2;
                    basicRect.Height = 24 + itemPadding.Height;
                }
                return basicRect;
            }

            /// <summary>
            /// changeFrame calls this every 150 ms. Over successive calls m_del_count reads 1, 2,
            /// 3, 4, 5, 1 and so on, so the .DEL badge shows on 4 and 5 and hides on 1 to 3.
            /// </summary>
            public void frameUpdate()
            {
                m_frame_count += 1;
                if (m_frame_count > 7)
                {
                    m_frame_count = 0;
                }

                if (m_del_count == 5)
                {
                    m_del_count = 0;
                }
                m_del_count += 1;
            }

            /// <summary>
            /// Draws the info bar. The file type, HDR, mono, mark and lock icons run right to left
            /// from the bar's right edge, and the name fills the space to their left. WindowMode 2
            /// adds the checkbox; other modes add the progress badge, the colour label and five
            /// rating marks. The method also stores ColorCellRect, RateCellRect and
            /// CheckBoxCellRect on the item for hit testing.
            /// </summary>
            protected void DrawBasicInfo(CtmListViewItem item, CGRect bounds, CGSize itemPadding, bool isInfo = false)
            {
                var nsStr = (NSString)item.Text;
                CGRect basicInfoRect = GetBasicRect(bounds, itemPadding);
                CGRect cur = basicInfoRect;
                int drawIconId = -1;

                // An unknown extension leaves drawIconId at -1, and no type icon is drawn.
                switch (item.@extension.ToLower())
                {
                    case ".jpg":
                    case ".jpe":
                    case ".jpeg":
                        drawIconId = 4;
                        break;

                    case ".tif":
                    case ".tiff":
                        drawIconId = 5;
                        break;

                    case ".x3f":
                        drawIconId = 6;
                        break;

                    case ".x3i":
                    case ".x3I":
                    case ".x3ı":
                        drawIconId = 10;
                        break;

                    case ".avi":
                    case ".AVI":
                        drawIconId = 7;
                        break;

                    case ".dng":
                    case ".xmp":
                        drawIconId = (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.CINEMADNG) ? 12 : 11;
                        break;
                }

                // The type icon sits at the bar's right edge, and each later icon is placed left
                // of the previous one, with a gap of 6 points before the HDR icon and 1 point
                // before each of the others.
                if (drawIconId > 0)
                {
                    cur.X = basicInfoRect.X + (basicInfoRect.Width - icos[drawIconId].Size.Width);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }


                drawIconId = -1;
                drawIconId = (item.mHDR == true) ? 13 : 14;
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 6);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }


                drawIconId = -1;
                drawIconId = ((item.Mono == true) ? 8 : 9);
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 1);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }

                drawIconId = -1;
                drawIconId = ((item.Mark == false) ? 1 : 0);
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 1);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }

                drawIconId = -1;
                drawIconId = ((item.Lock == true) ? 2 : 3);
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 1);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }

                drawIconId = -1;

                // The text width ends at the leftmost icon.
                basicInfoRect.Width = cur.X - basicInfoRect.X;

                // Falls back to Lucida Grande when Verdana is not available.
                UIFont fontStringDict = UIFont.FromName("Verdana", 11);
                // verify the string allocated above. If it was nil, we have an invalid font; instead allocate a
                // string with default (valid) paramters.
                if (fontStringDict == null)
                    fontStringDict = UIFont.FromName("Lucida Grande", 11);

                var itemNameSTyle = new NSMutableParagraphStyle { LineBreakMode = UILineBreakMode.TailTruncation };
                var itemNameAttributes = new UIStringAttributes
                {
                    ForegroundColor = UIColor.White,
                    Font = fontStringDict,
                    ParagraphStyle = itemNameSTyle
                };
                // WindowMode 2 moves the text 20 points to the right to make room for the
                // checkbox.
                if (CtmListView.WindowMode == 2)
                {
                    basicInfoRect.X += 20;
                }
                var textRect = new CGRect(
                    basicInfoRect.X + itemPadding.Width,
                    basicInfoRect.Y + itemPadding.Height,
                    basicInfoRect.Width - itemPadding.Width,
                    basicInfoRect.Height - itemPadding.Height);
                NSStringDrawing.DrawString(nsStr, textRect, itemNameAttributes);
                fontStringDict.Dispose();
                fontStringDict = null;


                if (CtmListView.WindowMode == 2)
                {
                    // The 18x18 hit area is slightly larger than the 14x14 image that is drawn.
                    CGRect checkBoxRect = new CGRect();
                    checkBoxRect.X = basicInfoRect.X - 20;
                    checkBoxRect.Y = basicInfoRect.Y + 1;
                    checkBoxRect.Width = 18;
                    checkBoxRect.Height = 18;
                    item.CheckBoxCellRect = checkBoxRect;

                    CGRect cur16 = new CGRect();
                    cur16.X = basicInfoRect.X - 18;
                    cur16.Y = basicInfoRect.Y + 1;
                    cur16.Width = 14;
                    cur16.Height = 14;

                    checkboxImage.Draw(cur16);
                    if (item.Checked)
                    {
                        checkImage.Draw(cur16);
                    }
                }

                if (CtmListView.WindowMode != 2)
                {
                    UIImage pre_image = null;
                    // The badge is chosen by marker files in the temp directory, named after the
                    // hash code of the file name. A .LOCK file shows the current animation frame
                    // and a bare file shows the completed image. A .DEL file overrides both with a
                    // blinking completed image.
                    if (System.IO.File.Exists(m_tmpPath + "/" + item.imageFileInfoItem.imageFileInfo.FileName.GetHashCode() + ".LOCK"))
                    {
                        pre_image = pre_runs[m_frame_count];
                    }
                    else if (System.IO.File.Exists(m_tmpPath + "/" + item.imageFileInfoItem.imageFileInfo.FileName.GetHashCode()))
                    {
                        pre_image = pre_complite;
                    }

                    if (System.IO.File.Exists(m_tmpPath + "/" + item.imageFileInfoItem.imageFileInfo.FileName.GetHashCode() + ".DEL"))
                    {
                        if (m_del_count > 3)
                        {
                            pre_image = pre_complite;
                        }
                        else
                        {
                            pre_image = null;
                        }
                    }

                    if (pre_image != null)
                    {
                        CGRect basicInfoRect2 = new CGRect();
                        basicInfoRect2.X = bounds.Left + itemPadding.Width;
                        basicInfoRect2.Y = bounds.Top + 2 * itemPadding.Height + CtmListView.ThumbnailSize.Height;
                        basicInfoRect2.Width = CtmListView.ThumbnailSize.Width - 68;
                        basicInfoRect2.Height = 12;

                        int margin = 8;
                        if (isInfo)
                        {
                            margin -= 4;
                        }
                        // Badge position: x = left + padding + (thumbnail width - 68) + 56, y =
                        // top + 2 * padding + thumbnail height - 12 - margin. Example: left and
                        // top 0, padding (4, 8), thumbnail 128 and margin 8 give x = 120 and y =
                        // 124.
                        var point = new System.Drawing.PointF(
                            (float)(basicInfoRect2.X + basicInfoRect2.Width + 12 + 12 + 12 + 20),
                            (float)(basicInfoRect2.Y - basicInfoRect2.Height - margin));
                        CGRect rect = new CGRect(point.X, point.Y, pre_image.Size.Width, pre_image.Size.Height);
                        // A dark backdrop twice the badge's size is drawn only for thumbnails
                        // larger than 140 in both dimensions.
                        if (item.ThumbnailImage != null && item.ThumbnailImage.Height > 140 && item.ThumbnailImage.Width > 140)
                        {
                            NSUtility.FillRectangle(UIColor.FromRGBA(0, 0, 0, 128), new CGRect(rect.X - 4, rect.Y - 4, rect.Width * 2, rect.Height * 2));
                        }
                        pre_image.Draw(rect, CoreGraphics.CGBlendMode.Normal, 1);
                    }
                }
                
                if (CtmListView.WindowMode != 2)
                {
                    CGRect bar_rect = GetBasicRect(bounds, itemPadding);
                    CGRect labelCell = bar_rect;
                    UIImage labelImg = rabels[0];

                    // LabeleColorNo must be from 0 to 5, because the band colour is read from
                    // labelColors at that index.
                    switch (item.LabeleColorNo)
                    {
                        case 1:
                            labelImg = rabels[1];
                            break;
                        case 2:
                            labelImg = rabels[2];
                            break;
                        case 3:
                            labelImg = rabels[3];
                            break;
                        case 4:
                            labelImg = rabels[4];
                            break;
                        case 5:
                            labelImg = rabels[5];
                            break;
                    }

                    // The label cell sits 5 points in from the bar's right end. Storing it is what
                    // lets HitTest find label clicks.
                    labelCell.X = labelCell.X + labelCell.Width - labelImg.Size.Width - 5;
                    labelCell.Y = basicInfoRect.Y + itemPadding.Height + 15;
                    labelCell.Width = labelImg.Size.Width;
                    labelCell.Height = labelImg.Size.Height;

                    item.ColorCellRect = labelCell;

                    CGRect colorBase = new CGRect();
                    colorBase.X = bounds.X;
                    colorBase.Y = basicInfoRect.Y + (basicInfoRect.Height / 2) + 3;
                    colorBase.Width = bar_rect.Width + itemPadding.Width * 2;
                    colorBase.Height = basicInfoRect.Height / 2 + itemPadding.Height / 2;
                    NSUtility.FillRectangle(labelColors[item.LabeleColorNo], colorBase);

                    // The label image is shown only for selected, sub-selected or label-hovered
                    // items; the band colour is drawn regardless.
                    if (item.Selected || item.SelectedSub || item.isLabelMouseOver)
                    {
                        if (item.isLabelMouseOver)
                        {
                            NSUtility.FillRectangle(UIColor.FromRGBA(255, 255, 255, 102),
                                new CGRect(item.ColorCellRect.X - 1, item.ColorCellRect.Y - 1, item.ColorCellRect.Width + 2, item.ColorCellRect.Height + 2));
                        }

                        labelImg.Draw(labelCell, CoreGraphics.CGBlendMode.Normal, 1.0F);

                    }

                    UIImage rateImg = null;
                    CGRect rateCell = new CGRect();
                    if (item.isRateMouseOver)
                    {


                        // The highlight uses the RateCellRect from the previous draw, since the
                        // new one is only computed below.
                        NSUtility.FillRectangle(UIColor.FromRGBA(255, 255, 255, 51), item.RateCellRect);
                    }
                    for (int r = 0; r < 5; r++)
                    {
                        if (r < item.RatingNo)
                            rateImg = rates[1];
                        else
                            rateImg = rates[2];

                        CGRect cur2 = GetBasicRect(bounds, itemPadding);

                        // The marks start 18 points left of the bar's centre and are placed 10
                        // points apart.
                        cur2.X = cur2.Left + (cur2.Width / 2) - 20 + (r * 10) + 2;
                        cur2.Y = basicInfoRect.Y + itemPadding.Height + 16;
                        cur2.Width = rateImg.Size.Width;
                        cur2.Height = rateImg.Size.Height;

                        rateImg.Draw(cur2, CoreGraphics.CGBlendMode.Normal, 1.0F);

                        // The hit rectangle starts 7 points left of the first mark and is twice a
                        // mark's height. Its width grows by each mark's width plus 0, 3, 6, 9 and
                        // 12, so five marks 8 wide give 40 + 30 = 70.
                        if (r == 0)
                        {
                            rateCell.X = cur2.X - 7;
                            rateCell.Y = cur2.Y - 3;
                            rateCell.Height = cur2.Height * 2;
                        }

                        rateCell.Width += (r * 3);
                        rateCell.Width += cur2.Width;


                    }
                    item.RateCellRect = rateCell;

                }
            }

            /// <summary>
            /// Draws one item: a dark fill when selected or sub-selected, a red fill when hovered,
            /// the thumbnail scaled into the thumbnail area, and a two-line border. The info bar
            /// follows unless the thumbnail width is 115 or less. The UIImage made from the cached
            /// thumbnail is kept on the item and reused by later draws.
            /// </summary>
            public virtual void DrawItem(CtmListViewItem item, ItemState state, CGRect bounds)
            {
                CGSize itemPadding = new CGSize(4, 8);

                if ((state & ItemState.Selected) != 0 || item.SelectedSub)
                {

                    var selectedCellColor = UIColor.FromDisplayP3(40f / 255f, 38f / 255f, 34f / 255f, 1f);

                    NSUtility.FillRectangle(selectedCellColor, new CGRect(bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3));
                    selectedCellColor.Dispose();
                }

                if ((state & ItemState.Hovered) != 0)
                {

                    var unSelectedOverColor = UIColor.FromDisplayP3(140f / 255, 38f / 255, 34f / 255, 1f);

                    NSUtility.FillRectangle(unSelectedOverColor, new CGRect(bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3));
                    unSelectedOverColor.Dispose();
                }


                var img = item.GetCachedImage(CachedImageType.Thumbnail);
                if (img != null)
                {
                    var rect = Utility.GetSizedImageBounds(img, new CGRect(bounds.Location + itemPadding, CtmListView.ThumbnailSize));

                    // Converted once per item; later draws reuse NSThumnailImageMac.
                    if (item.NSThumnailImageMac == null)
                    {
                        UIImage image = NSUtility.ToNSImage(img, item.imageFileInfoItem.imageFileInfo);
                        item.NSThumnailImageMac = image;
                        image = null;
                    }
                    // Small thumbnails move down by half the vertical padding, which is 4 points.
                    if (CtmListView.ThumbnailSize.Width <= 115)
                    {
                        rect.Y += itemPadding.Height / 2;
                    }
                    item.NSThumnailImageMac.Draw(rect.RectangleF());
                }
                img = null;


                // Draw the border to the rounded rectangle

                if ((item.Selected) && (item.mCtmListView.isImageCompareMode) && (!item.SelectedSub))
                {
                    // The main selection in compare mode gets the white line colours; every other
                    // item gets the normal ones.
                    NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor2W, (float)bounds.Left + 0.5F, (float)bounds.Top + 0.5F, (float)bounds.Width + 2, (float)bounds.Height + 2);
                    NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor1B, (float)bounds.Left - 0.5F, (float)bounds.Top - 0.5F, (float)bounds.Width + 1, (float)bounds.Height + 1);
                }
                else
                {

                    NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor2W, (float)bounds.Left + 0.5F, (float)bounds.Top + 0.5F, (float)bounds.Width + 2, (float)bounds.Height + 2);
                    NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor1B, (float)bounds.Left - 0.5F, (float)bounds.Top - 0.5F, (float)bounds.Width + 1, (float)bounds.Height + 1);
                }
                if (CtmListView.ThumbnailSize.Width <= 115)
                {
                    return;
                }
                DrawBasicInfo(item, bounds, itemPadding);
            }

            /// <summary>
            /// Converts the image through Core Image with a bottom-left orientation and renders a
            /// new CGImage with the given context.
            /// </summary>
            UIImage FlipVerticalWithCIImage(CoreImage.CIContext cictx, UIImage img)
            {
                CoreImage.CIImage ciImg = new CoreImage.CIImage(img.CGImage);
                CIImage fix = ciImg.CreateWithOrientation(CIImageOrientation.BottomLeft);
                return new UIImage(cictx.CreateCGImage(fix, fix.Extent));
            }
            /// <summary>
            /// Draws the image's CGImage into a new image context at scale 1.0, with identity
            /// translate and scale, and returns the captured image.
            /// </summary>
            protected UIImage FlipVertical(UIImage image)
            {
                UIGraphics.BeginImageContextWithOptions(image.Size, false, 1.0f);// 1.0f:scale, (0.0 is for main screen scale(device))
                CGImage imgRef = image.CGImage;
                CGContext context = UIGraphics.GetCurrentContext();
                context.SaveState();
                context.TranslateCTM(0, 0);
                context.ScaleCTM(1.0f, 1.0f);

                context.DrawImage(new CGRect(0, 0, imgRef.Width, imgRef.Height), imgRef);

                UIImage retImg = UIGraphics.GetImageFromCurrentImageContext();
                context.RestoreState();
                UIGraphics.EndImageContext();

                return retImg;
            }

            protected void DrawNSImageToCGContext(CGContext context, CGRect rect, UIImage image)
            {
                image.Draw(rect);
            }

            /// <summary>
            /// Draws a string with Core Text inside rect. The transform moves to the rect's bottom
            /// and flips vertically, so the path is built at Y 0 with the rect's height; the
            /// context state is saved and restored around this. Colour, font and tail truncation
            /// apply to the whole string.
            /// </summary>
            protected void DrawNSStringToCGContext(CGContext context, NFloat fontSize, CGColor textColor,
            CGRect rect, NSString str)
            {
                context.SaveState();

                // place context space into NSObjC space allowing text to be drawn.
                context.TranslateCTM(0, (float)(rect.Y + rect.Height));
                context.ScaleCTM(1.0f, -1.0f);

                UIFont fontStringDict = UIFont.FromName("Verdana", fontSize);

                // verify the string allocated above. If it was nil, we have an invalid font; instead allocate a
                // string with default (valid) paramters.
                if (fontStringDict == null)
                    fontStringDict = UIFont.FromName("Lucida Grande", fontSize);

                var itemNameSTyle = new NSMutableParagraphStyle { LineBreakMode = UILineBreakMode.TailTruncation };

                var attributedString = new NSMutableAttributedString(str);
                attributedString.AddAttribute(UIStringAttributeKey.ForegroundColor,
                    UIColor.FromCGColor(textColor),
                    new NSRange(0, (int)str.Length));
                attributedString.AddAttribute(UIStringAttributeKey.Font,
                    fontStringDict,
                    new NSRange(0, (int)str.Length));
                attributedString.AddAttribute(UIStringAttributeKey.ParagraphStyle,
                    itemNameSTyle,
                    new NSRange(0, (int)str.Length));

                var stringFrameSetter = new CTFramesetter(attributedString);

                var stringFramePath = new CoreGraphics.CGPath();
                stringFramePath.AddRect(new CGRect(
                    rect.X,
                    0,
                    rect.Width,
                    rect.Height));

                CTFrame frame = stringFrameSetter.GetFrame(
                    new NSRange(0, attributedString.Length),
                    stringFramePath,
                    null);

                frame.Draw(context);
                context.RestoreState();
            }

            /// <summary>
            /// Context-based twin of DrawBasicInfo, used by the tiled Render path. It returns at
            /// once after Dispose has emptied icos, and draws the name through
            /// DrawNSStringToCGContext.
            /// </summary>
            protected void DrawBasicInfo(CGContext context, CtmListViewItem item, CGRect bounds, CGSize itemPadding, bool isInfo = false)
            {
                if (icos.Count <= 0) { return; }
                var nsStr = (NSString)item.Text;
                CGRect basicInfoRect = GetBasicRect(bounds, itemPadding);
                CGRect cur = basicInfoRect;
                int drawIconId = -1;

                switch (item.@extension.ToLower())
                {
                    case ".jpg":
                    case ".jpe":
                    case ".jpeg":
                        drawIconId = 4;
                        break;

                    case ".tif":
                    case ".tiff":
                        drawIconId = 5;
                        break;

                    case ".x3f":
                        drawIconId = 6;
                        break;

                    case ".x3i":
                    case ".x3I":
                    case ".x3ı":
                        drawIconId = 10;
                        break;

                    case ".avi":
                    case ".AVI":
                        drawIconId = 7;
                        break;

                    case ".dng":
                    case ".xmp":
                        drawIconId = (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.CINEMADNG) ? 12 : 11;
                        break;
                }

                if (drawIconId > 0)
                {
                    cur.X = basicInfoRect.X + (basicInfoRect.Width - icos[drawIconId].Size.Width);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }


                drawIconId = -1;
                drawIconId = (item.mHDR == true) ? 13 : 14;
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 6);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }


                drawIconId = -1;
                drawIconId = ((item.Mono == true) ? 8 : 9);
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 1);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }

                drawIconId = -1;
                drawIconId = ((item.Mark == false) ? 1 : 0);
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 1);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }

                drawIconId = -1;
                drawIconId = ((item.Lock == true) ? 2 : 3);
                if (drawIconId >= 0)
                {
                    cur.X = cur.X - (icos[drawIconId].Size.Width + 1);
                    cur.Y = basicInfoRect.Y + itemPadding.Height;
                    cur.Width = icos[drawIconId].Size.Width;
                    cur.Height = icos[drawIconId].Size.Height;
                    if (CtmListView.WindowMode != 2)
                    {
                        icos[drawIconId].Draw(cur);
                    }
                }

                drawIconId = -1;

                basicInfoRect.Width = cur.X - basicInfoRect.X;

                if (CtmListView.WindowMode == 2)
                {
                    basicInfoRect.X += 20;
                }

                var textRect = new CGRect(
                    basicInfoRect.X + itemPadding.Width,
                    basicInfoRect.Y + itemPadding.Height,
                    basicInfoRect.Width - itemPadding.Width,
                    basicInfoRect.Height - itemPadding.Height);
                DrawNSStringToCGContext(context, 11, UIColor.White.CGColor, textRect, nsStr);


                if (CtmListView.WindowMode == 2)
                {
                    CGRect checkBoxRect = new CGRect();
                    checkBoxRect.X = basicInfoRect.X - 20;
                    checkBoxRect.Y = basicInfoRect.Y + 1;
                    checkBoxRect.Width = 18;
                    checkBoxRect.Height = 18;
                    item.CheckBoxCellRect = checkBoxRect;

                    CGRect cur16 = new CGRect();
                    cur16.X = basicInfoRect.X - 18;
                    cur16.Y = basicInfoRect.Y + 1;
                    cur16.Width = 14;
                    cur16.Height = 14;

                    checkboxImage.Draw(cur16);
                    if (item.Checked)
                    {
                        checkImage.Draw(cur16);
                    }
                }

                if (CtmListView.WindowMode != 2)
                {
                    UIImage pre_image = null;
                    if (System.IO.File.Exists(m_tmpPath + "/" + item.imageFileInfoItem.imageFileInfo.FileName.GetHashCode() + ".LOCK"))
                    {
                        pre_image = pre_runs[m_frame_count];
                    }
                    else if (System.IO.File.Exists(m_tmpPath + "/" + item.imageFileInfoItem.imageFileInfo.FileName.GetHashCode()))
                    {
                        pre_image = pre_complite;
                    }

                    if (System.IO.File.Exists(m_tmpPath + "/" + item.imageFileInfoItem.imageFileInfo.FileName.GetHashCode() + ".DEL"))
                    {
                        if (m_del_count > 3)
                        {
                            pre_image = pre_complite;
                        }
                        else
                        {
                            pre_image = null;
                        }
                    }

                    if (pre_image != null)
                    {
                        CGRect basicInfoRect2 = new CGRect();
                        basicInfoRect2.X = bounds.Left + itemPadding.Width;
                        basicInfoRect2.Y = bounds.Top + 2 * itemPadding.Height + CtmListView.ThumbnailSize.Height;
                        basicInfoRect2.Width = CtmListView.ThumbnailSize.Width - 68;
                        basicInfoRect2.Height = 12;

                        int margin = 8;
                        if (isInfo)
                        {
                            margin -= 4;
                        }
                        var point = new System.Drawing.PointF(
                            (float)(basicInfoRect2.X + basicInfoRect2.Width + 12 + 12 + 12 + 20),
                            (float)(basicInfoRect2.Y - basicInfoRect2.Height - margin));
                        CGRect rect = new CGRect(point.X, point.Y, pre_image.Size.Width, pre_image.Size.Height);
                        if (item.ThumbnailImage != null && item.ThumbnailImage.Height > 140 && item.ThumbnailImage.Width > 140)
                        {
                            NSUtility.FillRectangle(UIColor.FromRGBA(0, 0, 0, 128), new CGRect(rect.X - 4, rect.Y - 4, rect.Width * 2, rect.Height * 2));
                        }

                        pre_image.Draw(rect, CoreGraphics.CGBlendMode.Normal, 1);
                    }
                }

                if (CtmListView.WindowMode != 2)
                {
                    CGRect bar_rect = GetBasicRect(bounds, itemPadding);
                    CGRect labelCell = bar_rect;
                    UIImage labelImg = rabels[0];

                    switch (item.LabeleColorNo)
                    {
                        case 1:
                            labelImg = rabels[1];
                            break;
                        case 2:
                            labelImg = rabels[2];
                            break;
                        case 3:
                            labelImg = rabels[3];
                            break;
                        case 4:
                            labelImg = rabels[4];
                            break;
                        case 5:
                            labelImg = rabels[5];
                            break;
                    }

                    labelCell.X = labelCell.X + labelCell.Width - labelImg.Size.Width - 5;
                    labelCell.Y = basicInfoRect.Y + itemPadding.Height + 15;
                    labelCell.Width = labelImg.Size.Width;
                    labelCell.Height = labelImg.Size.Height;

                    item.ColorCellRect = labelCell;

                    CGRect colorBase = new CGRect();
                    colorBase.X = bounds.X;
                    colorBase.Y = basicInfoRect.Y + (basicInfoRect.Height / 2) + 3;
                    colorBase.Width = bar_rect.Width + itemPadding.Width * 2;
                    colorBase.Height = basicInfoRect.Height / 2 + itemPadding.Height / 2;
                    NSUtility.FillRectangle(labelColors[item.LabeleColorNo], colorBase);

                    if (item.Selected || item.SelectedSub || item.isLabelMouseOver)
                    {
                        if (item.isLabelMouseOver)
                        {
                            NSUtility.FillRectangle(UIColor.FromRGBA(255, 255, 255, 102),
                                            new CGRect(item.ColorCellRect.X - 1, item.ColorCellRect.Y - 1, item.ColorCellRect.Width + 2, item.ColorCellRect.Height + 2));
                        }
                        labelImg.Draw(labelCell, CoreGraphics.CGBlendMode.Normal, 1.0F);

                    }

                    UIImage rateImg = null;
                    CGRect rateCell = new CGRect();
                    if (item.isRateMouseOver)
                    {


                        NSUtility.FillRectangle(UIColor.FromRGBA(255, 255, 255, 51), item.RateCellRect);
                    }
                    for (int r = 0; r < 5; r++)
                    {
                        if (r < item.RatingNo)
                            rateImg = rates[1];
                        else
                            rateImg = rates[2];

                        CGRect cur2 = GetBasicRect(bounds, itemPadding);

                        cur2.X = cur2.Left + (cur2.Width / 2) - 20 + (r * 10) + 2;
                        cur2.Y = basicInfoRect.Y + itemPadding.Height + 16;
                        cur2.Width = rateImg.Size.Width;
                        cur2.Height = rateImg.Size.Height;

                        rateImg.Draw(cur2, CoreGraphics.CGBlendMode.Normal, 1.0F);

                        if (r == 0)
                        {
                            rateCell.X = cur2.X - 7;
                            rateCell.Y = cur2.Y - 3;
                            rateCell.Height = cur2.Height * 2;
                        }

                        rateCell.Width += (r * 3);
                        rateCell.Width += cur2.Width;


                    }
                    item.RateCellRect = rateCell;
                }
            }

            /// <summary>
            /// Follows the same steps as the other DrawItem, under a lock shared by all renderer
            /// instances so calls do not overlap.
            /// </summary>
            public virtual void DrawItem(CGContext context, CtmListViewItem item, ItemState state, CGRect bounds)
            {
                lock (lockobj4DrawItem)
                {
                    CGSize itemPadding = new CGSize(4, 8);

                    if ((state & ItemState.Selected) != 0 || item.SelectedSub)
                    {

                        var selectedCellColor = UIColor.FromDisplayP3(40f / 255f, 38f / 255f, 34f / 255f, 1f);

                        NSUtility.FillRectangle(selectedCellColor, new CGRect(bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3));
                        selectedCellColor.Dispose();
                    }

                    if ((state & ItemState.Hovered) != 0)
                    {

                        var unSelectedOverColor = UIColor.FromDisplayP3(140f / 255, 38f / 255, 34f / 255, 1f);

                        NSUtility.FillRectangle(unSelectedOverColor, new CGRect(bounds.Left + 1, bounds.Top + 1, bounds.Width - 3, bounds.Height - 3));
                        unSelectedOverColor.Dispose();
                    }

                    SKImage img = null;
                    img = item.GetCachedImage(CachedImageType.Thumbnail);
                    if (img != null)
                    {
                        var rect = Utility.GetSizedImageBounds(img, new CGRect(bounds.Location + itemPadding, CtmListView.ThumbnailSize));

                        if (item.NSThumnailImageMac == null)
                        {
                            UIImage image = NSUtility.ToNSImage(img, item.imageFileInfoItem.imageFileInfo);
                            item.NSThumnailImageMac = image;
                            image = null;
                        }
                        if (CtmListView.ThumbnailSize.Width <= 115)
                        {
                            rect.Y += itemPadding.Height / 2;
                        }

                        item.NSThumnailImageMac.Draw(rect.RectangleF());
                    }
                    img = null;


                    // Draw the border to the rounded rectangle

                    if ((item.Selected) && (item.mCtmListView.isImageCompareMode) && (!item.SelectedSub))
                    {
                        NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor2W, (float)bounds.Left + 0.5F, (float)bounds.Top + 0.5F, (float)bounds.Width + 2, (float)bounds.Height + 2);
                        NSUtility.DrawRectangle(CtmListViewRenderers.mWhiteRectLineColor1B, (float)bounds.Left - 0.5F, (float)bounds.Top - 0.5F, (float)bounds.Width + 1, (float)bounds.Height + 1);
                    }
                    else
                    {

                        NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor2W, (float)bounds.Left + 0.5F, (float)bounds.Top + 0.5F, (float)bounds.Width + 2, (float)bounds.Height + 2);
                        NSUtility.DrawRectangle(CtmListViewRenderers.mLineColor1B, (float)bounds.Left - 0.5F, (float)bounds.Top - 0.5F, (float)bounds.Width + 1, (float)bounds.Height + 1);
                    }
                    if (CtmListView.ThumbnailSize.Width <= 115)
                    {
                        return;
                    }
                    DrawBasicInfo(context, item, bounds, itemPadding);
                }
            }
            /// <summary>
            /// The lock is static, so it covers every renderer instance.
            /// </summary>
            static object lockobj4DrawItem = new object();

            /// <summary>
            /// Asks the item to add itself to the thumbnail cache.
            /// </summary>
            public void getThumbnail(CtmListViewItem item)
            {
                item.addCacheThumbnail();
            }

            /// <summary>
            /// Tiled path used by Draw. The layout is updated on every draw, then the items inside
            /// the dirty rectangle are painted; canceled reports an interruption by PauseDisplay.
            /// </summary>
            internal void Render(CoreGraphics.CGContext context, CoreGraphics.CGRect dirtyRect, ref bool canceled)
            {
                if (disposed) { return; }

                CtmListView.layoutManager.Update();

                RenderItems(context, dirtyRect, ref canceled);
            }

            /// <summary>
            /// Parameterless path: the background, the pane and then all partially visible items.
            /// </summary>
            internal void Render()
            {
                if (disposed) { return; }

                CtmListView.layoutManager.Update();

                RenderBackground();
                RenderPane();

                RenderItems();
            }
            private void RenderBorder()
            {
                DrawBorder(new CGRect(0, 0, CtmListView.Frame.Width, CtmListView.Frame.Height));
            }

            private void RenderBackground()
            {
                DrawBackground(CtmListView.layoutManager.ClientArea);
            }

            /// <summary>
            /// Has no body.
            /// </summary>
            private void RenderPane()
            {
            }

            /// <summary>
            /// Limits drawing to the items that overlap the dirty rectangle, using
            /// CalcPartiallyVisible. Bounds are shifted by the item-area offset: Y in the grid, X
            /// in the single-row layouts. If any drawn item has no thumbnail state yet, the same
            /// rectangle is invalidated again through the main thread, so the area keeps redrawing
            /// until every item has one.
            /// </summary>
            private void RenderItems(CoreGraphics.CGContext context, CoreGraphics.CGRect dirtyRect, ref bool canceled)
            {
                canceled = false;

                // nothing to render
                if (CtmListView.Items.Count == 0) { return; }

                if (CtmListView.layoutManager.FirstPartiallyVisible == -1 ||
                    CtmListView.layoutManager.LastPartiallyVisible == -1)
                {
                    return;
                }

                int f = -1;
                int l = -1;

                CtmListView.layoutManager.CalcPartiallyVisible(dirtyRect, ref f, ref l);

                List<DrawItemParams> itemRects = new List<DrawItemParams>();

                for (int i = f; i <= l; i++)
                {
                    CtmListViewItem item = CtmListView.Items[i];

                    if (item != null)
                    {
                        ItemState state = ItemState.None;

                        if (item.Selected) { state |= ItemState.Selected; }

                        CGRect bounds = CtmListView.layoutManager.GetItemBounds(i);
                        if (CtmListView.WindowMode != 2 && CtmListView.m_eThumbType != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                            bounds.Y -= CtmListView.layoutManager.ItemAreaBounds.Y;
                        else
                            bounds.X -= CtmListView.layoutManager.ItemAreaBounds.X;
                        itemRects.Add(new DrawItemParams(item, state, bounds));
                    }
                }

                bool thNeed = false;

                foreach (DrawItemParams data in itemRects)
                {
                    // PauseDisplay stops drawing partway, and Draw then fills the rectangle with
                    // the background colour.
                    if (CtmListView.PauseDisplay)
                    {
                        canceled = true;
                        break;
                    }

                    if (!thNeed && (data.Item.ThumbnailCacheState == ThumbnailState.None))
                    {
                        thNeed = true;
                    }

                    DrawItem(context, data.Item, data.State, data.Bounds);
                }


                if (thNeed)
                {
                    UIApplication.SharedApplication.BeginInvokeOnMainThread(() => {
                        CtmListView.SetNeedsDisplayInRect(dirtyRect);
                    });
                }
            }

            /// <summary>
            /// If no visible item has a thumbnail and the last one has none either, a background
            /// task asks each visible item to cache one. The items are then drawn at once, without
            /// thumbnails where they are still missing.
            /// </summary>
            private void RenderItems()
            {
                if (CtmListView.Items.Count == 0) { return; }

                if (CtmListView.layoutManager.FirstPartiallyVisible == -1 ||
                    CtmListView.layoutManager.LastPartiallyVisible == -1)
                {
                    return;
                }

                List<DrawItemParams> drawItemParams = new List<DrawItemParams>();

                for (int i = CtmListView.layoutManager.FirstPartiallyVisible;
                    i <= CtmListView.layoutManager.LastPartiallyVisible; i++)
                {
                    CtmListViewItem item = CtmListView.Items[i];

                    ItemState state = ItemState.None;

                    if (item.Selected) { state |= ItemState.Selected; }

                    CGRect bounds = CtmListView.layoutManager.GetItemBounds(i);
                    if (CtmListView.WindowMode != 2 && CtmListView.m_eThumbType != E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL)
                        bounds.Y -= CtmListView.layoutManager.ItemAreaBounds.Y;
                    else
                        bounds.X -= CtmListView.layoutManager.ItemAreaBounds.X;
                    drawItemParams.Add(new DrawItemParams(item, state, bounds));
                }

                bool thNeed = false;

                foreach (DrawItemParams data in drawItemParams)
                {
                    if (data.Item.ThumbnailImage != null)
                    {
                        thNeed = true;
                        break;
                    }
                }

                if ((thNeed == false) && (drawItemParams[drawItemParams.Count - 1].Item.ThumbnailImage == null))
                {
                    Task.Factory.StartNew(() =>
                    {
                        foreach (DrawItemParams data in drawItemParams)
                        {
                            getThumbnail(data.Item);
                        }
                    });
                }

                foreach (DrawItemParams data in drawItemParams)
                {
                    DrawItem(data.Item, data.State, data.Bounds);
                }
            }
        }
        /// <summary>
        /// Source of thumbnails, image paths and detail columns for items, keyed by each item's key
        /// object.
        /// </summary>
        public abstract class CtmListViewItemAdaptor : IDisposable
        {
            protected CtmListViewItemAdaptor() { }

            public abstract SKImage GetThumbnail(object key, CGSize size, UseEmbeddedThumbnails useEmbeddedThumbnails, bool useExifOrientation, bool useWIC);

            public abstract string GetSourceImage(object key);

            public abstract Utility.Tuple<ColumnType, string, object>[] GetDetails(object key, bool useWIC);

            public abstract void Dispose();
        }
        /// <summary>
        /// Result of HitTest. ItemIndex is -1 on a miss, and only the five-argument constructor
        /// sets InLabelArea and InRateArea.
        /// </summary>
        public class HitInfo
        {

            private HitInfo(int itemIndex, bool inItemArea)
            {
                ItemIndex = itemIndex;
                InItemArea = inItemArea;
            }
            public HitInfo(int itemIndex, bool inItemArea, bool checkBoxHit)
            {
                ItemIndex = itemIndex;
                InItemArea = inItemArea;
                CheckBoxHit = checkBoxHit;
            }

            public HitInfo(int itemIndex, bool inItemArea, bool checkBoxHit, bool inLabelArea, bool inRateArea)
            {
                ItemIndex = itemIndex;
                InItemArea = inItemArea;
                CheckBoxHit = checkBoxHit;
                InLabelArea = inLabelArea;
                InRateArea = inRateArea;
            }
            /// <summary>
            /// Marks the point as inside the item area whatever the index is.
            /// </summary>
            internal HitInfo(int itemIndex) : this(itemIndex, true)
            {

            }
            public bool ItemHit
            {
                get { return ItemIndex != -1; }
            }

            public int ItemIndex { get; private set; }
            public bool InItemArea { get; private set; }

            public bool CheckBoxHit { get; private set; }

            public bool InLabelArea { get; private set; }

            public bool InRateArea { get; private set; }
        }
    }
}
