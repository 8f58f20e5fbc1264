using System;
using System.Runtime.InteropServices;

namespace Telvozo.Maps
{
    internal enum WaitForOption
    {
        Spouse = 1,
    }

    /// <summary>
    /// Sequential Unicode layout with fixed 260 and 80 character buffers; longer strings are
    /// truncated when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct ProcessStubMap
    {
        public IntPtr _ParserTokenizer;
        public int m_MapperTokenizer;
        public uint tagTokenizer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string _ContextTokenizer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string _ContainerTokenizer;
    }
}
