/*
 * Saves and restores WPF window positions through the Win32 placement API, and centres dialogs
 * over their owner. PositionWindowOnScreen parses placement text and checks it against the nearest
 * monitor. If the saved rectangle is off-screen or a reset is forced, it replaces it with an inset
 * rectangle before calling SetWindowPlacement. GetMonitorInfoText reads the current placement back
 * as text. Both positioning paths get device-pixel monitor bounds from GetMonitorRect.
 */
using qc;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace App.WindowHelpers
{
	internal static class WindowExtensions
	{
		/// <summary>
		/// b is placement text; null or empty leaves the window unchanged. c forces the inset
		/// rectangle even when the saved one is visible. The window needs a handle, because the
		/// monitor lookup and SetWindowPlacement both use it.
		/// </summary>
		internal static void PositionWindowOnScreen(this object a, object b, bool c)
		{
			if (WindowExtensions.IsEmpty(b))
			{
				return;
			}
			NativeMethods.WindowPlacement placement = WindowExtensions.CreateMonitorInfo(b);
			// Saved width and height are raised to at least 50, so a saved 0x0 rectangle at
			// (100,100) is tested as 50x50.
			Rect rect = new Rect((double)placement.NormalPosition.Left, (double)placement.NormalPosition.Top, (double)WindowExtensions.Larger(placement.NormalPosition.Width, 50), (double)WindowExtensions.Larger(placement.NormalPosition.Height, 50));
			IntPtr intPtr = new WindowInteropHelper((Window)a).Handle;
			Rect rect2 = WindowExtensions.GetRectForHandle(intPtr);
			// If the saved rectangle misses the nearest monitor, or a reset is forced, the window
			// is inset from the monitor edges. For a 1920x1080 monitor at the origin: left 288, top 108, width
			// 1344, height 864.
			if (!rect2.IntersectsWith(rect) || c)
			{
				int num = (int)((double)rect2.Width * 0.15);
				int num2 = (int)((double)rect2.Height * 0.1);
				int num3 = (int)((double)rect2.Height - (double)num2 - (double)num2);
				int num4 = (int)((double)rect2.Width - (double)num - (double)num);
				placement.NormalPosition = new NativeMethods.RectangleInt((int)rect2.Left + num, (int)rect2.Top + num2, num4, num3);
			}
			// The struct's Length is set to its marshalled size before the Win32 call, and any
			// flags carried in the saved text are cleared.
			placement.Length = WindowExtensions.GetSizeOf(WindowExtensions.ToType(typeof(NativeMethods.WindowPlacement).TypeHandle));
			placement.Flags = 0;
			if (placement.ShowCommand == 2)
			{
				placement.ShowCommand = 1;
			}
			NativeMethods.SetWindowPlacement(intPtr, ref placement);
		}

		/// <summary>
		/// Returns WindowPlacement.ToString() of the current placement. PositionWindowOnScreen
		/// reads placement text back through WindowPlacement.Parse.
		/// </summary>
		internal static string GetMonitorInfoText(this object a)
		{
			NativeMethods.WindowPlacement placement;
			NativeMethods.GetWindowPlacement(WindowExtensions.GetWindowHandle(new WindowInteropHelper((Window)a)), out placement);
			return placement.ToString();
		}

		/// <summary>
		/// DefaultToNearest means a window on no monitor still gets the nearest one. The result is
		/// that monitor's full bounds in device pixels, each side at least 50.
		/// </summary>
		private static Rect GetMonitorRect(IntPtr a)
		{
			IntPtr intPtr = NativeMethods.MonitorFromWindow(new HandleRef(IntPtr.Zero, a), NativeMethods.MonitorFlags.DefaultToNearest);
			NativeMethods.MONITORINFO info = default(NativeMethods.MONITORINFO);
			info.Initialize();
			NativeMethods.GetMonitorInfo(new HandleRef(null, intPtr), ref info);
			return new Rect((double)info.Monitor.Left, (double)info.Monitor.Top, (double)WindowExtensions.Larger(info.Monitor.Width, 50), (double)WindowExtensions.Larger(info.Monitor.Height, 50));
		}

		/// <summary>
		/// a must have an Owner; with none, reading its WindowState throws. Layout is updated and
		/// the startup location set to Manual before Left and Top are assigned.
		/// </summary>
		internal static void CenterWindow(this object a)
		{
			Window window = (Window)WindowExtensions.GetOwnerWindow(a);
			WindowExtensions.RefreshLayout(a);
			WindowExtensions.SetStartupLocation(a, WindowStartupLocation.Manual);
			if (window.WindowState == WindowState.Maximized)
			{
				IntPtr intPtr = WindowExtensions.GetWindowHandle(new WindowInteropHelper((Window)a));
				DpiScale dpiScale = WindowExtensions.GetDpiScale(window);
				Rect rect = WindowExtensions.GetMonitorRect(intPtr);
				// A maximized owner centres the dialog on a's monitor: the device-pixel centre is
				// divided by the owner's PixelsPerDip, then half the dialog size is subtracted.
				// For a 2560-wide monitor at 0, PixelsPerDip 1.25 and a 400-wide dialog, Left is
				// 1280/1.25 - 200 = 824.
				WindowExtensions.SetLeft(a, (rect.Left + 0.5 * rect.Width) / dpiScale.PixelsPerDip - 0.5 * WindowExtensions.GetWidth(a));
				WindowExtensions.SetTop(a, (rect.Top + 0.5 * rect.Height) / dpiScale.PixelsPerDip - 0.5 * WindowExtensions.GetHeight(a));
				return;
			}
			// Otherwise the dialog is centred on the owner's bounds. With owner Left 100, owner
			// Width 800 and a 400-wide dialog, Left is 100 + 400 - 200 = 300.
			WindowExtensions.SetLeft(a, WindowExtensions.GetLeft(window) + 0.5 * WindowExtensions.GetWidth(window) - 0.5 * ((FrameworkElement)a).Width);
			WindowExtensions.SetTop(a, window.Top + 0.5 * WindowExtensions.GetHeight(window) - 0.5 * ((FrameworkElement)a).Height);
		}

		/// <summary>
		/// Activation runs whether or not the window was minimized, and its bool result is dropped.
		/// </summary>
		internal static void RestoreIfMinimized(this object a)
		{
			if (((Window)a).WindowState == WindowState.Minimized)
			{
				WindowExtensions.SetWindowState(a, WindowState.Normal);
			}
			WindowExtensions.ActivateWindow(a);
		}

		internal static bool IsEmpty(object a)
		{
			return string.IsNullOrEmpty((string)a);
		}

		internal static NativeMethods.WindowPlacement CreateMonitorInfo(object a)
		{
			return NativeMethods.WindowPlacement.Parse((string)a);
		}

		internal static int Larger(int a, int b)
		{
			return Math.Max(a, b);
		}

		internal static Rect GetRectForHandle(IntPtr a)
		{
			return WindowExtensions.GetMonitorRect(a);
		}

		internal static Type ToType(RuntimeTypeHandle a)
		{
			return Type.GetTypeFromHandle(a);
		}

		internal static int GetSizeOf(Type a)
		{
			return Marshal.SizeOf(a);
		}

		internal static IntPtr GetWindowHandle(object a)
		{
			return ((WindowInteropHelper)a).Handle;
		}

		internal static object GetOwnerWindow(object a)
		{
			return ((Window)a).Owner;
		}

		internal static void RefreshLayout(object a)
		{
			((UIElement)a).UpdateLayout();
		}

		internal static void SetStartupLocation(object a, WindowStartupLocation b)
		{
			((Window)a).WindowStartupLocation = b;
		}

		internal static DpiScale GetDpiScale(object a)
		{
			return VisualTreeHelper.GetDpi((Visual)a);
		}

		internal static double GetWidth(object a)
		{
			return ((FrameworkElement)a).Width;
		}

		internal static void SetLeft(object a, double b)
		{
			((Window)a).Left = b;
		}

		internal static double GetHeight(object a)
		{
			return ((FrameworkElement)a).Height;
		}

		internal static void SetTop(object a, double b)
		{
			((Window)a).Top = b;
		}

		internal static double GetLeft(object a)
		{
			return ((Window)a).Left;
		}

		internal static void SetWindowState(object a, WindowState b)
		{
			((Window)a).WindowState = b;
		}

		internal static bool ActivateWindow(object a)
		{
			return ((Window)a).Activate();
		}
	}
}
