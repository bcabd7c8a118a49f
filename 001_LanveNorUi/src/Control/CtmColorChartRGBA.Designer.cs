namespace LanveNor.Ui.Control
{
    partial class CtmColorChartRGBA
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmColorChartRGBA));
            this.ctmTransControl1 = new LanveNor.UiParts.CtmTransControl();
            this.lblColorCMYValue = new CtmShadowLabel();
            this.lblColorCMY = new CtmShadowLabel();
            this.lblColorBlueValue = new CtmShadowLabel();
            this.lblColorAmberValue = new CtmShadowLabel();
            this.lblColorBlue = new CtmShadowLabel();
            this.lblColorAmber = new CtmShadowLabel();
            this.lblColorMagenta = new CtmShadowLabel();
            this.lblColorGreen = new CtmShadowLabel();
            this.ctmColorChart1 = new CtmColorChart();
            this.SuspendLayout();
            // 
            // ctmTransControl1
            // 
            this.ctmTransControl1.AllowTransparency = true;
            this.ctmTransControl1.BackColor = System.Drawing.Color.Transparent;
            this.ctmTransControl1.Enabled = false;
            this.ctmTransControl1.ForeColor = System.Drawing.Color.Transparent;
            this.ctmTransControl1.Image = ((System.Drawing.Image)(resources.GetObject("ctmTransControl1.Image")));
            this.ctmTransControl1.Location = new System.Drawing.Point(113, 78);
            this.ctmTransControl1.MaximumSize = new System.Drawing.Size(7, 7);
            this.ctmTransControl1.MinimumSize = new System.Drawing.Size(7, 7);
            this.ctmTransControl1.Name = "ctmTransControl1";
            this.ctmTransControl1.PointColor = LanveNor.Ui.Common.EPointColor.White;
            this.ctmTransControl1.Size = new System.Drawing.Size(7, 7);
            this.ctmTransControl1.TabIndex = 1;
            // 
            // lblColorCMYValue
            // 
            this.lblColorCMYValue.BackColor = System.Drawing.Color.Transparent;
            this.lblColorCMYValue.Location = new System.Drawing.Point(130, 178);
            this.lblColorCMYValue.Name = "lblColorCMYValue";
            this.lblColorCMYValue.Shadow = true;
            this.lblColorCMYValue.Size = new System.Drawing.Size(103, 18);
            this.lblColorCMYValue.TabStop = false;
            this.lblColorCMYValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblColorCMYValue.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorCMYValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorCMY
            // 
            this.lblColorCMY.BackColor = System.Drawing.Color.Transparent;
            this.lblColorCMY.Location = new System.Drawing.Point(130, 164);
            this.lblColorCMY.Name = "lblColorCMY";
            this.lblColorCMY.Shadow = true;
            this.lblColorCMY.Size = new System.Drawing.Size(28, 18);
            this.lblColorCMY.TabStop = false;
            this.lblColorCMY.Text = "E_STR_ADJ_CB_LABEL_CMY";
            this.lblColorCMY.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblColorCMY.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorCMY.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorBlueValue
            // 
            this.lblColorBlueValue.BackColor = System.Drawing.Color.Transparent;
            this.lblColorBlueValue.Location = new System.Drawing.Point(3, 80);
            this.lblColorBlueValue.Name = "lblColorBlueValue";
            this.lblColorBlueValue.Shadow = true;
            this.lblColorBlueValue.Size = new System.Drawing.Size(42, 25);
            this.lblColorBlueValue.TabStop = false;
            this.lblColorBlueValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblColorBlueValue.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorBlueValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorAmberValue
            // 
            this.lblColorAmberValue.BackColor = System.Drawing.Color.Transparent;
            this.lblColorAmberValue.Location = new System.Drawing.Point(192, 80);
            this.lblColorAmberValue.Name = "lblColorAmberValue";
            this.lblColorAmberValue.Shadow = true;
            this.lblColorAmberValue.Size = new System.Drawing.Size(41, 25);
            this.lblColorAmberValue.TabStop = false;
            this.lblColorAmberValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblColorAmberValue.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorAmberValue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorBlue
            // 
            this.lblColorBlue.BackColor = System.Drawing.Color.Transparent;
            this.lblColorBlue.Location = new System.Drawing.Point(3, 66);
            this.lblColorBlue.Name = "lblColorBlue";
            this.lblColorBlue.Shadow = true;
            this.lblColorBlue.Size = new System.Drawing.Size(44, 65);
            this.lblColorBlue.TabStop = false;
            this.lblColorBlue.Text = "E_STR_ADJ_CB_LABEL_BLUE";
            this.lblColorBlue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblColorBlue.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorBlue.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorAmber
            // 
            this.lblColorAmber.BackColor = System.Drawing.Color.Transparent;
            this.lblColorAmber.Location = new System.Drawing.Point(188, 66);
            this.lblColorAmber.Name = "lblColorAmber";
            this.lblColorAmber.Shadow = true;
            this.lblColorAmber.Size = new System.Drawing.Size(45, 65);
            this.lblColorAmber.TabStop = false;
            this.lblColorAmber.Text = "E_STR_ADJ_CB_LABEL_AMBER";
            this.lblColorAmber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblColorAmber.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorAmber.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorMagenta
            // 
            this.lblColorMagenta.BackColor = System.Drawing.Color.Transparent;
            this.lblColorMagenta.Location = new System.Drawing.Point(51, 151);
            this.lblColorMagenta.Name = "lblColorMagenta";
            this.lblColorMagenta.Shadow = true;
            this.lblColorMagenta.Size = new System.Drawing.Size(135, 18);
            this.lblColorMagenta.TabStop = false;
            this.lblColorMagenta.Text = "E_STR_ADJ_CB_LABEL_MAGENTA";
            this.lblColorMagenta.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lblColorMagenta.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorMagenta.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblColorGreen
            // 
            this.lblColorGreen.BackColor = System.Drawing.Color.Transparent;
            this.lblColorGreen.Location = new System.Drawing.Point(51, -2);
            this.lblColorGreen.Name = "lblColorGreen";
            this.lblColorGreen.Shadow = true;
            this.lblColorGreen.Size = new System.Drawing.Size(135, 18);
            this.lblColorGreen.TabStop = false;
            this.lblColorGreen.Text = "E_STR_ADJ_CB_LABEL_GREEN";
            this.lblColorGreen.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lblColorGreen.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblColorGreen.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmColorChart1
            // 
            this.ctmColorChart1.Location = new System.Drawing.Point(51, 16);
            this.ctmColorChart1.MaximumSize = new System.Drawing.Size(135, 135);
            this.ctmColorChart1.Name = "ctmColorChart1";
            this.ctmColorChart1.PointColor = LanveNor.Ui.Common.EPointColor.Red;
            this.ctmColorChart1.Size = new System.Drawing.Size(135, 135);
            this.ctmColorChart1.TabIndex = 0;
            // 
            // CtmColorChartRGBA
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.ctmTransControl1);
            this.Controls.Add(this.lblColorBlueValue);
            this.Controls.Add(this.lblColorAmberValue);
            this.Controls.Add(this.lblColorMagenta);
            this.Controls.Add(this.lblColorGreen);
            this.Controls.Add(this.ctmColorChart1);
            this.Controls.Add(this.lblColorBlue);
            this.Controls.Add(this.lblColorAmber);
            this.Name = "CtmColorChartRGBA";
            this.Size = new System.Drawing.Size(236, 199);
            this.ResumeLayout(false);
        }

        #endregion

        private CtmColorChart ctmColorChart1;
        private CtmShadowLabel lblColorGreen;
        private CtmShadowLabel lblColorMagenta;
        private CtmShadowLabel lblColorAmber;
        private CtmShadowLabel lblColorBlue;
        private CtmShadowLabel lblColorAmberValue;
        private CtmShadowLabel lblColorBlueValue;
        private CtmShadowLabel lblColorCMY;
        private CtmShadowLabel lblColorCMYValue;
        private LanveNor.UiParts.CtmTransControl ctmTransControl1;
    }
}
