namespace LanveNor.Ui.View
{
	/// <summary>
	/// Cache error event handler.
	/// </summary>
	public delegate void CacheErrorEventHandler(object sender, CacheErrorEventArgs e);
}
