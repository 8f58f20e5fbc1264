using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvozo.MyFamilyTree
{
	/// <summary>
	/// A couple (or a single parent) seen with its children and descendants, as the family
	/// reports show it. The children are those linked to both partners, or to the one parent.
	/// </summary>
	public class Family : ObjectBase
	{
		public Person Husband { get; set; }
		public Person Wife { get; }

		public Family(Person husband, Person wife)
		{
			Husband = husband;
			Wife = wife;
		}

		private SpouseLink spouseRelationship;

		/// <summary>The couple's link, as set by the one who builds the family, else found among the husband's couples; null for a single parent.</summary>
		public SpouseLink SpouseRelationship
		{
			get => this.spouseRelationship ?? (Husband == null || Wife == null ? null : Husband.SpouseLinks.FirstOrDefault(l => l.InvolvesPerson(Wife)));
			set => this.spouseRelationship = value;
		}

		private IEnumerable<ChildRelationship> ChildrenRels
		{
			get
			{
				Person parent = Husband ?? Wife;
				Person other = Husband == null ? null : Wife;
				if (parent == null)
					return Enumerable.Empty<ChildRelationship>();
				return parent.ChildRelationships.Where(r => other == null || r.RelationTo.Parents.Contains(other));
			}
		}

		/// <summary>Child links of the couple where the child is natural to both partners.</summary>
		public IEnumerable<ChildRelationship> NaturalChildrenRels => ChildrenRels.Where(r => IsNaturalToAll(r.RelationTo));

		public IEnumerable<ChildRelationship> NonBiologicalChildrenRels => ChildrenRels.Where(r => !IsNaturalToAll(r.RelationTo));

		private bool IsNaturalToAll(Person child)
		{
			return Parents.All(p => child.NaturalParents.Contains(p));
		}

		private IEnumerable<Person> Parents => new[] { Husband, Wife }.Where(p => p != null);

		public List<Person> NaturalChildren => NaturalChildrenRels.Select(r => r.RelationTo).Distinct().ToList();
		public List<Person> NonBiologicalChildren => NonBiologicalChildrenRels.Select(r => r.RelationTo).Distinct().ToList();

		public List<Person> GrandChildren => NaturalChildren.SelectMany(c => c.NaturalChildren).Distinct().ToList();
		public List<Person> GreatGrandChildren => GrandChildren.SelectMany(c => c.NaturalChildren).Distinct().ToList();
		public List<Person> GreatGreatGrandChildren => GreatGrandChildren.SelectMany(c => c.NaturalChildren).Distinct().ToList();

		/// <summary>The partners and their natural descendants over three generations.</summary>
		public List<Person> AllPeople => Parents.Concat(NaturalChildren).Concat(GrandChildren).Concat(GreatGrandChildren).Distinct().ToList();

		public List<Person> AllPeopleAndNonBiological => AllPeople.Concat(NonBiologicalChildren).Distinct().ToList();
	}
}
