namespace LanveNor.Ui.Forms
{
    partial class MessageBoxDialogGeneralPurpose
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
            // ctmShadowLabelDialogMessage1
            // 
            this.ctmShadowLabelDialogMessage1.Location = new System.Drawing.Point(0, 50);
            this.ctmShadowLabelDialogMessage1.Size = new System.Drawing.Size(462, 100);
            // 
            // MessageBoxDialogGeneralPurpose
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(462, 161);
            this.Name = "MessageBoxDialogGeneralPurpose";
            this.Text = "E_STR_MSGDLG_WARNING";
            this.ResumeLayout(false);
        }
    }
}
