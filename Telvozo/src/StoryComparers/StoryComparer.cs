/*
 * Treats two stories as equal when their story and annotation hashes match ordinally and both
 * files' last-saved values match, so hash-based collections can match them.
 */
using System;
using System.Collections.Generic;
using App.Hashing;
using Telvozo.MyFamilyTree;

namespace StoryComparers
{
    class StoryComparer : IEqualityComparer<Story>
    {
		public bool Equals(Story a, Story b)
		{
			// A null on either side, including both null, gives false rather than an exception.
			if (a == null
			||  b == null)
			{
				return false;
			}
			if (StringComparers.Ordinal.Equals(a.StoryHash, b.StoryHash)
			&&  StringComparers.Ordinal.Equals(a.AnnotationsHash, b.AnnotationsHash)
			&&  a.AnnotationFileLastSaved == b.AnnotationFileLastSaved
			&&  a.StoryFileLastSaved == b.StoryFileLastSaved)
			{
				return true;
			}
			return false;
		}

		public int GetHashCode(Story a)
		{
			// Folds in the same four fields Equals compares, so stories that compare equal get the
			// same hash code.
			int hashCode = Fnv1aHasher.Offset;
			Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.StoryHash));
			Fnv1aHasher.Combine(ref hashCode, StringComparers.Ordinal.GetHashCode(a.AnnotationsHash));
			Fnv1aHasher.Combine(ref hashCode, a.StoryFileLastSaved.GetHashCode());
			Fnv1aHasher.Combine(ref hashCode, a.AnnotationFileLastSaved.GetHashCode());
			return hashCode;
		}
    }
}
