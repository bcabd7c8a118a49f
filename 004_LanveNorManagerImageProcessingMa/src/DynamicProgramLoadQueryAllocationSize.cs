using System;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "queryAllocationSize" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "queryAllocationSize"
    /// </remarks>
    public class DynamicProgramLoadQueryAllocationSize
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "queryAllocationSize";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadQueryAllocationSize() { }

        //Deconstructor
        ~DynamicProgramLoadQueryAllocationSize() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcInputImagePixel">Rectangle area of input curculation image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="rcpOutputImagePixel">Pointer of rectangle area of output image in pixels</param>
        /// <param name="uspBytePerPixel">Pointer of bits size setting</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "queryAllocationSize" in unmanaged DLL</remarks>
        public Int32 dllExecuteQueryAllocationSize(UnManagedDll hdlDortanexDll, StructAdjustmentParameters stSAPD, stRECT rcInputImagePixel, UInt32 uiDevelopingDesignation, IntPtr rcpOutputImagePixel, IntPtr uspBytePerPixel)
        {
            // Zero stays the result only if the native call itself returns zero.
            Int32 iReturn = 0;
            try
            {
                // The delegate's parameter list must mirror the native prototype, including the
                // by-value struct layouts of StructAdjustmentParameters and stRECT.
                ProcDelegateQueryAllocationSize method = hdlDortanexDll.GetProcDelegate<ProcDelegateQueryAllocationSize>(methodName);

                if (method != null)
                {
                    // The pointer width decides which conversion can hold the native return
                    // without throwing.
                    if (IntPtr.Size == 4)
                    {
                        // rcpOutputImagePixel and uspBytePerPixel are written by the library, so
                        // both must point to memory that the caller owns and keeps alive during
                        // the call.
                        iReturn = method(stSAPD, rcInputImagePixel, uiDevelopingDesignation, rcpOutputImagePixel, uspBytePerPixel).ToInt32();
                    }
                    else
                    {
                        // Truncates to the low 32 bits. A 64-bit return of 0x0000000200000003
                        // yields 3.
                        iReturn = (Int32)method(stSAPD, rcInputImagePixel, uiDevelopingDesignation, rcpOutputImagePixel, uspBytePerPixel).ToInt64();
                    }
                }
                else
                {
                    // Returned when "queryAllocationSize" is not exported by the loaded library.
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
        /// <param name="stSAPD">Adjustment parameter</param>
        /// <param name="rcInputImagePixel">Rectangle area of input curculation image in pixels</param>
        /// <param name="uiDevelopingDesignation">Development designation</param>
        /// <param name="rcpOutputImagePixel">Pointer of rectangle area of output image in pixels</param>
        /// <param name="uspBytePerPixel">Pointer of bits size setting</param>
        /// <returns>Result of processing</returns>
        private delegate IntPtr ProcDelegateQueryAllocationSize(StructAdjustmentParameters stSAPD, stRECT rcInputImagePixel, UInt32 uiDevelopingDesignation, IntPtr rcpOutputImagePixel, IntPtr uspBytePerPixel);

        #endregion
    }
}
