namespace LanveNor.Common
{
    /// <summary>
    /// Raw data formats by firmware generation, bit depth and compression, as held in the file's
    /// data format field.
    /// </summary>
    public enum EFileBytes : uint
    {
        FW_VER2_BIT8_COMPRESS = 0x41,
        FW_VER2_BIT12_COMPRESS = 0x42,
        FW_VER2_BIT8_NONCOMPRESS = 0x43,
        FW_VER2_BIT12_NONCOMPRESS = 0x44,
        FW_VER3_BIT8_COMPRESS = 0x45,
        FW_VER3_BIT12_COMPRESS = 0x46,
        FW_VER3_BIT12_COMPRESS_DP2Q = 0x47,
        FW_VER3_BIT12_NONCOMPRESS_DP2Q = 0x48,
    }
}
