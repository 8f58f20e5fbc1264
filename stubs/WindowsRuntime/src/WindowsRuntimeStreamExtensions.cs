// Stand-in for System.IO.WindowsRuntimeStreamExtensions (System.Runtime.WindowsRuntime): AsStream
// hands out the .NET stream behind a random-access stream.
using Windows.Storage.Streams;

namespace System.IO {
	public static class WindowsRuntimeStreamExtensions {
		public static Stream AsStream(this IRandomAccessStream windowsRuntimeStream) {
			return ((IStreamHolder)windowsRuntimeStream).Stream;
		}
	}
}
