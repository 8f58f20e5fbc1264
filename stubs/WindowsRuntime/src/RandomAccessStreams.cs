// Stand-in for Windows.Storage.Streams (Windows Runtime): random-access streams over a local
// file or over memory, each holding the .NET stream that AsStream hands out.
using System;
using System.IO;
using Windows.Foundation;

namespace Windows.Storage.Streams {
	public interface IRandomAccessStream : IDisposable {
		ulong Size { get; }
		IAsyncOperation<bool> FlushAsync();
	}

	public interface IRandomAccessStreamWithContentType : IRandomAccessStream {
		string ContentType { get; }
	}

	internal interface IStreamHolder {
		Stream Stream { get; }
	}

	public sealed class FileRandomAccessStream : IRandomAccessStreamWithContentType, IStreamHolder {
		private readonly FileStream stream;

		internal FileRandomAccessStream(FileStream stream) {
			this.stream = stream;
		}

		Stream IStreamHolder.Stream {
			get { return stream; }
		}

		public ulong Size {
			get { return (ulong)stream.Length; }
		}

		public string ContentType {
			get { return System.Web.MimeMapping.GetMimeMapping(stream.Name); }
		}

		public IAsyncOperation<bool> FlushAsync() {
			return AsyncOperation<bool>.Run(() => { stream.Flush(); return true; });
		}

		public void Dispose() {
			stream.Dispose();
		}
	}

	public sealed class InMemoryRandomAccessStream : IRandomAccessStream, IStreamHolder {
		private readonly MemoryStream stream = new MemoryStream();

		Stream IStreamHolder.Stream {
			get { return stream; }
		}

		public ulong Size {
			get { return (ulong)stream.Length; }
		}

		public IAsyncOperation<bool> FlushAsync() {
			return AsyncOperation<bool>.Run(() => { stream.Flush(); return true; });
		}

		public void Dispose() {
			stream.Dispose();
		}
	}
}
