/*
 * Renders a WPF element into a single raster image file by cutting it into 1000 by 1000 pixel
 * tiles. Tile places the element in a Grid, then shifts and clips that grid once per tile. It
 * renders each view into a RenderTargetBitmap and writes it as a temporary PNG through SaveImage.
 * Each tile is then drawn onto one System.Drawing bitmap at its column and row offset, and its
 * temporary file is deleted. The result is saved in a format chosen from the output extension, and
 * success is reported as a bool instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Image = System.Drawing.Image;
using Rectangle = System.Windows.Shapes.Rectangle;
using Path = System.IO.Path;
using Size = System.Windows.Size;
using Brushes = System.Windows.Media.Brushes;

namespace Telvozo.MyFamilyTree
{
    internal static class ImageTiler
    {
        /// <summary>
        /// Returns true only when the combined image was saved; any exception during rendering or
        /// stitching gives false. The output size comes from the element's Width and Height. The
        /// element is added to a new Grid, and WPF throws if it already has a parent, which here
        /// also ends in false.
        /// </summary>
        internal static bool Tile(FrameworkElement element, string outputPath)
        {
            // Pinning the element to the top left keeps it at the grid's origin, so the margin
            // offsets below map tile coordinates directly onto element coordinates.
            element.VerticalAlignment = VerticalAlignment.Top;
            element.HorizontalAlignment = HorizontalAlignment.Left;

            try
            {
                int Width = (int)(element.Width * 96d / 96d);
                int Height = (int)(element.Height * 96d / 96d);
                List<ImagePart> ImageParts = new List<ImagePart>();

                // Tile counts round up. For example, a 2500 by 1200 element gives 3 columns and 2
                // rows, six tiles; the right and bottom tiles overhang the element and are clipped
                // when drawn onto the Width by Height canvas.
                double columns = Math.Ceiling(((double)Width / 1000));
                double rows = Math.Ceiling(((double)Height / 1000));

                Grid g = new Grid();
                g.Children.Add(element);

                for (int column = 0; column < columns; column++)
                {
                    for (int row = 0; row < rows; row++)
                    {
                        int Top = row * 1000;
                        int Left = column * 1000;

                        // Each tile starts as a white fill, so areas the element does not cover
                        // come out white rather than transparent.
                        RenderTargetBitmap bmp = new RenderTargetBitmap(1000, 1000, 96d, 96d, PixelFormats.Pbgra32);
                        Rectangle rect = new Rectangle();
                        rect.Width = 1000;
                        rect.Height = 1000;
                        rect.Fill = Brushes.White;
                        rect.Arrange(new Rect(0, 0, rect.Width, rect.Height));
                        bmp.Render(rect);

                        // The negative margin shifts the grid so the region at (Left, Top) lands
                        // at the render origin; for column 2, row 1 the margin is (-2000, -1000).
                        g.Clip = new RectangleGeometry(new Rect(Left, Top, 1000, 1000));
                        g.ClipToBounds = true;
                        g.Margin = new Thickness(-Left, -Top, 0, 0);
                        g.Measure(new Size(1000, 1000));
                        g.Arrange(new Rect(0, 0, 1000, 1000));
                        g.UpdateLayout();
                        bmp.Render(g);

                        // FileMode.CreateNew throws if this path already exists, which makes Tile
                        // return false.
                        string FilePath = FoldersManager.GetExtractTarget(".png");
                        
                        ImageParts.Add(new ImagePart { FileName = FilePath, Column = column, Row = row, Width = 1000, Height = 1000 });

                        using (FileStream stream = new FileStream(FilePath, FileMode.CreateNew))
                        {
                            SaveImage(bmp, stream, ".png");
                        }
                    }
                }

                // Removing the element from the grid frees it from this parent after rendering.
                g.Children.Clear();
                GarbageCollectorHelper.StartForceWithDispatcher();

                string Extension = Path.GetExtension(outputPath);
                System.Drawing.Imaging.ImageFormat Format;
                // The match is case-sensitive, so any extension not listed here, including ".JPG",
                // is saved as PNG.
                switch (Extension)
                {
                    case ".png":
                        Format = System.Drawing.Imaging.ImageFormat.Png;
                        break;
                    case ".gif":
                        Format = System.Drawing.Imaging.ImageFormat.Gif;
                        break;
                    case ".tif":
                    case ".tiff":
                        Format = System.Drawing.Imaging.ImageFormat.Tiff;
                        break;
                    case ".bmp":
                        Format = System.Drawing.Imaging.ImageFormat.Bmp;
                        break;
                    case ".jpg":
                    case ".jpeg":
                        Format = System.Drawing.Imaging.ImageFormat.Jpeg;
                        break;
                    default:
                        Format = System.Drawing.Imaging.ImageFormat.Png;
                        break;
                }

                Bitmap FilesFilter = null;
                try
                {
                    // The canvas matches the element size at 96 DPI. Tiles are placed at
                    // Column*1000 and Row*1000, so a third-column tile starts at x = 2000.
                    FilesFilter = new Bitmap(Width, Height);
                    FilesFilter.SetResolution(96, 96);
                    using (Graphics graphics = Graphics.FromImage(FilesFilter))
                    {
                        graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                        graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        graphics.Clear(System.Drawing.Color.White);

                        foreach (ImagePart ImagePart in ImageParts)
                        {
                            // Bitmap keeps its source file locked while open, so the tile is
                            // disposed before its file is deleted.
                            Bitmap bitmapold = new Bitmap(ImagePart.FileName);

                            bitmapold.SetResolution(96, 96);

                            graphics.DrawImage(bitmapold, new System.Drawing.Rectangle(ImagePart.Column * 1000, ImagePart.Row * 1000, ImagePart.Width, ImagePart.Height));
                            bitmapold.Dispose();

                            IOHelper.DeleteFile(ImagePart.FileName);
                        }
                    }

                    FilesFilter.Save(outputPath, Format);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    // The canvas is released whether saving succeeded or failed.
                    FilesFilter?.Dispose();
                    GarbageCollectorHelper.StartForceWithDispatcher();
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Holds a temporary tile file's path, its grid position and its pixel size for the
        /// stitching pass.
        /// </summary>
        private class ImagePart
        {
            internal string FileName { get; set; }
            internal int Row { get; set; }
            internal int Column { get; set; }
            internal int Width { get; set; }
            internal int Height { get; set; }
        }

        /// <summary>
        /// Picks a WPF encoder by extension, defaulting to PNG, and writes the bitmap as a single
        /// frame; Tile always passes ".png".
        /// </summary>
        private static void SaveImage(RenderTargetBitmap bitmap, Stream fileStream, string extension)
        {
            BitmapEncoder encoder;

            switch (extension)
            {
                case ".png":
                    encoder = new PngBitmapEncoder();
                    break;
                case ".gif":
                    encoder = new GifBitmapEncoder();
                    break;
                case ".tif":
                case ".tiff":
                    encoder = new TiffBitmapEncoder();
                    break;
                case ".bmp":
                    encoder = new BmpBitmapEncoder();
                    break;
                case ".jpg":
                case ".jpeg":
                    encoder = new JpegBitmapEncoder();
                    break;
                default:
                    encoder = new PngBitmapEncoder();
                    break;
            }
            encoder.Frames.Add(BitmapFrame.Create(bitmap));

            encoder.Save(fileStream);
        }
    }
}
