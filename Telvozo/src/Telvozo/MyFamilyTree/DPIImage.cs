using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// An image that takes a bitmap's size from its pixels, not from the resolution stored in
	/// the bitmap, so a camera frame or an icon shows at the same size whatever its DPI.
	/// </summary>
	public class DPIImage : Image
	{
		protected override Size MeasureOverride(Size constraint)
		{
			return IsPixelSized() ? FitSize(constraint) : base.MeasureOverride(constraint);
		}

		protected override Size ArrangeOverride(Size arrangeSize)
		{
			return IsPixelSized() ? FitSize(arrangeSize) : base.ArrangeOverride(arrangeSize);
		}

		private bool IsPixelSized()
		{
			BitmapSource bitmap = Source as BitmapSource;
			return bitmap != null && bitmap.PixelWidth > 0 && bitmap.PixelHeight > 0;
		}

		private Size FitSize(Size available)
		{
			BitmapSource bitmap = (BitmapSource)Source;
			double width = bitmap.PixelWidth;
			double height = bitmap.PixelHeight;
			bool widthOpen = double.IsInfinity(available.Width);
			bool heightOpen = double.IsInfinity(available.Height);
			if (Stretch == Stretch.None || (widthOpen && heightOpen))
			{
				return new Size(width, height);
			}
			double scaleX = available.Width / width;
			double scaleY = available.Height / height;
			if (widthOpen)
			{
				scaleX = scaleY;
			}
			else if (heightOpen)
			{
				scaleY = scaleX;
			}
			else if (Stretch == Stretch.Uniform)
			{
				scaleX = scaleY = Math.Min(scaleX, scaleY);
			}
			else if (Stretch == Stretch.UniformToFill)
			{
				scaleX = scaleY = Math.Max(scaleX, scaleY);
			}
			if (StretchDirection == StretchDirection.UpOnly)
			{
				scaleX = Math.Max(1.0, scaleX);
				scaleY = Math.Max(1.0, scaleY);
			}
			else if (StretchDirection == StretchDirection.DownOnly)
			{
				scaleX = Math.Min(1.0, scaleX);
				scaleY = Math.Min(1.0, scaleY);
			}
			return new Size(width * scaleX, height * scaleY);
		}
	}
}
