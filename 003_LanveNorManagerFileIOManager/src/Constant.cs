namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3F/X3I画像セクションの定数
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// ヘッダ配置が変わるファイルバージョン(4.0)
        /// </summary>
        public const uint DIRECTORY_V4 = 0x00040000;

        /// <summary>
        /// 画像セクションのデータ形式
        /// </summary>
        public enum EM_IMAGE_TYPE : uint
        {
            // 非圧縮24ビットBGR
            IMAGE_TYPE_BITMAP = 0x03,

            // カメラ内現像JPEG
            IMAGE_TYPE_JPEG = 0x12,

            // サムネイルJPEG（カラー）
            IMAGE_TYPE_THREE_JPEG = 0x19,

            // サムネイルJPEG（モノクロ）
            IMAGE_TYPE_THUMB_THREE_JPEG = 0x1A,
        }
    }
}
