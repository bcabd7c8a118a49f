namespace LanveNor.Common
{
    /// <summary>Zoom of the quick view, in list order (ZOOM_100 is the fifth entry).</summary>
    public enum E_ZOOM_SIZE : int
    {
        ZOOM_6_25 = 0,
        ZOOM_12_5,
        ZOOM_25,
        ZOOM_50,
        ZOOM_100,
        ZOOM_200,
        ZOOM_300,
        ZOOM_400,
        ZOOM_800,
        ZOOM_1600,
    }
}
