namespace LanveNor.Common
{
    /// <summary>Hint handed to the surface manager when a surface is asked for.</summary>
    public enum EPxlSurface : uint
    {
        /// <summary>From the surface pool.</summary>
        eSrfHint_Normal = 0,
        /// <summary>Own memory, outside the pool.</summary>
        eSrfHint_NoMemPool = 1,
    }
}
