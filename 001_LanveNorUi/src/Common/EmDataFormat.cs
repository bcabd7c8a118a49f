namespace LanveNor.Ui.Common
{
    /// <summary>
    /// 画像セクションのデータ形式 (ImageFileInfo.DataFormat) の写真情報での区分
    /// INDEX_X3F is the uncompressed RGB RAW section (format 3) and INDEX_X3Q the Quattro format
    /// (0x23, as FileIOUtility.IsX3fF23Quatoro reads it); the multi-frame (X3I) formats follow
    /// from 0x40, apart from the formats of 002's DataFormat.
    /// </summary>
    public enum EmDataFormat : uint
    {
        INDEX_X3F = 0x03,
        INDEX_X3Q = 0x23,
        INDEX_X3I = 0x40,
        INDEX_X3IQ = 0x41,
        INDEX_X3IX_RGB_X3F = 0x42,
        INDEX_X3IX_Y_X3F = 0x43,
        INDEX_X3QX_RGB_X3F = 0x44,
        INDEX_X3QX_Y_X3F = 0x45,
    }

    /// <summary>
    /// APD モード (INFO_TAG_ID_APD_MODE の値)
    /// </summary>
    public enum EmApdMode : ushort
    {
        APD_PARAM_ADVANCED_ON = 1,
    }

    /// <summary>
    /// カスタムコントラスト (INFO_TAG_ID_CO_CUSTOM_CONTRAST の値)
    /// </summary>
    public enum EmCustomContrast : ushort
    {
        ON = 1,
    }
}
