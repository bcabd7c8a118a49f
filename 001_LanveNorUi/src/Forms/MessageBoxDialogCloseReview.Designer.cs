namespace LanveNor.Ui.Forms
{
    partial class MessageBoxDialogCloseReview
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
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // ctmCmnButtonMessageBoxOK
            // 
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.Visible = false;
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // MessageBoxDialogCloseReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(462, 161);
            this.Name = "MessageBoxDialogCloseReview";
            this.Text = "MessageBoxDialogCloseReview";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer timer;
    }
}
