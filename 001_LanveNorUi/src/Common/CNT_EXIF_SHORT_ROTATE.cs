namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Exif orientation values (tag 0x0112, SHORT) as the rotation commands step through them:
    /// 1 upright, 6 turned 90 degrees, 3 turned 180, 8 turned 270; 2, 7, 4, 5 the same turns of
    /// the horizontally mirrored image.
    /// </summary>
    public static class CNT_EXIF_SHORT_ROTATE
    {
        public const ushort HORMAL = 1;
        public const ushort CLOCK_WISE = 6;
        public const ushort DUPE = 3;
        public const ushort ANTI_CLOCK_WISE = 8;
        public const ushort MIRROR = 2;
        public const ushort MIRROR_90 = 7;
        public const ushort MIRROR_180 = 4;
        public const ushort MIRROR_270 = 5;
    }
}
