namespace LanveNor.Common
{
    /// <summary>
    /// ボタンサイズ
    /// </summary>
    public enum EmButtonSize
    {
        /// <summary>
        /// Scale factors, from 100% to 150%.
        /// </summary>
        X100,
        X125,
        X150,
    }
}
