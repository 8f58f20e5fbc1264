/*
 * Picks one of two templates for a ComboBox's content: DisplayTemplate when the presenter belongs
 * to the ComboBox itself, and ItemTemplate for anything else, such as drop-down entries. Either
 * template stays null until a caller sets it.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Controls
{
    internal sealed class ComboBoxItemTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        private DataTemplate displayTemplate;

        private DataTemplate itemTemplate;

        public DataTemplate DisplayTemplate
        {
            get
            {
                return displayTemplate;
            }
            set
            {
                displayTemplate = value;
            }
        }

        public DataTemplate ItemTemplate
        {
            get
            {
                return itemTemplate;
            }
            set
            {
                itemTemplate = value;
            }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentPresenter itemPresenter = item as ContentPresenter;
            // If the item is not a ContentPresenter, the parent is null and the test below fails.
            DependencyObject itemParent = itemPresenter != null ? itemPresenter.TemplatedParent : null;
            if (itemParent is ComboBox)
            {
                return DisplayTemplate;
            }
            ContentPresenter containerPresenter = container as ContentPresenter;
            DependencyObject containerParent = containerPresenter != null ? containerPresenter.TemplatedParent : null;
            // A container that is not a ContentPresenter, or has no templated parent, gives null
            // here and so gets ItemTemplate.
            if (!(containerParent is ComboBox))
            {
                return ItemTemplate;
            }
            return DisplayTemplate;
        }
    }
}
