/*
 * Print sources numbered implicitly 0 to 2; ALL_SOURCE is 0 and the default.
 */
namespace LanveNor.Common
{
    /// <summary>
    /// プリントソース
    /// </summary>
    public enum EmPrintSource
    {
        ALL_SOURCE,
        MARK_SOURCE,
        SELECT_SOURCE,
    }
}
