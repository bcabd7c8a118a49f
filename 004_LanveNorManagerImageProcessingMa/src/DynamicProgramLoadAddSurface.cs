using System;
using System.Runtime.InteropServices;
using LanveNor.Common;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// For calling "AddSurface" in unmanaged DLL
    /// </summary>
    /// <remarks>
    /// Reading DLL and calling "AddSurface"
    /// </remarks>
    public class DynamicProgramLoadAddSurface
    {
        #region Const variables
        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "AddSurface";

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// Creates class
        /// </remarks>
        public DynamicProgramLoadAddSurface() { }

        //Deconstructor
        ~DynamicProgramLoadAddSurface() { }

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="ulIndex">Index of allocated Memory</param>
        /// <returns>Result of processing</returns>
        /// <remarks>Executing of "AddSurface" in unmanaged DLL</remarks>
        public static Int32 dllExecuteAddSurface(UnManagedDll hdlDortanexDll, UInt32 ulIndex)
        {
            // Status from "AddSurface", or 4 when it is absent.
            Int32 iReturn = 0;
            IntPtr pIndex = IntPtr.Zero;

            try
            {
                // The library takes the index by pointer, so four bytes of unmanaged memory are
                // allocated to hold it.
                pIndex = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));
                // The index is written before the call so the library sees the caller's value. The
                // final argument is false because the block is freshly allocated and holds nothing
                // to release.
                Marshal.StructureToPtr(ulIndex, pIndex, false);

                // The export is resolved after the buffer is set up, so the allocation also
                // happens when the export turns out to be missing.
                ProcDelegateAddSurface method = hdlDortanexDll.GetProcDelegate<ProcDelegateAddSurface>(methodName);

                if (method != null)
                {
                    if (IntPtr.Size == 4)
                    {
                        // The library may overwrite the index in place through pIndex.
                        iReturn = method(pIndex).ToInt32();
                    }
                    else
                    {
                        // Truncated to the low 32 bits on 64-bit processes.
                        iReturn = (Int32)method(pIndex).ToInt64();
                    }
                }
                else
                {
                    // 4 means "AddSurface" is not exported.
                    iReturn = 4;
                }

                // The index is read back only on a zero status, because it is meaningful only when
                // the add succeeded.
                if (iReturn == 0)
                {
                    // Reads the value the library left behind. This may differ from the ulIndex
                    // that was passed in.
                    UInt32 uiIndex = (UInt32)Marshal.PtrToStructure(pIndex, typeof(UInt32));
                    LanveNorUtility.Log("addSurface succeeded. return index:" + uiIndex.ToString(), false);
                }

                return iReturn;
            }
            catch (SystemException ex)
            {
                throw ex;
            }
            finally
            {
                if (pIndex != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(pIndex);
                }
            }
        }

        #region About DLLExecution
        /// <summary>
        /// Target method's delegate
        /// </summary>
        /// <param name="pIndex">Index number for locked added surface</param>
        /// <returns>Result of addition of added surface</returns>
        private delegate IntPtr ProcDelegateAddSurface(IntPtr pIndex);

        #endregion
    }
}
