namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// Person facts the GEDCOM files tie to the family the person is a child of (a FAMC line
	/// under the fact), as the GEDCOM import reads them back: birth, adoption and fostering.
	/// </summary>
	internal static class PersonFact
	{
		internal static readonly string[] CommonAttributes = { "BIRT", "ADOP", "FOST" };
	}
}
