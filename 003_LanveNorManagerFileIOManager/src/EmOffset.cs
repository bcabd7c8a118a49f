namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// 拡張ヘッダ格納オフセット
    /// </summary>
    public enum EmOffset : long
    {
        /// <summary>
        /// バージョン2/3 mark bits offset
        /// </summary>
        MARK_BITS = 24,

        /// <summary>
        /// バージョン2/3 rotation offset
        /// </summary>
        ROTATION = 36,

        /// <summary>
        /// バージョン2/3 white balance offset
        /// </summary>
        WHITE_BALANCE = 40,

        /// <summary>
        /// バージョン2/3 color mode
        /// </summary>
        COLOR_MODE = 72,

        /// <summary>
        /// V4 mark bits offset
        /// </summary>
        V4_MARK_BITS = MARK_BITS + 12,

        /// <summary>
        /// V4 rotation offset
        /// </summary>
        V4_ROTATION = ROTATION + 12,

        /// <summary>
        /// V4 extended offset
        /// </summary>
        V4_EXTENDED = 52,

        /// <summary>
        /// X3i extended offset
        /// </summary>
        X3I_EXTENDED = 68,
    }
}
