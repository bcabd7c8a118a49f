using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "EndSurface" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "EndSurface"
    /// </remarks>
    public class DynamicProgramLoadEndSurface
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "EndSurface";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadEndSurface() { }

        //Deconstructor
        ~DynamicProgramLoadEndSurface() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "EndSurface" in unmanaged DLL</remarks>
        public static Int32 dllExecuteEndSurface(UnManagedDll hdlDortanexDll)
        {
            // Status from "EndSurface", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // Resolved through the loaded module, so it must run before the module is
                // released.
                ProcDelegateEndSurface method = hdlDortanexDll.GetProcDelegate<ProcDelegateEndSurface>(methodName);

                if (method != null)
                {
                    // Takes no arguments; the library tracks on its own side which surfaces to
                    // end.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method().ToInt32();
                    }
                    else
                    {
                        // Truncated to the low 32 bits on 64-bit processes.
                        iReturn = (Int32)method().ToInt64();
                    }
                }
                else
                {
                    // 4 means "EndSurface" is not exported.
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
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateEndSurface();

        #endregion
    }
}
