/*
 * A user control that shows a 256-bin colour histogram through a PictureBox docked to fill it.
 * viewHist shows an image built by the HistgramImage helper, while setHistPoint and colorView form
 * a second path. setHistPoint turns per-channel count arrays into step outlines, and colorView
 * paints those outlines into bmpHist with optional blue and red range shading. colorView reads
 * PointList, so setHistPoint must run before it. All per-channel arrays are indexed by the channel
 * enum.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor.Ui.Guide;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    public class CtmHistgram : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// RED through GRAYSCALE map to indexes 0 to 4 of the five-element pen, brush, colour and
        /// point arrays; COUNT equals that length.
        /// </summary>
        private enum channel
        {
            RED,
            GREEN,
            BLUE,
            INTENSITY,
            GRAYSCALE,
            COUNT
        }

        /// <summary>
        /// Builds the image for viewHist; HistCreater can replace it.
        /// </summary>
        HistgramImage thumbCreater = new HistgramImage();
        /// <summary>
        /// The constructor overwrites these defaults with ClientSize; setHistPoint and colorView
        /// use them for point scaling and bitmap size.
        /// </summary>
        private int histoWidth = 256, histoHeight = 25;
        /// <summary>
        /// After setHistPoint, each of the RED, GREEN, BLUE and INTENSITY lists holds 512 points,
        /// two per bin; the GRAYSCALE list stays empty.
        /// </summary>
        private List<PointF>[] PointList = new List<PointF>[5];
        private Bitmap bmpHist;
        private Pen[] pens = new Pen[5];
        private Brush[] brushs = new Brush[5];
        private System.Drawing.Color[] lineColor = new System.Drawing.Color[5];
        private System.Drawing.Color[] fillColor = new System.Drawing.Color[5];
        private PictureBox picBox;
        private System.ComponentModel.IContainer components;

        public CtmHistgram()
        {
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //Add any initialization after the InitializeComponent() call
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            // Repaint on resize and double-buffer painting to avoid flicker.
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = System.Drawing.Color.White;

            // GRAYSCALE is used only as the background fill, never as a curve, and each channel's
            // line and fill colours are identical.
            lineColor[(int)channel.GRAYSCALE] = Color.FromArgb(100, 190, 190, 190);
            lineColor[(int)channel.INTENSITY] = Color.FromArgb(200, 100, 100, 100);
            lineColor[(int)channel.RED] = Color.FromArgb(200, 220, 80, 130);
            lineColor[(int)channel.GREEN] = Color.FromArgb(200, 0, 255, 0);
            lineColor[(int)channel.BLUE] = Color.FromArgb(200, 0, 0, 255);

            fillColor[(int)channel.GRAYSCALE] = Color.FromArgb(100, 190, 190, 190);
            fillColor[(int)channel.INTENSITY] = Color.FromArgb(200, 100, 100, 100);
            fillColor[(int)channel.RED] = Color.FromArgb(200, 220, 80, 130);
            fillColor[(int)channel.GREEN] = Color.FromArgb(200, 0, 255, 0);
            fillColor[(int)channel.BLUE] = Color.FromArgb(200, 0, 0, 255);

            for (int i = 0; i < 5; i++)
            {
                pens[i] = new Pen(lineColor[i], 1.0f);
            }
            for (int i = 0; i < 5; i++)
            {
                brushs[i] = new SolidBrush(fillColor[i]);
            }

            if (bmpHist != null)
            {
                bmpHist.Dispose();
            }
            // The size here is whatever InitializeComponent set, because these fields are read
            // from ClientSize only in this constructor.
            histoWidth = ClientSize.Width;
            histoHeight = ClientSize.Height;
            bmpHist = new Bitmap(histoWidth, histoHeight);
            Graphics g = Graphics.FromImage(bmpHist);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.FillRectangle(brushs[(int)channel.GRAYSCALE], 0, 0, histoWidth, histoHeight);
            g.Dispose();
            // picBox uses StretchImage, so this bitmap is scaled to the control's visible area.
            picBox.Image = bmpHist;
        }

        /// <summary>
        /// Hands the source image to thumbCreater, which computes what viewHist later draws.
        /// </summary>
        public void SetData(Image orgImage)
        {
            thumbCreater.SetData(orgImage);
        }
        public HistgramImage HistCreater
        {
            get { return thumbCreater; }
            set { thumbCreater = value; }
        }

        /// <summary>
        /// The drawn image comes from thumbCreater, sized to picBox's client rectangle; viewColor,
        /// blue and red are passed through to it.
        /// </summary>
        public void viewHist(int maxCount, int[][] colorCount, int viewColor, int blue, int red)
        {
            //Histgram Draw
            picBox.Image = thumbCreater.makeHistogramImage(viewColor, blue, red, picBox.ClientRectangle);
            this.Refresh();
        }

        /// <summary>
        /// Replaces the shown image with a plain grey one at the current client size.
        /// </summary>
        public void initHist()
        {
            Image img = new Bitmap(ClientSize.Width, ClientSize.Height);
            using (Graphics g = Graphics.FromImage(img))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillRectangle(brushs[(int)channel.GRAYSCALE], 0, 0, img.Width, img.Height);
            }
            picBox.Image = img;
        }

        /// <summary>
        /// colorCount must hold at least four arrays of 256 counts in enum order R, G, B, I. For
        /// example, with width 191 and height 59, bin 10 spans x 7.46 to 8.21. A count of 50 with
        /// maxCount 200 gives y = 59 - 0.25*59 = 44.25. A maxCount of 0 yields a non-finite float
        /// rather than an exception.
        /// </summary>
        public void setHistPoint(int maxCount, int[][] colorCount)
        {
            LanveNorUtility.Log("Start");
            PointList = null;
            PointList = new List<PointF>[5];
            for (int i = 0; i < 5; i++)
            {
                PointList[i] = new List<PointF>();
            }

            for (int idx = 0; idx < 256; idx++)
            {
                // Normalize the array
                float x1 = idx * (histoWidth / 256f);
                float x2 = (idx + 1) * (histoWidth / 256f);

                // Normalize the channel value to between 0 and HistoHeight, and translate
                // the value so that the y axis is positioned at the bottom of the Grid.
                float iVal = histoHeight - ((float)colorCount[(int)channel.INTENSITY][idx] / (float)maxCount * histoHeight);
                // Two points at the same y make a flat step across the bin instead of a slope
                // between bin centres.
                PointList[(int)channel.INTENSITY].Add(new PointF(x1, iVal)); PointList[(int)channel.INTENSITY].Add(new PointF(x2, iVal));

                //update the points in the PointList
                float rVal = histoHeight - ((float)colorCount[(int)channel.RED][idx] / (float)maxCount * histoHeight);
                PointList[(int)channel.RED].Add(new PointF(x1, rVal)); PointList[(int)channel.RED].Add(new PointF(x2, rVal));

                float gVal = histoHeight - ((float)colorCount[(int)channel.GREEN][idx] / (float)maxCount * histoHeight);
                PointList[(int)channel.GREEN].Add(new PointF(x1, gVal)); PointList[(int)channel.GREEN].Add(new PointF(x2, gVal));

                float bVal = histoHeight - ((float)colorCount[(int)channel.BLUE][idx] / (float)maxCount * histoHeight);
                PointList[(int)channel.BLUE].Add(new PointF(x1, bVal)); PointList[(int)channel.BLUE].Add(new PointF(x2, bVal));
            }
            LanveNorUtility.Log("End");
        }

        /// <summary>
        /// Rebuilds bmpHist from the current PointList and does not assign it to picBox itself.
        /// viewColor 0 to 4 chooses which channels to draw, and blue and red are bin indexes 0 to
        /// 255 bounding the shaded ranges.
        /// </summary>
        private void colorView(int viewColor, int blue, int red)
        {
            LanveNorUtility.Log("Start");
            if (bmpHist != null)
            {
                bmpHist.Dispose();
            }
            bmpHist = new Bitmap(histoWidth, histoHeight);
            Graphics histGraphics = Graphics.FromImage(bmpHist);
            histGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            histGraphics.FillRectangle(brushs[(int)channel.GRAYSCALE], 0, 0, histoWidth, histoHeight);
            int loop_start = 0;
            int loop_end = 0;
            //グラフの描画対象チャンネル可視化用
            switch (viewColor)
            {
                // Draws indexes 0 to 3, so red, green, blue, then intensity, each painted over the
                // previous ones.
                case 0: loop_start = (int)channel.RED; loop_end = (int)channel.INTENSITY; break;    //MasterButton
                case 1: loop_start = (int)channel.INTENSITY; loop_end = loop_start; break;          //Lボタン
                case 2: loop_start = (int)channel.RED; loop_end = loop_start; break;                //Rボタン
                case 3: loop_start = (int)channel.GREEN; loop_end = loop_start; break;              //Gボタン
                case 4: loop_start = (int)channel.BLUE; loop_end = loop_start; break;               //Bボタン
                default: loop_start = (int)channel.RED; loop_end = (int)channel.INTENSITY; break;
            }
            //ヒストグラムの描画
            for (int idx = loop_start; idx <= loop_end; idx++)
            {
                // The outline uses only the step points, while the fill list is closed through the
                // bottom-right and bottom-left corners so the area under the curve is filled.
                GraphicsPath path = new GraphicsPath();
                path.AddLines(PointList[idx].ToArray());
                var fpoints = new List<PointF>();
                fpoints.AddRange(PointList[idx]);
                fpoints.Add(new PointF(histoWidth, histoHeight));
                fpoints.Add(new PointF(0, histoHeight));
                histGraphics.FillPolygon(brushs[idx], fpoints.ToArray(), FillMode.Winding);
                histGraphics.DrawPath(pens[idx], path);
            }
            //背景の塗りつぶし
            if (!(blue == 0 && red == 255))
            {
                var backPenBlue = new SolidBrush(Color.FromArgb(50, Color.Blue));
                var backPenRed = new SolidBrush(Color.FromArgb(50, Color.Red));

                // Add Background
                //青背景
                if (blue != 0)
                {
                    List<PointF> point = PointList[(int)channel.BLUE];
                    // Index blue*2+1 is the right edge of bin blue; at width 256, blue 64 gives
                    // index 129 and X = 65, shading everything left of it.
                    var endPoint = point[blue * 2 + 1];
                    histGraphics.FillRectangle(backPenBlue, 0, 0, endPoint.X, histoHeight);
                }
                //赤背景
                if (red != 255)
                {
                    List<PointF> point = PointList[(int)channel.RED];
                    // Index red*2 is the left edge of bin red; at width 256, red 200 gives index
                    // 400 and X = 200. The fill width histoWidth runs past the right edge and is
                    // clipped by the bitmap.
                    var startPoint = point[red * 2];
                    histGraphics.FillRectangle(backPenRed, startPoint.X, 0, histoWidth, histoHeight);
                }
                backPenBlue.Dispose();
                backPenRed.Dispose();
            }

            histGraphics.Dispose();
            LanveNorUtility.Log("End");
        }

        /// <summary>
        /// Disposes only the designer container; the pens, brushes and bitmaps created in code are
        /// not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネントデザイナーで生成されたコード

        /// <summary>
        /// Lays out picBox to fill the control with stretched images, at a starting size of 191 by
        /// 59 that the constructor reads as the histogram size.
        /// </summary>
        private void InitializeComponent()
        {
            picBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(picBox)).BeginInit();
            SuspendLayout();
            //
            //picBox
            //
            picBox.Dock = System.Windows.Forms.DockStyle.Fill;
            picBox.Location = new Point(0, 0);
            picBox.Name = "picBox";
            picBox.Size = new Size(191, 59);
            picBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            picBox.TabIndex = 0;
            picBox.TabStop = false;

            //
            //CtmHistgram
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.Color.Silver;
            Controls.Add(picBox);
            Name = "CtmHistgram";
            Size = new Size(191, 59);
            ((System.ComponentModel.ISupportInitialize)(picBox)).EndInit();
            ResumeLayout(false);

        }

        #endregion

    }
}
