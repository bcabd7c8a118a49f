using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace LanveNor.Common
{
    /// <summary>
    /// Writes a dump of the process for a crash report, through MiniDumpWriteDump of the Windows
    /// debug help library (dbghelp.dll; under Mono a dllmap can point it to a stand-in).
    /// </summary>
    public static class MiniDump
    {
        /// <summary>What the dump holds (MINIDUMP_TYPE).</summary>
        [Flags]
        public enum Option : uint
        {
            Normal = 0x00000000,
        }

        [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, SafeHandle hFile, uint dumpType,
            IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);

        /// <summary>Writes the dump of this process to the open file.</summary>
        public static bool Write(SafeHandle fileHandle, Option dumpType)
        {
            Process process = Process.GetCurrentProcess();
            return MiniDumpWriteDump(process.Handle, (uint)process.Id, fileHandle, (uint)dumpType, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>Writes the dump to CrashDump.dmp in the program's log folder.</summary>
        public static bool WriteEx()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
                            + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName) + "/Log";
            Directory.CreateDirectory(path);
            using (FileStream fileStream = new FileStream(path + "/CrashDump.dmp", FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
            {
                return Write(fileStream.SafeFileHandle, Option.Normal);
            }
        }
    }
}
