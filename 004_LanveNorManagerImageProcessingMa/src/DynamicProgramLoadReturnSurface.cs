using System;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "ReturnSurface" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "ReturnSurface"
    /// </remarks>
    public class DynamicProgramLoadReturnSurface
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "ReturnSurface";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadReturnSurface() { }

        //Deconstructor
        ~DynamicProgramLoadReturnSurface() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="uipMemoryAddress">Address of Pointer of surface</param>
        /// <param name="ulIndex">Index for used locked surface</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "ReturnSurface" in unmanaged DLL</remarks>
        public static Int32 dllExecuteReturnSurface(UnManagedDll hdlDortanexDll, IntPtr uipMemoryAddress, UInt32 ulIndex)
        {
            // Status from "ReturnSurface", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // The address and index passed back should be the pair that "GetSurface" produced
                // for the same surface.
                ProcDelegateReturnSurface method = hdlDortanexDll.GetProcDelegate<ProcDelegateReturnSurface>(methodName);

                if (method != null)
                {
                    if (IntPtr.Size == 4)
                    {
                        // ulIndex is passed by value here, whereas "GetSurface" delivers it
                        // through a pointer.
                        iReturn = method(uipMemoryAddress, ulIndex).ToInt32();
                    }
                    else
                    {
                        // Truncated to the low 32 bits on 64-bit processes.
                        iReturn = (Int32)method(uipMemoryAddress, ulIndex).ToInt64();
                    }
                }
                else
                {
                    // 4 means "ReturnSurface" is not exported.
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
        /// <param name="uipMemoryAddress">Address of allocated memory</param>
        /// <param name="ulIndex">Index of locked surface</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateReturnSurface(IntPtr uipMemoryAddress, UInt32 ulIndex);

        #endregion
    }
}
