using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// A data grid column in the column picker; a column is shown while its Visibility is Visible,
    /// and the attached IsFirst marks the first visible column in display order.
    /// </summary>
    public class ColumnPickerViewModel
    {
        public static readonly DependencyProperty IsFirstProperty = DependencyProperty.RegisterAttached("IsFirst", typeof(bool), typeof(ColumnPickerViewModel), new PropertyMetadata(false));

        public DataGridColumn Column { get; set; }

        public bool IsVisible => Column.Visibility == Visibility.Visible;
    }
}
