/*
 * Manages an image view that sits inside a scroll view with rulers, scaling it by a magnification
 * factor that is measured against the image's pixel size. Setting Image, FitIn or RulersVisible,
 * or a resize notification, runs a layout step. In fit mode that step computes a fit scale and
 * pushes it through Magnification. Otherwise it only resizes the view frame and recentres the
 * image. Magnification zooms around the visible centre, relays out, and raises DispRectUpdated
 * with the visible part of the image. The controller also maps view points into rotated image
 * coordinates, tracks rotation in 90-degree steps, hides the cursor while an active loupe is over
 * the image, and builds the context menu from static items. AddObservers needs the view inside a
 * scroll view and should be paired with RemoveObservers.
 */
using System;

using System.Collections.Generic;

using LanveNor.Ui.Forms;
using LanveNor.Ui.Common;
using LanveNor.Common;

using AppKit;
using Foundation;
using CoreGraphics;
using ObjCRuntime;
using OpenTK;

namespace LanveNor.Ui.Control
{
	[Register ("CtmPictureBoxController")]
	public class CtmPictureBoxController : NSViewController
	{
		/// <summary>
		/// Title passed to GetNSMenu for the top-level context menu.
		/// </summary>
		static string _sPicBoxMenuTitle = "contextMenuStripPictureBox";
		
		/// <summary>
		/// Image size in pixels at magnification 1, on which every frame and scale calculation is
		/// based; Empty means not yet known, and the Image setter then measures it from the image.
		/// </summary>
		CGSize m_PixelsSize;
		
		/// <summary>
		/// Current zoom factor; Zoom reads this old value before the Magnification setter
		/// overwrites it.
		/// </summary>
		float m_magnification;
		/// <summary>
		/// When true, every layout pass recomputes the magnification so the whole image fits the
		/// scroll frame.
		/// </summary>
		bool m_bFitIn;
		
		ELoupeSize m_iLoupeSize;
		bool m_LoupeLockMode;

		/// <summary>
		/// Tracks whether this controller has hidden the cursor, so that NSCursor.Hide and Unhide,
		/// which Cocoa counts, are called only once per state change.
		/// </summary>
		bool m_hidden;
		bool m_LoupeActive;
		
		/// <summary>
		/// Builds the loupe-size submenu and attaches it to the size item before that item goes
		/// into the main list; the view calls this through HandleContextMenu, which AwakeFromNib
		/// sets.
		/// </summary>
		public NSMenu HandleGetContextMenuPictureBox ()
		{
			NSMenu headerMenu = null;
			
			List<MenuMemberItem> listMemberItem = new List<MenuMemberItem>();
			
			listMemberItem.Add( mDispLoupeSmallConText );
			listMemberItem.Add( mDispLoupeMiddleConText );
			listMemberItem.Add( mDispLoupeLargeConText );
			headerMenu = MenuMemberItem.GetNSMenu( StringTextEnums.IDS_LOUPE_SIZE.ToString(), listMemberItem );
			mDispLoupeSizeConText.SubMenu = headerMenu;
			
			NSMenu subHeaderMenu = null;
			
			List<MenuMemberItem> listPictureBoxMenuItem = new List<MenuMemberItem>();
			
			listPictureBoxMenuItem.Add( mNewReviewConText );
			listPictureBoxMenuItem.Add( mSaveDataConText );
			// All three separator fields refer to the single SeparateMenuMemberItem instance.
			listPictureBoxMenuItem.Add( toolStripSeparator9 );

			listPictureBoxMenuItem.Add( mDispLoupeConText );
			listPictureBoxMenuItem.Add( mDispLoupeSizeConText );
			listPictureBoxMenuItem.Add( toolStripSeparator10 );

			listPictureBoxMenuItem.Add( mDispZoomSameSizeConText );
			listPictureBoxMenuItem.Add( mDispZoomFitConText );
			listPictureBoxMenuItem.Add( toolStripSeparator11 );

			listPictureBoxMenuItem.Add( mPrintConText );
			
			subHeaderMenu = MenuMemberItem.GetNSMenu( _sPicBoxMenuTitle, listPictureBoxMenuItem );
			
			//メモリ管理との兼ね合い
			listPictureBoxMenuItem.Clear();
			// Only the temporary lists are released; the items are static and are reused on the
			// next call.
			listPictureBoxMenuItem = null;

			listMemberItem.Clear();
			listMemberItem = null;	
			
			(NSApplication.SharedApplication.Delegate as AppDelegate).updateMenuTitle2( subHeaderMenu, null );
			
			return subHeaderMenu;
		}

		[Outlet]
		NSImageView imageView { get; set; }

		void ReleaseDesignerOutlets ()
		{
			// Nulling the outlet makes later null checks on imageView skip it.
			if (imageView != null) {
				imageView.Dispose ();
				imageView = null;
			}
		}

		public CtmPictureBoxController (IntPtr handle) : base (handle)
		{
			// All three constructors funnel into Initialize; this one is used when the object is
			// created from an existing native handle.
			Initialize ();
		}
		
		[Export ("initWithCoder:")]
		public CtmPictureBoxController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		public CtmPictureBoxController () : base ("CtmPictureBox", NSBundle.MainBundle)
		{
			// Loads the "CtmPictureBox" nib from the main bundle.
			Initialize ();
		}

		//magnificationをdefaultのNSIntegerにしてたら、getterが呼ばれた際、floatに健全なデータが導入できていない模様。
		void Initialize ()
		{
			// Starts unscaled and not fitted, with the pixel size Empty so that the first Image
			// assignment measures the image.
			m_bFitIn = false;
			m_magnification = 1.0f;
			m_PixelsSize = CGSize.Empty;
		}

		public new CtmPictureBox View {
			// Casts the nib's view; a view of another type throws InvalidCastException here.
			get { return (CtmPictureBox)base.View; }
		}
		
		//===== INSTANCE METHOD =====
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// Wires the view's callbacks; Dispose removes the same three in the same way.
			View.HandleContextMenu = HandleGetContextMenuPictureBox;
			View.PictMouseMoved += HandlePictureMouseMoved;
			View.PictMouseExited += HandlePictureMouseExited;
			View.SetContextMenu ();
		}

		protected override void Dispose (bool disposing)
		{
			// Shows the cursor again before teardown so that a cursor hidden by the loupe is not
			// left hidden.
			ShowHideCursor (true);

			View.HandleContextMenu = null;
			View.PictMouseMoved -= HandlePictureMouseMoved;
			View.PictMouseExited -= HandlePictureMouseExited;
			
			if ((imageView != null) && (imageView.Image != null)) {
				imageView.Image.Dispose();
				imageView.Image = null;
			}

			View.Dispose ();
			
			ReleaseDesignerOutlets ();
			
			base.Dispose (disposing);
		}
		
		public void AddObservers ()
		{
			// Watches the scroll view's frame and its clip view's bounds; the bounds notification
			// arrives only after InitScrollView enables PostsBoundsChangedNotifications, and a
			// view outside any scroll view makes this line throw.
			NSNotificationCenter.DefaultCenter.AddObserver (this, new Selector ("OnResize:"), NSView.FrameChangedNotification, View.EnclosingScrollView);
			NSNotificationCenter.DefaultCenter.AddObserver (this, new Selector ("OnBoundsChanged:"), NSView.BoundsChangedNotification, View.EnclosingScrollView.ContentView);
		}
		
		public void RemoveObservers ()
		{
			// Removes every registration of this controller at the default center, not only the
			// two added above.
			NSNotificationCenter.DefaultCenter.RemoveObserver (this);
		}
		
		//ImageReviewCanvasから移動してきました。
		internal event EventHandler MagnificationChanged;		
		internal event DispRectUpdatedEventHandler DispRectUpdated;
		
		internal event PictMousedMovedEventHandler ViewMouseMoved;	
		internal event EventHandler ViewMouseExited;	

		internal event EventHandler FrameChanged;	
		
		public void InitScrollView ()
		{
			NSScrollView scrollView = View.EnclosingScrollView;
			
			if (scrollView != null) {
				// Rulers are created only when missing, so repeated calls keep the existing ruler
				// views.
				if (scrollView.HasHorizontalRuler == false) {
					scrollView.HorizontalRulerView = new CtmRulerView();
					scrollView.HorizontalRulerView.MeasurementUnits = "Points";
					scrollView.HasHorizontalRuler = true;
				}
				
				if (scrollView.HasVerticalRuler == false) {
					scrollView.VerticalRulerView = new CtmRulerView();
					scrollView.VerticalRulerView.MeasurementUnits = "Points";
					scrollView.HasVerticalRuler = true;
				}
				
				// Without this, scrolling would not raise OnBoundsChanged and DispRectUpdated
				// would not follow the scroll position.
				scrollView.ContentView.PostsBoundsChangedNotifications = true;
			}
		}
		
		//===== PROPERTY =====
		
		public NSImage Image {
			get { return imageView.Image; }
			set {
				// Disposes the previous image before the new one is stored.
				if (imageView.Image != null) {//メモリリーク対策
					imageView.Image.Dispose();
					imageView.Image = null;
				}
			
				// Only the first image is measured; later images reuse the stored size unless
				// PixelSize is set again beforehand.
				if (m_PixelsSize == CGSize.Empty) {
					//値が設定されないタイミングを考慮し、外部から設定されていない場合、画像から値を取得する
					m_PixelsSize = pixelsSizeOfImage (value);
				}
				
				// Gives the image one point per pixel, so the image view frame below equals the
				// pixel size at magnification 1.
				value.Size = m_PixelsSize;
				
				imageView.Image = value;
				imageView.Frame = new CGRect (CGPoint.Empty, m_PixelsSize);
				
				// Applies fit mode or recentres for the new image.
				updateFrame ();
			}
		}
		
		public float Magnification {
			get { return m_magnification; }
			set {
				// A zero value skips Zoom but is still stored and laid out; Zoom runs first, while
				// m_magnification still holds the old factor it needs for rescaling.
				if (value != 0) {
					Zoom (value);
				}
				
				m_magnification = value;

				updatedScrollViewFrameSize();

				// Listeners learn the new visible rect after the frame has been resized.
				DispatchDispRectUpdated ();
				
                if (View.Window != null)
                {
                    View.Window.InvalidateCursorRectsForView(View);
                }
            }
		}
		
		public float getRatioMagnification()
		{
			// Returns the fit scale whatever the FitIn setting.
			return ContentScale4ScrollFrame();
		}
		
		public bool RulersVisible {
			get {
				NSScrollView scrollView = View.EnclosingScrollView;
				
				if (scrollView == null)
					return false;
				
				return scrollView.RulersVisible;
			}

			set {
				NSScrollView scrollView = View.EnclosingScrollView;
				if (scrollView != null) {
					// Rulers take frame space, so the layout is recomputed only when a scroll view
					// exists.
					scrollView.RulersVisible = value;
					updateFrame ();
				}
			}
		}
		
		//===== FITIN =====
		
		public bool FitIn {
			get { return m_bFitIn; }
			set {
				m_bFitIn = value;
				updateFrame ();
			}
		}
		
		//magnification,contentSizeが変わっている可能性有り。確認後、更新
		private void updateFrame ()
		{
			// Without an image there is nothing to lay out.
			if (imageView.Image == null) {
				return;
			}
			
			if (m_bFitIn == true) {
				//ラージレイアウト⇔スモールレイアウトをユーザーが切り替えた場合にWindowが同じサイズだったとしても、スモールのときはスクロールバーが表示されないので、コンテンツサイズを合わせる
				float scale = ContentScale4ScrollFrame ();
				// Example: content 800x600 and pixels 1600x900 give min(600/900, 800/1600) = 0.5.
				Magnification = scale;
				
				//もしマグニフィケーションが変っていないのにDispRectが変ったときはMagnificationChangedイベントが呼ばれないのでComboなどを更新してくれない
				if (MagnificationChanged != null)
					MagnificationChanged (this, null);
				
			} else {
				// Outside fit mode the magnification is kept and only the frame and centring are
				// recomputed.
				updatedScrollViewFrameSize ();
			}
			
            if (View.Window != null)
            {
                View.Window.InvalidateCursorRectsForView(View);
            }
        }
		
		//Boundsが変わったとき、FitInだったら再度idealMagnificationを考慮して、Framesizeを変更する
        //多分DialogがOpenされたときスクロールバーが消えて、幅が大きくなるから変わったんじゃないかと。		
		[Action ("OnResize:")]
		protected void OnResize (NSNotification notification)
		{
			NSScrollView object1 = notification.Object as NSScrollView;
			NSScrollView scrollView = View.EnclosingScrollView;
			
			// Ignores frame changes from other scroll views and cases with no image loaded.
			if (object1 != scrollView || imageView.Image == null) {
				return;
			}
			
			// Same branch as updateFrame, but this path also raises FrameChanged afterwards.
			if (m_bFitIn == true) {
				float scale = ContentScale4ScrollFrame ();
				Magnification = scale;
				
				//もしマグニフィケーションが変っていないのにDispRectが変ったときはMagnificationChangedイベントが呼ばれないのでComboなどを更新してくれない	
				if (MagnificationChanged != null)
					MagnificationChanged (this,  null);
				
			} else {
				updatedScrollViewFrameSize ();
			}
			
			//FormMainでframeSize4PictBox,dispRatioを表示に反映するのに使う
			if (FrameChanged != null)
				FrameChanged (this, null);
		}
		
		[Action ("OnBoundsChanged:")]
		void OnBoundsChanged (NSNotification notification)
		{
			// Scrolling moves the visible area, so listeners receive a new display rect.
			DispatchDispRectUpdated ();
		}
		
		//表示されている範囲をpictureboxに知らせる
		public void DispatchDispRectUpdated ()
		{            
			NSScrollView scrollView = View.EnclosingScrollView;
			
			if (DispRectUpdated != null) {
				CGSize contentSize = ContentSize4ScrollFrame (Magnification);
				CGSize imageSize = GetImageSize (Magnification);
				
				CGRect dispRect = new CGRect (CGPoint.Empty, imageSize);
				
				// When the scaled image fits in both axes the whole image is reported from origin
				// zero; if it overflows either axis the clip view's bounds are reported. Example:
				// a 400x300 image in 800x600 content gives (0,0,400,300).
				if (imageSize.Width > contentSize.Width || imageSize.Height > contentSize.Height) {
					dispRect = scrollView.ContentView.Bounds;
				}
				
				DispRectUpdated (this, new DispRectUpdatedEventArgs (imageSize, dispRect));
			}
		}

		
		//AP6-1.3系listImageSize.cs:376にもこの処理あり。条件が違うので共通化できない。
		private CGSize pixelsSizeOfImage (NSImage image)
		{
			CGSize imagePixels = CGSize.Empty;
			// Counting pixels through a bitmap rep of the TIFF data gives the pixel size, not the
			// point size; the TIFF data is disposed in both branches.
			NSData tiffData = image.AsTiff ();
			NSBitmapImageRep imgRep = new NSBitmapImageRep (tiffData);
			if (imgRep != null) {
				imagePixels = new CGSize ((float)imgRep.PixelsWide, (float)imgRep.PixelsHigh);
				imgRep.Dispose ();
				imgRep = null;
			} else {
				imagePixels = imageView.Image.Size;
			}
			tiffData.Dispose ();
			return imagePixels;
		}
		
		//magnificationを倍数に拡大したときに、使ってる可能性有り
		public CGSize GetImageSize (float magnification)
		{
			// Rounds to whole points with the default to-even rule: 1001 pixels at 0.5 give 500.5,
			// which rounds to 500, and 1003 pixels at 0.5 give 501.5, which rounds to 502.
			CGSize result = new CGSize (m_PixelsSize.Width * magnification, m_PixelsSize.Height * magnification);
			result.Width = (float)Math.Round (result.Width);
			result.Height = (float)Math.Round (result.Height);
			return result;
		}
		
		private float ContentScale4ScrollFrame ()
		{
			NSScrollView scrollView = View.EnclosingScrollView;

			CGSize scrollFrameSize = scrollView.Frame.Size;
			
			// Ruler thickness is taken off the frame first, and the content size is computed as if
			// no scrollers were shown, because a fitted image needs none.
			if (RulersVisible == true) {
				scrollFrameSize.Width -= scrollView.VerticalRulerView.Frame.Width;
				scrollFrameSize.Height -= scrollView.HorizontalRulerView.Frame.Height;
			}
			
			CGSize contentSize = NSScrollView.ContentSizeForFrame (scrollFrameSize, false, false, scrollView.BorderType);

			// The smaller axis ratio wins, so the whole image fits in both directions.
			return Math.Min ((float)contentSize.Height / (float)m_PixelsSize.Height, (float)contentSize.Width / (float)m_PixelsSize.Width);	
		}
		
		//SingleSampleScrollViewController.Magnificationから移動してきました。
		public CGSize ContentSize4ScrollFrame (float magnification)
		{
			bool bVerticalScroller = false; //垂直スクローラー
			bool bHorizontalScroller = false;//水平スクローラ

			NSScrollView scrollView = View.EnclosingScrollView;
			
			CGSize scrollFrameSize = scrollView.Frame.Size;
			
			CGSize imageSize = GetImageSize (magnification);

			if (RulersVisible == true) {
				scrollFrameSize.Width -= scrollView.VerticalRulerView.Frame.Width;
				scrollFrameSize.Height -= scrollView.HorizontalRulerView.Frame.Height;
			}

			//水平スクロールバーが表示されるかどうか計算
			if (imageSize.Width > scrollFrameSize.Width)
				bVerticalScroller = true;

			//垂直スクロールバーが表示されるかどうか計算
			if (imageSize.Height > scrollFrameSize.Height)
				bHorizontalScroller = true;
				
			// Each scroller that will appear shrinks the content size by its thickness.
			return NSScrollView.ContentSizeForFrame (scrollFrameSize, bVerticalScroller, bHorizontalScroller, scrollView.BorderType);
		}		
		
		//もしDialogがOpenされたままだったら、幅が変わらなくても、マグニフィケーションを再計算してくるようにする必要がありそうです。
		private void updatedScrollViewFrameSize ()
		{
			NSScrollView scrollView = View.EnclosingScrollView;
			
			if (scrollView == null || imageView.Image == null) {
				return;
			}
			
			CGSize contentSize = ContentSize4ScrollFrame (Magnification);
			CGSize imageSize = GetImageSize (Magnification);
			
			// The view is at least as large as the clip area, so a small image stays inside a
			// full-size view and a large one becomes scrollable.
			CGRect rect = new CGRect (CGPoint.Empty, new CGSize (Math.Max (contentSize.Width, imageSize.Width), Math.Max (contentSize.Height, imageSize.Height)));
			
			this.View.Frame = rect;
		
			// The centring gap in points is divided by the magnification because the view's bounds
			// stay in unscaled image units. Example: 800 content, 1000 pixels at 0.4 gives 400
			// points, so (800-400)/2/0.4 = 500.
			scrollView.HorizontalRulerView.OriginOffset = scrollView.HorizontalScroller.Hidden ? 
					(contentSize.Width - imageSize.Width) / 2 * (1 / Magnification) : 0;
			scrollView.VerticalRulerView.OriginOffset = scrollView.VerticalScroller.Hidden ?
					(contentSize.Height - imageSize.Height) / 2 * (1 / Magnification) : 0;
			
			//小数誤差による静止画のブレを防ぐ
			scrollView.HorizontalRulerView.OriginOffset = (float)Math.Round (scrollView.HorizontalRulerView.OriginOffset, MidpointRounding.AwayFromZero);
			// Whole-unit offsets keep the image from shifting by fractions between layouts.
			scrollView.VerticalRulerView.OriginOffset = (float)Math.Round (scrollView.VerticalRulerView.OriginOffset, MidpointRounding.AwayFromZero);
			
			// The image view starts at the ruler offsets, so each ruler's zero lines up with an
			// image edge.
			imageView.SetFrameOrigin (new CGPoint (scrollView.HorizontalRulerView.OriginOffset, scrollView.VerticalRulerView.OriginOffset));
		}
		
		//SingleSampleScrollViewController.Zoom(float)から移動してきました。
		/// <summary>
		/// 画像の拡大縮小
		/// 円にズームしてるつもりだが、ViewWindowsのキャンバスサイズで固定することをお忘れなく。
		/// </summary>
		private void Zoom (float newMagnification)
		{
			// Keeps the image point at the centre of the visible rect centred after zooming.
			// Example: visible 800x600 at origin, pixels 1600x1200, zoom 0.5 to 1: centre
			// (400,300) becomes 800-400 and 600-300, so the view scrolls to (400,300).
			if (Magnification == newMagnification) {
				return;
			}
			
			NSScrollView scrollView = View.EnclosingScrollView;
			
			CGRect workingRect = scrollView.ContentView.VisibleRect ();
			
			nfloat mouseCenter_x = workingRect.X + workingRect.Width / 2;
			nfloat mouseCenter_y = workingRect.Y + workingRect.Height / 2;
			
			nfloat imageWidth = PixelSize.Width * Magnification;
			nfloat imageHeight = PixelSize.Height * Magnification;
			
			// When the image is smaller than the visible area, the centring margin is removed so
			// the centre is measured in image coordinates.
			if (workingRect.Width > imageWidth)
				mouseCenter_x -= (workingRect.Width - imageWidth) / 2;
				
			if (workingRect.Height > imageHeight)
				mouseCenter_y -= (workingRect.Height - imageHeight) / 2;
			
			CGRect bounds = View.Bounds;
			
			CGRect newFrame = View.Frame;
			
			// Undoes the old magnification to recover the unscaled frame before the new one is
			// applied.
			float ratio = 1.0f / m_magnification;
			newFrame.Width *= ratio;
			newFrame.Height *= ratio;
			
			newFrame.Size = setRectWidth (newFrame, (float)(newMagnification * newFrame.Width));
			newFrame.Size = setRectHeight (newFrame, (float)(newMagnification * newFrame.Height));

			View.Frame = new CGRect (CGPoint.Empty, newFrame.Size);
			// Restoring the old bounds size keeps the coordinates in image units, so the larger
			// frame scales the drawing.
			View.SetBoundsSize (bounds.Size);

			nfloat offSetX = mouseCenter_x / m_magnification * newMagnification - workingRect.Width / 2;
			nfloat offSetY = mouseCenter_y / m_magnification * newMagnification - workingRect.Height / 2;

			// Adds back the centring margin when the new frame is smaller than the visible area.
			if (workingRect.Width > View.Frame.Width)
				offSetX += (workingRect.Width - View.Frame.Width) / 2;
			if (workingRect.Height > View.Frame.Height)
				offSetY += (workingRect.Height - View.Frame.Height) / 2;
			
			scrollView.ContentView.ScrollPoint (new CGPoint (offSetX, offSetY));
		}
		
		private CGSize setRectWidth (CGRect rect, float width)
		{
			// Returns a copy of the size with only the width replaced; setRectHeight does the same
			// for the height.
			CGSize tmpRect = rect.Size;
			tmpRect.Width = width;
			return tmpRect;
		}
		
		private CGSize setRectHeight (CGRect rect, float height)
		{
			CGSize tmpRect = rect.Size;
			tmpRect.Height = height;
			return tmpRect;
		}
		
		//===== PIXELSIZE =====
		//撮影済み画像サイズ
		//NSScrollViewDocumentViewExtensionから移動
		public CGSize PixelSize {
			get { return m_PixelsSize; }
			// Does not relayout; set it before assigning Image so that the image is not measured.
			set { m_PixelsSize = value; }
		}
		
		//===== LOUPE =====
		//ルーペモードメニューからプロパティセレクターへ移行
		public ELoupeMode LoupeMode {
			set {
				// Switching the loupe off also clears lock mode, which updates the view as well.
				if (View.eLoupeMode != value) {
					View.eLoupeMode = value;

					//結構利用されている処理
					if ((value == ELoupeMode.E_LOUPE_MODE_OFF) && (LoupeLockMode == true)) {
						LoupeLockMode = false;
					}
				}
			}
			
			get { return View.eLoupeMode; }
		}
		
		//ルーペサイズメニューからプロパティセレクターへ移行
		public ELoupeSize LoupeSize {
			set {
				// Only stored; the view is not notified here.
				if (m_iLoupeSize != value)
					m_iLoupeSize = value;
			}
			
			get { return m_iLoupeSize; }
		}

		public E_SELF_ADJ PickerMode {
			get { return View.ePickerMode; }
			set { View.ePickerMode = value; }
		}
		
		//original画像サイズ
		public CGSize OrgImageSize { get; set; }
		public uint uiRotateConstValue { get; set; }
		public bool bColorPalette { get; set; }
		
		public void UpdateRotateInfo( System.Drawing.RotateFlipType defaultRotateFlipType )
		{
			// Each call swaps width and height of both the pixel size and the original size, so
			// every rotation step flips the orientation.
			CGSize tempPixelsSize = PixelSize;
			PixelSize = new CGSize( tempPixelsSize.Height, tempPixelsSize.Width );
			
			tempPixelsSize = OrgImageSize;
			OrgImageSize = new CGSize( tempPixelsSize.Height, tempPixelsSize.Width );

			// Rotate90FlipNone adds 90 modulo 360 and any other type subtracts 90; values other
			// than 0, 90, 180 and 270 are left unchanged. Example: 270 becomes 0.
			if ( defaultRotateFlipType == System.Drawing.RotateFlipType.Rotate90FlipNone ) {
				switch ( uiRotateConstValue ) {
				case 90:
					uiRotateConstValue = 180;
					break;
				case 180:
					uiRotateConstValue = 270;
					break;
				case 270:
					uiRotateConstValue = 0;
					break;
				case 0:
					uiRotateConstValue = 90;
					break;
				}
			} else {
				switch ( uiRotateConstValue ) {
				case 90:
					uiRotateConstValue = 0;
					break;
				case 180:
					uiRotateConstValue = 90;
					break;
				case 270:
					uiRotateConstValue = 180;
					break;
				case 0:
					uiRotateConstValue = 270;
					break;
				}
			}
		}

		public bool Convert2ImagePoint( CGPoint pt, ref CGPoint outPt, CGSize m_ImageBaseSizeBinning )
		{
			// 参照渡しによりoutPtの値を書き換える関数の子。
			// false:範囲外、true:outPtの更新は成功。
			
			// ①NSの座標系に変換
			CGPoint src = View.ConvertPointFromView( pt );
			
			// Points outside the pixel rect give false and leave outPt untouched; points exactly
			// on an edge are accepted.
			if( ( src.X < 0 ) || ( src.X > PixelSize.Width ) || 
			   ( src.Y < 0 ) || ( src.Y > PixelSize.Height ) ) {
				return false;
			}
			
			CGSize imageBaseSize = OrgImageSize;
			//アスペクトも含めて、baseの強制出し。
			if( m_ImageBaseSizeBinning != CGSize.Empty ) {
				if( imageBaseSize.Height > imageBaseSize.Width ) {
					imageBaseSize = new CGSize( m_ImageBaseSizeBinning.Height, m_ImageBaseSizeBinning.Width );
				}else {
					imageBaseSize = new CGSize( m_ImageBaseSizeBinning.Width, m_ImageBaseSizeBinning.Height );
				}
			}
			CGSize imageSize = PixelSize;
			// Offsets centre the displayed pixels inside the base size, so results are in
			// base-image coordinates.
			nfloat offsetX = ( imageBaseSize.Width - PixelSize.Width ) / 2;
			nfloat offsetY = ( imageBaseSize.Height - PixelSize.Height ) / 2;
				
			//要するにY座標が入ってる
			//②同一視するが、この後、編集系座標変換に入れ込むので、とりあえずNSの感じをなくす
			src.Y = imageSize.Height - src.Y;
			
			//ここは編集系なのでAPUI->IMACのUIswap()はしてないけど、中で座標をswapしてる
			if ( uiRotateConstValue == 90 || uiRotateConstValue == 270 ) {
				BusinessLogic.ChangePointXY( ref src );
				BusinessLogic.ChangeSizeWH( ref imageSize );
				// The offsets are swapped together with the point and the size so that all three
				// stay in the same axes.
				BusinessLogic.ChangeSizeWH( ref offsetX, ref offsetY );
			}

			// 回転を整備する。（反時計回り）
			switch ( uiRotateConstValue ) {
			case 90:
				src.Y = imageSize.Height - src.Y;
				break;
			case 180:
				src.X = imageSize.Width - src.X;
				src.Y = imageSize.Height - src.Y;
				break;
			case 270:
				src.X = imageSize.Width - src.X;
				break;
			}

			src.X += offsetX ;
			src.Y += offsetY ;
				
			outPt = src;
			return true;
		}

		//NormalCursorがweak化されている模様
		public NSCursor GetCurrentCursor ()
		{
			// Without lock mode there is no special cursor, and null is returned.
			if (LoupeLockMode == false) {
				return null;
			}
			
			return CursorManager.getInstance().curLoupeLock;
		}

		public bool LoupeLockMode {
			private get { return m_LoupeLockMode; }
			
			set {
				m_LoupeLockMode = value;
				View.LoupeLockMode = value;
			}
		}

		public bool LoupeLockActive {
			get { return View.LoupeLockActive; }
			set {
				if (View.LoupeLockActive != value) {
					View.LoupeLockActive = value;
				}
			}
		}
		
		///<summary>
		///イベントの転送（FormMainつあげる）
		///</summary>
		public void HandlePictureMouseExited (object sender, EventArgs e)
		{
			// Forwards the event first, then always shows the cursor, since the pointer has left
			// the picture.
			if (ViewMouseExited != null)
				ViewMouseExited (sender, e);

			ShowHideCursor (true);
		}

		///<summary>
		///イベントの転送（FormMainつあげる）
		///</summary>
		public void HandlePictureMouseMoved (object sender, PictMouseMovedEventArgs e)
		{
			if (ViewMouseMoved != null)
				ViewMouseMoved (sender, e);			

			// The cursor is re-evaluated at each mouse move, using the view's location from the
			// event.
			UpdateShowHideCursor (e.Location);
		}

		public bool LoupeActive {
			private get { return m_LoupeActive; }
			set {
				m_LoupeActive = value;
				
				// Re-evaluates at once with the current mouse position converted to window
				// coordinates; the view must be in a window.
				CGPoint cur = NSEvent.CurrentMouseLocation;
				UpdateShowHideCursor (View.Window.ConvertScreenToBase (cur));
			}
		}
		
		public void ShowHideCursor (bool bShow)
		{
			if (bShow) {
				// The guards make repeated requests for the same state into no-ops, which keeps
				// Hide and Unhide balanced.
				if (m_hidden) {
					NSCursor.Unhide ();
					m_hidden = false;
				}
			}
			else {
				if (!m_hidden) {
					NSCursor.Hide ();
					m_hidden = true;
				}
			}
		}
		
		public void UpdateShowHideCursor (CGPoint pt)
		{
			CGPoint dstPt = View.ConvertPointFromView (pt);

			// Outside the pixel rect the cursor is always shown; inside, it is hidden only when no
			// picker is on, lock mode is off, and the loupe is on and active.
			if ( ( dstPt.X < 0) || ( dstPt.Y < 0 ) || ( PixelSize.Width  < dstPt.X ) || ( PixelSize.Height < dstPt.Y ) )
			{
				ShowHideCursor( true );
			}
			else if ( ( PickerMode == E_SELF_ADJ.E_SELF_ADJ_NONE )
			         && ( LoupeLockMode == false )
			         && ( LoupeMode == ELoupeMode.E_LOUPE_MODE_ON )
			         && ( LoupeActive == true ) )
			{
				ShowHideCursor( false );
			}
			else
			{
				ShowHideCursor( true );
			}
		}

		/// <summary>
		/// One shared separator instance is reused for every separator slot.
		/// </summary>
		public static MenuMemberItem SeparateMenuMemberItem = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.SEPARATOR, StringTextEnums.INVALID_ID, null, 0, null);
		/// <summary>
		/// These items are static, so all controllers share them; each pairs a string id with an
		/// action selector name.
		/// </summary>
		private static MenuMemberItem mNewReviewConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_REVIEW_NEW,     "reviewNewDocument:",    ushort.MaxValue, null );
		private static MenuMemberItem mSaveDataConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_REVIEW_SAVE,     "reviewSaveDocument:",    0, null );
		private static MenuMemberItem toolStripSeparator9 = SeparateMenuMemberItem;
		private static MenuMemberItem mDispLoupeConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_LOUPE, "toggleDisplayLoupe:",    0, null );
		/// <summary>
		/// Its submenu is assigned each time the context menu is built.
		/// </summary>
		private static MenuMemberItem mDispLoupeSizeConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_LOUPE_SIZE, "loupeSizeMenu:",    0, null );
		private static MenuMemberItem toolStripSeparator10 = SeparateMenuMemberItem;
		private static MenuMemberItem mDispZoomSameSizeConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_REVIEW_SAME_SIZE, "reviewSameSize:",    0, null );
		private static MenuMemberItem mDispZoomFitConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_REVIEW_FITIN,     "reviewFitIn:",    0, null );
		private static MenuMemberItem toolStripSeparator11 = SeparateMenuMemberItem;
		private static MenuMemberItem mPrintConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_PRINT,     "printReview:",    0, null );
		/// <summary>
		/// ルーペサイズSmallを表わすメニューメンバ
		/// </summary>
		private static MenuMemberItem mDispLoupeSmallConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_LOUPE_SMALL, "loupeSize:",    160, null );
		/// <summary>
		/// ルーペサイズMiddleを表わすメニューメンバ
		/// </summary>
		private static MenuMemberItem mDispLoupeMiddleConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_LOUPE_MIDDLE, "loupeSize:",    240, null );
		/// <summary>
		/// ルーペサイズLargeを表わすメニューメンバ
		/// </summary>
		private static MenuMemberItem mDispLoupeLargeConText = new MenuMemberItem (true, MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY, StringTextEnums.IDS_LOUPE_LARGE, "loupeSize:",    320, null );
	}
}
