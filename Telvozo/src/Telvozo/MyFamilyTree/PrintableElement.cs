using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The frame a print or an image export lays out: it holds the element to print as its only
    /// child, sized by the Width and Height the caller gives it.
    /// </summary>
    public class PrintableElement : Border
    {
        public FrameworkElement ElementToPrint
        {
            get { return Child as FrameworkElement; }
            set { Child = value; }
        }
    }
}
