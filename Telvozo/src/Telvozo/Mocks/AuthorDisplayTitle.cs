/*
 * Reduces an author's name to a single display line, falling back to a localized unknown text.
 */
using System;
using System.Linq;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.Mocks
{
    class AuthorDisplayTitle
    {
        private static readonly object LineSeparators = new char[] { '\r', '\n' };

        internal static string DisplayTitle(object author)
        {
            string _DisplayTitle;
            if (author != null)
            {
                var _Name = ((Author)author).Name;
                // Empty lines are dropped, so "\nSmith\r\nJohn" gives "Smith". A name made only of
                // line breaks gives null.
                if (_Name != null)
                    _DisplayTitle = (((string)_Name).Split((char[])LineSeparators, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault());
                else
                    _DisplayTitle = null;
            }
            else
                _DisplayTitle = null;

            // Covers a null author, a null name and a name with no non-empty line.
            if (String.IsNullOrEmpty(_DisplayTitle))
                return (string)Resources.Unknown;

            return _DisplayTitle;
        }
    }
}
