/*
 * Returns an author's display title: the first word of its name, or the localized Unknown text
 * when there is none.
 */
using Telvozo.MyFamilyTree;
using StringExtensions;

namespace Authors
{
    class AuthorTitleResolver
    {
        internal static string DisplayTitle(object author)
        {
            // A null argument yields a null name, while a non-Author object throws on the cast.
            string name = ((Author)author)?.Name;
            string title = name != null ? StringHelpers.FirstWord(name) : null;
            return title ?? Telvozo.MyFamilyTreeLocalization.Properties.Resources.Unknown;
        }
    }
}
