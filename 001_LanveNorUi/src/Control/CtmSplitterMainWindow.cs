/*
 * A WinForms Splitter that paints itself with one of three images. Which image it uses depends on
 * two public flags, and in tiled mode it keeps a cached background bitmap that is rebuilt whenever
 * the control's size changes. A third flag can stop drag moves from reaching the base Splitter.
 * The mouse overrides only forward to the base class.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// splitter control
    /// </summary>
    public class CtmSplitterMainWindow : Splitter
    {
        /// <summary>
        /// m_imgSprit is the tile that gets repeated down the cached background; m_imgBackGround
        /// holds that cached bitmap once it has been built.
        /// </summary>
        Image m_imgSprit = LanveNor.Properties.Resources.Splitter;
        Image m_imgBackGround = LanveNor.Properties.Resources.Splitter;
        /// <summary>
        /// Thumb images for the non-tiled modes; OnPaint stretches one of them along the splitter's
        /// length.
        /// </summary>
        Image m_imgSplitH = LanveNor.Properties.Resources.Thumb_H_Scber;
        Image m_imgSplitV = LanveNor.Properties.Resources.Thumb_V_Scber;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// When true, the tiled background is painted and takes precedence over m_bIsSplitterH.
        /// </summary>
        public bool m_bIsSplitter
        {
            get;
            set;
        }

        /// <summary>
        /// Chooses the horizontal thumb when m_bIsSplitter is false; otherwise the vertical thumb
        /// is used.
        /// </summary>
        public bool m_bIsSplitterH
        {
            get;
            set;
        }

        public bool m_bEnableSplitterMove
        {
            get;
            set;
        }

        public CtmSplitterMainWindow()
        {
            // Dragging is enabled by default; callers turn it off by clearing this flag.
            m_bEnableSplitterMove = true;
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // 描画此控件。
            if (m_bIsSplitter)
            {
                // Builds the tiled bitmap on demand if no cached one exists yet.
                if (m_imgBackGround == null)
                {
                    createBackGrountImage();
                }
                // The bitmap is drawn at its own size, which createBackGrountImage sets to the
                // control's size at build time.
                pe.Graphics.DrawImage(m_imgBackGround, 0, 0, m_imgBackGround.Width, m_imgBackGround.Height);
            }else if (m_bIsSplitterH) {
                // Stretched to the full width, at the image's own height.
                pe.Graphics.DrawImage(m_imgSplitH, 0, 0, this.Width, m_imgSplitH.Height);
            }
            else
            {
                // Stretched to the full height, at the image's own width.
                pe.Graphics.DrawImage(m_imgSplitV, 0, 0, m_imgSplitV.Width, this.Height);
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            // Rebuilds the cache so the tiled background keeps matching the new size.
            createBackGrountImage();
        }

        private void createBackGrountImage()
        {
            // At zero width or height no bitmap can be created, so the existing cache is left as
            // it is.
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }
            if (m_imgBackGround != null)
            {
                m_imgBackGround.Dispose();
                m_imgBackGround = null;

            }
            Bitmap imgBackGround = new Bitmap(this.Width, this.Height);
            Graphics imgBackGroundGraphics = Graphics.FromImage(imgBackGround);
            // Stacks copies of the tile from the top in one column at x = 0; the last copy is
            // clipped by the bitmap. For example, with a height of 100 and a tile 30 high, copies
            // go at y = 0, 30, 60 and 90.
            for (int y = 0; y < imgBackGround.Height;)
            {
                imgBackGroundGraphics.DrawImage(m_imgSprit, 0, y, m_imgSprit.Width, m_imgSprit.Height);
                y += m_imgSprit.Height;
            }
            m_imgBackGround = imgBackGround;
            imgBackGroundGraphics.Dispose();

        }

        /// <summary>
        /// splitter のドラッグ
        /// </summary>
        /// <param name="sevent"></param>
        protected override void OnSplitterMoving(SplitterEventArgs sevent)
        {
            // Returning without calling the base skips the base Splitter's handling of the move,
            // including raising SplitterMoving.
            if (!m_bEnableSplitterMove)
            {
                return;
            }
            //ドラッグ可能線表示
            base.OnSplitterMoving(sevent);
        }

        /// <summary>
        /// splitter >> マウスクリック
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        /// <summary>
        /// spritter >> ドラッグ
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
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
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
