namespace LanveNor
{
    /// <summary>
    /// Exif orientation values (tag 0x0112) for the four clockwise rotations of an image.
    /// </summary>
    public enum EXIF_ORIENTATION_ENUM : ushort
    {
        EXIF_CLOCK_0 = 1,
        EXIF_CLOCK_180 = 3,
        EXIF_CLOCK_90 = 6,
        EXIF_CLOCK_270 = 8,
    }
}
