namespace LanveNor.Ui.Forms
{
    partial class LensDownloadingDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnDownCancel = new System.Windows.Forms.Button();
            this.lblInnerText = new System.Windows.Forms.Label();
            this.timClose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // btnDownCancel
            // 
            this.btnDownCancel.Location = new System.Drawing.Point(202, 42);
            this.btnDownCancel.Name = "btnDownCancel";
            this.btnDownCancel.Size = new System.Drawing.Size(75, 23);
            this.btnDownCancel.TabIndex = 0;
            this.btnDownCancel.Text = "E_STR_MSGDLG_LDUD_CANCEL";
            this.btnDownCancel.UseVisualStyleBackColor = true;
            this.btnDownCancel.Click += new System.EventHandler(this.btnDownCancel_Click);
            // 
            // lblInnerText
            // 
            this.lblInnerText.AutoSize = true;
            this.lblInnerText.Location = new System.Drawing.Point(13, 13);
            this.lblInnerText.Name = "lblInnerText";
            this.lblInnerText.Size = new System.Drawing.Size(164, 12);
            this.lblInnerText.TabIndex = 1;
            this.lblInnerText.Text = "E_STR_MSGDLG_LDUD_PROCS";
            // 
            // LensDownloadingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.ClientSize = new System.Drawing.Size(289, 77);
            this.Controls.Add(this.lblInnerText);
            this.Controls.Add(this.btnDownCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LensDownloadingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "E_STR_MSGDLG_LDUD_TITLE";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnDownCancel;
        private System.Windows.Forms.Label lblInnerText;
        private System.Windows.Forms.Timer timClose;
    }
}
