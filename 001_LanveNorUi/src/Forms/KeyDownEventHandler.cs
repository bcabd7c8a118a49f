namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Keyイベントハンドラ
	/// </summary>
	public delegate void KeyDownEventHandler(object sender, KeyDownEventArgs e);
}
