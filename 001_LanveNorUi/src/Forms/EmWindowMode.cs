namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// サムネイル一覧（CtmListView.WindowMode）の表示モード。
    /// 2 は拡張ウィンドウ（X3I 編集ウィンドウ）のフレーム一覧。
    /// </summary>
    public enum EmWindowMode
    {
        WINDOW_MODE_EXTEND = 2,
    }
}
