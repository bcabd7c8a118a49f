/*
 * Draws a display-only horizontal scroll bar into a bitmap and shows it as the control's
 * BackgroundImage, since the OnPaint override draws nothing itself. A caller sets iInnerSize
 * (content length), iOuterSize (visible length), iValue (offset into the content) and bVHVisible,
 * then calls CreatelBackgroundColor. That call lays out the two arrow buttons and the track,
 * builds the thumb with createScMidParts and places it with setRectScMid. Setting properties alone
 * changes nothing on screen until that call. When bVHVisible is true, a strip as wide as the
 * system scroll bar is left free at the right end for the corner where a vertical bar sits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    public class CtmHScrollBarCover : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Windowsの部品を作る
        /// </summary>
        #region enum
        private enum EMouseEvent
        {
            /// <summary>何も起きてない状態</summary>
            E_MOUSE_NONE,
            /// <summary>＞上・▽下ボタンを押したとき</summary>
            E_MOUSE_DOWN,
            /// <summary>＞上・▽下ボタンを離したとき</summary>
            E_MOUSE_UP,
            /// <summary>スクロールバーをドラッグしたとき</summary>
            E_MOUSE_DRAG,
            /// <summary>止まったとき</summary>
            E_MOUSE_LEAVE
        };
        #endregion

        #region 画像系
        /// <summary>左ボタン.</summary>
        private Image m_ImageScLeftBtn;
        /// <summary>右ボタン</summary>
        private Image m_ImageScRightBtn;
        /// <summary>スクロールバーの真ん中の部品</summary>
        private Image m_ImageScLauretteMid;
        /// <summary>スクロールバーの一番上の部品</summary>
        private Image m_ImageScLauretteLeft;
        /// <summary>スクロールバーの一番下の部品</summary>
        private Image m_ImageScLauretteRight;
        /// <summary>スクロールバーのスペーサー</summary>
        private Image m_ImageScLauretteSpacer;

        /// <summary>レイアウトのサイズ </summary>
        private int m_iInnerSize;

        /// <summary>スクロールバーの大きさ</summary>
        private int m_iOuterSize;

        /// <summary>移動の距離</summary>
        private int m_iValue;

        /// <summary>最小の距離 </summary>
        private int m_iMinimum;

        /// <summary>
        /// When true, the thumb track and the thumb bitmap both shrink so a strip of scroll bar
        /// thickness stays free at the right end.
        /// </summary>
        private bool m_bVHVisible;

        /// <summary>背景背景周囲</summary>
        private Color m_ColorScBackgroundSurroundings = Color.FromArgb(0, 0, 0);
        /// <summary>背景</summary>
        private Color m_ColorScBackground = Color.FromArgb(100, 100, 100);

        /// <summary>実際の背景</summary>
        private Color m_ScrollBackgroundColor = Color.FromArgb((62), (60), (59));

        /// <summary>背景周囲の幅</summary>
        private int m_BoaderSizeScBackgroundSurroundings = 1;

        /// <summary>左ボタンを押す</summary>
        private RectangleF m_RectLeftBtn = RectangleF.Empty;
        /// <summary>右ボタンを押す</summary>
        private RectangleF m_RectRightBtn = RectangleF.Empty;

        /// <summary>スクロールバー部品</summary>
        private RectangleF m_RectScMid = RectangleF.Empty;

        /// <summary>背景原因</summary>
        private RectangleF m_RectScBackground = RectangleF.Empty;

        /// <summary>数値の最大値 </summary>
        private int m_iMaximun = 100;

        /// <summary>マウス位置</summary>
        private Point m_pMousePointOld = Point.Empty;

        /// <summary>スクロールのサイズ</summary>
        private int m_iBackSize = 17;
        /// <summary>
        /// Full thickness of the system scroll bar; it fixes Height and the corner strip taken off
        /// the thumb in createScMidParts, while m_iBackSize is this minus m_SpMargin.
        /// </summary>
        private int m_iBackSizeBase = 17;

        /// <summary>スピース</summary>
        private int m_SpMargin;
        #endregion
        /// <summary> 必要なデザイナ変数です。</summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Takes the default arrow and thumb images from the resources; every layout method reads
        /// their Width and Height, so none of them may be null.
        /// </summary>
        public CtmHScrollBarCover()
        {
            m_ImageScLeftBtn = LanveNor.Properties.Resources.ScArw_Left;
            m_ImageScRightBtn = LanveNor.Properties.Resources.ScArw_Right;

            m_ImageScLauretteMid = LanveNor.Properties.Resources.LauretteHMid;
            m_ImageScLauretteLeft = LanveNor.Properties.Resources.LauretteHLeft;
            m_ImageScLauretteRight = LanveNor.Properties.Resources.LauretteHRight;
            m_ImageScLauretteSpacer = LanveNor.Properties.Resources.LauretteHSpacer;
            //これ呼ばないとReferenceが入らなくなる     
            InitializeComponent();

            // Height, m_iBackSize and m_iBackSizeBase all take the width of a default VScrollBar,
            // so the bar matches the system thickness.
            this.Height = m_iBackSize = m_iBackSizeBase =  (new VScrollBar()).Width;
             // m_SpMargin is zero unless changed, so m_iBackSize starts equal to m_iBackSizeBase.
             m_iBackSize -= m_SpMargin;

             // Inner and outer start equal, which setRectScMid and createScMidParts treat as
             // content that fits: thumb at offset zero and spanning the whole track.
             m_iInnerSize = this.Width;
             m_iOuterSize = this.Width;

             this.SetStyle(ControlStyles.UserPaint, true); //ユーザーが描画-OnPaint を呼ぶ
             this.SetStyle(ControlStyles.SupportsTransparentBackColor, true); //透明色をつくる
            //Double Buffersを標準で指定。
             this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer,true);
             // Transparent is accepted only because SupportsTransparentBackColor was set first;
             // without that style WinForms throws on this assignment.
             this.BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// 左ボタンの範囲を設定する
        /// </summary>
        private void setRectScLeftBtn() //ボタンの長方形を作成
        {
            // The left button sits one border width in from the left and one pixel below the
            // border, sized to its image.
            m_RectLeftBtn = new RectangleF(m_BoaderSizeScBackgroundSurroundings, m_BoaderSizeScBackgroundSurroundings + 1, m_ImageScLeftBtn.Width, m_ImageScLeftBtn.Height);
        }

        /// <summary>
        /// 背景の範囲を設定する
        /// </summary>
        private void setRectScBackground()
        {
            //ボタン間の背景
            m_RectScBackground = new RectangleF(m_RectLeftBtn.X + m_RectLeftBtn.Width + m_BoaderSizeScBackgroundSurroundings, m_BoaderSizeScBackgroundSurroundings + 1,
                                                m_RectRightBtn.X - m_BoaderSizeScBackgroundSurroundings - (m_RectLeftBtn.X + m_RectLeftBtn.Width + m_BoaderSizeScBackgroundSurroundings), m_RectLeftBtn.Height);
        }

        /// <summary>
        /// 右ボタンの範囲を設定する
        /// </summary>
        private void setRectScRightBtn() //ボタンの長方形を作成
        {
            // X counts back from the right edge by the border, the button width and m_iBackSize,
            // e.g. Width 200, border 1, image 15, m_iBackSize 17 gives 167. It does not read
            // bVHVisible, so the corner strip is reserved in every case.
            m_RectRightBtn = new RectangleF(this.Width - m_BoaderSizeScBackgroundSurroundings - m_ImageScRightBtn.Width - m_iBackSize, m_BoaderSizeScBackgroundSurroundings + 1,
                                           m_ImageScRightBtn.Width, m_ImageScRightBtn.Height);
        }

        /// <summary>
        /// スクロールバー部品の範囲を設定する
        /// </summary>
        private void setRectScMid(Bitmap bmp)
        {
            // Thumb offset as a fraction of the content size. It is 0 when the content fits.
            float iPer = 0;
            // An equal or larger visible length means there is nothing to scroll, so the thumb
            // stays at the start of the track.
            if (m_iOuterSize >= m_iInnerSize)
            {
                //サイズが存在しない
                iPer = 0;
            }
            else
            {
                // Offset as a fraction of the content length; iValue is used as given, without
                // clamping.
                iPer = (float)m_iValue / m_iInnerSize;
            }

            // Track length between the buttons, each counted with a border on both sides, e.g.
            // outer 200, button images 15, border 1 gives 200 - 17 - 17 = 166.
            int iScale = m_iOuterSize - (m_ImageScLeftBtn.Width + m_BoaderSizeScBackgroundSurroundings * 2) - (m_ImageScRightBtn.Width + m_BoaderSizeScBackgroundSurroundings * 2);

            if (m_bVHVisible)
            {
                // With the corner strip reserved, 166 becomes 149 for m_iBackSize 17.
                iScale -= m_iBackSize;
            }

            // Trace: inner 400 and value 100 give 0.25, floor(149 * 0.25) = 37, plus the track
            // start 1 + 15 + 1 = 17, so the thumb's left edge lands at 54.
            int iRectScLocX = (int)Math.Floor(iScale * iPer);
            iRectScLocX += (int)(m_RectLeftBtn.X + m_RectLeftBtn.Width + m_BoaderSizeScBackgroundSurroundings);

            // Y is fixed at one pixel, the top of the band drawn in CreatelBackgroundColor; the
            // size is the thumb bitmap's own.
            m_RectScMid = new RectangleF(iRectScLocX, 1, bmp.Width, bmp.Height);
        }

        #region 描画系
        /// <summary>
        /// パネルを描画する
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
        }

        /// <summary>
        /// Rebuilds the whole bar image from the current fields and must be called after any
        /// property change. Width must be positive, since a Bitmap cannot have zero width.
        /// </summary>
        public void CreatelBackgroundColor()
        {
            // Height is forced back to the system scroll bar thickness on every rebuild.
            this.Height = m_iBackSizeBase;

            Bitmap bmp = new Bitmap(this.Width,this.Height);
            Graphics g = Graphics.FromImage(bmp);

            // The whole bitmap first gets the scroll background color, which shows wherever the
            // band below does not reach.
            g.FillRectangle(new SolidBrush(m_ScrollBackgroundColor), 0, 0, Width,
                                  this.m_iBackSizeBase);

            // The band starts one pixel down and is as tall as the button plus both borders; the
            // surroundings fill that follows covers the same rectangle, so the surroundings color
            // is what remains around the buttons and track.
            g.FillRectangle(new SolidBrush(m_ColorScBackground), 0, 1, Width,
                                    m_ImageScLeftBtn.Height + (m_BoaderSizeScBackgroundSurroundings*2));
            //背景周囲
            g.FillRectangle(new SolidBrush(m_ColorScBackgroundSurroundings), 0, 1, this.Width,
                                     m_ImageScLeftBtn.Height + (m_BoaderSizeScBackgroundSurroundings*2));

            
            // Reads the button rectangles, so both are set first.
            setRectScLeftBtn();
            setRectScRightBtn();
            setRectScBackground();

            // The track background is drawn inside the band, one border width away from each
            // button.
            g.FillRectangle(new SolidBrush(m_ColorScBackground), m_RectScBackground);


            //スクロールバー部品
            Bitmap m_scMid = createScMidParts();
            // The thumb is drawn before the buttons, so the buttons stay on top wherever the two
            // overlap.
            setRectScMid(m_scMid);
            g.DrawImage(m_scMid, m_RectScMid);

            // The rectangles are set again before drawing; with no field changes in between they
            // get the same values as above.
            setRectScLeftBtn();
            g.DrawImage(m_ImageScLeftBtn, m_RectLeftBtn);

            setRectScRightBtn();
            g.DrawImage(m_ImageScRightBtn, m_RectRightBtn);
           
            // The Graphics is released before the bitmap is handed over; WinForms paints
            // BackgroundImage in its background pass, which is how the bar appears despite the
            // empty OnPaint.
            g.Dispose();
            BackgroundImage = bmp;
            
        }

        /// <summary>
        /// スクロールバー用の画像を作る
        /// </summary>
        /// <returns></returns>
        public Bitmap createScMidParts()
        {
            int iWidth = 200;

            float fPer = 1.0f;
            iWidth = m_iOuterSize - (m_ImageScLeftBtn.Width + m_BoaderSizeScBackgroundSurroundings * 2) - (m_ImageScRightBtn.Width + m_BoaderSizeScBackgroundSurroundings * 2); //-コントローラー幅2はスクロールバーの長さ
            
            // When content is larger than the view, the thumb is scaled by visible over content
            // length, e.g. 166 * (200 / 400) = 83; otherwise it spans the whole track.
            if (m_iOuterSize < m_iInnerSize)
            {
                fPer = m_iOuterSize / (float)m_iInnerSize;
                iWidth = (int)Math.Round(iWidth * fPer);
            }

            // Shrinks by m_iBackSizeBase, while setRectScMid subtracts m_iBackSize. The width is
            // kept at least as wide as the two caps so the Bitmap constructor never gets zero.
            iWidth = Math.Max(iWidth, m_ImageScLauretteLeft.Width + m_ImageScLauretteRight.Width + (m_bVHVisible ? m_iBackSizeBase : 0));
            // With the corner strip, the bitmap is m_iBackSizeBase narrower, e.g. 83 - 17 = 66,
            // and as tall as the band.
            Bitmap bmp = new Bitmap(m_bVHVisible ? iWidth - m_iBackSizeBase : iWidth, m_ImageScLeftBtn.Height + (m_BoaderSizeScBackgroundSurroundings*2)); 
            Graphics g = Graphics.FromImage(bmp);

            //左は絶対にある
            g.DrawImage(m_ImageScLauretteLeft, 0, 0, m_ImageScLauretteLeft.Width, m_ImageScLauretteLeft.Height);
                   
            //真ん中の座標を決めて値をセット
            int iMidLoc = bmp.Width - m_ImageScLauretteLeft.Width - m_ImageScLauretteRight.Width;
            // Spacer tiles fill iMidLoc pixels starting at the end of the left cap; the last tile
            // may run past that span, and the right cap drawn afterwards covers it. The spacer
            // image needs a width of at least one pixel, since i advances by it.
            for (int i = m_ImageScLauretteLeft.Width; i < iMidLoc + m_ImageScLauretteLeft.Width; i += m_ImageScLauretteSpacer.Width)
            {
                g.DrawImage(m_ImageScLauretteSpacer, i, 0, m_ImageScLauretteSpacer.Width, m_ImageScLauretteSpacer.Height);
            }

            //スクロールバー基準の真ん中を出す
            int x = (int)Math.Round((bmp.Width / 2f) - (m_ImageScLauretteMid.Width / 2f));
            // The grip is centered on the bitmap: width 66 and grip width 8 give x = round(33 - 4)
            // = 29.
            g.DrawImage(m_ImageScLauretteMid, x, 0, m_ImageScLauretteMid.Width, m_ImageScLauretteMid.Height);

            //一番右のライン
            int iRightLoc = iMidLoc + m_ImageScLauretteLeft.Width;
            // The right cap starts at bmp.Width minus its own width, flush with the right edge.
            g.DrawImage(m_ImageScLauretteRight, iRightLoc, 0, m_ImageScLauretteRight.Width, m_ImageScLauretteRight.Height);
           
            g.Dispose();

            
           // The caller owns the returned bitmap; CreatelBackgroundColor draws it into the bar
           // image.
           return bmp;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// スクロールの移動位置
        /// </summary>
        public int iValue
        {
            // Stored as given, in the same units as iInnerSize; it takes effect only on the next
            // CreatelBackgroundColor.
            get { return m_iValue; }
            set
            {
                m_iValue = value;
            }
        }

        /// <summary>
        /// スクロール基準のサイズ
        /// </summary>
        public int iOuterSize
        {
            // Visible length; it is the basis of the track length and, against iInnerSize, the
            // scale of the thumb.
            get { return m_iOuterSize; }
            set { m_iOuterSize = value; }
        }

        /// <summary>
        /// スクロールをするもののサイズ
        /// </summary>
        public int iInnerSize
        {
            // Content length; at or below iOuterSize the thumb fills the track and sits at its
            // start.
            get { return m_iInnerSize; }
            set { m_iInnerSize = value; }
        }

        /// <summary>
        /// ▲画像取得、設定
        /// </summary>
        public Image ImageScUpBtn
        {
            // Despite the Up name, this is the left arrow image.
            get { return m_ImageScLeftBtn; }
            set
            {
                m_ImageScLeftBtn = value;
            }
        }

        /// <summary>
        /// ▼画像取得、設定
        /// </summary>
        public Image ImageScDownBtn
        {
            // Despite the Down name, this is the right arrow image.
            get { return m_ImageScRightBtn; }
            set
            {
                m_ImageScRightBtn = value;
            }
        }

        /// <summary>
        /// スクロールバー部品（中央）画像取得、設定
        /// </summary>
        public Image ImageScLauretteMid
        {
            get { return m_ImageScLauretteMid; }
            set
            {
                m_ImageScLauretteMid = value;
            }
        }

        /// <summary>
        /// スクロールバー部品（上）画像取得、設定
        /// </summary>
        public Image ImageScLauretteTop
        {
            // Top maps to the left cap of the thumb.
            get { return m_ImageScLauretteLeft; }
            set
            {
                m_ImageScLauretteLeft = value;
            }
        }
        /// <summary>
        /// スクロールバー部品（下）画像取得、設定
        /// </summary>
        public Image ImageScLauretteBottom
        {
            // Bottom maps to the right cap of the thumb.
            get { return m_ImageScLauretteRight; }
            set
            {
                m_ImageScLauretteRight = value;
            }
        }

        /// <summary>
        /// 背景周囲の色　取得、設定
        /// </summary>
        public Color ColorScBackgroundSurroundings
        {
            // Color of the band drawn around the buttons and track.
            get { return m_ColorScBackgroundSurroundings; }
            set
            {
                m_ColorScBackgroundSurroundings = value;
            }
        }

        /// <summary>
        /// スクロールバックグラウンドの色 取得、設定
        /// </summary>
        public Color ScrollBackgroundColor
        {
            get { return m_ScrollBackgroundColor; }
            set
            {
                m_ScrollBackgroundColor = value;
            }
        }
        /// <summary>
        /// 背景の色　取得、設定
        /// </summary>
        public Color ColorScBackground
        {
            get { return m_ColorScBackground; }
            set
            {
                m_ColorScBackground = value;
            }
        }

        /// <summary>
        /// 背景周囲　取得、設定
        /// </summary>
        public int BoaderSizeScBackgroundSurroundings
        {
            // The border width feeds every rectangle and both width formulas, so changing it
            // shifts the whole layout on the next rebuild.
            get { return m_BoaderSizeScBackgroundSurroundings; }
            set
            {
                m_BoaderSizeScBackgroundSurroundings = value;
            }
        }


        /// <summary>
        /// 値の最低数を求める
        /// </summary>
        public int iMinimum
        {
            get { return m_iMinimum; }
            set
            {
                m_iMinimum = value;
            }
        }


        /// <summary>
        /// 値の最大の数を求める
        /// </summary>
        public int iMaximun
        {
            get { return m_iMaximun; }
            set
            {
                m_iMaximun = value;
            }
        }

        public bool bVHVisible
        {
            get { return m_bVHVisible; }
            set
            {
                m_bVHVisible = value;
            }
        }

        #endregion

        #region 破棄
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), then lets the base
            // control release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container(); 
            this.SuspendLayout();
            // 
            // CtmVerticalScrollbar
            // 
            this.Name = "CtmVerticalScrollbar";
            this.ResumeLayout(false);

        }
        #endregion


        protected override CreateParams CreateParams
        {//WS_EX_TRANSPARENTを指定して透過させる
            get
            {
                // The extended styles are OR'd onto the base parameters, so the styles WinForms
                // already chose are kept.
                CreateParams parent = base.CreateParams;
                parent.ExStyle |= 0x00080000;//WS_EX_LAYERED 
                parent.ExStyle |= 0x00000020;//WS_EX_TRANSPARENT

                return parent;
            }
        }

    }   
}
