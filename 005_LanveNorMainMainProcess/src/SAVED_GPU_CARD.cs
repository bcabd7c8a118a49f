using System;
using System.Runtime.InteropServices;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 利用GPU情報: the GPU chosen in the preferences, in the layout the processing library reads
    /// through ClassAdjustmentParameters.stSavedGPUCard. The three strings are unmanaged buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SAVED_GPU_CARD
    {
        public Char cDeviceId;
        public IntPtr pDriverVersion;
        public UInt16 usVRAMSize;
        public Char cPlatformId;
        public IntPtr pPlatformVersion;
        public IntPtr pPlatformVendor;
    }
}
