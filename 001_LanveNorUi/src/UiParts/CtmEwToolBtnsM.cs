/*
 * Sizes the toolbar up from CtmEwToolBtnsS. The base constructor runs first: it creates the eight
 * buttons and stores their tooltip keys. This InitializeComponent then gives each button the X125
 * image set and a new position and size, and fixes the control at 480x54. The buttons run left to
 * right in this order: save, info, print, rotate left, rotate right, X3I, all-check, X3F.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor.Manager;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.UiParts
{
   /// <summary>
   /// コンポーネント イベント エディタ用
   /// ツールボタン
   /// </summary>
   public class CtmEwToolBtnsM : CtmEwToolBtnsS
   {
      /// <summary>
      /// Nothing in this class assigns this, so the null check in Dispose skips it.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CtmEwToolBtnsM()
      {
         // InitializeComponent() の呼び出しが必要です。
         InitializeComponent();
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
         // The base Dispose releases its own container and, through UserControl, the child
         // buttons.
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      #region 初期化

      /// <summary>
      /// 初期化
      /// </summary>
      private void InitializeComponent()
      {
         this.SuspendLayout();
         //
         // btnImgSave
         //
         btnImgSave.BackgroundImage = global::LanveNor.Properties.Resources.X125_Image_Sv_Stay;
         btnImgSave.ImageClick = global::LanveNor.Properties.Resources.X125_Image_Sv_Click;
         btnImgSave.ImageNonActive = global::LanveNor.Properties.Resources.X125_Image_Sv_nonActive;
         btnImgSave.ImageRollover = global::LanveNor.Properties.Resources.X125_Image_Sv_Rollover;
         btnImgSave.ImageStay = global::LanveNor.Properties.Resources.X125_Image_Sv_Stay;
         btnImgSave.Location = new System.Drawing.Point(6, 4);
         btnImgSave.Size = new System.Drawing.Size(49, 49);
         // 
         // btnInfo
         // 
         btnInfo.BackgroundImage = global::LanveNor.Properties.Resources.X125_Info_stay;
         btnInfo.ImageClick = global::LanveNor.Properties.Resources.X125_Info_click;
         btnInfo.ImageNonActive = global::LanveNor.Properties.Resources.X125_Info_nonActive;
         btnInfo.ImageRollover = global::LanveNor.Properties.Resources.X125_Info_rollover;
         btnInfo.ImageStay = global::LanveNor.Properties.Resources.X125_Info_stay;
         btnInfo.Location = new System.Drawing.Point(64, 5);
         btnInfo.Size = new System.Drawing.Size(45, 44);
         // 
         // btnPrt
         // 
         btnPrt.BackgroundImage = global::LanveNor.Properties.Resources.X125_Prt_stay;
         btnPrt.ImageClick = global::LanveNor.Properties.Resources.X125_Prt_click;
         btnPrt.ImageNonActive = global::LanveNor.Properties.Resources.X125_Prt_nonActive;
         btnPrt.ImageRollover = global::LanveNor.Properties.Resources.X125_Prt_rollover;
         btnPrt.ImageStay = global::LanveNor.Properties.Resources.X125_Prt_stay;
         btnPrt.Location = new System.Drawing.Point(109, 5);
         btnPrt.Size = new System.Drawing.Size(45, 44);
         // 
         // btnRotate_L
         // 
         btnRotate_L.BackgroundImage = global::LanveNor.Properties.Resources.X125_Rotate_L_stay;
         btnRotate_L.ImageClick = global::LanveNor.Properties.Resources.X125_Rotate_L_click;
         btnRotate_L.ImageNonActive = global::LanveNor.Properties.Resources.X125_Rotate_L_non_active;
         btnRotate_L.ImageRollover = global::LanveNor.Properties.Resources.X125_Rotate_L_rollover;
         btnRotate_L.ImageStay = global::LanveNor.Properties.Resources.X125_Rotate_L_stay;
         btnRotate_L.Location = new System.Drawing.Point(154, 5);
         btnRotate_L.Size = new System.Drawing.Size(45, 44);
         // 
         // btnX3F
         // 
         btnX3F.BackgroundImage = global::LanveNor.Properties.Resources.X125_Cho_X3F_stay;
         btnX3F.ImageClick = global::LanveNor.Properties.Resources.X125_Cho_X3F_click;
         btnX3F.ImageNonActive = global::LanveNor.Properties.Resources.X125_Cho_X3F_non_active;
         btnX3F.ImageRollover = global::LanveNor.Properties.Resources.X125_Cho_X3F_rollover;
         btnX3F.ImageStay = global::LanveNor.Properties.Resources.X125_Cho_X3F_stay;
         btnX3F.Location = new System.Drawing.Point(334, 5);
         btnX3F.Size = new System.Drawing.Size(45, 44);
         // 
         // btnX3I
         // 
         btnX3I.BackgroundImage = global::LanveNor.Properties.Resources.X125_Flg_X3I_stay;
         btnX3I.ImageClick = global::LanveNor.Properties.Resources.X125_Flg_X3I_click;
         btnX3I.ImageNonActive = global::LanveNor.Properties.Resources.X125_Flg_X3I_non_active;
         btnX3I.ImageRollover = global::LanveNor.Properties.Resources.X125_Flg_X3I_rollover;
         btnX3I.ImageStay = global::LanveNor.Properties.Resources.X125_Flg_X3I_stay;
         btnX3I.Location = new System.Drawing.Point(244, 5);
         btnX3I.Size = new System.Drawing.Size(45, 44);
         // 
         // btnRotate_R
         // 
         btnRotate_R.BackgroundImage = global::LanveNor.Properties.Resources.X125_Rotate_R_stay;
         btnRotate_R.ImageClick = global::LanveNor.Properties.Resources.X125_Rotate_R_click;
         btnRotate_R.ImageNonActive = global::LanveNor.Properties.Resources.X125_Rotate_R_non_active;
         btnRotate_R.ImageRollover = global::LanveNor.Properties.Resources.X125_Rotate_R_rollover;
         btnRotate_R.ImageStay = global::LanveNor.Properties.Resources.X125_Rotate_R_stay;
         btnRotate_R.Location = new System.Drawing.Point(199, 5);
         btnRotate_R.Size = new System.Drawing.Size(45, 44);
         // 
         // btnAllChek
         // 
         btnAllChek.BackgroundImage = global::LanveNor.Properties.Resources.X125_All_X3I_stay;
         btnAllChek.ImageClick = global::LanveNor.Properties.Resources.X125_All_X3I_click;
         btnAllChek.ImageNonActive = global::LanveNor.Properties.Resources.X125_All_X3I_non_active;
         btnAllChek.ImageRollover = global::LanveNor.Properties.Resources.X125_All_X3I_rollover;
         btnAllChek.ImageStay = global::LanveNor.Properties.Resources.X125_All_X3I_stay;
         btnAllChek.Location = new System.Drawing.Point(289, 5);
         btnAllChek.Size = new System.Drawing.Size(45, 44);
         // 
         // CtmEwToolBtnsM
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.MaximumSize = new System.Drawing.Size(480, 54);
         this.MinimumSize = new System.Drawing.Size(480, 54);
         this.Name = "CtmEwToolBtnsM";
         this.Size = new System.Drawing.Size(480, 54);
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion 初期化

      #endregion

   }
}
