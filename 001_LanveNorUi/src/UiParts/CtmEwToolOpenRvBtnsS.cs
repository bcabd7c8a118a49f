/*
 * Shows a transparent, fixed 51x48 panel holding one image button for the review output. The
 * constructor builds the button and stores the MENU_FILE_OPEN_RV enum name as its ToolTipText.
 * OnLoad turns that name into text and a color with Utility.getStringTxt and attaches it to a
 * ToolTip. Derived size classes only restyle the button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Manager;
using LanveNor.Common;

namespace LanveNor.Ui.UiParts
{
   /// <summary>
   /// ターン出力確認用ボタンクラス
   /// </summary>
   public class CtmEwToolOpenRvBtnsS : System.Windows.Forms.UserControl
   {
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// This field is public so derived size classes can change its images and geometry.
      /// </summary>
      public CtmButtonRepair btnReview;
      /// <summary>
      /// Created in OnLoad, after every constructor has run.
      /// </summary>
      private System.Windows.Forms.ToolTip ToolTip1;
      
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CtmEwToolOpenRvBtnsS()
      {
         // InitializeComponent() の呼び出しが必要です。
         InitializeComponent();
         //プレビューターン出力確認ボタン
         btnReview.ToolTipText = StringTextEnums.MENU_FILE_OPEN_RV.ToString();
      }

      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         // Waits one second before showing a tip and hides it after ten.
         ToolTip1 = new ToolTip();
         ToolTip1.InitialDelay = 1000;
         ToolTip1.ReshowDelay = 1000;
         ToolTip1.AutoPopDelay = 10000;
         ToolTip1.ShowAlways = false;

         //ツールチップをつける
         LanveNor.Manager.PreferenceManager.StringTxtData txtData;
         // Scans the direct children, which here is just btnReview.
         for (int i = 0; i < this.Controls.Count; i++)
         {
            if ((object)this.Controls[i] is CtmButtonRepair)
            {
               // The designer leaves ToolTipText null. Only the constructor's key lets a tooltip
               // be attached here, and without the key the button is skipped.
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
         // This is true only when called through Dispose(), not from the finalizer.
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
           btnReview = new LanveNor.Ui.Control.CtmButtonRepair();
           this.SuspendLayout();
           // 
           // btnReview
           // 
           this.btnReview.AutoSize = true;
           this.btnReview.BackgroundImage = global::LanveNor.Properties.Resources.Review_stay1;
           this.btnReview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
           this.btnReview.bFocusedMouseOperation = false;
           this.btnReview.bSwitch = false;
           this.btnReview.bSwitchStatus = false;
           this.btnReview.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
           this.btnReview.ImageClick = global::LanveNor.Properties.Resources.Review_click1;
           this.btnReview.ImageNonActive = global::LanveNor.Properties.Resources.Review_non_active1;
           this.btnReview.ImageRollover = global::LanveNor.Properties.Resources.Review_rollover1;
           this.btnReview.ImageRolloverOn = null;
           this.btnReview.ImageStay = global::LanveNor.Properties.Resources.Review_stay1;
           this.btnReview.ImageStayOn = null;
           this.btnReview.IsIsSpecialUiEnable = false;
           this.btnReview.IsIsSpecialUiEnableEx = false;
           this.btnReview.Location = new System.Drawing.Point(8, 6);
           this.btnReview.Name = "btnReview";
           this.btnReview.Size = new System.Drawing.Size(35, 34);
           this.btnReview.TabIndex = 0;
           this.btnReview.ToolTipText = null;
           // 
           // CtmEwToolOpenRvBtnsS
           // 
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
           this.BackColor = System.Drawing.Color.Transparent;
           this.Controls.Add(this.btnReview);
           this.MaximumSize = new System.Drawing.Size(51, 48);
           this.MinimumSize = new System.Drawing.Size(51, 48);
           this.Name = "CtmEwToolOpenRvBtnsS";
           this.Size = new System.Drawing.Size(51, 48);
           this.ResumeLayout(false);
           this.PerformLayout();

       }
      #endregion 初期化

      #endregion
   }
}
