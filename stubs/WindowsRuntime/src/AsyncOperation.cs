// Stand-in for Windows.Foundation.IAsyncOperation<TResult> and IAsyncAction (Windows Runtime):
// each wraps a Task that has already run; GetAwaiter lets callers wait on it as the real
// awaitable extension does.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Windows.Foundation {
	public interface IAsyncOperation<TResult> {
		Task<TResult> AsTask();
		TaskAwaiter<TResult> GetAwaiter();
	}

	public interface IAsyncAction {
		Task AsTask();
		TaskAwaiter GetAwaiter();
	}

	internal sealed class AsyncOperation<TResult> : IAsyncOperation<TResult>, IAsyncAction {
		private readonly Task<TResult> task;

		private AsyncOperation(Task<TResult> task) {
			this.task = task;
		}

		// Runs the work now, so a failure surfaces when the caller waits, as with the real API.
		internal static AsyncOperation<TResult> Run(System.Func<TResult> work) {
			var source = new TaskCompletionSource<TResult>();
			try {
				source.SetResult(work());
			} catch(System.Exception e) {
				source.SetException(e);
			}
			return new AsyncOperation<TResult>(source.Task);
		}

		public Task<TResult> AsTask() {
			return task;
		}

		public TaskAwaiter<TResult> GetAwaiter() {
			return task.GetAwaiter();
		}

		Task IAsyncAction.AsTask() {
			return task;
		}

		TaskAwaiter IAsyncAction.GetAwaiter() {
			return ((Task)task).GetAwaiter();
		}
	}
}
