using System;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// サーフェイス取得 コールバック
    /// Handed to the processing library as a function pointer; it takes a surface of the requested
    /// size from the surface manager and writes its address and index through the two pointers.
    /// </summary>
    /// <param name="iRequestMemorySize">取得するメモリサイズ</param>
    /// <param name="uipMemoryAddress">入手したメモリのアドレスの格納先</param>
    /// <param name="ulpIndex">サーフェイス識別のためのインデックスの格納先</param>
    /// <returns>0(正常)or1(パラメータエラー)or254(うまく取得できない)</returns>
    public delegate int funcPtrGetSurface(int iRequestMemorySize, IntPtr uipMemoryAddress, IntPtr ulpIndex);
}
