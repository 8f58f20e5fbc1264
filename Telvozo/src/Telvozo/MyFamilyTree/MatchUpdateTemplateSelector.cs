/*
 * Chooses a display template for an update entry purely from the item's runtime type, with no
 * view-model wrapper involved. Each of the six domain types maps to its own template property, and
 * a PackagedFile maps to the multimedia one.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    public class MatchUpdateTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PersonDataTemplate { get; set; }
        public DataTemplate SourceDataTemplate { get; set; }
        public DataTemplate TaskDataTemplate { get; set; }
        public DataTemplate RepositoryDataTemplate { get; set; }
        public DataTemplate AuthorDataTemplate { get; set; }
        public DataTemplate MultimediaDataTemplate { get; set; }

        /// <summary>
        /// Tests run top to bottom and the first match wins. Null items and unlisted types return
        /// null, as does a listed type whose template property was never set.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return null;
            }
            else if (item is Person)
            {
                return PersonDataTemplate;
            }
            else if (item is Author)
            {
                return AuthorDataTemplate;
            }
            else if (item is Source)
            {
                return SourceDataTemplate;
            }
            else if (item is Repository)
            {
                return RepositoryDataTemplate;
            }
            else if (item is Task)
            {
                return TaskDataTemplate;
            }
            else if (item is PackagedFile)
            {
                return MultimediaDataTemplate;
            }
            else
            {
                return null;
            }
        }
    }
}
