/*
 * Turns an author object into a one-line display label, falling back to a localized unknown text.
 */
using System;
using System.Linq;

using MyFamilyTreeLocalization = Telvozo.MyFamilyTreeLocalization;

namespace Telvozo.MyFamilyTree {
	class AuthorHelper {
		private static readonly char[] s_Delimiter = new char[] { '\r', '\n' };

		/// <summary>
		/// Casts to Author, so a non-null argument of another type throws. Example: name
		/// "\r\nSmith\nJr" gives "Smith", because empty pieces are dropped.
		/// </summary>
		internal static string DisplayTitle(object author) {
			string firstLine = null;

			if (author != null) {
				string authorName = ((Author)author).Name;
				if (authorName != null)
					firstLine = authorName.Split(s_Delimiter, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
			}

			if (string.IsNullOrEmpty(firstLine))
				return MyFamilyTreeLocalization.Properties.Resources.Unknown;
			else
				return firstLine;
		}
	}
}
