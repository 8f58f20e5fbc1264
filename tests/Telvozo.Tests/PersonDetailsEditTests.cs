using System.Linq;
using FamilyTree.Persistence;
using FamilyTreeLoading;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The person details cards edit the open tree's current person.
	public class PersonDetailsEditTests
	{
		// "Set as primary name" on the names card makes that name the person's primary name.
		[Fact]
		public void NamesCardMakesTheTickedNameThePrimaryName()
		{
			var context = FamilyTreeContext.Instance;
			context.Family.Reset();
			Person person = new Person("Tom", "Smith");
			Name other = new Name("Thomas", "Smyth", false);
			person.Names.Add(other);
			context.People.Add(person);
			context.People.Current = person;

			new DetailsEditViewModel().SetPrimaryName(other);

			Assert.Same(other, person.PrimaryName);
			Assert.Equal("Thomas Smyth", person.DisplayName);
			context.Family.Reset();
		}
	}
}
