/*
 * Scores two sources for merging, where a lower rank is a closer match. Rank 0 means the source
 * comparer, built with false, judges them equal. Ranks 1 to 5 come from the title, publisher and
 * author, and 10 means the titles match in neither way.
 */
using System;

namespace Telvozo.MyFamilyTree
{
    internal class SourceSimilarityRanker : ISimilarity<Source>
    {
        private ObjectBaseComparer<Source> sourceComparer;

        public SourceSimilarityRanker()
        {
            sourceComparer = new SourceComparer(false);
        }

        public MergeMatch GetMatchRank(Source a, Source b)
        {
            MergeMatch result = default(MergeMatch);
            if (sourceComparer.Equals(a, b))
            {
                result.Rank = 0;
                result.NewItem = a;
                result.ExistingItem = b;
                return result;
            }

            // The title is the only field tested both ways; publisher and author use only the
            // flag-false comparison.
            bool titleExactMatch = a.Title.EqualsOrBothEmpty(b.Title, false);
            bool titleFuzzyMatch = a.Title.EqualsOrBothEmpty(b.Title, true);
            bool publisherMatch = a.Publisher.EqualsOrBothEmpty(b.Publisher, false);
            bool authorMatch = a.Author.EqualsOrBothEmpty(b.Author, false);
            int rank = 10;

            // The first rule that holds wins. For example, an exact title and author with a
            // different publisher gives 2, and a fuzzy-only title with a matching publisher gives
            // 3.
            if (titleExactMatch & publisherMatch & authorMatch)
                rank = 1;
            else if ((titleExactMatch & publisherMatch) || (titleExactMatch & authorMatch))
                rank = 2;
            else if ((titleFuzzyMatch & publisherMatch) || (titleFuzzyMatch & authorMatch))
                rank = 3;
            else if (titleExactMatch)
                rank = 4;
            else if (titleFuzzyMatch)
                rank = 5;

            result.Rank = rank;
            result.NewItem = a;
            result.ExistingItem = b;
            return result;
        }
    }
}
