using System.Linq;
using Filters;
using FamilyTree.Persistence;
using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The Sources screen: a source picked in the source list becomes the editor's current source
	// (with its first citation's repository), and the replacement lists are filtered by the
	// current ids, so neither record is offered as its own replacement.
	public class SourceReplaceAndRepositoryTests
	{
		[Fact]
		public void PickedSourceAndItsRepositoryAreNotOfferedAsTheirOwnReplacements()
		{
			var tree = FamilyTreeContext.Instance;
			tree.Sources.Clear();
			tree.Repositories.Clear();
			Repository archive = new Repository(), library = new Repository();
			tree.Repositories.Add(archive);
			tree.Repositories.Add(library);
			Source parish = new Source(), census = new Source();
			census.Repositories.Add(new SourceRepositoryCitation { Repository = library.Id });
			tree.Sources.Add(parish);
			tree.Sources.Add(census);

			var model = new EditSourceViewModel { Current = parish };
			model.Current = census;
			var sources = new SourceItemFilter { Id = model.Current.Id };
			var repositories = new IdTitleFilter { Id = model.CurrentRepository?.Id };

			Assert.Equal(new[] { parish }, tree.Sources.Where(s => sources.FilterCallback(new SourceViewModel(s))));
			Assert.Equal(new[] { archive }, tree.Repositories.Where(r => repositories.FilterCallback(new RepositoryViewModel(r))));
			tree.Sources.Clear();
			tree.Repositories.Clear();
		}
	}
}
