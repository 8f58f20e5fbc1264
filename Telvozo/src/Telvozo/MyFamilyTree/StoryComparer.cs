/*
 * Decides whether two Story records are the same by comparing the import text, both content hashes
 * and both last-saved times. GetHashCode folds exactly those five values into one FNVHash result.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	class StoryComparer : IEqualityComparer<Story>
	{
		#region IEqualityComparer<Story> Members

		public bool Equals(Story a, Story b)
		{
			// Two nulls are unequal; the saved times are compared with == while the strings go
			// through AreEqual.
			return
				a != null
				&& b != null
				&& a.ImportText.AreEqual(b.ImportText)
				&& a.StoryHash.AreEqual(b.StoryHash)
				&& a.StoryFileLastSaved == b.StoryFileLastSaved
				&& a.AnnotationsHash.AreEqual(b.AnnotationsHash)
				&& a.AnnotationFileLastSaved == b.AnnotationFileLastSaved;
		}

		public int GetHashCode(Story a)
		{
			unchecked
			{
				// Null and empty strings both hash to 0.
				int importHash = string.IsNullOrEmpty(a.ImportText) ? 0 : a.ImportText.GetHashCode();
				int storyHash = string.IsNullOrEmpty(a.StoryHash) ? 0 : a.StoryHash.GetHashCode();
				int annoHash = string.IsNullOrEmpty(a.AnnotationsHash) ? 0 : a.AnnotationsHash.GetHashCode();
				var r = FNVHash.Offset;
				FNVHash.Combine(ref r, importHash);
				FNVHash.Combine(ref r, storyHash);
				FNVHash.Combine(ref r, annoHash);
				FNVHash.Combine(ref r, a.StoryFileLastSaved.GetHashCode());
				FNVHash.Combine(ref r, a.AnnotationFileLastSaved.GetHashCode());
				return r;
			}
		}
		#endregion
	}
}
