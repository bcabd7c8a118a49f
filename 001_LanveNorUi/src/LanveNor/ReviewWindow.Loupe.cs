/*
 * Draws a magnified loupe of the image around the cursor onto a caller's Graphics, along with
 * helpers that map client coordinates into image pixels, pick a contrasting cursor color, average
 * colors over a sampling rectangle and print RGB values. createLoupeImage sizes the loupe from the
 * zoom and loupe-step combo selections. It then fills the loupe either from pictBox.LoupeImage()
 * when m_LoupeImage is null, or by cutting a region out of m_LoupeImage, shifted by cursor
 * movement since iLoupeX/iLoupeY and corrected for rotation. Next it draws the center square, RGB
 * text and frame, and places the bitmap at m_rectPictLoupe around OriginX/OriginY.
 * getCurrentPositionInPict mirrors the same zoom branches, so both must change together.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;

namespace LanveNor
{
  public partial class ReviewWindow : Form
  {
	  //ルーペ画像描画
    private void createLoupeImage(Graphics e)
    {
			// d1 is the rotated base width per displayed image pixel; a 4000-pixel base shown 1000
			// wide gives d1 = 4.
			double d1 = (double)ImageBaseSizeRotate.Width / pictBox.ImageSize.Width;
			float fdiv = (float)pictBox.Width / pictBox.ImageBaseSize.Width;
			float fdiv2 = (float)pictBox.Height / pictBox.ImageBaseSize.Height;
			// fdiv3 is the smaller of the width and height fit ratios; above 1 means the control
			// is larger than the base image, so the image is shown enlarged.
			float fdiv3 = fdiv < fdiv2 ? fdiv : fdiv2;

			// The rectangle from getPullOutImageRectF is the source rectangle handed to DrawImage
			// further down; the branches below may replace it.
			RectangleF pullOutImageRectF = getPullOutImageRectF((float)OriginX, (float)OriginY);
			RectangleF rectF;
		  rectF = new RectangleF();
			// The loupe's destination size is the pull-out size times the loupe step percent. Zoom
			// indexes above 4, or index -1 with an enlarged fit, use the pull-out size directly;
			// otherwise d1 is applied too. Example: a 50x50 pull-out at step 200 gives 100x100,
			// and with d1 = 4 it gives 400x400.
			if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > 4)
		  {
			  rectF = new RectangleF(0, 0, (float)(pullOutImageRectF.Width * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)), (float)(pullOutImageRectF.Height * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)));
		  }
		  else if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex == -1 && fdiv3 > 1)
		  {
			  rectF = new RectangleF(0, 0, (float)(pullOutImageRectF.Width * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)), (float)(pullOutImageRectF.Height * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)));
		  }
		  else
		  {
			  rectF = new RectangleF(0, 0, (float)(pullOutImageRectF.Width * d1 * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)), (float)(pullOutImageRectF.Height * d1 * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0)));
		  }

		  Bitmap img = null;
		  // Unless the loupe is locked, iNowX/iNowY follow m_ptBasePoint; while locked they keep
		  // their last value, so the cut position stays put.
		  if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
		  {
			  iNowX = m_ptBasePoint.X;
			  iNowY = m_ptBasePoint.Y;
				System.Console.WriteLine("#3608::2:" + m_ptBasePoint.ToString());
		  }
		  // 新規生成条件

		  // ルーペ欄の実画像がnullならば
		  if (m_LoupeImage == null)
		  {
	      // When checkDrawStatus2 refuses, the method returns before any bitmap or Graphics is
	      // created.
	      if (!checkDrawStatus2())
	      {
		      return; // 終了
	      }

		    // Fresh path: the bitmap takes the rounded destination size.
		    img = new Bitmap((int)Math.Round(rectF.Width), (int)Math.Round(rectF.Height));

				// For 90° rotations the source origin is snapped to whole pixels: clockwise
				// truncates, counter-clockwise rounds.
				if (m_AdjustParam.eRotate == ERotate.E_ROTATE_90CW)
        {
		      //rounding error
		      pullOutImageRectF.X = (int)pullOutImageRectF.X;
		      pullOutImageRectF.Y = (int)pullOutImageRectF.Y;
		    }

		    if (m_AdjustParam.eRotate == ERotate.E_ROTATE_90CCW)
		    {
		      //rounding error
		      pullOutImageRectF.X = (int)Math.Round(pullOutImageRectF.X);
		      pullOutImageRectF.Y = (int)Math.Round(pullOutImageRectF.Y);

		    }
			}
		  else
		  {
			  //ルーペ欄の実画像を使用する場合はそのサイズに合った矩形を再計算する。
			  try
			  {
				  // 以前に取得した座標がある場合
				  if (iLoupeX != -1 && iLoupeY != -1)
				  {
					  // Cached path with a previously stored position: the cut rectangle is
					  // recomputed from how far the cursor moved.
					  img = new Bitmap((int)Math.Round(rectF.Width), (int)Math.Round(rectF.Height));
					  // 現在の座標の取得 - カーソルのいるビューワの座標を、現在の画像での座標に変換。
					  PointF revPoint = changeBasePoint2BeforeRotate(new PointF(iNowX, iNowY));

					  // 以前に取得した座標との差分
					  int iX = (int)revPoint.X - iLoupeX;
					  // The offsets are measured in pre-rotation coordinates against
					  // iLoupeX/iLoupeY. The tmp copies keep the unrotated values because the 90°
					  // cases swap the axes.
					  int iY = (int)revPoint.Y - iLoupeY;
					  int tmp_ix = iX;
					  int tmp_iy = iY;

					  //回転処理
					  switch (m_AdjustParam.eRotate)
					  {
					    // 180°: both offsets are negated and X gets +1. Y gets +1 only when
					    // m_topDiffX is nonzero and a binning size is set. Then the rounded top
					    // offsets are subtracted; iX = 5 with m_topDiffX = 0 becomes -4.
					    case ERotate.E_ROTATE_180:
						  iX = -iX + 1;
				        if (m_topDiffX == 0 || m_ImageBaseSizeBinning == Size.Empty)
				        {
				          iY = -iY;
				        }
				        else
				        {
				          iY = -iY + 1;
				        }
						  iX -= (int)Math.Round(m_topDiffX);
						  iY -= (int)Math.Round(m_topDiffY);
						  break;

					    // 90° clockwise: the new X is the negated Y offset, plus 1 when there is
					    // no top offset or binning size, and the new Y is the old X offset.
					    case ERotate.E_ROTATE_90CW:
				        if (m_topDiffX == 0 || m_ImageBaseSizeBinning == Size.Empty)
				        {
				          iX = -tmp_iy + 1;
				        }
				        else
				        {
				          iX = -tmp_iy;
				        }
						  iY = tmp_ix;
						  iX -= (int)Math.Round(m_topDiffX);
						  iY += (int)Math.Round(m_topDiffY);
						  break;

				      // 90° counter-clockwise: X takes the Y offset and Y takes the negated X
				      // offset plus 1, with the top offsets applied in the opposite signs to the
				      // clockwise case.
				      case ERotate.E_ROTATE_90CCW:
						  iX = tmp_iy;
						  iY = -tmp_ix + 1;
						  iX += (int)Math.Round(m_topDiffX);
						  iY -= (int)Math.Round(m_topDiffY);
						  break;

					    // No rotation: the offsets only gain the rounded top offsets.
					    case ERotate.E_ROTATE_0:
					    default:
						  iX = iX + (int)Math.Round(m_topDiffX);
						  iY = iY + (int)Math.Round(m_topDiffY);
						  break;
					  }

					  // The destination is rounded to whole pixels before it is compared with
					  // m_iLoupeSize below.
					  rectF.Width = (int)(Math.Round(rectF.Width));
					  rectF.Height = (int)Math.Round(rectF.Height);

					  // A destination narrower than the loupe means the cut is clipped at an image
					  // edge. iNowX < rectF.Width picks the left side, anything else the right.
					  // When the aspect-corrected and uncorrected widths match, the cut is pinned
					  // to 0 or to the right image edge; otherwise half the width difference
					  // (iNoAspWidth) shifts it.
					  if (rectF.Width < (int)m_iLoupeSize)
					  {
						  if (iNowX < rectF.Width)
						  {
						    if (m_ImageBaseSizeOnRotateOffAspect.Width == ImageBaseSizeRotate.Width)
						    {
						      pullOutImageRectF.X = 0;
						    }
						    else
						    {
						      int iNoAspWidth = (m_ImageBaseSizeOnRotateOffAspect.Width - ImageBaseSizeRotate.Width) / 2;
						      if (iNoAspWidth < m_LoupeImage.Width / 2)
						      {
						        pullOutImageRectF.X = iNoAspWidth;
						      }
						      else
						      {
						        pullOutImageRectF.X = m_LoupeImage.Width / 2 + iX - (rectF.Width - (int)m_iLoupeSize + rectF.Width) / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f) / 2;
						      }
						    }
						  }
						  else
						  {
						    if (m_ImageBaseSizeOnRotateOffAspect.Width == ImageBaseSizeRotate.Width)
						    {
						      // Right edge: image width minus the visible source width; a
						      // 1000-wide image, an 80-pixel destination and step 200 give X =
						      // 1000 - 40 = 960.
						      pullOutImageRectF.X = m_LoupeImage.Width - rectF.Width / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f);
						    }
						    else
						    {
						      int iNoAspWidth = (m_ImageBaseSizeOnRotateOffAspect.Width - ImageBaseSizeRotate.Width) / 2;
						      if (iNoAspWidth < m_LoupeImage.Width / 2)
						      {
						        // =画像幅-描画領域÷拡大率-非アス比サイズ
						        pullOutImageRectF.X = m_LoupeImage.Width - rectF.Width / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f);
						        pullOutImageRectF.X -= iNoAspWidth;
						      }
						      else
						      {
						        // =画像幅/2=画像幅-描画領域÷拡大率-非アス比サイズ
						        pullOutImageRectF.X = m_LoupeImage.Width / 2 + iX - ((int)m_iLoupeSize - rectF.Width + rectF.Width) / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f) / 2;
						      }
						    }
						  }

					  }
					  else
					  {
						  // Unclipped case: the rectF terms cancel, leaving half the image width
						  // plus the offset minus half the loupe's source span. With image 1000,
						  // iX 10, loupe 200 and step 200: 500 + 10 - 50 = 460.
						  pullOutImageRectF.X = m_LoupeImage.Width / 2 + iX - ((int)m_iLoupeSize - rectF.Width + rectF.Width) / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f) / 2;
					  }

					  // The vertical position follows the same rules as the horizontal one, using
					  // heights, iNowY and iNoAspHeight.
					  if (rectF.Height < (int)m_iLoupeSize)
					  {
						  if (iNowY < rectF.Height)
						  {
						    if (m_ImageBaseSizeOnRotateOffAspect.Height == ImageBaseSizeRotate.Height)
						    {
						      pullOutImageRectF.Y = 0;
						    }
						    else
						    {
						      int iNoAspHeight = (m_ImageBaseSizeOnRotateOffAspect.Height - ImageBaseSizeRotate.Height) / 2;
						      if (iNoAspHeight < m_LoupeImage.Height / 2)
						      {
						        pullOutImageRectF.Y = iNoAspHeight;
						      }
						      else
						      {
						        pullOutImageRectF.Y = m_LoupeImage.Height / 2 + iY - (rectF.Height - (int)m_iLoupeSize + rectF.Height) / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f) / 2;
						      }
						    }
						  }
						  else
						  {
						    if (m_ImageBaseSizeOnRotateOffAspect.Height == ImageBaseSizeRotate.Height)
						    {
						      pullOutImageRectF.Y = m_LoupeImage.Height - rectF.Height / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f);
						    }
						    else
						    {
						      int iNoAspHeight = (m_ImageBaseSizeOnRotateOffAspect.Height - ImageBaseSizeRotate.Height) / 2;
						      if (iNoAspHeight < m_LoupeImage.Height / 2)
						      {
						        // =画像幅-描画領域÷拡大率-非アス比サイズ
						        pullOutImageRectF.Y = m_LoupeImage.Height - rectF.Height / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f);
						        pullOutImageRectF.Y -= iNoAspHeight;
						      }
						      else
						      {
						        // =画像幅/2=画像幅-描画領域÷拡大率-非アス比サイズ
						        pullOutImageRectF.Y = m_LoupeImage.Height / 2 + iY - ((int)m_iLoupeSize - rectF.Height + rectF.Height) / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f) / 2;
						      }
						    }
						  }
					  }
					  else
					  {
						  pullOutImageRectF.Y = m_LoupeImage.Height / 2 + iY - ((int)m_iLoupeSize - rectF.Height + rectF.Height) / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f) / 2;
					  }

					  // The source size is the destination divided by the step and rounded, so 200
					  // destination pixels at step 200 read 100 source pixels.
					  pullOutImageRectF.Width = (int)Math.Round(rectF.Width / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f));
					  pullOutImageRectF.Height = (int)Math.Round(rectF.Height / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f));

				    // ルーペ外にカーソルがある場合 1/1より大きくなってしまった場合
				    // 縮小処理が無視された場合は
				    if ((pullOutImageRectF.X < 0 || pullOutImageRectF.X > m_LoupeImage.Size.Width / 2 + pullOutImageRectF.Width / 2.0f / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f))
				        && rectF.Width == (int)m_iLoupeSize)
					  {
					    // デフォルト矩形に戻る。
					    pullOutImageRectF = getPullOutImageRectF((float)OriginX, (float)OriginY);

					    // ルーペの実画像がnullでない場合
					    if (m_LoupeImage != null)
					    {
					      // その画像を破棄して再描画
					      LanveNorUtility.Log("+Loupe+ Image Dispose", false);
					      // Dropping the cached image here sends the drawing further down in this
					      // same call to the fresh branch, which reads from pictBox.LoupeImage()
					      // with the default rectangle.
					      m_LoupeImage.Dispose();
					      m_LoupeImage = null;
					    }
					  }
				    else if (pullOutImageRectF.Y < 0 || pullOutImageRectF.Y > m_LoupeImage.Size.Height / 2 + pullOutImageRectF.Height / 2.0f / (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f))
				    {
				      // The vertical reset only happens when the destination height equals the
				      // full loupe size.
				      if (rectF.Height == (int)m_iLoupeSize)
				      {
				        pullOutImageRectF = getPullOutImageRectF((float)OriginX, (float)OriginY);

				        // ルーペの実画像がnullでない場合
				        if (m_LoupeImage != null)
				        {
				          // その画像を破棄して再描画
				          LanveNorUtility.Log("+Loupe+ Image Dispose", false);
				          m_LoupeImage.Dispose();
				          m_LoupeImage = null;
				        }
				      }
				    }

				  }
					else
					{
					  // With no stored position, the whole cached image is scaled by the step and
					  // later drawn without a source rectangle.
					  Bitmap 	newbitmap = new Bitmap((int)Math.Round(m_LoupeImage.Width * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f)), (int)Math.Round(m_LoupeImage.Height * (m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f)));
					  img = newbitmap as Bitmap;
					}
			  }
			  catch
			  {
				  // Any exception while computing the cached cut ends the call without drawing
				  // anything.
				  return;
			  }
			}
		  // Nearest-neighbor interpolation makes magnified pixels show as hard blocks.
		  Graphics graph = Graphics.FromImage(img);
		  graph.InterpolationMode = InterpolationMode.NearestNeighbor;

		  // 描画領域を作成
		  RectangleF targetPictAreaF = new RectangleF(0, 0, img.Width, img.Height);

      if (m_LoupeImage == null)
      {
        // An unselected zoom is forced to index 0, and the combo text shows the real scale as a
        // percent with one decimal; a 0.25 ratio shows as twenty-five percent.
        if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex < 0)
        {
          m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
          float imageScale = (float)pictBox.ImageRectangle.Width / ImageBaseSizeRotate.Width;
          m_MultiCtrlRight.ctmCmbZoom.SelectedText = imageScale.ToString("P1") + " ";
        }
        // iZoomIdx indexes m_fDisplayMagnificationStepRw and must not be -1.
        int iZoomIdx = m_MultiCtrlRight.ctmCmbZoom.SelectedIndex;

        //インデックスが-1のままの場合は正しい値をインデックスに入れる
        if (iZoomIdx == -1)
        {
          iZoomIdx = 0;
        }

        // When the display magnification equals the loupe step, nothing is drawn into img; only
        // the cursor square, RGB text and frame appear.
        if (m_fDisplayMagnificationStepRw[iZoomIdx] != ((m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100.0f)))
        {
          // The warning image replaces the live image only when a warning is active, the guide
          // image exists and the picture box is not zoomed.
          if (m_GuideCtl.bWarning == true && (m_GuideCtl.resImage != null) && (pictBox.isZoom == false))
          {
            // 警告画像の描画
            try
            {
              graph.DrawImage(m_GuideCtl.resImage, targetPictAreaF, pullOutImageRectF, GraphicsUnit.Pixel);
            }
            catch
            {
            }
          }
          else
          {
            // 警告画像を見ない場合は
            RectangleF rectF2 = new RectangleF
            {
              X = targetPictAreaF.X,
              Y = targetPictAreaF.Y,
              Width = targetPictAreaF.Width,
              Height = targetPictAreaF.Height
            };
            // The region goes through an intermediate bitmap of the same size. All rectangles are
            // rounded to whole pixels first, so the cut is pixel-aligned.
            Bitmap bmp = new Bitmap((int)Math.Round(rectF2.Size.Width), (int)Math.Round(rectF2.Height));
            Graphics _g = Graphics.FromImage(bmp);
            _g.InterpolationMode = InterpolationMode.NearestNeighbor;
            pullOutImageRectF.Width = (int)Math.Round((float)pullOutImageRectF.Width);
            pullOutImageRectF.Height = (int)Math.Round((float)pullOutImageRectF.Height);
            pullOutImageRectF.X = (int)Math.Round((float)pullOutImageRectF.X);
            pullOutImageRectF.Y = (int)Math.Round((float)pullOutImageRectF.Y);
            rectF.Width = (int)Math.Round((float)rectF.Width);
            rectF.Height = (int)Math.Round((float)rectF.Height);
            rectF.X = (int)Math.Round((float)rectF.X);
            rectF.Y = (int)Math.Round((float)rectF.Y);

            // The region is drawn into bmp, and bmp is then copied one-to-one into img.
            _g.DrawImage(pictBox.LoupeImage(), new Rectangle(Point.Empty, bmp.Size), pullOutImageRectF, GraphicsUnit.Pixel);
            _g.Dispose();
            _g = null;

            graph.DrawImage(bmp, targetPictAreaF);
            bmp.Dispose();
            bmp = null;

          }
        }
      }
      else
		  {
			  // ルーペを作成時か、更新時に描画を行う
			  if (m_GuideCtl.bWarning == true && m_GuideCtl.resImage != null)
			  {
				  // The histogram step runs on a clone, so m_LoupeImage itself is never altered by
				  // createHistSub.
				  FuncHistogram functionHistogram = new FuncHistogram();

				  Image clone = (Image)m_LoupeImage.Clone();
					// ヒストグラムを取って描画を行う
					functionHistogram.createHistSub((Bitmap)clone, m_GuideCtl.iBlueLevel, m_GuideCtl.iRedLevel,
				    m_GuideCtl.iViewColor, m_GuideCtl.bWarning);


				  // With a stored position, the computed source rectangle is cut; without one, the
				  // whole clone is stretched over the bitmap.
				  if (iLoupeX != -1 && iLoupeY != -1)
				  {
					  System.Console.WriteLine("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@" + pullOutImageRectF);
					  graph.DrawImage(clone, targetPictAreaF, pullOutImageRectF, GraphicsUnit.Pixel);
				  }
				  else
				  {
					  graph.DrawImage(clone, targetPictAreaF);
				  }

					clone.Dispose();
					clone = null;
				}
			  else
			  {
				  try
				  {
					  // The same stored-position rule decides between a cut and a whole-image
					  // stretch when no warning is shown.
					  graph.PixelOffsetMode = PixelOffsetMode.Default;
					  if (iLoupeX != -1 && iLoupeY != -1)
					  {
						  //ルーペ画像内欄に描画を行う
						  System.Console.WriteLine("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@" + pullOutImageRectF);
						  graph.DrawImage(m_LoupeImage, targetPictAreaF, pullOutImageRectF, GraphicsUnit.Pixel);
					  }
					  else
					  {
						  //ルーペ画像内欄に描画を行う
						  graph.DrawImage(m_LoupeImage, targetPictAreaF);
					  }
				    graph.PixelOffsetMode = PixelOffsetMode.Default;
				  }
				  catch
				  {
					  return;
				  }
				}
		  }
		  Pen p = null;

		  // ルーペ画像上のカーソルの色を設定
		  int rectX = 0, rectY = 0;


		  // The center square is drawn only while the loupe is unlocked, in a color chosen from
		  // the brightness under the origin.
		  if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE &&
		      m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
		  {
			  p = new Pen(centerSquareColor((float)OriginX, (float)OriginY), 1);

			  //中心カーソルの位置
			  if (0 == pullOutImageRectF.X)
			  {
				  // When the cut is pinned at the left edge or clipped there, the square shifts
				  // with the shortened loupe. rectF 150 and loupe 200 give 150 - 100 - 3.5 = 46.5,
				  // which rounds to 46.
				  rectX = (int)Math.Round((double)(rectF.Width - (int)m_iLoupeSize / 2f - 3.5f));
			  }
			  else if (rectF.Width < (int)m_iLoupeSize && iNowX < rectF.Width)
			  {
				  rectX = (int)Math.Round((double)(rectF.Width - (int)m_iLoupeSize / 2f - 3.5f));
			  }
			  else
			  {
				  // Unclipped, the square sits near the loupe center: 200 / 2 - 3.5 = 96.5,
				  // rounded to 96.
				  rectX = (int)Math.Round((double)((int)m_iLoupeSize / 2f - 3.5f));
			  }

			  if (0 == pullOutImageRectF.Y)
			  {
				  rectY = (int)Math.Round((double)(rectF.Height - (int)m_iLoupeSize / 2f - 3.5f));
			  }
			  else if (rectF.Height < (int)m_iLoupeSize && iNowY < rectF.Height)
			  {
				  rectY = (int)Math.Round((double)(rectF.Height - (int)m_iLoupeSize / 2f - 3.5f));
			  }
			  else
			  {
				  rectY = (int)Math.Round((double)((int)m_iLoupeSize / 2f - 3.5f));
			  }

			  // The 7x7 outline surrounds the pixel under the cursor.
			  graph.DrawRectangle(p, rectX, rectY, 7, 7);
		  }

		  //ロック状態で描画色を変更する
		  if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE || m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
		  {
			  // The frame pen is blue while locked and black otherwise.
			  p = new Pen(Color.Blue, 1);
		  }
		  else
		  {
			  p = new Pen(Color.Black, 1);
		  }

		  // The RGB text position is taken from the loupe square in client coordinates, with the
		  // cursor-square offsets subtracted from the origin.
		  PointF drawRgbPoint = getLoupeRgbPoint(new Rectangle((int)Math.Round(OriginX - rectX), (int)Math.Round(OriginY - rectY), img.Width, img.Height));
		  drawRgbForLoupe(graph, drawRgbPoint);

		  //枠の描画
		  graph.DrawRectangle(p, rectF.X, rectF.Y, img.Width - 1, img.Height - 1);

		  //コンテンツ本体のバッファの削除
		  graph.Dispose();

		  //ペンのバッファの解除
		  p.Dispose();

		  //画像エリアに画像を描画する際の、描画位置の設定
		  if (0 == pullOutImageRectF.X)
		  {
			  // When the loupe is clipped at the left, img is shifted by the missing width so its
			  // far edge stays on the loupe square. Loupe 200 and rectF 150 give a 50-pixel shift.
			  rectX = (int)Math.Round((double)((int)m_iLoupeSize - rectF.Width));
		  }
		  else if (rectF.Width < (int)m_iLoupeSize && iNowX < rectF.Width)
		  {
			  rectX = (int)Math.Round((double)((int)m_iLoupeSize - rectF.Width));
		  }
		  else
		  {
			  rectX = 0;
		  }

		  if (0 == pullOutImageRectF.Y)
		  {
			  rectY = (int)Math.Round((double)((int)m_iLoupeSize - rectF.Height));
		  }
		  else if (rectF.Height < (int)m_iLoupeSize && iNowY < rectF.Height)
		  {
			  rectY = (int)Math.Round((double)((int)m_iLoupeSize - rectF.Height));
		  }
		  else
		  {
			  rectY = 0;
		  }
		  // m_rectPictLoupe is the loupe square centered on the origin, moved by the clip offsets
		  // and sized to img; the image is drawn into exactly this rectangle.
		  m_rectPictLoupe = new Rectangle((int)Math.Round(OriginX - (int)m_iLoupeSize / 2) + rectX, (int)Math.Round(OriginY - (int)m_iLoupeSize / 2) + rectY, img.Width, img.Height);

		  System.Console.WriteLine("m_rectPictLoupe(" + OriginX + "):" + m_rectPictLoupe + ":rectX:" + rectX);
      e.DrawImage(img, m_rectPictLoupe);

			//ルーペ画像を破棄
			img.Dispose();
		  // img is disposed on every path that reaches here; the null assignment only touches the
		  // local variable.
		  if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
		  {
			  img = null;
		  }
		  return;
    }

    /// <summary>
    /// 初期化時ルーペ
    /// </summary>
    /// <param name="g"></param>
    private void invalidLoupeImage(Graphics g)
    {
      // Draws a placeholder loupe: a 7x7 square whose corner is 4 pixels left of and above the
      // origin (Math.Round(3.5) rounds to even, giving 4), and the empty loupe frame centered on
      // the origin.
      g.InterpolationMode = InterpolationMode.NearestNeighbor;
      Pen p = null;

      int iPosx = 0;
      int iPosy = 0;

      //線描画
      p = new Pen(Color.Black, 1);
      iPosx = (int)OriginX - (int)Math.Round(3.5);
      iPosy = (int)OriginY - (int)Math.Round(3.5);
      g.DrawRectangle(p, iPosx, iPosy, 7, 7);

      p = new Pen(Color.Black, 1);

      //全体ワク描画
      g.DrawRectangle(p, (int)OriginX - (int)m_iLoupeSize / 2, (int)OriginY - (int)m_iLoupeSize / 2, (int)m_iLoupeSize, (int)m_iLoupeSize);

      p.Dispose();
    }

    /// <summary>
    /// ビューワのマウスポインタコード中心フォーカスの色
    /// </summary>
    /// <param name="iX"></param>
    /// <param name="iY"></param>
    /// <returns>Color</returns>
		/// <remarks>マウスがある位置の明るさに応じた色</remarks>
    private Color centerSquareColor(float iX, float iY)
    {
      // Maps the client point into image pixels and clamps only the right and bottom overflow to
      // the last pixel before reading the bitmap.
      PointF pointCurrentPicutureF = getCurrentPositionInPict(iX, iY);
      Point pointCurrentPicture = new Point((int)pointCurrentPicutureF.X, (int)pointCurrentPicutureF.Y);

      if (pictBox.Image.Width <= pointCurrentPicture.X) pointCurrentPicture.X = pictBox.Image.Width - 1;
      if (pictBox.Image.Height <= pointCurrentPicture.Y) pointCurrentPicture.Y = pictBox.Image.Height - 1;

      Color color = ((Bitmap)pictBox.Image).GetPixel(pointCurrentPicture.X, pointCurrentPicture.Y);

      //明るい場合は黒描画
      if ((int)(Math.Round(((float)color.R + (float)color.G + (float)color.B) / 3)) > 127)

      {
        return Color.Black;
      }
      return Color.WhiteSmoke;
    }

    /// <summary>
    /// 与えられたX:Y座標に該当するピクチャーボックスの領域内にあるかどうかチェックする（切り出し矩形）
    /// </summary>
    /// <param name="dX"></param>
    /// <param name="dY"></param>
    /// <returns>bool</returns>
    private bool checkPictBoxArea(double dX, double dY)
    {
      // The bounds are inclusive after rounding: a view rectangle at X 10 with width 100 accepts
      // 10 through 110.
      Rectangle targetPictAreaF = pictBox.ViewRectangle;
      if (targetPictAreaF.X > (int)Math.Round(dX))
      {
        return false;
      }
      if (targetPictAreaF.X + targetPictAreaF.Width < (int)Math.Round(dX))
      {
        return false;
      }
      if (targetPictAreaF.Y > (int)Math.Round(dY))
      {
          return false;
      }
      if (targetPictAreaF.Y + targetPictAreaF.Height < (int)Math.Round(dY))
      {
          return false;
      }
      return true;
    }

    /// <summary>
    /// インジケータ用矩形を取得する
    /// ピクチャーボックスの境界箇所の行内欄の座標変更を行う
    /// </summary>
    /// <param name="cutRectF"></param>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    /// <returns>インジケータ用矩形</returns>
    private RectangleF getLoupeOutLineRect(RectangleF cutRectF, float fX, float fY)
    {
      // Starts from the full loupe square. fdiv converts source pixels into loupe pixels; a 200
      // loupe over a 50-pixel cut gives 4.
      RectangleF _rect = new RectangleF(0, 0, (int)m_iLoupeSize, (int)m_iLoupeSize);
      float width = 0;
      float fdiv = (int)m_iLoupeSize / cutRectF.Width;
      //カーソルがピクチャーボックスの欄外に出た時の対処
      PointF currentPictF = getCurrentPositionInPict(fX, fY);
      // Past the left edge the outline starts later. Cursor at image X 10 with a 50-wide cut gives
      // -15, so X moves 60 loupe pixels.
      if ((width = currentPictF.X - cutRectF.Width / 2) < 0)
      {
        _rect.X += Math.Abs(width) * fdiv;
      }

      // Past the right edge of the view rectangle the outline is shortened by the overshoot times
      // fdiv; the top and bottom edges follow the same pattern.
      if ((width = currentPictF.X + cutRectF.Width / 2 - pictBox.ViewRectangle.Width) > 0)
      {
        _rect.Width -= Math.Abs(width) * fdiv;
      }

      if ((width = currentPictF.Y - cutRectF.Height / 2) < 0)
      {
        _rect.Y += Math.Abs(width) * fdiv;
      }

      if ((width = currentPictF.Y + cutRectF.Height / 2 - pictBox.ViewRectangle.Height) > 0)
      {
        _rect.Height -= Math.Abs(width) * fdiv;
      }

      return _rect;
    }

    // 修正[NO.9]20070925
    /// <summary>
    /// 拡縮の挙動に従った、表示している画像の現在の座標値を取得
    /// </summary>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    /// <returns>現在の座標値</returns>
    private PointF getCurrentPositionInPict(float fX, float fY) //第1引数と第2引数は、クライアントエリアでの座標
    {
      //初期化
      PointF currentPictF = PointF.Empty;
      double d1 = (double)ImageBaseSizeRotate.Width / pictBox.ImageSize.Width;
      float fdiv = (float)pictBox.Width / pictBox.ImageBaseSize.Width;
      float fdiv2 = (float)pictBox.Height / pictBox.ImageBaseSize.Height;
      float fdiv3 = fdiv < fdiv2 ? fdiv : fdiv2;
	    // These three branches match createLoupeImage's sizing: a zoom index above 4 divides by
	    // the display magnification, an enlarged auto-fit divides by fdiv3, and otherwise only the
	    // image offset is subtracted. At magnification 2 with fX 300 and ImageRectangle.X 100: 150
	    // - 50 = 100.
	    if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > 4)
	    {
		    currentPictF = new PointF((fX / m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex] - pictBox.ImageRectangle.X / m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex]),
			    (fY / m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex] - pictBox.ImageRectangle.Y / m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex]));
	    }
	    else if (fdiv3 > 1 && m_MultiCtrlRight.ctmCmbZoom.SelectedIndex == -1)
	    {
		    currentPictF = new PointF((fX / fdiv3 - pictBox.ImageRectangle.X / fdiv3),
			    (fY / fdiv3 - pictBox.ImageRectangle.Y / fdiv3));
	    }
	    else
	    {
		    currentPictF = new PointF((float)(fX - pictBox.ImageRectangle.X),
			    (float)(fY - pictBox.ImageRectangle.Y));
	    }

	    // Only upper overflow is clamped, to the last pixel of m_ImageBase; if reading m_ImageBase
	    // throws, the point is returned unclamped.
	    try
	    {
		    if (currentPictF.X >= m_ImageBase.Width)
		    {
			    currentPictF.X = m_ImageBase.Width - 1;
		    }
		    if (currentPictF.Y >= m_ImageBase.Height)
		    {
			    currentPictF.Y = m_ImageBase.Height - 1;
		    }

	    }
	    catch //何か不具合が生じた時
	    {
		    return currentPictF;
	    }
			return currentPictF;
    }

    /// <summary>
    /// 現在の座標の色を取得
    /// </summary>
    /// <returns>色</returns>
    private Color getColorCurrentPoint(double dX, double dY)
    {
      // The color is averaged over a LoupeSamplingRect square around the mapped point rather than
      // read from a single pixel.
      PointF current = getCurrentPositionInPict((float)dX, (float)dY);

			//周りのサンプリング範囲の色の平均を得る
			return getRgbAverage(getAverageCollectArea4SamplingRect(current));
    }

    /// <summary>
    /// 取得エリアを作成戻り値は矩形の座標
    /// </summary>
    /// <param name="cutPointCenterF"></param>
    /// <returns>取得エリア</returns>
    private Rectangle getAverageCollectArea(PointF cutPointCenterF)
    {
      // Builds a 5x5 box around the center. Near the left or top it snaps to 0; within 5 of the
      // right or bottom edge it is pulled back to size - 5. Center (10.4, 20.6) gives (8, 19).
      Rectangle _rect = new Rectangle((int)Math.Round(cutPointCenterF.X - 2), (int)Math.Round(cutPointCenterF.Y - 2), 5, 5);

      if (_rect.X < 5)
      {
        _rect.X = 0;
      }
      else if (pictBox.ImageSize.Width - _rect.X < 5)
      {
        _rect.X = pictBox.ImageSize.Width - 5;
      }

      if (_rect.Y < 5)
      {
        _rect.Y = 0;
      }
      else if (pictBox.ImageSize.Height - _rect.Y < 5)
      {
        _rect.Y = pictBox.ImageSize.Height - 5;
      }
      return _rect;
    }

		/// <summary>
		/// 取得エリアを作成戻り値は矩形の座標
		/// </summary>
		private Rectangle getAverageCollectArea4SamplingRect(PointF cutPointCenterF)
		{
			// half is the floor of the sampling size halved, so a size of 7 starts the box 3
			// pixels before the center.
			int half = (int)Math.Truncate((double)(LoupeSamplingRect) / 2);
			Rectangle _rect = new Rectangle((int)Math.Round(cutPointCenterF.X-half), (int)Math.Round(cutPointCenterF.Y-half), LoupeSamplingRect, LoupeSamplingRect);


			// The snap threshold is the box size itself, so with size 7 a box starting at X 5
			// moves to 0.
			if (_rect.X < LoupeSamplingRect)
			{
				_rect.X = 0;
			}
			else if (pictBox.ImageSize.Width - _rect.X < LoupeSamplingRect)
			{
				_rect.X = pictBox.ImageSize.Width - LoupeSamplingRect;
			}

			if (_rect.Y < LoupeSamplingRect)
			{
				_rect.Y = 0;
			}
			else if (pictBox.ImageSize.Height - _rect.Y < LoupeSamplingRect)
			{
				_rect.Y = pictBox.ImageSize.Height - LoupeSamplingRect;
			}
			return _rect;
		}


		/// <summary>
		/// 平均の色を算出する
		/// </summary>
		/// <param name="averageRect"></param>
		/// <returns>平均の色算出結果</returns>
		private Color getRgbAverage(Rectangle averageRect)
    {
      int sumR = 0;
      int sumG = 0;
      int sumB = 0;

      try
      {
        // Every cell of averageRect is visited, and each cell still counts in the divisor even
        // when it adds nothing.
        for (int i = 0; i < averageRect.Width; i++)
        {
          for (int j = 0; j < averageRect.Height; j++)
          {

            // Whether the zoomed-image color is used is decided from the rectangle's origin pixel
            // alone. Otherwise m_ImageBase is read, but only for cells inside its bounds.
            if (pictBox.zoomImageColor(averageRect.X, averageRect.Y) != Color.Empty)
            {
              Color color = pictBox.zoomImageColor(averageRect.X + i, averageRect.Y + j);
              sumR = sumR + color.R;
              sumG = sumG + color.G;
              sumB = sumB + color.B;
            }
            else if (m_ImageBase.Width > averageRect.X + i && m_ImageBase.Height > averageRect.Y + j)
            {
              Color color = ((Bitmap)m_ImageBase).GetPixel(averageRect.X + i, averageRect.Y + j);
              sumR += color.R;
              sumG += color.G;
              sumB += color.B;
            }
            }
        }
      }
      catch (Exception)
      {
        // Any exception during sampling zeroes all sums, so the result is black.
        sumR = 0;
        sumG = 0;
        sumB = 0;
      }
      // Integer division truncates each channel average.
      sumR /= averageRect.Width * averageRect.Height;
      sumG /= averageRect.Width * averageRect.Height;
      sumB /= averageRect.Width * averageRect.Height;
      return Color.FromArgb(sumR, sumG, sumB);
    }

    /// <summary>
    /// RGB描画用座標を返す
    /// c.f. (CallStack) ReviewWindow.drawRgbForLoupe => ReviewWindow.getLoupeRgbPoint
    /// </summary>
    /// <param name="rectLoupeLine"></param>
    /// <returns></returns>
    private PointF getLoupeRgbPoint(RectangleF rectLoupeLine)
    {
      // The RGB text box is a fixed 80x18 placed at the loupe's bottom-right with a 1-pixel gap; a
      // 200 loupe gives (120, 181).
      Size sizeString = new Size(80, 18);
      int iSpace = 1;
      PointF drawPoint = new PointF(rectLoupeLine.Width - sizeString.Width, rectLoupeLine.Height - sizeString.Height - iSpace);
      //カーソルがピクチャーボックスの欄外に出た時の対処
      if (rectLoupeLine.X < pictBox.ImageRectangle.X)
      {
        drawPoint.X = rectLoupeLine.Width - sizeString.Width;
      }
      // When the loupe overruns the image rectangle's width or height, the text moves to the left
      // or top edge at 1 pixel; a left or top overrun keeps the default spot.
      if (rectLoupeLine.X + rectLoupeLine.Width > pictBox.ImageRectangle.Width)
      {
        drawPoint.X = iSpace;
      }
      if (rectLoupeLine.Y < pictBox.ImageRectangle.Y)
      {
        drawPoint.Y = rectLoupeLine.Height - sizeString.Height - iSpace;
      }
      if (rectLoupeLine.Y + rectLoupeLine.Height > pictBox.ImageRectangle.Height)
      {
        drawPoint.Y = iSpace;
      }
      return drawPoint;
    }

    /// <summary>
    /// ルーペ画像にRGB値を書き加える
    /// </summary>
    /// <param name="g"></param>
    /// <param name="drawPoint"></param>
    private void drawRgbForLoupe(Graphics g, PointF drawPoint)
    {
      // Each channel is printed as three digits. A black copy goes one pixel down-right, then the
      // colored copy on top. The next channel starts after the measured width pulled back by fIn,
      // reading m_colorCurrentPoint.
      float fIn = -3;
      //黒色背景作成開始
      g.DrawString(m_colorCurrentPoint.R.ToString("000"), m_fontRgb, Brushes.Black, drawPoint.X + 1, drawPoint.Y + 1);
      g.DrawString(m_colorCurrentPoint.R.ToString("000"), m_fontRgb, Brushes.Red, drawPoint);
      drawPoint.X = drawPoint.X + g.MeasureString(m_colorCurrentPoint.R.ToString("000"), m_fontRgb).Width;
      drawPoint.X = drawPoint.X + fIn;
      g.DrawString(m_colorCurrentPoint.G.ToString("000"), m_fontRgb, Brushes.Black, drawPoint.X + 1, drawPoint.Y + 1);
      g.DrawString(m_colorCurrentPoint.G.ToString("000"), m_fontRgb, Brushes.Green, drawPoint);
      drawPoint.X = drawPoint.X + g.MeasureString(m_colorCurrentPoint.G.ToString("000"), m_fontRgb).Width;
      drawPoint.X = drawPoint.X + fIn;
      g.DrawString(m_colorCurrentPoint.B.ToString("000"), m_fontRgb, Brushes.Black, drawPoint.X + 1, drawPoint.Y + 1);
      g.DrawString(m_colorCurrentPoint.B.ToString("000"), m_fontRgb, Brushes.Blue, drawPoint);
    }
	}
}
