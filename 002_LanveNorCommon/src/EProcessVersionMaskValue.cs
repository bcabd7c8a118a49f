using System;

namespace LanveNor.Common
{
    /// <summary>
    /// Parts of a process version (EProcessVersion): the lowest 16 bits name the camera body, by
    /// its sensor number (ESensorModel).
    /// </summary>
    public enum EProcessVersionMaskValue : UInt64
    {
        EPROCESSVERSION_BODY_MASK = 0x000000000000FFFFUL,
        /// <summary>F23 sensor body.</summary>
        EPROCESSVERSION_BODY_sd1m = 23,
        /// <summary>Tiger sensor body.</summary>
        EPROCESSVERSION_BODY_sdq = 24,
    }
}
