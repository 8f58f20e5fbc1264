// Stand-in for Windows.Media.FaceAnalysis (Windows Runtime): the operating system's face
// recognition service is not here, so the detector takes Gray8 and Nv12 bitmaps as the real one
// does and finds no faces.
using System.Collections.Generic;
using Windows.Foundation;
using Windows.Graphics.Imaging;

namespace Windows.Media.FaceAnalysis {
	public sealed class DetectedFace {
		public BitmapBounds FaceBox { get; internal set; }
	}

	public sealed class FaceDetector {
		private FaceDetector() {
		}

		public static bool IsBitmapPixelFormatSupported(BitmapPixelFormat bitmapPixelFormat) {
			return bitmapPixelFormat == BitmapPixelFormat.Gray8 || bitmapPixelFormat == BitmapPixelFormat.Nv12;
		}

		public static IAsyncOperation<FaceDetector> CreateAsync() {
			return AsyncOperation<FaceDetector>.Run(() => new FaceDetector());
		}

		public IAsyncOperation<IList<DetectedFace>> DetectFacesAsync(SoftwareBitmap image) {
			return AsyncOperation<IList<DetectedFace>>.Run(() => (IList<DetectedFace>)new List<DetectedFace>());
		}
	}
}
