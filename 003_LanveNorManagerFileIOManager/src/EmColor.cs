namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// カラー/モノクロ
    /// </summary>
    public enum EmColor
    {
        /// <summary>
        /// カラー
        /// </summary>
        COLOR = 0,

        /// <summary>
        /// モノクロ
        /// </summary>
        MONOCHROME,

        /// <summary>
        /// その他
        /// </summary>
        NON,
    }
}
