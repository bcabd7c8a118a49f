namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// 拡張ヘッダ 1ブロックのタイプサイズ
    /// </summary>
    public enum EmExtendedDataTypesSize
    {
        // バージョン2 [byte]
        V2 = 32,

        // バージョン3 [byte]
        V3 = 64,
    }
}
