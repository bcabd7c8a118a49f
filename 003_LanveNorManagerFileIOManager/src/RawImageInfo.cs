using System;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// RAW読み込み結果（現像エンジンに渡すデータ）
    /// </summary>
    public class RawImageInfo
    {
        /// <summary>
        /// 展開したRAWデータを書き込むサーフェス（呼び出し側が用意する）
        /// </summary>
        public IntPtr rawImage { get; set; }

        /// <summary>
        /// レンズ情報ファイルの内容
        /// </summary>
        public byte[] lensInfo { get; set; }

        /// <summary>
        /// CAMFセクションの内容
        /// </summary>
        public byte[] camFile { get; set; }

        /// <summary>
        /// RAW画像セクションのデータ形式
        /// </summary>
        public uint typeImageData { get; set; }
    }
}
