/*
 * Loads a frozen bitmap thumbnail from a picture file on disk or from an application pack
 * resource, and returns a built-in placeholder image if opening or decoding fails. For disk files,
 * quick checks on the path, existence, zero length and extension return null before any stream is
 * opened. Pack resources skip these checks and are read through the WPF application resource
 * stream.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Telvozo.MyFamilyTree
{
    static class PhotoThumbnailHelper
    {
        /// <summary>
        /// Loads a photo thumbnail from a picture file or from an application resource.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static BitmapSource LoadPhotoThumbnail(object filePath, int decodePixelHeight, bool isPack)
        {
            // These pre-checks apply only to disk paths, because a pack URI is resolved by
            // GetResourceStream rather than the file system.
            if (!isPack)
            {
                if (String.IsNullOrEmpty((string)filePath))
                    return null;

                if (!File.Exists((string)filePath))
                    return null;

                //Exits when the picture file is empty (= size is 0).
                if (new FileInfo((string)filePath).Length == 0)
                    return null;

                if (!FileExtensions.FileExtensionFilter.IsPrimaryExtension(filePath))
                    return null;
            }

            try
            {
                Stream source;
                if (!isPack)
                {
                    source = new FileStream((string)filePath, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    var streamInfo = System.Windows.Application.GetResourceStream(new Uri((string)filePath));
                    if (streamInfo == null)
                        source = null;
                    else
                        source = streamInfo.Stream;
                }

                using (Stream photo = source)
                {
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = photo;

                    // Zero keeps the image's full decoded height; 64, for example, decodes to 64
                    // pixels high, with the width scaled to keep the aspect ratio.
                    if (decodePixelHeight != 0)
                    {
                        bitmap.DecodePixelHeight = decodePixelHeight;
                    }

                    // OnLoad reads all pixels during EndInit, so the bitmap stays valid after the
                    // using block disposes the stream, and Freeze makes it usable across threads.
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.EndInit();
                    bitmap.Freeze();
                    return bitmap;
                }
            }
            catch
            {
                // Any failure in opening or decoding retries with the placeholder pack resource at
                // full size, so callers get an image instead of an exception.
                return LoadPhotoThumbnail(Properties.Resources.Website_MyFamilyTree_IndexImage_64x64_png, 0, true);
            }
        }
    }
}
