using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using Logic = LanveNor.UiParts.ToneCurve.Logics.CtmToneCurveLogic;
namespace LanveNor.Ui.Forms
{
    partial class CtmToneCurve
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox picBox;
        private PictureBox picBoxLimit;
        public CtmLimitSlider ctmLimitSlider;
        private CtmShadowLabel lblLimitTitle;
        private CtmShadowLabel lblLimitValue;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.picBox = new System.Windows.Forms.PictureBox();
            this.picBoxLimit = new System.Windows.Forms.PictureBox();
            this.ctmLimitSlider = new LanveNor.Ui.Control.CtmLimitSlider();
            this.lblLimitTitle = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblLimitValue = new LanveNor.Ui.Control.CtmShadowLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // picBox
            // 
            this.picBox.BackgroundImage = global::LanveNor.Properties.Resources.tone_back;
            this.picBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picBox.Location = new System.Drawing.Point(51, 31);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(135, 135);
            this.picBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBox.TabIndex = 0;
            this.picBox.TabStop = false;
            // 
            // picBoxLimit
            // 
            this.picBoxLimit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.picBoxLimit.Location = new System.Drawing.Point(51, 167);
            this.picBoxLimit.Name = "picBoxLimit";
            this.picBoxLimit.Size = new System.Drawing.Size(135, 8);
            this.picBoxLimit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.picBoxLimit.TabIndex = 1;
            this.picBoxLimit.TabStop = false;
            // 
            // ctmLimitSlider
            // 
            this.ctmLimitSlider.AutoSize = false;
            this.ctmLimitSlider.BackColor = System.Drawing.Color.Transparent;
            this.ctmLimitSlider.Location = new System.Drawing.Point(46, 174);
            this.ctmLimitSlider.Name = "ctmLimitSlider";
            this.ctmLimitSlider.Size = new System.Drawing.Size(145, 14);
            this.ctmLimitSlider.TabIndex = 2;
            this.ctmLimitSlider.TabStop = true;
            // 
            // lblLimitTitle
            // 
            this.lblLimitTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblLimitTitle.Location = new System.Drawing.Point(36, 195);
            this.lblLimitTitle.Name = "lblLimitTitle";
            this.lblLimitTitle.Shadow = true;
            this.lblLimitTitle.Size = new System.Drawing.Size(126, 16);
            this.lblLimitTitle.TabStop = false;
            this.lblLimitTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblLimitTitle.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblLimitTitle.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblLimitValue
            // 
            this.lblLimitValue.BackColor = System.Drawing.Color.Transparent;
            this.lblLimitValue.Location = new System.Drawing.Point(162, 195);
            this.lblLimitValue.Name = "lblLimitValue";
            this.lblLimitValue.Shadow = true;
            this.lblLimitValue.Size = new System.Drawing.Size(60, 16);
            this.lblLimitValue.TabStop = false;
            this.lblLimitValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblLimitValue.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblLimitValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // CtmToneCurve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.picBox);
            this.Controls.Add(this.picBoxLimit);
            this.Controls.Add(this.ctmLimitSlider);
            this.Controls.Add(this.lblLimitTitle);
            this.Controls.Add(this.lblLimitValue);
            this.Name = "CtmToneCurve";
            this.Size = new System.Drawing.Size(222, 211);
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
