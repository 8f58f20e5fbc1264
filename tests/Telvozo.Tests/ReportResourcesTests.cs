using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;
using Xunit;

namespace Telvozo.Tests
{
	// The bitmaps that WebReport.WriteHtmlFile copies into a report's icon folder (CopyResxIcon), and
	// the pin that PlacesReport and PlacesMapReport save, come from the localized resources.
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

		// The Anniversaries calendar's icons: CreateCalendarCell joins GetImageLocation's two parts,
		// the program's folder, with Images/Icons/Birthday.png or Wedding.png, which InsertImage
		// reads whole with embedding on. Those parts name FoldersManager.ApplicationDirectory, whose
		// start reads the Windows user's id, which Mono lacks: the test's folder, where the build
		// ships the program's files, stands in. A text-only report has neither part, so no icon.
		[Fact]
		public void TheCalendarIconsShipInTheProgramFolderAndATextOnlyReportNamesNone()
		{
			Assert.Equal((string.Empty, string.Empty), new WebReportOptions { IsTextOnly = true }.GetImageLocation());
			foreach (string icon in new[] { "Images/Icons/Birthday.png", "Images/Icons/Wedding.png" })
			{
				using (Bitmap bitmap = new Bitmap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, icon)))
				{
					Assert.Equal(16, bitmap.Width);
				}
			}
		}
	}
}
