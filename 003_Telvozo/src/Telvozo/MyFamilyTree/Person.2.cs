using System.Linq;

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
