/*
 * Renders PDF pages to WPF Image controls, blocking on the WinRT load and render calls. GetPdf
 * loads the file and skips password-protected documents. It passes the 1-based page range to
 * PdfToImages, which renders each page through PageToBitmap into a frozen bitmap. GetPdfPageCount
 * loads a document the same way to report its page count. Any exception is swallowed, so callers
 * get an empty list or zero.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Windows.Data.Pdf;
using Winssrt = Windows.Storage.Streams;

namespace UwpHelper {
	public static class PdfReader {
		public static IEnumerable<Image> GetPdf(string fileName, int from, int to) {
			var pdfImages = new List<Image>();
			try {
				var task1 = Windows.Storage.StorageFile.GetFileFromPathAsync(Path.GetFullPath(fileName)).GetAwaiter();
				var storageFile = task1.GetResult();

				var task2 = PdfDocument.LoadFromFileAsync(storageFile).GetAwaiter();
				var pdf = task2.GetResult();
				// A protected document yields an empty list rather than an error.
				if(!pdf.IsPasswordProtected) {
					PdfToImages(pdfImages, pdf, (uint)from, (uint)to);
				}
			} catch { }
			return pdfImages;
		}
		public static int GetPdfPageCount(string fileName) {
			try {
				var task1 = Windows.Storage.StorageFile.GetFileFromPathAsync(Path.GetFullPath(fileName)).GetAwaiter();
				var storageFile = task1.GetResult();

				var task2 = PdfDocument.LoadFromFileAsync(storageFile).GetAwaiter();
				var pdf = task2.GetResult();
				if(!pdf.IsPasswordProtected) {
					return (int)pdf.PageCount;
				}
			} catch { }
			return 0;
		}

		static private void PdfToImages(List<Image> pdfPages, PdfDocument pdfDoc, uint from = 1, uint to = 1) {
			if(pdfDoc == null) {
				return;
			}
			// A `to` of zero means through the last page.
			if(to == 0) {
				to = pdfDoc.PageCount;
			}
			// `from` is 1-based and `i` is 0-based, with the end clamped to the page count. For
			// example, from 2 and to 5 on a 3-page document gives i of 1 and 2, which renders
			// pages 2 and 3.
			for(uint i = from - 1; i <= System.Math.Min(pdfDoc.PageCount, to) - 1; i++) {
				var pdfPage = pdfDoc.GetPage(i);
				var bmpImage = PageToBitmap(pdfPage);
				var image = new Image {
					Source = bmpImage,
					HorizontalAlignment = HorizontalAlignment.Center
				};
				pdfPages.Add(image);
				pdfPage.Dispose();
			}
		}

		static BitmapImage PageToBitmap(PdfPage page) {
			var renderOption = new PdfPageRenderOptions() {
				IsIgnoringHighContrast = false
			};
			using(var ms = new Winssrt.InMemoryRandomAccessStream()) {
				page.RenderToStreamAsync(ms, renderOption).GetAwaiter().GetResult();
				var bitmap = new BitmapImage();
				bitmap.BeginInit();
				// OnLoad decodes the stream fully during EndInit, so the bitmap stays valid after
				// the stream is disposed. Freeze then makes it read-only and usable from other
				// threads.
				bitmap.CacheOption = BitmapCacheOption.OnLoad;
				bitmap.StreamSource = ms.AsStream();
				bitmap.EndInit();
				bitmap.Freeze();
				ms.Dispose();
				return bitmap;
			}
		}
	}
}
