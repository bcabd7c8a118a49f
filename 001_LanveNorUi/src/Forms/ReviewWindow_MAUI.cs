/*
 * Handles the review window's loupe: it maps touch points on the picture box into image pixels,
 * samples colours there, draws an RGB readout, and turns the loupe square into the pixel rectangle
 * stored in the adjustment parameters. A touch point goes through getCurrentPositionInPict, then
 * either centerSquareColor for a contrasting marker colour, or getAverageCollectArea and
 * getRgbAverage for an averaged colour. setCroppingAreaFromBaseImage fills m_LoupeRect, and
 * setLoupeRect2AdjustParam reads it afterwards, so the two must run in that order. Every pixel
 * read holds the Utility.m_CritSecBaseImage monitor around the bitmap access. The click handler
 * chooses between a pending colour-pick request, zooming, fitting in, and replaying a second-click
 * move.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics; //ConditionalAttribute
using System.Net.Mail;
using System.Reflection;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using Common_MAUI.common;
using Common_MAUI.RingBuffer;
using DownloadManager_MAUI;
using FileIOManager_MAUI;
using ImageProcessingManager_MAUI;
using MainProcess_MAUI;
using PreferenceManager_MAUI;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Devices;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using GPInterface;
using CheckBox = LanveNor.Ui.Control.CheckBox;
using Label = LanveNor.Ui.Control.Label;
using Orientation = LanveNor.Ui.Control.Orientation;
using Point = Microsoft.Maui.Graphics.Point;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
		/// <summary>
		/// Returns black or white-smoke, whichever stands out against the pixel under the point. It
		/// reads the zoom image when one exists, otherwise the base image. If the read throws, the
		/// exception is swallowed and the default SKColor (all channels 0) is used, which yields
		/// WhiteSmoke.
		/// </summary>
		private SKColor centerSquareColor(double iX, double iY)
		{
			Point ptCurrent1 = getCurrentPositionInPict(iX, iY);
			SKColor pixelAdobeRGB = new SKColor();
            // The lock is taken before the try block, so the finally only ever releases a monitor
            // that was actually entered.
            Monitor.Enter(Utility.m_CritSecBaseImage);
            try
            {
                {
                    if (ImageZoom != null)
                    {
                        using var bitmap = SKBitmap.FromImage(ImageZoom);
                        pixelAdobeRGB = bitmap.GetPixel((int)Math.Floor(ptCurrent1.X), (int)Math.Floor(ptCurrent1.Y));
                    }
                    else
                    {
                        using var bitmap = SKBitmap.FromImage(BaseImage);
                        pixelAdobeRGB = bitmap.GetPixel((int)Math.Floor(ptCurrent1.X), (int)Math.Floor(ptCurrent1.Y));
                    }
                }
            }
            catch (Exception ex)
            {
            }
			finally
			{
				Monitor.Exit(Utility.m_CritSecBaseImage);
			}

			// Brightness is the plain mean of the three channels. (128,128,127) averages 127.67,
			// rounds to 128 and gives Black; (127,127,127) stays at 127 and gives WhiteSmoke.
			float eRGBdNum = (float)(pixelAdobeRGB.Red + pixelAdobeRGB.Green + pixelAdobeRGB.Blue) / 3f;
			if (127 < Math.Round(eRGBdNum))
			{
				return (SKColors.Black);
			}
			return (SKColors.WhiteSmoke);
		}

		/// <summary>
		/// Converts a picture-box coordinate into an image pixel coordinate. The point is divided
		/// by the magnification only at 1x or above; below 1x the raw value passes through. It is
		/// then clamped to the last base-image pixel. When a zoom image exists, the clamped values
		/// are overwritten with coordinates relative to the zoom origin: at magnification 2, fX=300
		/// with zoomX=100 gives 150-100=50. Any exception is written to the console, and the point
		/// as computed so far is returned.
		/// </summary>
		private Point getCurrentPositionInPict(double fX, double fY)
		{
			Point ptRet = new Point(fX, fY);
			if (pictureBox.Magnification >= 1.0f)
			{
				ptRet.X = fX / (pictureBox.Magnification);
				ptRet.Y = fY / (pictureBox.Magnification);
			}

			try
			{
				if (ptRet.X >= BaseImage.Width)
				{
					ptRet.X = (float)(BaseImage.Width - 1);
				}
				if (ptRet.Y >= BaseImage.Height)
				{
					ptRet.Y = (float)(BaseImage.Height - 1);
				}
				if (ImageZoom != null)
				{
					if (1.0f > pictureBox.Magnification)
					{
						ptRet.X = fX - (float)pictureBox.zoomX;
						ptRet.Y = fY - (float)pictureBox.zoomY;
					}
					else
					{
						ptRet.X = fX / (pictureBox.Magnification) - (float)pictureBox.zoomX;
						ptRet.Y = fY / (pictureBox.Magnification) - (float)pictureBox.zoomY;
					}

				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("@-" + " throw " + ex.Message + " in getCurrentPositionInPict(" + fX + ", " + fY + ")");
			}
			return (ptRet);
		}

		/// <summary>
		/// Chains the three steps: view point to image pixel, sampling square, then mean colour
		/// over that square.
		/// </summary>
		private Color getColorCurrentPoint(double dX, double dY)
		{
			Point ptCurrent1 = getCurrentPositionInPict(dX, dY);
			var rect = getAverageCollectArea(ptCurrent1);
			Color ret = getRgbAverage(rect);
			return (ret);
		}

		/// <summary>
		/// Builds the square sampled for the loupe colour. The loupe percentage sets the side
		/// length: 100 gives 9, 200 gives 5, 300 to 500 give 3, and any other value gives 1. For
		/// centre (100,50) at 100%, the half-width is 4 and the result is (96,46,9,9).
		/// </summary>
		private Rect getAverageCollectArea(Point cutPointCenterF)
		{
			int areasize = 5;
			int rangesize = 2;
			switch ((int)frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue)
			{
				case 100:
					areasize = 9;
					break;
				case 200:
					areasize = 5;
					break;
				case 300:
				case 400:
				case 500:
					areasize = 3;
					break;
				case 600:
				case 700:
				case 800:
					areasize = 1;
					break;
				default:
					areasize = 1;
					break;
			}
			// areasize/2 is already integer division, so 9 becomes 4, 5 becomes 2 and 1 becomes 0.
			rangesize = (int)Math.Truncate((double)(areasize / 2));
			var ret = new Rect((int)Math.Round(cutPointCenterF.X - (double)(rangesize)), (int)Math.Round(cutPointCenterF.Y - (double)(rangesize)), areasize, areasize);
			// Any origin closer to the top or left than one square size snaps to 0, so X=3 with
			// side 5 becomes 0. Otherwise a square that would pass the far edge of PixelSize is
			// shifted back so it ends exactly on that edge.
			if (ret.X < (double)areasize)
			{
				ret.X = 0;
			}
			else
				if ((pictureBox.PixelSize.Width - ret.X) < (double)(areasize))
				{
					ret.X = (int)pictureBox.PixelSize.Width - areasize;
				}

			if (ret.Y < (double)areasize)
			{
				ret.Y = 0;
			}
			else
				if ((pictureBox.PixelSize.Height - ret.Y) < (double)(areasize))
				{
					ret.Y = (int)pictureBox.PixelSize.Height - areasize;
				}
			return (ret);
		}

		/// <summary>
		/// Averages the RGB of the pixels inside rect and returns black when there is no base
		/// image. The zoom bitmap is used only when the rect origin lies strictly inside the zoom
		/// region; otherwise the base image is used. Pixels that fall outside the chosen bitmap are
		/// skipped, but the divisor is always the full rect area.
		/// </summary>
		private Color getRgbAverage(Rect rect)
		{
			var r = 0;
			var g = 0;
			var b = 0;

			if (BaseImage == null)
			{
				return Color.FromRgb(r, g, b);
			}

			try
			{
                Monitor.Enter(Utility.m_CritSecBaseImage);

                try
				{
					var Xl = m_baseImage.Width;
					var Yl = m_baseImage.Height;
					SKBitmap src;
					if (ImageZoom != null && rect.X > zoomX && zoomX + ImageZoom.Width > rect.X && rect.Y > zoomY && zoomY + ImageZoom.Height > rect.Y)
					{
						src = SKBitmap.FromImage(ImageZoom);
					}
					else
					{
						src = SKBitmap.FromImage(m_baseImage);
					}

					// Gives the converted bitmap to a using declaration, so it is disposed when
					// this block ends, whichever branch created it.
					using var ownedSrc = src;
					SKColor c;
					for (var xRange = 0; xRange < rect.Width; xRange++)
					{
						for (var yRange = 0; yRange < rect.Height; yRange++)
						{
							try
							{
								// Zoom-bitmap reads subtract zoomX/zoomY to turn image coordinates
								// into zoom-bitmap coordinates; the inner check keeps both offsets
								// below the zoom bitmap's width and height.
								if (ImageZoom != null && rect.X > zoomX && zoomX + ImageZoom.Width > rect.X && rect.Y > zoomY && zoomY + ImageZoom.Height > rect.Y)
								{
									if (ImageZoom.Width > (int)(rect.X + xRange - zoomX) && ImageZoom.Height > (int)(rect.Y + yRange - zoomY))
									{
										c = src.GetPixel((int)(rect.X + xRange - zoomX), (int)(rect.Y + yRange - zoomY));
										r += c.Red;
										g += c.Green;
										b += c.Blue;
									}
								}
								else if ((Xl > (rect.X + xRange)) && (Yl > (rect.Y + yRange)))
								{
									c = src.GetPixel((int)(rect.X + xRange), (int)(rect.Y + yRange));
									r += c.Red;
									g += c.Green;
									b += c.Blue;
								}
							}
							catch
							{
								// If a read throws, src is read again at the unshifted rect
								// coordinates, but only when they lie inside the base image size.
								if ((Xl > (rect.X + xRange)) && (Yl > (rect.Y + yRange)))
								{
									c = src.GetPixel((int)(rect.X + xRange), (int)(rect.Y + yRange));
									r += c.Red;
									g += c.Green;
									b += c.Blue;
								}
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(Utility.m_CritSecBaseImage);
				}


				// The divisor is never zero because the square side is at least 1; a 9x9 square
				// divides each channel sum by 81. Any exception in this try is logged, and the
				// current r, g and b values are returned as they stand.
				r = r / (int)(rect.Width * rect.Height);
				g = g / (int)(rect.Width * rect.Height);
				b = b / (int)(rect.Width * rect.Height);
			}
			catch (Exception ex)
			{
				LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
			}

			return Color.FromRgb(r, g, b);
		}

		/// <summary>
		/// Places the RGB text inside the loupe frame. By default it sits bottom-right, at
		/// (width-80, height-3). If the frame runs past the right edge of the visible area
		/// (m_limitSize plus scroll offset), the text moves to the left margin at X=3. If it runs
		/// past the bottom, the text moves to Y=21, the margin plus the text height.
		/// </summary>
		private Point getLoupeRgbPoint(Rect rectLoupeLine)
		{
			var sizeLoupe = pictureBox.LoupeSize;
			Size sizeRgbTxt = new Size(80, 18);
			const int RGB_MERGIN = 3;
			Point retPoint = new Point(rectLoupeLine.Width - sizeRgbTxt.Width, rectLoupeLine.Height - RGB_MERGIN);
			ScrollView scroll = pictureBox.EnclosingScrollView;
			if (rectLoupeLine.X < scroll.ScrollX)
			{
				retPoint.X = rectLoupeLine.Width - sizeRgbTxt.Width;
			}
			if (rectLoupeLine.X + rectLoupeLine.Width > m_limitSize.Width + scroll.ScrollX)
			{
				retPoint.X = RGB_MERGIN;
			}
			var yTemp = rectLoupeLine.Y;
			var yResult = scroll.ScrollY;
			if (rectLoupeLine.Y + rectLoupeLine.Height > m_limitSize.Height + scroll.ScrollY)
			{
				retPoint.Y = (RGB_MERGIN + sizeRgbTxt.Height);
			}
			return (retPoint);
		}

		/// <summary>
		/// Draws three zero-padded values taken from m_colorCurrentPoint, so 5 prints as 005. Each
		/// value is drawn first in black, offset by one pixel as a shadow, then in its own channel
		/// colour. The font is created on first use and cached in m_fontRgb.
		/// </summary>
		private void drawRgbForLoupe(SKCanvas g, Point drawPoint)
		{
			const float TEXT_MARGIN = 2;
			if (null == m_fontRgb)
			{
				m_fontRgb = new SKFont(SKTypeface.FromFamilyName("Lucida Grande"), size: 10, scaleX: 1, skewX: 0);
			}

			m_colorCurrentPoint.ToRgb(out byte r, out byte gcol, out byte b);

            SKPaint skPaint = new SKPaint();
			skPaint.Typeface = m_fontRgb.Typeface;
			skPaint.TextSize = m_fontRgb.Size;
			skPaint.Color = SKColors.Black;
			// r
			g.DrawText(r.ToString("000"), (float)drawPoint.X + 1, (float)drawPoint.Y + 1, m_fontRgb, skPaint);
			skPaint.Color = SKColors.Red;
			g.DrawText(r.ToString("000"), (float)drawPoint.X, (float)drawPoint.Y, m_fontRgb, skPaint);
			// The measured width comes from the same typeface and size used to draw, so the next
			// value starts right after this one plus a 2-unit gap.
			drawPoint.X += skPaint.MeasureText(r.ToString("000"));
			drawPoint.X += TEXT_MARGIN;

			// g
			skPaint.Color = SKColors.Black;
			g.DrawText(gcol.ToString("000"), (float)drawPoint.X + 1, (float)drawPoint.Y + 1, m_fontRgb, skPaint);
			skPaint.Color = SKColors.Green;
			g.DrawText(gcol.ToString("000"), (float)drawPoint.X, (float)drawPoint.Y, m_fontRgb, skPaint);
			drawPoint.X += skPaint.MeasureText(gcol.ToString("000"));
			drawPoint.X += TEXT_MARGIN;

			// b
			skPaint.Color = SKColors.Black;
			g.DrawText(b.ToString("000"), (float)drawPoint.X + 1, (float)drawPoint.Y + 1, m_fontRgb, skPaint);
			skPaint.Color = SKColors.Blue;
			g.DrawText(b.ToString("000"), (float)drawPoint.X, (float)drawPoint.Y, m_fontRgb, skPaint);
		}

		/// <summary>
		/// Builds m_LoupeRect in unrotated base-image coordinates. The view point is divided by the
		/// magnification and undone through the rotation. A square of side LoupeSize/(percent/100)
		/// is then centred on it. For LoupeSize 200 at 200%, the side is 100, so centre (500,300)
		/// gives (450,250,100,100).
		/// </summary>
		private void setCroppingAreaFromBaseImage(NFloat fX, NFloat fY)
		{
			float fMagnification = pictureBox.Magnification;
			Point ptBase = new Point(fX / (NFloat)fMagnification, fY / (NFloat)fMagnification);
			Point ptConvert = changeBasePoint2BeforeRotate(ptBase, 1.0f);
			var intLoupeSize = (int)(pictureBox.LoupeSize);
			var loupePercent = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue;

			m_LoupeRect =
				    new Rect(
					    (
						    ptConvert.X - (float)((float)intLoupeSize / (loupePercent / 100.0)) / 2
					    ),
						(
							ptConvert.Y - (float)((float)intLoupeSize / (loupePercent / 100.0)) / 2
						),
						(float)((float)intLoupeSize / (loupePercent / 100.0)),
						(float)((float)intLoupeSize / (loupePercent / 100.0))
						);
            // A negative origin shortens the square instead of moving it: X=-20 with width 100
            // becomes X=0 with width 80. The same rule applies to Y below.
            if (m_LoupeRect.X < 0)
            {
                m_LoupeRect.Width += m_LoupeRect.X;
                m_LoupeRect.X = 0;
            }
            if (m_LoupeRect.Y < 0)
            {
                m_LoupeRect.Height += m_LoupeRect.Y;
                m_LoupeRect.Y = 0;
            }
            // diffX turns negative when the right edge passes the image width. With width 1000,
            // X=950 and size 100, diffX is -50 and the width is cut to 50.
            NFloat diffX = (float)m_ImageBaseSizeOffRotateOnAspect.Width - (float)(m_LoupeRect.X + m_LoupeRect.Width);
			if ((NFloat)0 > diffX)
			{
				m_LoupeRect.Width += (int)Math.Round((Double)diffX);
			}

			NFloat diffY = (float)m_ImageBaseSizeOffRotateOnAspect.Height - (float)(m_LoupeRect.Y + m_LoupeRect.Height);
			if ((NFloat)0 > diffY)
			{
				m_LoupeRect.Height += (int)Math.Round((Double)diffY);
			}
		}

		/// <summary>
		/// Turns m_LoupeRect into image pixels and stores them in m_AdjustParam and m_rectRequest,
		/// so m_LoupeRect must be set first. It does nothing when m_AdjustParam is null.
		/// </summary>
		private void setLoupeRect2AdjustParam()
		{
			// Builds a zoom window of fixed size m_MP.m_thr_L_zoom_pix_W by
			// m_MP.m_thr_L_zoom_pix_H centred on the lock rectangle. Left 100 and right 300 with
			// W=400 give widthOrg=200, so left becomes 100-100=0 and right becomes 400. Left and
			// top are clamped at 0. A window that passes the unrotated image size is pulled back
			// so it ends on the limit.
			void adjustPramUpdate()
			{
				m_AdjustParam.usZoomDisplayLeft = (UInt16)(m_AdjustParam.rcLoupeLockImagePixel.left);
				m_AdjustParam.usZoomDisplayRight = (UInt16)(m_AdjustParam.rcLoupeLockImagePixel.right);
				m_AdjustParam.usZoomDisplayTop = (UInt16)(m_AdjustParam.rcLoupeLockImagePixel.top);
				m_AdjustParam.usZoomDisplayBottom = (UInt16)(m_AdjustParam.rcLoupeLockImagePixel.bottom);

				int widthOrg = (int)(m_MP.m_thr_L_zoom_pix_W - (m_AdjustParam.usZoomDisplayRight - m_AdjustParam.usZoomDisplayLeft));
				int heightOrg = (int)(m_MP.m_thr_L_zoom_pix_H - (m_AdjustParam.usZoomDisplayBottom - m_AdjustParam.usZoomDisplayTop));

				double limitRight = m_ImageBaseSizeOffRotateOffAspect.Width;
				double limitBottom = m_ImageBaseSizeOffRotateOffAspect.Height;

				double left = m_AdjustParam.usZoomDisplayLeft - widthOrg / 2;
				if (left < NFloat.Zero)
				{
					left = NFloat.Zero;
				}
				double top = m_AdjustParam.usZoomDisplayTop - heightOrg / 2;
				if (top < NFloat.Zero)
				{
					top = NFloat.Zero;
				}
				double right = left + m_MP.m_thr_L_zoom_pix_W - NFloat.Zero;
				if (right > limitRight)
				{
					right = limitRight;
					left = right - m_MP.m_thr_L_zoom_pix_W;
				}
				double bottom = top + m_MP.m_thr_L_zoom_pix_H - NFloat.Zero;
				if (bottom > limitBottom)
				{
					bottom = limitBottom;
					top = bottom - m_MP.m_thr_L_zoom_pix_H;
				}

				m_AdjustParam.usZoomLeft = (UInt16)left;
				m_AdjustParam.usZoomRight = (UInt16)right;
				m_AdjustParam.usZoomTop = (UInt16)top;
				m_AdjustParam.usZoomBottom = (UInt16)bottom;
				// These flags, from two enums, are ORed into the same presence mask so the eight
				// zoom fields count as set.
				m_AdjustParam.ulFieldPresents3 |= (uint)(reviewParaControl.ENUM_ADJUST_MODE.ZOOMDISPLAYLEFT);
				m_AdjustParam.ulFieldPresents3 |= (uint)(reviewParaControl.ENUM_ADJUST_MODE.ZOOMDISPLAYRIGHT);
				m_AdjustParam.ulFieldPresents3 |= (uint)(reviewParaControl.ENUM_ADJUST_MODE.ZOOMDISPLAYTOP);
				m_AdjustParam.ulFieldPresents3 |= (uint)(reviewParaControl.ENUM_ADJUST_MODE.ZOOMDISPLAYBOTTOM);
				m_AdjustParam.ulFieldPresents3 |= (uint)(ImageProcessingManager.EnumAdjustMode.ZOOMLEFT);
				m_AdjustParam.ulFieldPresents3 |= (uint)(ImageProcessingManager.EnumAdjustMode.ZOOMRIGHT);
				m_AdjustParam.ulFieldPresents3 |= (uint)(ImageProcessingManager.EnumAdjustMode.ZOOMTOP);
				m_AdjustParam.ulFieldPresents3 |= (uint)(ImageProcessingManager.EnumAdjustMode.ZOOMBOTTOM);
			}

			if (null != m_AdjustParam)
			{
				// A nonzero binning size replaces OrgImageSize. Its width and height are swapped
				// when OrgImageSize is taller than wide.
				Size imageBaseSizeBinning = pictureBox.OrgImageSize;
				if (m_ImageBaseSizeBinning != Size.Zero)
				{
					if (imageBaseSizeBinning.Height > imageBaseSizeBinning.Width)
					{
						imageBaseSizeBinning = new Size(m_ImageBaseSizeBinning.Height, m_ImageBaseSizeBinning.Width);
					}
					else
					{
						imageBaseSizeBinning = m_ImageBaseSizeBinning;
					}
				}
				Size sizePixel = pictureBox.PixelSize;
                {
                    // Half the difference between the full size and the displayed pixel size
                    // centres the displayed area within the full image. For 6000x4000 against
                    // 5600x3800, diffX=200 and diffY=100, so loupe X=50 maps to 250 unrotated and
                    // to 150 at 90 or 270, where the offsets swap.
                    NFloat diffX = (float)(imageBaseSizeBinning.Width - sizePixel.Width) / 2;
                    NFloat diffY = (float)(imageBaseSizeBinning.Height - sizePixel.Height) / 2;
                    NFloat nX = (float)m_LoupeRect.X;
					NFloat nY = (float)m_LoupeRect.Y;
					NFloat nWidth = (float)m_LoupeRect.Width;
					NFloat nHeight = (float)m_LoupeRect.Height;
					switch (pictureBox.uiRotateConstValue)
					{
						case 90:
							nX = nX + diffY;
							nY = nY + diffX;
							break;
						case 180:
							nX = nX + diffX;
							nY = nY + diffY;
							break;
						case 270:
							nX = nX + diffY;
							nY = nY + diffX;
							break;
						default:
							nX = nX + diffX;
							nY = nY + diffY;
							break;
					} 
					m_diffX = diffX; m_diffY = diffY;
						m_AdjustParam.rcLoupeLockImagePixel.top = (int)Math.Round(nY); 
						m_AdjustParam.rcLoupeLockImagePixel.left = (int)Math.Round(nX);
						m_AdjustParam.rcLoupeLockImagePixel.right = (int)Math.Round(nX + nWidth);
						m_AdjustParam.rcLoupeLockImagePixel.bottom = (int)Math.Round(nY + nHeight);

                        if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FOR_MERRILL
                        || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TYPE_FOR_MERRILL_2)
                    {
						adjustPramUpdate();
					}
					else
					{
						uint dataType = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
						switch (dataType)
						{
							case (uint)(CommandParameters.ECaptureImageFormat.FOR_MERRILL_2_12JPEG):
							case (uint)(CommandParameters.ECaptureImageFormat.FOR_MERRL3_12JPEG):
							case (uint)(CommandParameters.ECaptureImageFormat.FOR_QUATTRO_12JPEG):
                            case (uint)(CommandParameters.ECaptureImageFormat.FOR_JPEGOUTPUT_MERRILL03):
							case (uint)(CommandParameters.ECaptureImageFormat.FOR_MERRL3_BINMODE_12JPEG):
							case (uint)(CommandParameters.ECaptureImageFormat.FOR_QUATTRO2_12JPEG):
							case (uint)(CommandParameters.ECaptureImageFormat.FOR_JPEGOUTPUT_MERRILL04):
							case (uint)(CommandParameters.ECaptureImageFormat.FOR_JPEGOUTPUT_MERRILL02):
								adjustPramUpdate();
								break;
							default:
								// Outside the listed file types and formats, left and top are set
								// above right and bottom, which leaves an inverted, empty range,
								// and both display-ratio terms are set to Int32.MaxValue.
								m_AdjustParam.usZoomDisplayLeft = (UInt16)(UInt16.MaxValue);
								m_AdjustParam.usZoomDisplayRight = (UInt16)(UInt16.MinValue);
								m_AdjustParam.usZoomDisplayTop = (UInt16)(UInt16.MaxValue);
								m_AdjustParam.usZoomDisplayBottom = (UInt16)(UInt16.MinValue);

								m_AdjustParam.usZoomLeft = (UInt16)UInt16.MaxValue;
								m_AdjustParam.usZoomRight = (UInt16)UInt16.MinValue;
								m_AdjustParam.usZoomTop = (UInt16)UInt16.MaxValue;
								m_AdjustParam.usZoomBottom = (UInt16)UInt16.MinValue;

								m_AdjustParam.srDisplayRatio.slDen = Int32.MaxValue;
								m_AdjustParam.srDisplayRatio.slNum = Int32.MaxValue;
								break;
						}
					}

					// While the loupe is locked, the guide navigator gets the lock rectangle with
					// its rotation undone and the shooting size, then is refreshed.
					if (m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_LOCK)
    				{
                        m_GuideCtlParam.rcLoupeLock = changeBaseRect2NoRotate(m_LoupeRect);
						m_GuideCtlParam.sizeImageShoot = new Size((int)Math.Round(sizePixel.Width), (int)Math.Round(sizePixel.Height));
						m_Guide.setGuideNaviUpdate(m_GuideCtlParam);
                    }
                }

				// An out-of-range rectangle is only logged; the values are still copied below.
				if (m_AdjustParam.rcLoupeLockImagePixel.top < 0 ||
					m_AdjustParam.rcLoupeLockImagePixel.left < 0 ||
					m_AdjustParam.rcLoupeLockImagePixel.right > m_ImageBaseSizeOffRotateOnAspect.Width ||
					m_AdjustParam.rcLoupeLockImagePixel.bottom > m_ImageBaseSizeOffRotateOnAspect.Height)
				{
					LanveNorUtility.Log("error rectangle.");
				}

				m_rectRequest.Y = m_AdjustParam.rcLoupeLockImagePixel.top;
				m_rectRequest.X = m_AdjustParam.rcLoupeLockImagePixel.left;
				m_rectRequest.Width = m_AdjustParam.rcLoupeLockImagePixel.right - m_AdjustParam.rcLoupeLockImagePixel.left;
				m_rectRequest.Height = m_AdjustParam.rcLoupeLockImagePixel.bottom - m_AdjustParam.rcLoupeLockImagePixel.top;
				LanveNorUtility.Log(":left  [" + (m_AdjustParam.rcLoupeLockImagePixel.left).ToString("0000") + "] X     [" + ((int)Math.Round(m_LoupeRect.X)).ToString("0000") + "]");
				LanveNorUtility.Log(":top   [" + (m_AdjustParam.rcLoupeLockImagePixel.top).ToString("0000") + "] Y     [" + ((int)Math.Round(m_LoupeRect.Y)).ToString("0000") + "]");
				LanveNorUtility.Log(":right [" + (m_AdjustParam.rcLoupeLockImagePixel.right).ToString("0000") + "] Width [" + ((int)Math.Round(m_LoupeRect.X + m_LoupeRect.Width)).ToString("0000") + "]");
				LanveNorUtility.Log(":bottom[" + (m_AdjustParam.rcLoupeLockImagePixel.bottom).ToString("0000") + "] Height[" + ((int)Math.Round(m_LoupeRect.Y + m_LoupeRect.Height)).ToString("0000") + "]");
			}
		}

		/// <summary>
		/// Maps a point on the rotated display back to pre-rotation coordinates, using the
		/// rotated-on-aspect size scaled by fMagn. Under Rotate_180 with size 6000x4000, (100,50)
		/// becomes (5900,3950). Rotate_MIR270CW uses the unscaled size, whatever fMagn is.
		/// </summary>
		private Point changeBasePoint2BeforeRotate(Point ptBase, float fMagn = 1.0f)
		{
			Point retPt = Point.Zero;
			switch (m_AdjustParam.eRotate)
			{
				case ERotate.Rotate_90CW:
					retPt.X = (m_ImageBaseSizeOffRotateOnAspect.Width * fMagn) - ptBase.X;
					retPt.Y = ptBase.Y;
					break;
				case ERotate.Rotate_180:
					retPt.X = (m_ImageBaseSizeOffRotateOnAspect.Width * fMagn) - ptBase.X;
					retPt.Y = (m_ImageBaseSizeOffRotateOnAspect.Height * fMagn) - ptBase.Y;
					break;
				case ERotate.Rotate_270CW:
					retPt.X = ptBase.X;
					retPt.Y = (m_ImageBaseSizeOffRotateOnAspect.Height * fMagn) - ptBase.Y;
					break;
				case ERotate.Rotate_REV270CW:
					retPt.X = (m_ImageBaseSizeOffRotateOnAspect.Width * fMagn) - ptBase.Y;
					retPt.Y = ptBase.X;
					break;
				case ERotate.Rotate_MIR90CW:
					retPt.X = ptBase.Y;
					retPt.Y = ptBase.X;
					break;
				case ERotate.Rotate_REV90CW:
					retPt.X = ptBase.Y;
					retPt.Y = (m_ImageBaseSizeOffRotateOnAspect.Height * fMagn) - ptBase.X;
					break;
				case ERotate.Rotate_MIR270CW:
					retPt.X = m_ImageBaseSizeOffRotateOnAspect.Width - ptBase.Y;
					retPt.Y = m_ImageBaseSizeOffRotateOnAspect.Height - ptBase.X;
					break;
				case ERotate.Rotate_MIR:
				case ERotate.Rotate_NON:
				default:
					retPt = ptBase;
					break;
			}
			return (retPt);
		}

		/// <summary>
		/// Only three rotations move the origin, and they measure against pictureBox.PixelSize.
		/// Under Rotate_180 with PixelSize 5000x3000, (100,200,50,50) becomes (4850,2750). Width
		/// and height are kept, truncated to whole numbers.
		/// </summary>
		private Rect changeBaseRect2NoRotate(Rect rcLoupe)
		{
			Rect retRc = Rect.Zero;
			switch (m_AdjustParam.eRotate)
			{
				case ERotate.Rotate_REV90CW:
					retRc.X = (int)(pictureBox.PixelSize.Width - rcLoupe.Bottom);
					retRc.Y = (int)(rcLoupe.Left);
					break;
				case ERotate.Rotate_180:
					retRc.X = (int)(pictureBox.PixelSize.Width - rcLoupe.Right);
					retRc.Y = (int)(pictureBox.PixelSize.Height - rcLoupe.Bottom);
					break;
				case ERotate.Rotate_REV270CW:
					retRc.X = (int)(rcLoupe.Top);
					retRc.Y = (int)(pictureBox.PixelSize.Height - rcLoupe.Right);
					break;
				case ERotate.Rotate_NON:
				case ERotate.Rotate_90CW:
				case ERotate.Rotate_270CW:
				case ERotate.Rotate_MIR90CW:
				case ERotate.Rotate_MIR270CW:
				default:
					retRc.X = (int)rcLoupe.X;
					retRc.Y = (int)rcLoupe.Y;
					break;
			}
			retRc.Width = (int)rcLoupe.Width;
			retRc.Height = (int)rcLoupe.Height;
			return (retRc);
		}

		public bool IsCancelling { get; private set; }
		/// <summary>
		/// Also sets pictureBox.LoupeActive. It is true only in loupe state when the display size
		/// check passes.
		/// </summary>
		private bool checkDrawStatus()
		{
			if (E_RevWindowStatus.ELoupe == m_eRevWindowSts)
			{
				if (isEqualBaseImageDisplaySize())
				{
					pictureBox.LoupeActive = true;
					return (true);
				}
			}
			pictureBox.LoupeActive = false;
			return (false);
		}

		/// <summary>
		/// Runs the same size check without the loupe-state test and without touching LoupeActive.
		/// </summary>
		private bool checkDrawStatus2()
		{
			if (isEqualBaseImageDisplaySize())
			{
				return true;
			}
			return (false);
		}

		/// <summary>
		/// Scales PixelSize by the magnification, capped at 1, and compares it with the base image,
		/// allowing 1 pixel of difference on each axis. For example, 6000x4000 at 0.25 gives
		/// 1500x1000, which matches a 1499x1000 base. It also returns true for a right-only size
		/// change or whenever a zoom image exists. With no base image, the base size is zero.
		/// </summary>
		private bool isEqualBaseImageDisplaySize()
		{
			Size szTest = Size.Zero;
			float fMagnification = pictureBox.Magnification;
			if (1.0f < fMagnification)
			{
				fMagnification = 1.0f;
			}
			szTest.Width = (int)(pictureBox.PixelSize.Width * fMagnification);
			szTest.Height = (int)(pictureBox.PixelSize.Height * fMagnification);
			Size szBase = Size.Zero;
			if (null != BaseImage)
			{
				szBase = new Size(BaseImage.Width, BaseImage.Height);
			}
			if ((szTest == szBase) || (1 >= (Math.Abs(szTest.Width - szBase.Width)) && 1 >= (Math.Abs(szTest.Height - szBase.Height))) == true)
			{
				return (true);
			}

			if ((int)DevelopCommonParameters.EDevelopingDesignationBase.SIZE_CHANGE_RIGHT_ONLY == m_AdjustParam.uiDevelopingDesignation)
			{
				return (true);
			}

			if (null != ImageZoom)
			{
				return (true);
			}

			return (false);
		}

		/// <summary>
		/// Handles a single tap, but only in loupe state. On the special full-res UI, data formats
		/// outside the listed list return early when the full-res preference is on, full-res mode
		/// is off, and the file is not a Merrill type.
		/// </summary>
		private void HandlePictureBoxOneClicked(object sender, PictClickEventArgs e)
		{
			if (m_eRevWindowSts != E_RevWindowStatus.ELoupe)
			{
				return;
			}

			if (m_capability.IsSpecialUiFullRes())
			{
				uint dataType = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
				if (dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_MERRILL_2_12JPEG)
                    && dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_MERRL3_12JPEG)
                    && dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_QUATTRO_12JPEG)
                    && dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_JPEGOUTPUT_MERRILL03)
                    && dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_MERRL3_BINMODE_12JPEG)
                    && dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_QUATTRO2_12JPEG)
                    && dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_JPEGOUTPUT_MERRILL04)
                    && dataType != (uint)(CommandParameters.ECaptureImageFormat.FOR_JPEGOUTPUT_MERRILL02))
				{
					if (true == CommonPreference.bMerrillFullRes && false == m_bFullResMode)
					{
						if (m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.TYPE_FOR_MERRILL
							&& m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.TYPE_FOR_MERRILL_2)
                        {
							return;
						}
					}
				}
			}

			// A pending pick uses the saved origin, or the backup when the origin is negative. It
			// is divided by the magnification, its rotation is undone, and it is shifted by half
			// the difference between the unbinned and binned sizes: 6000 against 5600 adds 200.
			if ((null != ImageZoom) && (true == isPik))
			{
				Point ptTemp = pictureBox.ConvertPointFromView(OriginXY);
				if (OriginXY.X >= 0 && OriginXY.Y >= 0)
				{
					ptTemp = pictureBox.ConvertPointFromView(OriginXY);
				}
				else
				{
					ptTemp = pictureBox.ConvertPointFromView(OriginXY_bak);
				}

				ptTemp.X = ptTemp.X / pictureBox.Magnification;
				ptTemp.Y = ptTemp.Y / pictureBox.Magnification;
				Point temp = changeBasePoint2BeforeRotate(ptTemp);
				Size szBinMax = m_ImageBaseSizeOffRotateOnAspect;
				Size szNoBin = m_ImageBaseSizeOffRotateOffAspect;
				if (m_ImageBaseSizeBinning != Size.Zero)
				{
					szNoBin = m_ImageBaseSizeBinning;
				}
				int diffWidth = (int)(szNoBin.Width - szBinMax.Width) / 2;
				int diffHeight = (int)(szNoBin.Height - szBinMax.Height) / 2;
				Point tempPoint = new Point(temp.X + diffWidth, temp.Y + diffHeight);
				// The ushort casts are applied to the shifted point before the picker request;
				// isPik is then cleared so the pick fires once.
				getEditImageRequestWithPicker(pictureBox.PickerMode, (ushort)tempPoint.X, (ushort)tempPoint.Y);
				isPik = false;
			}

			// FiR on
			if (true == pictureBox.FitIn && (EMouseAction.Pointer == pictureBox.ePickerMode))
			{
				// In fit-in pointer mode, a tap strictly inside the image zooms to PreDisplayRatio
				// unless the loupe lock is in exit or lock state. The handler returns in every
				// case.
				if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_EXIT
					&& m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_LOCK)
				{
					Point pt = pictureBox.ConvertPointFromView(e.Location);
                    if (pt.X > 0 && pt.Y > 0)
                    {
                        if (pt.X < pictureBox.Image.Size.Width)
                        {
                            if (pt.Y < pictureBox.Image.Size.Height)
                            {
                                actionZoomSize(PreDisplayRatio, true);
                            }
                        }
                    }
                }
                return;
			}

			if (EMouseAction.Pointer == pictureBox.ePickerMode
				   && m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_EXIT
				   && m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_LOCK)
			{
				Point pt = pictureBox.ConvertPointFromView(e.Location);
				actionFitIn();
				return;
			}
			else
			{
				if (m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_WAIT_SECOND_CLICK)
				{
					// While the lock waits for its second click, the tap is saved as the backup
					// origin and replayed through the mouse-move handler.
					OriginXY_bak = e.Location;
					Point pointTest = new Point(OriginXY_bak.X, OriginXY_bak.Y);
					var arg = new PictMouseMovedEventArgs(pointTest);
					HandlePictureMouseMoved(this, arg);
				}
			}
		}

		/// <summary>
		/// Any zoom tap requests a new edited image with the ANY_CLICK event.
		/// </summary>
		private void HandlePictureBoxZoom(object sender, PictClickEventArgs e)
		{
			getEditImageRequest(E_RPEventID.ANY_CLICK);
		}
		
		public void WillCloseByError()
		{
			// Only records the error-close flag; nothing here closes the window.
			m_reviewWindowErrorClose = true;
		}

		private void ProcessForDuoTone(EAdjustmentParameters id, ImageProcessingManager.ClassAdjustmentParameters AdjustParam)
		{
			//DuoToneではColor Filterの値をIP処理に渡しているため、
			//Duotone-->No Pre-Processing or B&W三に切り替えた場合は、前の状態に戻す必要がある
			if ((EAdjustmentParameters.COLORMODE == id) && (m_ePrevColorMode != AdjustParam.eColorMode))
			{
				// Runs only on a colour-mode change that enters or leaves Duotone. The previous
				// filter mode is reset on the panel before the current one is set, and then the
				// palette is refreshed.
				if ((m_ePrevColorMode == EColorMode.EDuotone) || (AdjustParam.eColorMode == EColorMode.EDuotone))
				{
					resetLastFilterModeToPanel();
					setFilterModeToPanel();
					setPaletteParam(AdjustParam, m_capability, AdjustPaletteParamChanged, false);
				}
			}
		}


		public bool isRinningImageEditEndCallback { get; set; }


		/// <summary>
		/// The tap handler uses this as the zoom target when fit-in is on.
		/// </summary>
		public E_ZOOM_SIZE PreDisplayRatio { get { return m_preDisplayRatio; } set { m_preDisplayRatio = value; } }
        /// <summary>
        /// FilterMode and CustomName read straight through to rvToolController.
        /// </summary>
        public EmFilterMode FilterMode { get { return rvToolController.FilterMode; } }
		public String CustomName { get {  return rvToolController.SelectedName; } }
		/// <summary>
		/// Always returns SPPA_SEC_START, whatever the current state.
		/// </summary>
		public E_SPPA_SELECT_GROUP eSppaSection { get { return E_SPPA_SELECT_GROUP.SPPA_SEC_START; } }
	}
}
