// Stand-in for Windows.Graphics.Imaging (Windows Runtime): BitmapDecoder reads the image's size
// and pixel format through System.Drawing; the decoded SoftwareBitmap carries only its size and
// format, which is all the face detector stand-in needs.
using System;
using System.IO;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging {
	public enum BitmapPixelFormat {
		Unknown = 0,
		Rgba16 = 12,
		Rgba8 = 30,
		Bgra8 = 87,
		Gray16 = 57,
		Gray8 = 62,
		Nv12 = 103,
		Yuy2 = 107
	}

	public enum BitmapAlphaMode {
		Premultiplied = 0,
		Straight = 1,
		Ignore = 2
	}

	public enum ExifOrientationMode {
		IgnoreExifOrientation = 0,
		RespectExifOrientation = 1
	}

	public enum ColorManagementMode {
		DoNotColorManage = 0,
		ColorManageToSRgb = 1
	}

	public struct BitmapBounds {
		public uint X;
		public uint Y;
		public uint Width;
		public uint Height;
	}

	public sealed class BitmapTransform {
		public uint ScaledWidth { get; set; }
		public uint ScaledHeight { get; set; }
	}

	public sealed class BitmapDecoder {
		private BitmapDecoder(uint pixelWidth, uint pixelHeight, BitmapPixelFormat format) {
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
			BitmapPixelFormat = format;
		}

		public uint PixelWidth { get; private set; }
		public uint PixelHeight { get; private set; }
		public BitmapPixelFormat BitmapPixelFormat { get; private set; }

		public static IAsyncOperation<BitmapDecoder> CreateAsync(IRandomAccessStream stream) {
			return AsyncOperation<BitmapDecoder>.Run(() => {
				var source = stream.AsStream();
				source.Position = 0;
				using(var image = System.Drawing.Image.FromStream(source, false, false)) {
					var format = (image.PixelFormat & System.Drawing.Imaging.PixelFormat.Alpha) != 0 || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb
						? BitmapPixelFormat.Bgra8
						: BitmapPixelFormat.Rgba8;
					return new BitmapDecoder((uint)image.Width, (uint)image.Height, format);
				}
			});
		}

		public IAsyncOperation<SoftwareBitmap> GetSoftwareBitmapAsync(BitmapPixelFormat pixelFormat, BitmapAlphaMode alphaMode, BitmapTransform transform, ExifOrientationMode exifOrientationMode, ColorManagementMode colorManagementMode) {
			return AsyncOperation<SoftwareBitmap>.Run(() => new SoftwareBitmap(pixelFormat,
				transform != null && transform.ScaledWidth != 0 ? transform.ScaledWidth : PixelWidth,
				transform != null && transform.ScaledHeight != 0 ? transform.ScaledHeight : PixelHeight));
		}
	}

	public sealed class SoftwareBitmap : IDisposable {
		internal SoftwareBitmap(BitmapPixelFormat format, uint width, uint height) {
			BitmapPixelFormat = format;
			PixelWidth = (int)width;
			PixelHeight = (int)height;
		}

		public BitmapPixelFormat BitmapPixelFormat { get; private set; }
		public int PixelWidth { get; private set; }
		public int PixelHeight { get; private set; }

		public static SoftwareBitmap Convert(SoftwareBitmap source, BitmapPixelFormat format) {
			return new SoftwareBitmap(format, (uint)source.PixelWidth, (uint)source.PixelHeight);
		}

		public void Dispose() {
		}
	}
}
