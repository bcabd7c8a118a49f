/*
 * Declares an empty double-buffered UserControl with no child controls and automatic scaling
 * turned off. It has no behavior beyond these designer settings and the standard disposal of its
 * component container.
 */
namespace LanveNor.Ui.Control
{
	using System.Windows.Forms;

	/// <summary>
	/// GeneralPurposeControl の概略の説明です。
	/// </summary>
	public class GeneralPurposeControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public GeneralPurposeControl()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}
		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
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

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GeneralPurposeControl
			// 
			this.DoubleBuffered = true;
			this.Name = "GeneralPurposeControl";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6,12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
