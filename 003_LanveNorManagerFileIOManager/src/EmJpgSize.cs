namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// JPEGファイル用サイズ
    /// </summary>
    public enum EmJpgSize
    {
        // SOI
        SOI = 2,

        // Exif APP識別子
        APPX_MARKER = 2,

        // 後続サイズ長(without 2 byte marker)
        SEG_LENGTH = 2,

        // Exif識別子
        EXIF_ID = 6,

        // バイトオーダ
        BYTE_ORDER = 2,
    }
}
