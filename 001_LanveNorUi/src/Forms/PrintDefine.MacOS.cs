/*
 * Shared constants and enums for printing: line and blank separators, inch-to-millimetre and 8-bit
 * colour factors, the default and reserved font, and codes for paper fit, info position, preview
 * type, return code and header/footer position.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanveNor;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms
{
    public class PrintDefine
    {
        public const string CONST_CHAR_RETURN = "\n";
        public const string CONST_CHAR_BLANK = " ";

        /// <summary>
        /// Millimetres per inch: a width of 8.5 inches is 8.5 × 25.4 = 215.9 mm.
        /// </summary>
        public const float CONST_INCH_TO_MM = 25.4f;
        /// <summary>
        /// Float and int maxima of an 8-bit colour channel, for scaling between 0–255 and 0–1. For
        /// example, 128 / 255.0f is about 0.502.
        /// </summary>
        public const float CONST_COLOR_MAX_F = 255.0f;
        public const int CONST_COLOR_MAX_I = 255;

        public const string DEFAULT_FONT_NAME = "Verdana";
        public const string RESERVED_FONT_NAME = "Lucida Grande";
        public const int DEFAULT_FONT_SIZE = 10;


        // 用紙サイズにフィット
        public enum FIT_PAPER_SIZE
        {
            FIT = 0,			// フィットする
            NOFIT = 1,			// フィットしない
        }

        // 印刷情報位置
        public enum InfoPrintingPosition
        {
            Auto = 0,
                     /// <summary>
                     /// Later members number upward from 1, so LowerCenter_ImageOutSide is 2 and
                     /// LowerRight_ImageInSide is 6.
                     /// </summary>
                     LowerLeft_ImageOutSide = 1,
                    LowerCenter_ImageOutSide,
                    LowerRight_ImageOutSide,
            LowerLeft_ImageInSide,
                    LowerCenter_ImageInSide,
                    LowerRight_ImageInSide,
        }

        // プレビュー種別
        public enum PREVIEW_TYPE
        {
            DIALOG = 0,			// プレビュー（ダイアログ）
            PRINT = 1,			// プレビュー（印刷）
        }

        public enum RETURN_CODE
        {
            OK = 0,
            NG = 1,
        }

        //header,footerの文字列の位置指定
        public enum HeaderFooterPosition
        {
            UpperLeft = 0,
            UpperCenter = 1,
            UpperRight = 2,
            LowerLeft = 3,
            LowerCenter = 4,
            LowerRight = 5,
        }
    }
}
