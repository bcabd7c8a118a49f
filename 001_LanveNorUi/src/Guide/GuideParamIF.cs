/*
 * Extends the guide image parameters so that setting an image, warning flag, size, loupe flag or
 * position stores the value through the base class and then asks PaletteParam.Guide to refresh the
 * matching part of the guide. Image changes go to the histogram refresh, the warning flag to the
 * histogram info refresh, size and loupe changes to the navigator refresh, and position and its
 * colour to the info refresh.
 */
using System;
using System.Drawing;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Guide
{
    /// <summary>
    /// Guideイメージパラメータ基底クラス
    /// </summary>
    public class GuideParamIF : GuideParamBase
    {
        /// <summary>
        /// ヒストグラムビューのオリジナルデータ
        /// </summary>
        public override Image orgImage
        {
            get
            {
                return base.orgImage;
            }
            set
            {
                // The value is stored before the refresh so the guide reads the new image; the
                // refresh is skipped while no guide exists.
                base.orgImage = value;
                if (null != PaletteParam.Guide)
                {
                    // These console lines bracket the histogram refresh with timestamps.
                    System.Console.WriteLine(System.DateTime.Now.ToString() + ":■■■■■■■■ [setGuideHistImageUpdate] Start");
                    PaletteParam.Guide.setGuideHistImageUpdate(this);
                    System.Console.WriteLine(System.DateTime.Now.ToString() + ":■■■■■■■■ [setGuideHistImageUpdate]   End");
                }
            }
        }
        /// <summary>
        /// シャドーハイライトワーニング
        /// </summary>
        public override bool bWarning
        {
            get
            {
                return base.bWarning;
            }
            set
            {
                // Refreshes the histogram info without rebuilding the histogram itself.
                base.bWarning = value;
                PaletteParam.Guide.updateGuideHistInfoNoHistCreate(this);
            }
        }
        /// <summary>
        /// 画像データから各画像サイズを設定する
        /// </summary>
        /// <param name="rect">表示矩形座標（ウィンドウ原点からの座標）</param>
        /// <param name="viewSize">表示画像サイズ（ウィンドウ原点を標準に計算したサイズ）</param>
        public override void setSizeBaseImage(Rectangle rect, Size viewSize)
        {
            base.setSizeBaseImage(rect, viewSize);
            // The navigator is refreshed only after the base has applied the new sizes.
            PaletteParam.Guide.setGuideNaviUpdate(this);
        }

        /// <summary>
        /// 画像データから各画像サイズを設定する
        /// </summary>
        /// <param name="rect">表示矩形座標（ウィンドウ原点からの座標）</param>
        /// <param name="viewSize">表示画像サイズ（ウィンドウ原点を標準に計算したサイズ）</param>
        public void setSizeBaseImageWithoutNaviUpdate(Rectangle rect, Size viewSize)
        {
            // Applies the same sizing as setSizeBaseImage but leaves the navigator as it is.
            base.setSizeBaseImage(rect, viewSize);
        }

        /// <summary>
        /// ルーペ有効
        /// </summary>
        public override bool bLoupeLockMode
        {
            get
            {
                return base.bLoupeLockMode;
            }
            set
            {
                // The loupe lock flag and the loupe display flag below both trigger a navigator
                // refresh.
                base.bLoupeLockMode = value;
                PaletteParam.Guide.setGuideNaviUpdate(this);

            }
        }
        /// <summary>
        /// ルーペ表示有効
        /// </summary>
        public override bool bLoupeMode
        {
            get
            {
                return base.bLoupeMode;
            }
            set
            {
                base.bLoupeMode = value;
                PaletteParam.Guide.setGuideNaviUpdate(this);
            }
        }

        public override System.Drawing.Color PositionColor
        {
            get
            {
                return base.PositionColor;
            }
            set
            {
                // Position and its colour both feed the guide info display, which is refreshed
                // after each change.
                base.PositionColor = value;
                PaletteParam.Guide.setGuideInfoUpdate(this);
            }
        }

        public override System.Drawing.Point Position
        {
            get
            {
                return base.Position;
            }
            set
            {
                base.Position = value;
                PaletteParam.Guide.setGuideInfoUpdate(this);
            }
        }

        public void setGuideHistInfoUpdate()
        {
            // Lets callers request a histogram info refresh without changing any property.
            PaletteParam.Guide.setGuideHistInfoUpdate(this);
        }
    }
}
