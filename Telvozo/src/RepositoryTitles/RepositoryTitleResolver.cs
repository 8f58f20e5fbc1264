/*
 * Names a repository by its title's first word, falling back to the localized no-title text when
 * none results.
 */
using Telvozo.MyFamilyTree;
using StringExtensions;

namespace RepositoryTitles
{
	internal class RepositoryTitleResolver
	{
		internal static string DisplayTitle(object repository)
		{
			string title = (repository as Repository)?.Title;
			return (title == null ? null : StringHelpers.FirstWord(title)) ?? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Repositories_NoTitle;
		}
	}
}
