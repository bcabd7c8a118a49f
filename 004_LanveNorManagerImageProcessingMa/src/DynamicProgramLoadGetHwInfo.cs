using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "GetHwInfo" in unmanaged DLL for Mac
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "GetHwInfo"
    /// </remarks>
    public class DynamicProgramLoadGetHwInfo
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "GetHwInfo";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadGetHwInfo() { }

        //Deconstructor
        ~DynamicProgramLoadGetHwInfo() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param> 
        /// <param name="cpCertificationCharacterString">Authentication string</param>
        /// <param name="stpHwInfo">Pointer of hardware information</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "GetHwInfo" in unmanaged DLL for Mac</remarks>
        public static Int32 dllExecuteGetHwInfo(UnManagedDll hdlDortanexDll, IntPtr cpCertificationCharacterString, IntPtr stpHwInfo)
        {
            // Status from "GetHwInfo", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // Resolved through the same module as the processing calls, so it works only after
                // a successful load.
                ProcDelegateGetHwInfo method = hdlDortanexDll.GetProcDelegate<ProcDelegateGetHwInfo>(methodName);

                // When the export is missing, nothing is written to stpHwInfo.
                if (method != null)
                {
                    if (IntPtr.Size == 4)
                    {
                        // The library fills the structure at stpHwInfo. The caller allocates it at
                        // the native size and reads it back after a zero status.
                        iReturn = method(cpCertificationCharacterString, stpHwInfo).ToInt32();
                    }
                    else
                    {
                        // Only the low 32 bits of the 64-bit status are kept.
                        iReturn = (Int32)method(cpCertificationCharacterString, stpHwInfo).ToInt64();
                    }
                }
                else
                {
                    // 4 means "GetHwInfo" is not exported.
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
        /// <param name="cpCertificationCharacterString">Authentication string</param>
        /// <param name="stpHwInfo">Pointer of hardware information</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateGetHwInfo(IntPtr cpCertificationCharacterString, IntPtr stpHwInfo);

        #endregion
    }
}
