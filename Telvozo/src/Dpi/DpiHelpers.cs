/*
 * Reports display DPI as a DpiScale in two ways: from a native horizontal screen DPI divided by
 * the 96-DPI baseline, or from the device transform of a temporary HwndSource. Each call computes
 * its result fresh, and the Initialized flag set through MarkInitialized does not affect either
 * query.
 */
using System.Windows;
using System.Windows.Interop;

namespace Dpi {
    internal static class DpiHelpers {
        internal abstract class DpiScaleProvider {
            private static bool Initialized { get; set; } = true;
            private static DpiScale QuerySystemDpi()
            {
                var dpi = qc.NativeMethods.GetScreenDpiX();
                // The X value feeds both axes, so 144 DPI gives a scale of 1.5 horizontally and
                // vertically.
                return new DpiScale(dpi / 96.0, dpi / 96.0);
            }
            private static DpiScale QueryWindowDpi()
            {
                var source = new HwndSource(new HwndSourceParameters());
                try {
                    var matrix = source.CompositionTarget.TransformToDevice;
                    return new DpiScale(matrix.M11, matrix.M22);
                } finally {
                    if (source != null) {
                        source.Dispose();
                    }
                }
            }
            internal static DpiScale GetSystemDpi()
            {
                return QuerySystemDpi();
            }
            internal static void MarkInitialized(bool value)
            {
                Initialized = value;
            }
            internal static DpiScale GetWindowDpi()
            {
                return QueryWindowDpi();
            }
        }
    }
}
