/*
 * Holds the settings for printing the management and shooting information: which of the two
 * sections to print, the font, the placement, and colour and style attributes. PrintDialogParam
 * copies it through the copying constructor. It then compares the section flags, the placement and
 * the font size and family, but not the style attributes.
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
    public class PrintDialogInfo : IDisposable
    {
        /// <summary>
        /// 管理情報印刷
        /// </summary>
        public bool bBaseInfo { get; set; }

        /// <summary>
        /// 撮影情報印刷
        /// </summary>
        public bool bPhotoInfo { get; set; }

        /// <summary>
        /// 文章情報フォント
        /// </summary>
        public UIFont CharFont { get; set; }

        /// <summary>
        /// 情報印刷位置
        /// </summary>
        public InfoPrintingPosition PrintPositionInfo { get; set; }
        public UIColor AttributeColor { get; set; }
        public int AttrUnderLinePtn { get; set; }
        public int AttrStrokeOut { get; set; }
        public bool AttrIsItaric { get; set; }
        public bool AttrIsBold { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PrintDialogInfo()
        {
            // With both sections off, PrintDialogParam.IsSameInfoPrint treats the object as equal
            // to having no info object at all.
            bBaseInfo = false;
            bPhotoInfo = false;
            // Falls back to Lucida Grande when Verdana is not available and FromName returns null.
            CharFont = UIFont.FromName("Verdana", 10.0f);
            if (CharFont == null)
            {
                CharFont = UIFont.FromName("Lucida Grande", 10.0f);
            }
            // The placement is compared only when both sections are on, so Auto versus another
            // value matters only in that case.
            PrintPositionInfo = InfoPrintingPosition.Auto;
            AttributeColor = UIColor.Black;
            AttrUnderLinePtn = 0;
            AttrStrokeOut = 0;
            AttrIsItaric = false;
            AttrIsBold = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="newPrintDialogInfo">印刷ダイアログ情報</param>
        public PrintDialogInfo(PrintDialogInfo newPrintDialogInfo)
        {
            bBaseInfo = newPrintDialogInfo.bBaseInfo;
            bPhotoInfo = newPrintDialogInfo.bPhotoInfo;
            CharFont = (UIFont)NSObject.FromObject(newPrintDialogInfo.CharFont);
            PrintPositionInfo = newPrintDialogInfo.PrintPositionInfo;
            AttributeColor = newPrintDialogInfo.AttributeColor;
            AttrUnderLinePtn = newPrintDialogInfo.AttrUnderLinePtn;
            AttrStrokeOut = newPrintDialogInfo.AttrStrokeOut;
            AttrIsItaric = newPrintDialogInfo.AttrIsItaric;
            AttrIsBold = newPrintDialogInfo.AttrIsBold;
        }

        /// <summary>
        /// リソース破棄メソッド
        /// </summary>
        public void Dispose()
        {
            if (CharFont != null)
            {
                // Clears the reference only; comparing a disposed instance would read
                // CharFont.PointSize on null.
                CharFont = null;
            }
        }

    }
}
