using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Properties;
namespace LanveNor.Ui.UiParts
{
	public class CtmMwToolOpenRvBtnsM : CtmMwToolOpenRvBtnsS
	{
		private System.ComponentModel.IContainer components;

		public CtmMwToolOpenRvBtnsM()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && ( components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.btnReview.BackgroundImage = global::LanveNor.Properties.Resources.X125_Review_stay;
			this.btnReview.ImageClick = global::LanveNor.Properties.Resources.X125_Review_click;
			this.btnReview.ImageNonActive = global::LanveNor.Properties.Resources.X125_Review_non_active;
			this.btnReview.ImageRollover = global::LanveNor.Properties.Resources.X125_Review_rollover;
			this.btnReview.ImageStay = global::LanveNor.Properties.Resources.X125_Review_stay;
			this.btnReview.Location = new System.Drawing.Point(6, 5);
			this.btnReview.Size = new System.Drawing.Size(45, 44);
			this.btnNReview.BackgroundImage = global::LanveNor.Properties.Resources.X125_Open_New_Stay;
			this.btnNReview.ImageClick = global::LanveNor.Properties.Resources.X125_Open_New_Click;
			this.btnNReview.ImageNonActive = global::LanveNor.Properties.Resources.X125_Open_New_non_active;
			this.btnNReview.ImageRollover = global::LanveNor.Properties.Resources.X125_Open_New_rollover;
			this.btnNReview.ImageStay = global::LanveNor.Properties.Resources.X125_Open_New_Stay;
			this.btnNReview.Location = new System.Drawing.Point(51, 5);
			this.btnNReview.Size = new System.Drawing.Size(45, 44);
			this.btnUpdateInfo.FlatAppearance.BorderSize = 0;
			this.btnUpdateInfo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnUpdateInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnUpdateInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnUpdateInfo.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnUpdateInfo.Location = new System.Drawing.Point(104, 16);
			this.btnUpdateInfo.Size = new System.Drawing.Size(97, 21);
			this.btnUpdateInfo.clickImage = global::LanveNor.Properties.Resources.versionBt_M_3;
			this.btnUpdateInfo.nonactive = global::LanveNor.Properties.Resources.versionBt_M_1;
			this.btnUpdateInfo.onrolloverImage = global::LanveNor.Properties.Resources.versionBt_M_2;
			this.btnUpdateInfo.onStayImage = global::LanveNor.Properties.Resources.versionBt_L_1;
			this.btnUpdateInfo.rolloverImage = global::LanveNor.Properties.Resources.versionBt_M_2;
			this.btnUpdateInfo.stayImage = global::LanveNor.Properties.Resources.versionBt_M_1;
			this.btnUpdateInfo.imageSize = 2;
			this.btnUpdateInfo.UseCompatibleTextRendering = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			base.MaximumSize = new System.Drawing.Size(210, 54);
			base.MinimumSize = new System.Drawing.Size(210, 54);
			base.Name = "CtmMwToolOpenRvBtnsM";
			base.Size = new System.Drawing.Size(210, 54);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
