namespace LanveNor.Common
{
    /// <summary>Colour (GC) removal switch; only ON is stored as 1.</summary>
    public enum E_COLOR_REMOVAL : ushort
    {
        ON = 1,
    }
}
