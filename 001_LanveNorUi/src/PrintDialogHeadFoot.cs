/*
 * Holds the settings for one header or footer text: the message, its font, its position on the
 * page, and its colour and style attributes. The parameterless constructor fills in defaults.
 * PrintDialogParam uses the copying constructor to take its own snapshot before comparing
 * settings. PrintDialogHeadFootOutSize carries the measured size and drawing rectangle of the
 * message.
 */
using SkiaSharp;
using UIKit;
using CoreGraphics;
using Foundation;
using LanveNor.Common;
using LanveNor.Ui.Forms.PrintDefine;
using Common_MAUI;

namespace LanveNor.Ui
{
    /// <summary>
    /// 印刷画面情報格納クラス
    /// </summary>
    public class PrintDialogHeadFoot : IDisposable
    {
        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 文章情報フォント
        /// </summary>
        public UIFont CharFont { get; set; }

        /// <summary>
        /// 印刷位置
        /// </summary>
        public HeaderFooterPosition PrintPositionHeadFoot { get; set; }
        /// <summary>
        /// These colour and style fields match the ref outputs of PrintFontInfo.getFontParameter.
        /// PrintDialogParam.IsSameHeaderFooterPrint does not compare them, so a change to them
        /// alone does not make two settings differ.
        /// </summary>
        public UIColor AttributeColor { get; set; }
        public int AttrUnderLinePtn { get; set; }
        public int AttrStrokeOut { get; set; }
        public bool AttrIsItaric { get; set; }
        public bool AttrIsBold { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrintDialogHeadFoot()
        {
            Message = string.Empty;
            // FromName returns null when the font is not installed, hence the fallback to Lucida
            // Grande at the same 10 points.
            CharFont = UIFont.FromName("Verdana", 10.0f);
            if (CharFont == null)
            {
                CharFont = UIFont.FromName("Lucida Grande", 10.0f);
            }
            PrintPositionHeadFoot = HeaderFooterPosition.LowerRight;
            AttributeColor = UIColor.Black;
            AttrUnderLinePtn = 0;
            AttrStrokeOut = 0;
            AttrIsItaric = false;
            AttrIsBold = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="newPrintDialogHeadFoot">印刷ダイアログコメント情報</param>
        public PrintDialogHeadFoot(PrintDialogHeadFoot newPrintDialogHeadFoot)
        {
            // The source is read directly, so it must not be null.
            Message = newPrintDialogHeadFoot.Message;
            CharFont = (UIFont)NSObject.FromObject(newPrintDialogHeadFoot.CharFont);
            PrintPositionHeadFoot = newPrintDialogHeadFoot.PrintPositionHeadFoot;
            AttributeColor = newPrintDialogHeadFoot.AttributeColor;
            AttrUnderLinePtn = newPrintDialogHeadFoot.AttrUnderLinePtn;
            AttrStrokeOut = newPrintDialogHeadFoot.AttrStrokeOut;
            AttrIsItaric = newPrintDialogHeadFoot.AttrIsItaric;
            AttrIsBold = newPrintDialogHeadFoot.AttrIsBold;
        }

        /// <summary>
        /// リソース破棄メソッド
        /// </summary>
        public void Dispose()
        {
            if (CharFont != null)
            {
                // Only the reference is dropped, leaving CharFont null. The font comparisons in
                // PrintDialogParam read CharFont.PointSize, so a disposed instance must not be
                // compared.
                CharFont = null;
            }
        }

    }

    /// <summary>
    /// 印刷画面情報格納クラス
    /// </summary>
    public class PrintDialogHeadFootOutSize : IDisposable
    {
        /// <summary>
        /// 文章の描画サイズ
        /// </summary>
        public CGSize MessageSize { get; set; }

        /// <summary>
        /// 文章の描画矩形
        /// </summary>
        public CGRect MessageDrawRect { get; set; }

        public void Dispose()
        {
        }
    }

}
