/*
 * Loads a photo as a frozen BitmapSource, either from a file path or, when applytag is true, from
 * an application resource URI, and can decode it to a given pixel height. The whole image is read
 * into memory during EndInit, so the source stream can be closed before the bitmap is returned.
 * Any exception while opening or decoding swaps in a fallback image. For that, the method calls
 * itself through CollectDistributedList with a resource URI taken from a text table, full height
 * and resource mode. The small helpers below wrap each cast and framework call.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace MyFamilyTree.Exceptions
{
    internal static class PhotoThumbnailLoader
    {
        public static System.Windows.Media.Imaging.BitmapSource LoadPhotoThumbnail(object instance, int b_length, bool applytag)
        {
            // Files get these checks only; resources skip them. An empty, missing or zero-length
            // file, or one rejected by IsPrimaryExtension, returns null and not the fallback.
            if (applytag == false)
            {
                if (IsBlank(instance))
                {
                    return null;
                }

                if (FileExists(instance) == false)
                {
                    return null;
                }

                // GetLength expects a FileInfo, not a path, so the path is wrapped here. This
                // check only runs after FileExists has passed.
                if (GetLength(new System.IO.FileInfo((string)instance)) == 0L)
                {
                    return null;
                }

                if (IsImageFile(instance) == false)
                {
                    return null;
                }
            }

            try {
                Stream s;
                if (applytag == false) {
                    s = new FileStream((string)instance, FileMode.Open, FileAccess.Read);
                } else {
                    // In resource mode, instance must be an absolute URI string. Anything else
                    // makes the Uri constructor throw, which lands in the catch.
                    var ri = GetResourceStream(new System.Uri((string)instance));
                    if (ri == null)
                    {
                        s = null;
                    }
                    else
                    {
                        s = (System.IO.Stream) GetStream(ri);
                    }
                }
 
                // using accepts a null s. With no stream source set, EndInit throws, and the catch
                // supplies the fallback.
                using (s)
                {
                    var bi = new BitmapImage();
                    BeginImageInit(bi);

                    SetStreamSource(bi, s);

                    // Zero keeps the native size. A value such as 64 decodes to 64 pixels high,
                    // and because width is unset, the width is scaled to keep the aspect ratio.
                    if (b_length != 0)
                    {
                        SetDecodePixelHeight(bi, b_length);
                    }

                    // OnLoad must be set before EndImageInit so the pixels are copied while s is
                    // still open, since the using block disposes it right after.
                    SetCacheOption(bi, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);
                    EndImageInit(bi);
                    // Freezing makes the bitmap read-only so it can be shared across threads.
                    FreezeImage(bi);
                    return bi;
                }
            } catch {
                return (System.Windows.Media.Imaging.BitmapSource) CollectDistributedList(GetText(149920), 0, true);
            }   
        }
        internal static bool IsBlank(object path) {return string.IsNullOrEmpty ((string) path);}
        internal static bool FileExists(object path) {return System.IO.File.Exists ((string) path);}
        internal static long GetLength(object file) {return ((System.IO.FileInfo) file).Length;}
        internal static bool IsImageFile(object path) {return MyFamilyTree.Classes.FileExtensionChecks.IsPrimaryExtension (path);}
        internal static System.Object GetResourceStream(System.Object uri) {return System.Windows.Application.GetResourceStream ((System.Uri) uri);}
        internal static System.Object GetStream(System.Object resource) {return ((System.Windows.Resources.StreamResourceInfo) resource).Stream;}
        internal static void BeginImageInit(System.Object image) {((System.Windows.Media.Imaging.BitmapImage) image).BeginInit();}
        internal static void SetStreamSource(System.Object image, System.Object stream) {((System.Windows.Media.Imaging.BitmapImage) image).StreamSource = (System.IO.Stream) stream;}
        internal static void SetDecodePixelHeight(System.Object image, System.Int32 height) {((System.Windows.Media.Imaging.BitmapImage) image).DecodePixelHeight = height;}
        internal static void SetCacheOption(System.Object image, System.Windows.Media.Imaging.BitmapCacheOption option) {((System.Windows.Media.Imaging.BitmapImage) image).CacheOption = option;}
        internal static void EndImageInit(System.Object image) {((System.Windows.Media.Imaging.BitmapImage) image).EndInit();}
        internal static void FreezeImage(System.Object freezable) {((System.Windows.Freezable) freezable).Freeze();}
        internal static void DisposeStream(System.Object disposable) {((System.IDisposable) disposable).Dispose();}
        internal static System.Object GetText(System.Int32 id) {return MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer (id);}
        /// <summary>
        /// Re-enters LoadPhotoThumbnail; with isResource true, the fallback skips the file checks.
        /// </summary>
        internal static System.Object CollectDistributedList(System.Object path, System.Int32 height, System.Boolean isResource) {return LoadPhotoThumbnail (path, height, isResource);}
        internal static bool DestroyDistributedList() {return true;}
        internal static bool PopDistributedList() {return false;}
    }
}
