using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "initialize" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "initialize"
    /// </remarks>
    public class DynamicProgramLoadInitialize
    {
        #region Const variables

        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "initialize";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadInitialize() { }

        //Deconstructor
        ~DynamicProgramLoadInitialize() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="cpCertificationCharacterString">Authentication character string</param>
        /// <param name="stpDllCD">Information of environment</param>
        /// <param name="cpTemporaryPath">Temporal path</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "initialize" in unmanaged DLL</remarks>
        public Int32 dllExecuteInitialize(UnManagedDll hdlDortanexDll, IntPtr cpCertificationCharacterString, IntPtr stpDllCD, IntPtr cpTemporaryPath)
        {
            // Status code returned to the caller. Zero is the value the library reports on
            // success, and 4 is used below when the export is missing.
            Int32 iReturn = 0;
            try
            {
                // The entry point is looked up again on every call. Nothing is cached, so a
                // missing export is reported each time.
                ProcDelegateInitialize method = hdlDortanexDll.GetProcDelegate<ProcDelegateInitialize>(methodName);

                if (method != null)
                {
                    if (IntPtr.Size == 4)
                    {
                        // The native status arrives as a pointer-sized value. On 32-bit it fits in
                        // Int32 directly.
                        iReturn = method(cpCertificationCharacterString, stpDllCD, cpTemporaryPath).ToInt32();
                    }
                    else
                    {
                        // On 64-bit only the low 32 bits are kept. For example, 0x0000000100000005
                        // becomes 5, so statuses must fit in Int32.
                        iReturn = (Int32)method(cpCertificationCharacterString, stpDllCD, cpTemporaryPath).ToInt64();
                    }
                }
                else
                {
                    // 4 is the status that every wrapper in this set returns when the export
                    // cannot be resolved.
                    iReturn = 4;
                }

                // The native status is passed back unchanged; this wrapper does not interpret it.
                return iReturn;
            }
            catch(SystemException ex)
            {
                throw ex;
            }
        }

        #region About DLLExecution

        /// <summary>
        /// Target methods delegate
        /// </summary>
        /// <param name="cpCertificationCharacterString">Authentication character string</param>
        /// <param name="stpDllCD">Information of environment</param>
        /// <param name="cpTemporaryPath">Temporal path</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateInitialize(IntPtr cpCertificationCharacterString, IntPtr stpDllCD, IntPtr cpTemporaryPath);

        #endregion
    }
}
