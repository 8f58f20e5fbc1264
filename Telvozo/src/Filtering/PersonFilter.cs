/*
 * Decides whether a Person passes a search. Any item that is not a Person is rejected, and
 * everything passes when IsEmpty is true. A recognized special query (sex, age, birthday, surname
 * or living status) then decides the result on its own. Otherwise each enabled field flag offers
 * its person field to the inherited Matches helpers, and the first match accepts. If no enabled
 * field matches, the person is rejected.
 */
using System;

using Telvozo.MyFamilyTree;

namespace Filtering
{
	internal class PersonFilter : FlagFilter
	{
		private bool id;
		private bool name;
		private bool nickname;
		private bool surname;
		private bool suffix;
		private bool prefix;
		private bool namesSurname;
		private bool fullNamesFullSurname;
		private bool birthDate;
		private bool deathDate;

		private bool birthSummary;
		private bool deathSummary;
		private bool age;
		private bool sex;
		private bool occupation;

		public PersonFilter()
		{
			// Id starts enabled, so a new filter with no other flags set still compares the query
			// against the person's Id and custom ids.
			id = true;
		}

		internal bool Id { get { return id; } set { id = value; } }
		internal bool Name { get { return name; } set { name = value; } }
		internal bool Nickname { get { return nickname; } set { nickname = value; } }
		internal bool Surname { get { return surname; } set { surname = value; } }
		internal bool Suffix { get { return suffix; } set { suffix = value; } }
		internal bool Prefix { get { return prefix; } set { prefix = value; } }
		internal bool NamesSurname { get { return namesSurname; } set { namesSurname = value; } }
		internal bool FullNamesFullSurname { get { return fullNamesFullSurname; } set { fullNamesFullSurname = value; } }
		internal bool BirthDate { get { return birthDate; } set { birthDate = value; } }
		internal bool DeathDate { get { return deathDate; } set { deathDate = value; } }
		/// <summary>
		/// The first extra flag turns on phonetic matching of the birth place description, and the
		/// second does the same for the death place.
		/// </summary>
		internal bool GetExtraFlagA() { return birthSummary; }
		internal void SetExtraFlagA(bool value) { birthSummary = value; }
		internal bool GetExtraFlagB() { return deathSummary; }
		internal void SetExtraFlagB(bool value) { deathSummary = value; }
		internal bool Age { get { return age; } set { age = value; } }
		internal bool Sex { get { return sex; } set { sex = value; } }
		internal bool Occupation { get { return occupation; } set { occupation = value; } }

		public override bool FilterCallback(object item)
		{
			Person person = item as Person;

			if (person == null) return false;

			if (IsEmpty) return true;

			// These checks run in a fixed order, and the first one that holds returns its result
			// at once, so field flags are ignored for such queries. For example, a query that
			// counts as both a gender query and an age query is judged only by sex.
			if (IsGenderQuery())
			{
				// A person with no Biology is matched as NotYetKnown rather than skipped.
				return MatchesSex(person.Biology?.Sex ?? Telvozo.MyFamilyTree.Sex.NotYetKnown);
			}
			if (IsAgeQuery())
			{
				return MatchesAge(person.Age);
			}
			if (IsBirthdayQuery())
			{
				return MatchesBirthday((person.BirthDate as CustomDate)?.DisplayDate);
			}
			if (IsSurnameQuery())
			{
				return MatchesSurname(person.PrimaryName?.Surname);
			}
			if (IsStatusQuery())
			{
				return MatchesStatus(person.IsLiving);
			}

			if (Id)
			{
				if (MatchesGuid(person.Id)) return true;

				foreach (CustomUniqueId customId in person.CustomIds)
				{
					// A null entry in CustomIds passes a null id to MatchesId.
					if (MatchesId(customId?.Id)) return true;
				}
			}

			// Names are scanned even when no name flag is set, in which case MatchesName returns
			// false for each one.
			if (person.Names != null)
			{
				foreach (Name searchName in person.Names.Names)
				{
					if (MatchesName(searchName)) return true;
				}
			}

			if (GetExtraFlagA())
			{
				if (MatchesPhonetic(person.Birth?.PlaceDetails?.Description)) return true;
			}
			// Death place and death date are consulted only for people who are not living.
			if (GetExtraFlagB() && !person.IsLiving)
			{
				if (MatchesPhonetic(person.Death?.PlaceDetails?.Description)) return true;
			}
			if (BirthDate)
			{
				// A date-shaped query is first compared against FirstDate as a date. If that
				// fails, the text summary is still tried.
				if (IsDateQuery())
				{
					if (MatchesDate((person.BirthDate as CustomDate)?.DisplayDate?.FirstDate))
						return true;
				}

				if (MatchesSimple((person.BirthDate as CustomDate)?.DisplayDate?.TextSummary)) return true;
			}
			if (DeathDate && !person.IsLiving)
			{
				if (IsDateQuery())
				{
					if (MatchesDate((person.DeathDate as CustomDate)?.DisplayDate?.FirstDate))
						return true;
				}

				if (MatchesSimple((person.DeathDate as CustomDate)?.DisplayDate?.TextSummary)) return true;
			}

			if (Age)
			{
				if (MatchesInt(person.Age, StringComparison.CurrentCultureIgnoreCase)) return true;
			}
			if (Sex)
			{
				if (MatchesEnum(person.Biology?.Sex ?? Telvozo.MyFamilyTree.Sex.NotYetKnown, StringComparison.CurrentCultureIgnoreCase)) return true;
			}
			if (Occupation)
			{
				if (MatchesSimple(person.Occupation?.Details)) return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true on the first enabled name part that matches, and false for a null name.
		/// Given name, surname and nickname use phonetic matching, while composite forms, suffix
		/// and prefix use plain matching.
		/// </summary>
		private bool MatchesName(Name searchName)
		{
			if (searchName == null) return false;

			if (FullNamesFullSurname)
			{
				if (MatchesSimple(searchName.FullNamesFullSurname)) return true;
			}
			if (NamesSurname)
			{
				if (MatchesSimple(searchName.FirstNameSurname)) return true;
				if (MatchesSimple(searchName.NamesSurname)) return true;
				if (MatchesSimple(searchName.Names)) return true;
			}
			if (Name)
			{
				if (MatchesPhonetic(searchName.FirstName)) return true;
			}
			if (Surname)
			{
				if (MatchesPhonetic(searchName.Surname)) return true;
			}
			if (Suffix)
			{
				if (MatchesSimple(searchName.Suffix)) return true;
			}
			if (Prefix)
			{
				if (MatchesSimple(searchName.Prefix)) return true;
			}
			if (Nickname)
			{
				if (MatchesPhonetic(searchName.Nickname)) return true;
			}

			return false;
		}
	}
}
