namespace LanveNor.Ui.Forms
{
	// プレビュー画面のパレット種類
	public enum PALETTE_PANEL_TYPE : uint
	{
		NONE = 0,     // パレットなし
		PALETTE1 = 1, // パレット１(画質調整)
		PALETTE2 = 2, // パレット２
		/// <summary>
		/// GUIDE is 4, and the value 3 is unused.
		/// </summary>
		GUIDE = 4     // ガイドパレット
	}
}
