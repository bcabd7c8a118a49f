using System;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// For calling the JPEG encoders "writeThumbnail" and "writeJPEGImage" in the huffman library
    /// </summary>
    /// <remarks>
    /// The pixels are 24-bit RGB rows of the given stride; the paths are UTF-16 strings. The
    /// library writes a baseline JPEG file to the path and returns 0 on success.
    /// </remarks>
    public class DynamicProgramLoadEncodeJpeg
    {
        #region Const variables

        /// <summary>
        /// Method name of the thumbnail encoder
        /// </summary>
        private const string methodNameThumbnail = "writeThumbnail";

        /// <summary>
        /// Method name of the main image encoder
        /// </summary>
        private const string methodNameImage = "writeJPEGImage";

        #endregion

        /// <summary>
        /// Encodes the thumbnail into the file at cpThumbnailPath
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="cpJpegPath">Path of the main image file (work file)</param>
        /// <param name="iQuality">Quality level, higher is better</param>
        /// <param name="cpPixels">RGB pixels</param>
        /// <param name="iWidth">Width</param>
        /// <param name="iHeight">Height</param>
        /// <param name="iStride">Bytes per row</param>
        /// <param name="cpThumbnailPath">Path of the thumbnail file</param>
        /// <returns>Result of processing (4 when the export is missing)</returns>
        public static Int32 dllExecuteWriteThumnail(UnManagedDll hdlDortanexDll, IntPtr cpJpegPath, int iQuality, IntPtr cpPixels, int iWidth, int iHeight, int iStride, IntPtr cpThumbnailPath)
        {
            ProcDelegateWriteThumbnail method = hdlDortanexDll.GetProcDelegate<ProcDelegateWriteThumbnail>(methodNameThumbnail);
            if (method == null)
            {
                return 4;
            }
            return method(cpJpegPath, iQuality, cpPixels, iWidth, iHeight, iStride, cpThumbnailPath);
        }

        /// <summary>
        /// Encodes the main image into the file at cpJpegPath
        /// </summary>
        /// <param name="hdlDortanexDll">Handle of DLL</param>
        /// <param name="cpJpegPath">Path of the output file</param>
        /// <param name="iQuality">Quality level, higher is better; negative for the library default</param>
        /// <param name="cpPixels">RGB pixels</param>
        /// <param name="iWidth">Width</param>
        /// <param name="iHeight">Height</param>
        /// <param name="iStride">Bytes per row</param>
        /// <returns>Result of processing (4 when the export is missing)</returns>
        public static Int32 dllExecuteWriteJPEGImage(UnManagedDll hdlDortanexDll, IntPtr cpJpegPath, int iQuality, IntPtr cpPixels, int iWidth, int iHeight, int iStride)
        {
            ProcDelegateWriteJPEGImage method = hdlDortanexDll.GetProcDelegate<ProcDelegateWriteJPEGImage>(methodNameImage);
            if (method == null)
            {
                return 4;
            }
            return method(cpJpegPath, iQuality, cpPixels, iWidth, iHeight, iStride);
        }

        #region About DLLExecution

        private delegate Int32 ProcDelegateWriteThumbnail(IntPtr cpJpegPath, int iQuality, IntPtr cpPixels, int iWidth, int iHeight, int iStride, IntPtr cpThumbnailPath);

        private delegate Int32 ProcDelegateWriteJPEGImage(IntPtr cpJpegPath, int iQuality, IntPtr cpPixels, int iWidth, int iHeight, int iStride);

        #endregion
    }
}
