using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A read-only view of formatted text, such as the summary of a note editor. The owner fills
    /// the viewer's document between BeginUpdate and EndUpdate; the view is laid out once the
    /// update ends.
    /// </summary>
    public class RichTextViewer : ContentControl
    {
        private readonly FlowDocumentScrollViewer viewer;

        public RichTextViewer()
        {
            this.viewer = new FlowDocumentScrollViewer
            {
                Document = new FlowDocument(),
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
                IsToolBarVisible = false
            };
            Content = this.viewer;
        }

        public FlowDocumentScrollViewer FlowDocumentViewer => this.viewer;

        /// <summary>
        /// Hides the view while its document is refilled, so a half-filled document is never
        /// shown.
        /// </summary>
        public void BeginUpdate()
        {
            if (this.viewer.Document == null)
            {
                this.viewer.Document = new FlowDocument();
            }
            this.viewer.Visibility = Visibility.Hidden;
        }

        public void EndUpdate()
        {
            this.viewer.Visibility = Visibility.Visible;
            this.viewer.InvalidateMeasure();
        }
    }
}
