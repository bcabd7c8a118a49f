/*
 * A tone-curve editing control: a luminance histogram with a grid over it forms the base image,
 * and the current curve is drawn on a copy of it. When a zone is hovered or dragged, the shaded
 * band between that zone's lower and upper bounding curves is drawn as well. A four-segment limit
 * bar sits below, driven by the slider's Point1 to Point5. Slider changes repaint the bar, update
 * the labels, pass the value to the logic object and redraw the curve. Mouse moves over the
 * picture map X to zone 1-4, and drags raise ToneCurveDragging. m_ImageHistgram, m_ActiveAdjust,
 * m_nCurveDragAdj and dotCurveMouseDragingData are shared between these paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Control;
using PPCommon = LanveNor.Common;
using Logic = LanveNor.UiParts.ToneCurve.Logics.CtmToneCurveLogic;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{
    public partial class CtmToneCurve : UserControl {
        //リミットバー配色
        private readonly Color m_ColorHistgram = Color.FromArgb(255, 80, 80, 80);
        /// <summary>
        /// Semi-transparent white used in makeToneCurveImage to fill the band between the two
        /// bounding curves of the active zone.
        /// </summary>
        private readonly Color m_ColorCurveBack = Color.FromArgb(128, 255, 255, 255);
        /// <summary>
        /// The four limit-bar segments are filled left to right with these brushes, going from
        /// black to light gray, in drawLimitBarImage.
        /// </summary>
        private readonly SolidBrush m_BrudhLimit1 = new SolidBrush(Color.FromArgb(0, 0, 0));
        private readonly SolidBrush m_BrudhLimit2 = new SolidBrush(Color.FromArgb(80, 80, 80));
        private readonly SolidBrush m_BrudhLimit3 = new SolidBrush(Color.FromArgb(128, 128, 128));
        private readonly SolidBrush m_BrudhLimit4 = new SolidBrush(Color.FromArgb(192, 192, 192));
        // ToneCurve Sigma系 等高線テンション
        private readonly float m_CurveTension = 0.5f;

        /// <summary>
        /// Besides drawing curves, this pen's colour is what makeToneCurveImage searches for, pixel
        /// by pixel, in its scratch bitmaps to locate the bounding curves. A curve drawn in those
        /// bitmaps with a different pen colour would not be found.
        /// </summary>
        private readonly Pen m_PenCurve = new Pen(Color.FromArgb(54, 54, 54), 1.5f);
        /// <summary>
        /// Its dash pattern is set in the constructor; this pen draws the snapshot of the curve
        /// taken when a drag starts.
        /// </summary>
        private Pen m_PenCurveDash = new Pen(Color.FromArgb(54, 54, 54), 1.5f);
        // ToneCurve Dortanex PP5/Canon DPP等がリファレンスモードのとき、プリセットカーブを描画するPen
        readonly Pen PRESET_PEN = new Pen(Color.FromArgb(255, 255, 255), 1.5f);

        /// <summary>
        /// Mouse position at the start of a drag; the vertical offset passed to ToneCurveDragging
        /// is measured from its Y.
        /// </summary>
        private Point DraggingPos = Point.Empty;
        /// <summary>
        /// Zone 1-4 being dragged, or 0 when no drag is active; set in picBox_MouseDown and reset
        /// on mouse up or leave.
        /// </summary>
        private int m_nCurveDragAdj;//トーンカーブドラッグ中フラグ
        /// <summary>
        /// Base image for every curve redraw: drawToneCurveImage copies it and never disposes it,
        /// because it is reused on the next redraw.
        /// </summary>
        private System.Drawing.Image m_ImageHistgram;//ヒストグラム画像
        /// <summary>
        /// Written only by SetData.
        /// </summary>
        private uint m_iTotalPixels;//総ピクセル数
        /// <summary>
        /// Zone 1-4 under the mouse (0 for none); it decides which band makeToneCurveImage shades.
        /// </summary>
        private int m_ActiveAdjust = 0;//AdjustPoints中であるか
        /// <summary>
        /// Constants for CompressedValue and RibbonTop; with iNORMAL at 100, CompressedValue maps 0
        /// to 0 and 1 to 1.
        /// </summary>
        private float iNORMAL = 100.0f;
        private float TOPFACTOR = 1.2f;
        private int RIBBONUP;
        /// <summary>
        /// Pixel offsets: RibbonTop subtracts RIBBONUP (0 by default) and RibbonBot adds
        /// RIBBONDOWN.
        /// </summary>
        private int RIBBONDOWN = 2;

        /// <summary>
        /// Indexed by slider id: ids 1 to 5 match getLimitSliderValue's cases, and index 0 holds
        /// UnKnown so the ids line up.
        /// </summary>
        private readonly List<Logic.AreaRangeType> ctmLimitSliderIdToAdjustTypeList
            = new List<Logic.AreaRangeType>() {
                Logic.AreaRangeType.UnKnown,
                Logic.AreaRangeType.Start,
                Logic.AreaRangeType.ShadowDark,
                Logic.AreaRangeType.DarkLight,
                Logic.AreaRangeType.LightHighLight,
                Logic.AreaRangeType.End,
            };

        /// <summary>
        /// Holds the curve points and adjustment state; built in the constructor, so every property
        /// below forwards to it only after construction.
        /// </summary>
        private Logic logic;
        private bool m_isReviewWindow;
        /// <summary>
        /// Setting this also sets logic.IsBatchDisplay to the opposite value; when true,
        /// makeToneCurveImage may also draw the preset curve.
        /// </summary>
        public bool IsReviewWindow
        {
            get { return m_isReviewWindow; }
            set
            {
                m_isReviewWindow = value;
                this.logic.IsBatchDisplay = !value;
            }
        }

        // ToneCurve . ドラッグで変化中カーブ座標(AdjustPointsのドラッグ・変化前の値)
        private Point[] dotCurveMouseDragingData = null;

        /// <summary>AdjustPoints制御用プロパティ。見かけはドラッグ捜査無い場合/正時は無値</summary>
		public int CurveAdjust1 { set { logic.updateAdjustSlider(Logic.AreaAdjustType.Shadow, value); } }

        /// <summary>AdjustPoints制御用プロパティ。見かけはドラッグ捜査無い場合/正時は無値</summary>
		public int CurveAdjust2 { set { logic.updateAdjustSlider(Logic.AreaAdjustType.Dark, value); } }

        /// <summary>AdjustPoints制御用プロパティ。見かけはドラッグ捜査無い場合/正時は無値</summary>
		public int CurveAdjust3 { set { logic.updateAdjustSlider(Logic.AreaAdjustType.Light, value); } }

        /// <summary>AdjustPoints制御用プロパティ。見かけはドラッグ捜査無い場合/正時は無値</summary>
		public int CurveAdjust4 { set { logic.updateAdjustSlider(Logic.AreaAdjustType.HighLight, value); } }

        /// <summary>AdjustPoints制御用プロパティ。見かけドラッグ捜査での他コントロールの引き継ぎ用と考えてOK</summary>
		public int ActiveAdjust
        {
            // Only stores the zone; nothing is redrawn until the next drawToneCurveImage call.
            set
            {
                m_ActiveAdjust = value;
            }
        }

        /// <summary>AdjustParameter制御用プロパティ。</summary>
		public LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
        {
            // Passed straight to the logic object; the curve is not redrawn here.
            set { logic.AdjustParam = value; }
        }

        /// <summary>AdjustParameter制御用プロパティ。</summary>
		public LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            // Passed straight to the logic object; no redraw happens.
            set { logic.CapabilityData = value; }
        }
        
        /// <summary>
        /// When false, viewHist does nothing and drawToneCurveImage overlays the grayed-out image
        /// instead of the curve.
        /// </summary>
        public bool mCanShow = false;   //表示して良いかどうか。カメラトポ自由の為だけに使用。

        //ToneCurveRefreshイベント
        public delegate void ToneCurveDragHandler(int nPos, int nVal);
        /// <summary>
        /// Raised from picBox_MouseMove during a drag, with the active zone and the pixels moved
        /// upward since the press (press at y 80, now at y 50, gives 30).
        /// </summary>
        public event ToneCurveDragHandler ToneCurveDragging;

        /// <summary>
        /// 連動コントロールを解除するためのイベント
        /// </summary>
        public void reset(Dictionary<Logic.AreaAdjustType, int> areaAdjusts)
        {
            // The X of each of the five reset points becomes one slider value, in order Value1 to
            // Value5.
            Point[] limitPoints = this.logic.resetRangePoints;

            // With any count other than five, the sliders and the area adjustments are both left
            // unchanged, because the loop below is skipped too.
            if (limitPoints.Count() != 5)
            {
                return;
            }

            this.ctmLimitSlider.Value1 = limitPoints[0].X;
            this.ctmLimitSlider.Value2 = limitPoints[1].X;
            this.ctmLimitSlider.Value3 = limitPoints[2].X;
            this.ctmLimitSlider.Value4 = limitPoints[3].X;
            this.ctmLimitSlider.Value5 = limitPoints[4].X;

            // Each zone adjustment is forwarded to the logic in the dictionary's enumeration
            // order.
            foreach (var areaAdjust in areaAdjusts)
            {
                this.logic.updateAdjustSlider(areaAdjust.Key, areaAdjust.Value);
            }
        }

        /// <summary>コンストラクタ</summary>
		public CtmToneCurve() {
            
            //コンポーネント初期化
            this.InitializeComponent();
            
            //ダブルバッファでチラつきを防止
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Together with the flags below, the control is painted in WM_PAINT through a double
            // buffer and repainted on every resize.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			//破線ペンを生成
            this.m_PenCurveDash.DashStyle = DashStyle.Dash;
            // Dash lengths are multiples of the pen width: 3 on and 2 off at width 1.5 gives
            // 4.5-pixel dashes and 3-pixel gaps.
            this.m_PenCurveDash.DashPattern = new float[] { 3, 2 };

            //SliderControl連動用イベントをセット
            this.ctmLimitSlider.ChangeSliderValue += new CtmLimitSlider.ChangeValueHandler(ctmLimitSlider_ChangeSliderValue);
            // Slider events redraw the bar and curve and fill the title and value labels.
            this.ctmLimitSlider.SliderMouseEnter += new CtmLimitSlider.SliderMouseEnterHandler(ctmLimitSlider_MouseEnter);
            this.ctmLimitSlider.SliderMouseLeave += new CtmLimitSlider.SliderMouseLeaveHandler(ctmLimitSlider_MouseLeave);

            //イベントを設定
            this.picBox.MouseUp += new MouseEventHandler(picBox_MouseUp);
            // These picture-box handlers implement hover highlighting and drag start and end.
            this.picBox.MouseDown += new MouseEventHandler(picBox_MouseDown);
            this.picBox.MouseMove += new MouseEventHandler(picBox_MouseMove);
            // The order of the steps below matters. initHist must set m_ImageHistgram before
            // drawToneCurveImage copies it, and the logic object is sized from the 222 by 211
            // control that InitializeComponent has already set up.
            this.picBox.MouseLeave += new EventHandler(picBox_MouseLeave);
            
            // ヒストグラム初期生成
            this.initHist();

            //ToneCurveのロジック始動
            this.logic = new Logic(
				new Point(this.Width, this.Height)
			);

            //リミットバーの再描画
            this.drawLimitBarImage();

            //ToneCurveの再描画
            this.drawToneCurveImage();
        }

        /// <summary>ヒストグラム初期生成メソッド
        /// ロード時にtone_back_gridを描画</summary>
		public void initHist() {
            //Tone Background<-GridImage
            this.m_ImageHistgram = LanveNor.Properties.Resources.tone_grid;

            //ヒストグラム+グリッド
            this.picBox.Image = this.m_ImageHistgram;
        }

        /// <summary>ヒストグラムを表示するメソッド.</summary>
		/// <param name="orgImage">ヒストグラム表示用オリジナル画像</param>
		public void SetData(Image orgImage) {
            // Sets m_iTotalPixels from a fixed 128 by 255 area, which gives 32640.
            int nWidth = 128, nHeight = 255;
            m_iTotalPixels = (uint)(nHeight * nWidth);
        }

        /// <summary>ヒストグラムを表示するメソッド.</summary>
		/// <param name="piLumaCounts">128区間に分けた輝度ヒストグラム</param>
		public void viewHist(int[] piLumaCounts) {
            // While mCanShow is false, the histogram and curve stay as they are.
            if (mCanShow) {
                //ヒストグラム再描画
                Image imgHist = makeHistogramImage(piLumaCounts, picBox.ClientRectangle);
                Image imgGrid = LanveNor.Properties.Resources.tone_grid;
                // The grid is drawn after the histogram bars so the grid lines lie on top of them.
                Graphics g = Graphics.FromImage(imgHist);
                g.DrawImage(imgGrid, 0, 0, imgGrid.Width, imgGrid.Height);
                g.Dispose();
                imgGrid.Dispose();

                // The new histogram becomes the base image; drawToneCurveImage then puts a copy
                // with the curve into picBox, and this image is not disposed because it equals
                // m_ImageHistgram.
                this.m_ImageHistgram = imgHist;

                this.picBox.Image = imgHist;

                //ToneCurveの再描画
                this.drawToneCurveImage();

                // Refresh repaints right away instead of waiting for the next paint message.
                this.Refresh();
            }
        }

        /// <summary>
        /// 輝度ヒストグラム表示メソッド
        /// </summary>
        /// <param name="piLumaCounts">ヒストグラム構造体</param>
        /// <param name="displayRect">PictureBox描画矩形の大きさ</param>
        /// <returns></returns>
        public Image makeHistogramImage(int[] piLumaCounts, Rectangle displayRect) {
            // There is one column per luminance bin (128) and one row per display pixel. Counts
            // are used as bar heights in pixels without scaling, so a count at or above the
            // display height fills the whole column. piLumaCounts needs at least 128 entries.
            int orgWidth = 128, orgHeight = displayRect.Height;
            int[] lumaCount = piLumaCounts;	
            Bitmap srcHistogram = new Bitmap(orgWidth, orgHeight);
            int[] height = new int[128];
            for (int i = 0; i < 128; i++) {
                // height[i] is the row above the top of the bar: with a display height of 135 and
                // a count of 40 it is 95, so rows 96 to 134 (39 pixels) get filled.
                height[i] = orgHeight - piLumaCounts[i];
            }
            for (int x = 0; x < orgWidth; x++) {
                for (int y = 0; y < orgHeight; y++) {
                    // The test is strictly greater, so the row at height[x] itself stays
                    // transparent.
                    if (y > height[x]) {
                        srcHistogram.SetPixel(x, y, this.m_ColorHistgram);
                    }
                }
            }

            //新しいBitmapにコピー、接ぎ木用にスケーリング
            srcHistogram = new Bitmap(srcHistogram, displayRect.Width, displayRect.Height);

            // The 128-column image has been stretched to the display rectangle, so each bin spans
            // about one pixel per 128ths of the width.
            return srcHistogram;
        }

        /// <summary>圧縮値を求める.</summary>
		/// <param name="cfLinearValue">リミットバー対応線形値</param>
		/// <returns>リミットバー対応圧縮値</returns>
		private FColorFloat CompressedValue(FColorFloat cfLinearValue) {
            // For a single value x this is x(x+100)/(100x+1): 0 gives 0, 1 gives 101/101 = 1, and
            // 0.5 gives 50.25/51, about 0.985, so small inputs are raised steeply.
            return (cfLinearValue * (cfLinearValue + iNORMAL)) / (cfLinearValue * iNORMAL + 1);
        }

        /// <summary>リミットバー対応座標値生成/トップ座標算出.</summary>
		/// <param name="cfRatio">リミットバー対応線形値</param>
		/// <param name="height">表示用矩形枠の高さ</param>
		/// <returns>移動ラインのトップ座標</returns>
		private FColorInt RibbonTop(FColorFloat cfRatio, int height) {
            // Top Y is height minus compressed × 1.2 × height: at ratio 1 and height 135 that is
            // about -27, which is above the rectangle. RIBBONUP is then subtracted.
            FColorInt reth = new FColorInt(CompressedValue(cfRatio) * this.TOPFACTOR * -height + height);
            return reth - RIBBONUP;
        }

        /// <summary>
        /// リミットバー対応座標値生成/
        /// ボトム座標算出.
        /// </summary>
        /// <param name="cfRatio">リミットバー対応線形値</param>
        /// <param name="height">指定描画矩形枠の高さ</param>
        /// <returns>移動ライン(リミットバーと同色ライン)のトップ座標</returns>
        private FColorInt RibbonBot(FColorFloat cfRatio, int height) {
            // Bottom Y is height minus compressed × height, plus RIBBONDOWN: at height 135, ratio
            // 0 gives 137 and ratio 1 gives 2.
            FColorInt reth = new FColorInt(CompressedValue(cfRatio) * -height + height);
            return reth + RIBBONDOWN;
        }

        //リミットスライダ変更時のイベント
        private void ctmLimitSlider_ChangeSliderValue(int pos)
        {
            // The bar is repainted first so the new positions show. The labels are updated next,
            // and only then does the logic receive the value, so the curve redraw that follows
            // reads the updated points.
            drawLimitBarImage();
            ctmLimitSlider_MouseEnter(pos);

            // pos indexes ctmLimitSliderIdToAdjustTypeList, so it must lie between 0 and 5; pos 0
            // sends UnKnown with a value of -1.
            logic.updateAreaAdjust(ctmLimitSliderIdToAdjustTypeList[pos], getLimitSliderValue(pos));

            drawToneCurveImage();
        }

        /// <summary>
        /// Maps slider ids 1 to 5 to Value1 to Value5, and any other id to -1.
        /// </summary>
        private int getLimitSliderValue(int sliderId)
        {
            int sliderValue = -1;

            switch (sliderId)
            {
                case 1:
                    sliderValue = ctmLimitSlider.Value1;
                    break;
                case 2:
                    sliderValue = ctmLimitSlider.Value2;
                    break;
                case 3:
                    sliderValue = ctmLimitSlider.Value3;
                    break;
                case 4:
                    sliderValue = ctmLimitSlider.Value4;
                    break;
                case 5:
                    sliderValue = ctmLimitSlider.Value5;
                    break;
                default:
                    sliderValue = -1;
                    break;
            }

            return sliderValue;
        }

        /// <summary>CtmLimitBarImage制御メソッド.</summary>
		/// <remarks>CtmLimitSlider.Value1から5プロパティにアクセスして描画する。</remarks>
		public void drawLimitBarImage() {
            //リミットバー作成
            picBoxLimit.Image = new Bitmap(picBoxLimit.Width, picBoxLimit.Height);
            // A new bitmap is assigned to picBoxLimit.Image on each call; the background colour
            // (44,44,44) stays visible outside Point1 to Point5.
            Graphics g = Graphics.FromImage(picBoxLimit.Image);

            //リミットバー背景を描画
            SolidBrush back = new SolidBrush(picBoxLimit.BackColor);
            g.FillRectangle(back, picBoxLimit.DisplayRectangle);
            back.Dispose();

            // Each segment runs from one slider Point to the next. The Points are pixel X
            // positions and are also used as X in picBox, which shares picBoxLimit's left edge of
            // 51 in the layout.
            Rectangle dispRect1 = new Rectangle(ctmLimitSlider.Point1, 0, ctmLimitSlider.Point2 - ctmLimitSlider.Point1, picBoxLimit.Height);
            Rectangle dispRect2 = new Rectangle(ctmLimitSlider.Point2, 0, ctmLimitSlider.Point3 - ctmLimitSlider.Point2, picBoxLimit.Height);
            Rectangle dispRect3 = new Rectangle(ctmLimitSlider.Point3, 0, ctmLimitSlider.Point4 - ctmLimitSlider.Point3, picBoxLimit.Height);
            Rectangle dispRect4 = new Rectangle(ctmLimitSlider.Point4, 0, ctmLimitSlider.Point5 - ctmLimitSlider.Point4, picBoxLimit.Height);
            g.FillRectangle(m_BrudhLimit1, dispRect1);
            g.FillRectangle(m_BrudhLimit2, dispRect2);
            g.FillRectangle(m_BrudhLimit3, dispRect3);
            g.FillRectangle(m_BrudhLimit4, dispRect4);
            g.Dispose();
        }

        //リミットバーのマウス押下時のイベント
        private void ctmLimitSlider_MouseEnter(int pos)
        {
            // Both labels are cleared first, so slider ids 1 and 5, which have no case, leave them
            // blank.
            lblLimitTitle.Text = "";
            lblLimitValue.Text = "";
            switch (pos)
            {
                case 2:
                    // The title joins two string-table entries with " / ", each looked up from the
                    // name of the cast enum value; the value label shows the matching slider
                    // Value.
                    lblLimitTitle.Text = Utilities.Utility.getStringTxt(((PPCommon.StringTextEnums)4631).ToString()).Text
                            + " / " +
                            Utilities.Utility.getStringTxt(((PPCommon.StringTextEnums)4632).ToString()).Text;
                    lblLimitValue.Text = this.ctmLimitSlider.Value2.ToString();
                    break;

                case 3:
                    lblLimitTitle.Text = Utilities.Utility.getStringTxt(((PPCommon.StringTextEnums)4632).ToString()).Text
                            + " / " +
                            Utilities.Utility.getStringTxt(((PPCommon.StringTextEnums)4633).ToString()).Text;
                    lblLimitValue.Text = this.ctmLimitSlider.Value3.ToString();
                    break;

                case 4:
                    lblLimitTitle.Text = Utilities.Utility.getStringTxt(((PPCommon.StringTextEnums)4633).ToString()).Text
                            + " / " +
                            Utilities.Utility.getStringTxt(((PPCommon.StringTextEnums)4634).ToString()).Text;
                    lblLimitValue.Text = this.ctmLimitSlider.Value4.ToString();
                    break;
            }
            // Invalidate queues a repaint of this control so the label changes show.
            this.Invalidate();
        }

        //リミットバーのマウスリリースイベント
        private void ctmLimitSlider_MouseLeave()
        {
            // Leaving the slider clears both labels.
            lblLimitTitle.Text = "";
            lblLimitValue.Text = "";
            this.Invalidate();
        }

        /// <summary>ToneCurveImage制御メソッド.</summary>
		/// <remarks>ヒストグラムとグリッドの基本をベースボードとし
		/// 最上段にトーンカーブ調整後の画像を重ねて表示する。
		/// 引数は貧弱（無しもありえる）ので、externalから描く
		/// カーブの指定はカスタムプロパティ等で用意して貰いたい</remarks>
		public void drawToneCurveImage() {
            // Falls back to the picture box's current image if no histogram base has been set yet.
            if (this.m_ImageHistgram == null)
                this.m_ImageHistgram = this.picBox.Image;

            // Drawing happens on a copy so that the base image keeps no curve marks for later
            // redraws.
            Bitmap imgCurBase = new Bitmap(this.m_ImageHistgram);
            Graphics g = Graphics.FromImage(imgCurBase);

            // mCanShow chooses between the live curve image and the grayed-out overlay.
            if (mCanShow) {
                Image imgCurve = makeToneCurveImage(m_ActiveAdjust);
                g.DrawImage(imgCurve, 0, 0, imgCurve.Width, imgCurve.Height);
                imgCurve.Dispose();
            } else {
                //mCanShow == false & 連動解除時。
                Image imgCurve = LanveNor.Properties.Resources.tone_grayout;
                g.DrawImage(imgCurve, 0, 0, imgCurve.Width, imgCurve.Height);
                imgCurve.Dispose();
            }
            g.Dispose();

            // The old picture is disposed only if it is not the base image. Right after viewHist,
            // picBox.Image equals m_ImageHistgram, so it is kept.
            Image oldImage = this.picBox.Image;
            this.picBox.Image = imgCurBase;
            if (oldImage != null && oldImage != this.m_ImageHistgram)
                oldImage.Dispose();
        }
        
        #region ToneCurve関連
        /// <summary>
        /// Releasing the button ends any drag, clears the hover zone and redraws without the band
        /// or the dashed snapshot.
        /// </summary>
        private void picBox_MouseUp(object sender, MouseEventArgs e) {
            //ドラッグ中を解除
            this.dotCurveMouseDragingData = null;

            //ドラッグ中解除
            this.m_nCurveDragAdj = 0;
            this.m_ActiveAdjust = 0;

            //カーブ再描画
            this.drawToneCurveImage();
        }
        /// <summary>
        /// Only a left press starts a drag, and only when none is already active.
        /// </summary>
        private void picBox_MouseDown(object sender, MouseEventArgs e)  {
            //左クリック以外は返す
            if (e.Button != MouseButtons.Left)
                return;

			//カーブのクリック判定
			if (this.m_nCurveDragAdj == 0) {
                //トーンカーブドラッグ開始
                DraggingPos = Point.Empty;
                // A press outside zones 1-4 (result 0) starts no drag.
                int pos = checkToneCurvePos(e.X, e.Y);
                if (pos > 0) {
                    this.m_nCurveDragAdj = pos;
                    DraggingPos = e.Location;
                    // Snapshot of the current curve points; the dashed copy makes the pre-drag
                    // curve visible while dragging.
                    dotCurveMouseDragingData = this.logic.AdjustCurvePoints();
                }
            }
        }
        /// <summary>
        /// Without a drag, the curve is redrawn only when the hovered zone changes, not on every
        /// mouse move.
        /// </summary>
        private void picBox_MouseMove(object sender, MouseEventArgs e) {
            if (m_nCurveDragAdj == 0) {
                //マウスの位置が変わったとき、カーブを再描画する
                int activeAdjust = checkToneCurvePos(e.X, e.Y);
                if (this.m_ActiveAdjust != activeAdjust) {
                    this.m_ActiveAdjust = activeAdjust;
                    drawToneCurveImage();
                }
            } else if (this.ToneCurveDragging != null) {
                // During a drag, only the event is raised; this handler itself redraws nothing.
                ToneCurveDragging(this.m_ActiveAdjust, DraggingPos.Y - e.Y);
            }
        }

        // マウスが離れたのでToneCurveを再描画
        private void picBox_MouseLeave(object sender, EventArgs e) {
            //ドラッグ中を解除
            this.dotCurveMouseDragingData = null;

            //ドラッグ中解除
            this.m_nCurveDragAdj = 0;
            // Leaving the picture box cancels a drag in the same way as releasing the button.
            this.m_ActiveAdjust = 0;

            //カーブ再描画
            this.drawToneCurveImage();
        }

        /// <summary>toneCurveの操作したい領域を調べ0~4の整数で返す
        /// </summary>
        private int checkToneCurvePos(int posX, int posY) {
            int imageHeight = this.m_ImageHistgram.Height;
            // Y must lie between 0 and the image height inclusive, and X in the half-open range
            // from Point k to Point k+1. With Points 0,30,60,90,128, x = 30 gives zone 2 and x =
            // 128 gives 0.
            int adjustType = 0;

            // ToneCurveの描画対象が 0 以上 255 以『下』の場合
            if (0 <= posY && posY <= imageHeight)
            {

                //影部
                if (ctmLimitSlider.Point1 <= posX && posX < ctmLimitSlider.Point2)
                {
                    adjustType = 1;

                    // バー影部/中間部
                }
                else if (ctmLimitSlider.Point2 <= posX && posX < ctmLimitSlider.Point3)
                {
                    adjustType = 2;

                    // バー影中間部/中間部
                }
                else if (ctmLimitSlider.Point3 <= posX && posX < ctmLimitSlider.Point4)
                {
                    adjustType = 3;

                    // バー影中間部/ハイライト部
                }
                else if (ctmLimitSlider.Point4 <= posX && posX < ctmLimitSlider.Point5)
                {
                    adjustType = 4;

                }
            }

            //判定出来なかった場合は0が返却される
            return adjustType;
        }
        #endregion

        #region 変更 2012/07/13
        //トーンカーブを指定された色で描く
        public Image makeToneCurveImage(int nAdjust)
        {

            //ベースに使うPictureboxのサイズから色付けの下地用のImageを生成
            int width = this.m_ImageHistgram.Width;
            // The overlay has the same size as the base image because it is drawn at 0,0 over it.
            int height = this.m_ImageHistgram.Height;

            int x = 0, y = 0;

            //この画像にあとから描いていく
            Bitmap bitmap = new Bitmap(width, height);

            //リファレンスモード、プリセットカーブの描画
            void DrawPresetCurve()
            {
                // The preset curve is drawn only in the review window, and only when the logic
                // requests it. It sits above the band and below the current curve.
                if (this.IsReviewWindow && this.logic.isDrawPresetCurve)
                {
                    Graphics gAdjust = Graphics.FromImage(bitmap);
                    this.DrawToneCurve(gAdjust, PRESET_PEN, this.logic.PresetCurvePoints, m_CurveTension);
                    gAdjust.Dispose();
                }
            }

            //トーンカーブ固定の設定の場合
            if (nAdjust > 0)
            {
                //範囲を指定するlimitBarの座標を得る
                int fromBorder;
                int toBorder;
                // A zone's band runs from the middle of the zone before it to the middle of the
                // zone after it, using the bar ends at either side. With Points 0,32,64,96,128,
                // zone 2 spans 16 to 80. Halves are truncated by integer division.
                switch (nAdjust)
                {
                    case 1:
                        fromBorder = ctmLimitSlider.Point1;
                        toBorder = (ctmLimitSlider.Point2) + (((ctmLimitSlider.Point3) - (ctmLimitSlider.Point2)) / 2);
                        break;
                    case 2:
                        fromBorder = (ctmLimitSlider.Point1) + (((ctmLimitSlider.Point2) - (ctmLimitSlider.Point1)) / 2);
                        toBorder = (ctmLimitSlider.Point3) + (((ctmLimitSlider.Point4) - (ctmLimitSlider.Point3)) / 2);
                        break;
                    case 3:
                        fromBorder = (ctmLimitSlider.Point2) + (((ctmLimitSlider.Point3) - (ctmLimitSlider.Point2)) / 2);
                        toBorder = (ctmLimitSlider.Point4) + (((ctmLimitSlider.Point5) - (ctmLimitSlider.Point4)) / 2);
                        break;
                    case 4:
                        fromBorder = (ctmLimitSlider.Point3) + (((ctmLimitSlider.Point4) - (ctmLimitSlider.Point3)) / 2);
                        toBorder = ctmLimitSlider.Point5;
                        break;
                    default:
                        fromBorder = (ctmLimitSlider.Point1);
                        toBorder = (ctmLimitSlider.Point5);
                        break;
                }
                // Each scratch bitmap receives only one curve, so any pixel of the pen colour in
                // it belongs to that curve.
                Bitmap bitmapUpper = new Bitmap(width, height);
                Bitmap bitmapLower = new Bitmap(width, height);

                //上限カーブ作成
                Graphics gUpper = Graphics.FromImage(bitmapUpper);
                // The zone number minus one is cast to the adjust type. The LowerCurvePoints curve
                // goes into bitmapUpper, whose matches set yBottom.
                DrawToneCurve(gUpper, m_PenCurve, this.logic.LowerCurvePoints((Logic.AreaAdjustType)(nAdjust - 1)), m_CurveTension);

                gUpper.Dispose();

                //下限カーブ作成
                Graphics gLower = Graphics.FromImage(bitmapLower);
                // The UpperCurvePoints curve goes into bitmapLower, whose matches set yTop.
                DrawToneCurve(gLower, m_PenCurve, this.logic.UpperCurvePoints((Logic.AreaAdjustType)(nAdjust - 1)), m_CurveTension);

                gLower.Dispose();


                //上下limit内の色を塗りつぶす
                int yTop, yBottom;
                // The flags record whether each curve has been seen in the current column.
                bool break2;
                bool break3;
                for (x = fromBorder; x < toBorder; x++)
                {
                    yTop = 0;
                    yBottom = height - 1;
                    break3 = false;
                    break2 = false;
                    // The scan runs top-down and stops at the first row where both curves have
                    // been seen. Until then, each further matching row overwrites yTop or yBottom.
                    for (y = 0; y < height; y++)
                    {
                        if (bitmapLower.GetPixel(x, y) == m_PenCurve.Color)
                        {
                            yTop = y;
                            break2 = true;
                        }
                        if (bitmapUpper.GetPixel(x, y) == m_PenCurve.Color)
                        {
                            yBottom = y;
                            break3 = true;
                        }
                        if (break3 == true && break2 == true)
                        {
                            break;
                        }
                    }

                    // A column is filled only if at least one curve was found and yTop is above
                    // yBottom. If only the bitmapLower curve was found and it sits at row 0, the
                    // column is skipped. If a curve is missing, the fill reaches the top (0) or
                    // bottom (height-1) instead. For yTop 40 and yBottom 70, 31 pixels are filled.
                    if (break3 || break2)
                    {
                        if (yTop < yBottom)
                        {
                            if (break3 == false && break2 == true && yTop == 0)
                            {

                            }
                            else
                            {
                                for (y = yTop; y <= yBottom; y++)
                                {
                                    bitmap.SetPixel(x, y, m_ColorCurveBack);
                                }
                            }
                        }
                    }
                }
                bitmapUpper.Dispose();
                bitmapLower.Dispose();
                //リファレンスモード、プリセットカーブの描画
                DrawPresetCurve();
                //ドラッグ中点駒
                if (this.dotCurveMouseDragingData != null)
                {
                    //ドラッグ中は破線で表示
                    Graphics gDot = Graphics.FromImage(bitmap);
					// The dashed snapshot is drawn over the band and the preset curve, so the
					// curve from before the drag shows up while dragging.
					DrawToneCurve(gDot, m_PenCurveDash, this.dotCurveMouseDragingData, m_CurveTension);
                    gDot.Dispose();
                }
            }
            else
            {
                //リファレンスモード、プリセットカーブの描画
                DrawPresetCurve();
            }

            //グラフにベジェ曲線で上下limit内の線を描画
            Graphics g = Graphics.FromImage(bitmap);
            // The current curve is drawn last in every case, so it lies on top of the band, the
            // preset curve and the snapshot.
            DrawToneCurve(g, m_PenCurve, this.logic.AdjustCurvePoints(), m_CurveTension);
            g.Dispose();


            // The caller owns the bitmap; drawToneCurveImage disposes it after drawing it.
            return bitmap;

        }

        /// <summary>制御点に基づきベジェ曲線を描画.</summary>
        private void DrawToneCurve(Graphics g, Pen pen, Point[] src, float curveTension, bool bReverse = false)
        {
            // Each anchor i starts one cubic Bézier to anchor i+1, with control points from its
            // neighbours p0 and p3 (clamped at the ends). The control points come from the
            // distances between anchors raised to curveTension. The last anchor has i1 = i, so it
            // adds a zero-length segment. An empty array gives an empty path.
            PointF[] Anchor = new PointF[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                Anchor[i] = new PointF((float)src[i].X, (float)src[i].Y);
            }
            // MIN catches neighbours that coincide. At i = 0, p0 equals p1, so d01 is 0 and the
            // first control point is set to p2 (or to p1 when bReverse is set).
            double MIN = 0.00001, K = curveTension;
            GraphicsPath gp = new GraphicsPath();

            PointF ExPoint1 = new PointF();
            PointF ExPoint2 = new PointF();
            for (int i = 0; i < Anchor.Length; i++)
            {
                int i1 = i + 1 >= Anchor.Length ? (Anchor.Length - 1) : i + 1,
                    i2 = i1 + 1 >= Anchor.Length ? (Anchor.Length - 1) : i1 + 1,
                    i0 = i - 1 < 0 ? 0 : i - 1;
                PointF p0 = Anchor[i0], p1 = Anchor[i], p2 = Anchor[i1], p3 = Anchor[i2];
                double d01 = Math.Sqrt(Math.Pow(p1.X - p0.X, 2) + Math.Pow(p1.Y - p0.Y, 2)),
                        d12 = Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2)),
                        d23 = Math.Sqrt(Math.Pow(p3.X - p2.X, 2) + Math.Pow(p3.Y - p2.Y, 2));
                float d01k2 = (float)Math.Pow(d01, (K * 2)),
                        d01k1 = (float)Math.Pow(d01, K),
                        d12k2 = (float)Math.Pow(d12, (K * 2)),
                        d12k1 = (float)Math.Pow(d12, K),
                        d23k2 = (float)Math.Pow(d23, (K * 2)),
                        d23k1 = (float)Math.Pow(d23, K);
                // エルミート接線/切線
                if (Math.Abs(d01) < MIN)
                {
                    ExPoint1.X = bReverse ? p1.X : p2.X;
                    ExPoint1.Y = bReverse ? p1.Y : p2.Y;
                }
                else
                {
                    // This is a tangent weighted by distance raised to K. With d12 at 0 (the last
                    // anchor) the formula reduces to p1.
                    ExPoint1.X = (p2.X * d01k2 - p0.X * d12k2 + p1.X * (2 * d01k2 + 3 * d01k1 * d12k1 + d12k2)) / (3 * d01k1 * (d01k1 + d12k1));
                    ExPoint1.Y = (p2.Y * d01k2 - p0.Y * d12k2 + p1.Y * (2 * d01k2 + 3 * d01k1 * d12k1 + d12k2)) / (3 * d01k1 * (d01k1 + d12k1));
                }
                if (Math.Abs(d23) < MIN)
                {
                    ExPoint2.X = bReverse ? p1.X : p2.X;
                    ExPoint2.Y = bReverse ? p1.Y : p2.Y;
                }
                else
                {
                    // Mirrors the first control point with p3 and d23. At the last segment, where
                    // p3 equals p2, the second control point becomes p2.
                    ExPoint2.X = (p1.X * d23k2 - p3.X * d12k2 + p2.X * (2 * d23k2 + 3 * d23k1 * d12k1 + d12k2)) / (3 * d23k1 * (d23k1 + d12k1));
                    ExPoint2.Y = (p1.Y * d23k2 - p3.Y * d12k2 + p2.Y * (2 * d23k2 + 3 * d23k1 * d12k1 + d12k2)) / (3 * d23k1 * (d23k1 + d12k1));
                }
                // 両端部折り返し調整点数制限
                if ((i > 0) && (i < (Anchor.Length - 1)))
                {
                    // トーンバー３点/間点以下は専用駆動点数/上下限点制限数
                    {
                        // 標準target制限点数
                        int nMax = 5;
                        // For interior segments, while the first control point lies above the
                        // second on screen (its rounded Y is smaller), both move halfway to their
                        // own anchors. This is done at most six times, since j runs 0 to 5 and the
                        // loop breaks after the halving at j = 5. For example, Y 40 with an anchor
                        // at 60 becomes 50, then 55, pulling the segment toward a straight line.
                        int nADJ = (int)(ExPoint1.Y + 0.5f);
                        int nADJ2 = (int)(ExPoint2.Y + 0.5f);
                        int j = 0;
                        while (nADJ < nADJ2)
                        {
                            ExPoint1.X = (p1.X - ExPoint1.X) * 0.5f + ExPoint1.X;
                            ExPoint1.Y = (p1.Y - ExPoint1.Y) * 0.5f + ExPoint1.Y;
                            ExPoint2.X = (p2.X - ExPoint2.X) * 0.5f + ExPoint2.X;
                            ExPoint2.Y = (p2.Y - ExPoint2.Y) * 0.5f + ExPoint2.Y;
                            nADJ = (int)(ExPoint1.Y + 0.5f);
                            nADJ2 = (int)(ExPoint2.Y + 0.5f);
                            if (j == nMax)
                            {
                                break;
                            }
                            j++;
                        }
                    }
                }
                // Segments are appended in anchor order, so the path runs left to right.
                gp.AddBezier(p1, ExPoint1, ExPoint2, p2);
            }
            // The whole curve is stroked once as a single path.
            g.DrawPath(pen, gp);
            gp.Dispose();
        }
        #endregion
    }
}
