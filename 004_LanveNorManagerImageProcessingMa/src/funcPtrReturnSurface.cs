using System;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// サーフェイス返却 コールバック
    /// Handed to the processing library as a function pointer; it gives a surface back to the
    /// surface manager by the address and index that funcPtrGetSurface handed out.
    /// </summary>
    /// <param name="uipMemoryAddress">解放するメモリのアドレス</param>
    /// <param name="ulIndex">サーフェイス識別のためのインデックス</param>
    /// <returns>0(正常)or1(パラメータエラー)or254(割り当てられていない)</returns>
    public delegate int funcPtrReturnSurface(IntPtr uipMemoryAddress, uint ulIndex);
}
