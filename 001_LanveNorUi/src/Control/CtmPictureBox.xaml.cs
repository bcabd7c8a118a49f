#if ANDROID
using Context = Android.Content.Context;
using Android.Widget;
using LanveNor.Manager.ImageProcessing;
#elif IOS || MACCATALYST
using CoreGraphics;
using Foundation;
using ImageIO;
using UIKit;
using LanveNor.Ui.Util;
using Common_MAUI;
using LanveNor.Info;
using Common;
using LanveNor.Common;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Size = Microsoft.Maui.Graphics.Size;
using Point = Microsoft.Maui.Graphics.Point;
using LogManager = Common_MAUI.LogManager;
using LanveNor.Manager.FileIOManager;
using ImageView = Microsoft.Maui.Controls.Image;
#elif WINDOWS
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
#endif

using System;
using System.Linq;
using System.Threading;
using System.Drawing;
using System.Net.Mail;
using SkiaSharp;

using LanveNor.Ui.Common;
namespace LanveNor.Ui.Control {
    public partial class CtmPictureBox : ContentView {
        #region Event Handler
        /// <summary>
        /// MouseUp
        /// 카메라에서 스틸촬상, 라이브뷰촬상시에 Release 이벤트 사용필요.
        /// </summary>
        internal event PictClickEventHandler PictClick;
        /// <summary>
        /// MouseDragged
        /// 카메라에서 스틸촬상, 라이브뷰촬상시에 Dragged 이벤트 사용필요.
        /// </summary>
        internal event PictDragEventHandler PictDragged;
        internal event PictMousedMovedEventHandler PictMouseMoved;
        internal event EventHandler PictMouseEntered;
        internal event EventHandler PictMouseExited;

        /// <summary>
        /// MouseDown
        /// UIControllerCameraControl.UIControllerCameraControl_Loadで
        /// MLIB_PICTUREBOX.PictOneClick += new MLIB_PICTUREBOX.PictClickEventHandler(OnClickPicture); 
        /// 設定しているので、カメラで静止画触像で使われている
        /// イベントです。
        /// </summary>
        internal event PictClickEventHandler PictOneClick;

        /// <summary>
        /// ズームハンドル off (触像ビュー)
        /// zoom handle off (Capture View)
        /// </summary>
        internal event PictClickEventHandler ZoomHandle;

        #endregion

        #region Properties
        public Boolean LoupeLockActive
        {
            set
            {
                this.loupeLockActive = value;
            }
        }
        public Boolean LoupeLockMode
        {
            set
            {
                this.loupeLockMode = value;
                this.eLoupeMode = value ? ELoupeMode.Lock : ELoupeMode.Normal;
            }
        }

        ELoupeMode eLoupeMode
        {
            set
            {
                if (Common.CaptureInfo.GetLiveViewToggleSwitch())
                {
                    pnlLoupe.eLoupeMode = value;
                    if (value == ELoupeMode.Lock)
                    {
                        ctmLoupe.StopTimer();
                    }
                }
            }
        }

        public E_SELF_ADJ ePickerMode
        {
            set
            {
                pnlLoupe.ePickerMode = value;
            }
        }
        #endregion

        #region Common Methods
        public void mouseRightDown()
        {
            if ((this.Size.Width == 0) || (this.Size.Height == 0) || (this.Scale < 0.1f))
                return;

            PictMouseMoved?.Invoke(this, new PictMouseMovedEventArgs(pictOrgSizeMove));
        }
        #endregion

        public CtmPictureBox()
         : base()
        {
            InitializeComponent();
            Initialize();
        }

        void Initialize()
        {
            imageView.BackgroundColor = Colors.Red;
            ctmLoupe.SetSourceImageView(imageView);

            controller = new CtmPictureBoxController(this);
            controller.PictMouseMoved += HandlePictureMouseMoved;
            controller.PictMouseEntered += HandlePictureMouseEntered;
            controller.PictMouseExited += HandlePictureMouseExited;
            dummyView = new UIView();
            AddSubView(dummyView);

            PictureMenu pMenu = new PictureMenu();
            this.ContextMenuProvider = pMenu;
        }


        void EnclosingScrollView_SizeChanged(Object sender, EventArgs e)
        {
            LogManager._log.Fn_WriteDebugLine("");
            if (!miscMemberSetting())
            {
                return;
            }

            rulerRedraw();

            {
                CaptureInfo info = CaptureInfo.GetCurrentImageIndex();
                double magnification = (Magnification - 0.03) * 100;
                if (magnifi != null)
                {
                    magnifi.setMagnification(Convert.ToInt32(magnification));
                }
                DispatchDispRectUpdated();
            }

            if (loupeLockActive)
            {
                pnlLoupe.LockInvalidate(true);
            }
        }

        /// <summary>
        /// HandlerChange done event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        public void OnHandlerChanged(Object sender, System.EventArgs evt)
        {
            if (!this.IsEnabled)
                return;
            miscMemberSetting();
            InitializeController();
            DispatchDispRectUpdated();
            updateFrame();

            rulerRedraw();
        }

        void OnScrolled(Object sender, ScrolledEventArgs evt)
        {
            DispatchDispRectUpdated();
            rulerRedraw();
        }

        void OnSizeChangedImageView(Object sender, EventArgs evt)
        {
            LogManager._log.Fn_WriteDebugLine(null);
            if (!miscMemberSetting())
            {
                return;
            }
            controller.OnResize();
        }

        void OnSizeChanged(Object sender, EventArgs evt)
        {
            LogManager._log.Fn_WriteDebugLine(null);
            var headSize = controller.headSize;
            if (!isPlaying)
            {
                updateFrame();
            }
            rulerRedraw();
            if ((this.Size.Width == 0) || (this.Size.Height == 0))
                return;

            if (loupeLockActive)
            {
                pnlLoupe.LockInvalidate(true);
            }
        }

        public void AwakeFromNib()
        {
            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void MouseMoved(Object sender, TouchEventArgs evt)
        {
            try
            {
                LogManager._log.Fn_WriteDebugLine(null);
                if ((this.Size.Width == 0) || (this.Size.Height == 0) || (this.Scale < 0.1f))
                    return;

                Point pt = getOriginalPoint(evt.Touches.FirstOrDefault());
                if ((pt.X >= 0f) && (pt.Y >= 0f) && (this.Size.Width >= pt.X) && (this.Size.Height >= pt.Y))
                {
                    PictMouseMoved?.Invoke(sender, new PictMouseMovedEventArgs(pt));
                    ViewMouseMoved?.Invoke(sender, new PictMouseMovedEventArgs(pt));
                    if (frameChanged || (pt != pictOrgSizeMove))
                    {
                        controller.ChangeAlchemyColorPalette(pictColorPalette.Active);
                        updateFrame();
                        frameChanged = false;
                    }
                }
                pictOrgSizeMove = pt;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void MouseEntered(Object sender, TouchEventArgs evt)
        {
            try
            {
                LogManager._log.Fn_WriteDebugLine(null);
                if (LoupeActive != false)
                {
                    pnlLoupe.IsVisible = true;
                    if (Common.CaptureInfo.GetLiveViewToggleSwitch())
                    {
                        ctmLoupe.StartTimer();
                    }
                }
                frameChanged = false;
                CaptureInfo info = CaptureInfo.GetCurrentImageIndex();
                PictMouseEntered?.Invoke(sender, evt);
                ViewMouseEntered?.Invoke(sender, evt);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void MouseExited(Object sender, EventArgs evt)
        {
            try
            {
                LogManager._log.Fn_WriteDebugLine(null);
                if (Common.CaptureInfo.GetLiveViewToggleSwitch())
                {
                    ctmLoupe.CancelTimer();
                    ctmLoupe.IsVisible = false;
                }
                if (frameChanged)
                {
                    updateFrame();
                    frameChanged = false;
                    Loupe.UpdatePaletteInfo(ImageProcess);
                }
                if (!loupeLockActive)
                {
                    pnlLoupe.IsVisible = false;
                }
                PictMouseExited?.Invoke(sender, evt);
                ViewMouseExited?.Invoke(sender, evt);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void MouseDragged(Object sender, TouchEventArgs evt)
        {
            try
            {
                LogManager._log.Fn_WriteDebugLine(null);
                if (frameChanged)
                {
                    updateFrame();
                    frameChanged = false;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void MouseDown(Object sender, TouchEventArgs evt)
        {
			LogManager._log.Fn_WriteDebugLine(null);

            PictOneClick?.Invoke(sender, this);
        }

        public void MouseUp(Object sender, TouchEventArgs evt)
        {
            LogManager._log.Fn_WriteDebugLine(null);
            if ((this.Size.Width == 0) || (this.Size.Height == 0) || (this.Scale < 0.1f))
                return;

            PictClick?.Invoke(sender, this);
        }

        public void OnTapped(Object sender, System.EventArgs evt)
        {
            LogManager._log.Fn_WriteDebugLine(null);
            if ((this.Size.Width == 0) || (this.Size.Height == 0) || (this.Scale < 0.1f))
                return;

            IsSelectionHandlesVisible = true;

            PictOneClick?.Invoke(sender, this);

#if IOS
            controller.ClearFocus();
#endif

            Focus();

            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void ResetCursor(Object sender, System.EventArgs evt)
        {
            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void SetCursor(Object sender, System.EventArgs evt)
        {
            LogManager._log.Fn_WriteDebugLine(null);
        }

        public void SetContextMenu() {}
        #region Common Events
        internal event EventHandler MagnificationChanged;
        internal event DispRectUpdatedEventHandler DispRectUpdated;
        internal event PictMousedMovedEventHandler ViewMouseMoved;
        internal event EventHandler ViewMouseEntered;
        internal event EventHandler ViewMouseExited;
        internal event EventHandler FrameChanged;
        #endregion

        public UIImage zoomImage { private get; set; }

        public bool isShowCursor { private get; set; }

        void InitializeController()
        {
            if (controller != null)
            {
                DisposeController();
                controller.PictMouseMoved += HandlePictureMouseMoved;
                controller.PictMouseEntered += HandlePictureMouseEntered;
                controller.PictMouseExited += HandlePictureMouseExited;
            }
        }

        protected void DisposeController()
        {
            if (controller != null)
            {
                controller.PictMouseMoved -= HandlePictureMouseMoved;
                controller.PictMouseEntered -= HandlePictureMouseEntered;
                controller.PictMouseExited -= HandlePictureMouseExited;
            }
        }

        NSObject boundsChangedObserver;
        NSObject resizeObserver;

        public void AddObservers()
        {
            boundsChangedObserver = NotificationCenter.DefaultCenter.AddObserver(new NSString("BoundsChangedSignal"), OnBoundsChanged);
            resizeObserver = NotificationCenter.DefaultCenter.AddObserver(new NSString("ResizeSignal"), OnResize);
        }

        public void RemoveObservers()
        {
            NotificationCenter.DefaultCenter.RemoveObserver(this);
            if (boundsChangedObserver != null)
            {
                NotificationCenter.DefaultCenter.RemoveObserver(boundsChangedObserver);
                boundsChangedObserver = null;
            }
            if (resizeObserver != null)
            {
                NotificationCenter.DefaultCenter.RemoveObserver(resizeObserver);
                resizeObserver = null;
            }
        }

        public void InitScrollView()
        {
            miscMemberSetting();
            InitializeController();
            DispatchDispRectUpdated();
            updateFrame();
            controller.ScrollToCenter();
            rulerRedraw();
        }

        public UIImage Image { set ; private get; }

        public UIImage ImageProcess { set ; private get; }

        public float Magnification { private get; set; }

        public bool RulersVisible { private get; set; }

        public bool FitIn { private get; set; }

        void updateFrame()
        {
            var headSize = controller.headSize;
            if (((EditController)controller).AnchorPosition.size() == 0 && OrgImageSize.Width != 0 && headSize.Width != 0 && headSize.Height != 0)
            {
                ((EditController)controller).AnchorPosition = (CGSizeClass)controller.headSize;
            }
            if ((headSize.Width != 0) && (headSize.Height != 0 && imageView.Source != null))
            {
                this.Frame = ((EditController)controller).AnchorPosition.rect(Magnification);
                Boolean autoresizesSubviews = AutoresizesSubviews;
                AutoresizesSubviews = false;
                imageView.Frame = new Rect(Point.Zero, ((EditController)controller).AnchorPosition.ToSizeF());
                imageView.BackgroundColor = Colors.Red;
                var minScale = Math.Min(this.ScaleX, this.ScaleY);
                imageView.Frame = new Rect(Point.Zero, new Size(imageView.Frame.Width * (float)minScale, imageView.Frame.Height * (float)minScale));
                AutoresizesSubviews = autoresizesSubviews;
                ctmLoupe.RefreshImage();
                if (loupeLockActive)
                {
                    pnlLoupe.LockInvalidate(true);
                }
                FrameChanged?.Invoke(this, new EventArgs());
            }
        }

        [Action("OnResize:")]
        protected void OnResize(Object notification)
        {
            if (NotificationCenter.DefaultCenter != null && notification is NSNotification)
            {
                if (resizeObserver != null)
                {
                    NotificationCenter.DefaultCenter.RemoveObserver(resizeObserver);
                    resizeObserver = null;
                }
            }
            var headSize = controller.headSize;
            KsImageWindow imageWindow = GetImageWindow(notification);
            if (imageWindow != null)
            {
                ((EditController)controller).AnchorPosition = new CGSizeClass(imageWindow.getBackScreenBounds().Width, imageWindow.getBackScreenBounds().Height);
                if (CaptureInfo.GetAliveViewFlag())
                {
                    if (!isPlaying)
                    {
                        updateFrame();
                    }
                }
                else
                {
                    Magnification = ((EditController)controller).Magnification;
                }
                rulerRedraw();
                if (NotificationCenter.DefaultCenter != null && notification is NSNotification)
                {
                    resizeObserver = NotificationCenter.DefaultCenter.AddObserver(new NSString("ResizeSignal"), OnResize);
                }
            }
        }

        [Action("OnBoundsChanged:")]
        void OnBoundsChanged(NSNotification notification)
        {
            var headSize = controller.headSize;
            if (NotificationCenter.DefaultCenter != null && notification is NSNotification)
            {
                if (boundsChangedObserver != null)
                {
                    NotificationCenter.DefaultCenter.RemoveObserver(boundsChangedObserver);
                    boundsChangedObserver = null;
                }
            }
            
            KsImageWindow imageWindow = GetImageWindow(notification);
            if (imageWindow != null)
            {
                ((EditController)controller).AnchorPosition = (CGSizeClass)controller.headSize;
                if (CaptureInfo.GetAliveViewFlag())
                {
                    if (!isPlaying)
                    {
                        updateFrame();
                    }
                }
                else
                {
                    Magnification = ((EditController)controller).Magnification;
                }
                ctmLoupe.RefreshImage();
                rulerRedraw();
                if (NotificationCenter.DefaultCenter != null && notification is NSNotification)
                {
                    boundsChangedObserver = NotificationCenter.DefaultCenter.AddObserver(new NSString("BoundsChangedSignal"), OnBoundsChanged);
                }
            }
        }
        
        public void DispatchDispRectUpdated(bool isReq = true)
        {
            CaptureInfo info = CaptureInfo.GetCurrentImageIndex();
            
            DispRectUpdatedEventArgs e = new DispRectUpdatedEventArgs(new Rectangle(DispRectX, DispRectY, DispRectWidth, DispRectHeight), imageView.RectForPixelSize(new Size(CaptureInfo.Instance.CurrentImageInfo[Common.CaptureInfo.Instance.CurrentImageIndex].HorzPixel, CaptureInfo.Instance.CurrentImageInfo[Common.CaptureInfo.Instance.CurrentImageIndex].VertPixel)), fitIn);
            DispRectUpdated?.Invoke(this, e);
        }

        void updatedScrollViewFrameSize()
        {
            if ((this.Size.Width <= 0) || (this.Size.Height <= 0))
                return;
            OldPixelSize = Size.Zero;
        }

        public Point ScrollPointAfterAspectRatioChanged { private get; set; }

        public void ScrollToCenter()
        {
            if (controller != null)
            {
                controller.ScrollToCenter();
            }
            ResetCenterTargetPoint();
        }

        public Size OldPixelSize { private get; set; }

        public bool IsOldPixelSizeChangedByAspectRatio
        {
            set { _ = value; }
        }

		void Zoom(float newMagnification) {}

		public Size PixelSize { private get; set; }

        public ELoupeMode LoupeMode { private get; set; }

        public ELoupeSize LoupeSize
        {
            set
            {
                pnlLoupe.eLoupeSize = value;
            }
        }

        public E_SELF_ADJ PickerMode
        {
            set
            {
                pnlLoupe.ePickerMode = value;
            }
        }

        public Size OrgImageSize { private get; set; }

        public UInt32 uiRotateConstValue { private get; set; }

        public bool bColorPalette
        {
            set
            {
                pnlLoupe.bColorPalette = value;
                bPalette = value;
            }
        }

        public void UpdateRotateInfo(FileIOUtility.RotateFlipType defaultRotateFlipType)
        {
            try
            {
                ((EditController)controller).updateHolder(defaultRotateFlipType);
              	Image = ((EditController)controller).Image;
              	ImageProcess = ((EditController)controller).ImageProcess;
                Magnification = ((EditController)controller).Magnification;
                ctmLoupe.RefreshImage();
                if (loupeLockActive)
                {
                    pnlLoupe.LockInvalidate(true);
                }
                updateFrame();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public void HandlePictureMouseEntered(object sender, EventArgs e)
        {
            MouseEntered(sender, e as TouchEventArgs);
        }

        public void HandlePictureMouseExited(object sender, EventArgs e)
        {
            MouseExited(sender, e);
        }

        public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e)
        {
            MouseMoved(sender, e.originalArgs as TouchEventArgs);
        }

        public bool LoupeActive { private get; set; }

        public void ShowHideCursor(Boolean bShow)
        {
            if (bShow)
            {
                controller.ShowHideCursor(true);
            }
            else
            {
                if (CaptureInfo.GetLiveViewToggleSwitch())
                {
                    if (CaptureInfo.GetCurrentProperty().aliveView == true)
                    {
                        controller.ShowHideCursor(false);
                    }
                    else
                    {
                        controller.ShowHideCursor(true);
                    }
                }
                else
                {
                    controller.ShowHideCursor(false);
                }

            }
        }

        public void UpdateShowHideCursor(Point pt)
        {
            if (controller != null)
                controller.UpdateShowHideCursor(pt);
        }

        public void AddSubView(UIView view)
        {
            (this.Handler?.PlatformView as UIView)?.AddSubview(view);
        }

				public class CtmPictureBoxMenuDelegate : UIContextMenuInteractionDelegate
				{
						CtmPictureBox _parent;
						public void SetPictureBox(CtmPictureBox pParent)
						{
								_parent = pParent;
						}
				}

				private class GraphicsDrawable : IDrawable
				{
						SKBitmap? image;

						public Size Size { private get; set; }

						public void Draw(ICanvas canvas, RectF dirtyRect)
						{

						}
				}
    }
}
