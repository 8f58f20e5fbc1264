/*
 * Picks the DataTemplate for each candidate of an element selector, using a MatchViewModel's
 * MatchType when the item is one, and the record's runtime type otherwise. The six template
 * properties only store values that SelectTemplate reads, so any kind whose template is left unset
 * gets a null template.
 */
using Telvozo.MyFamilyTree;
using System.Windows;
using System.Windows.Controls;

namespace App.Matching
{
    /// <summary>
    /// A custom template selector that will select the appropriate <see cref="DataTemplate"/>
    /// for each candidate of an element selector.
    /// </summary>
    internal sealed class ElementSelectorTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// One template per kind of candidate. Each stays null until its property is assigned.
        /// </summary>
        private DataTemplate task;
        private DataTemplate person;
        private DataTemplate source;
        private DataTemplate repository;
        private DataTemplate multimedia;
        private DataTemplate authors;

        public DataTemplate TaskDataTemplate
        {
            get { return task; }
            set { task = value; }
        }

        public DataTemplate SourceDataTemplate
        {
            get => this.source;

            set
            {
                this.source = value;
            }
        }

        public DataTemplate PersonDataTemplate
        {
            get { return person; }
            set { person = value; }
        }

        public DataTemplate RepositoryDataTemplate
        {
            get { return repository; }
            set { repository = value; }
        }

        public DataTemplate AuthorDataTemplate
        {
            get { return authors; }
            set { authors = value; }
        }

        public DataTemplate MultimediaDataTemplate
        {
            get { return multimedia; }
            set { multimedia = value; }
        }

        /// <summary>
        /// Select the appropriate <see cref="DataTemplate"/> for a candidate of an element selector.
        /// </summary>
        /// <param name="item">The item for which to select the data template.</param>
        /// <param name="container">The visual parent where this template will be used.</param>
        /// <returns>The appropriate data template.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A MatchViewModel is matched only by its Type, never by the type of any record it
            // holds. A Type value missing from the switch leaves the switch and reaches the final
            // null return.
            if (null != (item as MatchViewModel))
            {
                switch ((item as MatchViewModel).Type)
                {
                    case MatchType.Person:
                        return PersonDataTemplate;

                    case MatchType.Source:
                        return SourceDataTemplate;

                    case MatchType.Repository:
                        return RepositoryDataTemplate;

                    case MatchType.Multimedia:
                        return MultimediaDataTemplate;

                    case MatchType.Author:
                        return AuthorDataTemplate;

                    case MatchType.Task:
                        return TaskDataTemplate;
                }
            }
            else
            {
                // Tests run in this order and the first match wins. An object that passes more
                // than one test therefore gets the template of the earliest one, Author before
                // Person.
                if (null != (item as Author))
                {
                    return AuthorDataTemplate;
                }

                if (null != (item as Person))
                {
                    return PersonDataTemplate;
                }

                if (null != (item as Source))
                {
                    return SourceDataTemplate;
                }

                if (null != (item as Repository))
                {
                    return RepositoryDataTemplate;
                }

                if (null != (item as PackagedFile))
                {
                    return MultimediaDataTemplate;
                }

                if (null != (item as Task))
                {
                    return TaskDataTemplate;
                }
            }

            // Reached for a null item, because the as casts all give null, and also for an unknown
            // type or an unlisted MatchType. WPF then shows the item without a selected template.
            return null;
        }
    }
}
