/*
 * Names a source by its title's first word, or by the localized no-title text when none results.
 */
using Telvozo.MyFamilyTree;
using StringExtensions;

namespace SourceTitles
{
	internal class SourceTitleResolver
	{
		internal static string DisplayTitle(object source)
		{
			string title = (source as Source)?.Title;
			return (title == null ? null : StringHelpers.FirstWord(title)) ?? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Sources_NoTitle;
		}
	}
}
