using System.Linq;
using System.Reflection;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Xunit;

namespace Telvozo.Tests
{
	// The words a relationship or task shows for its status, read from the localized resources.
	public class LocalizedEnumTextTests
	{
		[Fact]
		public void StatusWordsComeFromTheLocalizedResources()
		{
			Assert.Equal("Not married", EnumExtensions.LocalizedValue(SpouseModifier.NotMarried));
			Assert.Equal("Divorce filed", EnumExtensions.LocalizedValue(SpouseRelationshipStatus.DivorceFiled));
			Assert.Equal("Cancelled", EnumExtensions.LocalizedValue(TaskStatus.Canceled));
		}

		// Every typed accessor must find its key in the embedded resources, not the missing-key text.
		[Fact]
		public void EveryDeclaredKeyHasItsText()
		{
			var missing = typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
				.Where(p => p.PropertyType == typeof(string))
				.Select(p => (string)p.GetValue(null))
				.Where(text => text.StartsWith("*Missing key"))
				.ToList();
			Assert.Empty(missing);
		}

		// The relationship patterns for larger degrees are formatted with one count for an "N"
		// degree and one for an "N" removal, as RelationshipFormatter passes them.
		[Fact]
		public void RelationshipPatternsTakeTheCountsTheFormatterPasses()
		{
			foreach (string degree in new[] { "0", "1", "2", "3", "N" })
				foreach (string removed in new[] { "0", "1", "2", "3", "4", "N" })
					foreach (string gender in new[] { "F", "M", "X" })
						foreach (string direction in new[] { "A", "D" })
						{
							string text = Resources.ResourceManager.GetString("Relationships_" + degree + removed + gender + direction, Resources.Culture);
							if (text == null)
								continue;
							object[] counts = (degree == "N" ? new object[] { "2nd" } : new object[0]).Concat(removed == "N" ? new object[] { "5" } : new object[0]).ToArray();
							string formatted = string.Format(text, counts);
							Assert.All(counts, c => Assert.Contains((string)c, formatted));
						}
			Assert.Equal("2nd cousin twice removed", string.Format(Resources.Relationships_NNMA, "2nd", "twice"));
		}
	}
}
