namespace LanveNor.Ui.Control
{
    partial class CtmSpritControl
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
            this.pnlpalett2 = new System.Windows.Forms.Panel();
            this.splitter23 = new System.Windows.Forms.Splitter();
            this.splitter12 = new System.Windows.Forms.Splitter();
            this.pnlguide = new System.Windows.Forms.Panel();
            this.pnlpalett1 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlpalett2
            // 
            this.pnlpalett2.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.pnlpalett2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlpalett2.Location = new System.Drawing.Point(0, 112);
            this.pnlpalett2.MinimumSize = new System.Drawing.Size(0, 30);
            this.pnlpalett2.Name = "pnlpalett2";
            this.pnlpalett2.Size = new System.Drawing.Size(245, 128);
            this.pnlpalett2.TabIndex = 9;
            this.pnlpalett2.Visible = false;
            this.pnlpalett2.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.pnlpalett2_ControlAdded);
            this.pnlpalett2.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.pnlpalett2_ControlRemoved);
            // 
            // splitter23
            // 
            this.splitter23.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.splitter23.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter23.Location = new System.Drawing.Point(0, 240);
            this.splitter23.Margin = new System.Windows.Forms.Padding(0);
            this.splitter23.MaximumSize = new System.Drawing.Size(0, 3);
            this.splitter23.MinExtra = 130;
            this.splitter23.MinimumSize = new System.Drawing.Size(0, 3);
            this.splitter23.MinSize = 130;
            this.splitter23.Name = "splitter23";
            this.splitter23.Size = new System.Drawing.Size(245, 3);
            this.splitter23.TabIndex = 10;
            this.splitter23.TabStop = false;
            this.splitter23.Visible = false;
            // 
            // splitter12
            // 
            this.splitter12.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.splitter12.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter12.Location = new System.Drawing.Point(0, 109);
            this.splitter12.Margin = new System.Windows.Forms.Padding(0);
            this.splitter12.MaximumSize = new System.Drawing.Size(0, 3);
            this.splitter12.MinExtra = 130;
            this.splitter12.MinimumSize = new System.Drawing.Size(0, 3);
            this.splitter12.MinSize = 130;
            this.splitter12.Name = "splitter12";
            this.splitter12.Size = new System.Drawing.Size(245, 3);
            this.splitter12.TabIndex = 8;
            this.splitter12.TabStop = false;
            this.splitter12.Visible = false;
            // 
            // pnlguide
            // 
            this.pnlguide.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.pnlguide.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlguide.Location = new System.Drawing.Point(0, 243);
            this.pnlguide.MinimumSize = new System.Drawing.Size(0, 30);
            this.pnlguide.Name = "pnlguide";
            this.pnlguide.Size = new System.Drawing.Size(245, 89);
            this.pnlguide.TabIndex = 11;
            this.pnlguide.Visible = false;
            this.pnlguide.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.pnlguide_ControlAdded);
            this.pnlguide.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.pnlguide_ControlRemoved);
            // 
            // pnlpalett1
            // 
            this.pnlpalett1.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.pnlpalett1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlpalett1.Location = new System.Drawing.Point(0, 1);
            this.pnlpalett1.MinimumSize = new System.Drawing.Size(0, 30);
            this.pnlpalett1.Name = "pnlpalett1";
            this.pnlpalett1.Size = new System.Drawing.Size(245, 108);
            this.pnlpalett1.TabIndex = 7;
            this.pnlpalett1.Visible = false;
            this.pnlpalett1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.pnlpalett1_ControlAdded);
            this.pnlpalett1.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.pnlpalett1_ControlRemoved);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 1);
            this.panel1.TabIndex = 0;
            // 
            // CtmSpritControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pnlpalett2);
            this.Controls.Add(this.splitter12);
            this.Controls.Add(this.pnlpalett1);
            this.Controls.Add(this.splitter23);
            this.Controls.Add(this.pnlguide);
            this.Controls.Add(this.panel1);
            this.Name = "CtmSpritControl";
            this.Size = new System.Drawing.Size(245, 332);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlpalett2;
        private System.Windows.Forms.Splitter splitter23;
        private System.Windows.Forms.Splitter splitter12;
        private System.Windows.Forms.Panel pnlguide;
        private System.Windows.Forms.Panel pnlpalett1;
        private System.Windows.Forms.Panel panel1;
    }
}
