namespace LanveNor.Ui.Forms
{
    partial class MessageBoxDialogOK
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
            this.SuspendLayout();
            // 
            // ctmCmnButtonMessageBoxOK
            // 
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // MessageBoxDialogOK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(462, 161);
            this.Name = "MessageBoxDialogOK";
            this.Text = "E_STR_MSGDLG_WARNING";
            this.ResumeLayout(false);
        }
    }
}
