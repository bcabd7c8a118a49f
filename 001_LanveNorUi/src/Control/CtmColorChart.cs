/*
 * Shows a 135 by 135 window onto a 401 by 401 ColorChartBase placed at a negative offset, and
 * scrolls that chart in 4-pixel steps so the pointer stays in view. Pointer changes from the chart
 * pass through colorChartBase1_ChangePointValue, which first moves the chart with checkPointArea
 * and then raises this control's own ChangePointValue with the chart coordinates unchanged.
 * Pointer placements also raise SetTrancePointer, translated into this control's coordinates by
 * RecalculationLocation and CorrectionValue. resetPoint and setPointPosition reposition the chart
 * and then the pointer, which re-enters the same event path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// カラーチャートコントロールクラス
    /// </summary>
    public class CtmColorChart : System.Windows.Forms.UserControl
    {
        private const int CONST_VIEW_MARGIN = 0;
        private bool m_bOutOfRange;
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// checkPointArea keeps its Location between -266 and 0 on each axis, so the window shows
        /// chart pixels from -Location to -Location + 134.
        /// </summary>
        private ColorChartBase colorChartBase1;
        public event ChangeValueHandler ChangePointValue;
        public event TrancePointerHandler SetTrancePointer;

        public EPointColor PointColor
        {
            get
            {
                return colorChartBase1.PointColor;
            }
            set
            {
                colorChartBase1.PointColor = value;
            }
        }

        public Point PointerLocation
        {
            get
            {
                return this.colorChartBase1.PointerLocation;
            }
        }

        public delegate void ChangeValueHandler(int pointX, int pointY, bool bMouseUp);

        /// <summary>
        /// Unlike ColorChartBase's handler of the same name, this one carries the pointer's
        /// top-left in this control's coordinates.
        /// </summary>
        public delegate void TrancePointerHandler(int iX, int iY);

        public CtmColorChart()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();
            // イベントハンドラの追加
            colorChartBase1.ChangePointValue += new ColorChartBase.ChangeValueHandler(colorChartBase1_ChangePointValue);
            // Because of these subscriptions the chart always has a ChangePointValue listener, so
            // it always tracks the last reported point.
            colorChartBase1.SetTrancePointer += new ColorChartBase.TrancePointerHandler(colorChartBase1_SetTrancePointer);
        }

        // イベントハンドラメソッド
        public void colorChartBase1_ChangePointValue(int pointX, int pointY, bool bMouseUp)
        {
            // Scrolls the chart before listeners run, so they see the updated view; the
            // coordinates passed on remain chart coordinates in 0..400.
            this.checkPointArea(pointX, pointY);
            if (null != ChangePointValue)
            {
                this.ChangePointValue(pointX, pointY, bMouseUp);
            }
        }

        public void colorChartBase1_SetTrancePointer()
        {
            if (null != this.SetTrancePointer)
            {
                int iX = 0;
                int iY = 0;
                // Computed only when something listens.
                this.RecalculationLocation(ref iX, ref iY);
                this.SetTrancePointer(iX, iY);
            }
        }

        /// <summary>
        /// //分かりづらい・・・・
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        private void RecalculationLocation(ref int iX, ref int iY)
        {
            // Adds the negative chart offset to the pointer's top-left: a pointer at 197 with the
            // chart at -135 gives 62.
            iX = this.colorChartBase1.PointerLocation.X + this.colorChartBase1.Location.X;
            this.CorrectionValue(ref iX);

            iY = this.colorChartBase1.PointerLocation.Y + this.colorChartBase1.Location.Y;
            this.CorrectionValue(ref iY);
        }

        private void CorrectionValue(ref int iValue)
        {
            // Values below 0 become -3 and values above Width become Width - 3 (132 for 135), so
            // the 7-pixel pointer's center sits on the window edge. Both axes are compared against
            // Width; the control is 135 by 135.
            if (iValue < 0)
            {
                iValue = -this.colorChartBase1.CenterMargin;
            }
            else if (iValue > this.Size.Width)
            {
                iValue = this.Size.Width - this.colorChartBase1.CenterMargin;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// 強制tura...
        /// </summary>
        private void checkPointArea(int iPointX, int iPointY)
        {
            int tmpX = 0;
            int tmpY = 0;
            int iBaseX = colorChartBase1.Location.X;
            int iBaseY = colorChartBase1.Location.Y;
            int iAdjust = 0;
            // Resets the color to White on every reported change.
            this.PointColor = EPointColor.White;
            this.m_bOutOfRange = false;

            //point X
            if ((tmpX = iPointX + colorChartBase1.Location.X) < 0)
            {
                // When the point lies left of the window, the chart moves right by the overshoot
                // rounded up to a multiple of 4. With the chart at -135 and the point at 130, tmpX
                // is -5, 5 rounds up to 8, and the chart moves to -127, so the point shows at 3.
                if (0 < (Math.Abs(tmpX) % 4))
                {
                    iAdjust = 1;
                }
                iBaseX += (((Math.Abs(tmpX) / 4) + iAdjust) * 4);
            }
            else if (this.Width < (tmpX = iPointX + colorChartBase1.Location.X))
            {
                // Right overshoot: with the chart at -135 and the point at 280, tmpX is 145, which
                // is 10 past Width 135. That rounds up to 12, so the chart moves to -147 and the
                // point shows at 133. A point exactly at Width is not treated as outside.
                if (0 < (Math.Abs(this.Width - tmpX) % 4))
                {
                    iAdjust = 1;
                }
                iBaseX -= (((Math.Abs(this.Width - tmpX) / 4) + iAdjust) * 4);
            }

            //point Y
            if ((tmpY = iPointY + colorChartBase1.Location.Y) < 0)
            {
                if (0 < (Math.Abs(tmpY) % 4))
                {
                    iAdjust = 1;
                }
                iBaseY += (((Math.Abs(tmpY) / 4) + iAdjust) * 4);
            }
            else if (this.Height < (tmpY = iPointY + colorChartBase1.Location.Y))
            {
                if (0 < (Math.Abs(this.Height - tmpY) % 4))
                {
                    iAdjust = 1;
                }
                iBaseY -= (((Math.Abs(this.Height - tmpY) / 4) + iAdjust) * 4);
            }


            //ポイントは200で固定なのでBaseも合わせる
            if (0 < iBaseX)
            {
                // Keeps the chart covering the whole window by limiting offsets to -266..0 for a
                // 401 chart in a 135 window; a computed +4 becomes 0.
                iBaseX = 0;
            }
            else if (-(this.colorChartBase1.Width - this.Width) > iBaseX)
            {
                iBaseX = -(this.colorChartBase1.Width - this.Width);
            }

            if (0 < iBaseY)
            {
                iBaseY = 0;
            }
            else if (-(this.colorChartBase1.Height - this.Height) > iBaseY)
            {
                iBaseY = -(this.colorChartBase1.Height - this.Height);
            }
            // Moving the chart does not move the pointer within it, so the pointer's chart
            // coordinates stay the same.
            colorChartBase1.Location = new Point(iBaseX, iBaseY);
            this.Refresh();
        }

        public void resetPoint()
        {
            // -135 centers the view on chart pixels 135..269; the pointer then goes to 200,200,
            // which shows at 65,65 and causes no scroll.
            colorChartBase1.Location = new Point(-135, -135);
            this.colorChartBase1.resetPoint();
        }

        public void resetBase()
        {
            // Moves only the view; the pointer keeps its chart position.
            colorChartBase1.Location = new Point(-135, -135);
        }

        /// <summary>
        /// 復元時,反映用が走る時にのみ利用.
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        public void setPointPosition(int iX, int iY)
        {
            this.PointColor = EPointColor.White;

            // Clamps each axis to 0..400, the chart's valid range, and sets PointColor to Red when
            // any axis was out of range, before the chart stores the point.
            if (iX < 0)
            {
                iX = 0;
                this.PointColor = EPointColor.Red;
            }
            else if (iX > 400)
            {
                iX = 400;
                this.PointColor = EPointColor.Red;
            }

            if (iY < 0)
            {
                iY = 0;
                this.PointColor = EPointColor.Red;
            }
            else if (iY > 400)
            {
                iY = 400;
                this.PointColor = EPointColor.Red;
            }

            // Forces a change event, which passes through checkPointArea and so scrolls the view
            // to the restored point.
            this.colorChartBase1.setPointPosition(iX, iY);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmColorChart));
            this.colorChartBase1 = new ColorChartBase();
            this.SuspendLayout();
            // 
            // colorChartBase1
            // 
            this.colorChartBase1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colorChartBase1.BackgroundImage")));
            this.colorChartBase1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.colorChartBase1.Location = new System.Drawing.Point(-135, -135);
            this.colorChartBase1.MaximumSize = new System.Drawing.Size(401, 401);
            this.colorChartBase1.MinimumSize = new System.Drawing.Size(401, 401);
            this.colorChartBase1.Name = "colorChartBase1";
            this.colorChartBase1.Size = new System.Drawing.Size(401, 401);
            this.colorChartBase1.TabIndex = 0;
            // 
            // CtmColorChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.colorChartBase1);
            this.MaximumSize = new System.Drawing.Size(135, 135);
            this.Name = "CtmColorChart";
            this.Size = new System.Drawing.Size(135, 135);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
