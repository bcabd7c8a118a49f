using LanveNor.Common;

namespace LanveNor.Ui.AdustPalette
{
    /// <summary>
    /// p[Ghw(Before/After)
    /// </summary>
    public enum EPaletteProcessMode : ushort
    {
        /// <summary>
        /// gp(ߌ̂)
        /// </summary>
        E_PROCESS_MODE_COLOR = 0x0000,
        /// <summary>
        /// Lp
        /// </summary>
        E_PROCESS_MODE_MONO = 0x0001,

        /// <summary>
        /// mItOp(s<A>)
        /// </summary>
        E_PROCESS_MODE_Both = 0x0002,
    }

}
