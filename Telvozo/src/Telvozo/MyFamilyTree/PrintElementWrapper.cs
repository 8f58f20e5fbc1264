using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree {
    /// <summary>
    /// Holds a chart for tiled printing: ContentBorder carries the chart inside PrintableArea, the
    /// area TilePaginator clips to one tile while it slides ContentBorder by whole tiles.
    /// </summary>
    public class PrintElementWrapper : UserControl {

        public Grid PrintableArea { get; }

        public Border ContentBorder { get; }

        public PrintElementWrapper() {
            ContentBorder = new Border { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
            PrintableArea = new Grid();
            PrintableArea.Children.Add(ContentBorder);
            Content = PrintableArea;
        }
    }
}
