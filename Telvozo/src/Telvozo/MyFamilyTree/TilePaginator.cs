/*
 * Prints a large element as a grid of page-sized tiles that can be stuck together afterwards. For
 * each tile, buildPages shifts the element's content by a whole number of pages and clips it to
 * one page. It wraps the tile in a FixedPage with crop ticks and "stick page here" labels, then
 * writes it to its own XPS file. The file paths and a saved print ticket go in a PrinterProperties
 * to a Work object obtained through Isolated<Work>. Work merges the pages into one sequence and
 * sends it to the named queue. formatPage reads the tile counts that buildPages stores in static
 * fields.
 */
using System;
using System.IO;
using System.Printing;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;

using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree {
    class TilePaginator {

        #region Static methods

        /// <summary>
        /// Blank band kept on every side of a tile's frame; page size calculations subtract it
        /// twice, plus 2 for the 1-unit frame border on each side.
        /// </summary>
        private const int PagePadding = 20;

        /// <summary>
        /// Set at the start of each buildPages run and read by formatPage for page numbering and
        /// last-row/last-column handling.
        /// </summary>
        private static int pagesPerWidth, pagesPerHeight;

        /// <summary>
        /// Content area of one tile: paper size minus the unprintable margin (clamped at zero),
        /// minus padding and frame. Example: paper 816x1056 with extent 768x1008 gives margins
        /// 48x48 and a result of 726x966.
        /// </summary>
        private static Size pageSize(Size size, PageImageableArea pia) {
            Size sizeMargin = new Size();
            if (pia != null) {
                sizeMargin.Height = Math.Max(size.Height - pia.ExtentHeight, 0);
                sizeMargin.Width = Math.Max(size.Width - pia.ExtentWidth, 0);
            }
            return new Size(size.Width - sizeMargin.Width - (2 * PagePadding) - 2, size.Height - sizeMargin.Height - (2 * PagePadding) - 2);
        }

        public static void Print(PrintElementWrapper w, Size size, bool flag, PageImageableArea imageableArea, PrintQueue queue, PrintTicket tkt) {
            // The content size is computed once here and passed along with the full paper size,
            // which buildPages uses for the FixedPage.
            buildPages(w, size, pageSize(size, imageableArea), imageableArea, queue, tkt);
        }

        /// <summary>
        /// Returns rows, columns, tile height, tile width in that order. Counts are integer
        /// division plus one, so a 1500-wide element on 726-wide tiles gives 2+1 = 3 columns; an
        /// exact multiple such as 1452 also gives 3.
        /// </summary>
        public static Tuple<int, int, double, double> TilesRequired(PrintElementWrapper el, Size size, PageImageableArea pia) {
            var realPageSize = pageSize(size, pia);
            var pagesWidth = (int)(el.Width / realPageSize.Width) + 1;
            return new Tuple<int, int, double, double>((int)(el.Height / realPageSize.Height) + 1, pagesWidth, realPageSize.Height, realPageSize.Width);
        }

        private static void buildPages(PrintElementWrapper w, Size size, Size pageSize, PageImageableArea imageableArea, PrintQueue queue, PrintTicket tkt) {

            // Same formula as TilesRequired, so the counts here match what that method reports for
            // the same inputs.
            pagesPerWidth = (int)(w.Width / pageSize.Width) + 1;
            pagesPerHeight = (int)(w.Height / pageSize.Height) + 1;

            // Only one tile's worth of the element is visible; the margin set per tile chooses
            // which part.
            w.PrintableArea.Clip = new RectangleGeometry(new Rect(0, 0, pageSize.Width, pageSize.Height));

            // A single frame is reused for every tile, so it and the element must be detached
            // after each page before formatPage can reparent them.
            var hl = new Border();
            var filelist = new List<string>();

            // Columns in the outer loop, rows in the inner, so files are produced in the
            // column-major order that formatPage numbers pages by.
            for (var x = 0; x < pagesPerWidth; x++) {
                for (var y = 0; y < pagesPerHeight; y++) {

                    var row = y + 1;
                    var column = x + 1;

                    // Negative margins slide the content so tile (x, y) lands at the clip origin;
                    // with 726x966 tiles, x=1 and y=2 give a margin of -726, -1932.
                    w.ContentBorder.Margin = new Thickness(-pageSize.Width * x, -pageSize.Height * y, 0, 0);

                    var fp = new FixedPage();
                    fp.PrintTicket = tkt;

                    var grid = formatPage(hl, w, pageSize, imageableArea, row, column) as Grid;
                    if (grid == null) continue;

                    fp.Children.Add(grid);
                    fp.Width = size.Width;
                    fp.Height = size.Height;
                    // Forces layout so the page is measured and arranged before it is serialized.
                    fp.UpdateLayout();

                    var fileTmp = FoldersManager.GetExtractTarget("");
                    // Each tile's path is kept so the worker can read the files and they can be
                    // deleted after printing.
                    filelist.Add(fileTmp);

                    // Disposing the document finishes the file before the worker opens it for
                    // reading.
                    using (var doc = new XpsDocument(fileTmp, FileAccess.Write)) {
                        XpsDocument.CreateXpsDocumentWriter(doc).Write(fp, tkt);
                    }

                    // Grid is released from the frame first, then the element from the frame,
                    // leaving both free for the next tile.
                    grid.Children.Remove(hl);
                    hl.Child = null;
                    fp.Children.Clear();
                }
            }

            using (var isolated = new Isolated<Work>()) {
                // PrinterProperties carries only strings, so the ticket is written to a file and
                // its path is passed instead of the object.
                var pp = new PrinterProperties();
                pp.Description = System.IO.Path.GetFileName(Data.Instance.FileLoader.FullyQualifiedFileName);
                pp.PrinterName = queue.FullName;
                pp.ExchangeData = FoldersManager.GetExtractTarget("");
                using (var stream = new FileStream(pp.ExchangeData, FileMode.Create))
                    tkt.SaveTo(stream);
                pp.XpsData.AddRange(filelist);
                isolated.Value.Print(pp);
            }
            // Tile files are removed once Print returns; the ticket file is deleted by the worker.
            foreach (var f in filelist) IOHelper.DeleteFile(f);
            filelist.Clear();
        }

        /// <summary>
        /// Builds one tile: a grid at the imageable origin holding the framed element, crop ticks,
        /// the page number and labels naming the neighbouring pages.
        /// </summary>
        private static FrameworkElement formatPage(Border hl, PrintElementWrapper w, Size pageSize, PageImageableArea imageableArea, int row, int column) {

            var g = new Grid();
            g.Margin = imageableArea == null ? new Thickness(0) : new Thickness(imageableArea.OriginWidth, imageableArea.OriginHeight, 0, 0);
            // The addition binds tighter than ??, so without an imageable area the height is
            // pageSize.Height + 42.
            g.Height = imageableArea?.ExtentHeight ?? pageSize.Height + (2 * PagePadding) + 2;
            g.Width = imageableArea?.ExtentWidth ?? pageSize.Width + (2 * PagePadding) + 2;

            hl.BorderBrush = Brushes.LightGray;
            hl.BorderThickness = new Thickness(1);
            hl.Margin = new Thickness(PagePadding);
            hl.VerticalAlignment = VerticalAlignment.Top;
            hl.HorizontalAlignment = HorizontalAlignment.Left;
            hl.Width = g.Width - (2 * PagePadding);
            hl.Height = g.Height - (2 * PagePadding);
            hl.Child = w;
            g.Children.Add(hl);

            // Column-major numbering: with 3 rows, column 2 row 1 is page 4, the page below is 5
            // and the page to the right is 7.
            var n = (column - 1) * pagesPerHeight + row;
            var pageBelow = n + 1;
            var pageRight = n + pagesPerHeight;

            var labelPage = new TextBlock();
            labelPage.Text = string.Format(Resources.Printing_PageX, n);
            labelPage.Padding = new Thickness(0, 1, 0, 0);
            labelPage.HorizontalAlignment = HorizontalAlignment.Center;
            labelPage.VerticalAlignment = VerticalAlignment.Top;

            var labelStickY = new TextBlock();
            var labelStickX = new TextBlock();

            addMarker(g, VerticalAlignment.Top, HorizontalAlignment.Left, false);
            addMarker(g, VerticalAlignment.Top, HorizontalAlignment.Right, false);

            // Measuring here makes DesiredSize available for trimming the last row and column
            // below.
            w.PrintableArea.Measure(pageSize);

            // Inner rows point to the tile below; the bottom row instead gets bottom ticks and
            // shrinks the frame and grid to the measured height.
            if (row != pagesPerHeight) {
                labelStickY.Text = string.Format(Resources.Printing_StickPageXHere, pageBelow);
                labelStickY.Margin = new Thickness(0, 0, 0, 3);
                labelStickY.VerticalAlignment = VerticalAlignment.Bottom;
                labelStickY.HorizontalAlignment = HorizontalAlignment.Center;
                labelStickY.Foreground = Brushes.LightGray;
                g.Children.Add(labelStickY);
            } else {
                addMarker(g, VerticalAlignment.Bottom, HorizontalAlignment.Left, false);
                addMarker(g, VerticalAlignment.Bottom, HorizontalAlignment.Right, false);
                hl.Height = w.PrintableArea.DesiredSize.Height;
                g.Height = w.PrintableArea.DesiredSize.Height + (2 * PagePadding);
            }

            // Vertical ticks on the left edge are added to every tile.
            addMarker(g, VerticalAlignment.Top, HorizontalAlignment.Left, true);
            addMarker(g, VerticalAlignment.Bottom, HorizontalAlignment.Left, true);

            // Inner columns point to the tile on the right; the last column gets right ticks and
            // shrinks to the measured width.
            if (column != pagesPerWidth) {
                labelStickX.Text = string.Format(Resources.Printing_StickPageXHere, pageRight);
                labelStickX.Margin = new Thickness(0, 0, 3, 0);
                labelStickX.VerticalAlignment = VerticalAlignment.Center;
                labelStickX.HorizontalAlignment = HorizontalAlignment.Right;
                // Rotated so the text runs along the right edge.
                labelStickX.LayoutTransform = new RotateTransform(-90);
                labelStickX.Foreground = Brushes.LightGray;
                g.Children.Add(labelStickX);
            } else {
                addMarker(g, VerticalAlignment.Top, HorizontalAlignment.Right, true);
                addMarker(g, VerticalAlignment.Bottom, HorizontalAlignment.Right, true);
                hl.Width = w.PrintableArea.DesiredSize.Width;
                g.Width = w.PrintableArea.DesiredSize.Width + (2 * PagePadding);
            }

            // Added last, so it is drawn above the other children.
            g.Children.Add(labelPage);

            return g;
        }

        /// <summary>
        /// Draws a 20-unit tick 0.5 thick at a grid corner. The margin moves it PagePadding inward
        /// across its thickness. A horizontal tick at top-left then spans from the paper edge to
        /// the frame corner at y=20, extending the frame edge into the padding.
        /// </summary>
        private static void addMarker(Grid gr, VerticalAlignment valign, HorizontalAlignment halign, bool vert = false) {

            int left = 0, right = 0, top = 0, bottom = 0;

            if (vert) {
                if (halign == HorizontalAlignment.Left) left = PagePadding;
                if (halign == HorizontalAlignment.Right) right = PagePadding;
            } else {
                if (valign == VerticalAlignment.Bottom) bottom = PagePadding;
                if (valign == VerticalAlignment.Top) top = PagePadding;
            }

            var bd = new Border();
            bd.Background = Brushes.Black;
            bd.Height = vert ? 20 : 0.5;
            bd.Width = vert ? 0.5 : 20;
            bd.Margin = new Thickness(left, top, right, bottom);
            bd.HorizontalAlignment = halign;
            bd.VerticalAlignment = valign;
            gr.Children.Add(bd);
        }

        #endregion

        #region Worker process

        /// <summary>
        /// Serializable so it can be passed to the MarshalByRefObject worker by value.
        /// </summary>
        [Serializable]
        internal class PrinterProperties {

            public string PrinterName { get; internal set; }
            public List<string> XpsData { get; internal set; }
            public string Description { get; internal set; }
            public string ExchangeData { get; internal set; }

            public PrinterProperties() {
                XpsData = new List<string>();
            }

        }

        /// <summary>
        /// Dispose unloads the held domain if one is set and clears it, so a second call does
        /// nothing.
        /// </summary>
        internal sealed class Isolated<T> : IDisposable where T : MarshalByRefObject {

            AppDomain domain;

            private readonly T value;
            public T Value {
                get {
                    return value;
                }
            }

            public void Dispose() {
                if (domain != null) {
                    AppDomain.Unload(domain);
                    domain = null;
                }
            }
        }

        internal class Work : MarshalByRefObject {

            public void Print(PrinterProperties pp) {

                PrintQueueCollection qc;
                using (var svr = new PrintServer()) {
                    // Local and connected queues are both searched; the collection is kept after
                    // the server is disposed.
                    qc = svr.GetPrintQueues(new EnumeratedPrintQueueTypes[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
                }

                // First throws InvalidOperationException if no queue has the saved full name.
                var queue = qc.First(i => i.FullName == pp.PrinterName);

                queue.CurrentJobSettings.Description = pp.Description;

                var pages = new List<PageContent>();
                var docs = new List<XpsDocument>();

                // Source documents stay open in docs until after the write and are closed in
                // finally.
                try {
                    foreach (var file in pp.XpsData) {
                        var doc = new XpsDocument(file, FileAccess.Read);
                        docs.Add(doc);
                        var sqc = (FixedDocumentSequence)doc.GetFixedDocumentSequence();
                        pages.AddRange(collectPages(sqc));
                    }
                    var cntrl = buildSequence(pages);
                    using (var stream = new FileStream(pp.ExchangeData, FileMode.Open)) {
                        // Rebuilds the ticket from the stream that buildPages saved.
                        var tk = new PrintTicket(stream);
                        PrintQueue.CreateXpsDocumentWriter(queue).Write(cntrl, tk);
                    }
                    // Reached only when the write completes without an exception.
                    IOHelper.DeleteFile(pp.ExchangeData);
                } catch {
                    throw;
                } finally {
                    pages.Clear();
                    foreach (var d in docs) d.Close();
                    queue.Dispose();
                    qc.Dispose();
                    pp.XpsData.Clear();
                }
            }

            private static IEnumerable<PageContent> collectPages(FixedDocumentSequence sqc) {
                // GetDocument(true) forces each referenced document to load; null results are
                // skipped, and ToList gathers the pages while the documents are open.
                return sqc.References.Select(r => r.GetDocument(true))
                    .Where(i => i != null)
                    .SelectMany(i => i.Pages)
                    .ToList();
            }

            /// <summary>
            /// Copies each page by source and base URI, so pages from separate XPS packages resolve
            /// against their own package while sitting in one FixedDocument.
            /// </summary>
            private static FixedDocumentSequence buildSequence(IEnumerable<PageContent> pages) {
                var cntrl = new FixedDocumentSequence();
                var docRef = new DocumentReference();
                var doc = new FixedDocument();
                docRef.SetDocument(doc);
                foreach (PageContent c in pages) {
                    var content = new PageContent();
                    content.Source = c.Source;
                    ((IUriContext)content).BaseUri = ((IUriContext)c).BaseUri;
                    // Forces the page root to load and lays it out before the page is added.
                    content.GetPageRoot(true)?.UpdateLayout();
                    doc.Pages.Add(content);
                }
                cntrl.References.Add(docRef);
                return cntrl;
            }
        }

        #endregion
    }
}
