/*
 * Chooses a WPF data template for each item: a Fact flagged as an attribute gets
 * AttributeTemplate, any other Fact gets RegularTemplate.
 */
namespace FamilyTree.Ui;
internal sealed class FactTemplateSelector : System.Windows.Controls.DataTemplateSelector
{
    public System.Windows.DataTemplate AttributeTemplate { get; set; }

    public System.Windows.DataTemplate RegularTemplate { get; set; }

    public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
    {
        if (!(item is Telvozo.MyFamilyTree.Fact factItem))
        {
            // Items that are not a Fact, including null, get no template from this selector.
            return null;
        }

        if (factItem.IsAttribute)
        {
            return AttributeTemplate;
        }

        return RegularTemplate;
    }
}
