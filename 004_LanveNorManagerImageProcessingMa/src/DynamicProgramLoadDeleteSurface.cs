using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "DeleteAddSurface" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "DeleteAddSurface"
    /// </remarks>
    public class DynamicProgramLoadDeleteSurface
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "DeleteAddSurface";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadDeleteSurface() { }

        //Deconstructor
        ~DynamicProgramLoadDeleteSurface() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "DeleteAddSurface" in unmanaged DLL</remarks>
        public static Int32 dllExecuteDeleteSurface(UnManagedDll hdlDortanexDll)
        {
            // Status from "DeleteAddSurface", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // The export name "DeleteAddSurface" differs from this class name; the string must
                // match the library's export exactly.
                ProcDelegateDeleteSurface method = hdlDortanexDll.GetProcDelegate<ProcDelegateDeleteSurface>(methodName);

                if (method != null)
                {
                    // Takes no arguments, so the library decides which added surfaces to remove.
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
                    // 4 means "DeleteAddSurface" is not exported.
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
        /// <returns>Result of deletion of added surface</returns>
        private delegate IntPtr ProcDelegateDeleteSurface();

        #endregion
    }
}
