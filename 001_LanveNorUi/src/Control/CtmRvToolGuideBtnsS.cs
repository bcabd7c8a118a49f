/*
 * Forms a fixed 108 by 70 strip with two image buttons and an update-status button, and builds
 * their tooltips. OnLoad and update() do the same work. They create a ToolTip, resolve each
 * CtmButtonRepair child's ToolTipText key through Utility.getStringTxt, and then pick the update
 * button's indicator image and tooltip from AppUpdateMode. update() disposes the current ToolTip
 * and rebuilds it, so a changed mode or string table only shows after it is called.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LanveNor.Ui.Utilities;
using LanveNor.Common;
using LanveNor.Manager;




namespace LanveNor.Ui.Control
{
	/// <summary>
	/// CtmRvToolGuideBtnsS の概略の説明です。
	/// </summary>
	public class CtmRvToolGuideBtnsS : UserControl
	{
		/// <summary>
		/// This is created in OnLoad rather than by the designer, so it stays null until load;
		/// update() replaces it.
		/// </summary>
		private ToolTip ToolTip1;
		public  CtmButtonRepair btnAdjutPalette;
		public  CtmButtonRepair btnGuide;
		public  CtmCmnButton    btnUpdateInfo;

		/// <summary>
		/// This is read only when tooltips are built. Any value that matches none of the
		/// E_UPDATE_MODE cases falls to the default branch and its indicator_1 image.
		/// </summary>
		public  Int32			 AppUpdateMode = 2;
		
		private System.ComponentModel.IContainer components = null;

		
		
		public CtmRvToolGuideBtnsS()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			// The designer sets ToolTipText to null, and these enum names become the lookup keys
			// that the tooltip loop resolves.
			btnAdjutPalette.ToolTipText	=  StringTextEnums.E_STR_PALETTE_ADJUSTPALETTE.ToString();
			btnGuide.ToolTipText		=  StringTextEnums.E_STR_PALETTE_GUIDE.ToString();

		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad (e);
			// ToolTip
			ToolTip1 = new ToolTip();
			ToolTip1.InitialDelay =1000;
			ToolTip1.ReshowDelay  =1000;
			ToolTip1.AutoPopDelay =10000;
			ToolTip1.ShowAlways   =false;

			LanveNor.Manager.PreferenceManager.StringTxtData data;

			// Only CtmButtonRepair children with a non-empty key get a tooltip here; btnUpdateInfo
			// is a CtmCmnButton, so it is handled after the switch.
			for(int i=0; i < this.Controls.Count; i++){
				if(this.Controls[i] is CtmButtonRepair  && (((CtmButtonRepair)this.Controls[i]).ToolTipText != null)
					&& ("" != ((CtmButtonRepair)this.Controls[i]).ToolTipText) ){

					data = Utility.getStringTxt(((CtmButtonRepair)this.Controls[i]).ToolTipText);

					ToolTip1.SetToolTip((CtmButtonRepair)this.Controls[i], data.Text);
					// ForeColor is one property of the whole ToolTip, so each assignment
					// overwrites the last, and the value set at the end of the method wins.
					ToolTip1.ForeColor =  data.StringColor;
				}
			}

			// 更新ボタンの文言セット
			switch(AppUpdateMode){

				// 最新版情報
				case (int)E_UPDATE_MODE.LATEST:
					data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_VERSION.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_3;
					break;

				// ダウロード可能
				case (int)E_UPDATE_MODE.DOWNLOAD:
				// Both download states share the same text and the same indicator image.
				case (int)E_UPDATE_MODE.DOWNLOADING2:
					data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_FILEDLIST.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_2;
					break;

				// 最新情報なし
				case (int)E_UPDATE_MODE.VERSIONUP: //バージョンUPメッセージ表示
						data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TWICE.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_3;
					break;

				// サーバー障害
				default:  //異常系はすべてNO_SRVにする
					// Every unlisted mode lands here, which also guarantees that data is assigned
					// before it is used below.
					data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_NO_SRV.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_1;
					break;

			}

			ToolTip1.SetToolTip(this.btnUpdateInfo, data.Text);
			ToolTip1.ForeColor =  data.StringColor;
		}


		/// <summary>
		/// 更新（Tooltip)
		/// </summary>
		public void update(){

			// The previous ToolTip is disposed before it is replaced, so its associations with the
			// buttons go with it; the null check lets this run before OnLoad.
			if(ToolTip1 != null){
				ToolTip1.Dispose();
				ToolTip1 = null;
			}

			ToolTip1 = new ToolTip();
			ToolTip1.InitialDelay=1000;
			ToolTip1.ReshowDelay=1000;
			ToolTip1.AutoPopDelay=10000;
			ToolTip1.ShowAlways=false;


			LanveNor.Manager.PreferenceManager.StringTxtData data;

			// This loop matches the one in OnLoad, re-reading each key so that changed string data
			// is picked up.
			for(int i=0; this.Controls.Count>i; i++){
				if(this.Controls[i] is CtmButtonRepair  && (((CtmButtonRepair)this.Controls[i]).ToolTipText != null)
					&& ("" != ((CtmButtonRepair)this.Controls[i]).ToolTipText) ){

					data = Utility.getStringTxt(((CtmButtonRepair)this.Controls[i]).ToolTipText);

					ToolTip1.SetToolTip((CtmButtonRepair)this.Controls[i], data.Text);
					ToolTip1.ForeColor =  data.StringColor;
				}
			}



			// 更新ボタンの文言セット
			switch(AppUpdateMode){

				// 最新版情報
				case (int)E_UPDATE_MODE.LATEST:
					data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_VERSION.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_3;
					break;

				// ダウロード可能
				case (int)E_UPDATE_MODE.DOWNLOAD:
				case (int)E_UPDATE_MODE.DOWNLOADING2:
					data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_FILEDLIST.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_2;
					break;

				// 最新情報なし
				case (int)E_UPDATE_MODE.VERSIONUP: //バージョンUPメッセージ表示
					data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_TWICE.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_3;
					break;

				// サーバー障害
				default:  //異常系はすべてNO_SRVにする
					data  = Utility.getStringTxt(StringTextEnums.E_STR_UPDATEBTN_VERSION_NO_SRV.ToString());
					this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_1;
					break;

			}

			// The update button's tooltip is set last, so its color is the one the shared
			// ForeColor keeps.
			ToolTip1.SetToolTip(this.btnUpdateInfo, data.Text);
			ToolTip1.ForeColor =  data.StringColor;

		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtmRvToolGuideBtnsS));
			this.btnAdjutPalette = new CtmButtonRepair();
			this.btnGuide = new CtmButtonRepair();
			this.btnUpdateInfo = new CtmCmnButton();
			this.SuspendLayout();
			// 
			// btnAdjutPalette
			// 
			this.btnAdjutPalette.AutoSize = true;
			this.btnAdjutPalette.BackgroundImage = LanveNor.Properties.Resources.AdjPal_Stay1;
			this.btnAdjutPalette.BackgroundImageLayout = ImageLayout.None;
			this.btnAdjutPalette.bSwitch = false;
			this.btnAdjutPalette.bSwitchStatus = false;
			this.btnAdjutPalette.ImageClick = LanveNor.Properties.Resources.AdjPal_Click1;
			this.btnAdjutPalette.ImageNonActive = LanveNor.Properties.Resources.AdjPal_nonActive1;
			this.btnAdjutPalette.ImageRollover = LanveNor.Properties.Resources.AdjPal_Rollover1;
			this.btnAdjutPalette.ImageRolloverOn = null;
			this.btnAdjutPalette.ImageStay = LanveNor.Properties.Resources.AdjPal_Stay1;
			this.btnAdjutPalette.ImageStayOn = null;
			this.btnAdjutPalette.Location = new System.Drawing.Point(70, 6);
			this.btnAdjutPalette.Name = "btnAdjutPalette";
			this.btnAdjutPalette.Size = new System.Drawing.Size(29, 30);
			this.btnAdjutPalette.TabIndex = 0;
			this.btnAdjutPalette.ToolTipText = null;
			// 
			// btnGuide
			// 
			this.btnGuide.AutoSize = true;
			this.btnGuide.BackgroundImage = LanveNor.Properties.Resources.DispGuide_Stay1;
			this.btnGuide.BackgroundImageLayout = ImageLayout.None;
			this.btnGuide.bSwitch = false;
			this.btnGuide.bSwitchStatus = false;
			this.btnGuide.ImageClick = LanveNor.Properties.Resources.DispGuide_Click1;
			this.btnGuide.ImageNonActive = LanveNor.Properties.Resources.DispGuide_nonActive1;
			this.btnGuide.ImageRollover = LanveNor.Properties.Resources.DispGuide_Rollover1;
			this.btnGuide.ImageRolloverOn = null;
			this.btnGuide.ImageStay = LanveNor.Properties.Resources.DispGuide_Stay1;
			this.btnGuide.ImageStayOn = null;
			this.btnGuide.Location = new System.Drawing.Point(39, 6);
			this.btnGuide.Name = "btnGuide";
			this.btnGuide.Size = new System.Drawing.Size(29, 30);
			this.btnGuide.TabIndex = 1;
			this.btnGuide.ToolTipText = null;
			// 
			// btnUpdateInfo
			// 
			this.btnUpdateInfo.BackColor = System.Drawing.Color.Transparent;
			this.btnUpdateInfo.bFocusedMouseOperation = false;
			this.btnUpdateInfo.bSeton = false;
			this.btnUpdateInfo.clickImage = LanveNor.Properties.Resources.versionBt_S_3;
			this.btnUpdateInfo.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
			this.btnUpdateInfo.FlatAppearance.BorderSize = 0;
			this.btnUpdateInfo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnUpdateInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnUpdateInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnUpdateInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUpdateInfo.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnUpdateInfo.ForeColor = System.Drawing.Color.White;
			this.btnUpdateInfo.Location = new System.Drawing.Point(0, 39);
			this.btnUpdateInfo.Name = "btnUpdateInfo";
			this.btnUpdateInfo.nonactive = LanveNor.Properties.Resources.versionBt_S_1;
			this.btnUpdateInfo.onrolloverImage = LanveNor.Properties.Resources.versionBt_S_2;
			this.btnUpdateInfo.onStayImage = LanveNor.Properties.Resources.versionBt_S_1;
			this.btnUpdateInfo.rolloverImage = LanveNor.Properties.Resources.versionBt_S_2;
			this.btnUpdateInfo.Size = new System.Drawing.Size(97, 18);
			this.btnUpdateInfo.stayImage = LanveNor.Properties.Resources.versionBt_S_1;
			this.btnUpdateInfo.Tab = false;
			this.btnUpdateInfo.TabIndex = 4;
			this.btnUpdateInfo.Text = "E_STR_UPDATEBTN_VERSION";
			this.btnUpdateInfo.ticked = false;
			this.btnUpdateInfo.ToneDown = false;
			this.btnUpdateInfo.Universal = true;
			this.btnUpdateInfo.UseVisualStyleBackColor = false;
			this.btnUpdateInfo.textimage = LanveNor.Properties.Resources.indicator_1;
			this.btnUpdateInfo.imageSize = 1;
			this.btnUpdateInfo.UseCompatibleTextRendering = true;

			//
			// CtmRvToolGuideBtnsS
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.btnUpdateInfo);
			this.Controls.Add(this.btnGuide);
			this.Controls.Add(this.btnAdjutPalette);
			this.MaximumSize = new System.Drawing.Size(108, 70);
			this.MinimumSize = new System.Drawing.Size(108, 70);
			this.Name = "CtmRvToolGuideBtnsS";
			this.Size = new System.Drawing.Size(108, 70);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
