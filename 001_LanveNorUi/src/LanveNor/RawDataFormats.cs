namespace LanveNor
{
    // Data format and compression numbers that the review window compares with
    // ImageFileInfo.DataFormat and the file's compression tag.

    /// <summary>
    /// Data formats 42 to 49: the range whose images get a zoom window computed around the loupe and
    /// show no full-resolution button.
    /// </summary>
    public enum EmDataFormat : uint
    {
        LRDA42 = 42,
        LRDA49 = 49,
    }

    /// <summary>
    /// Values of the TIFF compression tag (259) of a DNG: uncompressed CFA data, and the lossless
    /// JPEG that the Adobe converter writes.
    /// </summary>
    public enum MainCompression : ushort
    {
        eCFACompress = 1,
        eEpsgCompress = 7,
    }

    /// <summary>
    /// Data formats of other makers' raw files (ARW, NEF). They lie above the X3F section formats
    /// (0x00-0xFF), which are all this program's readers set.
    /// </summary>
    public enum FileProcDirection : uint
    {
        FPD_ARW = 0x101,
        FPD_ARW2 = 0x102,
        FPD_NEF = 0x103,
        FPD_NEF2 = 0x104,
    }

    /// <summary>
    /// Input image data formats of other sensors' RGB data: the first two take the ghost, highlight
    /// and total adjustments, the others do not. Above the X3F section formats as well.
    /// </summary>
    public enum EmiTDataFormat : uint
    {
        ITDATA_RGB_24CF = 0x201,
        ITDATA_RGB_24EX = 0x202,
        ITDATA_RGB_42F = 0x203,
        ITDATA_RGB_2H2 = 0x204,
        ITDATA_RGB_HS2 = 0x205,
        ITDATA_RGB_572 = 0x206,
        ITDATA_RGB_42L = 0x207,
        ITDATA_RGB_TF9 = 0x208,
    }

    /// <summary>
    /// Image formats of externally supported files (HEIF to FLDR): they take their developing
    /// designation from the zoom or fit decision.
    /// </summary>
    public enum EmImageFormatType : uint
    {
        HEIF_8BIT = 0x301,
        FLDR_10BIT = 0x302,
    }
}
