namespace LanveNor.Common
{
    /// <summary>
    /// Update state of the program shown by the update indicator (AppUpdateMode): 0 latest,
    /// 1 and 4 a recommended version can be downloaded, 5 an update is required.
    /// </summary>
    public enum E_UPDATE_MODE : int
    {
        LATEST = 0,
        DOWNLOAD = 1,
        DOWNLOADING2 = 4,
        VERSIONUP = 5,
    }
}
