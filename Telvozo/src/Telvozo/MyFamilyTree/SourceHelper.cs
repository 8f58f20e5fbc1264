/*
 * Picks a one-line label for a source: the abbreviation's first line, otherwise the title's first
 * line, otherwise a localized no-title text.
 */
using System;
using System.Linq;

using MyFamilyTreeLocalization = Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree {
	class SourceHelper {
		private static readonly char[] s_Delimiter = new char[] { '\r', '\n' };

		internal static string DisplayTitle(object source) {
			string firstAbbreviationLine = null;

			if (source != null) {
				string abbreviation = ((Source)source).Abbreviation;

				if (abbreviation != null)
					firstAbbreviationLine = abbreviation.Split(s_Delimiter, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
			}

			// Whitespace-only abbreviation lines are rejected here, so "  " falls through to the
			// title. The title check below rejects only empty lines.
			if (!string.IsNullOrWhiteSpace(firstAbbreviationLine))
				return firstAbbreviationLine;

			string firstLine = null;

			if (source != null) {
				string sourceTitle = ((Source)source).Title;

				if (sourceTitle != null)
					firstLine = sourceTitle.Split(s_Delimiter, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
			}

			// Example: a null abbreviation and the title "Census\r\n1900" give "Census".
			if (string.IsNullOrEmpty(firstLine))
				return MyFamilyTreeLocalization.Properties.Resources.Sources_NoTitle;
			else
				return firstLine;
		}
	}
}
