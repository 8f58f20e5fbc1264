/*
 * Reduces a repository title to its first non-empty line, or to a localized no-title text when the
 * repository, title or line is missing.
 */
using System;
using System.Linq;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.Dispatcher
{
    class RepositoryTitleFormatter
    {
        private static readonly object LineSeparators = new char[] { '\r', '\n' };

        internal static string DisplayTitle(object repository)
        {
            string _Title = repository != null ? ((Repository)repository).Title : null;
            // Empty lines are dropped, so "\r\nMain\nArchive" gives "Main".
            string m_DisplayTitle = _Title != null ? _Title.Split((char[])LineSeparators, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() : null;

            return !String.IsNullOrEmpty(m_DisplayTitle)
                ? m_DisplayTitle
                : (string)Resources.Repositories_NoTitle;
        }
    }
}
