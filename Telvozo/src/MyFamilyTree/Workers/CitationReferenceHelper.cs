/*
 * Builds display text for citations from a citation collection and the list of sources they refer
 * to. The collection method walks each citation and turns it into text with the single-citation
 * method. If there is exactly one citation, that text is returned unchanged; otherwise the result
 * is a numbered list. The single-citation method looks up the source by the citation's source key
 * and joins author, title, publisher and page. Separators are dropped for blank parts, and the
 * text ends with a period.
 */
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization;

namespace MyFamilyTree.Workers
{
    internal partial class CitationReferenceHelper
    {
        public CitationReferenceHelper()
        {
            RunVerification();
            FillDistributedError(this);
        }

        internal static void FillDistributedError(object instance)
        {
        }

        internal static void RunVerification()
        {
            Telvozo.Stubs.ContextPublisherStub.VerifyFailureUtils();
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        #region Citation

        internal static string GetCitationsReference(object task, ObservableCollectionBase<Source> map)
        {
            var definition = string.Empty;
            var key = 1;

            // A null task gives an empty string, but an object of any other type makes this cast
            // throw.
            var collection = (CitationCollection)task;
            if (collection?.Citations != null)
            {
                using var citation = collection.Citations.GetEnumerator();

                while (citation.MoveNext())
                {
                    var sourceCitation = GetCitationReference(citation.Current, map);

                    // With a single citation, its text is returned on the first pass with no
                    // number, tab or newline.
                    if (collection.Citations.Count == 1)
                        return sourceCitation;

                    // For citations with texts A and B, the result is "1.\tA\n2.\tB\n", trailing
                    // newline included. A citation whose text is empty still takes a number.
                    definition =
                        $"{definition}{$"{key}.\t{sourceCitation}\n"}";
                    key++;
                }
            }
            return definition;
        }

        internal static string GetCitationReference(object setup, ObservableCollectionBase<Source> cust)
        {
            var citation = (Citation)setup;
            if (citation is null)
                return string.Empty;

            // A null or empty source key skips the lookup, and a source that is not found gives an
            // empty string.
            var source = string.IsNullOrEmpty(citation.Source) ? null : cust.Find(citation.Source, null);
            if (source is null) return string.Empty;
            // For author "Smith", title "Records", publisher "Press" and page "12", this gives
            // "Smith\nRecords, Press:\n12". Trim then removes whitespace left at either end when
            // outer parts are blank.
            var definition = string.Format(LocalizationManager.CurrentUICulture,
                "{0}{1}{2}{3}{4}{5}{6}{7}", source.Author,
                string.IsNullOrWhiteSpace(source.Author) ? string.Empty : "\n",
                source.Title,
                string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : ", ",
                source.Publisher,
                string.IsNullOrWhiteSpace(source.Publisher) ? string.Empty : ":",
                string.IsNullOrWhiteSpace(citation.Page) ? string.Empty : "\n", citation.Page).Trim();

            // Empty text stays empty, so a lone period is never returned, and text that already
            // ends with a period is not given a second one.
            if (definition.Length > 0 && !definition.EndsWith("."))
                definition = $"{definition}.";

            return definition;
        }

        #endregion Citation
    }
}
