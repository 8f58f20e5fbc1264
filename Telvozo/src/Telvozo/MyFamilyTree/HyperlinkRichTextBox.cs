using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The rich text box of the note editor (RichTextEditor); its hyperlinks are handled by the
    /// editor through Hyperlink.Click and the hyperlink style's mouse events.
    /// </summary>
    public class HyperlinkRichTextBox : RichTextBox
    {
    }
}
