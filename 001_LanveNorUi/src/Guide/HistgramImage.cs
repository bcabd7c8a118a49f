/*
 * Builds a coloured ribbon histogram image from per-level red, green, blue and luminance counts
 * that other code, such as FuncHistogram.rgbCount, writes into its public arrays. SetData records
 * the pixel total. makeHistogramImage divides each count by that total, compresses the ratio so
 * small counts still show, and maps the 256 levels onto the display width. It paints each pixel
 * from a 16-entry colour table chosen by which channel bands cover it, then shades the shadow and
 * highlight ranges. Dispose only marks the object as disposed.
 */
using LanveNor.Common;
using System;
using System.Drawing;

namespace LanveNor.Ui.Guide
{
    /// <summary>
    /// ヒストグラムイメージ操作クラス
    /// </summary>
    public class HistgramImage : IDisposable
    {
        #region 変数

        private bool disposed = false;                 // 解放済みフラグ
        /// <summary>
        /// Set by SetData and used as the divisor for every count, so SetData has to run before
        /// makeHistogramImage.
        /// </summary>
        private UInt32 m_iTotalPixels;                 // 画像のピクセル合計
        /// <summary>
        /// One entry per 8-bit level; FuncHistogram.rgbCount resets and fills both arrays.
        /// </summary>
        private FColorInt[] m_pciColorCounts = new FColorInt[256]; // 各色のヒストグラム
        private int[] m_piLumaCounts = new int[256]; // 輝度のヒストグラム
        /// <summary>
        /// In CompressedValue this constant sets how strongly small ratios are lifted.
        /// </summary>
        private float iNORMAL = 100f;    // visual normalization
        /// <summary>
        /// Tops are placed 1.2 times as high as bottoms, so a band's thickness grows with its
        /// value.
        /// </summary>
        private float TOPFACTOR = 1.2f;
        /// <summary>
        /// Tops move up by RIBBONUP and bottoms down by RIBBONDOWN, adding 2 rows to every band's
        /// thickness.
        /// </summary>
        private Int32 RIBBONUP = 0;
        private Int32 RIBBONDOWN = 2;
        // ヒストグラムの色。

        private Color[] ColorTable = { Color.FromArgb(255, 192, 192, 192)
									  ,Color.FromArgb(255, 220, 80, 130)
									  ,Color.FromArgb(255, 42, 238, 42)
							          ,Color.FromArgb(255, 100, 100, 80)
									  ,Color.FromArgb(255, 90, 100, 255)
									  ,Color.FromArgb(255, 130, 80, 130)
									  ,Color.FromArgb(255, 80, 120, 130)
									  ,Color.FromArgb(255, 100, 100, 100)
									  ,Color.FromArgb(255, 100, 100, 100)
									  ,Color.FromArgb(255, 110, 0, 50)
									  ,Color.FromArgb(255, 0, 110, 0)
									  ,Color.FromArgb(255, 50, 40, 0)
									  ,Color.FromArgb(255, 20, 40, 120)
									  ,Color.FromArgb(255, 50, 0, 50)
									  ,Color.FromArgb(255, 0, 40, 50)
									  ,Color.FromArgb(255, 20, 20, 20)
                                     };
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary> 
        public HistgramImage()
        {

        }

        /// <summary>
        /// ファイナライザ
        /// </summary>
        ~HistgramImage()
        {
            // Runs only when Dispose was never called, since Dispose suppresses finalization.
            this.Dispose(false);
        }

        #endregion

        #region デストラクタ
        /// <summary>
        /// 解放処理
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        /// <summary>
        /// 解放の実処理
        /// </summary>
        /// <param name="disposing">解放状態</param>
        private void Dispose(Boolean disposing)
        {
            // 解放済みなら何もしない
            if (true == this.disposed)
            {
                // Later calls return here; the class holds no handles, so disposing only sets the
                // flag and the arrays stay readable.
                return;
            }

            // 解放済み設定
            this.disposed = true;

        }
        #endregion

        #region プロパティ定義

        /// <summary>
        /// RGBカウント
        /// </summary>
        public FColorInt[] pciColorCounts
        {
            get { return m_pciColorCounts; }
            // The setter replaces the whole array; rgbCount writes indexes 0..255 and
            // makeHistogramImage reads 256 entries, so a replacement needs at least 256 elements.
            set { m_pciColorCounts = value; }
        }

        /// <summary>
        /// 輝度カウント
        /// </summary>
        public int[] piLumaCounts
        {
            get { return m_piLumaCounts; }
            set { m_piLumaCounts = value; }
        }


        #endregion

        /// <summary>
        /// データ設定
        /// </summary>
        public void SetData(Image orgImage)
        {
            try
            {
                Int32 width = orgImage.Width;
                Int32 height = orgImage.Height;
                // Only the pixel total is kept; the image's pixels are not read here.
                m_iTotalPixels = (UInt32)(height * width);

            }
            catch (LanveNorException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Other exceptions are logged and handed to the project exception helper.
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                LanveNorException.throwDortanexException(ex);
            }
        }

        /// <summary>
        /// 指定された各色のヒストグラムから、ヒストグラムイメージを作る
        /// </summary>
        /// <param name="viewColor"></param>
        /// <param name="blue"></param>
        /// <param name="red"></param>
        /// <param name="displayRect"></param>
        /// <returns></returns>
        public Image makeHistogramImage(Int32 viewColor, Int32 blue, Int32 red, Rectangle displayRect)
        {
            LanveNorUtility.LogDebug("+++Start");
            LanveNorUtility.Log("Start", false);

            // Only the rectangle's size is used; its position plays no part.
            int iWidth = displayRect.Width;
            int iHeight = displayRect.Height;

            FColorInt[] ciRibbonBot = new FColorInt[256];
            FColorInt[] ciRibbonTop = new FColorInt[256];
            int[] iLumaTop = new int[256];
            int[] iLumaBot = new int[256];
            FColorInt[] pciColorCounts = m_pciColorCounts;
            int[] piLumaCounts = m_piLumaCounts;

            // Before any level is placed, tops are at iHeight and bottoms at 0, so a column that
            // no level maps to draws nothing.
            for (int i = 0; i < 256; i++)
            {
                ciRibbonBot[i] = new FColorInt(0, 0, 0);
                ciRibbonTop[i] = new FColorInt(iHeight, iHeight, iHeight);
                iLumaBot[i] = 0;
                iLumaTop[i] = iHeight;
            }

            Double fTotalPixels = (Double)m_iTotalPixels;
            FColorFloat cfRatio = new FColorFloat(pciColorCounts[1]);
            cfRatio /= (Double)fTotalPixels;
            // ciMiniMax carries the bottom set for the previous level into the next one, starting
            // at iHeight.
            FColorInt ciMiniMax = new FColorInt(iHeight, iHeight, iHeight);
            for (int i = 0; i < 256; i++)
            {
                // When iWidth is under 256 several levels share a column; ciMIN keeps the highest
                // top and, in the all-channel view, ciMAX keeps the lowest bottom.
                int iIdx = LevelToColumn(i, iWidth);
                cfRatio = new FColorFloat(pciColorCounts[i]);
                cfRatio /= (Double)fTotalPixels; /* rel log variate */
                FColorInt ciTop = RibbonTop(cfRatio, iHeight);
                FColorInt ciBot = RibbonBot(cfRatio, iHeight);
                // In the all-channel view each channel becomes a band between its top and bottom;
                // in a single-channel view ciMiniMax never leaves iHeight, so every bottom is
                // iHeight and the area under the top is filled down to the base.
                ciRibbonBot[iIdx] = (viewColor == 0) ? ciMAX(ciBot, ciRibbonBot[iIdx]) : ciMiniMax;
                ciRibbonTop[iIdx] = ciMIN(ciTop, ciRibbonTop[iIdx]);
                ciRibbonBot[iIdx] = (viewColor == 0) ? ciMAX(ciBot, ciRibbonBot[iIdx]) : ciMiniMax;
                // In the all-channel view this keeps a top from lying below the bottom just set;
                // in single views ciMiniMax is iHeight and nothing changes.
                ciRibbonTop[iIdx] = ciMIN(ciMiniMax, ciRibbonTop[iIdx]);
                ciMiniMax = ciRibbonBot[iIdx];
                // Luminance uses only the R component of the computed top, and its bottom is
                // always iHeight, so the luminance area always reaches the base.
                iLumaTop[iIdx] = Math.Min(RibbonTop(new FColorFloat((Double)piLumaCounts[i] / (Double)fTotalPixels), iHeight).R, iLumaTop[iIdx]);
                iLumaBot[iIdx] = iHeight;
            }

            Bitmap work = new Bitmap(iWidth, iHeight);
            // Columns are read from 256-entry arrays, so iWidth must not exceed 256; every pixel
            // is set one at a time.
            for (int col = 0; col < iWidth; col++)
            {
                for (int row = 0; row < iHeight; row++)
                {
                    // The returned 4-bit mask picks one of the 16 ColorTable entries; a pixel
                    // covered by no band gets entry 0.
                    Int32 bits = RibbonBits(ciRibbonTop[col], ciRibbonBot[col], iLumaTop[col], iLumaBot[col], row, viewColor);
                    work.SetPixel(col, row, ColorTable[bits]);
                }
            }

            // The shading matches the stepped view but scales linearly; with iWidth 256, blue 64
            // shades x 0 to 64 (16384 / 255) and red 192 shades from x 192 (49152 / 255 = 192.75,
            // truncated).
            if ((blue != 0) || (red != 255))
            {
                Graphics g = Graphics.FromImage(work);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; // AntiAliasモードに設定
                Brush brush = new SolidBrush(Color.FromArgb(50, Color.Blue));
                Brush redbrush = new SolidBrush(Color.FromArgb(50, Color.Red));
                if (blue != 0)
                {
                    g.FillRectangle(brush, 0, 0, blue * iWidth / 255, iHeight);
                }
                if (red != 255)
                {
                    g.FillRectangle(redbrush, red * iWidth / 255, 0, iWidth, iHeight);
                }
                brush.Dispose();
                redbrush.Dispose();
                g.Dispose();
            }
            LanveNorUtility.Log("End", false);
            LanveNorUtility.LogDebug("+++End");
            return work;
        }

        /// <summary>
        /// レベル値から列位置を算出
        /// </summary>
        /// <param name="level"></param>
        /// <param name="cols"></param>
        /// <returns></returns>
        private Int32 LevelToColumn(Int32 level, Int32 cols)
        {
            // Maps levels 0..255 onto columns 0..cols-1 in integer steps; with cols 256, level 0
            // gives 0, level 1 gives 1 and level 255 gives 255, and with cols 128 level 128 gives
            // 64.
            return ((level - 1) * (cols - 2) + 254) / 254;
        }

        /// <summary>
        /// ciとciの最小値を設定
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private FColorInt ciMIN(FColorInt a, FColorInt b)
        {
            return new FColorInt(Math.Min(a.R, b.R), Math.Min(a.G, b.G), Math.Min(a.B, b.B));
        }

        /// <summary>
        /// ciとciの最大値を設定
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private FColorInt ciMAX(FColorInt a, FColorInt b)
        {
            return new FColorInt(Math.Max(a.R, b.R), Math.Max(a.G, b.G), Math.Max(a.B, b.B));
        }

        /// <summary>
        /// Compressed value calculation
        /// </summary>
        /// <param name="cfLinearValue"></param>
        /// <returns></returns>
        private FColorFloat CompressedValue(FColorFloat cfLinearValue)
        {
            // Computes x(x+100)/(100x+1): 0 stays 0 and 1 stays 1, while small ratios are lifted;
            // x = 0.01 gives about 0.5 and x = 0.001 about 0.09.
            return ((cfLinearValue * (cfLinearValue + (double)iNORMAL)) / ((cfLinearValue * (double)iNORMAL) + 1d));
        }

        /// <summary>
        /// Ribbon top calculation
        /// </summary>
        /// <param name="cfRatio"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private FColorInt RibbonTop(FColorFloat cfRatio, Int32 height)
        {
            // With height 100 and a ratio of 0.01, the compressed 0.5 times 1.2 puts the top at
            // about 100 - 60 = 40; values above about 0.83 push it above row 0, so the band starts
            // at the top row.
            FColorInt ci = new FColorInt((CompressedValue(cfRatio) * (double)TOPFACTOR * (double)(-height)) + (double)height);

            return ci - RIBBONUP;
        }

        /// <summary>
        /// Ribbon bottom calculation
        /// </summary>
        /// <param name="cfRatio"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private FColorInt RibbonBot(FColorFloat cfRatio, Int32 height)
        {
            // With the same height 100 and ratio 0.01, the bottom is about 100 - 50 + 2 = 52,
            // giving a band about 12 rows thick.
            FColorInt ci = new FColorInt((CompressedValue(cfRatio) * (double)(-height)) + (double)height);

            return ci + RIBBONDOWN;
        }

        /// <summary>
        /// Ribbon bits extraction
        /// </summary>
        /// <param name="ciTop"></param>
        /// <param name="ciBot"></param>
        /// <param name="iLumaTop"></param>
        /// <param name="iLumaBot"></param>
        /// <param name="row"></param>
        /// <param name="viewColor"></param>
        /// <returns></returns>
        private int RibbonBits(FColorInt ciTop, FColorInt ciBot, Int32 iLumaTop, Int32 iLumaBot, Int32 row, Int32 viewColor)
        {
            Boolean bRed = false;
            Boolean bGreen = false;
            Boolean bBlue = false;
            Boolean bInten = false;

            // viewColor uses the same codes as FuncHistogram.colorView; 0 and unknown values show
            // all four channels.
            switch (viewColor)
            {
                case 1://インテン
                    bInten = true;
                    break;
                case 2://赤
                    bRed = true;
                    break;
                case 3://緑
                    bGreen = true;
                    break;
                case 4://青
                    bBlue = true;
                    break;
                case 0://オール
                default:
                    bRed = true;
                    bGreen = true;
                    bBlue = true;
                    bInten = true;
                    break;
            }

            // Bit 1 is red, 2 green, 4 blue and 8 luminance, so overlapping bands get their own
            // colour; red plus luminance gives 9.
            Int32 bits = 0;

            // Each band covers rows from its top up to but not including its bottom.
            if ((bRed) && (row >= ciTop.R) && (row < ciBot.R))
            {
                bits |= 0x01;
            }

            if ((bGreen) && (row >= ciTop.G) && (row < ciBot.G))
            {
                bits |= 0x02;
            }

            if ((bBlue) && (row >= ciTop.B) && (row < ciBot.B))
            {
                bits |= 0x04;
            }

            if ((bInten) && (row >= iLumaTop) && (row < iLumaBot))
            {
                bits |= 0x08;
            }

            return bits;
        }

    }

}
