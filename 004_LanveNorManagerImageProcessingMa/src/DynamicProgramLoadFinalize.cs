using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "finalize" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "finalize"
    /// </remarks>
    public class DynamicProgramLoadFinalize
    {
        #region Const variables

        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "finalize";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadFinalize() { }

        //Deconstructor
        ~DynamicProgramLoadFinalize() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "finalize" in unmanaged DLL</remarks>
        public Int32 dllExecuteFinalize(UnManagedDll hdlDortanexDll)
        {
            // Set from the library's status, or to 4 when "finalize" is not exported.
            Int32 iReturn = 0;

            try
            {
                // Shutdown is resolved through the same loaded module. It must run before the
                // module handle is released, because the entry points vanish once the module is
                // freed.
                ProcDelegateFinalize method = hdlDortanexDll.GetProcDelegate<ProcDelegateFinalize>(methodName);

                if (method != null)
                {
                    // The native status is pointer-sized, so it is narrowed according to the
                    // process bitness.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method().ToInt32();
                    }
                    else
                    {
                        // On 64-bit only the low 32 bits survive; for example, 0x0000000100000000
                        // becomes 0.
                        iReturn = (Int32)method().ToInt64();
                    }
                }
                else
                {
                    // Returned when "finalize" is not exported.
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
        private delegate IntPtr ProcDelegateFinalize();

        #endregion
    }
}
