/*
 * Keeps the attached IsFirst flag set on at most one item's grid column: the visible column with
 * the lowest display index.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// 表示 <see cref="ColumnPickerViewModel"/> 对象的集合。
    /// </summary>
    public class ColumnPickerViewModelCollection : System.Collections.ObjectModel.ObservableCollection<ColumnPickerViewModel>
    {
        void OnColumnVisibilityChanged(object sender, EventArgs e) => UpdateFirstColumn();
        /// <summary>
        /// A reorder or a visibility change can both change which column leads, so each one
        /// recomputes the flag.
        /// </summary>
        void OnColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e) => UpdateFirstColumn();
        void UpdateFirstColumn()
        {
            // Clearing every flag first keeps a column that lost the lead from staying marked.
            foreach (ColumnPickerViewModel column in this)
                column.Column.SetValue(ColumnPickerViewModel.IsFirstProperty, false);
            // With display indexes 0 (hidden), 1 and 2, the column at index 1 gets the flag; with
            // no visible column, none does.
            ColumnPickerViewModel firstVisible = this.OrderBy(x => x.Column.DisplayIndex).FirstOrDefault(x => x.IsVisible);
            if (firstVisible == null) return;
            firstVisible.Column.SetValue(ColumnPickerViewModel.IsFirstProperty, true);
        }
    }
}
