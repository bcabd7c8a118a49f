namespace LanveNor.Common
{
    /// <summary>X3F file versions: major in the upper 16 bits, minor in the lower.</summary>
    public enum E_X3F_VERSION : uint
    {
        E_X3F_VERSION30 = 0x00030000,
    }
}
