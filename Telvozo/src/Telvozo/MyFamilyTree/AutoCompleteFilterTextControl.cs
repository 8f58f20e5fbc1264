using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A box to pick one item of a list by typing the start of its text: FilterTextBox is an
    /// editable combo box that completes the typed text from its ItemsSource, and ResetFilter
    /// clears the text and the pick.
    /// </summary>
    public class AutoCompleteFilterTextControl : UserControl
    {
        public ComboBox FilterTextBox { get; }

        public AutoCompleteFilterTextControl()
        {
            FilterTextBox = new ComboBox { IsEditable = true, IsTextSearchEnabled = true };
            Content = FilterTextBox;
        }

        public void ResetFilter()
        {
            FilterTextBox.SelectedItem = null;
            FilterTextBox.Text = string.Empty;
        }
    }
}
