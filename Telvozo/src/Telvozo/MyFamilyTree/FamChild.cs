namespace Telvozo.MyFamilyTree
{
	internal partial class GedcomExport
	{
		/// <summary>
		/// A child link of a family, with the person fact written for it.
		/// </summary>
		private class FamChild
		{
			internal Fact Fact;
			internal Fam Family;
			internal Famc Child;
		}
	}
}
