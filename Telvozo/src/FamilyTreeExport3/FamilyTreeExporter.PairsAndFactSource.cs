/*
 * Adds static helpers that cast an untyped date to CustomDate to read or set its flags, two pair
 * types with value equality based on person ids, and a FactSource that prepares a DataCollection
 * and then exposes its citations, facts, fact witnesses and spouse relationships. When the scale
 * is below 11.3, the FactSource constructor first points each obsolete relationship at the person
 * whose id it holds. It then runs three passes (spouse, child, parent). Each pass adds the reverse
 * relationship to the other person for every link the selectors report as unlinked. The getters
 * hand the stored data to collection helpers on every call.
 */
#pragma warning disable 1591, 1734, 8073

namespace FamilyTreeExport3 {
	using System;
	using System.Linq;
	using System.Data;
	using System.Collections.Generic;
	using Telvozo.MyFamilyTree;
	using App.Comparers;

	internal abstract partial class FamilyTreeExporter {
		/// <summary>
		/// The argument must be a CustomDate: any other type throws InvalidCastException, and null
		/// throws NullReferenceException when the property is read. The same holds for the three
		/// helpers below.
		/// </summary>
		internal static bool IsDoubleDate(object date) {
			return ((CustomDate) date).IsDoubleDate;
		}
		internal static object GetText(object date) {
			return ((CustomDate) date).Text;
		}
		internal static void SetObsoleteIsStartBC(object date, bool value) {
			((CustomDate) date).ObsoleteIsStartBC = value;
		}
		internal static void SetObsoleteIsEndBC(object date, bool value) {
			((CustomDate) date).ObsoleteIsEndBC = value;
		}
		/// <summary>
		/// Identity comes from the husband and wife ids in that order, captured once in the
		/// constructor. Reassigning Husband or Wife later changes neither the stored ids nor the
		/// hash code.
		/// </summary>
		internal class SpousePair: IEquatable<FamilyTreeExporter.SpousePair> {
			private readonly int hashCode;
			private readonly List<string> ids;
			private Person husband;
			private Person wife;
			private SpouseRelationship husbandRelationship;
			private SpouseRelationship wifeRelationship;
			public Person Husband {
				get {
					return husband;
				}
				set {
					husband = value;
				}
			}
			public Person Wife {
				get {
					return wife;
				}
				set {
					wife = value;
				}
			}
			public SpouseRelationship GetHusbandRelationship() {
				return husbandRelationship;
			}
			public void SetHusbandRelationship(SpouseRelationship relationship) {
				husbandRelationship = relationship;
			}
			public SpouseRelationship GetWifeRelationship() {
				return wifeRelationship;
			}
			public void SetWifeRelationship(SpouseRelationship relationship) {
				wifeRelationship = relationship;
			}
			public SpousePair(Person husband, Person wife) {
				Husband = husband;
				Wife = wife;
				// The null-conditional access means a missing husband or wife puts a null entry in
				// the list instead of throwing here.
				ids = new List<string>() { Husband?.Id, Wife?.Id };
				hashCode = ComparerRegistry.GetStringValueComparer().GetHashCode(ids);
			}
			public bool Equals(SpousePair other) {
				// Reference equality is a shortcut that skips the comparer.
				if((object) this == (object) other) {
					return true;
				}
				if(other == null) {
					return false;
				}
				// Two distinct pairs are equal exactly when their stored hashes and ids match.
				return hashCode == other.hashCode && ComparerRegistry.GetStringValueComparer().Equals(ids, other.ids);
			}
			public override bool Equals(object other) {
				// The as cast yields null for any other type, so Equals returns false rather than
				// throwing.
				return Equals(other as FamilyTreeExporter.SpousePair);
			}
			public override int GetHashCode() {
				return hashCode;
			}
		}
		/// <summary>
		/// Mirrors SpousePair with parent and child ids. It has the same rule that identity is
		/// fixed at construction, and the relationship slots can be filled in afterwards without
		/// affecting equality.
		/// </summary>
		internal class ChildPair: IEquatable<FamilyTreeExporter.ChildPair> {
			private readonly int hashCode;
			private readonly List<string> ids;
			private Person parent;
			private Person child;
			private ParentRelationship parentRelationship;
			private ChildRelationship childRelationship;
			public Person Parent {
				get {
					return parent;
				}
				set {
					parent = value;
				}
			}
			public Person Child {
				get {
					return child;
				}
				set {
					child = value;
				}
			}
			public ParentRelationship GetParentRelationship() {
				return parentRelationship;
			}
			public void SetParentRelationship(ParentRelationship relationship) {
				parentRelationship = relationship;
			}
			public ChildRelationship GetChildRelationship() {
				return childRelationship;
			}
			public void SetChildRelationship(ChildRelationship relationship) {
				childRelationship = relationship;
			}
			public ChildPair(Person parent, Person child) {
				Parent = parent;
				Child = child;
				ids = new List<string>() { Parent?.Id, Child?.Id };
				hashCode = ComparerRegistry.GetStringValueComparer().GetHashCode(ids);
			}
			public bool Equals(ChildPair other) {
				if((object) this == (object) other) {
					return true;
				}
				if(other == null) {
					return false;
				}
				// Comparing the cached hashes first rejects most unequal pairs before the id lists
				// are compared element by element.
				return hashCode == other.hashCode && ComparerRegistry.GetStringValueComparer().Equals(ids, other.ids);
			}
			public override bool Equals(object other) {
				return Equals(other as FamilyTreeExporter.ChildPair);
			}
			public override int GetHashCode() {
				return hashCode;
			}
		}
		internal partial class FactSource {
			private readonly object data;
			private readonly double scale;
			internal static object Instance = null;
			public FactSource(DataCollection data, double scale) {
				this.data = data;
				this.scale = scale;
				// At 11.3 or above the constructor only stores its fields, and every relationship
				// in the collection is left as it was.
				if(this.scale >= 11.3) {
					return;
				}
				// Each obsolete relationship gets its RelationTo replaced by the person found in
				// the collection under the id that GetRelationshipPersonId reads from it.
				foreach(Person person in data.PeopleCollection) {
					foreach(Relationship relationship in person.ObsoleteRelationships) {
						relationship.RelationTo = data.PeopleCollection.Find((string) GetRelationshipPersonId(relationship), null);
					}
				}
				// ToList finishes the query before the loop below adds to ObsoleteRelationships,
				// which are the same lists the query reads from.
				List<RelationshipTriple<Person, Person, SpouseRelationship>> spouseLinks = data.PeopleCollection
					.SelectMany<Person, SpouseRelationship, PersonRelationPair<Person, SpouseRelationship>>(FactSelectors.Instance.GetSpouseRelations, FactSelectors.Instance.CreateSpousePair)
					.Where(FactSelectors.Instance.IsSpouseUnlinked)
					.Select<PersonRelationPair<Person, SpouseRelationship>, RelationshipTriple<Person, Person, SpouseRelationship>>(FactSelectors.Instance.ToSpouseLink)
					.ToList();
				foreach(RelationshipTriple<Person, Person, SpouseRelationship> link in spouseLinks) {
					// Person2 gains a spouse relationship pointing back to Person1 and built from
					// the original relationship.
					link.Person2.ObsoleteRelationships.Add(new SpouseRelationship(link.Person1, link.Relationship));
				}
				List<RelationshipTriple<Person, Person, ChildRelationship>> childLinks = data.PeopleCollection
					.SelectMany<Person, ChildRelationship, PersonRelationPair<Person, ChildRelationship>>(FactSelectors.Instance.GetChildRelations, FactSelectors.Instance.CreateChildPair)
					.Where(FactSelectors.Instance.IsChildUnlinked)
					.Select<PersonRelationPair<Person, ChildRelationship>, RelationshipTriple<Person, Person, ChildRelationship>>(FactSelectors.Instance.ToChildLink)
					.ToList();
				foreach(RelationshipTriple<Person, Person, ChildRelationship> link in childLinks) {
					// A child link is mirrored as a parent relationship on Person2, keeping the
					// original ParentChildModifier.
					link.Person2.ObsoleteRelationships.Add(new ParentRelationship(link.Person1, link.Relationship.ParentChildModifier));
				}
				List<RelationshipTriple<Person, Person, ParentRelationship>> parentLinks = data.PeopleCollection
					.SelectMany<Person, ParentRelationship, PersonRelationPair<Person, ParentRelationship>>(FactSelectors.Instance.GetParentRelations, FactSelectors.Instance.CreateParentPair)
					.Where(FactSelectors.Instance.IsParentUnlinked)
					.Select<PersonRelationPair<Person, ParentRelationship>, RelationshipTriple<Person, Person, ParentRelationship>>(FactSelectors.Instance.ToParentLink)
					.ToList();
				foreach(RelationshipTriple<Person, Person, ParentRelationship> link in parentLinks) {
					// A parent link is mirrored as a child relationship whose modifier is taken
					// from the original through GetParentRelationshipModifier.
					link.Person2.ObsoleteRelationships.Add(new ChildRelationship(link.Person1, GetParentRelationshipModifier(link.Relationship)));
				}
			}
			internal IEnumerable<Citation> GetCitations() {
				return CollectAllCitations(data);
			}
			internal IEnumerable<Fact> GetFacts() {
				return CollectFacts(data);
			}
			internal IEnumerable<FactWitness> GetFactWitnesses() {
				// Facts are collected again on each call, and their witnesses are flattened into
				// one sequence.
				return CollectFacts(data).SelectMany<Fact, FactWitness>(FactSelectors.Instance.GetFactWitnesses);
			}
			internal IEnumerable<SpouseRelationship> GetSpouseRelationships() {
				return CollectSpouseRelationships(data);
			}
		}
	}
}
