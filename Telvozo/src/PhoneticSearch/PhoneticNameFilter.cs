/*
 * Decides whether a person or family record passes the filter. An empty filter accepts both kinds,
 * otherwise a record passes when any name of the person, or of either spouse, satisfies the
 * inherited MatchesSimple or MatchesPhonetic checks. Any other object fails.
 */
using Telvozo.MyFamilyTree;

namespace PhoneticSearch
{
	internal sealed class PhoneticNameFilter : Telvozo.MyFamilyTree.Filter
	{
		public override bool FilterCallback(object a)
		{
			Person person = a as Person;
			if (person != null)
			{
				if (this.IsEmpty)
				{
					return true;
				}
				foreach (Name name in person.Names.Names)
				{
					// A name matches on its combined FullNamesFullSurname field, or on its first
					// name or surname alone; with no match, control falls through to the Family
					// test.
					if (this.MatchesSimple(name.FullNamesFullSurname) || this.MatchesPhonetic(name.FirstName) || this.MatchesPhonetic(name.Surname))
					{
						return true;
					}
				}
			}

			Family family = a as Family;
			if (family == null)
			{
				return false;
			}
			if (this.IsEmpty)
			{
				return true;
			}

			// The wife's names are tried first; a missing wife or name collection skips straight
			// to the husband.
			Person wife = family.Wife;
			NameCollection wifeNames = wife != null ? wife.Names : null;
			if (wifeNames != null)
			{
				foreach (Name name in wifeNames.Names)
				{
					if (this.MatchesSpouseName(name))
					{
						return true;
					}
				}
			}

			Person husband = family.Husband;
			NameCollection husbandNames = husband != null ? husband.Names : null;
			if (husbandNames == null)
			{
				return false;
			}
			foreach (Name name in husbandNames.Names)
			{
				if (this.MatchesSpouseName(name))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Spouses are compared on NamesSurname, not on the FullNamesFullSurname field used for a
		/// lone person.
		/// </summary>
		private bool MatchesSpouseName(Name name)
		{
			return this.MatchesSimple(name.NamesSurname) || this.MatchesPhonetic(name.FirstName) || this.MatchesPhonetic(name.Surname);
		}
	}
}
