/*
 * Decides when two stories are the same: their import text, story hash and annotations hash must
 * match through TextExtensions.AreEqual, and both last-saved values must be equal. The hash folds
 * those same five values, strings first, into one running value that starts from
 * FnvHashFolding.Offset.
 */
using System.Collections.Generic;
using Telvozo.MyFamilyTree;
using MyFamilyTree.Messages;

namespace Telvozo.Mocks
{
    internal class StoryEqualityComparer : IEqualityComparer<Story>
    {
        public bool Equals(Story key, Story pred) {
            // A null argument on either side makes the result false, even when both are null.
            return !ReferenceEquals(null, key)
                && !ReferenceEquals(null, pred)
                && TextExtensions.AreEqual(key.ImportText, pred.ImportText, false)
                && TextExtensions.AreEqual(key.StoryHash, pred.StoryHash, false)
                && TextExtensions.AreEqual(key.AnnotationsHash, pred.AnnotationsHash, false)
                && key.AnnotationFileLastSaved == pred.AnnotationFileLastSaved
                && key.StoryFileLastSaved == pred.StoryFileLastSaved
                ;
        }

        /// <summary>
        /// The story and its associated data determines if one story is different than another
        /// </summary>
        public int GetHashCode(Story task) {

            // Null and empty strings each map to 0 here, so neither is dereferenced.
            int nameHashCode = string.IsNullOrEmpty(task.ImportText) ? 0 : task.ImportText.GetHashCode();
            int storyHashCode = string.IsNullOrEmpty(task.StoryHash) ? 0 : task.StoryHash.GetHashCode();
            int annotationHashCode = string.IsNullOrEmpty(task.AnnotationsHash) ? 0 : task.AnnotationsHash.GetHashCode();
            int hashCode = FnvHashFolding.Offset;
            FnvHashFolding.FoldIn(ref hashCode, nameHashCode);
            FnvHashFolding.FoldIn(ref hashCode, storyHashCode);
            FnvHashFolding.FoldIn(ref hashCode, annotationHashCode);
            // The two last-saved values are folded story first, which is the reverse of their
            // order in Equals.
            FnvHashFolding.FoldIn(ref hashCode, task.StoryFileLastSaved.GetHashCode());
            FnvHashFolding.FoldIn(ref hashCode, task.AnnotationFileLastSaved.GetHashCode());

            return hashCode;
        }
    }
}
