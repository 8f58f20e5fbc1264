using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// A citation shows the title of the source it cites, found by id in the open tree.
	public class CitationTitleTests
	{
		[Fact]
		public void CitationShowsItsSourceTitleOrTheNoTitleText()
		{
			var source = new Source { Title = "Kirchenbuch" };
			Data.Instance.Sources.Add(source);
			try
			{
				Assert.Equal("Kirchenbuch", new Citation { Source = source.Id }.DisplayTitle);
				Assert.Equal(Telvozo.MyFamilyTreeLocalization.Properties.Resources.Sources_NoTitle, new Citation { Source = "no such source" }.DisplayTitle);
			}
			finally
			{
				Data.Instance.Sources.Remove(source);
			}
		}
	}
}
