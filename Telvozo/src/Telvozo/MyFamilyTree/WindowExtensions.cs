/*
 * Extension methods that save and restore a WPF window's native placement, centre a window on its
 * owner, and bring a minimized window back. Each one takes an object and casts it to Window, so
 * any other argument throws InvalidCastException. RestorePlacement parses a placement string, such
 * as one from GetPlacementString, and checks its normal rectangle against the monitor nearest the
 * window before SetWindowPlacement applies it. GetMonitorRectangle is shared by restoring and
 * centring and returns the monitor's full bounds in pixels.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Telvozo.MyFamilyTree
{
    static class WindowExtensions
    {
        /// <summary>
        /// The native window must already exist, because before that WindowInteropHelper.Handle is
        /// IntPtr.Zero.
        /// </summary>
        internal static void RestorePlacement(this object thisWindow, string placementString, bool notOnPrimaryScreen)
        {
            qc.NativeMethods.WindowPlacement placement;
            Rectangle normalPosition;
            Rectangle primaryScreen;
            IntPtr windowHandle;

            // Without a stored placement the window keeps its current position.
            if (string.IsNullOrEmpty(placementString))
                return;

            placement = qc.NativeMethods.WindowPlacement.Parse(placementString);
            // The rectangle is copied into a System.Drawing.Rectangle only for the IntersectsWith
            // test below; the placement keeps its native struct.
            normalPosition = new Rectangle(placement.NormalPosition.Left, placement.NormalPosition.Top, placement.NormalPosition.Width, placement.NormalPosition.Height);
            windowHandle = new WindowInteropHelper((Window)thisWindow).Handle;

            // Despite the variable name, this is the monitor nearest the window, not necessarily
            // the primary one.
            primaryScreen = GetMonitorRectangle(windowHandle);

            // Restore position, but check for sanity first:
            if (!primaryScreen.IntersectsWith(normalPosition) | notOnPrimaryScreen)
            {
                // Default to a centered window with margins of 15% horizontally and 10% vertically:
                var marginHorizontal = (int)(primaryScreen.Width * 0.15);
                // Example: a 1920x1080 monitor gives margins of 288 and 108, so the rectangle is
                // built from 288, 108, 1344 and 864.
                var marginVertical = (int)(primaryScreen.Height * 0.10);

                var height = primaryScreen.Height - marginVertical - marginVertical;
                var width = primaryScreen.Width - marginHorizontal - marginHorizontal;

                placement.NormalPosition = new qc.NativeMethods.RectangleInt(
                    marginHorizontal,
                    marginVertical,
                    width,
                    height
                );
            }

            // Win32 requires Length to equal the structure size before SetWindowPlacement, so it
            // is set here and not taken from the parsed string.
            placement.Length = Marshal.SizeOf(typeof(qc.NativeMethods.WindowPlacement));
            // Flags are cleared so that no saved flag carries over into the restore.
            placement.Flags = 0;

            // Never restore a minimized window:
            if (placement.ShowCommand == 2)
                placement.ShowCommand = 1;

            qc.NativeMethods.SetWindowPlacement(windowHandle, ref placement);
        }

        internal static string GetPlacementString(this object thisWindow)
        {
            qc.NativeMethods.WindowPlacement placement;
            // The whole placement, including show state and normal rectangle, is turned into the
            // string through WindowPlacement.ToString.
            qc.NativeMethods.GetWindowPlacement(new WindowInteropHelper((Window)thisWindow).Handle, out placement);
            return placement.ToString();
        }

        private static Rectangle GetMonitorRectangle(IntPtr handle)
        {
            IntPtr hmonitor;
            qc.NativeMethods.MONITORINFO monitorInfo;

            // MONITOR_DEFAULTTONULL = 0x00000000
            // MONITOR_DEFAULTTOPRIMARY = 0x00000001
            // MONITOR_DEFAULTTONEAREST = 0x00000002

            hmonitor = qc.NativeMethods.MonitorFromWindow(new System.Runtime.InteropServices.HandleRef(null, handle), qc.NativeMethods.MonitorFlags.DefaultToNearest);

            monitorInfo = new qc.NativeMethods.MONITORINFO();
            monitorInfo.Initialize();
            qc.NativeMethods.GetMonitorInfo(new System.Runtime.InteropServices.HandleRef(null, hmonitor), ref monitorInfo);
            
            // FromLTRB turns edges into size: a second monitor spanning 1920 to 3840 gives X 1920
            // and Width 1920.
            return Rectangle.FromLTRB(monitorInfo.Monitor.Left, monitorInfo.Monitor.Top, monitorInfo.Monitor.Right, monitorInfo.Monitor.Bottom);
        }

        internal static void CenterOnWindow(this object thisWindow)
        {
            Window parentWindow;
            DPIWindow dpiAwareParentWindow;
            IntPtr handle;
            Rectangle monitorRectangle;

            // Owner must be set, or reading its WindowState below throws NullReferenceException;
            // Manual startup location makes WPF use the Left and Top assigned here.
            parentWindow = ((Window)thisWindow).Owner;

            ((Window)thisWindow).UpdateLayout();
            ((Window)thisWindow).WindowStartupLocation = WindowStartupLocation.Manual;

            // A maximized owner centres the window on the monitor; otherwise it is centred on the
            // owner, e.g. owner Left 100 and Width 800 with a 400-wide window gives Left 100 + 400
            // - 200 = 300.
            if (parentWindow.WindowState == WindowState.Maximized)
            {
                handle = new WindowInteropHelper((Window)thisWindow).Handle;

                dpiAwareParentWindow = parentWindow as DPIWindow;
                // Without a DPIWindow owner there is no factor for the pixel-to-unit conversion,
                // so the window is left where it is.
                if (dpiAwareParentWindow == null)
                    return;

                // Monitor pixels are converted to device-independent units; at 144 pixels per inch
                // a 1920-wide screen gives a center at 640.
                monitorRectangle = GetMonitorRectangle(handle);
                ((Window)thisWindow).Left = 0.5 * monitorRectangle.Width * 96d / dpiAwareParentWindow.PixelsPerInch - 0.5 * ((Window)thisWindow).Width;
                ((Window)thisWindow).Top = 0.5 * monitorRectangle.Height * 96d / dpiAwareParentWindow.PixelsPerInch - 0.5 * ((Window)thisWindow).Height;
            }
            else
            {
                ((Window)thisWindow).Left = parentWindow.Left + 0.5 * parentWindow.Width - 0.5 * ((Window)thisWindow).Width;
                ((Window)thisWindow).Top = parentWindow.Top + 0.5 * parentWindow.Height - 0.5 * ((Window)thisWindow).Height;
            }
        }

        internal static void RestoreWindow(this object thisWindow)
        {
            // Only a minimized window changes state and a maximized one stays maximized, then
            // Activate is called either way.
            if (((Window)thisWindow).WindowState == WindowState.Minimized)
                ((Window)thisWindow).WindowState = WindowState.Normal;

            ((Window)thisWindow).Activate();
        }
    }
}
