using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "requestProcess_quickdisplay" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "requestProcess_quickdisplay"
    /// </remarks>
    public class DynamicProgramLoadRequestProcess_quickdisplay
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "requestProcess_quickdisplay";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadRequestProcess_quickdisplay() { }

        //Deconstructor
        ~DynamicProgramLoadRequestProcess_quickdisplay() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcLoupeLockImagePixel">Cliping area for output image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="cpInputImage">Pointer of input image</param>
        /// <param name="funcGetSurface">Processing of getting surface</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <param name="funcCallBack">Processing of callback</param>
        /// <param name="usOutputBufSize">Output buffer size</param>
        /// <param name="cpOutputImage">Pointer of output image</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "requestProcess_quickdisplay" in unmanaged DLL</remarks>
        public static Int32 dllExecuteRequestProcess_quickdisplay(UnManagedDll hdlDortanexDll, StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcCallBack, UInt16 usOutputBufSize, IntPtr cpOutputImage)
        {
            // Status from "requestProcess_quickdisplay", or 4 when it is absent.
            Int32 iReturn = 0;
            try
            {
                // The export is separate from "requestProcess" but is declared with an identical
                // parameter list, so both must be kept in step with their native prototypes
                // independently.
                ProcDelegateRequestProcess_quickdisplay method = hdlDortanexDll.GetProcDelegate<ProcDelegateRequestProcess_quickdisplay>(methodName);

                // The log text is the same as for the full process call, so these lines alone do
                // not show which of the two ran.
                if (method != null)
                {
                    //------------------
                    //RequestProcess Start
                    //------------------
                    LanveNorUtility.LogDebug("+++RequestProcess Start!");
                    // cpOutputImage must reference a buffer that matches usOutputBufSize and stays
                    // valid until the call returns.
                    if (IntPtr.Size == 4)
                    {
                        iReturn = method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurface, funcReturnSurface, funcCallBack, usOutputBufSize, cpOutputImage).ToInt32();
                    }
                    else
                    {
                        // 64-bit path; the status is truncated to its low 32 bits. The callback
                        // delegates must outlive any native use.
                        iReturn = (Int32)method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurface, funcReturnSurface, funcCallBack, usOutputBufSize, cpOutputImage).ToInt64();
                    }
                    
                    //----------------
                    //RequestProcess End
                    //----------------
                    LanveNorUtility.LogDebug("+++RequestProcess End!");
                }
                else
                {
                    // 4 means "requestProcess_quickdisplay" is not exported.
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
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcLoupeLockImagePixel">Cliping area for output image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="cpInputImage">Pointer of input image</param>
        /// <param name="funcGetSurface">Processing of getting surface</param>
        /// <param name="funcReturnSurface">Processing of returning surface</param>
        /// <param name="funcCallBack">Processing of callback</param>
        /// <param name="usOutputBufSize">Output buffer size</param>
        /// <param name="cpOutputImage">Pointer of output image</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateRequestProcess_quickdisplay(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface, funcPtrPercentage funcCallBack, UInt16 usOutputBufSize, IntPtr cpOutputImage);

        #endregion
    }
}
