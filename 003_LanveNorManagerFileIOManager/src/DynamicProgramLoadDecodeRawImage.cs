using System;
using System.Runtime.InteropServices;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// For calling "decodeRawImage" in the huffman library
    /// </summary>
    /// <remarks>
    /// Expands the compressed data of a RAW image section (its data format word, columns and rows
    /// as in the section header) into the destination surface and reports the bytes written.
    /// </remarks>
    public class DynamicProgramLoadDecodeRawImage
    {
        #region Const variables

        /// <summary>
        /// Method name to call
        /// </summary>
        private const string methodName = "decodeRawImage";

        #endregion

        /// <summary>
        /// To execute
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="cpSource">Compressed data</param>
        /// <param name="iSourceSize">Bytes of compressed data</param>
        /// <param name="cpDestination">Surface for the expanded data</param>
        /// <param name="iWidth">Columns</param>
        /// <param name="iHeight">Rows</param>
        /// <param name="uiFormat">Data format of the section</param>
        /// <param name="iDecodedSize">Bytes written to the surface</param>
        /// <returns>Result of processing (0 success, 4 when the export is missing)</returns>
        public static Int32 dllExecuteDecodeRawImage(UnManagedDll hdlDortanexDll, IntPtr cpSource, int iSourceSize, IntPtr cpDestination, int iWidth, int iHeight, uint uiFormat, ref int iDecodedSize)
        {
            ProcDelegateDecodeRawImage method = hdlDortanexDll.GetProcDelegate<ProcDelegateDecodeRawImage>(methodName);
            if (method == null)
            {
                return 4;
            }
            IntPtr pSize = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                Int32 iReturn = method(cpSource, iSourceSize, cpDestination, iWidth, iHeight, uiFormat, pSize);
                iDecodedSize = Marshal.ReadInt32(pSize);
                return iReturn;
            }
            finally
            {
                Marshal.FreeHGlobal(pSize);
            }
        }

        #region About DLLExecution

        private delegate Int32 ProcDelegateDecodeRawImage(IntPtr cpSource, int iSourceSize, IntPtr cpDestination, int iWidth, int iHeight, uint uiFormat, IntPtr pDecodedSize);

        #endregion
    }
}
