using System.Collections.Generic;

namespace Telvozo.MyFamilyTree
{
	internal partial class GedcomExport
	{
		/// <summary>
		/// The person whose child-in-family facts ExportPerson writes, and the families the person
		/// is a child of, matched to those facts by the kind of the child link.
		/// </summary>
		private class PersonInfo
		{
			internal GedcomExport exporter;
			internal Person person;
			internal IEnumerable<FamChild> adoptedChildren;

			/// <summary>
			/// The family's link to this person when the person is an adopted child in it.
			/// </summary>
			internal IEnumerable<FamChild> FindAdoptedChildren(Fam family)
			{
				if (family.Children.TryGetValue(person.Id, out Famc child) && child.Pedigree == "AdoptedFather")
					yield return new FamChild { Family = family, Child = child };
			}

			/// <summary>
			/// The families whose child link to this person is of the fact's kind: a birth goes to
			/// the natural family, an adoption to the adoptive one, fostering to the foster one.
			/// </summary>
			internal IEnumerable<FamChild> AddFam(Fact fact)
			{
				string pedigree = fact.Tag == "BIRT" ? "Natural" : fact.Tag == "ADOP" ? "AdoptedFather" : "Foster";
				foreach (Fam family in exporter.FamilyMap.Values)
				{
					if (family.Children.TryGetValue(person.Id, out Famc child) && child.Pedigree == pedigree)
						yield return new FamChild { Fact = fact, Family = family, Child = child };
				}
			}
		}
	}
}
