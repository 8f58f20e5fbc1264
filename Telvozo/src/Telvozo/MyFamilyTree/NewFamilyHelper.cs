using DateParsing2;
using FamilyTree.Persistence;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// The first person of a new tree, as the NewFamily screen enters it.
	/// </summary>
	internal static class NewFamilyHelper
	{
		/// <summary>
		/// The birth date is read from its text as the GEDCOM reader reads a date (text it cannot
		/// read stays as typed); the person then joins the open tree and becomes the current one.
		/// </summary>
		internal static void AddFirstPerson(Person person, string birthDate)
		{
			person.Birth.FactDate = DateParser.ParseDateText(birthDate, out _);
			FamilyTreeContext.Instance.People.Add(person);
			FamilyTreeContext.Instance.People.Current = person;
		}
	}
}
