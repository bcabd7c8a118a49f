using System;

namespace LanveNor.Common
{
    /// <summary>
    /// Raw data formats that choose how the aspect ratio and the crop tables are read.
    /// MERRILL and DP are single DC cameras (their images are the DC area); the TIFF crop-on
    /// formats are written with DC crop on from a Tiger sensor. The values share the file's data
    /// format field with Const.F23_HI_IMAGE_NORMAL (0x10-), E_X3F_MODEL (0x01-) and EFileBytes (0x41-).
    /// </summary>
    public enum DataFormat : UInt32
    {
        MERRILL = 0x21,
        DP = 0x22,
        TIFF_1_CROP_ON = 0x31,
        TIFF_2_CROP_ON = 0x32,
    }
}
