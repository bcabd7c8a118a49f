using System;

namespace LanveNor.Common
{
    /// <summary>
    /// Monochrome toning preset. Zero is no toning; bit (preset - 1) of the camera's preset field
    /// offers a preset. 11 is the user's own toning colour. The files name these in several ways;
    /// names of one value stand for the same preset.
    /// </summary>
    public enum enMonochromeTorningPreset : UInt16
    {
        NONE = 0,
        MONOPRESET_OFF = 0,
        eMONOCHROME_TONE_PRESET_NONE = 0,
        eMONOCHROME_TONE_PRESET_BLACKWHITE = 1,
        USER = 11,
        MONOPRESET_USER = 11,
    }
}
