/*
 * Thumbnail toolbar with a slider, a list toggle, brightness, fit-in and 1:1 buttons, and a zoom
 * drop-down. Construction builds the controls at the small size, and subclass constructors then
 * restyle the same public fields for larger scales. Text is applied later, in OnLoad, when each
 * tooltip string and zoom menu label is looked up from the string table. The combo box therefore
 * stays empty until the control first loads.
 */
using System;
using System.ComponentModel;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Common;


namespace LanveNor.Ui.UiParts
{
	/// <summary>
	/// サムネイルタブ小サイズ用ツールバー
	/// </summary>
	public class CtmEwToolThumbS : System.Windows.Forms.UserControl
	{

		#region メンバ変数

		/// <summary>
		/// Created in OnLoad, not InitializeComponent, so it stays null until the control first
		/// loads.
		/// </summary>
		private System.Windows.Forms.ToolTip ToolTip1;
		private IContainer components = null;

		#endregion

		#region プロパティ用メンバー変数

		/// <summary>
		/// Public so the size variants can replace images, locations and sizes after construction.
		/// </summary>
		public global::LanveNor.Ui.Control.CtmButtonRepair btnBtmList;
		public global::LanveNor.Ui.Control.CtmButtonRepair btnBrightness;
		public global::LanveNor.Ui.Control.CtmButtonRepair btnFitin;
		public global::LanveNor.Ui.Control.CtmButtonRepair btnSame;
		public global::LanveNor.Ui.Control.CtmMultiSlider toolStripMultiSlider;
		public global::LanveNor.Ui.Control.CtmComboBox ctmCmbZoom;

		#endregion

		public CtmEwToolThumbS() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Text is resolved here rather than at construction, after the subclass has finished
		/// restyling the controls.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			ToolTip1 = new System.Windows.Forms.ToolTip();
			ToolTip1.InitialDelay = 1000;
			ToolTip1.ReshowDelay = 1000;
			ToolTip1.AutoPopDelay = 10000;
			ToolTip1.ShowAlways = false;

			// 
			// btnBtmList
			// 
            StringTxtData stringTextdata 
                = Utility.getStringTxt(StringTextEnums.E_STR_THUMB_QUICK_SET_THUMB_TO_LIST.ToString());
            ToolTip1.SetToolTip(this.btnBtmList, stringTextdata.Text);
            // ForeColor belongs to the whole ToolTip, so each later assignment replaces this one;
            // the fit-in colour set last is what remains.
            ToolTip1.ForeColor = stringTextdata.StringColor;

			// 
			// toolStripMultiSlider
			// 
            stringTextdata = Utility.getStringTxt(StringTextEnums.E_STR_THUMB_QUICK_SLIDER_LARGE.ToString());
            ToolTip1.SetToolTip(this.toolStripMultiSlider.ctmButtonL, stringTextdata.Text);
            ToolTip1.ForeColor = stringTextdata.StringColor;
            stringTextdata = Utility.getStringTxt(StringTextEnums.E_STR_THUMB_QUICK_SLIDER_SMALL.ToString());
            ToolTip1.SetToolTip(this.toolStripMultiSlider.ctmButtonR, stringTextdata.Text);
            ToolTip1.ForeColor = stringTextdata.StringColor;

			// 
			// btnBrightness
			// 
            stringTextdata
                = Utility.getStringTxt(StringTextEnums.E_STR_RETOUCH_UI_BRIGHTNESS_BACKLIGHT.ToString());
            ToolTip1.SetToolTip(this.btnBrightness, stringTextdata.Text);
            ToolTip1.ForeColor = stringTextdata.StringColor;

			// 
			// btnFitin
			// 
            stringTextdata = Utility.getStringTxt(StringTextEnums.E_STR_THUMB_QUICK_SET_THUMB_FIT_IN.ToString());
            ToolTip1.SetToolTip(this.btnFitin, stringTextdata.Text);
            ToolTip1.ForeColor = stringTextdata.StringColor;

            // Ten zoom entries in display order; each combo index equals its position in this
            // array.
            string[] sMenuId = new string[]{
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_6.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_12_5.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_25.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_50.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_100.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_200.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_300.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_400.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_800.ToString(),
                                            StringTextEnums.E_STR_THUMB_QUICK_CONTEXT_ZOOM_1600.ToString(),
                                           };

            foreach(string item in sMenuId)
            {
                StringTxtData stringTxtData;
                // メニュー
				stringTxtData = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(item));
				// An entry with no text is still added as an empty string, so combo indices stay
				// matched to the array. Font and colour are reassigned per item, so the last
				// non-null entry's style wins.
				if(stringTxtData != null && !string.IsNullOrEmpty(stringTxtData.Text))
				{
					this.ctmCmbZoom.Items.Add(stringTxtData.Text);
					this.ctmCmbZoom.Font = stringTxtData.StringFont;
					this.ctmCmbZoom.ForeColor = stringTxtData.StringColor;
				}
                else
                {
                    this.ctmCmbZoom.Items.Add("");
                    if(stringTxtData != null)
                    {
                        this.ctmCmbZoom.Font = stringTxtData.StringFont;
                        this.ctmCmbZoom.ForeColor = stringTxtData.StringColor;
                    }
                }
            }
			// Ten items are always added above, so index 0, the first zoom entry, always exists.
			this.ctmCmbZoom.SelectedIndex = 0;
        }

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Designer setup at small-toolbar sizes. The slider button images come from the form's
        /// resource file, while the others come from the Properties resources. ImageRolloverOn and
        /// ImageStayOn are null on fit-in and 1:1 because those are not switch buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmEwToolThumbS));
            this.btnBrightness = new global::LanveNor.Ui.Control.CtmButtonRepair();
            this.btnBtmList = new global::LanveNor.Ui.Control.CtmButtonRepair();
            this.toolStripMultiSlider = new global::LanveNor.Ui.Control.CtmMultiSlider();
            this.btnFitin = new global::LanveNor.Ui.Control.CtmButtonRepair();
            this.btnSame = new global::LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmCmbZoom = new global::LanveNor.Ui.Control.CtmComboBox();
            this.SuspendLayout();
            // 
            // btnBrightness
            // 
            this.btnBrightness.AutoSize = true;
            this.btnBrightness.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources.Brtns_stay;
            this.btnBrightness.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnBrightness.bFocusedMouseOperation = false;
            this.btnBrightness.bSwitch = true;
            this.btnBrightness.bSwitchStatus = false;
            this.btnBrightness.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnBrightness.ImageClick = global::LanveNor.Properties.Resources.Brtns_stay;
            this.btnBrightness.ImageNonActive = global::LanveNor.Properties.Resources.Brtns_non_active;
            this.btnBrightness.ImageRollover = global::LanveNor.Properties.Resources.Brtns_rollover;
            this.btnBrightness.ImageRolloverOn = global::LanveNor.Properties.Resources.Brtns_on_rollover;
            this.btnBrightness.ImageStay = global::LanveNor.Properties.Resources.Brtns_stay;
            this.btnBrightness.ImageStayOn = global::LanveNor.Properties.Resources.Brtns_on_stay;
            this.btnBrightness.IsIsSpecialUiEnable = false;
            this.btnBrightness.IsIsSpecialUiEnableEx = false;
            this.btnBrightness.Location = new System.Drawing.Point(585, 1);
            this.btnBrightness.Name = "btnBrightness";
            this.btnBrightness.Size = new System.Drawing.Size(35, 34);
            this.btnBrightness.TabIndex = 2;
            this.btnBrightness.ToolTipText = null;
            // 
            // btnBtmList
            // 
            this.btnBtmList.AutoSize = true;
            this.btnBtmList.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources.Thumb_List_stay1;
            this.btnBtmList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnBtmList.bFocusedMouseOperation = false;
            this.btnBtmList.bSwitch = true;
            this.btnBtmList.bSwitchStatus = false;
            this.btnBtmList.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnBtmList.ImageClick = global::LanveNor.Properties.Resources.Thumb_List_click1;
            this.btnBtmList.ImageNonActive = global::LanveNor.Properties.Resources.Thumb_List_non_active1;
            this.btnBtmList.ImageRollover = global::LanveNor.Properties.Resources.Thumb_List_rollover1;
            this.btnBtmList.ImageRolloverOn = global::LanveNor.Properties.Resources.Thumb_List_ON_Rollover1;
            this.btnBtmList.ImageStay = global::LanveNor.Properties.Resources.Thumb_List_stay1;
            this.btnBtmList.ImageStayOn = global::LanveNor.Properties.Resources.Thumb_List_ON_Stay1;
            this.btnBtmList.IsIsSpecialUiEnable = false;
            this.btnBtmList.IsIsSpecialUiEnableEx = false;
            this.btnBtmList.Location = new System.Drawing.Point(210, 1);
            this.btnBtmList.Name = "btnBtmList";
            this.btnBtmList.Size = new System.Drawing.Size(35, 34);
            this.btnBtmList.TabIndex = 1;
            this.btnBtmList.ToolTipText = null;
            // 
            // toolStripMultiSlider
            // 
            this.toolStripMultiSlider.BackColor = System.Drawing.Color.Transparent;
            this.toolStripMultiSlider.CtmButtonLclickImage = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonLclickImage")));
            this.toolStripMultiSlider.CtmButtonLnonactive = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonLnonactive")));
            this.toolStripMultiSlider.CtmButtonLrolloverImage = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonLrolloverImage")));
            this.toolStripMultiSlider.CtmButtonLstayImage = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonLstayImage")));
            this.toolStripMultiSlider.CtmButtonRclickImage = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonRclickImage")));
            this.toolStripMultiSlider.CtmButtonRnonactive = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonRnonactive")));
            this.toolStripMultiSlider.CtmButtonRrolloverImage = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonRrolloverImage")));
            this.toolStripMultiSlider.CtmButtonRstayImage = ((System.Drawing.Image)(resources.GetObject("toolStripMultiSlider.CtmButtonRstayImage")));
            this.toolStripMultiSlider.CtmSliderBackimage = global::LanveNor.Properties.Resources.Thumb_Slider_short;
            this.toolStripMultiSlider.Location = new System.Drawing.Point(29, 1);
            this.toolStripMultiSlider.Name = "toolStripMultiSlider";
            this.toolStripMultiSlider.Size = new System.Drawing.Size(220, 34);
            this.toolStripMultiSlider.SliderMax = 10;
            this.toolStripMultiSlider.SliderMin = 0;
            this.toolStripMultiSlider.SliderSideMargin = -3;
            this.toolStripMultiSlider.SliderStep = 1;
            this.toolStripMultiSlider.SliderValue = 0;
            this.toolStripMultiSlider.TabIndex = 0;
            // 
            // btnFitin
            // 
            this.btnFitin.AutoSize = true;
            this.btnFitin.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources.Fitin_Stay1;
            this.btnFitin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnFitin.bFocusedMouseOperation = false;
            this.btnFitin.bSwitch = false;
            this.btnFitin.bSwitchStatus = false;
            this.btnFitin.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnFitin.ImageClick = global::LanveNor.Properties.Resources.Fitin_Click1;
            this.btnFitin.ImageNonActive = global::LanveNor.Properties.Resources.Fitin_nonActive1;
            this.btnFitin.ImageRollover = global::LanveNor.Properties.Resources.Fitin_Rollover1;
            this.btnFitin.ImageRolloverOn = null;
            this.btnFitin.ImageStay = global::LanveNor.Properties.Resources.Fitin_Stay1;
            this.btnFitin.ImageStayOn = null;
            this.btnFitin.IsIsSpecialUiEnable = false;
            this.btnFitin.IsIsSpecialUiEnableEx = false;
            this.btnFitin.Location = new System.Drawing.Point(656, 5);
            this.btnFitin.Name = "btnFitin";
            this.btnFitin.Size = new System.Drawing.Size(26, 26);
            this.btnFitin.TabIndex = 7;
            this.btnFitin.ToolTipText = null;
            // 
            // btnSame
            // 
            this.btnSame.AutoSize = true;
            this.btnSame.BackgroundImage = (System.Drawing.Image)global::LanveNor.Properties.Resources._1_1_stay;
            this.btnSame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSame.bFocusedMouseOperation = false;
            this.btnSame.bSwitch = false;
            this.btnSame.bSwitchStatus = false;
            this.btnSame.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnSame.ImageClick = global::LanveNor.Properties.Resources._1_1_click;
            this.btnSame.ImageNonActive = global::LanveNor.Properties.Resources._1_1_nonactive;
            this.btnSame.ImageRollover = global::LanveNor.Properties.Resources._1_1_rollover;
            this.btnSame.ImageRolloverOn = null;
            this.btnSame.ImageStay = global::LanveNor.Properties.Resources._1_1_stay;
            this.btnSame.ImageStayOn = null;
            this.btnSame.IsIsSpecialUiEnable = false;
            this.btnSame.IsIsSpecialUiEnableEx = false;
            this.btnSame.Location = new System.Drawing.Point(685, 5);
            this.btnSame.Name = "btnSame";
            this.btnSame.Size = new System.Drawing.Size(26, 26);
            this.btnSame.TabIndex = 12;
            this.btnSame.ToolTipText = null;
            // 
            // ctmCmbZoom
            // 
            this.ctmCmbZoom.AllLineDisp = true;
            this.ctmCmbZoom.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmbZoom.CbPaletteParam = null;
            this.ctmCmbZoom.CbPaletteParamBatch = null;
            this.ctmCmbZoom.DropDownLines = 1;
            this.ctmCmbZoom.DropListDirection = global::LanveNor.Ui.Control.CtmComboBox.E_Direction.Top;
            this.ctmCmbZoom.eIconSize = global::LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmCmbZoom.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmCmbZoom.IconSizeFix = true;
            this.ctmCmbZoom.Location = new System.Drawing.Point(715, 9);
            this.ctmCmbZoom.Name = "ctmCmbZoom";
            this.ctmCmbZoom.SelectedIndex = -1;
            this.ctmCmbZoom.SelectedItem = null;
            this.ctmCmbZoom.Size = new System.Drawing.Size(82, 21);
            this.ctmCmbZoom.TabIndex = 13;
            // 
            // CtmEwToolThumbS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.btnBrightness);
            this.Controls.Add(this.btnFitin);
            this.Controls.Add(this.btnSame);
            this.Controls.Add(this.ctmCmbZoom);
            this.Controls.Add(this.btnBtmList);
            this.Controls.Add(this.toolStripMultiSlider);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(160, 60);
            this.Name = "CtmEwToolThumbS";
            this.Size = new System.Drawing.Size(640, 60);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
