namespace LanveNor.Ui.Forms
{
	//PaletteForMaximalでパレット削除時のイベントハンドラ
	public delegate void PaletteRemoveEventHandler(object sender, PaletteRemoveEventArgs e);
}
