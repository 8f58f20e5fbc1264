using System.Windows.Controls;
using System.Windows.Documents;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Read-only view of formatted note text. Callers wrap each refill of FlowDocumentViewer's
    /// document in BeginUpdate and EndUpdate: BeginUpdate empties the document, so a fill that
    /// writes nothing leaves no old text; EndUpdate brings the start of the new text into view.
    /// </summary>
    public class RichTextViewer : ContentControl
    {
        public FlowDocumentScrollViewer FlowDocumentViewer { get; }

        public RichTextViewer()
        {
            FlowDocumentViewer = new FlowDocumentScrollViewer { Document = new FlowDocument(), IsToolBarVisible = false };
            Content = FlowDocumentViewer;
        }

        public void BeginUpdate()
        {
            FlowDocumentViewer.Document.Blocks.Clear();
        }

        public void EndUpdate()
        {
            FlowDocumentViewer.Document.Blocks.FirstBlock?.BringIntoView();
        }
    }
}
