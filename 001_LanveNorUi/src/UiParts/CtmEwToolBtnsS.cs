/*
 * Shows a transparent, fixed 400x48 toolbar of eight image buttons. The constructor builds the
 * buttons and stores an enum name as each button's ToolTipText. OnLoad runs after every
 * constructor in the chain, including derived size classes. It turns each stored name into text
 * and a color with Utility.getStringTxt and attaches the text to one shared ToolTip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LanveNor.Ui.Control;
using LanveNor.Manager;
using LanveNor.Ui.Utilities;
using LanveNor.Common;

namespace LanveNor.Ui.UiParts
{
   /// <summary>
   /// コンポーネント イベント エディタ用
   /// ツールボタン
   /// </summary>
   public class CtmEwToolBtnsS : System.Windows.Forms.UserControl
   {
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// The buttons are public fields so that derived size classes can swap their images, position
      /// and size.
      /// </summary>
      public CtmButtonRepair btnImgSave;
      public CtmButtonRepair btnInfo;
      public CtmButtonRepair btnPrt;
      public CtmButtonRepair btnRotate_L;
      public CtmButtonRepair btnX3F;
      public CtmButtonRepair btnX3I;
      public CtmButtonRepair btnRotate_R;
      public CtmButtonRepair btnAllChek;
      /// <summary>
      /// Created in OnLoad rather than in InitializeComponent.
      /// </summary>
      private System.Windows.Forms.ToolTip ToolTip1;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CtmEwToolBtnsS()
      {
         // InitializeComponent() の呼び出しが必要です。
         InitializeComponent();

         //画像保存ボタン
         btnImgSave.ToolTipText = StringTextEnums.MENU_TOOL_IMG_SAVE.ToString();

         //情報ボタン
         btnInfo.ToolTipText = StringTextEnums.MENU_TOOL_INFO.ToString();

         //プリントボタン
         btnPrt.ToolTipText = StringTextEnums.MENU_FILE_PRT.ToString();

         //左に90度回転ボタン
         btnRotate_L.ToolTipText = StringTextEnums.MENU_TOOL_ROTATE_L_90.ToString();

         //X3Fボタン
         btnX3F.ToolTipText = StringTextEnums.MENU_FILE_CREATE_X3F_BTN.ToString();

         //X3Iボタン
         btnX3I.ToolTipText = StringTextEnums.MENU_FILE_CREATE_X3I_BTN.ToString();

         //右に90度回転ボタン
         btnRotate_R.ToolTipText = StringTextEnums.MENU_TOOL_ROTATE_R_90.ToString();

         //全選択
         btnAllChek.ToolTipText = StringTextEnums.MENU_FILE_LIST_ALL_CHEK.ToString();

      }

      /// <summary>
      /// Runs after the derived layouts are applied, so the tooltips attach to the final buttons.
      /// </summary>
      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         // Delays are in milliseconds: one second before a tip first shows, and ten seconds before
         // it hides.
         ToolTip1 = new ToolTip();
         ToolTip1.InitialDelay = 1000;
         ToolTip1.ReshowDelay = 1000;
         ToolTip1.AutoPopDelay = 10000;
         ToolTip1.ShowAlways = false;

         //ツールチップをつける
         LanveNor.Manager.PreferenceManager.StringTxtData txtData;
         // Only direct children are scanned. That covers all eight buttons, since
         // InitializeComponent adds each one straight to this.Controls.
         for (int i = 0; i < this.Controls.Count; i++)
         {
            if ((object)this.Controls[i] is CtmButtonRepair)
            {
               // Buttons whose key is still the designer's "" or null get no tooltip. ForeColor
               // belongs to the whole ToolTip, so the last matching button sets the color for all
               // of them. Controls were added from btnAllChek to btnImgSave, so btnImgSave is last
               // and its color wins.
               if (((CtmButtonRepair)this.Controls[i]).ToolTipText != null && "" != ((CtmButtonRepair)this.Controls[i]).ToolTipText)
               {
                  //取得
                  txtData = Utility.getStringTxt(((CtmButtonRepair)this.Controls[i]).ToolTipText);
                  //反映
                  ToolTip1.SetToolTip((CtmButtonRepair)this.Controls[i], txtData.Text);
                  //色を設定
                  ToolTip1.ForeColor = txtData.StringColor;
               }
            }
         }
      }
      
      /// <summary>
      /// 使用されているリソースに後処理を実行します。
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // This is true when called through Dispose() and false when called from the finalizer.
         // Managed parts are released only when it is true.
         if( disposing )
         {
            if(components != null)
               components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      #region 初期化

      /// <summary>
      /// 初期化
      /// </summary>
       private void InitializeComponent()
       {
           btnAllChek = new LanveNor.Ui.Control.CtmButtonRepair();
           btnX3F = new LanveNor.Ui.Control.CtmButtonRepair();
           btnX3I = new LanveNor.Ui.Control.CtmButtonRepair();
           btnRotate_R = new LanveNor.Ui.Control.CtmButtonRepair();
           btnRotate_L = new LanveNor.Ui.Control.CtmButtonRepair();
           btnPrt = new LanveNor.Ui.Control.CtmButtonRepair();
           btnInfo = new LanveNor.Ui.Control.CtmButtonRepair();
           btnImgSave = new LanveNor.Ui.Control.CtmButtonRepair();
           this.SuspendLayout();
           // 
           // btnAllChek
           // 
           this.btnAllChek.AutoSize = true;
           this.btnAllChek.BackgroundImage = global::LanveNor.Properties.Resources.All_X3I_stay;
           this.btnAllChek.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnAllChek.bFocusedMouseOperation = false;
           this.btnAllChek.bSwitch = false;
           this.btnAllChek.bSwitchStatus = false;
           this.btnAllChek.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnAllChek.ImageClick = global::LanveNor.Properties.Resources.All_X3I_click;
           this.btnAllChek.ImageNonActive = global::LanveNor.Properties.Resources.All_X3I_non_active;
           this.btnAllChek.ImageRollover = global::LanveNor.Properties.Resources.All_X3I_rollover;
           this.btnAllChek.ImageRolloverOn = null;
           this.btnAllChek.ImageStay = global::LanveNor.Properties.Resources.All_X3I_stay;
           this.btnAllChek.ImageStayOn = null;
           this.btnAllChek.IsIsSpecialUiEnable = false;
           this.btnAllChek.IsIsSpecialUiEnableEx = false;
           this.btnAllChek.Location = new System.Drawing.Point(245, 6);
           this.btnAllChek.Name = "btnAllChek";
           this.btnAllChek.Size = new System.Drawing.Size(35, 34);
           this.btnAllChek.TabIndex = 7;
           this.btnAllChek.ToolTipText = "";
           // 
           // btnX3F
           // 
           this.btnX3F.AutoSize = true;
           this.btnX3F.BackgroundImage = global::LanveNor.Properties.Resources.Cho_X3F_stay;
           this.btnX3F.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnX3F.bFocusedMouseOperation = false;
           this.btnX3F.bSwitch = false;
           this.btnX3F.bSwitchStatus = false;
           this.btnX3F.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnX3F.ImageClick = global::LanveNor.Properties.Resources.Cho_X3F_click;
           this.btnX3F.ImageNonActive = global::LanveNor.Properties.Resources.Cho_X3F_non_active;
           this.btnX3F.ImageRollover = global::LanveNor.Properties.Resources.Cho_X3F_rollover;
           this.btnX3F.ImageRolloverOn = null;
           this.btnX3F.ImageStay = global::LanveNor.Properties.Resources.Cho_X3F_stay;
           this.btnX3F.ImageStayOn = null;
           this.btnX3F.IsIsSpecialUiEnable = false;
           this.btnX3F.IsIsSpecialUiEnableEx = false;
           this.btnX3F.Location = new System.Drawing.Point(283, 6);
           this.btnX3F.Name = "btnX3F";
           this.btnX3F.Size = new System.Drawing.Size(35, 34);
           this.btnX3F.TabIndex = 8;
           this.btnX3F.ToolTipText = "";
           // 
           // btnX3I
           // 
           this.btnX3I.AutoSize = true;
           this.btnX3I.BackgroundImage = global::LanveNor.Properties.Resources.Flg_X3I_stay;
           this.btnX3I.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnX3I.bFocusedMouseOperation = false;
           this.btnX3I.bSwitch = false;
           this.btnX3I.bSwitchStatus = false;
           this.btnX3I.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnX3I.ImageClick = global::LanveNor.Properties.Resources.Flg_X3I_click;
           this.btnX3I.ImageNonActive = global::LanveNor.Properties.Resources.Flg_X3I_non_active;
           this.btnX3I.ImageRollover = global::LanveNor.Properties.Resources.Flg_X3I_rollover;
           this.btnX3I.ImageRolloverOn = null;
           this.btnX3I.ImageStay = global::LanveNor.Properties.Resources.Flg_X3I_stay;
           this.btnX3I.ImageStayOn = null;
           this.btnX3I.IsIsSpecialUiEnable = false;
           this.btnX3I.IsIsSpecialUiEnableEx = false;
           this.btnX3I.Location = new System.Drawing.Point(207, 6);
           this.btnX3I.Name = "btnX3I";
           this.btnX3I.Size = new System.Drawing.Size(35, 34);
           this.btnX3I.TabIndex = 6;
           this.btnX3I.ToolTipText = "";
           // 
           // btnRotate_R
           // 
           this.btnRotate_R.AutoSize = true;
           this.btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.Rotate_R_stay1;
           this.btnRotate_R.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnRotate_R.bFocusedMouseOperation = false;
           this.btnRotate_R.bSwitch = false;
           this.btnRotate_R.bSwitchStatus = false;
           this.btnRotate_R.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.Rotate_R_click1;
           this.btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.Rotate_R_non_active1;
           this.btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.Rotate_R_rollover1;
           this.btnRotate_R.ImageRolloverOn = null;
           this.btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.Rotate_R_stay1;
           this.btnRotate_R.ImageStayOn = null;
           this.btnRotate_R.IsIsSpecialUiEnable = false;
           this.btnRotate_R.IsIsSpecialUiEnableEx = false;
           this.btnRotate_R.Location = new System.Drawing.Point(169, 6);
           this.btnRotate_R.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
           this.btnRotate_R.Name = "btnRotate_R";
           this.btnRotate_R.Size = new System.Drawing.Size(35, 34);
           this.btnRotate_R.TabIndex = 5;
           this.btnRotate_R.ToolTipText = "";
           // 
           // btnRotate_L
           // 
           this.btnRotate_L.AutoSize = true;
           this.btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.Rotate_L_stay1;
           this.btnRotate_L.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnRotate_L.bFocusedMouseOperation = false;
           this.btnRotate_L.bSwitch = false;
           this.btnRotate_L.bSwitchStatus = false;
           this.btnRotate_L.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.Rotate_L_click1;
           this.btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.Rotate_L_non_active1;
           this.btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.Rotate_L_rollover1;
           this.btnRotate_L.ImageRolloverOn = null;
           this.btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.Rotate_L_stay1;
           this.btnRotate_L.ImageStayOn = null;
           this.btnRotate_L.IsIsSpecialUiEnable = false;
           this.btnRotate_L.IsIsSpecialUiEnableEx = false;
           this.btnRotate_L.Location = new System.Drawing.Point(131, 6);
           this.btnRotate_L.Name = "btnRotate_L";
           this.btnRotate_L.Size = new System.Drawing.Size(35, 34);
           this.btnRotate_L.TabIndex = 4;
           this.btnRotate_L.ToolTipText = "";
           // 
           // btnPrt
           // 
           this.btnPrt.AutoSize = true;
           this.btnPrt.BackgroundImage = global::LanveNor.Properties.Resources.Prt_stay1;
           this.btnPrt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnPrt.bFocusedMouseOperation = false;
           this.btnPrt.bSwitch = false;
           this.btnPrt.bSwitchStatus = false;
           this.btnPrt.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnPrt.ImageClick = global::LanveNor.Properties.Resources.Prt_click1;
           this.btnPrt.ImageNonActive = global::LanveNor.Properties.Resources.Prt_nonActive1;
           this.btnPrt.ImageRollover = global::LanveNor.Properties.Resources.Prt_rollover1;
           this.btnPrt.ImageRolloverOn = null;
           this.btnPrt.ImageStay = global::LanveNor.Properties.Resources.Prt_stay1;
           this.btnPrt.ImageStayOn = null;
           this.btnPrt.IsIsSpecialUiEnable = false;
           this.btnPrt.IsIsSpecialUiEnableEx = false;
           this.btnPrt.Location = new System.Drawing.Point(93, 6);
           this.btnPrt.Name = "btnPrt";
           this.btnPrt.Size = new System.Drawing.Size(35, 34);
           this.btnPrt.TabIndex = 2;
           this.btnPrt.ToolTipText = "";
           // 
           // btnInfo
           // 
           this.btnInfo.AutoSize = true;
           this.btnInfo.BackgroundImage = global::LanveNor.Properties.Resources.Info_stay1;
           this.btnInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnInfo.bFocusedMouseOperation = false;
           this.btnInfo.bSwitch = false;
           this.btnInfo.bSwitchStatus = false;
           this.btnInfo.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnInfo.ImageClick = global::LanveNor.Properties.Resources.Info_click1;
           this.btnInfo.ImageNonActive = global::LanveNor.Properties.Resources.Info_nonActive;
           this.btnInfo.ImageRollover = global::LanveNor.Properties.Resources.Info_rollover1;
           this.btnInfo.ImageRolloverOn = null;
           this.btnInfo.ImageStay = global::LanveNor.Properties.Resources.Info_stay1;
           this.btnInfo.ImageStayOn = null;
           this.btnInfo.IsIsSpecialUiEnable = false;
           this.btnInfo.IsIsSpecialUiEnableEx = false;
           this.btnInfo.Location = new System.Drawing.Point(55, 6);
           this.btnInfo.Name = "btnInfo";
           this.btnInfo.Size = new System.Drawing.Size(35, 34);
           this.btnInfo.TabIndex = 1;
           this.btnInfo.ToolTipText = "";
           // 
           // btnImgSave
           // 
           this.btnImgSave.AutoSize = true;
           this.btnImgSave.BackgroundImage = global::LanveNor.Properties.Resources.Image_Sv_Stay1;
           this.btnImgSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnImgSave.bFocusedMouseOperation = false;
           this.btnImgSave.bSwitch = false;
           this.btnImgSave.bSwitchStatus = false;
           this.btnImgSave.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnImgSave.ImageClick = global::LanveNor.Properties.Resources.Image_Sv_Click1;
           this.btnImgSave.ImageNonActive = global::LanveNor.Properties.Resources.Image_Sv_nonActive1;
           this.btnImgSave.ImageRollover = global::LanveNor.Properties.Resources.Image_Sv_Rollover1;
           this.btnImgSave.ImageRolloverOn = null;
           this.btnImgSave.ImageStay = global::LanveNor.Properties.Resources.Image_Sv_Stay1;
           this.btnImgSave.ImageStayOn = null;
           this.btnImgSave.IsIsSpecialUiEnable = false;
           this.btnImgSave.IsIsSpecialUiEnableEx = false;
           this.btnImgSave.Location = new System.Drawing.Point(7, 5);
           this.btnImgSave.Name = "btnImgSave";
           this.btnImgSave.Size = new System.Drawing.Size(39, 38);
           this.btnImgSave.TabIndex = 0;
           this.btnImgSave.ToolTipText = "";
           // 
           // CtmEwToolBtnsS
           // 
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
           this.BackColor = System.Drawing.Color.Transparent;
           this.Controls.Add(this.btnAllChek);
           this.Controls.Add(this.btnX3F);
           this.Controls.Add(this.btnX3I);
           this.Controls.Add(this.btnRotate_R);
           this.Controls.Add(this.btnRotate_L);
           this.Controls.Add(this.btnPrt);
           this.Controls.Add(this.btnInfo);
           this.Controls.Add(this.btnImgSave);
           this.DoubleBuffered = true;
           this.MaximumSize = new System.Drawing.Size(400, 48);
           this.MinimumSize = new System.Drawing.Size(400, 48);
           this.Name = "CtmEwToolBtnsS";
           this.Size = new System.Drawing.Size(400, 48);
           this.ResumeLayout(false);
           this.PerformLayout();

       }
      #endregion 初期化

      #endregion
   }
}
