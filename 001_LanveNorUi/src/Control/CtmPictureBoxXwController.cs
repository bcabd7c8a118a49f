/*
 * Shows a zoomable image inside an NSScrollView. It tracks the image's pixel size, the current
 * magnification and a fit-in flag, and raises events when the magnification, the visible rectangle
 * or the frame changes. Setting Image, FitIn or RulersVisible, and scroll-view resizes, all lead
 * to the same sizing. In fit-in mode the magnification is recomputed from the scroll frame;
 * otherwise the document view is resized for the current magnification. Setting Magnification
 * zooms about the visible centre, resizes, then raises DispRectUpdated. updatedScrollViewFrameSize
 * dereferences both ruler views, which InitScrollView creates. AddObservers and RemoveObservers
 * start and stop the scroll notifications.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Foundation;
using AppKit;
using ObjCRuntime;
using CoreGraphics;

using LanveNor.Ui.Forms;
using LanveNor.Common;


namespace LanveNor.Ui.Control
{
	[Register ("CtmPictureBoxXwController")]
	public class CtmPictureBoxXwController : NSViewController
	{
        #region
        public CGPoint nowPoint { get; set; }
        /// <summary>
        /// Builds a new menu on each call, handed to the view through HandleContextMenu in
        /// AwakeFromNib. It holds four items in the order of the zoom-4000, zoom-2000, same-size
        /// and fit-in selectors, and updateMenuTitle2 sets its titles.
        /// </summary>
        public NSMenu HandleGetContextMenuPictureBoxXw()
        {
            NSMenu menu = null;

            List<MenuMemberItem> items = new List<MenuMemberItem>();

            items.Add(mThumbDisp4000);
            items.Add(mThumbDisp2000);
            items.Add(mThumbDispSameSize);
            items.Add(mThumbDispFitIn);

            menu = MenuMemberItem.GetNSMenu(_sPictureBoxMenuTitle, items);

            items.Clear();
            items = null;

            (NSApplication.SharedApplication.Delegate as AppDelegate).updateMenuTitle2(menu, null);

            return menu;
        }
        #endregion
        #region constant

        private static string _sPictureBoxMenuTitle = "PictureBoxContextMenu";
		/// <summary>
		/// Each item is bound to an action selector that the menu sends when the entry is chosen.
		/// </summary>
		private MenuMemberItem mThumbDispSameSize = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.MENU_IMAGE_SIZE_1_1, "pictBoxSameSize:", -1, null);
		private MenuMemberItem mThumbDisp2000 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.MENU_IMAGE_SIZE_1_8, "pictBoxZoom2000:", -1, null);
		private MenuMemberItem mThumbDisp4000 = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.MENU_IMAGE_SIZE_1_4, "pictBoxZoom4000:", -1, null);
		private MenuMemberItem mThumbDispFitIn = new MenuMemberItem(true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.MENU_IMAGE_SIZE_FIT_IN, "pictBoxFitIn:", -1, null);
		#endregion
		#region -- Private Field --

		/// <summary>
		/// When true, every image change, ruler toggle or scroll resize recomputes Magnification to
		/// fit the whole image.
		/// </summary>
		bool m_bFitIn;
		/// <summary>
		/// Starts at 1.0; Zoom divides by the stored value to get back to unscaled sizes.
		/// </summary>
		float m_magnification;
		/// <summary>
		/// CGSize.Empty means not measured yet. The Image setter measures only while it is Empty,
		/// so later images reuse the first size unless PixelSize is set back to Empty.
		/// </summary>
		CGSize    m_PixelsSize;   // 画像PixelValue

        #endregion
        #region -- Project Explorer / Properties --

        [Outlet]
        NSImageView imageView { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (imageView != null) {
				imageView.Dispose ();
				imageView = null;
			}
		}

		#endregion
		#region -- Constructors --

		// Called when created from unmanaged code
		public CtmPictureBoxXwController (IntPtr handle) : base(handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public CtmPictureBoxXwController (NSCoder coder) : base(coder)
		{
			Initialize ();
		}
		// Call to load from the XIB/NIB file
		public CtmPictureBoxXwController () : base("CtmPictureBoxXw", NSBundle.MainBundle)
		{
			Initialize ();
		}
		// Shared initialization code
		void Initialize ()
		{
			m_bFitIn = false;
			m_magnification = 1.0f;
			m_PixelsSize = CGSize.Empty;
		}
		#endregion

        //strongly typed view accessor
        public new CtmPictureBoxXw View {
			get {
				return (CtmPictureBoxXw)base.View;
			}
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

            View.HandleContextMenu = HandleGetContextMenuPictureBoxXw;
            View.SetContextMenu();
		}

		protected override void Dispose(bool disposing)
		{
            // The view's menu callback is detached before the view is disposed.
            View.HandleContextMenu = null;

            if (imageView != null && imageView.Image != null)
			{
				imageView.Image.Dispose();
				imageView.Image = null;
            }
            View.Dispose();

            ReleaseDesignerOutlets();

			base.Dispose(disposing);
		}

		#region -- Zoom Event --

		internal event EventHandler        MagnificationChanged;
		internal event DispRectUpdatedEventHandler     DispRectUpdated;
		internal event PictMousedMovedEventHandler   ViewMouseMoved;
		internal event EventHandler        FrameChanged;

		/// <summary>
		/// Both observers are filtered to this view's scroll view and its content view, so changes
		/// in other views do not reach the handlers.
		/// </summary>
		public void AddObservers ()
		{
			// スクロールビューの表示領域が変化した時
			NSNotificationCenter.DefaultCenter.AddObserver (this, new Selector ("OnResize:"),
				NSView.FrameChangedNotification, View.EnclosingScrollView);
			// スクロールビューの表示位置が変化した時
			NSNotificationCenter.DefaultCenter.AddObserver (this, new Selector ("OnBoundsChanged:"),
				NSView.BoundsChangedNotification, View.EnclosingScrollView.ContentView);
		}

		public void RemoveObservers ()
		{
			NSNotificationCenter.DefaultCenter.RemoveObserver (this);
		}

		/// <summary>
		/// Rulers are created only if absent, so repeated calls keep the same ruler views. Turning
		/// on bounds notifications is what lets OnBoundsChanged fire on scrolling.
		/// </summary>
		public void InitScrollView ()
		{
			NSScrollView scrollView = View.EnclosingScrollView;

			// 水平方向のルーラーを設定
			if (scrollView != null) {
				if (!scrollView.HasHorizontalRuler) {
					scrollView.HorizontalRulerView = new CtmRulerView ();
					scrollView.HorizontalRulerView.MeasurementUnits = "Points";
					scrollView.HasHorizontalRuler = true;
				}

				// 垂直方向のルーラーを設定
				if (!scrollView.HasVerticalRuler) {
					scrollView.VerticalRulerView = new CtmRulerView ();
					scrollView.VerticalRulerView.MeasurementUnits = "Points";
					scrollView.HasVerticalRuler = true;
				}

				scrollView.ContentView.PostsBoundsChangedNotifications = true;
			}
		}
        #endregion
        #region  ZoomImage property

        public NSImage Image {
            get {
                return imageView.Image;
            }
            // Disposes the old image before replacing it. The new image's point size is set to its
            // pixel size, so at magnification 1.0 one point shows one pixel. The image view is
            // then placed at the origin, and updateFrame resizes.
            set {
                if (imageView.Image != null) {
                    imageView.Image.Dispose();
                    imageView.Image = null;

                }
                if (m_PixelsSize == CGSize.Empty) {
                    m_PixelsSize = pixelsSizeOfImage(value);
                }
                value.Size = m_PixelsSize;
                imageView.Image = value;
                imageView.Frame = new CGRect(CGPoint.Empty, m_PixelsSize);
                updateFrame();
                return;
            }
        }

        public float Magnification {
            get {
                return m_magnification;
            }
            // Zoom runs before the new value is stored because it reads the old m_magnification to
            // rescale. Zero skips Zoom but is still stored.
            set {
                if (value != 0) {
                    Zoom(value);
                }
                m_magnification = value;

                updatedScrollViewFrameSize();

                DispatchDispRectUpdated();

                if (View.Window != null) {
                    View.Window.InvalidateCursorRectsForView(View);
                }
            }
        }
        /// <summary>
        /// Returns the fit-in scale without applying it.
        /// </summary>
        public float getRatioMagnification() {
            return ContentScale4ScrollFrame();
        }

        public bool RulersVisible {
            get {
                NSScrollView scrollView = View.EnclosingScrollView;
                return (scrollView == null) ? false : scrollView.RulersVisible;
            }
            set {
                NSScrollView scrollView = View.EnclosingScrollView;
                if (scrollView != null) {
                    scrollView.RulersVisible = value;
                    updateFrame();
                }
            }
        }

        public bool FitIn {
            get {
                return m_bFitIn;
            }
            set {
                m_bFitIn = value;
                updateFrame();
            }
        }
        #endregion
        #region  基本的な処理



        /// <summary>
        /// In fit-in mode, assigning Magnification already resizes and raises DispRectUpdated.
        /// MagnificationChanged then follows with null arguments.
        /// </summary>
        private void updateFrame()
		{
			if (imageView.Image == null) {
				return;
			}

			// 画像のフィットイン処理
			if (m_bFitIn) {
				float s = ContentScale4ScrollFrame();
				Magnification = s;
				if (MagnificationChanged != null) {
					MagnificationChanged (this, null);
				}
			} else {
				// スクロールビューのViewを更新
				updatedScrollViewFrameSize ();
			}

			if (View.Window != null) {
				View.Window.InvalidateCursorRectsForView (View);
			}
		}
        #endregion
        #region  Event Hanlder

        // スクロールビューの表示領域が変化した時
        [Action ("OnResize:")]
		protected void OnResize (NSNotification notification)
		{
			// Notifications from any scroll view other than this view's own are ignored, as are
			// changes while no image is loaded.
			NSScrollView targetScrollView = notification.Object as NSScrollView;
			NSScrollView scrollView = View.EnclosingScrollView;

			if (targetScrollView != scrollView || imageView.Image == null)
				return;

			// 画像のフィットイン処理
			if (m_bFitIn) {
				float s = ContentScale4ScrollFrame();
				Magnification = s;
				if (MagnificationChanged != null) {
					MagnificationChanged (this, null);
				}
			} else {
				// スクロールビューのViewを更新
				updatedScrollViewFrameSize ();
			}

			if (FrameChanged != null) {
				FrameChanged (this, null);
			}
		}

		// スクロールビューの表示位置が変化した時
		[Action ("OnBoundsChanged:")]
		void OnBoundsChanged (NSNotification notification)
		{
			// 表示範囲更新イベントを発火させる
			DispatchDispRectUpdated ();
		}

        /// <summary>
        /// Computed only when there is a subscriber. With pixels 4000x3000 at 0.25, the image is
        /// 1000x750. In a 1200x900 content area it fits, so the rectangle is the whole image
        /// (0,0,1000,750). At 0.5 (2000x1500) it overflows, so the content view's current bounds
        /// are sent instead.
        /// </summary>
        public void DispatchDispRectUpdated()
        {
            // 表示範囲更新イベントを発火させる
            NSScrollView scrollView = View.EnclosingScrollView;

            if (DispRectUpdated != null)
            {
                CGSize ContentSize = ContentSize4ScrollFrame(this.Magnification);
                CGSize ImageSize = GetImageSize(this.Magnification);
                CGRect dispRect = new CGRect(CGPoint.Empty, ImageSize);

                if (ImageSize.Width > ContentSize.Width || ImageSize.Height > ContentSize.Height)
                {
                    dispRect = scrollView.ContentView.Bounds;
                }

                DispRectUpdated(this, new DispRectUpdatedEventArgs(ImageSize, dispRect));
            }
        }

        #endregion
        #region  ファイルからのNSImageのPixel Count CGSize を取得

        /// <summary>
        /// NSImage.Size is in points, so the pixel counts come from a bitmap rep built from the
        /// image's TIFF data.
        /// </summary>
        CGSize pixelsSizeOfImage(NSImage image)
        {
            CGSize psize = CGSize.Empty;
            NSData imgData = image.AsTiff();
            NSBitmapImageRep rep;

            rep = new NSBitmapImageRep(imgData);
            if (rep != null)
            {
                psize = new CGSize((float)rep.PixelsWide, (float)rep.PixelsHigh);
                rep.Dispose();
                rep = null;
            }
            else
            {
                psize = imageView.Image.Size;
            }

            imgData.Dispose();

            return psize;
        }
        #endregion
        /// <summary>
        /// The result is rounded to whole units with Math.Round's default to-even midpoint rule,
        /// e.g. 4000x3000 at 0.333 gives 1332x999.
        /// </summary>
        public CGSize GetImageSize(float magnification) {
            CGSize size = new CGSize(m_PixelsSize.Width * magnification, m_PixelsSize.Height * magnification);

            // 小数点以下を四捨五入

            size.Width = (float)Math.Round((double)size.Width);
            size.Height = (float)Math.Round((double)size.Height);

            return size;
        }


        // 現在の表示領域に画像が拡大されているか、画像の大きさと表示領域の大きさを比較して設定
        private float ContentScale4ScrollFrame()
		{
			NSScrollView scrollView = View.EnclosingScrollView;

			// ScrollViewの大きさ（フレーム）を取得
			CGSize frame = scrollView.Frame.Size;

			// ルーラー表示時：ルーラーの分の表示領域を引く
			if (RulersVisible) {
				frame.Width -= scrollView.VerticalRulerView.Frame.Width;
				frame.Height -= scrollView.HorizontalRulerView.Frame.Height;
			}

            // 倍率を画像のサイズと、ContentViewの大きさの比で計算
            CGSize contentSize = NSScrollView.ContentSizeForFrame(frame, false, false, scrollView.BorderType);

            // Takes the smaller ratio so both sides fit. The content size assumes no scrollers,
            // since a fitted image needs none. Example: content 1000x800 with pixels 4000x2000
            // gives min(0.4, 0.25) = 0.25, showing 1000x500.
            return Math.Min((float)contentSize.Height / (float)m_PixelsSize.Height, (float)contentSize.Width / (float)m_PixelsSize.Width);
		}

		/// <summary>
		/// Predicts which scrollers will appear by comparing the zoomed image with the frame (minus
		/// rulers when shown), then asks NSScrollView for the content size those scrollers would
		/// leave.
		/// </summary>
		public CGSize ContentSize4ScrollFrame(float magnification)
		{
			bool    bHScroller = false;
			bool    bVScroller = false;

			NSScrollView scrollView = View.EnclosingScrollView;

			// ScrollViewの大きさ（フレーム）を取得
			CGSize frame = scrollView.Frame.Size;

			// ズーム時の表示画像サイズを計算
			CGSize imageSize = GetImageSize (magnification);

			// ルーラー表示時：フレームをルーラーの幅だけ引いて
			// ContentViewのサイズからスクロールバーの表示状態を判定処理に渡す
			if (RulersVisible) {
				frame.Width -= scrollView.VerticalRulerView.Frame.Width;
				frame.Height -= scrollView.HorizontalRulerView.Frame.Height;
			}

			// 表示領域の幅が表示イメージの幅より小さい場合は水平スクロールの表示
			if (imageSize.Width > frame.Width) {
				bHScroller = true;
			}

			// 表示領域の高さが表示イメージの高さより小さい場合は垂直スクロールの表示
			if (imageSize.Height > frame.Height) {
				bVScroller = true;
			}

			return NSScrollView.ContentSizeForFrame(frame, bHScroller, bVScroller, scrollView.BorderType);
		}

		/// <summary>
		/// The document view is made at least as large as the content area so it fills the
		/// viewport. When a scroller is hidden, half the spare space is converted to unscaled units
		/// and used as the ruler offset. Example: content 1200, image 1000, magnification 0.5 gives
		/// (200/2)×2 = 200. The offsets are rounded and also become imageView's origin, which
		/// centres the image.
		/// </summary>
		private void updatedScrollViewFrameSize()
		{
			NSScrollView scrollView = View.EnclosingScrollView;
			if (scrollView == null || imageView.Image == null) {
				return;
			}

			// 表示領域サイズを取得
			CGSize contentSize = ContentSize4ScrollFrame(Magnification);

			// 表示イメージのサイズを取得
			CGSize imageSize;

			imageSize = GetImageSize(Magnification);

			// コントロールの大きさを、表示領域と表示イメージの大きさの最大値で設定
			CGRect frame = new CGRect (CGPoint.Empty, new CGSize(Math.Max(contentSize.Width, imageSize.Width), 
                Math.Max(contentSize.Height, imageSize.Height)));
            View.Frame = frame;

			// 水平方向の表示位置を設定
            scrollView.HorizontalRulerView.OriginOffset = scrollView.HorizontalScroller.Hidden ? 
				(contentSize.Width - imageSize.Width) / 2 * (1 / Magnification) : 0;

			// 垂直方向の表示位置を設定
            scrollView.VerticalRulerView.OriginOffset = scrollView.VerticalScroller.Hidden ?
				(contentSize.Height - imageSize.Height) / 2 * (1 / Magnification) : 0;

			// ズーム時に画像の表示位置がずれるのを修正
            scrollView.HorizontalRulerView.OriginOffset = (float)Math.Round(scrollView.HorizontalRulerView.OriginOffset, MidpointRounding.AwayFromZero);
            scrollView.VerticalRulerView.OriginOffset = (float)Math.Round(scrollView.VerticalRulerView.OriginOffset, MidpointRounding.AwayFromZero);

            imageView.SetFrameOrigin(new CGPoint(scrollView.HorizontalRulerView.OriginOffset, scrollView.VerticalRulerView.OriginOffset));

		}

        /// <summary>
        /// With no image, the view is sized to the scroll view's visible rectangle.
        /// </summary>
        public void updatedScrollViewNoImageFrameSize()
        {
            NSScrollView scrollView = View.EnclosingScrollView;
            if (scrollView == null)
            {
                return;
            }
            View.Frame = new CGRect(new CGPoint(0, 0), scrollView.VisibleRect().Size);
        }

        // 今の表示倍率と違っていれば新しい表示倍率にする
        private void Zoom(float newMagnification)
		{
			// Nothing to do when the magnification is unchanged; otherwise the visible centre is
			// kept in place across the zoom.
			if (Magnification == newMagnification) {
				return;
			}

			NSScrollView scrollView = View.EnclosingScrollView;

			// スクロールビューの表示範囲を取得
			CGRect visibleRect = scrollView.ContentView.VisibleRect ();

			// スクロールビューの中心位置を計算
			nfloat midX = visibleRect.X + visibleRect.Width / 2;
			nfloat midY = visibleRect.Y + visibleRect.Height / 2;


			// 縮小した時に表示範囲が画像よりも大きかったら補正処理
			nfloat actualWidth = PixelSize.Width * Magnification;
			nfloat actualHeight = PixelSize.Height * Magnification;
			if (visibleRect.Width > actualWidth) {
				midX -= (visibleRect.Width - actualWidth) / 2;
			}
			if (visibleRect.Height > actualHeight) {
				midY -= (visibleRect.Height - actualHeight) / 2;
			}

			// コントロールの表示範囲を取得
			CGRect bounds = this.View.Bounds;

			// 現在のコントロールのサイズを取得
			CGRect frame = this.View.Frame;

			// 実比率の値にしてから拡大率を乗算する
            float dscale = (float)(1 / m_magnification);

			// Dividing by the old magnification gives the unscaled frame, which is then multiplied
			// by the new one.
			frame.Width *= dscale;
			frame.Height *= dscale;

			// 拡大率を乗算してコントロールのサイズを設定
			frame.Size = setRectWidth (frame, newMagnification * (float)frame.Width);
			frame.Size = setRectHeight (frame, newMagnification * (float)frame.Height);

			// 自分自信の大きさを設定
			this.View.Frame = new CGRect (CGPoint.Empty, frame.Size);
			// Restoring the old bounds size after the frame change makes the view scale its
			// drawing by the frame/bounds ratio.
			this.View.SetBoundsSize (bounds.Size);	// View.Boundsサイズを再設定

			// 表示を更新
			nfloat x = midX / (float)m_magnification * (float)newMagnification - visibleRect.Width / 2;
			nfloat y = midY / (float)m_magnification * (float)newMagnification - visibleRect.Height / 2;
			if (visibleRect.Width > this.View.Frame.Width) {
				x += (visibleRect.Width - this.View.Frame.Width) / 2;
			}
			if (visibleRect.Height > this.View.Frame.Height) {
				y += (visibleRect.Height - this.View.Frame.Height) / 2;
			}

			scrollView.ContentView.ScrollPoint(new CGPoint(x, y));
		}

		// 幅だけ変更したサイズを新規に作る
		CGSize setRectWidth (CGRect rect, float width)
		{
			CGSize sz = rect.Size;
			sz.Width = width;

			return sz;
		}

		// 高さだけ変更したサイズを新規に作る
		CGSize setRectHeight (CGRect rect, float height)
		{
			CGSize sz = rect.Size;
			sz.Height = height;

			return sz;
		}



		#region  -- Loupe Function --

		/// <summary>
		/// Forwards to the view's loupe-lock flag; only the setter is public.
		/// </summary>
		public bool LoupeLockMode {
			private get {
				return View.eLoupeLockMode;
			}
			set {
				View.eLoupeLockMode = value;
			}
		}

		public CGSize PixelSize {
			get {
                return m_PixelsSize;
			}
			set {
                m_PixelsSize = value;
			}
		}

		/// <summary>
		/// Relays the view's mouse-move event to subscribers, keeping the original sender.
		/// </summary>
		public void HandlePictureMouseMoved (object sender, PictMouseMovedEventArgs e) {
			if (ViewMouseMoved != null) {
				ViewMouseMoved (sender, e);
			}
		}
        #endregion
        #region イメージ消去
        /// <summary>
        /// FitIn is set first, so updateFrame runs while the old image is still loaded. The image
        /// is then disposed, and m_PixelsSize keeps its value.
        /// </summary>
        public void clearImage(bool _pre)
        {
            this.FitIn = _pre;
            if ((imageView != null) && (imageView.Image != null))
            {
                imageView.Image.Dispose();
                imageView.Image = null;
            }

        }
        #endregion
    }
}
