using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// The Windows shell calls of the folder tree (ShellItem) and of the file deletion to the
    /// recycle bin: shell32 functions, the IShellFolder and IEnumIDList interfaces and their
    /// flags. Under Mono, shell32 is reached through the dllmap of the exe's .config.
    /// </summary>
    public class ShellAPI
    {
        /// <summary>
        /// Same GUID as on IShellFolder; kept as a writable field because BindToObject takes riid
        /// by ref, and a readonly field cannot be passed that way.
        /// </summary>
        public static Guid IID_IShellFolder = new Guid("000214E6-0000-0000-C000-000000000046");

        /// <summary>
        /// Character size of szDisplayName, and the least capacity of the StringBuilder passed to
        /// SHGetPathFromIDList.
        /// </summary>
        public const int MAX_PATH = 260;

        /// <summary>Special folders (SHGetSpecialFolderLocation).</summary>
        public enum CSIDL
        {
            CSIDL_DESKTOP = 0x0000,
            CSIDL_CONTROLS = 0x0003,
            CSIDL_BITBUCKET = 0x000a,
            CSIDL_NETHOOD = 0x0013,
            CSIDL_NETWORK = 0x0012,
        }

        /// <summary>What SHGetFileInfo returns.</summary>
        [Flags]
        public enum SHGFI : uint
        {
            SHGFI_DISPLAYNAME = 0x000000200,
            SHGFI_SYSICONINDEX = 0x000004000,
            SHGFI_SMALLICON = 0x000000001,
            SHGFI_PIDL = 0x000000008,
        }

        /// <summary>Attributes asked of IShellFolder.GetAttributesOf.</summary>
        [Flags]
        public enum SFGAOF : uint
        {
            SFGAO_FOLDER = 0x20000000,
            /// <summary>
            /// 0x80000000 is above int.MaxValue, hence the uint base type.
            /// </summary>
            SFGAO_HASSUBFOLDER = 0x80000000,
        }

        /// <summary>What IShellFolder.EnumObjects lists.</summary>
        [Flags]
        public enum SHCONTF : uint
        {
            SHCONTF_FOLDERS = 0x0020,
        }

        /// <summary>Name form of IShellFolder.GetDisplayNameOf.</summary>
        [Flags]
        public enum SHGNO : uint
        {
            /// <summary>
            /// Zero in a Flags enum, meaning no other flag is set.
            /// </summary>
            SHGDN_NORMAL = 0x0000,
        }

        /// <summary>Operation of SHFileOperation.</summary>
        public enum FOFunc : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
        }

        /// <summary>Options of SHFileOperation.</summary>
        [Flags]
        public enum FOFlags : ushort
        {
            /// <summary>
            /// FILEOP_FLAGS is a 16-bit WORD, hence the ushort base; a wider type would shift every
            /// later field of SHFILEOPSTRUCT.
            /// </summary>
            FOF_NOCONFIRMATION = 0x0010,
            FOF_ALLOWUNDO = 0x0040,
            FOF_NOCONFIRMMKDIR = 0x0200,
        }

        /// <summary>
        /// CharSet stays Auto to match SHGetFileInfo, so both sides agree on the string width;
        /// cbFileInfo is the marshalled size of this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public FOFunc wFunc;
            /// <summary>
            /// The shell reads pFrom as a list ended by two NULs, so a single path needs an extra
            /// '\0' appended.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pFrom;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pTo;
            public FOFlags fFlags;
            /// <summary>
            /// A Win32 BOOL takes four bytes, not the one byte of a plain bool.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll")]
        public static extern int SHGetDesktopFolder(out IShellFolder ppshf);

        /// <summary>
        /// The shell allocates ppidl, and the caller frees it with CoTaskMemFree.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, CSIDL nFolder, ref IntPtr ppidl);

        /// <summary>
        /// With SHGFI_SYSICONINDEX the result is the system image list handle and iIcon the index
        /// into it; zero means failure.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(IntPtr pIDL, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        /// <summary>
        /// Returns false for items with no file-system path, such as the network or recycle bin
        /// folders.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

        /// <summary>
        /// The combined PIDL is newly allocated, and the caller frees it.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ILCombine(IntPtr pidl1, IntPtr pidl2);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        /// <summary>
        /// Methods must stay in vtable order; reordering or removing one calls the wrong slot. With
        /// PreserveSig the HRESULT is returned, 0 on success, instead of thrown.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("000214E6-0000-0000-C000-000000000046")]
        public interface IShellFolder
        {
            [PreserveSig]
            uint ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, out uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);

            [PreserveSig]
            uint EnumObjects(IntPtr hwnd, SHCONTF grfFlags, out IEnumIDList ppenumIDList);

            [PreserveSig]
            uint BindToObject(IntPtr pidl, IntPtr pbc, ref Guid riid, out IShellFolder ppv);

            [PreserveSig]
            uint BindToStorage(IntPtr pidl, IntPtr pbc, ref Guid riid, out IntPtr ppv);

            [PreserveSig]
            int CompareIDs(int lParam, IntPtr pidl1, IntPtr pidl2);

            [PreserveSig]
            uint CreateViewObject(IntPtr hwndOwner, ref Guid riid, out IntPtr ppv);

            [PreserveSig]
            uint GetAttributesOf(uint cidl, out IntPtr apidl, out SFGAOF rgfInOut);

            [PreserveSig]
            uint GetUIObjectOf(IntPtr hwndOwner, uint cidl, IntPtr apidl, ref Guid riid, IntPtr rgfReserved, out IntPtr ppv);

            [PreserveSig]
            uint GetDisplayNameOf(IntPtr pidl, SHGNO uFlags, IntPtr lpName);

            [PreserveSig]
            uint SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName, SHGNO uFlags, out IntPtr ppidlOut);
        }

        /// <summary>
        /// The same vtable order rule as for IShellFolder applies.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("000214F2-0000-0000-C000-000000000046")]
        public interface IEnumIDList
        {
            /// <summary>
            /// With celt 1, the end of the list gives S_FALSE (1) and pceltFetched 0; each returned
            /// PIDL belongs to the caller.
            /// </summary>
            [PreserveSig]
            uint Next(uint celt, out IntPtr rgelt, out int pceltFetched);

            [PreserveSig]
            uint Skip(uint celt);

            [PreserveSig]
            uint Reset();

            [PreserveSig]
            uint Clone(out IEnumIDList ppenum);
        }
    }
}
