namespace LanveNor.Ui.UiParts
{
    partial class CtmSppaSelectorV
    {
        // Windows Form Designer で必要
        private System.ComponentModel.IContainer components;

        // アプリケーション終了時にリソースをクリーンアップするために使用
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.ctmGroupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // chkLastSetting
            //
            this.chkLastSetting.Visible = false;
            //
            // chkG1
            //
            this.chkG1.Location = new System.Drawing.Point(0, 2);
            //
            // chkG3
            //
            this.chkG3.Location = new System.Drawing.Point(0, 28);
            //
            // chkG2
            //
            this.chkG2.Location = new System.Drawing.Point(0, 15);
            //
            // iconG2
            //
            this.iconG2.Location = new System.Drawing.Point(22, 16);
            //
            // iconG1
            //
            this.iconG1.Location = new System.Drawing.Point(22, 3);
            //
            // iconG3
            //
            this.iconG3.Location = new System.Drawing.Point(22, 29);
            //
            // ctmGroupBox1
            //
            this.ctmGroupBox1.AutoSize = true;
            this.ctmGroupBox1.Size = new System.Drawing.Size(195, 78);
            //
            // CtmSppaSelectorVS
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "CtmSppaSelectorVS";
            this.Size = new System.Drawing.Size(195, 78);
            this.ctmGroupBox1.ResumeLayout(false);
            this.ctmGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion
    }
}
