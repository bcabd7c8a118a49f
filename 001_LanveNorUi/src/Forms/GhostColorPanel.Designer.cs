namespace LanveNor.Ui.Forms
{
    partial class GhostColorPanel
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GhostColorPanel));
            this.chkGCC = new LanveNor.Ui.Control.CtmCheckBox();
            this.SuspendLayout();
            // 
            // BtnPaletteOpen
            // 
            this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
            this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));

            // 
            // LblPaletteTilete
            // 
            this.LblPaletteTilete.TabIndex = 1;
            // 
            // chkGCC
            // 
            this.chkGCC.BackColor = System.Drawing.Color.Transparent;
            this.chkGCC.Checked = false;
            this.chkGCC.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.chkGCC.Location = new System.Drawing.Point(18, 30);
            this.chkGCC.Name = "chkGCC";
            this.chkGCC.Size = new System.Drawing.Size(167, 15);
            this.chkGCC.TabIndex = 2;
            this.chkGCC.Text = "E_STR_ADJ_GHOST_ENABLE";
            this.chkGCC.CheckedChanged += new LanveNor.Ui.Control.CtmCheckBox.CheckBoxEventHandler(this.chkGCC_CheckedChanged);
            // 
            // this
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.chkGCC);
            this.Name = "GhostColorPanel";
            
            this.eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            this.Size = new System.Drawing.Size(239, 92);
            
            this.Controls.SetChildIndex(this.BtnPaletteOpen, 0);
            this.Controls.SetChildIndex(this.LblPaletteTilete, 0);
            this.Controls.SetChildIndex(this.chkGCC, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        protected LanveNor.Ui.Control.CtmCheckBox chkGCC;
    }
}
