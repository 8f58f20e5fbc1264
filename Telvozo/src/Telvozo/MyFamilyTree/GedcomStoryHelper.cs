/*
 * Holds one RichTextBox, created once at type initialization and shared by every caller through
 * Rtb.
 */
namespace Telvozo.MyFamilyTree
{
    class GedcomStoryHelper
    {
        private static readonly System.Windows.Controls.RichTextBox rtb = new System.Windows.Controls.RichTextBox();

        internal static System.Windows.Controls.RichTextBox Rtb
        {
            get { return rtb; }
        }
    }
}
