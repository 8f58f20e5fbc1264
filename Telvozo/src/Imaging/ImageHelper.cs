using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FileCaching;
using Microsoft.Win32;

namespace Imaging
{
    /// <summary>
    /// Loads, saves and measures images for reports, exports, drops and packaged photos.
    /// </summary>
    internal static class ImageHelper
    {
        /// <summary>
        /// The patterns of the image files the program opens, for the image filter of the file
        /// dialog (a hidden string).
        /// </summary>
        internal static string SupportedFiles
        {
            get { return (string)global::MyFamilyTree.Workers.CustomerCustomer.DeleteGenericInitializer(193526); }
        }

        /// <summary>
        /// Saves the bitmap as one frame, the encoder chosen by the file's extension (PNG when the
        /// extension is not known). Any failure gives false.
        /// </summary>
        internal static bool TrySaveImage(object bitmap, object path)
        {
            try
            {
                BitmapEncoder encoder = CreateEncoder(Path.GetExtension((string)path));
                encoder.Frames.Add(BitmapFrame.Create((BitmapSource)bitmap));
                using (var stream = new FileStream((string)path, FileMode.Create, FileAccess.Write))
                {
                    encoder.Save(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static BitmapEncoder CreateEncoder(string extension)
        {
            switch ((extension ?? string.Empty).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return new JpegBitmapEncoder();
                case ".bmp":
                    return new BmpBitmapEncoder();
                case ".gif":
                    return new GifBitmapEncoder();
                case ".tif":
                case ".tiff":
                    return new TiffBitmapEncoder();
                case ".wdp":
                case ".jxr":
                    return new WmpBitmapEncoder();
                default:
                    return new PngBitmapEncoder();
            }
        }

        /// <summary>
        /// Loads one of the program's own images, decoded at the given pixel width; null when it
        /// cannot be read.
        /// </summary>
        internal static object LoadImage(object name, int size)
        {
            try
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new Uri("pack://application:,,,/MyFamilyTree;component/Images/" + (string)name);
                bitmap.DecodePixelWidth = size;
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.EndInit();
                bitmap.Freeze();
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes one of the program's own images, at the given pixel width, to a file.
        /// </summary>
        internal static bool ExportImage(object name, int size, object path)
        {
            var bitmap = LoadImage(name, size);
            return bitmap != null && TrySaveImage(bitmap, path);
        }

        /// <summary>
        /// The image file as PNG data in a data URI, so a page can hold it without a separate
        /// file; null when the file cannot be read.
        /// </summary>
        internal static string ConvertToPngBase64(object path)
        {
            try
            {
                BitmapFrame frame;
                using (var stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                }
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(frame);
                using (var output = new MemoryStream())
                {
                    encoder.Save(output);
                    return "data:image/png;base64," + Convert.ToBase64String(output.ToArray());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The pixel width and height of an image file, read from its header; both null when the
        /// file cannot be read.
        /// </summary>
        internal static (int?, int?) ReadImageDimensions(object path)
        {
            try
            {
                using (var stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BitmapFrame frame = BitmapFrame.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    return (frame.PixelWidth, frame.PixelHeight);
                }
            }
            catch (Exception)
            {
                return (null, null);
            }
        }

        /// <summary>
        /// A photo whose EXIF orientation is not upright is turned upright and written to the
        /// cache under the copy's name, and that path is returned; otherwise, or when the file
        /// cannot be read, the path itself.
        /// </summary>
        internal static string GetOrientedImagePath(object path, object fileCopyName)
        {
            try
            {
                BitmapFrame frame;
                using (var stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                }
                var metadata = frame.Metadata as BitmapMetadata;
                object value = metadata != null && metadata.ContainsQuery("System.Photo.Orientation") ? metadata.GetQuery("System.Photo.Orientation") : null;
                int orientation = value == null ? 1 : Convert.ToInt32(value);

                // EXIF values: 2 mirrored, 3 turned 180, 4 flipped, 5 mirrored and turned 270,
                // 6 turned 90, 7 mirrored and turned 90, 8 turned 270.
                var transform = new TransformGroup();
                if (orientation == 2 || orientation == 4 || orientation == 5 || orientation == 7)
                    transform.Children.Add(new ScaleTransform(orientation == 4 ? 1 : -1, orientation == 4 ? -1 : 1));
                if (orientation == 3)
                    transform.Children.Add(new RotateTransform(180));
                else if (orientation == 6 || orientation == 7)
                    transform.Children.Add(new RotateTransform(90));
                else if (orientation == 5 || orientation == 8)
                    transform.Children.Add(new RotateTransform(270));
                if (transform.Children.Count == 0)
                    return (string)path;

                string orientedPath = AppStorage.ResolveCacheEntryPath(fileCopyName, false);
                return TrySaveImage(new TransformedBitmap(frame, transform), orientedPath) ? orientedPath : (string)path;
            }
            catch (Exception)
            {
                return (string)path;
            }
        }

        /// <summary>
        /// Whether a Windows Imaging Component decoder is installed for the extension (such as the
        /// optional HEIC codec).
        /// </summary>
        internal static bool IsDecoderInstalled(object extension)
        {
            try
            {
                // Decoders are listed as instances of the WIC decoder category.
                using (RegistryKey instances = Registry.ClassesRoot.OpenSubKey(@"CLSID\{7ED96837-96F0-4812-B211-F13C24117ED3}\Instance"))
                {
                    if (instances == null)
                        return false;
                    foreach (string clsid in instances.GetSubKeyNames())
                    {
                        using (RegistryKey decoder = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid))
                        {
                            string extensions = decoder?.GetValue("FileExtensions") as string;
                            if (extensions == null)
                                continue;
                            foreach (string item in extensions.Split(','))
                            {
                                if (string.Equals(item.Trim(), (string)extension, StringComparison.OrdinalIgnoreCase))
                                    return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Renders the element to an image file, tile by tile.
        /// </summary>
        internal static bool SaveRenderedElement(object element, object fileName)
        {
            return Telvozo.Stubs.ChartImageTiler.Tile(element, fileName);
        }

        /// <summary>
        /// Lets the user draw the face on the person's primary photo.
        /// </summary>
        internal static void ShowFacePicker(Telvozo.MyFamilyTree.Person person, System.Windows.Window owner)
        {
            using (Telvozo.MyFamilyTree.FacePickerDialog dialog = new Telvozo.MyFamilyTree.FacePickerDialog(person))
            {
                dialog.Owner = owner ?? System.Windows.Application.Current.MainWindow;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Lets the user pick the person's primary photo among the photos linked to the person
        /// (a double click picks), then the face on it.
        /// </summary>
        internal static void ShowPrimaryImagePicker(Telvozo.MyFamilyTree.Person person, System.Windows.Window owner)
        {
            System.Collections.Generic.List<Telvozo.MyFamilyTree.Photo> photos = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(
                System.Linq.Enumerable.OfType<Telvozo.MyFamilyTree.Photo>(FamilyTree.Persistence.FamilyTreeContext.Instance.Multimedia), photo => person.Multimedia.Contains(photo.Id)));
            System.Windows.Controls.ListBox list = new System.Windows.Controls.ListBox { ItemsSource = photos, DisplayMemberPath = nameof(Telvozo.MyFamilyTree.PackagedFile.DisplayName), MaxHeight = 400, MinWidth = 300, Margin = new System.Windows.Thickness(10) };
            System.Windows.Window window = new System.Windows.Window
            {
                Content = list,
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                Owner = owner ?? System.Windows.Application.Current.MainWindow
            };
            list.MouseDoubleClick += (sender, e) => { if (list.SelectedItem != null) window.DialogResult = true; };
            if (window.ShowDialog() != true)
                return;

            person.PrimaryImageId = ((Telvozo.MyFamilyTree.Photo)list.SelectedItem).Id;
            person.HasFace = false;
            person.Face = null;
            ShowFacePicker(person, owner);
        }
    }
}
