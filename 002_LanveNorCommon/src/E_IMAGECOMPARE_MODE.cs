namespace LanveNor.Common
{
    /// <summary>How two images are laid out in the quick view comparison.</summary>
    public enum E_IMAGECOMPARE_MODE : int
    {
        LEFT_RIGHT = 0,
        TOP_BOTTOM,
        PILE_UP,
    }
}
