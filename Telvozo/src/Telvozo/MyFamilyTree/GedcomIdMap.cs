using System;
using System.Collections.Generic;
using System.Globalization;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The GEDCOM export's record ids of one kind: each key (a record id, or a note's text) gets
	/// the map's prefix and the next number the first time GetId sees it, and the same id after.
	/// Reading a key that was never given an id throws.
	/// </summary>
	internal class GedcomIdMap : Dictionary<string, string>
	{
		private readonly String prefix;

		public GedcomIdMap(String prefix)
		{
			this.prefix = prefix;
		}

		public String GetId(String key)
		{
			if (!TryGetValue(key, out String id))
			{
				id = prefix + (Count + 1).ToString(CultureInfo.InvariantCulture);
				Add(key, id);
			}
			return id;
		}
	}
}
