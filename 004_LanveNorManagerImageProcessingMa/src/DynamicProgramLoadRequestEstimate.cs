using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "requestEstimate" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "requestEstimate"
    /// </remarks>
    public class DynamicProgramLoadRequestEstimate
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "requestEstimate";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadRequestEstimate() { }

        //Deconstructor
        ~DynamicProgramLoadRequestEstimate() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcLoupeLockImagePixel">Rectangle area of magnifying glass lock image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="uipUsableTemporaryMemorySize">pointer of available working memory size</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "requestEstimate" in unmanaged DLL</remarks>
        public static Int32 dllExecuteRequestEstimate(UnManagedDll hdlDortanexDll, StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr uipUsableTemporaryMemorySize)
        {
            // Status from "requestEstimate", or 4 when it cannot be resolved.
            Int32 iReturn = 0;
            try
            {
                // The struct parameters are passed by value, so they must match the native layout
                // field for field.
                ProcDelegateRequestEstimate method = hdlDortanexDll.GetProcDelegate<ProcDelegateRequestEstimate>(methodName);

                // No output is written when the export is missing, so the value at
                // uipUsableTemporaryMemorySize is then left as the caller set it.
                if (method != null)
                {
                    if (IntPtr.Size == 4)
                    {
                        // The library writes the memory size through uipUsableTemporaryMemorySize.
                        // The pointer must reference caller-owned memory that is large enough for
                        // the native type.
                        iReturn = method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, uipUsableTemporaryMemorySize).ToInt32();
                    }
                    else
                    {
                        // 64-bit path; the status is truncated to its low 32 bits.
                        iReturn = (Int32)method(stSAPD, rcLoupeLockImagePixel, uiDevelopingDesignation, uipUsableTemporaryMemorySize).ToInt64();
                    }
                }
                else
                {
                    // 4 means "requestEstimate" is not exported.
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
        /// Target method's delegate
        /// </summary>
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcLoupeLockImagePixel">Rectangle area of magnifying glass lock image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="uipUsableTemporaryMemorySize">pointer of available working memory size</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateRequestEstimate(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, UInt32 uiDevelopingDesignation, IntPtr uipUsableTemporaryMemorySize);

        #endregion
    }
}
