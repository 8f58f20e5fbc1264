/*
 * Picks the display template for an item in a list of matches. An item wrapped in a MatchViewModel
 * is routed by its Type value, while a bare domain object is routed by its runtime type, so both
 * kinds of list can share one selector. The six template properties are set from outside the
 * class, and a kind whose property was never set gets null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    public class MatchTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PersonDataTemplate { get; set; }
        public DataTemplate SourceDataTemplate { get; set; }
        public DataTemplate TaskDataTemplate { get; set; }
        public DataTemplate RepositoryDataTemplate { get; set; }
        public DataTemplate AuthorDataTemplate { get; set; }
        public DataTemplate MultimediaDataTemplate { get; set; }

        /// <summary>
        /// Returns null for a null item, for a MatchType with no case below, and for any object
        /// that is neither a MatchViewModel nor one of the listed types.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            object datum = item;
            MatchType matchType;

            if (datum == null)
            {
                return null;
            }
            else if (datum is MatchViewModel)
            {
                MatchViewModel matchViewModel = (MatchViewModel)datum;
                matchType = matchViewModel.Type;

                switch (matchType)
                {
                    case MatchType.Author:
                        return AuthorDataTemplate;
                    case MatchType.Person:
                        return PersonDataTemplate;
                    case MatchType.Source:
                        return SourceDataTemplate;
                    case MatchType.Repository:
                        return RepositoryDataTemplate;
                    case MatchType.Multimedia:
                        return MultimediaDataTemplate;
                    case MatchType.Task:
                        return TaskDataTemplate;
                }

                return null;
            }

            // These checks run in order and the first match wins, so an object that is an instance
            // of more than one listed class gets the earlier template.
            if (datum is Author)
            {
                return AuthorDataTemplate;
            }
            else if (datum is Person)
            {
                return PersonDataTemplate;
            }
            else if (datum is Source)
            {
                return SourceDataTemplate;
            }
            else if (datum is Repository)
            {
                return RepositoryDataTemplate;
            }
            else if (datum is PackagedFile)
            {
                return MultimediaDataTemplate;
            }
            else if (datum is Task)
            {
                return TaskDataTemplate;
            }

            return null;
        }
    }
}
