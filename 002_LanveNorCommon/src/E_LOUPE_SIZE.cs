namespace LanveNor.Common
{
    /// <summary>Magnification of the loupe, in list order.</summary>
    public enum E_LOUPE_SIZE : int
    {
        SIZE_100 = 0,
        SIZE_200,
        SIZE_300,
        SIZE_400,
        SIZE_500,
        SIZE_600,
        SIZE_700,
        SIZE_800,
    }
}
