using AppKit;

namespace LanveNor.Ui
{
	/// <summary>
	/// メニューの開閉イベント検知デリゲート
	/// </summary>
	public interface IMenuDelegate
	{
		/// <summary>
		/// MenuWillOpen
		/// </summary>
		/// <param name="menu">menu.</param>
		void MenuWillOpen (NSMenu menu);
		
		/// <summary>
		/// MenuDidClose
		/// </summary>
		/// <param name="menu">Menu.</param>
		void MenuDidClose (NSMenu menu);
	}
}
