using System;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For unmanaged DLL
    /// </summary>
    public class UnManagedDll
    {
        /// <summary>
        /// Handle of module
        /// </summary>
        private IntPtr m_ipModuleHandle = IntPtr.Zero;

        /// <summary>
        /// Constructor
        /// </summary>
        public UnManagedDll() { }

        //Deconstructor
        ~UnManagedDll() { }

        /// <summary>
        /// Load of Dll
        /// </summary>
        /// <param name="lpFileName">Name of dll</param>
        /// <returns>Handle of module</returns>
        [DllImport("lib21_UnmanagedDllForMac", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Get to address
        /// </summary>
        /// <param name="hModule">Handle of module</param>
        /// <param name="lpProcName">Method name</param>
        /// <returns>Address</returns>
        [DllImport("lib21_UnmanagedDllForMac", EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        /// <summary>
        /// Release of dll
        /// </summary>
        /// <param name="hModule">Handle of module</param>
        /// <returns></returns>
        [DllImport("lib21_UnmanagedDllForMac", EntryPoint = "FreeLibrary")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Module handle accessor
        /// </summary>
        public IntPtr ipModuleHandle
        {
            // Returns IntPtr.Zero until the file-name constructor has run; that is also what the
            // parameterless constructor leaves in place.
            get { return this.m_ipModuleHandle; }
            private set { this.m_ipModuleHandle = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sDllFileName">Name of File</param>
        public UnManagedDll(string sDllFileName)
        {
            try
            {
                // The handle is stored as returned and not checked here. A zero handle shows up
                // later, when GetProcDelegate finds no entry points.
                this.ipModuleHandle = UnManagedDll.LoadLibrary(sDllFileName);
            }
            catch (SystemException ex)
            {
                // Only SystemException-derived errors pass through this handler. Other exception
                // types propagate without being caught.
                throw ex;
            }
        }

        /// <summary>
        /// Method address acquisition
        /// </summary>
        /// <typeparam name="TargetProc">Delegate type of acquired method</typeparam>
        /// <param name="sMethodName">Method name of acquired</param>
        /// <returns>Acquired method address of</returns>
        public TargetProc GetProcDelegate<TargetProc>(string sMethodName) where TargetProc : class
        {
            // The name must match the exported symbol exactly, with the same case. "initialize"
            // and "Initialize" are treated as different entry points.
            IntPtr ipFunc = UnManagedDll.GetProcAddress(this.ipModuleHandle, sMethodName);

            // The zero check is done at the native pointer width. ToInt32 throws on a 64-bit value
            // that does not fit, so 8-byte pointers are tested with ToInt64.
            if (IntPtr.Size == 4)
            {
                if (ipFunc.ToInt32() == 0) { return null; }
            }
            else if (IntPtr.Size == 8)
            {
                if (ipFunc.ToInt64() == 0) { return null; }
            }
            else
            {
                // Pointer sizes other than 4 or 8 are treated as "entry point not found", so
                // callers receive null.
                return null;
            }

            // The delegate type's signature and calling convention must match the native export.
            // The runtime cannot verify this, so a mismatch corrupts the call instead of throwing.
            return Marshal.GetDelegateForFunctionPointer(ipFunc, typeof(TargetProc)) as TargetProc;
        }

        /// <summary>
        /// Release of dll
        /// </summary>
        public void Dispose()
        {
            // After this call, delegates already obtained from this instance point into memory
            // that may be unloaded. Do not invoke them afterwards.
            UnManagedDll.FreeLibrary(this.ipModuleHandle);
        }
    }
}
