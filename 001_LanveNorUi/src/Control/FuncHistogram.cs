/*
 * Counts the pixel levels of a bitmap into 256-bin red, green, blue and intensity tables, then
 * turns them into stepped outlines scaled to a view size. It draws those outlines as translucent
 * filled curves, with shaded shadow and highlight bands. It also recolours pixels past the same
 * two thresholds to pure blue or pure red as a warning image. The drawing path expects rgbCount
 * (fills colorCount and maxCount), then initHistgram (sets the size and creates pens and brushes),
 * then setHistPoint (builds PointList from both), then viewHist. rgbCount also fills a
 * HistgramImage's bins, and viewWarning drives createHistSub on a guide parameter's images and
 * cache files.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Guide;



namespace LanveNor.Ui.Control
{
    /// <summary>
    /// ヒストグラムクラス
    /// </summary>
    public class FuncHistogram
    {
        /// <summary>
        /// 配列番号管理
        /// </summary>
        private enum channel :int
        {
            /// <summary>
            /// Each value indexes colorCount, PointList, pens, brushs, lineColor and fillColor, and
            /// COUNT sizes those arrays; in the drawing arrays the GRAYSCALE slot holds the
            /// background colour.
            /// </summary>
            RED = 0,
            GREEN = 1,
            BLUE = 2,
            INTENSITY = 3,
            GRAYSCALE = 4,
            COUNT = 5
        };

        /// <summary>
        /// RGB各色の最大カウント
        /// </summary>
        private Int32 maxCount = 0;
        /// <summary>
        /// 配列Out
        /// </summary>
        private Bitmap bmpHist = null;
        /// <summary>
        /// 色カウント配列
        /// </summary>
        private Int32[][] colorCount = new Int32[5][];
        /// <summary>
        /// ヒストグラムビューのピクセル
        /// </summary>
        private Int32 histoWidth = 256;//初期値256
        /// <summary>
        /// ヒストグラムビューのピクセル
        /// </summary>
        private Int32 histoHeight = 25;//初期値25
        /// <summary>
        /// RGB各色のパス
        /// </summary>
        private List<PointF>[] PointList = new List<PointF>[5];
        /// <summary>
        /// 色情報
        /// </summary>
        private Pen[] pens = new Pen[(Int32)channel.COUNT];
        /// <summary>
        /// 塗りつぶし色情報
        /// </summary>
        private Brush[] brushs = new Brush[(Int32)channel.COUNT];
        /// <summary>
        /// RGB線色
        /// </summary>
        private Color[] lineColor = new Color[(Int32)channel.COUNT];
        /// <summary>
        /// RGB塗りつぶし色
        /// </summary>
        private Color[] fillColor = new Color[(Int32)channel.COUNT];

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FuncHistogram() 
        {
            // Each of the five channels gets one bin per 8-bit level; the arrays are allocated
            // only here and reused for every image, with clearCount zeroing them between images.
            for (int i = 0; i < (Int32)channel.COUNT; i++)
            {
                colorCount[i] = new Int32[256];
            }
        }

        /// <summary>
        /// 新たなカウント数を算出し、m_pciColorCounts、m_piLumaCountsにセットする。
        /// </summary>
        public void rgbCount(Image orgImage, HistgramImage histImage) 
        {
            int offset;
            BitmapData bmpData = null;
            Bitmap bmp = (Bitmap)orgImage;
            IntPtr adr;
            int Width;
            int Height;

            LanveNorUtility.Log("Start", false);
            try
            {
                LanveNorUtility.Log("HistInit1 Start", false);
                // The HistgramImage bins are zeroed before the pixel format is checked, so an
                // unsupported format leaves them all at zero while maxCount keeps its previous
                // value.
                for (int i = 0; i < 256; i++)
                {
                    histImage.pciColorCounts[i] =new FColorInt(0, 0, 0);
                    histImage.piLumaCounts[i] = 0;
                }
                LanveNorUtility.Log("HistInit1 End", false);

                int k;

                // Zeroing this object's own tables keeps counts from the previous image from being
                // added to the new ones.
                clearCount();
                offset = 0;

                //処理する画像データのロック
                switch (((Bitmap)orgImage).PixelFormat)
                {
                    // 24-bit pixels are 3 bytes apart; 32-bit RGB and ARGB are both locked as
                    // 32-bit RGB, 4 bytes apart, so the one loop below reads both; the default
                    // case returns with nothing locked.
                    case PixelFormat.Format24bppRgb:
                        bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        offset = 3;
                        break;
                    case PixelFormat.Format32bppRgb:
                    case PixelFormat.Format32bppArgb:
                        bmpData = (bmp).LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
                        offset = 4;
                        break;
                    default:
                        return;
                }

                // Scan0 points at row 0; each following row starts Stride bytes later, and Stride
                // can be larger than Width * offset because rows are padded.
                adr = bmpData.Scan0;
                Width = bmp.Width;
                Height = bmp.Height;
                LanveNorUtility.Log("HistInit2 Start", false);
                // Rows are counted in parallel; the pixel at column g of row hIdx starts at hIdx *
                // Stride + g * offset, e.g. 24-bit with Stride 1200, pixel (10, 2) starts at 2400
                // + 30 = 2430.
                Parallel.For(0, Height, (hIdx) =>
                {
                    Int32 heightOffset = bmpData.Stride * hIdx;
                    for (int g = 0; g < Width; g++)
                    {

                        int Position = (g * offset) + heightOffset;
                        // GDI+ keeps these formats in memory as blue, green, red (then alpha or an
                        // unused byte for 32-bit), so the first byte read is blue.
                        byte b = Marshal.ReadByte(adr, Position);
                        byte gr = Marshal.ReadByte(adr, Position + 1);
                        byte r = Marshal.ReadByte(adr, Position + 2);


                        // The weights add to 1.0, so the result stays within 0..255; for r=200,
                        // g=100, b=50 it is 60 + 55 + 7.5 = 122.5, truncated to 122.
                        int intensity = (Int32)(r * 0.3f + gr * 0.55f + b * 0.15f);
                        int inten = (intensity > 255 ? 255 : intensity);
                        // A single lock on the colorCount array serialises every increment from
                        // all rows, because two threads adding to the same bin could lose counts;
                        // both this object's tables and the HistgramImage bins are updated under
                        // it.
                        lock (colorCount)
                        {
                        colorCount[0][r] += 1;
                        colorCount[1][gr] += 1;
                        colorCount[2][b] += 1;
                        colorCount[3][inten] += 1;

                        // Each level holds the three channels in one FColorInt, so every channel
                        // bumps its own component at its own level.
                        histImage.pciColorCounts[r].R += 1;
                        histImage.pciColorCounts[gr].G += 1;
                        histImage.pciColorCounts[b].B += 1;
                        histImage.piLumaCounts[intensity] += 1;
                        }
                    }
                });
                LanveNorUtility.Log("HistInit2 End", false);
                // Unlocking here and nulling bmpData keeps the finally block from unlocking a
                // second time on the normal path.
                bmp.UnlockBits(bmpData);
                bmpData = null;
                bmp = null;

                //chosen maximum
                k = Max(new Int32[] { Max(colorCount[(Int32)channel.INTENSITY]),
									  Max(colorCount[(Int32)channel.RED]),
									  Max(colorCount[(Int32)channel.GREEN]),
									  Max(colorCount[(Int32)channel.BLUE]) });
                // setHistPoint divides every bin by this one highest bin over intensity, red,
                // green and blue, so all four curves share one vertical scale and the tallest bin
                // reaches the top.
                maxCount = k;

            }
            catch (LanveNorException ex)
            {
                // Project exceptions are logged and rethrown unchanged; any other exception is
                // logged and handed to the project exception helper.
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                LanveNorException.throwDortanexException(ex);
            }
            finally
            {
                // If an exception came after LockBits, bmpData is still set and the bitmap is
                // unlocked here; on the normal path both were already nulled.
                if (bmp != null && bmpData != null)
                {
                    bmp.UnlockBits(bmpData);
                    bmpData = null;
                    bmp = null;
                }

                LanveNorUtility.garbageCollect();
            }

            LanveNorUtility.Log("End", false);
        }

        /// <summary>
        /// ワーニング表示
        /// </summary>
        /// <param name="param"></param>
        /// <param name="blue"></param>
        /// <param name="red"></param>
        /// <param name="warningColor"></param>
        /// <param name="bWarning"></param>
        public void viewWarning(GuideParamBase param, Int32 blue, Int32 red, Int32 warningColor, Boolean bWarning)
        {
            LanveNorUtility.Log("Start", false);

            // Does nothing unless warnings are on and the window status is REQUESTPROCESS_END or
            // REQUESTPROCESS_ACK_RECV.
            if (false == bWarning)
            {
                return;
            }

            if ((param.clForm.eRevWindowSts != LanveNor.Common.E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END) &&
                (param.clForm.eRevWindowSts != LanveNor.Common.E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_ACK_RECV))
            {
                return;
            }

            Bitmap srcBmp = null;

            // Uses orgImage when it is present, after keeping its normal pixels in
            // strNormalgCachePath (read back on warn off). Otherwise resImage is used and reloaded
            // from strNormalgCachePath.
            if (param.orgImage != null)
            {
                srcBmp = (Bitmap)param.orgImage;
                // This BMP is the copy that the else branch reads back on later calls, once
                // orgImage has been cleared below.
                srcBmp.Save(param.strNormalgCachePath, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            else
            {
                if (param.resImage == null)
                {
                    return;
                }

                srcBmp = (Bitmap)param.resImage;
                // readCacheBmp receives srcBmp by reference, so whatever bitmap it leaves in
                // srcBmp is the one recoloured and stored below.
                FileIOUtility.readCacheBmp(param.strNormalgCachePath, ref srcBmp, false);
            }

            // createHistSub changes srcBmp's pixels in place, so it must come after the normal
            // copy has been saved.
            createHistSub(srcBmp, blue, red, warningColor, bWarning);

            // File.Delete does not throw when the file is absent, so the first warning save goes
            // through the same path; the recoloured bitmap then replaces any previous warning
            // cache.
            System.IO.File.Delete(param.strWarningCachePath);
            srcBmp.Save(param.strWarningCachePath, System.Drawing.Imaging.ImageFormat.Bmp);

            // From here resImage holds the warning image and orgImage is null, so a later call
            // takes the else branch and starts again from the saved normal pixels instead of
            // recolouring already marked ones.
            param.resImage = srcBmp;
            param.orgImage = null;

            LanveNorUtility.garbageCollect();
            LanveNorUtility.garbageCollect();
            LanveNorUtility.garbageCollect();

        }

        /// <summary>
        /// ヒストグラム初期化
        /// </summary>
        /// <param name="histViewSize"></param>
        /// <returns></returns>
        public Image initHistgram(Size histViewSize)
        {
            // Line and fill colours are the same per channel; the channels use alpha 200 and the
            // background alpha 100, so overlapping curves show through each other.
            lineColor[(Int32)channel.GRAYSCALE] = Color.FromArgb(100, 190, 190, 190);//系統色変更
            lineColor[(Int32)channel.INTENSITY] = Color.FromArgb(200, 100, 100, 100);
            lineColor[(Int32)channel.RED] = Color.FromArgb(200, 220, 80, 130);
            lineColor[(Int32)channel.GREEN] = Color.FromArgb(200, 0, 255, 0);
            lineColor[(Int32)channel.BLUE] = Color.FromArgb(200, 0, 0, 255);
            fillColor[(Int32)channel.GRAYSCALE] = Color.FromArgb(100, 190, 190, 190);
            fillColor[(Int32)channel.INTENSITY] = Color.FromArgb(200, 100, 100, 100);//infobarと同色
            fillColor[(Int32)channel.RED] = Color.FromArgb(200, 220, 80, 130);//R
            fillColor[(Int32)channel.GREEN] = Color.FromArgb(200, 0, 255, 0);//G
            fillColor[(Int32)channel.BLUE] = Color.FromArgb(200, 0, 0, 255);//B

            for (Int32 i = 0; i < (Int32)channel.COUNT; i++)
            {
                // pens and brushs are created only here, so colorView depends on initHistgram
                // having run first.
                pens[i] = new Pen(lineColor[i], 1.0f);
            }

            for (Int32 i = 0; i < (Int32)channel.COUNT; i++)
            {
                brushs[i] = new SolidBrush(fillColor[i]);
            }

            // The previous bitmap is disposed before it is replaced, so an image returned by an
            // earlier call is no longer usable after this.
            if (bmpHist != null)
            {
                bmpHist.Dispose();
            }

            // The starting values of 256 by 25 are replaced by the view size; setHistPoint and
            // colorView both scale to these two fields.
            histoWidth = histViewSize.Width;
            histoHeight = histViewSize.Height;

            bmpHist = new Bitmap(histoWidth, histoHeight);
            Graphics g = Graphics.FromImage(bmpHist);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; // AntiAliasモードに設定

            // A new bitmap holds only the background, so the view shows an empty histogram until
            // viewHist draws.
            g.FillRectangle(brushs[(Int32)channel.GRAYSCALE], 0, 0, histoWidth, histoHeight);

            g.Dispose();

            return bmpHist;
        }

        /// <summary>
        /// ヒストグラムパス設定
        /// </summary>
        public void setHistPoint()
        {
            LanveNorUtility.Log("Start", false);

            // The lists are rebuilt on every call, so repeated calls never append to old points.
            this.PointList = null;
            this.PointList = new List<PointF>[5];
            for (int i = 0; i < (Int32)channel.COUNT; i++)
            {
                this.PointList[i] = new List<PointF>();
            }



            // Each level adds two points per channel, at the left and right edges of its band,
            // forming a flat step; afterwards each list has 512 points, index 2i at the left edge
            // and 2i+1 at the right edge of level i.
            for (Int32 i = 0; i < 256; i++)
            {
                // With histoWidth 512, level 10 spans x 20 to 22; a width under 256 makes each
                // band narrower than one pixel.
                float left = (float)(i * (histoWidth / 256f));
                float right = (float)(((i + 1) * (histoWidth / 256f)));

                // y is measured down from the top: a bin equal to maxCount gives 0 and an empty
                // bin gives histoHeight; with height 25, a bin of 300 against a maximum of 1200
                // gives 25 - 6.25 = 18.75.
                float highestest1 = histoHeight - (float)((float)colorCount[(Int32)channel.INTENSITY][i] / (float)maxCount * histoHeight);
                PointList[(Int32)channel.INTENSITY].Add(new PointF(left, highestest1));
                PointList[(Int32)channel.INTENSITY].Add(new PointF(right, highestest1));

                float highestest2 = histoHeight - (float)((float)colorCount[(Int32)channel.RED][i] / (float)maxCount * histoHeight);
                PointList[(Int32)channel.RED].Add(new PointF(left, highestest2));
                PointList[(Int32)channel.RED].Add(new PointF(right, highestest2));
                
                float highestest3 = histoHeight - (float)((float)colorCount[(Int32)channel.GREEN][i] / (float)maxCount * histoHeight);
                PointList[(Int32)channel.GREEN].Add(new PointF(left, highestest3));
                PointList[(Int32)channel.GREEN].Add(new PointF(right, highestest3));
                
                float highestest4 = histoHeight - (float)((float)colorCount[(Int32)channel.BLUE][i] / (float)maxCount * histoHeight);
                PointList[(Int32)channel.BLUE].Add(new PointF(left, highestest4));
                PointList[(Int32)channel.BLUE].Add(new PointF(right, highestest4));
            }


            LanveNorUtility.Log("End", false);
        }

        /// <summary>
        /// ビューヒスト
        /// </summary>
        /// <param name="viewColor"></param>
        /// <param name="blue"></param>
        /// <param name="red"></param>
        /// <returns></returns>
        public Image viewHist(Int32 viewColor, Int32 blue, Int32 red)
        {
            // colorView replaces bmpHist, so every call returns a new bitmap and the one returned
            // before has been disposed.
            colorView(viewColor, blue, red);

            return this.bmpHist;
        }

        /// <summary>
        /// カラー系統色部の塗りつぶし処理
        /// </summary>
        /// <param name="viewColor"></param>
        /// <param name="blue"></param>
        /// <param name="red"></param>
        private void colorView(Int32 viewColor, Int32 blue, Int32 red)
        {
            if (bmpHist != null)
            {
                bmpHist.Dispose();
            }
            bmpHist = new Bitmap(histoWidth, histoHeight);
            Graphics g = Graphics.FromImage(bmpHist);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; // AntiAliasモードに設定

            //最初にヒスト背景色の塗りつぶし
            g.FillRectangle(brushs[(Int32)channel.GRAYSCALE], 0, 0, histoWidth, histoHeight);

            Int32 start = 0;
            Int32 end = 0;
            // viewColor 0 and any unknown value draw red, green, blue and intensity in that order,
            // each over the last; 1 to 4 draw intensity, red, green or blue alone.
            switch (viewColor)
            {
                case 0://オール
                    start = 0;
                    end = 3;
                    break;
                case 1://インテン★
                    start = 3;
                    end = start;
                    break;
                case 2://赤★
                    start = 0;
                    end = start;
                    break;
                case 3://緑★
                    start = 1;
                    end = start;
                    break;
                case 4://青★
                    start = 2;
                    end = start;
                    break;
                default:
                    start = 0;
                    end = 3;
                    break;
            }
            for (int i = start; i <= end; i++)//RGBIの順に塗りつぶし
            {
                    // The path is the open stepped outline; it is stroked with the channel pen
                    // after the fill so the edge stays on top.
                    System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                    gp.AddLines(PointList[i].ToArray());


                    List<PointF> pll = new List<PointF>();
                    pll.AddRange(PointList[i]);
                    // Adding the bottom-right and bottom-left corners closes the outline down to
                    // the base, so the whole area under the curve is filled.
                    pll.Add(new PointF(histoWidth, histoHeight));
                    pll.Add(new PointF(0, histoHeight));
                    g.FillPolygon(brushs[i], pll.ToArray(), System.Drawing.Drawing2D.FillMode.Winding);
                    g.DrawPath(pens[i], gp);
            }

            // blue 0 together with red 255 marks no shadow or highlight range, so no bands are
            // drawn.
            if ((blue == 0) && (red == 255))
            {
                return;
            }
            Brush brush = new SolidBrush(Color.FromArgb(50, Color.Blue));
            Brush redbrush= new SolidBrush(Color.FromArgb(50, Color.Red));
            if (blue != 0)
            {
                // The shadow band runs from x 0 to the right edge of level blue, point 2*blue+1 of
                // the blue outline; with width 256 and blue 10 it ends at x 11.
                List < PointF > pl =PointList[(Int32)channel.BLUE];
                PointF p = pl[(blue * 2 + 1)];
                g.FillRectangle(brush, 0, 0, p.X, histoHeight);
            }
            if (red != 255)
            {
                // The highlight band starts at the left edge of level red, point 2*red of the red
                // outline, and runs past the right border, where drawing is clipped; with width
                // 256 and red 240 it starts at x 240.
                List<PointF> p2 = PointList[(Int32)channel.RED];
                PointF p2l = p2[(red * 2)];
                g.FillRectangle(redbrush,p2l.X, 0, histoWidth, histoHeight);
            }
            brush.Dispose();
            redbrush.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// 色数のカウント値リセット
        /// </summary>
        private void clearCount()
        {
            // All five tables are zeroed bin by bin; the arrays themselves are kept.
            for (int i = 0; i < (Int32)channel.COUNT; i++)
            {
                for (int j = 0; j < 256; j++)
                {
                    colorCount[i][j] = 0;
                }
            }
        }

        /// <summary>
        /// 最大値導出
        /// </summary>
        /// <param name="intArray"></param>
        /// <returns></returns>
        private Int32 Max(Int32[] intArray)
        {
            // Starting from 0 means an empty array gives 0; counts are never negative, so for them
            // this is the plain maximum.
            Int32 MAX = 0;
            for(int i = 0;i < intArray.Length;i ++)
                {
                    if (MAX < intArray[i])
                    {
                        MAX = intArray[i];
                    }
                }
            return MAX;
        }

        /// <summary>
        /// ヒストグラムから、ワーニング情報の画像作成
        /// </summary>
        public void createHistSub(Bitmap bmpWork, Int32 blue, Int32 red, Int32 warningColor, Boolean bWarning)
        {
            Int32 offset = 0;

            BitmapData bmpData = null;

            //処理する画像データのロック
            switch (bmpWork.PixelFormat)
            {
                // The lock is ReadWrite because changed pixels are written back through the same
                // pointer; any other format returns with the image untouched.
                case PixelFormat.Format24bppRgb:
                    bmpData = bmpWork.LockBits(new Rectangle(0, 0, bmpWork.Width, bmpWork.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                    offset = 3;
                    break;
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppArgb:
                    bmpData = (bmpWork).LockBits(new Rectangle(0, 0, bmpWork.Width, bmpWork.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
                    offset = 4;
                    break;
                default:
                    return;
            }

            // Pixels are visited row by row on one thread, each at h * Stride + n * offset, in
            // blue, green, red byte order.
            IntPtr adr = bmpData.Scan0;
            Int32 Width = bmpWork.Width;
            Int32 Height = bmpWork.Height;

            for (int h = 0; h < Height; h++)
            {
                for (int n = 0; n < Width; n++)
                {
                    int Position = (n * offset) + bmpData.Stride * h;

                    //ピクセル情報の取得
                    byte b = Marshal.ReadByte(adr, Position);
                    byte g = Marshal.ReadByte(adr, Position + 1);
                    byte r = Marshal.ReadByte(adr, Position + 2);

                    // warningColor picks the test: 0 any channel, 1 rounded luminance, 2 red, 3
                    // green, 4 blue; any other value writes every pixel back unchanged. A value at
                    // or below blue turns the pixel pure blue, one at or above red turns it pure
                    // red, and the blue test is checked first.
                    switch (warningColor)
                    {
                        case 0://グレーゾーン
                            // Pixels already pure red (255,0,0) or pure blue (0,0,255) are
                            // skipped, so earlier marks stay; with blue 100 and red 150, pixel
                            // (200,50,80) turns blue because g is at or below 100, even though r
                            // passes the red test.
                            if ((r != 255) || (g != 0) || (b != 0))
                            {
                                if ((r != 0) || (g != 0) || (b != 255))
                                {
                                    if ((r <= blue) || (g <= blue) || (b <= blue))
                                    {
                                        //<＝青色の場合
                                        b = 255;
                                        g = 0;
                                        r = 0;
                                    }
                                    else if ((r >= red) || (g >= red) || (b >= red))
                                    {
                                        //>＝赤色の場合
                                        b = 0;
                                        g = 0;
                                        r = 255;
                                    }
                                }
                            }
                            break;
                        case 1://明度
                            // The weights add to 1.0, so the rounded value fits a byte;
                            // (200,100,50) gives 59.78 + 58.66 + 5.72 = 124.16, rounded to 124.
                            // This case compares every pixel, including ones already pure red or
                            // blue.
                            float grayScale = 0.298912f * r + 0.586611f * g + 0.114478f * b;
                            byte gr = (byte)Math.Round(grayScale);
                            if (gr <= blue)
                            {
                                //<＝青色の場合
                                b = 255;
                                g = 0;
                                r = 0;
                            }
                            else if (gr >= red)
                            {
                                //>＝赤色の場合
                                b = 0;
                                g = 0;
                                r = 255;
                            }

                            break;
                        case 2://赤
                            if ((r != 255) || (g != 0) || (b != 0))
                            {
                                if ((r != 0) || (g != 0) || (b != 255))
                                {
                                    // Only the red byte is compared here; cases 3 and 4 do the
                                    // same with the green and blue bytes.
                                    if (r <= blue)
                                    {
                                        //<＝青色の場合
                                        b = 255;
                                        g = 0;
                                        r = 0;
                                    }
                                    else if (r >= red)
                                    {
                                        //>＝赤色の場合
                                        b = 0;
                                        g = 0;
                                        r = 255;
                                    }
                                }
                            }
                            break;
                        case 3://緑
                            if ((r != 255) || (g != 0) || (b != 0))
                            {
                                if ((r != 0) || (g != 0) || (b != 255))
                                {
                                    if (g <= blue)
                                    {
                                        //<＝青色の場合
                                        b = 255;
                                        g = 0;
                                        r = 0;
                                    }
                                    else if (g >= red)
                                    {
                                        //>＝赤色の場合
                                        b = 0;
                                        g = 0;
                                        r = 255;
                                    }
                                }
                            }
                            break;
                        case 4://青
                            if ((r != 255) || (g != 0) || (b != 0))
                            {
                                if ((r != 0) || (g != 0) || (b != 255))
                                {
                                    if (b <= blue)
                                    {
                                        //<＝青色の場合
                                        b = 255;
                                        g = 0;
                                        r = 0;
                                    }
                                    else if (b >= red)
                                    {
                                        //>＝赤色の場合
                                        b = 0;
                                        g = 0;
                                        r = 255;
                                    }
                                }
                            }
                            break;
                    }

                    // All three colour bytes are written back even when unchanged; the fourth byte
                    // of 32-bit pixels is never touched.
                    Marshal.WriteByte(adr, Position, b);
                    Marshal.WriteByte(adr, Position + 1, g);
                    Marshal.WriteByte(adr, Position + 2, r);
                }
            }

            //unlock the image
            bmpWork.UnlockBits(bmpData);
            bmpData = null;
            LanveNorUtility.garbageCollect();
            LanveNorUtility.garbageCollect();
            LanveNorUtility.garbageCollect();
        }
    }
}
