/*
 * Detects faces in an image file and returns their boxes as WPF rectangles, blocking on every
 * WinRT async call in turn. The file is opened and decoded, downscaled when taller than 1280
 * pixels, and converted to Gray8 if the detector rejects its pixel format. A detector kept in a
 * static field is created on the first call and reused. The boxes are in the coordinates of the
 * possibly scaled bitmap, not the original image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Windows.Graphics.Imaging;
using Windows.Media.FaceAnalysis;
using Windows.Storage;

namespace UwpHelper {
	public static class FaceDetection {
		/// <summary>
		/// Shared by all calls; null until the first detection creates it.
		/// </summary>
		static private FaceDetector faceDetector;

		public static IEnumerable<Rect> DetectFaces(string fileName) {

			var task1 = StorageFile.GetFileFromPathAsync(Path.GetFullPath(fileName)).GetAwaiter().GetResult().OpenAsync(FileAccessMode.Read).GetAwaiter();
			var stream = task1.GetResult();

			var task2 = BitmapDecoder.CreateAsync(stream).GetAwaiter();
			var decoder = task2.GetResult();

			var transform = new BitmapTransform();
			// Scaling keeps the aspect ratio, so a 4000 by 3000 image uses f of about 0.4267 and
			// becomes roughly 1706 pixels wide and 1280 high.
			if(decoder.PixelHeight > 1280) {
				var f = 1280f / (float)decoder.PixelHeight;
				transform.ScaledWidth = (uint)Math.Floor((float)decoder.PixelWidth * f);
				transform.ScaledHeight = (uint)Math.Floor((float)decoder.PixelHeight * f);
			}

			var task3 = decoder.GetSoftwareBitmapAsync(decoder.BitmapPixelFormat, BitmapAlphaMode.Premultiplied, transform, ExifOrientationMode.IgnoreExifOrientation, ColorManagementMode.DoNotColorManage).GetAwaiter();
			var bitmap = task3.GetResult();

			SoftwareBitmap bitmap2;
			// Gray8 is only used as a fallback when the decoded format is not one the detector
			// accepts.
			if(!FaceDetector.IsBitmapPixelFormatSupported(bitmap.BitmapPixelFormat)) {
				bitmap2 = SoftwareBitmap.Convert(bitmap, BitmapPixelFormat.Gray8);
			} else {
				bitmap2 = bitmap;
			}

			if(faceDetector == null) {
				var task4 = FaceDetector.CreateAsync().GetAwaiter();
				faceDetector = task4.GetResult();
			}

			var task5 = faceDetector.DetectFacesAsync(bitmap2).GetAwaiter();
			var faces = task5.GetResult();

			bitmap.Dispose();
			stream.Dispose();
			bitmap2.Dispose();

			// The boxes are mapped one for one and are not scaled back to the original size.
			return faces.Select(face => new Rect(face.FaceBox.X, face.FaceBox.Y, face.FaceBox.Width, face.FaceBox.Height));
		}
	}
}
