#if !SILVERLIGHT
using System.Printing;
#endif

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Defines how the output will be printed (or which the intermediate XPS Document will be)
    /// </summary>
    internal class PrintOptions
    {
        /// <summary>
        /// If true, rotate the page - (hint: when painting, change HorizontalPages with VerticalPages, make sure the top left corner and bottom right corner are added to Page[0, 0] and last row/column)
        /// </summary>
        internal bool IsLandscape { get; set; }

        /// <summary>
        /// If true, will use HorizontalPages and VerticalPages.
        /// </summary>
        internal bool FitTo { get; set; }

        /// <summary>
        /// If true, will use Zoom.
        /// </summary>
        internal bool AdjustTo { get; set; }

        /// <summary>
        /// Amount of vertical pages to print
        /// </summary>
        internal int VerticalPages { get; set; }

        /// <summary>
        /// Amount of horizontal pages to print.
        /// </summary>
        internal int HorizontalPages { get; set; }

        /// <summary>
        /// What zoom to employ when printing.
        /// </summary>
        internal int Zoom { get; set; }

        /// <summary>
        /// Whether crest will be included
        /// </summary>
        internal bool ShowCrest { get; set; }

        /// <summary>
        /// What text will appear in the top left corner, as a source reference
        /// </summary>
        internal string Title { get; set; }

        public bool EvenDocument { get; internal set; }

        #if !SILVERLIGHT

        /// <summary>
        /// Measurements of the printable area in the printers page
        /// </summary>
        public PageImageableArea ImageableArea { get; internal set; }

        /// <summary>
        /// Paper width of the active printer
        /// </summary>
        public double? ActivePrinterPaperWidth { get; internal set; }

        /// <summary>
        /// Paper height of the active printer
        /// </summary>
        public double? ActivePrinterPaperHeight { get; internal set; }

        #endif


        /// <summary>
        /// Creator...
        /// </summary>
        public PrintOptions()
        {

        }
    }
}
