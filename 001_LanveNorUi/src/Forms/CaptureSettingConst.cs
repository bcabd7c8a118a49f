namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 撮影設定の文字列（X3F プロパティ RESOLUTION の値）。
    /// </summary>
    public static class CaptureSettingConst
    {
        /// <summary>
        /// Values must match the RESOLUTION property text exactly, case included.
        /// </summary>
        public const string COMPRESSION_STRING_HI = "HI";
        public const string COMPRESSION_STRING_SHI = "SHI";
        public const string COMPRESSION_STRING_THI2 = "THI2";
    }
}
