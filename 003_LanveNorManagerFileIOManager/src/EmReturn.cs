namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Only OK is zero and every failure is negative, so a caller can treat any result below zero
    /// as an error.
    /// </summary>
    public enum EmReturn
    {
        // 成功
        OK = 0,

        // 失敗
        NG = -1,

        // ファイルエラー
        FILE_ERROR = -2,

        // 存在しない
        NOT_EXIST = -3,
        
        // 未定義のTAG
        UNDEINED_TAG = -4,      

        // イメージでない
        NOT_IMAGE = -5,

        // タグのタイプ不一致
        TAG_TYPE_UNMATCH = -6,

        // 既に存在する
        EXIST = -7,

        // ファイルサイズの不一致
        FILE_SIZE_ORVER = -8,

        // 非サポート
        NOT_SUPPORT = -9,
    }
}
