using System.Collections.Generic;
using System.Linq;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Merging another tree into the open one: incoming people are paired with the existing people
	// they match, and a merged pair takes over what the incoming person adds.
	public class MergeTests
	{
		static Person Dated(string names, string surname, string born, string died)
		{
			Person person = Person.NewPersonWithEmptyName();
			person.PrimaryName.Names = names;
			person.PrimaryName.Surname = surname;
			person.Birth.FactDate = GedcomDateHelper.GedcomToDate(born);
			person.Death.FactDate = GedcomDateHelper.GedcomToDate(died);
			return person;
		}

		[Fact]
		public void PairsTheSamePersonAndMergesTheIncomingNotesIntoTheExistingOne()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person existing = Dated("John", "Smith", "5 MAY 1900", "1970");
			open.PeopleCollection.Add(existing);
			Person same = Dated("John", "Smith", "5 MAY 1900", "1970");
			same.Notes.Notes.Add(new Note { Format = "TEXT", Text = "Served in the navy" });
			Person stranger = Dated("Ann", "Brown", "1910", "1990");
			incoming.PeopleCollection.Add(same);
			incoming.PeopleCollection.Add(stranger);

			List<IGrouping<ObjectBase, MergeMatch>> groups = Mergers.GetMergeMatchGroups(open, incoming);
			MergeMatch strangerMatch = groups.Single(g => g.Key == stranger).Single();
			var pair = new MatchViewModel(groups.Single(g => g.Key == same)) { Option = MergeOption.MergeWithExisting };
			Mergers.MergeUpdate(pair, new Dictionary<string, string>());

			Assert.Null(strangerMatch.ExistingItem);
			Assert.Equal(MatchConfidence.None, strangerMatch.Rank);
			Assert.Same(existing, pair.SelectedObject.ExistingItem);
			Assert.Equal(1, pair.SelectedObject.Rank);
			Assert.Equal("Served in the navy", existing.Notes.Notes.Single().Text);
		}

		[Fact]
		public void PairsUndatedPeopleOfLoadedTreesByTheirSpouse()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person existing = new Person("John", "Smith");
			Person same = new Person("John", "Smith");
			same.Notes.Notes.Add(new Note { Format = "TEXT", Text = "Served in the navy" });
			foreach (var (family, husband) in new[] { (open, existing), (incoming, same) })
			{
				Person wife = new Person("Mary", "Jones");
				family.PeopleCollection.Add(husband);
				family.PeopleCollection.Add(wife);
				family.RelationshipCollection.Add(new SpouseLink(husband, wife, SpouseRelationshipStatus.Current));
				FamilyTreeLoading.FamilyTreeLoader2.LoadFamilyTree(family);
			}

			MergeMatch match = Mergers.GetMergeMatchGroups(open, incoming).Single(g => g.Key == same).Single();

			Assert.Same(existing, match.ExistingItem);
			Assert.Equal(1, match.Rank);
		}

		// Two records of one person whose names differ only in case and whose relatives differ,
		// but who share a child: the shared child is the last chance of a match.
		[Fact]
		public void PersonMatcherPairsRecordsSharingAChild()
		{
			var open = new DataCollection();
			var incoming = new DataCollection();
			Person existing = new Person("John", "Smith");
			Person same = new Person("JOHN", "SMITH");
			Person ownChild = new Person("Bill", "Smith");
			Person sharedChild = new Person("Bill", "Smith");
			Person otherChild = new Person("Kate", "Smith");
			Person father = new Person("Tom", "Smith");
			Person sister = new Person("Sue", "Smith");
			Person wife = new Person("Ann", "Brown");
			foreach (Person person in new[] { existing, sharedChild, otherChild })
				open.PeopleCollection.Add(person);
			foreach (Person person in new[] { same, ownChild, father, sister, wife })
				incoming.PeopleCollection.Add(person);
			open.RelationshipCollection.Add(new ParentChildLink(existing, sharedChild, ParentChildModifier.Natural, null));
			open.RelationshipCollection.Add(new ParentChildLink(existing, otherChild, ParentChildModifier.Natural, null));
			incoming.RelationshipCollection.Add(new ParentChildLink(same, ownChild, ParentChildModifier.Natural, null));
			incoming.RelationshipCollection.Add(new ParentChildLink(father, same, ParentChildModifier.Natural, null));
			incoming.RelationshipCollection.Add(new ParentChildLink(father, sister, ParentChildModifier.Natural, null));
			incoming.RelationshipCollection.Add(new SpouseLink(same, wife, SpouseRelationshipStatus.Current));
			FamilyTreeLoading.FamilyTreeLoader2.LoadFamilyTree(open);
			FamilyTreeLoading.FamilyTreeLoader2.LoadFamilyTree(incoming);

			MergeMatch match = new global::MyFamilyTree.Filter.PersonMergeMatcher().GetMatchRank(same, existing);

			Assert.Equal(5, match.Rank);
		}

		// Merging a pair as the duplicate applies the existing person's links to the duplicate:
		// a child link that both already have takes the existing person's modifier on both ends.
		[Fact]
		public void MergeWithDuplicateTakesTheModifierOfAChildLinkBothHave()
		{
			var family = global::FamilyTree.Persistence.FamilyTreeContext.Instance.Family;
			family.Reset();
			Person existing = new Person("John", "Smith");
			Person duplicate = new Person("John", "Smith");
			Person child = new Person("Bill", "Smith");
			foreach (Person person in new[] { existing, duplicate, child })
				family.PeopleCollection.Add(person);
			foreach (var (parent, modifier) in new[] { (existing, ParentChildModifier.Natural), (duplicate, ParentChildModifier.Adopted) })
			{
				parent.Relationships.Add(new ChildRelationship(child, modifier));
				child.Relationships.Add(new ParentRelationship(parent, modifier));
			}

			var pair = new MatchViewModel(new[] { new MergeMatch { NewItem = duplicate, ExistingItem = existing, Rank = 1 } }.GroupBy(m => m.NewItem).Single()) { Option = MergeOption.MergeWithDuplicate };
			Stubs.ObserverPublisherStub.OrderDispatcher(pair, new Dictionary<string, string>());

			Assert.Equal(ParentChildModifier.Natural, duplicate.GetChildRelationship(child).ParentChildModifier);
			Assert.Equal(ParentChildModifier.Natural, child.GetParentRelationship(duplicate).ParentChildModifier);
		}

		// Facts of a person to merge are told apart by every member their hash reads, so a changed
		// ordinance status date or religion is not taken for an unchanged fact.
		[Fact]
		public void FactComparerTellsApartStatusDatesAndReligions()
		{
			var comparer = new FactEquality.FactComparer();
			Fact baptism = new Fact("Baptism (LDS)", FactType.LDS) { StatusDate = new System.DateTime(1990, 1, 1) };
			Fact laterBaptism = new Fact("Baptism (LDS)", FactType.LDS) { StatusDate = new System.DateTime(2000, 1, 1) };
			Fact religion = new Fact("RELI", FactType.Attribute) { ReligiousAffiliation = "Catholic" };
			Fact otherReligion = new Fact("RELI", FactType.Attribute) { ReligiousAffiliation = "Methodist" };

			Assert.False(comparer.Equals(baptism, laterBaptism));
			Assert.False(comparer.Equals(religion, otherReligion));
		}
	}
}
