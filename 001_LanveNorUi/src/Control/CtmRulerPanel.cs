/*
 * An empty user control that only sets itself up once: it is double-buffered and does no automatic
 * scaling. Disposal releases the designer component container and then defers to the base class.
 */
namespace LanveNor.Ui.Control
{
    /// <summary>
    /// 水平/垂直スクロールバー右下部のパネル
    /// an S： 水平/垂直スクロールバー右下部のパネル
    /// </summary>
    public class CtmRulerPanel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public CtmRulerPanel()
        {
            InitializeComponent();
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
        /// Only the control's own properties are set here; it creates no child controls, and the
        /// components container stays null.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtmRulerPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "CtmRulerPanel";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
