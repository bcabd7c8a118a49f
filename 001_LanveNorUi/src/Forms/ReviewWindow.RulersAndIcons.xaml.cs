/*
 * Draws the two rulers beside the review image and handles taps on the picture. Each ruler paint
 * handler draws plain frame lines until the window state reaches E_MAIN_STAT_CONVERT. After that
 * it builds a cached bitmap of ticks and numbers in two steps: SkiaSharp draws the background,
 * frame and ticks, then a UIKit image context adds the labels. It then draws the cached bitmap and
 * a red cursor line at m_RulerPoint. getScaleValue picks the label step shared by both rulers,
 * UpdateCharIconFrames resizes the toolbar area for the icon size, and HandlePictureClicked sends
 * a tap to the picker or to the loupe lock states.
 */
using System;
using System.Runtime.InteropServices;
using Foundation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using UIKit;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
		/// <summary>
		/// Plain accessor over m_eRulerMode; E_RULER_NONE makes both paint handlers return at once
		/// without drawing.
		/// </summary>
		public ERulerMode eRulerMode
		{
			get { return m_eRulerMode; }
			set { m_eRulerMode = value; }
		}
		
		private void pnlRulerUpper_Paint( System.Object sender, PaintEventArgs e )
		{
			if( eRulerMode == ERulerMode.E_RULER_NONE )
			{
				return;
			}
			// Before conversion there is no image to measure, so only the empty frame lines are
			// stroked, with no ticks or labels.
			if( m_eRevWindowSts < ERevWindowState.E_MAIN_STAT_CONVERT )
			{
				e.Graphics.StrokeColor = Colors.Gray;
				e.Graphics.DrawLine( (Single)pnlRulerLeft.MaximumWidthRequest - 1, 0, ( Single )pnlRulerLeft.MaximumWidthRequest - 1, ( Single )pnlRulerUpper.Height );
				e.Graphics.DrawLine( 0, 19, ( Single )pnlRulerUpper.Width, 19 );
				e.Graphics.DrawLine( ( Single )pnlRulerLeft.MaximumWidthRequest, 14, ( Single )pnlRulerUpper.Width, 14 );
			}
			else
			{
				// ｲﾒｰｼﾞの位置
				var	calX	= ( Int32 )( pictureBox.imageView.Frame.X - pictureBox.EnclosingScrollView.ScrollX );
				
				// 拡大率が有効のとき
				if( pictureBox.Magnification != 0 )
				{
					// The ruler bitmap is rebuilt only when the magnification, the image's
					// horizontal screen offset or the paint width changed since the last build;
					// otherwise the cached m_ImageRulerUpper is drawn again as it is.
					if( m_fOldMagnificationUpper != pictureBox.Magnification || m_iOldCalX != calX || m_dOldWidth != e.Rect.Width )
					{
						if( m_ImageRulerUpper != null )
						{
							m_ImageRulerUpper.Dispose();
							m_ImageRulerUpper = null;
						}
						var bitmap = new SkiaSharp.SKBitmap( ( Int32 )pnlRulerUpper.Width, ( Int32 )pnlRulerUpper.Height );
						var scaleValue = getScaleValue();
						using( var canvas = new SkiaSharp.SKCanvas( bitmap ) )
						{
							var backColor = new SkiaSharp.SKPaint() { Color = SkiaSharp.SKColors.Black };
							canvas.DrawRect( 0, 0, ( Single )pnlRulerUpper.Width, ( Single )pnlRulerUpper.Height, backColor );
							var lineGrayColor = new SkiaSharp.SKPaint() { Color = SkiaSharp.SKColors.Gray };
							canvas.DrawLine( ( Single )pnlRulerLeft.MaximumWidthRequest - 1, 0, ( Single )pnlRulerLeft.MaximumWidthRequest - 1, ( Single )pnlRulerUpper.Height, lineGrayColor );
							canvas.DrawLine( 0, 19, ( Single )pnlRulerUpper.Width, 19, lineGrayColor );
							canvas.DrawLine( ( Single )pnlRulerLeft.MaximumWidthRequest, 14, ( Single )pnlRulerUpper.Width, 14, lineGrayColor );

							// 1刻みごとに線を引く
							var paint = new SkiaSharp.SKPaint() { Color = SkiaSharp.SKColors.Gray, Typeface = SkiaSharp.SKTypeface.Default, TextSize = ( Single )m_RulerFont.Size, IsAntialias = true };
							// Ticks start at the image's left edge on screen, shifted right by the
							// left ruler's width, so position 0 of the ruler lines up with image
							// column 0.
							var x = calX + ( Int32 )pnlRulerLeft.MaximumWidthRequest;
							while( true )
							{
								// Ticks left of -50 are skipped but still stepped through, so the
								// label count stays aligned with the image once the ticks come on
								// screen.
								if( x >= -50 )
								{
									canvas.DrawLine( ( Single )x, 1f, ( Single )x, 14f, lineGrayColor );
									var font = new SkiaSharp.SKFont( SkiaSharp.SKTypeface.FromFamilyName( "Lucida Grande" ), 10, 1f, 0f); 
									paint.Typeface = font.Typeface;
									paint.TextSize = font.Size;
								
									// Four minor ticks split each major step into fifths. For
									// example, at magnification 0.5 the scale value is 200, the
									// major step is round(200 * 0.5) = 100 px, and minor ticks
									// fall every 40 image units, i.e. 20 px.
									for( var tempX = scaleValue / 5; tempX < scaleValue; tempX += scaleValue / 5 )
									{
										var _changeX = x + ( Int32 )( Math.Round( ( Single )( tempX * pictureBox.Magnification ) ) );
										canvas.DrawLine( ( Single )_changeX, 9f, ( Single )_changeX, 14f, lineGrayColor );
									}
									// The loop ends only after a major tick has been drawn past
									// the right edge, so the last partial interval still gets its
									// minor ticks.
									if( x > pnlRulerUpper.Width ) break;
								}
								x += ( Int32 )( Math.Round( ( Single )( scaleValue * pictureBox.Magnification ) ) );
							}
						}
						// Second pass: the Skia bitmap is turned into a UIImage and painted into a
						// UIKit image context, and the number labels are drawn on top with
						// NSAttributedString.
						m_ImageRulerUpper = bitmap.BitmapToUIImage();
						UIKit.UIGraphics.BeginImageContext( ( CoreGraphics.CGSize )m_ImageRulerUpper.Size );
						m_ImageRulerUpper.Draw( CoreGraphics.CGPoint.Empty );
						var font2 = UIKit.UIFont.FromName( m_RulerFont.Family, ( NFloat )( Single )m_RulerFont.Size );
						var x2 = calX + ( Int32 )pnlRulerLeft.MaximumWidthRequest;
						var label = 0;
						while( true )
						{
							if( x2 >= -50 )
							{
								new global::Foundation.NSAttributedString( label.ToString(), font2, UIKit.UIColor.Gray, null, UIKit.UIColor.Gray, null ).DrawString( new CoreGraphics.CGPoint( x2, 0 ) );
								if( x2 > pnlRulerUpper.Width ) break;
							}
							x2 += ( Int32 )( Math.Round( ( Single )( scaleValue * pictureBox.Magnification ) ) );
							// The label advances in image units (scaleValue) while x2 advances in
							// screen pixels (scaleValue times magnification), so each label names
							// the image coordinate under its tick.
							label += scaleValue;
						}
						// The composed image with labels replaces the Skia-only image in
						// m_ImageRulerUpper. The three cached keys are stored only after that, so
						// the next paint can reuse it.
						m_ImageRulerUpper = UIKit.UIGraphics.GetImageFromCurrentImageContext();
						UIKit.UIGraphics.EndImageContext();
						m_fOldMagnificationUpper = pictureBox.Magnification;
						m_iOldCalX = calX;
						m_dOldWidth = e.Rect.Width;
					}
				}
				// 上のルーラーの枠を再描画
				if( m_ImageRulerUpper != null )
				{
					var g = e.Graphics;
					g.Antialias = true;
					g.DrawImage(new Microsoft.Maui.Graphics.Platform.PlatformImage(m_ImageRulerUpper), 0, 0, (Single)m_ImageRulerUpper.Size.Width, (Single)m_ImageRulerUpper.Size.Height);
					
					// カーソルの線を描写
					var _rulerPt = m_RulerPoint;
					e.Graphics.StrokeColor = Colors.Red;
					var _lineX = ( Single )0;
					// At magnification 1 or below, m_RulerPoint.X is used unscaled; above 1 it is
					// multiplied by the magnification. In both cases the result is shifted by the
					// scroll offset, the left ruler width and the image frame's X.
					if( pictureBox.Magnification <= 1 )
					{
						_lineX = ( Single )( _rulerPt.X - pictureBox.EnclosingScrollView.ScrollX + pnlRulerLeft.MaximumWidthRequest + pictureBox.imageView.Frame.X );
					}
					else
					{
						_lineX = ( Single )( _rulerPt.X * pictureBox.Magnification - pictureBox.EnclosingScrollView.ScrollX + pnlRulerLeft.MaximumWidthRequest + pictureBox.imageView.Frame.X );
					}
					g.DrawLine( _lineX, 0, _lineX, 19 );

					// The 19x19 top-left corner is filled black after the cursor line, so any part
					// of the cursor that falls in that corner square is covered.
					e.Graphics.FillColor = Colors.Black;
					g.FillRectangle(0, 0, 19, 19);
				}
			}
		}
		
		private void pnlRulerLeft_Paint( System.Object sender, PaintEventArgs e )
		{
			if( eRulerMode == ERulerMode.E_RULER_NONE )
			{
				return;
			}
			if( m_eRevWindowSts < ERevWindowState.E_MAIN_STAT_CONVERT )
			{
				e.Graphics.StrokeColor = Colors.Gray;
				e.Graphics.DrawLine( 19, 0, 19, ( Single )pnlRulerLeft.Height );
				e.Graphics.DrawLine( 14, 0, 14, ( Single )pnlRulerLeft.Height );
			}
			else
			{
				// ｲﾒｰｼﾞの位置
				var calY = ( Int32 )( pictureBox.imageView.Y - pictureBox.EnclosingScrollView.ScrollY );

				// 拡大率が有効のとき
				if( pictureBox.Magnification != 0 )
				{
					// The left ruler uses the same caching rule as the upper one, keyed on
					// magnification, the image's vertical offset and the paint height.
					if( m_fOldMagnificationLeft != pictureBox.Magnification || m_iOldCalY != calY || m_dOldHeight != e.Rect.Height)
					{
						if( m_ImageRulerLeft != null )
						{
							m_ImageRulerLeft.Dispose();
							m_ImageRulerLeft = null;
						}
						var bitmap = new SkiaSharp.SKBitmap( ( Int32 )pnlRulerLeft.Width, ( Int32 )pnlRulerLeft.Height );
						var canvas = new SkiaSharp.SKCanvas( bitmap );
						var backColor = new SkiaSharp.SKPaint() { Color = SkiaSharp.SKColors.Black };
						canvas.DrawRect( 0, 0, ( Single )pnlRulerLeft.Width, ( Single )pnlRulerLeft.Height, backColor );
						var lineGrayColor = new SkiaSharp.SKPaint() { Color = SkiaSharp.SKColors.Gray };
						
						// 左ルーラーの枠描画
						canvas.DrawLine( 19, 0, 19, ( Single )pnlRulerLeft.Height, lineGrayColor );
						canvas.DrawLine( 14, 0, 14, ( Single )pnlRulerLeft.Height, lineGrayColor );

						// 1刻みごとに線を引く
						var scaleValue = getScaleValue();
						var paint = new SkiaSharp.SKPaint() { Color = SkiaSharp.SKColors.Gray, Typeface = SkiaSharp.SKTypeface.Default, TextSize = ( Single )m_RulerFont.Size, IsAntialias = true };
						// Ticks start one pixel above the image's top edge on screen; unlike the
						// upper ruler, no panel offset is added.
						var y = calY - 1;
						var label = 0;
						while( true )
						{
							if( y >= -50 )
							{
								canvas.DrawLine( 1, ( Single )y, 14, ( Single )y, lineGrayColor );
								var bmp = new SkiaSharp.SKBitmap( 26, 9 );
								var canvasChar = new SkiaSharp.SKCanvas( bmp );
								canvasChar.DrawRect( 0, 0, ( Single )bmp.Width, ( Single )bmp.Height, backColor );
								canvasChar.DrawText( label.ToString(), 0f, 0f, paint );
								canvasChar.RotateDegrees( 90f, 13f, 4.5f );
								canvasChar.Dispose();
								bmp.Dispose();
								for( var tempY = scaleValue / 5; tempY < scaleValue; tempY += scaleValue / 5 )
								{
									var _changeY = y + ( Int32 )( Math.Round( ( Single )( tempY * pictureBox.Magnification ) ) );
									canvas.DrawLine( 9, ( Single )_changeY, 14, ( Single )_changeY, lineGrayColor );
								}
								if( y > pnlRulerLeft.Height ) break;
							}
							y += ( Int32 )( Math.Round( ( Single )( scaleValue * pictureBox.Magnification ) ) );
							label += scaleValue;
						}
						m_ImageRulerLeft = bitmap.BitmapToUIImage();
						UIKit.UIGraphics.BeginImageContext( ( CoreGraphics.CGSize )m_ImageRulerLeft.Size );
						m_ImageRulerLeft.Draw( CoreGraphics.CGPoint.Empty );
						var context = UIKit.UIGraphics.GetCurrentContext();
						// Rotating the context by a quarter turn makes the point (y2 + 1, -10)
						// land at (10, y2 + 1) in the image. Each label therefore runs downward
						// from its tick, 10 px from the left edge.
						context.RotateCTM( ( NFloat )( MathF.PI / 2 ) );
						var font2 = UIKit.UIFont.FromName( m_RulerFont.Family, ( NFloat )( Single )m_RulerFont.Size );
						var y2 = calY - 1;
						var label2 = 0;
						while( true )
						{
							if( y2 >= -50 )
							{
								new global::Foundation.NSAttributedString( label2.ToString(), font2, UIKit.UIColor.Gray, null, UIKit.UIColor.Gray, null ).DrawString( new CoreGraphics.CGPoint( y2 + 1, -10 ) );
								if( y2 > pnlRulerLeft.Height ) break;
							}
							y2 += ( Int32 )( Math.Round( ( Single )( scaleValue * pictureBox.Magnification ) ) );
							label2 += scaleValue;
						}
						// The labelled image replaces the Skia-only one, and the Skia canvas is
						// released only after both passes are done.
						m_ImageRulerLeft = UIKit.UIGraphics.GetImageFromCurrentImageContext();
						UIKit.UIGraphics.EndImageContext();
						canvas.Dispose();
						m_fOldMagnificationLeft = pictureBox.Magnification;
						m_iOldCalY = calY;
						m_dOldHeight = e.Rect.Height;
					}
				}
				// 左のルーラーの枠を再描画
				if( m_ImageRulerLeft != null )
				{
					var g = e.Graphics;
					g.Antialias = true;
					g.DrawImage(new Microsoft.Maui.Graphics.Platform.PlatformImage(m_ImageRulerLeft), 0, 0, (Single)m_ImageRulerLeft.Size.Width, (Single)m_ImageRulerLeft.Size.Height);
					
					// カーソルの線を描写
					var _rulerPt = m_RulerPoint;
					e.Graphics.StrokeColor = Colors.Red;
					var _lineY = ( Single )0;
					// Same scaling rule as the upper cursor: the Y of m_RulerPoint is multiplied
					// by magnification only above 1, then shifted by scroll offset and image frame
					// Y.
					if( pictureBox.Magnification <= 1 )
					{
						_lineY = ( Single )( _rulerPt.Y - pictureBox.EnclosingScrollView.ScrollY + pictureBox.imageView.Frame.Y );
					}
					else
					{
						_lineY = ( Single )( _rulerPt.Y * pictureBox.Magnification - pictureBox.EnclosingScrollView.ScrollY + pictureBox.imageView.Frame.Y );
					}
					g.DrawLine( 0, _lineY, 19, _lineY );
				}
			}
		}
		
		/// <summary>
		/// Returns the ruler step in image units, larger when zoomed out so that labels stay apart
		/// on screen. Magnification 1 to below 2 gives 100, 2 or more gives 50, and 0.25 to below 1
		/// gives 200. The band from 1/12 to below 0.25 uses DNG_FRAME_FIX_PREVIEW_HEIGHT, and
		/// anything below 1/12 keeps the default 800.
		/// </summary>
		private Int32 getScaleValue()
		{
			var scaleValue = 800;
			if( 0.083333333333333329 <= pictureBox.Magnification && pictureBox.Magnification < 0.25 )
			{
				scaleValue = DNG_FRAME_FIX_PREVIEW_HEIGHT;// * 1/12
			}
			else if( 0.25 <= pictureBox.Magnification && pictureBox.Magnification < 1 )
			{
				scaleValue = 200;// * 1/4
			}
			else if( 1 <= pictureBox.Magnification && pictureBox.Magnification < 2 )
			{
				scaleValue = 100;// * 1
			}
			else if( 2 <= pictureBox.Magnification )
			{
				scaleValue = 50;// * 2
			}
			return	( scaleValue );
		}

		/// <summary>
		/// Resizes the toolbar strip, the info background and the aspect drop-down for the given
		/// icon size, then passes the size on to the info background, the tool controller and the
		/// drop-down.
		/// </summary>
		private void UpdateCharIconFrames(ECharIconSize displaySize)
		{
			var frmToolRect = frmToolStripTop.Frame;
			var rvInfoBgRect = RvInfoBackground.Frame;
			var pictBoxRect = pictureBox.EnclosingScrollView.Frame;

			switch (displaySize)
			{
				case ECharIconSize.E_CHARICON_SIZE_MID:
					{
						var font = UIFont.FromName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontMidSize);
						if (font != null)
						{
							lblFileInfo.FontFamily = font.FamilyName;
							lblFileInfo.FontSize = ( Double )font.PointSize;
						}
						if (font != null)
						{
							dropDnListAspect.Font = UIFont.FromName(font.FamilyName, font.PointSize);
						}

						dropDnListAspect.Frame = new CoreGraphics.CGRect(235f, ASPECT_RATIO_POS_MID, 188f, 21f);
						dropDnListAspect.UpdateSize();

						// Adding (target - current) to the current height sets the toolbar height
						// to exactly 73, whatever the height was before; the height goes both to
						// HeightRequest and to the absolute layout bounds.
						var diff = 73d - frmToolRect.Height;
						var rect = frmToolRect;
						rect.Height += (NFloat)(float)diff;
						frmToolStripTop.HeightRequest = rect.Height;
						AbsLayout.SetLayoutBounds(frmToolStripTop, new Rect(0, 0, 1, rect.Height));

						diff = 24d - rvInfoBgRect.Height;
						rect = rvInfoBgRect;
						rect.Height += (NFloat)(float)diff;
						rect.Y = (NFloat)(frmToolStripTop.Frame.Location.Y - rect.Height);
						RvInfoBackground.HeightRequest = rect.Height;
						// The info background is placed right below the toolbar, at a Y equal to
						// the toolbar's new requested height, so the toolbar must be sized first.
						AbsLayout.SetLayoutBounds(RvInfoBackground, new Rect(0, frmToolStripTop.HeightRequest, 1, rect.Height));

						rect = pictBoxRect;
						rect.Height = (NFloat)(RvInfoBackground.Frame.Location.Y + 1);
					}
					break;
				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					{
						var font = UIFont.FromName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontLargeSize);
						if (font != null)
						{
							lblFileInfo.FontFamily = font.FamilyName;
							lblFileInfo.FontSize = ( Double )font.PointSize;
						}
						if (font != null)
						{
							dropDnListAspect.Font = font;
						}

						dropDnListAspect.Frame = (CoreGraphics.CGRect)new Rect(269, ASPECT_RATIO_POS_LARGE, 212, 25);
						dropDnListAspect.UpdateSize();

						// Large icons use the same steps as the mid size with taller targets: 85
						// for the toolbar and 28 for the info background.
						var diff = 85d - frmToolRect.Height;
						var rect = frmToolRect;
						rect.Height += (NFloat)(float)diff;
						frmToolStripTop.HeightRequest = rect.Height;
						AbsLayout.SetLayoutBounds(frmToolStripTop, new Rect(0, 0, 1, rect.Height));

						diff = 28d - rvInfoBgRect.Height;
						rect = rvInfoBgRect;
						rect.Height += (NFloat)(float)diff;
						RvInfoBackground.HeightRequest = rect.Height;
						AbsLayout.SetLayoutBounds(RvInfoBackground, new Rect(0, frmToolStripTop.HeightRequest, 1, rect.Height));

						rect = pictBoxRect;
						rect.Height = (NFloat)(RvInfoBackground.Frame.Location.Y + 1);
					}
					break;
				// The normal size, and any value not listed, moves only the drop-down; the toolbar
				// and info background heights are left as they were.
				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				default:
					dropDnListAspect.Frame = new CoreGraphics.CGRect(197f, ASPECT_RATIO_POS_NORMAL, 155f, 18f);
					dropDnListAspect.UpdateSize();
					break;
			}

			// The drop-down's top edge is read after its frame is set in the chosen case, so it
			// reflects the new layout.
			dropDnListAspectTop = (Int32)dropDnListAspect.Frame.Top;

			RvInfoBackground.IconSize( displaySize );
			RvInfoBackground.IconSize( displaySize );
			rvToolController.displaySize = displaySize;
			dropDnListAspect.displaySize = displaySize;
		}

		/// <summary>
		/// Aspect-cropped image size, capped by the binning size. If either the stored base size or
		/// the binning size is zero, the base size is returned unchanged. Otherwise the binning
		/// size is shrunk by the ratio base / off-aspect size in each axis whose ratio is below 1.
		/// Example: binning 1000x750, base 1800x1500, off-aspect 2000x1500 gives 900x750. The base
		/// exceeds that size, so 900x750 is returned.
		/// </summary>
		private Size m_ImageBaseSizeOffRotateOnAspect
		{
			get
			{
				if( this.m_ImageBaseSizeOffRotateOnAspect_base != Size.Zero && m_ImageBaseSizeBinning != Size.Zero )
				{
					var horz = ( Int32 )( m_ImageBaseSizeBinning.Width );
					var vert = ( Int32 )( m_ImageBaseSizeBinning.Height );
					var horzScale = ( Double )( m_ImageBaseSizeOffRotateOnAspect_base.Width / m_ImageBaseSizeOffRotateOffAspect.Width );
					var vertScale = ( Double )( m_ImageBaseSizeOffRotateOnAspect_base.Height / m_ImageBaseSizeOffRotateOffAspect.Height );
					if( 1 > horzScale )
					{
						horz = ( Int32 )( horz * horzScale );
					}
					if( 1 > vertScale )
					{
						vert = ( Int32 )( vert * vertScale );
					}
					if( m_ImageBaseSizeOffRotateOnAspect_base.Width > horz ||
						m_ImageBaseSizeOffRotateOnAspect_base.Height > vert )
					{
						// 原寸の範囲を超えたらバインニング後サイズにする
						return	( new Size( horz, vert ) );
					}
					return	( m_ImageBaseSizeOffRotateOnAspect_base );
				}
				return	( m_ImageBaseSizeOffRotateOnAspect_base );
			}
			set
			{
				m_ImageBaseSizeOffRotateOnAspect_base = value;
			}
		}
		
		
		// ルーペロックフラグ
		// ロック中：true / ロック解除中：false
		public Boolean IsLoupeLocking
		{
			// True only while the loupe is locked on a picked rectangle; the
			// displayed-but-unlocked and hidden states both give false.
			get { return m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LL_PICKING_RECT_AREA; }
		}
		
		
		/// <summary>
		/// Releases the loupe image under SyncObjectLoupe so that it is not freed while another
		/// thread uses it. The loupe view's frame is collapsed only when the caller is not on a
		/// sub-thread, as UIKit views are changed on the main thread.
		/// </summary>
		private void DisposeLoupeImage( Boolean fromSubThread = false )
		{
			lock( SyncObjectLoupe ) {
				// リソースの解放
				if( m_LoupeImage != null ) {
					m_LoupeImage.Dispose();
					m_LoupeImage = null;
				}
				if( !fromSubThread ) {
					m_loupeView.Frame = ( CoreGraphics.CGRect )Rect.Zero;
				}
			}
		}
		
		// 画面を１回クリックした場合の処理
		public void HandlePictureClicked( System.Object sender, PictClickEventArgs e )
		{
			// The raw tap point is kept as a fallback for when OriginXY is negative in the picker
			// path.
			OriginXY_bak = e.Location;	// 座標保存
			
			var ptPicker		= Point.Zero;
			var touchpoint		= e.Location;
			// Above magnification 1 the tap is scaled back before Convert2ImagePoint, whose result
			// says whether the tap hit the image and gates the first two branches.
			if( pictureBox.Magnification > 1 ) 
			{
				touchpoint.X /= ( Single )pictureBox.Magnification;
				touchpoint.Y /= ( Single )pictureBox.Magnification;
			}
			var flag = pictureBox.Convert2ImagePoint( touchpoint, ref ptPicker, m_ImageBaseSizeBinning );
			if( flag && pictureBox.ePickerMode != EPickerMode.E_PICKMODE_NONE )
			{
				// ピッカーで画像をタップした場合
				// 拡張関数が動作中なら抜ける
				if( m_MP.checkFuncImage() && pictureBox.ePickerMode != EPickerMode.E_PICKMODE_NONE ) return;
				
				// ルーペロック中なら解除
				if( m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LL_DISPLAY_LOUPE )
				{
					m_GuideCtlParam.eLoupeLockStatus	= E_LOUPELOCK_STATUS.E_LL_NOT_DISPLAYED;
					eLoupeLockMode						= ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
					changeLoupeLockMode();
					m_GuideCtlParam.bLoupeLockMode		= false;
					m_Guide.setGuideNaviUpdate( m_GuideCtlParam );
					DisposeLoupeImage();
					createLoupeImage( false );

				}
				
				// While a zoom area is being set, a picker tap only raises isPik and samples
				// nothing.
				if( ImageZoom != null )
				{
					// ズーム領域指定状態ならズーム領域更新
					isPik = true;
					return;
				}
				if( m_ImageBaseSizeBinning != Size.Zero )
				{
					ptPicker = pictureBox.ConvertPointFromView( OriginXY );
					if( OriginXY.X < 0 || OriginXY.Y < 0 )
					{
						ptPicker = pictureBox.ConvertPointFromView( OriginXY_bak );
					}
					// Sampling point: the view point is converted, divided by magnification and
					// rotated back to the unrotated base image. It is then shifted by half of the
					// gap between the reference size and the aspect-cropped size. Example:
					// reference width 2000, cropped width 1800, so sidecutX = 100 and x = 50
					// becomes 150. The result is sent as UInt16 coordinates.
					ptPicker.X /= ( NFloat )pictureBox.Magnification;
					ptPicker.Y /= ( NFloat )pictureBox.Magnification;
					var _pointBeforeRotate = changeBasePoint2BeforeRotate( ptPicker, ( Single )1 );
					var _imageOffBindingSize = m_ImageBaseSizeOffRotateOnAspect;
					var _refRawItemFromSave = m_ImageBaseSizeOffRotateOffAspect;
					if( m_ImageBaseSizeBinning != Size.Zero )
					{
						// The binning size, when known, is the reference frame for the side cut;
						// otherwise the uncropped, unrotated size is used.
						_refRawItemFromSave = m_ImageBaseSizeBinning;
					}
					var sidecutX = ( Int32 )( _refRawItemFromSave.Width - _imageOffBindingSize.Width ) / 2;
					var sidecutY = ( Int32 )( _refRawItemFromSave.Height - _imageOffBindingSize.Height ) / 2;
					var ptSampling = new Point( _pointBeforeRotate.X + sidecutX, _pointBeforeRotate.Y + sidecutY );
					getEditImageRequestWithPicker( pictureBox.ePickerMode, ( UInt16 )ptSampling.X, ( UInt16 )ptSampling.Y );
				}
				else
				{
					ptPicker = pictureBox.ConvertPointFromView( OriginXY );
					if( OriginXY.X < 0 || OriginXY.Y < 0 )
					{
						ptPicker = pictureBox.ConvertPointFromView( OriginXY_bak );
					}
					ptPicker.X /= ( NFloat )pictureBox.Magnification;
					ptPicker.Y /= ( NFloat )pictureBox.Magnification;
					var _pointBeforeRotate = changeBasePoint2BeforeRotate( ptPicker, ( Single )1 );
					var _imageOffBindingSize = m_ImageBaseSizeOffRotateOnAspect;
					var _refRawItemFromSave = m_ImageBaseSizeOffRotateOffAspect;
					if( m_ImageBaseSizeBinning != Size.Zero )
					{
						_refRawItemFromSave = m_ImageBaseSizeBinning;
					}
					var sidecutX = ( Int32 )( _refRawItemFromSave.Width - _imageOffBindingSize.Width ) / 2;
					var sidecutY = ( Int32 )( _refRawItemFromSave.Height - _imageOffBindingSize.Height ) / 2;
					var ptSampling = new Point( _pointBeforeRotate.X + sidecutX, _pointBeforeRotate.Y + sidecutY );
					getEditImageRequestWithPicker( pictureBox.ePickerMode, ( UInt16 )ptSampling.X, ( UInt16 )ptSampling.Y );
				}
			}
			else if( flag && m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LL_DISPLAY_LOUPE )
			{
				// 手動ルーペ表示状態
				if( !m_MP.checkFuncImage() && m_AdjustChangeTimer == null )
				{
					// 拡張関数が動作中でなければ
					var p2		 = pictureBox.ConvertPointFromView( e.Location );
					setCroppingAreaFromBaseImage( ( NFloat )( Single )p2.X, ( NFloat )( Single )p2.Y );
					m_GuideCtlParam.eLoupeLockStatus	= E_LOUPELOCK_STATUS.E_LL_PICKING_RECT_AREA;
					eLoupeLockMode						= ELoupeLockMode.E_LOUPE_MODE_LOCK_ON;

					setLoupeRect2AdjustParam();
					if( OriginXY != e.Location || m_LoupeImage == null )
					{
						OriginXY		= e.Location;
						m_PtImage		= pictureBox.ConvertPointFromView( e.Location);
						// The loupe request timer is restarted only when the tap moved or no loupe
						// image exists yet. The old timer is invalidated first, so only one
						// repeating timer calls timerLoupeRequest_Tick at a time.
						if( !(m_ptLoupePointOld.Equals( e.Location ) ) || m_LoupeImage == null )
						{
							if( m_TimerLoupeRequest != null ) {
								m_TimerLoupeRequest.Invalidate();
								m_TimerLoupeRequest.Dispose();
								m_TimerLoupeRequest = null;
							}
							m_TimerLoupeRequest = NSTimer.CreateRepeatingScheduledTimer( 0.0f, ( timer ) =>
							{
								timerLoupeRequest_Tick( this );
							} );
						}
						m_ptLoupePointOld = e.Location;
					}
					changeLoupeLockMode();
					// While the loupe is locked, the zoom and loupe controls are turned off; the
					// unlock branch turns them back on.
					setStatusZoomCtl( false );
					setStatusLoupeCtl( false );
				}
			}
			else if( m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LL_PICKING_RECT_AREA )
			{
				// ルーペロック状態で、クリックした座標がロック表局の中にあったら解除
				if( !m_MP.checkFuncImage() && m_AdjustChangeTimer == null )
				{
					var p2 = pictureBox.ConvertPointFromView( e.Location );
					// Unlocking needs the tap, in picture coordinates, to fall inside the loupe
					// view's frame; taps elsewhere leave the lock in place. This branch does not
					// check whether the tap hit the image.
					if( m_loupeView.Frame.Contains( ( CoreGraphics.CGPoint )p2 ) )
					{
						m_GuideCtlParam.eLoupeLockStatus	= E_LOUPELOCK_STATUS.E_LL_DISPLAY_LOUPE;
						eLoupeLockMode						= ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
						changeLoupeLockMode();
						createLoupeImage( false );
						setStatusZoomCtl( true );
						setStatusLoupeCtl( true );
					}
				}
			}
			else if( m_GuideCtlParam.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LL_NOT_DISPLAYED )
			{
				// マウス移動処理呼び出しMove
				OriginXY_bak = e.Location;
				var args = new PictMouseMovedEventArgs( new Microsoft.Maui.Graphics.Point( OriginXY_bak.X, OriginXY_bak.Y ) );
				this.HandlePictureMouseMoved( this, args );
				return;
			}
		}
	}
}
