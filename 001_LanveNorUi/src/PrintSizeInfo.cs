using System;
using CoreGraphics;
using Foundation;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms.PrintDefine;
using SkiaSharp;
using UIKit;

namespace LanveNor.Ui
{
    /// <summary>
    /// 用紙情報格納クラス
    /// </summary>
    public class PrintSizeInfo : IDisposable
    {
        /// <summary>
        /// 用紙サイズ
        /// </summary>
        public FIT_PAPER_SIZE FitPaperSize;

        /// <summary>
        /// ページサイズ縦方向分割数
        /// </summary>
        public int HeightCount { get; set; }

        /// <summary>
        /// ページサイズ横方向分割数
        /// </summary>
        public int WidthCount { get; set; }

        /// <summary>
        /// 総ページ数
        /// </summary>
        public int Total { get; set; }
        
        /// <summary>
        /// ページ縦サイズ
        /// </summary>
        public float Height { get; set; }

        /// <summary>
        /// ページ横サイズ
        /// </summary>
        public float Width { get; set; }
        
        /// <summary>
        /// プレビューフォントサイズ
        /// </summary>
        public PrintFontInfo.PREVIEW_TEXT_FONT_TYPE FontSize { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_heightCount">ページサイズ縦方向分割数</param>
        /// <param name="_widthCount">ページサイズ横方向分割数</param>
        /// <param name="_total">総ページ数</param>
        /// <param name="_height">ページ縦サイズ</param>
        /// <param name="_width">ページ横サイズ</param>
        /// <param name="_fontSize">プレビューフォントサイズ</param>
        public PrintSizeInfo(int _heightCount, int _widthCount, int _total, float _height, float _width, PrintFontInfo.PREVIEW_TEXT_FONT_TYPE _fontSize, FIT_PAPER_SIZE _fitPaperSize)
        {
            HeightCount = _heightCount;
            WidthCount = _widthCount;
            Total = _total;
            Height = _height;
            Width = _width;
            FontSize = _fontSize;
            FitPaperSize = _fitPaperSize; 
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// ミリメートル幅取得
        /// </summary>
        /// <returns>幅</returns>
        public float GetWidthMM()
        {
            // Multiplying by 25.4 treats Width as inches; for example, a width of 8.27 gives about
            // 210 mm.
            return Width * 25.4f;
        }

        /// <summary>
        /// ミリメートル高さ取得
        /// </summary>
        /// <returns>高さ</returns>
        public float GetHeightMM()
        {
            // Height is likewise read as inches, so 11.69 gives about 297 mm.
            return Height * 25.4f;
        }

        /// <summary>
        /// インチ幅取得
        /// </summary>
        /// <param name="ResolutionDpi">解像度</param>
        /// <returns>幅</returns>
        public float GetWidthINCH(float ResolutionDpi)
        {
            // Here Width is read as dots, unlike GetWidthMM; at 300 dpi, a width of 2480 gives
            // about 8.27 inches. A dpi of zero yields infinity rather than throwing, because this
            // is float division.
            return Width / ResolutionDpi;
        }

        /// <summary>
        /// インチ高さ取得
        /// </summary>
        /// <param name="ResolutionDpi">解像度</param>
        /// <returns>高さ</returns>
        public float GetHeightINCH(float ResolutionDpi)
        {
            return Height / ResolutionDpi;
        }

    }

    /// <summary>
    /// 印刷用テキスト描画用クラス
    /// </summary>
    public class PrintFontInfo
    {
        /// <summary>
        /// プレビューフォントサイズ構造体
        /// </summary>
        public enum PREVIEW_TEXT_FONT_TYPE
        {
            /// <summary>
            /// The enum values equal point sizes, so casting to float gives the font size directly.
            /// </summary>
            FONT_10 = 10,
            FONT_8 = 8,
            FONT_6 = 6,
            FONT_4 = 4,
        }

        /// <summary>
        /// システムフォント名称とプリントオプション内で指定したフォントサイズからフォント情報を生成して返送
        /// </summary> 
        /// <param name="fontType">
        /// フォントサイズ。
        /// DCでは、フォントサイズと設定した画像の大きさで、印刷時の文字サイズがかわっていたので、印刷サイズと同様な値に変更。
        /// また、HDPPROメインＵＩを見ると、一律同サイズで設定されているため、統一。
        /// </param>
        /// <returns>変換されたフォント情報</returns>
        public static UIFont getDefaultNSFont(PREVIEW_TEXT_FONT_TYPE fontType)
        {
            // The same fallback order as elsewhere; the result can still be null when neither font
            // exists.
            UIFont result = UIFont.FromName("Verdana", (float)fontType);
            if (result == null)
            {
                result = UIFont.FromName("Lucida Grande", (float)fontType);
            }
            return result;
        }

        /// <summary>
        /// フォント、メッセージ行数からメッセージ長を推定して描画サイズを返す
        /// </summary>
        /// <param name="font">フォント情報</param>
        /// <param name="message">メッセージ</param>
        /// <param name="lineCount">行数</param>
        /// <returns>描画サイズ</returns>
        public static CGSize GetDrawSizeFromFont(UIFont font, string message, int lineCount)
        {
            if (font == null)
            {
                // A null font yields a fixed 20x20 size instead of measuring.
                return new CGSize(20, 20);
            }

            float pointSize = (float)font.PointSize;
            // The container is made generously large, three times the point size per character and
            // per line, so layout is not clipped. For example, 10 pt, 5 characters and 2 lines
            // gives 150x60. A null message throws here.
            CGSize size = new CGSize(pointSize * 3f * message.Length, pointSize * 3f * lineCount);

            NSTextStorage textStorage = new NSTextStorage();
            textStorage.SetString(new NSAttributedString(message));
            textStorage.AddAttribute(UIStringAttributeKey.Font, font, new NSRange(0, textStorage.Value.Length));

            NSLayoutManager layoutManager = new NSLayoutManager();
            NSTextContainer textContainer = new NSTextContainer(new CGSize(size.Width, size.Height));
            // Zero padding makes the used rect match the glyphs exactly, with no inset on either
            // side.
            textContainer.LineFragmentPadding = 0;
            layoutManager.AddTextContainer(textContainer);
            textStorage.AddLayoutManager(layoutManager);

            // The glyph range call forces layout before the used rect is read; without it the size
            // can come back empty.
            layoutManager.GetGlyphRange(textContainer);
            CGSize messageSize = layoutManager.GetUsedRect(textContainer).Size;

            layoutManager.Dispose();
            textContainer.Dispose();
            textStorage.Dispose();

            return messageSize;
        }

        /// <summary>
        /// フォント取得メソッド
        /// </summary>
        /// <param name="strFont">フォント情報</param>
        /// <param name="strColor">文字色情報</param>
        /// <param name="AttColor">取得先UIColor</param>
        /// <param name="AttrIsBold">太字情報</param>
        /// <param name="AttrIsItaric">斜体情報</param>
        /// <param name="AttrStrokeOut">文字アウトラインサイズ</param>
        /// <param name="AttrUnderLinePtn">文字下線情報</param>
        /// <returns></returns>
        public static UIFont getFontParameter(string strFont, string strColor, ref UIColor AttColor, ref bool AttrIsBold, ref bool AttrIsItaric, ref int AttrStrokeOut, ref int AttrUnderLinePtn)
        {
            UIColor color = null;
            UIFont object1 = null;
            if (String.IsNullOrEmpty(strColor) == false)
            {
                // The colour is rebuilt in the sRGB space from 0–255 channels, and alpha is
                // always forced to 1.
                SKColor skColor = BusinessLogic.getColorParameter(strColor);
                var red = (float)skColor.Red / 255.0f;
                var green = (float)skColor.Green / 255.0f;
                var blue = (float)skColor.Blue / 255.0f;
                color = UIColor.FromRGBA(red, green, blue, 1.0f);
            }
            else
            {
                color = UIColor.Black;
            }


            bool bBold = false;//太字
            bool bItaric = false;//斜体
            int iStroke = 0;//アウトライン
            int iUnderline = 0;//下線
            if (String.IsNullOrEmpty(strFont) == false)
            {
                // The expected format is the nine comma-separated fields written by
                // getSaveFontParameter: font name, size, width, position, setting, bold, italic,
                // outline and underline. A shorter string throws IndexOutOfRangeException, and
                // non-numeric flags throw FormatException.
                string[] wk = strFont.Split(',');
                float wkFontSize = 0.0f;
                LanveNorUtility.floatParse(wk[1], ref wkFontSize);
                bBold = Convert.ToBoolean(Convert.ToInt32(wk[5])); //太字
                bItaric = Convert.ToBoolean(Convert.ToInt32(wk[6])); //斜体
                iStroke = Convert.ToInt32(wk[7]); //アウトライン
                iUnderline = Convert.ToInt32(wk[8]); //下線

                // FromName returns null for an unknown font name, and unlike the empty-string
                // branch, there is no fallback here.
                object1 = UIFont.FromName(wk[0], wkFontSize);
            }
            else
            {
                object1 = UIFont.FromName("Verdana", 10.0f);
                if (object1 == null)
                {
                    object1 = UIFont.FromName("Lucida Grande", 10.0f);
                }
            }

            // Out values are assigned only after a successful parse, so an exception above leaves
            // the caller's ref arguments unchanged.
            AttColor = color;
            AttrUnderLinePtn = iUnderline;
            AttrStrokeOut = iStroke;
            AttrIsItaric = bItaric;
            AttrIsBold = bBold;

            return object1;
        }

        /// <summary>
        /// フォント保存情報取得メソッド
        /// </summary>
        /// <param name="nsfont">フォント情報</param>
        /// <param name="AttColor">色情報</param>
        /// <param name="AttrIsBold">太字情報</param>
        /// <param name="AttrIsItaric">斜体情報</param>
        /// <param name="AttrStrokeOut">文字アウトラインサイズ</param>
        /// <param name="AttrUnderLinePtn">文字下線情報</param>
        /// <param name="stringColor">生成ダイアログ文字色文字列</param>
        /// <returns>生成ダイアログ文字列</returns>
        public static string getSaveFontParameter(UIFont nsfont, UIColor AttColor, bool AttrIsBold, bool AttrIsItaric, int AttrStrokeOut, int AttrUnderLinePtn, ref string stringColor)
        {
            string stringFont = "";

            // The font name is stored and later passed to FromName, which takes a font name.
            string s1 = nsfont.Name + ",";
            // PointSize.ToString uses the current culture, so a comma decimal separator would add
            // an extra field and shift every index after it.
            string s2 = nsfont.PointSize.ToString() + ",";
            //フォント幅
            string s3 = (Convert.ToString(5)) + ",";
            //フォント位置
            string s4 = (Convert.ToString(1)) + ",";
            //フォント設定
            string s5 = (Convert.ToString((Convert.ToInt32(false)))) + ",";
            //太字
            string s6 = (Convert.ToInt32(AttrIsBold).ToString()) + ",";
            //斜体
            string s7 = (Convert.ToInt32(AttrIsItaric).ToString()) + ",";
            //アウトライン
            string s8 = (AttrStrokeOut.ToString()) + ",";
            //下線
            string s9 = (AttrUnderLinePtn.ToString());

            //生成ダイアログ文字列
            stringFont = s1 + s2 + s3 + s4 + s5 + s6 + s7 + s8 + s9;
            stringColor = getSaveColorParameter(AttColor);
            return stringFont;
        }

        /// <summary>
        /// 生成ダイアログ文字色文字列取得
        /// </summary>
        /// <param name="nscolor">色情報</param>
        /// <returns>生成ダイアログ文字色文字列</returns>
        private static string getSaveColorParameter(UIColor nscolor)
        {
            nfloat r;
            nfloat g;
            nfloat b;
            nfloat a;
            // The channels are cut to bytes by truncation, not rounding; for example, 0.5 becomes
            // 127. Alpha is read but dropped.
            nscolor.GetRGBA(out r, out g, out b, out a);
            return BusinessLogic.getSaveColorParameter(new SKColor(
            (byte)(r * 255),
            (byte)(g * 255),
            (byte)(b * 255)));
        }

    }
}
