/// <summary>
/// モーダル表示専用の画面
/// </summary>

using System;
using System.Threading.Tasks;
using Foundation;
using UIKit;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using LanveNor.Ui.Control;

namespace LanveNor.Ui
{
    /// <summary>
    /// A content page shown in modal windows. retCode lets the opener read the result after the
    /// page closes.
    /// </summary>
    public class CtmPage4Modal : Microsoft.Maui.Controls.ContentPage
    {
        public int retCode { get; set; }

        public CtmPage4Modal() : base()
        {
            ///背景の色を決定する
            float r = (float)(0x2C / 255.0f);
            // 0x2C is 44, and 44/255 is about 0.173 for each channel, which gives an opaque dark
            // grey.
            float g = (float)(0x2C / 255.0f);
            float b = (float)(0x2C / 255.0f);
            this.BackgroundColor = Microsoft.Maui.Graphics.Color.FromRgba((float)r, (float)g, (float)b, 1.0f);

            //実体が出来上がってからすかさず呼ばれるイベントを登録
            this.HandlerChanged += OnHandlerChanged;

        }
        public async void CloseWindow()
        {
            // Inside a CtmModalWnd, closing goes through that window. Otherwise the native window
            // is ordered out, then after a 10 ms delay MAUI closes it.
            if(this.Window is CtmModalWnd)
            {
                (this.Window as CtmModalWnd).CloseWindow();
            }
            else
            { 
                if(this.Window?.Handler?.PlatformView is UIWindow uiwindow)
                {
                    MacOSUtilsMgr.OrderOutWindow(uiwindow);
                    await Task.Delay(10);
                }
                Application.Current.CloseWindow(this.Window);
            }
        }

        /// <summary>
        /// Content and its Handler must be non-null here, or the call below throws a
        /// NullReferenceException.
        /// </summary>
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            //MonoBookというフォントだと日本語表示が化けるので、表示前に"Hiragino Sans"というフォントに
            //差し替える。何テストかのところでこれで日本語が化けないものもあったが、HiraginoSansでほとんどの
            //場合は化けないので駄目だったものを救う目的でこの方法にかえた

            NSUtility.SetupResourceTxt((this.Content.Handler.PlatformView as UIView)?.Subviews);
        }
    }
}
