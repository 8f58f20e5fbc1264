using Telvozo.MyFamilyTree;
using System.Windows;
using System.Windows.Controls;

namespace App.Controls
{
    /// <summary>
    /// A custom template selector that will select the appropriate <see cref="DataTemplate"/>
    /// for each kind of record.
    /// </summary>
    internal sealed class EntityTemplateSelector : DataTemplateSelector
    {
        private DataTemplate person;
        private DataTemplate source;
        private DataTemplate task;
        private DataTemplate repository;
        private DataTemplate author;
        private DataTemplate multimedia;

        /// <summary>
        /// Each template is assigned from outside. An unassigned one returns null for its kind of
        /// record.
        /// </summary>
        public DataTemplate PersonDataTemplate
        {
            get { return person; }
            set { person = value; }
        }

        public DataTemplate SourceDataTemplate
        {
            get { return source; }
            set { source = value; }
        }

        public DataTemplate TaskDataTemplate
        {
            get { return task; }
            set { task = value; }
        }

        public DataTemplate RepositoryDataTemplate
        {
            get { return repository; }
            set { repository = value; }
        }

        public DataTemplate AuthorDataTemplate
        {
            get { return author; }
            set { author = value; }
        }

        public DataTemplate MultimediaDataTemplate
        {
            get { return multimedia; }
            set { multimedia = value; }
        }

        /// <summary>
        /// Select the appropriate <see cref="DataTemplate"/> for a record.
        /// </summary>
        /// <param name="item">The item for which to select the data template.</param>
        /// <param name="container">The visual parent where this template will be used.</param>
        /// <returns>The appropriate data template.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (null == item)
            {
                return null;
            }

            // Checks run in order and the first match wins. This matters only if one of these
            // classes derives from another, so keep the order when adding cases.
            if (item is Person)
            {
                return PersonDataTemplate;
            }

            if (item is Author)
            {
                return AuthorDataTemplate;
            }

            if (item is Source)
            {
                return SourceDataTemplate;
            }

            if (item is Repository)
            {
                return RepositoryDataTemplate;
            }

            if (item is Task)
            {
                return TaskDataTemplate;
            }

            if (item is PackagedFile)
            {
                return MultimediaDataTemplate;
            }

            return null;
        }
    }
}
