/*
 * Builds display text for citations by looking up each citation's Source identifier in a source
 * collection. The collection overload calls the single-citation overload for each entry, returning
 * a lone citation's text unchanged, and otherwise appends one formatted piece per citation with a
 * counter starting at 1.
 */
using System;
using Telvozo.MyFamilyTreeLocalization;
using System.Windows.Controls;

namespace Telvozo.MyFamilyTree
{
    class CitationHelper
    {
        /// <summary>
        /// Returns a string representation of a collection of citations.
        /// </summary>
        internal static string ToString(CitationCollection citations, ObservableCollectionBase<Source> sources)
        {
            string result = string.Empty;
            int counter = 1;
            // A null collection or a null Citations list yields an empty string.
            if (citations?.Citations == null) return string.Empty;
            foreach (Citation citation in citations.Citations)
            {
                var str = CitationHelper.ToString(citation, sources);
                // With exactly one citation, its text is returned as is, without the counter
                // formatting.
                if (citations.Citations.Count == 1) return str;
                result += string.Format("CitationNestName", counter, str);
                counter++;
            }
            return result;
        }

        /// <summary>
        /// Returns a string representation of a citation.
        /// </summary>
        internal static string ToString(object citation, ObservableCollectionBase<Source> sources)
        {
            if (citation == null) return string.Empty;
            // A non-null argument of any type other than Citation throws InvalidCastException
            // here; a blank Source skips the lookup and returns empty.
            Source source = string.IsNullOrEmpty(((Citation)citation).Source) ? null : sources.Find(((Citation)citation).Source);
            if (source == null) return string.Empty;

            string result = string.Format(LocalizationManager.CurrentUICulture
                , "CitationNestNameCitation"
                    , source.Author, string.IsNullOrWhiteSpace(source.Author) ? string.Empty : ", ", source.Title
                    , string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : " — ", source.Publisher
                    , string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : " ", string.IsNullOrWhiteSpace(((Citation)citation).Page) ? string.Empty : ", ", ((Citation)citation).Page
                ).Trim();
            // Non-empty text gets a closing period unless it already ends with one, so "Title"
            // becomes "Title.".
            if (result.Length > 0 && !result.EndsWith(".")) result += ".";
            return result;
        }
    }
}
