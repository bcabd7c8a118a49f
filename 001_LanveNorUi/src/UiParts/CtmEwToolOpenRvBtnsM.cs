/*
 * Makes the medium review-button panel on top of CtmEwToolOpenRvBtnsS. The base constructor first
 * creates btnReview and stores its tooltip key. This InitializeComponent then switches the button
 * to X125 images at 45x44, located at (14,5), and fixes the panel at 71x54. The key is left alone,
 * so the base OnLoad still attaches the tooltip.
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
   /// プレビュー用ツールターン表示ボタンクラス
   /// 中サイズ
   /// </summary>
   public class CtmEwToolOpenRvBtnsM : CtmEwToolOpenRvBtnsS
   {
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CtmEwToolOpenRvBtnsM()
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
         // The base Dispose releases its container and the child button.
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
         // btnReview
         //
         btnReview.BackgroundImage = global::LanveNor.Properties.Resources.X125_Review_stay;
         btnReview.ImageClick = global::LanveNor.Properties.Resources.X125_Review_click;
         btnReview.ImageNonActive = global::LanveNor.Properties.Resources.X125_Review_non_active;
         btnReview.ImageRollover = global::LanveNor.Properties.Resources.X125_Review_rollover;
         btnReview.ImageStay = global::LanveNor.Properties.Resources.X125_Review_stay;
         btnReview.Location = new System.Drawing.Point(14, 5);
         btnReview.Size = new System.Drawing.Size(45, 44);
         //
         // CtmEwToolOpenRvBtnsM
         //
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.MaximumSize = new System.Drawing.Size(71, 54);
         this.MinimumSize = new System.Drawing.Size(71, 54);
         this.Name = "CtmEwToolOpenRvBtnsM";
         this.Size = new System.Drawing.Size(71, 54);
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion 初期化

      #endregion

   }
}
