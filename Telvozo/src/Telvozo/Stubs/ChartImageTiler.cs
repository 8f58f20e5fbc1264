/*
 * Renders a WPF element into one raster image file by cutting it into 1000×1000-pixel tiles. Tile
 * places the element in a Grid. For each grid cell it clips and shifts that Grid, renders it into
 * one reused RenderTargetBitmap, and encodes the result to a temporary file whose path and cell go
 * into a StateRecord. After every cell is written, it detaches the element, forces garbage
 * collection, and stitches the files into one System.Drawing bitmap saved in a format chosen from
 * the output path's extension. The one-line helpers each cast an object argument back to its
 * concrete type before a single framework call, so a wrong argument type surfaces as an
 * InvalidCastException there.
 */
using S = Telvozo.States.BridgeCodeState;

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using S2 = Telvozo.Services.FileSystemHelper;
using System.Drawing.Drawing2D;
using MyFamilyTree.Workers;
using Telvozo.Listeners;
using System.Runtime.CompilerServices;

namespace Telvozo.Stubs
{
    internal static partial class ChartImageTiler
    {
        /// <summary>
        /// Returns true once the stitched image is saved to the path in pol, and false if any step
        /// throws, because both the inner and outer handlers swallow every exception. last must be
        /// a FrameworkElement with explicit Width and Height. It must have no parent, because it is
        /// added to a new Grid. pol must be the output path string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool Tile(object last, object pol)
        {
            System.Drawing.Bitmap tile = null;
            // Top and Left alignment pin the element at the Grid's origin, so the clip offsets and
            // negative margins below line up with the element's own coordinates.
            DeleteDistributedVisitor(last, VerticalAlignment.Top);
            PatchDistributedVisitor(last, HorizontalAlignment.Left);

            try
            {
                // Width and Height are truncated to whole pixels at 96 DPI, where one
                // device-independent unit is one pixel; for example, 2500.7 becomes 2500.
                int pageWidth = (int)(StopDistributedVisitor(last) * 96d / 96d);
                int pageHeight = (int)(ConcatDistributedVisitor(last) * 96d / 96d);

                var records = new List<StateRecord>();

                // The grid dimensions are tile counts rounded up so a partial strip still gets a
                // tile: a 2500×1200 page gives ceil(2.5)=3 columns and ceil(1.2)=2 rows, six tiles
                // in all.
                double GridWidth = PostDistributedVisitor(pageWidth / 1000d);
                double GridHeight = PostDistributedVisitor(pageHeight / 1000d);

                var fillctrl = new Grid();
                // Adding last as a child makes the Grid its parent; WPF throws if last already has
                // a parent, and the outer catch then returns false.
                CallDistributedVisitor(CompareDistributedVisitor(fillctrl), last);

                // One 1000×1000 target at 96 DPI is reused for every tile, so the render buffer
                // stays one tile in size however large the page is.
                var target = new RenderTargetBitmap(1000, 1000, 96, 96, CreateDistributedVisitor());

                // The outer loop walks columns and the inner loop walks rows, so tiles are
                // produced column by column.
                for (int Column = 0; Column < GridWidth; Column++)
                {
                    for (int Row = 0; Row < GridHeight; Row++)
                    {
                        // Despite their names, xpos holds the row offset and ypos the column
                        // offset. The clip and margin below pass ypos as X and xpos as Y, so
                        // Column 2, Row 1 covers X 2000–3000 and Y 1000–2000.
                        int xpos = Row * 1000;
                        int ypos = Column * 1000;
                        
                        // Render draws on top of whatever the target already holds, so a white
                        // 1000×1000 rectangle is rendered first to wipe the previous tile. Without
                        // it, transparent parts of the element would show the earlier tile's
                        // pixels.
                        var cristal_control = new System.Windows.Shapes.Rectangle();
                        InterruptDistributedVisitor(cristal_control, 1000);
                        PublishDistributedVisitor(cristal_control, 1000);
                        InsertDistributedVisitor(cristal_control, AddDistributedVisitor());
                        
                        // Arrange gives the new rectangle a laid-out size; an unarranged element
                        // renders nothing.
                        CalcDistributedVisitor(cristal_control, new Rect(0, 0, StopDistributedVisitor(cristal_control), ConcatDistributedVisitor(cristal_control)));
                        OrderDistributedVisitor(target, cristal_control);
                        
                        // The clip is in the Grid's own coordinates, so it keeps only the current
                        // cell; the negative margin then slides that cell to the target's origin.
                        CancelDistributedVisitor(fillctrl, new System.Windows.Media.RectangleGeometry(new Rect(ypos, xpos, 1000, 1000)));
                        CloneDistributedVisitor(fillctrl, true);
                        EnableDistributedVisitor(fillctrl, new Thickness(-ypos, -xpos, 0, 0));
                        // Measure, Arrange and UpdateLayout apply the new clip and margin before
                        // rendering; without them the render would use the previous cell's layout.
                        RestartDistributedVisitor(fillctrl, new Size(1000, 1000));
                        CalcDistributedVisitor(fillctrl, new Rect(0, 0, 1000, 1000));
                        AwakeDistributedVisitor(fillctrl);
                        OrderDistributedVisitor(target, fillctrl);
                        
                        // MoveDistributedVisitor(9638) is the extension passed to
                        // ListDistributedVisitor for the tile path. In CheckDecorator, the same
                        // value is the key that selects PngBitmapEncoder, so every tile is encoded
                        // with that encoder.
                        var fileName = (string)ListDistributedVisitor(MoveDistributedVisitor(9638));
                        // The record keeps the path and grid cell so the stitching loop can place
                        // and then delete each tile; Width and Height hold the fixed tile size.
                        var record = new StateRecord();
                        DestroyDistributedVisitor(record, fileName);
                        PopDistributedVisitor(record, Column);
                        ExcludeDistributedVisitor(record, Row);
                        CustomizeDistributedVisitor(record, 1000);
                        ViewDistributedVisitor(record, 1000);
                        records.Add(record);
                        // FileMode.CreateNew throws if the path already exists, which ends Tile
                        // with false.
                        var stream = new FileStream(fileName, FileMode.CreateNew);
                        try
                        {
                            // Encodes the target's current contents. The finally disposes the
                            // stream even if encoding fails; after CheckDecorator's Close, that
                            // Dispose has no further effect.
                            InitDistributedVisitor(target, stream, MoveDistributedVisitor(9638));
                        }
                        finally
                        {
                            if (stream != null)
                                FindDistributedVisitor(stream);
                        }
                    }
                }
                // Clearing the Grid's children detaches last, so it has no parent once the tiles
                // are written.
                UpdateDistributedVisitor(CompareDistributedVisitor(fillctrl));
                // Collect, wait for finalizers, then collect again, so objects released by
                // finalizers are also reclaimed before the full-size page bitmap is allocated.
                ValidateDistributedVisitor();
                ReflectDistributedVisitor();
                ValidateDistributedVisitor();
                // Calls BridgeCodeState.DisableDic here and again in the inner finally.
                ResetDistributedVisitor();
                // The extension is compared by ordinal, case-sensitive string equality against the
                // same ids CheckDecorator uses. An unmatched or null extension falls back to Png.
                var extension = (string)IncludeDistributedVisitor(pol);
                System.Drawing.Imaging.ImageFormat format;
                if (ConnectDistributedVisitor(extension, MoveDistributedVisitor(75128)))
                    format = (System.Drawing.Imaging.ImageFormat)FlushDistributedVisitor();
                else if (ConnectDistributedVisitor(extension, MoveDistributedVisitor(9638)))
                    format = (System.Drawing.Imaging.ImageFormat)TestDistributedVisitor();
                else if (ConnectDistributedVisitor(extension, MoveDistributedVisitor(75182)) || ConnectDistributedVisitor(extension, MoveDistributedVisitor(75170)))
                    format = (System.Drawing.Imaging.ImageFormat)CollectDistributedVisitor();
                else if (ConnectDistributedVisitor(extension, MoveDistributedVisitor(75196)) || ConnectDistributedVisitor(extension, MoveDistributedVisitor(75208)))
                    format = (System.Drawing.Imaging.ImageFormat)SortDistributedVisitor();
                else if (ConnectDistributedVisitor(extension, MoveDistributedVisitor(75148)))
                    format = (System.Drawing.Imaging.ImageFormat)DisableDistributedVisitor();
                else
                    format = (System.Drawing.Imaging.ImageFormat)TestDistributedVisitor();

                System.Drawing.Bitmap page = null;
                try
                {
                    // A zero or negative page dimension makes this constructor throw, and the
                    // catch below turns that into false; with a zero dimension, no tiles were
                    // written either.
                    page = new System.Drawing.Bitmap(pageWidth, pageHeight);
                    // Page and tiles get 96 DPI to match the resolution used for the WPF render.
                    VisitDistributedVisitor(page, 96f, 96f);
                    var g = (System.Drawing.Graphics)GetDistributedVisitor(page);
                    try
                    {
                        // SourceCopy replaces the white background with tile pixels instead of
                        // blending the two.
                        SearchDistributedVisitor(g, CompositingMode.SourceCopy);
                        SetupDistributedVisitor(g, CompositingQuality.HighQuality);
                        ComputeDistributedVisitor(g, InterpolationMode.HighQualityBicubic);
                        PushDistributedVisitor(g, SmoothingMode.HighQuality);
                        RunDistributedVisitor(g, PixelOffsetMode.HighQuality);
                        // Clearing to white fills any area no tile covers.
                        PrintDistributedVisitor(g, FillDistributedVisitor());

                        foreach (var record in records)
                        {
                            // A Bitmap loaded from a file keeps that file locked until it is
                            // disposed, so each tile is disposed before its file is deleted.
                            tile = new System.Drawing.Bitmap((string)SelectDistributedVisitor(record));
                            VisitDistributedVisitor(tile, 96f, 96f);
                            // Each tile lands at Column×1000, Row×1000 at its stored 1000×1000
                            // size. Tiles in the last column or row reach past the page edge, and
                            // the excess falls outside the bitmap; with width 2500, the third
                            // column keeps only its left 500 pixels.
                            NewDistributedVisitor(g, tile, new System.Drawing.Rectangle(LogoutDistributedVisitor(record) * 1000, SetDistributedVisitor(record) * 1000, StartDistributedVisitor(record), ResolveDistributedVisitor(record)));
                            ReadDistributedVisitor(tile);
                            MapDistributedVisitor(SelectDistributedVisitor(record));
                        }
                    }
                    finally
                    {
                        // The Graphics is disposed before Save, so all drawing on the page is
                        // complete when it is written.
                        if (g != null)
                            FindDistributedVisitor(g);
                    }
                    ManageDistributedVisitor(page, pol, format);
                    return true;
                }
                catch (Exception)
                {
                    // Any failure from allocation through Save yields false; the finally still
                    // disposes the page.
                    return false;
                }
                finally
                {
                    if (page != null)
                        RemoveDistributedVisitor(page);
                    ResetDistributedVisitor();
                }
            }
            catch
            {
                // Catches failures before the page stage, such as a bad cast of last, a parent
                // conflict, or a tile file or encode error.
                return false;
            }
        }
        /// <summary>
        /// Encodes asset, which must be a BitmapSource such as the RenderTargetBitmap, into the
        /// stream cfg. The encoder is chosen by comparing the extension string consumer with the
        /// same ids Tile uses for its System.Drawing format, and unmatched values get
        /// PngBitmapEncoder. The stream is closed after Save.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckDecorator(object asset, object cfg, object consumer)
        {
            BitmapEncoder encoder;
            if (ConnectDistributedVisitor(consumer, MoveDistributedVisitor(75128)))
                encoder = new BmpBitmapEncoder();
            else if (ConnectDistributedVisitor(consumer, MoveDistributedVisitor(9638)))
                encoder = new PngBitmapEncoder();
            else if (ConnectDistributedVisitor(consumer, MoveDistributedVisitor(75182)) || ConnectDistributedVisitor(consumer, MoveDistributedVisitor(75170)))
                encoder = new TiffBitmapEncoder();
            else if (ConnectDistributedVisitor(consumer, MoveDistributedVisitor(75196)) || ConnectDistributedVisitor(consumer, MoveDistributedVisitor(75208)))
                encoder = new JpegBitmapEncoder();
            else if (ConnectDistributedVisitor(consumer, MoveDistributedVisitor(75148)))
                encoder = new GifBitmapEncoder();
            else
                encoder = new PngBitmapEncoder();
            // BitmapFrame.Create wraps the source as the encoder's single frame.
            encoder.Frames.Add((BitmapFrame)VerifyDistributedVisitor(asset));
            LoginDistributedVisitor(encoder, cfg);
            WriteDistributedVisitor(cfg);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteDistributedVisitor(object element, VerticalAlignment alignment)
        {
            ((FrameworkElement)element).VerticalAlignment = alignment;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PatchDistributedVisitor(object element, HorizontalAlignment alignment)
        {
            ((FrameworkElement)element).HorizontalAlignment = alignment;
        }
        /// <summary>
        /// Returns the declared Width, not ActualWidth, so Tile sizes the page from what was set on
        /// the element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double StopDistributedVisitor(object element)
        {
            return ((FrameworkElement)element).Width;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ConcatDistributedVisitor(object element)
        {
            return ((FrameworkElement)element).Height;
        }
        /// <summary>
        /// Rounds up: 0.001 becomes 1, while an exact 2.0 stays 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double PostDistributedVisitor(double value)
        {
            return Math.Ceiling(value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CompareDistributedVisitor(object panel)
        {
            return ((Panel)panel).Children;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int CallDistributedVisitor(object children, object element)
        {
            return ((UIElementCollection)children).Add((UIElement)element);
        }
        /// <summary>
        /// RenderTargetBitmap accepts Pbgra32, the premultiplied 32-bit format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Windows.Media.PixelFormat CreateDistributedVisitor()
        {
            return PixelFormats.Pbgra32;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InterruptDistributedVisitor(object element, double width)
        {
            ((FrameworkElement)element).Width = width;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishDistributedVisitor(object element, double height)
        {
            ((FrameworkElement)element).Height = height;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddDistributedVisitor()
        {
            return System.Windows.Media.Brushes.White;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InsertDistributedVisitor(object shape, object brush)
        {
            ((System.Windows.Shapes.Shape)shape).Fill = (System.Windows.Media.Brush)brush;
        }
        /// <summary>
        /// Arrange is used both for the wiping rectangle and for the clipped Grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalcDistributedVisitor(object element, Rect rect)
        {
            ((UIElement)element).Arrange(rect);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OrderDistributedVisitor(object target, object visual)
        {
            ((RenderTargetBitmap)target).Render((Visual)visual);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CancelDistributedVisitor(object element, object geometry)
        {
            ((UIElement)element).Clip = (Geometry)geometry;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloneDistributedVisitor(object element, bool clip)
        {
            ((UIElement)element).ClipToBounds = clip;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnableDistributedVisitor(object element, Thickness margin)
        {
            ((FrameworkElement)element).Margin = margin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RestartDistributedVisitor(object element, Size size)
        {
            ((UIElement)element).Measure(size);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AwakeDistributedVisitor(object element)
        {
            ((UIElement)element).UpdateLayout();
        }
        /// <summary>
        /// Passes id to CustomerCustomer.DeleteGenericInitializer; callers cast or compare the
        /// result as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object MoveDistributedVisitor(int id)
        {
            return CustomerCustomer.DeleteGenericInitializer(id);
        }
        /// <summary>
        /// The result is cast to string and used as the path of a temporary tile file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ListDistributedVisitor(object extension)
        {
            return Telvozo.MyFamilyTree.FoldersManager.GetExtractTarget(extension);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DestroyDistributedVisitor(object record, object fileName)
        {
            ((StateRecord)record).FileName = (string)fileName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopDistributedVisitor(object record, int column)
        {
            ((StateRecord)record).Column = column;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExcludeDistributedVisitor(object record, int row)
        {
            ((StateRecord)record).Row = row;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CustomizeDistributedVisitor(object record, int width)
        {
            ((StateRecord)record).Width = width;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ViewDistributedVisitor(object record, int height)
        {
            ((StateRecord)record).Height = height;
        }
        /// <summary>
        /// The arguments map in order onto CheckDecorator's asset, cfg and consumer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitDistributedVisitor(object bitmap, object stream, object extension)
        {
            CheckDecorator(bitmap, stream, extension);
        }
        /// <summary>
        /// Disposes both the FileStream and the Graphics in Tile's finally blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FindDistributedVisitor(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void UpdateDistributedVisitor(object children)
        {
            ((UIElementCollection)children).Clear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ValidateDistributedVisitor()
        {
            GC.Collect();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectDistributedVisitor()
        {
            GC.WaitForPendingFinalizers();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetDistributedVisitor()
        {
            S.DisableDic();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object IncludeDistributedVisitor(object path)
        {
            return Path.GetExtension((string)path);
        }
        /// <summary>
        /// Uses string ==, so the comparison is ordinal and case-sensitive, and two nulls compare
        /// equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ConnectDistributedVisitor(object first, object second)
        {
            return (string)first == (string)second;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object TestDistributedVisitor()
        {
            return System.Drawing.Imaging.ImageFormat.Png;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DisableDistributedVisitor()
        {
            return System.Drawing.Imaging.ImageFormat.Gif;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CollectDistributedVisitor()
        {
            return System.Drawing.Imaging.ImageFormat.Tiff;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FlushDistributedVisitor()
        {
            return System.Drawing.Imaging.ImageFormat.Bmp;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SortDistributedVisitor()
        {
            return System.Drawing.Imaging.ImageFormat.Jpeg;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void VisitDistributedVisitor(object bitmap, float xDpi, float yDpi)
        {
            ((System.Drawing.Bitmap)bitmap).SetResolution(xDpi, yDpi);
        }
        /// <summary>
        /// Returns a Graphics that the caller must dispose; Tile does so in its finally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistributedVisitor(object image)
        {
            return System.Drawing.Graphics.FromImage((System.Drawing.Image)image);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SearchDistributedVisitor(object graphics, CompositingMode mode)
        {
            ((System.Drawing.Graphics)graphics).CompositingMode = mode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetupDistributedVisitor(object graphics, CompositingQuality quality)
        {
            ((System.Drawing.Graphics)graphics).CompositingQuality = quality;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ComputeDistributedVisitor(object graphics, InterpolationMode mode)
        {
            ((System.Drawing.Graphics)graphics).InterpolationMode = mode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PushDistributedVisitor(object graphics, SmoothingMode mode)
        {
            ((System.Drawing.Graphics)graphics).SmoothingMode = mode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RunDistributedVisitor(object graphics, PixelOffsetMode mode)
        {
            ((System.Drawing.Graphics)graphics).PixelOffsetMode = mode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color FillDistributedVisitor()
        {
            return System.Drawing.Color.White;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrintDistributedVisitor(object graphics, System.Drawing.Color color)
        {
            ((System.Drawing.Graphics)graphics).Clear(color);
        }
        /// <summary>
        /// These accessors read back the fields that Tile's loop set through Destroy, Pop, Exclude,
        /// Customize and View.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object SelectDistributedVisitor(object record)
        {
            return ((StateRecord)record).FileName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int LogoutDistributedVisitor(object record)
        {
            return ((StateRecord)record).Column;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int SetDistributedVisitor(object record)
        {
            return ((StateRecord)record).Row;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StartDistributedVisitor(object record)
        {
            return ((StateRecord)record).Width;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ResolveDistributedVisitor(object record)
        {
            return ((StateRecord)record).Height;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void NewDistributedVisitor(object graphics, object image, System.Drawing.Rectangle rect)
        {
            ((System.Drawing.Graphics)graphics).DrawImage((System.Drawing.Image)image, rect);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReadDistributedVisitor(object image)
        {
            ((System.Drawing.Image)image).Dispose();
        }
        /// <summary>
        /// Passes the tile path to FileSystemHelper.DeleteFile, after Tile has already disposed the
        /// tile Bitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MapDistributedVisitor(object fileName)
        {
            S2.DeleteFile(fileName);
        }
        /// <summary>
        /// Writes the whole page to path in the given System.Drawing format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ManageDistributedVisitor(object image, object path, object format)
        {
            ((System.Drawing.Image)image).Save((string)path, (System.Drawing.Imaging.ImageFormat)format);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveDistributedVisitor(object image)
        {
            ((System.Drawing.Image)image).Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ChangeDistributedVisitor()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DefineDistributedVisitor()
        {
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object VerifyDistributedVisitor(object source)
        {
            return BitmapFrame.Create((BitmapSource)source);
        }
        /// <summary>
        /// Writes the encoder's frames to the stream, which must be writable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LoginDistributedVisitor(object encoder, object stream)
        {
            ((BitmapEncoder)encoder).Save((Stream)stream);
        }
        /// <summary>
        /// Closes the stream inside CheckDecorator, before Tile's finally disposes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteDistributedVisitor(object stream)
        {
            ((Stream)stream).Close();
        }

        private partial class StateRecord
        {
            /// <summary>
            /// Path of one temporary tile file, set in Tile's loop and read back when stitching.
            /// </summary>
            internal string FileName { get; set; }
            /// <summary>
            /// Row sets the Y offset and Column the X offset, each multiplied by 1000, when the
            /// tile is drawn.
            /// </summary>
            internal int Row { get; set; }
            internal int Column { get; set; }
            /// <summary>
            /// Width and Height are the drawing size in pixels; Tile sets both to 1000.
            /// </summary>
            internal int Width { get; set; }
            internal int Height { get; set; }

            /// <summary>
            /// Each new record first calls AssetFailureContext, then passes itself to
            /// PrepareFailureContext, whose body is empty.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public StateRecord()
            {
                AssetFailureContext();
                PrepareFailureContext(this);
            }

            internal static void PrepareFailureContext(object instance)
            {
            }
            /// <summary>
            /// Returns the constant true; RevertFailureClass below returns the constant false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RegisterFailureClass()
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool RevertFailureClass()
            {
                return false;
            }
            /// <summary>
            /// Delegates to ContextPublisherStub.VerifyFailureUtils, so every StateRecord
            /// construction makes that call.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AssetFailureContext()
            {
                ContextPublisherStub.VerifyFailureUtils();
            }
        }
    }
}
