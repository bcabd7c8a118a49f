using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "requestCompose" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "requestCompose"
    /// </remarks>
    public class DynamicProgramLoadRequestCompose
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "requestCompose";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadRequestCompose() { }

        //Deconstructor
        ~DynamicProgramLoadRequestCompose() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcLoupeLockImagePixel">Rectangle area of magnifying glass lock image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="cpInputImage">Pointer of input image</param>
        /// <param name="funcGetSurface">Processing of getting surface</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <param name="funcCallBack">Processing of callback</param>
        /// <param name="usTotalImage">Total number of background images</param>
        /// <param name="usCurrentImageNumber">Number of background images</param>
        /// <param name="fShortestShutterSpped">Data of exposure time (Synthesis mode value for Under-development image)</param>
        /// <returns>Pointer of processing result</returns>
        /// <remarks>Executing of "requestCompose" in unmanaged DLL</remarks>
        public static Int32 dllExecuteRequestCompose(UnManagedDll hdlDortanexDll, StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcCallBack, UInt16 usTotalImage, UInt16 usCurrentImageNumber, float fShortestShutterSpped)
        {
            // Status from "requestCompose", or 4 when the export is absent.
            Int32 iReturn = 0;
            try
            {
                // The delegate signature includes the trailing float. A mismatch in parameter
                // count or type shifts every argument, and the runtime cannot detect it.
                ProcDelegateRequestCompose method = hdlDortanexDll.GetProcDelegate<ProcDelegateRequestCompose>(methodName);

                // The debug start and end lines bracket the native compose call and are written
                // only when the export exists.
                if (method != null)
                {
                    //------------------
                    //RequestCompose Start
                    //------------------
                    LanveNorUtility.LogDebug("+++RequestCompose Start!");

                    // usTotalImage and usCurrentImageNumber are 16-bit unsigned, so counts range
                    // from 0 to 65535. Any relation between them is enforced by the library, not
                    // here.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurface, funcReturnSurface, funcCallBack, usTotalImage, usCurrentImageNumber, fShortestShutterSpped).ToInt32();
                    }
                    else
                    {
                        // The callbacks must stay referenced by the caller until the library no
                        // longer calls them. Only the low 32 bits of the status are kept.
                        iReturn = (Int32)method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurface, funcReturnSurface, funcCallBack, usTotalImage, usCurrentImageNumber, fShortestShutterSpped).ToInt64();
                    }

                    //----------------
                    //RequestCompose End
                    //----------------
                    LanveNorUtility.LogDebug("+++RequestCompose End!");
                }
                else
                {
                    // 4 means "requestCompose" is not exported.
                    iReturn = 4;
                }

                // A native exception skips the end log line.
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
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcLoupeLockImagePixel">Rectangle area of magnifying glass lock image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="cpInputImage">Pointer of input image</param>
        /// <param name="funcGetSurface">Processing of getting surface</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <param name="funcCallBack">Processing of callback</param>
        /// <param name="usTotalImage">Total number of background images</param>
        /// <param name="usCurrentImageNumber">Number of background images</param>
        /// <param name="fShortestShutterSpped">Data of exposure time (Synthesis mode value for Under-development image)</param>
        /// <returns>Pointer of processing result</returns>
        private delegate IntPtr ProcDelegateRequestCompose(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcCallBack, UInt16 usTotalImage, UInt16 usCurrentImageNumber, float fShortestShutterSpped);

        #endregion
    }
}
