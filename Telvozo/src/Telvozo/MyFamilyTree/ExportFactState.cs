namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The fact the GEDCOM export is writing, with the person it is written for: whether its
	/// details may show, and which of a family fact's ages belongs to which partner.
	/// </summary>
	internal class ExportFactState
	{
		internal Fact fact;
		internal GedcomExport export;
		internal Person person;
		internal bool adopHasFamcLink;

		/// <summary>
		/// A private fact is hidden.
		/// </summary>
		internal bool IsVisible()
		{
			return !fact.Privacy.IsPrivate;
		}

		/// <summary>
		/// The age of the person the fact is written for (the husband of a family fact).
		/// </summary>
		internal bool IsFirstPartnerAge(AgeAtEvent age)
		{
			return age.PersonId == person?.Id;
		}

		/// <summary>
		/// The age of the other partner.
		/// </summary>
		internal bool IsSecondPartnerAge(AgeAtEvent age)
		{
			return age.PersonId != person?.Id;
		}
	}
}
