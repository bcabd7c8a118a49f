/*
 * Byte sizes of Exif fields and each field's offset inside a 12-byte entry; several names share
 * one value.
 */
namespace LanveNor.Manager.FileIOManager
{
    public enum EmExifSize
    {
        // バイトオーダ
        BYTE_ORDER = 2,

        // タグ
        TAG_ID = 2,
        DATA_TYPE = 2,
        COUNT = 4,
        OFFSET = 4,
        ENTRY = 12,             // TAG_ID + DATA_TYPE + COUNT + (OFFSET)
        /// <summary>
        /// Each offset is the running sum of the sizes before it: 0, 0+2, 2+2, 4+4.
        /// </summary>
        OFF_TAG_ID = 0,
        OFF_DATA_TYPE = 2,
        OFF_COUNT = 4,
        OFF_OFFSET = 8,
    }
}
