namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// ファイルタイプ
    /// </summary>
    public enum EmFileType : int
    {
        // 該当なし
        NON = 0,

        // .fob
        FOVb,

        // .jpeg/.jpg
        JPEG,

        // .tiff
        TIFF,

        // .avi
        AVI,

        // .fov（動画）
        FOVi,

        // .dng
        DNG,
    }
}
