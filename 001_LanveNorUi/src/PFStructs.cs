/*
 * Plain structs with public fields that carry geometry and open/save panel settings to native
 * code. The geometry types hold doubles, and DATA_NSOpenSavePanel combines native handles, strings
 * and int options.
 */
using System;

namespace LanveNor.Ui
{
    // For Serieal Data Command in Native
    public struct PFRect
    {
        public double X;
        public double Y;
        public double Width;
        public double Height;
        /// <summary>
        /// Arguments are taken in X, Y, Width, Height order.
        /// </summary>
        public PFRect(double x, double y, double w, double h)
        {
            X = x; Y = y; Width = w;  Height = h;
        }
    }
    public struct PFPoint
    {
        public double X;
        public double Y;
        public PFPoint(double x, double y)
        {
            X = x; Y = y;
        }
    }
    public struct PFSize
    {
        public double Width;
        public double Height;
        public PFSize(double w, double h)
        {
            Width = w; Height = h;
        }
    }

    /// <summary>
    /// The parameterless constructor runs on new, but default(DATA_NSOpenSavePanel) skips it and
    /// still yields the same zero and null values.
    /// </summary>
    public struct DATA_NSOpenSavePanel
    {
        /// <summary>
        /// The three handle fields start as IntPtr.Zero and are not managed by the struct.
        /// </summary>
        public IntPtr hNSMutableStringRetPath;
        public IntPtr hArrayAllowedContentTypes;
        public IntPtr hArrayAllowedFileTypes;
        public string Title;
        public string DirectoryPath;
        /// <summary>
        /// Int options rather than bools, and they all start at 0.
        /// </summary>
        public int CanCreateDirectories;
        public int CanChooseDirectories;
        public int CanChooseFiles;
        public string NameFieldStringValue;
        public int ExtensionHidden;
        public int CanSelectHiddenExtension;
        public DATA_NSOpenSavePanel()
        {
            this.hNSMutableStringRetPath = IntPtr.Zero;
            this.hArrayAllowedContentTypes = IntPtr.Zero;
            this.hArrayAllowedFileTypes = IntPtr.Zero;
            this.Title = null;
            this.DirectoryPath = null;
            this.CanCreateDirectories = 0;
            this.CanChooseDirectories = 0;
            this.CanChooseFiles = 0;
            this.NameFieldStringValue = null;
            this.ExtensionHidden = 0;
            this.CanSelectHiddenExtension = 0;
        }
    }
}
