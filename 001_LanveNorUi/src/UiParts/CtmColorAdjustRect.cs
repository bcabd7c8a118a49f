/*
 * Hosts a scrollable color-difference chart image and converts a point on it to and from four axis
 * values (green, blue, amber, magenta) and an RGB result. Mouse and arrow-key input is mapped into
 * chart coordinates and clamped. ChangePointToGBAM turns the point into axis values, the
 * CalcurateAutoAdjustSetting helpers turn those into RGB, and HandleColorValueChange announces the
 * result. UpdateFromGBAMgains runs the other way: it derives axis values from RGB gains and places
 * the marker. Both paths end in updatePointOnMac, which scrolls the chart to keep the point
 * visible and moves the CtmColorPointImage marker in the parent AbsoluteLayout. The axis fields,
 * _RGB and the scroll position are shared by all these paths, and input is ignored until Enabled
 * is set.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.LifecycleEvents;
using CoreGraphics;
using UIKit;
using Foundation;
using LanveNor.Ui.Editor;
using LanveNor.Ui.Control;

using MouseEventArgs = LanveNor.Ui.Control.MouseEventArgs;
using LanveNor.PaletteDialog.Logic;

namespace LanveNor.Ui.UiParts{
	// 
	// GBAM:
	// 	       GREEN 
	// BLUE   <- o -> AMBER
	//         MAGENTA
	//

	public class CtmColorAdjustRect : Microsoft.Maui.Controls.ScrollView {

		/// <summary>
		/// Tags where a point change came from. The four key values make ChangePointValueFromWinPos
		/// skip redrawing on key-up, and make updatePointOnMac scroll without moving the marker.
		/// </summary>
		private enum ColorEventType {
			MOUSE,
			KEY_UP,
			KEY_DOWN,
			KEY_LEFT,
			KEY_RIGHT,
			ADJUST_PARAM,
		}
		private Microsoft.Maui.Controls.Image _colorImageView;
		/// <summary>
		/// Chart size read from the image resource and rounded down to even values in AwakeFromNib,
		/// so that the center falls on a whole pixel.
		/// </summary>
		private Size _colorImageSize;
		private Point _colorImageCenterPos;
		private const int KEY_MOVE_POINT_NUM = 1;
		/// <summary>
		/// Passed to ChangeGBAMToCMY; nothing in this class changes it from 1.
		/// </summary>
		private int m_iMagnification = 1;

		public Size ColorImageSize{
			get { return _colorImageSize;}
			set { _colorImageSize = value; }
		}

		/// <summary>
		/// Latest RGB result; replaced by each point change and by each UpdateFromGBAMgains call.
		/// </summary>
		private LanveNor.Common.FColorFloat _RGB = new LanveNor.Common.FColorFloat(0, 0, 0);
		public LanveNor.Common.FColorFloat RGB { get { return _RGB; } }
		/// <summary>
		/// Within each pair (blue/amber and green/magenta), ChangePointToGBAM leaves at most one
		/// value nonzero.
		/// </summary>
		private double _dGreenPosition;
		private double _dBluePosition;
		private double _dAmberPosition;
		private double _dMagentaPosition;
		public double dGreenPosition{
			get { return _dGreenPosition;}
			set { _dGreenPosition = value; }
		}
		public double dBluePosition{
			get { return _dBluePosition;}
			set { _dBluePosition = value; }
		}
		public double dAmberPosition{
			get { return _dAmberPosition;}
			set { _dAmberPosition = value; }
		}
		public double dMagentaPosition{
			get { return _dMagentaPosition;}
			set { _dMagentaPosition = value; }
		}
		public CtmColorPointImage PointImageView{ get; set; }
		/// <summary>
		/// Set false in AwakeFromNib; the mouse and key handlers return at once until it is set to
		/// true.
		/// </summary>
		public bool Enabled{ get;set; }
		/// <summary>
		/// While true, the next UpdateFromGBAMgains recenters the chart before it places the
		/// marker.
		/// </summary>
		bool bFirstSet = true;
		/// <summary>
		/// Raised with an EventArgsColorPoint after each point change, and by UpdateFromGBAMgains
		/// unless bNotify2Parent is false.
		/// </summary>
		internal event EventHandler HandleColorValueChange;
		/// <summary>
		/// Raised with null event args after a mouse-down has been processed.
		/// </summary>
		internal event EventHandler HandleMouseDownRect;


		public CtmColorAdjustRect () {
			Initialize();
		}

		/// <summary>
		/// After a new platform handler, the chart is recentered and the marker is redrawn from the
		/// current RGB, without notifying listeners.
		/// </summary>
		void OnHandlerChanged(object sender, EventArgs e) {
			bFirstSet = true;
			UpdateFromGBAMgains(RGB, false);
		}

		private void Initialize(){
			// イベントハンドラを登録
			Scrolled += OnScrolled;
			HandlerChanged += OnHandlerChanged;

			// 初期化処理
			AwakeFromNib ();
		}
		public void OnScrolled(object sender, ScrolledEventArgs evt) {
		}

		public void AwakeFromNib(){
			// 操作不可の状態で初期化
			Enabled = false;

			// Requires the application delegate to be AppDelegate so the chart image's pixel size
			// can be read. The size must be known before ResetColImage centers on it; for example,
			// a width of 401 becomes (int)200.5 * 2 = 400.
			var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
			_colorImageView = new Microsoft.Maui.Controls.Image();
			_colorImageView.Source = "col_adj_chart.png";
			_colorImageSize = appDelegate.GetResourceImageSize (_colorImageView.Source);
			_colorImageSize.Width = (int)( _colorImageSize.Width / 2 ) * 2;
			_colorImageSize.Height = (int)( _colorImageSize.Height / 2 ) * 2;
			Orientation = Microsoft.Maui.ScrollOrientation.Both;
			Content = _colorImageView;

			ResetColImage();
			// 初期座標を設定
			_colorImageCenterPos = new Point(_colorImageSize.Width / 2, _colorImageSize.Height / 2);
		}

		protected void Dispose(bool disposing){
			PointImageView = null;
			if (_RGB != null) {
				_RGB = null;
			}
			if (_colorImageView != null) {
				_colorImageView = null;
			}
		}

		/// <summary>
		/// Centers the visible window on the chart: a 400-wide chart shown 200 wide starts at x =
		/// 100.
		/// </summary>
		public void ResetColImage(){
			// 色差ボリュームの表示範囲を取得
			double startX = 0;
			double startY = 0;

			// 色差ボリューム図の中央に来るように座標を計算
			startX = (_colorImageSize.Width - WidthRequest) / 2;
			startY = (_colorImageSize.Height - HeightRequest) / 2;

			// The scroll is queued on the main thread, while SetScrolledPosition stores the target
			// in ScrollX and ScrollY at once, so code that runs next already sees the new
			// position.
			UIApplication.SharedApplication.InvokeOnMainThread(
											async () => await ScrollToAsync(startX, startY, false)
			);
			SetScrolledPosition(startX, startY);
		}

		// +++++++++++++++++++++++++
		// イベント処理
		// +++++++++++++++++++++++++
		public void MouseDown(object sender,LanveNor.Ui.Control.MouseEventArgs e){
			if (!Enabled) {
				return;
			}
			// Mouse-down reports bMoveEnd false; MouseUp and MouseDrag both pass true.
			funcMouseDown (e.Location, false);
			if (HandleMouseDownRect != null) {
				HandleMouseDownRect(this, null);
			}
		}

		
		public void MouseUp(object sender,LanveNor.Ui.Control.MouseEventArgs e){
			if (!Enabled) {
				return;
			}
			funcMouseDown (e.Location, true);
		}

		public void MouseDrag(object sender,LanveNor.Ui.Control.MouseEventArgs e){
			if (!Enabled) {
				return;
			}
			funcMouseDown (e.Location, true);
		}

		private void funcMouseDown(Point location, Boolean bMouseUp)
		{
			// Visible window in chart coordinates, using the requested size rather than the
			// laid-out size.
			var visibleRect = new Microsoft.Maui.Graphics.Rect(ScrollX, ScrollY, WidthRequest, HeightRequest);

			// UIViewの左上が原点になっているため、色差ボリューム図の左上を原点とした座標に変換
			double posInImageX = location.X;
			double posInImageY = location.Y;

			MousePosToColorPosMac(ref posInImageX, ref posInImageY, visibleRect);
			// Points more than 100 beyond the visible window are ignored, and nearer ones are
			// clamped to the chart below. Example: ScrollX 50, WidthRequest 200 and touch x 260
			// give chart x 310, which lies within 50..350, so the point is kept.
			if (posInImageX < visibleRect.X - 100){
				return;
			}
			if (posInImageX > visibleRect.X + visibleRect.Width + 100){
				return;
			}
			if (posInImageY < visibleRect.Y - 100){
				return;
			}
			if (posInImageY > visibleRect.Y + visibleRect.Height + 100){
				return;
			}

			// Clamping to 0..size keeps every axis value from ChangePointToGBAM at or below a
			// quarter of the chart width or height.
			if (posInImageX < 0) {
				posInImageX = 0;
			}
			if (posInImageX > _colorImageSize.Width) {
				posInImageX = _colorImageSize.Width;
			}
			if (posInImageY < 0) {
				posInImageY = 0;
			}
			if (posInImageY > _colorImageSize.Height) {
				posInImageY = _colorImageSize.Height;
			}

			ChangePointValueFromWinPos((int)posInImageX,(int)posInImageY,bMouseUp, ColorEventType.MOUSE);


		}
		/// <summary>
		/// Starts from the marker's stored center, moves it one pixel on key-down only and clamps
		/// it to the chart. On key-up the unchanged point is submitted again, so listeners receive
		/// bMoveEnd true.
		/// </summary>
		public void EventKeyDownPointChange(LanveNor.Ui.Control.NSUtility.enumKeyDirection keyDirection ,bool bKeyUp )
		{
			if (PointImageView == null) {
				return;
			}

			if (!Enabled) {
				return;
			}
			double posX = PointImageView.CurrentPoint.X;
			double posY = PointImageView.CurrentPoint.Y;
			// The marker stands in parent coordinates; it is taken to chart coordinates first, so
			// the clamps below keep it on the chart. Unlike the mouse path, this window uses the
			// laid-out Width and Height rather than the requested size.
			var visibleRect = new Microsoft.Maui.Graphics.Rect(ScrollX, ScrollY,Width, Height);
			ImagePointToColorPosMac(ref posX,ref posY, visibleRect);
			// A NON_KEYUP direction leaves the point unmoved and keeps this default, so it is
			// still handled as a key event. RIGHT sets KEY_RIGHT only on key-down.
			ColorEventType colorEventType = ColorEventType.KEY_LEFT;
			switch(keyDirection){
			case LanveNor.Ui.Control.NSUtility.enumKeyDirection.UP:
				if (!bKeyUp) {
					posY--;
					if (posY < 0) {
						posY = 0;
					}
				}
				colorEventType = ColorEventType.KEY_UP;
				break;
			case LanveNor.Ui.Control.NSUtility.enumKeyDirection.DOWN:
				if (!bKeyUp) {
					posY++;
					if (posY > _colorImageSize.Height) {
						posY = _colorImageSize.Height;
					}
				}
				colorEventType = ColorEventType.KEY_DOWN;
				break;
			case LanveNor.Ui.Control.NSUtility.enumKeyDirection.LEFT:
				if (!bKeyUp) {
					posX--;
					if (posX < 0) {
						posX = 0;
					}
				}
				colorEventType = ColorEventType.KEY_LEFT;
				break;
			case LanveNor.Ui.Control.NSUtility.enumKeyDirection.RIGHT:
				if (!bKeyUp) {
					posX++;
					if (posX > _colorImageSize.Width) {
						posX = _colorImageSize.Width;
					}
					colorEventType = ColorEventType.KEY_RIGHT;
				}
				break;
			case LanveNor.Ui.Control.NSUtility.enumKeyDirection.NON_KEYUP:
				break;
			}
			ChangePointValueFromWinPos((int)posX,(int)posY,bKeyUp, colorEventType);
		}


		/// <summary>
		/// Adds the scroll offset to a position measured from the view's top-left, which yields
		/// chart coordinates.
		/// </summary>
		void MousePosToColorPosMac(ref double posInImageX, ref double posInImageY, Microsoft.Maui.Graphics.Rect visibleRect){
			Point posInImageThis = new Point ( posInImageX, posInImageY );
			posInImageX = posInImageThis.X + visibleRect.X;
			posInImageY = posInImageThis.Y + visibleRect.Y;
		}
		/// <summary>
		/// Converts chart coordinates to the parent AbsoluteLayout's coordinates by adding this
		/// control's layout origin and subtracting the scroll. For example, chart x 250, scroll 100
		/// and layout x 20 give 170. The parent must be an AbsoluteLayout, or the cast yields null
		/// and GetLayoutBounds throws.
		/// </summary>
		public void ColorPosToImagePointPosMac(ref double posInImageX, ref double posInImageY, Microsoft.Maui.Graphics.Rect visibleRect){
			var parentRect = ((this.Parent as Microsoft.Maui.Controls.AbsoluteLayout).GetLayoutBounds(this));
			posInImageX = posInImageX + parentRect.X - visibleRect.X;
			posInImageY = posInImageY + parentRect.Y - visibleRect.Y;
		}

		// 色差Viewの座標を合わせるため見た目の座標から補正
		public void ImagePointToColorPosMac(ref double posInImageWinX, ref double posInImageWinY, Microsoft.Maui.Graphics.Rect visibleRect){
			// Inverse of ColorPosToImagePointPosMac, using the Frame origin in place of the layout
			// bounds.
			posInImageWinX = posInImageWinX - Frame.Location.X + visibleRect.X ;
			posInImageWinY = posInImageWinY - Frame.Location.Y + visibleRect.Y;
		}

		// 座標から各色値を変更
		// WARNING 色差Viewのローカル座標から、カラーポイントWindowのローカル座標に変更して呼び出さないとだめ
		//  色差Viewと、カラーポイントViewの関係はスクリーン座標を通じてチェックしている。
		private void ChangePointValueFromWinPos(int pointX, int pointY, bool bMouseKeyUp, ColorEventType colorEventType) {

			// カラー座標からGBAM値に変換
			ChangePointToGBAM (pointX, pointY);

			// GBAM設定値からCMY設定値を算出
			LanveNor.Common.CalcurateAutoAdjustSetting.ChangeGBAMToCMY(_dGreenPosition, _dBluePosition, _dAmberPosition, _dMagentaPosition, m_iMagnification);

			// 各色値(RGB値を設定)
			var StrRgbAndCalRgb = CalcurateAutoAdjustSettingWrapper.calculatingRGBValues (_dGreenPosition, _dBluePosition, _dAmberPosition, _dMagentaPosition);
			// The wrapper's CalRgb becomes the stored RGB, and its StrRgb is what the event
			// carries.
			_RGB = StrRgbAndCalRgb.CalRgb;

			// ドラッグ時にカラーバーを再表示する
			if (colorEventType != ColorEventType.KEY_LEFT
				&& colorEventType != ColorEventType.KEY_RIGHT
				&& colorEventType != ColorEventType.KEY_UP
				&& colorEventType != ColorEventType.KEY_DOWN
				|| !bMouseKeyUp){
				// Because && binds tighter than ||, the marker is always redrawn for mouse and
				// parameter changes, but for key events only on key-down.
				updatePointOnMac(pointX , pointY , colorEventType);
			}

			if (HandleColorValueChange != null) {
				// bMoveEnd carries bMouseKeyUp, so listeners can tell a finished move from one
				// still in progress.
				var eventArgs = new EventArgsColorPoint(bMouseKeyUp,StrRgbAndCalRgb.StrRgb );
				HandleColorValueChange (this, eventArgs);
			}
		}
		/// <summary>
		/// Runs the input path in reverse. It fills the four axis fields from the RGB gains through
		/// the wrapper's ref arguments, turns them into a chart point and places the marker there.
		/// </summary>
		public void UpdateFromGBAMgains(LanveNor.Common.FColorFloat RGBgains, bool bNotify2Parent = true){
			if (bFirstSet) {
				ResetColImage ();
				bFirstSet = false;
			}

			int pointX = 0;
			int pointY = 0;

			LanveNor.Common.CalcurateAutoAdjustSetting.ChangeRGBToCMY (RGBgains);
			var StrRgbAndCalRgb = CalcurateAutoAdjustSettingWrapper.calculatingGBAMValues (ref _dGreenPosition, ref _dBluePosition, ref _dAmberPosition, ref _dMagentaPosition, RGBgains);
			_RGB = StrRgbAndCalRgb.CalRgb;

			// Must follow calculatingGBAMValues, which fills the axis fields that this reads.
			ChangeGBAMToCoordinate(ref pointX, ref pointY);
			updatePointOnMac(pointX , pointY , ColorEventType.ADJUST_PARAM);

			if (bNotify2Parent && HandleColorValueChange != null) {
				EventArgsColorPoint eventArgs = new EventArgsColorPoint(true, StrRgbAndCalRgb.StrRgb);
				HandleColorValueChange(this, eventArgs);
			}
		}

		/// <summary>
		/// If the chart point lies outside the visible window, it is clamped to the chart and
		/// marked POS_OUT when it lay beyond the chart. The window is then scrolled just far enough
		/// to show the point, and the marker is moved unless a key event caused the scroll.
		/// </summary>
		private void updatePointOnMac(float orgPointX , float orgPointY , ColorEventType colorEventType)
		{

			double posInImageX = orgPointX;
			double posInImageY = orgPointY;

			var imageType = CtmColorPointImage.ImageType.NORMAL;
			bool movedScroll = false;

			var visibleRect = new Microsoft.Maui.Graphics.Rect(ScrollX, ScrollY,WidthRequest, HeightRequest);
			var newScrollLocation = visibleRect.Location;
			double visibleRectRight = visibleRect.X + visibleRect.Width;
			double visibleRectBottom = visibleRect.Y + visibleRect.Height;
			// 色差図上のポイントX位置が図中の表示範囲内にあるかチェック
			if (( visibleRect.X <= posInImageX ) && ( posInImageX <= visibleRectRight )){
				// 表示範囲内
			}else {
				// 表示範囲外
				if (posInImageX < 0) {
					imageType = CtmColorPointImage.ImageType.POS_OUT;
					posInImageX = 0;
				}else if (posInImageX > _colorImageSize.Width) {
					imageType = CtmColorPointImage.ImageType.POS_OUT;
					posInImageX = _colorImageSize.Width;
				}
				// Example: with a window of 100..300, a point at 350 inside a 400-wide chart
				// shifts the scroll to 150. A point at -5 is clamped to 0, marked POS_OUT and
				// scrolls the window to 0.
				if (visibleRect.X > posInImageX){
					// 左側
					movedScroll = true;
					newScrollLocation.X = posInImageX;
				}else if ( posInImageX > visibleRectRight ){
					// 右側
					movedScroll = true;
					newScrollLocation.X += posInImageX - visibleRectRight;
				}
			}

			// 色差図上のポイントY位置が図中の表示範囲内にあるかチェック
			if (( visibleRect.Y <= posInImageY ) && ( posInImageY <= visibleRectBottom )){
				// 表示範囲内
			}else {
				// 表示範囲外
				if (posInImageY < 0) {
					imageType = CtmColorPointImage.ImageType.POS_OUT;
					posInImageY = 0;
				}else if (posInImageY > _colorImageSize.Height) {
					imageType = CtmColorPointImage.ImageType.POS_OUT;
					posInImageY = _colorImageSize.Height;
				}
				if (visibleRect.Y > posInImageY){
					// 上側
					movedScroll = true;
					newScrollLocation.Y = posInImageY;
				}else if ( posInImageY > visibleRectBottom ){
					// 下側
					movedScroll = true;
					newScrollLocation.Y += posInImageY - visibleRectBottom;
				}
			}

			bool isSkipSetLayoutBounds = false;

			// 色差ボリューム図の表示領域を更新
			if (movedScroll) {
				// Key events scroll but leave the marker in place. Other events scroll, refresh
				// visibleRect from the new ScrollX and ScrollY, and then reposition the marker
				// against it.
				if(colorEventType == ColorEventType.KEY_LEFT
					|| colorEventType == ColorEventType.KEY_RIGHT
					|| colorEventType == ColorEventType.KEY_UP
					|| colorEventType == ColorEventType.KEY_DOWN){
						UIApplication.SharedApplication.InvokeOnMainThread(
								async () => await ScrollToAsync(newScrollLocation.X, newScrollLocation.Y, false)
						);
						SetScrolledPosition(newScrollLocation.X, newScrollLocation.Y);
						isSkipSetLayoutBounds = true;
				}else{
						UIApplication.SharedApplication.InvokeOnMainThread(
								async () => await ScrollToAsync(newScrollLocation.X, newScrollLocation.Y, false)
						);
						SetScrolledPosition(newScrollLocation.X, newScrollLocation.Y);
						// 表示領域が変わったので、更新
						visibleRect = new Microsoft.Maui.Graphics.Rect(ScrollX, ScrollY,WidthRequest, HeightRequest);
				}
			}
			// ポイント画像の状態を更新
			if (PointImageView != null && !isSkipSetLayoutBounds) {
				// The marker must be sized first, because SetPointImageLocation centers it using
				// WidthRequest and HeightRequest.
				PointImageView.SetPointImageType(imageType);

				ColorPosToImagePointPosMac (ref posInImageX, ref posInImageY, visibleRect);
				PointImageView.SetPointImageLocation(posInImageX, posInImageY);

				var parent  = this.Parent as Microsoft.Maui.Controls.AbsoluteLayout;
				if(parent != null){

					// Applies the frame just computed as the marker's bounds in this control's
					// AbsoluteLayout parent.
					parent.SetLayoutBounds(PointImageView, PointImageView.Frame);
				}
			}
		}

		// 色差図の座標から色値に変更
		private void ChangePointToGBAM(int pointX, int pointY) {
			// 横座標の処理
			if (pointX - _colorImageCenterPos.X > 0) {
				// amber値の計算
				_dAmberPosition = CalculationCoordinateX(pointX);
				// Each axis is measured from the center at half a unit per pixel. Right of center
				// feeds amber and left feeds blue, and the other value is zeroed. With center 200,
				// x 260 gives amber 30, while x 200 gives blue 0.
				_dBluePosition = 0;
			}else {
				// blue値の計算
				_dBluePosition = CalculationCoordinateX(pointX);
				_dAmberPosition = 0;
			}

			// 縦座標の処理
			if (pointY - _colorImageCenterPos.Y > 0) {
				// magenta値の計算
				_dMagentaPosition = CalculationCoordinateY(pointY);
				// Below center feeds magenta, and at or above center feeds green; with center 200,
				// y 150 gives green 25.
				_dGreenPosition = 0;
			}else {
				// green値の計算
				_dGreenPosition = CalculationCoordinateY(pointY);
				_dMagentaPosition = 0;
			}
		}
		/// <summary>
		/// Half the horizontal distance from the center, never negative.
		/// </summary>
		private double CalculationCoordinateX(int point) {
			//相対値をとるため
			return (Math.Abs(point - _colorImageCenterPos.X) / 2);
		}
		private double CalculationCoordinateY(int point) {
			return (Math.Abs(point - _colorImageCenterPos.Y) / 2);
		}

		// GBAM設定値から座標の更新
		private void ChangeGBAMToCoordinate(ref int pointX, ref int pointY) {
			// Starts at a fixed 200,200 and converts back at two pixels per unit, truncating
			// toward zero: amber 12.7 gives x 200 + 25 = 225. Amber is checked before blue and
			// green before magenta, and green moves the point upward.
			pointX = 200;
			pointY = 200;

			// x座標の計算
			if (0 < _dAmberPosition) {
				pointX = pointX + (int)( _dAmberPosition * 2);
			} else if (0 < _dBluePosition) {
				pointX = pointX - (int)( _dBluePosition * 2);
			}
			// y座標の計算
			if (0 < _dGreenPosition) {
				pointY = pointY - (int)( _dGreenPosition * 2);
			} else if (0 < _dMagentaPosition) {
				pointY = pointY + (int)( _dMagentaPosition * 2);
			}
		}
	}
}
