using System;
using System.ComponentModel;
using System.Drawing;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Properties;
namespace LanveNor.Ui.UiParts
{
	public class CtmMwToolBtnsS : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ToolTip ToolTip1;

		private System.ComponentModel.IContainer components;

		public CtmButtonRepair btnImgSave;

		public CtmButtonRepair btnInfo;

		public CtmButtonRepair btnPrt;

		public CtmButtonRepair btnSlideShow;

		public CtmButtonRepair btnRotate_L;

		public CtmButtonRepair btnDelete;

		public CtmButtonRepair btnLock;

		public CtmButtonRepair btnMono;

		public CtmButtonRepair btnRotate_R;

		public CtmButtonRepair btnMark;

		public CtmMwToolBtnsS()
		{
			InitializeComponent();
			btnImgSave.ToolTipText = StringTextEnums.cayc_label_ExportImage.ToString();
			btnInfo.ToolTipText = StringTextEnums.cayc_label_image_info.ToString();
			btnPrt.ToolTipText = StringTextEnums.CTM_MEN_PRINT.ToString();
			btnSlideShow.ToolTipText = StringTextEnums.CTM_MEN_SLIDE.ToString();
			btnRotate_L.ToolTipText = StringTextEnums.cayc_label_rotateL.ToString();
			btnDelete.ToolTipText = StringTextEnums.cayc_label_del.ToString();
			btnLock.ToolTipText = StringTextEnums.cayc_label_image_lock.ToString();
			btnMono.ToolTipText = StringTextEnums.cayc_label_mono.ToString();
			btnRotate_R.ToolTipText = StringTextEnums.cayc_label_rotateR.ToString();
			btnMark.ToolTipText = StringTextEnums.cayc_label_mosaic.ToString();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			ToolTip1 = new System.Windows.Forms.ToolTip();
			ToolTip1.InitialDelay = 1000;
			ToolTip1.ReshowDelay = 1000;
			ToolTip1.AutoPopDelay = 10000;
			ToolTip1.ShowAlways = false;
			for (int i = 0; i < Controls.Count; i++)
			{
				if (Controls[i] is CtmButtonRepair && ((CtmButtonRepair)Controls[i]).ToolTipText != null && "" != ((CtmButtonRepair)Controls[i]).ToolTipText)
				{
					Manager.PreferenceManager.StringTxtData Tdata = Utility.getStringTxt(((CtmButtonRepair)Controls[i]).ToolTipText);
					ToolTip1.SetToolTip(((CtmButtonRepair)Controls[i]), Tdata.Text);
					ToolTip1.ForeColor = Tdata.StringColor;
				}
			}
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
			this.btnMark = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnDelete = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnLock = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnMono = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnRotate_R = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnRotate_L = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnSlideShow = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnPrt = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnInfo = new LanveNor.Ui.Control.CtmButtonRepair();
			this.btnImgSave = new LanveNor.Ui.Control.CtmButtonRepair();
			this.SuspendLayout();
			this.btnMark.AutoSize = true;
			this.btnMark.BackgroundImage = global::LanveNor.Properties.Resources.Mark_stay1;
			this.btnMark.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnMark.bSwitch = false;
			this.btnMark.ImageClick = global::LanveNor.Properties.Resources.Mark_click1;
			this.btnMark.ImageNonActive = global::LanveNor.Properties.Resources.Mark_non_active1;
			this.btnMark.ImageRollover = global::LanveNor.Properties.Resources.Mark_rollover1;
			this.btnMark.ImageRolloverOn = null;
			this.btnMark.ImageStay = global::LanveNor.Properties.Resources.Mark_stay1;
			this.btnMark.ImageStayOn = null;
			this.btnMark.Location = new System.Drawing.Point(283, 6);
			this.btnMark.Name = "btnMark";
			this.btnMark.Size = new System.Drawing.Size(35, 34);
			this.btnMark.TabIndex = 7;
			this.btnMark.ToolTipText = "";
			this.btnDelete.AutoSize = true;
			this.btnDelete.BackgroundImage = global::LanveNor.Properties.Resources.Delete_stay1;
			this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnDelete.bSwitch = false;
			this.btnDelete.ImageClick = global::LanveNor.Properties.Resources.Delete_click1;
			this.btnDelete.ImageNonActive = global::LanveNor.Properties.Resources.Delete_non_active1;
			this.btnDelete.ImageRollover = global::LanveNor.Properties.Resources.Delete_rollover1;
			this.btnDelete.ImageRolloverOn = null;
			this.btnDelete.ImageStay = global::LanveNor.Properties.Resources.Delete_stay1;
			this.btnDelete.ImageStayOn = null;
			this.btnDelete.Location = new System.Drawing.Point(359, 6);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(35, 34);
			this.btnDelete.TabIndex = 9;
			this.btnDelete.ToolTipText = "";
			this.btnLock.AutoSize = true;
			this.btnLock.BackgroundImage = global::LanveNor.Properties.Resources.Lock_stay1;
			this.btnLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnLock.bSwitch = false;
			this.btnLock.ImageClick = global::LanveNor.Properties.Resources.Lock_click1;
			this.btnLock.ImageNonActive = global::LanveNor.Properties.Resources.Lock_non_active1;
			this.btnLock.ImageRollover = global::LanveNor.Properties.Resources.Lock_rollover1;
			this.btnLock.ImageRolloverOn = null;
			this.btnLock.ImageStay = global::LanveNor.Properties.Resources.Lock_stay1;
			this.btnLock.ImageStayOn = null;
			this.btnLock.Location = new System.Drawing.Point(321, 6);
			this.btnLock.Name = "btnLock";
			this.btnLock.Size = new System.Drawing.Size(35, 34);
			this.btnLock.TabIndex = 8;
			this.btnLock.ToolTipText = "";
			this.btnMono.AutoSize = true;
			this.btnMono.BackgroundImage = global::LanveNor.Properties.Resources.Mono_stay1;
			this.btnMono.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnMono.bSwitch = false;
			this.btnMono.ImageClick = global::LanveNor.Properties.Resources.Mono_click1;
			this.btnMono.ImageNonActive = global::LanveNor.Properties.Resources.Mono_non_active1;
			this.btnMono.ImageRollover = global::LanveNor.Properties.Resources.Mono_rollover1;
			this.btnMono.ImageRolloverOn = null;
			this.btnMono.ImageStay = global::LanveNor.Properties.Resources.Mono_stay1;
			this.btnMono.ImageStayOn = null;
			this.btnMono.Location = new System.Drawing.Point(245, 6);
			this.btnMono.Name = "btnMono";
			this.btnMono.Size = new System.Drawing.Size(35, 34);
			this.btnMono.TabIndex = 6;
			this.btnMono.ToolTipText = "";
			this.btnRotate_R.AutoSize = true;
			this.btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.Rotate_R_stay1;
			this.btnRotate_R.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRotate_R.bSwitch = false;
			this.btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.Rotate_R_click1;
			this.btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.Rotate_R_non_active1;
			this.btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.Rotate_R_rollover1;
			this.btnRotate_R.ImageRolloverOn = null;
			this.btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.Rotate_R_stay1;
			this.btnRotate_R.ImageStayOn = null;
			this.btnRotate_R.Location = new System.Drawing.Point(207, 6);
			this.btnRotate_R.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
			this.btnRotate_R.Name = "btnRotate_R";
			this.btnRotate_R.Size = new System.Drawing.Size(35, 34);
			this.btnRotate_R.TabIndex = 5;
			this.btnRotate_R.ToolTipText = "";
			this.btnRotate_L.AutoSize = true;
			this.btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.Rotate_L_stay1;
			this.btnRotate_L.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnRotate_L.bSwitch = false;
			this.btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.Rotate_L_click1;
			this.btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.Rotate_L_non_active1;
			this.btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.Rotate_L_rollover1;
			this.btnRotate_L.ImageRolloverOn = null;
			this.btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.Rotate_L_stay1;
			this.btnRotate_L.ImageStayOn = null;
			this.btnRotate_L.Location = new System.Drawing.Point(169, 6);
			this.btnRotate_L.Name = "btnRotate_L";
			this.btnRotate_L.Size = new System.Drawing.Size(35, 34);
			this.btnRotate_L.TabIndex = 4;
			this.btnRotate_L.ToolTipText = "";
			this.btnSlideShow.AutoSize = true;
			this.btnSlideShow.BackgroundImage = global::LanveNor.Properties.Resources.Slideshow_stay1;
			this.btnSlideShow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnSlideShow.bSwitch = false;
			this.btnSlideShow.ImageClick = global::LanveNor.Properties.Resources.Slideshow_click1;
			this.btnSlideShow.ImageNonActive = global::LanveNor.Properties.Resources.Slideshow_nonActive1;
			this.btnSlideShow.ImageRollover = global::LanveNor.Properties.Resources.Slideshow_rollover1;
			this.btnSlideShow.ImageRolloverOn = null;
			this.btnSlideShow.ImageStay = global::LanveNor.Properties.Resources.Slideshow_stay1;
			this.btnSlideShow.ImageStayOn = null;
			this.btnSlideShow.Location = new System.Drawing.Point(131, 6);
			this.btnSlideShow.Name = "btnSlideShow";
			this.btnSlideShow.Size = new System.Drawing.Size(35, 34);
			this.btnSlideShow.TabIndex = 3;
			this.btnSlideShow.ToolTipText = "";
			this.btnPrt.AutoSize = true;
			this.btnPrt.BackgroundImage = global::LanveNor.Properties.Resources.Prt_stay1;
			this.btnPrt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnPrt.bSwitch = false;
			this.btnPrt.ImageClick = global::LanveNor.Properties.Resources.Prt_click1;
			this.btnPrt.ImageNonActive = global::LanveNor.Properties.Resources.Prt_nonActive1;
			this.btnPrt.ImageRollover = global::LanveNor.Properties.Resources.Prt_rollover1;
			this.btnPrt.ImageRolloverOn = null;
			this.btnPrt.ImageStay = global::LanveNor.Properties.Resources.Prt_stay1;
			this.btnPrt.ImageStayOn = null;
			this.btnPrt.Location = new System.Drawing.Point(93, 6);
			this.btnPrt.Name = "btnPrt";
			this.btnPrt.Size = new System.Drawing.Size(35, 34);
			this.btnPrt.TabIndex = 2;
			this.btnPrt.ToolTipText = "";
			this.btnInfo.AutoSize = true;
			this.btnInfo.BackgroundImage = global::LanveNor.Properties.Resources.Info_stay1;
			this.btnInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnInfo.bSwitch = false;
			this.btnInfo.ImageClick = global::LanveNor.Properties.Resources.Info_click1;
			this.btnInfo.ImageNonActive = global::LanveNor.Properties.Resources.Info_nonActive;
			this.btnInfo.ImageRollover = global::LanveNor.Properties.Resources.Info_rollover1;
			this.btnInfo.ImageRolloverOn = null;
			this.btnInfo.ImageStay = global::LanveNor.Properties.Resources.Info_stay1;
			this.btnInfo.ImageStayOn = null;
			this.btnInfo.Location = new System.Drawing.Point(55, 6);
			this.btnInfo.Name = "btnInfo";
			this.btnInfo.Size = new System.Drawing.Size(35, 34);
			this.btnInfo.TabIndex = 1;
			this.btnInfo.ToolTipText = "";
			this.btnImgSave.AutoSize = true;
			this.btnImgSave.BackgroundImage = global::LanveNor.Properties.Resources.Image_Sv_Stay1;
			this.btnImgSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnImgSave.bSwitch = false;
			this.btnImgSave.ImageClick = global::LanveNor.Properties.Resources.Image_Sv_Click1;
			this.btnImgSave.ImageNonActive = global::LanveNor.Properties.Resources.Image_Sv_nonActive1;
			this.btnImgSave.ImageRollover = global::LanveNor.Properties.Resources.Image_Sv_Rollover1;
			this.btnImgSave.ImageRolloverOn = null;
			this.btnImgSave.ImageStay = global::LanveNor.Properties.Resources.Image_Sv_Stay1;
			this.btnImgSave.ImageStayOn = null;
			this.btnImgSave.Location = new System.Drawing.Point(7, 5);
			this.btnImgSave.Name = "btnImgSave";
			this.btnImgSave.Size = new System.Drawing.Size(39, 38);
			this.btnImgSave.TabIndex = 0;
			this.btnImgSave.ToolTipText = "";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			base.Controls.Add(this.btnMark);
			base.Controls.Add(this.btnDelete);
			base.Controls.Add(this.btnLock);
			base.Controls.Add(this.btnMono);
			base.Controls.Add(this.btnRotate_R);
			base.Controls.Add(this.btnRotate_L);
			base.Controls.Add(this.btnSlideShow);
			base.Controls.Add(this.btnPrt);
			base.Controls.Add(this.btnInfo);
			base.Controls.Add(this.btnImgSave);
			base.DoubleBuffered = true;
			base.MaximumSize = new System.Drawing.Size(400, 48);
			base.MinimumSize = new System.Drawing.Size(400, 48);
			base.Name = "CtmMwToolBtns";
			base.Size = new System.Drawing.Size(400, 48);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
