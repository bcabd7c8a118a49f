using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.UiParts
{
	public class CtmMwToolThumbM : CtmMwToolThumbS
	{
		private System.ComponentModel.IContainer components;

		public CtmMwToolThumbM()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// toolStripMultiSlider
			// 
			this.toolStripMultiSlider.CtmButtonLclickImage = global::LanveNor.Properties.Resources.X125_Thumb_Small_click;
			this.toolStripMultiSlider.CtmButtonLnonactive = global::LanveNor.Properties.Resources.X125_Thumb_Small_non_active;
			this.toolStripMultiSlider.CtmButtonLrolloverImage = global::LanveNor.Properties.Resources.X125_Thumb_Small_rollover;
			this.toolStripMultiSlider.CtmButtonLstayImage = global::LanveNor.Properties.Resources.X125_Thumb_Small_Stay;
			this.toolStripMultiSlider.CtmButtonRclickImage = global::LanveNor.Properties.Resources.X125_Thumb_Large_click;
			this.toolStripMultiSlider.CtmButtonRnonactive = global::LanveNor.Properties.Resources.X125_Thumb_Large_non_active;
			this.toolStripMultiSlider.CtmButtonRrolloverImage = global::LanveNor.Properties.Resources.X125_Thumb_Large_rollover;
			this.toolStripMultiSlider.CtmButtonRstayImage = global::LanveNor.Properties.Resources.X125_Thumb_Large_stay;
			this.toolStripMultiSlider.Location = new System.Drawing.Point(26, 0);
			this.toolStripMultiSlider.Size = new System.Drawing.Size(238, 44);
			this.toolStripMultiSlider.SliderSideMargin = -4;

			// 
			// btnBtmList
			// 
			this.btnBtmList.BackgroundImage = global::LanveNor.Properties.Resources.X125_Thumb_List_stay;
			this.btnBtmList.ImageClick = global::LanveNor.Properties.Resources.X125_Thumb_List_click;
			this.btnBtmList.ImageNonActive = global::LanveNor.Properties.Resources.X125_Thumb_List_non_active;
			this.btnBtmList.ImageRollover = global::LanveNor.Properties.Resources.X125_Thumb_List_rollover;
			this.btnBtmList.ImageRolloverOn = global::LanveNor.Properties.Resources.X125_Thumb_List_ON_Rollover;
			this.btnBtmList.ImageStay = global::LanveNor.Properties.Resources.X125_Thumb_List_stay;
			this.btnBtmList.ImageStayOn = global::LanveNor.Properties.Resources.X125_Thumb_List_ON_Stay;
			this.btnBtmList.Location = new System.Drawing.Point(223, 0);
			this.btnBtmList.Size = new System.Drawing.Size(45, 44);

			// 
			// ctmBtnDispThumb
			// 
			this.ctmBtnDispThumb.BackgroundImage = global::LanveNor.Properties.Resources.X125_Thumb_O_stay;
			this.ctmBtnDispThumb.ImageClick = global::LanveNor.Properties.Resources.X125_Thumb_O_ON_stay;
			this.ctmBtnDispThumb.ImageNonActive = global::LanveNor.Properties.Resources.X125_Thumb_O_non_active;
			this.ctmBtnDispThumb.ImageRollover = global::LanveNor.Properties.Resources.X125_Thumb_O_rollover;
			this.ctmBtnDispThumb.ImageRolloverOn = global::LanveNor.Properties.Resources.X125_Thumb_O_ON_rollover;
			this.ctmBtnDispThumb.ImageStay = global::LanveNor.Properties.Resources.X125_Thumb_O_stay;
			this.ctmBtnDispThumb.ImageStayOn = global::LanveNor.Properties.Resources.X125_Thumb_O_ON_stay;
			this.ctmBtnDispThumb.Location = new System.Drawing.Point(293, 0);
			this.ctmBtnDispThumb.Size = new System.Drawing.Size(45, 44);
			// 
			// ctmBtnThumbHorizontal
			// 
			this.ctmBtnThumbHorizontal.BackgroundImage = global::LanveNor.Properties.Resources.X125_Thumb_H_stay;
			this.ctmBtnThumbHorizontal.ImageClick = global::LanveNor.Properties.Resources.X125_Thumb_H_ON_stay;
			this.ctmBtnThumbHorizontal.ImageNonActive = global::LanveNor.Properties.Resources.X125_Thumb_H_non_active;
			this.ctmBtnThumbHorizontal.ImageRollover = global::LanveNor.Properties.Resources.X125_Thumb_H_rollover;
			this.ctmBtnThumbHorizontal.ImageRolloverOn = global::LanveNor.Properties.Resources.X125_Thumb_H_ON_rollover;
			this.ctmBtnThumbHorizontal.ImageStay = global::LanveNor.Properties.Resources.X125_Thumb_H_stay;
			this.ctmBtnThumbHorizontal.ImageStayOn = global::LanveNor.Properties.Resources.X125_Thumb_H_ON_stay;
			this.ctmBtnThumbHorizontal.Location = new System.Drawing.Point(339, 0);
			this.ctmBtnThumbHorizontal.Size = new System.Drawing.Size(45, 44);
			// 
			// ctmBtnThumbVertical
			// 
			this.ctmBtnThumbVertical.BackgroundImage = global::LanveNor.Properties.Resources.X125_Thumb_V_stay;
			this.ctmBtnThumbVertical.ImageClick = global::LanveNor.Properties.Resources.X125_Thumb_V_ON_stay;
			this.ctmBtnThumbVertical.ImageNonActive = global::LanveNor.Properties.Resources.X125_Thumb_V_non_active;
			this.ctmBtnThumbVertical.ImageRollover = global::LanveNor.Properties.Resources.X125_Thumb_V_rollover;
			this.ctmBtnThumbVertical.ImageRolloverOn = global::LanveNor.Properties.Resources.X125_Thumb_V_ON_rollover;
			this.ctmBtnThumbVertical.ImageStay = global::LanveNor.Properties.Resources.X125_Thumb_V_stay;
			this.ctmBtnThumbVertical.ImageStayOn = global::LanveNor.Properties.Resources.X125_Thumb_V_ON_stay;
			this.ctmBtnThumbVertical.Location = new System.Drawing.Point(385, 0);
			this.ctmBtnThumbVertical.Size = new System.Drawing.Size(45, 44);

			this.ctmBtnImgComp.BackgroundImage = global::LanveNor.Properties.Resources.X125_compare_stay;
			this.ctmBtnImgComp.ImageClick = global::LanveNor.Properties.Resources.X125_compare_click;
			this.ctmBtnImgComp.ImageRollover = global::LanveNor.Properties.Resources.X125_compare_rollover;
			this.ctmBtnImgComp.ImageRolloverOn = global::LanveNor.Properties.Resources.X125_compare_on_rollover;
			this.ctmBtnImgComp.ImageStay = global::LanveNor.Properties.Resources.X125_compare_stay;
			this.ctmBtnImgComp.ImageStayOn = global::LanveNor.Properties.Resources.X125_compare_on;
			this.ctmBtnImgComp.Location = new System.Drawing.Point(455, 0);
			this.ctmBtnImgComp.Size = new System.Drawing.Size(45, 44);

			// 
			// ctmCmbViewMode
			// 
			this.ctmCmbViewMode.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
			this.ctmCmbViewMode.Location = new System.Drawing.Point(540, 12);
			this.ctmCmbViewMode.Size = new System.Drawing.Size(150, 22);

			//
			// ctmBtnDispSync
			//
			this.ctmBtnDispSync.BackgroundImage = global::LanveNor.Properties.Resources.x125_link_stay;
			this.ctmBtnDispSync.ImageClick = global::LanveNor.Properties.Resources.x125_link_click;
			this.ctmBtnDispSync.ImageNonActive = global::LanveNor.Properties.Resources.x125_link_nonactive;
			this.ctmBtnDispSync.ImageRollover = global::LanveNor.Properties.Resources.X125_link_rollover;
			this.ctmBtnDispSync.ImageRolloverOn = global::LanveNor.Properties.Resources.X125_link_on_rollover;
			this.ctmBtnDispSync.ImageStay = global::LanveNor.Properties.Resources.x125_link_stay;
			this.ctmBtnDispSync.ImageStayOn = global::LanveNor.Properties.Resources.x125_link_on;
			this.ctmBtnDispSync.Location = new System.Drawing.Point(504, 5);
			this.ctmBtnDispSync.Size = new System.Drawing.Size(33, 33);


			// 
			// btnFitin
			// 
			this.btnFitin.BackgroundImage = global::LanveNor.Properties.Resources.X125_Fitin_Stay;
			this.btnFitin.ImageClick = global::LanveNor.Properties.Resources.X125_Fitin_Click;
			this.btnFitin.ImageNonActive = global::LanveNor.Properties.Resources.X125_Fitin_nonActive;
			this.btnFitin.ImageRollover = global::LanveNor.Properties.Resources.X125_Fitin_Rollover;
			this.btnFitin.ImageStay = global::LanveNor.Properties.Resources.X125_Fitin_Stay;
			this.btnFitin.Location = new System.Drawing.Point(715, 5);
			this.btnFitin.Size = new System.Drawing.Size(33, 33);
			// 
			// btnSame
			// 
			this.btnSame.BackgroundImage = global::LanveNor.Properties.Resources.X125_1_1_stay;
			this.btnSame.ImageClick = global::LanveNor.Properties.Resources.X125_1_1_click;
			this.btnSame.ImageNonActive = global::LanveNor.Properties.Resources.X125_1_1_nonactive;
			this.btnSame.ImageRollover = global::LanveNor.Properties.Resources.X125_1_1_rollover;
			this.btnSame.ImageStay = global::LanveNor.Properties.Resources.X125_1_1_stay;
			this.btnSame.Location = new System.Drawing.Point(751, 5);
			this.btnSame.Size = new System.Drawing.Size(33, 33);
			// 
			// ctmCmbZoom
			// 
			this.ctmCmbZoom.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID;
			this.ctmCmbZoom.Location = new System.Drawing.Point(788, 12);
			this.ctmCmbZoom.Size = new System.Drawing.Size(100, 22);

			// 
			// ctmRvToolctrlRightM
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.MaximumSize = new System.Drawing.Size(0, 0);
			this.MinimumSize = new System.Drawing.Size(0, 0);
			this.Name = "ctmRvToolctrlRightM";
			this.Size = new System.Drawing.Size(182, 75);
			this.ResumeLayout(false);
			this.PerformLayout();

			// 
			// CtmMwToolThumbM
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "CtmMwToolThumbM";
			this.Size = new System.Drawing.Size(742, 60);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
