namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// 画像スケーリング倍率
    /// </summary>
    public enum EmImageScalingRate
    {
        /// <summary>
        /// 等倍（1/1）
        /// </summary>
        NORMAL = 0,

        /// <summary>
        /// 2倍（2/1）
        /// </summary>
        DOUBLE,

        /// <summary>
        /// 1/2倍
        /// </summary>
        HALF,

        /// <summary>
        /// 既にある39MPの縮小画像サイズ（約16MP）に使用
        /// </summary>
        MP39,
    }
}
