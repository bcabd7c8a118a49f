/*
 * A section bar drawn from a background image. It raises ChangeToFloatingDialog when the user
 * releases the mouse somewhere other than where it was pressed, or while a drag passes over it.
 * The press position is stored in OnMouseDown, and the other two handlers compare against it. Some
 * window messages are swallowed before the base class sees them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Common;

namespace LanveNor.Ui.Control
{
    public class ctmSectionBar : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 独立ウィンドウに切り替え
        /// an S： 独立ウィンドウに切り替え
        /// </summary>
        public event FloatingDialogHandler ChangeToFloatingDialog;

        /// <summary>
        /// Messages flagged by LanveNorUtility.isUiPartsUnavailableWMMsg are answered with 0 and
        /// never reach base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if( LanveNorUtility.isUiPartsUnavailableWMMsg( m.Msg ) )
            {
                m.Result = (System.IntPtr)0;
                return;
            }
            base.WndProc(ref m);
        }

        public ctmSectionBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// マウスが押された位置
        /// </summary>
        public Point m_MouseDownPoint = new Point(0, 0);

        /// <summary>
        /// コントロールがマウスにクリックされるときに発生する
        /// an S： マウスが押された時
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Stored so that OnMouseUp and OnDragOver can tell whether the pointer moved.
            m_MouseDownPoint = e.Location;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// マウスが離された時（独立ウィンドウに切り替え）
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A click without movement does not switch: a press at (10,5) released at (10,5)
            // raises nothing, but a release at (12,5) raises the event.
            if (!m_MouseDownPoint.Equals(e.Location) && ChangeToFloatingDialog != null)
            {
                ChangeToFloatingDialog();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// ドラッグ アンド ドロップ操作の間にオブジェクトが指定されたコントロールの境界をドラッグすると発生する
        /// an S： ドラッグ時（独立ウィンドウに切り替え）
        /// </summary>
        /// <param name="drgevent">An DragEventArgs</param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Fires when either coordinate differs. Nothing here prevents repeats, so the handler
            // may run on every DragOver of a drag.
            if (!m_MouseDownPoint.X.Equals(drgevent.X) || !m_MouseDownPoint.Y.Equals(drgevent.Y))
            {
                if (ChangeToFloatingDialog != null)
                {
                    ChangeToFloatingDialog();
                }
            }
            base.OnDragOver(drgevent);
        }

        /// <summary>
        /// 独立ウィンドウに切り替え
        /// an S： 独立ウィンドウに切り替え
        /// </summary>
        public delegate void FloatingDialogHandler();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctmSectionBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::LanveNor.Properties.Resources.Section_bar;
            this.Name = "ctmSectionBar";
            this.Size = new System.Drawing.Size(238, 14);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
