using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Properties;
using System.Drawing;
using System.Windows.Forms;
using System;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.UiParts
{
	public class CtmMwToolThumbS : UserControl
	{
		private System.ComponentModel.IContainer components;
		private ToolTip ToolTip1;
		public CtmMultiSlider toolStripMultiSlider;
		public CtmButtonRepair btnBtmList;
		public CtmButtonRepair ctmBtnDispThumb;
		public CtmButtonRepair ctmBtnThumbHorizontal;
		public CtmButtonRepair ctmBtnThumbVertical;
		public CtmButtonRepair btnFitin;
		public CtmButtonRepair btnSame;
		public CtmButtonRepair ctmBtnImgComp;
		public CtmButtonRepair ctmBtnDispSync;
		public CtmComboBox ctmCmbViewMode;
		public CtmComboBox ctmCmbZoom;

		public CtmMwToolThumbS()
		{
			this.InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			this.ToolTip1 = new ToolTip();
			this.ToolTip1.InitialDelay = 1000;
			this.ToolTip1.ReshowDelay = 1000;
			this.ToolTip1.AutoPopDelay = 10000;
			this.ToolTip1.ShowAlways = false;

			LanveNor.Manager.PreferenceManager.StringTxtData sTxtData;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1514)).ToString());
			this.ToolTip1.SetToolTip(this.btnBtmList, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1512)).ToString());	//トグルサイズダウン
			this.ToolTip1.SetToolTip(this.toolStripMultiSlider.ctmButtonL, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1513)).ToString());	//トグルサイズアップ
			this.ToolTip1.SetToolTip(this.toolStripMultiSlider.ctmButtonR, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1521)).ToString());
			this.ToolTip1.SetToolTip(this.ctmBtnDispThumb, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1522)).ToString());	//横表示
			this.ToolTip1.SetToolTip(this.ctmBtnThumbHorizontal, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1523)).ToString());	//縦表示
			this.ToolTip1.SetToolTip(this.ctmBtnThumbVertical, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1517)).ToString());		//おまかせ
			this.ToolTip1.SetToolTip(this.btnFitin, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1530)).ToString());		//一覧プレビュー表示連動
			this.ToolTip1.SetToolTip(this.ctmBtnDispSync, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1529)).ToString());		//画像比較
			this.ToolTip1.SetToolTip(this.ctmBtnImgComp, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			sTxtData = Utility.getStringTxt(((StringTextEnums)(1531)).ToString());		//等倍
			this.ToolTip1.SetToolTip(this.btnSame, sTxtData.Text);
			this.ToolTip1.ForeColor = sTxtData.StringColor;

			// コンボボックス初期化
			string[] ViewMode = new string[] { "E_STR_THUMB_QUICK_VIEW_LEFT_RIGHT", "E_STR_THUMB_QUICK_VIEW_TOP_BOTTOM", "E_STR_THUMB_QUICK_VIEW_PILE_UP" };
			foreach (string keyString in ViewMode)
			{
				sTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(keyString));
				if (sTxtData != null && !string.IsNullOrEmpty(sTxtData.Text))
				{
					ctmCmbViewMode.Items.Add(sTxtData.Text);
					ctmCmbViewMode.Font = sTxtData.StringFont;
					ctmCmbViewMode.ForeColor = sTxtData.StringColor;
				}
				else
				{
					ctmCmbViewMode.Items.Add("");
					if (sTxtData != null)
					{
						ctmCmbViewMode.Font = sTxtData.StringFont;
						ctmCmbViewMode.ForeColor = sTxtData.StringColor;
					}
				}
			}
			this.ctmCmbViewMode.SelectedIndex = 0;
			
			string[] zoomMode = new string[] { "E_STR_THUMB_QUICK_CONTEXT_ZOOM_6", "E_STR_THUMB_QUICK_CONTEXT_ZOOM_12_5", "E_STR_THUMB_QUICK_CONTEXT_ZOOM_25", "E_STR_THUMB_QUICK_CONTEXT_ZOOM_50","E_STR_THUMB_QUICK_CONTEXT_ZOOM_100", "E_STR_THUMB_QUICK_CONTEXT_ZOOM_200", "E_STR_THUMB_QUICK_CONTEXT_ZOOM_300", "E_STR_THUMB_QUICK_CONTEXT_ZOOM_400", "E_STR_THUMB_QUICK_CONTEXT_ZOOM_800" , "E_STR_THUMB_QUICK_CONTEXT_ZOOM_1600" };
			foreach (string key in zoomMode)
			{
				sTxtData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(key));
				if (sTxtData != null && !string.IsNullOrEmpty(sTxtData.Text))
				{
					ctmCmbZoom.Items.Add(sTxtData.Text);
					ctmCmbZoom.Font = sTxtData.StringFont;
					ctmCmbZoom.ForeColor = sTxtData.StringColor;
				}
				else
				{
					ctmCmbZoom.Items.Add("");
					if (sTxtData != null)
					{
						ctmCmbZoom.Font = sTxtData.StringFont;
						ctmCmbZoom.ForeColor = sTxtData.StringColor;
					}
				}
			}
			this.ctmCmbZoom.SelectedIndex = 0;
		}

		/// <summary>
		/// リソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmMwToolThumbS));
            this.ctmBtnThumbVertical = new LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmBtnThumbHorizontal = new LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmBtnDispThumb = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnBtmList = new LanveNor.Ui.Control.CtmButtonRepair();
            this.toolStripMultiSlider = new LanveNor.Ui.Control.CtmMultiSlider();
            this.btnFitin = new LanveNor.Ui.Control.CtmButtonRepair();
            this.btnSame = new LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmCmbZoom = new LanveNor.Ui.Control.CtmComboBox();
            this.ctmBtnImgComp = new LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmBtnDispSync = new LanveNor.Ui.Control.CtmButtonRepair();
            this.ctmCmbViewMode = new LanveNor.Ui.Control.CtmComboBox();
            this.SuspendLayout();
            // 
            // ctmBtnThumbVertical
            // 
            this.ctmBtnThumbVertical.AutoSize = true;
            this.ctmBtnThumbVertical.BackgroundImage = global::LanveNor.Properties.Resources.Thumb_V_stay;
            this.ctmBtnThumbVertical.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmBtnThumbVertical.bFocusedMouseOperation = false;
            this.ctmBtnThumbVertical.bSwitch = true;
            this.ctmBtnThumbVertical.bSwitchStatus = false;
            this.ctmBtnThumbVertical.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnThumbVertical.ImageClick = global::LanveNor.Properties.Resources.Thumb_V_click;
            this.ctmBtnThumbVertical.ImageNonActive = global::LanveNor.Properties.Resources.Thumb_V_non_active;
            this.ctmBtnThumbVertical.ImageRollover = global::LanveNor.Properties.Resources.Thumb_V_rollover;
            this.ctmBtnThumbVertical.ImageRolloverOn = global::LanveNor.Properties.Resources.Thumb_V_ON_rollover;
            this.ctmBtnThumbVertical.ImageStay = global::LanveNor.Properties.Resources.Thumb_V_stay;
            this.ctmBtnThumbVertical.ImageStayOn = global::LanveNor.Properties.Resources.Thumb_V_ON_stay;
            this.ctmBtnThumbVertical.IsIsSpecialUiEnable = false;
            this.ctmBtnThumbVertical.IsIsSpecialUiEnableEx = false;
            this.ctmBtnThumbVertical.Location = new System.Drawing.Point(357, 1);
            this.ctmBtnThumbVertical.Name = "ctmBtnThumbVertical";
            this.ctmBtnThumbVertical.Size = new System.Drawing.Size(35, 34);
            this.ctmBtnThumbVertical.TabIndex = 4;
            this.ctmBtnThumbVertical.TabStop = false;
            this.ctmBtnThumbVertical.ToolTipText = null;
            // 
            // ctmBtnThumbHorizontal
            // 
            this.ctmBtnThumbHorizontal.AutoSize = true;
            this.ctmBtnThumbHorizontal.BackgroundImage = global::LanveNor.Properties.Resources.Thumb_H_stay;
            this.ctmBtnThumbHorizontal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmBtnThumbHorizontal.bFocusedMouseOperation = false;
            this.ctmBtnThumbHorizontal.bSwitch = true;
            this.ctmBtnThumbHorizontal.bSwitchStatus = false;
            this.ctmBtnThumbHorizontal.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnThumbHorizontal.ImageClick = global::LanveNor.Properties.Resources.Thumb_H_click;
            this.ctmBtnThumbHorizontal.ImageNonActive = global::LanveNor.Properties.Resources.Thumb_H_non_active;
            this.ctmBtnThumbHorizontal.ImageRollover = global::LanveNor.Properties.Resources.Thumb_H_rollover;
            this.ctmBtnThumbHorizontal.ImageRolloverOn = global::LanveNor.Properties.Resources.Thumb_H_ON_rollover;
            this.ctmBtnThumbHorizontal.ImageStay = global::LanveNor.Properties.Resources.Thumb_H_stay;
            this.ctmBtnThumbHorizontal.ImageStayOn = global::LanveNor.Properties.Resources.Thumb_H_ON_stay;
            this.ctmBtnThumbHorizontal.IsIsSpecialUiEnable = false;
            this.ctmBtnThumbHorizontal.IsIsSpecialUiEnableEx = false;
            this.ctmBtnThumbHorizontal.Location = new System.Drawing.Point(319, 1);
            this.ctmBtnThumbHorizontal.Name = "ctmBtnThumbHorizontal";
            this.ctmBtnThumbHorizontal.Size = new System.Drawing.Size(35, 34);
            this.ctmBtnThumbHorizontal.TabIndex = 3;
            this.ctmBtnThumbHorizontal.TabStop = false;
            this.ctmBtnThumbHorizontal.ToolTipText = null;
            // 
            // ctmBtnDispThumb
            // 
            this.ctmBtnDispThumb.AutoSize = true;
            this.ctmBtnDispThumb.BackgroundImage = global::LanveNor.Properties.Resources.Thumb_O_stay;
            this.ctmBtnDispThumb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmBtnDispThumb.bFocusedMouseOperation = false;
            this.ctmBtnDispThumb.bSwitch = true;
            this.ctmBtnDispThumb.bSwitchStatus = false;
            this.ctmBtnDispThumb.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnDispThumb.ImageClick = global::LanveNor.Properties.Resources.Thumb_O_click;
            this.ctmBtnDispThumb.ImageNonActive = global::LanveNor.Properties.Resources.Thumb_O_non_active;
            this.ctmBtnDispThumb.ImageRollover = global::LanveNor.Properties.Resources.Thumb_O_rollover;
            this.ctmBtnDispThumb.ImageRolloverOn = global::LanveNor.Properties.Resources.Thumb_O_ON_rollover;
            this.ctmBtnDispThumb.ImageStay = global::LanveNor.Properties.Resources.Thumb_O_stay;
            this.ctmBtnDispThumb.ImageStayOn = global::LanveNor.Properties.Resources.Thumb_O_ON_stay;
            this.ctmBtnDispThumb.IsIsSpecialUiEnable = false;
            this.ctmBtnDispThumb.IsIsSpecialUiEnableEx = false;
            this.ctmBtnDispThumb.Location = new System.Drawing.Point(281, 1);
            this.ctmBtnDispThumb.Name = "ctmBtnDispThumb";
            this.ctmBtnDispThumb.Size = new System.Drawing.Size(35, 34);
            this.ctmBtnDispThumb.TabIndex = 2;
            this.ctmBtnDispThumb.TabStop = false;
            this.ctmBtnDispThumb.ToolTipText = null;
            // 
            // btnBtmList
            // 
            this.btnBtmList.AutoSize = true;
            this.btnBtmList.BackgroundImage = global::LanveNor.Properties.Resources.Thumb_List_stay1;
            this.btnBtmList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnBtmList.bFocusedMouseOperation = false;
            this.btnBtmList.bSwitch = true;
            this.btnBtmList.bSwitchStatus = false;
            this.btnBtmList.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnBtmList.ImageClick = global::LanveNor.Properties.Resources.Thumb_List_click;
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
            this.btnBtmList.TabStop = false;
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
            // btnSame
            // 
            this.btnSame.AutoSize = true;
            this.btnSame.BackgroundImage = global::LanveNor.Properties.Resources._1_1_stay;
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
            this.btnSame.TabStop = false;
            this.btnSame.ToolTipText = null;
            // 
            // btnFitin
            // 
            this.btnFitin.AutoSize = true;
            this.btnFitin.BackgroundImage = global::LanveNor.Properties.Resources.Fitin_Stay1;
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
            this.btnFitin.TabStop = false;
            this.btnFitin.ToolTipText = null;
            // 
            // ctmBtnImgComp
            // 
            this.ctmBtnImgComp.AutoSize = true;
            this.ctmBtnImgComp.BackgroundImage = global::LanveNor.Properties.Resources.compare_stay;
            this.ctmBtnImgComp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmBtnImgComp.bFocusedMouseOperation = false;
            this.ctmBtnImgComp.bSwitch = false;
            this.ctmBtnImgComp.bSwitchStatus = false;
            this.ctmBtnImgComp.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnImgComp.ImageClick = global::LanveNor.Properties.Resources.compare_click;
            this.ctmBtnImgComp.ImageNonActive = global::LanveNor.Properties.Resources.compare_stay;
            this.ctmBtnImgComp.ImageRollover = global::LanveNor.Properties.Resources.compare_rollover;
            this.ctmBtnImgComp.ImageRolloverOn = global::LanveNor.Properties.Resources.compare_on_rollover;
            this.ctmBtnImgComp.ImageStay = global::LanveNor.Properties.Resources.compare_stay;
            this.ctmBtnImgComp.ImageStayOn = global::LanveNor.Properties.Resources.compare_on;
            this.ctmBtnImgComp.IsIsSpecialUiEnable = false;
            this.ctmBtnImgComp.IsIsSpecialUiEnableEx = false;
            this.ctmBtnImgComp.Location = new System.Drawing.Point(428, 1);
            this.ctmBtnImgComp.Name = "ctmBtnImgComp";
            this.ctmBtnImgComp.Size = new System.Drawing.Size(35, 34);
            this.ctmBtnImgComp.TabIndex = 9;
            this.ctmBtnImgComp.TabStop = false;
            this.ctmBtnImgComp.ToolTipText = null;
            // 
            // ctmBtnDispSync
            // 
            this.ctmBtnDispSync.AutoSize = true;
            this.ctmBtnDispSync.BackgroundImage = global::LanveNor.Properties.Resources.link_stay;
            this.ctmBtnDispSync.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmBtnDispSync.bFocusedMouseOperation = false;
            this.ctmBtnDispSync.bSwitch = false;
            this.ctmBtnDispSync.bSwitchStatus = false;
            this.ctmBtnDispSync.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmBtnDispSync.ImageClick = global::LanveNor.Properties.Resources.link_click;
            this.ctmBtnDispSync.ImageNonActive = global::LanveNor.Properties.Resources.link_nonactive;
            this.ctmBtnDispSync.ImageRollover = global::LanveNor.Properties.Resources.link_rollover;
            this.ctmBtnDispSync.ImageRolloverOn = global::LanveNor.Properties.Resources.link_on_rollover;
            this.ctmBtnDispSync.ImageStay = global::LanveNor.Properties.Resources.link_stay;
            this.ctmBtnDispSync.ImageStayOn = global::LanveNor.Properties.Resources.link_on;
            this.ctmBtnDispSync.IsIsSpecialUiEnable = false;
            this.ctmBtnDispSync.IsIsSpecialUiEnableEx = false;
            this.ctmBtnDispSync.Location = new System.Drawing.Point(466, 5);
            this.ctmBtnDispSync.Name = "ctmBtnDispSync";
            this.ctmBtnDispSync.Size = new System.Drawing.Size(26, 26);
            this.ctmBtnDispSync.TabIndex = 10;
            this.ctmBtnDispSync.TabStop = false;
            this.ctmBtnDispSync.ToolTipText = null;
            // 
            // ctmCmbViewMode
            // 
            this.ctmCmbViewMode.AllLineDisp = true;
            this.ctmCmbViewMode.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmbViewMode.CbPaletteParam = null;
            this.ctmCmbViewMode.CbPaletteParamBatch = null;
            this.ctmCmbViewMode.DropDownLines = 1;
            this.ctmCmbViewMode.DropListDirection = LanveNor.Ui.Control.CtmComboBox.E_Direction.Top;
            this.ctmCmbViewMode.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmCmbViewMode.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmCmbViewMode.IconSizeFix = true;
            this.ctmCmbViewMode.Location = new System.Drawing.Point(496, 9);
            this.ctmCmbViewMode.Name = "ctmCmbViewMode";
            this.ctmCmbViewMode.SelectedIndex = -1;
            this.ctmCmbViewMode.SelectedItem = null;
            this.ctmCmbViewMode.Size = new System.Drawing.Size(124, 21);
            this.ctmCmbViewMode.TabIndex = 11;
            // 
            // ctmCmbZoom
            // 
            this.ctmCmbZoom.AllLineDisp = true;
            this.ctmCmbZoom.BackColor = System.Drawing.Color.Transparent;
            this.ctmCmbZoom.CbPaletteParam = null;
            this.ctmCmbZoom.CbPaletteParamBatch = null;
            this.ctmCmbZoom.DropDownLines = 1;
            this.ctmCmbZoom.DropListDirection = LanveNor.Ui.Control.CtmComboBox.E_Direction.Top;
            this.ctmCmbZoom.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmCmbZoom.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmCmbZoom.IconSizeFix = true;
            this.ctmCmbZoom.Location = new System.Drawing.Point(715, 9);
            this.ctmCmbZoom.Name = "ctmCmbZoom";
            this.ctmCmbZoom.SelectedIndex = -1;
            this.ctmCmbZoom.SelectedItem = null;
            this.ctmCmbZoom.Size = new System.Drawing.Size(82, 21);
            this.ctmCmbZoom.TabIndex = 13;
            // 
            // CtmMwToolThumbS
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.ctmCmbZoom);
            this.Controls.Add(this.ctmCmbViewMode);
            this.Controls.Add(this.ctmBtnDispSync);
            this.Controls.Add(this.ctmBtnImgComp);
            this.Controls.Add(this.btnFitin);
            this.Controls.Add(this.btnSame);
            this.Controls.Add(this.ctmBtnThumbVertical);
            this.Controls.Add(this.ctmBtnThumbHorizontal);
            this.Controls.Add(this.ctmBtnDispThumb);
            this.Controls.Add(this.btnBtmList);
            this.Controls.Add(this.toolStripMultiSlider);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(160, 60);
            this.Name = "CtmMwToolThumbS";
            this.Size = new System.Drawing.Size(730, 60);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
