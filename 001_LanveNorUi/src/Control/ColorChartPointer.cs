/*
 * Provides the 7 by 7 transparent pointer control that ColorChartBase moves over its chart.
 * PointColor and TransmissionControl are only stored here for callers to set and read back.
 * ClearPointColor sets the background image to the Col_Adj_Point resource.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    public class ColorChartPointer : System.Windows.Forms.UserControl
    {

        private EPointColor m_PointColor;
        private bool m_bTransmissionControl;
        private System.ComponentModel.IContainer components = null;

        public bool TransmissionControl
        {
            get
            {
                return this.m_bTransmissionControl;
            }
            set
            {
                this.m_bTransmissionControl = value;
            }
        }

        public EPointColor PointColor
        {
            get
            {
                return this.m_PointColor;
            }
            set
            {
                this.m_PointColor = value;
            }
        }

        public ColorChartPointer()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();
        }

        public void ClearPointColor()
        {
            // Replaces any background image set before; nothing in this control ties the chosen
            // image to PointColor.
            this.BackgroundImage = global::LanveNor.Properties.Resources.Col_Adj_Point;
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColorChartPointer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(7, 7);
            this.Name = "ColorChartPointer";
            this.Size = new System.Drawing.Size(7, 7);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
