using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The person's ages and dates as text. These lean on the age calculator and the date
	/// formatter, and stand apart so the rest of the person does not wait on them.
	/// </summary>
	public partial class Person
	{
		public string YearOfBirth => BirthDate == null ? string.Empty : DateFormatter.FormatDate(BirthDate, true);
		public string YearOfDeath => DeathDate == null ? string.Empty : DateFormatter.FormatDate(DeathDate, true);
		public string BirthDateAndPlace => Birth?.FactDateAndPlace ?? string.Empty;
		public string DeathDateAndPlace => Death?.FactDateAndPlace ?? string.Empty;
		public string BirthYearAndPlace => JoinDateAndPlace(YearOfBirth, Birth?.PlaceDetails?.Description);
		public string DeathYearAndPlace => JoinDateAndPlace(YearOfDeath, Death?.PlaceDetails?.Description);

		/// <summary>
		/// Age in whole years today, or at death for the dead; null when the dates do not tell.
		/// </summary>
		public int? Age
		{
			get
			{
				Age age = AgeCalculator.CalculateAge(this, DateHelpers.NowAsDouble());
				if (age == null || age.Years < 0)
					return null;
				return (int)age.Years;
			}
		}

		/// <summary>The age group of the person's age (today, or at death); Error when the dates do not tell.</summary>
		public AgeGroup AgeGroup
		{
			get
			{
				int? age = Age;
				if (age == null)
					return AgeGroup.Error;
				if (age < 18)
					return AgeGroup.Youth;
				if (age < 40)
					return AgeGroup.Adult;
				if (age < 60)
					return AgeGroup.MiddleAge;
				if (age < 75)
					return AgeGroup.Senior;
				if (age < 100)
					return AgeGroup.Elderly;
				return AgeGroup.Centenarian;
			}
		}

		/// <summary>The names of the person's spouses, a private one shown as a private record.</summary>
		public string SpousesRelationshipText => JoinNames(Spouses);
		public string MarriedRelationshipText => SpousesRelationshipText;

		/// <summary>The names of the other parents of the person's natural children.</summary>
		public string ChildrenRelationshipText => JoinNames(NaturalChildren.SelectMany(c => c.NaturalParents).Where(p => p != this).Distinct());

		private static string JoinNames(IEnumerable<Person> people)
		{
			return string.Join(", ", people.Select(p => p.IsPrivate ? Resources.PrivateRecord : p.PrimaryName?.NamesSurname));
		}

		public int? AgeAtFirstMarriage() => AgeCalculator.AgeAtFirstMarriage(this);
		public int? AgeAtLastMarriage => AgeCalculator.AgeAtLastMarriage(this);
		public int? AgeAtFirstChild => AgeCalculator.AgeAtFirstChild(this);

		/// <summary>Age in whole years at the birth of the last-born dated natural child.</summary>
		public int? AgeAtLastChild
		{
			get
			{
				double? lastBirth = NaturalChildren.Select(c => AgeCalculator.GetPersonBirthDate(c)?.DisplayDate?.FirstDate).Where(d => d.HasValue).Max();
				if (!lastBirth.HasValue)
					return null;
				Age age = AgeCalculator.CalculateAge(this, lastBirth.Value);
				if (age == null || age.Years < 0)
					return null;
				return (int)age.Years;
			}
		}
	}
}
