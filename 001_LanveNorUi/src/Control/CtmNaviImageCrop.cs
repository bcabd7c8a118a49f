/*
 * A blank double-buffered user control with no children, drawing or behavior beyond its layout
 * setup and the disposal of its component container.
 */
namespace LanveNor.Ui.Control
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Manager;

	public class CtmNaviImageCrop : UserControl
	{
		private IContainer components;

		public CtmNaviImageCrop()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			base.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.None;
			this.DoubleBuffered = true;
			base.Name = "CtmNaviImageCrop";
			base.ResumeLayout(false);
		}
	}
}
