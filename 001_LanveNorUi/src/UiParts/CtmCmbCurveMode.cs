/*
 * Combo box for a curve-mode choice that carries an EAdjustmentParameters ID for its owner to
 * read, draws every line (AllLineDisp) and starts disabled; painting and disposal add nothing
 * beyond the base class and the designer container.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

using LanveNor.Ui.Control;
using LanveNor.Common;
using AdjustParams = LanveNor.Common.EAdjustmentParameters;

namespace LanveNor.Ui.UiParts
{
    ///<summary>
    //コンボボックス
    ///</summary>
    public class CtmCmbCurveMode : CtmComboBox
    {
        private EAdjustmentParameters m_Id;	// パラメータＩＤ

        #region
        public EAdjustmentParameters Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public CtmCmbCurveMode()
        {
            InitializeComponent();
            AllLineDisp = true;
            // The control is created disabled, so whoever owns it has to enable it before the user
            // can pick a value.
            this.Enabled = false;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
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
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            AllLineDisp = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "CtmCmbCurveMode";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
