using UIKit;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// PaletteForMaximalでパレットドロップ時のイベントハンドラ
	/// </summary>
	public delegate void PaletteDropEventHandler(object sender, PaletteDropEventArgs e);
}
