/*
 * Shows a circular color palette and turns mouse, arrow-key or programmatic positions into RGB
 * gains and a CMY filter triple. A large bitmap of the color space is rendered by
 * MakeBigColorSpaceImage (in the constructor, on resize and on mode change), and each paint crops
 * a window from it around m_CenterX/m_CenterY, blanks everything outside a circle and draws the ○
 * marker. Input flows through UpdateFromXY or UpdateFromRGBgains into UpdateAux, which maps the
 * position to gains, normalizes them and converts them to CMY. Only when that CMY triple changes
 * does it refresh m_RGB, raise valueChanged and repaint. The control subscribes to its own event
 * to forward the value to the batch callback or, failing that, the normal callback.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using LanveNor.Common;
using System.Drawing.Drawing2D;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// Two modes share the fields below: in white-balance mode the palette pans as the user drags
    /// and the result is m_RGB, while in color-mixing mode the center stays at zero and the result
    /// is m_RGB_bw, built from polar coordinates of the click.
    /// </summary>
    public class CtmColorAdjust : UserControl
    {
		public delegate void ValueChangedHandler(object sender, EventArgs e);

		//-----------------------------------
		// public関数
		//-----------------------------------
		//[public]イベント通知関数
		public event ValueChangedHandler valueChanged;

		//[public]調整項目を取得する
		public EAdjustmentParameters Id {
			get{
				// The id is only passed back as the first argument to whichever callback receives
				// a changed value.
				return m_Id;
			}
			set{
				m_Id = value;
			}
		}
        
		//[public]コールバック関数を取得する
		public LanveNor.cbClassPaletteParamChange CbPaletteParam {
			get{
				return m_CbPaletteParam;
			}
			set{
				m_CbPaletteParam = value;
			}
		}

		//[public]赤の上限値を設定する
		public ushort usColorAdjustRedMax {
			get{
				return m_usCapabilityRedMax;
			}
			
			set{
				m_usCapabilityRedMax = value;
			}
		}

		//[public]赤の下限値を設定する
		public ushort usColorAdjustRedMin {
			get{
				return m_usCapabilityRedMin;
			}
			
			set{
				m_usCapabilityRedMin = value;
			}
		}

		//[public]緑の上限値を設定する
		public ushort usColorAdjustGreenMax {
			get{
				return m_usCapabilityGreenMax;
			}
			
			set{
				m_usCapabilityGreenMax = value;
			}
		}

		//[public]緑の下限値を設定する
		public ushort usColorAdjustGreenMin {
			get{
				return m_usCapabilityGreenMin;
			}
			
			set{
				m_usCapabilityGreenMin = value;
			}
		}

		//[public]青の上限値を設定する
		public ushort usColorAdjustBlueMax {
			get{
				return m_usCapabilityBlueMax;
			}
			
			set{
				m_usCapabilityBlueMax = value;
			}
		}

		//[public]青の下限値を設定する
		public ushort usColorAdjustBlueMin {
			get{
				return m_usCapabilityBlueMin;
			}
			
			set{
				m_usCapabilityBlueMin = value;
			}
		}

		//[public]コールバック関数を取得する
		public LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch CbPaletteParamBatch {
			// When set, this callback takes precedence and the normal CbPaletteParam callback is
			// not called.
			get{
				return m_CbPaletteParamBatch;
			}
			set{
				m_CbPaletteParamBatch = value;
			}
		}
		//[public]初期値(赤)
		public ushort usColorAdjustCaptResetRed {
			// Reset uses these three values as raw gains in color-mixing mode, but divides them by
			// 32768 in white-balance mode, so 32768 there means a gain of 1.0.
			get {
				return m_usCaptResetRed;
			}

			set {
				m_usCaptResetRed = value;
			}
		}
		//[public]初期値(緑)
		public ushort usColorAdjustCaptResetGreen {
			get {
				return m_usCaptResetGreen;
			}

			set {
				m_usCaptResetGreen = value;
			}
		}
		//[public]初期値(青)
		public ushort usColorAdjustCaptResetBlue {
			get {
				return m_usCaptResetBlue;
			}

			set {
				m_usCaptResetBlue = value;
			}
		}


		//-----------------------------------
		// Private variables
		//-----------------------------------
		//[private]カラーマッチング用
		private EAdjustmentParameters	m_Id;					//[private]調整項目ID
		private LanveNor.cbClassPaletteParamChange	m_CbPaletteParam;	//[private]コールバック関数
		private LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;  //[private]コールバック関数 一括会
		private ushort	m_usCapabilityRedMax;		//[private]赤の上限値
		private ushort	m_usCapabilityRedMin;		//[private]赤の下限値
		private ushort	m_usCapabilityGreenMax;		//[private]緑の上限値
		private ushort	m_usCapabilityGreenMin;		//[private]緑の下限値
		private ushort	m_usCapabilityBlueMax;		//[private]青の上限値
		private ushort	m_usCapabilityBlueMin;		//[private]青の下限値
		private ushort  m_usCaptResetRed;			//[private]初期値(赤)
		private ushort  m_usCaptResetGreen;			//[private]初期値(緑)
		private ushort  m_usCaptResetBlue;			//[private]初期値(青)

		//--------------------
		private float m_Scale;
		/// <summary>
		/// Pan offset in pixels between the center of m_pBigImage and the center of the visible
		/// window; color-mixing mode keeps both at zero.
		/// </summary>
		private int m_CenterX;
		private int m_CenterY;
		
		/// <summary>
		/// Gains re-derived from m_CMY, so they carry the CMY quantization; RGB returns them in
		/// white-balance mode.
		/// </summary>
		private FColorFloat m_RGB;
		/// <summary>
		/// Last CMY triple; UpdateAux compares against it to decide whether anything changed.
		/// </summary>
		private FColorInt m_CMY;
		
		private Image m_pUiPmX;			// カラーマッチパレット×マーク画像
		private Image m_pUiPmO;			// カラーマッチパレット○マーク画像
		/// <summary>
		/// Rebuilt on every paint at the current bounds by cropping m_pBigImage.
		/// </summary>
		private Bitmap m_pImage;		// カラーマッチパレット内部で描画した画像
		private Bitmap m_pBigImage;
		
		/// <summary>
		/// Color-mixing result, written by UpdateAux and Reset and returned by RGB in that mode.
		/// </summary>
		private FColorFloat m_RGB_bw;
		/// <summary>
		/// Click point in window pixels, measured from the control's top-left corner.
		/// </summary>
		private float m_clickX_bw;
		private float m_clickY_bw;
		/// <summary>
		/// Marker position in scaled palette coordinates; OnPaint uses these instead of m_RGB in
		/// color-mixing mode.
		/// </summary>
		private float m_x_bw;
		private float m_y_bw;
		private int m_iX_bw;
		private int m_iY_bw;
		/// <summary>
		/// Copied from BackColor in InitUIObject and used to paint the area outside the circle.
		/// </summary>
		private Color m_FillColor;

		/// <summary>
		/// Set on mouse down and cleared on mouse up; while true, mouse moves update the value.
		/// </summary>
		private bool m_Moving_RGB;
		private bool m_bColorMixing;

		private System.ComponentModel.IContainer components;
		//--------------------
		
		//--------------------
		// WndProcオーバーライド関数
		//--------------------
		protected override void WndProc(ref Message m)
		{
			// Messages the utility flags are swallowed with a zero result and never reach the base
			// handler.
			if (LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg))
			{
				m.Result = System.IntPtr.Zero;
				return;
			}

			base.WndProc(ref m);
		}
		
		public CtmColorAdjust() // constructor
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint,true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// User painting with double buffering avoids flicker while the image is rebuilt and
			// redrawn during a drag.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.BackColor = Color.Transparent;

			m_pImage	= null;
			m_pBigImage	= null;
			m_pUiPmX	= null;
			m_pUiPmO	= null;

			m_RGB	= new FColorFloat(1, 1, 1);
			m_CMY	= new FColorInt(0, 0, 0);

			// Pixels per unit of scaled palette coordinate, used by both coordinate conversions.
			m_Scale		= 110;
			m_CenterX	= 0;
			m_CenterY	= 0;
			m_bColorMixing = false;
			
			// Must run after BackColor is set to Transparent, because it captures that color as
			// the fill outside the circle.
			InitUIObject();
			// Uses Width and Height, which InitializeComponent has already set to 98×98.
			MakeBigColorSpaceImage();

			// Subscribed here so the forwarding handler runs before any handlers added later from
			// outside.
			valueChanged += new ValueChangedHandler(CtmColorAdjust_valueChanged);
		}

		~CtmColorAdjust() // destructor
		{
		}

		private bool InitUIObject()
		{
			m_FillColor = BackColor;
			m_pUiPmX = LanveNor.Properties.Resources.ColorAdjustX;
			m_pUiPmO = LanveNor.Properties.Resources.ColorAdjustO;

			
			return true;
		}

		private void MakeBigColorSpaceImage()
		{
			// ここで、色空間まるごとの画像を生成しておく。
			
			// 色空間ウィンドウのサイズ
			const int WndSizeX = 115;
			const int WndSizeY = 115;
			
			// レンダリング対象は少し大きめにしておく。
			// こうすることで、色空間をドラッグ移動した際の
			// 画像入れ替えが滑らかになる。(WndSizeの1.5倍 or 2倍にする。)
			float bigScale = 205;
			// In color-mixing mode the factor is 1, so the bitmap is about twice the window size.
			// With the default factor of 205, a 98-pixel control gives 2*(int)(98*205/115+0.5)+1 =
			// 2*175+1 = 351 pixels per side.
			if (m_bColorMixing)
			{
				bigScale = WndSizeX;
			}
			// The size is odd, so the pixel at bigcx/2 is the exact center.
			int bigcx = 2 * (int)(Width  * bigScale / WndSizeX + 0.5) + 1;
			int bigcy = 2 * (int)(Height * bigScale / WndSizeY + 0.5) + 1;
			
			// 事前にメモリを確保しておく。
			if (m_pBigImage != null)
			{
				m_pBigImage.Dispose();
			}
			m_pBigImage = new Bitmap(bigcx, bigcy);
			if (m_pBigImage == null)
				return;

			// --------------------------------------
			// 実際にレンダリングを行なう。
			// --------------------------------------
			
			// テンポラリバッファを取得しておく。
			FColorFloat cf = new FColorFloat();
			for (int y = 0; y < bigcy ; y++)
			{
				for (int x = 0; x < bigcx ; x++)
				{					
					// x, y座標をスケーリングする。
					// スケーリングされたxはx = -1 ～ +1となる。
					double scaled_x = ConvertWndCoordToScaledFloat(x, m_Scale, m_CenterX, bigcx);
					double scaled_y = ConvertWndCoordToScaledFloat(y, m_Scale, m_CenterY, bigcy);
					if (m_bColorMixing)
					{
						// Integer half-size normalization: for 197 pixels, x = 0 gives -1 and x =
						// 196 gives (196-98)/98 = 1.
						scaled_x = ((double)x-bigcx/2) / (bigcx / 2); //[-1,1]
						scaled_y = ((double)y-bigcy/2) / (bigcy / 2);
					}
					
					// xとyからRGBゲインに変換する。
					CalcurateAutoAdjustSetting.XYtoRGB((float)scaled_x, (float)scaled_y, m_bColorMixing, ref cf);	

					// 色空間をレンダリングする際のガンマ。
					// これは色空間をより見やすくするための、ガンマ(補正係数)なので
					// 画像処理のガンマとは異なります。
					double gammaForWnd = 2.0 / 3.0;
					if (m_bColorMixing)
					{
						// norm is the distance from the center as a fraction of half the larger
						// side, clamped at 1. The gamma rises from 0.5 at the center to 8 at the
						// edge, so the edge darkens; at norm 0.5 the gamma is 4.25.
						double norm = Math.Min(1, Math.Sqrt((y-bigcy/2)*(y-bigcy/2) + (x-bigcx/2)*(x-bigcx/2)) / (Math.Max(bigcx,bigcy)/2));
						gammaForWnd = norm * 8 + (1.0 - norm) * 0.5;
					}
					cf.R = Math.Pow(cf.R, gammaForWnd);
					cf.G = Math.Pow(cf.G, gammaForWnd);
					cf.B = Math.Pow(cf.B, gammaForWnd);

					// Color.FromArgb throws for channels outside 0..255, so the gamma-corrected
					// gains must lie in [0,1]; truncation turns 1.0 into 255.
					System.Drawing.Color c = Color.FromArgb((int)(cf.R * 255), (int)(cf.G * 255), (int)(cf.B * 255));
					m_pBigImage.SetPixel(x, y, c);
				}
			}
			
			// Darkens single pixels at a grid of CMY filter values so the user can see where
			// filter steps fall: six mixed pairs built from 5 and 10, then each axis and pair at
			// 0, 5 and 10, and at 10 to 60 in steps of 10.
			int c0 = 5;
			DrawCMYFilterDot(new FColorInt(c0  , c0+c0, 0   ), bigcx, bigcy);
			DrawCMYFilterDot(new FColorInt(0   , c0   , c0+c0), bigcx, bigcy);
			DrawCMYFilterDot(new FColorInt(c0+c0, 0   , c0   ), bigcx, bigcy);
			DrawCMYFilterDot(new FColorInt(0   , c0+c0, c0   ), bigcx, bigcy);
			DrawCMYFilterDot(new FColorInt(c0  , 0   , c0+c0), bigcx, bigcy);
			DrawCMYFilterDot(new FColorInt(c0   +c0, c0, 0   ), bigcx, bigcy);
			for (int i=0 ; i<=10 ; i+= 5)
			{
				// At i = 0 all six calls map the same zero filter, so that one pixel is darkened
				// six times.
				DrawCMYFilterDot(new FColorInt(0, 0, i), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(0, i, 0), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(i, 0, 0), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(i, i, 0), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(0, i, i), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(i, 0, i), bigcx, bigcy);
			}
			for (int i=10 ; i<=60 ; i+= 10)
			{
				DrawCMYFilterDot(new FColorInt(0, 0, i), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(0, i, 0), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(i, 0, 0), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(i, i, 0), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(0, i, i), bigcx, bigcy);
				DrawCMYFilterDot(new FColorInt(i, 0, i), bigcx, bigcy);
			}
		}
		
		private float ConvertWndCoordToScaledFloat(int i, float scale, float center, int WndSize)
		{
			// Pixel index relative to the image's center pixel, shifted by the pan, divided by
			// scale; i = 175 with WndSize 351 and no pan gives 0.
			return (float)((i + center - (WndSize-1)/2.0) / scale);
		}

		private void DrawCMYFilterDot(FColorInt CMYFilter, int cols, int rows)
		{
			float scaled_x;
			float scaled_y;
			CalcurateAutoAdjustSetting.RGBtoXY(CalcurateAutoAdjustSetting.CMYFilterToRGBGains(CMYFilter), out scaled_x, out scaled_y);
			// x, y座標に対応する描画エリアのint型座標を計算する。
			int wndx = ConvertScaledFloatToWndCoord(scaled_x, m_Scale, m_CenterX, cols);
			int wndy = ConvertScaledFloatToWndCoord(scaled_y, m_Scale, m_CenterY, rows);
			
			if (0 <= wndx  && wndx < cols &&
				0 <= wndy && wndy < rows)
			{
				Color getC  = m_pBigImage.GetPixel(wndx, wndy);
				// Darkens the existing pixel to about two thirds of its value instead of drawing a
				// fixed color.
				FColorInt fc = new FColorInt(getC) * 2 / 3;
				Color rendC = Color.FromArgb (fc.R, fc.G, fc.B);
				m_pBigImage.SetPixel(wndx, wndy, rendC);
			}
		}

		private int ConvertScaledFloatToWndCoord(float f, float scale, float center, int WndSize)
		{
			// With f = 0, scale 110, no pan and WndSize 351, this gives (int)(175 + 0.49) = 175,
			// the center pixel.
			return (int)(f * scale - center + (WndSize - 1) / 2.0 + 0.49);//レイアウト時の端数処理由来のずれをちょい足し
		}

		//[public]色空間のカラーミキシング設定
		public bool EnableColorMixing
		{
			set {
				m_bColorMixing = value;
				// The image size and mapping depend on the mode, so it is rebuilt here. It is also
				// built in the constructor and on resize, from the Width and Height at that time.
				MakeBigColorSpaceImage();
				this.Invalidate();
			}
			get {
				return m_bColorMixing;
			}
		}

		//[public]色空間のRGBゲイン設定
		public void UpdateFromRGBgains(FColorFloat RGBgains)
		{
			// Color mixing accepts zero gains, while white balance needs all three strictly
			// positive; anything else returns without changing state.
			if (m_bColorMixing) {
				if (!(0 <= RGBgains.R && 0 <= RGBgains.G && 0 <= RGBgains.B))
				{
					return;
				}
			}
			else {
				if (!(0 < RGBgains.R && 0 < RGBgains.G && 0 < RGBgains.B))
				{
					return;
				}
			}
			
			// RGBゲインから色空間のEVの値に変換する
			float x = 0;
			float y = 0;
			CalcurateAutoAdjustSetting.RGBtoXY(RGBgains, out x, out y);
			
			// 色空間のEVの値から色空間の中心値に変換する
			m_CenterX = (int)(x * m_Scale / 2);
			m_CenterY = (int)(y * m_Scale / 2);
			if (m_bColorMixing)
			{
				m_CenterX = 0;
				m_CenterY = 0;
			}
			// UpdateAux gets the unpanned coordinates, so the gains depend only on the point, not
			// on the view.
			UpdateAux(x, y);
		}
		
		//[private]XYからカラーフィルターの値を更新
		private void UpdateAux(float x, float y)
		{
			if (m_bColorMixing)
			{
				// ここで○(白丸)の座標更新や、値の更新等を行なう。
				int w = this.Width;
				int h = this.Height;
				// Polar coordinates of the click around the control center, with y flipped so up
				// is positive. maxr is 0.9 of the half size, 44.1 for a 98-pixel control.
				double dx = m_clickX_bw - w / 2.0;//色座標から中心に原点を移動
				double dy = -(m_clickY_bw - h / 2.0);
				double maxr = 0.5f * 1.8f * Math.Max(w,h)/2; //原点からカラーミキシング領域の端までの距離
				double r = Math.Min (maxr, Math.Sqrt (dx * dx + dy * dy ));  //元の矢印の距離
				double theta = 0;
				// Gives degrees in 0..360: a click straight right (dy = 0) gives 180 + 180 = 360,
				// and straight up gives 180 + 90 = 270.
				theta = 180.0 + Math.Atan2 ( dy, -dx ) * 180.0 / Math.PI + 0.0; //元の矢印の色相  ← ゼロ点の座標系が色空間座標系と90度ずれとる

				// 矢印の座標をRGBフィルタ座標に変換するばい
				theta = LanveNor.Common.CalcurateAutoAdjustSetting.getColorMixingAngle(dx, dy, theta);
				FColorFloat tmp = LanveNor.Common.CalcurateAutoAdjustSetting.getColorMixingGains(dx, dy, theta); //矢印の座標(カラフィルタ座標系) 極座標かんまんまん

				FColorFloat g3a = new FColorFloat(0.3333333333333333, 0.3333333333333333, 0.3333333333333333);
				// Blends linearly from neutral 1/3 gains at the center to the full angle gains at
				// maxr or beyond.
				double rr_d = Math.Min(1, r / maxr);
				tmp.R = (1.0-rr_d)*g3a.R + rr_d*tmp.R;
				tmp.G = (1.0-rr_d)*g3a.G + rr_d*tmp.G;
				tmp.B = (1.0-rr_d)*g3a.B + rr_d*tmp.B; //矢印の座標(カラフィルタ座標系) 極座標かんまんまん <-ここまでで正規化されていないばい

				//色調と合計で作る
				var rr1 = 1.0f;
				// R and G are rounded to hundredths and B takes the remainder, so the three sum to
				// exactly 1; 0.3349 becomes 0.33.
				tmp.R = (int)(tmp.R * 100 / rr1 + 0.5) * (rr1/100);
				tmp.G = (int)(tmp.G * 100 / rr1 + 0.5) * (rr1/100);
				tmp.B = (1 - (tmp.R + tmp.G));

				// A click beyond half the control size is pulled back onto radius r along theta,
				// with the quadrant deciding the signs, so the stored click and marker stay inside
				// the palette.
				if (Math.Sqrt (dx * dx + dy * dy) > (Math.Max(w,h)/2)) { //原点から端までより遠ければ
					double tahen1_d = Math.Tan ( 2.0f * Math.PI * theta / 360 );  //y=tanθxのtanハランの2.0は調整が必要
					dx = Math.Pow ( r * r / ( 1.0 + tahen1_d * tahen1_d ), 0.5 ); //ここに矢印座標のx座標入れるのね
					dy = Math.Pow ( r * r - dx * dx, 0.5 );
					if ( 0 <= theta && 90 >= theta )
					{
						dx *= 1;
						dy *= -1;
					}
					else if ( 90 < theta && 180 >= theta )
					{
						dx *= -1;
						dy *= -1;
					}
					else if ( 180 < theta && 270 >= theta )
					{
						dx *= -1;
						dy *= 1;
					}
					else if ( 270 < theta && 360 >= theta )
					{
						dx *= 1;
						dy *= 1;
					}
					m_clickX_bw = (float)( dx + w / 2.0 );
					m_clickY_bw = (float)( dy + h / 2.0 );
					if ( m_pImage != null )
					{
						m_x_bw = ((float)( m_clickX_bw + m_CenterX ) - ((float)m_pImage.Width  - 1.0f) / 2.0f) / m_Scale;
						m_y_bw = ((float)( m_clickY_bw + m_CenterY ) - ((float)m_pImage.Height - 1.0f) / 2.0f) / m_Scale;
					}
					else {
						// 48.5 is (98-1)/2, the image center for the designer's 98-pixel size,
						// used when no image has been painted yet.
						m_x_bw = ((float)( m_clickX_bw + m_CenterX )-48.5f) / m_Scale;
						m_y_bw = ((float)( m_clickY_bw + m_CenterY )-48.5f) / m_Scale;
					}
				}

				// ここまでで、カラーミキシングによる色計算は終了。
				// 値を格納する。
				m_RGB_bw = tmp;
			}

			// whitebalanceテーブル呼び出しの処理
			FColorFloat ff = new FColorFloat();
			// The white-balance mapping runs in both modes; it feeds m_CMY and the change check.
			CalcurateAutoAdjustSetting.XYtoRGB(x, y, m_bColorMixing, ref ff);

			// 結果のrgbを正規化
			double max_color = Math.Max(ff.R, ff.G);
			// Scales so the largest gain becomes 1; (0.5, 0.8, 0.4) becomes (0.625, 1, 0.5).
			max_color = 1/Math.Max(ff.B, max_color);
			ff *= max_color;

			// 値が変わったときだけイベント発生し，値を更新

			FColorInt cmyfilterold = m_CMY;
			m_CMY = LanveNor.Common.CalcurateAutoAdjustSetting.RGBGainsToCMYFilter(ff);
			
			//-------------------
			// whitebalanceテーブル呼び出し処理ここまで
			//-------------------

			if (m_CMY.R != cmyfilterold.R ||
				m_CMY.G != cmyfilterold.G ||
				m_CMY.B != cmyfilterold.B)
			{
				// Re-derived from CMY, so m_RGB always matches a representable filter setting.
				m_RGB = CalcurateAutoAdjustSetting.CMYFilterToRGBGains(m_CMY);
				if (valueChanged != null)
				{
					valueChanged(this, null);
				}

				// Refresh repaints synchronously so the marker follows the drag at once.
				this.Refresh();
			}
		}

		/// <summary>
		/// 値変更時処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void CtmColorAdjust_valueChanged(object sender, EventArgs e)
		{
			// 一括設定用関数のコールバック
			if (m_CbPaletteParamBatch != null)
			{
				// Values come through RGB, so they depend on the mode; returning here skips the
				// normal callback.
				AdjustChangeParam adjustChangeParam = new AdjustChangeParam();
				adjustChangeParam.floatR = (float)RGB.R;
				adjustChangeParam.floatG = (float)RGB.G;
				adjustChangeParam.floatB = (float)RGB.B;

				m_CbPaletteParamBatch.Invoke(m_Id, adjustChangeParam);

				// Disposed right after the call, so a callback must not keep the object.
				adjustChangeParam.Dispose();
				return;
			}
			
			// 通常用関数のコールバック
			if (m_CbPaletteParam != null)
			{
				AdjustChangeParam adjustChangeParam = new AdjustChangeParam();
				adjustChangeParam.floatR = (float)RGB.R;
				adjustChangeParam.floatG = (float)RGB.G;
				adjustChangeParam.floatB = (float)RGB.B;

				m_CbPaletteParam(m_Id, adjustChangeParam);

				adjustChangeParam.Dispose();
			}
		}

		#region フィルタグレード文字列の取得

		// ホワイトバランスシーケンス実行用filter grade文字列の取得(for ホワイトバランスパレット)
		public String GetFilterString()
		{
			// Reads m_RGB in both modes, not the mode-dependent RGB property.
			return LanveNor.Common.CalcurateAutoAdjustSetting.RGBGainsToCCString(m_RGB);
		}

		#endregion

		//[public]色空間のカラーフィルタ値を取得
		public FColorFloat RGB
		{
			get {
				if ( !m_bColorMixing ) {
					return m_RGB;
				}
				else {
					return m_RGB_bw;
				}
			}
		}
		
		//--------------------
		//[private]イベント
		//--------------------
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Skipped while the constructor is still in InitializeComponent, before the first
			// render, which avoids rendering twice.
			if (m_pBigImage != null)
			{
				MakeBigColorSpaceImage();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

			// Rebuilt before each draw so it matches the current pan and size.
			MakeColorSpaceImage();

			if (m_pImage != null)
			{
				{
					//-------------------
					// 色空間を描画する。
					//-------------------
					// 描画先
					Rectangle dest = this.ClientRectangle;
					
					// 描画元
					Rectangle src = new Rectangle(0, 0, 0, 0);
					src.Width  = m_pImage.Width;
					src.Height = m_pImage.Height;

					// 描画する。
					if (!dest.IsEmpty)
					{
						e.Graphics.DrawImage(m_pImage, dest, src, GraphicsUnit.Pixel);
					}
				}
			
				{
					// ここでは、色空間に表示する ○ マークへの描画処理を行なう。
					
					// RGBゲインの値から色空間の中心値に変換する
					float x, y;
					// In white-balance mode the marker follows m_RGB; in color-mixing mode it uses
					// the scaled position saved from the click.
					CalcurateAutoAdjustSetting.RGBtoXY(m_RGB, out x, out y);
					if (m_bColorMixing) {
						x = m_x_bw;
						y = m_y_bw;
					}

					// x, y座標に対応する描画エリアのint型座標を計算する。
					int sx = ConvertScaledFloatToWndCoord(x, m_Scale, m_CenterX, m_pImage.Width);
					int sy = ConvertScaledFloatToWndCoord(y, m_Scale, m_CenterY, m_pImage.Height);

					{
						// |画面の中心位置 - XY座標の指す位置へのベクトル|を計算
						int r = m_pImage.Width / 2;
						int rx = sx - r;
						int ry = sy - m_pImage.Height / 2;

						// ベクトル計算の結果 カラーパレットの内側を指す場合のみ描画する
						// (画像描画位置はパレットの外に描画しない。)
						if (rx * rx + ry * ry < r * r)
						{
							// 描画先計算
							Rectangle dest = this.Bounds;
							dest.X = sx - m_pUiPmO.Width / 2;
							dest.Width = m_pUiPmO.Width;
							dest.Y = sy - m_pUiPmO.Height / 2;
							dest.Height = m_pUiPmO.Height;

							// 描画元
							Rectangle src = new Rectangle(0, 0, 0, 0);
							src.Width = m_pUiPmO.Width;
							src.Height = m_pUiPmO.Height;

							e.Graphics.DrawImage(m_pUiPmO, dest, src, GraphicsUnit.Pixel);
						}
					}
				}			
			}
		}
		
		private void MakeColorSpaceImage()
		{
			int cx = Bounds.Width;
			int cy = Bounds.Height;

			// 事前にメモリを確保しておく。
			if (m_pImage != null)
			{
				m_pImage.Dispose();
				m_pImage = null;
			}
			m_pImage = new Bitmap(cx, cy);
			if (m_pImage == null)
				return;

			// パレット座標の計算 std::copy意識
			int baseX = m_CenterX + (m_pBigImage.Width / 2 - (cx - 1) / 2);
			int baseY = m_CenterY + (m_pBigImage.Height / 2 - (cy - 1) / 2);
			if (m_bColorMixing)
			{
				// For 197 and 98 this is 98-48 = 50, so the window shows the middle of the mixing
				// image.
				baseX = m_pBigImage.Width / 2 - (cx - 1) / 2;
				baseY = m_pBigImage.Height / 2 - (cy - 1) / 2;
			}
			
			//外に描く
			for (int y = 0; y < cy ; y++)
			{
				for (int x = 0; x < cx ; x++)
				{
					m_pImage.SetPixel(x, y, m_pBigImage.GetPixel(x+baseX, y+baseY));
					//-----------

					double scaled_x;
					double scaled_y;
					// Normalizes by the window size, so the edges are about ±0.5; pixels at
					// squared distance 0.23 or more (radius ≈ 0.48) take the fill color, and the
					// corners always do.
					scaled_x = ConvertWndCoordToScaledFloat(x, cx, 0, cx);
					scaled_y = ConvertWndCoordToScaledFloat(y, cy, 0, cy);
					//円の範囲外は背景色で塗りつぶす
					if (scaled_x * scaled_x + scaled_y * scaled_y >= 0.23) {
						m_pImage.SetPixel(x, y, m_FillColor);
					}
				}
			}
		}

		//--------------------
		// マウスカーソルが動いた場合に呼び出されるコールバック関数
		//--------------------
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Recorded even when not dragging.
			m_iX_bw = e.Location.X;
			m_iY_bw = e.Location.Y;

			if (m_Moving_RGB)
			{
				UpdateFromXY(m_iX_bw, m_iY_bw);
			}
		}
		
		private void UpdateFromXY(int iX, int iY)
		{
			// マウスの座標を色空間の座標系に変換する処理を行なう。
			m_clickX_bw = iX;
			m_clickY_bw = iY;
			// Reads m_pImage's size, which exists only after a paint, so this relies on the
			// control having painted at least once.
			double x = ConvertWndCoordToScaledFloat(iX, m_Scale, m_CenterX, m_pImage.Width);
			double y = ConvertWndCoordToScaledFloat(iY, m_Scale, m_CenterY, m_pImage.Height);
			
			m_x_bw = (float)x;
			m_y_bw = (float)y;
			UpdateAux((float)x, (float)y);
			if (! m_bColorMixing)
			{
				// Values are updated first, then the palette pans toward the click for the next
				// paint.
				SetCenter(iX, iY);
			}
		}
		
		//--------------------
		// マウスが押された場合に呼び出されるコールバック関数
		//--------------------
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_iX_bw = e.Location.X;
			m_iY_bw = e.Location.Y;
			m_Moving_RGB = true;
			UpdateFromXY(m_iX_bw, m_iY_bw);
		}

		//--------------------
		// マウスが離された場合に呼び出されるコールバック関数
		//--------------------
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_iX_bw = e.Location.X;
			m_iY_bw = e.Location.Y;

			if (m_Moving_RGB) {
				m_Moving_RGB = false;
			}
		}

		private void SetCenter(int x, int y)
		{
			// From the center with fx = 0.5: 0.7*0.5 = 0.35, dist = 0.3, target = 2*0.3*0.35*110 =
			// 23.1. That is not closer than 0 and below the 55 limit, so the center moves
			// (int)11.55 = 11 pixels.
			double fx = ConvertWndCoordToScaledFloat(x, m_Scale, m_CenterX, m_pImage.Width);
			double fy = ConvertWndCoordToScaledFloat(y, m_Scale, m_CenterY, m_pImage.Height);
			
			// 70%に上限を押さえる10%移動まで ０−> +1 をスケーリングすると −* から −1 まで移動できる
			fx = 0.7 * fx - (m_CenterX / m_Scale);
			fy = 0.7 * fy - (m_CenterY / m_Scale);
			
			// Points within 0.05 of the current center give dist ≤ 0 and cause no pan.
			double dist = Math.Sqrt(fx * fx + fy * fy) - 0.05;
			if (dist > 0)
			{
				fx = m_CenterX + 2 * dist * fx * m_Scale;
				fy = m_CenterY + 2 * dist * fy * m_Scale;
				
				// A target closer to the origin than the current center is taken at once;
				// otherwise it is limited to radius m_Scale/2 and only half the step is taken.
				if (fx * fx + fy * fy < m_CenterX * m_CenterX + m_CenterY * m_CenterY)
				{
					// 2倍値を７０％に狭めて移動を10%もしくは、
					// 内部で移動し終たらないときはフル移動を抑制する

					m_CenterX = (int)fx;
					m_CenterY = (int)fy;
				}
				else {
					if (fx * fx + fy * fy > m_Scale * m_Scale / 4.0)
					{
						double k = Math.Sqrt(m_Scale * m_Scale/4.0 / (fx * fx + fy * fy));
						fx *= k;
						fy *= k;
					}
					// 半分を限界にして移動
					m_CenterX += (int)(0.5 * (fx - m_CenterX));
					m_CenterY += (int)(0.5 * (fy - m_CenterY));
					
				}
				if (m_bColorMixing)
				{
					m_CenterX = 0;
					m_CenterY = 0;
				}
				// Invalidated only when a pan was computed.
				Invalidate();
			}
		}
		
		//--------------------
		//リセットボタン押下時に呼び出される関数
		//--------------------
		public void Reset(bool isInit)
		{
			// In zero-reset mode, or on initialization, the value goes to neutral gains and the
			// click point goes to the center, so UpdateAux sees dx = dy = 0.
			if (CommonPreference.eResetMode == EPaletteReset.E_PALETTE_RESET_0_RESET || isInit)
			{
				if (m_bColorMixing) {
					//0ボタンが押された状態（カラーミキシングの場合）
					m_RGB_bw = new FColorFloat(0.329986572265625, 0.329986572265625, 0.34002685546875);
				}
				else {
					//0ボタンが押された状態（ホワイトバランスの場合）
					m_RGB_bw = new FColorFloat(0.3333333333333333,0.3333333333333333,0.3333333333333333);
				}
				m_x_bw = 0;
				m_y_bw = 0;
				m_clickX_bw = this.Bounds.Width/2f;
				m_clickY_bw = this.Bounds.Height/2f;
			
				UpdateFromRGBgains(m_RGB_bw);
			}
			else
			{
				if (m_bColorMixing) {
					// Raw values in color-mixing mode go through SetGrayBalance, so the click
					// position is derived from the gains.
					m_RGB_bw = new FColorFloat (m_usCaptResetRed, m_usCaptResetGreen, m_usCaptResetBlue);
					SetGrayBalance(m_RGB_bw);
				}
				else {
					m_RGB_bw = new FColorFloat (m_usCaptResetRed / 32768.0f, m_usCaptResetGreen / 32768.0f, m_usCaptResetBlue / 32768.0f);
					UpdateFromRGBgains(m_RGB_bw);
				}
			}

			this.Invalidate();
		}
		
		//--------------------
		//ｸﾞﾚｲﾎﾞﾀﾝ押下時に呼び出される関数
		//--------------------
		public void SetGrayBalance(FColorFloat cfColorAdjust)
		{
			if ( m_bColorMixing ) {
				// The helper writes the click and scaled marker coordinates through the ref fields
				// before the gains are applied.
				LanveNor.Common.CalcurateAutoAdjustSetting.SetGrayBalanceOnBlacknWhite(cfColorAdjust, this.Height, this.Width, m_CenterX, m_CenterY, m_Scale, ref m_clickX_bw, ref m_clickY_bw, ref m_x_bw, ref m_y_bw);
			}

			UpdateFromRGBgains ( cfColorAdjust );
		}
		
		//--------------------
		//ｶｰｿﾙｷｰ押下時に呼び出される関数
		//--------------------
		public void UpdateFromKey(int iX, int iY)
		{
			if (m_bColorMixing)
			{
				// The click moves one pixel per key press; X is kept within 1..Width-1, and Y is
				// bounded only by UpdateAux's pull-back.
				int tempKeyX	= (int)m_clickX_bw + iX;
				int tempKeyY	= (int)m_clickY_bw + iY;
				if (tempKeyX <= 0)							tempKeyX = 1;
				if (tempKeyX >= this.Bounds.Width)		tempKeyX = this.Bounds.Width - 1;
				UpdateFromXY(tempKeyX, tempKeyY);
			}
			else
			{
				// White balance steps from the current CMY filter through the helper, not by
				// moving the pixel position.
				FColorFloat tempFcf = LanveNor.Common.CalcurateAutoAdjustSetting.MonoTorningUpdateFromKey(iX, iY, m_CMY);
				UpdateFromRGBgains(tempFcf);
			}
		}
		
		//--------------------
		//カーソルキー押下時の処理
		//--------------------
		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
				{
					UpdateFromKey(0, -1);
					break;
				}
				case Keys.Left:
				{
					UpdateFromKey(-1, 0);
					break;
				}
				case Keys.Right:
				{
					UpdateFromKey(1, 0);
					break;
				}
				case Keys.Down:
				{
					UpdateFromKey(0, 1);
					break;
				}
				default:
				{
					base.ProcessDialogKey(keyData);
					break;
				}
			}
			
			// Returns true for every key, including ones passed to the base, so all dialog keys
			// are reported as handled.
			return true;//テンキーも読み取りたいのだが、どうやらtrueを返しても呼び出し元でテンキー（カーソルキー）を読み取る方法が無いようだ。
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		
		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナのサポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CtmColorAdjust
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Name = "CtmColorAdjust";
			this.Size = new System.Drawing.Size(98, 98);
			this.ResumeLayout(false);

		}
		#endregion
    }
}
