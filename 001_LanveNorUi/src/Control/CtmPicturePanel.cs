/*
 * Panel that adds no drawing of its own: OnPaint defers entirely to the base Panel, and Dispose
 * releases the designer container that InitializeComponent creates.
 */
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
	/// <summary>
	/// CtmPicturePanel の概要の説明をします。
	/// </summary>
	public class CtmPicturePanel : Panel
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

        public CtmPicturePanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only forwards to the base Panel painting, so the result is the same as without this
		/// override.
		/// </summary>
		protected override void  OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
