/*
 * Draws a 9 by 14 slider thumb whose image is chosen on each paint from the canShow flag and the
 * BtmStatus value. The remaining properties only store an identifier, limits, a value and two
 * callback objects for other code to set and read; none of them affect drawing here. The control
 * paints itself over a transparent background with double buffering.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    public class LimitPointer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Byte-backed states 0..3, with Disable as 0.
        /// </summary>
        public enum BtmStatus : byte
        {
            Disable = 0,
            Stay,
            Click,
            Rollover
        };

        private LanveNor.Common.EAdjustmentParameters m_Id;
        private LanveNor.cbClassPaletteParamChange m_CbPaletteParam;
        private LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch m_CbPaletteParamBatch;
        private int m_Value;
        Image thumbImg = global::LanveNor.Properties.Resources.tonecurve_slider_stay;
        private int m_UpperLimit;
        private int m_LowerLimit;
        /// <summary>
        /// Starts false, so the thumb draws as non-active until canShow is set to true.
        /// </summary>
        private bool mCanShow = false;
        private BtmStatus m_btmsts = BtmStatus.Stay;
        private System.ComponentModel.IContainer components;

        public int UpperLimit
        {
            set { m_UpperLimit = value; }
            get { return m_UpperLimit; }
        }

        public int LowerLimit
        {
            set { m_LowerLimit = value; }
            get { return m_LowerLimit; }
        }

        public int Value
        {
            set { m_Value = value; }
            get { return m_Value; }
        }

        public BtmStatus Btmsts
        {
            set { m_btmsts = value; }
            get { return m_btmsts; }
        }

        public LanveNor.Common.EAdjustmentParameters Id
        {
            set { m_Id = value; }
            get { return m_Id; }
        }

        public LanveNor.cbClassPaletteParamChange CbPaletteParam
        {
            set { m_CbPaletteParam = value; }
            get { return m_CbPaletteParam; }
        }

        public LanveNor.Ui.Forms.cbClassPaletteParamChangeBatch CbPaletteParamBatch
        {
            set { m_CbPaletteParamBatch = value; }
            get { return m_CbPaletteParamBatch; }
        }

        /// <summary>
        /// Write-only; it has no getter.
        /// </summary>
        public bool canShow
        {
            set { mCanShow = value; }
        }


        public LimitPointer()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            // SupportsTransparentBackColor is set before the transparent BackColor below, and
            // UserPaint with AllPaintingInWmPaint routes all painting through OnPaint.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.None;

        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            // canShow false takes precedence over any status, so a thumb in Click state still
            // draws as non-active.
            if (!mCanShow)
            {
                thumbImg = global::LanveNor.Properties.Resources.tonecurve_slider_NonActive;
            }
            else if ((int)m_btmsts == (int)BtmStatus.Disable)
            {
                thumbImg = global::LanveNor.Properties.Resources.tonecurve_slider_NonActive;
            }
            else if (m_btmsts == BtmStatus.Stay)
            {
                thumbImg = global::LanveNor.Properties.Resources.tonecurve_slider_stay;
            }
            else if (m_btmsts == BtmStatus.Rollover)
            {
                thumbImg = global::LanveNor.Properties.Resources.tonecurve_slider_rollover;
            }
            else if (m_btmsts == BtmStatus.Click)
            {
                thumbImg = global::LanveNor.Properties.Resources.tonecurve_slider_click;
            }
            else
            {
                // Reached only for a value outside the four named states, such as a cast byte 7.
                thumbImg = global::LanveNor.Properties.Resources.tonecurve_slider_stay;
            }
            // Drawn at its natural size at 0,0; the control is 9 by 14, so any larger part of the
            // image is clipped.
            g.DrawImage(thumbImg, 0, 0, thumbImg.Width, thumbImg.Height);
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Disposes the image held in thumbImg, which is the one set at construction or last
            // chosen in OnPaint.
            if (thumbImg != null)
            {
                thumbImg.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LimitPointer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(9, 14);
            this.Name = "LimitPointer";
            this.Size = new System.Drawing.Size(9, 14);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
