/*
 * Reads an image file, applies one edit (crop, rotate or flip, a colour matrix, brightness and
 * contrast, hue, saturation and lightness, sharpen, blur, or greying strongly red pixels around a
 * point) and writes the result to a second path through ImageHelper.TrySaveImage. The file-based
 * methods open the source read-only, decode it either with BitmapFrame or into a
 * four-byte-per-pixel WriteableBitmap, and delete the output path if anything throws. Pixel work
 * copies the bitmap into byte arrays, hands them to small job objects whose per-pixel, per-row,
 * per-column or per-channel methods run under Parallel.For or Parallel.Invoke, then writes the
 * arrays back. Colour edits build 5x5 matrices, combine them with ChainMatrices and apply them per
 * pixel. Blur approximates a Gaussian with three successive box blurs per channel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using App.MathUtilities;
using FileIo;
using Imaging;

namespace PhotoEffects
{
    /// <summary>
    /// Stateless apart from the static matrices and kernel, so every method can be called from any
    /// thread; each call builds its own job objects and buffers.
    /// </summary>
    internal class PhotoEditor
    {
        /// <summary>
        /// Colour matrices use the layout ProcessPixel reads: rows 0 to 3 weight the R, G, B and A
        /// inputs, row 4 is added as an offset, and columns 0 to 3 give the R, G, B and A outputs.
        /// </summary>
        private static readonly float[][] BaseMatrix;

        private static readonly float[][] GreyScaleMatrix;

        private static readonly float[][] SepiaToneMatrix;

        private static readonly float[][] InversionMatrix;

        private static readonly float[][] KodachromeMatrix;

        private static readonly float[][] PolaroidMatrix;

        private static readonly float[][] LomographMatrix;

        /// <summary>
        /// Read by ConvolveRow as [row][column]; its row count and the length of its first row set
        /// the vertical and horizontal radii, so both should be odd for a centred kernel.
        /// </summary>
        private static readonly float[][] SharpenKernel;

        /// <summary>
        /// Crops by fractions of the image size rather than pixels, so the same values work at any
        /// resolution.
        /// </summary>
        internal static void CropFile(object filePath, object tempFilePath, double left, double top, double width, double height)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BitmapFrame frame = BitmapFrame.Create(stream);
                    // Fractions are scaled and truncated: left 0.25 and width 0.5 on an
                    // 800-pixel-wide image give x 200 and width 400.
                    Int32Rect rect = new Int32Rect((int)(left * frame.PixelWidth), (int)(top * frame.PixelHeight), (int)(width * frame.PixelWidth), (int)(height * frame.PixelHeight));
                    // A crop under one pixel wide or high returns without writing and without
                    // deleting the output file.
                    if (rect.Width < 1 || rect.Height < 1)
                    {
                        return;
                    }

                    ImageHelper.TrySaveImage(new CroppedBitmap(frame, rect), tempFilePath);
                }
            }
            catch
            {
                // Any exception, from opening, decoding, cropping or saving, removes whatever
                // output may have been written so no partial file is left behind.
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        /// <summary>
        /// Same as CropFile but with pixel coordinates, so the frame is only decoded once the
        /// rectangle has passed the size check.
        /// </summary>
        internal static void CropFileToRect(object filePath, object tempFilePath, int x, int y, int width, int height)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Int32Rect rect = new Int32Rect(x, y, width, height);
                    if (rect.Width < 1 || rect.Height < 1)
                    {
                        return;
                    }

                    ImageHelper.TrySaveImage(new CroppedBitmap(BitmapFrame.Create(stream), rect), tempFilePath);
                }
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        /// <summary>
        /// Crops away margins measured in pixels from each edge of the decoded image.
        /// </summary>
        internal static void CropFileBetween(object filePath, object tempFilePath, int left, int right, int top, int bottom)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BitmapFrame frame = BitmapFrame.Create(stream);
                    int imageWidth = frame.PixelWidth;
                    int imageHeight = frame.PixelHeight;
                    // Width and height are what remains after the margins: an 800x600 image with
                    // left 10, right 20, top 5 and bottom 15 gives a 770x580 crop at (10, 5).
                    Int32Rect rect = new Int32Rect(left, top, imageWidth - right - left, imageHeight - bottom - top);
                    if (rect.Width < 1 || rect.Height < 1)
                    {
                        return;
                    }

                    ImageHelper.TrySaveImage(new CroppedBitmap(frame, rect), tempFilePath);
                }
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        /// <summary>
        /// Maps the rotate/flip choice to a WPF transform group and hands it to TransformFile;
        /// unlisted values write nothing.
        /// </summary>
        internal static void RotateFlipFile(object filePath, object tempFilePath, Telvozo.MyFamilyTree.PhotoRotateFlip rotateFlip)
        {
            TransformGroup group = new TransformGroup();
            switch (rotateFlip)
            {
                case Telvozo.MyFamilyTree.PhotoRotateFlip.Rotate90:
                    group.Children.Add(new RotateTransform(90d));
                    break;
                case Telvozo.MyFamilyTree.PhotoRotateFlip.Rotate180:
                    group.Children.Add(new RotateTransform(180d));
                    break;
                case Telvozo.MyFamilyTree.PhotoRotateFlip.Rotate270:
                    group.Children.Add(new RotateTransform(270d));
                    break;
                case Telvozo.MyFamilyTree.PhotoRotateFlip.RotateNoneFlipX:
                    group.Children.Add(new ScaleTransform(-1d, 1d, 0.5d, 0.5d));
                    break;
                // TransformGroup applies its children in order, so the rotation happens before the
                // horizontal mirror.
                case Telvozo.MyFamilyTree.PhotoRotateFlip.Rotate180FlipX:
                    group.Children.Add(new RotateTransform(180d));
                    group.Children.Add(new ScaleTransform(-1d, 1d, 0.5d, 0.5d));
                    break;
                case Telvozo.MyFamilyTree.PhotoRotateFlip.Rotate90FlipX:
                    group.Children.Add(new RotateTransform(90d));
                    group.Children.Add(new ScaleTransform(-1d, 1d, 0.5d, 0.5d));
                    break;
                case Telvozo.MyFamilyTree.PhotoRotateFlip.Rotate270FlipX:
                    group.Children.Add(new RotateTransform(270d));
                    group.Children.Add(new ScaleTransform(-1d, 1d, 0.5d, 0.5d));
                    break;
                case Telvozo.MyFamilyTree.PhotoRotateFlip.RotateNoneFlipY:
                    group.Children.Add(new ScaleTransform(1d, -1d, 0.5d, 0.5d));
                    break;
                // Any other value returns before a file is opened, leaving the output path
                // untouched.
                default:
                    return;
            }

            TransformFile(filePath, tempFilePath, group);
        }

        /// <summary>
        /// Picks one of the static colour matrices and applies it through ApplyMatrixFile; unlisted
        /// colours write nothing and leave the output path untouched.
        /// </summary>
        internal static void ApplyColorEffect(object filePath, object tempFilePath, Telvozo.MyFamilyTree.PhotoColor color)
        {
            float[][] matrix;
            switch (color)
            {
                case Telvozo.MyFamilyTree.PhotoColor.GreyScale:
                    matrix = GreyScaleMatrix;
                    break;
                case Telvozo.MyFamilyTree.PhotoColor.SepiaTone:
                    matrix = SepiaToneMatrix;
                    break;
                case Telvozo.MyFamilyTree.PhotoColor.Kodachrome:
                    matrix = KodachromeMatrix;
                    break;
                case Telvozo.MyFamilyTree.PhotoColor.Lomograph:
                    matrix = LomographMatrix;
                    break;
                case Telvozo.MyFamilyTree.PhotoColor.Polaroid:
                    matrix = PolaroidMatrix;
                    break;
                case Telvozo.MyFamilyTree.PhotoColor.Inversion:
                    matrix = InversionMatrix;
                    break;
                default:
                    return;
            }

            ApplyMatrixFile(filePath, tempFilePath, matrix);
        }

        /// <summary>
        /// Brightness and contrast are both given in hundredths, so 50 means 0.5; see
        /// CreateContrastMatrix for how they combine.
        /// </summary>
        internal static void Contrast(object filePath, object tempFilePath
            , float valueBrightness, float valueContrast)
        {
            float[][] matrix = CreateContrastMatrix(valueBrightness, valueContrast);
            ApplyMatrixFile(filePath, tempFilePath, matrix);
        }

        /// <summary>
        /// Hue is in degrees; saturation and lightness are in hundredths, combined by
        /// CreateHslMatrix.
        /// </summary>
        internal static void Hue(object filePath, object tempFilePath
            , float valueHue, float valueSaturation, float valueLightness)
        {
            float[][] matrix = CreateHslMatrix(valueHue, valueSaturation, valueLightness);
            ApplyMatrixFile(filePath, tempFilePath, matrix);
        }

        /// <summary>
        /// Sharpens by blending the centre pixel with the kernel's weighted sum, writing the result
        /// to the output path.
        /// </summary>
        internal static void ApplySharpenFile(object filePath, object tempFilePath, float sharpness)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    WriteableBitmap bitmap = DecodeWriteable(stream);
                    // Sharpness 10 gives amount -1, so the call uses scale -1/16 and offset 2:
                    // twice the centre minus a sixteenth of the weighted sum. Sharpness 0 gives
                    // scale 0 and offset 1, leaving pixels as they were.
                    float amount = sharpness * -1f / 10f;
                    Convolve(bitmap, SharpenKernel, amount / 16f, 1f - amount);
                    ImageHelper.TrySaveImage(bitmap, tempFilePath);
                }
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        /// <summary>
        /// Gaussian blur whose strength is given on a scale where 100 maps to sigma 6.
        /// </summary>
        internal static void ApplyGaussianBlurFile(object filePath, object tempFilePath, float blur)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    WriteableBitmap bitmap = DecodeWriteable(stream);
                    // The blur value is turned into sigma here: blur 50 gives 50 * 6 / 100 = 3.
                    BlurBitmapInPlace(bitmap, blur * 6f / 100f);
                    ImageHelper.TrySaveImage(bitmap, tempFilePath);
                }
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        internal static void SoftenFile(object filePath, object tempFilePath)
        {
            // The blur value is chosen so that the blur-to-sigma mapping gives sigma 4, the same
            // sigma that SoftenBitmap passes straight in.
            ApplyGaussianBlurFile(filePath, tempFilePath, 4f * 100f / 6f);
        }

        /// <summary>
        /// Blurs an already decoded bitmap in place with sigma 4; the argument must be a
        /// WriteableBitmap in a four-byte-per-pixel format, as DecodeWriteable produces.
        /// </summary>
        internal static void SoftenBitmap(object bitmap)
        {
            BlurBitmapInPlace((WriteableBitmap)bitmap, 4f);
        }

        /// <summary>
        /// x and y are fractions of the image size marking where the red-pixel greying in
        /// FillRegion starts.
        /// </summary>
        internal static void ApplyMosaicFile(object filePath, object tempFilePath, double x, double y)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    WriteableBitmap bitmap = DecodeWriteable(stream);
                    // Fractions become pixel positions: x 0.5 on an 800-pixel-wide image gives
                    // 400, truncated to an int below.
                    x *= bitmap.PixelWidth;
                    y *= bitmap.PixelHeight;
                    // Depth 1 marks the starting pixel, and the start point doubles as the origin
                    // that limits how far the fill may spread.
                    FillRegion(bitmap, 1, (int)x, (int)y, (int)x, (int)y);
                    ImageHelper.TrySaveImage(bitmap, tempFilePath);
                }
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        /// <summary>
        /// Recursively greys strongly red pixels spreading outward from the origin, writing each
        /// change straight into the bitmap.
        /// </summary>
        private static void FillRegion(WriteableBitmap bitmap, int depth, int x, int y, int originX, int originY)
        {
            int redThreshold = 20;
            // Caps recursion at 400 levels so the call stack stays bounded.
            if (depth > 400)
            {
                return;
            }

            // Stops at any pixel more than 20 pixels (Euclidean) from the origin, keeping the fill
            // inside a circle of that radius.
            if (Math.Pow(originX - x, 2d) + Math.Pow(originY - y, 2d) > Math.Pow(20d, 2d))
            {
                return;
            }

            Color color = ReadPixelColor(bitmap, x, y);
            // GetHueByte returns HSV saturation scaled to 0 to 255, so the test below also needs a
            // well saturated colour.
            int saturation = GetHueByte(color);
            // R 200, G 120, B 100 passes: 200 - 120 = 80 exceeds 20, and saturation (0.784 -
            // 0.392) / 0.784 = 0.5 gives 127, above 100.
            if (color.R - Math.Max(color.B, color.G) > redThreshold && saturation > 100)
            {
                // Replaces the pixel with the mean of its channels, fully opaque; for the example
                // above (200 + 120 + 100) / 3 = 140. A greyed pixel no longer passes the red test,
                // so revisiting it ends that branch.
                byte grey = (byte)((color.R + color.G + color.B) / 3);
                WritePixelColor(bitmap, grey, grey, grey, 255, x, y);
            }
            else if (depth > 1)
            {
                // Past the starting pixel, a non-red pixel ends the branch; only the origin
                // spreads to its neighbours whether or not it was red.
                return;
            }

            // Neighbour bounds are clamped so the 3x3 block around the pixel never reaches outside
            // the image.
            int minX = Math.Max(x - 1, 0);
            int maxX = Math.Min(x + 1, bitmap.PixelWidth - 1);
            int minY = Math.Max(y - 1, 0);
            int maxY = Math.Min(y + 1, bitmap.PixelHeight - 1);
            for (int nextX = minX; nextX <= maxX; nextX++)
            {
                for (int nextY = minY; nextY <= maxY; nextY++)
                {
                    if (nextX != 0 || nextY != 0)
                    {
                        FillRegion(bitmap, depth + 1, nextX, nextY, originX, originY);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the file into a WriteableBitmap, runs the colour matrix over every pixel, saves
        /// the result and deletes the output path on any exception.
        /// </summary>
        private static void ApplyMatrixFile(object filePath, object tempFilePath, float[][] matrix)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    WriteableBitmap bitmap = DecodeWriteable(stream);
                    ApplyMatrix(bitmap, matrix);
                    ImageHelper.TrySaveImage(bitmap, tempFilePath);
                }
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        /// <summary>
        /// Copies the pixels out, transforms each pixel independently in parallel, and writes the
        /// whole buffer back in one call.
        /// </summary>
        private static void ApplyMatrix(WriteableBitmap bitmap, float[][] matrix)
        {
            ColorMatrixJob job = new ColorMatrixJob();
            job.Matrix = matrix;
            int width = bitmap.PixelWidth;
            int height = bitmap.PixelHeight;
            // The copy uses the back buffer's stride, while ProcessPixel finds pixel i at byte i *
            // 4, so rows are expected to be packed at four bytes per pixel.
            int stride = bitmap.BackBufferStride;
            int length = stride * height;
            int pixelCount = width * height;
            job.Pixels = new byte[length];
            bitmap.CopyPixels(job.Pixels, stride, 0);
            // Each iteration reads and writes only its own four bytes, so the parallel loop shares
            // no written data between pixels.
            Parallel.For(0, pixelCount, new Action<int>(job.ProcessPixel));
            bitmap.WritePixels(new Int32Rect(0, 0, width, height), job.Pixels, stride, 0);
        }

        /// <summary>
        /// Renders the decoded frame through the given transform and saves it; any exception
        /// deletes the output path.
        /// </summary>
        private static void TransformFile(object filePath, object tempFilePath, Transform transform)
        {
            try
            {
                using (FileStream stream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    ImageHelper.TrySaveImage(new TransformedBitmap(BitmapFrame.Create(stream), transform), tempFilePath);
                }
            }
            catch
            {
                FileHelpers.DeleteFileIfNotBlank(tempFilePath);
            }
        }

        /// <summary>
        /// Copies the pixels into separate source and destination buffers, computes each pixel from
        /// source neighbours in parallel, then writes the destination back.
        /// </summary>
        private static void Convolve(WriteableBitmap bitmap, float[][] kernel, float scale, float offset)
        {
            ConvolutionJob job = new ConvolutionJob();
            job.Kernel = kernel;
            job.Scale = scale;
            job.Offset = offset;
            int width = bitmap.PixelWidth;
            int height = bitmap.PixelHeight;
            job.Stride = bitmap.BackBufferStride;
            job.Length = height * job.Stride;
            // Radii are half the kernel size rounded down: a 3x3 kernel gives radius 1 in each
            // direction.
            int rows = job.Kernel.GetLength(0);
            int columns = job.Kernel[0].Length;
            job.VerticalRadius = (rows - 1) / 2;
            job.HorizontalRadius = (columns - 1) / 2;
            job.Source = new byte[job.Length];
            job.Destination = new byte[job.Length];
            // Source stays unchanged during the parallel pass so each pixel reads its neighbours'
            // original values, not ones already rewritten.
            bitmap.CopyPixels(job.Source, job.Stride, 0);
            // Destination starts as a copy because ConvolveRow writes only the blue, green and red
            // bytes; the fourth byte keeps its original value from this copy.
            bitmap.CopyPixels(job.Destination, job.Stride, 0);
            // One iteration per four-byte pixel across the whole buffer, stride padding included.
            Parallel.For(0, job.Length / 4, new Action<int>(job.ConvolveRow));
            bitmap.WritePixels(new Int32Rect(0, 0, width, height), job.Destination, job.Stride, 0);
        }

        /// <summary>
        /// Splits the interleaved pixels into four byte planes, blurs each plane concurrently, then
        /// interleaves the results back into the bitmap.
        /// </summary>
        private static void BlurBitmapInPlace(WriteableBitmap bitmap, float radius)
        {
            GaussianBlurJob job = new GaussianBlurJob();
            job.Radius = radius;
            job.Width = bitmap.PixelWidth;
            job.Height = bitmap.PixelHeight;
            int stride = bitmap.BackBufferStride;
            int length = stride * job.Height;
            int pixelCount = job.Width * job.Height;
            job.Interleaved = new byte[length];
            job.OutputInterleaved = new byte[length];
            bitmap.CopyPixels(job.Interleaved, stride, 0);
            job.FirstChannel = new byte[pixelCount];
            job.SecondChannel = new byte[pixelCount];
            job.ThirdChannel = new byte[pixelCount];
            job.FourthChannel = new byte[pixelCount];
            // Each index copies its pixel's four bytes into the four planes, so the planes hold
            // one byte per pixel in row order.
            Parallel.For(0, pixelCount, new Action<int>(job.SplitChannels));
            job.FirstChannelBlurred = new byte[pixelCount];
            job.SecondChannelBlurred = new byte[pixelCount];
            job.ThirdChannelBlurred = new byte[pixelCount];
            job.FourthChannelBlurred = new byte[pixelCount];
            // The four channel blurs share no arrays, so they can run concurrently; the unblurred
            // plane arrays are overwritten as scratch space during the blur.
            Parallel.Invoke(new Action(job.BlurFirstChannel), new Action(job.BlurSecondChannel), new Action(job.BlurThirdChannel), new Action(job.BlurFourthChannel));
            // Merging runs only after all four blurs finish, since Parallel.Invoke returns when
            // every action has completed.
            Parallel.For(0, pixelCount, new Action<int>(job.MergeChannels));
            bitmap.WritePixels(new Int32Rect(0, 0, job.Width, job.Height), job.OutputInterleaved, stride, 0);
        }

        /// <summary>
        /// Approximates a Gaussian of the given sigma with three box blurs, ping-ponging between
        /// the two arrays so the final pass leaves its result in target and source holds leftovers.
        /// </summary>
        private static void GaussianBlurChannel(byte[] source, byte[] target, float radius, int width, int height)
        {
            // For sigma 4 the box sizes come out as 7, 7 and 9, giving radii 3, 3 and 4 below.
            int[] boxes = CreateBoxSizes(radius, 3);
            BoxBlur(source, target, width, height, (boxes[0] - 1) / 2);
            BoxBlur(target, source, width, height, (boxes[1] - 1) / 2);
            BoxBlur(source, target, width, height, (boxes[2] - 1) / 2);
        }

        /// <summary>
        /// Chooses count odd box widths, some of one size and the rest two larger, whose repeated
        /// box blurs together approximate a Gaussian with the given sigma.
        /// </summary>
        private static int[] CreateBoxSizes(float sigma, int count)
        {
            // The lower width is the largest odd integer not above the square root: sigma 4, count
            // 3 gives sqrt(12 * 16 / 3 + 1) = sqrt(65) = 8.06, floored to 8, then made odd as 7.
            int lower = (int)Math.Floor(Math.Sqrt((double)(12f * sigma * sigma / count + 1f)));
            if (lower % 2 == 0)
            {
                lower--;
            }

            int upper = lower + 2;
            // Number of boxes that take the lower width: for sigma 4 and lower 7, (192 - 147 - 84
            // - 9) / -32 = 1.5, which Math.Round takes to 2, so the widths are 7, 7, 9.
            double split = Math.Round((double)(12f * sigma * sigma - count * lower * lower - 4 * count * lower - 3 * count) / (double)(-4 * lower - 4));
            List<int> sizes = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                sizes.Add(i < split ? lower : upper);
            }

            return sizes.ToArray();
        }

        /// <summary>
        /// Blurs one plane with a square box of the given radius as a horizontal pass followed by a
        /// vertical pass; the result ends in target and source is overwritten with the horizontal
        /// result.
        /// </summary>
        private static void BoxBlur(byte[] source, byte[] target, int width, int height, int radius)
        {
            // The input is copied first because the horizontal pass writes into source, so it
            // needs an unchanged copy to read from.
            for (int i = 0; i < source.Length; i++)
            {
                target[i] = source[i];
            }

            BoxBlurHorizontal(target, source, width, height, radius);
            BoxBlurVertical(source, target, width, height, radius);
        }

        /// <summary>
        /// Runs one sliding-window blur per row in parallel; rows share no bytes, so the writes
        /// never overlap.
        /// </summary>
        private static void BoxBlurHorizontal(byte[] source, byte[] target, int width, int height, int radius)
        {
            HorizontalBoxBlurJob job = new HorizontalBoxBlurJob();
            job.Width = width;
            job.Radius = radius;
            job.Source = source;
            job.Destination = target;
            // Each output is the mean of 2 * radius + 1 samples; radius 0 gives scale 1 and copies
            // the row unchanged.
            job.Scale = 1d / (job.Radius + job.Radius + 1);
            Parallel.For(0, height, new Action<int>(job.BlurRow));
        }

        /// <summary>
        /// Same sliding-window blur down each column; the job's Stride holds the row length and its
        /// Width holds the column length.
        /// </summary>
        private static void BoxBlurVertical(byte[] source, byte[] target, int width, int height, int radius)
        {
            VerticalBoxBlurJob job = new VerticalBoxBlurJob();
            job.Radius = radius;
            job.Stride = width;
            job.Source = source;
            job.Width = height;
            job.Destination = target;
            job.Scale = 1d / (job.Radius + job.Radius + 1);
            Parallel.For(0, job.Stride, new Action<int>(job.BlurColumn));
        }

        /// <summary>
        /// Decodes the stream and converts it to a format with four bytes per pixel, which every
        /// pixel job here assumes.
        /// </summary>
        private static WriteableBitmap DecodeWriteable(Stream stream)
        {
            BitmapSource source = BitmapFrame.Create(stream);
            PixelFormat format = source.Format;
            // Formats listed here carry alpha and become Bgra32 so transparency is kept; every
            // other format becomes Bgr32, whose fourth byte is not alpha.
            if (format == PixelFormats.Bgra32
                || format == PixelFormats.Prgba64
                || format == PixelFormats.Pbgra32
                || format == PixelFormats.Prgba128Float
                || format == PixelFormats.Rgba128Float
                || format == PixelFormats.Rgba64)
            {
                format = PixelFormats.Bgra32;
            }
            else
            {
                format = PixelFormats.Bgr32;
            }

            // The format converter is given the source palette so indexed images convert with
            // their own colours, and an alpha threshold of 0.
            return new WriteableBitmap(new FormatConvertedBitmap(source, format, source.Palette, 0d));
        }

        /// <summary>
        /// Copies the single pixel at (x, y); the four bytes are in blue, green, red, alpha order,
        /// as in Bgra32 and Bgr32.
        /// </summary>
        private static Color ReadPixelColor(BitmapSource bitmap, int x, int y)
        {
            byte[] pixel = new byte[4];
            bitmap.CopyPixels(new Int32Rect(x, y, 1, 1), pixel, 4, 0);
            return Color.FromArgb(pixel[3], pixel[2], pixel[1], pixel[0]);
        }

        /// <summary>
        /// Writes one pixel back in the same blue, green, red, alpha byte order that ReadPixelColor
        /// reads.
        /// </summary>
        private static void WritePixelColor(WriteableBitmap bitmap, byte blue, byte green, byte red, byte alpha, int x, int y)
        {
            byte[] pixel = new byte[]
            {
                blue,
                green,
                red,
                alpha
            };
            bitmap.WritePixels(new Int32Rect(x, y, 1, 1), pixel, 4, 0);
        }

        /// <summary>
        /// Builds separate hue, saturation and lightness matrices and combines them into one matrix
        /// for ProcessPixel.
        /// </summary>
        private static float[][] CreateHslMatrix(float hue, float saturation, float lightness)
        {
            float lumR = 0.213f;
            float lumG = 0.715f;
            float lumB = 0.072f;
            // Hue 0 gives cos 1 and sin 0, which makes the hue matrix the identity: each diagonal
            // entry sums to 1 and each off-diagonal entry cancels to 0.
            float cos = (float)Math.Cos(hue * 3.141592653589793 / 180d);
            float sin = (float)Math.Sin(hue * 3.141592653589793 / 180d);
            float[][] hueMatrix = new float[][]
            {
                new float[]
                {
                    lumR + cos * (1f - lumR) + sin * -lumR,
                    lumR + cos * -lumR + sin * 0.143f,
                    lumR + cos * -lumR + sin * -(1f - lumR),
                    0f,
                    0f
                },
                new float[]
                {
                    lumG + cos * -lumG + sin * -lumG,
                    lumG + cos * (1f - lumG) + sin * 0.14f,
                    lumG + cos * -lumG + sin * lumG,
                    0f,
                    0f
                },
                new float[]
                {
                    lumB + cos * -lumB + sin * (1f - lumB),
                    lumB + cos * -lumB + sin * -0.283f,
                    lumB + cos * (1f - lumB) + sin * lumB,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    0f,
                    1f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    0f,
                    0f,
                    1f
                }
            };

            // Positive saturation is amplified three times: saturation 50 gives factor 2.5, while
            // -100 gives factor 0, where every output channel becomes the same weighted sum of R,
            // G and B, i.e. grey.
            float factor = 1f + ((saturation > 0f) ? (3f * saturation * 0.01f) : (saturation * 0.01f));
            float red = (1f - factor) * 0.3086f;
            float green = (1f - factor) * 0.6094f;
            float blue = (1f - factor) * 0.082f;
            float[][] saturationMatrix = new float[][]
            {
                new float[]
                {
                    red + factor,
                    red,
                    red,
                    0f,
                    0f
                },
                new float[]
                {
                    green,
                    green + factor,
                    green,
                    0f,
                    0f
                },
                new float[]
                {
                    blue,
                    blue,
                    blue + factor,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    0f,
                    1f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    0f,
                    0f,
                    1f
                }
            };

            // Lightness sits in the offset row, so 20 adds 0.2 to each colour channel's linear
            // ScRGB value.
            float shift = lightness * 0.01f;
            float[][] lightnessMatrix = new float[][]
            {
                new float[]
                {
                    1f,
                    0f,
                    0f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    1f,
                    0f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    1f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    0f,
                    1f,
                    0f
                },
                new float[]
                {
                    shift,
                    shift,
                    shift,
                    0f,
                    1f
                }
            };

            // Because ChainMatrices returns second times first, each pixel passes through
            // saturation, then lightness, then hue, then BaseMatrix.
            return ChainMatrices(ChainMatrices(ChainMatrices(BaseMatrix, hueMatrix), lightnessMatrix), saturationMatrix);
        }

        /// <summary>
        /// Contrast scales each colour channel about the midpoint 0.5, and brightness then adds a
        /// constant, both in hundredths.
        /// </summary>
        private static float[][] CreateContrastMatrix(float brightness, float contrast)
        {
            // Contrast 50 gives scale 1.5 and offset -0.25, so a value v becomes 1.5v - 0.25; 0.5
            // stays at 0.5 while values above it rise and values below it fall.
            float scale = 1f + contrast * 0.01f;
            float offset = 0.5f * (1f - scale);
            float[][] contrastMatrix = new float[][]
            {
                new float[]
                {
                    scale,
                    0f,
                    0f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    scale,
                    0f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    scale,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    0f,
                    1f,
                    0f
                },
                new float[]
                {
                    offset,
                    offset,
                    offset,
                    0f,
                    1f
                }
            };

            // Brightness 20 adds 0.2 to each colour channel after any shift from the contrast
            // matrix's offset row.
            float shift = brightness * 0.01f;
            float[][] brightnessMatrix = new float[][]
            {
                new float[]
                {
                    1f,
                    0f,
                    0f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    1f,
                    0f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    1f,
                    0f,
                    0f
                },
                new float[]
                {
                    0f,
                    0f,
                    0f,
                    1f,
                    0f
                },
                new float[]
                {
                    shift,
                    shift,
                    shift,
                    0f,
                    1f
                }
            };

            // The result is brightness times contrast times BaseMatrix, so each pixel gets the
            // brightness shift before the contrast scaling.
            return ChainMatrices(ChainMatrices(BaseMatrix, contrastMatrix), brightnessMatrix);
        }

        /// <summary>
        /// Multiplies two 5x5 matrices as second times first; with ProcessPixel treating a pixel as
        /// a row vector, the result applies second's transform before first's.
        /// </summary>
        private static float[][] ChainMatrices(float[][] first, float[][] second)
        {
            float[][] result = new float[][]
            {
                new float[5],
                new float[5],
                new float[5],
                new float[5],
                new float[5]
            };

            for (int row = 0; row < 5; row++)
            {
                for (int column = 0; column < 5; column++)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        // Entry [row][column] is row of second dotted with column of first.
                        result[row][column] += second[row][k] * first[k][column];
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns HSV saturation, (max - min) / max of the three channels, scaled to 0 to 255;
        /// pure red gives 255 and any grey gives 0.
        /// </summary>
        internal static int GetHueByte(Color color)
        {
            double red = color.R / 255d;
            double green = color.G / 255d;
            double blue = color.B / 255d;
            double min = MathHelpers.Min(red, green, blue);
            double max = MathHelpers.Max(red, green, blue);
            double delta = max - min;
            double saturation;
            // Black and grey pixels are given zero saturation so there is no division by a zero
            // max.
            if (max == 0d || delta == 0d)
            {
                saturation = 0d;
            }
            else
            {
                saturation = delta / max;
            }

            // Scaled and truncated: saturation 0.5 gives 127.
            return (int)(saturation * 255d);
        }

        /// <summary>
        /// Per-pixel job for ApplyMatrix; Pixels is shared by all iterations, but each index
        /// touches only its own four bytes.
        /// </summary>
        private sealed class ColorMatrixJob
        {
            public byte[] Pixels;
            public float[][] Matrix;

            internal void ProcessPixel(int i)
            {
                // Bytes are stored blue, green, red, alpha, so they are reversed into FromArgb's
                // alpha, red, green, blue order.
                Color source = Color.FromArgb(Pixels[i * 4 + 3], Pixels[i * 4 + 2], Pixels[i * 4 + 1], Pixels[i * 4]);
                // The matrix works on the linear ScRGB values, not the stored bytes; FromScRgb
                // takes alpha first, hence column 3 comes before columns 0 to 2.
                Color result = Color.FromScRgb(
                    source.ScR * Matrix[0][3] + source.ScG * Matrix[1][3] + source.ScB * Matrix[2][3] + source.ScA * Matrix[3][3] + Matrix[4][3],
                    source.ScR * Matrix[0][0] + source.ScG * Matrix[1][0] + source.ScB * Matrix[2][0] + source.ScA * Matrix[3][0] + Matrix[4][0],
                    source.ScR * Matrix[0][1] + source.ScG * Matrix[1][1] + source.ScB * Matrix[2][1] + source.ScA * Matrix[3][1] + Matrix[4][1],
                    source.ScR * Matrix[0][2] + source.ScG * Matrix[1][2] + source.ScB * Matrix[2][2] + source.ScA * Matrix[3][2] + Matrix[4][2]);
                // Reads the byte channels of the new colour back in blue, green, red, alpha order.
                Pixels[i * 4] = result.B;
                Pixels[i * 4 + 1] = result.G;
                Pixels[i * 4 + 2] = result.R;
                Pixels[i * 4 + 3] = result.A;
            }
        }

        /// <summary>
        /// State for one convolution pass; Source is read only and Destination is written one pixel
        /// per iteration.
        /// </summary>
        private sealed class ConvolutionJob
        {
            public int VerticalRadius;
            public int HorizontalRadius;
            public int Stride;
            public int Length;
            public float[][] Kernel;
            public byte[] Source;
            public byte[] Destination;
            public float Scale;
            public float Offset;

            /// <summary>
            /// Despite its name this handles one pixel: i indexes the four-byte pixel at byte i *
            /// 4.
            /// </summary>
            internal void ConvolveRow(int i)
            {
                float blue = 0f;
                float green = 0f;
                float red = 0f;
                int index = i * 4;
                // x steps across columns (four bytes each) and y steps across rows (one stride
                // each); each weight is taken from Kernel[x + VerticalRadius][y +
                // HorizontalRadius].
                for (int x = -VerticalRadius; x <= VerticalRadius; x++)
                {
                    for (int y = -HorizontalRadius; y <= HorizontalRadius; y++)
                    {
                        int position = index + y * Stride + x * 4;
                        // A neighbour position outside the buffer is replaced by the centre pixel,
                        // so edge pixels reuse their own value instead of reading out of range.
                        if (position < 0 || position >= Length)
                        {
                            position = index;
                        }

                        float weight = Kernel[x + VerticalRadius][y + HorizontalRadius];
                        blue += Source[position] * weight;
                        green += Source[position + 1] * weight;
                        red += Source[position + 2] * weight;
                    }
                }

                // Result is Scale times the weighted sum plus Offset times the original channel,
                // clamped to 0 to 255 before the byte cast; the fourth byte is left as copied in.
                Destination[index] = (byte)MathHelpers.Clamp<float>(Scale * blue + Offset * Source[index], 0f, 255f);
                Destination[index + 1] = (byte)MathHelpers.Clamp<float>(Scale * green + Offset * Source[index + 1], 0f, 255f);
                Destination[index + 2] = (byte)MathHelpers.Clamp<float>(Scale * red + Offset * Source[index + 2], 0f, 255f);
            }
        }

        /// <summary>
        /// Shared state for BlurBitmapInPlace: one interleaved input, four planes and their blurred
        /// outputs, and one interleaved output.
        /// </summary>
        private sealed class GaussianBlurJob
        {
            public byte[] FirstChannel;
            public byte[] Interleaved;
            public byte[] SecondChannel;
            public byte[] ThirdChannel;
            public byte[] FourthChannel;
            public byte[] FirstChannelBlurred;
            public float Radius;
            public int Width;
            public int Height;
            public byte[] SecondChannelBlurred;
            public byte[] ThirdChannelBlurred;
            public byte[] FourthChannelBlurred;
            public byte[] OutputInterleaved;

            /// <summary>
            /// Byte index is i * 4, so rows are expected to have no stride padding.
            /// </summary>
            internal void SplitChannels(int i)
            {
                int index = i * 4;
                FirstChannel[i] = Interleaved[index];
                SecondChannel[i] = Interleaved[index + 1];
                ThirdChannel[i] = Interleaved[index + 2];
                FourthChannel[i] = Interleaved[index + 3];
            }

            /// <summary>
            /// Each of these four methods blurs one plane into its own output array, so they can
            /// run side by side.
            /// </summary>
            internal void BlurFirstChannel()
            {
                GaussianBlurChannel(FirstChannel, FirstChannelBlurred, Radius, Width, Height);
            }

            internal void BlurSecondChannel()
            {
                GaussianBlurChannel(SecondChannel, SecondChannelBlurred, Radius, Width, Height);
            }

            internal void BlurThirdChannel()
            {
                GaussianBlurChannel(ThirdChannel, ThirdChannelBlurred, Radius, Width, Height);
            }

            internal void BlurFourthChannel()
            {
                GaussianBlurChannel(FourthChannel, FourthChannelBlurred, Radius, Width, Height);
            }

            /// <summary>
            /// Writes the four blurred planes back into their byte positions in the interleaved
            /// output.
            /// </summary>
            internal void MergeChannels(int i)
            {
                int index = i * 4;
                OutputInterleaved[index] = FirstChannelBlurred[i];
                OutputInterleaved[index + 1] = SecondChannelBlurred[i];
                OutputInterleaved[index + 2] = ThirdChannelBlurred[i];
                OutputInterleaved[index + 3] = FourthChannelBlurred[i];
            }
        }

        /// <summary>
        /// Sliding-window box blur along one row of a single-byte-per-pixel plane.
        /// </summary>
        private sealed class HorizontalBoxBlurJob
        {
            public int Width;
            public int Radius;
            public byte[] Source;
            public byte[] Destination;
            public double Scale;

            /// <summary>
            /// Keeps a running sum of the 2 * Radius + 1 samples around each position and updates
            /// it by adding the entering sample and removing the leaving one, so each row costs the
            /// same at any radius.
            /// </summary>
            internal void BlurRow(int i)
            {
                int index = i * Width;
                int left = index;
                int right = index + Radius;
                byte first = Source[index];
                byte last = Source[index + Width - 1];
                // The window starts with Radius + 1 copies of the first sample plus the first
                // Radius samples, treating positions left of the row as copies of its first pixel.
                int sum = (Radius + 1) * first;
                for (int j = 0; j < Radius; j++)
                {
                    sum += Source[index + j];
                }

                // Left edge: each step adds a real sample on the right and drops a padding copy of
                // first. With radius 1 and row 10, 20, 30 the sum 30 becomes 40, a mean of 13.
                for (int j = 0; j <= Radius; j++)
                {
                    sum += Source[right++] - first;
                    Destination[index++] = (byte)Math.Round(sum * Scale);
                }

                // Middle: both window ends are real samples.
                for (int j = Radius + 1; j < Width - Radius; j++)
                {
                    sum += Source[right++] - Source[left++];
                    Destination[index++] = (byte)Math.Round(sum * Scale);
                }

                // Right edge: samples past the row end count as copies of the last pixel; the
                // example row ends with 80 / 3, rounded to 27.
                for (int j = Width - Radius; j < Width; j++)
                {
                    sum += last - Source[left++];
                    Destination[index++] = (byte)Math.Round(sum * Scale);
                }
            }
        }

        /// <summary>
        /// Same sliding-window blur as the horizontal job but stepping Stride bytes between
        /// samples, so it runs down one column.
        /// </summary>
        private sealed class VerticalBoxBlurJob
        {
            public int Radius;
            public int Stride;
            public byte[] Source;
            public int Width;
            public byte[] Destination;
            public double Scale;

            /// <summary>
            /// i is the column index, so the first sample is at byte i and each step moves one row
            /// down.
            /// </summary>
            internal void BlurColumn(int i)
            {
                int index = i;
                int left = index;
                // Right edge of the window starts Radius rows below the first sample.
                int right = index + Radius * Stride;
                byte first = Source[index];
                // Last sample of the column: Width here is the column length, so this is its final
                // row.
                byte last = Source[index + Stride * (Width - 1)];
                int sum = (Radius + 1) * first;
                for (int j = 0; j < Radius; j++)
                {
                    sum += Source[index + j * Stride];
                }

                for (int j = 0; j <= Radius; j++)
                {
                    sum += Source[right] - first;
                    Destination[index] = (byte)Math.Round(sum * Scale);
                    right += Stride;
                    index += Stride;
                }

                for (int j = Radius + 1; j < Width - Radius; j++)
                {
                    sum += Source[right] - Source[left];
                    Destination[index] = (byte)Math.Round(sum * Scale);
                    left += Stride;
                    right += Stride;
                    index += Stride;
                }

                for (int j = Width - Radius; j < Width; j++)
                {
                    sum += last - Source[left];
                    Destination[index] = (byte)Math.Round(sum * Scale);
                    left += Stride;
                    index += Stride;
                }
            }
        }
    }
}
