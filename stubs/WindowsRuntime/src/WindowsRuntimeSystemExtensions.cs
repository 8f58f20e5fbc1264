// Stand-in for System.WindowsRuntimeSystemExtensions (System.Runtime.WindowsRuntime): AsTask on
// Windows Runtime async operations.
using System.Threading.Tasks;
using Windows.Foundation;

namespace System {
	public static class WindowsRuntimeSystemExtensions {
		public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source) {
			return source.AsTask();
		}

		public static Task AsTask(this IAsyncAction source) {
			return source.AsTask();
		}
	}
}
