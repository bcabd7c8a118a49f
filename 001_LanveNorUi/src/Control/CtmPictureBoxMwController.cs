/*
 * Drives a scrollable, zoomable picture view: it measures an image's real pixel size, scales the
 * image view and the document view to a magnification, centres a small image and keeps the rulers
 * aligned with it. Setting an image, toggling fit-in, toggling rulers and resizing the scroll view
 * all lead to updateFrame or OnResize. These either compute the fit-in ratio and route it through
 * the Magnification setter, or just resize the frames at the current magnification. m_PixelsSize
 * and m_magnification are the shared state that every size calculation multiplies. InitScrollView
 * should run before AddObservers and before any frame update, because it installs the rulers whose
 * offsets are written later and turns on the bounds notifications that drive DispRectUpdated.
 */
using System;

using CoreGraphics;
using Foundation;
using AppKit;

using ObjCRuntime;
using System.Collections.Generic;
using LanveNor.Ui.Forms;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
		/// <summary>
		/// ピクチャーボックスのビューコントローラー
		/// </summary>
		[Register("CtmPictureBoxMwController")]
		public class CtmPictureBoxMwController : NSViewController
    {
        //-----------------------
        // メンバー変数
        //-----------------------

        /*-----------------------------------------
         *コンテキストメニュー用のメンバー
        -------------------------------------------*/
        #region privateフィールド
        //コンテキストメニューのタイトル
        static string _sPictureBoxMenuTitle = ("PictureBoxContextMenu");

        //「実寸で表示」メンバー
        private MenuMemberItem mThumbDispSameSize = new MenuMemberItem(
                                                        true,
                                                        MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY,
                                                        StringTextEnums.ePICTURE_VIEW_DISP_SAMESIZE,
                                                        "pictBoxSameSize:",
                                                        -1
                                                    );
        //「50%で表示」メンバー
        private MenuMemberItem mThumbDisp0500 = new MenuMemberItem(
                                                        true,
                                                        MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY,
                                                        StringTextEnums.ePICTURE_VIEW_DISP_0500,
                                                        "pictBoxZoom0500:",
                                                        -1
                                                    );
        //「25%で表示」メンバー
        private MenuMemberItem mThumbDisp0250 = new MenuMemberItem(
                                                        true,
                                                        MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY,
                                                        StringTextEnums.ePICTURE_VIEW_DISP_0250,
                                                        "pictBoxZoom0250:",
                                                        -1
                                                    );
        //「12.5%で表示」メンバー
        private MenuMemberItem mThumbDisp0125 = new MenuMemberItem(
                                                        true,
                                                        MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY,
                                                        StringTextEnums.ePICTURE_VIEW_DISP_0125,
                                                        "pictBoxZoom0125:",
                                                        -1
                                                    );

        //「全体を表示」メンバー
        private MenuMemberItem mThumbDispFitIn = new MenuMemberItem(
                                                        true,
                                                        MenuMemberItem.enumMenuMemberItemType.NORMAL_ONLY,
                                                        StringTextEnums.ePICTURE_VIEW_DISP_FITIN,
                                                        "pictBoxFitIn:",
                                                        -1
                                                    );
        #endregion

        /// <summary>
        /// コンテキストメニュー作成
        /// HandleGetContextMenuPictureBoxMwからデリゲートで呼ばれます。
        /// </summary>
        /// <returns></returns>
        public NSMenu HandleGetContextMenuPictureBoxMw()
        {
            // Builds the picture context menu from the five zoom entries, in the order same size,
            // 50%, 25%, 12.5%, fit-in; each entry names a selector string such as
            // pictBoxZoom0500:. The view reaches this method through the HandleContextMenu
            // delegate assigned in AwakeFromNib.
            NSMenu cmResult = null;

            List<MenuMemberItem> lsMenuMember = new List<MenuMemberItem>();

            lsMenuMember.Add(this.mThumbDispSameSize);
            lsMenuMember.Add(this.mThumbDisp0500);
            lsMenuMember.Add(this.mThumbDisp0250);
            lsMenuMember.Add(this.mThumbDisp0125);
            lsMenuMember.Add(this.mThumbDispFitIn);

            // The list only carries the entries into GetNSMenu; it is emptied and released right
            // after the call.
            cmResult = MenuMemberItem.GetNSMenu(_sPictureBoxMenuTitle, lsMenuMember);

            lsMenuMember.Clear();
            lsMenuMember = null;

            (NSApplication.SharedApplication.Delegate as AppDelegate).updateMenuTitle2(cmResult, null);
            // The menu has already been passed to the application delegate's updateMenuTitle2,
            // with a null second argument, before it is returned.
            return cmResult;
        }

        /// <summary>
        ///  imageView
        /// </summary>
        /// <value>The image view.</value>
        [Outlet]
        AppKit.NSImageView imageView { get; set; }

        /// <summary>
        /// 再描画を通知するデリゲート
        /// </summary>
        internal event EventHandler MagnificationChanged;

        /// <summary>
        /// スクロールの表示領域更新を通知するデリゲート
        /// </summary>
        internal event DispRectUpdatedEventHandler DispRectUpdated;

        /// <summary>
        /// ピクチャーボックスのマウスムーブイベントデリゲート
        /// </summary>
        internal event PictMousedMovedEventHandler ViewMouseMoved;

        /// <summary>
        /// フレームが変わったことを通知するイベントハンドラ
        /// </summary>
        internal event EventHandler FrameChanged;

        /// <summary>
        /// Ruberを表示するか
        /// </summary>
        /// <value>The rulers visible.</value>
        public bool RulersVisible
        {
            // Reports false when the view is not inside a scroll view, so code that reads this
            // before the view is embedded sees the rulers as hidden.
            get
            {
                NSScrollView scrollView = this.View.EnclosingScrollView;
                if (scrollView == null)
                    return false;

                return scrollView.RulersVisible;
            }
            set
            {
                // Setting has no effect without an enclosing scroll view. When there is one,
                // updateFrame follows because visible rulers take space from the frame that the
                // fit and content-size calculations measure, so the fit-in ratio and the centring
                // change.
                NSScrollView scrollView = this.View.EnclosingScrollView;
                if (scrollView != null)
                {
                    scrollView.RulersVisible = value;
                    updateFrame();
                }
            }
        }

        /// <summary>
        /// Disposes the imageView outlet and sets it to null, so the later null checks on imageView
        /// skip it.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
						if (imageView != null) {
							imageView.Dispose();
							imageView = null;
						}
        }

        /// <summary>
        /// All three constructors end in Initialize, so zoom state starts the same whether the
        /// controller comes from a native handle, a nib archive or code.
        /// </summary>
        public CtmPictureBoxMwController(IntPtr handle) : base(handle)
        {
            Initialize();
        }

        [Export("initWithCoder:")]
        public CtmPictureBoxMwController(NSCoder coder) : base(coder)
        {
            Initialize();
        }


        /// <summary>
        /// Loads the nib named CtmPictureBoxMw from the main bundle.
        /// </summary>
        public CtmPictureBoxMwController() : base("CtmPictureBoxMw", NSBundle.MainBundle)
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        void Initialize()
        {
            // Resets zoom state to fit-in off, magnification 1 (one image pixel per point) and an
            // empty pixel size. The empty size is what makes the Image setter measure the next
            // image.
            m_bFitIn = false;

            m_magnification = 1.0f;

            m_PixelsSize = CGSize.Empty;
        }

        public new CtmPictureBoxMw View
        {
            get { return (CtmPictureBoxMw)base.View; }
        }

        /// <summary>
        /// xib(Nib)がメモリ上にロードされた後にコールされます。
        /// 旧システムの　InitializeCompontにあたるところ。
        /// </summary>
        public override void AwakeFromNib()
        {
            // The delegate is assigned before SetContextMenu runs, so the view already has its
            // menu source at that point.
            base.AwakeFromNib();

            this.View.HandleContextMenu = HandleGetContextMenuPictureBoxMw;
            this.View.SetContextMenu();
        }

        /// <summary>
        ///  Releases the unmanaged resources used by the <see cref="LanveNor.Ui.Control.CtmPictureBoxMwController"/> object
        ///  and optionally releases the managed resources
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Teardown order: the view's menu delegate is cleared first so the view stops calling
            // into this controller, then the current image and the view are disposed, then the
            // outlet, then the base class. Notification observers are removed separately by
            // RemoveObservers.
            this.View.HandleContextMenu = null;
            if (imageView != null && imageView.Image != null)
            {
                imageView.Image.Dispose();
                imageView.Image = null;
            }
            this.View.Dispose();

            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

        //常設オブザーバー登録
        public void AddObservers()
        {
            // Registers OnResize for frame changes of the enclosing scroll view and
            // OnBoundsChanged for bounds changes of its clip view, which happen on scrolling. Both
            // calls dereference EnclosingScrollView, so the view must already be inside a scroll
            // view. Bounds notifications arrive only after InitScrollView has set
            // PostsBoundsChangedNotifications.
            NSNotificationCenter.DefaultCenter.AddObserver(
                this,
                new Selector("OnResize:"),
                AppKit.NSView.FrameChangedNotification,
                this.View.EnclosingScrollView);

            NSNotificationCenter.DefaultCenter.AddObserver(
                this,
                new Selector("OnBoundsChanged:"),
                AppKit.NSView.BoundsChangedNotification,
                this.View.EnclosingScrollView.ContentView);
        }

        /// <summary>
        /// ノーティフィケーション削除
        /// </summary>
        public void RemoveObservers()
        {
            // Removes every notification registration of this controller at once, including both
            // made in AddObservers.
            NSNotificationCenter.DefaultCenter.RemoveObserver(this);
        }

        /// <summary>
        /// Initializes the scroll view.
        /// </summary>
        public void InitScrollView()
        {
            // Installs a CtmRulerView only on an axis that has no ruler yet, so repeated calls
            // keep the existing rulers. updatedScrollViewFrameSize writes OriginOffset on both
            // rulers and depends on them existing.
            NSScrollView scrollView = this.View.EnclosingScrollView;
            if (scrollView != null)
            {
                if (!scrollView.HasHorizontalRuler)
                {
                    scrollView.HorizontalRulerView = new CtmRulerView();
                    scrollView.HorizontalRulerView.MeasurementUnits = "Points";
                    scrollView.HasHorizontalRuler = true;
                }

                if (!scrollView.HasVerticalRuler)
                {
                    scrollView.VerticalRulerView = new CtmRulerView();
                    scrollView.VerticalRulerView.MeasurementUnits = "Points";
                    scrollView.HasVerticalRuler = true;
                }

                // Without this the clip view posts no bounds notification, so scrolling would
                // never reach OnBoundsChanged or DispRectUpdated.
                scrollView.ContentView.PostsBoundsChangedNotifications = true;
            }
        }

        //画像フィールド
        public AppKit.NSImage Image
        {
            get
            {
                return imageView.Image;
            }
            // Disposes the previous image first. The new image's Size is then forced to
            // m_PixelsSize, so at magnification 1 one pixel maps to one point. The image view's
            // frame is set to that size before updateFrame fits or resizes the surrounding view.
            set
            {
                if (imageView.Image != null)
                {
                    imageView.Image.Dispose();
                    imageView.Image = null;
                }

                // Measurement happens only while m_PixelsSize is empty. Once it holds a size,
                // later images are sized to that same value until PixelSize is set again;
                // clearImage does not reset it.
                if (m_PixelsSize == CGSize.Empty)
                {
                    m_PixelsSize = pixelsSizeOfImage(value);
                }

                value.Size = m_PixelsSize;

                imageView.Image = value;

                imageView.Frame = new CGRect(CGPoint.Empty, m_PixelsSize);

                updateFrame();
            }
        }

        /*-----------------------------------------
        * [メンバ変数]
        * 画像の実ピクセルサイズ
        -------------------------------------------*/
        CGSize m_PixelsSize;

        /*-----------------------------------------
        * [メンバ変数]
        * 写真表示時の倍率
        -------------------------------------------*/
        float m_magnification;

        /*-----------------------------------------
        * [プロパティ]
        * 表示倍率
        -------------------------------------------*/
        public float Magnification
        {
            get
            {
                return m_magnification;
            }
            // Order matters here. Zoom runs while m_magnification still holds the old value,
            // because it divides positions by the old factor and multiplies by the new one. Only
            // then is the value stored, frames and ruler offsets recomputed, the visible rect
            // reported and cursor rects invalidated. A value of 0 skips Zoom but is still stored.
            set
            {
                if (value != 0.0f)
                    Zoom(value);//拡大縮小(描画にも再反映するのだが・・・)

                m_magnification = value;

                updatedScrollViewFrameSize();

                DispatchDispRectUpdated();

                if (this.View.Window != null)
                {
                    this.View.Window.InvalidateCursorRectsForView(this.View);
                }
            }
        }

        /*-----------------------------------------
        * [メソッド]
        * 倍率を計算する
        -------------------------------------------*/
        public float getRatioMagnification()
        {
            // Returns the fit ratio for the current scroll-view frame, not the stored
            // Magnification. For example, a 1600×900 image in an 800×600 content area gives 0.5
            // whatever the current zoom is.
            return ContentScale4ScrollFrame();
        }


        /*宣言*/
        private CGPoint m_nowPoint;
        //マウスの座標をPictureBoxを基点として保存する
        public CGPoint nowPoint
        {
            get { return m_nowPoint; }
            set { m_nowPoint = value; }
        }

        /*宣言*/
        /*プロパティ：フィットイン*/
        bool m_bFitIn = false;
        public bool FitIn
        {
            get
            {
                return m_bFitIn;
            }

            set
            {
                // Storing the flag alone changes nothing on screen; updateFrame applies it.
                m_bFitIn = value;

                //倍率計算、
                updateFrame();
            }
        }

        /// <summary>
        /// フレームを更新する
        /// </summary>

        private void updateFrame()
        {
            // Does nothing without an image. In fit-in mode the ratio goes through the
            // Magnification setter, which resizes the frames itself, so only the else branch calls
            // updatedScrollViewFrameSize directly.
            if (imageView.Image == null) return;

            if (m_bFitIn)
            {
                var magnification = ContentScale4ScrollFrame();
                Magnification = magnification;
                if (MagnificationChanged != null)
                    MagnificationChanged(this, null);
            }
            else
            {
                updatedScrollViewFrameSize();
            }

            if (this.View.Window != null)
            {
                this.View.Window.InvalidateCursorRectsForView(this.View);
            }
        }

        /// <summary>
        /// Handles frame changes of the scroll view, such as a window or pane resize. It ignores
        /// notifications from another scroll view and any that arrive with no image loaded.
        /// FrameChanged is raised after either branch.
        /// </summary>
        [Action("OnResize:")]
        protected void OnResize(NSNotification notification)
        {
            var scrollView = notification.Object as NSScrollView;
            var picBoxScrollView = this.View.EnclosingScrollView;
            if (scrollView != picBoxScrollView || imageView.Image == null)
                return;

            if (m_bFitIn)
            {
                //フィットインなら倍率計算時にフレームをセットする(ループするので)
                var magnification = ContentScale4ScrollFrame();
                Magnification = magnification;
                if (MagnificationChanged != null)
                    MagnificationChanged(this, null);
            }
            else
            {
                updatedScrollViewFrameSize();
            }
            if (FrameChanged != null)
                FrameChanged(this, null);
        }

        /// <summary>
        /// Fires on scrolling, because the registration watches the clip view's bounds.
        /// </summary>
        [Action("OnBoundsChanged:")]
        private void OnBoundsChanged(NSNotification notification)
        {
            DispatchDispRectUpdated();
        }

        /// <summary>
        /// Sends listeners the image size at the current magnification and the part of it that is
        /// shown. If the scaled image fits the content area on both axes, the whole image rect at
        /// the origin is sent; otherwise the clip view's bounds are. Example: 2000×1000 pixels at
        /// 0.5 give 1000×500, whose width exceeds an 800-wide content area, so the scrolled bounds
        /// are sent.
        /// </summary>
        public void DispatchDispRectUpdated()
        {
            var scrollView = this.View.EnclosingScrollView;
            if (DispRectUpdated != null)
            {
                var contentSize = ContentSize4ScrollFrame(Magnification);
                var imageSize = GetImageSize(Magnification);
                var showRect = new CGRect(CGPoint.Empty, imageSize);
                if ((imageSize.Width > contentSize.Width) || (imageSize.Height > contentSize.Height))
                {
                    showRect = scrollView.ContentView.Bounds;
                }
                DispRectUpdated(this, new DispRectUpdatedEventArgs(imageSize, showRect));
            }
        }

        /// <summary>
        /// 実ピクセル数を取得する
        /// </summary>
        /// <returns>実ピクセルサイズ (CGSize)</returns>
        /// <param name="image">NSImage</param>
        CGSize pixelsSizeOfImage(AppKit.NSImage image)
        {
            // Measures the image in real pixels through its TIFF data and a bitmap rep, because
            // NSImage.Size is in points and can differ from the pixel count. The other branch
            // falls back to the size of the image already in the image view.
            var pixelsSize = CGSize.Empty;
            var data = image.AsTiff();
            NSBitmapImageRep imageRep = new NSBitmapImageRep(data);
            if (imageRep != null)
            {
                pixelsSize = new CGSize(imageRep.PixelsWide, imageRep.PixelsHigh); //元画像の大きさ
                imageRep.Dispose();
                imageRep = null;
            }
            else
            {
                pixelsSize = imageView.Image.Size;
            }

            data.Dispose();
            return pixelsSize;
        }

        /// <summary>
        /// 描画するイメージサイズを算出する
        /// </summary>
        /// <param name="magnification">表示倍率</param>
        /// <returns>描画する画像のサイズ</returns>
        public CGSize GetImageSize(float magnification)
        {
            // Multiplies the stored pixel size by the magnification and rounds each side.
            // Math.Round rounds midpoints to even, so 1001 pixels at 0.5 give 500.5 and then 500,
            // while 1003 pixels give 501.5 and then 502.
            var imageSize = new CGSize(m_PixelsSize.Width * magnification, m_PixelsSize.Height * magnification);
            imageSize.Width = (float)Math.Round(imageSize.Width);
            imageSize.Height = (float)Math.Round(imageSize.Height);
            return imageSize;
        }

        /// <summary>
        /// ScrollViewのフレーム内に収まる最大倍率を計算する
        /// </summary>
        /// <returns>ScrollViewのフレーム内に収まる最大倍率</returns>
        float ContentScale4ScrollFrame()
        {
            //ポケットがスクロールバーの場合
            //赤と青の線の間が表示領域で、マイナスのOriginOffsetは水色領域。
            //----v----------v----------v----
            //||          |          ||
            //||          *x          ||
            //||       f(x) |          ||     f(x)はxが表示領域に入るときの倍率
            //||          |          ||
            //--red--------blue-------gray-----

            var scrollView = this.View.EnclosingScrollView;
            // Starts from the scroll view's outer frame and, while rulers are shown, removes their
            // thickness, since they occupy frame space.
            CGSize frameSize = scrollView.Frame.Size;
            if (RulersVisible)
            {
                frameSize.Width = frameSize.Width - scrollView.VerticalRulerView.Frame.Width;
                frameSize.Height = frameSize.Height - scrollView.HorizontalRulerView.Frame.Height;
            }

            // The content size assumes no scrollers, because a fitted image needs none. The
            // smaller axis ratio wins so that both sides fit: an 800×600 area with a 1600×900
            // image gives min(0.667, 0.5) = 0.5.
            var contentSize = NSScrollView.ContentSizeForFrame(frameSize, false, false, scrollView.BorderType);
            return Math.Min((float)contentSize.Height / (float)m_PixelsSize.Height, (float)contentSize.Width / (float)m_PixelsSize.Width);
        }

        /// <summary>
        /// ScrollViewのフレーム内でのコンテンツ領域を計算する
        /// </summary>
        /// <returns>コンテンツ領域</returns>
        /// <param name="magnification">表示倍率</param>
        public CGSize ContentSize4ScrollFrame(float magnification)
        {
            // Chooses each scroller by comparing the scaled image with the ruler-reduced frame: a
            // wider image needs the horizontal scroller and a taller one the vertical.
            // ContentSizeForFrame then subtracts the chosen scrollers and the border, giving the
            // least size the document view must fill.
            bool hasHorizontalScroller = false;
            bool hasVerticalScroller = false;
            var scrollView = this.View.EnclosingScrollView;
            CGSize frameSize = scrollView.Frame.Size;
            CGSize imageSize = GetImageSize(magnification);

            if (RulersVisible)
            {
                frameSize.Width = frameSize.Width - scrollView.VerticalRulerView.Frame.Width;
                frameSize.Height = frameSize.Height - scrollView.HorizontalRulerView.Frame.Height;
            }

            if (imageSize.Width > frameSize.Width)
            {
                hasHorizontalScroller = true;
            }
            if (imageSize.Height > frameSize.Height)
            {
                hasVerticalScroller = true;
            }
            return NSScrollView.ContentSizeForFrame(frameSize, hasHorizontalScroller, hasVerticalScroller, scrollView.BorderType);
        }

        /// <summary>
        /// 倍率に合わせてフレームを合わせる
        /// </summary>
        private void updatedScrollViewFrameSize()
        {
            // Sizes the document view to the larger of the content area and the scaled image on
            // each axis. A small image therefore still gets a view that fills the viewport, and a
            // large one becomes scrollable.
            var scrollView = this.View.EnclosingScrollView;
            if (scrollView == null || imageView.Image == null)
                return;

            CGSize contentSize = ContentSize4ScrollFrame(Magnification);
            CGSize imageSize = GetImageSize(Magnification);

            var frame = new CGRect(CGPoint.Empty, new CGSize(Math.Max(contentSize.Width, imageSize.Width), Math.Max(contentSize.Height, imageSize.Height)));

            //ビューのフレームを変更
            this.View.Frame = frame;

            //拡大倍率縮小に合わせてスクロールを合わせる
            scrollView.HorizontalRulerView.OriginOffset = scrollView.HorizontalScroller.Hidden ? (nfloat)(contentSize.Width - imageSize.Width) / 2 * (float)(1.0f / Magnification) : 0;
            // On an axis whose scroller is hidden, the ruler origin shifts by half the spare space
            // divided by the magnification; with the scroller shown it is 0. Example: content
            // width 800 and image width 500 at 0.5 give (800−500)/2×2 = 300.
            scrollView.VerticalRulerView.OriginOffset = scrollView.VerticalScroller.Hidden ? (nfloat)(contentSize.Height - imageSize.Height) / 2 * (float)(1.0f / Magnification) : 0;
            // Rounds to whole units with midpoints away from zero, so 150.5 becomes 151.
            scrollView.HorizontalRulerView.OriginOffset = (float)Math.Round(scrollView.HorizontalRulerView.OriginOffset, MidpointRounding.AwayFromZero);
            scrollView.VerticalRulerView.OriginOffset = (float)Math.Round(scrollView.VerticalRulerView.OriginOffset, MidpointRounding.AwayFromZero);

            // The image view is placed at the same rounded offsets as the rulers.
            imageView.SetFrameOrigin(new CGPoint(scrollView.HorizontalRulerView.OriginOffset, scrollView.VerticalRulerView.OriginOffset));
        }

        /// <summary>
        /// 画像がない場合に倍率に合わせてフレームを合わせる
        /// </summary>
        public void updatedScrollViewNoImageFrameSize()
        {
            // Used when there is no image: the document view takes the size of the scroll view's
            // visible rect at the origin, so nothing scrolls.
            var scrollView = this.View.EnclosingScrollView;
            if (scrollView == null)
                return;

            var visibleRect = scrollView.VisibleRect();
            this.View.Frame = new CGRect(new CGPoint(0, 0), visibleRect.Size);
        }

        /// <summary>
        /// 倍率に合わせてズーム
        /// </summary>
        /// <param name="newMagnification">新倍率</param>
        private void Zoom(float newMagnification)
        {
            // Keeps the point at the centre of the visible area in place while zooming. It returns
            // at once for an unchanged factor, leaving the scroll position alone.
            if (Magnification == newMagnification)
                return;

            var scrollView = this.View.EnclosingScrollView;

            //表示領域を考慮に入れて現在の中央座標を算出する
            var scrollVisibledContentRect = scrollView.ContentView.VisibleRect();
            // This is the visible centre in document coordinates. When the viewport is larger than
            // the scaled image, half the excess is subtracted so the centre is measured on the
            // image rather than in the surrounding gap.
            nfloat scrollVisibledWidthCenterX = scrollVisibledContentRect.X + scrollVisibledContentRect.Width / 2;
            nfloat scrollVisibledWidthCenterY = scrollVisibledContentRect.Y + scrollVisibledContentRect.Height / 2;
            nfloat picBoxWidth = this.PixelSize.Width * this.Magnification;
            nfloat picBoxHeight = this.PixelSize.Height * this.Magnification;

            //ビューが大きい場合に逃げ道が出来るので差し引く
            if (scrollVisibledContentRect.Width > picBoxWidth)
            {
                scrollVisibledWidthCenterX -= (scrollVisibledContentRect.Width - picBoxWidth) / 2;
            }
            if (scrollVisibledContentRect.Height > picBoxHeight)
            {
                scrollVisibledWidthCenterY -= (scrollVisibledContentRect.Height - picBoxHeight) / 2;
            }

            //scrollView左上座標取得
            var boundsRect = this.View.Bounds;
            var frameRect = this.View.Frame;

            // The frame is divided by the old factor and multiplied by the new one. For example, a
            // 1000-wide frame at 0.5 is 2000 unscaled and becomes 500 at 0.25.
            var nowRatio = 1 / m_magnification;

            frameRect.Width *= nowRatio;
            frameRect.Height *= nowRatio; 

            frameRect.Size = setRectWidth(frameRect, newMagnification * (float)frameRect.Width);
            frameRect.Size = setRectHeight(frameRect, newMagnification * (float)frameRect.Height);

            this.View.Frame = new CGRect(CGPoint.Empty, frameRect.Size);
            // Restoring the previous bounds size after the frame change lets frame and bounds
            // differ, and AppKit scales the view's drawing by their ratio.
            this.View.SetBoundsSize(boundsRect.Size);

            //縮小拡大を行った後の中央座標　取得
            //中央座標取得：開始座標に（拡大時は追加・縮小時は減算）する。
            //拡大の場合は単純に拡大値を維持すれば良い
            nfloat newCenterpoint_x = (scrollVisibledWidthCenterX / (nfloat)m_magnification) * (nfloat)newMagnification - (scrollVisibledContentRect.Width / 2);
            // The old centre is unscaled, rescaled to the new factor, and reduced by half the
            // viewport to give the new scroll origin. Example: centre x 400 at 1.0, new factor 2
            // and visible width 800 give 400×2−400 = 400.
            nfloat newCenterpoint_y = (scrollVisibledWidthCenterY / (nfloat)m_magnification) * (nfloat)newMagnification - (scrollVisibledContentRect.Height / 2);

            //ビューが大きい場合に逃げ道が出来るので差し引く
            if (scrollVisibledContentRect.Width > this.View.Frame.Width)
            {
                // When the new frame is smaller than the viewport, half the difference is added
                // back, mirroring the earlier subtraction.
                newCenterpoint_x += (scrollVisibledContentRect.Width - this.View.Frame.Width) / 2;
            }
            if (scrollVisibledContentRect.Height > this.View.Frame.Height)
            {
                newCenterpoint_y += (scrollVisibledContentRect.Height - this.View.Frame.Height) / 2;
            }

            scrollView.ContentView.ScrollPoint(new CGPoint(newCenterpoint_x, newCenterpoint_y));
        }

        /// <summary>
        /// Returns a copy of the rect's size with only the width replaced (setRectHeight does the
        /// same for the height). CGRect is passed by value, so the caller's rect changes only when
        /// it assigns the result.
        /// </summary>
        private CGSize setRectWidth(CGRect rect, float width)
        {
            var newRect = rect.Size;
            newRect.Width = width;
            return newRect;
        }

        private CGSize setRectHeight(CGRect rect, float height)
        {
            var newRect = rect.Size;
            newRect.Height = height;
            return newRect;
        }

        /// <summary>
        /// Forwards to the view's eLoupeLockMode. The getter is private, so outside code can only
        /// set the value.
        /// </summary>
        public bool LoupeLockMode
        {
            private get
            {
                return this.View.eLoupeLockMode;
            }

            set
            {
                this.View.eLoupeLockMode = value;
            }
        }

        /// <summary>
        /// Gives raw access to the stored size, and setting it resizes no frame. Setting
        /// CGSize.Empty makes the next Image assignment measure that image.
        /// </summary>
        public CGSize PixelSize
        {
            get
            {
                return m_PixelsSize;
            }
            set
            {
                m_PixelsSize = value;
            }
        }

		/// <summary>
		/// Passes the view's mouse move on to ViewMouseMoved subscribers with the original sender;
		/// with no subscribers nothing happens.
		/// </summary>
		public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e)
		{
			if(ViewMouseMoved!=null)
				ViewMouseMoved(sender, e);
		}

		public void clearImage()
		{
			// FitIn is set while the image still exists, so updateFrame fits the view to it. After
			// the image is disposed, m_PixelsSize and the frames stay as they are.
			FitIn = true;

			if (imageView != null && imageView.Image != null)
			{
				imageView.Image.Dispose();
				imageView.Image = null;
			}
		}
    }
}
