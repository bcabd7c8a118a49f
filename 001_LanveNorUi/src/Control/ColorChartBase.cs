/*
 * Provides a fixed 401 by 401 chart on which a 7 by 7 pointer control is moved by left-button drag
 * or by the arrow keys, with each move clamped to the chart and reported through two events. Mouse
 * down places the pointer at once. Mouse move hands its position to a 35 ms one-shot timer that
 * applies it. Mouse up stops the timer and applies the final position with bMouseUp set. Every
 * placement goes through setColorChartPointerLocation, which works in center coordinates and
 * offsets the pointer's top-left by the center margin; getColorChartPointerLocation undoes that
 * offset.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// カラーチャートベースクラス
    /// </summary>
    public class ColorChartBase : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Half of the pointer's 7-pixel width, rounded down. The pointer's top-left is placed this
        /// far up and left of the point, so pixel 3 of 0..6 sits on it; the designer location
        /// 197,197 therefore means the point 200,200, the same point resetPoint uses.
        /// </summary>
        private const int CONST_POINT_CENTER_MARGIN = 3;
        /// <summary>
        /// Step used for snapping and for each arrow-key move. With a value of 1, e.X % 1 is 0, so
        /// snapping leaves coordinates unchanged and each key press moves one pixel.
        /// </summary>
        private const int CONST_POINT_PIBOT_MARGIN = 1;

        // OnMouse付帯情報
        private int m_iOldX;
        /// <summary>
        /// m_iOldX and m_iOldY hold the last point passed to ChangePointValue, so a repeat of the
        /// same point raises no event; they are updated only when ChangePointValue has a
        /// subscriber.
        /// </summary>
        private int m_iOldY;

        /// <summary>
        /// Position captured by the first mouse move while the timer is idle; the timer tick
        /// applies it.
        /// </summary>
        private int m_iNewX;
        private int m_iNewY;

        /// <summary>
        /// Holds DOWN only between a left-button press and the next release; moves and releases are
        /// acted on only in that state.
        /// </summary>
        private E_MOUSE_EVENT m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_NONE;

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.Windows.Forms.Timer timMoveWait;//移動速度軽減用
        private ColorChartPointer colorChartPointer1;
        private System.ComponentModel.IContainer components = null;

        public event ChangeValueHandler ChangePointValue;
        public event TrancePointerHandler SetTrancePointer;

        public EPointColor PointColor
        {
            get
            {
                return this.colorChartPointer1.PointColor;
            }
            set
            {
                this.colorChartPointer1.PointColor = value;
            }
        }

        public Point PointerLocation
        {
            get
            {
                return this.colorChartPointer1.Location;
            }
            set
            {
                this.colorChartPointer1.Location = value;
            }
        }
        public int CenterMargin
        {
            get
            {
                return CONST_POINT_CENTER_MARGIN;
            }
        }
        public delegate void ChangeValueHandler(int pointX, int pointY, bool bMouseUp);

        public delegate void TrancePointerHandler();

        public ColorChartBase()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // The timer starts disabled and is enabled by OnMouseMove; at 35 ms it limits drag
            // updates to about one per interval.
            timMoveWait.Enabled = false;
            timMoveWait.Interval = 35;
            timMoveWait.Tick += new EventHandler(this.timMoveWait_Tick);
        }

        private void timMoveWait_Tick(object sender, EventArgs e)
        {
            // Applies the stored drag position without bMouseUp, then disables the timer, so each
            // enable gives exactly one tick.
            this.setColorChartPointerLocation(this.m_iNewX, this.m_iNewY, false);

            this.timMoveWait.Enabled = false;
        }

        /// <summary>
        /// Draws nothing here; the chart image is the BackgroundImage, which is drawn during
        /// background painting, separately from OnPaint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button starts a drag; any other button clears the drag state, so later
            // moves and the release are ignored.
            if (MouseButtons.Left == e.Button)
            {
                int tmpX = e.X - e.X % CONST_POINT_PIBOT_MARGIN;
                int tmpY = e.Y - e.Y % CONST_POINT_PIBOT_MARGIN;

                this.setColorChartPointerLocation(tmpX, tmpY, false);
                this.m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_DOWN;
            }
            else
            {
                m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_NONE;
            }
            base.OnMouseDown(e);

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {

            // A release without a preceding left press does nothing except reset the state.
            if (this.m_eMouseStatus == E_MOUSE_EVENT.E_MOUSE_EVENT_DOWN)
            {
                // Stops a pending tick, so an older drag position cannot be applied after the
                // final one.
                this.timMoveWait.Enabled = false;
                int tmpX = e.X - e.X % CONST_POINT_PIBOT_MARGIN;
                int tmpY = e.Y - e.Y % CONST_POINT_PIBOT_MARGIN;

                // bMouseUp true forces ChangePointValue even when the point equals the last one
                // reported.
                this.setColorChartPointerLocation(tmpX, tmpY, true);

            }

            this.m_eMouseStatus = E_MOUSE_EVENT.E_MOUSE_EVENT_NONE;

            base.OnMouseUp(e);

        }

        /// <summary>
        /// GUIが重くなるのでタイマー更新を取り入れ
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {

            // While the timer runs, further moves are dropped, so the position applied on the tick
            // is the first one of that interval, not the latest.
            if (!this.timMoveWait.Enabled && this.m_eMouseStatus == E_MOUSE_EVENT.E_MOUSE_EVENT_DOWN)
            {
                this.m_iNewX = e.X - (e.X % CONST_POINT_PIBOT_MARGIN);
                this.m_iNewY = e.Y - (e.Y % CONST_POINT_PIBOT_MARGIN);

                this.timMoveWait.Enabled = true;
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

        }

        public void setPoint_Left()
        {
            this.setPibotMove(-CONST_POINT_PIBOT_MARGIN, 0);
        }

        public void setPoint_Right()
        {
            this.setPibotMove(CONST_POINT_PIBOT_MARGIN, 0);
        }

        public void setPoint_Up()
        {
            this.setPibotMove(0, -CONST_POINT_PIBOT_MARGIN);
        }

        public void setPoint_Down()
        {
            this.setPibotMove(0, CONST_POINT_PIBOT_MARGIN);
        }

        public void resetPoint()
        {
            // Moves to the chart center 200,200 of the 0..400 range and forces a change event.
            this.setColorChartPointerLocation(200, 200, true);
        }

        /// <summary>
        /// 復元反映時にのみ使用
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        public void setPointPosition(int iX, int iY)
        {
            // Passes bMouseUp true, so listeners are notified even if the point did not change.
            this.setColorChartPointerLocation(iX, iY, true);
        }

        public void setPibotMove(int iMoveX, int iMoveY)
        {
            // Works from the pointer's center: a pointer at 197,197 gives 200,200, and a left move
            // by one asks for 199,200, which is clamped if it lies past an edge.
            Point point = this.getColorChartPointerLocation();
            this.setColorChartPointerLocation(point.X + iMoveX, point.Y + iMoveY, true);
        }

        private void setColorChartPointerLocation(int iX, int iY, bool bMouseUp)
        {
            // checkInvalidePoint returns true in every case, so this block always runs with the
            // clamped point.
            if (checkInvalidePoint(ref iX, ref iY))
            {
                this.colorChartPointer1.Location = new Point(iX - CONST_POINT_CENTER_MARGIN, iY - CONST_POINT_CENTER_MARGIN);
                // SetTrancePointer is raised on every placement, including ones that leave the
                // point unchanged.
                if (null != SetTrancePointer)
                {
                    SetTrancePointer();
                }
                if (null != ChangePointValue)
                {
                    // Reported only when the point differs from the last reported one or on a
                    // mouse up; two drag ticks at the same pixel raise only one event.
                    if (m_iOldX != iX || m_iOldY != iY || true == bMouseUp)
                    {
                        this.ChangePointValue(iX, iY, bMouseUp);
                        this.m_iOldX = iX;
                        this.m_iOldY = iY;
                    }
                }
                // Refresh repaints at once, so the pointer moves visibly during a drag.
                this.Refresh();
            }
        }

        private Point getColorChartPointerLocation()
        {
            return new Point(this.colorChartPointer1.Location.X + CONST_POINT_CENTER_MARGIN, this.colorChartPointer1.Location.Y + CONST_POINT_CENTER_MARGIN);
        }

        /// <summary>
        /// 不正な処理を起こさせないための措置.
        /// 範囲を超過した場合は範囲内の値に補正する.
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <returns></returns>
        private bool checkInvalidePoint(ref int iX, ref int iY)
        {
            // Clamps the axes to 0..Width-1 and 0..Height-1; at the fixed 401 size both become
            // 0..400, so x = 405 becomes 400 and x = -3 becomes 0.
            if (0 > iX)
            {
                iX = 0;
            }
            else if (this.Width <= iX)
            {
                iX = this.Width - 1;
            }
            else if (0 < iX % CONST_POINT_PIBOT_MARGIN)
            {
                iX = (iX - (iX % CONST_POINT_PIBOT_MARGIN));
            }

            if (0 > iY)
            {
                iY = 0;
            }
            else if (this.Height <= iY)
            {
                iY = this.Height - 1;
            }
            else if (0 < iY % CONST_POINT_PIBOT_MARGIN)
            {
                iY = (iY - (iY % CONST_POINT_PIBOT_MARGIN));
            }
            return true;
        }

        /// <summary>
        /// カーソルキーでのポインタ移動.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Arrow keys move the pointer one step from its current center and raise a change
            // event; other keys go to the base handler.
            switch (keyData)
            {
                case Keys.Up:
                    this.setPoint_Up();
                    break;
                case Keys.Left:
                    this.setPoint_Left();
                    break;
                case Keys.Right:
                    this.setPoint_Right();
                    break;
                case Keys.Down:
                    this.setPoint_Down();
                    break;
                default:
                    base.ProcessDialogKey(keyData);
                    break;

            }
            // Returns true for every key, including those passed to the base, so each key is
            // reported as handled by this control.
            return true;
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
                    // Disposes the move timer, which was created inside this container.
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
            this.components = new System.ComponentModel.Container();
            this.timMoveWait = new System.Windows.Forms.Timer(this.components);
            this.colorChartPointer1 = new ColorChartPointer();
            this.SuspendLayout();
            // 
            // colorChartPointer1
            // 
            this.colorChartPointer1.BackColor = System.Drawing.Color.Transparent;
            this.colorChartPointer1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.colorChartPointer1.Enabled = false;
            this.colorChartPointer1.Location = new System.Drawing.Point(197, 197);
            this.colorChartPointer1.Margin = new System.Windows.Forms.Padding(0);
            this.colorChartPointer1.MaximumSize = new System.Drawing.Size(7, 7);
            this.colorChartPointer1.Name = "colorChartPointer1";
            this.colorChartPointer1.PointColor = LanveNor.Ui.Common.EPointColor.White;
            this.colorChartPointer1.Size = new System.Drawing.Size(7, 7);
            this.colorChartPointer1.TabStop = false;
            this.colorChartPointer1.TransmissionControl = false;
            // 
            // ColorChartBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::LanveNor.Properties.Resources.Col_Adj_Chart;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.colorChartPointer1);
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(401, 401);
            this.MinimumSize = new System.Drawing.Size(401, 401);
            this.Name = "ColorChartBase";
            this.Size = new System.Drawing.Size(401, 401);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
