namespace LanveNor.Manager.FileIOManager
{
    // GetOutInfoの情報種別
    public enum EmOutInfoKind
    {
        // 色モード
        COLOR_MODE = 0,

        // ホワイトバランス
        WHITE_BALANCE,

        // ノイズ除去
        NOISE_REDUCTION,

        // 回転補正
        ROTATION				
    }
}
