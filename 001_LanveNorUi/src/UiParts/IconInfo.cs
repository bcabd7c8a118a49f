/*
 * Sequential layout keeps these fields in declared order when the struct is marshalled to native
 * code.
 */
using System;
using System.Runtime.InteropServices;

namespace LanveNor.Ui.UiParts
{
    /// <summary>
    /// J[U\\
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential)]
    public struct IconInfo
    {
        public bool fIcon;
        public int xHotspot;
        public int yHotspot;
        public IntPtr hbmMask;
        public IntPtr hbmColor;
    }
}
