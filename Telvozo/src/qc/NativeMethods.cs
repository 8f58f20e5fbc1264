using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace qc
{
    /// <summary>
    /// Windows API calls: window placement and monitors, system DPI and ANSI code page, natural
    /// string order, package identity and shell file types.
    /// </summary>
    internal static class NativeMethods
    {
        internal enum MonitorFlags : uint
        {
            DefaultToNull = 0,
            DefaultToPrimary = 1,
            DefaultToNearest = 2
        }

        [Flags]
        internal enum ConnectionState
        {
            Modem = 0x1,
            Lan = 0x2,
            Proxy = 0x4,
            RasInstalled = 0x10,
            Offline = 0x20,
            Configured = 0x40
        }

        [DllImport("wininet.dll", SetLastError = true)]
        internal static extern bool InternetGetConnectedState(ref ConnectionState flags, int reserved);

        internal enum OpenMode : uint
        {
            Normal = 0x80
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        internal struct PointInt
        {
            public int X;
            public int Y;

            public PointInt(int x, int y)
            {
                X = x;
                Y = y;
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0};{1}", X, Y);
            }

            internal static PointInt Parse(string text)
            {
                string[] parts = text.Split(';');
                return new PointInt(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        internal struct RectangleInt
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RectangleInt(int left, int top, int width, int height)
            {
                Left = left;
                Top = top;
                Right = left + width;
                Bottom = top + height;
            }

            public int Width => Right - Left;

            public int Height => Bottom - Top;

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", Left, Top, Right, Bottom);
            }

            internal static RectangleInt Parse(string text)
            {
                string[] parts = text.Split(';');
                return new RectangleInt
                {
                    Left = int.Parse(parts[0], CultureInfo.InvariantCulture),
                    Top = int.Parse(parts[1], CultureInfo.InvariantCulture),
                    Right = int.Parse(parts[2], CultureInfo.InvariantCulture),
                    Bottom = int.Parse(parts[3], CultureInfo.InvariantCulture)
                };
            }
        }

        /// <summary>
        /// WINDOWPLACEMENT. Saved in the settings as one line of six '|'-separated fields.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        internal struct WindowPlacement
        {
            public int Length;
            public int Flags;
            public int ShowCommand;
            public PointInt MinPosition;
            public PointInt MaxPosition;
            public RectangleInt NormalPosition;

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}|{5}", Length, Flags, ShowCommand, MinPosition, MaxPosition, NormalPosition);
            }

            /// <summary>
            /// Text that does not split into six fields gives an empty placement.
            /// </summary>
            internal static WindowPlacement Parse(string text)
            {
                string[] parts = text.Split('|');
                if (parts.Length != 6)
                    return new WindowPlacement();
                return new WindowPlacement
                {
                    Length = int.Parse(parts[0], CultureInfo.InvariantCulture),
                    Flags = int.Parse(parts[1], CultureInfo.InvariantCulture),
                    ShowCommand = int.Parse(parts[2], CultureInfo.InvariantCulture),
                    MinPosition = PointInt.Parse(parts[3]),
                    MaxPosition = PointInt.Parse(parts[4]),
                    NormalPosition = RectangleInt.Parse(parts[5])
                };
            }
        }

        /// <summary>
        /// MONITORINFO.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct MONITORINFO
        {
            public int Size;
            public RectangleInt Monitor;
            public RectangleInt Work;
            public uint Flags;

            internal void Initialize()
            {
                Size = Marshal.SizeOf(typeof(MONITORINFO));
            }
        }

        /// <summary>
        /// SHFILEINFO; TypeName is the file type name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SHFILEINFO
        {
            public IntPtr Icon;
            public int IconIndex;
            public uint Attributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string DisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string TypeName;
        }

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WindowPlacement placement);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool GetWindowPlacement(IntPtr hWnd, out WindowPlacement placement);

        [DllImport("user32.dll")]
        internal static extern IntPtr MonitorFromWindow(HandleRef hWnd, MonitorFlags flags);

        [DllImport("shell32.dll")]
        internal static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr ppszPath);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        internal static extern bool GetMonitorInfo(HandleRef hMonitor, ref MONITORINFO info);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern int GetCurrentPackageFamilyName(ref int length, ref StringBuilder packageFamilyName);

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        internal static extern int StrCmpLogicalW(string first, string second);

        [DllImport("kernel32.dll")]
        internal static extern int GetACP();

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfoW")]
        internal static extern IntPtr SHGetFileInfo(string path, OpenMode attributes, out SHFILEINFO info, uint size, uint flags);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool GetTokenInformation(IntPtr tokenHandle, Telvozo.MyFamilyTree.TokenInformationClass tokenInformationClass, IntPtr tokenInformation, uint tokenInformationLength, out uint returnLength);

        [DllImport("user32.dll")]
        internal static extern int GetSystemMetrics(Telvozo.MyFamilyTree.DigitizerIndex index);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hdc);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);

        /// <summary>
        /// The screen's horizontal dots per inch (96 at 100 % scaling).
        /// </summary>
        internal static int GetScreenDpiX()
        {
            const int LogPixelsX = 88;
            IntPtr screen = GetDC(IntPtr.Zero);
            try
            {
                return GetDeviceCaps(screen, LogPixelsX);
            }
            finally
            {
                ReleaseDC(IntPtr.Zero, screen);
            }
        }
    }
}
