using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telvozo.MyFamilyTree;

namespace ChartExport
{
	/// <summary>
	/// Exports a printable element to a one-page PDF file: the element is rendered to a picture,
	/// which the page shows at the element's size.
	/// </summary>
	internal class PdfExportViewModel
	{
		/// <summary>The resolution the element is rendered at (twice the screen's 96).</summary>
		private const double Dpi = 192;

		internal string FileName { get; set; }

		internal PrintableElement PrintableElement { get; set; }

		internal void ExportToPdf()
		{
			PrintableElement element = PrintableElement;
			Size size = new Size(element.Width, element.Height);
			element.Measure(size);
			element.Arrange(new Rect(size));
			element.UpdateLayout();

			RenderTargetBitmap bitmap = new RenderTargetBitmap((int)(size.Width * Dpi / 96), (int)(size.Height * Dpi / 96), Dpi, Dpi, PixelFormats.Pbgra32);
			DrawingVisual visual = new DrawingVisual();
			using (DrawingContext context = visual.RenderOpen())
			{
				// The picture has no transparency: the page stays white behind the element.
				context.DrawRectangle(Brushes.White, null, new Rect(size));
			}
			bitmap.Render(visual);
			bitmap.Render(element);

			JpegBitmapEncoder encoder = new JpegBitmapEncoder { QualityLevel = 95 };
			encoder.Frames.Add(BitmapFrame.Create(bitmap));
			byte[] picture;
			using (MemoryStream stream = new MemoryStream())
			{
				encoder.Save(stream);
				picture = stream.ToArray();
			}

			// The page is measured in points, 72 an inch, the element in units of 96 an inch.
			string width = (size.Width * 72 / 96).ToString("0.##", CultureInfo.InvariantCulture);
			string height = (size.Height * 72 / 96).ToString("0.##", CultureInfo.InvariantCulture);
			byte[] contents = Encoding.ASCII.GetBytes("q " + width + " 0 0 " + height + " 0 0 cm /Im0 Do Q");

			using (FileStream file = new FileStream(FileName, FileMode.Create, FileAccess.Write))
			{
				List<long> offsets = new List<long>();
				Write(file, "%PDF-1.4\n");
				offsets.Add(file.Position);
				Write(file, "1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
				offsets.Add(file.Position);
				Write(file, "2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n");
				offsets.Add(file.Position);
				Write(file, "3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>\nendobj\n");
				offsets.Add(file.Position);
				Write(file, "4 0 obj\n<< /Type /XObject /Subtype /Image /Width " + bitmap.PixelWidth + " /Height " + bitmap.PixelHeight
					+ " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + picture.Length + " >>\nstream\n");
				file.Write(picture, 0, picture.Length);
				Write(file, "\nendstream\nendobj\n");
				offsets.Add(file.Position);
				Write(file, "5 0 obj\n<< /Length " + contents.Length + " >>\nstream\n");
				file.Write(contents, 0, contents.Length);
				Write(file, "\nendstream\nendobj\n");

				long xref = file.Position;
				StringBuilder table = new StringBuilder("xref\n0 6\n0000000000 65535 f \n");
				foreach (long offset in offsets)
					table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
				table.Append("trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n").Append(xref.ToString(CultureInfo.InvariantCulture)).Append("\n%%EOF\n");
				Write(file, table.ToString());
			}
		}

		private static void Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
