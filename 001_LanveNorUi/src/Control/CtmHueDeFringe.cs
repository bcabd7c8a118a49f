/*
 * Drives hue slider strips for a de-fringe setting and holds one canvas, graphics, source bitmap,
 * pair of rectangles and set of offsets each for a green and a magenta strip. The methods do not
 * read those fields themselves; callers pass in one strip's values, many by ref, so the same
 * instance serves either strip. InitializeHueDefringe must run first: it creates the canvas and
 * its Graphics, copies the hue bitmap, turns the stored hue into a source X offset and parents the
 * cursor boxes to the slider. The drag, double-click, key and reset methods change that offset,
 * and DisplayHueDefringeSlider clamps it to 75..215 and redraws. Two conversions map between a hue
 * value and an offset.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LanveNor.Manager;

namespace LanveNor.Ui.Control
{
    public class CtmHueDeFringe
    {
        //　デフリンジ時の色相画像
        public Bitmap m_bitmapCanvasGreen;
        public Graphics m_graphicsObjGreen;
        public Bitmap m_bitmapImageGreen;
        public Rectangle m_desRectGreen;
        public Rectangle m_srcRectGreen;
        public int m_iSrcDisplayXGreen;
        public int m_iPosXMouseDownGreen;

        public Bitmap m_bitmapCanvasMagenta;
        public Graphics m_graphicsObjMagenta;
        public Bitmap m_bitmapImageMagenta;
        public Rectangle m_desRectMagenta;
        public Rectangle m_srcRectMagenta;
        public int m_iSrcDisplayXMagenta;
        public int m_iPosXMouseDownMagenta;


		/// <summary>
		/// ARGB parts of the mostly opaque dark grey given to both cursor overlay boxes.
		/// </summary>
		public const int m_constiPictureBoxCursorBackColoFromArgbAlpha = 220;
		public const int m_constiPictureBoxCursorBackColoFromArgbR = 50;
		public const int m_constiPictureBoxCursorBackColoFromArgbG = 50;
		public const int m_constiPictureBoxCursorBackColoFromArgbB = 50;

		//　デフリンジ時の色相画像の各数値
		public const double m_constdHueImageWidth = 540;
		public const double m_constdHueImageCircle = 360;
		/// <summary>
		/// CircleUsed (180) and CircleUsedHalf (90) are the values that enter the hue/offset
		/// conversions below.
		/// </summary>
		public const double m_constdHueImageCircleUsed = 180;
		public const double m_constdHueImageCircleUsedHalf = 90;
		public const double m_constdHueImageCircleUnUsed = 90;
		public const int m_constiHueImagePixcelValue = 180;

		public const double m_constdPictureImageWidth = 440;

		/// <summary>
		/// Equals 440/540, PictureImageWidth over HueImageWidth; multiplying by it scales a
		/// hue-image position to a source X, and dividing reverses that.
		/// </summary>
		public const double m_constdHueToPictureRatioImage = 0.8148148148148148;
		public const double m_constdPictureImageCircleUsed = 150;

		public short m_constssPictureImageCenterDefault = 33;
		/// <summary>
		/// Equals 150/180, PictureImageCircleUsed over HueImageCircleUsed.
		/// </summary>
		public const double m_constdHueToPictureRatioSlider = 0.8333333333333334;
		public const double m_constdPictureImageCenter = 75;

		/// <summary>
		/// Every redraw clamps the source X offset to the range from 75 to 215.
		/// </summary>
		public const double m_constdStopperLeft = m_constdPictureImageCenter;
		public const double m_constdStopperRight = 215;

		//　デフリンジ値の補正値限界値
		public short m_constiAdjustSliderDefault = 5;

        //========================================================================
        //	内部処理
        //========================================================================
        #region CtmHueDeFringe(コンストラクタ)
        //=========================================================================
        //	ｺﾝｽﾄﾗｸﾀ
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public CtmHueDeFringe()
        {
        }
        #endregion
        #region ~CtmHueDeFringe(デストラクタ)
        //=========================================================================
        //	ﾃﾞｽﾄﾗｸﾀ
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        ~CtmHueDeFringe()
        {
        }
        #endregion

        //========================================================================
        //	DeFringe色相スライダー関数処理群
        //========================================================================
        #region DisplayHueDefringeSlider(DeFringe色相スライダー描画)
        //=========================================================================
        //	DeFringe色相スライダー描画
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public void DisplayHueDefringeSlider(PictureBox pictureBoxHueSlider, Bitmap m_bitmapCanvas, Graphics m_graphicsObj, Bitmap m_bitmapImage, Rectangle m_desRect, ref Rectangle m_srcRect, ref int m_iSrcDisplayX)
        {
            // Clamps the offset again here, so every caller's result ends within the stoppers even
            // where the caller did only a one-sided check. The clamped value flows back through
            // the ref parameter.
            if (m_iSrcDisplayX > m_constdStopperRight)
            {
                m_iSrcDisplayX = (int)m_constdStopperRight;
            }
            if (m_iSrcDisplayX < m_constdStopperLeft)
            {
                m_iSrcDisplayX = (int)m_constdStopperLeft;
            }
            m_srcRect.X = m_iSrcDisplayX;

            // Copies the source window, starting at the offset, and stretches it over the whole
            // destination rectangle. The canvas and graphics are reference types, so the drawing
            // lands on the caller's bitmap.
            m_graphicsObj.DrawImage(m_bitmapImage, m_desRect, m_srcRect, GraphicsUnit.Pixel);

            pictureBoxHueSlider.Image = m_bitmapCanvas;
        }
        #endregion
        #region DoubleClickHueDefringe(DeFringe画像のダブルクリック移動)
        //=========================================================================
        //	色相画像一部拡大表示ダブルクリック移動
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public void DoubleClickHueDefringe(PictureBox pictureBoxHueSlider, Bitmap m_bitmapCanvas, Graphics m_graphicsObj, Bitmap m_bitmapImage, Rectangle m_desRect, ref Rectangle m_srcRect, ref int m_iSrcDisplayX)
        {
            // Cursor.Position is in screen coordinates; PointToClient makes it relative to the
            // slider box.
            Point point = pictureBoxHueSlider.PointToClient(Cursor.Position);
            int posX = point.X;

            // Shifts the offset by the click's distance from the left stopper X: a click at 120
            // with offset 100 gives 145, and a click left of 75 moves the offset back. Only the
            // bound in the direction of travel is checked here; the display call checks both.
            m_iSrcDisplayX = m_iSrcDisplayX + (posX - (int)m_constdStopperLeft);
            if (posX > m_constdStopperLeft)
            {
                if (m_iSrcDisplayX > m_constdStopperRight)
                {
                    m_iSrcDisplayX = (int)m_constdStopperRight;
                }
            }
            else
            {
                if (m_iSrcDisplayX < m_constdStopperLeft)
                {
                    m_iSrcDisplayX = (int)m_constdStopperLeft;
                }
            }

            DisplayHueDefringeSlider(pictureBoxHueSlider, m_bitmapCanvas, m_graphicsObj, m_bitmapImage, m_desRect, ref m_srcRect, ref m_iSrcDisplayX);
        }
        #endregion
        #region InitializeHueDefringe(DeFringe色相スライダーの初期化)
        //=========================================================================
        //	色相スライダーの初期化
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public void InitializeHueDefringe(short ssDefringeHue, PictureBox pictureBoxHueSlider, PictureBox pictureBoxHueSliderCursorLeft, PictureBox pictureBoxHueSliderCursorRight, PictureBox pictureBoxHueSliderGuideArrow, ref Bitmap m_bitmapCanvas, ref Graphics m_graphicsObj, ref Bitmap m_bitmapImage, Bitmap bResourcesHue, ref Rectangle m_desRect, ref Rectangle m_srcRect, ref int m_iSrcDisplayX, Bitmap bResourcesGuideArrow, ref int m_iPosXMouseDown)
        {
            // The canvas must exist before Graphics.FromImage wraps it. The hue bitmap is copied
            // into a new Bitmap, and later drawing reads from that copy.
            m_bitmapCanvas = new Bitmap(pictureBoxHueSlider.Width, pictureBoxHueSlider.Height);
            m_graphicsObj = Graphics.FromImage(m_bitmapCanvas);
            m_bitmapImage = new Bitmap(bResourcesHue);
            // Hue 25 maps to 146.67, which truncates to 146; hue 0 gives 73, which the display
            // call raises to 75.
            m_iSrcDisplayX = (int)PointCalucHueImageToPictureImageHueDefringe(ssDefringeHue);
            m_desRect = new Rectangle(0, 0, pictureBoxHueSlider.Width, pictureBoxHueSlider.Height);
            // The source window is as wide as the slider but only 5 px tall, so DrawImage
            // stretches those rows to the full height.
            m_srcRect = new Rectangle(m_iSrcDisplayX, 0, pictureBoxHueSlider.Width, 5);
            //
            //　ピクチャーBOX同士の位置関係を合わせる(Cursor)
            //
            pictureBoxHueSliderCursorRight.Parent = pictureBoxHueSlider;
            // Once the slider is the parent, each cursor's Location is shifted by the slider's
            // Left and Top.
            pictureBoxHueSliderCursorRight.Location = new Point(pictureBoxHueSliderCursorRight.Left - pictureBoxHueSlider.Left, pictureBoxHueSliderCursorLeft.Top - pictureBoxHueSlider.Top);
            pictureBoxHueSliderCursorRight.BackColor = Color.FromArgb(m_constiPictureBoxCursorBackColoFromArgbAlpha, m_constiPictureBoxCursorBackColoFromArgbR, m_constiPictureBoxCursorBackColoFromArgbG, m_constiPictureBoxCursorBackColoFromArgbB);

            pictureBoxHueSliderCursorLeft.Parent = pictureBoxHueSlider;
            pictureBoxHueSliderCursorLeft.Location = new Point(pictureBoxHueSliderCursorLeft.Left - pictureBoxHueSlider.Left, pictureBoxHueSliderCursorLeft.Top - pictureBoxHueSlider.Top);
            pictureBoxHueSliderCursorLeft.BackColor = Color.FromArgb(m_constiPictureBoxCursorBackColoFromArgbAlpha, m_constiPictureBoxCursorBackColoFromArgbR, m_constiPictureBoxCursorBackColoFromArgbG, m_constiPictureBoxCursorBackColoFromArgbB);

            //　画像取得/PictureBox表示
            DisplayHueDefringeSlider(pictureBoxHueSlider, m_bitmapCanvas, m_graphicsObj, m_bitmapImage, m_desRect, ref m_srcRect, ref m_iSrcDisplayX);

            //　ポインター画像表示
            pictureBoxHueSliderGuideArrow.Image = bResourcesGuideArrow;
            // Clears the drag reference, so MouseMoveHueDefringe measures from X 0 until the
            // reference is set again.
            m_iPosXMouseDown = 0;

        }
        #endregion
        #region MouseMoveHueDefringe(DeFringe画像のマウス移動)
        //=========================================================================
        //	ﾏｳｽｲﾍﾞﾝﾄ
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public void MouseMoveHueDefringe(PictureBox pictureBoxHueSlider, Bitmap m_bitmapCanvas, Graphics m_graphicsObj, Bitmap m_bitmapImage, Rectangle m_desRect, ref Rectangle m_srcRect, ref int m_iSrcDisplayX, ref int m_iPosXMouseDown)
        {
            Point point = pictureBoxHueSlider.PointToClient(Cursor.Position);
            int posX = point.X;

            // Moves outside the box width are ignored, leaving both the offset and the reference
            // unchanged.
            if ((posX >= 0) && (posX <= pictureBoxHueSlider.Width))
            {
                // The offset moves opposite to the cursor so the image follows the drag: with
                // reference 100 and cursor 110, the offset drops by 10. Storing posX makes the
                // next call use only the new step; while the reference is still 0, the first move
                // subtracts the full posX.
                m_iSrcDisplayX = m_iSrcDisplayX + (m_iPosXMouseDown - posX);
                m_iPosXMouseDown = posX;

                if (m_iSrcDisplayX > m_constdStopperRight)
                {
                    m_iSrcDisplayX = (int)m_constdStopperRight;
                }
                if (m_iSrcDisplayX < m_constdStopperLeft)
                {
                    m_iSrcDisplayX = (int)m_constdStopperLeft;
                }

                DisplayHueDefringeSlider(pictureBoxHueSlider, m_bitmapCanvas, m_graphicsObj, m_bitmapImage, m_desRect, ref m_srcRect, ref m_iSrcDisplayX);
            }
        }
        #endregion
        #region KeyMoveHueDefringe(DeFringe画像のキー移動)
        //=========================================================================
        //	色相画像一部拡大表示ｷｰ移動
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public void KeyMoveHueDefringe(PictureBox pictureBoxHueSlider, Bitmap m_bitmapCanvas, Graphics m_graphicsObj, Bitmap m_bitmapImage, Rectangle m_desRect, int MovePosX, ref Rectangle m_srcRect, ref int m_iSrcDisplayX)
        {
            // MovePosX is added as given, so negative values move left, and the result is then
            // clamped like the other paths.
            m_iSrcDisplayX = m_iSrcDisplayX + MovePosX;

            if (m_iSrcDisplayX > m_constdStopperRight)
            {
                m_iSrcDisplayX = (int)m_constdStopperRight;
            }
            if (m_iSrcDisplayX < m_constdStopperLeft)
            {
                m_iSrcDisplayX = (int)m_constdStopperLeft;
            }

            DisplayHueDefringeSlider(pictureBoxHueSlider, m_bitmapCanvas, m_graphicsObj, m_bitmapImage, m_desRect, ref m_srcRect, ref m_iSrcDisplayX);
        }
		#endregion
		#region NonMaskAreaCalucHueDefringe(DeFringe非選択エリア算出)
		//=========================================================================
		//
		//
		//	処理	：スライダーの無効エリア算出
		//	引数	：void
		//	戻り値	：void
		//=========================================================================
		public void NonMaskAreaCalucHueDefringe(PictureBox pictureBoxHueSlider, PictureBox pictureBoxHueSliderCursorLeft, PictureBox pictureBoxHueSliderCursorRight, int iTrackBarValue)
		{
			// The band width is the slider width divided by 100, times (0.03 × trackbar value +
			// 0.05), truncated to four decimals, then multiplied by 100 and rounded up. For width
			// 440 and value 10: 4.4 × 0.35 = 1.54, giving 154 px.
			double dPxel;
			dPxel = pictureBoxHueSlider.Width;
			dPxel /= 100;
			double dTemp;
			double dValue = iTrackBarValue / 10d;
			dTemp = (0.3 * dValue) + 0.05;

			dPxel = dPxel * dTemp;

			dTemp = dPxel * 10000;

			int iPixelAdjust = (int)dTemp;        //	小数点以下は切り捨て

			dTemp = (double)iPixelAdjust;

			dPxel = dTemp / (10000);      //	少数第四位以下は切り捨てる

			dPxel = dPxel * 100;         //	小数点以下を丸めたいので多くの位をとりたい
			dPxel = Math.Ceiling(dPxel); //	小数第一位まで
			iPixelAdjust = (int)dPxel;

			//	２の倍数で合わせる
			if (iPixelAdjust % 2 == 1)
			{
				// An odd band grows by one pixel so that the remaining width splits evenly between
				// the two cursors.
				iPixelAdjust += 1;
			}
			// Each cursor covers half of the width outside the band: (440 − 154) / 2 = 143.
			pictureBoxHueSliderCursorLeft.Width = ((pictureBoxHueSlider.Width - iPixelAdjust) / 2);  //無選択エリアの幅
			pictureBoxHueSliderCursorRight.Width = pictureBoxHueSliderCursorLeft.Width;

			// The right cursor starts after the left cursor's width plus the band, at 297 in the
			// example, so the band spans 143 to 297 when the left cursor sits at X 0.
			pictureBoxHueSliderCursorRight.Left = pictureBoxHueSliderCursorRight.Width + iPixelAdjust;

		}
        #endregion
        #region PointCalucHueImageToPictureImageHueDefringe(DeFringe色相画像座標変換)
        //=========================================================================
        //	色相画像の座標を画像描画制御の座標に変換する
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public double PointCalucHueImageToPictureImageHueDefringe(short ssDefringeHue)
        {
            // Maps hue h to ((h/100)·2·180 + 180 − 90) × 440/540, so h 25 gives 180 × 0.8148 =
            // 146.67. Hue 0 lands below 75, and hues from 49 up land past 215; both are later
            // clamped.
            double dPointY;

            dPointY = ssDefringeHue;
            dPointY /= 100;
            dPointY *= 2;
            dPointY *= m_constdHueImageCircleUsed;
            dPointY += m_constdHueImageCircleUsed;
            dPointY -= m_constdHueImageCircleUsedHalf;
            dPointY *= m_constdHueToPictureRatioImage;

            return dPointY;
        }
        #endregion
        #region PointCalucPictureImageHueToImageHueDefringe(DeFringe描画画像座標変換)
        //=========================================================================
        //	描画画像の座標を色相画像の座標に変換する
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public int PointCalucPictureImageHueToImageHueDefringe(int iSrcRectX)
        {
            // Inverse of the mapping above, rounded to the nearest integer. Offset 146 gives
            // 24.77, so 25 comes back despite the truncation on the way in. The stopper range
            // 75..215 yields hues 1..48.
            double dPointY;

            dPointY = iSrcRectX;
            dPointY /= m_constdHueToPictureRatioImage;
            dPointY += m_constdHueImageCircleUsedHalf;
            dPointY -= m_constdHueImageCircleUsed;
            dPointY /= m_constdHueImageCircleUsed;
            dPointY /= 2;
            dPointY *= 100;

            dPointY = Math.Round(dPointY);

            return (int)dPointY;
        }
        #endregion
        #region ResetHueDefringe(DeFringe色相スライダーのリセット)
        //=========================================================================
        //	色相スライダーのリセット
        //	引数	：void
        //	戻り値	：void
        //=========================================================================
        public void ResetHueDefringe(short ssDefringeHue, PictureBox pictureBoxHueSlider, Bitmap m_bitmapCanvas, Graphics m_graphicsObj, Bitmap m_bitmapImage, Rectangle m_desRect, ref Rectangle m_srcRect, ref int m_iSrcDisplayX, ref int m_iPosXMouseDown)
        {
            // Recomputes the offset from the given hue, redraws, and clears the drag reference.
            // The canvas is not recreated here, so InitializeHueDefringe must already have run.
            m_iSrcDisplayX = (int)PointCalucHueImageToPictureImageHueDefringe(ssDefringeHue);
            DisplayHueDefringeSlider(pictureBoxHueSlider, m_bitmapCanvas, m_graphicsObj, m_bitmapImage, m_desRect, ref m_srcRect, ref m_iSrcDisplayX);

            m_iPosXMouseDown = 0;
        }
        #endregion
    }
}
