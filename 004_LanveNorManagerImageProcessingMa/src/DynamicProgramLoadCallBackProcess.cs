using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "callBackProcess" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "callBackProcess"
    /// </remarks>
    public class DynamicProgramLoadCallBackProcess
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "callBackProcess";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadCallBackProcess() { }

        //Deconstructor
        ~DynamicProgramLoadCallBackProcess() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="funcCallBack">Processing of callback</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "callBackProcess" in unmanaged DLL</remarks>
        public Int32 dllExecuteCallBackProcess(UnManagedDll hdlDortanexDll, funcPtrPercentage funcCallBack)
        {
            // Status of registering or running the callback, or 4 when the export is missing.
            Int32 iReturn = 0;
            try
            {
                // Resolved on each call, like every other wrapper here.
                ProcDelegateCallBackProcess method = hdlDortanexDll.GetProcDelegate<ProcDelegateCallBackProcess>(methodName);

                if (method != null)
                {
                    // funcCallBack is handed to native code as a function pointer. The delegate
                    // instance must outlive every native use of it, not just this call.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method(funcCallBack).ToInt32();
                    }
                    else
                    {
                        // Low 32 bits only on 64-bit processes.
                        iReturn = (Int32)method(funcCallBack).ToInt64();
                    }
                }
                else
                {
                    // Returned when "callBackProcess" is not exported.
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
        /// <param name="funcCallBack">Processing of callback</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateCallBackProcess(funcPtrPercentage funcCallBack);

        #endregion
    }
}
