namespace LanveNor.Common
{
    /// <summary>
    /// Aspect ratio code written by the camera in a JPEG's colour space extension. A vertical
    /// trimming flag beside it turns 5:4 into 4:5.
    /// </summary>
    public enum E_JPEG_ASPECT_RATIO_SETTING : byte
    {
        E_JPEG_ASPECT_RATIO_3_2 = 0,
        E_JPEG_ASPECT_RATIO_16_9,
        E_JPEG_ASPECT_RATIO_4_3,
        E_JPEG_ASPECT_RATIO_1_1,
        E_JPEG_ASPECT_RATIO_21_9,
        E_JPEG_ASPECT_RATIO_7_6,
        E_JPEG_ASPECT_RATIO_5_4,
    }
}
