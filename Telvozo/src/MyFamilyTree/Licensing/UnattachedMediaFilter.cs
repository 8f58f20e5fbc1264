/*
 * Accepts files that are not yet in Item's multimedia and whose file name passes Matches.
 */
namespace MyFamilyTree.Licensing
{
	using System;
	using Telvozo.MyFamilyTree;

	sealed class UnattachedMediaFilter : Filter
	{
		internal ObjectWithMultimediaItemBase Item
		{
			get;
			set;
		}

		public override bool FilterCallback(object o)
		{
			// An empty filter accepts every object and skips all checks below.
			if (!IsEmpty)
			{
				var f = o as PackagedFile;
				if (f == null)
					return false;

				// With no Item set, a non-empty filter rejects every file.
				if (Item == null
					|| Item.Multimedia.Contains(f.Id))
					return false;

				var s = f.FileName;
				if (!Matches(s))
					return false;
			}
			return true;
		}
	}
}
