using System.Linq;
using FamilyTree.Persistence;
using FileIo2;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The families of the FamilyData screen: a person connected to a couple's family becomes a
	// natural child of both partners and of the family the tree's queries compute.
	public class FamilyConnectTests
	{
		[Fact]
		public void PersonConnectedToACoupleIsAChildOfItsFamily()
		{
			DataCollection family = FamilyTreeContext.Instance.Family;
			family.PeopleCollection.Clear();
			family.RelationshipCollection.Clear();
			Person karl = new Person("Karl", "Berg");
			Person anna = new Person("Anna", "Lind");
			Person erik = new Person("Erik", "Berg");
			foreach (Person person in new[] { karl, anna, erik })
				family.PeopleCollection.Add(person);
			FamilyTreeWriter.AddSpouseLink(family, karl, anna, SpouseRelationshipStatus.Current, new SpouseLink(), null, null);
			Family couple = FamilyTreeContext.Instance.GetFamilyView().ComputeFamilies().Single(f => f.SpouseRelationship != null);

			FamilyTreeWriter.AddChild(family, couple.SpouseRelationship.Id, couple.Husband, couple.Wife, erik, ParentChildModifier.Natural, ParentChildModifier.Natural, null, null, null, null, FamilyChildStatus.Blank, null, null);

			Assert.Equal(new[] { erik }, FamilyTreeContext.Instance.GetFamilyView().ComputeFamilies().Single(f => f.SpouseRelationship != null).NaturalChildren.ToArray());
			Assert.Equal(new[] { karl, anna }, erik.NaturalParents.ToArray());
			Assert.Same(couple.SpouseRelationship, erik.FamilyChildLinks.Single().Family);
			family.PeopleCollection.Clear();
			family.RelationshipCollection.Clear();
		}
	}
}
