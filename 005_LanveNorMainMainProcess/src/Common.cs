/*
 * Declares shared main-process types: status codes, a sequentially laid out frame record mixing
 * native pointers with rectangle, file-info and adjustment data, and callbacks for edit completion
 * and progress.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using FileIOManager = LanveNor.Manager.FileIOManager;

namespace LanveNor.Main.MainProcess
{
    public enum EmMainReturn : int
    {
        /// <summary>
        /// Success is zero and the failure codes are negative.
        /// </summary>
        OK = 0,
        OTHER_ERROR = -1,
        NOSUPPORT = -2,
    }

    /// <summary>
    /// Sequential layout with 4-byte packing fixes field order and alignment, so reordering or
    /// adding fields changes the layout seen in native memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct StructComposeFrame
    {
        public IntPtr cpLensInfo;
        public IntPtr cpCamFile;
        public IntPtr cpOutputImage;
        public IntPtr cpInputImage;
        public ImageProcessingManager.stRECT rcInputImagePixel;
        public UInt32 uiImageDataType;
        public FileIOManager.ImageFileInfo imageFileInfo;
        public ImageProcessingManager.ClassAdjustmentParameters clsAdjustmentParameters;
    };

    /// <summary>
    /// Called when the editing ends(Pointer version)
    /// </summary>
    public delegate void funcImageEditEndPtr(IntPtr cpInputImage, IntPtr cpLensInfo, Bitmap bmOutputImage, ImageProcessingManager.stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus, FuncImagePram param);

    /// <summary>
    /// Progress display writing function to set from the outside
    /// </summary>
    public delegate int funcProgressBarPtr(int iPercentage);
}
