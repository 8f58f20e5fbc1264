using Telvozo.MyFamilyTree;
using Xunit;

namespace Telvozo.Tests
{
	// The phonetic key that the name search compares.
	public class SoundexTests
	{
		[Fact]
		public void EncodesNamesAsTheDocumentedFourCharacterKey()
		{
			Assert.Equal("A261", Soundex.Encode("ashcraft"));
			Assert.Equal("S530", Soundex.Encode("Schmidt"));
			Assert.Equal("L000", Soundex.Encode("lee"));
			Assert.Equal(string.Empty, Soundex.Encode(""));
		}
	}
}
