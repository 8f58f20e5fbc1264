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
	}
}
