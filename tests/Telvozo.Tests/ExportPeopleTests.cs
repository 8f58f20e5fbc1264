using System.Linq;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// Choosing the people an export writes: a copy of the open tree from which the living are
	// removed together with their relationships, while the open tree keeps everyone.
	public class ExportPeopleTests
	{
		[Fact]
		public void ExportLeavesOutTheLivingAndTheirLinksButNotFromTheOpenTree()
		{
			var family = new DataCollection();
			Person father = new Person("John", "Smith") { IsLiving = false };
			Person son = new Person("Tom", "Smith") { IsLiving = true };
			father.Relationships.Add(new ChildRelationship(son, ParentChildModifier.Natural));
			son.Relationships.Add(new ParentRelationship(father, ParentChildModifier.Natural));
			family.PeopleCollection.Add(father);
			family.PeopleCollection.Add(son);

			ExportPeopleHelper.Initialize(family);
			ExportPeopleHelper.RemoveLivingPeople();

			Person exported = ExportPeopleHelper.Family.PeopleCollection.Single();
			Assert.Equal(father.Id, exported.Id);
			Assert.Empty(exported.Relationships);
			Assert.Equal(2, family.PeopleCollection.Count);
			Assert.Single(father.Relationships);
		}

		// The tree file keeps couples as links: a private couple leaves the export and its people's
		// lists, and a kept couple loses its private facts.
		[Fact]
		public void ExportLeavesOutPrivateCouplesAndPrivateCoupleFacts()
		{
			var family = new DataCollection();
			Person john = new Person("John", "Smith");
			Person mary = new Person("Mary", "Jones");
			Person ann = new Person("Ann", "Brown");
			foreach (Person person in new[] { john, mary, ann })
				family.PeopleCollection.Add(person);
			var secret = new SpouseLink(john, ann, SpouseRelationshipStatus.Current) { Privacy = new Privacy { IsPrivate = true } };
			var couple = new SpouseLink(john, mary, SpouseRelationshipStatus.Current);
			couple.Facts.Add(new Fact { Privacy = new Privacy { IsPrivate = true } });
			couple.Facts.Add(new Fact());
			family.RelationshipCollection.Add(secret);
			family.RelationshipCollection.Add(couple);

			ExportPeopleHelper.Initialize(family);
			ExportPeopleHelper.RemovePrivateInformation();

			SpouseLink exported = Assert.Single(ExportPeopleHelper.Family.RelationshipCollection.OfType<SpouseLink>());
			Assert.Same(ExportPeopleHelper.Family.PeopleCollection.Find(mary.Id, null), exported.Person2);
			Assert.Equal(new[] { exported.Person2 }, exported.Person1.Spouses);
			Assert.False(Assert.Single(exported.Facts).Privacy.IsPrivate);
		}
	}
}
