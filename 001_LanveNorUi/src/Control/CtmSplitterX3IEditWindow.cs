/*
 * Splitter that paints either a tiled background or a single stretched thumb image, and whose drag
 * movement can be turned off. When m_bIsSplitter is true OnPaint draws m_imgBackGround, a bitmap
 * that createBackGrountImage rebuilds on each size change by stacking the Splitter resource down
 * the control; otherwise it stretches the horizontal or vertical thumb image across the control.
 * m_bEnableSplitterMove decides whether OnSplitterMoving passes on to the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public class CtmSplitterX3IEditWindow : Splitter
    {

        public bool m_bIsSplitter { get; set; } //セパレータかスプリッタか
        public bool m_bIsSplitterH { get; set; } //スプリッタが水平(true)か垂直(false)か

        public bool m_bEnableSplitterMove { get; set; } //スプリッターの移動を有効とするか、しないか

        private Image m_imgSprit = global::LanveNor.Properties.Resources.Splitter;
        private Image m_imgBackGround = global::LanveNor.Properties.Resources.Splitter;
        private Image m_imgSplitH = global::LanveNor.Properties.Resources.Thumb_H_Scber;
        private Image m_imgSplitV = global::LanveNor.Properties.Resources.Thumb_V_Scber;

        private System.ComponentModel.IContainer components;

        public CtmSplitterX3IEditWindow()
        {
            // Movement is on by default and can be turned off through the property.
            m_bEnableSplitterMove = true;    //スプリッターの移動を有効とする
            InitializeComponent();
        }

        /** @brief スプリッター or セパレーターの描画処理
          * @param[in] pe 画像のグラフィックス情報 
          * @return None 
          */
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (m_bIsSplitter == true)
            {
                if (m_imgBackGround == null)
                {
                    createBackGrountImage();   //背景の描画
                }
                // Drawn at its own size, which matches the control after a size-change rebuild.
                pe.Graphics.DrawImage(m_imgBackGround, 0, 0, m_imgBackGround.Width, m_imgBackGround.Height);
            }
            else
            {
                if (m_bIsSplitterH == true)
                {
                    // The horizontal thumb is stretched to the control width at its own height;
                    // the vertical one is stretched to the control height at its own width.
                    pe.Graphics.DrawImage(m_imgSplitH, 0, 0, this.Width, m_imgSplitH.Height);
                }
                else
                {
                    pe.Graphics.DrawImage(m_imgSplitV, 0, 0, m_imgSplitV.Width, this.Height);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            createBackGrountImage();
        }

        // スプリッタの背景を作成（デフォルトはSplitter画像を縦に並べたもの）
        private void createBackGrountImage()
        {
            // A zero width or height would make the Bitmap constructor throw, so the old
            // background is kept instead.
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }
            if (m_imgBackGround != null)
            {
                m_imgBackGround.Dispose();
                m_imgBackGround = null;
            }
            Bitmap img = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(img);

            // Tiles are drawn at their own width from the top, e.g. a 50-pixel-high control with
            // 20-pixel tiles gets rows at 0, 20 and 40, the last one clipped.
            for (int i = 0; i < img.Height; i = i + m_imgSprit.Height)
            {
                g.DrawImage(m_imgSprit, 0, i, m_imgSprit.Width, m_imgSprit.Height);
            }
            m_imgBackGround = img;
            g.Dispose();
        }

        // スプリッターの移動が有効かどうかを判定し、有効ならスプリッターを移動する
        protected override void OnSplitterMoving(SplitterEventArgs sevent)
        {
            // Returning before base means SplitterMoving handlers are not called while movement is
            // disabled.
            if (m_bEnableSplitterMove == false)
            {
                return;
            }
            base.OnSplitterMoving(sevent);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        #region コンポーネント デザイナで生成されたコード
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

}
