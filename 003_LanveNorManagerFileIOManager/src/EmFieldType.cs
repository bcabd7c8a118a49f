namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// IFDエントリのフィールドタイプ（TIFF/Exifの型番号）
    /// </summary>
    public enum EmFieldType : ushort
    {
        // 該当なし
        NON = 0,

        // 1バイト符号なし整数
        BYTE = 1,

        // ASCII文字列（終端NUL込み）
        ASCII = 2,

        // 2バイト符号なし整数
        SHORT = 3,

        // 4バイト符号なし整数
        LONG = 4,

        // LONG 2つ（分子/分母）
        RATIONAL = 5,

        // 1バイト符号付き整数
        SBYTE = 6,

        // 1バイトの任意データ
        UNDEFINED = 7,

        // 2バイト符号付き整数
        SSHORT = 8,

        // 4バイト符号付き整数
        SLONG = 9,

        // SLONG 2つ（分子/分母）
        SRATIONAL = 10,

        // 4バイト単精度浮動小数点
        FLOAT = 11,

        // 8バイト倍精度浮動小数点
        DFLOAT = 12,

        // PROPセクションのUnicode文字列（ファイルには書かれない）
        UNICODE = 0x100,
    }
}
