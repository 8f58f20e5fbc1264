/*
 * Forces a fixed page size onto another DocumentPaginator. The constructor pushes the given width
 * and height to it, and GetPage re-wraps each inner page's visual in a new ContainerVisual
 * reported at that size. Page count, validity and source pass straight through to the inner
 * paginator.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Printing {
    internal class PaginatorWrapper : DocumentPaginator {
        private readonly Size pageSize;
        private readonly object inner;
        public PaginatorWrapper(DocumentPaginator source, int width, int height)
        {
            pageSize = new Size {
                Width = width,
                Height = height,
            };
            inner = source ?? throw new ArgumentNullException("source");
            ((DocumentPaginator)inner).PageSize = pageSize;
        }
        public override DocumentPage GetPage(int pageNumber)
        {
            var page = ((DocumentPaginator)inner).GetPage(pageNumber);
            var container = new ContainerVisual();
            container.Children.Add(page.Visual);
            // Bleed and content boxes come from the inner page unchanged; only the reported page
            // size is replaced.
            return new DocumentPage(container, pageSize, page.BleedBox, page.ContentBox);
        }
        public override bool IsPageCountValid => ((DocumentPaginator)inner).IsPageCountValid;
        public override int PageCount => ((DocumentPaginator)inner).PageCount;
        public override Size PageSize {
            get => ((DocumentPaginator)inner).PageSize;
            // Setting this changes only the inner paginator, while the stored pageSize keeps the
            // constructor values that GetPage still reports.
            set => ((DocumentPaginator)inner).PageSize = value;
        }
        public override IDocumentPaginatorSource Source => ((DocumentPaginator)inner).Source;
    }
}
