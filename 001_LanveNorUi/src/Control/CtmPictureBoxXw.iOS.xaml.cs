using CoreGraphics;
using Foundation;
using ImageIO;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using UIKit;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace LanveNor.Ui.Control
{
    /// @class    CtmPictureBox
    /// 
    /// @brief    カスタムピクチャボックスコントロール.
    public partial class CtmPictureBoxXw : ContentView
    {
        private bool isFitIn;

        private Size set_frame;

        private float magnification = 1.0f;

        private double noImageBaseWidth = double.NaN;

        private double noImageBaseHeight = double.NaN;

        public CGPoint nowPoint
        {
            set
            {
                // Maps a point given in image pixels to scroll offsets in view units. PixelSize
                // must be set first. For example, a pixel width of 4000 in a view 1000 wide gives
                // a scale of 0.25, so the point (100, 50) scrolls to (25, 12.5). Only the width ratio
                // is used, so both axes share the horizontal scale.
                if (set_frame.Width <= 0 || imageView.Width <= 0)
                {
                    return;
                }
                float scale = (float)(imageView.Width / set_frame.Width);

                // The scroll task is not awaited and the jump is not animated, so the setter
                // returns before the scroll has finished.
                _ = EnclosingScrollView.ScrollToAsync(value.X * scale, value.Y * scale, false);
            }
        }

        /// <summary>マウスドラッグイベント</summary>
        internal event PictDragEventHandler PictDragged;

        /// <summary>マウスクリックイベント</summary>
        internal event PictClickEventHandler PictOneClick;

        /// <summary>FitIn修正フラグ（FitIn適用ONならtrue）</summary>
        public bool IsFitIn
        {
            set
            {
                // The frame is recomputed only when the flag actually changes. The FitIn setter
                // below always recomputes, even when the value is unchanged.
                if (isFitIn != value)
                {
                    isFitIn = value;

                    updatedScrollViewFrameSize();
                }
            }
        }


        /// <summary>ルーペのロックイベント</summary>
        public bool eLoupeLockMode
        {
            set
            {
                // This only forwards to LoupeLockMode, whose setter ignores the value.
                this.LoupeLockMode = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmPictureBoxXw()
        {
            InitializeComponent();

            Initialize();
        }

        private void Initialize()
        {
            // The handler registered here has an empty body. The frame size update is wired
            // separately in OnHandlerChanged.
            this.SizeChanged += EnclosingScrollView_SizeChanged;


        }

        private void EnclosingScrollView_SizeChanged(object sender, EventArgs e)
        {

        }

        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            //-- 枠表示
            imageView.Layer.SetValueForKeyPath(NSObject.FromObject(true), new NSString("view.showsRuleOfThirdsGuidelines"));



            // These subscriptions are added on every call. If the handler changes more than once,
            // OnScrolled and OnSizeChanged each run once per subscription.
            EnclosingScrollView.Scrolled += OnScrolled;
            this.SizeChanged += OnSizeChanged;
        }



        /// <summary>
        /// スクロール変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        private void OnScrolled(object sender, ScrolledEventArgs evt)
        {
            // Every scroll notifies DispRectUpdated listeners, so their handlers run at scroll
            // frequency.
            DispatchDispRectUpdated();
        }

        private void OnSizeChanged(object sender, EventArgs evt)
        {
            // フレームサイズ更新
            updatedScrollViewFrameSize();
        }

        /// <summary>
        /// 画像ドラッグイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        public void MouseDragged(object sender, Microsoft.Maui.Controls.TouchEventArgs evt)
        {
        }

        /// <summary>
        /// 画像マウスダウンイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        public void MouseDown(object sender, Microsoft.Maui.Controls.TouchEventArgs evt)
        {
        }

        /// <summary>
        /// 画像マウスアップイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        public void MouseUp(object sender, Microsoft.Maui.Controls.TouchEventArgs evt)
        {
        }

        /// <summary>
        /// クリックイベントのハンドラメソッド
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="evt">イベントデータ</param>
        public void OnTapped(object sender, EventArgs evt)
        {
        }

        public void ResetCursor(object sender, EventArgs evt)
        {
        }

        /// <summary>
        /// カーソル点
        /// 枠内  指（カーソル）
        /// 枠外　禁止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        public void SetCursor(object sender, EventArgs evt)
        {
        }

        public void SetContextMenu()
        {

        }

        /// <summary>
        /// 画像の拡大率が変更された時のイベント
        /// </summary>
        internal event EventHandler MagnificationChanged;

        /// <summary>
        /// 表示領域情報が変更された時のイベント
        /// </summary>
        internal event DispRectUpdatedEventHandler DispRectUpdated;

        /// <summary>
        /// 画像上でマウスが動かされた時のイベント
        /// </summary>
        internal event PictMousedMovedEventHandler ViewMouseMoved;

        /// <summary>
        /// フレームが変更された時のイベント
        /// </summary>
        internal event EventHandler FrameChanged;

        private void InitializeController()
        {
            // The context menu is set up only through AwakeFromNib, and SetContextMenu has an
            // empty body.
            SetContextMenu();
        }

        public void AwakeFromNib()
        {
            InitializeController();
        }

        protected void Dispose(bool disposing)
        {
            // Observers are removed whether or not disposing is true.
            RemoveObservers();
        }

        /// <summary>
        /// 監視の追加
        /// </summary>
        public void AddObservers()
        {
        }
        /// <summary>
        /// 監視の削除
        /// </summary>
        public void RemoveObservers()
        {
        }

        /// <summary>
        /// スクロールビューの初期化処理
        /// </summary>
        public void InitScrollView()
        {
        }

        public UIKit.UIImage Image
        {
            set
            {
                // Setting the image does not resize the frame. The size follows only on the next
                // updatedScrollViewFrameSize call.
                imageView.Image = value;
            }
        }

        /// <summary>
        /// 拡大率の設定
        /// </summary>
        public float Magnification
        {
            set
            {
                // The value is only stored here. It takes effect on the next frame size update,
                // for example through IsFitIn, FitIn or a size change.
                magnification = value;
            }
        }

        public bool RulersVisible
        {
            set
            {
            }
        }

        public bool FitIn
        {
            set
            {
                // Unlike IsFitIn, this always recomputes the frame, even when the flag is
                // unchanged.
                isFitIn = value;
                updatedScrollViewFrameSize();
            }
        }

        /// <summary>
        /// フレーム更新処理
        /// </summary>
        private void updateFrame()
        {
        }

        /// <summary>
        /// 画面リサイズのイベント
        /// </summary>
        /// <param name="notification"></param>
        [Action("OnResize:")]
        protected void OnResize(object notification)
        {
            // A resize only notifies listeners and does not recompute the frame size.
            DispatchDispRectUpdated();
        }

        [Action("OnBoundsChanged:")]
        private void OnBoundsChanged(NSNotification notification)
        {
            DispatchDispRectUpdated();
        }


        /// <summary>
        /// 現在の表示領域設定変更通知を受信する
        /// </summary>
        public void DispatchDispRectUpdated()
        {
            // AfterCorrectionWakuViewの可動範囲も更新
            DispRectUpdated?.Invoke(this, new DispRectUpdatedEventArgs());
        }

        /// <summary>
        /// スクロールビューのフレームのサイズ更新処理
        /// </summary>
        private void updatedScrollViewFrameSize()
        {
            if (imageView.Image != null)
            {
                // With an image, the scroll view is sized to the image size times the
                // magnification, or scaled to fit this view when fit-in is set. For example, a
                // 2000 by 1000 image at 0.5 requests 1000 by 500.
                // The result is recomputed from the image each time, so repeated calls give the
                // same size.
                float scale = magnification;
                if (isFitIn && Width > 0 && Height > 0 && imageView.Image.Size.Width > 0 && imageView.Image.Size.Height > 0)
                {
                    scale = (float)Math.Min(Width / (double)imageView.Image.Size.Width, Height / (double)imageView.Image.Size.Height);
                }
                EnclosingScrollView.WidthRequest = imageView.Image.Size.Width * scale;
                EnclosingScrollView.HeightRequest = imageView.Image.Size.Height * scale;
            }
            else
            {
                // Without an image, the first seen request is multiplied instead, so repeated
                // calls give the same size. A negative (automatic) request is kept as it is.
                if (double.IsNaN(noImageBaseWidth))
                {
                    noImageBaseWidth = imageView.WidthRequest;
                    noImageBaseHeight = imageView.HeightRequest;
                }
                imageView.WidthRequest = noImageBaseWidth < 0 ? noImageBaseWidth : noImageBaseWidth * magnification;
                imageView.HeightRequest = noImageBaseHeight < 0 ? noImageBaseHeight : noImageBaseHeight * magnification;
            }

            // Listeners are notified after the size requests change, so they see the new requests.
            DispatchDispRectUpdated();
        }

        public void updatedScrollViewNoImageFrameSize()
        {
            // This multiplies the current request and compounds on each call.
            imageView.WidthRequest = imageView.WidthRequest * magnification;
            imageView.HeightRequest = imageView.HeightRequest * magnification;

            DispatchDispRectUpdated();
        }

        /// <summary>
        /// ズーム処理
        /// </summary>
        /// <param name="newMagnification">新しい倍率</param>
        private void Zoom(float newMagnification)
        {
            // 倍率の更新
            Magnification = newMagnification;

            // The field is set directly rather than through IsFitIn, so clearing fit-in here does
            // not trigger a frame size update.
            isFitIn = false;

            // フレーム更新処理
            updateFrame();
        }

        public bool LoupeLockMode
        {
            set
            {
            }
        }

        public void HandlePictureMouseMoved(object sender, PictMouseMovedEventArgs e)
        {
            // The event is re-raised with this control as the sender, so subscribers see the
            // picture box rather than the inner view.
            ViewMouseMoved?.Invoke(this, e);
        }

        public Size PixelSize
        {
            set
            {
                // The stored size is only read by the nowPoint setter, to convert pixel
                // coordinates to scroll offsets.
                set_frame.Width = (float)value.Width;
                set_frame.Height = (float)value.Height;
            }
        }
        /// <summary>
        /// Raises the clear image event.
        /// </summary>
        public void clearImage(bool _pre)
        {
            // The two branches differ only in the text of the share item. Each call builds a new
            // flyout and replaces the previous one, so handlers from earlier calls are not kept.
            // The rotate and flip items have no Clicked handlers.
            if(_pre == true)
            {
                var menuFlyout = new MenuFlyout();
                var menuFlyoutRotateItem = new MenuFlyoutItem { Text = "左90°回転" };
                var menuFlyoutNakayosiItem = new MenuFlyoutItem { Text = "共有" };
                var menuFlyoutDefaultControlItem = new MenuFlyoutItem { Text = "反転・標準調整を取り消し" };

                FlyoutBase.SetContextFlyout(this, menuFlyout);
                menuFlyout.Add(menuFlyoutRotateItem);
                menuFlyout.Add(new MenuFlyoutItem { Text = "右90°回転" });
                menuFlyout.Add(new MenuFlyoutItem { Text = "水平反転" });
                menuFlyout.Add(new MenuFlyoutItem { Text = "垂直反転" });
                menuFlyout.Add(menuFlyoutDefaultControlItem);
                menuFlyout.Add(menuFlyoutNakayosiItem);

                menuFlyoutDefaultControlItem.Clicked += (sender, e) =>
                {
                    // The dialog result is discarded, so choosing either button has no further
                    // effect here.
                    _ = Application.Current.MainPage.DisplayAlert("@Cm.IDS_MSG_94@", "@Cm.IDS_MSG_130@", "はい", "いいえ");
                };

                menuFlyoutNakayosiItem.Clicked += (sender,e) =>
                {
                    // As above, the answer to this dialog is not used.
                    _ = Application.Current.MainPage.DisplayAlert("@Cm.IDS_INFO_79@", "@Cm.IDS_MSG_130@", "はい", "いいえ");
                };

            }else if(_pre == false)
            {
                var menuFlyout = new MenuFlyout();
                var menuFlyoutRotateItem = new MenuFlyoutItem { Text = "左90°回転" };
                var menuFlyoutNakayosiItem = new MenuFlyoutItem { Text = "先頭へ共有" };
                var menuFlyoutDefaultControlItem = new MenuFlyoutItem { Text = "反転・標準調整を取り消し" };

                FlyoutBase.SetContextFlyout(this, menuFlyout);
                menuFlyout.Add(menuFlyoutRotateItem);
                menuFlyout.Add(new MenuFlyoutItem { Text = "右90°回転" });
                menuFlyout.Add(new MenuFlyoutItem { Text = "水平反転" });
                menuFlyout.Add(new MenuFlyoutItem { Text = "垂直反転" });
                menuFlyout.Add(menuFlyoutDefaultControlItem);
                menuFlyout.Add(menuFlyoutNakayosiItem);

                menuFlyoutDefaultControlItem.Clicked += (sender, e) =>
                {
                    _ = Application.Current.MainPage.DisplayAlert("@Cm.IDS_MSG_94@", "@Cm.IDS_MSG_130@", "はい", "いいえ");
                };

                menuFlyoutNakayosiItem.Clicked += (sender,e) =>
                {
                    _ = Application.Current.MainPage.DisplayAlert("@Cm.IDS_INFO_79@", "@Cm.IDS_MSG_130@", "はい", "いいえ");
                };
            }
        }

        /// <summary>
        /// コンテキストメニューのデリゲート
        /// </summary>
        public class CtmPictureBoxXwMenuDelegate : UIContextMenuInteractionDelegate
        {
            public CtmPictureBoxXwMenuDelegate()
            {
            }
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        private class GraphicsDrawable : IDrawable
        {
            public Size Size
            {
                set
                {
                }
            }

            public void Draw(ICanvas canvas, RectF dirtyRect)
            {
            }

            public GraphicsDrawable()
            {
            }
        }
    }
}
