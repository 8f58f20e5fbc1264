using System.Collections.Generic;
using FamilyTree.Merge;
using Matching;
using Matching2;
using MatchRules.Authors;
using MatchRules.Files;
using MatchRules.Sources;
using MatchRules.Tasks;

namespace Telvozo.MyFamilyTree
{
    /// <summary>
    /// The rules that rank how alike two records of one kind are, for merging one tree into another.
    /// </summary>
    internal static class SimilarityComparers
    {
        internal static GenericComparerBase<Person> GetPersonSimilarity()
        {
            return new PersonMatcher();
        }

        internal static GenericComparerBase<Repository> GetRepositorySimilarity()
        {
            return new RepositoryMergeMatcher();
        }

        internal static GenericComparerBase<PackagedFile> GetPackagedFileSimilarity()
        {
            return new PackagedFileMatcher();
        }

        internal static GenericComparerBase<Author> GetAuthorSimilarity()
        {
            return new AuthorMatcher();
        }

        internal static GenericComparerBase<Source> GetSourceSimilarity()
        {
            return new SourceMatcher();
        }

        internal static GenericComparerBase<Task> GetTaskSimilarity()
        {
            return new TaskMatcher();
        }

        /// <summary>
        /// Names alike in every part but the nickname, ignoring case.
        /// </summary>
        internal static IEqualityComparer<Name> GetNameSimilarity()
        {
            return new RelationshipNameSimilarityComparer();
        }
    }
}
