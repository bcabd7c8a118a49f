namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// 拡張ヘッダ 1ブロックのデータサイズ
    /// </summary>
    public enum EmExtendedDataSize
    {
        // バージョン2 [byte]
        V2 = 128,

        // バージョン3 [byte]
        V3 = 256,
    }
}
