/*
 * Holds the Exif orientation codes 5 to 8 as ushort values, matching the tag's SHORT type.
 */
namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Exif Orientationのうち縦横が入れ替わる値
    /// </summary>
    public enum EmExifOrientation : ushort
    {
        LEFTTOP = 5,
        RIGHTTOP = 6,
        RIGHTBOTTOM = 7,
        LEFTBOTTOM = 8,
    }
}
