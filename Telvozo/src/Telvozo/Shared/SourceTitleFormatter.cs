/*
 * Builds a one-line source title from the first non-empty line of the abbreviation, else of the
 * title, else a localized no-title text.
 */
using System;
using System.Linq;

using Telvozo.MyFamilyTree;
using Telvozo.MyFamilyTreeLocalization.Properties;

namespace Telvozo.Shared
{
    class SourceTitleFormatter
    {
        private static readonly object LineSeparators = new char[] { '\r', '\n' };

        internal static string DisplayTitle(object source)
        {
            string _Abbreviation = source != null ? ((Source)source).Abbreviation : null;
            string _DisplayTitle = _Abbreviation != null ? _Abbreviation.Split((char[])LineSeparators, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() : null;

            // A whitespace-only first line also falls back to the title: "  \nX" gives "  ".
            if (String.IsNullOrWhiteSpace(_DisplayTitle))
            {
                string _Title = source != null ? ((Source)source).Title : null;
                _DisplayTitle = _Title != null ? _Title.Split((char[])LineSeparators, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() : null;
            }

            // Only null or empty is checked here, so a whitespace-only title line is returned as
            // is.
            return !String.IsNullOrEmpty(_DisplayTitle)
                ? _DisplayTitle
                : (string)Resources.Sources_NoTitle;
        }
    }
}
