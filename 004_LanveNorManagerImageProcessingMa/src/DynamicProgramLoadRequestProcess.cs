using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "requestProcess" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "requestProcess"
    /// </remarks>
    public class DynamicProgramLoadRequestProcess
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "requestProcess";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadRequestProcess() { }

        //Deconstructor
        ~DynamicProgramLoadRequestProcess() { }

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
        /// <param name="usOutputBufSize">Output buffer size</param>
        /// <param name="cpOutputImage">Pointer of output image</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "requestProcess" in unmanaged DLL</remarks>
        public static Int32 dllExecuteRequestProcess(UnManagedDll hdlDortanexDll, StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcCallBack, UInt16 usOutputBufSize, IntPtr cpOutputImage)
        {
            // Status of the call, or 4 when the export is absent.
            Int32 iReturn = 0;
            try
            {
                // The entry point is resolved on every request, so this static method keeps no
                // state between calls.
                ProcDelegateRequestProcess method = hdlDortanexDll.GetProcDelegate<ProcDelegateRequestProcess>(methodName);

                // The start and end debug lines are written only when the export exists, so a
                // missing export leaves no bracket in the log.
                if (method != null)
                {
                    //------------------
                    //RequestProcess Start
                    //------------------
                    LanveNorUtility.LogDebug("+++RequestProcess Start!");

                    if (IntPtr.Size == 4)
                    {
                        // The three callback delegates are marshaled as function pointers. The
                        // caller must keep those delegate objects reachable for as long as the
                        // library may call them, or the garbage collector can free their thunks.
                        iReturn = method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurface, funcReturnSurface, funcCallBack, usOutputBufSize, cpOutputImage).ToInt32();
                    }
                    else
                    {
                        // Same call at 64-bit width; only the low 32 bits of the status are kept.
                        iReturn = (Int32)method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurface, funcReturnSurface, funcCallBack, usOutputBufSize, cpOutputImage).ToInt64();
                    }

                    //----------------
                    //RequestProcess End
                    //----------------
                    LanveNorUtility.LogDebug("+++RequestProcess End!");
                }
                else
                {
                    // 4 signals that "requestProcess" could not be resolved.
                    iReturn = 4;
                }

                // An exception thrown by the native call skips the end log line, so an unmatched
                // start line marks a failed call.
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
        /// <param name="stSAPD">Settable adjustment parameter</param>
        /// <param name="rcLoupeLockImagePixel">Vertical adjacent Input image</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="cpInputImage">Pointer of Origial image</param>
        /// <param name="funcGetSurface">Processing of getting surface</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <param name="funcCallBack">Processing of callback</param>
        /// <param name="usOutputBufSize">Output buffer size</param>
        /// <param name="cpOutputImage">Pointer of output image</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateRequestProcess(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcCallBack, UInt16 usOutputBufSize, IntPtr cpOutputImage);

        #endregion
    }
}
