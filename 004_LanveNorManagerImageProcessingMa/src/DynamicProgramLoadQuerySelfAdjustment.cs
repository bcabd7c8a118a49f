using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "querySelfAdjustment" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "querySelfAdjustment"
    /// </remarks>
    public class DynamicProgramLoadQuerySelfAdjustment
    {
        #region Const variables

        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "querySelfAdjustment";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadQuerySelfAdjustment() { }

        //Deconstructor
        ~DynamicProgramLoadQuerySelfAdjustment() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="stpSAPD">Pointer of adjustment parameter</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="cpInputImage">Pointer of input image</param>
        /// <param name="eType">Self-adjustment kind</param>
        /// <param name="usPositionX">Horizontal coordinate</param>
        /// <param name="usPositionY">Vertical coordinate</param>
        /// <param name="funcGetSurface">Processing of getting surface</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <param name="funcProgressCallback">Processing of progressing callback</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "querySelfAdjustment" in unmanaged DLL</remarks>
        public Int32 dllExecuteQuerySelfAdjustment(UnManagedDll hdlDortanexDll, IntPtr stpSAPD, UInt32 uiDevelopingDesignation, IntPtr cpInputImage, E_SELF_ADJ eType, UInt16 usPositionX, UInt16 usPositionY, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcProgressCallback)
        {
            // Status of the self-adjustment call, or 4 when the export is missing.
            Int32 iReturn = 0;

            try
            {
                // The delegate's parameter order must match the export exactly. eType is marshaled
                // by its underlying integer type.
                ProcDelegateQuerySelfAdjustment method = hdlDortanexDll.GetProcDelegate<ProcDelegateQuerySelfAdjustment>(methodName);

                // The debug start and end lines bracket only the native call, and only when the
                // export exists.
                if (method != null)
                {
                    //----------------------
                    //QuerySelf-Adjust start
                    //----------------------
                    LanveNorUtility.LogDebug("+++QuerySelfAdjust Start!");
                    // stpSAPD is a pointer rather than a by-value struct, unlike the process
                    // calls, so the library can write the adjusted parameters back through it. The
                    // memory must remain valid until the call returns.
                    if (IntPtr.Size == 4)
                    {
                        // usPositionX and usPositionY are 16-bit, so coordinates are limited to 0
                        // through 65535.
                        iReturn = method(stpSAPD, uiDevelopingDesignation, cpInputImage, eType, usPositionX, usPositionY, funcGetSurface, funcReturnSurface, funcProgressCallback).ToInt32();
                    }
                    else
                    {
                        // The surface and progress delegates must stay referenced by the caller
                        // while the library can still call them; this includes any later calls it
                        // makes after returning.
                        iReturn = (Int32)method(stpSAPD, uiDevelopingDesignation, cpInputImage, eType, usPositionX, usPositionY, funcGetSurface, funcReturnSurface, funcProgressCallback).ToInt64();
                    }
                    
                    //-------------------------
                    //QuerySelf-Adjustment   Finish
                    //-------------------------
                    LanveNorUtility.LogDebug("+++QuerySelfAdjust End!");
                }
                else
                {
                    // 4 means "querySelfAdjustment" is not exported.
                    iReturn = 4;
                }
                // If the native call throws, the end log line is never written.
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
        /// <param name="stpSAPD">Pointer of adjustment parameter</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="cpInputImage">Pointer of input image</param>
        /// <param name="eType">Self-adjustment kind</param>
        /// <param name="usPositionX">Horizontal coordinate</param>
        /// <param name="usPositionY">Vertical coordinate</param>
        /// <param name="funcGetSurface">Processing of getting surface</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <param name="funcProgressCallback">Processing of progressing callback</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateQuerySelfAdjustment(IntPtr stpSAPD, UInt32 uiDevelopingDesignation, IntPtr cpInputImage,
                                                                E_SELF_ADJ eType, UInt16 usPositionX, UInt16 usPositionY,
                                                                funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcProgressCallback);

        #endregion
    }
}
