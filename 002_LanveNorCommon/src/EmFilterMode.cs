/*
 * Filter modes numbered implicitly 0 to 3; NON_MODE is 0 and the default.
 */
namespace LanveNor.Common
{
    /// <summary>
    /// フィルタモード
    /// </summary>
    public enum EmFilterMode
    {
        NON_MODE,
        X3F_MODE,
        AUTO_MODE,
        CUSTOM_MODE,
    }
}
