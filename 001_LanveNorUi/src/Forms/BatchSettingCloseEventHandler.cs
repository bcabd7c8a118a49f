namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// バッチ設定ツールバーの×ボタン押下時のイベントハンドラ
	/// </summary>
	public delegate void BatchSettingCloseEventHandler(object sender, BatchSettingCloseEventArgs e);
}
