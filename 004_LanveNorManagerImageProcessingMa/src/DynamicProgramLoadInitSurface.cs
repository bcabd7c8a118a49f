using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "InitSurface" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "InitSurface"
    /// </remarks>
    public class DynamicProgramLoadInitSurface
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "InitSurface";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadInitSurface() { }

        //Deconstructor
        ~DynamicProgramLoadInitSurface() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param> 
        /// <param name="stpSurface">Pointer of surface</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "InitSurface" in unmanaged DLL</remarks>
        public static Int32 dllExecuteInitSurface(UnManagedDll hdlDortanexDll, IntPtr stpSurface)
        {
            // Status from "InitSurface", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // The export name is case-sensitive: "InitSurface" is capitalized, unlike
                // "initialize".
                ProcDelegateInitSurface method = hdlDortanexDll.GetProcDelegate<ProcDelegateInitSurface>(methodName);

                if (method != null)
                {
                    // stpSurface must point to caller-owned memory laid out as the library
                    // expects, and it must stay valid for the call.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method(stpSurface).ToInt32();
                    }
                    else
                    {
                        // Truncated to the low 32 bits on 64-bit processes.
                        iReturn = (Int32)method(stpSurface).ToInt64();
                    }
                }
                else
                {
                    // 4 means "InitSurface" is not exported.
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
        /// <param name="stpSurface">Pointer of surface</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateInitSurface(IntPtr stpSurface);

        #endregion
    }
}
