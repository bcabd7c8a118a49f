namespace LanveNor.Common
{
    /// <summary>Sizes of the EXIF field types.</summary>
    public static class LanveNorConstants
    {
        /// <summary>SHORT: 2 bytes.</summary>
        public const int EXIFSHORT_BYTE_SIZE = 2;
        /// <summary>LONG: 4 bytes.</summary>
        public const int EXIFLONG_BYTE_SIZE = 4;
    }
}
