/*
 * Builds readable reference strings for citations by looking up each citation's source and joining
 * author, title, publisher and page into one sentence.
 */
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// Reference helper class
    /// </summary>
    internal class ReferenceHelper
    {
        /// <summary>
        /// Gets citation item full reference
        /// </summary>
        /// <param name="citationCollection">CitationCollection</param>
        /// <param name="sources">Source collection</param>
        /// <returns>String</returns>
        internal static string GetCitationsReference(CitationCollection citationCollection, ObservableCollectionBase<Source> sources)
        {
            string response = string.Empty;
            int number = 1;

            // A null collection or null citation list gives an empty string, and so does an empty
            // list, because the loop never runs.
            if (citationCollection == null || citationCollection.Citations == null)
            {
                return string.Empty;
            }

            foreach (Citation citation in citationCollection.Citations)
            {
                string reference = GetCitationReference(citation, sources);

                // A single citation is returned bare; with more, each gets a running number, so
                // two give " #1: A. #2: B." with a leading space.
                if (citationCollection.Citations.Count == 1)
                {
                    return reference;
                }

                response += string.Format(CultureInfo.InvariantCulture, " #{0}: {1}", number, reference);
                number++;
            }

            return response;
        }

        /// <summary>
        /// Gets citation reference
        /// </summary>
        /// <param name="citation">Citation</param>
        /// <param name="sources">Sources</param>
        /// <returns>String</returns>
        internal static string GetCitationReference(Citation citation, ObservableCollectionBase<Source> sources)
        {
            if (citation == null)
            {
                return string.Empty;
            }

            // An empty Source key skips the lookup, and a source that is not found gives an empty
            // string.
            Source source = !string.IsNullOrEmpty(citation.Source) ? sources.Find(citation.Source, null) : null;

            if (source == null)
            {
                return string.Empty;
            }

            // Commas and parentheses appear only next to non-blank parts; author Smith, title
            // Roots, publisher Acme and page p. 4 give "Smith,Roots (Acme),p. 4".
            string result = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}{3}{4}{5}{6}{7}", source.Author, string.IsNullOrWhiteSpace(source.Author) ? string.Empty : ",", source.Title, string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : " (", source.Publisher, string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : ")", string.IsNullOrWhiteSpace(citation.Page) ? string.Empty : ",", citation.Page).Trim();

            // A final period is added unless one is already there, so the example becomes
            // "Smith,Roots (Acme),p. 4."; an empty result stays empty.
            if (result.Length > 0 && !result.EndsWith("."))
            {
                result += ".";
            }

            return result;
        }
    }
}
