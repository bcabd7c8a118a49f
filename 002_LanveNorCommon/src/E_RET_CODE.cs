namespace LanveNor.Common
{
    /// <summary>Result of a developing decision of the main process.</summary>
    public enum E_RET_CODE : ushort
    {
        /// <summary>A developing of the same window is still running: the request is not taken.</summary>
        RET_PROC_SYNC_EDITING = 1,
    }
}
