namespace Telvozo.MyFamilyTree
{
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;
    using System.Windows;

    /// <summary>
    /// http://stackoverflow.com/questions/4951151/wpf-wrap-combobox-selected-item
    /// </summary>
    public class ComboBoxItemTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// property display template
        /// </summary>
        private DataTemplate displayTemplate;

        /// <summary>
        /// property item template
        /// </summary>
        private DataTemplate itemTemplate;


        /// <summary>
        /// Gets or sets the display template. this is the ComboBox view.
        /// </summary>
        /// <value>
        /// The display template.
        /// </value>
        public DataTemplate DisplayTemplate 
        {
            // Both templates may be left null, in which case WPF falls back to its default
            // presentation for that view.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return displayTemplate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { displayTemplate = value; }
        }
        /// <summary>
        /// Gets or sets the item template. this is the ComboBoxItem/drop down view
        /// </summary>
        /// <value>
        /// The item template.
        /// </value>
        public DataTemplate ItemTemplate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return itemTemplate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { itemTemplate = value; }
        }


        /// <summary>
        /// Selects the template.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The container.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The ComboBox passes the presenter itself in some cases, so the item is tested before
            // the container.
            ContentPresenter itemPresenter = item as ContentPresenter;
            object itemParent = itemPresenter != null ? itemPresenter.TemplatedParent : null;
            // A presenter templated by the ComboBox is the closed, selected-item view, so the
            // display template is used.
            if (itemParent is ComboBox)
            {
                return DisplayTemplate;
            }

            ContentPresenter containerPresenter = container as ContentPresenter;
            object containerParent = containerPresenter != null ? containerPresenter.TemplatedParent : null;
            if (containerParent is ComboBox)
            {
                return DisplayTemplate;
            }

            // Anything not hosted directly by the ComboBox, such as entries in the open drop-down,
            // gets the item template.
            return ItemTemplate;
        }
    }
}
