using System;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// ハードウェア情報
    /// The engine's marshalled form: filled through a pointer by the surface manager's GetHwInfo.
    /// Layout: UInt32 osArchitect (offset 0), 4 bytes padding, UInt64 memSixeMax (offset 8); 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StructHwInfo
    {
        /// <summary>OSのアーキテクチャ (32 / 64)</summary>
        public UInt32 osArchitect;
        /// <summary>使用可能な最大メモリサイズ</summary>
        public UInt64 memSixeMax;
    }
}
