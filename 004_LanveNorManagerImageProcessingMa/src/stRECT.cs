using System;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 矩形情報 (left, top, right, bottom)
    /// The engine's marshalled form: passed by value to requestProcess, requestProcess_quickdisplay,
    /// requestCompose, requestEstimate and queryAllocationSize, and filled through a pointer by
    /// queryAllocationSize. Layout: four Int32, 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct stRECT
    {
        /// <summary>左</summary>
        public Int32 left;
        /// <summary>上</summary>
        public Int32 top;
        /// <summary>右</summary>
        public Int32 right;
        /// <summary>下</summary>
        public Int32 bottom;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iLeft">左</param>
        /// <param name="iTop">上</param>
        /// <param name="iRight">右</param>
        /// <param name="iBottom">下</param>
        public stRECT(Int32 iLeft, Int32 iTop, Int32 iRight, Int32 iBottom)
        {
            left = iLeft;
            top = iTop;
            right = iRight;
            bottom = iBottom;
        }
    }
}
