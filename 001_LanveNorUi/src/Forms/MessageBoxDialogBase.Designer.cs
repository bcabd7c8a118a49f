namespace LanveNor.Ui.Forms
{
    partial class MessageBoxDialogBase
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBoxDialogBase));
            this.ctmShadowLabelDialogMessage1 = new LanveNor.Ui.Control.CtmShadowLabel();
            this.ctmCmnButtonMessageBoxOK = new LanveNor.Ui.Control.CtmCmnButton();
            this.SuspendLayout();
            // 
            // ctmShadowLabelDialogMessage1
            // 
            this.ctmShadowLabelDialogMessage1.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelDialogMessage1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctmShadowLabelDialogMessage1.Location = new System.Drawing.Point(0, 43);
            this.ctmShadowLabelDialogMessage1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.ctmShadowLabelDialogMessage1.Name = "ctmShadowLabelDialogMessage1";
            this.ctmShadowLabelDialogMessage1.Shadow = true;
            this.ctmShadowLabelDialogMessage1.Size = new System.Drawing.Size(462, 57);
            this.ctmShadowLabelDialogMessage1.TabIndex = 0;
            this.ctmShadowLabelDialogMessage1.TabStop = false;
            this.ctmShadowLabelDialogMessage1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ctmShadowLabelDialogMessage1.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ctmShadowLabelDialogMessage1.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmCmnButtonMessageBoxOK
            // 
            this.ctmCmnButtonMessageBoxOK.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.clickImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxOK.clickImage")));
            this.ctmCmnButtonMessageBoxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ctmCmnButtonMessageBoxOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ctmCmnButtonMessageBoxOK.ForeColor = System.Drawing.Color.White;
            this.ctmCmnButtonMessageBoxOK.Location = new System.Drawing.Point(176, 113);
            this.ctmCmnButtonMessageBoxOK.Name = "ctmCmnButtonMessageBoxOK";
            this.ctmCmnButtonMessageBoxOK.nonactive = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxOK.nonactive")));
            this.ctmCmnButtonMessageBoxOK.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxOK.onrolloverImage")));
            this.ctmCmnButtonMessageBoxOK.onStayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxOK.onStayImage")));
            this.ctmCmnButtonMessageBoxOK.rolloverImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxOK.rolloverImage")));
            this.ctmCmnButtonMessageBoxOK.Size = new System.Drawing.Size(109, 22);
            this.ctmCmnButtonMessageBoxOK.stayImage = ((System.Drawing.Image)(resources.GetObject("ctmCmnButtonMessageBoxOK.stayImage")));
            this.ctmCmnButtonMessageBoxOK.Tab = false;
            this.ctmCmnButtonMessageBoxOK.TabIndex = 1;
            this.ctmCmnButtonMessageBoxOK.TabStop = false;
            this.ctmCmnButtonMessageBoxOK.Text = "E_STR_MSGDLG_OK";
            this.ctmCmnButtonMessageBoxOK.ticked = false;
            this.ctmCmnButtonMessageBoxOK.ToneDown = false;
            this.ctmCmnButtonMessageBoxOK.Universal = true;
            this.ctmCmnButtonMessageBoxOK.UseVisualStyleBackColor = false;
            this.ctmCmnButtonMessageBoxOK.Click += new System.EventHandler(this.ctmCmnButtonMessageBoxOK_Click);
            // 
            // MessageBoxDialogBase
            // 
            this.AcceptButton = this.ctmCmnButtonMessageBoxOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(462, 161);
            this.Controls.Add(this.ctmCmnButtonMessageBoxOK);
            this.Controls.Add(this.ctmShadowLabelDialogMessage1);
            this.Name = "MessageBoxDialogBase";
            this.ResumeLayout(false);
        }

        protected LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonMessageBoxOK;
        protected LanveNor.Ui.Control.CtmShadowLabel ctmShadowLabelDialogMessage1;
    }
}
