using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "GetSurface" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "GetSurface"
    /// </remarks>
    public class DynamicProgramLoadGetSurface
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "GetSurface";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadGetSurface() { }

        //Deconstructor
        ~DynamicProgramLoadGetSurface() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="iRequestMemorySize">Requested memory size</param>
        /// <param name="uipMemoryAddress">Address of Pointer of surface</param>
        /// <param name="ulpIndex">Surface ID</param>
        /// <returns>Address</returns>
        /// <remarks>Executing of "GetSurface" in unmanaged DLL</remarks>
        public static Int32 dllExecuteGetSurface(UnManagedDll hdlDortanexDll, Int32 iRequestMemorySize, IntPtr uipMemoryAddress, IntPtr ulpIndex)
        {
            // Status from "GetSurface", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // The doc comment describes an address as the result, but the value returned here
                // is the library's status narrowed to Int32. The memory address comes back through
                // uipMemoryAddress.
                ProcDelegateGetSurface method = hdlDortanexDll.GetProcDelegate<ProcDelegateGetSurface>(methodName);

                if (method != null)
                {
                    // Both uipMemoryAddress and ulpIndex are written by the library, so each must
                    // reference caller memory of the native size.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method(iRequestMemorySize, uipMemoryAddress, ulpIndex).ToInt32();
                    }
                    else
                    {
                        // 64-bit path; the status keeps only its low 32 bits.
                        iReturn = (Int32)method(iRequestMemorySize, uipMemoryAddress, ulpIndex).ToInt64();
                    }
                }
                else
                {
                    // 4 means "GetSurface" is not exported, and the output pointers are left
                    // untouched.
                    iReturn = 4;
                }

                return iReturn;
            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }

        #region About DLLExecution
        /// <summary>
        /// Target method's delegate
        /// </summary>
        /// <param name="iRequestMemorySize">Requested memory size</param>
        /// <param name="uipMemoryAddress">Address of Pointer of surface</param>
        /// <param name="ulIndex">Index for used locked surface</param>
        /// <returns>Address</returns>
        private delegate IntPtr ProcDelegateGetSurface(Int32 iRequestMemorySize, IntPtr uipMemoryAddress, IntPtr ulIndex);

        #endregion
    }
}
