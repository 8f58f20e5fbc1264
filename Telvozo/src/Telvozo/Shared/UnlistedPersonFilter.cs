namespace Telvozo.Shared
{
	using Telvozo.MyFamilyTree;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Filter on the persons whose names match, leaving out those already listed.
	/// </summary>
	/// <remarks>
	/// This class cannot be inherited.
	/// </remarks>
	sealed class UnlistedPersonFilter : Filter
	{
		private readonly List<string> m_ExcludedIds;

		internal List<string> PopProcess()
		{
			return m_ExcludedIds;
		}

		public override bool FilterCallback(object item)
		{
			// Find the matching person.
			var p = (Person)item;
			// Persons already listed are left out even when the filter text is empty.
			if (p == null
				|| PopProcess().Contains(p.Id))
				return false;

			if (IsEmpty)
				return true;

			// One matching full name is enough; a person with no names never passes a non-empty
			// filter.
			foreach (var name in p.Names.Names)
			{
				if (Matches(name.FullNamesFullSurname))
					return true;
			}

			return false;
		}
	}
}
