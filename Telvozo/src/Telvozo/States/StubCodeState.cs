using System;
using System.Runtime.InteropServices;
using System.Text;
using Telvozo.Maps;

namespace Telvozo.States
{
    /// <summary>
    /// Windows calls the program makes directly: the package name of a packaged (Store) install
    /// and the shell's information about a file.
    /// </summary>
    internal static class StubCodeState
    {
        /// <summary>
        /// GetCurrentPackageFullName: fills the buffer with the package full name and returns 0,
        /// or an error code (APPMODEL_ERROR_NO_PACKAGE when the process is not packaged).
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetCurrentPackageFullName")]
        internal static extern int CheckDic(ref int packageFullNameLength, ref StringBuilder packageFullName);

        /// <summary>
        /// SHGetFileInfo: fills the structure with the file's information; a zero result means the
        /// call failed.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfoW")]
        internal static extern IntPtr SHGetFileInfo(string path, uint fileAttributes, out SHFILEINFO fileInfo, uint fileInfoSize, uint flags);

        /// <summary>
        /// GetSystemMetrics: the value of one system metric, such as the digitizer's state bits.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
        internal static extern int GetSystemMetrics(global::MyFamilyTree.Messages.SystemMetric index);

        /// <summary>
        /// GetKeyboardLayoutList: with a zero count returns how many input locales are installed;
        /// otherwise fills the array with their handles and returns how many it wrote.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetKeyboardLayoutList")]
        internal static extern int GetKeyboardLayoutList(int count, [Out] IntPtr[] layouts);
    }
}
