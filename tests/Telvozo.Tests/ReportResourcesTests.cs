using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Xunit;

namespace Telvozo.Tests
{
	// The bitmaps that WebReport.WriteHtmlFile copies into a report's icon folder (CopyResxIcon), and
	// the pin that PlacesReport and HelperConnection save, come from the localized resources.
	public class ReportResourcesTests
	{
		[Fact]
		public void TheLocalizedResourcesGiveEachBitmapTheReportsRead()
		{
			Bitmap[] icons =
			{
				Resources.male_icon, Resources.female_icon, Resources.other_icon,
				Resources.male_circle_icon, Resources.unknown_circle_icon, Resources.female_circle_icon, Resources.other_circle_icon,
				Resources.male_circle_icon_deceased, Resources.other_circle_icon_deceased, Resources.female_circle_icon_deceased,
				Resources.anniversary_icon, Resources.star_icon, Resources.man_icon,
			};
			foreach (Bitmap icon in icons)
			{
				Assert.NotNull(icon);
				// As CopyResxIcon does: a copy of the bitmap saved as PNG.
				using (Bitmap copy = new Bitmap(icon))
				using (MemoryStream png = new MemoryStream())
				{
					copy.Save(png, ImageFormat.Png);
					Assert.True(png.Length > 0);
				}
			}
		}
	}
}
