using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The search box of a list editor (AssociationEditor's PART_FilterTextControl): the text
    /// typed in it filters the list it sits over.
    /// </summary>
    public class FilterTextControl : TextBox
    {
    }
}
