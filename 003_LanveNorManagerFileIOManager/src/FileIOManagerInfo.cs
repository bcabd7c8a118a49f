namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Shared retry settings and per-format flags for thumbnail size reads.
    /// </summary>
    public static class FileIOManagerInfo
    {
        #region -- public static field --
        /// <summary>
        /// スリープタイム
        /// </summary>
        public const int SLEEP_TIME = 10;
        /// <summary>
        /// リトライ回数
        /// </summary>
        public const int RETRY_COUNT = 1000;

        /// <summary>
        /// X3Fサムネイルサイズ取得ロック
        /// </summary>
        public static bool bLockX3FThumb { get; set; }
        /// <summary>
        /// X3iサムネイルサイズ取得ロック
        /// </summary>
        public static bool bLockX3IThumb { get; set; }
        /// <summary>
        /// Jpgサムネイルサイズ取得ロック
        /// </summary>
        public static bool bLockJpgThumb { get; set; }
        /// <summary>
        /// Tifサムネイルサイズ取得ロック
        /// </summary>
        public static bool bLockTifThumb { get; set; }
        /// <summary>
        /// Aviサムネイルサイズ取得ロック
        /// </summary>
        public static bool bLockAviThumb { get; set; }
        /// <summary>
        /// Dngサムネイルサイズ取得ロック
        /// </summary>
        public static bool bLockDngThumb { get; set; }
        #endregion
    }
}
