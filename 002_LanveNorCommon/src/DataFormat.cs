using System;

namespace LanveNor.Common
{
    /// <summary>
    /// Raw data formats that choose how the aspect ratio and the crop tables are read.
    /// MERRILL and DP are single DC cameras (their images are the DC area); the TIFF crop-on
    /// formats are written with DC crop on from a Tiger sensor.
    /// </summary>
    public enum DataFormat : UInt32
    {
        MERRILL = 1,
        DP = 2,
        TIFF_1_CROP_ON = 3,
        TIFF_2_CROP_ON = 4,
    }
}
