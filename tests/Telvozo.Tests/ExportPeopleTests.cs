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
	}
}
