/*
 * Makes the largest review-button panel. By the time this constructor runs, CtmEwToolOpenRvBtnsS
 * has created btnReview and its tooltip key, and CtmEwToolOpenRvBtnsM has applied the X125 images.
 * This step replaces them with X150 images at 52x52, located at (20,4), and fixes the panel at
 * 89x62 with double buffering.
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
   /// 大サイズ
   /// </summary>
   public class CtmEwToolOpenRvBtnsL : CtmEwToolOpenRvBtnsM
   {
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CtmEwToolOpenRvBtnsL()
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
         // Passes disposal on through the medium and small classes.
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
         btnReview.BackgroundImage = global::LanveNor.Properties.Resources.X150_Review_stay;
         btnReview.ImageClick = global::LanveNor.Properties.Resources.X150_Review_click;
         btnReview.ImageNonActive = global::LanveNor.Properties.Resources.X150_Review_non_active;
         btnReview.ImageRollover = global::LanveNor.Properties.Resources.X150_Review_rollover;
         btnReview.ImageStay = global::LanveNor.Properties.Resources.X150_Review_stay;
         btnReview.Location = new System.Drawing.Point(20, 4);
         btnReview.Size = new System.Drawing.Size(52, 52);
         //
         // CtmEwToolOpenRvBtnsL
         //
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.DoubleBuffered = true;
         this.MaximumSize = new System.Drawing.Size(89, 62);
         this.MinimumSize = new System.Drawing.Size(89, 62);
         this.Name = "CtmEwToolOpenRvBtnsL";
         this.Size = new System.Drawing.Size(89, 62);
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion 初期化

      #endregion

   }
}
