using System;

namespace LanveNor.Common
{
    /// <summary>
    /// Duo tone preset of the colour mode. Zero is no duo tone; the presets start at 1, and bit
    /// (preset - 1) of the camera's preset field offers a preset. The files name "no duo tone"
    /// in several ways; all those names stand for 0.
    /// </summary>
    public enum EColorModeDuoTone : UInt16
    {
        EColorModeDuoToneOff = 0,
        ED_NORMAL = 0,
        E_DOUT_DELETE = 0,
        E_DUOTONE_STD_RGB = 0,
        ECDUOTONEPRESET_FERROTYPE = 1,
    }
}
