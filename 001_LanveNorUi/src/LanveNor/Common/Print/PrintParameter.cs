using System;
using System.Drawing.Printing;

namespace LanveNor.Common.Print
{
    /// <summary>
    /// o͂惋[o[K
    /// </summary>
    public enum Target
    {
        /// <summary>
        /// Both values are explicit, so code that holds them as integers can rely on 0 and 1
        /// staying the same even if the members are reordered.
        /// </summary>
        PrintReviw = 0,	// vr[
        Printer = 1,	// vC^
    }

    /// <summary>
    /// \ނvgTCYw
    /// </summary>
    public enum InfoPrintSize
    {
        /// <summary>
        /// The sizes that follow are implicitly 0 through 6 in declaration order, so inserting a
        /// member renumbers every size after it.
        /// </summary>
        PrintSize_8x10,		// 8x10
        PrintSize_5x7,		// 5x7
        PrintSize_4x6,		// 4x6
        PrintSize_3x5,		// 3x5
        PrintSize_2x3,		// 2x3
        PrintSize_1_5x1_5,	// 1.5x1.5
        /// <summary>
        /// FitIn is the last counted member, numbered 6; it is a mode and carries no
        /// width-by-height figure like the members before it.
        /// </summary>
        PrintSize_FitIn,	// Fit Sheet Size
        /// <summary>
        /// None is pinned to -1 so that it sits outside the 0 to 6 range; code that uses a size as
        /// an array or list index must check for it first.
        /// </summary>
        PrintSize_None = -1,	// IȂ
    }

    /// <summary>
    /// \ނ|W
    /// </summary>
    public enum InfoPrintingPosition
    {
        /// <summary>
        /// Auto takes 0 and the six fixed positions take 1 to 6, so a position greater than zero
        /// always names a specific corner or edge.
        /// </summary>
        Auto = 0,						// IŔ
        LowerLeft_ImageOutSide,			// 摜OŁCE
        LowerCenter_ImageOutSide,		// 摜OŁC^
        LowerRight_ImageOutSide,		// 摜OŁCE
        LowerLeft_ImageInSide,			// 摜Ło͐ŁCE
        LowerCenter_ImageInSide,		// 摜Ło͐ŁC^
        LowerRight_ImageInSide,			// 摜Ło͐ŁCE
    }

    /// <summary>
    /// w摜σT^Cv
    /// </summary>
    public struct ResolutionDpi
    {
        public float X;		// xX
        public float Y;		// wY
    }

    /// <summary>
    /// vgf[^Ǘ\
    /// </summary>
    public struct PhotoInfo
    {
        public string filename;		// t@C
        public string date;			// B
        public string cameraName;	// JName
        public string shutterSpeed;	// VbX[hS
        public string iris;			// Cj
        public string sensitivity;	// x
        public string exposureRevision;	// I
        public string focalLength;	// œ
    }

    /// <summary>
    /// [^
    /// </summary>
    public enum HeaderFooterPosition
    {
        /// <summary>
        /// The values are explicit, 0 to 5; 0 to 2 are the upper row and 3 to 5 the lower row, so
        /// value / 3 gives the row and value % 3 gives the column.
        /// </summary>
        UpperLeft = 0,      // 㕔
        UpperCenter = 1,    // 㕔
        UpperRight = 2,     // 㕔E
        LowerLeft = 3,      // 
        LowerCenter = 4,    // ^
        LowerRight = 5,     //  E
    }

    /// <summary>
    /// vgf[^Ǘ\
    /// </summary>
    public struct Piece
    {
        /// <summary>
        /// Total is stored on its own and is not computed here, so whoever writes HeightCount or
        /// WidthCount must keep it consistent. For example, 2 by 3 pieces gives 6.
        /// </summary>
        public Int32 HeightCount;           // π
        public Int32 WidthCount;            // π
        public Int32 Total;                 // 
        public Single Height;               // πinch
        public Single Width;                // πinch
        public InfoPrintSize PrintSize;     // v gTCY
        /// <summary>
        /// orgWidth and orgHeight sit alongside Width and Height, which are also in inches, so
        /// callers must not swap one pair for the other.
        /// </summary>
        public Single orgWidth;             // Scan Width inch
        public Single orgHeight;            // Scan Height inch
    }
}
