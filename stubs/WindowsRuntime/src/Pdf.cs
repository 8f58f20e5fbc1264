// Stand-in for Windows.Data.Pdf (Windows Runtime): there is no PDF renderer here, so a document
// loads from its file or stream, is not password-protected and has no pages to render.
using System;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.Data.Pdf {
	public sealed class PdfPageRenderOptions {
		public bool IsIgnoringHighContrast { get; set; }
	}

	public sealed class PdfDocument {
		private PdfDocument() {
		}

		public bool IsPasswordProtected {
			get { return false; }
		}

		public uint PageCount {
			get { return 0; }
		}

		public static IAsyncOperation<PdfDocument> LoadFromFileAsync(StorageFile file) {
			return AsyncOperation<PdfDocument>.Run(() => new PdfDocument());
		}

		public static IAsyncOperation<PdfDocument> LoadFromStreamAsync(IRandomAccessStream inputStream) {
			return AsyncOperation<PdfDocument>.Run(() => new PdfDocument());
		}

		public PdfPage GetPage(uint pageIndex) {
			throw new ArgumentOutOfRangeException(nameof(pageIndex));
		}
	}

	public sealed class PdfPage : IDisposable {
		private PdfPage() {
		}

		public IAsyncAction RenderToStreamAsync(IRandomAccessStream outputStream, PdfPageRenderOptions options) {
			return AsyncOperation<bool>.Run(() => false);
		}

		public void Dispose() {
		}
	}
}
