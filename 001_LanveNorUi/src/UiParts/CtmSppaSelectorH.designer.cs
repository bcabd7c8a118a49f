namespace LanveNor.Ui.UiParts
{
    partial class CtmSppaSelectorH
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }

        #endregion
    }
}
