namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// バイトオーダ
    /// </summary>
    public enum EmByteOrder : uint
    {
        /// <summary>
        /// ビッグエンディアン
        /// </summary>
        BIG_ENDIAN = 0,

        /// <summary>
        /// リトルエンディアン
        /// </summary>
        LITTLE_ENDIAN = 1,
    }
}
