using System.Linq;
using FamilyTree.Persistence;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The Sources screen adds a source kept in a new repository; the Citations screen makes a
	// citation of a name cite it (its source picker) and links that citation to a fact.
	public class SourceCitationTests
	{
		[Fact]
		public void NewSourceWithARepositoryIsCitedOnAFact()
		{
			var tree = FamilyTreeContext.Instance;
			tree.People.Clear();
			tree.Sources.Clear();
			tree.Repositories.Clear();
			Person person = Person.NewPersonWithEmptyName();
			Fact birth = new Fact();
			person.Facts.Add(birth);
			Citation citation = new Citation();
			person.PrimaryName.Citations.Add(citation);
			tree.People.Add(person);

			var sources = new EditSourceViewModel();
			sources.NewSource();
			sources.Current.Title = "Parish register";
			sources.AddRepository();
			sources.NewRepository();
			sources.CurrentRepository.Title = "County archive";

			var queries = tree.GetFamilyView();
			citation.Source = sources.Current.Id;
			LinkViewModel factLink = queries.AvailableLinks().Single(l => l.Fact == birth && l.Association == null);
			factLink.Citations.Add(citation);

			Assert.Contains(queries.BuildLinks(), l => l.Fact == birth && l.Citation == citation);
			Source cited = tree.Sources.Find(birth.Citations.Current.Source);
			Assert.Equal("Parish register", cited.Title);
			Assert.Equal("County archive", tree.Repositories.Find(cited.Repository).Title);
			tree.People.Clear();
			tree.Sources.Clear();
			tree.Repositories.Clear();
		}

		// The Citations screen's Unlink on a couple's citation takes it from the couple.
		[Fact]
		public void CoupleCitationIsUnlinkedFromTheCouple()
		{
			var tree = FamilyTreeContext.Instance;
			tree.People.Clear();
			tree.Relationships.Clear();
			Person karl = new Person("Karl", "Berg");
			Person anna = new Person("Anna", "Lind");
			tree.People.Add(karl);
			tree.People.Add(anna);
			SpouseLink couple = new SpouseLink(karl, anna, SpouseRelationshipStatus.Current);
			Citation citation = new Citation();
			couple.Citations.Add(citation);
			tree.Relationships.Add(couple);

			LinkViewModel link = tree.GetFamilyView().BuildLinks().Single(l => l.Citation == citation);
			link.Citations.Remove(link.Citation);

			Assert.Empty(couple.Citations.Citations);
			tree.People.Clear();
			tree.Relationships.Clear();
		}
	}
}
