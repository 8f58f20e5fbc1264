/*
 * Equality and hashing for CustomTag values: two tags match when their Tag, Data and Level all
 * agree, and the hash is built from those same three values.
 */
using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	class CustomTagComparer : IEqualityComparer<CustomTag>
	{
		#region IEqualityComparer<CustomTag> Members

		public bool Equals(CustomTag a, CustomTag b)
		{
			// Two nulls count as unequal; otherwise Tag, Data and Level must all match.
			return
				a == null
				? false
				: b == null
					? false
					: a.Tag.AreEqual(b.Tag)
						? a.Data.AreEqual(b.Data)
							? a.Level == b.Level
							: false
						: false;
		}

		public int GetHashCode(CustomTag a)
		{
			unchecked
			{
				// Null and empty strings both hash to 0.
				int tagHash = string.IsNullOrEmpty(a.Tag) ? 0 : a.Tag.GetHashCode();
				int dataHash = string.IsNullOrEmpty(a.Data) ? 0 : a.Data.GetHashCode();
				int levelHash = a.Level.GetHashCode();
				var r = FNVHash.Offset;
				FNVHash.Combine(ref r, levelHash);
				FNVHash.Combine(ref r, dataHash);
				FNVHash.Combine(ref r, tagHash);
				return r;
			}
		}

		#endregion
	}
}
