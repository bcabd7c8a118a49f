using System;

namespace LanveNor.Common
{
    /// <summary>
    /// Tone curve editor preset. Zero is none (the camera offers no preset); bit (preset - 1) of
    /// the camera's field offers a preset. 1 is the straight standard curve that a reset sets; the
    /// files name it in several ways, all standing for 1.
    /// </summary>
    public enum enTornCurveEditorPreset : UInt16
    {
        TORN_CURVE_EDITOR_PRESET_NONE = 0,
        enNormal = 1,
        TCE_PRESET_STRAIGHT = 1,
        E_TONE_CURVE_STANDARD_LINEAR = 1,
        ETORN_PRESET_L1 = 1,
        GRAYSCALEPRESET = 1,
        MONOCHROME_PRESET_DEFAULT = 1,
    }
}
