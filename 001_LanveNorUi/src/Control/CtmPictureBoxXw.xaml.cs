/*
 * Shows one bitmap inside a two-way MAUI ScrollView and lets the user zoom it by magnification or
 * fit it to the viewport. Assigning Image measures the picture once and replaces every native
 * sublayer of imageView with one nearest-neighbour CALayer. It then calls updateFrame, which in
 * fit-in mode assigns Magnification; that setter runs Zoom, resizes the frames and raises
 * DispRectUpdated. The touch and hover handlers wired in Initialize share m_ptOld, m_bMouseDown
 * and bDragged to raise PictDragged and PictOneClick and to pick the cursor. The context menu is
 * attached only after the handler exists, through OnHandlerChanged and AwakeFromNib.
 */
using AppKit;
using CoreAnimation;
using CoreGraphics;
using CoreImage;
using Foundation;
using ImageIO;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dialog;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Manager;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UIKit;

namespace LanveNor.Ui.Control
{
    using Microsoft.Maui.Graphics;
    using Point = Microsoft.Maui.Graphics.Point;
    using PointF = Microsoft.Maui.Graphics.PointF;
    using Rect = Microsoft.Maui.Graphics.Rect;
    using Size = Microsoft.Maui.Graphics.Size;

    public partial class CtmPictureBoxXw : ContentView
    {
        private CGPoint m_nowPoint;

        public CGPoint nowPoint
        {
            get
            {
                return m_nowPoint;
            }
            set { m_nowPoint = value; }
        }

        /// <summary>
        /// InitializeComponent must run first, because Initialize wires handlers onto
        /// EnclosingScrollView, imageView and BorderType, which the XAML load creates.
        /// </summary>
        public CtmPictureBoxXw()
        {
            InitializeComponent();

            Initialize();
        }
        /// <summary>
        /// Raised from MouseDragged only while the scaled image overflows the viewport (HasMargin
        /// is false) and the pointer has moved since the press.
        /// </summary>
        internal event PictDragEventHandler PictDragged;

        /// <summary>
        /// Raised from MouseUp for a single-touch release after a press, and only when no drag
        /// happened in between.
        /// </summary>
        internal event PictClickEventHandler PictOneClick;

        /// <summary>
        /// A plain auto-property independent of FitIn and m_bFitIn; setting it changes no layout.
        /// </summary>
        public bool IsFitIn
        {
            get;
            set;
        }
        /// <summary>
        /// Created in AwakeFromNib; SetContextMenu does nothing while this is null.
        /// </summary>
        public CtmPictureBoxXwMenuDelegate HandleContextMenu;
        /// <summary>
        /// Once set, SetContextMenu returns early, so the menu interactions are added only once.
        /// </summary>
        private UIMenu mContextMenu = null;

        /// <summary>
        /// True between MouseDown and MouseUp; it selects the grabbing or open-hand cursor and is
        /// required for a click.
        /// </summary>
        private bool m_bMouseDown = false;

        private bool m_eLoupeLockMode = false;
        /// <summary>
        /// Set by the first drag event whose point differs from the press point, and cleared only
        /// in MouseUp.
        /// </summary>
        bool bDragged = false;

        /// <summary>
        /// When true, SetCursor leaves the current cursor unchanged.
        /// </summary>
        public bool eLoupeLockMode
        {
            get { return m_eLoupeLockMode; }
            set { m_eLoupeLockMode = value; }
        }
        /// <summary>
        /// True only when the scaled image is smaller than the viewport in both directions. Pixel
        /// size 800x600 at 0.5 gives 400x300, which in a 1000x700 viewport is true; at 2.0 it gives
        /// 1600x1200, which is false. If only one side fits, it is false. The scroll offset does
        /// not affect the result.
        /// </summary>
        public bool HasMargin
        {
            get
            {
                ScrollView scrollView = EnclosingScrollView;
                CtmPictureBoxXw ctmPictureBoxXw = this;
                Rect windowRect = new Rect(scrollView.ScrollX, scrollView.ScrollY, scrollView.Width, scrollView.Height);
                Size imageSize = ctmPictureBoxXw.PixelSize * (double)ctmPictureBoxXw.Magnification;
                return imageSize.Width < windowRect.Width && imageSize.Height < windowRect.Height;
            }
        }

        /// <summary>
        /// The press point. MouseDragged does not update it, so every PictDragged during one drag
        /// carries the press point as its old point.
        /// </summary>
        private Point m_ptOld;
        /// <summary>
        /// Unscaled image size. The Image setter measures it only while it is Size.Zero, and
        /// Initialize, InitializeController and PixelSize can set it back to zero.
        /// </summary>
        private Size m_PixelsSize;
        private UIImage m_Image;
        /// <summary>
        /// Current scale, where 1 is 100%. Zoom reads it as the old scale before the Magnification
        /// setter overwrites it.
        /// </summary>
        private float m_magnification;
        /// <summary>
        /// The last magnification assigned while fit-in was on.
        /// </summary>
        private float m_fFitMagn;
        private bool m_bFitIn;
        private Rect m_imageViewSize = Rect.Zero;


        private void Initialize()
        {
            m_bFitIn = false;
            m_magnification = 1; // 等倍表示 100%
            m_PixelsSize = Size.Zero;

            BorderType.StrokeThickness = 0;

            // Native views exist only once the handler is set, and the context menu needs them, so
            // its setup waits for this event.
            HandlerChanged += OnHandlerChanged;
            EnclosingScrollView.Orientation = ScrollOrientation.Both;
            EnclosingScrollView.Scrolled += OnScrolled;
            EnclosingScrollView.SizeChanged += EnclosingScrollView_SizeChanged; ;

            // Other methods cast imageView.Drawable to GraphicsDrawable and treat a null Image on
            // it as meaning that no picture is loaded.
            imageView.Drawable = new GraphicsDrawable();
            // Press, drag and release go to the click and drag logic; hover start and move only
            // update the cursor.
            imageView.DragInteraction += MouseDragged;
            imageView.StartInteraction += MouseDown;
            imageView.EndInteraction += MouseUp;
            imageView.StartHoverInteraction += SetCursor;
            imageView.MoveHoverInteraction += SetCursor;
            imageView.EndHoverInteraction += ResetCursor;
            imageView.BackgroundColor = Color.FromArgb("#00000000");
        }

        /// <summary>
        /// Flashing the indicators is queued on the dispatcher, so it runs after this size-change
        /// handler has returned.
        /// </summary>
        private void EnclosingScrollView_SizeChanged(object? sender, EventArgs e)
        {
            Dispatcher.Dispatch(() =>
            {
                // スクロールインジケータを一時的に表示
                NSUtility.FlashScrollIndicators(EnclosingScrollView);
            });
        }

        public void OnHandlerChanged(object? sender, EventArgs evt)
        {
            // ハンドルが確定したということは、つまりMauiContextも確定しているため、
            // AwakeFromNib関数をここから呼び出す
            AwakeFromNib();
        }
        /// <summary>
        /// Only logs the scroll offsets.
        /// </summary>
        private void OnScrolled(object? sender, ScrolledEventArgs evt)
        {
            Console.WriteLine($"X:{evt.ScrollX} Y:{evt.ScrollY}");
        }

        /// <summary>
        /// Copies the sender's frame onto the scroll view and its AbsoluteLayout bounds. It re-lays
        /// out the image only when a pixel size is known.
        /// </summary>
        private void OnSizeChanged(object? sender, EventArgs evt)
        {
            var xv = sender as ContentView;
            if (xv != null)
            {
                EnclosingScrollView.Frame = xv.Frame;
                AbsLayout.SetLayoutBounds(EnclosingScrollView, xv.Frame);

                if (m_PixelsSize == Size.Zero)
                {
                    return;
                }

                updateFrame();

                Dispatcher.Dispatch(() =>
                {
                    // スクロールインジケータを一時的に表示
                    NSUtility.FlashScrollIndicators(EnclosingScrollView);
                });
            }

        }


        public bool IsFlipped => false;

        /// <summary>
        /// ConvertPointFromView returns its input unchanged, so the points are the raw touch
        /// coordinates of imageView.
        /// </summary>
        public void MouseDragged(object sender, TouchEventArgs evt)
        {
            Point pointInView = ConvertPointFromView((Point)evt.Touches[0]);
            // Once any movement sets bDragged, later events are reported even if the pointer
            // returns to the start point.
            if (m_ptOld != pointInView)
            {
                bDragged = true;
            }

            if ((PictDragged != null) && !HasMargin && bDragged)
            {
                var args = new PictDraggedEventArgs(pointInView, m_ptOld);
                PictDragged(this, args);
            }

            SetCursor(sender, evt);
        }

        public void MouseDown(object sender, TouchEventArgs evt)
        {

            // The press point becomes the reference that MouseDragged compares against.
            m_ptOld = ConvertPointFromView((Point)evt.Touches[0]);
            m_bMouseDown = true;
            SetCursor(sender, evt);
        }

        /// <summary>
        /// The click arguments carry the release point, not the press point. Both flags are reset
        /// whether or not a click was raised.
        /// </summary>
        public void MouseUp(object sender, TouchEventArgs evt)
        {
            if ((evt.Touches.Count() == 1) &&       /*< マルチタッチしていたらクリック判定しない */
                !bDragged &&                        /*< クリック操作にならないようにドラッグしていない時 */
                m_bMouseDown &&                     /*< マウスがクリック状態にある時 */
                (PictOneClick != null))             /*< Nilでない時 */
            {
                var args = new PictClickEventArgs((Point)evt.Touches[0]);
                PictOneClick(this, args);             /*< コールバック */
            }

            bDragged = false;

            m_bMouseDown = false;

            SetCursor(sender, evt);
        }

        public void OnTapped(object sender, System.EventArgs evt)
        {
            SetCursor(sender, evt);
        }

        /// <summary>
        /// Pushes the arrow cursor when hovering ends.
        /// </summary>
        public void ResetCursor(object sender, System.EventArgs evt)
        {
            NSCursor.ArrowCursor.Push();
        }

        /// <summary>
        /// With the lock off, the loupe-plus cursor is used when the image fits (fit-in or
        /// HasMargin). Otherwise it is the grabbing hand while pressed and the open palm while not.
        /// With the lock on, the cursor is left alone.
        /// </summary>
        public void SetCursor(object? sender, System.EventArgs evt)
        {
            NSCursor? newCursor = null;
            bool checkCursor = false;

            // ルーペツールの操作可否を判定
            if (!eLoupeLockMode)
            {
                if (FitIn || HasMargin)
                {
                    newCursor = CursorManager.getInstance().curLoupePlus;
                    checkCursor = true;
                }
                else
                {
                    newCursor = m_bMouseDown ? CursorManager.getInstance().curHandGraps : CursorManager.getInstance().curHandPalm;
                    checkCursor = true;
                }
            }

            if (!checkCursor) return;

            // Pushing only when the cursor differs avoids stacking the same cursor on every move
            // event.
            if ((newCursor != null) && (newCursor != NSCursor.CurrentCursor))
            {
                newCursor.Push();
            }
        }

        /// <summary>
        /// An identity conversion; callers work in imageView touch coordinates.
        /// </summary>
        public Microsoft.Maui.Graphics.Point ConvertPointFromView(Microsoft.Maui.Graphics.Point pt)
        {
            return pt;
        }

        public void SetContextMenu()
        {
            if (mContextMenu != null)
                return;

            if (HandleContextMenu != null)
            {
                // This one interaction object is added to both this view's native view and
                // imageView's, and the scroll view gets a second one. Both share the same
                // delegate.
                var interaction = new UIContextMenuInteraction(HandleContextMenu);
                (this.Handler.PlatformView as UIView).AddInteraction(interaction);
                (imageView.Handler.PlatformView as UIView).AddInteraction((IUIInteraction)interaction);

                var interaction2 = new UIContextMenuInteraction(HandleContextMenu);
                (this.EnclosingScrollView.Handler.PlatformView as UIView).AddInteraction((IUIInteraction)interaction2);

                // The menu built here is kept as the once-only guard. The menus actually shown are
                // built per presentation by GetConfigurationForMenu.
                mContextMenu = HandleContextMenu.HandleGetContextMenuPictureBoxXw(null);

            }
        }

        /// <summary>
        /// Raised with null arguments by updateFrame and OnResize in fit-in mode, after the fit
        /// magnification has been applied.
        /// </summary>
        internal event EventHandler MagnificationChanged;

        /// <summary>
        /// Raised only by DispatchDispRectUpdated, which is called after every accepted
        /// Magnification change and on OnBoundsChanged.
        /// </summary>
        internal event DispRectUpdatedEventHandler DispRectUpdated;

        internal event PictMousedMovedEventHandler ViewMouseMoved;

        /// <summary>
        /// Raised by OnResize after it re-lays out for the enclosing scroll view.
        /// </summary>
        internal event EventHandler FrameChanged;

        /// <summary>
        /// Clearing the pixel size makes the next Image assignment measure the new picture.
        /// </summary>
        private void InitializeController()
        {

            m_PixelsSize = Size.Zero;
        }

        /// <summary>
        /// Each call creates a new delegate, but after the first successful setup SetContextMenu
        /// returns early, so later delegates are never attached.
        /// </summary>
        public void AwakeFromNib()
        {
            HandleContextMenu = new CtmPictureBoxXwMenuDelegate();

            // コンテキストメニューのセットアップ
            SetContextMenu();
        }

        protected void Dispose(bool disposing) { }

        public void AddObservers() { }
        public void RemoveObservers() { }

        public void InitScrollView()
        {
        }



        /// <summary>
        /// The pixel size is measured only while it is zero. A second picture of a different size
        /// therefore keeps the first size unless PixelSize or InitializeController resets it first.
        /// </summary>
        public UIImage Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;

                if (m_PixelsSize == Size.Zero)
                {
                    // For a null image, pixelsSizeOfImage falls back to imageView's current width
                    // and height.
                    m_PixelsSize = pixelsSizeOfImage(value);
                }

                // Wrapping the image as a PlatformImage gives the drawable a non-null Image, which
                // is the test updateFrame, OnResize and clearImage use for a loaded picture.
                if (value != null)
                {
                    (imageView.Drawable as GraphicsDrawable).Image = new Microsoft.Maui.Graphics.Platform.PlatformImage(value);
                    (imageView.Drawable as GraphicsDrawable).Size = m_PixelsSize;
                }
                else
                {
                    (imageView.Drawable as GraphicsDrawable).Image = null;

                }

                // Every existing sublayer is removed and disposed before one new layer is added,
                // so the view holds a single image layer. Nearest filtering keeps enlarged pixels
                // as sharp blocks. The layer starts at the unscaled size; Zoom and
                // updatedScrollViewFrameSize later resize it.
                var oldsublayers = (imageView.Handler.PlatformView as UIView);
                if (oldsublayers != null)
                {
                    if (oldsublayers.Layer.Sublayers != null)
                    {

                        foreach (var ol in oldsublayers.Layer.Sublayers)
                        {
                            ol.RemoveFromSuperLayer();
                            ol.Dispose();
                        }
                    }

                    // このimageViewに画像レイヤーを追加
                    CALayer layer = new()
                    {
                        Contents = value?.CGImage,
                        AllowsEdgeAntialiasing = false,//アンチエイリアスを使用しない
                        MagnificationFilter = CALayer.FilterNearest,
                        Frame = new CGRect(CGPoint.Empty, (CGSize)m_PixelsSize)
                    };

                    (imageView.Handler.PlatformView as UIView).Layer.AddSublayer(layer);

                }

                // imageView is reset to the unscaled size first, and updateFrame then rescales it
                // if fit-in is on.
                imageView.Frame = new Rect(Point.Zero, m_PixelsSize);
                imageView.WidthRequest = m_PixelsSize.Width;
                imageView.HeightRequest = m_PixelsSize.Height;

                updateFrame();
                imageView.Invalidate();

            }
        }

        public float Magnification
        {
            get { return m_magnification; }
            set
            {
                // A zero magnification would give zero-sized frames and a division by zero in the
                // next Zoom, so it is ignored and the current value is kept.
                if (value != 0)
                {
                    // Zoom has to run before m_magnification is overwritten, because it reads the
                    // old scale through Magnification and m_magnification to keep the view centre
                    // in place.
                    Zoom(value);
                }
                else
                {
                    Console.WriteLine("Assert");
                    return;
                }

                m_magnification = value;
                if (m_bFitIn)
                {
                    // フィットインの表示設定を解除した場合にフィットインの値へ自動的に戻すため
                    m_fFitMagn = m_magnification;
                }

                // The frame is resized and listeners are told the new visible rectangle only after
                // the new scale has been stored.
                updatedScrollViewFrameSize();
                DispatchDispRectUpdated();
            }
        }

        /// <summary>
        /// Returns the fit-to-viewport scale without applying it.
        /// </summary>
        public float getRatioMagnification()
        {
            return ContentScale4ScrollFrame();

        }

        public bool RulersVisible
        {
            get
            {
                return EnclosingScrollView == null ? false : false;
            }
            // The value is not stored; setting it only re-lays out when a scroll view exists.
            set
            {
                if (EnclosingScrollView != null)
                {
                    updateFrame();
                }
            }
        }

        public bool FitIn
        {
            get { return m_bFitIn; }
            // Applies the change at once. Turning fit-in off keeps the current magnification, and
            // updateFrame then only resizes the frame.
            set
            {
                m_bFitIn = value;
                updateFrame();
            }
        }


        /// <summary>
        /// Does nothing until a picture is loaded. In fit-in mode the Magnification setter already
        /// resizes the frame and dispatches the visible rectangle, so only MagnificationChanged is
        /// raised here.
        /// </summary>
        private void updateFrame()
        {
            if ((imageView.Drawable as GraphicsDrawable)?.Image == null)
            {
                return;
            }

            if (m_bFitIn == true)
            {
                // Example: a 1000x700 viewport and a 2000x1000 image give min(700/1000, 1000/2000)
                // = 0.5.
                float magnification = ContentScale4ScrollFrame();
                Magnification = magnification;
                MagnificationChanged?.Invoke(this, null);
            }
            else
            {
                updatedScrollViewFrameSize();
            }

        }

        /// <summary>
        /// An Objective-C action; it ignores notifications from any other scroll view and when no
        /// picture is loaded.
        /// </summary>
        [Action("OnResize:")]
        protected void OnResize(object notification)
        {
            ScrollView notificationObject = notification as ScrollView;
            ScrollView _ = EnclosingScrollView;
            if (notificationObject != _ || (imageView.Drawable as GraphicsDrawable)?.Image == null)
            {
                return;
            }

            if (m_bFitIn == true)
            {
                float magnification = ContentScale4ScrollFrame();
                Magnification = magnification;
                MagnificationChanged?.Invoke(this, null);
            }
            else
            {
                updatedScrollViewFrameSize();
            }
            FrameChanged?.Invoke(this, null);
        }

        [Action("OnBoundsChanged:")]
        private void OnBoundsChanged(NSNotification notification)
        {
            DispatchDispRectUpdated();
        }

        /// <summary>
        /// Does nothing without a subscriber. When the scaled image fits in both directions, the
        /// visible rectangle is the whole image at the origin; otherwise it is the bounds of the
        /// scroll content. Example: 800x600 at 2.0 gives 1600x1200 in a 1000x700 viewport, so
        /// Content.Bounds is used.
        /// </summary>
        public void DispatchDispRectUpdated()
        {
            ScrollView _ = EnclosingScrollView;

            if (DispRectUpdated != null)
            {
                /* ウィンドウのサイズ */
                var windowFrame = ContentSize4ScrollFrame(Magnification);
                /* 描画画像ピクセルサイズ */
                var imageBoundsRect = GetImageSize(Magnification);
                /* 描画領域のサイズ */
                Rect imageVisibleRect = new Rect(Point.Zero, imageBoundsRect);

                // スケールが大きくなった場合,それを描画する画像サイズに反映させたい
                {
                    if (imageBoundsRect.Width > windowFrame.Width || imageBoundsRect.Height > windowFrame.Height)
                    {
                        imageVisibleRect = _.Content.Bounds;
                    }
                }

                {
                    DispRectUpdatedEventArgs evt = new DispRectUpdatedEventArgs((CGSize)imageBoundsRect, (CGRect)imageVisibleRect);
                    DispRectUpdated(this, evt);
                }
            }
        }

        /// <summary>
        /// UIImage.Size is in points, which is pixel size divided by the image's scale, and that is
        /// the value stored here.
        /// </summary>
        private Size pixelsSizeOfImage(UIImage image)
        {
            Size pixelsSize = Size.Zero;
            if (image != null)
            {
                pixelsSize = new Size(image.Size.Width, image.Size.Height);
            }
            else
            {
                pixelsSize = new Size(imageView.Width, imageView.Height);
            }

            return pixelsSize;
        }

        /// <summary>
        /// Math.Round rounds halves to even, so 801 at 0.5 gives 400.5, which rounds to 400, and
        /// 999 at 0.5 gives 499.5, which rounds to 500.
        /// </summary>
        public Size GetImageSize(float magnification)
        {
            Size result = new Size(m_PixelsSize.Width * magnification, m_PixelsSize.Height * magnification);
            result.Width = (float)Math.Round(result.Width);
            result.Height = (float)Math.Round(result.Height);
            return result;
        }

        /// <summary>
        /// Returns the smaller of the height and width ratios, so the whole picture fits inside the
        /// scroll frame.
        /// </summary>
        private float ContentScale4ScrollFrame()
        {
            Size contentSize = EnclosingScrollView.Frame.Size;
            float result;
            if (RulersVisible)
            {
                result = Math.Min((float)contentSize.Height / (float)m_PixelsSize.Height, (float)contentSize.Width / (float)m_PixelsSize.Width);
            }
            else
            {
                result = Math.Min((float)contentSize.Height / (float)m_PixelsSize.Height, (float)contentSize.Width / (float)m_PixelsSize.Width);
            }
            return result;
        }

        /// <summary>
        /// Returns the scroll view's frame size.
        /// </summary>
        public Size ContentSize4ScrollFrame(float magnification)
        {
            // スクロール枠のサイズを取得
            Size contentSize = EnclosingScrollView.Frame.Size;
            return (Size)contentSize;

        }

        /// <summary>
        /// The frame is at least the viewport size in each direction. In fit-in mode the scaled
        /// image is centred. Example: a 1000x700 viewport with 2000x1000 at 0.5 gives a 1000x500
        /// image at (0, 100), and the layers are sized to 1000x500 at imageView's origin.
        /// </summary>
        private void updatedScrollViewFrameSize()
        {
            if (EnclosingScrollView == null || (imageView.Drawable as GraphicsDrawable)?.Image == null)
            {
                return;
            }

            // スクロール枠のサイズを取得
            Size contentSize = ContentSize4ScrollFrame(Magnification);
            Size imageFrame = GetImageSize(Magnification);

            Rect frame = new Rect(Point.Zero, new Size(Math.Max(contentSize.Width, imageFrame.Width), Math.Max(contentSize.Height, imageFrame.Height)));
            if (m_bFitIn == true)
            {
                // フィットイン時であれば、画像を中央表示にて描画する
                frame = new Rect((frame.Width - imageFrame.Width) / 2, (frame.Height - imageFrame.Height) / 2, imageFrame.Width, imageFrame.Height);
                imageView.Frame = frame;
                imageView.WidthRequest = frame.Width;
                imageView.HeightRequest = frame.Height;
                imageView.Invalidate();

                // フィットインでは表示範囲が指定されている
                var sublayers = (imageView.Handler.PlatformView as UIView);
                if (sublayers != null)
                {
                    if (sublayers.Layer.Sublayers != null)
                    {
                        foreach (var ol in sublayers.Layer.Sublayers)
                        {
                            ol.Frame = (CGRect)new Rect(Point.Zero, frame.Size);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sizes this view to the scroll view's width and height at the origin.
        /// </summary>
        public void updatedScrollViewNoImageFrameSize()
        {
            ScrollView _ = EnclosingScrollView;
            if (_ == null)
            {
                return;
            }

            Frame = new Rect(Point.Zero, new Size(_.Width, _.Height));
        }
        /// <summary>
        /// Keeps the viewport centre on the same image point across the scale change. Example: a
        /// 1000x700 viewport at offset (500, 300) on a 2000x1500 image going from 1 to 2 has its
        /// centre at (1000, 650). That becomes (2000, 1300), and subtracting half the viewport
        /// gives the new offset (1500, 950).
        /// </summary>
        private void Zoom(float newMagnification)
        {
            // Reached from the Magnification setter before the field changes, so this compares the
            // old scale with the new one; an equal value does nothing.
            if (Magnification != newMagnification)
            {
                ScrollView s_ = EnclosingScrollView;

                Rect pictureBoxXWRect = new Rect(s_.ScrollX, s_.ScrollY, s_.Width, s_.Height);
                /* Get the zoom center */

                nfloat x = (nfloat)(pictureBoxXWRect.X + (pictureBoxXWRect.Width) / 2);
                nfloat y = (nfloat)(pictureBoxXWRect.Y + (pictureBoxXWRect.Height) / 2);

                nfloat sw = (nfloat)(PixelSize.Width * Magnification);
                nfloat sh = (nfloat)(PixelSize.Height * Magnification);


                // When the image is narrower than the viewport it is offset by half the margin, so
                // that margin is taken out of the centre to get image coordinates.
                if(pictureBoxXWRect.Width> sw)
                    x -= (nfloat)(float)((pictureBoxXWRect.Width - sw)/2);
                if (pictureBoxXWRect.Height > sh)
                    y -= (nfloat)(float)((pictureBoxXWRect.Height - sh) / 2);

                //クリップのサイズを拡大率に合わせて補正する・・・ベクター画像ではなくビットマップ画像のため
                Rect magWndRectF = imageView.Frame;
                // Dividing by the old scale recovers the unscaled size, which is then multiplied
                // by the new scale.
                magWndRectF.Width *= 1.0f / m_magnification;
                magWndRectF.Height *= 1.0f / m_magnification;
                magWndRectF.Size = setRectWidth(magWndRectF, newMagnification * (float)magWndRectF.Width);
                magWndRectF.Size = setRectHeight(magWndRectF, newMagnification * (float)magWndRectF.Height);

                imageView.Frame = new Rect(Point.Zero, magWndRectF.Size);
                imageView.WidthRequest = magWndRectF.Size.Width;
                imageView.HeightRequest = magWndRectF.Size.Height;
                imageView.Invalidate();
                var sublayers = (imageView.Handler.PlatformView as UIView);
                if(sublayers!=null)
                {
                    if (sublayers.Layer.Sublayers != null)
                    {
                        //CATransactionを使わないと・・・・
                        CATransaction.Begin();
                        // Disabling actions stops Core Animation from implicitly animating the
                        // layer resize, so the layers jump to their new size.
                        CATransaction.DisableActions = true;
                        foreach (var ol in sublayers.Layer.Sublayers)
                        {
                            
                                ol.Frame = (CGRect)new Rect(Point.Zero, magWndRectF.Size);
                        }
                        CATransaction.Commit();
                    }

                }

                // When the new image is smaller than the viewport, or the result is negative, the
                // offset is clamped to 0 in that direction.
                nfloat nx = (nfloat)(x / m_magnification * newMagnification - pictureBoxXWRect.Width / 2);
                nfloat ny = (nfloat)(y / m_magnification * newMagnification - pictureBoxXWRect.Height / 2);

                if (pictureBoxXWRect.Width > magWndRectF.Width)
                {
                    nx = 0;
                }

                if (pictureBoxXWRect.Height > magWndRectF.Height)
                {
                    ny = 0;
                }

                if (nx < 0)
                {
                    nx = 0;
                }

                if (ny < 0)
                {
                    ny = 0;
                }

                // Scrolls without animation, so the zoom shows immediately.
                ScrollToAsyncOnMainThread(nx, ny, false);
            }
        }

        //ScrollViewの表示を更新
        public void ScrollToAsyncOnMainThread(double x, double y, bool animated, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {

            // The caller attributes fill the log line. UIKit views must be used on the main
            // thread, so off-thread calls are marshalled there. Both the native content offset and
            // MAUI's ScrollX/ScrollY are set, so HasMargin and Zoom read a matching position.
            MAUIUtility.WriteLine($"=> ScrollToAsyncOnMainThread(x = {x}, y = {y}, animated = {animated})", memberName, filePath, lineNumber);
            if (Microsoft.Maui.ApplicationModel.MainThread.IsMainThread)
            {
                MAUIUtility.WriteLine($"EnclosingScrollView.Frame = {this.EnclosingScrollView.Frame}, EnclosingScrollView.ContentSize = {EnclosingScrollView.ContentSize}");
                (EnclosingScrollView.Handler?.PlatformView as UIScrollView)?.SetContentOffset(new CGPoint(x, y), animated);
                EnclosingScrollView.SetScrolledPosition(x, y);
            }
            else
            {
                UIApplication.SharedApplication.InvokeOnMainThread(() =>
                {
                    MAUIUtility.WriteLine($"EnclosingScrollView.Frame = {this.EnclosingScrollView.Frame}, EnclosingScrollView.ContentSize = {EnclosingScrollView.ContentSize}");

                    (EnclosingScrollView.Handler?.PlatformView as UIScrollView)?.SetContentOffset(new CGPoint(x, y), animated);
                    EnclosingScrollView.SetScrolledPosition(x, y);
                });
            }
        }

        /// <summary>
        /// Size is a struct, so this returns a copy of the rectangle's size with the width replaced
        /// and leaves the rectangle unchanged.
        /// </summary>
        private Size setRectWidth(Rect rect, float width)
        {
            var size = rect.Size;
            size.Width = width;
            return size;
        }

        private Size setRectHeight(Rect rect, float height)
        {
            var size = rect.Size;
            size.Height = height;
            return size;
        }
        /// <summary>
        /// Publicly write-only, and it sets the same flag as eLoupeLockMode.
        /// </summary>
        public bool LoupeLockMode
        {
            private get => eLoupeLockMode;
            set => eLoupeLockMode = value;
        }

        /// <summary>
        /// Setting this bypasses Image and triggers no re-layout; setting it to zero makes the next
        /// Image assignment measure again.
        /// </summary>
        public Size PixelSize
        {
            get => m_PixelsSize;
            set => m_PixelsSize = value;
        }

        /// <summary>
        /// Forwards the original sender and arguments unchanged.
        /// </summary>
        public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e)
        {
            if (ViewMouseMoved != null)
            {
                ViewMouseMoved(sender, e);
            }
        }


        /// <summary>
        /// FitIn is set first, which re-lays out with the old picture. The picture and layers are
        /// then removed only if one is loaded. Pixel size and magnification are kept.
        /// </summary>
        public void clearImage(bool _pre)
        {

            FitIn = _pre;

            if (imageView != null)
            {
                if ((imageView.Drawable as GraphicsDrawable)?.Image != null)
                {
                    (imageView.Drawable as GraphicsDrawable).Image = null;
                    m_Image = null;

                    var sublayers = (imageView.Handler.PlatformView as UIView);
                    if (sublayers != null)
                    {

                        if (sublayers.Layer.Sublayers != null)
                        {
                            
                            foreach (var ol in sublayers.Layer.Sublayers)
                            {
                                ol.RemoveFromSuperLayer();
                                ol.Dispose();
                            }
                        }

                    }


                    imageView.Invalidate();
                }
            }
        }
        /// <summary>
        /// Holds the image whose null test marks a loaded picture. The picture itself is shown by
        /// the CALayer added in Image.
        /// </summary>
        private class GraphicsDrawable : IDrawable
        {
            public IImage Image;
            private float Width;
            private float Height;

            /// <summary>
            /// Write-only; it stores the size as float width and height.
            /// </summary>
            public Size Size { set { Width = (float)value.Width; Height = (float)value.Height; } }

            public void Draw(ICanvas canvas, RectF dirtyRect)
            {
            }
        }

        /// <summary>
        /// UIKit context-menu delegate that builds the zoom and fit-in menu.
        /// </summary>
        public class CtmPictureBoxXwMenuDelegate : UIContextMenuInteractionDelegate
        {
            /// <summary>
            /// Each item is built from a selector name, the NORMAL_ONLY type and a StringTextEnums
            /// text id.
            /// </summary>
            private MenuMemberItem
                mThumbDispSameSize = new(SEL: "pictBoxXwSameSize:", Type: MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, ids: StringTextEnums.PictureBoxXW_View11013),
                mThumbDisp2000 = new(SEL: "pictBoxXwZoom2000:", Type: MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, ids: StringTextEnums.PictureBoxXW_View11015),
                mThumbDisp4000 = new(SEL: "pictBoxXwZoom4000:", Type: MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, ids: StringTextEnums.PictureBoxXW_View11014),
                mThumbDispFitIn = new(SEL: "pictBoxXwFitIn:", Type: MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, ids: StringTextEnums.PictureBoxXW_View11016),
                mThumbDisp0250 = new(SEL: "pictBoxXwZoom0250:", Type: MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, ids: StringTextEnums.PictureBoxXW_View11029),
                mThumbDisp0500 = new(SEL: "pictBoxXwZoom0500:", Type: MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, ids: StringTextEnums.PictureBoxXW_View11030),
                mThumbDisp1000 = new(SEL: "pictBoxXwZoom1000:", Type: MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, ids: StringTextEnums.PictureBoxXW_View11031)
                ;
            /// <summary>
            /// suggestedActions is ignored. The menu has an empty title and lists zoom 0250, 0500,
            /// 1000, 2000, 4000 and then fit-in, in that order.
            /// </summary>
            public UIMenu HandleGetContextMenuPictureBoxXw(UIMenuElement[] suggestedActions)
            {
                var Actions = new List<MenuMemberItem>() {
                        mThumbDisp0250,
                        mThumbDisp0500,
                        mThumbDisp1000,
                        mThumbDisp2000,
                        mThumbDisp4000,
                        mThumbDispFitIn,
                };

                var menu = MenuMemberItem.GetUIMenu(string.Empty, Actions);
                Actions.Clear();
                Actions = null;
                return menu;
            }
            /// <summary>
            /// No identifier or preview is given, and the action provider builds a fresh menu each
            /// time the menu is shown.
            /// </summary>
            public override UIContextMenuConfiguration GetConfigurationForMenu(UIContextMenuInteraction interaction, CGPoint location)
            {
                return UIContextMenuConfiguration.Create(default(INSCopying), default(UIContextMenuContentPreviewProvider), new UIContextMenuActionProvider(HandleGetContextMenuPictureBoxXw));
            }
        }
    }
}
