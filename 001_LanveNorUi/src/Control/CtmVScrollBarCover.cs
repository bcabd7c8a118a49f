/*
 * Renders a vertical scroll bar's look into a bitmap and sets it as the control's BackgroundImage.
 * OnPaint draws nothing, and the window is created layered and mouse-transparent, so the control
 * serves as a passive overlay with no input handling. Callers set iValue, iOuterSize, iInnerSize
 * and bVHVisible, then call CreatelBackgroundColor. That method lays out the up button, down
 * button and track in that order, builds the thumb in createScMidParts sized by the visible share
 * of the content, positions it by iValue/iInnerSize and draws everything. Property setters only
 * store values and do not redraw.
 */
using LanveNor.Common;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// CtmVScrollBar
    /// </summary>
    public class CtmVScrollBarCover : UserControl
    {
        #region Field

        //--------------------------------
        // スクロールバー
        //--------------------------------
        protected override CreateParams CreateParams
        {
            // Read when the window handle is created, so both extended styles apply from creation.
            get
            {
                CreateParams cp = base.CreateParams;

                // WS_EX_LAYERED — Windows 2000 またはそれ以上が必要。
                cp.ExStyle |= 0x00080000; // version: 5.8.0.189

                // WS_EX_TRANSPARENT — このスタイルを使用するとウィンドウがすべてのマウス メッセージをドロップします - トランスペアレントとして処理します。 
                cp.ExStyle |= 0x00000020;
                return cp;
            }
        }

        // Res
        private Image m_ImageScUpBtn;
        private Image m_ImageScDownBtn;
        private Image m_ImageScLauretteMid;
        private Image m_ImageScLauretteTop;
        private Image m_ImageScLauretteBottom;
        /// <summary>
        /// Tiled vertically to fill the thumb between its top and bottom caps.
        /// </summary>
        private Image m_ImageScLauretteSpacer;

        private Color m_ColorScBackgroundSurroundings = Color.FromArgb(0, 0, 0);
        private Color m_ColorScBackground = Color.FromArgb(100, 100, 100);
        private Color m_ScrollBackgroundColor = Color.FromArgb(62, 60, 59);
        /// <summary>
        /// Border width used in every layout calculation: the button and track rectangles are inset
        /// by it, and each button slot counts the image height plus twice this value.
        /// </summary>
        private int m_BoaderSizeScBackgroundSurroundings = 1;

        // Btn
        private RectangleF m_RectUpBtn = RectangleF.Empty;
        private RectangleF m_RectDownBtn = RectangleF.Empty;
        private RectangleF m_RectScMid = RectangleF.Empty;
        private RectangleF m_RectScBackground = RectangleF.Empty;

        // Laurette
        private int m_iMinimum = 0;
        private int m_iMaximun = 100;
        /// <summary>
        /// Total content length; together with m_iOuterSize, the visible length, it sets the
        /// thumb's length and scale. Both start at the control height, so the thumb initially fills
        /// the track.
        /// </summary>
        private int m_iInnerSize;
        private int m_iOuterSize;

        /// <summary>
        /// Scroll position in the same units as m_iInnerSize; only its ratio to m_iInnerSize is
        /// used.
        /// </summary>
        private int m_iValue = 0;
        private Point m_pMousePointOld = default(Point);

        /// <summary>
        /// Height reserved for the corner when m_bVHVisible is set; the constructor makes it one
        /// less than m_iBackSizeBase.
        /// </summary>
        private int m_iBackSize = 17;
        private int m_iBackSizeBase = 17;
        private int m_SpMargin = 1;
        /// <summary>
        /// When true, the down button and track end above the bottom to leave a corner, and that
        /// corner is filled with the background colour.
        /// </summary>
        private bool m_bVHVisible;
        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmVScrollBarCover()
        {
            // 共通リソースを設定
            m_ImageScUpBtn = global::LanveNor.Properties.Resources.ScArw_up;
            m_ImageScDownBtn = global::LanveNor.Properties.Resources.ScArw_down;
            m_ImageScLauretteMid = global::LanveNor.Properties.Resources.LauretteVMid;
            m_ImageScLauretteTop = global::LanveNor.Properties.Resources.LauretteVTop;
            m_ImageScLauretteBottom = global::LanveNor.Properties.Resources.LauretteVBottom;
            m_ImageScLauretteSpacer = global::LanveNor.Properties.Resources.LauretteVSpacer;

            // Images are assigned before InitializeComponent, and the layout methods read their
            // sizes.
            InitializeComponent();

            // 背景色を決定するためにサイズを定義
            this.Width = m_iBackSize = m_iBackSizeBase = new HScrollBar().Height; // version: 5.8.0.189  
            m_iBackSize -= m_SpMargin;
            m_iInnerSize = this.Height;
            m_iOuterSize = this.Height;

            // 透明色を有効に
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Transparent;
        }
        #endregion

        #region Method

        /// <summary>
        /// ライン上部のサイズを決定
        /// </summary>
        private void setRectScUpBtn()
        {
            // X is inset by the border plus one pixel; the size comes from the arrow image.
            m_RectUpBtn = new RectangleF(m_BoaderSizeScBackgroundSurroundings + 1,
                                         m_BoaderSizeScBackgroundSurroundings,
                                         (float)m_ImageScUpBtn.Width,
                                         (float)m_ImageScUpBtn.Height);
        }

        /// <summary>
        /// スクロールバーのアクティブエリアのサイズを決定
        /// </summary>
        private void setRectScBackground()
        {
            // Reads both button rectangles, so setRectScUpBtn and setRectScDownBtn must run first;
            // it spans from one border below the up button to one border above the down button.
            m_RectScBackground = new RectangleF(m_BoaderSizeScBackgroundSurroundings + 1,
                                                m_RectUpBtn.Y + m_RectUpBtn.Height + m_BoaderSizeScBackgroundSurroundings,
                                                m_RectUpBtn.Width,
                                                m_RectDownBtn.Y - m_BoaderSizeScBackgroundSurroundings - (m_RectUpBtn.Y + m_RectUpBtn.Height + m_BoaderSizeScBackgroundSurroundings));

        }

        /// <summary>
        /// ライン下部のサイズを決定
        /// </summary>
        private void setRectScDownBtn()
        {
            // Aligned to the bottom border, and raised by m_iBackSize when bVHVisible leaves room
            // for the corner.
            m_RectDownBtn = new RectangleF(m_BoaderSizeScBackgroundSurroundings + 1,
                                           (m_bVHVisible) ? this.Height - m_BoaderSizeScBackgroundSurroundings - m_ImageScDownBtn.Height - m_iBackSize : this.Height - m_BoaderSizeScBackgroundSurroundings - m_ImageScDownBtn.Height,
                                           (float)m_ImageScDownBtn.Width,
                                           (float)m_ImageScDownBtn.Height);
        }

        /// <summary>
        /// スクロールバーの位置を決定
        /// </summary>
        /// <param name="bmp"></param>
        private void setRectScMid(Bitmap bmp)
        {
            float fMaxRato = 0;

            // When everything is visible (outer ≥ inner) the ratio is fixed at 0.
            if (m_iOuterSize >= m_iInnerSize)
            {
                fMaxRato = 0;
            }
            else
            {
                // Fraction of the content scrolled past: iValue 50 of iInnerSize 400 gives 0.125.
                fMaxRato = (float)m_iValue / m_iInnerSize;
            }



            // Track length: the outer length minus each button and its two borders. With outer
            // 200, 17-pixel buttons and border 1, that is 200 - 19 - 19 = 162.
            int iLineSize = m_iOuterSize - (m_ImageScUpBtn.Height + m_BoaderSizeScBackgroundSurroundings * 2) - (m_ImageScDownBtn.Height + m_BoaderSizeScBackgroundSurroundings * 2);
            if (m_bVHVisible)
            {
                iLineSize -= m_iBackSize;
            }
            // The floor of 162 x 0.125 is 20; adding the track top (1 + 17 + 1 = 19) puts the
            // thumb at y 39.
            int iVal = (int)Math.Floor(iLineSize * fMaxRato);
            iVal += (int)(m_RectUpBtn.Y + m_RectUpBtn.Height + m_BoaderSizeScBackgroundSurroundings);

            m_RectScMid = new RectangleF(1,
                                         iVal,
                                         bmp.Width,
                                         bmp.Height);
        }

        /// <summary>
        /// 描写
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
        }

        /// <summary>
        /// BackgroundColorを生成
        /// </summary>
        /// <returns></returns>
        public void CreatelBackgroundColor()
        {
            // 背景色のサイズを決定
            this.Width = m_iBackSizeBase;

            Bitmap bitmap = new Bitmap(this.Width, this.Height);

            // バックグラウンドImage生成開始
            Graphics g = Graphics.FromImage(bitmap);

            // Layers are painted back to front: the bar background, the strip behind buttons and
            // track, then the track, thumb and buttons.
            g.FillRectangle(new SolidBrush(m_ScrollBackgroundColor), 0, 0, m_iBackSizeBase, this.Height);

            // スクロールバーのActiveエリアを描写
            g.FillRectangle(new SolidBrush(m_ColorScBackground), 1, 0, m_ImageScUpBtn.Width + m_BoaderSizeScBackgroundSurroundings * 2, this.Height);
            // Covers the same rectangle as the previous fill, so the strip shows the surroundings
            // colour wherever later drawing leaves it visible.
            g.FillRectangle(new SolidBrush(m_ColorScBackgroundSurroundings), 1, 0, m_ImageScUpBtn.Width + m_BoaderSizeScBackgroundSurroundings * 2, this.Height);

            // 下ボタンのサイズを決定
            setRectScUpBtn();
            // Both button rectangles are set before setRectScBackground, which reads them.
            setRectScDownBtn();

            // スクロールバーのActiveエリアのサイズを決定
            setRectScBackground();

            // スクロールバーのActiveエリアを描写
            g.FillRectangle(new SolidBrush(m_ColorScBackground), m_RectScBackground);

            // スクロールバーを描写
            Bitmap bitmapScMid = createScMidParts();

            // スクロールバーの位置を決定する
            setRectScMid(bitmapScMid);

            // スクロールバーを描写
            g.DrawImage(bitmapScMid, m_RectScMid);

            // 上ボタンを描写
            setRectScUpBtn();
            g.DrawImage(m_ImageScUpBtn, m_RectUpBtn);

            // 下ボタンを描写
            g.DrawImage(m_ImageScDownBtn, m_RectDownBtn);

            // 右の隙間を描写
            if (m_bVHVisible)
            {
                // Fills the corner below the down button, with one border gap, when bVHVisible is
                // set.
                g.FillRectangle(new SolidBrush(m_ScrollBackgroundColor), 0, m_RectDownBtn.Y + m_RectDownBtn.Height + m_BoaderSizeScBackgroundSurroundings, m_iBackSizeBase - 1, m_iBackSizeBase);
            }

            // バックグラウンドイメージ生成終了
            g.Dispose();

            // The finished bitmap becomes the BackgroundImage; OnPaint adds nothing on top of it.
            this.BackgroundImage = bitmap;

        }

        /// <summary>
        /// Imageを動的に生成しBitmapを返す。
        /// </summary>
        /// <returns></returns>
        public Bitmap createScMidParts()
        {

            int iCreateSize = 200; // Max/MinScrollバーの長さ
            float fMaxRato = 1;     // Innerの長さとOuterの長さの比　OuterがInnerより大きい場合最小で表現出来ないのでFix
            // Starts from the full track length, the same formula setRectScMid uses, less
            // m_iBackSizeBase when the corner is reserved.
            iCreateSize = m_iOuterSize - (m_ImageScUpBtn.Height + m_BoaderSizeScBackgroundSurroundings * 2) - (m_ImageScDownBtn.Height + m_BoaderSizeScBackgroundSurroundings * 2);
            if (m_bVHVisible)
            {
                iCreateSize -= m_iBackSizeBase;
            }

            if (m_iOuterSize < m_iInnerSize)
            {
                // The thumb length is the visible share of the content: a 162-pixel track with
                // outer 200 and inner 400 gives 81.
                fMaxRato = (float)m_iOuterSize / m_iInnerSize;
                iCreateSize = (int)Math.Round((double)(iCreateSize * fMaxRato));
            }

            // The width is the arrow width plus a border on each side. The height is kept at
            // least as tall as the two caps so the Bitmap constructor never gets zero.
            iCreateSize = Math.Max(iCreateSize, m_ImageScLauretteTop.Height + m_ImageScLauretteBottom.Height);
            Bitmap bitmap = new Bitmap(m_ImageScUpBtn.Width + m_BoaderSizeScBackgroundSurroundings * 2, iCreateSize);

            // バックグラウンドImage生成開始
            Graphics g = Graphics.FromImage(bitmap);


            // LauretteVTopを描写
            g.DrawImage(m_ImageScLauretteTop, 0, 0, m_ImageScLauretteTop.Width, m_ImageScLauretteTop.Height);


            // LauretteSpacerの生成位置（中央部分に生成）
            int iLauretteSpacerSize = bitmap.Height - m_ImageScLauretteTop.Height - m_ImageScLauretteBottom.Height;
            // Spacer tiles start below the top cap and continue while their top is above
            // iLauretteSpacerSize.
            for (int i = m_ImageScLauretteTop.Height; i < iLauretteSpacerSize; i += m_ImageScLauretteSpacer.Height)
            {
                g.DrawImage(m_ImageScLauretteSpacer, 0, i, m_ImageScLauretteSpacer.Width, m_ImageScLauretteSpacer.Height);
            }

            // LauretteVMidを描写

            // LauretteVMidの位置計算用
            int iMidHeight = (int)Math.Round((double)(bitmap.Height / 2f - m_ImageScLauretteMid.Height / 2f));
            // The grip image is centred: a height of 81 and a 9-pixel image give 40.5 - 4.5 = 36.
            g.DrawImage(m_ImageScLauretteMid, 0, iMidHeight, m_ImageScLauretteMid.Width, m_ImageScLauretteMid.Height);

            // LauretteVBottomを描写
            int iBottomHeight = iLauretteSpacerSize + m_ImageScLauretteTop.Height;
            // The bottom cap sits at the bitmap height minus its own height, flush with the bottom
            // edge.
            g.DrawImage(m_ImageScLauretteBottom, 0, iBottomHeight, m_ImageScLauretteBottom.Width, m_ImageScLauretteBottom.Height);


            // バックグラウンドイメージ生成終了
            g.Dispose();

            return bitmap;

        }

        #endregion

        #region Property

        /// <summary>
        /// Position in content units; setting it has no visible effect until CreatelBackgroundColor
        /// runs again.
        /// </summary>
        public int iValue
        {
            set { m_iValue = value; }
            get { return m_iValue; }
        }

        /// <summary>
        /// Visible length; together with iInnerSize, it decides the thumb length and whether the
        /// thumb can move from the top.
        /// </summary>
        public int iOuterSize
        {
            set { m_iOuterSize = value; }
            get { return m_iOuterSize; }
        }

        public int iInnerSize
        {
            set { m_iInnerSize = value; }
            get { return m_iInnerSize; }
        }

        public Image ImageScUpBtn
        {
            get { return m_ImageScUpBtn; }
            set { m_ImageScUpBtn = value; }
        }

        public Image ImageScDownBtn
        {
            get { return m_ImageScDownBtn; }
            set { m_ImageScDownBtn = value; }
        }

        public Image ImageScLauretteMid
        {
            get { return m_ImageScLauretteMid; }
            set { m_ImageScLauretteMid = value; }
        }

        public Image ImageScLauretteTop
        {
            get { return m_ImageScLauretteTop; }
            set { m_ImageScLauretteTop = value; }
        }

        public Image ImageScLauretteBottom
        {
            get { return m_ImageScLauretteBottom; }
            set { m_ImageScLauretteBottom = value; }
        }

        public Color ColorScBackgroundSurroundings
        {
            set { m_ColorScBackgroundSurroundings = value; }
            get { return m_ColorScBackgroundSurroundings; }
        }

        public Color ScrollBackgroundColor
        {
            set { m_ScrollBackgroundColor = value; }
            get { return m_ScrollBackgroundColor; }
        }

        public Color ColorScBackground
        {
            set { m_ColorScBackground = value; }
            get { return m_ColorScBackground; }
        }

        /// <summary>
        /// Changing it shifts every rectangle the next time CreatelBackgroundColor runs.
        /// </summary>
        public int BoaderSizeScBackgroundSurroundings
        {
            set { m_BoaderSizeScBackgroundSurroundings = value; }
            get { return m_BoaderSizeScBackgroundSurroundings; }
        }

        public int iMinimum
        {
            set { m_iMinimum = value; }
            get { return m_iMinimum; }
        }

        public int iMaximun
        {
            set { m_iMaximun = value; }
            get { return m_iMaximun; }
        }

        public bool bVHVisible
        {
            set { m_bVHVisible = value; }
            get { return m_bVHVisible; }
        }
        #endregion

        #region Designer
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.Name = "CtmVerticalScrollbar";
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        #endregion
    }
}
