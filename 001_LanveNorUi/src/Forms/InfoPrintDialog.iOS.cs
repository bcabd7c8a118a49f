#if MACCATALYST
using CoreGraphics;
using Foundation;
using CoreAnimation;
using UIKit;
using ObjCRuntime;

using ToolKitW = global::Microsoft.Maui.Controls.Compatibility.Platform.MacCatalyst;
#elif WINDOWS
using ToolKitW = global::Microsoft.Maui.Controls.Compatibility.Platform.UAP;
#endif

using SkiaSharp;
using SkiaSharp.Views.iOS;

using LanveNor.Ui.Forms.Print;

namespace LanveNor.Ui.Forms
{
    public partial class InfoPrintDialog : InfoPrintDialogBase
    {
        public void AwakeFromNib()
        {

        }

        public Boolean CheckedBaseInfo { set => chkBasic.IsChecked = value; }
        public Boolean CheckedPictureInfo { set => chkPhoto.IsChecked = value; }

        private void HandleBtnFontActivated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 情報の文字の色、背景色のサンプルを表示
        /// （背景がどういう色合いになるかを確認する意味もあるため、情報のみでなくレイアウトの情報を使っている
        /// 　位置の指定は情報文字の表示位置に即った作りに修正する）
        /// </summary>
        public PrintDefine.InfoPrintingPosition Position { set { } }

        private void absLayout_HandlerChanged(object sender, EventArgs e)
        {
        }
    }
}
