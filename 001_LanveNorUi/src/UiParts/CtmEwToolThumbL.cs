/*
 * Builds the larger thumbnail toolbar by keeping the base controls and swapping in X150 images and
 * wider positions and sizes.
 */
using System.ComponentModel;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Common;


namespace LanveNor.Ui.UiParts
{
	/// <summary>
	/// サムネイルタブ用ツールバー
	/// </summary>
	public class CtmEwToolThumbL : global::LanveNor.Ui.UiParts.CtmEwToolThumbS
	{

		private IContainer components = null;

		public CtmEwToolThumbL() : base()
		{
			// The base constructor has already created every control, so this only overrides their
			// properties.
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.SuspendLayout();
			// 
			// toolStripMultiSlider
			// 
			this.toolStripMultiSlider.CtmButtonLclickImage = global::LanveNor.Properties.Resources.X150_Thumb_Small_click;
			this.toolStripMultiSlider.CtmButtonLnonactive = global::LanveNor.Properties.Resources.X150_Thumb_Small_non_active;
			this.toolStripMultiSlider.CtmButtonLrolloverImage = global::LanveNor.Properties.Resources.X150_Thumb_Small_rollover;
			this.toolStripMultiSlider.CtmButtonLstayImage = global::LanveNor.Properties.Resources.X150_Thumb_Small_Stay;
			this.toolStripMultiSlider.CtmButtonRclickImage = global::LanveNor.Properties.Resources.X150_Thumb_Large_click;
			this.toolStripMultiSlider.CtmButtonRnonactive = global::LanveNor.Properties.Resources.X150_Thumb_Large_non_active;
			this.toolStripMultiSlider.CtmButtonRrolloverImage = global::LanveNor.Properties.Resources.X150_Thumb_Large_rollover;
			this.toolStripMultiSlider.CtmButtonRstayImage = global::LanveNor.Properties.Resources.X150_Thumb_Large_stay;
			this.toolStripMultiSlider.Location = new System.Drawing.Point(24, -1);
			this.toolStripMultiSlider.Size = new System.Drawing.Size(254, 52);
			// 
			// btnBtmList
			// 
			this.btnBtmList.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources.X150_Thumb_List_stay;
			this.btnBtmList.ImageClick = global::LanveNor.Properties.Resources.X150_Thumb_List_click;
			this.btnBtmList.ImageNonActive = global::LanveNor.Properties.Resources.X150_Thumb_List_non_active;
			this.btnBtmList.ImageRollover = global::LanveNor.Properties.Resources.X150_Thumb_List_rollover;
			this.btnBtmList.ImageRolloverOn = global::LanveNor.Properties.Resources.X150_Thumb_List_ON_Rollover;
			this.btnBtmList.ImageStay = global::LanveNor.Properties.Resources.X150_Thumb_List_stay;
			this.btnBtmList.ImageStayOn = global::LanveNor.Properties.Resources.X150_Thumb_List_ON_Stay;
			this.btnBtmList.Location = new System.Drawing.Point(237, -1);
			this.btnBtmList.Size = new System.Drawing.Size(52, 52);
			// 
			// btnBrightness
			// 
			this.btnBrightness.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources.X150_Brtns_stay;
			this.btnBrightness.ImageClick = global::LanveNor.Properties.Resources.X150_Brtns_stay;
			this.btnBrightness.ImageNonActive = global::LanveNor.Properties.Resources.X150_Brtns_non_active;
			this.btnBrightness.ImageRollover = global::LanveNor.Properties.Resources.X150_Brtns_rollover;
			this.btnBrightness.ImageRolloverOn = global::LanveNor.Properties.Resources.X150_Brtns_on_rollover;
			this.btnBrightness.ImageStay = global::LanveNor.Properties.Resources.X150_Brtns_stay;
			this.btnBrightness.ImageStayOn = global::LanveNor.Properties.Resources.X150_Brtns_on_stay;
			this.btnBrightness.Location = new System.Drawing.Point(720, -1);
			this.btnBrightness.Size = new System.Drawing.Size(52, 52);
			// 
			// btnFitin
			// 
			this.btnFitin.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources.X150_Fitin_Stay;
			this.btnFitin.ImageClick = global::LanveNor.Properties.Resources.X150_Fitin_Click;
			this.btnFitin.ImageNonActive = global::LanveNor.Properties.Resources.X150_Fitin_nonActive;
			this.btnFitin.ImageRollover = global::LanveNor.Properties.Resources.X150_Fitin_Rollover;
			this.btnFitin.ImageStay = global::LanveNor.Properties.Resources.X150_Fitin_Stay;
			this.btnFitin.Location = new System.Drawing.Point(802, 6);
			this.btnFitin.Size = new System.Drawing.Size(39, 39);
			// 
			// btnSame
			// 
			this.btnSame.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources.X150_1_1_stay;
			this.btnSame.ImageClick = global::LanveNor.Properties.Resources.X150_1_1_click;
			this.btnSame.ImageNonActive = global::LanveNor.Properties.Resources.X150_1_1_nonactive;
			this.btnSame.ImageRollover = global::LanveNor.Properties.Resources.X150_1_1_rollover;
			this.btnSame.ImageStay = global::LanveNor.Properties.Resources.X150_1_1_stay;
			this.btnSame.Location = new System.Drawing.Point(842, 6);
			this.btnSame.Size = new System.Drawing.Size(39, 39);
			// 
			// ctmCmbZoom
			// 
			this.ctmCmbZoom.eIconSize = global::LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE;
			this.ctmCmbZoom.Location = new System.Drawing.Point(885, 15);
			this.ctmCmbZoom.Size = new System.Drawing.Size(125, 22);
			// 
			// CtmEwToolThumbL
			// 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.MinimumSize = new System.Drawing.Size(0, 0);
			this.Name = "CtmEwToolThumbL";
			this.Size = new System.Drawing.Size(748, 60);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
