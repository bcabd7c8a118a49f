using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "freeDllMemory" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "freeDllMemory"
    /// </remarks>
    public class DynamicProgramLoadFreeDllMemory
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "freeDllMemory";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadFreeDllMemory() { }

        //Deconstructor
        ~DynamicProgramLoadFreeDllMemory() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="eFreeType">Release type</param>
        /// <param name="usWindowID">Window ID</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "freeDllMemory" in unmanaged DLL</remarks>
        public static Int32 dllExecuteFreeDllMemory(UnManagedDll hdlDortanexDll, E_FREE_DLL eFreeType, UInt16 usWindowID, funcPtrReturnSurface funcReturnSurface)
        {
            // Status from "freeDllMemory", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // The export is resolved before any logging, so the release details are logged
                // only when a call will actually be made.
                ProcDelegateFreeDllMemory method = hdlDortanexDll.GetProcDelegate<ProcDelegateFreeDllMemory>(methodName);

                if (method != null)
                {
                    // Logs both the enum name and its numeric value, so the log can be matched to
                    // the value the library receives. An undefined value appears as its number
                    // twice.
                    LanveNorUtility.LogDebug("Release Kind[" + eFreeType.ToString() + ":" + ((UInt32)eFreeType).ToString() + "]");
                    LanveNorUtility.LogDebug("Release WindowID[" + usWindowID.ToString() + "]");
                    // funcReturnSurface may be called back during the release to hand surfaces
                    // back, so it must be alive for the whole call.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method(eFreeType, usWindowID, funcReturnSurface).ToInt32();
                    }
                    else
                    {
                        // Only the low 32 bits of the 64-bit status are kept.
                        iReturn = (Int32)method(eFreeType, usWindowID, funcReturnSurface).ToInt64();
                    }
                }
                else
                {
                    // 4 means "freeDllMemory" is not exported.
                    iReturn = 4;
                }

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
        /// <param name="eFreeType">Release type</param>
        /// <param name="usWindowID">Wnidow ID</param>
        /// <param name="funcReturnSurface">Processing of surface return</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateFreeDllMemory(E_FREE_DLL eFreeType, UInt16 usWindowID, funcPtrReturnSurface funcReturnSurface);

        #endregion
    }
}
