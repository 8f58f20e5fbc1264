/*
 * Defines a one-member enumeration and the Windows shell SHFILEINFO record, laid out for native
 * calls with Unicode strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Telvozo.Maps
{
    internal enum WaitForOption
    {
        Spouse = 1,
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct SHFILEINFO
    {
        public IntPtr Icon;
        public int IconIndex;
        public uint Attributes;
        /// <summary>
        /// ByValTStr with SizeConst stores each string as a fixed-length character buffer inside
        /// the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string DisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string TypeName;
    }
}
